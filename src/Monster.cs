/*
 * Plays a monster hit as a timed sequence. The ouch marker flies to a fixed point and grows, then
 * the hand lunges toward a point derived from the scope's aim, and the camera shakes as the hand
 * lands. The steps are chained with Invoke by method name, so those strings must match OnHandStart
 * and OnTouchBelly.
 */
using UnityEngine;
using DG.Tweening;
using Tan.Pattern;
using Tan.Util;
using Zenject;

public class Monster : TargetBehaviour {
    public AnimationCurve handAnimCurve;
    Transform handTrans;
    Transform ouchTrans;
    Vector3 handInitPos;
    Vector3 ouchInitPos;
    [Inject] Scope scope;

    protected override void Awake() {
	handTrans = transform.Find("Hand");
	handInitPos = handTrans.position;

	ouchTrans = transform.Find("Ouch");
	ouchInitPos = ouchTrans.position;

	base.Awake();
    }

    protected override void OnPlayHit() {
	SoundPlayer.Instance.PlayOneShotEffect("monster", 0.2f);

	ouchTrans.DOMove(new Vector2(-0.13f, 8.2f), 0.5f).SetDelay(0.4f);
	// Scale is zeroed at once so the marker stays hidden through the 0.4 s delay before it grows.
	ouchTrans.localScale = Vector3.zero;
	ouchTrans.DOScale(Vector3.one, 0.5f).SetDelay(0.4f);

	// The 0.9 s wait lets the ouch marker finish its 0.4 s delay and 0.5 s tween before the hand
	// starts.
	Invoke("OnHandStart", 0.9f);
    }

    void OnHandStart() {
	var duration = 0.3f;
	var touchDelay = duration * 0.8f;

	handTrans.DOMove(Util.Relate(scope.GetAim(), 8, 0, 0), duration);
	handTrans.localScale = new Vector2(2.5f, 2.5f);
	handTrans.DOScale(new Vector2(1.7f, 1.7f), duration).SetEase(handAnimCurve).SetDelay(0);
	// 0.3 × 0.8 = 0.24 s, so the shake and boom land just before the hand tween ends, about 1.14 s
	// after the hit.
	Invoke("OnTouchBelly", touchDelay);
    }

    void OnTouchBelly() {
	var camTrans = Camera.main.transform;
	var strength = 0.7f;
	var duration = 0.2f;
	var vibrato = 12;
	var randomness = 90;

	camTrans.DOShakePosition(duration, strength, vibrato, randomness);
	SoundPlayer.Instance.PlayOneShotEffect("monster_boom", 0);
    }

    protected override void OnReset() {
	base.OnReset();
	// Only positions are restored here; the next hit sets both scales afresh before tweening them.
	handTrans.position = handInitPos;
	ouchTrans.position = ouchInitPos;
    }
}
