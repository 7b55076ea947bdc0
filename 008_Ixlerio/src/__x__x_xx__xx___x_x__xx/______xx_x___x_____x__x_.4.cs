/*
 * Builds per-key boolean settings and shifts or indents the lines of a context. The settings
 * dictionary either takes one forced value for every key or reads each value from resolved options
 * or from the items' entries. The shift and indent methods first check the context; if the check
 * passes, they route the work through an organizer that calls the same method on an inner object.
 * Otherwise they fetch the context's lines, change per-line numeric fields, and join the rebuilt
 * output. The shift method falls back to the indent method when every line carries one of three
 * flags.
 */
using System.Linq;

namespace Ixlerio.__x__x_xx__xx___x_x__xx
{
    public partial class ______xx_x___x_____x__x_
    {
        /// <summary>
        /// Returns seven boolean entries under fixed keys, added in the same order on both paths.
        /// Passing forcedValue skips all option resolution.
        /// </summary>
        internal System.Collections.Generic.Dictionary<_x_x___xx_xx___xx___x, bool> _xx_xx_x___xxx_x_xx__xx(System.Collections.Generic.List<_x___x____x_x_x_xx___xx> items, __x_______xx__x___xxx___ context, bool? forcedValue = null)
        {
            var result = new System.Collections.Generic.Dictionary<_x_x___xx_xx___xx___x, bool>();
            // A forced value sets every key to that value, so context, items and options are not
            // read at all.
            if (forcedValue != null)
            {
                result.Add(_x_x___xx_xx___xx___x.____x_xx_xx____x_xxxxx_x, forcedValue.Value);
                result.Add(_x_x___xx_xx___xx___x._x_xxxxx_xxx____xx___x, forcedValue.Value);
                result.Add(_x_x___xx_xx___xx___x.__xxx_xxxx_x___x__xxxx__, forcedValue.Value);
                result.Add(_x_x___xx_xx___xx___x._xxxxxx_x__________x___x, forcedValue.Value);
                result.Add(_x_x___xx_xx___xx___x._x____xxxx______x__x__xx, forcedValue.Value);
                result.Add(_x_x___xx_xx___xx___x.__xx__x_x___xx___xxxxx_x, forcedValue.Value);
                result.Add(_x_x___xx_xx___xx___x._x__xx_xx_xxx__x______x, forcedValue.Value);
                return result;
            }

            // Resolves the options for this context; the returned state is not read further down
            // in this method.
            _xx_xx____xxxxx_xx_x__x(context, out __xxx__x____x______xx__x state, out _x___x__x__xxx_xxxx__x_x options);
            // When the context flag is false, each value is copied from the options. When it is
            // true, the value is true only if no entry of any item has that member false. For
            // example, two items whose entries are all true give true, and one false entry
            // anywhere gives false. An empty items list also gives true.
            bool first = !context.___x______xx__xxx____xx_ ? options._x____xxxxx___x_xxx____x : !items.Any(item => item._xx__x_x_xx_xxxxx__xxxxx.Any(entry => !entry._x____xxxxx___x_xxx____x));
            bool second = !context.___x______xx__xxx____xx_ ? options.__xx_xxxxx_____xx__x__ : !items.Any(item => item._xx__x_x_xx_xxxxx__xxxxx.Any(entry => !entry.__xx_xxxxx_____xx__x__));
            bool third = !context.___x______xx__xxx____xx_ ? options.__xx_____xx____xxxxx__x_ : !items.Any(item => item._xx__x_x_xx_xxxxx__xxxxx.Any(entry => !entry.__xx_____xx____xxxxx__x_));
            bool fourth = !context.___x______xx__xxx____xx_ ? options._xxxx_x_x_xx___xxx_x_x : !items.Any(item => item._xx__x_x_xx_xxxxx__xxxxx.Any(entry => !entry._xxxx_x_x_xx___xxx_x_x));
            bool fifth = !context.___x______xx__xxx____xx_ ? options.____xxxx_xxx______xx____ : !items.Any(item => item._xx__x_x_xx_xxxxx__xxxxx.Any(entry => !entry.____xxxx_xxx______xx____));
            bool sixth = !context.___x______xx__xxx____xx_ ? options._xxxxxxxx_x___x_xx_xx___ : !items.Any(item => item._xx__x_x_xx_xxxxx__xxxxx.Any(entry => !entry._xxxxxxxx_x___x_xx_xx___));
            bool seventh = !context.___x______xx__xxx____xx_ ? options.___xx____x_xxxxxxxxxxxx : !items.Any(item => item._xx__x_x_xx_xxxxx__xxxxx.Any(entry => !entry.___xx____x_xxxxxxxxxxxx));
            result.Add(_x_x___xx_xx___xx___x.____x_xx_xx____x_xxxxx_x, first);
            result.Add(_x_x___xx_xx___xx___x._x_xxxxx_xxx____xx___x, second);
            result.Add(_x_x___xx_xx___xx___x.__xxx_xxxx_x___x__xxxx__, third);
            result.Add(_x_x___xx_xx___xx___x._xxxxxx_x__________x___x, fourth);
            result.Add(_x_x___xx_xx___xx___x._x____xxxx______x__x__xx, fifth);
            result.Add(_x_x___xx_xx___xx___x.__xx__x_x___xx___xxxxx_x, sixth);
            result.Add(_x_x___xx_xx___xx___x._x__xx_xx_xxx__x______x, seventh);
            return result;
        }

        /// <summary>
        /// Shifts every line's level by direction, which must be exactly 1 or -1, and returns the
        /// joined text along with the new context through resultContext.
        /// </summary>
        internal string ___x_xxxxxx_xxx_xx_xxx__(__x_______xx__x___xxx___ context, out __x_______xx__x___xxx___ resultContext, int direction)
        {
            // Any other step size is rejected before anything is changed, and the thrown message
            // ends with the bad value.
            if (direction != 1 && direction != -1)
            {
                throw new System.Exception(Unscramble("\u008A¤§¹³\u008F\u0089Ô\u009Fffey?PLXN'i", "") + $"{direction}");
            }

            // When this check passes, the work is handed off. The lambda calls this same method on
            // the organizer's inner object and wraps its text and inner context in the struct; the
            // trailing false is passed through unchanged.
            if (____x_xxxx_xx_xx_x_x_xx._xx_xxx_x__xx_xxxxxxxxx(context.__xxx__x__xx_x___x___x_, context._x_xx__x__xxxxx_xx___x_x))
            {
                return __x_x_xx_xx__x_____xxx_(context, out resultContext, (Ixlerio.IIxlerioOrganizer organizer) => new _x__x_x__xx_xx___x_xx_
                {
                    _x__x_xxxxx_____x__x___ = organizer._xx____x___x__x__xx__xx_.___x_xxxxxx_xxx_xx_xxx__(
                        organizer._x_____xx____xxxx_xx_, out __x_______xx__x___xxx___ innerContext, direction),
                    _xx_xxx__xxxx__x_xx_x_x_ = innerContext
                }, false);
            }

            // Fetches the lines with all three boolean arguments false; the indent method uses the
            // same call.
            var lines = __xx_x_xxxxxx_xx_xx___xx._xx____x___x__x__xx__xx_._x_x___x_x______xx_xxxx(context, false, false, false);

            // If every line has at least one of the three flags set, changing levels is skipped.
            // The indent method runs instead, outdenting when direction is -1 and indenting when
            // it is 1.
            if (lines.All(line => line.__xxxxxx_x_xxxxxx_x__x_x.__xx_x__x___xx_xxx__xxx || line.__xxxxxx_x_xxxxxx_x__x_x._x_xxxxx_____xx_xx__xx__ || line.__xxxxxx_x_xxxxxx_x__x_x.____x_x__x___xx_xxxx___x)) {
                return _______xx_x_xx__x____x__(context, out resultContext, direction == -1);
            }
    
            // Levels are clamped at zero. For example, level 0 with direction -1 becomes -1 and is
            // then reset to 0, while level 2 with direction -1 becomes 1.
            foreach (var line in lines) {
                line.__xxxxxx_x_xxxxxx_x__x_x._xxxxx__x___xxx_x_x__x += direction;
                if (line.__xxxxxx_x_xxxxxx_x__x_x._xxxxx__x___xxx_x_x__x < 0) {
                    line.__xxxxxx_x_xxxxxx_x__x_x._xxxxx__x___xxx_x_x__x = 0;
                }
            }
            // The modified lines are turned back into output by the helper, which also supplies
            // resultContext, and the pieces are joined with a separator.
            return string.Join(Unscramble("å", "SÞ\r°\u0007Q±"), __xx_x_xxxxxx_xx_xx___xx._xx____x___x__x__xx__xx_._x_x____xx_x_x_xx__xxxx(lines, out resultContext));
        }

        /// <summary>
        /// Indents each line when outdent is false and outdents it when outdent is true, working on
        /// whichever of two per-line counters applies.
        /// </summary>
        internal string _______xx_x_xx__x____x__(__x_______xx__x___xxx___ context, out __x_______xx__x___xxx___ resultContext, bool outdent)
        {
            if (____x_xxxx_xx_xx_x_x_xx._xx_xxx_x__xx_xxxxxxxxx(context.__xxx__x__xx_x___x___x_, context._x_xx__x__xxxxx_xx___x_x))
            {
                return __x_x_xx_xx__x_____xxx_(context, out resultContext, (Ixlerio.IIxlerioOrganizer organizer) => new _x__x_x__xx_xx___x_xx_
                {
                    _x__x_xxxxx_____x__x___ = organizer._xx____x___x__x__xx__xx_._______xx_x_xx__x____x__(
                        organizer._x_____xx____xxxx_xx_, out __x_______xx__x___xxx___ innerContext, outdent),
                    _xx_xxx__xxxx__x_xx_x_x_ = innerContext
                }, false);
            }

            var lines = __xx_x_xxxxxx_xx_xx___xx._xx____x___x__x__xx__xx_._x_x___x_x______xx_xxxx(context, false, false, false);

            foreach (var line in lines)
            {
                string lineText = ____x_xxxx_xx_xx_x_x_xx._x__xx_x_xx_x_____xxx_x(line.__xxxxx__xx____x__xx_xxx);
                // Lines whose text passes this check are left untouched.
                if (!_xx____x__x_x_x___x_x_x_._xx___x_xxx__x___xxx__x_(lineText))
                {
                    // The column is two per level plus the length of a string derived from another
                    // line field. For example, level 3 with a derived string of length 4 gives 3 *
                    // 2 + 4 = 10.
                    int position = (line.__xxxxxx_x_xxxxxx_x__x_x._xxxxx__x___xxx_x_x__x * 2);
                    position += _xx____x__x_x_x___x_x_x_._x___x__x_x__xxx_xx_xxxx(line.__xxxxxx_x_xxxxxx_x__x_x._x__xxxxx_xxxx__xxx___x).Length;

                    var location = new _xxxx__xxxx_x_xxx_xxx___(line.__xxxxx__xx____x__xx_xxx, position);
                    // A positive counter takes priority. It moves up or down by one only when the
                    // context flag is false, and it stops at one fixed constant when rising and at
                    // another when falling.
                    if (line.__xxxxxx_x_xxxxxx_x__x_x._xxxxx____xx_xx__x___ > 0)
                    {
                        if (!context.___x______xx__xxx____xx_ && !outdent &&
                            line.__xxxxxx_x_xxxxxx_x__x_x._xxxxx____xx_xx__x___ !=
                            _x__x____xx__x____xx__x._xxx___xx_xx_xxx_xxxxxxx) {
                            line.__xxxxxx_x_xxxxxx_x__x_x._xxxxx____xx_xx__x___ += 1;
                        } else if (!context.___x______xx__xxx____xx_ && outdent &&
                                   line.__xxxxxx_x_xxxxxx_x__x_x._xxxxx____xx_xx__x___ !=
                                   _x__x____xx__x____xx__x.______x__xx___xx__x_x__x) {
                            line.__xxxxxx_x_xxxxxx_x__x_x._xxxxx____xx_xx__x___ -= 1;
                        }
                    }
                    else if (outdent)
                    {
                        // Outdenting lowers the other counter only when the character at the
                        // computed column is a tab. The length test keeps the index in range, so a
                        // short line is left unchanged.
                        if (lineText.Length > location._x_x_xxx__xx__xx___x____ &&
                                lineText[location._x_x_xxx__xx__xx___x____] == '\t') {
                            line.__xxxxxx_x_xxxxxx_x__x_x.__xx__x_____x_xxxx_x -= 1;
                        }
                    }
                    else if (line.__xxxxxx_x_xxxxxx_x__x_x._x_xxxxx_____xx_xx__xx__)
                    {
                        // This branch and the two after it all add one to the same field, so the
                        // flag checks do not change the indent result.
                        line.__xxxxxx_x_xxxxxx_x__x_x.__xx__x_____x_xxxx_x += 1;
                    }
                    else if (line.__xxxxxx_x_xxxxxx_x__x_x.__x___xx_xx_x__x____xx)
                    {
                        line.__xxxxxx_x_xxxxxx_x__x_x.__xx__x_____x_xxxx_x += 1;
                    }
                    else
                    {
                        line.__xxxxxx_x_xxxxxx_x__x_x.__xx__x_____x_xxxx_x += 1;
                    }
                }
            }
            // Rebuilds the output from the modified lines in the same way as the shift method,
            // with its own separator.
            return string.Join(Unscramble("¥", ""), __xx_x_xxxxxx_xx_xx___xx._xx____x___x__x__xx__xx_._x_x____xx_x_x_xx__xxxx(lines, out resultContext));
        }
        /// <summary>
        /// Reverses the character mixing by XOR-ing each char with (seed + i * 7) % 255, where seed
        /// is the sum of the key's first four chars, truncated to a char. For example, with seed
        /// 10, index 2 is XOR-ed with 24. Applying the same key twice returns the input.
        /// </summary>
        private static string Unscramble(string text, string key) { var seed = (char)(key[0] + key[1] + key[2] + key[3]); var chars = text.ToCharArray(); for (int i = 0; i < chars.Length; i++) { chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255)); } return new string(chars); }

        /// <summary>
        /// Carries the text and the inner context out of the organizer lambda so the delegating
        /// helper can return both.
        /// </summary>
        private struct _x__x_x__xx_xx___x_xx_
        {
            internal string _x__x_xxxxx_____x__x___;
            internal __x_______xx__x___xxx___ _xx_xxx__xxxx__x_xx_x_x_;
        }
    }
}
