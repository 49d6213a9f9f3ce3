/*
 * A candle target that shows the other candles saved under their own preference keys. On each
 * reset it hides its own glow and places each saved candle at its stored position with a
 * flickering fade and yoyo scale. A hit shows and animates this candle's glow at the aim point,
 * and disabling pauses every glow tween.
 */
using UnityEngine;
using DG.Tweening;
using Tan.Util;

public class Candle : PositionMemorableTarget {
    public CandleLight[] memoryCandleLights;
    public SpriteRenderer lightGlowSprite;

    protected override void Awake () {
        for (int i = 0; i < memoryCandleLights.Length; i++) {
            memoryCandleLights [i].candleLightTrans.gameObject.SetActive (false);
        }
        base.Awake ();
    }
    protected override void OnReset () {
        base.OnReset ();
        lightGlowSprite.gameObject.SetActive (false);
        RememberOtherCandle ();
    }
    private void RememberOtherCandle () {
        for (int i = 0; i < memoryCandleLights.Length; i++) {
            // Only candles with a saved key are shown. Their glow tweens are killed and created
            // again on every reset, and are paused in OnDisable.
            if (PlayerPrefs.HasKey (memoryCandleLights [i].prefKey)) {
                memoryCandleLights [i].candleLightTrans.gameObject.SetActive (true);
                memoryCandleLights [i].candleLightTrans.position = Remember (memoryCandleLights [i].prefKey);
                memoryCandleLights [i].lightGlowSprite.DOKill ();
                memoryCandleLights [i].lightGlowSprite.transform.DOKill ();

                memoryCandleLights [i].lightGlowSprite
                    .DOFade (0.5f, 0.1f)
                    .SetEase (Ease.Flash)
                    .SetLoops (-1, LoopType.Restart);
                memoryCandleLights [i].lightGlowSprite.transform
                    .DOScale (0.7f, 1f)
                    .SetLoops (-1, LoopType.Yoyo);
            }
        }
    }
    protected override void OnPlayHit () {
        base.OnPlayHit ();
        lightGlowSprite.gameObject.SetActive (true);
        // Without these kills, each hit would add another endless fade and scale to the same glow.
        lightGlowSprite.DOKill ();
        lightGlowSprite.transform.DOKill ();
        lightGlowSprite
            .DOFade (0.5f, 0.1f)
            .SetEase (Ease.Flash)
            .SetLoops (-1, LoopType.Restart);
        // The new scale tween starts from the scale set by ResetLocalScale, not from wherever the
        // killed tween left it.
        lightGlowSprite.transform.ResetLocalScale ();
        lightGlowSprite.transform
            .DOScale (0.7f, 1f)
            .SetLoops (-1, LoopType.Yoyo);
        // The glow is placed from the current aim point, so it appears where the shot landed.
        lightGlowSprite.transform.position = scope.GetAim().Relate(0, 0.35f);
    }
    protected override void OnDisable () {
        base.OnDisable ();
        lightGlowSprite.DOPause ();
        lightGlowSprite.transform.DOPause ();
        for (int i = 0; i < memoryCandleLights.Length; i++) {
            memoryCandleLights [i].lightGlowSprite.DOPause();
            memoryCandleLights [i].lightGlowSprite.transform.DOPause();
        }
    }

    [System.Serializable]
    public struct CandleLight {
        /// <summary>
        /// Checked with PlayerPrefs.HasKey and passed to Remember to get the stored position.
        /// </summary>
        public string prefKey;
        public Transform candleLightTrans;
        public SpriteRenderer lightGlowSprite;
    }
}
