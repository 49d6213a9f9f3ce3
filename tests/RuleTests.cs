/*
 * Checks the rules kept by the stage saver, the cartridge and two utilities by calling them
 * directly, after Launch or on plain values. Stages run from 1 to Last, the number of target
 * kinds; the challenge stage and best shot count move only one way; reloads stop at capacity; and
 * the refill adds one bullet per 120 s closed. BulletsAfterClosed relaunches with a preset bullet
 * count and stamp and returns the count after launch.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using Tan.Util;
using UnityEngine;
using Xunit;

public class RuleTests : GameTest
{
    static readonly int Last = Scenes.TargetKinds.Length;

    [Fact]
    public void StageSaverKeepsStagesInRange()
    {
        Launch();
        var saver = Find<StageSaver>();
        Assert.False(saver.IsValid(0));
        Assert.True(saver.IsValid(1));
        Assert.True(saver.IsValid(Last));
        Assert.False(saver.IsValid(Last + 1));
        Assert.False(saver.IsExistPrevious());
        Assert.True(saver.IsExistNext());
        // An out-of-range stage is stored as 1, not clamped to Last.
        saver.SavedCurrentStageID = Last + 1;
        Assert.Equal(1, saver.SavedCurrentStageID);
        saver.SavedCurrentStageID = Last;
        Assert.True(saver.IsExistPrevious());
        Assert.False(saver.IsExistNext());
        // Out-of-range stages read as not cleared and with 0 best shots.
        Assert.False(saver.IsClearStage(Last + 1));
        Assert.Equal(0, saver.GetClearBulletNumber(0));
    }

    [Fact]
    public void ChallengeStageOnlyMovesForward()
    {
        Launch();
        var saver = Find<StageSaver>();
        // A lower challenge stage is ignored, and clearing an earlier stage does not lower it.
        saver.SavedChallengeStageID = 5;
        saver.SavedChallengeStageID = 3;
        Assert.Equal(5, saver.SavedChallengeStageID);
        saver.Clear(2);
        Assert.True(saver.IsClearStage(2));
        Assert.Equal(5, saver.SavedChallengeStageID);
        saver.SavedChallengeStageID = Last;
        // Clearing the last stage keeps challengeStage at Last rather than Last + 1, and Clear(0)
        // writes no key.
        saver.Clear(Last);
        Assert.Equal(Last, saver.SavedChallengeStageID);
        saver.Clear(0);
        Assert.False(ObscuredPrefs.HasKey("clearStage0"));
    }

    [Fact]
    public void BestShotCountOnlyGoesDown()
    {
        Launch();
        var saver = Find<StageSaver>();
        // 0 means no best yet; 5 after 3 is ignored and 2 replaces 3.
        Assert.Equal(0, saver.GetClearBulletNumber(4));
        saver.SaveClearBulletNumber(4, 3);
        saver.SaveClearBulletNumber(4, 5);
        Assert.Equal(3, saver.GetClearBulletNumber(4));
        saver.SaveClearBulletNumber(4, 2);
        Assert.Equal(2, saver.GetClearBulletNumber(4));
    }

    [Fact]
    public void ReloadBulletNeverPassesCapacity()
    {
        // A stamp of now means no refill at launch, so the count starts at 5.
        ObscuredPrefs.SetBool("prefColdStartReload", true);
        ObscuredPrefs.SetInt("BulletNum", 5);
        ObscuredPrefs.SetString("lastStampreload", DateTime.Now.ToLocalTime().ToBinary().ToString());
        Launch();
        var cartridge = Find<Cartridge>();
        // 5 + 3 = 8, then 8 + 10 stops at capacity 12; after capacity drops to 10 the 12 held are
        // kept and a reload adds nothing.
        cartridge.ReloadBullet(3);
        // The cast makes Assert.Equal compare ints.
        Assert.Equal(8, (int)cartridge.BulletNum);
        cartridge.ReloadBullet(10);
        Assert.Equal(12, (int)cartridge.BulletNum);
        cartridge.SetCapacity(10);
        cartridge.ReloadBullet(1);
        Assert.Equal(12, (int)cartridge.BulletNum);
    }

    [Fact]
    public void RefillTimerAddsABulletAPeriodWhileClosedUpToCapacity()
    {
        var errors = new List<string>();
        // 60 s is under one 120 s period, so no bullet; 370 s is three periods with 10 s over, so
        // 4 + 3 = 7; 10 + 3 = 13 stops at 12.
        Assert.Equal(4, BulletsAfterClosed(4, 60, errors));
        Assert.Equal(7, BulletsAfterClosed(4, 3 * 120 + 10, errors));
        Assert.Equal(12, BulletsAfterClosed(10, 3 * 120 + 10, errors));
        Assert.Empty(errors);
    }

    static int BulletsAfterClosed(int bullets, int seconds, List<string> errors)
    {
        // Each call starts a fresh run; errors are copied after each launch so all three runs are
        // checked at the end.
        EngineHost.Reset();
        ObscuredPrefs.SetBool("prefColdStartReload", true);
        ObscuredPrefs.SetInt("BulletNum", bullets);
        // DateTime.Now is already local, so ToLocalTime leaves it unchanged, and ToBinary keeps
        // the kind with the value.
        ObscuredPrefs.SetString("lastStampreload", DateTime.Now.ToLocalTime().AddSeconds(-seconds).ToBinary().ToString());
        Launch();
        errors.AddRange(EngineHost.Errors);
        return Find<Cartridge>().BulletNum;
    }

    [Fact]
    public void SerializedObjectRoundTripsAndIndexWraps()
    {
        var vector = new SerializableVector3(new Vector3(1.5f, -2, 3));
        string text = Util.SerializeObjToString(vector);
        Assert.Equal(new Vector3(1.5f, -2, 3), Util.DeserializeStringSerializedToObj<SerializableVector3>(text).ToVector3());
        var array = new[] { 'a', 'b', 'c' };
        // Indices wrap modulo the length 3: 3 gives 0, 4 gives 1, -1 gives 2, and -4 gives -1 + 3
        // = 2.
        Assert.Equal(0, Util.GetCircularIndex(array, 3));
        Assert.Equal(1, Util.GetCircularIndex(array, 4));
        Assert.Equal(2, Util.GetCircularIndex(array, -1));
        Assert.Equal(2, Util.GetCircularIndex(array, -4));
    }
}
