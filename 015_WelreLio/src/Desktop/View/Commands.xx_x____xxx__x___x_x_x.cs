/*
 * View-menu commands, each a BaseInboxViewCommand subclass tagged with a ViewCommand identifier,
 * which override CanExecute, IsChecked, IsEnabled, IsVisible or IsAvailable as needed and do their
 * work in ExecuteAction. Most act either on the inbox through BrainMainWindow.Inbox or on the main
 * window's view mode through MainWindow.MindMapMode, and read shared state from Session. The two
 * sort commands write Session.Settings.ListSortMode and then re-index, re-sort and redraw the
 * inbox, in that order. Their IsChecked methods read that same setting. Five classes carry an
 * identical private Decode helper that turns a stored string into a title suffix or resource key.
 * The view-mode switches outside compact view show a hint whose action returns the window to
 * Normal mode.
 */
using System;
using Xwt;
using WelreLio.Common;
using WelreLio.Views;

namespace WelreLio.Desktop.View
{
    [ViewCommand("View.RefreshBrainsList")]
    public class RefreshBrainsListCommand : BaseInboxViewCommand
    {
        public override bool CanExecute(CommandParameter param)
        {
            return true;
        }

        protected override void ExecuteAction(CommandParameter param)
        {
            // The null-conditional makes this a no-op when no inbox exists, which is why
            // CanExecute can return true unconditionally.
            BrainMainWindow.Inbox?.RefreshInboxByCommand(false);
        }
    }

    [ViewCommand("View.SortBrainsByName")]
    public class SortBrainsByNameCommand : BaseInboxViewCommand
    {
        /// <summary>
        /// Each character of text is XORed with (b + i * 7) % 255, where b is the sum of the first
        /// four characters of codeString truncated to a char. For example, if b were 10, characters
        /// 0, 1 and 2 would be XORed with 10, 17 and 24. codeString needs at least four characters
        /// or indexing throws, and characters after the fourth are ignored. An empty text gives an
        /// empty result, and decoding twice with the same key restores the input.
        /// </summary>
        private static string Decode(string text, string codeString)
        {
            char b = (char)(codeString[0] + codeString[1] + codeString[2] + codeString[3]);
            char[] chArr = text.ToCharArray();
            for (int i = 0; i < chArr.Length; i++)
            {
                chArr[i] = (char)(chArr[i] ^ ((b + i * 7) % 255));
            }

            return new string(chArr);
        }

        /// <summary>
        /// Computed on every read: the base title with the decoded suffix appended.
        /// </summary>
        public override string Title => base.Title + Decode("ñÓ¯¬¦¸º", "\u0089QS\u0085'wÈOB\u0010¡Obáj");

        public override bool CanExecute(CommandParameter param)
        {
            return true;
        }

        protected override void ExecuteAction(CommandParameter param)
        {
            if (BrainMainWindow.Inbox != null)
            {
                // The mode is stored before the inbox work. Because ListSortMode is a single
                // setting, this command and SortBrainsByDateCommand can never both report
                // IsChecked as true.
                Session.Settings.ListSortMode = ThoughtsListSortMode.SortedByName;
                BrainMainWindow.Inbox.IndexOrganizer();
                BrainMainWindow.Inbox.ResortThoughts();
                BrainMainWindow.Inbox.RefreshInbox();
            }
        }

        /// <summary>
        /// The checked state comes only from the shared setting, so it stays correct even when no
        /// inbox is open.
        /// </summary>
        public override bool IsChecked(CommandParameter param)
        {
            return Session.Settings.ListSortMode == ThoughtsListSortMode.SortedByName;
        }

    }

    [ViewCommand("View.SortBrainsByDate")]
    public class SortBrainsByDateCommand : BaseInboxViewCommand
    {
        /// <summary>
        /// Same algorithm as SortBrainsByNameCommand.Decode.
        /// </summary>
        private static string Decode(string text, string codeString)
        {
            char b = (char)(codeString[0] + codeString[1] + codeString[2] + codeString[3]);
            char[] chArr = text.ToCharArray();
            for (int i = 0; i < chArr.Length; i++)
            {
                chArr[i] = (char)(chArr[i] ^ ((b + i * 7) % 255));
            }

            return new string(chArr);
        }

        public override string Title => base.Title + Decode("Éû÷ÄÎÀÒ", ",Fá76");

        public override bool CanExecute(CommandParameter param)
        {
            return true;
        }

        protected override void ExecuteAction(CommandParameter param)
        {
            if (BrainMainWindow.Inbox != null)
            {
                // Mirrors SortBrainsByNameCommand.ExecuteAction with SortedByDate; the three inbox
                // calls run in the same order.
                Session.Settings.ListSortMode = ThoughtsListSortMode.SortedByDate;
                BrainMainWindow.Inbox.IndexOrganizer();
                BrainMainWindow.Inbox.ResortThoughts();
                BrainMainWindow.Inbox.RefreshInbox();
            }
        }
        public override bool IsChecked(CommandParameter param)
        {
            return Session.Settings.ListSortMode == ThoughtsListSortMode.SortedByDate;
        }


    }


    [ViewCommand("View.CollapseAll")]
    public class CollapseAllCommand : BaseInboxViewCommand
    {

        public override bool CanExecute(CommandParameter param)
        {
            // The && short-circuits, so MainWindow is not touched when there is no main window.
            return (HasMainWindow && MainWindow.IsReadToWork());
        }

        protected override void ExecuteAction(CommandParameter param)
        {
            MainWindow.ReInitListSize();
        }
    }

    [ViewCommand("View.ExpandAll")]
    public class ExpandAllCommand : BaseInboxViewCommand
    {
        /// <summary>
        /// Same algorithm as SortBrainsByNameCommand.Decode; here it produces the resource key for
        /// the hint.
        /// </summary>
        private static string Decode(string text, string codeString)
        {
            char b = (char)(codeString[0] + codeString[1] + codeString[2] + codeString[3]);
            char[] chArr = text.ToCharArray();
            for (int i = 0; i < chArr.Length; i++)
            {
                chArr[i] = (char)(chArr[i] ^ ((b + i * 7) % 255));
            }

            return new string(chArr);
        }

        public override bool CanExecute(CommandParameter param)
        {
            // Expanding is offered in every view mode except NotebookLine.
            return (HasMainWindow && MainWindow.MainBrainView.ViewMode != MainBrainView.MainBrainViewMode.NotebookLine);
        }

        protected override void ExecuteAction(CommandParameter param)
        {
            MainWindow.ExpandAll();
            // The mode is tested after ExpandAll runs, so it reflects the mode ExpandAll leaves
            // behind rather than the one CanExecute saw.
            if (!Session.CompactView && MainWindow.MainBrainView.ViewMode == MainBrainView.MainBrainViewMode.NotebookLine)
            {
                // The hint is anchored to the view-mode button and its text is looked up by the
                // decoded key. 0, false and 15 are passed through unchanged, and the delegate
                // switches back to Normal mode when the hint invokes it.
                ThoughtViewCommandExecute.ShowViewModesEmphasizedHint(
                    BrainMainWindow.Current.ViewModeButton,
                    ResourceStringProvider.GetString(Decode("¡\u009C\u0090\u0099Ao{mIH@\u001B}'<06<\u0003\t8\u001AûæåãíìÂãÈ®", "¯÷-\u0013¿o±Å\u000E-Ìs]ð"), 0, false),
                    15,
                    new System.Action(delegate()
                    {
                        MainWindow.MindMapMode(MainBrainView.MainBrainViewMode.Normal);
                    }));
            }
      
        }
    }

    [ViewCommand("View.Expanded")]
    public class ExpandedViewCommand : BaseInboxViewCommand
    {
        private static string Decode(string text, string codeString)
        {
            char b = (char)(codeString[0] + codeString[1] + codeString[2] + codeString[3]);
            char[] chArr = text.ToCharArray();
            for (int i = 0; i < chArr.Length; i++)
            {
                chArr[i] = (char)(chArr[i] ^ ((b + i * 7) % 255));
            }

            return new string(chArr);
        }

        public override bool CanExecute(CommandParameter param)
        {
            // IsEnabled, IsVisible and IsAvailable track only IsProductActive, so with an active
            // product but no main window the command can be shown and enabled yet not executable.
            return Session.IsProductActive && HasMainWindow;
        }

        public override bool IsEnabled(CommandParameter param)
        {
            return Session.IsProductActive;
        }

        public override bool IsVisible => Session.IsProductActive;

        public override bool IsAvailable => Session.IsProductActive;

        public override bool IsChecked(CommandParameter param)
        {
            // Checked only while the main view is in OtMm mode; Normal and Mindmap have their own
            // checked commands.
            return (HasMainWindow && MainWindow.MainBrainView.ViewMode == MainBrainView.MainBrainViewMode.OtMm);
        }

        protected override void ExecuteAction(CommandParameter param)
        {
            // The mode switches first; the hint, which offers a way back to Normal, follows only
            // outside compact view.
            MainWindow.MindMapMode(MainBrainView.MainBrainViewMode.OtMm);
            if (!Session.CompactView)
            {
                ThoughtViewCommandExecute.ShowViewModesEmphasizedHint(BrainMainWindow.Current.ViewModeButton, ResourceStringProvider.GetString(Decode("\u0096Ê¢¡§£XTSCJWVQêò¥ÀåÝà×Çª¼~uvbayc¾¿", "\u0004\u000Bq\u0087´Xû#Ð"), 0, false), 15, new System.Action(delegate()
                {
                    MainWindow.MindMapMode(MainBrainView.MainBrainViewMode.Normal);
                }));
            }
        }
    }

    [ViewCommand("View.FullScreen")]
    public class FullScreenCommand : BaseInboxViewCommand
    {
        public override bool IsChecked(CommandParameter param)
        {
            // The checked state is read straight from the Xwt window state, so it follows
            // fullscreen changes made by any means.
            return BrainMainWindow.Current.WindowState == Xwt.WindowState.FullScreen;
        }

        public override bool CanExecute(CommandParameter param)
        {
            // CanExecute, IsVisible and IsAvailable all depend on the same platform flag;
            // IsEnabled is left to the base class.
            return PlatformInfo.CanToggleFullscreen;
        }

        public override bool IsVisible
        {
            get { return PlatformInfo.CanToggleFullscreen; }
        }

        public override bool IsAvailable
        {
            get { return PlatformInfo.CanToggleFullscreen; }
        }

        protected override void ExecuteAction(CommandParameter param)
        {
            // The window service does the toggling, and IsChecked reflects the result on its next
            // read.
            Session.WindowService.ToggleFullscreen(BrainMainWindow.Current);
        }
    }

    [ViewCommand("View.Mindmap")]
    public class MindmapViewCommand : BaseInboxViewCommand
    {
        private static string Decode(string text, string codeString)
        {
            char b = (char)(codeString[0] + codeString[1] + codeString[2] + codeString[3]);
            char[] chArr = text.ToCharArray();
            for (int i = 0; i < chArr.Length; i++)
            {
                chArr[i] = (char)(chArr[i] ^ ((b + i * 7) % 255));
            }

            return new string(chArr);
        }

        public override bool CanExecute(CommandParameter param)
        {
            return HasMainWindow;
        }


        public override bool IsChecked(CommandParameter param)
        {
             // True only in Mindmap mode, which keeps this command's check mark apart from
             // NormalViewCommand's.
             return (HasMainWindow && MainWindow.MainBrainView.ViewMode == MainBrainView.MainBrainViewMode.Mindmap);
        }

        protected override void ExecuteAction(CommandParameter param)
        {
            MainWindow.MindMapMode(MainBrainView.MainBrainViewMode.Mindmap);
            if (!Session.CompactView)
            {
                ThoughtViewCommandExecute.ShowViewModesEmphasizedHint(BrainMainWindow.Current.ViewModeButton, ResourceStringProvider.GetString(Decode("ËæþÇìÔÞÊ¬£½ô\u00A0\u008C\u0099\u0097\u0093fiwV@Q@CI7\u0002<\t\u0012\u0008", "C\u008CÐì\u0087úS\u000BÃiF"), 0, false), 15, new System.Action(delegate()
                {
                    MainWindow.MindMapMode(MainBrainView.MainBrainViewMode.Normal);
                }));
            }
        }
    }

    [ViewCommand("View.NewContentWindow")]
    public class NewContentWindowCommand : BaseInboxViewCommand
    {
        /// <summary>
        /// Evaluated once, when the type is initialised: true only when the entry assembly's major
        /// version is 0. All four gates below return it, so in any other build the command is
        /// hidden and disabled.
        /// </summary>
        private static readonly bool IsDevelopmentBuild =
            System.Reflection.Assembly.GetEntryAssembly().GetName().Version.Major == 0;

        protected override void ExecuteAction(CommandParameter param)
        {
            // The new window receives the active view's current mode as a string and that view's
            // ThoughtsMap.
            var thoughtWindow = new ThoughtWindow(BrainMainWindow.ActiveView.CurrentViewModeAsString, BrainMainWindow.ActiveView.ThoughtsView.ThoughtsMap);
            thoughtWindow.Show();
        }

        public override bool IsEnabled(CommandParameter param)
        {
            return IsDevelopmentBuild;
        }

        public override bool IsVisible
        {
            get { return IsDevelopmentBuild; }
        }

        public override bool IsAvailable
        {
            get { return IsDevelopmentBuild; }
        }

        public override bool CanExecute(CommandParameter param)
        {
            return IsDevelopmentBuild;
        }
    }

    [ViewCommand("View.Normal")]
    public class NormalViewCommand : BaseInboxViewCommand
    {
        public override bool CanExecute(CommandParameter param)
        {
            return HasMainWindow;
        }

        public override bool IsChecked(CommandParameter param)
        {
            // NotebookLine also counts as Normal here, so in that mode the Normal entry shows as
            // checked.
            return (HasMainWindow &&
                    (MainWindow.MainBrainView.ViewMode == MainBrainView.MainBrainViewMode.Normal ||
                     MainWindow.MainBrainView.ViewMode == MainBrainView.MainBrainViewMode.NotebookLine));
        }
        protected override void ExecuteAction(CommandParameter param)
        {
            MainWindow.MindMapMode(MainBrainView.MainBrainViewMode.Normal);
        }
    }

    [ViewCommand("View.OpenInbox")]
    public class OpenInboxCommand : BaseInboxViewCommand
    {
        public override bool CanExecute(CommandParameter param)
        {
            // Returns false when there is no window or no last-clicked id. Otherwise it is true
            // only if that id differs from ThoughtsProvider.R.InboxThoughtId.
            var thoughtId = BrainMainWindow.Current?.LastClickedThoughtId;
            if (thoughtId != null)
            {
                return BrainMainWindow.Current?.LastClickedThoughtId != ThoughtsProvider.R.InboxThoughtId;
            }

            return false;
        }

        /// <summary>
        /// Runs in order: ensure the tray icon, hand the thought to the handler if its data loads,
        /// show a TrayWin at the top-right of the working area, then tell the data provider the
        /// window is open.
        /// </summary>
        protected override void ExecuteAction(CommandParameter param)
        {
            TrayHelper.AddToTrayIfHidden();
            // LastClickedThoughtId must be non-null here, because .Value throws
            // InvalidOperationException otherwise; CanExecute checks this.
            var thoughtData = Session.DataProvider.GetLiteThoughtData(BrainMainWindow.Current.LastClickedThoughtId.Value);
            if (thoughtData != null)
            {
                Session.ThoughtHandler.HandleThought(BrainMainWindow.Current.LastClickedThoughtId.Value, thoughtData.Context,null,null,null,null);
            }
            // The tray window is created even when thoughtData was null and the handler was
            // skipped.
            var w = BrainMainWindow.Current.Window;
            var win = new TrayWin(w,BrainMainWindow.Current.LastClickedThoughtId.Value);
            var rect = Session.WindowService.GetAllWorkingArea(w);
            // The window is right-aligned and offset from the top; for example, a working area
            // with Right 1920 and a win.Width of 400 puts it at x 1520, with y at rect.Top plus
            // TrayLayout.TopOffset.
            var point = new Point(rect.Right - win.Width, rect.Top + TrayLayout.TopOffset);
            win.Location = point;
            win.Show();
            // Present follows Show so the new window is brought to the front once it is visible.
            win.Present();
            Session.DataProvider.OpenWindow(BrainMainWindow.Current.LastClickedThoughtId.Value);
        }
    }
}
