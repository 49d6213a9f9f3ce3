/*
 * A cat target that stops shivering and pops in a heart eye when hit. Each reset shows the
 * shivering again and hides the heart eye. While this target is not yet cleared, a reset also asks
 * the injected skip helper to show its skip button.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UniRx;
using Zenject;

public class Cat : TargetBehaviour {
    [Inject] private AdsSkip adSkip;
    private GameObject shiveringGo;
    private GameObject heartEyeLeftGo;

    protected override void Awake () {
        shiveringGo = transform.Find ("Shivering").gameObject;
        heartEyeLeftGo = transform.Find ("HeartEyeLeft").gameObject;
        base.Awake ();
    }
    protected override void OnPlayHit () {
        shiveringGo.SetActive (false);
        ShowHeartEyes ();
    }
    private void ShowHeartEyes () {
        heartEyeLeftGo.SetActive (true);
        heartEyeLeftGo.transform.DOPunchScale (Vector2.one * 0.3f, 0.2f, 10, 1f);
    }
    private void HideHeartEyes () {
        heartEyeLeftGo.SetActive (false);
    }
    protected override void OnReset () {
        base.OnReset ();
        shiveringGo.SetActive (true);
        HideHeartEyes ();
        if (!IsThisTargetClear()) {
            adSkip.ShowSkipButtonManually ();
        }
    }
}
