using SyvaFen;
using Xunit;

namespace WelreLio.Tests
{
    public class UpdateHelperArgumentsTests
    {
        [Fact]
        public void InstallNeedsProcessSourceAndDestination_RestartNeedsApplicationPath()
        {
            var args = CommandLineArguments.Get();
            args.Action = "Install";
            args.ProcessId = 42;
            args.SourcePath = "/tmp/update.zip";
            Assert.False(args.IsValid);
            args.DestinationPath = "/tmp/app";
            Assert.True(args.IsValid);
            args.Action = "Restart";
            Assert.False(args.IsValid);
            args.ApplicationPath = "/tmp/app/WelreLio.app";
            Assert.True(args.IsValid);
            args.ProcessId = 0;
            Assert.False(args.IsValid);
        }
    }
}
