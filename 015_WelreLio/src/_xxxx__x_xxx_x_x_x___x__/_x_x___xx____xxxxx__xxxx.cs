/*
 * Builds a dialog that shows a version number and its notes, with a primary button and one more
 * button taken from text lookup. An optional checkbox writes to one of two Settings fields, chosen
 * by the alternate-mode flag. All content is built once, from the constructor arguments.
 */
using System;
using WelreLio._xxxx__x_xxx_x_x_x___x__.__xxx___xxx____xxx____xx;
using WelreLio._____x__x__x__xxx_______;
using Xwt;
using static Ixlerio._____x_x__x____xxx___x._x__x_x_x___x_x_x_xx_x___xx;
using static Ixlerio.______x__xx___xxx______;

namespace WelreLio._xxxx__x_xxx_x_x_x___x__ {
    public class _x_x___xx____xxxxx__xxxx : ___xxxx_x_xx_x_____x__x {
        private Version _version;
        private string _title;
        private string _notes;
        private string _primaryButtonText;
        /// <summary>
        /// When this is true, no checkbox is created and _optionCheckBox stays null.
        /// </summary>
        private bool _hideOption;
        /// <summary>
        /// Alternate mode adds a bold notice and makes the checkbox a plain on/off setting instead
        /// of one that records the version.
        /// </summary>
        private bool _alternateMode;
        private CheckBox _optionCheckBox;
        private __xxx___xxx____xxx____xx.__xxx__xxx____x____x__x_ _notesView;

        public _x_x___xx____xxxxx__xxxx(Version version, string title, string notes, string primaryButtonText, bool hideOption, bool alternateMode) {
            _version = version;
            _title = title;
            _notes = notes;
            _primaryButtonText = primaryButtonText;
            _hideOption = hideOption;
            _alternateMode = alternateMode;
            Build();
        }
        private void Build() {
            // The width is fixed at 450, and the height is left to the later resize handling.
            Title = _title;
            Width = 450;

            // The primary button takes the caller's text, and the one extra button's text comes
            // from text lookup.
            __xx__xxx_x__x_xxx_xxxxx(_primaryButtonText, new[] { __xx__x___x__x__x_x____x.GetText(Decode("\u0006>&-\u000F\t@6\u001Díéôô", "H\u0001\u008El"), 0, false) });

            var mainBox = new VBox { Spacing = 20 };
            Content = mainBox;

            var versionLabel = new ______x_x_xxx______x__x(__xx__x___x__x__x_x____x.GetText(Decode("", ""), 0, new[] { _version.ToString() }));
            mainBox.PackStart(versionLabel);

            _notesView = new __xxx___xxx____xxx____xx.__xxx__xxx____x____x__x_(_xx_xx_____x_xx_xx_xxxx_.ACTION1, false, true, false);
            _notesView.__x__x_x__x____x_x__x_x_._xxx_xx__x___x_x_x____x.__xx_xxx__x_xx_xx_xx_x(0, 0, 5, 5);
            _notesView.BackgroundColor = GuiColors._____xx_____x_xxx_______;
            _notesView.MarginLeft = 10;
            _notesView.MarginBottom = 10;
            _notesView.___xx_____xxxxxxx_xx_xx = _notes;
            mainBox.PackStart(_notesView);
            // Each resize event starts a timer that sets Height to 0 every 500 ms. The timer stops
            // once the dialog is disposed or after ten runs.
            _notesView._x__x__xxx_x____x___x_x_ += (sender, e) => {
                var remaining = 10;
                Xwt.Application.TimeoutInvoke(500, () => {
                    if (IsDisposed) return false;
                    Height = 0;
                    // This is the ten-run limit: remaining goes from 10 to 9 on the first tick and
                    // returns true. On the tenth tick it reaches 0 and returns false, which stops
                    // the timer.
                    return (--remaining) > 0;
                });
            };

            if (_alternateMode) {
                var noticeLabel = new ______x_x_xxx______x__x(__xx__x___x__x__x_x____x.GetText(Decode("ÎøùóÉÊ\u009Aî²\u00AD±£»Ë¿\u0096\u0088t`srmwIBO(:*2", "tG\u0014º C85J£¼\u0008\u0090æä¸"), 0, false));
                noticeLabel.Font = noticeLabel.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);
                mainBox.PackStart(noticeLabel);
            }

            if (!_hideOption) {
                _optionCheckBox = new _____x_xxx____x_xx___x(__xx__x___x__x__x_x____x.GetText(_alternateMode ? Decode("±\u0095eg}~\u000Er^Q]7/\u007F\u00171\n\u0014'\u0013íþÖåûÀùÃÞ\u00A0¼ª¥", "\u000F$çÚ¼") : Decode("", "ÆºË\u008Bó¹%yo»x"), 0, false));
                _optionCheckBox.Toggled += (sender, e) => {
                    // In normal mode a checked box stores this dialog's version and an unchecked
                    // box stores null. In alternate mode a boolean is stored instead.
                    if (_alternateMode)
                        _x_xx__xx__x_xxx___x_xx_.Settings.__x___xxxxxxx_xx_xxxxx__ = _optionCheckBox.State == CheckBoxState.On;
                    else
                        _x_xx__xx__x_xxx___x_xx_.Settings.__x__x_x_x_____x_xxx_ = _optionCheckBox.State == CheckBoxState.On ? _version : null;
                };
                mainBox.PackStart(_optionCheckBox);
            }
        }
        /// <summary>
        /// Decode works the same as in the tips window: the seed is the sum of the key's first four
        /// characters, and each character is XORed with (seed + i*7) % 255.
        /// </summary>
        private static string Decode(string text, string key) {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var i = 0;
                 i < chars.Length;
                 i++) {
                chars[i] = (char)(chars[i] ^ (seed + (i) * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Dispose releases the notes view after the base disposal.
        /// </summary>
        protected override void Dispose(bool disposing) {
            base.Dispose(disposing);
            _notesView.Dispose();
        }
    }
}
