/*
 * Builds a menu entry whose submenu shows a tree of nodes from the current graph, marks the nodes
 * linked to every selected item, and lets each node's click act on the whole selection. The
 * builder method works out the ids common to the selection, adds a fixed "link to" entry and an
 * overflow notice, then hands the tree's children to a recursive filler. The filler flattens all
 * depths into that one submenu, showing depth only through icon indentation. All methods read the
 * same static graph instance.
 */
using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using Xwt;
using WelreLio._xxxx_x_x__xx_x___x____;
using WelreLio.____xxxxx_x_x__x_x___;
using WelreLio._x__xx_xxx___x_xxxxx__xx;
using WelreLio.__xxx__x_x_xxx__xx_xx_xx;
using XwtPlus.Menues;
using WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_;
using WelreLio._xxxx_x_x__xx_x___x____._x_xx_x___x_x__xxx____;
using WelreLio._xxxx_x_x__xx_x___x___._x___x_x__x_x_xxx_;
using System.Linq;
using WelreLio.____xxxxx_x_x__x_x___._xx_xx_x___x_x__xxx____;
using WelreLio._xxxx_x_x__xx_x___x___;
using WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x_xx_x_xx___x_xx_x__x_;
using WelreLio.__xxx_xxx___xxx_x___xxx_;
using WelreLio.____xxxxx_x_x__x_x___._xx___x_x_xxxx_x_xxxx_x;
using WelreLio._xxxx_x_x__xx_x___x___._xxx_____x_xxxx_xx_;

namespace WelreLio._xxxxxx_x_x_____x______;
public partial class ___xxxxx_xx___x_x____x_x
{
    /// <summary>
    /// Walks links depth first, adding one item per node to parentItem's submenu and recursing into
    /// each link's children with depth + 1. selectedIds decides which items appear marked. When
    /// forSelection is false, sourceId is the item the clicks act on and must not be null.
    /// </summary>
    private static void ___xx_x_x_xxx____xxxx_x (MenuItem parentItem, List<__x____x____x_xxxxxxx_xx<_xx_xxx_x_xxxxxxx__x_x_>> links, int depth, List<Guid> selectedIds, Guid? sourceId, Guid? excludedId, bool forSelection)
    {
        _x_x_x__xx_xxxx_xx__x_xx graph = _x_xxx_xxx___xx___xxxxx_._x____x_x_xxxx__xxx_xx_x;
        // The edit check is taken once, before the loop, so every item added in this call shares
        // the same enabled state. When forSelection is false, a null sourceId makes .Value throw
        // here.
        bool canEdit = forSelection ? graph.______xxxxx__xx__x__xxxx (true) : graph._x_x__xxxx_____x____xx_ (__x_x____x_xxxx__xx___x_.Linked, sourceId!.Value);
        foreach (__x____x____x_xxxxxxx_xx<_xx_xxx_x_xxxxxxx__x_x_> link in links)
        {
            // The count includes every item already in the submenu, such as the separator, the
            // "link to" entry and the overflow notice. It also includes items added at other
            // depths, because recursion keeps filling the same submenu. So fewer than the limit in
            // nodes may appear.
            if (parentItem.SubMenu.Items.Count >= _xxx_x____xxx_x_x___xx__)
            {
                return;
            }
            _xx_xxx_x_xxxxxxx__x_x_ node = link.__xxx__xxxx_xx_x_____x__;
            Guid nodeId = ((___x___xxx__xx___x__xx_) node).Id;
            // An excluded node is skipped together with its whole subtree, because the recursive
            // call sits inside this branch.
            if (nodeId != excludedId)
            {
                bool isSelected = selectedIds.Contains (((___x___xxx__xx___x__xx_) node).Id);
                // The indent grows 16 per level: depth 0 gives 0 and depth 2 gives 32, with 16
                // passed as the size.
                Xwt.Drawing.Image icon = new __x__x____xx_____xx_xx_ (node, isSelected, depth * 16, 16, graph);
                // On Mac a selected node becomes a checked check item. Everywhere else, and for
                // unselected nodes on Mac, a plain item is used and the mark is carried by the
                // icon.
                if ((__xxx_xxx___x_x_____xxx_.IsMac & isSelected))
                {
                    CheckBoxMenuItem checkItem = __xx___xx__x_xxx_xx_x_.____xx_x___xx__xxx_x_xx_ (_x__x___xx_xx_x_x_xxxx ("Æ÷÷Õ\u0089ýÐÐ¦©¥±°\u0088¹\u0095\u009Cp", "¿\u00168}P9"), false);
                    checkItem.Image = icon;
                    checkItem.Checked = true;
                    if (canEdit)
                    {
                        // Clicking a checked item takes the same path as a selected plain item
                        // below. With forSelection it passes a copy of the selection and the node
                        // id, after the graph check with false succeeds. Otherwise it passes the
                        // source id and the node id.
                        checkItem.Clicked += delegate (object sender, EventArgs e)
                        {
                            if (forSelection)
                            {
                                if (graph.______xxxxx__xx__x__xxxx (false))
                                {
                                    graph._____xx_x_x_____x___x_xx (graph.___xx_x_xx____xxxx__x__x.__xx____xxxxx_x___x_x_.ToList(), ((___x___xxx__xx___x__xx_) node).Id);
                                }
                            }
                            else
                            {
                                graph._xxx_xx____x__xx____x__ (sourceId.Value, ((___x___xxx__xx___x__xx_) node).Id);
                            }
                        };
                    }
                    else
                    {
                        checkItem.Sensitive = false;
                    }
                    parentItem.SubMenu.Items.Add (checkItem);
                }
                else
                {
                    MenuItem item = new MenuItem ();
                    item.Image = icon;
                    if (canEdit)
                    {
                        // isSelected is captured when the menu is built, so the click acts on the
                        // state at that moment, not on any later change.
                        item.Clicked += delegate (object sender, EventArgs e)
                        {
                            if (isSelected)
                            {
                                if (forSelection)
                                {
                                    if (graph.______xxxxx__xx__x__xxxx (false))
                                    {
                                        graph._____xx_x_x_____x___x_xx (graph.___xx_x_xx____xxxx__x__x.__xx____xxxxx_x___x_x_.ToList(), ((___x___xxx__xx___x__xx_) node).Id);
                                    }
                                }
                                else
                                {
                                    graph._xxx_xx____x__xx____x__ (sourceId.Value, ((___x___xxx__xx___x__xx_) node).Id);
                                }
                            }
                            else if (forSelection)
                            {
                                if (graph.______xxxxx__xx__x__xxxx (false))
                                {
                                    graph._x_x_x_x____x__x_xx__x__ (new List<Guid> (graph.___xx_x_xx____xxxx__x__x.__xx____xxxxx_x___x_x_), ((___x___xxx__xx___x__xx_) node).Id);
                                }
                            }
                            else
                            {
                                // For an unselected node outside selection mode, the first call
                                // joins source and node. Then, if an excluded id was given, the
                                // source and that id are passed to the same call the selected
                                // branch uses.
                                graph._xxx__x__x___x__x_x (sourceId.Value, ((___x___xxx__xx___x__xx_) node).Id);
                                if (excludedId.HasValue)
                                {
                                    graph._xxx_xx____x__xx____x__ (sourceId.Value, excludedId.Value);
                                }
                            }
                        };
                    }
                    else
                    {
                        item.Sensitive = false;
                    }
                    // Runs after the icon is set, because it reads the icon's width to size the
                    // label.
                    __x_xxxx_x__xx_xx_xx_x (icon, item);
                    parentItem.SubMenu.Items.Add (item);
                }
                ___xx_x_x_xxx____xxxx_x (parentItem, link.____xxxx_x__x_xx_x_x, depth + 1, selectedIds, sourceId, excludedId, forSelection);
            }
        }
    }

    /// <summary>
    /// On Windows only, gives the item a label of spaces wide enough to make room for the indented
    /// icon. Other platforms keep the label unset.
    /// </summary>
    private static void __x_xxxx_x__xx_xx_xx_x (Xwt.Drawing.Image image, MenuItem menuItem)
    {
        if (__xxx_xxx___x_x_____xxx_.IsWindows)
        {
            double charWidth = 3.25;
            double padding = 35;
            // Subtracts 35 for padding and allows 3.25 per space, truncating the result. An icon
            // 100 wide gives (100 - 35) / 3.25 = 20 spaces, and one 50 wide gives 15 / 3.25 = 4.6,
            // which truncates to 4.
            int spaceCount = (int) (((image.Width - padding) / charWidth));
            menuItem.Label = new string (' ', spaceCount);
        }
    }

    /// <summary>
    /// Returns the finished menu entry. Every branch that picks primaryId indexes the selection, so
    /// the selection must not be empty.
    /// </summary>
    private static MenuItem _x__xx__xx_x_x__x_xxx_x (___x_x_xx_xx_x____xx__x owner)
    {
        MenuItem menu = new MenuItem (_xxxx_x_x__xx_x___x____.GetText (_x__x___xx_xx_x_x_xxxx ("Æ÷÷Õ\u0089ýÐÐ¦©¥±°\u0088¹\u0095\u009Cp", "¿\u00168}P9"), 0, false));

        menu.SubMenu = new _xxxxx__xxx____x_x_xxxx ();
        _x_x_x__xx_xxxx_xx__x_xx graph = _x_xxx_xxx___xx___xxxxx_._x____x_x_xxxx__xxx_xx_x;
        List<Guid> commonIds = [];
        Guid primaryId;
        // Prefers the current item, but only if it is part of the selection and the second
        // property is set. Its links then seed commonIds.
        if ((object) graph.___xx_x_xx____xxxx__x__x.___xx_x_xxxxxx___xxx_x__ != null
            && graph.___xx_x_xx____xxxx__x__x.__xx____xxxxx_x___x_x_.Contains (graph.___xx_x_xx____xxxx__x__x.___xx_x_xxxxxx___xxx_x__.Id)
            && (object) graph.___xx_x_xx____xxxx__x__x._x__xxx_x_xx_x___x_xxxxx != null)
        {
            commonIds = [..graph.___xx_x_xx____xxxx__x__x._x__xxx_x_xx_x___x_xxxxx._x__xx_xxx__xx_______x_.Select (n => n.Id)];
            primaryId = graph.___xx_x_xx____xxxx__x__x.___xx_x_xxxxxx___xxx_x__.Id;
        }
        else if (graph.___xx_x_xx____xxxx__x__x._x_xx_x___x_xxxxx_xxxx_x (graph.___xx_x_xx____xxxx__x__x.__xx____xxxxx_x___x_x_[0], out ___x_xxx_xxx_xxx_x_xxxxx links, _x_x_xxxx__x_x_x_x__x.Linked))
        {
            commonIds = [..links._x__xx_xxx__xx_______x_.Select (n => n.Id)];
            primaryId = graph.___xx_x_xx____xxxx__x__x.__xx____xxxxx_x___x_x_[0];
        }
        else
        {
            primaryId = graph.___xx_x_xx____xxxx__x__x.__xx____xxxxx_x___x_x_[0];
        }
        if (commonIds.Count > 0)
        {
            foreach (Guid selectedId in graph.___xx_x_xx____xxxx__x__x.__xx____xxxxx_x___x_x_)
            {
                if (selectedId != primaryId)
                {
                    if (graph.___xx_x_xx____xxxx__x__x._x_xx_x___x_xxxxx_xxxx_x (selectedId, out ___x_xxx_xxx_xxx_x_xxxxx otherLinks, _x_x_xxxx__x_x_x_x__x.Linked))
                    {
                        // Each further selected id narrows the set to ids that both lists share. A
                        // selected id whose lookup fails leaves the set unchanged. For example,
                        // {A,B,C} intersected with {B,C,D} gives {B,C}.
                        commonIds = [.. otherLinks._x__xx_xxx__xx_______x_.Select (n => n.Id).Intersect (commonIds)];
                    }
                    // Once nothing is common, checking the remaining selected ids cannot add
                    // anything back, so the loop stops.
                    if (commonIds is null || commonIds.Count == 0)
                    {
                        break;
                    }
                }
            }
        }
        MenuItem linkToItem = new MenuItem (_xxxx_x_x__xx_x___x____.GetText (_x__x___xx_xx_x_x_xxxx ("", "r·®Â\u0001Ûs¡ü"), 0, false));
        if (!graph.______xxxxx__xx__x__xxxx (true))
        {
            linkToItem.Sensitive = false;
        }
        // The handler is attached even when the item is disabled. It opens the dialog with a copy
        // of the selection.
        linkToItem.Clicked += delegate (object sender, EventArgs e)
        {
            _xxxx_x__xxx_______x__ dialog = new (_x_xxx_xxx___xx___xxxxx_._xx______x_x_x__xx_x___, graph.___xx_x_xx____xxxx__x__x.__xx____xxxxx_x___x_x_.ToList(), _xx___x_xxx_xxxx_x__xx.__x_x_xxx____xxx__x___, ___x_xxxx_x_xx_xx__x____.___xx_x_xx____xxxx__x__x);
            dialog._____x_xx_xxx_xx__xxxx();
        };
        _x_____x_x__x_x_x____x_ (linkToItem);
        menu.SubMenu.Items.Add (linkToItem);
        _x__xxxxx__xx_x___x__xx_ result = graph.____x__x__x_x_xx____xx_ ();
        if (result.__xx_x_x_x___xx__x__x > 0)
        {
            menu.SubMenu.Items.Add (_xxx_xxxx_xx__x__xx__x_ ());
            // Shown only when the graph reports more entries than the limit. It formats the limit
            // and the total into a disabled line.
            if (result.__xx_x_x_x___xx__x__x > _xxx_x____xxx_x_x___xx__)
            {
                MenuItem moreItem = new MenuItem();
                moreItem.Sensitive = false;
                moreItem.Label = string.Format (_xxxx_x_x__xx_x___x____.GetText (_x__x___xx_xx_x_x_xxxx ("q&9\"98\u0003C0\u0012ñùüöçÌÂÔ÷\u00A0°\u008E»²\u0091\u0085\u0086¶g\\nqn", ""), 0, false), _xxx_x____xxx_x_x___xx__, result.__xx_x_x_x___xx__x__x);
                menu.SubMenu.Items.Add (moreItem);
            }
            // Starts at depth 0 from the result's children with no source and nothing excluded.
            // Nodes linked to every selected item therefore appear marked.
            ___xx_x_x_xxx____xxxx_x (menu, result._____x_xxxx_____x_x_x_.____xxxx_x__x_xx_x_x, 0, commonIds, null, null, true);
        }
        return menu;
    }

    /// <summary>
    /// Creates a separator and passes it to the platform call. The string passed alongside is
    /// chosen by the static flag.
    /// </summary>
    public static MenuItem _xxx_xxxx_xx__x__xx__x_ ()
    {
        MenuItem separator = new SeparatorMenuItem ();
        ___xxxx_x_x_xx__x_____x.Platform.__xx__x_x_x__x_xxxx_x_x_ (separator, ___xxxx_x_x_xx__x_____x.____xx_____xxx___xxx_xx ? _x__x___xx_xx_x_x_xxxx ("AmaqlGKSp!%'\n\u0005\u0017\u000F\u0007\u001D÷åã", "¬NOºÚg") : _x__x___xx_xx_x_x_xxxx ("", "#\u0087çU¼YXÛ·âþ´"));
        return separator;
    }
}
