/*
 * A target whose hit pauses its own rotation tween and the child LED's blink tween, then dims the
 * LED to 0.3 alpha. A reset brings the LED back to full alpha after the base reset runs.
 */
using UnityEngine;
using DG.Tweening;
using Tan.Util;

public class AlarmClock : TargetBehaviour {
    
    private DOTweenAnimation rotateAnim;
    private DOTweenAnimation blinkAnim;
    private SpriteRenderer ledSprite;

    protected override void Awake () {
        rotateAnim = GetComponent<DOTweenAnimation> ();

        GameObject led = transform.Find ("LED").gameObject;
        blinkAnim = led.GetComponent<DOTweenAnimation> ();
        ledSprite = led.GetComponent<SpriteRenderer> ();

        base.Awake ();
    }
    protected override void OnPlayHit () {
        rotateAnim.tween.Pause ();
        blinkAnim.tween.Pause ();
        ledSprite.SetAlpha (0.3f);
    }
    protected override void OnReset () {
        base.OnReset ();
        ledSprite.SetAlpha (1f);
    }
}
