// Stand-in for the Xwt UI toolkit (headless): the enumerations the project's code names.
using System;

namespace Xwt
{
	public enum Orientation { Horizontal, Vertical }
	public enum WidgetPlacement { Fill, Start, Center, End, }
	public enum Alignment { Start, Center, }
	public enum WrapMode { None, Word, Character, }
	public enum ScrollPolicy { Always, Automatic, Never }
	public enum CheckBoxState { Off, On, }
	public enum WindowState { Normal, Minimized, Maximized, FullScreen, Iconified }
	public enum PointerButton { Left = 1, Right = 3, }
	public enum ToolkitType { Wpf, XamMac, Other }
	public enum ButtonStyle { Normal, Flat, AlwaysBorderless }
	public enum NativeWidgetSizing { External }

	[Flags]
	public enum ModifierKeys { None = 0, Shift = 1, Control = 2, Alt = 4, Command = 8 }
}
