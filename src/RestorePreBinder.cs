/*
 * Restore handlers that write ownership flags to ObscuredPrefs. Restoring no-ads also marks rifles
 * 3, 5, 7, 10 and 12 as owned, and the other handler restores rifle 11; keys read like
 * "ownRifle10".
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class RestorePreBinder : MonoBehaviour
{
    public void OnRestoreNoAds()
    {
        ObscuredPrefs.SetBool("no_ads", true);
        ObscuredPrefs.SetBool("ownRifle" + 3.ToString(), true);
        ObscuredPrefs.SetBool("ownRifle" + 5.ToString(), true);
        ObscuredPrefs.SetBool("ownRifle" + 7.ToString(), true);
        ObscuredPrefs.SetBool("ownRifle" + 10.ToString(), true);
        ObscuredPrefs.SetBool("ownRifle" + 12.ToString(), true);
    }

    public void OnRestoreModernRifle1()
    {
        ObscuredPrefs.SetBool("ownRifle" + 11.ToString(), true);
    }
}
