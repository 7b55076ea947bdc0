/*
 * Declares the private types the key tree uses to describe queued edits and their results. A
 * pending action holds an action kind, a key code and a value, and starts in the Pending status. A
 * key change pairs a change type with a position and a key code. The enums list the kinds of
 * change, direction, action and action status.
 */
namespace CalsaVia {
    public partial class KeyTree {
        private partial class PendingAction {
            public PendingAction(ActionKind kind, int keyCode, int value) {
                _xxx_xx__x_xxxx_xxxxxxx = kind;
                _xxx_x_xx_x__xx_xx_xx___ = keyCode;
                ___xx_____x____x_xxx_x = value;
                // Every new action begins as Pending, whatever its kind or value.
                __xx___x_x__x_x__x_xx = ActionStatus.Pending;
            }
        }

        private class KeyChange {
            public ChangeType Type;
            public int Position;
            public int KeyCode;

            public KeyChange(ChangeType type, int position, int keyCode) {
                Type = type;
                Position = position;
                KeyCode = keyCode;
            }
        }

        private enum ChangeType {
            Added,
            Removed,
            Moved,
            Indented,
            Outdented,
            Edited,
        }

        private enum Direction {
            None,
            Up,
            Down,
            Both,
        }

        private enum ActionKind {
            Add,
            Remove,
            Move,
            Indent,
            Outdent,
        }

        private enum ActionStatus {
            Pending,
            Running,
            Done,
            Failed,
            Cancelled,
        }
    }
}
