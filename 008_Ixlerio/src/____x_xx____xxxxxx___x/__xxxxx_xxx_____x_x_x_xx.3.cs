/*
 * Computes a set of per-key boolean results from settings and item entries, and shifts the lines
 * of a source by one step up or down. The shift entry point checks the direction, hands nested
 * content to a helper that recurses into each organizer, parses the source into lines, then either
 * moves each line's counter or falls back to the second shift routine. Both shift routines rebuild
 * the parsed lines, return the rebuilt source through an out parameter and join the resulting
 * pieces with a separator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixlerio.__x_x__x__x_____xx_____;

namespace Ixlerio.____x_xx____xxxxxx___x
{
    public partial class __xxxxx_xxx_____x_x_x_xx
    {
        /// <summary>
        /// Builds one boolean per key for the same seven keys in both paths, so callers always get
        /// a full map.
        /// </summary>
        internal Dictionary<__x___xxx__x__x______x_x, bool> _xx_x_xxxx__xxxx_xxx__x_(List<_x______xx__xx__xxxxx> items,
             __x____x_x__x__x_xxx_x__ settings,
             bool? forcedValue = null)
        { // override results
            Dictionary<__x___xxx__x__x______x_x, bool> returnValue = new Dictionary<__x___xxx__x__x______x_x, bool>();
            // A forced value skips settings and items entirely and writes that value under every
            // key.
            if (forcedValue != null)
            {
                returnValue.Add(__x___xxx__x__x______x_x._______xxxxx__xxx_____xx, (bool)forcedValue);
                returnValue.Add(__x___xxx__x__x______x_x._x_x_____x____xxx____x, (bool)forcedValue);
                returnValue.Add(__x___xxx__x__x______x_x.__x_xxx_x____x___xx_x, (bool)forcedValue);
                returnValue.Add(__x___xxx__x__x______x_x.____xx_xxx____x_xx__x___, (bool)forcedValue);
                returnValue.Add(__x___xxx__x__x______x_x._x_x_x__x_xx______x_x_x_, (bool)forcedValue);
                returnValue.Add(__x___xxx__x__x______x_x._x_xxx_x_x___xxx_xx__, (bool)forcedValue);
                returnValue.Add(__x___xxx__x__x______x_x._x__x_________x___x__x_x, (bool)forcedValue);
                return returnValue;
            }
            // Only the defaults output is kept; the other out value is discarded.
            _xx_____x_xxx__x__x__x_(settings, out _, out _x_xxx___x_xxxxx__xxx defaults);

            // When the settings flag is off the result comes from the defaults alone; when it is
            // on, the result is true only if every entry of every item has the flag set. For
            // entries true, true and false it gives false, and an empty item list gives true.
            bool Resolve(Func<_x_xxx___x_xxxxx__xxx, bool> flag)
            {
                return !settings.______xx___x_x___x_x__x
                    ? flag(defaults)
                    : !items.Any(item => item.__x__x_x_____x_xx_xx__.Any(entry => !flag(entry)));
            }

            returnValue.Add(__x___xxx__x__x______x_x._______xxxxx__xxx_____xx, Resolve(entry => entry.__xxxxx_x________xxx_x));
            returnValue.Add(__x___xxx__x__x______x_x._x_x_____x____xxx____x, Resolve(entry => entry.___x_____xx___xx___xx__x));
            returnValue.Add(__x___xxx__x__x______x_x.__x_xxx_x____x___xx_x, Resolve(entry => entry.__x_xx_xxxxx_xxxxx_xx_));
            returnValue.Add(__x___xxx__x__x______x_x.____xx_xxx____x_xx__x___, Resolve(entry => entry._xx_x____xx_x__xxx__xxx_));
            returnValue.Add(__x___xxx__x__x______x_x._x_x_x__x_xx______x_x_x_, Resolve(entry => entry._x_x_x_x_x_x_x__xx____x));
            returnValue.Add(__x___xxx__x__x______x_x._x_xxx_x_x___xxx_xx__, Resolve(entry => entry._x_xx_x_x__xxx____xx___));
            returnValue.Add(__x___xxx__x__x______x_x._x__x_________x___x__x_x, Resolve(entry => entry._xx_xxxxxxxx__x_xx__x__x));
            return returnValue;
        }

        internal string ___x___x___x_xx__x__xx(__x____x_x__x__x_xxx_x__ source, out __x____x_x__x__x_xxx_x__ updated, int direction)
        {
            // Only a step of exactly one in either direction is accepted; any other value fails
            // with its number in the message.
            if (direction != 1 && direction != -1)
            {
                throw new Exception(___xxx_______x_x_x_xxx__("", "³Ô×f¡0q\u0016´") + $"{direction}");
            }
            // When the source's two fields meet this check, the helper runs the lambda on each
            // nested organizer, which repeats this same shift on its own content and passes back
            // the text and updated object in the struct.
            if (__x_xx_x_x_xxxxx_xx_.__x____xxxxx__xxx_____x(source._xx__xx____x_x__x__x___, source.__xx__xx___x_x_xx__xx_x_))
            {
                return _x_x_xx_____xxxx__x_x__(source, out updated, organizer =>
                {
                    string text = organizer._xxx_xx_xx__x__x____x.___x___x___x_xx__x__xx(organizer._x_x_xx__x_x_x_xxxx____, out __x____x_x__x__x_xxx_x__ nested, direction);
                    return new _x_xxx_x_x__xxxxxxx__xx_ { _x_xx__x_x_xxxx_ = text, ___xx_xx_xxxxxxx______xx = nested };
                }, false);
            }
            List<_x______xx__xx__xxxxx> lines = _x__x_xx__x_x____xx_xx_x._xxx_xx_xx__x__x____x.___x__x__x_x_x___x___x(source, false, false, false);
            // If every line carries one of these three marks, the per-line counters are left alone
            // and the work goes to the other shift routine, decreasing when the direction is minus
            // one.
            if (lines.All(line => line.___x__xxx_xx__x__xxxx___._xxxxxx_xx_xxx____xxxxx
                                  || line.___x__xxx_xx__x__xxxx___.__xx_xxxxx_x___xx_xx_x__
                                  || line.___x__xxx_xx__x__xxxx___._x_xx_xxx__xxxxxx___x_x))
            {
                return ___x_x___x__xx___xx_x__x(source, out updated, direction == -1);
            }
            foreach (_x______xx__xx__xxxxx line in lines)
            {
                line.___x__xxx_xx__x__xxxx___.__x_______x___x_xxxx_xxx += direction;
                // The counter is clamped so it never goes below zero, for example 0 plus minus one
                // gives minus one, which is reset to 0.
                if (line.___x__xxx_xx__x__xxxx___.__x_______x___x_xxxx_xxx < 0)
                {
                    line.___x__xxx_xx__x__xxxx___.__x_______x___x_xxxx_xxx = 0;
                }
            }
            // The updated source comes from rebuilding the modified lines; the returned string is
            // those pieces joined.
            return string.Join(___xxx_______x_x_x_xxx__("v", "Hý±\u0084\u008CYÜüÔÙà´\u0083"), _x__x_xx__x_x____xx_xx_x._xxx_xx_xx__x__x____x.___xxxx_x_x_x_xxx_xxx_(lines, out updated));
        }

        internal string ___x_x___x__xx___xx_x__x(__x____x_x__x__x_xxx_x__ source, out __x____x_x__x__x_xxx_x__ updated, bool decrease)
        {
            if (__x_xx_x_x_xxxxx_xx_.__x____xxxxx__xxx_____x(source._xx__xx____x_x__x__x___, source.__xx__xx___x_x_xx__xx_x_))
            {
                // Same nested delegation as the entry point, carrying the decrease flag down
                // instead of a direction.
                return _x_x_xx_____xxxx__x_x__(source, out updated, organizer =>
                {
                    string text = organizer._xxx_xx_xx__x__x____x.___x_x___x__xx___xx_x__x(organizer._x_x_xx__x_x_x_xxxx____, out __x____x_x__x__x_xxx_x__ nested, decrease);
                    return new _x_xxx_x_x__xxxxxxx__xx_ { _x_xx__x_x_xxxx_ = text, ___xx_xx_xxxxxxx______xx = nested };
                }, false);
            }
            List<_x______xx__xx__xxxxx> lines = _x__x_xx__x_x____xx_xx_x._xxx_xx_xx__x__x____x.___x__x__x_x_x___x___x(source, false, false, false);
            foreach (_x______xx__xx__xxxxx line in lines)
            {
                string text = __x_xx_x_x_xxxxx_xx_._x___xxx__x_xx___x______(line.__xxxxxx__xxx_xxxx__xx_x);
                // Lines whose text passes this check are skipped and keep their values.
                if (__x_x_x___x__xxx_xx_x_x_.__x___x___x___x__xxx_(text))
                {
                    continue;
                }
                // The column is twice the counter plus the length of the string derived from the
                // line's other member; a counter of 3 and a string of length 2 give column 8.
                int column = line.___x__xxx_xx__x__xxxx___.__x_______x___x_xxxx_xxx * 2;
                column += __x_x_x___x__xxx_xx_x_x_._x____xx_x____x_xxxx___(line.___x__xxx_xx__x__xxxx___.__x____x____x_x_xxx___).Length;
                ___x__x_xx__x_____x__x_ position = new ___x__x_xx__x_____x__x_(line.__xxxxxx__xxx_xxxx__xx_x, column);
                // A positive value here is stepped only while the settings flag is off, and it
                // stops at one bound when decreasing and another when increasing.
                if (line.___x__xxx_xx__x__xxxx___._x_x_____xx_xxxxxx__x___ > 0)
                {
                    if (!source.______xx___x_x___x_x__x)
                    {
                        if (decrease)
                        {
                            if (line.___x__xxx_xx__x__xxxx___._x_x_____xx_xxxxxx__x___ != _x_x_x_xxxxx_xxxxx_xxx_._xx_xx_x_xxxx___xxxxxxx)
                            {
                                line.___x__xxx_xx__x__xxxx___._x_x_____xx_xxxxxx__x___--;
                            }
                        }
                        else if (line.___x__xxx_xx__x__xxxx___._x_x_____xx_xxxxxx__x___ != _x_x_x_xxxxx_xxxxx_xxx_.__x__x___x_xx_x_xxx___)
                        {
                            line.___x__xxx_xx__x__xxxx___._x_x_____xx_xxxxxx__x___++;
                        }
                    }
                }
                else if (decrease)
                {
                    // The length check keeps the character read in range; the other value is
                    // lowered only when a tab sits at that position.
                    if (text.Length > position.__x__xxxxx_xxxx_x__x_xx && text[position.__x__xxxxx_xxxx_x__x_xx] == '\t')
                    {
                        line.___x__xxx_xx__x__xxxx___._x_x_x_xxx_xx__xxxxxxx_x--;
                    }
                }
                else
                {
                    // Without a positive value, an increase always adds one to the other value.
                    line.___x__xxx_xx__x__xxxx___._x_x_x_xxx_xx__xxxxxxx_x += 1;
                }
            }
            return string.Join(___xxx_______x_x_x_xxx__("$", "Y²XÉ\u0013xÖ\\)"), _x__x_xx__x_x____xx_xx_x._xxx_xx_xx__x__x____x.___xxxx_x_x_x_xxx_xxx_(lines, out updated));
        }

        /// <summary>
        /// Carries the text and updated object from the nested lambda back to the helper as one
        /// value.
        /// </summary>
        private struct _x_xxx_x_x__xxxxxxx__xx_
        {
            internal string _x_xx__x_x_xxxx_;
            internal __x____x_x__x__x_xxx_x__ ___xx_xx_xxxxxxx______xx;
        }
    }
}
