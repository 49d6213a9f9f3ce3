/*
 * A target that follows a path tween while its sprite rocks in an endless yoyo rotation. A hit
 * pauses the path and kills the rocking, and a reset restarts both.
 */
using UnityEngine;
using DG.Tweening;
using UniRx;
using Zenject;
using Tan;
using Tan.Util;

// 固定経路を動き回る風船クラス
public class Balloon : TargetBehaviour {

    private Transform spriteTrans;
    private DOTweenPath pathTween;

    protected override void Awake () {
        base.Awake ();
        spriteTrans = transform.Find ("Sprite");
        pathTween = GetComponent<DOTweenPath> ();
    }

    protected override void OnPlayHit () {
        // The path tween is optional; without one, only the sprite rocks.
        if (pathTween != null) {
            pathTween.DOPause ();
        }
        spriteTrans.DOKill();
    }
    protected override void OnReset () {
        base.OnReset ();
        if (pathTween != null) {
            pathTween.DORestart ();
        }
        spriteTrans.DORotate(Vector3.back * 3f, 0.5f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
    }
}
