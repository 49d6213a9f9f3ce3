/*
 * Refreshes the colors of every active ColorPaletteObject in the loaded scenes by calling
 * updateColor on each one.
 */
using UnityEngine;

namespace PrivoRio.ColorPalette
{
	public static class PaletteUtils
	{
		public static void UpdatePaletteObjectsInCurrentScene()
		{
			ColorPaletteObject[] cpObject = GameObject.FindObjectsOfType<ColorPaletteObject>();

			foreach(ColorPaletteObject cpO in cpObject)
				cpO.updateColor();
		}

		public static void SavePalettes(ColorPaletteData paletteData)
		{
		}
	}
}
