/*
 * Shows the cartridge's remaining bullets and toggles the reload-by-ads object, refreshing on
 * Start and on every bullet-count change. With NoAds set, it only hides that object and never
 * subscribes.
 */
using Tan.Pattern;
using Tan.Third;
using DG.Tweening;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

public class BulletDisplay : MonoBehaviour
{
    [Inject]
    private Cartridge cartridge;

	private Text restBulletText;
	private GameObject reloadAdsGo;

	/// <summary>
	/// Never assigned, so it stays 0, and the reload object appears only when BulletNum is 0 or
	/// below.
	/// </summary>
	private readonly int reloadAdsTrigger;

    private void Awake()
    {
        restBulletText = GetComponent<Text>();
        reloadAdsGo = GameObject.Find("AdsReload").gameObject;

        if (!Singleton<Ads>.Instance.NoAds)
        {
            cartridge.bulletNumChangeAsObservable.Subscribe(OnBulletNumChange);
        }
    }

    private void OnBulletNumChange(int num)
    {
        UpdateUI();
    }

    private void Start()
    {
        UpdateUI();
    }
    
    private void UpdateUI()
    {
        if (Singleton<Ads>.Instance.NoAds)
        {
            reloadAdsGo.SetActive(false);
        }
        else
        {
            restBulletText.text = cartridge.BulletNum.ToString();
            reloadAdsGo.SetActive(cartridge.BulletNum <= reloadAdsTrigger);
        }
    }
    
    public void PlayHasNoBulletAnim()
    {
        // Completing the previous tween first keeps repeated punches from drifting.
        transform.DOComplete();
        transform.DOPunchPosition(Vector2.up * 17, 0.2f, 20);
    }
}
