/*
 * Builds the application's pop-up and drop-down menus and the main menu bar. Each Show method
 * follows the same path: CreateMenu makes an empty menu, FillMenu fills it from one of the class's
 * static MenuItemDef lists, and the menu is then shown at given coordinates, below an anchor
 * widget, or over the content of the current secondary window or the main window. Some menus work
 * on a node operation held on MainWindow.ActiveBrain. ShowMoveMenu and ShowAddMenu(Guid) register
 * that operation before popping up. Several menus clear it when they close, through a 50 ms
 * GuiTimer callback rather than directly inside the Closed handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Core;
using WelreLio.Core.Plex;
using WelreLio.Model;
using WelreLio.Model.Entities;
using WelreLio.Model.Entities.Operations;
using Ixlerio.Text.Layout;
using Xwt;

namespace WelreLio.Gui
{
    public partial class GuiMenuUtils
    {
        /// <summary>
        /// Pops up the thought menu over the main window's content, bypassing PopupTarget, so a
        /// secondary window is ignored here. On close, the pending operation is cleared only while
        /// no ThoughtDragger drag is active; during a drag it is left in place.
        /// </summary>
        public static void ShowThoughtMenu()
        {
            var menu = CreateMenu();
            FillMenu(null, menu, ThoughtMenuItems, MainWindow.Instance, true, true);
            menu.Closed += (sender, args) =>
            {
                GuiTimer.RunAfter(50, () =>
                {
                    if (MainWindow.ActiveBrain != null && ThoughtDragger.ActiveDrag == null)
                    {
                        MainWindow.ActiveBrain.SetPendingOperation(null);
                    }

                    return false;
                });
            };
            menu.Popup(MainWindow.Instance.Content);
        }

        /// <summary>
        /// Picks a menu from the state of the current plex view. While text is being edited, it
        /// hands off to the editor's spelling menu or context menu at the caret. Otherwise it shows
        /// the thought menu under the selected thought's name box or the node action menu under the
        /// selected link's label box. It shows nothing when none of these apply.
        /// </summary>
        public static void ShowSelectionMenu()
        {
            var plexView = MainWindow.CurrentPlex;

            var layout = plexView.Layout;
            ThoughtNode thoughtNode = null;
            LinkNode linkNode = null;
            List<MenuItemDef> menuItems = null;
            Menu menu = null;
            float x = 0,
                  y = 0;
            Widget anchor = null;

            // Nothing selected and no text editing means there is nothing to offer a menu for.
            if (plexView.HasSelection == false && plexView.IsEditingText == false)
            {
                return;
            }

            if (plexView.IsEditingText)
            {
                var caretRect = plexView.Editor.TextView.GetCaretRect(
                                                                              plexView.Editor.TextView.Caret.Position);

                // The menu point is the horizontal middle and the bottom edge of the caret
                // rectangle, so the menu opens just below the caret.
                x = caretRect.MidX;
                y = caretRect.Bottom;

                var link = plexView.Editor.TextView.GetLinkAt(
                                                                              plexView.Editor.TextView.Caret.Position);

                string word = plexView.Editor.TextView.Document.GetWordAt(
                                                                            plexView.Editor.TextView.Caret.Anchor, out TextPosition wordStart, out TextPosition wordEnd);

                // The spelling menu is used only when the caret is not on a link and the word
                // under the caret anchor is misspelled; a misspelled word inside a link gets the
                // general context menu. The link lookup uses Caret.Position while the word lookup
                // uses Caret.Anchor.
                if (link == null
                    && plexView.Editor.TextView.IsMisspelled(word))
                {
                    plexView.Editor.SpellingMenu.Show(x, y,
                         plexView.Editor.TextView.Caret.Anchor,
                         link,
                         null
                         );
                    return;
                }
                else
                {
                    plexView.Editor.ShowContextMenu(x, y, plexView.Editor.TextView.Caret.Position);
                    return;
                }
            }
            else if (layout.Nodes.SelectedThought != null)
            {
                // The selected thought is cast to BrainEntity to get its Id, so it must be one, or
                // the cast throws. NameBox is then read without a null check, so the node lookup
                // with NodePairFlags.Node1 is expected to find a node for any selected thought.
                layout.Nodes.FindThoughtNode(
                   ((BrainEntity)layout.Nodes.SelectedThought).Id,
                 out thoughtNode,
                 NodePairFlags.Node1);

                menuItems = ThoughtMenuItems;
                x = thoughtNode.NameBox.CenterX;
                y = thoughtNode.NameBox.Bottom;
                anchor = plexView.Canvas;
            }
            else if (layout.Nodes.SelectedLink != null)
            {
                layout.Nodes.FindLinkNode(
                    ((BrainEntity)layout.Nodes.SelectedLink).Id,
                   out linkNode);

                // A selected link gets NodeActionMenuItems, the same list that ShowAddMenu uses,
                // positioned under the link's label box.
                menuItems = NodeActionMenuItems;
                x = linkNode.LabelBox.CenterX;
                y = linkNode.LabelBox.Bottom;
                anchor = plexView.Canvas;
            }
            else
            {
                return;
            }

            // Shared tail for the thought and link cases: x and y are canvas coordinates and
            // anchor is plexView.Canvas. Closing the menu clears the pending operation without the
            // drag check that ShowThoughtMenu makes.
            menu = CreateMenu();
            FillMenu(null, menu, menuItems, MainWindow.Instance, true, true);

            menu.Closed += (sender, args) =>
            {
                GuiTimer.RunAfter(50, () =>
                {
                    if (MainWindow.ActiveBrain != null)
                    {
                        MainWindow.ActiveBrain.SetPendingOperation(null);
                    }

                    return false;
                });
            };
            menu.Popup(anchor, x, y);
        }

        /// <summary>
        /// The content of the current secondary window when one exists, otherwise the main window's
        /// content. Menus shown without an anchor pop up over it.
        /// </summary>
        private static Widget PopupTarget
        {
            get {return SecondaryWindow.Current == null ? MainWindow.Instance.Content : SecondaryWindow.Current.Content; }
        }

        /// <summary>
        /// Registers a Move operation on thoughtId for all node pairs, then copies the brain's
        /// active thought and active parent into PendingSourceId and PendingParentId. All three are
        /// reset when the menu closes. MainWindow.ActiveBrain is used here without a null check, so
        /// it must be set on entry.
        /// </summary>
        public static void ShowMoveMenu(Guid thoughtId)
        {
            var operation = new PendingNodeOperation(thoughtId,
               NodeOperedo.Move, NodePairFlags.All);

            MainWindow.ActiveBrain.SetPendingOperation(operation);

            MainWindow.ActiveBrain.PendingSourceId =
                MainWindow.ActiveBrain.ActiveThoughtId;

            MainWindow.ActiveBrain.PendingParentId =
               MainWindow.ActiveBrain.ActiveParentId;

            var menu = CreateMenu();
            FillMenu(null, menu, MoveMenuItems, MainWindow.Instance, true, true);

            menu.Closed += (sender, args) =>
            {
                GuiTimer.RunAfter(50, () =>
                {
                    if (MainWindow.ActiveBrain != null)
                    {
                        MainWindow.ActiveBrain.SetPendingOperation(null);
                        MainWindow.ActiveBrain.PendingSourceId = null;
                        MainWindow.ActiveBrain.PendingParentId = null;
                    }

                    return false;
                });
            };

            menu.Popup(PopupTarget);
        }

        /// <summary>
        /// Shared placement for the anchored menus. A null anchor falls back to PopupTarget;
        /// otherwise MenuPlacement shows the menu below the anchor. ShowSyncMenu and
        /// ShowAccountMenu repeat the same branch inline.
        /// </summary>
        private static void PopupMenu(Menu menu, Xwt.Widget anchor)
        {
            if (anchor == null)
            {
                menu.Popup(PopupTarget);
            }
            else
            {
                MenuPlacement.ShowBelow(menu, anchor);
            }
        }

         /// <summary>
         /// Like the other anchored Show methods, this one fills its own list, places the menu
         /// through PopupMenu and returns the menu after it is shown. None of these attach a Closed
         /// handler.
         /// </summary>
         public static Menu ShowFileMenu(Xwt.Widget anchor)
        {
            var menu = CreateMenu();
            FillMenu(null, menu, FileMenuItems, MainWindow.Instance, true, true);
            PopupMenu(menu, anchor);
            return menu;
        }

        public static Menu ShowEditMenu(Xwt.Widget anchor)
        {
            var menu = CreateMenu();
            FillMenu(null, menu, EditMenuItems,
                  MainWindow.Instance, true, true);
            PopupMenu(menu, anchor);
            return menu;
        }

        public static Menu ShowViewMenu(Xwt.Widget anchor)
        {
            var menu = CreateMenu();
            FillMenu(null, menu, ViewMenuItems, MainWindow.Instance, true, true);
            PopupMenu(menu, anchor);
            return menu;
        }

        public static Menu ShowToolsMenu(Xwt.Widget anchor)
        {
            var menu = CreateMenu();
            FillMenu(null, menu, ToolsMenuItems, MainWindow.Instance, true, true);
            PopupMenu(menu, anchor);
            return menu;
        }

        public static Menu ShowHelpMenu(Xwt.Widget anchor)
        {
            var menu = CreateMenu();
            FillMenu(null, menu, HelpMenuItems, MainWindow.Instance, true, true);
            PopupMenu(menu, anchor);
            return menu;
        }

        public static Menu ShowThoughtsMenu(Xwt.Widget anchor)
        {
            var menu = CreateMenu();
            FillMenu(null, menu, ThoughtsMenuItems, MainWindow.Instance, true, true);
            PopupMenu(menu, anchor);
            return menu;
        }

        /// <summary>
        /// Sets an Add operation for thoughtId across all node pairs, then delegates to the
        /// parameterless overload, which clears the operation again on close.
        /// </summary>
        public static void ShowAddMenu(Guid thoughtId)
        {
            var operation = new PendingNodeOperation(thoughtId, NodeOperedo.Add, NodePairFlags.All);
            MainWindow.ActiveBrain.SetPendingOperation(operation);
            ShowAddMenu();
        }

        /// <summary>
        /// Can also be called directly when an operation is already pending. The close handler
        /// clears whatever operation the brain holds at that time.
        /// </summary>
        public static Menu ShowAddMenu()
        {
            var menu = CreateMenu();
            FillMenu(null, menu, NodeActionMenuItems, MainWindow.Instance, true, true);
            menu.Closed += (sender, args) =>
            {
                GuiTimer.RunAfter(50, () =>
                {
                    if (MainWindow.ActiveBrain != null)
                    {
                        MainWindow.ActiveBrain.SetPendingOperation(null);
                    }

                    return false;
                });
            };

            menu.Popup(PopupTarget);
            return menu;
        }

        /// <summary>
        /// Clears the pending operation on close even though it never sets one itself, so an
        /// operation registered before this menu opened does not survive it.
        /// </summary>
        public static Menu ShowLinksMenu(Xwt.Widget anchor)
        {
            var menu = CreateMenu();
            FillMenu(null, menu, LinksMenuItems, MainWindow.Instance, true, true);
            menu.Closed += (sender, args) =>
            {
                GuiTimer.RunAfter(50, () =>
                {
                    if (MainWindow.ActiveBrain != null)
                    {
                        MainWindow.ActiveBrain.SetPendingOperation(null);
                    }

                    return false;
                });
            };
            PopupMenu(menu, anchor);
            return menu;
        }

        public static Menu ShowAttachmentsMenu(Xwt.Widget anchor)
        {
            var menu = CreateMenu();
            FillMenu(null, menu, AttachmentsMenuItems, MainWindow.Instance, true, true);
            PopupMenu(menu, anchor);
            return menu;
        }

        /// <summary>
        /// Pops up over PopupTarget with no return value and no close handling.
        /// </summary>
        public static void ShowTagsMenu()
        {
            var menu = CreateMenu();
            FillMenu(null, menu, TagsMenuItems, MainWindow.Instance, true, true);
            menu.Popup(PopupTarget);
        }

         /// <summary>
         /// With excludeFiltered set, a new list is built that leaves out every item whose
         /// CommandId equals the GetString result; otherwise the ShareMenuItems list itself is
         /// passed to FillMenu.
         /// </summary>
         public static Menu ShowShareMenu(Xwt.Widget anchor,bool excludeFiltered )
         {
            var menu = CreateMenu();
            FillMenu(null, menu,
               excludeFiltered ? 
                ShareMenuItems.Where(item => item.CommandId != GetString("¯§±¹¥\u0098\u009E\u0095PukcuF]","")).ToList()
               :ShareMenuItems,

               MainWindow.Instance, true, true);
            PopupMenu(menu, anchor);
            return menu;
        }

        public static void ShowSyncMenu(Xwt.Widget anchor)
        {
            var menu = CreateMenu();
            FillMenu(null, menu, SyncMenuItems,
                  MainWindow.Instance, true, true);

            if (anchor != null)
            {
                MenuPlacement.ShowBelow(menu, anchor);
            }
            else
            {
                menu.Popup(PopupTarget);
            }
        }

        public static void ShowAccountMenu(Xwt.Widget anchor)
        {
            var menu = CreateMenu();
            FillMenu(null, menu, AccountMenuItems,
                MainWindow.Instance, true, true);

            if (anchor != null)
            {
                MenuPlacement.ShowBelow(menu, anchor);
            }
            else
            {
                menu.Popup(PopupTarget);
            }
        }

        public static Menu ShowSearchMenu(Xwt.Widget anchor)
        {
            var menu = CreateMenu();
            FillMenu(null, menu, SearchMenuItems, MainWindow.Instance, true, true);
            PopupMenu(menu, anchor);
            return menu;
        }
        public static Menu ShowNotesMenu(Xwt.Widget anchor)
        {
            var menu = CreateMenu();
            FillMenu(null, menu, NotesMenuItems, MainWindow.Instance, true, true);
            PopupMenu(menu, anchor);
            return menu;     
        }

        /// <summary>
        /// Example: with two extra items, the menu holds those two, then a separator, then the
        /// notes items filled with includeAll false. With a null or empty list, it is filled from
        /// NotesMenuItems alone with includeAll true. The menu pops up at x and y relative to
        /// anchor.
        /// </summary>
        public static Menu ShowNotesContextMenu(Xwt.Widget anchor,
            double x, double y,
            List<MenuItem> extraItems
            )
        {
            var menu = CreateMenu();

            bool includeAll = true;

            if (extraItems != null && extraItems.Count > 0)
            {
                // Clearing first makes the caller's items start the menu, whatever CreateMenu
                // returned.
                menu.Items.Clear();
                foreach (var item in extraItems)
                {
                    menu.Items.Add(item);
                }
                                            
                menu.Items.Add(CreateSeparatorItem());
                includeAll = false;
            }

            FillMenu(null, menu, NotesMenuItems, MainWindow.Instance, true, includeAll);

            menu.Popup(anchor, x, y);
            return menu;
        }
        public static Menu ShowLayoutMenu(Xwt.Widget anchor)
        {
            var menu = CreateMenu();
            FillMenu(null, menu, LayoutMenuItems, MainWindow.Instance, true, true);
            PopupMenu(menu, anchor);
            return menu;
        }

        public static Menu ShowHistoryMenu(Xwt.Widget anchor)
        {
            var menu = CreateMenu();
            FillMenu(null, menu, HistoryMenuItems, MainWindow.Instance, true, true);
            PopupMenu(menu, anchor);
            return menu;
        }

        public static Menu ShowBrainsMenu(Xwt.Widget anchor)
        {
            var menu = CreateMenu();
            FillMenu(null, menu, BrainsMenuItems, MainWindow.Instance, true, true);
            PopupMenu(menu, anchor);
            return menu;
        }

        /// <summary>
        /// Unlike the PopupMenu-based methods, the calendar and timeline menus take explicit x and
        /// y and pass anchor straight to Popup, with no PopupTarget fallback.
        /// </summary>
        public static Menu ShowCalendarMenu(Xwt.Widget anchor, double x, double y)
        {
            var menu = CreateMenu();
          
            FillMenu(null, menu, CalendarMenuItems, MainWindow.Instance, true, true);
           
            menu.Popup(anchor, x, y);

            return menu;
        }

        public static Menu ShowTimelineMenu(Xwt.Widget anchor, double x, double y)
        {
           var menu = CreateMenu();

            FillMenu(null, menu, TimelineMenuItems, MainWindow.Instance, true, true);
            menu.Popup(anchor, x, y);

            return menu;
        }

        public static Menu ShowReportsMenu(Xwt.Widget anchor)
        {
            var menu = CreateMenu();
            FillMenu(null, menu, ReportsMenuItems, MainWindow.Instance, true, true);
            PopupMenu(menu, anchor);
            return menu;
        }

        public static Menu ShowWindowMenu(Xwt.Widget anchor)
        {
            var menu = CreateMenu();
            FillMenu(null, menu, WindowMenuItems, MainWindow.Instance, true, true);
            PopupMenu(menu, anchor);
            return menu;
        }

        /// <summary>
        /// In full screen with AppSettings.HideMenuInFullScreen set, the window's MainMenu is
        /// cleared and null is returned, so callers must handle a null result. Otherwise a
        /// MainMenuBar is filled from MainMenuItems using the given window rather than
        /// MainWindow.Instance, with the fourth FillMenu argument false. With a null window the bar
        /// is built and returned but attached to nothing.
        /// </summary>
        public static Menu CreateMainMenu(MainWindow window)
        {
            if (window != null && window.IsFullScreen &&
                AppSettings.HideMenuInFullScreen)
            {
                window.MainMenu = null;
                return null;
            }
            Menu menu = new MainMenuBar();
            FillMenu(null, menu, MainMenuItems, window, false, true);

            if (window != null)
            {
                window.MainMenu = menu;

                // The application menu is added to window.MainMenu with a title chosen by
                // PlatformMenus.IsMac and passed through GetString. AttachTo comes after it, so
                // the attached menu already contains the application menu.
                PlatformMenus.Current.AddApplicationMenu(window.MainMenu,
                    PlatformMenus.IsMac ? GetString("", "Û\u000F@¨Û\u00A0å?/,") : GetString("", ""));
                PlatformMenus.Current.AttachTo(window);
            }

            return menu;
        }
    }
}
