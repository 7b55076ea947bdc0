using Foundation;
using AppKit;
using CoreGraphics;

namespace SyvaFen
{
	[Register ("MainWindow")]
	partial class MainWindow
	{
		void ReleaseDesignerOutlets ()
		{
		}
	}

	[Register ("MainWindowController")]
	partial class MainWindowController
	{
		[Outlet]
		NSProgressIndicator ProgressIndicator { get; set; }

		[Outlet]
		NSTextField StatusLabel { get; set; }

		void ReleaseDesignerOutlets ()
		{
			if (StatusLabel != null) {
				StatusLabel.Dispose ();
				StatusLabel = null;
			}

			if (ProgressIndicator != null) {
				ProgressIndicator.Dispose ();
				ProgressIndicator = null;
			}
		}
	}
}
