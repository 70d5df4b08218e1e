/*
 * Drives the game through Program.Run as a player would, typing presses, releases, keys, waits and
 * sent calls, then checks the resulting scene, objects, colours, prefs and printed text. The
 * constructor boots a fresh run before each test, Run insists that every command is accepted, and
 * Printed captures what the commands write to the console. Level queues a scene by name and runs
 * the one frame at whose end it loads, so that scene's Start and Update calls come only with the
 * next command.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static, so every test lives in this one class and none runs beside another.
public class GameTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so this runs first every time: Boot clears
    /// objects, prefs, timeScale, volume and quit, but GAMEStates.ispauseActive is static and
    /// outside Boot's reach, so it is reset here.
    /// </summary>
    public GameTests()
    {
        GAMEStates.ispauseActive = false;
        Program.Boot();
    }

    static void Run(params string[] commands)
    {
        foreach (string c in commands)
            Assert.True(Program.Run(c), c);
    }

    // What the game and the stand-ins print while the commands run.
    static string Printed(params string[] commands)
    {
        TextWriter screen = Console.Out;
        var printed = new StringWriter();
        Console.SetOut(printed);
        try
        {
            Run(commands);
        }
        finally
        {
            // Restored in finally, so a failing command doesn't leave later output going into the
            // capture.
            Console.SetOut(screen);
        }
        return printed.ToString();
    }

    static void Level(string name)
    {
        // LoadLevel only queues the scene; it loads at the end of the frame that "wait 0.1" runs.
        Application.LoadLevel(name);
        Run("wait 0.1");
    }

    static GameObject Find(string name) => GameObject.Find(name);
    static Color ColorOf(string name) => Find(name).GetComponent<SpriteRenderer>().color;
    static string Timer() => Find("timer").GetComponent<TextMesh>().text;

    [Fact]
    public void ReleaseOnPlayOpensLevelSelect()
    {
        // Play sits at (0, 2), and only the release acts.
        Run("down 0 2", "up 0 2");
        Assert.Equal("LevelsScene", Application.loadedLevelName);
    }

    [Fact]
    public void LevelSelectOpensOnlyLevelOneWithoutProgress()
    {
        Run("up 0 2", "wait 0.1");
        Assert.True(Find("1").GetComponent<BoxCollider>().enabled);
        Assert.Equal(Color.white, ColorOf("1"));
        Assert.False(Find("2").GetComponent<BoxCollider>().enabled);
        // Level one's button is at x -5.
        Run("up -5 0");
        Assert.Equal("Level1", Application.loadedLevelName);
    }

    [Fact]
    public void NextOpensTheNextLevelByBuildOrder()
    {
        Level("Level1");
        // Next is the first button of the complete panel, at (-3, -2).
        Run("send game isfinish", "down -3 -2");
        Assert.Equal("Level2", Application.loadedLevelName);
    }

    [Fact]
    public void PauseFreezesAndFinishStoresTheLevelsNumber()
    {
        Level("Level3");
        // (6, 4) is the pause button.
        Run("down 6 4", "wait 0.1");
        Assert.Equal((0f, 0f), (Time.timeScale, AudioListener.volume));
        Assert.NotNull(Find("pause panel"));
        Assert.Null(Find("pause"));
        Run("send game isfinish");
        Assert.Equal(3, PlayerPrefs.GetInt("opl"));
        Assert.NotNull(Find("complete panel"));
    }

    [Fact]
    public void TimerCountsDownAsMinutesAndSecondsThenFails()
    {
        Level("Level1");
        Run("wait 0.1");
        // 119.5 less one 0.1 s frame is 119.4, or 119 whole seconds, shown as 01:59.
        Find("game").GetComponent<time>().timever = 119.5f;
        Run("wait 0.1");
        Assert.Equal("01:59", Timer());
        Find("game").GetComponent<time>().timever = 0.5f;
        // Three frames leave 0.2 seconds, not yet failed; three more pass zero, and the failed
        // panel shows.
        Run("wait 0.3");
        Assert.Null(Find("failed panel"));
        Run("wait 0.3");
        Assert.NotNull(Find("failed panel"));
    }

    [Fact]
    public void RunnerMovesSixUnitsASecondAndTheOthersTwo()
    {
        Level("Level1");
        // The first frame runs Start, and the second moves each character once; 0.6 units in 0.1 s
        // is six units a second.
        Run("wait 0.1");
        string[] names = { "runner", "walker", "roamer" };
        Vector3[] before = names.Select(n => Find(n).transform.position).ToArray();
        Run("wait 0.1");
        // They move along a quarter turn, so the distance is the change in x plus that in z.
        var moved = names.Select((n, i) => Math.Round(Math.Abs(Find(n).transform.position.x - before[i].x) + Math.Abs(Find(n).transform.position.z - before[i].z), 3));
        Assert.Equal(new[] { 0.6, 0.2, 0.2 }, moved);
    }

    [Fact]
    public void MusicLivesOnOnceAndFollowsTheScenesCamera()
    {
        Run("wait 0.1");
        GameObject music = Find("music");
        Assert.Equal(Find("Main Camera").transform.position, music.transform.position);
        Level("Level1");
        Run("wait 0.1");
        // The level camera stands at (100, 30, 100), and the music has followed it there.
        Assert.Equal(Find("Level Camera").transform.position, music.transform.position);
        // Pause, then press the pause panel's menu button at (-1, 2); Single shows that no second
        // music object arrived with the return to the menu.
        Run("down 6 4", "down -1 2", "wait 0.1");
        Assert.Equal("ManuScene", Application.loadedLevelName);
        Assert.Same(music, Engine.objects.Single(o => o.name == "music"));
    }

    [Fact]
    public void MenuButtonsGreyOnPressAndActOnRelease()
    {
        Run("down 0 0");
        // Pressing only greys the button; the release acts and restores white.
        Assert.Equal(Color.gray, ColorOf("more"));
        Assert.Contains("showing more apps", Printed("up 0 0"));
        Assert.Equal(Color.white, ColorOf("more"));
        Assert.Contains("OpenURL: market://", Printed("up 0 -2"));
        Run("key Escape");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void LevelSelectKeepsLockedLevelsShutAndGoesBack()
    {
        PlayerPrefs.SetInt("opl", 2);
        Run("up 0 2", "wait 0.1");
        // Progress 2 opens levels up to 3.
        Assert.True(Find("3").GetComponent<BoxCollider>().enabled);
        Assert.False(Find("4").GetComponent<BoxCollider>().enabled);
        // x 0 lies in the gap between the boxes at -1 and 1, so the release hits nothing and the
        // scene stays.
        Run("up 0 0");
        Assert.Equal("LevelsScene", Application.loadedLevelName);
        // Back is at (0, -3).
        Run("up 0 -3");
        Assert.Equal("ManuScene", Application.loadedLevelName);
        // Escape in the level select returns to the menu.
        Run("up 0 2", "key Escape");
        Assert.Equal("ManuScene", Application.loadedLevelName);
    }

    [Fact]
    public void InLevelButtonsResumeReplyRateAndLeave()
    {
        Level("Level1");
        Assert.Contains("AdController", Printed("down 6 4"));
        // (-3, 2) is resume on the pause panel.
        Run("down -3 2", "wait 0.1");
        Assert.Equal(1f, Time.timeScale);
        Assert.Null(Find("pause panel"));
        GameObject game = Find("game");
        // (-1, -2) is reply, which reloads Level1 with a new game object and time running again.
        Run("send game isfinish", "down -1 -2", "wait 0.1");
        Assert.Equal(("Level1", 1f), (Application.loadedLevelName, Time.timeScale));
        Assert.NotSame(game, Find("game"));
        Run("send game isfinish");
        // On the complete panel, (3, -2) is rate-us and (1, -2) is menu.
        Assert.Contains("OpenURL: market://", Printed("down 3 -2"));
        Assert.Contains("AdController", Printed("down 1 -2"));
        Assert.Equal("ManuScene", Application.loadedLevelName);
        Assert.False(GAMEStates.ispauseActive);
        Level("Level6");
        // The build order holds no seventh level, so next from Level6 leaves the scene where it
        // is.
        Run("send game isfinish", "down -3 -2");
        Assert.Equal("Level6", Application.loadedLevelName);
    }

    [Fact]
    public void FinishingNeverLowersProgressAndLevelSixStoresNothing()
    {
        Level("Level6");
        Run("send game isfinish");
        Assert.Equal(0, PlayerPrefs.GetInt("opl"));
        Level("Level3");
        Run("send game isfinish");
        Level("Level2");
        Run("send game isfinish");
        // Finishing level six stored nothing, and level two after level three keeps progress at 3.
        Assert.Equal(3, PlayerPrefs.GetInt("opl"));
        Level("Level5");
        Run("send game isfinish");
        Level("LevelsScene");
        Run("wait 0.1");
        // Level five's finish opens level six.
        Assert.True(Find("6").GetComponent<BoxCollider>().enabled);
    }

    [Fact]
    public void TimerTurnsWhiteUnderTenSecondsAndStopsWhilePaused()
    {
        Level("Level1");
        // 190 frames leave about 11 of the 30 seconds, so the colour isn't white yet; two more
        // seconds drop below ten.
        Run("wait 19");
        Assert.NotEqual(Color.white, Find("timer").GetComponent<TextMesh>().color);
        Run("wait 2");
        Assert.Equal(Color.white, Find("timer").GetComponent<TextMesh>().color);
        Run("down 6 4", "wait 0.1");
        string shown = Timer();
        // With timeScale 0, deltaTime is 0, so five seconds of frames leave the text unchanged.
        Run("wait 5");
        Assert.Equal(shown, Timer());
    }

    [Fact]
    public void EscapeInALevelPausesAndAgainResumes()
    {
        Level("Level1");
        // The first Escape pauses and shows the panel; the second resumes and hides it.
        Run("key Escape", "wait 0.1");
        Assert.Equal(0f, Time.timeScale);
        Assert.NotNull(Find("pause panel"));
        Run("key Escape", "wait 0.1");
        Assert.Equal(1f, Time.timeScale);
        Assert.Null(Find("pause panel"));
    }

    [Fact]
    public void CharactersStartOnAQuarterTurnAndTurnAwayFromABoxAhead()
    {
        string[] names = { "runner", "walker", "roamer" };
        var starts = new HashSet<(string, double)>();
        var turns = new HashSet<(string, double)>();
        // The turns are random, so enough rounds that each character takes every branch.
        for (int round = 0; round < 60; round++)
        {
            Level("Level1");
            foreach (string n in names)
                Find(n).transform.eulerAngles = new Vector3(0, 30, 0);
            Run("wait 0.1");
            foreach (string n in names)
            {
                starts.Add((n, Math.Round(Find(n).transform.eulerAngles.y)));
                // Eight units short of the north wall at z 120 and facing it at 0°, so the next
                // frame should turn each character to 90 or 270.
                Find(n).transform.position = new Vector3(Find(n).transform.position.x, 0, 112);
                Find(n).transform.eulerAngles = new Vector3(0, 0, 0);
            }
            Run("wait 0.1");
            foreach (string n in names)
                turns.Add((n, Math.Round(Find(n).transform.eulerAngles.y)));
        }
        Assert.True(starts.SetEquals(names.SelectMany(n => new[] { (n, 30.0), (n, 120.0), (n, 210.0), (n, 300.0) })));
        Assert.True(turns.SetEquals(names.SelectMany(n => new[] { (n, 90.0), (n, 270.0) })));
    }
}
