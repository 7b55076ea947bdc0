/*
 * Builds lists of Xwt menu items from the current state held in _x_x_xxxx__xx_______xx, and each
 * builder reads that state again on every call. One builder turns the current thought's backlinks
 * into numbered steps whose handlers move the thought and send a History request, and two list the
 * open windows or the current window's tabs with the active one checked. Another lists the
 * thought's entries sorted by name, and the last builds a link submenu whose contents depend on
 * the kind passed in. Click handlers capture loop values and objects at build time, so they act on
 * what existed when the menu was made.
 */
using Xwt;
using WelreLio._xx__x_x_x_x__x___x__xxx;
using WelreLio._xxxxx_xx____x__xx_x_x_;
using System;
using System.Collections.Generic;
using System.Linq;
using static WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x;
using WelreLio._xxxxx_xx____x__xx_x_x_._x__x_x____x__xxx;
using WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___;

namespace WelreLio.__xx____x__xx_xxxxx__x_x
{
    public partial class _x__xx_x____x_xx_xx_xx_
    {
        /// <summary>
        /// When back is true the steps come from _xxx_xxxx_x__x_x_xx__xx, and otherwise from
        /// __x_____xx______xx__x___. Each step's label is built from its ____x___xxx_____xxx_x_x_
        /// value. A list with one step or none yields only the item from _xxxx__xxxx_____x__xxx__.
        /// A longer list yields one parent item whose submenu starts with that item, followed by
        /// every step except the first.
        /// </summary>
        static List<MenuItem> _xx_x_x_xxxx_x_xxx___xx(_xxxx_x_x__x__xx_x_x_xx menuContext, bool back)
        {
            var items = new List<MenuItem>();
            var thought = _x_x_xxxx__xx_______xx._x_x___x__x_xx__x_xxx_x;
            if (thought != null)
            {
                var backlinks = thought._xx___x___x___x__x___x__();

                // Back steps get negative offsets and forward steps get positive ones, so the sign
                // passed to _x_x____x__xx__xx__x___x gives the direction.
                if (back)
                {
                    var pbbes = backlinks._xxx_xxxx_x__x_x_xx__xx;
                    pbbes.Reverse();
                    var items2 = new List<MenuItem>();
                    // The offset starts at -1 and drops by one per step, so three steps get -1, -2
                    // and -3.
                    var e = -1;
                    for (int i = 0; i < pbbes.Count; i++)
                    {
                        // e is declared outside the loop, so a lambda that captured it would see
                        // its last value. e1 is a fresh copy for each iteration, and it pins each
                        // handler to its own offset.
                        var e1 = e;
                        var f = pbbes[i].____x___xxx_____xxx_x_x_;
                        var menu = new MenuItem(___xxx_x_xxxx_x____x___x.GetText(_x_x_x_x___x__x_xxx_____("\t>52\u0007\u0003\u0010UÇíùã°ðÂ×Õ", ""), f));
                        menu.Clicked += (sender, args) =>
                        {
                            thought._x_x____x__xx__xx__x___x(e1);
                            // The nearest step (-1) is labelled with its own value f. Farther
                            // steps are labelled with the negated offset and a suffix, so offset
                            // -3 becomes "3" plus that suffix.
                            var t = ___xxx_x_xxxx_x____x___x.GetText(_x_x_x_x___x__x_xxx_____("", "\u0091¹ð*÷"), e1 == -1 ? f : (-e1) + _x_x_x_x___x__x_xxx_____("", "\u00864i¨\u001Ftñ$"));
                            var request = ____xxxx____x_xx_x_x_xx.____x_x__xx_x_x_xx_x____(t, _x_x_xxxx__xx_______xx._x_x___x__x_xx__x_xxx_x.__xxxxx_x___xx_x____x___, _x_x_xxxx__xx_______xx._x_x___x__x_xx__x_xxx_x._x_x_xx_x_x____xx___x.__x_xx____x_x__x_x_x_xx, ____xxxx____x_xx_x_x_xx.__x__x_xx____x_______x_.History, _xxxxx_x_xx_x__x__xx____.None);
                            __x__x____xx__x___x___xx.__xx_x_xxx_xx__x__x_x__x._x__xx____x______x__xx__(request);
                            return;
                        };
                        items2.Add(menu);
                        e--;
                    }

                    // Index 0 is left out of the submenu below, so the item from
                    // _xxxx__xxxx_____x__xxx__ takes the place of the nearest step.
                    if (items2.Count <= 1)
                    {
                        var aa = _xxxx__xxxx_____x__xxx__(menuContext);
                        items.Add(aa);
                    }
                    else
                    {
                        var m = new MenuItem(___xxx_x_xxxx_x____x___x.GetText(_x_x_x_x___x__x_xxx_____("æ××µé\u009B»¸\u008C", ""), 0, false));
                        items.Add(m);
                        m.SubMenu = new _x__x_xx___x_xx_x____x() as Menu;

                        var resetMenu = _xxxx__xxxx_____x__xxx__(menuContext);
                        m.SubMenu.Items.Add(resetMenu);
                        for (int j = 1; j < items2.Count; j++)
                        {
                            m.SubMenu.Items.Add(items2[j]);
                        }

                    }

                }
                else
                {
                    var pbbes = backlinks.__x_____xx______xx__x___;
                    var items3 = new List<MenuItem>();
                    // Forward offsets count up from 1, so three steps get 1, 2 and 3.
                    var tret = 1;
                    for (int i = 0; i < pbbes.Count; i++)
                    {
                        var f = pbbes[i].____x___xxx_____xxx_x_x_;
                        var mm = new MenuItem(___xxx_x_xxxx_x____x___x.GetText(_x_x_x_x___x__x_xxx_____("ò×Ò«¬º¿Ì¬\u0094\u009E\u008A(_q\u007FM", ""), f));
                        // e is declared inside the loop body, so each handler captures its own
                        // copy without an extra variable.
                        var e = tret;
                        mm.Clicked += (sender, args) =>
                        {
                            thought._x_x____x__xx__xx__x___x(e);
                            // Offset 1 is labelled with f. Others use the number and a suffix, so
                            // offset 2 becomes "2" plus the suffix.
                            var t = ___xxx_x_xxxx_x____x___x.GetText(_x_x_x_x___x__x_xxx_____("", ""), e == 1 ? f : e.ToString() + _x_x_x_x___x__x_xxx_____("×\u009Fey}tLZ", "®qÔ\u0003)\u0001ñ~"));
                            var request = ____xxxx____x_xx_x_x_xx.____x_x__xx_x_x_xx_x____(t, _x_x_xxxx__xx_______xx._x_x___x__x_xx__x_xxx_x.__xxxxx_x___xx_x____x___, _x_x_xxxx__xx_______xx._x_x___x__x_xx__x_xxx_x._x_x_xx_x_x____xx___x.__x_xx____x_x__x_x_x_xx, ____xxxx____x_xx_x_x_xx.__x__x_xx____x_______x_.History, _xxxxx_x_xx_x__x__xx____.None);
                            __x__x____xx__x___x___xx.__xx_x_xxx_xx__x__x_x__x._x__xx____x______x__xx__(request);
                            return;
                        };
                        items3.Add(mm);
                        tret++;
                    }

                    if (items3.Count <= 1)
                    {
                        var aa = _xxxx__xxxx_____x__xxx__(menuContext);
                        items.Add(aa);
                    }
                    else
                    {
                        var m = new MenuItem(___xxx_x_xxxx_x____x___x.GetText(_x_x_x_x___x__x_xxx_____("", ""), 0, false));
                        items.Add(m);
                        m.SubMenu = new _x__x_xx___x_xx_x____x() as Menu;

                        var resetMenu = _xxxx__xxxx_____x__xxx__(menuContext);
                        m.SubMenu.Items.Add(resetMenu);
                        for (int j = 1; j < items3.Count; j++)
                        {
                            m.SubMenu.Items.Add(items3[j]);
                        }

                    }



                }

            }
            else
            {
                // With no current thought, the menu holds just this single item.
                items.Add(_xxxx__xxxx_____x__xxx__(menuContext));
            }




            return items;
        }

        /// <summary>
        /// Returns one item per window in __x_xxxxx_xxx_x_xx__x__, or an empty list when there are
        /// none.
        /// </summary>
        static List<MenuItem> _xx__x_x__x_____x__()
        {
            var items = new List<MenuItem>();
            foreach (var window in _x_x_xxxx__xx_______xx.__x_xxxxx_xxx_x_xx__x__)
            {
                var item = _x___xx_x_x__x____xxxx_.__x___x_xx_x____x____xx_(window._xx_x_xxx___xx__xx____xx._xx_xx_xx__x_xx_xx_xx__x.___x_xx_x_xx_x__x_x_xx__, false);
                item.Clicked += (sender, args) =>
                {
                    // Present is called on the window captured for this item, not on whichever
                    // window is current at click time.
                    window.Present();
                    return;
                };
                // Only the window equal to __xx_xx_xx___xx___xxxx_ is checked, so at most one item
                // in the list is marked.
                item.Checked = window == _x_x_xxxx__xx_______xx.__xx_xx_xx___xx___xxxx_;
                items.Add(item);
            }
            return items;
        }

        /// <summary>
        /// Lists the tabs of the current window, or returns an empty list when no window is
        /// current.
        /// </summary>
        static List<MenuItem> ___x____xxx__xx_x_______()
        {
            var items = new List<MenuItem>();
            if (_x_x_xxxx__xx_______xx.__xx_xx_xx___xx___xxxx_ == null)
                return items;
            var window = _x_x_xxxx__xx_______xx.__xx_xx_xx___xx___xxxx_;
            foreach (var tab in window._xx_x_xxx___xx__xx____xx._x_x_x__x__x____xxx_x_xx._x__xx_xx__xxx_xx__x__x)
            {
                var item = _x___xx_x_x__x____xxxx_.__x___x_xx_x____x____xx_(tab.___x_xx_x_xx_x__x_x_xx__, false);
                item.Clicked += (sender, args) =>
                {
                    // The window was captured when the menu was built, so a click changes the tab
                    // in that window even if another window has become current since.
                    window._xx_x_xxx___xx__xx____xx._xx_xx_xx__x_xx_xx_xx__x = tab;
                    return;
                };
                item.Checked = tab == window._xx_x_xxx___xx__xx____xx._xx_xx_xx__x_xx_xx_xx__x;
                items.Add(item);
            }
            return items;
        }

        /// <summary>
        /// Returns null when no thought is current. The label item is created before that check but
        /// is then thrown away.
        /// </summary>
        static MenuItem __x_xx__xxxxx_x_x__x__x_(_xxxx_x_x__x__xx_x_x_xx menuContext)
        {
            var thought = _x_x_xxxx__xx_______xx._x_x___x__x_xx__x_xxx_x;
            var item = new MenuItem(___xxx_x_xxxx_x____x___x.GetText(_x_x_x_x___x__x_xxx_____("", ""), 0, false));

            if (thought == null)
            {
                return null;
            }

            item.SubMenu = new _x__x_xx___x_xx_x____x() as Menu;
            // When this flag is set, the caller gets the item with an empty submenu and no entries
            // are read.
            if (______x__xxxxxxx_xxxx_x_._x___xxxxx__xx_xx_x_xx_)
                return item;
            var entries = thought.___xxxx____xx__x___xxx();
            // The entries are sorted by Name, and OrderBy keeps the original order of entries with
            // equal names.
            entries = entries.OrderBy(entry => entry.Name).ToArray();
            if (entries.Length == 0)
            {
                // An empty entry list still shows one insensitive line, so the submenu is never
                // blank.
                var mi = new MenuItem(___xxx_x_xxxx_x____x___x.GetText(_x_x_x_x___x__x_xxx_____("ãÝÏ©¿\u00A0õ¬\u0086£\u0096\u0088ciF~RFBCM", "ÐÔ\u0005\u0007"), 0, false));
                mi.Sensitive = false;
                item.SubMenu.Items.Add(mi);
            }
            else
            {
                foreach (var kbx in entries)
                {
                    var mi = _x___xx_x_x__x____xxxx_.__x___x_xx_x____x____xx_(kbx.Name, false);
                    // The entry is checked only when a current value exists and its
                    // ____x_xx_xxxxxxxxx_x_xx_ equals the entry's Id. The null test keeps this
                    // from throwing when nothing is selected.
                    if (_x_x_xxxx__xx_______xx._xxxxx_xxxx_x_xx_xx____._xxxx__xx_x____xxxx__x__._xx___x_xxxxx____x___x_x != null && kbx.Id == _x_x_xxxx__xx_______xx._xxxxx_xxxx_x_xx_xx____._xxxx__xx_x____xxxx__x__._xx___x_xxxxx____x___x_x.____x_xx_xxxxxxxxx_x_xx_)
                        mi.Checked = true;
                    mi.Clicked += (sender, args) =>
                    {
                        // The handler passes the entry through thought.____xx_xx_xxxx__xx and
                        // hands the result to _xx_xx___xxxx_xx__xx__x. It does not hand over the
                        // sorted entry itself.
                        var c_kbx = thought.____xx_xx_xxxx__xx(kbx);
                        _x_x_xxxx__xx_______xx._xxxxx_xxxx_x_xx_xx____._xxxx__xx_x____xxxx__x__._xx_xx___xxxx_xx__xx__x(c_kbx);
                        return;
                    };
                    item.SubMenu.Items.Add(mi);
                }

            }

            return item;
        }

        /// <summary>
        /// The er flag is true only for the kind _xx___x_x_x__x__xxxx__, and it picks both the
        /// label and which Guids are passed at the end. The method returns null when there is no
        /// thought or its _x_xxx_xxx_x___x_x___x_ is null.
        /// </summary>
        static MenuItem _______xx____x__xx___x(_xxxx_x_x__x__xx_x_x_xx menuContext, _x__x___x_x_x_x_x____ kind)
        {
            var thought = _x_x_xxxx__xx_______xx._x_x___x__x_xx__x_xxx_x;

            var er = kind == _x__x___x_x_x_x_x____._xx___x_x_x__x__xxxx__;
            var item = new MenuItem(___xxx_x_xxxx_x____x___x.GetText(er ? _x_x_x_x___x__x_xxx_____("1\u0016íêïûø\u008DþÙ×Ê¡¥\u00A0õ°\u008C\u0080\u009B\u009Feh@zE", "§%5p\u0006ý'ê×\u0096h") : _x_x_x_x___x__x_xxx_____("Äõùë\u008BøÒÝ²", " ï0IãKGÞ(\u009D"), 0, false));

            if (thought == null || thought._xx__x_xx__x_xx_xxx__xxx._x_xxx_xxx_x___x_x___x_ == null)
                return null;

            item.SubMenu = new _x__x_xx___x_xx_x____x() as Menu;
            if (______x__xxxxxxx_xxxx_x_._x___xxxxx__xx_xx_x_xx_)
                return item;
            // When er is true the list stays empty. Otherwise it holds the Ids of the links
            // returned for the current _x_xxx_xxx_x___x_x___x_.
            var list = er ? new List<Guid>() : thought._x_x_xxxxxxx____x__xx(_x_x_xxxx__xx_______xx._xx_x_x_xx__x___xxx__xx_._x_xxx_xxx_x___x_x___x_.Id, false, true).Data._x_xxxx__xx__x_xxx__x_.Select(link => link.Id).ToList();
            // supp decides whether the first submenu item reacts to clicks or is shown
            // insensitive.
            bool supp = thought.__xxxxx___xxx_x__x_x_xx(_xx_x____xxxx__x__x_x.Edit, _x_x_xxxx__xx_______xx._xx_x_x_xx__x___xxx__xx_._x_xxx_xxx_x___x_x___x_.Id);
            var linked = thought._xx_xx____xxx__x_x_x_x_x();
            if (!er)
            {
                var loc_to_par = new MenuItem(___xxx_x_xxxx_x____x___x.GetText(_x_x_x_x___x__x_xxx_____("\n+;)M$\u0014\u000F+çê", ""), 0, false));
                if (supp)
                    loc_to_par.Clicked += (sender, args) =>
                    {
                        // When this flag is false, a message is shown through
                        // _x_xx_xxx_xxxx__x__xxxxx and no dialog is opened.
                        if (!__x__x____xx__x___x___xx.___xx___xx__x_xx____xxxx)
                        {
                            __x__x____xx__x___x___xx.__xx_x_xxx_xx__x__x_x__x._x_xx_xxx_xxxx__x__xxxxx(___xxx_x_xxxx_x____x___x.GetText(_x_x_x_x___x__x_xxx_____("âÙ×Ü\u0085£§¡µ\u008C\u0084ß\u00ADp`|txF~^hM)", ""), 0, false), ___xxx_x_xxxx_x____x___x.GetText(_x_x_x_x___x__x_xxx_____("ÈçùÆïÕÑË¯¢ºõ¶\u0090\u0080\u0092\u008DGcpOCNC~P\u0015><", ""), 0, false));
                            return;
                        }
                        _____x___x__x__xxxxxx_x_ emd = new _____x___x__x__xxxxxx_x_(_x_x_xxxx__xx_______xx._xxxxx_xxxx_x_xx_xx____, thought._xx__x_xx__x_xx_xxx__xxx._x_xxx_xxx_x___x_x___x_.Id, __xx_x_______xxx____x_x_.Link, _x__x_x__xxx_x__xx_x_xx_.Parent);
                        emd._xxx____x_x_______xx();
                        return;
                    };
                else
                    loc_to_par.Sensitive = false;
                item.SubMenu.Items.Add(loc_to_par);

                // _x_xxxxx_x_x__x__x__x() adds one more item only when the count on linked is
                // above zero.
                if (linked._xx__x_x___xxxxx_xx___x > 0)
                    item.SubMenu.Items.Add(_x_xxxxx_x_x__x__x__x());
            }
            // When the count exceeds the limit _x_x___xxx____x____x__x, an insensitive line is
            // added with both numbers. For a limit of 50 and a count of 80, it is formatted with
            // 50 and then 80.
            if (linked._xx__x_x___xxxxx_xx___x > _x_x___xxx____x____x__x)
            {
                var mi = new MenuItem();
                mi.Sensitive = false;
                mi.Label = string.Format(___xxx_x_xxxx_x____x___x.GetText(_x_x_x_x___x__x_xxx_____("dUDM$+6t%\u0001\u001C\u0006\u0011åòû÷ÇêÏÍý®¥¤¶«©\u008B\u00A0\u009Ady", "Å`\u0017ëf"), 0, false), _x_x___xxx____x____x__x, linked._xx__x_x___xxxxx_xx___x);
                item.SubMenu.Items.Add(mi);
            }


            // If er is true, gu comes from __xx___x_x_xx___xxxxxxx and par from
            // _xxx____x__x_xxxxx___xx_. Otherwise gu is the Id of __x__xxxxx___x__x_xxx_x_ and par
            // stays null.
            Guid? gu;
            if (er)
                gu = thought._xx__x_xx__x_xx_xxx__xxx.__xx___x_x_xx___xxxxxxx;
            else
                gu = thought._xx__x_xx__x_xx_xxx__xxx.__x__xxxxx___x__x_xxx_x_.Id;
            Guid? par = er ? thought._xx__x_xx__x_xx_xxx__xxx._xxx____x__x_xxxxx___xx_ : null;
            // The submenu is filled from linked's __x_x_xxxxx_xxx__x_____x, starting at 0 and
            // passing list, gu, par and false.
            __x____x__xxxxxxx__xx__(item, linked._x_xx_x__xx_x_.__x_x_xxxxx_xxx__x_____x, 0, list, gu, par, false);
            return item;
        }
    }
}
