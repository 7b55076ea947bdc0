/*
 * Provides a base dialog window that wraps subclass content in an optional button row and shows it
 * modally or non-modally through DesktopApp.Windows. Both show paths run PrepareShow, which builds
 * the layout, focuses the parent when required, positions the window and calls PrepareToShow, so
 * Content and any buttons must be set before showing. The _isModal flag records how the dialog was
 * shown, so closing or disposing ends a modal run and then clears the flag. EqualizeWidths gives a
 * set of buttons one shared width.
 */
using Xwt;
using Application = Xwt.Application;
using System.Collections.Generic;
using System;
using System.Linq;
using Point = Xwt.Point;
using WelreLio.Common;
using WelreLio.Utilities;

#nullable enable

namespace WelreLio.Dialogs
{
    public class BetterDialog : BetterWindow
    {
        /// <summary>
        /// True only from ShowModal until OnClosed or Dispose ends the modal run and resets it.
        /// </summary>
        private bool _isModal;
        /// <summary>
        /// Lower bound applied by EqualizeWidths even when every widget prefers a narrower width.
        /// </summary>
        private const double MinButtonWidth = 75.0;
        /// <summary>
        /// Widget actually handed to the window: either the content itself or a VBox holding the
        /// content above the button row.
        /// </summary>
        private Widget _layoutRoot;
        private Widget _content;
        /// <summary>
        /// Returned by ShowModal once the modal run finishes; it stays null if nothing assigns it.
        /// </summary>
        protected string result;
        protected Button defaultButton;
        protected Action defaultAction;
        protected Button auxiliaryButton;
        /// <summary>
        /// Packed at the end side of the button row, while leadingButtons go to the start side.
        /// </summary>
        protected List<Button> buttons = new List<Button>();
        protected List<Button> leadingButtons = new List<Button>();

        private static readonly Logging.ILogger _logger =
            Logging.LogManager
            .GetLogger("IDialog");

        public BetterDialog()
        {
            // Registration happens at construction, before any show call; Escape closes the dialog
            // by default and subclasses may replace EscapeAction.
            DesktopApp.Windows.Register(this);
            ShowInTaskbar = false;
            Resizable = false;
            EscapeAction = () => Close();
        }

        public String ShowModal(Window parent)
        {
            // When FindOpenInstance reports an instance, nothing is built or shown and the caller
            // gets null instead of a result.
            if (FindOpenInstance() != null)
                return null;

            PrepareShow(parent);
            // Set after PrepareShow and before RunModal, so a close during the run is treated as a
            // modal close.
            _isModal = true;

            // A dialog without an owner is given a taskbar entry, overriding the constructor's
            // default.
            if (parent == null)
                ShowInTaskbar = true;

            DesktopApp.Windows.RunModal(this, parent);
            return result;
        }

        public void ShowNonModal(Window parent)
        {
            if (FindOpenInstance() != null)
                return;
            PrepareShow(parent);
            _isModal = false;

            // Passes the parent's content widget, or null when there is no parent.
            DesktopApp.Windows.ShowNonModal(
                this, parent?.Content);
        }

        void PrepareShow(Window parent)
        {
                // The layout must exist before positioning, because CenterOnParent measures the
                // content's preferred size.
                BuildLayout();

                if (DesktopApp.Windows.RequiresFocus(parent))
                    DesktopApp.Windows.FocusWindow(parent);
                PositionWindow(parent);
                PrepareToShow();
        }

        static string DecodeText(string text, string key)
        {
            // The key needs at least four characters; their sum is truncated to a 16-bit char.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            return new string(chars);
        }

        void BuildLayout()
        {
            // Only a default button or end-side buttons create a button row; leadingButtons alone
            // leave the content unwrapped, and they are never packed.
            if (defaultButton != null || buttons.Count > 0)
            {
                _layoutRoot = new VBox();
                VBox propertysBox = (VBox)_layoutRoot;
                propertysBox.PackStart(_content, true);
                HBox valueBox = new HBox()
                {
                    ExpandHorizontal = true,
                };
                HBox leftBox = new HBox()
                {
                    HorizontalPlacement = WidgetPlacement.End,
                    Margin = 5,
                };
                HBox rightBox = new HBox()
                {
                    HorizontalPlacement = WidgetPlacement.Start,
                    Margin = 5,
                };
                valueBox.PackStart(rightBox);
                // The expanding empty box acts as a spacer that pushes the two button groups to
                // opposite edges.
                valueBox.PackStart(new HBox(), true);
                valueBox.PackStart(leftBox);

                propertysBox.PackStart(valueBox);

                // Leading buttons are left out, so only the end-side buttons and the default
                // button share a width.
                EqualizeWidths(buttons.Concat(new List<Button>() { defaultButton }));

                // On Windows the default button comes before the other end-side buttons, on Mac
                // after them, and on any other platform it is not packed.
                if (PlatformInfo.IsWindows)
                {
                    leftBox.PackStart(defaultButton);

                }

                foreach (var btn in buttons)
                {
                    leftBox.PackStart(btn);
                }
                if (PlatformInfo.IsMac)
                {
                    leftBox.PackStart(defaultButton);
                }
                foreach (var b in leadingButtons)
                {
                    rightBox.PackStart(b);
                }
            }
            else
                _layoutRoot = _content;

            // Assigned through base.Content because this class's own Content property only stores
            // the widget.
            base.Content = _layoutRoot;
        }

        protected virtual void PositionWindow(Window parent)
        {
            CenterOnParent(parent);
        }

        protected void CenterOnParent(Window parent)
        {
            // Centers on the parent's screen bounds, or on the primary screen's visible area when
            // there is no parent.
            var (center, screen) = parent switch
            {
                not null => (parent.ScreenBounds.Center,
                    parent.Screen),
                null => (Xwt.Desktop.PrimaryScreen.VisibleBounds.Center, Xwt.Desktop.PrimaryScreen)
            };

            var pos = new Point();
            var size = Content.Surface.GetPreferredSize();

            // Uses the larger of preferred and current size; with a center X of 800, a preferred
            // width of 400 and a Width of 300, X becomes 800 - 200 = 600.
            pos.X = center.X - Math.Max(size.Width, Width) / 2;
            pos.Y = center.Y - Math.Max(size.Height, Height) / 2;
            Location = pos;

            // Only a visible window that has a parent is pulled back onto the parent's screen.
            if (parent != null && Visible)
                EnsureOnScreen(screen);
        }


        /// <summary>
        /// Hides the window's content property; the widget is only stored here and reaches the
        /// window in BuildLayout.
        /// </summary>
        public Widget Content 
        {
            get => _content;
            set => _content = value;
        }

        protected override void OnClosed()
        {
            base.OnClosed();
            // Clearing the flag here keeps the Dispose call below from ending the modal run a
            // second time.
            if (_isModal)
            {
                DesktopApp.Windows.EndModal(this);
                _isModal = false;
            }
            ReleaseResources();
            Dispose();
        }
        protected override void Dispose(bool disposing)
        {
            _logger.Log(
                Logging.LogMessage.Create(DecodeText("óÑÅÖ\u009F¼\u008Eâëèç\u0081ÅÂÏÓÃýõÑÙÛ\u0085ÌÔæèð", "âAïÆ\u0091") + GetType().Name),
                167);

            base.Dispose(disposing);
            if (_isModal)
            {
                // EndModal is queued through Application.Invoke rather than called directly in the
                // disposal path.
                Application.Invoke(() =>
                {
                    DesktopApp.Windows.EndModal(this);
                }, true);
                _isModal = false;
            }
            // Also runs when Dispose is reached from OnClosed, so ReleaseResources is called twice
            // on that path.
            ReleaseResources();
        }

        /// <summary>
        ///  Sets every widget in the list to the preferred width of the widest one,
        ///  but never narrower than the minimum button width.
        /// </summary>
        public static void EqualizeWidths(IEnumerable<Widget> widgets)
        {
            // With preferred widths 60 and 90 every widget gets 90; with 40 and 50 both get 75.
            double maxWidth = MinButtonWidth;

            foreach (var widget in widgets)
            {
                maxWidth = Math.Max(
                    widget.Surface.GetPreferredSize(true).Width,
                    maxWidth);
            }
            // The sequence is enumerated twice, so it must yield the same widgets on each pass.
            foreach (var widget in widgets)
            {
                widget.WidthRequest = maxWidth;
            }
        }
    }
}
