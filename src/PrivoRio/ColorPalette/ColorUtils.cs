/*
 * Converts between Color32 and six-digit uppercase RGB hex strings with no leading '#'. Alpha is
 * dropped when encoding and set to 255 when decoding.
 */
using UnityEngine;

namespace PrivoRio.ColorPalette
{
	public static class ColorUtils
	{
		public static string ColorToHex(Color32 color)
		{
			return color.r.ToString("X2") + color.g.ToString("X2") + color.b.ToString("X2");
		}

		public static Color32 HexToColor(string hex)
		{
			// Hex needs at least six characters, or Substring throws.
			byte r = byte.Parse(hex.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
			byte g = byte.Parse(hex.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
			byte b = byte.Parse(hex.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
			return new Color32(r, g, b, 255);
		}
	}
}
