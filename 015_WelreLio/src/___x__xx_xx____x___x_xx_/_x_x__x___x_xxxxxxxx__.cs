/*
 * Wraps a single text-input widget in a themed dialog that sizes itself to the widget's text. The
 * constructor stores three flags before `BuildLayout` reads them, creates and sizes the input,
 * wires its events in `ConfigureInput`, and then applies text and background colors taken from the
 * theme reached through `Brain`. The input's height-change event keeps the dialog height at text
 * height plus padding, and another input event disposes the dialog. `Dispose` raises one of two
 * events depending on whether the accept method ran, then queues a final call on the input on the
 * UI thread. Three properties expose the input's text, two of them only when the input's kind
 * matches a given value.
 */
using System;
using System.Collections.Generic;
using WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___;
using Xwt;

namespace WelreLio.___x__xx_xx____x___x_xx_
{
    public class _x_x__x___x_xxxxxxxx__ : _xx_x_x_x______x_xx_x, CancellableDialog
    {
        public EventHandler ____x_x_xx__xxx____x____;
        private bool _accepted;

        private _x_xxxxxxxxx______x_x__ _host;
        private _xx__xx__xxxx_xxxxx_xxx_._x_x_xxxxx___x_xx_xx____ _textColor;
        private _xx__xx__xxxx_xxxxx_xxx_._x_x_xxxxx___x_xx_xx____ _backgroundColor;

        public EventHandler _x__xx_x______xx_xx__xxx;

        private const int VerticalPadding = 16;
        private float _textHeight;

        private static readonly ILogger _logger = _xx___x_xx__x___x_x_x_x.GetLogger("");

        /// <summary>
        /// Depends on `_host`, so it only works after the constructor has assigned `_host`; the
        /// constructor reads it for the theme after that assignment.
        /// </summary>
        private ___x___________xx_x_xx._x____x_xx_____xx_xx_x_ Brain => _host.__xxx_xxxx_________x_;

        public bool _x_xx_____xxx_x_____xxx_ { get; set; }

        public bool _xxxxxx____x_xxxxxxxx { get; private set; }

        public bool __x_x_x___x__xxxxx_x__ { get; private set; }

        public bool __xxxx_x__x_____xxx_xx__ { get; private set; }

        public _x___xxxx___xx__x_xx_xxx._xxx_x__x____x__x___x__x _____x____xx_____x__xxxx { get; private set; }

        private int _platformPadding = WelreLio.Core.ClientInfo.IsMacOs ? 6 : 0;


        /// <summary>
        /// The flags are assigned before `BuildLayout` because it reads them, and `ConfigureInput`
        /// must follow `BuildLayout` because it uses the input widget that `BuildLayout` creates.
        /// </summary>
        public _x_x__x___x_xxxxxxxx__(_x_xxxxxxxxx______x_x__ host, bool acceptReturn, bool alternatePrompt, bool wide) : base(host)
        {
            _host = host;

            _xxxxxx____x_xxxxxxxx = acceptReturn;
            __x_x_x___x__xxxxx_x__ = alternatePrompt;
            __xxxx_x__x_____xxx_xx__ = wide;

            BuildLayout();
            ConfigureInput();
            var theme = Brain.__xx_xx_x__xxx_x___x._xxxx_xxxx__xx_xxx__x___;
            _textColor = theme._x__xx______x_x_x_xx_xx_._xxx___x__xxx___x_x_;
            _backgroundColor = theme._x__xx______x_x_x_xx_xx_.___xxx____x_xxxxxx___xx_;

            ApplyColors();
        }

        /// <summary>
        /// Keeps the dialog exactly `VerticalPadding` taller than the last reported text height;
        /// for example, a reported height of 22 gives 38.
        /// </summary>
        private void UpdateHeight()
        {
            var newHeight = _textHeight + VerticalPadding;
            Height = newHeight;
        }

        private void BuildLayout()
        {
            // The wide flag picks the dialog width, and the input width below is derived from it.
            Width = __xxxx_x__x_____xxx_xx__ ? 500 : 320;

            // The accept-return and alternate-prompt flags are passed through to the input, and
            // all the other boolean options are fixed.
            _____x____xx_____x__xxxx = new(_host, _x___xxxx___xx__x_xx_xxx._xxx_x__x____x__x___x__x.____x_x_xxx_xxxxx_x__xx._xxx___xx___x___x____, true, true, false, false, false, _xxxxxx____x_xxxxxxxx, __x_x_x___x__xxxxx_x__, false, false);

            _____x____xx_____x__xxxx._xxxx_x_xxx___x____xx___ = __x_x_x___x__xxxxx_x__ ? ___xx_xxx_________xx_x__.Localization.GetText(DecodeString("\u00160\u0001\u000B\u0001\u0012RÀøôùëÃùÜÔ·®¸£ð±\u0084\u009C\u008FeadY\u007FHI|H\u0016--\u001A4\n\0", ")aíÙí\u009C<"), 0, false) : ___xx_xxx_________xx_x__.Localization.GetText(DecodeString("t^_)#4t\"\u001A\n\u0017\táßúöÕÀÆÁ\u0092\u0097¢¾\u00AD¸\u008E\u0099º\u009Ano", "ÍM¡s\u0018Kì<ñ\u0090#"), 0, false);

            _____x____xx_____x__xxxx.___x_xx__x__xx___x_xx__ = -8;
            // The input width is reduced by 16 to match the margin of 8 on each side, so it fits
            // the dialog: 320 gives 304, and 500 gives 484.
            _____x____xx_____x__xxxx.WidthRequest = Width - 16;
            _____x____xx_____x__xxxx.Margin = 8;

            // Each height change reported by the input is stored and applied at once, so the
            // dialog grows and shrinks with its content.
            _____x____xx_____x__xxxx.__x_xx__x__x____xx_ += (sender, args) =>
            {
                _textHeight = args.__x__xx_x_x_xxxx_x_x____;
                UpdateHeight();
            };

            var container = new VBox { VerticalPlacement = Xwt.WidgetPlacement.Center, HeightRequest = 38, MarginTop = 8, MarginBottom = 8 };

            container.PackStart(_____x____xx_____x__xxxx);

            Content = container;

            // No height event has arrived yet, so `_textHeight` is still 0 and the dialog starts
            // `VerticalPadding` high.
            UpdateHeight();
        }

        protected override void ______x__x_x_xx___xx()
        {
            _____x____xx_____x__xxxx.SetFocus();
            _____x____xx_____x__xxxx._xxx_xx__x_xxxxx_xx__xxx(null);
        }

        private void ConfigureInput()
        {
            _____x____xx_____x__xxxx._x_x_x___x____xxx__x_x_ = ___x___________xx_x_xx._xxx_x_xxx___x_x_x__xxx.AllKeys;

            // The dialog closes itself from this input event, so the choice between the two
            // closing events is made in `Dispose`.
            _____x____xx_____x__xxxx._x__x___x_x_x____xxxxx_x += (sender, args) =>
            {
                Dispose();
            };

            _____x____xx_____x__xxxx.___x_xxxxx_xxxxx_____x_(1024);
        }

        /// <summary>
        /// Clears the input text, makes one call on the input, and then marks the dialog accepted
        /// so that `Dispose` raises the second event instead of the first.
        /// </summary>
        public void ________xx__x_x_xxxx__x_()
        {
            _____x____xx_____x__xxxx._xxx_x_______xx_x_xxx_xx = "";
            _____x____xx_____x__xxxx._x__x___xxx_x___xxx__x_();
            _accepted = true;
        }

        private void ApplyColors()
        {
            ApplyTextColor();
            ApplyBackgroundColor();
        }

        private void ApplyTextColor()
        {
            _____x____xx_____x__xxxx.TextColor = _x__x___xxxxxx__x_xxxxxx._xxxx___x_xxxx_x_____xx_(_textColor);
        }

        private void ApplyBackgroundColor()
        {
            _____x____xx_____x__xxxx.BackgroundColor = _x__x___xxxxxx__x_xxxxxx._xxxx___x_xxxx_x_____xx_(_backgroundColor);
        }

        /// <summary>
        /// Exactly one of the two events fires per dispose, chosen by `_accepted`. The call on the
        /// input is queued on the UI thread, and the base dispose then runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!_accepted)
            {
                ____x_x_xx__xxx____x____?.Invoke(this, EventArgs.Empty);
            }
            else
            {
                _x__xx_x______xx_xx__xxx?.Invoke(this, EventArgs.Empty);
            }

            Application.Invoke(() =>
            {
                _____x____xx_____x__xxxx._x__xxxxxxxx___xx_x_();
            }, true);

            base.Dispose(disposing);
        }

        public List<___x___________xx_x_xx.______xxx_xx_x____x_._x__xxx______xx__x_xxx__> _x_xx_xxxx_x_xxx__x_x_x_ => _____x____xx_____x__xxxx.__xx__xxxxxx_x__x_x_____;

        /// <summary>
        /// Returns the text only when the input's kind object exists and matches this value.
        /// Otherwise it returns null, and a null kind object also makes the match fail.
        /// </summary>
        public string _xxxxxxx______x__x__
        {
            get
            {
                var special = _____x____xx_____x__xxxx.___x_x_xx___x__xx__x__x?.___x__x_xx_x_x________;
                if (special == _x______x_____xx___xx__x.______xxxxx_xxx_x_xx)
                {
                    return _____x____xx_____x__xxxx._xxx_x_______xx_x_xxx_xx;
                }
                return null;
            }
        }

        /// <summary>
        /// XORs each character with `(seed + index * 7) % 255`, where the seed is the sum of the
        /// first four key characters, so the key must have at least four characters. With a seed of
        /// 100, index 2 uses the mask 114. Applying the same key twice gives back the input.
        /// </summary>
        private static string DecodeString(string encoded, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = encoded.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
            {
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Same rule as the property above, but matched against a different kind value.
        /// </summary>
        public string _x_xxx_xxx_x_x_xxxx
        {
            get
            {
                var special = _____x____xx_____x__xxxx.___x_x_xx___x__xx__x__x?.___x__x_xx_x_x________;
                if (special == _x______x_____xx___xx__x.__xx__xxxx_xx_xx_____x)
                {
                    return _____x____xx_____x__xxxx._xxx_x_______xx_x_xxx_xx;
                }
                return null;
            }
        }

        /// <summary>
        /// Returns the raw input text whatever the kind is, and the warning suppression covers only
        /// this read.
        /// </summary>
        public string __x_xxx_x_xx___xx_x___x
        {
            get
            {
#pragma warning disable CS0618 // Type or member is obsolete
                return _____x____xx_____x__xxxx._xxx_x_______xx_x_xxx_xx;
#pragma warning restore CS0618 // Type or member is obsolete

            }
        }
    }
}
