/*
 * Wipes all PlayerPrefs, then rewrites the money total, the stock worths, the stock amounts and
 * stock access from MainClass.mc before calling restart.
 */
using UnityEngine;

public class Reset : MonoBehaviour {

	MainClass mainclass;

	void Start () {
		mainclass = MainClass.mc;
	}
	
	public void ResetAll () {
		PlayerPrefs.DeleteAll ();
		// These values come from MainClass in memory, so writing them after DeleteAll keeps them
		// while every other saved key is lost.
		PlayerPrefs.SetFloat ("MoneyTotal", mainclass.getDollarsTotal ());
		PlayerPrefs.SetFloat ("highRiskStockWorth", mainclass.getHighRiskStockWorth());
		PlayerPrefs.SetFloat ("mediumRiskStockWorth", mainclass.getMediumRiskStockWorth());
		PlayerPrefs.SetFloat ("lowRiskStockWorth", mainclass.getLowRiskStockWorth());
		PlayerPrefs.SetFloat ("amountofHighRisk", mainclass.getAmountofHighRisk());
		PlayerPrefs.SetFloat ("amountofMediumRisk", mainclass.getAmountofMedRisk());
		PlayerPrefs.SetFloat ("amountofLowRisk", mainclass.getAmountofLowRisk());
		PlayerPrefs.SetString ("StockAccess", mainclass.getStockAccess().ToString());
		mainclass.restart ();
	}
}
