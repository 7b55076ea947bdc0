/*
 * Base class for popup windows. It wraps subclass content in an optional button footer at show
 * time, centers the window on its parent, and keeps track of whether it must unregister from the
 * window manager. ShowModal and ShowPopup both return early when GetOpenInstance finds a window.
 * Otherwise they run PrepareToShow, which builds the layout, restores a minimized parent,
 * positions the window and applies the theme, then hand the window to the window manager. The
 * Content property hides the base one, so subclasses only store their widget, and BuildLayout
 * alone puts the real root into the window. Closing and disposing unregister at most once, and
 * only after a modal show.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;
using WelreLio.Core;
using Application = Xwt.Application;
using Box = Xwt.Box;
using Button = Xwt.Button;
using Point = Xwt.Point;
using Size = Xwt.Size;
using Window = Xwt.Window;
using WelreLio.Sys;

namespace WelreLio.Presentation
{
    /// <summary>
    /// Base class for popup windows.
    /// </summary>
    public class PopupWindow : WindowBase
    {
        /// <summary>
        /// The logger name comes from DecodeString.
        /// </summary>
        private static readonly Logging.ILogger Logger = Logging.LogManager.GetLogger(DecodeString("WbtZmGDZ\u0015\u0006,#<*\n\u001C]8óéæøÙÍÊÞÖ§", "k$r\u0001\tüS`"));

        /// <summary>
        /// Whether the window has registered itself with the window manager
        /// </summary>
        bool _isRegistered;

        private Widget _rootWidget;
        private Widget _content;

        /// <summary>
        /// Returned by ShowModal once RunModal returns; subclasses set it, and it stays null if
        /// they don't.
        /// </summary>
        protected string _result;
        protected Button _cancelButton;
        protected Action _cancelAction;
        protected Button _defaultButton;
        /// <summary>
        /// End and start buttons are read only in BuildLayout, so adding them after the window is
        /// shown does not change its footer.
        /// </summary>
        protected List<Button> _endButtons = new List<Button>();
        protected List<Button> _startButtons = new List<Button>();

        /// <summary>
        /// Minimum width, in Xwt units, that EqualizeButtonWidths gives each button.
        /// </summary>
        private const double MinButtonWidth = 75;

        /// <summary>
        /// Constructor
        /// </summary>
        public PopupWindow()
        {
            Workbench.WindowManager.Initialize(this);

            ShowInTaskbar = false;
            Resizable = false;
            CloseRequested = () => Close();
        }

        /// <summary>
        /// Shows the modal dialog
        /// </summary>
        /// <param name="parent">The dialog's parent window</param>
        /// <returns>The operation's return value, if any</returns>
        public string ShowModal(Window parent)
        {
            // A second show returns null and shows nothing while GetOpenInstance returns a window.
            if (GetOpenInstance() != null)
            {
                return null;
            }

            PrepareToShow(parent);

            // Set before RunModal so that a close during the modal run unregisters the window.
            _isRegistered = true;
            // A modal with no parent shows in the taskbar; otherwise the constructor's false
            // stays.
            if (parent == null)
            {
                ShowInTaskbar = true;
            }
            Workbench.WindowManager.RunModal(this, parent);

            return _result;
        }

        /// <summary>
        /// Shows the popup
        /// </summary>
        /// <param name="parent">The popup's parent window</param>
        public void ShowPopup(Window parent)
        {
            if (GetOpenInstance() != null)
            {
                return;
            }

            PrepareToShow(parent);

            // Popups are not marked registered, so closing them never calls Unregister.
            _isRegistered = false;

            // parent.Content here is Window's own property, not PopupWindow's, so a popup parent
            // passes its built root widget; a null parent passes null.
            Workbench.WindowManager.ShowPopup(this, parent?.Content);
        }

        /// <summary>
        /// The layout must exist before positioning, because centering reads the content's
        /// preferred size. The parent is restored first so that its screen bounds are used, and the
        /// theme is applied once all widgets exist.
        /// </summary>
        void PrepareToShow(Window parent)
        {
            BuildLayout();

            if (Workbench.WindowManager.IsMinimized(parent))
            {
                Workbench.WindowManager.Restore(parent);
            }
            PositionWindow(parent);

            ApplyTheme();
        }

        /// <summary>
        /// A footer is built only when a cancel button or at least one end button exists; start
        /// buttons alone do not cause one.
        /// </summary>
        void BuildLayout()
        {
            /*  This code is wrapping the window's content with a vbox containing the content
             *  followed by a footer: start elements, an expanding filler, end elements.
             */

            if (_cancelButton != null
                || _endButtons.Count > 0)
            {
                _rootWidget = new VBox();
                var rootBox = (Box)_rootWidget;
                // Content
                rootBox.PackStart(_content, true);

                // Footer
                var footer = new HBox { ExpandHorizontal = true };
                // End elements
                var endBox = new HBox { HorizontalPlacement = WidgetPlacement.End} ;
                endBox.Margin = 5;
                // Start elements
                var startBox = new HBox() { HorizontalPlacement = WidgetPlacement.Start} ;
                startBox.Margin = 5;
                footer.PackStart(startBox);

                // The expanding empty box pushes the start buttons left and the end buttons right.
                footer.PackStart(new HBox(), true);
                footer.PackStart(endBox);

                rootBox.PackStart(footer);

                // Only the end buttons and the cancel button get equal widths; start buttons keep
                // their own widths.
                EqualizeButtonWidths(_endButtons.Concat(new List<Button> {_cancelButton}));

                // Cancel goes before the end buttons on Windows and after them on Mac.
                if (Core.Platform.IsWindows)
                {
                    endBox.PackStart(_cancelButton);
                }

                foreach (var button in _endButtons)
                {
                    endBox.PackStart(button);
                }

                if (Core.Platform.IsMac)
                {
                    endBox.PackStart(_cancelButton);
                }

                foreach(var button in _startButtons)
                {
                    startBox.PackStart(button);
                }
            }
            else
            {
                _rootWidget = _content;
            }

            // The only place the window's real content is set; the Content property below only
            // stores the widget.
            base.Content = _rootWidget;
        }

        /// <summary>
        /// Positions the window; by default centers it on its parent
        /// </summary>
        protected virtual void PositionWindow(Window parent)
        {
            CenterOnParent(parent);
        }

        /// <summary>
        /// Centers the window on its parent
        /// </summary>
        protected void CenterOnParent(Window parent)
        {
            // With no parent the location stays as it is.
            if (parent != null)
            {
                // Center on parent
                Point parentCenter = parent.ScreenBounds.Center;
                Point location = new Point();

                var preferredSize = Content.Surface.GetPreferredSize();

                // Content here is the unwrapped widget, and the larger of its preferred size and
                // the set size is used. Example: parent center X 800, preferred width 500, Width
                // 600 gives max 600, so X = 800 − 300 = 500.
                location.X = parentCenter.X - System.Math.Max(preferredSize.Width, Width) / 2;
                location.Y = parentCenter.Y - System.Math.Max(preferredSize.Height, Height) / 2;

                Location = location;

                AdjustToScreen(parent.Screen);
            }
        }

        /// <summary>
        /// Content of the window, without its buttons
        /// </summary>
        public new Widget Content
        {
            get => _content;
            set => _content = value;
        }

        /// <summary>
        /// On closed
        /// </summary>
        protected override void OnClosed()
        {
            // Unregisters and clears the flag before Dispose, so Dispose doesn't unregister a
            // second time.
            base.OnClosed();
            if (_isRegistered)
            {
                Workbench.WindowManager.Unregister(this);
                _isRegistered = false;
            }
            ReleaseResources();
            Dispose();
        }

        /// <summary>
        /// Dispose the instance
        /// </summary>
        /// <param name="disposing">Whether this instance is being disposed</param>
        protected override void Dispose(bool disposing)
        {
            Logger.Debug(WelreLio.Sys.Logging.LogMessage.Format(
                DecodeString("lFEM+8;7\u0007G,\u0007\u001DêäÕñþÊÂÓ\u0081â", "c\u0002äÝc#\u009DiL")
                + GetType().Name, new object[0]), 148);
            base.Dispose(disposing);
            if (_isRegistered)
            {
                // Unregistering is handed to Application.Invoke, and the flag is cleared at once
                // without waiting for it to run.
                Application.Invoke(() =>
                {
                    Workbench.WindowManager.Unregister(this);
                }, true);
                _isRegistered = false;
            }
            ReleaseResources();
        }

        /// <summary>
        /// Enumerates the widgets twice: first to find the widest preferred width, floored at 75,
        /// then to request that width for each. Example: 60 and 90 give both buttons 90, while 40
        /// and 50 give both 75.
        /// </summary>
        public static void EqualizeButtonWidths(IEnumerable<Widget> widgets)
        {
            double width = MinButtonWidth;
            foreach (var widget in widgets)
            {
                width = System.Math.Max(widget.Surface.GetPreferredSize(true).Width, width);
            }

            foreach (var widget in widgets)
            {
                widget.WidthRequest = width;
            }
        }

        /// <summary>
        /// Same XOR scheme as in ExportBrainWindow.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            var seed = (char) (key[0] + key[1] +
                               key[2] + key[3]);

            var chars = text.ToCharArray();

            for (var index = 0; index < chars.Length; index++)
            {
                chars[index] = (char) (chars[index] ^ (seed + index * 7) % byte.MaxValue);
            }

            return new string(chars);
        }
    }
}
