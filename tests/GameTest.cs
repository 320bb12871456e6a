/*
 * Base for the game tests: each instance points PlayerPrefs at its own new temporary folder, then
 * restarts the game to the Menu scene through Host. Restart clears Host and the game's static
 * fields, registers scenes only once per process, loads Menu and runs 10 frames. The helpers drive
 * input through Host and read results from scene objects found by name or tag. Dispose deletes the
 * settings folder and fails the test if any Host.Log line starts with "Exception". Parallel runs
 * are turned off because these tests share static state.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game afresh, as the example does, with its own saved settings.
public abstract class GameTest : IDisposable
{
    /// <summary>
    /// Static, so Scenes.Register runs once per process even though Restart can run many times.
    /// </summary>
    static bool registered;
    /// <summary>
    /// The Guid makes the folder unique, so no test reads settings saved by another.
    /// </summary>
    readonly string prefsFolder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        PlayerPrefs.Folder = prefsFolder;
        Restart();
    }

    // A new start of the program: the engine's objects gone, settings read again from their file.
    protected void Restart()
    {
        Host.Reset();
        // Plain static fields keep their values between tests in one process, so the points and
        // the pause flag are reset here.
        Variables.points = 0;
        HornAlert.gamePaused = false;
        if (!registered) { Scenes.Register(); registered = true; }
        Host.LoadScene("Menu");
        Host.Frames(10);
    }

    // Starts a level from the menus, as a player does, and waits out the loading image.
    protected void StartLevel(int level, int openLevels = 24)
    {
        // The open-level count must be saved before the menus read it; StartLevel(0, 1) leaves
        // only the first level open.
        UserPrefs.unlockLevelsArrays[0] = openLevels;
        UserPrefs.Save();
        Click("btn_PlayMM");
        Click("btn_Play");
        // Button names count from 1, so level 0 clicks "btn_Level1". The 300 frames wait out the
        // loading image.
        Click("btn_Level" + (level + 1), 300);
    }

    protected static Animator Monster { get { return Tagged("Player").GetComponent<Animator>(); } }
    protected static SoundManager Sound { get { return SingeltonBase<SoundManager>.Instance; } }
    protected static string Prey { get { return Get<UnityEngine.UI.Text>("PreyCount").text; } }
    protected static float PlayerHealth { get { return Find("bar_PlayerHealthFill").GetComponent<UnityEngine.UI.Image>().fillAmount; } }
    protected static UnityStandardAssets.Utility.SmoothFollowNew Follow { get { return Get<UnityStandardAssets.Utility.SmoothFollowNew>("Main Camera"); } }

    public void Dispose()
    {
        if (Directory.Exists(prefsFolder)) Directory.Delete(prefsFolder, true);
        Assert.DoesNotContain(Host.Log, l => l.StartsWith("Exception"));
    }

    protected static void Frames(int n) { Host.Frames(n); }
    /// <summary>
    /// A failed click fails the test at once rather than letting later checks fail for an unclear
    /// reason.
    /// </summary>
    protected static void Click(string name, int frames = 60) { Assert.True(Host.Click(name), "click " + name); Host.Frames(frames); }
    protected static void Escape(int frames = 60) { Host.PressKey(KeyCode.Escape); Host.Frames(frames); }
    protected static void Stick(float x, float y) { UnityEngine.Object.FindObjectOfType<EasyMobileJoystick>().position = new Vector2(x, y); Host.Frames(1); }
    protected static GameObject Find(string name) { return GameObject.Find(name); }
    protected static GameObject Tagged(string tag) { return GameObject.FindWithTag(tag); }
    protected static GameManager.GameState State { get { return SingeltonBase<GameManager>.Instance.GetCurrentGameState(); } }
    protected static T Get<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }
}
