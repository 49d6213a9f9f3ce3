/*
 * Resolves the outcome of each shot after a simulated flight time. When the shoot phase begins, it
 * adds one to a persistent shot counter and starts a timer coroutine whose length comes from the
 * target's distance, the rifle's speed percent and the sniper's breathe delay. When the timer ends
 * on the same stage, it raycasts at the scope's aim point, plays a short fly-by tween toward the
 * aim, and reports hit or miss through two subjects, placing a bullet hole and shaking the camera
 * along the way. GetHitted later reads the hits buffer that the raycast filled.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;
using MoreMountains.NiceVibrations;
using System.Collections;
using Tan.Pattern;
using Tan.Util;
using UniRx;
using UnityEngine;
using Zenject;

public class Bullet : GameBehaviour
{
    /// <summary>
    /// True only while WaitForArrive is waiting; it is cleared before the stage check, so it drops
    /// even when the result is discarded.
    /// </summary>
    public bool isOnJourney;

    public IObservable<Unit> hitAsObservable { get { return hitStream.AsObservable(); } }
    public IObservable<Unit> missAsObservable { get { return missStream.AsObservable(); } }

    public Subject<Unit> hitStream = new Subject<Unit>();
    public Subject<Unit> missStream = new Subject<Unit>();

    [Inject] private Cartridge cartridge;
    [Inject] private StageController stage;
    [Inject] private Scope scope;
    [Inject] private BulletHoleMaker bulletHoleMaker;
    [Inject] private RifleSaver rifleSaver;

    private SpriteRenderer sprite;
    private TrailRenderer projectileTrail;
    private Material projectileTrailMaterial;
    /// <summary>
    /// Fixed buffer for RaycastNonAlloc: at most ten colliders are recorded, and slot 0 is what
    /// GetHitted reads.
    /// </summary>
    private RaycastHit2D[] hits = new RaycastHit2D[10];
    private bool isHit;
    public string hitSound = "hit";
    public string missSound = "miss";
    private LayerMask hitLayerMask;
    /// <summary>
    /// Start point of the fly-by animation and the scale the projectile shrinks to over the 0.04 s
    /// tween.
    /// </summary>
    private readonly Vector3 startPos = new Vector3(0, -15, 0);
    private readonly Vector3 endScale = new Vector3(0.3f, 0.3f, 1);

    private Coroutine waitForArrive;
    private int shootTimeStage;
    private float bulletSpeedPercent;

    protected override void Awake()
    {
        base.Awake();

        hitLayerMask = 256;

        sprite = GetComponent<SpriteRenderer>();

        projectileTrail = transform.Find("Projectile").GetComponent<TrailRenderer>();
        projectileTrailMaterial = projectileTrail.material;

        // Read once from the current rifle's design; SetBulletSpeed can override it later.
        bulletSpeedPercent = rifleSaver.rifleDesign.Get(rifleSaver.SavedCurrentRifle).speed;
    }

    protected override void OnPlayShoot()
    {
        // Remembers the stage at fire time so that a result arriving after a stage switch is
        // dropped.
        shootTimeStage = stageSaver.SavedCurrentStageID;

        Util.StartCoroutineSingleton(this, ref waitForArrive, WaitForArrive());
        AddTotalShootBullet();
    }

    public int GetTotalShootBullet()
    {
        return ObscuredPrefs.GetInt("shootBullet");
    }

    public void AddTotalShootBullet()
    {
        // Shots fired are counted across sessions by reading the stored value, adding one and
        // writing it back.
        var totalShootBullet = ObscuredPrefs.GetInt("shootBullet");
        totalShootBullet++;
        ObscuredPrefs.SetInt("shootBullet", totalShootBullet);
    }

    IEnumerator WaitForArrive()
    {
        isOnJourney = true;
        // Example: TimeDistance 1.0 at speed 200 gives 1.0 * 0.5 = 0.5 s; adding the breathe delay
        // (0.5 by default) gives 1.0 s. The clamp keeps the wait at 0.15 s or more.
        float wait = stage.Target.Info.TimeDistance * (100 / bulletSpeedPercent);
        wait += Sniper.breatheDelay;
        wait = Mathf.Clamp(wait, 0.15f, float.MaxValue);
        yield return Tan.Coroutine.Yielders.WaitForSeconds(wait);
        isOnJourney = false;
        // If the player changed stage during the flight, no raycast, animation, sound or event
        // happens.
        if (shootTimeStage == stageSaver.SavedCurrentStageID)
        {
            OnArrived();
        }
    }

    private void OnArrived()
    {
        // Must run first, because both the fly-by's completion sound and the OnHit/OnMiss choice
        // read isHit.
        CheckTargetHit();
        PlayPassByQuicklyAnim(scope.GetAim());
        if (isHit)
        {
            OnHit();
        }
        else
        {
            OnMiss();
        }
    }

    private void CheckTargetHit()
    {
        // Casts a 0.1-unit ray along +Z from the aim point and counts only colliders in
        // hitLayerMask; the target's own condition must also hold for a hit.
        isHit = Physics2D.RaycastNonAlloc(scope.GetAim(), Vector3.forward, hits, 0.1f, hitLayerMask) > 0;
        isHit &= stage.Target.IsHitCondition();
    }

    /// <summary>
    /// Returns the first collider of the latest CheckTargetHit; the buffer is not cleared between
    /// shots.
    /// </summary>
    public GameObject GetHitted()
    {
        if (hits[0].collider == null)
        {
            return null;
        }
        return hits[0].collider.gameObject;
    }

    private void PlayPassByQuicklyAnim(Vector3 aim)
    {
        // Restores the trail color before reuse, since OnPassByTarget fades it to transparent.
        projectileTrailMaterial.color = Color.white;
        transform.position = startPos;
        transform.HeadTo2D(aim);
        transform.localScale = Vector3.one;
        sprite.enabled = true;
        projectileTrail.Clear();
        transform.DOMove(aim, 0.04f);
        transform.DOScale(endScale, 0.04f).OnComplete(OnPassByTarget);
    }

    private void OnPassByTarget()
    {
        sprite.enabled = false;
        // The sound plays when the projectile reaches the aim, 0.04 s after the hit or miss events
        // have already fired.
        projectileTrailMaterial.DOFade(0, 1).OnComplete(DisableProjectile);
        SoundPlayer.Instance.PlayOneShotEffect(isHit ? hitSound : missSound);
    }

    private void DisableProjectile()
    {
        projectileTrail.Clear();
    }

    private void OnHit()
    {
        // The hole is recorded before hitStream fires, so BulletHoleMaker's offsets already
        // include this shot when subscribers run.
        bulletHoleMaker.MakeTargetBulletHole(scope.GetAim(), stage.Target.GetTargetPos());
        hitStream.OnNext(Unit.Default);

        if (!SoundPlayer.Instance.MuteHaptic)
        {
            MMVibrationManager.Haptic(HapticTypes.Success);
        }
        // A hit shakes with vibrato 8 and a miss with 4; both use the same duration and strength.
        Camera.main.transform.DOShakePosition(0.1f, 0.06f, 8, 90);
    }

    private void OnMiss()
    {
        bulletHoleMaker.MakeDefaultBulletHole(scope.GetAim(), stage.Target.GetTargetPos());
        missStream.OnNext(Unit.Default);
        Camera.main.transform.DOShakePosition(0.1f, 0.06f, 4, 90);
    }

    public void SetBulletSpeed(float speedPercent)
    {
        bulletSpeedPercent = speedPercent;
    }
}
