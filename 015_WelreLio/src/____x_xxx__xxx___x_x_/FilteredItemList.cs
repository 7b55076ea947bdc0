/*
 * Keeps a flat, depth-first list of items built from a node tree and narrows it to the items whose
 * text contains a typed filter. Each match also brings its ancestors and its whole subtree.
 * AddItems walks the nodes recursively and appends each item before its children, recording its
 * nesting level, so a node's subtree always follows it in one contiguous run of _allItems.
 * ApplyFilter scans that list backwards, using the levels to pull in ancestors and GetDescendants
 * to pull in subtrees, then reverses the result back into list order, passes it to
 * `_xx__x___x_x__x___x_xxx` and selects an entry. Subclasses supply the item style and the
 * per-node flag.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Xwt;
using Xwt.Drawing;
using WelreLio.____x_xxx_x_xxxxxxxx_x___;
using WelreLio.___x__x_xx_x___x___xxx;
using WelreLio.____xx_x_xxxxx_xxxxx___;
using WelreLio.___x_xx_x___x_x__xx___;
using WelreLio.__xxx___x_x_x______;
using WelreLio.__xxxx_x_x_____x___x_x_;
using WelreLio.__xx_x__x__x_x_x___xx_x;
using WelreLio._xxxxxx___xxx____xx_x__x;
using WelreLio._x__x____xx_xxxxx__xx__x.__xxx_xx_x__x____x;
using WelreLio._xx_x__x__x_x__x_x_xx._x____x_xx_x_x_x____;
using WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___;
using WelreLio._x__x____xx_xxxxx__xx__x.____x_xx__x_;
using WelreLio.__x___x__xxxxx___x__x_.__xxxx___xxx_x;
using WelreLio;

namespace WelreLio.____x_xxx__xxx___x_x_
{
    /// <summary>
    /// ApplyFilter and IsEmpty read _allItems directly, so a subclass has to assign it before
    /// either is used.
    /// </summary>
    public abstract class FilteredItemList : ____x_xx_x_x_x_____xxxx
    {
        /// <summary>
        /// Nesting level treated as the top: ancestor collection stops at it, and GetDescendants
        /// uses it for a parent that has no level.
        /// </summary>
        protected int _baseLevel;

        /// <summary>
        /// Item that stays selected after filtering when nothing matched but this item is still in
        /// the result.
        /// </summary>
        protected __xx__x__x_x____xxxxxx_ _currentItem;

        protected WelreLio.____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__ _context;

        protected List<__xx__x__x_x____xxxxxx_> _allItems;

        /// <summary>
        /// When true and a filter is active, items with an empty id and the
        /// `_xxxx_x__x_x_xx__xxx____` kind are left out; other empty-id items are kept.
        /// </summary>
        protected bool _hideSpecialItems;

        protected abstract ____x_xxxxx______x___xx ItemStyle { get; }

        public bool IsEmpty
        {
            get
            {
                return _allItems.Count == 0;
            }
        }

        public FilteredItemList(Widget parent, Rectangle bounds, WindowFrame frame, WelreLio.____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__ context, string title)
            : base(parent, bounds, frame, context, null, true, title, true, true, true)
        {
            _context = context;
        }

        protected abstract bool GetItemFlag(___x_xx_x___xxx_x__xxxx_._xxxx_____xx____xxx thought);

        /// <summary>
        /// Lowercases the filter text from `__xxx_xxxx_x_x__________` so it compares with the
        /// lowercased item text in ApplyFilter.
        /// </summary>
        protected override void __x___x_x_xxxx____xx___x()
        {
            ApplyFilter(__xxx_xxxx_x_x__________.Text.ToLower());
        }

        private void ApplyFilter(string filter)
        {
            List<__xx__x__x_x____xxxxxx_> result = new List<__xx__x__x_x____xxxxxx_>();
            // The suffix test runs before Trim and ignores case, so it sees the raw filter text;
            // when it holds, the stricter comparison below replaces the plain substring test.
            bool exactMatch = filter.EndsWith(Unscramble("¦", "ëIdì­\u0082Ó_\u0085"), StringComparison.OrdinalIgnoreCase);
            filter = filter.Trim();
            // A blank or all-whitespace filter shows every item unchanged and leaves the selection
            // alone.
            if (filter.Length == 0)
            {
                _xx__x___x_x__x___x_xxx(_allItems);
                return;
            }
            // Level of the ancestor still owed to the last kept item; int.MaxValue means none is
            // owed.
            int parentLevel = int.MaxValue;
            __xx__x__x_x____xxxxxx_ lastMatch = null;
            // Walking backwards means an item's ancestors are reached after it. Example with A(0),
            // B(1), C(2), D(1), base level 0 and only C matching: D is skipped; C is added and
            // sets parentLevel to 1; B has level 1, so it is added and sets parentLevel to 0; A is
            // then added and resets it. That gives C, B, A, which reverses to A, B, C.
            for (int i = _allItems.Count - 1; i >= 0; i--)
            {
                bool include = false;
                __xx__x__x_x____xxxxxx_ item = _allItems[i];
                bool matched = false;
                // Items with an empty id are never tested against the filter and are kept whatever
                // it says, unless _hideSpecialItems drops them.
                if (item._xx_x_x___x___xx_xxxx_x_ == Guid.Empty)
                {
                    include = true;
                    if (item._x_xxx___xxxxx___x_xxxx_ == ___xxx_x_x_x_xxx_x_x__xx._xxxx_x__x_x_xx__xxx____ && _hideSpecialItems)
                    {
                        include = false;
                    }
                }
                else
                {
                    if (exactMatch)
                    {
                        include = (item._x_xx__x___x_xxx_xxxxx__.ToLower().Contains(filter + Unscramble("t", "qqL%K")) || item._x_xx__x___x_xxx_xxxxx__.ToLower().Equals(filter));
                    }
                    else
                    {
                        include = item._x_xx__x___x_xxx_xxxxx__.ToLower().Contains(filter);
                    }
                    if (include)
                    {
                        // Because the scan runs backwards, the value left here at the end is the
                        // earliest match in list order.
                        lastMatch = item;
                        matched = true;
                    }
                }
                // A non-matching item is still kept if its level is the one owed to a kept item
                // after it, which in depth-first order is that item's parent.
                include = include || (item._x__xxxxxxx_x_x__xx__x_.HasValue && item._x__xxxxxxx_x_x__xx__x_.Value == parentLevel);
                if (matched)
                {
                    // Descendants that were already added as matches or as ancestors are removed
                    // first, so none appears twice. They are appended in reverse so the final
                    // Reverse puts them back in list order below the item.
                    List<__xx__x__x_x____xxxxxx_> descendants = GetDescendants(item);
                    foreach (__xx__x__x_x____xxxxxx_ descendant in descendants)
                    {
                        result.Remove(descendant);
                    }
                    descendants.Reverse();
                    result.AddRange(descendants);
                }
                if (include)
                {
                    result.Add(item);
                    // Only levels above _baseLevel ask for a parent; a kept item at or below it,
                    // or with no level, clears what is owed.
                    if (item._x__xxxxxxx_x_x__xx__x_.HasValue && item._x__xxxxxxx_x_x__xx__x_.Value > _baseLevel)
                    {
                        parentLevel = item._x__xxxxxxx_x_x__xx__x_.Value - 1;
                        continue;
                    }
                    parentLevel = int.MaxValue;
                }
            }
            // Undoes the backward build so the result follows _allItems order.
            result.Reverse();
            int selectIndex = result.IndexOf(lastMatch);
            // lastMatch is in the result whenever any item matched, so this fallback only applies
            // when nothing matched.
            if (selectIndex == -1 && _currentItem != null && result.IndexOf(_currentItem) != -1)
            {
                selectIndex = result.IndexOf(_currentItem);
            }
            // With nothing to show, a single placeholder with localized text from GetText is
            // listed; selectIndex is already -1 here, so nothing gets selected.
            if (result.Count == 0)
            {
                result.Add(new __xx__x__x_x____xxxxxx_(____x_xxxxx______x___xx._x_xxx_x__x__x__x___x_xx, ___xxx_x_x_x_xxx_x_x__xx._xxxx_xxxxx_xxxxxx___x_x, ___xxx_x_x___x_x_____.___x___x__x_x__xx_x__xxx, new WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxx___x__xx__xxx___x())
                {
                    ____xxx_x_x_x_xx___x__x = WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(Unscramble("", "¸Z~\u0082Ìj\u001Bu"), 0, false)
                });
            }
            _xx__x___x_x__x___x_xxx(result);
            // The index was taken from result, so selection relies on `_x_x_x_xxx__x_x___x____`
            // holding the entries in the same order.
            if (selectIndex != -1)
            {
                __x_x_xx_xxx___x_x___x_(_x_x_x_xxx__x_x___x____[selectIndex]);
            }
        }

        /// <summary>
        /// Returns the contiguous run after parent whose levels are greater than parent's, which in
        /// the depth-first list is exactly its subtree. It throws if parent is not in _allItems and
        /// treats a missing parent level as _baseLevel. It stops at the first following item that
        /// has no level or is not deeper. Example: for B(1) in A(0), B(1), C(2), E(2), D(1), it
        /// returns C and E and stops at D.
        /// </summary>
        private List<__xx__x__x_x____xxxxxx_> GetDescendants(__xx__x__x_x____xxxxxx_ parent)
        {
            int index = _allItems.IndexOf(parent);
            if (index == -1)
            {
                throw new System.Exception(Unscramble("", "/3\u000ErP½õ¢\"õ\u0092ÅQ"));
            }
            int? parentLevel = _allItems[index]._x__xxxxxxx_x_x__xx__x_;
            if (!parentLevel.HasValue)
            {
                parentLevel = _baseLevel;
            }
            List<__xx__x__x_x____xxxxxx_> list = new List<__xx__x__x_x____xxxxxx_>();
            for (int i = index + 1; i != _allItems.Count; i++)
            {
                int? level = _allItems[i]._x__xxxxxxx_x_x__xx__x_;
                if (!level.HasValue || level.Value <= parentLevel.Value)
                {
                    break;
                }
                list.Add(_allItems[i]);
            }
            return list;
        }

        /// <summary>
        /// Appends one item per node, then recurses into the node's children with level + 1, so
        /// each subtree lands right after its root. Optional values are copied only when present.
        /// The web-address or image value goes to one of two fields depending on the node's
        /// attachment kind. GetItemFlag is consulted only for the two styles checked below.
        /// </summary>
        protected void AddItems(List<__xx__x__x_x____xxxxxx_> items, List<WelreLio._xx_x__x__x_x__x_x_xx._x____xx______xx__x___x<___x_xx_x___xxx_x__xxxx_._xxxx_____xx____xxx>> nodes, int level)
        {
            foreach (WelreLio._xx_x__x__x_x__x_x_xx._x____xx______xx__x___x<___x_xx_x___xxx_x__xxxx_._xxxx_____xx____xxx> node in nodes)
            {
                __xx__x__x_x____xxxxxx_ item = new __xx__x__x_x____xxxxxx_(ItemStyle, ___xxx_x_x_x_xxx_x_x__xx._xxxx_xxxxx_xxxxxx___x_x, ___xxx_x_x___x_x_____.__xxxx_x_x_xx_xx_x_xx_x, new WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxx___x__xx__xxx___x());
                item._x_xx__x___x_xxx_xxxxx__ = node.___x____xxx_x__x_x____xx.___x__xx____xxxxx_xxxx;
                if (node.___x____xxx_x__x_x____xx._xx_x__x_____x__x_.HasValue)
                {
                    item._xxxx_x__x____xx_xx___xx = _xx__x_x__xx_x_____x_x_.___x_xxxxx_x_x_xxx__x__x(node.___x____xxx_x__x_x____xx._xx_x__x_____x__x_.Value);
                }
                if (node.___x____xxx_x__x_x____xx.__xx_x____x__x_x____xxxx.HasValue)
                {
                    item._x_x___x__xxx__xxxx___x = _xx__x_x__xx_x_____x_x_.___x_xxxxx_x_x_xxx__x__x(node.___x____xxx_x__x_x____xx.__xx_x____x__x_x____xxxx.Value);
                }
                if (node.___x____xxx_x__x_x____xx._x__xxx_xxx_x_xxxx___x_.___x______xx__x_x___xx_x == ___x_xx_x___xxx_x__xxxx_._x_xx_x_xxxxx__xx_x_x_x.AttachContentFromWebAddress)
                {
                    item.__xx__xx__xxx_x_x___x___ = node.___x____xxx_x__x_x____xx._x__xxx_xxx_x_xxxx___x_._x__xxxxx___xx_x_xx_xxx_;
                }
                else if (node.___x____xxx_x__x_x____xx._x__xxx_xxx_x_xxxx___x_.___x______xx__x_x___xx_x == ___x_xx_x___xxx_x__xxxx_._x_xx_x_xxxxx__xx_x_x_x.AttachImage)
                {
                    item.___xx__xxxxx_x_______x__ = node.___x____xxx_x__x_x____xx._x__xxx_xxx_x_xxxx___x_._x__xxxxx___xx_x_xx_xxx_;
                }
                item.____xxx_x_x_x_xx___x__x = item._x_xx__x___x_xxx_xxxxx__;
                item._x__xx__________xx_x__ = node.___x____xxx_x__x_x____xx.Kind;
                item._x__xxxxxxx_x_x__xx__x_ = level;
                // The cast throws InvalidCastException if the node's `___x____xxx_x__x_x____xx` is
                // not a `_xx___x_xxx_______x_x__`; ApplyFilter tests this id against Guid.Empty.
                item._xx_x_x___x___xx_xxxx_x_ = ((___x_xx_x___xxx_x__xxxx_._xx___x_xxx_______x_x__)node.___x____xxx_x__x_x____xx).Id;
                if (ItemStyle == ____x_xxxxx______x___xx.__x____x__xx____x__xx || ItemStyle == ____x_xxxxx______x___xx._xx_x_x__x_x__x___xxx__x)
                {
                    item._xx__xx__x_____x_x_xx_x_ = GetItemFlag(node.___x____xxx_x__x_x____xx);
                }
                items.Add(item);
                AddItems(items, node.__xxx_xxx_xxxx_________x, level + 1);
            }
        }

        /// <summary>
        /// Sums the first four key characters into a seed, so the key needs at least four and the
        /// sum wraps as a char. Each character is then XORed with (seed + 7 × index) mod 255,
        /// because % binds tighter than ^. Running it again with the same key restores the input.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ (seed + i * 7) % 255);
            }
            return new string(array);
        }

        /// <summary>
        /// Shared by all subclasses; its logger name is produced by Unscramble when the type is
        /// initialized.
        /// </summary>
        protected static readonly WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.ILogger Log = WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__x__x__x_xxx_xxxx_x_x__.GetLogger(Unscramble("¯koSj~OC\u001A\u007F':;#1\u0015B;\u0013äúîäþÌÂÑØ¬\u0093¦º©\u0084\u0082\u0085\u008BPh~zjFX", "á\u008E-^tÕ¤Hg"));
    }
}
