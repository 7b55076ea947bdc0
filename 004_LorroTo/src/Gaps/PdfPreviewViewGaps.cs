// Gap: the macOS PDF viewer (PdfViewer.cs PdfPreviewView, the MacPdfViewer that 005 NativeDesktopUtilities.CreatePdfViewer
// names) as the viewer contract it implements (015 Design/WidgetHelper.cs IPdfViewer). The view holds the contract's jobs
// under other names (LoadDocument, ZoomIn / ZoomOut, AutoScaling, ActualSize, ScaleFactor, IsEditable); these hand on to
// them. Page navigation and the page index are PdfKit's (the PdfView's current page in its document), raising
// PageIndexChanged as the contract's comment asks. Fit-to-height: PdfKit's auto scale fits the whole page. The macOS
// viewer has no colour inversion, citation metadata, favourite mark or search index of its own (no viewer of the tree has):
// those answer off and refuse to be set; nothing built calls them.
using System;

namespace LorroTo
{
	partial class PdfPreviewView
	{
		bool fitToHeight;

		public event EventHandler PageIndexChanged;

		public void Load (string pdfFilePath) => LoadDocument (pdfFilePath);

		public void PageIndexIncrease ()
		{
			_View.GoToNextPage (this);
			PageIndexChanged?.Invoke (this, EventArgs.Empty);
		}

		public void PageIndexDecrease ()
		{
			_View.GoToPreviousPage (this);
			PageIndexChanged?.Invoke (this, EventArgs.Empty);
		}

		public int CurrentPageIndex => _Document == null ? -1 : (int)_Document.GetPageIndex (_View.CurrentPage);

		public int NumberOfPages => _Document == null ? 0 : (int)_Document.PageCount;

		public void ZoomLevelIncrease () => ZoomIn ();

		public void ZoomLevelDecrease () => ZoomOut ();

		public void ZoomToFit () => AutoScaling = true;

		public void ZoomToActualSize () => ActualSize = true;

		public float ZoomFactor { get => ScaleFactor; set => ScaleFactor = value; }

		public bool IsFitToWidthZoomMode { get => AutoScaling && !fitToHeight; set { fitToHeight = false; AutoScaling = value; } }

		public bool IsFitToHeightZoomMode { get => AutoScaling && fitToHeight; set { fitToHeight = value; AutoScaling = value; } }

		public bool IsToggleMarkupMode { get => IsEditable; set => IsEditable = value; }

		public bool IsToggleInvertColors { get => false; set => throw new NotSupportedException (); }

		public void SetMetadata (string citationKey, bool isFavorite) => throw new NotSupportedException ();

		public void SetIsFavorite (bool isFavorite) => throw new NotSupportedException ();

		public void InvalidateIndex () => throw new NotSupportedException ();
	}
}
