/*
 * Moves localPosition from fromLocalPos toward toLocalPos over duration seconds, shaped by
 * animCurve, once or looping, on scaled or unscaled time. Play restarts from the start, also on
 * enable when playOnEnable is set; Stop freezes it in place.
 */
using UnityEngine;

namespace Tan.Tween
{
    /// <summary>
    /// Moves localPosition from fromLocalPos to toLocalPos along animCurve over duration seconds.
    /// </summary>
    public class PositionTween : MonoBehaviour
    {
        public AnimationCurve animCurve = AnimationCurve.Linear(0, 0, 1, 1);
        public bool isLoop;
        public bool ignoreTimeScale;
        public float duration = 1;
        public Vector3 fromLocalPos;
        public Vector3 toLocalPos;
        public bool playOnEnable;

        private float time;
        private bool isPlaying;

        void OnEnable()
        {
            if (playOnEnable)
            {
                Play();
            }
        }

        void Update()
        {
            if (!isPlaying)
            {
                return;
            }

            time += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
            if (time >= duration)
            {
                if (isLoop)
                {
                    // Looping keeps the overshoot: with duration 1, time 1.2 becomes 0.2.
                    time %= duration;
                }
                else
                {
                    // Clamping lets this last frame land on the curve's end value before playing
                    // stops.
                    time = duration;
                    isPlaying = false;
                }
            }
            // Unclamped lerp lets a curve outside 0 to 1 overshoot the endpoints.
            transform.localPosition = Vector3.LerpUnclamped(fromLocalPos, toLocalPos, animCurve.Evaluate(time / duration));
        }

        /// <summary>
        /// Plays from the start.
        /// </summary>
        public void Play()
        {
            time = 0;
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public bool IsPlaying()
        {
            return isPlaying;
        }
    }
}
