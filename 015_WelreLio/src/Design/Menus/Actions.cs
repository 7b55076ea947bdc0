/*
 * Menu commands for window layout and tab cycling are registered by the key in each MenuAction
 * attribute, and each pairs an IsEnabled check with the DoRun body that acts. All of them read
 * static state held on WelreLioAction: IsInit, MainWindow and MainController. The two tab commands
 * first hand the command to a tabbed window from a shown cancellable dialog, and only without one
 * do they cycle the main controller's tab list, wrapping at either end.
 */
using System;

using WelreLio.Services.Design;

using Xwt;

namespace WelreLio.Design.Menus
{
    #region "Window"

    /// <summary>
    /// Swapping panes only makes sense while both panes are visible, so the command is enabled only
    /// after initialisation and while the workspace is in the split state.
    /// </summary>
    [MenuAction("Window.SplitterSwap")]
    public class SplitterSwap : WelreLioAction
    {
        public override bool IsEnabled(MenuActivity activity)
        {
            return WelreLioAction.IsInit && WelreLioAction.MainWindow.Layout.WorkspaceState == WindowLayout.WorkspaceState.Split;
        }

        protected override void DoRun(MenuActivity activity)
        {
            WelreLioAction.MainWindow.Layout.ToggleSplitterSwap();
        }
    }

    [MenuAction("Window.ResetWindow")]
    public class ResetWindow : WelreLioAction
    {
        public override bool IsEnabled(MenuActivity activity) => WelreLioAction.IsInit;
        /// <summary>
        /// Restores the default layout: grip at the midpoint, split workspace, notes panel and
        /// attachment tabs off, and an orientation chosen from the window's shape.
        /// </summary>
        protected override void DoRun(MenuActivity activity)
        {
            // reset main window state
            WelreLioAction.MainWindow.Layout.SplitterGripPositionRatio = 0.5;
            WelreLioAction.MainWindow.Layout.WorkspaceState = WindowLayout.WorkspaceState.Split;
            // Side by side only when width times 0.8 is greater than height: 1000×700 gives 800 >
            // 700, side by side; 800×700 gives 640 < 700, stacked.
            var orientation = WelreLioAction.MainWindow.Bounds.Width * 0.8 > WelreLioAction.MainWindow.Bounds.Height
                ? WindowLayout.SplitterOrientation.SideBySide
                : WindowLayout.SplitterOrientation.Stacked;
            WelreLioAction.MainWindow.Layout.SplitterOrientation = orientation;
            WelreLioAction.MainWindow.ShowNotesPanel = false;
            WelreLioAction.MainWindow.AttachmentTabs = false;
        }
    }

    [MenuAction("Window.NextTab")]
    public class NextTab : WelreLioAction
    {
        /// <summary>
        /// &amp;&amp; binds tighter than ||, so this groups the same way as the explicit
        /// parentheses in PreviousTab: blocked during note generation or its confirmation,
        /// otherwise enabled by a shown dialog or by more than one main tab.
        /// </summary>
        public override bool IsEnabled(MenuActivity activity) => !ViewService.IsNoteGenerationInProgress && !ViewService.IsNoteGenerationPendingConfirmation && (Dialog.CancellableDialog.IsDialogShown || WelreLioAction.MainController != null && WelreLioAction.MainController.ViewModel.MainTabs.TabList.Count > 1);
        protected override void DoRun(MenuActivity activity)
        {
            var tabbedWindow = Dialog.CancellableDialog.GetShownTabbedWindow();
            if (tabbedWindow != null)
            {
                tabbedWindow.SelectNextTabIfAny();
                return;
            }
            var tabList = WelreLioAction.MainController.ViewModel.MainTabs.TabList;
            var tab = WelreLioAction.MainController.ViewModel.ActiveTab;
            // Guards the indexing below against an empty list.
            if (tabList.Count == 0)
                return;
            // Wraps to the first tab. Last of 3 (index 2) gives 0; index 0 gives 1; an active tab
            // missing from the list gives IndexOf −1, which is below Count−1, so 0.
            int nextTabIndex = 0;
            if (tabList.IndexOf(tab) < tabList.Count - 1)
                nextTabIndex = tabList.IndexOf(tab) + 1;
            WelreLioAction.MainController.ViewModel.ActiveTab = tabList[nextTabIndex];
        }
    }

    [MenuAction("Window.PreviousTab")]
    public class PreviousTab : WelreLioAction
    {
        public override bool IsEnabled(MenuActivity activity) => !ViewService.IsNoteGenerationInProgress && !ViewService.IsNoteGenerationPendingConfirmation && (Dialog.CancellableDialog.IsDialogShown || (WelreLioAction.MainController != null && WelreLioAction.MainController.ViewModel.MainTabs.TabList.Count > 1));
        protected override void DoRun(MenuActivity activity)
        {
            var tabbedWindow = Dialog.CancellableDialog.GetShownTabbedWindow();
            if (tabbedWindow != null)
            {
                tabbedWindow.SelectPreviousTabIfAny();
                return;
            }
            var tabList = WelreLioAction.MainController.ViewModel.MainTabs.TabList;
            var tab = WelreLioAction.MainController.ViewModel.ActiveTab;
            if (tabList.Count == 0)
                return;

            // Wraps to the last tab. Index 0 of 3 gives 2; index 2 gives 1; a missing active tab
            // (−1) is not above 0, so it also gives the last tab.
            int nextTabIndex = tabList.Count - 1;
            if (tabList.IndexOf(tab) > 0)
                nextTabIndex = tabList.IndexOf(tab) - 1;
            WelreLioAction.MainController.ViewModel.ActiveTab = tabList[nextTabIndex];
        }
    }

    #endregion

}
