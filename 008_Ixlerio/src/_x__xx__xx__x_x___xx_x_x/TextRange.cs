/*
 * Pairs a start and an end TextLocation with a numeric timestamp.
 */
namespace Ixlerio._x__xx__xx__x_x___xx_x_x;

public class TextRange
{
    public TextLocation Start { get; set; }

    public TextLocation End { get; set; }

    public long Timestamp { get; set; }
}
