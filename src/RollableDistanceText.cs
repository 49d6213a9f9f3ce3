/*
 * Shows the target's distance and rolls it during each shot. The text resets on target change and
 * one second after each play start. When the shoot animation starts, the counter runs over a time
 * scaled by the rifle's speed.
 */
using Tan.Pattern;
using Tan.Tween;
using UniRx;
using UnityEngine;
using Zenject;

public class RollableDistanceText : GameBehaviour
{
    [Inject]
    private StageController stage;
    [Inject]
    private Sniper sniper;
    [Inject]
    private RifleSaver rifleSaver;

    private TextCounter textCounter;

    private float bulletSpeedPercent;

    protected override void Awake()
    {
        base.Awake();
        textCounter = GetComponent<TextCounter>();

        stage.targetChangeAsObservable.Subscribe(OnTargetChange);
        sniper.shootAnimStartAsObservable.Subscribe(OnShootAnimStart);

        // Holds the saved rifle's speed at startup; SetBulletSpeed can replace it later.
        bulletSpeedPercent = rifleSaver.rifleDesign.Get(rifleSaver.SavedCurrentRifle).speed;
    }

    private void OnTargetChange(TargetBehaviour target)
    {
        ResetText();
    }

    private void ResetText()
    {
        textCounter.Stop();        
        textCounter.Set(stage.Target.Info.MDistance);
    }

    protected override void OnPlayStart()
    {
        if(IsInvoking("ResetText"))
        {
            CancelInvoke("ResetText");
        }
        // Cancelling first keeps only one reset pending.
        Invoke("ResetText", 1);
    }

    private void OnShootAnimStart(Unit unit)
    {
        // Example: TimeDistance 2 at speed 400 gives 0.5 s; TimeDistance 1 at speed 1000 gives 0.1
        // s, raised to the 0.15 s floor.
        float timeToTarget = stage.Target.Info.TimeDistance * (100 / bulletSpeedPercent);
        timeToTarget = Mathf.Clamp(timeToTarget, 0.15f, float.MaxValue);
        textCounter.Play(stage.Target.Info.MDistance, 0, timeToTarget);
    }

    protected override void OnGameResume(bool isChangeStage)
    {
        if(isChangeStage)
        {
            textCounter.Stop();
        }
    }

    public void SetBulletSpeed(float speedPercent)
    {
        bulletSpeedPercent = speedPercent;
    }
}
