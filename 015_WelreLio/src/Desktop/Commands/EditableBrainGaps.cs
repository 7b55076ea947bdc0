// Gap: AppCommand.IsBrainEditable (the wallpaper, attachment and paste commands ask it before they change the brain)
// and AppSettings.DynamicWallpaperEnabled (the dynamic-wallpaper commands); declared nowhere. The brain in front may be
// edited by the rule of the readable BrainCommand.CanEdit: a brain is open, it is not read-only and the user owns it.
// DynamicWallpaperEnabled has no source in the tree (no file sets it or reads a stored value): it stays false.
using WelreLio.Core.Settings;
using WelreLio.Model;

namespace WelreLio.Desktop.Commands
{
    public abstract partial class AppCommand
    {
        public static bool IsBrainEditable
        {
            get
            {
                Brain brain = ((BrainSession)ActiveSession)?.Brain ?? BrainContext.CurrentBrain;
                return brain != null && !brain.IsReadOnly && brain.Info.Access == BrainAccess.Owner;
            }
        }
    }

    public static class AppSettings
    {
        public static bool DynamicWallpaperEnabled { get; set; }
    }
}
