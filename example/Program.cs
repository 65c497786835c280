// Plays the Unity engine's part of starting the game: it builds the two scenes in code from the
// scripts, takes typed commands as input, runs frames of 1/60 s and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Start and Run are also called by the tests through using static. Every command turns into whole
/// frames through Frames. BuildMenu and BuildMain are the scene builders that Start hands to
/// SceneManager, in build order.
/// </summary>
public static class Program
{
    const string Commands = "Commands: press KEY | hold KEY SECONDS | scroll N | click X Y | wait SECONDS | button NAME\n" +
        "KEY: Space, LeftControl, Escape, A, D; NAME: Start, About, Back, Quit, Restart";

    /// <summary>
    /// Each entry calls the MainMenu on the active object named Menu directly, with no click. Run
    /// accepts only the names found here, so any other name after "button" is rejected.
    /// </summary>
    static readonly Dictionary<string, Action<MainMenu>> Buttons = new Dictionary<string, Action<MainMenu>>
    {
        ["Start"] = menu => menu.StartGame(),
        ["About"] = menu => menu.AboutScreen(),
        ["Back"] = menu => menu.ExitAbout(),
        ["Quit"] = menu => menu.QuitGame(),
        ["Restart"] = menu => menu.Restart(),
    };

    /// <summary>
    /// Screen lists only the names here whose object is active, in this order.
    /// </summary>
    static readonly string[] Shown = { "Start", "About", "Quit", "AboutScreen", "PausedScreen", "BurntToDeath", "FrozeToDeath", "Fire", "SaunaSmoke" };

    public static void Main()
    {
        Start();
        Console.WriteLine(Commands + "\n" + Screen());
        string line;
        // hasQuit is checked before the next read, so once a command such as "button Quit" sets
        // it, no further line is read. A null from ReadLine at the end of input also ends the
        // loop.
        while (!Application.hasQuit && (line = Console.ReadLine()) != null)
            Console.WriteLine(Run(line) ? Screen() : Commands);
    }

    // We register the scenes in build order, load the first and show it
    public static void Start()
    {
        SceneManager.SetBuildScenes(("Menu", BuildMenu), ("Main", BuildMain));
        // timeScale is static, and a pause or a death leaves it at 0, as the tests assert. It is
        // set back here so the new scenes run at full speed.
        Time.timeScale = 1;
        // Loading in Single mode kills every object left from an earlier start before the Menu
        // scene is built.
        SceneManager.LoadScene(0);
        // In the first frame each new behaviour's Start runs and then its Update, so the first
        // Screen already shows what they set.
        Frames(1);
    }

    // We carry out one typed command, or answer false when we don't know it
    public static bool Run(string line)
    {
        // Empty entries are dropped, so doubled spaces don't shift the words.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // numbers[i] holds words[i + 1] as a number, or NaN when it doesn't parse. Every
        // comparison with NaN is false, so "wait x" fails numbers[0] >= 0 and is rejected.
        // Invariant culture makes "0.5" parse the same in every locale.
        float[] numbers = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float n) ? n : float.NaN).ToArray();
        KeyCode key = default;
        // IsDefined needs an exact enum name, so "space" and "4" are refused, although
        // Enum.TryParse alone would take "4" as D.
        bool isKey = words.Length > 1 && Enum.IsDefined(typeof(KeyCode), words[1]) && Enum.TryParse(words[1], out key);
        switch (words.FirstOrDefault())
        {
            // The key is held for one frame, where GetKeyDown sees it as new. The empty frame
            // after it clears the previous keys, so the next press is again a key-down.
            case "press" when words.Length == 2 && isKey:
                Frames(1, key);
                Frames(1);
                return true;
            // The key stays held for Round(seconds × 60) frames; for example, "hold D 0.4" is 24
            // frames. GetKeyDown is true only in the first of them.
            case "hold" when words.Length == 3 && isKey && numbers[1] >= 0:
                Frames(numbers[1] * 60, key);
                return true;
            case "scroll" when words.Length == 2 && !float.IsNaN(numbers[0]):
                Input.scroll = numbers[0];
                Frames(1);
                return true;
            // In the first frame the button is down, so GetMouseButtonDown is true. Frames then
            // clears it, and the second frame leaves lastLeftButton false so the next click counts
            // again. mousePosition is never reset.
            case "click" when words.Length == 3 && !numbers.Any(float.IsNaN):
                Input.mousePosition = new Vector3(numbers[0], numbers[1], 0);
                Input.leftButton = true;
                Frames(1);
                Frames(1);
                return true;
            // "wait 0.02" gives Round(1.2), which is 1 frame, and "wait 0" runs no frame at all.
            case "wait" when words.Length == 2 && numbers[0] >= 0:
                Frames(numbers[0] * 60);
                return true;
            case "button" when words.Length == 2 && Buttons.ContainsKey(words[1]):
                Buttons[words[1]](GameObject.Find("Menu").GetComponent<MainMenu>());
                // One frame after the call lets anything it activated run Start, and destroys it
                // asked for take effect.
                Frames(1);
                return true;
        }
        return false;
    }

    // We run frames with the keys held, then let go of all input
    static void Frames(float count, params KeyCode[] held)
    {
        // Math.Round rounds halves to even, so 1.5 frames gives 2 and 2.5 also gives 2.
        for (int i = 0; i < Math.Round(count); i++)
        {
            // The held keys are added again each frame, because the set is emptied after every
            // frame.
            Input.keys.UnionWith(held);
            Engine.Frame(1 / 60f);
            Input.keys.Clear();
            Input.leftButton = false;
            Input.scroll = 0;
        }
    }

    public static string Screen()
    {
        string screen = "Showing: " + string.Join(", ", Shown.Where(name => GameObject.Find(name) != null)) + " | Cursor visible: " + Cursor.visible;
        var stoveObject = GameObject.Find("stove");
        // Without an active stove, the Main scene isn't loaded and the counters and light below
        // don't exist, so only the first line is returned.
        if (stoveObject == null) return screen;
        var camera = Camera.main;
        return screen + $"\n{Text("stoveCounter")} | {Text("temperatureCounter")}" +
            $"\nLight: {GameObject.Find("stoveLight").GetComponent<Light>().intensity:0.##} | Sound: {stoveObject.GetComponent<AudioSource>().volume:0.###}" +
            $" | Camera x: {camera.transform.position.x:0.##} | Field of view: {camera.fieldOfView}";
    }

    static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;

    static GameObject Make(string name, float x = 0, float y = 0, float z = 0)
    {
        var gameObject = new GameObject(name);
        gameObject.transform.position = new Vector3(x, y, z);
        return gameObject;
    }

    /// <summary>
    /// The object is deactivated at once, so Find misses it and Engine runs none of its behaviours
    /// until something calls SetActive(true) on it.
    /// </summary>
    static GameObject Hidden(string name)
    {
        var gameObject = Make(name);
        gameObject.SetActive(false);
        return gameObject;
    }

    static void BuildMenu()
    {
        var animated = Make("MenuAnimation");
        var state = animated.AddComponent<StartState>();
        state.behaviours = new StateMachineBehaviour[] { ScriptableObject.CreateInstance<Death>() };
        var menu = Make("Menu").AddComponent<MainMenu>();
        // The Animator goes on the same object as StartState, which fetches it with GetComponent
        // in each Update.
        menu.menuAnim = animated.AddComponent<Animator>();
        menu.otherButtons = new[] { Make("Start"), Make("About"), Make("Quit") };
        menu.aboutScreen = Hidden("AboutScreen");
    }

    static void BuildMain()
    {
        var cameraObject = Make("Main Camera", 0.25f, 1.45f, -0.35f);
        // The tag is what lets Camera.main find this camera. A field of view of 60 gives a focal
        // length of 360 / tan 30°, about 623.5 pixels, which the pixel positions below rely on.
        cameraObject.tag = "MainCamera";
        var camera = cameraObject.AddComponent<Camera>();
        camera.fieldOfView = 60;
        cameraObject.AddComponent<CameraController>();
        cameraObject.AddComponent<PointerLogic>().camera = camera;

        var stoveObject = Make("stove");
        var stoveScript = stoveObject.AddComponent<stove>();
        stoveObject.AddComponent<Outline>();
        stoveObject.AddComponent<AudioSource>();
        stoveScript.saunaSmoke = Hidden("SaunaSmoke");

        var lightObject = Make("stoveLight");
        lightObject.AddComponent<Light>();
        lightObject.AddComponent<stoveLight>();
        var room = Make("roomController").AddComponent<roomTemperature>();
        var temperatureText = Make("temperatureCounter");
        temperatureText.AddComponent<Text>();
        temperatureText.AddComponent<temperatureCounter>();
        var stoveText = Make("stoveCounter");
        stoveText.AddComponent<Text>();
        stoveText.AddComponent<stoveCounter>();

        var game = Make("GameController").AddComponent<GameController>();
        game.pausedScreen = Hidden("PausedScreen");
        game.burntToDeath = Hidden("BurntToDeath");
        game.frozeToDeath = Hidden("FrozeToDeath");
        game.fire = Hidden("Fire");
        game.roomTemp = room;

        // Two metres in front of the camera: at pixels (328, 360), (640, 360) and (952, 360)
        foreach (var (name, x, tag) in new[] { ("Firewood 1", -0.75f, "Interactable"), ("Firewood 2", 0.25f, "Interactable"), ("Bucket", 1.25f, "Untagged") })
        {
            var item = Make(name, x, 1.45f, 1.65f);
            item.tag = tag;
            // At a size of 0.5, each box reaches 0.25 on each side of its centre, so boxes a metre
            // apart never touch and a ray through one of the listed pixels meets only one box.
            item.AddComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 0.5f);
        }
    }
}

// We play the menu animator's part: one second of scaled time after StartGame turns true, the start
// state ends and its behaviours hear of it
public class StartState : MonoBehaviour
{
    public StateMachineBehaviour[] behaviours;
    float playing;

    void Update()
    {
        var animator = GetComponent<Animator>();
        // The || stops before the addition, so playing gains scaled time only while StartGame is
        // true, and nothing while timeScale is 0. Once it passes about one second it stays above
        // 1, so the behaviours hear OnStateExit on every later frame while the object lives.
        if (!animator.GetBool("StartGame") || (playing += Time.deltaTime) < 1) return;
        foreach (var behaviour in behaviours)
            behaviour.OnStateExit(animator, new AnimatorStateInfo(), 0);
    }
}
