/*
 * Sets up the shared Prism main for desktop: the constructor applies desktop layout and platform
 * mode before initializing the wrapper view, and every resize reapplies compact toolbar settings.
 */
namespace Ixlerio.Desktop
{
   public class PrismDesktopMain : PrismMainBase
   {
      public PrismDesktopMain(IIxlerioWrapperView wrapperView)
         : base(wrapperView)
      {
         LayoutSettings = new Ixlerio.Layout.LayoutSettings(Ixlerio.Layout.LayoutKind.Desktop, true);
         PlatformMode.Current = PlatformMode.Desktop;
         wrapperView.Initialize();
      }
      public override void OnResize(int width, int height)
      {
         base.OnResize(width, height);
         // Runs after the base resize handling, and selects the first toolbar entry again on every
         // resize.
         Toolbar.SetPadding(5, 15, 4, 5);
         Toolbar.IsCompact = true;
         Toolbar.SelectIndex(0);
      }
      public override bool IsDesktop { get; set; }
   }
}
