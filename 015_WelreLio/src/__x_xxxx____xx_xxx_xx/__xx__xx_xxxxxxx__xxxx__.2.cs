/*
 * Builds the history submenu for the current selection. It first collects the version ids that the
 * selected items share, then adds an entry that opens a version manager, and finally lists the
 * recorded version tree through AddVersionItems. AddVersionItems walks that tree depth-first and
 * adds each version as a flat menu entry, indented by its depth. It stops once the submenu holds
 * as many items as the shared limit field allows, so the manage entry, the separator and the
 * notice all count toward that limit. Click handlers on each entry call back into the same brain
 * object the menu was built from.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._xxx_____xx_x_x_xx__x;
using WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_;
using WelreLio.__x___x___xx__x_x_xxxxx;
using WelreLio.___x_xx_xx_xx_xx_x___x__;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.__x_xxxx____xx_xxx_xx
{
    public partial class __xx__xx_xxxxxxx__xxxx__
    {
        /// <summary>
        /// Adds one menu entry per version and recurses into each entry's children with depth + 1,
        /// so the whole tree lands in parentItem's submenu as a flat list. Nesting shows only
        /// through the image indent of depth * 16. thoughtId is dereferenced whenever useSelection
        /// is false, so it must then have a value. A version equal to skippedVersionId is left out
        /// together with its whole subtree.
        /// </summary>
        private static void AddVersionItems(MenuItem parentItem, List<___xx_xxx____xx_x_x___xx<_x__x_xx____xx_xxxxx_>> versions, int depth, List<Guid> markedVersionIds, Guid? thoughtId, Guid? skippedVersionId, bool useSelection)
        {
            _x_x_xx__x_____xxx_xx_ brain = _x___x__x_xxx_xxx__x__xx.______xx_xxx_x_x_x__xxx;
            // Permission is decided once per call. With useSelection it asks about the selection,
            // otherwise about the single thoughtId. Every entry added below, nested ones included,
            // uses this one result.
            bool canChange = (useSelection) ? brain.____xx__x_xx_xx_x_x____x(true) : brain.___x__xx__xx_x_xx_xx___x(_xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xx_x__x___x__x_x__x__x._xxx_xx___x, thoughtId.Value);
            foreach (__x_x_xxx_x____xx_x_x__<_x__x_xx____xx_xxxxx_, Guid> entry in versions)
            {
                // The count includes every item already in the submenu, including those added by
                // the caller and by earlier recursion levels. With a limit of 20 and three items
                // already present, at most 17 versions are added. Once the limit is hit, each
                // recursion level returns in turn.
                if (parentItem.SubMenu.Items.Count >= _x___x_x_x_______x___xx)
                {
                    return;
                }
                _x__x_xx____xx_xxxxx_ version = entry.__x_____x_x_xxxxxx_;
                Image image;
                Guid versionId = version.Id;
                // When skippedVersionId is null, the condition is false for every version, so
                // nothing is skipped.
                Guid? skipped = skippedVersionId;
                if (!(skipped.HasValue ? (versionId == skipped.GetValueOrDefault()) : false))
                {
                    // version and isMarked are declared inside the loop, so each click handler
                    // captures its own entry's values rather than the last iteration's.
                    bool isMarked = markedVersionIds.Contains(version.Id);
                    image = new __x_x_xx_x_xx__x_x___x_(version, isMarked, depth * 16, 16, brain);
                    // Marked versions become a checked checkbox only when this setting is on.
                    // Otherwise they fall through to a plain item that still acts as marked when
                    // clicked.
                    if (_xxx_____xx_x_x_xx__x._x___x_xxxxxxxxxxxx_x__x.__x_xx_x_xx_xx____x__xxx && isMarked)
                    {
                        CheckBoxMenuItem checkItem = __xxxxx__xxxxxx_xxx_x._x___xxx__x___x_x__x__("", false);
                        checkItem.Image = image;
                        checkItem.Checked = true;
                        if (canChange)
                        {
                            // For a selection, the click runs a second permission check and then
                            // passes a snapshot list of the selected ids with the version. Without
                            // a selection, it passes thoughtId and the version to a different
                            // brain call.
                            checkItem.Clicked += delegate (object sender, EventArgs e)
                            {
                                if (useSelection)
                                {
                                    if (brain.____xx__x_xx_xx_x_x____x(false))
                                    {
                                        brain._x_xx___x__x___x___(brain._xx_x_x___x_xxxx__xxx__._x_x_xx___x_xx_xx_x_xx_.ToList<Guid>(), version.Id);
                                        return;
                                    }
                                }
                                else
                                {
                                    brain._x_____xx_x__x_xxxxx_(thoughtId.Value, version.Id);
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
                        MenuItem versionItem = new MenuItem();
                        versionItem.Image = image;
                        if (canChange)
                        {
                            versionItem.Clicked += delegate (object sender, EventArgs e)
                            {
                                // Marked plain items repeat exactly the checkbox item's click
                                // behaviour, so both presentations act the same.
                                if (isMarked)
                                {
                                    if (useSelection)
                                    {
                                        if (brain.____xx__x_xx_xx_x_x____x(false))
                                        {
                                            brain._x_xx___x__x___x___(brain._xx_x_x___x_xxxx__xxx__._x_x_xx___x_xx_xx_x_xx_.ToList<Guid>(), version.Id);
                                            return;
                                        }
                                    }
                                    else
                                    {
                                        brain._x_____xx_x__x_xxxxx_(thoughtId.Value, version.Id);
                                        return;
                                    }
                                }
                                else if (useSelection)
                                {
                                    // For an unmarked entry with a selection, a copy of the
                                    // selected ids goes to a different brain call, again gated on
                                    // the permission check.
                                    if (brain.____xx__x_xx_xx_x_x____x(false))
                                    {
                                        brain._x_x_xx__xxx_xx___xx__xx(new List<Guid>(brain._xx_x_x___x_xxxx__xxx__._x_x_xx___x_xx_xx_x_xx_), version.Id);
                                        return;
                                    }
                                }
                                else
                                {
                                    // This is the single-item path for an unmarked entry. After
                                    // the call for the clicked version, the skipped version, if
                                    // any, gets the same call that clicking a marked entry makes,
                                    // so one click handles both versions.
                                    brain._xxx__x___x__x_x__xx__xx(thoughtId.Value, version.Id);
                                    if (skippedVersionId.HasValue)
                                    {
                                        brain._x_____xx_x__x_xxxxx_(thoughtId.Value, skippedVersionId.Value);
                                    }
                                }
                            };
                        }
                        else
                        {
                            versionItem.Sensitive = false;
                        }
                        // Only plain items get a padded label; checkbox items keep their empty
                        // label.
                        PadLabelToImage(image, versionItem);
                        parentItem.SubMenu.Items.Add(versionItem);
                    }
                    // Children are added right after their parent, giving depth-first order in the
                    // menu.
                    AddVersionItems(parentItem, entry._xx_xxx___x____x___x, depth + 1, markedVersionIds, thoughtId, skippedVersionId, useSelection);
                }
            }
        }

        /// <summary>
        /// When the setting is on, fills the label with spaces: the image width minus a fixed
        /// margin of 35, divided by 3.25 per space. A width of 100 gives (100 - 35) / 3.25 = 20
        /// spaces. The cast truncates, so a width of 101 also gives 20.
        /// </summary>
        private static void PadLabelToImage(Image image, MenuItem menuItem)
        {
            if (_xxx_____xx_x_x_xx__x._x___x_xxxxxxxxxxxx_x__x._xx_x__x___xx_x_xxxx_x__)
            {
                double charWidth = 3.25;
                double offset = 35.0;
                int spaceCount = (int)((image.Width - offset) / charWidth);
                menuItem.Label = new string(' ', spaceCount);
            }
        }

        private static MenuItem CreateHistoryMenu(______x__xxx__xxxx_x__x context)
        {
            MenuItem historyMenu = new MenuItem(_xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(__xx_x___xxx_x_x_x_xx__("êËÆÏ¢\u00AD´ö\u009B\u008F\u009E\u0084\u0097bsxvxkLLz/&%9**\n'\u001Bæû", ";.\u0006³`ÄÛ¦·"), 0, false));
            historyMenu.SubMenu = new _x_____x__xx__x_xxx_xx_();
            _x_x_xx__x_____xxx_xx_ brain = _x___x__x_xxx_xxx__x__xx.______xx_xxx_x_x_x__xxx;
            List<Guid> commonVersionIds = new List<Guid>();
            Guid firstId;
            // The current item is the starting point only when it exists, is in the selection, and
            // the second property is non-null. Otherwise the first selected id is looked up, so
            // the selected-id list must then hold at least one entry.
            if (brain._xx_x_x___x_xxxx__xxx__.__x_x_xxx__xx_xx___x_x_x != null && Enumerable.Contains<Guid>(brain._xx_x_x___x_xxxx__xxx__._x_x_xx___x_xx_xx_x_xx_, brain._xx_x_x___x_xxxx__xxx__.__x_x_xxx__xx_xx___x_x_x.Id) && brain._xx_x_x___x_xxxx__xxx__._x_x___xxxx_xx__xx__x_xx != null)
            {
                commonVersionIds = brain._xx_x_x___x_xxxx__xxx__._x_x___xxxx_xx__xx__x_xx._xxx__xxxx____xx___xx.Select<_x__x_xx____xx_xxxxx_, Guid>((_x__x_xx____xx_xxxxx_ version) => version.Id).ToList<Guid>();
                firstId = brain._xx_x_x___x_xxxx__xxx__.__x_x_xxx__xx_xx___x_x_x.Id;
            }
            else
            {
                _xxxx_xx_x_x_xx_xxxxxx.__x__x__xxxxxx__xx_ firstInfo;
                // If this lookup fails, commonVersionIds stays empty, the narrowing loop is
                // skipped, and no version is marked.
                if (brain._xx_x_x___x_xxxx__xxx__.______xx__x_xx_xxxxxx__x(brain._xx_x_x___x_xxxx__xxx__._x_x_xx___x_xx_xx_x_xx_[0], out firstInfo, _xxxx_xx_x_x_xx_xxxxxx.______xxxx__x_x_x_xxx__.WhatHappened_1)) {
                    commonVersionIds = firstInfo._xxx__xxxx____xx___xx.Select<_x__x_xx____xx_xxxxx_, Guid>((_x__x_xx____xx_xxxxx_ version) => version.Id).ToList<Guid>();
                }

                firstId = brain._xx_x_x___x_xxxx__xxx__._x_x_xx___x_xx_xx_x_xx_[0];
            }
            // Narrows the starting versions by intersecting them with each other selected item's
            // versions. For example, {1,2,3} and {2,3,4} leave {2,3}. Items whose lookup fails do
            // not narrow the set, and firstId is skipped so the set is not intersected with
            // itself.
            if (commonVersionIds.Count > 0)
            {
                foreach (Guid otherId in brain._xx_x_x___x_xxxx__xxx__._x_x_xx___x_xx_xx_x_xx_)
                {
                    if (!(otherId == firstId))
                    {
                        _xxxx_xx_x_x_xx_xxxxxx.__x__x__xxxxxx__xx_ otherInfo;
                        if (brain._xx_x_x___x_xxxx__xxx__.______xx__x_xx_xxxxxx__x(otherId, out otherInfo, _xxxx_xx_x_x_xx_xxxxxx.______xxxx__x_x_x_xxx__.WhatHappened_1)) {
                            commonVersionIds = otherInfo._xxx__xxxx____xx___xx.Select<_x__x_xx____xx_xxxxx_, Guid>((_x__x_xx____xx_xxxxx_ version) => version.Id).Intersect<Guid>(commonVersionIds).ToList<Guid>();
                        }
                        if (commonVersionIds == null)
                        {
                            break;
                        }
                        // An empty intersection cannot grow again, so the remaining items need not
                        // be looked up.
                        if (commonVersionIds.Count == 0)
                        {
                            break;
                        }
                    }
                }
            }
            MenuItem manageItem = new MenuItem(_xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(__xx_x___xxx_x_x_x_xx__("\t.<,N)\u000B\u0002(âí", "\u000E¯§ÞóÒX#Ð"), 0, false));
            // The entry is disabled when the selection check fails, but its click handler is still
            // attached below.
            if (!brain.____xx__x_xx_xx_x_x____x(true))
            {
                manageItem.Sensitive = false;
            }
            manageItem.Clicked += delegate (object sender, EventArgs e)
            {
                // The version manager gets a fresh list of the selected ids, so later changes to
                // the selection do not alter the list it opened with.
                _xx_x____x__xxx_xxx___x_ versionManager = new _xx_x____x__xxx_xxx___x_(_x___x__x_xxx_xxx__x__xx._x_x_x_xx______xx__x__x_, brain._xx_x_x___x_xxxx__xxx__._x_x_xx___x_xx_xx_x_xx_.ToList<Guid>(), _xx_xxx_xx______xx___xx.RootVersion, _xx_x_xx_x_xxx__x______x.P2_File);
                versionManager.___xxx__xx_xx___x___xxx();
            };
            _xx_xx__xxxxxxxx_xxx__x(manageItem);
            historyMenu.SubMenu.Items.Add(manageItem);
            _x_x_xxx_xxx___xx__x_x.__x__xx_x_x___x____xx_x history = brain.___x__xxxxxx__xxx__x___();
            // With no recorded history, the submenu holds only the manage entry.
            if (history._____xx_xx__x_xxxx___x > 0)
            {
                historyMenu.SubMenu.Items.Add(_xxx_xx_x_x_xx_xx____xxx());
                // The disabled notice shows the limit and the total count. It also takes a slot in
                // the count that AddVersionItems checks against the limit.
                if (history._____xx_xx__x_xxxx___x > _x___x_x_x_______x___xx)
                {
                    MenuItem limitItem = new MenuItem();
                    limitItem.Sensitive = false;
                    limitItem.Label = string.Format(_xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(__xx_x___xxx_x_x_x_xx__("êËÆÏ¢\u00AD´ö\u009B\u008F\u009E\u0084\u0097bsxvxkLLz/&%9**\n'\u001Bæû", "ßyA\r\u009C\u001B¶@\u0005ºý"), 0, false), _x___x_x_x_______x___xx, history._____xx_xx__x_xxxx___x);
                    historyMenu.SubMenu.Items.Add(limitItem);
                }
                // Listing starts from the history root's children at depth 0. thoughtId and
                // skippedVersionId are null, which works only because useSelection is true, so
                // thoughtId.Value is never read.
                AddVersionItems(historyMenu, history._x__xx__x_xxx___xxxx_x_x._xx_xxx___x____x___x, 0, commonVersionIds, null, null, true);
            }
            return historyMenu;
        }

        /// <summary>
        /// Creates a separator and hands it, with one of two string values chosen by a flag, to a
        /// static helper. The item is returned without being added to any menu.
        /// </summary>
        public static MenuItem _xxx_xx_x_x_xx_xx____xxx()
        {
            MenuItem separator = new SeparatorMenuItem();
            __xx_x___xx_xxx_x____x._xxx_xxxxx_x__x___xxx_x_._____xx_x__xxx__x____x(separator, __xx_x___xx_xxx_x____x.__xxxx_x_x_____xxxxx___ ? __xx_x___xxx_x_x_x_xx__("ý¡µ¥\u0098³\u0087\u008F¼\u009Dnr]plBXPLP4", "ïU\u001EV§\u008Dé") : __xx_x___xxx_x_x_x_xx__("fX_W2\0;?\u0007$\u0015\u0019\u000BÖéãûÓÉÛÙÏ", ""));
            return separator;
        }
    }
}
