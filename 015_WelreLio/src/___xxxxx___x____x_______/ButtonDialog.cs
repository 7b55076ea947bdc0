/*
 * A dialog base class that sets up its buttons. One accept button is kept in its own field
 * together with its action, and any further buttons go into one of two collections held by the
 * base type, primary or secondary. The default captions come from localized text lookups whose
 * keys are produced at run time by the private Unscramble helper.
 */
using System;
using WelreLio._x_xx__xx_____xxx___x__x;
using WelreLio.___x_xx____xx___________x.__xxxx___xx___xx_x__;
using WelreLio.___x_xx____xx___________x.__x___xx__x__;
using WelreLio.__x_xx___x_x_x_x_xx.______xx__x___x_x;
using WelreLio.__x_xx___x_x_x_x_xx.__x___xx_xx__x__x__;

namespace WelreLio.___xxxxx___x____x_______
{
    public class ButtonDialog : ___x____x_____x_xxxxxx_
    {
        public ButtonDialog()

        {
        }

        public void SetAcceptButton(Action onAccept)
        {
            // Hands off to the two-argument overload with a localized default caption, so both
            // overloads share one setup path.
            SetAcceptButton(______x_x__xxxx_x_xx__.GetText(Unscramble("5\u000Bñøüô\u008Fçä", "ôòê¤cf\u009F\u0014&Üé¿\u00ADì"), 0, false), onAccept);
        }

        public void SetAcceptButton(string text, Action onAccept)
        {
            __xxxx___x__xxx_x___xx = new __x__x__x___x______xxxx_(text);
            // && binds tighter than ||, so IsDefault is set when SupportsAccessibleText is true,
            // or when IsGtk holds and the OS major version is at least 14.
            if (WelreLio.Common.PlatformInfo.SupportsAccessibleText || 
                WelreLio.Common.PlatformInfo.IsGtk &&
                (Environment.OSVersion.Version.Major >= 14))
            {
                __xxxx___x__xxx_x___xx.IsDefault = true;
            }
            // onAccept is captured and invoked on every click, so a null action fails only at
            // click time, with a NullReferenceException. Calling this method again creates a new
            // button and replaces both stored values, while the earlier button keeps its own
            // handler.
            __xxxx___x__xxx_x___xx.Clicked += delegate { onAccept(); };

            __x_x_x_xxx_xxxx___xx___ = onAccept;
        }

        public void AddCloseButton()
        {
            we = new __x__x__x___x______xxxx_(______x_x__xxxx_x_xx__.GetText(Unscramble("7\t÷þþö±åÌÚØ§¥", "ÝL¶\u0094\u0093¯î"), 0, false));
            we.Clicked += delegate { ____x_xxxx____xxx___xxxx(); };
            _xx___xx_x__xxx__xx____.Add(we);
        }

        public void AddButton(string text, Action onClick)
        {
            Xwt.Button button = new __x__x__x___x______xxxx_(text);
            button.Clicked += delegate { onClick(); };
            _xx___xx_x__xxx__xx____.Add(button);
        }

        public void AddSecondaryButton(string text, Action onClick)
        {
            Xwt.Button button = new __x__x__x___x______xxxx_(text);
            button.Clicked += delegate { onClick(); };
            // Unlike AddButton, this puts the button into the second collection, and that choice
            // alone is what separates secondary buttons from primary ones here.
            __x__x_xx__xx__xxx_xx_x.Add(button);
        }

        private static string Unscramble(string data, string key)
        {
            // The seed is the sum of the first four key characters, truncated to 16 bits by the
            // char cast.
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = data.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                // % binds tighter than ^, so each character is XORed with (seed + 7·i) mod 255.
                // For a seed of 300 the masks are 45, 52, 59 and so on, and running the result
                // through again with the same key gives back the input.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }

}
