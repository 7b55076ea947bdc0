namespace WelreLio._xxx__xx_x_xx__xx___x_x {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using WelreLio._x_____x_xxxxxx__xx___x;
    using WelreLio._xxx______xxxxx_xx__xxx_;
    using WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_xx_xxx__x_x_xxx__x;
    using WelreLio.__xxx__x______xx_xx_xx_x;
    using WelreLio.__xxx__x______xx_xx_xx_x.__xx_x_x_x____;
    using Xwt;
    using Xwt.Drawing;
    using Link = WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x___x___xx_xxxxx__x__x_;

    public class __xx___x____xx___xx_xx__ : _x__xxx_xxx_x_x_x__x
    {
        #region Constants

        private enum DirectionMode
        {
            None,
            Forward,
            Backward,
        }

        private static readonly _xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.ILogger Log = _xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___._xx_x_xxx_xxxx__x_xx_.___xx_xx_xx_x_x_xx_xxx__(Unscramble("\u0086±\u0085¥\u009C\u0094\u0095j%V|SLZZLm\u00068646\u001F\u001B\u000BçûäþûÖèÚÛ\u00AD§¨", ""));
        private static readonly double ButtonMarginLeft = WelreLio.Common.ClientInfo.IsMacOS ? 0 : 10;
        private static readonly double ButtonWidth = WelreLio.Common.ClientInfo.IsMacOS ? 150 : 135;

        private const double WindowWidth = 373d;
        private const double WindowHeight = 115d;

        #endregion

        #region Fields

        private WelreLio._x_____x_xxxxxx__xx___x._xx__x_xx__xx_x_____xx _dataService;
        private _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._______x____xxxx___x___ _link;

        private bool _isTypeMode;
        private __xx___x____xx___xx_xx__ _parentWindow;

        private Action _onClosed;

        private _x_xx___x_x__xxx_xxx_x__ _colorPicker;
        private WelreLio.__xxx__x______xx_xx_xx_x.____x_x____xxxxxx_xx___ _defaultColor;
        private _x___xxxxx_xxxxxxxxxxx_ _colorSwatch;
        private TextEntry _labelEntry;
        private _xx_xxxx__xx_x____x__xx _menuButton;
        private Button _thicknessButton;
        private Button _typeButton;
        private CheckBox _directionCheckBox;
        private Menu _menu;
        private DirectionMode _direction;

        private _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._______x____xxxx___x___ _linkType;
        private __xx___x____xx___xx_xx__ _typeWindow;
        private WelreLio._xxx______xxxxx_xx__xxx_._xxx_x_xx____x_x_xx_<_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._______x____xxxx___x___, Guid> _linkTypes;
        private __xxxxx__x_xx_x__xx___ _typePicker;
        private bool _menuOpen;
        private bool _isClosed;

        private List<__xxx__x______xx_x_> _thicknessItems;
        private _x__x_xx__x__x__xxxx_x__ _thicknessPicker;

        private _xx_xxxx__xx_x____x__xx _directionButton = CreateImageButton(Unscramble("®jlRe\u007FLB\u001D~$;$\"2\u0014E;\u0014áàëæ²áßÅÌÐ¨¾ú·\u008B\u0087\u009B²\u008Fslx5RGW", "\u0002*O\u007Fiq{s«"), Unscramble("¼ifbz{\rfXVT\u0016?;+\u0007\u001B\u0004\u001E\u001Bö¢ÐòÀÆÈÓù\u00AD¹·º\u0094\u008E\u0081\u009B", ""));
        private _xx_xxxx__xx_x____x__xx _infoButton = CreateImageButton(Unscramble("", "üÒæ ¬Ü`ÚÙ"), Unscramble("\u0004./93\u0004D%\u0010\u0010óêüïòÛßÇÛ·¸º¿\u0092Æ§\u009F\u008Eqcac", ""));
        private double _spacing = WelreLio.Common.ClientInfo.IsMacOS ? 6 : 3;
        private string _noTypeText = ___xx_xxx_________xx_x__.Localization.GetText(Unscramble("{/,84\u0005G$\u001F\u0011ðëûîñÚÀÆØ¶¿»¼\u0093Éº\u008C\u008Ca", "ð\u008B ¢Ì\u0003\\"));

        private string _lastName = "";
        private _xx_xxxx__xx_x____x__xx _editTypeButton = CreateImageButton(Unscramble("ñÄÖø³©¦¸ó\u00A0\u008E\u0081\u0092ug\u007F8TIJU\\3i\u000C (\u0017\u0005\u001F\u000BQÃéýï\u008CÙÞÐ", "+\u0006÷|»ö0"), Unscramble("§\u0083\u0090\u0094o` YuMAaJP6(&/\u000B\u000C\u0003Y;áåçÎØØÊ", ""));
        private string _defaultThicknessText = ___xx_xxx_________xx_x__.Localization.GetText(Unscramble("\u0096°\u0081\u008B\u0081\u0092ÒHb|rpUAEY1>8=,H)\u0011\u001Dãüüã", ""));

        private List<Widget> _containers = new List<Widget>();

        #endregion

        #region Constructors

        public __xx___x____xx___xx_xx__(Widget owner, WelreLio._x_____x_xxxxxx__xx___x._xx__x_xx__xx_x_____xx dataService, Action onClosed, _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._______x____xxxx___x___ link = null, bool isTypeMode = false, __xx___x____xx___xx_xx__ parentWindow = null) : base(owner)
        {
            _dataService = dataService;
            _onClosed = onClosed;

            if (link == null)
            {
                _link = dataService.
                        _xx_x_x_x_x__x_xxx___x__.__x____x_xx__xxx__x_x_x_;
            }
            else
            {
                _link = link;
            }

            _isTypeMode = isTypeMode;
            _parentWindow = parentWindow;

            var settings = dataService._x____x_xx____xx_____x.__x__x_x_x_xxx_xxx___xxx;
            _defaultColor = settings._x_x__xx___xxxxx_xx__.__x_x_xxxxx___x_x__x___x;

            BuildLayout();
            WireEvents();

            _xx____x__xxxxxxx__xx_x();

            WelreLio._xxx_x__xx_x_x_xx_xxxxx_.__x_x_xx__xx____xx_x___x.__xxx_x_x_xx_______xxx_x += OnDataChanged;
            Disposed += OnDisposed;
        }

        #endregion

        #region Properties

        protected override bool _xx_x___xxx__xxx_xxx => true;

        #endregion

        #region Methods

        #region Private Methods

        private static _xx_xxxx__xx_x____x__xx CreateImageButton(string imageName, string tooltipKey)
        {
            return new _xx_xxxx__xx_x____x__xx(imageName)
            {
                TooltipText = ___xx_xxx_________xx_x__.Localization.GetText(tooltipKey),
                WidthRequest = 24,
                HeightRequest = 24,
            };
        }

        private static string Unscramble(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        private void DrawColorSwatch(Xwt.Drawing.Context context, Xwt.Rectangle dirtyRect, Xwt.Rectangle bounds)
        {
            var rect = bounds.Inflate(-0.5, -0.5);
            context.Rectangle(rect);
            context.SetColor(CurrentColor);
            context.FillPreserve();
            context.SetColor(__x_____x_x_xxx__x_x_x_._x_xxxxx___xxx_____xx_xx);
            context.Stroke();
        }

        private void BuildLayout()
        {
            // Full View

            var root = new VBox();
            _containers.Add(root);

            var margin = 10;
            root.Spacing = 5;

            var topRow = new HBox()
            {
                MarginTop = margin,
                MarginLeft = margin,
                MarginBottom = 5,
                Spacing = _spacing,
            };
            root.PackStart(topRow);

            _containers.Add(topRow);

            var nameColumn = new VBox
            {
                Spacing = margin,
            };
            topRow.PackStart(nameColumn, true);

            _containers.Add(nameColumn);

            _labelEntry = new _x__x_xx_x_xx_xxxx______();
            _labelEntry.Changed += (sender, e) =>
            {
                if (_labelEntry.Text.Contains(Unscramble("]", "®GÉ\u0097\u009BC³\u000CR")))
                {
                    _labelEntry.Text = ____xxxxx_xxx__xx___x_x_._x___xx_xx___xxxxxxx_x(
                        _labelEntry.Text);
                }
            };
            _labelEntry.PlaceholderText =
                        ___xx_xxx_________xx_x__.Localization.GetText(Unscramble("_KH\\XYk\u0018;5\u0014\u000F\u0007\u0002-öäâüÒÓÇÐÏí\u0086°ºº\u008A", "\u0018\u0088ªÏç"));
            nameColumn.PackStart(_labelEntry);

            _containers.Add(_labelEntry);

            _colorSwatch = new _x___xxxxx_xxxxxxxxxxx_(DrawColorSwatch);
            _colorSwatch.WidthRequest = 20;
            _colorSwatch.MarginRight = margin;

            topRow.PackStart(_colorSwatch);

            var styleRow = new HBox { MarginLeft = margin, Spacing = _spacing };
            if (WelreLio.Common.ClientInfo.IsWindows) styleRow.MarginTop = 5;
            root.PackStart(styleRow);

            _containers.Add(styleRow);

            _thicknessButton = new __x_xx___xx_x___x__x_xx_(_defaultThicknessText) { MarginLeft = ButtonMarginLeft, WidthRequest = ButtonWidth };
            styleRow.PackStart(_thicknessButton);

            _directionButton.VerticalPlacement = WidgetPlacement.Center;
            styleRow.PackStart(_directionButton);

            _directionCheckBox = new __x__x_x______xxxxxxx__x()
            {
                Label =
                        ___xx_xxx_________xx_x__.Localization.GetText(Unscramble("9íêþöÇ\u0089âÜÒ¨\u009A£·¯\u0083\u009F\u0080\u0092fy?WqCzUB", "õÁÉûÚ?:j")),
                VerticalPlacement = WidgetPlacement.Center
            };
            styleRow.PackStart(_directionCheckBox);

            var typeRow = new HBox { MarginLeft = margin, Spacing = 0 };
            if (WelreLio.Common.ClientInfo.IsWindows) typeRow.MarginTop = 10;
            root.PackStart(typeRow);

            _containers.Add(typeRow);

            _menuButton = CreateImageButton(Unscramble("", " ø1Ê»\u0013ì\u0017"), Unscramble("", "gè(Þ\u0004w}ú"));
            _menuButton.__xxx__xxxxx_x___xxxx___ = true;
            if (WelreLio.Common.ClientInfo.IsMacOS)
            {
                _menuButton.MarginTop = 4;
                _menuButton.MarginBottom = 7;
                _infoButton.MarginTop = 4;
                _infoButton.MarginBottom = 7;
            }

            typeRow.PackStart(_menuButton);
            typeRow.PackStart(_infoButton);

            _typeButton = new __x_xx___xx_x___x__x_xx_(_noTypeText) { MarginLeft = ButtonMarginLeft, WidthRequest = ButtonWidth };
            typeRow.PackStart(_typeButton);
            typeRow.PackStart(_editTypeButton);

            _editTypeButton.Sensitive = false;
            if (!___xx__xx__xx___xxx_x_x._xxxx_x______x__x__x_x_x)
            {
                _typeButton.Visible = false;
                _editTypeButton.Visible = false;
                typeRow.PackStart(new _x_xx__xx_x__xxx_xx_x_x(___xx_xxx_________xx_x__.Localization.GetText(Unscramble("kF^'\u000C4>*\u000C\u0003\u001DTÍááýÉÝÛ×Ê\u0089©\u009E§³", "´\u0088Ø\u0017&¯Ä\\")))
                { MarginBottom = 6, MarginRight = 5 });

                var upgradeLink = new _xx_______xxx_xxxxxxx_x(___xx__xx__xx___xxx_x_x.__x__________xxxxx_x_xxx.__x_x_x_x_x_xxx_xxx__x__(Unscramble("üÇÓÿ¶ª»·Î£\u008B\u0086\u0097pdb7iJORY0d\u0001*0H\u001D\u001A\u001C", "í>P,\rÏj\u0086Så")), ButtonStyle.Flat) { MarginBottom = 4 };
                upgradeLink._xx__xx__xx_xx_x___xx___ += (sender, e) =>
                {
                    ___xx__xx__xx___xxx_x_x.__xxxx___xx___x__x___x_x(null, false);
                };
                typeRow.PackStart(upgradeLink);
            }

            if (_isTypeMode)
            {
                _typeButton.Visible = false;
                _editTypeButton.Visible = false;
            }

            Content = root;
            Width = WindowWidth;
            Height = WindowHeight;

            InitThickness();
        }

        private void WireEvents()
        {
            Shown += OnShown;

            _colorSwatch.ButtonReleased += (sender, e) =>
            {
                ShowColorPicker();
            };

            _directionCheckBox.Clicked += (sender, e) =>
            {
                if (_direction == DirectionMode.
                        None) CycleDirection();

                SaveDirection();
            };
            _directionButton._xx__xx__xx_xx_x___xx___ += (sender, e) =>
            {
                CycleDirection();
            };
            _menuButton._xx__xx__xx_xx_x___xx___ += (sender, e) =>
            {
                var menu = _isTypeMode
                        ? _xxx__x_xx__x_x_x__xx_x_.__xxx_xx_____x__x__x_xx(_menuButton)
                        : _xxx__x_xx__x_x_x__xx_x_.__xxx__x_xx___x_xx_____x(_menuButton);

                if (WelreLio.Common.ClientInfo.IsWindows)
                {
                    _menuButton._xxx__xx__x_x_xx____x__x = true;
                    _menuOpen = true;
                    menu.Closed += (closedSender, closedArgs) =>
                    {
                        _menuButton._xxx__xx__x_x_xx____x__x = false;
                        _menuOpen = false;
                    };
                }
                _menu = menu;
            };
            _infoButton._xx__xx__xx_xx_x___xx___ += (sender, e) =>
            {
                _xxx__x_xx__x_x_x__xx_x_.__x________xxx_x____x__x<WelreLio._xxx__xx_x_xx__xx___x_x._____xx_x___xx__xxxx___x._xxx___x_x_xx___x___xx_>().
                        __x_xxx_x__x_xxx_x____(new ____x____xx____x_x_xxx_x(______xx__xxx___xx____x_.__x_xx____xx__xx____xx_));
            };
            _typeButton.Clicked += (sender, e) =>
            {
                if (_typePicker != null && _typePicker.__x___xx__x_xxxx) return;

                _typePicker = new __xxxxx__x_xx_x__xx___(
                        Content,
                        MenuPopup._xxxx_____x_x__xxxx(_typeButton),
                        _typeButton.ParentWindow,
                        _dataService,
                        ((WelreLio._xxx______xxxxx_xx__xxx_.__xx_xx__xxx_xx_xxxx__<_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._______x____xxxx___x___>)_linkTypes)._x_x_x__xx_x__x_x__xxxx_,
                        _linkType,
                        CurrentColor, _typeButton.Label, true);
                _typePicker._xx_xxx__x_____xxxxxx_xx +=
                    (pickerSender, result)
                        => OnTypeChosen(_typePicker, result._xx_x_xxx___x___xx);
            };

            _editTypeButton._xx__xx__xx_xx_x___xx___ += (sender, e) =>
            {
                _typeWindow = new __xx___x____xx___xx_xx__(Content, _dataService, null, _linkType, true, this);

                var location = ___xx__xx__xx___xxx_x_x._x___xxxxx___xx_x_xx_xxx.__x_____x_____x_xxxx__(_editTypeButton);
                _typeWindow.Location = location;
                _typeWindow._xx_xx_x_x_x_xx__x__xx(Screen);
                _typeWindow.Show();
            };

            _labelEntry.KeyPressed += (sender, e) =>
            {
                if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
                {
                    __x__x_x_xx__x_x__x_x(false);
                }
            };

            ____xxxxx_xxx__xx___x_x_.___x_xx_____x_x_xxx__(
                    _labelEntry, 1024);
        }

        public void _xx____x__xxxxxxx__xx_x()
        {
            if (_lastName == _labelEntry.Text)
            {
                _labelEntry.Text = _link.Name;
                _lastName = _link.Name ?? "";
            }

            _direction = DirectionMode.
                    None;

            if (_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._______x____xxxx___x___.__xx_____x___xxxxxxxx_(_link.Direction))
            {
                _directionCheckBox.State = CheckBoxState.On;
            }
            if (_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._______x____xxxx___x___.___x_x_xxxxx__x__x__x_x_(_link.Direction))
            {
                if (_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._______x____xxxx___x___.___xx__xxxx____xx_x__xxx(_link.Direction))
                {
                    _direction = DirectionMode.
                        Backward;
                    _directionButton._x_xx_xx_x_x_xxxxx_x_x_ =
                        ____xxxxx_xxx__xx___x_x_._xxx__x_x__x___x__xxxx_x(Unscramble("`S'\u000B\"67\u000BB7\u001Fòãûùí\u008AâßØ§¢½û\u009E\u0096\u009E\u0085\u0097nt yuMA}]Y2c$5\u0005", "\u000B\u000B0í\u0093h~É\u0006f×Ô]Ï"), true);
                }
                else
                {
                    _direction = DirectionMode.
                        Forward;
                    _directionButton._x_xx_xx_x_x_xxxxx_x_x_ =
                        ____xxxxx_xxx__xx___x_x_._xxx__x_x__x___x__xxxx_x(Unscramble("Z}yaXPQQh\t1(\t\u001D\u001F\u0007PÌáòýÄÛ\u0081ôÈ°¿½·\u0093É\u0082\u009C\u0092oY{~HS\0ER$", "\\\u0081[Ô\"êA~À~\u0006¡"), true);
                }
            }

            if (!_isTypeMode)
            {
                LoadLinkType();
            }

            _colorSwatch.BackgroundColor = CurrentColor;

            var canEdit = _isTypeMode || _dataService.__x_x_xx______xxx___x_x_(
                            _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xxxx___x___x_x___xx___x.Read, ((Link)_link).Id);

            _labelEntry.Sensitive = canEdit;

            _colorSwatch.Sensitive = canEdit;

            _thicknessButton.Sensitive = canEdit;

            _typeButton.Sensitive = canEdit;
            _directionCheckBox.Sensitive = canEdit;
            _directionButton.Sensitive = canEdit;
        }

        #region XWT Window

        public override void __x__x_x_xx__x_x__x_x(bool _xx_____xx_x_xx__x___x__)
        {
            Shutdown(_xx_____xx_x_xx__x___x__);

            base.__x__x_x_xx__x_x__x_x(_xx_____xx_x_xx__x___x__);
        }

        private void OnDisposed(object sender, EventArgs e)
        {
            Shutdown(false);
            _menu?.Dispose();
        }

        private void Shutdown(bool discard)
        {
            if (_isClosed) return;

            _isClosed = true;

            if (!discard)
            {
                SaveName();
            }

            WelreLio._xxx_x__xx_x_x_xx_xxxxx_.__x_x_xx__xx____xx_x___x.__xxx_x_x_xx_______xxx_x -= OnDataChanged;

            if (_isTypeMode && _parentWindow != null)
            {
                _parentWindow.Dispose();
            }

            if (__x_xx__xx__xxxx_x_x__xx._x__x_x_x____xx_xxxx__x_ != null)
            {
                __x_xx__xx__xxxx_x_x__xx._x__x_x_x____xx_xxxx__x_._xxxx___x_x_xxx__xx_x___(null);
            }

            _onClosed?.Invoke();
        }

        private void OnDataChanged(
            object sender,
            WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_xx__x_x_xx_xx_x_xxxxx e)
        {
            var change = e._x__x_xx_____x__x_xxxx_.___x______x__x___x__xxx_.
                        FirstOrDefault(item =>
                                item._x_xxx_x_x__xx_xx_x___x == ((Link)_link).Id);
            if (!change.Equals(default(WelreLio._xxx_x__xx_x_x_xx_xxxxx_._xx_xx_xx__xx_x_x______)))
            {
                if (change.__xxx_x_xxx__xx_x___x__x)
                {
                    Dispose();
                    _typeWindow?.Dispose();
                }
                else
                {
                    var updated = _dataService._x__xxxxxx___xx__xxxx_(
                                ((Link)_link).Id);

                    _link = updated.Link;
                    _xx____x__xxxxxxx__xx_x();
                }

                if (_isTypeMode) _parentWindow._xx____x__xxxxxxx__xx_x();
            }
        }

        private void SaveName()
        {
            var name = _labelEntry.Text.Trim();
            if ((_link.Name ?? "") != name)
            {
                Log._xxx__x__x____xxx__x__(
                        _xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(
                            Unscramble("³\u0082\u009AÕ\u0090mey9NFCP\u001C7%kx$V\u0010", "\u008CÞÚ\u009A"), name), 407);
                _link.Name = name;
                _dataService._x_x__x____xx_xxxx_____(
                        name, ((Link)_link).Id);
            }
        }

        private void OnShown(object sender, EventArgs e)
        {
            foreach (var container in _containers)
            {
                ___xx__xx__xx___xxx_x_x._x___xxxxx___xx_x_xx_xxx._xx_xx_xxx_x__x_x_x__x(container, true);
            }

            ___xx__xx__xx___xxx_x_x._x___xxxxx___xx_x_xx_xxx.____xx_x__xx__x_xx_xx(new Widget[]
                    { _labelEntry, _colorSwatch, _thicknessButton, _directionButton, _directionCheckBox, _menuButton, _infoButton, _typeButton, _editTypeButton });
        }

        protected override void _xxx_x_xx_x___x_x_xx___()
        {
            if (_labelEntry.Sensitive)
            {
                _labelEntry.SetFocus();
                // For some reason, selection is sometimes not quite there after focus, 
                //   so trying again after a timer
                if (WelreLio.Common.ClientInfo.IsMacOS)
                {
                    ____xxxxx_xxx__xx___x_x_._x_x__xxxx_x_xx_xxx___x_(0, () =>
                    {
                        _labelEntry.SelectionLength = 0;
                        _labelEntry.SelectionStart = _labelEntry.Text.Length;

                        return false;
                    });
                }
            }
        }

        #endregion

        private void ShowColorPicker()
        {
            var linkColor = _link.__x_______x___x__x_x____;

            _defaultColor = _linkType?._xxxx_x_x__xxxxxx_x_x_x_ ?? _defaultColor;
            _colorPicker = new _x_xx___x_x__xxx_xxx_x__(_colorSwatch, linkColor, _defaultColor, true, 0, 0);
            _colorPicker.__x___x___xxx_xxxx__x__ += OnColorChosen;
            _colorPicker.Show();
        }

        private void OnColorChosen()
        {
            Log._xxx__x__x____xxx__x__(
                    _xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(
                        Unscramble("", "E0¹\u0097½\u009C\u00A0P8¥Û3ç"), _colorPicker._xxx___xx__xx__x_xx__), 463);
            _link.__x_______x___x__x_x____ = _colorPicker._xxx___xx__xx__x_xx__;
            _colorSwatch.BackgroundColor = CurrentColor;
            _dataService.
                        __x_xxx_x__xxx_xx_xx_x_x(((Link)_link).Id, _link.__x_______x___x__x_x____);
        }

        #region Open View

        public override bool _x_____x____xxxxxxxx__
        {
            get
            {
                return !(_colorPicker != null && !_colorPicker._x_____x____xxxxxxxx__)
                       && !(_typeWindow != null && _typeWindow.Visible)
                       && !_menuOpen;
            }
        }

        #endregion

        #region Change Color

        private Xwt.Drawing.Color CurrentColor
        {
            get
            {
                var linkColor = _link.__x_______x___x__x_x____;

                if (linkColor != null)
                    return ____xxxxx_xxx__xx___x_x_._x_xx__x_xx_________x_x_(linkColor.Value);

                var typeColor = _linkType?._xxxx_x_x__xxxxxx_x_x_x_;

                if (typeColor != null)
                    return ____xxxxx_xxx__xx___x_x_._x_xx__x_xx_________x_x_(typeColor.Value);

                return ____xxxxx_xxx__xx___x_x_._x_xx__x_xx_________x_x_(_defaultColor);
            }
        }

        #endregion

        private void CycleDirection()
        {
            if (_direction == DirectionMode.
                    None)
            {
                _direction = DirectionMode.
                    Forward;
                _directionButton._x_xx_xx_x_x_xxxxx_x_x_ =
                        ____xxxxx_xxx__xx___x_x_._xxx__x_x__x___x__xxxx_x(Unscramble("âÕ¡\u0089\u00A0¸\u0089\u0089À±\u0099w`fvP\tgX]$/\"v\u001D\u0013\u0019\0\u0014ìú¾û÷ËÇáÓ¦\u00A0»ø\u00AD\u008A\u008C", "O·Áí\u008CúC\u009DiðþiCÎcÂ"), true);
            }
            else if (_direction == DirectionMode.
                         Forward)
            {
                _direction = DirectionMode.
                    Backward;
                _directionButton._x_xx_xx_x_x_xxxxx_x_x_ =
                        ____xxxxx_xxx__xx___x_x_._xxx__x_x__x___x__xxxx_x(Unscramble("", "ºE½\u000B\u000CPêºÜ"), true);
            }
            else if (_direction == DirectionMode.
                         Backward)
            {
                if (_directionCheckBox.State == CheckBoxState.On)
                {
                    _direction = DirectionMode.
                        Forward;
                    _directionButton._x_xx_xx_x_x_xxxxx_x_x_ =
                        ____xxxxx_xxx__xx___x_x_._xxx__x_x__x___x__xxxx_x(Unscramble("\u000F\n\u000C2\u0005\u001Fìâ½ÞÄÛÄÂÒ´å\u009B´\u0081\u0080\u008B\u0086ÒF~fmOI]\u001BP*$:\n6\u0001\u0005\0Uòç÷", "!0BÇ½«"), true);
                }
                else
                {
                    _direction = DirectionMode.None;
                    _directionButton._x_xx_xx_x_x_xxxxx_x_x_ =
                        ____xxxxx_xxx__xx___x_x_._xxx__x_x__x___x__xxxx_x(Unscramble("©miQh@AA\u0018y!89-\u000F\u0017@<\u0011âíôë±äØÀÏ\u00AD§£ù²\u008C\u0082\u0098¿s|q{0UBT", "\u0094¨\u001E¢ø\\!e8K8,:u\u001Bp"), true);
                }
            }

            SaveDirection();
        }

        private void SaveDirection()
        {
            var direction = -1;
            if (_direction != DirectionMode.
                    None)
            {
                direction = 0;

                direction |= 1;
                if (_directionCheckBox.State == CheckBoxState.On)
                {
                    direction |= 4;
                }
                if (_direction == DirectionMode.
                        Backward)
                {
                    direction |= 2;
                }
            }

            // Update link direction
            _link.Direction = direction;
            _dataService.___x_x_x_x__xx_x_xxxxx_x(direction, ((Link)_link).Id);
        }

        private void LoadLinkType()
        {
            _linkTypes = ((_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x_x___xxx______xx_xx._x__x_____xxxxx__x____x<_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._______x____xxxx___x___>)_dataService.
                                    _xx_xxxxx_x_x__xxxxx__xx()).___xx_x_xx_x_xx_xxx__xx_;
            var typeId = _link.TypeId ?? Guid.Empty;
            if (Guid.Empty.Equals(typeId))
            {
                _typeButton.Label = _noTypeText;
                return;
            }

            var typeNode = _linkTypes.___x_x__xx___xxx_xx__(typeId);
            if (typeNode != null)
            {
                _linkType = ((WelreLio._xxx______xxxxx_xx__xxx_.__xx_xx__xxx_xx_xxxx__<_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._______x____xxxx___x___>)typeNode)._xx_xxx__xxxx___xx_xx_xx;

                _typeButton.Label = _linkType.Name;
                _editTypeButton.Sensitive = true;
            }
            else
            {
                Log._x_______x_xx__x_xxx____(_xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(Unscramble("", "ï\u009C\u008BÞ") + $"{((Link)_link).Id}" + Unscramble("", "Gx\u0018Óå") + $"{typeId}" + Unscramble("V\nìâññ\u0080ÄÏÛÒ¬¾ñººÆ\u008B\u009B\u008Emn?", "")), 548);
            }
        }

        private void OnTypeChosen(_x__x_xx__x__x__xxxx_x__ picker, ___xxx_x____x__x_x___xx choice)
        {
            switch (choice.__x___x__x_xxxxx____xx__)
            {
                case _x_xx__xx__x_x___x_x_x_.__xxxx_xx_x__x_x__xxxx:
                    if (_link.TypeId != choice.
                            ______xx__x_x_x___xx___x.Id)
                    {
                        _typeButton.Label = choice.
                            ______xx__x_x_x___xx___x.NameForSearch;
                        _link.TypeId = choice.
                            ______xx__x_x_x___xx___x.Id;

                        _dataService._xxx____x____xxx_x_x____(((Link)_link).Id, choice.
                            ______xx__x_x_x___xx___x.Id);

                        var linkTypes = ((_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x_x___xxx______xx_xx._x__x_____xxxxx__x____x<_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._______x____xxxx___x___>)_dataService._xx_xxxxx_x_x__xxxxx__xx()).___xx_x_xx_x_xx_xxx__xx_;
                        _linkType = ((WelreLio._xxx______xxxxx_xx__xxx_.__xx_xx__xxx_xx_xxxx__<_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._______x____xxxx___x___>)linkTypes.___x_x__xx___xxx_xx__(choice.______xx__x_x_x___xx___x.Id))._xx_xxx__xxxx___xx_xx_xx;

                        _editTypeButton.Sensitive = true;
                    }
                    else
                    {
                        _typeButton.Label = _noTypeText;
                        _link.TypeId = null;

                        _dataService._xxx____x____xxx_x_x____(((Link)_link).Id, Guid.Empty);
                        _linkType = null;

                        _editTypeButton.Sensitive = false;
                    }
                    break;

                case _x_xx__xx__x_x___x_x_x_.___xx____xx_x_xxxx__:
                    var typeDialog = new __x_x_x_x_x___x_xxxxx_x_(Content, _dataService, _link)
                    {
                        Location = Desktop.MouseLocation
                    };
                    typeDialog.X -= typeDialog.Width / 2;
                    typeDialog.Y -= typeDialog.Height / 2;
                    typeDialog.Show();

                    typeDialog.__x_x_x_x__x___x_xx__x += (sender, e) =>
                    {
                        if (this != null) Dispose();
                    };
                    break;

                case _x_xx__xx__x_x___x_x_x_._x__x______xxxxx__x_x_x:
                    _typeButton.Label = _noTypeText;
                    _link.TypeId = null;

                    _dataService._xxx____x____xxx_x_x____(((Link)_link).Id, Guid.Empty);
                    _linkType = null;

                    _editTypeButton.Sensitive = false;
                    break;
            }

            picker?.Dispose();
        }

        #region Link Attributes - Thickness

        private void InitThickness()
        {
            if (_thicknessItems == null)
            {
                _thicknessItems = new List<__xxx__x______xx_x_>
                {
                    new __xxx__x______xx_x_(_x__x___x_xx_xx_x_x_x___.__xxx_xxx__xx_xxx__xxx_x, ______x___xxxxx__x____x.__xx_xx___x__xxx_xx_xx_, _x_xx__xx__x_x___x_x_x_.__xxxx_xx_x__x_x__xxxx, default(_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xx___xx_____x_xxx_x_))
                    { _x_x_______x_x___xx___ = ___xx_xxx_________xx_x__.Localization.GetText(Unscramble("", "ÐfRÊ/ÒÑ¶\u0012ÊØ"), 1, false), _xxxxx__x__xx_xxx_xx____ = -1, _x___x__x__x_xx_x__x__ = CurrentColor },
                    new __xxx__x______xx_x_(_x__x___x_xx_xx_x_x_x___.__xxx_xxx__xx_xxx__xxx_x, ______x___xxxxx__x____x.__xx_xx___x__xxx_xx_xx_, _x_xx__xx__x_x___x_x_x_.__xxxx_xx_x__x_x__xxxx, default(_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xx___xx_____x_xxx_x_))
                    { _x_x_______x_x___xx___ = Unscramble("W@@", "Ö¤ôö\u0018\u0005"), _xxxxx__x__xx_xxx_xx____ = 50, _x___x__x__x_xx_x__x__ = CurrentColor },
                    new __xxx__x______xx_x_(_x__x___x_xx_xx_x_x_x___.__xxx_xxx__xx_xxx__xxx_x, ______x___xxxxx__x____x.__xx_xx___x__xxx_xx_xx_, _x_xx__xx__x_x___x_x_x_.__xxxx_xx_x__x_x__xxxx, default(_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xx___xx_____x_xxx_x_))
                    { _x_x_______x_x___xx___ = Unscramble("V@E", ""), _xxxxx__x__xx_xxx_xx____ = 100, _x___x__x__x_xx_x__x__ = CurrentColor },
                    new __xxx__x______xx_x_(_x__x___x_xx_xx_x_x_x___.__xxx_xxx__xx_xxx__xxx_x, ______x___xxxxx__x____x.__xx_xx___x__xxx_xx_xx_, _x_xx__xx__x_x___x_x_x_.__xxxx_xx_x__x_x__xxxx, default(_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xx___xx_____x_xxx_x_))
                    { _x_x_______x_x___xx___ = Unscramble("lJ^", "#l~O¬ý(&$)]A"), _xxxxx__x__xx_xxx_xx____ = 150, _x___x__x__x_xx_x__x__ = CurrentColor },
                    new __xxx__x______xx_x_(_x__x___x_xx_xx_x_x_x___.__xxx_xxx__xx_xxx__xxx_x, ______x___xxxxx__x____x.__xx_xx___x__xxx_xx_xx_, _x_xx__xx__x_x___x_x_x_.__xxxx_xx_x__x_x__xxxx, default(_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xx___xx_____x_xxx_x_))
                    { _x_x_______x_x___xx___ = Unscramble("²©¾", "¬\u001F$\u0090Ná"), _xxxxx__x__xx_xxx_xx____ = 200, _x___x__x__x_xx_x__x__ = CurrentColor },
                    new __xxx__x______xx_x_(_x__x___x_xx_xx_x_x_x___.__xxx_xxx__xx_xxx__xxx_x, ______x___xxxxx__x____x.__xx_xx___x__xxx_xx_xx_, _x_xx__xx__x_x___x_x_x_.__xxxx_xx_x__x_x__xxxx, default(_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xx___xx_____x_xxx_x_))
                    { _x_x_______x_x___xx___ = Unscramble("É,9", "¤\u0004Ä\u008D\u000CS¼[çb"), _xxxxx__x__xx_xxx_xx____ = 300, _x___x__x__x_xx_x__x__ = CurrentColor },
                    new __xxx__x______xx_x_(_x__x___x_xx_xx_x_x_x___.__xxx_xxx__xx_xxx__xxx_x, ______x___xxxxx__x____x.__xx_xx___x__xxx_xx_xx_, _x_xx__xx__x_x___x_x_x_.__xxxx_xx_x__x_x__xxxx, default(_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xx___xx_____x_xxx_x_))
                    { _x_x_______x_x___xx___ = Unscramble("", "\u0010ã\t®Z\nmØ"), _xxxxx__x__xx_xxx_xx____ = 500, _x___x__x__x_xx_x__x__ = CurrentColor },
                    new __xxx__x______xx_x_(_x__x___x_xx_xx_x_x_x___.__xxx_xxx__xx_xxx__xxx_x, ______x___xxxxx__x____x.__xx_xx___x__xxx_xx_xx_, _x_xx__xx__x_x___x_x_x_.__xxxx_xx_x__x_x__xxxx, default(_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xx___xx_____x_xxx_x_))
                    { _x_x_______x_x___xx___ = Unscramble("¹»¬", ""), _xxxxx__x__xx_xxx_xx____ = 700, _x___x__x__x_xx_x__x__ = CurrentColor },
                    new __xxx__x______xx_x_(_x__x___x_xx_xx_x_x_x___.__xxx_xxx__xx_xxx__xxx_x, ______x___xxxxx__x____x.__xx_xx___x__xxx_xx_xx_, _x_xx__xx__x_x___x_x_x_.__xxxx_xx_x__x_x__xxxx, default(_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xx___xx_____x_xxx_x_))
                    { _x_x_______x_x___xx___ = Unscramble("", "çÃ[\u0013&\u0001"), _xxxxx__x__xx_xxx_xx____ = 1100, _x___x__x__x_xx_x__x__ = CurrentColor },
                    new __xxx__x______xx_x_(_x__x___x_xx_xx_x_x_x___.__xxx_xxx__xx_xxx__xxx_x, ______x___xxxxx__x____x.__xx_xx___x__xxx_xx_xx_, _x_xx__xx__x_x___x_x_x_.__xxxx_xx_x__x_x__xxxx, default(_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xx___xx_____x_xxx_x_))
                    { _x_x_______x_x___xx___ = Unscramble(";$6/", "¸É\\+\u0014Æ§\u008C8h"), _xxxxx__x__xx_xxx_xx____ = 1500, _x___x__x__x_xx_x__x__ = CurrentColor },
                };
            }

            _thicknessButton.Clicked += (sender, e) =>
            {
                if (_thicknessPicker != null && _thicknessPicker.__x___xx__x_xxxx) return;

                _thicknessPicker = new _x__x_xx__x__x__xxxx_x__(Content, MenuPopup._xxxx_____x_x__xxxx(_thicknessButton), ((Widget)_thicknessButton).ParentWindow,
                        _dataService,
                        null, false, null,
                        true, false, false);
                _thicknessPicker._x__xx_xx__xx_xxx_x_xxx(_thicknessItems);
                _thicknessPicker._xx_xxx__x_____xxxxxx_xx += (pickerSender, result) => OnThicknessChosen(_thicknessPicker, result._xx_x_xxx___x___xx);
            };
            if (_link.Thickness > 0)
            {
                foreach (var item in _thicknessItems)
                {
                    if (_link.Thickness == item._xxxxx__x__xx_xxx_xx____)
                    {
                        _thicknessButton.Label = item._x_x_______x_x___xx___;
                        break;
                    }
                }
            }
        }

        private void OnThicknessChosen(_x__x_xx__x__x__xxxx_x__ picker, ___xxx_x____x__x_x___xx choice)
        {
            if (choice._x__xxx_x_xxx____xx__ > 0)
            {
                _link.Thickness = _thicknessItems[choice._x__xxx_x_xxx____xx__]._xxxxx__x__xx_xxx_xx____;

                _thicknessButton.Label = _thicknessItems[choice._x__xxx_x_xxx____xx__]._x_x_______x_x___xx___;
            }
            else
            {
                _thicknessButton.Label = _defaultThicknessText;
                _link.Thickness = -1;
            }

            Log._xxx__x__x____xxx__x__(
                    _xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(Unscramble("", "°gÑø\u008FÜÞi"), _link.Thickness), 649);
            _dataService._____x________x__x___x_x(_link.Thickness, ((Link)_link).Id);

            picker?.Dispose();
        }

        #endregion

        #endregion

        public void __xx_x___xxx___xxx_x_xxx()
        {
            var location = ___xx__xx__xx___xxx_x_x._x___xxxxx___xx_x_xx_xxx.__x_____x_____x_xxxx__(__x_xx__xx__xxxx_x_x__xx._xx__x___xxxxxx___xx__x.__x____x_____xxxxx__xx_);
            __x_xx__xx__xxxx_x_x__xx._x__x_x_x____xx_xxxx__x_._x_x____x_______xx_x___(((Link)__x_xx__xx__xxxx_x_x__xx._x__x_x_x____xx_xxxx__x_.____xxx_xxxxx_xxxxx__x_x).Id, out var node);
            location.X += node._x__xx_x__x_x_xx_xx_x_.X - Width / 2;
            location.Y += node._x__xx_x__x_x_xx_xx_x_.Y + Height / 2;
            Location = location;
            _xx_xx_x_x_x_xx__x__xx(((WindowFrame)__x_xx__xx__xxxx_x_x__xx._xx_x___x_xxxxx__xx__xx).Screen);
        }

        #endregion
    }
}
