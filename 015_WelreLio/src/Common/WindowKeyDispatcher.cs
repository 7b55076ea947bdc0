/*
 * Routes key presses. A cancel key first closes the topmost popup, and if none closes, cancels the
 * current operation and falls through. The key then goes to the newest registered window's
 * handler.
 */
using System;
using System.Collections.Generic;

namespace WelreLio.Common{
	public static class WindowKeyDispatcher{
		
		static List<SimpleWindow> openWindows = new List<SimpleWindow>();

		public static void Register(SimpleWindow window){
			openWindows.Add(window);
		}

		public static void Unregister(SimpleWindow window){
			openWindows.Remove(window);
		}

		public static bool IsCancelKey(Xwt.KeyboardKey key){
			// && binds tighter than ||, so Escape counts on its own, while the period counts only
			// with Command held.
			return key.ConsoleKey == ConsoleKey.Escape || key.ConsoleKey == ConsoleKey.OemPeriod && Xwt.Keyboard.CurrentModifiers.HasFlag(Xwt.ModifierKeys.Command);
		}

		public static bool HandleKey(Xwt.KeyboardKey key){
			if (IsCancelKey(key)){
				if (WelreLio.Desktop.PopupManager.CloseTopmost()) {
					return true;
				}
				if (WelreLio.Desktop.OperationTracker.Current != null) { 
					WelreLio.Desktop.OperationTracker.Current.Cancel();
				}
			}
			// Returns false when no window is registered or the newest window has no handler.
			if (openWindows.Count > 0) {
				SimpleWindow window = openWindows[openWindows.Count - 1];
				if (window.KeyPressedHandler != null) { 
					return window.KeyPressedHandler(key);
				}
			}
			return false;
        }
	}
}
