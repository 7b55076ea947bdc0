/*
 * Carries a pressed key, its modifiers and a repeat flag to handlers. Handlers can set Handled,
 * which the constructor leaves false.
 */
using System;
using Xwt;
namespace WelreLio.Desktop {
  public class KeyPressedEventArgs:EventArgs {
    public KeyboardKey Key;
    public KeyboardKeyModifiers Modifiers;
    public bool IsRepeat;
    public bool Handled;
    public KeyPressedEventArgs(KeyboardKey key,KeyboardKeyModifiers modifiers,bool isRepeat) {
      this.Key=key;
      Modifiers=modifiers;
      IsRepeat=isRepeat;
    }
  }
}
