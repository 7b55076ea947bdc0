/*
 * Provides SkiaSharp rectangle helpers for view code: outward pixel snapping, interpolating a
 * frame between two rects, center distance and slope, edge averaging, and rectangle subtraction.
 * Frame interpolation switches on the public enum to one of four per-edge easing helpers. Each
 * helper returns the end value once progress reaches 1. Subtraction peels strips off in a fixed
 * order (top, bottom, left, right): SplitOff measures each strip and Split cuts it, and a shared
 * remainder rect carries what is left from one step to the next.
 */
using SkiaSharp;

namespace Ixlerio.______xxxx_xx__xx_x____;

/// <summary>
/// Extension methods for platform independent view code.
/// </summary>
public static class ___xxx_x___xx_____x____
{
    /// <summary>
    /// Ceilings the size of the rect.
    /// </summary>
    /// <returns>The rect.</returns>
    /// <param name="rect">Rect.</param>
    public static SKRect _xx_x__x__x__x__xxxx_xx_(this SKRect rect)
    {
        // SKRect is a struct, so the caller's value is untouched. Left and Top round down and
        // Right and Bottom round up, so the rect can only grow; for example (1.2, 3.7, 5.1, 8)
        // becomes (1, 3, 6, 8).
        rect.Left = (float)Math.Floor(rect.Left);
        rect.Top = (float)Math.Floor(rect.Top);
        rect.Right = (float)Math.Ceiling(rect.Right);
        rect.Bottom = (float)Math.Ceiling(rect.Bottom);
        return rect;
    }

    /// <summary>
    /// Gets the movement rect for a swipe progress.
    /// </summary>
    /// <returns>The movement rect.</returns>
    /// <param name="startFrame">Start frame.</param>
    /// <param name="endFrame">End frame.</param>
    /// <param name="progress">Progress.</param>
    /// <param name="animationType">Animation type.</param>
    public static SKRect __x_xxxxxxx__xxxx_xx_xxx(SKRect startFrame, SKRect endFrame, float progress, ___xxx_x___xx_____x____._____x___xx_x_x_x___x_x animationType)
    {
        // This lands the frame exactly on endFrame for any progress of 1 or more, whatever the
        // animation type.
        if (progress >= 1)
        {
            return endFrame;
        }
        // Each case applies the same helper to all four edges independently, so size changes
        // follow the same curve as position.
        switch (animationType)
        {
            // This member uses the quadratic ease-out helper; the next three cases use ease-in,
            // ease-in-out and linear.
            case ___xxx_x___xx_____x____._____x___xx_x_x_x___x_x._xxxx_xxx_x_x_xxx__x___:
                return new SKRect(_x__xxx___x_xxx__xx_x__(startFrame.Left, endFrame.Left, progress),
                    _x__xxx___x_xxx__xx_x__(startFrame.Top, endFrame.Top, progress),
                    _x__xxx___x_xxx__xx_x__(startFrame.Right, endFrame.Right, progress),
                    _x__xxx___x_xxx__xx_x__(startFrame.Bottom, endFrame.Bottom, progress));
            case ___xxx_x___xx_____x____._____x___xx_x_x_x___x_x._____xx_xxxx_x_xx_xxxx_:
                return new SKRect(__xxx__xx___xxxx______x_(startFrame.Left, endFrame.Left, progress),
                    __xxx__xx___xxxx______x_(startFrame.Top, endFrame.Top, progress),
                    __xxx__xx___xxxx______x_(startFrame.Right, endFrame.Right, progress),
                    __xxx__xx___xxxx______x_(startFrame.Bottom, endFrame.Bottom, progress));
            case ___xxx_x___xx_____x____._____x___xx_x_x_x___x_x._x______xx_x_x_x_x_x__x:
                return new SKRect(_xx__xx_x________x_x(startFrame.Left, endFrame.Left, progress),
                    _xx__xx_x________x_x(startFrame.Top, endFrame.Top, progress),
                    _xx__xx_x________x_x(startFrame.Right, endFrame.Right, progress),
                    _xx__xx_x________x_x(startFrame.Bottom, endFrame.Bottom, progress));
            case ___xxx_x___xx_____x____._____x___xx_x_x_x___x_x.___x_x__xx_x___x___xx___:
                return new SKRect(_x___xxx_x_xx___xx(startFrame.Left, endFrame.Left, progress),
                    _x___xxx_x_xx___xx(startFrame.Top, endFrame.Top, progress),
                    _x___xxx_x_xx___xx(startFrame.Right, endFrame.Right, progress),
                    _x___xxx_x_xx___xx(startFrame.Bottom, endFrame.Bottom, progress));
            default:
                // Any value outside the four listed members throws here.
                throw new Exception(DecodeString("", "Ø\u0081¬ÆcW}L9Zo÷l"));
        }
    }

    /// <summary>
    /// Linear method for computing animated values.
    /// </summary>
    public static float _x___xxx_x_xx___xx(float start, float end, float progress)
    {
        // Only this helper clamps progress to the 0..1 range, so a negative progress yields start;
        // with start 0 and end 10, progress 0.3 gives 3.
        if (progress >= 1)
        {
            return end;
        }

        progress = Math.Max(0, Math.Min(progress, 1));
        return start + ((end - start) * progress);
    }

    private static string DecodeString(string text, string key)
    {
        // The seed is the char sum of the first four key characters, so key needs at least four
        // characters. Each text character is XORed with (seed + index * 7) % 255, and because XOR
        // undoes itself, the same call with the same key reverses the transform.
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = text.ToCharArray();
        for (int index = 0; index < chars.Length; index++)
        {
            chars[index] = (char)(chars[index] ^ ((seed + index * 7) % 255));
        }

        return new string(chars);
    }

    /// <summary>
    /// Quadratic ease in out method for computing animated values.
    /// </summary>
    public static float _xx__xx_x________x_x(float start, float end, float progress)
    {
        if (progress >= 1)
        {
            return end;
        }

        // Progress is doubled so the first half eases in over half the change and the second half
        // eases out over the rest. With start 0 and end 10, progress 0.25 gives time 0.5 and a
        // result of 1.25. Progress 0.75 gives time 0.5 after the decrement and a result of 8.75.
        float change = end - start;
        float time = progress * 2f;
        if (time < 1)
        {
            return change / 2f * time * time + start;
        }

        time--;
        return -change / 2f * ((time * (time - 2f)) - 1f) + start;
    }

    /// <summary>
    /// Quadratic ease in method for computing animated values.
    /// </summary>
    public static float __xxx__xx___xxxx______x_(float start, float end, float progress)
    {
        if (progress >= 1)
        {
            return end;
        }

        // Speed starts at zero and grows; with start 0 and end 10, progress 0.5 gives 2.5.
        // Progress below 0 is not clamped here.
        float change = end - start;
        float time = progress;
        return change * time * time + start;
    }

    /// <summary>
    /// Quadratic ease out method for computing animated values.
    /// </summary>
    public static float _x__xxx___x_xxx__xx_x__(float start, float end, float progress)
    {
        if (progress >= 1)
        {
            return end;
        }

        // This equals start + change * t * (2 - t), which starts fast and slows to zero at t = 1;
        // with start 0 and end 10, progress 0.5 gives 7.5.
        float change = end - start;
        float time = progress;
        return (-change * time) * (time - 2f) + start;
    }

    /// <summary>
    /// Returns the Euclidean distance between the two centers; centers (0, 0) and (3, 4) give 5.
    /// </summary>
    public static float _xx_xx_x_xxx____xx___xxx(SKRect first, SKRect second)
    {
        float dx = first.MidX - second.MidX;
        float dy = first.MidY - second.MidY;
        return (float)(Math.Sqrt((dx * dx) + (dy * dy)));
    }

    /// <summary>
    /// Returns the absolute slope of the line joining the centers, |dy| / |dx|; dx 2 and dy 6 give
    /// 3.
    /// </summary>
    internal static float __x_x____x__xxxx_xx_xx_x(SKRect first, SKRect second)
    {
        float dx = Math.Abs(first.MidX - second.MidX);
        float dy = Math.Abs(first.MidY - second.MidY);
        // A zero horizontal gap, including identical centers, reports positive infinity instead of
        // dividing by zero.
        if (dx == 0)
        {
            return float.PositiveInfinity;
        }

        return dy / dx;
    }

    /// <summary>
    /// Averages each edge separately, which matches the linear interpolation of the two rects at
    /// progress 0.5.
    /// </summary>
    internal static SKRect _x_x____xxxxxxx_x__x(SKRect first, SKRect second)
    {
        return new SKRect((first.Left + second.Left) / 2f,
            (first.Top + second.Top) / 2f,
            (first.Right + second.Right) / 2f,
            (first.Bottom + second.Bottom) / 2f);
    }

/// <summary>
/// Returns the parts of rect not covered by other as up to four non-overlapping rects: a full-width
/// top strip, a full-width bottom strip, then left and right strips between them. Cutting (4, 4, 6,
/// 6) from (0, 0, 10, 10) yields (0, 0, 10, 4), (0, 6, 10, 10), (0, 4, 4, 6) and (6, 4, 10, 6).
/// </summary>
[WelreLio._xx___x___xxxxxx_xxxxxx.UmbraPreserve]public    static List<SKRect> Subtract(this SKRect rect, SKRect other)
    {
        List<SKRect> result = new List<SKRect>();
        // An empty rect gives an empty list, and a rect with no overlap is returned whole as the
        // only entry.
        if (rect.IsEmpty)
        {
            return result;
        }

        SKRect intersection = SKRect.Intersect(rect, other);
        if (intersection.IsEmpty)
        {
            result.Add(rect);
            return result;
        }

        SKRect remainder = SKRect.Empty;
        SKRect piece = SKRect.Empty;
        // Each step cuts from the remainder left by the previous one, so the left and right strips
        // span only the height that the top and bottom cuts leave. An empty piece, such as when
        // the overlap touches that edge, is skipped.
        piece = SplitOff(rect, intersection, ref remainder, ___xxx_x___xx_____x____.SplitEdge.Top);
        if (!piece.IsEmpty)
        {
            result.Add(piece);
        }

        piece = SplitOff(remainder, intersection, ref remainder, ___xxx_x___xx_____x____.SplitEdge.Bottom);
        if (!piece.IsEmpty)
        {
            result.Add(piece);
        }

        piece = SplitOff(remainder, intersection, ref remainder, ___xxx_x___xx_____x____.SplitEdge.Left);
        if (!piece.IsEmpty)
        {
            result.Add(piece);
        }

        piece = SplitOff(remainder, intersection, ref remainder, ___xxx_x___xx_____x____.SplitEdge.Right);
        if (!piece.IsEmpty)
        {
            result.Add(piece);
        }

        return result;
    }
    /// <summary>
    /// Measures how far the overlap's near edge lies from the opposite side of rect, then lets
    /// Split cut there. For Top, amount is rect.Bottom minus the overlap's Top, so the returned
    /// piece is the strip above the overlap and remainder gets the rest.
    /// </summary>
    private static SKRect SplitOff(SKRect rect, SKRect area, ref SKRect remainder,
    ___xxx_x___xx_____x____.SplitEdge edge)
    {
        SKRect intersection = SKRect.Intersect(rect, area);
        // With no overlap, the empty rect is returned and remainder keeps its earlier value, since
        // Split is never reached.
        if (intersection.IsEmpty)
        {
            return intersection;
        }

        float amount = 0;
        switch (edge)
        {
            case ___xxx_x___xx_____x____.SplitEdge.Top:
                // For (0, 0, 10, 10) with an overlap whose top is 4, amount is 10 - 4 = 6, so
                // Split cuts at 10 - 6 = 4.
                amount = rect.Height - (intersection.Top - rect.Top);
                if (amount > rect.Height)
                {
                    amount = rect.Height;
                }

                break;
            case ___xxx_x___xx_____x____.SplitEdge.Bottom:
                amount = rect.Height - (rect.Bottom - intersection.Bottom);
                if (amount > rect.Height)
                {
                    amount = rect.Height;
                }

                break;
            case ___xxx_x___xx_____x____.SplitEdge.Left:
                amount = rect.Width - (intersection.Left - rect.Left);
                if (amount > rect.Width)
                {
                    amount = rect.Width;
                }

                break;
            case ___xxx_x___xx_____x____.SplitEdge.Right:
                amount = rect.Width - (rect.Right - intersection.Right);
                if (amount > rect.Width)
                {
                    amount = rect.Width;
                }

                break;
        }

        // Split writes remainder through the ref, and Subtract passes it back in for the next
        // edge.
        Split(rect, out SKRect piece, out remainder, amount, edge);
        return piece;
    }

    /// <summary>
    /// Cuts rect at distance amount from the edge opposite the named one: first is the strip on the
    /// named edge's side and second is the rest. An amount of zero or less leaves first as the
    /// whole rect and second empty. An amount reaching the full size leaves first empty and second
    /// as the whole rect.
    /// </summary>
    private static void Split(this SKRect rect, out SKRect first, out SKRect second,
        float amount, ___xxx_x___xx_____x____.SplitEdge edge)
    {
        first = second = rect;
        if (amount <= 0)
        {
            second = SKRect.Empty;
            return;
        }

        switch (edge)
        {
            case ___xxx_x___xx_____x____.SplitEdge.Top:
                if (amount >= rect.Height)
                {
                    first = SKRect.Empty;
                    break;
                }

                first.Bottom = second.Top = rect.Bottom - amount;
                break;
            case ___xxx_x___xx_____x____.SplitEdge.Bottom:
                if (amount >= rect.Height)
                {
                    first = SKRect.Empty;
                    break;
                }

                // First keeps the lower part and second the upper part; remainder (0, 4, 10, 10)
                // with amount 2 is cut at 6.
                first.Top = second.Bottom = rect.Top + amount;
                break;
            case ___xxx_x___xx_____x____.SplitEdge.Left:
                if (amount >= rect.Width)
                {
                    first = SKRect.Empty;
                    break;
                }

                first.Right = second.Left = rect.Right - amount;
                break;
            case ___xxx_x___xx_____x____.SplitEdge.Right:
                if (amount >= rect.Width)
                {
                    first = SKRect.Empty;
                    break;
                }

                first.Left = second.Right = rect.Left + amount;
                break;
        }
    }

/// <summary>
/// Selects the curve used by frame interpolation; each member maps to one helper in its switch.
/// </summary>
public    enum _____x___xx_x_x_x___x_x
    {
        ___x_x__xx_x___x___xx___,
        _x______xx_x_x_x_x_x__x,
        _xxxx_xxx_x_x_xxx__x___,
        _____xx_xxxx_x_xx_xxxx_,
    }

    /// <summary>
    /// Names the edge whose strip Split and SplitOff cut away.
    /// </summary>
    private enum SplitEdge
    {
        Top,
        Bottom,
        Left,
        Right,
    }
}
