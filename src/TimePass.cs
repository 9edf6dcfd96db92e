using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// In-game calendar: advances one day every daylengthinseconds seconds and triggers weekly stock
/// moves.
/// </summary>
public class TimePass : MonoBehaviour {
	
	public Text text;


	public int years;//Counter for years
	public int months;//Counter for months
	public int weeks;//Counter for weeks
	public int days;//Counter for days
	public int daylengthinseconds; //(7 times this is a week)
	int hours;
	
	private StockMarket stockmarket;
	private RandomEvent randomEvent;
	MainClass main;

	// Use this for initialization
	void Start () {
		stockmarket = GetComponent<StockMarket>();
		if (stockmarket == null) {
			print ("stockmarket variable in TimePass is == null");
		}
		randomEvent = GetComponent<RandomEvent> ();
		if (randomEvent == null) {
			print ("randomEvent variable is equal to null");
		}
		// Depends on StockMarket having set main in its Awake, which runs before this Start.
		main = stockmarket.main; 
		Load();

		// First tick comes after one full day, not immediately.
		InvokeRepeating ("timePass", daylengthinseconds, daylengthinseconds);
	}

	void OnApplicationQuit() {
		Save ();
	}

	/// <summary>
	/// Saves when the app is backgrounded and reloads on return, since OnApplicationQuit may not
	/// run on mobile.
	/// </summary>
	void OnApplicationPause(bool pauseStatus) {
		if (pauseStatus) {
			Save ();
		}
		else {
			Load ();
		}
	}

	//Time functions
	void timePass () {
		// Stocks move once per 7 days; the arguments are min and max rise and fall percentages.
		if (days >= 7) { //counta dagrut út í viku pakka
			stockmarket.fluctuateLowrisk (1.5f, 5f, 2f, 5f);
			stockmarket.fluctuateMediumrisk (1f, 13f, 2f, 10f);

			stockmarket.fluctuateHighrisk (8f, 17f, 3f, 12f);
			days = 0;//resettar dags counter
			weeks++;//baetir naestu viku vid
		}
		// Months count 4 weeks, so a year is 48 weeks.
		if (weeks >= 4) {//upp i manud
			weeks = 0; 
			months++;
		}
		if (months >= 12) {//upp i ar
			months = 0; 
			years++;
		}

		// Incremented after the rollover, so the shown days run 1 to 7 and never 0.
		days++;//baetum 1 dags viid
		Save ();//called to save the game after time has passed
		text.text = years + " Years " + months + " Months " + weeks + " Weeks " + days + " Days";//print to textbox
	}

	void Save () {
		PlayerPrefs.SetInt("days", days);
		PlayerPrefs.SetInt("weeks", weeks);
		PlayerPrefs.SetInt("months", months);
		PlayerPrefs.SetInt("years", years);
		PlayerPrefs.Save();
	}

	void Load () {
		days = PlayerPrefs.GetInt("days", 0); 
		weeks = PlayerPrefs.GetInt("weeks", 0);
		months = PlayerPrefs.GetInt("months", 0);
		years = PlayerPrefs.GetInt("years", 0);
		text.text = years + " Years " + months + " Months " + weeks + " Weeks " + days + " Days";
	}
}
