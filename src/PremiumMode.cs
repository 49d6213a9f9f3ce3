/*
 * Switches the scene into premium mode when the ad singleton reports no ads: it hides the
 * ad-reload, bullet-count and reload-timer objects, swaps the no-ads object for the premium one
 * and marks five rifles as owned. The three hidden objects are looked up by name in Awake, so they
 * must exist then.
 */
using UnityEngine;

public class PremiumMode : MonoBehaviour {

    public GameObject noAdsGo;
    public GameObject premiumGo;

    GameObject adsReload;
    GameObject bulletText;
    GameObject restReloadTime;

    [Zenject.Inject] private RifleSaver rifleSaver;

    private void Awake()
    {
        adsReload = GameObject.Find("AdsReload").gameObject;
        bulletText = GameObject.Find("BulletText").gameObject;
        restReloadTime = GameObject.Find("RestReloadTime").gameObject;
        // UpdateMode is public so it can be rerun after a purchase; repeating SetOwn just writes
        // true again.
        UpdateMode();
    }

    public void UpdateMode()
    {
        if (Tan.Pattern.Singleton<Tan.Third.Ads>.Instance.NoAds)
        {
            adsReload.SetActive(false);
            bulletText.SetActive(false);
            restReloadTime.SetActive(false);
            noAdsGo.SetActive(false);
            premiumGo.SetActive(true);
            rifleSaver.SetOwn(RifleID.vintage1);
            rifleSaver.SetOwn(RifleID.finger);
            rifleSaver.SetOwn(RifleID.mic);
            rifleSaver.SetOwn(RifleID.water);
            rifleSaver.SetOwn(RifleID.modern2);
        }
    }
}
