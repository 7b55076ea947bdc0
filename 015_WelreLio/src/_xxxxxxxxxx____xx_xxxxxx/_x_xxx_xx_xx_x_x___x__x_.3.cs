/*
 * Builds the lists of Xwt menu items for a history submenu, the open windows, the current window's
 * tabs, a category submenu and a skin submenu, all read from one shared static object at build
 * time. Each builder makes plain MenuItem objects with labels from GetText and wires Clicked
 * delegates that act on that shared object when chosen. History and tab items capture per-entry
 * values in locals so each click acts on its own entry. The category and skin builders return null
 * when the shared object is missing, and an empty submenu when a static flag is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;

namespace WelreLio._xxxxxxxxxx____xx_xxxxxx;

public partial class _x_xxx_xx_xx_x_x___x__x_
{
    #region BuildHistoryMenuItems

    /// <summary>
    /// Returns the items to put in a menu, either a single item made by the map helper or a parent
    /// item whose submenu lists history entries; backward chooses which of the two history lists is
    /// read and how positions are numbered.
    /// </summary>
    private static List<MenuItem> BuildHistoryMenuItems(
        _x_xxxxxx_x_x_x_x_xx_xx map,
        bool backward)
    {
        var items = new List<MenuItem>();

        // When this shared object is null, no history is read and only the map helper's item is
        // returned, as the else branch at the end shows.
        var brain = __x_xx____xxx_x__xx___x._x_x__xxxx_xx______xx___;
        if (brain != null)
        {
            var history = brain
                .__x_x_xxxxx_x__xx__xxx();

            if (backward)
            {
                var entries = history
                    ._x_xx_x_xxx_xx__x____;
                // Reverses the list in place before numbering, so the entry at index 0 after
                // reversal gets position -1.
                entries.Reverse();

                var historyItems = new List<MenuItem>();

                // Backward positions start at -1 and fall by one per entry: with three entries,
                // the positions are -1, -2 and -3.
                var offset = -1;
                for (int i = 0;
                    i < entries.Count;
                    i++)
                {
                    // Copies the changing offset into a per-iteration local so each Clicked
                    // delegate keeps its own position; capturing offset itself would give every
                    // item the value left after the loop.
                    var position = offset;
                    var name = entries[
                        i].__x__x_x__xx_xx_x_x_x_x;

                    // The visible label is the GetText result for the encoded key, with the
                    // entry's name passed as the extra argument.
                    var item = new MenuItem(
                        ____xx__x__x__x__x._x__x__x_xx_x__x_x
                            .GetText(
                                __xxx___xx_x__xxx__xx(
                                    "+\0\u001B\u0010ååö·åÃÇÁ\u0092\u0096¤µ·",
                                    "»lïP¯\u000CZ\u0012zï>0â\u001Fí"),
                                name));
                    item.Clicked += delegate
                    {
                        // On click, the captured position is passed to the shared object first,
                        // and then a command is built and dispatched.
                        brain._____x_x_xxx___xx__x_x__(
                            position);

                        // The command text uses the entry name only for position -1; any other
                        // position is negated, so -3 becomes "3", followed by the decoded suffix.
                        // The shared object is read again here through the static property at
                        // click time rather than through the captured local.
                        var command = ____xx__x__x__x__x
                            ._xx__xxx__x__x_x____x__x
                            ._x_xxxxxx_xx__x___x_xx_(
                                ____xx__x__x__x__x._x__x__x_xx_x__x_x
                                    .GetText(
                                        __xxx___xx_x__xxx__xx("KhghCNU" +
                                            "\u0019{!%'t4\u0006" +
                                            "\u000B\u0019","à\\ïØãì´2µVüæª"),
                                                position == -1
                                        ? name
                                        : (-position).ToString()
                                        + __xxx___xx_x__xxx__xx("","F1á\u0084±O'm")),
                            __x_xx____xxx_x__xx___x._x_x__xxxx_xx______xx___
                                !._x___x_xx___x_x__xx___x_,
                            __x_xx____xxx_x__xx___x._x_x__xxxx_xx______xx___
                                !.__x____x__xx_x_xx_xx__x.__x_______xxx__x_x___x_,
                            ____xx__x__x__x__x._xx__xxx__x__x_x____x__x._x__x__xx_x_xx____x_xx_x.
                                OpenWindow,
                            ____xx__x__x__x__x._xxxx_____x_x_x_xxxx_xxx
                                .Windows);
                        // Hands the built command to the dispatcher object.
                        __x_x_xx____x____xx_x_x._xx__x_xxx__xx__xx___x.___x__x__xxxx_xxxx___x_(
                            command);

                    };
                    historyItems.Add(item);

                    offset--;
                }

                // With zero or one history entry, no submenu is built and the map helper's item
                // stands alone.
                if (historyItems.Count <= 1)
                {
                    var singleItem = __xxx__xxx__xxxxx(map);
                    items.Add(singleItem);
                }
                else
                {
                    // The parent item's label comes from GetText with arguments 0 and false.
                    var historyMenu = new MenuItem(
                        ____xx__x__x__x__x._x__x__x_xx_x__x_x
                            .GetText(__xxx___xx_x__xxx__xx(
                                "3àâæ´ôÆËÙ",
                                "YÐÕ~Þ\u0015Rn\u001BG"), 0, false));
                    items.Add(historyMenu);

                    historyMenu.SubMenu = new __xx___xx__x__x____x_();

                    // The submenu starts with the map helper's item, and the loop below starts at
                    // index 1, so historyItems[0], the position -1 entry, is never added; with
                    // positions -1, -2 and -3 the submenu shows the map item and then the -2 and
                    // -3 items.
                    var firstItem = __xxx__xxx__xxxxx(map);
                    historyMenu.SubMenu.Items.Add(firstItem);

                    for (int j = 1;
                        j < historyItems.Count;
                        j++)
                    {
                        historyMenu.SubMenu.Items.Add(
                            historyItems[j]);
                    }
                }
            }
            else
            {
                // Forward mode reads the other history list, in the order it is returned, with no
                // reversal.
                var entries = history
                    ._xx__x_x___x_x__xx______;

                var historyItems = new List<MenuItem>();

                // Forward positions count up from 1, so three entries get 1, 2 and 3.
                int counter = 1;
                for (int i = 0;
                    i < entries.Count;
                    i++)
                {
                    var name = entries[
                        i].__x__x_x__xx_xx_x_x_x_x;

                    var item = new MenuItem(
                        ____xx__x__x__x__x._x__x__x_xx_x__x_x
                            .GetText(
                                __xxx___xx_x__xxx__xx(
                                    "cHCX]-.\u007F\u001D;\u000F\u0019Z)çíÿ",
                                    "sx\"\u0012.á(\u009C"),
                                    name));

                    // As in the backward loop, this local makes each delegate keep its own counter
                    // value.
                    var position = counter;
                    item.Clicked += delegate
                    {
                        brain._____x_x_xxx___xx__x_x__(
                            position);

                        // Here position 1 uses the entry name and any other position uses its
                        // number, followed by the decoded suffix.
                        var command = ____xx__x__x__x__x
                            ._xx__xxx__x__x_x____x__x
                            ._x_xxxxxx_xx__x___x_xx_(
                                ____xx__x__x__x__x._x__x__x_xx_x__x_x
                                    .GetText(
                                        __xxx___xx_x__xxx__xx("âÓÎ·ªµ" +
                                            "¼Î¢\u008A\u009C\u0088*Yw}O",
                                        "'EÆ|u\u0090Ô\u009Bã«ÇÏc"),
                                position == 1
                                        ? name
                                        : position.ToString()
                                        + __xxx___xx_x__xxx__xx("", "")),
                            __x_xx____xxx_x__xx___x._x_x__xxxx_xx______xx___
                                !._x___x_xx___x_x__xx___x_,
                            __x_xx____xxx_x__xx___x._x_x__xxxx_xx______xx___
                                !.__x____x__xx_x_xx_xx__x.__x_______xxx__x_x___x_,
                            ____xx__x__x__x__x._xx__xxx__x__x_x____x__x._x__x__xx_x_xx____x_xx_x.
                                OpenWindow,
                            ____xx__x__x__x__x._xxxx_____x_x_x_xxxx_xxx
                                .Windows);
                        __x_x_xx____x____xx_x_x._xx__x_xxx__xx__xx___x.___x__x__xxxx_xxxx___x_(
                            command);

                    };
                    historyItems.Add(item);

                    counter++;
                }

                // As in the backward branch, one or no entries gives just the map helper's item.
                if (historyItems.Count <= 1)
                {
                    var singleItem = __xxx__xxx__xxxxx(map);
                    items.Add(singleItem);
                }
                else
                {
                    var historyMenu = new MenuItem(
                        ____xx__x__x__x__x._x__x__x_xx_x__x_x
                            .GetText(
                                __xxx___xx_x__xxx__xx(
                                "e)$-\u0014Q1dhk o?!$y\u00022<\"=_N507#G","\u0001«s»ñ«(þòZ"),
                                    0, false
                                    ));
                    items.Add(historyMenu);

                    historyMenu.SubMenu = new __xx___xx__x__x____x_();

                    // The map item again takes first place in the submenu, and the loop skips
                    // historyItems[0], the position 1 entry.
                    var firstItem = __xxx__xxx__xxxxx(map);
                    historyMenu.SubMenu.Items.Add(firstItem);

                    for (int j = 1;
                        j < historyItems.Count;
                        j++)
                    {
                        historyMenu.SubMenu.Items.Add(
                            historyItems[j]);
                    }
                }
            }
        }
        else
        {
            items.Add(
                    __xxx__xxx__xxxxx(
                        map));
        }

        return items;
    }

    #endregion

    #region BuildWindowMenuItems

    /// <summary>
    /// Makes one item per window in the shared window collection, labelled by a name reached
    /// through the window's selected tab, with the current window marked as checked.
    /// </summary>
    private static List<MenuItem> BuildWindowMenuItems()
    {
        var windowItems = new List<MenuItem>();

        foreach (var window in
                __x_xx____xxx_x__xx___x._x____xx_xx_xxx_x____x_)
        {

            // The helper is called with the label and false for every window item.
            var windowItem = __xx__xx__x___x___x___x_
                ._xxx_xxxx__x____x__x_x(window
                .____x_xx__xxx___x___xx_.__xx_x_xx_x_x_x___xx_
                    ._x__xxx_xx__xx_x_xxx_xx, false);

            windowItem.Clicked += delegate
            {
                // Clicking an item calls Present on its window.
                window.Present();
            };
            // Reference equality with the current window decides the check mark, so at most one
            // item is checked when each window appears once.
            windowItem.Checked =
                window == __x_xx____xxx_x__xx___x.__x__x_xx_xx______xx___x;

            windowItems.Add(
                windowItem);
        }

        return windowItems;
    }

    #endregion

    #region BuildTabMenuItems

    /// <summary>
    /// Makes one item per tab of the current window, checking the selected tab; the list is empty
    /// when there is no current window.
    /// </summary>
    private static List<MenuItem> BuildTabMenuItems()
    {
        var tabItems = new List<MenuItem>();
        if (__x_xx____xxx_x__xx___x.__x__x_xx_xx______xx___x == null)
        {
            return tabItems;
        }

        // The window is captured once here, so a later click changes the tab of the window that
        // was current when the menu was built.
        var currentWindow = __x_xx____xxx_x__xx___x
            .__x__x_xx_xx______xx___x;

        foreach (var tab in
                currentWindow
                    .____x_xx__xxx___x___xx_._x_xx__xxxxx_xxx__xx__
                    ._x____x_x____x___xx_xx_x)
        {

            var tabItem = __xx__xx__x___x___x___x_
                ._xxx_xxxx__x____x__x_x(tab
                ._x__xxx_xx__xx_x_xxx_xx, false);

            tabItem.Clicked += delegate
            {
                // Clicking assigns the tab as the window's selected tab.
                currentWindow
                    .____x_xx__xxx___x___xx_.__xx_x_xx_x_x_x___xx_
                        = tab;
            };
            tabItem.Checked =
                tab == currentWindow.
                    ____x_xx__xxx___x___xx_.__xx_x_xx_x_x_x___xx_;

            tabItems.Add(
                tabItem);
        }

        return tabItems;
    }

    #endregion

    #region BuildCategoryMenu

    /// <summary>
    /// Builds the category parent item and its submenu of categories sorted by name, or returns
    /// null when the shared object is missing.
    /// </summary>
    private static MenuItem BuildCategoryMenu(
        _x_xxxxxx_x_x_x_x_xx_xx map)
    {
        var brain = __x_xx____xxx_x__xx___x._x_x__xxxx_xx______xx___;

        var categoryMenu = new MenuItem(
            ____xx__x__x__x__x._x__x__x_xx_x__x_x
                .GetText(
                    __xxx___xx_x__xxx__xx(
                        "ëÈÚÎì\u009A±¡»\u0081¾\u0096\u008Am{dd",
                        "8¼z7õ\u000Cl¢Å\u001F"), 0, false));
        // The label item is created before this check, but null is returned when there is no
        // shared object.
        if (brain == null)
        {
            return null;
        }

        categoryMenu.SubMenu = new __xx___xx__x__x____x_();

        // When this static flag is set, the parent item is returned with an empty submenu and no
        // categories are read.
        if (_xxx___xxx_x__x__x_x_xx._x_xxx_xx___x_x____xx)
        {
            return categoryMenu;
        }

        var categories = brain
            .__xx_xx__xxxxxxxx_xxx__();

        // Sorts by Name with the default string comparer and stores the result back as an array,
        // so the Length check below sees the sorted copy.
        categories =
            categories
                .OrderBy(entry => entry.Name)
                .ToArray();

        // With no categories, the submenu gets one disabled item with a fixed label, so the menu
        // is never empty.
        if (categories.Length == 0)
        {
            var emptyItem = new MenuItem(
                ____xx__x__x__x__x._x__x__x_xx_x__x_x
                    .GetText(__xxx___xx_x__xxx__xx("öÎÂÖ²³à\u009B³°\u008B\u0087\u009DdUkesQ^B",
                        "\tIje\u0015"), 0, false));
            emptyItem.Sensitive = false;
            categoryMenu.SubMenu.Items.Add(emptyItem);
        }
        else
        {
            foreach (var category in
                categories)
            {
                var categoryItem = __xx__xx__x___x___x___x_
                    ._xxx_xxxx__x____x__x_x(category.Name, false);

                // An item is checked only when the current selection object is non-null and its
                // identifier equals the category's Id; otherwise it stays unchecked.
                if (__x_xx____xxx_x__xx___x._xxxxxx_xx_xxx__x_______
                        ._xxxx__xxxxxx_x__xx_x_xx._x_x___x__x____xx___xx__ != null &&
                    category.Id ==
                        __x_xx____xxx_x__xx___x._xxxxxx_xx_xxx__x_______
                            ._xxxx__xxxxxx_x__xx_x_xx
                                ._x_x___x__x____xx___xx__._x_x__x__x_xx___xx_x_xx_)
                {
                    categoryItem.Checked = true;
                }

                categoryItem.Clicked += delegate
                {
                    // On click, the shared object turns the chosen category into a selection
                    // value, which is then passed to the setter on the static state object.
                    var selection =
                        brain.__xx__x___xxxx_x__x_x_x(
                            category);

                    __x_xx____xxx_x__xx___x._xxxxxx_xx_xxx__x_______
                        ._xxxx__xxxxxx_x__xx_x_xx.___x_x_x__x__x_xxx_x_x_x(
                            selection);
                };

                categoryMenu.SubMenu.Items.Add(
                    categoryItem);
            }
        }

        return categoryMenu;
    }

    #endregion

    #region BuildSkinMenu

    /// <summary>
    /// Builds a skin parent item whose contents depend on whether skinKind is the special member:
    /// the label, the owned-skin list, the upgrade item and the selected and default identifiers
    /// all branch on it.
    /// </summary>
    private static MenuItem BuildSkinMenu(
        _x_xxxxxx_x_x_x_x_xx_xx map,
        ______x___xx_xx___x__xx skinKind)
    {
        var brain =
            __x_xx____xxx_x__xx___x
                ._x_x__xxxx_xx______xx___;

        // This flag drives every branch below. The special kind gets no upgrade item, an empty
        // owned list and both identifiers read from the shared object's nested state.
        var isSpecialKind = skinKind ==
            ______x___xx_xx___x__xx
                ._x____xxxx_x_xx__xxx____;

        var skinMenu = new MenuItem(
            ____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(
                isSpecialKind
                    ? __xxx___xx_x__xxx__xx("æäÜÎöÂÐÔ\u0081\u0087Íö³Á\u009A\u008A\u0087d" +
                        ";),;\"?\"+0$\u0001h(",
                        "EÀo¨ÇuÀ\u0090ÅÜ¾Ç/°Í")
                    : __xxx___xx_x__xxx__xx(
                        "9*\u001e)\u0005#\\)5)#%)$âÿÖé\u0013Ý\u0085¤\u001b@Oh",
                        "ZN{G·ºüæ\u009D·Âÿ"),0,false));

        // Returns null when the shared object or its nested entry is missing; the label item built
        // above is then not used.
        if (brain == null ||
            brain._____xxx__xxx____xx_x_x.__xx_x_xxx_x_x_x___xx == null)
        {
            return null;
        }

        skinMenu.SubMenu = new __xx___xx__x__x____x_();

        // Same early exit as in the category menu: the parent item is returned with an empty
        // submenu.
        if (_xxx___xxx_x__x__x_x_xx._x_xxx_xx___x_x____xx)
        {
            return skinMenu;
        }

        // For the normal kind, the owned identifiers come from a query keyed by the Id of a
        // different static entry, called with false and true, and then projected to each skin's
        // Id.
        var ownedSkinIds = isSpecialKind
            ? new List<Guid>()
            : brain
                ._xx_xx_x_xx_xxx_x__x(__x_xx____xxx_x__xx___x
                ._xx__xxxxx__xx_x___xxxx_.__xx_x_xxx_x_x_x___xx.Id, false, true)
                .Data._xxxxx__xxx_x____x_xxxx_
                .Select(skin => skin.Id).ToList();

        // The permission check asks for Edit on that same static entry's Id, and its result
        // decides whether the upgrade item is clickable.
        var canEdit = brain
            ._xxx_xx____xx_x__x_xx_x_(
                ____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._x_xxxxxxxxx__x___x_x_x_.Edit,
                __x_xx____xxx_x__xx___x._xx__xxxxx__xx_x___xxxx_.__xx_x_xxx_x_x_x___xx.Id);

        var skinPage = brain
            .___x_xx__xxx___xx_xx();

        Guid? selectedSkinId, defaultSkinId;
        if (!isSpecialKind)
        {
            var upgradeItem = new MenuItem(
                ____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(
                    __xxx___xx_x__xxx__xx("\"\u0013\u0013ñ¥Üü×óÏÒ",
                    "ý·ÚÞÊg\u000C5\u0001\u0097\u008C-H"), 0, false));
            // Without edit permission the upgrade item is added but disabled; with it, a click
            // takes one of two paths depending on a static flag.
            if (canEdit)
            {
                upgradeItem.Clicked += delegate
                {
                    // When the flag is false, a message with two GetText strings is shown instead
                    // of the dialog.
                    if (!__x_x_xx____x____xx_x_x.__x___x__x_x____xx_xx)
                    {
                        __x_x_xx____x____xx_x_x
                            ._xx__x_xxx__xx__xx___x.__x__xxxxxxx_xxx_xx_x_xx(
                                ____xx__x__x__x__x._x__x__x_xx_x__x_x
                                    .GetText(
                                        __xxx___xx_x__xxx__xx("ê×æêûìåöîÇðó\u0086\u009AÇÎÊÆ","bZô\u001Eþe"),
                                        0, false),
                                ____xx__x__x__x__x._x__x__x_xx_x__x_x
                                    .GetText(__xxx___xx_x__xxx__xx(
                                        "ßÇÜÞàðÛÛô\u0081Å\u0088ÊÄÒ","õôík¦\u0080qmO"),
                                        0, false));
                    }
                    else
                    {
                        // Otherwise a dialog is created with the state object, the nested entry's
                        // Id and two enum values, and then shown by calling its method.
                        var upgradeDialog
                            = new _xxxx___x_xx__xxx_xx__x(
                                __x_xx____xxx_x__xx___x._xxxxxx_xx_xxx__x_______,
                                brain._____xxx__xxx____xx_x_x.__xx_x_xxx_x_x_x___xx.Id,
                                ____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._______x___x_xx____x_x_.Workspace,
                                ____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._xxx_x_xx__x__xxx____x_
                                    .OperatorTool);
                        upgradeDialog._xxxxx_xx___xxx_xxx_xxx();
                    }

                };
            }
            else
            {
                upgradeItem.Sensitive = false;
            }

            skinMenu.SubMenu.Items.Add(upgradeItem);

            // After the upgrade item, one extra item from the parameterless helper is added only
            // when the page's count is above zero.
            if (skinPage.___xx___xxx_xxxx__x_xx_ >
                0)
            {
                skinMenu.SubMenu.Items.Add(
                    __x_xx__x___x___xxx_x__());
            }
        }

        // When the count is above the limit field, a disabled item shows both numbers through
        // string.Format: with a limit of 10 and a count of 12, the format gets 10 and then 12.
        if (skinPage
                .___xx___xxx_xxxx__x_xx_ > _x____xxx_xxx____xx__xx_)
        {
            var limitItem = new MenuItem
            {
                Sensitive = false,
                Label = string.Format(
                    ____xx__x__x__x__x._x__x__x_xx_x__x_x
                        .GetText(__xxx___xx_x__xxx__xx("JYa\u0006Þ",
                            "ø0<o#:~8>|8:"),
                            0, false),
                    _x____xxx_xxx____xx__xx_,
                    skinPage
                        .___xx___xxx_xxxx__x_xx_)
            };
            skinMenu.SubMenu.Items.Add(
                limitItem);
        }

        // The special kind reads a nullable identifier directly; the normal kind uses the Id of a
        // nested object, cast to Guid? so both branches have the same type.
        selectedSkinId = isSpecialKind
            ? brain
                ._____xxx__xxx____xx_x_x._xx_xx_xxxxxxxx____xxx__
            : (Guid?)brain
                ._____xxx__xxx____xx_x_x.___xxxx_x_xx__x__x____x.Id;

        // Only the special kind has a default identifier; for the normal kind it is null.
        defaultSkinId = isSpecialKind
            ? brain
                ._____xxx__xxx____xx_x_x
                ._xxx_x_xx_x_xxxxx_x_xx_
            : (Guid?)null;

        // Fills the submenu from the page's collection with the start value 0, the owned
        // identifiers, the selected and default identifiers, and false.
        __xx_xx_xx__xxxx___xxxx_(
            skinMenu,
            skinPage._xx_xxx__x___xxx__x__xx._____xxx_xxx_xx_xxxx__xx,
            0,
            ownedSkinIds,
            selectedSkinId,
            defaultSkinId,
            false);

        return skinMenu;
    }

    #endregion
}
