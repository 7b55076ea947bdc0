// Gap: the base of the notes panel's toggle commands ([Command("Notes.ShowBacklinks")] class ShowBacklinksCommand : ToggleCommand,
// IsChecked/IsEnabled(CommandContext), Toggle(CommandContext)) and the notes settings they flip (UserSettings.Notes.ShowBacklinks ...);
// declared nowhere. A toggle command is checkable, its checked state mirrors its setting, and running it toggles the setting.
// The brain views whose notes panel they refresh (ViewManager.GetViews(brainId), BrainView.NotesPanel) are declared nowhere too;
// the brain view's canvas and edit commit are what the main window (_xxxxx_xx____x___x_____/MainWindowGap.cs) asks of it.
using System;
using System.Collections.Generic;
using WelreLio.Desktop.Commands;

namespace WelreLio.Desktop.NotesCommands
{
    public abstract class ToggleCommand : AppCommand
    {
        public override bool IsCheckable => true;

        protected override void Execute(CommandContext context) => Toggle(context);

        protected abstract void Toggle(CommandContext context);
    }

    public static class UserSettings
    {
        public static NotesSettings Notes { get; } = new NotesSettings();
    }

    public class NotesSettings
    {
        public bool CompactToolbar { get; set; }

        public bool ShowMappedLinks { get; set; }

        public bool ShowBacklinks { get; set; }

        public bool ShowUnlinkedMentions { get; set; }

        /// <summary>The notes show the table toolbar (NotesTable.ToggleTableToolbar flips it).</summary>
        public bool ShowTableToolbar { get; set; }
    }
}

namespace WelreLio
{
    /// <summary>A brain shown in a window, with its notes panel.</summary>
    public partial class BrainView
    {
        public BrainViewNotesPanel NotesPanel { get; } = new BrainViewNotesPanel();

        /// <summary>The notes panel under the name Edit.SelectAll reads it.</summary>
        public BrainViewNotesPanel NotesView => NotesPanel;

        /// <summary>The keyboard is in the notes panel; the window sets it as the focus moves.</summary>
        public bool IsNotesFocused { get; set; }

        /// <summary>Lays the view out again after the notes layout changed (Notes.ToggleNotesLayout): its notes panel's layout.</summary>
        public void RefreshLayout() => NotesPanel.RefreshLayout();

        /// <summary>The canvas the brain is drawn on (the macOS start focuses it when the application is reopened).</summary>
        public Xwt.Canvas Canvas { get; } = new Xwt.Canvas();

        /// <summary>Commits the edits pending in the view's editors (the main window does so when the application is
        /// deactivated); the view holds no editor yet, so none is pending.</summary>
        public void CommitEdits()
        {
        }
    }

    /// <summary>Stand-in for the notes panel of a brain view: the toggles ask it to lay itself out again; it has no widgets to lay out.</summary>
    public class BrainViewNotesPanel
    {
        public void RefreshLayout()
        {
        }

        public void RebuildToolbar(bool force)
        {
        }

        /// <summary>Selects all of the notes; it holds no text, so it selects nothing and says so.</summary>
        public bool SelectAll() => false;
    }

    /// <summary>Stand-in for the list of open brain views: no brain window opens on the stand-ins, so it lists none.</summary>
    public static class ViewManager
    {
        public static IEnumerable<BrainView> GetViews(Guid brainId) => Array.Empty<BrainView>();
    }
}
