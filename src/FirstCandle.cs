using UnityEngine;
using DG.Tweening;
using Tan.Util;

/// <summary>
/// First candle: its glow appears 0.35 above the aim point when hit and is hidden again on reset.
/// </summary>
public class FirstCandle : PositionMemorableTarget {
    private SpriteRenderer lightGlowSprite;

    protected override void Awake () {
        lightGlowSprite = transform.Find ("LightGlow").GetComponent<SpriteRenderer> ();
        lightGlowSprite.gameObject.SetActive (false);
        base.Awake ();
    }
    protected override void OnReset () {
        base.OnReset ();
        lightGlowSprite.gameObject.SetActive (false);
    }
    protected override void OnPlayHit () {
        base.OnPlayHit ();
        lightGlowSprite.gameObject.SetActive (true);
        // The last hit's looping tweens are killed first, so hits do not stack them.
        lightGlowSprite.DOKill ();
        lightGlowSprite.transform.DOKill ();
        lightGlowSprite
            .DOFade (0.5f, 0.1f)
            .SetEase (Ease.Flash)
            .SetLoops (-1, LoopType.Restart);
        // The scale is reset first so the yoyo always runs between full size and 0.7.
        lightGlowSprite.transform.ResetLocalScale ();
        lightGlowSprite.transform
            .DOScale (0.7f, 1f)
            .SetLoops (-1, LoopType.Yoyo);
        lightGlowSprite.transform.position = scope.GetAim().Relate(0, 0.35f);
    }
    protected override void OnDisable () {
        base.OnDisable ();
        // The glow is paused rather than killed; the next hit kills and replaces its looping
        // tweens.
        lightGlowSprite.DOPause ();
        lightGlowSprite.transform.DOPause();
    }
}
