// Gap: the Windows PDF viewer (PdfViewerControl.cs beside this file, on the Patagames viewer; the PDF viewer 013's desktop
// utilities make, which the scrambled copy of those utilities names __x_xx_xxx___x_x__xxxxx_) as the viewer contract it
// implements (015 Design/WidgetHelper.cs IPdfViewer; the file names it under the scrambled Design namespace, which holds no
// such interface, so its base list names the built one) and as the viewer the PDF commands drive (015 Commands/Pdf/Gaps.cs
// IPdfCommandViewer), met as the macOS viewer meets the contract (004 Gaps/PdfPreviewViewGaps.cs). The viewer holds these
// jobs under scrambled names, in the order of the commands that drive them (015 __x_x__xxx_x_______xxx_/____x___xxxxxxx_____x_/
// _x__x__xx_xx.cs: fit page, fit width, thumbnails; then rotate, print, find): load, zoom in and out, actual size, zoom,
// fit page (the page viewer's size mode None), fit width, thumbnails, rotate clockwise (Normal to 90 degrees) and
// counterclockwise, print, the selected text; these hand on to them. Page navigation moves the page viewer's current page as
// the viewer's own thumbnail click does; PageIndexChanged is the page viewer's current-page event. Fit-to-height and zoom to
// fit are fit page (the whole page, as on macOS). The viewer has no markup mode, colour inversion, citation metadata,
// favourite mark or search index of its own (no viewer of the tree has): those answer off and refuse to be set.
// - Mended in the viewer: the thumbnails' choice, which the Pdf.Thumbnails command stores as the app's preference
//   (TheWorld.Configuration.PdfShowThumbnails, App.Preferences.ShowPdfThumbnails), was read from the Windows settings'
//   flag (010 _xx_x_____x___x/_xx_xx_x____xx______xxx_.cs, a copy of the client settings that holds no such flag) cast
//   from the app facade's window settings; it is read where the command stores it. Joined by renaming: the print helper
//   (Ixlerio.__xxx__x_xxx_____x___x_x._xxxx__x________x_x_x_x, declared nowhere) is the static PDF print of the 009 editor
//   view IxlerioView (the same dispatcher, path and delete-after-print flag).
// - Written: the PDF engine's licence-key holder _xxxx_xxxxxxxx______x___ (declared nowhere; the 009 view's
//   _x_xxx__xx__x___x_xxxxx at the same step is joined to it): no key, so the engine runs unlicensed. The window-frame colours' text colour
//   TextColor (015 MainWindowGaps.cs GuiColors; a text colour where 015 files read it) is the theme's text
//   colour (Desktop.Colors.TextColor, as Widgets/ThemeColors.cs reads it). The main menu's step on a right click
//   __x____xxxxxxxx__x_x_xx is declared nowhere and no file shows what it does: it does nothing.
using System;

namespace WelreLio.WindowsFrontEnd.FrontEndPlatform
{
	internal partial class PdfViewerControl : WelreLio.Commands.Pdf.IPdfCommandViewer
	{
		public void Load(string pdfFilePath) => LoadDocument(pdfFilePath);

		public event EventHandler PageIndexChanged
		{
			add => _pageViewer.CurrentPageChanged += value;
			remove => _pageViewer.CurrentPageChanged -= value;
		}

		public void PageIndexIncrease()
		{
			if (_pageViewer.CurrentIndex < NumberOfPages - 1)
				ShowPage(_pageViewer.CurrentIndex + 1);
		}

		public void PageIndexDecrease()
		{
			if (_pageViewer.CurrentIndex > 0)
				ShowPage(_pageViewer.CurrentIndex - 1);
		}

		private void ShowPage(int index)
		{
			_pageViewer.ScrollToPage(index);
			_pageViewer.CurrentIndex = index;
		}

		public int CurrentPageIndex => _pageViewer.Document == null ? -1 : _pageViewer.CurrentIndex;

		public int NumberOfPages => _pageViewer.Document == null ? 0 : _pageViewer.Document.Pages.Count;

		public void ZoomLevelIncrease() => ZoomIn();

		public void ZoomLevelDecrease() => ZoomOut();

		public void ZoomToFit() => FitToPage = true;

		public void ZoomToActualSize() => ActualSize = true;

		public float ZoomFactor
		{
			get => Zoom;
			set => Zoom = value;
		}

		public bool IsFitToWidthZoomMode
		{
			get => FitToWidth;
			set => FitToWidth = value;
		}

		public bool IsFitToHeightZoomMode
		{
			get => FitToPage;
			set => FitToPage = value;
		}

		public bool IsToggleMarkupMode
		{
			get => false;
			set => throw new NotSupportedException();
		}

		public bool IsToggleInvertColors
		{
			get => false;
			set => throw new NotSupportedException();
		}

		public void SetMetadata(string citationKey, bool isFavorite) => throw new NotSupportedException();

		public void SetIsFavorite(bool isFavorite) => throw new NotSupportedException();

		public void InvalidateIndex() => throw new NotSupportedException();

		public string SelectedText => _xxxxx___xx___xx_xxxxx_;

		public bool ShowThumbnails
		{
			get => ThumbnailsVisible;
			set => ThumbnailsVisible = value;
		}

		public bool FitWidth
		{
			get => FitToWidth;
			set => FitToWidth = value;
		}

		public bool FitPage
		{
			get => FitToPage;
			set => FitToPage = value;
		}

		public void Print() => PrintDocument();

		public void RotateClockwise() => RotatePageClockwise();

		public void RotateCounterclockwise() => RotatePageCounterClockwise();
	}
}

namespace WelreLio._____x__x__x_xx___x_x_
{
	public static class _xxxx_xxxxxxxx______x___
	{
		public static string ______x_x_x___xx_xx_x_x_ => null;
	}
}

namespace WelreLio.WindowsFrontEnd.FrontEndPlatform
{
	internal static class PdfViewerControlNames
	{
		extension(WelreLio._xxxx__x_xxx_x_x_x___x__.GuiColors)
		{
			public static Xwt.Drawing.Color TextColor => WelreLio.Desktop.Colors.TextColor;
		}

		extension(WelreLio._xxxx__x_xxx_x_x_x___x__.MainMenu)
		{
			public static void __x____xxxxxxxx__x_x_xx()
			{
			}
		}
	}
}
