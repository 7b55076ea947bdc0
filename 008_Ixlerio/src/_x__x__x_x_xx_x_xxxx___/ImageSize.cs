/*
 * Pairs a width and a height, each a SizeDimension, with a long timestamp.
 */
namespace Ixlerio._x__x__x_x_xx_x_xxxx___;

public class ImageSize
{
    public SizeDimension Width { get; set; }
    public SizeDimension Height { get; set; }
    public long Timestamp { get; set; }
}
