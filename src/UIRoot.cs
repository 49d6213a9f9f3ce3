/*
 * Switches the lobby, in-game, pause and result panels in response to the game-state overrides
 * from GameBehaviour. At play end the result panel appears after the current stage's configured
 * delay, and subscribers to resultUIShowAsObservable are notified only after it is active. Pausing
 * shows the pause panel and its slider; resuming hides it through the slider's callback.
 */
using UnityEngine;
using UniRx;
using DG.Tweening;

public class UIRoot : GameBehaviour
{
    public GameObject LobbyUIGo;

    public GameObject[] InGameUIGo;

    public GameObject ResultUIGo;

    public GameObject PauseUIGo;

    public Subject<Unit> resultUIShowStream = new Subject<Unit>();

    /// <summary>
    /// Read-only view of the stream, so subscribers cannot push values into it.
    /// </summary>
    public IObservable<Unit> resultUIShowAsObservable
    {
        get
        {
            return resultUIShowStream.AsObservable();
        }
    }

    private PauseSlider slider;

    protected override void Awake()
    {
        base.Awake();

        this.slider = PauseUIGo.transform.Find("Slider").GetComponent<PauseSlider>();

        Init();
    }


    private void Init()
    {
        this.LobbyUIGo.SetActive(true);

        foreach (var go in InGameUIGo)
        {
            go.SetActive(true);
        }

        this.PauseUIGo.SetActive(false);

        this.ResultUIGo.SetActive(false);
    }

    protected override void OnStageStart()
    {
        foreach (var go in InGameUIGo)
        {
            go.SetActive(true);
        }

        this.ResultUIGo.SetActive(false);
    }

    protected override void OnPlayEnd()
    {
        Invoke("OnDelayedPlayEnd", stageSaver.stageDesign.Get(stageSaver.SavedCurrentStageID).resultUIShowDelay);
    }

    private void OnDelayedPlayEnd()
    {
        foreach (var go in InGameUIGo)
        {
            go.SetActive(false);
        }

        this.ResultUIGo.SetActive(true);

        resultUIShowStream.OnNext(Unit.Default);
    }

    protected override void OnGamePause()
    {
        this.PauseUIGo.SetActive(true);
        this.slider.ShowSlider();
    }

    protected override void OnGameResume(bool isChangeStage)
    {
        // The panel is switched off only when the slider calls DeactivatePauseUI back, not
        // immediately.
        this.slider.HideSlider(DeactivatePauseUI);
    }

    private void DeactivatePauseUI()
    {
        this.PauseUIGo.SetActive(false);
    }
}
