/*
 * Converts between Color and an int that holds red in its low byte, green in the next byte and
 * blue in the third.
 */
using System.Drawing;

namespace FenveNix.IxveMex
{
    class Tools
    {
        /// <summary>
        /// For example, 65793 = 1 + 256 + 65536 gives r, g and b all equal to 1.
        /// </summary>
        public static Color ColorFromInt(int intValue)
        {
            int r = intValue & 255;
            intValue = intValue / 256;

            int g = intValue & 255;
            intValue = intValue / 256;

            int b = intValue & 255;
            intValue = intValue / 256;

            return Color.FromArgb(r, g, b);

        }

        public static int IntFromColor(Color colorValue)
        {
            // Alpha is dropped, so round-tripping a translucent color makes it opaque.
            return (colorValue.R) + 256 * (colorValue.G) + 65536 * colorValue.B;
        }
    }
}
