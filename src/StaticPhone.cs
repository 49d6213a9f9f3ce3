/*
 * A phone target that shows its on sprite on reset, restarts the sibling screen animation from
 * zero alpha and slides up into place. A hit switches it to the off sprite.
 */
using UnityEngine;
using DG.Tweening;
using Tan.Coroutine;
using Tan.Util;

public class StaticPhone : TargetBehaviour {
    public Sprite on;
    public Sprite off;
    SpriteRenderer phoneSprite;
    SpriteRenderer screenSprite;
    DOTweenAnimation screenAnim;

    protected override void Awake() {
	phoneSprite = GetComponent<SpriteRenderer>();
	screenAnim = transform.parent.transform.Find("ScreenSprite").GetComponent<DOTweenAnimation>();
	screenSprite = screenAnim.GetComponent<SpriteRenderer>();

	base.Awake();
    }

    protected override void OnReset() {
	base.OnReset();
	phoneSprite.sprite = on;
	screenSprite.SetAlpha(0);
	screenAnim.DOPlay();
	// The phone starts 0.432 below its resting Y and rises over 0.6 s after a 0.4 s delay; this
	// replaces the Y set by the base reset.
	Util.SetLocalPositionY(transform, -4.699f);
	transform.DOLocalMoveY(-4.267f, 0.6f).SetDelay(0.4f);
    }

    protected override void OnPlayHit() {
	phoneSprite.sprite = off;
    }
}
