/*
 * Builds two context submenus: one sets the link style for a thought type or for the active view,
 * and one assigns or clears the type of the current selection. The link-style menu reads the saved
 * settings for a type key, marks the style now in effect and, on click, either saves the new
 * default and pushes it to every open view or sets an override on the active view alone. The type
 * menu offers a "none" entry, an edit entry that opens a chooser dialog, and the brain's type
 * tree. AddTypeItems flattens that tree into one indented list by recursion.
 */
namespace WelreLio.Desktop;

using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Collections;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Rendering;
using WelreLio.Views;
using Xwt;
using Xwt.Drawing;

public partial class ContextMenuBuilder
{
    private static MenuItem CreateLinkStyleMenu(MenuContext context, TypeKey typeKey, bool forView)
    {
        // The label text differs for the view menu and the type menu; each string goes through
        // Unscramble and then Localizer.Translate, as elsewhere in this class.
        var menu = new MenuItem(Localizer.Translate(forView ? Unscramble("", "") : Unscramble("\u001B8\n\u001E\\:õôúúñáØÐÑÑ\u0085¢¸´\u0090\u009A", ""), 0, false));
        menu.SubMenu = new ContextSubMenu();

        // When no settings are stored for this brain and type, a fresh TypeSettings object is
        // used. It is written to the store only when a style is clicked in the type menu.
        var settings = AppServices.TypeSettingsStore.Find(typeKey.BrainId, typeKey.TypeId);
        if (settings == null)
        {
            settings = new TypeSettingsStore.TypeSettings(typeKey.BrainId);
        }

        BrainView view = null;
        var useDefault = false;
        if (forView)
        {
            view = BrainTab.Current.Window.ActiveView;

            var defaultItem = new CheckBoxMenuItem(Localizer.Translate(Unscramble("9\u001Eìü¾ÂíÀîÁÛ¨¦\u008C¹±\u008B\u0099", "â\u0096ß\u001B¥DdD\u0081X"), 0, false));

            var overrideStyle = view.LinkStyleOverride;
            // An override of null means the view follows the type's default, so the "default"
            // check item is ticked exactly when no override exists.
            useDefault = !overrideStyle.HasValue;
            defaultItem.Checked = useDefault;
            menu.SubMenu.Items.Add(defaultItem);

            defaultItem.Clicked += (sender, e) => view.LinkStyleOverride = null;

            menu.SubMenu.Items.Add(new SeparatorMenuItem());
        }

        var styleCount = LinkStyles.Count;

        // The view menu lists one style fewer than LinkStyles.Count, so the style at the highest
        // index is left out. With 5 styles, indices 0 to 3 are shown.
        if (forView)
        {
            styleCount--;
        }

        for (int i = 0; i < styleCount; i++)
        {
            var item = new MenuItem();

            var style = LinkStyles.FromIndex(i);
            var label = Localizer.Translate(Unscramble("", "\u0099Æ\u00ADâì\u0090éV") + LinkStyles.NameOf(i), 0, false);

            var configuredStyle = settings.DefaultLinkStyle;
            // A type with no configured default is treated as LinkStyle.Default, so that style is
            // ticked in the type menu.
            var selectedStyle = !configuredStyle.HasValue ? LinkStyle.Default : configuredStyle.Value;

            bool isChecked;
            // With a view override, only the overriding style is ticked. In the view menu with no
            // override, the else branch gives false for every style, and the "default" item
            // carries the only check.
            if (forView && !useDefault)
            {
                LinkStyle? overrideStyle = view.LinkStyleOverride;
                isChecked = overrideStyle.HasValue && style == overrideStyle.Value;
            }
            else
            {
                isChecked = !forView && selectedStyle == style;
            }

            var image = new StylePreviewImage(label, LinkStyleIcons.ForStyle(style), isChecked, 0, 16);

            item.Image = image;
            AttachPreview(image, item);

            item.Clicked += (sender, e) =>
            {
                if (!forView)
                {
                    // The shared settings object is changed in place and then saved under the
                    // type's brain and type ids.
                    settings.DefaultLinkStyle = style;
                    AppServices.TypeSettingsStore.Save(typeKey.BrainId, typeKey.TypeId, settings);

                    foreach (var tab in BrainTab.All)
                    {
                        foreach (var dep in tab.Window.ViewArea.Views)
                        {
                            // Views keyed to this exact type take the whole settings object. Any
                            // other view with a PlexPanel renderer is told about the change for
                            // this type id, because it may still draw links of this type.
                            if (dep.Key != null && dep.Key.BrainId == typeKey.BrainId && dep.Key.TypeId == typeKey.TypeId)
                            {
                                dep.TypeSettings = settings;
                            }
                            else
                            {
                                var panel = dep.Content as PlexPanel;
                                if (panel != null && panel.Renderer != null)
                                {
                                    panel.Renderer.UpdateTypeSettings(settings, typeKey.TypeId);
                                }
                            }
                        }
                        // A redraw is queued once for each tab's view area, after all of its views
                        // are updated.
                        tab.Window.ViewArea.QueueDraw();
                    }
                }
                else
                {
                    // An override touches only the active view and is not saved to the type
                    // settings store.
                    view.LinkStyleOverride = style;
                    view.Canvas.QueueDraw();
                }
            };

            menu.SubMenu.Items.Add(item);
        }

        return menu;
    }

    private static MenuItem CreateTypeMenu(MenuContext context)
    {
        var brain = BrainTab.ActiveBrain;
        if (brain == null) return null;

        var menu = new MenuItem(Localizer.Translate(Unscramble("", "Y\u001F\u008B5ö"), 0, false));

        // No menu is built when nothing is selected, or when the active entry is a thought whose
        // kind is Tag.
        if (brain.Selection.Thought == null || brain.Selection.Active.Kind == SelectionEntry.EntryKind.Thought && brain.Selection.Thought.Kind == ThoughtKind.Tag)
        {
            return null;
        }

        menu.SubMenu = new ContextSubMenu();
        // Guid.Empty stands for "untyped". It decides whether the "none" entry is shown checked,
        // and no real type id matches it in AddTypeItems.
        var typeId = brain.Selection.Thought.TypeId.HasValue ? brain.Selection.Thought.TypeId.Value : Guid.Empty;

        MenuItem noneItem;
        var noneLabel = Localizer.Translate(Unscramble("", "Þk\"s\u0006"), 0, false);
        // Edit permission is checked once, for the selected thought. Without it the entries stay
        // visible but are disabled.
        var canEdit = brain.CanEdit(ObjectType.Thought, brain.Selection.Thought.Id);

        if (typeId == Guid.Empty)
        {
            noneItem = MenuFactory.CreateCheckItem(noneLabel, true);
            if (canEdit)
                noneItem.Clicked += (sender, e) => { };
            else
                noneItem.Sensitive = false;
        }
        else
        {
            noneItem = new MenuItem(noneLabel);
            if (canEdit)
                noneItem.Clicked += (sender, e) =>
                    brain.ClearType(brain.Selection.Active.Id);
            else
                noneItem.Sensitive = false;
        }

        ApplyMenuStyle(noneItem);
        menu.SubMenu.Items.Add(noneItem);

        var editItem = new MenuItem(Localizer.Translate(Unscramble("", "\u0006\r^Æ"), 0, false));
        if (canEdit)
            editItem.Clicked += (sender, e) =>
            {
                // When type editing is not available, a message is shown and the chooser dialog is
                // not opened.
                if (!AppServices.IsTypeEditingAvailable)
                {
                    AppServices.Notifier.ShowMessage(Localizer.Translate(Unscramble("ÕèÄÍêÒÔ°¢½·Î²\u009E\u0092\u008EeowMOw\\Z", ""), 0, false), Localizer.Translate(Unscramble("½qot]{OY]T,g\u0004..\0\u001F2\u0014åÜîñîíÅâË¯", "\t+À\u0007Ñ!å©&"), 0, false));
                    return;
                }
                var dlg = new TypeChooserDialog(BrainTab.MainWindow, brain.Selection.Thought.Id, ChooserMode.Assign, ThoughtKind.Type);
                dlg.Run();
            };
        else
            editItem.Sensitive = false;

        ApplyMenuStyle(editItem);
        menu.SubMenu.Items.Add(editItem);

        var typeTree = brain.GetTypeTree();
        // The separator and the tree entries are added only when the brain has at least one type.
        if (typeTree.Count > 0)
        {
            menu.SubMenu.Items.Add(CreateSeparator());
            AddTypeItems(menu, typeTree.Root.Children, 0, typeId, false);
        }

        return menu;
    }

    /// <summary>
    /// The node list is walked depth first: each node is added, then its children with indent + 1.
    /// The result is one flat submenu in which the nesting shows only as a 16-pixel image offset
    /// per level; a grandchild of the root gets an offset of 16. With editSelection set, clicks act
    /// on every selected id; otherwise they act on the single selected thought.
    /// </summary>
    private static void AddTypeItems(MenuItem parent, List<TreeNode<ThoughtType>> list, int indent, Guid id, bool editSelection)
    {
        var brain = BrainTab.ActiveBrain;
        var canEdit = editSelection ? brain.CanEditSelection(true) : brain.CanEdit(brain.Selection.Active.Kind, brain.Selection.Active.Id);

        // Every node in the list must be a KeyedTreeNode, or the cast in this foreach throws.
        foreach (KeyedTreeNode<ThoughtType, Guid> n in list)
        {
            var type = n.Value;
            Image image = new TypeMenuImage(type, id == type.Id, indent * 16, 16, brain);

            // With check marks turned on, the current type becomes a check item. Clicking it
            // clears the type, and it gets no preview attached.
            if (Preferences.UseCheckMarks && id == type.Id)
            {
                var ch = MenuFactory.CreateCheckItem("", true);
                ch.Image = image;

                if (canEdit)
                    ch.Clicked += (sender, e) =>
                    {
                        if (editSelection)
                        {
                            if (brain.CanEditSelection(false))
                                brain.ClearTypes(brain.Selection.SelectedIds.ToList());
                        }
                        else
                        {
                            brain.ClearType(brain.Selection.Thought.Id);
                        }
                    };
                else
                    ch.Sensitive = false;

                parent.SubMenu.Items.Add(ch);
            }
            else
            {
                var mi = new MenuItem();
                mi.Image = image;

                if (canEdit)
                    mi.Clicked += (sender, e) =>
                    {
                        // Clicking the type that is already assigned clears it instead of
                        // assigning it again, so each entry works as a toggle.
                        if (id == type.Id)
                        {
                            if (editSelection)
                            {
                                // The selection is checked again at click time, before the bulk
                                // change is applied.
                                if (brain.CanEditSelection(false))
                                    brain.ClearTypes(brain.Selection.SelectedIds.ToList());
                            }
                            else
                            {
                                brain.ClearType(brain.Selection.Thought.Id);
                            }
                        }
                        else
                        {
                            if (editSelection)
                            {
                                if (brain.CanEditSelection(false))
                                    brain.SetTypes(brain.Selection.SelectedIds.ToList(), type.Id);
                            }
                            else
                            {
                                brain.SetType(brain.Selection.Thought.Id, type.Id);
                            }
                        }
                    };
                else
                    mi.Sensitive = false;

                AttachPreview(image, mi);

                parent.SubMenu.Items.Add(mi);
            }

            AddTypeItems(parent, n.Children, indent + 1, id, editSelection);
        }
    }
}
