/*
 * Shows a rewarded video on request; when the callback reports success, it reloads the injected
 * cartridge and logs an analytics event. It can also punch a button label to prompt a reload.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;
using Tan;
using Tan.Pattern;
using Tan.Third;
using Tan.Util;
using UnityEngine;
using UnityEngine.Events;
using Zenject;

public class AdsReload : MonoBehaviour
{
    private readonly ObscuredInt reloadNum = 10;
    [Inject]
    private Cartridge cartridge;

    /// <summary>
    /// Built once in Awake and reused for every request, so OnReward is added as a listener only
    /// once.
    /// </summary>
    private BoolEvent onReward;
    private Transform reloadAdsButtonTextTrans;

    private void Awake()
    {
        onReward = new BoolEvent();
        onReward.AddListener(OnReward);
        reloadAdsButtonTextTrans = Util.FindDeeply(transform, "ReloadAdsButtonText").transform;
    }
    
    public void RequestReload()
    {
        Singleton<Ads>.Instance.ShowRewardedVideo(onReward);
    }

    private void OnReward(bool isSuccess)
    {
        if(isSuccess)
        {
            // A false result does nothing.
            cartridge.ReloadBullet(reloadNum);
            Singleton<FacebookManager>.Instance.LogEvent("ads_reload", 1);
        }
    }

    public void PlayNeedReloadAnim()
    {
        // DOComplete snaps any running punch to its end first, so rapid calls do not stack
        // offsets.
        reloadAdsButtonTextTrans.DOComplete();
        reloadAdsButtonTextTrans.DOPunchPosition(Vector2.up * 17, 0.2f, 20);
    }
}
