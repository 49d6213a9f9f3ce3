/*
 * Base for scene components that react to game flow: while enabled, it listens to the game's
 * status stream, its pause stream and the saved-stage stream, and turns each event into a call to
 * an empty virtual hook that subclasses override. Subscriptions are made in OnEnable and disposed
 * in OnDisable, so a disabled component receives no events and re-enabling subscribes afresh. The
 * injected game, stageSaver and selector must be present before OnEnable runs.
 */
using System;
using UnityEngine;
using UniRx;
using Zenject;

public class GameBehaviour : MonoBehaviour
{
    [Inject] protected Game game = default;
    [Inject] protected StageSaver stageSaver = default;
    [Inject] protected StageSelector selector = default;

    private IDisposable gameStatusDisposable;
    private IDisposable gamePauseStatusDisposable;
    private IDisposable stageChangeDisposable;

    /// <summary>
    /// Empty so subclasses can call base.Awake safely.
    /// </summary>
    protected virtual void Awake()
    {
    }

    protected virtual void OnEnable()
    {
        gameStatusDisposable = game.GameStatus.Subscribe(OnReceiveGameEvent);
        gamePauseStatusDisposable = game.GamePauseStatus.Subscribe(OnReceiveGamePauseEvent);
        // The three handles are kept so OnDisable can end exactly these subscriptions.
        stageChangeDisposable = stageSaver.savedCurrentStageChangeStreamAsObservable.Subscribe(OnStageChange);
    }

    protected virtual void OnDisable()
    {
        // Null checks cover OnDisable running without a matching OnEnable.
        if(gameStatusDisposable != null) gameStatusDisposable.Dispose();
        if(gamePauseStatusDisposable != null) gamePauseStatusDisposable.Dispose();
        if(stageChangeDisposable != null) stageChangeDisposable.Dispose();
    }

    protected void OnReceiveGameEvent(Game.Status status)
    {
        // Each status maps to one hook; a value not listed here is ignored.
        switch (status)
        {
            case Game.Status.GameStart:
                OnGameStart();
                break;
            case Game.Status.StageStart:
                OnStageStart();
                break;
            case Game.Status.PlayStart:
                OnPlayStart();
                break;
            case Game.Status.PlayAiming:
                OnPlayAiming();
                break;
            case Game.Status.PlayShoot:
                OnPlayShoot();
                break;
            case Game.Status.PlayMiss:
                OnPlayMiss();
                break;
            case Game.Status.PlayHit:
                OnPlayHit();
                break;
            case Game.Status.PlayEnd:
                OnPlayEnd();
                break;
            case Game.Status.StageEnd:
                OnStageEnd();
                break;
            case Game.Status.GameEnd:
                OnGameEnd();
                break;
        }
    }

    protected virtual void OnGameStart()
    {
    }
    protected virtual void OnStageStart()
    {
    }
    protected virtual void OnPlayStart()
    {
    }
    protected virtual void OnPlayAiming()
    {
    }
    protected virtual void OnPlayShoot()
    {
    }
    protected virtual void OnPlayMiss()
    {
    }
    protected virtual void OnPlayHit()
    {
    }
    protected virtual void OnPlayEnd()
    {
    }
    protected virtual void OnStageEnd()
    {
    }
    protected virtual void OnGameEnd()
    {
    }
    protected virtual void OnStageChange(Stage stage)
    {
    }
    protected void OnReceiveGamePauseEvent(Game.PauseStatus status)
    {
        switch (status)
        {
            case Game.PauseStatus.GamePause:
                OnGamePause();
                break;
            case Game.PauseStatus.GameResume:
                // isChangeStage is true when the stage recorded at pause differs from the stage
                // now selected, for example when the player picked another stage in a pause menu.
                OnGameResume(game.pauseTimeStageID != selector.SelectedStage);
                break;
        }
    }

    protected virtual void OnGamePause()
    {
    }

    protected virtual void OnGameResume(bool isChangeStage)
    {
    }

}
