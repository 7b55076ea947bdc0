/*
 * Holds one fixed, ordered list of 70 colours, each built from a single 32-bit literal through
 * Color.FromArgb. The list is created once, when the class is first used, and exposed as a shared
 * static field; nothing here reads from it or picks a colour.
 */
using System.Collections.Generic;

using WelreLio.Graphics;

namespace WelreLio.Client
{
	/// <summary>
	/// A static holder only: it has no methods, so any lookup by position or by value happens in
	/// callers.
	/// </summary>
	public static class SimpleColorPalette
	{
		/// <summary>
		/// readonly fixes only the field's reference. The List itself can still be added to,
		/// removed from or reordered, and there is one instance, so any such change is seen by all
		/// code reading COLORS. Entries keep the order written below, so as long as nobody mutates
		/// the list, a given index always yields the same colour.
		/// </summary>
		public static readonly List<Color> COLORS = new List<Color>
		{
			Color.FromArgb(0xFFFFE3BB),
			Color.FromArgb(0xFFF1C482),
			Color.FromArgb(0xFFC8A46D),
			Color.FromArgb(0xFF9C7645),
			Color.FromArgb(0xFF7F5926),
			Color.FromArgb(0xFF6E5023),
			Color.FromArgb(0xFF5B3715),
			Color.FromArgb(0xFFFFE0E0),
			Color.FromArgb(0xFFFFB0B0),
			Color.FromArgb(0xFFFF7070),
			Color.FromArgb(0xFFFF0000),
			Color.FromArgb(0xFFCC0000),
			Color.FromArgb(0xFF800000),
			Color.FromArgb(0xFF400000),
			Color.FromArgb(0xFFFFF0AA),
			Color.FromArgb(0xFFFFE050),
			Color.FromArgb(0xFFFFBB16),
			Color.FromArgb(0xFFFF8000),
			Color.FromArgb(0xFFDD5800),
			Color.FromArgb(0xFFAA3D00),
			Color.FromArgb(0xFF662900),
			Color.FromArgb(0xFFFFFFD0),
			Color.FromArgb(0xFFFFFFA0),
			Color.FromArgb(0xFFFFFF00),
			Color.FromArgb(0xFFE0E000),
			Color.FromArgb(0xFFC0C000),
			Color.FromArgb(0xFF909000),
			Color.FromArgb(0xFF606000),
			Color.FromArgb(0xFFD0FFD0),
			Color.FromArgb(0xFFA0FFA0),
			Color.FromArgb(0xFF00FF00),
			Color.FromArgb(0xFF00E000),
			Color.FromArgb(0xFF00C000),
			Color.FromArgb(0xFF009000),
			Color.FromArgb(0xFF006000),
			Color.FromArgb(0xFFD0FFFF),
			Color.FromArgb(0xFFA0FFFF),
			Color.FromArgb(0xFF00FFFF),
			Color.FromArgb(0xFF00E0E0),
			Color.FromArgb(0xFF00C0C0),
			Color.FromArgb(0xFF009090),
			Color.FromArgb(0xFF006060),
			Color.FromArgb(0xFFD8E0FF),
			Color.FromArgb(0xFFA0C0FF),
			Color.FromArgb(0xFF8098FF),
			Color.FromArgb(0xFF6070FF),
			Color.FromArgb(0xFF5058FF),
			Color.FromArgb(0xFF0000FF),
			Color.FromArgb(0xFF000080),
			Color.FromArgb(0xFFDAB8FF),
			Color.FromArgb(0xFFD098FF),
			Color.FromArgb(0xFFC040FF),
			Color.FromArgb(0xFF9830FF),
			Color.FromArgb(0xFF7020D0),
			Color.FromArgb(0xFF3800B8),
			Color.FromArgb(0xFF200060),
			Color.FromArgb(0xFFFFCCFF),
			Color.FromArgb(0xFFFF90FF),
			Color.FromArgb(0xFFFF00FF),
			Color.FromArgb(0xFFD000D0),
			Color.FromArgb(0xFFA000A0),
			Color.FromArgb(0xFF700070),
			Color.FromArgb(0xFF400040),
			Color.FromArgb(0xFFFFFFFF),
			Color.FromArgb(0xFFE6E6E6),
			Color.FromArgb(0xFFC0C0C0),
			Color.FromArgb(0xFF7E7E7E),
			Color.FromArgb(0xFF5A5A5A),
			Color.FromArgb(0xFF343434),
			Color.FromArgb(0xFF000000)
		};
	}
}
