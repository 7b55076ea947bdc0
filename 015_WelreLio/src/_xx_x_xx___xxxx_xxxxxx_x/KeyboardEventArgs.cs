/*
 * Carries one key press with its modifiers and repeat flag; Handled starts false and is left for
 * listeners to set.
 */
using System;
using Xwt;

// ReSharper disable once CheckNamespace
namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x
{
	public class KeyboardEventArgs : EventArgs
	{
		public KeyboardKey Key;
		public KeyboardKeyModifiers Modifiers;
		public bool IsRepeat;
		public bool Handled;

		public KeyboardEventArgs(KeyboardKey key, KeyboardKeyModifiers modifiers, bool isRepeat)
		{
			Key = key;
			Modifiers = modifiers;
			IsRepeat = isRepeat;
		}
	}
}
