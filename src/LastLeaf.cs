/*
 * Drives a leaf target. A hit hides the leaf's shadow and speech balloon and plays a path tween
 * and a rotation tween. A reset shows both objects again, winds the tweens back and pauses them at
 * their start. If the stage is not yet cleared, the reset also offers the skip button through the
 * injected AdsSkip.
 */
using UnityEngine;
using DG.Tweening;
using Tan.Coroutine;
using Zenject;

public class LastLeaf : TargetBehaviour {
    [Inject] AdsSkip adSkip;
    GameObject leafShadowGo;
    GameObject balloonTextGo;
    DOTweenPath pathAnim;
    DOTweenAnimation rotateAnim;

    protected override void Awake() {
	leafShadowGo = transform.Find("LeafShadow").gameObject;
	pathAnim = transform.Find("PathAnim").GetComponent<DOTweenPath>();
	// The rotating leaf is looked up under the PathAnim child, so it moves with the path while it
	// spins.
	rotateAnim = pathAnim.transform.Find("LastLeaf").GetComponent<DOTweenAnimation>();
	balloonTextGo = transform.Find("BalloonText").gameObject;
	
	base.Awake();
    }

    protected override void OnPlayHit() {
	leafShadowGo.SetActive(false);
	balloonTextGo.SetActive(false);
	pathAnim.tween.Play();
	rotateAnim.tween.Play();
    }

    protected override void OnReset() {
	base.OnReset();
	leafShadowGo.SetActive(true);
	balloonTextGo.SetActive(true);
	pathAnim.tween.Rewind();
	rotateAnim.tween.Rewind();
	pathAnim.tween.Pause();
	rotateAnim.tween.Pause();
	rotateAnim.transform.rotation = Quaternion.identity;

	if (!IsThisTargetClear()) {
	    adSkip.ShowSkipButtonManually();
	}
    }
}
