using System;
using SkiaSharp;

// Types and members that the CalsaVia files name and no file declares; only what they use.
namespace CalsaVia
{
    /// <summary>A cell type as CellTypesStore reads it from its JSON resource, keyed by Guid.</summary>
    public class CellType
    {
        public string Guid;
    }

    /// <summary>A stroke type as StrokeTypesStore reads it from its JSON resource, keyed by StrokeTypeGuid.</summary>
    public class StrokeTypeInfo
    {
        public string StrokeTypeGuid;
    }

    /// <summary>What a ScaleGesture scales (ScaleGesture.Target).</summary>
    public class GestureTarget
    {
    }

    /// <summary>The drawing document a stroke belongs to (StrokeType.Document).</summary>
    public class SkiaDrawingDataDoc
    {
    }

    /// <summary>The drawing preferences a stroke was made with (StrokeType.Preferences).</summary>
    public class SkiaDrawingData
    {
    }

    public partial class ScaleGesture
    {
        /// <summary>The point the scale is measured from (read by Scale).</summary>
        public SKPoint Center;
    }
}

namespace Ixlerio.Wrapper
{
    /// <summary>A modifier key (counted per key by CalsaVia.ModKeyDB).</summary>
    public enum ModKey
    {
    }

    /// <summary>A key event of the editor's wrapper view: the modifier key and whether it was pressed.</summary>
    public class IxlerioKeyArgs
    {
        public ModKey ModKey;
        public bool Pressed;
    }
}

namespace CalsaVia
{
    // The fields of KeyTree.PendingAction (its constructor sets them; the part declaring them is nowhere):
    // the action's kind, key code, value and status.
    public partial class KeyTree
    {
        private partial class PendingAction
        {
            private ActionKind _xxx_xx__x_xxxx_xxxxxxx;
            private int _xxx_x_xx_x__xx_xx_xx___;
            private int ___xx_____x____x_xxx_x;
            private ActionStatus __xx___x_x__x_x__x_xx;
        }
    }
}

namespace CalsaVia
{
    // The undo records of CalsaVia.UndoManager (declared nowhere): what a step is, in which mode a step is
    // recorded or applied, the node a step changes, and the object the steps are applied to.

    /// <summary>The kind of an undo step: a group's begin or end, a change of a value, or of the structure.</summary>
    public enum UndoStepKind
    {
        GroupBegin,
        GroupEnd,
        ValueChange,
        StructureChange
    }

    /// <summary>How a step is recorded (UndoManager.Record) or applied (UndoTarget).</summary>
    public enum UndoMode
    {
        None,
        Normal,
        Restore,
        Undoing,
        Redoing
    }

    /// <summary>The state a step was recorded in, handed back when the step is applied.</summary>
    public class UndoContext
    {
    }

    /// <summary>A node by its index in the document; references to later nodes move when nodes are inserted
    /// or removed (UndoManager.UpdateReferences).</summary>
    public struct NodeId : IEquatable<NodeId>
    {
        public readonly int Index;

        public NodeId(int index)
        {
            Index = index;
        }

        public bool Equals(NodeId other) => Index == other.Index;

        public override bool Equals(object obj) => obj is NodeId other && Equals(other);

        public override int GetHashCode() => Index;
    }

    /// <summary>What the undo steps are applied to.</summary>
    public interface UndoTarget
    {
        NodeId ApplyValueChange(NodeId id, object value, UndoMode mode, UndoContext context, out object previousValue, out bool changed, bool silent, bool force);

        void ApplyStructureChange(NodeId id, object payload, UndoMode mode, UndoContext context, out bool changed);

        void OnGroupCompleted();
    }

    /// <summary>One undo step: a group marker with its name, or a change of the node TargetId (its value, or a
    /// structure payload), with the context it was recorded in.</summary>
    public class UndoStep
    {
        public UndoStepKind Kind;
        public UndoContext Context;
        public string GroupName;
        public NodeId TargetId;
        public object Value;
        public object Payload;

        public static UndoStep CreateGroupBegin(UndoContext context, string groupName)
        {
            return new UndoStep { Kind = UndoStepKind.GroupBegin, Context = context, GroupName = groupName };
        }

        public static UndoStep CreateGroupEnd(UndoContext context, string groupName)
        {
            return new UndoStep { Kind = UndoStepKind.GroupEnd, Context = context, GroupName = groupName };
        }

        // Whether the step changes a node from first to second (group markers change none).
        public bool References(NodeId first, NodeId second)
        {
            return (Kind == UndoStepKind.ValueChange || Kind == UndoStepKind.StructureChange)
                && TargetId.Index >= first.Index && TargetId.Index <= second.Index;
        }

        // Moves the step's node by offset when it lies after id (nodes inserted or removed at id).
        public void UpdateReference(NodeId id, int offset)
        {
            if ((Kind == UndoStepKind.ValueChange || Kind == UndoStepKind.StructureChange) && TargetId.Index > id.Index)
            {
                TargetId = new NodeId(TargetId.Index + offset);
            }
        }
    }

    /// <summary>A saved state of a text selection that Selection.Restore puts back: its start, end and
    /// select positions and the extended start / end.</summary>
    public class SelectionState
    {
        public Ixlerio.TextModel.TextPosition Start;
        public Ixlerio.TextModel.TextPosition End;
        public Ixlerio.TextModel.TextPosition Select;
        public Ixlerio.TextModel.TextPosition SelStart;
        public Ixlerio.TextModel.TextPosition SelExtend;
    }
}
