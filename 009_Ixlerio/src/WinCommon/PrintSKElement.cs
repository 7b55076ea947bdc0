/*
 * Draws a sheet into a SkiaSharp WPF element that is placed on a Canvas for print output. Setting
 * Frame sizes and positions the element and records its top as OffsetY. OnPaintSurface combines
 * that value with the sheet's zoom and ScrollTop to translate the canvas and work out which part
 * of the sheet falls inside the surface before calling Sheet.Render. InvalidateRect ignores its
 * rectangle and queues a full repaint on the element's dispatcher.
 */
using Ixlerio;
using Ixlerio.Model;
using SkiaSharp;
using SkiaSharp.Views.Desktop;
using SkiaSharp.Views.WPF;
using System;
using System.Diagnostics;
using System.Drawing.Printing;
using System.Printing;
using System.Windows;
using System.Windows.Controls;

namespace Ixlerio.WinCommon
{
    using Canvas = System.Windows.Controls.Canvas; // the namespace Ixlerio.Canvas would hide it here

    /// <summary>
    /// SKElement that renders a sheet for printing with selectable scaling.
    /// </summary>
    internal partial class PrintSKElement : SKElement, IIxlerioCanvasView
    {
        ScrollViewer scrollViewer;

        public IIxlerioSheet Sheet
        {
            get; set;
        }

        public string Label { get; set; }

        public float OffsetY { get; set; }

        public SKRect Bounds { get; private set; }
        public SKRect Frame {
            get => Bounds;
            // Canvas.SetLeft and SetTop only position the element when its parent is a Canvas.
            set {
                Bounds = value;
                base.Width = value.Width;
                base.Height = value.Height;
                Canvas.SetLeft(this, value.Left);
                Canvas.SetTop(this, value.Top);
                OffsetY = value.Top;
            }
        }

        private SKPaint labelPaint = new SKPaint()
        {
            Color = new SKColor(64, 0, 0, 64),
            IsAntialias = true
        };

        private Stopwatch renderStopwatch = new Stopwatch();

        public PrintSKElement(ScrollViewer scrollViewer)
        {
            this.scrollViewer = scrollViewer;
            PaintSurface += OnPaintSurface;
        }

        private void OnPaintSurface(object sender, SKPaintSurfaceEventArgs e)
        {
            if (Sheet == null)
                return;

            // Device scale is applied before Save, so Restore keeps it and undoes only the zoom
            // and the offset.
            if (Sheet.Settings.DeviceScale != 1)
            {
                e.Surface.Canvas.Scale(Sheet.Settings.DeviceScale);
            }

            e.Surface.Canvas.Save();
            e.Surface.Canvas.Scale(Sheet.Zoom);
            // The offset is in sheet units: OffsetY 200, Zoom 2 and ScrollTop 40 give 60, so sheet
            // row 60 is drawn at the element's top.
            var offset = (this.OffsetY / Sheet.Zoom) - (Sheet.ScrollTop);
            if (offset != 0)
                e.Surface.Canvas.Translate(0, -offset);
            var visibleRect = new SKRect(
                0, 0,
                e.Info.Width,
                e.Info.Height);
            visibleRect.Top += offset;
            visibleRect.Bottom += offset;
            // Width and height are still the pixel size here, and dividing by zoom gives sheet
            // units: an 800x1000 surface at zoom 2 with offset 60 becomes (0,60)-(400,560).
            visibleRect.Right = visibleRect.Left + (visibleRect.Width / (Sheet.Zoom));
            visibleRect.Bottom = visibleRect.Top + (visibleRect.Height / (Sheet.Zoom));
            Sheet.Render(e.Surface.Canvas, visibleRect, false, false, false, out bool? _, false);
            e.Surface.Canvas.Restore();
        }

        void DrawLabel(SKCanvas canvas)
        {
            canvas.Save();
            canvas.RotateDegrees(90, 4, 0);
            var label = Label;
            if (!string.IsNullOrEmpty(label))
            {
                canvas.DrawText(label, 0, -5, labelPaint);
            }
            canvas.Restore();
            renderStopwatch.Restart();
        }

        public void InvalidateRect(SKRect dirtyRect)
        {
            // BeginInvoke lets callers on other threads request the repaint, which then runs later
            // on the element's UI thread.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                InvalidateVisual();
            }));
        }

        private static string XorString(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }
    }
}
