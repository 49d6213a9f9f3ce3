/*
 * Runs the two-step aiming. A horizontal line sways until the first tap locks it, then a vertical
 * line sways until the second tap locks it; the crossing point of the two is the aim that GetAim
 * returns. Reload starts the cycle, and the second lock emits on aimingEndStream. Sway, aim and
 * duration for each stage are bound from stage data at Start and whenever the stage changes. The
 * tap handler is attached at stage start and on resume and removed on pause and at stage end. It
 * ignores taps over the GUI or while the rate or new-gun dialog shows, and with ads on it blocks
 * an empty magazine.
 */
using DG.Tweening;
using Lean.Touch;
using MoreMountains.NiceVibrations;
using Tan.Encourage;
using Tan.Pattern;
using Tan.Third;
using UniRx;
using UnityEngine;
using Zenject;

public class Scope : GameBehaviour
{
    /// <summary>
    /// In Ready, neither line is moving and OnTap does nothing.
    /// </summary>
    public Status status;

    public IObservable<Unit> aimingEndAsObservable { get { return aimingEndStream.AsObservable(); } }

    public Subject<Unit> aimingEndStream = new Subject<Unit>();

    private AimLine horizontalAim;
    private SpriteRenderer horizontalAimSprite;
    private AimLine verticalAim;
    private SpriteRenderer verticalAimSprite;
    [Inject]
    private Sniper sniper;
    [Inject]
    private Cartridge cartridge;

    [Inject]
    private AdsReload adsReload;
    private RateUs rateUs;
    private NewGunDialog newGunDialog;
    private AimSkin aimSkin;

    protected override void Awake()
    {
        base.Awake();

        horizontalAim = transform.Find("HorizontalAimLine").GetComponent<AimLine>();
        horizontalAimSprite = horizontalAim.GetComponent<SpriteRenderer>();
        verticalAim = transform.Find("VerticalAimLine").GetComponent<AimLine>();
        verticalAimSprite = verticalAim.GetComponent<SpriteRenderer>();

        sniper.shootAnimEndAsObservable.Subscribe(HideAim);
        rateUs = GameObject.Find("RateUs").GetComponent<RateUs>();
        newGunDialog = GameObject.Find("NewGun").GetComponent<NewGunDialog>();

        stageSaver.savedCurrentStageChangeStreamAsObservable.Subscribe(OnTargetChange);
        aimSkin = GameObject.Find("AimSkin").GetComponent<AimSkin>();
    }

    void Start()
    {
        BindStageAimData(stageSaver.stageDesign.Get(stageSaver.SavedCurrentStageID));
    }

    private void OnTargetChange(Stage stage)
    {
        BindStageAimData(stage);
    }

    private void BindStageAimData(Stage stage)
    {
        // Both lines are stopped before their parameters change.
        horizontalAim.StopAiming();
        verticalAim.StopAiming();

        horizontalAim.duration = CalculateHorizontalDuration(stage);
        horizontalAim.aim = stage.horizontalAim;
        horizontalAim.sway = stage.swayHorizontal;

        verticalAim.duration = CalculateVerticalDuration(stage);
        verticalAim.aim = stage.verticalAim;
        verticalAim.sway = stage.swayVertical;
    }

    private float CalculateHorizontalDuration(Stage stage)
    {
        // Duration grows with sway length so that the line keeps its original speed: a sway of
        // length 2 on a line whose original is 1 s over 1 unit gives 2 s.
        return Vector2.Distance(Vector2.zero, stage.swayHorizontal) * horizontalAim.GetOriginDuration() / horizontalAim.GetOriginSwayDistance();
    }

    private float CalculateVerticalDuration(Stage stage)
    {
        return Vector2.Distance(Vector2.zero, stage.swayVertical) * verticalAim.GetOriginDuration() / verticalAim.GetOriginSwayDistance();
    }

    protected override void OnGameStart()
    {
        horizontalAim.gameObject.SetActive(false);
        verticalAim.gameObject.SetActive(false);
    }

    protected override void OnStageStart()
    {
        // Removing the handler first means repeated stage starts leave exactly one registration.
        LeanTouch.OnFingerTap -= OnFingerTap;
        LeanTouch.OnFingerTap += OnFingerTap;
    }

    public void Reload()
    {
        SoundPlayer.Instance.PlayOneShotEffect("reload");

        status = Status.HorizontalAiming;
        horizontalAim.gameObject.SetActive(true);
        // Kills running fades, such as the hide fade from HideAim, before the horizontal line
        // fades back in.
        horizontalAimSprite.DOKill();
        verticalAimSprite.DOKill();
        horizontalAimSprite.DOFade(1, 0.2f);
        horizontalAim.StartAiming();
        verticalAim.gameObject.SetActive(false);
    }

    private void HideAim(Unit unit)
    {
        // The lines fade out only in the PlayShoot status, but the aim skin is hidden in every
        // case.
        if (game.GameStatus.Value == Game.Status.PlayShoot)
        {
            horizontalAimSprite.DOFade(0, 0.2f);
            verticalAimSprite.DOFade(0, 0.2f).OnComplete(DeactivateAim);
        }
        aimSkin.Hide();
    }

    private void DeactivateAim()
    {
        horizontalAim.gameObject.SetActive(false);
        verticalAim.gameObject.SetActive(false);
    }

    private void OnFingerTap(LeanFinger finger)
    {
        // With ads on, an empty magazine plays the reload prompt instead of aiming; with ads off,
        // the count is not checked here.
        if (cartridge.BulletNum == 0 && !Ads.Instance.NoAds && !finger.IsOverGui)
        {
            adsReload.PlayNeedReloadAnim();
            SoundPlayer.Instance.PlayOneShotEffect("wrong");
            return;
        }

        if (!finger.IsOverGui && !rateUs.IsShowing && !newGunDialog.IsShowing)
        {
            OnTap();
        }
    }

    public void OnTap()
    {
        switch (status)
        {
            case Status.HorizontalAiming:
                horizontalAim.StopAiming();
                horizontalAim.PlayHorizontalLockAnim();
                verticalAim.gameObject.SetActive(true);
                verticalAim.StartAiming();
                verticalAimSprite.DOFade(1, 0.2f);
                status = Status.VerticalAiming;
                aimSkin.Show();
                if (!SoundPlayer.Instance.MuteHaptic)
                {
                    MMVibrationManager.Haptic(HapticTypes.Warning);
                }

                break;
            case Status.VerticalAiming:
                verticalAim.StopAiming();
                verticalAim.PlayVerticalLockAnim();
                status = Status.Ready;
                aimingEndStream.OnNext(Unit.Default);
                if (!SoundPlayer.Instance.MuteHaptic)
                {
                    MMVibrationManager.Haptic(HapticTypes.Warning);
                }
                break;
            default:
                break;
        }
    }

    protected override void OnGamePause()
    {
        // During the GameStart status, pausing and resuming leave the tap handler untouched.
        if (game.GameStatus.Value == Game.Status.GameStart)
        {
            return;
        }
        LeanTouch.OnFingerTap -= OnFingerTap;
    }

    protected override void OnGameResume(bool isChangeStage)
    {
        if (game.GameStatus.Value == Game.Status.GameStart)
        {
            return;
        }
        LeanTouch.OnFingerTap -= OnFingerTap;
        LeanTouch.OnFingerTap += OnFingerTap;

        // After a stage change, the new stage's aim data is bound and aiming restarts from the
        // horizontal line.
        if (isChangeStage)
        {
            BindStageAimData(stageSaver.stageDesign.Get(stageSaver.SavedCurrentStageID));
            Reload();
        }
    }

    protected override void OnStageEnd()
    {
        LeanTouch.OnFingerTap -= OnFingerTap;
        horizontalAim.gameObject.SetActive(false);
        verticalAim.gameObject.SetActive(false);
    }

    public Vector3 GetAim()
    {
        // The x coordinate comes from the vertical line and the y coordinate from the horizontal
        // line.
        return new Vector3(verticalAim.transform.position.x, horizontalAim.transform.position.y, 0);
    }

    public enum Status
    {
        Ready,
        HorizontalAiming,
        VerticalAiming
    }
}
