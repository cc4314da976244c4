// High scores and best times kept through PlayerPrefsX and loaded again by Settings.Start.
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Checks that arrays saved by the game manager through PlayerPrefsX come back in Settings after a
/// fresh start, and that a stored array of the wrong length or element type loads as four zeros.
/// </summary>
public class SavedScoresTests
{
    [Fact]
    public void ScoresSavedByTheGameManagerComeBackOnTheNextStart()
    {
        string kept;
        using (var w = Flight.Start())
        {
            GameManager gm = Flight.Manager();
            gm.tempSettings.highScores[2] = 4321;
            gm.tempSettings.bestTimes[2] = 77.5f;
            gm.savePlayerPrefs();
            kept = w.PrefsFile + ".kept";
            // The prefs file is copied because disposing the World deletes it.
            File.Copy(w.PrefsFile, kept);
        }
        using (var w = new World(prefsFile: kept))
        {
            // One frame runs Settings' start-up load from the copied file.
            w.Frames(1);
            var s = World.Get<Settings>("GameSettings");
            Assert.Equal(new[] { 0, 0, 4321, 0 }, s.highScores);
            Assert.Equal(new[] { 0, 0, 77.5f, 0 }, s.bestTimes);
        }
    }

    [Fact]
    public void AnArrayOfTheWrongLengthOrTypeLoadsAsZeros()
    {
        using (var w = new World())
        {
            // Three entries where four are needed, then an int array under the float key
            // bestTimes.
            PlayerPrefsX.SetIntArray("highScores", new[] { 1, 2, 3 });
            PlayerPrefsX.SetIntArray("bestTimes", new[] { 1, 2, 3, 4 });
            w.Frames(1);
            var s = World.Get<Settings>("GameSettings");
            Assert.Equal(new int[4], s.highScores);
            Assert.Equal(new float[4], s.bestTimes);
        }
    }
}
