/*
 * Immutable RGB value whose channels are checked to lie in 0–255 when it is built, then turned
 * into a System.Drawing.Color for the spreadsheet calls.
 */
using System;

namespace ACT.XlsBridge
{
	public sealed class Color
	{
		public Color(int red, int green, int blue)
		{
			if (red < 0 || red > 255 || green < 0 || green > 255 || blue < 0 || blue > 255) {
				throw new ArgumentException();
			}

			Red = red;
			Green = green;
			Blue = blue;
		}

		public System.Drawing.Color CreateColorStructure()
		{
			// FromArgb with three arguments yields a fully opaque colour.
			return System.Drawing.Color.FromArgb(Red, Green, Blue);
		}

		public int Red { get; private set; }
		public int Green { get; private set; }
		public int Blue { get; private set; }
	}
}
