/*
 * Holds app-wide settings as a singleton component. On wake it applies the configured frame rate
 * and makes sure a play-time counter and a launch counter sit on the same GameObject. The
 * read-only properties expose those counters' values. A property read before Awake adds its
 * counter lazily, so callers get values either way.
 */
using UnityEngine;

namespace Tan.Application
{
    public class Config : Pattern.Singleton<Config>
    {
        /// <summary>
        /// Adding a counter here runs its Awake at once, so the stored total is loaded before it is
        /// read.
        /// </summary>
        public int TotalPlayTime
        {
            get
            {
                if (playTimeCounter == null)
                {
                    playTimeCounter = gameObject.AddComponent<PlayTimeCounter>();
                }
                return playTimeCounter.TotalPlayTime;
            }
        }

        public int PlayTime
        {
            get
            {
                if (playTimeCounter == null)
                {
                    playTimeCounter = gameObject.AddComponent<PlayTimeCounter>();
                }
                return playTimeCounter.PlayTime;
            }
        }

        /// <summary>
        /// The first read can add LaunchAppCounter, whose Awake increments the stored launch count.
        /// </summary>
        public int launchCount
        {
            get
            {
                if (launchAppCounter == null)
                {
                    launchAppCounter = gameObject.AddComponent<LaunchAppCounter>();
                }
                return launchAppCounter.Count;
            }
        }

        public Vector2 TargetResolution => targetResolution;

        /// <summary>
        /// Applied once, in Awake, to Application.targetFrameRate.
        /// </summary>
        [SerializeField] private int targetFrameRate = 60;
        /// <summary>
        /// Only exposed through TargetResolution; nothing here applies it to the screen.
        /// </summary>
        [SerializeField] private Vector2 targetResolution;

        internal PlayTimeCounter playTimeCounter;
        private LaunchAppCounter launchAppCounter;

        protected Config() { }

        private void Awake()
        {
            // A getter read before Awake has already added its counter.
            if (playTimeCounter == null)
            {
                playTimeCounter = gameObject.AddComponent<PlayTimeCounter>();
            }
            if (launchAppCounter == null)
            {
                launchAppCounter = gameObject.AddComponent<LaunchAppCounter>();
            }

            UnityEngine.Application.targetFrameRate = targetFrameRate;
        }
    }
}
