/*
 * A list popup filled from one fetched result set, with optional check marks for a given set of
 * ids. Loading runs from the constructor. It optionally inserts an empty entry at the top, adds a
 * notice entry when the result holds more than 200 items, and hands the entries to base-class
 * methods. A stopwatch times the load, and two log calls record the entry count and the elapsed
 * milliseconds. Localized texts come from strings passed through a character-by-character XOR
 * helper.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using WelreLio._xx_xx_x__xx______x____x;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_;
using WelreLio.___x_xxx_x__x_x_____xxx;
using Xwt;

namespace WelreLio.___x____x_x__x_x_x__xxx_
{
    public class __xxx_xxx_x_xxx_x_xxx__ : _xx__x__x__xxxxxxx__
    {
        private readonly bool showChecks;
        private readonly bool addEmptyEntry;
        private List<Guid> checkedIds;

        public __xxx_xxx_x_xxx_x_xxx__(Widget owner,
            Rectangle area,
            WindowFrame parentFrame,
            __x_xx____x_xxx__xx_x_xx brain,
            List<Guid> selectedIds,
            bool checkSelected,
            bool includeEmptyEntry,
            string title)
            : base(owner, area, parentFrame, brain, title)
        {
            showChecks = checkSelected;
            addEmptyEntry = includeEmptyEntry;
            checkedIds = selectedIds;
            ______x_x_xx___x__x_xx();
        }

        /// <summary>
        /// With checks on, the list defaults to a different interaction mode.
        /// </summary>
        protected override __xx_xxx__x_xx__x__xxx DefaultInteration => showChecks
            ? __xx_xxx__x_xx__x__xxx.___x_x_xx_xxxxx_xx_xxx_x
            : __xx_xxx__x_xx__x__xxx._x__x__x___xx__x_xx___x;

        /// <summary>
        /// An entry is checked only when checks are on and its Id is in the given list. The entry
        /// must be of the cast type, and selectedIds must be non-null whenever checkSelected is
        /// true.
        /// </summary>
        protected override bool IsChecked(__xx_xxxxxxxxx_xxxx_xxxx entry)
        {
            if (showChecks && checkedIds.Contains(((__xxx__xx_xxxxxxxxx_____)entry).Id)) return true;
            return false;
        }

        public void ______x_x_xx___x__x_xx()
        {
            var sw = new Stopwatch();
            sw.Start();
            var result = __x__x_x__x__xx_x__xx__x.___xx_x__xx___x___x_xxxx();

            // The entry list is rebuilt from scratch on every load.
            __x___xxxx____xx___x_xx_ = new List<_x_x_xx_x__xxx__xxx_x__>();
            if (addEmptyEntry)
            {
                // The empty entry is added before anything else, so it sits first.
                ______x___xx_x_x_______x = new _x_x_xx_x__xxx__xxx_x__(__xx_xxx__x_xx__x__xxx._x__x__x___xx__x_xx___x, __x_x____x_x___xx__xx_._x_xxx___xxxx___x_x__x_, __xx_x___x__x__x_xx_x.___xx_x__x_______xxx____, 0) { __x__xx_xxx_x_xx____xxx = _x___xx__x_____x__xxxxxx.GetText(Decode("ÝòðÐ\u0082ýß¶\u009C®±", ""), 0, false) };
                __x___xxxx____xx___x_xx_.Add(______x___xx_x_x_______x);
            }
            // Above 200 results, a notice entry is added and a flag is set. The notice text is
            // formatted with the limit and the real count, for example 200 and 350 when 350 items
            // came back.
            if (((WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.___xxxxx_xx___x__xx___xx._xxxxxx___x_x__xxx__x_<__xx_xxxxxxxxx_xxxx_xxxx>)result)._____xx_xx__xx_x__x____ > 200)
            {
                var limitEntry = new _x_x_xx_x__xxx__xxx_x__(__xx_xxx__x_xx__x__xxx._x______x_x_xx__xxx_xx_, __x_x____x_x___xx__xx_.___x___xxxx__x___xxxx_xx, __xx_x___x__x__x_xx_x._x_xxx_x__x__x___x___x, 0)
                {
                    _xxxx_x_xx_x_xx__xxx__ = string.Format(_x___xx__x_____x__xxxxxx.GetText(Decode("ûØ·¸³¾\u0085Éª\u009C\u008Ftgs`IIIx];\u000B<7*\u0008\u0019;\u001DÖè÷ä", "1+\u000CNY\u0006Z\u0016½"), 0, false), 200, ((WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.___xxxxx_xx___x__xx___xx._xxxxxx___x_x__xxx__x_<__xx_xxxxxxxxx_xxxx_xxxx>)result)._____xx_xx__xx_x__x____)
                };
                __x___xxxx____xx___x_xx_.Add(limitEntry);
                _xx__xxx__xx__xx_xx_x_ = true;
            }
            // The value is reset to 0 before being passed to the fill call.
            _xxx_x_x_xx___x__xxxxxx = 0;
            _xxx_x_x__x_xxxxx_____x(__x___xxxx____xx___x_xx_, ((___x___xx_x_x_x_x_x_x___<__xx_xxxxxxxxx_xxxx_xxxx>)((WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.___xxxxx_xx___x__xx___xx._xxxxxx___x_x__xxx__x_<__xx_xxxxxxxxx_xxxx_xxxx>)result)._x__xxx_xx_x_xx____x_xx_)._xxx___xxx_xxx_x______xx, _xxx_x_x_xx___x__xxxxxx);

            _xx__x__x__xxxxxxx__._xx_xxxx___xx____x_x__x._____x_x__x_x__xxx__x_xx(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(Decode("", "¯¢ï^*ÑÍ"), new object[] { __x___xxxx____xx___x_xx_.Count, sw.ElapsedMilliseconds }), 66);

            __xxxx_x__xxxxx__xx__x__(__x___xxxx____xx___x_xx_);

            // This second log runs after the entries are handed to the base class, so its elapsed
            // time includes that step.
            _xx__x__x__xxxxxxx__._xx_xxxx___xx____x_x__x._____x_x__x_x__xxx__x_xx(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(Decode("ñ¡å¿ÏÙÑÖ±é´¾\u00AD\u0095\u0080\u0092\u0083gm0:>^\u001DN\u001A,;a", "nÐâhp!\u0001VÓL"), new object[] { __x___xxxx____xx___x_xx_.Count, sw.ElapsedMilliseconds }), 69);
        }

        /// <summary>
        /// The seed is the sum of the first four characters of key, so key needs at least four
        /// characters. Each character is XORed with (seed + i * 7) % 255, because % binds tighter
        /// than ^. For example, a seed of 300 at i = 1 gives 307 % 255 = 52. Applying the same key
        /// again restores the input.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }
    }
}
