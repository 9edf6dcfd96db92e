/*
 * Buys ice cream stands in batches sized by the AmounttoBuy multiplier, paying through MainClass
 * and keeping the stand count in the Icecreamstand PlayerPrefs key, which starts at 1 when absent.
 */
using UnityEngine;

public class BuyIcecreamstand : MonoBehaviour
{
    private AmounttoBuy AmountToBuy;
    public float amounttobuy, money, defaultcost, amountoficecream;
    private MainClass mainclass;
    private void Awake()
    {
        mainclass = Camera.main.GetComponent<MainClass>();
        AmountToBuy = GameObject.Find("Amounttobuy").GetComponent<AmounttoBuy>();
    }
    private void Update()
    {
        // The multiplier is copied every frame, so a purchase uses whatever value AmounttoBuy held
        // at the last Update.
        amounttobuy = AmountToBuy.amountToBuy;
    }
    public void buyIcecreamstand()
    {
        float amountoficecream = PlayerPrefs.GetFloat("Icecreamstand", 1);
        money = mainclass.getDollars();
        // Each stand of the multiplier amount is paid at the current price; with x10 and count 3,
        // 10*3*defaultcost adds 10 stands.
        if (money >= defaultcost * amountoficecream * amounttobuy)
        {
            mainclass.DecreaseDollars(defaultcost * amountoficecream * amounttobuy);
            amountoficecream = amountoficecream + amounttobuy;
            PlayerPrefs.SetFloat("Icecreamstand", amountoficecream);
        }
    }
}
