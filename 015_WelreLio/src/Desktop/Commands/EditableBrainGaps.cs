// Gap: AppCommand.IsBrainEditable (the wallpaper, attachment and paste commands ask it before they change the brain)
// and AppSettings.DynamicWallpaperEnabled (the dynamic-wallpaper commands); declared nowhere. The brain in front may be
// edited by the rule of the readable BrainCommand.CanEdit: a brain is open, it is not read-only and the user owns it.
// Brain.SetHomeThought asks the same rule as AppCommand.CanEditBrain, and compares the thought's access-control type with
// ThoughtACType.Normal (WelreLio.Common.Thoughts, declared nowhere), which its copies write as ACType == 0.
// DynamicWallpaperEnabled has no source in the tree (no file sets it or reads a stored value): it stays false.
// AppSettings.Folders (Thought.SetDynamicWallpaper: the folder its image dialog opens in and then remembers) and
// FileDialogHelper.Prepare (called before that dialog is shown): declared nowhere.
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

        public static bool CanEditBrain => IsBrainEditable;
    }

    public static class AppSettings
    {
        public static bool DynamicWallpaperEnabled { get; set; }

        public static FolderSettings Folders { get; } = new FolderSettings();
    }

    /// <summary>The folders the file dialogs last opened in.</summary>
    public class FolderSettings
    {
        public string LastImageFolder { get; set; }
    }

    /// <summary>Stand-in for the host's file-panel preparation: the panels of the Xwt stand-in need none.</summary>
    public static class FileDialogHelper
    {
        public static void Prepare()
        {
        }
    }
}


namespace WelreLio.Common.Thoughts
{
    public static class ThoughtACType
    {
        public const int Normal = 0;
    }
}
