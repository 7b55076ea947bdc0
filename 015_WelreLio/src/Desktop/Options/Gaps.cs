// Gap: the notes theme commands of WelreLio.Desktop.Options (NotesTheme.Copy / Paste / PasteColors / Import / Export:
// Workspace.ActiveNotes, a NotesController with CopyTheme, PasteTheme, PasteThemeColors, GetCopiedTheme, ImportTheme,
// ExportTheme; MessageService.Default.ShowError; RuntimePlatform.IsMac) and, as for them, the table theme commands
// (TableTheme.ClearAttributes / Export / Import / Copy / Paste: TableThemeCommand, TableStyles, Workspace.Tables); declared nowhere. The notes pane in front hands
// itself in as Workspace.ActiveNotes; errors go to the toolkit's error message; RuntimePlatform is WelreLio.Platform.
global using RuntimePlatform = WelreLio.Platform;
using WelreLio.Desktop.Commands;
using WelreLio.Sys.Logging;

namespace WelreLio.Desktop
{
    /// <summary>What the window in front shows (the notes pane whose theme the notes theme commands act on).</summary>
    public static partial class Workspace
    {
        /// <summary>The notes pane in front; null while none is.</summary>
        public static NotesController ActiveNotes { get; set; }

        /// <summary>The table styles of the notes in front (the table theme commands act on them); null while none are.</summary>
        public static TableStylesController Tables { get; set; }
    }

    /// <summary>The notes' table styles as the table theme commands use them: cleared, exported and imported.</summary>
    public abstract class TableStylesController
    {
        /// <summary>Takes the table attributes off the notes' tables.</summary>
        public abstract void ClearAttributes();

        /// <summary>The table styles as a table theme file holds them.</summary>
        public abstract string Export();

        /// <summary>Applies the styles read from a table theme file.</summary>
        public abstract void ImportStyles(string styles);

        /// <summary>Keeps the table theme to paste it on other tables (TableTheme.Copy).</summary>
        public abstract void CopyTheme();

        /// <summary>The table theme kept by CopyTheme; null while none is.</summary>
        public abstract object GetCopiedTheme();

        public abstract void PasteTheme();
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

namespace WelreLio.Desktop.Options
{
    /// <summary>The base of the table theme commands (as NotesThemeCommand is of the notes theme ones): they run while
    /// the notes in front hand in their table styles. The file extension, pattern and logger name are the first
    /// commit's literals of the table theme command (_x_xx_xxxxxxx__xxxx__x__/_xxx_xxxx_xxxxx_x__x___/TableThemeCommand.cs).</summary>
    public class TableThemeCommand : WelreLio.Desktop.Commands.AppCommand
    {
        public static readonly ILogger Log = LogManager.GetLogger(Decode("", "|w¦.;\u00989"));

        public static string FileExtension = Decode("ûåéÝÇ×", "R25Õô<*º");

        public static string FilePattern = RuntimePlatform.IsMac ? FileExtension : string.Concat(Decode("\u009B\u0096", "\u009A\u0089c*XìU="), FileExtension);

        protected readonly IMessageService Dialogs = MessageService.Default;

        protected static TableStylesController TableStyles => Workspace.Tables;

        public override bool CanExecute(CommandParameter parameter) => Workspace.Tables != null && (parameter == null || parameter.Source != 0);

        protected override void Execute(CommandParameter parameter)
        {
            ExecuteAction();
        }

        public virtual void ExecuteAction()
        {
        }

        public override bool CreatesUndo => false;
        public override bool RestoresFocus => false;

        // The project's decoder (010 EncodedStringTable), as the readable twin decodes these literals.
        private static string Decode(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);
    }
}

// AppCommand.ActiveWindow / HasActiveWindow: the window in front as the option shortcuts use it (Options.CommandSearch,
// Options/CommandSearchShortcut.cs: hides the navigator's search, closes the popups and puts the command prefix into the
// window's search box); declared nowhere. The brain window in front hands itself in; none is while no window is open.
namespace WelreLio.Desktop.Commands
{
    public abstract partial class AppCommand
    {
        public static ICommandWindow ActiveWindow { get; set; }

        public static bool HasActiveWindow => ActiveWindow != null;
    }

    public interface ICommandWindow
    {
        ICommandNavigator Navigator { get; }

        ICommandSearchBox SearchBox { get; }
    }

    public interface ICommandNavigator
    {
        void SetSearchVisible(bool visible);
    }

    public interface ICommandSearchBox
    {
        string SearchText { get; set; }

        void SetFocus();
    }
}
