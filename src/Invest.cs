/*
 * Buys and sells shares of three bond classes for the invest screen. The share count comes from an
 * input field and the price per share from MainClass. Holdings live in the amountofLowRisk,
 * amountofMediumRisk and amountofHighRisk PlayerPrefs keys, which every change also mirrors into
 * MainClass and flushes to disk. Money moves only through MainClass.IncreaseDollars and
 * DecreaseDollars. Failures show one of two error labels, which a coroutine hides again after two
 * seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Invest : MonoBehaviour {

    public InputField inputfield;
    private MainClass main;
    private float Money;
    public float amountofLowRisk;
    public float amountofMedRisk;
    public float amountofHighRisk;
    private Toggle lowRisk, mediumRisk, highRisk;
    private Text notEnoughMoney, failedTransaction, lowRiskText, medRiskText, highRiskText;
    /// <summary>
    /// Cached toggle states read by investMoney; they follow the toggles only when ChangeValue
    /// runs.
    /// </summary>
    private bool isLowRisk, isMediumRisk, isHighRisk;
    public float highRiskStockWorth;
    public float mediumRiskStockWorth;
    public float lowRiskStockWorth;

    void Awake ()
    {
        main = Camera.main.GetComponent<MainClass>();
        lowRiskText = GameObject.Find("lowRiskText").GetComponent<Text>();
        medRiskText = GameObject.Find("mediumRiskText").GetComponent<Text>();
        highRiskText = GameObject.Find("highRiskText").GetComponent<Text>();
        notEnoughMoney = GameObject.Find("NotEnoughMoney").GetComponent<Text>();
        failedTransaction = GameObject.Find("failedTransaction").GetComponent<Text>();
        failedTransaction.enabled = false;
        notEnoughMoney.enabled = false;
        // These stored worths only fill the three price labels once at startup; buying and selling
        // fetch the current worth from MainClass instead.
        this.highRiskStockWorth = PlayerPrefs.GetFloat("highRiskStockWorth");
        this.mediumRiskStockWorth = PlayerPrefs.GetFloat("mediumRiskStockWorth");
        this.lowRiskStockWorth = PlayerPrefs.GetFloat("lowRiskStockWorth");
        Money = PlayerPrefs.GetFloat("Money");
        lowRisk = GameObject.Find("lowRisk").GetComponent<Toggle>();
        mediumRisk = GameObject.Find("medRisk").GetComponent<Toggle>();
        highRisk = GameObject.Find("highRisk").GetComponent<Toggle>();
        lowRiskText.text = MainClass.ShortenDollarText(lowRiskStockWorth);
        medRiskText.text = MainClass.ShortenDollarText(mediumRiskStockWorth);
        highRiskText.text = MainClass.ShortenDollarText(highRiskStockWorth);
        isLowRisk = lowRisk.isOn;
        isMediumRisk = mediumRisk.isOn;
        isHighRisk = highRisk.isOn;
        // Focuses the amount field so the player can type a quantity straight away.
        inputfield.ActivateInputField();
    }

    public void SellBondShares()
    {
        // IsDigitsOnly admits only the characters 0-9, so decimals, signs and spaces are rejected
        // and the method returns without any message; "0" is rejected here too.
        if (string.IsNullOrEmpty(inputfield.text) || inputfield.text == "0" || !IsDigitsOnly(inputfield.text))
        {
            return;
        }
        float amountofBondShares = float.Parse(inputfield.text);
        // Selling reads the toggles directly rather than the cached flags; the first one that is
        // on decides the bond class.
        if (lowRisk.isOn)
        {
            float lowriskshares = PlayerPrefs.GetFloat("amountofLowRisk", 0);
            lowRiskStockWorth = main.getLowRiskStockWorth();
            // Example: holding 5 low-risk shares worth 150 each and selling 3 leaves 2 and credits
            // 450; selling 6 fails and shows failedTransaction.
            if (lowriskshares >= amountofBondShares && amountofBondShares > 0 && lowriskshares > 0)
            {
                removeLowRiskAmount(amountofBondShares);
                // Holdings are reduced before the credit; IncreaseDollars also adds the proceeds
                // to the lifetime and since-restart totals, so sales count toward the stock-access
                // threshold.
                main.IncreaseDollars(lowRiskStockWorth * amountofBondShares);
            }
            else
            {
                showErrorText(failedTransaction);
            }
        }
        else if (mediumRisk.isOn)
        {
            float mediumriskshares = PlayerPrefs.GetFloat("amountofMediumRisk", 0);
            mediumRiskStockWorth = main.getMediumRiskStockWorth();
            if (mediumriskshares >= amountofBondShares && amountofBondShares > 0 && mediumriskshares > 0)
            {
                removeMediumRiskAmount(amountofBondShares);
                main.IncreaseDollars(mediumRiskStockWorth * amountofBondShares);
            }
            else
            {
                showErrorText(failedTransaction);
            }
        }
        else if (highRisk.isOn)
        {
            float highriskshares = PlayerPrefs.GetFloat("amountofHighRisk", 0);
            highRiskStockWorth = main.getHighRiskStockWorth();
            if (highriskshares >= amountofBondShares && amountofBondShares > 0 && highriskshares > 0)
            {
                removeHighRiskAmount(amountofBondShares);
                main.IncreaseDollars(highRiskStockWorth * amountofBondShares);
            }
            else
            {
                showErrorText(failedTransaction);
            }
        }
    }
    //Risk (Which bond type to buy)
    public void investMoney() {
        if (string.IsNullOrEmpty(inputfield.text) || inputfield.text == "0" || !IsDigitsOnly(inputfield.text))
        {
            return;
        }
        float amountofBondShares = float.Parse(inputfield.text);
        Money = main.getDollars();
        if (isLowRisk) {
            lowRiskStockWorth = main.getLowRiskStockWorth();
            print("isLowRisk");
            if (Money >= (amountofBondShares * lowRiskStockWorth)) {
                print("BOUGHT " + amountofBondShares + " low risk bond shares for " + (amountofBondShares * lowRiskStockWorth));
                // Shares are credited before the payment; DecreaseDollars re-checks the balance
                // itself, and the check above on a freshly read balance keeps both in agreement.
                addLowRiskAmount(amountofBondShares);
                main.DecreaseDollars(amountofBondShares * lowRiskStockWorth);
            } else {
                showErrorText(notEnoughMoney);
            }
        }
        else if (isMediumRisk) {
            mediumRiskStockWorth = main.getMediumRiskStockWorth();
            print("isMedRisk");
            // Example: buying 4 medium-risk shares at 35.5 costs 142; with 200 dollars the shares
            // are added and 142 deducted, with 100 notEnoughMoney is shown instead.
            if (Money >= (amountofBondShares * mediumRiskStockWorth)) {
                print("BOUGHT " + amountofBondShares + " average risk bond shares for " + (amountofBondShares * mediumRiskStockWorth));
                addMediumRiskAmount(amountofBondShares);
                main.DecreaseDollars(amountofBondShares * mediumRiskStockWorth);
            } else {
                showErrorText(notEnoughMoney);
            }
        }
        else if (isHighRisk) {
            highRiskStockWorth = main.getHighRiskStockWorth();
            print("isHighRisk");
            if (Money >= (amountofBondShares * highRiskStockWorth)) {
                print("BOUGHT " + amountofBondShares + " high risk bond shares for " + (amountofBondShares * highRiskStockWorth));
                addHighRiskAmount(amountofBondShares);
                main.DecreaseDollars(amountofBondShares * highRiskStockWorth);
            } else {
                showErrorText(notEnoughMoney);
            }
        }
    }
    /// <summary>
    /// Each add and remove helper reads the key with a default of 0, writes the new count back,
    /// mirrors it into MainClass and flushes PlayerPrefs so the change is written to disk at once.
    /// </summary>
    private void addHighRiskAmount(float amount) {
        float high = PlayerPrefs.GetFloat("amountofHighRisk", 0);
        high = high + amount;
        PlayerPrefs.SetFloat("amountofHighRisk", high);
        main.setAmountofHighRisk(high);
        PlayerPrefs.Save();
    }
    private void addMediumRiskAmount(float amount) {
        float medium = PlayerPrefs.GetFloat("amountofMediumRisk", 0);
        medium = medium + amount;
        PlayerPrefs.SetFloat("amountofMediumRisk", medium);
        main.setAmountofMedRisk(medium);
        PlayerPrefs.Save();
    }
    private void addLowRiskAmount(float amount) {
        float low = PlayerPrefs.GetFloat("amountofLowRisk", 0);
        low = low + amount;
        PlayerPrefs.SetFloat("amountofLowRisk", low);
        main.setAmountofLowRisk(low);
        PlayerPrefs.Save();
    }
    private void removeHighRiskAmount(float amount)
    {
        float high = PlayerPrefs.GetFloat("amountofHighRisk", 0);
        // SellBondShares only calls this after checking that the holding covers the amount, so the
        // count does not drop below zero from there.
        high = high - amount;
        PlayerPrefs.SetFloat("amountofHighRisk", high);
        main.setAmountofHighRisk(high);
        PlayerPrefs.Save();
    }
    private void removeMediumRiskAmount(float amount)
    {
        float medium = PlayerPrefs.GetFloat("amountofMediumRisk", 0);
        medium = medium - amount;
        PlayerPrefs.SetFloat("amountofMediumRisk", medium);
        main.setAmountofMedRisk(medium);
        PlayerPrefs.Save();
    }
    private void removeLowRiskAmount(float amount)
    {
        float low = PlayerPrefs.GetFloat("amountofLowRisk", 0);
        low = low - amount;
        PlayerPrefs.SetFloat("amountofLowRisk", low);
        main.setAmountofLowRisk(low);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// Must be called when a risk toggle changes; otherwise investMoney keeps using the states read
    /// in Awake.
    /// </summary>
    public void ChangeValue() {
        isLowRisk = lowRisk.isOn;
        isMediumRisk = mediumRisk.isOn;
        isHighRisk = highRisk.isOn;
    }
    /// <summary>
    /// Hides the given label two seconds after it was shown.
    /// </summary>
    IEnumerator resetText(Text textToReset) {
        yield return new WaitForSeconds(2);
        textToReset.enabled = false;
    }
    void showErrorText(Text texttoshow)
    {
        // Stops a pending hide from an earlier error so the new message gets its full two seconds;
        // resetText is the only coroutine this component starts.
        StopAllCoroutines();
        texttoshow.enabled = true;
        //Disables none required text
        if (texttoshow == notEnoughMoney)
        {
            failedTransaction.enabled = false;
        } else if (texttoshow == failedTransaction)
        {
            notEnoughMoney.enabled = false;
        }
        StartCoroutine(resetText(texttoshow));
    }
    /// <summary>
    /// Returns true for an empty string, which is why both callers test IsNullOrEmpty first.
    /// </summary>
    bool IsDigitsOnly(string str)
    {
        foreach (char c in str)
        {
            if (c < '0' || c > '9')
                return false;
        }
        return true;
    }
}
