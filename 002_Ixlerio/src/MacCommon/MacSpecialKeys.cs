/*
 * Tells whether a raw key code is a function, navigation, editing or modifier key. The answer
 * comes from a fixed list that is copied into a set the first time it is asked for.
 */
using System.Collections.Generic;

namespace Ixlerio.MacCommon
{
	internal class MacSpecialKeys
	{
		private static MacKeyCode[] SpecialKeyArray = new MacKeyCode[]
		{
			MacKeyCode.F1, MacKeyCode.F2, MacKeyCode.F3, MacKeyCode.F4, MacKeyCode.F5, MacKeyCode.F6,
			MacKeyCode.F7, MacKeyCode.F8, MacKeyCode.F9, MacKeyCode.F10, MacKeyCode.F11, MacKeyCode.F12,
			MacKeyCode.F13, MacKeyCode.F14, MacKeyCode.F15, MacKeyCode.F16, MacKeyCode.F17, MacKeyCode.F18,
			MacKeyCode.F19, MacKeyCode.LeftArrow, MacKeyCode.RightArrow, MacKeyCode.UpArrow, MacKeyCode.DownArrow, MacKeyCode.Home,
			MacKeyCode.End, MacKeyCode.PageUp, MacKeyCode.PageDown, MacKeyCode.ForwardDelete, MacKeyCode.Help, MacKeyCode.Escape,
			MacKeyCode.Tab, MacKeyCode.Return, MacKeyCode.Delete, MacKeyCode.Command, MacKeyCode.Shift, MacKeyCode.Option
		};

		/// <summary>
		/// Stays null until the first IsSpecialKey call fills it.
		/// </summary>
		private static HashSet<MacKeyCode> specialKeySet = null;

		public static bool IsSpecialKey(ushort keyCode)
		{
			if (specialKeySet == null)
			{
				specialKeySet = new HashSet<MacKeyCode>();
				foreach (MacKeyCode key in SpecialKeyArray)
				{
					specialKeySet.Add(key);
				}
			}
			// The raw code is cast to the enum, so a code that is not in the list returns false.
			return specialKeySet.Contains((MacKeyCode)keyCode);
		}
	}
}
