/*
 * Prefixes each message with a level tag and a caller tag, then writes it to the Unity console in
 * the form "[ TAN I ]tag : message". Because of the Conditional attributes, calls to Info and
 * Color are compiled only when TAN_INFO is defined, and calls to Debug only when TAN_DEBUG is
 * defined. This includes evaluating their arguments. Warning and Error are always compiled.
 */
using UnityEngine;
using System.Diagnostics;

namespace Tan.Test
{
	public class Logger 
	{
        internal static readonly string PrefixTanInfo = "[ TAN I ]";
        internal static readonly string PrefixTanWarning = "[ TAN W ]";
        internal static readonly string PrefixTanError = "[ TAN E ]";
        internal static readonly string PrefixTanDebug = "[ TAN D ]";

        [Conditional("TAN_INFO")]
        internal static void Info(string message, string tag = "")
        {
            UnityEngine.Debug.Log(PrefixTanInfo + tag + " : " + message);
        }

        [Conditional("TAN_INFO")]
        internal static void Color(Color color, string tag = "")
        {
            string colorInfoMessage = string.Empty;
            // Channels in the 0 to 1 range are scaled to 0 to 255 and truncated, so 0.5 becomes
            // 127.
            int r = (int)(color.r * 255);
            int g = (int)(color.g * 255);
            int b = (int)(color.b * 255);
            int a = (int)(color.a * 255);
            colorInfoMessage = "RGBA " + r + " " + g + " " + b + " " + a;
            UnityEngine.Debug.Log(PrefixTanInfo + tag + " : " + colorInfoMessage);
        }

		internal static void Warning(string message, string tag = "")
		{
			UnityEngine.Debug.LogWarning(PrefixTanWarning + tag + " : " + message);
		}

		internal static void Error(string message, string tag = "")
		{
			UnityEngine.Debug.LogError(PrefixTanError + tag + " : " + message);
		}

        [Conditional("TAN_DEBUG")]
        internal static void Debug(string message, string tag = "")
        {
            UnityEngine.Debug.Log(PrefixTanDebug + tag + " : " + message);
        }
	}
}
