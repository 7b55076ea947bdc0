// Stand-in for Xwt's WPF backend (Xwt.WPFBackend): conversions between WPF and Xwt values (keys, images).
using System.Windows.Input;
using System.Windows.Media;

namespace Xwt.WPFBackend
{
    public static class DataConverter
    {
        /// <summary>Turns a WPF key event into Xwt's; false (and null) when the key has no Xwt value.</summary>
        public static bool MapToXwtKeyArgs(System.Windows.Input.KeyEventArgs e, out Xwt.KeyEventArgs result)
        {
            result = null;
            if (e == null)
                return false;
            var key = e.Key == System.Windows.Input.Key.System ? e.SystemKey : e.Key;
            if (!TryMapKey(key, out Xwt.Key xwtKey))
                return false;
            result = new Xwt.KeyEventArgs(xwtKey, KeyInterop.VirtualKeyFromKey(key), ToXwtModifiers(e.KeyboardDevice.Modifiers), e.IsRepeat, e.Timestamp);
            return true;
        }

        public static Xwt.ModifierKeys ToXwtModifiers(System.Windows.Input.ModifierKeys modifiers)
        {
            var result = Xwt.ModifierKeys.None;
            if ((modifiers & System.Windows.Input.ModifierKeys.Shift) != 0)
                result |= Xwt.ModifierKeys.Shift;
            if ((modifiers & System.Windows.Input.ModifierKeys.Control) != 0)
                result |= Xwt.ModifierKeys.Control;
            if ((modifiers & System.Windows.Input.ModifierKeys.Alt) != 0)
                result |= Xwt.ModifierKeys.Alt;
            if ((modifiers & System.Windows.Input.ModifierKeys.Windows) != 0)
                result |= Xwt.ModifierKeys.Command;
            return result;
        }

        static bool TryMapKey(System.Windows.Input.Key key, out Xwt.Key result)
        {
            if (key >= System.Windows.Input.Key.A && key <= System.Windows.Input.Key.Z)
                result = Xwt.Key.a + (key - System.Windows.Input.Key.A);
            else if (key >= System.Windows.Input.Key.D0 && key <= System.Windows.Input.Key.D9)
                result = Xwt.Key.K0 + (key - System.Windows.Input.Key.D0);
            else if (key >= System.Windows.Input.Key.NumPad0 && key <= System.Windows.Input.Key.NumPad9)
                result = Xwt.Key.NumPad0 + (key - System.Windows.Input.Key.NumPad0);
            else if (key >= System.Windows.Input.Key.F1 && key <= System.Windows.Input.Key.F12)
                result = Xwt.Key.F1 + (key - System.Windows.Input.Key.F1);
            else
            {
                switch (key)
                {
                    case System.Windows.Input.Key.Cancel: result = Xwt.Key.Cancel; break;
                    case System.Windows.Input.Key.Back: result = Xwt.Key.BackSpace; break;
                    case System.Windows.Input.Key.Tab: result = Xwt.Key.Tab; break;
                    case System.Windows.Input.Key.LineFeed: result = Xwt.Key.LineFeed; break;
                    case System.Windows.Input.Key.Clear: result = Xwt.Key.Clear; break;
                    case System.Windows.Input.Key.Return: result = Xwt.Key.Return; break;
                    case System.Windows.Input.Key.Pause: result = Xwt.Key.Pause; break;
                    case System.Windows.Input.Key.Capital: result = Xwt.Key.CapsLock; break;
                    case System.Windows.Input.Key.Escape: result = Xwt.Key.Escape; break;
                    case System.Windows.Input.Key.Space: result = Xwt.Key.Space; break;
                    case System.Windows.Input.Key.PageUp: result = Xwt.Key.PageUp; break;
                    case System.Windows.Input.Key.PageDown: result = Xwt.Key.PageDown; break;
                    case System.Windows.Input.Key.End: result = Xwt.Key.End; break;
                    case System.Windows.Input.Key.Home: result = Xwt.Key.Home; break;
                    case System.Windows.Input.Key.Left: result = Xwt.Key.Left; break;
                    case System.Windows.Input.Key.Up: result = Xwt.Key.Up; break;
                    case System.Windows.Input.Key.Right: result = Xwt.Key.Right; break;
                    case System.Windows.Input.Key.Down: result = Xwt.Key.Down; break;
                    case System.Windows.Input.Key.Print: result = Xwt.Key.Print; break;
                    case System.Windows.Input.Key.Insert: result = Xwt.Key.Insert; break;
                    case System.Windows.Input.Key.Delete: result = Xwt.Key.Delete; break;
                    case System.Windows.Input.Key.Help: result = Xwt.Key.Help; break;
                    case System.Windows.Input.Key.Apps: result = Xwt.Key.Menu; break;
                    case System.Windows.Input.Key.OemPlus: result = Xwt.Key.Plus; break;
                    case System.Windows.Input.Key.OemComma: result = Xwt.Key.Comma; break;
                    case System.Windows.Input.Key.OemMinus: result = Xwt.Key.Minus; break;
                    case System.Windows.Input.Key.OemPeriod: result = Xwt.Key.Period; break;
                    case System.Windows.Input.Key.LeftShift: result = Xwt.Key.ShiftLeft; break;
                    case System.Windows.Input.Key.RightShift: result = Xwt.Key.ShiftRight; break;
                    case System.Windows.Input.Key.LeftCtrl: result = Xwt.Key.ControlLeft; break;
                    case System.Windows.Input.Key.RightCtrl: result = Xwt.Key.ControlRight; break;
                    case System.Windows.Input.Key.LeftAlt: result = Xwt.Key.AltLeft; break;
                    case System.Windows.Input.Key.RightAlt: result = Xwt.Key.AltRight; break;
                    case System.Windows.Input.Key.LWin: result = Xwt.Key.CommandLeft; break;
                    case System.Windows.Input.Key.RWin: result = Xwt.Key.CommandRight; break;
                    case System.Windows.Input.Key.NumLock: result = Xwt.Key.NumLock; break;
                    case System.Windows.Input.Key.Add: result = Xwt.Key.NumPadAdd; break;
                    case System.Windows.Input.Key.Subtract: result = Xwt.Key.NumPadSubtract; break;
                    case System.Windows.Input.Key.Multiply: result = Xwt.Key.NumPadMultiply; break;
                    case System.Windows.Input.Key.Divide: result = Xwt.Key.NumPadDivide; break;
                    case System.Windows.Input.Key.Decimal: result = Xwt.Key.NumPadDecimal; break;
                    default: result = 0; return false;
                }
            }
            return true;
        }
    }

    public static class ImageHandler
    {
        /// <summary>The native image Xwt wraps for a WPF image source: the source itself.</summary>
        public static object LoadFromImageSource(ImageSource source) => source;
    }
}
