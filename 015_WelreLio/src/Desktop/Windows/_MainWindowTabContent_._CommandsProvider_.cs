/*
 * Defines the main window's View and Window commands, each as a provider class tied to a command
 * id by the MainWindowCommandProvider attribute. Each provider answers enabled, checked or visible
 * queries from the active content, pane, plex, current view or global settings, and DoExecute then
 * acts on those same objects. DoExecute dereferences what CalculateIsEnabled tested without
 * testing again, so it depends on being run only while the command is enabled. Most commands flip
 * a boolean flag, and the checked state reads that flag back. Four Window commands (close tab,
 * close window, duplicate tab and merge all) are disabled while note generation is running or
 * awaiting confirmation.
 */
namespace WelreLio.Desktop.Windows {
    using Xwt;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using WelreLio.Core;
    using WelreLio.Common;


    //********************************
    //********************************
    // The main window commands provider

    [MainWindowCommandProvider("View.OpenInboxInNewTab")]
    public class ViewOpenInboxInNewTab : MainWindowCommandProvider {


        //********************************
        public override bool CalculateIsEnabled(CommandContext context) {
            // Enabled only when there is active content bound to a brain and that brain is not the
            // main brain, so the main brain never gets this command.
            return MainWindow.ActiveContent != null
                && MainWindow.ActiveContent.BrainId != null
                && MainWindow.ActiveContent?.BrainId != BrainManager.Current.MainBrainId;
        }


        //********************************
        protected override void DoExecute(CommandContext context) {
            // Waits 300 when the command came from a keyboard shortcut and 0 otherwise, then
            // focuses the inbox panel of the active content.
            DesktopUtils.Defer(context.Trigger == CommandTrigger.Shortcut ? 300 : 0, () => {
                ((Widget)MainWindow.ActiveContent.GetPanel(Sys.InboxPanel)).SetFocus();
                return false;
            });
        }

    }


    //********************************
    //********************************
    // The main window commands provider

    [MainWindowCommandProvider( "View.OpenInboxFolder" )]
    public class ViewOpenInboxFolder : MainWindowCommandProvider {


        //********************************
        public override bool CalculateIsEnabled(
            CommandContext context ) {
            // Same rule as the inbox tab command: there must be active content with a brain other
            // than the main brain.
            return MainWindow.ActiveContent != null
                && MainWindow.ActiveContent.BrainId != null
                && MainWindow.ActiveContent?.BrainId != BrainManager.Current.MainBrainId;
        }


        //********************************
        protected override void DoExecute( CommandContext context ) {
            // BrainId is read with .Value, which relies on the null check in CalculateIsEnabled
            // having passed.
            var vBrainInboxFolderPath = Sys.Storage.GetBrainLocation( MainWindow.ActiveContent.BrainId.Value ).InboxFolderPath;
            // Creates the inbox folder when it is missing, so OpenPath always receives a directory
            // that exists; CreateDirectory also creates any missing parent folders.
            if( !Directory.Exists( vBrainInboxFolderPath ) ) {
                Directory.CreateDirectory( vBrainInboxFolderPath );
            }
            DesktopUtils.OpenPath( vBrainInboxFolderPath );
        }

    }


    //********************************
    //********************************
    // The main window commands provider

    [MainWindowCommandProvider("View.Outline")]
    public class ViewOutline : MainWindowCommandProvider {


        //********************************
        public override bool CalculateIsEnabled(CommandContext context) {
            // Outline mode needs a map view, so availability is the only enabling condition.
            return IsMapViewAvailable;
        }


        //********************************
        public override bool CalculateIsChecked(CommandContext context) {
            // Checked only while the active plex is actually in Outline mode, so the menu mark
            // follows the real view state.
            return IsMapViewAvailable
                && ActivePlex.ViewState.ViewMode == ViewMode.Outline;
        }


        //********************************
        protected override void DoExecute(CommandContext context) {
            // Switches to Outline at once; the check below may then schedule a switch back.
            ActivePlex.SetViewMode(ViewMode.Outline);
            // When Sys.ViewOutline is false, a delayed task on the active tab restores the Normal
            // view mode after the outline has been shown.
            if (!Sys.ViewOutline) {
                TabTasks.RunDelayed(MainWindow.ActiveContent.ActiveTab, Localization.GetText(DecodeText("", ""), 0, false), 15, () => {
                    ActivePlex.SetViewMode(ViewMode.Normal);
                });
            }
        }


        //********************************
        private static string DecodeText(string text, string key) {
            // Builds a single character key by adding the first four characters of key, so key
            // must have at least four characters.
            char vKey = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] vBuffer = text.ToCharArray();
            for (int i = 0; i < vBuffer.Length; i++)
                vBuffer[i] = (char)(vBuffer[i] ^ ((vKey + i * 7) % 255));
            return new string(vBuffer);
        }
    }


    //********************************
    //********************************
    // The main window commands provider

    [MainWindowCommandProvider("View.Timeline")]
    public class ViewTimeline : MainWindowCommandProvider {


        //********************************
        public override bool CalculateIsEnabled(CommandContext context) {
            // Enabled only when content exists and the command is also visible, so a hidden
            // command can never be enabled.
            return IsContentAvailable

                && CalculateIsVisible( context );
        }


        //********************************
        public override bool CalculateIsChecked(CommandContext context) {
            // Checked state mirrors the active pane's ViewTimeline flag.
            return IsContentAvailable
                && ActivePane.ViewTimeline;
        }


        //********************************
        protected override void DoExecute(CommandContext context) {
            // Flips the flag; each run alternates between showing and hiding the timeline.
            ActivePane.ViewTimeline = !ActivePane.ViewTimeline;
        }

    }


    //********************************
    //********************************
    // The main window commands provider

    [MainWindowCommandProvider("View.RightPanel")]
    public class ViewRightPanel : MainWindowCommandProvider {


        //********************************
        public override bool CalculateIsEnabled(CommandContext context) {
            // Same rule as the timeline command: content must exist and the command must be
            // visible.
            return IsContentAvailable

                && CalculateIsVisible(context);
        }


        //********************************
        public override bool CalculateIsChecked(CommandContext context) {
            // Checked state mirrors the active pane's ViewRightPanel flag.
            return IsContentAvailable
                && ActivePane.ViewRightPanel;
        }


        //********************************
        protected override void DoExecute(CommandContext context) {
            // Each run flips the right panel between shown and hidden.
            ActivePane.ViewRightPanel = !ActivePane.ViewRightPanel;
        }

    }


    //********************************
    //********************************
    // The main window commands provider

    [MainWindowCommandProvider("View.PlexZoomIn")]
    public class ViewPlexZoomIn : MainWindowCommandProvider {

        /// <summary>
        /// Scale factor for one zoom-in step on the plex.
        /// </summary>
        public const float ZoomIn = 1.100000000f; // 110%



        //********************************
        public override bool CalculateIsEnabled(CommandContext context) {
            // Enabled when either the plex or the mind map can be zoomed.
            return CanZoomPlex
                || CanZoomMindMap;
        }


        //********************************
        protected override void DoExecute(CommandContext context) {
            // The plex takes priority: when both can zoom, only the plex is scaled.
            if (CanZoomPlex) {
                ActivePlex.ScaleWheel(ZoomIn);

            } else if (CanZoomMindMap) {
                // Mind map zoom multiplies the current scale, so steps compound, for example 1.0
                // to 1.1 to 1.21.
                CurrentView.Scale *= 1.1f;
            }
        }

    }


    //********************************
    //********************************
    // The main window commands provider

    [MainWindowCommandProvider("View.PlexZoomOut")]
    public class ViewPlexZoomOut : MainWindowCommandProvider {


        //********************************
        public override bool CalculateIsEnabled(CommandContext context) {
            // Same enabling rule as zoom in, so both commands are available together.
            return CanZoomPlex
                || CanZoomMindMap;
        }


        //********************************
        protected override void DoExecute(CommandContext context) {
            // The plex takes priority over the mind map, matching zoom in.
            if (CanZoomPlex) {
                // Uses the inverse of the zoom-in factor, so one zoom in followed by one zoom out
                // returns to the same scale, apart from float rounding.
                ActivePlex.ScaleWheel(1.0f / 1.1f);

            } else if (CanZoomMindMap) {
                // Dividing by 1.1 undoes one zoom-in step, for example 1.21 to 1.1 to 1.0.
                CurrentView.Scale /= 1.1f;
            }
        }

    }


    //********************************
    //********************************
    // The main window commands provider

    [MainWindowCommandProvider("View.PresenationMode")]
    public class ViewPresenationMode : MainWindowCommandProvider {


        //********************************
        public override bool CalculateIsEnabled(CommandContext context) {
            // Enabled whenever there is active content; visibility and checked state use the same
            // null check.
            return MainWindow.ActiveContent != null;
        }


        //********************************
        public override bool CalculateIsVisible(CommandContext context) {
            return MainWindow.ActiveContent != null;
        }


        //********************************
        public override bool CalculateIsChecked(
            CommandContext context ) {
            // Reads PresentationMode only when active content exists, so no content means
            // unchecked.
            return MainWindow.ActiveContent != null && MainWindow.ActiveContent.PresentationMode;
        }


        //********************************
        protected override void DoExecute(
            CommandContext context ) {
            // Flips presentation mode on the active content.
            MainWindow.ActiveContent.PresentationMode = !MainWindow.ActiveContent.PresentationMode;
        }

    }


    //********************************
    //********************************
    // The main window commands provider

    [MainWindowCommandProvider("View.ToggleSiblings")]
    public class ViewToggleSiblings : MainWindowCommandProvider {


        //********************************
        public override bool CalculateIsEnabled(CommandContext context) {
            // Only available with a map view, like the outline command.
            return IsMapViewAvailable;
        }


        //********************************
        protected override void DoExecute(CommandContext context) {
            // Flips the global HideSiblings setting; the loop below then re-lays out every map tab
            // so each one shows the new setting.
            if (Sys.Settings.HideSiblings) {
                Sys.Settings.HideSiblings = false;
            } else {
                Sys.Settings.HideSiblings = true;
            }
            // For each map tab, starts the center node's centering animation and then re-centers
            // the plex on its active thought, so the layout is rebuilt around the thought the user
            // had selected.
            foreach( MapTab vMapTab in MainWindow.Tabs(Guid.Empty) ) {
                ((Plex)vMapTab.Plex).Scene.Layout.CenterNode.AnimateCenter();
                ((Plex)vMapTab.Plex).ReCenter(
                    ((Thought)((Plex)vMapTab.Plex).ActiveThought).Id, false, null );
            }
        }

    }


    //********************************
    //********************************
    // The main window commands provider

    [MainWindowCommandProvider("Window.CloseTab")]
    public class WindowCloseTab : MainWindowCommandProvider {


        //********************************
        public override bool CalculateIsEnabled( CommandContext context ) {
            // Closing is blocked while note generation is running or awaiting confirmation.
            if (NoteGenerator.IsNoteGenerationInProgress || NoteGenerator.IsNoteGenerationPendingConfirmation)
                return false;

            // Enabled when there is a target window or a floating window that can be closed.
            return TargetWindow != null
                || Menus.HasFloatingWindows;
        }


        //********************************
        protected override void DoExecute( CommandContext context ) {
            // A floating window is closed in preference to a tab, so one run closes only one of
            // the two.
            if( Menus.HasFloatingWindows ) {
                Menus.CloseFloatingWindow();
            } else {
                TargetWindow.CloseActiveTab();
            }
        }

    }


    //********************************
    //********************************
    // The main window commands provider

    [MainWindowCommandProvider( "Window.CloseOtherTabs" )]
    public class WindowCloseOtherTabs : MainWindowCommandProvider {


        //********************************
        public override bool CalculateIsEnabled(CommandContext context) {
            // Enabled only with more than one tab, since with a single tab there is nothing else
            // to close.
            return TargetWindow != null
                && TargetWindow.TabStrip.TabCount > 1;
        }


        //********************************
        protected override void DoExecute( CommandContext context ) {
            TargetWindow.CloseOtherTabs();
        }

    }


    //********************************
    //********************************
    // The main window commands provider

    [MainWindowCommandProvider("Window.CloseWindow")]
    public class WindowCloseWindow : MainWindowCommandProvider {

        /// <summary>
        /// Counts as a command the user works with directly only when each brain can have its own
        /// main window.
        /// </summary>
        public override bool IsInDirectUseByTheUser => !GlobalSettings.UseSameMainAppWindowForAllBrains;


        //********************************
        public override bool CalculateIsEnabled( CommandContext context ) {
            // Closing the window is blocked during note generation, like closing a tab.
            if (NoteGenerator.IsNoteGenerationInProgress || NoteGenerator.IsNoteGenerationPendingConfirmation)
                return false;

            return TargetWindow != null;
        }


        //********************************
        protected override void DoExecute( CommandContext context ) {
            TargetWindow.Close();
        }

    }


    //********************************
    //********************************
    // The main window commands provider

    [MainWindowCommandProvider("Window.ContentTab.AttachmentsAsList")]
    public class WindowContentTabAttachmentsAsList : MainWindowCommandProvider {


        //********************************
        public override bool CalculateIsEnabled(CommandContext context) {
            // Enabled whenever content is available; the checked state comes from the global
            // setting alone.
            return IsContentAvailable;
        }


        //********************************
        public override bool CalculateIsChecked(CommandContext context) {
            return Sys.Settings.AttachmentsAsList;
        }


        //********************************
        protected override void DoExecute(CommandContext context) {
            // Flips the global setting and then refreshes the current view's attachments so the
            // new layout shows at once.
            Sys.Settings.AttachmentsAsList = !Sys.Settings.AttachmentsAsList;
            CurrentView.RefreshAttachments();
        }


        //********************************
        public override bool CalculateIsVisible(CommandContext context) {
            // Shown only when advanced menus are turned on.
            return MenuOptions.DisplayAdvancedMenus;
        }

    }


    //********************************
    //********************************
    // The main window commands provider

    [MainWindowCommandProvider("Window.DuplicateTab")]
    public class WindowDuplicateTab : MainWindowCommandProvider {


        //********************************
        public override bool CalculateIsEnabled(CommandContext context) {
            // Duplicating is blocked during note generation and needs at least one tab in the
            // target window.
            if (NoteGenerator.IsNoteGenerationInProgress || NoteGenerator.IsNoteGenerationPendingConfirmation)
                return false;

            return TargetWindow != null
                && TargetWindow.TabStrip.TabCount > 0;
        }


        //********************************
        protected override void DoExecute(CommandContext context) {
            TabItem vTabItem;
            MapTab vMapTab;
            // When the first tab is active, both the tab item and its map tab come from the first
            // tab; otherwise the second tab item is captured together with the window's active map
            // tab.
            if (MainWindow.ActiveContent.TabStrip.IsFirstTabActive) {
                vTabItem = TargetWindow.TabStrip.FirstTab;
                vMapTab = (TargetWindow.TabStrip.FirstTab.Content as MapTabView).MapTab;

            } else {
                vTabItem = TargetWindow.TabStrip.SecondTab;
                vMapTab = TargetWindow.ActiveTab;
            }

            // The new tab starts from a captured copy of the chosen tab's state; the attachments
            // folder is copied from its plex, or left null when there is no map tab.
            var vNewMapTabState = new MapTabState(TabStates.Capture(vTabItem)) {
                AttachmentsFolder = vMapTab == null ? null : ((Plex)vMapTab.Plex).AttachmentsFolder
            };
            TargetWindow.OpenTab(vNewMapTabState);
        }

    }


    //********************************
    //********************************
    // The main window commands provider

    [MainWindowCommandProvider("Window.FocusNotes")]
    public class WindowFocusNotes : MainWindowCommandProvider {


        //********************************
        public override bool CalculateIsEnabled(CommandContext context) {
            return IsContentAvailable;
        }


        //********************************
        protected override void DoExecute(CommandContext context) {
            // Order matters: the main window is shown, the notes are activated, their text is
            // selected, and only then is focus moved into the notes view.
            Menus.ShowMainWindowIfNecessary();
            ActivePane.ActivateNotes();
            ActivePane.NotesEditor.SelectAll();
            ActivePane.NotesView.SetFocus();
        }

    }


    //********************************
    //********************************
    // The main window commands provider

    [MainWindowCommandProvider("Window.FocusSearch")]
    public class WindowFocusSearch : MainWindowCommandProvider {


        //********************************
        public override bool CalculateIsEnabled(CommandContext context) {
            return IsContentAvailable;
        }


        //********************************
        protected override void DoExecute(CommandContext context) {
            // Turns off the notes view's focus grab before the window is shown and focus moves to
            // the search entry.
            ActivePane.NotesView.EnableFocusGrab(false);
            Menus.ShowMainWindowIfNecessary();
            ActivePane.SearchEntry.SetFocus();
        }

    }


    //********************************
    //********************************
    // The main window commands provider

    [MainWindowCommandProvider("Window.HideBrainNameInTab")]
    public class WindowHideBrainNameInTab : MainWindowCommandProvider {


        //********************************
        public override bool CalculateIsChecked(CommandContext context) {
            // Checked state mirrors the global setting, with no enabling condition of its own.
            return Sys.Settings.HideBrainNameInTabTitle;
        }


        //********************************
        protected override void DoExecute(CommandContext context) {
            Sys.Settings.HideBrainNameInTabTitle = !Sys.Settings.HideBrainNameInTabTitle;

            // The setting is global, so every open main window is refreshed, not only the active
            // one.
            foreach (MainWindow vMainWindow in MainWindow.All) {
                // Each tab's title is recomputed first, then the window's tab names are updated,
                // the dock is refreshed and the tab bar is redrawn.
                foreach (TabItem vTabItem in vMainWindow.TabStrip.Dock.Tabs) {
                    (vTabItem.Content as MapTabView).UpdateTitle();
                }
                vMainWindow.TabStrip.UpdateTabNames();
                vMainWindow.TabStrip.Dock.Refresh(null, true);
                vMainWindow.TabBar.QueueDraw();
            }
        }

    }


    //********************************
    //********************************
    // The main window commands provider

    [MainWindowCommandProvider("Window.MergeAll")]
    public class WindowMergeAll : MainWindowCommandProvider {


        //********************************
        public override bool CalculateIsEnabled(CommandContext context) {
            if (NoteGenerator.IsNoteGenerationInProgress || NoteGenerator.IsNoteGenerationPendingConfirmation)
                return false;

            // Merging needs a target window that is not duplicated and at least two open main
            // windows.
            return TargetWindow != null
                && !TargetWindow.IsDuplicated
                && MainWindow.OpenCount > 1;
        }


        //********************************
        protected override void DoExecute(CommandContext context) {
            // Works on a copy of the window list, so iteration is not affected when the set of
            // windows changes as their tabs move out.
            var vAllOtherMainWindows = new List<MainWindow>(MainWindow.All);
            foreach (MainWindow vOtherMainWindow in vAllOtherMainWindows) {
                if (vOtherMainWindow != MainWindow.ActiveContent) {
                    // The tabs are copied too, because ExtractTab takes each tab out of the dock
                    // that is being iterated.
                    var vAllOtherTabItems = new List<TabItem>(vOtherMainWindow.TabStrip.Dock.Tabs);
                    foreach (TabItem vOtherTabItem in vAllOtherTabItems) {
                        // Each tab is detached, removed from its old window, and then added to the
                        // target window in that order.
                        TabItem vDetachedTabItem = vOtherTabItem.Detach();
                        vOtherMainWindow.TabStrip.ExtractTab(vOtherTabItem, true);
                        TargetWindow.AddExtractedTab(vDetachedTabItem);
                    }
                }
            }
        }

    }

}
