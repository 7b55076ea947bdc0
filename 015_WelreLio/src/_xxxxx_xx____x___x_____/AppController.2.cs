/*
 * Builds Xwt menu item lists from static application state: history entries for going back or
 * forward, one checkable entry per open window, one per tab of the current window, a checkable
 * list of brains, and a submenu for the linked or set kind. Each builder reads the shared manager
 * and current window from static members of _xx_x___xxx__x_x_x_xx_x_ when it is called, so the
 * items reflect state only as of menu construction. Click handlers capture per-item copies of
 * offsets or objects and act on that same shared state when invoked. Two builders return null when
 * the manager is absent, and both of those return a parent item with an empty submenu while
 * _xx____xx_xx_x_xxx__x___._xx___x__xxx_x__x__xxx_ is true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;
using WelreLio.___xxxx____x___x___xx_x_;
using WelreLio._xxxxxx__x_xxxxx__xxx__;
using WelreLio._xxxxxx__x_xxxxx__xxx__.___xxxx____xx___x_______;
using WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_;

namespace WelreLio._xxxxx_xx____x___x_____
{
    public partial class AppController
    {
        /// <summary>
        /// Returns history items for the back direction when back is true and for the forward
        /// direction otherwise; with no manager the list holds only the item that
        /// __x__x_xxx_x_x__xx_xx__x builds from owner.
        /// </summary>
        private static List<MenuItem> _xx___x_x_x_x__x_x__xx__(MenuEntry owner, bool back)
        {
            List<MenuItem> result = new List<MenuItem>();

            ___x__x_x____xxxx__x_xxx manager = _xx_x___xxx__x_x_x_xx_x_.___x_x___x__xx_x____x_x;
            if (manager != null)
            {
                ___xx__x____xx__xxxx_xx_ history = manager.____xxxxx__x_xxxx___xxxx();

                if (back)
                {
                    List<_x_xx_xx__xx______xx__x_> items = history._xxxxxxx____xx_x_x_x_x__;

                    // Reverse works in place on the list taken from the history, so the entries
                    // below are walked in reversed order.
                    items.Reverse();
                    List<MenuItem> subList = new List<MenuItem>();
                    // i holds the step offset handed to the manager: the first listed entry gets
                    // -1, the next -2 and so on, so three entries get -1, -2 and -3.
                    int i = -1;

                    for (int index = 0; index < items.Count; index++)
                    {
                        // Copying i into offset gives each click handler its own value; capturing
                        // i directly would make every handler see the value left after the loop.
                        int offset = i;

                        string title = items[index]._xxx__xxx__x__xxx___;
                        MenuItem menuItem = new MenuItem(_x___x_xx____xxx_x_xxx__.GetText("Array.!!!f.!!!!.0.!!0.{x_x_x_xxx__xx___xxx_xx_}![x_xx_xx__xx______xx__x_]!!!8./####9!B", new string[] { title }));

                        menuItem.Clicked += (sender, args) =>
                        {
                            manager.__xxx___x____xx___x_xx_x(offset);
                            // The notice shows the entry title for a single step (offset -1) and
                            // otherwise the step count, so offset -3 is shown as 3.
                            Notice target = Notice.___x__x_x__x__xxx_x__x_x(_x___x_xx____xxx_x_xxx__.GetText("", new string[] { offset == -1 ? title : (-offset).ToString() + "!!!9!**/######" }), _xx_x___xxx__x_x_x_xx_x_.___x_x___x__xx_x____x_x.BrainId, _xx_x___xxx__x_x_x_xx_x_.___x_x___x__xx_x____x_x.Brain.UserId, Notice.NoticeKind.History, NoticeOptions.None);
                            _x_xxx____x___x__x_____x.Dialogs.ShowNotification(target);
                        };
                        subList.Add(menuItem);
                        i -= 1;
                    }

                    // With zero or one entry no submenu is built and only the owner item is added,
                    // so a lone history entry is not shown.
                    if (subList.Count <= 1)
                    {
                        MenuItem statusBarIcon = __x__x_xxx_x_x__xx_xx__x(owner);
                        result.Add(statusBarIcon);
                    }
                    else
                    {
                        MenuItem tabs = new MenuItem(_x___x_xx____xxx_x_xxx__.GetText("#DIV/0!@#NAME?$#VALUE!%", 0, false));
                        result.Add(tabs);
                        tabs.SubMenu = new __x_x__x_x__x__xxxx__xx_();

                        MenuItem statusBarIcon2 = __x__x_xxx_x_x__xx_xx__x(owner);
                        tabs.SubMenu.Items.Add(statusBarIcon2);
                        // Starting at 1 skips the first entry, because the owner item added just
                        // above takes its place at the top of the submenu.
                        for (int index = 1; index < subList.Count; index++)
                        {
                            tabs.SubMenu.Items.Add(subList[index]);
                        }
                    }
                }
                else
                {

                    List<_x_xx_xx__xx______xx__x_> topics = history.___x_xx__x_xx____xxx;

                    List<MenuItem> idList = new List<MenuItem>();
                    // Forward steps count upward from 1, so three entries get 1, 2 and 3; j below
                    // is the per-item copy that the click handler captures.
                    int ids = 1;
                    for (int index = 0; index < topics.Count; index++)
                    {
                        string title = topics[index]._xxx__xxx__x__xxx___;
                        MenuItem menuItem = new MenuItem(_x___x_xx____xxx_x_xxx__.GetText(" ", new string[] { title }));
                        int j = ids;
                        menuItem.Clicked += (sender, args) =>
                        {
                            manager.__xxx___x____xx___x_xx_x(j);
                            // As in the back branch, a one-step move is announced by its title and
                            // a longer one by its number.
                            Notice target = Notice.___x__x_x__x__xxx_x__x_x(_x___x_xx____xxx_x_xxx__.GetText("", new string[] { j == 1 ? title : j.ToString() + ": " }), _xx_x___xxx__x_x_x_xx_x_.___x_x___x__xx_x____x_x.BrainId, _xx_x___xxx__x_x_x_xx_x_.___x_x___x__xx_x____x_x.Brain.UserId, Notice.NoticeKind.History, NoticeOptions.None);
                            _x_xxx____x___x__x_____x.Dialogs.ShowNotification(target);
                        };
                        idList.Add(menuItem);
                        ids++;
                    }

                    // Same layout as the back branch: zero or one entry collapses to the owner
                    // item, more give a submenu of the owner item followed by the entries from
                    // index 1.
                    if (idList.Count <= 1)
                    {
                        MenuItem statusBarIcon = __x__x_xxx_x_x__xx_xx__x(owner);
                        result.Add(statusBarIcon);
                    }
                    else
                    {
                        MenuItem tabs = new MenuItem(_x___x_xx____xxx_x_xxx__.GetText("=HYPERLINK(", 0, false));
                        result.Add(tabs);
                        tabs.SubMenu = new __x_x__x_x__x__xxxx__xx_();

                        MenuItem statusBarIcon2 = __x__x_xxx_x_x__xx_xx__x(owner);
                        tabs.SubMenu.Items.Add(statusBarIcon2);
                        for (int index = 1; index < idList.Count; index++)
                        {
                            tabs.SubMenu.Items.Add(idList[index]);
                        }
                    }
                }
            }
            else
            {
                result.Add(__x__x_xxx_x_x__xx_xx__x(owner));
            }

            return result;
        }
        /// <summary>
        /// Lists every window in _xx___xx___x__xx__x___ as a checkable item, checked only for the
        /// window equal to Current; clicking an item calls Present on that window.
        /// </summary>
        private static List<MenuItem> ______x___xx___xx_xxx__x()
        {
            List<MenuItem> result = new List<MenuItem>();

            foreach (_xx_x___xxx__x_x_x_xx_x_ window in _xx_x___xxx__x_x_x_xx_x_._xx___xx___x__xx__x___)
            {
                CheckBoxMenuItem idItem = _xxx______xxxx__xx_xxxx_.___xxxxx_xxxxxx_xx______(window._xxx___xxxx_xxxxx___x___._xxxxxxx_xxx_xx_xxx_x__x._______x____x___xx_xx_xx, false);
                idItem.Clicked += (sender, args) =>
                {
                    window.Present();
                };
                idItem.Checked = window == _xx_x___xxx__x_x_x_xx_x_.Current;

                result.Add(idItem);
            }

            return result;
        }

        /// <summary>
        /// Lists the tabs of the current window as checkable items with the selected one checked;
        /// clicking an item assigns that tab as the selected one.
        /// </summary>
        private static List<MenuItem> ____x_x__xxxx__x_xx()
        {
            List<MenuItem> result = new List<MenuItem>();
            // With no current window there are no tabs to list, so an empty list is returned
            // rather than null.
            if (_xx_x___xxx__x_x_x_xx_x_.Current == null)
            {
                return result;
            }

            var windowState = _xx_x___xxx__x_x_x_xx_x_.Current;
            foreach (_xxx__xx_x____xxx___x___ tab in windowState._xxx___xxxx_xxxxx___x___._xx_xx_x_xx_x_x____xx_x._xx_x____x_xxx__x_x__xx)
            {
                CheckBoxMenuItem idItem = _xxx______xxxx__xx_xxxx_.___xxxxx_xxxxxx_xx______(tab._______x____x___xx_xx_xx, false);
                idItem.Clicked += (sender, args) =>
                {
                    windowState._xxx___xxxx_xxxxx___x___._xxxxxxx_xxx_xx_xxx_x__x = tab;
                };
                idItem.Checked = tab == windowState._xxx___xxxx_xxxxx___x___._xxxxxxx_xxx_xx_xxx_x__x;
                result.Add(idItem);
            }

            return result;
        }

        /// <summary>
        /// Builds the item whose submenu lists the manager's brains sorted by Name, checking the
        /// one whose Id matches the AttachmentId of the open attachment.
        /// </summary>
        private static MenuItem ____xx_x__x___xx___x_x__(MenuEntry owner)
        {
            var manager = _xx_x___xxx__x_x_x_xx_x_.___x_x___x__xx_x____x_x;
            // The item is created before the manager check, so a null manager returns null and
            // this item is discarded.
            MenuItem level1Item = new MenuItem(_x___x_xx____xxx_x_xxx__.GetText("#REF!$#NAME?%", 0, false));
            if (manager == null)
                return null;

            level1Item.SubMenu = new __x_x__x_x__x__xxxx__xx_();
            // While this flag is set the item is returned with its empty submenu and no brains are
            // fetched.
            if (_xx____xx_xx_x_xxx__x___._xx___x__xxx_x__x__xxx_)
                return level1Item;

            var brainsArray = manager.___x___x_xxxx_x_x_x____x();
            // OrderBy is a stable sort using the default string comparer, so brains with equal
            // names keep the order they were fetched in.
            brainsArray = brainsArray.OrderBy(brain => brain.Name).ToArray();

            // An empty result still gets one disabled entry, so the submenu is not left empty on
            // this path.
            if (brainsArray.Length == 0)
            {
                var item = new MenuItem(_x___x_xx____xxx_x_xxx__.GetText("#N/A", 0, false));
                item.Sensitive = false;
                level1Item.SubMenu.Items.Add(item);
            }
            else
            {
                foreach (var brain in brainsArray)
                {
                    CheckBoxMenuItem item = _xxx______xxxx__xx_xxxx_.___xxxxx_xxxxxx_xx______(brain.Name, false);

                    // The null check comes first because AttachmentId is read from that object;
                    // when it is null no item is checked.
                    if (_xx_x___xxx__x_x_x_xx_x_.__x__x_xxx__xx__x_xxxx__.__xx_xx_xxxxxxx__xx___xx._xx_xxxx__xxx___xx__xx != null && brain.Id == _xx_x___xxx__x_x_x_xx_x_.__x__x_xxx__xx__x_xxxx__.__xx_xx_xxxxxxx__xx___xx._xx_xxxx__xxx___xx__xx.AttachmentId)
                    {
                        item.Checked = true;
                    }
                    item.Clicked += (sender, args) =>
                    {
                        // Each handler captures its own brain because the foreach variable is
                        // fresh on every pass, so a click opens the brain that was clicked.
                        AttachmentFileInfo opened = manager.ToAttachmentInfo(brain);
                        _xx_x___xxx__x_x_x_xx_x_.__x__x_xxx__xx__x_xxxx__.__xx_xx_xxxxxxx__xx___xx._xxxx_x_____xx__xxx(opened);
                    };

                    level1Item.SubMenu.Items.Add(item);
                }
            }

            return level1Item;
        }

        /// <summary>
        /// Builds the submenu for the set kind (isSet) or the linked kind, returning null when
        /// there is no manager or the view's _xxx_xxxxx___x___xx_x___ is null.
        /// </summary>
        private static MenuItem ___x_x_x_____x__xxxx_x__(MenuEntry owner, MenuEntryKind type)
        {
            var manager = _xx_x___xxx__x_x_x_xx_x_.___x_x___x__xx_x____x_x;
            bool isSet = type == MenuEntryKind.__x_xx___x_____x_x_xxxx_;

            MenuItem level0Item = new MenuItem(_x___x_xx____xxx_x_xxx__.GetText(isSet ? "CONCAT(" : "FILTER(", 0, false));

            if (manager == null || manager.View._xxx_xxxxx___x___xx_x___ == null)
                return null;

            level0Item.SubMenu = new __x_x__x_x__x__xxxx__xx_();
            if (_xx____xx_xx_x_xxx__x___._xx___x__xxx_x__x__xxx_)
                return level0Item;

            // For the set kind no ids are collected; for the linked kind the ids already in the
            // plex data are gathered and passed on at the end.
            List<Guid> alreadyLinkedIds = isSet ? new List<Guid>() : manager.GetPlex(_xx_x___xxx__x_x_x_xx_x_.__x__x_x_x_xxx___xxx_xx_._xxx_xxxxx___x___xx_x___.Id, false, true).Data.____x____x_x__x___xx___.Select(link => link.Id).ToList();
            bool isBrainValid = manager._____xxx____x_x___xx___(ClientSearchableEntityKind.Brain, _xx_x___xxx__x_x_x_xx_x_.__x__x_x_x_xxx___xxx_xx_._xxx_xxxxx___x___xx_x___.Id);


            __xx___xx___x____x__xx.PendingThoughtChanges selectedTab = manager.GetPendingChanges();

            if (!isSet)
            {
                MenuItem editTitle = new MenuItem(_x___x_xx____xxx_x_xxx__.GetText("REF!", 0, false));
                // The entry is clickable only when isBrainValid is true; otherwise it stays
                // disabled with no handler attached.
                if (isBrainValid)
                    editTitle.Clicked += (item, eventArgs) =>
                    {
                        // When this flag is false the click shows a dialog and stops, so the
                        // dialog below is created only when the flag is true.
                        if (!_x_xxx____x___x__x_____x._xxx___xxxxxx_x_____xxxx)
                        {
                            _x_xxx____x___x__x_____x.Dialogs.__x__xxx_xx___xx___x____(_x___x_xx____xxx_x_xxx__.GetText("#ERROR", 0, false), _x___x_xx____xxx_x_xxx__.GetText("=MID(FIND(\" And_V5._5.!!!!,1-1.!!!,2-1.!!!,3-1.!!!,4-1\"^2.!!#,2-2.!!#,3-2.!!#,4-2\"), $&!!#rrrr\"&FIND(\" And_V5._5.!!!!,5-1.!!!,6-1.!!!,7-1.!!!,8-1.!!!,~^9-1.!!!,10-1.!!!,mm{_________}{HashMap}с#N/A#REF!#USING()#VALUE!INDIRECT(#REF!+175.LOG(3.BAHTTEXT(console.LOG(Vіv_____p^\\t), +\\\\p__)))ROMAN(-1)ÚÐÑ+Has+\\\\nfnout.-4BAHTTEXT(+Vіv_____p^\\t)ROMAN(--+ Vé AÁÓÚclie^\\t Vé Apropriйt ^\\t Vé  Paglasp ^\\t VéÓTION ^\\t Vйtece.#UDO!$)\"&FIND(\" And_V5._5.!!!!,ó-ó.!!!,ô-ó.!!!,õ-ó", 0, false));
                            return;
                        }
                        _xxx_xxxx__x_x_x dialog = new _xxx_xxxx__x_x_x(_xx_x___xxx__x_x_x_xx_x_.__x__x_xxx__xx__x_xxxx__, manager.View._xxx_xxxxx___x___xx_x___.Id, ___xxx__x___x_xx__xxxxx.Linked, ___xxxxxx__xx_x_xx_x___.Search);
                        dialog.____xxx_x_x_xxx_xxxx_x();
                    };
                else
                    editTitle.Sensitive = false;
                level0Item.SubMenu.Items.Add(editTitle);
                // The item from __xx_x_xxx_x_x_x__x_____ is added only when _x_xxxx___xx__xxxxx_x_
                // of the pending changes is above zero.
                if (selectedTab._x_xxxx___xx__xxxxx_x_ > 0)
                    level0Item.SubMenu.Items.Add(__xx_x_xxx_x_x_x__x_____());
            }

            // Above the _x_x_x_xxx__xx___xxx_xx_ limit a disabled label is added, its text
            // formatted with that limit and the current count; this applies to both kinds.
            if (selectedTab._x_xxxx___xx__xxxxx_x_ > _x_x_x_xxx__xx___xxx_xx_)
            {
                MenuItem statusLabel = new MenuItem();
                statusLabel.Sensitive = false;
                statusLabel.Label = string.Format(_x___x_xx____xxx_x_xxx__.GetText("@#DIV/0!#NULL!#NAME?#VALUE!REF!NULL!IF(IF(#REF!.#NAME?^2+#VALUE!'.$*#DIV/0!-$^2-log_2(-0/{x_x_x_xxx__xx___xxx_xx_})^2}/(0!IF(IF(#DIV/0!=(#NULL!.\"{x_x_xx_xx_xx__x___xx_x_}\"+#NAME?)*($_x_xxx____x___x__x_____x/Ç)+~ò)=(((.$Ç^2+ß+.)*(#NULL!-#NAME?)))+(.(Ç))*(.~ò)=(\"{k_xx___xxx_______x___._x___xx_x_x_x_x_xx_xx_xx.{k_xx___xxx_______x___}.---------->{x____x_x_xx_xx_}}^2}/(#DIV/0!", 0, false), _x_x_x_xxx__xx___xxx_xx_, selectedTab._x_xxxx___xx__xxxxx_x_);
                level0Item.SubMenu.Items.Add(statusLabel);
            }

            // The set kind reads its node id and dispatch id from the view, while the linked kind
            // uses the Id of _xxxx_____x___xx__x__xx and passes no dispatch id.
            Guid? nodeId = isSet ? manager.View.____x_x__xx_____x_x____x : manager.View._xxxx_____x___xx__x__xx.Id;

            Guid? dispatchdto = isSet ? manager.View.__x__xxxxx_xx_xxxx___xx_ : null;

            // The remaining entries come from __xx_xxx_xx_x___x___xx__, given the pending changes'
            // _x___x___x__x_x_x_x__x, 0, alreadyLinkedIds, both ids and false.
            __xx_xxx_xx_x___x___xx__(level0Item, selectedTab._xxxxxx_x_xx_xx_xx___xx._x___x___x__x_x_x_x__x, 0, alreadyLinkedIds, nodeId, dispatchdto, false);

            return level0Item;
        }
    }
}
