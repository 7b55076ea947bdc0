/*
 * Base window for dialogs that wraps a caller-supplied content widget, adding a button row when
 * buttons are configured, and shows it modally or modelessly over an owner window. Subclasses set
 * Content and the button fields, then call ShowModal or ShowModeless, which run PrepareToShow
 * (build layout, restore a minimized owner, center, OnBeforeShow) before handing the dialog to
 * App.Dialogs. Modal state is tracked in _isModal so that closing or disposing releases the modal
 * slot once. Closing always disposes the dialog, so an instance is meant to be shown once.
 */
using Xwt;
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;
using WelreLio._xxx______xxxxx_xx__xxx_;
using WelreLio._x_____x_xxxxxx__xx___x;

namespace WelreLio._xxx__xx_x_xx__xx___x_x
{
    public class DialogBase : WelreLio.BaseWindow
    {
        /// <summary>
        /// True between a ShowModal call and the release of the modal slot in OnClosed or Dispose;
        /// it keeps ReleaseModal from running twice.
        /// </summary>
        private bool _isModal;

        /// <summary>
        /// Lower bound applied by EqualizeWidths, so short captions still get buttons at least this
        /// wide.
        /// </summary>
        private const double MinButtonWidth = 75;
        /// <summary>
        /// _content is the subclass's widget; _rootWidget is what BuildLayout actually installs as
        /// the window content, either _content alone or a box around it with the button row.
        /// </summary>
        private Widget _rootWidget,
                       _content;

        /// <summary>
        /// Value returned by ShowModal once RunModal comes back; subclasses set it before closing.
        /// </summary>
        protected string Result;

        /// <summary>
        /// Any non-null AcceptButton or non-empty RightButtons makes BuildLayout add a button row.
        /// </summary>
        protected Button AcceptButton;
        protected Action AcceptAction;
        protected Button SecondaryButton;

        /// <summary>
        /// Buttons in the right-hand group; they are packed in list order and share one width with
        /// AcceptButton.
        /// </summary>
        protected List<Button> RightButtons = new List<Button>();
        protected List<Button> LeftButtons = new List<Button>();

        /// <summary>
        /// Registers with App.Dialogs at construction, so every instance is known to the dialog
        /// manager even before it is shown.
        /// </summary>
        public DialogBase()
        {
            WelreLio.App.Dialogs.Register(this);
            ShowInTaskbar = false;
            Resizable = false;

            CloseAction = () => Close();

        }

        /// <summary>
        /// Each char is XORed with (seed + 7*i) % 255, where seed is the sum of the first four key
        /// chars; applying it twice with the same key restores the input. The key needs at least
        /// four characters, otherwise key[3] throws.
        /// </summary>
        private static string DecodeText(string text,
                                         string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] +
                               key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (int)((seed + i * 7) % 255));
            }

            return new string(chars);
        }

        public string ShowModal(Window owner)
        {
            // Only one blocking dialog at a time: while one is open this returns null without
            // building or showing anything.
            if (GetBlockingDialog() != null)
            {
                return null;
            }

            PrepareToShow(owner);
            _isModal = true;

            // With no owner to attach to, the dialog shows in the taskbar so it can still be
            // found.
            if (owner == null)
            {
                ShowInTaskbar = true;
            }

#pragma warning disable 618
            WelreLio.App.Dialogs.RunModal(this, owner);
#pragma warning restore 618

            // Runs only after RunModal returns, so Result holds what the dialog stored before
            // closing.
            return Result;
        }

        public void ShowModeless(Window owner)
        {
            if (GetBlockingDialog() != null)
            {
                return;
            }

            PrepareToShow(owner);
            _isModal = false;

#pragma warning disable 618
            // The modeless overload takes the owner's content widget instead of the window, or
            // null without an owner.
            WelreLio.App.Dialogs.Show(this,
                                                                                       owner ==
                                                                                       null
                                                                                           ? null
                                                                                           : owner.
                                                                                               Content);
#pragma warning restore 618
        }

        /// <summary>
        /// Order matters: the layout must exist before positioning measures it, and a minimized
        /// owner is restored first so its screen bounds are usable for centering.
        /// </summary>
        private void PrepareToShow(Window owner)
        {
            BuildLayout();

#pragma warning disable 618
            if (WelreLio.App.Dialogs.IsMinimized(owner))
            {
                WelreLio.App.Dialogs.Restore(owner);
            }
#pragma warning restore 618

            PositionWindow(owner);
            OnBeforeShow();
        }

        /// <summary>
        /// Rebuilt on every show from the current Content and button fields. Windows puts
        /// AcceptButton before the right-hand buttons, macOS after them.
        /// </summary>
        private void BuildLayout()
        {
            if (AcceptButton != null || RightButtons.Count > 0)
            {
                _rootWidget = new VBox();

                VBox rootBox = (VBox)_rootWidget;
                rootBox.PackStart(_content, true);

                HBox buttonRow = new HBox
                                 {
                                     ExpandHorizontal = true
                                 };
                HBox rightBox = new HBox
                                {
                                    HorizontalPlacement = WidgetPlacement.End,
                                    Margin = 5
                                };
                HBox leftBox = new HBox
                               {
                                   HorizontalPlacement = WidgetPlacement.Start,
                                   Margin = 5
                               };

                buttonRow.PackStart(leftBox);
                // Expanding empty box that pushes the left group to the start edge and the right
                // group to the end edge.
                buttonRow.PackStart(new HBox { }, true);
                buttonRow.PackStart(rightBox);

                rootBox.PackStart(buttonRow);

                // LeftButtons are left out, so only the right group plus AcceptButton end up with
                // a common width.
                EqualizeWidths(RightButtons.Concat(
                                                   new List<Button>
                                                   {
                                                       AcceptButton
                                                   }));

                if (WelreLio.Common.ClientInfo.IsWindows)
                {
                    rightBox.PackStart(AcceptButton);
                }

                foreach (Button button in RightButtons)
                {
                    rightBox.PackStart(button);
                }

                if (WelreLio.Common.ClientInfo.IsMacOS)
                {
                    rightBox.PackStart(AcceptButton);
                }

                foreach (Button button in LeftButtons)
                {
                    leftBox.PackStart(button);
                }
            }
            else
            {
                // Without buttons the content widget itself becomes the window content, with no
                // extra box.
                _rootWidget = _content;
            }

            // base.Content is needed because this class hides the base Content property with its
            // own, which only stores the widget.
            base.Content = _rootWidget;
        }

        /// <summary>
        /// Subclasses can override to place the dialog differently; the default centers on the
        /// owner.
        /// </summary>
        protected virtual void PositionWindow(Window owner) =>
            CenterOn(owner);

        /// <summary>
        /// Uses the larger of preferred and current size in each axis. Example: owner center (800,
        /// 500), preferred 400x200, Width 600, Height 300 gives location (500, 350). A null owner
        /// leaves the location untouched.
        /// </summary>
        protected void CenterOn(Window owner)
        {
            if (owner != null)
            {
                Point ownerCenter = owner.ScreenBounds.Center;

                Point location = new Point();
                // Content here is this class's property, so the measured size is the content
                // widget's without the button row.
                Size preferredSize = Content.Surface.GetPreferredSize(false);

                location.X = ownerCenter.X - Math.Max(preferredSize.Width, Width) / 2;
                location.Y = ownerCenter.Y - Math.Max(preferredSize.Height, Height) / 2;

                Location = location;
                // Pulls the window back onto the owner's screen when centering puts part of it off
                // the edge.
                EnsureOnScreen(owner.Screen);
            }
        }

        /// <summary>
        /// Hides the base Content; assigning it only records the widget, and it reaches the window
        /// when BuildLayout runs at show time.
        /// </summary>
        public Widget Content
        {
            get { return _content; }
            set { _content = value; }
        }

        /// <summary>
        /// Releases the modal slot before disposal and clears _isModal, so the same branch in
        /// Dispose does not release it again.
        /// </summary>
        protected override void OnClosed()
        {
            base.OnClosed();

            if (_isModal)
            {
                WelreLio.App.Dialogs.ReleaseModal(this);
                _isModal = false;
            }

            ReleaseResources();
            Dispose();
        }

        /// <summary>
        /// The modal branch here only runs when the dialog is disposed without going through
        /// OnClosed; the release is marshalled to the UI thread via Application.Invoke.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Logs the concrete dialog type's name before base disposal.
            Log._xx_xx___x__xx_x_xx_xx__(WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.
                                                 __x_xxxx_xxxx_xx___xx___.
                                                 ______x__x___x_x_x_x_x(
                                              DecodeText("", "\u008DZ®\u007F:?") +
                                              GetType().Name));
            base.Dispose(disposing);

            if (_isModal)
            {
                Application.Invoke(() =>
                                   {
                                       WelreLio.App.Dialogs.ReleaseModal(
                                           this);
                                   }, true);
                _isModal = false;
            }

            ReleaseResources();
        }

        /// <summary>
        /// Two passes over widgets: first the widest preferred width (at least MinButtonWidth),
        /// then that width requested on all. Example: preferred 60 and 90 gives both 90; 60 and 70
        /// gives both 75.
        /// </summary>
        public static void EqualizeWidths(IEnumerable<Widget> widgets)
        {
            double width = MinButtonWidth;

            foreach (Widget widget in widgets)
            {
                width = Math.Max(widget.Surface.GetPreferredSize(true).Width, width);
            }

            foreach (Widget widget in widgets)
            {
                widget.WidthRequest = width;
            }
        }

        /// <summary>
        /// Static logger shared by every dialog instance.
        /// </summary>
        private readonly static WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.ILogger Log =
            WelreLio._xxx______xxxxx_xx__xxx_.
                     ___xx_x_xx__x_x_xx__x___.
                     _xx_x_xxx_xxxx__x_xx_.
                     ___xx_xx_xx_x_x_xx_xxx__(DecodeText("", "â\u0098RîiN\u0002"));
    }
}
