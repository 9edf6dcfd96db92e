/*
 * Owns the player's money and stock state: current dollars, dollars since restart, lifetime
 * dollars, the worth of three stock classes and the number held of each. Every field is persisted
 * in PlayerPrefs; Awake loads them, and Save writes them all back, refreshes the three money
 * labels and flushes, running after each money or worth change and on pause or quit. Other
 * components reach it through the static mc reference or Camera.main, and use ShortenDollarText to
 * format amounts. Reaching more than 50000 lifetime dollars unlocks stock access.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

public class MainClass : MonoBehaviour
{
    /// <summary>
    /// Set in Awake from the main camera's MainClass; LoadLevel reads it in Start.
    /// </summary>
    public static MainClass mc;
    private float Dollars;
    private float highRiskStockWorth;
    private float mediumRiskStockWorth;
    private float lowRiskStockWorth;
    private float DollarsSinceRestart;
    private float DollarsTotal;
    /// <summary>
    /// Stored in PlayerPrefs as a string; no method here sets it back to false except Awake reading
    /// a missing key as false.
    /// </summary>
    public bool StockAccess;
    private float amountofLowRisk, amountofMedRisk, amountofHighRisk, ownedStockWorth;
    private Text DollarText, DollarsRestartText, DollarsEverText;
    private void Update()
    {
        // Pressing U wipes progress: restart zeroes the current balance and reloads the scene,
        // then DeleteAll removes every saved key, so the reloaded scene starts with fresh random
        // stock worths and no holdings.
        if(Input.GetKeyDown(KeyCode.U))
        {
            mc.restart();
            PlayerPrefs.DeleteAll();
        }
    }
    private void loadStocks()
    {
        // Each worth missing from PlayerPrefs is drawn at random and rounded to cents: high risk 1
        // to 5, medium 20 to 70, low 120 to 400; e.g. 3.14159 becomes round(314.159)/100 = 3.14.
        if (!PlayerPrefs.HasKey("highRiskStockWorth"))
        {
            highRiskStockWorth = Mathf.Round(UnityEngine.Random.Range(1.00f, 5.00f) * 100.0f) / 100.0f;
            PlayerPrefs.SetFloat("highRiskStockWorth", highRiskStockWorth);
            PlayerPrefs.Save();
        }
        if (!PlayerPrefs.HasKey("mediumRiskStockWorth"))
        {
            mediumRiskStockWorth = Mathf.Round(UnityEngine.Random.Range(20.00f, 70.00f) * 100.0f) / 100.0f;
            PlayerPrefs.SetFloat("mediumRiskStockWorth", mediumRiskStockWorth);
            PlayerPrefs.Save();
        }
        if (!PlayerPrefs.HasKey("lowRiskStockWorth"))
        {
            lowRiskStockWorth = Mathf.Round(UnityEngine.Random.Range(120.00f, 400.00f) * 100.0f) / 100.0f;
            PlayerPrefs.SetFloat("lowRiskStockWorth", lowRiskStockWorth);
            PlayerPrefs.Save();
        }
        // By this point all three keys exist, so the worths are read back from PlayerPrefs, which
        // also covers values generated just above.
        if (PlayerPrefs.HasKey("lowRiskStockWorth") && PlayerPrefs.HasKey("mediumRiskStockWorth") && PlayerPrefs.HasKey("highRiskStockWorth"))
        {
            highRiskStockWorth = PlayerPrefs.GetFloat("highRiskStockWorth");
            mediumRiskStockWorth = PlayerPrefs.GetFloat("mediumRiskStockWorth");
            lowRiskStockWorth = PlayerPrefs.GetFloat("lowRiskStockWorth");
        }
        else
        {
            loadStocks();
        }
    }
    private void Awake()
    {
        mc = Camera.main.GetComponent<MainClass>();
        loadStocks();
        // Boolean.Parse ignores case, so both "True" from Save and "true" from IncreaseDollars are
        // read correctly; a missing key defaults to false.
        StockAccess = Boolean.Parse(PlayerPrefs.GetString("StockAccess", "false"));
        amountofHighRisk = PlayerPrefs.GetFloat("amountofHighRisk", 0);
        amountofMedRisk = PlayerPrefs.GetFloat("amountofMediumRisk", 0);
        amountofLowRisk = PlayerPrefs.GetFloat("amountofLowRisk", 0);
        Dollars = PlayerPrefs.GetFloat("Money");
        DollarsTotal = PlayerPrefs.GetFloat("MoneyTotal");
        DollarsSinceRestart = PlayerPrefs.GetFloat("MoneySinceRestart");
        // The label objects Dollars, DollarSinceReplay and DollarsEver must exist in the scene,
        // since the results are used without null checks.
        DollarText = GameObject.Find("Dollars").GetComponent<Text>();
        DollarText.text = ShortenDollarText(Dollars);
        DollarsRestartText = GameObject.Find("DollarSinceReplay").GetComponent<Text>();
        DollarsEverText = GameObject.Find("DollarsEver").GetComponent<Text>();
        DollarsRestartText.text = ShortenDollarText(DollarsSinceRestart);
        DollarsEverText.text = ShortenDollarText(DollarsTotal);
    }
    
    private void OnApplicationQuit()
    {
        Save();
    }
    private void OnApplicationPause(bool pauseStatus)
    {
        // Pausing saves; resuming re-reads every field from PlayerPrefs and redraws the labels, so
        // the fields match whatever PlayerPrefs holds on return.
        if(pauseStatus)
        {
            Save();
        }
        else
        {
            amountofHighRisk = PlayerPrefs.GetFloat("amountofHighRisk", 0);
            amountofMedRisk = PlayerPrefs.GetFloat("amountofMediumRisk", 0);
            amountofLowRisk = PlayerPrefs.GetFloat("amountofLowRisk", 0);
            Dollars = PlayerPrefs.GetFloat("Money");
            DollarsTotal = PlayerPrefs.GetFloat("MoneyTotal");
            DollarsSinceRestart = PlayerPrefs.GetFloat("MoneySinceRestart");
            highRiskStockWorth = PlayerPrefs.GetFloat("highRiskStockWorth");
            mediumRiskStockWorth = PlayerPrefs.GetFloat("mediumRiskStockWorth");
            lowRiskStockWorth = PlayerPrefs.GetFloat("lowRiskStockWorth");
            DollarText = GameObject.Find("Dollars").GetComponent<Text>();
            DollarText.text = ShortenDollarText(Dollars);
            DollarsRestartText.text = ShortenDollarText(DollarsSinceRestart);
            DollarsEverText.text = ShortenDollarText(DollarsTotal);
        }
    }
    /// <summary>
    /// Writes every field, refreshes the labels and flushes; it runs after every money or worth
    /// change, so each of those costs a disk write.
    /// </summary>
    public void Save()
    {
        PlayerPrefs.SetFloat("Money", Dollars);
        PlayerPrefs.SetFloat("highRiskStockWorth", highRiskStockWorth);
        PlayerPrefs.SetFloat("mediumRiskStockWorth", mediumRiskStockWorth);
        PlayerPrefs.SetFloat("lowRiskStockWorth", lowRiskStockWorth);
        PlayerPrefs.SetFloat("amountofHighRisk", amountofHighRisk);
        PlayerPrefs.SetFloat("amountofMediumRisk", amountofMedRisk);
        PlayerPrefs.SetFloat("amountofLowRisk", amountofLowRisk);
        PlayerPrefs.SetFloat("MoneyTotal", DollarsTotal);
        PlayerPrefs.SetFloat("MoneySinceRestart", DollarsSinceRestart);
        PlayerPrefs.SetString("StockAccess", StockAccess.ToString());
        DollarText.text = ShortenDollarText(Dollars);
        DollarsRestartText.text = ShortenDollarText(DollarsSinceRestart);
        DollarsEverText.text = ShortenDollarText(DollarsTotal);
        PlayerPrefs.Save();
    }

    public void IncreaseDollars(float amountToIncreaseWith)
    {
        // All three counters are rounded to cents; e.g. 12.3456 becomes round(1234.56)/100 =
        // 12.35.
        DollarsSinceRestart = Mathf.Round((DollarsSinceRestart + amountToIncreaseWith) * 100.0f) / 100.0f;
        DollarsTotal = Mathf.Round((DollarsTotal + amountToIncreaseWith) *100.0f) / 100.0f;
        // The check uses the lifetime total: 49990 plus 20 gives 50010, which unlocks stock access
        // and stores it at once, before Save runs.
        if(DollarsTotal > 50000)
        {
            StockAccess = true;
            PlayerPrefs.SetString("StockAccess", "true");
        }
        Dollars = Mathf.Round((Dollars + amountToIncreaseWith) * 100.0f) / 100.0f;
        Save();
    }
    public void DecreaseDollars(float amountToDecreaseWith)
    {
        // Insufficient funds make this a silent no-op, so callers check the balance first to
        // report an error; spending never touches the since-restart or lifetime totals.
        if (Dollars >= amountToDecreaseWith)
        {
            Dollars = Mathf.Round((Dollars - amountToDecreaseWith) * 100.0f) / 100.0f;
            Save();
        }
    }

    /// <summary>
    /// risk must exactly match one of the three PlayerPrefs key names; any other string changes
    /// nothing but Save still runs.
    /// </summary>
    public void IncreaseStockWorth(float increaseAmount, String risk) {
        if (risk == "highRiskStockWorth") {
            highRiskStockWorth = Mathf.Round((highRiskStockWorth + increaseAmount) * 100.0f) / 100.0f;
        }
        if (risk == "mediumRiskStockWorth") {
            mediumRiskStockWorth = Mathf.Round((mediumRiskStockWorth + increaseAmount) * 100.0f) / 100.0f;
        }
        if (risk == "lowRiskStockWorth") {
            lowRiskStockWorth = Mathf.Round((lowRiskStockWorth + increaseAmount) * 100.0f) / 100.0f;
        }
        Save();
    }

    public void DecreaseStockWorth(float decreaseAmount, String risk) {
        if (risk == "highRiskStockWorth") {
            highRiskStockWorth = Mathf.Round((highRiskStockWorth - decreaseAmount) * 100.0f) / 100.0f;
        } if (risk == "mediumRiskStockWorth") {
            mediumRiskStockWorth = Mathf.Round((mediumRiskStockWorth - decreaseAmount) * 100.0f) / 100.0f;
        } if (risk == "lowRiskStockWorth") {
            lowRiskStockWorth = Mathf.Round((lowRiskStockWorth - decreaseAmount) * 100.0f) / 100.0f;
        }
        Save();
    }

    public float getDollars()
    {
        return Dollars;
    }
    /// <summary>
    /// Writes the Money key and redraws the labels but neither flushes PlayerPrefs nor updates the
    /// since-restart or lifetime totals.
    /// </summary>
    public void setDollars(float toSet)
    {
        Dollars = toSet;
        PlayerPrefs.SetFloat("Money", Dollars);
        DollarText.text = ShortenDollarText(Dollars);
        DollarsRestartText.text = ShortenDollarText(DollarsSinceRestart);
        DollarsEverText.text = ShortenDollarText(DollarsTotal);
    }

    /// <summary>
    /// Zeroes the current and since-restart dollars but keeps the lifetime total and holdings, then
    /// reloads the active scene.
    /// </summary>
    public void restart()
    {
        Dollars = 0;
        DollarsSinceRestart = 0;
        PlayerPrefs.SetFloat("Money", Dollars);
        PlayerPrefs.SetFloat("MoneySinceRestart", DollarsSinceRestart);
        DollarText.text = ShortenDollarText(0);
        DollarsRestartText.text = ShortenDollarText(0);
        DollarsEverText.text = ShortenDollarText(DollarsTotal);
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// Invest calls these after writing the same key itself and flushes afterwards; these setters
    /// only keep the cached count in step.
    /// </summary>
    public void setAmountofLowRisk(float lowRiskAmount) {
        amountofLowRisk = lowRiskAmount;
        PlayerPrefs.SetFloat("amountofLowRisk", amountofLowRisk);
    }

    public void setAmountofMedRisk(float AmountofMedRisk) {
        amountofMedRisk = AmountofMedRisk;
        PlayerPrefs.SetFloat("amountofMediumRisk", amountofMedRisk);
    }

    public void setAmountofHighRisk(float AmountofHighRisk) {
        amountofHighRisk = AmountofHighRisk;
        PlayerPrefs.SetFloat("amountofHighRisk", amountofHighRisk);
    }

    public float getAmountofLowRisk() {
        return amountofLowRisk;
    }

    public float getAmountofMedRisk() {
        return amountofMedRisk;
    }

    public float getAmountofHighRisk() {
        return amountofHighRisk;
    }

    public float getLowRiskStockWorth() {
        return this.lowRiskStockWorth;
    }

    public float getMediumRiskStockWorth() {
        return this.mediumRiskStockWorth;
    }

    public float getHighRiskStockWorth() {
        return this.highRiskStockWorth;
    }
    public float getDollarsTotal()
    {
        return this.DollarsTotal;
    }
    public bool getStockAccess() {
        return this.StockAccess;
    }

    /// <summary>
    /// From 1000 up, each tier divides so that three decimals remain: 12345.67 becomes
    /// round(12345.67)/1000 = 12.346K$, and 1234567 becomes round(1234.567)/1000 = 1.235M$.
    /// </summary>
    public static string ShortenDollarText(float Dollars)
    {
        string returnstring = null;
        // Negative amounts also take this branch and print in full, e.g. -5$.
        if (Dollars < 1000)
        {
            returnstring = (Dollars + "$");
        }
        else if (Dollars >= Mathf.Pow(10, 3) && Dollars < Mathf.Pow(10, 6))
        {
            returnstring = ((Mathf.Round(Dollars / 1.000f) / 1000f) + "K$");
        }
        else if (Dollars >= Mathf.Pow(10, 6) && Dollars < Mathf.Pow(10, 9))
        {
            returnstring = ((Mathf.Round(Dollars / 1000) / 1000) + "M$");
        }
        else if (Dollars >= Mathf.Pow(10, 9) && Dollars < Mathf.Pow(10, 12))
        {
            returnstring = ((Mathf.Round(Dollars / (Mathf.Pow(10, 6))) / 1000) + "B$");
        }
        else if (Dollars >= Mathf.Pow(10, 12) && Dollars < Mathf.Pow(10, 15))
        {
            returnstring = ((Mathf.Round(Dollars / (Mathf.Pow(10, 9))) / 1000) + "T$");
        }
        else if (Dollars >= Mathf.Pow(10, 15) && Dollars < Mathf.Pow(10, 18))
        {
            returnstring = ((Mathf.Round(Dollars / (Mathf.Pow(10, 12))) / 1000) + "QUAD$");
        }
        else if (Dollars >= Mathf.Pow(10, 18) && Dollars < Mathf.Pow(10, 21))
        {
            returnstring = ((Mathf.Round(Dollars / (Mathf.Pow(10, 15))) / 1000) + "QUIN$");
        }
        else if (Dollars >= Mathf.Pow(10, 21) && Dollars < Mathf.Pow(10, 24))
        {
            returnstring = ((Mathf.Round(Dollars / (Mathf.Pow(10, 18))) / 1000) + "SEXT$");
        }
        // Stays null for 10^24 or more, since no branch matches.
        return returnstring;
    }
}
