/*
 * A phone target that switches between on and off every 3.5 s until hit. When on, it uses the on
 * sprite, enables its collider and slides up. When off, it swaps the sprite, disables the collider
 * and slides down. A reset restarts the cycle and the screen tween, and a hit shows the off sprite
 * and stops the cycle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Tan.Coroutine;
using Tan.Util;

public class FlickeringPhone : TargetBehaviour {
    public Sprite on;
    public Sprite off;
    private SpriteRenderer phoneSprite;
    private SpriteRenderer screenSprite;
    private DOTweenAnimation screenAnim;
    private PolygonCollider2D phoneCollider;
    private Coroutine turnOffPeriodly;
    private readonly float takeInLocalYPos = -4.899f;
    private readonly float takeOutLocalYPos = -4.267f;

    protected override void Awake () {
        phoneSprite = GetComponent<SpriteRenderer> ();
        screenAnim = transform.parent.transform.Find("ScreenSprite").GetComponent<DOTweenAnimation>();
        screenSprite = screenAnim.GetComponent<SpriteRenderer> ();
        phoneCollider = GetComponent<PolygonCollider2D> ();
        base.Awake ();
    }
    protected override void OnReset () {
        base.OnReset ();
        phoneSprite.sprite = on;
        screenSprite.SetAlpha(0f);
        screenAnim.DOPlay();
        this.StartCoroutineSingleton(ref turnOffPeriodly, TurnOffPeriodly());
    }
    private void PlayTakeOutAnim () {
        // The phone snaps to the far position before it slides, so each slide starts from a known
        // height.
        transform.SetLocalPositionY (takeInLocalYPos);
        transform.DOLocalMoveY (takeOutLocalYPos, 0.6f);
    }
    private void PlayTakeInAnim () {
        transform.SetLocalPositionY (takeOutLocalYPos);
        transform.DOLocalMoveY (takeInLocalYPos, 0.6f);
    }
    protected override void OnPlayHit () {
        phoneSprite.sprite = off;
        this.StopCoroutineSingleton(turnOffPeriodly);
    }
    private IEnumerator TurnOffPeriodly () {
        WaitForSeconds wait = new WaitForSeconds (3.5f);
        // The loop starts with on, so each cycle first takes the phone out and puts it back 3.5 s
        // later.
        bool isOn = true;
        while (true) {
            SetState (isOn);
            isOn = !isOn;
            yield return wait;
        }
    }
    private void SetState (bool isOn) {
        phoneSprite.sprite = isOn ? on : off;
        phoneCollider.enabled = isOn;

        if (isOn) {
            PlayTakeOutAnim ();
        } else {
            PlayTakeInAnim ();
        }
    }
}
