/*
 * Hosts a tab page whose content is exactly one of three widgets: a brain selector list, a
 * pending-brain placeholder, or an opened BrainView. Choosing a brain in the selector publishes it
 * through BrainOpening.PendingBrain and runs the Open or OpenInNewTab command, while
 * OpenSelectedBrain swaps the selector out for a BrainView. Callbacks on the view's controller
 * keep the tab title and status in step, and these updates are marshalled to the UI thread.
 * Opening may also start a background index rebuild that reports progress in a modal dialog.
 * Several methods cast Parent to BrainTab, so the page must sit inside one.
 */
using System;
using System.Threading.Tasks;
using CalsaVia.Brains;
using CalsaVia.Helper;
using CalsaVia.Wumpus;
using WelreLio.Ui.Dialogs;
using WelreLio.Model;
using ValviDex;
using ValviDex.Windows;
using ValviDex.Windows.Tabs;
using Xwt;

namespace WelreLio.Views
{
    public class WelreLioPage : Xwt.Widget
    {
        public BrainView BrainView { get; private set; }

        public BrainSelector BrainSelector { get; private set; }

        public PendingBrainView PendingView { get; private set; }

        public bool IsLoaded { get; private set; }


        public Guid BrainId { get; private set; }

        /// <summary>
        /// Starts true; ShowPendingBrain and OpenBrain clear it, and ShowsBrain returns its
        /// negation.
        /// </summary>
        private bool showsSelector = true;

        /// <summary>
        /// When showSelector is false, nothing is shown and IsLoaded stays false until
        /// ShowPendingBrain or OpenBrain is called.
        /// </summary>
        public WelreLioPage(Guid brainId, bool showSelector, bool refresh = false)
        {
            BrainId = brainId;
            BackgroundColor = AppColors.PageBackground;
            if (showSelector)
            {
                ShowSelector(brainId, refresh);
            }
        }

        /// <summary>
        /// The old widget is detached from Content before it is disposed, so the page never holds a
        /// disposed child.
        /// </summary>
        void ClearContent()
        {
            if (Content != null)
            {
                var b = Content;
                Content = null;
                b.Dispose();
            }
        }

        /// <summary>
        /// ClearContent disposes the selector, and dropping the reference makes the next
        /// ShowSelector build a fresh one; a null location opens the brain at its default place.
        /// </summary>
        public void OpenSelectedBrain(WelreLio.Model.BrainInfo brain)
        {
            ClearContent();
            BrainSelector = null;
            OpenBrain(brain, null);
            UpdateTitle();
            UpdateBrainStatus(brain.Status);
            CommandManager.Refresh(ParentWindow as MainWindow);
        }

        public void RefreshSelector(Guid brainId)
        {
            // This does nothing while a brain is open, and it needs a BrainSelector to already
            // exist.
            if (BrainView != null) return;
            BrainId = brainId;
            MainWindow.SetCurrentBrain(BrainId);
            BrainSelector.Refresh(true);
        }

        public void ShowSelector(Guid brainId, bool refresh = false)
        {
            showsSelector = true;
            BrainId = brainId;
            MainWindow.SetCurrentBrain(BrainId);
            ClearContent();
            // The selector and its BrainChosen handler are created once and reused on later calls.
            if (BrainSelector == null)
            {
                BrainSelector = new BrainSelector(this);
                BrainSelector.BrainChosen = new Action<WelreLio.Model.BrainInfo>(brain =>
                {
                    // A cloud brain that needs a licence upgrade only gets a message, and no
                    // command runs.
                    if (brain.Status == WelreLio.Model.BrainStatus.Cloud &&
                        AppServices.Licensing.RequiresUpgrade(brain))
                    {
                        AppServices.Dialogs.ShowMessage(
                            global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("\u00a0\u0091\u0088pkv}1d_UR,\u0000#\u0015;\f\u0002\u0014(äüýÿøÒÎÖ", "ýÕÒG\u0081\u008d,"), 0, false),
                            global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("÷¤»¼·º\u0081Å°\u008B`aa_nfN[W'\u0015+!.\n\u000F\u0007\u001D\u001B", "\u00ad\u000e\u0091mÊë"), 1, false)
                        );
                        return;
                    }

                    // PendingBrain is set only while the command runs and is cleared afterwards.
                    BrainOpening.PendingBrain = brain;
                    // With SwapModifierKeys on, holding Command opens a new tab; otherwise Control
                    // does. Without the modifier, the brain opens in the current tab.
                    if (Keyboard.CurrentModifiers.HasFlag(WelreLio.Common.Settings.SwapModifierKeys ? ModifierKeys.Command : ModifierKeys.Control))
                    {
                        CommandManager.Get<BrainCommands.OpenInNewTab>().Execute(new CommandContext(CommandOrigin.BrainList));
                    }
                    else
                    {
                        CommandManager.Get<BrainCommands.Open>().Execute(new CommandContext(CommandOrigin.BrainList));
                    }
                    BrainOpening.PendingBrain = null;
                });
            }
            BrainSelector.Refresh(refresh);
            Content = BrainSelector;
            IsLoaded = true;
            // The selector is installed as Content first, and then any brain view is closed and
            // any pending view is stopped.
            CloseViews();
            // The title is set through Application.Invoke, and the cast needs Parent to be a
            // BrainTab.
            Application.Invoke(() =>
            {
                var b = ((BrainTab)Parent);
                b.Header.Title = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", ">\u0017T¨.~þ«\tIfv"), 0, false);
            }, true);
            // In selector mode the tab shows no brain status.
            UpdateBrainStatus(WelreLio.Model.BrainStatus.None);
        }

        /// <summary>
        /// When a brain is open, only its canvas is laid out, even if a selector reference still
        /// exists.
        /// </summary>
        public void RefreshLayout()
        {
            if (BrainView != null)
            {
                BrainView.Canvas.UpdateLayout();
                return;
            }
            if (BrainSelector != null)
            {
                BrainSelector.List.UpdateLayout();
            }
        }

        public void ShowPendingBrain(Guid brainId)
        {
            showsSelector = false;
            BrainId = brainId;
            // A new pending view is created on every call.
            PendingView = new PendingBrainView(brainId);
            Content = PendingView;
            IsLoaded = true;
        }

        public void OpenBrain
        (
            WelreLio.Model.BrainInfo brain,
            WelreLio.Model.BrainState.Location location = null)
        {
            showsSelector = false;
            // A zero size (not yet laid out) gives Automatic. For example, 1000×700 gives
            // Landscape because 800 > 700, while 800×700 gives Portrait because 640 < 700.
            var orientation = Size.Width == 0 || Size.Height == 0 ? PlexLayout.Orientation.Automatic : (Size.Width * 0.8 > Size.Height ? PlexLayout.Orientation.Landscape : PlexLayout.Orientation.Portrait);
            // Read before the view is built and used only by the Shift check below.
            var hasPaths = MainWindow.GetPaths(brain.Id).Count > 0;
            BrainView = new BrainView(brain, BrainId, location, orientation);
            // The controller reports renames and status changes back to this page through these
            // handlers.
            BrainView.Controller.UpdateTabName = new WelreLio.Model.BrainController.UpdateTabNameHandler(OnTabNameChanged);
            BrainView.Controller.UpdateTabBrainStatus = new WelreLio.Model.BrainController.UpdateTabBrainStatusHandler(UpdateBrainStatus);

            // Initialize runs only after the view has become the page's Content.
            Content = BrainView;
            BrainView.Initialize();
            // Pinning is looked up by the page's BrainId, not by brain.Id.
            if (AppServices.Storage.Get<WelreLio.Model.PinnedBrains>().Contains(BrainId))
                BrainView.IsPinned = true;

            IsLoaded = true;

            // A rebuild starts when the controller asks for one, or when Shift is held and the
            // brain has no paths.
            if (BrainView.Controller.NeedsIndexing() ||
                (Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Shift) && !hasPaths))
            {
                UiTimer.Delay(100, () =>
                {
                    var dialog = new ProgressDialog();
                    dialog.Title = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", "%\u008dåA\u009a¹Wå[·"), 0, false);
                    Label label = new WrappingLabel(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("²\u0094d`|}\u000fjZEDj\t'0\f\u0003\u0007\u001B\u001BÐïðêüÎäÚß§±", "où÷\u0095e\u001c"), 0, false))
                    {
                        Margin = 10,
                        Wrap = WrapMode.Word,
                        WidthRequest = 300,
                        TextAlignment = Alignment.Center
                    };
                    dialog.Content = label;

                    // RebuildIndex runs on a thread-pool task, and TaskLogging records its
                    // exceptions. Each progress report is passed to the UI thread. A current value
                    // of -1 means the rebuild is finished, so the dialog is closed and disposed.
                    // Any other value updates the label from current, total and a localized text
                    // built from message.
                    WelreLio.Diagnostics.TaskLogging.EnableExceptionLogging(Task.Run(() =>
                    {
                        BrainView.Controller.RebuildIndex((current, total, message) =>
                        {
                            Application.Invoke(() =>
                            {
                                if (current == -1)
                                {
                                    dialog.CanClose = true;
                                    dialog.Close();
                                    dialog.Dispose();
                                }
                                else
                                {
                                    label.Text = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", "Ú:ýàÝ"), new string[]
                                    {
                                        current.ToString(Decode("¦ß", "O\u0008è¨[BènE\u0089R")),
                                        total.ToString(Decode("\u000B|", "")),
                                        global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("¹lm\u007FuF\u0006mCN=e", "]¹\u001DÉÀ\u008D") + message, 0, false)
                                    });
                                }
                            }, true);
                        });
                    }));
                    // The task starts before the dialog is shown.
                    dialog.ShowFor(MainWindow.Current);
                    return false;
                });
            }
        }

        /// <summary>
        /// Each character is XORed with (seed + i·7) mod 255, because % binds tighter than ^. The
        /// key must have at least four characters, and an empty text gives an empty string.
        /// </summary>
        private static string Decode(string text, string key)
        {
            // The sum of the first four key characters is cast to char, so it wraps at 16 bits.
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // For example, with seed 100, the character at index 2 is XORed with (100 + 14) %
                // 255 = 114.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Does nothing without a BrainView. Otherwise the title is either the active thought's
        /// name alone or the brain name, a separator and the thought name.
        /// </summary>
        public void UpdateTitle()
        {
            if (BrainView == null) return;
            var controller = BrainView.Controller;
            var header = ((BrainTab)Parent).Header;
            var title = controller.Info.Name;
            var thought = controller.ActiveThought;
            if (AppServices.Options.ShowThoughtNameOnly)
            {
                title = thought.Name;
            }
            else
            {
                title = title + Decode("æ±ô", "Æ¿ûD\u000C") + thought.Name;
            }
            header.Title = title;
        }

        /// <summary>
        /// The rename and title update are queued on the UI thread, and RecentBrains.Save is called
        /// outside that invoke.
        /// </summary>
        void OnTabNameChanged(string name)
        {
            Application.Invoke(() =>
            {
                BrainView.Controller.Info.Name = name;
                UpdateTitle();
            }, true);
            RecentBrains.Save();
        }

        /// <summary>
        /// The status is set on the UI thread and needs Parent to be a BrainTab.
        /// </summary>
        void UpdateBrainStatus(WelreLio.Model.BrainStatus status)
        {
            Application.Invoke(() =>
            {
                ((BrainTab)Parent).Header.Status = status;
            }, true);
        }
        /// <summary>
        /// Setting these to null makes RefreshSelector and RefreshLayout treat the page as having
        /// no open brain.
        /// </summary>
        public void CloseViews() {
            if (BrainView != null) {
                BrainView.Close();
                BrainView = null;
            }
            if (PendingView != null) {
                PendingView.Stop();
                PendingView = null;
            }

        }
        /// <summary>
        /// Also true while the pending view is shown, since ShowPendingBrain clears showsSelector.
        /// </summary>
        public bool ShowsBrain {
            get { return !showsSelector; }
        }
    }
}
