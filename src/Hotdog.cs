/*
 * Shows the chosen sprite, then on each reset drops the first chosen entry's renderer from local y
 * 14.39 to 2.104 over 0.7 s along dropSauceCurve.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Tan.Util;

public class Hotdog : ChosenTarget {
    public AnimationCurve dropSauceCurve;

    protected override void OnReset () {
        base.OnReset ();
        chosen[0].chosenRenderer.transform.SetLocalPositionY(14.39f);
        chosen[0].chosenRenderer.transform
            .DOLocalMoveY (2.104f, 0.7f)
            .SetEase (dropSauceCurve);
    }
}
