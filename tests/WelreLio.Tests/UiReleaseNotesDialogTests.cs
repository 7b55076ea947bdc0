using Xunit;

namespace WelreLio.Tests
{
    [Collection("Xwt application")] // they share the Xwt stand-in's one application loop
    public class UiReleaseNotesDialogTests
    {
        class ReleaseNotesDouble : WelreLio.Dialogs.ReleaseNotesDialog
        {
            public ReleaseNotesDouble(bool isMajorVersion) : base(isMajorVersion, "main notes", "extra notes") { }

            public int OtherButtons => buttons.Count;
        }

        // The release notes of a minor version offer a second button beside the default one; a major version's only
        // the default one.
        [Fact]
        public void ReleaseNotesDialog_MinorVersionOffersASecondButton_MajorOnlyTheDefault()
        {
            var minor = new ReleaseNotesDouble(false);
            var major = new ReleaseNotesDouble(true);
            try
            {
                Assert.Equal(1, minor.OtherButtons);
                Assert.Equal(0, major.OtherButtons);
            }
            finally
            {
                minor.Dispose();
                major.Dispose();
            }
        }
    }
}
