// Stand-in for the DOTween tweening plug-in (DG.Tweening, DOTween Pro components), written for this project: only what the game's scripts call.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace DG.Tweening
{
    /// <summary>
    /// Base of the tween components: the tween is built paused on first access to <see cref="tween"/> (again after a
    /// kill), played from its start each time the object is enabled when autoPlay, and never auto-killed.
    /// </summary>
    public abstract class ABSAnimationComponent : MonoBehaviour
    {
        public float duration = 1;
        public int loops = 1;
        public LoopType loopType;
        public bool autoPlay = true;
        public UnityEvent onComplete = new UnityEvent();

        Tween built;

        protected abstract Tween Build();

        public Tween tween
        {
            get
            {
                if (built == null || !built.active)
                {
                    built = Build();
                    built.Pause();
                    built.autoKill = false;
                    built.SetLoops(loops, loopType).OnComplete(onComplete.Invoke);
                }
                return built;
            }
        }

        void OnEnable() { if (autoPlay) tween.Restart(); }

        public void DOPlay() { tween.Play(); }
        public void DOPause() { tween.Pause(); }
        public void DORestart() { tween.Restart(); }
        public void DOKill() { built?.Kill(); built = null; }
    }

    /// <summary>
    /// Tween set up from public fields.
    /// </summary>
    public class DOTweenAnimation : ABSAnimationComponent
    {
        public enum AnimationType { LocalMove, LocalRotate, Fade }

        public AnimationType animationType;
        public Vector3 endValueV3;
        public float endValueFloat;
        public float delay;
        public Ease easeType = Ease.OutQuad;
        public bool isRelative;

        protected override Tween Build()
        {
            var tr = transform;
            Tweener t;
            switch (animationType)
            {
                case AnimationType.LocalMove: t = ShortcutExtensions.VectorTo(tr, duration, () => tr.localPosition, v => tr.localPosition = v, endValueV3); break;
                case AnimationType.LocalRotate: t = tr.DOLocalRotate(endValueV3, duration); break;
                default: t = GetComponent<SpriteRenderer>().DOFade(endValueFloat, duration); break;
            }
            return t.SetEase(easeType).SetDelay(delay).SetRelative(isRelative);
        }
    }

    /// <summary>
    /// Moves the transform in straight lines, at constant speed, from where it is when the tween is
    /// built through the waypoints.
    /// </summary>
    public class DOTweenPath : ABSAnimationComponent
    {
        public List<Vector3> wps = new List<Vector3>();
        public Ease easeType = Ease.Linear;

        protected override Tween Build()
        {
            var tr = transform;
            var points = new List<Vector3> { tr.position };
            if (wps != null) points.AddRange(wps);
            var lengths = new float[points.Count];   // distance from the start to each point
            for (int i = 1; i < points.Count; i++)
                lengths[i] = lengths[i - 1] + Vector3.Distance(points[i - 1], points[i]);
            float total = lengths[lengths.Length - 1];

            var t = new Tweener(tr, duration, null, e =>
            {
                float d = Mathf.Clamp01(e) * total;
                int i = 1;
                while (i < points.Count - 1 && lengths[i] < d) i++;
                Vector3 p = points.Count == 1 ? points[0]
                    : Vector3.LerpUnclamped(points[i - 1], points[i], lengths[i] > lengths[i - 1] ? (d - lengths[i - 1]) / (lengths[i] - lengths[i - 1]) : 1f);
                tr.position = p;
            });
            return t.SetEase(easeType);
        }
    }
}
