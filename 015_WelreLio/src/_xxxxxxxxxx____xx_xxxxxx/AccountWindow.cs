using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SkiaSharp;
using WelreLio.____xx__x__x__x__x;
using WelreLio._x_x___x_xx_xx_xx______x;
using WelreLio._x_x___x_xx_xx_xx______x._x___x_x___x_x__x_____xx;
using WelreLio._x_x___x_xx_xx_xx______x._xx_x___x_xxxx__xx_x__x;
using WelreLio._xxx_x_x_xxx__xxxx__x_xx;
using Xwt;
using Xwt.Drawing;
using Color = Xwt.Drawing.Color;
using Point = Xwt.Point;
using Rectangle = Xwt.Rectangle;
using Size = Xwt.Size;
using Window = Xwt.Window;
using WindowFrame = Xwt.WindowFrame;

namespace WelreLio._xxxxxxxxxx____xx_xxxxxx
{
    public class AccountWindow : ___xx_x_x_xxxxx__xxx_x_
    {
        public const int _xx__x_x__xxx_xx___xxxx_ = 28;
        
        public _xx_x__xxxxxx_x_x__x____ __x__xx____x_x_xxx_x__x { get; private set; }
        public ___xxx_x_x_x______x___ _x______x______xx_xxxxxx { get; private set; }
        public Guid __x_xxxx_xxxxx__x_xxxx_x { get; set; }
        public bool _xxx__xx_xxxx___x_xx__x { get; set; }

        public string _____xx_____x__xx___x
        {
            get => _errorLabel.Text;
            set
            {
                _errorLabel.Text = value;
                if (String.IsNullOrEmpty(value))
                {
                    _errorActionButton.Visible = false;
                    _resendLink.Visible = false;
                }
            }
        }
        
        private bool _isClosing = false;
        private bool _isAnimating;
        private Canvas _pageCanvas;

        private Label _errorLabel;

        private readonly object _syncRoot = new object();
        private Queue<Tuple<Type, _xxx_x__x_____x____x_xx>> _pendingTransitions = new Queue<Tuple<Type, _xxx_x__x_____x____x_xx>>();
        private Button _errorActionButton;
        private string _errorActionUrl;

        private LinkLabel _resendLink;
        
        private Widget _currentPage;
        private Widget _nextPage;
        
        private double _currentPageStartX;
        private double _currentPageEndX;
        private double _nextPageStartX;

        private double _nextPageEndX;
        private double _startHeight;
        private double _endHeight;

        private Label _versionLabel;

        private Dictionary<Type, Widget> _pages = new Dictionary<Type, Widget>();
        private Dictionary<Type, Size> _pageSizes = new Dictionary<Type, Size>();

        private Canvas _currentPageOverlay = new Canvas { BackgroundColor = global::WelreLio.ThemeColors.Background };
        private Canvas _nextPageOverlay = new Canvas { BackgroundColor = global::WelreLio.ThemeColors.Background };

        private Guid _resendTargetId;

        public AccountWindow(___xxx_x_x_x______x___ client) : this(client , "")
        {
        }
        
        public AccountWindow(___xxx_x_x_x______x___ client, string initialValue)
        {
            _x______x______xx_xxxxxx = client;
            
            var connectionSettings = __x_x_xx____x____xx_x_x._x_xxx_x_x___xxx_x__xx_x.__x_xxxxx__x_xx__xx__x_x(client, (___x_xx_xxxx__x_x_xx_)null);
            var connectorFactory = __x_x_xx____x____xx_x_x._x_xxxxxx_x__x___xxx_xxx.__xxx_x____xxxxxx__x_xxx<IServerLogicConnectorFactory>();
            
            __x__xx____x_x_xxx_x__x = connectorFactory.___x_xx_xxx__xx_x__x_x_(connectionSettings, Guid.Empty);

            var layout = new VBox();
            layout.BackgroundColor = global::WelreLio.ThemeColors.Background;

            var logoName = global::WelreLio.DesktopIntegration.UseAlternateLabels ?
                Decode("x[_\u0003:.?3J/\u0017\nëóáå²êÇÐßÚµã\u0083¾\u008E\u008A\u009F\u009A\u009BBlfp\u000CY^P" ,"") :
                Decode("" , "»î)rÚ\u007Fñå¶±¿\u008A");

            var logo = new ImageView(__x_x_xx____x____xx_x_x._x_x___x___xxxx_x__xx_x.____xxxx_xx_x____xx(
                _xx_x_x_x__xxx__x___xx__._xxx_xx_xx_x_____xx_xx_x(logoName)));
            logo.HeightRequest = 100;
            logo.MarginTop = 20;
            logo.HorizontalPlacement = WidgetPlacement.Center;

            _pageCanvas = new Canvas
            {
                HorizontalPlacement = WidgetPlacement.Fill,
                VerticalPlacement = WidgetPlacement.Fill,

                MarginBottom = 10
            };
            
            _errorLabel = new ____x_x_xx_x_x_xxx__x__x()
            {
                TextColor = Color.FromBytes(255, 50, 50),
            };
            _errorLabel.Font = _errorLabel.Font.WithWeight(FontWeight.Bold);
            
            _errorActionButton = new _x_x_xx__x_xxxx_x__xxxxx(Decode("¸ocrs?KH" ,""))
            {
                Visible = false
            };
            _errorActionButton.Clicked += (sender, args) =>
            {
                _x__xxx_x_x__xxxx__xxx__._____xxx_xxx_xx___x___xx(_errorActionUrl, true);
            };
            
            _resendLink = new LinkLabel(_x__x__x_xx_x__x_x.GetText(Decode("îØÙÓ©ªú\u009A\u0097\u009D\u0098\u0092\u0090rdwzV@_Y\u0010\u0017) ?\u000F\u000C.\u0015\tíýóíÉÈÀðÑ¢£½" , "i£çµ"),0,false));
            _resendLink.Visible = false;
            _resendLink.HorizontalPlacement = WidgetPlacement.Center;
            _resendLink.NavigateToUrl += (sender, args) =>
            {
                ResendAsync();
            };
            
            var errorRow = new HBox();
            errorRow.HeightRequest = 40;
            errorRow.PackStart(_errorLabel);
            errorRow.PackStart(_errorActionButton);
            errorRow.HorizontalPlacement = WidgetPlacement.Center;

            _versionLabel = new ____x_x_xx_x_x_xxx__x__x
            {
                HorizontalPlacement = WidgetPlacement.Center,
                MarginBottom = 10,
                TextColor = Colors.Gray,
                Text = string.Format(Decode("Ï\u008B¿éø¬ï\u0098Å", "\u0018É\u0097;\u0007%/%â^Áò¾t"),
                    _x______x______xx_xxxxxx._x_xx__x_x__x_x_xxxx_x_,
                    _x______x______xx_xxxxxx._xxxxxxx_____xxx_x_x_)
            };
            
            layout.PackStart(logo);
            layout.PackStart(errorRow);
            layout.PackStart(_resendLink);
            layout.PackStart(_pageCanvas, true);
            layout.PackStart(_versionLabel);

            RegisterPage<__xxxx_x__x_xx_x_xxxx>(new __xxxx_x__x_xx_x_xxxx(this, initialValue));
            RegisterPage<__xx__xxx____x__x_xxxxxx>(new __xx__xxx____x__x_xxxxxx(this));
            RegisterPage<_xx_x__xx__x___x___xxxx_>(new _xx_x__xx__x___x___xxxx_(this));
            RegisterPage<__x_x_x__x___xxxx_x___x>(new __x_x_x__x___xxxx_x___x(this));
            RegisterPage<_x____xxxx_x__x_xxx__x>(new _x____xxxx_x__x_xxx__x(this));
            
            Height = 380;
            Width = 460;

            Content = layout;
            Padding = 0;
        }

        public void _x_________x__x____x_x(string actionLabel, string actionUrl)
        {
            if (String.IsNullOrEmpty(actionLabel))
            {
                _errorActionButton.Visible = false;
                return;
            }

            _errorActionButton.Visible = true;
            _errorActionButton.Label = actionLabel;
            _errorActionUrl = actionUrl;
        }

        public void _xxxxxxx_x_x_x__x_x___x_(Guid resendTargetId)
        {
            _resendTargetId = resendTargetId;
            _resendLink.Visible = true;
        }

        private async Task ResendAsync()
        {
            var result = await __x__xx____x_x_xxx_x__x._x_xx__x__x__x___x__x___(_resendTargetId);

            _____xx_____x__xx___x = result._x_xx_x__xx_xxx__xx_x() ?
                _x__x__x_xx_x__x_x.GetText(Decode("û¯¬¸´\u0085Ç±\u0082\u008AnhzoKJQCW*\"}\u001B\u0002\u001C\u0006\0\u001Cðâý÷åÊÏÜÐ\u0090¯¿¬" ,":é×Ã\b"), 0, false) :
                result.Errors.FirstOrDefault() ?? "";
        }

        protected override void Dispose(bool disposing)
        {
            foreach (var page in _pages.Values)
            {
                page.Dispose();
            }

            _currentPageOverlay.Dispose();
            _nextPageOverlay.Dispose();
            
            base.Dispose(disposing);
        }

        private void RegisterPage<T>(T page) where T : Widget
        {
            _pages.Add(typeof(T), page);
            _pageSizes.Add(typeof(T), page.Surface.GetPreferredSize(false));
        }

        protected override void OnShown()
        {
            base.OnShown();
            
            _xxx_x__x___xxxxx____x__.EnableExceptionLogging(Task.Run(() =>
                {
                    Application.Invoke(
                        () =>
                        {
                            if (!_x__x_x______xx__xxx__x._______xx_xxx__x_xx(_pageCanvas)) return;
                            
                            _currentPage = _pages.First().Value;
                            var pageSize = _pageSizes[_currentPage.GetType()];
                            _pageCanvas.WidthRequest = Width;
                            _pageCanvas.HeightRequest = pageSize.Height;

                            var canvasSize = _pageCanvas.ScreenBounds.Size;
                            var pageX = (canvasSize.Width - pageSize.Width) / 2.0;

                            _x__x_x______xx__xxx__x.___x__xx__xxxxx_xxx_xx(_pageCanvas, _currentPage);
                            _x__x_x______xx__xxx__x._xx___x_x_x__xx__x____xx(_pageCanvas, _currentPage,
                                GetPageBounds(_currentPage, pageX));

                            var contentSize = Content.Surface.GetPreferredSize(false);
                            Height = contentSize.Height;
                        }, true
                    );
                })
            );
        }

        private Rectangle GetPageBounds(Widget page, double x)
        {
            var pageSize = _pageSizes[page.GetType()];
            return new Rectangle(x, 0, pageSize.Width, pageSize.Height);
        }

        double Interpolate(double start, double end, double progress)
        {
            var offset = (end - start) * (progress / 100);

            return start + offset;
        }

        private static string Decode(string value, string key)
        {
            var seed =
                (char)(key[0] + key[1] + key[2] + key[3]);
            
            var chars = value.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }

            return new string(chars);
        }

        public void ____x___x__x_x_____x__x<T>(_xxx_x__x_____x____x_xx direction)
        {
            lock (_syncRoot)
            {
                if (_isAnimating)
                {
                    _pendingTransitions.Enqueue(new Tuple<Type, _xxx_x__x_____x____x_xx>(typeof(T), direction));
                    return;
                }

                _isAnimating = true;
                StartTransition(typeof(T), direction);
            }
        }

        private void StartTransition(Type pageType, _xxx_x__x_____x____x_xx direction)
        {
            lock (_syncRoot)
            {
                if (_isClosing)
                {
                    return;
                }
            }
            
            _nextPage = _pages[pageType];
            
            // prevent animations for same element
            if (_nextPage == _currentPage)
            {
                _nextPage = null;
                ProcessNextTransition();
                return;
            }
            
            var currentBounds = _pageCanvas.GetChildBounds(_currentPage);
            var nextSize = _pageSizes[_nextPage.GetType()];
            
            _currentPageStartX = currentBounds.X;
            
            if (direction == _xxx_x__x_____x____x_xx._____x_xx_x__xx__x___xx)
            {
                _currentPageEndX = currentBounds.Width * -1;
                _nextPageStartX = _pageCanvas.ScreenBounds.Width;

                _nextPageEndX = (_pageCanvas.ScreenBounds.Width - nextSize.Width) / 2;
            }
            else if (direction == _xxx_x__x_____x____x_xx.____xx_________xx_xx__x_)
            {
                _currentPageEndX = _pageCanvas.ScreenBounds.Width;
                _nextPageStartX = nextSize.Width * -1;
                
                _nextPageEndX = (_pageCanvas.ScreenBounds.Width - nextSize.Width) / 2;
            }

            _startHeight = _pageCanvas.ScreenBounds.Height;
            
            _endHeight = nextSize.Height;

            _pageCanvas.AddChild(_nextPage);
            _x__x_x______xx__xxx__x._xx___x_x_x__xx__x____xx(_pageCanvas, _nextPage, GetPageBounds(_nextPage, _pageCanvas.ScreenBounds.Width));
            
            _currentPageOverlay.Opacity = 0;
            _pageCanvas.AddChild(_currentPageOverlay);
            _x__x_x______xx__xxx__x._xx___x_x_x__xx__x____xx(_pageCanvas, _currentPageOverlay, _pageCanvas.GetChildBounds(_currentPage));

            _nextPageOverlay.Opacity = 100;
            _pageCanvas.AddChild(_nextPageOverlay);
            _x__x_x______xx__xxx__x._xx___x_x_x__xx__x____xx(_pageCanvas, _nextPageOverlay, GetPageBounds(_nextPage, _pageCanvas.ScreenBounds.Width));
            __x_x_xx____x____xx_x_x.___xx__xx__xx__x_x_xxx_.____xxx____x_xxxx____x_x(_pageCanvas, new ___x_x___xxx_xxxxxx_x___(___x_x___xxx_xxxxxx_x___.____x_____x_xx__x__xx_._x__xx__xxxx__xx_xx___xx,
                400, 0, 100, OnTransitionFinished, OnTransitionStep));
        }

        private void OnTransitionStep(object state)
        {
            var progress = (double)state;
            
            var currentX = Interpolate(_currentPageStartX, _currentPageEndX, progress);
            _x__x_x______xx__xxx__x._xx___x_x_x__xx__x____xx(_pageCanvas, _currentPage, GetPageBounds(_currentPage, currentX));
            _x__x_x______xx__xxx__x._xx___x_x_x__xx__x____xx(_pageCanvas, _currentPageOverlay, GetPageBounds(_currentPage, currentX));
            _currentPageOverlay.Opacity = progress / 100;
            
            var nextX = Interpolate(_nextPageStartX, _nextPageEndX, progress);
            _x__x_x______xx__xxx__x._xx___x_x_x__xx__x____xx(_pageCanvas, _nextPage, GetPageBounds(_nextPage, nextX));
            _x__x_x______xx__xxx__x._xx___x_x_x__xx__x____xx(_pageCanvas, _nextPageOverlay, GetPageBounds(_nextPage, nextX));
            _nextPageOverlay.Opacity = (100 - progress) / 100;
            
            var height = Interpolate(_startHeight, _endHeight, progress);
            _pageCanvas.HeightRequest = height;
            var contentSize = Content.Surface.GetPreferredSize(false);
            Height = contentSize.Height;
        }

        private void OnTransitionFinished()
        {
            _pageCanvas.RemoveChild(_currentPage);
            _pageCanvas.RemoveChild(_currentPageOverlay);
            _pageCanvas.RemoveChild(_nextPageOverlay);

            _currentPage = _nextPage;
            _nextPage = null;
            
            ProcessNextTransition();
        }

        private void ProcessNextTransition()
        {
            lock (_syncRoot)
            {
                if (_pendingTransitions.Count > 0)
                {
                    var transition = _pendingTransitions.Dequeue();
                    StartTransition(transition.Item1, transition.Item2);
                    return;
                }
                _isAnimating = false;
            }
        }

        protected override bool OnCloseRequested()
        {
            if (_xxx__xx_xxxx___x_xx__x && __x_x_xx____x____xx_x_x._xx__x_xxx__xx__xx___x.__x_x_xxx_xxxx_xx___xx_x(
                    _x__x__x_xx_x__x_x.GetText(Decode("ÏâòûàÈÚÎ¨§¡ø\u009B\u0096\u008E\u0097\u00ADsanzOAZGP2\"=\u00193\u0004\u0003\u001F",""),0,false),
                    _x__x__x_xx_x__x_x.GetText(Decode("HgyFoUQK/\":u$\u001B\u0015\u0012*÷åòöóÍÞÃÔ¶®¡\u0095\u008F\u0080\u0087\u009B","RH\u0011b1Ç"),1,false),
                    new[]
                    {
                        _x__x__x_xx_x__x_x.GetText(Decode("+\u0006\u001EçÌôþêÌÃÝ\u0094\u008D§¨¿³",",\u0006\u00029rà°"),0,false),
                        _x__x__x_xx_x__x_x.GetText(Decode("",""),0,false)
                    }) == 
                _x__x__x_xx_x__x_x.GetText(Decode("[VNW|$.:<3\rD=\u0017\u0018ïã","ê\u0010HÙÅZù"),0,false))
            {
                return false;
            }
            
            lock (_syncRoot)
            {
                _isClosing = true;
            }
            
            __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__x_xxxx_x___xx_xx_x_x_x = true;
            if (__x_xx____xxx_x__xx___x.__x__x_xx_xx______xx___x == null)
            {
                __x_xx____xxx_x__xx___x.__x____xx__xx__xxx__x__x(null).Show();
            }
            
            return base.OnCloseRequested();
        }
    }
}
