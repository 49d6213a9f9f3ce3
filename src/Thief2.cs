/*
 * Target that runs a thief child across the scene in a loop of six linear legs, climbing through
 * three heights and coming back down, alternating direction. Each leg disables the collider, turns
 * the thief and places it at one edge, then tweens x to the other edge. The collider comes back on
 * when the tween starts, and the next leg is chained on completion. A hit pauses the tween; reset
 * kills it and restarts from the lowest left-to-right leg.
 */
using DG.Tweening;
using UnityEngine;

public class Thief2 : TargetBehaviour
{
	private Transform thiefTrans;
	private PolygonCollider2D thiefCollider;

    private float runSpeed;

    /// <summary>
    /// The child lookups run before base.Awake, so any override it reaches sees them set.
    /// </summary>
    protected override void Awake()
    {
        thiefTrans = transform.Find("Thief");
        thiefCollider = thiefTrans.GetComponent<PolygonCollider2D>();
        base.Awake();
    }

    protected override void OnPlayHit()
    {
        thiefTrans.DOPause();
    }

    protected override void OnReset()
    {
        base.OnReset();
        thiefTrans.DOKill();
        OnMeetFirstLeftWall();
    }

    private void ResetRunSpeed()
    {
        // Leg duration in seconds, from 1 to 3. It is rerolled only at the start of the climb and
        // of the descent, so the three legs of each half share it.
        runSpeed = Random.Range(1f, 3f);
    }
    
    private void OnMeetFirstLeftWall()
    {
        ResetRunSpeed();
        thiefCollider.enabled = false;
        // Y rotation 180 is used on legs moving toward +x; 0 is used on legs moving toward -x.
        thiefTrans.rotation = Quaternion.Euler(0, 180, 0);
        thiefTrans.transform.localPosition = new Vector2(-6.26f, -8);
        thiefTrans.DOMoveX(6.26f, runSpeed).OnStart(EnableThiefCollider).OnComplete(OnMeetFirstRightWall).SetEase(Ease.Linear);
    }

    private void OnMeetFirstRightWall()
    {
        thiefCollider.enabled = false;
        thiefTrans.rotation = Quaternion.Euler(0, 0, 0);
        thiefTrans.transform.localPosition = new Vector2(6.26f, -3.25f);
        thiefTrans.DOMoveX(-6.26f, runSpeed).OnStart(EnableThiefCollider).OnComplete(OnMeetSecondLeftWall).SetEase(Ease.Linear);
    }

    private void OnMeetSecondLeftWall()
    {
        thiefCollider.enabled = false;
        thiefTrans.rotation = Quaternion.Euler(0, 180, 0);
        thiefTrans.transform.localPosition = new Vector2(-6.26f, 1.5f);
        thiefTrans.DOMoveX(6.26f, runSpeed).OnStart(EnableThiefCollider).OnComplete(OnMeetThirdRightWall).SetEase(Ease.Linear);
    }

    private void OnMeetThirdRightWall()
    {
        ResetRunSpeed();
        thiefCollider.enabled = false;
        thiefTrans.rotation = Quaternion.Euler(0, 0, 0);
        thiefTrans.transform.localPosition = new Vector2(6.26f, 1.5f);
        thiefTrans.DOMoveX(-6.26f, runSpeed).OnStart(EnableThiefCollider).OnComplete(OnMeetThirdLeftWall).SetEase(Ease.Linear);
    }

    private void OnMeetThirdLeftWall()
    {
        thiefCollider.enabled = false;
        thiefTrans.rotation = Quaternion.Euler(0, 180, 0);
        thiefTrans.transform.localPosition = new Vector2(-6.26f, -3.25f);
        thiefTrans.DOMoveX(6.26f, runSpeed).OnStart(EnableThiefCollider).OnComplete(OnMeetSecondRightWall).SetEase(Ease.Linear);
    }

    private void OnMeetSecondRightWall()
    {
        thiefCollider.enabled = false;
        thiefTrans.rotation = Quaternion.Euler(0, 0, 0);
        thiefTrans.transform.localPosition = new Vector2(6.26f, -8);
        thiefTrans.DOMoveX(-6.26f, runSpeed).OnStart(EnableThiefCollider).OnComplete(OnMeetFirstLeftWall).SetEase(Ease.Linear);
    }

    private void EnableThiefCollider()
    {
        thiefCollider.enabled = true;
    }

    public override Vector3 GetTargetPos()
    {
        // Hits aim at the moving child, not the root.
        return thiefTrans.position;
    }
}
