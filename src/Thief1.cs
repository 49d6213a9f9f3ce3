/*
 * Runs a thief back and forth across the view. On each pass, the collider is disabled and the
 * thief is turned to face its direction and placed at one edge. It then tweens to the other edge
 * after a random delay and over a random duration, with the collider enabled only when the move
 * starts. A hit pauses the thief; a reset restarts it heading right.
 */
using UnityEngine;
using Tan.Coroutine;
using DG.Tweening;
using Tan.Util;

public class Thief1 : TargetBehaviour {
    Transform thiefTrans;
    PolygonCollider2D thiefCollider;
    
    protected override void Awake() {
	thiefTrans = transform.Find("Thief");
	thiefCollider = thiefTrans.GetComponent<PolygonCollider2D>();
	
	base.Awake();
    }

    protected override void OnPlayHit() {
	thiefTrans.DOPause();
    }

    protected override void OnReset() {
	base.OnReset();
	thiefTrans.DOKill();
	OnMeetLeftWall();
    }

    void OnMeetRightWall() {
	thiefCollider.enabled = false;
	thiefTrans.rotation = Quaternion.Euler(0, 0, 0);
	thiefTrans.transform.localPosition = new Vector2(6.26f, -3.144f);
	// A duration of 0.8–4 s over 12.52 units gives speeds from about 3.1 to 15.7 units per second.
	thiefTrans.DOMoveX(-6.26f, Random.Range(0.8f, 4)).OnStart(EnableThiefCollider).OnComplete(OnMeetLeftWall).SetDelay(Random.Range(0.2f, 1)).SetEase(Ease.Linear);
    }

    void EnableThiefCollider() {
	thiefCollider.enabled = true;
    }

    void OnMeetLeftWall() {
	thiefCollider.enabled = false;
	thiefTrans.rotation = Quaternion.Euler(0, 180, 0);
	thiefTrans.transform.localPosition = new Vector2(-6.26f, -3.144f);
	thiefTrans.DOMoveX(6.26f, Random.Range(0.8f, 4)).OnStart(EnableThiefCollider).OnComplete(OnMeetRightWall).SetDelay(Random.Range(0.2f, 1)).SetEase(Ease.Linear);
    }
    
    /// <summary>
    /// Reports the moving child's position, since this code never moves the root during a pass.
    /// </summary>
    public override Vector3 GetTargetPos() {
	return thiefTrans.position;
    }
}
