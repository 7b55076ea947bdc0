/*
 * Builds Xwt menu item lists from application state reached through static members of
 * `__x_xx__xxxx_x___xxxx__`: history-step entries for going backward or forward, one check item
 * per window, one per tab of the current window, and two search submenus. Each builder reads
 * `brain` or the current window at the moment it is called, so a built menu is a snapshot and must
 * be rebuilt to show later changes. Click handlers are closures over per-item values and act on
 * `brain` or the captured window only when clicked. Where `brain` is null, the history builder
 * falls back to a single item and the two submenu builders return null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.__x__x_xx____x______x_x_;
using WelreLio._xx__xx__x_x_x___x__xxx_;
using WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx;
using WelreLio._xx__xx__x_x_x___x__xxx_._xxxxxxxxxx____x____x_;
using Xwt;

namespace WelreLio._x_x_x_________xx_____x;

public partial class __xxx___x_x_xxxxxxx_x_x_
{
    /// <summary>
    /// Returns the history entries for one direction. With `backward` set, the history list is
    /// reversed and the entries get steps -1, -2, -3 and so on. Otherwise they get 1, 2, 3 in list
    /// order. With two or more entries the result is a single submenu item. With fewer entries, or
    /// when `brain` is null, it is the item from `__x_x_x_x___x_xxx_xxxxx_(context)`. Every path
    /// adds exactly one element to the returned list.
    /// </summary>
    private static List<MenuItem> _x_x_xx_xx_x_xx___(__x_xxxx__xx________x__x context, bool backward)
    {
        List<MenuItem> menuItems = new();

        _xxx_x_xx_xxxx_x_xxxxxx brain = __x_xx__xxxx_x___xxxx__.___xx__x___x____xx___xx_;

        if (brain != null)
        {
            __x_x_x_xx__xxxxx_xx history = brain._x____x__xx__x___xx__xx();

            if (backward)
            {
                List<___x_x__x_xxxxxx_xx__x_x> tabs = history.__x_x_xx__x_x_xxxxx___x_;
                // List.Reverse works in place on whatever list the property hands back, so its
                // last entry becomes index 0 and gets step -1.
                tabs.Reverse();

                List<MenuItem> tabItems = new();
                // Decremented once per entry, so entry i gets step -(i+1).
                int offset = -1;

                for (int i = 0; i < tabs.Count; i++)
                {
                    var tab = tabs[i];

                    // Copied into a local declared inside the loop so each click handler keeps its
                    // own step. `offset` is declared outside the loop, so handlers capturing it
                    // would all see its final value.
                    int steps = offset;
                    string name = tab.___x_x_x__x_________x_xx;

                    MenuItem tabItem = new MenuItem(_____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_x______x__xxxx____xxx_("", ""), new string[] { name }));

                    tabItem.Clicked += (sender, args) =>
                    {
                        // Moves by the captured step count, for example -3 for the entry at index
                        // 2.
                        brain.____x_xx_x_x_xx____xx_xx(steps);

                        // The message argument is the entry's name for a single step (-1).
                        // Otherwise it is the step count made positive with a suffix appended:
                        // step -3 gives "3" followed by the suffix.
                        ___xx_x_xx_xxx__x_xx_xxx notification = ___xx_x_xx_xxx__x_xx_xxx._xxxxxxx_xxx____xxxxxxxx(
                            _____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_x______x__xxxx____xxx_("7jPV\\|\u001E~\\MF\fx!", "\u0093ÌÐ³¬¼"), new string[] { steps == -1 ? name : (-steps).ToString() + _x______x__xxxx____xxx_("(nuiMD\\J", "8ò¦6Ü`V¢\u009D1¶") }),
                            __x_xx__xxxx_x___xxxx__.___xx__x___x____xx___xx_.______xx_x_x_x_xxxx__x,
                            __x_xx__xxxx_x___xxxx__.___xx__x___x____xx___xx_._xxx_x____x__xxxxx_x___._x__x_x____xxxx_xxx_x_xx,
                            ___xx_x_xx_xxx__x_xx_xxx.____x_x_____xx_xx__x_xx.Navigation,
                            ____x_x_x_x____x_x___xx.None);

                        // The notification is passed on only after the move has been requested.
                        __x_xxx_xx_x_xxxxxxxx_.__xxx__x__xxxxx_x__xx__x._xx__xx_xxxx_xx_x___x_x(notification);
                    };

                    tabItems.Add(tabItem);

                    offset--;
                }

                // With zero or one entry no submenu is built, and the fallback item stands alone.
                if (tabItems.Count <= 1)
                {
                    MenuItem item = __x_x_x_x___x_xxx_xxxxx_(context);
                    menuItems.Add(item);
                }
                else
                {
                    // The submenu has a label only and no click handler of its own.
                    MenuItem subItem = new(_____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_x______x__xxxx____xxx_("3DN3ioz\u000f*!\u001D)\u0014- r\b", "KÎ\u0006Ç"), 0, false));
                    menuItems.Add(subItem);
                    subItem.SubMenu = new ___x_xx_xxx_x_x_x_x_x();

                    // The fallback item takes the first slot of the submenu.
                    MenuItem clientItem = __x_x_x_x___x_xxx_xxxxx_(context);
                    subItem.SubMenu.Items.Add(clientItem);

                    // Starting at j = 1 leaves the entry at index 0 out. Three entries with steps
                    // -1, -2, -3 give a submenu of the fallback item, then -2, then -3.
                    for (int j = 1; j < tabItems.Count; j++)
                    {
                        subItem.SubMenu.Items.Add(tabItems[j]);
                    }
                }
            }
            else
            {
                List<___x_x__x_xxxxxx_xx__x_x> tabs = history.__xx_xxx_x____xxxx_xx_;
                List<MenuItem> tabItems = new();
                // Forward steps count up from 1, so entry i gets step i+1 in unreversed list
                // order.
                int offset = 1;

                for (int i = 0; i < tabs.Count; i++)
                {
                    var tab = tabs[i];

                    string name = tab.___x_x_x__x_________x_xx;

                    MenuItem tabItem = new MenuItem(_____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_x______x__xxxx____xxx_("vS.'06;H(\u0010\u0012ö§ÂòúÊ", "<)¡.6ì\u0081\u0083ô"), new string[] { name }));

                    // Per-iteration copy for the same capture reason as in the backward branch.
                    int steps = offset;

                    tabItem.Clicked += (sender, args) =>
                    {
                        brain.____x_xx_x_x_xx____xx_xx(steps);

                        // Same rule as the backward branch, but the count is already positive:
                        // step 1 shows the name, and step 4 shows "4" plus a suffix.
                        ___xx_x_xx_xxx__x_xx_xxx notification = ___xx_x_xx_xxx__x_xx_xxx._xxxxxxx_xxx____xxxxxxxx(
                            _____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_x______x__xxxx____xxx_("Hi`i@OJ\u0018x \"&w2\u0002\n\u001A", "\u0097n½AÑ\u0083C"), new string[] { steps == 1 ? name : steps.ToString() + _x______x__xxxx____xxx_("^äïçóÎÆÜ", "") }),
                            __x_xx__xxxx_x___xxxx__.___xx__x___x____xx___xx_.______xx_x_x_x_xxxx__x,
                            __x_xx__xxxx_x___xxxx__.___xx__x___x____xx___xx_._xxx_x____x__xxxxx_x___._x__x_x____xxxx_xxx_x_xx,
                            ___xx_x_xx_xxx__x_xx_xxx.____x_x_____xx_xx__x_xx.Navigation,
                            ____x_x_x_x____x_x___xx.None);

                        __x_xxx_xx_x_xxxxxxxx_.__xxx__x__xxxxx_x__xx__x._xx__xx_xxxx_xx_x___x_x(notification);
                    };

                    tabItems.Add(tabItem);

                    offset++;
                }

                // Same layout as the backward branch: the fallback item replaces index 0 inside
                // the submenu.
                if (tabItems.Count <= 1)
                {
                    MenuItem item = __x_x_x_x___x_xxx_xxxxx_(context);
                    menuItems.Add(item);
                }
                else
                {
                    MenuItem subItem = new MenuItem(_____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_x______x__xxxx____xxx_("No\u007Fm1tHPT", "ÎT~aó`ç\u0017"), 0, false));
                    menuItems.Add(subItem);
                    subItem.SubMenu = new ___x_xx_xxx_x_x_x_x_x();

                    MenuItem clientItem = __x_x_x_x___x_xxx_xxxxx_(context);
                    subItem.SubMenu.Items.Add(clientItem);

                    for (int j = 1; j < tabItems.Count; j++)
                    {
                        subItem.SubMenu.Items.Add(tabItems[j]);
                    }
                }
            }
        }
        else
        {
            // Without `brain`, no history is read and only the fallback item is returned.
            menuItems.Add(__x_x_x_x___x_xxx_xxxxx_(context));
        }

        return menuItems;
    }

    /// <summary>
    /// Makes one unchecked-by-default check item per window in the static collection, labelled from
    /// the window's nested property. Clicking an item calls Present on that item's window.
    /// </summary>
    private static List<MenuItem> __xx__xxxx_xx__xx_x___()
    {
        List<MenuItem> list = new List<MenuItem>();

        foreach (__x_xx__xxxx_x___xxxx__ window in __x_xx__xxxx_x___xxxx__.___x_x_x_xx_xxx__xx_x_x_)
        {
            _x_x___xxx_x___xxx_x_x item = _x_x___xxx_x___xxx_x_x.__xx____x__x__x_xxx_x_x(window._x__x_____x____xx_x___x_.__xx_xx_x_x_xxxx__x___x_._x_xx__xx______xxxxx_xxx, false);

            item.Clicked += (sender, args) =>
            {
                window.Present();
            };

            // Set once at build time, so the mark does not follow later changes of `Current`.
            item.Checked = window == __x_xx__xxxx_x___xxxx__.Current;

            list.Add(item);
        }

        return list;
    }

    /// <summary>
    /// Lists the current window's tabs as check items, or returns an empty list when there is no
    /// current window. Clicking assigns the tab to `__xx_xx_x_x_xxxx__x___x_`, and the same
    /// property decides which item starts checked.
    /// </summary>
    private static List<MenuItem> _xxxxx___xx_____x__x_xx()
    {
        List<MenuItem> list = new List<MenuItem>();

        if (__x_xx__xxxx_x___xxxx__.Current == null)
        {
            return list;
        }

        // Read once into a local so the handlers act on this window even if `Current` changes
        // later.
        var window = __x_xx__xxxx_x___xxxx__.Current;

        foreach (_xxxx__x___xxxx___x___x_ tab in window._x__x_____x____xx_x___x_._xxx_____xx_x_xx_x_xxxxx._x_xxxxx_____xx_xx_x___x)
        {
            _x_x___xxx_x___xxx_x_x tabItem = _x_x___xxx_x___xxx_x_x.__xx____x__x__x_xxx_x_x(tab._x_xx__xx______xxxxx_xxx, false);

            tabItem.Clicked += (sender, args) =>
            {
                window._x__x_____x____xx_x___x_.__xx_xx_x_x_xxxx__x___x_ = tab;
            };

            tabItem.Checked = tab == window._x__x_____x____xx_x___x_.__xx_xx_x_x_xxxx__x___x_;

            list.Add(tabItem);
        }

        return list;
    }

    /// <summary>
    /// Builds the saved-search submenu and returns null when `brain` is null. The item is
    /// constructed before that check, so its label lookup runs in either case. When the static flag
    /// is set, the submenu is returned empty.
    /// </summary>
    private static MenuItem ___x__xx__x______x__xxx(__x_xxxx__xx________x__x context)
    {
        _xxx_x_xx_xxxx_x_xxxxxx brain = __x_xx__xxxx_x___xxxx__.___xx__x___x____xx___xx_;

        MenuItem menuItem = new MenuItem(_____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_x______x__xxxx____xxx_("", ""), 0, false));

        if (brain == null)
        {
            return null;
        }

        menuItem.SubMenu = new ___x_xx_xxx_x_x_x_x_x();

        if (__x_x__xxxxx_x_xx_x__xxx.___xx___x_xxx______xxx)
        {
            return menuItem;
        }

        _xxx_x_x_xx___xxx____[] savedSearches = brain._xxxxx_xxx__xxx____x_x_x();
        // Sorted by Name with the default comparer for its type before any item is made.
        savedSearches = savedSearches.OrderBy(savedSearch => savedSearch.Name).ToArray();

        // An empty list yields one disabled placeholder so the submenu is never blank.
        if (savedSearches.Length == 0)
        {
            MenuItem item = new MenuItem(_____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_x______x__xxxx____xxx_("", ""), 0, false));
            item.Sensitive = false;
            menuItem.SubMenu.Items.Add(item);
        }
        else
        {
            foreach (_xxx_x_x_xx___xxx____ value in savedSearches)
            {
                _x_x___xxx_x___xxx_x_x item = _x_x___xxx_x___xxx_x_x.__xx____x__x__x_xxx_x_x(value.Name, false);

                // The null test comes first and short-circuits, so the Id comparison only runs
                // when the nested object exists.
                if (__x_xx__xxxx_x___xxxx__.__x____x__xx_xxx_xx___x._xx_xxx_xx__xx_x______xx.__x___xxx____x_xx_____x_ != null && value.Id == __x_xx__xxxx_x___xxxx__.__x____x__xx_xxx_xx___x._xx_xxx_xx__xx_x______xx.__x___xxx____x_xx_____x_._x_x_xx____x_x_x_xx___xx)
                {
                    item.Checked = true;
                }

                item.Clicked += (sender, args) =>
                {
                    // The conversion runs at click time from the captured value, not while the
                    // menu is built.
                    _x_x_xxx__x_xxx__x_xx__ search = brain.____x___xxx____x__xxx___(value);

                    __x_xx__xxxx_x___xxxx__.__x____x__xx_xxx_xx___x._xx_xxx_xx__xx_x______xx._xxxxxx_xxxxx__x___x_xx(search);
                };

                menuItem.SubMenu.Items.Add(item);
            }
        }

        return menuItem;
    }

    /// <summary>
    /// Builds a search submenu in one of two modes, with global mode meaning `mode` equals
    /// `__x__xx_xx____x___x_xx__`. Global mode has no create entry and no id filter, and it uses
    /// two ids from brain's nested object. The other mode adds a create entry and filters by ids
    /// fetched for the current object. Returns null when `brain` or its nested
    /// `_xx__x___x__xx_xx_x_x__x` is null.
    /// </summary>
    private static MenuItem _x_x_xx___xxxxxx_xxxxx__(__x_xxxx__xx________x__x context, __x__xxxx_x_xx_x_x_xxx_ mode)
    {
        _xxx_x_xx_xxxx_x_xxxxxx brain = __x_xx__xxxx_x___xxxx__.___xx__x___x____xx___xx_;

        bool globalMode = mode == __x__xxxx_x_xx_x_x_xxx_.__x__xx_xx____x___x_xx__;

        MenuItem menuItem = new MenuItem(_____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(globalMode ? _x______x__xxxx____xxx_("", "") : _x______x__xxxx____xxx_("WDFZ\u0018i%,!", ""), 0, false));

        if (brain == null || brain._xx_xx__xx___xxxxxx_xx_x._xx__x___x__xx_xx_x_x__x == null)
        {
            return null;
        }

        menuItem.SubMenu = new ___x_xx_xxx_x_x_x_x_x();

        // Same early-exit flag as the saved-search menu: the submenu is returned empty.
        if (__x_x__xxxxx_x_xx_x__xxx.___xx___x_xxx______xxx)
        {
            return menuItem;
        }

        // Global mode passes an empty id list. Otherwise the Id of each element in the fetched
        // result's collection is used.
        List<Guid> thoughtIds = globalMode ? new List<Guid>() : brain._xxx_xxx__x_____x_xxx_xx(__x_xx__xxxx_x___xxxx__._xxxxxxx__x_xxx__x_xx_._xx__x___x__xx_xx_x_x__x.Id, false, true).Data.___x__x_xx____x_x___x.Select(thought => thought.Id).ToList();

        // Checked for Edit; the result decides whether the create item is clickable or greyed out.
        bool canCreate = brain._xx_x__xxx__xx____xx__xx(_xxxx_xxx_____xxx___x_.Edit, __x_xx__xxxx_x___xxxx__._xxxxxxx__x_xxx__x_xx_._xx__x___x__xx_xx_x_x__x.Id);
        __x_xx_x___xx_______x_.__x__x_xxxxx_x_x__x searches = brain.____x_xx______x____xxxx();

        if (!globalMode)
        {
            MenuItem createItem = new MenuItem(_____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_x______x__xxxx____xxx_("?\u001Cîò\u00A0ÛùÔþÐß", ")ù\u0007H<÷V\u009A"), 0, false));
            if (canCreate)
            {
                createItem.Clicked += (sender, args) =>
                {
                    // When this static flag is false, a message built from two strings is shown
                    // instead of the dialog.
                    if (!__x_xxx_xx_x_xxxxxxxx_.__x_x________xxx_xx_x_x_)
                    {
                        __x_xxx_xx_x_xxxxxxxx_.__xxx__x__xxxxx_x__xx__x._x__x_xxx__xx_x_x__xx_(_____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_x______x__xxxx____xxx_("耞赼贋跆贌贍資躞趲踠蹅踟踫踟躳趵趿跋跀賝", "!\t\u0094+"), 0, false), _____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_x______x__xxxx____xxx_("¤\u009B\u0095\u0092»bd`rMG\u001EcG5) \u001B\u000F\u000C;\u0017\u001A÷ÂüÉÒÈ", "ÊPâä\u001BV\u008Ebõ"), 0, false));
                    }
                    else
                    {
                        // The dialog gets brain's nested Id and the Search and SavedSearch kinds,
                        // and is then shown.
                        ____xx_xxxx_xxxxxx_xx_xx dialog = new(__x_xx__xxxx_x___xxxx__.__x____x__xx_xxx_xx___x, brain._xx_xx__xx___xxxxxx_xx_x._xx__x___x__xx_xx_x_x__x.Id, _xx_xxxxx__xxx_xx_x_xx_x.Search, _xx__x__x__x_xxx___xxxx_.SavedSearch);

                        dialog.___x_x_xx__x____xxxxxxx();
                    }
                };
            }
            else
            {
                createItem.Sensitive = false;
            }
            menuItem.SubMenu.Items.Add(createItem);

            // A separator follows the create item only when searches already exist.
            if (searches.____xx_x_x__x__xxx__xxx > 0)
            {
                menuItem.SubMenu.Items.Add(_x___________xx_xxxxx___());
            }
        }

        // When the count exceeds the limit constant, a disabled line is added. It receives the
        // limit and the count as the first and second format arguments.
        if (searches.____xx_x_x__x__xxx__xxx > _xxxx_x_x___x_xxx__xxxx_)
        {
            MenuItem limitItem = new MenuItem();
            limitItem.Sensitive = false;
            limitItem.Label = string.Format(_____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_x______x__xxxx____xxx_("\u001C=,\u0015\u000C\u0013\u001E¬ÍùäîÉÍÊÓ¯¯\u0082·¥¥\u0086\u009D\u008Co|@pIELA", "ø\u0088\u009E1jD"), 0, false), _xxxx_x_x___x_xxx__xxxx_, searches.____xx_x_x__x__xxx__xxx);
            menuItem.SubMenu.Items.Add(limitItem);
        }

        // Global mode takes both ids from brain's nested object. Otherwise the parent is another
        // nested object's Id and the secondary id is null.
        Guid? parentId = globalMode ? brain._xx_xx__xx___xxxxxx_xx_x._x_xx_____x__xx_xx_____ : brain._xx_xx__xx___xxxxxx_xx_x._xx___xxxx__xx___xxxxxx.Id;
        Guid? secondaryId = globalMode ? brain._xx_xx__xx___xxxxxx_xx_x.__xxxx_x__x_______xxxx__ : null;

        // Hands the root item, the searches' nested collection, 0, the id filter and both ids to
        // the helper, which adds the entries. The same item is then returned.
        _____x_x_xxxx_x_x__xxxx(menuItem, searches._xx__x_x___x__xx___xx__x.__x_xx_x____xxxxxxxx____, 0, thoughtIds, parentId, secondaryId, false);

        return menuItem;
    }
}
