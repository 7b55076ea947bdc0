/*
 * Provides a window base class that builds its buttons and decodes embedded strings for display.
 * The confirm button is created from a caption and action, made the default on Windows or on macOS
 * 14 and later, and runs the action when clicked. Other methods create further buttons, each wired
 * to a click action, and add them to one of two inherited containers. DecodeText reverses a
 * character XOR so the caption strings can be stored in scrambled form.
 */
using System;
using WelreLio._xx__xx__x_x_x___x__xxx_.__x__xxxx_________xxx___x__x;
using Xwt;
using Point = Xwt.Point;
using Rectangle = Xwt.Rectangle;

namespace WelreLio._x_x_x_________xx_____x
{
    public class _x__xxx___xxx_xx__x_x_ : _xxx__xxx___xx___x_xxx
    {
        public _x__xxx___xxx_xx__x_x_()
        {

        }
        
        public void _x____x_xx_xxxx_xxx_xx(Action onConfirm)
        {
            // The caption comes from decoded text passed through the same text lookup used for
            // every display string in these windows, with arguments 0 and false.
            _x____x_xx_xxxx_xxx_xx(
                WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(DecodeText("sMK2\":u-\"", "Ô±k?\u001C\u001F"), 0, false),
                onConfirm);
        }

        public void _x____x_xx_xxxx_xxx_xx(string caption, Action onConfirm)
        {
            _xx_x___x__x_xx_____xxx_ =
                new _xxxx__xx_xx_x__x_x____x(caption);
            // Because && binds tighter than ||, this reads as Windows, or macOS with a major
            // version of at least 14.
            if (WelreLio._xx__xx__x_x_x___x__xxx_._x_x___x_x_xx_xx_x_xx__x.IsWindows ||
                WelreLio._xx__xx__x_x_x___x__xxx_._x_x___x_x_xx_xx_x_xx__x.IsMacOS &&
                Environment.OSVersion.Version.Major >= 14)
            {
                _xx_x___x__x_xx_____xxx_.IsDefault = true;
            }

            _xx_x___x__x_xx_____xxx_.Clicked += delegate {
                onConfirm();
            };
            // Besides running from the click handler, the action is also stored in a field.
            _xxx__x____xxxxx_x_x__xx = onConfirm;
        }

        public void _xx_xxxx__x__xx_xx__xx_x()
        {
            we = new _xxxx__xx_xx_x__x_x____x(
                WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(DecodeText("5\u000Bñøüô\u008FëÎØÞ¡§", "Ì\u001A2^\u0099"), 0, false));
            we.Clicked += delegate {
                _xxxx_xx__xxxx_xx___x_xx();
            };
            _x_x_____x__x_xx____xx.Add(we);
        }

        public void ___x_____xxxx__x__x_xx__(string caption, Action onClick)
        {
            Xwt.Button button =
                new _xxxx__xx_xx_x__x_x____x(caption);
            button.Clicked += delegate {
                onClick();
            };
            // These buttons go into _x_x_____x__x_xx____xx, while the next method adds to
            // _____xxx_xxx__x_xxx____x instead.
            _x_x_____x__x_xx____xx.Add(button);
        }

        public void ___xx_xx__xx_x_xx__x_xx_(string caption, Action onClick)
        {
            Xwt.Button button =
                new _xxxx__xx_xx_x__x_x____x(caption);
            button.Clicked += delegate {
                onClick();
            };
            _____xxx_xxx__x_xxx____x.Add(button);
        }

        private static string DecodeText(string encoded, string key)
        {
            // The first four key characters are summed and truncated to a 16-bit char to form the
            // seed.
            var num =
                (char)(key[0] + key[1] + key[2] + key[3]);
            var @char = encoded.ToCharArray();
            var index = 0;
            while (index < @char.Length)
            {
                // Each character is XORed with (seed + index*7) % 255, which always falls in
                // 0..254; with seed 400, index 0 uses 145 and index 1 uses 152. Since XOR undoes
                // itself, applying the same key again restores the input.
                @char[index] = (char)(@char[index] ^ (num + index * 7) % 255);
                index++;
            }

            return new string(@char);
        }
    }
}
