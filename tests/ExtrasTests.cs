/*
 * Checks the side features around a stage: the rate dialog and how it pauses time, interstitial
 * ads and their show pattern, the coming-soon toast after the last stage, the achievements button
 * and the lobby exposer. It also checks, on bare objects without a launch, the helper components
 * that forward enable, disable and animation events. The last test checks the analytics line and
 * the saved play time written on quit.
 */
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using Tan.Animation;
using Tan.Third;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

public class ExtrasTests : GameTest
{
    /// <summary>
    /// Counts whole log lines equal to the given text, trimming a trailing carriage return, so a
    /// test can tell how often an ad was shown and not just whether it was.
    /// </summary>
    int Lines(string line) => Output.Split('\n').Count(l => l.TrimEnd('\r') == line);

    [Fact]
    public void RateUsPausesTimeAndRateOpensStoreUrl()
    {
        Launch();
        Click("HideTutorial");
        Click("RateUsButton");
        Assert.Equal(0, Time.timeScale);
        Wait(0.5f);
        Assert.NotNull(GameObject.Find("RateDialog"));
        Click("RateButton");
        Assert.Contains("open url: market://details?id=패키지", Output);
        Wait(0.3f);
        Assert.Null(GameObject.Find("RateDialog"));
        Assert.Equal(1, Time.timeScale);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void InterstitialShowsByItsPatternOrEveryTimeWithoutOne()
    {
        Launch();
        Play();
        for (int stage = 1; stage <= 2; stage++)
        {
            ShootAtCentre();
            Wait(1.5f);
            Click("Next");
            // After each of the first two cleared stages the count is still one, so the pattern
            // shows the ad after only one of them.
            Assert.Equal(1, Lines("ads: interstitial shown"));
        }
        Assert.Equal(1, Lines("analytics: ads_interstitial_next"));
        var shower = Find<InterstitialShower>();
        // With an empty pattern, Show(2) still shows an ad, and the count rises to two.
        shower.show = new bool[0];
        shower.Show(2);
        Assert.Equal(2, Lines("ads: interstitial shown"));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void ComingSoonShowsToast()
    {
        // Starts at the stage numbered by the length of Scenes.TargetKinds; clearing it brings no
        // Next button, only ComingSoon.
        StartAt(Scenes.TargetKinds.Length);
        Launch();
        Play();
        ShootAtCentre();
        Wait(1.5f);
        Assert.Null(GameObject.Find("Next"));
        Click("ComingSoon");
        var toast = GameObject.Find("ToastMessage(Clone)");
        Assert.Equal(new Vector3(0, 439), toast.transform.position);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void AchievementButtonShowsAchievements()
    {
        Launch();
        Click("PauseButton");
        Click("Achievements");
        Assert.Contains("achievement: show", Output);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void LobbyExposerHidesLobbyOnPlayAndShowsItAgain()
    {
        Launch();
        Assert.NotNull(GameObject.Find("Lobby"));
        Play();
        Assert.Null(GameObject.Find("Lobby"));
        // The lobby is now inactive, so GameObject.Find cannot reach it; FindObjectsOfTypeAll also
        // returns the exposer on the inactive object.
        Resources.FindObjectsOfTypeAll<GameObjectExposer>().Single(exposer => exposer.name == "Lobby").SetActiveTrue();
        Assert.NotNull(GameObject.Find("Lobby"));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void StatusForwardTellsEnableAndDisable()
    {
        var forward = new GameObject("Status").AddComponent<StatusForward>();
        string heard = "";
        forward.onStatusEnable = () => heard += "on ";
        forward.onStatusDisable = () => heard += "off ";
        forward.gameObject.SetActive(false);
        forward.gameObject.SetActive(true);
        // Deactivating and reactivating the object calls the disable callback first and then the
        // enable callback.
        Assert.Equal("off on ", heard);
    }

    [Fact]
    public void AnimationEventForwarderCallsItsCallback()
    {
        var forwarder = new GameObject("Animated").AddComponent<AnimationEventForwarder>();
        int calls = 0;
        forwarder.callback = new UnityEvent();
        forwarder.callback.AddListener(() => calls++);
        forwarder.OnTrigger();
        Assert.Equal(1, calls);
        // A null callback makes OnTrigger do nothing, and it does not throw.
        forwarder.callback = null;
        forwarder.OnTrigger();
        Assert.Equal(1, calls);
    }

    [Fact]
    public void QuitLogsBulletsLeftAndSavesPlayTime()
    {
        Launch();
        Play();
        ShootAtCentre();
        Wait(3);
        Assert.Equal("0", ObscuredPrefs.GetString("totalPlayTime"));
        EngineHost.Quit();
        // One shot from the starting twelve leaves eleven bullets to report.
        Assert.Contains("analytics: exitBulletNum 11", Output);
        int seconds = (int)Time.realtimeSinceStartup;
        // Until quit the saved play time stays "0"; quitting saves whole seconds since startup,
        // allowed two below the truncated clock.
        Assert.InRange(int.Parse(ObscuredPrefs.GetString("totalPlayTime")), seconds - 2, seconds);
        Assert.Empty(EngineHost.Errors);
    }
}
