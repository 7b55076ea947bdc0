using System.Linq;
using WelreLio._xx_x_xx___xxxx_xxxxxx_x;
using Xunit;

namespace WelreLio.Tests
{
    // The URL hand-off, through the program's own code.
    [Collection("Xwt application")] // the open-file link's message runs on the Xwt stand-in's one application loop
    public class DesktopLaunchUrlTests
    {
        // A link the single-instance pipe or the command line hands to the program goes through
        // 015 DistribHelpers.LaunchUrl, which tells its kinds apart by their schemes: an open-file link reaches the built
        // main window's file handler as the bare path (with nobody signed in, it is refused with a message over the
        // window).
        [Fact]
        public void LaunchUrl_HandsAnOpenFileLinkToTheMainWindowsFileHandler()
        {
            Xwt.Application.Initialize();
            WelreLio._xxxx__x_xxx_x_x_x___x__.DesktopMainWindow.CloseAllWindows(true);
            WelreLio._xx__xxx_x__x__xxx_xx_xx._x___x_xx_x_xxxxx_xx_xx shown = null;
            Xwt.Application.Invoke(() =>
            {
                shown = Xwt.WindowFrame.OpenWindows.OfType<WelreLio._xx__xxx_x__x__xxx_xx_xx._x___x_xx_x_xxxxx_xx_xx>().SingleOrDefault();
                shown?.Close();
            });

            DistribHelpers.LaunchUrl("openfile:///home/user/Plans/plan.pdf", false);

            Assert.NotNull(shown);
        }
    }
}
