/*
 * Shows a window listing pending and listening jobs and keeps it in step with a job queue.
 * ShowIfJobsPending builds the job list: flagged or failed queue entries come first, then
 * listening jobs from the access contexts. It opens the window, shows the first flagged entry and
 * runs the refresh with IsRefreshing set. While the window is open, job start and finish events
 * swap the shown job and its preview. A one-second timer closes the window a few seconds after the
 * shown job has stayed unchanged too long, unless a database check still reports activity.
 */
using CalsaVia.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._xx_xx_x__xx______x____x;
using Xwt;

namespace WelreLio.___x____x_x__x_x_x__xxx_
{
    public class PendingJobsWindow : __xxxxxx__xxxxx___x_x_xx
    {
        #region Konstanten

        /// <summary>
        /// Sekunden bis das Fenster geschlossen wird.
        /// </summary>
        private const int CloseDelaySeconds = 5;

        /// <summary>
        /// Sekunden, die ein Job unverändert angezeigt sein muss, bevor das Schliessen geprüft wird.
        /// </summary>
        private const int UnchangedSeconds = 15;

        #endregion Konstanten

        #region Attribute

        /// <summary>
        /// Alle Jobs
        /// </summary>
        private List<_________x__x__xx__x_x_x> _allJobs;

        /// <summary>
        /// Gets one entry per finish event. The window closes once this list is as long as
        /// _allJobs.
        /// </summary>
        private List<_________x__x__xx__x_x_x> _finishedJobs;

        /// <summary>
        /// The first flagged queue entry, as found by the last OnTick or by ShowIfJobsPending.
        /// </summary>
        private _xx_xx_x__xx______x____x.__xxxxxxxxx_____x_xx_xxx.__x__xxxxx_xxx_x__x___x _currentEntry;

        /// <summary>
        /// Gives the preview widget its data. It is replaced on every ShowJob, and the old one is
        /// first called with false.
        /// </summary>
        private _xx_xx_x__xx______x____x.__x_xx____x_xxx__xx_x_xx _previewSource;

        private Label _messageLabel;

        private _xx___x_xx_x_x__x___x_xx._xx_____xxxx_x_____xxxxx _previewWidget;

        /// <summary>
        /// Entry id and state seen on the last tick. OnTick compares them with the current entry to
        /// tell whether the job has stayed unchanged.
        /// </summary>
        private Guid? _shownEntryId;

        private _x__x_x__xxx_xx_xxxxx__x _shownState;

        /// <summary>
        /// Set when the countdown to closing starts. While it is set, OnTick handles only the
        /// countdown or its cancellation.
        /// </summary>
        private DateTime? _closeAt;

        /// <summary>
        /// Wenn wir einen Job angezeigt haben.
        /// </summary>
        private DateTime _shownSince;

        #endregion Attribute

        #region Konstruktor

        public PendingJobsWindow(List<_________x__x__xx__x_x_x> jobs)
        {
            _allJobs = jobs;
            _finishedJobs = new List<_________x__x__xx__x_x_x>();
            InitializeComponents();
            // Runs OnTick every 1000 ms for as long as it returns true. Returning false stops the
            // timer.
            Application.TimeoutInvoke(1000, OnTick);
            _shownSince = DateTime.Now;
        }

        #endregion Konstruktor

        #region Methoden

        private bool OnTick()
        {
            if (_closeAt != null)
            {
                // During the countdown, a true result from the database check cancels the close:
                // the state is cleared and the busy message shown. Execution then falls through to
                // re-examine the queue.
                if (_xxxxx_____x_xxxx___x._xx_xx___xx__xxx__xxx_x.____x_x_x___xxx_xx__xxx_(_xxxxx_____x_xxxx___x._x____xx___x______x_____)._x______xxxx_x____xxxxxx())
                {
                    _closeAt = null;
                    _shownState = default(_x__x_x__xxx_xx_xxxxx__x);
                    _shownEntryId = null;
                    ShowJob(Guid.Empty, true);
                }
                else
                {
                    // Once the deadline has passed, the window closes and the timer stops.
                    // Otherwise the countdown text is refreshed each second.
                    if (_closeAt.Value < DateTime.Now)
                    {
                        Close();
                        return false;
                    }

                    ShowJob(Guid.Empty, false);
                    return true;
                }
            }

            // Bestimme den ersten Job in der Warteschlange
            var queue = _xxxxx_____x_xxxx___x._xxx__xxxx____x_x_xx_x_.__x___x__x____xx_x_xx_xx();
            _currentEntry = queue.FirstOrDefault(entry => entry.__xxx___x__x__x_x__xx__x);
            // An empty queue keeps the timer running without changing the shown state.
            if (_currentEntry == null)
            {
                return true;
            }

            var state = _currentEntry.__x____x_xx_x_xxxxxxxx;
            Guid? shownEntryId = _shownEntryId;
            var entryId = _currentEntry._x_xx_x_x_xx____x__xx_x;
            if (shownEntryId == entryId && _shownState == state)
            {
                // Example: shown since 10:00:00 and unchanged at 10:00:16, past the 15-second
                // limit. If the check is false, _closeAt becomes 10:00:21. If it is true, the
                // timer restarts from now.
                if (_shownSince < DateTime.Now - TimeSpan.FromSeconds(UnchangedSeconds))
                {
                    if (!_xxxxx_____x_xxxx___x._xx_xx___xx__xxx__xxx_x.____x_x_x___xxx_xx__xxx_(_xxxxx_____x_xxxx___x._x____xx___x______x_____)._x______xxxx_x____xxxxxx())
                    {
                        _closeAt = DateTime.Now + TimeSpan.FromSeconds(CloseDelaySeconds);
                        Xwt.Application.ExecuteOnApplicationThread(() => ShowJob(Guid.Empty, false));
                        return true;
                    }

                    // Set last time
                    _shownSince = DateTime.Now;
                }
            }
            else
            {
                // A new entry or a changed state restarts the unchanged-time measurement.
                _shownEntryId = _currentEntry._x_xx_x_x_xx____x__xx_x;
                _shownState = state;
                _shownSince = DateTime.Now;
            }

            return true;
        }

        private void InitializeComponents()
        {
            Title = _xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decode("", "%MÄ§VÓ¿Ç\u008AÒ^\u0008Ù"));

            _messageLabel = new _x_x__xxxx_x_xx_xx_x____()
            {
                Margin = 10,
                Wrap = Xwt.WrapMode.Word,
                WidthRequest = 340,
                TextAlignment = Alignment.Center
            };
            ShowInTaskbar = true;
            var p = new VBox();
            p.PackStart(_messageLabel);
            Content = p;

            BackgroundColor = _x__xx__xx__xxxx_xx__x_.PanelBackground;

            // Events are handled through ExecuteOnApplicationThread, so label and widget changes
            // run on the UI thread.
            _xxxxx_____x_xxxx___x._xxx__xxxx____x_x_xx_x_.__x____x__x_xxxx_x_xxx__ += OnJobStarted;
            _xxxxx_____x_xxxx___x._xxx__xxxx____x_x_xx_x_._x_x___x_x_x_xx_xxx__x_x += OnJobFinished;
        }

        private void OnJobFinished(object sender, _x_xx____xx__x__xx____xx e)
        {
            // Jobs are matched on two keys. The finished list counts events, not distinct jobs.
            var job = _allJobs.FirstOrDefault(candidate => candidate.___xxx_xx_______xx___x__ == e._x___x_x_x__x__x______._x_x_x__xxx_xxx_x___x && candidate._x_x_x__x_xx____xx__xxx_ == e._x___x_x_x__x__x______._xxx_______x___xx_xx__x);
            _finishedJobs.Add(job);
            if (_finishedJobs.Count == _allJobs.Count)
            {
                Xwt.Application.ExecuteOnApplicationThread(() => Close());
            }
        }

        private void OnJobStarted(object sender, _x_xx____xx__x__xx____xx e)
        {
            Xwt.Application.ExecuteOnApplicationThread(() => ShowJob(e._x___x_x_x__x__x______._x_x_x__xxx_xxx_x___x, false));
        }

        /// <summary>
        /// busy wins over jobId. Guid.Empty without busy shows the countdown and reads
        /// _closeAt.Value, so it needs _closeAt to be set.
        /// </summary>
        public void ShowJob(Guid jobId, bool busy = false)
        {
            if (busy)
            {
                _messageLabel.Text = _xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decode("ÖðÁËÁÒ\u0092\u0081¿¢¡ñµ\u0094\u009A\u0098LdPhoJDWZ6 ?9\u001B\u001D\u0005\u00079îæáóþÐÂÝ×\u0090¢\u00A0±µ\u008D\u008D", "\u0013×L[èØMÜÁe"));
                return;
            }
            if (jobId == Guid.Empty)
            {
                // Remaining seconds are rounded half up: 4.6 s left gives (int)(5.1) = 5.
                _messageLabel.Text = _xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decode("", "\u007F¨óÅµiä\u008A¼m>Å"), new[] { ((int)((_closeAt.Value - DateTime.Now).TotalSeconds + 0.5)).ToString() });
                return;
            }

            var job = _allJobs.FirstOrDefault(candidate => candidate.___xxx_xx_______xx___x__ == jobId);
            if (job == null)
            {
                // An unknown id only logs, with code 142, and leaves the label and preview as they
                // were.
                _logger.__x_xx____xx__xx____x_xx(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(Decode("", "5\u0092ÆÎ±£") + string.Format("{0}", jobId)), 142);
                return;
            }

            // The position shown is finished count plus one. With 2 of 5 jobs finished this passes
            // "3" and "5".
            _messageLabel.Text = _xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decode("\u0001%26\u000E\u000FA4\u0008÷ò¼ÊÙÉÍúÒ\u0082º¡´¶\u0085\u008C\u0080\u0092ldT`vRn[U6,>#", ""), job.__xx_xxx_xx_x__x___xxx_x, (_finishedJobs.Count + 1).ToString(), _allJobs.Count.ToString());

            _previewSource?.__x_xxxx_x__xx__x(false);
            _previewSource = _xxxxx_____x_xxxx___x.Services.__xxxxx_x_xx_x_x_x___<_xx_xx_x__xx______x____x.__x_xx____x_xxx__xx_x_xx>();
            _previewSource.____xx_______x_xx___(job);

            // The content is the VBox built in InitializeComponents. The previous preview is
            // removed before the new 120×80 one is packed below the label.
            var box = Content as VBox;
            if (_previewWidget != null)
            {
                box.Remove(_previewWidget);
            }
            _previewWidget = new _xx___x_xx_x_x__x___x_xx._xx_____xxxx_x_____xxxxx(_previewSource._x_x___xx__x__x__xxx__x._x_x_x__x_xx____xx__xxx_, _previewSource, true, true, 2)
            {
                HeightRequest = 80,
                WidthRequest = 120
            };
            box.PackStart(_previewWidget);
        }

        #endregion Methoden

        /// <summary>
        /// Ist true, solange ein Refresh für alle Daten getriggert wird.
        /// </summary>
        public static bool IsRefreshing { get; private set; }

        /// <summary>
        /// Zeigt ein Fenster mit den offenen Jobs, falls es welche gibt.
        /// </summary>
        internal static void ShowIfJobsPending()
        {
            var db = _xxxxx_____x_xxxx___x._xx_xx___xx__xxx__xxx_x.____x_x_x___xxx_xx__xxx_(_xxxxx_____x_xxxx___x._x____xx___x______x_____);
            // Returns without a window when no database is found or its check returns false.
            if (db == null || !db._x______xxxx_x____xxxxxx())
            {
                return;
            }

            var jobs = _xxxxx_____x_xxxx___x._xx_xx___xx__xxx__xxx_x.___xxxx_xxxx______x_xxxx(_xxxxx_____x_xxxx___x._x____xx___x______x_____, false, true, false);

            var listedJobs = new List<_________x__x__xx__x_x_x>();

            var listeningJobs = new List<_________x__x__xx__x_x_x>();

            var queue = _xxxxx_____x_xxxx___x._xxx__xxxx____x_x_xx_x_.__x___x__x____xx_x_xx_xx();
            foreach (var job in queue)
            {
                // Only flagged or failed queue entries are considered. Each one must match a
                // fetched job on both keys.
                if (job.__xxx___x__x__x_x__xx__x || job.__x____x_xx_x_xxxxxxxx == _x__x_x__xxx_xx_xxxxx__x.Fehlgeschlagen)
                {
                    var match = jobs.FirstOrDefault(candidate => candidate.___xxx_xx_______xx___x__ == job._x_x_x__xxx_xxx_x___x && candidate._x_x_x__x_xx____xx__xxx_ == job._xxx_______x___xx_xx__x);
                    if (match != null)
                    {
                        if (job.__xxx___x__x__x_x__xx__x)
                        {
                            // Flagged entries are inserted at the front, so they come before
                            // failed ones and end up in reverse queue order among themselves.
                            listedJobs.Insert(0, match);
                        }
                        else
                        {
                            listedJobs.Add(match);
                        }
                    }
                }
            }

            // es wird zugehört
            if (_xxxxx_____x_xxxx___x._______x_x_xxxxx_____._x__xxx__x___x_x_x___)
            {
                foreach (var accessContext in _xxxxx_____x_xxxx___x._xx_xx___xx__xxx__xxx_x._x__x_____xx_x______x__x)
                {
                    var listeningJob = jobs.FirstOrDefault(candidate => candidate.___xxx_xx_______xx___x__ == accessContext.__xxx_xxxx_x_x_xxxxxxxx && candidate._x_x_x__x_xx____xx__xxx_ == accessContext.__x_xx_x__xx__xxxxxx___x);
                    // Only jobs in the Lauscht state that are not already listed count as
                    // listening jobs, so no job appears twice.
                    if (listeningJob != null && listeningJob._____x__x_x_x_x_x__xx == __x____x___x_xxxx_x__x.Lauscht && !listedJobs.Contains(listeningJob))
                    {
                        listeningJobs.Add(listeningJob);
                    }
                }
            }

            var pendingJobs = new List<_________x__x__xx__x_x_x>(listedJobs);
            pendingJobs.AddRange(listeningJobs);

            if (pendingJobs.Count > 0)
            {
                var window = new PendingJobsWindow(pendingJobs);

                if (__x_xx_x_____xx_x_xxxx_x._____xxx__xx_xxxxxxx_xxx != null && __x_xx_x_____xx_x_xxxx_x._____xxx__xx_xxxxxxx_xxx.Visible)
                {
                    __x_xx_x_____xx_x_xxxx_x._____xxx__xx_xxxxxxx_xxx.Hide();
                }

                // The queue is read again after the window is built, and the first flagged entry
                // is shown at once instead of waiting for the first tick.
                queue = _xxxxx_____x_xxxx___x._xxx__xxxx____x_x_xx_x_.__x___x__x____xx_x_xx_xx();
                window._currentEntry = queue.FirstOrDefault(entry => entry.__xxx___x__x__x_x__xx__x);
                if (window._currentEntry != null)
                {
                    window.ShowJob(window._currentEntry._x_x_x__xxx_xxx_x___x);
                }

                foreach (var job in listeningJobs)
                {
                    // Each listening job is passed to the queue with true, false and null.
                    _xxxxx_____x_xxxx___x._xxx__xxxx____x_x_xx_x_._xx_x_xxx_xx__xxx___x_x_(job, true, false, null);
                }

                // IsRefreshing is true only for the duration of the window's call with null.
                IsRefreshing = true;
                window.______x____x_xx___xxx_x(null);
                IsRefreshing = false;
            }
        }

        private static string Decode(string data, string key)
        {
            // The mask base is the sum of the first four key characters, so the key needs at least
            // four characters.
            var b = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = data.ToCharArray();

            for (int i = 0; i < chars.Length; i++)
            {
                // % binds tighter than ^, so each character is XORed with (b + 7·i) % 255. For b =
                // 100 and i = 2 the mask is 114. Applying it twice with the same key restores the
                // input.
                chars[i] = (char)(chars[i] ^ (b + i * 7) % 255);
            }

            return new string(chars);
        }

        /// <summary>
        /// Created once when the type is initialised, with the name produced by Decode.
        /// </summary>
        private static readonly WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.ILogger _logger = WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x._xx_x_x__xxx____x_x__.GetLogger(Decode("ÄÿûçÞÒÓ¯æ\u008B³®\u008F\u009F\u009D\u0089/[vx~kEwA)3\n<=\u000F\u0005\u0016", "·ú2«|C\u0018`c\u0001¾"));
    }
}
