/*
 * Checks when a skip button appears and what a watched ad saves and loads. The button is found by
 * name in the scene after timed taps through the host.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class SkipTests : GameTest
{
    /// <summary>Stops both lines half a sway from the centre and waits until the shot has missed and play restarted.</summary>
    static void Miss()
    {
        Wait(1);
        EngineHost.Tap();
        Wait(0.5f);
        EngineHost.Tap();
        Wait(1.1f);
    }

    /// <summary>
    /// GameObject.Find returns only active objects, so a deactivated button reads as hidden.
    /// </summary>
    static bool SkipShown => GameObject.Find("SkipButton") != null;

    [Fact]
    public void ThirdTryOffersSkipAndWatchedAdMovesToNextStage()
    {
        Launch();
        Play();
        Miss();
        Miss();
        // The button is absent 0.7 s after the second miss and present 0.2 s later, which brackets
        // when it appears.
        Wait(0.7f);
        Assert.False(SkipShown);
        Wait(0.2f);
        Assert.True(SkipShown);
        Click("SkipButton");
        Wait(0.1f);
        Assert.Contains("ads: rewarded video shown", Output);
        Assert.Contains("analytics: ads_skip 1", Output);
        // The ad moves both the current stage and the furthest stage on to 2.
        Assert.Equal(2, ObscuredPrefs.GetInt("currentStage"));
        Assert.Equal(2, ObscuredPrefs.GetInt("challengeStage"));
        Assert.IsType<AlarmClock>(Find<StageController>().Target);
        Assert.False(SkipShown);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void NoSkipOnThirdTryBelowTheFurthestStage()
    {
        // Here the replayed stage lies below the furthest one, 2.
        ObscuredPrefs.SetInt("challengeStage", 2);
        Launch();
        Play();
        Miss();
        Miss();
        Wait(1);
        Assert.False(SkipShown);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void UnclearedCatShowsSkipAtOnceAndClearedCatDoesNot()
    {
        StartAt(3);
        Launch();
        Play();
        // The button is shown before any miss. A hit hides it, and retrying the cleared stage
        // keeps it hidden.
        Assert.True(SkipShown);
        ShootAtCentre();
        Assert.False(SkipShown);
        Wait(1.5f);
        Click("Retry");
        Wait(0.1f);
        Assert.False(SkipShown);
        Assert.Empty(EngineHost.Errors);
    }
}
