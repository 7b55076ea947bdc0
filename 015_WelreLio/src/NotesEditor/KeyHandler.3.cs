/*
 * Builds the popup submenu for linking the current selection to recently used thoughts, plus
 * helpers for padding item labels and making styled separators. BuildRecentLinkMenu works out
 * which thoughts are linked to every selected thought, adds an entry that opens a link dialog,
 * then passes the recent-thoughts tree to AddThoughtItems. AddThoughtItems walks that tree
 * depth-first and adds one flat item per thought, indented by depth and marked when already
 * linked. Clicking an item calls the BrainService link or unlink methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using WelreLio.BrainHost;
using WelreLio.NodeModel;
using WelreLio.NodeModel.Attachments;
using WelreLio.Structures;

using Xwt;
using Xwt.Drawing;

namespace WelreLio.NotesEditor
{
    public partial class KeyHandler
    {
        /// <summary>
        /// Appends one item per thought in nodes, then its subtree, to parentMenuItem's submenu.
        /// With forSelection true it acts on all selected ids; otherwise it acts on parentId, which
        /// must then have a value because parentId.Value is read.
        /// </summary>
        private static void AddThoughtItems(MenuItem parentMenuItem, List<TreeNode<Thought>> nodes, int depth, List<Guid> linkedIds, Guid? parentId, Guid? excludedId, bool forSelection)
        {
            BrainService service = MainWindow.ActiveService;
            // The edit right is checked once per call, including each recursive call. In selection
            // mode the click handlers check again with CanEditSelection(false) at click time.
            bool canEdit = forSelection ? service.CanEditSelection(true) : service.HasRight(EditRight.Link, parentId.Value);

            foreach (TreeNode<Thought> node in nodes)
            {
                // The cap counts every item already in the submenu, including the link entry,
                // separator and limit note added by BuildRecentLinkMenu. Once it is reached, each
                // enclosing recursive loop also returns at its next check.
                if (parentMenuItem.SubMenu.Items.Count >= MaxDeferredCount)
                    return;

                Thought thought = node.Value;
                // Skipping here also skips the excluded thought's whole subtree, because the
                // recursive call below is never reached.
                if (thought.Id == excludedId)
                    continue;

                bool isLinked = linkedIds.Contains(thought.Id);
                // The indent grows with depth, so a thought at depth 2 gets 32.
                Image icon = new ThoughtIconImage(thought, isLinked, depth * 16, 16, service);

                // A linked thought becomes a pre-checked check item only when the platform trait
                // allows it, and clicking that item unlinks it.
                if (MenuTraits.UseCheckBoxItems && isLinked)
                {
                    CheckBoxMenuItem checkMenuItem = MenuFactory.CreateCheckItem("", false);
                    checkMenuItem.Image = icon;
                    checkMenuItem.Checked = true;

                    if (canEdit)
                        checkMenuItem.Clicked += delegate
                        {
                            if (forSelection)
                            {
                                if (service.CanEditSelection(false))
                                    service.UnlinkFromAll(service.Session.SelectedIds.ToList(), thought.Id);
                            }
                            else
                                service.Unlink(parentId.Value, thought.Id);
                        };
                    else
                        checkMenuItem.Sensitive = false;

                    parentMenuItem.SubMenu.Items.Add(checkMenuItem);
                }
                else
                {
                    // A plain item is used for unlinked thoughts, or for linked ones when check
                    // items are off. Its click toggles the link state captured when the menu was
                    // built.
                    var thoughtMenuItem = new MenuItem();
                    thoughtMenuItem.Image = icon;

                    if (canEdit)
                        thoughtMenuItem.Clicked += delegate
                        {
                            if (isLinked)
                            {
                                if (forSelection)
                                {
                                    if (service.CanEditSelection(false))
                                        service.UnlinkFromAll(service.Session.SelectedIds.ToList(), thought.Id);
                                }
                                else
                                    service.Unlink(parentId.Value, thought.Id);
                            }
                            else if (forSelection)
                            {
                                if (service.CanEditSelection(false))
                                    service.LinkToAll(new List<Guid>(service.Session.SelectedIds), thought.Id);
                            }
                            else
                            {
                                // In single-parent mode, linking a new thought also unlinks
                                // excludedId, so the new link takes the place of that one.
                                service.Link(parentId.Value, thought.Id);
                                if (excludedId.HasValue)
                                    service.Unlink(parentId.Value, excludedId.Value);
                            }
                        };
                    else
                        thoughtMenuItem.Sensitive = false;

                    PadLabelForImage(icon, thoughtMenuItem);
                    parentMenuItem.SubMenu.Items.Add(thoughtMenuItem);
                }

                // Children are added right after their parent in the same flat submenu, one indent
                // step deeper.
                AddThoughtItems(parentMenuItem, node.Children, depth + 1, linkedIds, parentId, excludedId, forSelection);
            }
        }

        private static void PadLabelForImage(Image image, MenuItem menuItem)
        {
            if (MenuTraits.PadImageLabels)
            {
                double xSpacing = 3.25;
                double xMenuItemOffset = 35;

                // Get width of image, divided by spacing between text to create a padding for the MenuItem label
                int xLabelOffset = (int)((image.Width - xMenuItemOffset) / xSpacing);

                // Padding off label based on width of image
                menuItem.Label = "".PadLeft(xLabelOffset, ' ');
            }
        }

        private static MenuItem BuildRecentLinkMenu(ListEntry entry)
        {
            var recentMenuItem = new MenuItem(DateFormatter.TextStyle(DecodeText("{X*>|\n\u0005\u000B\u000B\u0016\u0008êåÿÌþÁÞ", "Ìu×Ðµ¯«"), 0, false));
            recentMenuItem.SubMenu = new PopupMenu();

            BrainService service = MainWindow.ActiveService;

            List<Guid> linkedIds = new List<Guid>();
            Guid activeId;

            // If the active thought is selected and its links are loaded, those links are the
            // starting set. Otherwise the first selected id's links are fetched, so the selection
            // must not be empty.
            if (service.Session.ActiveThought is not null && service.Session.SelectedIds.Contains(service.Session.ActiveThought.Id) && service.Session.ActiveLinks is not null)
            {
                linkedIds = service.Session.ActiveLinks.Thoughts.Select(x => x.Id).ToList();
                activeId = service.Session.ActiveThought.Id;
            }
            else
            {
                // If the fetch fails, linkedIds stays empty and no recent thought is shown as
                // linked.
                if (service.Session.TryGetLinks(service.Session.SelectedIds[0], out BrainQuery.LinkSet firstLinks, BrainQuery.RequestFlags.LoadLinks))
                    linkedIds = firstLinks.Thoughts.Select(x => x.Id).ToList();
                activeId = service.Session.SelectedIds[0];
            }

            if (linkedIds.Count > 0)
            {
                foreach (var selectedId in service.Session.SelectedIds)
                {
                    if (selectedId != activeId)
                    {
                        if (service.Session.TryGetLinks(selectedId, out BrainQuery.LinkSet selectedLinks, BrainQuery.RequestFlags.LoadLinks))
                        {
                            // This narrows the set to thoughts linked to every selected thought.
                            // For example, {A,B,C} intersected with {B,C,D} gives {B,C}. A
                            // selected thought whose links can't be fetched leaves the set
                            // unchanged.
                            linkedIds = selectedLinks.Thoughts.Select(x => x.Id).Intersect(linkedIds).ToList();
                        }

                        // An empty set can't grow again, so the loop stops early.
                        if (linkedIds.Count == 0)
                            break;
                    }
                }
            }

            MenuItem linkMenuItem = new MenuItem(DateFormatter.TextStyle(DecodeText("Ìç\u007FÇÈ·Ü", "þk\u009Fª\u0085"), 0, false));

            if (!service.CanEditSelection(true))
                linkMenuItem.Sensitive = false;

            linkMenuItem.Clicked += delegate
            {
                // The dialog gets a copy of the selected ids taken at click time.
                var linkDialog = new LinkThoughtDialog(MainWindow.Instance, service.Session.SelectedIds.ToList(), LinkRole.Child, PickerSource.Recent);
                linkDialog.Open();
            };

            DecorateMenuItem(linkMenuItem);

            recentMenuItem.SubMenu.Items.Add(linkMenuItem);

            ThoughtHistory.RecentList recentThoughts = service.GetRecentThoughts();
            if (recentThoughts.TotalCount > 0)
            {
                recentMenuItem.SubMenu.Items.Add(CreateSeparator());
                // The disabled note is formatted with MaxDeferredCount and TotalCount, because
                // AddThoughtItems stops adding items at that cap.
                if (recentThoughts.TotalCount > MaxDeferredCount)
                {
                    var limitMenuItem = new MenuItem();
                    limitMenuItem.Sensitive = false;
                    limitMenuItem.Label = string.Format(DateFormatter.TextStyle(DecodeText(";\u0018÷øóþÅ\u0089êÜÏ³¦°¡¶\u0088\u008A¹\u009A{K|wjHY{]\u0016(7$", "º`dö\u0086½Z]-"), 0, false), MaxDeferredCount, recentThoughts.TotalCount);
                    recentMenuItem.SubMenu.Items.Add(limitMenuItem);
                }
                // The null parentId and forSelection true make every item act on the whole
                // selection.
                AddThoughtItems(recentMenuItem, recentThoughts.Root.Children, 0, linkedIds, null, null, true);
            }

            return recentMenuItem;
        }

        /// <summary>
        /// A quick separator line for MenuItem
        /// </summary>
        /// <returns></returns>
        public static MenuItem CreateSeparator()
        {
            MenuItem separatorMenuItem = new SeparatorMenuItem();
            // The style name passed to SetStyle depends on whether the platform is Mac.
            DesktopPlatform.Styling.SetStyle(separatorMenuItem, DesktopPlatform.IsMac ? DecodeText("Ìæ¡¥ù²¢äÆ", "\u0087\u000F}Ï:7¬'q") : DecodeText("RLK[N\u000C'+3\u0010\u0001\u0005\u0007*å÷ïçý×ÅÃ", "ÊÊøÏÇé"));
            return separatorMenuItem;
        }
    }
}
