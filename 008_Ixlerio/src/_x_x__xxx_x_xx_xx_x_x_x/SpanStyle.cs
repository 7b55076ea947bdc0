/*
 * Colours, font family and font size that a styled range applies.
 */
namespace Ixlerio._x_x__xxx_x_xx_xx_x_x_x;

public class SpanStyle
{
    public SkiaSharp.SKColor Color;
    public SkiaSharp.SKColor BackgroundColor;
    public string? FontFamily;
    public string? FontSize;
}
