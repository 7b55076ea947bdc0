/*
 * Builds and keeps a shared list of interactive handles for a SkiaSharp canvas, and owns the
 * paints used to draw them. Each handle holds a drawn rectangle and a hit rectangle that is often
 * larger, so small markers are easier to grab. Some methods add handles placed at a bounds edge,
 * around an item's frame, or at a point, depending on a kind value. Others remove handles by type,
 * by a rectangle or by an id, and one finds the first handle of one type that contains a point.
 * The paints start with only style, stroke width and antialiasing set, plus one fixed red; the
 * theme method fills in the rest of their colours.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SkiaSharp;
using Ixlerio._x_x_xx__x__x_xxxxx___;

namespace Ixlerio._x___x_x____x___x____x__ {
    public class __xx_x___x__xxx_xxx__x {
        /// <summary>
        /// The owner supplies a flag that blocks frame handles and a height lookup used for the
        /// bar-shaped position handles.
        /// </summary>
        readonly _xxxxxxx__xxx_x_x_xx_xx _owner;
        /// <summary>
        /// Private lock object, so only this class can lock it; most reads and writes of _handles
        /// take it.
        /// </summary>
        object _handlesLock = new object();
        /// <summary>
        /// Kept in insertion order, so the point lookup returns the earliest added handle when hit
        /// rectangles overlap.
        /// </summary>
        List<__x____xx__xxx_xx_xx___> _handles = new List<__x____xx__xxx_xx_xx___>();
        /// <summary>
        /// The paint fields are readonly, but each SKPaint is a mutable object whose Color the
        /// theme method changes in place.
        /// </summary>
        public readonly SKPaint __x_xx__xx_____xx_x__x = new SKPaint {IsAntialias = true };
        public readonly SKPaint ___x__xxxx_xx_xxx_x_x___ = new SKPaint {Style = SKPaintStyle.Stroke, StrokeWidth = _xx_____x_x__x_x_xxx___x.___x__x__xxxx___x_xxxxx_, IsAntialias = true };
        /// <summary>
        /// The theme method does not touch this paint, so its red stays fixed.
        /// </summary>
        public readonly SKPaint _______xx_x_x_xxx_xx_x = new SKPaint {Style = SKPaintStyle.Stroke, StrokeWidth = 1, Color = new SKColor(255, 0, 0), IsAntialias = true };
        public readonly SKPaint _xx___xxxx_xx___xx_ = new SKPaint {IsAntialias = true };
        public readonly SKPaint _x__xxx_xxxxx_x__xxxxx_x = new SKPaint {IsAntialias = true };
        public readonly SKPaint ___x_xxxxx___x___xxx___ = new SKPaint {IsAntialias = true };
        public readonly SKPaint __xx_x__x_xx_x__x_xx_xx = new SKPaint {IsAntialias = true };
        public readonly SKPaint __xxx_xx_x_x_x_x__x_x__x = new SKPaint {IsAntialias = true };
        public readonly SKPaint ___x____xxx_x_xxx_xxx__x = new SKPaint {Style = SKPaintStyle.Stroke, StrokeWidth = _xx_____x_x__x_x_xxx___x._____xx_x_x__xxx__xxxxx, IsAntialias = true };
        public readonly SKPaint ___xx_x_x___x____x_x____ = new SKPaint {Style = SKPaintStyle.Stroke, StrokeWidth = _xx_____x_x__x_x_xxx___x._x_x_x__x__x_xx__x_xx_x_, IsAntialias = true };
        public readonly SKPaint _x_x____xxxx__xxxxx_x__ = new SKPaint {Style = SKPaintStyle.Stroke, StrokeWidth = _xx_____x_x__x_x_xxx___x._xx_xx_x_x_____x________, IsAntialias = true };
        public readonly SKPaint ___xxx_xx_xx_x_x_x_____ = new SKPaint {IsAntialias = true };
        public readonly SKPaint _xx___xx___x_xxx_x__xx_ = new SKPaint {Style = SKPaintStyle.Stroke, StrokeWidth = _xx_____x_x__x_x_xxx___x.___x__x__xxxx___x_xxxxx_, IsAntialias = true };
        public readonly SKPaint _xxxx_x__xxxx__x_xxxxxx_ = new SKPaint {Style = SKPaintStyle.Stroke, StrokeWidth = _xx_____x_x__x_x_xxx___x._x_xx_x__x__x__x_x_____, IsAntialias = true };
        public __xx_x___x__xxx_xxx__x(_xxxxxxx__xxx_x_x_xx_xx owner) {
            _owner = owner;
        }

        /// <summary>
        /// Base size is 5, or 8 in the scaled mode. In one mode the handle sits centred on
        /// bounds.MidX; otherwise it is shifted one size left or right, depending on direction. For
        /// example, with bounds (0,0,100,20), base size, the centred mode and direction 0, x is 50
        /// and y is -5, so the drawn rect is (45,-10,55,0).
        /// </summary>
        public void __xxx__x_xx_x_x_x__x___x(SKRect bounds, _x_xxxxx_x__xx___xx_._x__________x_xx___xx_x direction, __xxxx____x_____xx_xxxx mode) {
            float size = 5;
            if (mode == __xxxx____x_____xx_xxxx.__x_x_x____xxxxx_x_x_) {
                size *= 1.6f;
            }
            // With the static flag set, the hit box grows 2.5 times, so a 5 half-size gives a 12.5
            // half-size hit square (25 wide against a drawn 10).
            float hitSize = _x_x_____xx__xx_x____x_x.__x_________x____x___x__ ? 2.5F * size : size;
            float x = mode == __xxxx____x_____xx_xxxx._x______x_xx___xx_______ ? bounds.MidX : direction == _x_xxxxx_x__xx___xx_._x__________x_xx___xx_x._x___x___x__x_x__xx__ ? bounds.MidX + size : bounds.MidX - size;
            // The handle sits above the top edge only when direction is 0 and the centred mode is
            // used; every other case puts it below the bottom edge.
            float y = (int)direction == 0 && mode == __xxxx____x_____xx_xxxx._x______x_xx___xx_______ ? bounds.Top - size : bounds.Bottom + size;
            SKRect rect = new SKRect(x - size, y - size, x + size, y + size);
            SKRect hitRect = new SKRect(x - hitSize, y - hitSize, x + hitSize, y + hitSize);
            // The handle carries no item and an empty frame, so it is tied to the bounds passed in
            // and not to an item.
            _handles.Add(new _x_xxxxx_x__xx___xx_(this, null, rect, hitRect, SKRect.Empty, direction, mode));
        }

        /// <summary>
        /// Eight handles are added only when the item passes three of its own flag checks, the
        /// owner's flag is false, and both cursor values match the item's first value and a value
        /// computed from that value and a length.
        /// </summary>
        public void ___x_x___x_____xxx__xxx(_xx_x_xx_x____xxx_xxxxxx item, SKRect frame, __xxx_xxxxx_xxxx__xx_x_ cursor) {
            if (item._x______x______xxx_x__xx && !item._xx_x__xxxxx_x_x_x____x_ &&
                !_owner._xxxxx___x_xx__x_xxx__x && !item._xx____xxx______x____x_ &&
                cursor._x_x_xx___xxx__x__xx__x == item._x___x_x_x__x_______ &&
                cursor._xx_x_x_x_xxx____xx_____ ==
                _xx___x_xx_x_x__xxxxxxx._x__xx___x__x___x(
                    item._x___x_x_x__x_______,
                    item.____xx_xxx_xx_x__x_xx_x_.Length)) {
                SKRect[] rects = new SKRect[8];
                SKRect[] hitRects = new SKRect[8];
                float size = _xx_____x_x__x_x_xxx___x.____xx_xxxx____xx__xx_x_;
                // The lambda centres a square of half-size half on each corner (0 top-left, 1
                // top-right, 2 bottom-left, 3 bottom-right) and on each side midpoint (4 left, 5
                // right, 6 top, 7 bottom). With frame (0,0,100,50) and half 4, targets[5] is
                // (96,21,104,29).
                Action<SKRect[], float> fillRects = (targets, half) => {
                    targets[0] =
                        new SKRect(frame.Left - half, frame.Top - half,
                            frame.Left + half, frame.Top + half);
                    targets[1] =
                        new SKRect(frame.Right - half, frame.Top - half,
                            frame.Right + half, frame.Top + half);
                    targets[2] =
                        new SKRect(frame.Left - half, frame.Bottom - half,
                            frame.Left + half,
                            frame.Bottom + half);
                    targets[3] =
                        new SKRect(frame.Right - half, frame.Bottom - half,
                            frame.Right + half,
                            frame.Bottom + half);
                    targets[4] =
                        new SKRect(frame.Left - half, frame.MidY - half,
                            frame.Left + half,
                            frame.MidY + half);
                    targets[5] =
                        new SKRect(frame.Right - half, frame.MidY - half,
                            frame.Right + half,
                            frame.MidY + half);
                    targets[6] =
                        new SKRect(frame.MidX - half, frame.Top - half,
                            frame.MidX + half,
                            frame.Top + half);
                    targets[7] =
                        new SKRect(frame.MidX - half, frame.Bottom - half,
                            frame.MidX + half,
                            frame.Bottom + half);
                };
                fillRects(rects, size);
                // The hit squares use the same centres, with a 2.5 times larger half-size when the
                // static flag is set.
                fillRects(hitRects, _x_x_____xx__xx_x____x_x.__x_________x____x___x__ ? 2.5f * size : size);
                // Each array index is paired with one handle-position value, so the lambda's slot
                // order and these arguments must stay in step.
                lock (_handlesLock) {
                    _handles.Add(new _x___x__x_x__xxx___x_x__(this, item, rects[0], hitRects[0], frame,
                        _x___x__x_x__xxx___x_x__.__x_xx___________xx_xx._x__x__x_____xxx__xxxxx));
                    _handles.Add(new _x___x__x_x__xxx___x_x__(this, item, rects[1], hitRects[1], frame,
                        _x___x__x_x__xxx___x_x__.__x_xx___________xx_xx._x_x_xx_x___xx__xxxxx__x));
                    _handles.Add(new _x___x__x_x__xxx___x_x__(this, item, rects[2], hitRects[2], frame,
                        _x___x__x_x__xxx___x_x__.__x_xx___________xx_xx.____xx_x__xxx__xxxx__xx_));
                    _handles.Add(new _x___x__x_x__xxx___x_x__(this, item, rects[3], hitRects[3], frame,
                        _x___x__x_x__xxx___x_x__.__x_xx___________xx_xx._x_____x_xx____x________));
                    _handles.Add(new _x___x__x_x__xxx___x_x__(this, item, rects[4], hitRects[4], frame,
                        _x___x__x_x__xxx___x_x__.__x_xx___________xx_xx.__xx_x__x_xx__x_x_x_x__));
                    _handles.Add(new _x___x__x_x__xxx___x_x__(this, item, rects[5], hitRects[5], frame,
                        _x___x__x_x__xxx___x_x__.__x_xx___________xx_xx.___xxx_x__x_xxxx__xx__x));
                    _handles.Add(new _x___x__x_x__xxx___x_x__(this, item, rects[6], hitRects[6], frame,
                        _x___x__x_x__xxx___x_x__.__x_xx___________xx_xx._____x_xx__x__x___x_xx_x));
                    _handles.Add(new _x___x__x_x__xxx___x_x__(this, item, rects[7], hitRects[7], frame,
                        _x___x__x_x__xxx___x_x__.__x_xx___________xx_xx.__x_x_xxx_xxxxxx_x_xx__));
                }
            }
        }

        /// <summary>
        /// Adds one handle of the given kind centred at (x, y), except for the bar kind, which
        /// hangs down from y. An unknown kind throws.
        /// </summary>
        internal void _x_x__x_____x__x___x____(float x, float y,
            ___xx_x___xx_______xx_x_ target, _xx___x_xx_x_x__xxxxxxx position, bool isPrimary, bool isEmphasized,
            _x___x_xxx__xxxx__x_x__ kind) {
            lock (_handlesLock) {
                if (kind == _x___x_xxx__xxxx__x_x__._x_x_xxxxxx_xxx_x_xx__xx) {
                    // Emphasis enlarges only the drawn square (7 against 5); the hit square stays
                    // 10, so even an emphasised 14-wide marker sits inside a 20-wide hit area.
                    float size = isEmphasized ? 7 : 5;
                    float hitSize = 10;
                    SKRect rect = new SKRect(x - size, y - size,
                        x + size, y + size);
                    SKRect hitRect = new SKRect(x - hitSize, y - hitSize,
                        x + hitSize, y + hitSize);
                    _handles.Add(new __x_xxx___x__xx____x_xx_(this,
                        rect, hitRect, target, position, isPrimary, isEmphasized));
                } else if (kind == _x___x_xxx__xxxx__x_x__.__x_xxx_xxx_x__xx_xx_xxx) {
                    float width = 3;
                    float hitWidth = _x_x_____xx__xx_x____x_x.__x_________x____x___x__ ? 16 : 8;
                    // The bar's height comes from the owner for one member of position, and the
                    // rect runs from y downward. For example, x=10, y=20 and height 16 give a
                    // drawn rect of (8.5,20,11.5,36) and, without the flag, a hit rect of
                    // (6,20,14,36).
                    float height = _owner._xxx___xx_xx_x_x_xxxxxxx.__x_x_x_xx_xx____xx___x(position.__x_x_xxx_x_xxxxx__x_xx);
                    SKRect rect = new SKRect(x - width / 2, y,
                        x + width / 2, y + height);
                    SKRect hitRect = new SKRect(x - hitWidth / 2, y,
                        x + hitWidth / 2, y + height);
                    _handles.Add(new __x_xxxxx___xx_xxx__(this,
                        rect, hitRect, target, position, isPrimary, isEmphasized));
                } else if (kind == _x___x_xxx__xxxx__x_x__._xx_xx__x_xxx___x_x____x) {
                    float size = isEmphasized ? 8 : 6;
                    float hitSize = _x_x_____xx__xx_x____x_x.__x_________x____x___x__ ? 16 : 10;
                    SKRect rect = new SKRect(x - size, y - size,
                        x + size, y + size);
                    SKRect hitRect = new SKRect(x - hitSize, y - hitSize,
                        x + hitSize, y + hitSize);
                    _handles.Add(new __xxx__x____xxx_x_x__xx_(this,
                        rect, hitRect, target, position, isPrimary, isEmphasized));
                } else if (kind == _x___x_xxx__xxxx__x_x__._x___xx_xxxx_xx_____xx_x) {
                    // With the static flag set, this kind adds nothing and the method returns
                    // without error.
                    if (!_x_x_____xx__xx_x____x_x.__x_________x____x___x__) {
                        float size = isEmphasized ? 12 : 10;
                        float hitSize = 10;
                        SKRect rect = new SKRect(x - size, y - size,
                            x + size, y + size);
                        SKRect hitRect = new SKRect(x - hitSize, y - hitSize,
                            x + hitSize, y + hitSize);
                        _handles.Add(new _xxx__xxxxxxx__xxxxxx_x_(this,
                            rect, hitRect, target, position, isPrimary, isEmphasized));
                    }
                } else {
                    // The message is a prefix decoded at run time followed by the kind's name.
                    throw new Exception(DecodeString("", "G¤4-\x02\x1d") + $"{kind}");
                }
            }
        }

        /// <summary>
        /// Only handles of one type are tested, and the lock is held for the whole search. The
        /// result is the first match in list order, or null when no handle of that type contains
        /// the point.
        /// </summary>
        internal __x____xx__xxx_xx_xx___ _x_x___x_x__xxxx_x__x_xx(float x, float y) {
            lock (_handlesLock) {
                return _handles.FirstOrDefault(handle => {
                    return handle is _x_xxxxx_x__xx___xx_ &&
                        ((_x_xxxxx_x__xx___xx_)handle).____xx_xxx_xxxxxx_xx_x_._x_x_x_x_x_xx_x_x__x_x__(x, y);
                });
            }
        }
        /// <summary>
        /// Several paints share one theme colour. Two take alpha variants: 192 gives about 75%
        /// opacity and 128 about 50%.
        /// </summary>
        internal void _xx__x__x__xxx______x(___x___xxx_____x__x_____ theme) {
            _xx___xx___x_xxx_x__xx_.Color = theme.__xx_x__xx_x_xx_xxxxx___;
            ___xxx_xx_xx_x_x_x_____.Color = theme._x__x_x_xx_xxx_xx__x_x;
            ___x__xxxx_xx_xxx_x_x___.Color = theme.__x__x_____xx__x_xx_x_x;
            __x_xx__xx_____xx_x__x.Color = theme.__x___x_x___x_xxxx_xxx__;
            _xxxx_x__xxxx__x_xxxxxx_.Color = theme._x_x____xxxx___x__xxx_xx;
            ___xx_x_x___x____x_x____.Color = theme.__x_xx__x_____x__xx_x__x;
            _xx___xxxx_xx___xx_.Color = theme.__x_xx__x_____x__xx_x__x;
            __xxx_xx_x_x_x_x__x_x__x.Color = theme.____x_x_xxx_xx__xx_xxx__;
            ___x____xxx_x_xxx_xxx__x.Color = theme.__x_xx__x_____x__xx_x__x;
            _x_x____xxxx__xxxxx_x__.Color = theme.____x_x_xxx_xx__xx_xxx__;
            _x__xxx_xxxxx_x__xxxxx_x.Color = theme.___x_____x_xxxx__x___xxx.WithAlpha(192);
            ___x_xxxxx___x___xxx___.Color = theme._x_x__xx__xxx__xxxxx_x_x;
            __xx_x__x_xx_x__x_xx_xx.Color = theme._x_x__xx__xxx__xxxxx_x_x.WithAlpha(128);
        }

        /// <summary>
        /// The seed is the sum of the key's first four characters. Each character is XORed with
        /// (seed + 7i) mod 255, since % binds tighter than ^. For example, with seed 300 the
        /// character at i=2 is XORed with 314 mod 255 = 59. Because XOR undoes itself, the same
        /// call with the same key reverses the result.
        /// </summary>
        static string DecodeString(string value, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Removes every handle of the type added by the bounds method. The ToList snapshot is
        /// needed because removing from _handles while enumerating the lazy Where over it would
        /// throw InvalidOperationException.
        /// </summary>
        internal void _x__xx_x_xxxxx_xx_xx() {
            lock (_handlesLock) {
                foreach (var handle in _handles.Where(h => h is _x_xxxxx_x__xx___xx_).ToList()) {
                    _handles.Remove(handle);
                }
            }
        }

        /// <summary>
        /// Removes all eight-around-frame handles, for every item at once.
        /// </summary>
        internal void _x_x____xxxxxxxx__x__x_() {
            lock (_handlesLock) {
                foreach (var handle in _handles.Where(h => h is _x___x__x_x__xxx___x_x__)
                    .ToList()) {
                    _handles.Remove(handle);
                }
            }
        }

        /// <summary>
        /// Matches on the value a method of the handle's member returns. SKRect equality compares
        /// all four floats exactly, so a rect rebuilt with any rounding difference will not match.
        /// </summary>
        internal void __x_x__xx_xxx____x_x(SKRect rect) {
            lock (_handlesLock) {
                foreach (var handle in _handles.Where(h => h is _x_xxxxx_x__xx___xx_ &&
                    ((_x_xxxxx_x__xx___xx_)h).____xx_xxx_xxxxxx_xx_x_.__x_x___x___xx___x_() == rect).ToList()) {
                    _handles.Remove(handle);
                }
            }
        }

        /// <summary>
        /// Same as the previous method, but compares against a property of the member instead of a
        /// method result.
        /// </summary>
        internal void _x__x_xxxx__x__x_xxx(SKRect rect) {
            lock (_handlesLock) {
                foreach (var handle in _handles.Where(h => h is _x_xxxxx_x__xx___xx_ &&
                    ((_x_xxxxx_x__xx___xx_)h).____xx_xxx_xxxxxx_xx_x_.___x_xxx_xx_x_x_x_ == rect).ToList()) {
                    _handles.Remove(handle);
                }
            }
        }

        /// <summary>
        /// Removes every handle of this type whose id matches, so duplicate ids are all cleared
        /// together.
        /// </summary>
        internal void _xxxxx_x__xx__x_xx__xx__(int id) {
            lock (_handlesLock) {
                foreach (var handle in _handles.Where(h => h is ___x_x___xxxx__x______xx &&
                    ((___x_x___xxxx__x______xx)h).___x_xx_xxxxx_xxx_xxx_x_ == id).ToList()) {
                    _handles.Remove(handle);
                }
            }
        }

        /// <summary>
        /// The handle is built by the type's static factory and added under the lock. The instance
        /// is returned so the caller can keep a reference to it.
        /// </summary>
        internal ___x_x___xxxx__x______xx _x__x_x_x_xx__x_x___x(int id, SKRect rect,
            bool flag) {
            ___x_x___xxxx__x______xx handle;
            lock (_handlesLock) {
                handle = ___x_x___xxxx__x______xx._x_xxxxxx_x__xx_xx_xxx_(this, id, rect,
                    flag);
                _handles.Add(handle);
            }
            return handle;
        }

        /// <summary>
        /// Static, so one logger is shared by all instances; its name is decoded through
        /// DecodeString when the class's static fields initialise.
        /// </summary>
        static readonly WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.ILogger Logger =
            WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x._xx_x_x__xxx____x_x__.GetLogger(DecodeString("", "Æ"));
    }
}
