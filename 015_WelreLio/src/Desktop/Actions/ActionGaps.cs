// Gap: what the plain actions of WelreLio.Desktop.Actions reach through ActionBase (Brain, Plex, IsPlexActive in the
// Navigate.* and plex arrow/escape actions; SelectedItem, IsLinkSelected, CanEdit, Brain.DeleteLinkType in Link.DeleteLinkType;
// ActiveBrainControl in Edit.CenterSelectionInVisibleArea) and the brain
// menu's item or the key press an action is run from (Execute(BrainMenuHierarchyItem), Execute(KeyboardHandlingResult);
// the view, text view and notes editor in front in Edit.SearchThis); declared nowhere. The brain window that shows the plex hands itself in
// through ActionBase.Brain; the actions read and drive it through these members only.
using System;

namespace WelreLio.Desktop.Actions
{
    public abstract partial class ActionBase
    {
        /// <summary>The open brain the actions work on; null while no brain window is active.</summary>
        public static IActionBrain Brain { get; set; }

        protected static IActionPlex Plex => Brain?.Plex;

        protected static bool IsPlexActive => Brain != null && Brain.IsPlexActive;

        /// <summary>The control showing the active brain's map; null while none is shown.</summary>
        public static IBrainControl ActiveBrainControl { get; set; }

        /// <summary>The view in front (its search box); null while none is.</summary>
        public static IActionView ActiveView { get; set; }

        /// <summary>The text view that has the keyboard; null while none has.</summary>
        public static IActionTextView TextView { get; set; }

        /// <summary>The notes editor that is editing; null while none is.</summary>
        public static IActionNoteEditor NoteEditor { get; set; }

        public static bool IsNotesEditing => NoteEditor != null;

        /// <summary>The item selected in the plex (a thought or a link); null while none is.</summary>
        protected static object SelectedItem => Plex?.SelectedItem;

        protected static bool IsLinkSelected => SelectedItem is WelreLio.Core.Model.Link;

        /// <summary>Whether the brain in front can be edited (IsEditable).</summary>
        protected static bool CanEdit => IsEditable;

        public virtual bool IsEnabled(KeyboardHandlingResult keyboardResult) => CanExecute(keyboardResult);

        public virtual string GetTitle(KeyboardHandlingResult keyboardResult) => Title;

        public virtual string GetDescription(KeyboardHandlingResult keyboardResult) => GetTooltip(keyboardResult);

        protected virtual void Execute(KeyboardHandlingResult keyboardResult)
        {
            OnExecute(keyboardResult);
        }
    }

    public interface IActionBrain
    {
        IActionPlex Plex { get; }

        bool IsPlexActive { get; }

        /// <summary>Back/forward history: Move(+1) goes back, Move(-1) forward.</summary>
        IThoughtHistory History { get; }

        IActionBrainInfo Info { get; }

        void Navigate(Guid thoughtId, bool isHome, object origin);

        void DeleteLinkType(Guid linkTypeId);
    }

    public interface IThoughtHistory
    {
        Guid Current { get; }

        bool CanGoBack();

        bool CanGoForward();

        void Move(int delta);
    }

    public interface IActionBrainInfo
    {
        IActionBrainSettings Settings { get; }
    }

    public interface IActionBrainSettings
    {
        Guid HomeThoughtId { get; }
    }

    public partial interface IActionPlex
    {
        /// <summary>Some node of the plex can still be collapsed (View.CollapseAll).</summary>
        bool CanCollapseAll();

        void CollapseAll();

        void MoveDown();

        void MoveLeft();

        void CancelSelection();

        object SelectedItem { get; }
    }
}

namespace WelreLio.Desktop.Actions
{
    public interface IBrainControl
    {
        /// <summary>The map is loaded and laid out.</summary>
        bool IsReady { get; }

        IBrainCanvas Canvas { get; }
    }

    public interface IBrainCanvas
    {
        IBrainLayout Layout { get; }

        IBrainViewport Viewport { get; }
    }

    public interface IBrainLayout
    {
        IBrainSelection Selection { get; }

        /// <summary>Moves the selected thoughts to the middle of an area of the given height.</summary>
        void CenterSelection(double visibleHeight);
    }

    public interface IBrainSelection
    {
        bool HasItems { get; }
    }

    public interface IBrainViewport
    {
        Xwt.Rectangle GetVisibleArea();
    }
}

namespace WelreLio.Desktop.Actions
{
    /// <summary>The key press an action is run from.</summary>
    public class KeyboardHandlingResult : ActionContext
    {
    }

    public interface IActionView
    {
        IActionSearchBox SearchBox { get; }
    }

    public interface IActionSearchBox
    {
        string Text { get; set; }

        void SetFocus();
    }

    public interface IActionTextView
    {
        /// <summary>The selected range of the text.</summary>
        object Selection { get; }

        IActionTextBuffer Buffer { get; }

        bool IsEmpty(object selection);

        /// <summary>The text view selects all its text itself (Edit.SelectAll then leaves it to it); a view that says nothing does not.</summary>
        bool HandlesSelectAll => false;
    }

    public interface IActionTextBuffer
    {
        string GetText(object range, bool includeHidden);
    }

    public interface IActionNoteEditor
    {
        IActionNoteDocument Document { get; }
    }

    public interface IActionNoteDocument
    {
        IActionNoteSelection Selection { get; }
    }

    public interface IActionNoteSelection
    {
        bool IsValid { get; }
    }
}

namespace WelreLio.ViewModels.Menu
{
    /// <summary>An item of the brain menu, the context an action is run from when it is chosen there.</summary>
    public class BrainMenuHierarchyItem : ActionContext
    {
    }
}

// Gap: [WelreLioActionAttribute("Attachment.OpenAttachmentToolbar")] marks the attachment actions of WelreLio.Desktop.Actions
// (Attachment.ToolbarActions, Attachment.MoveActions, Attachment.MoveAttachments; it is [Action] under another name,
// Actions/ActionAttributes.cs), and ToolbarAction is the base of the action that opens a toolbar (IsEnabled,
// ShouldDisplayToolbarInFloatingWindow / InPersistentWindow); declared nowhere.
namespace WelreLio.Desktop.Actions
{
    /// <summary>An action that opens a toolbar; the toolbar is shown in the floating and the persistent window unless the
    /// action says otherwise.</summary>
    public abstract class ToolbarAction : ActionBase
    {
        public virtual bool IsEnabled(Context context) => true;

        public virtual bool ShouldDisplayToolbarInFloatingWindow => true;

        public virtual bool ShouldDisplayToolbarInPersistentWindow => true;
    }
}

// Gap: the focus moves of Navigate.ActivateTag and Navigate.ActivateType: the thought editor and the thought panel in front
// (UiState.ActiveThoughtEditor / ActiveThoughtPanel), the main window's focus areas they fall back to
// (Shell.ActivateTarget(FocusTargets.Tags / Types)) and whether the main window has the keyboard
// (ActionBase.IsMainWindowActive); declared nowhere. The editor and the panel in front hand themselves in, and the main
// window hands in how its areas take the focus; while none is, nothing takes it.
namespace WelreLio.Desktop.Actions
{
    public abstract partial class ActionBase
    {
        protected static bool IsMainWindowActive => DesktopApp.MainWindow != null && DesktopApp.MainWindow.HasFocus;
    }

    public static class UiState
    {
        /// <summary>The thought editor open in front; null while none is.</summary>
        public static ThoughtEditor ActiveThoughtEditor { get; set; }

        /// <summary>The thought panel in front; null while none is.</summary>
        public static IThoughtPanel ActiveThoughtPanel { get; set; }
    }

    /// <summary>The editor of one thought (its name, tags and types).</summary>
    public abstract class ThoughtEditor
    {
        /// <summary>The editor stays open while the focus moves into it.</summary>
        public bool KeepOpen { get; set; }

        public abstract void FocusTags();

        public abstract void FocusTypes();
    }

    public interface IThoughtPanel
    {
        void ActivateTag();

        void ActivateType();
    }

    /// <summary>The areas of the main window the keyboard focus can be moved to.</summary>
    public enum FocusTargets
    {
        Tags,
        Types,
        Recent,
    }

    public static class Shell
    {
        /// <summary>Moves the keyboard focus to an area of the main window; handed in by the main window.</summary>
        public static Action<FocusTargets> FocusHandler { get; set; }

        public static void ActivateTarget(FocusTargets target) => FocusHandler?.Invoke(target);
    }
}

// Gap: Navigate.ActivateRecent leaves the focus where it is while the main window's search popup is visible
// (DesktopApp.MainWindow.SearchPopup.IsVisible), else moves it to the recent list (FocusTargets.Recent); declared nowhere.
// The search popup hands itself in while it is open over the main window; while none is, the recent list takes the focus.
namespace WelreLio.Desktop.Actions
{
    public interface ISearchPopup
    {
        bool IsVisible { get; }
    }

    public static class MainWindowSearchPopup
    {
        public static ISearchPopup Current { get; set; }

        extension(Xwt.Window window)
        {
            /// <summary>The search popup open over the main window; null while none is.</summary>
            public ISearchPopup SearchPopup => Current;
        }
    }
}
