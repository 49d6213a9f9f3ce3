/*
 * Stores rifle choice and ownership in ObscuredPrefs and announces changes. The current rifle
 * defaults to standard1; setting it ignores IDs outside the design's range and, after saving,
 * pushes the matching Rifle onto a stream. Ownership is one boolean per ID under a key built from
 * a fixed prefix.
 */
using UnityEngine;
using UniRx;
using CodeStage.AntiCheat.ObscuredTypes;
using Tan.Util;

public class RifleSaver : MonoBehaviour {

    public Subject<Rifle> savedCurrentRifleChangeStream = new Subject<Rifle>();
    /// <summary>
    /// Exposes the stream read-only so listeners cannot push values.
    /// </summary>
    public IObservable<Rifle> savedCurrentRifleChangeStreamAsObservable { get { return savedCurrentRifleChangeStream.AsObservable(); } }

    public RifleDesign rifleDesign;

    readonly string prefixOwnRifle = "ownRifle";

    public RifleID SavedCurrentRifle
    {
        get { return (RifleID)ObscuredPrefs.GetInt("currentRifle", (int)RifleID.standard1); }
        set
        {
            if (!IsValid(value)) return;
            ObscuredPrefs.SetInt("currentRifle", (int)value);
            savedCurrentRifleChangeStream.OnNext(rifleDesign.Get(value));
        }
    }

    public bool IsValid(RifleID rifleID)
    {
        // Valid IDs run from 1 up to the design's count, as checked by Util.IsWithIn.
        if (Util.IsWithIn((int)rifleID, 1, rifleDesign.Count)) return true;
        return false;
    }

    public bool IsOwn(RifleID rifleID)
    {
        if (!IsValid(rifleID)) return false;
        // The key is the prefix plus the number, so ID 3 reads "ownRifle3"; unset keys count as
        // not owned.
        return ObscuredPrefs.GetBool(prefixOwnRifle + (int)rifleID, false);
    }

    public void SetOwn(RifleID rifleID)
    {
        // Unlike IsOwn, this writes without checking the ID range.
        ObscuredPrefs.SetBool(prefixOwnRifle + (int)rifleID, true);
    }
}
