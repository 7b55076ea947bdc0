/*
 * Keeps a stack of shown modal windows in registration order and routes keys to them. ProcessModal
 * first handles cancel keys by closing the topmost popup or cancelling the current operation, then
 * offers the key to the most recently registered window's handler.
 */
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
			// && binds tighter than ||, so the result is Escape alone, or period only while
			// Command is held.
			return key.ConsoleKey == ConsoleKey.Escape ||
				   key.ConsoleKey == ConsoleKey.OemPeriod && Keyboard.CurrentModifiers.HasFlag( ModifierKeys.Command );
		}

		public static bool ProcessModal(KeyboardKey key)
		{
			if (IsCancelKey( key ))
			{
				// A closed popup consumes the cancel key. If no popup closed, the running
				// operation is cancelled, and the key still goes on to the top window.
				if (global::WelreLio.Desktop.PopupManager.CloseTopmost())
					return true;
				if (global::WelreLio.Desktop.OperationTracker.Current != null)
					global::WelreLio.Desktop.OperationTracker.Current.Cancel();
			}
			if (openWindows.Count <= 0)
				return false;
			// The last registered window is treated as topmost; a window with no handler does not
			// consume any key.
			var top = openWindows[openWindows.Count - 1];
			return top.KeyPressedHandler != null && top.KeyPressedHandler( key );
		}
	}
}
