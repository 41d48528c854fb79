/*
 * Builds each scene's objects in code and wires them into the public fields of the game's scripts.
 * Register hands the builders to the engine in build order, so a scene's index is its position:
 * MainMenu 0, BusSelection 1, LevelSelection 2, Level1 to Level10 3 to 12, demo_level 13, TestBus
 * 14 and Evnironment Selection 15. Make, Hidden, Label and Script are the shared builders, and
 * every scene is made from them. The GameTerrain tree is built once and stored as a resource,
 * which takes it out of the live objects.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

// What the Unity editor holds: the scenes in build order, their objects, and the GameTerrain resource.
public static class Scenes
{
    /// <summary>
    /// The engine's scene list is static and never cleared, so without this flag each Start would
    /// append every scene again.
    /// </summary>
    static bool registered;

    public static void Register()
    {
        if (registered)
            return;
        registered = true;
        Engine.AddScene("MainMenu", MainMenu);
        Engine.AddScene("BusSelection", BusSelection);
        Engine.AddScene("LevelSelection", LevelSelection);
        // All ten levels, and demo_level below, use the same builder, so their objects are
        // identical and only the scene name differs.
        for (int i = 1; i <= 10; i++)
            Engine.AddScene("Level" + i, Gameplay);
        Engine.AddScene("demo_level", Gameplay);
        Engine.AddScene("TestBus", TestBus);
        // The builder creates nothing, so loading this scene leaves an empty object list.
        Engine.AddScene("Evnironment Selection", () => { });

        // These objects are created into the live list, but AddResource removes the root and all
        // its descendants from it. Instantiate later copies them, and the copy gets the name
        // GameTerrain(Clone) while its children keep theirs, such as CheckPoint1.
        GameObject terrain = new GameObject("GameTerrain");
        GameObject lights = Make("LightParent", terrain);
        for (int i = 1; i <= 3; i++)
            Make("CheckPoint" + i, lights);
        Engine.AddResource("GameTerrain", terrain);
    }

    /// <summary>
    /// The engine gives every object a Transform first, or a RectTransform when one is listed. A
    /// null parent leaves the object a root.
    /// </summary>
    static GameObject Make(string name, GameObject parent, params Type[] components)
    {
        GameObject made = new GameObject(name, components);
        if (parent != null)
            made.transform.SetParent(parent.transform);
        return made;
    }

    /// <summary>
    /// An inactive object and its children are skipped by Find, by Show and by the frame loop until
    /// a script activates it.
    /// </summary>
    static GameObject Hidden(string name, GameObject parent)
    {
        GameObject made = Make(name, parent);
        made.SetActive(false);
        return made;
    }

    static Text Label(string name, GameObject parent)
    {
        return Make(name, parent, typeof(Text)).GetComponent<Text>();
    }

    /// <summary>
    /// Creates a root object carrying one component of type T. The object's name is what "click"
    /// commands and Find use.
    /// </summary>
    static T Script<T>(string name) where T : Component
    {
        return Make(name, null, typeof(T)).GetComponent<T>();
    }

    /// <summary>
    /// The Image starts disabled, so Show leaves it out; the tests expect a play click to enable
    /// it.
    /// </summary>
    static void Loading()
    {
        Make("Loading", null, typeof(Image)).GetComponent<Image>().enabled = false;
    }

    static void MainMenu()
    {
        MainMenuScriptNew menu = Script<MainMenuScriptNew>("Menu");
        menu.MainMenuButtons = Make("MainMenuButtons", menu.gameObject);
        menu.RateUsDialog = Hidden("RateUsDialog", menu.gameObject);
        menu.ExitDialog = Hidden("ExitDialog", menu.gameObject);
    }

    static void BusSelection()
    {
        HorizontalScrollSnapTest garage = Script<HorizontalScrollSnapTest>("Garage");
        GameObject g = garage.gameObject;
        // Center and Panel are children of Garage, which has only a plain Transform, so their
        // positions equal their anchored positions. Center sits at 0.
        garage.panel = Make("Panel", g, typeof(RectTransform)).GetComponent<RectTransform>();
        garage.center = Make("Center", g, typeof(RectTransform)).GetComponent<RectTransform>();
        garage.btn = new Image[7];
        garage.Buses = new GameObject[7];
        for (int i = 0; i < 7; i++)
        {
            garage.btn[i] = Make("Button" + (i + 1), garage.panel.gameObject, typeof(RectTransform), typeof(Image)).GetComponent<Image>();
            // Buttons sit 400 apart (0, 400, …, 2400) under Panel. Shifting Panel therefore moves
            // them all: after a drag of -800, Button3 is at 0, on Center.
            garage.btn[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(400 * i, 0);
            garage.Buses[i] = Make("Vehicle" + (i + 1), null);
            // Only the first vehicle starts active; the other six are hidden roots.
            garage.Buses[i].SetActive(i == 0);
        }
        garage.Locked = Make("Locked", g);
        garage.BusPriceText = Label("BusPriceText", g);
        garage.selectButton = Make("selectButton", g);
        garage.carsName = Label("carsName", g);
        garage.ownedImage = Make("ownedImage", g);
        garage.demoCoin = Make("demoCoin", g);
        garage.LevelCompletedText = Label("LevelCompletedText", g);
        garage.BuyDialog = Hidden("BuyDialog", g);
        garage.NotEnoughCashDialog = Hidden("NotEnoughCashDialog", g);
        garage.usercash = Label("usercash", g);
        // There are six prices for seven vehicles. The tests read 5000 for the second vehicle and
        // 25000 for the seventh, so entry k belongs to vehicle k+2.
        garage.busPrices = new[] { 5000, 8000, 12000, 15000, 20000, 25000 };
        Loading();
    }

    static void TestBus()
    {
        TestBusScriptHandler shop = Script<TestBusScriptHandler>("Shop");
        shop.locked = Make("locked", shop.gameObject);
        shop.BuyDialog = Hidden("BuyDialog", shop.gameObject);
        shop.cashText = Label("cashText", shop.gameObject);
        shop.NotEnoughCashDialog = Hidden("NotEnoughCashDialog", shop.gameObject);
        shop.videoButton = Make("videoButton", shop.gameObject);
        // A root label with 10000 as its text. The shop test buys with exactly this much cash.
        Label("BusPrice", null).text = "10000";
    }

    static void LevelSelection()
    {
        LevelSelectionScript levels = Script<LevelSelectionScript>("Levels");
        levels.locks = new GameObject[10];
        for (int i = 0; i < 10; i++)
            levels.locks[i] = Make("Lock" + (i + 1), levels.gameObject);
        Loading();
        // AudioSource.Play prints "Sound played: buttonclick", which a test looks for.
        Make("buttonclick", null, typeof(AudioSource));
    }

    static void Gameplay()
    {
        GameplayScript game = Script<GameplayScript>("Gameplay");
        GameObject g = game.gameObject;
        PauseMenuScript pauseMenu = Script<PauseMenuScript>("PauseMenu");
        // One PauseDialog is shared by both scripts and lives under PauseMenu, so hiding PauseMenu
        // hides the dialog too.
        game.PauseDialog = pauseMenu.PauseDialog = Hidden("PauseDialog", pauseMenu.gameObject);
        game.GameButtons = new[] { Make("PauseButton", g), Make("DriveButtons", g) };
        game.TimeText = Label("TimeText", g);
        game.bestTime = Label("bestTime", g);
        game.GameCompleteDialog = Hidden("GameCompleteDialog", g);
        game.GameFailDialog = Hidden("GameFailDialog", g);
        // MainCarController gets the same DriveButtons object that the gameplay script shows and
        // hides.
        Script<MainCarController>("Controls").drivebutton = game.GameButtons[1];

        meterObjectController meter = Script<meterObjectController>("Meter");
        meter.Speed = Label("Speed", meter.gameObject);
        meter.Gear = Label("Gear", meter.gameObject);
        meter.RpmText = Label("RpmText", meter.gameObject);
        meter.racingMeter = Make("racingMeter", meter.gameObject, typeof(Image)).GetComponent<Image>();

        Make("LevelFailSound", null, typeof(AudioSource));
        Make("LevelCompleteSound", null, typeof(AudioSource));
        GameObject bus = Make("Bus", null, typeof(Rigidbody), typeof(CarController));
        // Make returns BusCollider, which gets the Player tag. The tests expect GameEnd to fail
        // the level only for this object, not for the untagged Roof.
        Make("BusCollider", Make("Body", bus), typeof(Collider)).tag = "Player";
        Make("Roof", bus, typeof(Collider), typeof(ColliderForGameOver));
        Make("Finish", null, typeof(Collider), typeof(finish));
        Make("GameEnd", null, typeof(Collider), typeof(GameEnd));
        // The tests expect Roof to fail the level on touching this tagged Ground, but not on
        // touching Finish.
        Make("Ground", null, typeof(Collider)).tag = "Ground";
    }
}
