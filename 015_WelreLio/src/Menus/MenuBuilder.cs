/*
 * Builds the "type" submenus of the context menu, one for the active thought and one for the
 * active link. Each submenu starts with a "none" entry, which is checked when the item has no
 * type, then an entry that opens a type-editing dialog behind a licensing check, and then the type
 * tree, flattened into menu items by a recursive helper. Controller state is read when the menu is
 * built and read again inside the click handlers, so a handler acts on whatever is active at click
 * time. Items the user lacks permission for are made insensitive rather than left out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Controllers;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Core.Model.Collections;
using WelreLio.Trees;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Menus
{
    public partial class MenuBuilder
    {
        /// <summary>
        /// Returns null when there is no controller or no active thought, or when focus is on a
        /// link while the active thought is a type root, so callers must handle a null result.
        /// Otherwise it returns an item whose submenu is filled in.
        /// </summary>
        private static MenuItem CreateThoughtTypeMenu(MenuContext context)
        {
            BrainController controller = Workbench.Controller;
            if (controller == null) return null;

            var typeMenu = new MenuItem(Localization.GetText(DecodeString("ÃðòÖ\u0084åÁÏ£", ""), 0, false));
            // This check runs after the menu item has been created, so in these cases that item is
            // simply thrown away.
            if
            (
                controller.State.ActiveThought == null ||
                (controller.State.Focus.Kind == FocusInfo.FocusKind.Link &&
                controller.State.ActiveThought.Kind == ThoughtKind.TypeRoot)
            ) return null;

            typeMenu.SubMenu = new StyledMenu();

            // Guid.Empty serves as the "no type" marker, so the none entry and the tree entries
            // below all compare against this one value.
            var currentTypeId =
                controller.State.ActiveThought.TypeId.HasValue
                ? controller.State.ActiveThought.TypeId.Value
                : Guid.Empty;
            MenuItem noneItem;
            var noneText = Localization.GetText(DecodeString("*\u001C\u001Dïåö¶ËÎÂÁÜª½\u0080¥±\u0095\u0089\u0081\u008Eklc9KKXJJ$,", "\u0008Z\u0013øñly"), 0, false);
            // Computed once against the active thought and shared by the none and edit entries;
            // the tree entries get their own check in AddThoughtTypeItems.
            var canEdit =
                controller.HasPermission(Permission.EditThoughtTypes, controller.State.ActiveThought.Id);
            // With no type set, the none entry is shown checked.
            if (currentTypeId == Guid.Empty)
            {
                noneItem = MenuItems.CreateCheckItem(noneText, true);
                if (canEdit)
                    noneItem.Clicked += (sender, e) =>
                    {
                    };
                else noneItem.Sensitive = false;
            }
            else
            {
                // With a type set, none is a plain entry whose click removes the type.
                noneItem = new MenuItem(noneText);
                if (canEdit)
                    noneItem.Clicked += (sender, e) =>
                    {
                        controller.ClearThoughtType
                        (
                            controller.State.Focus.Id
                        );
                    };
                else noneItem.Sensitive = false;
            }
            ApplyMenuItemStyle(noneItem);
            typeMenu.SubMenu.Items.Add(noneItem);

            // If canEdit is false the entry stays visible but greyed out.
            var editItem = new MenuItem(Localization.GetText(DecodeString("", ""), 0, false));
            if (canEdit)
                editItem.Clicked += (sender, e) =>
                {
                    // The license is checked when the entry is clicked, not when the menu is
                    // built, so the entry stays enabled and shows a notice instead of the dialog.
                    if (!Licensing.IsFeatureEnabled)
                    {
                        Licensing.Notifier.ShowUnavailable(
                            Localization.GetText(DecodeString("", ""), 0, false),
                            Localization.GetText(DecodeString("", ""), 0, false)
                        );
                        return;
                    }

                    // The dialog is opened for the thought that is active at click time, with
                    // direction Down and kind Type.
                    var dialog = new ThoughtTypeDialog
                        (Workbench.MainWindow, controller.State.ActiveThought.Id, TreeDirection.Down, ThoughtKind.Type);
                    dialog.Run();
                };
            else editItem.Sensitive = false;
            ApplyMenuItemStyle(editItem);
            typeMenu.SubMenu.Items.Add(editItem);

            var types = controller.GetThoughtTypes();
            // The separator and the tree are added only when at least one type exists, so an empty
            // type list leaves just the none and edit entries and no trailing separator.
            if (types.ItemCount > 0)
            {
                typeMenu.SubMenu.Items.Add(CreateSeparator());
                // Depth 0 starts at the tree's top level, and multiple false makes each handler
                // act on the single active thought.
                AddThoughtTypeItems
                (
                    typeMenu,
                    types.Tree.Children,
                    0,
                    currentTypeId,
                    false
                );
            }

            return typeMenu;
        }

        /// <summary>
        /// Walks the tree depth-first and adds each node and then its children to the same parent
        /// submenu, so the hierarchy becomes a flat list shown as indentation in the icon. When
        /// multiple is true, handlers act on every id in SelectedThoughtIds instead of the active
        /// thought.
        /// </summary>
        private static void AddThoughtTypeItems
        (
            MenuItem parent,
            List<TreeNode<Thought>> nodes,
            int depth,
            Guid currentTypeId,
            bool multiple
        )
        {
            BrainController controller = Workbench.Controller;
            // This is recomputed at each recursion level. For a selection, CanEditSelection(true)
            // decides sensitivity at build time, and CanEditSelection(false) is checked again
            // inside each handler before anything changes.
            var canEdit = multiple ? controller.CanEditSelection(true) : controller.HasPermission(controller.State.Focus.Kind, controller.State.Focus.Id);

            // Each node is cast to KeyedTreeNode in the foreach, so a node of any other type
            // throws InvalidCastException.
            foreach (KeyedTreeNode<Thought, Guid> node in nodes)
            {
                var type = node.Value;
                // The icon carries the indentation and the "current" flag; for example, depth 2
                // gives an offset of 2 * 16 = 32 pixels.
                Image icon = new TypeIconImage(type, currentTypeId == type.Id, depth * 16, 16, controller);
                // With check marks on, the current type becomes a check item with empty text and
                // only the icon, and clicking it removes the type.
                if (DisplayOptions.UseCheckMarks && currentTypeId == type.Id)
                {
                    var item = MenuItems.CreateCheckItem("", true);
                    item.Image = icon;
                    if (canEdit)
                        item.Clicked += (sender, e) =>
                        {
                            if (multiple)
                            {
                                if (controller.CanEditSelection(false))
                                    controller.ClearThoughtTypes(controller.State.SelectedThoughtIds.ToList());
                            }
                            else
                                controller.ClearThoughtType
                                (
                                    controller.State.ActiveThought.Id
                                );
                        };
                    else item.Sensitive = false;
                    parent.SubMenu.Items.Add(item);
                }
                else
                {
                    // Every other type, and the current type when check marks are off, becomes a
                    // plain item whose click toggles: it clears the type if this is the current
                    // one and sets it otherwise.
                    var item = new MenuItem();
                    item.Image = icon;
                    if (canEdit)
                        item.Clicked += (sender, e) =>
                        {
                            // This branch is reached for the current type only when UseCheckMarks
                            // is false, because otherwise that type takes the check-item path
                            // above.
                            if (currentTypeId == type.Id)
                            {
                                if (multiple)
                                {
                                    if (controller.CanEditSelection(false))
                                        controller.ClearThoughtTypes(controller.State.SelectedThoughtIds.ToList());
                                }
                                else
                                    controller.ClearThoughtType
                                    (
                                        controller.State.ActiveThought.Id
                                    );
                            }
                            else if (multiple)
                            {
                                if (controller.CanEditSelection(false))
                                    controller.SetThoughtTypes(controller.State.SelectedThoughtIds.ToList(), type.Id);
                            }
                            else
                                controller.SetThoughtType(
                                    controller.State.ActiveThought.Id,
                                    type.Id
                                );
                        };
                    else item.Sensitive = false;
                    // Only plain items go through AttachImage; the check-item branch sets just the
                    // Image property.
                    AttachImage(icon, item);
                    parent.SubMenu.Items.Add(item);
                }
                // Recursion comes after the node's own item is added, so a parent type is always
                // listed before its children.
                AddThoughtTypeItems
                (
                    parent,
                    node.Children,
                    depth + 1,
                    currentTypeId,
                    multiple
                );
            }
        }

        /// <summary>
        /// Unlike the thought menu, this returns the item with no submenu when there is no active
        /// link, rather than null, and it does not check the controller for null.
        /// </summary>
        private static MenuItem CreateLinkTypeMenu
        (
            MenuContext context
        )
        {
            BrainController controller = Workbench.Controller;

            var typeMenu = new MenuItem(Localization.GetText(DecodeString("Jk{i\r~HHZ", "/ùÞþ\u001CÐÆÔø"), 0, false));
            if (controller.State.ActiveLink == null) return typeMenu;

            typeMenu.SubMenu = new StyledMenu();

            var currentTypeId =
                controller.State.ActiveLink.TypeId.HasValue
                ? controller.State.ActiveLink.TypeId.Value
                : Guid.Empty;
            MenuItem noneItem;
            var noneText = Localization.GetText(DecodeString("Iîç§õ¨§­ß¾\u00adà¹î§Û¿¹èä·½¾\u0099ÂÐÉ×¾¿ã´¿æ¶ÒÛ", "\u0008A¿~qÙ5\u001E"), 0, false);
            // Checked against the active link and shared by the none and edit entries.
            var canEdit =
                controller.HasPermission(Permission.EditLinkTypes, controller.State.ActiveLink.Id);

            if (currentTypeId == Guid.Empty)
            {
                noneItem = MenuItems.CreateCheckItem(noneText, true);
                if (canEdit)
                    noneItem.Clicked += (sender, e) =>
                    {
                    };
                else noneItem.Sensitive = false;
            }
            else
            {
                // A link type is removed by setting it to Guid.Empty, not by a separate clear
                // call.
                noneItem = new MenuItem(noneText);
                if (canEdit)
                    noneItem.Clicked += (sender, e) =>
                    {
                        controller.SetLinkType
                        (
                            controller.State.ActiveLink.Id,
                            Guid.Empty
                        );
                    };
                else noneItem.Sensitive = false;
            }
            ApplyMenuItemStyle(noneItem);

            typeMenu.SubMenu.Items.Add(noneItem);

            var editItem = new MenuItem(Localization.GetText(DecodeString("0rÎ½ÆÑ\n²Ýæ»\u00ad", "\u0084Á\u0082ÓÞ$pw~A"), 0, false));
            if (canEdit)
                editItem.Clicked += (sender, e) =>
                {
                    // Same click-time license gate as the thought menu, with its own notice texts.
                    if (!Licensing.IsFeatureEnabled)
                    {
                        Licensing.Notifier.ShowUnavailable(
                            Localization.GetText(DecodeString("oBR[\0(:.\u0008\u0007\u0001X(ôìàøÄÂúÚì±¥", "̼ÅÔͯÿ»+"), 0, false),
                            Localization.GetText(DecodeString("n]SX\u0001/;-\t\u0008\0[(úúôëÞÈÉàÚ¥º\u0099¹\u008E\u0097\u0083", "Ëä®Ë§¢ÐÔü¯þá"), 0, false)
                        );
                        return;
                    }

                    // The dialog gets the controller and the link object itself, not just its id.
                    var dialog = new LinkTypeDialog(Workbench.MainWindow, controller, controller.State.ActiveLink);
                    dialog.Run();
                };
            else editItem.Sensitive = false;
            ApplyMenuItemStyle(editItem);

            typeMenu.SubMenu.Items.Add(editItem);

            // The separator is added even when there are no link types, so the submenu can end
            // with a bare separator.
            typeMenu.SubMenu.Items.Add(CreateSeparator());

            // The prefix starts empty, so top-level types show their plain names.
            var types = controller.GetLinkTypes();
            AddLinkTypeItems
            (
                typeMenu,
                types.Tree.Children,
                "",
                currentTypeId
            );
            return typeMenu;
        }

        /// <summary>
        /// Indentation is built by lengthening a text prefix at each level rather than by an icon
        /// offset, so a type two levels deep is shown with the appended string repeated twice
        /// before its name.
        /// </summary>
        private static void AddLinkTypeItems
        (
            MenuItem parent,
            List<TreeNode<LinkType>> nodes,
            string prefix,
            Guid currentTypeId
        )
        {
            BrainController controller = Workbench.Controller;
            // This reads ActiveLink.Id on every call, so it needs a non-null active link, which
            // CreateLinkTypeMenu checks before calling.
            var canEdit = controller.HasPermission(Permission.EditLinkTypes, controller.State.ActiveLink.Id);

            foreach (KeyedTreeNode<LinkType, Guid> node in nodes)
            {
                var type = node.Value;
                // The current link type is always a check item, since there is no UseCheckMarks
                // option here, and clicking it removes the type by setting Guid.Empty.
                if (currentTypeId == type.Id)
                {
                    var item = MenuItems.CreateCheckItem(prefix + type.Name, true);
                    if (canEdit)
                        item.Clicked += (sender, e) =>
                        {
                            controller.SetLinkType
                            (
                                controller.State.ActiveLink.Id,
                                Guid.Empty
                            );
                        };
                    else item.Sensitive = false;
                    ApplyMenuItemStyle(item);

                    parent.SubMenu.Items.Add(item);
                }
                else
                {
                    // A click on any other type assigns that type to the link that is active at
                    // click time.
                    var item = new MenuItem(prefix + type.Name);
                    if (canEdit)
                        item.Clicked += (sender, e) =>
                        {
                            controller.SetLinkType
                            (
                                controller.State.ActiveLink.Id,
                                type.Id
                            );
                        };
                    else item.Sensitive = false;
                    ApplyMenuItemStyle(item);

                    parent.SubMenu.Items.Add(item);
                }
                // Children are added right after their parent, with the prefix lengthened by one
                // more step.
                AddLinkTypeItems(parent, node.Children, prefix + DecodeString("\u0016\u001D", ""), currentTypeId);
            }
        }
    }
}
