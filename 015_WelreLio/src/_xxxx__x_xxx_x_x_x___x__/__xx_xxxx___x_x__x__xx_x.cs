/*
 * Shows a fixed-size window of tips that the user can step through. On first use, LoadTips reads
 * an embedded text resource and splits it into static, parallel lists of titles and bodies. The
 * method at the bottom of the constructor group builds the widgets and shows the tip at the index
 * kept in the shared Settings object. The previous and next buttons change that index with
 * wrap-around. Dispose advances it, so the next opening starts one tip further on. A lock-guarded
 * static flag records whether a tips window is currently shown.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Ixlerio;
using WelreLio.__xx_xx_x_x__x__x__x__x__xx.___xx__x_xxx_x_xx__x__xx__;
using WelreLio._xxxx__x_xxx_x_x_x___x__.__xxx___xxx____xxx____xx;
using WelreLio._____x__x__x__xxx_______;
using Xwt;
using Xwt.Drawing;
using static Ixlerio._____x_x__x____xxx___x._x__x_x_x___x_x_x_xx_x___xx;
using static Ixlerio.______x__xx___xxx______;

namespace WelreLio._xxxx__x_xxx_x_x_x___x__ {
    public class __xx_xxxx___x_x__x__xx_x : __xx__xx_xxx_xx__xx___xx {
        /// <summary>
        /// The flag can be read from any thread under _shownLock, but only this class can set it,
        /// in OnShown, OnClosed and Dispose.
        /// </summary>
        public static bool __x_xx_xx_x__xx__xxx__x {
            get {
                lock (_shownLock) {
                    return _isShown;
                }
            }
            private set {
                lock (_shownLock) {
                    _isShown = value;
                }
            }
        }
        private static readonly object _shownLock = new object();
        /// <summary>
        /// The lists are filled once per process because LoadTips returns early when _tipTitles is
        /// already set, and the same index is used to read both.
        /// </summary>
        private static List<string> _tipTitles;
        private static List<string> _tipBodies;

        private Xwt.Label _titleLabel;
        private __xxx___xxx____xxx____xx.__xxx__xxx____x____x__x_ _bodyView;
        private Xwt.Label _counterLabel;
        private Xwt.CheckBox _showTipsCheckBox;

        private static bool _isShown;
        /// <summary>
        /// The body view's resize handler adds its reported size to the literal 65, which is the
        /// same value as this constant.
        /// </summary>
        private const int BaseHeight = 65;

        public __xx_xxxx___x_x__x__xx_x(Widget parent) : base(parent) { }
        /// <summary>
        /// The parser works line by line: a title-marker line starts a new tip, platform-prefixed
        /// lines are kept only on the matching OS, and every other line is appended to the current
        /// body.
        /// </summary>
        private static void LoadTips() {
            if (_tipTitles == null) {
                string text;
                string currentBody;
                // The whole resource is read into one string before any parsing starts.
                using (var stream = Assembly.GetAssembly(typeof(__xx_xxxx___x_x__x__xx_x)).GetManifestResourceStream(Decode("³\u0086\u0090¾vj{w\u000EcKFW7%!v\u000B\u000F\u001D\u0007/çñäÈûË\u0081æéï¼·¢", ""))) {
                    using (var reader = new System.IO.StreamReader(stream)) {
                        text = reader.ReadToEnd();
                    }
                }

                // These replacements run on the raw text, so the parsed titles and bodies already
                // contain the platform-specific substitution.
                text = text.Replace(Decode("âÜÝÚ\u0092\u0087¦¶", ""), ____x__xxxxxxx__xxxx_.IsMac ? Decode("'\u0006\u0016", "©Nf\u0006") : Decode("ManO", ""));
                text = text.Replace(Decode("0N", ""), Decode("Õ", "¦ø\n6w\u00A0~\u0080©"));

                _tipTitles = new List<string>();
                _tipBodies = new List<string>();
                // The text is split only on '\n', and title lines are added without trimming.
                var lines = text.Split(new[] { '\n' });
                currentBody = "";
                foreach (var line in lines) {
                    // The title is the line after its two-character marker. Any body gathered so
                    // far is trimmed and stored before the new tip begins.
                    if (line.StartsWith(Decode("\u0001\t", "\u000C'÷öbÒ\u000Bµ"))) {
                        var title = line.Substring(2);
                        _tipTitles.Add(title);
                        if (currentBody.Length > 0) {
                            _tipBodies.Add(currentBody.Trim());
                        }

                        currentBody = "";
                    } else if (line.StartsWith(Decode("\u0093gn[H\u0018", "Ú§<@ã®"))) {
                        if (____x__xxxxxxx__xxxx_.IsMac) {
                            currentBody += line.Substring(6).Trim() + Decode("¸", "öÏä\u0007*F\u0080\n");
                        }
                    } else if (line.StartsWith(Decode("ûÚÔ¥§¸¥ç", "ü)å\u00A0ÇWÄ²"))) {
                        if (____x__xxxxxxx__xxxx_.IsWindows) {
                            currentBody += line.Substring(8).Trim() + Decode("\u0089", "\u007F°\u001D6<~\u00A0+®");
                        }
                    } else {
                        currentBody += line + Decode("W", "");
                    }
                }

                // This stores the last tip's body, because no later title line is left to trigger
                // the flush.
                if (currentBody.Length > 0) {
                    _tipBodies.Add(currentBody.Trim());
                }
            }
        }

        /// <summary>
        /// Only the key's first four characters are read; their sum, truncated to a char, is the
        /// seed. Each character is XORed with a value derived from the seed and its position, so
        /// running Decode twice with the same key gives back the input.
        /// </summary>
        private static string Decode(string text, string key) {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var i = 0;
                 i < chars.Length;
                 i++) {
                // The % binds tighter than ^, so each character is XORed with (seed + i*7) % 255.
                // For example, with seed 300 and i = 1 the mask is 307 % 255 = 52.
                chars[i] = (char)(chars[i] ^ (seed + (i) * 7) % 255);
            }
            return new string(chars);
        }
        /// <summary>
        /// LoadTips must run first because ShowTip, called at the end, indexes the static lists.
        /// </summary>
        public void _x_xxx__xxxx__xx__x() {
            LoadTips();

            Width = 400;
            Height = BaseHeight;
            BackgroundColor = GuiColors._x_xxxxx_xxxxx_x_x_xx___;

            var outerBox = new VBox {Margin = 1};
            Content = outerBox;

            var innerBox = new VBox {Margin = 10, Spacing = 0};
            outerBox.PackStart(innerBox);

            var headerBox = new HBox {Spacing = 0};
            innerBox.PackStart(headerBox);

            _titleLabel = new ______x_x_xxx______x__x {VerticalPlacement = WidgetPlacement.Center};
            _titleLabel.Font = _titleLabel.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);
            headerBox.PackStart(_titleLabel);

            _bodyView = new __xxx___xxx____xxx____xx.__xxx__xxx____x____x__x_(_xx_xx_____x_xx_xx_xxxx_.ACTION1, false, true, false);
            _bodyView.__x__x_x__x____x_x__x_x_._xxx_xx__x___x_x_x____x.__xx_xxx__x_xx_xx_xx_x(0, 0, 5, 5);
            _bodyView.BackgroundColor = GuiColors._x_xxxxx_xxxxx_x_x_xx___;
            _bodyView.MarginLeft = 10;
            _bodyView.MarginBottom = 10;
            innerBox.PackStart(_bodyView);
            // The window height follows the body view's content size: a reported size of 120 makes
            // the window 185 high.
            _bodyView._x__x__xxx_x____x___x_x_ += (sender, e) => {
                Height = 65 + e._xx_x____xxxx_x_x_xxx;
            };

            _showTipsCheckBox = new _____x_xxx____x_xx___x(__xx__x___x__x__x_x____x.GetText(Decode("ÞÈÉÃÙÚê\u009F»©\u0093É½\u009D\u0093s_{iSfZfH\"8%-/", "<\u0083\u009E<q"), 0, false));
            // The checkbox starts from the persisted setting and writes back on every toggle, so
            // no separate save step happens here.
            _showTipsCheckBox.State = _x_xx__xx__x_xxx___x_xx_.Settings.__xxx_x___x_x__xx__xx___ ? CheckBoxState.On : CheckBoxState.Off;
            _showTipsCheckBox.Toggled += (sender, e) => {
                _x_xx__xx__x_xxx___x_xx_.Settings.__xxx_x___x_x__xx__xx___ = _showTipsCheckBox.State == CheckBoxState.On;
            };
            innerBox.PackStart(_showTipsCheckBox);

            _counterLabel = new ______x_x_xxx______x__x {VerticalPlacement = WidgetPlacement.Center, MarginRight = 5};
            var previousButton = new __xxxxxx_x__xxxx_xx___xx(Decode("", "±[Ù6T\u008DÈ|¼"), null) {VerticalPlacement = WidgetPlacement.Center, MinWidth = 18, MinHeight = 18};
            var nextButton = new __xxxxxx_x__xxxx_xx___xx(Decode("\u000C7\u0003/\u0006\u001Aëç¾ÓûÖÇÇÕ±æ\u0086»¼\u0083\u008E\u0081×C}{brJX\u001Cw%?:{,\r\r", ""), null) {VerticalPlacement = WidgetPlacement.Center, MinWidth = 18, MinHeight = 18};
            // The index wraps backwards: with 5 tips, going back from 0 gives -1, which becomes 4.
            previousButton.___xx___xx__xxx______x += (sender, e) => {
                _x_xx__xx__x_xxx___x_xx_.Settings._____xx_x____x______xx__--;
                if (_x_xx__xx__x_xxx___x_xx_.Settings._____xx_x____x______xx__ == -1)
                    _x_xx__xx__x_xxx___x_xx_.Settings._____xx_x____x______xx__ = _tipTitles.Count - 1;
                ShowTip(_x_xx__xx__x_xxx___x_xx_.Settings._____xx_x____x______xx__);
            };
            // The index wraps forwards: with 5 tips, going on from 4 gives 5, which equals Count
            // and so becomes 0.
            nextButton.___xx___xx__xxx______x += (sender, e) => {
                _x_xx__xx__x_xxx___x_xx_.Settings._____xx_x____x______xx__++;
                if (_x_xx__xx__x_xxx___x_xx_.Settings._____xx_x____x______xx__ == _tipTitles.Count)
                    _x_xx__xx__x_xxx___x_xx_.Settings._____xx_x____x______xx__ = 0;
                ShowTip(_x_xx__xx__x_xxx___x_xx_.Settings._____xx_x____x______xx__);
            };

            // PackEnd places the first-packed widget at the far end, so from left to right the
            // header reads: title, counter, previous, next.
            headerBox.PackEnd(nextButton);
            headerBox.PackEnd(previousButton);
            headerBox.PackEnd(_counterLabel);

            // A stored index can be out of range, for example after Dispose pushes it past the
            // last tip or when the resource has fewer tips. With 5 tips a stored 5 resets to 0.
            if (_x_xx__xx__x_xxx___x_xx_.Settings._____xx_x____x______xx__ >= _tipTitles.Count || _x_xx__xx__x_xxx___x_xx_.Settings._____xx_x____x______xx__ < 0)
                _x_xx__xx__x_xxx___x_xx_.Settings._____xx_x____x______xx__ = 0;

            ShowTip(_x_xx__xx__x_xxx___x_xx_.Settings._____xx_x____x______xx__);
        }

        /// <summary>
        /// The title, body text and counter are set together, so all three always describe the same
        /// index.
        /// </summary>
        private void ShowTip(int index) {
            _titleLabel.Text = _tipTitles[index];
            var body = _tipBodies[index].Replace(Decode("\u0004", "\u0012=#\u009B§L;"), Decode("ñ", ""));
            _bodyView.___xx_____xxxxxxx_xx_xx = body;
            // The counter shows a one-based position, so index 2 of 7 tips shows 3 before the
            // separator and 7 after it.
            _counterLabel.Text = (index + 1).ToString(Decode("Û¬", "ÊOH3¡'q\u0092\u0012")) + Decode("\u0012\u0016`", "±\u0006Þ\u009Bá½É\tl") + _tipTitles.Count.ToString(Decode("\u0002c", "R®\u00192¹\u0095Ü"));
        }

        protected override void OnShown() {
            base.OnShown();
            __x_xx_xx_x__xx__xxx__x = true;
        }

        protected override void OnClosed() {
            base.OnClosed();
            __x_xx_xx_x__xx__xxx__x = false;
        }

        /// <summary>
        /// The body view is disposed explicitly after the base disposal.
        /// </summary>
        protected override void Dispose(bool disposing) {
            base.Dispose(disposing);
            _bodyView.Dispose();
            // The increment is not range-checked here; the clamp in the build method handles an
            // index that overflows past the last tip.
            _x_xx__xx__x_xxx___x_xx_.Settings._____xx_x____x______xx__++;
            __x_xx_xx_x__xx__xxx__x = false;
        }
    }
}
