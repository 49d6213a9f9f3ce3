/*
 * Stores stage progress in ObscuredPrefs: the current stage, the furthest stage unlocked for
 * challenge, and a clear flag and best bullet count for each stage. Stage IDs are checked against
 * the range 1 to the stage count. Clearing a stage marks it and unlocks the next one. Changing the
 * current stage sends that stage on a stream.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using UniRx;
using Tan.Util;

public class StageSaver : MonoBehaviour {
    public StageDesign stageDesign; 
    public Subject<Stage> savedCurrentStageChangeStream = new Subject<Stage>();
    private readonly string prefixClearStage = "clearStage";

    public int SavedCurrentStageID {
        get {
            return ObscuredPrefs.GetInt ("currentStage", 1);
        }
        set {
            if (!IsValid (value)) {
                return;
            }
            // Setting the same ID again saves and sends nothing, so subscribers only hear real
            // changes.
            if (SavedCurrentStageID == value) {
                return;
            }
            ObscuredPrefs.SetInt ("currentStage", value);
            savedCurrentStageChangeStream.OnNext (stageDesign.Get (value));
        }
    }
    public int SavedChallengeStageID {
        get {
            return ObscuredPrefs.GetInt ("challengeStage", 1);
        }
        set {
            // The challenge stage only moves forward. Lower or equal values are ignored, and so is
            // the value one past the last stage when that last stage is cleared.
            if (value <= SavedChallengeStageID) {
                return;
            }
            if (!IsValid (value)) {
                return;
            }
            ObscuredPrefs.SetInt ("challengeStage", value);
        }
    }
    public IObservable<Stage> savedCurrentStageChangeStreamAsObservable {
        get {
            return savedCurrentStageChangeStream.AsObservable();
        }
    }

    public void Clear (int stageID) {
        if (!IsValid (stageID)) {
            return;
        }

        ObscuredPrefs.SetBool (prefixClearStage + stageID, true);
        SavedChallengeStageID = stageID + 1;
    }
    public bool IsClearStage (int stageID) {
        if (!IsValid(stageID)) {
            return false;
        }

        return ObscuredPrefs.GetBool (prefixClearStage + stageID, false);
    }
    public bool IsChallengeStage (int stageID) {
        return stageID == SavedChallengeStageID;
    }

    public bool IsValid (int stageID) {
        return stageID.IsWithIn (1, stageDesign.Count);
    }
    public bool IsExistPrevious () {
        return IsValid (SavedCurrentStageID - 1);
    }
    public bool IsExistNext () {
        return IsValid (SavedCurrentStageID + 1);
    }

    public void SaveClearBulletNumber (int stageID, int bulletNum) {
        string key = "clearBulletNum" + stageID;
        // A missing record counts as 10000, so the first clear with fewer bullets than that is
        // saved, and later clears are saved only when fewer bullets were used.
        int currentRecord = ObscuredPrefs.GetInt (key, 10000);
        if (bulletNum < currentRecord) {
            ObscuredPrefs.SetInt (key, bulletNum);
        }
    }
    public int GetClearBulletNumber (int stageID) {
        if (!IsValid (stageID)) {
            return 0;
        }
        string key = "clearBulletNum" + stageID;
        // Here a missing record reads as 0, not the 10000 used when saving.
        return ObscuredPrefs.GetInt (key, 0);
    }
}
