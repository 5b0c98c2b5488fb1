// The console example: it does the engine's part. It builds the scene "Main", loads it, turns each
// line typed (tap PATH, drag P N, drag P X,Y, wait S) into taps, drags and frames, and prints the
// screen after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Example
{
    /// <summary>
    /// Set by Application.quitting; once it is true, Main stops reading lines and Command no longer
    /// prints the screen.
    /// </summary>
    static bool quit;

    static Example()
    {
        // Parsing and formatting use the invariant culture, so "wait 0.5" and "drag 0 1.5,2" read
        // a dot as the decimal point on any machine, and the comma stays free to split X from Y.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Application.quitting += () => quit = true;
    }

    public static bool HasQuit => quit;

    public static void Main()
    {
        Load();
        string line;
        // Runs until the game quits or input ends, when ReadLine gives null.
        while (!quit && (line = Console.ReadLine()) != null)
        {
            Command(line);
        }
    }

    // A start of the game: the scene is built, loaded and shown.
    public static void Load()
    {
        quit = false;
        // Reset must come before Build because it destroys the previous roots and holds off Awake,
        // so the objects Build creates are wired up before any behaviour wakes. Load then runs the
        // Awakes, and the first Frame runs Start and Update once before the first screen is
        // printed.
        Engine.Reset();
        Application.loadedLevelName = "Main";
        GoogleAd.pingAddress = "127.0.0.1";
        Build();
        Engine.Load();
        Engine.Frame();
        Console.Write(Screen());
    }

    public static void Command(string line)
    {
        // Splitting into at most two words keeps the arguments whole, so "drag 0 1" gives "drag"
        // and "0 1". A command typed with no arguments has no words[1]; the
        // IndexOutOfRangeException is caught below and printed.
        string[] words = line.Trim().Split(' ', 2);
        // A blank or all-space line does nothing, not even print the screen.
        if (words[0] == "")
        {
            return;
        }
        try
        {
            switch (words[0])
            {
                case "tap":
                    Tap(words[1]);
                    // One frame after the click lets the Update and coroutine work it starts show
                    // up in the printed screen.
                    Engine.Frame();
                    break;
                case "drag":
                    Drag(words[1].Split(' '));
                    break;
                case "wait":
                    // The frame count is the seconds divided by the step, rounded, and at least
                    // one: "wait 2" runs 60 frames of 1/30 s, while "wait 0" or a negative time
                    // still runs one.
                    for (int i = Math.Max(1, (int)Math.Round(float.Parse(words[1]) / Engine.step)); i > 0; i--)
                    {
                        Engine.Frame();
                    }
                    break;
                default:
                    Console.WriteLine("unknown command: " + line);
                    return;
            }
        }
        catch (Exception e)
        {
            Console.WriteLine("Error: " + e.GetType().Name + ": " + e.Message);
        }
        if (!quit)
        {
            Console.Write(Screen());
        }
    }

    // Names from the root, '/' between; a number picks a child by index.
    public static GameObject Find(string path)
    {
        // The first name must match a root's name. Every later name that parses as an integer is a
        // child index, so "Canvas/Gameplay/Parts/0" is the first child of Parts, and a child whose
        // name is a number can't be reached by name. Once a step finds nothing, the remaining
        // steps stay null and the method returns null.
        string[] names = path.Split('/');
        Transform found = Engine.roots.Find(root => root.gameObject.name == names[0]);
        foreach (string name in names.Skip(1))
        {
            found = found == null ? null : int.TryParse(name, out int index) ? found.GetChild(index) : found.Find(name);
        }
        return found?.gameObject;
    }

    static void Tap(string path)
    {
        GameObject target = Find(path);
        // Only an active object with a Button counts. The tap then calls the onClick listeners
        // directly, with no pointer events through the EventSystem.
        if (target == null || !target.activeInHierarchy || target.GetComponent<Button>() == null)
        {
            Console.WriteLine("Not on screen, no button to tap: " + path);
            return;
        }
        target.GetComponent<Button>().onClick.Invoke();
    }

    // Presses on part P, moves the pointer onto place N (or to the point X,Y) and releases it.
    static void Drag(string[] args)
    {
        // P indexes AudioSlicer.instance.placingParts; a P outside that list throws, and Command
        // reports the error.
        GameObject part = AudioSlicer.instance.placingParts[int.Parse(args[0])].gameObject;
        if (!part.activeInHierarchy)
        {
            Console.WriteLine("Not on screen, no part to drag: " + args[0]);
            return;
        }
        // An argument with exactly one comma is a point. Anything else is taken as the index of a
        // child of partsLayout, and that child's world position becomes the target.
        string[] point = args[1].Split(',');
        Vector3 target = point.Length == 2 ? new Vector3(float.Parse(point[0]), float.Parse(point[1]))
            : AudioSlicer.instance.partsLayout.GetChild(int.Parse(args[1])).position;
        // The pointer starts on the part itself, and each message gets its own frame, so the part
        // sees a press, one single move and a release on three frames in a row.
        Input.mousePosition = part.transform.position;
        part.SendMessage("OnMouseDown");
        Engine.Frame();
        Input.mousePosition = target;
        part.SendMessage("OnMouseDrag");
        Engine.Frame();
        part.SendMessage("OnMouseUp");
        Engine.Frame();
    }

    // Each active object, indented under its parent: its Text, its Image's sprite, its position,
    // width and tilt.
    public static string Screen()
    {
        var screen = new StringBuilder("-- screen --\n");
        foreach (Transform root in Engine.roots)
        {
            Describe(root, "", screen);
        }
        return screen.ToString();
    }

    static void Describe(Transform transform, string indent, StringBuilder screen)
    {
        // Checking activeSelf on the way down skips an inactive object together with everything
        // under it, such as the Prefabs root and its templates.
        if (!transform.gameObject.activeSelf)
        {
            return;
        }
        screen.Append(indent + transform.gameObject.name);
        Text text = transform.GetComponent<Text>();
        Image image = transform.GetComponent<Image>();
        if (text != null)
        {
            screen.Append(" \"" + text.text + "\"");
        }
        if (image != null && image.sprite != null)
        {
            screen.Append(" [" + image.sprite.name + "]");
        }
        // Positions are world coordinates rounded to whole units. With parents neither scaled nor
        // rotated, the menu's Play button at 0,90 inside the Canvas at 400,300 prints as 400,390.
        screen.Append(" at " + transform.position.x.ToString("0") + "," + transform.position.y.ToString("0"));
        if (transform is RectTransform rect)
        {
            screen.Append(" width " + rect.sizeDelta.x.ToString("0"));
        }
        if (transform.rotation.eulerAngles.z != 0)
        {
            screen.Append(" tilted " + transform.rotation.eulerAngles.z.ToString("0.0"));
        }
        screen.AppendLine();
        for (int i = 0; i < transform.childCount; i++)
        {
            Describe(transform.GetChild(i), indent + "  ", screen);
        }
    }

    static GameObject UI(string name, Transform parent, float x, float y, float width, float height, params Type[] components)
    {
        // RectTransform is put first so that the object's transform is a RectTransform, which the
        // cast below and Describe's width both rely on. A null parent makes the object a root.
        var gameObject = new GameObject(name, components.Prepend(typeof(RectTransform)).ToArray());
        gameObject.transform.SetParent(parent);
        gameObject.transform.localPosition = new Vector3(x, y);
        ((RectTransform)gameObject.transform).sizeDelta = new Vector2(width, height);
        return gameObject;
    }

    static GameObject Panel(string name, Transform parent, bool active)
    {
        // A panel covers the whole 800 by 600 canvas, and the flag sets whether it shows at the
        // start; of the panels, only Menu starts active.
        GameObject panel = UI(name, parent, 0, 0, 800, 600);
        panel.SetActive(active);
        return panel;
    }

    static Button Button(string name, Transform parent, float x, float y, UnityAction onClick = null)
    {
        // Buttons are 160 by 40 with an Image; when onClick is null, no listener is added here.
        var button = UI(name, parent, x, y, 160, 40, typeof(Image), typeof(Button)).GetComponent<Button>();
        if (onClick != null)
        {
            button.onClick.AddListener(onClick);
        }
        return button;
    }

    static T Add<T>(string name, Transform parent, float x, float y, float width, float height) where T : Component
    {
        return UI(name, parent, x, y, width, height, typeof(T)).GetComponent<T>();
    }

    static Sprite Sprite(string name) => new Sprite { name = name };

    static List<Stage> Songs(int level, int count, int seconds)
    {
        // Stages are numbered from 1, and each clip is mono at 44100 Hz with seconds times 44100
        // samples, so it lasts the given seconds: Songs(1, 3, 3) makes "Song 1-1" to "Song 1-3",
        // each 132300 samples long.
        return Enumerable.Range(1, count).Select(stage => new Stage { song = AudioClip.Create("Song " + level + "-" + stage, seconds * 44100, 1, 44100, false) }).ToList();
    }

    // The scene "Main", in the order of DESIGN.md.
    static void Build()
    {
        // Since Load wakes behaviours in creation order, AudioSlicer's Awake runs before
        // GameController's.
        var audio = new GameObject("Audio", typeof(AudioSource), typeof(AudioSlicer)).GetComponent<AudioSlicer>();
        var game = new GameObject("Game", typeof(GameController)).GetComponent<GameController>();
        new GameObject("Ads", typeof(GoogleAd));
        new GameObject("GameSparks", typeof(GameSparksMangager));
        new GameObject("EventSystem", typeof(EventSystem));
        // The canvas root sits at 400,300, so the local offsets below are measured from the middle
        // of an 800 by 600 screen.
        Transform canvas = UI("Canvas", null, 400, 300, 800, 600).transform;
        game.otherAppLink = "market://details?id=com.example.otherapp";
        game.adUnitIDBanner = "banner-unit";
        game.adUnitIDInterstitial = "interstitial-unit";
        game.levels = new List<Level>
        {
            new Level { sliceCount = 3, timeLimit = 60, stages = Songs(1, 3, 3) },
            new Level { sliceCount = 4, timeLimit = 45, stages = Songs(2, 2, 4) },
        };
        game.songPartSprites = new List<Sprite> { Sprite("Notes A"), Sprite("Notes B"), Sprite("Notes C") };
        game.scoreText = Add<Text>("Score", canvas, -320, 270, 120, 40);
        audio.lifeLayout = (RectTransform)UI("Lives", canvas, 250, 270, 250, 40).transform;
        for (int i = 0; i < 5; i++)
        {
            Add<Image>("Life", audio.lifeLayout, -100 + 50 * i, 0, 40, 40);
        }

        // Each assignment inside the parentheses stores the panel in the controller and keeps its
        // transform as the parent for the panel's buttons.
        Transform menu = (game.menu = Panel("Menu", canvas, true)).transform;
        Button("Play", menu, 0, 90, game.OpenLevelSelect);
        Button("Leaderboard", menu, 0, 30, game.ShowLeaderboard);
        Button("Other App", menu, 0, -30, game.OtherApp);
        Button("Quit", menu, 0, -90, game.QuitGame);

        Transform levelSelect = (game.levelSelect = Panel("Level Select", canvas, false)).transform;
        Add<GridLayoutGroup>("Levels Layout", levelSelect, 0, 0, 800, 400).cellSize = new Vector2(160, 60);
        Button("Back", levelSelect, -320, 250, () => game.CloseAllExcept(game.menu));

        Transform stageSelect = (game.stageSelect = Panel("Stage Select", canvas, false)).transform;
        game.levelText = Add<Text>("Level", stageSelect, 0, 250, 200, 40);
        Add<GridLayoutGroup>("Stages Layout", stageSelect, 0, 0, 800, 400).cellSize = new Vector2(160, 60);
        Button("Back", stageSelect, -320, 250, game.OpenLevelSelect);

        Transform gameplay = (game.gameplay = Panel("Gameplay", canvas, false)).transform;
        audio.partsLayout = (RectTransform)UI("Parts", gameplay, 0, -220, 800, 100, typeof(GridLayoutGroup)).transform;
        audio.canvas = (RectTransform)UI("Slices", gameplay, 0, 0, 800, 600).transform;
        audio.timeBar = (RectTransform)Add<Image>("Time Bar", gameplay, 0, 250, 400, 20).transform;
        // One button serves as both AudioSlicer's and GameController's back button, and no
        // listener is added to it here.
        audio.backButton = game.backToStageSelect = Button("Back", gameplay, -320, 250);
        audio.playAll = Button("Play All", gameplay, -300, -120, audio.PlayAll);
        Button("Hint", gameplay, 300, -120, game.UseHint);
        Transform win = (audio.winWindow = Panel("Win", gameplay, false)).transform;
        Transform stars = UI("Stars", win, 0, 60, 300, 60).transform;
        // Range(-1, 3) gives -1, 0 and 1, so the three stars sit at x -80, 0 and 80.
        audio.stars = Enumerable.Range(-1, 3).Select(i => Add<Image>("Star", stars, 80 * i, 0, 60, 60).gameObject).ToArray();
        Button("OK", win, 0, -60, audio.OnClickBack);
        Transform failed = (audio.failedWindow = Panel("Failed", gameplay, false)).transform;
        Button("Retry", failed, 0, 0, audio.SpawnSlices);
        Button("Back", failed, 0, -60, audio.OnClickBack);

        Transform watchVideo = (game.watchVideo = Panel("Watch Video", canvas, false)).transform;
        Button("Yes", watchVideo, -90, 0, () => game.SelectMenuWatchVideo(true));
        Button("No", watchVideo, 90, 0, () => game.SelectMenuWatchVideo(false));

        // The templates live under an inactive root. Wake skips behaviours that are not active in
        // the hierarchy, so these never Awake, Frame never updates them, and Describe never prints
        // them.
        Transform prefabs = new GameObject("Prefabs").transform;
        prefabs.gameObject.SetActive(false);
        game.levelButton = SelectButton("Level Button", prefabs);
        game.stageButton = SelectButton("Stage Button", prefabs);

        audio.slicePref = UI("Slice", prefabs, 0, 0, 150, 100, typeof(Image), typeof(DragObj), typeof(PlacingPart));
        audio.slicePref.GetComponent<DragObj>().resetRotation = true;
        Button("Play", audio.slicePref.transform, 0, -30).GetComponent<RectTransform>().sizeDelta = new Vector2(60, 30);
        UI("Effect", audio.slicePref.transform, 0, 0, 10, 100, typeof(Image)).SetActive(false);
        audio.slicePref.GetComponent<PlacingPart>().hint = Add<Text>("Hint", audio.slicePref.transform, 0, 20, 40, 40);
        audio.slicePref.GetComponent<PlacingPart>().hint.gameObject.SetActive(false);

        audio.slicePlacePref = UI("Slice Place", prefabs, 0, 0, 150, 100, typeof(Image), typeof(SlicePlace));
        audio.slicePlacePref.tag = "Place";
        SlicePlace place = audio.slicePlacePref.GetComponent<SlicePlace>();
        place.image = place.GetComponent<Image>();
        place.sign = Add<Image>("Sign", place.transform, 0, 0, 40, 40);
        place.sign.gameObject.SetActive(false);
        audio.signSprites = new[] { Sprite("Wrong"), Sprite("Right") };
    }

    static Button SelectButton(string name, Transform prefabs)
    {
        // A template for level and stage buttons: a Button at the origin with a Text label over it
        // and a Lock image that starts hidden.
        Button button = Button(name, prefabs, 0, 0);
        Add<Text>("Text", button.transform, 0, 0, 160, 40);
        Add<Image>("Lock", button.transform, 0, 0, 40, 40).gameObject.SetActive(false);
        return button;
    }
}
