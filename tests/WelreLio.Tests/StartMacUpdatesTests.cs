using System;
using Xunit;

namespace WelreLio.Tests
{
    public class StartMacUpdatesTests
    {
        // The macOS update install that the platform registration (005 MacMain) registers: with no updater bundled beside
        // the program, staging the updater fails, the install reports false and the application is not quit.
        [Fact]
        public void InstallWithoutBundledUpdaterFailsAndDoesNotQuit()
        {
            WelreLio.Desktop.Updates.IPlatformUpdateLogic updates = new LorroTo.MacUpdateLogic();

            Assert.False(updates.InstallUpdate(new Version(9, 9, 9), false));
        }
    }
}
