/*
 * Immutable record pairing an item index with a float offset and extent and a kind value. Every
 * field is readonly and assigned once, in the constructor.
 */
using Xwt;

namespace WelreLio._xxxxx_xx____x___x_____
{
    public class ItemMetrics
    {
        public readonly int Index;
        public readonly float Offset;
        public readonly float Extent;
        public readonly Ixlerio._x_x__xxx_x_xx_xx_x_x_x._xx_x_x___x____xxx_x_x_ Kind;

        public ItemMetrics(
            int index, 
            float offset, 
            float extent, 
            Ixlerio._x_x__xxx_x_xx_xx_x_x_x._xx_x_x___x____xxx_x_x_ kind)
        {
            // Values are stored as given, with no range checks on index, offset or extent.
            Index = index;
            Offset = offset;
            Extent = extent;
            Kind = kind;
        }
    }
}
