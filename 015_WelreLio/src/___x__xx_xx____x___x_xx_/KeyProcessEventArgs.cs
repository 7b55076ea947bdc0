/*
 * Carries one keyboard event (key, modifiers and whether it is a repeat) plus a Handled flag that
 * handlers set to stop further processing.
 */
using System;
using Xwt;

namespace WelreLio.___x__xx_xx____x___x_xx_
{
	public class KeyProcessEventArgs : EventArgs
	{
		public Xwt.KeyboardKey Key;
		public Xwt.KeyboardKeyModifiers Modifiers;
		public bool IsRepeat;
		/// <summary>
		/// Not set by the constructor, so it starts false.
		/// </summary>
		public bool Handled;
		public KeyProcessEventArgs( Xwt.KeyboardKey key, Xwt.KeyboardKeyModifiers modifiers, bool isRepeat )
		{
			Key = key;
			Modifiers = modifiers;
			IsRepeat = isRepeat;
		}
	}
}
