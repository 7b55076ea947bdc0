/*
 * Shows a small window for importing calendar events within a date range chosen with two pickers.
 * A label shows how many events fall in that range and is updated whenever either date changes.
 * Confirming fetches the events for the range again and hands them to a background task. That task
 * reports progress while the import runs, shows a message when the result check is true, and
 * reports the final count. The window closes right after the task is started, without waiting for
 * it to finish. Both the counting and the import read the same shared brain object and do nothing
 * when it is null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WelreLio.__x__x_xx_xx_xx___x__x_;
using WelreLio.__x__x_xx____x______x_x_;
using WelreLio._xx__xx__x_x_x___x__xxx_;
using WelreLio._xx__xx__x_x_x___x__xxx_.__x__xxxx_________xxx___x__x;
using WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_;
using WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx;
using WelreLio.__x_x________x___;
using Xwt;
using Color = Xwt.Drawing.Color;
using Context = Xwt.Drawing.Context;
using Point = Xwt.Point;
using Rectangle = Xwt.Rectangle;

namespace WelreLio._x_x_x_________xx_____x
{
    public class _xxxx__x_xxxx__x_xx__ : _x__xxx___xxx_xx__x_x_
    {
        /// <summary>
        /// The canvas hosts _contentBox and is the window content; the bounds handler lays the box
        /// out within it.
        /// </summary>
        private readonly Canvas _canvas;
        private readonly VBox _contentBox;
        private readonly _________xxxx_xx__xx__xx _fromDatePicker;
        private readonly _________xxxx_xx__xx__xx _toDatePicker;
        private readonly __xx_xx___xx_xx__xx___ _eventCountLabel;

        public _xxxx__x_xxxx__x_xx__()
        {
            // The base class adds the extra button before the confirm button, and the confirm
            // button is wired to OnImport.
            _xx_xxxx__x__xx_xx__xx_x();
            _x____x_xx_xxxx_xxx_xx(
                WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(
                    DecodeText("þ¶¾¥·±È©\u0091\u0097f~t", "Öáß$Ê"), 0,
                    false), OnImport);
            _contentBox = new VBox();
            var headerLabel = new __xx_xx___xx_xx__xx___(
                WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(
                    DecodeText("VpAKAR\u0012\u0007/==+\u0003(\u0002\u001Eìýã¹ÖÀÍ×ß³", ""), 0,
                    false)) {
                MarginTop = 10,
                MarginLeft = 10
            };
            _contentBox.PackStart(headerLabel);
            var hBox = new HBox();
            var today = DateTime.Today;
            _fromDatePicker = new _________xxxx_xx__xx__xx(){WidthRequest = 75};
            // The range starts one month before today; on March 15 the pickers show February 15
            // through March 16.
            _fromDatePicker._xx___x____xxx__xxxxx__x = today.AddMonths(-1);
            {
                _fromDatePicker.Changed += OnDateChanged;
            }
            _toDatePicker = new _________xxxx_xx__xx__xx(){WidthRequest = 75};
            // Tomorrow is used rather than today, so events later today still fall inside the
            // range.
            _toDatePicker._xx___x____xxx__xxxxx__x = today + TimeSpan.FromDays(1);
            {
                _toDatePicker.Changed += OnDateChanged;
            }
            hBox.PackStart(_fromDatePicker);
            hBox.PackStart(new __xx_xx___xx_xx__xx___(
                WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(
                    DecodeText("", "4\u008E\u0090\rô"), 0,
                    false)));
            hBox.PackStart(_toDatePicker);
            hBox.MarginLeft = 20;
            hBox.MarginTop = 10;
            _contentBox.PackStart(hBox);
            _eventCountLabel = new __xx_xx___xx_xx__xx___("") {
                MarginTop = 10,
                MarginLeft = 10
            };
            _contentBox.PackStart(_eventCountLabel);
            _canvas = new Canvas();
            _canvas.AddChild(_contentBox);
            // Layout is recalculated whenever the canvas is resized.
            _canvas.BoundsChanged += OnCanvasBoundsChanged;
            Height = 170;
            Width = 300;
            Content = _canvas;
            Title = WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(
                DecodeText("]IFBZ[m\u000E44:\u0012\u00081\rççää°ñÅÇÖ¤", "Â\u0084u\\Zn\u000Eòý"), 0,
                false);
            // The label is filled once at construction, because the Changed handlers only fire on
            // later edits.
            UpdateEventCount();
        }

        private void OnDateChanged(object sender, EventArgs e)
        {
            UpdateEventCount();
        }

        /// <summary>
        /// Counts events in the range, counting each non-recurring event once and each recurring
        /// series once. It returns 0 when there is no brain or when the view check is true.
        /// </summary>
        private int CountEvents(DateTime from,
            DateTime to)
        {
            var brain = __x_xx__xxxx_x___xxxx__.___xx__x___x____xx___xx_;
            if (brain == null)
            {
                return 0;
            }

            var list =
                new List<_x__xxx____xx_xxx_x_x___>();
            var eventView =
                brain._xx_x_xx____x____x_xx__x(from, to, true);
            if (eventView._x__x____x___x___x__xx_())
            {
                return 0;
            }
            foreach (var calendarEvent in eventView.CalendarEvents)
            {
                // A recurring event is kept only when no kept event has the same RecurringEventId,
                // and all recurring events with a null id count as one series. For A
                // (non-recurring), B1 and B2 (id 5) and C (id 7), the list holds B1 and C.
                if (calendarEvent.HasRecurrence && !list.Any((_x__xxx____xx_xxx_x_x___ existing) =>
                    {
                        var recurringEventId = existing.RecurringEventId;
                        var recurringEventId2 = calendarEvent.RecurringEventId;
                        if (recurringEventId.HasValue != recurringEventId2.HasValue)
                        {
                            return false;
                        }

                        return !recurringEventId.HasValue || recurringEventId.GetValueOrDefault() ==
                            recurringEventId2.GetValueOrDefault();
                    }))
                {
                    list.Add(calendarEvent);
                }
            }

            // This replaces CalendarEvents on the fetched view with only the non-recurring events,
            // changing that object. With the example above, the result is 1 + 2 = 3.
            eventView.CalendarEvents = (from calendarEvent in eventView.CalendarEvents
                where !calendarEvent.HasRecurrence
                select calendarEvent).ToList();
            return eventView.CalendarEvents.Count + list.Count;
        }

        private static string DecodeText(string encoded, string key)
        {
            var num =
                (char)(key[0] + key[1] + key[2] + key[3]);
            var @char = encoded.ToCharArray();
            var index = 0;
            while (index < @char.Length)
            {
                @char[index] = (char)(@char[index] ^ (num + index * 7) % 255);
                index++;
            }

            return new string(@char);
        }

        private void UpdateEventCount()
        {
            // The label shows 0 when there is no brain. Otherwise the count is formatted with a
            // decoded format string and inserted into the decoded label text.
            var num = 0;
            if (__x_xx__xxxx_x___xxxx__.___xx__x___x____xx___xx_ != null)
            {
                num = CountEvents(_fromDatePicker._xx___x____xxx__xxxxx__x,
                    _toDatePicker._xx___x____xxx__xxxxx__x);
            }

            _eventCountLabel.Text = WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(
                DecodeText("", "\u0005}±\r¯"),
                new[]
                {
                    num.ToString(
                        DecodeText("°6", "Êà\u0008Kòäüü\u008A"))
                });
        }

        /// <summary>
        /// The dates are read again here instead of reusing the displayed count, so the import uses
        /// the current range even if it changed after the last count.
        /// </summary>
        private void OnImport()
        {
            WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_._xxxx_xx___xx_x___x_xx_x previo;
            int suma;
            var brain = __x_xx__xxxx_x___xxxx__.___xx__x___x____xx___xx_;
            if (brain != null)
            {

                previo = brain._xx_x_xx____x____x_xx__x(_fromDatePicker._xx___x____xxx__xxxxx__x,
                   _toDatePicker._xx___x____xxx__xxxxx__x, true);
                suma = 0;
                // A background import starts only when this check passes and at least one event
                // was fetched. Otherwise the window just closes.
                if (previo.__xx_x__x____xx__x_x__xx() && previo.CalendarEvents.Count > 0)
                {
                    // Task.Run is not awaited, and exceptions from the task go to
                    // EnableExceptionLogging. The code after this block runs at once on the UI
                    // thread.
                    WelreLio.__x__x_xx_xx_xx___x__x_.__xxxx___xxxx__xx_xxx__.EnableExceptionLogging(Task.Run(() => {
                        var value = __x_xxx_xx_x_xxxxxxxx_.__x_x_x________x___.__xx_xx_x_x_x__xxxxxx_x_(
                            WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(
                                DecodeText("ßËÈÜØÙë\u0088¶¶\u0084\u009C\u008A³\u008B`bgi\u000FlJZX0\"<>", ""),
                                0, false));
                        var progress = __x_xxx_xx_x_xxxxxxxx_.__xxx__x__xxxxx_x__xx__x;
                    // A single progress record is created in the InProgress state and then changed
                    // in place as the work proceeds.
                    var parameter =
                            WelreLio._xx__xx__x_x_x___x__xxx_.___xx_x_xx_xxx__x_xx_xxx._xxxxxxx_xxx____xxxxxxxx(
                                WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(
                                    DecodeText("Hz{MGH\u0018y!'7-\u0005\"\u0018\u0010\u0012÷ù¿ÜúÊÈÀÒ¬®", "÷GRzvyJ¥Ê®(Üö"), 0, false),
                                brain.______xx_x_x_x_xxxx__x, brain._xxx_x____x__xxxxx_x___._x__x_x____xxxx_xxx_x_xx,
                                WelreLio._xx__xx__x_x_x___x__xxx_.___xx_x_xx_xxx__x_xx_xxx.____x_x_____xx_xx__x_xx.InProgress,
                                WelreLio._xx__xx__x_x_x___x__xxx_.____x_x_x_x____x_x___xx.Progress);
                        progress._xx__xx_xxxx_xx_x___x_x(parameter);
                        // The import takes every fetched event, including all recurring events.
                        // For each count it receives, the callback stores the count on the record
                        // and reports the record again.
                        var result = brain._xxx_____x_xxx_______xx(previo.CalendarEvents, delegate(int count) {
                            parameter.__x__xx_xx____x_xx____ = count;
                            __x_xxx_xx_x_xxxxxxxx_.__xxx__x__xxxxx_x__xx__x._xx__xx_xxxx_xx_x___x_x(parameter);
                        });
                        // The same record is reported a last time with its state set to Completed.
                        parameter._xxxx__x_xx_x__xx__xx_x_ = WelreLio._xx__xx__x_x_x___x__xxx_.___xx_x_xx_xxx__x_xx_xxx.____x_x_____xx_xx__x_xx.Completed;
                        progress._xx__xx_xxxx_xx_x___x_x(parameter);
                        if (result._x__x____x___x___x__xx_())
                        {
                            __x_xxx_xx_x_xxxxxxxx_.__xxx__x__xxxxx_x__xx__x._x__x_xxx__xx_x_x__xx_(
                                WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(
                                    DecodeText("¶\u0090`d`q3`N^\\4\"\u000B#9\r\u001E\u0002V+ïùøþ", "r;\u009Aª_#"), 0,
                                    false),
                                WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(
                                    DecodeText("]IFBZ[m\u000E44:\u0012\u00081\rççää°ðÂØÔ®¿¡\u0093¯\u0096\u0084\u0080", "\u008A·\u000EÈ×-$ãÎ"), 0,
                                    false));
                        }

                        // Item from the import result is the count shown in the final Information
                        // report.
                        suma = result.Item;
                        __x_xx__xxxx_x___xxxx__.__x____x__xx_xxx_xx___x._xxxx_x________x______x.__x_xxxx_x__x_xxxx__xx_
                            ._xx__x____xx_x____xx__xx();
                        __x_xxx_xx_x_xxxxxxxx_.__xxx__x__xxxxx_x__xx__x._xx__xx_xxxx_xx_x___x_x(
                            WelreLio._xx__xx__x_x_x___x__xxx_.___xx_x_xx_xxx__x_xx_xxx._xxxxxxx_xxx____xxxxxxxx(
                                WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(
                                    DecodeText("", ""),
                                    new[]
                                    {
                                        suma.ToString(
                                            DecodeText("\u008Cù", ""))
                                    }), brain.______xx_x_x_x_xxxx__x, brain._xxx_x____x__xxxxx_x___._x__x_x____xxxx_xxx_x_xx,
                                WelreLio._xx__xx__x_x_x___x__xxx_.___xx_x_xx_xxx__x_xx_xxx.____x_x_____xx_xx__x_xx.Information,
                                WelreLio._xx__xx__x_x_x___x__xxx_.____x_x_x_x____x_x___xx.None));
                        // This call receives the value obtained at the start of the task, after
                        // all reports have been made.
                        __x_xxx_xx_x_xxxxxxxx_.__x_x_x________x___._x_xx____x_xx______xx(value);
                    }));
                }
            }

            // Close runs right away whether or not an import was started.
            Close();
        }

        /// <summary>
        /// Resizes and positions _contentBox to fit the canvas's new bounds.
        /// </summary>
        private void OnCanvasBoundsChanged(object sender, EventArgs e)
        {
            _xx_x_xxx___xx____xx.__x_xx_x__x__xxxxxxxxx_(_canvas, _contentBox,
                _canvas.Bounds);
        }
    }
}
