/*
 * Keeps the buy multiplier that other components read from amountToBuy and shows it as "Buy xN" in
 * the BuyAmountText label.
 */
using UnityEngine;
using UnityEngine.UI;

public class AmounttoBuy : MonoBehaviour
{
    public float amountToBuy;
    private Text text;
    private void Awake()
    {
        text = GameObject.Find("BuyAmountText").GetComponent<Text>();
        amountToBuy = 1;
        updateText();
    }
    public void changeAmounttoBuy()
    {
        // Each call steps the multiplier 1 to 10 to 100 and back to 1; any other value matches no
        // branch and stays unchanged.
        if (amountToBuy == 100)
        {
            amountToBuy = 1;
            updateText();
        }
        else if (amountToBuy == 1)
        {
            amountToBuy = 10;
            updateText();
        }
        else if (amountToBuy == 10)
        {
            amountToBuy = 100;
            updateText();
        }
    }

    private void updateText()
    {
        text.text = "Buy x" + amountToBuy.ToString();
    }
}
