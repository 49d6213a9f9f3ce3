/*
 * Keeps the loose pieces under the parent's Corns object in place. Each reset puts every piece
 * back at its recorded position, and three seconds later clears its linear and angular velocity.
 */
using UnityEngine;
using Tan.Coroutine;
using Tan.Util;

public class PieceOfPopcorn : TargetBehaviour {
    Rigidbody2D[] cornsRigidBody;
    Transform[] cornsTrans;
    Vector3[] cornsPos;

    protected override void Awake() {
	cornsRigidBody = transform.parent.Find("Corns").GetComponentsInChildren<Rigidbody2D>();
	cornsTrans = new Transform[cornsRigidBody.Length];
	cornsPos = new Vector3[cornsRigidBody.Length];

	for (int i = 0; i < cornsRigidBody.Length; i++) {
	    cornsTrans[i] = cornsRigidBody[i].transform;
	    cornsPos[i] = cornsRigidBody[i].transform.position;
	}
	
	base.Awake();
    }

    protected override void OnReset() {
	base.OnReset();
	ResetCornsPos();
	// Cancelling a pending stop restarts the three-second window on repeated resets, instead of
	// stopping early.
	if (IsInvoking("StopCorns")) {
	    CancelInvoke("StopCorns");
	}
	Invoke("StopCorns", 3);
    }

    void ResetCornsPos() {
	for (int i = 0; i < cornsTrans.Length; i++) {
	    cornsTrans[i].position = cornsPos[i];
	}
    }

    void StopCorns() {
	for (int i = 0; i < cornsRigidBody.Length; i++) {
	    cornsRigidBody[i].velocity = Vector2.zero;
	    cornsRigidBody[i].angularVelocity = 0;
	}
    }
}
