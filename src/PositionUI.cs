/*
 * Places a UI element once at Start by setting its anchored position from the screen size, its own
 * size and the x and y offsets, choosing between centred placements and four corners from the
 * inspector flags.
 */
using UnityEngine;
using UnityEngine.UI;

public class PositionUI : MonoBehaviour
{
    private RectTransform recttransform;
    public bool ScreenWidthdividedtwo;
    public bool ScreenHeightdividedtwo;
    public bool topright;
    public bool topleft;
    public bool bottomright;
    public bool bottomleft;
    public float x;
    public float y;
    private void Awake()
    {
        recttransform = GetComponent<RectTransform>();
    }
    private void Start()
    {
        // Halving both axes is handled by the third branch, since the first two only take one
        // halved axis.
        if (ScreenWidthdividedtwo == true && ScreenHeightdividedtwo == false)
        {
            recttransform.anchoredPosition = new Vector2(Screen.width / 2 - x, Screen.height - recttransform.sizeDelta.y - y);
        }
        else if (ScreenWidthdividedtwo == false && ScreenHeightdividedtwo == true)
        {
            recttransform.anchoredPosition = new Vector2(Screen.width - recttransform.sizeDelta.x - x, Screen.height / 2 - y);
        }
        else if (ScreenHeightdividedtwo == true && ScreenHeightdividedtwo == true)
        {
            recttransform.anchoredPosition = new Vector2(Screen.width / 2 - x, Screen.height / 2 - y);
        }
        else if (ScreenWidthdividedtwo == false && topleft == false && bottomright == false && bottomleft == false && topright == false)
        {
            recttransform.anchoredPosition = new Vector2(Screen.width - recttransform.sizeDelta.x - x, Screen.height - recttransform.sizeDelta.y - y);
        }
        else if (ScreenWidthdividedtwo == false && topleft == true)
        {
            recttransform.anchoredPosition = new Vector2(x, Screen.height - recttransform.sizeDelta.y - y);
        }
        else if (ScreenWidthdividedtwo == false && bottomright == true)
        {
            recttransform.anchoredPosition = new Vector2(Screen.width - recttransform.sizeDelta.x - x, 0 + y);
        }
        else if (ScreenWidthdividedtwo == false && bottomleft == true)
        {
            recttransform.anchoredPosition = new Vector2(0 + x, 0 + y);
        }
        else if (ScreenWidthdividedtwo == false && topright == true)
        {
            recttransform.anchoredPosition = new Vector2(Screen.width - recttransform.sizeDelta.x - x, Screen.height - recttransform.sizeDelta.y - y);
        }
    }
}
