/*
 * Builds two context-menu submenus: a display-style picker and a thought-type picker. The style
 * picker works in two modes. In one it sets or clears a style override on the active view. In the
 * other it saves a style entry to the app settings and pushes it to every view in every main
 * window. The type picker reads the shared MainWindow.Controller and its Context and offers a
 * no-type item and a chooser-dialog item. AddTypeItems then walks the type hierarchy recursively,
 * adding each type as an indented item in a single flat submenu. Permission checks run when the
 * menus are built, and the click handlers act through the controller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;

namespace WelreLio.Features
{
    public partial class ContextMenus
    {
        /// <summary>
        /// Returns a menu item whose submenu lists the display styles. forActiveView selects both
        /// the caption string and the behavior: true edits only the active view's override, false
        /// edits the saved setting for styleKey.
        /// </summary>
        private static MenuItem CreateStyleMenu(MenuContext context, WelreLio.Views.StyleKey styleKey, bool forActiveView)
        {
            var styleMenuItem = new MenuItem(WelreLio.Core.Strings.
                         Get(
                             forActiveView
                                 ? DecodeText("", "")
                                 : DecodeText("·gge9]P_GU,\n=74\n(\u001D\u0015ïõý", "éÈ¿\u0088ò\u0080$"), 0,
                             false));
            styleMenuItem.SubMenu = new PopupMenu();
            // If no setting is saved for this scope and key, a fresh Entry for the scope is used
            // instead. That gives the click handlers an object to fill in and save.
            var styleEntry = App.Settings.
                GetStyle(styleKey.Scope,
                    styleKey.Key);
            if (styleEntry == null)
            {
                styleEntry =
                    new WelreLio.Views.StyleSettings.Entry(
                        styleKey.Scope);
            }

            PlexView activeView = null;
            bool useDefault = false;
            // Only the active-view mode gets the leading "default" check item and separator.
            // useDefault records whether the view currently has no override.
            if (forActiveView)
            {
                activeView = MainWindow.Active.Plex.ActiveView;
                var defaultItem = new CheckBoxMenuItem(WelreLio.Core.Strings.
                         Get(
                             DecodeText("\u008B¨º®Ì¼\u0083\u0092¼tl}uaF\\XL",
                                 "\u00ADÈØwgø\u000F\u0013C"), 0,
                             false));

                var styleOverride = activeView.StyleOverride;
                useDefault = !styleOverride.HasValue;
                defaultItem.Checked = useDefault;
                styleMenuItem.SubMenu.Items.Add((MenuItem) defaultItem);
                // Clicking the default item removes the override by setting it to null, so the
                // view falls back to its non-overridden style.
                defaultItem.Clicked += (sender, e) =>
                {
                    activeView.StyleOverride = null;
                    return;
                };
                styleMenuItem.SubMenu.Items.Add(new SeparatorMenuItem());
            }

            // In active-view mode the last entry of DisplayStyleList is left out of the loop. For
            // example, with 5 listed styles only indices 0 to 3 appear.
            int styleCount = WelreLio.Views.DisplayStyleList.Count;
            if (forActiveView)
                styleCount--;

            for (int index = 0; index < styleCount;
                index++)
            {
                var styleItem = new MenuItem();
                WelreLio.Styling.DisplayStyle style =
                    WelreLio.Views.DisplayStyleList.GetStyle(index);
                string label = WelreLio.Core.Strings.
                    Get(
                        DecodeText("", ",Q¼\u0099\tT^") +
                        WelreLio.Views.DisplayStyleList.GetName(index),
                        0,
                        false);
                // A saved entry with no style counts as DisplayStyle.Default, so in settings mode
                // the Default style shows as checked until another style is saved.
                var currentStyle = styleEntry.Style ?? WelreLio.Styling.DisplayStyle.Default;
                bool isChecked;
                // In active-view mode a style is checked only when an override exists and equals
                // it. With no override, the default item is checked and none of the styles are.
                if (forActiveView)
                    isChecked = !useDefault && activeView.StyleOverride.HasValue &&
                                activeView.StyleOverride.Value == style;
                else
                    isChecked = currentStyle == style;
                var styleIcon = new StyleIcon(label, StyleImages.Get(style), isChecked, 0, 16);
                styleItem.Image = styleIcon;
                RegisterIcon(styleIcon, styleItem);
                // Settings mode stores the style in the captured styleEntry, saves it, then visits
                // every view of every window. Views whose StyleKey matches both scope and key take
                // the entry as their Style. Other views with a ContentView renderer get ApplyStyle
                // with the key. Each window's canvas is then queued for redraw. Active-view mode
                // only sets the override and redraws that one view's widget.
                styleItem.Clicked += (sender, e) =>
                {
                    if (!forActiveView)
                    {
                        // styleEntry is shared by every item built in this call, so each click
                        // overwrites the same entry before it is saved.
                        styleEntry.Style = style;
                        App.Settings.SetStyle(styleKey.Scope, styleKey.Key, styleEntry);
                        foreach (MainWindow window in MainWindow.All)
                        {
                            foreach (PlexView view in window.Plex.Canvas.Views)
                            {
                                if (view.StyleKey != null && view.StyleKey.Scope == styleKey.Scope &&
                                    view.StyleKey.Key == styleKey.Key)
                                {
                                    view.Style = styleEntry;
                                }
                                else
                                {
                                    var contentView = view.Content as ContentView;
                                    if (contentView != null && contentView.Renderer != null)
                                    {
                                        contentView.Renderer.ApplyStyle(styleEntry, styleKey.Key);
                                    }
                                }
                            }

                            window.Plex.Canvas.QueueDraw();
                        }
                    }
                    else
                    {
                        activeView.StyleOverride = style;
                        activeView.Widget.QueueDraw();
                    }

                    return;
                };
                styleMenuItem.SubMenu.Items.Add(styleItem);
            }

            return styleMenuItem;
        }

        /// <summary>
        /// Returns null when there is no controller or no applicable active thought, so callers
        /// must handle a null item.
        /// </summary>
        private static MenuItem CreateTypeMenu(MenuContext context)
        {
            var controller = MainWindow.Controller;
            if (controller == null)
            {
                return null;
            }

            var typeMenuItem = new MenuItem(WelreLio.Core.Strings.
                                             Get(DecodeText("", ""), 0, false));

            // && binds tighter than ||. The menu is therefore skipped when there is no active
            // thought, or when the target is a link and the active thought is a tag.
            if (controller.Context.ActiveThought == null ||
                controller.Context.Target.EntityType == WelreLio
                    .Core.Model.Entities.EntityKind.Link
                && controller.Context.ActiveThought.Kind == WelreLio
                    .Core.Model.ThoughtKind.Tag)
            {
                return null;
            }

            typeMenuItem.SubMenu = new PopupMenu();

            // A missing TypeId becomes Guid.Empty. That value is the "no type" marker tested below
            // and passed to AddTypeItems as the current type.
            var typeId = controller.Context.ActiveThought.TypeId.HasValue
                ? controller.Context.ActiveThought.TypeId.Value
                : Guid.Empty;

            MenuItem noTypeItem;
            string noTypeText = WelreLio.Core.Strings.
                Get(
                    DecodeText("¶\u0090`d`q3pC]L'/:\u0005.\u000C\u001A\u0014\n\u000Bïèçµ÷ÇÄÎÎ\u00A0¨",
                        "¦l\u0092M!=d"),
                    0,
                    false);
            // Permission is checked once, against the active thought's id, when the menu is built.
            // The handlers below do not check it again.
            bool canModify =
                controller.CanModify(
                    WelreLio.Core.Model.ObjectKind.Thought,
                    ((WelreLio.Core.Model.Entity)
                        controller.Context.ActiveThought).Id);
            // When there is no type, the no-type item is a checked check item and its click
            // handler performs no action. When a type is set, the item is a plain item that clears
            // the type on the context target. Either way it is disabled without permission.
            if (typeId == Guid.Empty)
            {
                noTypeItem = MenuItems.
                    CreateCheckItem(noTypeText, true);
                if (canModify)
                    noTypeItem.Clicked += (sender, e) =>
                    {
                        return;
                    };
                else
                    noTypeItem.Sensitive = false;
            }
            else
            {
                noTypeItem = new MenuItem(noTypeText);
                if (canModify)
                    noTypeItem.Clicked += (sender, e) =>
                    {
                        controller.ClearType(
                            controller.Context.Target.Id);
                        return;
                    };
                else
                    noTypeItem.Sensitive = false;
            }

            ApplyItemStyle(noTypeItem);
            typeMenuItem.SubMenu.Items.Add(noTypeItem);
            var chooseTypeItem = new MenuItem(WelreLio.Core.Strings.
                                            Get(DecodeText("",
                                                ")\u009Bxî\u008Bgp\r["), 0, false));
            // The chooser item first checks App.IsFeatureEnabled. If the feature is off, it shows
            // a message and stops. Otherwise it opens a TypeChooserDialog over the current window
            // for the active thought, in Choose mode, listing Type-kind thoughts.
            if (canModify)
                chooseTypeItem.Clicked += (sender, e) =>
                {
                    if (!App.IsFeatureEnabled)
                    {
                        App.Dialogs.ShowMessage(
                            WelreLio.Core.Strings.
                                Get(DecodeText("", "NiX¥çÌø¨îÈ\u00A0"),
                                    0, false),
                            WelreLio.Core.Strings.
                                Get(
                                    DecodeText(
                                        "©\u0084\u0098`IwsUA@X\u0013\u00102\"<\u0013&\0\u0011(âíâÑñößÛ",
                                        "±èWý*ïé"), 0, false));
                        return;
                    }

                    var chooserDialog =
                        new TypeChooserDialog(
                            MainWindow.Current,
                            ((WelreLio.Core.Model.Entity)
                                controller.Context.ActiveThought).Id,
                            WelreLio.Core.Model.ChooserMode.Choose,
                            WelreLio.Core.Model.ThoughtKind.Type);
                    chooserDialog.Show();
                    return;
                };
            else
                chooseTypeItem.Sensitive = false;
            ApplyItemStyle(chooseTypeItem);
            typeMenuItem.SubMenu.Items.Add(chooseTypeItem);
            // The separator and type items are added only when the hierarchy has entries. Listing
            // starts from the root's children at depth 0, in single-thought mode (forSelection
            // false).
            WelreLio.Core.Model.ThoughtTypes.TypeHierarchy
                hierarchy = controller.GetTypeHierarchy();
            if (hierarchy.Count > 0)
            {
                typeMenuItem.SubMenu.Items.Add(CreateSeparator());
                AddTypeItems(typeMenuItem,
                    ((WelreLio.Collections.TreeNode<WelreLio.Core.Model.ThoughtType>)
                        hierarchy.Root).Children,
                    0, typeId, false);
            }

            return typeMenuItem;
        }

        /// <summary>
        /// Appends one item per node to parentItem.SubMenu, which must already exist, then recurses
        /// into the node's children with depth + 1. The result is a pre-order flat list in which
        /// nesting shows only as icon indent. forSelection switches every action from the active
        /// thought to all selected ids.
        /// </summary>
        private static void AddTypeItems(MenuItem parentItem,
            List<WelreLio.Collections.TreeNode<WelreLio.Core.Model.ThoughtType>>
                nodes, int depth, Guid currentTypeId,
            bool forSelection)
        {
            var controller = MainWindow.Controller;
            // Permission is evaluated once per call, so each recursion level computes it again.
            // Selection mode also calls CanModifySelection(false) at click time before changing
            // anything.
            var canModify = forSelection
                ? controller.CanModifySelection(true)
                : controller.CanModify(
                    controller.Context.Target.EntityType,
                    controller.Context.Target.Id);
            foreach (WelreLio.Collections.KeyedTreeNode<
                WelreLio.Core.Model.ThoughtType, Guid> node in
                nodes)
            {
                var thoughtType =
                    ((WelreLio.Collections.TreeNode<WelreLio.Core.Model.ThoughtType>)
                        node).Item;
                // The icon indent is depth * 16 pixels; for example, a grandchild at depth 2 is
                // indented 32. The second argument marks whether this node is the current type.
                var typeIcon = new TypeIcon(thoughtType,
                    currentTypeId ==
                    ((WelreLio.Core.Model.Entity)
                        thoughtType).Id, depth * 16, 16,
                    controller);
                // When check marks are enabled and this node is the current type, it becomes a
                // checked item with an empty label and the icon as its image. Clicking it clears
                // the type.
                if (WelreLio.Core.AppInfo.UseCheckMarks &&
                    currentTypeId ==
                    ((WelreLio.Core.Model.Entity)
                        thoughtType).Id)
                {
                    var typeItem =
                        MenuItems.
                            CreateCheckItem("",
                                true);
                    typeItem.Image = typeIcon;
                    if (canModify)
                        typeItem.Clicked += (sender, e) =>
                        {
                            if (forSelection)
                            {
                                if (controller.CanModifySelection(false))
                                    controller.ClearTypes(
                                        controller.Context.SelectedIds.ToList());
                            }
                            else
                                controller.ClearType(
                                    ((WelreLio.Core.Model.Entity)
                                        controller.Context.ActiveThought).Id);
                            return;
                        };
                    else
                        typeItem.Sensitive = false;
                    parentItem.SubMenu.Items.Add(typeItem);
                }
                else
                {
                    var typeItem = new MenuItem();
                    typeItem.Image = typeIcon;
                    // A plain item acts as a toggle. Clicking the current type clears it, and
                    // clicking any other type sets it, either on all selected ids or on the active
                    // thought.
                    if (canModify)
                        typeItem.Clicked += (sender, e) =>
                        {
                            if (currentTypeId ==
                                ((WelreLio.Core.Model.Entity)
                                    thoughtType).Id)
                            {
                                if (forSelection)
                                {
                                    if (controller.CanModifySelection(false))
                                        controller.ClearTypes(
                                            controller.Context.SelectedIds
                                                .ToList());
                                }
                                else
                                    controller.ClearType(
                                        ((WelreLio.Core.Model.Entity)
                                            controller.Context.ActiveThought)
                                        .Id);
                            }
                            else
                            {
                                if (forSelection)
                                {
                                    if (controller.CanModifySelection(false))
                                        controller.SetTypes(
                                            controller.Context.SelectedIds
                                                .ToList(),
                                            ((WelreLio.Core.Model.Entity)
                                                thoughtType).Id);
                                }
                                else
                                    controller.SetType(
                                        ((WelreLio.Core.Model.Entity)
                                            controller.Context.ActiveThought)
                                        .Id,
                                        ((WelreLio.Core.Model.Entity)
                                            thoughtType).Id);
                            }

                            return;
                        };
                    else
                        typeItem.Sensitive = false;
                    RegisterIcon(typeIcon, typeItem);
                    parentItem.SubMenu.Items.Add(typeItem);
                }

                // Recursion runs after the node's own item is added, so children appear directly
                // below their parent. Empty child lists end that branch.
                AddTypeItems(parentItem,
                    ((WelreLio.Collections.TreeNode<WelreLio.Core.Model.ThoughtType>)
                        node).Children, depth + 1,
                    currentTypeId,
                    forSelection);
            }
        }
    }
}
