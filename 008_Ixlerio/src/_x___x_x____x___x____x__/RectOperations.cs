/*
 * Extension and helper methods over SkiaSharp rectangles: rounding a rect outward, easing every
 * edge between two rects, measuring center distance and center slope, averaging two rects, and
 * subtracting one rect from another. Interpolate picks one of four scalar easing functions by enum
 * value and applies it to each edge independently. Subtract cuts strips off in the fixed order
 * top, bottom, left, right. Each cut goes through CutEdge, which sizes the strip, and SplitRect,
 * which splits the rect; the leftover rect passes to the next cut through a ref parameter.
 */
namespace Ixlerio._x___x_x____x___x____x__
{
    using Ixlerio._x_x_xx__x__x_xxxxx___;
    using System;
    using WelreLio.___x_xxx_x__x_x_____xxx;
    using SkiaSharp;
    using System.Collections.Generic;

    public static class RectOperations
    {
        /// <summary>
        /// Rounds outward so the result always covers the input: left and top go down, right and
        /// bottom go up, so (1.2, 3.7, 5.1, 8.0) becomes (1, 3, 6, 8). SKRect is a struct, so only
        /// the local copy changes and the caller gets the result through the return value.
        /// </summary>
        public static SKRect __x_________xxxxxx_x____(this SKRect rect)
        {
            rect.Left = (Single)Math.Floor(rect.Left);
            rect.Top = (Single)Math.Floor(rect.Top);
            rect.Right = (Single)Math.Ceiling(rect.Right);
            rect.Bottom = (Single)Math.Ceiling(rect.Bottom);
            return rect;
        }

        /// <summary>
        /// Progress at or above 1 returns end exactly, without running any formula. Progress below
        /// 0 is passed on unclamped, and only the Linear case clamps it.
        /// </summary>
        public static SKRect Interpolate(SKRect start, SKRect end, Single progress, RectAnimationEasing easing)
        {
            if (progress >= 1)
                return end;

            switch (easing)
            {
                case RectAnimationEasing._xxx_xxx__xx__x_xx__xxx_:
                    return new SKRect(
                        EaseOutQuad(start.Left, end.Left, progress),
                        EaseOutQuad(start.Top, end.Top, progress),
                        EaseOutQuad(start.Right, end.Right, progress),
                        EaseOutQuad(start.Bottom, end.Bottom, progress)
                    );
                case RectAnimationEasing._x_x_x________x_xxx:
                    return new SKRect(
                        EaseInQuad(start.Left, end.Left, progress),
                        EaseInQuad(start.Top, end.Top, progress),
                        EaseInQuad(start.Right, end.Right, progress),
                        EaseInQuad(start.Bottom, end.Bottom, progress)
                    );
                case RectAnimationEasing._xxxx_x___x____xxxx_xxx_:
                    return new SKRect(
                        EaseInOutQuad(start.Left, end.Left, progress),
                        EaseInOutQuad(start.Top, end.Top, progress),
                        EaseInOutQuad(start.Right, end.Right, progress),
                        EaseInOutQuad(start.Bottom, end.Bottom, progress)
                    );
                case RectAnimationEasing.___x_xxxxx_x__x_xxx__x_x:
                    return new SKRect(
                        Linear(start.Left, end.Left, progress),
                        Linear(start.Top, end.Top, progress),
                        Linear(start.Right, end.Right, progress),
                        Linear(start.Bottom, end.Bottom, progress)
                    );
            }
            // Reached only for a value outside the four declared members, such as a cast integer
            // like (RectAnimationEasing)7.
            throw new Exception(DecodeString("", "Ã\u008DÔn¿$vóä@Ø"));
        }

        /// <summary>
        /// Clamps progress into 0..1, so values outside that range never extrapolate: start 10, end
        /// 20 gives 12.5 at progress 0.25 and 10 at progress -1.
        /// </summary>
        public static Single Linear(Single start, Single end, Single progress)
        {
            if (progress >= 1)
                return end;
            progress = Math.Max(0f, Math.Min(progress, 1f));
            return start + (end - start) * progress;
        }

        /// <summary>
        /// Quadratic ease-in for the first half and ease-out for the second, meeting at the
        /// midpoint. With start 0 and end 100, progress 0.25 gives time 0.5 and 12.5. Progress 0.5
        /// gives time 1, which becomes 0 after the decrement, giving 50. Progress 0.75 leaves 0.5
        /// after the decrement, giving -50 * (0.5 * -1.5 - 1) = 87.5.
        /// </summary>
        public static Single EaseInOutQuad(Single start, Single end, Single progress)
        {
            if (progress >= 1)
                return end;
            Single change = end - start;
            Single time = progress * 2;
            if (time < 1)
                return change / 2 * time * time + start;
            time--;
            return -change / 2 * (time * (time - 2) - 1) + start;
        }

        /// <summary>
        /// Grows with the square of progress, so it is slow at first: start 0, end 100 and progress
        /// 0.5 give 25. Progress is not clamped below 0.
        /// </summary>
        public static Single EaseInQuad(Single start, Single end, Single progress)
        {
            if (progress >= 1)
                return end;
            Single change = end - start;
            Single time = progress;
            return change * time * time + start;
        }

        /// <summary>
        /// Fast at first: -change * t * (t - 2) equals change * (2t - t²), so start 0, end 100 and
        /// progress 0.5 give 75.
        /// </summary>
        public static Single EaseOutQuad(Single start, Single end, Single progress)
        {
            if (progress >= 1)
                return end;
            Single change = end - start;
            Single time = progress;
            return -change * time * (time - 2) + start;
        }

        /// <summary>
        /// XORs each character of text with (seed + 7 * index) % 255, where seed is the sum of the
        /// first four key characters; % binds before ^. A key shorter than four characters throws
        /// IndexOutOfRangeException.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            Char[] chars = text.ToCharArray();
            for (Int32 i = 0; i < chars.Length; i++)
                chars[i] = (Char)(chars[i] ^ (seed + i * 7) % 255);
            return new String(chars);
        }

        /// <summary>
        /// Euclidean distance between the two centers, computed in double and narrowed back to
        /// float; centers (0,0) and (3,4) give 5.
        /// </summary>
        public static Single ___x_xx_____x__xxx_x___x(SKRect first, SKRect second)
        {
            Single dx = first.MidX - second.MidX;
            Single dy = first.MidY - second.MidY;
            return (Single)Math.Sqrt((Double)(dx * dx + dy * dy));
        }

        /// <summary>
        /// Steepness of the line joining the centers as |dy| / |dx|, which is never negative;
        /// offsets (2, 6) give 3. A zero horizontal offset, including identical centers, returns
        /// positive infinity instead of dividing.
        /// </summary>
        internal static Single _xx__x___x_xxx__xxxx_(SKRect first, SKRect second) {
            Single dx = Math.Abs(first.MidX - second.MidX);
            Single dy = Math.Abs(first.MidY - second.MidY);
            if (dx == 0)
                return float.PositiveInfinity;
            return dy / dx;
        }

        /// <summary>
        /// Averages each edge separately: (0,0,10,10) and (10,10,30,30) give (5,5,20,20).
        /// </summary>
        internal static SKRect _xxxxxxxxxx_x_xxxx__xx_(SKRect first, SKRect second) {
            return new SKRect(
                (first.Left + second.Left) / 2,
                (first.Top + second.Top) / 2,
                (first.Right + second.Right) / 2,
                (first.Bottom + second.Bottom) / 2
            );
        }

        private enum RectEdge
        {
            Top = 0,
            Bottom = 1,
            Left = 2,
            Right = 3,
        }

        /// <summary>
        /// Selects the easing Interpolate uses: 0 selects Linear, 1 EaseInOutQuad, 2 EaseOutQuad
        /// and 3 EaseInQuad.
        /// </summary>
        public enum RectAnimationEasing
        {
            ___x_xxxxx_x__x_xxx__x_x = 0,
            _xxxx_x___x____xxxx_xxx_ = 1,
            _xxx_xxx__xx__x_xx__xxx_ = 2,
            _x_x_x________x_xxx = 3,
        }
        /// <summary>
        /// Returns the parts of rect outside other. An empty rect gives an empty list, and no
        /// overlap gives rect alone. For (0,0,10,10) minus (3,4,6,7) the result is the top band
        /// (0,0,10,4), the bottom band (0,7,10,10), then (0,4,3,7) and (6,4,10,7). The side strips
        /// are only as tall as the overlap because the bands were removed first.
        /// </summary>
        [UmbraPreserve()]
        public static List<SKRect> Subtract(this SKRect rect, SKRect other)
        {
            var result = new List<SKRect>();
            if (rect.IsEmpty)
                return result;
            var intersection = SKRect.Intersect(rect, other);
            if (intersection.IsEmpty)
            {
                result.Add(rect);
                return result;
            }
            // Overwritten by the first CutEdge, which always assigns it here because the overlap
            // is non-empty.
            SKRect remainder = SKRect.Empty;
            SKRect piece = SKRect.Empty; // resulting rect data
                                                        // TOP
            piece = CutEdge(rect, intersection, ref remainder, RectEdge.Top);
            if (!piece.IsEmpty)
                result.Add(piece);
            // BOTTOM
            piece = CutEdge(remainder, intersection, ref remainder, RectEdge.Bottom);
            if (!piece.IsEmpty)
                result.Add(piece);
            // LEFT
            piece = CutEdge(remainder, intersection, ref remainder, RectEdge.Left);
            if (!piece.IsEmpty)
                result.Add(piece);
            // RIGHT
            piece = CutEdge(remainder, intersection, ref remainder, RectEdge.Right);
            if (!piece.IsEmpty)
                result.Add(piece);
            return result;
        }
        /// <summary>
        /// Sizes the strip plus overlap from the side opposite edge; for Top, size = source.Bottom
        /// - overlap.Top, so SplitRect cuts exactly at the overlap's top. The size is capped at the
        /// source height or width. If source and cutter do not meet, it returns the empty
        /// intersection and leaves remainder untouched.
        /// </summary>
        private static SKRect CutEdge(SKRect source, SKRect cutter, ref SKRect remainder, RectEdge edge)
        {
            var intersection = SKRect.Intersect(source, cutter);
            if (intersection.IsEmpty)
                return intersection;
            var size = 0f;
            switch (edge)
            {
                case RectEdge.Top:
                    size = source.Height - (intersection.Top - source.Top);
                    if (size > source.Height)
                        size = source.Height;
                    break;

                case RectEdge.Bottom:
                    size = source.Height - (source.Bottom - intersection.Bottom);
                    if (size > source.Height)
                        size = source.Height;
                    break;

                case RectEdge.Left:
                    size = source.Width - (intersection.Left - source.Left);
                    if (size > source.Width)
                        size = source.Width;
                    break;

                case RectEdge.Right:
                    size = source.Width - (source.Right - intersection.Right);
                    if (size > source.Width)
                        size = source.Width;
                    break;
            }
            SKRect piece;
            // The out arguments are in swapped order relative to SplitRect's parameters. For Top,
            // with source (0,0,10,10) and overlap top 4, size is 6. SplitRect's remainder
            // (0,0,10,4) is returned as the strip, and its piece (0,4,10,10) becomes remainder.
            SplitRect(source, out piece, out remainder, size, edge);
            return piece;
        }
        /// <summary>
        /// Cuts source at size from the side opposite edge: for Top the cut is at Bottom - size.
        /// Remainder keeps the side named by edge, and piece keeps the far part, which is size
        /// thick.
        /// </summary>
        private static void SplitRect(this SKRect source, out SKRect remainder, out SKRect piece, Single size, RectEdge edge)
        {
            remainder = piece = source;

            // With a non-positive size, remainder stays the whole source and piece is empty.
            if (size <= 0f)
            {
                piece = SKRect.Empty;
                return;
            }

            switch (edge)
            {
                case RectEdge.Top: // top
                    // When size spans the whole height, piece keeps all of source and remainder is
                    // empty; the other cases do the same with their own dimension.
                    if (size >= source.Height)
                    {
                        remainder = SKRect.Empty;
                        return;
                    }
                    remainder.Bottom = piece.Top = source.Bottom - size;
                    break;

                case RectEdge.Bottom: // bottom
                    if (size >= source.Height)
                    {
                        remainder = SKRect.Empty;
                        return;
                    }
                    remainder.Top = piece.Bottom = source.Top + size;
                    break;

                case RectEdge.Left: // left
                    if (size >= source.Width)
                    {
                        remainder = SKRect.Empty;
                        return;
                    }
                    remainder.Right = piece.Left = source.Right - size;
                    break;

                case RectEdge.Right: // right
                    if (size >= source.Width)
                    {
                        remainder = SKRect.Empty;
                        return;
                    }
                    remainder.Left = piece.Right = source.Left + size;
                    break;
            }
        }
    }
}
