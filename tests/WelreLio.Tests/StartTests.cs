using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace WelreLio.Tests
{
    // The program's start: the macOS front end's own Main (004_LorroTo AppEntry.Main), run as its own process on the
    // stand-ins for Xamarin.Mac and Xwt, and what its crash/launch helper (015 DistribHelpers) does.
    public class StartTests
    {
        // Main attaches the application delegate registered as "AppDelegate", which runs the start in DidFinishLaunching: Xwt
        // as guest, the settings (the data folder logged), the container and registrations, which stop at the app description
        // (MacMain.CreateAppInfo), whose system-version pattern is hidden text: the error goes through the program's crash
        // reporter into the log, and the unhandled error ends the process before the quit.
        [Fact]
        public void Main_AttachesTheDelegate_RunsTheStartInOrder_UntilTheHiddenVersionPattern()
        {
            var start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false };
            start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "WelreLio.Mac.dll"));
            // No user is here to choose Quit: the AppKit stand-in terminates the application after this time.
            start.Environment["XAMARIN_MAC_QUIT_AFTER_SECONDS"] = "10";
            using (var app = Process.Start(start))
            {
                var error = app.StandardError.ReadToEndAsync();
                var output = app.StandardOutput.ReadToEnd();
                Assert.True(app.WaitForExit(60000), "the program did not end");
                var lines = output.Split('\n').Select(line => line.Trim()).ToList();
                var order = new Func<string, bool>[] {
                    line => line == "[AppKit] NSApplication.Init: shared application created",
                    line => line == "[AppKit] NSApplication.Main: delegate LorroTo.AppDelegate",
                    line => line == "[AppKit] WillFinishLaunching",
                    line => line == "[AppKit] DidFinishLaunching",
                    line => line.Contains(" INFO "),
                    line => line.Contains(" ERROR ") && line.Contains("System.Text.RegularExpressions.RegexParseException"),
                }.Select(expected => lines.FindIndex(line => expected(line))).ToList();
                Assert.DoesNotContain(-1, order);
                Assert.Equal(order.OrderBy(i => i), order);
                Assert.DoesNotContain("[AppKit] Terminate", lines);
                Assert.NotEqual(0, app.ExitCode);
            }
        }

        [Fact]
        public void OpenFile_OfAMissingFile_ShowsAnErrorInsteadOfLaunching()
        {
            var missing = Path.Combine(Path.GetTempPath(), "start-" + Guid.NewGuid().ToString("N"), "note.pdf");
            var before = Xwt.MessageDialog.Shown.Count;

            WelreLio._xx_x_xx___xxxx_xxxxxx_x.DistribHelpers.OpenFile(missing);

            // Read by index: other tests may show messages meanwhile, which an enumeration of the list would not survive.
            var shown = Xwt.MessageDialog.Shown;
            Assert.Contains(Enumerable.Range(before, shown.Count - before).Select(i => shown[i]), message => message.StartsWith("error: "));
        }

        // The macOS start hands its services object to the UI's start as the platform services: once the core's registration
        // (which the start's registrations end with) has taken the start's settings, it gives the data root the start chose
        // (where the UI's start keeps its data) and the services of the container (here the core's queue).
        [Fact]
        public void ServicesObject_AfterTheCoreRegistration_GivesTheUiStartTheDataRootAndTheContainersServices()
        {
            var container = new TinyIoC.TinyIoCContainer();
            var services = new WelreLio._xxxxxx__x_xxxxx__xxx__.DependencyContainer(new WelreLio.Core.TinyIoCDependencyResolver(container));
            var settings = new WelreLio._xxxxxx__x_xxxxx__xxx__.CoreStartOptions { DataDirectory = Path.Combine(Path.GetTempPath(), "start-data") };

            WelreLio.Core.CoreRegistration.RegisterServices(container, settings);

            WelreLio.Core.IPlatformServices platform = services;
            Assert.Equal(settings.DataDirectory, new WelreLio.Desktop.AppEnvironment(platform).DataFolder);
            Assert.Same(container.Resolve<WelreLio.Synchronization.Interfaces.ICoreQueue>(), platform.Get<WelreLio.Synchronization.Interfaces.ICoreQueue>());
        }

        // The UI's start moves the data folder only to a path within the length limit (100 characters here, 50 on Windows):
        // a longer one is refused before anything is asked or moved, and the data folder stays where it is.
        [Fact]
        public async System.Threading.Tasks.Task ChangeDataFolder_ToAPathOverTheLengthLimit_IsRefused_TheDataFolderStays()
        {
            var current = Path.Combine(Path.GetTempPath(), "start-" + Guid.NewGuid().ToString("N"));
            var tooLong = Path.Combine(current, new string('x', 101));
            var before = WelreLio.Desktop.AppSettings.DataFolder;
            WelreLio.Desktop.AppSettings.DataFolder = current;
            try
            {
                await WelreLio.Desktop.DesktopApp.ChangeDataFolderAsync(tooLong, false);

                Assert.Equal(current, WelreLio.Desktop.AppSettings.DataFolder);
                Assert.False(Directory.Exists(tooLong));
            }
            finally
            {
                WelreLio.Desktop.AppSettings.DataFolder = before;
            }
        }
    }
}
