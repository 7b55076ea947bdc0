/*
 * Builds the tag and type submenus of a context menu for thoughts held by the shared brain
 * instance. The tag builder intersects the tag entries of the selected thoughts to find the ones
 * they all share. It then adds a dialog entry for assigning tags and hands the tag tree and the
 * shared ids to another builder. The type builder works on one focused thought and passes the type
 * tree to a recursive method that adds every node to one flat submenu, indenting each level
 * through its icon. Click handlers read the brain's selection when they fire, while edit
 * permission is fixed when the menu is built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._xxxxx_____xx_xx__x_xxxx;
using WelreLio._xxx__xxx__xx__x__x_xxxx;
using WelreLio.___xx_xxx_________xx_x__;
using WelreLio._xxx__xxx__xx__x__x_xxxx.App_Settings;
using WelreLio.___xx__x___x_x_x_xx_;
using Xwt;
using TypeEntry = WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._xxx_x__x_x_x_____xx__x;
using ThoughtKind = WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x_xxx_x_x__x_xx_x_x_xx;
using DialogMode = WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x_xxx__xxxx__xx__x_x__x;
using ObjectType = WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x_x_x_xxx____x__x_x__x_;
using EntityKind = WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x____x____x_xx_x___x_xx._xxx_x_xx_x__x___x_x_;
using LoadMode = WelreLio._xxxxx_____xx_xx__x_xxxx._xxx_xx___xx_x__x_x__.__x_x___x_xx_xx_x_xx_x;

namespace WelreLio._x_x__xxx_x____xxx_x_xx
{
    public partial class _xx__xx_x__x___xx__xxx
    {
        /// <summary>
        /// Builds the tag submenu. The ids of tags shared by the selected thoughts are computed
        /// first, because they are passed to the nested tag builder at the end.
        /// </summary>
        private static MenuItem _xxx_xx__xxxxx_xx_xxx__x(____x_x_x_x_xxxxx___x_x_ frame)
        {
            var menuItem = new MenuItem(_x_x_xx___xxx_x_x_x___.GetText(__xxxx__x___x___x_______("", "ç´\u0096k["), 0, false));
            menuItem.SubMenu = new ___x__xx__x____x_x__xxx_();
            var brain = __x___x_x__xxxx_xx_x___x.___x_xx______x__x_x_xxx;

            // Starts empty, so if the first thought cannot be loaded no tag counts as shared and
            // the intersection loop is skipped.
            List<Guid> sharedIds = new List<Guid>();
            Guid firstId;
            // The seed comes from the already held object only when the active thought exists, is
            // in the selection and that object is non-null. Otherwise the first selected id is
            // loaded locally.
            if (brain._x__x__xxxx__xx__xx____x._x_xx_x_xxxxxx_x__x_xxx_ != null
                && brain._x__x__xxxx__xx__xx____x._______x___x___xxxx_xx_x.Contains(brain._x__x__xxxx__xx__xx____x._x_xx_x_xxxxxx_x__x_xxx_.Id)
                && brain._x__x__xxxx__xx__xx____x._x_______x_x_xx____xxx_ != null)
            {
                sharedIds = brain._x__x__xxxx__xx__xx____x._x_______x_x_xx____xxx_.__xx_xx______xx____xxx_.Select(entry => entry.Id).ToList();
                firstId = brain._x__x__xxxx__xx__xx____x._x_xx_x_xxxxxx_x__x_xxx_.Id;
            }
            else
            {
                // Indexing [0] requires the selection to hold at least one id. A failed load
                // leaves sharedIds empty.
                if (brain._x__x__xxxx__xx__xx____x._xx_xx__xx_xxxx__xx___x(brain._x__x__xxxx__xx__xx____x._______x___x___xxxx_xx_x[0], out var firstThought, LoadMode.Local))
                {
                    sharedIds = firstThought.__xx_xx______xx____xxx_.Select(entry => entry.Id).ToList();
                }
                firstId = brain._x__x__xxxx__xx__xx____x._______x___x___xxxx_xx_x[0];
            }

            if (sharedIds.Count > 0)
            {
                // Narrows the set by intersecting with each remaining selected thought. For
                // example, seed {A,B,C}, then {B,C,D}, then {C} gives {B,C} and then {C}. A
                // thought that fails to load is skipped and does not narrow the set.
                foreach (var selectedId in brain._x__x__xxxx__xx__xx____x._______x___x___xxxx_xx_x)
                {
                    // The seed thought's entries are already in the set, so intersecting with them
                    // again would change nothing.
                    if (selectedId == firstId)
                    {
                        continue;
                    }

                    if (brain._x__x__xxxx__xx__xx____x._xx_xx__xx_xxxx__xx___x(selectedId, out var thought, LoadMode.Local))
                    {
                        sharedIds = thought.__xx_xx______xx____xxx_
                            .Select(entry => entry.Id)
                            .Intersect(sharedIds)
                            .ToList();
                    }

                    // Once nothing is shared, no later thought can add an id back, so the loop
                    // stops early.
                    if (sharedIds == null || sharedIds.Count == 0)
                    {
                        break;
                    }
                }
            }

            var chooseItem = new MenuItem(_x_x_xx___xxx_x_x_x___.GetText(__xxxx__x___x___x_______("", "ãøÑ\"Ê¾½lø}'\u0013¤"), 0, false));
            // The entry is greyed out when the brain's check with argument true fails, though its
            // click handler is still attached.
            if (!brain._x__xx______xx_x_x_x_x__(true))
                chooseItem.Sensitive = false;

            chooseItem.Clicked += (sender, e) =>
            {
                // ToList runs at click time, so the dialog receives the ids selected at that
                // moment.
                var dialog = new ___x_x__x_xx_____x_x__(
                    __x___x_x__xxxx_xx_x___x.____xx___x__xx___xx__x,
                    brain._x__x__xxxx__xx__xx____x._______x___x___xxxx_xx_x.ToList(),
                    DialogMode.Assign,
                    ThoughtKind.Tag);
                dialog.___xx_xx_xx___x__xx__x_x();
            };
            _x_x__x__xxxxxxxx_x_(chooseItem);

            menuItem.SubMenu.Items.Add(chooseItem);

            var tags = brain.______x__xxxx_x_x_x__x_();
            // The separator and tag tree are added only when at least one tag exists. With none,
            // the submenu holds only the choose entry.
            if (tags._x___x_x_x_x_x_x__xxx_x_ > 0)
            {
                menuItem.SubMenu.Items.Add(_xx_x__xxx_xx__xx_xx_x_x());

                // When the tag count exceeds the limit, a disabled line formatted with the limit
                // and the total is inserted before the tree.
                if (tags._x___x_x_x_x_x_x__xxx_x_ > ___xxx_x_xx_xx___x_xxxx_)
                {
                    var limitItem = new MenuItem();
                    limitItem.Sensitive = false;
                    limitItem.Label = string.Format(_x_x_xx___xxx_x_x_x___.GetText(__xxxx__x___x___x_______("ó\u00A0¿\u00A0»\u0086\u008DÁ²\u0094v|\u007F{XAAQp%3\u00134\u000F\u0012\0\u00013åÞðÿì", "k.dÀn"), 0, false), ___xxx_x_xx_xx___x_xxxx_, tags._x___x_x_x_x_x_x__xxx_x_);
                    menuItem.SubMenu.Items.Add(limitItem);
                }

                // Passes the root tag nodes at depth 0 together with the shared ids computed
                // above.
                _xxxx_____x_xx_____x_xx_(
                    menuItem,
                    tags._x_xx_x__xx___x__x_x_x._x________xxxxx__xx__xxx,
                    0,
                    sharedIds,
                    null,
                    null,
                    true);
            }

            return menuItem;
        }

        /// <summary>
        /// Creates a separator entry. When the flag on _xxx_x__x__x__xxxx__xx__ is set, one extra
        /// call is made on it with a fixed string before it is returned.
        /// </summary>
        public static MenuItem _xx_x__xxx_xx__xx_xx_x_x()
        {
            MenuItem separator = new SeparatorMenuItem();
            if (_xxx_x__x__x__xxxx__xx__._xx_____x_xxx___xxxxxxx)
            {
                _xxx_x__x__x__xxxx__xx__.__xxxx__x_x_x_xx___x_x_.__x_x__xxxx__xxxxx__x_x_(separator, __xxxx__x___x___x_______("±\u009Dv`_vDBcPR6\u00194(>\u0014\u000C\0\u0014ð", "¾9\rð\u000B\u0093h."));
            }
            return separator;
        }

        /// <summary>
        /// Builds the type submenu for the focused thought. It returns null when there is no brain,
        /// when there is no focused thought, or when the other entity is a Thought and the focused
        /// thought is a Tag, so callers must accept a null result.
        /// </summary>
        private static MenuItem ____xx_xx___xxxxx___x_x(____x_x_x_x_xxxxx___x_x_ frame)
        {
            var brain = __x___x_x__xxxx_xx_x___x.___x_xx______x__x_x_xxx;
            if (brain == null)
                return null;

            var menuItem = new MenuItem(_x_x_xx___xxx_x_x_x___.GetText(__xxxx__x___x___x_______("", ""), 0, false));
            if (brain._x__x__xxxx__xx__xx____x._x_x_xxx__x_xx_xxx == null
                || (brain._x__x__xxxx__xx__xx____x._x_x__x_xxxx_xx_xx_xx_x_.__xx___x______x_xxx___x == EntityKind.Thought
                    && brain._x__x__xxxx__xx__xx____x._x_x_xxx__x_xx_xxx.Kind == ThoughtKind.Tag))
            {
                return null;
            }

            menuItem.SubMenu = new ___x__xx__x____x_x__xxx_();
            // A missing type becomes Guid.Empty, which selects the first branch below and is also
            // passed to the tree builder as the current id.
            var typeId = brain._x__x__xxxx__xx__xx____x._x_x_xxx__x_xx_xxx.TypeId ?? Guid.Empty;
            MenuItem typeItem;
            var typeLabel = _x_x_xx___xxx_x_x_x___.GetText(__xxxx__x___x___x_______("", "¥k6Ë6:"), 0, false);
            // Edit permission is checked once, at build time, for the focused thought, and the
            // type and choose entries both use that result.
            var canEdit = brain.__x_____xx__x____x___(ObjectType.Thought, brain._x__x__xxxx__xx__xx____x._x_x_xxx__x_xx_xxx.Id);

            if (typeId == Guid.Empty)
            {
                // With no type, the entry comes from the helper called with the label and true,
                // and its click handler does nothing.
                typeItem = _x_x__xx__x_xxx__x_x_x_x._xx_xxx__xxxxx___x___x(typeLabel, true);
                if (canEdit)
                {
                    typeItem.Clicked += (sender, e) => { };
                }
                else
                {
                    typeItem.Sensitive = false;
                }
            }
            else
            {
                typeItem = new MenuItem(typeLabel);
                if (canEdit)
                {
                    // When a type exists, clicking calls the brain with the id of the other
                    // entity, not the focused thought.
                    typeItem.Clicked += (sender, e) =>
                    {
                        brain.__xx__________x____x_x_x(brain._x__x__xxxx__xx__xx____x._x_x__x_xxxx_xx_xx_xx_x_.Id);
                    };
                }
                else
                {
                    typeItem.Sensitive = false;
                }
            }
            _x_x__x__xxxxxxxx_x_(typeItem);
            menuItem.SubMenu.Items.Add(typeItem);

            var chooseItem = new MenuItem(_x_x_xx___xxx_x_x_x___.GetText(__xxxx__x___x___x_______("", "Jø·Å¯'í"), 0, false));
            if (canEdit)
            {
                chooseItem.Clicked += (sender, e) =>
                {
                    // When this flag is off, a message built from two texts is shown and no dialog
                    // opens.
                    if (!_xxx_x__x__x__xxxx__xx__.___x_xx_x__x_x___xx_____)
                    {
                        _xxx_x__x__x__xxxx__xx__._x_____xx__xxxxx__xx__._xx_x____xxxx_x_x____xx(
                            _x_x_xx___xxx_x_x_x___.GetText(__xxxx__x___x___x_______("wJZ#\u000802\u0016\0\u001F\u0019PÐüôèÀÌÊâÒ\u0094¹½", "výÔç\u000BË©"), 0, false),
                            _x_x_xx___xxx_x_x_x___.GetText(__xxxx__x___x___x_______("", "j\u008A¾\rªÇ&©¡Iz¸@¢5"), 0, false));
                        return;
                    }

                    var dialog = new ___x_x__x_xx_____x_x__(
                        __x___x_x__xxxx_xx_x___x.____xx___x__xx___xx__x,
                        brain._x__x__xxxx__xx__xx____x._x_x_xxx__x_xx_xxx.Id,
                        DialogMode.Assign,
                        ThoughtKind.Type);
                    dialog.___xx_xx_xx___x__xx__x_x();
                };
            }
            else
            {
                chooseItem.Sensitive = false;
            }
            _x_x__x__xxxxxxxx_x_(chooseItem);

            menuItem.SubMenu.Items.Add(chooseItem);

            var types = brain.___x_xx_x_xxxxx_x____x_();
            if (types._x___x_x_x_x_x_x__xxx_x_ > 0)
            {
                menuItem.SubMenu.Items.Add(_xx_x__xxx_xx__xx_xx_x_x());
                // Passing false puts the tree builder in single-thought mode, and typeId
                // identifies the entry treated as current.
                ________x___x_x_x_xx__xx(
                    menuItem,
                    types._x_xx_x__xx___x__x_x_x._x________xxxxx__xx__xxx,
                    0,
                    typeId,
                    false);
            }
            return menuItem;
        }

        /// <summary>
        /// Adds every node of the tree, depth first, to parentItem's submenu as one flat list.
        /// Nesting shows only through the icon indent of depth times 16, so depth 2 gives 32.
        /// forSelection chooses whether clicks act on the whole selection or on the focused
        /// thought.
        /// </summary>
        private static void ________x___x_x_x_xx__xx(
            MenuItem parentItem,
            List<__xx_xxxxx_xx__x_xxx_x__<TypeEntry>> nodes,
            int depth,
            Guid currentTypeId,
            bool forSelection)
        {
            var brain = __x___x_x__xxxx_xx_x___x.___x_xx______x__x_x_xxx;
            // Permission is evaluated again on each recursive call. Selection mode uses the brain
            // check with true; otherwise it uses the kind and id of the other entity.
            var canEdit = forSelection
                ? brain._x__xx______xx_x_x_x_x__(true)
                : brain.__x_____xx__x____x___(
                    brain._x__x__xxxx__xx__xx____x._x_x__x_xxxx_xx_xx_xx_x_.__xx___x______x_xxx___x, 
                    brain._x__x__xxxx__xx__xx____x._x_x__x_xxxx_xx_xx_xx_x_.Id);

            // The foreach casts each element to the keyed node type, so an element of any other
            // type throws InvalidCastException.
            foreach (___xxx__xx_xx___x_x___x<TypeEntry, Guid> node in nodes)
            {
                var entry = node._xx__xx_x___xxx_xxx__xxx;
                var icon = new ___x_x____xx_x____xxxx_(entry, currentTypeId == entry.Id, depth * 16, 16, brain);
                // On Mac the current entry becomes a helper-built check item with an empty label
                // that shows only the icon. This branch skips the __xx__x_xxxxxx___xx___xx call
                // made in the other branch.
                if (_xxx_x__xxx________xxx_x.IsMac
                    && currentTypeId == entry.Id)
                {
                    var checkItem = _x_x__xx__x_xxx__x_x_x_x._xx_xxx__xxxxx___x___x("", true);
                    checkItem.Image = icon;
                    if (canEdit)
                    {
                        checkItem.Clicked += (sender, e) =>
                        {
                            // In selection mode the click calls ___x__xx___x_x__xx_xx___ with the
                            // selection only if the check with false passes. In single mode it
                            // calls __xx__________x____x_x_x with the focused thought's id.
                            if (forSelection)
                            {
                                if (brain._x__xx______xx_x_x_x_x__(false))
                                {
                                    brain.___x__xx___x_x__xx_xx___(brain._x__x__xxxx__xx__xx____x._______x___x___xxxx_xx_x.ToList());
                                }
                            }
                            else
                            {
                                brain.__xx__________x____x_x_x(brain._x__x__xxxx__xx__xx____x._x_x_xxx__x_xx_xxx.Id);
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
                    item.Image = icon;
                    if (canEdit)
                    {
                        item.Clicked += (sender, e) =>
                        {
                            // Clicking an entry that is already current has the same outcome as
                            // the Mac check item, so both platforms behave alike.
                            if (currentTypeId == entry.Id)
                            {
                                if (forSelection)
                                {
                                    if (brain._x__xx______xx_x_x_x_x__(false))
                                    {
                                        brain.___x__xx___x_x__xx_xx___(brain._x__x__xxxx__xx__xx____x._______x___x___xxxx_xx_x.ToList());
                                    }
                                }
                                else
                                {
                                    brain.__xx__________x____x_x_x(brain._x__x__xxxx__xx__xx____x._x_x_xxx__x_xx_xxx.Id);
                                }
                            }
                            else if (forSelection)
                            {
                                // For a different entry in selection mode, the selected ids and
                                // this entry's id go to the brain, again gated by the check with
                                // false.
                                if (brain._x__xx______xx_x_x_x_x__(false))
                                {
                                    brain._x_xxx_____xxxx__x__xx_(brain._x__x__xxxx__xx__xx____x._______x___x___xxxx_xx_x.ToList(), entry.Id);
                                }
                            }
                            else
                            {
                                // In single mode the focused thought's id and the entry id are
                                // passed.
                                brain._xx_x__xxx_x___xx____x(brain._x__x__xxxx__xx__xx____x._x_x_xxx__x_xx_xxx.Id, entry.Id);
                            }
                        };
                    }
                    else {
                        item.Sensitive = false;
                    }

                    __xx__x_xxxxxx___xx___xx(icon, item);
                    parentItem.SubMenu.Items.Add(item);
                }

                // Children recurse into the same parentItem at depth + 1 with the same current id
                // and mode. A node with no children adds nothing more.
                ________x___x_x_x_xx__xx(
                    parentItem,
                    node._x________xxxxx__xx__xxx,
                    depth + 1,
                    currentTypeId, 
                    forSelection);                
            }
        }
    }
}
