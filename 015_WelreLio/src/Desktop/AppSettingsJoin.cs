// Gap: App.Settings, the user's desktop settings that ~38 files of Desktop/ read and set (App.Settings.LastImageFolder,
// PasteAsPlainText, NotesLayout, LastAttachmentFolder, Export* ...); declared nowhere. No settings class of the tree
// holds these members (the desktop's DesktopSettings copies hold others and do not compile), so the facade hands out
// this one, with the members its built callers use (partial: the owner of a caller adds what it reads). A folder that
// stands under another name is that one:
// App.Settings.LastImageFolder is the folder the Thought.SetDynamicWallpaper command keeps (AppSettings.Folders).
// App.ThoughtSelection (Edit.SelectAll) is the selection of the brain in front, which its controller keeps.
namespace WelreLio
{
    public static partial class App
    {
        /// <summary>The user's desktop settings.</summary>
        public static WelreLio.Desktop.AppUserSettings Settings { get; } = new WelreLio.Desktop.AppUserSettings();

        /// <summary>The thoughts selected in the brain in front (Edit.SelectAll); an empty selection while no brain is.</summary>
        public static WelreLio.Controllers.ThoughtSelection ThoughtSelection => WelreLio.Desktop.Actions.ActionBase.Controller?.Selection ?? new WelreLio.Controllers.ThoughtSelection();
    }
}

namespace WelreLio.Desktop
{
    /// <summary>The user's desktop settings, kept for the session.</summary>
    public partial class AppUserSettings
    {
        /// <summary>The folder the image dialogs last opened in.</summary>
        public string LastImageFolder
        {
            get => WelreLio.Desktop.Commands.AppSettings.Folders.LastImageFolder;
            set => WelreLio.Desktop.Commands.AppSettings.Folders.LastImageFolder = value;
        }

        /// <summary>How the notes panel lays out (Notes.ToggleNotesLayout switches one column and two columns with a splitter).</summary>
        public Ixlerio.NotesLayoutMode NotesLayout { get; set; }

        /// <summary>Whether the stage animates smoothly (the Windows stage views read it to leave touch input to WPF).</summary>
        public bool SmoothAnimations { get; set; }
    }
}
