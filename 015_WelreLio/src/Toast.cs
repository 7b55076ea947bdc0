/*
 * Runs a status window that shows a header image, a status line with an optional action button, a
 * link that runs a connection test, and a canvas area that slides between panel widgets. The
 * constructor registers each panel by its type together with its preferred size, and OnShown
 * places the first registered panel centred in the canvas. ShowToast either starts a horizontal
 * slide at once or queues it while another slide runs. HandleAnimate sets up start and end
 * positions, HandleAnimation moves both panels and resizes the window on each frame, and
 * FinishAnimation makes the incoming panel current and drains the queue. Once closing begins,
 * _Started blocks any further slides.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xwt;
using Xwt.Drawing;

namespace WelreLio
{
    public class Toast : BaseWindow
    {
        public const int ToastHeight = 28;
        private readonly object lockObj = new object();
        /// <summary>
        /// Pending slide requests, kept in arrival order; they are read only under lockObj, from
        /// HandleQueue.
        /// </summary>
        private Queue<Tuple<Type, Animations>> queue = new Queue<Tuple<Type, Animations>>();
        /// <summary>
        /// Panels and their preferred sizes, both keyed by the panel's runtime type; ToFullSize and
        /// HandleAnimate look sizes up with GetType(), so the key must be the concrete type.
        /// </summary>
        private Dictionary<Type, Xwt.Widget> toasts = new Dictionary<Type, Xwt.Widget>();
        private Dictionary<Type, Size> sizes = new Dictionary<Type, Size>();
        /// <summary>
        /// Covers painted in the window background colour. One is laid over the outgoing panel and
        /// the other over the incoming one, and their opacity is changed during a slide.
        /// </summary>
        private Canvas toastCanvasTemp = new Canvas() { BackgroundColor = AppColors.WindowBackground };
        private Canvas toastCanvasAnimation = new Canvas() { BackgroundColor = AppColors.WindowBackground };

        /// <summary>
        /// True from the start of a slide until the queue is empty. While it is set, ShowToast only
        /// queues requests.
        /// </summary>
        bool _Animating;
        /// <summary>
        /// Set when closing begins. HandleAnimate then returns early and never clears _Animating,
        /// so every later request stays queued.
        /// </summary>
        bool _Started;

        Xwt.Widget _FirstToast;
        Xwt.Widget target;
        private Canvas _cnv_animation;
        Label label_status;
        Button button_cancel;
        string button_cancel_url;
        Xwt.LinkLabel link_message;
        Label label_hint;
        Guid _TemplateId;

        /// <summary>
        /// Slide geometry for the current animation: outgoing X start/end, incoming X start/end
        /// (target, init_pos) and canvas height start/end. HandleAnimate fills these and
        /// HandleAnimation reads them.
        /// </summary>
        double m_animation_from;
        double m_animation_to;
        double m_animation_target;
        double m_target_init_pos;
        double m_animation_height_source;
        double m_animation_height_target;

        public IServerLogicConnector Controller
        {
            get; private set;
        }

        public Brainz CurrentBrain
        {
            get; private set;
        }

        public Guid BrainId
        {
            get;
            set;
        }

        public bool AutoCloseOnDone
        {
            get;
            set;
        }

        /// <summary>
        /// Setting an empty status also hides the action button and the message link. A non-empty
        /// value does not show them again.
        /// </summary>
        public string Status
        {
            get
            {
                return label_status.Text;
            }
            set
            {
                label_status.Text = value;
                if (string.IsNullOrEmpty(value))
                {
                    button_cancel.Visible = false;
                    link_message.Visible = false;
                }
            }
        }

        /// <summary>
        /// An empty label hides the button and keeps the previous URL. Otherwise the click handler
        /// opens the given URL.
        /// </summary>
        public void SetButtonCancel(string label, string url)
        {
            if(string.IsNullOrEmpty(label))
            {
                button_cancel.Visible = false;
                return;
            }
            button_cancel.Visible = true;
            button_cancel.Label = label;
            button_cancel_url = url;
        }

        /// <summary>
        /// Stores the template id that the message link passes to the connection test when it is
        /// clicked.
        /// </summary>
        public void SetMessage(Guid templateId)
        {
            _TemplateId = templateId;
            link_message.Visible = true;
        }

        public Toast(Brainz brainz) : this(brainz, "")
        {
        }

        public Toast(Brainz brainz, string status)
        {
            CurrentBrain = brainz;
            // The controller is built from the system facilities for this brain, using an empty
            // Guid as the second argument.
            var logic = core.cLogic.GetSystemFacilities(brainz, null);

            Controller = core.cIoc.Get<IServerLogicConnectorFactory>().Get(logic, Guid.Empty);           

            var container = new VBox();
            container.BackgroundColor = AppColors.WindowBackground;

            // The header image resource is chosen by whether the core runs on premise.
            var path = core.IsOnPremise ? DecodeString("æÑ¥\u0085¼´µ\u008DÄµ\u009Dslzzl\rc\\YX#>z\u000C\u0007\u0005\u0013\u0018\u0013àÈòèÊ\u0086ßØÚ", "ÍBIY¢î©Ù!") : DecodeString("2\u0005\u00119ðèùù°áÉÀÑµ§¿ø\u0094\u0089\u008A\u0095\u009Cr&XsqGD_\\n7 2", "±\u0083þ2÷+ë\u00A0");

            var image = new ImageView(core.cImaging.ToImage(ImageResources.GetImagesResource(path)))
            {
                HeightRequest = 100,
                MarginTop = 20,
                HorizontalPlacement = WidgetPlacement.Center,
            };

            _cnv_animation = new Canvas();
            _cnv_animation.HorizontalPlacement = WidgetPlacement.Fill;
            _cnv_animation.VerticalPlacement = WidgetPlacement.Fill;
            _cnv_animation.MarginBottom = 10;

            label_status = new EditableLabel();
            label_status.TextColor = Color.FromBytes(255, 50, 50);
            label_status.Font = label_status.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);

            button_cancel = new FlatButton(DecodeString("¼¾«©³¦", "")) { Visible = false };
            button_cancel.Clicked += (_, _1) =>
            {
                DesktopUtils.HandleUrl(button_cancel_url, true);
            };

            link_message = new LinkLabel(WelreLio.Desktop.XwtUtils.Loc(DecodeString("«ùªùÿù¦ùýª¬¦·ùÿ§£q£ÿøªüÿøÿ§Âásüÿú§ÿªÿö®·ª§¦·öª¦ü··ªüùšüû÷ù¨ö·ùâÿá·¦ùöÿø§¬ÿªáÿáª¬ªÿøáö§£", "ñ\u0005s[%"), 0, false)) { Visible = false };
            link_message.HorizontalPlacement = WidgetPlacement.Center;
            link_message.NavigateToUrl += (_, _1) =>
            {
                HandleStatus();
            };

            var loading = new HBox();
            loading.HeightRequest = 40;
            loading.PackStart(label_status);
            loading.PackStart(button_cancel);
            loading.HorizontalPlacement = WidgetPlacement.Center;

            label_hint = new EditableLabel();
            label_hint.HorizontalPlacement = WidgetPlacement.Center;
            label_hint.MarginBottom = 10;
            label_hint.TextColor = Colors.Gray;
            // The grey hint line is formatted from the brain's CredentialsAreValid and IsOnPremise
            // flags.
            label_hint.Text = string.Format(DecodeString("·ÿû¨úª¨©öªÆºýªÿþ¡þüåßýðÿåÆñÿÿõÙík£ÿì", ",B¡\u008C»\u009C²s\u0084\u001B¿¯uÔ"), CurrentBrain.CredentialsAreValid, CurrentBrain.IsOnPremise);

            container.PackStart(image);
            container.PackStart(loading);
            container.PackStart(link_message);
            container.PackStart(_cnv_animation, true);
            container.PackStart(label_hint);

            // Each panel type may be registered only once, because Dictionary.Add throws on a
            // duplicate key. ShowToast<T> works only for these types, and OnShown takes the first
            // entry enumerated from toasts as the initial panel.
            SetSize(new TestActionWidget(this, status));
            SetSize(new TransferInfo(this));
            SetSize(new EndpointCheckInfo(this));
            SetSize(new RateInfo(this));
            SetSize(new SyncUploadInfo(this));

            // These are starting values; OnShown and every animation frame reset Height from the
            // content's preferred size.
            Height = 380;
            Width = 460;
            Content = container;
            Padding = 0;
        }

        /// <summary>
        /// Builds a one-character key from the sum of the first four characters of p. Each
        /// character of s is then XORed with (k + i*7) % 255, where i is its index. The % binds
        /// before ^, so with k = 300 and i = 2 the mask is 314 % 255 = 59.
        /// </summary>
        static string DecodeString(string s, string p)
        {
            var k = (char)(p[0] + p[1] + p[2] + p[3]);
            var c = s.ToCharArray();
            for (int i = 0; i < c.Length; i++)
            {
                c[i] = (char)(c[i] ^ (k + i * 7) % 255);
            }
            return new string(c);
        }

        /// <summary>
        /// Tests the connection for the stored template id. On success it shows a localized
        /// message. On failure it shows the first error, or an empty status, which hides the button
        /// and link through the Status setter.
        /// </summary>
        async Task HandleStatus()
        {
            var res = await Controller.TestConnectionAsync(_TemplateId);
            if (res.Ok())
            {
                Status = WelreLio.Desktop.XwtUtils.Loc(DecodeString("\u00115\u0002\u0006\u001E\u001FQÇøàóÇÇÄÞÝ¤¸ºµ\u008FÆ®\u0095\u0089lzrnHGAsP%\">\n\u0005\t\u001A", ""), 0, false);
            }
            else
            {
                Status = res.Errors.FirstOrDefault() ?? "";
            }
        }

        /// <summary>
        /// Disposes every registered panel and both cover canvases, including panels not currently
        /// attached to the canvas.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            foreach (var child in toasts.Values)
            {
                child.Dispose();
            }
            toastCanvasTemp.Dispose();
            toastCanvasAnimation.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// The dictionary key is typeof(T). Because callers pass freshly constructed widgets, this
        /// equals the runtime type that later lookups use.
        /// </summary>
        void SetSize<T>(T surface) where T : Xwt.Widget
        {
            toasts.Add(typeof(T), surface);
            sizes.Add(typeof(T), surface.Surface.GetPreferredSize(false));
        }

        protected override void OnShown()
        {
            base.OnShown();
            // The layout work is moved off the show call and marshalled back to the UI thread. It
            // stops quietly if the animation canvas is not attached yet.
            VMExtensions.TaskUtils.EnableExceptionLogging(Task.Run(() =>
            {
                Application.Invoke(() =>
                {
                    if (!CanvasHelper.IsAttached(_cnv_animation))
                    {
                        return;
                    }

                    _FirstToast = toasts.First().Value;
                    var foregroundSize = sizes[_FirstToast.GetType()];
                    _cnv_animation.WidthRequest = Width;
                    _cnv_animation.HeightRequest = foregroundSize.Height;
                    var bounds = _cnv_animation.ScreenBounds.Size;
                    // Centres the panel horizontally. For example, a 460-wide canvas and a
                    // 300-wide panel give x = 80.
                    double x = (bounds.Width - foregroundSize.Width) / 2;
                    CanvasHelper.EnsureChild(_cnv_animation, _FirstToast);
                    CanvasHelper.SetChildBounds(_cnv_animation, _FirstToast, ToFullSize(_FirstToast, x));
                    // The window height follows the content's preferred height, now that the
                    // canvas has been sized to the first panel.
                    var newHeight = Content.Surface.GetPreferredSize(false);
                    Height = newHeight.Height;
                }, true);
            }));
        }

        /// <summary>
        /// Returns the widget's registered size at the given X and Y = 0. Slides only move panels
        /// horizontally.
        /// </summary>
        Rectangle ToFullSize(Xwt.Widget widget, double x)
        {
            var size = sizes[widget.GetType()];
            return new Rectangle(x, 0, size.Width, size.Height);
        }

        /// <summary>
        /// Linear interpolation with percentage on a 0–100 scale. For example, from 10 to -200 at
        /// 25 gives delta -52.5 and a result of -42.5.
        /// </summary>
        double GetPercentageOf(double from, double to, double percentage)
        {
            double delta = (to - from) * (percentage / 100);
            return from + delta;
        }

        /// <summary>
        /// Shows a toast
        /// </summary>
        /// <typeparam name="T">Xwt.Widget type of the toast to show</typeparam>
        public void ShowToast<T>(Animations animation)
        {
            // Monitor locks are re-entrant, so HandleAnimate and HandleQueue can take lockObj
            // again on the same thread while it is held here.
            lock (lockObj)
            {
                if (_Animating)
                {
                    queue.Enqueue(new Tuple<Type, Animations>(typeof(T), animation));
                    return;
                }
                _Animating = true;
                HandleAnimate(typeof(T), animation);
            }
        }

        private void HandleAnimate(Type type, Animations animation)
        {
            lock (lockObj)
            {
                if (_Started)
                {
                    return;
                }
            }
            // toasts[type] throws KeyNotFoundException for a type the constructor did not
            // register. Requesting the panel already shown skips the slide and moves on to the
            // next queued request.
            target = toasts[type];
            if (target == _FirstToast)
            {
                target = null;
                HandleQueue();
                return;
            }

            Rectangle srcInitPos = _cnv_animation.GetChildBounds(_FirstToast);
            Size targetSzie = sizes[target.GetType()];

            m_animation_from = srcInitPos.X;
            // For In, the current panel exits to the left (to -width) and the new one enters from
            // the right edge. For Out, the current panel exits to the right edge and the new one
            // enters from -width. Either way the new panel ends centred.
            if (animation == Animations.In)
            {
                m_animation_to = srcInitPos.Width * -1;
                m_animation_target = _cnv_animation.ScreenBounds.Width;
                m_target_init_pos = (_cnv_animation.ScreenBounds.Width - targetSzie.Width) / 2;
            }
            else if (animation == Animations.Out)
            {
                m_animation_to = _cnv_animation.ScreenBounds.Width;
                m_animation_target = targetSzie.Width * -1;
                m_target_init_pos = (_cnv_animation.ScreenBounds.Width - targetSzie.Width) / 2;
            }
            m_animation_height_source = _cnv_animation.ScreenBounds.Height;
            m_animation_height_target = targetSzie.Height;

            // The incoming panel is placed at the right edge. HandleAnimation moves it to its
            // start position on the first frame.
            _cnv_animation.AddChild(target);
            CanvasHelper.SetChildBounds(_cnv_animation, target, ToFullSize(target, _cnv_animation.ScreenBounds.Width));

            toastCanvasTemp.Opacity = 0;
            _cnv_animation.AddChild(toastCanvasTemp);
            CanvasHelper.SetChildBounds(_cnv_animation, toastCanvasTemp, _cnv_animation.GetChildBounds(_FirstToast));

            toastCanvasAnimation.Opacity = 100;
            _cnv_animation.AddChild(toastCanvasAnimation);
            CanvasHelper.SetChildBounds(_cnv_animation, toastCanvasAnimation, ToFullSize(target, _cnv_animation.ScreenBounds.Width));

            // FinishAnimation runs at the end of the slide and HandleAnimation runs on each frame,
            // receiving a progress value that it treats as a 0–100 percentage.
            core.cAnimator.Animate(_cnv_animation, new LoadingAnimationAction(LoadingAnimationAction.AType.Horizontal, 400, 0, 100, FinishAnimation, HandleAnimation
            ));
        }

        private void HandleAnimation(object obj)
        {
            // The frame value is unboxed straight to double, so the animator must pass a boxed
            // double.
            double animationPercentage = (double)obj;

            double x = GetPercentageOf(m_animation_from, m_animation_to, animationPercentage);

            CanvasHelper.SetChildBounds(_cnv_animation, _FirstToast, ToFullSize(_FirstToast, x));
            CanvasHelper.SetChildBounds(_cnv_animation, toastCanvasTemp, ToFullSize(_FirstToast, x));

            // The cover over the outgoing panel fades from 0 to 1 while the cover over the
            // incoming panel fades from 1 to 0. Both follow their panels' positions.
            toastCanvasTemp.Opacity = animationPercentage / 100;
            // To
            double y = GetPercentageOf(m_animation_target, m_target_init_pos, animationPercentage);
            CanvasHelper.SetChildBounds(_cnv_animation, target, ToFullSize(target, y));
            CanvasHelper.SetChildBounds(_cnv_animation, toastCanvasAnimation, ToFullSize(target, y));
            toastCanvasAnimation.Opacity = (100 - animationPercentage) / 100;

            // The canvas height moves from its starting height to the incoming panel's height, and
            // the window is resized to the new content height on every frame.
            double newHeight = GetPercentageOf(m_animation_height_source, m_animation_height_target, animationPercentage);
            _cnv_animation.HeightRequest = newHeight;
            var contentSize = Content.Surface.GetPreferredSize(false);
            Height = contentSize.Height;
        }

        private void FinishAnimation()
        {
            // The outgoing panel and both covers are removed from the canvas but not disposed, so
            // they can be reused in the next slide.
            _cnv_animation.RemoveChild(_FirstToast);
            _cnv_animation.RemoveChild(toastCanvasTemp);
            _cnv_animation.RemoveChild(toastCanvasAnimation);

            _FirstToast = target;
            target = null;
            HandleQueue();
        }

        /// <summary>
        /// Starts the next queued slide if there is one; otherwise it clears _Animating so that
        /// ShowToast animates immediately again.
        /// </summary>
        private void HandleQueue()
        {
            lock (lockObj)
            {
                if (queue.Count > 0)
                {
                    var tuple = queue.Dequeue();
                    HandleAnimate(tuple.Item1, tuple.Item2);
                }
                else
                {
                    _Animating = false;
                }
            }
        }

        protected override bool OnCloseRequested()
        {
            // When AutoCloseOnDone is set, the user is asked a question. If the returned answer
            // matches the compared localized option, returning false keeps the window open.
            if (AutoCloseOnDone && core.cDialogs.AskQuestion(
                WelreLio.Desktop.XwtUtils.Loc(DecodeString("n]SX\u0001/;-\t\u0008\0[:ñïôÌíÏÌØé§¸¥¾¬\u0080\u009F¿\u0095e`~", "K,Ãì{öqq\u0013`JðÈtî"), 0, false),
                WelreLio.Desktop.XwtUtils.Loc(DecodeString("r", "Ûç[\u0098D\u001191\"\u001B¸"), 1, false),
                new string[]
                {
                    WelreLio.Desktop.XwtUtils.Loc(DecodeString("ìÃÝÚ\u0083©½¯\u008B\u0086\u009EÙ²ij}u", "S¥\u00810CCØø"), 0, false),
                    WelreLio.Desktop.XwtUtils.Loc(DecodeString("", ""), 0, false)
                }) == WelreLio.Desktop.XwtUtils.Loc(DecodeString("ºvnw\\DNZ\\S-d\u001D78\u000F\u0003", "\u009E!¯\u008DfbAU`1"), 0, false))
            {
                return false;
            }

            lock (lockObj)
            {
                // Setting this under lockObj stops any queued slide from starting after the window
                // begins closing.
                _Started = true;
            }
            core.cAppState.IsReturningToMain = true;
            // Flags the return to the main window and creates and shows it if it does not already
            // exist, then lets the base class close this window.
            if (AppWindows.MainWindow == null)
            {
                AppWindows.CreateMainWindow(null).Show();
            }

            return base.OnCloseRequested();
        }
    }
}
