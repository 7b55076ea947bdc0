using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Ixlerio;
using WelreLio._xxx__xx_x_xx__xx___x_x;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;
using Xwt;

namespace WelreLio._xxx__xx_x_xx__xx___x_x
{
    public class TipsPopup : _x__xxx_xxx_x_x_x__x
    {
        static List<string> tipTitles;
        static List<string> tipBodies;
        static readonly object syncRoot = new object();
        Label titleLabel;
        _x___xx___xx__xx__x_x._xxxxxx_x_x__xx_x_x__xx_ tipView;
        Label counterLabel;
        CheckBox showTipsCheckBox;
        static bool isShown;
        public static bool __x_x__x_x_xxxxxx____x_x
        {
            get
            {
                lock (syncRoot) {
                    return isShown;
                }
            }

            private set {
                lock (syncRoot) {
                    isShown = value;
                }
            }
        }

        const int BaseHeight = 65;

        public TipsPopup(Widget owner) : base(owner)
        {

        }

        static void LoadTips()
        {
            if (tipTitles == null) {
                string text;
                using (Stream stream = Assembly.GetAssembly(typeof(TipsPopup)).GetManifestResourceStream(Decode("¯koSj~OC\u001A\u007F':;#1\u0015B'\u0013ñûÛóåÐô××í\u0092\u009Dû¨\u009B\u009E", "BSôqep~¸\u0096"))) {
                    using (StreamReader reader = new StreamReader(stream)) {
                        text = reader.ReadToEnd();
                    }
                }

                text = text.Replace(Decode("öÈ±¦þ\u009B²\u0082", "mê\u00AD¯\u009DìÈ\u0019úÃ"), WelreLio.Common.ClientInfo.IsMacOS ? Decode("rU[", "Mâ\ró\u0018`%") : Decode("", "óå+ÔýE\u0015"));
                text = text.Replace(Decode("r\u008C", ""), Decode("\u001E", "qyºn\u000Bù"));
                tipTitles = new List<string>();
                tipBodies = new List<string>();
                string[] lines = text.Split('\n');
                string body = "";
                foreach (string line in lines) {
                    if (line.StartsWith(Decode("ñù", ""))) {
                        string title = line.Substring(2);
                        tipTitles.Add(title);
                        if (body.Length > 0) {
                            tipBodies.Add(body.Trim());
                        }
                        body = "";
                    } else if (line.StartsWith(Decode("\u0011âéÞË¥", "á\u0099¶J\u0008²="))) {
                        if (WelreLio.Common.ClientInfo.IsMacOS) {
                            body += line.Substring(6).Trim() + Decode("Z", "r½FÙlßh<á\u007F");
                        }
                    } else if (line.StartsWith(Decode("ÎÉÉÊÚË°ð", "\u0010\u001CÂªs¢#^,\nÚ=iebH"))) {
                        if (WelreLio.Common.ClientInfo.IsWindows) {
                            body += line.Substring(8).Trim() + Decode("¤", "k\u0083@\u007Fi=Çëù®");
                        }
                    } else {
                        body += line + Decode("¿", "Ð\u000B7¢8¢d·ÛM@\u0096");
                    }
                }

                if (body.Length > 0) {
                    tipBodies.Add(body.Trim());
                }
            }
        }

        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        public void __x__xx________xxxxx__xx()
        {
            LoadTips();

            Width = 400;
            Height = 65;

            BackgroundColor = __x_____x_x_xxx__x_x_x_._xxx_xxx_xx_xx__xx___;

            VBox outerBox = new VBox { Margin = 1 };
            Content = outerBox;

            VBox mainBox = new VBox { Margin = 10, Spacing = 0 };
            outerBox.PackStart(mainBox);

            HBox headerBox = new HBox { Spacing = 0 };
            mainBox.PackStart(headerBox);

            titleLabel = new _x_xx__xx_x__xxx_xx_x_x { VerticalPlacement = WidgetPlacement.Start };
            titleLabel.Font = titleLabel.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);
            headerBox.PackStart(titleLabel);

            tipView = new _x___xx___xx__xx__x_x._xxxxxx_x_x__xx_x_x__xx_(_x__xx__x_xxxxx_xx______._x_xxx_xxxx_xx__x_x_x_x.Multiple, false, true, false);
            tipView.__xxx_______x_xxxxxxx_xx.___xxx_xx_xx_x___x_xxxx_._xx_xx___x___xxx_____x_x(0, 0, 5, 5);
            tipView.BackgroundColor = __x_____x_x_xxx__x_x_x_._xxx_xxx_xx_xx__xx___;
            tipView.MarginLeft = 10;
            tipView.MarginBottom = 10;
            mainBox.PackStart(tipView);

            tipView.__x_xxx_xx_xxxxxx_xx_x_ += (sender, e) => {
                Height = BaseHeight + e._xxx_x_xxx_x__x__x___x_;
            };

            showTipsCheckBox = new __x__x_x______xxxxxxx__x(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", ""), 0, false));
            showTipsCheckBox.State = ___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_.___x___x_xxxxx_x____xx_x ? CheckBoxState.On : CheckBoxState.Off;
            showTipsCheckBox.Toggled += (sender, e) => {
                ___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_.___x___x_xxxxx_x____xx_x = showTipsCheckBox.State == CheckBoxState.On;
            };
            mainBox.PackStart(showTipsCheckBox);

            counterLabel = new _x_xx__xx_x__xxx_xx_x_x { VerticalPlacement = WidgetPlacement.Start, MarginRight = 5 };

            var previousTipButton = new _xx_xxxx__xx_x____x__xx(Decode("", "7£ðþ\u009A6}"), null) { VerticalPlacement = WidgetPlacement.Start, MinWidth = 18, MinHeight = 18 };
            var nextTipButton = new _xx_xxxx__xx_x____x__xx(Decode("ðÃ×û²¦§»ò§\u008F\u0082\u0093th~;UNKV]Lh\u000F!/\u0016\u0006\u001E\u0004PËéëî\u008FØÁÑ", "{ÔP\u0004â|º"), null) { VerticalPlacement = WidgetPlacement.Start, MinWidth = 18, MinHeight = 18 };

            previousTipButton._xx__xx__xx_xx_x___xx___ += (sender, e) => {
                ___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_.____x_xx__xx____x__x__x_--;
                if (___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_.____x_xx__xx____x__x__x_ == -1) {
                    ___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_.____x_xx__xx____x__x__x_ = tipTitles.Count - 1;
                }
                ShowTip(___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_.____x_xx__xx____x__x__x_);
            };

            nextTipButton._xx__xx__xx_xx_x___xx___ += (sender, e) => {
                ___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_.____x_xx__xx____x__x__x_++;
                if (___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_.____x_xx__xx____x__x__x_ == tipTitles.Count) {
                    ___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_.____x_xx__xx____x__x__x_ = 0;
                }
                ShowTip(___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_.____x_xx__xx____x__x__x_);
            };

            headerBox.PackEnd(nextTipButton);
            headerBox.PackEnd(previousTipButton);
            headerBox.PackEnd(counterLabel);

            if (___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_.____x_xx__xx____x__x__x_ >= tipTitles.Count || ___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_.____x_xx__xx____x__x__x_ < 0) {
                ___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_.____x_xx__xx____x__x__x_ = 0;
            }
            ShowTip(___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_.____x_xx__xx____x__x__x_);
        }

        void ShowTip(int index)
        {
            titleLabel.Text = tipTitles[index];
            string body = tipBodies[index].Replace(Decode("u", "6L\u001Cà½Kív\u00820"), Decode("[", "\u009F\r¦(.e;÷"));
            tipView._x_xxxxx__xxxxx_____xxxx = body;
            counterLabel.Text = (index + 1).ToString(Decode("\u0003d", "")) + Decode("", "\u0098µc\u007FÓ´K") + tipTitles.Count.ToString(Decode("\u0006\u007F", "\u00AD©\u0006êt¦¯Å[\u000F"));
        }

        protected override void OnShown()
        {
            base.OnShown();

            __x_x__x_x_xxxxxx____x_x = true;
        }

        protected override void OnClosed()
        {
            base.OnClosed();

            __x_x__x_x_xxxxxx____x_x = false;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            tipView.Dispose();

            ___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_.____x_xx__xx____x__x__x_++;
            __x_x__x_x_xxxxxx____x_x = false;
        }
    }
}
