/*
 * Builds the menus for a context menu in an Xwt interface and holds two helpers that menus and key
 * handling use. The menus cover assigning a type to the current entity, assigning a type to a
 * whole selection, and a two-choice submenu. The menu builders read their state from the shared
 * object in `_x___x__x_xxx_xxx__x__xx.______xx_xxx_x_x_x__xxx`, which the click handlers capture
 * as `brain`. Each builder disables or enables items from a permission check made at build time,
 * and sends every item through `_xx_xx__xxxxxxxx_xxx__x` before adding it. Type trees are
 * flattened into one menu level by a recursive walk that lengthens a text prefix at each depth. A
 * regex search over registered commands, arrow-key handling for two lists, and an elapsed-time
 * property complete the file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio;
using Xwt;
namespace WelreLio.__x_xxxx____xx_xxx_xx
{
    public partial class __xx__xx_xxxxxxx__xxxx__
    {
        /// <summary>
        /// Returns the type menu item for the entity in `_x_x__xx_x___x__xxxx__x_`. When there is
        /// no such entity, the item comes back with no submenu. Otherwise the submenu holds, in
        /// order, a no-type entry, a new-type entry, the item from `_xxx_xx_x_x_xx_xx____xxx()`,
        /// and then the flattened type tree.
        /// </summary>
        private static MenuItem _x___x__xx__xx_xxx_xx_x(______x__xxx__xxxx_x__x menuContext)
        {
            // The click handlers below capture this reference, so they act on whatever entity it
            // holds when they fire, not when the menu was built.
            ___x_xx_xx_xx_xx_x___x__._x_x_xx__x_____xxx_xx_ brain = _x___x__x_xxx_xxx__x__xx.______xx_xxx_x_x_x__xxx;
            MenuItem typeMenu = new MenuItem(WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(__xx_x___xxx_x_x_x_xx__("ÍùöòÊË\u009Dî©§º±µ\u0090»\u0080\u0096qm}btAX\u001Cl.37%9\u0007", "½¥\u000BÈe³\u0089Át¯"), 0, false));
            // Returns before `SubMenu` is set, so callers must handle an item that has no submenu.
            if (brain._xx_x_x___x_xxxx__xxx__._x_x__xx_x___x__xxxx__x_ == null) {
                return typeMenu;
            }
            typeMenu.SubMenu = new _x_____x__xx__x_xxx_xx_();
            // A null TypeId is mapped to Guid.Empty. Both the no-type branch below and the tree
            // walk use Guid.Empty to mean that no type is assigned.
            Guid currentTypeId = (brain._xx_x_x___x_xxxx__xxx__._x_x__xx_x___x__xxxx__x_.TypeId.HasValue ? brain._xx_x_x___x_xxxx__xxx__._x_x__xx_x___x__xxxx__x_.TypeId.Value : Guid.Empty);
            MenuItem noTypeItem;
            string noTypeText = WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(__xx_x___xxx_x_x_x_xx__("ÍùöòÊË\u009Dî©§º±µ\u0090»\u0080\u0096qm}btAX\u001Cl.37%9\u0007", "}5\u0086P\u0019\t"), 0, false);
            // Computed once with kind 3 and the entity's Id. It decides whether the no-type and
            // new-type entries can be clicked, and `_x__xx___xxxxx_xx_xx_x` repeats the same check
            // for the tree entries. The cast to EntityBase is how the code reaches Id.
            bool canEdit = brain.___x__xx__xx_x_xx_xx___x((WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xx_x__x___x__x_x__x__x)3, ((WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.EntityBase)brain._xx_x_x___x_xxxx__xxx__._x_x__xx_x___x__xxxx__x_).Id);
            // With no type assigned, the no-type entry is built by the same helper, with true,
            // that `_x__xx___xxxxx_xx_xx_x` uses to build the entry for the current type.
            if (currentTypeId == Guid.Empty)
            {
                noTypeItem = __xxxxx__xxxxxx_xxx_x._x___xxx__x___x_x__x__(noTypeText, true);
                if (canEdit)
                {
                    noTypeItem.Clicked += (object sender, EventArgs e) =>
                    {
                    };
                }
                else
                {
                    // Without permission the entry is still shown but greyed out, not left out of
                    // the menu.
                    noTypeItem.Sensitive = false;
                }
            }
            else
            {
                // A type is assigned here, so clicking this entry passes Guid.Empty to
                // `_xx_xx____xxxxx_x_xxxx__` for the entity, which clears its type.
                noTypeItem = new MenuItem(noTypeText);
                if (canEdit)
                {
                    noTypeItem.Clicked += (object sender, EventArgs e) =>
                    {
                        brain._xx_xx____xxxxx_x_xxxx__(((WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.EntityBase)brain._xx_x_x___x_xxxx__xxx__._x_x__xx_x___x__xxxx__x_).Id, Guid.Empty);
                    };
                }
                else
                {
                    noTypeItem.Sensitive = false;
                }
            }
            // Each item goes through this call before it is added to a submenu, and the same
            // happens in every builder in this file.
            _xx_xx__xxxxxxxx_xxx__x(noTypeItem);
            typeMenu.SubMenu.Items.Add(noTypeItem);
            MenuItem newTypeItem = new MenuItem(WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(__xx_x___xxx_x_x_x_xx__("", "\u001DòBù½÷\u0007/"), 0, false));
            if (canEdit)
            {
                newTypeItem.Clicked += (object sender, EventArgs e) =>
                {
                    // If `__xx__x__xxxxx___xxx_` is false, two texts are passed to
                    // `___xx__x____xx_xx__x__` and no dialog opens. Otherwise a dialog is built
                    // for the current entity and opened.
                    if (!__xx_x___xx_xxx_x____x.__xx__x__xxxxx___xxx_)
                    {
                        __xx_x___xx_xxx_x____x.___x_x__x_x__xx____.___xx__x____xx_xx__x__(WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(__xx_x___xxx_x_x_x_xx__("", ""), 0, false), WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(__xx_x___xxx_x_x_x_xx__("ÍàüÅâÊÜÈª¥¿ö\u008B\u009F\u009D\u0091\u0088BduL~A^}U\u0012;?", "tG\u008CCz"), 0, false));
                    }
                    else
                    {
                        _xx_x_x_xx__x_x__xxx_x_x dialog = new _xx_x_x_xx__x_x__xxx_x_x(_x___x__x_xxx_xxx__x__xx._x_x_x_xx______xx__x__x_, brain, brain._xx_x_x___x_xxxx__xxx__._x_x__xx_x___x__xxxx__x_);
                        dialog.___xxx__xx_xx___x___xxx();
                    }
                };
            }
            else
            {
                newTypeItem.Sensitive = false;
            }
            _xx_xx__xxxxxxxx_xxx__x(newTypeItem);
            typeMenu.SubMenu.Items.Add(newTypeItem);
            typeMenu.SubMenu.Items.Add(_xxx_xx_x_x_xx_xx____xxx());
            // The tree comes from `_____xxxx_x_x__xxxx__xxx`. The cast below reaches its node
            // `_x__xx__x_xxx___xxxx_x_x`, and only that node's children are listed, so the node
            // itself gets no menu entry.
            WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._x_x_xxx_xxx___xx__x_x._x____x__x________xxxxx typeTree = brain._____xxxx_x_x__xxxx__xxx();
            // Passes an empty prefix, so first-level types appear without indentation.
            _x__xx___xxxxx_xx_xx_x(typeMenu, ((WelreLio.__x___x___xx__x_x_xxxxx.___xx_xxx____xx_x_x___xx<WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xx___xx___xx___x__x__xx>)((WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._x_x_xxx_xxx___xx__x_x.__xxx_x_xxxx_x_xx__xxx_x<WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xx___xx___xx___x__x__xx>)typeTree)._x__xx__x_xxx___xxxx_x_x)._xx_xxx___x____x___x, "", currentTypeId);
            return typeMenu;
        }

        /// <summary>
        /// Adds one entry per node to `parentItem.SubMenu`, depth first, with each node's children
        /// placed straight after it. For example, children A (with child B) and C give the entries
        /// A, prefix+B, C. The permission check runs again on every recursive call.
        /// </summary>
        private static void _x__xx___xxxxx_xx_xx_x(MenuItem parentItem, List<WelreLio.__x___x___xx__x_x_xxxxx.___xx_xxx____xx_x_x___xx<WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xx___xx___xx___x__x__xx>> nodes, string prefix, Guid currentTypeId)
        {
            ___x_xx_xx_xx_xx_x___x__._x_x_xx__x_____xxx_xx_ brain = _x___x__x_xxx_xxx__x__xx.______xx_xxx_x_x_x__xxx;
            bool canEdit = brain.___x__xx__xx_x_xx_xx___x((WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xx_x__x___x__x_x__x__x)3, ((WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.EntityBase)brain._xx_x_x___x_xxxx__xxx__._x_x__xx_x___x__xxxx__x_).Id);
            foreach (WelreLio.__x___x___xx__x_x_xxxxx.___xx_xxx____xx_x_x___xx<WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xx___xx___xx___x__x__xx> node in nodes)
            {
                // `type` is captured by the click handler below, so each entry assigns its own
                // node's Id.
                WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xx___xx___xx___x__x__xx type = node.__x_____x_x_xxxxxx_;
                // The entry for the entity's current type is built in the checked form, and
                // clicking it clears the type (Guid.Empty) instead of setting it again. Any other
                // entry sets the entity's type to that node's Id.
                if (currentTypeId == ((WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.EntityBase)type).Id)
                {
                    CheckBoxMenuItem checkedItem = __xxxxx__xxxxxx_xxx_x._x___xxx__x___x_x__x__(prefix + type.Name, true);
                    if (canEdit)
                    {
                        checkedItem.Clicked += (object sender, EventArgs e) =>
                        {
                            brain._xx_xx____xxxxx_x_xxxx__(((WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.EntityBase)brain._xx_x_x___x_xxxx__xxx__._x_x__xx_x___x__xxxx__x_).Id, Guid.Empty);
                        };
                    }
                    else
                    {
                        checkedItem.Sensitive = false;
                    }
                    _xx_xx__xxxxxxxx_xxx__x(checkedItem);
                    parentItem.SubMenu.Items.Add(checkedItem);
                }
                else
                {
                    MenuItem item = new MenuItem(prefix + type.Name);
                    if (canEdit)
                    {
                        item.Clicked += (object sender, EventArgs e) =>
                        {
                            brain._xx_xx____xxxxx_x_xxxx__(((WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.EntityBase)brain._xx_x_x___x_xxxx__xxx__._x_x__xx_x___x__xxxx__x_).Id, ((WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.EntityBase)type).Id);
                        };
                    }
                    else
                    {
                        item.Sensitive = false;
                    }
                    _xx_xx__xxxxxxxx_xxx__x(item);
                    parentItem.SubMenu.Items.Add(item);
                }
                // Recurses into the node's children with the prefix extended by one more segment,
                // so the depth of the tree is the only limit on recursion.
                _x__xx___xxxxx_xx_xx_x(parentItem, ((WelreLio.__x___x___xx__x_x_xxxxx.___xx_xxx____xx_x_x___xx<WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xx___xx___xx___x__x__xx>)node)._xx_xxx___x____x___x, prefix + __xx_x___xxx_x_x_x_xx__("{B", "\u009Ad6&¦\u00A0\u009F"), currentTypeId);
            }
        }

        /// <summary>
        /// Returns the type menu for the whole selection `_x_x_xx___x_xx_xx_x_xx_`. It first works
        /// out a type shared by every selected Id, then adds a direct entry, a dialog entry, the
        /// item from `_xxx_xx_x_x_xx_xx____xxx()`, and a tree whose builder is given that shared
        /// type.
        /// </summary>
        private static MenuItem __xx___xxx_x__x___x____x(______x__xxx__xxxx_x__x menuContext)
        {
            MenuItem typeMenu = new MenuItem(WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(__xx_x___xxx_x_x_x_xx__("", "£CO\u008EtsÜ\u0095O."), 0, false));
            typeMenu.SubMenu = new _x_____x__xx__x_xxx_xx_();
            ___x_xx_xx_xx_xx_x___x__._x_x_xx__x_____xxx_xx_ brain = _x___x__x_xxx_xxx__x__xx.______xx_xxx_x_x_x__xxx;
            Guid commonTypeId = Guid.Empty;
            Guid primaryId;
            MenuItem directItem;
            MenuItem dialogItem;
            WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._x_x_xxx_xxx___xx__x_x.__x___x_x____x_x___xx__x typeTree;
            Guid? typeId;
            // The reference entity is `__x_x_xxx__xx_xx___x_x_x` when it is non-null and is part
            // of the selection. Otherwise the first selected Id is used, so that branch needs a
            // selection with at least one Id.
            if (brain._xx_x_x___x_xxxx__xxx__.__x_x_xxx__xx_xx___x_x_x != null && brain._xx_x_x___x_xxxx__xxx__._x_x_xx___x_xx_xx_x_xx_.Contains(((WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.EntityBase)brain._xx_x_x___x_xxxx__xxx__.__x_x_xxx__xx_xx___x_x_x).Id))
            {
                typeId = brain._xx_x_x___x_xxxx__xxx__.__x_x_xxx__xx_xx___x_x_x.TypeId;
                commonTypeId = typeId.HasValue ? typeId.Value : Guid.Empty;
                primaryId = ((WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.EntityBase)brain._xx_x_x___x_xxxx__xxx__.__x_x_xxx__xx_xx___x_x_x).Id;
            }
            else
            {
                WelreLio.___x_xx_xx_xx_xx_x___x__._xxxx_xx_x_x_xx_xxxxxx.__x__x__xxxxxx__xx_ entry;
                // The reference type is read only if the lookup with mode 1 succeeds. If it fails,
                // commonTypeId stays Guid.Empty and the check below is skipped, yet primaryId is
                // still set.
                if (brain._xx_x_x___x_xxxx__xxx__.______xx__x_xx_xxxxxx__x(brain._xx_x_x___x_xxxx__xxx__._x_x_xx___x_xx_xx_x_xx_[0], out entry, (WelreLio.___x_xx_xx_xx_xx_x___x__._xxxx_xx_x_x_xx_xxxxxx.______xxxx__x_x_x_xxx__)1))
                {
                    typeId = entry.__x___xxxx___xxxxx___xx_.TypeId;
                    commonTypeId = typeId.HasValue ? typeId.Value : Guid.Empty;
                }
                primaryId = brain._xx_x_x___x_xxxx__xxx__._x_x_xx___x_xx_xx_x_xx_[0];
            }
            if (commonTypeId != Guid.Empty)
            {
                // Each selected Id other than primaryId must resolve and carry exactly
                // commonTypeId. A failed lookup, a null TypeId or a different type resets
                // commonTypeId to Guid.Empty and stops the loop. For example, a and b with type T
                // and c with no type give Guid.Empty.
                foreach (Guid selectedId in brain._xx_x_x___x_xxxx__xxx__._x_x_xx___x_xx_xx_x_xx_)
                {
                    if (selectedId != primaryId)
                    {
                        WelreLio.___x_xx_xx_xx_xx_x___x__._xxxx_xx_x_x_xx_xxxxxx.__x__x__xxxxxx__xx_ otherEntry;
                        if (brain._xx_x_x___x_xxxx__xxx__.______xx__x_xx_xxxxxx__x(selectedId, out otherEntry, (WelreLio.___x_xx_xx_xx_xx_x___x__._xxxx_xx_x_x_xx_xxxxxx.______xxxx__x_x_x_xxx__)1))
                        {
                            typeId = otherEntry.__x___xxxx___xxxxx___xx_.TypeId;
                            if (typeId.HasValue && typeId.Value == commonTypeId)
                            {
                                continue;
                            }
                        }
                        commonTypeId = Guid.Empty;
                        break;
                    }
                }
            }
            directItem = new MenuItem(__xx_x___xxx_x_x_x_xx__("ùÝÎ¸¸ª²", "ÉÓ?Ï(FPÌ"));
            // The check is made with true while the menu is built, and with false again inside the
            // click handler before anything runs.
            if (!brain.____xx__x_xx_xx_x_x____x(true))
            {
                directItem.Sensitive = false;
            }
            directItem.Clicked += (object sender, EventArgs e) =>
            {
                if (brain.____xx__x_xx_xx_x_x____x(false))
                {
                    // ToList hands over a new list built from the selection at click time, not the
                    // live collection.
                    brain._____xx__xxxx_x______x_(brain._xx_x_x___x_xxxx__xxx__._x_x_xx___x_xx_xx_x_xx_.ToList<Guid>());
                }
            };
            _xx_xx__xxxxxxxx_xxx__x(directItem);
            typeMenu.SubMenu.Items.Add(directItem);
            dialogItem = new MenuItem(WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(__xx_x___xxx_x_x_x_xx__("³cca5lLGcG5)", "bBaø£r\u0094I["), 0, false));
            if (!brain.____xx__x_xx_xx_x_x____x(true))
            {
                dialogItem.Sensitive = false;
            }
            dialogItem.Clicked += (object sender, EventArgs e) =>
            {
                if (brain.____xx__x_xx_xx_x_x____x(false))
                {
                    // Opens a dialog over a copy of the selection, with both enum arguments set to
                    // 2.
                    _xx_x____x__xxx_xxx___x_ dialog = new _xx_x____x__xxx_xxx___x_(_x___x__x_xxx_xxx__x__xx._x_x_x_xx______xx__x__x_, brain._xx_x_x___x_xxxx__xxx__._x_x_xx___x_xx_xx_x_xx_.ToList<Guid>(), (WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xx_xxx_xx______xx___xx)2, (WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xx_x_xx_x_xxx__x______x)2);
                    dialog.___xxx__xx_xx___x___xxx();
                }
            };
            _xx_xx__xxxxxxxx_xxx__x(dialogItem);
            typeMenu.SubMenu.Items.Add(dialogItem);
            typeMenu.SubMenu.Items.Add(_xxx_xx_x_x_xx_xx____xxx());
            // Uses a different tree source, `__x_xx____x__xxx___x_xx`, from the one in the
            // single-entity menu. commonTypeId is forwarded and is Guid.Empty whenever the
            // selected types differ.
            typeTree = brain.__x_xx____x__xxx___x_xx();
            __x__xx_xxxx_x__xx_xx_x(typeMenu, ((WelreLio.__x___x___xx__x_x_xxxxx.___xx_xxx____xx_x_x___xx<WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._x__x_xx____xx_xxxxx_>)((WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._x_x_xxx_xxx___xx__x_x.__xxx_x_xxxx_x_xx__xxx_x<WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._x__x_xx____xx_xxxxx_>)typeTree)._x__xx__x_xxx___xxxx_x_x)._xx_xxx___x____x___x, 0, commonTypeId, true);
            return typeMenu;
        }

        /// <summary>
        /// Public, so other menu code can use it as well. It passes the item to
        /// `_____xx_x__xxx__x____x` together with one of two strings, chosen by the flag
        /// `__xxxx_x_x_____xxxxx___`.
        /// </summary>
        public static void _xx_xx__xxxxxxxx_xxx__x(MenuItem menuItem)
        {
            __xx_x___xx_xxx_x____x._xxx_xxxxx_x__x___xxx_x_._____xx_x__xxx__x____x(menuItem, __xx_x___xx_xxx_x____x.__xxxx_x_x_____xxxxx___ ? __xx_x___xxx_x_x_x_xx__("", "ó\u0015Z`Øf@\u0082") : __xx_x___xxx_x_x_x_xx__("", ""));
        }

        /// <summary>
        /// Builds a submenu with two entries that both call `_xxxx_____x_x__x_xxxxx_` on a copy of
        /// the selection, the first with 1 and the second with 0. Both use the same pattern as the
        /// type menu: enabled or disabled at build time, then checked again when clicked.
        /// </summary>
        private static MenuItem ___xxxxxxxx_x__x_xx_x__(______x__xxx__xxxx_x__x menuContext)
        {
            MenuItem submenuItem = new MenuItem(WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(__xx_x___xxx_x_x_x_xx__("kHZNl\u001A5;;\u0006\u0018\u001A\u0015ïØýÿëÅÈË", ""), 0, false))
            {
                SubMenu = new _x_____x__xx__x_xxx_xx_()
            };
            ___x_xx_xx_xx_xx_x___x__._x_x_xx__x_____xxx_xx_ brain = _x___x__x_xxx_xxx__x__xx.______xx_xxx_x_x_x__xxx;
            MenuItem firstItem = new MenuItem(WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(__xx_x___xxx_x_x_x_xx__("", "\u0080yL\u000Câ5"), 0, false));
            if (!brain.____xx__x_xx_xx_x_x____x(true))
            {
                firstItem.Sensitive = false;
            }
            firstItem.Clicked += (object sender, EventArgs e) =>
            {
                if (brain.____xx__x_xx_xx_x_x____x(false))
                {
                    brain._xxxx_____x_x__x_xxxxx_(brain._xx_x_x___x_xxxx__xxx__._x_x_xx___x_xx_xx_x_xx_.ToList<Guid>(), 1);
                }
            };
            _xx_xx__xxxxxxxx_xxx__x(firstItem);
            submenuItem.SubMenu.Items.Add(firstItem);
            MenuItem secondItem = new MenuItem(WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(__xx_x___xxx_x_x_x_xx__("\n+;)M'\u0010\u0013\u001AÖøö÷ËÊ", ""), 0, false));
            if (!brain.____xx__x_xx_xx_x_x____x(true))
            {
                secondItem.Sensitive = false;
            }
            secondItem.Clicked += (object sender, EventArgs e) =>
            {
                if (brain.____xx__x_xx_xx_x_x____x(false))
                {
                    brain._xxxx_____x_x__x_xxxxx_(brain._xx_x_x___x_xxxx__xxx__._x_x_xx___x_xx_xx_x_xx_.ToList<Guid>(), 0);
                }
            };
            _xx_xx__xxxxxxxx_xxx__x(secondItem);
            submenuItem.SubMenu.Items.Add(secondItem);
            return submenuItem;
        }

        /// <summary>
        /// Returns one entry for each command in `______x___x__x_xxxxx_x_` whose flag
        /// `___xx_xx_xx_x_x__x____xx` is set and whose text matches. The list keeps the order of
        /// that collection and is empty when nothing matches.
        /// </summary>
        public static List<WelreLio._xxx_____xx_x_x_xx__x.__xxx_xxxxx______xxxx_x_> __xx_x__xxxxx_______xx_(string pattern)
        {
            List<WelreLio._xxx_____xx_x_x_xx__x.__xxx_xxxxx______xxxx_x_> list = new List<WelreLio._xxx_____xx_x_x_xx__x.__xxx_xxxxx______xxxx_x_>();
            // The pattern is added to the prefix field as raw regex text, so its metacharacters
            // are active, and an invalid pattern makes the Regex constructor throw
            // ArgumentException. Matching ignores case, and a new compiled Regex is built on every
            // call.
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(___xx_x____x____x_xx____ + pattern, System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Compiled);
            foreach (WelreLio.__x_xxxx____xx_xxx_xx.___x__xxxxxx__xx_____._xxx_xx___xxxx___x_x__x command in ______x___x__x_xxxxx_x_)
            {
                if (command.___xx_xx_xx_x_x__x____xx)
                {
                    string commandText = _x_xxx_____x__xxx_____xx._xx_xxx_xxx__x_xxx__x_x(command);
                    if (regex.IsMatch(commandText))
                    {
                        // The entry's label is joined from the command's other text, a separator
                        // string, and the matched command text.
                        WelreLio._xxx_____xx_x_x_xx__x.__xxx_xxxxx______xxxx_x_ entry = WelreLio._xxx_____xx_x_x_xx__x.__xxx_xxxxx______xxxx_x_._x__xxx_x_xx___xx_x_xx_x(_x_xxx_____x__xxx_____xx._x___xxxx_xx_x_x__xx_x__(command) + __xx_x___xxx_x_x_x_xx__("ÆÓÔ", "4\u0002ô»\"") + commandText);
                        entry.__xxxxx__x_xxx_xx____x = command._____xx_xxxxx____x___;
                        _x__xx__xxx_x_x_x____x_x keyBinding = null;
                        // Only the first binding of type `_x__xx__xxx_x_x_x____x_x` is used, and
                        // the loop ignores any later ones. With no such binding, the key text is
                        // set to null.
                        foreach (IInputBinding inputBinding in command.___x_xx__x_x_xx__xx_xx_)
                        {
                            if (inputBinding is _x__xx__xxx_x_x_x____x_x)
                            {
                                keyBinding = (_x__xx__xxx_x_x_x____x_x)(object)inputBinding;
                                break;
                            }
                        }
                        if (keyBinding != null)
                        {
                            entry._xxx__xxx______xxxx_xxx_ = _x_xxx_____x__xxx_____xx.__x_xx_x__xx_____xxxxx(keyBinding);
                        }
                        else
                        {
                            entry._xxx__xxx______xxxx_xxx_ = null;
                        }
                        list.Add(entry);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Returns true when the key was handled here. It returns false when `Current` or its
        /// member `___x___xx_xxx___x_x_x__x` is null, when Control is held, or when the key is not
        /// an up or down arrow.
        /// </summary>
        private static bool _x_xx_xx__x__xxx__x____(KeyboardKey key, KeyboardKeyModifiers modifiers)
        {
            if (_x___x__x_xxx_xxx__x__xx.Current == null || _x___x__x_xxx_xxx__x__xx.Current.___x___xx_xxx___x_x_x__x == null)
            {
                return false;
            }
            if ((modifiers & KeyboardKeyModifiers.Control) != 0)
            {
                return false;
            }
            // This target is checked first. When its check passes and the key is an arrow, it
            // moves by +1 for down or -1 for up and the second target is not touched. Any other
            // key falls through to the second check.
            if (_x__x_xx_xx_x__xxx_x_xxx.__x___x____xx_xx_xxxxxxx())
            {
                if (key.ConsoleKey == ConsoleKey.DownArrow)
                {
                    _x__x_xx_xx_x__xxx_x_xxx.___x___x_x_xx___xx_x_xx_(1);
                    return true;
                }
                if (key.ConsoleKey == ConsoleKey.UpArrow)
                {
                    _x__x_xx_xx_x__xxx_x_xxx.___x___x_x_xx___xx_x_xx_(-1);
                    return true;
                }
            }
            if (WelreLio.__x_xxxx____xx_xxx_xx.____x_x__xxx____xx._x_xx__xx_xx___x_x._xx_x_xx__xx____x_x___xx != null)
            {
                if (key.ConsoleKey == ConsoleKey.DownArrow)
                {
                    WelreLio.__x_xxxx____xx_xxx_xx.____x_x__xxx____xx._x_xx__xx_xx___x_x._xx_x_xx__xx____x_x___xx.___x___x_x_xx___xx_x_xx_(1);
                    return true;
                }
                if (key.ConsoleKey == ConsoleKey.UpArrow)
                {
                    WelreLio.__x_xxxx____xx_xxx_xx.____x_x__xxx____xx._x_xx__xx_xx___x_x._xx_x_xx__xx____x_x___xx.___x___x_x_xx___xx_x_xx_(-1);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Recomputed on every read as UtcNow minus `_x_____x_______xxx__x_x_`, so that field must
        /// hold a UTC time for the result to be correct.
        /// </summary>
        public static TimeSpan _x_xxx_xx_x__xxxxxx_x_
        {
            get
            {
                return DateTime.UtcNow - _x_____x_______xxx__x_x_;
            }
        }
    }
}
