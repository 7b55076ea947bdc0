/*
 * Builds a checkable list for choosing one entity by Guid, optionally headed by a "none" entry and
 * followed by an extra entry. The constructor stores the selection and both flags and then calls
 * LoadItems at once, so those fields must be set before that call. LoadItems rebuilds the item
 * list from scratch and passes it, with a collection from the store returned by
 * ___xxxx_x_xxxx__x_xx_x_.__x__xxx_____x_x_x__xx_x(), to the inherited _xx_x_xx__x_xx_x___x__xx.
 * It then hands the list to ___x__xxxx__xxxxxx_xxx_ and logs the item count and elapsed
 * milliseconds before and after that step. IsChecked marks the item whose Id equals the stored
 * selection.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Xwt;

namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x
{
    public class EntitySelectionPopup : ___x_x__xx_x__xxx____xxx
    {
        private bool m_IncludeNone;
        private bool m_IncludeExtra;
        /// <summary>
        /// Null means nothing is selected: only the none entry, if present, starts checked, and
        /// IsChecked returns false for every entity.
        /// </summary>
        private Guid? m_SelectedId;

        public EntitySelectionPopup(Widget parent, Rectangle bounds, WindowFrame window, WelreLio._x______xxxx_x_x__x_xx_._x___xx_x__xx__x_xx_xx context, Guid? selectedId, bool includeNone, bool includeExtra, string title)
            : base(parent, bounds, window, context, title)
        {
            m_IncludeNone = includeNone;
            m_IncludeExtra = includeExtra;
            m_SelectedId = selectedId;
            LoadItems();
        }

        protected override bool IsChecked(WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.____xx__xx_x___x_xxxx_x_ item)
        {
            // The cast requires every item passed in to be a _xx__xx_xxxxx___xxxx_x; any other
            // item type throws InvalidCastException.
            var id = ((WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xx__xx_xxxxx___xxxx_x)item).Id;
            if (!m_SelectedId.HasValue)
            {
                return false;
            }
            return id == m_SelectedId.Value;
        }

        protected override _xx_xxxxx__xx_xxxx_x_x__ DefaultInteration
        {
            get { return _xx_xxxxx__xx_xxxx_x_x__._x_xxxx__x_xx_x__x___xx_; }
        }

        public void LoadItems()
        {
            var stopwatch = new Stopwatch();
            stopwatch.Start();
            var store = ___xxxx_x_xxxx__x_xx_x_.__x__xxx_____x_x_x__xx_x();
            _x_xxx_x_x__xx_x_xx___ = new List<_xx_xxxx_xx___xxx__xx__>();
            // This index is 0 when the none entry takes slot 0 and -1 otherwise. The same value
            // goes to the extra item and to _xx_x_xx__x_xx_x___x__xx, so it must be set before
            // both of them.
            ____xxxx_x___xxxxx_x_xxx = m_IncludeNone ? 0 : -1;
            if (m_IncludeNone)
            {
                _x_xxx_x_x__xx_x_xx___.Add(new _xx_xxxx_xx___xxx__xx__(
                    _xx_xxxxx__xx_xxxx_x_x__._x_xxxx__x_xx_x__x___xx_,
                    __xxx_xxxxx_xxxxxxx_x_x_.______x___x_x_xx___xxx__,
                    __xxx_xxxx__x____x_x_x.__xxxxx_xxxx___xx_x___x,
                    default(WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._x__xxxx_x_x___x_x_xxx__))
                {
                    ____xxxx____x___xx__ = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("Ìæ÷ñËÌ\u009Cí¨¨»²´\u0097º\u0083\u0097pb|auFY\u001FmQ24$>\u0006", "f\"#ÜÃ$"), 0, false)
                });
                // With no selection, the none entry is the one shown as checked.
                if (!m_SelectedId.HasValue)
                {
                    _x_xxx_x_x__xx_x_xx___[0]._x___x___xx__xx_xxx__xx = true;
                }
            }
            if (m_IncludeExtra)
            {
                _xxx___x_x_x__x__xx___x = new _xx_xxxx_xx___xxx__xx__(
                    _xx_xxxxx__xx_xxxx_x_x__._x_xxxx__x_xx_x__x___xx_,
                    __xxx_xxxxx_xxxxxxx_x_x_.______x___x_x_xx___xxx__,
                    __xxx_xxxx__x____x_x_x._x__xxxxxxx_xxx_xx_xx___,
                    default(WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._x__xxxx_x_x___x_x_xxx__))
                {
                    ____xxxx____x___xx__ = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode(")\u000E\u001C\u000C®ÉëâÈÚÚÔ", "7*\u0096l«J,²ªê}]"), 0, false),
                    __x_x__x_xxx_xx__xx__xxx = ____xxxx_x___xxxxx_x_xxx
                };
                // The extra item is also kept in its own field. When both flags are set, it sits
                // directly after the none entry.
                _x_xxx_x_x__xx_x_xx___.Add(_xxx___x_x_x__x__xx___x);
            }
            _xx_x_xx__x_xx_x___x__xx(_x_xxx_x_x__xx_x_xx___, store._x_x__x__xx___xx_x___x_x._____xx_x_x__x_________, ____xxxx_x___xxxxx_x_xxx);
            ___x_x__xx_x__xxx____xxx._x_xx__xxxxx__xx_x_xxx__.____xx_xxxx___xxxx_xxx(
                WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(
                    Decode("\u0089É|(fbxIX\u0012I/7;9=\u0017\u000F\u0015XR¦ö¥æ\u0082ÄÃ\u0099", ""),
                    new object[] { _x_xxx_x_x__xx_x_xx___.Count, stopwatch.ElapsedMilliseconds }),
                62);
            // Both log calls read the same stopwatch, so the second elapsed time includes the work
            // of ___x__xxxx__xxxxxx_xxx_.
            ___x__xxxx__xxxxxx_xxx_(_x_xxx_x_x__xx_x_xx___);
            ___x_x__xx_x__xxx____xxx._x_xx__xxxxx__xx_x_xxx__.____xx_xxxx___xxxx_xxx(
                WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(
                    Decode("9y-w7\u0011\t\u001E\t¡ìæåíÈÊËÜ¤çãõ§Ò\u0097Ñ\u0095s)", "ï\u00830\u009E"),
                    new object[] { _x_xxx_x_x__xx_x_xx___.Count, stopwatch.ElapsedMilliseconds }),
                65);
        }

        /// <summary>
        /// Each character is XORed with (seed + 7 * i) % 255, where seed is the sum of the first
        /// four key characters. Because % binds tighter than ^, a seed of 10 XORs the character at
        /// index 2 with 24. Running it twice with the same key returns the input.
        /// </summary>
        private static string Decode(string value, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = value.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
