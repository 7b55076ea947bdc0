/*
 * Shows one attachment source in a resizable window that hosts a ThoughtSetterGetter built over an
 * AttachmentCanvas, and titles the window with the source's name. The constructor first creates
 * the canvas through the service container and initialises it with the desktop. It then wraps the
 * canvas, builds the form, loads the source without popping attachments, and registers the window
 * in a static set. ActiveWindow searches that set for the focused window. Closing notifies the
 * getter and clears the canvas's attachment stack before the base close runs.
 */
using System.Collections.Generic;
using WelreLio.Controller;
using WelreLio.Core.Attachments;
using Xwt;

namespace WelreLio.Desktop
{
    public class AttachmentWindow : Window
    {
        public readonly AttachmentCanvas AttachmentCanvas;
        public readonly ThoughtSetterGetter ThoughtSetterGetter;

        private Canvas _canvas;

        /// <summary>
        /// ThoughtSetterGetter is built before SetupForm because SetupForm adds it to _canvas and
        /// SetAttachmentSource then calls into it.
        /// </summary>
        public AttachmentWindow(Controller.Desktop desktop, IAttachmentSource attachmentSource)
        {
            AttachmentCanvas = GlobalDesktopMain.Services.Create<AttachmentCanvas>();
            AttachmentCanvas.Init(desktop);
            ThoughtSetterGetter = new ThoughtSetterGetter(AttachmentCanvas, GlobalState.ApplicationType);
            SetupForm();
            SetAttachmentSource(attachmentSource, false);
            WindowHolder.Add(this);
        }

        protected override void OnBoundsChanged(BoundsChangedEventArgs arg)
        {
            base.OnBoundsChanged(arg);

            // Keeps the ThoughtSetterGetter filling the whole background canvas on every resize.
            _canvas.SetChildBounds(ThoughtSetterGetter, _canvas.Bounds);
        }

        void SetupForm()
        {
            Width = 600;
            Height = 800;
            Padding = 0;
            Resizable = true;
            
            // Form fill background.
            _canvas = new Canvas { BackgroundColor = ColorHelper.Background };
            _canvas.AddChild(ThoughtSetterGetter);

            Content = _canvas;
        }

        /// <summary>
        /// popAttachments is passed straight to the ThoughtSetterGetter; the constructor passes
        /// false.
        /// </summary>
        public void SetAttachmentSource(IAttachmentSource attachmentSource, bool popAttachments)
        {
            ThoughtSetterGetter.SetAttachmentSource(attachmentSource, popAttachments, false);

            Title = attachmentSource.Name;
        }

        protected override void OnClosed()
        {
            ThoughtSetterGetter.BeforeWindowClosed();
            AttachmentCanvas.ClearAttachmentStack(true);
            base.OnClosed();
        }

        public void BringToFront()
        {
            ThoughtSetterGetter.BeforeWindowClosed();
        }

        /// <summary>
        /// Returns the first registered window that reports focus, or null when none does; HashSet
        /// order is unspecified, so if several report focus, which one is returned is not defined.
        /// </summary>
        public static AttachmentWindow ActiveWindow
        {
            get
            {
                foreach (var s in WindowHolder)
                {
                    if (s.HasFocus)
                    {
                        return s;
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Shared by all instances; every constructed window is added here.
        /// </summary>
        static HashSet<AttachmentWindow> WindowHolder = new HashSet<AttachmentWindow>();
    }
}
