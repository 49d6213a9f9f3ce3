/*
 * Cycles through text options every 1.2 s until hit, then shows the response that matches the
 * option visible at that moment, with a scale-up pop. A reset restarts the cycling and hides all
 * responses and their container.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UniRx;
using Tan.Util;
using Tan.Coroutine;

public class Boss : TargetBehaviour {
    public GameObject[] editTextChoose;
    public GameObject[] response;
    private int choiceCursor;
    private Coroutine choose;

    private Transform responseTrans;

    protected override void Awake () {
        responseTrans = transform.FindDeeply ("Response");
        base.Awake ();
    }

    protected override void OnReset () {
        base.OnReset ();
        this.StartCoroutineSingleton (ref choose, Choose ());
        response.SetActiveAll (false);
        responseTrans.gameObject.SetActive (false);
    }
    private IEnumerator Choose () {
        int choiceNum = editTextChoose.Length;
        choiceCursor = 0;

        while (true) {
            // The cursor moves before the first option is shown. With three options the order is
            // index 1, then 2, 0, 1 and so on.
            choiceCursor++;
            choiceCursor %= choiceNum;
            editTextChoose.SetActiveAll (false);
            editTextChoose [choiceCursor].SetActive (true);
            yield return Yielders.WaitForSeconds (1.2f);
        }
    }
    protected override void OnPlayHit () {
        this.StopCoroutineSingleton (choose);
        response.SetActiveAll (false);
        // The response array is indexed by the cursor, so it needs an entry for each option.
        response [choiceCursor].SetActive (true);
        responseTrans.gameObject.SetActive (true);
        responseTrans.localScale = Vector3.zero;
        responseTrans.DOScale (Vector3.one, 0.3f);
    }
}
