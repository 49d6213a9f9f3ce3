/*
 * A target that counts as hit only when the aim point lies inside every child ring at once. A hit
 * stops each child position tween.
 */
using UnityEngine;
using UnityEngine.UI;
using Tan;
using Tan.Util;
using Zenject;

public class CircusRing : TargetBehaviour {
    [Inject] private Scope scope;
    private Transform[] rings;
    private Tan.Tween.PositionTween[] tweeners;
    private readonly float ringRadius = 2f;

    protected override void Awake () {
        rings = this.GetComponentsInChildrenNoneRoot<Transform>();
        tweeners = GetComponentsInChildren<Tan.Tween.PositionTween>();
        base.Awake ();
    }
    protected override void OnPlayHit () {
        for (int i = 0; i < tweeners.Length; i++) {
            tweeners [i].Stop ();
        }
    }
    protected override void OnReset () {
        base.OnReset ();
    }
    public override bool IsHitCondition () {
        Vector2 aim = scope.GetAim();
        bool isHit = true;
        for (int i = 0; i < rings.Length; i++) {
            // Each ring's radius is 2 times its x scale, so a ring scaled 0.5 accepts aims closer
            // than 1 unit. With no rings the result stays true.
            isHit &= Vector2.Distance(rings[i].position, aim) < ringRadius * rings[i].localScale.x;
        }
        return isHit;
    }
}
