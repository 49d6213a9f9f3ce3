// Stand-in for the DOTween tweening plug-in (DG.Tweening), written for this project: only what the game's scripts call.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum LoopType { Restart, Yoyo }

    /// <summary>Flash is approximated as Linear.</summary>
    public enum Ease { Linear, OutSine, InOutSine, OutQuad, Flash }

    /// <summary>
    /// A running animation of one value. Start values are captured when the tween first starts
    /// (after its delay); Restart and Rewind go back to those captured values.
    /// </summary>
    public abstract class Tween
    {
        internal readonly object target;
        internal readonly float duration;
        readonly Action setup;          // captures the start values
        readonly Action<float> apply;   // writes the value for an eased progress (0 = start, 1 = end)

        internal float delay;
        internal int loops = 1;         // -1 = forever
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal AnimationCurve curve;
        internal bool isRelative, isIndependentUpdate, autoKill = true;
        internal TweenCallback onStart, onComplete;

        internal bool active = true, playing = true;
        bool backwards, complete, captured, startFired;
        float delayElapsed, position;   // position: time inside the current loop
        int loopIndex;

        internal Tween(object target, float duration, Action setup, Action<float> apply)
        {
            this.target = target;
            this.duration = duration;
            this.setup = setup;
            this.apply = apply;
            captured = setup == null;   // no setup: start values were taken at creation
            DOTween.tweens.Add(this);
        }

        public void Pause() { playing = false; }

        public void Play() { if (active && !complete) playing = true; }

        public void PlayForward()
        {
            if (!active) return;
            backwards = false;
            if (!complete) playing = true;
        }

        public void PlayBackwards()
        {
            if (!active) return;
            backwards = true;
            complete = false;
            playing = position > 0f || loopIndex > 0;
        }

        /// <summary>Back to the start values (and delay), then plays.</summary>
        public void Restart() { Rewind(); if (active) playing = true; }

        /// <summary>Back to the start values (and delay), paused.</summary>
        public void Rewind()
        {
            if (!active) return;
            playing = backwards = complete = false;
            delayElapsed = position = 0f;
            loopIndex = 0;
            if (captured) Apply();
        }

        public void Kill(bool complete = false)
        {
            if (!active) return;
            if (complete) Complete();
            if (!active) return;
            active = playing = false;
            DOTween.tweens.Remove(this);
        }

        /// <summary>Jumps to the end and fires OnComplete. Tweens that loop forever cannot complete.</summary>
        internal void Complete()
        {
            if (!active || complete || loops < 0) return;
            if (Begin()) Finish();
        }

        internal void Update(float dt)
        {
            if (!active || !playing) return;
            if (!backwards && delayElapsed < delay)
            {
                delayElapsed += dt;
                if (delayElapsed < delay) return;
                dt = delayElapsed - delay;
                delayElapsed = delay;
            }
            if (!Begin() || !playing) return;
            if (duration <= 0f) { Finish(); return; }

            if (!backwards)
            {
                position += dt;
                while (position >= duration)
                {
                    if (loops >= 0 && loopIndex >= loops - 1) { Finish(); return; }
                    position -= duration;
                    loopIndex++;
                }
            }
            else
            {
                position -= dt;
                while (position <= 0f)
                {
                    if (loopIndex == 0) { position = 0f; playing = false; break; }
                    position += duration;
                    loopIndex--;
                }
            }
            Apply();
        }

        /// <summary>Captures the start values and fires OnStart the first time; false if the tween died.</summary>
        bool Begin()
        {
            if (!captured)
            {
                captured = true;
                if (!Guard(setup, true)) return false;
            }
            if (!startFired)
            {
                startFired = true;
                if (onStart != null) Guard(() => onStart(), false);
            }
            return active;
        }

        void Finish()
        {
            position = duration;
            if (loops > 0) loopIndex = loops - 1;
            complete = true;
            playing = false;
            Apply();
            if (!active) return;
            if (onComplete != null) Guard(() => onComplete(), false);
            if (autoKill && complete) Kill();
        }

        void Apply()
        {
            float t = duration > 0f ? position / duration : 1f;
            if (loopType == LoopType.Yoyo && (loopIndex & 1) == 1) t = 1f - t;
            float e = curve != null ? curve.Evaluate(t) : t <= 0f ? 0f : t >= 1f ? 1f : Evaluate(ease, t);
            Guard(() => apply(e), true);
        }

        /// <summary>Runs game code like DOTween's safe mode: an exception is logged, not thrown (and kills the tween if killOnError).</summary>
        bool Guard(Action action, bool killOnError)
        {
            try { action(); return true; }
            catch (Exception e)
            {
                Debug.LogException(e);
                if (killOnError) Kill();
                return false;
            }
        }

        static float Evaluate(Ease ease, float t)
        {
            const float halfPi = MathF.PI / 2f;
            switch (ease)
            {
                case Ease.Linear: case Ease.Flash: return t;
                case Ease.OutSine: return MathF.Sin(t * halfPi);
                case Ease.InOutSine: return (1f - MathF.Cos(MathF.PI * t)) / 2f;
                default: return 1f - (1f - t) * (1f - t); // OutQuad
            }
        }
    }

    public class Tweener : Tween
    {
        internal Tweener(object target, float duration, Action setup, Action<float> apply) : base(target, duration, setup, apply) { }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();

        /// <summary>Called once per frame by the engine loop: advances every live tween.</summary>
        internal static void Tick(float scaledDelta, float unscaledDelta)
        {
            foreach (var t in tweens.ToArray())
            {
                if (!t.active) continue;
                if (t.target is UnityEngine.Object o && o == null) { t.Kill(); continue; }
                t.Update(t.isIndependentUpdate ? unscaledDelta : scaledDelta);
            }
        }

        /// <summary>Runs action on every live tween whose target is target; returns how many.</summary>
        internal static int ForTarget(object target, Action<Tween> action)
        {
            int n = 0;
            foreach (var t in tweens.ToArray())
            {
                if (!t.active || !ReferenceEquals(t.target, target)) continue;
                action(t);
                n++;
            }
            return n;
        }
    }
}
