// The Player's placeholder sizes at 1280x800: the buttons of every menu, dialog and the tutorial lie on the
// screen and do not overlap one another.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class LayoutTests
{
    /// <summary>
    /// Problems are gathered across every screen state instead of failing at the first, so one run
    /// reports every off-screen or overlapping button together. The list is cleared when the fact
    /// starts and asserted empty at the end.
    /// </summary>
    static readonly List<string> faults = new List<string>();

    /// <summary>
    /// Only buttons drawn in the last GUI pass with non-zero alpha are checked, so fully faded
    /// buttons are ignored.
    /// </summary>
    static void Fits(string state)
    {
        var screen = new Rect(0, 0, Screen.width, Screen.height);
        var buttons = Host.LastGui.Where(g => g.Kind == "button" && g.Alpha > 0).ToList();
        // A state with no visible buttons fails at once instead of adding a fault to the list.
        Assert.True(buttons.Count > 0, state + ": no buttons");
        for (int i = 0; i < buttons.Count; i++)
        {
            Rect b = buttons[i].Rect;
            // A button may touch the border: one ending exactly at Screen.width still counts as on
            // the screen.
            if (b.xMin < 0 || b.yMin < 0 || b.xMax > screen.xMax || b.yMax > screen.yMax)
                faults.Add(state + ": off the screen " + buttons[i]);
            for (int j = i + 1; j < buttons.Count; j++)
            {
                Rect o = buttons[j].Rect;
                // Overlap is tested only between buttons of the same owner and with strict
                // comparisons. Two buttons sharing an edge, one ending at x = 100 and the next
                // starting at 100, do not overlap.
                if (buttons[j].Owner == buttons[i].Owner && b.xMin < o.xMax && o.xMin < b.xMax && b.yMin < o.yMax && o.yMin < b.yMax)
                    faults.Add(state + ": " + buttons[i] + " overlaps " + buttons[j]);
            }
        }
    }

    [Fact]
    public void EveryMenuAndDialogButtonLiesOnTheScreen()
    {
        faults.Clear();
        using (var w = new World())
        {
            // The three-second waits let each menu finish fading in before it is checked.
            w.Seconds(3);
            Fits("main menu");
            w.Click("[btnSettingsTexture]");
            w.Seconds(3);
            Fits("settings");
            w.ClickRecord(w.ButtonsOf<SettingsMenu>("[btnBackSmallTexture]").Single());
            w.Seconds(3);
            w.ClickRecord(w.ButtonsOf<MainMenu>("[btnCustomizeTexture]").Single());
            w.Seconds(3);
            Fits("customize");
            w.ClickRecord(w.ButtonsOf<CustomizeFlightMenu>("[btnAircraftSelectTexture]").Single());
            w.Seconds(3);
            // Four aircraft pages are checked, with a right-arrow click between each pair.
            for (int i = 0; i < 4; i++)
            {
                Fits("aircraft " + i);
                if (i < 3) { w.ClickRecord(w.ButtonsOf<MenuSelectAircraft>("[btnArrowRightTexture]").Single()); w.Seconds(1); }
            }
            w.ClickRecord(w.ButtonsOf<MenuSelectAircraft>("[btnBackSmallTexture]").Single());
            w.Seconds(3);
            w.ClickRecord(w.ButtonsOf<CustomizeFlightMenu>("[btnScenerySelectTexture]").Single());
            w.Seconds(3);
            Fits("scenery");
        }
        using (var w = Flight.Start(firstRun: true))
        {
            w.Frames(3);
            Fits("first run");
            w.ClickRecord(w.ButtonsOf<GameManager>()[1]);
            w.Frames(1);
            Fits("mission or free flight");
            w.ClickRecord(w.ButtonsOf<GameManager>()[0]);
            w.Frames(1);
            Fits("mission");
            w.Click("OK");
            w.Frames(2);
            Fits("HUD");
            w.ClickRecord(w.ButtonsOf<GameMenuLeft>("[pauseIcon]").Single());
            w.Frames(1);
            Fits("pause");
            w.Click("Settings");
            w.Frames(2);
            var buttons = w.ButtonsOf<GameSettingsMenu>("[blankTexture]");
            w.ClickRecord(buttons[3]);
            w.Frames(1);
            Fits("in-flight settings");
            w.ClickRecord(buttons[5]);
            w.ClickRecord(buttons[10]);
            w.Frames(1);
            Fits("calibration");
            w.Click("OK");
            w.Frames(1);
            w.Click("Tutorial");
            w.Frames(2);
            // Steps 0 to 16 are all checked, with a Next click after every step except the last.
            for (int step = 0; step <= 16; step++)
            {
                Fits("tutorial " + step);
                if (step < 16) { w.ClickRecord(w.ButtonsOf<Tutorial>("[textureNext]").Single()); w.Seconds(1.6f); }
            }
        }
        using (var w = Flight.Fly())
        {
            Flight.Aircraft().transform.rotation = Quaternion.Euler(0, 0, 20);
            w.Frames(2);
            Fits("crash");
        }
        // The message lists every fault collected, one per line.
        Assert.True(faults.Count == 0, string.Join("\n", faults));
    }
}
