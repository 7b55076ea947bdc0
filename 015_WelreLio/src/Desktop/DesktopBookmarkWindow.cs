/*
 * Shows a small window that follows the bulk addition of bookmarks for the current brain.
 * ShowIfNeeded gathers the descriptions of running and queued jobs and, when automatic addition is
 * on, of automatic bookmarks. It then opens the window, enqueues the automatic ones and runs the
 * window. While open, the window uses job start and finish events to refresh its status text and
 * preview, and closes once as many jobs have finished as it was given descriptions. A one-second
 * timer watches the running job; if its state stays the same for fifteen seconds while bookmark
 * settings are disabled, the window counts down five seconds and closes unless the settings become
 * enabled again.
 */
using System;
using System.Collections.Generic;
using Xwt;
using Xwt.Drawing;

using WelreLio;
using WelreLio.Core;
using WelreLio.Core.DataExchange;
using WelreLio.Core.Providers;
using WelreLio.Core.Services;
using WelreLio.Core.Settings;
using WelreLio.Core.Utilities;
using WelreLio.Data.Sqlite;
using WelreLio.Desktop.Controls;
using WelreLio.Sys.Logging;

using System.Linq;
using WelreLio.Core.Models;
using WelreLio.Core.Interfaces;

namespace WelreLio.Desktop
{
    /// <summary>
    /// A class that shows at a corner of the screen the bookmarks detected to be added
    /// </summary>
    public class DesktopBookmarkWindow : DesktopWindow
    {
        #region Constants
        /// <summary>
        /// Length in seconds of the countdown shown before the window closes itself.
        /// </summary>
        private const int initialBookmarkSleepTime = 5;
        /// <summary>
        /// Seconds the running job may keep the same id and state before the timer checks the
        /// bookmark settings.
        /// </summary>
        private const int subsequentBookmarkSleepTime = 15;
        #endregion

        #region Private members
        private List<BookmarkBulkAdditionDesciption> m_Descriptions;
        /// <summary>
        /// Collects the descriptions of jobs reported finished; its count decides when the window
        /// closes and, plus one, the position shown in the status text.
        /// </summary>
        private List<BookmarkBulkAdditionDesciption> m_UnprocessedDescriptions;
        private BookmarkBulkAdditionQueue.Job m_CurrentJob;
        private BookmarkPreviewModel m_PreviewModel;
        private Xwt.Label m_StatusLabel;
        private BookmarkPreviewWidget m_OldImage;
        /// <summary>
        /// Id of the running job as last seen by the timer, compared with the next tick to detect a
        /// stall.
        /// </summary>
        private Guid? NextBookmarkCandidate = null;
        /// <summary>
        /// Job state paired with NextBookmarkCandidate; a change in either counts as progress.
        /// </summary>
        private BookmarkJobState NextBookmarkCandidate2;
        /// <summary>
        /// When set, the timer only counts down to this moment or resumes; it is cleared once the
        /// settings are enabled again.
        /// </summary>
        private DateTime? PostponeTimeout = null;
        /// <summary>
        /// Moment the job or state last changed, or when the stall check was last re-armed.
        /// </summary>
        private DateTime LastChangedBookmarkTime;
        #endregion

        private static readonly ILogger Logger = LogManager.GetLogger(Decode("\"\u0015áÉàøÉÉ\u0080ñÙ°¡¥·¯È¾\u008D\u0095`E\u007F]gOYpR#%?0", "(\u000CÅ|w\u0015*Èe\u001D\u0092Ç£"));

        public static bool IsShowing { get; private set; }

        public DesktopBookmarkWindow(List<BookmarkBulkAdditionDesciption> descriptions)
        {
            m_Descriptions = descriptions;
            m_UnprocessedDescriptions = new List<BookmarkBulkAdditionDesciption>();
            Initialize();
            // The first tick comes after 1000 ms, and Xwt keeps repeating the timeout for as long
            // as OnTimer returns true.
            Application.TimeoutInvoke(1000, OnTimer);
            LastChangedBookmarkTime = DateTime.Now;
        }

        private static string Decode(string text, string key)
        {
            // The seed is the sum of the first four key characters, truncated to a char. Each
            // character is XORed with (seed + i*7) % 255; for seed 100 and i = 2 that is 114.
            // Because XOR undoes itself, applying the same key twice gives the input back.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        private bool OnTimer()
        {
            // While a countdown is active, the job checks are skipped unless the settings have
            // become enabled again.
            if (PostponeTimeout.HasValue)
            {
                // Settings enabled again: clear the countdown and the stall tracking, show the
                // resumed text, then go on to the normal job check on this same tick.
                if (DesktopServices.Bookmarks.GetSettings(DesktopServices.CurrentBrainId).IsEnabled())
                {
                    PostponeTimeout = null;
                    NextBookmarkCandidate2 = BookmarkJobState.None;
                    NextBookmarkCandidate = null;
                    UpdateStatus(Guid.Empty, true);
                }
                else
                {
                    // Deadline passed: close the window and return false so the timer stops.
                    if (PostponeTimeout.Value < DateTime.Now)
                    {
                        Close();
                        return false;
                    }
                    // Still counting down: refresh the remaining seconds and keep ticking.
                    UpdateStatus(Guid.Empty, false);
                    return true;
                }
            }

            List<BookmarkBulkAdditionQueue.Job> jobs = DesktopServices.BulkAddition.GetJobs();
            m_CurrentJob = jobs.FirstOrDefault(job => job.IsRunning);
            // No running job yet: nothing to track, but the timer must stay alive.
            if (m_CurrentJob == null)
                return true;

            BookmarkJobState state = m_CurrentJob.State;
            // Same job in the same state as on the previous tick, so no progress has been seen.
            if (NextBookmarkCandidate == m_CurrentJob.Id && NextBookmarkCandidate2 == state)
            {
                // Example: with the last change at time T, this branch is taken on the first tick
                // after T + 15 s.
                if (LastChangedBookmarkTime < DateTime.Now - TimeSpan.FromSeconds(subsequentBookmarkSleepTime))
                {
                    if (!DesktopServices.Bookmarks.GetSettings(DesktopServices.CurrentBrainId).IsEnabled())
                    {
                        // Starts the five-second countdown that the postponed branch above handles
                        // on later ticks.
                        PostponeTimeout = DateTime.Now + TimeSpan.FromSeconds(initialBookmarkSleepTime);
                        Application.ExecuteOnApplicationThread(() => UpdateStatus(Guid.Empty, false), true);
                        return true;
                    }
                    // Settings are enabled, so re-arm and wait another fifteen seconds before
                    // checking again.
                    LastChangedBookmarkTime = DateTime.Now;
                }
            }
            else
            {
                // A new job or a new state counts as progress: remember it and restart the
                // fifteen-second window.
                NextBookmarkCandidate = m_CurrentJob.Id;
                NextBookmarkCandidate2 = state;
                LastChangedBookmarkTime = DateTime.Now;
            }
            return true;
        }

        private void Initialize()
        {
            Title = Localizer.GetText(Decode("0\u0012ãåÿð°çÙÀÃï\u009B¶¸¾«\u0085³\u0089qdfu|PB]W\u0005?'!", ""), 0, false);
            m_StatusLabel = new DesktopLabel
            {
                Margin = 10,
                Wrap = WrapMode.Word,
                WidthRequest = 340,
                TextAlignment = Alignment.Center
            };
            ShowInTaskbar = true;
            VBox box = new VBox();
            box.PackStart(m_StatusLabel);
            Content = box;
            BackgroundColor = DesktopTheme.PopupBackground;
            // Both handlers route their UI work through ExecuteOnApplicationThread before touching
            // widgets.
            DesktopServices.BulkAddition.JobStarted += OnJobStarted;
            DesktopServices.BulkAddition.JobFinished += OnJobFinished;
        }

        private void OnJobFinished(object sender, BookmarkJobEventArgs e)
        {
            // Matches on both description id and brain id, and adds the result even when no
            // description matches.
            BookmarkBulkAdditionDesciption description = m_Descriptions.FirstOrDefault(d => d.Id == e.Job.DescriptionId && d.BrainId == e.Job.BrainId);
            m_UnprocessedDescriptions.Add(description);
            // Example: with 3 descriptions, the window closes on the third finish event.
            if (m_UnprocessedDescriptions.Count == m_Descriptions.Count)
            {
                Application.ExecuteOnApplicationThread(() => Close(), true);
            }
        }

        private void OnJobStarted(object sender, BookmarkJobEventArgs e)
        {
            Application.ExecuteOnApplicationThread(() => UpdateStatus(e.Job.DescriptionId, false), true);
        }

        public void UpdateStatus(Guid descriptionId, bool resumed = false)
        {
            if (resumed)
            {
                m_StatusLabel.Text = Localizer.GetText(Decode("", ""), 0, false);
                return;
            }

            if (descriptionId == Guid.Empty)
            {
                string countdownText = Decode("BduwMN\u001EuK65}\t\u0018\u0006\u000C9\u0013ÅûâõÉÄÏÁÕ¬¤\u0094\u00A0¶\u0092®\u009B\u0095morlvICqI0&\"", "");
                TimeSpan remaining = PostponeTimeout.Value - DateTime.Now;
                // Adding 0.5 before truncating rounds to the nearest second: 3.4 s shows 3 and 3.6
                // s shows 4.
                int seconds = (int)(remaining.TotalSeconds + 0.5);
                m_StatusLabel.Text = Localizer.GetText(countdownText, new string[] { seconds.ToString() });
                return;
            }

            // Matched by id only, unlike the other lookups, which also compare the brain id.
            BookmarkBulkAdditionDesciption description = m_Descriptions.FirstOrDefault(d => d.Id == descriptionId);
            // An unknown id is logged and leaves the label and preview unchanged.
            if (description == null)
            {
                Logger.Warning(LogText.Format(string.Concat(Decode("", "Ç-Øª5FäÄcö"), $"{descriptionId}"), Array.Empty<object>()), 143);
                return;
            }

            string statusText = Decode("t^_)#4t#\u001D\u001C\u000FS×òüúïÉïÅÌ¯£²¹«\u008F\u0082\u009A¾{ce[pHYQU6", "\u0095\th)ÖÂ\u001B\u0080ø");
            string[] args = new string[3];
            args[0] = description.Name;
            // Example: with 2 jobs finished out of 5, the text is given "3" and "5".
            args[1] = (m_UnprocessedDescriptions.Count + 1).ToString();
            args[2] = m_Descriptions.Count.ToString();
            m_StatusLabel.Text = Localizer.GetText(statusText, args);

            // The previous preview model is closed before a new one replaces it.
            if (m_PreviewModel != null)
                m_PreviewModel.Close(false);
            m_PreviewModel = DesktopServices.Factory.Create<BookmarkPreviewModel>();
            m_PreviewModel.Load(description, null, false);

            VBox box = Content as VBox;
            // Removing the previous widget keeps exactly one preview in the box under the label.
            if (m_OldImage != null)
                box.Remove(m_OldImage);
            m_OldImage = new BookmarkPreviewWidget(m_PreviewModel.Description.BrainId, m_PreviewModel, true, true, 2, null);
            m_OldImage.HeightRequest = 80;
            m_OldImage.WidthRequest = 120;
            box.PackStart(m_OldImage);
        }

        internal static void ShowIfNeeded()
        {
            BookmarkSyncSettings settings = DesktopServices.Bookmarks.GetSettings(DesktopServices.CurrentBrainId);
            // Missing or disabled settings mean no window is created at all.
            if (settings == null || !settings.IsEnabled())
                return;

            List<BookmarkBulkAdditionDesciption> descriptions = DesktopServices.Bookmarks.GetDescriptions(DesktopServices.CurrentBrainId, false, true, false);
            List<BookmarkBulkAdditionDesciption> pending = new List<BookmarkBulkAdditionDesciption>();
            List<BookmarkBulkAdditionDesciption> automatic = new List<BookmarkBulkAdditionDesciption>();
            List<BookmarkBulkAdditionQueue.Job> jobs = DesktopServices.BulkAddition.GetJobs();

            foreach (BookmarkBulkAdditionQueue.Job job in jobs)
            {
                // Only running or queued jobs whose description is found for the same brain are
                // shown.
                if (job.IsRunning || job.State == BookmarkJobState.Queued)
                {
                    BookmarkBulkAdditionDesciption description = descriptions.FirstOrDefault(d => d.Id == job.DescriptionId && d.BrainId == job.BrainId);
                    if (description != null)
                    {
                        // The running job is put first so it leads the list and queued ones follow
                        // in job order.
                        if (job.IsRunning)
                            pending.Insert(0, description);
                        else
                            pending.Add(description);
                    }
                }
            }

            if (DesktopServices.Settings.AutoAddBookmarks)
            {
                foreach (AccessContext accessContext in DesktopServices.Bookmarks.AccessContexts)
                {
                    BookmarkBulkAdditionDesciption description = descriptions.FirstOrDefault(d => d.Id == accessContext.BookmarkId && d.BrainId == accessContext.BrainId);
                    // Automatic descriptions already in the pending list are skipped, so none
                    // appears twice.
                    if (description != null && description.AdditionMode == BookmarkAdditionMode.Automatic && !pending.Contains(description))
                        automatic.Add(description);
                }
            }

            // Pending descriptions come first, then automatic ones; the window's counts cover
            // both.
            List<BookmarkBulkAdditionDesciption> all = new List<BookmarkBulkAdditionDesciption>(pending);
            all.AddRange(automatic);
            if (all.Count > 0)
            {
                DesktopBookmarkWindow window = new DesktopBookmarkWindow(all);
                if (BrainWindow.Current != null && BrainWindow.Current.Visible)
                    BrainWindow.Current.Hide();

                // Jobs are read again after the window is built, so the status reflects the job
                // running now.
                jobs = DesktopServices.BulkAddition.GetJobs();
                window.m_CurrentJob = jobs.FirstOrDefault(job => job.IsRunning);
                if (window.m_CurrentJob != null)
                    window.UpdateStatus(window.m_CurrentJob.DescriptionId, false);

                foreach (BookmarkBulkAdditionDesciption description in automatic)
                {
                    try
                    {
                        // Each automatic description is enqueued separately, and a failure is
                        // logged for that item without stopping the rest.
                        DesktopServices.BulkAddition.Add(description, true, false, null);
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(LogText.Format(string.Concat(Decode("oCJP4m&>\u0013\u001C\u0015\u0004\nìâôºÒÑÁÕ\u009D¢¤\u00A0ù", "àgR\u008FB"), description.Name, Decode("C\u008A", "\u0013è\u0081û"), $"{ex}"), Array.Empty<object>()), 235);
                    }
                }

                // IsShowing stays true while Run executes and is reset after it returns.
                IsShowing = true;
                window.Run(null);
                IsShowing = false;
            }
        }
    }
}
