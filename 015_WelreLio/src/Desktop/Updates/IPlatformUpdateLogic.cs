/*
 * Declares update installation and installer lookup, both keyed by a Version.
 */
using System;

namespace WelreLio.Desktop.Updates
{
    public interface IPlatformUpdateLogic
    {
        bool InstallUpdate(Version currentVersion, bool force);
        string GetInstallerLocation(Version version);
    }
}
