/*
 * Builds two submenus for the desktop shell: a display-style picker for a thought and a type
 * picker fed by the brain's type hierarchy. Each item gets an image and a Clicked handler that
 * closes over values computed while the menu is built. Later clicks write changes back through the
 * active BrainController, the view settings store or a view's style override, then queue redraws.
 * AddTypeMenuItems fills the type list recursively into one flat submenu, indented by depth.
 * Whether items can be edited is decided at build time, and for a multi-selection it is checked
 * again on click.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Collections;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Rendering;
using WelreLio.Shell;

namespace WelreLio.Desktop
{
    public partial class MenuBuilder
    {
        /// <summary>
        /// With forActiveView false, a choice is saved to the thought's stored view settings and
        /// pushed to every view of that thought. With it true, only the active view's StyleOverride
        /// changes.
        /// </summary>
        private static Xwt.MenuItem CreateDisplayStyleMenu(MenuContext context, ThoughtReference reference, bool forActiveView)
        {
            Xwt.MenuItem menuItem = new Xwt.MenuItem(Localizer.GetText(forActiveView ? DecryptString("¶fdd6\\S^@T/\u001D15\u001D\n\0\u001C\u0008ò", "Ó]M}\u008B©RÛ\u001C8íýg\u0089") : DecryptString("³cca5a\\CCQ(\u000E!;\u0008\u0006,\u0019\u0011ëùá", "$(ìÅ\u0098\u0090ìp9·|."), 0, false));
            menuItem.SubMenu = new PopupMenu();
            ViewSettingsStore.Entry settings = AppServices.ViewSettings.Get(reference.BrainId, reference.ThoughtId);
            // With no stored entry, a new entry for the brain is used in its place. It reaches the
            // store only if a style is later picked, through the Save call in the click handler.
            if (settings == null)
            {
                settings = new ViewSettingsStore.Entry(reference.BrainId);
            }
            ThoughtView activeView = null;
            bool useDefault = false;
            // Only the per-view menu gets a "default" check item. It is checked when the active
            // view has no override, and clicking it sets the override back to null.
            if (forActiveView)
            {
                activeView = BrainWindow.Current.Host.ActiveView;
                Xwt.CheckBoxMenuItem defaultItem = new Xwt.CheckBoxMenuItem(Localizer.GetText(DecryptString("y^,<~\u0002-\0.\u0001\u001BèæÌùñËÙ", "Üä99\u0095\""), 0, false));
                useDefault = !activeView.StyleOverride.HasValue;
                defaultItem.Checked = useDefault;
                menuItem.SubMenu.Items.Add(defaultItem);
                defaultItem.Clicked += (sender, e) =>
                {
                    activeView.StyleOverride = null;
                };
                menuItem.SubMenu.Items.Add(new Xwt.SeparatorMenuItem());
            }
            int count = DisplayStyles.Count;
            // The per-view menu leaves out the last style index. With four styles, for example,
            // count drops to 3 and only indices 0 to 2 are listed.
            if (forActiveView)
            {
                count--;
            }
            for (int i = 0; i < count; i++)
            {
                Xwt.MenuItem styleItem = new Xwt.MenuItem();
                DisplayStyle style = DisplayStyles.FromIndex(i);
                string label = Localizer.GetText(DecryptString("DaysQdPUZ5c", "z½\u008BCG\u0012OÎ\u000C`((") + DisplayStyles.GetKey(i), 0, false);
                // A stored style of null counts as DisplayStyle.Default when deciding which item
                // to mark.
                DisplayStyle currentStyle = settings.DisplayStyle ?? DisplayStyle.Default;
                // In per-view mode, an item is marked only when an override exists and equals this
                // style. useDefault was captured when the menu was built.
                bool selected = forActiveView ? !useDefault && activeView.StyleOverride == style : currentStyle == style;
                IconLabelImage image = new IconLabelImage(label, DisplayStyleIcons.Get(style), selected, 0, 16);
                styleItem.Image = image;
                BindImage(image, styleItem);
                styleItem.Clicked += (sender, e) =>
                {
                    // Shared-settings path: the captured entry is changed and saved. Then every
                    // view in every window is visited. Views of the same brain and thought get the
                    // entry assigned. Other views that embed a brain view get it passed on with
                    // the thought id. Each window's canvas is then queued for redraw.
                    if (!forActiveView)
                    {
                        settings.DisplayStyle = style;
                        AppServices.ViewSettings.Save(reference.BrainId, reference.ThoughtId, settings);
                        foreach (BrainWindow window in BrainWindow.All)
                        {
                            foreach (ThoughtView view in window.Host.Canvas.Views)
                            {
                                if (view.Reference != null && view.Reference.BrainId == reference.BrainId && view.Reference.ThoughtId == reference.ThoughtId)
                                {
                                    view.ViewSettings = settings;
                                }
                                else
                                {
                                    EmbeddedBrainView embedded = view.Content as EmbeddedBrainView;
                                    if (embedded != null && embedded.Inner != null)
                                    {
                                        embedded.Inner.ApplySettings(settings, reference.ThoughtId);
                                    }
                                }
                            }
                            window.Host.Canvas.QueueDraw();
                        }
                    }
                    else
                    {
                        // Per-view path: only this view's override and surface are touched, and
                        // nothing is saved.
                        activeView.StyleOverride = style;
                        activeView.Surface.QueueDraw();
                    }
                };
                menuItem.SubMenu.Items.Add(styleItem);
            }
            return menuItem;
        }

        /// <summary>
        /// Returns null when there is no active controller, no active thought, or the active item
        /// is a tag thought. Callers must allow for a missing menu.
        /// </summary>
        private static Xwt.MenuItem CreateTypeMenu(MenuContext context)
        {
            BrainController controller = BrainWindow.ActiveController;
            if (controller == null)
            {
                return null;
            }
            Xwt.MenuItem menuItem = new Xwt.MenuItem(Localizer.GetText(DecryptString("ãÐÒ¶ä\u0085¡¯\u0083", "Å@eCª;¦ß"), 0, false));
            if (controller.Selection.ActiveThought == null || controller.Selection.ActiveItem.Category == SelectableItem.ItemCategory.Thought && controller.Selection.ActiveThought.Kind == ThoughtKind.Tag)
            {
                return null;
            }
            menuItem.SubMenu = new PopupMenu();
            // A missing TypeId becomes Guid.Empty, which this menu treats as "no type".
            Guid typeId = controller.Selection.ActiveThought.TypeId ?? Guid.Empty;
            Xwt.MenuItem noneItem;
            string noneLabel = Localizer.GetText(DecryptString("rT%'=>N3\u0006\u001A\täâåÈíÉÝÑÉ¶\u00A0µ¤ð°\u0082\u0087\u0083rlt", "ðÃL5M§I>"), 0, false);
            bool canEdit = controller.CanEdit(EditTarget.Thought, controller.Selection.ActiveThought.Id);
            // With no type set, the "none" entry is a checked item without a click handler. With a
            // type set, it is a plain item that clears the type.
            if (typeId == Guid.Empty)
            {
                noneItem = MenuItems.CreateCheckItem(noneLabel, true);
                if (!canEdit)
                {
                    noneItem.Sensitive = false;
                }
            }
            else
            {
                noneItem = new Xwt.MenuItem(noneLabel);
                if (canEdit)
                {
                    noneItem.Clicked += (sender, e) =>
                    {
                        controller.ClearType(controller.Selection.ActiveItem.Id);
                    };
                }
                else
                {
                    noneItem.Sensitive = false;
                }
            }
            StyleMenuItem(noneItem);
            menuItem.SubMenu.Items.Add(noneItem);
            Xwt.MenuItem newTypeItem = new Xwt.MenuItem(Localizer.GetText(DecryptString("", "\u0005\\½À\u001C³\u00ADPî"), 0, false));
            if (canEdit)
            {
                newTypeItem.Clicked += (sender, e) =>
                {
                    // Creating a new type needs a signed-in user. Otherwise a message is shown and
                    // no dialog opens.
                    if (!AppServices.IsSignedIn)
                    {
                        AppServices.Dialogs.ShowMessage(Localizer.GetText(DecryptString("êÁß¤\u008D«¿©\u008D\u0084\u009C×Txhd|@NfV\u00105!", ""), 0, false), Localizer.GetText(DecryptString("¬\u0083\u009DeBj|hJE_\u0016k?=1(#\u0007\u0014#\u001FâÿÚôñÚÀ", "Q[º\u0083\u0096Þêo"), 0, false));
                        return;
                    }
                    // The dialog creates a thought of kind Type, linked to the active thought by
                    // the Type relation.
                    NewThoughtDialog dialog = new NewThoughtDialog(BrainWindow.Primary, controller.Selection.ActiveThought.Id, ThoughtRelation.Type, ThoughtKind.Type);
                    dialog.Run();
                };
            }
            else
            {
                newTypeItem.Sensitive = false;
            }
            StyleMenuItem(newTypeItem);
            menuItem.SubMenu.Items.Add(newTypeItem);
            TypeHierarchy.Tree typeTree = controller.GetTypeTree();
            // The separator and the type list are added only when the tree has nodes. Listing
            // starts at the root's children, so the root itself never appears. forSelection is
            // false, so clicks act on the active thought alone.
            if (typeTree.Count > 0)
            {
                menuItem.SubMenu.Items.Add(CreateSeparator());
                AddTypeMenuItems(menuItem, typeTree.Root.Children, 0, typeId, false);
            }
            return menuItem;
        }

        /// <summary>
        /// Adds each node and then, right away, its children one level deeper. The result is a
        /// depth-first, pre-order list in one flat submenu. depth * 16 is passed to the image as
        /// the indent: a grandchild of the root, at depth 1, is shifted by 16. forSelection
        /// switches the target from the active thought to every selected id.
        /// </summary>
        private static void AddTypeMenuItems(Xwt.MenuItem parent, List<TreeNode<TypeThought>> nodes, int depth, Guid currentTypeId, bool forSelection)
        {
            BrainController controller = BrainWindow.ActiveController;
            // Editability is worked out once per call, so each level of recursion works it out
            // again.
            bool canEdit = forSelection ? controller.CheckSelectionEditable(true) : controller.CanEdit(controller.Selection.ActiveItem.Category, controller.Selection.ActiveItem.Id);
            // The foreach casts each node to KeyedTreeNode<TypeThought, Guid>. An entry of any
            // other node type would throw InvalidCastException.
            foreach (KeyedTreeNode<TypeThought, Guid> node in nodes)
            {
                TypeThought typeThought = node.Value;
                Xwt.Drawing.Image image = new TypeThoughtImage(typeThought, currentTypeId == typeThought.Id, depth * 16, 16, controller);
                // When check items are enabled, the current type is shown as a checked item whose
                // click always clears the type.
                if (UiOptions.UseCheckMenuItems && currentTypeId == typeThought.Id)
                {
                    Xwt.CheckBoxMenuItem checkItem = MenuItems.CreateCheckItem("", true);
                    checkItem.Image = image;
                    if (canEdit)
                    {
                        checkItem.Clicked += (sender, e) =>
                        {
                            if (forSelection)
                            {
                                // Selection edits are checked again at click time, since the
                                // selection may have changed after the menu was built. The
                                // selected ids are copied to a list before the call.
                                if (controller.CheckSelectionEditable(false))
                                {
                                    controller.ClearTypes(controller.Selection.SelectedIds.ToList());
                                }
                            }
                            else
                            {
                                controller.ClearType(controller.Selection.ActiveThought.Id);
                            }
                        };
                    }
                    else
                    {
                        checkItem.Sensitive = false;
                    }
                    parent.SubMenu.Items.Add(checkItem);
                }
                else
                {
                    Xwt.MenuItem typeItem = new Xwt.MenuItem();
                    typeItem.Image = image;
                    if (canEdit)
                    {
                        typeItem.Clicked += (sender, e) =>
                        {
                            // A plain item toggles. Clicking the current type clears it, and
                            // clicking any other type sets it.
                            if (currentTypeId == typeThought.Id)
                            {
                                if (forSelection)
                                {
                                    if (controller.CheckSelectionEditable(false))
                                    {
                                        controller.ClearTypes(controller.Selection.SelectedIds.ToList());
                                    }
                                }
                                else
                                {
                                    controller.ClearType(controller.Selection.ActiveThought.Id);
                                }
                            }
                            else if (forSelection)
                            {
                                if (controller.CheckSelectionEditable(false))
                                {
                                    controller.SetTypes(controller.Selection.SelectedIds.ToList(), typeThought.Id);
                                }
                            }
                            else
                            {
                                controller.SetType(controller.Selection.ActiveThought.Id, typeThought.Id);
                            }
                        };
                    }
                    else
                    {
                        typeItem.Sensitive = false;
                    }
                    BindImage(image, typeItem);
                    parent.SubMenu.Items.Add(typeItem);
                }
                // Recursion ends at leaf nodes, whose child list is empty.
                AddTypeMenuItems(parent, node.Children, depth + 1, currentTypeId, forSelection);
            }
        }
    }
}
