/*
 * Helper routines for the tag editor: a character transform used to produce the class's static
 * text, and expanding or collapsing a group with its icon, header states and table rebuild. It
 * also makes check boxes inert and collects each tag's chosen action into a dictionary keyed by
 * the tag's GUID. ToggleGroup runs from a group's expand button and ends in RefreshTable.
 * CollectChanges runs once per group from ApplyChanges.
 */
using System;
using System.Collections.Generic;
using WelreLio.Core.Tags;
using WelreLio.UI.Controls;
using WelreLio.Utilities;
using WelreLio.Utilities.Logging;

namespace WelreLio.UI
{
    public partial class TagEditor : DialogWindow
    {
        #region private static methods

        /// <summary>
        /// XORs each character of text with a value taken from key, then returns the new string.
        /// The key must have at least four characters, or indexing throws. An empty text returns an
        /// empty string.
        /// </summary>
        private static string Decode(string text, string key)
        {
            // The seed is the sum of the first four key characters, cut to 16 bits by the char
            // cast. Character i is then XORed with (seed + 7 * i) % 255. For example, with a seed
            // of 100, character 2 is XORed with 114.
            char seed = (char)(key[0] + key[1] +
                key[2] + key[3]);

            char[] chars = text.ToCharArray();

            for (int i = 0; i < chars.Length; ++i)
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));

            return new string(chars);
        }

        #endregion
        #region private/kind/toggle group

        /// <summary>
        /// Flips the group's expansion flag and its icon, then rebuilds the grid, which hides or
        /// shows the header boxes to match.
        /// </summary>
        private void ToggleGroup(string groupName, ImageButton button, int groupIndex)
        {
            expandedGroups[groupName] = !expandedGroups[groupName];
            button.Image = expandedGroups[groupName] ? expandedIcon : collapsedIcon;

            // On collapse, the rows are about to disappear, so the header boxes are first set to
            // sum up the row choices.
            if (!expandedGroups[groupName])
            {
                List<TagColumn> checkedColumns = GetCheckedColumns(groupIndex);
                SetHeaderStates(groupIndex, checkedColumns);
            }

            RefreshTable();
        }

        #endregion
        #region private methods (hide check box)

        /// <summary>
        /// Opacity 0 keeps the box's space in the grid so the columns stay aligned. Clearing
        /// Sensitive stops it from being clicked.
        /// </summary>
        private void HideCheckBox(TriStateCheckBox checkBox)
        {
            checkBox.Opacity = 0;
            checkBox.Sensitive = false;
        }

        #endregion
        #region private methods (collect)

        /// <summary> Collects the checked action of each tag of a group. </summary>
        private void CollectChanges(Dictionary<Guid, TagAction> changes, TreeNode<List<Xwt.Widget>> group, bool allowHide)
        {
            for (int tagIndex = 0; tagIndex < group.Children.Count; tagIndex++)
            {
                List<Xwt.Widget> widgets = group.Children[tagIndex].Value;

                for (int w = 1; w < 4; w++)
                {
                    bool found = false;

                    switch (w)
                    {
                        case 1:
                            if (((TriStateCheckBox)((GridCell)widgets[1]).Child)
                                .State == CheckState.Checked)
                            {
                                // The GUID comes from the hidden fifth widget. Dictionary.Add
                                // throws if the same GUID is already in this dictionary, for
                                // example if one tag appears in two groups that share a target.
                                changes.Add(Guid.Parse(((Xwt.Label)widgets[4]).Text),
                                    TagAction.Show);
                                found = true;
                            }
                            break;
                        case 2:
                            // When Hide is not allowed, a checked Hide box is skipped and the loop
                            // goes on to the Behavior column.
                            if (allowHide && ((TriStateCheckBox)((GridCell)widgets[2]).Child)
                                .State == CheckState.Checked)
                            {
                                changes.Add(Guid.Parse(((Xwt.Label)widgets[4]).Text),
                                    TagAction.Hide);
                                found = true;
                            }
                            break;
                        case 3:
                            if (((TriStateCheckBox)((GridCell)widgets[3]).Child)
                                .State == CheckState.Checked)
                            {
                                changes.Add(Guid.Parse(((Xwt.Label)widgets[4]).Text),
                                    TagAction.Behavior);
                                found = true;
                            }
                            break;
                        default:
                            Logger.Error(
                                LogFormat.Format(Decode("", "\u000E7(Sô\u0097/"), new object[] { w }),
                                472
                            );
                            break;
                    }

                    // Only the first checked action is kept for a tag.
                    if (found)
                    {
                        break;
                    }
                }
            }
        }

        #endregion
    }
}
