/*
 * Holds one dimension of an ImageSize: a current value, optional nullable bounds, a default and an
 * auto flag.
 */
namespace Ixlerio._x__x__x_x_xx_x_xxxx___;

public class SizeDimension
{
    public int Value { get; set; }

    public int? MaxValue { get; set; }

    public int? MinValue { get; set; }

    public int DefaultValue { get; set; }

    public bool IsAuto { get; set; }
}
