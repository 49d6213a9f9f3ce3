/*
 * On reset the dev figure goes back to its start and bobs in an endless small upward punch, while
 * the light fades between full and 0.8 alpha over 4 s each way. Disabling kills both animations.
 * Start hides the coming-soon notice when a later stage exists.
 */
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using DG.Tweening;
using Tan.Util;

public class ComingSoonDev : TargetBehaviour {
    private Transform devTrans;
    private Vector3 devInitPos;
    private SpriteRenderer lightSprite;

    protected override void Awake () {
        devTrans = transform.Find ("Dev").transform;
        devInitPos = devTrans.position;
        lightSprite = transform.Find ("Light").GetComponent<SpriteRenderer> ();
        base.Awake ();
    }

    void Start () {
        if (stageSaver.IsExistNext ()) {
            transform.Find ("NextStageComingSoon").gameObject.SetActive (false);
        }
    }

    protected override void OnReset () {
        base.OnReset ();
        devTrans.position = devInitPos;
        devTrans
            .DOPunchPosition (Vector2.up * 0.025f, 0.5f, 2, 1f, false)
            .SetLoops (-1, LoopType.Restart);
        
        lightSprite.SetAlpha (1f);
        lightSprite
            .DOFade (0.8f, 4f)
            .SetLoops (-1, LoopType.Yoyo);
    }
    protected override void OnDisable () {
        base.OnDisable ();
        devTrans.DOKill ();
        lightSprite.DOKill ();
    }
}
