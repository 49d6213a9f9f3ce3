/*
 * Swaps a set of look-alike figures among their starting spots. Every six seconds, each figure
 * moves to another figure's recorded start position with a short spin, until the target is hit. A
 * reset shuffles at once and restarts the timer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Tan.Coroutine;
using Tan.Util;

public class Paul : TargetBehaviour {
    public Transform[] pauls;
    /// <summary>
    /// This array is fixed at eight entries, so pauls must hold at least eight transforms.
    /// </summary>
    int[] indexArr = new int[8] {0, 1, 2, 3, 4, 5, 6, 7};
    PaulInfo[] paulsInitialInfo;
    Coroutine timer;

    [System.Serializable]
    public struct PaulInfo {
	public int index;
	public Vector2 initialPos;
    }

    protected override void Awake() {
	paulsInitialInfo = new PaulInfo[pauls.Length];

	for (int i = 0; i < pauls.Length; i++) {
	    paulsInitialInfo[i].index = i;
	    paulsInitialInfo[i].initialPos = pauls[i].transform.position;
	}

	base.Awake();
    }

    public void Shuffle() {
	Util.Shuffle(indexArr);

	for (int i = 0; i < indexArr.Length; i++) {
	    // For example, if indexArr[0] becomes 3, pauls[0] jumps to where pauls[3] started.
	    pauls[i].transform.position = paulsInitialInfo[indexArr[i]].initialPos;
	    pauls[i].transform.rotation = Quaternion.identity;
	    // Killing any running punch first keeps the spins from stacking when a reset lands during
	    // one.
	    pauls[i].DOKill();
	    pauls[i].DOPunchRotation(new Vector3(0, 90, 0), 0.5f, 1, 1);
	}
    }

    IEnumerator Timer() {
	while (true) {
	    yield return Yielders.WaitForSeconds(6);

	    Shuffle();
	}
    }

    protected override void OnPlayHit() {
	Util.StopCoroutineSingleton(this, timer);
    }

    protected override void OnReset() {
	base.OnReset();
	Shuffle();
	Util.StartCoroutineSingleton(this, ref timer, Timer());
    }
}
