using WelreLio._xx_x_xx___xxxx_xxxxxx_x;
using Xunit;

namespace WelreLio.Tests
{
    // Session 22: the jobs named in issues 7 and 9 to 15 that had built first-commit code and no test.
    public class Session22JobsTests
    {
        // Issue 7, the URL hand-off: a link the single-instance pipe or the command line hands to the program goes through
        // 015 DistribHelpers.LaunchUrl, which tells its kinds apart by their schemes: an open-file link reaches the app's
        // argument handler as the bare path, a brain command link and a share link go on whole to their own handlers.
        [Fact]
        public void LaunchUrl_HandsEachLinkKindToItsHandler_AnOpenFileLinkAsItsPath()
        {
            var requests = ______xxxxx__x____xxxxxx.PendingRequests;
            requests.Clear();

            DistribHelpers.LaunchUrl("openfile:///home/user/Plans/plan.pdf", false);
            DistribHelpers.LaunchUrl("braincmd://Present", false);
            DistribHelpers.LaunchUrl("welrelio-share://item/42", false);
            DistribHelpers.LaunchUrl("https://example.invalid/page", false);

            Assert.Equal(new[] { "/home/user/Plans/plan.pdf", "braincmd://Present", "welrelio-share://item/42" }, requests.ToArray());
            requests.Clear();
        }
    }
}
