/*
 * Routes key presses to the most recently shown KeyHandlingWindow, kept in a static list: windows
 * add themselves when shown and remove themselves when disposed. Escape keys are first offered to
 * other handlers before the top window's delegate runs.
 */
using System;
using System.Collections.Generic;
using Xwt;

namespace WelreLio._xxx__xxxxxx___xx____xx
{
  public class KeyDownEventArgs : EventArgs
  {
    public KeyboardKey Key;
    public KeyboardKeyModifiers Modifiers;
    /// <summary>
    /// IsRepeat is not set by the constructor, so it stays false unless assigned afterwards.
    /// </summary>
    public bool IsKeyDown;
    public bool IsRepeat;

    public KeyDownEventArgs(
      KeyboardKey key,
      KeyboardKeyModifiers modifiers,
      bool isKeyDown)
    {
      Key = key;
      Modifiers = modifiers;
      IsKeyDown = isKeyDown;
    }
  }

  public static class KeyDownEventHandler
  {
    static List<KeyHandlingWindow> windowStack = new List<KeyHandlingWindow>();
   
    static public void Push(KeyHandlingWindow window)
    {
      windowStack.Add(window);
    }

    static public void Pop(KeyHandlingWindow window)
    {
      // Only the first occurrence is removed, so a window pushed twice needs two pops.
      windowStack.Remove(window);
    }

    static public bool IsEscapeKey(KeyboardKey key)
    {
      return key.ConsoleKey == ConsoleKey.Escape ||
        (key.ConsoleKey == ConsoleKey.OemPeriod && Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Command)); // Mac OS CMD+.
    }
    static public bool HandleKeyDown(KeyboardKey key)
    {
      if (IsEscapeKey(key))
      {
        // If this call returns true, the escape is consumed and no window sees it; otherwise the
        // key still falls through to the top window below.
        if (_x__xx_xxx___x____xx__._x____xxx____x__xx__x_())
          return true;
        if (______x_xxx____xx__xx_xx.__xx_xxxxxxx__x___xxxxxx != null)
          ______x_xxx____xx__xx_xx.__xx_xxxxxxx__x___xxxxxx._x_____xx_xx_x_x__xxxx__();
      }

      // The last entry is the newest shown window; with no windows, or a window with no handler,
      // the key counts as unhandled.
      if (windowStack.Count > 0)
      {
        KeyHandlingWindow topWindow = windowStack[windowStack.Count - 1];
        return topWindow.KeyPressedHandler != null &&
          topWindow.KeyPressedHandler(key);
      }
      else
      {
        return false;
      }
    }
  }

  public class KeyHandlingWindow : Xwt.Window
  {
    public KeyPressed KeyPressedHandler;
    public delegate bool KeyPressed(KeyboardKey key);
    public KeyHandlingWindow() : base()
    {
      __x__x_xx__x_x_xx___x_x.Platform.__xx_x_xx_xx__xx(this);
    }

    protected override void OnShown()
    {
      base.OnShown();

      KeyDownEventHandler.Push(this);
    }

    protected override void Dispose(bool disposing)
    {
      base.Dispose(disposing);

      // Popping on dispose keeps closed windows from receiving keys; a window that was never shown
      // is simply absent from the list.
      KeyDownEventHandler.Pop(this);
    }
  }
}
