/*
 * Wraps a document view in a ScrollViewer with an auto vertical scroll bar, and passes the
 * viewport size to the view whenever the viewer reports a viewport change or the panel is resized.
 * Document layout waits for the first layout pass in which the panel has a nonzero width. Width
 * changes are watched for back-and-forth reversals, and two in a row pin the vertical bar to
 * Visible. ResetScrollBar, run on each resize and whenever the line count changes, sets the bar
 * back to Auto and forgets the reversals.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;
using SkiaSharp.Views.WPF;
using SkiaSharp.Views.Desktop;
using Ixlerio.Model;
using WelreLio;
using System.Collections;
using Ixlerio;

namespace Ixlerio.WinCommon
{
    /// <summary>
    /// Scrollable panel hosting a document view.
    /// </summary>
    public class FreeTextPanel : ContentControl
    {
        ScrollViewer scrollViewer;

        public IxlerioDocumentView DocumentView { get; private set; }
        
        public FreeTextPanel(IxlerioDocument document)
        {
            Initialize(document);
        }

        void Initialize(IxlerioDocument document)
        {
            scrollViewer = new ScrollViewer()
            {
                VerticalScrollBarVisibility = ScrollBarVisibility.Auto,
                Focusable = false
            };

            Content = scrollViewer;

            DocumentView = new IxlerioDocumentView(document, scrollViewer);
            scrollViewer.Content = DocumentView;

            scrollViewer.ScrollChanged += OnScrollChanged;
            LayoutUpdated += OnLayoutUpdated;
            SizeChanged += OnSizeChanged;
            DocumentView.ContentChanged += OnContentChanged;
        }
        void OnContentChanged(object sender, ContentChangedEventArgs e)
        {
            // Only a change in line count unpins the bar, so edits that keep the count leave a
            // pinned Visible bar in place; lastLineCount starts at 0, so the first event with any
            // lines resets it.
            if (DocumentView.Model.Layout.LineCount != lastLineCount)
            {
                ResetScrollBar();
            }

            lastLineCount = DocumentView.Model.Layout.LineCount;
        }

        void OnScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            if (e.ViewportHeightChange != 0 || e.ViewportWidthChange != 0)
            {
                
                DocumentView.SetViewportSize(new Size(e.ViewportWidth, e.ViewportHeight));

                if (e.ViewportWidthChange != 0)
                {
                    DateTime now = DateTime.UtcNow;
                    // A reversal is a width change that exactly undoes the previous one: with -17,
                    // then +17, then -17, the second and third events are enqueued, and the third
                    // brings the count to 2 and pins the bar. Any change that is not a reversal
                    // empties the queue.
                    if (lastViewportWidthChange == -e.ViewportWidthChange)
                    {
                        widthFlipTimes.Enqueue(now);

                        if (widthFlipTimes.Count > 1)
                        {
                            scrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Visible;
                            widthFlipTimes.Clear();
                        }
                    }
                    else
                    {
                        widthFlipTimes.Clear();
                    }

                    // Measured against the previous width change, so a reversal more than half a
                    // second after it is enqueued and then dropped here; reversals must follow
                    // each other quickly to pin the bar.
                    if ((now - lastWidthChangeTime).TotalSeconds > 0.5)
                    {
                        // cleanup
                        widthFlipTimes.Clear();
                    }

                    lastWidthChangeTime = DateTime.UtcNow;

                    lastViewportWidthChange = e.ViewportWidthChange;
                }

            }
        }

        bool initialized = false;

        void OnLayoutUpdated(object sender, EventArgs e)
        {
            // Runs once, because the handler unsubscribes itself, and waits until ActualWidth is
            // positive so the document is not laid out against a zero width.
            if (!initialized && ActualWidth > 0)
            {
                initialized = true;

                LayoutUpdated -= OnLayoutUpdated;

                DocumentView.LayoutDocument();
            }
        }

        int lastLineCount = 0;

        double lastViewportWidthChange = 0;

        Queue<DateTime> widthFlipTimes = new Queue<DateTime>();

        DateTime lastWidthChangeTime = DateTime.UtcNow;

        void ResetScrollBar()
        {
            widthFlipTimes.Clear();
            scrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
        }

        void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            ResetScrollBar();
            DocumentView.SetViewportSize(new Size(scrollViewer.ViewportWidth, scrollViewer.ViewportHeight));
        }
    }
}
