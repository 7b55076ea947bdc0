/*
 * Uses SkiaSharp to do three jobs for the sheet: it rebuilds a horizontal gradient shader that
 * ends at a given x, counts how many characters of a text run fit in a width, and turns text
 * positions into rectangles that it hands to one shared method. Before measuring, the character
 * count sets the shared paint's typeface, fake bold, skew and size from the run. The paint is left
 * in the state of the last run measured. The rectangle method converts each position through a
 * single helper and passes each rectangle on, sometimes first joining two of them into a band.
 */
using SkiaSharp;
using System;
using System.Diagnostics;
using System.Linq;
using WelreLio._x__xx________x_xx_xxxxx;
using WelreLio._x__xx_________xxx___x_._x_x_____xxxxx_x__xx_x_x;
using Ixlerio._x_xxx_xxx_xxx_xx_xx_x;
using Ixlerio.__xxxxxx_x_xx_x___x_xxx;
using Ixlerio._xxx__x_x__x_xxxx_xxxx;
using Ixlerio._x_x__xx_xx_xxxx__x;
using SkiaSharp.Extended.Svg;
using CSharpMath.SkiaSharp;
using CSharpMath.Rendering.BackEnd;
using HtmlAgilityPack;

namespace Ixlerio.__xxxxxx_x_xx_x___x_xxx
{
    public partial class _xxxx___x_xx_x__x_xxx_ : IIxlerioSheet, IDisposable
    {
        /// <summary>
        /// Stores the x position, then replaces the paint's shader with a gradient that ends at
        /// that x and starts a fixed offset to its left. With an offset of 40, x 300 gives a ramp
        /// from 260 to 300. Clamp mode holds the end colors beyond the ramp.
        /// </summary>
        public void _xxx_____xxxxx_xxxx__(int __x__x___x____x_xx_x_x_)
        {
            this.__x_xx_x_x__x__x_x___x_x = __x__x___x____x_xx_x_x_;
            // The old shader is disposed before the new one is assigned. The null-conditional
            // covers the case where no shader has been set yet.
            __xxx__x__xx___x__xxx_x.Shader?.Dispose();
            __xxx__x__xx___x__xxx_x.Shader = SKShader.CreateLinearGradient(new SKPoint(__x_xx_x_x__x__x_x___x_x - _xx_x__x___x_xx_xx_xx._xx____xx_xxx_xx__, 0),
                                                                            new SKPoint(__x_xx_x_x__x__x_x___x_x, 0),
                                                                            __x_x__x__xxx_xxxxx___x_,
                                                                            null,
                                                                            SKShaderTileMode.Clamp);
        }
        public bool __xxx__xxx___xxx_xx { get; set; }
        public bool _xx_xxx_x_x_______x___ { get; set; }

        /// <summary>
        /// Get how many characters hit the maximum number
        /// </summary>
        internal int _xx__xxxx_xx__x_x_x_x_x(__xx_xxxxxx__x_________x ____x_x__x_x__x_xxxxx__, float __xx__x___xxx__xx_x__x_)
        {
            // Empty text, or a width of one or less, returns zero before the paint is touched.
            if (____x_x__x_x__x_xxxxx__._______x____x__xx_x__x__.Length == 0 || __xx__x___xxx__xx_x__x_ <= 1) return 0;
            // When these flags are set, the whole text counts as fitting and nothing is measured.
            if (____x_x__x_x__x_xxxxx__._x_xxx_xx_x_xxx_x___xx__ && this._xxx_xx__x_xx_x_xx_xx_)
                return ____x_x__x_x__x_xxxxx__._______x____x__xx_x__x__.Length;
            if (____x_x__x_x__x_xxxxx__.__x___x_xx__x___x__x__x_ || ____x_x__x_x__x_xxxxx__._xxx_x__xxxxx___xxxx_x__)
                return ____x_x__x_x__x_xxxxx__._______x____x__xx_x__x__.Length;
            if (____x_x__x_x__x_xxxxx__.__xxxxxx_x_____xx___xx__)
            {
                int _xx__xxx___x_xxx_xx_ = ____x_x__x_x__x_xxxxx__._______x____x__xx_x__x__.Length;
                // Fixed-size counting: the width divided by a per-character factor, capped at the
                // length. For a 10-character text, a 400 width with factor 2 gives 400 / 2 = 200,
                // capped to 10.
                return Math.Min(_xx__xxx___x_xxx_xx_, (int)(__xx__x___xxx__xx_x__x_ / this._xx_x_x__x__xx___xx__x_x));
            }
            // Sets up the paint from the run. The second out flag turns on fake bold, and the
            // third chooses between a constant skew and none.
            _x__xx___x___xx_xxx_x_x_.Typeface = _x_xxx_xxx_xxx_xx_xx_x._xx_x_xx_xx_____xxxxxx__.__x______xxx__x_x____x_._x_x____xxx__xxx__x(____x_x__x_x__x_xxxxx__,
                                                                                                                                               _xx__xx_x_xxxxxx_xxx,
                                                                                                                                               out bool _xx_x_xx_xx_____xx_x_x_x_,
                                                                                                                                               out bool _xx_x_xx_xx_____xx_x_x_x__,
                                                                                                                                               out bool _x_xxxx_x____xx_x___x_xx_);
            _x__xx___x___xx_xxx_x_x_.FakeBoldText = _xx_x_xx_xx_____xx_x_x_x__;
            _x__xx___x___xx_xxx_x_x_.TextSkewX = _x_xxxx_x____xx_x___x_xx_ ? _xx_x__x___x_xx_xx_xx.____xx_x__xxx_xxxx___x__ : 0;
            _x__xx___x___xx_xxx_x_x_.TextSize = ____x_x__x_x__x_xxxxx__.__x__xx_x_x_xx__x_xx_x__;
            // Spacing scales with text size, so spacing 0.1 at size 20 adds 2 units per character.
            if (____x_x__x_x__x_xxxxx__._______xxx_x_x_xxxxx_xx != 0)
            {
                // count the characters that fit, with the spacing between characters
                float _xxx_xx__x__x__xx_ = ____x_x__x_x__x_xxxxx__._______xxx_x_x_xxxxx_xx * ____x_x__x_x__x_xxxxx__.__x__xx_x_x_xx__x_xx_x__;
                float _xx__x___x___xx_xx = __xx__x___xxx__xx_x__x_;
                int _x__xxxx_x_xx____x___xxxx__ = 0;
                // Each segment costs half the spacing before it and half after it. For example,
                // width 100 with spacing 2 and a first segment measuring 10 leaves 99, then 89,
                // then 88 for the next segment.
                foreach (var _x__x____x_xx_x_xxxxxx__xxx in this._x_x_x___xx_xx_x_x_xx_x(____x_x__x_x__x_xxxxx__._______x____x__xx_x__x__))
                {
                    string _x__x____x_xx_x_xxxxxx = ____x_x__x_x__x_xxxxx__._______x____x__xx_x__x__.Substring(_x__x____x_xx_x_xxxxxx__xxx._xxx__xx_x_xxxxx_xx__xx, _x__x____x_xx_x_xxxxxx__xxx._x__xx___________x__x_x);
                    _xx__x___x___xx_xx -= _xxx_xx__x__x__xx_ * .5f;
                    // Stops at the first segment for which BreakText returns zero. A segment that
                    // fits only partly still adds one to the count.
                    if (_x__xx___x___xx_xxx_x_x_.BreakText(_x__x____x_xx_x_xxxxxx, _xx__x___x___xx_xx, out float _xxx___x_xx_____x_x_x_x) <= 0)
                        break;
                    ++_x__xxxx_x_xx____x___xxxx__;
                    _xx__x___x___xx_xx -= _xxx___x_xx_____x_x_x_x;
                    _xx__x___x___xx_xx -= _xxx_xx__x__x__xx_ * .5f;
                }
                return _x__xxxx_x_xx____x___xxxx__;
            }
            // With no spacing, BreakText measures the whole text at once, and its result is cast
            // to int.
            return (int)_x__xx___x___xx_xxx_x_x_.BreakText(____x_x__x_x__x_xxxxx__._______x____x__xx_x__x__, __xx__x___xxx__xx_x__x_);
        }
        public bool _x_xxxxxxx____x_x__x___x => _x_xxx_xxxxxxxx_x_xx_x._xx_xx_x_______x___xx_xx;
        /// <summary>
        /// Converts text positions to rectangles and passes each one to the same method. If the
        /// flag is set, it first sends a band that starts at x zero and reaches a stored field,
        /// spanning vertically from the top of one line to the bottom of another.
        /// </summary>
        public void _x_xxxxx__x__xx_x___x()
        {
            Stopwatch _x__ = new Stopwatch();
            _x__.Start();

            if (__xxx__xxxxxx_xx__xxxx_._______x____xx___x_xxx_)
            {
                // The start rectangle uses offset zero in the first line of the pair.
                SKRect _x____x___xx__x__xx =_x_xxxxx___xxx_x_xx__xx(new __xx_x____xxxxxx_xx___x_(__xxx__xxxxxx_xx__xxxx_._x__x__xxx_xx__x_x_____x.__xx__xxx___x__x_x_____, 0));
                // The end rectangle uses the last index of the second line, which is its length
                // minus one, so that line must not be empty.
                SKRect _x___x__x_x_____xx__ = _x_xxxxx___xxx_x_xx__xx(new __xx_x____xxxxxx_xx___x_(__xxx__xxxxxx_xx__xxxx_._x____x__x__x_x_xx_____.__xx__xxx___x__x_x_____, _xx_xx_x_x_x_xxxx_xx_x_.____x_xx_x____xxx__xxxx_(__xxx__xxxxxx_xx__xxxx_._x____x__x__x_x_xx_____.__xx__xxx___x__x_x_____).Length - 1));
                SKRect _xx_x__xxx__xx_xx_x__ = new SKRect(0, _x____x___xx__x__xx.Top, _x_x__xxxx_x__x_____x__, _x___x__x_x_____xx__.Bottom);
                _xx_xxx_x_xxx_xxxxxxxx_(_xx_x__xxx__xx_xx_x__);
            }
            // These two positions are converted and passed separately, after the band.
            var _x_x_xxx_xx = _x_xxxxx___xxx_x_xx__xx(__xxx__xxxxxx_xx__xxxx_._x___xx_x_xx_xx__x_x____);
            var _xx_x_xx_xx_ = _x_xxxxx___xxx_x_xx__xx(__xxx__xxxxxx_xx__xxxx_._xxx___xxx__x___x_x____);
            _xx_xxx_x_xxx_xxxxxxxx_(_x_x_xxx_xx);
            _xx_xxx_x_xxx_xxxxxxxx_(_xx_x_xx_xx_);
        }
    }
}
