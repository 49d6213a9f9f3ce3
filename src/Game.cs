using UniRx;
using UnityEngine;
using Zenject;

/// <summary>
/// Drives the game flow: turns the parts' events into the statuses GameBehaviours react to.
/// </summary>
public class Game : MonoBehaviour
{
    /// <summary>
    /// New subscribers hear the current status first.
    /// </summary>
    public ReactiveProperty<Status> GameStatus = new ReactiveProperty<Status>(Status.GameStart);

    /// <summary>
    /// No replay, so an object enabled later does not hear a stale pause or resume.
    /// </summary>
    public Subject<PauseStatus> GamePauseStatus = new Subject<PauseStatus>();

    public int pauseTimeStageID;

    [Inject] StageController stage = default;
    [Inject] Scope scope = default;
    [Inject] Bullet bullet = default;
    [Inject] StageSelector selector = default;
    [Inject] StageSaver stageSaver = default;

    void Awake()
    {
        stage.userRequestStartNewStageAsObservable.Subscribe(_ => Send(Status.StageStart, Status.PlayStart));
        scope.aimingEndAsObservable.Subscribe(_ => Send(Status.PlayShoot));
        bullet.hitAsObservable.Subscribe(_ => Send(Status.PlayHit, Status.PlayEnd, Status.StageEnd));
        bullet.missAsObservable.Subscribe(_ => Send(Status.PlayMiss, Status.PlayStart));
    }

    public void StartGame()
    {
        Send(Status.GameStart);
    }

    /// <summary>
    /// Records the stage being played, so GameBehaviour can tell on resume whether another was picked.
    /// </summary>
    public void Pause()
    {
        selector.SelectedStage = stageSaver.SavedCurrentStageID;
        pauseTimeStageID = selector.SelectedStage;
        GamePauseStatus.OnNext(PauseStatus.GamePause);
    }

    public void Resume()
    {
        GamePauseStatus.OnNext(PauseStatus.GameResume);
    }

    /// <summary>
    /// Forces notification, so a status equal to the current one is still heard.
    /// </summary>
    private void Send(params Status[] statuses)
    {
        foreach (var status in statuses)
        {
            GameStatus.SetValueAndForceNotify(status);
        }
    }

    public enum Status
    {
        GameStart,
        StageStart,
        PlayStart,
        PlayAiming,
        PlayShoot,
        PlayMiss,
        PlayHit,
        PlayEnd,
        StageEnd,
        GameEnd
    }

    public enum PauseStatus
    {
        GamePause,
        GameResume
    }
}
