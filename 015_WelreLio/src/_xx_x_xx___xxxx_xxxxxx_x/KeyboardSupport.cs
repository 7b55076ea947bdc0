/*
 * Routes key presses. KeyboardWindow instances add themselves to a shared list when shown and
 * remove themselves on dispose, and HandleKey passes each key to the handler of the last window
 * shown.
 */
using System;
using System.Collections.Generic;
using Xwt;

// ReSharper disable once CheckNamespace
namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x
{
	public static class KeyboardSupport
	{
		static List<KeyboardWindow> OpenWindows = new List<KeyboardWindow>();

		public static void Register(KeyboardWindow window)
		{
			OpenWindows.Add(window);
		}

		public static void Unregister(KeyboardWindow window)
		{
			OpenWindows.Remove(window);
		}

		/// <summary>
		/// Escape, or Command plus period, counts as cancel.
		/// </summary>
		public static bool IsCancelKey(KeyboardKey key)
		{
			return key.ConsoleKey == ConsoleKey.Escape ||
			       (key.ConsoleKey == ConsoleKey.OemPeriod && Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Command));
		}

		public static bool HandleKey(KeyboardKey key)
		{
			if (IsCancelKey(key))
			{
				// If this helper reports the cancel as consumed, windows never see the key;
				// otherwise the cancel key still falls through to the top window.
				if (_x__xxxx_x_____x__x_x_x_.__x__xxx_x_____x_x___())
				{
					return true;
				}

				if (______xxxxx__x____xxxxxx._xx___xxx___xx_x___ != null)
				{
					______xxxxx__x____xxxxxx._xx___xxx___xx_x___._xx_x___xxxxx__xx__x__xx();
				}
			}

			int n = OpenWindows.Count;
			if (n > 0)
			{
				// The most recently registered window gets the key; if it has no handler, the key
				// counts as not handled.
				KeyboardWindow window = OpenWindows[n - 1];
				return window.KeyPressedHandler != null && window.KeyPressedHandler(key);
			}

			return false;
		}
	}

	public class KeyboardWindow : Window
	{
		public delegate bool KeyPressed(KeyboardKey key);

		public KeyPressed KeyPressedHandler;

		public KeyboardWindow()
		{
			_x__x_x_xx____x____xx_xx.__xx_xxx_x_x__xx__xx_x_x.___xx__x_xx__x_xxx____(this);
		}

		protected override void OnShown()
		{
			base.OnShown();
			KeyboardSupport.Register(this);
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			KeyboardSupport.Unregister(this);
		}
	}
}
