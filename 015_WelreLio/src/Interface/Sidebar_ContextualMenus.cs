/*
 * Builds and pops up the application's context menus. Each method creates a menu with New_Menu,
 * fills it from one item list through fill_menu_item_contextual, and then either pops it up at a
 * widget or point or hands it to AdjustContextMenuToFocusableWidget. Methods given a node or link
 * ID first send a ContextualMenu_Parameters to engine so the menu's commands act on that target.
 * Several attach a Closed handler that, after a 50 ms delay, sends a null parameter to clear the
 * target. Most methods that take a widget also return the menu after showing it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SkiaSharp;
using Xwt;
using static WelreLio.ProgramLanguage_ModFix_EventStart;

namespace WelreLio.Interface
{
    public partial class Sidebar_ContextualMenus
    {
        /// <summary>
        /// Records node_ID as the menu target, marked as coming from the NN tree, before the shared
        /// node menu is built, so the menu's items see that target through engine.
        /// </summary>
        public static void Show_ContextMenu(Guid node_ID)
        {
            ContextualMenu_Parameters p = new ContextualMenu_Parameters(node_ID, ContextualMenu_Parameters.Parameter_Type.Node, ContextualMenu_Parameters.Button_Type.FromNNTree);
            engine.Send(p);
            Show_ContextMenu();
        }

        /// <summary>
        /// Shows the node menu for whatever target engine already holds, so callers that skip the
        /// Guid overload get the previous or no target.
        /// </summary>
        public static void Show_ContextMenu()
        {
            Menu m = New_Menu();
            fill_menu_item_contextual(null, m, _x___x_x_x__xxx_____x_xx, MasterControlHere, true, true);
            if (m is not null)
            {
                m.Closed += delegate
                {
                    // Clearing is scheduled 50 ms after Closed rather than done inside it; the
                    // callback returns false to Global_CS.Scheduler_After_Delay.
                    Global_CS.Scheduler_After_Delay(50, delegate
                    {
                        // The target is cleared only while engine exists and
                        // Engine_Management.Last_NN_Tree_Menu_Closed is null; otherwise the target
                        // sent earlier stays in place.
                        if (engine is not null && Engine_Management.Last_NN_Tree_Menu_Closed is null)
                            engine.Send((ContextualMenu_Parameters)null);
                        return false;
                    });
                };
            }
            // Pops up over the main window's content, not Menu_Host_Widget, so a focused detached
            // window does not change where this menu appears.
            m.Popup(MasterControlHere.Content);
        }

        /// <summary>
        /// Opens a menu from the keyboard for whatever the active view is working on: the notes
        /// editor at its caret, else the selected thought, else the selected link. Nothing appears
        /// when the view neither has focus nor is editing notes, or when nothing is selected.
        /// </summary>
        public static void Show_ContextMenu_For_Selection()
        {
            var view = Active_Plex_View;
            var brain = view.Brain;
            List<ContextualMenu_Item> items;
            float x;
            float y;
            Widget target;
            // A view that is not focused and not editing notes gets no menu.
            if (!view.HasFocus && !view.IsEditingNotes)
                return;
            if (view.IsEditingNotes)
            {
                var editor = view.Notes.Editor;
                // Anchors the menu at the horizontal middle and bottom of the caret rectangle, so
                // it opens just below the caret; a caret rect from (10,20) to (12,36) gives x =
                // 11, y = 36.
                SKRect caret_rect = editor.GetCaretRect(editor.Selection.Caret);
                x = caret_rect.MidX;
                y = caret_rect.Bottom;
                var link = editor.GetLinkAt(editor.Selection.Caret);
                string word = editor.Document.GetWordAt(editor.Selection.WordRange, out _, out _);
                // A misspelled word that is not inside a link gets the spelling menu over that
                // word's range instead of the notes menu; link is passed along but is null on this
                // path.
                if (link is null && editor.IsMisspelled(word))
                {
                    view.Notes.SpellingMenu.Show(x, y, editor.Selection.WordRange, link, null);
                    return;
                }
                // Any other caret position uses the notes' own context menu, so the shared item
                // lists below are never used while editing notes.
                view.Notes.Show_ContextMenu(x, y, editor.Selection.Caret);
                return;
            }
            // A selected thought takes priority over a selected link when both are set.
            if (brain.Selection.SelectedThought is not null)
            {
                // The lookup is told the request came from the keyboard, unlike the FromNNTree
                // source used by the Guid overloads.
                brain.Selection.GetThoughtView(brain.Selection.SelectedThought.Id, out var thought_view, ContextualMenu_Parameters.Button_Type.FromKeyboard);
                items = _x___x_x_x__xxx_____x_xx;
                // The menu opens at the thought view's location on the canvas.
                x = thought_view.Location.X;
                y = thought_view.Location.Y;
                target = view.Canvas;
            }
            else if (brain.Selection.SelectedLink is not null)
            {
                brain.Selection.GetLinkView(brain.Selection.SelectedLink.Id, out var link_view);
                items = _x_xx__xx_xxxx_x_x_x__x_;
                // A link has no single location, so the menu anchors at the midpoint of its view.
                x = link_view.Midpoint.X;
                y = link_view.Midpoint.Y;
                target = view.Canvas;
            }
            else
            {
                return;
            }
            Menu m = New_Menu();
            fill_menu_item_contextual(null, m, items, MasterControlHere, true, true);
            // Unlike Show_ContextMenu, this close handler clears the target without checking
            // Last_NN_Tree_Menu_Closed.
            m.Closed += delegate
            {
                Global_CS.Scheduler_After_Delay(50, delegate
                {
                    if (engine is not null)
                        engine.Send((ContextualMenu_Parameters)null);
                    return false;
                });
            };
            // Pops up relative to the view's canvas at the chosen point rather than at a host
            // widget.
            m.Popup(target, x, y);
        }

        /// <summary>
        /// Picks where unanchored popups appear: the focused detached window's content when there
        /// is one, otherwise the main window's content.
        /// </summary>
        static Widget Menu_Host_Widget
        {
            get
            {
                if (Detached_Windows.Focused_Window is null)
                    return MasterControlHere.Content;
                else
                    return Detached_Windows.Focused_Window.Content;
            }
        }

        /// <summary>
        /// Targets node_ID the same way as Show_ContextMenu(Guid), then fills the sticky-note item
        /// list and pops it up at Menu_Host_Widget.
        /// </summary>
        public static void Show_ContextMenu_Sticky_Note(Guid node_ID)
        {
            ContextualMenu_Parameters p = new ContextualMenu_Parameters(node_ID, ContextualMenu_Parameters.Parameter_Type.Node, ContextualMenu_Parameters.Button_Type.FromNNTree);
            engine.Send(p);

            // Copies the engine's current thought and link selection into the menu-specific IDs;
            // the close callback resets both to null together with the menu target.
            engine.Menu_Thought_ID = engine.Selected_Thought_ID;
            engine.Menu_Link_ID = engine.Selected_Link_ID;

            Menu m = New_Menu();
            fill_menu_item_contextual(null, m, _____xxxxxx_x_xx_xxxxxx, MasterControlHere, true, true);
            if (m is not null)
            {
                m.Closed += delegate
                {
                    Global_CS.Scheduler_After_Delay(50, delegate
                    {
                        if (engine is not null)
                        {
                            engine.Send((ContextualMenu_Parameters)null);
                            engine.Menu_Thought_ID = null;
                            engine.Menu_Link_ID = null;
                        }
                        return false;
                    });
                };
            }
            m.Popup(Menu_Host_Widget);
        }

        /// <summary>
        /// Without a widget the menu pops up at Menu_Host_Widget; with one, ContextManager
        /// positions it relative to that widget.
        /// </summary>
        static void AdjustContextMenuToFocusableWidget(Menu m, Widget w)
        {
            if (w is null)
            {
                m.Popup(Menu_Host_Widget);
            }
            else
            {
                ContextManager.AdjustContextMenuToFocusableWidget(m, w);
            }
        }

        /// <summary>
        /// Same shape as the other widget-anchored builders below: fill from one item list,
        /// position through AdjustContextMenuToFocusableWidget and return the menu. These attach no
        /// Closed handler, so they never send a null target.
        /// </summary>
        public static Menu Show_ContextMenu_Global(Widget w)
        {
            Menu m = New_Menu();
            fill_menu_item_contextual(null, m, ___xxx_x___xxxx_xx__x___, MasterControlHere, true, true);
            AdjustContextMenuToFocusableWidget(m, w);
            return m;
        }

        public static Menu Show_ContextMenu_Node(Widget w)
        {
            Menu m = New_Menu();
            fill_menu_item_contextual(null, m, __xxxx_x_x__xx____x_, MasterControlHere, true, true);
            AdjustContextMenuToFocusableWidget(m, w);
            return m;
        }

        public static Menu Show_ContextMenu_File(Widget w)
        {
            Menu m = New_Menu();
            fill_menu_item_contextual(null, m, __xxxx__x_xx______xx__xx, MasterControlHere, true, true);
            AdjustContextMenuToFocusableWidget(m, w);
            return m;
        }

        public static Menu Show_ContextMenu_Group(Widget w)
        {
            Menu m = New_Menu();
            fill_menu_item_contextual(null, m, _____xx_x_x__x_____xx__, MasterControlHere, true, true);
            AdjustContextMenuToFocusableWidget(m, w);
            return m;
        }

        public static Menu Show_ContextMenu_Tag(Widget w)
        {
            Menu m = New_Menu();
            fill_menu_item_contextual(null, m, _x____xx__xx_xx__xxxxxx, MasterControlHere, true, true);
            AdjustContextMenuToFocusableWidget(m, w);
            return m;
        }

        public static Menu Show_ContextMenu_View(Widget w)
        {
            Menu m = New_Menu();
            fill_menu_item_contextual(null, m, _xx_xxx__x_xxx__xxx_x_, MasterControlHere, true, true);
            AdjustContextMenuToFocusableWidget(m, w);
            return m;
        }

        /// <summary>
        /// Sends node_ID as a Link target before showing the link menu, whose close handler later
        /// clears it.
        /// </summary>
        public static void Show_ContextMenu_Link(Guid node_ID)
        {
            ContextualMenu_Parameters p = new ContextualMenu_Parameters(node_ID, ContextualMenu_Parameters.Parameter_Type.Link, ContextualMenu_Parameters.Button_Type.FromNNTree);
            engine.Send(p);
            Show_ContextMenu_Link();
        }

        /// <summary>
        /// Uses the same item list as a selected link in Show_ContextMenu_For_Selection, and pops
        /// up at Menu_Host_Widget regardless of any widget.
        /// </summary>
        public static Menu Show_ContextMenu_Link()
        {
            Menu m = New_Menu();
            fill_menu_item_contextual(null, m, _x_xx__xx_xxxx_x_x_x__x_, MasterControlHere, true, true);
            m.Closed += delegate
            {
                Global_CS.Scheduler_After_Delay(50, delegate
                {
                    if (engine is not null)
                        engine.Send((ContextualMenu_Parameters)null);
                    return false;
                });
            };
            m.Popup(Menu_Host_Widget);
            return m;
        }

        /// <summary>
        /// The shortcuts menu clears the engine target on close even though it sets none itself.
        /// </summary>
        public static Menu Show_Shortcuts(Widget w)
        {
            Menu m = New_Menu();
            fill_menu_item_contextual(null, m, ___xxxxx___x_x_x___xx_x, MasterControlHere, true, true);
            if (m is not null)
            {
                m.Closed += delegate
                {
                    Global_CS.Scheduler_After_Delay(50, delegate
                    {
                        if (engine is not null)
                            engine.Send((ContextualMenu_Parameters)null);
                        return false;
                    });
                };
            }
            AdjustContextMenuToFocusableWidget(m, w);
            return m;
        }

        public static Menu Show_ContextMenu_NNs(Widget w)
        {
            Menu m = New_Menu();
            fill_menu_item_contextual(null, m, __x__xxxxx_xx___xxx_xx, MasterControlHere, true, true);
            AdjustContextMenuToFocusableWidget(m, w);
            return m;
        }

        /// <summary>
        /// Has no widget parameter and always opens at Menu_Host_Widget, without clearing any
        /// target on close.
        /// </summary>
        public static void Show_ContextMenu_Help()
        {
            Menu m = New_Menu();
            fill_menu_item_contextual(null, m, _xx_x__x_xxxx___xx__, MasterControlHere, true, true);
            m.Popup(Menu_Host_Widget);
        }

        /// <summary>
        /// With hide_command, every item whose Command_ID equals one resource-decoded string is
        /// left out by filtering into a new list; otherwise the shared list is passed as is, so the
        /// shared list is never modified.
        /// </summary>
        public static Menu Show_ContextMenu_NN_Tree_Search(Widget w, bool hide_command)
        {
            Menu m = New_Menu();
            List<ContextualMenu_Item> items = hide_command ? _x_x_xx_xxxx___xxxx_x__x.Where(n => n.Command_ID != Decode_Resource_String("", "¶Àû¦-,y\u0008O\u009A")).ToList() : _x_x_xx_xxxx___xxxx_x__x;
            fill_menu_item_contextual(null, m, items, MasterControlHere, true, true);
            AdjustContextMenuToFocusableWidget(m, w);
            return m;
        }

        /// <summary>
        /// Repeats the null check from AdjustContextMenuToFocusableWidget inline but returns
        /// nothing; Show_Colors below works the same way.
        /// </summary>
        public static void Show_Icons(Widget w)
        {
            Menu m = New_Menu();
            fill_menu_item_contextual(null, m, __x__x__x__xx___x_xxx_xx, MasterControlHere, true, true);
            if (w is not null)
            {
                ContextManager.AdjustContextMenuToFocusableWidget(m, w);
            }
            else
            {
                m.Popup(Menu_Host_Widget);
            }
        }

        public static void Show_Colors(Widget w)
        {
            Menu m = New_Menu();
            fill_menu_item_contextual(null, m, ___x_x_xxx__xxxxx_x_x_xx, MasterControlHere, true, true);
            if (w is not null)
            {
                ContextManager.AdjustContextMenuToFocusableWidget(m, w);
            }
            else
            {
                m.Popup(Menu_Host_Widget);
            }
        }

        public static Menu Show_ContextMenu_Options(Widget w)
        {
            Menu m = New_Menu();
            fill_menu_item_contextual(null, m, __xxxx__xx__xxxxxx_xx__, MasterControlHere, true, true);
            AdjustContextMenuToFocusableWidget(m, w);
            return m;
        }

        public static Menu Show_ContextMenu_NN_Tree(Widget w)
        {
            Menu m = New_Menu();
            fill_menu_item_contextual(null, m, ___xx__x_x_x_xxxx_x_x__x, MasterControlHere, true, true);
            AdjustContextMenuToFocusableWidget(m, w);
            return m;
        }

        // --> NN_Tree ==> Search ===> Filter
        public static Menu Show_ContextMenu_NN_Tree_Search_Filter(Widget w, double x, double y, List<MenuItem> menu_list)
        {
            Menu m = New_Menu();
            bool complete = true;
            if (menu_list is not null && menu_list.Count > 0)
            {
                // Clears any items New_Menu put in the menu so the caller's items lead.
                m.Items.Clear();
                foreach (MenuItem mi in menu_list)
                {
                    m.Items.Add(mi);
                }
                m.Items.Add(Ixlerio_MenuItemSeparator());
                complete = false;
            }
            fill_menu_item_contextual(null, m, ___xx__x_x_x_xxxx_x_x__x, MasterControlHere, true, complete);
            // Pops up at the explicit point on w, skipping AdjustContextMenuToFocusableWidget.
            m.Popup(w, x, y);
            return m;
        }

        public static Menu Show_ContextMenu_Windows(Widget w)
        {
            Menu m = New_Menu();
            fill_menu_item_contextual(null, m, ___x_x__xx__xx__x_x__x, MasterControlHere, true, true);
            AdjustContextMenuToFocusableWidget(m, w);
            return m;
        }

        public static Menu Show_ContextMenu_Tabs(Widget w)
        {
            Menu m = New_Menu();
            fill_menu_item_contextual(null, m, _x_xxxx__xxx___xxxxxxx_x, MasterControlHere, true, true);
            AdjustContextMenuToFocusableWidget(m, w);
            return m;
        }

        public static Menu Show_ContextMenu_Sticky_Notes(Widget w)
        {
            Menu m = New_Menu();
            fill_menu_item_contextual(null, m, _x__x_xx_xx___x________x, MasterControlHere, true, true);
            AdjustContextMenuToFocusableWidget(m, w);
            return m;
        }

        /// <summary>
        /// Canvas and Background menus open at the given point on the widget, so they need no
        /// focusable-widget adjustment and attach no close handler.
        /// </summary>
        public static Menu Show_ContextMenu_Canvas(Widget w, double x, double y)
        {
            Menu m = New_Menu();
            fill_menu_item_contextual(null, m, ______x_x_x_xxxxx__xx__x, MasterControlHere, true, true);
            m.Popup(w, x, y);
            return m;
        }

        public static Menu Show_ContextMenu_Background(Widget w, double x, double y)
        {
            Menu m = New_Menu();
            fill_menu_item_contextual(null, m, _xxx__x_x__x_xx_xxx___x, MasterControlHere, true, true);
            m.Popup(w, x, y);
            return m;
        }

        public static Menu Show_ContextMenu_Attachments(Widget w)
        {
            Menu m = New_Menu();
            fill_menu_item_contextual(null, m, _x__x_x_xxxxxxxx__x__x, MasterControlHere, true, true);
            AdjustContextMenuToFocusableWidget(m, w);
            return m;
        }

        public static Menu Show_ContextMenu_Events(Widget w)
        {
            Menu m = New_Menu();
            fill_menu_item_contextual(null, m, _x____x_x_xxx___xxx___x_, MasterControlHere, true, true);
            AdjustContextMenuToFocusableWidget(m, w);
            return m;
        }
    }
}
