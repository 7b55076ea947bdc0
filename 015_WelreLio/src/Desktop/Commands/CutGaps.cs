// Gap: what [Edit.Cut] (Commands/CutCommand.cs) asks of the window in front, declared nowhere: whether a text is being
// edited (BrainCommand.IsTextEditing: the flag the text editors keep, Plugins.AttachmentCommand.IsEditing), the map in front with its
// selection and whether its brain may be changed (Workspace.PlexView: HasSelection, Brain.Permissions.CanEdit), the search
// view in front with its chosen results and their brain (Workspace.SearchView.Results: HasSelectedItems,
// SourceBrain.Permissions.CanEdit), whether the notes pane is the active one (Workspace.NotesActive), the notes editor's
// read-only state and its cut (NotesEditorState.IsReadOnly, NotesEditorController.TryCut), the popup in front and where its
// keyboard focus and selection are (PopupWindow.Current: HasTextFocus / HasTextSelection, HasListFocus / HasListSelection)
// and the edit actions that cut from the window in front otherwise (DesktopApp.EditActions.Cut). The map, the search view,
// the notes pane and the popup hand themselves in while they are in front, the main window its edit actions; a notes editor
// that can cut says so by overriding TryCut.
using System.Runtime.CompilerServices;

namespace WelreLio.Desktop.Commands
{
    public abstract partial class AppCommand
    {
        public static bool IsTextEditing => WelreLio.Desktop.Plugins.AttachmentCommand.IsEditing;
    }
}

namespace WelreLio.Desktop
{
    public static partial class Workspace
    {
        /// <summary>The map in front; null while none is shown.</summary>
        public static IWorkspacePlexView PlexView { get; set; }

        /// <summary>The search view in front; null while none is shown.</summary>
        public static IWorkspaceSearchView SearchView { get; set; }

        /// <summary>The notes pane is the active pane of the window in front.</summary>
        public static bool NotesActive { get; set; }
    }

    public interface IWorkspacePlexView
    {
        bool HasSelection { get; }

        IWorkspaceBrain Brain { get; }
    }

    public interface IWorkspaceSearchView
    {
        IWorkspaceSearchResults Results { get; }
    }

    public interface IWorkspaceSearchResults
    {
        bool HasSelectedItems { get; }

        /// <summary>The brain the chosen results come from.</summary>
        IWorkspaceBrain SourceBrain { get; }
    }

    public interface IWorkspaceBrain
    {
        NotesPermissions Permissions { get; }
    }

    public interface IEditActions
    {
        /// <summary>Cuts the selection of the window in front to the clipboard.</summary>
        void Cut();
    }

    public partial class DesktopApp
    {
        /// <summary>The edit actions of the main window; handed in by it.</summary>
        public static IEditActions EditActions { get; set; }
    }

    public static class PopupWindowFocus
    {
        private sealed class Focus
        {
            public bool HasTextFocus, HasTextSelection, HasListFocus, HasListSelection;
        }

        private static readonly ConditionalWeakTable<WelreLio.___x____x_x__x_x_x__xxx_.RoundedPopupWindow, Focus> focus = new();

        private static WelreLio.___x____x_x__x_x_x__xxx_.RoundedPopupWindow current;

        extension(WelreLio.___x____x_x__x_x_x__xxx_.RoundedPopupWindow)
        {
            /// <summary>The popup open in front; null while none is.</summary>
            public static WelreLio.___x____x_x__x_x_x__xxx_.RoundedPopupWindow Current { get => current; set => current = value; }
        }

        extension(WelreLio.___x____x_x__x_x_x__xxx_.RoundedPopupWindow popup)
        {
            /// <summary>A text field of the popup has the keyboard.</summary>
            public bool HasTextFocus { get => focus.GetOrCreateValue(popup).HasTextFocus; set => focus.GetOrCreateValue(popup).HasTextFocus = value; }

            public bool HasTextSelection { get => focus.GetOrCreateValue(popup).HasTextSelection; set => focus.GetOrCreateValue(popup).HasTextSelection = value; }

            /// <summary>A list of the popup has the keyboard.</summary>
            public bool HasListFocus { get => focus.GetOrCreateValue(popup).HasListFocus; set => focus.GetOrCreateValue(popup).HasListFocus = value; }

            public bool HasListSelection { get => focus.GetOrCreateValue(popup).HasListSelection; set => focus.GetOrCreateValue(popup).HasListSelection = value; }
        }
    }
}
