/*
 * Holds one sheet's drawing state, which is mostly SkiaSharp paints, tracked colors, a cached
 * SKPicture, rectangles, timestamps and flags, along with the settings properties other code
 * changes. _xx_xx___xx_xx_xx___x_x_ allocates the paints and then calls _xx____x__xxxxx___xx_xxx,
 * which colors them from the theme that ____x_x___x___xx__xxxx_x reads from the organizer. If any
 * of six tracked theme colors changed, the cached picture is dropped and _x_x_x_xxxx____x_x_x____
 * is notified. Property setters return early on an unchanged value. Otherwise they recompute
 * through _xx_x_x___x______xxx_ and request a redraw through __xx_xxx__xxxx_x_xx_x_, and some keep
 * an anchor fixed across the change.
 */
using System;
using System.Text.RegularExpressions;
using Ixlerio._x__xx__xx__x_x___xx_x_x;
using SkiaSharp;

namespace Ixlerio._xx__xxxx_xxxxx_xxx_____
{
    public partial class _xxxx__x_____xxx__xxx_xx : IIxlerioSheet, IDisposable
    {
        #region Private Fields

        private readonly __xx__xx_xx__x_x_xx_xxxx _xx_____x_x______x_x_x;
        private readonly bool _x_x__xxxx__xxxxxx__x_x_;
        private bool __x_x_x__xx_______x_x_;
        private string _xxx__xxxx_xx________x__;
        private Regex __x_xxx__xxxxxxx___xx___;
        private bool _xx____xx__xxx___xxxx_xx;
        private bool _xxxxx_xx__x______xx_x_;
        /// <summary>
        /// Compile-time constant false, so any branch that tests it can never be taken.
        /// </summary>
        private const bool _xx_______x______x___ = false;
        private _x___xxxx___xxxxx_x__xxx __x_xx_xx_x____x_xx____x;
        private ___x_xxxxxxx__x____x_ ___x_xx_xxx__xx__xx__;
        private _xx__xxxxx__xxxxxx_x_ __xx__________x_x_xx_x_x;
        private ____xxx_xx__x_x__xxx____ _xxx_xxx_x_x_xxxxx__x_x_;
        private SKRect ___xx_xx_x___xx___x____;
        private bool __xx_x___xx_x__xxx_xx_x;
        private bool ___x_xx__xxx__xxxxx_x___;
        private DateTime _xxxxx_xxxx_x____xxxxx;
        private SKRect _x_x__xxxx_xxxxx_x____xx;
        private bool ____xx_xx_x_xxx_xxxx___x;
        private bool _x_x___x____xx___x__xx_;
        private DateTime __x_xxx__xx_x_x____xx;
        private DateTime _xxxx_xx_x____x_x_xx___;
        private SKImage __x_xxx_xx_xxx___x__x__x;
        private SKRect __x__xx___x__xx_xxxx__x;
        private SKRect _xx_x_x__xxxx___x;
        private SKRect ____x_xxxxx__xxxxxxxxx;
        private DateTime _x_xx___x_xx__xxx__;
        private DateTime _x__________x_x________x;
        private SKPoint __xx_xxxx______xxx__xx_;
        /// <summary>
        /// Its only use here is the strict comparison against 6 in _x__xx__x__xxxxx_x__xxxx.
        /// </summary>
        private float ______xxx__xx__xxxxxxx;
        private bool __x____xx_xx_xx___x_x__;
        private bool _xx__x__x___x_xxxx___x_x;
        private bool __x_x___x_x___xxx_xx_x__;
        private bool _x______xx___xx____xx_x;
        private _x_x_xxx_xx_____xxx_x_x_ _x__x__xx__xxxx____x_xx;
        private SelectionStateSnapshot __x_x_xxxxx___x__xx___x;
        /// <summary>
        /// Backing field for _xxxx__x_x______x_x_x_x_. Assign through the property so that the old
        /// and new lines are both redrawn.
        /// </summary>
        private ____xxx_xx__x_x__xxx____ _x_xx__xxxx___x_x__xxxx_;
        /// <summary>
        /// Backing field for __xxx_xxx_xx_xx______x_x. Assign through the property so that both
        /// ends of the old and new connections are redrawn.
        /// </summary>
        private _x_x_xxx_xx_____xxx_x_x_ _x___xx______xxx_xx_xxx_;
        private DateTime ______xxx__xxxx___xxxx_x;
        private ____xxx_xx__x_x__xxx____ _x__xxxx_xxxxxxxx_xx_xxx;
        private DateTime _xx_xx____xx_x_xx______;
        private DateTime _xx_x___x_x____xxx__xxx;
        private int _xx_x_xxxxxx______xx_xxx;
        private __xxx__xx_xxxx___xx____x _xxx__x__x_x_xx_____xxx;
        private SKRect ____xxx___x_xxx____xx__;
        private SKPaint __xxx_x___xx__x__xxx;
        private SKPaint _xx__xxxxx_xxxxxxxxx_;
        private SKPaint _xx__x_x__x___xxx____x;
        private SKPaint _xxx_____x_xx__x__xxx_x;
        private SKPaint __x__x__xx_x_xx___xx__;
        private SKPaint __x__x_xx___xxxx____;
        private SKPaint _x_xxxx_xx____xx_x_xx___;
        private SKPaint __xx___x__x___xx_x_xxxx;
        private SKPaint ____xx__x__x__x__x_xxx__;
        private SKPaint ______x_xxx_____xx_xxx__;
        private SKPaint ____xxxxx__xx___xx__x__;
        private SKPaint _x____xxx__xx__xx_x___x_;
        private SKPaint _xx_x_x___x_x_xxx_x_xx;
        private SKPaint _x_x__xx_______xx__xx_xx;
        private SKPaint ____x_x_x_x_x_xxx_xxx_x;
        private SKPaint _xxx___xx__xxxxx_xx_xxx;
        private SKPaint __x_______xxxx_xx__xxx_x;
        /// <summary>
        /// Half-alpha red stroke (alpha 128 of 255), half a unit wide.
        /// </summary>
        private SKPaint _xx_xx__xx__xxxxxx___x_x;
        /// <summary>
        /// Red fill at alpha 64, about a quarter opaque.
        /// </summary>
        private SKPaint ____x_x________x__x___x_;
        private SKPaint __x___xxx_______xx_xx__;
        private SKPaint _x__xx_xxx_x_xx___x__xx;
        private SKPaint _xx_x_xx_xxxxx_xxxxxxxxx;
        private SKPaint _xx___x____x______xx;
        private SKPaint _x_x_x_xxxxxx_xxxxxxx__;
        private SKPaint _xx_x__xx_xxx__xxxx_x;
        private SKPaint _x____x__x_x__x_x_xx__x;
        /// <summary>
        /// Two-entry color list that _xx____x__xxxxx___xx_xxx rebuilds and passes to the linear
        /// gradient shader.
        /// </summary>
        private SKColor[] __xxx___xxxx_____xxxx_x_;
        /// <summary>
        /// This field and the five below store the last-seen theme colors. _xx____xx___xx_xx______x
        /// compares against them to detect a theme change.
        /// </summary>
        private SKColor _x_x_x_x_x_xxxx_x__xx__;
        private SKColor _x__xxx_____x_x_xx_xx_x_;
        private SKColor _x_xx_x__xx__x___x__xx_x;
        private SKColor _xx___xxxx_x____x_xx_x;
        private SKColor _xxx____x_x_xxxxxx_xxxxx;
        private SKColor _x_x_xxx___xxxxx_x____x_;
        /// <summary>
        /// Backing field for ___x_x__xx_____x_x___. It is also the minuend in
        /// __x_xxxxx_____x__xx____x.
        /// </summary>
        private int ___________xx_xxxx_;
        /// <summary>
        /// Backing field for _x_x___xxx_x_xxxx_x_x___.
        /// </summary>
        private float _xxxxx___xxxx_xx__x;
        /// <summary>
        /// Backing field for _x_xxx_x_x_x__x___xxx_.
        /// </summary>
        private bool _x___x_xx___x___xx_xx_xx;
        private bool ___x_____x_xxx_xx___xxxx;
        private ______x__x_x__x_xxxx_x_x _x_x_x_xxxx____x_x_x____;
        private __xxxxx__xxx___x__xxx__ _xxx__x___xx_x_xx____xx;
        private _xxx___x__xx__x_xxxxx_x_ _x__xx___xxxxx_xx_____x_;
        /// <summary>
        /// Backing field for _x____xx_xx__xx_____xxx_. Its setter compares by reference.
        /// </summary>
        private _x_x__xx_______xx_x___x_ _xx_xx_x_x_x__x_x___x__;
        private bool __xxxxx____x_xxx____xxxx;
        private float _x__xx_xx__xxx_x_xxxx_xx;
        private float ________xx__xx_x_xx_xx_x;
        private SKPoint __x_xxxx__x_____xxxx_;
        private const int _xxxxxxx_x_x_x__xx__xxx_ = 40;
        /// <summary>
        /// Cached picture. It is disposed and set to null when the tracked theme colors change, so
        /// later drawing cannot reuse content that still has the old colors.
        /// </summary>
        private SKPicture __x___x___x___x_xx_xxxxx;
        private ____xxx_xx__x_x__xxx____ _xx_xxx_xx_xxx_xxxx__;
        private DateTime? ____xx_xx_xxx__xxxx_x_x_;
        private SKPoint _xx___x__xx______xx_x__x;
        private ____xxx_xx__x_x__xxx____ ____x_xx___xx__xxxxxxxx_;
        private _x__xx___x__x_x___xxx_xx __x__x___x__xx_xx_xxx;
        private string _xx____x_xx__x___xxx__x;
        private bool __x___xx_xx_xx_x__x__x_x;
        private float _x___x_x___x_x__xxx_x_;
        private float ___xxxx___x_x____xx_xxxx;
        private bool ___x_x_xxxxx_xxxxx__xx_;
        private int _xx_xxx_x_x_xx_____xxx_x;
        private float _x_xx___xx_xxxxxx__x_x_x;
        private SKRect _x_xx__xxxxx___x__x__;
        private SKRect _xxxx_____x_x_xx____xx_;
        private DateTime __x________x__xxx_x_xxx;
        private DateTime _x_x______x_xxx_xx___;
        private bool _____xxxx_x__x____x___;
        private bool _____xxx___xxx__xx______;
        private float __xx__x____xxxxxx___xxx_;
        private float __xxx_______x___xx_xxxx;
        #endregion


        public _x____x_x___xxx___x__xxx _____xx__x_x_xx__x__x___ {
            get;
            set;
        }

        public float __xx_x______xxxxxx_xxx_ {
            get;
            set;
        }

        public _xx_xx_x_x__x__xx_xx_xx ___x_xxx___xxx_x_x___x__ {
            get;
            private set;
        }

        /// <summary>
        /// Forwards the LineType lookup to the organizer and keeps no result here.
        /// </summary>
        public ____xx_____x___x_xx___x_ _x_______x_xxxxxxx_x__x_(LineType item) {
            return __xx_xx___xx_x__xx__x_x_.___x___x_xx_x_x_x__x___(item);
        }

        public _____xxxx_xxxxxx______xx __xx__x_xxxxx__x__xx__ {
            get;
            private set;
        }

        /// <summary>
        /// The null check comes first, so the flag on __xx__x_xxxxx__x__xx__ is read only when that
        /// object exists. Without it, the result would be false.
        /// </summary>
        private bool _xxx_____xxx_____x_xx__x {
            get {
                return __xx__x_xxxxx__x__xx__ != null && __xx__x_xxxxx__x__xx__._xx_xxxxx_x______x__xx_;
            }
        }

        public bool ___x_xx_xxx__xx_xxx__xxx {
            get;
            private set;
        }

        public bool __xx_x_xx__x_x__xxx_x_x {
            get;
            private set;
        }

        public _xxxxxx_____x_x_xx__x _x_x___x___xx__xxxxx____ {
            get;
            private set;
        }

        public event EventHandler __x__xxxxx____xxxxxx_xxx;

        /// <summary>
        /// True only when the flag field is set and the threshold property holds as well.
        /// </summary>
        public bool _xx____xx__xxxx_xxxxxx_x {
            get {
                return _x______xx___xx____xx_x && _x__xx__x__xxxxx_x__xxxx;
            }
        }

        private bool _x__xx__x__xxxxx_x__xxxx {
            get {
                // The comparison is strict, so a value of exactly 6 gives false and 6.01 gives
                // true.
                return ______xxx__xx__xxxxxxx > 6f;
            }
        }

        /// <summary>
        /// Assigning this redraws the line of the previous item and then the line of the new one,
        /// so the old highlight is cleared and the new one shown.
        /// </summary>
        private ____xxx_xx__x_x__xxx____ _xxxx__x_x______x_x_x_x_ {
            get {
                return _x_xx__xxxx___x_x__xxxx_;
            }
            set {
                // Returns early on an equal value, which avoids two redundant redraw calls.
                if (_x_xx__xxxx___x_x__xxxx_ == value) {
                    return;
                }
                if (_x_xx__xxxx___x_x__xxxx_ != null) {
                    // Redraws the old line before the field is replaced, while its Line can still
                    // be read.
                    __xx_xxx__xxxx_x_xx_x_(_x_xx__xxxx___x_x__xxxx_.Line, false, 0f);
                }
                _x_xx__xxxx___x_x__xxxx_ = value;
                if (_x_xx__xxxx___x_x__xxxx_ != null) {
                    __xx_xxx__xxxx_x_xx_x_(_x_xx__xxxx___x_x__xxxx_.Line, false, 0f);
                }
            }
        }

        /// <summary>
        /// Same swap pattern as _xxxx__x_x______x_x_x_x_, but each redraw covers the range between
        /// the two endpoint lines of the connection.
        /// </summary>
        private _x_x_xxx_xx_____xxx_x_x_ __xxx_xxx_xx_xx______x_x {
            get {
                return _x___xx______xxx_xx_xxx_;
            }
            set {
                // ReferenceEquals checks identity, so a different instance with equal contents
                // still counts as a change and triggers redraws.
                if (ReferenceEquals(_x___xx______xxx_xx_xxx_, value)) {
                    return;
                }
                if (_x___xx______xxx_xx_xxx_ != null) {
                    __xx_xxx__xxxx_x_xx_x_(_x___xx______xxx_xx_xxx_.__xxx_xx___x_xxxx_xx_xx.Line, _x___xx______xxx_xx_xxx_.__xx__xx__xx_xxx__xx_x__.Line);
                }
                _x___xx______xxx_xx_xxx_ = value;
                if (_x___xx______xxx_xx_xxx_ != null) {
                    __xx_xxx__xxxx_x_xx_x_(_x___xx______xxx_xx_xxx_.__xxx_xx___x_xxxx_xx_xx.Line, _x___xx______xxx_xx_xxx_.__xx__xx__xx_xxx__xx_x__.Line);
                }
            }
        }

        /// <summary>
        /// Sets both values through their property setters, so each one does its own old-and-new
        /// redraws, the item first and then the connection.
        /// </summary>
        public void ___x__x__xxxx__xxx_x____(____xxx_xx__x_x__xxx____ item, _x_x_xxx_xx_____xxx_x_x_ connection) {
            _xxxx__x_x______x_x_x_x_ = item;
            __xxx_xxx_xx_xx______x_x = connection;
        }

        /// <summary>
        /// Read from the organizer on every access rather than cached, so a newly assigned
        /// organizer changes the theme used at the next recolor.
        /// </summary>
        public __xx_x_x__xx_______xxx_x ____x_x___x___xx__xxxx_x {
            get {
                return __xx_xx___xx_x__xx__x_x_._x_x_xx____xx_xxx_x_xx__;
            }
        }

        public SKPaint __xxxx_xx___x_xxx__x___x {
            get {
                return __x___xxx_______xx_xx__;
            }
        }

        /// <summary>
        /// Allocates every paint. Colors are left for _xx____x__xxxxx___xx_xxx, which runs last,
        /// after all paints assigned in this method exist.
        /// </summary>
        private void _xx_xx___xx_xx_xx___x_x_() {
            __xxx_x___xx__x__xxx = new SKPaint();
            _xx__xxxxx_xxxxxxxxx_ = new SKPaint();
            _xx__x_x__x___xxx____x = new SKPaint();
            _xxx_____x_xx__x__xxx_x = new SKPaint();
            __x__x__xx_x_xx___xx__ = new SKPaint();
            __x___xxx_______xx_xx__ = new SKPaint();
            __x__x_xx___xxxx____ = new SKPaint();
            _x__xx_xxx_x_xx___x__xx = new SKPaint();
            // Dash of 5 on, 5 off, with phase 0. The interval totals 10, so the pattern starts
            // with a drawn segment.
            _xx_x_xx_xxxxx_xxxxxxxxx = new SKPaint {
                Style = SKPaintStyle.Stroke,
                PathEffect = SKPathEffect.CreateDash(new float[] { 5f, 5f }, 0f),
                StrokeWidth = MarkdownLayoutMetrics._xxxx_x___xxxx__x_x_x_x
            };
            // Same 5/5 dash but with phase 5, which is half the 10-unit interval. Its gaps line up
            // with the drawn segments of the paint above, so the two can interleave.
            _xx___x____x______xx = new SKPaint {
                Style = SKPaintStyle.Stroke,
                PathEffect = SKPathEffect.CreateDash(new float[] { 5f, 5f }, 5f),
                StrokeWidth = MarkdownLayoutMetrics._xxxx_x___xxxx__x_x_x_x
            };
            _x_xxxx_xx____xx_x_xx___ = new SKPaint();
            __xx___x__x___xx_x_xxxx = new SKPaint();
            ____xx__x__x__x__x_xxx__ = new SKPaint();
            ______x_xxx_____xx_xxx__ = new SKPaint {
                Style = SKPaintStyle.Stroke,
                StrokeWidth = MarkdownLayoutMetrics._x_____x_xxx_xx_xxxx_x__
            };
            ____xxxxx__xx___xx__x__ = new SKPaint {
                Style = SKPaintStyle.Fill
            };
            _xxx___xx__xxxxx_xx_xxx = new SKPaint();
            __x_______xxxx_xx__xxx_x = new SKPaint();
            // Subpixel text positioning plus antialiasing, set when the paint is created.
            _x____xxx__xx__xx_x___x_ = new SKPaint {
                SubpixelText = true,
                IsAntialias = true
            };
            _xx_x_x___x_x_xxx_x_xx = new SKPaint();
            _x_x__xx_______xx__xx_xx = new SKPaint();
            ____x_x_x_x_x_xxx_xxx_x = new SKPaint();
            _xx_xx__xx__xxxxxx___x_x = new SKPaint {
                Style = SKPaintStyle.Stroke,
                StrokeWidth = 0.5f,
                Color = new SKColor(255, 0, 0, 128)
            };
            ____x_x________x__x___x_ = new SKPaint {
                Color = new SKColor(255, 0, 0, 64)
            };
            _x_x_x_xxxxxx_xxxxxxx__ = new SKPaint {
                Style = SKPaintStyle.Stroke,
                PathEffect = SKPathEffect.CreateDash(new float[] { 5f, 5f }, 5f),
                StrokeWidth = MarkdownLayoutMetrics._x_____x_xxx_xx_xxxx_x__
            };
            _xx_x__xx_xxx__xxxx_x = new SKPaint {
                IsAntialias = true
            };
            _x____x__x_x__x_x_xx__x = new SKPaint {
                IsAntialias = true,
                IsStroke = true,
                StrokeWidth = 1f
            };
            // Applies theme colors now that the paints exist. Calling it earlier would set Color
            // on null fields.
            _xx____x__xxxxx___xx_xxx();
        }

        internal float _____xxx____xxxx_xx_xx(____x_x_xxx__xx_xxxx_x_ element, bool flag) {
            return __x_xx_xx_x____x_xx____x.__xx__xxxx__x_________x_(element, flag);
        }

        /// <summary>
        /// Copies theme colors onto the paints, hands the theme to two collaborators, rebuilds the
        /// gradient shader, and invalidates the cached picture when tracked colors changed. It can
        /// be called again after a theme switch.
        /// </summary>
        private void _xx____x__xxxxx___xx_xxx() {
            __xxx_x___xx__x__xxx.Color = ____x_x___x___xx__xxxx_x._x_xxxxxxxx_x___x__x_x_x;
            _xx__xxxxx_xxxxxxxxx_.Color = ____x_x___x___xx__xxxx_x.__x_xx_xx__x_xx_x___x_;
            _xx__x_x__x___xxx____x.Color = ____x_x___x___xx__xxxx_x.__x___x_xx_xxxx_x_xx__x_;
            _xxx_____x_xx__x__xxx_x.Color = ____x_x___x___xx__xxxx_x.__x___xx_xxx___xx_x__xxx;
            __x__x_xx___xxxx____.Color = ____x_x___x___xx__xxxx_x.____xxx_xx__xxx_xxx_xxx;
            __x___xxx_______xx_xx__.Color = ____x_x___x___xx__xxxx_x._____x_xxxxx_xxx_xxx__x_;
            _x__xx_xxx_x_xx___x__xx.Color = ____x_x___x___xx__xxxx_x._______xx_xxxxxxx_xx_xxx;
            _xx_x_xx_xxxxx_xxxxxxxxx.Color = ____x_x___x___xx__xxxx_x.___xxx___x_______x___xx_;
            _xx___x____x______xx.Color = ____x_x___x___xx__xxxx_x.__xx_xxx_x__xxxxx__x_x_;
            _x_xxxx_xx____xx_x_xx___.Color = ____x_x___x___xx__xxxx_x._x___x_______x_x_xxxxxxx;
            __xx___x__x___xx_x_xxxx.Color = ____x_x___x___xx__xxxx_x.___x__xx_x___x__xx_x_x__;
            ____xx__x__x__x__x_xxx__.Color = ____x_x___x___xx__xxxx_x._x_x____x___x____x_xx;
            ______x_xxx_____xx_xxx__.Color = ____x_x___x___xx__xxxx_x._x_x__xxxx_xx_x_xxx_xx_x;
            // This fill paint takes the same theme color as the stroke paint above, so outline and
            // fill match.
            ____xxxxx__xx___xx__x__.Color = ____x_x___x___xx__xxxx_x._x_x__xxxx_xx_x_xxx_xx_x;
            _xxx___xx__xxxxx_xx_xxx.Color = ____x_x___x___xx__xxxx_x.__x_xx_xx__x_xx_x___x_;
            _x_x_x_xxxxxx_xxxxxxx__.Color = ____x_x___x___xx__xxxx_x.__x___x_xx_xxxx_x_xx__x_;
            _xx_x__xx_xxx__xxxx_x.Color = ____x_x___x___xx__xxxx_x._xx_x_xxx_x_x__x___xx___;
            _x____x__x_x__x_x_xx__x.Color = ____x_x___x___xx__xxxx_x._____xx___x_xx__x_x__x__;
            // Gives the theme object itself to _x__xx___xxxxx_xx_____x_, not a copied color.
            _x__xx___xxxxx_xx_____x_.___xx_xxxxx_x__x_xxx_x_x = ____x_x___x___xx__xxxx_x;
            _xxx__x___xx_x_xx____xx.___xxxxx__x_xxxxxx_x_x_(____x_x___x___xx__xxxx_x);
            __xxx___xxxx_____xxxx_x_ = new SKColor[] { ____x_x___x___xx__xxxx_x._x_x__x_x__x_x_x_xxx_x, ____x_x___x___xx__xxxx_x.__x_xx_xx__x_xx_x___x_ };
            // Releases the previous shader before a new one is assigned. The null-conditional call
            // covers the first run, when no shader exists yet.
            _xx_x_x___x_x_xxx_x_xx.Shader?.Dispose();
            // Horizontal gradient from x = __x_x_xxx__xx____xx_xxx (first color) to x = 0 (second
            // color). Clamp keeps the end colors beyond that span.
            _xx_x_x___x_x_xxx_x_xx.Shader = SKShader.CreateLinearGradient(new SKPoint((float)MarkdownLayoutMetrics.__x_x_xxx__xx____xx_xxx, 0f), new SKPoint(0f, 0f), __xxx___xxxx_____xxxx_x_, null, SKShaderTileMode.Clamp);
            _x_xx_x_x___xx___xx__xxx(___x_x__xx_____x_x___);
            // _xx____xx___xx_xx______x also stores the current colors, so a second recolor with an
            // unchanged theme skips this block.
            if (_xx____xx___xx_xx______x()) {
                __x___x___x___x_xx_xxxxx?.Dispose();
                __x___x___x___x_xx_xxxxx = null;
                _x_x_x_xxxx____x_x_x____.__x_x_xxxx_x___xxxxxxx_();
            }
        }

        /// <summary>
        /// Finds the layer for the line of the current selection snapshot. If one is found, the
        /// target receives the organizer, a fresh selection snapshot and that layer's StartLine.
        /// </summary>
        internal void _x__x_x_x_x__xx_xxxxxx_(__x___x__xx_x__x__x__x_x target) {
            int index = ___xx_xxx_xx_x_xx_x_x__x.__xxxx_xx________x_x__x.Line;
            __xxx___xxx_xx______x layer = __xx__x_xxxxx__x__xx__.__x_xxx_x_x____xx_____x(index);
            // With no layer at that line, a message with the index appended is passed along with
            // 311, and nothing is sent to the target.
            if (layer == null) {
                __x_x______x_xx_x_xxxx__.____xxxxx___xx__xx_x__x_(WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(_________xx_x_x__x__x__x("JrsMMK\u0016I+k5<\u0014G\u001A\u0014\u001Eïï±ññÀÂ\u0094Ý\u00AD»ð»·\u008B\u0089Ó", "_\u0084bÅ") + index, Array.Empty<object>()), 311);
                return;
            }
            target._x__x_xx_xxx___xxx___x_(__xx_xx___xx_x__xx__x_x_, __x__xxx_________x__x_xx, layer.StartLine);
        }

        /// <summary>
        /// Reports whether any of six theme colors differs from the stored copy. It then stores the
        /// current values, so each change is reported only once.
        /// </summary>
        private bool _xx____xx___xx_xx______x() {
            // The comparison is finished before any field is overwritten. Reversing the order
            // would always give false.
            bool changed = _x_x_x_x_x_xxxx_x__xx__ != ____x_x___x___xx__xxxx_x._______xx_xxxxxxx_xx_xxx
                || _x__xxx_____x_x_xx_xx_x_ != ____x_x___x___xx__xxxx_x._xx__xxx__xx_xx_xx____x
                || _x_xx_x__xx__x___x__xx_x != ____x_x___x___xx__xxxx_x._x_xxxxxxxx_x___x__x_x_x
                || _xx___xxxx_x____x_xx_x != ____x_x___x___xx__xxxx_x._xxx_xx__xxx__x___x__x
                || _xxx____x_x_xxxxxx_xxxxx != ____x_x___x___xx__xxxx_x._x_xxx__xxx___x__xxxxx
                || _x_x_xxx___xxxxx_x____x_ != ____x_x___x___xx__xxxx_x.__x__x_xx__xx_xxx___;
            _x_x_x_x_x_xxxx_x__xx__ = ____x_x___x___xx__xxxx_x._______xx_xxxxxxx_xx_xxx;
            _x__xxx_____x_x_xx_xx_x_ = ____x_x___x___xx__xxxx_x._xx__xxx__xx_xx_xx____x;
            _x_xx_x__xx__x___x__xx_x = ____x_x___x___xx__xxxx_x._x_xxxxxxxx_x___x__x_x_x;
            _xx___xxxx_x____x_xx_x = ____x_x___x___xx__xxxx_x._xxx_xx__xxx__x___x__x;
            _xxx____x_x_xxxxxx_xxxxx = ____x_x___x___xx__xxxx_x._x_xxx__xxx___x__xxxxx;
            _x_x_xxx___xxxxx_x____x_ = ____x_x___x___xx__xxxx_x.__x__x_xx__xx_xxx___;
            return changed;
        }

        /// <summary>
        /// Example: with ___________xx_xxxx_ at 100, ____xx__x_____xxxxxxxxx at 10 and
        /// _x___xxxx__x__xxxx_x_xxx at 5, the result is 85. Nothing clamps it, so it goes negative
        /// when the two subtrahends are larger.
        /// </summary>
        public int __x_xxxxx_____x__xx____x => ___________xx_xxxx_ - ____xx__x_____xxxxxxxxx - _x___xxxx__x__xxxx_x_xxx;

        public int ___xxxxx_xxxx_x___x___xx => ____xx__x_____xxxxxxxxx;

        public int _xx_x___x___x_xxxx_x => _x___xxxx__x__xxxx_x_xxx;

        public int __xxxx__xxxxx_x_xxxxx_x_ => ___xx_x_____xxxx___xx;

        public int __x________xxx__x_xxx_ => _x__x_xxx____xx___x_x_x;

        /// <summary>
        /// Builds a new snapshot from the current field on every read. Callers get a value taken at
        /// that moment, not a live view.
        /// </summary>
        public SelectionStateSnapshot __x__xxx_________x__x_xx => new SelectionStateSnapshot(___xx_xxx_xx_x_xx_x_x__x);

        public float _xxxx_x_xxxx_xxx___xxx_x { get; set; }
        public float _x_x___xxx_x_xxxx_x_x___ {
            get {
                return _xxxxx___xxxx_xx__x;
            }
            set {
                if (_xxxxx___xxxx_xx__x == value) {
                    return;
                }

                _xxxxx___xxxx_xx__x = value;

                __xx_xxx__xxxx_x_xx_x_(0, true, 0f);
            }
        }

        /// <summary>
        /// Sums the three-argument overload over the element's children, passing the element as
        /// parent and -1. An element with no children yields 0.
        /// </summary>
        internal float __________x__xx_x__x_xx_(____x_x_xxx__xx_xxxx_x_ element)
        {
            var total = 0f;
            foreach (_x__x_x_____xxxx_xx_x_x_ child in element._____x_xxxxxxxx__x_xx_())
            {
                total += __________x__xx_x__x_xx_(child, element, -1);
            }

            return total;
        }

        /// <summary>
        /// The cast truncates toward zero before subtracting. With 50 and a half-size of 7, 7 * 0.5
        /// = 3.5 becomes 3, giving 47.
        /// </summary>
        public float _xx_xx_x___xxxx_xxxx_xx => __xxxx__xxxxx_x_xxxxx_x_ - (int)(_x_x_xxx__xxxx____xx__x_ * .5f);

        public IIxlerioWrapperView __x_xxx_x_x____xx___x__ { get; set; }
        public IIxlerioOrganizer __xx_xx___xx_x__xx__x_x_ { get; set; }

        public int ___x_x__xx_____x_x___ {
            get {
                return ___________xx_xxxx_;
            }
            // Only recomputes through _xx_x_x___x______xxx_. Unlike _x_xxxxx___x_x__x_xxx, it
            // issues no redraw call.
            set {
                if (___________xx_xxxx_ == value) {
                    return;
                }

                ___________xx_xxxx_ = value;

                _xx_x_x___x______xxx_();
            }
        }

        public int _x_xxxxx___x_x__x_xxx {
            get {
                return __xxx_x__x__x_xxxx_xxx;
            }
            set {
                if (__xxx_x__x__x_xxxx_xxx == value) {
                    return;
                }

                __xxx_x__x__x_xxxx_xxx = value;

                _xx_x_x___x______xxx_();
                __xx_xxx__xxxx_x_xx_x_(0, true, (float)MarkdownLayoutMetrics.______xxxx_xxx__x___xxxx);
            }
        }

        /// <summary>
        /// Forwards to the organizer and holds no state here.
        /// </summary>
        public void __xx___x___x_x_x_x_x() {
            __xx_xx___xx_x__xx__x_x_._x____x_xxx__xx__x_xx_x_();
        }

        /// <summary>
        /// Copies two fields from another sheet. The copy is plain field assignment, and nothing is
        /// recomputed or redrawn here.
        /// </summary>
        public void ____x_xx__xx_xx_xx___xx(_xxxx__x_____xxx__xxx_xx source) {
            ___xx_xxx_xx_x_xx_x_x__x = source.___xx_xxx_xx_x_xx_x_x__x;
            ___xx__x_xx_xx__x__xx__ = source.___xx__x_xx_xx__x__xx__;
        }

        public bool _x_xxx_x_x_x__x___xxx_ {
            get {
                return _x___x_xx___x___xx_xx_xx;
            }
            // The anchor is captured before the value changes and restored after recomputing.
            // Capturing it later would measure the layout for the new setting, and the restore
            // would then aim at the wrong spot.
            set {
                if (_x___x_xx___x___xx_xx_xx == value) {
                    return;
                }

                ___xxx_xxx_xxxx_x_xx____(out var anchorPoint, out var anchorItem);
                _x___x_xx___x___xx_xx_xx = value;
                _xx_x_x___x______xxx_();
                _xxxxx__xxx_xx_x_x__xxx_(anchorPoint, anchorItem);
                __xx_xxx__xxxx_x_xx_x_(0, true, (float)MarkdownLayoutMetrics.______xxxx_xxx__x___xxxx);
            }
        }

        public _x_x__xx_______xx_x___x_ _x____xx_xx__xx_____xxx_ {
            get {
                return _xx_xx_x_x_x__x_x___x__;
            }
            // Uses the same capture-anchor, assign, recompute, restore and redraw order as
            // _x_xxx_x_x_x__x___xxx_, with a reference comparison to skip identical instances.
            set {
                if (ReferenceEquals(_xx_xx_x_x_x__x_x___x__, value)) {
                    return;
                }

                ___xxx_xxx_xxxx_x_xx____(out var anchorPoint, out var anchorItem);

                _xx_xx_x_x_x__x_x___x__ = value;

                _xx_x_x___x______xxx_();

                _xxxxx__xxx_xx_x_x__xxx_(anchorPoint, anchorItem);
                __xx_xxx__xxxx_x_xx_x_(0, true, (float)MarkdownLayoutMetrics.______xxxx_xxx__x___xxxx);
            }
        }
    }
}
