/*
 * Covers getting, equipping and using rifles: rewarded ads, clearing a stage, a shot-count reward,
 * store purchases, premium mode and restored purchases. OpenRiflePage pauses, waits for the menu
 * and pages the rifle selector a given number of times. Ownership and the equipped rifle are read
 * from RifleSaver and the currentRifle pref, and a rifle's effect on play from its aim sprite,
 * logged sounds and bullet capacity. In these tests the store answers unpaid until a test sets
 * IAP.answerPaid.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using Tan.Third;
using UnityEngine;
using Xunit;

public class RifleTests : GameTest
{
    /// <summary>
    /// Waits 0.5 s after pausing before paging and 0.1 s after; from the start, RifleNext twice
    /// shows vintage1, RiflePrevious once modern2 and twice modern1.
    /// </summary>
    static void OpenRiflePage(string button, int presses)
    {
        Click("PauseButton");
        Wait(0.5f);
        for (int i = 0; i < presses; i++) Click(button);
        Wait(0.1f);
    }

    [Fact]
    public void RifleWonByAdsIsEquippedOnResume()
    {
        Launch();
        OpenRiflePage("RifleNext", 2);
        // Each of the three ads gets its 0.1 s wait; after the third, vintage1 is owned and, on
        // resume, equipped.
        for (int i = 0; i < 3; i++)
        {
            Click("WatchAds");
            Wait(0.1f);
        }
        Assert.Equal("vintage1 OWNED", TextOf("RifleText"));
        Click("Resume");
        Wait(0.5f);
        Play();
        Wait(1.5f);
        Assert.Equal("aim_h_vintage1", GameObject.Find("HorizontalAimLine").GetComponent<SpriteRenderer>().sprite.name);
        EngineHost.Tap();
        Wait(1);
        EngineHost.Tap();
        // At speed 150 the bullet lands after 0.87 s; standard1's would land after 1.04 s.
        Wait(0.95f);
        Assert.Contains("sound: aim_vintage1", Output);
        Assert.Contains("sound: shoot_vintage1", Output);
        Assert.Contains("sound: hit_vintage1", Output);
        // Twenty minutes away refill ten bullets, up to vintage1's capacity of 18 (standard1's is 12).
        ObscuredPrefs.SetString("lastStampreload", System.DateTime.Now.AddMinutes(-20).ToBinary().ToString());
        // Pausing and resuming the application makes the cartridge count the time away from the
        // reload stamp.
        EngineHost.ApplicationPause(true);
        EngineHost.ApplicationPause(false);
        Assert.Equal("18", TextOf("BulletText"));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void ClearingCatStageGivesCatRifleAndOpensRifleSelector()
    {
        // Clearing stage 3 gives the cat rifle: pressing Next shows the new gun and opens the
        // selector on it, already equipped.
        StartAt(3);
        Launch();
        Play();
        ShootAtCentre();
        Wait(1.5f);
        Click("Next");
        Wait(0.6f);
        Assert.Equal("cat", TextOf("NewGunName"));
        Assert.Equal("cat OWNED", TextOf("RifleText"));
        Assert.Equal((int)RifleID.cat, ObscuredPrefs.GetInt("currentRifle"));
        Assert.Contains("sound: aim_cat", Output);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void ThirtyFifthShotGivesVintage2AndBadgesRifleIconUntilOpened()
    {
        // With 34 shots already counted, the first shot here is the 35th.
        ObscuredPrefs.SetInt("shootBullet", 34);
        Launch();
        Play();
        ShootAtCentre();
        Wait(0.4f);
        Assert.True(Find<RifleSaver>().IsOwn(RifleID.vintage2));
        Assert.Equal("vintage2", TextOf("NewGunName"));
        Assert.Equal((int)RifleID.vintage2, ObscuredPrefs.GetInt("currentRifle"));
        var icon = GameObject.Find("RifleIconImage").transform;
        // The icon stays enlarged as a badge until the rifle button opens the selector, which
        // returns its scale to 1 and shows vintage2.
        Assert.True(icon.localScale.x > 1);
        Click("RifleButton");
        Assert.Equal(1, icon.localScale.x);
        Assert.Equal("vintage2 OWNED", TextOf("RifleText"));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void WatchAdsCountdownIsKeptAcrossLaunchesAndStartsOverAfterTheLastAd()
    {
        Launch();
        OpenRiflePage("RifleNext", 2);
        Assert.Equal("WATCH ADS x 3", TextOf("WatchText"));
        Click("WatchAds");
        Wait(0.1f);
        Assert.Equal("WATCH ADS x 2", TextOf("WatchText"));
        Assert.Empty(EngineHost.Errors);

        // The saved countdown survives EngineHost.Reset and a second Launch, so the page now shows
        // x 2.
        EngineHost.Reset();
        Launch();
        OpenRiflePage("RifleNext", 2);
        Assert.Equal("WATCH ADS x 2", TextOf("WatchText"));
        Click("WatchAds");
        Wait(0.1f);
        Assert.Equal("vintage1 LOCKED", TextOf("RifleText"));
        Click("WatchAds");
        Wait(0.1f);
        Assert.Equal("vintage1 OWNED", TextOf("RifleText"));
        // After the last ad the button is gone and the stored count is back to 3.
        Assert.Null(GameObject.Find("WatchAds"));
        Assert.Equal(3, ObscuredPrefs.GetInt("prefrifle3"));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void SelectorPagesAroundButLockedRifleIsNotPicked()
    {
        Launch();
        // modern2 can be won by ads, so WatchAds is shown; cat has neither WatchAds nor Buy, being
        // won by clearing stage 3.
        OpenRiflePage("RiflePrevious", 1);
        Assert.Equal("modern2 LOCKED", TextOf("RifleText"));
        Assert.NotNull(GameObject.Find("WatchAds"));
        Click("RifleNext");
        Click("RifleNext");
        Assert.Equal("cat LOCKED", TextOf("RifleText"));
        Assert.Null(GameObject.Find("WatchAds"));
        Assert.Null(GameObject.Find("Buy"));
        // Resuming while a locked rifle is shown keeps standard1 equipped.
        Click("Resume");
        Wait(0.5f);
        Assert.Equal((int)RifleID.standard1, ObscuredPrefs.GetInt("currentRifle"));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void BuyingRifleNeedsThePaidStoreAnswer()
    {
        Launch();
        OpenRiflePage("RiflePrevious", 2);
        // The loading overlay appears at once and goes away when the store answers, paid or not;
        // only a paid answer gives modern1.
        Click("Buy");
        Assert.NotNull(GameObject.Find("LoadingOverlay"));
        Wait(0.1f);
        Assert.Contains("store: buy modern_rifle_1 (unpaid)", Output);
        Assert.Null(GameObject.Find("LoadingOverlay"));
        Assert.False(Find<RifleSaver>().IsOwn(RifleID.modern1));

        Find<IAP>().answerPaid = true;
        Click("Buy");
        Wait(0.1f);
        Assert.Contains("store: buy modern_rifle_1 (paid)", Output);
        Assert.Null(GameObject.Find("LoadingOverlay"));
        Assert.True(Find<RifleSaver>().IsOwn(RifleID.modern1));
        Click("RifleNext");
        Click("RiflePrevious");
        Assert.Equal("modern1 OWNED", TextOf("RifleText"));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void PremiumModeHidesAdsAndGivesFiveRifles()
    {
        // The no_ads pref alone starts the game in premium mode; GameObject.Find returns null for
        // inactive objects, so the hidden ones may be inactive or absent.
        ObscuredPrefs.SetBool("no_ads", true);
        Launch();
        Assert.NotNull(GameObject.Find("Premium"));
        foreach (var hidden in new[] { "NoAdsOffer", "AdsReload", "BulletText", "RestReloadTime" })
            Assert.Null(GameObject.Find(hidden));
        var saver = Find<RifleSaver>();
        // Premium gives these five rifles but not modern1, and leaves standard1 equipped.
        foreach (var id in new[] { RifleID.vintage1, RifleID.finger, RifleID.mic, RifleID.water, RifleID.modern2 })
            Assert.True(saver.IsOwn(id));
        Assert.False(saver.IsOwn(RifleID.modern1));
        Assert.Equal(RifleID.standard1, saver.SavedCurrentRifle);
        Assert.DoesNotContain("ads: banner shown", Output);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void PaidNoAdsOfferTurnsOnPremiumAtOnce()
    {
        Launch();
        // An unpaid answer leaves the offer up; a paid one turns premium on in the same run,
        // removing AdsReload and giving modern2.
        Click("NoAdsOffer");
        Wait(0.1f);
        Assert.NotNull(GameObject.Find("NoAdsOffer"));
        Find<IAP>().answerPaid = true;
        Click("NoAdsOffer");
        Wait(0.1f);
        Assert.NotNull(GameObject.Find("Premium"));
        Assert.Null(GameObject.Find("AdsReload"));
        Assert.True(Find<RifleSaver>().IsOwn(RifleID.modern2));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void RestoredPurchasesUnlockPremiumAndModernRifle()
    {
        // Restores are applied before Launch, with no game running, and still take effect once it
        // starts.
        var binder = new GameObject("Restore").AddComponent<RestorePreBinder>();
        binder.OnRestoreNoAds();
        binder.OnRestoreModernRifle1();
        Launch();
        Assert.NotNull(GameObject.Find("Premium"));
        OpenRiflePage("RiflePrevious", 2);
        Assert.Equal("modern1 OWNED", TextOf("RifleText"));
        Assert.Empty(EngineHost.Errors);
    }
}
