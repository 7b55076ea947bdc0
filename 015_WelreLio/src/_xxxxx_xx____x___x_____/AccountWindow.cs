using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxxxx_xx____x___x_____
{
    public class AccountWindow : _xxx_x_x_xx_xxx__x______
    {
        public const int __xxxxx______x_xxxx____x = 28;

        private bool _closing;

        private bool _isTransitioning;
        private readonly object _syncRoot = new object();

        private Queue<Tuple<Type, __xxx___xx___xxxx_x__x_x>> _pendingTransitions = new Queue<Tuple<Type, __xxx___xx___xxxx_x__x_x>>();
        private Dictionary<Type, Widget> _pages = new Dictionary<Type, Widget>();
        private Dictionary<Type, Size> _pageSizes = new Dictionary<Type, Size>();
        private Canvas _pageCanvas;
        private Xwt.Canvas _outgoingOverlay = new Xwt.Canvas() { BackgroundColor = ___xxx__x___x___x_xx_._x__x___x_x__xx___x_xxx_ };
        private Xwt.Canvas _incomingOverlay = new Xwt.Canvas() { BackgroundColor = ___xxx__x___x___x_xx_._x__x___x_x__xx___x_xxx_ };
        private Xwt.Label _errorLabel;
        private Xwt.Button _errorActionButton;
        private string _errorActionTarget;
        private Xwt.LinkLabel _resendLinkLabel;
        private Label _footerLabel;
        private Widget _currentPage;
        private Widget _nextPage;
        private double _currentStartX;
        private double _currentEndX;
        private double _nextStartX;
        private double _nextEndX;
        private double _startHeight;
        private double _endHeight;

        private Guid _pendingUserId;
        public WelreLio.___xxxx____x___x___xx_x_._xxxx__x__x_xx_x_x____._x___xxxxxx_____x_xxxx_x _x____xxx__xxxx_x_x_x_x_ { get; private set; }
        public WelreLio.___xxxx____x___x___xx_x_._x__x____x__xxx_xx__._xx___x_x_x_x__x_xxx__xx __x__x_xxxx___xx_xx___ { get; private set; }
        public Guid _x_x_x__xx__x__xx_x_x { get; set; }
        public bool __xxx_x_xx_x_xx_xx__x_x_ { get; set; }

        public string __xx__x___xxx_x___x___x
        {
            get
            {
                return _errorLabel.Text;
            }
            set
            {
                _errorLabel.Text = value;
                if (string.IsNullOrEmpty(value))
                {
                    _errorActionButton.Visible = false;
                    _resendLinkLabel.Visible = false;
                }
            }
        }

        public void _xx__xx___xxx____xxx__(string actionLabel, string actionTarget)
        {
            if (string.IsNullOrEmpty(actionLabel))
            {
                _errorActionButton.Visible = false;
            }
            else
            {
                _errorActionButton.Visible = true;
                _errorActionButton.Label = actionLabel;
                _errorActionTarget = actionTarget;
            }
        }

        public void _x_x_x_x_xx_x_x_xx_x_x__(Guid userId)
        {
            _pendingUserId = userId;
            _resendLinkLabel.Visible = true;
        }

        public AccountWindow(WelreLio.___xxxx____x___x___xx_x_._xxxx__x__x_xx_x_x____._x___xxxxxx_____x_xxxx_x connection)
            : this(connection, "")
        {
        }

        public AccountWindow(WelreLio.___xxxx____x___x___xx_x_._xxxx__x__x_xx_x_x____._x___xxxxxx_____x_xxxx_x connection, string initialText)
        {
            _x____xxx__xxxx_x_x_x_x_ = connection;
            WelreLio.___xxxx____x___x___xx_x_.__xx__x__xxxxxx_xx__x_x settings = _x_xxx____x___x__x_____x.__x___x_____xxxx__xx_xxx.__x_xx_xxx_x__x_xx_x__x_(connection, null);
            WelreLio.___xxxx____x___x___xx_x_._x__x____x__xxx_xx__.IServerLogicConnectorFactory factory = _x_xxx____x___x__x_____x.__xxxxx____x____xx___xx.____x__xxxx_xx_xx_xxxx<WelreLio.___xxxx____x___x___xx_x_._x__x____x__xxx_xx__.IServerLogicConnectorFactory>();
            __x__x_xxxx___xx_xx___ = factory._x__x__x_x_x__x_x_xxx__x(settings, Guid.Empty);
            VBox layout = new VBox();
            layout.BackgroundColor = ___xxx__x___x___x_xx_._x__x___x_x__xx___x_xxx_;
            string logoName = _x_xxx____x___x__x_____x.IsDarkMode ? Unscramble("Ðã÷ÛÒÆÇÛ\u0092\u0087¯¢³«\u0089\u009DÚ²nkv}l\bzQW!&=2\u001A\u0004\u001E\u0018Tñæè", "") : Unscramble("WbtZmGDZ\u0015\u0006,#<*\n\u001C]3ìéèóî\u008Aü×Õ£¨£°ò\u0093\u0084\u0096", "C\u009AdÀM-¼");
            ImageView logo = new ImageView(_x_xxx____x___x__x_____x._x_x_xx____x____xx_._x____xx___x_x__xxxx(_xxxxxxx_xxxxx__x_x___._x___xxxx_xxxxxxx_x_x__(logoName)));
            logo.HeightRequest = 100;
            logo.MarginTop = 20d;
            logo.HorizontalPlacement = WidgetPlacement.Center;
            _pageCanvas = new Canvas();
            _pageCanvas.HorizontalPlacement = WidgetPlacement.Fill;
            _pageCanvas.VerticalPlacement = WidgetPlacement.Fill;
            _pageCanvas.MarginBottom = 10;
            _errorLabel = new _xxxx__xxx_xx_____xxx_();
            _errorLabel.TextColor = Xwt.Drawing.Color.FromBytes(255, 50, 50);
            _errorLabel.Font = _errorLabel.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);
            _errorActionButton = new ___x___xx_xxx_xx_x__x__x(Unscramble("Bdfuv\u0004FW", ""));
            _errorActionButton.Visible = false;
            _errorActionButton.Clicked += (sender, e) =>
            {
                _x_xx_xx__x__x_x_xx____.___x_x_x__xxx_xx_x___x_(_errorActionTarget, true);
            };
            _resendLinkLabel = new LinkLabel(_xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Unscramble("EanzrC\u0005sL4/+;(\n\t\u0010\u000C\u0016éãºÉÇÚÕÙÚ\u0084¯§³\u0097\u0089\u009B\u009F\u0092kI~{HD", "\u0006H6|brEÖ\u009A"), 0, false));
            _resendLinkLabel.Visible = false;
            _resendLinkLabel.HorizontalPlacement = WidgetPlacement.Center;
            _resendLinkLabel.NavigateToUrl += (sender, e) =>
            {
                _ = ResendAsync();
            };
            HBox errorRow = new HBox();
            errorRow.HeightRequest = 40;
            errorRow.PackStart(_errorLabel);
            errorRow.PackStart(_errorActionButton);
            errorRow.HorizontalPlacement = WidgetPlacement.Center;
            _footerLabel = new _xxxx__xxx_xx_____xxx_();
            _footerLabel.HorizontalPlacement = WidgetPlacement.Center;
            _footerLabel.MarginBottom = 10;
            _footerLabel.TextColor = Colors.Gray;
            _footerLabel.Text = string.Format(Unscramble("Õ\u0085Áãâªé¢Ï", "\u0098³èy\u0003%o"), _x____xxx__xxxx_x_x_x_x_._x___xx_x__x_____x_xxxx, _x____xxx__xxxx_x_x_x_x_.__xx_xxxx__xxx__x_x___x);
            layout.PackStart(logo);
            layout.PackStart(errorRow);
            layout.PackStart(_resendLinkLabel);
            layout.PackStart(_pageCanvas, true);
            layout.PackStart(_footerLabel);
            AddPage(new _x_xxx_xxxxxxx_xx__xx(this, initialText));
            AddPage(new _x_x_xx__x__x_xxx_xxxx__(this));
            AddPage(new __xx__x_x_x_x_x_xxx_xxx_(this));
            AddPage(new _x_x_xxxx__xxxx_x_x___(this));
            AddPage(new _xx__xxx__x_xxx_xxx_xx_(this));
            Height = 380;
            Width = 460;
            Content = layout;
            Padding = 0;
        }

        static string Unscramble(string text, string key) { char seed = (char)(key[0] + key[1] + key[2] + key[3]); char[] chars = text.ToCharArray(); for (int i = 0; i < chars.Length; i++) { chars[i] = (char)(chars[i] ^ (seed + (i * 7)) % 255); } return new string(chars); }

        private async Task ResendAsync()
        {
            var result = await __x__x_xxxx___xx_xx___.__x__xxxxx_xx_x_xxxx(_pendingUserId);
            if (result.__x_xxxx_xx_xx_x___xx__x())
            {
                __xx__x___xxx_x___x___x = WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Unscramble("})&\":;M+\u0004\u000C\u0017ããàòÁÈÄÞÑ«â\u0092¹\u0095\u0081\u0099\u0097\u0089lc}_LIFZn!%&", "\u0087wTå]ìt\u0097"), 0, false);
            }
            else
            {
                __xx__x___xxx_x___x___x = result.Errors.FirstOrDefault() ?? "";
            }
        }

        protected override void Dispose(bool disposing)
        {
            foreach (var page in _pages.Values)
            {
                page.Dispose();
            }
            _outgoingOverlay.Dispose();
            _incomingOverlay.Dispose();
            base.Dispose(disposing);
        }

        void AddPage<T>(T page) where T : Widget
        {
            _pages.Add(typeof(T), page);
            _pageSizes.Add(typeof(T), page.Surface.GetPreferredSize(false));
        }

        protected override void OnShown()
        {
            base.OnShown();
            WelreLio._x_xxxx___xx_xx_xx_x_._xx_xx_x_x_______xx__x_.EnableExceptionLogging(Task.Run(() =>
            {
                Xwt.Application.Invoke(() =>
                {
                    if (!__xxxx__xx____x_x_x____x._x__xx____xxxx_x_xx_x_(_pageCanvas))
                        return;

                    _currentPage = _pages.First().Value;
                    Size pageSize = _pageSizes[_currentPage.GetType()];
                    _pageCanvas.WidthRequest = Width;
                    _pageCanvas.HeightRequest = pageSize.Height;
                    var canvasSize = _pageCanvas.ScreenBounds.Size;

                    var offsetX = (canvasSize.Width - pageSize.Width) / 2;
                    __xxxx__xx____x_x_x____x._xx___x_x_x_x___x_x_x_xx(_pageCanvas, _currentPage);
                    __xxxx__xx____x_x_x____x.___x___x_x__xxx___x_x_xx(_pageCanvas, _currentPage, GetPageBounds(_currentPage, offsetX));

                    Size preferredSize = Content.Surface.GetPreferredSize(false);
                    Height = preferredSize.Height;
                }, true);
            }));
        }

        Rectangle GetPageBounds(Widget page, double x)
        {
            var size = _pageSizes[page.GetType()];
            return new Rectangle(x, 0, size.Width, size.Height);
        }

        /// <summary>
        /// Linear interopolation (LERP) between two values
        /// </summary>
        /// <param name="start"> Start value </param>
        /// <param name="end"> Final value </param>
        /// <param name="percent"> 0 to 100 inclusif</param>
        double Lerp(double start, double end, double percent)
        {
            var delta = ((end - start) * (percent / 100));
            return start + delta;
        }

        public void _x___x_xxx___x__xx__xxx_<T>(__xxx___xx___xxxx_x__x_x direction)
        {
            lock (_syncRoot)
            {

                if (_isTransitioning)
                    // Another action happens
                    _pendingTransitions.Enqueue(new Tuple<Type, __xxx___xx___xxxx_x__x_x>(typeof(T), direction));
                else
                {
                    _isTransitioning = true;
                    StartTransition(typeof(T), direction);
                }
            }
        }

        void StartTransition(Type pageType,
            __xxx___xx___xxxx_x__x_x direction)
        {
            lock (_syncRoot)
            {
                if (_closing)
                {
                    return;
                }
            }

            _nextPage = _pages[pageType];
            if (_nextPage == _currentPage)
            {
                _nextPage = null;
                ProcessNextTransition();
                return;
            }

            var currentBounds = _pageCanvas.GetChildBounds(_currentPage);
            Size nextSize = _pageSizes[_nextPage.GetType()];
            _currentStartX = currentBounds.X;
            if (direction == __xxx___xx___xxxx_x__x_x.__x_x_xxx__xxxx_xx___xxx)
            {
                _currentEndX = currentBounds.Width * -1;
                _nextStartX = _pageCanvas.ScreenBounds.Width;

                _nextEndX = (_pageCanvas.ScreenBounds.Width - nextSize.Width) / 2;
            }
            else if (direction == __xxx___xx___xxxx_x__x_x._x__x_xxxx_xxxxxxx_xx___)
            {
                _currentEndX = _pageCanvas.ScreenBounds.Width;
                _nextStartX = nextSize.Width * -1;

                _nextEndX = (_pageCanvas.ScreenBounds.Width - nextSize.Width) / 2;
            }

            _startHeight = _pageCanvas.ScreenBounds.Height;
            _endHeight = nextSize.Height;
            _pageCanvas.AddChild(_nextPage);
            __xxxx__xx____x_x_x____x.___x___x_x__xxx___x_x_xx(_pageCanvas, _nextPage, GetPageBounds(_nextPage, _pageCanvas.ScreenBounds.Width));
            _outgoingOverlay.Opacity = 0;
            _pageCanvas.AddChild(_outgoingOverlay);
            __xxxx__xx____x_x_x____x.___x___x_x__xxx___x_x_xx(_pageCanvas, _outgoingOverlay, _pageCanvas.GetChildBounds(_currentPage));
            _incomingOverlay.Opacity = 100;
            _pageCanvas.AddChild(_incomingOverlay);
            __xxxx__xx____x_x_x____x.___x___x_x__xxx___x_x_xx(_pageCanvas, _incomingOverlay, GetPageBounds(_nextPage, _pageCanvas.ScreenBounds.Width));
            _x_xxx____x___x__x_____x._xx___x__xx_xxx___xx._x_x_xx_xx__xx_xx_x_x_(_pageCanvas,
                new __xxxxx___x____x__xxx_(
                    __xxxxx___x____x__xxx_._xxxx_x_x_x____xx_x___x.__x_x_xx_xx_x_x_xxxxxxx_,
                    400 /*Time*/, 0, 100, () =>
                    {
                        _pageCanvas.RemoveChild(_currentPage);
                        _pageCanvas.RemoveChild(_outgoingOverlay);
                        _pageCanvas.RemoveChild(_incomingOverlay);
                        _currentPage = _nextPage;
                        _nextPage = null;
                        ProcessNextTransition();
                    }
                    , progress =>
                    {
                        var percent = (double)progress;
                        var currentX = Lerp(_currentStartX, _currentEndX, percent);
                        __xxxx__xx____x_x_x____x.___x___x_x__xxx___x_x_xx(_pageCanvas, _currentPage, GetPageBounds(_currentPage, currentX));
                        __xxxx__xx____x_x_x____x.___x___x_x__xxx___x_x_xx(_pageCanvas, _outgoingOverlay, GetPageBounds(_currentPage, currentX));
                        _outgoingOverlay.Opacity = percent / 100;

                        var nextX = Lerp(_nextStartX, _nextEndX, percent);
                        __xxxx__xx____x_x_x____x.___x___x_x__xxx___x_x_xx(_pageCanvas, _nextPage, GetPageBounds(_nextPage, nextX));
                        __xxxx__xx____x_x_x____x.___x___x_x__xxx___x_x_xx(_pageCanvas, _incomingOverlay, GetPageBounds(_nextPage, nextX));
                        _incomingOverlay.Opacity = (100 - percent) / 100;
                        var height = Lerp(_startHeight, _endHeight, percent);
                        _pageCanvas.HeightRequest = height;
                        Size preferredSize = Content.Surface.GetPreferredSize(false);
                        Height = preferredSize.Height;
                    }));
        }

        void ProcessNextTransition()
        {
            lock (_syncRoot)
            {
                if (_pendingTransitions.Count > 0)
                {
                    Tuple<Type, __xxx___xx___xxxx_x__x_x> next = _pendingTransitions.Dequeue();
                    StartTransition(next.Item1, next.Item2);
                }
                else
                {
                    _isTransitioning = false;
                }
            }
        }

        protected override bool OnCloseRequested()
        {
            if (__xxx_x_xx_x_xx_xx__x_x_ && _x_xxx____x___x__x_____x.Dialogs._x___xx_xx____x____x_(
                    _xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Unscramble("\u001C\u0013\r\n3\u0019íÿûöÎ\u0089èÇÙ¦\u009E£±¾\u008A¿\u0091\u008Avcc}ljBSR,", "!¶\u009Cå+\u0007\u000CðÓ#±"), 0, false),
                    _xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Unscramble("IdxAnVP4.!;r%\u0018\u0014\u001D+ôäõ÷ðÌÁÂ×·©\u00A0\u0096\u008E\u008F\u0086\u0098", "Oe×\u0082\tèÂT)âàr\u0092"), 1, false), new[]
                        {
                            _xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Unscramble("WjzChPR6 ?9p)\u0003\u0014\u0013ï", ""), 0, false),
                            _xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Unscramble("ÏâòûàÈÚÎ¨§¡ø\u008E\u008F\u0082\u0082\u00ADsanz", "\u0014aw\u009CÊõ,JÈ'Þ|\u009F-"), 0, false),
                        }) == WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Unscramble("", "²\bò¨\f"), 0, false))
            {
                return false;
            }


            lock (_syncRoot)
            {
                _closing = true;
            }

            _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__xx_x_xx_x_x_x__xx_x___ = true;


            if (_xx_x___xxx__x_x_x_xx_x_.Current == null)
            {
                _xx_x___xxx__x_x_x_xx_x_.__xxx_xx_________x_x_xx_().Show();
            }

            return base.OnCloseRequested();
        }
    }
}
