// The engine's part: builds each scene of shared/jobs.md in code, starts in the main menu, then plays
// the commands read from standard input, one frame of 0.1 s after each, and prints a status line.
using System;
using System.Linq;
using UnityEngine;

public static class Example {

    static void Main() {
        Application.buildScene = BuildScene;
        new TouchStateHandler().loadMainMenu(null);
        // Runs exactly one frame. For 0.1 the wait loop counts from 1 to under round(1) = 1, so it
        // never runs, and the frame at the end of Run is the only one. It also prints the first
        // status line.
        Run("wait 0.1");
        string line;
        // Stops when the game quits or standard input ends.
        while (!Application.hasQuit && (line = Console.ReadLine()) != null)
            Run(line);
    }

    /// <summary>
    /// The constructor already puts the object in GameObject.All. The parent is set only when one
    /// is given, and an inactive parent hides the child through activeInHierarchy.
    /// </summary>
    static GameObject Add(string name, GameObject parent = null, bool active = true) {
        var g = new GameObject(name) { active = active };
        if (parent) g.transform.parent = parent.transform;
        return g;
    }

    public static void BuildScene(string level) {
        // Track_Selection is tested first because it also starts with Track. Any name that does
        // not start with Track builds the main menu.
        if (level == "Track_Selection") {
            var controller = Add("Controller").AddComponent<TouchStateHandler>();
            foreach (var name in new[] { "Track2", "Track12", "Play" })
                Add(name).tag = name;
            controller.m_LoadingScreen = Add("LoadingScreen", null, false);
        } else if (level.StartsWith("Track")) {
            var hud = Add("HUD").AddComponent<TouchStateHandler>();
            Add("PauseScreen");
            Add("pausebutton");
            Add("Banner", null, false).AddComponent<TrackResultAnimation>();
            var levelEnd = Add("LevelEndRef").AddComponent<LevelEndScript>();
            // One StatsPanel object is shared by both scripts, so showing it through either one is
            // visible to the other.
            hud.m_StatsPanel = levelEnd.mStatsPanel = Add("StatsPanel", null, false);
        } else {
            var gui = Add("GUI").AddComponent<UIPanel>();
            var guiScript = gui.gameObject.AddComponent<GUIScript>();
            var mainMenu = Add("MainMenu").AddComponent<UIPanel>();
            var menuScript = mainMenu.gameObject.AddComponent<MainMenuScript>();
            Add("About", mainMenu.gameObject);
            Add("Play", mainMenu.gameObject).AddComponent<MMPlayScript>();
            menuScript.mCredits = Add("Credits").AddComponent<UIPanel>();
            var trackSelection = Add("TrackSelection", null, false).AddComponent<UIPanel>();
            foreach (var number in new[] { "3", "5" }) {
                var button = Add("TrackButton" + number, trackSelection.gameObject);
                Add("Background", button).AddComponent<UISprite>();
                Add("Label", button).AddComponent<UILabel>().text = number;
            }
            guiScript.mUpgradeSelection = Add("UpgradeSelection", null, false).AddComponent<UIPanel>();
            // Both scripts hold the same two sprite objects, so either script can show or hide the
            // same backgrounds.
            guiScript.mBackground = menuScript.mMainBackground = Add("Background").AddComponent<UISprite>();
            guiScript.mBluredBackground = menuScript.mBlurBackground = Add("BlurBackground").AddComponent<UISprite>();
            Add("LoadingScreenCamera");
            guiScript.mMainMenu = menuScript.mMainMenu = mainMenu;
            guiScript.mTrackSelection = trackSelection;
            menuScript.mGUI = gui;
        }
    }

    public static void Run(string command) {
        // A line of only spaces gives no words and runs no frame.
        var words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        // Escape is a key press, held only during the frame at the end. Any other first word is a
        // message name.
        var keys = words[0] == "Escape" ? new[] { KeyCode.Escape } : new KeyCode[0];
        if (words[0] == "wait") {
            // Counts frames: wait 0.6 gives round(6) = 6, so five frames run here and the sixth
            // below, which is 0.6 s of game time at timeScale 1.
            for (int i = 1; i < Math.Round(double.Parse(words[1]) * 10); i++)
                Engine.Frame(0.1f);
        } else if (keys.Length == 0) {
            // The second word names an active object that is passed with the message. An unknown
            // or inactive name prints a line and runs no frame.
            var target = words.Length > 1 ? GameObject.Find(words[1]) : null;
            if (words.Length > 1 && !target) {
                Console.WriteLine("no active object is called " + words[1]);
                return;
            }
            // The list is copied because a handler may load a scene, which clears GameObject.All.
            // Every object of the scene gets the message, with the target or null.
            foreach (var g in GameObject.All.ToList())
                g.SendMessage(words[0], target);
        }
        Engine.Frame(0.1f, keys);
        var controls = new[] { TouchStateHandler.isAccelerometerKeyPressed ? "acc" : null,
            TouchStateHandler.isGearUpKeyPressed ? "up" : null, TouchStateHandler.isGearDownKeyPressed ? "down" : null };
        // An object's x is shown only when it is nonzero, with one decimal, as in Banner(x=5.3).
        var active = GameObject.All.Where(g => g.activeInHierarchy)
            .Select(g => g.name + (g.transform.position.x != 0 ? $"(x={g.transform.position.x:0.0})" : ""));
        Console.WriteLine($"level={Application.loadedLevelName} selectedtrack={PlayerPrefs.GetInt("selectedtrack")} " +
            $"timeScale={Time.timeScale} volume={AudioListener.volume} controls={string.Join(",", controls.Where(c => c != null))} " +
            $"active={string.Join(" ", active)}");
    }
}
