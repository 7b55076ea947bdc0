/*
 * Hosts one of three views inside a tab: a brain chooser, an open brain view or a download view,
 * and swaps them in by replacing Content. ShowBrainChooser sets the active brain, disposes the
 * current content, reuses or lazily builds the chooser, then closes any brain or download view and
 * resets the tab header. OpenBrain disposes the chooser and goes through ShowBrain, which builds a
 * brain view wired to the header and can start a background search index rebuild with a progress
 * dialog. BrainId, showingChooser and the three view properties are the shared state every path
 * reads or resets.
 */
using System;
using WelreLio.Core;
using WelreLio.Common;
using WelreLio.Diagnostics;

namespace WelreLio.Desktop
{
    public class BrainTabContent : Xwt.Widget
    {
        /// <summary>
        /// A non-null BrainView means a brain is displayed; FocusContent, RefreshChooser and
        /// UpdateTabName test it first.
        /// </summary>
        public BrainViewWidget BrainView { get; private set; }
        public BrainChooserWidget BrainChooser { get; private set; }
        public BrainDownloadWidget DownloadView { get; private set; }

        /// <summary>
        /// Set to true by ShowBrainChooser, ShowDownload and ShowBrain, and never reset to false
        /// here.
        /// </summary>
        public bool IsInitialized { get; private set; }
        public Guid BrainId { get; private set; }
        /// <summary>
        /// Starts true, so IsShowingBrain stays false until ShowBrain or ShowDownload runs.
        /// </summary>
        bool showingChooser = true;

        /// <summary>
        /// When showChooser is false nothing is shown and IsInitialized stays false until the
        /// caller picks a view.
        /// </summary>
        public BrainTabContent(Guid brainId,
                               bool showChooser,
                               bool refresh = false)
        {
            BrainId = brainId;

            BackgroundColor = Theme.WindowBackground;

            if (showChooser)
            {
                ShowBrainChooser(brainId, refresh);
            }
        }

        /// <summary>
        /// Content is cleared before the old widget is disposed, so the tab never holds a disposed
        /// child.
        /// </summary>
        void DisposeContent()
        {
            if (Content != null)
            {
                var oldContent = Content;
                Content = null;
                oldContent.Dispose();
            }
        }

        /// <summary>
        /// The chooser reference is dropped after its widget is disposed, so a later
        /// ShowBrainChooser builds a fresh one; ShowBrain must precede UpdateTabName, which returns
        /// early while BrainView is null.
        /// </summary>
        public void OpenBrain(BrainInfo brain)
        {
            DisposeContent();

            BrainChooser = null;

            ShowBrain(brain);

            UpdateTabName();

            UpdateTabStatus(brain.Status);
            Messenger.NotifyBrainOpened(ParentWindow as MainWindow);
        }

        /// <summary>
        /// Does nothing while a brain view is open; otherwise it relies on BrainChooser having been
        /// created by ShowBrainChooser.
        /// </summary>
        public void RefreshChooser(Guid brainId)
        {
            if (BrainView != null) return;

            BrainId = brainId;

            MainWindow.SetActiveBrain(BrainId);

            BrainChooser.Refresh(true);
        }

        /// <summary>
        /// The chooser is built once and then reused across calls, so its BrainSelected handler is
        /// attached only on creation.
        /// </summary>
        public void ShowBrainChooser(Guid brainId, 
                                     bool refresh = false)
        {
            showingChooser = true;
            BrainId = brainId;

            MainWindow.SetActiveBrain(BrainId);

            DisposeContent();

            if (BrainChooser == null)
            {
                BrainChooser = new BrainChooserWidget(this);
                BrainChooser.BrainSelected = selectedBrain =>
                {
                    // A file-based brain that the guard blocks gets a warning dialog and is not
                    // opened.
                    if (selectedBrain.Status == BrainStatus.File &&
                        App.BrainGuard.IsBlocked(selectedBrain))
                    {
                        App.Dialogs.ShowWarning(

                            Localization
                                .Get(Decode("ô¥´½´»\u0086Ä³\u008Aan`\\oaOXVX\u0014( )\u000B\u000C\u0006\u0012\u001A", "\u0011é\u0081==*/"), 0, false),

                            Localization
                                .Get(Decode("ÉîáêÁÀË\u009Bþ±«¸¶\u0096\u0095¯\u0091\u0092mmC}kTDQM'-",
                                   "\u00023rÜÞ®Îi4"), 1, false));

                        return;
                    }


                    // The selected brain is visible through PendingBrain only while the event
                    // below is published, and is cleared right after.
                    BrainOpenContext.PendingBrain = selectedBrain;

                    // Holding Command on macOS or Control elsewhere opens the brain in a new tab
                    // instead of this one.
                    if (Xwt.Keyboard.CurrentModifiers.HasFlag(

                        Platform.IsMac ?
                            Xwt.ModifierKeys.Command :
                            Xwt.ModifierKeys.Control
                        ))
                    {
                        Messenger.GetEvent<BrainEvents.OpenInNewTab>().Publish(new BrainEventArgs(ActiveBrain.BrainId));
                    }
                    else
                    {
                        Messenger.GetEvent<BrainEvents.Open>().Publish(new BrainEventArgs(ActiveBrain.BrainId));
                    }

                    BrainOpenContext.PendingBrain = null;
                };
            }

            // The chooser is refreshed before it becomes the content; refresh is passed through
            // from the caller.
            BrainChooser.Refresh(refresh);
            Content = BrainChooser;
            IsInitialized = true;

            // Closing the brain view and cancelling the download, then nulling both, makes
            // FocusContent and RefreshChooser treat this tab as a chooser.
            CloseViews();

            // The header title is set on the UI thread; Parent must be a BrainTab for this cast to
            // work.
            Xwt.Application.Invoke(() => { (Parent as BrainTab).Header.Title = Localization.GetText(Decode(";òæçûÐÊÙÅ\u0096ý´¬½µ\u0091", "2æøg«tJ\u0081\u0019|ÍBw;"), 0, false); }, true);


            UpdateTabStatus(BrainStatus.None);
        }

        /// <summary>
        /// A brain view's search bar takes priority over the chooser's.
        /// </summary>
        public void FocusContent()
        {
            if (BrainView != null)
            {
                BrainView.SearchBar.Activate();
                return;
            }

            if (BrainChooser != null)
            {
                BrainChooser.SearchBar.Activate();
            }
        }

        /// <summary>
        /// Replaces the content with a new download widget for brainId and marks the tab as not
        /// showing the chooser.
        /// </summary>
        public void ShowDownload(Guid brainId)
        {
            showingChooser = false;
            BrainId = brainId;
            DownloadView =
                new BrainDownloadWidget(brainId);
            Content       = DownloadView;
            IsInitialized = true;
        }

        public void ShowBrain(BrainInfo brain, ViewHistory.Entry restoreState = null)
        {
            showingChooser = false;

            PlexSettings.LayoutDirection direction;

            // A zero size means the widget has no layout yet, so Auto is used; otherwise 1000x700
            // gives 800 > 700 and Left, while 800x700 gives 640 < 700 and Up.
            if (Size.Width == 0 || Size.Height == 0)
                direction = PlexSettings.LayoutDirection.Auto;
            else
                direction = Size.Width * .8 > Size.Height ? 
                    PlexSettings.LayoutDirection.Left: 
                    PlexSettings.LayoutDirection.Up;

            // Counted before this tab's view is built; it limits the Shift-triggered rebuild to a
            // brain that no other tab has open.
            var hasOtherTabs = MainWindow.GetTabsForBrain(brain.Id).Count > 0; 

            BrainView = new BrainViewWidget(

                                   brain,
                                   BrainId, restoreState, direction
                               );

            // Renames and status changes from the controller are routed to this tab's header; both
            // handlers are wired before Load is called.
            BrainView.Controller.TabNameChanged =
                                      OnBrainRenamed;
            BrainView.Controller.TabStatusChanged =
                                           UpdateTabStatus;

            Content = BrainView;

            BrainView.Load();
            // The read-only flag is applied after Load, for brains listed in the ReadOnlyBrains
            // service.
            if (App.Services.Get<ReadOnlyBrains>().Contains(BrainId))
                BrainView.IsReadOnly = true;

            IsInitialized = true;

            // A rebuild starts when the controller asks for one, or when Shift is held and no
            // other tab shows this brain.
            if (BrainView.Controller.NeedsIndexRebuild() ||
               (Xwt.Keyboard.CurrentModifiers.HasFlag(Xwt.ModifierKeys
                                                       .Shift) && !hasOtherTabs))
            {
                // The dialog and rebuild are scheduled 100 ms later through UiTimer rather than
                // run inside ShowBrain.
                UiTimer.TimeoutInvoke(100,
                                      delegate

                                      {
                                          var progressDialog =
                                              new
                                                  ProgressDialog
                                                  ();
                                          progressDialog.Title =

                                              Localization
                                                  .Get(Decode("\r962\n\u000B]8ôûö¸ÛÍÙÁÍ\u0095´«\u0085®\u0086\u009A\u0090\u008Aasgzr", "\u000F\u0093¼é="), 0, false);

                                          var progressLabel =
                                              new WrappingLabel(

                                                                Localization
                                                                    .Get(Decode("", "v\u0093F!\u0018DV"), 0, false))

                                              {
                                                  Margin    =
                                                      10,
                                                  Wrap = Xwt.WrapMode.Word,
                                                  WidthRequest                   =
                                                      300,
                                                  TextAlignment =
                                                      Xwt
                                                          .Alignment.Center
                                              };

                                          progressDialog.
                                              Content = progressLabel;

                                          // The rebuild runs on the thread pool with exception
                                          // logging attached; each progress report is marshalled
                                          // back to the UI thread.
                                          TaskLogging.EnableExceptionLogging(System.Threading.Tasks.Task.Run(() => 
                                              BrainView.Controller.RebuildSearchIndex(
                                              (current,
                                               total,
                                               stage) =>
                                              {
                                                  Xwt.Application.Invoke(() =>
                                                  {
                                                      // A current value of -1 marks completion: closing is
                                                      // allowed, then the dialog is closed and disposed;
                                                      // any other value updates the label with current,
                                                      // total and the localized stage.
                                                      if (current == -1)
                                                      {
                                                          progressDialog
                                                              .AllowClose =
                                                                  true;
                                                          progressDialog
                                                              .Close();
                                                          progressDialog
                                                              .Dispose();
                                                      }
                                                      else
                                                      {
                                                          progressLabel

                                                              .Text =
                                                                  Localization
                                                                      .Get(Decode("ÚÌÍßÕ¦æ\u008D£®\u009DÅ¢\u008Bno}snWb\\_/", ""), current.ToString(Decode("ã\u0084", "")), total.ToString(Decode("\u0089þ", "\u001FG\rTùy}ëAö£Å")), Localization.GetText(Decode("", "3v\u009C\r;e") + stage, 0, false));
                                                      }
                                                  }, true);
                                              })));

                                          progressDialog.
                                              ShowFor(MainWindow.Current);
                                          return false;
                                      });
            }
        }

        /// <summary>
        /// The title is either the active thought's name alone or the brain name, a separator and
        /// the thought name, depending on the ShowThoughtNameOnlyInTab setting.
        /// </summary>
        public void UpdateTabName()
        {
            if (BrainView == null) return;
                 
            var controller
                = BrainView.Controller;

            var header
                = (Parent as BrainTab).Header;

            string title;
            var brainName
                = controller.Brain.Name;

            var activeThought
                = controller.ActiveThought;

            if (App.Settings.ShowThoughtNameOnlyInTab)
            {
                title =
                    activeThought.Name;
            }
            else
            {
                title =
                    brainName + Decode("Ã\u0096Ñ", "") +
                    activeThought
                        .Name;
            }

            header.
                Title = title;
        }

        void OnBrainRenamed(string newName)
        {
            // The stored name and tab title are updated on the UI thread, while
            // RecentBrains.Refresh runs on the calling thread outside the Invoke.
            Xwt.Application.Invoke(() =>
            {
                BrainView.Controller.Brain
                        .Name =
                    newName;
                UpdateTabName();
            }, true);

            RecentBrains.Refresh();
        }


        /// <summary>
        /// Marshals to the UI thread because it also serves as the controller's status callback;
        /// Parent must be a BrainTab.
        /// </summary>
        void UpdateTabStatus(BrainStatus status)
        {
            Xwt.Application.Invoke(() =>
            {
                ((BrainTab)Parent).Header
                        .Status=
                    status;
            }, true);
        }

        /// <summary>
        /// Safe to call when neither view exists; each view is closed or cancelled before its
        /// reference is cleared.
        /// </summary>
        public void CloseViews()
        {
            if (BrainView != null)
            {
                BrainView.Close();
                BrainView = null;
            }
            if (DownloadView != null)
            {
                DownloadView.Cancel();
                DownloadView = null;
            }
        }

        static string Decode(string encoded, string key)
        {
            // Reads the first four characters of key, so key must have at least four; the seed is
            // their sum as a char.
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // Each character is XORed with (seed + 7i) mod 255; for a seed of 300, index 0
                // uses 45 and index 1 uses 52.
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }

            return new string(chars);
        }

        /// <summary>
        /// True after both ShowBrain and ShowDownload, since each clears showingChooser, so a
        /// download view also counts as showing a brain.
        /// </summary>
        public bool IsShowingBrain => !showingChooser;
    }
}
