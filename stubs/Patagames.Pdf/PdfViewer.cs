// Stand-in for the Patagames PDF engine's WPF viewer (Patagames.Pdf.Net.Controls.Wpf): keeps the document, the
// current page, zoom, rotation and highlights the code sets, and draws nothing.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Patagames.Pdf.Enums;
using Patagames.Pdf.Net.EventArguments;

namespace Patagames.Pdf.Net.Controls.Wpf
{
    public enum SizeModes { None, FitToHeight, FitToWidth, FitToSize, Zoom }

    public class PdfViewer : Control
    {
        int currentIndex;
        readonly List<(int Page, int CharIndex, int Count, Color Color)> highlights = new List<(int, int, int, Color)>();

        public PdfDocument Document { get; private set; }
        public bool ShowCurrentPageHighlight { get; set; }
        public SizeModes SizeMode { get; set; } = SizeModes.FitToWidth;
        public float Zoom { get; set; } = 1f;
        public string SelectedText => "";
        public int ScrolledToChar { get; private set; }

        public event EventHandler<DocumentClosingEventArgs> BeforeDocumentChanged;
        public event EventHandler AfterDocumentChanged;
        public event EventHandler DocumentLoaded;
        public event EventHandler<DocumentClosingEventArgs> DocumentClosing;
        public event EventHandler DocumentClosed;
        public event EventHandler CurrentPageChanged;

        public int CurrentIndex
        {
            get => currentIndex;
            set
            {
                if (currentIndex == value)
                    return;
                currentIndex = value;
                CurrentPageChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public PdfPage CurrentPage => Document != null && currentIndex >= 0 && currentIndex < Document.Pages.Count ? Document.Pages[currentIndex] : null;

        public void LoadDocument(string path, string password = null) => Replace(() => PdfDocument.Load(path, null, password));

        public void LoadDocument(byte[] content, string password = null) => Replace(() => PdfDocument.Load(content, null, password));

        void Replace(Func<PdfDocument> load)
        {
            BeforeDocumentChanged?.Invoke(this, new DocumentClosingEventArgs());
            CloseDocument();
            Document = load();
            currentIndex = 0;
            DocumentLoaded?.Invoke(this, EventArgs.Empty);
            AfterDocumentChanged?.Invoke(this, EventArgs.Empty);
        }

        public void CloseDocument()
        {
            if (Document == null)
                return;
            DocumentClosing?.Invoke(this, new DocumentClosingEventArgs());
            Document.Dispose();
            Document = null;
            highlights.Clear();
            DocumentClosed?.Invoke(this, EventArgs.Empty);
        }

        public void ScrollToPage(int index)
        {
            if (Document != null && index >= 0 && index < Document.Pages.Count)
                CurrentIndex = index;
        }

        public void ScrollToChar(int charIndex)
        {
            ScrolledToChar = charIndex;
        }

        /// <summary>The page under a point, with the pages stacked top to bottom in equal heights (-1 outside).</summary>
        public int PointInPage(Point point)
        {
            if (Document == null || Document.Pages.Count == 0 || ActualHeight <= 0)
                return -1;
            int index = (int)(point.Y / (ActualHeight / Document.Pages.Count));
            return index >= 0 && index < Document.Pages.Count ? index : -1;
        }

        public void RotatePage(int index, PageRotate rotate)
        {
            if (Document != null && index >= 0 && index < Document.Pages.Count)
                Document.Pages[index].Rotation = rotate;
        }

        public void HighlightText(int pageIndex, int charIndex, int charsCount, Color color)
        {
            highlights.Add((pageIndex, charIndex, charsCount, color));
        }

        public void RemoveHighlightFromText()
        {
            highlights.Clear();
        }
    }
}
