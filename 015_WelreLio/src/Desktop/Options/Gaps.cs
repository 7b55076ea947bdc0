// Gap: the notes theme commands of WelreLio.Desktop.Options (NotesTheme.Copy / Paste / PasteColors / Import / Export:
// Workspace.ActiveNotes, a NotesController with CopyTheme, PasteTheme, PasteThemeColors, GetCopiedTheme, ImportTheme,
// ExportTheme; MessageService.Default.ShowError; RuntimePlatform.IsMac); declared nowhere. The notes pane in front hands
// itself in as Workspace.ActiveNotes; errors go to the toolkit's error message; RuntimePlatform is WelreLio.Platform.
global using RuntimePlatform = WelreLio.Platform;

namespace WelreLio.Desktop
{
    /// <summary>What the window in front shows (the notes pane whose theme the notes theme commands act on).</summary>
    public static partial class Workspace
    {
        /// <summary>The notes pane in front; null while none is.</summary>
        public static NotesController ActiveNotes { get; set; }
    }

    /// <summary>A notes pane as the notes theme commands use it: its theme copied, pasted, imported and exported.</summary>
    public abstract class NotesController
    {
        /// <summary>Keeps the notes' theme to paste it on other notes.</summary>
        public abstract void CopyTheme();

        /// <summary>The theme kept by CopyTheme; null while none is.</summary>
        public abstract object GetCopiedTheme();

        public abstract void PasteTheme();

        /// <summary>Pastes the kept theme's colours only.</summary>
        public abstract void PasteThemeColors();

        /// <summary>Applies a theme read from a theme file.</summary>
        public abstract void ImportTheme(string theme);

        /// <summary>The notes' theme as a theme file holds it.</summary>
        public abstract string ExportTheme();
    }

    public interface IMessageService
    {
        void ShowError(string title, string message);
    }

    /// <summary>Shows the app's messages as the toolkit's message dialogs.</summary>
    public sealed class MessageService : IMessageService
    {
        public static IMessageService Default { get; } = new MessageService();

        public void ShowError(string title, string message) => global::Xwt.MessageDialog.ShowError(title, message);
    }
}
