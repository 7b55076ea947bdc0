/*
 * Builds the Tags submenu for the current selection in the desktop menus. CreateTagsMenu finds the
 * tags that the selected thoughts share, adds an entry that opens a chooser dialog, then walks the
 * brain's tag tree through AddTagMenuItems. AddTagMenuItems adds tag items depth-first, indenting
 * each by its depth and stopping once the submenu holds MaxMenuItems items. Clicking a tag item
 * removes the tag if it was shared when the menu was built and adds it otherwise, either across
 * the selection or for a single thought.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Client;
using WelreLio.Collections;
using WelreLio.Core;
using WelreLio.Core.Model;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Desktop
{
    public partial class DesktopMenus
    {
        /// <summary>
        /// The count includes every item already in the parent submenu, so the add entry, separator
        /// and limit notice also use up part of it.
        /// </summary>
        public const int MaxMenuItems = 200;

        /// <summary>
        /// Every level is added flat into parentItem's submenu, and the image offset shows the
        /// nesting. When forSelection is false, thoughtId must have a value, because it is read
        /// through .Value. excludedTagId is left out of the list, and on a single-thought add it is
        /// removed after the new tag is added, so that click swaps one tag for another.
        /// </summary>
        private static void AddTagMenuItems(MenuItem parentItem, List<TreeNode<Thought>> nodes, int depth, List<Guid> checkedTagIds, Guid? thoughtId, Guid? excludedTagId, bool forSelection)
        {
            BrainClient brain = App.CurrentBrain;
            bool canEdit = forSelection ? brain.CanEdit(true) : brain.HasAccess(AccessLevel.Edit, thoughtId.Value);

            foreach (TreeNode<Thought> node in nodes)
            {
                // This check runs before each tag at every recursion level, so once the limit is
                // hit, each enclosing loop also returns on its next pass.
                if (parentItem.SubMenu.Items.Count >= MaxMenuItems)
                {
                    return;
                }

                Thought tag = node.Value;
                if (excludedTagId.HasValue && tag.Id == excludedTagId.Value)
                {
                    continue;
                }

                bool isChecked = checkedTagIds.Contains(tag.Id);
                // The indent is 16 pixels per level; for example, a tag at depth 2 is drawn 32
                // pixels in.
                Image image = new ThoughtMenuImage(tag, isChecked, depth * 16, 16, brain);

                // A shared tag becomes a check-box item only when this setting is on, and such an
                // item can only remove the tag.
                if (WelreLio.Core.Settings.UseCheckBoxMenuItems && isChecked)
                {
                    CheckBoxMenuItem checkItem = MenuFactory.CreateCheckBoxMenuItem("", false);
                    checkItem.Image = image;
                    checkItem.Checked = true;
                    if (canEdit)
                    {
                        checkItem.Clicked += (sender, e) =>
                        {
                            if (forSelection)
                            {
                                // Edit rights are asked for again when the click happens, this
                                // time passing false instead of the true used when the menu was
                                // built.
                                if (brain.CanEdit(false))
                                {
                                    brain.RemoveTagFromThoughts(brain.Selection.SelectedIds.ToList(), tag.Id);
                                }
                            }
                            else
                            {
                                brain.RemoveTag(thoughtId.Value, tag.Id);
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
                    MenuItem item = new MenuItem();
                    item.Image = image;
                    if (canEdit)
                    {
                        item.Clicked += (sender, e) =>
                        {
                            // isChecked was captured when the menu was built, so the click acts on
                            // the shared state as it was when the menu opened.
                            if (isChecked)
                            {
                                if (forSelection)
                                {
                                    if (brain.CanEdit(false))
                                    {
                                        brain.RemoveTagFromThoughts(brain.Selection.SelectedIds.ToList(), tag.Id);
                                    }
                                }
                                else
                                {
                                    brain.RemoveTag(thoughtId.Value, tag.Id);
                                }
                            }
                            else if (forSelection)
                            {
                                if (brain.CanEdit(false))
                                {
                                    brain.AddTagToThoughts(new List<Guid>(brain.Selection.SelectedIds), tag.Id);
                                }
                            }
                            else
                            {
                                brain.AddTag(thoughtId.Value, tag.Id);
                                if (excludedTagId.HasValue)
                                {
                                    brain.RemoveTag(thoughtId.Value, excludedTagId.Value);
                                }
                            }
                        };
                    }
                    else
                    {
                        item.Sensitive = false;
                    }
                    // The label is only padding, because the image carries the tag itself.
                    PadLabelForImage(image, item);
                    parentItem.SubMenu.Items.Add(item);
                }

                // The recursion comes after the item is added, so each tag's children follow it
                // directly in the flat list.
                AddTagMenuItems(parentItem, node.Children, depth + 1, checkedTagIds, thoughtId, excludedTagId, forSelection);
            }
        }

        /// <summary>
        /// spaceCount is (image width − 35) / 3.25, truncated; for example, an image 100 pixels
        /// wide gives 65 / 3.25 = 20 spaces.
        /// </summary>
        private static void PadLabelForImage(Image image, MenuItem item)
        {
            if (WelreLio.Core.Settings.PadMenuImageLabels)
            {
                double charWidth = 3.25;
                double margin = 35d;
                int spaceCount = (int)((image.Width - margin) / charWidth);
                item.Label = new string(' ', spaceCount);
            }
        }

        /// <summary>
        /// SelectedIds[0] is read without a check, so at least one thought must be selected when
        /// this runs.
        /// </summary>
        private static MenuItem CreateTagsMenu(MenuContext context)
        {
            MenuItem tagsItem = new MenuItem(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("[xJ^\u001Cj%++6(\n\u0005\u001F,\u001Eáþ", ""), 0, false));
            tagsItem.SubMenu = new ThemedMenu();
            BrainClient brain = App.CurrentBrain;
            List<Guid> commonTagIds = new List<Guid>();
            Guid firstThoughtId;

            // The active thought's info is used when the active thought is itself part of the
            // selection; otherwise the first selected thought is used, and its tags load only if
            // its info can be fetched.
            if (brain.Selection.ActiveThought != null && brain.Selection.SelectedIds.Contains(brain.Selection.ActiveThought.Id) && brain.Selection.ActiveThoughtInfo != null)
            {
                commonTagIds = brain.Selection.ActiveThoughtInfo.Tags.Select(tag => tag.Id).ToList();
                firstThoughtId = brain.Selection.ActiveThought.Id;
            }
            else
            {
                if (brain.Selection.TryGetThoughtInfo(brain.Selection.SelectedIds[0], out ThoughtCache.ThoughtInfo firstInfo, ThoughtCache.InfoParts.Tags))
                {
                    commonTagIds = firstInfo.Tags.Select(tag => tag.Id).ToList();
                }
                firstThoughtId = brain.Selection.SelectedIds[0];
            }

            // Each other selected thought narrows the set by intersection; for example, {A,B} and
            // {B,C} leave {B}. A thought whose info can't be fetched is skipped and does not
            // narrow the set.
            if (commonTagIds.Count > 0)
            {
                foreach (Guid selectedId in brain.Selection.SelectedIds)
                {
                    if (selectedId == firstThoughtId)
                    {
                        continue;
                    }

                    if (brain.Selection.TryGetThoughtInfo(selectedId, out ThoughtCache.ThoughtInfo otherInfo, ThoughtCache.InfoParts.Tags))
                    {
                        commonTagIds = otherInfo.Tags.Select(tag => tag.Id).Intersect(commonTagIds).ToList();
                    }

                    if (commonTagIds == null || commonTagIds.Count == 0)
                    {
                        break;
                    }
                }
            }

            MenuItem addItem = new MenuItem(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("ÚûËÙ\u009Dô¤¿\u009B·º", "+AjÀnz¾i±L"), 0, false));
            // The entry is disabled when the selection can't be edited, but its click handler is
            // still attached.
            if (!brain.CanEdit(true))
            {
                addItem.Sensitive = false;
            }
            addItem.Clicked += (sender, e) =>
            {
                // The dialog gets a copy of the selection as it is at click time, not as it was
                // when the menu was built.
                TagChooserDialog dialog = new TagChooserDialog(App.MainWindow, brain.Selection.SelectedIds.ToList(), ThoughtKind.Tag, ChooserMode.AddToSelection);
                dialog.Open();
            };
            ApplyShortcut(addItem);
            tagsItem.SubMenu.Items.Add(addItem);

            Trees.TagTree tagTree = brain.GetTagTree();
            if (tagTree.Count > 0)
            {
                tagsItem.SubMenu.Items.Add(CreateSeparator());
                // When the tree is larger than the limit, a disabled notice is shown, formatted
                // with the limit and the tree's count.
                if (tagTree.Count > MaxMenuItems)
                {
                    MenuItem limitItem = new MenuItem();
                    limitItem.Sensitive = false;
                    limitItem.Label = string.Format(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "Ôô\u001Eµú\u0083~k>\u0013/)\n"), 0, false), MaxMenuItems, tagTree.Count);
                    tagsItem.SubMenu.Items.Add(limitItem);
                }
                // forSelection is true, so no thoughtId is needed and no tag is excluded.
                AddTagMenuItems(tagsItem, tagTree.Root.Children, 0, commonTagIds, null, null, true);
            }

            return tagsItem;
        }

        public static MenuItem CreateSeparator()
        {
            MenuItem separator = new SeparatorMenuItem();
            // The separator's name depends on whether the platform is Mac.
            Platform.Menus.SetItemName(separator, Platform.IsMac ? DecodeString("Separator", "\u0081ò²G(ªK\u0004") : DecodeString("Завершено!", "\u000C\u001EdÝôÎ\u00058"));
            return separator;
        }
    }
}
