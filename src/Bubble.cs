/*
 * Drives configured bubbles that rise and sway forever until hit. A reset puts each bubble back at
 * its start and rebuilds its tweens, and a hit pauses them all in place.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UniRx;
using Tan.Util;

public class Bubble : TargetBehaviour {
    public BubbleVariation[] bubbleVariations;

    protected override void OnReset () {
        base.OnReset ();
        for (int i = 0; i < bubbleVariations.Length; i++) {
            bubbleVariations [i].Reset ();
        }
    }
    protected override void OnPlayHit () {
        for (int i = 0; i < bubbleVariations.Length; i++) {
            bubbleVariations [i].Stop ();
        }
    }

    [System.Serializable]
    public struct BubbleVariation {
        public Transform trans;
        public Vector3 initPos;
        public Vector2 moveTo;
        public float weaveDuration;
        public float moveDuration;

        /// <summary>
        /// Earlier tweens are killed first so that repeated resets do not stack them. Y restarts
        /// from the start every moveDuration while X swings back and forth over weaveDuration,
        /// which gives a weaving rise.
        /// </summary>
        public void Reset () {
            trans.DOKill ();
            trans.position = initPos;
            trans
                .DOMoveY (moveTo.y, moveDuration)
                .SetLoops (-1, LoopType.Restart)
                .SetEase (Ease.Linear);
            trans
                .DOMoveX (moveTo.x, weaveDuration)
                .SetLoops (-1, LoopType.Yoyo)
                .SetEase (Ease.Linear);
        }
        public void Stop () {
            trans.DOPause ();
        }
    }
}
