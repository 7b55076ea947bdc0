/*
 * Shows a dialog in which the user picks a date range, sees how many calendar events fall in it,
 * and imports them by pressing OK. The constructor and both pickers' Changed events call
 * UpdateEventCount, which uses CountEvents to load the range from the shared
 * _x_x_x__xxxx_x_xxxx_x__x._xxx_xxxx__x___x_____ object and count each recurring series once.
 * ImportEvents reloads the same range and starts the import on a background Task that posts
 * progress and summary messages, then reaches base.Close() without waiting for that Task.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WelreLio._x____xx_x__x_____x__;
using WelreLio._xx_xx_x___xxx_x_xx__;
using Xwt;

namespace WelreLio.__x__xx_xxx_x___x_xxxxx_
    {
    public class ImportCalendarEventsDialog : ButtonDialog
        {
        private readonly global::Xwt.Canvas canvas;
        private readonly global::Xwt.VBox contentBox;
        private readonly _xxx_xx_xxx_xx____xx_xx_ startDatePicker;
        private readonly _xxx_xx_xxx_xx____xx_xx_ endDatePicker;
        private readonly _x_xx__xxx_x_____x_x_x__ eventCountLabel;

        public ImportCalendarEventsDialog()
            {
            // OK runs ImportEvents, which reaches base.Close() itself once the import has been
            // started.
            AddCancelButton();
            SetOkButton(WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(DecodeString("\u00d5\u00c3\u00a2\u00a8\u009b\u00db\u00a9\u00a9\u00a7\u00bf\u00a4\u009e\u008a\u0098\u0089v\"Gs\u00c2\u00ae\u00ce\u00b0\u0097\u00bb\u0089\u00b7\u00e5\u008c\u0095",
            "k\u00a9$\u009d\u00e8\u00be\u0094\u0097\u00a3\u00f3\u00ce\u00d2\r\u00ce"), 0, false), ImportEvents);
            contentBox = new();
            var headerLabel = new _x_xx__xxx_x_____x_x_x__(WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(DecodeString("\u008f\u009d\u00ca\u00c8\u0093\u00bb\u008f\u008f\u00b2\u00a7\u00a3y\u00f3\u0096\u008c\u00cc\u00ba\u00e1\u009a\u00a6\u0096\u0092",
            "\u00e8\u00d8\u0090T\u00c1\u00c1g\u009aX\u0097\u0093>Bq"), 0, false)); { headerLabel.MarginTop = 10; headerLabel.MarginLeft = 10; }
            contentBox.PackStart(headerLabel);
            var dateBox = new HBox();
            var today = DateTime.Today;
            // AddMonths clamps the day, so on a 31st the start date becomes the last day of a
            // shorter previous month. The end date is tomorrow, which keeps today inside the
            // range.
            startDatePicker = new _xxx_xx_xxx_xx____xx_xx_ { __xx___xxxxx_xx__x_x_xx_ = today.AddMonths(-1), WidthRequest = 75 };
            // The handlers are attached after the initializer has set the date, so the initial
            // assignment cannot call UpdateEventCount before eventCountLabel exists.
            startDatePicker.Changed += OnDateChanged;
            endDatePicker = new _xxx_xx_xxx_xx____xx_xx_ { __xx___xxxxx_xx__x_x_xx_ = today + TimeSpan.FromDays(1), WidthRequest = 75 };
            endDatePicker.Changed += OnDateChanged;
            dateBox.PackStart(startDatePicker);
            dateBox.PackStart(new _x_xx__xxx_x_____x_x_x__(WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(DecodeString("\u00c9\u00f1\u0080\u0089\u00d1\u0081\u00b3\u0087\u0081\u0081{\u0096\u0093\u008fl_;\u008d\u0081HUQJG",
            "\u00bf\u00b4;!\u00ca\u00ce\f\u00b0&\u00c1\u00d8?\u00cb\u00ca"), 0, false)));
            dateBox.PackStart(endDatePicker);
            { dateBox.MarginLeft = 20; dateBox.MarginTop = 10; }
            contentBox.PackStart(dateBox);
            eventCountLabel = new _x_xx__xxx_x_____x_x_x__("") { MarginTop = 10, MarginLeft = 10 };
            contentBox.PackStart(eventCountLabel);
            canvas = new Xwt.Canvas();
            canvas.AddChild(contentBox);
            canvas.BoundsChanged += OnCanvasBoundsChanged;
            Height = 170;
            Width = 300;
            Content = canvas;
            Title = WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(DecodeString("\u00c2\u00e4\u00f5\u00f7\u00cd\u00ce\u009e\u00f3\u00db\u00a9\u00a9\u00a7\u00bf\u00a4\u009e\u008a\u0098\u0089v\"GsUDJ",
            "\u00f4\u00c9qVT\u00ae\u00abk\u00b6\u00d3\u00de\u00b0S|}\u00a9\u00e4"), 0, false);
            // Runs last because it reads both pickers and writes eventCountLabel, and all three
            // must already be assigned.
            UpdateEventCount();
            }

        private void OnDateChanged(object sender, EventArgs e)
            {
            UpdateEventCount();
            }

        /// <summary>
        /// Returns the number of non-recurring events plus one per distinct RecurringEventId. For
        /// example, 3 single events and 5 occurrences of 2 series give 3 + 2 = 5. It returns 0 when
        /// the shared object is null or when result.___x__x__xxx_x_xx__xx__() is true.
        /// </summary>
        private int CountEvents(DateTime start, DateTime end)
            {
            var brain = _x_x_x__xxxx_x_xxxx_x__x._xxx_xxxx__x___x_____;
            if (brain == null)
                return 0;
            var recurringEvents = new List<____x_xx_xx__xxxx___x_._x_xxxx_xx__x_xxxx_xx__x>();
            var result = brain._x_xxxx_xxx_xxxxx_x___x_(start, end, true);
            if (result.___x__x__xxx_x_xx__xx__())
                return 0;
            foreach (var calendarEvent in result.CalendarEvents)
                {
                // Any scans the whole list for each event, so the cost grows with the number of
                // events times the number of distinct series.
                if (calendarEvent.HasRecurrence && !recurringEvents.Any(other =>
                other.RecurringEventId == calendarEvent.RecurringEventId))
                    {
                    recurringEvents.Add(calendarEvent);
                    }
                }
            // Reassigning result.CalendarEvents drops every recurring occurrence from the list,
            // which is why the series are counted through recurringEvents instead.
            result.CalendarEvents = result.CalendarEvents.Where(other => !other.HasRecurrence).ToList();
            return result.CalendarEvents.Count + recurringEvents.Count;
            }

        /// <summary>
        /// Same XOR routine as ButtonDialog's DecodeString, repeated here because that one is
        /// private.
        /// </summary>
        private static string DecodeString(string data, string key)
            {
            var seed = (char)(key[0]
                + key[1]
                + key[2]
                + key[3]);
            var chars = data.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
                {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
                }
            return new string(chars);
            }

        private void UpdateEventCount()
            {
            var count = 0;
            // With no shared object, count stays 0 and the label is still updated.
            if (_x_x_x__xxxx_x_xxxx_x__x._xxx_xxxx__x___x_____ != null)
                count = CountEvents(startDatePicker.__xx___xxxxx_xx__x_x_xx_, endDatePicker.__xx___xxxxx_xx__x_x_xx_);
            // The count is passed as the single argument to GetText and formatted with a decoded
            // format string.
            eventCountLabel.Text = WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(DecodeString("\r962\n\u000b]>\u00e4\u00e4\u00ea\u00e2\u00f8\u00e1\u00dd\u00d7\u00d7\u00b4\u00b4\u00e0\u0090\u00aa\u0086\u0084\u0085\u008bFh{{x",
            "Fh{{\u0089\u00fe"), new string[1] { count.ToString(DecodeString("\u0089\u00fe", "")) });
            }

        /// <summary>
        /// Loads events for the current picker range. Only when the load check passes and at least
        /// one event is returned does it start the import.
        /// </summary>
        private void ImportEvents()
            {
            _x__x___x_xxxx_xxx_xx._x_x___x__xxxx_xxxxx_xx loadResult;
            int importedCount;
            // Copying the static member into a local means the Task keeps using this same object
            // even if the member is reassigned later.
            _x____xx_x__x_____x__.__xx__x__xx____x__xx_x brain = _x_x_x__xxxx_x_xxxx_x__x._xxx_xxxx__x___x_____;
            if (brain != null)
                {
                loadResult = brain._x_xxxx_xxx_xxxxx_x___x_(startDatePicker.__xx___xxxxx_xx__x_x_xx_, endDatePicker.__xx___xxxxx_xx__x_x_xx_, true);
                importedCount = 0;
                // Unlike CountEvents, this does not collapse recurring occurrences: the whole
                // loaded list is handed to the import.
                if (loadResult.___x__x____x__x_xxx_x___() && loadResult.CalendarEvents.Count > 0)
                    {
                    // The Task is handed to EnableExceptionLogging rather than awaited, so
                    // ImportEvents goes on to Close immediately.
                    WelreLio._xx_xx__xx__xxxxx_x_xx__._xxxxxxxx__x_xxxx_x__xx_.EnableExceptionLogging(Task.Run(() =>
                        {
                        // The id is passed back to __x__xxxx__xx_xx_xx_ as the task's last step,
                        // so an exception thrown earlier in the task skips that call.
                        Guid operationId = _xx_xxx__x_xx__x__x__x__.__xxxx___xx_xxxx__xx_xx_.______x__xxx_xxxx_(WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(DecodeString("\u00ce\u00f8\u00f9\u00c3\u00f3\u00d9\u0094\u00b4\u00a3\u00a7", "\u00a7\u00df=\u00de\u0097n\u00b0"), 0, false));
                        var messages = _xx_xxx__x_xx__x__x__x__._xxxxxxxxxx_xx__x_xx___x;
                        var progressMessage = ____xxx_x_xxx__xx_x_x__._xx_xxx__xx___xxx_xx_x(WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(DecodeString("\u00ce\u00f8\u00f9\u00f3\u00c9\u00ca\u009a\u00ff\u00a7\u00a5\u00b5\u00a3\u00bb\u00a0\u009a\u0096\u0094vz>S{IIGS//",
                        "\u00cf\u0091\u0084\u00a4\u00a5\u00fb"), 0, false), brain._x_x_xxxxx_xx___x_x_____, brain.__x_x_x_x_x_x___x_xx._xxx_x__x_xxxx_x___x_, ____xxx_x_xxx__xx_x_x__._x__xx_xxx_xxxx__xxxxxxx.Progress, _xx_xxx____x_x______xx_x.ShowProgress);
                        messages._xxx_x__x_x__x__x_xx__x_(progressMessage);
                        // Called once per progress report: it stores the value in progressMessage
                        // and posts that same object again.
                        var importResult = brain._x_x_xxxxx_xxx__x__(loadResult.CalendarEvents, progress =>
                            {
                            progressMessage._x_x_x_xx_xxx_x__xxx_x_x = progress;
                            _xx_xxx__x_xx__x__x__x__._xxxxxxxxxx_xx__x_xx___x._xxx_x__x_x__x__x_xx__x_(progressMessage);
                            });
                        // After the import returns, the same message object is marked Completed
                        // and posted once more.
                        progressMessage._x___xxxx__x_x__x_xx_xx = ____xxx_x_xxx__xx_x_x__._x__xx_xxx_xxxx__xxxxxxx.Completed;
                        messages._xxx_x__x_x__x__x_xx__x_(progressMessage);
                        // Even when this check is true, execution continues on to read
                        // importResult.Item and post the summary message.
                        if (importResult.___x__x__xxx_x_xx__xx__())
                            {
                            _xx_xxx__x_xx__x__x__x__._xxxxxxxxxx_xx__x_xx___x.__xxx__xxx_x_____xxxxx__(WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(DecodeString("\u00a8\u00a9\u00e5\u0094\u00b7H\u0095I\u00d3F.\u00bc", "\u00ce\u00f2-\u00d8&\u00e9\u00c0}\u00dbX\u001d"), 0, false), WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(DecodeString("o=ei5-\u00e2aiB\u0015Raaz,.<gvxXw6\u00ea&s\u00f4\u00e8\u0094\u00d3\u00e7\u009f\u00de&-KU}\u00a9\u00b9(?M",
                            "\u0095Y\u00c6\u00efN\u00b7I\u00e0c\u00cec\u001c\u009e"), 0, false));
                            }
                        // importedCount is a captured outer local, and this write happens on the
                        // task thread, possibly after ImportEvents has already returned.
                        importedCount = importResult.Item;
                        _x_x_x__xxxx_x_xxxx_x__x.____x_x______x_xx__x_x_x.___xx_x__x______xxx___x._x__xxx__xxx_xxxxxx__x_x._x_______xx__xxxx__x_x_();
                        // The summary is posted as an Info message with the imported count as its
                        // only argument.
                        _xx_xxx__x_xx__x__x__x__._xxxxxxxxxx_xx__x_xx___x._xxx_x__x_x__x__x_xx__x_(____xxx_x_xxx__xx_x_x__._xx_xxx__xx___xxx_xx_x(WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(DecodeString("t^_)#4t%\r\u0003\u0013\t\u00e1\u00ce\u00e4\u00fc\u00ce\u00d3\u00dd\u009b\u00f9\u00b5\u00af\u00bf\u00ac\u00ac\u00a2\u0088\u0098\u009ewou",
                        "\u00ed%\u00bd_\u00a5(\u00a7\u00a7\u00a6\u00c3m7\u00c3"), new string[1] { importedCount.ToString(DecodeString("e\u0002", "")) }), brain._x_x_xxxxx_xx___x_x_____, brain.__x_x_x_x_x_x___x_xx._xxx_x__x_xxxx_x___x_, ____xxx_x_xxx__xx_x_x__._x__xx_xxx_xxxx__xxxxxxx.Info, _xx_xxx____x_x______xx_x.None));
                        _xx_xxx__x_xx__x__x__x__.__xxxx___xx_xxxx__xx_xx_.__x__xxxx__xx_xx_xx_(operationId);
                        }));
                    }
                }
            // Reached on every path, including when nothing loads or the list is empty.
            base.Close();
            }

        /// <summary>
        /// Runs on each bounds change and passes the canvas, contentBox and the new bounds to
        /// _____x_x_x_xx_xx____xx_._xxxxxx_x_xxxxxxx___x_x.
        /// </summary>
        private void OnCanvasBoundsChanged(object sender, EventArgs e)
            => _____x_x_x_xx_xx____xx_._xxxxxx_x_xxxxxxx___x_x(canvas, contentBox, canvas.Bounds);
        }
    }
