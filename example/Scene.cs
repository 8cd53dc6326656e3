// The host's part: builds the game's scene in code, as the engine would load it from the scene file.
// Serialized fields are set by reflection, as the inspector would set them, with plain data.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Scene
{
    /// <summary>
    /// A field of the type or of a base type, private and static ones included.
    /// </summary>
    public static FieldInfo Field(Type type, string name)
    {
        // Climbs from the type through its base types, asking each only for the fields it
        // declares, so the most derived declaration of a name wins; null when none has it.
        for (; type != null; type = type.BaseType)
        {
            FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
            if (field != null) return field;
        }
        return null;
    }

    // Sets fields as the inspector would: name, value, name, value...
    static void Set(object target, params object[] fields)
    {
        // Reads the arguments in pairs and looks each name up on the target's runtime type; a name
        // that is not found makes the call fail and stops the build.
        for (int i = 0; i < fields.Length; i += 2) Field(target.GetType(), (string)fields[i]).SetValue(target, fields[i + 1]);
    }

    static GameObject Obj(Transform parent, string name, params Type[] components)
    {
        // Every object gets a RectTransform, is parented, then gains the given components in
        // order.
        var go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent);
        foreach (Type type in components) go.AddComponent(type);
        return go;
    }

    static T Add<T>(Transform parent, string name) where T : Component => Obj(parent, name, typeof(T)).GetComponent<T>();

    static GameObject Hidden(Transform parent, string name)
    {
        GameObject go = Obj(parent, name);
        go.SetActive(false);
        return go;
    }

    static Text Label(Transform parent, string name, string text = "")
    {
        Text label = Add<Text>(parent, name);
        label.text = text;
        return label;
    }

    /// <summary>
    /// A plain button: an Image, then a Button on the same object.
    /// </summary>
    static Button Btn(Transform parent, string name) => Obj(parent, name, typeof(Image), typeof(Button)).GetComponent<Button>();

    static Transform Screen(Transform parent, PanelID id, params Type[] components)
    {
        // Panel goes on ahead of the extra components, and the object takes the PanelID's name, so
        // show and tap commands can find each screen by that name.
        GameObject go = Obj(parent, id.ToString(), components.Prepend(typeof(Panel)).ToArray());
        go.GetComponent<Panel>().id = id;
        return go.transform;
    }

    static GameObject[] Children(Transform parent, string name, int count) =>
        Enumerable.Range(1, count).Select(i => Obj(parent, name + " " + i)).ToArray();

    static AnimationCurve Curve(params float[] timesAndValues) =>
        new AnimationCurve(Enumerable.Range(0, timesAndValues.Length / 2).Select(i => new Keyframe(timesAndValues[2 * i], timesAndValues[2 * i + 1])).ToArray());

    static PopupMessageBase Popup(Transform parent, string name, string title = "", string body = "", string button = "Okay!")
    {
        // Gives the window a title, an image, a body and a button with its label under it, then
        // hides the window.
        PopupMessageBase window = Add<PopupMessageBase>(parent, name);
        Transform t = window.transform;
        Set(window, "titleText", Label(t, "Title", title), "image", Add<Image>(t, "Image"), "bodyText", Label(t, "Body", body),
            "buttonText", Label(Btn(t, "Button").transform, "Label", button));
        window.gameObject.SetActive(false);
        return window;
    }

    static PopupMessageBase.PopupInfo Info(string title, string body) =>
        new PopupMessageBase.PopupInfo(title, null, body, "Okay!", PopupWindowContainer.PopupIDs.SingleOption);

    /// <summary>
    /// Unloads any scene, then builds the game's scene and wakes it: managers first, then the
    /// tank, then the canvas, whose Panels are all active until PanelManager.Start.
    /// </summary>
    public static void Build()
    {
        Engine.Clear();
        var managers = new GameObject("Managers");
        var world = new GameObject("Fish Tank");
        var canvasObject = new GameObject("Canvas");
        var prefabs = new GameObject("Prefabs");
        // The roots stay inactive while they are built, so under the engine's usual rules no
        // component wakes before its serialized fields are set.
        foreach (GameObject root in new[] { managers, world, canvasObject, prefabs }) root.SetActive(false);
        Transform canvas = canvasObject.transform, m = managers.transform;
        // All manager components share one object, so further down each is fetched from it with
        // GetComponent.
        foreach (Type type in new[] { typeof(PanelManager), typeof(ScreenScroller), typeof(PopupWindowUI), typeof(UIHandler), typeof(FTUEManager), typeof(CharacterSelect), typeof(RateUsPanel), typeof(BuffScript) })
            managers.AddComponent(type);

        // The fish tank in the world, behind the menus.
        FishTank fishTank = world.AddComponent<FishTank>();
        GameObject tank = Obj(world.transform, "Tank");
        Collider2D adCrab = Add<Collider2D>(tank.transform, "Ad Crab");
        // The ad crab's collider sits at (900, 1700) with a 150 by 150 size.
        adCrab.transform.localPosition = new Vector3(900f, 1700f, 0f);
        adCrab.size = new Vector2(150f, 150f);
        // Four camera positions, and one common egg that unlocks as many minutes from now as the
        // first unlock timer says.
        Set(fishTank, "adCrabCollider", adCrab, "cam", Add<Camera>(world.transform, "Camera"), "tank", tank,
            "adCrabInstruction", Hidden(adCrab.transform, "Instruction"), "skins", Children(tank.transform, "Skin", 3), "chests", Children(tank.transform, "Chest", 5),
            "cameraPositions", new[] { new Vector3(0f, 0f, -10f), new Vector3(0f, -5f, -10f), new Vector3(5f, -5f, -10f), new Vector3(-5f, -5f, -10f) },
            "eggs", new List<Egg> { new Egg { eggRarity = Egg.Rarity.Common, unlockTime = DateTime.Now.AddMinutes(SettingsContainer.Get.unlockTimers[0]) } });

        // Game
        Transform game = Screen(canvas, PanelID.Game);
        HUD hud = Add<HUD>(game, "HUD");
        Transform h = hud.transform;
        // The vignette and both buff buttons start hidden; the pause button goes in as its
        // GameObject.
        Set(hud, "expSlider", Add<Image>(h, "XP Fill"), "fishTransform", Obj(h, "Fish Icons").transform, "fishEatenText", Label(h, "Fish Eaten", "0"),
            "scoreText", Label(h, "Score", "0"), "vignette", Hidden(h, "Vignette"), "pauseButton", Btn(h, "Btn Pause").gameObject,
            "seniorBuffButton", Hidden(h, "Btn Senior Buff"), "juniorBuffButton", Hidden(h, "Btn Junior Buff"), "countDownScript", Add<CountDownScript>(h, "Count Down"));
        HealthBar healthBar = Add<HealthBar>(game, "Health Bar");
        h = healthBar.transform;
        GameObject fill = Obj(h, "Fill", typeof(Image), typeof(Animator));
        // The bar colour runs from red at 0 to green at 1.
        var colours = new Gradient { colorKeys = new[] { new GradientColorKey(new Color(1f, 0f, 0f), 0f), new GradientColorKey(new Color(0f, 1f, 0f), 1f) } };
        // Fill carries both the Image and the Animator handed to the bar; the three colours are
        // the plain one and one per buff.
        Set(healthBar, "barRect", Obj(h, "Bar").transform, "fillRectTransform", fill.transform, "imageFill", fill.GetComponent<Image>(), "healthBarCol", colours,
            "bgAnimator", Obj(h, "Background", typeof(Image), typeof(Animator)).GetComponent<Animator>(), "fillAnimator", fill.GetComponent<Animator>(),
            "evolvePFX", Add<ParticleSystem>(h, "Evolve PFX"), "normalColor", new Color(1f, 1f, 1f), "seniorBuffColor", new Color(1f, 0.8f, 0f), "juniorBuffColor", new Color(0.3f, 0.6f, 1f));
        FrenzyUI frenzy = Add<FrenzyUI>(game, "Frenzy");
        // The single strip sits inside a Strips container and is set as the frenzy UI's strip
        // container.
        FrenzyStrip strip = Add<FrenzyStrip>(Obj(frenzy.transform, "Strips").transform, "Strip");
        Set(strip, "onImage", Add<Image>(strip.transform, "On"));
        Set(frenzy, "frenzyStripContainer", strip);
        Add<JoyStick>(game, "JoyStick");
        // Experience needed for each level.
        Add<Player>(game, "Player").experienceCurve = Curve(0, 0, 1, 100, 2, 250, 3, 450, 4, 700, 5, 1000, 6, 1400, 7, 1900, 8, 2500, 9, 3200, 10, 4000);

        // Pause is an empty Panel.
        Screen(canvas, PanelID.Pause);

        UIMainNav nav = Screen(canvas, PanelID.MainNav, typeof(UIMainNav)).GetComponent<UIMainNav>();
        // Four nav buttons, in the same order as the ScreenScroller's screens set at the end of
        // the build.
        Set(nav, "navButtons", new[] { "Menu", "Characters", "Fish Tank", "Eggs" }.Select(n => Btn(nav.transform, "Nav " + n)).ToArray());
        // Added after UIMainNav, on the same object.
        nav.gameObject.AddComponent<FTUEDisableMainNav>();

        // Main menu
        MainMenu menu = Screen(canvas, PanelID.MainMenu, typeof(MainMenu)).GetComponent<MainMenu>();
        Transform mt = menu.transform;
        Button play = Btn(mt, "Btn Play");
        var playRect = (RectTransform)play.transform;
        // The play button's anchored position is (540, 400) and its size 400 by 150.
        playRect.anchoredPosition = new Vector2(540f, 400f);
        playRect.sizeDelta = new Vector2(400f, 150f);
        Transform promo = Btn(mt, "Btn Cross Promo").transform;
        // Under the promo button the snow child starts hidden and the monkey image shows; each
        // popup entry carries its own title, body, button text and link.
        Set(menu, "fishHolder", Obj(mt, "Fish Holder").transform, "snowImage", Hidden(promo, "Snow"), "monkeyImage", Obj(promo, "Monkey", typeof(Image)),
            "allPopupData", new List<PopupData>
            {
                new PopupData { type = CrossPromoType.Monkey, titleText = "Monkey Run", bodyText = "Swing through the jungle!", buttonText = "Play", url = "https://example.com/monkey" },
                new PopupData { type = CrossPromoType.Ice, titleText = "Ice Slide", bodyText = "Slide down the glacier!", buttonText = "Play", url = "https://example.com/ice" }
            });
        GameObject tapToPlay = Obj(mt, "Tap To Play", typeof(Image), typeof(Button), typeof(InvisibleButton));
        // A click on Tap To Play calls MainMenu.StartGame.
        tapToPlay.GetComponent<Button>().onClick.AddListener(menu.StartGame);
        Obj(mt, "Culled Image", typeof(Image), typeof(ImageCulling));

        Transform characters = Screen(canvas, PanelID.CharacterSelect);
        // The item lives under Prefabs, which is never activated, so it stays a hidden template
        // that CharacterSelect.Open copies.
        FishScrollItem item = Add<FishScrollItem>(prefabs.transform, "Fish Item");
        item.fishParent = Obj(item.transform, "Fish").transform;
        // CharacterSelect sits on the managers object but fills a list inside the CharacterSelect
        // screen.
        Set(managers.GetComponent<CharacterSelect>(), "scrollItemPrefab", item, "list", Obj(characters, "List").transform);

        InfoButton info = Add<InfoButton>(Screen(canvas, PanelID.Settings), "Btn Info");
        // The info button's heading and body are plain strings, not labels.
        Set(info, "heading", "Fish Food", "body", "Fish food keeps your fish fed while you are away.");

        // Fish tank
        FishTankUI tankUI = Screen(canvas, PanelID.FishTank, typeof(FishTankUI)).GetComponent<FishTankUI>();
        Transform ft = tankUI.transform;
        // Three skins, each costing 300 times one more than its index: 300, 600 and 900.
        var skins = new[] { "Coral Reef", "Sunken Ship", "Kelp Forest" }.Select((name, i) =>
        {
            Transform s = Obj(ft, name).transform;
            return new FishTankUI.TankSkinButton
            {
                name = name, isAvailableForPurchase = true, cost = 300 * (i + 1),
                purchaseButton = Btn(s, "Purchase").gameObject, ownedButton = Obj(s, "Owned"), equipButton = Btn(s, "Equip").gameObject,
                unequipButton = Btn(s, "Unequip").gameObject, nameReferences = new[] { Label(s, "Name") }
            };
        }).ToArray();
        // Five level nodes and five descriptions, but four button labels.
        Set(tankUI, "fishtankLevelNodes", Children(ft, "Level Node", 5), "descriptionLevels", Children(ft, "Description", 5), "buttonLabelLevels", Children(ft, "Button Label", 4),
            "tankSkinButtons", skins, "costLabel", Label(ft, "Cost"), "treasureChestCoinCount", Label(ft, "Chest Coins"), "fishCountText", Label(ft, "Fish Count"),
            "coinPerMinText", Label(ft, "Coins Per Minute"), "fishtankLevelUpOverlay", Hidden(ft, "Level Up Overlay"), "unlockButton", Btn(ft, "Btn Upgrade"),
            "tankLevelText", Label(ft, "Tank Level"), "upgradePanel", Add<Animator>(ft, "Upgrade Panel"), "previewPanel", Add<Animator>(ft, "Preview Panel"),
            "skinNameText", Label(ft, "Skin Name"), "skinPriceText", Label(ft, "Skin Price"));
        FishFoodPurchase food = Add<FishFoodPurchase>(ft, "Fish Food Pack");
        // The pack sells 10 fish food for 50 coins.
        Set(food, "fishFoodToBuy", 10, "costInCoins", 50, "descriptionText", Label(food.transform, "Amount"), "coinsText", Label(food.transform, "Cost"));
        IAPPurchaseButton coinsPack = Add<IAPPurchaseButton>(ft, "Coins Pack");
        // Purchase IDs are public fields and are set directly; the rest go through Set.
        coinsPack.IAP_ID = "coins_small";
        Set(coinsPack, "costText", Label(coinsPack.transform, "Cost"), "quantityText", Label(coinsPack.transform, "Quantity"));
        Obj(ft, "Mega Chest", typeof(Image), typeof(Button), typeof(MegaChestButton));

        // Eggs: the hatching panel, an egg pack, then the egg screen, which hands the panel its egg.
        Transform eggs = Screen(canvas, PanelID.Egg);
        // The hatch screen is a Panel nested inside the Egg Panel, and is also one of the start
        // screens.
        HatchingUI hatching = Screen(eggs, PanelID.HatchScreen, typeof(HatchingUI)).GetComponent<HatchingUI>();
        Transform ht = hatching.transform;
        Button watchAd = Btn(ht, "Btn Watch Ad");
        // The hatch panel's own object carries its Animator; the last two values are plain
        // strings, not labels.
        Set(hatching, "panelAnim", hatching.gameObject.AddComponent<Animator>(), "eggNameText", Label(ht, "Egg Name"), "buttonText", Label(watchAd.transform, "Label"),
            "timerText", Label(ht, "Timer"), "sliderHatchProgress", Add<Slider>(ht, "Progress"), "watchAdButton", watchAd.gameObject,
            "hatchButton", Btn(ht, "Btn Hatch").gameObject, "backButton", Btn(ht, "Btn Back").gameObject, "timeLeftText", "WATCH AD", "unlockingText", "HATCH!");
        EggIAPPurchaseButton eggPack = Add<EggIAPPurchaseButton>(eggs, "Rare Egg Pack");
        eggPack.IAP_ID = "egg_rare";
        Set(eggPack, "rarity", Egg.Rarity.Rare, "costText", Label(eggPack.transform, "Cost"), "quantityText", Label(eggPack.transform, "Quantity"));
        Add<UIEggScreen>(eggs, "Egg Screen");

        Transform currency = Screen(canvas, PanelID.Currency);
        Set(Obj(currency, "Coins", typeof(Text), typeof(HUDInvCoins)).GetComponent<HUDInvCoins>(), "scoreLerpTimer", 0.5f);
        HUDInvGeneric fishFood = Obj(currency, "Fish Food", typeof(Text), typeof(HUDInvGeneric)).GetComponent<HUDInvGeneric>();
        // Fish food and egg XP pair a currency with its max in opposite order: fish food shows
        // FishFood with FishFood_Max as the alternate, egg XP the reverse.
        Set(fishFood, "type", Inventory.CurrencyTypes.FishFood, "alternateCurrency", Inventory.CurrencyTypes.FishFood_Max, "fillBar", Add<Image>(fishFood.transform, "Fill"),
            "maxCurrencyBar", Add<CanvasGroup>(fishFood.transform, "Max Bar"), "LabelFormat", "0", "scoreLerpTimer", 0.5f);
        HUDInvGeneric eggXP = Obj(currency, "Egg XP Max", typeof(Text), typeof(HUDInvGeneric)).GetComponent<HUDInvGeneric>();
        Set(eggXP, "type", Inventory.CurrencyTypes.EggEXP_Max, "alternateCurrency", Inventory.CurrencyTypes.EggEXP, "fillBar", Add<Image>(eggXP.transform, "Fill"));

        CharacterUnlock unlock = Screen(canvas, PanelID.UnlockFish, typeof(CharacterUnlock)).GetComponent<CharacterUnlock>();
        Set(unlock, "fishHolder", Obj(unlock.transform, "Fish Holder").transform, "nameText", Label(unlock.transform, "Name"));

        // End of round: the EOR_UI object sits inside its Panel.
        EOR_UI eor = Add<EOR_UI>(Screen(canvas, PanelID.EOR), "EOR_UI");
        Transform et = eor.transform;
        Btn(Obj(et, "Content").transform, "Btn Play");
        GameObject scoreBanner = Obj(et, "Score Banner"), hiscoreBanner = Obj(et, "Hi Score Banner");
        Button eorHatch = Btn(et, "Btn Hatch"), eorTank = Btn(et, "Btn Fish Tank");
        Slider eggProgress = Add<Slider>(et, "Egg Progress");
        Transform pfx = Obj(et, "PFX").transform;
        // Score ticks come every 0.01 seconds; the deplete curve runs from 1 at time 0 to 2 at
        // time 1, and the fill bias curve is linear from 0 to 1.
        Set(eor, "fishContainer", Obj(et, "Fish Container").transform, "tankButtonCharacterContainer", Obj(eorTank.transform, "Character").transform,
            "scoreBanner", scoreBanner, "scoreBannerText", Label(scoreBanner.transform, "Score"), "hiScoreText", Label(et, "Hi Score"), "hiscoreBanner", hiscoreBanner,
            "hiScoreBannerText", Label(hiscoreBanner.transform, "Hi Score"), "expText", Label(et, "Egg XP"), "timeBetweenScoreTicks", 0.01f,
            "depleteScaleCurve", Curve(0, 1, 1, 2), "eggExpFillBiasCurve", Curve(0, 0, 1, 1), "expSlider", eggProgress,
            "eggProgressAnimator", eggProgress.gameObject.AddComponent<Animator>(), "hatchButton", eorHatch, "hatchNotification", Hidden(eorHatch.transform, "Notification"),
            "fishTankNotification", Hidden(eorTank.transform, "Notification"), "backButton", Btn(et, "Btn Back"), "burstAnimator", Add<Animator>(et, "Burst"),
            "evoPFXContainer", pfx, "evoPFX", Add<ParticleSystem>(pfx, "Evo PFX"), "finalEvoPFX", Add<ParticleSystem>(pfx, "Final Evo PFX"));

        // Outside the Panels
        GameObject intro = Obj(canvas, "IntroSequence", typeof(Animator), typeof(IntroSequence));
        // The art locator is a child of the intro object.
        Set(intro.GetComponent<IntroSequence>(), "playerArtLocator", Obj(intro.transform, "Player Art Locator").transform);
        Obj(canvas, "WhiteFlash", typeof(Animator), typeof(WhiteFlash));
        PopupWindowContainer popups = Add<PopupWindowContainer>(canvas, "Popups");
        // Four windows in this order; the first has an empty title and body, and the cross-promo
        // one's button reads Play.
        Set(popups, "popupWindows", new[]
        {
            Popup(popups.transform, "SingleOption"),
            Popup(popups.transform, "SpookyUpdate1", "Spooky Update!", "Spooky eggs are here."),
            Popup(popups.transform, "SpookyUpdate2", "Buffs!", "Tap the buff buttons to learn about buffs."),
            Popup(popups.transform, "CrossPromo", button: "Play")
        });
        Set(managers.GetComponent<PopupWindowUI>(), "container", popups);
        // PopupWindowUI and UIHandler both point at the same container.
        Set(managers.GetComponent<UIHandler>(), "popupWindows", popups);
        // One hidden object per FtueScreenIDs name, in the enum's order, each named after its ID.
        Set(managers.GetComponent<FTUEManager>(), "screens", Enum.GetNames(typeof(FtueScreenIDs)).Select(id => Hidden(canvas, id)).ToArray());
        Set(managers.GetComponent<RateUsPanel>(), "panel", Hidden(canvas, "Rate Us"));
        // Two senior popups and one junior popup, handed on in this order when BuffScript shows
        // them.
        Set(managers.GetComponent<BuffScript>(),
            "seniorBuffPopups", new[] { Info("Senior Buff", "Big fish grow faster for a while."), Info("Senior Buff", "Eat small fish to keep it going.") },
            "juniorBuffPopups", new[] { Info("Junior Buff", "Small fish swim faster for a while.") });
        Add<DebugLogGameState>(canvas, "DebugLogGameState");

        // Every Panel built above goes to PanelManager, inactive and nested ones included; four of
        // them are start screens.
        Set(managers.GetComponent<PanelManager>(), "panels", Object.FindObjectsOfType(typeof(Panel), true).Cast<Panel>().ToArray(), "startScreens", new[] { PanelID.MainNav, PanelID.MainMenu, PanelID.Currency, PanelID.HatchScreen });
        Set(managers.GetComponent<ScreenScroller>(), "screens", new[] { PanelID.MainMenu, PanelID.CharacterSelect, PanelID.FishTank, PanelID.Egg });

        // Prefabs is never activated; the other three roots are woken in this order.
        managers.SetActive(true);
        world.SetActive(true);
        canvasObject.SetActive(true);
    }
}
