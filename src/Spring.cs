/*
 * Follows a DOTweenPath on the same object. A reset restarts the path from its beginning after the
 * base reset places the object; a hit or disable pauses it.
 */
using UnityEngine;
using DG.Tweening;
using Tan.Util;

public class Spring : TargetBehaviour {
    DOTweenPath fallingAnim;

    protected override void Awake() {
	fallingAnim = GetComponent<DOTweenPath>();

	base.Awake();
    }

    protected override void OnPlayHit() {
	fallingAnim.tween.Pause();
    }

    protected override void OnReset() {
	base.OnReset();
	fallingAnim.tween.Restart();
    }

    protected override void OnDisable() {
	base.OnDisable();
	fallingAnim.tween.Pause();
    }
}
