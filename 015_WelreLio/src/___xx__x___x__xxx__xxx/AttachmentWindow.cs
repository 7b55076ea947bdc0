/*
 * Shows one attachment in a resizable window. The constructor gets a session object from a generic
 * factory, initialises it with the given info, builds a view on that session and puts the view on
 * a canvas that fills the window. ShowAttachment can later swap in another source, and the window
 * title follows it. Every window built this way joins a static set, which FocusedWindow scans for
 * the window that has focus. On close, the view is stopped before the session call runs.
 */
namespace WelreLio.___xx__x___x__xxx__xxx
{
    public class AttachmentWindow : Xwt.Window
    {
        public readonly WelreLio.___x__xx_xxx__x__xx_xx_.__x_x__x___xxx_x__ BrainSession;
        public readonly _x_xxx_xx_xx___x_xxxx AttachmentView;
        private Xwt.Canvas rootCanvas;
        /// <summary>
        /// The set is static, so all windows share it. The constructor adds each new window once it
        /// is fully set up.
        /// </summary>
        private static System.Collections.Generic.HashSet<AttachmentWindow> openWindows = new System.Collections.Generic.HashSet<AttachmentWindow>();

        public AttachmentWindow(WelreLio.___x__xx_xxx__x__xx_xx_.__xxx___x_xxxx____xxx___ brainInfo, WelreLio.Core.Model.IAttachmentSource attachmentSource)
        {
            // The order matters. The view needs the initialised session, BuildLayout adds that
            // view to the canvas, and ShowAttachment then loads the source with reload set to
            // false.
            BrainSession = _xx_____xx_xxxx_xx__xxx_.__xxx_x__xx__x__xx___x__.___xxxxx___xxx_____x_<WelreLio.___x__xx_xxx__x__xx_xx_.__x_x__x___xxx_x__>();
            BrainSession.___________x_xxxx_____(brainInfo, null);
            AttachmentView = new _x_xxx_xx_xx___x_xxxx(BrainSession, _x_x_xxxx_xxx_xxx_x____.___xxx__x___xxxxx_xx_xxx);
            BuildLayout();
            ShowAttachment(attachmentSource, false);

            openWindows.Add(this);
        }

        protected override void OnBoundsChanged(Xwt.BoundsChangedEventArgs args)
        {
            base.OnBoundsChanged(args);

            // On every window resize, this hands the view and the root canvas's current bounds to
            // the helper, so the view is placed again.
            XwtWidgetHelper.__x___xxx___xxxxx__(rootCanvas, AttachmentView, rootCanvas.Bounds);
        }

        void BuildLayout()
        {
            Width = 600;
            Height = 800;
            Padding = 0;
            Resizable = true;

            rootCanvas = new Xwt.Canvas
            {
                BackgroundColor = _x_x_____x____xx___xx_._xxxxx__x_x__x__xxxxx_x,
            };
            rootCanvas.AddChild(AttachmentView);
            Content = rootCanvas;
        }

        public void ShowAttachment(WelreLio.Core.Model.IAttachmentSource attachmentSource, bool reload)
        {
            // The final false is passed on every call, so only reload varies between the
            // constructor's first load and later calls.
            AttachmentView._x__xxx_____xxx__xx_xx_(attachmentSource, reload, false);

            Title = attachmentSource.__x_xx_x__x_x_xx__x___x;
        }

        protected override void OnClosed()
        {
            AttachmentView.__x__x___xxxx__xx_____();

            BrainSession.__x_xxxxxx_x____xx____x(true);

            base.OnClosed();
        }

        /// <summary>
        /// This makes the same view call as OnClosed but leaves the session and the window open.
        /// </summary>
        public void StopView()
        {
            AttachmentView.__x__x___xxxx__xx_____();
        }

        public static AttachmentWindow FocusedWindow
        {
            get
            {
                foreach(var window in openWindows)
                {
                    // Returns the first window in the set that reports focus. HashSet does not
                    // define its enumeration order, and the property returns null when no window
                    // has focus.
                    if (window.HasFocus) return window;
                }
                return null;
            }
        }
    }
}
