/*
 * Builds menu item lists for navigation history, open windows, tabs of the active window,
 * workspaces and entries, reading shared static state on _x_xxx_xxx___xx___xxxxx_ at the moment
 * each list is built. The Clicked handlers capture the objects and offsets current at build time,
 * so a list has to be rebuilt to reflect later changes. With no active brain, the history builder
 * falls back to the item built from the context, while the workspace and entry builders return
 * null. Clicking a history entry moves the brain first and only then raises a navigation tab
 * event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.____xxxxx_x_x__x_x___;
using WelreLio._x__xx_xxx___x_xxxxx__xx;
using Xwt;

namespace WelreLio._xxxxxx_x_x_____x______;

public partial class ___xxxxx_xx___x_x____x_x
{
    /// <summary>
    /// Returns one item when the chosen direction has zero or one history entry. Otherwise it
    /// returns a single parent item whose submenu starts with the item built from the context,
    /// followed by the entries from the second one on.
    /// </summary>
    private static List<MenuItem> __xxxx_xxx_xx_x______x_x(___x_x_xx_xx_x____xx__x context, bool backward)
    {
        List<MenuItem> mItems = [];

        // Without an active brain there is no history to read, so the else branch at the end adds
        // only the context-built item.
        var activeBrain = _x_xxx_xxx___xx___xxxxx_._x____x_x_xxxx__xxx_xx_x;
        if (activeBrain is not null)
        {
            var history = activeBrain.__x_xxx_xx_xx_xx_xx_x__x();
            if (backward)
            {
                var backEntries = history.__x__xx___xx_x__x_x_xx_x;
                backEntries.Reverse();
                List<MenuItem> items = [];
                // Backward offsets count down from -1. For three entries after the reversal, the
                // loop assigns -1, -2 and -3 in order.
                var idx = -1;
                for (int i = 0; i < backEntries.Count; i++)
                {
                    // The offset is copied into a per-iteration local so that each Clicked lambda
                    // keeps its own value. If the lambda captured idx directly, every handler
                    // would see its final value, which is one step past the last entry.
                    var offset = idx;
                    var entryName = backEntries[i].__x___x_xxx__x_x_x__x_x;
                    var entryItem = new MenuItem(_xxxx_x_x__xx_x___x____.GetText(
                        _x__x___xx_xx_x_x_xxxx("@e|u~HI\x1A~& $y\v\v\b\x1c", "ä¥å¤ù§©Òß½Ô¬ûæ¯"),
                        new[] { entryName }));
                    entryItem.Clicked += (sender, args) =>
                    {
                        // The brain navigates by the offset before the event is raised. The event
                        // label uses the entry name for offset -1; otherwise it shows the step
                        // count followed by a fixed suffix, so offset -3 gives "3" plus the
                        // suffix.
                        activeBrain.__x__x_xx_xxxxx_x_x_xx(offset);
                        var tabEvent = __xx_x_x_xx____x____xx.____x___x_x_x___xxxx__x(
                            _xxxx_x_x__xx_x___x____.GetText(
                                _x__x___xx_xx_x_x_xxxx("\u0008) )\0\u000F\nX8àâæ·õÉÊÚ", "ÄÅÛÞ\u0012Ë4txñÄP"),
                                new[]
                                {
                                    offset == -1
                                        ? entryName
                                        : (-offset).ToString() + _x__x___xx_xx_x_x_xxxx("»ÃÊÄÞÑ«¿", "\u0093^\u0084%YÏ_}")
                                }),
                            _x_xxx_xxx___xx___xxxxx_._x____x_x_xxxx__xxx_xx_x._xxxx____x__xx____x_x_x,
                            _x_xxx_xxx___xx___xxxxx_._x____x_x_xxxx__xxx_xx_x.__x_x_xx_xxxx_____x_xx__.__xx_xx____x_xxxx__xx__,
                            __xx_x_x_xx____x____xx.__x_x__x_____x__xx_xxxx_.Navigation,
                            default(_xx_xx__xxx__xx____xxxx_));
                        ___xxxx_x_x_xx__x_____x._x_xx______x_xx_xxxxxxx_.___x___xxx__x_x_x_x_xxx_(tabEvent);
                    };
                    items.Add(entryItem);
                    idx--;
                }

                switch (items.Count)
                {
                    // An empty history also matches this case, so the menu is never left without
                    // an item.
                    case <= 1:
                    {
                        var singleItem = ___x_xxxxx_xx__xxxxxxx_x(context);
                        mItems.Add(singleItem);
                        break;
                    }
                    default:
                    {
                        var moreItem = new MenuItem(_xxxx_x_x__xx_x___x____.GetText(
                            _x__x___xx_xx_x_x_xxxx("", "ÂÀX\n"), 0, false));
                        mItems.Add(moreItem);

                        moreItem.SubMenu = new _xxxxx__xxx____x_x_xxxx();
                        var firstItem = ___x_xxxxx_xx__xxxxxxx_x(context);
                        moreItem.SubMenu.Items.Add(firstItem);
                        // The loop starts at 1, so items[0] is dropped and the context-built item
                        // takes its place at the top. With four entries, the submenu holds the
                        // context item plus entries 1 to 3, four items in all.
                        for (var i = 1; i < items.Count; i++)
                        {
                            moreItem.SubMenu.Items.Add(items[i]);
                        }

                        break;
                    }
                }
            }
            else
            {
                var forwardEntries = history.__x_x_xxxx__xxxxxx___x_x;
                List<MenuItem> forwardItems = [];
                // Forward offsets count up from +1, one per entry in list order.
                var idx = 1;
                for (int i = 0; i < forwardEntries.Count; i++)
                {
                    var entryName = forwardEntries[i].__x___x_xxx__x_x_x__x_x;
                    var entryItem = new MenuItem(_xxxx_x_x__xx_x___x____.GetText(
                        _x__x___xx_xx_x_x_xxxx("", "5\u0002A\n¹=E*F"),
                        new[] { entryName }));
                    // Copied per iteration for the same capture reason as in the backward branch.
                    var offset = idx;
                    entryItem.Clicked += (sender, args) =>
                    {
                        activeBrain.__x__x_xx_xxxxx_x_x_xx(offset);
                        // Offset 1 is labelled with the entry name. Larger offsets show the number
                        // with a fixed suffix, so offset 2 gives "2" plus the suffix.
                        var tabEvent = __xx_x_x_xx____x____xx.____x___x_x_x___xxxx__x(
                            _xxxx_x_x__xx_x___x____.GetText(
                                _x__x___xx_xx_x_x_xxxx("ÐÁØÁØ§¢à\u0090¸\u008A\u009Eßªeca", "%[CÙ\u0014ñó|â°ÕM"),
                                new[]
                                {
                                    offset == 1
                                        ? entryName
                                        : offset.ToString() + _x__x___xx_xx_x_x_xxxx("\bNUI-$<*", "ï¡òà«ûªÈ")
                                }),
                            _x_xxx_xxx___xx___xxxxx_._x____x_x_xxxx__xxx_xx_x._xxxx____x__xx____x_x_x,
                            _x_xxx_xxx___xx___xxxxx_._x____x_x_xxxx__xxx_xx_x.__x_x_xx_xxxx_____x_xx__.__xx_xx____x_xxxx__xx__,
                            __xx_x_x_xx____x____xx.__x_x__x_____x__xx_xxxx_.Navigation,
                            default(_xx_xx__xxx__xx____xxxx_));
                        ___xxxx_x_x_xx__x_____x._x_xx______x_xx_xxxxxxx_.___x___xxx__x_x_x_x_xxx_(tabEvent);
                    };
                    forwardItems.Add(entryItem);
                    idx++;
                }

                // Applies the same rule as the backward branch: zero or one entry gives the
                // context item alone, and more entries give a parent item whose submenu replaces
                // the first entry.
                switch (forwardItems.Count)
                {
                    case <= 1:
                    {
                        var singleItem = ___x_xxxxx_xx__xxxxxxx_x(context);
                        mItems.Add(singleItem);
                        break;
                    }
                    default:
                    {
                        var moreItem = new MenuItem(_xxxx_x_x__xx_x___x____.GetText(
                            _x__x___xx_xx_x_x_xxxx("", "0ß\t\u009DJÝj£"), 0, false));
                        mItems.Add(moreItem);

                        moreItem.SubMenu = new _xxxxx__xxx____x_x_xxxx();
                        var firstItem = ___x_xxxxx_xx__xxxxxxx_x(context);
                        moreItem.SubMenu.Items.Add(firstItem);
                        for (var i = 1; i < forwardItems.Count; i++)
                        {
                            moreItem.SubMenu.Items.Add(forwardItems[i]);
                        }

                        break;
                    }
                }
            }
        }
        else
        {
            mItems.Add(___x_xxxxx_xx__xxxxxxx_x(context));
        }

        return mItems;
    }

    /// <summary>
    /// Adds one checkable item per window. A click brings that window forward with Present, and
    /// only the window equal to the active one is checked.
    /// </summary>
    private static List<MenuItem> ____xx_xx_____x_____xxx()
    {
        var items = new List<MenuItem>();
        foreach (var window in _x_xxx_xxx___xx___xxxxx_.____xx___xxxxxx__x_xxxxx)
        {
            var item = __xx___xx__x_xxx_xx_x_.____xx_x___xx__xxx_x_xx_(
                window._xxxx__x__xx_x_xx__x__xx.__xx_x___x_xxxx_xxxx_xx_.__xx_x__xxxx_x_______,
                false);
            item.Clicked += (sender, args) => { window.Present(); };
            item.Checked = window == _x_xxx_xxx___xx___xxxxx_._______x_x_x_xx__xx__xxx;
            items.Add(item);
        }

        return items;
    }

    /// <summary>
    /// Returns an empty list when there is no active window.
    /// </summary>
    private static List<MenuItem> _xx______xx_xx_xxx___x()
    {
        var items = new List<MenuItem>();
        if (_x_xxx_xxx___xx___xxxxx_._______x_x_x_xx__xx__xxx is null) return items;

        // The window is captured here, so a later click selects the tab on this window even if
        // another window has become active since the menu was built.
        var activeWindow = _x_xxx_xxx___xx___xxxxx_._______x_x_x_xx__xx__xxx;

        foreach (var tab in activeWindow._xxxx__x__xx_x_xx__x__xx.__xx__x__x_xxx__x_xx___.__x___xx_xx___xx_____xx)
        {
            var item = __xx___xx__x_xxx_xx_x_.____xx_x___xx__xxx_x_xx_(
                tab.__xx_x__xxxx_x_______,
                false);
            item.Clicked += (sender, args) =>
            {
                activeWindow._xxxx__x__xx_x_xx__x__xx.__xx_x___x_xxxx_xxxx_xx_ = tab;
            };
            // Only the tab that is selected when the menu is built gets the check mark.
            item.Checked =
                tab == activeWindow._xxxx__x__xx_x_xx__x__xx.__xx_x___x_xxxx_xxxx_xx_;
            items.Add(item);
        }

        return items;
    }

    /// <summary>
    /// Returns null when there is no active brain. When the static flag is set, it returns the
    /// parent item with an empty submenu and loads no workspaces.
    /// </summary>
    private static MenuItem __x___x_xx_xxxx___x_xx__(___x_x_xx_xx_x____xx__x context)
    {
        var activeBrain = _x_xxx_xxx___xx___xxxxx_._x____x_x_xxxx__xxx_xx_x;
        var mnuItem = new MenuItem(_xxxx_x_x__xx_x___x____.GetText(
            _x__x___xx_xx_x_x_xxxx("\x0f,>\"p6\r\x05\x1fåÚêæòÖßÁ", "#ÎjåD½Ð¨C"),
            0, false));
        if (activeBrain is null) return null;

        mnuItem.SubMenu = new _xxxxx__xxx____x_x_xxxx();
        if (__x_x_x_______xx_x_x_xxx.__xxxxxx_xxx__xx__xx_x_x) return mnuItem;
        var workspaces = ((_x_x_x__xx_xxxx_xx__x_xx)activeBrain)._xx__x__x_xxxx________x_();
        // Sorts workspaces by Name with the default string comparer, so the submenu order does not
        // depend on the order the brain returns them.
        workspaces = workspaces.OrderBy(workspace => workspace.Name).ToArray();
        // An empty result gets a single disabled placeholder item, so the submenu never opens
        // empty.
        if (workspaces.Length == 0)
        {
            var mnuNothing = new MenuItem(_xxxx_x_x__xx_x___x____.GetText(
                _x__x___xx_xx_x_x_xxxx("", ""), 0, false)) { Sensitive = false };
            mnuItem.SubMenu.Items.Add(mnuNothing);
        }
        else
        {
            foreach (var workspace in workspaces)
            {
                var workspaceItem = __xx___xx__x_xxx_xx_x_.____xx_x___xx__xxx_x_xx_(
                    workspace.Name, false);
                // An item is checked only when a current workspace exists and its Id equals this
                // workspace's Id.
                if (_x_xxx_xxx___xx___xxxxx_._xx______x_x_x__xx_x___.__x_x__x_xx______xxx_x_.__xx_x_xx_xx_xx_xxx____ is not null && workspace.Id ==
                    _x_xxx_xxx___xx___xxxxx_._xx______x_x_x__xx_x___.__x_x__x_xx______xxx_x_.__xx_x_xx_xx_xx_xxx____._xxx_x_x___x_xx____x__x)
                {
                    workspaceItem.Checked = true;
                }

                workspaceItem.Clicked += (sender, args) =>
                {
                    // A click opens the workspace through the brain and passes the returned object
                    // to the shared state's setter.
                    var openedWorkspace = activeBrain.___x__x__xx___x_x____xx_(workspace);
                    _x_xxx_xxx___xx___xxxxx_._xx______x_x_x__xx_x___.__x_x__x_xx______xxx_x_._xx_x____x____x_xxxx_x_(openedWorkspace);
                };
                mnuItem.SubMenu.Items.Add(workspaceItem);
            }
        }

        return mnuItem;
    }

    /// <summary>
    /// The mode sets the label, whether an add item appears, which Ids are collected as linked and
    /// which Ids are passed as marked. Returns null when there is no active brain or the brain's
    /// object is null.
    /// </summary>
    private static MenuItem _x_x_______xx_x_x_x__x__(___x_x_xx_xx_x____xx__x context,
        _x_x_x___x___x_xx_x_x mode)
    {
        var activeBrain = _x_xxx_xxx___xx___xxxxx_._x____x_x_xxxx__xxx_xx_x;
        var isOpen = mode == _x_x_x___x___x_xx_x_x._xxxxx____x_xxxx_xxxxx_;
        var mnuItem = new MenuItem(_xxxx_x_x__xx_x___x____.GetText(
            isOpen ? _x__x___xx_xx_x_x_xxxx("", "") : _x__x___xx_xx_x_x_xxxx("", "ÝâªPÌÛ\u0019FÑW"),
            0, false));
        if (activeBrain is null || activeBrain.___xx_x_xx____xxxx__x__x._x__x_x___xxx___xxxx__x_ is null) return null;

        mnuItem.SubMenu = new _xxxxx__xxx____x_x_xxxx();
        if (__x_x_x_______xx_x_x_xxx.__xxxxxx_xxx__xx__xx_x_x) return mnuItem;
        // In open mode the linked list stays empty. In the other mode it holds the Ids of the
        // linked items in the data returned for the current object's Id.
        List<Guid> linkedIds = isOpen
            ? []
            : activeBrain._xxx_x_x__xx_xx__x__x(
                    _x_xxx_xxx___xx___xxxxx_.__x_xx__x___xxxxx__xxxx_._x__x_x___xxx___xxxx__x_.Id, false, true)
                .Data.____xxx__x_x___xx____x__.Select(linked => linked.Id)
                .ToList();
        // The Edit permission for the current Id decides whether the add item has a click handler
        // or is disabled.
        var canEdit = activeBrain._x_x__xxxx_____x____xx_(
            _xx__x___x__xxx_xx_xxx_.__x_x____x_xxxx__xx___x_.Edit,
            _x_xxx_xxx___xx___xxxxx_.__x_xx__x___xxxxx__xxxx_._x__x_x___xxx___xxxx__x_.Id);
        var entries = activeBrain.____x__x__x_x_xx____xx_();
        if (!isOpen)
        {
            var addItem =
                new MenuItem(_xxxx_x_x__xx_x___x____.GetText(
                    _x__x___xx_xx_x_x_xxxx("", "Z\bêQA\u00a0"), 0, false));
            if (canEdit)
                addItem.Clicked += (sender, args) =>
                {
                    // When this flag is false, a message is shown and the handler returns without
                    // opening the dialog.
                    if (!___xxxx_x_x_xx__x_____x.__x_x____x_x__x__xxxxxx_)
                    {
                        ___xxxx_x_x_xx__x_____x._x_xx______x_xx_xxxxxxx_._xxx__xxxxxx_x___xxxx_(
                            _xxxx_x_x__xx_x___x____.GetText(
                                _x__x___xx_xx_x_x_xxxx("", "ì\u0094úvHå"), 0, false),
                            _xxxx_x_x__xx_x___x____.GetText(
                                _x__x___xx_xx_x_x_xxxx("çÚÊÓø\u00A0¢¦°\u008F\u0089À¡\u0085tnaXNCzT[0\u0003?\u0008-\t",
                                    "´ô_\u0098ª¼@(")
                                , 0, false));
                        return;
                    }

                    // The dialog is created for the brain object's Id with the Link and Menu
                    // values and then shown.
                    var dialog = new _xxxx_x__xxx_______x__(
                        _x_xxx_xxx___xx___xxxxx_._xx______x_x_x__xx_x___,
                        activeBrain.___xx_x_xx____xxxx__x__x._x__x_x___xxx___xxxx__x_.Id,
                        _xx__x___x__xxx_xx_xxx_._xx___x_xxx_xxxx_x__xx.Link,
                        _xx__x___x__xxx_xx_xxx_.___x_xxxx_x_xx_xx__x____.Menu);
                    dialog._____x_xx_xxx_xx__xxxx();
                };
            else addItem.Sensitive = false;

            mnuItem.SubMenu.Items.Add(addItem);
            // A separator is added below the add item only when there are entries to list after
            // it.
            if (entries.__xx_x_x_x___xx__x__x >
                0) mnuItem.SubMenu.Items.Add(_xxx_xxxx_xx__x__xx__x_());
        }

        // When the entry count exceeds the limit, a disabled label is added that passes the limit
        // and then the count to the format string.
        if (entries.__xx_x_x_x___xx__x__x > _xxx_x____xxx_x_x___xx__)
        {
            var limitItem = new MenuItem();
            limitItem.Sensitive = false;
            limitItem.Label = string.Format(
                _xxxx_x_x__xx_x___x____.GetText(
                    _x__x___xx_xx_x_x_xxxx("\u0008) )\0\u000F\nX9íøâõÁÞÇÛÛ\u008E«©\u0099²\u0089\u0098\u009A\u008FLlEyxU", "ýMyHn{èèC¨ûý,g"),
                    0, false),
                _xxx_x____xxx_x_x___xx__, entries.__xx_x_x_x___xx__x__x);
            mnuItem.SubMenu.Items.Add(limitItem);
        }

        // Open mode passes two Ids from the brain's object. The other mode passes only the Id of a
        // single object and leaves the secondary Id null.
        Guid? selectedId = isOpen ? activeBrain.___xx_x_xx____xxxx__x__x.__xxxxxx___x______ : activeBrain.___xx_x_xx____xxxx__x__x._____x_x__x__x____x_x___.Id;
        Guid? secondaryId = isOpen ? activeBrain.___xx_x_xx____xxxx__x__x.__xxxxx__x___x___xxxxx__ : null;

        // Fills the submenu from the entries' collection, passing 0, the linked Ids, the selected
        // and secondary Ids, and false.
        ___xx_x_x_xxx____xxxx_x(mnuItem, entries._____x_xxxx_____x_x_x_.____xxxx_x__x_xx_x_x,
            0, linkedIds, selectedId, secondaryId, false);

        return mnuItem;
    }
}
