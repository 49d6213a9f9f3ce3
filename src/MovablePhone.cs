/*
 * Runs a phone target that travels back and forth along a DOTweenPath while spinning, until it is
 * hit. A reset shows the on sprite and restarts the sibling screen sprite's animation from zero
 * alpha, then starts the Throw loop. A hit swaps to the off sprite, stops that loop and pauses the
 * path.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Tan.Coroutine;
using Tan.Pattern;
using Tan.Util;
using Zenject;

public class MovablePhone : TargetBehaviour {
    public Sprite on;
    public Sprite off;
    SpriteRenderer phoneSprite;
    DOTweenPath pathAnim;
    Coroutine throwCo;
    Transform rotateTran;
    SpriteRenderer screenSprite;
    DOTweenAnimation screenAnim;
    /// <summary>
    /// Direction of the next throw. It survives resets, so after a reset the phone continues
    /// whichever way was due next.
    /// </summary>
    bool isForward = true;

    protected override void Awake() {
	var phoneTrans = transform.FindDeeply("PhoneSprite");
	phoneSprite = phoneTrans.GetComponent<SpriteRenderer>();
	rotateTran = transform.Find("Rotation").transform;
	pathAnim = GetComponent<DOTweenPath>();
	screenAnim = transform.parent.transform.Find("ScreenSprite").GetComponent<DOTweenAnimation>();
	screenSprite = screenAnim.GetComponent<SpriteRenderer>();

	base.Awake();
    }

    protected override void OnReset() {
	base.OnReset();
	phoneSprite.sprite = on;
	screenSprite.SetAlpha(0);
	screenAnim.DOPlay();

	Util.StartCoroutineSingleton(this, ref throwCo, Throw());
    }

    protected override void OnPlayHit() {
	phoneSprite.sprite = off;
	Util.StopCoroutineSingleton(this, throwCo);
	pathAnim.tween.Pause();
    }

    IEnumerator Throw() {
	float duration = pathAnim.duration;
	// One cached wait covers the flight plus 2.5 s of rest; for example, a 2 s path gives a 4.5 s
	// cycle.
	var wait = new WaitForSeconds(duration + 2.5f);

	while (true) {
	    if (isForward) {
		pathAnim.tween.PlayForward();
		// A relative turn of 1080 degrees is three full spins, timed to the path; the backward leg
		// turns them back.
		rotateTran
		    .DORotate(new Vector3(0, 0, 1080), duration)
		    .SetRelative().SetEase(Ease.Linear);
		isForward = false;
	    } else {
		pathAnim.tween.PlayBackwards();
		rotateTran
		    .DORotate(new Vector3(0, 0, -1080), duration)
		    .SetRelative().SetEase(Ease.Linear);
		isForward = true;
	    }

	    yield return wait;
	}
    }
}
