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

    /// <summary>What a ScaleGesture scales (ScaleGesture.Target).</summary>
    public class GestureTarget
    {
    }

    public partial class ScaleGesture
    {
        /// <summary>The point the scale is measured from (read by Scale).</summary>
        public SKPoint Center;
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
}

namespace CalsaVia
{
    // What CalsaVia.GeometryObject fills its rects with (declared nowhere).

    /// <summary>How a rect is filled; None leaves it to its value type or its cell kind.</summary>
    public enum FillKind
    {
        None,
        Solid,
        Half,
        Transparent,
        Semi
    }

    /// <summary>The kind of cell a rect marks; only code cells are filled.</summary>
    public enum CellKind
    {
        None,
        Code
    }

    /// <summary>The colours a document's rects are filled and stroked with (set by the program).</summary>
    public class DocumentPreferences
    {
        public SKColor SolidFillColor;
        public SKColor SolidStrokeColor;
        public SKColor HalfFillColor;
        public SKColor TransparentFillColor;
        public SKColor SemiFillColor;
        public SKColor StrokeColor;
        public SKColor ValueBaseColor;
        public SKColor ValueStrokeColor;
        public SKColor CodeFillColor;
        public SKColor CodeStrokeColor;
    }

    /// <summary>Sizes of the editor's marks (set by the program): the stroke width of a selected rect.</summary>
    public static class GuiState
    {
        public static float RectSelectWidth { get; set; }
    }

    /// <summary>Colour arithmetic of the drawn rects.</summary>
    public static class ColorUtils
    {
        /// <summary>The perceived brightness of a colour, 0 (black) to 255 (white).</summary>
        public static float GetBrightness(SKColor color)
        {
            return 0.299f * color.Red + 0.587f * color.Green + 0.114f * color.Blue;
        }

        /// <summary>The colour that lies percent (0 to 100) of the way from the first colour to the second.</summary>
        public static SKColor BlendColors(SKColor from, SKColor to, float percent)
        {
            float t = percent / 100f;
            byte Mix(byte a, byte b) => (byte)Math.Round(a + (b - a) * t);
            return new SKColor(Mix(from.Red, to.Red), Mix(from.Green, to.Green), Mix(from.Blue, to.Blue), Mix(from.Alpha, to.Alpha));
        }
    }
}

namespace Ixlerio.Tools
{
    /// <summary>The tool a document's value rects are drawn for: how transparent (percent) each value type is shown;
    /// a type it does not list is not shown.</summary>
    public class Tool
    {
        public readonly System.Collections.Generic.Dictionary<Guid, float> Transparency = new System.Collections.Generic.Dictionary<Guid, float>();

        public float ValueToTransparent(Guid typeGuid)
        {
            return Transparency.TryGetValue(typeGuid, out float percent) ? percent : 0f;
        }
    }
}
