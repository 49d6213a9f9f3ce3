using System;
using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty engine and cleared PlayerPrefs, with the console captured.</summary>
public abstract class GameTest : IDisposable
{
    readonly string prefs = Path.Combine(Path.GetTempPath(), "tests-" + Guid.NewGuid() + ".prefs");
    readonly TextWriter console = Console.Out;
    readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        EngineHost.Reset();
        PlayerPrefs.FilePath = prefs;
        PlayerPrefs.DeleteAll();
        UnityEngine.Random.InitState(1);
        Console.SetOut(output);
    }

    public void Dispose()
    {
        EngineHost.Reset();
        Console.SetOut(console);
        File.Delete(prefs);
    }

    /// <summary>What the game logged so far.</summary>
    protected string Output => output.ToString();

    protected static void Wait(float seconds) => EngineHost.Run(seconds);

    protected static void Click(string name) => Assert.True(EngineHost.Click(name), "no active button " + name);

    protected static string TextOf(string name) => GameObject.Find(name).GetComponent<Text>().text;

    protected static bool Active(string name) => GameObject.Find(name) != null;

    /// <summary>Saved progress for a launch at that stage, unlocked up to it.</summary>
    protected static void StartAt(int stage)
    {
        ObscuredPrefs.SetInt("currentStage", stage);
        ObscuredPrefs.SetInt("challengeStage", stage);
    }

    protected static T Find<T>() where T : UnityEngine.Object => Resources.FindObjectsOfTypeAll<T>()[0];

    /// <summary>Launches and waits until the game scene runs.</summary>
    protected static void Launch()
    {
        Scenes.Start();
        Wait(2);
    }

    /// <summary>From the lobby into the current stage, aiming.</summary>
    protected static void Play()
    {
        if (EngineHost.Click("HideTutorial")) Wait(0.2f);
        Click("TapToShoot");
    }

    /// <summary>Stops both lines at their centres (the stage's aim) and waits until the shot has landed.</summary>
    protected static void ShootAtCentre()
    {
        Wait(1.5f);
        EngineHost.Tap();
        Wait(1);
        EngineHost.Tap();
        Wait(1.2f);
    }
}
