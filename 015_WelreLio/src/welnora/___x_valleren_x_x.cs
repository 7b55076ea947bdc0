/*
 * Builds a fixed-size dialog where a license can be entered by typing, pasting or loading a file,
 * and applies it if it validates. The constructor lays out the controls, wires the key field and
 * the load button, and copies the prefilled text box's contents to the clipboard. Every input path
 * ends in TryApplyLicense, which parses the text, checks the result and, on success, writes its
 * fields into shared settings and closes the dialog. DecodeString supplies every literal string
 * the dialog uses.
 */
using System;
using System.IO;

namespace WelreLio.welnora {
    public class ___x_valleren_x_x : __xxxxxx__xxxxx___x_x_xx {
        private string _fileContent = "";
        private static readonly WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.ILogger Log = WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x._xx_x_x__xxx____x_x__.GetLogger(DecodeString("", "IÏ®%Ó-¬«kz5\u0010\u0012"));
        private string _lastText = "";

        /// <summary>
        /// The only input field whose text is read after construction; both of its handlers hand
        /// that text to TryApplyLicense.
        /// </summary>
        private Xwt.TextEntry _keyEntry;

        public ___x_valleren_x_x() {
            Width = 550;
            Height = 170;
            Padding = 30;
            Resizable = false;
            Title = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("", "jc]Ý0×!A"), 0, false);


            Xwt.VBox vbc;
            Content = vbc = new Xwt.VBox();

            Xwt.Label lael = new _x_x__xxxx_x_xx_xx_x____(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("", "B\u001F[®6\u008F"), 0, false)) {Wrap = Xwt.WrapMode.Word};

            Xwt.TextEntry box = new _x_x_xxx_x_x_xx___x_x__ {
                Text = WelreLio._xx_xx_x__xx______x____x._x__x_x_xxxxx___x_xxxxxx._x_x_x___x_x_xx__xx_.__xx_xx_x_xxx_xx_____x_x
                    + DecodeString("çî÷ô×ÇÄ\u0088Ñ£ª¿³\u008F\u008D®\u0095\u0089lzrnHGA}X=v", "")
                    + _xxxxx_____x_xxxx___x.__xx___x_xxxx___x__x_xx_.______x_xxx__x____x_x_xx
            };

            Xwt.Label labelc = new _x_x__xxxx_x_xx_xx_x____(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("öÐ¡«¡²ò¢\u0089\u0085\u0091vfzpSEL]QQ#c\u00157\u0010\u000C\u0011\u0013\u0007ÍíåÿíÁÌÓÓ·®\u0094°\u008C\u0082", ",\u009Ayr8ó³"), 0, false)) {MarginTop = 30};

            Xwt.Button buttonC = new _x_x__xx_xxx_xx__x___x_(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("Êè\u009AÉº\u008C¤¨§©«ºí", "Ü×èÝp·L§´t"), 0, false));
            buttonC.Clicked += LoadFileClicked;


            Xwt.Label label = new _x_x__xxxx_x_xx_xx_x____(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("|V'!;<L(\u0013\u0003\u0017óíçÿîÎÉÚÔª®ü\u0096\u0092", "\u0087\tÒÔ\u008B7á`eDÌËÝ"), 0, false)) {
                TextAlignment = Xwt.Alignment.Center
            };

            Xwt.Label labelf = new _x_x__xxxx_x_xx_xx_x____(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("&%Ö÷\u007FÌ\u008D>\u0081}¯5¦Qm", "¡W:äëÛ¾"), 0, false));
            _keyEntry = new _x_x_xxx_x_x_xx___x_x__();
            // Enter, on either the main or the numeric keypad, always tries the key and reports a
            // failure.
            _keyEntry.KeyPressed += (sender, e) => {
                if (e.Key == Xwt.Key.Return || e.Key == Xwt.Key.NumPadEnter) {
                    TryApplyLicense(_keyEntry.Text, true);
                }
            };
            // A single keystroke adds one character, so a gain of more than one means a paste. For
            // example, if the text goes from 5 to 25 characters, 25 - 5 = 20 > 1, so a failure is
            // reported. Typed text is tried silently to avoid an error on every partial key. The
            // paste branch returns before _lastText is updated, so _lastText keeps its earlier
            // value.
            _keyEntry.Changed += (sender, e) => {
                if (_keyEntry.Text.Length - _lastText.Length > 1) {
                    TryApplyLicense(_keyEntry.Text, true);
                    return;
                }

                TryApplyLicense(_keyEntry.Text, false);
                _lastText = _keyEntry.Text;
            };

            vbc.PackStart(lael);
            vbc.PackStart(box);
            vbc.PackStart(labelc);
            vbc.PackStart(buttonC, true);
            vbc.PackStart(label, true);
            Xwt.HBox hbox = new Xwt.HBox();
            hbox.PackStart(labelf);
            hbox.PackStart(_keyEntry, true);
            vbc.PackStart(hbox);

            // Puts the assembled text of the box on the clipboard as soon as the dialog is built,
            // before the user does anything.
            Xwt.Clipboard.SetText(box.Text);
        }

        private void TryApplyLicense(string text, bool showError) {
            // r stays null unless the parse call fills it through the ref argument, so the null
            // check below catches text that could not be parsed.
            WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xx__xxx_x_x___x_x__x__ r = null;
            WelreLio._xxxx__x__xxx_xx_xx_x_x_._x____x_xxx_____x_xxxx_.__x____x_x_x_xx__x__xxx_<WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xx__xxx_x_x___x_x__x__>(text, ref r);
            if (r != null && _xxxxx_____x_xxxx___x._xx_xx___xxx_xxxxx_xxxxx.______xx_xxxx_xxx___x(r.LVUntil, r.LVer, r._xx_x__xx_x__xx_xxx__x_, r.LHCheck)) {
                // Captures the flag before the new values are written, so that the prompt below
                // appears only when applying this license turns the flag from false to true.
                var old = _xxxxx_____x_xxxx___x._x_x____xx_x_xx_xxxxx_x_;
                _xxxxx_____x_xxxx___x._______x_x_xxxxx_____.____xxxx_x___x_x__xxxx_x = r.LVer;
                _xxxxx_____x_xxxx___x._______x_x_xxxxx_____._______xxxxx__x_xx__xxx = r.LVUntil;
                _xxxxx_____x_xxxx___x._______x_x_xxxxx_____._x_xxx__x_x_xx_x__xxxx_ = r.LHCheck;
                _xxxxx_____x_xxxx___x._______x_x_xxxxx_____.__xx___xxxx____x_x_xxxx_ = r._xx_x__xx_x__xx_xxx__x_;
                if (!old && _xxxxx_____x_xxxx___x._x_x____xx_x_xx_xxxxx_x_) {
                    // Asks a question with two choices and compares the returned choice with
                    // another looked-up text. Only a match calls the platform method with true.
                    if (_xxxxx_____x_xxxx___x.__x___xx___x_xx___x_x__.__xxxx__x_xx__xx__(
                            WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("îÝÓØ\u0081¯»\u00AD\u0089\u0088\u0080Û©tl`xDBjPH&)%=;", "8\u0005H#þìî î"), 0, false),
                            WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("", "t¯º\u0089t/FS*\u0013tãNßÑ"), 1, false),
                            new string[] {
                                WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("°\u008Cu|`x3k`", "þ¯\r7óî"), 0, false),
                                WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("BrzasM\u0004rYQ%(8", "\u0006\r\u0018Ôb®ï"), 0, false)
                            }) ==
                        WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("", "DÅ\tM\u001FÇÔ\u0092à~»Á"), 0, false)) {
                        _xxxxx_____x_xxxx___x.Platform.__welnora_xxxxx_x___x(true);
                    }
                }

                // Closes the dialog after any license that validates, whether or not the prompt
                // was shown.
                Close();
            }
            else {
                // Silent failures let typing continue without an error popping up at every partial
                // key.
                if (showError) {
                    _xxxxx_____x_xxxx___x.__x___xx___x_xx___x_x__.__xxx__x__x___xxxx_x_x_(
                        WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("", "¶|2´Õ§Â\u008Cc_t"), 0, false),
                        WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("", "ü\u009Bjeæ\u008Bê"), 0, false));
                }
            }
        }
        /// <summary>
        /// XORs each character with a keystream derived from the first four characters of key, so
        /// the key must hold at least four characters. If the four sum to 400, position 0 uses 400
        /// % 255 = 145 and position 1 uses 407 % 255 = 152. Each mask lies between 0 and 254, so
        /// only the low byte of a character changes. Applying the method twice with the same key
        /// restores the input, and empty data gives an empty string.
        /// </summary>
        private static string DecodeString(string data, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = data.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));
            }

            return new string(chars);
        }
        /// <summary>
        /// Reads the whole chosen file as text, keeps it in _fileContent and tries it with errors
        /// shown. Cancelling the dialog changes nothing.
        /// </summary>
        private void LoadFileClicked(object sender, EventArgs e) {
            Xwt.OpenFileDialog fod = new Xwt.OpenFileDialog(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("", "u¢\u0084¢"), 0, false));
            fod.Multiselect = false;
            if (fod.Run()) {
                using (StreamReader sr = new StreamReader(fod.FileName)) {
                    _fileContent = sr.ReadToEnd();
                }

                TryApplyLicense(_fileContent, true);
            }
        }

        public void Close() {
            // Turns window decoration back on before the base close runs.
            Decorated = true;
            base.Close();
        }
    }
}
