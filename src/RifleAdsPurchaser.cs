/*
 * Unlocks a rifle through repeated ad views. Each view updates the WatchText label, for example
 * "WATCH ADS x 2", and the last one marks rifleID as owned and refreshes the selector.
 */
using Tan.Third;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

public class RifleAdsPurchaser : AdsPurchaser
{
    public RifleID rifleID;
    [Inject]
    private RifleSaver rifleSaver;
    [Inject]
    private RifleSelector rifleSelector;

	private Text text;

    protected override void Awake()
    {
        base.Awake();
        // transform.Find searches direct children only.
        text = transform.Find("WatchText").GetComponent<Text>();
    }

    protected override void OnWatchAds(int restCount)
    {
        text.text = "WATCH ADS x " + restCount;
    }

    protected override void OnWatchLastAds()
    {
        rifleSaver.SetOwn(rifleID);
        rifleSelector.UpdateUI();
    }
}
