/*
 * Holds a fixed palette of 70 opaque ARGB colours for callers that need visibly different colours.
 * The palette is ten groups of seven shades, and each group runs from lightest to darkest. The
 * last group is greys, from white 0xFFFFFFFF down to black 0xFF000000. All values use alpha 0xFF,
 * so none of them is transparent.
 */
using System.Collections.Generic;
using WelreLio.Drawing;
using Colour = WelreLio.Graphics.ArgbColor;

namespace WelreLio.Client
{
    /// <summary>
    /// A colour's index is group × 7 + shade. For example, index 10 is group 1, shade 3, which is
    /// 0xFFFF0000. The field is readonly, but that only fixes the reference: the list itself can
    /// still be changed, and any change is seen by every caller. Code that picks a colour by index
    /// modulo Count wraps back to the first group after index 69.
    /// </summary>
    public static class ColoursCollection
    {
        /// <summary>
        /// Gets the predefined distinct colours.
        /// </summary>
        public static readonly List<Colour> DistinctColours = new List<Colour>()
        {
            Colour.FromArgb(0xFFFFE3BBu),
                Colour.FromArgb(0xFFF1C482u),
                Colour.FromArgb(0xFFC8A46Du),
                Colour.FromArgb(0xFF9C7645u),
                Colour.FromArgb(0xFF7F5926u),
                Colour.FromArgb(0xFF6E5023u),
                Colour.FromArgb(0xFF5B3715u),

                Colour.FromArgb(0xFFFFE0E0u),
                Colour.FromArgb(0xFFFFB0B0u),
                Colour.FromArgb(0xFFFF7070u),
                Colour.FromArgb(0xFFFF0000u),
                Colour.FromArgb(0xFFCC0000u),
                Colour.FromArgb(0xFF800000u),
                Colour.FromArgb(0xFF400000u),

                Colour.FromArgb(0xFFFFF0AAu),
                Colour.FromArgb(0xFFFFE050u),
                Colour.FromArgb(0xFFFFBB16u),
                Colour.FromArgb(0xFFFF8000u),
                Colour.FromArgb(0xFFDD5800u),
                Colour.FromArgb(0xFFAA3D00u),
                Colour.FromArgb(0xFF662900u),

                Colour.FromArgb(0xFFFFFFD0u),
                Colour.FromArgb(0xFFFFFFA0u),
                Colour.FromArgb(0xFFFFFF00u),
                Colour.FromArgb(0xFFE0E000u),
                Colour.FromArgb(0xFFC0C000u),
                Colour.FromArgb(0xFF909000u),
                Colour.FromArgb(0xFF606000u),

                Colour.FromArgb(0xFFD0FFD0u),
                Colour.FromArgb(0xFFA0FFA0u),
                Colour.FromArgb(0xFF00FF00u),
                Colour.FromArgb(0xFF00E000u),
                Colour.FromArgb(0xFF00C000u),
                Colour.FromArgb(0xFF009000u),
                Colour.FromArgb(0xFF006000u),

                Colour.FromArgb(0xFFD0FFFFu),
                Colour.FromArgb(0xFFA0FFFFu),
                Colour.FromArgb(0xFF00FFFFu),
                Colour.FromArgb(0xFF00E0E0u),
                Colour.FromArgb(0xFF00C0C0u),
                Colour.FromArgb(0xFF009090u),
                Colour.FromArgb(0xFF006060u),

                Colour.FromArgb(0xFFD8E0FFu),
                Colour.FromArgb(0xFFA0C0FFu),
                Colour.FromArgb(0xFF8098FFu),
                Colour.FromArgb(0xFF6070FFu),
                Colour.FromArgb(0xFF5058FFu),
                Colour.FromArgb(0xFF0000FFu),
                Colour.FromArgb(0xFF000080u),

                Colour.FromArgb(0xFFDAB8FFu),
                Colour.FromArgb(0xFFD098FFu),
                Colour.FromArgb(0xFFC040FFu),
                Colour.FromArgb(0xFF9830FFu),
                Colour.FromArgb(0xFF7020D0u),
                Colour.FromArgb(0xFF3800B8u),
                Colour.FromArgb(0xFF200060u),

                Colour.FromArgb(0xFFFFCCFFu),
                Colour.FromArgb(0xFFFF90FFu),
                Colour.FromArgb(0xFFFF00FFu),
                Colour.FromArgb(0xFFD000D0u),
                Colour.FromArgb(0xFFA000A0u),
                Colour.FromArgb(0xFF700070u),
                Colour.FromArgb(0xFF400040u),

                Colour.FromArgb(0xFFFFFFFFu),
                Colour.FromArgb(0xFFE6E6E6u),
                Colour.FromArgb(0xFFC0C0C0u),
                Colour.FromArgb(0xFF7E7E7Eu),
                Colour.FromArgb(0xFF5A5A5Au),
                Colour.FromArgb(0xFF343434u),
                Colour.FromArgb(0xFF000000u),
            };
    }
}
