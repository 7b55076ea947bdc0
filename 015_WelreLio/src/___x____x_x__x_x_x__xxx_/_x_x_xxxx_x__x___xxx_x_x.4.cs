/*
 * Builds and sizes the popup's widgets and moves an event's data into them. BuildLayout creates
 * every field that WireEvents and LoadEvent later use, stacking rows from top to bottom. The text
 * fields report their heights, which UpdateHeight adds to a fixed base. LoadEvent fills the inputs
 * from an existing event, or from the calendar's range for a new one, then settles recurrence,
 * registers the id and computes the cached date-times. FindReminderIndex maps minute counts onto
 * the reminder list, and the source helpers attach or clear the item the event came from.
 */
using System;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_;
using Xwt;
using Xwt.Drawing;
namespace WelreLio.___x____x_x__x_x_x__xxx_
{
    public partial class _x_x_xxxx_x__x___xxx_x_x
    {
        /// <summary>
        /// The rows are, in order: source with menu button and color swatch; start and end pickers;
        /// all-day and reminder options; an occurrence row for recurring instances; the recurrence
        /// button with its label; then summary, location and description. The event is used here
        /// only for the occurrence row.
        /// </summary>
        private void BuildLayout(WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx_x_x__xx_xxxx calendarEvent)
        {
            Width = DefaultWidth;
            Height = initialHeight;
            Padding = 0;
            var mainBox = new VBox
            {
                Spacing = 0
            };
            // Widgets added to themedWidgets receive the platform styling call in OnShown.
            themedWidgets.Add(mainBox);
            Content = mainBox;
            var sourceRow = new HBox
            {
                MarginLeft = 10,
                MarginRight = 10,
                MarginTop = 10
            };
            mainBox.PackStart(sourceRow);
            sourceView = new _xx__xx_xxx_x____xxx___(brain, null, null);
            sourceView.HeightRequest = 30;
            sourceRow.PackStart(sourceView, true);
            sourceMenuButton = new __x_____x_xxxxxx_x_x_xx_(Decode("|GS\u007F6*;7N#\u000B\u0006\u0017÷åá¶ÖËÌÓÞ±ç\u0092¢ª\u0091\u0083\u009D\u0089,HscwJB\u001DJ//", ""), (string)null)
            {
                _xx_xxxx___xxxxxx_xx_xx = true,
                MinWidth = 24,
                MinHeight = 24
            };
            if (WelreLio.Common.ClientInfo.IsMacOS)
            {
                sourceMenuButton.MarginTop = 4;
                sourceMenuButton.MarginBottom = 4;
            }
            sourceRow.PackStart(sourceMenuButton);
            colorSwatch = new DrawCallbackCanvas(DrawColorSwatch)
            {
                WidthRequest = 18,
                MarginTop = 6,
                MarginBottom = 6
            };
            sourceRow.PackStart(colorSwatch);
            colorSwatch.Sensitive = brain._x_xxx__x_xxxx__xxx__x__();
            var dateRow = new HBox
            {
                MarginLeft = 10,
                MarginRight = 10,
                MarginTop = 5
            };
            mainBox.PackStart(dateRow);
            themedWidgets.Add(dateRow);
            startDate = new _____x_____xxx__x__x_xx_
            {
                WidthRequest = PickerWidth,
                ___xx____xx__xxxxxx_xxx = 36500
            };
            dateRow.PackStart(startDate);
            startTime = new _xx_xx__x__xx__xxxxxx__
            {
                WidthRequest = PickerWidth
            };
            dateRow.PackStart(startTime);
            dateRow.PackStart(new _x_x__xxxx_x_xx_xx_x____(_x___xx__x_____x__xxxxxx.GetText(Decode("×ãüýóÏÃÑ\u0095\u0096¦", "Ç\u00189jr©¨º\u0004%"), 0, false)));
            endDate = new _____x_____xxx__x__x_xx_
            {
                WidthRequest = PickerWidth,
                ___xx____xx__xxxxxx_xxx = 36500
            };
            dateRow.PackStart(endDate);
            endTime = new _xx_xx__x__xx__xxxxxx__
            {
                WidthRequest = PickerWidth
            };
            dateRow.PackStart(endTime);
            var optionsRow = new HBox
            {
                MarginLeft = 10,
                MarginRight = 10,
                MarginTop = 5
            };
            mainBox.PackStart(optionsRow);
            themedWidgets.Add(optionsRow);
            var checkBoxes = new HBox
            {
                VerticalPlacement = WidgetPlacement.Start,
                MarginTop = 4,
                MarginBottom = 4
            };
            optionsRow.PackStart(checkBoxes);
            allDayCheck = new _______xx_x____xx_xx__xx(_x___xx__x_____x__xxxxxx.GetText(Decode("?\u001B\u0014åëçûù\u008DëÝÔû§´", ""), 0, false));
            checkBoxes.PackStart(allDayCheck);
            reminderCheck = new _______xx_x____xx_xx__xx(_x___xx__x_____x__xxxxxx.GetText(Decode("£\u0097khxrLL\u001Ee[(%=>\u0004\u001A", "áCýÔpPõT"), 0, false));
            checkBoxes.PackStart(reminderCheck);
            reminderCombo = new ___x_x_x_xx__xx__xx____
            {
                Visible = false
            };
            // The items are added in array order, so a combo index maps straight back to a minute
            // count in reminderMinuteOptions.
            foreach (var minutes in reminderMinuteOptions)
            {
                reminderCombo.Items.Add(WelreLio._xx_xx_x__xx______x____x._x__x_xxx__xx_xx_x_xx_x._xxx__x______x_x____.__x_x_____x_xx_____xxx_(TimeSpan.FromMinutes(minutes)));
            }
            // Selects 10 minutes (index 1) so that a later tick of the reminder box starts from
            // the default.
            reminderCombo.SelectedIndex = FindReminderIndex(DefaultReminderMinutes);
            optionsRow.PackStart(reminderCombo);
            if (calendarEvent != null && calendarEvent.IsRecurringInstance)
            {
                // The occurrence row adds 20 to the height before any field heights are reported.
                Height += 20;
                var instanceRow = new HBox
                {
                    MarginLeft = 10,
                    MarginRight = 10,
                    MarginTop = 5
                };
                var format = Decode("\u0085±²\u0083\u0081\u009D\u0095f$EpvUdGi'*%%,\u000C\u0002\u0014?÷íáâ", "\u001A¥¤mëó2\u0082³@");
                // Adds one to the index from the event so that the first occurrence reads as 1 in
                // the label.
                int occurrence = calendarEvent._xx_x___xxx__xxx_x_xxxx(brain.___x_xxxxx_x___xx____x_(calendarEvent)) + 1;
                string[] formatArgs = new string[1] { occurrence.ToString() };
                recurringInstanceLabel = new _x_x__xxxx_x_xx_xx_x____(_x___xx__x_____x__xxxxxx.GetText(format, formatArgs));
                recurringInstanceLabel.TextColor = Colors.MediumBlue;
                instanceRow.PackStart(recurringInstanceLabel);
                mainBox.PackStart(instanceRow);
            }
            var buttonRow = new HBox
            {
                MarginLeft = 10 - (WelreLio.Common.ClientInfo.IsMacOS ? 6 : 0),
                MarginRight = 10,
                MarginTop = 5
            };
            recurrenceButton = new _x_x__xx_xxx_xx__x___x_(_x___xx__x_____x__xxxxxx.GetText(Decode("áÕ®¯½±±\u0083Ã¦\u009Esopl", ":×@cPþ\t\u0012\u001F¡"), 0, false));
            recurrenceButton.Sensitive = brain._x_xxx__x_xxxx__xxx__x__();
            recurrenceButton.Clicked += OnRecurrenceButtonClicked;
            buttonRow.PackStart(recurrenceButton);
            recurrenceLabel = new _x_x__xxxx_x_xx_xx_x____
            {
                WidthRequest = 250
            };
            buttonRow.PackStart(recurrenceLabel);
            mainBox.PackStart(buttonRow);
            themedWidgets.Add(buttonRow);
            summary = new WelreLio.___x____x_x__x_x_x__xxx_._xx___x_xx_x_x__x___x_xx._xx_x__x__x_x__x__x____(Ixlerio._x_x_xx__x__x_xxxxx___.___xx_x___xx_xx___xx___.SingleLine, true, false, true)
            {
                ____x_xx_x_xx_xxx_x__x_ = _x___xx__x_____x__xxxxxx.GetText(Decode("\u001F;4\u0005\u000B\u0007\u001B\u0019\u00ADÏçýñÒþÁÖ¯¨¢®", ""), 0, false),
                MarginLeft = 10,
                MarginRight = 10,
                MarginTop = 5
            };
            summary.__x______xxx___xx______x(1024);
            // Each text field's height report is stored and the window height is recomputed, so
            // the popup grows and shrinks with its content.
            summary.__xxx___xxxx_xx_x_x += (sender, e) =>
            {
                summaryHeight = e.__x_x_x_xx_xxxxxxxxx_;
                UpdateHeight();
            };
            mainBox.PackStart(summary, true);
            location = new WelreLio.___x____x_x__x_x_x__xxx_._xx___x_xx_x_x__x___x_xx._xx_x__x__x_x__x__x____(Ixlerio._x_x_xx__x__x_xxxxx___.___xx_x___xx_xx___xx___.SingleLine, true, false, true)
            {
                ____x_xx_x_xx_xxx_x__x_ = _x___xx__x_____x__xxxxxx.GetText(Decode("", ""), 0, false),
                MarginLeft = 10,
                MarginRight = 10,
                MarginBottom = 5
            };
            location.__xxx___xxxx_xx_x_x += (sender, e) =>
            {
                locationHeight = e.__x_x_x_xx_xxxxxxxxx_;
                UpdateHeight();
            };
            location.__x______xxx___xx______x(1024);
            mainBox.PackStart(location, true);
            description = new WelreLio.___x____x_x__x_x_x__xxx_._xx___x_xx_x_x__x___x_xx._xx_x__x__x_x__x__x____(Ixlerio._x_x_xx__x__x_xxxxx___.___xx_x___xx_xx___xx___.MultiLine, false, false, true)
            {
                ____x_xx_x_xx_xxx_x__x_ = _x___xx__x_____x__xxxxxx.GetText(Decode("", "òhÜ\u009A®·"), 0, false) + Decode("¯¾", "") + _x___xx__x_____x__xxxxxx.GetText(Decode("FwjSFIP\u0012\u0010?!(0\u0014\u0019\u00076ãûûóñÒÂ", "¢\u0090\u0083T=É"), 0, false) + Decode("v", "bÚRÏëÂ¿\u0015ªJÀ\u0087©\u0097"),
                MarginLeft = 10,
                MarginRight = 10,
            };
            description._x__xxx_x_xx_xxx_x_x_xx._xxx_x__x____xxxx_xx_xx_.__x__x_xx_xxxxxxx______x(DescriptionLineHeight, 4, 4, 30);
            description.__xxx___xxxx_xx_x_x += (sender, e) =>
            {
                descriptionHeight = e.__x_x_x_xx_xxxxxxxxx_;
                UpdateHeight();
            };
            description.__x______xxx___xx______x(4000);
            description._x__xxx_x_xx_xxx_x_x_xx._xxx_x__x____xxxx_xx_xx_.__x___xxx___x________xx_ = false;
            mainBox.PackStart(description, true);
        }
        private void UpdateHeight()
        {
            // For example, off macOS a 30 summary, 20 description and 30 location give 147 + 80 =
            // 227. The result is then passed with Screen to the same positioning call used after
            // showing other popups.
            double height = fixedHeight + summaryHeight + descriptionHeight + locationHeight;
            Height = height;
            _____xx_x_x___xxxx___xxx(Screen);
        }
        /// <summary>
        /// Finds the color an event falls back to when it has no explicit color, using its source
        /// item.
        /// </summary>
        private WelreLio.__xxxxx___xx____x__xx__._____xx_x_x__xx__xx_x GetSourceColor(WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx_x_x__xx_xxxx calendarEvent)
        {
            if (calendarEvent.SourceId.HasValue)
            {
                if (calendarEvent.SourceType == WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx_x_x__xx_xxxx.___xx___x_x_xx__x_x__x_.Thought)
                {
                    WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx thought = brain._x______x__xx__x_x_xxxxx(calendarEvent.SourceId.Value).Thought;
                    if (thought != null)
                    {
                        ((WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.___xxxxx_xx___x__xx___xx._xxxxxx___x_x__xxx__x_<WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx>)brain._xx__xxx_xxxx___x_x__xx())._xxxxx_xxxx_xx____x___(thought);
                        // For a thought source, its first optional color wins, then its second. A
                        // link source offers one color. Anything else, including a missing item,
                        // ends in the platform default.
                        if (thought.__xxxxx____xx____x__x_xx.HasValue)
                        {
                            return thought.__xxxxx____xx____x__x_xx.Value;
                        }
                        if (thought.___xx_x__x__x_xxx__xxxxx.HasValue)
                        {
                            return thought.___xx_x__x__x_xxx__xxxxx.Value;
                        }
                    }
                }
                else if (calendarEvent.SourceType == WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx_x_x__xx_xxxx.___xx___x_x_xx__x_x__x_.Link)
                {
                    WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__x_xxxx__x_xx_x_xx___x link = brain._x_xxxxxxx_xx_xx__xx__(calendarEvent.SourceId.Value).Link;
                    if (link != null)
                    {
                        ((WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.___xxxxx_xx___x__xx___xx._xxxxxx___x_x__xxx__x_<WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__x_xxxx__x_xx_x_xx___x>)brain.__x__x_xxxx__x__x_x____x())._xxxxx_xxxx_xx____x___(link);
                        if (link.____xx__xx_xx___xx_xx_x.HasValue)
                        {
                            return link.____xx__xx_xx___xx_xx_x.Value;
                        }
                    }
                }
            }
            return _x_x_x__xxx__x___x_x_._____x_x__xxx_xx__x_xx__(_x__xx__xx__xxxx_xx__x_.____xx__x_xx____xxxxxx_);
        }
        private void LoadEvent(WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx_x_x__xx_xxxx calendarEvent)
        {
            // A null event means a new one is being created; the two branches differ in where the
            // starting values come from.
            if (calendarEvent != null)
            {
                summary.__x_x_____xx__xx_xx_xxx_ = calendarEvent.Summary;
                location.__x_x_____xx__xx_xx_xxx_ = calendarEvent.Location;
                description.__x_x_____xx__xx_xx_xxx_ = calendarEvent.Description;
                startDate._xx_x_xx__x_x__xx__xxx_ = calendarEvent.LocalStartDateTime;
                startTime._xxxx__xxx__xxx____xxxx = calendarEvent.LocalStartDateTime.TimeOfDay;
                endDate._xx_x_xx__x_x__xx__xxx_ = calendarEvent.LocalEndDateTime;
                endTime._xxxx__xxx__xxx____xxxx = calendarEvent.LocalEndDateTime.TimeOfDay;
                if (calendarEvent.IsAllDay)
                {
                    allDayCheck.Active = true;
                }
                // Parsing may yield null; the check after both branches then supplies a default
                // recurrence.
                recurrence = WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.___xxxxx_xx___x__xx___xx.____x__x_xxx_x____x__x_x.___xx_x______xx__xx__xx(calendarEvent.RecurrenceData);
                color = calendarEvent.Color;
                // Computed from the source, so that EffectiveColor has a fallback when the event's
                // color is null.
                defaultColor = GetSourceColor(calendarEvent);
                if (calendarEvent.ReminderMinutes.HasValue)
                {
                    reminderCheck.State = CheckBoxState.On;
                    reminderCombo.Visible = true;
                    reminderCombo.SelectedIndex = FindReminderIndex(calendarEvent.ReminderMinutes.Value);
                }
                else
                {
                    reminderCheck.State = CheckBoxState.Off;
                    reminderCombo.Visible = false;
                    // With no reminder, the combo is still preset to the default, so ticking the
                    // box shows 10 minutes.
                    reminderCombo.SelectedIndex = FindReminderIndex(DefaultReminderMinutes);
                }
                _xx_x__xxx____x__xxxxx(calendarEvent.SourceId, calendarEvent.SourceType);
            }
            else
            {
                isNewEvent = true;
                // A new event takes its start and end from the calendar's member object, and
                // becomes all-day when that object reports it.
                var start = calendar._____xxxxxxx__xx__x____x.___xxx__x_x__xxx_xx();
                var end = calendar._____xxxxxxx__xx__x____x.____xx___xx_x_xxxxxx__();
                startDate._xx_x_xx__x_x__xx__xxx_ = start;
                startTime._xxxx__xxx__xxx____xxxx = start.TimeOfDay;
                endDate._xx_x_xx__x_x__xx__xxx_ = end;
                endTime._xxxx__xxx__xxx____xxxx = end.TimeOfDay;
                if (calendar._____xxxxxxx__xx__x____x._x_x__xxxxxxx_x_xxxxx__())
                    allDayCheck.Active = true;
                // A null id detaches any source; the source type passed here is ignored in that
                // case.
                _xx_x__xxx____x__xxxxx(null, WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx_x_x__xx_xxxx.___xx___x_x_xx__x_x__x_.Thought);
            }
            if (recurrence == null)
                recurrence = new WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.___xxxxx_xx___x__xx___xx.____x__x_xxx_x____x__x_x();
            UpdateRecurrenceLabel();
            // Registers this event with the calendar until ClosePopup clears it.
            calendar._____xxxxxxx__xx__x____x._xxx_xxx_xx_xx_xx_____x_ = eventId;
            // Runs after the pickers are filled, so the first start edit finds a correct old
            // duration in KeepDurationOnStartChange.
            ReadDateTimes();
            UpdateEndTimeMinimum();
        }
        /// <summary>
        /// Returns the index of an exact match, or else of the nearest option. Ties keep the
        /// earlier, smaller option because the comparison is strict. For example, 45 is 15 away
        /// from both 30 and 60, so index 2 (30) is returned.
        /// </summary>
        private int FindReminderIndex(int minutes)
        {
            int bestIndex = 0;
            int bestDistance = int.MaxValue;
            for (int i = 0; i < reminderMinuteOptions.Length; ++i)
            {
                if (reminderMinuteOptions[i] == minutes)
                {
                    return i;
                }
                int distance = Math.Abs(reminderMinuteOptions[i] - minutes);
                if (bestDistance > distance)
                {
                    bestDistance = distance;
                    bestIndex = i;
                }
            }
            return bestIndex;
        }
        internal void _xx_x__xxx____x__xxxxx(Guid? sourceId, WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx_x_x__xx_xxxx.___xx___x_x_xx__x_x__x_ sourceType)
        {
            // A Thought type looks up a thought; any other type looks up a link.
            if (sourceId.HasValue)
            {
                if (sourceType == WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx_x_x__xx_xxxx.___xx___x_x_xx__x_x__x_.Thought)
                {
                    sourceView._x_x_xx__xx____xxx_xxxxx = brain._x______x__xx__x_x_xxxxx(sourceId.Value).Thought;
                }
                else
                {
                    sourceView._x_x_xx__xx____xxx_xxxxx = brain._x_xxxxxxx_xx_xx__xx__(sourceId.Value).Link;
                }
                // Fills the summary from the source only when the summary is exactly empty, so
                // typed text is kept.
                if (summary.__x_x_____xx__xx_xx_xxx_ == "")
                {
                    summary.__x_x_____xx__xx_xx_xxx_ = sourceView._x_x_xx__xx____xxx_xxxxx._xx___x_xx_xxx__xxx_xx__;
                }
            }
            else
            {
                sourceView._x_x_xx__xx____xxx_xxxxx = null;
            }
        }
        internal void _xx_xx___x___x_x___xxxxx(string text)
        {
            summary.__x_x_____xx__xx_xx_xxx_ = text;
        }
        internal WelreLio.Core.Model.IAttachmentSource __x_x___xxxx__x_x___x_() => sourceView._x_x_xx__xx____xxx_xxxxx;
    }
}
