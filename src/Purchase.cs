/*
 * Buys one unit of a named shop whose price rises by 25 percent per unit owned, storing the count
 * under Name + "amountBought" (StartingQuantity when absent) and showing the next price in the
 * Name + "Cost" label.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Purchase : MonoBehaviour
{
    private GameObject cost;
    private AmounttoBuy AmountToBuy;
    private float amounttobuy, money;
    public float defaultcost;
    public int StartingQuantity;
    private float amountofShop;
    public string Name;
    private Text costText;
    private MainClass mainclass;
    private void Awake()
    {
        cost = GameObject.Find(Name + "Cost");
        costText = cost.GetComponent<Text>();
        costText.text = MainClass.ShortenDollarText(Mathf.Round((defaultcost) * Mathf.Pow(1.25f, PlayerPrefs.GetFloat(Name + "amountBought", StartingQuantity))));
        mainclass = Camera.main.GetComponent<MainClass>();
    }
    public void Buy()
    {
        amountofShop = PlayerPrefs.GetFloat(Name + "amountBought", StartingQuantity);
        money = mainclass.getDollars();
        // Price is defaultcost * 1.25^owned rounded to a whole dollar: with 100 and 3 owned it is
        // round(195.3125) = 195, and 244 after the purchase.
        if (money >= Mathf.Round((defaultcost) * Mathf.Pow(1.25f, amountofShop)))
        {
            mainclass.DecreaseDollars(Mathf.Round((defaultcost) * Mathf.Pow(1.25f, amountofShop)));
            amountofShop++;
            PlayerPrefs.SetFloat(Name + "amountBought", amountofShop);
            costText.text = (MainClass.ShortenDollarText(Mathf.Round((defaultcost) * Mathf.Pow(1.25f, amountofShop))));
        }
    }
}
