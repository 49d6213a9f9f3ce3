/*
 * Holds a group of cereal rigidbodies frozen at their recorded start positions until hit. A hit
 * launches each piece upward with a random sideways speed and spin, then freezes them again 6 s
 * later. A reset cancels any waiting freeze, freezes at once and moves every piece back.
 */
using UnityEngine;
using UnityEngine.UI;
using Tan.Util;

public class Cereal : TargetBehaviour {

    private Vector3[] cerealPos;
    private Rigidbody2D[] cereals;

    protected override void Awake () {
        cereals = transform.Find ("Cereals").GetComponentsInChildren<Rigidbody2D> ();
        cerealPos = new Vector3[cereals.Length];
        for (int i = 0; i < cerealPos.Length; i++) {
            cerealPos [i] = cereals [i].transform.position;
        }
        StopCereals ();
        base.Awake ();
    }
    private void StopCereals () {
        for (int i = 0; i < cereals.Length; i++) {
            cereals [i].velocity = Vector2.zero;
            cereals [i].angularVelocity = 0;
            // Kinematic bodies ignore gravity, so together with the zeroed velocities this holds
            // each piece where it is.
            cereals [i].isKinematic = true;
        }
    }
    private void ResetCorns () {
        if (IsInvoking ("StopCereals")) {
            CancelInvoke ("StopCereals");
        }
        StopCereals ();
        ResetCerealsPos ();
    }
    private void ResetCerealsPos () {
        for (int i = 0; i < cereals.Length; i++) {
            cereals [i].transform.position = cerealPos [i];
        }
    }
    private void PopCereals () {
        for (int i = 0; i < cereals.Length; i++) {
            // Each piece gets an x speed between -7 and 7 and a y speed of 11, so all rise while
            // spreading left and right by different amounts.
            cereals [i].velocity = new Vector2 (Random.Range (-7f, 7f), 11f);
            cereals [i].angularVelocity = Random.Range (0f, 3f);
            cereals [i].isKinematic = false;
        }
        if (IsInvoking ("StopCereals")) {
            CancelInvoke ("StopCereals");
        }
        Invoke ("StopCereals", 6);
    }
    protected override void OnPlayHit () {
        PopCereals ();
    }
    protected override void OnReset () {
        base.OnReset ();
        ResetCorns ();
    }
}
