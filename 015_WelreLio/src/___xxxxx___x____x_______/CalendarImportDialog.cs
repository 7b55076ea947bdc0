/*
 * A dialog that lets the user pick a date range, shows how many calendar events fall inside it,
 * and on accept imports those events in a background task that reports progress. The constructor
 * builds a vertical box holding a header, the two date pickers and a count label, places that box
 * inside a canvas, and registers the close and accept buttons through the ButtonDialog base. Each
 * change to either picker recounts through UpdateEventCount and CountEvents, which read the
 * calendar from a static property and give 0 when it is null. ImportEvents fetches the range
 * again, starts the import task and closes the dialog without waiting for the task.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WelreLio.___x_xx____xx___________x;
using WelreLio.___xxxx__x___xxxx____x;
using WelreLio;
using WelreLio.___xxxxxx_x__x_x_xx;
using WelreLio.___x_xx____xx___________x.__xxxx___xx___xx_x__;

using WelreLio._x_xx__xx_____xxx___x__x;
using WelreLio.__x_xx___x_x_x_x_xx.____xx__xxxx__x__x_xx_x;
using WelreLio.__x_xx___x_x_x_x_xx.______xx__x___x_x;
using WelreLio.__x_xx___x_x_x_x_xx.__x___xx_xx__x__x__;
using WelreLio.__x_xx___x_x_x_x_xx.__x_xx__x_x__x_x_x_xx;


namespace WelreLio.___xxxxx___x____x_______
{
    public class CalendarImportDialog : ButtonDialog
    {
        /// <summary>
        /// The canvas hosts _layoutBox as a child, and its BoundsChanged handler re-places the box
        /// whenever the dialog is resized.
        /// </summary>
        private readonly Xwt.Canvas _canvas;
        private readonly Xwt.VBox _layoutBox;
        /// <summary>
        /// Both the count and the import read the range bounds from the value property of these two
        /// pickers.
        /// </summary>
        private readonly _x_x__x__xxxx__xxxxxxx_x _startDatePicker;
        private readonly _x_x__x__xxxx__xxxxxxx_x _endDatePicker;

        private readonly __xx___xxx__x___x__xx__x _eventCountLabel;

        public CalendarImportDialog()

        {
            AddCloseButton();


            // ImportEvents becomes the accept action and runs when the accept button is clicked.
            SetAcceptButton(______x_x__xxxx_x_xx__.GetText(Unscramble("ÍãéÐÄÜ\u0097\u0084¢¢°¨\u0086", "ðhCòæ"), 0, false), ImportEvents);



            _layoutBox = new Xwt.VBox();

            var headerLabel = new __xx___xxx__x___x__xx__x(______x_x__xxxx_x_xx__.GetText(Unscramble("èÚÛ\u00AD§¨ø\u0099\u0081\u0087\u0097\u008DdMyssPX\u001Cq%&*0.", ""), 0, false));
            headerLabel.MarginTop = 10;
            headerLabel.MarginLeft = 10;

            _layoutBox.PackStart(headerLabel);



            var dateRangeBox = new Xwt.HBox();

            // The default range runs from one month before today to one day after it. AddMonths
            // clamps the day, so if today is the 31st and the previous month has 30 days, the
            // start falls on the 30th.
            var today = DateTime.Today;
            _startDatePicker = new _x_x__x__xxxx__xxxxxxx_x() { WidthRequest = 75 };
            _startDatePicker._x___x___x_xx__x_xxx_x_ = today.AddMonths(-1);
            // The start value is set before Changed is subscribed. If setting a value raises
            // Changed, no recount can then run while _endDatePicker is still unassigned.
            _startDatePicker.Changed += OnDateChanged;

            _endDatePicker = new _x_x__x__xxxx__xxxxxxx_x() { WidthRequest = 75 };
            _endDatePicker._x___x___x_xx__x_xxx_x_ = today + TimeSpan.FromDays(1);
            _endDatePicker.Changed += OnDateChanged;

            dateRangeBox.PackStart(_startDatePicker);
            dateRangeBox.PackStart(new __xx___xxx__x___x__xx__x(______x_x__xxxx_x_xx__.GetText(Unscramble("", ""), 0, false)));
            dateRangeBox.PackStart(_endDatePicker);
            dateRangeBox.MarginLeft = 20;
            dateRangeBox.MarginTop = 10;

            _layoutBox.PackStart(dateRangeBox);

            _eventCountLabel = new __xx___xxx__x___x__xx__x ("");
            _eventCountLabel.MarginTop = 10;
            _eventCountLabel.MarginLeft = 10;

            _layoutBox.PackStart(_eventCountLabel);

            _canvas = new Xwt.Canvas();
            _canvas.AddChild(_layoutBox);
            _canvas.BoundsChanged += OnCanvasBoundsChanged;

            Height = 170;
            Width = 300;

            Content = _canvas;
            Title = ______x_x__xxxx_x_xx__.GetText(Unscramble("", "SUøG )$L"), 0, false);

            // Fills the label once for the default range, because no Changed event has run yet.
            UpdateEventCount();
        }

        private void OnDateChanged(object sender, EventArgs e)
        {
            UpdateEventCount();
        }

        /// <summary>
        /// Counts each non-recurring event once and each recurring series once, however many of its
        /// occurrences lie in the range. For example, 3 single events plus 5 occurrences of one
        /// series and 2 of another give 3 + 2 = 5.
        /// </summary>
        private int CountEvents(DateTime start, DateTime end)
        {
            var calendar = __xxxx_xxxx___x__xxx_xx_.__x__x__x__xx__xxx___xx;
            if (calendar == null)
            {
                return 0;
            }

            var recurringSeries = new List<WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.______xxxxx_xxx__x___x_x>();
            var result = calendar._x_x_xx__x__xx_xx_xxx___(start, end, true);
            // When this check on the result is true, the count is 0 and nothing is tallied.
            if (result.___x__xx______x_xxx___())
            {
                return 0;
            }

            foreach (var calendarEvent in result.CalendarEvents)
            {
                if (calendarEvent.HasRecurrence)
                {
                    // Any scans the kept series one by one, so only the first occurrence of each
                    // RecurringEventId is kept; n recurring occurrences cost up to about n²/2
                    // comparisons.
                    if (!recurringSeries.Any(other => other.RecurringEventId == calendarEvent.RecurringEventId))
                    {
                        recurringSeries.Add(calendarEvent);
                    }
                }
            }

            // Replaces the list on the fetched result with only its non-recurring events, so
            // occurrences already counted as a series are not added again. The result object
            // itself is modified.
            result.CalendarEvents = result.CalendarEvents.Where(other => !other.HasRecurrence).ToList();

            return result.CalendarEvents.Count + recurringSeries.Count;
        }

        private void UpdateEventCount()
        {
            var count = 0;
            // This repeats the calendar check inside CountEvents, and either way a null calendar
            // shows a count of 0.
            if (__xxxx_xxxx___x__xxx_xx_.__x__x__x__xx__xxx___xx != null)
            {
                count = CountEvents(_startDatePicker._x___x___x_xx__x_xxx_x_, _endDatePicker._x___x___x_xx__x_xxx_x_);
            }

            // The count is passed as a format argument to the localized text, and its ToString
            // format string also comes from Unscramble.
            _eventCountLabel.Text = ______x_x__xxxx_x_xx__.GetText(Unscramble("¿jk}wx\u0008iQW'=5\u0012(\0\u0002\u0007\t¯ÍùóóÐØôÖµ©ª", " ô\u0082dFÝ2D\u00931"), new[] { count.ToString(Unscramble("\0e", "ÃÙ\u0014\u009CElÊ¹,ì!")) });
        }
        private void ImportEvents()
        {
            var calendar = __xxxx_xxxx___x__xxx_xx_.__x__x__x__xx__xxx___xx;
            if (calendar != null)
            {
                // The events are fetched again from the current picker values rather than taken
                // from the last count.
                var result = calendar._x_x_xx__x__xx_xx_xxx___(_startDatePicker._x___x___x_xx__x_xxx_x_, _endDatePicker._x___x___x_xx__x_xxx_x_, true);

                var importedCount = 0;
                // No task starts when this check fails or no events come back, but the dialog
                // still closes below.
                if (result.___xxx_xxxxx___x_xxx_xxx() && result.CalendarEvents.Count > 0)
                {
                    // The task is passed to EnableExceptionLogging and is not awaited, so
                    // ImportEvents goes straight on to Close.
                    WelreLio.__xxxxxx_x_x___x_xx___x._xxxx_xxx___x_x_xx_____x.EnableExceptionLogging(Task.Run(() =>
                    {
                        // A batch id is opened first and passed to the closing call at the end of
                        // the task. The status objects reported in between carry the calendar's
                        // two properties, with Active at first and None at completion.
                        var batchId = _xx__xx__x_x_xxx_xx_x_x_.__xxxx_x_x_xx_x_x_xxxx__._x__x_____x_x_x_x__(______x_x__xxxx_x_xx__.GetText(Unscramble("©\u009D\u009Aoev6[CAQO'\u000C&20\u0011\u001F]>ääêâôÊÌ", "B\u00144c\u009E"), 0, false));
                        var progress = _xx__xx__x_x_xxx_xx_x_x_._xx__x_x__x___x_xx__xx;
                        var status = _x_xxxxx___xxxx_x__x_x.__xx_xx_x_x_x_x_xx___(______x_x__xxxx_x_xx__.GetText(Unscramble("¼ifbz{\rnTTZ2(\u0011-\u0007\u0007\u0004\u0004PÁéÿÿÕÁÁÑ", "¤xE\u0096o¦(\u001Cú8"), 0, false), calendar._xx__x___x__x__xx____x_, calendar.____x_x___x__x_xx___x_xx.__x___xx_xx_xxxx_x__xxx_, _x_xxxxx___xxxx_x__x_x.__x_xxxxx___xxx__x__.TextOnly, ___x___xx_xx__x____xx_xx.Active);
                        progress._xx_x_x_x_x_xx__xxxxxx_x(status);

                        // The callback receives the index of each event as it is imported, writes
                        // it into the same status object and reports that object again, so every
                        // progress update reuses one instance.
                        var importResult = calendar._xx___xx_x__xxx_xx_xx_x(result.CalendarEvents, index =>
                        {
                            status.___xx_xx_x_xx_xxxx_xx_x_ = index;
                            _xx__xx__x_x_xxx_xx_x_x_._xx__x_x__x___x_xx__xx._xx_x_x_x_x_xx__xxxxxx_x(status);
                        });
                        // After the import, the status kind changes from TextOnly to Progress and
                        // is reported once more.
                        status.___x_xxxxx_x_x___xx___x_ = _x_xxxxx___xxxx_x__x_x.__x_xxxxx___xxx__x__.Progress;
                        progress._xx_x_x_x_x_xx__xxxxxx_x(status);

                        // When this check on importResult is true, a message with two localized
                        // texts is shown, and the code then carries on to the completion report.
                        if (importResult.___x__xx______x_xxx___())
                        {
                            _xx__xx__x_x_xxx_xx_x_x_._xx__x_x__x___x_xx__xx._x___xx_x__xxxx_xxxx____(
                                ______x_x__xxxx_x_xx__.GetText(Unscramble("6\u0010áëáò²çÏÝÝË£\u0088¢¾\u008C\u009D\u0083Ùªoyx~", "¸øµ\u000BJ"), 0, false),
                                ______x_x__xxxx_x_xx__.GetText(Unscramble("", ""), 0, false));
                        }

                        // Item of the import result is the count shown in the Completed status.
                        importedCount = importResult.Item;
                        __xxxx_xxxx___x__xxx_xx_._x__xxx_xxx_x__xxx____x._xxx_x_xxx_x_xxx_xxx__x._x_x_____xx__x__x__x___.__xxx__x__xx_xx_x_x_xxxx();

                        _xx__xx__x_x_xxx_xx_x_x_._xx__x_x__x___x_xx__xx._xx_x_x_x_x_xx__xxxxxx_x(_x_xxxxx___xxxx_x__x_x.__xx_xx_x_x_x_x_xx___(
                            ______x_x__xxxx_x_xx__.GetText(Unscramble("ÜöÇÁÛÜì\u008Dµ»»\u0091\u0089¶\u008Cggdd0`ZVT5;\u000B31\u0001\u001F\u0017\u001D", ""), new[] { importedCount.ToString(Unscramble("U\u0012", "+NC^¦")) }),
                            calendar._xx__x___x__x__xx____x_,
                            calendar.____x_x___x__x_xx___x_xx.__x___xx_xx_xxxx_x__xxx_,
                            _x_xxxxx___xxxx_x__x_x.__x_xxxxx___xxx__x__.Completed,
                            ___x___xx_xx__x____xx_xx.None));
                        // Closing the batch is the last step, so an exception earlier in the task
                        // skips it.
                        _xx__xx__x_x_xxx_xx_x_x_.__xxxx_x_x_xx_x_x_xxxx__._xxxx___xxxxx___x___(batchId);
                    }));
                }
            }

            // Runs right after the task starts, so the dialog can disappear while the import is
            // still running. The task uses only the calendar and the fetched result, not the
            // pickers.
            this.Close();
        }

        private void OnCanvasBoundsChanged(object sender, EventArgs e)
        {
            // On every resize, passes the canvas, the box and the new bounds to a layout helper so
            // the box follows the canvas size.
            __xx____x___xxx____x_xx._xx_xx___xxxxx_xx_x____(_canvas, _layoutBox, _canvas.Bounds);
        }

        /// <summary>
        /// The same per-character XOR as ButtonDialog.Unscramble. Because it is private, each class
        /// keeps its own copy.
        /// </summary>
        private static string Unscramble(string data, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = data.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }

}
