/*
 * Mutable holder for a position, an optional start and end, a count and a mark flag.
 */
using WelreLio._xx_x_C_____x__x__x___.__x__x___x__xxx_;

namespace Ixlerio.Content;

public class RangeInfo
{
    public int Position { get; set; }

    public int? Start { get; set; }

    public int? End { get; set; }

    public int Count { get; set; }

    public bool IsMarked { get; set; }
}
