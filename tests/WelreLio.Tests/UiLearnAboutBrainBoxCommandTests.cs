using System.Collections.Generic;
using Xunit;

namespace WelreLio.Tests
{
    // Commands whose bases are joined to the built ones under other names.
    [Collection("Command platform")] // PlatformServices.Current is one shared slot
    public class UiLearnAboutBrainBoxCommandTests
    {
        // Attachment.LearnAboutBrainBox (Desktop/Commands/LearnAboutBrainBoxCommand.cs, on AttachmentCommandBase), run by name
        // through the command manager, hands its help page's address to the platform once (the address is hidden text).
        [Fact]
        public void LearnAboutBrainBoxByName_OpensItsHelpPageThroughThePlatform()
        {
            var platform = new PlatformDouble();
            var before = WelreLio.Desktop.Commands.PlatformServices.Current;
            try
            {
                WelreLio.Desktop.Commands.PlatformServices.Current = platform;
                Assert.True(WelreLio.Desktop.CommandManager.Execute("Attachment.LearnAboutBrainBox", new CommandContext()));
                Assert.Single(platform.OpenedUrls);
            }
            finally
            {
                WelreLio.Desktop.Commands.PlatformServices.Current = before;
            }
        }

        private sealed class PlatformDouble : WelreLio.Desktop.Commands.CommandPlatform
        {
            public List<string> OpenedUrls { get; } = new List<string>();

            public override bool OpenUrl(string url)
            {
                OpenedUrls.Add(url);
                return true;
            }
        }
    }
}
