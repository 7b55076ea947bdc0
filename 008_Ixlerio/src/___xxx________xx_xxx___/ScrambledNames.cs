// Types and namespaces that files of this part name and no file declares (under any name: no twin
// found), each with only what its callers use; scrambled names as the callers write them.

namespace Ixlerio.___xxx________xx_xxx___
{
    // A text selection's saved state (declared nowhere): the caret and the selection's start and end, fixed when
    // made from a builder (SavedSelectionStateBuilder) that the edit actions and the editors fill.
    public class SavedSelectionState
    {
        public readonly _xx_x_____xxxx_x_____xx_ Caret, SelectionStart, SelectionEnd;

        public SavedSelectionState(SavedSelectionStateBuilder builder)
        {
            Caret = builder.Caret;
            SelectionStart = builder.SelectionStart;
            SelectionEnd = builder.SelectionEnd;
        }
    }

    // The builder of SavedSelectionState: the same three positions, settable, copied from a saved state.
    public class SavedSelectionStateBuilder
    {
        public _xx_x_____xxxx_x_____xx_ Caret, SelectionStart, SelectionEnd;

        public void CopyFrom(SavedSelectionState state)
        {
            Caret = state.Caret;
            SelectionStart = state.SelectionStart;
            SelectionEnd = state.SelectionEnd;
        }
    }

    // What an edit action (TextEditAction) is: a removal, an insertion, or one of the two markers that
    // UndoHistory opens and closes a group with (Snapshot and Replace in the readable twin Editing/EditAction).
    public enum TextEditActionKind
    {
        __xxxxxx______x_x_x_xxx_,
        _x_x__x_xx____xx_x__x___,
        __x____x__x_x_x__xx___xx,
        _x__x_x_x___x__x_x_x_xx_
    }
}
