/*
 * A hit stops the RotationTweener on the same object, so the pizza stops spinning where it is.
 */
using UnityEngine;
using DG.Tweening;
using Tan.Tween;

public class RotationPizza : TargetBehaviour {
    RotationTweener tweener;

    protected override void Awake() {
	tweener = GetComponent<RotationTweener>();

	base.Awake();
    }

    protected override void OnPlayHit() {
	StopRotation();
    }

    void StopRotation() {
	tweener.Stop();
    }
}
