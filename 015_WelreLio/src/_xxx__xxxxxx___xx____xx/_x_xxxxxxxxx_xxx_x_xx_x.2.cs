/*
 * Builds Xwt menu item lists from shared static state: a backward or forward navigation list over
 * an ordered set of entries, one item per open window, one item per tab in the current window, a
 * submenu of selectable `c` entries, and a submenu with one action plus a nested list. Each
 * Clicked handler captures values fixed while the menu is built, so a click acts on what was
 * chosen at build time. Several builders return null, or a parent with an empty submenu, when a
 * shared value is null or a static flag is set, so callers must handle those results.
 */
using Xwt;
using System.Linq;
using WelreLio;
using System;

using System.Runtime.InteropServices;
using System.Collections.Generic;
using WelreLio._xxxx__xxx_x___x__xx_xx;
using WelreLio._x_xxx__xx_xxx___;
namespace WelreLio._xxx__xxxxxx___xx____xx;

public partial class _x_xxxxxxxxx_xxx_x_xx_x
{
    /// <summary>
    /// When `t` is null the result holds only the item from `_x___x__xxxx__x_xxxx(context)`.
    /// Otherwise, with zero or one entry, it holds that same item alone; with more, it holds one
    /// parent item whose submenu starts with that item and then lists the entries from index 1 on.
    /// Index 0 is never shown as its own entry.
    /// </summary>
    static List<MenuItem> _xxx__x________x_x___xx_(_x____xx_x_xxxx_x__xx_ context, bool backwards)
    {
        var result = new List<MenuItem>();

        var t = ______x_xxx____xx__xx_xx._x_x__xx___xxx__x__xxx_;

        if (t != null)
        {
            var nk = t.__xx____x____x____x___();

            if (backwards)
            {
                var previous = nk.____x_xxx____x_x__xx;

                // `List.Reverse` works in place, so index 0 of the reversed order is paired with
                // offset -1, index 1 with -2, and so on.
                previous.Reverse();

                var items = new List<MenuItem>();

                // The offset counts down from -1, so three entries get -1, -2 and -3.
                var i = -1;
                for (var k = 0; k < previous.Count; k++)
                {
                    // The current offset is copied into `j` so that each handler keeps its own
                    // value. Capturing `i` would make every handler see the value left after the
                    // loop ends.
                    int j = i;
                    var title = previous[k]._____xxxxx__x__xx_xx_x;

                    var mnuThought = new MenuItem(
                        _x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(
                            _x___x_xx__xxxxxx__xxx_("&Thought", "§ÎÀ°I\u0098ì4\u000C½\u0003"),
                            new string[]
                            {
                                title
                            })); 

                    mnuThought.Clicked += (sender, args) => 
                    {
                        // The captured offset is passed to `t` before the label is built and the
                        // result is handed on.
                        t._xxx_x_x_x___xxxx_xxxxx_(j);

                        // An offset of -1 uses the entry title as the label. Any other offset uses
                        // its positive size plus a suffix, so -3 gives "3" followed by that
                        // suffix.
                        var level = j == -1 ? title : (-j) + _x___x_xx__xxxxxx__xxx_("]åèæðÏÉÝ", "ä\u0017{\u0006FÖ");

                        // The label text, two values read from `t`'s shared instance, `START` and
                        // `FIRST` go into `ch`, which the next step passes to the static handler.
                        var ch = _x_xxx__xx_xxx___._xxx__x_x_x__x_xx__x_x_x.___x_x_xx_x_xxxx_____x_x(
                            _x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(_x___x_xx__xxxxxx__xxx_("Previous", "\u000CãL\u0096ÆNìF"),
                            new string[]
                            {
                                level
                            }),
                            ______x_xxx____xx__xx_xx._x_x__xx___xxx__x__xxx_.__xx_xxxx__xxxx_x__xxx_,
                            ______x_xxx____xx__xx_xx._x_x__xx___xxx__x__xxx_._x_xxx_x__x_x_xxx__x____.____x_x__x_xx_xxx_xxxx_x,
                            _x_xxx__xx_xxx___._xxx__x_x_x__x_xx__x_x_x._x__x__xxx_x______x_xx_x.START,
                            _x_xxx__xx_xxx___.__x_______x__xxx_x__xxxx.FIRST);

                        __x__x_xx__x_x_xx___x_x._x__x______x__x__xxxx__.__xxxxx__xxxx____xx_x___(ch);
                    };

                    items.Add(mnuThought);

                    i--;
                }

                // Avoid a single item sub-menu so the first item goes directly somewhere

                if (items.Count <= 1)
                {
                    var m = _x___x__xxxx__x_xxxx(context);

                    result.Add(m);
                }
                else
                {
                    var mnuPrevious = new MenuItem(
                        _x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(
                            _x___x_xx__xxxxxx__xxx_("ÁöôÔ\u0086úØÙ«", "9_]\u0096ÔFg\u0002µC"), 0, false));

                    result.Add(mnuPrevious);

                    mnuPrevious.SubMenu = new _____x__xxxxx____xxx____();

                    var m = _x___x__xxxx__x_xxxx(context);

                    mnuPrevious.SubMenu.Items.Add(m);

                    // The loop starts at 1 because item `m` fills the first slot. With four
                    // entries, the submenu shows `m` and then entries 1 to 3.
                    for (var px = 1; px < items.Count; px++)
                    {
                        mnuPrevious.SubMenu.Items.Add(items[px]);
                    }
                }
            }
            else
            {
                var subsequent = nk.__xxxx_xxxx_xxx_xxxxx;

                var items = new List<MenuItem>();

                // Forward offsets count up from 1, so three entries get 1, 2 and 3.
                var i = 1;
                for (var k = 0; k < subsequent.Count; k++)
                {
                    var title = subsequent[k]._____xxxxx__x__xx_xx_x;

                    var mnuThought = new MenuItem(
                        _x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(
                            _x___x_xx__xxxxxx__xxx_("WtODQYZk\t73\u0015F=\u0013\u0019ë", "<ã§L\\òÊ\u009A\u009Bß4»"),
                            new string[]
                            {
                                title
                            }));


                    // The offset is copied after the item is created but before the handler, so
                    // each handler keeps its own value of `i`.
                    int j = i;

                    mnuThought.Clicked += (sender, args) =>
                    {
                        t._xxx_x_x_x___xxxx_xxxxx_(j);

                        // An offset of 1 uses the title. Any other offset is written as a count,
                        // so 3 gives "3 thoughts".
                        var level = j == 1 ? title : j + _x___x_xx__xxxxxx__xxx_(" thoughts", "");

                        var ch = _x_xxx__xx_xxx___._xxx__x_x_x__x_xx__x_x_x.___x_x_xx_x_xxxx_____x_x(
                            _x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(_x___x_xx__xxxxxx__xxx_("@qhQHWR\u0010\0(:.O:\n\u0012\u0012", "OXÞ\u0086OJ/\u008Fb&ÚC"),
                            new string[]
                            {
                               level
                            }),
                            ______x_xxx____xx__xx_xx._x_x__xx___xxx__x__xxx_.__xx_xxxx__xxxx_x__xxx_,
                            ______x_xxx____xx__xx_xx._x_x__xx___xxx__x__xxx_._x_xxx_x__x_x_xxx__x____.____x_x__x_xx_xxx_xxxx_x,
                            _x_xxx__xx_xxx___._xxx__x_x_x__x_xx__x_x_x._x__x__xxx_x______x_xx_x.START,
                            _x_xxx__xx_xxx___.__x_______x__xxx_x__xxxx.FIRST);

                        __x__x_xx__x_x_xx___x_x._x__x______x__x__xxxx__.__xxxxx__xxxx____xx_x___(ch);
                    };

                    items.Add(mnuThought);

                    i++;
                }

                // Avoid a single item sub-menu so the first item goes directly somewhere

                if (items.Count <= 1)
                {
                    var m = _x___x__xxxx__x_xxxx(context);

                    result.Add(m);
                }
                else
                {
                    var mnuSubsequent = new MenuItem(
                        _x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(
                            _x___x_xx__xxxxxx__xxx_("/\u000C\u001E\u0002P×é÷õ", ""), 0, false));

                    result.Add(mnuSubsequent);

                    mnuSubsequent.SubMenu = new _____x__xxxxx____xxx____();

                    var m = _x___x__xxxx__x_xxxx(context);

                    mnuSubsequent.SubMenu.Items.Add(m);

                    // As in the backward case, index 0 is left out because `m` already fills the
                    // first submenu slot.
                    for (var ax = 1; ax < items.Count; ax++)
                    {
                        mnuSubsequent.SubMenu.Items.Add(items[ax]);
                    }
                }
            }
        }
        else
            result.Add(_x___x__xxxx__x_xxxx(context));

        return result;
    }

    /// <summary>
    /// Adds one item per window in the shared collection. An item is checked when its window is the
    /// current one at build time, and clicking it calls `Present` on that window.
    /// </summary>
    static List<MenuItem> ___x__x_xxx__xx_xxx__xxx()
    {
        var result = new List<MenuItem>();

        foreach(var window in ______x_xxx____xx__xx_xx.__x_x_xxxxx__x____x_xx_)
        {
            var mi = _x__xxxxxxxxx____xx_xxx.____xx_x__x__xx_xxxxxxxx(window._x_xx_xxx_xxxxx____xxxxx._x__x_x_x_xxx_xx_x_x_x.__x_xxxx__xx__x___x__xx_, false);

            mi.Clicked += (sender, args) =>
            {
                window.Present();
            };

            mi.Checked = window == ______x_xxx____xx__xx_xx.___x__xx________xxx_xxx_;

            result.Add(mi);
        }

        return result;
    }

    /// <summary>
    /// Returns an empty list when there is no current window. Otherwise it adds one item per tab of
    /// that window, and clicking an item makes that tab the selected one.
    /// </summary>
    static List<MenuItem> __xx__x__xxx_xxx_xx_xx()
    {
        var result = new List<MenuItem>();

        if (______x_xxx____xx__xx_xx.___x__xx________xxx_xxx_ == null)
            return result;

        // The window is held in `wk` so that the handlers keep acting on this window even if the
        // shared current window changes later.
        var wk = ______x_xxx____xx__xx_xx.___x__xx________xxx_xxx_;

        foreach (var tab in wk._x_xx_xxx_xxxxx____xxxxx._x_xx__xxx_xx____xxx_._x__xxx_xxxxx_x_xx_xxxx)
        {
            var mi = _x__xxxxxxxxx____xx_xxx.____xx_x__x__xx_xxxxxxxx(tab.__x_xxxx__xx__x___x__xx_, false);

            mi.Clicked += (sender, args) =>
            {
                wk._x_xx_xxx_xxxxx____xxxxx._x__x_x_x_xxx_xx_x_x_x = tab;
            };

            // The check mark reflects the selection at build time only. It is not updated when a
            // click changes the selection.
            mi.Checked = tab == wk._x_xx_xxx_xxxxx____xxxxx._x__x_x_x_xxx_xx_x_x_x;

            result.Add(mi);
        }

        return result;
    }

    /// <summary>
    /// The parent item is created before the null check, but the method returns null when `t` is
    /// null. When the static flag is set, it returns the parent with an empty submenu without
    /// reading any entries.
    /// </summary>
    static MenuItem ____xxx__x_x_xx_x_x__xxx(_x____xx_x_xxxx_x__xx_ context)
    {
        var t = ______x_xxx____xx__xx_xx._x_x__xx___xxx__x__xxx_;

        var nm = new MenuItem(_x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(_x___x_xx__xxxxxx__xxx_("\u0019>\u000C\u001C^$\u001Fóé÷ÈÄØÀÄÉ·", "\u0098¾=¿¿úB"), 0, false));

        if (t == null)
            return null;

        nm.SubMenu = new _____x__xxxxx____xxx____();

        if (_x__xx_xxx___x____xx__._x__xx_x___xxx_____xx_x_)
            return nm;

        var ek = t._xxxx_x_xx______x_x___();

        // `OrderBy` sorts by `Name` with the default string comparer and keeps the original order
        // of equal names.
        ek = ek.OrderBy(pd => pd.Name).ToArray();

        // When there are no entries, a single disabled item is shown so the submenu is never
        // empty.
        if (ek.Length == 0)
        {
            var mnuCantNavigate = new MenuItem(_x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(_x___x_xx__xxxxxx__xxx_("QoawmR\u0003zT\u0011(&2:7\t\u0003\u0015óüü", ""), 0, false));
            mnuCantNavigate.Sensitive = false;
            nm.SubMenu.Items.Add(mnuCantNavigate);
        }
        else
        {
            foreach(var c in ek)
            {
                var mnuC = _x__xxxxxxxxx____xx_xxx.____xx_x__x__xx_xxxxxxxx(c.Name, false);
                // The `is {} current` pattern skips the check when the shared value is null. When
                // it is not null, it marks the entry whose `Id` matches the shared value's id.
                if((______x_xxx____xx__xx_xx._x_xx_x_xx_x_xxxx_x___x_.__x__xx_xxxx__x_____xx.___x_x___xx_x_x__x____x is {} current) && c.Id == current._xx____x__x__x____x__x_)
                {
                    mnuC.Checked = true;
                }

                mnuC.Clicked += (sender, args) =>
                {
                    // A click passes the captured entry to `t` and hands the returned object to
                    // the shared instance.
                    var conn = t._x_x____xxxx__xx___x__x(c);
                    ______x_xxx____xx__xx_xx._x_xx_x_xx_x_xxxx_x___x_.__x__xx_xxxx__x_____xx.___x_x_xx____x__x__xx_x_(conn);
                };

                nm.SubMenu.Items.Add(mnuC);
            }
        }

        return nm;
    }

    /// <summary>
    /// Returns null when `t` or the field it reads is null. The `mode` value selects the deleted
    /// branch, which skips the first action item and uses an empty id list.
    /// </summary>
    static MenuItem _x_x_xx_x_xxxxxx___x___(_x____xx_x_xxxx_x__xx_ context, _xxxxx_xxxx_x___x__xxx_x mode)
    {
        var t = ______x_xxx____xx__xx_xx._x_x__xx___xxx__x__xxx_;

        var isDeleted = mode == _xxxxx_xxxx_x___x__xxx_x._x_x____x_xx_x____xx__x;

        var m = new MenuItem(_x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(isDeleted ? _x___x_xx__xxxxxx__xxx_("Visit Base", "") : _x___x_xx__xxxxxx__xxx_("@quW\u0007dVY6", "h½\u008EXÓIhQ\u000F"), 0, false));
        if ((t == null) || (t._x_x__xxxx___x_____xxx_x.__x__x_________x__xx__xx == null))
            return null;

        m.SubMenu = new _____x__xxxxx____xxx____();

        if (_x__xx_xxx___x____xx__._x__xx_x___xxx_____xx_x_)
            return m;

        // Outside the deleted mode, `ik` holds the `Id` of each element in the returned data, in
        // the same order. In the deleted mode it stays empty.
        var ik = isDeleted ? new List<Guid>() : t.___xx__xxx____xx_x_x___(______x_xxx____xx__xx_xx.__xx_xxxxxxx__x___xxxxxx.__x__x_________x__xx__xx.Id, false, true).Data._xx_x__x__xxxx__x__x____.Select(ln => ln.Id).ToList();

        var by = t._____xx_xx_xxx______x_(_x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.____x__x_x__x___x_x_xx_x.THOUGHT_BASE_LINKS_EX, ______x_xxx____xx__xx_xx.__xx_xxxxxxx__x___xxxxxx.__x__x_________x__xx__xx.Id);

        var cx = t.___xx_x_____xxx_xx_x___();

        if (!isDeleted)
        {
            var mi = new MenuItem(_x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(_x___x_xx__xxxxxx__xxx_("ÝòðÐ\u0082ýß¶\u009C®±", "Dò\\ü:¯\u008Eä"), 0, false));

            // The action only gets a click handler when `by` is true; otherwise the item is shown
            // disabled.
            if (by)
            {
                mi.Clicked += (sender, args) =>
                {
                    // When the static flag is false, two localized texts are shown and the handler
                    // returns before `es` is created.
                    if(!__x__x_xx__x_x_xx___x_x._xxxx_x__xxxx___x_x_x_xx)
                    {
                        __x__x_xx__x_x_xx___x_x._x__x______x__x__xxxx__._x_x_x_xx_x__xxxxxxxx_xx(_x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(_x___x_xx__xxxxxx__xxx_("5\u0008äíÊòôÐÂÝ×î\u0092¾²®\u0082\u008E\u0094¬oW|z", "²f)1Oæ"), 0, false),
                            _x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(_x___x_xx__xxxxxx__xxx_("}0,5\u0012:\u000C\u0018\u001A\u0015ï¦ÛïíÁØó×¤\u0093¯²¯ª\u0084¡\u008Ao", "?È\u008F£0S\\Ú"), 0, false));

                        return;
                    }

                    var es = new ____xxxx_xxx___x_x_xx__x(
                        ______x_xxx____xx__xx_xx._x_xx_x_xx_x_xxxx_x___x_,
                        t._x_x__xxxx___x_____xxx_x.__x__x_________x__xx__xx.Id,
                        _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x_xx____x_xx__x_xx_.REPLACE_MENU_WITH_LINKS,
                        _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_____x___xx_x____x.NAME);

                    es._x__xxx_x____x__x____();
                };
            }
            else
            {
                mi.Sensitive = false;
            }

            m.SubMenu.Items.Add(mi);

            // The item from `_______xxxx_xxx_xx______()` is added after the action only when the
            // count is above zero.
            if(cx.____xxx_x___xxx_xxx_xxx > 0)
            {
                m.SubMenu.Items.Add(_______xxxx_xxx_xx______());
            }
        }

        // When the count is above the static limit, a disabled label is added. Its format gets the
        // limit as {0} and the count as {1}, so a limit of 50 and a count of 80 fill in 50 and 80.
        if(cx.____xxx_x___xxx_xxx_xxx > _xx____xxx_____x__x_x__x)
        {
            var mi = new MenuItem();
            mi.Sensitive = false;
            mi.Label = string.Format(_x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(_x___x_xx__xxxxxx__xxx_(";\u0018÷øóþÅ\u0089êÜÏ³¦°¡¶\u0088\u008A¹\u009A{K|wjHY{]\u0016(7$", "\u0094\u009EpÒã²5Q\u001B"), 0, false), _xx____xxx_____x__x_x__x, cx.____xxx_x___xxx_xxx_xxx);
            m.SubMenu.Items.Add(mi);
        }

        // The deleted mode reads a different field of `t` for `ijk` and also supplies a parent id;
        // the other mode passes null as the parent id.
        var ijk =
            isDeleted
            ? t._x_x__xxxx___x_____xxx_x._x_xxxxxxx__xx_x__x__x_
            : t._x_x__xxxx___x_____xxx_x.__x_____xxxx_x____x___xx.Id;

        var ijkParentId = 
            isDeleted
            ? t._x_x__xxxx___x_____xxx_x._____x_x___x_x_x_x______
            : null;

        // Fills `m`'s submenu from the collection on `cx`, passing a starting value of 0, the id
        // list `ik`, `ijk`, the parent id and false.
        __x__x_xx___xxx________x(
            m,
			
			cx._xx____x__x_xx_xxx_x__x_.__xxx__x_xxxxx____xx_xxx,

            0,
            ik,
            ijk,
            ijkParentId,

            false);

        return m;
    }
}
