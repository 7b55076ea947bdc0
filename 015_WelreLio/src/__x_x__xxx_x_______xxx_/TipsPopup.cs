using Ixlerio;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using WelreLio.__x_x__xxx_x_______xxx_.__x__x_x_xxx__x__xx_xx__;
using static WelreLio._x__x__xx_______xxxxx__x.ClientInfo;
using static WelreLio._x__x__xx_______xxxxx__x.Translator;
using WelreLio._x__x__xx_______xxxxx__x._xx_xx_x_xxx_xx_x___x;

namespace WelreLio.__x_x__xxx_x_______xxx_ {
    public class TipsPopup : _xxxxxx____x_x_xxxx_x_xx {
        private static List<string> tipTitles;
        private static List<string> tipBodies;
        private Xwt.Label titleLabel;
        private __xxxxxxxx_xxxx____xxxx contentView;
        private Xwt.Label counterLabel;
        private Xwt.CheckBox showOnStartupCheckBox;

        private static bool isOpen;
        private static readonly object isOpenLock = new object();
        public static bool ___xx_x_x__xx______x_ {
            get {
                lock (isOpenLock) {
                    return isOpen;
                }
            }
            private set {
                lock (isOpenLock) {
                    isOpen = value;
                }
            }
        }

        public TipsPopup(Xwt.Widget owner) : base(owner) { }

        const int BaseHeight = 65;
        static void LoadTips() {

            if (tipTitles == null) {
#region "LoadTips"
                string text;
                using (var stream =
                    Assembly.GetAssembly(typeof(TipsPopup)).
                    GetManifestResourceStream(Decode("4\u000F\u000B7\u000Eâãÿ¶ÛÃÞßÏ\u00AD¹þ\u0083·\u0095\u009F§\u009Fz}Orp\u0008y`\u001450;", "\u0094%ÔÑ&¯TGjW\u0091\u0014-"))) {
                    using (var reader = new StreamReader(stream)) {
                        text = reader.ReadToEnd();
                    }
                }

                text = text.Replace(Decode("sCL)c\u00107\u0005", ""), global::WelreLio.Common.PlatformInfo.IsMac ? Decode("\u008D¸¸", "?·V\u0081ÃÃ#cùq¢\u0011\n}") : Decode("", "¯CÔ\u0096?¥U"));

                text = text.Replace(Decode("\0\u001E", "öf|3¡"), Decode("é", ""));

                tipTitles = new List<string>();
                tipBodies = new List<string>();

                var lines = text.Split('\n');
                var body = "";
                foreach (var line in lines) {
                    if (line.StartsWith(Decode("\u0088\u0092", "W\u0092Pqd\u0099±7ùR"))) {

                        string title = line.Substring(2);
                        tipTitles.Add(title);
                        if (body.Length > 0) {
                            tipBodies.Add(body.Trim());
                        }

                        body = "";
                        continue;
                    }

                    if (line.StartsWith(Decode("®«²\u0097\u008CÜ", ""))) {
                        if(global::WelreLio.Common.PlatformInfo.IsMac) body += line.Substring(6).Trim() + Decode("Ñ", "");
                        continue;
                    }

                    if (line.StartsWith(Decode("", "=º]ô\u009FQ\u0015\u008DâÐ¶hZì¸"))) {
                        if (global::WelreLio.Common.PlatformInfo.IsWindows) body += line.Substring(8).Trim() + Decode("§", "$#,:°\u0005×m-»²Uãr");
                        continue;
                    }

                    body += line + Decode("a", "8a\u0096;Dt");
                }

                if (body.Length > 0) {
                    tipBodies.Add(body.Trim());
                }
#endregion //"LoadTips"
            }
        }

        private static string Decode(string encoded, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }

            return new string(chars);
        }


        public void _x___xx____xxxxx__x_x__() {
            LoadTips();
            Width = 400;
            Height = BaseHeight;

            BackgroundColor = __xxxxxxxxxxx_x___xx._x_xxxx_xxx__xxxx_x___xx;

            Xwt.VBox root = new Xwt.VBox();
            root.Margin = 1;
            Content = root;

            Xwt.VBox panel = new Xwt.VBox();
            panel.Margin = 10;
            panel.Spacing = 0;
            root.PackStart(panel);

            Xwt.HBox header = new Xwt.HBox();
            header.Spacing = 0;
            panel.PackStart(header);

            titleLabel = new _x_xx___xxx___xx__xx_x();
            titleLabel.VerticalPlacement = Xwt.WidgetPlacement.Start;
            titleLabel.Font = titleLabel.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);
            header.PackStart(titleLabel);
            contentView = new __xxxxxxxx_xxxx____xxxx(Ixlerio._xxxxx_____x_x_x_xx_____.__x_x__x_x__xxxxx___x.VerticalFlexFit, false, true, false);
            contentView.__x__x____x___xxx_x_xx_x.Organizer.____x_xx___xxx_x___x_x__(0, 0, 5, 5);
            contentView.BackgroundColor = __xxxxxxxxxxx_x___xx._x_xxxx_xxx__xxxx_x___xx;
            contentView.MarginLeft = 10;
            contentView.MarginBottom = 10;
            panel.PackStart(contentView);
            contentView.__x____xxx___x_x_xxx_ += (sender, e) => {
                Height = BaseHeight + e.________xx_xxxxx_xx____x;
            };

            showOnStartupCheckBox = new __xxx__x___xxxxxx__x_x_x(WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(Decode("", "|¢\u001E\u0016Ä\nSn5ÁV2"), 0, false));
            showOnStartupCheckBox.State = _x_x__x_xx_xx_xx__xx.__x__x___x_xxxx_xx_xxxx_._x__x__x_xxx____xx_xxx_x ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
            showOnStartupCheckBox.Toggled += (sender, e) => {  _x_x__x_xx_xx_xx__xx.__x__x___x_xxxx_xx_xxxx_._x__x__x_xxx____xx_xxx_x = showOnStartupCheckBox.State == Xwt.CheckBoxState.On; };
            panel.PackStart(showOnStartupCheckBox);

            counterLabel = new _x_xx___xxx___xx__xx_x();
            counterLabel.VerticalPlacement = Xwt.WidgetPlacement.Start;
            counterLabel.MarginRight = 5;

            var previousButton = new __x_x_x_x_xx_xxx__xx__x(Decode("]xr\\WMZTo\u000C*%6\u0010\u0004\u0002WÉêïòùÐ\u0084óÍË²¢º¨Ì¹\u0082\u0092\u0088(}z|", ""), null) {
                VerticalPlacement = Xwt.WidgetPlacement.Start,
                MinWidth = 18,
                MinHeight = 18
            };
            var nextButton = new __x_x_x_x_xx_xxx__xx__x(Decode("", ""), null) {
                VerticalPlacement = Xwt.WidgetPlacement.Start,
                MinWidth = 18,
                MinHeight = 18
            };

            previousButton._x_x___xx_xx__x____x_xx += (sender, e) => {
                _x_x__x_xx_xx_xx__xx.__x__x___x_xxxx_xx_xxxx_._x______xx_x_x_x__xx__--;
                if (_x_x__x_xx_xx_xx__xx.__x__x___x_xxxx_xx_xxxx_._x______xx_x_x_x__xx__ == -1) _x_x__x_xx_xx_xx__xx.__x__x___x_xxxx_xx_xxxx_._x______xx_x_x_x__xx__ = tipTitles.Count - 1;

                ShowTip(_x_x__x_xx_xx_xx__xx.__x__x___x_xxxx_xx_xxxx_._x______xx_x_x_x__xx__);
            };
            nextButton._x_x___xx_xx__x____x_xx += (sender, e) => {
                _x_x__x_xx_xx_xx__xx.__x__x___x_xxxx_xx_xxxx_._x______xx_x_x_x__xx__++;
                if (_x_x__x_xx_xx_xx__xx.__x__x___x_xxxx_xx_xxxx_._x______xx_x_x_x__xx__ == tipTitles.Count) _x_x__x_xx_xx_xx__xx.__x__x___x_xxxx_xx_xxxx_._x______xx_x_x_x__xx__ = 0;

                ShowTip(_x_x__x_xx_xx_xx__xx.__x__x___x_xxxx_xx_xxxx_._x______xx_x_x_x__xx__);
            };

            header.PackEnd(nextButton);
            header.PackEnd(previousButton);
            header.PackEnd(counterLabel);

            if (_x_x__x_xx_xx_xx__xx.__x__x___x_xxxx_xx_xxxx_._x______xx_x_x_x__xx__ >= tipTitles.Count
                || _x_x__x_xx_xx_xx__xx.__x__x___x_xxxx_xx_xxxx_._x______xx_x_x_x__xx__ < 0) {
                _x_x__x_xx_xx_xx__xx.__x__x___x_xxxx_xx_xxxx_._x______xx_x_x_x__xx__ = 0;
            }

            ShowTip(_x_x__x_xx_xx_xx__xx.__x__x___x_xxxx_xx_xxxx_._x______xx_x_x_x__xx__);
        }

        void ShowTip(int index) {
            titleLabel.Text = tipTitles[index];
            var tipText =
                                   tipBodies[index].Replace(Decode("i", "áá%z¢\u0081uÖ"), Decode("\u009A", "üÔttÇÙ÷ë\u0095v"));

            contentView.___x__xxxx_x_x__x___ = tipText;
            counterLabel.Text = (index + 1).ToString(Decode("Ø\u00AD", "")) + Decode("Y¯§", "ìt×@U") + tipTitles.Count.ToString(Decode("f\u001F", "Gº®w6\u008D\u0084åøFúYß"));

        }
        protected override void OnShown() {
            base.OnShown();
            ___xx_x_x__xx______x_ = true;
        }

        protected override void OnClosed() {
            base.OnClosed();
            ___xx_x_x__xx______x_ = false;
        }

        protected override void Dispose(bool disposing) {
            base.Dispose(disposing);
            contentView.Dispose();
            _x_x__x_xx_xx_xx__xx.__x__x___x_xxxx_xx_xxxx_._x______xx_x_x_x__xx__++;

            ___xx_x_x__xx______x_ = false;
        }
    }
}
