// The three scenes that the game's scripts load, built for the engine stand-in as Unity's scene files
// would hold them: only the objects that the scripts read, find or point at, laid out as their
// GetChild paths expect, with every serialized field set. Art is blank: a sprite is only its name.
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects from code. Register gives the engine one builder per scene name, and
/// each builder creates objects, adds components, and wires fields and click listeners the way the
/// scene's serialized data would.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Spinner names indexed by spinnerId. They serve as the prefab object names, as the sprite
    /// names, and as the art for the first six Common info slots.
    /// </summary>
    static readonly string[] names = { "one", "two", "three", "four", "five", "six" };
    /// <summary>
    /// The spinnerScore for each id, in the same order as names: id 0 is worth 1 and id 5 is worth
    /// 89.
    /// </summary>
    static readonly int[] scores = { 1, 3, 8, 19, 42, 89 };

    public static void Register()
    {
        // AppController.PlayBtn loads build index 2, which is the number the gameplay scene's name
        // starts with.
        Engine.AddScene("0.Splash", Splash);
        Engine.AddScene("1.MainMenu", MainMenu);
        Engine.AddScene("2.GamePlay", GamePlay);
    }

    static void Splash()
    {
        Obj("Splash").AddComponent<Splash>();
        Obj("OpenIAB").AddComponent<InAppBtn>();
        Obj("AdMob").AddComponent<GoogleMobileAdsDemoScript>();
        Obj("SoundPool").AddComponent<SoundPoolInit>();
    }

    static void MainMenu()
    {
        MainCamera();
        AppController app = Obj("AppController").AddComponent<AppController>();
        Btn("Play", null, app.PlayBtn);
        Obj("MainMenuAds").AddComponent<MainMenuChartBoost>();
        // MoreGames and Leaderboard are built with no listener. Their click target is a method on
        // a script that can only be added once the button's object exists, so the listener is
        // attached afterwards.
        GameObject moreGames = Btn("MoreGames", null, null).gameObject;
        moreGames.GetComponent<Button>().onClick.AddListener(moreGames.AddComponent<MoreGames>().Clicked);
        GameObject leaderboard = Btn("Leaderboard", null, null).gameObject;
        leaderboard.GetComponent<Button>().onClick.AddListener(leaderboard.AddComponent<ShowLeaderBoard>().Clicked);
    }

    static void GamePlay()
    {
        MainCamera();
        AudioSource click = Obj("ClickSound").AddComponent<AudioSource>();
        GameObject[] spinners = new GameObject[6];
        // Runs from id 5 down to 0 so that spinners[id + 1] is already a prefab when newSpinner is
        // set. For example, id 4 gets the id-5 prefab, and id 5, the last level, gets null.
        for (int id = 5; id >= 0; id--)
        {
            GameObject spinner = Obj(names[id]);
            spinner.AddComponent<Image>().sprite = Art(names[id]);
            spinner.AddComponent<Animator>();
            // Per the Collider2D stub, this is a 150-unit square centred on the spinner, which is
            // narrower than the 200-unit cell spacing below.
            spinner.AddComponent<Collider2D>().size = 150;
            Obj("Glow", spinner);
            SpinnerController controller = spinner.AddComponent<SpinnerController>();
            controller.spinnerId = id;
            controller.spinnerScore = scores[id];
            controller.newSpinner = id < 5 ? spinners[id + 1] : null;
            controller.MergSound = new AudioClip { name = "merge" };
            controller.NewSpinnerSound = new AudioClip { name = "new spinner" };
            // The value kept is what Engine.Prefab returns. Later levels and the grid cells copy
            // from that, not from the object built here.
            spinners[id] = Engine.Prefab(spinner);
        }

        GameObject grid = Obj("Grid");
        grid.transform.position = new Vector3(240, 1500);
        SpinnerInGridManager gridManager = grid.AddComponent<SpinnerInGridManager>();
        gridManager.spinners = spinners;
        gridManager.fidgetMargerPArticals = Engine.Prefab(Obj("MergeParticles"));
        gridManager.fidgetMargerPArticals.AddComponent<Renderer>();
        for (int i = 0; i < 24; i++)
        {
            GameObject cell = Obj(i.ToString(), grid);
            // Four columns 200 apart, with rows stepping down by 200. For example, cell 6 sits at
            // (2*200, -1*200) = (400, -200), so the 24 cells form 4 columns by 6 rows.
            cell.transform.localPosition = new Vector3(i % 4 * 200, -(i / 4) * 200);
            // The Score label becomes the cell's child 0, so the spinner added next is child 1.
            // Program.Drag and Program.Show both read the spinner as GetChild(1).
            cell.AddComponent<scoreText>();
            Label("Score", cell, "");
            // Every cell starts with a copy of the level-0 prefab. It is parented and placed after
            // Instantiate, at the cell's origin and 0.9 scale.
            GameObject spinner = Object.Instantiate(spinners[0]);
            spinner.transform.parent = cell.transform;
            spinner.transform.localPosition = Vector3.zero;
            spinner.transform.localScale = new Vector3(0.9f, 0.9f, 0f);
        }

        UiManager ui = Obj("UiManager").AddComponent<UiManager>();
        ui.ClickSound = click;
        ui.NewPopupSound = Obj("PopupSound").AddComponent<AudioSource>();
        ui.GameplaySoundObj = Obj("Music").AddComponent<AudioSource>();
        ui.Coin = Art("coin");
        ui.Germ = Art("gem");
        ui.SoundOnImg = Art("sound on");
        ui.SoundoffImg = Art("sound off");
        ui.FadeSprite = Art("fade");
        // A single sprite per rarity. The plain and fade fields share the same array.
        ui.CommonSpinner = ui.CommonFadeSpinner = new[] { Art("common") };
        ui.EpicSpinner = ui.EpicFadeSpinner = new[] { Art("epic") };
        ui.timeBarTimer = 0.5f;
        ui.eventBarTimer = 0;
        ui.FadSpinerObj = Engine.Prefab(Obj("FadeSpinner"));
        ui.FadSpinerObj.AddComponent<Image>().sprite = ui.FadeSprite;

        GameObject coins = Btn("CoinsAndGems", null, ui.CoinsAndGemsButton).gameObject;
        ui.ScoreText = Label("Total", coins, "0");
        ui.topTimeBar = Obj("TopTimeBar");
        ui.topTimeBar.AddComponent<Animator>();
        ui.eventManagerTimeBar = Obj("EventTimeBar");
        // Per the Animator stub, each time the one-second clip completes, this method name is sent
        // to the scripts on this object, which include the EventManagerBarAnimStop added next.
        ui.eventManagerTimeBar.AddComponent<Animator>().clipEvent = "animationStop";
        ui.eventManagerTimeBar.AddComponent<EventManagerBarAnimStop>();
        Btn("PauseBtn", null, ui.PauseBtn);
        // Each tab button passes its own fixed number, 0 to 6, to OpenPanel through a lambda that
        // captures ui.
        Btn("SettingsBtn", null, () => ui.OpenPanel(0));
        Btn("ShopBtn", null, () => ui.OpenPanel(1));
        Btn("BoostBtn", null, () => ui.OpenPanel(2));
        Btn("InfoBtn", null, () => ui.OpenPanel(3));
        Btn("BuyBtn", null, () => ui.OpenPanel(4));
        ui.eventManagerButton = Btn("EventBtn", null, () => ui.OpenPanel(5)).gameObject;
        ui.hourlyUpdateButton = Btn("HourlyBtn", null, () => ui.OpenPanel(6)).gameObject;
        Btn("InfoOpenBtn", null, ui.spinnerInfoOpen);
        Image share = Btn("ShareBtn", null, null);
        // As with MoreGames, the share listener is added only after Screenshot exists. buttonSahre
        // points back at the button's own image.
        Screenshot screenshot = share.gameObject.AddComponent<Screenshot>();
        screenshot.buttonSahre = share;
        screenshot.msgString = "Download our games";
        share.GetComponent<Button>().onClick.AddListener(screenshot.shareScreenshot);

        GameObject panels = Obj("Panels");
        ui.backScreen = Obj("BackScreen", panels);
        // Panel builds a hidden panel and its close button. This one is named SettingsClose.
        ui.settingPanel = Panel("SettingsPanel", panels, ui);
        ui.settingPanel.AddComponent<GameLoopEndChartBoost>();
        ui.SoundBtn = Btn("SoundBtn", ui.settingPanel, ui.SoundOnOff).gameObject;
        Btn("ResetBtn", ui.settingPanel, ui.RestPanelOpen);
        GameObject animationRow = Obj("AnimationRow", ui.settingPanel);
        Label("AnimationLabel", animationRow, "Spinner animation");
        ui.animationBtn = Btn("AnimationBtn", animationRow, ui.spinnerAnimationController).gameObject;
        Btn("MenuBtn", ui.settingPanel, ui.gamePlayBack);

        ui.prestigePanel = Panel("ShopPanel", panels, ui);
        string[] packs = { "Buy10000", "Buy50000", "BuyPro", "Buy100000", "BuyPremium" };
        // Coins per pack, indexed by inappNumber. BuyPro and BuyPremium carry 0 coins.
        int[] packCoins = { 10000, 50000, 0, 100000, 0 };
        for (int i = 0; i < 5; i++)
        {
            Image pack = Btn(packs[i], ui.prestigePanel, null);
            InAppPurchased inApp = pack.gameObject.AddComponent<InAppPurchased>();
            inApp.inappNumber = i;
            inApp.coins = packCoins[i];
            pack.GetComponent<Button>().onClick.AddListener(inApp.Clicked);
        }
        ui.boostPanel = Panel("BoostPanel", panels, ui);
        Btn("CoinsBtn", ui.boostPanel, () => ui.PurchaseCoins(1000));

        // Built with Obj rather than Panel, so it gets no generated close button; InfoClose calls
        // spinnerInfoClose instead. It must be assigned before InfoList runs, because InfoList
        // parents each list under ui.spinnerInfoPanel.
        ui.spinnerInfoPanel = Obj("SpinnerInfoPanel", panels, false);
        Btn("InfoClose", ui.spinnerInfoPanel, ui.spinnerInfoClose);
        Btn("EpicOn", ui.spinnerInfoPanel, ui.EpicPanelOn);
        Btn("EpicOff", ui.spinnerInfoPanel, ui.EpicPanelOff);
        ui.commonInfoPanel = InfoList("Common", 99, ui);
        ui.epicInfoPanel = InfoList("Epic", 33, ui);
        // 99 Common slots and 33 Epic slots. The Epic list starts hidden, so Common is shown
        // first.
        ui.epicInfoPanel.SetActive(false);

        ui.spinnerPurchasePanel = Panel("PurchasePanel", panels, ui);
        Btn("CommonTab", ui.spinnerPurchasePanel, () => ui.SpinnerPurchaseCommonEpicButton(0));
        Btn("EpicTab", ui.spinnerPurchasePanel, () => ui.SpinnerPurchaseCommonEpicButton(1));
        ui.commonPanel = Obj("CommonSpinners", ui.spinnerPurchasePanel);
        ui.epicPanel = Obj("EpicSpinners", ui.spinnerPurchasePanel);
        // Only the common panel gets purchase buttons, one per spinner id from 0 to 5. The epic
        // panel stays empty.
        for (int id = 0; id < 6; id++)
        {
            Image buy = Btn("Buy" + id, ui.commonPanel, null);
            PurchaseSpinnerButton purchase = buy.gameObject.AddComponent<PurchaseSpinnerButton>();
            purchase.spinnerId = id;
            purchase.spinnerType = PurchaseSpinnerButton.SpinnerType.common;
            purchase.ClickSound = click;
            // The purchase text is a Text on the same object as the button's image.
            purchase.purchaseButtonText = buy.gameObject.AddComponent<Text>();
            buy.GetComponent<Button>().onClick.AddListener(purchase.spinnerPurchase);
        }

        ui.eventManagerPanel = Panel("EventPanel", panels, ui);
        EventManager events = ui.eventManagerPanel.AddComponent<EventManager>();
        events.eventHeading = Label("EventHeading", ui.eventManagerPanel, "");
        events.eventText = Label("EventText", ui.eventManagerPanel, "");
        Btn("EventStart", ui.eventManagerPanel, ui.EventManagerStart);

        ui.hourlyUpdatePanel = Obj("HourlyPanel", panels, false);
        Btn("HourlyClose", ui.hourlyUpdatePanel, () => ui.CloseUpdatePanel(ui.hourlyUpdatePanel));
        ui.spinner = Btn("BonusSpinner", ui.hourlyUpdatePanel, ui.hourlyUpdateSpinnerRotation).gameObject;
        ui.spinner.AddComponent<Rigidbody2D>();
        ui.spinnerTimer = Label("BonusTimer", ui.hourlyUpdatePanel, "10");
        // The bonus timer label starts hidden, reading "10".
        ui.spinnerTimer.gameObject.SetActive(false);
        ui.CollectedGemsButton = Obj("CollectedGems", ui.hourlyUpdatePanel, false);
        Label("CollectedText", ui.CollectedGemsButton, "");

        ui.RestPanel = Obj("ResetPanel", panels, false);
        Btn("ResetYes", ui.RestPanel, ui.ResetGame);
        Btn("ResetNo", ui.RestPanel, ui.RestPaneloff);
        ui.PausedPanel = Obj("PausedPanel", panels, false);
        // Unlike the settings panel's copy, this GameLoopEndChartBoost has isPaused set.
        ui.PausedPanel.AddComponent<GameLoopEndChartBoost>().isPaused = true;
        Label("PausedText", ui.PausedPanel, "Paused");
        Btn("PausedOk", ui.PausedPanel, ui.ClosePause);
        ui.ResumedPanel = Obj("ResumedPanel", panels, false);
        Label("ResumedText", ui.ResumedPanel, "Resumed");
        Btn("ResumedOk", ui.ResumedPanel, ui.CloseResume);

        // This panel is active from the start, unlike the others. SpinnerInfObject refers to this
        // same object.
        ui.spinnerNamePanel = Obj("SpinnerNamePanel", panels);
        Label("SpinnerNameTitle", ui.spinnerNamePanel, "Spinner");
        Btn("SpinnerNameClose", ui.spinnerNamePanel, ui.newSpinnerClose);
        Obj("InfoImage", ui.spinnerNamePanel).AddComponent<Image>();
        Obj("NewImage", ui.spinnerNamePanel).AddComponent<Image>();
        ui.spinnerName = Label("SpinnerName", ui.spinnerNamePanel, "");
        ui.spinnerCoin = Label("SpinnerCoins", ui.spinnerNamePanel, "");
        ui.SpinnerInfObject = ui.spinnerNamePanel;

        GameObject earnings = Obj("EarningsPanel", panels, false);
        GameObject earningsBack = Obj("EarningsBack", panels, false);
        ScoreCalculator calculator = Obj("ScoreCalculator").AddComponent<ScoreCalculator>();
        // ScoreCalculator's fields are private, so they are set by reflection. Each name must
        // match a declared field exactly.
        Set(calculator, "newEarnPanel", earnings);
        Set(calculator, "Value", Label("Earned", earnings, ""));
        Set(calculator, "backPanel", earningsBack);
        Btn("EarningsClose", earnings, calculator.newPanelClose);
    }

    static void MainCamera()
    {
        // Per the Camera stub, Camera.main returns the first active Camera, which is this one.
        GameObject camera = Obj("Main Camera");
        camera.AddComponent<Camera>();
        camera.AddComponent<multiRez>();
    }

    /// <summary>A panel, hidden, whose close button calls ClosePanel with it.</summary>
    static GameObject Panel(string name, GameObject parent, UiManager ui)
    {
        GameObject panel = Obj(name, parent, false);
        // String Replace turns "ShopPanel" into "ShopClose" and "PurchasePanel" into
        // "PurchaseClose". The lambda captures this panel, so each close button closes its own
        // panel.
        Btn(name.Replace("Panel", "Close"), panel, () => ui.ClosePanel(panel));
        return panel;
    }

    /// <summary>An info list: child 1, then its child 0, holds the slots; each slot holds one child with one marker.</summary>
    static GameObject InfoList(string kind, int count, UiManager ui)
    {
        // Layout: the list holds the title as child 0 and the scroll as child 1. The scroll's
        // child 0 holds the slots. Each slot holds a Frame, and each Frame holds one Marker.
        GameObject list = Obj(kind + "Info", ui.spinnerInfoPanel);
        Label(kind + "Title", list, kind);
        GameObject slots = Obj(kind + "Slots", Obj(kind + "Scroll", list));
        for (int i = 0; i < count; i++)
        {
            // A per-iteration copy of i. The for loop's i is shared by every lambda, so capturing
            // it directly would make each Common button pass 99, the loop's final value, instead
            // of its own 0 to 5.
            int id = i;
            // Only Common slots 0 to 5 are tappable buttons with the spinner's name as art. Every
            // other slot is a plain Image with art such as "Common 6" or "Epic 0".
            Image slot = kind == "Common" && i < 6 ? Btn(kind + i, slots, () => ui.spinnerInfo(id)) : Obj(kind + i, slots).AddComponent<Image>();
            slot.sprite = Art(kind == "Common" && i < 6 ? names[i] : kind + " " + i);
            Obj("Marker", Obj("Frame", slot.gameObject));
        }
        list.AddComponent<SpinnerInfoPanel>();
        return list;
    }

    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        // Parenting happens before SetActive. With a null parent, the object becomes a scene root.
        GameObject obj = new GameObject(name);
        obj.transform.parent = parent?.transform;
        obj.SetActive(active);
        return obj;
    }

    static Text Label(string name, GameObject parent, string text)
    {
        Text label = Obj(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Image Btn(string name, GameObject parent, UnityAction onClick)
    {
        GameObject obj = Obj(name, parent);
        Image image = obj.AddComponent<Image>();
        // The sprite is named after the button. The Image is returned so callers can reach the
        // object; with a null onClick, the caller attaches its own listener later.
        image.sprite = Art(name);
        Button button = obj.AddComponent<Button>();
        if (onClick != null) button.onClick.AddListener(onClick);
        return image;
    }

    /// <summary>
    /// The sprite carries only a name, so its texture stays null.
    /// </summary>
    static Sprite Art(string name) => new Sprite { name = name };

    /// <summary>Sets a private [SerializeField] field, as a scene's serialized data does.</summary>
    static void Set(object script, string field, object value)
    {
        // With Instance | NonPublic, GetField finds only non-public instance fields. A misspelt or
        // public name returns null, and the call then throws a NullReferenceException.
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, value);
    }
}
