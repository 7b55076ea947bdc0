/*
 * Builds Xwt menu items for navigation: back and forward history entries, one checkable item per
 * window and per tab of the current window, a sorted list of selectable entries, and a listing
 * submenu with an optional create action. Every builder reads shared static state, mostly the
 * object held locally as brain, and attaches Clicked handlers that act on that state only when the
 * item is chosen, not when the menu is built. The selectable-entries and listing builders return
 * null when brain is missing, and return an item with an empty submenu when the
 * OpenFloatingWindows flag is set, so callers must handle both results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;

namespace WelreLio.___xx__x___x__xxx__xxx;

public partial class __x_xxxxxxxx___x_x_xx_xx
{
    static List<MenuItem> BuildHistoryMenuItems(___x_x__x_xxxx___xxxxxxx owner,
        bool back)
    {
        List<MenuItem> result = new List<MenuItem>();
        // With no brain, the history cannot be read, so the method falls back to the single item
        // built from owner.
        var brain = _x_xxx____x_x_x_xxxx_xxx.__x__x_xx_xxx__xxxxx__;
        if (brain is not null)
        {
            var history = brain.__xxxxx_____x__x_x();
            if (back)
            {
                var backEntries = history._xxxxxxx__xxx__xxxxxx_;
                // The back entries are reversed so that index 0 gets offset -1, the nearest step
                // back, and later indices go further back.
                backEntries.Reverse();
                List<MenuItem> backItems = new List<MenuItem>();
                // The offset is kept outside the loop and decremented each pass, giving -1, -2, -3
                // and so on for successive entries.
                int offset = -1;
                for (var index = 0;
                     index < backEntries.Count;
                     index++)
                {
                    // The handler must capture this per-pass copy; capturing offset itself would
                    // give every item the final value after the loop ends.
                    int entryOffset = offset;
                    string title = backEntries[index].___xx___x__xx_xx_x_x_xx;
                    // The item label is text looked up through GetText with the entry title
                    // substituted in.
                    MenuItem backItem = new MenuItem(
                        WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(
                            ____xx_xx___x__x__xxxxxx("\u0082§¢»¼\u008A\u008FÜ¼ea{8HJO]", "Ó\u0017Ì\n0aÂ4"),
                            new string[] { title }));
                    backItem.Clicked += (sender, args) =>
                    {
                        // The brain moves by the captured signed offset, for example -3 for the
                        // third entry back.
                        brain.____xx_x___x__xxx_x__xx_(entryOffset);
                        // The activity label uses the title only for a one-step move; otherwise it
                        // uses the step count made positive plus a suffix, so offset -3 shows as 3
                        // followed by that suffix.
                        var activity =
                            WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x_x_x__x_x_xxxxx_._x__xxx_x__xx_x__xx__x__(
                                WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(
                                    ____xx_xx___x__x__xxxxxx("\u000E/\"+>\u0001\u0008Z>æàä¹ËËÈÜ", "Æ¶f_\u0016Ô*{°P"),
                                    new string[]
                                    {
                                        entryOffset == -1
                                            ? title
                                            : (-entryOffset).ToString() +
                                              ____xx_xx___x__x__xxxxxx("\u0010V]1%<4\u0012", "\u0090U/\u001BÕKB\u009B]]")
                                    }),
                                _x_xxx____x_x_x_xxxx_xxx.__x__x_xx_xxx__xxxxx__.____x____x_xx_xx_x_xxx__,
                                _x_xxx____x_x_x_xxxx_xxx.__x__x_xx_xxx__xxxxx__._x_x_xxx_x__xxxx__x____._xx_xx_xxx__x___x__xx_xx,
                                WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x_x_x__x_x_xxxxx_.____xxx_x__xx__xxx_xxx_.Navigate,
                                WelreLio._x_x___xxx_xx___xxx__x_._xxxx_xx__xx_xx__xx__xx_.None);
                        // The activity is handed over only after the brain has already moved, so
                        // it records a move that has been done.
                        _xx_____xx_xxxx_xx__xxx_._xxxx_xx___x__x__x__x__._xx_____xx__xx_xx__xxxxx(activity);
                    };
                    backItems.Add(backItem);
                    offset--;
                }

                // With zero or one back entry no submenu is built, and only the item from owner is
                // added; the item for offset -1 is not used.
                if (backItems.Count <= 1)
                {
                    var baseItem =
                        _x__xx__xxxx__x__x_xxx_(owner);
                    result.Add(baseItem);
                }
                else
                {
                    // With two or more entries, a parent item with a looked-up label holds a
                    // submenu instead.
                    var backMenuItem = new MenuItem(
                        WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(
                            ____xx_xx___x__x__xxxxxx("ÔïíþùÚÈØ\u009ehk_dFgZSMP\u0019#\u000525\u0012\u000f\u0014", "y¨E|lvÅ%{'K\u008D³"),
                            0, false));
                    result.Add(backMenuItem);
                    backMenuItem.SubMenu = new _xx_xx_x__x______x__x();
                    var baseItem =
                        _x__xx__xxxx__x__x_xxx_(owner);
                    // The item from owner fills the first submenu slot, and the loop starts at
                    // index 1, so the built item for offset -1 is left out. With three entries,
                    // the submenu holds the owner item, then the items for -2 and -3.
                    backMenuItem.SubMenu.Items.Add(baseItem);
                    for (int itemIndex = 1;
                         itemIndex < backItems.Count;
                         itemIndex++)
                    {
                        backMenuItem.SubMenu.Items.Add(backItems[itemIndex]);
                    }
                }
            }
            else
            {
                var forwardEntries =
                    history.__xx_xxxx_xx__xx___x_x__;
                List<MenuItem> forwardItems = new();
                // Forward offsets start at 1 and increase, mirroring the back branch. The forward
                // list is not reversed, so index 0 is taken as the nearest step.
                int offset = 1;
                for (var index = 0;
                     index < forwardEntries.Count;
                     index++)
                {
                    string title = forwardEntries[index].___xx___x__xx_xx_x_x_xx;
                    MenuItem forwardItem = new MenuItem(
                        WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(
                            ____xx_xx___x__x__xxxxxx("", "LoZÐ\u0019·z"),
                            new string[] { title }));
                    // The copy is taken after the item is built but before the handler is
                    // attached; it still has to be a per-pass copy for the same capture reason as
                    // in the back branch.
                    int entryOffset = offset;
                    forwardItem.Clicked += (sender, args) =>
                    {
                        brain.____xx_x___x__xxx_x__xx_(entryOffset);
                        var activity =
                            WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x_x_x__x_x_xxxxx_._x__xxx_x__xx_x__xx__x__(
                                WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(
                                    ____xx_xx___x__x__xxxxxx("ßüÓÔÏÒÙí\u008Fµ±«È¿\u0091\u009Fl", " ?aÑ¸.7ê\u007FÛ"),
                                    new string[]
                                    {
                                        entryOffset == 1
                                            ? title
                                            : entryOffset.ToString() + ____xx_xx___x__x__xxxxxx("", "")
                                    }),
                                _x_xxx____x_x_x_xxxx_xxx.__x__x_xx_xxx__xxxxx__.____x____x_xx_xx_x_xxx__,
                                _x_xxx____x_x_x_xxxx_xxx.__x__x_xx_xxx__xxxxx__._x_x_xxx_x__xxxx__x____._xx_xx_xxx__x___x__xx_xx,
                                WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x_x_x__x_x_xxxxx_.____xxx_x__xx__xxx_xxx_.Navigate,
                                WelreLio._x_x___xxx_xx___xxx__x_._xxxx_xx__xx_xx__xx__xx_.None);
                        _xx_____xx_xxxx_xx__xxx_._xxxx_xx___x__x__x__x__._xx_____xx__xx_xx__xxxxx(activity);
                    };
                    forwardItems.Add(forwardItem);
                    offset++;
                }

                // The same rule as going back applies: zero or one forward entry yields only the
                // owner item, and more yields a submenu whose first slot is the owner item.
                if (forwardItems.Count <= 1)
                {
                    var baseItem =
                        _x__xx__xxxx__x__x_xxx_(owner);
                    result.Add(baseItem);
                }
                else
                {
                    var forwardMenuItem =
                        new MenuItem(
                            WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(
                                ____xx_xx___x__x__xxxxxx("çÔÖÊè\u009F±¿\u008D", "Ö»'ð¦\u0099ø[Ô0"),
                                0, false));
                    result.Add(forwardMenuItem);
                    forwardMenuItem.SubMenu = new _xx_xx_x__x______x__x();
                    var baseItem =
                        _x__xx__xxxx__x__x_xxx_(owner);
                    forwardMenuItem.SubMenu.Items.Add(baseItem);
                    for (int itemIndex = 1;
                         itemIndex < forwardItems.Count;
                         itemIndex++)
                    {
                        forwardMenuItem.SubMenu.Items.Add(forwardItems[itemIndex]);
                    }
                }
            }
        }
        else
        {
            result.Add(_x__xx__xxxx__x__x_xxx_(owner));
        }

        return result;
    }

    /// <summary>
    /// Builds one item per window in the shared window collection, labelled from that window's
    /// currently selected tab.
    /// </summary>
    static List<MenuItem> BuildWindowMenuItems()
    {
        List<MenuItem> result = new List<MenuItem>();
        foreach (var window in _x_xxx____x_x_x_xxxx_xxx._x_____xx__xx_xx__x)
        {
            var windowItem = _xx__xx_x_x_______x_.___x____x_xxx__x_xx__x(
                        window._xx___xx_x____xxxx_x___._xxx_xxx____x__xxxxx__xx.__x_xxxxx_xxx_x___xx_,
                        false);
            // Choosing the item calls Present on that window. Focus and the checked mark are not
            // updated here, so a rebuilt menu shows the new state.
            windowItem.Clicked += (sender, args) =>
            {
                window.Present();
            };
            // Only the window equal to the current window reference is checked; if that reference
            // is null, no item is checked.
            windowItem.Checked =
                window == _x_xxx____x_x_x_xxxx_xxx.__x_x_xxxxx_x____x_x__xx;
            result.Add(windowItem);
        }

        return result;
    }

    /// <summary>
    /// Builds one item per tab of the current window, or returns an empty list when there is no
    /// current window.
    /// </summary>
    static List<MenuItem> BuildTabMenuItems()
    {
        List<MenuItem> result = new List<MenuItem>();
        if (_x_xxx____x_x_x_xxxx_xxx.__x_x_xxxxx_x____x_x__xx == null)
            return result;
        // The window is captured once, so each handler changes the tab of the window that was
        // current when the menu was built, even if another window becomes current later.
        var currentWindow = _x_xxx____x_x_x_xxxx_xxx.__x_x_xxxxx_x____x_x__xx;
        foreach (var tab in
                 currentWindow._xx___xx_x____xxxx_x___._x_x_______x__x_x_x._xx___xx___xx_xxxxxx___)
        {
            var tabItem = _xx__xx_x_x_______x_.___x____x_xxx__x_xx__x(tab.__x_xxxxx_xxx_x___xx_, false);
            tabItem.Clicked += (sender, args) =>
            {
                // Choosing a tab assigns it as the window's selected tab.
                currentWindow._xx___xx_x____xxxx_x___._xxx_xxx____x__xxxxx__xx = tab;
            };
            // Only the tab that is selected when the menu is built is checked.
            tabItem.Checked = tab == currentWindow._xx___xx_x____xxxx_x___
                ._xxx_xxx____x__xxxxx__xx;
            result.Add(tabItem);
        }

        return result;
    }

    /// <summary>
    /// Builds one parent item whose submenu lists the brain's entries sorted by name, with a mark
    /// on the entry whose Id matches the current selection.
    /// </summary>
    static MenuItem BuildSelectableItemsMenuItem(___x_x__x_xxxx___xxxxxxx owner)
    {
        var brain =
            _x_xxx____x_x_x_xxxx_xxx.__x__x_xx_xxx__xxxxx__;
        MenuItem menuItem = new MenuItem(
            WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(
                ____xx_xx___x__x__xxxxxx("", "\u008C³<®<3"), 0, false));
        // The labelled item is already built, but null is returned here, not the item, so callers
        // must check for null.
        if (brain is null)
            return null;
        menuItem.SubMenu = new _xx_xx_x__x______x__x();
        // When the OpenFloatingWindows flag is set, the item is returned with an empty submenu and
        // no entries are fetched.
        if (OpenFloatingWindows.__x_xx____xx_xx_______x)
        {
            return menuItem;
        }

        var entries =
            brain.____xxxx___x_x_xx__x_xx_();
        // OrderBy keeps the order of entries with equal names and gives a new array sorted by
        // Name.
        entries =
            entries.OrderBy(entry => entry.Name).ToArray();
        // An empty result still yields a submenu, holding one disabled placeholder so the menu is
        // never blank.
        if (entries.Length == 0)
        {
            MenuItem emptyItem = new MenuItem(
                WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(
                    ____xx_xx___x__x__xxxxxx("wICU3<a\u001827\n\u0004\u001CäÕëåóÑÞÂ", "øx/\u0084\u008Ac[!¯m"),
                    0, false));
            emptyItem.Sensitive = false;
            menuItem.SubMenu.Items.Add(emptyItem);
        }
        else
        {
            foreach (var entry in entries)
            {
                var entryItem = _xx__xx_x_x_______x_.___x____x_xxx__x_xx__x(entry.Name, false);
                // An entry is checked only when the current value is present and its Id equals the
                // entry's Id; with no current value nothing is checked.
                if (_x_xxx____x_x_x_xxxx_xxx._x_x__xxx_x_xx__xxxx____.__xxx__xxxxx____xxx___xx.__xx_x_xx_x_xxx__x___x_x !=
                    null && entry.Id == _x_xxx____x_x_x_xxxx_xxx._x_x__xxx_x_xx__xxxx____
                        .__xxx__xxxxx____xxx___xx.__xx_x_xx_x_xxx__x___x_x._xxxx_x_x_xxxx_x_x_x_xx)
                {
                    entryItem.Checked = true;
                }

                entryItem.Clicked += (sender, args) =>
                {
                    // The click asks brain to turn the entry into a selection and passes that
                    // result on, so the check mark only changes when the menu is rebuilt.
                    var selection =
                        brain.____xx_x_x__x_x__x__x_x_(entry);
                    _x_xxx____x_x_x_xxxx_xxx._x_x__xxx_x_xx__xxxx____.__xxx__xxxxx____xxx___xx
                        .___xx__xxxxx_____xx_x__(selection);
                };
                menuItem.SubMenu.Items.Add(entryItem);
            }
        }

        return menuItem;
    }

    /// <summary>
    /// Builds a listing submenu for the given kind; one kind is treated as archived, and every
    /// other kind takes the non-archived path.
    /// </summary>
    static MenuItem BuildListingMenuItem(___x_x__x_xxxx___xxxxxxx owner,
        _____x_xx_x_x_xx___xx___ kind)
    {
        var brain =
            _x_xxx____x_x_x_xxxx_xxx.__x__x_xx_xxx__xxxxx__;
        bool archived = kind == _____x_xx_x_x_xx___xx___._xxxx_xxx___x_x_xxx___x;
        // The label text depends on whether the archived kind was asked for.
        MenuItem menuItem = new MenuItem(
            WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(
                archived
                    ? ____xx_xx___x__x__xxxxxx("¯\u009C\u0097oh~s0qD\\O& ;x\u000F\u0001\u001B\u001E\u0018ãâÚôû", "^=³\u009DÚYÁ")
                    : ____xx_xx___x__x__xxxxxx("«ùüøÿ÷¶äÆÀÃôÜÊÄ", "ñM²c"),
                0, false));
        // Null is returned when brain or the object this listing depends on is missing, even
        // though the item was already created.
        if (brain is null || brain._xxxxxx_xxx_xxxxxx_x__xx.__x__x__x_xx_____xx_xx__ is null)
            return null;
        menuItem.SubMenu = new _xx_xx_x__x______x__x();
        if (OpenFloatingWindows.__x_xx____xx_xx_______x)
        {
            return menuItem;
        }

        // The archived path excludes nothing; otherwise the Ids are fetched from brain for the
        // current object and gathered into a list, and they are passed on to the item-filling call
        // at the end.
        var excludedIds =
            archived
                ? new List<Guid>()
                : brain._xx_x_xx_xxxxxx___x___xx(
                        _x_xxx____x_x_x_xxxx_xxx.__x_xx_x___x_x_x_xxxx_.__x__x__x_xx_____xx_xx__.Id, false, true)
                    .Data.__xx__xx___xx_____xx_x_
                    .Select(entry => entry.Id).ToList();
        // Permission to create is checked once at build time; a later change in rights does not
        // alter this menu until it is rebuilt.
        bool canCreate =
            brain._xxxxx_xx_x_x__xx_xx___x(WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.____xxxx_x__xx_xx__xx___.Create,
                _x_xxx____x_x_x_xxxx_xxx.__x_xx_x___x_x_x_xxxx_.__x__x__x_xx_____xx_xx__.Id);
        var listing =
            brain.__xxx_xxxx__x_x__x__x__();
        // Only the non-archived listing offers a create item, and it is always added, disabled
        // when creation is not allowed.
        if (!archived)
        {
            MenuItem createItem = new MenuItem(
                WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(
                    ____xx_xx___x__x__xxxxxx("", ""), 0, false));
            if (canCreate)
            {
                createItem.Clicked += (sender, args) =>
                {
                    // When this flag is false, creation is refused at click time with a message
                    // built from two looked-up texts, and nothing is created.
                    if (!_xx_____xx_xxxx_xx__xxx_._x__xxx_xx_x_x_xx__x___)
                    {
                        _xx_____xx_xxxx_xx__xxx_._xxxx_xx___x__x__x__x__._x______xx_xxx_x__x(
                            WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(
                                ____xx_xx___x__x__xxxxxx("", "îïéêö"), 0, false),
                            WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(
                                ____xx_xx___x__x__xxxxxx("ÚÑÏÔýÛ¯¹½´\u008CÇ¤\u008E\u008Ec~UuF}QPM\u000C\"\u0003(\u000E", "óü\u0098Î"),
                                0, false));
                        return;
                    }

                    // The new child is created under the brain object's Id with the Child and
                    // Normal options, then started by the following call.
                    ____x___x_x_xxxx__xxxxx creation = new(_x_xxx____x_x_x_xxxx_xxx._x_x__xxx_x_xx__xxxx____,
                        brain._xxxxxx_xxx_xxxxxx_x__xx.__x__x__x_xx_____xx_xx__.Id,
                        WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x_x______xx_x_xxxx_xxx_.Child,
                        WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxxx_xx___xxxx_xxxxx__.Normal);
                    creation._xx_xx_x_x_xxx_x__xxxx_x();
                };
            }
            else
            {
                createItem.Sensitive = false;
            }

            menuItem.SubMenu.Items.Add(createItem);
            // A separator follows the create item only when the listing has at least one item.
            if (listing._x_x_xx_x_xx__x__xxx_xx_ > 0)
            {
                menuItem.SubMenu.Items.Add(_x__x__x____x_x_x_____x_());
            }
        }

        // When the count goes over the stored limit, a disabled line is added, with the limit as
        // argument 0 and the actual count as argument 1. For example, a limit of 50 with 73 items
        // fills those two slots with 50 and 73.
        if (listing._x_x_xx_x_xx__x__xxx_xx_ > _xx__xxxxx_xx_x_x_x_xx_)
        {
            MenuItem limitItem = new MenuItem();
            limitItem.Sensitive = false;
            limitItem.Label = string.Format(
                WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(
                    ____xx_xx___x__x__xxxxxx(
                        "û÷àÕÑÚÞèåòÿÿä¹·±½¦Æ¨¤º£®²©©¥¡§´þ´²']9/\u0005,Ý³ß",
                        "ÀÕ°ÆÇ½××"),
                    0, false),
                _xx__xxxxx_xx_x_x_x_xx_,
                listing._x_x_xx_x_xx__x__xxx_xx_);
            menuItem.SubMenu.Items.Add(limitItem);
        }

        // The archived path takes two Ids from the brain object, and the other path takes one Id
        // and leaves the second null.
        Guid? firstId = archived
            ? brain._xxxxxx_xxx_xxxxxx_x__xx._x____xx___x_x__xxxx__x_
            : brain._xxxxxx_xxx_xxxxxx_x__xx._x___xx__x_x___xxx___x.Id;
        Guid? secondId = archived
            ? brain._xxxxxx_xxx_xxxxxx_x__xx._xx_x___x_xxx_xx__xxxxx
            : null;
        // The submenu is filled starting at 0 from the listing's nested items, skipping nothing
        // when archived and the gathered Ids otherwise, with the two Ids and false passed along.
        _x__x_x___xx__xx_x__xx_(menuItem,
            listing._x___xx_x_x____xx_x_x_xx._x__x__x_x_x_x_x_xx__x__, 0,
            excludedIds,
            firstId,
            secondId,
            false);
        return menuItem;
    }
}
