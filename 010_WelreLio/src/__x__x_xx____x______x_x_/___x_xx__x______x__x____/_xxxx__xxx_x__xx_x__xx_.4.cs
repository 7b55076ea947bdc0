/*
 * Lays out and draws single lines of text for the partial controller class, and holds nested
 * tables of layout constants, colours and settings. A caller can go through the bounds-clamping
 * method, which narrows the available width to a bounding rectangle and hands off to the main
 * drawing method. The drawing method measures the text, then shrinks the font or trims characters
 * until it fits, applies alignment offsets, draws through a static helper and returns a result
 * object describing what was placed. Measuring uses the shared font field together with the
 * requested size. A small XOR routine turns stored string literals into text at run time, and one
 * static method inverts the shared public colour fields in place.
 */
using CoreFx.System.Drawing;
using System;
using System.Linq;
using System.Reflection.Metadata;
using WelreLio.__xx____x____xxxx_____xx;

namespace WelreLio.__x__x_xx____x______x_x_.___x_xx__x______x__x____
{
    public partial class _xxxx__xxx_x__xx_x__xx_ : IStageController
    {
        /// <summary>
        /// Applies a per-character XOR. The seed is the sum of the first four key characters, cut
        /// to 16 bits by the char cast. Character i is XORed with (seed + 7i) % 255, because %
        /// binds tighter than ^. The mask stays in 0..254, so only the low 8 bits of each character
        /// change, and running the routine twice with the same key returns the input. Example: key
        /// characters summing to 400 give masks 145, 152 and 159 for i = 0, 1 and 2. The key needs
        /// at least four characters; a shorter key throws IndexOutOfRangeException before any
        /// character is processed.
        /// </summary>
        private static string _xxxxxxx__x_____xx__xxx_(string cipherText, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = cipherText.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
        /// <summary>
        /// Measures text at fontSize using the shared font field ___x_x_x______x__x_xx_x_ through
        /// the static helper. The drawing method calls it on every fitting pass, so each trimming
        /// step costs one measurement.
        /// </summary>
        private CoreFx.System.Drawing._xxx______xx__x_xxx__xx _xx_x_x__x_xx_xxxx_xx_x(string text, float fontSize)
        {
            return _xx_____xxx__xxx___x__xx.______xxxxx__xxxxxx_xxx_.___x___xxx__xx_xxxxx__xx(text, ___x_x_x______x__x_xx_x_, fontSize);
        }
        /// <summary>
        /// Holds two integer constants, 455 and 30. Because they are const, their values are copied
        /// into reading code at compile time, so callers compiled separately must be rebuilt after
        /// a change.
        /// </summary>
        public class _xx_xxxxxx_xx__x_xx_x__
        {
            public const int ___xxxx_xx_xx___xxxx____ = 455;
            public const int _x_xxxx_xxxx__x__xxxx__ = 30;
        }
        /// <summary>
        /// Clips the horizontal span the text may occupy to a bounding rectangle, recomputes the
        /// anchor x and the width from the clipped span, and then draws through the main method
        /// without a tag. Alignment uses -1, 0 and 1 as in the main method, but here any value
        /// other than -1 or 0 is handled like 1.
        /// </summary>
        private _xxxx__xxx_x__xx_x__xx_.__x_xx_xx_x_x__xx_xxx__ __x_xx_x_____x_x_xxx_x_x(string text, double x, double y, int horizontalAlign, int verticalAlign, float fontSize, _xxxx__xxx_x__xx_x__xx_._x__x___xx_x_xx___xxxxxx color, double maxWidth, bool shrinkToFit = false, CoreFx.System.Drawing._xx__xxx__xx_xx____xx? bounds = default, bool addEllipsis = true, float rotation = 0f)
        {
            // When no bounds are given, the clip rectangle starts at the origin and takes its
            // width and height from two static members of _xx_____xxx__xxx___x__xx.
            if (!bounds.HasValue)
            {
                bounds = new global::CoreFx.System.Drawing._xx__xxx__xx_xx____xx(default(float), default(float), _xx_____xxx__xxx___x__xx.__x_x___xxx_xxx_x_______, _xx_____xxx__xxx___x__xx.__x_xx_xxx_x_x_x_x_xx___);
            }
            // Turns the anchor x into the left edge of a span that is maxWidth wide. With -1, x is
            // the left edge; with 0, the span is centred on x; with any other value, x is the
            // right edge.
            float left;
            if (horizontalAlign == -1)
            {
                left = (float)x;
            }
            else if (horizontalAlign == 0)
            {
                left = (float)(x - maxWidth / 2.0);
            }
            else
            {
                left = (float)(x - maxWidth);
            }
            float right = (float)(left + maxWidth);
            // Clips the span on both sides to the bounds' limits. If the span lies entirely
            // outside, right falls below left and maxWidth becomes zero or negative. The drawing
            // method then returns a flagged result without drawing.
            left = (float)global::System.Math.Max(bounds.Value._x__x_______xx__x_xxx___, left);
            right = (float)global::System.Math.Min(bounds.Value._xx_xx_xxx_xxxxx_x__x_xx, right);
            maxWidth = right - left;
            // Rebuilds the anchor from the clipped span using the same alignment rule. Example:
            // align 0, x = 100 and maxWidth = 80 give the span 60..140. A lower bound of 70 clips
            // it to 70..140, so maxWidth becomes 70 and x becomes 105.
            if (horizontalAlign == -1)
            {
                x = left;
            }
            else if (horizontalAlign == 0)
            {
                x = left + maxWidth / 2.0;
            }
            else
            {
                x = right;
            }
            return _xx___x_xxx_x__xxx_xx__x(text, x, y, horizontalAlign, verticalAlign, fontSize, color, maxWidth, shrinkToFit, addEllipsis, rotation, null);
        }
        /// <summary>
        /// Fits text into an optional width, either by shrinking the font or by trimming trailing
        /// characters. It then offsets the origin by the alignment, draws the text and reports the
        /// size, box and shown text. With no maxWidth, the text is drawn as given, with no fitting.
        /// </summary>
        private _xxxx__xxx_x__xx_x__xx_.__x_xx_xx_x_x__xx_xxx__ _xx___x_xxx_x__xxx_xx__x(string text, double x, double y, int horizontalAlign, int verticalAlign, float fontSize, _xxxx__xxx_x__xx_x__xx_._x__x___xx_x_xx___xxxxxx color, double? maxWidth = default, bool shrinkToFit = false, bool addEllipsis = true, float rotation = 0f, object tag = null)
        {
            _xxxx__xxx_x__xx_x__xx_.__x_xx_xx_x_x__xx_xxx__ result = new global::WelreLio.__x__x_xx____x______x_x_.___x_xx__x______x__x____._xxxx__xxx_x__xx_x__xx_.__x_xx_xx_x_x__xx_xxx__();
            // A zero or negative width returns at once with only the flag set. Size, rectangle and
            // text stay at their defaults, and nothing is drawn.
            if (maxWidth.HasValue && maxWidth.Value <= 0.0)
            {
                result.___xxx_xx_____x_xxx_x = true;
                return result;
            }
            float offsetX = default(float);
            float offsetY = default(float);
            string shown = text;
            CoreFx.System.Drawing._xxx______xx__x_xxx__xx size;
            // cut is how many trailing characters the next trimming pass removes, and it starts
            // one higher when the suffix is on. Example: a 6-character text with the suffix tries
            // the first 4, 3, 2 and then 1 characters plus the suffix, and stops when cut reaches
            // 6.
            int cut = addEllipsis ? 2 : 1;
            while (true)
            {
                size = _xx_x_x__x_xx_xxxx_xx_x(shown, fontSize);
                // Ends the loop when there is no width limit, when the measured width fits, or
                // when cut has reached the text length so no further trim is allowed. A text no
                // longer than the starting cut is never trimmed.
                if (!maxWidth.HasValue || size._xx_xx_xx_xxxxxx_x__x__x <= maxWidth.Value || cut >= text.Length)
                {
                    break;
                }
                if (shrinkToFit)
                {
                    // Scales the font by (maxWidth − 0.1) / width and measures once more. Example:
                    // a 200-wide text in a 100 limit at size 12 becomes about 5.99. This path does
                    // not set the flag, and it ends the loop even if the new width still exceeds
                    // the limit.
                    float scale = (float)((maxWidth.Value - 0.1f) / (double)size._xx_xx_xx_xxxxxx_x__x__x);
                    fontSize *= scale;
                    size = _xx_____xxx__xxx___x__xx.______xxxxx__xxxxxx_xxx_.___x___xxx__xx_xxxxx__xx(shown, ___x_x_x______x__x_xx_x_, fontSize);
                    break;
                }
                // The flag records that the text was trimmed. Each pass cuts from the full text
                // rather than from the previous shown value, then passes the piece through a
                // helper in another namespace.
                result.___xxx_xx_____x_xxx_x = true;
                shown = text.Substring(0, text.Length - cut);
                shown = WelreLio.__x__x_xx_xx_xx___x__x_._x__xxxxxx__xxxxxx__x_x.____x_____xx__xx____x(shown);
                // The suffix from the XOR routine is appended on every trimmed pass, so its width
                // counts in the next measurement.
                if (addEllipsis)
                {
                    shown += _xxxxxxx__x_____xx__xxx_("⃵", "\u0083>1à²¾Û_¹\u000C");
                }
                cut++;
            }
            // After the loop the text may still be too wide, either because no trim was left or
            // because shrinking fell short. In that case the result returns with size, rectangle
            // and text unset, and nothing is drawn.
            if (maxWidth.HasValue && maxWidth.Value < size._xx_xx_xx_xxxxxx_x__x__x)
            {
                return result;
            }
            // Shifts the drawn box so that x is its left edge (-1), centre (0) or right edge (1).
            // Any other value ends in an exception. Example: a width of 40 with align 0 draws from
            // x − 20.
            switch (horizontalAlign)
            {
                case -1:
                    offsetX = 0f;
                    break;
                case 0:
                    offsetX = -size._xx_xx_xx_xxxxxx_x__x__x / 2.0f;
                    break;
                case 1:
                    offsetX = -size._xx_xx_xx_xxxxxx_x__x__x;
                    break;
                default:
                    throw new global::System.Exception(_xxxxxxx__x_____xx__xxx_("", ""));
            }
            // Applies the same scheme to the measured height. -1 leaves y as the origin, 0
            // subtracts half the height and 1 subtracts the full height; any other value ends in
            // an exception.
            switch (verticalAlign)
            {
                case -1:
                    offsetY = 0f;
                    break;
                case 0:
                    offsetY = -size._x___x_xx_x_xx____x__xx_ / 2.0f;
                    break;
                case 1:
                    offsetY = -size._x___x_xx_x_xx____x__xx_;
                    break;
                default:
                    throw new global::System.Exception(_xxxxxxx__x_____xx__xxx_("", "Ý¯ö%¢q\u008BH³þ\u001D"));
            }
            // The result is filled only on the drawing path. It holds the measured size, the box
            // at the offset position and the text actually shown, which may be trimmed.
            result._xxxxxxxx__xxxxxxx__x__x = size;
            result.__x_xxxx_xx__xxxxxxx__x = new global::CoreFx.System.Drawing._xx__xxx__xx_xx____xx((float)(x + offsetX), (float)(y + offsetY), size._xx_xx_xx_xxxxxx_x__x__x, size._x___x_xx_x_xx____x__xx_);
            result.___xxxx_x___x____xx_xxxx = shown;
            // Both branches draw at the same offset point with the shared font, the possibly
            // shrunk fontSize, the shown text and the rotation. With a tag, the chained calls also
            // pass the result's rectangle, the rotation, a default value and the tag before the
            // colour, which is given as its int value.
            if (tag != null)
            {
                _xx_____xxx__xxx___x__xx.______xxx_x_x_xxxx__x___(new global::CoreFx.System.Drawing._xxxx____x_xxx___xx_xxxx((float)(x + offsetX), (float)(y + offsetY)), ___x_x_x______x__x_xx_x_, fontSize, shown, rotation).___xxxx_xx____xx__xx_xx(result.__x_xxxx_xx__xxxxxxx__x, rotation, default(global::WelreLio.__xx____x____xxxx_____xx._x_xxx_x_____x___xx_x__))._xx__xxx____x__x__xxxx_(tag)._xxx_xxx___xx_xxx_xx__((int)color);
            }
            else
            {
                _xx_____xxx__xxx___x__xx.______xxx_x_x_xxxx__x___(new global::CoreFx.System.Drawing._xxxx____x_xxx___xx_xxxx((float)(x + offsetX), (float)(y + offsetY)), ___x_x_x______x__x_xx_x_, fontSize, shown, rotation)._xxx__xx_xxxxxxx_xxx__((int)color);
            }
            return result;
        }
        /// <summary>
        /// Holds two public static flags that both start true. Because they are static and
        /// writable, any change is seen by every reader.
        /// </summary>
        private class ___x___xxx_x_x_x__xxxx_x
        {
            public ___x___xxx_x_x_x__xxxx_x()
            {
            }
            public static bool _x__x_x_xx______x_xx__x = true;
            public static bool ______x_x__x_xxx_x_x__ = true;
        }
        /// <summary>
        /// Holds float layout constants. Several public values equal round numbers times the
        /// private factor 1.1600001, up to float rounding. Examples: 150 × 1.16 = 174.00002, 15 ×
        /// 1.16 = 17.400002 and 200 × 1.16 = 232.00002. Since these are literals, changing the
        /// factor alone does not move them; each value must be edited.
        /// </summary>
        private class ___xxxx_xxxxx__xx__xx__
        {
            public const float ___x__x_x_x__x_x__xx_x__ = 12f;
            public const float ____xx__x_xxxxx__xx___x = 0f;
            public const float _xx__x_x__x_x__xxx___xxx = 12f;
            public const float __x_xxxxxx_xxx_x_x_x___ = 4f;
            public const float ___x_xxxxxx_xx___x____xx = 15f;
            public const float _x_x_xx____x___x_x__x__x = 0f;
            public const float _xxx___xx__x_xxx_xx_x = 12f;
            public const float ___xx_x_xxxxx_xxxxx_x_x_ = 75f;
            public const float _x_x_x_xxx_x____x_xx___ = 150f;
            public const float ____x_x________x____x_xx = 12f;
            public const float __x______xxx_xx_x_xxxxx_ = 0f;
            public const float __xxxxx_x___xxx____xx_xx = 15f;
            public const float _xx_xxxx_xx_xxx_x__xx__x = 4f;
            public const float _x_xx_xx____xxx__xx__x_x = 12f;
            public const float _x_xx_xx_xx_xxx_x_x___x = 0f;
            public const float _xx_xx__xx_xxx__xxx_x_x_ = 150f;
            public const float __xx____xxxxxx_xx__xxxx_ = 75f;
            public const float ___x_x_xx_x_xx_x__x_ = 1f;
            public const float _xx_x_x_xx_xxxxx__x_xx_x = 6f;
            public const float _x__xx___xx___xxxxxxxxxx = 2f;
            public const float ___xx_xxxxx_x___x_x_x_x = 10.799999f;
            public const float _xx__x_xx_x_x_xx____xx_ = 2f;
            public const float __xxx______xx_x_x__xx_xx = 7f;
            public const float _xx___xx__x__xxxx_x_x__ = 2.5f;
            public const float _xxxxx___xx___xx__xxxxx_ = 5f;
            public const float ____x___xx______x_x__xx_ = 2.5f;
            public const float _x__xxx_xxxxxx__xx_x_x_x = 1.5f;
            public const float ____xx__xx___xxx_x_xxxx = 0.5f;
            public const float __xx____x_xx__xxxxx_x = 2f;
            public const float ___xxxx___xx_xxx___xx__ = 5f;
            public const float _x____xxx__xx_xx__x_xx_x = 5f;
            public const float ___x__xxx____xx_xx = 400f;
            public const float __x___xx__xxx__xx_xxx_ = 0.5f;
            private const float _xx___xxx__x___x___x_x = 1.1600001f;
            public const float __x___xxxxxxx_x_xx_____x = 174.00002f;
            public const float _x__x_x__xxx__x___xx____ = 348.00003f;
            public const float __xxx__x_xxxxx___xx_x_x_ = 464.00003f;
            public const float _xxxxxxx_x__xxxxx____xx = 812.00006f;
            public const float _____xx___x_xxx__ = 17.400002f;
            public const float _____x_xxx___x_____xx = 17.400002f;
            public const float _xx_xx_xxx_xxx_xxx_x_x__ = 58.000004f;
            public const float __x__xxx__xxx_____xxx_x_ = 116.00001f;
            public const float __xx_x___xx____xxxx_xxxx = 232.00002f;
            public const float ____xxxxxxxx___x_x_xx_ = 232.00002f;
            public const float __x__xx___xx_x___x_xx_x_ = 9.280001f;
            public const float _xxx_xx_xx____x_xxx_x___ = 2.3200002f;
            public const float _xxxx_xx____xxxxx_xx = 0.522f;
            public const float _xxx_x_xxxxxx_x_x____x_x = 1.3920002f;
            public const float ___xx_____xxxx_xxx = 4.6400003f;
            public const float _xx___x__x___x__xx__xxx = 5.8f;
            public const float ___xxxx_x_x_xx__x_xxx_x = 5f;
            public const float _x____xxxxxx_xx__x__xxx_ = 1f;
            public const float _x_x_xx_xxxx_x_xx____x_x = 1f;
            public const float ___xx_xxx___xx_x__x__xx_ = 1f;
            public const float __xx_x__x___xx_____x = 0.75f;
            public const float __x_x_x____xx__x___xx_ = 0.5f;
            public const float _x___x___xxx__xx_xxxxx__ = 0.25f;
            /// <summary>
            /// This static readonly field has no initializer, and the class has no static
            /// constructor to assign it, so it stays 0f.
            /// </summary>
            public static readonly float _x_x_xxx__xx_x_xx_xx__;
            public const float _x_xx_x___x_xx_xx__xxx_ = 1f;
            public const float _____x_x__x_______x_x = 2.5f;
            public const float _xxxxxx_xxxx___xxxx_____ = 0.5f;
            public const float ____x__x_xx____x_xx__x__ = 4000f;
            public const float __x_x__x_xxxxx_xxx_x = 50f;
        }
        /// <summary>
        /// Holds a single readonly flag set to true, so it cannot change after type initialisation.
        /// </summary>
        private class __xxxx___xxx_xxx_x_x_x_
        {
            public __xxxx___xxx_xxx_x_x_x_()
            {
            }
            public static readonly bool _xxxxxxxx___x_xxxxx_x_x_ = true;
        }
        /// <summary>
        /// Holds a table of shared colour fields plus a method that inverts them in place. The
        /// fields are public, static and writable, so an inversion is visible to every reader.
        /// </summary>
        private class ___xxx_x_xx___xxx__x_x__
        {
            /// <summary>
            /// Replaces 23 of the 25 colour fields with their inverted versions; the fields
            /// initialised to (128, 0, 0) and (207, 70, 71) are left as they are. Because 255 −
            /// (255 − c) = c, calling the method twice restores the original colours.
            /// </summary>
            public static void _x_x__xx____xxx______xxx()
            {
                __xx_x__x__x_xx__xxx___x = _x____x_x___x_xx_x__x_(__xx_x__x__x_xx__xxx___x);
                _xxxxxxx__x_x_xxxx_xx_xx = _x____x_x___x_xx_x__x_(_xxxxxxx__x_x_xxxx_xx_xx);
                ___xxxxx___xx__xx_x_xx = _x____x_x___x_xx_x__x_(___xxxxx___xx__xx_x_xx);
                _x_x_x____xxx_____x = _x____x_x___x_xx_x__x_(_x_x_x____xxx_____x);
                __xx_xx_xxxxxx_x__x_x_x_ = _x____x_x___x_xx_x__x_(__xx_xx_xxxxxx_x__x_x_x_);
                _xxx__xxx__xx_xx__x___x_ = _x____x_x___x_xx_x__x_(_xxx__xxx__xx_xx__x___x_);
                _x__xxxxxxxxxxx__xxx_x__ = _x____x_x___x_xx_x__x_(_x__xxxxxxxxxxx__xxx_x__);
                _xxxxxx_xxx__xxxx_xxxx = _x____x_x___x_xx_x__x_(_xxxxxx_xxx__xxxx_xxxx);
                ___x_xx__xx_x__x_x_x_x__ = _x____x_x___x_xx_x__x_(___x_xx__xx_x__x_x_x_x__);
                _xxx_____x_x_xx_x____xx_ = _x____x_x___x_xx_x__x_(_xxx_____x_x_xx_x____xx_);
                _xxxx___xxxxxx_xx___x_xx = _x____x_x___x_xx_x__x_(_xxxx___xxxxxx_xx___x_xx);
                _______x__x___x_xxxx___ = _x____x_x___x_xx_x__x_(_______x__x___x_xxxx___);
                __x__xxx__x__x_xx___x_x = _x____x_x___x_xx_x__x_(__x__xxx__x__x_xx___x_x);
                ___xx_x___xxx__x__xx = _x____x_x___x_xx_x__x_(___xx_x___xxx__x__xx);
                _xxx__xxx_x_____xxx_xxx_ = _x____x_x___x_xx_x__x_(_xxx__xxx_x_____xxx_xxx_);
                _x_x__x_xxx_____xxxx_xxx = _x____x_x___x_xx_x__x_(_x_x__x_xxx_____xxxx_xxx);
                _x__x_xxx_____xx_x______ = _x____x_x___x_xx_x__x_(_x__x_xxx_____xx_x______);
                _xx_xx__x__xx__x_xxx___ = _x____x_x___x_xx_x__x_(_xx_xx__x__xx__x_xxx___);
                _xx_x_x_xxxx_x__xx_x___x = _x____x_x___x_xx_x__x_(_xx_x_x_xxxx_x__xx_x___x);
                _x_____x_xxxxx__x_xx_x__ = _x____x_x___x_xx_x__x_(_x_____x_xxxxx__x_xx_x__);
                ___xxx_xx_xxx__xx_xxxx = _x____x_x___x_xx_x__x_(___xxx_xx_xxx__xx_xxxx);
                _x___x_x_x_x_xx____xx_x_ = _x____x_x___x_xx_x__x_(_x___x_x_x_x_xx____xx_x_);
                _xxxxx_x____xxxx_xx_xx__ = _x____x_x___x_xx_x__x_(_xxxxx_x____xxxx_xx_xx__);
            }
            /// <summary>
            /// Inverts red, green and blue as 255 − c. The source's _x______x_____x_x_xxx, cast to
            /// int, is passed unchanged as the first argument of the four-argument factory.
            /// Example: (235, 235, 235) becomes (20, 20, 20).
            /// </summary>
            private static WelreLio.__xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_ _x____x_x___x_xx_x__x_(WelreLio.__xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_ source)
            {
                int red = 255 - source.___xxx__xx_xx___x___xxx;
                int green = 255 - source.___xx_xx_______x_____xxx;
                int blue = 255 - source._xxxxx_x_x_x_____x_x___;
                return WelreLio.__xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_.__xxx___xxxx_xxxxxx_xxx((int)source._x______x_____x_x_xxx, red, green, blue);
            }
            public ___xxx_x_xx___xxx__x_x__()
            {
            }
            /// <summary>
            /// Static field initialisers run in textual order, so later fields can read earlier
            /// ones.
            /// </summary>
            public static WelreLio.__xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_ __xx_x__x__x_xx__xxx___x = WelreLio.__xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_.__xxx___xxxx_xxxxxx_xxx(235, 235, 235);
            public static WelreLio.__xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_ _xxxxxxx__x_x_xxxx_xx_xx = WelreLio.__xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_.__xxx___xxxx_xxxxxx_xxx(192, 192, 192);
            public static WelreLio.__xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_ ___xxxxx___xx__xx_x_xx = WelreLio.__xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_.__xx_xx___x_xx______x_x_;
            public static WelreLio.__xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_ _x_x_x____xxx_____x = WelreLio.__xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_.__xx_xx___x_xx______x_x_;
            public static WelreLio.__xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_ _xxx__x_x___xxx_x_______ = WelreLio.__xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_.__xxx___xxxx_xxxxxx_xxx(128, 0, 0);
            public static WelreLio.__xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_ __xx_xx_xxxxxx_x__x_x_x_ = WelreLio.__xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_._xxxx__xxx_xx__xx_x_xx_;
            public static WelreLio.__xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_ _xxx__xxx__xx_xx__x___x_ = WelreLio.__xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_.__xxx___xxxx_xxxxxx_xxx(64, 64, 64);
            public static WelreLio.__xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_ _x__xxxxxxxxxxx__xxx_x__ = WelreLio.__xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_.__xxx___xxxx_xxxxxx_xxx(64, 64, 64);
            public static WelreLio.__xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_ _xxxxxx_xxx__xxxx_xxxx = WelreLio.__xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_.__xxx___xxxx_xxxxxx_xxx(128, 128, 128);
            public static WelreLio.__xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_ ___x_xx__xx_x__x_x_x_x__ = WelreLio.__xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_.__xx_xx___x_xx______x_x_;
            public static WelreLio.__xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_ _xxx_____x_x_xx_x____xx_ = WelreLio.__xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_.__xx_xx___x_xx______x_x_;
            public static WelreLio.__xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_ _xxxx___xxxxxx_xx___x_xx = WelreLio.__xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_.__xxx___xxxx_xxxxxx_xxx(255, 200, 200);
            public static WelreLio.__xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_ ___xxxxx__x_x_xxxxxx_xxx = WelreLio.__xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_.__xxx___xxxx_xxxxxx_xxx(207, 70, 71);
            public static WelreLio.__xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_ _______x__x___x_xxxx___ = WelreLio.__xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_.__xxx___xxxx_xxxxxx_xxx(214, 214, 214);
            public static WelreLio.__xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_ __x__xxx__x__x_xx___x_x = WelreLio.__xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_.__xxx___xxxx_xxxxxx_xxx(128, 128, 128);
            public static WelreLio.__xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_ ___xx_x___xxx__x__xx = WelreLio.__xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_.__xxx___xxxx_xxxxxx_xxx(117, 117, 117);
            public static WelreLio.__xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_ _xxx__xxx_x_____xxx_xxx_ = WelreLio.__xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_.__xxx___xxxx_xxxxxx_xxx(40, 40, 40);
            public static WelreLio.__xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_ _x_x__x_xxx_____xxxx_xxx = WelreLio.__xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_.__xxx___xxxx_xxxxxx_xxx(255, 255, 255);
            public static WelreLio.__xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_ _x__x_xxx_____xx_x______ = WelreLio.__xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_.__xxx___xxxx_xxxxxx_xxx(235, 235, 235);
            public static WelreLio.__xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_ _xx_xx__x__xx__x_xxx___ = WelreLio.__xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_.__xxx___xxxx_xxxxxx_xxx(0, 0, 0);
            public static WelreLio.__xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_ _xx_x_x_xxxx_x__xx_x___x = WelreLio.__xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_.__xxx___xxxx_xxxxxx_xxx(255, 0, 0, 0);
            public static WelreLio.__xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_ _x_____x_xxxxx__x_xx_x__ = WelreLio.__xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_.__xxx___xxxx_xxxxxx_xxx(128, 0, 0, 0);
            public static WelreLio.__xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_ ___xxx_xx_xxx__xx_xxxx = WelreLio.__xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_.__xxx___xxxx_xxxxxx_xxx(0, 0, 128);
            public static WelreLio.__xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_ _x___x_x_x_x_xx____xx_x_ = WelreLio.__xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_.__xxx___xxxx_xxxxxx_xxx(0, 0, 90);
            /// <summary>
            /// Built from 176 and an earlier field, which is already set by the time this
            /// initialiser runs. The inverting method inverts this field directly; it does not
            /// rebuild it from the inverted source.
            /// </summary>
            public static WelreLio.__xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_ _xxxxx_x____xxxx_xx_xx__ = WelreLio.__xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_.__xxx___xxxx_xxxxxx_xxx(176, _______x__x___x_xxxx___);
        }
        /// <summary>
        /// These settings are static readonly rather than const, so code reads their values at run
        /// time instead of copying them at compile time.
        /// </summary>
        private class ___xxx_x______x__x____
        {
            public ___xxx_x______x__x____()
            {
            }
            public static readonly float __xx_xx_x_x_xx___xxxxx__ = 0.35f;
            public static readonly float _x_x_xx_x_xxxxx__xxx_x = 7f;
            public static readonly float ________x____x__xx__xx_ = 5f;
            public static readonly float _x_xx_x__x_xx_x__xxx_xxx = 1f;
            public static readonly float _x___x_x_xx___xx__x__xx = 0f;
            public static readonly float ____xx_x______x_x_x____x = 0.3f;
            public static readonly double _x___x_x_xx__x_xxx_x_x_ = 0.9;
            public static readonly double __x______x__x_xxx___xx = 0.05;
            public static readonly double _x___xx__xx_xxx__xx_x_xx = 50.0;
            public static readonly double _x__x_x____x__x___x___x_ = 20.0;
            public static readonly int _x____xxx_x____x__ = 250;
            public static readonly int _____xxx_xx_x_xxx__x_xx_ = 500;
            public static readonly double ______xxx___x_x__xx_xx_ = 5.0;
            public static readonly double _xx___x_xx_x___x_x_xx_x = 4.0;
            public static readonly double __x____x___x____x_xx_xxx = 1000.0;
        }
        /// <summary>
        /// Returned by the drawing method. Every field except the flag is filled only when text is
        /// actually drawn.
        /// </summary>
        private class __x_xx_xx_x_x__xx_xxx__
        {
            /// <summary>
            /// Measured size of the shown text at the final font size.
            /// </summary>
            public CoreFx.System.Drawing._xxx______xx__x_xxx__xx _xxxxxxxx__xxxxxxx__x__x;
            /// <summary>
            /// Drawn box, made of the offset origin plus the measured width and height.
            /// </summary>
            public CoreFx.System.Drawing._xx__xxx__xx_xx____xx __x_xxxx_xx__xxxxxxx__x;
            /// <summary>
            /// Text as drawn, possibly trimmed and with the suffix added.
            /// </summary>
            public string ___xxxx_x___x____xx_xxxx;
            /// <summary>
            /// Set when the text was trimmed or the given width was zero or negative. It stays
            /// false when shrinking alone made the text fit.
            /// </summary>
            public bool ___xxx_xx_____x_xxx_x;
        }
        private partial class __xxx_x__x_xx___x___xx_x
        {
            public System.Guid _xx_x___xxx__x__xxxxx__x;
            public string _xxxxx____________x_x;
            public string __x_xxx_xx_x_x___x__xx;
            public System.DateTime _x_x__xxxx_xx_x____xx_x;
            public System.DateTime _x_xx_xx__x__x_xx__x_xxx;
            public WelreLio.__x__x_xx____x______x_x_.__xxx_x_xx_x_x_x___x._xxx_xx_x_x_xxxxxxx___ ___x_x_xx___xxx_xxx_xxx_;
            public System.Nullable<WelreLio.__xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_> _____xxx_xxxxxx__x_xxx__;
            public bool ___xxx_x_x_xxxx_x____x_x;
            /// <summary>
            /// This field is readonly with no initializer, so it is false unless a constructor of
            /// this partial class sets it.
            /// </summary>
            public readonly bool ___x_xx_____xx__x_xxxx_;
        }
    }
}
