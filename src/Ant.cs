/*
 * Plays a timed sequence each round. On reset the object snaps to a fixed start, the butter rises
 * after a 0.7 s delay, and 0.5 s after the rise the path tween restarts with endless shakes on ant
 * and butter. A hit pauses the path and both shakes and cancels a move that is still waiting.
 */
using UnityEngine;
using DG.Tweening;
using Tan.Util;

public class Ant : TargetBehaviour {

    private Transform antTrans;
    private Transform butterTrans;
    private DOTweenPath pathTween;

    protected override void Awake () {
        antTrans = transform.Find ("Ant");
        butterTrans = transform.Find ("Butter");
        pathTween = GetComponent<DOTweenPath> ();
        base.Awake ();
    }
    protected override void OnReset () {
        base.OnReset ();
        // The root goes back to a fixed world position, which undoes the path tween's movement
        // from the last round.
        transform.position = new Vector2 (-0.13f, 1.667f);
        // The last round's lift and looping shakes are killed before a new round starts.
        antTrans.DOKill ();
        butterTrans.DOKill ();
        LiftButterUp ();
    }
    private void LiftButterUp () {
        butterTrans.SetLocalPositionY (0.033f);
        butterTrans
            .DOLocalMoveY (0.19f, 0.3f)
            .SetDelay (0.7f)
            .OnComplete (OnLiftComplete);
    }
    private void OnLiftComplete () {
        // A move still waiting from an earlier lift is cancelled, so only one Move is ever
        // scheduled.
        if (IsInvoking ("Move")) {
            CancelInvoke ("Move");
        }
        Invoke ("Move", 0.5f);
    }
    private void Move () {
        pathTween.DORestart ();
        // The shakes loop forever; OnPlayHit pauses them and the next reset kills them.
        antTrans.DOShakeRotation (0.3f, 20f, 5, 90f).SetLoops (-1, LoopType.Yoyo);
        butterTrans.DOShakeRotation (0.3f, 20f, 5, 90f).SetLoops (-1, LoopType.Yoyo);
    }
    protected override void OnPlayHit () {
        base.OnPlayHit ();
        pathTween.DOPause ();
        butterTrans.DOPause();
        antTrans.DOPause();
        if (IsInvoking ("Move")) {
            CancelInvoke ("Move");
        }
    }
}
