// The host: plays the Unity player's part for the game's scripts (scene setup, the frame loop, typed input).
// It is not the engine; the engine's stand-in is in stubs/.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using ZendaRa;

public static class Program
{
    public static void Main(string[] args)
    {
        // Both the current thread and threads created later use the invariant culture, so float
        // parsing of typed commands and printed fill amounts always use a dot, e.g. "0.5",
        // whatever the machine's locale.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // A first command-line argument replaces the data folder; without one it is a
        // "MonsterGame" folder under the user's local application data.
        StandIn.DataPath = args.Length > 0 ? args[0]
            : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "MonsterGame");
        // The builders are registered before the first load asks for "HomeScene" by name.
        RegisterScenes();
        SceneManager.LoadScene("HomeScene");
        string line;
        // The loop ends when input runs out (ReadLine gives null) or when Execute returns false
        // for "quit"; blank lines only continue it.
        while ((line = Console.ReadLine()) != null && Execute(line.Trim()))
        {
        }
    }

    /// <summary>
    /// Registers the builders of the scenes: each creates the scene's root objects that the scripts look up.
    /// </summary>
    public static void RegisterScenes()
    {
        StandIn.RegisterScene("HomeScene", BuildHomeScene);
        StandIn.RegisterScene("FightScene", BuildFightScene);
    }

    static void BuildHomeScene()
    {
        GameObject camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();

        GameObject uiRoot = new GameObject("UIRoot");
        uiRoot.tag = "UIRoot";
        uiRoot.AddComponent<Canvas>();
        uiRoot.AddComponent<CanvasScaler>();
        uiRoot.AddComponent<ScreenAdaptation>();

        new GameObject("MonstersModels");
        GameObject positions = new GameObject("MonstersModelsPositions");
        // Twelve slots named "0" to "11" form two rows of six, even indices on the upper row: i =
        // 0 gives (-5, -1.5), i = 1 gives (-5, -2.5), i = 11 gives (-5 + 5 * 1.5, -2.5) = (2.5,
        // -2.5).
        for (int i = 0; i < 12; i++)
        {
            GameObject slot = new GameObject(i.ToString());
            // With worldPositionStays false, the localPosition set next is measured from the
            // "MonstersModelsPositions" object.
            slot.transform.SetParent(positions.transform, false);
            slot.transform.localPosition = new Vector3(-5f + (i / 2) * 1.5f, i % 2 == 0 ? -1.5f : -2.5f, 0f);
        }

        // The manager is added last, so every object above already exists when its Awake runs at
        // AddComponent.
        new GameObject("HomeSceneManager").AddComponent<HomeSceneManager>();
    }

    public static void BuildFightScene()
    {
        GameObject camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraMove>();

        GameObject uiRoot = new GameObject("UIRoot");
        uiRoot.tag = "UIRoot";
        uiRoot.AddComponent<Canvas>();
        uiRoot.AddComponent<CanvasScaler>();

        BuildFightBackground();
        // This constructor adds both TimeController and TimeMachine to the new object.
        new GameObject("TimeController", typeof(TimeController), typeof(TimeMachine));
        new GameObject("DropPackManager").AddComponent<DropPackManager>();

        GameObject playerBase = new GameObject("PlayerBase");
        // The two bases sit at x = -8 and x = 8, the ends of the move range given in PointConfig
        // below.
        playerBase.transform.position = new Vector3(-8f, -1.5f, 0f);
        GameObject enemyBase = new GameObject("EnemyBase");
        enemyBase.transform.position = new Vector3(8f, -1.5f, 0f);

        // Awake and OnEnable run at AddComponent; Start, which reads these inspector values, runs later.
        GameObject managerObject = new GameObject("FightSceneManager");
        managerObject.AddComponent<MonsterLoader>();
        FightSceneManager manager = managerObject.AddComponent<FightSceneManager>();
        // One config named after the scene: the player is born at x = -5 and the enemy at x = 5,
        // both inside the -8 to 8 move range.
        manager.PointConfig = new[]
        {
            new PointConfig { ConfigName = "FightScene", PlayerBornPointX = -5f, EnemyBornPointX = 5f, MoveRange_X_Min = -8f, MoveRange_X_Max = 8f, FlyRange_Y_Max = 3f }
        };
        manager.PlayerBase = playerBase;
        manager.EnemyBase = enemyBase;
    }

    /// <summary>
    /// The fight's background under the object tagged "BGRoot", which holds the BackGroundManager: a loop layer of
    /// two strips, a far layer under a parent in pixel units (LayerScaleAndMove sets its x in hundredths), a sky
    /// that stays with the camera, drifting clouds, a tiled ground and random particles.
    /// </summary>
    static void BuildFightBackground()
    {
        GameObject bgRoot = new GameObject("BGRoot");
        bgRoot.tag = "BGRoot";
        BackGroundManager backGround = bgRoot.AddComponent<BackGroundManager>();

        Transform loopLayer = new GameObject("LoopLayer").transform;
        loopLayer.SetParent(bgRoot.transform, false);
        // Two strips side by side, at local x = 0 and x = 20.
        for (int i = 0; i < 2; i++)
        {
            Transform strip = new GameObject(i.ToString()).transform;
            strip.SetParent(loopLayer, false);
            strip.localPosition = new Vector3(i * 20f, 0f, 0f);
        }
        backGround.loopBackgroundConfig = new LoopBackgroundConfig
        {
            offset = 1f,
            loopBackgroundLayerList = new List<LoopBackgroundLayerObject> { new LoopBackgroundLayerObject { rootLayerTransform = loopLayer } }
        };

        Transform layers = new GameObject("Layers").transform;
        layers.SetParent(bgRoot.transform, false);
        // At this scale a far-layer x of 250 lies 2.5 world units right of BGRoot.
        layers.localScale = new Vector3(0.01f, 0.01f, 1f);
        Transform farLayer = new GameObject("FarLayer").transform;
        farLayer.SetParent(layers, false);
        backGround.layerScaleObjectList = new List<LayerScaleObject> { new LayerScaleObject { layerRoot = farLayer, virtualDistance = 0.5f } };

        Transform sky = new GameObject("Sky").transform;
        sky.SetParent(bgRoot.transform, false);
        backGround.moveWithCameraObject = new MoveWithCameraObject { transformArray = new[] { sky } };

        Transform clouds = new GameObject("Clouds").transform;
        clouds.SetParent(bgRoot.transform, false);
        clouds.localPosition = new Vector3(0f, 3f, 0f);
        backGround.movingObjectList = new List<MovingObject>
        {
            new MovingObject { prefabArray = new[] { Resources.Load<GameObject>("Prefab/BackGround/Cloud") }, distance = 10f, moveVelocityFactor = 0.5f, moveDirection = Direction.Left, count = 3, parent = clouds }
        };

        Transform ground = new GameObject("Ground").transform;
        ground.SetParent(bgRoot.transform, false);
        ground.localPosition = new Vector3(0f, -3f, 0f);
        backGround.tiledGroundObjectList = new List<TiledGroundObject>
        {
            new TiledGroundObject { parent = ground, groundCellPath = "Prefab/BackGround/GroundCell", count = 5, cellWidth = 4f }
        };

        Transform particles = new GameObject("Particles").transform;
        particles.SetParent(bgRoot.transform, false);
        backGround.randomParticleObjectList = new List<RandomParticleObject>
        {
            new RandomParticleObject { parent = particles, effectType = "BackGroundParticle", minPosition = new Vector3(-8f, -2f, 0f), maxPosition = new Vector3(8f, 3f, 0f), minInterval = 1f, maxInterval = 3f, amount = 2 }
        };
    }

    /// <summary>
    /// Runs one typed command; returns false on quit.
    /// </summary>
    public static bool Execute(string line)
    {
        // Words are split on single spaces with empty entries dropped, so repeated spaces are
        // harmless, but a path cannot itself contain a space.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return true;
        }
        // A missing word (index out of range), a bad number, an unknown key name or a path
        // FindPath cannot resolve each end up in the catch below, which prints the message and
        // keeps the loop running.
        try
        {
            switch (words[0])
            {
                case "run":
                    // Only "run" advances time by a given number of seconds; the input commands
                    // below each advance by one StandIn.Step call after the input.
                    StandIn.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                    break;
                case "click":
                    StandIn.Click(FindPath(words[1]));
                    StandIn.Step();
                    break;
                case "drag":
                    StandIn.Drag(FindPath(words[1]), FindPath(words[2]));
                    StandIn.Step();
                    break;
                case "key":
                    // The key name is matched ignoring case, so "space" finds KeyCode.Space;
                    // Enum.Parse also accepts a numeric value.
                    StandIn.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
                    StandIn.Step();
                    break;
                case "screen":
                    // Each root's tree is printed in the order StandIn.Roots gives.
                    foreach (GameObject root in StandIn.Roots)
                    {
                        PrintScreen(root.transform, root.name);
                    }
                    break;
                case "gui":
                    StandIn.PressGuiButton(words[1]);
                    StandIn.Step();
                    break;
                case "pause":
                case "resume":
                    // Both words share one call: true for "pause", false for "resume".
                    StandIn.Pause(words[0] == "pause");
                    break;
                case "quit":
                    StandIn.Quit();
                    // Returning false is the only way Execute stops the read loop in Main.
                    return false;
                default:
                    Console.WriteLine("commands: run SECONDS | click PATH | drag FROM TO | key NAME | gui LABEL | pause | resume | screen | quit");
                    break;
            }
        }
        catch (Exception e)
        {
            Console.WriteLine("host: " + e.Message);
        }
        return true;
    }

    /// <summary>
    /// Finds an object by its path from a root object, e.g. "UIRoot/HomeSceneMainMenuView/shop".
    /// </summary>
    public static GameObject FindPath(string path)
    {
        // Splitting into at most two parts keeps the rest of the path whole: "UIRoot/A/B" gives
        // "UIRoot" and "A/B", which Transform.Find resolves below that root; a bare "UIRoot"
        // yields the root itself.
        string[] parts = path.Split('/', 2);
        foreach (GameObject root in StandIn.Roots)
        {
            // Roots sharing a name are each tried in turn, and the first one containing the path
            // wins.
            if (root.name == parts[0])
            {
                Transform found = parts.Length == 1 ? root.transform : root.transform.Find(parts[1]);
                if (found != null)
                {
                    return found.gameObject;
                }
            }
        }
        // Execute catches this and prints the message, so a wrong path costs only that command.
        throw new ArgumentException("no object at " + path);
    }

    static void PrintScreen(Transform node, string path)
    {
        // Only the object's own active flag is checked; an inactive object hides its whole
        // subtree, since the recursion below is never reached.
        if (!node.gameObject.activeSelf)
        {
            return;
        }
        Text text = node.GetComponent<Text>();
        // A disabled Text or one with empty text prints nothing, but the node's button, image and
        // children are still checked.
        if (text != null && text.enabled && !string.IsNullOrEmpty(text.text))
        {
            Console.WriteLine(path + ": \"" + text.text + "\"");
        }
        Button button = node.GetComponent<Button>();
        if (button != null)
        {
            // A button is marked disabled when its component is disabled or it is not
            // interactable.
            Console.WriteLine(path + " [button" + (button.enabled && button.interactable ? "" : ", disabled") + "]");
        }
        // An image shows its sprite's name and, when partly filled (a bar), its fill amount.
        Image image = node.GetComponent<Image>();
        // An image with neither a sprite nor a partial fill prints nothing.
        if (image != null && image.enabled && (image.sprite != null || image.fillAmount < 1f))
        {
            Console.WriteLine(path + " [image" + (image.sprite != null ? " " + image.sprite.name : "")
                + (image.fillAmount < 1f ? " " + image.fillAmount.ToString("0.##", CultureInfo.InvariantCulture) : "") + "]");
        }
        for (int i = 0; i < node.childCount; i++)
        {
            Transform child = node.GetChild(i);
            // Child paths are joined with "/" from the root's name, the same form FindPath
            // accepts, so a printed path can be typed back into "click" or "drag".
            PrintScreen(child, path + "/" + child.name);
        }
    }
}
