/*
 * Drives the game from text commands. Run splits a line into words and matches the first word
 * together with the word count. It turns the command into pointer, key, button, toggle, text-field
 * or device events, each followed by frames stepped through Frames. Frames stops early once
 * Stopped is set, and Quit sets it after broadcasting the quit message, so after a typed or
 * script-requested quit every later command is ignored. Drag remembers where the pointer ended so
 * that a later release lifts it there. Show prints the scene's visible state by querying the live
 * objects.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Plays the host's part: turns typed commands into input, clicks and frames, and prints what
/// the screen shows. Screen pixels run from (0, 0) at the bottom left to (1080, 1920).
/// </summary>
public class Host
{
    public readonly GameScene Scene;
    public bool Stopped { get; private set; }
    readonly Action<string> print;

    public Host(Action<string> print)
    {
        this.print = print;
        Scene = GameScene.Build();
        // One frame runs here so scripts have had their Start before the first command.
        Frames(1);
    }

    /// <summary>Steps frames; when a script asked to quit, the game hears of it and stops.</summary>
    public void Frames(int count)
    {
        // A quit seen mid-way cuts the remaining frames, so a long wait can end early.
        for (int i = 0; i < count && !Stopped; i++)
        {
            Engine.Step();
            if (Engine.QuitRequested) Quit();
        }
    }

    void Quit()
    {
        // The quit message goes out while the scripts still run, before Stopped blocks further
        // frames.
        Engine.SendQuit();
        Stopped = true;
    }

    /// <summary>The active object of that name, or with activeOnly false any object of the scene.</summary>
    GameObject Find(string name, bool activeOnly)
    {
        Transform[] all = activeOnly ? Object.FindObjectsOfType<Transform>() : Scene.Root.GetComponentsInChildren<Transform>(true);
        // With duplicate names the first object in search order wins; no match gives null.
        return all.Select(t => t.gameObject).FirstOrDefault(g => g.name == name);
    }

    /// <summary>Runs one command line; an unknown command or name says so and changes nothing.</summary>
    public void Run(string line)
    {
        // Runs of spaces count as one separator, so "tap  10 20" still has three words.
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0 || Stopped) return;
        try
        {
            // Each case needs both the word and the exact word count; a known word with the wrong
            // count falls through to the unknown-command message.
            switch (w[0])
            {
                case "swipe" when w.Length == 5:
                    Swipe(F(w[1]), F(w[2]), F(w[3]), F(w[4]));
                    return;
                case "drag" when w.Length == 5:
                    Drag(F(w[1]), F(w[2]), F(w[3]), F(w[4]));
                    return;
                case "release" when w.Length == 1:
                    Release();
                    return;
                case "tap" when w.Length == 3:
                    Input.SetPointer(F(w[1]), F(w[2]), true);
                    Frames(1);
                    Input.SetPointer(F(w[1]), F(w[2]), false);
                    Frames(1);
                    return;
                case "click" when w.Length >= 2:
                    // The name is the whole rest of the line, so it may hold spaces: "click Play
                    // Again" looks up "Play Again". Only active objects are searched.
                    Button button = Find(Rest(line, 1), true)?.GetComponent<Button>();
                    if (button == null || !button.enabled) print("no button named " + Rest(line, 1));
                    else if (!button.interactable) print(Rest(line, 1) + " is not interactable");
                    else
                    {
                        button.onClick.Invoke();
                        Frames(1);
                    }
                    return;
                case "toggle" when w.Length == 3 && (w[2] == "on" || w[2] == "off"):
                    // Unlike click and type, inactive objects are searched too, and the name is a
                    // single word.
                    Toggle toggle = Find(w[1], false)?.GetComponent<Toggle>();
                    if (toggle == null) print("no toggle named " + w[1]);
                    else
                    {
                        toggle.isOn = w[2] == "on";
                        // The change event is raised directly after setting the value, then a
                        // frame lets scripts react.
                        toggle.onValueChanged.Invoke(toggle.isOn);
                        Frames(1);
                    }
                    return;
                case "type" when w.Length >= 2:
                    InputField field = Find(w[1], true)?.GetComponent<InputField>();
                    if (field == null) print("no input field named " + w[1]);
                    else
                    {
                        // "type Name hello world" sets "hello world"; with no text after the name
                        // the field is cleared.
                        field.text = w.Length > 2 ? Rest(line, 2) : "";
                        Frames(1);
                    }
                    return;
                case "key" when w.Length == 2 && Keys.ContainsKey(w[1]):
                    Input.PressKey(Keys[w[1]]);
                    Frames(1);
                    return;
                case "wait" when w.Length == 2:
                    // Seconds become whole frames: "wait 1" gives 1 / 0.02 = 50 frames.
                    Frames((int)Math.Round(F(w[1]) / Engine.FrameTime));
                    return;
                case "focus" when w.Length == 2 && (w[1] == "on" || w[1] == "off"):
                    // Losing focus comes before pausing, and regaining reverses the order.
                    if (w[1] == "off")
                    {
                        Engine.SendFocus(false);
                        Engine.SendPause(true);
                    }
                    else
                    {
                        Engine.SendPause(false);
                        Engine.SendFocus(true);
                    }
                    Frames(1);
                    return;
                case "show" when w.Length == 1:
                    Show();
                    return;
                case "quit" when w.Length == 1:
                    Quit();
                    return;
            }
            print("unknown command: " + line.Trim());
        }
        catch (FormatException)
        {
            print("unknown command: " + line.Trim());
        }
    }

    static readonly System.Collections.Generic.Dictionary<string, KeyCode> Keys = new System.Collections.Generic.Dictionary<string, KeyCode>
    {
        { "escape", KeyCode.Escape }, { "home", KeyCode.Home }, { "menu", KeyCode.Menu }
    };

    /// <summary>
    /// The invariant culture makes '.' the decimal separator on every machine.
    /// </summary>
    static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    /// <summary>
    /// Drops the first words and keeps the rest with its inner spacing: Rest("type Name  hi there",
    /// 2) gives "hi there"; too few words give "".
    /// </summary>
    static string Rest(string line, int words)
    {
        string rest = line.TrimStart();
        for (int i = 0; i < words; i++)
        {
            int space = rest.IndexOf(' ');
            rest = space < 0 ? "" : rest.Substring(space + 1).TrimStart();
        }
        return rest.TrimEnd();
    }

    /// <summary>Press at (x1, y1), drag to (x2, y2) over 0.2 s, release.</summary>
    public void Swipe(float x1, float y1, float x2, float y2)
    {
        // Twelve frames in all: one press, ten moves and one release.
        Drag(x1, y1, x2, y2);
        Release();
    }

    /// <summary>
    /// The last drag end point; a release with no earlier drag lifts at (0, 0).
    /// </summary>
    float pointerX, pointerY;

    /// <summary>Press at (x1, y1) and drag to (x2, y2) over 0.2 s; the finger stays down.</summary>
    void Drag(float x1, float y1, float x2, float y2)
    {
        // The press gets a frame of its own at the start point before any movement.
        Input.SetPointer(x1, y1, true);
        Frames(1);
        // Ten equal steps, one per frame: from y 300 to 1200 the pointer moves 90 pixels each
        // frame.
        for (int i = 1; i <= 10; i++)
        {
            Input.SetPointer(x1 + (x2 - x1) * i / 10f, y1 + (y2 - y1) * i / 10f, true);
            Frames(1);
        }
        pointerX = x2;
        pointerY = y2;
    }

    /// <summary>Lifts the finger where it is.</summary>
    void Release()
    {
        Input.SetPointer(pointerX, pointerY, false);
        Frames(1);
    }

    /// <summary>
    /// The nearest ancestor, not the transform itself, that carries a script, or null when there is
    /// none.
    /// </summary>
    static Transform Owner(Transform t)
    {
        for (Transform p = t.parent; p != null; p = p.parent)
            if (p.GetComponent<MonoBehaviour>() != null) return p;
        return null;
    }

    /// <summary>Every active text, each sword in play with its position and angle, the number of
    /// trajectory dots showing, the camera's background colour and each animator's last trigger.</summary>
    public void Show()
    {
        // The texts of one scripted row or panel share a line.
        foreach (var group in Object.FindObjectsOfType<Text>().Where(t => t.enabled && t.text != "").GroupBy(t => Owner(t.transform)))
        {
            // Texts with no scripted ancestor each get a line of their own.
            if (group.Key == null)
                foreach (Text text in group) print("  " + text.name + ": " + text.text.Replace("\n", " "));
            else
                print("  " + group.Key.name + ": " + string.Join(", ", group.Select(t => t.name + "=" + t.text.Replace("\n", " "))));
        }
        // An object with both a Player and an AutoFlipScript is listed under neither heading.
        foreach (Player p in Object.FindObjectsOfType<Player>().Where(p => p.GetComponent<AutoFlipScript>() == null))
            print("  sword " + p.name + " " + p.transform.position + " angle " + p.transform.eulerAngles.z.ToString("0", CultureInfo.InvariantCulture));
        foreach (AutoFlipScript a in Object.FindObjectsOfType<AutoFlipScript>().Where(a => a.GetComponent<Player>() == null))
            print("  auto-flip " + a.name + " " + a.transform.position + " angle " + a.transform.eulerAngles.z.ToString("0", CultureInfo.InvariantCulture));
        // Counts every active transform whose name starts with TrajectoryDot.
        print("  trajectory dots " + Object.FindObjectsOfType<Transform>().Count(t => t.name.StartsWith("TrajectoryDot")));
        print("  camera background " + Camera.main.backgroundColor);
        // Animators never triggered are skipped; only the latest trigger is printed.
        foreach (Animator animator in Object.FindObjectsOfType<Animator>().Where(a => a.Triggers.Count > 0))
            print("  " + animator.name + ": " + animator.Triggers[animator.Triggers.Count - 1]);
    }
}
