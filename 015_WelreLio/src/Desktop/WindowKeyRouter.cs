/*
 * Keeps shown AppWindows in registration order and sends each key to the most recently registered
 * one. AppWindow calls Register from OnShown and Unregister from Dispose.
 */
namespace WelreLio.Desktop
{
	public static class WindowKeyRouter
	{
		static System.Collections.Generic.List<AppWindow> OpenWindows = new System.Collections.Generic.List<AppWindow>();
		public static void Register(AppWindow window)
		{
			OpenWindows.Add(window);
		}
		public static void Unregister(AppWindow window)
		{
			OpenWindows.Remove(window);
		}
		public static bool IsCancelKey(Xwt.KeyboardKey key)
		{
			return key.ConsoleKey == System.ConsoleKey.Escape || (key.ConsoleKey == System.ConsoleKey.OemPeriod && Xwt.Keyboard.CurrentModifiers.HasFlag(Xwt.ModifierKeys.Command));
		}
		public static bool HandleKey(Xwt.KeyboardKey key)
		{
			// A cancel key first closes the topmost popup and stops there; otherwise it cancels
			// any current operation and still reaches the window handler.
			if (IsCancelKey(key))
			{
				if (PopupManager.CloseTopmost())
				{
					return true;
				}
				if (OperationTracker.Current != null)
				{
					OperationTracker.Current.Cancel();
				}
			}
			if (OpenWindows.Count > 0)
			{
				AppWindow top = OpenWindows[OpenWindows.Count - 1];
				return top.KeyHandler != null && top.KeyHandler(key);
			}
			return false;
		}
	}
}
