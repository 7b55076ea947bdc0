using System;
using WelreLio.Desktop;
using WelreLio.Desktop.Commands;
using Xunit;

namespace WelreLio.Tests
{
    // Pdf.ZoomIn (Desktop/Plugins/ZoomInPdfCommand.cs on PdfCommand), run by its name through the command manager on the PDF
    // shown in the preview pane of the tab in front.
    [Collection("Chosen brain and desktop")] // the commands' tab in front is one shared store
    public class DesktopPdfZoomCommandsTests
    {
        private sealed class TabDouble : ITabContent
        {
            public PreviewPanel PreviewPane { get; } = new PreviewPanel();
            public void ShowPreview(string location) { }
        }

        private sealed class ViewerDouble : WelreLio.Design.IPdfViewer
        {
            public float ZoomFactor { get; set; } = 1f;
            public void ZoomLevelIncrease() => ZoomFactor *= 2f;
            public void ZoomLevelDecrease() => ZoomFactor /= 2f;
            public void Load(string pdfFilePath) { }
            public void PageIndexIncrease() { }
            public void PageIndexDecrease() { }
            public void ZoomToFit() { }
            public void ZoomToActualSize() => ZoomFactor = 1f;
            public bool IsFitToWidthZoomMode { get; set; }
            public bool IsFitToHeightZoomMode { get; set; }
            public bool IsToggleMarkupMode { get; set; }
            public bool IsToggleInvertColors { get; set; }
            public void SetMetadata(string citationKey, bool isFavorite) { }
            public void SetIsFavorite(bool isFavorite) { }
            public void InvalidateIndex() { }
            public int CurrentPageIndex => 0;
            public int NumberOfPages => 1;
            public event EventHandler PageIndexChanged { add { } remove { } }
            public string SelectedText => null;
        }

        // Without a PDF shown the command does not run; with one it zooms the viewer in and stores its scale as a custom zoom.
        [Fact]
        public void ZoomIn_ZoomsTheShownPdfAndStoresItsScaleAsACustomZoom()
        {
            var tab = new TabDouble();
            var viewer = new ViewerDouble();
            try
            {
                AppCommand.CurrentTab = tab;
                Assert.False(CommandManager.Execute("Pdf.ZoomIn", new CommandContext()));

                tab.PreviewPane.PdfViewer = viewer;
                Assert.True(CommandManager.Execute("Pdf.ZoomIn", new CommandContext()));
                Assert.Equal(2f, viewer.ZoomFactor);
                Assert.Equal(WelreLio.Commands.Pdf.PdfZoom.Custom, WelreLio.Desktop.Services.Settings.PdfZoomMode);
                Assert.Equal(2f, WelreLio.Desktop.Services.Settings.PdfZoom);
            }
            finally
            {
                AppCommand.CurrentTab = null;
            }
        }

        // Pdf.ActualSize, run by name, shows the PDF in front at its actual size (ticked while it is) and stores a custom
        // zoom of 1.
        [Fact]
        public void ActualSize_ShowsTheShownPdfAtScaleOneAndStoresIt()
        {
            var tab = new TabDouble();
            var viewer = new ViewerDouble { ZoomFactor = 4f };
            try
            {
                AppCommand.CurrentTab = tab;
                tab.PreviewPane.PdfViewer = viewer;
                Assert.False(CommandManager.Get("Pdf.ActualSize").IsChecked(new CommandContext()));

                Assert.True(CommandManager.Execute("Pdf.ActualSize", new CommandContext()));

                Assert.Equal(1f, viewer.ZoomFactor);
                Assert.True(CommandManager.Get("Pdf.ActualSize").IsChecked(new CommandContext()));
                Assert.Equal(WelreLio.Commands.Pdf.PdfZoom.Custom, WelreLio.Desktop.Services.Settings.PdfZoomMode);
                Assert.Equal(1f, WelreLio.Desktop.Services.Settings.PdfZoom);
            }
            finally
            {
                AppCommand.CurrentTab = null;
            }
        }
    }
}
