using DG.Tweening;
using UniRx;
using UnityEngine;
using Zenject;

/// <summary>
/// On the result screen shows "Next", or "Coming soon" on the last stage, and tells when it is
/// shown.
/// </summary>
public class NextOrComingSoon : MonoBehaviour
{
    public GameObject next;
    public GameObject comingSoon;

    /// <summary>
    /// Created with the object, since StageController subscribes in its own Awake.
    /// </summary>
    public Subject<Unit> resultUIShowCompleteStream = new Subject<Unit>();

    public IObservable<Unit> resultUIShowCompleteAsObservable
    {
        get
        {
            return resultUIShowCompleteStream.AsObservable();
        }
    }

    [Inject] UIRoot uiRoot = default;
    [Inject] StageSaver stageSaver = default;

    void Awake()
    {
        uiRoot.resultUIShowAsObservable.Subscribe(OnResultUIShow);
    }

    private void OnResultUIShow(Unit unit)
    {
        bool isExistNext = stageSaver.IsExistNext();
        next.SetActive(isExistNext);
        comingSoon.SetActive(!isExistNext);

        Transform shown = isExistNext ? next.transform : comingSoon.transform;
        shown.localScale = Vector3.zero;
        shown.DOScale(Vector3.one, 0.3f);
        // Sent at once, not when the pop-in ends: a result button pressed meanwhile already moves the
        // current stage, which StageController then marks cleared.
        resultUIShowCompleteStream.OnNext(Unit.Default);
    }
}
