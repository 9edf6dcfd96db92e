/*
 * Sells managers for one named item, keeping the counts in PlayerPrefs under keys prefixed with
 * Name so that StrechBar components of the same Name read them. Start fills the cost label.
 * PurchaseAManager charges MainClass and raises the count. Each manager costs StartManagerCost
 * times 1.25 to the power of the number already owned.
 */
using UnityEngine;
using UnityEngine.UI;

public class PurchaseManager : MonoBehaviour {
	
	MainClass main;
	Text costText;
	GameObject CostText;
	float TempManagerCost;
	public float StartManagerCost;
	float amountOfManagers;
	public string Name;
	public float maxAmount;
	private float actualmaxAmount;

	void Awake () {
		CostText = GameObject.Find (Name + "ManagerCost");
		if (CostText == null) {
			print ("The costtext variable of " + Name + " is equal to null");
		}
	}

	// Use this for initialization
	void Start () {
		actualmaxAmount = maxAmount;
		costText = CostText.GetComponent <Text> ();
		amountOfManagers = PlayerPrefs.GetFloat (Name + "amountOfManagers", 0);
		if (amountOfManagers >= 1) {
			// The label shows the next price and the count: with StartManagerCost 100 and 2
			// managers, 100*1.25^2 = 156.25 rounds to 156.
			costText.text = MainClass.ShortenDollarText (Mathf.Round (StartManagerCost * Mathf.Pow (1.25f, PlayerPrefs.GetFloat (Name + "amountOfManagers", 1)))) + ", " + amountOfManagers;
		}
		else {
			costText.text = MainClass.ShortenDollarText (StartManagerCost) + ", " + amountOfManagers;
		}
		main = Camera.main.GetComponent <MainClass> ();
	}
	
	public void PurchaseAManager () {
		amountOfManagers = PlayerPrefs.GetFloat (Name + "amountOfManagers", 0);
		float amountBought = PlayerPrefs.GetFloat (Name + "amountBought");
		TempManagerCost = Mathf.Round (StartManagerCost * Mathf.Pow (1.25f, amountOfManagers));
		// Buying needs enough dollars, at least one of the item owned (amountBought > 0) and fewer
		// managers than maxAmount.
		if (main.getDollars() >= TempManagerCost && amountBought > 0 && amountOfManagers < actualmaxAmount) {
			main.DecreaseDollars (TempManagerCost);
			amountOfManagers++;
			costText.text = MainClass.ShortenDollarText (Mathf.Round (StartManagerCost * Mathf.Pow (1.25f, amountOfManagers))) + ", " + amountOfManagers;
			PlayerPrefs.SetString (Name + "hasManager", "true");
			PlayerPrefs.SetFloat (Name + "amountOfManagers", amountOfManagers);
		}
	}
}
