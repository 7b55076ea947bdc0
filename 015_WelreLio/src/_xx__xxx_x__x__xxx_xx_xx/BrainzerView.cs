/*
 * Hosts an embedded web view inside an Xwt widget and turns string commands sent back from the
 * page into actions on the surrounding application. The view is built lazily: the constructor only
 * clears the setup flag, SetupWebView creates the web view and its widget on its first call, and
 * Dispose tears them down only if that happened. Until SetupWebView runs, Widget returns null.
 * Every literal is stored encoded and restored at run time by Decode.
 */
using System;
using WelreLio.____x___xxxxx_x_xx_xxxx;
using WelreLio.__xxxx_x__xx_x_xx_x_x___;
using WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__;
using Xwt;
using WelreLio.Design;


namespace WelreLio._xx__xxx_x__x__xxx_xx_xx
{
    public class BrainzerView
    {

        private static readonly ILogger Logger = __xx_xxxx_xxxxxx_x_x_x_.GetLogger(Decode("4\u000F\u000B7\u000Eâãÿ¶ÛÃÞßÏ\u00AD¹þ\u0080»\u0089\u008F\u009C\u0097gYqy{IaRT /*$", ""));

        private IAttachmentWebView _webView;

        private Widget _widget;

        /// <summary>
        /// Set by the first SetupWebView call and never cleared, so later setup calls do nothing
        /// and Dispose knows both fields are populated.
        /// </summary>
        private bool _isSetUp;

        public Widget Widget => _widget;

        /// <summary>
        /// Releases the web view through its own method before disposing the wrapping widget.
        /// Before setup this does nothing; afterwards the flag stays set, so a second call repeats
        /// both steps.
        /// </summary>
        public void Dispose()
        {
            if (_isSetUp)
            {
                _webView.__x_____x______x__();
                _widget.Dispose();
            }
        }

        public BrainzerView()
        {
            _isSetUp = false;
        }

        internal void SetupWebView(bool isPrimary)
        {
            if (!_isSetUp)
            {
                _isSetUp = true;
                // The factory receives WebView_CommandInvoked as its callback, which is the only
                // path by which page commands reach this class.
                _webView = __x____x__x_xx_xxxx_xxx._xxxx_x__x____xx_xx_x_x_._xx__x___xx_xxx_x__x_xx(_x____x__xxx_____x__xx_x.______xx_xx_xxx_xx_x_x__, new Action<string>(WebView_CommandInvoked));
                // Wrapping turns the native web view into the Xwt Widget that the Widget property
                // exposes.
                _widget = Toolkit.CurrentEngine.WrapWidget(_webView, NativeWidgetSizing.External, true);
                // One of three decoded values goes into the same web view property. Two of them
                // are chosen by isPrimary when the static flag is set, and the third is used
                // regardless of isPrimary when the flag is clear.
                if (__x____x__x_xx_xxxx_xxx._xx_x__xxxxx___xxx_x_xxx)
                {
                    if (isPrimary)
                    {
                        _webView.__x_xxx_xxx__xxxx_x_xx = Decode("\u009C\u00D3µ\u0095Ç\u00E1\u00C8¦©", "\u009E\u00DD\u00C1¦»\u0083 \u00CC");
                    }
                    else
                    {
                        _webView.__x_xxx_xxx__xxxx_x_xx = Decode("íÂ\u00E5\u00CCÕ\u00E4", "¥\u00D7±\u0099\u00A8Éöû\u0081");
                    }
                }
                else
                {
                    _webView.__x_xxx_xxx__xxxx_x_xx = Decode("LBG_3&.:gKD\u0005\u001Cìäáøù\u008CÝÔÔÜ©\u00A0±ö\u0090\u008C\u0091\u0093Óicxb\u000CADZR", "]\u0006pQbn\u000E");
                }
            }
        }

        /// <summary>
        /// Each comparison is a separate if, so the command is tested against all four decoded
        /// names; an unknown command fails every test and is ignored.
        /// </summary>
        private void WebView_CommandInvoked(string command)
        {
            if (command == Decode("4§Ì\u009A\u008C\u00B6", "¿I©®\u00B0\u0096¢Ä\u0087"))
            {
                CloseTopic();
            }
            if (command == Decode("Õ®º¾ª«Ë\u0099\u0096Ã", "êî\u0001á\u000B4Õú"))
            {
                MinimizeTopic();
            }
            if (command == Decode("G]^))", "4\u0083ýu\u008Aâ+Y"))
            {
                // Unlike the other branches, this one does not go through the topic methods below;
                // it passes a value from a static accessor to another static method.
                _x__x__x___x_x__xxxx_x.____xx_x__x_xxx_xxx____x(__x____x__x_xx_xxxx_xxx.________x__xx_x_xx__xx_._x__x____xxxx_xx___x__());
            }
            if (command == Decode("o´ö\u00EEö¬", "\u00E2§Ü¢©¿¯\u00F6\u00EB´"))
            {
                ToggleEdit();
            }
        }

        /// <summary>
        /// The three topic methods share one shape: resolve an object by the type argument, then
        /// pass it a new wrapper built from the same constant. Only the type argument differs.
        /// </summary>
        public void CloseTopic()
        {
            _xx_xxxx_x_xxxxxxx___x.__x__x__xxx_x________<_x_x_____x__________x_x_._xx__x_x__xxx__xxx_x_xx_>().____xx____xxx_x_xx__x_(new ___xxxxx____x_____xxx__x(___xx_xxxxxx_xx_xxx_x.____xx____xx_xxxxxxx_xxx));
        }

        public void MinimizeTopic()
        {
            _xx_xxxx_x_xxxxxxx___x.__x__x__xxx_x________<_x_x_____x__________x_x_.__xxx__x__xx_x___xx__x__>().____xx____xxx_x_xx__x_(new ___xxxxx____x_____xxx__x(___xx_xxxxxx_xx_xxx_x.____xx____xx_xxxxxxx_xxx));
        }

        public void ToggleEdit()
        {
            _xx_xxxx_x_xxxxxxx___x.__x__x__xxx_x________<_x_x_____x__________x_x_.____xx_x_x______x_x_x>().____xx____xxx_x_xx__x_(new ___xxxxx____x_____xxx__x(___xx_xxxxxx_xx_xxx_x.____xx____xx_xxxxxxx_xxx));
        }

        /// <summary>
        /// XORs each character with (seed + 7·i) mod 255, where seed is the sum of the key's first
        /// four characters, and applying the same key twice restores the input. Since ^ binds
        /// looser than %, the modulo applies only to the mask. For a key starting "ABCD", seed is
        /// 65+66+67+68 = 266, so position 0 is XORed with 11 and position 1 with 18.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

    }
}
