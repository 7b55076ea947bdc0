/*
 * Commands for the PDF viewer, each forwarding to the `PdfViewer` or `PdfFindBar` supplied by
 * `PdfCommandBase`. The zoom modes and thumbnail visibility are also written to `App.Settings`, so
 * the choice is stored beyond the current viewer. `IsChecked` reports the viewer's current state
 * and returns false when no viewer or find bar is present.
 */
namespace WelreLio.Commands
{
    [InterComponent("Pdf.ActualSize")]
    public class PdfActualSizeCommand : PdfCommandBase
    {
        protected override void OnExecute(CommandContext context)
        {
            // Actual size also resets the stored zoom factor to 1; the fit modes leave the factor
            // unchanged.
            PdfViewer.IsActualSize = true;
            App.Settings.PdfZoomMode = PdfZoomMode.ActualSize;
            App.Settings.PdfZoomFactor = 1f;
        }

        public override bool IsChecked(CommandContext context)
        {
            // Returns false when no viewer is present.
            return PdfViewer != null && PdfViewer.IsActualSize;
        }
    }

    [InterComponent("Pdf.RotateClockwise")]
    public class PdfRotateClockwiseCommand : PdfCommandBase
    {
        protected override void OnExecute(CommandContext context)
        {
            PdfViewer.RotateClockwise();
        }
    }

    [InterComponent("Pdf.RotateCounterclockwise")]
    public class PdfRotateCounterclockwiseCommand : PdfCommandBase
    {
        protected override void OnExecute(CommandContext context)
        {
            PdfViewer.RotateCounterclockwise();
        }
    }

    [InterComponent("Pdf.Print")]
    public class PdfPrintCommand : PdfCommandBase
    {
        protected override void OnExecute(CommandContext context)
        {
            PdfViewer.Print();
        }
    }

    [InterComponent("Pdf.FitPage")]
    public class PdfFitPageCommand : PdfCommandBase
    {
        protected override void OnExecute(CommandContext context)
        {
            PdfViewer.IsFitPage = true;
            App.Settings.PdfZoomMode = PdfZoomMode.FitPage;
        }

        public override bool IsChecked(CommandContext context)
        {
            return PdfViewer != null && PdfViewer.IsFitPage;
        }

        /// <summary>
        /// Fit-page is offered only on Windows, and visibility and both menu flags follow the same
        /// platform check.
        /// </summary>
        public override bool IsVisible(CommandContext context)
        {
            return WelreLio.Core.Platform.IsWindows;
        }

        public override bool ShowInMainMenu { get { return WelreLio.Core.Platform.IsWindows; } }

        public override bool ShowInContextMenu { get { return WelreLio.Core.Platform.IsWindows; } }
    }

    [InterComponent("Pdf.FitWidth")]
    public class PdfFitWidthCommand : PdfCommandBase
    {
        protected override void OnExecute(CommandContext context)
        {
            PdfViewer.IsFitWidth = true;
            App.Settings.PdfZoomMode = PdfZoomMode.FitWidth;
        }

        public override bool IsChecked(CommandContext context)
        {
            return PdfViewer != null && PdfViewer.IsFitWidth;
        }
    }

    [InterComponent("Pdf.Thumbnails")]
    public class PdfThumbnailsCommand : PdfCommandBase
    {
        protected override void OnExecute(CommandContext context)
        {
            // The new value is read back from the viewer after toggling, so the setting matches
            // what the viewer now shows.
            PdfViewer.ShowThumbnails = !PdfViewer.ShowThumbnails;

            App.Settings.PdfShowThumbnails = PdfViewer.ShowThumbnails;
        }

        public override bool IsChecked(CommandContext context)
        {
            return PdfViewer != null && PdfViewer.ShowThumbnails;
        }
    }

    [InterComponent("Pdf.Find")]
    public class PdfFindCommand : PdfCommandBase
    {
        protected override void OnExecute(CommandContext context)
        {
            // The find bar toggle is not saved to settings, unlike the thumbnail toggle.
            PdfFindBar.IsOpen = !PdfFindBar.IsOpen;
        }

        public override bool IsChecked(CommandContext context)
        {
            // Returns false when there is no find bar.
            return PdfFindBar is not null && PdfFindBar.IsOpen;
        }
    }
}
