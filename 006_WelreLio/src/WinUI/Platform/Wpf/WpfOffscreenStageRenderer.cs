/*
 * Renders a stage view offscreen and writes it as a PNG. The constructor creates a view from the
 * stage controller at a fixed pixel size and captures the current thread's dispatcher.
 * RenderToStream later does all drawing and encoding synchronously on that dispatcher, so the WPF
 * objects are used on the thread that created this renderer.
 */
using System;
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Collections.Concurrent;
using System.Windows.Threading;

namespace WelreLio.WinUI.Platform.Wpf
{
    internal sealed class WpfOffscreenStageRenderer :
        Export.IOffscreenStageRenderer
    {
        private Rendering.StageView _stageView;
        private Dispatcher _dispatcher;
        private readonly Rendering.IStageController _stageController;

        public WpfOffscreenStageRenderer(Rendering.IStageController stageController,
            int width, int height)
        {
            _stageController = stageController;
            Width = width;
            Height = height;

            _dispatcher = Dispatcher.CurrentDispatcher;

            _stageView = stageController.CreateStageView();
            _stageView.Owner = this;
            _stageView.SetSize(Width,
                Height);

            // Replaces the controller's redraw callback with an empty action, so redraw requests
            // raised through it do nothing.
            stageController.RedrawRequested = new Action(() => { });
        }

        public int Width { get; set; }
        public int Height { get; set; }

        public void RenderToStream(Stream stream)
        {
            _dispatcher.Invoke(() =>
            {
                var theDrawingVisual = new DrawingVisual();
                // Prepare runs before the view renders into this visual's context. The using block
                // must close the context before rasterizing, because a DrawingVisual's content is
                // committed only when its context closes.
                using (var theDC = theDrawingVisual.RenderOpen())
                {
                    _stageController.Prepare();
                    _stageView.Renderer.SetDrawingContext(theDC);
                    _stageView.Render();
                }

                // The bitmap uses the current Width and Height, but the view's size was set only
                // in the constructor. The PNG is written to the given stream, which is left open.
                var theBitmap = new RenderTargetBitmap(Width, Height,
                    96, 96, PixelFormats.Default);
                theBitmap.Render(theDrawingVisual);

                PngBitmapEncoder theEncoder = new PngBitmapEncoder();
                theEncoder.Frames.Add(BitmapFrame.Create(theBitmap));
                theEncoder.Save(stream);
            });
        }
    }
}
