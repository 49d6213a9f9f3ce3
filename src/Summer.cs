/*
 * Moves a target slowly back and forth along local X between 3 and -3 while its leaf spins, and
 * reactivates the Wave child every three seconds. A hit pauses the leaf and the movement and stops
 * the wave loop. A reset puts the target back at (3, 1) and starts everything again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Summer : TargetBehaviour {
    DOTweenAnimation rotateAnim;
    Coroutine makeWave;
    GameObject waveGo;
    
    protected override void Awake() {
	rotateAnim = transform.Find("Leaf").GetComponent<DOTweenAnimation>();
	waveGo = transform.Find("Wave").gameObject;
	
	base.Awake();
    }

    protected override void OnPlayHit() {
	rotateAnim.DOPause();
	transform.DOPause();
	Tan.Util.Util.StopCoroutineSingleton(this, makeWave);
    }

    protected override void OnReset() {
	base.OnReset();
	transform.rotation = Quaternion.identity;
	rotateAnim.DOKill();
	rotateAnim.DORestart();
	transform.localPosition = new Vector2(3,1);
	// Killing the old move tweens first keeps a second back-and-forth chain from starting after
	// repeated resets.
	transform.DOKill();
	OnMeetLeftSide();

	Tan.Util.Util.StartCoroutineSingleton(this, ref makeWave, MakeWave());
    }

    void OnMeetLeftSide() {
	// Each leg waits 3 s and then moves for 12 s, so a full round trip takes 30 s. This leg heads
	// to x = -3 and then hands over to OnMeetRightSide.
	transform.DOLocalMoveX(-3, 12).SetDelay(3).SetEase(Ease.Linear).OnComplete(OnMeetRightSide);
    }

    void OnMeetRightSide() {
	transform.DOLocalMoveX(3, 12).SetDelay(3).SetEase(Ease.Linear).OnComplete(OnMeetLeftSide);
    }
    
    IEnumerator MakeWave() {
	while(true) {
	    waveGo.SetActive(true);
	    yield return Tan.Coroutine.Yielders.WaitForSeconds(3);
	}
    }
}
