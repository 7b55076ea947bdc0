// Stand-in for the Xwt UI toolkit (headless): the enumerations the project's code names.
using System;

namespace Xwt
{
	public enum Orientation { Horizontal, Vertical }
	public enum WidgetPlacement { Fill, Start, Center, End, Default = Fill }
	public enum Alignment { Start, Center, End }
	public enum WrapMode { None, Word, Character, WordAndCharacter }
	public enum EllipsizeMode { None, Start, Middle, End }
	public enum ScrollPolicy { Always, Automatic, Never }
	public enum CheckBoxState { Off, On, Mixed }
	public enum WindowState { Normal, Minimized, Maximized, FullScreen, Iconified }
	public enum PointerButton { Left = 1, Middle = 2, Right = 3, ExtendedButton1 = 4, ExtendedButton2 = 5 }
	public enum ToolkitType { Wpf, XamMac, Other }
	public enum ButtonStyle { Normal, Flat, AlwaysBorderless }
	public enum SelectionMode { None, Single, Multiple }
	public enum NativeWidgetSizing { External }
	public enum DragDropAction { None = 0, Copy = 1, Move = 2, Link = 4, All = Copy | Move | Link, Default = 8 }

	[Flags]
	public enum ModifierKeys { None = 0, Shift = 1, Control = 2, Alt = 4, Command = 8 }
}
