/*
 * Drives the game through EngineHost to check its bullet count. A missed shot costs one bullet,
 * lowers ReloadMinute, and both values survive a relaunch. With no bullets, a tap fires nothing
 * and the ad reload adds ten. A first cold start loads the equipped rifle's capacity.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class AmmoTests : GameTest
{
    /// <summary>
    /// Uses the same tap sequence as ShootAtCentre, but the first tap comes after one second
    /// instead of 1.5, so the lines stop away from their centres; the last wait lets the shot land.
    /// </summary>
    static void MissOnce()
    {
        Wait(1);
        EngineHost.Tap();
        Wait(1);
        EngineHost.Tap();
        Wait(1.2f);
    }

    [Fact]
    public void EachShotTakesABulletAndTheCountIsKept()
    {
        Launch();
        Assert.Equal("12", TextOf("BulletText"));
        Assert.Equal("2", TextOf("ReloadMinute"));
        Assert.False(Active("AdsReload"));
        Play();
        MissOnce();
        Assert.Equal("11", TextOf("BulletText"));
        Assert.Equal("1", TextOf("ReloadMinute"));
        Assert.Empty(EngineHost.Errors);
        // EngineHost.Reset clears only the engine; the prefs file set in the GameTest constructor
        // stays until Dispose, so this second launch reads the saved count.
        EngineHost.Reset();
        Launch();
        Assert.Equal("11", TextOf("BulletText"));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void WithNoBulletsATapOnlyShakesReloadWhichAddsTenAfterAnAd()
    {
        ObscuredPrefs.SetBool("prefColdStartReload", true);
        // Saved state starts with a single bullet, so the one miss below leaves the gun at zero.
        ObscuredPrefs.SetInt("BulletNum", 1);
        ObscuredPrefs.SetString("lastStampreload", DateTime.Now.ToLocalTime().ToBinary().ToString());
        Launch();
        Play();
        MissOnce();
        Assert.Equal("0", TextOf("BulletText"));
        Assert.True(Active("AdsReload"));
        Wait(0.5f);
        EngineHost.Tap();
        Wait(0.05f);
        // An empty gun makes the tap play the wrong sound and offset the reload button text, and
        // the aim line stays hidden.
        Assert.Contains("sound: wrong", Output);
        Assert.NotEqual(0, GameObject.Find("ReloadAdsButtonText").transform.localPosition.y);
        Assert.False(Active("VerticalAimLine"));
        Click("AdsReload");
        Assert.Contains("ads: rewarded video shown", Output);
        Wait(0.1f);
        Assert.Equal("10", TextOf("BulletText"));
        Assert.False(Active("AdsReload"));
        Assert.Contains("analytics: ads_reload 1", Output);
        // After the reward the tap aims again, because the count is no longer zero.
        EngineHost.Tap();
        Assert.True(Active("VerticalAimLine"));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void FirstColdStartFillsTheEquippedRiflesCapacity()
    {
        ObscuredPrefs.SetBool("didInit", true);
        ObscuredPrefs.SetInt("currentRifle", (int)RifleID.cat);
        Launch();
        Assert.Equal("15", TextOf("BulletText"));
        Assert.Empty(EngineHost.Errors);
    }
}
