/*
 * Runs a row of pop-up panels; each panel is the parent of a PolygonCollider2D child. The panels
 * rise one at a time in collider order, stay up for their standSec time, and lie back down as the
 * next one rises. A panel's collider is enabled only once the panel is fully up, and disabled once
 * it is down. A reset lays every panel flat and restarts the cycle; a hit stops the cycle and
 * freezes the panels where they are.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Tan.Coroutine;
using Tan.Util;

public class TargetPanel : TargetBehaviour {
    /// <summary>
    /// Stand time for each panel, indexed like the colliders, so it needs at least as many entries
    /// as there are colliders.
    /// </summary>
    public float[] standSec;
    public AnimationCurve upAnimationCurve;
    public AnimationCurve downAnimationCurve;
    Transform[] targetTrans;
    Transform[] targetSpriteTrans;
    PolygonCollider2D[] polygonCollider;
    Coroutine standAndLay;

    protected override void Awake() {
	polygonCollider = GetComponentsInChildren<PolygonCollider2D>();
	targetTrans = new Transform[polygonCollider.Length];
	targetSpriteTrans = new Transform[polygonCollider.Length];

	for (int i = 0; i < polygonCollider.Length; i++) {
	    targetTrans[i] = polygonCollider[i].transform.parent;
	    targetSpriteTrans[i] = targetTrans[i].Find("Sprite");
	}
	
	base.Awake();
    }

    protected override void OnPlayHit() {
	Util.StopCoroutineSingleton(this, standAndLay);

	for (int i = 0; i < targetTrans.Length; i++) {
	    // Killed tweens skip their OnComplete, so each collider keeps the state it had at the hit.
	    targetTrans[i].DOKill();
	}
    }

    protected override void OnReset() {
	base.OnReset();
	DisableAllCollider();

	for (int i = 0; i < polygonCollider.Length; i++) {
	    targetTrans[i].DOKill();
	    targetTrans[i].localRotation = Quaternion.Euler(88, 0, 0);
	}

	Util.StartCoroutineSingleton(this, ref standAndLay, StandAndLay());
    }

    IEnumerator StandAndLay() {
	var duration = 0.6f;

	while (true) {
	    for (int i = 0; i < targetTrans.Length; i++) {
		// The for variable is shared across iterations, so the callbacks need this copy to act on
		// their own panel.
		int captureIndex = i;

		targetTrans[i].DOLocalRotate(Vector3.zero, duration).SetEase(upAnimationCurve).OnComplete(() => { EnableCollider(captureIndex); });

		// For example, with standSec[0] = 1: panel 0 rises over 0–0.6 s, is hittable from 0.6 to
		// 1.6 s, then falls from 1.6 to 2.2 s while panel 1 starts rising at 1.6 s.
		yield return Yielders.WaitForSeconds(duration + standSec[i]);

		targetTrans[i].transform.DOLocalRotate(new Vector3(88, 0, 0), duration).SetEase(downAnimationCurve).OnComplete(() => { DisableCollider(captureIndex); });
	    }
	}
    }

    void EnableCollider(int index) {
	polygonCollider[index].enabled = true;
    }

    void DisableCollider(int index) {
	polygonCollider[index].enabled = false;
    }

    void DisableAllCollider() {
	for (int i = 0; i < polygonCollider.Length; i++) {
	    polygonCollider[i].enabled = false;
	}
    }

    public override Vector3 GetTargetPos() {
	return targetSpriteTrans.Center2D();
    }
}
