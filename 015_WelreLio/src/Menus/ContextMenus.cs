/*
 * Builds the "tags" submenu of a context menu for the current selection of thoughts in the active
 * brain. CreateTagsMenu works out which tag ids every selected thought shares. It adds an edit
 * entry that opens the thought properties dialog on its tags page, then hands the brain's tag tree
 * to AddTagItems. AddTagItems walks that tree depth first and adds one entry per tag to a single
 * flat submenu, showing nesting only through image indentation. Each tag entry adds or removes its
 * tag when clicked, and AlignMenuItemLabel pads labels on macOS so the menu is wide enough for the
 * images.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Collections;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Engine;
using WelreLio.Engine.Details;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Menus
{
    public partial class ContextMenus
    {
        /// <summary>
        /// Recursive.
        /// </summary>
        private static void AddTagItems(MenuItem parentItem, List<TreeNode<Tag>> nodes, int depth,
            List<Guid> checkedTagIds, Guid? thoughtId, Guid? replacedTagId, bool forSelection)
        {
            Brain brain = DesktopApp.ActiveBrain;
            // canEdit is fixed when the menu is built, so the click handlers below check
            // CanEditSelection(false) again at click time. When forSelection is false, thoughtId
            // must have a value or .Value throws.
            var canEdit = forSelection ? brain.CanEditSelection(true) : brain.HasPermission(ThoughtPermission.Edit, thoughtId.Value);
            foreach (TreeNode<Tag> node in nodes)
            {
                // Items always go into parentItem's own submenu, including those from recursive
                // calls, so this count covers the edit entry, the separator, any limit entry and
                // all tags added so far; once it reaches _____x____xxxxx_xx_x_xx the rest of the
                // tree is dropped.
                if (parentItem.SubMenu.Items.Count >= _____x____xxxxx_xx_x_xx)
                    return;
                var tag = node.Value;
                bool isChecked;
                Image image;
                var tagId = tag.Id;
                var replaced = replacedTagId;
                // The replaced tag gets no entry, and because the recursive call sits inside this
                // branch, none of its descendants do either.
                if (!(replaced.HasValue ? tagId == replaced.GetValueOrDefault() : false))
                {
                    isChecked = checkedTagIds.Contains(tag.Id);
                    // Indentation grows 16 per tree level, so a tag at depth 2 is drawn offset by
                    // 32.
                    image = new TagMenuImage(tag, isChecked, depth * 16, 16, brain);

                    // Platforms that can show an image on a checked item get a real check box;
                    // elsewhere the checked state is carried only by the image.
                    if (PlatformInfo.SupportsCheckedImageItems & isChecked)
                    {
                        // A check-box entry is created only for tags that are already checked, so
                        // clicking it always removes the tag.
                        var checkItem = MenuItems.CreateCheckBoxItem("", false);
                        checkItem.Image = image;
                        checkItem.Checked = true;
                        if (canEdit)
                            checkItem.Clicked += (sender, e) =>
                            {
                                if (forSelection)
                                {
                                    if (brain.CanEditSelection(false))
                                        brain.RemoveTagFromThoughts(brain.Selection.SelectedThoughtIds.ToList(), tag.Id);
                                }
                                else
                                    brain.RemoveTag(thoughtId.Value, tag.Id);
                            };
                        else
                            checkItem.Sensitive = false;
                        parentItem.SubMenu.Items.Add(checkItem);
                    }
                    else
                    {
                        var tagItem = new MenuItem();
                        tagItem.Image = image;
                        if (canEdit)
                            tagItem.Clicked += (sender, e) =>
                            {
                                // isChecked is captured per tag, so a click toggles against the
                                // state at the moment the menu was built.
                                if (isChecked)
                                {
                                    if (forSelection)
                                    {
                                        if (brain.CanEditSelection(false))
                                            brain.RemoveTagFromThoughts(brain.Selection.SelectedThoughtIds.ToList(), tag.Id);
                                    }
                                    else
                                        brain.RemoveTag(thoughtId.Value, tag.Id);
                                }
                                else
                                {
                                    if (forSelection)
                                    {
                                        if (brain.CanEditSelection(false))
                                            brain.AddTagToThoughts(new List<Guid>(brain.Selection.SelectedThoughtIds), tag.Id);
                                    }
                                    else
                                    {
                                        brain.AddTag(thoughtId.Value, tag.Id);
                                        // On a single thought, adding the new tag removes
                                        // replacedTagId, so the pair acts as a swap.
                                        if (replacedTagId.HasValue)
                                            brain.RemoveTag(thoughtId.Value, replacedTagId.Value);
                                    }
                                }
                            };
                        else
                            tagItem.Sensitive = false;
                        AlignMenuItemLabel(image, tagItem);
                        parentItem.SubMenu.Items.Add(tagItem);
                    }
                    // Children go into the same parentItem at depth + 1, which keeps the submenu
                    // flat while their images show deeper indentation.
                    AddTagItems(parentItem, node.Children, depth + 1, checkedTagIds, thoughtId, replacedTagId,
                        forSelection);
                }
            }
        }

        private static void AlignMenuItemLabel(Image image, MenuItem menuItem)
        {
            // Menu rendering on macOS uses Apple's AppKit stuff, which completely doesn't have a concept of putting images on menu entries...
            // The effect here is that the menu width readjusts based on the menu entry text width.
            if (PlatformInfo.IsMac)
            {
                const double scalingFactor = 3.25;
                const double offsetRightMarginPx = 35;
                // The label is only spaces, one per scalingFactor pixels of image width beyond the
                // 35 px margin. For example, a 100 px wide image gives (100 − 35) / 3.25 = 20
                // spaces.
                var numberOfSpaces = (int) ((image.Width - offsetRightMarginPx)/scalingFactor);
                menuItem.Label = new string(' ', numberOfSpaces);
            }
        }

        /// <summary>
        /// Not recursive
        /// </summary>
        private static MenuItem CreateTagsMenu(MenuContext context)
        {
            var tagsItem = new MenuItem(Localizer.GetText(DecodeString("(\t\u001D\u000F¯ÛêúøÇßÛÖ®\u0093¯²¯", ""), 0, false))
            {
                SubMenu = new ThemedMenu()
            };
            var brain = DesktopApp.ActiveBrain;
            var commonTagIds = new List<System.Guid>();
            System.Guid firstThoughtId;
            MenuItem editItem;
            ThoughtDetails details;
            Hierarchy.TagTree tagTree;

            // The active thought's already loaded details are used only when that thought is part
            // of the selection. Otherwise the first selected id is used, so the selection must
            // hold at least one thought.
            if (brain.Selection.ActiveThought != null && brain.Selection.SelectedThoughtIds.Contains(brain.Selection.ActiveThought.Id) && brain.Selection.ActiveThoughtDetails != null)
            {
                commonTagIds = brain.Selection.ActiveThoughtDetails.Tags.Select(tag => tag.Id).ToList();
                firstThoughtId = brain.Selection.ActiveThought.Id;
            }
            else
                if (brain.Selection.TryGetThoughtDetails(brain.Selection.SelectedThoughtIds[0], out details, DetailsScope.Tags))
                {
                    commonTagIds = details.Tags.Select(tag => tag.Id).ToList();
                    firstThoughtId = brain.Selection.SelectedThoughtIds[0];
                }
                else
                {
                    // If the first thought's tag details cannot be fetched, commonTagIds stays
                    // empty and no tag starts out checked.
                    firstThoughtId = brain.Selection.SelectedThoughtIds[0];
                }

            // With no tags on the first thought the intersection can only be empty, so the loop is
            // skipped.
            if (commonTagIds.Count > 0)
            {
                foreach (var selectedId in brain.Selection.SelectedThoughtIds)
                {
                    if (selectedId == firstThoughtId)
                        continue;
                    ThoughtDetails otherDetails;

                    // A thought whose tag details cannot be fetched is passed over and does not
                    // narrow the set.
                    if (brain.Selection.TryGetThoughtDetails(selectedId, out otherDetails, DetailsScope.Tags))
                    {
                        // Keeps only ids both thoughts carry. For example, {A, B} followed by a
                        // thought with {B, C} leaves {B}.
                        commonTagIds = otherDetails.Tags.Select(tag => tag.Id).Intersect(commonTagIds).ToList();
                    }

                    if (commonTagIds == null)
                        break;
                    // Once nothing is shared, further thoughts cannot change the result.
                    if (commonTagIds.Count == 0)
                        break;
                }
            }

            editItem = new MenuItem(Localizer.GetText(DecodeString("_|NR\0{Y4\u001E0?", "YH*Fë\u001EK|;9pk"), 0, false));
            // The edit entry stays in the menu but is disabled when the selection cannot be
            // edited.
            if (brain.CanEditSelection(true) == false)
                editItem.Sensitive = false;
            editItem.Clicked += (sender, e) =>
            {
                var dialog = new ThoughtPropertiesDialog(DesktopApp.MainWindow, brain.Selection.SelectedThoughtIds.ToList(), PropertiesPage.Tags, PropertiesSection.Tags);
                dialog.Open();
            };
            ApplyItemStyle(editItem);
            tagsItem.SubMenu.Items.Add(editItem);

            tagTree = brain.GetTagTree();
            if (tagTree.Count > 0)
            {
                tagsItem.SubMenu.Items.Add(CreateSeparator());
                // The disabled entry tells the user that only _____x____xxxxx_xx_x_xx of
                // tagTree.Count tags are listed; the cut itself happens through the count check in
                // AddTagItems.
                if (tagTree.Count > _____x____xxxxx_xx_x_xx)
                {
                    var limitItem = new MenuItem();
                    limitItem.Sensitive = false;
                    limitItem.Label = string.Format(Localizer.GetText(DecodeString("xY090?:H)\u001D\u0008òåñî÷ËËþÛ¹\u0089¢¹¨\u008A\u009F½\u009FUihe", "\u0083#Ð½ùð"), 0, false), _____x____xxxxx_xx_x_xx, tagTree.Count);
                    tagsItem.SubMenu.Items.Add(limitItem);
                }

                // Starting at the root's children at depth 0, with no thought id and no replaced
                // tag, makes every entry act on the whole selection.
                AddTagItems(tagsItem, tagTree.Root.Children, 0, commonTagIds, null, null,
                    true);
            }
            return tagsItem;
        }

        public static MenuItem CreateSeparator()
        {
            var separator = new SeparatorMenuItem();
            // The style key applied to the separator depends on whether the dark theme is active.
            MenuStyles.Current.ApplyStyle(separator, MenuStyles.IsDarkTheme ? DecodeString("", "6:ú\tÎ\u0008\u0097$&Ú")
                : DecodeString("", "~¥2\u0013\u0002"));
            return separator;
        }
    }
}
