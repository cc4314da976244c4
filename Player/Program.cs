// The Player: the host program that starts the game on the stand-in engine. It builds the levels (Levels.cs),
// then reads commands (one a line) from a script file or standard input and drives frames with that input.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class Program
{
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    public static int Main(string[] args)
    {
        int level = 0, width = 1280, height = 800;
        string prefs = "playerprefs.txt", script = null;
        // Each option takes the argument after it as its value. Any other argument is taken as the
        // script path, with the last one winning; with none, commands come from standard input.
        for (int i = 0; i < args.Length; i++)
        {
            switch (args[i])
            {
                case "--level": level = int.Parse(args[++i]); break;
                case "--width": width = int.Parse(args[++i]); break;
                case "--height": height = int.Parse(args[++i]); break;
                case "--prefs": prefs = args[++i]; break;
                default: script = args[i]; break;
            }
        }
        // The host is reset and its log and level-loaded events are hooked before the screen and
        // prefs file are set and the levels registered. All of this precedes the first load, so
        // the starting level loads with the chosen size and prefs file already in place.
        Host.Reset();
        Host.Log += Console.WriteLine;
        Host.LevelLoaded += n => Console.WriteLine("level " + n);
        Host.SetScreen(width, height);
        Host.SetPrefsFile(prefs);
        Levels.Register();
        Host.LoadLevelNow(level);
        TextReader input = script != null ? new StreamReader(script) : Console.In;
        string line;
        while ((line = input.ReadLine()) != null)
        {
            // Everything from a '#' on is dropped. A line such as "click 640 400 # centre" becomes
            // the words click, 640 and 400, and lines left empty are skipped.
            int hash = line.IndexOf('#');
            if (hash >= 0) line = line.Substring(0, hash);
            string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) continue;
            if (w[0] == "quit") break;
            // A missing word, an unparsable number or an unknown key or touch-phase name throws
            // one of these exceptions. The line is then reported and skipped instead of ending the
            // run.
            try { Run(w); }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
            {
                Console.WriteLine("bad command: " + line.Trim());
            }
        }
        return 0;
    }

    /// <summary>
    /// Numbers are parsed with the invariant culture, so 0.5 reads the same whatever the machine's
    /// locale.
    /// </summary>
    static float F(string s) { return float.Parse(s, Inv); }

    static void Run(string[] w)
    {
        switch (w[0])
        {
            case "frames": Frames(int.Parse(w[1])); break;
            // Seconds become a frame count at the current frame length, rounded: 2 seconds at a
            // deltaTime of 1/60 give 120 frames.
            case "seconds": Frames((int)Math.Round(F(w[1]) / Time.deltaTime)); break;
            case "click": Input.HostClick(F(w[1]), F(w[2])); break;
            case "drag": Drag(F(w[1]), F(w[2]), F(w[3]), F(w[4])); break;
            case "touch":
                // The words are touch, finger id, x, y and phase, and the phase name is matched
                // ignoring case.
                var phase = (TouchPhase)Enum.Parse(typeof(TouchPhase), w[4], true);
                Input.HostTouch(int.Parse(w[1]), F(w[2]), F(w[3]), phase);
                break;
            // Anything but "down" as the third word releases the key.
            case "key": Input.HostSetKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true), w[2] == "down"); break;
            case "tilt": Input.HostTilt(new Vector3(F(w[1]), F(w[2]), F(w[3]))); break;
            case "screen": Console.Write(Screen()); break;
            case "show": Console.Write(Show(w[1])); break;
            default: Console.WriteLine("unknown command: " + w[0]); break;
        }
    }

    static void Frames(int n) { for (int i = 0; i < n; i++) Host.Step(); }

    /// <summary>The mouse held from one GUI point to the other over five frames, then released.</summary>
    public static void Drag(float x1, float y1, float x2, float y2)
    {
        const int steps = 5;
        // The button is held at six positions, i = 0 to 5, each with its own frame, and then a
        // release frame follows, so a drag takes seven frames. For example, drag 0 0 100 0 holds
        // at x 0, 20, 40, 60, 80 and 100.
        for (int i = 0; i <= steps; i++)
        {
            Input.HostMouse(x1 + (x2 - x1) * i / steps, y1 + (y2 - y1) * i / steps, true);
            Host.Step();
        }
        Input.HostMouse(x2, y2, false);
        Host.Step();
    }

    /// <summary>The level, then every GUI element of the last frame, back to front.</summary>
    public static string Screen()
    {
        var sb = new StringBuilder();
        sb.AppendLine("level " + Application.loadedLevel);
        // OnGUI ran front to back (ascending depth); within one behaviour later calls lie on top
        var gui = Host.LastGui;
        int end = gui.Count;
        // Runs of consecutive entries with the same Owner are printed last run first, each run
        // kept in its own order. Entries A1, A2, B1 print as B1, A1, A2.
        while (end > 0)
        {
            int start = end - 1;
            while (start > 0 && gui[start - 1].Owner == gui[end - 1].Owner) start--;
            for (int i = start; i < end; i++) sb.AppendLine("  " + gui[i]);
            end = start;
        }
        return sb.ToString();
    }

    /// <summary>An active object's state and the public plain fields of each of its components.</summary>
    public static string Show(string name)
    {
        GameObject go = GameObject.Find(name);
        if (go == null) return "no active object " + name + "\n";
        var sb = new StringBuilder();
        sb.AppendLine(go.name + " active=" + go.activeInHierarchy + " position=" + go.transform.position + " eulerAngles=" + go.transform.eulerAngles);
        // Children are searched including inactive ones, but the check below keeps only the
        // object's own components. The Transform is left out because its position and angles head
        // the output.
        foreach (Component c in go.GetComponentsInChildren(typeof(Component), true))
        {
            if (c.gameObject != go || c is Transform) continue;
            sb.Append("  " + c.GetType().Name + ":");
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                Type t = f.FieldType;
                // Only primitives, strings and Vector2 or Vector3 values are printed, in the
                // invariant culture; a null string prints as an empty value.
                if (t.IsPrimitive || t == typeof(string) || t == typeof(Vector2) || t == typeof(Vector3))
                    sb.Append(" " + f.Name + "=" + Convert.ToString(f.GetValue(c), Inv));
            }
            sb.AppendLine();
        }
        return sb.ToString();
    }
}
