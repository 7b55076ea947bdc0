/*
 * Opens a resizable 600 by 800 window that hosts a single dialog widget on a coloured canvas. The
 * constructor gets a controller and initialises it with the given brain. It then builds the widget
 * on that controller, lays out the window and applies the attachment source, in that order.
 * Finally it adds the window to a static set. UpdateState passes the source on to the widget and
 * takes the window title from it. Closing calls the widget first and then the controller. The
 * static set lets FocusedWindow find whichever open window has focus.
 */
using Ixlerio._xxx__x_x__x_xxxx_xxxx;
using Newtonsoft.Json;
using OpenAI;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Core.DataExchange.Converters._xx_____xx_x_xxx_x____xx;
using static WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_;
using WelreLio.__x__xx____xx___x__xxxx_;
using WelreLio._x__xxxx__xxx__xxxx__x;
using WelreLio._x__xx_x_x_xx_xx_x_x___;
using WelreLio.WelreLioCore;
using WelreLio.WelreLioCore._xx_x__x___x__xxx__x__x.__xx___________xx__;
using WelreLio.__x__xx____xx___x__xxxx_._xxx_x_x_xxx_x____xx.__xx_x_x_x_xx_xx_xx_x__;
using WelreLio.__x__xx____xx___x__xxxx_._xxx_x_x_xxx_x____xx._xx____xxxx_x_xx____xx______;
using WelreLio.__x__xx____xx___x__xxxx_._xxx_x_x_xxx_x____xx._xx____xxxx_x_xx____xx.__xx_x__xxxxxxx_;
using WelreLio.__x__xx____xx___x__xxxx_._xxx_x_x_xxx_x____xx._xx____xxxx_x_xx____xx._x_x_x__x_xx_xx_;
using WelreLio.__x__xx____xx___x__xxxx_._xxx_x_x_xxx_x____xx.__x_x_xx_x_x_x_x_x_xx_;
using WelreLio._x____xxx_x_xx_x_x_x_x_xxx;
using WelreLio._x____xxx_x_xx_x_x_x_x_xxx._xxxx__xxx_x___x__xx_xx;
using WelreLio._xxxx__xx____x___x___x__xx.__xx__x__xx_xx___x_xx;
using WelreLio._xxxx__xxx_x___x__xx_xx;
using WelreLio._xxxx__xxx_x___x__xx_xx.__x_xx_x___xx_x_x_x__x;
using Xwt;
namespace WelreLio._xxx__xxxxxx___xx____xx
{
    /// <summary>
    /// Ask AI dialog window.
    /// </summary>
    public class AskAIWindow : Window
    {
        public readonly WelreLio._xxxx__xxx_x___x__xx_xx._xx__x_xx__xxxx_xxx___x_ BrainController;

        /// <summary>
        /// AI dialog widget
        /// </summary>
        public readonly _x_x_x_x___xx_x__xx_x___ DialogWidget;

        private Canvas _rootCanvas;

        public AskAIWindow(WelreLio._xxxx__xxx_x___x__xx_xx.__xxx_x___x___xxx______ brain, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.IAttachmentSource attachmentSource)
        {
            // The controller comes from a generic lookup and is then cast to a second type to
            // receive the brain, a null string and false. Both steps happen before DialogWidget is
            // created, because the widget takes the controller.
            BrainController = __x__x_xx__x_x_xx___x_x.__x___xx_xx__xx_xx__xx_x._xxxx_xxxx_x_x______xx_<WelreLio._xxxx__xxx_x___x__xx_xx._xx__x_xx__xxxx_xxx___x_>();
            ((WelreLio._xxxx__xxx_x___x__xx_xx._x_x___xxxxx_x_x___x_xxx)BrainController)._xxx_xx_xxxx_x_x_xx__xx(brain, (string)null, false);
            DialogWidget = new _x_x_x_x___xx_x__xx_x___(BrainController, __xx_x____xxx_xxxxx_x__._xxx_x_____x_x_xxx_);
            // BuildLayout creates _rootCanvas, which OnBoundsChanged relies on, so it runs inside
            // the constructor before the window can be shown.
            BuildLayout();
            UpdateState(attachmentSource, false);
            // Adds the window to the static set that FocusedWindow searches.
            _openWindows.Add(this);
        }

        /// <inheritdoc />
        protected override void OnBoundsChanged(BoundsChangedEventArgs args)
        {
            base.OnBoundsChanged(args);
            // Keeps the dialog widget filling the whole root canvas on every resize.
            __x__x___x_xx_x__xxx__x_.__xx__x_x_xxx_xxxx_x(_rootCanvas, DialogWidget, _rootCanvas.Bounds);
        }
        private void BuildLayout()
        {
            Width = 600;
            Height = 800;
            Padding = 0;
            Resizable = true;

            _rootCanvas = new Canvas
            {
                BackgroundColor = _x_xxx_x_xxx_xx_xx__x_x_.___x_x______x_x_xx_x_x__
            };
            _rootCanvas.AddChild(DialogWidget);

            Content = _rootCanvas;
        }

        /// <summary>
        /// Updates the state of the window.
        /// </summary>
        public void UpdateState(WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.IAttachmentSource source, bool force)
        {
            DialogWidget._xxxxx_x__x_x__x___x____(source, force, false);
            // The title follows the attachment source on each update.
            Title = source._xxx___x_x___x__x_xxxx_x;
        }

        protected override void OnClosed()
        {
            // The widget is handled first, then the controller is called with true through the
            // same cast used in the constructor, and base.OnClosed runs last.
            DialogWidget._x_xxxxx_____xx_x_x_x_xx();

            ((WelreLio._xxxx__xxx_x___x__xx_xx._x_x___xxxxx_x_x___x_xxx)BrainController)._x__x____xx_xx_____(true);

            base.OnClosed();
        }

        /// <summary>
        /// Close the window
        /// </summary>
        public void CloseWindow()
        {
            // Runs only the widget step that OnClosed also starts with; the controller call
            // happens only in OnClosed.
            DialogWidget._x_xxxxx_____xx_x_x_x_xx();
        }

        private static HashSet<AskAIWindow> _openWindows = new();

        /// <summary>
        /// Returns the first tracked window that has focus, or null when none does; the order of a
        /// HashSet is not specified.
        /// </summary>
        public static AskAIWindow FocusedWindow => _openWindows.FirstOrDefault(window => window.HasFocus);
    }
}
