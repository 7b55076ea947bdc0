// Types and namespaces that files of this part name and no file declares (under any name: no twin
// found), each with only what its callers use; scrambled names as the callers write them.

namespace Ixlerio.___xxx________xx_xxx___
{
    // A text selection's saved state (declared nowhere): the caret and the selection's start and end, fixed when
    // made from a builder (SavedSelectionStateBuilder) that the edit actions and the editors fill.
    public class SavedSelectionState
    {
        public readonly _xx_x_____xxxx_x_____xx_ __x__xxxx_x_x_xxxx_x, _x__xxxx_x_x__xxxx__x_x_, _xxx__x__xx___x_x__x__xx;

        public SavedSelectionState(SavedSelectionStateBuilder builder)
        {
            __x__xxxx_x_x_xxxx_x = builder.__x__xxxx_x_x_xxxx_x;
            _x__xxxx_x_x__xxxx__x_x_ = builder._x__xxxx_x_x__xxxx__x_x_;
            _xxx__x__xx___x_x__x__xx = builder._xxx__x__xx___x_x__x__xx;
        }
    }

    // The builder of SavedSelectionState: the same three positions, settable, copied from a saved state.
    public class SavedSelectionStateBuilder
    {
        public _xx_x_____xxxx_x_____xx_ __x__xxxx_x_x_xxxx_x, _x__xxxx_x_x__xxxx__x_x_, _xxx__x__xx___x_x__x__xx;

        public void __x_x__xxxx__x___xx__xx_(SavedSelectionState state)
        {
            __x__xxxx_x_x_xxxx_x = state.__x__xxxx_x_x_xxxx_x;
            _x__xxxx_x_x__xxxx__x_x_ = state._x__xxxx_x_x__xxxx__x_x_;
            _xxx__x__xx___x_x__x__xx = state._xxx__x__xx___x_x__x__xx;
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
