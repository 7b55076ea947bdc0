using Xunit;

namespace WelreLio.Tests
{
    [Collection("Xwt application")] // they share the Xwt stand-in's one application loop
    public class UiChunkB10ReleaseNotesTests
    {
        class ReleaseNotesProbe : WelreLio.Dialogs.ReleaseNotesDialog
        {
            public ReleaseNotesProbe(bool isMajorVersion) : base(isMajorVersion, "main notes", "extra notes") { }

            public int OtherButtons => buttons.Count;
        }

        // The release notes of a minor version offer a second button beside the default one; a major version's only
        // the default one. Both show the notes in a word-wrapped label, 600 wide.
        [Fact]
        public void ReleaseNotesDialog_MinorVersionOffersASecondButton_MajorOnlyTheDefault()
        {
            var minor = new ReleaseNotesProbe(false);
            var major = new ReleaseNotesProbe(true);
            try
            {
                Assert.NotNull(minor.OkButton);
                Assert.Equal(1, minor.OtherButtons);
                Assert.NotNull(major.OkButton);
                Assert.Equal(0, major.OtherButtons);
                var label = Assert.IsAssignableFrom<Xwt.Label>(minor.Content);
                Assert.Equal(Xwt.WrapMode.Word, label.Wrap);
                Assert.Equal(600, minor.Width);
            }
            finally
            {
                minor.Dispose();
                major.Dispose();
            }
        }
    }
}
