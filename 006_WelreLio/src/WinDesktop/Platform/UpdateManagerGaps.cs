// Gap: UpdateManager.IPlatformUpdateLogic, the platform update contract as WindowsUpdateLogic (beside this file) names it.
// It is the built contract WelreLio.Desktop.Updates.IPlatformUpdateLogic (015 Desktop/Updates/IPlatformUpdateLogic.cs, which
// the main window resolves and calls) under its older name: WindowsUpdateLogic's GetInstallerPath(version) and
// TryInstallUpdate(version, restart) are that contract's GetInstallerLocation and InstallUpdate, and answer for them.
// Join: ApplicationExit.Shutdown(restart, ...), which WindowsUpdateLogic calls once the updater is started, is the UI start's
// shutdown with the same five flags (015 Desktop/DesktopAppGaps.cs DesktopApp.Shutdown; the start's other versions call it
// DesktopApp.ShutDown and ValviDexApp.Shutdown at the same steps).
global using ApplicationExit = WelreLio.Desktop.DesktopApp;

using System;

namespace WelreLio.Desktop
{
    public partial class UpdateManager
    {
        public interface IPlatformUpdateLogic : Updates.IPlatformUpdateLogic
        {
            string GetInstallerPath(Version version);

            bool TryInstallUpdate(Version version, bool restart);

            bool Updates.IPlatformUpdateLogic.InstallUpdate(Version currentVersion, bool force) => TryInstallUpdate(currentVersion, force);

            string Updates.IPlatformUpdateLogic.GetInstallerLocation(Version version) => GetInstallerPath(version);
        }
    }
}
