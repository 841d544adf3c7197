// The start: plays the engine's part for the game's scripts. It builds each scene's objects in code,
// wired as the Inspector would, runs frames and hands typed commands to the scripts (see README).
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.Utility;

// Game.Start registers the scene list, hands Build to Engine as the scene factory and loads
// MainMenu, and the loop then passes each console line to Game.Run. The loop stops at end of
// input, at a "quit" line, or once Application.Quit has set Engine.quit. Run acts on the current
// scene's scripts by method name through Engine.Call or SendMessage, then finishes any pending
// load and steps frames. Build is called only from Engine.LoadPending, after every old object has
// been marked destroyed, so each scene is built from nothing. Awake and OnEnable for the new
// objects wait until Build has returned.
Game.Start();
string line;
while (!Engine.quit && (line = Console.ReadLine()) != null && line.Trim() != "quit") Game.Run(line);

public static class Game
{
    // Registers the scenes in build order and loads MainMenu.
    public static void Start()
    {
        // Build order gives MainMenu index 0, LevelSelection 1, VehicleSelection 2, and Level1 to
        // Level20 indexes 3 to 22, so Application.loadedLevel is 7 in Level5 and LoadLevel(7)
        // loads it.
        Engine.scenes = new[] { "MainMenu", "LevelSelection", "VehicleSelection" }
            .Concat(Enumerable.Range(1, 20).Select(level => "Level" + level)).ToList();
        Engine.build = Build;
        // These statics survive scene loads, so they are set here before the first scene is built.
        Engine.quit = false;
        Time.timeScale = 1;
        // LoadLevel only records the name; LoadPending builds the scene, and the first Frame runs
        // the Start methods of its scripts.
        Application.LoadLevel("MainMenu");
        Engine.LoadPending();
        Engine.Frame();
    }

    // One typed command, then one frame, and one more after a scene load.
    public static void Run(string line)
    {
        // Runs of spaces give no empty words, and a blank line returns before any frame is run.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        bool loaded = false;
        try
        {
            switch (words[0])
            {
                case "click": Click(words[1], words.Length > 2 ? words[2] : null); break;
                // Only Escape parses; the key counts as down for the next frame only, because
                // Frame clears keys after Update.
                case "key": Engine.PressKey(Enum.Parse<KeyCode>(words[1])); break;
                case "hit": Touch(words[1], "OnCollisionEnter"); break;
                case "enter": Touch(words[1], "OnTriggerEnter"); break;
                case "exit": Touch(words[1], "OnTriggerExit"); break;
                case "wait":
                    // Each frame is 0.02 s of real time, so "wait 1.5" runs 75 frames, and a zero
                    // or negative time runs none. loaded records whether any of those frames
                    // loaded a scene.
                    for (int i = (int)Math.Round(float.Parse(words[1]) / 0.02f); i > 0; i--) loaded |= Engine.Frame();
                    break;
                case "show": Show(); break;
                case "prefs":
                    // Reading PlayerPrefs.all loads PlayerPrefs.txt if it has not been read yet.
                    foreach (var pair in PlayerPrefs.all.OrderBy(pair => pair.Key)) Console.WriteLine(pair.Key + " = " + pair.Value);
                    break;
                default: Console.WriteLine("unknown command: " + line); break;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
        {
            Console.WriteLine("cannot read: " + line);
        }
        // A handler may have called LoadLevel; loading now lets the following frame run the new
        // scene's Start methods.
        loaded |= Engine.LoadPending();
        // Frame is always evaluated first. When it loads a scene, or one was loaded above, one
        // extra frame runs the new scripts' Start, because Start runs only at the beginning of a
        // frame.
        if (Engine.Frame() || loaded) Engine.Frame();
    }

    // A press on a button wired to Script.Method; only a script on an active object can be reached.
    // A button that the scene names after its handler (the sound and music toggles) becomes the
    // EventSystem's selected object.
    static void Click(string target, string argument)
    {
        // With no dot, parts[0] and parts[^1] are the same word, so it serves as both the type
        // name and the method name.
        var parts = target.Split('.');
        // Types are matched by simple name in the game's assembly, and the first match wins.
        var type = typeof(GameplayScript).Assembly.GetTypes().FirstOrDefault(t => t.Name == parts[0]);
        // The as cast leaves null for a component type that is not a script.
        var script = type == null ? null : UnityEngine.Object.FindObjectOfType(type) as MonoBehaviour;
        // This runs even when the call below fails. Find returns null when no active object has
        // the method's name, which clears the selection.
        EventSystem.current.currentSelectedGameObject = GameObject.Find(parts[^1]);
        // A numeric argument reaches the handler as an int, any other as its text. Call returns
        // false only when the method is missing, so a handler that throws still counts as reached.
        if (!script || !Engine.Call(script, parts[^1], int.TryParse(argument, out int number) ? number : argument))
            Console.WriteLine("no active script and handler: " + target);
    }

    // The player's vehicle meets the active object of that tag.
    static void Touch(string tag, string message)
    {
        // Every vehicle is built inactive, so this finds one only after the game has activated it.
        var vehicle = UnityEngine.Object.FindObjectOfType<CollisionDetection>();
        // Lookup is in creation order among active objects, so "enter checkpoint" reaches
        // Checkpoint1 while that object is active.
        var other = GameObject.FindWithTag(tag);
        // A collision passes a Collision that wraps the other object, while trigger messages pass
        // its Collider, which each tagged object gets in Build. Every script on the vehicle that
        // has the method receives it.
        if (!vehicle || !other) Console.WriteLine("no vehicle, or no active object tagged " + tag);
        else vehicle.gameObject.SendMessage(message, message == "OnCollisionEnter" ? new Collision { gameObject = other } : other.GetComponent<Collider>());
    }

    static void Show()
    {
        // The scene name, the time scale and the ambient intensity are printed first.
        Console.WriteLine($"scene {Engine.scene}, timeScale {Time.timeScale}, ambient intensity {RenderSettings.ambientIntensity:F2}");
        // Camera.main is the first active camera, and the selection scenes have none.
        if (Camera.main) Console.WriteLine($"camera at {Camera.main.transform.position}, field of view {Camera.main.fieldOfView:F1}");
        // Roots are printed in the order they were created.
        foreach (var root in Engine.roots) Show(root, "  ");
    }

    static void Show(GameObject o, string indent)
    {
        // An inactive object hides its whole subtree, while a disabled Image on an active object
        // still prints as hidden.
        if (!o.activeSelf) return;
        var text = o.GetComponent<Text>();
        var image = o.GetComponent<Image>();
        var sound = o.GetComponent<AudioSource>();
        // One line per object, for example Logo [image hidden], or a quoted text for a Text
        // component.
        Console.WriteLine(indent + o.name + (text ? $" \"{text.text}\"" : "")
            + (image ? (image.enabled ? $" [image shown, fill {image.fillAmount:F2}]" : " [image hidden]") : "")
            + (sound && sound.isPlaying ? " [playing]" : ""));
        for (int i = 0; i < o.transform.childCount; i++) Show(o.transform.GetChild(i).gameObject, indent + "  ");
    }

    /// <summary>
    /// The parent is set before SetActive so that activeInHierarchy takes the parent into account.
    /// New objects are already active, so SetActive(true) triggers no Activate here.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        var o = new GameObject(name) { tag = tag };
        o.transform.parent = parent?.transform;
        o.SetActive(active);
        return o;
    }

    /// <summary>
    /// The object is named after the component's role, and the component is returned so that its
    /// fields can be wired.
    /// </summary>
    static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new() =>
        Make(name, parent, active).AddComponent<T>();

    // Only the objects the scripts look up or use through their fields; art is left out.
    static void Build(string scene)
    {
        // Every scene gets the button-click sound and a Canvas, which holds the UI and the scene's
        // menu scripts.
        Add<AudioSource>("buttonclick");
        var canvas = Make("Canvas");
        if (scene == "MainMenu")
        {
            var camera = Add<Camera>("Main Camera");
            // The pivot below is made at the origin, which is the point the camera is placed away
            // from.
            camera.transform.position = new Vector3(0, 5, -20);
            camera.gameObject.AddComponent<RotateAroundScript>().target = Make("CameraPivot").transform;
            Add<AudioSource>("MUSIC");
            Add<GoogleMobileAdsDemoScript>("GoogleAds");
            var logo = Add<ImageScript>("Logo", canvas);
            // Both the script and its Image start disabled, so ImageScript's Start waits until
            // MainMenuScript enables it.
            logo.enabled = false;
            logo.gameObject.AddComponent<Image>().enabled = false;
            var menu = canvas.AddComponent<MainMenuScript>();
            menu.MainMenuButtons = Make("MainMenuButtons", canvas);
            // The dialogs start inactive; a later SetActive(true) is what gives their scripts
            // Awake and OnEnable.
            menu.ModeSelection = Make("ModeSelection", canvas, false);
            menu.SettingDialog = Make("SettingDialog", canvas, false);
            menu.RateUsDialog = Make("RateUsDialog", canvas, false);
            menu.ExitDialog = Make("ExitDialog", canvas, false);
            // Each toggle holds a child named On.
            foreach (var toggle in new[] { "OnSoundToggleButtonClick", "OnMusicToggleButtonClick" })
                Make("On", Make(toggle, menu.SettingDialog));
        }
        else if (scene == "LevelSelection")
        {
            Add<AudioSource>("MUSIC");
            Add<Image>("Loading", canvas).enabled = false;
            var selection = canvas.AddComponent<LevelSelectionScript>();
            selection.timemodeImage = Make("TimeTrialModeImage", canvas);
            selection.AracdeModeImage = Make("ArcadeModeImage", canvas);
            var locks = Make("Locks", canvas);
            // One lock per level, Lock1 to Lock20, matching the scenes Level1 to Level20.
            for (int level = 1; level <= 20; level++) Make("Lock" + level, locks);
        }
        else if (scene == "VehicleSelection")
        {
            Add<Image>("Loading", canvas).enabled = false;
            Add<GoogleMobileAdsDemoScript>("GoogleAds");
            Add<CompleteProject.Purchaser>("Purchaser");
            var buses = Make("Buses");
            var selection = canvas.AddComponent<BusSelectionScriptNew>();
            selection.cashText = Add<Text>("Cash", canvas);
            selection.BuyButton = Make("Buy", canvas, false);
            selection.Locked = Make("locked", canvas, false);
            selection.busPrices = new[] { 1000, 2000, 3000, 4000, 5000 };
            selection.BusPriceText = Add<Text>("BusPrice", canvas);
            selection.BuyDialog = Make("BuyDialog", canvas, false);
            selection.NotEnoughCashDialog = Make("NotEnoughCashDialog", canvas, false);
            selection.leftButton = Make("LeftArrow", canvas);
            selection.rightButton = Make("RightArrow", canvas);
            selection.VideoButton = Make("VideoButton", canvas);
            selection.unlockAll = Make("unlockall", canvas);
            selection.EngineUpgradeButton = Make("EngineUpgrade", canvas);
            selection.upgradetext = Add<Text>("UpgradeText", canvas);
            // Kept under Buses and inactive along with the bus models.
            selection.engineUpgradeParticle = Make("EngineUpgradeParticle", buses, false);
            selection.Bus5 = Make("Bus5", buses, false);
            selection.Bus6 = Make("Bus6", buses, false);
            selection.Bus7 = Make("Bus7", buses, false);
            selection.Bus8 = Make("Bus8", buses, false);
            selection.Bus9 = Make("Bus9", buses, false);
            selection.Bus10 = Make("Bus10", buses, false);
        }
        else
        {
            // Any scene other than the three menus is a level.
            Add<Camera>("Main Camera").gameObject.AddComponent<SmoothFollow>();
            Add<AudioSource>("GPSound");
            Add<AudioSource>("LevelFailsound");
            Add<AudioSource>("LevelCompleteSound");
            Add<GoogleMobileAdsDemoScript>("GoogleAds");
            Add<Image>("LevelComplete", canvas).enabled = false;
            Add<Image>("LevelFailed", canvas).enabled = false;
            var gameplay = Make("GameManager").AddComponent<GameplayScript>();
            gameplay.LevelTime = 60;
            gameplay.nitrobuttonsound = Add<AudioSource>("NitroSound");
            gameplay.allcontrols = Make("GameButtons", canvas);
            // Controls is a child of GameButtons, so deactivating allcontrols hides it as well.
            gameplay.Controls = Make("Controls", gameplay.allcontrols);
            // The timer sits inside TimeTrialPanel, the parent that GameplayScript hides.
            gameplay.TimeText = Add<Text>("TimeText", Make("TimeTrialPanel", canvas));
            gameplay.TimeText.gameObject.AddComponent<TimeTrialScript>();
            gameplay.pleaseWaitimage = Make("PleaseWait", canvas, false);
            gameplay.pausedialouge = Make("PauseDialog", canvas, false);
            gameplay.GameCompleteDialog = Make("GameCompleteDialog", canvas, false);
            gameplay.GameCompleteDialog.AddComponent<GameCompleteScript>();
            gameplay.RewardText = Add<Text>("RewardText", gameplay.GameCompleteDialog);
            gameplay.GameFailDialog = Make("GameFailDialog", canvas, false);
            gameplay.GameFailDialog.AddComponent<GameFailScript>();
            var objective = canvas.AddComponent<ObjectiveDialogScript>();
            objective.ObjectiveDialog = Make("ObjectiveDialog", canvas);
            Add<Text>("ObjectiveText", objective.ObjectiveDialog);
            var pause = canvas.AddComponent<PauseMenuScript>();
            // The pause script and GameplayScript share a single dialog object.
            pause.PauseDialog = gameplay.pausedialouge;
            pause.buttonsTick = Make("ButtonsTick", pause.PauseDialog);
            // The initial state is buttons control: its tick and the left and right buttons are
            // active, while steering and tilt are not.
            pause.steeringTick = Make("SteeringTick", pause.PauseDialog, false);
            pause.TiltTick = Make("TiltTick", pause.PauseDialog, false);
            pause.LeftButton = Make("LeftButton", gameplay.Controls);
            pause.RightButton = Make("RightButton", gameplay.Controls);
            pause.Steering = Make("Steering", gameplay.Controls, false);
            var nitrobar = Add<Image>("NitroBar", gameplay.allcontrols);
            nitrobar.enabled = false;
            // The nitro bar starts hidden and empty; the Image clamps fill to the range 0 to 1.
            nitrobar.fillAmount = 0;
            var bicycles = Make("Bicycles");
            for (int i = 1; i <= 6; i++)
            {
                // Six vehicles share the same please-wait image, controls and nitro bar, and each
                // one starts inactive.
                var vehicle = Make("Vehicle" + i, bicycles, false);
                vehicle.AddComponent<Rigidbody>();
                var collision = vehicle.AddComponent<CollisionDetection>();
                collision.pleasewaitimg = gameplay.pleaseWaitimage;
                collision.Controls = gameplay.Controls;
                var nitro = vehicle.AddComponent<VehicleNitro>();
                nitro.nitrobar = nitrobar;
                nitro.startLook = 60;
                nitro.EndLook = 80;
                Make("Afterburner1", vehicle);
                Make("Afterburner2", vehicle);
            }
            var checkpoints = Make("checkpoints");
            foreach (var (name, tag) in new[] { ("FinishPoint", "FinishPoint"), ("CrashPlane", "CrashPlane"), ("NitroPickup", "nitro"),
                ("Checkpoint1", "checkpoint"), ("Checkpoint2", "checkpoint"), ("Checkpoint3", "checkpoint") })
            {
                // Only the checkpoints are grouped under a parent; the finish point, the crash
                // plane and the nitro pickup are roots. Each object carries the tag that Touch
                // looks up.
                var touched = Make(name, tag == "checkpoint" ? checkpoints : null, true, tag);
                touched.AddComponent<Collider>();
                touched.AddComponent<MeshRenderer>();
            }
        }
    }
}
