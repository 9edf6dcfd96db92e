/*
 * Each test seeds PlayerPrefs, saves them to its own temporary file and boots the program. It then
 * drives the game with the same typed commands a player would send and checks the Text of named
 * objects, lines of Program.Screen, MainClass values or PlayerPrefs keys. All timing is game time
 * in frames of 0.01 s, and every command adds at least one frame, so checks on time leave a margin
 * of a few hundredths of a second.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test a job from ../shared/JOBS.md, through the scenes and typed commands of the start. The engine's
/// state is shared, so the tests of this class run one at a time, each from empty PlayerPrefs in a file of
/// its own.
/// </summary>
public class JobTests : IDisposable
{
    /// <summary>
    /// A new instance is made for every test, so each test gets its own file, which already exists
    /// and holds no keys.
    /// </summary>
    readonly string savedGame = Path.GetTempFileName();

    public JobTests()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", savedGame);
        // PlayerPrefs is static, so this clears values an earlier test left in memory. The
        // variable is set first so that later saves go to this test's file.
        PlayerPrefs.DeleteAll();
    }

    public void Dispose()
    {
        File.Delete(savedGame);
    }

    /// <summary>Saves what the test put in PlayerPrefs as the saved game, then starts the program.</summary>
    static void Start()
    {
        // Without this save, the Load inside Engine.Start would drop the values just set, since it
        // rereads the file.
        PlayerPrefs.Save();
        Program.Boot();
    }

    static void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            Program.Command(command);
        }
    }

    static string TextOf(string name)
    {
        return GameObject.Find(name).GetComponent<Text>().text;
    }

    static bool Shown(string name)
    {
        return GameObject.Find(name).GetComponent<Text>().enabled;
    }

    static void SaveBondMarket()
    {
        // Sets fixed prices of 200, 50 and 2 for the low, medium and high risk bonds, with
        // StockAccess already set.
        PlayerPrefs.SetString("StockAccess", "true");
        PlayerPrefs.SetFloat("lowRiskStockWorth", 200);
        PlayerPrefs.SetFloat("mediumRiskStockWorth", 50);
        PlayerPrefs.SetFloat("highRiskStockWorth", 2);
    }

    [Fact]
    public void StartShowsTheSavedMoneyShortenedAndRollsBondPricesOncePerSave()
    {
        PlayerPrefs.SetFloat("Money", 1234567);
        PlayerPrefs.SetFloat("MoneySinceRestart", 12345.6f);
        PlayerPrefs.SetFloat("MoneyTotal", 999.5f);
        Start();
        // 1234567 is 1.234567 millions, shown with three decimals as 1.235M. 12345.6 becomes
        // 12.346K, and 999.5 is below a thousand, so it keeps its decimal. The y value 560 is 600
        // minus the label's height of 30 minus its offset of 10.
        Assert.Contains("Dollars (10, 560): 1.235M$", Program.Screen());
        Assert.Equal("12.346K$", TextOf("DollarSinceReplay"));
        Assert.Equal("999.5$", TextOf("DollarsEver"));
        float high = PlayerPrefs.GetFloat("highRiskStockWorth"), medium = PlayerPrefs.GetFloat("mediumRiskStockWorth"), low = PlayerPrefs.GetFloat("lowRiskStockWorth");
        Assert.InRange(high, 1, 5);
        Assert.InRange(medium, 20, 70);
        Assert.InRange(low, 120, 400);
        Assert.Equal(Math.Round(low, 2), low, 4);
        Do("quit");
        // Quit saved the rolled prices, so the second boot finds them and must not roll new ones.
        Program.Boot();
        Assert.Equal(new[] { high, medium, low }, new[] { PlayerPrefs.GetFloat("highRiskStockWorth"), PlayerPrefs.GetFloat("mediumRiskStockWorth"), PlayerPrefs.GetFloat("lowRiskStockWorth") });
    }

    [Fact]
    public void ShortenedMoneyGroupsByThousands()
    {
        Assert.Equal("999$", MainClass.ShortenDollarText(999));
        Assert.Equal("1K$", MainClass.ShortenDollarText(1000));
        Assert.Equal("1.5B$", MainClass.ShortenDollarText(1.5e9f));
        Assert.Equal("2T$", MainClass.ShortenDollarText(2e12f));
        Assert.Equal("3SEXT$", MainClass.ShortenDollarText(3e21f));
        Assert.Null(MainClass.ShortenDollarText(1e24f));
    }

    [Fact]
    public void BarFillsPaysIncomeTimesUnitsStopsAndRefillsOnClick()
    {
        PlayerPrefs.SetFloat("LemonadeamountBought", 3);
        Start();
        // Lemonade has three units and a fill time of one second, so after about 0.5 s the bar is
        // half full. The prefix 0.5 matches whichever hundredth the extra frames add.
        Do("wait 0.5");
        Assert.Contains("LemonadeBar fill 0.5", Program.Screen());
        Assert.Equal("0$", TextOf("Dollars"));
        Do("wait 1");
        // At one second the bar pays 3 × 1$. Without a manager it then stops empty and pays
        // nothing more until it is clicked.
        Assert.Equal("3$", TextOf("Dollars"));
        Do("wait 2");
        Assert.Equal("3$", TextOf("Dollars"));
        Assert.Contains("LemonadeBar fill 0.00", Program.Screen());
        Do("click LemonadeBar", "wait 1.5");
        Assert.Equal("6$", TextOf("Dollars"));
    }

    [Fact]
    public void ShopUnitCostGrowsByAQuarterAndShortOfMoneyNothingChanges()
    {
        PlayerPrefs.SetFloat("Money", 11);
        Start();
        // The costs 5, 6 and 8 match 4$ × 1.25 raised to the number of units owned, shown rounded:
        // 5, 6.25 and 7.81. Lemonade starts with one unit.
        Assert.Equal("5$", TextOf("LemonadeCost"));
        Assert.Equal("60$", TextOf("NewspaperCost"));
        Do("click LemonadeBuy");
        Assert.Equal("6$", TextOf("Dollars"));
        Assert.Equal("6$", TextOf("LemonadeCost"));
        Do("click LemonadeBuy");
        Assert.Equal("0$", TextOf("Dollars"));
        Assert.Equal("8$", TextOf("LemonadeCost"));
        Do("click LemonadeBuy");
        Assert.Equal("0$", TextOf("Dollars"));
        Assert.Equal("8$", TextOf("LemonadeCost"));
        Assert.Equal(3, PlayerPrefs.GetFloat("LemonadeamountBought"));
    }

    [Fact]
    public void MultiplierCyclesAndAnIcecreamStandPurchaseAddsItsCount()
    {
        PlayerPrefs.SetFloat("Money", 2000);
        Start();
        Assert.Equal("Buy x1", TextOf("BuyAmountText"));
        Do("click Amounttobuy");
        Assert.Equal("Buy x10", TextOf("BuyAmountText"));
        Do("click Icecreamstand");
        // At x10 the stands cost 500, leaving 1500, and the saved count becomes 11.
        Assert.Equal(1500, MainClass.mc.getDollars());
        Assert.Equal(11, PlayerPrefs.GetFloat("Icecreamstand"));
        Do("click Amounttobuy");
        Assert.Equal("Buy x100", TextOf("BuyAmountText"));
        // The third click wraps x100 back to x1, and one stand then costs 550, leaving 950 and a
        // count of 12.
        Do("click Amounttobuy", "click Icecreamstand");
        Assert.Equal("Buy x1", TextOf("BuyAmountText"));
        Assert.Equal(950, MainClass.mc.getDollars());
        Assert.Equal(12, PlayerPrefs.GetFloat("Icecreamstand"));
    }

    [Fact]
    public void ManagerNeedsAUnitAndTheMoneyThenKeepsTheBarRefilling()
    {
        PlayerPrefs.SetFloat("Money", 105);
        Start();
        // With no Newspaper unit the manager click is refused, so the label keeps a cost of 100$
        // and a count of 0.
        Do("click NewspaperManager");
        Assert.Equal("100$, 0", TextOf("NewspaperManagerCost"));
        Do("click NewspaperBuy", "click NewspaperManager");
        Assert.Equal("100$, 0", TextOf("NewspaperManagerCost"));
        Assert.Equal(45, MainClass.mc.getDollars());
        Do("wait 1.5");
        Assert.Equal(46, MainClass.mc.getDollars());
        Do("click LemonadeBar", "wait 0.5", "click LemonadeManager");
        Assert.Equal("12$, 1", TextOf("LemonadeManagerCost"));
        Assert.Equal(36, MainClass.mc.getDollars());
        Do("wait 4.5");
        // The manager keeps the bar refilling, so five more fills of 1$ bring the money to 41.
        Assert.Equal(41, MainClass.mc.getDollars());
    }

    [Fact]
    public void ManagersBelowMaxAmountBringTheBarToATimerAtFillsOf03SecondsOrLess()
    {
        PlayerPrefs.SetFloat("Money", 1000);
        PlayerPrefs.SetFloat("NewspaperamountBought", 1);
        Start();
        Do("wait 1", "click NewspaperManager", "wait 1", "click NewspaperManager", "click NewspaperManager", "click NewspaperManager");
        // The fourth click would pass the maximum of three, so the count stays at 3 and the next
        // cost shown is 195$.
        Assert.Equal("195$, 3", TextOf("NewspaperManagerCost"));
        Assert.Contains("NewspaperBar fill 1.00", Program.Screen());
        float before = MainClass.mc.getDollars();
        Do("wait 2.3");
        // Ten payments of 15$ arrive in about 2.3 s, roughly one every 0.23 s, while the bar is
        // shown full.
        Assert.Equal(before + 10 * 15, MainClass.mc.getDollars());
    }

    [Fact]
    public void LifetimeEarningsAbove50000UnlockInvestingAndSwitchScenes()
    {
        PlayerPrefs.SetFloat("MoneyTotal", 49999.5f);
        Start();
        Do("click Invest");
        Assert.Contains("Invest not interactable", Program.Screen());
        Do("wait 1.5");
        // Lemonade's first 1$ after one second lifts lifetime earnings from 49999.5 to 50000.5.
        Assert.True(MainClass.mc.getStockAccess());
        Do("wait 1.5");
        Assert.DoesNotContain("Invest not interactable", Program.Screen());
        Do("click Invest");
        Assert.StartsWith("== Invest Scene", Program.Screen());
        Do("click Back");
        Assert.StartsWith("== Capitalism Main Scene", Program.Screen());
    }

    [Fact]
    public void BondsAreBoughtAndSoldAtTheChosenRiskWithMessagesThatHide2SecondsAfterTheLastShowing()
    {
        SaveBondMarket();
        PlayerPrefs.SetFloat("Money", 1000);
        Start();
        Do("click Invest");
        Assert.Equal(new[] { "200$", "50$", "2$" }, new[] { TextOf("lowRiskText"), TextOf("mediumRiskText"), TextOf("highRiskText") });
        Do("type 3", "click Buy");
        Assert.Equal(400, MainClass.mc.getDollars());
        Assert.Equal(3, PlayerPrefs.GetFloat("amountofLowRisk"));
        foreach (string input in new[] { "type", "type 0", "type 1a" })
        {
            // An empty amount, zero and text that is not a number must each leave money and
            // holdings alone and show no message.
            Do(input, "click Buy", "click Sell");
        }
        Assert.Equal(400, MainClass.mc.getDollars());
        Assert.False(Shown("NotEnoughMoney") || Shown("failedTransaction"));
        Do("toggle medRisk", "type 2", "click Buy");
        Assert.Equal(300, MainClass.mc.getDollars());
        Assert.Equal(2, PlayerPrefs.GetFloat("amountofMediumRisk"));
        // The medium holding is saved as amountofMediumRisk even though its toggle is named
        // medRisk.
        Assert.False(PlayerPrefs.HasKey("amountofMedRisk"));
        Do("type 10", "click Buy");
        Assert.True(Shown("NotEnoughMoney"));
        Do("click Sell");
        Assert.True(Shown("failedTransaction"));
        Assert.False(Shown("NotEnoughMoney"));
        Do("toggle lowRisk", "type 2", "click Sell");
        Assert.Equal(700, MainClass.mc.getDollars());
        Assert.Equal(1, PlayerPrefs.GetFloat("amountofLowRisk"));
        Do("wait 1.5", "click Sell", "wait 1");
        Assert.True(Shown("failedTransaction"));
        Do("wait 1.2");
        // The message was shown, then shown again about 1.5 s later. It is still visible about 2.5
        // s after the first showing, so its hide timer restarted. By 2.2 s after the second
        // showing it is hidden.
        Assert.False(Shown("failedTransaction"));
    }

    static void AssertMovedWithin(float before, float after, float minUp, float maxUp, float minDown, float maxDown)
    {
        float percent = (after - before) / before * 100;
        // The slack is half a cent expressed as a percent of the old price, since 0.005 / before ×
        // 100 equals 0.5 / before; for 2$ that is 0.25 points. A move passes if it falls in the up
        // range or, negated, in the down range.
        float slack = 0.5f / before;
        Assert.True(percent >= minUp - slack && percent <= maxUp + slack || percent <= -minDown + slack && percent >= -maxDown - slack, before + " to " + after);
    }

    [Fact]
    public void CalendarRollsOverAndMovesBondPricesWeekly()
    {
        SaveBondMarket();
        PlayerPrefs.SetInt("days", 7);
        PlayerPrefs.SetInt("weeks", 3);
        PlayerPrefs.SetInt("months", 11);
        Start();
        Assert.Equal("0 Years 11 Months 3 Weeks 7 Days", TextOf("Calendar"));
        // Prices are checked in the Invest scene, where their labels exist and the clock keeps
        // running. One 2 s day ends within the 2.5 s wait and turns every unit of the calendar
        // over at once.
        Do("click Invest", "wait 2.5");
        Assert.Equal("1 Years 0 Months 0 Weeks 1 Days", TextOf("Calendar"));
        Assert.Equal(1, PlayerPrefs.GetInt("years"));
        MainClass main = MainClass.mc;
        AssertMovedWithin(200, main.getLowRiskStockWorth(), 1.5f, 5, 2, 5);
        AssertMovedWithin(50, main.getMediumRiskStockWorth(), 1, 13, 2, 10);
        AssertMovedWithin(2, main.getHighRiskStockWorth(), 8, 17, 3, 12);
        Assert.Equal(MainClass.ShortenDollarText(main.getLowRiskStockWorth()), TextOf("lowRiskText"));
        Assert.Equal(MainClass.ShortenDollarText(main.getHighRiskStockWorth()), TextOf("highRiskText"));
        float low = main.getLowRiskStockWorth();
        Do("wait 2");
        Assert.Equal("1 Years 0 Months 0 Weeks 2 Days", TextOf("Calendar"));
        // One more day passes with no new week, and the low price stays unchanged.
        Assert.Equal(low, main.getLowRiskStockWorth());
    }

    [Fact]
    public void RestartClearsBalanceAndRunTotalKeepsLifetimeAndReloads()
    {
        PlayerPrefs.SetFloat("Money", 500);
        PlayerPrefs.SetFloat("MoneySinceRestart", 500);
        PlayerPrefs.SetFloat("MoneyTotal", 800);
        Start();
        Do("click Amounttobuy", "click Restart");
        // Balance and run total go to 0 while the lifetime total of 800 stays. The multiplier, set
        // to x10 before, shows x1 again after the reload.
        Assert.Equal(new[] { "0$", "0$", "800$" }, new[] { TextOf("Dollars"), TextOf("DollarSinceReplay"), TextOf("DollarsEver") });
        Assert.Equal("Buy x1", TextOf("BuyAmountText"));
    }

    [Fact]
    public void ResetWipesProgressButKeepsLifetimeBondsAndAccess()
    {
        SaveBondMarket();
        PlayerPrefs.SetFloat("Money", 500);
        PlayerPrefs.SetFloat("MoneyTotal", 60000);
        PlayerPrefs.SetFloat("amountofLowRisk", 3);
        PlayerPrefs.SetFloat("LemonadeamountBought", 5);
        PlayerPrefs.SetInt("days", 3);
        Start();
        Do("click Reset");
        // Money is wiped and Lemonade's units go back, so its cost is 5$ again, while lifetime
        // earnings still show as 60K$.
        Assert.Equal(new[] { "0$", "60K$", "5$" }, new[] { TextOf("Dollars"), TextOf("DollarsEver"), TextOf("LemonadeCost") });
        Assert.Equal("0 Years 0 Months 0 Weeks 0 Days", TextOf("Calendar"));
        Assert.Equal(new[] { 200f, 3f }, new[] { PlayerPrefs.GetFloat("lowRiskStockWorth"), PlayerPrefs.GetFloat("amountofLowRisk") });
        Assert.DoesNotContain("Invest not interactable", Program.Screen());
    }

    [Fact]
    public void KeyURestartsAndWipesEverySavedKey()
    {
        SaveBondMarket();
        PlayerPrefs.SetFloat("Money", 500);
        PlayerPrefs.SetFloat("MoneyTotal", 60000);
        PlayerPrefs.SetFloat("Icecreamstand", 5);
        PlayerPrefs.SetInt("days", 3);
        Start();
        Do("key U");
        Assert.Equal(new[] { "0$", "0$", "0 Years 0 Months 0 Weeks 0 Days" }, new[] { TextOf("Dollars"), TextOf("DollarsEver"), TextOf("Calendar") });
        // Unlike Reset, this removes every key, lifetime earnings and investing access included.
        Assert.False(PlayerPrefs.HasKey("Icecreamstand") || PlayerPrefs.HasKey("StockAccess") || PlayerPrefs.HasKey("days"));
        Assert.Contains("Invest not interactable", Program.Screen());
    }

    [Fact]
    public void PauseSavesResumeReloadsAndQuitSavesForTheNextStart()
    {
        Start();
        Do("wait 1.5", "pause");
        Program.Boot();
        Assert.Equal("1$", TextOf("Dollars"));
        Do("pause");
        // Money is written after pause, so the save made at pause cannot overwrite it, and resume
        // must read it back.
        PlayerPrefs.SetFloat("Money", 42);
        Do("resume");
        Assert.Equal("42$", TextOf("Dollars"));
        Do("wait 2.5");
        string[] shown = { TextOf("Dollars"), TextOf("DollarsEver"), TextOf("Calendar") };
        Do("quit");
        Program.Boot();
        Assert.Equal(shown, new[] { TextOf("Dollars"), TextOf("DollarsEver"), TextOf("Calendar") });
    }

    [Fact]
    public void PositionUIPlacesElementsAtTheChosenEdgeCornerOrCentre()
    {
        SaveBondMarket();
        Start();
        string screen = Program.Screen();
        Assert.Contains("Dollars (10, 560)", screen);
        Assert.Contains("DollarsEver (10, 10)", screen);
        Assert.Contains("Calendar (320, 560)", screen);
        // 630 is 800 − 160 − 10 and 520 is 600 − 30 − 50, from the stub screen of 800 by 600 and
        // the 160 by 30 elements.
        Assert.Contains("BuyAmountText (630, 520)", screen);
        Do("click Invest");
        Vector2 centre = GameObject.Find("NotEnoughMoney").GetComponent<RectTransform>().anchoredPosition;
        Vector2 right = GameObject.Find("failedTransaction").GetComponent<RectTransform>().anchoredPosition;
        // The centred message sits at 400 − 80 and 300 − 15, and the right-hand one at 800 − 160 −
        // 10 and 300 − 15.
        Assert.Equal(new[] { 320f, 285f, 630f, 285f }, new[] { centre.x, centre.y, right.x, right.y });
    }
}
