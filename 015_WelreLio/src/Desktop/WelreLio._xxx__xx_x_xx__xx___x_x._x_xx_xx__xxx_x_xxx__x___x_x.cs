/*
 * Applies the current styling at construction, joins the key stack once shown and leaves it on
 * disposal. While topmost, it receives keys through OnKeyPressed.
 */
using Xwt;
namespace WelreLio.Desktop {
  public class KeyAwareWindow:Xwt.Window {
    public delegate bool KeyPressed(KeyboardKey key);
    public KeyPressed OnKeyPressed;
    public KeyAwareWindow() {
      WindowStyling.Current.Apply(this);
    }
    protected override void OnShown() {
      base.OnShown();
      KeyAwareWindowStack.Register(this);
    }
    protected override void Dispose(bool disposing) {
      base.Dispose(disposing);
      KeyAwareWindowStack.Unregister(this);
    }
  }
}
