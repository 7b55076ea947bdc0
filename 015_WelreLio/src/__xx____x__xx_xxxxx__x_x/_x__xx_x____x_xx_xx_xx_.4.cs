/*
 * Builds a menu entry whose submenu lists a tree of nodes as one flat, indented column, marking
 * the nodes that are related to every selected id. The menu builder first works out that shared id
 * set, adds a search entry, a separator and sometimes a limit notice. It then passes the tree
 * root's children to a recursive method that appends one item per node, parent before children,
 * into that same submenu. Each item's click handler calls back into the object read from the
 * static field, using either the current selection or a single source id. Two small helpers pad
 * item labels to their image width and create separators.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._xx___x___xxxxxx_xxxxxx;
using WelreLio._xx__x_x_x_x__x___x__xxx;
using WelreLio._xxxxx_xx____x__xx_x_x_;
using WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___;
using Xwt;
namespace WelreLio.__xx____x__xx_xxxxx__x_x;

public partial class _x__xx_x____x_xx_xx_xx_
{
    /// <summary>
    /// Every node is added straight into parentItem's submenu, never into nested submenus, so depth
    /// only widens the indent passed to the image (depth 2 gives 32). In selection mode sourceId is
    /// never dereferenced, which is why the menu builder can pass null for it.
    /// </summary>
    private static void __x____x__xxxxxxx__xx__(
        MenuItem parentItem, 
        List<_x__xx__xxx_xx__x___x_<_x_xx__x__x____x_x_x_x>> nodes, 
        int depth, 
        List<Guid> checkedIds, 
        Guid? sourceId, 
        Guid? excludedId, 
        bool forSelection)
    {
        var brain = _x_x_xxxx__xx_______xx._x_x___x__x_xx__x_xxx_x;
        // Edit permission is decided once for the whole list. Selection mode asks with no
        // arguments; otherwise the pair kind and sourceId are passed.
        var canEdit = forSelection
            ? brain.____xxxxxxxx__xxx_xx_x() 
            : brain.__xxxxx___xxx_x__x_x_xx(_xx_x____xxxx__x__x_x.ThoughtIdAndInnerThoughtIdPair, sourceId!.Value);

        foreach (var node in nodes)
        {
            // The cap counts everything already in the submenu, including the search entry,
            // separator and limit notice. Because every recursion level shares this submenu,
            // reaching it also stops deeper levels.
            if (parentItem.SubMenu.Items.Count >= _x_x___xxx____x____x__x)
            {
                break;
            }

            var thought = node._xx__xxx__xx_xxx_x_xx_x;
            // The continue also skips the recursive call at the bottom, so the excluded node's
            // whole subtree is left out.
            if (excludedId.HasValue && thought.Id == excludedId.Value)
            {
                continue;
            }

            // The click handlers capture isChecked, so each handler acts on the state as it was
            // when the menu was built.
            var isChecked = checkedIds.Contains(thought.Id);
            var image = new _______xxxxx___________x(thought, isChecked, depth * 16, 16, brain);

            // With the flag on, a checked node gets a check item with an empty label, and its
            // handler only ever takes the unchecked-path call. All other nodes get a plain item
            // whose handler picks the call by isChecked.
            if (______x_xx___x__xxxxx_xx.________x_xx_x_xxxxxxxx && isChecked)
            {
                var checkItem = _x___xx_x_x__x____xxxx_.__x___x_xx_x____x____xx_("", false);
                checkItem.Image = image;
                checkItem.Checked = true;

                if (canEdit)
                {
                    checkItem.Clicked += (sender, e) =>
                    {
                        if (forSelection)
                        {
                            // Permission is asked again at click time, passing false, before
                            // acting on a copy of the current selection.
                            if (brain.____xxxxxxxx__xxx_xx_x(false))
                            {
                                brain._xxx_xxx_x_x_xx_xx__x_x_(
                                    brain._xx__x_xx__x_xx_xxx__xxx.______xxxxx___x___x__x.ToList(),
                                    thought.Id);
                            }
                        }
                        else
                        {
                            brain.____xx_xx_x_x___x_xx_x_(sourceId!.Value, thought.Id);
                        }
                    };
                }
                else
                {
                    checkItem.Sensitive = false;
                }

                parentItem.SubMenu.Items.Add(checkItem);
            }
            else
            {
                var item = new MenuItem();

                item.Image = image;
                if (canEdit)
                {
                    item.Clicked += (sender, e) =>
                    {
                        if (isChecked)
                        {
                            if (forSelection)
                            {
                                if (brain.____xxxxxxxx__xxx_xx_x(false))
                                {
                                    brain._xxx_xxx_x_x_xx_xx__x_x_(
                                        brain._xx__x_xx__x_xx_xxx__xxx.______xxxxx___x___x__x.ToList(),
                                        thought.Id);
                                }
                            }
                            else
                            {
                                brain.____xx_xx_x_x___x_xx_x_(sourceId!.Value, thought.Id);
                            }
                        }
                        else
                        {
                            if (forSelection)
                            {
                                if (brain.____xxxxxxxx__xxx_xx_x(false))
                                {
                                    brain.___x_xxxx__xxxxx__x__x_x(
                                        new List<Guid>(brain._xx__x_xx__x_xx_xxx__xxx.______xxxxx___x___x__x),
                                        thought.Id);
                                }
                            }
                            else
                            {
                                // Outside selection mode, after the call for sourceId and this
                                // node, the excluded id is passed to the same call the checked
                                // path uses.
                                brain.__x_xxxxx____x_x_x_x_x__(sourceId!.Value, thought.Id);
                                if (excludedId.HasValue)
                                {
                                    brain.____xx_xx_x_x___x_xx_x_(sourceId!.Value,
                                        excludedId.Value);
                                }
                            }
                        }
                    };
                }
                else
                {
                    item.Sensitive = false;
                }

                // Sizes the label only after the image is set, since the padding is derived from
                // the image width.
                _x_xx_x_xxxxx__xx_x(image, item);
                parentItem.SubMenu.Items.Add(item);
            }

            // Recursing after adding the item places each node's children directly below it, one
            // indent step deeper.
            __x____x__xxxxxxx__xx__(
                parentItem,
                node.__x_x_xxxxx_xxx__x_____x,
                depth + 1,
                checkedIds,
                sourceId,
                excludedId,
                forSelection);
        }
    }

    private static void _x_xx_x_xxxxx__xx_x(Xwt.Drawing.Image image, MenuItem item)
    {
        // Fills the label with spaces so the item is roughly as wide as its image. For example, an
        // image width of 100 gives (100 - 35) / 3.25 = 20, truncated by the cast to 20 spaces.
        if (______x_xx___x__xxxxx_xx._____xx_xx___x_xx__x_x_x)
        {
            const double characterWidth = 3.25;
            const double labelPadding = 35;
            var spaceCount = (int)((image.Width - labelPadding) / characterWidth);
            item.Label = new(' ', spaceCount);
        }
    }

    private static MenuItem _xx_xx__x_x_xx__x___xx__(_xxxx_x_x__x__xx_x_x_xx context)
    {
        MenuItem menuItem = new(
            ___xxx_x_xxxx_x____x___x.GetText(_x_x_x_x___x__x_xxx_____("", "1\u001EÜ\u008CM"), 0, false)
        )
        {
            SubMenu = new _x__x_xx___x_xx_x____x()
        };

        var brain = _x_x_xxxx__xx_______xx._x_x___x__x_xx__x_xxx_x;
        var sharedIds = new List<Guid>();
        Guid firstId;

        // The shared set is seeded from the object's collection only when that object is non-null,
        // is part of the selection and the other property is non-null. That object's id then
        // becomes firstId and is skipped in the loop below.
        if (brain._xx__x_xx__x_xx_xxx__xxx._xx_x_x_xxxxx__xxx__x__ != null && brain._xx__x_xx__x_xx_xxx__xxx.______xxxxx___x___x__x.Contains(brain._xx__x_xx__x_xx_xxx__xxx._xx_x_x_xxxxx__xxx__x__.Id) && brain._xx__x_xx__x_xx_xxx__xxx.____xx__xx__xx__x_x__xx_ != null)
        {
            sharedIds = brain._xx__x_xx__x_xx_xxx__xxx.____xx__xx__xx__x_x__xx_.___xx_x___x_xxxx_____x_.Select(thought => thought.Id).ToList();
            firstId = brain._xx__x_xx__x_xx_xxx__xxx._xx_x_x_xxxxx__xxx__x__.Id;
        }
        else
        {
            // The fallback seeds from the first selected id, looking through sub-items. If that
            // lookup fails, the set stays empty and the intersection loop is skipped.
            if (brain._xx__x_xx__x_xx_xxx__xxx._x_x__xx_xxx_xxxxx____(brain._xx__x_xx__x_xx_xxx__xxx.______xxxxx___x___x__x[0], out var firstRelatives,
                ____xx__xxxxx_xx__xx_xx.___xx_x_x_xx_______x__x.SearchInSubThoughts))
            {
                sharedIds = firstRelatives.___xx_x___x_xxxx_____x_.Select(thought => thought.Id).ToList();
            }
            firstId = brain._xx__x_xx__x_xx_xxx__xxx.______xxxxx___x___x__x[0];
        }

        if (sharedIds.Count > 0)
        {
            // Each remaining selected id narrows the set to the ids shared with its own relatives.
            // For example, {A,B,C} meeting {B,C,D} gives {B,C}, and then meeting {D} gives {} and
            // ends the loop.
            foreach (var selectedId in brain._xx__x_xx__x_xx_xxx__xxx.______xxxxx___x___x__x)
            {
                if (selectedId == firstId)
                {
                    continue;
                }

                if (brain._xx__x_xx__x_xx_xxx__xxx._x_x__xx_xxx_xxxxx____(selectedId, out var relatives, ____xx__xxxxx_xx__xx_xx.___xx_x_x_xx_______x__x.SearchInSubThoughts))
                {
                    // An id whose lookup fails leaves the set unchanged rather than emptying it.
                    sharedIds = relatives.___xx_x___x_xxxx_____x_.Select(thought => thought.Id).Intersect(sharedIds).ToList();
                }

                if (sharedIds == null)
                {
                    break;
                }

                if (sharedIds.Count == 0)
                {
                    // Once the set is empty, further intersections cannot add anything back.
                    break;
                }
            }
        }

        var searchItem = new MenuItem(___xxx_x_xxxx_x____x___x.GetText(_x_x_x_x___x__x_xxx_____("", "Ýx4\u0097PXAà1"), 0, false))
        {
            Sensitive = brain.____xxxxxxxx__xxx_xx_x()
        };

        searchItem.Clicked += (sender, e) =>
        {
            // The window receives a copy of the selection taken at click time, not when the menu
            // was built.
            var searchWindow = new _____x___x__x__xxxxxx_x_(
                _x_x_xxxx__xx_______xx._xxxxx_xxxx_x_xx_xx____,
                brain._xx__x_xx__x_xx_xxx__xxx.______xxxxx___x___x__x.ToList(),
                __xx_x_______xxx____x_x_.ConditionAnd,
                _x__x_x__xxx_x__xx_x_xx_.ItemTypeLink);
            searchWindow._xxx____x_x_______xx();
        };

        _x__xxxxx__x__x_x_x_x___(searchItem);
        menuItem.SubMenu.Items.Add(searchItem);

        var tree = brain._xx_xx____xxx__x_x_x_x_x();

        // With an empty tree the menu holds only the search entry, with no separator.
        if (tree._xx__x_x___xxxxx_xx___x == 0)
        {
            return menuItem;
        }

        menuItem.SubMenu.Items.Add(_x_xxxxx_x_x__x__x__x());

        // The disabled notice is formatted with the cap and the tree's total count, and it is
        // shown only when the total exceeds the cap.
        if (tree._xx__x_x___xxxxx_xx___x > _x_x___xxx____x____x__x)
        {
            var limitItem = new MenuItem
            {
                Sensitive = false,
                Label = string.Format(___xxx_x_xxxx_x____x___x.GetText(_x_x_x_x___x__x_xxx_____("uZ5>5<\u0007G4\u001E\rõàòãÈÆÈûÜ¼\u008A¿¶\u0095\u0089\u009Aº\u009APjuj", ""), 0, false), _x_x___xxx____x____x__x, tree._xx__x_x___xxxxx_xx___x)
            };

            menuItem.SubMenu.Items.Add(limitItem);
        }

        // Selection mode with no source or excluded id. The shared set decides which nodes appear
        // checked.
        __x____x__xxxxxxx__xx__(
            menuItem,
            tree._x_xx_x__xx_x_.__x_x_xxxxx_xxx__x_____x,
            0,
            sharedIds,
            null,
            null,
            true);

        return menuItem;
    }

    public static MenuItem _x_xxxxx_x_x__x__x__x()
    {
        var separator = new SeparatorMenuItem();
        // The separator's second argument comes from a call or from a fixed decoded string,
        // depending on the flag.
        __x__x____xx__x___x___xx.__xxx__x_xx____x__x_x__x._xx___xxx_xxx_____(separator, __x__x____xx__x___x___xx._x_x_xx___x___x_xxxx__ ? _x__x_xx___x_xx_x____x._x_xxxxxxx_xx____xxxxx___() : _x_x_x_x___x__x_xxx_____("êÄÓÓ¶\u0084¿³»¨\u0089\u009D\u008FQl`vlDX\\H", ""));
        return separator;
    }
}
