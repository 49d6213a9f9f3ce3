/*
 * Adds a flying bottle to the saved choice. When the hit object is named Ketchup or Mustard, the
 * matching fly object appears and rises to local y 10.26 over 0.6 s along flyCurve. A reset moves
 * both back to their shared start point and hides them.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Tan.Util;

public class HotdogSauce : ChoosableTarget {
    public Transform ketchupFly;
    public Transform mustardFly;
    public AnimationCurve flyCurve;

    protected override void OnPlayHit () {
        base.OnPlayHit ();

        if (bullet.GetHitted () != null) {
            // Any other hit name still saves the choice but plays no fly animation.
            switch (bullet.GetHitted ().name) {
                case "Ketchup":
                    ketchupFly.gameObject.SetActive (true);
                    ketchupFly.DOLocalMoveY (10.26f, 0.6f)
                        .SetEase (flyCurve);
                    break;
                    
                case "Mustard":
                    mustardFly.gameObject.SetActive (true);
                    mustardFly.DOLocalMoveY (10.26f, 0.6f)
                        .SetEase (flyCurve);
                    break;
            }
        }
    }
    protected override void OnReset () {
        base.OnReset ();
        ketchupFly.localPosition = new Vector2(-0.023f, -1.074f);
        mustardFly.localPosition = new Vector2(-0.023f, -1.074f);
        ketchupFly.gameObject.SetActive (false);
        mustardFly.gameObject.SetActive (false);
    }
}
