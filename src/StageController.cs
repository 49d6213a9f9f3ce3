/*
 * Activates the single stage object for the saved stage ID and holds the current target,
 * announcing target changes and new-stage requests through subjects. Stage IDs start at 1 and map
 * to StageDesignGo by subtracting one. PrepareNext and PreparePrevious move the saved ID only when
 * a neighbouring stage exists, and PrepareThis replays the current stage. Resuming with a stage
 * change loads the selector's choice.
 */
using UniRx;
using UnityEngine;
using Zenject;

public class StageController : GameBehaviour
{
    [SerializeField]
    private GameObject[] StageDesignGo;
    private TargetBehaviour target;

    private int CurrentStageIndex
    {
        get
        {
            // ID 1 maps to index 0, so the array needs one entry per stage ID.
            return stageSaver.SavedCurrentStageID - 1;
        }
    }

    public TargetBehaviour Target
    {
        get
        {
            return target;
        }
        // Unlike CleanStage, setting Target emits the new value, and BulletHoleMaker clears its
        // holes when it does.
        set
        {
            target = value;
            targetChangeStream.OnNext(value);
        }
    }

    public IObservable<TargetBehaviour> targetChangeAsObservable { get { return targetChangeStream.AsObservable(); } }
    public Subject<TargetBehaviour> targetChangeStream = new Subject<TargetBehaviour>();
    public IObservable<Unit> userRequestStartNewStageAsObservable { get { return userRequestStartNewStageStream.AsObservable(); } }
    public Subject<Unit> userRequestStartNewStageStream = new Subject<Unit>();

    [Inject]
    private NextOrComingSoon nextOrComingSoon;

    protected override void Awake()
    {
        base.Awake();
        nextOrComingSoon.resultUIShowCompleteAsObservable.Subscribe(OnResultUIShowComplete);
    }

    void Start()
    {
        CleanStage();
        Prepare(stageSaver.SavedCurrentStageID);
    }

    private void CleanStage()
    {
        // Cleared through the field, so no target change is emitted.
        target = null;
        for (int i = 0; i < StageDesignGo.Length; i++)
        {
            StageDesignGo[i].SetActive(false);
        }
    }

    private void Prepare(int stageID)
    {
        CleanStage();
        // The ID is saved before indexing, because CurrentStageIndex reads it back.
        stageSaver.SavedCurrentStageID = stageID;
        StageDesignGo[CurrentStageIndex].SetActive(true);
    }

    public void PrepareThis()
    {
        CleanStage();
        StageDesignGo[CurrentStageIndex].SetActive(true);
        userRequestStartNewStageStream.OnNext(Unit.Default);
    }

    public void PrepareNext()
    {
        if (!stageSaver.IsExistNext())
        {
            return;
        }

        Prepare(stageSaver.SavedCurrentStageID + 1);
        userRequestStartNewStageStream.OnNext(Unit.Default);
    }

    public void PreparePrevious()
    {
        if (!stageSaver.IsExistPrevious())
        {
            return;
        }

        Prepare(stageSaver.SavedCurrentStageID - 1);
        userRequestStartNewStageStream.OnNext(Unit.Default);
    }

    private void OnResultUIShowComplete(Unit unit)
    {
        // The stage is marked as cleared once the results UI finishes showing.
        stageSaver.Clear(stageSaver.SavedCurrentStageID);
    }

    protected override void OnGameResume(bool isChangeStage)
    {
        if (isChangeStage)
        {
            // Unlike PrepareNext, this path emits no new-stage request.
            Prepare(selector.SelectedStage);
        }
    }
}
