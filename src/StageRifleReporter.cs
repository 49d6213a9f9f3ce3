/*
 * Grants rifles as rewards and points the player to them. At each stage start it checks three
 * cleared-stage milestones, and after every hit or miss it checks two total-shot milestones; any
 * unowned reward is marked owned, equipped and announced in a dialog. Because ownership is saved
 * at once, each reward is given only once.
 */
using UnityEngine;
using UnityEngine.Events;
using Zenject;
using Tan.UI;

public class StageRifleReporter : GameBehaviour
{
    public Notification rifleSelectorNextIcon;
    PressingButton rifleSelectorNextButton;

    [Inject] RifleSaver rifleSaver = default;
    [Inject] NextOrComingSoon nextOrComingSoon = default;
    [Inject] RifleController rifleController = default;
    [Inject] Bullet bullet = default;

    Notification rifleIconNoti = default;
    RifleButton rifleButton = default;
    NewGunDialog newGunDialog = default;


    /// <summary>
    /// Stage numbers whose clearing unlocks the cat, vintage3 and bow rifles.
    /// </summary>
    readonly int catStage = 3, movie3Stage = 25, pancake3 = 49;

    protected override void Awake()
    {
        base.Awake();
        // Found by name in Awake, so these objects must exist before OnStageStart.
        rifleIconNoti = GameObject.Find("RifleIconImage").GetComponent<Notification>();
        rifleButton = rifleIconNoti.transform.parent.GetComponent<RifleButton>();
        rifleSelectorNextButton = rifleSelectorNextIcon.transform.parent.GetComponent<PressingButton>();
        newGunDialog = GameObject.Find("NewGun").GetComponent<NewGunDialog>();
    }

    protected override void OnStageStart()
    {
        if (stageSaver.IsClearStage(catStage) && !rifleSaver.IsOwn(RifleID.cat))
        {
            RewardRifle(RifleID.cat);
            // The cat reward opens the rifle selection after 0.55 seconds instead of flashing the
            // icon; the string names must match the method names.
            Invoke("ShowRifleSelectUI", 0.55f);
        }
        if (stageSaver.IsClearStage(movie3Stage) && !rifleSaver.IsOwn(RifleID.vintage3))
        {
            rifleIconNoti.NotifyWeak();
            // The listener stops the icon flashing once the player opens the rifle button.
            rifleButton.onClick.AddListener(OnRifleButtonClick);
            RewardRifle(RifleID.vintage3);
        }
        if (stageSaver.IsClearStage(pancake3) && !rifleSaver.IsOwn(RifleID.bow))
        {
            rifleIconNoti.NotifyWeak();
            rifleButton.onClick.AddListener(OnRifleButtonClick);
            RewardRifle(RifleID.bow);
        }
    }

    protected override void OnPlayMiss()
    {
        CheckBulletRifleReward();
    }

    protected override void OnPlayHit()
    {
        CheckBulletRifleReward();
    }

    private void CheckBulletRifleReward()
    {
        int totalShoot = bullet.GetTotalShootBullet();

        // At 35 total shots vintage2 is given; at 100, money; a count of 100 can grant both in one
        // call.
        if (35 <= totalShoot && !rifleSaver.IsOwn(RifleID.vintage2))
        {
            rifleIconNoti.NotifyWeak();
            rifleButton.onClick.AddListener(OnRifleButtonClick);
            RewardRifle(RifleID.vintage2);
        }

        if (100 <= totalShoot && !rifleSaver.IsOwn(RifleID.money))
        {
            rifleIconNoti.NotifyWeak();
            rifleButton.onClick.AddListener(OnRifleButtonClick);
            RewardRifle(RifleID.money);
        }
    }

    private void RewardRifle(RifleID id)
    {
        rifleSaver.SetOwn(id);
        newGunDialog.SetNewGun(id);
        // Cancelling the pending call means rewards given together show the dialog once, 0.5
        // seconds after the last, with the last rifle set.
        if (IsInvoking("ShowNewGunDialog")) CancelInvoke("ShowNewGunDialog");
        Invoke("ShowNewGunDialog", 0.5f);
        // The rewarded rifle is equipped at once, which also saves it as current.
        rifleController.EquipRifle(id);
    }

    private void ShowNewGunDialog()
    {
        newGunDialog.Show();
    }

    public void OnRifleButtonClick()
    {
        rifleIconNoti.StopNotify();
    }

    void ShowRifleSelectUI()
    {
        rifleButton.OnClick();
    }
}
