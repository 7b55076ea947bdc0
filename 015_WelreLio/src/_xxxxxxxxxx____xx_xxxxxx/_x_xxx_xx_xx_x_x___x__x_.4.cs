/*
 * Builds an Xwt menu item whose submenu lists a tree of entries taken from the shared object
 * returned by `__x_xx____xxx_x__xx___x._x_x__xxxx_xx______xx___`, with each entry drawn as an
 * indented image and marked when its id is in a given id list. `_x__x___x_xx_x_xxxx_x_x_` builds
 * the top menu: it works out which ids are shared by every selected item, adds an "Add Root"
 * command, a separator and an optional overflow notice, and then hands the tree to
 * `__xx_xx_xx__xxxx___xxxx_`. That method walks the tree depth first, appending into one flat
 * submenu until a size cap is reached, and wires click handlers that call back into the same
 * shared object. `__x__xx_xxx_x_xxx______` pads labels to suit the image width, and
 * `__x_xx__x___x___xxx_x__` makes the separators.
 */
#region using
#region using: system

using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;
using Xwt.Drawing;
#endregion
#region using: ourbrain

using __x__xxxx__x___x_x__xxx_xx___xx_x_x = WelreLio._x_x___x_xx_xx_xx______x.__xxxxx_xxx__x_x_xxx_xxx;
using __xxx_x_x_xxx__xxxx__x_xx = WelreLio._xxx_x_x_xxx__xxxx__x_xx;
using __x_xxxxxx_xxxx___x___ = WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___;
using ______x___x__xxxx_x_____x = WelreLio.____xx__x__x__x__x._x_______x________x___;
using _xx____x___x_xx___x___x_ = WelreLio.____xx__x__x__x__x._x_______x________x___;
using _x__x__x_xx_x__x_x = WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x;
#endregion

#endregion

namespace WelreLio._xxxxxxxxxx____xx_xxxxxx;


public partial class _x_xxx_xx_xx_x_x___x__x_
{
    private static void __xx_xx_xx__xxxx___xxxx_(
        MenuItem menu,
        List<__xxx_x_x_xxx__xxxx__x_xx._______xx_xxxxxxxx_xx_x<__x_xxxxxx_xxxx___x___.___x______x_xx__x__x__>> nodes,
        int depth,
        List<Guid> selectedIds,
        Guid? parentId,
        Guid? excludedId,
        bool isRootMenu
    )
    {
        // The same object is captured by every click handler below, so handlers act on whatever
        // state it holds when the click happens, not when the menu was built.
        __x__xxxx__x___x_x__xxx_xx___xx_x_x brain =
            __x_xx____xxx_x__xx___x._x_x__xxxx_xx______xx___;
        // Edit rights are decided once per call: the root menu asks the object with `true`, while
        // a nested menu asks for `parentId`, which must then be non-null, because `.Value` throws
        // InvalidOperationException on an empty `Guid?`.
        bool canEdit = 
            isRootMenu
            ? brain.__xx___xxx_xxx_xxxx____x(true)
            : brain._xxx_xx____xx_x__x_xx_x_(
                __x_xxxxxx_xxxx___x___._x_xxxxxxxxx__x___x_x_x_.__x_x__x___x_xx_xx__x_x_,
                parentId.Value
            );

        foreach (__xxx_x_x_xxx__xxxx__x_xx.__xx___x__xxxxx__x_x___<__x_xxxxxx_xxxx___x___.___x______x_xx__x__x__, Guid> entry in nodes)
        {
            // The cap is tested against the submenu's whole item count, which also holds any items
            // added earlier, such as items from outer recursion levels. This break only ends the
            // current level, and each outer level then stops on its next pass.
            if (menu.SubMenu.Items.Count >= _x____xxx_xxx____xx__xx_)
            {
                break;
            }
            bool isSelected;
            __x_xxxxxx_xxxx___x___.___x______x_xx__x__x__ thought 
                = ((__xxx_x_x_xxx__xxxx__x_xx._______xx_xxxxxxxx_xx_x<__x_xxxxxx_xxxx___x___.___x______x_xx__x__x__>)entry)
                ._x_xxxxxxx_xxx_x___xx__;
            Image image;
            Guid thoughtId = 
                ((__x_xxxxxx_xxxx___x___._xx_xx__xxx____xxx__x)thought).Id;
            Guid? excluded =
                excludedId;
            // `continue` runs before the recursive call at the end of the loop, so the excluded
            // entry's whole subtree is left out as well.
            if (thoughtId == excluded)
                continue;

            isSelected =
                    selectedIds.Contains(
                        ((__x_xxxxxx_xxxx___x___._xx_xx__xxx____xxx__x)thought).Id
                    );
            // The first size argument grows 16 per level: depth 0 gives 0, depth 2 gives 32. The
            // image therefore carries the tree indentation.
            image = new _x_x__x_x_xxx___xxxx__x(
                thought,
                isSelected,
                depth * 16,
                16,
                brain
            );
            // `&` on two bools evaluates both sides, but the result equals `&&`: a checked check
            // box appears only when the flag is set and the entry is selected.
            if (______x___x__xxxx_x_____x._____xxx___x_______xx___ & isSelected)
            {
                // The label is empty because the image drawn above carries the visible content.
                CheckBoxMenuItem checkItem = __xx__xx__x___x___x___x_._xxx_xxxx__x____x__x_x(
                    "",
                    false);
                checkItem.Image = image;
                checkItem.Checked = true;
                if (canEdit)
                {
                    // `thought` and `isSelected` are declared inside the loop body, so each
                    // handler captures its own entry rather than the last one.
                    checkItem.Clicked += (sender, e) =>
                    {
                        if (isRootMenu)
                        {
                            // Permission is asked again at click time with `false`, so a click
                            // does nothing if the state has changed since the menu was built.
                            if (brain.__xx___xxx_xxx_xxxx____x(false))
                            {
                                brain.__xxx_x__x_xxx__x__x__xx(
                                    brain._____xxx__xxx____xx_x_x._______xxx____x_xx_xxx.ToList(),
                                    ((__x_xxxxxx_xxxx___x___._xx_xx__xxx____xxx__x)thought).Id
                                );
                            }
                        }
                        else
                        {
                            // In a nested menu every selected entry, check box or plain, goes to
                            // the same call with the parent id and the entry id.
                            brain.__xxx_xxxx_x__xxxx___x(
                                parentId.Value,
                                ((__x_xxxxxx_xxxx___x___._xx_xx__xxx____xxx__x)thought).Id
                            );
                        }
                    };
                }
                else
                {
                    checkItem.Sensitive = false;
                }
                menu.SubMenu.Items.Add(checkItem);
            }
            else
            {
                MenuItem item = new();
                item.Image = image;
                if (canEdit)
                {
                    item.Clicked += (sender, e) =>
                    {
                        // `isSelected` picks between the two calls: selected entries take the same
                        // paths as the check-box handler above, unselected ones take the other
                        // pair of calls.
                        if (isSelected)
                        {
                            if (isRootMenu)
                            {
                                if (brain.__xx___xxx_xxx_xxxx____x(false))
                                {
                                    brain.__xxx_x__x_xxx__x__x__xx(
                                        brain._____xxx__xxx____xx_x_x._______xxx____x_xx_xxx.ToList(),
                                        ((__x_xxxxxx_xxxx___x___._xx_xx__xxx____xxx__x)thought).Id
                                    );
                                }
                            }
                            else
                            {
                                brain.__xxx_xxxx_x__xxxx___x(
                                    parentId.Value,
                                    ((__x_xxxxxx_xxxx___x___._xx_xx__xxx____xxx__x)thought).Id
                                );
                            }
                        }
                        else
                        {
                            if (isRootMenu)
                            {
                                if (brain.__xx___xxx_xxx_xxxx____x(false))
                                {
                                    brain._xx__xx_xxxx_xxx___xx_(
                                        brain._____xxx__xxx____xx_x_x._______xxx____x_xx_xxx.ToList(),
                                        ((__x_xxxxxx_xxxx___x___._xx_xx__xxx____xxx__x)thought).Id
                                    );
                                }
                            }
                            else
                            {
                                // In a nested menu, choosing an unselected entry also passes
                                // `excludedId` to the call used for selected entries, right after
                                // the first call, when an excluded id was given.
                                brain.__xx___xxxx_____xxxxx_x(
                                    parentId.Value,
                                    ((__x_xxxxxx_xxxx___x___._xx_xx__xxx____xxx__x)thought).Id
                                );
                                if (excludedId.HasValue)
                                {
                                    brain.__xxx_xxxx_x__xxxx___x(
                                        parentId.Value,
                                        excludedId.Value
                                    );
                                }
                            }
                        }
                    };
                }
                else
                {
                    // Without edit rights the entry stays visible but cannot be clicked.
                    item.Sensitive = false;
                }
                // Runs before the item is added, so its label is already padded when it is shown.
                __x__xx_xxx_x_xxx______(image, item);
                menu.SubMenu.Items.Add(item);
            }
            // Children are appended to the same flat submenu one level deeper, and they keep the
            // same selection, parent and exclusion, which keeps the depth-first order and the
            // shared cap.
            __xx_xx_xx__xxxx___xxxx_(
                menu,
                ((__xxx_x_x_xxx__xxxx__x_xx._______xx_xxxxxxxx_xx_x<__x_xxxxxx_xxxx___x___.___x______x_xx__x__x__>)entry)._____xxx_xxx_xx_xxxx__xx,
                depth + 1,
                selectedIds,
                parentId,
                excludedId,
                isRootMenu);
        }
    }

    private static void __x__xx_xxx_x_xxx______(
        Image image,
        MenuItem item
    )
    {
        // Only when the flag is set is the label filled with spaces, so the item is wide enough
        // for its image. The label replaces no text, since these items have none.
        if (_xx____x___x_xx___x___x_._x_x_xx_xxxx___x_x____xx)
        {
            double scale = 3.25, offset = 35;
            // Width 100 gives (100 - 35) / 3.25 = 20 spaces. Widths between 31.75 and 35 truncate
            // to 0, and narrower images give a negative count, which `new string` rejects with
            // ArgumentOutOfRangeException.
            int spaces = (int)(((image.Width - offset) / scale));
            item.Label =
                new string(' ', spaces);
        }
    }

    private static MenuItem _x__x___x_xx_x_xxxx_x_x_(
       _x_xxxxxx_x_x_x_x_xx_xx owner
   )
    {
        MenuItem menu = new(_x__x__x_xx_x__x_x.GetText(
            __xxx___xx_x__xxx__xx(
                "\u001D20\u0010B \u001FííìâôËÅæØ§´",
                "rà\u001Bá«\u0094çr"),
            0,
            false
        ))
        {
            // The submenu is set up front because both `Items.Add` calls below and the recursive
            // builder write into it.
            SubMenu = new __xx___xx__x__x____x_()
        };

        __x__xxxx__x___x_x__xxx_xx___xx_x_x brain = __x_xx____xxx_x__xx___x._x_x__xxxx_xx______xx___;

        // It stays empty when neither branch below finds root data. The tree is then drawn with
        // nothing marked.
        List<Guid> commonRootIds = new List<Guid>();

        Guid primaryId;
        MenuItem addRootItem;
        // The first branch applies only when the property is set, its id is among the selected ids
        // and the second property is non-null. That item's id is then the primary one.
        if (brain._____xxx__xxx____xx_x_x._xxx_xxxxxxxx_x__x_xxxxx != null && 
            brain._____xxx__xxx____xx_x_x._______xxx____x_xx_xxx.Contains(brain._____xxx__xxx____xx_x_x._xxx_xxxxxxxx_x__x_xxxxx.Id) && 
            brain._____xxx__xxx____xx_x_x._x_xx_x_x_x_x__xxx_xxx_ != null)
        {
            commonRootIds =
                brain._____xxx__xxx____xx_x_x._x_xx_x_x_x_x__xxx_xxx_._x_x___x__x_x__x_xxx_x__
                .Select(
                    thought => thought.Id
                )
                .ToList();
            primaryId = brain._____xxx__xxx____xx_x_x._xxx_xxxxxxxx_x__x_xxxxx.Id;
        }
        else if (brain._____xxx__xxx____xx_x_x.___xxx__xxxx_x__x_xxx__(
            brain._____xxx__xxx____xx_x_x._______xxx____x_xx_xxx[0],
            out _x_x___x_xx_xx_xx______x.__xx__x___xxxx__xx__x_.____xx___x_xx___xxxx___ rootInfo,
            _x_x___x_xx_xx_xx______x.__xx__x___xxxx__xx__x_._xxxxx__x__x__xx_xx_xxx.Parent))
        {
            commonRootIds =
                rootInfo._x_x___x__x_x__x_xxx_x__
                .Select(
                    thought => thought.Id
                )
                .ToList();
            primaryId = brain._____xxx__xxx____xx_x_x._______xxx____x_xx_xxx[0];
        }
        else
        {
            primaryId = brain._____xxx__xxx____xx_x_x._______xxx____x_xx_xxx[0];
        }
        // Intersection narrows the set to ids shared by all selected items. For example, primary
        // {A, B}, then {B, C}, gives {B}, and a later {C} empties it.
        if (commonRootIds.Count > 0)
        {
            foreach (Guid selectedId in brain._____xxx__xxx____xx_x_x._______xxx____x_xx_xxx)
            {
                if (selectedId != primaryId)
                {
                    // An id whose lookup fails is skipped and does not narrow the set.
                    if (brain._____xxx__xxx____xx_x_x.___xxx__xxxx_x__x_xxx__(
                        selectedId,
                        out _x_x___x_xx_xx_xx______x.__xx__x___xxxx__xx__x_.____xx___x_xx___xxxx___ parentRootInfo,
                        _x_x___x_xx_xx_xx______x.__xx__x___xxxx__xx__x_._xxxxx__x__x__xx_xx_xxx.Parent))
                    {
                        commonRootIds =
                            commonRootIds.Intersect(
                                parentRootInfo
                                ._x_x___x__x_x__x_xxx_x__
                                .Select(thought => thought.Id)
                            )
                            .ToList();
                    }
                    // The loop stops as soon as nothing is shared, since an empty set cannot grow
                    // again.
                    if (commonRootIds == null || commonRootIds.Count == 0) break;
                }
            }

        }
        addRootItem = new(_x__x__x_xx_x__x_x.GetText(
            __xxx___xx_x__xxx__xx(
                "Add Root",
                "Lä8QYi"),
            0,
            false
        ));

        // The item is still added and given a handler when disabled, and a disabled item cannot be
        // clicked.
        if (!brain.__xx___xxx_xxx_xxxx____x(true))
        {
            addRootItem.Sensitive = false;
        }

        addRootItem.Clicked += (sender, e) =>
        {
            // The dialog gets a copy of the selection made at click time, together with two fixed
            // enum values.
            _xxxx___x_xx__xxx_xx__x dialog = new(
                __x_xx____xxx_x__xx___x._xxxxxx_xx_xxx__x_______,
                brain._____xxx__xxx____xx_x_x._______xxx____x_xx_xxx.ToList(),
                __x_xxxxxx_xxxx___x___._______x___x_xx____x_x_.__x_xxx_x__x__xxx___x_x_,
                __x_xxxxxx_xxxx___x___._xxx_x_xx__x__xxx____x_.___xxxx_x__xx__xx____x);
            dialog._xxxxx_xx___xxx_xxx_xxx();
        };
        _x__xx___x_xx__x____x__x(addRootItem);

        // "Add Root" is always the first entry, so it counts toward the cap applied in the tree
        // builder.
        menu.SubMenu.Items.Add(addRootItem);
        __x_xxxxxx_xxxx___x___._x__x_xx___x_xx_____x._xx_x_xx___x_x_xxxxx_x__ roots =
            brain.___x_xx__xxx___xx_xx();
        // With no roots the menu holds only "Add Root", with no separator.
        if (roots.___xx___xxx_xxxx__x_xx_ > 0)
        {
            menu.SubMenu.Items.Add(
                __x_xx__x___x___xxx_x__()
            );
            // A disabled notice is shown when roots exceed the cap, with the cap and the total
            // filled into the format. It also takes a slot, so with cap N and three items already
            // present, at most N - 3 tree entries fit.
            if (roots.___xx___xxx_xxxx__x_xx_ > _x____xxx_xxx____xx__xx_)
            {
                MenuItem moreItem = new();
                moreItem.Sensitive = false;
                moreItem.Label =
                    string.Format(
                        _x__x__x_xx_x__x_x.GetText(
                            __xxx___xx_x__xxx__xx(
                                "%\n\u0005\u000Eåì÷·äÎÝÅÐ¢³¸¶¸«\u008C\u008CºnedvkiK`Z%:",
                                "õ\u0089!Çö\u000C¹"),
                            0,
                            false
                        ),
                        _x____xxx_xxx____xx__xx_,
                        roots.___xx___xxx_xxxx__x_xx_
                    );
                menu.SubMenu.Items.Add(
                    moreItem
                );
            }
            // The root call passes no parent and no exclusion, which the root-menu path never
            // reads. It marks the common ids found above.
            __xx_xx_xx__xxxx___xxxx_(
                menu,
                ((__xxx_x_x_xxx__xxxx__x_xx._______xx_xxxxxxxx_xx_x<__x_xxxxxx_xxxx___x___.___x______x_xx__x__x__>)roots._xx_xxx__x___xxx__x__xx)._____xxx_xxx_xx_xxxx__xx,
                0,
                commonRootIds,
                null,
                null,
                true);
        }
        return menu;
    }

    /// <summary>
    /// A separator is created, then passed with one of two labels chosen by
    /// `DesktopIntegration.UseAlternateLabels` to the call below, and returned for the caller to
    /// add.
    /// </summary>
    public static MenuItem __x_xx__x___x___xxx_x__()
    {
        MenuItem separator = new SeparatorMenuItem();
        
        __x_x_xx____x____xx_x_x.___xx_x__xxxx__x___x_xxx._x__x__xxxxxx__x_____(
            separator,
            global::WelreLio.DesktopIntegration.UseAlternateLabels ?
            __xxx___xx_x__xxx__xx("", ":1Ú\u009B") :
            __xxx___xx_x__xxx__xx("\u000B'24\u0017'\u001E\u001C\u001AËèúîñÌÀÖÌ¤¸¼¨", "]v\u001BXÒ\u008DA")
        );

        return separator;
    }

}
