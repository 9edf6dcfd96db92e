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
        amounttobuy = AmountToBuy.amountToBuy;
    }
    public void buyIcecreamstand()
    {
        // The saved count doubles as the price multiplier and starts at 1, so the first stand
        // costs defaultcost.
        float amountoficecream = PlayerPrefs.GetFloat("Icecreamstand", 1);
        money = mainclass.getDollars();
        // One payment at the current price buys the whole multiplier amount; with x10 and count 3,
        // 3*defaultcost adds 10 stands.
        if (money >= defaultcost * amountoficecream)
        {
            mainclass.DecreaseDollars(defaultcost * amountoficecream);
            // Reads the multiplier copied in Update, so it lags one frame behind a change.
            amountoficecream = amountoficecream + amounttobuy;
            PlayerPrefs.SetFloat("Icecreamstand", amountoficecream);
        }
    }
}
