using System;
using System.IO.Pipes;
using System.Text;
using System.Threading.Tasks;
using WelreLio.Windows.UpdateHelper;
using Xunit;

namespace WelreLio.Tests
{
    public class WindowsUpdateHelperTests
    {
        [Fact]
        public void Parse_ReadsKeyValueArguments_AndSkipsTheProgramPath()
        {
            var args = CommandLineArguments.Parse(new[]
            {
                @"C:\Program Files\WelreLio\WelreLio.UpdateHelper.exe",
                "Action=Install", "ProcessId=4711", "Version=10.2.3",
                @"InstallerPath=C:\Temp\WelreLio.msi", @"InstalledDirectory=C:\Program Files\WelreLio",
            });

            Assert.Equal("Install", args.Action);
            Assert.Equal(4711, args.ProcessId);
            Assert.Equal(new Version(10, 2, 3), args.Version);
            Assert.Equal(@"C:\Temp\WelreLio.msi", args.InstallerPath);
            Assert.Equal(@"C:\Program Files\WelreLio", args.InstalledDirectory);
            Assert.Null(args.ApplicationPath);
        }

        [Fact]
        public void NotifyHelperDone_SendsDoneToTheListeningApp()
        {
            using (var server = new NamedPipeServerStream("A4675950-6502-457B-B612-6DEDC8F02397", PipeDirection.In))
            {
                var notify = Task.Run(DeploymentIpc.NotifyHelperDone);
                server.WaitForConnection();
                var buffer = new byte[16];
                var read = server.Read(buffer, 0, buffer.Length);
                notify.Wait(5000);

                Assert.Equal("done", Encoding.UTF8.GetString(buffer, 0, read));
            }
        }

        [Fact]
        public void NotifyHelperDone_ReturnsQuietlyWhenNoAppListens()
        {
            DeploymentIpc.NotifyHelperDone();
        }
    }
}
