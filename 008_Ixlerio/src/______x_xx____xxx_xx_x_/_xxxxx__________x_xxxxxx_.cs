/*
 * Handles pointer movement over a sheet and trims the current range of its text. The public move
 * handler stores the coordinates and converts them to a row-and-character position. It then takes
 * one of two paths, chosen by its first boolean argument. When it is true, the handler follows the
 * drag once the distance check allows, passing the point to whichever active handler or selection
 * mode applies. When it is false, it picks a constant for a collaborator based on what lies under
 * the point, reacts to row changes, and updates the highlighted row and symbol. The helpers keep
 * the previous row index or symbol so that both the old and the new one go through the same
 * routine, and the trim methods shrink a range past blanks and, optionally, separators.
 */
using System;
using System.Collections.Generic;
using SkiaSharp;
using CSharpMath;
using WelreLio;
using WelreLio._x;

namespace Ixlerio.______x_xx____xxx_xx_x_
{
    public partial class _xxxxx__________x_xxxxxx : IIxlerioSheet, IDisposable
    {
        /// <summary>
        /// Обработка движения мыши по листу. Установка и отображение координат рабочей зоны, под мышью
        /// </summary>
        public void ___x_____xxxx_xxxxxxxx_x(
            float _xxx__xxxx__x_x__xxx__xx,
            float _xx_x___xxx__x_x_xx_x_x,
            SKPoint _xxx____xxx____xxx_x_x,
            bool _xxxx_xx__x___x____x__xx,
            bool _x___xxxx_x_x__x_xx_x_xx,
            ___x__x___xxxxx__xx__xxx _x___xx___x__x__xx_x__x_,
            bool _xxx_x_xx______xxxx_x__x,
            bool __x__xxx_xx_x_x_x_xxxx_,
            bool __xx___xxxxx____xx_xx,
            bool _x_x_xx_xx___x_x__xxx__,
            bool _______x__xx_xxx_xx_x___)
        {
            // Keeps the raw coordinates in fields before any early return, so they are current
            // even when the drag branch exits at the distance check.
            ____x____xxx_xxxx_xxxx__ = _xxx__xxxx__x_x__xxx__xx;
            _____x___xx___xxxxxx_x__ = _xx_x___xxx__x_x_xx_x_x;

            // Resolves the point to a row-and-character position, using the first boolean argument
            // as the third flag. The result is later stored at the end of the method as the
            // previous position.
            ______x__xx___xxx______._xxx_________x_x____xxx_ _ADraw = ____xxxxxxxx__xx__xxxxx._x__xx___x___xxx_____(_xxx__xxxx__x_x__xxx__xx, _xx_x___xxx__x_x_xx_x_x, _xxxx_xx__x___x____x__xx);
            if (_xxxx_xx__x___x____x__xx)
            {
                // Measures how far the pointer is from a stored point; for example, a stored point
                // (10,10) and a pointer at (13,14) give a length of 5.
                SKPoint pt_dist = new SKPoint(_x__x__xxx_____x__xx__x_.X - _xxx__xxxx__x_x__xxx__xx, _x__x__xxx_____x__xx__x_.Y - _xx_x___xxx__x_x_xx_x_x);
                float dist = pt_dist.Length;

                // The flag is read before the maximum-distance update, so the check further down
                // can see it go from false to true across that update.
                bool oldMouse = ____x_xx_xxxxx___xx___x;

                // Only grows the recorded maximum, so moving back toward the start point never
                // lowers it.
                if (dist > _x_xx_x_xxx____xxxx__x__)
                {
                    _x_xx_x_xxx____xxxx__x__ = dist;
                }

                // Until the flag is true the drag is ignored, and the stored previous position at
                // the end of the method is not updated either.
                if (!____x_xx_xxxxx___xx___x)
                {
                    return;
                }

                // Runs once per drag, on the move where the flag first reads true.
                if (!oldMouse && ____x_xx_xxxxx___xx___x)
                {
                    // Passes the first and last row indices of the current range to the routine
                    // that is also given single rows and symbols elsewhere in this file.
                    _xx__x_x_x__x__xxx__xxx_(_xx_x_xxx___x__xxxx_x__x.__x_xxxxx___xx__xxx__x.__xxx_x_xxx_xxx_x_____xx, _xx_x_xxx___x__xxxx_x__x.__xxx_x_x_xx_x_x_xx_x__x.__xxx_x_xxx_xxx_x_____xx);
                    
                    // When that object exists, its values seed three fields of the range holder,
                    // and the mode flag below is set, so later moves take the branch that forwards
                    // x and y.
                    if (_x___xxx__xxx_x_x____xx_ != null)
                    {
                        _x_xxx_x_xxxxxxxx_xxxxxx();

                        ____xx_x__xxx__x_xxxx_xx._xxx__xx_x___xxx_x_x_x_ = _x___xxx__xxx_x_x____xx_._x_____x___x___x_x_x_;
                        ____xx_x__xxx__x_xxxx_xx.__xx__xx__x___xxx__x_ = _x___xxx__xxx_x_x____xx_.__xx_xxx__xxxxxx__xxx_xx;
                        ____xx_x__xxx__x_xxxx_xx.___x_____xx___x_xx___x__ = _x___xxx__xxx_x_x____xx_.__xx_xxx__xxxxxx__xxx_xx;

                        // Called with (false, false) here, while the other paths in this file pass
                        // true for the second argument.
                        _____xxx_____xx_x__xxxxx(false, false);
                        _____xx_xx_x_x_xx_x_ = true;
                    }

                    if (_____xx_xx_x_x_xx_x_)
                    {
                        // Hands the collaborator a new object built from two properties of the
                        // range holder, each time the one-time block runs while the mode flag is
                        // set.
                        __xx__xx_xxxxxx_x__xx_._xxxx_x_xx__x__xx____x(new ______x__xx___xxx______.___xxx____xx___xx_xx__(____xx_x__xxx__x_xxxx_xx.________x_xx_x____xx_x_, ____xx_x__xxx__x_xxxx_xx.___x_x__xx_xxxx___xx));
                    }
                }
                
                if (_____xx_xx_x_x_xx_x_)
                {
                    // The mode set above takes precedence over every other drag handler.
                    __x__x_xxx__x_xx_x_xxxxx(_xxx__xxxx__x_x__xxx__xx, _xx_x___xxx__x_x_xx_x_x);
                }
                else if (_xx__xxxxx_xxxxxx_xx__x == null)
                {
                    // The rest of the chain runs only when the field tested just above is null.
                    // The first active handler wins, and each one sends its value to the same
                    // routine before and after it is moved to the new point.
                    if (____x_xxxx__x____xxx_x_.___xx__x__x_x__x_x_x__x)
                    {
                        _xx__x_x_x__x__xxx__xxx_(____x_xxxx__x____xxx_x_._xxx_x_xx_xxx_____x___x);
                        ____x_xxxx__x____xxx_x_._x__xxx_xxxx_x__xx_xx__x(_xxx__xxxx__x_x__xxx__xx, _xx_x___xxx__x_x_xx_x_x);
                        _xx__x_x_x__x__xxx__xxx_(____x_xxxx__x____xxx_x_._xxx_x_xx_xxx_____x___x);
                    }
                    else if (_x__x_xx__xx_xx__x_x__xx._x____xxx_____xx_xx_xx_x)
                    {
                        _xx__x_x_x__x__xxx__xxx_(_x__x_xx__xx_xx__x_x__xx._____x_xxx__xx_x_xx____());
                        _x__x_xx__xx_xx__x_x__xx._xxx__xx_____xxx_xxx___(_xxx__xxxx__x_x__xxx__xx, _xx_x___xxx__x_x_xx_x_x);
                        _xx__x_x_x__x__xxx__xxx_(_x__x_xx__xx_xx__x_x__xx._____x_xxx__xx_x_xx____());
                    }
                    else if (_xxxx_xxx___x__x_xx___xx != null)
                    {
                        _x_xxx_x_xxxxxxxx_xxxxxx();

                        // The row-extend mode offsets the probe point vertically. dlt2 is half the
                        // row height and dlt scales the height by the factor minus 0.9. For
                        // example, a height of 20 and a factor of 1.2 give dlt2 = 10 and dlt = 6,
                        // so the probe lands 16 units away.
                        SKRect _rc = ____xxxxxxxx__xx__xxxxx.__x_xx_x_x________x(_ADraw);
                        float dlt = (__xx__xx_xxxxxx_x__xx_._x_x__x_x_x_xx_xxxxxx___ - 0.9f) * _rc.Height, 
                              dlt2 = _rc.Height / 2;

                        if (_xxxx_xxx___x__x_xx___xx._x__x_x_xx_xx__xx_x_x__x == __________xx__x___x_._x___x___x_xxxx_x__x__x)
                        {
                            // Extends backward from the range's last position. The end is clamped
                            // so it never passes the position one step before that start.
                            ______x__xx___xxx______._xxx_________x_x____xxx_ _start = __xx__xx_xxxxxx_x__xx_.__xxx___x___xx_x___xxx_.__xxx_x_x_xx_x_x_xx_x__x;
                            ______x__xx___xxx______._xxx_________x_x____xxx_ start_CR_Pos = _xxx___xxxxxxx_____xx_.___xxxx_xxx___xx_____xxx(_start, -1, true);

                            float ypos;

                            // The setting compared here decides whether the probe goes up (minus)
                            // or down (plus) from the pointer.
                            if (__xxx_xx_x_xxx_x_x_x_xx.____xxxxx_x____xxxxx_x == __xx__xx____x__xxxxx_x__._x___x___x_xxxx_x__x__x)
                            {
                                ypos = _xx_x___xxx__x_x_xx_x_x - dlt2 - dlt;
                            }
                            else
                            {
                                ypos = _xx_x___xxx__x_x_xx_x_x + dlt2 + dlt;
                            }

                            // The probed position also replaces _ADraw, so the stored previous
                            // position reflects the probe, not the pointer.
                            ______x__xx___xxx______._xxx_________x_x____xxx_ _end = _ADraw = ____xxxxxxxx__xx__xxxxx._x__xx___x___xxx_____(_xxx__xxxx__x_x__xxx__xx, ypos, true);
                            if (_end > start_CR_Pos) _end = start_CR_Pos;

                            __xx__xx_xxxxxx_x__xx_._x__xx_x_xx__x_xxx_x_xxx(_end, _start, false);
                        }
                        else
                        {
                            // Extends forward from the range's first position, always probing
                            // upward. The end is kept at or after the position one step beyond the
                            // start.
                            ______x__xx___xxx______._xxx_________x_x____xxx_ _start = __xx__xx_xxxxxx_x__xx_.__xxx___x___xx_x___xxx_.__x_xxxxx___xx__xxx__x;
                            ______x__xx___xxx______._xxx_________x_x____xxx_ start_CR_Pos = _xxx___xxxxxxx_____xx_.___xxxx_xxx___xx_____xxx(_start, 1, true);
                            float ypos = _xx_x___xxx__x_x_xx_x_x - dlt2 - dlt;

                            ______x__xx___xxx______._xxx_________x_x____xxx_ _end = _ADraw = ____xxxxxxxx__xx__xxxxx._x__xx___x___xxx_____(_xxx__xxxx__x_x__xxx__xx, ypos, true);
                            if (_end < start_CR_Pos) _end = start_CR_Pos;

                            __xx__xx_xxxxxx_x__xx_._x__xx_x_xx__x_xxx_x_xxx(_start, _end, false);
                        }

                        _____xxx_____xx_x__xxxxx(true, true);
                    }
                    else
                    {
                        string ch_cm;
                        // Plain selection runs only when the check with the out string returns
                        // false; otherwise nothing in this branch changes.
                        if (!_xxx___xxxxxxx_____xx_._____x_x_x__xxxxxx_x__x_(_xx_x_xxx___x__xxxx_x__x, out ch_cm))
                        {
                            _x_xxx_x_xxxxxxxx_xxxxxx();

                            if (!_x___xxxx_x_x__x_xx_x_xx)
                            {
                                // Without the second boolean argument the selection follows the
                                // point through the helper that takes x, y and the enum argument.
                                _xx_xxx__xx___xx__xxxx_(_xxx__xxxx__x_x__xxx__xx, _xx_x___xxx__x_x_xx_x_x, _x___xx___x__x__xx_x__x_);
                            }
                            else
                            {
                                // With it, both ends of the range collapse onto the pointer
                                // position.
                                ____xx_x__xxx__x_xxxx_xx._xxx__xx_x___xxx_x_x_x_ = ____xx_x__xxx__x_xxxx_xx.__xx__xx__x___xxx__x_ = _ADraw;
                            }

                            // The OR keeps a true result from earlier calls; this line never sets
                            // the field back to false.
                            __x__x_x_x__x___xx_xxx__ |= _____xxx_____xx_x__xxxxx(false, true);
                        }
                    }
                }
            }
            else
            {
                // The symbol under the point is looked up before the branches because it is used
                // both for the constant choice and for symbol highlighting at the end.
                _xxx___x_xxx_x__x_xx_xxx _ASymbol = _xxxx_xx_xxxxx_xx___xx__.__xx_xx__xx_x_xxx__xxx(_xxx__xxxx__x_x__xxx__xx, _xx_x___xxx__x_x_xx_x_x);
                // This test uses the separate SKPoint argument, not the float coordinates, against
                // the collaborator's rectangle.
                if (_xx___x_x_x__xxx_x___xxx._xx_xxx____xxx_____().Contains(_xxx____xxx____xxx_x_x.X, 
                                                                            _xxx____xxx____xxx_x_x.Y))
                {
                    if (!__xx__xx_xxxxxx_x__xx_._x_x__x___x_x_x_xxxx__xx)
                    {
                        // Two fixed regions are checked first. A hit in either one skips the hit
                        // test entirely.
                        if (__x_____xx_______xx_x_x_.Contains(_xxx__xxxx__x_x__xxx__xx, _xx_x___xxx__x_x_xx_x_x))
                        {
                            _xx___x_x_x__xxx_x___xxx.__x_x_x_____x_xx_xxx__x(_x_____xxx____x___xxx__._xx_x__x_xx_xxxxxxxx_);
                        }
                        else if (__xx___xxxx__x_xx__x___x.Contains(_xxx__xxxx__x_x__xxx__xx, _xx_x___xxx__x_x_xx_x_x))
                        {
                            _xx___x_x_x__xxx_x___xxx.__x_x_x_____x_xx_xxx__x(_x_____xxx____x___xxx__._x____xx_x_x_x__xx_x_xxx);
                        }
                        else
                        {
                            _xxx__xxx_xx__xxx__x_xx hitElement;
                            bool hitFlag, hitInside;

                            // Hit test without the drag flag. Only an element that is found and
                            // reports the point inside it affects the choice below.
                            ____xxxxxxxx__xx__xxxxx._x__xx___x___xxx_____(
                                _xxx__xxxx__x_x__xxx__xx,
                                _xx_x___xxx__x_x_xx_x_x,
                                false,
                                out hitElement,
                                out hitFlag,
                                out hitInside);

                            if (hitElement != null & hitInside)
                            {
                                // Combines two boolean arguments. In the test below, alt inverts
                                // which value of the setting selects the second constant.
                                bool alt = ___xxxx____xxxx_x___x_x(__x__xxx_xx_x_x_x_xxxx_, _x_x_xx_xx___x_x__xxx__);

                                if (hitElement._xx_x__x_x____x___x_xx_x || hitElement._x__x___x___x___x_xx_xx_)
                                {
                                    _xx___x_x_x__xxx_x___xxx.__x_x_x_____x_xx_xxx__x(_x_____xxx____x___xxx__._x____xx_x_x_x__xx_x_xxx);
                                }
                                else if ((hitElement.__xxx__xx_xx_x_x_xx_x_xx || hitElement.__xx__xxx_xx_x_xxx___xx_) &&
                                    ((!alt && __xxx_xx_x_xxx_x_x_x_xx.__x_x__xx____xx___xx_xx == _________xxx__x__xx_x_.___x__x___x_xxxx__) ||
                                    (alt && __xxx_xx_x_xxx_x_x_x_xx.__x_x__xx____xx___xx_xx != _________xxx__x__xx_x_.___x__x___x_xxxx__) ||
                                    hitElement.__x_x__x__xxx_xx_x ||
                                    (hitElement._xxx_xx_x_x__x____xx__xx && __xxx_xx_x_xxx_x_x_x_xx.__xxxx__xx____xx___x_x_))
                                    )
                                {
                                    _xx___x_x_x__xxx_x___xxx.__x_x_x_____x_xx_xxx__x(_x_____xxx____x___xxx__._x____xx_x_x_x__xx_x_xxx);
                                }
                                else if (hitElement.__xxxx_x_x_xx____xx_xx_x &&
                                    (hitElement.__x_xx_x__x_xx_xx_x_xxx == _x_x_xx__x_x___xx__x_xx_("\u001D", "\u0011j\u008F%÷Õ9") || 
                                    hitElement.__x_xx_x__x_xx_xx_x_xxx == _x_x_xx__x_x___xx__x_xx_("Û", "0Ñ¬B»!â")))
                                {
                                    _xx___x_x_x__xxx_x___xxx.__x_x_x_____x_xx_xxx__x(_x_____xxx____x___xxx__._xx_x__x_xx_xxxxxxxx_);
                                }
                                else
                                {
                                    _xx___x_x_x__xxx_x___xxx.__x_x_x_____x_xx_xxx__x(_x_____xxx____x___xxx__._xxx__xx___xxx_x_xxx_x_x);
                                }
                            }
                            else
                            {
                                _xx___x_x_x__xxx_x___xxx.__x_x_x_____x_xx_xxx__x(_x_____xxx____x___xxx__._xxx__xx___xxx_x_xxx_x_x);
                            }

                            // A symbol under the point overrides whatever constant the hit test
                            // chose.
                            if (_ASymbol != null)
                            {
                                _xx___x_x_x__xxx_x___xxx.__x_x_x_____x_xx_xxx__x(_x_____xxx____x___xxx__._xx_x__x_xx_xxxxxxxx_);
                            }
                        }
                    }

                    // Row-change handling is skipped when the collaborator's flag or the last
                    // argument is set.
                    if (!_xxx___xxxxxxx_____xx_._x_xxxx_xxx_xxxx_x_x_x_ && !_______x__xx_xxx_xx_x___)
                    {
                        // The stored previous position (assigned at the end of this method) is
                        // compared by row, so this runs once per row entered. The first call, when
                        // nothing is stored, also counts as a change.
                        if (__x__xx_x__xx__xx_x_x__x == null ||
                            __x__xx_x__xx__xx_x_x__x.__xxx_x_xxx_xxx_x_____xx != _ADraw.__xxx_x_xxx_xxx_x_____xx)
                        {
                            _x_xx________xxxxx___xxx = _ADraw.__xxx_x_xxx_xxx_x_____xx;

                            if (!__xx__xx_xxxxxx_x__xx_.__x_x_____x_xxxxx_x_x_ &&
                                __xxx_xx_x_xxx_x_x_x_xx.__x_x___xxxx_______xxxx_)
                            {
                                // The method is called with the row only when the setting is on,
                                // the other flag is off, and the check on that row returns false.
                                if (!_xxx___xxxxxxx_____xx_._x_x_xxx_x_x_xx__x__xx(_x_xx________xxxxx___xxx, true))
                                {
                                    _x____x__xxx__x__xxx__x(_x_xx________xxxxx___xxx);
                                }
                            }
                        }
                    }
                }

                // The row highlight is considered when the option is on or the point is inside the
                // rectangle. When neither holds, the highlight state is left as it was.
                if (__xxx_xx_x_xxx_x_x_x_xx._xx_xxx_x___x_x_xxx_x__x
                    || _xx___x_x_x__xxx_x___xxx._xx_xxx____xxx_____().Contains(_xxx____xxx____xxx_x_x.X,
                                                                                _xxx____xxx____xxx_x_x.Y))
                {
                    // Operator precedence groups this as option OR (other option AND distance from
                    // the left offset below the width). So a pointer 12 units from the offset with
                    // a width of 20 qualifies.
                    if (__xxx_xx_x_xxx_x_x_x_xx._xx_xxx_x___x_x_xxx_x__x
                        || __xxx_xx_x_xxx_x_x_x_xx.__xxxxxx___x_x__xx_xx_
                        && _xxx__xxxx__x_x__xxx__xx - _xx_x_x_xxxxxx_xxxxx_x <
                        ___xx_x_x_x____xx_xx_x_._______x___x_x_x__xx)
                    {
                        int rowIndex = -1;

                        // A row that fails the check is passed as -1, which clears the highlighted
                        // row without turning the state off.
                        if (_xxx___xxxxxxx_____xx_._xx_x_x____x_x___xx_xx_x(_ADraw.__xxx_x_xxx_xxx_x_____xx))
                        {
                            rowIndex = _ADraw.__xxx_x_xxx_xxx_x_____xx;
                        }

                        _x___xx_xxxxxx___xxx___(rowIndex);

                        _xxxxx__xx__xxxx__xxx___ = true;
                    }
                    else
                    {
                        _xxxxx__xx__xxxx__xxx___ = false;
                    }
                }

                // The type tests run in this order, and each passes the symbol as that type.
                // Anything else, including null, clears the current symbol through the null call.
                if (_ASymbol != null && _ASymbol is __xxx___xxxx__x______x_)
                {
                    ___x_____xx___xx_x_xxx_x(_ASymbol as __xxx___xxxx__x______x_);
                }
                else if (_ASymbol != null && _ASymbol is _x___xx_xxx_____xxxxx_x)
                {
                    ___x_____xx___xx_x_xxx_x(_ASymbol as _x___xx_xxx_____xxxxx_x);
                }
                else
                {
                    ___x_____xx___xx_x_xxx_x(null);
                }
            }

            // Saved for the row-change comparison on the next call, but the early return in the
            // drag branch skips this.
            __x__xx_x__xx__xx_x_x__x = _ADraw;
        }

        /// <summary>
        /// Returns the entry in the identified list nearest to the point, measured as the absolute
        /// value of the distance call. The comparison is strict, so the first of equal entries is
        /// returned, and an empty list yields null.
        /// </summary>
        private ______x__xx___xxx______._xxx_________x_x____xxx_ _x_xx___xxxx__xx__x_xx(Guid rowsId, float x, float y)
        {
            List<______x__xx___xxx______._xxx_________x_x____xxx_> _ARows = _xxx___xxxxxxx_____xx_.__xx___xxxx_x____x_xxxxx(rowsId);
            ______x__xx___xxx______._xxx_________x_x____xxx_ _AFromPos = ____xxxxxxxx__xx__xxxxx._x__xx___x___xxx_____(x, y, false);

            int _AMin = int.MaxValue;
            ______x__xx___xxx______._xxx_________x_x____xxx_ _ARes = null;
            foreach (______x__xx___xxx______._xxx_________x_x____xxx_ _ACRPos in _ARows)
            {
                int length = Math.Abs(_xxx___xxxxxxx_____xx_.___xxxxxx___x_x__xx(_ACRPos, _AFromPos));
                if ( length < _AMin )
                {
                    _AMin = length;
                    _ARes = _ACRPos;
                }
            }

            return _ARes;
        }

        /// <summary>
        /// Reads true whenever the option is set, whatever the setter last stored, so setting false
        /// does not make it read false while the option is on.
        /// </summary>
        private bool _xxxxx__xx__xxxx__xxx___
        {
            get
            {
                return __xxx_xx_x_xxx_x_x_x_xx._xx_xxx_x___x_x_xxx_x__x || ____x_xxx_x_xx_x___x__xx;
            }
            set
            {
                // Setting the same value does nothing, so the routine below only runs on a real
                // change.
                if (value == ____x_xxx_x_xx_x___x__xx) return;

                ____x_xxx_x_xx_x___x__xx = value;

                if (!____x_xxx_x_xx_x___x__xx)
                {
                    // Clearing the state also forgets the highlighted row index, so the next
                    // highlight call treats every row as new.
                    __x__x_x_xxxxxx_xxx_xx_ = -1;
                }

                _xx__x_x_x__x__xxx__xxx_(0, true, 0f);
            }
        }

        /// <summary>
        /// Обработка изменения подсвеченной строки формульного редактора
        /// </summary>
        private void _x___xx_xxxxxx___xxx___(int rowIndex)
        {
            // Processes the old and the new row, in that order, each through the same pair of
            // calls, with -1 meaning none. For example, moving from row 3 to row 5 handles 3 and
            // then 5, and moving to -1 handles only the old row.
            if (__x__x_x_xxxxxx_xxx_xx_ == rowIndex) return;

            if (__x__x_x_xxxxxx_xxx_xx_ != -1)
            {
                _xx__x_x_x__x__xxx__xxx_(___x__x_xxx___x__xx_x_x_(__x__x_x_xxxxxx_xxx_xx_));
            }

            if (rowIndex != -1)
            {
                _xx__x_x_x__x__xxx__xxx_(___x__x_xxx___x__xx_x_x_(rowIndex));
            }

            __x__x_x_xxxxxx_xxx_xx_ = rowIndex;
        }

        /// <summary>
        /// Обработка изменения выбранного символа формульного редактора
        /// </summary>
        private void ___x_____xx___xx_x_xxx_x(_x___xx_xxx_____xxxxx_x symbol)
        {
            // Compares by reference, so an equal but distinct symbol object still counts as a
            // change.
            if (ReferenceEquals(__xx____x_xx_x_xx_x_x___, symbol)) return;

            // Only a symbol whose row index is not -1 is passed on, both for the old symbol and
            // for the new one.
            if (__xx____x_xx_x_xx_x_x___ != null && __xx____x_xx_x_xx_x_x___._xx_x____x_x_x__x__xxx_.__xxx_x_xxx_xxx_x_____xx != -1)
            {
                _xx__x_x_x__x__xxx__xxx_(__xx____x_xx_x_xx_x_x___._xxxxx_x_xxx_x_x__x_);
            }

            if (symbol != null && symbol._xx_x____x_x_x__x__xxx_.__xxx_x_xxx_xxx_x_____xx != -1)
            {
                _xx__x_x_x__x__xxx__xxx_(symbol._xxxxx_x_xxx_x_x__x_);
            }

            __xx____x_xx_x_xx_x_x___ = symbol;
        }

        /// <summary>
        /// Trims both blanks and separators from the current range.
        /// </summary>
        public void _x__x_x____x__xx_x___x()
        {
            _x___xxxx_x___xxxxxxx_x_(true, true);
        }

        /// <summary>
        /// Trims blanks only; separators at the ends are kept.
        /// </summary>
        public void _x_xx_x_xxxxx__xx__xx__x()
        {
            _x___xxxx_x___xxxxxxx_x_(true, false);
        }

        private ______x__xx___xxx______._xxxxx__x___xxx_x____x_ _x___xxxx_x___xxxxxxx_x_(______x__xx___xxx______._xxxxx__x___xxx_x____x_ range, bool trimSpaces, bool trimSeparators)
        {
            // An empty range, where first equals last, is returned unchanged.
            if (range.__x_xxxxx___xx__xxx__x == range.__xxx_x_x_xx_x_x_xx_x__x)
                return range;

            // Both properties are captured from the input before the ends move, so the result
            // keeps the same caret end and the same selected or collapsed form.
            bool cursorAtStart = (range.__x_xxxxx___xx__xxx__x == range._x_x_xx__x___xx_x__xx_);
            bool hasSelection = (range.__x_x_______x_x___x____ != range.__xx_____xxx__xxxx_);
            ______x__xx___xxx______._xxx_________x_x____xxx_ _APosFirst = range.__x_xxxxx___xx__xxx__x,
                          _APosLast = range.__xxx_x_x_xx_x_x_xx_x__x;
            ______x__xx___xxx______.__xx__x___xxx_x_x_xxx_ _E;
            string text;

            // Walks the start forward one step at a time. A position at or past its row's text
            // length is always skipped, so the walk crosses row ends. For example, with spaces
            // trimmed, "  ab " starts at 'a'.
            while (_APosFirst < _APosLast)
            {
                text = _xxx___xxxxxxx_____xx_.__x_x__xx_xxxxxxx__xxx(_APosFirst.__xxx_x_xxx_xxx_x_____xx);
                if (_APosFirst.__xx____x___x___x_xx_xx < text.Length &&
                    (!trimSpaces || !WelreLio._xx_x___xx___xxx______x_.___x__xxx_xx________x.___xx_xx_xxxx_xxxx_xx_xx(text[_APosFirst.__xx____x___x___x_xx_xx])) &&
                    (!trimSeparators || !WelreLio._xx_x___xx___xxx______x_.___x__xxx_xx________x.__xx_x_x____xx__x___xx(text[_APosFirst.__xx____x___x___x_xx_xx])))
                {
                    break;
                }

                _APosFirst = _xxx___xxxxxxx_____xx_.___xxxx_xxx___xx_____xxx(_APosFirst, 1, true);
            }

            // When trimming would consume the whole range, the original is returned, not an empty
            // one.
            if (_APosFirst >= _APosLast) return range;

            // Mirrors the forward walk, but tests the character before the end position, because
            // the end is exclusive. Position 0 of a row is always stepped over.
            while (_APosLast > _APosFirst)
            {
                text = _xxx___xxxxxxx_____xx_.__x_x__xx_xxxxxxx__xxx(_APosLast.__xxx_x_xxx_xxx_x_____xx);
                if (_APosLast.__xx____x___x___x_xx_xx > 0 &&
                    (!trimSpaces || !WelreLio._xx_x___xx___xxx______x_.___x__xxx_xx________x.___xx_xx_xxxx_xxxx_xx_xx(text[_APosLast.__xx____x___x___x_xx_xx - 1])) &&
                    (!trimSeparators || !WelreLio._xx_x___xx___xxx______x_.___x__xxx_xx________x.__xx_x_x____xx__x___xx(text[_APosLast.__xx____x___x___x_xx_xx - 1])))
                {
                    break;
                }

                _APosLast = _xxx___xxxxxxx_____xx_.___xxxx_xxx___xx_____xxx(_APosLast, -1, true);
            }

            if (_APosLast <= _APosFirst) return range;

            // After trimming, both ends are passed through the same call with different constants
            // and all four flags false.
            _APosFirst = _xxx___xxxxxxx_____xx_.__x_xx_xxx_xx____xx__xxx(_APosFirst, _x____x_____x__x_xx_x___._xxx___x___xx_____xx___x, false, false, false, false);
            _APosLast = _xxx___xxxxxxx_____xx_.__x_xx_xxx_xx____xx__xxx(_APosLast, _x____x_____x__x_xx_x___.___xx___xxxx_x_x_______, false, false, false, false);

            _E = new ______x__xx___xxx______.__xx__x___xxx_x_x_xxx_();
            // The caret goes to the trimmed end that matches where it was in the input.
            _E.___x_____xx___x_xx___x__ = cursorAtStart ? _APosFirst : _APosLast;

            if (hasSelection)
            {
                _E._xxx__xx_x___xxx_x_x_x_ = _APosFirst;
                _E.__xx__xx__x___xxx__x_ = _APosLast;
            }
            else
            {
                // Without a selection, both range fields take the end opposite the caret.
                _E._xxx__xx_x___xxx_x_x_x_ =
                    _E.__xx__xx__x___xxx__x_ =
                        cursorAtStart ? _APosLast : _APosFirst;
            }

            return new ______x__xx___xxx______._xxxxx__x___xxx_x____x_(_E);
        }

        private void _x___xxxx_x___xxxxxxx_x_(bool trimSpaces, bool trimSeparators)
        {
            // The trimming here is done by the collaborator's method on the current range, not by
            // the overload above.
            ______x__xx___xxx______._xxxxx__x___xxx_x____x_ 
                _AFullPos = _xxx___xxxxxxx_____xx_._xx_x_x___xx__x____xxxx(_xx_x_xxx___x__xxxx_x__x, trimSpaces, trimSeparators);
            // When nothing changes, it returns before the calls below, so nothing else is touched.
            if (_AFullPos == _xx_x_xxx___x__xxxx_x__x) return;

            _x_xxx_x_xxxxxxxx_xxxxxx();

            ____xx_x__xxx__x_xxxx_xx._x_xx_x_x___x_x__x__x__x(_AFullPos);

            // After the new range is applied, the same call made by the drag paths runs, and then
            // a flag on another object is set true.
            _____xxx_____xx_x__xxxxx(false, true);

            __x_x__x_xxxxxx___xx____._xxxx_x___xx_x_x__xxxxx_ = true;
        }

    }
}
