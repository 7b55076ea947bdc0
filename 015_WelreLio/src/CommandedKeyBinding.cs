/*
 * Key binding that pairs a keyboard key with modifier keys; the parameterless constructor leaves
 * both at their defaults for later assignment.
 */
using Xwt;
using Xwt.Drawing;
using WelreLio.Print;
using WelreLio.MainWindows.Controller;

namespace WelreLio
{
	public class CommandedKeyBinding : IInputBinding
	{
		public KeyboardKey Key { get; set; }
		public KeyboardKeyModifiers Modifiers { get; set; }

		public CommandedKeyBinding (KeyboardKeyModifiers modifiers, KeyboardKey key)
		{
			Key = key;
			Modifiers = modifiers;
		}
		public CommandedKeyBinding ()
		{
		}
	}
}
