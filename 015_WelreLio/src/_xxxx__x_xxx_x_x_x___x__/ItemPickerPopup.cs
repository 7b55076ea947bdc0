using System;
using System.Threading.Tasks;
using SkiaSharp;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
    public class ItemPickerPopup : __xx__xx_xxx_xx__xx___xx
    {
#region Vars

        private Widget _anchor;
        private TitleBarLayoutHelper.___xx__x__x____xx_x__xxx _arrowPosition;
        public EventHandler<_x_x___xxx__xx_xx_xx____> __xx___x_x__xxxx__;
        private string _contextText;
        private WelreLio._xxxx__x_xxx_x_x_x___x__.__xxx___xxx____xxx____xx.__xxx__xxx____x____x__x_ _headerView;
        private WelreLio._xxxx__x_xxx_x_x_x___x__.__xxx___xxx____xxx____xx.__xxx__xxx____x____x__x_ _searchBox;
        private ComboBox _sourceCombo;
        private _____x_xxx____x_xx___x _optionCheckBox;
        private Ixlerio.IIxlerioWrapperView _resultsView;
        private Label _pageLabel;
        private Button _previousButton;
        private Button _nextButton;
        private int _offset;
        private const int PopupHeight = 585;
        private Ixlerio.__x__xx_x_x__x_x___xxxx_._x_x_x_x_xx_x___xx_x_x.__xx__xxxxx___x_x_x__x__ _result;

        public string ___x____x_xx_xxx_x_xxxx { get; private set; }

        private string _searchFlavor = _x_xx__xx__x_xxx___x_xx_.IsDarkTheme ? Decode(">9\0\u000B\u0012\u001D", "IÓª\u0090§U\u0007ýÇ\u00A0îªT") : Decode("elSZAH", "û´D`¤Ûgº0\rï");

        private readonly static int ArrowGap = WelreLio._____x__x__x__xxx_______.____x__xxxxxxx__xxxx_.IsMac ? 5 : 10;
        private readonly static string FooterText = string.Concat(
            Decode("´oukx<JZBMRf);7\r\u001BP\u0004\u0017ñ¬ò÷ÄÜ\u0083\u0096Þ«¥¡¼\u0083\u0093\u008B\u0081\u0089v+s}IWGF_*$6x:\n\u0004\0W¢úõó¾ÁÃ\u0093ß¨½¼»²\u0080Ë\u0086\u009Clx`d=MEQP$.* 2\u0017J\u0004\u000C_êìöôÐÌ\u0090ÒÊå¨¼¶\u008E\u009A\u008AÖ\u0090dk}{\u0001IC_L1*|y", "vCeÙá¯\r²&\u0013:´0\u001BXÁ"),
            Decode(".\u001E\u0014\u0010ô\u00ADçþÆ\u0089ÆÞÈ\u00A0¾¡»Á\u0081\u009F\u0085\u0088h,}oOK\u000FWQ-:'<\u0014G\u000C\u001C\u001Eæäõíò\u0086ÈÚÒ¯çð\u009E°Å\u0081\u0092\u0089qh0c{H\\\\Ha&*5}\u0002\u000E\u0007\u001Eéæú»¼íßßÛ\u009F§¡½ª\u0097\u008C\u0084×\u009CooquF\\]\u0017[+%>z\u0007\t\u000C\u001F\u0011íøûê\u0080ÀÜÔÊª®°öÿ¨\u0084\u0087\u0097#ddv|\u0006@]\u001B+9#\"3E\n\u0012\u000Fâáíãî\u0084ÝÛÍ¡¢î´°\u008A\u009B\u0084\u009Dt'`p\u007F\u0003_]T^+.;)\u0012\u000C\u0002Y", "ø+ç^öw\u0085t"));
#endregion
        public ItemPickerPopup(Widget anchor, string word, string context, Point location)
            : base(anchor)
        {
            _anchor = anchor;
            ___x____x_xx_xxx_x_xxxx = word;
            if (context != null && context.Length > 500)
                context = context.Substring(0, 500);
            _contextText = context;

            BuildLayout(location);
        }


        private string GetSourceName(Ixlerio.___x_x__x_________x__ source)
        {
            switch (source)
            {
                case Ixlerio.___x_x__x_________x__.A:
                    return WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Decode("\0\"35\u000F\0@3\u0013íþÂýóÃÎÀÔ°ç\u0091»®\u008D\u008D\u0091\u009Fv`svrIU", "Ê\u000F\u00AE¯(ö\u0086²¬\u009Aý"), 0, false);
                case Ixlerio.___x_x__x_________x__.B:
                    return WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Decode("÷Ó\u00A0¤\u00A0±ó¢\u0084\u009C\u008DRmcs~PD@\u0017\u000E\"90/\u0017,\u0018\n\u000Cò", "·\u0019²0Ó*N"), 0, false);
                case Ixlerio.___x_x__x_________x__.C:
                    return WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Decode("ÜöÇÁÛÜì\u008F¿¹ª¶\u0089\u009F\u009Fa}\u007Fe0uCCO-)=?)\u001D", "Ù\u00A9È\u0098¶¼ß"), 0, false);
                case Ixlerio.___x_x__x_________x__.D:
                    return WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Decode("N  ^ez^a«¤¢~¿¾Ò¦é²É¯¼©£¤³_\u0015\u0015", ":Åå<Gqª"), 0, false);
                case Ixlerio.___x_x__x_________x__.E:
                    return WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Decode("4\u001E\u001Féãô´çÇÁÂî¡§·º\u0094\u0088\u009CÛ¨vn|}III", ""), 0, false);
                default:
                    return null;
            }
        }

        private void BuildLayout(Point requestedLocation)
        {
            Width = 500;
            Height = 585;
            Padding = 0;

            if (requestedLocation == Point.Zero)
            {
                var r = _x_____xxx__x_x__xxx_xx_.__xxx__xxx_x_x___xxxx(_anchor);
                var location = r.Center;
                location.X += -(Width / 2);
                location.Y += r.Height / 2 + ArrowGap;

                var v = _anchor.ParentWindow.Screen.VisibleBounds;
                if (location.Y + Height > v.Bottom)
                {
                    location.Y = location.Y - (Height + _anchor.ScreenBounds.Height + ArrowGap * 2);
                    _arrowPosition = TitleBarLayoutHelper.___xx__x__x____xx_x__xxx.___xx__xx_x_x_____xx;
                }
                else
                    _arrowPosition = TitleBarLayoutHelper.___xx__x__x____xx_x__xxx._xxx_____x___x_x____x___;
                Location = location;
            }
            else
            {
                _x_xx__x__x__xxx____(requestedLocation.X, requestedLocation.Y, _anchor);
                _arrowPosition = TitleBarLayoutHelper.___xx__x__x____xx_x__xxx.__x_xx_x__x_xx___xxxxx__;
            }

            var root = new VBox();

            var body = new VBox
            {
                Spacing = 0,
                Margin = 5
            };

            if (_arrowPosition == TitleBarLayoutHelper.___xx__x__x____xx_x__xxx.___xx__xx_x_x_____xx)
                body.MarginBottom = 17;
            else if (_arrowPosition == TitleBarLayoutHelper.___xx__x__x____xx_x__xxx._xxx_____x___x_x____x___)
                body.MarginTop = 17;

            body.Spacing = 0;

            root.PackStart(body);

            Content = root;

            var headerBox = new VBox { HeightRequest = 100 };
            body.PackStart(headerBox);

            _headerView =
                      new WelreLio._xxxx__x_xxx_x_x_x___x__.__xxx___xxx____xxx____xx.__xxx__xxx____x____x__x_(Ixlerio.______x__xx___xxx______._xx_xx_____x_xx_xx_xxxx_.Multi, editable: false, selectable: true, markup: false);
            _headerView.___xx_____xxxxxxx_xx_xx = HeaderText;
            _headerView.__x__x_x__x____x_x__x_x_._xxx_xx__x___x_x_x____x.__xx_xxx__x_xx_xx_xx_x(0, 0, 0, 10);
            headerBox.PackStart(_headerView);

            var searchRow = new HBox
            {
                MarginTop = 5,
                MarginBottom = 10
            };
            body.PackStart(searchRow);


            _searchBox = new WelreLio._xxxx__x_xxx_x_x_x___x__.__xxx___xxx____xxx____xx.__xxx__xxx____x____x__x_(Ixlerio.______x__xx___xxx______._xx_xx_____x_xx_xx_xxxx_.Single,
                editable: true,
                markup: true,
                selectable: false) { WidthRequest = 150 };
            _searchBox.__x__xx_x_xxx_x____xxx_ = WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Decode("8êëý÷ø\u0088ëÛÕ¶\u009Aµ»»\u0086\u0098\u009C\u0088,ZuvlFDuU/<<", "àÆ³\u00A0¼.d¼·ÇÙ"), 0, false);
            _searchBox._x_xx__xx_____xx_x___x__ += OnSearchTextChanged;
            _searchBox.___x_x___xxxxx__x__xxx = true;
            searchRow.PackStart(_searchBox);

            searchRow.PackStart(new Label(WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Decode("\u00A0\u0082\u0093\u0095no!PrJ_a\\,\"-!3\u0011D\"\u0017\rò", "þ\u0017Üñù¾²"), 0, false) +
            Decode("ro", "XH¾è\u0099")));


            _sourceCombo = new _____x_x__x___x_xx__x_xx();


            _sourceCombo.Items.Add(Ixlerio.___x_x__x_________x__.A, GetSourceName(Ixlerio.___x_x__x_________x__.A));
            _sourceCombo.Items.Add(Ixlerio.___x_x__x_________x__.C, GetSourceName(Ixlerio.___x_x__x_________x__.C));
            _sourceCombo.Items.Add(Ixlerio.___x_x__x_________x__.B, GetSourceName(Ixlerio.___x_x__x_________x__.B));
            _sourceCombo.Items.Add(Ixlerio.___x_x__x_________x__.D, GetSourceName(Ixlerio.___x_x__x_________x__.D));
            _sourceCombo.SelectedItem = Ixlerio.___x_x__x_________x__.C;
            _sourceCombo.SelectionChanged += OnSourceChanged;
            searchRow.PackStart(_sourceCombo);



            _optionCheckBox = new _____x_xxx____x_xx___x(WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Decode("", ""), 0, false))
            {
                MarginTop = 4,
                MarginBottom = 4
            };
            _optionCheckBox.TooltipText = WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Decode("\u0002$57\r\u000E^1\u0011ëøÀÿÍÍÌÂÒ¶å\u009D·\u008C\u009E¼\u0090\u009Faef_OIZF", "£\u0004\u0080\u001ELó\u0016éàagQ«ðíL7"), 1, false);
            _optionCheckBox.Toggled += OnOptionToggled;
            searchRow.PackStart(_optionCheckBox);

            var resultsWidget = _x_xx__xx__x_xxx___x_xx_.Platform._x_x_xx_x__xx_x___x_x(Ixlerio.__xx__xxxx_x_____xxxxxx.Browser, true, out _resultsView);
            ___xxx__xx_____x_x_xxxxx.______x___xxx_xx________(_resultsView._xxx_xx__x___x_x_x____x);
            _resultsView._xxx_xx__x___x_x_x____x.__xx_xxx__x_xx_xx_xx_x(5, 5, 5, 5);
            _resultsView._xxx_xx__x___x_x_x____x._xxx____x_x_____x_x_x_x();
            _resultsView._xxx_xx__x___x_x_x____x.______xx__x___xx_x_x_x__ = true;
            _resultsView._xxx_xx__x___x_x_x____x.__x_x_____x_xxxxx_x_x_ = true;
            _resultsView._xxx_xx__x___x_x_x____x._x_x__x___x_x_x_xxxx__xx = true;
            _resultsView.___x__x_x_x_xxxx_xxx += OnResultClicked;
            _resultsView.__x___x__x__x____x_x_xxx += OnResultHovered;
            resultsWidget.HeightRequest = 400;
            resultsWidget.Margin = 1;
            var resultsBox = new HBox
            {
                BackgroundColor = GuiColors.__xxx_____x_xx___x____xx,
            };
            resultsBox.PackStart(resultsWidget, true);
            body.PackStart(resultsBox, true, true);

            var footer = new HBox();
            footer.MarginTop = 3;
            body.PackEnd(footer);

            _pageLabel = new ______x_x_xxx______x__x();
            footer.PackStart(_pageLabel);

            _previousButton = new _xxx___x__xx_xx_xxxxx_xx(WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Decode("¼ifbz{\rl^VK\u0015(8>\u0001\u001D\u001F\u0005PÕþöì", "\u001Bôøï{H* Õ8\u009EUÚÖ"), 0, false));
            _nextButton = new _xxx___x__xx_xx_xxxxx_xx(WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Decode("*áîèæíììưÚ¦\u0098¥Ýìè×áÑ", "¸¯Õ¸µÑ\u008Dø"), 0, false));

            _nextButton.Clicked += (sender, e) =>
            {
                _offset += 25;
                LoadResultsAsync();
            };
            _previousButton.Clicked += (sender, e) =>
            {
                _offset -= 25;
                LoadResultsAsync();
            };

            footer.PackStart(_previousButton);
            footer.PackStart(_nextButton);

            LoadResultsAsync();

            _searchBox.SetFocus();

        }


        private void OnResultHovered(object sender, Ixlerio.______x_xx____xxx_xx_x_.____xxxxxx_xx_x_____x__x e)
        {
            if (_result == null)
                return;
            var hit = _resultsView._xxx_xx__x___x_x_x____x._xxxxx_x__x___xx__x__(new SKPoint(e.___x____xxx_xxxx__x_xx_x, e.__xxx_x_x___xxx__x_xx___), true);
            ___x____x_xx_xxx_x_xxxx = _result.__________xx____x_xx___x(hit.__xxx_x_xxx_xxx_x_____xx);
            _headerView.___xx_____xxxxxxx_xx_xx = HeaderText;
        }

        private void OnResultClicked(object sender, Ixlerio.______x_xx____xxx_xx_x_.____xxxxxx_xx_x_____x__x e)
        {
            if (_result == null)
                return;
            e._xxx__xxxx_xxx_xxx__x_xx = true;
            var hit = _resultsView._xxx_xx__x___x_x_x____x._xxxxx_x__x___xx__x__(new SKPoint(e.___x____xxx_xxxx__x_xx_x, e.__xxx_x_x___xxx__x_xx___), true);
            ___x____x_xx_xxx_x_xxxx = _result.__________xx____x_xx___x(hit.__xxx_x_xxx_xxx_x_____xx);

            Close();
            __xx___x_x__xxxx__?.Invoke(this, new _x_x___xxx__xx_xx_xx____(___x____x_xx_xxx_x_xxxx));
        }

#region Strings
        private static string Decode(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);

            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }
#endregion

        #region Events
        protected override void OnClosed()
        {
            base.OnClosed();
        }
        private void OnOptionToggled(object sender, EventArgs e)
        {
            _offset = 0;
            LoadResultsAsync();
        }


        private void OnSourceChanged(object sender, EventArgs e)
        {
            _offset = 0;
            LoadResultsAsync();
        }

        DateTime _lastTyped = DateTime.UtcNow;
        private void OnSearchTextChanged(object sender, Ixlerio.______x__xx___xxx______._xx__________x__x__xxxx e)
        {
            _lastTyped = DateTime.UtcNow;
            var typedAt = _lastTyped;
            _xx_x_x______x____xx__.TimeoutInvoke(500, () =>
            {
                if (_lastTyped == typedAt)
                {
                    _offset = 0;
                    LoadResultsAsync();
                }
                return false;
            });
        }

        #endregion

        #region Loading

        private async Task LoadResultsAsync()
        {
            _result = await Ixlerio.__x__xx_x_x__x_x___xxxx_._x_x_x_x_xx_x___xx_x_x._x______x__xx___x__xxxxx((Ixlerio.___x_x__x_________x__)_sourceCombo.SelectedItem, _searchBox.___xx_____xxxxxxx_xx_xx, _optionCheckBox.State == CheckBoxState.On, _contextText, _searchFlavor, _offset);

            _resultsView._xxx_xx__x___x_x_x____x._x___x____x_xx__xx_xxx_x._xxx_xxxxx__xx_x_x_x___(_resultsView._xxx_xx__x___x_x_x____x._x___x____x_xx__xx_xxx_x._xxxxx__x_x_xx_xx_, _result._xxx___xxx_x_x__xxx_x_x_);
            _pageLabel.Text = WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Decode("", "ã=9û¬"), new[] { (1 + _offset).ToString(), (_result._x_xxxx___xx_xxx__xxx_ + _offset).ToString(), _result._xx_x_xxx_xx__xx_xx_xx__.ToString() });
            _previousButton.Sensitive = _offset > 0;
            _nextButton.Sensitive = _result._xx_x_xxx_xx__xx_xx_xx__ > _offset + _result._x_xxxx___xx_xxx__xxx_;
        }

        private string HeaderText
        {
            get
            {
                if (___x____x_xx_xxx_x_xxxx == null)
                    return null;

                var quoted = Decode("¬", "óï\u008DEÀ") + ___x____x_xx_xxx_x_xxxx + Decode("óñå", "\u00AD\u008B©ó¬«P");
                var footer = string.IsNullOrEmpty(_contextText) ? FooterText + quoted : _contextText + quoted + Decode("4O", "ëG¸RË\u0018\u0088[") + FooterText + quoted;
                return ___x____x_xx_xxx_x_xxxx + Decode("¨ê×É¹ÑÈÝèô - D=7HB3MK\u000F\u0012\"31/\u00176ê¦Õ1Ú«Ó¶Ô¨Æ", "ÊÏùë\u009A\u0099øò&=") + ___x____x_xx_xxx_x_xxxx + Decode("³³@^Ik", "óï\u008DEÀÙ\u0099j[Éª") + _searchFlavor + Decode("\u009Dï÷Þ", "LÔ]ADúz") + footer;
            }
        }
        #endregion

        #region Draw

        protected override void _x_x____x_xx_______x(Context context, Rectangle dirtyRect, Rectangle bounds)
        {
            bounds.X += 0.5;
            bounds.Y += 0.5;
            bounds.Width -= 1;
            bounds.Height -= 1;
            bounds.Height += ___x_x_x__x___x__x__x__x;
            bounds.Width += _xxx__x____x__xx_x_;

            if (_arrowPosition == TitleBarLayoutHelper.___xx__x__x____xx_x__xxx._xxx_____x___x_x____x___)
                bounds.Y += 12;

            bounds.Height -= 12;

            __xx__xx_xxx_xx__xx___xx.___x_x_xxxxx_xxxxxx__x__(context, bounds, WelreLio._____x__x__x__xxx_______.____x__xxxxxxx__xxxx_.IsMac ? 5f : 0f, GuiColors._____xx_____x_xxx_______, _arrowPosition);
        }
        #endregion
    }
}
