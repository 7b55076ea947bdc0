// Stand-in for the Patagames PDF engine (Pdfium.Net SDK, not served by any registry): documents are read with
// the served PdfPig package (page count and page text); nothing is rendered.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using Patagames.Pdf.Enums;
using Patagames.Pdf.Net.EventArguments;
using Patagames.Pdf.Net.Exceptions;

namespace Patagames.Pdf.Enums
{
    public enum PageRotate { Normal, Rotate90, Rotate180, Rotate270 }

    [Flags]
    public enum FindFlags { None = 0, MatchCase = 1, }
}

namespace Patagames.Pdf.Net.Exceptions
{
    public class InvalidPasswordException : Exception
    {
        public InvalidPasswordException(Exception inner) : base("The password is missing or wrong.", inner) { }
    }
}

namespace Patagames.Pdf.Net.EventArguments
{
    public class DocumentClosingEventArgs : EventArgs
    {
    }

    public class FoundTextAddedEventArgs : EventArgs
    {
        public FoundTextAddedEventArgs(PdfSearch.FoundText foundText)
        {
            FoundText = foundText;
        }

        public PdfSearch.FoundText FoundText { get; }
    }
}

namespace Patagames.Pdf.Net
{
    public static class PdfCommon
    {
        public static bool IsInitialized { get; private set; }

        /// <summary>Keeps the caller's engine key and paths as given; this stand-in checks nothing with them.</summary>
        public static void Initialize(string licenseKey, string specificPath, string iconPath)
        {
            IsInitialized = true;
        }
    }

    public class PdfForms { }

    public class PdfPage
    {
        internal PdfPage(string text)
        {
            Text = text;
        }

        public string Text { get; }
        public PageRotate Rotation { get; set; }
    }

    public class PdfDocument : IDisposable
    {
        PdfDocument(List<PdfPage> pages)
        {
            Pages = pages;
        }

        public IReadOnlyList<PdfPage> Pages { get; }

        public static PdfDocument Load(string path, PdfForms forms, string password)
        {
            return Open(options => UglyToad.PdfPig.PdfDocument.Open(path, options), password);
        }

        public static PdfDocument Load(byte[] content, PdfForms forms, string password)
        {
            return Open(options => UglyToad.PdfPig.PdfDocument.Open(content, options), password);
        }

        static PdfDocument Open(Func<UglyToad.PdfPig.ParsingOptions, UglyToad.PdfPig.PdfDocument> open, string password)
        {
            var options = new UglyToad.PdfPig.ParsingOptions();
            if (password != null)
                options.Password = password;
            try
            {
                using (var document = open(options))
                {
                    var pages = new List<PdfPage>();
                    foreach (var page in document.GetPages())
                        pages.Add(new PdfPage(page.Text));
                    return new PdfDocument(pages);
                }
            }
            catch (UglyToad.PdfPig.Exceptions.PdfDocumentEncryptedException ex)
            {
                throw new InvalidPasswordException(ex);
            }
        }

        public void Dispose() { }
    }

    /// <summary>Finds a text in the pages of a document on a background thread.</summary>
    public class PdfSearch
    {
        public class FoundText
        {
            public int PageIndex { get; set; }
            public int CharIndex { get; set; }
            public int CharsCount { get; set; }
        }

        readonly PdfDocument document;
        CancellationTokenSource cancellation;

        public PdfSearch(PdfDocument document)
        {
            this.document = document;
        }

        public bool IsBusy { get; private set; }

        public event EventHandler<FoundTextAddedEventArgs> FoundTextAdded;
        public event RunWorkerCompletedEventHandler SearchCompleted;

        public void Start(string text, FindFlags flags)
        {
            End();
            var token = (cancellation = new CancellationTokenSource()).Token;
            IsBusy = true;
            var comparison = flags.HasFlag(FindFlags.MatchCase) ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            ThreadPool.QueueUserWorkItem(_ =>
            {
                for (int page = 0; document != null && !string.IsNullOrEmpty(text) && page < document.Pages.Count && !token.IsCancellationRequested; page++)
                {
                    string pageText = document.Pages[page].Text ?? "";
                    for (int at = pageText.IndexOf(text, comparison); at >= 0 && !token.IsCancellationRequested; at = pageText.IndexOf(text, at + text.Length, comparison))
                        FoundTextAdded?.Invoke(this, new FoundTextAddedEventArgs(new FoundText { PageIndex = page, CharIndex = at, CharsCount = text.Length }));
                }
                IsBusy = false;
                SearchCompleted?.Invoke(this, new RunWorkerCompletedEventArgs(null, null, token.IsCancellationRequested));
            });
        }

        public void End()
        {
            cancellation?.Cancel();
        }
    }

    /// <summary>Prints the pages of a document through System.Drawing's print queue.</summary>
    public class PdfPrintDocument : System.Drawing.Printing.PrintDocument
    {
        readonly PdfDocument document;
        int page;

        public PdfPrintDocument(PdfDocument document, int mode)
        {
            this.document = document;
        }

        protected override void OnBeginPrint(System.Drawing.Printing.PrintEventArgs e)
        {
            page = PrinterSettings.PrintRange == System.Drawing.Printing.PrintRange.SomePages ? PrinterSettings.FromPage - 1 : 0;
            base.OnBeginPrint(e);
        }

        protected override void OnPrintPage(System.Drawing.Printing.PrintPageEventArgs e)
        {
            int last = PrinterSettings.PrintRange == System.Drawing.Printing.PrintRange.SomePages ? PrinterSettings.ToPage - 1 : document.Pages.Count - 1;
            page++;
            e.HasMorePages = page <= Math.Min(last, document.Pages.Count - 1);
            base.OnPrintPage(e);
        }
    }
}
