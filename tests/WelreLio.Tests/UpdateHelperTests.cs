using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using Xunit;

namespace WelreLio.Tests
{
    // Runs the built macOS update helper (SyvaFen.dll) as its own process, as the app starts it.
    public class UpdateHelperTests
    {
        static (int ExitCode, string Output) RunHelper(params string[] args)
        {
            var start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false };
            start.ArgumentList.Add(typeof(SyvaFen.CommandLineArguments).Assembly.Location);
            foreach (var arg in args)
                start.ArgumentList.Add(arg);
            using (var helper = Process.Start(start))
            {
                var error = helper.StandardError.ReadToEndAsync();
                var output = helper.StandardOutput.ReadToEnd();
                Assert.True(helper.WaitForExit(60000), "the helper did not quit");
                return (helper.ExitCode, output + error.Result);
            }
        }

        [Fact]
        public void Install_WaitsForTheApp_ReplacesTheDestinationWithTheZip_MarksExecutables()
        {
            var root = Path.Combine(Path.GetTempPath(), "syvafen-" + Guid.NewGuid().ToString("N"));
            var build = Path.Combine(root, "build", "WelreLio 14.app", "Contents", "MacOS");
            Directory.CreateDirectory(build);
            File.WriteAllText(Path.Combine(build, "WelreLio"), "new app");
            File.WriteAllText(Path.Combine(build, "..", "Info.plist"), "plist");
            var downloads = Path.Combine(root, "downloads");
            Directory.CreateDirectory(downloads);
            var zip = Path.Combine(downloads, "WelreLio.Installer.mac.zip");
            ZipFile.CreateFromDirectory(Path.Combine(root, "build"), zip);
            var destination = Path.Combine(root, "Applications", "WelreLio");
            Directory.CreateDirectory(Path.Combine(destination, "Old.app"));
            File.WriteAllText(Path.Combine(destination, "old.txt"), "old");

            using (var app = Process.Start(new ProcessStartInfo("sleep", "1") { UseShellExecute = false }))
            {
                var (exitCode, output) = RunHelper("Action=Install", "ProcessId=" + app.Id, "Source=" + zip, "Destination=" + destination);

                Assert.Equal(0, exitCode);
                Assert.True(app.HasExited);
                var waiting = output.IndexOf("NSTextField: Waiting for WelreLio to quit", StringComparison.Ordinal);
                var complete = output.IndexOf("NSTextField: Update Complete", StringComparison.Ordinal);
                Assert.True(waiting >= 0 && complete > waiting, output);
                Assert.Contains("'open'", output); // the macOS launcher is missing here: the failed launch is reported
                Assert.False(File.Exists(Path.Combine(destination, "old.txt")));
                Assert.False(Directory.Exists(Path.Combine(destination, "Old.app")));
                Assert.Equal("plist", File.ReadAllText(Path.Combine(destination, "Contents", "Info.plist")));
                var executable = Path.Combine(destination, "Contents", "MacOS", "WelreLio");
                Assert.Equal("new app", File.ReadAllText(executable));
                Assert.True(File.GetUnixFileMode(executable).HasFlag(UnixFileMode.UserExecute));
            }
            Directory.Delete(root, true);
        }

        [Fact]
        public void Restart_WaitsForTheAppToQuit_ThenLaunchesItWithOpen()
        {
            using (var app = Process.Start(new ProcessStartInfo("sleep", "1") { UseShellExecute = false }))
            {
                var (_, output) = RunHelper("Action=Restart", "ProcessId=" + app.Id, "ApplicationPath=/Applications/WelreLio/WelreLio.app");

                Assert.True(app.HasExited);
                var waiting = output.IndexOf("NSTextField: Waiting for WelreLio to quit", StringComparison.Ordinal);
                var restarting = output.IndexOf("NSTextField: Restarting WelreLio", StringComparison.Ordinal);
                Assert.True(waiting >= 0 && restarting > waiting, output);
                Assert.Contains("'open'", output); // the macOS launcher is missing here: its launch fails
            }
        }

        [Fact]
        public void InvalidArguments_ReportAndQuit()
        {
            var (exitCode, output) = RunHelper("Action=Restart", "ApplicationPath=/Applications/WelreLio/WelreLio.app");

            Assert.Equal(0, exitCode);
            Assert.Contains("invalid arguments", output);
            Assert.Contains("Terminate", output);
            Assert.DoesNotContain("NSTextField: Waiting", output);
        }
    }
}
