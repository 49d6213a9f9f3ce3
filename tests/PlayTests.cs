/*
 * Plays single stages end to end: two timed taps fix the horizontal and then the vertical aim, the
 * shot is fired, and it either hits the target and opens the result or misses and restarts aiming.
 * Tests read the game status, active objects, UI texts, saved prefs and the logged sound, haptic,
 * analytics and achievement lines. A first tap 1.5 s after Play and a second 1 s later land on the
 * target centre, while 1 s and 1 s miss.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using Tan.Util;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayTests : GameTest
{
    /// <summary>
    /// GameObject.Find returns only active objects, so the named pool object must be active.
    /// </summary>
    static int ActiveCopies(string pool) => GameObject.Find(pool).transform.GetComponentsInChildrenNoneRoot<SpriteRenderer>().Length;

    [Fact]
    public void TwoTapsAimAndTheShotHitsTheTarget()
    {
        Launch();
        Play();
        var game = Find<Game>();
        Assert.Equal(Game.Status.PlayStart, game.GameStatus.Value);
        Wait(0.4f);
        Assert.False(Active("HorizontalAimLine"));
        Wait(1.1f);
        EngineHost.Tap();
        Assert.True(Active("VerticalAimLine"));
        Wait(1);
        EngineHost.Tap();
        Assert.Equal(Game.Status.PlayShoot, game.GameStatus.Value);
        Wait(0.1f);
        Assert.InRange(Vector3.Distance(new Vector3(0, 2), Find<AimTracker>().transform.position), 0, 0.05f);
        Wait(0.5f);
        Assert.Contains("sound: shoot", Output);
        Assert.Contains("haptic: HeavyImpact", Output);
        // One bullet spent from the starting 12 leaves 11, and the distance counter is partway
        // through, between 1 and 109.
        Assert.Equal("11", TextOf("BulletText"));
        Assert.InRange(int.Parse(TextOf("RollableDistanceText")), 1, 109);
        Wait(0.6f);
        Assert.Contains("sound: hit", Output);
        Assert.Equal(1, ActiveCopies("BulletHole"));
        // The hit ends the stage within 1.2 s of the second tap.
        Assert.Equal(Game.Status.StageEnd, game.GameStatus.Value);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void OffCentreShotMissesAndAimingStartsAgain()
    {
        Launch();
        Play();
        // Taps at 1 s and 1 s, instead of 1.5 s and 1 s, aim off the centre.
        Wait(1);
        EngineHost.Tap();
        Wait(1);
        EngineHost.Tap();
        Wait(1.2f);
        Assert.Contains("sound: miss", Output);
        Assert.Equal(0, ActiveCopies("BulletHole"));
        // A miss leaves dust instead of a bullet hole, returns to PlayStart without opening the
        // result and still costs the bullet; 0.5 s later aiming starts again from the horizontal
        // line.
        Assert.Equal(1, ActiveCopies("Dust"));
        Assert.Equal(Game.Status.PlayStart, Find<Game>().GameStatus.Value);
        Assert.Equal("11", TextOf("BulletText"));
        Wait(0.5f);
        Assert.True(Active("HorizontalAimLine"));
        Assert.False(Active("VerticalAimLine"));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void ColliderOffLayerEightIsNoHit()
    {
        Launch();
        // Moving the target to layer 0 before Play turns a centred shot into a miss.
        GameObject.Find("StaticTarget").layer = 0;
        Play();
        ShootAtCentre();
        Assert.Contains("sound: miss", Output);
        Assert.Equal(Game.Status.PlayStart, Find<Game>().GameStatus.Value);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void HitOpensResultAndSavesProgress()
    {
        Launch();
        Play();
        ShootAtCentre();
        // The result opens between 0.6 s and 0.9 s after the shot helper returns.
        Wait(0.6f);
        Assert.False(Active("Result"));
        Wait(0.3f);
        Assert.True(Active("Result"));
        Assert.False(Active("InGameUI"));
        Assert.Single(GameObject.Find("BulletHoles").transform.GetComponentsInChildrenNoneRoot<Image>());
        Assert.Equal(1, ObscuredPrefs.GetInt("clearBulletNum1"));
        Assert.True(Active("Next"));
        Assert.False(Active("ComingSoon"));
        // One shot fired so far, and RifleTests gives vintage2 on the 35th, so 35 - 1 = 34 remain.
        Assert.Equal("SHOOT 34 MORE BULLET", TextOf("ShootMoreBullet"));
        Assert.True(ObscuredPrefs.GetBool("clearStage1"));
        // challengeStage and the camera move to stage 2 only after a further 0.8 s; the three
        // analytics lines must appear together in this order.
        Wait(0.8f);
        Assert.Equal(2, ObscuredPrefs.GetInt("challengeStage"));
        Assert.Equal(-2.5f, Camera.main.transform.position.y, 2);
        Assert.Contains("achievement: report clear_stage_1 100", Output);
        Assert.Contains("analytics: try 1\nanalytics: clearStage1 1\nanalytics: clearStageBullet1 1", Output);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void NextPressedAsTheResultShowsClearsThePlayedStage()
    {
        // With challengeStage already at 3, pressing Next as soon as the result shows still clears
        // stage 1 only, leaves challengeStage at 3 rather than lowering it, and moves the current
        // stage to 2.
        ObscuredPrefs.SetInt("challengeStage", 3);
        Launch();
        Play();
        ShootAtCentre();
        Wait(0.9f);
        Click("Next");
        Wait(1);
        Assert.True(ObscuredPrefs.GetBool("clearStage1"));
        Assert.False(ObscuredPrefs.GetBool("clearStage2"));
        Assert.Equal(3, ObscuredPrefs.GetInt("challengeStage"));
        Assert.Equal(2, ObscuredPrefs.GetInt("currentStage"));
    }

    [Fact]
    public void ReplayKeepsTheFewestShotsAndReportsTheClearOnce()
    {
        Launch();
        Play();
        // The first pair of taps misses as in the off-centre test; after 2.5 s aiming has
        // restarted and the later pair hits, so the stage is cleared with two shots and two holes
        // are listed.
        TapAfter(1);
        TapAfter(1);
        TapAfter(2.5f);
        TapAfter(1);
        Wait(3);
        Assert.Equal(2, GameObject.Find("BulletHoles").transform.childCount);
        Assert.Equal(2, ObscuredPrefs.GetInt("clearBulletNum1"));
        Assert.Contains("analytics: clearStageBullet1 2", Output);
        // Clearing again in one shot lowers the best to 1; try is logged for each play, but the
        // clear analytics and the achievement only the first time.
        Click("Retry");
        ShootAtCentre();
        Wait(2);
        Assert.Equal(1, ObscuredPrefs.GetInt("clearBulletNum1"));
        Assert.Equal(2, Count("analytics: try 1"));
        Assert.Equal(1, Count("analytics: clearStage1 1"));
        Assert.Equal(1, Count("achievement: report clear_stage_1"));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void LastStageShowsComingSoonAndUnlocksNothing()
    {
        StartAt(Scenes.TargetKinds.Length);
        Launch();
        Play();
        ShootAtCentre();
        Wait(2);
        // With no stage after the last, ComingSoon replaces Next and challengeStage stays at the
        // last stage.
        Assert.True(Active("ComingSoon"));
        Assert.False(Active("Next"));
        Assert.True(ObscuredPrefs.GetBool("clearStage" + Scenes.TargetKinds.Length));
        Assert.Equal(Scenes.TargetKinds.Length, ObscuredPrefs.GetInt("challengeStage"));
        Assert.Empty(EngineHost.Errors);
    }

    static void TapAfter(float seconds)
    {
        Wait(seconds);
        EngineHost.Tap();
    }

    /// <summary>
    /// Splitting on the line gives one more piece than there are non-overlapping matches, e.g. two
    /// matches give three pieces.
    /// </summary>
    int Count(string line) => Output.Split(line).Length - 1;
}
