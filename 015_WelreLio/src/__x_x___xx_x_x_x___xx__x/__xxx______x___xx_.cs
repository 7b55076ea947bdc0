/*
 * Builds the list of entries for a picker window. Optional fixed "Local inbox" and "New Thought"
 * items come first. The list then goes to _x____xx___xxx___xxx_x together with items from a data
 * source and an index that is 0 when the inbox item is present and -1 otherwise. The constructor
 * stores its two flags and the preselected id before calling the build method, which reads all
 * three. An item counts as selected when its Id equals the stored id. The list count and elapsed
 * milliseconds are logged twice, before and after _x_xx_xx_x__x__xxx___x_ processes the list.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using WelreLio._xxxxx_xxxx__x_xx____x;
using WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x;
using WelreLio._x__xx_____x____xx_xx_x_;
using WelreLio._xxxxx_xxxx__x_xx____x._x_xxxx_____xx_xxx_;
using WelreLio._xxxxx_xxxx__x_xx____x._xx____x;
using WelreLio._x_x_xxx__x____x_xx_xx;
using Xwt;

namespace WelreLio.__x_x___xx_x_x_x___xx__x
{
    public class __xxx______x___xx_ : _xxx___x___x____x_xx_x_
    {
        bool includeInbox;
        bool includeNewThought;
        /// <summary>
        /// Null means nothing is preselected, and in that case the inbox item, when present, is
        /// marked as the selected one.
        /// </summary>
        Guid? selectedId;

        public __xxx______x___xx_(
            Widget owner,
            Rectangle bounds,
            WindowFrame parentFrame,
            ____x_____xx_x_x_xx___xx context,
            Guid? selectedId,
            bool includeInbox,
            bool includeNewThought,
            string title
        ) : base(
            owner,
            bounds,
            parentFrame,
            context,
            title
        )
        {
            this.includeInbox = includeInbox;
            this.includeNewThought = includeNewThought;
            this.selectedId = selectedId;

            // Must run after the three assignments above, because the build reads includeInbox,
            // includeNewThought and selectedId.
            this._x_x___x__xx_x_xx__x__x();
        }

        protected override bool _x___xxx_xx_x__xxx_x___x(_x_x__xxxx_xxxx_____x item)
        {
            // The cast throws InvalidCastException for any item that is not a
            // _x___xx___x___x_x_x___x_, so every item checked here must be of that type.
            Guid id = ((_x___xx___x___x_x_x___x_) item).Id;
            // Comparing a Guid with a null Guid? yields false, so with no selectedId no item
            // matches.
            return id == selectedId;
        }

        protected override ____x_x_x_x_x___x__x_x__ ____x_x_x__xxxx__x_xx_
        { get { return ____x_x_x_x_x___x__x_x__._x__x_xxx__x_x__xx_x___x; } }

        public void _x_x___x__xx_x_xx__x__x()
        {
            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();

            _xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x___x_x_x__x___x_xxxxx.__x_____xxx_xxx___x___ source = ___xx__x_x_xxx_x___xxx._____x____x_x_____x_x__x();

            __x_____xx_x_x_x___xx_xx = new List<__x_xx_xxx___x_xx_xxx___>();
            // This is 0 when the inbox item will fill the first slot and -1 when there is none;
            // the New Thought item and _x____xx___xxx___xxx_x both receive this value.
            __x__x___xxxxx_x_xxxx__ = includeInbox ? 0 : -1;

            if (includeInbox)
            {
                __x_____xx_x_x_x___xx_xx.Add(new __x_xx_xxx___x_xx_xxx___(
                    ____x_x_x_x_x___x__x_x__._x__x_xxx__x_x__xx_x___x,
                    _x_x____xxx_xx__xxxx___x._x____xx_____x_xxxx__x__,
                    _x______xx_________xx_x_.__xx___xxxxxx____x___xxx,
                    _xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.___x__xx_xxxxxxxxxxxx_x.__x____xx_x_x__xx______)
                {
                    _____x____x____xxxxxx___ = _xxx_xx_x_x__xx__x_____x.GetText("Local inbox", 0, false)
                });

                // At this point the only entry is the inbox item at index 0, so it alone gets the
                // selected flag.
                if (!selectedId.HasValue)
                    __x_____xx_x_x_x___xx_xx[0]._xxxxx___xxxxxxx_xx__x_ = true;
            }

            if (includeNewThought)
            {
                // The item is kept in a field as well as added to the list, so it stays reachable
                // after the build.
                ______xxxxx___xxxx_x___x = new __x_xx_xxx___x_xx_xxx___(
                    ____x_x_x_x_x___x__x_x__._x__x_xxx__x_x__xx_x___x,
                    _x_x____xxx_xx__xxxx___x._x____xx_____x_xxxx__x__,
                    _x______xx_________xx_x_._x___x___xxxx__xx__x__,
                    _xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.___x__xx_xxxxxxxxxxxx_x.__x____xx_x_x__xx______)
                {
                    _____x____x____xxxxxx___ = _xxx_xx_x_x__xx__x_____x.GetText("New Thought", 0, false),
                    __xx_______x___x___x_xx = __x__x___xxxxx_x_xxxx__
                };
                __x_____xx_x_x_x___xx_xx.Add(______xxxxx___xxxx_x___x);
            }
            // The third argument is the inbox index set above.
            _x____xx___xxx___xxx_x(__x_____xx_x_x_x___xx_xx,
                ((_x__x_xxxxx__xxx__x_xx__<_x_x__xxxx_xxxx_____x>)
                ((_xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x___x_x_x__x___x_xxxxx.___xxx___xx___xxx_xx_x<_x_x__xxxx_xxxx_____x>) source)
                    ._xxxx___x__xx_xx_xxxxx_)._xx__xx__xx_x__xx_x____,
                __x__x___xxxxx_x_xxxx__);
            _xxx___x___x____x_xx_x_.__x_______xxx___x__xxx_._x_____xx______xx_x__x_x(
                ___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(
                    DecodeString("\u0001k\u007F^3", "\a\u0006\u0018]pY+\u0005\u0014bT-8\a"),
                    new object[] { __x_____xx_x_x_x___xx_xx.Count, stopwatch.ElapsedMilliseconds }),
                62);

            // Both log calls read the same running stopwatch, so the second figure covers this
            // call plus everything before it.
            _x_xx_xx_x__x__xxx___x_(__x_____xx_x_x_x___xx_xx);

            _xxx___x___x____x_xx_x_.__x_______xxx___x__xxx_._x_____xx______xx_x__x_x(
                ___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(
                    DecodeString("¡ê$(±", "þÛ¯%Ý"),
                    new object[] { __x_____xx_x_x_x___xx_xx.Count, stopwatch.ElapsedMilliseconds }),
                65);
        }

        /// <summary>
        /// The seed is the sum of the key's first four chars, so a shorter key throws
        /// IndexOutOfRangeException. Each char is XORed with (seed + index * 7) % 255, a value from
        /// 0 to 254. For a seed of 300, index 0 uses 45 and index 1 uses 52.
        /// </summary>
        static string DecodeString(string encoded, string key)
        {
            var seed = (char) (key[0] + key[1] +
                               key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
                chars[index] =
                    (char) (chars[index] ^
                            ((seed +
                              (index * 7)) % 255));
            return new string(chars);
        }
    }
}
