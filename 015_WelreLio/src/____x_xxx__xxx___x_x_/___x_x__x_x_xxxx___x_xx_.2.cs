/*
 * Builds a submenu of lists for the current selection in the shared context. It works out which
 * lists all selected items have as parents, adds an entry that opens a manage dialog, then walks
 * the list tree recursively to add one entry per list, indented by depth and marked when it is a
 * common parent. Entries act either on the whole selection or, when forSelection is false, on one
 * thought id, and every click calls back into the same context object. The count of submenu items
 * shares a single cap, and a disabled note shows the limit and the total when there are more lists
 * than that.
 */
using Ixlerio;
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._xx_x__x__x_x__x_x_xx;
using WelreLio._xxxxxx___xxx____xx_x__x;
using WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_;
using WelreLio.____xx_x_xxxxx_xxxxx___;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.____x_xxx__xxx___x_x_
{
    public partial class ___x_x__x_x_xxxx___x_xx_
    {
        /// <summary>
        /// Depth-first walk that appends entries to parentItem.SubMenu, so children follow their
        /// parent and are indented one level (16 units) further. When forSelection is false,
        /// thoughtId must have a value, because both the edit check and the click handlers read
        /// thoughtId.Value.
        /// </summary>
        private static void AddListMenuItems(MenuItem parentItem, List<_x____xx______xx__x___x<_xxxx_____xx____xxx>> listNodes, int depth, List<Guid> memberListIds, Guid? thoughtId, Guid? currentListId, bool forSelection)
        {
          _xxx__xxx__x____x____x__ context = ___xx____xxxxxx_xx_x__x._xxx___xxx_x_____xxxx_x;
          // Editability is decided once, while the menu is built. A thought is checked for the
          // Edit right on its id, and a selection is checked through the context's selection test
          // with true.
          bool canEdit = !(forSelection) ? context._____xx_x___x________x(__xxx_x__x__xx_xxxx_x__x.Edit, thoughtId.Value) : context.__xxxx_____xx_xxx_x__xx_(true);

          foreach (_xx_x__x__x_x__x_x_xx._x____xx______xx__x___x<_xxxx_____xx____xxx> listNode in listNodes)
          {
            // The cap counts every item already in the submenu, including the manage entry,
            // separator and note added by CreateListsMenuItem. Returning here also ends the parent
            // loops, because each recursive call sees the same full submenu.
            if (parentItem.SubMenu.Items.Count >= ___x_x__xx_x__xx____x)
            {
              return;
            }

            _xxxx_____xx____xxx list = listNode.___x____xxx_x__x_x____xx;
            // The current list is skipped along with its whole subtree, because the recursive call
            // sits inside this branch. When currentListId is null, no list is skipped.
            if (list.Id != currentListId)
            {
              bool isMember = memberListIds.Contains(list.Id);
              Image image = new _xx_x_xx___x_x___x_x___x(list, isMember, depth * 16, 16, context);
              // Member lists appear as checked check boxes only when this client flag is set.
              // Otherwise they fall through to a plain item, whose handler still branches on
              // isMember.
              if (ClientInfo._x___x__x_x___xx__x_x___ && isMember)
              {
                CheckBoxMenuItem checkItem = _xx______xx___xx_x__x_._xx___x__x_xx_____x___("", false);
                checkItem.Image = image;
                checkItem.Checked = true;
                if (canEdit)
                {
                  checkItem.Clicked += delegate(object sender, EventArgs e)
                  {
                    if (forSelection)
                    {
                      // The selection is tested again with false at click time, and a copy of the
                      // current selection ids is passed rather than the ids seen when the menu was
                      // built.
                      if (context.__xxxx_____xx_xxx_x__xx_(false))
                      {
                        context._x_xxx_x_xxxxxx__x_____x(context.___x__x_x__x_x_x_x__x_._x__xx__x_x__x___x___xx.ToList(), list.Id);
                      }
                    }
                    else
                    {
                      context.__xxx_x__xxxx__x_xxx_x(thoughtId.Value, list.Id);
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
                MenuItem listItem = new MenuItem();
                listItem.Image = image;
                if (canEdit)
                {
                  listItem.Clicked += delegate(object sender, EventArgs e)
                  {
                    if (isMember)
                    {
                      if (forSelection)
                      {
                        if (context.__xxxx_____xx_xxx_x__xx_(false))
                        {
                          context._x_xxx_x_xxxxxx__x_____x(context.___x__x_x__x_x_x_x__x_._x__xx__x_x__x___x___xx.ToList(), list.Id);
                        }
                        return;
                      }

                      context.__xxx_x__xxxx__x_xxx_x(thoughtId.Value, list.Id);
                      return;
                    }

                    if (forSelection)
                    {
                      if (context.__xxxx_____xx_xxx_x__xx_(false))
                      {
                        context.__x__xx_x_xxxx___xxxx(new List<Guid>(context.___x__x_x__x_x_x_x__x_._x__xx__x_x__x___x___xx), list.Id);
                      }
                      return;
                    }

                    // Non-member click for a single thought: the first call uses the chosen list.
                    // When a current list was given, the thought is then passed with that list to
                    // the same method that member entries call.
                    context.__xx_x__xx_x__x_xxx_xxxx(thoughtId.Value, list.Id);
                    if (currentListId.HasValue)
                    {
                      context.__xxx_x__xxxx__x_xxx_x(thoughtId.Value, currentListId.Value);
                    }
                  };
                }
                else
                {
                  listItem.Sensitive = false;
                }

                // Only plain items get padded; checked entries keep the empty label they were
                // created with.
                PadMenuItemLabel(image, listItem);

                parentItem.SubMenu.Items.Add(listItem);

              }

              AddListMenuItems(parentItem, listNode.__xxx_xxx_xxxx_________x, depth + 1, memberListIds, thoughtId, currentListId, forSelection);
            }
          }
        }

        /// <summary>
        /// Fills the label with spaces so the text area spans the image, minus a reserved margin.
        /// For example, an image 115 wide gives (115 - 35) / 3.25 = 24.6, which truncates to 24
        /// spaces. Nothing changes when the client flag is off.
        /// </summary>
        private static void PadMenuItemLabel(Image image, MenuItem menuItem)
        {
          if (ClientInfo._xx___xx_xx_x__x__xxx__x)
          {
            double charWidth = 3.25;
            double reservedWidth = 35.0;
            int spaceCount = (int)((image.Width - reservedWidth) / charWidth);
            menuItem.Label = new string(' ', spaceCount);
          }
        }


        private static MenuItem CreateListsMenuItem(__x_xxx__x_x_x__x_x_x__x owner)
        {
          MenuItem listsMenu = new MenuItem(_xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_____xx_x____xxx_xxxxxx_("\u0083°²\u0096Ä¢\u009DlbmauLDeYX5", "fÂ\u0002£-À\u0011¯t\u0096Ý2F"), 0, false));
          listsMenu.SubMenu = new __xx__x_x___x__xxx_xx_();
          _xxx__xxx__x____x____x__ context = ___xx____xxxxxx_xx_x__x._xxx___xxx_x_____xxxx_x;

          List<Guid> commonListIds = new List<Guid>();
          Guid primaryId;
          // Preferred source of common lists: a context item that is non-null, part of the
          // selection and paired with a non-null neighbor set. In that case its neighbor
          // collection seeds the list and its id becomes the one skipped below.
          if (___xx____xxxxxx_xx_x__x._xxx___xxx_x_____xxxx_x.___x__x_x__x_x_x_x__x_.____xx___xxxx_xxx_x_x___ != null && ___xx____xxxxxx_xx_x__x._xxx___xxx_x_____xxxx_x.___x__x_x__x_x_x_x__x_._x__xx__x_x__x___x___xx.Contains(___xx____xxxxxx_xx_x__x._xxx___xxx_x_____xxxx_x.___x__x_x__x_x_x_x__x_.____xx___xxxx_xxx_x_x___.Id) && ___xx____xxxxxx_xx_x__x._xxx___xxx_x_____xxxx_x.___x__x_x__x_x_x_x__x_._x___xx___x_xx_____x_xx != null)
          {
            commonListIds = ___xx____xxxxxx_xx_x__x._xxx___xxx_x_____xxxx_x.___x__x_x__x_x_x_x__x_._x___xx___x_xx_____x_xx.__xx_xxxxxxxx_x_______xx.Select((_xxxx_____xx____xxx thought) => thought.Id).ToList();
            primaryId = ___xx____xxxxxx_xx_x__x._xxx___xxx_x_____xxxx_x.___x__x_x__x_x_x_x__x_.____xx___xxxx_xxx_x_x___.Id;
          }
          else
          {
            __xxx__x__x_xx_xx___.____x____xxx__x_xx__ neighbors;
            // Fallback reads the Parents neighbors of the first selected id, so the selection must
            // not be empty. If the lookup fails, the common set stays empty and no list is marked.
            if (context.___x__x_x__x_x_x_x__x_._____x_xxx__x_xxx__xxx_(context.___x__x_x__x_x_x_x__x_._x__xx__x_x__x___x___xx[0], out neighbors, __xxx__x__x_xx_xx___.__x_x__x___xxx__xx__x_.Parents))
            {
              commonListIds = neighbors.__xx_xxxxxxxx_x_______xx.Select((_xxxx_____xx____xxx thought) => thought.Id).ToList();
            }

            primaryId = context.___x__x_x__x_x_x_x__x_._x__xx__x_x__x___x___xx[0];
          }

          if (commonListIds.Count > 0)
          {
            // Narrows the seed to parents shared by every other selected id. For example, A has
            // {L1, L2} and B has {L2, L3}, giving {L2}. Ids whose lookup fails leave the set
            // unchanged, and the loop stops early once nothing is left in common.
            foreach (Guid selectedId in context.___x__x_x__x_x_x_x__x_._x__xx__x_x__x___x___xx)
            {
              if (selectedId == primaryId)
              {
                continue;
              }

              __xxx__x__x_xx_xx___.____x____xxx__x_xx__ otherNeighbors;
              if (context.___x__x_x__x_x_x_x__x_._____x_xxx__x_xxx__xxx_(selectedId, out otherNeighbors, __xxx__x__x_xx_xx___.__x_x__x___xxx__xx__x_.Parents))
              {
                commonListIds = otherNeighbors.__xx_xxxxxxxx_x_______xx.Select((_xxxx_____xx____xxx thought) => thought.Id).Intersect(commonListIds).ToList();
              }

              if (commonListIds.Count == 0)
              {
                break;
              }
            }
          }


          MenuItem item = new MenuItem(_xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_____xx_x____xxx_xxxxxx_("kHZNl\u00075 \n\u0004\u000B", "ó\u001BEÑg/Ým"), 0, false));
          if (!(context.__xxxx_____xx_xxx_x__xx_(true)))
          {
            item.Sensitive = false;
          }

          // The dialog copies the selection when clicked, not when the menu is built.
          item.Clicked += delegate(object sender, EventArgs e)
          {
            __xxx_xxxxxxxx____x_xxx dialog = new __xxx_xxxxxxxx____x_xxx(___xx____xxxxxx_xx_x__x.______x_x___xxxxxxx_xx__, context.___x__x_x__x_x_x_x__x_._x__xx__x_x__x___x___xx.ToList(), _xx_x__x__xx__xx____xxx_.Manage, __x_xx__x_xx__xx___x_xx_.Lists);
            dialog._xxx____x_x_x_xxx_____x();
          };
          __xx___xxxx_xxx__x__xxx(item);

          listsMenu.SubMenu.Items.Add(item);
          
          _xx_____xx_x____xxx_x_x.______xx_xxx___xx_xx_x lists = context._____xx___x____xx____();
          if (lists._x_x__x__xx_x__xx_xx__xx > 0)
          {
            listsMenu.SubMenu.Items.Add(_xxx_xxx__xx_x__xxx_xx__());

            // The note's format receives the cap and the total list count, while the recursive
            // walk below stops adding entries at the cap.
            if (lists._x_x__x__xx_x__xx_xx__xx > ___x_x__xx_x__xx____x)
            {
              MenuItem moreItem = new MenuItem();
              moreItem.Sensitive = false;
              moreItem.Label = string.Format(_xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_____xx_x____xxx_xxxxxx_("", ""), 0, false), ___x_x__xx_x__xx____x, lists._x_x__x__xx_x__xx_xx__xx);
              listsMenu.SubMenu.Items.Add(moreItem);
            }

            // With null thought and current list, no list is skipped and clicks act on the
            // selection; commonListIds decides which entries show as members.
            AddListMenuItems(listsMenu, lists._x___xxxx_x__xx________x.__xxx_xxx_xxxx_________x, 0, commonListIds, null, null, true);
          }

          return listsMenu;
        }


        /// <summary>
        /// Creates a separator and hands it, with one of two strings chosen by a flag, to a helper
        /// before returning it.
        /// </summary>
        public static MenuItem _xxx_xxx__xx_x__xxx_xx__()
        {
          MenuItem separator = new SeparatorMenuItem();
          ___xx__x_x__x_______x._xx____x__xx_xx__xx__x._x___xxxxx_xx__xx_x_(separator, ___xx__x_x__x_______x._x__xx__xx_xxxxxx__x____ ? _____xx_x____xxx_xxxxxx_("", "£g\u0080Ýû`=9\u0087") : _____xx_x____xxx_xxxxxx_("", "M\u000Bw\u001A²çn²"));
          return separator;
        }
    }
}
