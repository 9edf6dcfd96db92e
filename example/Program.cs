// The start: does the engine's part for the game's scripts. It registers the two scenes with their
// objects and inspector values, loads the main scene, runs the player loop and turns typed commands
// into clicks, key presses, pause and quit, printing the screen after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Maps each clickable element's name to the action Click gave it. Command calls an entry only
    /// after it finds an interactable Button under that name. Each scene build clears the table,
    /// because Engine.Load replaces every object and old actions would reach components of the
    /// unloaded scene.
    /// </summary>
    static readonly Dictionary<string, Action> clicks = new Dictionary<string, Action>();

    static void Main()
    {
        Boot();
        Console.WriteLine(Screen());
        // End of input gives null, which is read as quit, so PlayerPrefs are still saved when
        // piped commands run out.
        while (Command(Console.ReadLine() ?? "quit"))
        {
            Console.WriteLine(Screen());
        }
    }

    public static void Boot()
    {
        // Invariant culture makes the positions Screen prints, and the seconds that wait parses,
        // use a dot on any machine.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Registering again replaces the entries, so a second Boot works as a relaunch, which is
        // how the tests use it.
        Engine.RegisterScene("Capitalism Main Scene", MainScene);
        Engine.RegisterScene("Invest Scene", InvestScene);
        Engine.Start("Capitalism Main Scene");
        // Start has already reread PlayerPrefs and sent Awake and OnEnable. This frame sends Start
        // and the first Update, so the first Screen shows what the scripts set.
        Engine.Frame();
    }

    /// <summary>
    /// Carries out one typed command, then runs one frame, and the new scene's first after a scene load;
    /// false once the game has quit.
    /// </summary>
    public static bool Command(string line)
    {
        // Splits at the first space only, so the argument keeps any later spaces, and a bare
        // "type" gives an empty argument that clears the field.
        string[] words = line.Trim().Split(' ', 2);
        string argument = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "click":
                // A missing name, an object without a Button or one that is not interactable
                // leaves the action uncalled, though the frame below still runs.
                Button button = Find<Button>(argument);
                if (button != null && button.interactable)
                {
                    clicks[argument]();
                }
                break;
            case "toggle":
                if (Find<Toggle>(argument) != null)
                {
                    // Works as a toggle group: the named toggle goes on and the other two go off,
                    // and ChangeValue is called only after all three hold their new state. A name
                    // that is not a toggle changes nothing.
                    foreach (string name in new[] { "lowRisk", "medRisk", "highRisk" })
                    {
                        Find<Toggle>(name).isOn = name == argument;
                    }
                    Find<Invest>("Amount").ChangeValue();
                }
                break;
            case "type":
                if (Find<InputField>("Amount") != null)
                {
                    Find<InputField>("Amount").text = argument;
                }
                break;
            case "key":
                if (Enum.TryParse(argument, out KeyCode key))
                {
                    Engine.PressKey(key);
                }
                break;
            case "wait":
                // Frames of 0.01 s run until the seconds have passed, and the frame after the
                // switch adds one more, so wait 0.5 moves game time on by 0.51 s. An argument that
                // is not a number runs only that one frame.
                if (float.TryParse(argument, out float seconds))
                {
                    Engine.Run(seconds);
                }
                break;
            case "pause":
            case "resume":
                Engine.Pause(words[0] == "pause");
                break;
            case "quit":
                Engine.Quit();
                return false;
        }
        // Every command, unknown or refused ones too, ends with a frame. When that frame loaded a
        // scene requested through LoadScene, a second frame lets the new objects run Start and
        // Update before the screen is printed.
        if (Engine.Frame())
        {
            Engine.Frame();
        }
        return true;
    }

    public static string Screen()
    {
        // Objects appear in creation order. For example, an enabled label gives Dollars (10, 560):
        // 1.235M$, and a bar whose x scale is 0.5 gives LemonadeBar fill 0.50.
        List<string> lines = new List<string> { "== " + SceneManager.GetActiveScene().name };
        foreach (GameObject o in Engine.Objects)
        {
            Text text = o.GetComponent<Text>();
            if (text != null && text.enabled)
            {
                Vector2 position = o.GetComponent<RectTransform>().anchoredPosition;
                lines.Add(o.name + " (" + position.x + ", " + position.y + "): " + text.text);
            }
            if (o.GetComponent<StrechBar>() != null)
            {
                lines.Add(o.name + " fill " + o.GetComponent<Transform>().localScale.x.ToString("0.00"));
            }
            if (o.GetComponent<Button>() != null && !o.GetComponent<Button>().interactable)
            {
                lines.Add(o.name + " not interactable");
            }
            if (o.GetComponent<Toggle>() != null)
            {
                lines.Add(o.name + (o.GetComponent<Toggle>().isOn ? " [x]" : " [ ]"));
            }
            if (o.GetComponent<InputField>() != null)
            {
                lines.Add(o.name + " input: " + o.GetComponent<InputField>().text);
            }
        }
        return string.Join(Environment.NewLine, lines);
    }

    static T Find<T>(string name)
    {
        GameObject found = GameObject.Find(name);
        // Gives default, which is null here, when no object has the name, so callers check first
        // unless the scene is certain.
        return found == null ? default : found.GetComponent<T>();
    }

    /// <summary>A UI element: a RectTransform with a size.</summary>
    static GameObject Make(string name)
    {
        GameObject element = new GameObject(name);
        // Adding RectTransform replaces the plain Transform that the GameObject constructor added,
        // so GetComponent<Transform> finds this one. Every element is 160 by 30.
        element.AddComponent<RectTransform>().sizeDelta = new Vector2(160, 30);
        return element;
    }

    static Text Label(string name, string text = "")
    {
        Text label = Make(name).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static void Click(GameObject element, Action action)
    {
        element.AddComponent<Button>();
        clicks[element.name] = action;
    }

    static PositionUI Place(Component element, float x, float y)
    {
        PositionUI position = element.gameObject.AddComponent<PositionUI>();
        position.x = x;
        position.y = y;
        return position;
    }

    /// <summary>The camera with MainClass, first, and the three money labels.</summary>
    static MainClass CameraAndMoney()
    {
        GameObject camera = new GameObject("Main Camera");
        camera.AddComponent<Camera>();
        // The camera is created first and the engine sends messages in creation order, so
        // MainClass gets Awake, Start and Update before any other script. DollarSinceReplay is
        // left unplaced.
        MainClass main = camera.AddComponent<MainClass>();
        Place(Label("Dollars"), 10, 10).topleft = true;
        Label("DollarSinceReplay");
        Place(Label("DollarsEver"), 10, 10).bottomleft = true;
        return main;
    }

    static void Clock()
    {
        GameObject clock = new GameObject("Clock");
        TimePass timePass = clock.AddComponent<TimePass>();
        timePass.daylengthinseconds = 2;
        timePass.text = Label("Calendar");
        Place(timePass.text, 80, 10).ScreenWidthdividedtwo = true;
        clock.AddComponent<StockMarket>();
        clock.AddComponent<RandomEvent>();
    }

    static void MainScene()
    {
        clicks.Clear();
        MainClass main = CameraAndMoney();
        Place(Label("BuyAmountText"), 10, 50);
        Clock();
        AmounttoBuy amounttoBuy = Make("Amounttobuy").AddComponent<AmounttoBuy>();
        Click(amounttoBuy.gameObject, amounttoBuy.changeAmounttoBuy);
        BuyIcecreamstand icecreamstand = Make("Icecreamstand").AddComponent<BuyIcecreamstand>();
        icecreamstand.defaultcost = 50;
        Click(icecreamstand.gameObject, icecreamstand.buyIcecreamstand);
        // Each tuple gives the name, starting units, fill time, income per fill, unit cost, first
        // manager cost and maximum managers, in the order the loop assigns them.
        var shops = new[] { ("Lemonade", 1, 1f, 1f, 4f, 10f, 10f), ("Newspaper", 0, 0.45f, 15f, 60f, 100f, 3f), ("Factory", 0, 4f, 500f, 1000f, 5000f, 5f) };
        foreach (var (name, quantity, filltime, income, cost, managerCost, maxManagers) in shops)
        {
            StrechBar bar = Make(name + "Bar").AddComponent<StrechBar>();
            bar.Name = name;
            bar.StartingQuantity = quantity;
            bar.filltime = filltime;
            bar.IncomePerFill = income;
            bar.GetComponent<Transform>().localScale = new Vector3(0, 1, 1);
            // Clicking the bar enables its StrechBar again, which sends OnEnable now that the
            // scene has loaded.
            Click(bar.gameObject, () => bar.enabled = true);
            Label(name + "Cost");
            Purchase purchase = Make(name + "Buy").AddComponent<Purchase>();
            purchase.Name = name;
            purchase.defaultcost = cost;
            purchase.StartingQuantity = quantity;
            Click(purchase.gameObject, purchase.Buy);
            Label(name + "ManagerCost");
            PurchaseManager manager = Make(name + "Manager").AddComponent<PurchaseManager>();
            manager.Name = name;
            manager.StartManagerCost = managerCost;
            manager.maxAmount = maxManagers;
            // The manager is bought before the bar is told. Bar and manager are declared in the
            // loop body, so each closure keeps its own shop's objects.
            Click(manager.gameObject, () => { manager.PurchaseAManager(); bar.setWithManager(); });
        }
        LoadLevel invest = Make("Invest").AddComponent<LoadLevel>();
        Click(invest.gameObject, () => invest.loadlevel(1));
        Click(Make("Restart"), main.restart);
        Reset reset = Make("Reset").AddComponent<Reset>();
        Click(reset.gameObject, reset.ResetAll);
    }

    static void InvestScene()
    {
        clicks.Clear();
        CameraAndMoney();
        Clock();
        Label("lowRiskText");
        Label("mediumRiskText");
        Label("highRiskText");
        PositionUI centre = Place(Label("NotEnoughMoney", "Not enough money"), 80, 15);
        centre.ScreenWidthdividedtwo = centre.ScreenHeightdividedtwo = true;
        Place(Label("failedTransaction", "You do not hold that many shares"), 10, 15).ScreenHeightdividedtwo = true;
        foreach (string name in new[] { "lowRisk", "medRisk", "highRisk" })
        {
            Make(name).AddComponent<Toggle>().isOn = name == "lowRisk";
        }
        GameObject amount = Make("Amount");
        Invest invest = amount.AddComponent<Invest>();
        invest.inputfield = amount.AddComponent<InputField>();
        Click(Make("Buy"), invest.investMoney);
        Click(Make("Sell"), invest.SellBondShares);
        LoadLevel back = Make("Back").AddComponent<LoadLevel>();
        Click(back.gameObject, () => back.loadlevel(0));
    }
}
