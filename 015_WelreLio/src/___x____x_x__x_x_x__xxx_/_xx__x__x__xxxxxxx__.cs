/*
 * Shows a filterable tree as a flat list. Nodes are flattened in pre-order into items carrying an
 * integer level, and each edit-box change re-filters the full list. A filter keeps matching items
 * with all their descendants, the chain of ancestors above them, and every item with an empty
 * Guid. The result goes to the display method, then a selection is restored. Subclasses supply the
 * default interaction and checked state, and literal strings are stored encoded and decoded by a
 * small XOR routine.
 */
using System;
using Xwt;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_;
using System.Collections.Generic;
using WelreLio.___x_xxx_x__x_x_____xxx;
using WelreLio._xx_xx_x__xx______x____x;

namespace WelreLio.___x____x_x__x_x_x__xxx_
{
    public abstract class _xx__x__x__xxxxxxx__ : ___xx____x__x___x__x_
    {
        /// <summary>
        /// Base level: reaching a kept item at or below it ends ancestor climbing, and
        /// GetDescendants gives this level to a parent that has none.
        /// </summary>
        protected int _xxx_x_x_xx___x__xxxxxx;

        protected _x_x_xx_x__xxx__xxx_x__ ______x___xx_x_x_______x;

        protected __x_xx____x_xxx__xx_x_xx __x__x_x__x__xx_x__xx__x;

        /// <summary>
        /// Full, unfiltered flat list in pre-order; every filter pass reads from it, never from the
        /// shown list.
        /// </summary>
        protected List<_x_x_xx_x__xxx__xxx_x__> __x___xxxx____xx___x_xx_;

        protected bool _xx__xxx__xx__xx_xx_x_;

        protected abstract bool IsChecked(__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx thought);

        protected abstract __xx_xxx__x_xx__x__xxx DefaultInteration
        {
            get;
        }

        public _xx__x__x__xxxxxxx__(Widget owner, Rectangle bounds, WindowFrame ownerWindow, __x_xx____x_xxx__xx_x_xx brain, string title)
            : base(owner, bounds, ownerWindow, brain, null, true, title, true, true, true)
        {
            __x__x_x__x__xx_x__xx__x = brain;
        }

        /// <summary>
        /// The key needs at least four characters; their sum, truncated to a char, seeds a mask
        /// that grows by 7 per position modulo 255. E.g. with seed 400, char 0 is XORed with 145
        /// and char 1 with 152. Running it again with the same key restores the input.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        public bool __xx_xx__xx_x_x_x____xx
        {
            get
            {
                // True when the full list is empty, whatever the current filter shows.
                return __x___xxxx____xx___x_xx_.Count == 0;
            }
        }

        protected override void EditBoxChanged()
        {
            // The filter is lower-cased once here to match the lower-cased item text compared in
            // ApplyFilter.
            ApplyFilter(____xxx____x_x_x_x__.Text.ToLower());
        }

        private void ApplyFilter(string filter)
        {
            List<_x_x_xx_x__xxx__xxx_x__> matches = new List<_x_x_xx_x__xxx__xxx_x__>();
            // The suffix test runs before Trim, so it sees the filter exactly as typed.
            bool exactMatch = filter.EndsWith(DecodeString("e", "lÉ¸V\u0094\u0019"), StringComparison.OrdinalIgnoreCase);
            filter = filter.Trim();
            // A blank filter shows the full list and leaves the selection untouched.
            if (filter.Length == 0)
            {
                __xxxx_x__xxxxx__xx__x__(__x___xxxx____xx___x_xx_);
                return;
            }
            int includeLevel = int.MaxValue;
            _x_x_xx_x__xxx__xxx_x__ selected = null;
            int selectedIndex;
            // Walking backwards lets each kept child set includeLevel before its parent, which
            // precedes it in pre-order, is reached.
            for (int i = __x___xxxx____xx___x_xx_.Count - 1; i >= 0; i += -1)
            {
                bool include = false;
                _x_x_xx_x__xxx__xxx_x__ item = __x___xxxx____xx___x_xx_[i];
                bool isMatch = false;
                // Items with an empty Guid are always kept, except that kind when the flag is set;
                // they never count as matches.
                if (item._x_x_xxxx_xx_x_xx_x == Guid.Empty)
                {
                    include = true;
                    if (item._x__x__x_xx__xxx__x__xx == __x_x____x_x___xx__xx_.___x___xxxx__x___xxxx_xx && _xx__xxx__xx__xx_xx_x_)
                    {
                        include = false;
                    }
                }
                else
                {
                    if (exactMatch)
                    {
                        // In exact mode an item is kept when its text equals the filter or
                        // contains the filter followed by a decoded suffix.
                        include = item._xxxx_x_xx_x_xx__xxx__.ToLower().Contains(filter + DecodeString("g", "x=ªæ±Z_Sº9\u0017w")) || item._xxxx_x_xx_x_xx__xxx__.ToLower().Equals(filter);
                    }
                    else
                    {
                        include = item._xxxx_x_xx_x_xx__xxx__.ToLower().Contains(filter);
                    }
                    if (include)
                    {
                        // Because the walk runs backwards, selected ends as the first match in
                        // list order.
                        selected = item;
                        isMatch = true;
                    }
                }
                // A non-matching item is still kept when its level equals includeLevel, which
                // makes it the nearest preceding item one level up, i.e. an ancestor.
                include = (include || (item.___xxxxx__xxx___x__xxx.HasValue && item.___xxxxx__xxx___x__xxx.Value == includeLevel));
                if (isMatch)
                {
                    // A match keeps its whole subtree. Removing first avoids duplicating
                    // descendants already added, and the reverse keeps them in forward order after
                    // the final Reverse.
                    List<_x_x_xx_x__xxx__xxx_x__> descendants = GetDescendants(item);
                    foreach (_x_x_xx_x__xxx__xxx_x__ descendant in descendants)
                    {
                        matches.Remove(descendant);
                    }
                    descendants.Reverse();
                    matches.AddRange(descendants);
                }
                if (include)
                {
                    matches.Add(item);
                    if (item.___xxxxx__xxx___x__xxx.HasValue)
                    {
                        // Example: [A0, B1, C2, D1], base level 0, only C matches. D is skipped, C
                        // sets includeLevel 1, B is kept and sets 0, and A is kept and resets it;
                        // after Reverse the result is A, B, C.
                        if (item.___xxxxx__xxx___x__xxx.Value > _xxx_x_x_xx___x__xxxxxx)
                        {
                            includeLevel = item.___xxxxx__xxx___x__xxx.Value - 1;
                            continue;
                        }
                    }
                    // A kept item at or below the base level, or one without a level, ends the
                    // ancestor chain.
                    includeLevel = int.MaxValue;
                }
            }
            matches.Reverse();
            selectedIndex = matches.IndexOf(selected);
            // When no match was found, the remembered item is selected instead if it survived the
            // filter.
            if (selectedIndex == -1 && ______x___xx_x_x_______x != null && matches.IndexOf(______x___xx_x_x_______x) != -1)
            {
                selectedIndex = matches.IndexOf(______x___xx_x_x_______x);
            }
            // An empty result is replaced by one placeholder item; selectedIndex is already -1
            // here, so nothing gets selected.
            if (matches.Count == 0)
            {
                matches.Add(new _x_x_xx_x__xxx__xxx_x__(__xx_xxx__x_xx__x__xxx._x__x__x___xx__x_xx___x, __x_x____x_x___xx__xx_._x_xxx___xxxx___x_x__x_, __xx_x___x__x__x_xx_x._x_xxx_x__x__x___x___x, default(__xx_xxxxx___xxxx_x__x_.__xx___x_x_x__x__xx__x_x))
                {
                    __x__xx_xxx_x_xx____xxx = _x___xx__x_____x__xxxxxx.GetText(DecodeString("\u00023.\u0017\n\u0015\u001C®ÉáØý×ÉÙÝÌ", "/ò\u0094\u0098i[Î\u009CÅ¸\u000C³1?Ýlñc)"), 0, false)
                });
            }
            __xxxx_x__xxxxx__xx__x__(matches);
            if (selectedIndex != -1)
            {
                _x_xx__xx_xx_______x(____x_x_x__xxxx___xx__[selectedIndex]);
            }
        }

        private List<_x_x_xx_x__xxx__xxx_x__> GetDescendants(_x_x_xx_x__xxx__xxx_x__ parent)
        {
            // The parent must be in the full list, otherwise an exception is thrown.
            int index = __x___xxxx____xx___x_xx_.IndexOf(parent);
            if (index == -1)
            {
                throw new Exception(DecodeString("`ziUa[SP\0*&8@\u000E\u001DU\u0012ìþ±ûðÈÙÕÒ¬¬´÷·\u008BÌ\u009F\u0093q}TvjD", "ß%I½\u001As]/\u0084"));
            }
            int? parentLevel = __x___xxxx____xx___x_xx_[index].___xxxxx__xxx___x__xxx;
            if (!parentLevel.HasValue)
            {
                // A parent without a level is treated as being at the base level.
                parentLevel = _xxx_x_x_xx___x__xxxxxx;
            }
            List<_x_x_xx_x__xxx__xxx_x__> list = new List<_x_x_xx_x__xxx__xxx_x__>();
            int i = index + 1;
            while (true)
            {
                if (i == __x___xxxx____xx___x_xx_.Count)
                {
                    break;
                }
                int? level = __x___xxxx____xx___x_xx_[i].___xxxxx__xxx___x__xxx;
                // Stops at the first item with no level or one not deeper than the parent, which
                // in pre-order marks the end of the subtree.
                if (!level.HasValue || level.Value <= parentLevel.Value)
                {
                    break;
                }
                list.Add(__x___xxxx____xx___x_xx_[i]);
                i++;
            }
            return list;
        }

        /// <summary>
        /// Recursively flattens nodes in pre-order, appending each node's children right after it
        /// at level + 1. The level logic in ApplyFilter and GetDescendants depends on this order.
        /// </summary>
        protected void _xxx_x_x__x_xxxxx_____x(List<_x_x_xx_x__xxx__xxx_x__> items, List<___x_xxx_x__x_x_____xxx.___x___xx_x_x_x_x_x_x___<__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx>> nodes, int level)
        {
            foreach (___x_xxx_x__x_x_____xxx.___x___xx_x_x_x_x_x_x___<__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx> node in nodes)
            {
                _x_x_xx_x__xxx__xxx_x__ item = new _x_x_xx_x__xxx__xxx_x__(DefaultInteration, __x_x____x_x___xx__xx_._x_xxx___xxxx___x_x__x_, __xx_x___x__x__x_xx_x._____xxxxx__xxxxxx_xxx_, default(__xx_xxxxx___xxxx_x__x_.__xx___x_x_x__x__xx__x_x));
                item._xxxx_x_xx_x_xx__xxx__ = node.__x___x_x_xxxx___xxx_xx._xx___x_xx_xxx__xxx_xx__;
                if (node.__x___x_x_xxxx___xxx_xx.__xxxxx____xx____x__x_xx.HasValue)
                {
                    // Colors are converted only when present; otherwise the item's color fields
                    // are left unset.
                    item.__x_x____xx___x__xx_x = new Color?(_x_x_x__xxx__x___x_x_.____x__x_x_x__x____xxxx_(node.__x___x_x_xxxx___xxx_xx.__xxxxx____xx____x__x_xx.Value));
                }
                if (node.__x___x_x_xxxx___xxx_xx.___xx_x__x__x_xxx__xxxxx.HasValue)
                {
                    item.___xxx__x__x__x_x_x____x = new Color?(_x_x_x__xxx__x___x_x_.____x__x_x_x__x____xxxx_(node.__x___x_x_xxxx___xxx_xx.___xx_x__x__x_xxx__xxxxx.Value));
                }
                // The same value goes to one of two fields, chosen by the enum being 1 or its
                // default; any other value sets neither.
                if (node.__x___x_x_xxxx___xxx_xx.___x_____xxxxxx__x___xx_._xx_xx___x___x____xxx___ == (__xx_xxxxx___xxxx_x__x_._xx__x_xx__x_xx__xxxxx)1)
                {
                    item.___x_xx_xxxxx_xx__x_ = node.__x___x_x_xxxx___xxx_xx.___x_____xxxxxx__x___xx_._x_______x____xxx___x___;
                }
                else if (node.__x___x_x_xxxx___xxx_xx.___x_____xxxxxx__x___xx_._xx_xx___x___x____xxx___ == default(__xx_xxxxx___xxxx_x__x_._xx__x_xx__x_xx__xxxxx))
                {
                    item._xxx_xx__xxxx______xx_x_ = node.__x___x_x_xxxx___xxx_xx.___x_____xxxxxx__x___xx_._x_______x____xxx___x___;
                }
                item.__x__xx_xxx_x_xx____xxx = item._xxxx_x_xx_x_xx__xxx__;
                item._xx_x__xx_______x__x__x_ = node.__x___x_x_xxxx___xxx_xx.Kind;
                item.___xxxxx__xxx___x__xxx = new int?(level);
                item._x_x_xxxx_xx_x_xx_x = ((__xx_xxxxx___xxxx_x__x_.__xxx__xx_xxxxxxxxx_____)node.__x___x_x_xxxx___xxx_xx).Id;
                // The subclass is asked for the checked state only in these two interaction modes.
                if (DefaultInteration == __xx_xxx__x_xx__x__xxx.___x_x_xx_xxxxx_xx_xxx_x || DefaultInteration == __xx_xxx__x_xx__x__xxx.__xx_xxxx_x_____xx__xxx_)
                {
                    item.___xx_xxx__x__x_x__xxxx = IsChecked(node.__x___x_x_xxxx___xxx_xx);
                }
                items.Add(item);
                _xxx_x_x__x_xxxxx_____x(items, node._xxx___xxx_xxx_x______xx, level + 1);
            }
        }

        protected static readonly ___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.ILogger _xx_xxxx___xx____x_x__x = ___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x._xx_x_x__xxx____x_x__.GetLogger(DecodeString("!\u0014æÈãùöÈ\u0083ðÞ±¢¤¸®Ë¤\u009A\u009FphbtvLORV\u0015  #:\u000C\u001F\u0001)ï÷áãùÑ", ""));
    }
}
