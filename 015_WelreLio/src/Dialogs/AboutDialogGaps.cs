// Gap: what the about dialog of this folder (Dialogs/AboutDialog.cs, built in place of its fuller twin Desktop/AboutDialog.cs)
// names and nobody declares. Its confirm action and end of set-up are the built dialog base's AddAcceptButton and
// FinalizeButtons; the two types below hold only the members it calls:
// - VersionService.GetVersion gives the application's major and minor version: the version of this assembly, as the
//   readable twins read the program's version from its assembly;
// - UsageTracker.Instance.TrackEvent: usage reporting is not rebuilt (no run calls out, as the start's UsageTracker in
//   Desktop/StartGaps.cs), so an event is sent nowhere.
namespace WelreLio.Services
{
    public class VersionService
    {
        public void GetVersion(out int major, out int minor)
        {
            System.Version version = typeof(VersionService).Assembly.GetName().Version;
            major = version.Major;
            minor = version.Minor;
        }
    }
}

namespace WelreLio.Analytics
{
    public class UsageTracker
    {
        public static UsageTracker Instance { get; } = new UsageTracker();

        public void TrackEvent(string category, string label)
        {
        }
    }
}
