/*
 * Randomly moves the worth of three stock tiers up or down by a percentage, applies the change
 * through MainClass and refreshes that tier's label when the Invest Scene is active. Each
 * fluctuate method rolls an integer to choose up or down. The matching private method then draws a
 * percent between the given min and max and turns it into a dollar delta. TimePass calls all three
 * once per week with its own ranges and reuses the public main found here.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

public class StockMarket : MonoBehaviour {

	[HideInInspector]
	public MainClass main;
	Text lowRiskText;
	Text medRiskText;
	Text highRiskText;

	/// <summary>
	/// The labels exist only in the Invest Scene, so they are looked up only there. Every later
	/// label write repeats the same scene check so that it never touches unset fields.
	/// </summary>
	void Awake () {
		main = Camera.main.GetComponent <MainClass> ();
		if (SceneManager.GetActiveScene().name == "Invest Scene") {
			lowRiskText = GameObject.Find ("lowRiskText").GetComponent <Text> ();
			medRiskText = GameObject.Find ("mediumRiskText").GetComponent <Text> ();
			highRiskText = GameObject.Find ("highRiskText").GetComponent <Text> ();
		}
	}

	//Stock Market functions
	public void fluctuateHighrisk (float StocksMinUp, float StocksMaxUp, float StocksMinDown, float StocksMaxDown){
		
		// With int arguments Range excludes the max, so the roll is 1 to 5: cases 1-3 raise the
		// worth (60%) and cases 4-5 lower it (40%).
		int ChanceOfMarketFluctuation = UnityEngine.Random.Range (1, 6);
		switch (ChanceOfMarketFluctuation)  {
		
		case 1: increaseHighStockWorth (StocksMinUp, StocksMaxUp);
			break;

		case 2: increaseHighStockWorth (StocksMinUp, StocksMaxUp);
			break;

		case 3: increaseHighStockWorth (StocksMinUp, StocksMaxUp);
			break;

		case 4: decreaseHighStockWorth (StocksMinDown, StocksMaxDown);
			break;

		case 5: decreaseHighStockWorth (StocksMinDown, StocksMaxDown);	
			break;

	}

	}

	public void fluctuateMediumrisk (float StocksMinUp, float StocksMaxUp, float StocksMinDown, float StocksMaxDown){
		
		// The roll is 1 to 3, so the medium tier rises two times in three.
		int ChanceOfMarketFluctuation = UnityEngine.Random.Range (1, 4);
		switch (ChanceOfMarketFluctuation)  {
		
		case 1: increaseMediumStockWorth (StocksMinUp, StocksMaxUp);
			break;

		case 2: increaseMediumStockWorth (StocksMinUp, StocksMaxUp);
			break;

		case 3: decreaseMediumStockWorth (StocksMinDown, StocksMaxDown);
			break;

		}

	}

	public void fluctuateLowrisk (float StocksMinUp, float StocksMaxUp, float StocksMinDown, float StocksMaxDown){
		
		// The roll is 1 to 10: cases 1-7 raise the worth (70%) and cases 8-10 lower it (30%).
		int ChanceOfMarketFluctuation = UnityEngine.Random.Range (1, 11);
		switch (ChanceOfMarketFluctuation)  {
		
		case 1: increaseLowStockWorth (StocksMinUp, StocksMaxUp);
			break;

		case 2: increaseLowStockWorth (StocksMinUp, StocksMaxUp);
			break;

		case 3: increaseLowStockWorth (StocksMinUp, StocksMaxUp);
			break;

		case 4: increaseLowStockWorth (StocksMinUp, StocksMaxUp);
			break;

		case 5: increaseLowStockWorth (StocksMinUp, StocksMaxUp);
			break;

		case 6: increaseLowStockWorth (StocksMinUp, StocksMaxUp);
			break;

		case 7: increaseLowStockWorth (StocksMinUp, StocksMaxUp);
			break;

		case 8: decreaseLowStockWorth (StocksMinDown, StocksMaxDown);
			break;

		case 9: decreaseLowStockWorth (StocksMinDown, StocksMaxDown);
			break;

		case 10: decreaseLowStockWorth (StocksMinDown, StocksMaxDown);
			break;

		}

	}

	void increaseHighStockWorth (float StocksMinUp, float StocksMaxUp){
		// Draws a float in [min*10, max*10], scales it back to [min, max] and rounds it to two
		// decimals. For example, min 8, max 17 and a draw of 123.456 give 12.3456, then 1234.56
		// rounds to 1235, so the percent is 12.35.
		float stocksPercentUp = Mathf.Round (UnityEngine.Random.Range (StocksMinUp * 10, StocksMaxUp * 10) / 10 * 100) / 100;
		// Only the delta, worth*p/100, is passed: a worth of 200 at 12.35 percent adds 24.7.
		main.IncreaseStockWorth (main.getHighRiskStockWorth() * (1 + (stocksPercentUp / 100)) - main.getHighRiskStockWorth(), "highRiskStockWorth");
		if (SceneManager.GetActiveScene().name == "Invest Scene") {
			highRiskText.text = MainClass.ShortenDollarText(main.getHighRiskStockWorth());
		}
	}

	void increaseMediumStockWorth (float StocksMinUp, float StocksMaxUp) {
		// Uses the same two-decimal percent draw and delta as the high tier.
		float stocksPercentUp = Mathf.Round (UnityEngine.Random.Range (StocksMinUp * 10, StocksMaxUp * 10) / 10 * 100) / 100;
		main.IncreaseStockWorth (main.getMediumRiskStockWorth() * (1 + (stocksPercentUp / 100)) - main.getMediumRiskStockWorth(), "mediumRiskStockWorth");
		if (SceneManager.GetActiveScene().name == "Invest Scene") {
			medRiskText.text = MainClass.ShortenDollarText(main.getMediumRiskStockWorth());
		}
	}

	void increaseLowStockWorth (float StocksMinUp, float StocksMaxUp) {
		float stocksPercentUp = Mathf.Round (UnityEngine.Random.Range (StocksMinUp * 10, StocksMaxUp * 10) / 10 * 100) / 100;
		main.IncreaseStockWorth (main.getLowRiskStockWorth() * (1 + (stocksPercentUp / 100)) - main.getLowRiskStockWorth(), "lowRiskStockWorth");
		if (SceneManager.GetActiveScene().name == "Invest Scene") {
			lowRiskText.text = MainClass.ShortenDollarText(main.getLowRiskStockWorth());
		}
	}

	void decreaseHighStockWorth (float StocksMinDown, float StocksMaxDown) { 
		float stocksPercentDown = Mathf.Round (UnityEngine.Random.Range (StocksMinDown * 10, StocksMaxDown * 10) / 10 * 100) / 100;
		// worth*(1-p/100)-worth is negative, so Abs turns it into the positive amount worth*p/100
		// for DecreaseStockWorth: a worth of 200 at 5 percent passes 10.
		main.DecreaseStockWorth (Mathf.Abs(main.getHighRiskStockWorth () * (1 - (stocksPercentDown / 100)) - main.getHighRiskStockWorth()), "highRiskStockWorth");
		if (SceneManager.GetActiveScene().name == "Invest Scene") {
			highRiskText.text = MainClass.ShortenDollarText(main.getHighRiskStockWorth());
		}
	}

	void decreaseMediumStockWorth (float StocksMinDown, float StocksMaxDown) { 
		float stocksPercentDown = Mathf.Round (UnityEngine.Random.Range (StocksMinDown * 10, StocksMaxDown * 10) / 10 * 100) / 100;
		main.DecreaseStockWorth (Mathf.Abs(main.getMediumRiskStockWorth () * (1 - (stocksPercentDown / 100)) - main.getMediumRiskStockWorth()), "mediumRiskStockWorth");
		if (SceneManager.GetActiveScene().name == "Invest Scene") {
			medRiskText.text = MainClass.ShortenDollarText(main.getMediumRiskStockWorth());
		}
	}

	void decreaseLowStockWorth (float StocksMinDown, float StocksMaxDown) { 
		float stocksPercentDown = Mathf.Round (UnityEngine.Random.Range (StocksMinDown * 10, StocksMaxDown * 10) / 10 * 100) / 100;
		main.DecreaseStockWorth (Mathf.Abs(main.getLowRiskStockWorth() * (1 - (stocksPercentDown / 100)) - main.getLowRiskStockWorth()), "lowRiskStockWorth");
		if (SceneManager.GetActiveScene().name == "Invest Scene") {
			lowRiskText.text = MainClass.ShortenDollarText(main.getLowRiskStockWorth());
		}
	}	
}
