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
