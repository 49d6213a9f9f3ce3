/*
 * Shows the chosen sprites through the base class and rebuilds a stack of physics-driven
 * ingredients each round. Their world positions are recorded in Awake and restored on reset, and
 * 1.5 s later every rigidbody is put to sleep.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Burger : ChosenTarget {

    private Rigidbody2D[] ingredientsRigidbody;
    private Vector3[] initPos;

    protected override void Awake () {
        base.Awake ();
        ingredientsRigidbody = GetComponentsInChildren<Rigidbody2D> ();
        initPos = new Vector3[ingredientsRigidbody.Length];
        for (int i = 0; i < ingredientsRigidbody.Length; i++) {
            initPos [i] = ingredientsRigidbody [i].transform.position;
        }
    }
    
    protected override void OnReset () {
        base.OnReset ();
        for (int i = 0; i < ingredientsRigidbody.Length; i++) {
            ingredientsRigidbody [i].transform.position = initPos [i];
        }
        // A sleep still waiting from an earlier reset is cancelled, so only the latest 1.5 s timer
        // runs.
        if (IsInvoking ("OnBuildBurgerEnd")) {
            CancelInvoke ("OnBuildBurgerEnd");
        }
        Invoke ("OnBuildBurgerEnd", 1.5f);
    }
    private void OnBuildBurgerEnd () {
        for (int i = 0; i < ingredientsRigidbody.Length; i++) {
            ingredientsRigidbody [i].Sleep ();
        }
    }
}
