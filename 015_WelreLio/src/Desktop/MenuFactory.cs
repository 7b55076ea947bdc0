/*
 * Builds two context submenus: a tab color picker and a thought type picker. The color menu loads
 * the stored appearance of a thought and marks the color now in use. A click either sets the color
 * on the active tab alone, or saves it in the appearance store and pushes it to every tab of every
 * brain window. The type menu reads the active brain's selection and offers a clear-type item and
 * a new-type item. It then lists the brain's type tree through the recursive AddTypeItems,
 * indented by depth. Items are made insensitive when the brain reports that the target cannot be
 * modified.
 */
using System;
using System.Collections.Generic;
using Xwt;
using WelreLio.UI;
using System.Linq;
using WelreLio.LopogApps.UI;
using CalsaVia;
using WelreLio.BusinessLogic;
using WelreLio.BusinessLogic.UI;
using WelreLio.BusinessLogic.Backup;

namespace WelreLio.Desktop
{
    public partial class MenuFactory
    {
        /// <summary>
        /// forCurrentTab picks the target: true edits the Color of the active BrainTab, false edits
        /// the color saved in the thought's appearance settings.
        /// </summary>
        static MenuItem CreateTabColorMenu(MenuContext context, WelreLio.Workspace.ThoughtRef thought, bool forCurrentTab)
        {
            var colorMenu = new MenuItem(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(forCurrentTab ? Decrypt("Lmac3g^AM/*\u001a4>" + " " + "\u0005\u001d\u0017\r\u00f5", "Nt\u0011-") : Decrypt("ÖÇÇÅ\u0099ý°¿§µ\u008Cª\u009D\u0097\u0094kO|vNZ\\", "gîuÏÊð\u008C´"), 0, false));
            colorMenu.SubMenu = new ThemedMenu();

            WelreLio.Workspace.ThoughtSettings.Appearance appearance = App.AppearanceStore.Load(thought.BrainId, thought.Id);

            // With no stored appearance a fresh one is built for the thought's brain, so a later
            // click always has an object to set and save.
            if (appearance == null)
            {
                appearance = new WelreLio.Workspace.ThoughtSettings.Appearance(thought.BrainId);
            }

            BrainTab currentTab = null;
            bool useDefaultColor = false;

            if (forCurrentTab)
            {
                // Captured by the click handlers below, so they change the tab that was current
                // when the menu was built.
                currentTab = BrainWindow.Active.TabView.CurrentTab;

                var defaultItem = new CheckBoxMenuItem(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decrypt("¶fdd6JUHvI# >\u00141\t\u0003\u0001", ""), 0, false));

                // A null tab color means the default; when it is null, no swatch below can be
                // checked, because the test at the swatch requires useDefaultColor to be false.
                defaultItem.Checked = useDefaultColor = currentTab.Color == null;

                colorMenu.SubMenu.Items.Add(defaultItem);

                defaultItem.Clicked += delegate
                {
                    // Setting the color back to null returns the tab to the default color.
                    currentTab.Color = null;
                };

                colorMenu.SubMenu.Items.Add(new SeparatorMenuItem());
            }

            int colorCount = WelreLio.Workspace.TabColors.Count;

            if (forCurrentTab)
            {
                // The current-tab menu leaves out the last entry of TabColors: with N colors it
                // shows indices 0 to N-2, while the thought menu shows all N.
                colorCount--;
            }

            for (int index = 0; index < colorCount; index++)
            {
                var colorItem = new MenuItem();

                var color = WelreLio.Workspace.TabColors.ColorAt(index);

                var colorText = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decrypt("6\u0013ïåãÖþËÈÇ\u0095", "") + WelreLio.Workspace.TabColors.NameAt(index), 0, false);

                // A missing saved color counts as TabColor.Default, so the default swatch is
                // checked in the thought menu when nothing was saved.
                WelreLio.Drawing.TabColor savedColor = appearance.Color ?? WelreLio.Drawing.TabColor.Default;

                // && binds tighter than ||, so this is two separate tests: the current-tab path
                // compares with the tab's color, the thought path compares with the saved color.
                if (forCurrentTab && useDefaultColor == false && color == currentTab.Color || forCurrentTab == false && savedColor == color)
                {

                    // The true flag draws the swatch as the selected one; the else branch builds
                    // the same image with false.
                    var colorImage = new ColorItemImage(colorText, ColorSwatches.Get(color), true, 0, 16);

                    colorItem.Image = colorImage;

                    AttachImage(colorImage, colorItem);
                }
                else
                {

                    var colorImage = new ColorItemImage(colorText, ColorSwatches.Get(color), false, 0, 16);

                    colorItem.Image = colorImage;

                    AttachImage(colorImage, colorItem);
                }



                // color is declared inside the loop body, so each handler captures its own swatch
                // and not the last value of the loop.
                colorItem.Clicked += delegate
                {
                    if (forCurrentTab == false)
                    {
                        // The shared appearance object is changed in place and then saved, so
                        // repeated clicks keep editing the same instance.
                        appearance.Color = color;

                        // Save in settings:
                        App.AppearanceStore.Save(thought.BrainId, thought.Id, appearance);

                        foreach (BrainWindow window in BrainWindow.All)
                        {
                            foreach (var tab in window.TabView.TabStrip.Tabs)
                            {
                                // Tabs showing the thought itself get the whole appearance;
                                // because of the else-if, only the other tabs whose content is a
                                // PlexView get ApplyAppearance for the thought's id.
                                if (tab.DataObject != null && tab.DataObject.BrainId == thought.BrainId && tab.DataObject.Id == thought.Id)
                                {
                                    tab.Appearance = appearance;
                                }
                                else if (tab.Content is PlexView plexView)
                                {
                                    if (plexView.Plex != null)
                                    {
                                        plexView.Plex.ApplyAppearance(appearance, thought.Id);
                                    }
                                }
                            }

                            // Each window's tab strip is redrawn once, after all of its tabs have
                            // been updated.
                            window.TabView.TabStrip.QueueDraw();
                        }
                    }
                    else
                    {
                        currentTab.Color = color;

                        // Only the header of the one tab is redrawn, since no other tab changes on
                        // this path.
                        currentTab.Header.QueueDraw();
                    }
                };

                colorMenu.SubMenu.Items.Add(colorItem);
            }

            return colorMenu;
        }

        /// <summary>
        /// Returns null when there is no current brain, no active thought, or the active item is a
        /// tag thought, so no type menu is offered in those cases.
        /// </summary>
        static MenuItem CreateThoughtTypeMenu(MenuContext context)
        {
            WelreLio.Workspace.BrainSession brain = BrainWindow.CurrentBrain;

            if (brain == null)
            {
                return null;
            }

            var typeMenu = new MenuItem(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decrypt("àÑÕ·ç\u0084®®\u0080", ""), 0, false));

            if (brain.Selection.ActiveThought == null || brain.Selection.ActiveItem.EntityKind == WelreLio.Core.Model.Entity.EntityKinds.Thought && brain.Selection.ActiveThought.Kind == WelreLio.Core.Model.ThoughtKind.Tag)
            {
                return null;
            }

            typeMenu.SubMenu = new ThemedMenu();

            // Guid.Empty stands for "no type" and is compared with each type id to decide which
            // item shows as checked.
            Guid typeId = brain.Selection.ActiveThought.TypeId != null ? brain.Selection.ActiveThought.TypeId.Value : Guid.Empty;
            MenuItem noTypeItem;

            string noTypeText = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decrypt("\n<=\u000F\u0005\u0016V+îâáüÊÝàÅÑµ©¡®\u0088\u008D\u009CØ¨kxjjDL", "Vgb.câg×3n=\u0007í"), 0, false);

            // Permission is checked once at build time; when it is false the items stay visible
            // but insensitive.
            var canModify = brain.CanModify(WelreLio.Core.Model.ObjectKind.Thought, brain.Selection.ActiveThought.Id);

            if (typeId == Guid.Empty)
            {
                // The no-type entry is a checked item only when the thought has no type.
                noTypeItem = MenuItems.CreateCheckItem(noTypeText, true);

                if (canModify)
                {
                    noTypeItem.Clicked += delegate
                    {
                    };
                }
                else
                {
                    noTypeItem.Sensitive = false;
                }
            }
            else
            {
                noTypeItem = new MenuItem(noTypeText);

                if (canModify)
                {
                    noTypeItem.Clicked += delegate
                    {
                        // The selection is read when the item is clicked, not when the menu was
                        // built.
                        brain.ClearType(brain.Selection.ActiveItem.Id);
                    };
                }
                else
                {
                    noTypeItem.Sensitive = false;
                }
            }

            StyleItem(noTypeItem);

            typeMenu.SubMenu.Items.Add(noTypeItem);

            var newTypeItem = new MenuItem(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decrypt("y^,<~\u0019;\u00128\n\nä", ""), 0, false));

            if (canModify)
            {
                newTypeItem.Clicked += delegate
                {
                    // Creating a type requires a signed-in user; otherwise a message is shown and
                    // no dialog opens.
                    if (App.IsSignedIn == false)
                    {
                        App.Dialogs.ShowMessage(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decrypt("", "\u001E÷¼\u0011Áp£I"), 0, false), global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decrypt(":ñïôÝûÏÙÝÔ¬ç\u0084®®\u0080\u009F²\u0094f]qpmlBcH.", "\u0088g-_Õz~Ê"), 0, false));

                        return;
                    }

                    // Opens the type dialog for the active thought with the Known scope and the
                    // Type kind.
                    var dlg = new TypeDialog(BrainWindow.Main, brain.Selection.ActiveThought.Id, WelreLio.Core.Model.TypeScope.Known, WelreLio.Core.Model.ThoughtKind.Type);

                    dlg.Show();
                };
            }
            else
            {
                newTypeItem.Sensitive = false;
            }

            StyleItem(newTypeItem);

            typeMenu.SubMenu.Items.Add(newTypeItem);

            var typeTree = brain.GetTypeTree();

            // The separator and type list are added only for a non-empty tree; listing starts at
            // the root's children at level 0, so the root itself gets no item.
            if (((WelreLio.Core.Model.TypeHierarchy.Tree<WelreLio.Core.Model.ThoughtType>)typeTree).Count > 0)
            {
                typeMenu.SubMenu.Items.Add(CreateSeparator());

                AddTypeItems(typeMenu, ((WelreLio.Collections.TreeNode<WelreLio.Core.Model.ThoughtType>)((WelreLio.Core.Model.TypeHierarchy.Tree<WelreLio.Core.Model.ThoughtType>)typeTree).Root).Children, 0, typeId, false);
            }

            return typeMenu;
        }

        /// <summary>
        /// Walks the nodes depth-first, adding each node and then its children to the same flat
        /// submenu of parentItem; nesting shows only through the image offset level * 16, e.g. a
        /// grandchild at level 2 is shifted by 32.
        /// </summary>
        static void AddTypeItems(

          MenuItem

        parentItem, 

          List<
          WelreLio.Collections.TreeNode<

              WelreLio.Core.Model.ThoughtType>>

        nodes, int level, Guid

        selectedTypeId, bool

        forSelection)
        {
            var brain = BrainWindow.CurrentBrain;

            // With forSelection the permission covers the whole multi-selection, otherwise only
            // the active item; it is worked out again on every recursive call.
            bool canModify = forSelection 
                    
                    ? 
                    brain.CanModifySelection(true) 
                    
                    : 
                    brain.CanModify(brain.Selection.ActiveItem.EntityKind, brain.Selection.ActiveItem.Id);

            foreach (var node in nodes)
            {
                var thoughtType = ((WelreLio.Collections.TreeNode<WelreLio.Core.Model.ThoughtType>)node).Value;

                var typeImage = new TypeItemImage(thoughtType, selectedTypeId == thoughtType.Id, level * 16, 16, brain);

                // When the CheckCurrentType option is on, the current type is shown as a checked
                // item whose click only removes the type.
                if (WelreLio.Core.Options.CheckCurrentType && selectedTypeId == thoughtType.Id)
                {

                    var typeItem = MenuItems.CreateCheckItem("", true);

                    typeItem.Image = typeImage;

                    if (canModify)
                    {
                        typeItem.Clicked += delegate
                        {
                            if (forSelection)
                            {
                                // Permission for the selection is checked again at click time
                                // before anything is changed.
                                if (brain.CanModifySelection(false))
                                {
                                    // The selected ids are copied into a new list before being
                                    // passed on.
                                    brain.ClearTypes(

                                        brain.Selection.SelectedIds
                                        
                                        .ToList()
                                        
                                        );

                                }
                            }
                            else
                            {
                                brain.ClearType(brain.Selection.ActiveThought.Id);
                            }
                        };
                    }
                    else
                    {
                        typeItem.Sensitive = false;
                    }


                    parentItem.SubMenu.Items.Add(typeItem);
                }
                else
                {
                    var typeItem = new MenuItem();
                    typeItem.Image = typeImage;

                    if (canModify)
                    {
                        typeItem.Clicked += delegate
                        {
                            // Clicking the type that is already set clears it, so the item works
                            // as a toggle.
                            if (selectedTypeId == thoughtType.Id)
                            {
                                if (forSelection)
                                {
                                    if (brain.CanModifySelection(false))
                                    {
                                        brain.ClearTypes(

                                            brain.Selection.SelectedIds
                                            
                                            .ToList()
                                            
                                            );

                                    }
                                }
                                else
                                {
                                    brain.ClearType(brain.Selection.ActiveThought.Id);
                                }
                            }
                            else if (forSelection)
                            {
                                if (brain.CanModifySelection(false))
                                {
                                    // Every selected id gets the clicked type in one call.
                                    brain.SetTypes(

                                        brain.Selection.SelectedIds
                                        
                                        .ToList()
                                        
                                        
                                        , thoughtType.Id);
                                }
                            }
                            else
                            {
                                // On the single-item path only the active thought gets the type.
                                brain.SetType(brain.Selection.ActiveThought.Id, thoughtType.Id);
                            }
                        };
                    }
                    else
                    {
                        typeItem.Sensitive = false;
                    }


                    AttachImage(typeImage, typeItem);

                    parentItem.SubMenu.Items.Add(typeItem);
                }

                // Recursion goes one level deeper with the same selected id and mode, so every
                // descendant lands in the same submenu right after its parent.
                AddTypeItems(parentItem, ((WelreLio.Collections.TreeNode<WelreLio.Core.Model.ThoughtType>)node).Children, level + 1, selectedTypeId, forSelection);
            }
        }
    }
}
