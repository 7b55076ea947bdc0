using Ixlerio.Styling;
using Xunit;

namespace WelreLio.Tests
{
    public class IxlerioExportTests
    {
        // The PDF export picks its page from the settings' size name and landscape flag (PageSizes.Find).
        [Fact]
        public void ExportPageSize_LandscapeTurnsTheChosenSize()
        {
            PageSize chosen = PageSizes.All[8];

            PageSize page = PageSizes.Find(chosen.Name, true);

            Assert.Equal(chosen.Name, page.Name);
            Assert.Equal(chosen.Height, page.Width);
            Assert.Equal(chosen.Width, page.Height);
            Assert.Equal(chosen.MarginPoints, page.MarginPoints);
        }

        [Fact]
        public void ExportPageSize_UnknownNameFallsBackToTheFirstSize()
        {
            PageSize page = PageSizes.Find("no such page size", false);

            Assert.Same(PageSizes.All[0], page);
        }
    }
}
