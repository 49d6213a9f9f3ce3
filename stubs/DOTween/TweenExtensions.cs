// Stand-in for the DOTween tweening plug-in (DG.Tweening), written for this project: only what the game's scripts call.
using System;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>Chainable settings; they take effect when the tween starts, so set them right after creating it.</summary>
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; t.curve = null; return t; }
        public static T SetEase<T>(this T t, AnimationCurve animCurve) where T : Tween { t.curve = animCurve; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t.loops = loops < 0 ? -1 : loops == 0 ? 1 : loops;
            t.loopType = loopType;
            return t;
        }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween { t.isRelative = isRelative; return t; }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.isIndependentUpdate = isIndependentUpdate; return t; }
        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { t.onStart = action; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }

    /// <summary>Shortcuts that create a playing tween (target: the object they are called on) and by-target controls.</summary>
    public static class ShortcutExtensions
    {
        // ---- builders shared with the components ----

        internal static Tweener FloatTo(object target, float duration, Func<float> get, Action<float> set, float end)
        {
            float from = 0f, to = 0f;
            Tweener t = null;
            t = new Tweener(target, duration,
                () => { from = get(); to = t.isRelative ? from + end : end; },
                e => set(from + (to - from) * e));
            return t;
        }

        internal static Tweener VectorTo(object target, float duration, Func<Vector3> get, Action<Vector3> set, Vector3 end)
        {
            Vector3 from = Vector3.zero, to = Vector3.zero;
            Tweener t = null;
            t = new Tweener(target, duration,
                () => { from = get(); to = t.isRelative ? from + end : end; },
                e => set(from + (to - from) * e));
            return t;
        }

        /// <summary>Euler rotation: absolute end values take the shortest way, relative ones turn the full amount.</summary>
        internal static Tweener RotateTo(Transform target, float duration, bool local, Vector3 end)
        {
            Vector3 from = Vector3.zero, to = Vector3.zero;
            Tweener t = null;
            t = new Tweener(target, duration,
                () =>
                {
                    from = local ? target.localEulerAngles : target.eulerAngles;
                    to = t.isRelative ? from + end
                        : from + new Vector3(Shortest(end.x - from.x), Shortest(end.y - from.y), Shortest(end.z - from.z));
                },
                e =>
                {
                    var q = Quaternion.Euler(from + (to - from) * e);
                    if (local) target.localRotation = q; else target.rotation = q;
                });
            return t;
        }

        static float Shortest(float degrees)
        {
            degrees %= 360f;
            return degrees > 180f ? degrees - 360f : degrees < -180f ? degrees + 360f : degrees;
        }

        enum Channel { Position, Scale, Rotation }

        /// <summary>Adds offset(progress) to the local value captured at start; offset(1) is zero, so it ends where it began.</summary>
        static Tweener Vibrate(Transform target, float duration, Channel channel, Action prepare, Func<float, Vector3> offset)
        {
            Vector3 start = Vector3.zero;
            Quaternion startRotation = Quaternion.identity;
            return new Tweener(target, duration,
                () =>
                {
                    prepare?.Invoke();
                    if (channel == Channel.Position) start = target.localPosition;
                    else if (channel == Channel.Scale) start = target.localScale;
                    else { startRotation = target.localRotation; start = startRotation.eulerAngles; }
                },
                e =>
                {
                    Vector3 o = e >= 1f ? Vector3.zero : offset(e);
                    if (channel == Channel.Position) target.localPosition = start + o;
                    else if (channel == Channel.Scale) target.localScale = start + o;
                    else target.localRotation = e >= 1f ? startRotation : Quaternion.Euler(start + o);
                });
        }

        /// <summary>vibrato swings that decay to zero; the swings against punch are scaled by elasticity.</summary>
        static Tweener Punch(Transform target, Channel channel, Vector3 punch, float duration, int vibrato, float elasticity)
        {
            int n = Math.Max(1, vibrato);
            return Vibrate(target, duration, channel, null, e =>
            {
                if (e <= 0f) return Vector3.zero;
                float x = e * n;
                int swing = Math.Min((int)x, n - 1);
                float amount = MathF.Sin(MathF.PI * x) * (1f - (float)swing / n);
                if ((swing & 1) == 1) amount *= elasticity;
                return punch * amount;
            });
        }

        /// <summary>Random points (UnityEngine.Random) that shrink to zero, vibrato of them over the duration.</summary>
        static Tweener Shake(Transform target, Channel channel, float duration, float strength, int vibrato, float randomness)
        {
            // Strength here always shrinks to zero over the shake; DOTween's own shake shortcuts
            // also take a fadeOut flag that can keep full strength, and no such choice exists in
            // this stub.
            int n = Math.Max(2, vibrato);
            var points = new Vector3[n + 1];
            return Vibrate(target, duration, channel,
                () =>
                {
                    float angle = UnityEngine.Random.Range(0f, 360f);
                    for (int i = 1; i < n; i++)
                    {
                        float size = strength * (1f - (float)i / n), rad = angle * MathF.PI / 180f;
                        points[i] = channel == Channel.Rotation
                            ? new Vector3(0f, 0f, size * MathF.Cos(rad))
                            : new Vector3(size * MathF.Cos(rad), size * MathF.Sin(rad), 0f);
                        angle += 180f + UnityEngine.Random.Range(-randomness, randomness);
                    }
                },
                e =>
                {
                    float x = Math.Clamp(e, 0f, 1f) * n;
                    int i = Math.Min((int)x, n - 1);
                    return points[i] + (points[i + 1] - points[i]) * (x - i);
                });
        }

        // ---- Transform ----

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
            => VectorTo(target, duration, () => target.position, v => target.position = v, endValue);

        public static Tweener DOMoveX(this Transform target, float endValue, float duration)
            => FloatTo(target, duration, () => target.position.x, f => { var p = target.position; p.x = f; target.position = p; }, endValue);

        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
            => FloatTo(target, duration, () => target.position.y, f => { var p = target.position; p.y = f; target.position = p; }, endValue);

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
            => FloatTo(target, duration, () => target.localPosition.x, f => { var p = target.localPosition; p.x = f; target.localPosition = p; }, endValue);

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
            => FloatTo(target, duration, () => target.localPosition.y, f => { var p = target.localPosition; p.y = f; target.localPosition = p; }, endValue);

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
            => RotateTo(target, duration, false, endValue);

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration)
            => RotateTo(target, duration, true, endValue);

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
            => VectorTo(target, duration, () => target.localScale, v => target.localScale = v, endValue);

        public static Tweener DOScale(this Transform target, float endValue, float duration)
            => DOScale(target, new Vector3(endValue, endValue, endValue), duration);

        public static Tweener DOScaleX(this Transform target, float endValue, float duration)
            => FloatTo(target, duration, () => target.localScale.x, f => { var s = target.localScale; s.x = f; target.localScale = s; }, endValue);

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
            => FloatTo(target, duration, () => target.localScale.y, f => { var s = target.localScale; s.y = f; target.localScale = s; }, endValue);

        /// <summary>Punches localPosition (snapping is ignored).</summary>
        public static Tweener DOPunchPosition(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1, bool snapping = false)
            => Punch(target, Channel.Position, punch, duration, vibrato, elasticity);

        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
            => Punch(target, Channel.Scale, punch, duration, vibrato, elasticity);

        public static Tweener DOPunchRotation(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
            => Punch(target, Channel.Rotation, punch, duration, vibrato, elasticity);

        /// <summary>Shakes localPosition in the x/y plane.</summary>
        public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1, int vibrato = 10, float randomness = 90)
            => Shake(target, Channel.Position, duration, strength, vibrato, randomness);

        /// <summary>Shakes the local rotation around z (the game is 2D).</summary>
        public static Tweener DOShakeRotation(this Transform target, float duration, float strength = 90, int vibrato = 10, float randomness = 90)
            => Shake(target, Channel.Rotation, duration, strength, vibrato, randomness);

        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration)
            => FloatTo(target, duration, () => target.anchoredPosition.x, f => { var p = target.anchoredPosition; p.x = f; target.anchoredPosition = p; }, endValue);

        // ---- alpha fades ----

        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
            => FloatTo(target, duration, () => target.color.a, f => { var c = target.color; c.a = f; target.color = c; }, endValue);

        public static Tweener DOFade(this UnityEngine.UI.Graphic target, float endValue, float duration)
            => FloatTo(target, duration, () => target.color.a, f => { var c = target.color; c.a = f; target.color = c; }, endValue);

        public static Tweener DOFade(this Material target, float endValue, float duration)
            => FloatTo(target, duration, () => target.color.a, f => { var c = target.color; c.a = f; target.color = c; }, endValue);

        // ---- by-target controls: every live tween whose target is this object ----

        public static int DOKill(this Component target, bool complete = false) => DOTween.ForTarget(target, t => t.Kill(complete));
        public static int DOPause(this Component target) => DOTween.ForTarget(target, t => t.Pause());
        /// <summary>
        /// DOTween's DOComplete also takes a withCallbacks flag; this stub has no such parameter,
        /// so callers cannot pass one.
        /// </summary>
        public static int DOComplete(this Component target) => DOTween.ForTarget(target, t => t.Complete());
    }
}
