namespace WelreLio._xxxxxxxxxx____xx_xxxxxx
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using Ixlerio._xxxxxx_xxxx____x_xx_x;
    using Xwt;
    using WelreLio;
    using WelreLio._xxxxxxxxxx____xx_xxxxxx._xx_xxxx_x_xxxx__xx____;
    using WelreLio.Data.XDocument.NodeQueries;
    using Xwt.Drawing;
    using Ixlerio;
    using Ixlerio.Data;

    public class WhatsNewPopup : ____x__x______xx_xxxx_x
    {
        private static readonly object _visibleLock = new object();
        private static bool _isVisible;
        private const int BaseHeight = 65;
        
        private static List<string> _tipTitles;
        private static List<string> _tipBodies;
        
        private Label _titleLabel;
        
        private __x__xxx__xxx_x_x_x____ _tipView;
        private Label _counterLabel;
        private CheckBox _showAtStartupCheckBox;
        
        public static bool __xxx_____xx____xxx_xx_x {
            private set {
                lock (_visibleLock)
                {
                    _isVisible = value;
                }
            }

            get {
                lock (_visibleLock)
                {
                    return _isVisible;
                }
            }
        }

        public WhatsNewPopup(Widget parent) : base(parent)
        {
        }

        private static void LoadTips()
        {
            if (_tipTitles == null)
            {
                string text;
                using (var stream = Assembly.GetAssembly(typeof(WhatsNewPopup)).GetManifestResourceStream(Decode("JMIqH !!x\u0019\u0001\u0018\u0019\rï÷\u00A0ÁõÓÙåÝÇ²\u0092±µÏ¼£Ù\u008A~y", "Y÷;\u0091ÙùÉ")))
                {
                    using (var reader = new System.IO.StreamReader(stream))
                    {
                        text = reader.ReadToEnd();
                    }
                }

                text = text.Replace(Decode("ÐîÓÄ\u0080õÐ\u00A0", "¥\u0083g\u0003»ÄTXô]n"), global::WelreLio.AppInfo.Features.UseSolidControlBackgrounds ? Decode("·\u0096g", "Iz\u008F¡çÈÖ®\u0005Ï") : Decode("\u00033<9", "F÷\u0094m.¥\u0088|¼"));
                text = text.Replace(Decode("fx", ""), Decode("$", "«ý®Õ±0»"));
            
                _tipTitles = new List<string>();
                _tipBodies = new List<string>();
            
                var lines = text.Split('\n');
                var body = "";
                foreach (var line in lines)
                {
                    if (line.StartsWith(Decode("AI", "\tz°.\\\u009Dø>¹ a}³")))
                    {
                        var title = line.Substring(2);
                        _tipTitles.Add(title);
                        if (body.Length > 0)
                        {
                            _tipBodies.Add(body.Trim());
                        }

                        body = "";
                    }
                    else if (line.StartsWith(Decode("Ð¥¨\u009D\u008AÚ", "Â(\u009F3*Ø*mÃ\u0004")))
                    {
                        if (global::WelreLio.AppInfo.Features.UseSolidControlBackgrounds)
                        {
                            body += line.Substring(6).Trim() + Decode("M", "");
                        }
                    }
                    else if (line.StartsWith(Decode("ÕàþóñÒß\u0089", ".\u0084èæñ_{D")))
                    {
                        if (global::WelreLio.AppInfo.Features.AccessibilityEnabled)
                        {
                            body += line.Substring(8).Trim() + Decode("ä", "");
                        }
                    }
                    else
                    {
                        body += line + Decode("\\", "");
                    }
                }

                if (body.Length > 0)
                {
                    _tipBodies.Add(body.Trim());
                }
            }
        }

        public void _x____x_xxxxx__x_x____x()
        {
            LoadTips();
            Width = 400;
            Height = BaseHeight;
            BackgroundColor = global::WelreLio.ThemeColors.Background;
            var outerBox = new VBox
            {
                Margin = 1
            };
            Content = outerBox;
            var contentBox = new VBox
            {
                Margin = 10,
                Spacing = 0
            };

            outerBox.PackStart(contentBox);

            var headerBox = new HBox
            {
                Spacing = 0
            };
            contentBox.PackStart(headerBox);
        
            _titleLabel = new ____x_x_xx_x_x_xxx__x__x
            {
                VerticalPlacement = WidgetPlacement.Start
            };
            _titleLabel.Font = _titleLabel.Font.WithWeight(FontWeight.Bold);
            headerBox.PackStart(_titleLabel);
        
            _tipView = new __x__xxx__xxx_x_x_x____(Ixlerio.____x_x_xxxxxx___x_x.__x___x_x___x_______x__x.Markdown, false, true, false);
            _tipView._x____xx_x_xxxx_xx__x_.__x_x______x__xxxx_x_xx._x_x____x__xxx_xxxx__xxx(0, 0, 5, 5);
            _tipView.BackgroundColor = global::WelreLio.ThemeColors.Background;
            _tipView.MarginLeft = 10;
            _tipView.MarginBottom = 10;
            contentBox.PackStart(_tipView);
            _tipView._x__x_xxxx_x_xx___xxxxxx += (sender, e) =>
            {
                Height = BaseHeight + e.__xx___x__xx_____x___x;
            };

            _showAtStartupCheckBox = new ___x__x_xxxx_____x__(WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Decode("", ""), 0));
            _showAtStartupCheckBox.State = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x_xxx___x_xxxx__xx__xx ? CheckBoxState.On : CheckBoxState.Off;
            _showAtStartupCheckBox.Toggled += (sender, e) =>
            {
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x_xxx___x_xxxx__xx__xx = _showAtStartupCheckBox.State == CheckBoxState.On;
            };
            contentBox.PackStart(_showAtStartupCheckBox);
        
            _counterLabel = new ____x_x_xx_x_x_xxx__x__x
            {
                VerticalPlacement = WidgetPlacement.Start,
                MarginRight = 5,
            };
        
            var previousButton = new _x_xx______x_x_xxx___x_x(Decode(" \u0013çËâö÷Ë\u0082÷ß²£»¹\u00ADÊ¢\u009F\u0098fm|8_Q_FV.4`\u0005.\u0006\u001C_\u0008\u0011á", "yð\u0091xÂ¾æ"))
            {
                VerticalPlacement = WidgetPlacement.Start,
                MinWidth = BaseHeight - 47,
                MinHeight = BaseHeight - 47
            };
        
            var nextButton = new _x_xx______x_x_xxx___x_x(Decode("", ""))
            {
                VerticalPlacement = WidgetPlacement.Start,
                MinWidth = BaseHeight - 47,
                MinHeight = BaseHeight - 47
            };

            previousButton._x_x___xxxxxxx__________ += (sender, e) =>
            {
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xx__xx_x__xx_xx__x_xx_ --;
                if (__x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xx__xx_x__xx_xx__x_xx_ == -1)
                {
                    __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xx__xx_x__xx_xx__x_xx_ = _tipTitles.Count - 1;
                }

                ShowTip(__x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xx__xx_x__xx_xx__x_xx_);
            };
        
            nextButton._x_x___xxxxxxx__________ += (sender, e) =>
            {
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xx__xx_x__xx_xx__x_xx_ ++;
                if (__x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xx__xx_x__xx_xx__x_xx_ == _tipTitles.Count)
                {
                    __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xx__xx_x__xx_xx__x_xx_ = 0;
                }

                ShowTip(__x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xx__xx_x__xx_xx__x_xx_);
            };
            headerBox.PackEnd(nextButton);
            headerBox.PackEnd(previousButton);
            headerBox.PackEnd(_counterLabel);

            if (__x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xx__xx_x__xx_xx__x_xx_ >= _tipTitles.Count || __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xx__xx_x__xx_xx__x_xx_ < 0)
            {
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xx__xx_x__xx_xx__x_xx_ = 0;
            }
            ShowTip(__x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xx__xx_x__xx_xx__x_xx_);
        }

        void ShowTip(int index)
        {
            _titleLabel.Text = _tipTitles[index];

            var body = _tipBodies[index].Replace(Decode("±", "¥Ôaß\""), Decode("5", "y' Ti"));
            _tipView._x__xx_xx_xxxx_xx_x__x = body;
            _counterLabel.Text = (index+1).ToString(Decode("{\u000C", "")) + Decode("rv@", "\u0094\u000BIi/\u0001ï") + _tipTitles.Count.ToString(Decode("\u0084á", "\n¼Ä?\u0099\u000B>õ\u0004"));
        }

        protected override void OnShown()
        {
            base.OnShown();
            __xxx_____xx____xxx_xx_x = true;
        }

        protected override void OnClosed()
        {
            base.OnClosed();
            __xxx_____xx____xxx_xx_x = false;
        }
        
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            _tipView.Dispose();
            __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xx__xx_x__xx_xx__x_xx_ ++;
            __xxx_____xx____xxx_xx_x = false;
        }

        static string Decode(string text, string key)
        {
            var seed = (char) (key[0]+ key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
                chars[i] = (char) (chars[i] ^ (seed + i*7)%255);

            return new string(chars);
        }
    }
}
