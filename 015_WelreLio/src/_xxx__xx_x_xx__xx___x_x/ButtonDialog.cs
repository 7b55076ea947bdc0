/*
 * Adds buttons to a dialog base class. The OK button is kept in a field along with its callback.
 * There is a localized Cancel button, and plain or extra buttons go into two separate base-class
 * collections. Each button's click calls the action it was given.
 */
using System;

namespace WelreLio._xxx__xx_x_xx__xx___x_x
{
    public class ButtonDialog : __xxxx_xx_x__x___x_x_xx
    {
        public ButtonDialog()
        {
        }

        public void AddOkButton(Action onOk)
        {
            AddOkButton(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("(\u0004\u000C\u000BéãºÔé", ">¶â\u0092å!\u008F"), 0, false), onOk);
        }

        public void AddOkButton(string label, Action onOk)
        {
            __xxx_x__xxx_xxx_x_x_x = new __x_xx___xx_x___x__x_xx_(label);
            // && binds tighter than ||, so this means Windows, or macOS when the OS major version
            // is 14 or above.
            if (WelreLio.Platform.IsWindows || WelreLio.Platform.IsMac && Environment.OSVersion.Version.Major >= 14)
            {
                __xxx_x__xxx_xxx_x_x_x.IsDefault = true;
            }
            __xxx_x__xxx_xxx_x_x_x.Clicked += delegate(object sender, EventArgs e)
            {
                onOk();
            };
            // Besides being wired to the click, the callback is also kept in a base-class field.
            __x_____xxx_x_x_____xxx_ = onOk;
        }

        public void AddCancelButton()
        {
            sy = new __x_xx___xx_x___x__x_xx_(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("²\u0082\u008Arbz5aH^T[)", "¾ÁÎ¡"), 0, false));
            sy.Clicked += delegate(object sender, EventArgs e)
            {
                _xx_x_x_x__x__x__x_xx_x();
            };
            __x_x______x__xxxxxxxxxx.Add(sy);
        }

        private static string DecodeString(string text, string keyText)
        {
            // keyText needs at least four characters, and their code sum is the key. Character i
            // is XORed with (key + 7i) mod 255, so with key 300 the third character (i = 2) is
            // XORed with 314 mod 255 = 59.
            char key = (char)(keyText[0] + keyText[1] + keyText[2] + keyText[3]);
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ (key + i * 7) % 255);
            }
            return new string(array);
        }

        public void AddButton(string label, Action onClick)
        {
            Xwt.Button button = new __x_xx___xx_x___x__x_xx_(label);
            button.Clicked += delegate(object sender, EventArgs e)
            {
                onClick();
            };
            __x_x______x__xxxxxxxxxx.Add(button);
        }

        public void AddExtraButton(string label, Action onClick)
        {
            Xwt.Button button = new __x_xx___xx_x___x__x_xx_(label);
            button.Clicked += delegate(object sender, EventArgs e)
            {
                onClick();
            };
            _x_x_x__xx_xxxxx_xxxx___.Add(button);
        }
    }
}
