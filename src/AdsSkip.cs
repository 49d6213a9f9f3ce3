/*
 * Offers a rewarded-video skip on challenge stages. A trial counter is reset per stage and per
 * target and rises on each play start; on exactly the third try the skip button slides in after
 * 0.9 s. A hit or target change cancels and hides it. A successful video advances both the
 * challenge and current stage IDs and prepares the new stage.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;
using Tan;
using Tan.Pattern;
using Tan.Third;
using Tan.Util;
using UniRx;
using UnityEngine;
using UnityEngine.Events;
using Zenject;

public class AdsSkip : GameBehaviour
{
    public AnimationCurve showCurve;
    public GameObject skipButton;
    public RectTransform skipButtonRectTrans;

	/// <summary>
	/// Setting it to skipTrial + 1 blocks auto-showing, since OnPlayStart shows only on equality
	/// and later increments move past it.
	/// </summary>
	private int trial;
    private readonly int skipTrial = 3;

	[Inject]
	private StageController stage;

    private BoolEvent onReward;

    protected override void Awake()
    {
        base.Awake();

        onReward = new BoolEvent();
        onReward.AddListener(OnReward);

        stage.targetChangeAsObservable.Subscribe(OnTargetChange);
    }

    private void Start()
    {
        HideSkipButton();
    }

    private void HideSkipButton()
    {
        skipButton.SetActive(false);
    }

    protected override void OnStageStart()
    {
        trial = 0;
    }

    protected override void OnPlayStart()
    {
        trial++;
        if (IsShowable())
        {
            // The string must match the method name; both CancelInvoke calls use the same name.
            Invoke("ShowSkipButton", 0.9f);
        }
    }

    private bool IsShowable()
    {        
        return trial == skipTrial && stageSaver.IsExistNext() && stageSaver.IsChallengeStage(stageSaver.SavedCurrentStageID);
    }

    private void ShowSkipButton()
    {
        skipButton.SetActive(true);
        skipButtonRectTrans.anchoredPosition = new Vector2(-507, -439);
        skipButtonRectTrans.DOAnchorPosX(70, 0.4f).SetEase(showCurve);
    }
    
    public void ShowSkipButtonManually()
    {
        // Pushes trial past skipTrial, so the next play start will not schedule the button again.
        trial = skipTrial + 1;
        skipButton.SetActive(true);
        skipButtonRectTrans.anchoredPosition = new Vector2(-507, -439);
        skipButtonRectTrans.DOAnchorPosX(70, 0.4f).SetEase(showCurve);
    }

    protected override void OnPlayHit()
    {
        CancelInvoke("ShowSkipButton");        
        HideSkipButton();
    }

    public void RequestSkip()
    {
        Singleton<Ads>.Instance.ShowRewardedVideo(onReward);
    }

    private void OnReward(bool isSuccess)
    {
        if(isSuccess)
        {
            stageSaver.SavedChallengeStageID++;
            stageSaver.SavedCurrentStageID++;
            stage.PrepareThis();
            HideSkipButton();
            Singleton<FacebookManager>.Instance.LogEvent("ads_skip", 1);
        }
    }

    private void OnTargetChange(TargetBehaviour target)
    {
        if (target is Cat || target is LastLeaf)
        {
            // Cat and LastLeaf targets never get the automatic button.
            trial = skipTrial + 1;
        }
        else
        {
            trial = 0;
        }

        CancelInvoke("ShowSkipButton");
        HideSkipButton();
    }
}
