// The host's part: builds in code the three scenes that LevelController names, with the game's
// real classes wired as the scenes would hold them. Art is blank; every sound is a blank clip.
using StandIn;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Registered under the name LetterSlots in Start and also given to the letter prefab in
    /// Battle, so the layer name and the cells' layer agree.
    /// </summary>
    public const int LetterSlotsLayer = 8;

    /// <summary>
    /// In MainMenu each name becomes one NamedSound of the same name, holding a single half-second
    /// blank clip.
    /// </summary>
    public static readonly string[] SoundNames =
    {
        "sfxUIButtonClick", "sfxClockTick", "sfxBonus", "sfxTimeOut", "sfxFound", "sfxClue", "sfxShuffle", "sfxSkip", "sfxHold",
    };

    /// <summary>
    /// Also given to each letter prefab. Player.Cell compares a cell's background with these
    /// colours to print [selected] or [found].
    /// </summary>
    public static readonly Color SelectedColor = new Color(1, 0.92f, 0.016f);
    public static readonly Color FoundColor = new Color(0.3f, 0.8f, 0.3f);

    /// <summary>Registers the scenes and loads MainMenu, as the player does on start.</summary>
    public static void Start()
    {
        // The layer name is set before any scene is registered or loaded.
        Host.SetLayer("LetterSlots", LetterSlotsLayer);
        // Each scene name is bound to the method that builds that scene.
        Host.RegisterScene("MainMenu", MainMenu);
        Host.RegisterScene("WordMenu", WordMenu);
        Host.RegisterScene("Battle_1", Battle);
        // Player.Wait keeps running frames while each one reports a load, so MainMenu is built and
        // has run a frame before the first command is read.
        Host.LoadScene("MainMenu");
        Player.Wait(Player.FrameTime);
    }

    private static void MainMenu()
    {
        // Camera, SoundManager and LeaderBoard have no parent, so they are roots of the scene
        // rather than children of the Canvas.
        Make<Camera>("Main Camera", null);
        SoundManager sound = Make<SoundManager>("SoundManager", null);
        // One NamedSound per entry of SoundNames, in the same order, each with a 0.5 s clip of
        // 22050 samples.
        sound.namedSoundClips = new NamedSound[SoundNames.Length];
        for (int i = 0; i < SoundNames.Length; i++)
        {
            sound.namedSoundClips[i] = new NamedSound { name = SoundNames[i], clips = new[] { Clip(SoundNames[i], 0.5f) } };
        }
        // The music source sits on the SoundManager's own object and loops a 60 s blank clip.
        sound.musicSource = sound.gameObject.AddComponent<AudioSource>();
        sound.musicSource.clip = Clip("music", 60);
        sound.musicSource.loop = true;
        Make<LeaderBoard>("LeaderBoard", null);

        Transform canvas = new GameObject("Canvas").transform;
        // Every button below is a child of the Canvas, so Player finds it as NAME or as
        // Canvas/NAME.
        MainMenuController menu = Make<MainMenuController>("MainMenuController", canvas);
        NewButton("RushButton", canvas, menu.OpenWorMenuSceneRush);
        NewButton("SurvivalButton", canvas, menu.OpenWorMenuSceneSurvival);
        NewButton("LeaderboardButton", canvas, menu.OpenLeaderBoard);
        // Settings and About open by setting the controller's properties, while Rush, Survival and
        // Leaderboard call its methods.
        NewButton("SettingsButton", canvas, () => menu.ShowSettings = true);
        NewButton("AboutButton", canvas, () => menu.ShowAbout = true);
        menu.playsPercentageBarOne = NewBar("PlaysBarOne", canvas);
        menu.playsPercentageBarTwo = NewBar("PlaysBarTwo", canvas);

        // Panels are built hidden. The Visible bool on their Animator is what Player.Show reads as
        // open.
        menu.settingsPanel = NewPanel("SettingsPanel", canvas, false);
        SettingPanelController settings = menu.settingsPanel.AddComponent<SettingPanelController>();
        // The toggles and sliders are children of the panel, so Player reaches them as MusicToggle
        // or SettingsPanel/MusicToggle. Control also gives each of them a UiButton.
        settings.musicButton = Control<Toggle>("MusicToggle", menu.settingsPanel.transform);
        settings.sfxButton = Control<Toggle>("SfxToggle", menu.settingsPanel.transform);
        settings.musicSlider = Control<Slider>("MusicSlider", menu.settingsPanel.transform);
        settings.sfxSlider = Control<Slider>("SfxSlider", menu.settingsPanel.transform);
        NewButton("ResetButton", menu.settingsPanel.transform, settings.ResetSettings);
        NewButton("CloseSettingsButton", menu.settingsPanel.transform, () => menu.ShowSettings = false);

        menu.aboutPanel = NewPanel("AboutPanel", canvas, false);
        AboutMenu about = menu.aboutPanel.AddComponent<AboutMenu>();
        NewButton("LinkButton", menu.aboutPanel.transform, () => about.OpenURL("https://example.com/word-search"));
        NewButton("CloseAboutButton", menu.aboutPanel.transform, () => menu.ShowAbout = false);

        // Each scene builds its own plays panel. The close action is passed in because it sets
        // ShowPlays on that scene's own controller.
        menu.playsPanel = NewPlaysPanel(canvas, () => menu.ShowPlays = false);

        PlayCounterController counter = Make<PlayCounterController>("PlayCounter", canvas);
        counter.playerCounterText = Label("PlaysText", counter.transform);
        // AddButton adds no listener for a null action, so this code builds the ad button without
        // one.
        counter.adButton = NewButton("PlayCounterAdButton", counter.transform, null);
        counter.adButtonText = Label("PlayCounterAdText", counter.adButton.transform);
        Toast(canvas);
    }

    private static void WordMenu()
    {
        Transform canvas = new GameObject("Canvas").transform;
        // WordMenu has its own MainMenuController, with only the category title, the category list
        // and the plays panel set.
        MainMenuController menu = Make<MainMenuController>("MainMenuController", canvas);
        menu.categoryTitle = Label("CategoryTitle", canvas);
        menu.scrollRect = Make<ScrollRect>("Categories", canvas);
        // The category button gets a Button and a UiButton but no listener from this code. It
        // carries the controller and the file name master instead.
        CategoryButton category = Make<CategoryButton>("MasterButton", menu.scrollRect.transform);
        category.gameObject.AddComponent<Button>();
        category.gameObject.AddComponent<UiButton>();
        category.mainMenuController = menu;
        category.fileToLoad = "master";
        NewButton("BackButton", canvas, menu.OpenMainMenu);
        menu.playsPanel = NewPlaysPanel(canvas, () => menu.ShowPlays = false);
        Toast(canvas);
    }

    private static void Battle()
    {
        Make<Camera>("Main Camera", null);
        Transform canvas = new GameObject("Canvas").transform;

        // The menu is built first, so that its Awake clears gameStarted before the battle's runs.
        BattleMenuController menu = Make<BattleMenuController>("BattleMenu", canvas);
        // The start panel is the only panel built visible, so a new battle opens on it.
        menu.startPanel = NewPanel("StartPanel", canvas, true);
        menu.ruleText = Label("RuleText", menu.startPanel.transform);
        NewButton("StartButton", menu.startPanel.transform, menu.StartGame);
        NewButton("PauseButton", canvas, () => menu.ShowPausePanel = true);
        menu.pausePanel = NewPanel("PausePanel", canvas, false);
        NewButton("ResumeButton", menu.pausePanel.transform, () => menu.ShowPausePanel = false);
        NewButton("ExitButton", menu.pausePanel.transform, menu.ExitGame);
        menu.victoryPanel = NewPanel("VictoryPanel", canvas, false);
        menu.newScoreText = Label("NewScoreText", menu.victoryPanel.transform);
        menu.highScoreText = Label("HighScoreText", menu.victoryPanel.transform);
        NewButton("TryAgainButton", menu.victoryPanel.transform, menu.TryAgain);
        menu.nextButton = NewButton("NextButton", menu.victoryPanel.transform, menu.NextLevel);
        NewButton("VictoryExitButton", menu.victoryPanel.transform, menu.ExitGame);
        menu.playsPanel = NewPlaysPanel(canvas, () => menu.ShowPlays = false);
        // Clues is a plain object under the Canvas; the six clue labels are made beneath it
        // further down.
        menu.cluesObject = new GameObject("Clues");
        menu.cluesObject.transform.SetParent(canvas);

        // The grid has no parent, so it sits at the scene root with its world position at the
        // origin.
        GridController grid = Make<GridController>("Grid", null);
        // The letter is a prefab template. Its collider, image, text and colours are set once
        // here, and each copy that Instantiate makes carries them.
        GameObject letter = Host.Prefab("LetterSlot");
        letter.layer = LetterSlotsLayer;
        LetterSlot slot = letter.AddComponent<LetterSlot>();
        letter.AddComponent<BoxCollider2D>().size = new Vector2(0.8f, 0.8f);
        slot.backgroundImage = letter.AddComponent<Image>();
        // The letter's Text is a child of the slot, so Player.Show prints it inside the grid rows
        // rather than as a label.
        slot.uiText = Label("Letter", letter.transform);
        slot.selectedColor = SelectedColor;
        slot.foundColor = FoundColor;
        grid.letterPrefab = letter;

        GameObject battle = new GameObject("Battle");
        BattleSettings settings = battle.AddComponent<BattleSettings>();
        battle.AddComponent<LevelController>();
        settings.gridController = grid;
        settings.battleMenuController = menu;
        // Six clue labels, Clue1 to Clue6, are children of Clues, and each is a Text with a
        // ClueText beside it.
        settings.clueTextArray = new ClueText[6];
        for (int i = 0; i < 6; i++)
        {
            settings.clueTextArray[i] = Label("Clue" + (i + 1), menu.cluesObject.transform).gameObject.AddComponent<ClueText>();
        }
        settings.scoreText = Label("ScoreText", canvas);
        settings.wordTimeText = Label("WordTimeText", canvas);
        settings.healthBar = NewBar("HealthBar", canvas);
        settings.wordTimeBar = NewBar("WordTimeBar", canvas);
        // The score pop-up template carries a Text and a PointsPopUp; the battle settings hold it
        // for copying.
        GameObject popUp = Host.Prefab("ScorePopUp");
        popUp.AddComponent<Text>();
        popUp.AddComponent<PointsPopUp>();
        settings.scorePopUpPrefab = popUp;

        // The four item buttons and their count labels are children of Items, so Player finds them
        // as NAME or Items/NAME.
        ItemController items = Make<ItemController>("Items", canvas);
        settings.clueButton = NewButton("ClueItemButton", items.transform, items.UseClueItem);
        settings.timeButton = NewButton("TimeItemButton", items.transform, items.UseTimeItem);
        settings.shuffleButton = NewButton("ShuffleItemButton", items.transform, items.UseShuffleItem);
        settings.skipButtom = NewButton("SkipItemButton", items.transform, items.UseSkipItem);
        settings.clueItemText = Label("ClueItemCount", items.transform);
        settings.timeItemText = Label("TimeItemCount", items.transform);
        settings.shuffleItemText = Label("ShuffleItemCount", items.transform);
        settings.skipItemText = Label("SkipItemCount", items.transform);
        // ShuffleButton is a separate object from ShuffleItemButton above, and its click is wired
        // to the ShuffleItem's own OnClick.
        ShuffleItem shuffle = Make<ShuffleItem>("ShuffleButton", canvas);
        AddButton(shuffle.gameObject, shuffle.OnClick);

        settings.itemManager = Loadout(canvas);

        menu.powerUpPanel = NewPanel("PowerUpPanel", canvas, false);
        NewButton("PowerUpButton", canvas, () => menu.ShowPowerupPanel = true);
        NewButton("ClosePowerUpButton", menu.powerUpPanel.transform, () => menu.ShowPowerupPanel = false);
        Spinners(menu.powerUpPanel.transform);
        Toast(canvas);
    }

    /// <summary>
    /// Builds the ItemManager under the Canvas with three empty item slots, three item templates, a
    /// preset rule text and three loadout buttons numbered 1 to 3.
    /// </summary>
    private static ItemManager Loadout(Transform canvas)
    {
        ItemManager manager = Make<ItemManager>("ItemManager", canvas);
        manager.itemSlotOne = new GameObject("Slot1");
        manager.itemSlotTwo = new GameObject("Slot2");
        manager.itemSlotThree = new GameObject("Slot3");
        // Each slot is created at the world origin and then moved under the manager; SetParent
        // keeps that world position.
        foreach (GameObject itemSlot in new[] { manager.itemSlotOne, manager.itemSlotTwo, manager.itemSlotThree })
        {
            itemSlot.transform.SetParent(manager.transform);
        }
        manager.cluePrefab = ItemPrefab<ClueItem>("ClueItem");
        manager.clockPrefab = ItemPrefab<ClockItem>("ClockItem");
        manager.healPrefab = ItemPrefab<HealItem>("HealItem");
        manager.itemRuleText = Label("ItemRuleText", manager.transform);
        manager.itemRuleText.text = "Items are off in this mode.";
        manager.buttonContainer = new GameObject("Loadout");
        manager.buttonContainer.transform.SetParent(manager.transform);
        for (int i = 1; i <= 3; i++)
        {
            // Button i is named LoadoutButton i under Loadout and holds slot number i, which is
            // 1-based to match Slot1 to Slot3. Its click calls its own OnClick.
            ItemSelectButton select = Make<ItemSelectButton>("LoadoutButton" + i, manager.buttonContainer.transform);
            AddButton(select.gameObject, select.OnClick);
            select.itemManager = manager;
            select.itemSlot = i;
            select.image = select.gameObject.AddComponent<Image>();
            select.typeText = Label("LoadoutText" + i, select.transform);
            // The four choice sprites are blank new Sprite objects, one for each choice.
            select.clueImage = new Sprite();
            select.timeImage = new Sprite();
            select.healImage = new Sprite();
            select.noneImage = new Sprite();
        }
        return manager;
    }

    /// <summary>
    /// Makes a template with an Image, the item component T, and a Button whose click calls that
    /// T's OnClick.
    /// </summary>
    private static GameObject ItemPrefab<T>(string name) where T : BaseItem
    {
        GameObject prefab = Host.Prefab(name);
        prefab.AddComponent<Image>();
        AddButton(prefab, prefab.AddComponent<T>().OnClick);
        return prefab;
    }

    private static void Spinners(Transform panel)
    {
        // Three spinners share one controller, and each has five points and four reward items.
        ItemSpinnerController controller = Make<ItemSpinnerController>("ItemSpinner", panel);
        Spinner[] spinners = new Spinner[3];
        WordType[] rewards = { WordType.Clue, WordType.Time, WordType.Shuffle, WordType.Skip };
        for (int s = 0; s < 3; s++)
        {
            // Items start one point behind their first targets, so all four arrive together.
            Spinner spinner = Make<Spinner>("Spinner" + (s + 1), controller.transform);
            // The spinners sit side by side: s = 0, 1, 2 gives local x = -2, 0, 2.
            spinner.transform.localPosition = new Vector3(2 * s - 2, 0, 0);
            GameObject[] points = new GameObject[5];
            for (int p = 0; p < 5; p++)
            {
                points[p] = new GameObject("Spinner" + (s + 1) + "Point" + (p + 1));
                points[p].transform.SetParent(spinner.transform);
                // The points stack downwards: Point1 to Point5 sit at local y = 2, 1, 0, -1, -2.
                points[p].transform.localPosition = new Vector3(0, 2 - p, 0);
            }
            GameObject[] reel = new GameObject[4];
            // Item i starts on point startPoint[i]. Clue starts at Point2 (y 1), Time at Point3 (y
            // 0), Shuffle at Point4 (y -1) and Skip at Point1 (y 2).
            int[] startPoint = { 1, 2, 3, 0 };
            for (int i = 0; i < 4; i++)
            {
                SpinnerItem item = Make<SpinnerItem>("Spinner" + (s + 1) + rewards[i], spinner.transform);
                item.wordType = rewards[i];
                // Make leaves a new item at the world origin. Its local position is set here to
                // the point's, which works because the item and the point share the same parent.
                item.transform.localPosition = points[startPoint[i]].transform.localPosition;
                reel[i] = item.gameObject;
            }
            spinner.item1 = reel[0];
            spinner.item2 = reel[1];
            spinner.item3 = reel[2];
            spinner.item4 = reel[3];
            spinner.point1 = points[0];
            spinner.point2 = points[1];
            spinner.point3 = points[2];
            spinner.point4 = points[3];
            spinner.point5 = points[4];
            spinners[s] = spinner;
        }
        controller.spinnerOne = spinners[0];
        controller.spinnerTwo = spinners[1];
        controller.spinnerThree = spinners[2];
        // The ad button and the four count labels sit directly in the panel, beside the spinner
        // controller.
        controller.adButton = NewButton("SpinnerAdButton", panel, controller.WatchAd);
        controller.clueText = Label("SpinnerClueCount", panel);
        controller.timeText = Label("SpinnerTimeCount", panel);
        controller.shuffleText = Label("SpinnerShuffleCount", panel);
        controller.skipText = Label("SpinnerSkipCount", panel);
    }

    /// <summary>
    /// Builds a hidden panel with the remaining-plays text, an ad button labelled by a child Text,
    /// and a close button that runs the caller's action.
    /// </summary>
    private static GameObject NewPlaysPanel(Transform canvas, UnityAction close)
    {
        GameObject panel = NewPanel("PlaysPanel", canvas, false);
        PlaysPanel plays = panel.AddComponent<PlaysPanel>();
        plays.playsRemainingText = Label("PlaysRemainingText", panel.transform);
        Button adButton = NewButton("PlaysAdButton", panel.transform, plays.ShowAd);
        plays.adButtonText = Label("PlaysAdText", adButton.transform);
        NewButton("ClosePlaysButton", panel.transform, close);
        return panel;
    }

    private static void Toast(Transform canvas)
    {
        UIToast toast = Make<UIToast>("Toast", canvas);
        toast.gameObject.AddComponent<Animator>();
        toast.text = Label("ToastText", toast.transform);
    }

    private static T Make<T>(string name, Transform parent) where T : Component
    {
        GameObject go = new GameObject(name);
        // The new object starts at the world origin and SetParent keeps it there. Under a moved
        // parent, its localPosition therefore becomes the negated offset until it is set; a null
        // parent leaves the object at the root.
        go.transform.SetParent(parent);
        return go.AddComponent<T>();
    }

    private static GameObject NewPanel(string name, Transform parent, bool visible)
    {
        // A panel is an object whose Animator's Visible bool says whether it is shown. The object
        // itself stays active, so Player.Find still reaches its children.
        Animator animator = Make<Animator>(name, parent);
        animator.SetBool("Visible", visible);
        return animator.gameObject;
    }

    private static Text Label(string name, Transform parent) => Make<Text>(name, parent);

    private static PercentageBar NewBar(string name, Transform parent)
    {
        PercentageBar bar = Make<PercentageBar>(name, parent);
        // The bar's Image sits on the bar's own object.
        bar.barImage = bar.gameObject.AddComponent<Image>();
        return bar;
    }

    private static T Control<T>(string name, Transform parent) where T : Selectable
    {
        // Toggles and sliders get a UiButton too, just as buttons do in AddButton.
        T selectable = Make<T>(name, parent);
        selectable.gameObject.AddComponent<UiButton>();
        return selectable;
    }

    private static Button NewButton(string name, Transform parent, UnityAction onClick)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent);
        return AddButton(go, onClick);
    }

    /// <summary>
    /// Adds an Image, a Button and a UiButton to an existing object, in that order. A null action
    /// leaves the Button with no listener.
    /// </summary>
    private static Button AddButton(GameObject go, UnityAction onClick)
    {
        go.AddComponent<Image>();
        Button button = go.AddComponent<Button>();
        if (onClick != null)
        {
            button.onClick.AddListener(onClick);
        }
        go.AddComponent<UiButton>();
        return button;
    }

    /// <summary>
    /// Makes a mono 44.1 kHz clip of seconds × 44100 samples, truncated: 0.5 s gives 22050 samples
    /// and 60 s gives 2646000.
    /// </summary>
    private static AudioClip Clip(string name, float seconds) => AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
}
