using System.Diagnostics;
using WelreLio.WindowsFrontEnd.FrontEndPlatform;
using Xunit;

namespace WelreLio.Tests
{
    // The Windows start's single-instance hand-off (006 SingleInstance.cs, linked: the Windows front end is net10.0-windows).
    public class WindowsStartTests
    {
        [Fact]
        public void SendArguments_NoRunningInstance_NotHandedOn()
        {
            // Nothing listens on the instance pipe here: the connect times out and the start keeps the request for itself.
            var watch = Stopwatch.StartNew();
            Assert.False(SingleInstance.SendArguments("braincmd://open"));
            Assert.True(watch.ElapsedMilliseconds < 5000);
        }
    }
}
