/*
 * Builds each scene in code: Register maps every scene name to a builder, and Engine.LoadNow runs
 * that builder when the scene loads. The builders create objects through Ui, Btn, Tgl and Txt, set
 * the fields the game scripts read, and wire listeners straight to GUIController, GameEngine and
 * LevelManager methods, so each script must exist before the buttons that call it. Game builds the
 * screen shared by the free, history and two-player modes and then adds the objects of its mode.
 * IdCalculator builds its own tool screen. Names and tags matter, because Player and the scripts
 * find objects by them.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The game's scenes as code: the objects the scripts look up, with their fields set and their
/// buttons wired, as the scene files would. Art and sound are blank placeholders.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Engine.Scenes["MainMenu"] = MainMenu;
        // The free and history modes get 120 s of game time, the two-player scene 60 s.
        Engine.Scenes["FreeGameMode"] = () => Game(GameEngine.GameMode.Free, 120f);
        Engine.Scenes["HistoryGameMode"] = () => Game(GameEngine.GameMode.History, 120f);
        Engine.Scenes["2PlayerScene"] = () => Game(GameEngine.GameMode.Versus, 60f);
        Engine.Scenes["IdCalculator"] = IdCalculator;
    }

    /// <summary>
    /// Every object gets a RectTransform ahead of the given types; parenting with
    /// worldPositionStays false keeps its local position, and the active flag is applied after
    /// parenting.
    /// </summary>
    static GameObject Ui(string name, GameObject parent = null, bool active = true, params Type[] types)
    {
        GameObject go = new GameObject(name, types.Prepend(typeof(RectTransform)).ToArray());
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// With a null parent the button is a root object; onClick calls the given method directly.
    /// </summary>
    static Button Btn(string name, GameObject parent, UnityAction onClick)
    {
        Button b = Ui(name, parent).AddComponent<Button>();
        b.onClick.AddListener(onClick);
        return b;
    }

    // A toggle with its "Label" text, as the engine's default toggle has.
    static Toggle Tgl(string name, GameObject parent, UnityAction<bool> onChange, string label = "")
    {
        Toggle t = Ui(name, parent).AddComponent<Toggle>();
        t.onValueChanged.AddListener(onChange);
        Txt("Label", t.gameObject, label);
        return t;
    }

    static Text Txt(string name, GameObject parent, string text = "")
    {
        Text t = Ui(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    static void MainCamera()
    {
        // Tagged MainCamera so Camera.main can find it; every builder makes its own, because a
        // load destroys the objects not kept from the last scene.
        new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
    }

    static void MainMenu()
    {
        MainCamera();
        GameObject music = new GameObject("GameMusic");
        music.AddComponent<AudioSource>().clip = new AudioClip("MenuMusic");
        MusicControl control = music.AddComponent<MusicControl>();
        // MusicControl's menu clip is the same AudioClip the source already holds.
        control.menumusic = music.GetComponent<AudioSource>().clip;
        control.gameMusic1 = new AudioClip("GameMusic");
        new GameObject("EffectPlayer", typeof(AudioSource), typeof(donDestroy));

        // The controller must exist before the buttons below, whose listeners are bound to this
        // instance.
        GUIController gui = Ui("Logo").AddComponent<GUIController>();
        gui.clickSound = new AudioClip("Click");
        Btn("PlayButton", null, gui.PlayGame);
        Btn("CreditsButton", null, gui.GoCredits);
        Btn("MoreButton", null, gui.MoreGames);
        Btn("ClearDataButton", null, gui.ClearGameData);

        GameObject menu = Ui("MenuMode", null, true, typeof(hideMenu));
        Btn("FreeButton", menu, gui.playFreeMode);
        Btn("HistoryButton", menu, gui.playHistoryMode);
        Btn("2PlayersButton", menu, gui.play2PlayersMode);
        Btn("CloseButton", menu, gui.HideWindow);

        GameObject exit = Ui("ExitDialog");
        Btn("YesButton", exit, gui.exitGame);
        Btn("NoButton", exit, gui.cancelExit);

        GameObject credits = Ui("Credits", null, true, typeof(Animator));
        gui.CreditsAnimator = credits.GetComponent<Animator>();
        Btn("CloseCreditsButton", credits, gui.HideCredits);

        GameObject dancers = Ui("AnimateObjects");
        // Six dancers, Dancer1 to Dancer6, each inactive with an Animator, become the
        // AnimateObjects array in that order.
        dancers.AddComponent<AnimateObjects>().objects = Enumerable.Range(1, 6)
            .Select(i => Ui("Dancer" + i, dancers, false, typeof(Animator))).ToArray();
        gui.AnimateObjects = dancers;

        // The inactive tooltip is shared: the controller and the InfoButton's tooltip component
        // hold the same object.
        GameObject tip = Ui("Tooltip", null, false);
        Txt("TooltipText", tip);
        gui.Tooltip = tip;
        tooltip info = Ui("InfoButton").AddComponent<tooltip>();
        info.Tooltip = tip;
        info.gameObject.AddComponent<Button>().onClick.AddListener(info.Showtooltip);
    }

    /// <summary>
    /// Board pieces: each named after a thing and carrying the category ids (rows of
    /// GameEngine.ObjectToFind) that fit it.
    /// </summary>
    static readonly (string name, int[] ids)[] Things =
    {
        ("Apple", new[] { 63, 8, 6 }), ("Cherry", new[] { 50, 8, 6 }), ("Grape", new[] { 67, 8 }),
        ("Strawberry", new[] { 32, 8 }), ("Tomato", new[] { 33, 17, 6 }), ("Onion", new[] { 49, 17 }),
        ("MapleLeaf", new[] { 65, 4 }), ("OakLeaf", new[] { 4 }), ("BirthdayCake", new[] { 31, 5 }),
        ("Cupcake", new[] { 5 }), ("Soda", new[] { 61 }), ("Spoon", new[] { 7 }), ("Knife", new[] { 18, 7 }),
        ("Scissors", new[] { 18, 27 }), ("Hammer", new[] { 27 }), ("Broom", new[] { 23 }), ("Sponge", new[] { 23 }),
        ("Penguin", new[] { 41, 19, 3 }), ("Duck", new[] { 69, 19, 3 }), ("Chicken", new[] { 57, 19, 3 }),
        ("Bunny", new[] { 58, 3 }), ("BlackDog", new[] { 51, 3 }), ("BlueCat", new[] { 59, 3 }), ("RedCat", new[] { 64, 3 }),
        ("Goldfish", new[] { 24, 3 }), ("Sailboat", new[] { 25, 11 }), ("TaxiCab", new[] { 60, 11, 20 }),
        ("Rocket", new[] { 20 }), ("Airplane", new[] { 11, 20 }), ("Shirt", new[] { 1 }), ("Glove", new[] { 45, 29, 1 }),
        ("Sock", new[] { 12, 1 }), ("DottedSock", new[] { 68, 12, 1 }), ("Sneaker", new[] { 22, 1 }),
        ("BlondeDoll", new[] { 54, 21, 10 }), ("RussianDoll", new[] { 55, 21, 10 }), ("TeddyBear", new[] { 10 }),
        ("BeachBall", new[] { 66, 10, 6 }), ("MagicBall", new[] { 52, 6 }), ("Baseball", new[] { 29, 6 }),
        ("TennisRacket", new[] { 46 }), ("Football", new[] { 47, 6 }), ("Dumbbell", new[] { 56 }),
        ("Book", new[] { 15, 9 }), ("OpenBook", new[] { 44, 15, 9 }), ("Envelope", new[] { 48, 9 }),
        ("Ruler", new[] { 62, 14 }), ("Button", new[] { 16, 6 }), ("MusicNote", new[] { 13 }), ("Rose", new[] { 26 }),
        ("PirateHat", new[] { 28, 1 }), ("Lamp", new[] { 30 }), ("Four", new[] { 42, 14 }), ("Eight", new[] { 43, 14 }),
        ("LetterA", new[] { 37, 53, 2 }), ("LetterE", new[] { 34, 2 }), ("LetterN", new[] { 35, 2 }), ("LetterS", new[] { 36, 2 }),
        ("LetterO", new[] { 38, 2, 6 }), ("LetterF", new[] { 39, 2 }), ("LetterT", new[] { 40, 53, 2 }),
    };

    /// <summary>
    /// Builds a fresh prefab for each Things entry on every call, with tag ObjectFind (which
    /// Player.Board looks for), the ObjectsToFind layer, a Rigidbody2D, a Collider2D and the
    /// entry's ids on ObjectHide; Engine.Prefab keeps each out of the scene.
    /// </summary>
    static GameObject[] Prefabs() => Things.Select(t =>
    {
        GameObject p = new GameObject(t.name, typeof(Rigidbody2D), typeof(Collider2D)) { tag = "ObjectFind", layer = LayerMask.NameToLayer("ObjectsToFind") };
        p.AddComponent<ObjectHide>().idFind = t.ids;
        return Engine.Prefab(p);
    }).ToArray();

    /// <summary>
    /// Shared by Game and IdCalculator: sets the mode and hands the engine its prefabs.
    /// </summary>
    static GameEngine CreateGameEngine(GameEngine.GameMode mode)
    {
        GameEngine ge = new GameObject("GameEngine").AddComponent<GameEngine>();
        ge.mode = mode;
        ge.Objects = Prefabs();
        return ge;
    }

    static void Game(GameEngine.GameMode mode, float gametime)
    {
        MainCamera();
        GameObject canvas = Ui("Canvas", null, true, typeof(GraphicRaycaster));
        GameEngine ge = CreateGameEngine(mode);
        ge.Gametime = gametime;
        ge.findParticles = Engine.Prefab(new GameObject("FindParticles"));
        ge.starsParticles = Engine.Prefab(new GameObject("StarsParticles"));
        // Each name must be a public field of GameEngine, and that field gets a clip of the same
        // name; a misspelt name makes GetField return null and SetValue throw.
        foreach (string clip in new[] { "countDown", "foundItem", "wrongItem", "gameMusic", "menuMusic", "WinGame", "LosGame", "ExtraAudio", "clickSound" })
            typeof(GameEngine).GetField(clip).SetValue(ge, new AudioClip(clip));

        GameObject scroll = Ui("scrollView", canvas, true, typeof(ScrollRect), typeof(scrollView));
        // Board, Top, Bottom and Right sit under the scroll view; Right is placed at local x 5500.
        ge.GameBoard = Ui("Board", scroll).transform;
        ge.Top = Ui("Top", scroll).transform;
        ge.Bottom = Ui("Bottom", scroll).transform;
        ge.Right = Ui("Right", scroll).transform;
        ge.Right.localPosition = new Vector3(5500, 0);
        // Two CloseBoard edges, 100 by 3000 and centred at local y 1400, stand at x -200 and 5800:
        // 200 left of the origin and 300 right of Right.
        foreach (float x in new[] { -200f, 5800f })
        {
            GameObject edge = Ui("CloseBoard", scroll, true, typeof(Collider2D), typeof(CloseBoard));
            edge.transform.localPosition = new Vector3(x, 1400);
            edge.GetComponent<Collider2D>().size = new Vector2(100, 3000);
        }
        Ui("Topboard", canvas);

        GameObject bar = Ui("Bar", canvas);
        // The clock text starts at the game time, e.g. 120 for the free mode.
        ge.timeText = Txt("TimeText", bar, gametime.ToString());
        // Each search bar holds a NumberText and a Text; only the Text objects are returned, and
        // they become searchText1 to searchText3 in order.
        Text[] search = Enumerable.Range(1, 3).Select(i =>
        {
            GameObject b = Ui("SearchBar" + i, bar);
            Txt("NumberText", b);
            return Txt("Text", b);
        }).ToArray();
        (ge.searchText1, ge.searchText2, ge.searchText3) = (search[0], search[1], search[2]);
        Ui("TimerImg", bar).tag = "TimerImgs";
        Ui("ItemFounded", canvas, true, typeof(Animator));
        ge.textMinusTime = Txt("MinusTime", canvas);
        ge.textMinusTime.gameObject.AddComponent<Animator>();
        Btn("PauseButton", canvas, ge.pauseGame);
        Ui("timeEfectImg", canvas);
        Ui("backgroundScreen", canvas);
        Ui("hidderScreen", canvas);

        ge.preloadScreen = Ui("PreGameLoadScreen", canvas);
        Txt("FindInstructions", ge.preloadScreen);
        Btn("NextButton", ge.preloadScreen, ge.goPlay).gameObject.AddComponent<Animator>();
        ge.PreFindTextBars = Enumerable.Range(1, 3).Select(i => Txt("PreFindText" + i, ge.preloadScreen)).ToArray();

        ge.pauseScreen = Ui("PauseScreen", canvas);
        Tgl("Music", ge.pauseScreen, ge.SwitchMusic).gameObject.AddComponent<Animator>();
        Tgl("Effects", ge.pauseScreen, ge.SwitchEffects).gameObject.AddComponent<Animator>();
        Btn("ResumeButton", ge.pauseScreen, ge.pauseGame);
        Btn("ReplayButton", ge.pauseScreen, ge.rePlay);
        Btn("MenuButton", ge.pauseScreen, ge.backToMainMenu);
        // Must follow the field loop above, which is what gives ge.countDown its clip.
        new GameObject("countDownAudio").AddComponent<AudioSource>().clip = ge.countDown;

        // ReplayButton appears under PauseScreen, Panel and LoseScreen, and MenuButton under
        // PauseScreen and Panel, so a lookup by name alone may reach any copy.
        ge.winScreen = Ui("WinScreen", canvas, true, typeof(Animator), typeof(AnimationController));
        Ui("ImageWin", ge.winScreen);
        GameObject panel = Ui("Panel", ge.winScreen);
        Btn("NextLevel", panel, ge.nextLevel);
        Btn("ReplayButton", panel, ge.rePlay);
        Btn("MenuButton", panel, ge.backToMainMenu);

        ge.loseScreen = Ui("LoseScreen", canvas);
        Btn("ReplayButton", ge.loseScreen, ge.rePlay);
        Btn("MapButton", ge.loseScreen, ge.backToWorldMap);

        // Only the free mode gets the test button, and the score texts and newHiscore marker on
        // the win screen.
        if (mode == GameEngine.GameMode.Free)
        {
            Btn("TestButton", canvas, ge.testFunction);
            foreach (string score in new[] { "Score", "HiScore", "totalTime" })
                Txt(score, ge.winScreen);
            Ui("newHiscore", ge.winScreen);
        }
        if (mode == GameEngine.GameMode.History)
            WorldMap(ge, canvas);
        if (mode == GameEngine.GameMode.Versus)
        {
            GameObject end = Ui("EndOfTime", canvas);
            Btn("Player2Button", end, ge.chageToPlayer2);
            Ui("P1board", canvas);
            Ui("P2board", canvas);
            // The two player bars start inactive, in player order.
            ge.playerBars = new[] { Ui("P1Bar", bar, false), Ui("P2Bar", bar, false) };
            foreach (string result in new[] { "p1", "p2", "draw" })
                Ui(result, ge.winScreen);
        }
    }

    static void WorldMap(GameEngine ge, GameObject canvas)
    {
        GameObject maps = Ui("mapsScrollView", canvas, true, typeof(ScrollRect), typeof(LevelManager), typeof(Animator));
        LevelManager levels = maps.GetComponent<LevelManager>();
        // Level buttons 1 to 100 pass BeforePlayLevel a world-level name, 20 levels per world: 1
        // gives 1-1, 20 gives 1-20, 21 gives 2-1 and 100 gives 5-20.
        for (int n = 1; n <= 100; n++)
        {
            string level = (n - 1) / 20 + 1 + "-" + ((n - 1) % 20 + 1);
            Btn(n.ToString(), maps, () => ge.BeforePlayLevel(level)).gameObject.tag = "LevelButton";
        }
        for (int w = 1; w <= 4; w++)
        {
            // A C# for loop shares one variable across iterations, so each lambda captures its own
            // copy; without it every button would see the final value 5. NextWorld1 to NextWorld4
            // call nextWorld with 1 to 4, and PrevWorld2 to PrevWorld5 call prevWorld with 2 to 5.
            int from = w;
            Btn("NextWorld" + w, maps, () => levels.nextWorld(from)).gameObject.tag = "nextWorld";
            Btn("PrevWorld" + (w + 1), maps, () => levels.prevWorld(from + 1));
        }
        ge.Arrows = Enumerable.Range(1, 4).Select(w => Ui("Arrow" + w, maps)).ToArray();
        levels.BackButtonFromMap = Btn("BackButton", canvas, ge.backToMainMenu).gameObject;
        // Both arrows have empty click listeners; their moveMap components get Direccion 1
        // (LeftBtn) and -1 (RitgthBtn).
        Btn("LeftBtn", canvas, () => { }).gameObject.AddComponent<moveMap>().Direccion = 1f;
        Btn("RitgthBtn", canvas, () => { }).gameObject.AddComponent<moveMap>().Direccion = -1f;
    }

    static void IdCalculator()
    {
        MainCamera();
        GameObject canvas = Ui("Canvas", null, true, typeof(GraphicRaycaster));
        GameEngine ge = CreateGameEngine(GameEngine.GameMode.IdCalculator);
        Txt("IdText", canvas);
        Txt("name", canvas);
        Ui("startPosition", canvas).transform.localPosition = new Vector3(-6, 4);
        GameObject ui = Ui("UI", canvas);
        Btn("NextItemButton", ui, ge.NextItem);
        Btn("PrevItemButton", ui, ge.PrevItem);
        Tgl("ToggleCats", ui, ge.ShowObjectCats);
        // Toggles 1 to 69 are labelled with column 0 of ObjectToFind, so that table must be filled
        // as soon as the component is added and must reach row 69. Each toggle calls AddId with
        // its own copied id, whether it turns on or off.
        for (int n = 1; n <= 69; n++)
        {
            int id = n;
            Tgl(n.ToString(), ui, isOn => ge.AddId(id), ge.ObjectToFind[n, 0]);
        }
        Tgl("UIToggle", canvas, ge.HideUI);

        new GameObject("OverlapProbe", typeof(Collider2D), typeof(overlapTest));
        // StartCheck, a 0.2 by 0.2 collider at (-2.5, 0), is handed to the testcollider on
        // RayProbe as its startcheck.
        GameObject start = new GameObject("StartCheck", typeof(Collider2D));
        start.transform.localPosition = new Vector3(-2.5f, 0);
        start.GetComponent<Collider2D>().size = new Vector2(0.2f, 0.2f);
        new GameObject("RayProbe").AddComponent<testcollider>().startcheck = start;
    }
}
