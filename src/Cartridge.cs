/*
 * Keeps the magazine count in persistent prefs and publishes every change. If no value is stored,
 * the count starts at 12. On the first cold start it is set once to the rifle's capacity. Each
 * shot takes one away after the breathe delay, and ReloadBullet or the reload timer adds bullets
 * up to the capacity.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using Tan.Scheduler;
using Tan.Third;
using UniRx;
using UnityEngine;
using Zenject;

public class Cartridge : GameBehaviour
{
    public ObscuredInt BulletNum
    {
        get
        {
            // The first read seeds the stored count with primaryCapacity, so the getter never
            // reads an unset key.
            if (!ObscuredPrefs.HasKey("BulletNum"))
            {
                ObscuredPrefs.SetInt("BulletNum", primaryCapacity);
            }
            return ObscuredPrefs.GetInt("BulletNum");
        }
        // Every write, including the ++ and -- elsewhere in this class, goes through here and
        // emits the new value.
        private set
        {
            int intPrefValue = value;
            ObscuredPrefs.SetInt("BulletNum", intPrefValue);
            bulletNumChangeStream.OnNext(intPrefValue);
        }
    }

    public Subject<int> bulletNumChangeStream = new Subject<int>();

    public IObservable<int> bulletNumChangeAsObservable { get { return bulletNumChangeStream.AsObservable(); } }

    [Inject] private Bullet bullet;
    [Inject] private RifleSaver rifleSaver;

    readonly ObscuredInt primaryCapacity = 12;
    ObscuredInt capacity;

    protected override void Awake()
    {
        base.Awake();

        capacity = rifleSaver.rifleDesign.Get(rifleSaver.SavedCurrentRifle).capacity;

        var restReloadTime = GameObject.Find("RestReloadTime");
        if (restReloadTime != null && !Ads.Instance.NoAds)
        {
            // Timer reloads are hooked up only when a RestReloadTime object exists and ads are
            // enabled.
            restReloadTime.GetComponent<Timer>().onComplete += OnReloadTimerComplete;
        }

        ReloadColdStart();
    }

    private void ReloadColdStart()
    {
        // One-time flag: the first launch fills the magazine to the rifle's capacity, and later
        // launches keep the saved count.
        bool isColdStartReloaded = ObscuredPrefs.GetBool("prefColdStartReload", false);
        if (!isColdStartReloaded)
        {
            BulletNum = capacity;
            ObscuredPrefs.SetBool("prefColdStartReload", true);
        }
    }

    private void OnReloadTimerComplete(int reloadNum)
    {
        for (int i = 0; i < reloadNum; i++)
        {
            // Adds one per tick and stops at capacity; for example, 3 ticks at 11 of 12 end at 12.
            if (BulletNum < capacity)
            {
                BulletNum++;
            }
        }
    }

    public void ReloadBullet(ObscuredInt num)
    {
        var temp = BulletNum;
        // A full magazine is left unchanged; otherwise the sum is clamped to 0..capacity, so 10 +
        // 5 with capacity 12 stores 12.
        if (capacity <= temp)
        {
            return;
        }
        temp += num;
        BulletNum = Mathf.Clamp(temp, 0, capacity);
    }

    protected override void OnPlayShoot()
    {
        // Delayed by the same breathe delay as the sniper's shoot animation, so the count drops as
        // the shot fires.
        Invoke("TransferBullet", Sniper.breatheDelay);
    }

    private void TransferBullet()
    {
        BulletNum--;
    }

    protected override void OnStageChange(Stage stage)
    { }

    public void SetCapacity(int capacity)
    {
        this.capacity = capacity;
    }
}
