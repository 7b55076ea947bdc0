/*
 * Describes a position in text: an offset, an optional line and column, a depth and an end flag.
 */
namespace Ixlerio._x__xx__xx__x_x___xx_x_x;

public class TextLocation
{
    public int Offset { get; set; }

    public int? Line { get; set; }

    public int? Column { get; set; }

    public int Depth { get; set; }

    public bool IsEnd { get; set; }
}
