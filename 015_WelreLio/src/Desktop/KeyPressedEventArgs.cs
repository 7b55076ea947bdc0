/*
 * Carries one key press, its modifiers and whether it is an auto-repeat; Handled starts false for
 * a handler to set.
 */
namespace WelreLio.Desktop
{
	/// <summary>
	/// Key press event data
	/// </summary>
	public class KeyPressedEventArgs : System.EventArgs
	{
		public Xwt.KeyboardKey Key;
		public Xwt.KeyboardKeyModifiers Modifiers;
		public bool IsRepeat;
		public bool Handled;
		public KeyPressedEventArgs(Xwt.KeyboardKey key, Xwt.KeyboardKeyModifiers modifiers, bool isRepeat)
		{
			Key = key;
			Modifiers = modifiers;
			IsRepeat = isRepeat;
		}
	}
}
