// Gap: the note editor actions of Notes/TextNoteActions (FindNextAction, ReplaceNextAction, InsertImageAction ...)
// derive from FindInNoteControllerAccessActionBase or EditableNoteAction and do their work on the note being edited
// through INoteEditControllerAccess (its find bar through MainUIAccess); declared nowhere in the tree, written from
// these callers with only the members they call.
namespace WelreLio.Notes
{
    /// <summary>The note editor as the note actions reach it.</summary>
    public interface INoteEditControllerAccess
    {
        /// <summary>The window around the editor: its find and replace bar.</summary>
        INoteMainUIAccess MainUIAccess { get; }

        void Shortcut_ToggleImageCode();

        void Shortcut_ToggleTableOfContentsCode();

        void Shortcut_ToggleFormulaCode();
    }

    /// <summary>The find and replace bar of the window that shows the note.</summary>
    public interface INoteMainUIAccess
    {
        void ShowFindReplaceBar();

        void FindNext(bool forward);

        void ReplaceNext(bool forward);
    }

    /// <summary>An action that searches the note being edited.</summary>
    public abstract class FindInNoteControllerAccessActionBase
    {
        public abstract void doAction(INoteEditControllerAccess notesController);
    }

    /// <summary>An action that changes the note being edited.</summary>
    public abstract class EditableNoteAction
    {
        public abstract void doAction(INoteEditControllerAccess notesController);
    }
}
