/*
 * Shows one attachment source in a resizable window. The constructor gets a view from the service
 * factory, wraps it in a transfer visualizer that fills the window's canvas, loads the source and
 * records the window in a static set. Closing the window closes the visualizer and destroys the
 * view, while CloseContent closes only the visualizer. FocusedWindow searches the static set for a
 * window that has focus.
 */
using System.Collections.Generic;
using WelreLio.Common.Attachments;
using WelreLio.Core;
using static WelreLio.Platform;
using Xwt;
using Window = Xwt.Window;

namespace WelreLio.Desktop
{
    public class AttachmentWindow : Window
    {
        public readonly BrainView View;

        public readonly TransferVisualizer Visualizer;

        Canvas _canvas;

        public AttachmentWindow(BrainContext context, IAttachmentSource source)
        {
            View = ServiceFactory.Create<BrainView>();
            View.Initialize(context, null, false);

            Visualizer = new TransferVisualizer(View, AppState.Current);

            // Must run after the visualizer is created, because it adds the visualizer to the
            // canvas.
            InitializeComponent();

            LoadContent(source, false);

            _openWindows.Add(this);
        }

        protected override void OnBoundsChanged(BoundsChangedEventArgs args)
        {
            base.OnBoundsChanged(args);

            LayoutHelper.SetChildBounds(_canvas, Visualizer, _canvas.Bounds);
        }

        void InitializeComponent()
        {
            Width = 600;
            Height = 800;
            Padding = 0;
            Resizable = true;

            _canvas = new Canvas()
            {
                BackgroundColor = ColorResource.STANDARD_BACKGROUND
            };
            _canvas.AddChild(Visualizer);
            Content = _canvas;
        }

        public void LoadContent(IAttachmentSource content, bool keepMemory)
        {
            Visualizer.ShowContent(content, keepMemory, false);

            // The window title follows the loaded source's key, so each reload retitles the
            // window.
            Title = content.Key;
        }

        protected override void OnClosed()
        {
            Visualizer.Close();

            View.Destroy(true);

            base.OnClosed();
        }

        public void CloseContent()
        {
            Visualizer.Close();
        }

        static HashSet<AttachmentWindow> _openWindows = new HashSet<AttachmentWindow>();

        public static AttachmentWindow FocusedWindow
        {
            get
            {
                // Returns the first focused window in set order, or null when none has focus.
                foreach (var dependence in _openWindows)
                {
                    if (dependence.HasFocus)
                        return dependence;
                }
                return null;
            }
        }
    }
}
