// The host's part that Unity's player does: loads the Menu, runs the frames, turns typed
// commands into mouse clicks, keys and UI button presses, and prints the screen as text.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// One frame is 0.02 s before Time.timeScale, so "wait 1.1" runs Math.Round(1.1 / 0.02) = 55
    /// frames.
    /// </summary>
    public const float Step = 0.02f;
    const string Usage = "commands: click X Y, rightclick X Y, key Escape|P, button play|credits|back|exit|feed|rest, wait S, show, gizmos, quit";

    /// <summary>
    /// The loop stops at end of input, at a line that is "quit" once trimmed, or when Engine.quit
    /// is set. The flag is checked before each read, so nothing is read after Application.Quit.
    /// </summary>
    public static void Main()
    {
        Start();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
            Run(line);
    }

    // A fresh engine with the first scene loaded.
    public static void Start()
    {
        // Reset clears the objects, coroutines and timeScale left by an earlier run. The scene
        // table must be filled before Load, because Load calls scenes[name].
        Engine.Reset();
        Engine.scenes["Menu"] = Scenes.Menu;
        Engine.scenes["Game"] = Scenes.Game;
        Engine.Load("Menu");
    }

    public static void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // This catches bad commands: IndexOutOfRangeException for a missing word or a blank line,
        // FormatException from float.Parse, and ArgumentException from Enum.Parse or Button.
        // Exceptions thrown by scripts inside a frame are printed by Engine.Call and never reach
        // here.
        try
        {
            Command(words);
        }
        catch (SystemException)
        {
            Console.WriteLine(Usage);
        }
    }

    static void Command(string[] words)
    {
        switch (words[0])
        {
            case "click":
            case "rightclick":
                // The position is in pixels, and the camera maps pixel (400, 300) to world (0, 0).
                // Only button 0 is turned into OnMouseDown. Frame clears both inputs after one
                // frame.
                Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0);
                Input.button = words[0] == "click" ? 0 : 1;
                Engine.Frame(Step, null);
                break;
            case "key":
                Input.key = Enum.Parse<KeyCode>(words[1]);
                Engine.Frame(Step, null);
                break;
            case "button":
                // The Game scene has no HudController, so there any name but feed or rest, even an
                // unknown one, prints "no button" instead of the usage.
                Action press = Button(words[1]);
                if (press == null)
                    Console.WriteLine("no button " + words[1] + " in this scene");
                else
                    Engine.Frame(Step, press);
                break;
            case "wait":
                // For example, "wait 0.9" runs 45 frames. It stops once Engine.quit is set, and a
                // zero or negative wait runs none.
                for (int i = (int)Math.Round(Number(words[1]) / Step); i > 0 && !Engine.quit; i--)
                    Engine.Frame(Step, null);
                break;
            case "show":
                Show();
                break;
            case "gizmos":
                // This runs no frame, and only started, active components draw, so nothing draws
                // before a newly loaded scene's first frame.
                Engine.Broadcast("OnDrawGizmos");
                break;
            default:
                Console.WriteLine(Usage);
                break;
        }
    }

    static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    // The UI buttons, as the inspector wires their OnClick to the scene's scripts.
    static Action Button(string name)
    {
        HudController hud = Find<HudController>();
        GameManager game = Find<GameManager>();
        // Feed and rest need the GameManager, and the other buttons need the HudController. The
        // comparison uses Object's operator, so a destroyed script counts as missing.
        if ((name == "feed" || name == "rest" ? (Component)game : hud) == null)
            return null;
        switch (name)
        {
            case "play": return () => hud.ChangeScene("Game");
            case "credits": return () => hud.PaneCredits(true);
            case "back": return () => hud.PaneCredits(false);
            case "exit": return () => hud.ExitGame();
            case "feed": return () => game.FeedHudCreep();
            case "rest": return () => game.RestHudCreep();
        }
        throw new ArgumentException(name);
    }

    static T Find<T>() where T : Component
    {
        // Find takes the first match in creation order, active or not; prefabs are not in the
        // list.
        GameObject body = Engine.objects.Find(found => found.GetComponent<T>() != null);
        return body == null ? null : body.GetComponent<T>();
    }

    static void Show()
    {
        Console.WriteLine("Scene " + SceneManager.GetActiveScene().name + ", timeScale " + Time.timeScale);
        foreach (GameObject body in Engine.objects)
        {
            string line = body.name + (body.activeSelf ? " " : " (inactive) ") + body.transform.position;
            Text text = body.GetComponent<Text>();
            Slider slider = body.GetComponent<Slider>();
            Animator animator = body.GetComponent<Animator>();
            SpriteRenderer renderer = body.GetComponent<SpriteRenderer>();
            if (text != null)
                line += " text " + text.text;
            if (slider != null)
                line += " value " + slider.value;
            if (animator != null)
            {
                // The Animator keeps every trigger ever set, so only the latest is shown.
                if (animator.triggers.Count > 0)
                    line += " trigger " + animator.triggers[animator.triggers.Count - 1];
                foreach (var pair in animator.bools)
                    line += " " + pair.Key + "=" + pair.Value;
            }
            if (renderer != null && renderer.sprite != null)
                line += " sprite " + renderer.sprite.name;
            Console.WriteLine(line);
        }
    }
}
