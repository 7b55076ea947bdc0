// Stand-in for Xwt's WPF backend (Xwt.WPFBackend): conversions between WPF and Xwt values (keys, images).
using System.Windows.Input;
using System.Windows.Media;

namespace Xwt.WPFBackend
{
    public static class DataConverter
    {
        /// <summary>Turns a WPF key event into Xwt's (letters, digits, function keys and the Return key, with the held
        /// modifiers; Xwt's key values are the X keysyms); false (and null) when the key has no Xwt value here.</summary>
        public static bool MapToXwtKeyArgs(System.Windows.Input.KeyEventArgs e, out Xwt.KeyEventArgs result)
        {
            result = null;
            if (e == null)
                return false;
            var key = e.Key == System.Windows.Input.Key.System ? e.SystemKey : e.Key;
            int keysym;
            if (key >= System.Windows.Input.Key.A && key <= System.Windows.Input.Key.Z)
                keysym = 'a' + (key - System.Windows.Input.Key.A);
            else if (key >= System.Windows.Input.Key.D0 && key <= System.Windows.Input.Key.D9)
                keysym = '0' + (key - System.Windows.Input.Key.D0);
            else if (key >= System.Windows.Input.Key.F1 && key <= System.Windows.Input.Key.F12)
                keysym = 0xffbe + (key - System.Windows.Input.Key.F1);
            else if (key == System.Windows.Input.Key.Return)
                keysym = (int)Xwt.Key.Return;
            else
                return false;
            result = new Xwt.KeyEventArgs((Xwt.Key)keysym, KeyInterop.VirtualKeyFromKey(key), ToXwtModifiers(e.KeyboardDevice.Modifiers), e.IsRepeat, e.Timestamp);
            return true;
        }

        static Xwt.ModifierKeys ToXwtModifiers(System.Windows.Input.ModifierKeys modifiers)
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
    }

    public static class ImageHandler
    {
        /// <summary>The native image Xwt wraps for a WPF image source: the source itself.</summary>
        public static object LoadFromImageSource(ImageSource source) => source;
    }
}
