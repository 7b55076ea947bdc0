using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;

namespace WelreLio.___x__xx_xx____x___x_xx_
{
	//ProcessModal should be used to process key in main cycle
	public static class ModalWindows
	{
		static List<ModalWindow> openWindows = new List<ModalWindow>();

		public static void Register(ModalWindow window)
		{
			openWindows.Add( window );
		}

		public static void Unregister(ModalWindow window)
		{
			openWindows.Remove( window );
		}

		public static bool IsCancelKey(KeyboardKey key)
		{
			return key.ConsoleKey == ConsoleKey.Escape ||
				   key.ConsoleKey == ConsoleKey.OemPeriod && Keyboard.CurrentModifiers.HasFlag( ModifierKeys.Command );
		}

		public static bool ProcessModal(KeyboardKey key)
		{
			if (IsCancelKey( key ))
			{
				if (_xx_x_xxxx_xx_x_x___._x_xx__x_xxxx_xx___x___())
					return true;
				if (__x__xxx______x_x_x_____.__x___xxxxx_x__x______x != null)
					__x__xxx______x_x_x_____.__x___xxxxx_x__x______x.____x_xxxx__x_xxxx_x____();
			}
			if (openWindows.Count <= 0)
				return false;
			var top = openWindows[openWindows.Count - 1];
			return top.KeyPressedHandler != null && top.KeyPressedHandler( key );
		}
	}
}
