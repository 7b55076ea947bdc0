/*
 * Keeps the shown KeyAwareWindow instances in registration order and routes keys to the most
 * recently registered one.
 */
using System;
using System.Collections.Generic;
using Xwt;
namespace WelreLio.Desktop {
  public static class KeyAwareWindowStack {
    private static List<KeyAwareWindow> openWindows=new List<KeyAwareWindow>();
    public static void Register(KeyAwareWindow window) {
      openWindows.Add(window);
    }
    public static void Unregister(KeyAwareWindow window) {
      openWindows.Remove(window);
    }
    public static bool IsCancelKey(Xwt.KeyboardKey key) {
      return key.ConsoleKey==System.ConsoleKey.Escape||key.ConsoleKey==System.ConsoleKey.OemPeriod&&Xwt.Keyboard.CurrentModifiers.HasFlag(Xwt.ModifierKeys.Command);
    }
    /// <summary>
    /// Escape, or the period key with Command held, first closes the topmost popup, and that
    /// consumes the key. Otherwise it cancels the current operation and still passes the key to the
    /// top window. The result is false when there is no window or no handler.
    /// </summary>
    public static bool HandleKey(Xwt.KeyboardKey key) {
      if(IsCancelKey(key)) {
        if(PopupManager.CloseTopmost())return true;
        if(OperationTracker.Current!=null)OperationTracker.Current.Cancel();
      }
      if(openWindows.Count>0) {
        var topWindow=openWindows[openWindows.Count-1];
        if(topWindow.OnKeyPressed!=null)return topWindow.OnKeyPressed(key);
      }
      return false;
    }
  }
}
