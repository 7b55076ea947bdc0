/*
 * Defines two cursor conditions and two data holders. One condition checks whether the cursor's
 * start line is a table line or sits next to one; the other checks a focus value on the context. A
 * recursive node class builds a display label capped at 40 characters. An event-args class carries
 * one value to event handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixlerio;
using WelreLio;
using WelreLio.___x_x_x_x__xx__xxxxxxxxxxx___;
using WelreLio._x__x__xxxx__x__x__x__xx._xxxxxxxxx__x_xx___xxxxx;
using WelreLio._xxxxxx___xxx____xx_x__x;
using WelreLio.____x_xxx__xxx___x_x_._x_x_x__xxx__x______x__;
using static WelreLio.____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__;

namespace WelreLio.____x_xxx__xxx___x_x_
{
    /// <summary>
    ///     Cursor which is in the table.
    /// </summary>
    [_xxxx_x__xxxx_____x_x("CursorInTable")]
    public class __xxx____xxxx____x_x_xxx : __xx_xx___x_xx_xx___xxx
    {
        public override bool _xxxx_x___x__x____xxxx_
        {
            get { return true; }
        }

        /// <summary>
        /// Any null along the context chain means no position is known, so the check fails and
        /// returns false.
        /// </summary>
        public override bool __xx_____xx__x_xx_x_x___(___xx____xxxxxx_xx_x__x context)
        {
            if (context?._xxxxxxxxxx____xx_____x?.___xx_x_xx____x_xxx_xx?._x___x____xxx__x_x__x?.____x_x______xxx____x_xx == null)
            {
                return false;
            }

            int index = context._xxxxxxxxxx____xx_____x.___xx_x_xx____x_xxx_xx._x___x____xxx__x_x__x.____x_x______xxx____x_xx.Start.Line;
            bool isCurrent  = context._xxxxxxxxxx____xx_____x.___xx_x_xx____x_xxx_xx._x___x____xxx__x_x__x._x__x_x____xxxx__x_xxxxx.IsTableLine(index);
            bool isNext = !isCurrent && context._xxxxxxxxxx____xx_____x.___xx_x_xx____x_xxx_xx._x___x____xxx__x_x__x._x__x_x____xxxx__x_xxxxx.IsTableLine(index + 1);
            bool isPrevious   = !isCurrent && context._xxxxxxxxxx____xx_____x.___xx_x_xx____x_xxx_xx._x___x____xxx__x_x__x._x__x_x____xxxx__x_xxxxx.IsTableLine(index - 1);
            return isCurrent || isPrevious || isNext;
        }
    }


    /// <summary>
    ///     Cursor which is in the thought focus.
    /// </summary>
    [_xxxx_x__xxxx_____x_x("ThoughtFocused")]
    public class _xx__x_x____xxx__x_xxxxx : __xx_xx___x_xx_xx___xxx
    {
        public override bool _xxxx_x___x__x____xxxx_
        {
            get { return true; }
        }

        public override bool __xx_____xx__x_xx_x_x___(___xx____xxxxxx_xx_x__x context)
        {
            // The cast throws InvalidCastException if the nested member is of another type;
            // otherwise the result depends on whether the innermost member is non-null.
            return context != null && context._xxxxxxxxxx____xx_____x != null && ((WelreLio.____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__)context._xxxxxxxxxx____xx_____x.__x_x_xx__xx____x_xx_xxx).___x__x_x__x_x_x_x__x_.___xxx_x__x_xxx_x___xxx_ != null;
        }
    }

    /// <summary>
    /// Holds a child list of its own type, so instances can form a tree.
    /// </summary>
    public class __x_xxx__x_x_x__x_x_x__x
    {
        public __xxx_xxx_x_x__xxxxx_x_x ___x_x___x_xx_x_x__x__x_
        {
            get;
            set;
        }

        public WelreLio.____x_xxx__xxx___x_x_._x_x_x__xxx__x______x__._x__x_xx_xx_xx_xx___ _xx__xxx_xx_xx__x___x__x
        {
            get;
            set;
        }

        public __xx_xx___x_xx_xx___xxx _xxxxxxxxxx_x___xxx_x_xx
        {
            get;
            set;
        }

        public System.Collections.Generic.List<__x_xxx__x_x_x__x_x_x__x> __x___x_____xx_x_xxx__xx
        {
            get;
            set;
        }

        /// <summary>
        /// The label source depends on the enum-like member: zero uses the formatter with the given
        /// settings, the named value looks up text from a fixed prefix plus
        /// _xxx_xxxxxxx_x_x____x__x, and any other value gives an empty label.
        /// </summary>
        public string ___x_xxxx_xx_xxx_x__xx__(__xx____x__xx___x______x settings)
        {
            var text = string.Empty;
            if (___x_x___x_xx_x_x__x__x_ == 0)
            {
                text = _xx__xxx_xx_xx__x___x__x._x__x_x_xx______xx___x__(settings);
            }
            else if (___x_x___x_xx_x_x__x__x_ == __xxx_xxx_x_x__xxxxx_x_x.___xx__xx_xx_xxxxx_xx)
            {
                text = WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(Unscramble(" \u0011\u0015÷§", "~\u009Añbû#0°") + _xxx_xxxxxxx_x_x____x__x, 0, false);
            }
            else
            {
                text = "";
            }
            // Labels longer than 40 characters are cut to 40, trimmed, and given one of two
            // suffixes chosen by a test on _xxxxx_x__x____xxxxxx.
            if (text.Length > 40)
            {
                if (_xxxxx_x__x____xxxxxx.Contains(Unscramble("\u001A", "=êQ¾¸s¯Â")))
                {
                    return text.Substring(0, 40).Trim() + Unscramble("g~y|", "{üÖù(");
                }
                return text.Substring(0, 40).Trim() + Unscramble("7\u000E\t", "ù4+¿ºøHÄÚI\u000C8");
            }
            return text;
        }

        /// <summary>
        /// The key needs at least four characters, whose codes are summed into c. Each character is
        /// XORed with (c + i * 7) % 255, since % binds before ^. For example, with c = 100, index 2
        /// uses (100 + 14) % 255 = 114.
        /// </summary>
        private static string Unscramble(string value, string key)
        {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = value.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ (c + i * 7) % 255);
            }
            return new string(array);
        }

        public string _xxx_x_xx_x__xxxx_x_x_x
        {
            get
            {
                if (_xx__xxx_xx_xx__x___x__x == null || _xx__xxx_xx_xx__x___x__x.___xxxxxxx_x_x__xx_xx_ == null)
                {
                    return "";
                }
                // Treating the member as a non-generic IEnumerable lets OfType keep only elements
                // of the wanted type. Only the first match is formatted, and no match gives an
                // empty string.
                var val = ((System.Collections.IEnumerable)_xx__xxx_xx_xx__x___x__x.___xxxxxxx_x_x__xx_xx_).OfType<__xx_xxxx__x_xx__x_____>();
                var value = val.FirstOrDefault();
                if (value == null)
                {
                    return "";
                }
                return _x__xxx__xxx_xxxx_xx_x._xx_x_xxx____x_xxxx__x_(value);
            }
        }

        public string _xxxxx_x__x____xxxxxx
        {
            get;
            set;
        }

        public string _xxx_xxxxxxx_x_x____x__x
        {
            get;
            set;
        }

        public string ____x_x_xxxx_xxxxxxx
        {
            get;
            set;
        }

        public string ____x_______xxx_____x_x
        {
            get;
            set;
        }
    }


    /// <summary>
    /// Carries a single value, set once in the constructor and read-only to handlers.
    /// </summary>
    public class ___xxxx_____x__xxxxxx___ : System.EventArgs
    {
        public WelreLio._xxxxxx___xxx____xx_x__x._____xx_xx__x_x_xx__x__ ____x____xx____x__xxx_xx { get; private set; }

        public ___xxxx_____x__xxxxxx___(WelreLio._xxxxxx___xxx____xx_x__x._____xx_xx__x_x_xx__x__ value)
        {
            ____x____xx____x__xxx_xx = value;
        }
    }

}
