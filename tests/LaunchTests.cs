/*
 * Checks the launch sequence through the scene starter. It checks when the Game object appears,
 * the starting rifle, the tutorial, the banner ad, the transition, and the launch counter that
 * Config keeps in prefs. A second launch on the same prefs skips the tutorial and keeps the chosen
 * rifle. A tall screen shrinks the world, and the static screen size and scale are put back at the
 * end.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using Tan.Application;
using UnityEngine;
using Xunit;

public class LaunchTests : GameTest
{
    [Fact]
    public void FirstLaunchGivesRifleAndTutorialThenTapToShoot()
    {
        Scenes.Start();
        Wait(1.4f);
        Assert.Null(Object.FindObjectOfType<Game>());
        Wait(0.2f);
        // The Game object exists only between 1.4 and 1.6 seconds after Scenes.Start.
        Assert.NotNull(Object.FindObjectOfType<Game>());
        Assert.True(GameObject.Find("SoundPlayer") != null);
        Assert.True(GameObject.Find("LazySceneStarter") == null);
        Assert.Equal(Game.Status.GameStart, Find<Game>().GameStatus.Value);
        Assert.True(GameObject.Find("Transition") != null);
        Assert.True(Find<RifleSaver>().IsOwn(RifleID.standard1));
        Assert.True(GameObject.Find("TutorialContent") != null);
        Assert.True(GameObject.Find("TapToShoot") == null);
        Click("HideTutorial");
        Wait(0.2f);
        Assert.True(GameObject.Find("TapToShoot") != null);
        Assert.Contains("ads: banner shown", Output);
        Wait(0.6f);
        Assert.True(GameObject.Find("Transition") == null);
        Assert.Equal(1, Config.Instance.launchCount);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void LaterLaunchShowsTapToShootAtOnceAndKeepsTheRifle()
    {
        Launch();
        Click("HideTutorial");
        ObscuredPrefs.SetInt("currentRifle", (int)RifleID.cat);
        // Reset keeps the prefs file, so the next Scenes.Start sees the hidden tutorial, the saved
        // rifle and a launch count of one.
        EngineHost.Reset();
        Scenes.Start();
        Wait(1.6f);
        Assert.True(GameObject.Find("TutorialContent") == null);
        Assert.True(GameObject.Find("TapToShoot") != null);
        Assert.Equal(RifleID.cat, Find<RifleSaver>().SavedCurrentRifle);
        Assert.Equal(2, Config.Instance.launchCount);
        Wait(2);
        // This run has waited 1.6 + 2 = 3.6 seconds, which lies inside the expected range.
        Assert.InRange(Config.Instance.PlayTime, 3, 4);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void ConfigReadBeforeItsAwakeCountsTheLaunchOnce()
    {
        var go = new GameObject("Config");
        go.SetActive(false);
        // A Config added to an inactive object is not yet woken, so nothing is counted until the
        // object turns on; then the launch is counted once and saved as launchCounter.
        var config = go.AddComponent<Config>();
        Assert.Equal(0, config.launchCount);
        go.SetActive(true);
        Assert.Equal(1, config.launchCount);
        Assert.Equal(1, ObscuredPrefs.GetInt("launchCounter"));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void NarrowScreenShrinksTheWorld()
    {
        try
        {
            // A taller screen than the 1080 by 1920 restored below makes the world scale 0.9 in x
            // and y.
            Screen.width = 1125;
            Screen.height = 2436;
            Launch();
            Assert.Equal(new Vector3(0.9f, 0.9f, 1), GameObject.Find("World").transform.localScale);
            Assert.Equal(0.9f, InGameScaler.scale);
            Assert.Empty(EngineHost.Errors);
        }
        finally
        {
            // These values are static, so they must be reset here or later tests in the same
            // process would launch with this screen and scale.
            Screen.width = 1080;
            Screen.height = 1920;
            InGameScaler.scale = 1;
        }
    }
}
