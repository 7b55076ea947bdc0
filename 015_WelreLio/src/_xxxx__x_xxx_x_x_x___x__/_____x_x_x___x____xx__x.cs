/*
 * Builds rows from a relations object returned by a static call, with an optional summary row
 * first and a notice row when the relation count exceeds 200. The constructor stores the flags and
 * ids and then fills the rows immediately; the overridden property and predicate change how the
 * base class treats rows depending on whether relations are shown. The fill is timed with a
 * Stopwatch, and a message with the row count and elapsed milliseconds is passed on both before
 * and after the rows go to the base class. Row labels come from a text lookup keyed by strings
 * passed through DecodeText.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Xwt;

namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
    public class _____x_x_x___x____xx__x : __x__x_xx__xx_x_x_xx__xx
    {
        private readonly bool showRelations;

        private readonly bool showSummaryRow;

        private List<Guid> listedIds;

        public _____x_x_x___x____xx__x(Widget parent, Rectangle bounds, WindowFrame owner,
            WelreLio._xx_x_____x___x._xx_xx_x_xxx_xxxxxxxxxx brain, List<Guid> ids, bool relations,
            bool summaryRow, string title)
            : base(parent, bounds, owner, brain, title)
        {
            showRelations = relations;
            showSummaryRow = summaryRow;

            listedIds = ids;

            __xx__x___xxx_xxxxxx_xxx();
        }

        protected override ___x_x__xx_x__xxx_x_xx_ __x_x______x__xxx____xxx
        {
            get
            {
                // Picks one of two values of the same enum based on showRelations alone.
                return !showRelations ? ___x_x__xx_x__xxx_x_xx_._xxx_xx_xx____x___xxx_x : ___x_x__xx_x__xxx_x_xx_._x_x____xxx_xxxx_xxxx___;
            }
        }

        protected override bool ___xx___xx_xx_x_x_x_xx_x(WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__ item)
        {
            // Returns true only when relations are shown and the item's Id is in listedIds; the
            // item is cast directly, so it must be of that type or the cast throws.
            if (showRelations && listedIds.Contains(((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x_x___xxxx__xxx__xx__x) item).Id))
            {
                return true;
            }

            return false;
        }
        
        public void __xx__x___xxx_xxxxxx_xxx()
        {
            var stopwatch = new Stopwatch();
            stopwatch.Start();

            var relations = _xx_x_____xx_x_x____xxx_._xxxx_x_x_xx____x_x();

            // A fresh list is created on each call, so rows from an earlier call are not carried
            // into it.
            ____x_xx__xxx____x_xxxx_ = new System.Collections.Generic.List<__xxx__xxx___xx_xx___>();

            if (showSummaryRow)
            {
                __xxxxxx__x____xxx_x___ = new __xxx__xxx___xx_xx___(___x_x__xx_x__xxx_x_xx_._xxx_xx_xx____x___xxx_x, _xx_x_xx_xx_x__x___xxxx.__x__xx_xxxxx_x_x___x_x_,
                    ___x___x_x__x_xx___xx_x.__xxx_xx___xx_x___xx_xx, default(WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxxxxxx_xx__x___x_x__))
                {
                    _xxx__x___xxx____xxx__x = WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(DecodeText("^[4_{}.Z>", "\u001BHçÂ6µ.\u0084\u0099D"), 0, false)
                };
                ____x_xx__xxx____x_xxxx_.Add(__xxxxxx__x____xxx_x___);
            }

            // Above 200, a notice row is added whose text is formatted with 200 and the actual
            // count, for example 250, and a flag is set.
            if (relations._x__xx____xxx_xxx_xxxxx_ > 200)
            {
                var tooManyRow = new __xxx__xxx___xx_xx___(___x_x__xx_x__xxx_x_xx_._xx__xx___xx___x_x_x_x_x, _xx_x_xx_xx_x__x___xxxx._xxxxx_x_____x____x_x_x,
                    ___x___x_x__x_xx___xx_x._xx__xxxx_xxxxx__xxx_x_, default(WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxxxxxx_xx__x___x_x__));
                tooManyRow.__xx_xx_x_x_x_xx__xxx__ = string.Format(WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(DecodeText("_*XB\u001Fc* P\u0011", "¤CCxM#\u0094Uù"), 0, false), 200,
                    relations._x__xx____xxx_xxx_xxxxx_);
                ____x_xx__xxx____x_xxxx_.Add(tooManyRow);

                ___x_x_x_xxx_x_____x__ = true;
            }

            // The counter is reset to 0 before it is passed to the filling call, so each call
            // starts from zero.
            _____xxxxxx__xx________ = 0;

            ____xxxx_xx_xxx____x_x_(____x_xx__xxx____x_xxxx_, relations._xxx______xxx_____x_.
                __x_xxxx___x_xxx__x__xx, _____xxxxxx__xx________);

            __x__x_xx__xx_x_x_xx__xx.____x_x___x__xxxxx_xx_._xxxxxx__xx_xxx_xxxx___x(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.
                __x_xx_xx_xxx_x_xxxx_x_x(DecodeText("\u0006´ö²ðÔÂÃÆ\u009C³¥¡\u00AD³\u0087\u0099\u0091\u009F#'1c.[\rYHl", "Sf4\u008F4\n"), new object[] { ____x_xx__xxx____x_xxxx_.Count, stopwatch.ElapsedMilliseconds }), 66);

            _xxx__x_x______x__x__xx_(____x_xx__xxx____x_xxxx_);

            __x__x_xx__xx_x_x_xx__xx.____x_x___x__xxxxx_xx_._xxxxxx__xx_xxx_xxxx___x(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.
                __x_xx_xx_xxx_x_xxxx_x_x(DecodeText("\u008AÈ}'gayNY\u0011\\V5=8:\u001B\u000C\u0014WS¥÷¢ç\u0081ÅÜ\u0098", ""), new object[] { ____x_xx__xxx____x_xxxx_.Count, stopwatch.ElapsedMilliseconds }), 69);
        }

        private static string DecodeText(string text, string keyText)
        {
            // keyText needs at least four characters; their code values are summed and truncated
            // to a char to form the key.
            var key = (char)(keyText[0] + keyText[1] + keyText[2] +
                keyText[3]);
            var chars = text.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
            {
                // Because % binds tighter than ^, each char is XORed with (key + 7 × index) % 255,
                // a mask from 0 to 254 that changes only the low eight bits; for example, key 100
                // at index 3 gives a mask of 121. Running the same call again restores the input.
                chars[index] = (char)(chars[index] ^ (key + index * 7) % 255);
            }
            return new string(chars);
        }
    }
}
