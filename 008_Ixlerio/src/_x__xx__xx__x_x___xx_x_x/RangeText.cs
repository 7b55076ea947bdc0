/*
 * Holds a TextRange together with its text and a source string.
 */
using System;

namespace Ixlerio._x__xx__xx__x_x___xx_x_x;

public class RangeText
{
    public TextRange Range { get; set; }

    public string Text { get; set; }

    public string Source { get; set; }
}
