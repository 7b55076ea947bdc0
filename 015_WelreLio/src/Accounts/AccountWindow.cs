/*
 * Builds and runs the account window, a themed window whose account pages (login, account
 * creation, password reset, confirmation and account list) are swapped inside one canvas host by a
 * sliding, fading animation. The constructor builds a server connector for the given brain, lays
 * out a logo, an error row, a resend link, the page host and a brain caption, and then registers
 * each page with its preferred size. Once the window is shown, the first registered page is
 * placed, centred, on the UI thread. ShowPage starts a transition, or queues it while one is
 * running; the animator drives OnAnimationStep and then OnAnimationFinished, which starts the next
 * queued transition. Closing sets a flag under the same lock, and StartTransition checks that flag
 * before it does anything.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CalsaVia.Utilities;
using Ixlerio_Js.Runtime;
using Ixlerio_Js.Bindings;
using WelreLio.Desktop;
using WelreLio.UI;
using WelreLio.Platform.Sys.Threading;
using WelreLio.Platform.Drawing;
using WelreLio.Views.Transitions;
using WelreLio.Resources;
using WelreLio.Diagnostics;
using WelreLio.Client;
using WelreLio.Client.Brains;
using WelreLio.Client.ServerLogic;
using WelreLio.Windows;
using WelreLio.Controls;
using WelreLio.Themes;
using WelreLio.Images;
using WelreLio.Common;
using WelreLio.Common.Results;
using WelreLio.Platform.Sys;
using WelreLio.Desktop.Services;
using WelreLio.Views.Layout.Helpers;
using WelreLio.Platform.Utilities;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Accounts
{
    public class AccountWindow : ThemedWindow
    {
        /// <summary>
        /// Public layout constant available to the pages.
        /// </summary>
        public const int ContentMargin = 28;

        /// <summary>
        /// Set once under _syncRoot when a close goes ahead, so that no further transition starts.
        /// </summary>
        bool _isClosing;
        /// <summary>
        /// True from the moment ShowPage starts a transition until the queue is empty; guarded by
        /// _syncRoot.
        /// </summary>
        bool _isAnimating;
        readonly object _syncRoot = new object();

        public WelreLio.Client.ServerLogic.ServerLogicConnector Connector { get; private set; }
        public WelreLio.Client.Brains.BrainInfo Brain { get; private set; }
        
        /// <summary>
        /// Requests that arrive during an animation wait here in arrival order, each as a page type
        /// and a direction.
        /// </summary>
        Queue<Tuple<Type, SlideDirection>> _pendingTransitions = new Queue<Tuple<Type, SlideDirection>>();
        /// <summary>
        /// Pages and their preferred sizes are keyed by the type they were registered under;
        /// GetPageBounds looks sizes up by the page's runtime type.
        /// </summary>
        Dictionary<Type, Widget> _pages = new Dictionary<Type, Widget>();
        Dictionary<Type, Size> _pageSizes = new Dictionary<Type, Size>();

        /// <summary>
        /// Background-coloured covers laid over the outgoing and incoming pages, so their opacity
        /// can fade each page out or in.
        /// </summary>
        Canvas _currentOverlay = new Canvas() { BackgroundColor = ThemeColors.WindowBackground };
        Canvas _nextOverlay = new Canvas() { BackgroundColor = ThemeColors.WindowBackground };
        Widget _currentPage;
        Widget _nextPage;
        /// <summary>
        /// Start and end positions computed by StartTransition and interpolated on every animation
        /// step.
        /// </summary>
        double _currentStartX, _currentEndX, _nextStartX, _nextEndX, _startHeight, _endHeight;
        Canvas _pageHost;
        Label _errorLabel;
        Button _errorActionButton;
        string _errorActionUrl;
        LinkLabel _resendLink;
        Label _brainLabel;
        /// <summary>
        /// Id passed to the server when the resend link is clicked; set by ShowResendConfirmation.
        /// </summary>
        Guid _unconfirmedUserId;
        public bool RequireLogin { get; set; }
        public Guid UserId { get; set; }

        /// <summary>
        /// Clearing the message hides both the action button and the resend link, while setting
        /// text leaves their visibility as it is.
        /// </summary>
        public string ErrorMessage
        {
            get => _errorLabel.Text; set
            {
                _errorLabel.Text = value;
                if (string.IsNullOrEmpty(value))
                {
                    _errorActionButton.Visible = false;
                    _resendLink.Visible = false;
                }
            }
        }

        /// <summary>
        /// An empty or null label hides the button; otherwise the URL is kept for the button's
        /// Clicked handler, which opens it in the browser.
        /// </summary>
        public void SetErrorAction(string label, string url)
        {
            if (string.IsNullOrEmpty(label))
            {
                _errorActionButton.Visible = false;
                return;
            }
            _errorActionButton.Visible = true;
            _errorActionButton.Label = label;
            _errorActionUrl = url;
        }

        /// <summary>
        /// Only records the id and shows the link; the request is sent when the link is clicked.
        /// </summary>
        public void ShowResendConfirmation(Guid userId)
        {
            _unconfirmedUserId = userId;
            _resendLink.Visible = true;
        }

        public AccountWindow(WelreLio.Client.Brains.BrainInfo brain) : this(brain, "")
        {
        }

        /// <summary>
        /// The connection info is built with null credentials, and the connector with Guid.Empty as
        /// its id.
        /// </summary>
        public AccountWindow(WelreLio.Client.Brains.BrainInfo brain, string userName)
        {
            Brain = brain;
            var connectionInfo = DesktopApp.ConnectionInfoProvider.GetConnectionInfo(brain, (WelreLio.Client.Brains.BrainCredentials)null);

            var connectorFactory = DesktopApp.Services.Resolve<WelreLio.Client.ServerLogic.IServerLogicConnectorFactory>();

            Connector = connectorFactory.CreateConnector(connectionInfo, Guid.Empty);

            var content = new VBox
            {
                BackgroundColor = ThemeColors.WindowBackground
            };

            // The logo image depends on whether DesktopApp.HasAccounts is set.
            var imageName = DesktopApp.HasAccounts ? DecodeString("\t\u000C\u000E0\u000Báîà»ØÆÙÚÌÐ¶ã\u009D¶\u0083\u008E\u0095\u0084ÐQhxxMDUs_7'}*\u000F\u000F", "") : DecodeString("î©\u00AD\u008D¤¼\u008D\u0085Ü½d{dbrT\u0005{T! +&r4\u000F\u001D\u001B\u0010ëèºëÌÎ", "Í¯OíúMò");

            var logo = new ImageView(DesktopApp.ImageLoader.Load(ResourceImages.GetPath(imageName)))
            {
                HeightRequest = 100,
                MarginTop = 20,
                HorizontalPlacement = WidgetPlacement.Center,
            };

            _pageHost = new Canvas
            {
                HorizontalPlacement = WidgetPlacement.Fill,
                VerticalPlacement = WidgetPlacement.Fill,
                MarginBottom = 10
            };

            // The error text is drawn bold in red (255, 50, 50).
            _errorLabel = new ThemedLabel() { TextColor = Color.FromBytes(255, 50, 50) };
            _errorLabel.Font = _errorLabel.Font.WithWeight(FontWeight.Bold);

            _errorActionButton = new ThemedButton(DecodeString("", "Éõ\u008B\u009CØn")) { Visible = false };

            _errorActionButton.Clicked += (sender, e) =>
            {
                Browser.Open(_errorActionUrl, true);
            };

            _resendLink = new LinkLabel(Localizer.GetText(DecodeString("îØÙÓ©ªú\u009A\u0097\u009D\u0098\u0092\u0090rdwzV@_Y\u0010\u0017) ?\u000F\u000C.\u0015\tíýóíÉÈÀðÑ¢£½", "é³\u000B\u0002oXg·þ"), 0, false))
            {
                Visible = false,
                HorizontalPlacement = WidgetPlacement.Center
            };

            // The task is not awaited, so the handler returns at once and the result is applied to
            // ErrorMessage later.
            _resendLink.NavigateToUrl += (sender, e) =>
            {
                ResendConfirmationAsync();
            };

            var errorRow =  new HBox
            {
                HeightRequest = 40
            };
            errorRow.PackStart(_errorLabel);
            errorRow.PackStart( _errorActionButton);
            errorRow.HorizontalPlacement = WidgetPlacement.Center;

            // The format string receives Brain.Name and Brain.Location as its two arguments.
            _brainLabel = new ThemedLabel()
            {
                HorizontalPlacement = WidgetPlacement.Center,
                MarginBottom = 10,
                TextColor = Colors.Gray,
                Text = string.Format(DecodeString("'S\u0017QP\u0004·ð½", "på\u00A0e¦"), Brain.Name, Brain.Location)
            };

            content.PackStart(logo);
            content.PackStart(errorRow);
            content.PackStart(_resendLink);
            content.PackStart(_pageHost, true);
            content.PackStart(_brainLabel);

            // Order matters: OnShown places the first entry of _pages as the starting page.
            // Registering the same type twice would throw from Dictionary.Add.
            RegisterPage(new LoginPage(this, userName));
            RegisterPage(new CreateAccountPage(this));
            RegisterPage(new ResetPasswordPage(this));
            RegisterPage(new ConfirmationPage(this));
            RegisterPage(new AccountListPage(this));

            // Starting size only; OnShown and each animation step later set Height from the
            // content's preferred height.
            Height = 380;
            Width = 460;

            Content = content;
            Padding = 0;
        }

        /// <summary>
        /// On success, the message is set to a localized text. On failure, the first server error
        /// is shown, or an empty string if there is none, which also hides the link and the action
        /// button.
        /// </summary>
        private async Task ResendConfirmationAsync()
        {

            var result = await Connector.ResendConfirmationAsync(_unconfirmedUserId);

            if (result.IsSuccess())
            {
                ErrorMessage = Localizer.GetText("", 0, false);
            }
            else
            {
                ErrorMessage = result.Errors?.FirstOrDefault() ?? "";
                return;
            }
        }

        /// <summary>
        /// The shift is the sum of the key's first four chars. Because % binds tighter than ^, each
        /// char is XORed with (x + i*7) % 255. For example, if x were 300, the char at index 2
        /// would be XORed with (300 + 14) % 255 = 59.
        /// </summary>
        private static string DecodeString(string text, string key) { char x = (char)(key[0] + key[1] + key[2] + key[3]); char[] ch = text.ToCharArray(); for (int i = 0; i < ch.Length; i++) { ch[i] = (char)(ch[i] ^ (x + (i * 7)) % 255); } return new string(ch); }

        /// <summary>
        /// Every registered page and both overlays are disposed whatever the value of disposing,
        /// including pages that are not currently attached to the host.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            foreach (var page in _pages.Values)
            {
                page.Dispose();
            }
            _currentOverlay.Dispose();
            _nextOverlay.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// The size is measured once at registration and reused for every later layout and
        /// animation of that page.
        /// </summary>
        void RegisterPage<T>(T page) where T : Widget
        {
            _pages.Add(typeof(T), page);

            _pageSizes.Add(typeof(T), page.Surface.GetPreferredSize(false));
        }

        /// <summary>
        /// The work runs through Task.Run and then goes back onto the UI thread with
        /// Application.Invoke. If the host is not loaded yet, the method returns without placing a
        /// page. The page is centred: a 460-wide host and a 400-wide page give left = (460 - 400) /
        /// 2 = 30.
        /// </summary>
        protected override void OnShown()
        {
            base.OnShown();

            TaskLogging.EnableExceptionLogging(Task.Run(() =>
            {
                Xwt.Application.Invoke(() =>
                {
                    if (!CanvasHelper.IsLoaded(_pageHost)) return;
                    _currentPage = _pages.First().Value;
                    Size pageSize = _pageSizes[_currentPage.GetType()];
                    _pageHost.WidthRequest = Width;
                    _pageHost.HeightRequest = pageSize.Height;

                    var hostBounds = _pageHost.ScreenBounds;
                    var hostSize = hostBounds.Size;
                    var left = (hostSize.Width - pageSize.Width) / 2;

                    CanvasHelper.AddChildSafe(_pageHost, _currentPage);
                    CanvasHelper.SetChildBoundsSafe(_pageHost, _currentPage, GetPageBounds(_currentPage, left));

                    Xwt.Size preferredSize = Content.Surface.GetPreferredSize(false);
                    Height = preferredSize.Height;
                }, true);
            })
                           );
        }

        /// <summary>
        /// Pages always sit at the top of the host (y = 0), at their registered size; only x
        /// varies.
        /// </summary>
        private Rectangle GetPageBounds(Widget page, double x)
        {
            var size = _pageSizes[page.GetType()];
            return new Rectangle(x, 0, size.Width, size.Height);
        }

        /// <summary>
        /// Percent runs from 0 to 100. For example, from 0 to -400 at 25 gives 0 + (-400) * 0.25 =
        /// -100.
        /// </summary>
        private double Interpolate(double from, double to, double percent)
        {
            double range = to - from;
            double offset = range * (percent / 100);
            return from + offset;
        }

        /// <summary>
        /// If a transition is already running, the request is queued and the method returns.
        /// Otherwise the flag is set and the transition starts while the lock is still held.
        /// </summary>
        public void ShowPage<T>(SlideDirection direction)
        {
            lock (_syncRoot)
            {
                if (_isAnimating)
                {
                    _pendingTransitions.Enqueue(new Tuple<Type, SlideDirection>(typeof(T), direction));
                    return;
                }
                _isAnimating = true;
                StartTransition(typeof(T), direction);
            }
        }

        /// <summary>
        /// Returns at once if the window is closing. A request for the page already on screen is
        /// skipped and the queue moves on. Forward slides the current page off to the left (to
        /// -width) and brings the next page in from the right edge. Backward does the mirror image.
        /// In both cases the next page ends up centred, at (hostWidth - nextWidth) / 2.
        /// </summary>
        private void StartTransition(Type pageType, SlideDirection direction)
        {
            lock (_syncRoot)
            {
                if (_isClosing) return;
            }
            _nextPage = _pages[pageType];

            if (_nextPage == _currentPage)
            {
                _nextPage = null;
                ProcessNextTransition();
                return;
            }

            var currentBounds = _pageHost.GetChildBounds(_currentPage);
            Xwt.Size  nextSize = _pageSizes[_nextPage.GetType()];

            _currentStartX = currentBounds.X;

            if (direction == SlideDirection.Forward)
            {
                _currentEndX = ( currentBounds.Width * -1);
                _nextStartX = ( _pageHost.ScreenBounds.Width);
                _nextEndX = ( _pageHost.ScreenBounds.Width - nextSize.Width) / 2;
            }

            else if (direction == SlideDirection.Backward)
            {
                _currentEndX = ( _pageHost.ScreenBounds.Width);
                _nextStartX = ( nextSize.Width * -1);
                _nextEndX = ( _pageHost.ScreenBounds.Width - nextSize.Width) / 2;
            }

            // The host height animates from its current height to the next page's registered
            // height.
            _startHeight = (_pageHost.ScreenBounds.Height);
            _endHeight = nextSize.Height;

            // The next page and its overlay start at the host's right edge for the first layout;
            // the first animation step moves them to _nextStartX.
            _pageHost.AddChild(_nextPage); 
            CanvasHelper.SetChildBoundsSafe(_pageHost, _nextPage, GetPageBounds(_nextPage,  _pageHost.ScreenBounds.Width));

            _currentOverlay.Opacity = 0;
            _pageHost.AddChild(_currentOverlay);
            CanvasHelper.SetChildBoundsSafe(_pageHost, _currentOverlay, _pageHost.GetChildBounds(_currentPage));

            _nextOverlay.Opacity = (100);
            _pageHost.AddChild(_nextOverlay);
            CanvasHelper.SetChildBoundsSafe(_pageHost, _nextOverlay, GetPageBounds(_nextPage, _pageHost.ScreenBounds.Width));

            // The animation runs for 400 with ease-in-out, from 0 to 100, and passes each progress
            // value to OnAnimationStep.
            DesktopApp.Animator.Start(_pageHost,
                new PropertyAnimation(PropertyAnimation.EasingKind.EaseInOut, 400, 0, 100, new Action(OnAnimationFinished),
                new Action<object>(OnAnimationStep)));
        }

        /// <summary>
        /// The outgoing overlay fades from 0 to 1 to hide the current page, while the incoming
        /// overlay fades from 1 to 0 to reveal the next page. Each overlay moves with its own page.
        /// At percent 50, the next overlay's opacity is (100 - 50) / 100 = 0.5.
        /// </summary>
        void OnAnimationStep(object progress)
        {
            double percent = (double)progress;
            var currentX = Interpolate(_currentStartX, _currentEndX, percent);

            CanvasHelper.SetChildBoundsSafe(_pageHost, _currentPage, GetPageBounds(_currentPage, currentX));

            CanvasHelper.SetChildBoundsSafe(_pageHost, _currentOverlay, GetPageBounds(_currentPage, currentX));
            _currentOverlay.Opacity = percent / 100;

            double nextX = Interpolate(_nextStartX, _nextEndX, percent);

            CanvasHelper.SetChildBoundsSafe(_pageHost, _nextPage, GetPageBounds(_nextPage, nextX));

            CanvasHelper.SetChildBoundsSafe(_pageHost, _nextOverlay, GetPageBounds(_nextPage, nextX));
            _nextOverlay.Opacity = (100 - percent) / 100;

            double height = Interpolate(_startHeight, _endHeight, percent);
            _pageHost.HeightRequest = height;

            // Refits the window height to the content at every step, as the host height changes.
            Xwt.Size preferredSize = Content.Surface.GetPreferredSize(false);
            Height = preferredSize.Height;
        }

        /// <summary>
        /// Removes the old page and both overlays, promotes the next page to current, and then
        /// continues with the queue.
        /// </summary>
        void OnAnimationFinished()
        {
            _pageHost.RemoveChild(_currentPage);
            _pageHost.RemoveChild(_currentOverlay);
            _pageHost.RemoveChild(_nextOverlay);
            _currentPage = _nextPage;
            _nextPage = null;

            ProcessNextTransition();
        }

        /// <summary>
        /// _isAnimating is cleared only when the queue is empty, so queued requests run one after
        /// another without any ShowPage call slipping in between.
        /// </summary>
        private void ProcessNextTransition()
        {
            lock (_syncRoot)
            {
                if (_pendingTransitions.Count > 0)
                {
                    Tuple<Type, SlideDirection> next = _pendingTransitions.Dequeue();
                    StartTransition(next.Item1, next.Item2);
                    return;
                }

                _isAnimating = false;
            }
        }

        /// <summary>
        /// When a login is required, the close is cancelled if the button chosen in the message box
        /// matches the compared localized label.
        /// </summary>
        protected override bool OnCloseRequested()
        {
            if (RequireLogin && DesktopApp.MessageBox.Show(Localizer.GetText(DecodeString("0\u000Fáî×ýÉÓÇÚÒí\u008C£½º²\u009F\u009D\u009AoXtijO_QH\u000E&7>0", ""), 0, false), Localizer.GetText(DecodeString("", "@ûi\u001Axf"), 1, false), new string[]{Localizer.GetText(DecodeString("\0?1>'\r\u0019\u0003\u0017êâ½ÖÎÏÆØ", "ª\u0013Ô³ó½û"), 0, false), Localizer.GetText(DecodeString("ãÞÖß\u0084¬¦¢´\u008B\u0085Üªja\u007FBoMJ^", "XfûêR(.\r®"), 0, false)}) == Localizer.GetText(DecodeString("1\u000CàéÖþÈÜÆÙÓê\u0087½¾\u0089\u0089", "^jò»c\u008E*x"), 0, false))
            {
                return false;
            }

            // Setting this under the lock stops any queued or later transition from starting.
            lock (_syncRoot)
            {
                _isClosing = true;
            }

            DesktopApp.StartupState.AccountWindowClosed = true;

            // Opens a main window if there is none.
            if (MainWindows.Current == null)
            {
                MainWindows.Create(null).Show();
            }

            return base.OnCloseRequested();
        }

        /// <summary>
        /// Does the same first-page placement as OnShown, posted directly to the UI thread without
        /// a background task.
        /// </summary>
        void ShowInitialPage()
        {
            Xwt.Application.Invoke(() =>
            {
                if (!CanvasHelper.IsLoaded(_pageHost)) return;
                _currentPage = _pages.First().Value;
                Size pageSize = _pageSizes[_currentPage.GetType()];
                _pageHost.WidthRequest = Width;
                _pageHost.HeightRequest = pageSize.Height;

                var hostBounds = _pageHost.ScreenBounds;
                var hostSize = hostBounds.Size;
                var left = (hostSize.Width - pageSize.Width) / 2;

                CanvasHelper.AddChildSafe(_pageHost, _currentPage);
                CanvasHelper.SetChildBoundsSafe(_pageHost, _currentPage, GetPageBounds(_currentPage, left));

                Xwt.Size preferredSize = Content.Surface.GetPreferredSize(false);
                Height = preferredSize.Height;
            }, true);
        }
    }
}
