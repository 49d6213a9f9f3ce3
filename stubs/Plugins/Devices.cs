// Stand-ins for the Nice Vibrations and Lean Touch plug-ins, written for this project from their callers. A haptic
// motor is a device: a haptic is logged. Touch input comes from the host (EngineHost.Tap).
using System;
using UnityEngine;

namespace MoreMountains.NiceVibrations
{
    public enum HapticTypes { Success, Warning, HeavyImpact }

    public static class MMVibrationManager
    {
        public static void Haptic(HapticTypes type) => Console.WriteLine("haptic: " + type);
    }
}

namespace Lean.Touch
{
    public class LeanFinger
    {
        public Vector2 ScreenPosition;
        public bool IsOverGui;
    }

    public class LeanTouch : MonoBehaviour
    {
        public static event Action<LeanFinger> OnFingerTap;

        /// <summary>Host side: a finger tapped.</summary>
        public static void RaiseTap(LeanFinger finger) => OnFingerTap?.Invoke(finger);

        internal static void Reset() => OnFingerTap = null;
    }
}
