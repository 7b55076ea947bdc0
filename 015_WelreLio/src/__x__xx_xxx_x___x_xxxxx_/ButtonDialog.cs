/*
 * Builds the buttons of a WelreLio.Dialogs.WindowBase dialog from caller-supplied callbacks. Each
 * helper creates an Xwt.DialogButton, wires its Clicked event to an Action, and then either places
 * the button in Buttons or LeftButtons or stores it as DefaultButton. Fixed captions are passed
 * through DecodeString and then ___x__xx_x___xxx_x__xxx_.GetText before use.
 */
using System;
using WelreLio._xx_xx_x___xxx_x_xx__;

namespace WelreLio.__x__xx_xxx_x___x_xxxxx_
    {
    public class ButtonDialog : WelreLio.Dialogs.WindowBase
        {
        public ButtonDialog()
            {
            }

        public void SetOkButton(Action onOk)
            {
            SetOkButton(WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(DecodeString("wI7>>6q)&", ""), 0, false), onOk);
            }

        public void SetOkButton(string text, Action onOk)
            {
            DefaultButton = new Xwt.DialogButton(text);
            // Because && binds tighter than ||, IsDefault is set on any Windows version, but on
            // Mac only when the reported major OS version is 14 or higher.
            if (WelreLio.Platform.IsWindows || WelreLio.Platform.IsMac && Environment.OSVersion.Version.Major >= 14)
                {
                DefaultButton.IsDefault = true;
                }
            DefaultButton.Clicked += (sender, e) =>
                {
                onOk();
                };
            // The same onOk delegate is reachable both through the button's Clicked handler and
            // through DefaultAction.
            DefaultAction = onOk;
            }

        public void AddCancelButton()
            {
            CancelButton = new Xwt.DialogButton(WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(DecodeString("\u00f1\u00cf\u00b5\u00bc\u00a0\u00b8\u00f3\u00a7\u008a\u009c\u009add", ""), 0, false));
            CancelButton.Clicked += (sender, e) =>
                {
                CancelAction();
                };
            Buttons.Add(CancelButton);
            }

        public void AddButton(string text, Action onClick)
            {
            var button = new Xwt.DialogButton(text);
            button.Clicked += (sender, e) =>
                {
                onClick();
                };
            Buttons.Add(button);
            }

        /// <summary>
        /// Sums the first four key characters into a char seed, then XORs each character i with
        /// (seed + 7i) % 255. For example, a seed of 400 gives the masks 145, 152 and 159 for i =
        /// 0, 1 and 2. Every mask is below 255, and running the routine twice with the same key
        /// returns the input.
        /// </summary>
        private static string DecodeString(string data, string key)
            {
            var seed = (char)(key[0]
                + key[1]
                + key[2]
                + key[3]);
            var chars = data.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
                {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
                }
            return new string(chars);
            }

        public void AddAlternateButton(string text, Action onClick)
            {
            var button = new Xwt.DialogButton(text);
            button.Clicked += (sender, e) =>
                {
                onClick();
                };
            LeftButtons.Add(button);
            }
        }
    }
