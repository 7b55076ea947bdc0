/*
 * Holds a width, an optional WidthList and an offset. TotalWidth adds the list's Sum to Width, or
 * adds 0 when the list is null.
 */
namespace Ixlerio.__x_x__x__x_____xx_____
{
    public class SegmentWidth
    {
        public float Width;
        public WidthList Extra;
        public readonly bool IsFixed;

        public float Offset;
        public float ExtraWidth => Extra != null
            ? Extra.Sum
            : 0f;

        public float TotalWidth => Width + ExtraWidth;

        public SegmentWidth(float width, WidthList extra, bool isFixed)
        {
            Width = width;
            Extra = extra;
            IsFixed = isFixed;
        }
    }
}
