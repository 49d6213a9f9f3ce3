/*
 * Plays the rifle's firing feedback. When the shoot phase begins, it waits the shared breathe
 * delay, then punches its transform, shakes the camera, and plays the shot sound and haptic. It
 * emits on the start stream when the punch begins and on the end stream when the punch tween
 * completes. On play start it schedules the scope reload half a second later, replacing any
 * pending reload.
 */
using DG.Tweening;
using MoreMountains.NiceVibrations;
using Tan.Pattern;
using UniRx;
using UnityEngine;
using Zenject;

public class Sniper : GameBehaviour
{
    public IObservable<Unit> shootAnimStartAsObservable { get { return shootAnimStartStream.AsObservable(); } }
    public IObservable<Unit> shootAnimEndAsObservable { get { return shootAnimEndStream.AsObservable(); } }

    public Subject<Unit> shootAnimStartStream = new Subject<Unit>();
    public Subject<Unit> shootAnimEndStream = new Subject<Unit>();

    [Inject] private Scope scope;

    public string shootSound = "shoot";
    /// <summary>
    /// Static and shared: Bullet and Cartridge read it too, so changing it also shifts the shot
    /// result and the ammo deduction.
    /// </summary>
    public static float breatheDelay = 0.5f;

    protected override void OnPlayStart()
    {
        // Cancels a pending reload, so repeated play starts produce a single reload.
        if (IsInvoking("Reload"))
        {
            CancelInvoke("Reload");
        }
        Invoke("Reload", 0.5f);
    }

    private void Reload()
    {
        scope.Reload();
    }

    protected override void OnPlayShoot()
    {
        Invoke("PlayShootAnim", breatheDelay);
    }

    private void PlayShootAnim()
    {
        transform.DOPunchPosition(new Vector2(0.09f, 0.2f), 0.4f, vibrato: 1).SetEase(Ease.OutSine).OnComplete(OnShootAnimEnd);
        Camera.main.transform.DOShakePosition(0.2f, 0.09f, 8, 90);
        SoundPlayer.Instance.PlayOneShotEffect(shootSound);
        shootAnimStartStream.OnNext(Unit.Default);
        if (!SoundPlayer.Instance.MuteHaptic)
        {
            MMVibrationManager.Haptic(HapticTypes.HeavyImpact);
        }
    }

    private void OnShootAnimEnd()
    {
        // Scope subscribes to this stream to hide the aim lines.
        shootAnimEndStream.OnNext(Unit.Default);
    }
}
