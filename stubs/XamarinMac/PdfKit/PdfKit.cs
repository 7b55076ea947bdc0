// Stand-in for Xamarin.Mac's PdfKit. No PDF renderer here: a document reads its pages and their text with the served
// PdfPig, a find searches that text for real and reports each match to the delegate; views keep the page, selection and
// scale the code sets, and draw nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using AppKit;
using CoreGraphics;
using Foundation;
using UglyToad.PdfPig;

namespace Foundation
{
	[Flags]
	public enum NSStringCompareOptions : ulong
	{
		None = 0,
		CaseInsensitiveSearch = 1,
	}
}

namespace PdfKit
{
	public class PdfPage : NSObject
	{
		internal PdfPage (PdfDocument document, string text) { Document = document; Text = text; }
		public PdfDocument Document { get; }
		internal string Text { get; }
		public nint Rotation { get; set; }
	}

	public class PdfSelection : NSObject
	{
		readonly List<PdfPage> pages = new List<PdfPage> ();

		public PdfSelection (PdfDocument document) { }
		internal PdfSelection (PdfPage page, string text) { pages.Add (page); Text = text; }

		public PdfPage[] Pages => pages.ToArray ();
		public string Text { get; private set; }

		public void AddSelection (PdfSelection selection)
		{
			pages.AddRange (selection.pages.Where (p => !pages.Contains (p)));
			Text = Text == null ? selection.Text : Text + Environment.NewLine + selection.Text;
		}
	}

	public class PdfDocumentDelegate : NSObject
	{
		public virtual void DidBeginDocumentFind (NSNotification notification) { }
		public virtual void DidMatchString (PdfSelection instance) { }
	}

	public class PdfDocument : NSObject
	{
		readonly List<PdfPage> pages = new List<PdfPage> ();
		bool cancelled;

		public PdfDocument (NSUrl url)
		{
			try {
				using (var pdf = UglyToad.PdfPig.PdfDocument.Open (url.Path))
					foreach (var page in pdf.GetPages ())
						pages.Add (new PdfPage (this, page.Text));
			} catch (Exception e) {
				NSApplication.Log ("PdfDocument: cannot read " + url.Path + ": " + e.Message);
			}
		}

		public PdfDocumentDelegate Delegate { get; set; }

		public PdfPage GetPage (nint index) => index >= 0 && index < pages.Count ? pages [(int)index] : null;
		public nint GetPageIndex (PdfPage page) => pages.IndexOf (page);
		public nint PageCount => pages.Count;

		// Searches every page's text on the main loop and reports each match, as PdfKit's asynchronous find does.
		public void FindAsync (string text, NSStringCompareOptions options)
		{
			cancelled = false;
			var comparison = options.HasFlag (NSStringCompareOptions.CaseInsensitiveSearch) ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
			NSRunLoop.Main.BeginInvoke (() => {
				Delegate?.DidBeginDocumentFind (new NSNotification ("PDFDocumentDidBeginFindNotification", this));
				foreach (var page in pages) {
					for (int at = page.Text.IndexOf (text, comparison); at >= 0 && !cancelled; at = page.Text.IndexOf (text, at + text.Length, comparison))
						Delegate?.DidMatchString (new PdfSelection (page, page.Text.Substring (at, text.Length)));
				}
			});
		}

		public void CancelFind () => cancelled = true;
	}

	public class PdfView : NSView
	{
		PdfDocument document;

		public PdfDocument Document {
			get => document;
			set {
				document = value;
				CurrentPage = value?.GetPage (0);
				CurrentSelection = null;
			}
		}

		public PdfPage CurrentPage { get; private set; }
		public PdfSelection CurrentSelection { get; private set; }
		public bool AutoScales { get; set; }
		public bool DisplaysPageBreaks { get; set; }
		public nfloat ScaleFactor { get; set; } = 1;

		public void GoToPage (PdfPage page) { if (page != null) CurrentPage = page; }
		public void GoToFirstPage (NSObject sender) => GoToPage (document?.GetPage (0));
		public void GoToNextPage (NSObject sender) => GoToPage (document?.GetPage (document.GetPageIndex (CurrentPage) + 1));
		public void GoToPreviousPage (NSObject sender) => GoToPage (document?.GetPage (document.GetPageIndex (CurrentPage) - 1));
		public void SetCurrentSelection (PdfSelection selection, bool animate) => CurrentSelection = selection;
		public void ClearSelection () => CurrentSelection = null;
		public void Print (NSObject sender) => NSApplication.Log ("PdfView: no printer here");
		public void Print (NSPrintInfo printInfo, bool doPrintPanel) => NSApplication.Log ("PdfView: no printer here");
	}

	public class PdfThumbnailView : NSView
	{
		public PdfView PdfView { get; set; }
		public nint MaximumNumberOfColumns { get; set; }
		public CGSize ThumbnailSize { get; set; }
	}
}
