// Test helper: starts the game on the stand-in engine with the Player's own levels, and drives it as the
// Player's commands do. The engine is static, so tests run one at a time (see AssemblyInfo below).
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class World : IDisposable
{
    public readonly string PrefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");

    public World(int level = 0, bool keepPrefs = false, string prefsFile = null)
    {
        if (prefsFile != null) PrefsFile = prefsFile;
        Host.Reset();
        Host.SetScreen(1280, 800);
        Host.SetPrefsFile(PrefsFile);
        Levels.Register();
        Host.LoadLevelNow(level);
    }

    public void Frames(int n) { for (int i = 0; i < n; i++) Host.Step(); }

    public void Seconds(float s) { Frames((int)Math.Round(s / Time.deltaTime)); }

    public void ClickAt(float x, float y) { Input.HostClick(x, y); Host.Step(); }

    /// <summary>Clicks the middle of the n-th element last drawn with this text.</summary>
    public void Click(string text, int n = 0)
    {
        GuiRecord r = Find(text, n);
        Assert.True(r != null, "nothing drawn as " + text + "\n" + Program.Screen());
        ClickAt(r.Rect.x + r.Rect.width / 2, r.Rect.y + r.Rect.height / 2);
    }

    public GuiRecord Find(string text, int n = 0)
    {
        return Host.LastGui.Where(g => g.Text == text).Skip(n).FirstOrDefault();
    }

    public bool Shows(string text) { return Host.LastGui.Any(g => g.Text == text); }

    public static T Get<T>(string name) where T : Component
    {
        GameObject go = GameObject.Find(name);
        Assert.True(go != null, "no active object " + name);
        return go.GetComponent<T>();
    }

    public void NoExceptions() { Assert.True(Host.Exceptions.Count == 0, string.Join("\n", Host.Exceptions.Select(e => e.ToString()))); }

    public void Dispose()
    {
        Host.Reset();
        if (File.Exists(PrefsFile)) File.Delete(PrefsFile);
    }
}

public static class GuiExtensions
{
    /// <summary>The buttons a behaviour of type T drew last frame, in call order.</summary>
    public static System.Collections.Generic.List<GuiRecord> ButtonsOf<T>(this World w, string text = null)
    {
        return Host.LastGui.Where(g => g.Kind == "button" && g.Owner is T && (text == null || g.Text == text)).ToList();
    }

    public static void ClickRecord(this World w, GuiRecord r)
    {
        w.ClickAt(r.Rect.x + r.Rect.width / 2, r.Rect.y + r.Rect.height / 2);
    }

    public static GuiRecord Drawn<T>(this World w, string text)
    {
        return Host.LastGui.FirstOrDefault(g => g.Owner is T && g.Text == text);
    }
}
