/*
 * Pops a batch of pieces on hit: each becomes dynamic and is thrown upward with a random spread,
 * then is frozen as kinematic six seconds later. A reset cancels any pending freeze, freezes the
 * pieces and returns them to their recorded positions.
 */
using UnityEngine;
using Tan.Coroutine;
using Tan.Util;

public class Popcorn : TargetBehaviour {
    Vector3[] cornsPos;
    Rigidbody2D[] corns;

    protected override void Awake() {
	corns = transform.Find("Corns").GetComponentsInChildren<Rigidbody2D>();
	cornsPos = new Vector3[corns.Length];

	for (int i = 0; i < cornsPos.Length; i++) {
	    cornsPos[i] = corns[i].transform.position;
	}

	// The pieces start kinematic and still, so nothing falls before the first hit.
	StopCorns();
	
	base.Awake();
    }

    void StopCorns() {
	for (int i = 0; i < corns.Length; i++) {
	    corns[i].velocity = Vector2.zero;
	    corns[i].angularVelocity = 0;
	    corns[i].isKinematic = true;
	}
    }

    void ResetCorns() {
	if (IsInvoking("StopCorns")) {
	    CancelInvoke("StopCorns");
	}

	StopCorns();
	ResetCornsPos();
    }

    void ResetCornsPos() {
	for (int i = 0; i < corns.Length; i++) {
	    corns[i].transform.position = cornsPos[i];
	}
    }

    void PopCorns() {
	for (int i = 0; i < corns.Length; i++) {
	    // x is spread over -4 to 4, with a fixed upward speed of 9.
	    corns[i].velocity = new Vector2(Random.Range(-4f, 4f), 9);
	    corns[i].angularVelocity = Random.Range(0f, 3f);
	    corns[i].isKinematic = false;
	}

	if (IsInvoking("StopCorns")) {
	    CancelInvoke("StopCorns");
	}
	Invoke("StopCorns", 6);
    }

    protected override void OnPlayHit() {
	PopCorns();
    }

    protected override void OnReset() {
	base.OnReset();
	ResetCorns();
    }
}
