using System;
using WelreLio._xx_xx_x___xxx_x_xx__;

namespace WelreLio.__x__xx_xxx_x___x_xxxxx_
    {
    public class ButtonDialog : _xxxxxxxx____xx____xxxx_
        {
        public ButtonDialog()
            {
            }

        public void SetOkButton(Action onOk)
            {
            SetOkButton(WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_._x_xx___x_x___x_x__xxx_x(DecodeString("wI7>>6q)&", ""), 0, false), onOk);
            }

        public void SetOkButton(string text, Action onOk)
            {
            __x__xxx_x__xx__x__xx_xx = new _x__x___xxx__x_xx___xxxx(text);
            if (WelreLio._xx_xx_x___xxx_x_xx__._xx__xx_____xx___xxxx_.__xxxxx_xx___xx___xxxxxx || WelreLio._xx_xx_x___xxx_x_xx__._xx__xx_____xx___xxxx_._xxx_xxx_xx_x_xxx___x___ && Environment.OSVersion.Version.Major >= 14)
                {
                __x__xxx_x__xx__x__xx_xx.IsDefault = true;
                }
            __x__xxx_x__xx__x__xx_xx.Clicked += (sender, e) =>
                {
                onOk();
                };
            __x_x_xx___x_______xx_x = onOk;
            }

        public void AddCancelButton()
            {
            we = new _x__x___xxx__x_xx___xxxx(WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_._x_xx___x_x___x_x__xxx_x(DecodeString("\u00f1\u00cf\u00b5\u00bc\u00a0\u00b8\u00f3\u00a7\u008a\u009c\u009add", ""), 0, false));
            we.Clicked += (sender, e) =>
                {
                _xxx_x__xx__xx___x_x__x_();
                };
            __xx___xxx___x__xxxxxx.Add(we);
            }

        public void AddButton(string text, Action onClick)
            {
            var button = new _x__x___xxx__x_xx___xxxx(text);
            button.Clicked += (sender, e) =>
                {
                onClick();
                };
            __xx___xxx___x__xxxxxx.Add(button);
            }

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
            var button = new _x__x___xxx__x_xx___xxxx(text);
            button.Clicked += (sender, e) =>
                {
                onClick();
                };
            _xxx_______xx__x____xxxx.Add(button);
            }
        }
    }
