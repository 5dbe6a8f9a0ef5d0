// The start: a console program that plays the part Unity plays for the game, and no more. It lays
// out the scenes and builds the prefabs in code, steps the frames (50 a second) and delivers the
// player's clicks and contacts, one command a line from standard input.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;
using UnityStandardAssets.Vehicles.Aeroplane;
using Object = UnityEngine.Object;
using ButtonType = UIButtonHandler.ButtonType;

/// <summary>
/// Holds no state of its own: everything it builds lives in the engine's scene, and commands find
/// it again by object name through Find.
/// </summary>
public static class Program
{
    /// <summary>
    /// Length of one frame in seconds, giving 50 frames a second; wait rounds its duration to a
    /// whole number of these frames.
    /// </summary>
    const float Frame = 0.02f;

    /// <summary>
    /// Reads commands until standard input ends, when ReadLine gives null, so a piped script runs
    /// to its end and stops. Time passes only through wait and the one frame each click, contact or
    /// trigger costs.
    /// </summary>
    static void Main()
    {
        // Must come first: it registers the scenes and loads the main menu, which the first
        // command then works on.
        Start();
        for (string line; (line = Console.ReadLine()) != null; )
        {
            Run(line);
        }
    }

    public static void Start()
    {
        // Made before any scene loads, these are prefabs: in no scene until instantiated.
        GameObject[] levels =
        {
            Level<Level1Manager>(1), Level<Level2Manager>(2), Level<Level3Manager>(3), Level<Level4Manager>(4), Level<Level5Manager>(5),
            // Levels 6 to 9 reuse the managers of levels 2 to 5.
            Level<Level2Manager>(6), Level<Level3Manager>(7), Level<Level4Manager>(8), Level<Level5Manager>(9), Level<Level10Manager>(10)
        };
        // Each scene is a name and the action that builds it: index 0 MainMenu, 1 LevelSelect, 2
        // GamePlay. The GamePlay action closes over the one prefab array, so every load of it gets
        // the same ten prefabs.
        SceneManager.buildList = new (string, Action)[] { ("MainMenu", MainMenu), ("LevelSelect", LevelSelect), ("GamePlay", () => GamePlay(levels)) };
        // Index 0 is the main menu.
        SceneManager.LoadScene(0);
    }

    // A click, a contact or a trigger takes one frame.
    public static void Run(string line)
    {
        // Splits on single spaces after trimming, so a doubled space gives an empty word. For
        // example "click  OK" splits into three words and is reported as an unknown command.
        string[] words = line.Trim().Split(' ');
        // With no second word, name is empty and no object is found.
        string verb = words[0], name = words.Length > 1 ? words[1] : "";
        // Looked up before the verb is checked, so every command walks the active hierarchy, show
        // and wait included.
        GameObject target = Find(name);
        // The vehicle is whatever the active minimap follows. Outside GamePlay there is no
        // minimap, so this is null and only click can succeed.
        GameObject vehicle = Object.FindObjectOfType<bl_MiniMap>()?.m_Target;
        float seconds;
        if (verb == "show" && words.Length == 1)
        {
            Console.WriteLine("Scene " + SceneManager.GetActiveScene().name);
            // Depth starts at 1, so root objects sit two spaces in under the Scene line and each
            // level below adds two more.
            foreach (var (go, depth) in Active(null, 1))
            {
                Text text = go.GetComponent<Text>();
                Console.WriteLine(new string(' ', 2 * depth) + go.name + (text ? ": " + text.text : ""));
            }
            return;
        }
        // For example, wait 1 steps Math.Round(1 / 0.02) = 50 frames. Wait 0.01 gives exactly 0.5,
        // which rounds to even, so it steps no frame.
        if (verb == "wait" && float.TryParse(name, out seconds))
        {
            for (int frame = 0; frame < Math.Round(seconds / Frame); frame++)
            {
                PlayerLoop.Step(Frame);
            }
            return;
        }
        // Every other verb needs exactly one object name. A wait whose number does not parse also
        // ends up here.
        if (!new[] { "click", "enter", "leave", "hit" }.Contains(verb) || words.Length != 2)
        {
            Console.WriteLine("Unknown command: " + line);
            return;
        }
        // Find sees only active objects, so a button on a hidden panel is reported as not found. A
        // click also needs a Button or a Toggle on the object.
        if (!target || verb == "click" && !target.GetComponent<Button>() && !target.GetComponent<Toggle>())
        {
            Console.WriteLine("No active " + (verb == "click" ? "button or toggle" : "object") + " named " + name);
            return;
        }
        // Contacts and triggers need a vehicle as the other side.
        if (verb != "click" && !vehicle)
        {
            Console.WriteLine("No vehicle in this scene");
            return;
        }
        if (verb == "click")
        {
            Button button = target.GetComponent<Button>();
            // Button is checked first, so on an object carrying both, only the button is clicked.
            if (button)
            {
                button.Click();
            }
            else
            {
                target.GetComponent<Toggle>().Click();
            }
        }
        else if (verb == "hit")
        {
            // Both get the contact, at the point where the object stands.
            var contacts = new[] { new ContactPoint { point = target.transform.position } };
            // The same one-point contact goes to both sides, each naming the other as the
            // colliding object. The target is told first, then the vehicle.
            target.SendMessage("OnCollisionEnter", new Collision { gameObject = vehicle, contacts = contacts });
            vehicle.SendMessage("OnCollisionEnter", new Collision { gameObject = target, contacts = contacts });
        }
        else
        {
            string message = verb == "enter" ? "OnTriggerEnter" : "OnTriggerExit";
            // Each side gets the other's Collider, which is null if it has none. Enter sends
            // OnTriggerEnter and leave sends OnTriggerExit.
            target.SendMessage(message, vehicle.GetComponent<Collider>());
            vehicle.SendMessage(message, target.GetComponent<Collider>());
        }
        // Only commands that get this far cost a frame. Show and every rejected command return
        // earlier without stepping.
        PlayerLoop.Step(Frame);
    }

    /// <summary>
    /// Takes the first match in depth-first order from the scene's roots, so when names repeat, the
    /// object earliest in the hierarchy wins. Inactive objects and everything under them are never
    /// matched.
    /// </summary>
    public static GameObject Find(string name)
    {
        return Active(null, 0).Select(found => found.go).FirstOrDefault(go => go.name == name);
    }

    // The scene's active objects, each with its depth in the hierarchy.
    static IEnumerable<(GameObject go, int depth)> Active(Transform parent, int depth)
    {
        // With no parent, this is the roots of the active scene; otherwise the parent's children
        // in index order.
        IEnumerable<Transform> children = parent ? Enumerable.Range(0, parent.childCount).Select(parent.GetChild)
            : SceneManager.GetActiveScene().GetRootGameObjects().Select(go => go.transform);
        // An inactive object is skipped together with its whole subtree, because recursion only
        // descends through the objects that pass this filter.
        foreach (Transform child in children.Where(child => child.gameObject.activeSelf))
        {
            yield return (child.gameObject, depth);
            foreach (var below in Active(child, depth + 1))
            {
                yield return below;
            }
        }
    }

    /// <summary>
    /// With a null parent the object is placed at the scene root.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.parent = parent;
        return go;
    }

    static T Make<T>(string name, Transform parent = null, string tag = "Untagged") where T : Component, new()
    {
        return Make(name, parent, tag).AddComponent<T>();
    }

    /// <summary>
    /// The object is named after its ButtonType, so commands click it by that name. A given click
    /// action replaces the handler's own OnClick_Button and receives this same handler.
    /// </summary>
    static UIButtonHandler Button(ButtonType type, Transform parent, Action<UIButtonHandler> click = null)
    {
        var handler = Make<UIButtonHandler>(type.ToString(), parent);
        handler._buttonType = type;
        // The action is chosen at click time: the given one if any, otherwise OnClick_Button.
        handler.gameObject.AddComponent<Button>().onClick.AddListener(() => (click ?? (h => h.OnClick_Button()))(handler));
        return handler;
    }

    /// <summary>
    /// The buttons are made while the panel is active, and the panel is switched off last. They
    /// exist but stay out of Find and clicks until the game shows the panel.
    /// </summary>
    static GameObject Panel(string name, Transform parent, params ButtonType[] types)
    {
        var panel = Make(name, parent);
        foreach (ButtonType type in types)
        {
            Button(type, panel.transform);
        }
        panel.SetActive(false);
        return panel;
    }

    /// <summary>
    /// Runs on every load of index 0. Each time it adds a fresh Managers, whose Awake destroys this
    /// new object once an earlier kept one exists, so the first SoundManager is the one that stays.
    /// </summary>
    static void MainMenu()
    {
        var sound = Make<SoundManager>("Managers");
        sound.musicSource = sound.gameObject.AddComponent<AudioSource>();
        sound.sfxSource = sound.gameObject.AddComponent<AudioSource>();
        // The one clip is for ClipType.Button: 4410 samples at 44100 Hz gives a clip 0.1 seconds
        // long.
        sound.clips = new[] { AudioClip.Create("Button", 4410, 1, 44100, false) };
        sound.gameObject.AddComponent<Managers>();
        var camera = Make<Camera>("MainCamera");
        // Each effect gets a shader, because its material is made from the shader on first use.
        camera.gameObject.AddComponent<TwirlEffect>().shader = new Shader();
        camera.gameObject.AddComponent<VortexEffect>().shader = new Shader();
        var view = Make<MMViewManager>("MMViewManager");
        view.settingsPanel = Make("SettingsPanel", view.transform);
        var music = Make<UIToggleHandler>("Music", view.settingsPanel.transform);
        music.gameObject.AddComponent<Toggle>().onValueChanged.AddListener(music.MusicToggle);
        var sfx = Make<UIToggleHandler>("SFX", view.settingsPanel.transform);
        sfx.gameObject.AddComponent<Toggle>().onValueChanged.AddListener(sfx.SFXToggle);
        // Hidden until MMViewManager.ShowSettingPanel is called.
        view.settingsPanel.SetActive(false);
        // Any ButtonType whose name starts with mm_ gets a root-level button, so a new main-menu
        // type shows up without a change here.
        foreach (ButtonType type in Enum.GetValues(typeof(ButtonType)))
        {
            if (type.ToString().StartsWith("mm_"))
            {
                Button(type, null);
            }
        }
    }

    static void LevelSelect()
    {
        for (int number = 1; number <= 10; number++)
        {
            // Copied on each pass because the for variable is a single variable shared by every
            // lambda; it would read 11 by the time a button is clicked.
            int level = number;
            // A level's button bears its level's name, which UIButtonHandler checks for the lock.
            Button(ButtonType.ls_level, null, handler => handler.LevelButton(level)).gameObject.name = "Level" + level;
        }
        var back = Make<LoadScene>("Back");
        // Back loads index 0, the main menu.
        back.gameObject.AddComponent<Button>().onClick.AddListener(() => back.NextScene(0));
    }

    static void GamePlay(GameObject[] levels)
    {
        var view = Make<GameViewManager>("GameViewManager");
        view.missionPanel = Make("MissionPanel", view.transform);
        view.instructions = Make<Text>("Instructions", view.missionPanel.transform);
        GameObject mission = view.missionPanel;
        // OK only hides the mission panel, which GameViewManager's Start shows along with the
        // instructions.
        Make<Button>("OK", mission.transform).onClick.AddListener(() => mission.SetActive(false));
        mission.SetActive(false);
        view.gameWinPanel = Panel("GameWinPanel", view.transform, ButtonType.gp_NextLevel, ButtonType.gp_Restart, ButtonType.gp_MainMenu);
        view.gameOverPanel = Panel("GameOverPanel", view.transform, ButtonType.gp_Restart, ButtonType.gp_MainMenu);
        // Its gp_Pause shares a name with the one made below. The panel comes earlier among the
        // view's children, so "click gp_Pause" reaches the panel's button whenever the panel is
        // shown.
        view.pausePanel = Panel("PausePanel", view.transform, ButtonType.gp_Pause);
        view.aircraftHealthBar = Make<Slider>("AircraftHealthBar", view.transform);
        // The aircraft starts at full health.
        view.aircraftHealthBar.value = 25;
        foreach (ButtonType type in new[] { ButtonType.gp_Pause, ButtonType.debug_GameOver, ButtonType.debug_GameWin })
        {
            Button(type, view.transform);
        }
        var manager = Make<GamePlayManager>("GamePlayManager");
        manager.uiCam = Make<Camera>("UICamera");
        manager.carControls = Make("CarControls", view.transform);
        manager.tankControls = Make("TankControls", view.transform);
        manager.aircraftControls = Make("AircraftControls", view.transform);
        // The car and tank controls start visible; the aircraft controls start hidden.
        manager.aircraftControls.SetActive(false);
        // The minimap's m_Target is what Run takes as the vehicle for contacts and triggers.
        manager.minimap = Make<bl_MiniMap>("MiniMap", view.transform);
        manager.levelPrefabs = levels;
        // There is one instruction per prefab, in the same order, each beginning with the level's
        // name, for example "Level3: drive each vehicle…".
        manager.levelInstructions = levels.Select(level => level.name + ": drive each vehicle to its destination in turn before the time runs out.").ToArray();
        Make<RCC_Camera>("RCCCamera").gameObject.AddComponent<Camera>();
        Make<AutoCam>("AircraftCamera").gameObject.AddComponent<Camera>();
    }

    // A level holds the vehicles and destinations that its manager's fields name (Level1Manager
    // names none and gets a tank and one destination), then what every level has.
    static GameObject Level<T>(int number) where T : Level1Manager, new()
    {
        // The root object is named "Level" plus the number, for example Level7, and the
        // instruction text reuses that name.
        T manager = Make<T>("Level" + number);
        Transform level = manager.transform;
        // The explosion is made outside the level, so instantiating the level leaves the copies'
        // references pointing at this same object.
        GameObject explosion = Make("Explosion"), first = null;
        // Only fields typed exactly as GameObject count as parts.
        FieldInfo[] fields = typeof(T).GetFields().Where(field => field.FieldType == typeof(GameObject)).ToArray();
        foreach (string part in fields.Length > 0 ? fields.Select(field => field.Name) : new[] { "tank", "destination1" })
        {
            bool destination = part.StartsWith("destination");
            // The field's first letter is capitalised, so car1 becomes Car1. Vehicles are tagged
            // Player and destinations stay Untagged.
            GameObject go = Make(char.ToUpper(part[0]) + part.Substring(1), level, destination ? "Untagged" : "Player");
            // The part is already attached when childCount is read, so the first part stands at x
            // = 40, the next at 80, and so on.
            go.transform.position = new Vector3(40 * level.childCount, 0, 0);
            go.AddComponent<Collider>();
            if (destination)
            {
                go.AddComponent<bl_MiniMapItem>();
                // The number is the name's last character: destination2 gives 2, and destination10
                // would give 0.
                go.AddComponent<Destination>().destinationNumber = part.Last() - '0';
            }
            else
            {
                // The first vehicle made becomes the helicopter's target.
                first = first ?? go;
                go.AddComponent<Rigidbody>();
                go.AddComponent<Hit>().weaponBoxExplosion = explosion;
                // The type is chosen by prefix: tank, then car, and any other name gets aircraft
                // control and health.
                if (part.StartsWith("tank"))
                {
                    go.AddComponent<RTCTankController>();
                }
                else if (part.StartsWith("car"))
                {
                    go.AddComponent<RCC_CarControllerV3>();
                }
                else
                {
                    go.AddComponent<AeroplaneUserControl4Axis>();
                    go.AddComponent<AircraftHealth>();
                }
            }
            // The default parts match no field, so GetField gives null and the ?. skips the store.
            typeof(T).GetField(part)?.SetValue(manager, go);
        }
        // One clip of 1 second, shared by the bomb dropper and the helicopter.
        AudioClip fire = AudioClip.Create("Fire", 44100, 1, 44100, false);
        // The ground's top is at height 0.
        Transform ground = Make<BoxCollider>("Ground", level).transform;
        ground.localScale = new Vector3(2000, 1, 2000);
        ground.position = new Vector3(0, -0.5f, 0);
        BombDropper dropper = manager.bombDropper = Make<BombDropper>("BombDropper", level);
        dropper.gun = Make("Gun", dropper.transform).transform;
        // The gun points down, so a fired bomb falls.
        dropper.gun.rotation = Quaternion.Euler(90, 0, 0);
        // The sign and the bomb are made outside the level, so each instantiated level still
        // refers to these originals.
        dropper.bombSign = Make("BombSign");
        dropper.bullet = Make<Rigidbody>("Bomb").gameObject;
        dropper.fireSoundClip = fire;
        dropper.minXRange = dropper.minZRange = -8;
        dropper.maxXRange = dropper.maxZRange = 8;
        dropper.dropDelay = 2;
        dropper.bulletVelocity = 40;
        Make<SafeArea>("SafeArea", level).gameObject.AddComponent<Collider>();
        // The gate stands at z = 40, tagged Gate, with its bar as a child.
        Collider gate = Make<Collider>("Gate", level, "Gate");
        Make("GateBar", gate.transform);
        gate.transform.position = new Vector3(0, 0, 40);
        Make<Collider>("Cargo", level, "Cargo");
        // The enemy stands at z = -40 and the weapon box at x = -40.
        Make<Collider>("Enemy", level, "Enemy").transform.position = new Vector3(0, 0, -40);
        Make<Collider>("WeaponBox", level, "WeaponBox").transform.position = new Vector3(-40, 0, 0);
        HelicopterGun helicopter = Make<HelicopterGun>("Helicopter", level);
        helicopter.gameObject.AddComponent<Collider>();
        helicopter.gameObject.AddComponent<HelicopterDamage>();
        helicopter.shoot = true;
        helicopter.target = first.transform;
        helicopter.barrelOut = Make("BarrelOut", helicopter.transform).transform;
        // The bullet and the smoke are made without a parent, like the bomb, so copies of the
        // level refer to these originals.
        helicopter.bullet = Make<Rigidbody>("Bullet").gameObject;
        helicopter.fireSmoke = Make("FireSmoke");
        helicopter.fireSoundClip = fire;
        // Placed after its barrel is made, so that the barrel moves with it.
        helicopter.transform.position = new Vector3(0, 30, 60);
        // The root carries the manager, and the parts are its children.
        return manager.gameObject;
    }
}
