/*
 * Caches coroutine yield instructions so repeated waits reuse objects instead of allocating. It
 * keeps shared end-of-frame and fixed-update instances and one WaitForSeconds per distinct
 * duration in a dictionary. WaitForRealSeconds instead polls unscaled realtime every frame, so it
 * keeps counting while timeScale is zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Tan.Coroutine
{
    public static class Yielders
    {
        public static WaitForEndOfFrame EndOfFrame
        {
            get
            {
                return endOfFrame;
            }
        }

        public static WaitForFixedUpdate FixedUpdate
        {
            get
            {
                return fixedUpdate;
            }
        }

        static WaitForEndOfFrame endOfFrame = new WaitForEndOfFrame();
        static WaitForFixedUpdate fixedUpdate = new WaitForFixedUpdate();
        /// <summary>
        /// Keys match only on exact float equality, so durations differing by any amount get
        /// separate entries; 100 is just the initial capacity.
        /// </summary>
        static Dictionary<float, WaitForSeconds> timeInterval = new Dictionary<float, WaitForSeconds>(100, new FloatComparer());

        private class FloatComparer : IEqualityComparer<float>
        {
            bool IEqualityComparer<float>.Equals(float x, float y)
            {
                return x == y;
            }

            int IEqualityComparer<float>.GetHashCode(float obj)
            {
                return obj.GetHashCode();
            }
        }

        public static WaitForSeconds WaitForSeconds(float seconds)
        {
            WaitForSeconds wfs;

            if (!timeInterval.TryGetValue(seconds, out wfs))
            {
                // Creation happens only on a miss, so every later request for that exact duration
                // gets the same instance.
                timeInterval.Add(seconds, wfs = new WaitForSeconds(seconds));
            }
            return wfs;
        }

        /// <summary>
        /// Timescale Independent.
        /// </summary>
        public static IEnumerator WaitForRealSeconds(float time)
        {
            float start = Time.realtimeSinceStartup;
            // With time 1 starting at 5.2, it yields until realtime reaches 6.2, finishing on the
            // first frame at or after that.
            while (Time.realtimeSinceStartup < start + time)
            {
                yield return null;
            }
        }
    }
}
