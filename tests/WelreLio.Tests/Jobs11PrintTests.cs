using Xunit;

namespace WelreLio.Tests
{
    // Printing (issue 13): Pdf.Print of the PDF pane (Commands/Pdf/PdfPrintCommand.cs), run through its command base.
    [Collection("Chosen brain and desktop")] // the PDF viewer shown in the pane is one shared store
    public class Jobs11PrintTests
    {
        private sealed class PdfViewerDouble : WelreLio.Commands.Pdf.IPdfCommandViewer
        {
            public int Prints;
            public bool ShowThumbnails { get; set; }
            public bool FitWidth { get; set; }
            public bool FitPage { get; set; }
            public void Print() => Prints++;
            public void RotateClockwise() { }
            public void RotateCounterclockwise() { }
        }

        // With no PDF shown Pdf.Print does not run; with one shown it prints that PDF, once per run.
        [Fact]
        public void PdfPrint_PrintsTheShownPdfOnly()
        {
            var command = new WelreLio.Commands.Pdf.PdfPrintCommand();
            var args = new WelreLio.Commands.CommandArgs();
            var viewer = new PdfViewerDouble();
            try
            {
                WelreLio.Commands.Pdf.PdfCommand.ActiveViewer = null;
                Assert.False(command.Execute(args));

                WelreLio.Commands.Pdf.PdfCommand.ActiveViewer = viewer;
                Assert.True(command.Execute(args));
                Assert.Equal(1, viewer.Prints);
            }
            finally
            {
                WelreLio.Commands.Pdf.PdfCommand.ActiveViewer = null;
            }
        }
    }
}
