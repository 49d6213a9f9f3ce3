/*
 * Moves the main camera with DOTween tweens of 0.7 seconds. On play start it slides to a fixed
 * point at z = -10. Each time the result UI shows, it waits 100 ms and then slides to the stage
 * target's position.
 */
using System;
using Zenject;
using DG.Tweening;
using UniRx;
using UnityEngine;
using Tan.Util;

public class CameraMover : GameBehaviour
{
    private Camera mainCamera;
    [Inject]
    StageController stage;
	[Inject]
	BulletHoleMaker bulletHoleMaker;
	[Inject]
	TargetPaper targetPaper;
    [Inject]
    UIRoot uiRoot;

    override protected void Awake()
	{
        base.Awake();
		mainCamera = Camera.main;
		this.uiRoot.resultUIShowAsObservable.Delay( TimeSpan.FromMilliseconds( 100 ) ).Subscribe( this.OnResultUIShow );
    }


    protected override void OnPlayStart()
	{
        var targetPos = new Vector3( 0, 0, -10f );
        mainCamera.transform.DOMove( targetPos, 0.7f );
    }

    void OnResultUIShow(Unit unit) {
        MoveToTarget();
    }

	void MoveToTarget()
	{
		// The target position is adjusted by the negated initial Y of the target mark, which keeps
		// the camera aligned with the mark.
		var pos = stage.Target.GetTargetPos().Relate( 0, -targetPaper.GetTargetMarkInitialY(), 0 );
		// Depth is forced to -10, the same as at play start, so only x and y follow the target.
		pos.z = -10f;
		mainCamera.transform.DOMove( pos,  0.7f );
	}
}
