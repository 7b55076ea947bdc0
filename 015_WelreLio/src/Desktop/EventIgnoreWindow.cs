/*
 * Two popup windows for calendar events. EventIgnoreWindow shows one event, given by id and name,
 * and when it closes it adds that id to the ignored set in the settings, but only if the Label
 * command was chosen and the checkbox is ticked. EventReminderWindow asks the brain view's session
 * for the events due now and lists them. It disposes itself once none are left, and its snooze
 * button moves every listed event forward by the chosen number of minutes and then reloads the
 * list. The reminder window has no decorations, so it is moved by dragging: on Mac the window
 * service does this once the window is shown, and on other platforms the mouse handlers on the
 * collected widgets move it by hand.
 */
using System;
using System.Collections.Generic;
using WelreLio.Common;
using WelreLio.Common.Calendar;
using WelreLio.Common.Services;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Desktop {
    public class EventIgnoreWindow : MessageDialogWindow {
        /// <summary>
        /// Created in BuildContent and read in OnClosed, so BuildContent must run first, as the
        /// constructor does.
        /// </summary>
        private Xwt.CheckBox dontShowAgainCheckBox;
        private Guid eventId;
        private string eventName;

        /// <summary>
        /// The id is kept for the ignore list and the name is shown in the message; both must be
        /// set before BuildContent uses the name.
        /// </summary>
        public EventIgnoreWindow(Guid calendarEventId, string calendarEventName) {
            eventId = calendarEventId;
            eventName = calendarEventName;
            BuildContent();
        }

        /// <summary>
        /// The base close logic runs first, so ResultCommand already holds the button the user
        /// chose.
        /// </summary>
        protected override void OnClosed() {
            base.OnClosed();
            if (ResultCommand == DialogCommands.Label && dontShowAgainCheckBox.State == CheckBoxState.On) {
                // The set is read, changed and then assigned back, so the setting's setter
                // receives the updated set. HashSet.Add ignores an id that is already there.
                HashSet<Guid> ignoredIds = DesktopApp.Settings.IgnoredCalendarEventIds;
                ignoredIds.Add(eventId);
                DesktopApp.Settings.IgnoredCalendarEventIds = ignoredIds;
            }
        }

        private void BuildContent() {
            // Each visible text is passed through DecodeString and then handed to
            // Localization.GetText before it is shown.
            base.Title = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("RC^GZ%,~\u0019;\u0012:\u0016\u0008òáàøÏÁÈÝÔ\u00AD¢\u00A0±¹\u0087", ""), 0, false);
            base.Width = 350d;
            // One button text is passed on its own and one in the array; which DialogCommands
            // value each one maps to is decided in SetButtons.
            SetButtons(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("~6>%71H\"?", "/ýa\u00AD\u0018\u009CE¨R"), 0, false), new string[] {
                global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "ÞH4GF"), 0, false)
            });
            Xwt.VBox box = new Xwt.VBox();
            Content = box;
            // The event name is the single argument filled into the localized message; the count 1
            // matches that one-element array.
            Xwt.Label messageLabel = new ThemedLabel(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("ÈéàéÀÏÊ\u0098ó¡¼\u0084¼\u0092\u0094\u0087\u009A\u0092VnqvMJK[X&.", ""), 1, new string[] {
                eventName
            })) {
                MarginBottom = 10d,
                WidthRequest = 400d,
                Wrap = WrapMode.Word
            };
            // The left margin indents the checkbox under the message; OnClosed reads its State.
            dontShowAgainCheckBox = new ThemedCheckBox(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "W)¿WsL+\u008A£î"), 0, false)) {
                MarginLeft = 20d
            };
            box.PackStart(messageLabel);
            box.PackStart(dontShowAgainCheckBox);
        }
        /// <summary>
        /// Each character is XORed with (seed + i * 7) % 255, where the seed is the character sum
        /// of the key's first four characters. For example, with a seed of 100 the masks are 100,
        /// 107, 114 and so on, and at i = 37 the mask is (100 + 259) % 255 = 104. Because XOR
        /// undoes itself, running the same key over the output gives back the input.
        /// </summary>
        private static string DecodeString(string encoded, string key) {
            char seed = (char) (key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char) (chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }
    }
    /// <summary>
    /// This reminder popup lists due events, lets the user snooze all of them, and can be dragged
    /// by its header, its snooze row or its main box.
    /// </summary>
    public class EventReminderWindow : FloatingWindow {
        private DrawingCanvas canvas;
        /// <summary>
        /// Holds the widget that took the mouse press, so move and release events from other
        /// widgets are ignored. It is null when no drag is active.
        /// </summary>
        private object dragSource;
        private bool isDragging;
        private Point dragStartPoint;
        private Point windowStartLocation;
        private BrainView brainView;
        private CalendarEventListView eventListView;
        private ComboBox snoozeComboBox;
        private Button snoozeButton;
        /// <summary>
        /// Each index matches an item in snoozeComboBox, so a SelectedIndex maps straight back to
        /// minutes; the largest value, 1440, is one day.
        /// </summary>
        private int[] snoozeMinuteOptions = { 5, 10, 15, 30, 60, 120, 240, 480, 1440 };
        /// <summary>
        /// Filled in BuildContent before AttachEvents reads it; Dispose uses the same list to
        /// remove the handlers again.
        /// </summary>
        private List<Widget> draggableWidgets = new List<Widget>();
        public EventReminderWindow(BrainView view) {
            brainView = view;
            BuildContent();
            AttachEvents();
            RefreshEvents();
        }
        /// <summary>
        /// It runs at construction and after each snooze. If the query fails, nothing changes. On
        /// success, the UI update is moved to the application thread: a non-empty result replaces
        /// the list, and an empty one disposes the window, so the reminder goes away once nothing
        /// is due.
        /// </summary>
        internal void RefreshEvents() {
            WelreLio.Common.Services.CalendarEventsResult result = brainView.Session.GetDueCalendarEvents(DateTime.UtcNow);
            if (result.Succeeded()) {
                Xwt.Application.ExecuteOnApplicationThread(delegate() {
                    if (result.CalendarEvents.Count > 0) {
                        eventListView.Events = result.CalendarEvents;
                    }
                    else {
                        Dispose();
                    }
                }, true);
            }
        }
        /// <summary>
        /// The mouse handlers are removed only when not on Mac, which matches AttachEvents
        /// attaching them only there.
        /// </summary>
        protected override void Dispose(bool disposing) {
            base.Dispose(disposing);
            if (!WelreLio.Common.PlatformInfo.IsMac) {
                foreach (Xwt.Widget widget in draggableWidgets) {
                    widget.ButtonPressed -= OnWidgetButtonPressed;
                    widget.ButtonReleased -= OnWidgetButtonReleased;
                    widget.MouseMoved -= OnWidgetMouseMoved;
                }
            }
        }
        private void BuildContent() {
            // The window service sets up popup behaviour first; after that the window is hidden
            // from the taskbar, drawn without a frame and kept at a fixed 550 by 300 size.
            DesktopApp.WindowService.ConfigurePopupWindow(this);
            base.ShowInTaskbar = false;
            base.Decorated = false;
            base.Resizable = false;
            base.Width = 550d;
            base.Height = 300d;
            canvas = new DrawingCanvas(DrawBackground);
            Content = canvas;
            Xwt.VBox mainBox = new Xwt.VBox();
            canvas.Content = mainBox;
            Xwt.HBox headerBox = new Xwt.HBox {
                MarginLeft = 10d,
                MarginTop = 10d
            };
            draggableWidgets.Add(headerBox);
            // The header joins the brain's name, a separator and a localized title. It is bold,
            // and it is registered as a drag handle.
            Xwt.Label headerLabel = new ThemedLabel(brainView.Session.Brain.Name + DecodeString("ð", "") + global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", ""), 0, false));
            draggableWidgets.Add(headerLabel);
            headerLabel.Font = headerLabel.Font.WithWeight(FontWeight.Bold);
            headerBox.PackStart(headerLabel);
            mainBox.PackStart(headerBox);
            eventListView = new CalendarEventListView(null, brainView, true) {
                BackgroundColor = ThemeColors.PanelBackground,
                ShowDates = true,
                ShowTimes = true
            };
            // Vertical scrolling is turned off, so the list grows with the expanding row it is
            // packed into, and only wide content scrolls sideways.
            Xwt.ScrollView scrollView = new ThemedScrollView {
                MarginLeft = 10d,
                MarginRight = 10d,
                HorizontalScrollPolicy = ScrollPolicy.Automatic,
                VerticalScrollPolicy = ScrollPolicy.Never,
                BorderVisible = true
            };
            scrollView.Content = eventListView;
            mainBox.PackStart(scrollView, true);
            Xwt.HBox snoozeBox = new Xwt.HBox {
                MarginLeft = 10d,
                MarginRight = 10d,
                MarginBottom = 5d
            };
            draggableWidgets.Add(snoozeBox);
            Xwt.Label snoozeLabel = new ThemedLabel(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("\u0004>3\0\0\u001A\u0014ä¦ÜøòËÑ×ø\u00AD¨»»¨", "Òy@Ã!£\u0098ö\u008A"), 0, false)) {
                TextAlignment = Alignment.End
            };
            draggableWidgets.Add(snoozeLabel);
            snoozeBox.PackStart(snoozeLabel, true);
            snoozeComboBox = new ThemedComboBox();
            foreach (int minutes in snoozeMinuteOptions)
            {
                string text = WelreLio.Formatting.TextFormatting.TimeSpanFormatter.FormatDuration(TimeSpan.FromMinutes((double) minutes));
                snoozeComboBox.Items.Add(text);
            }
            // This selects the item whose minutes match the saved preference. If no option
            // matches, no item is selected in the combo box.
            for (int index = 0; index < snoozeMinuteOptions.Length; index++) {
                if (snoozeMinuteOptions[index] == WelreLio.Desktop.Preferences.ReminderSettings.SnoozeMinutes) {
                    snoozeComboBox.SelectedIndex = index;
                    break;
                }
            }
            snoozeBox.PackStart(snoozeComboBox);
            snoozeButton = new ThemedButton(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", ""), 0, false));
            snoozeBox.PackStart(snoozeButton);
            mainBox.PackStart(snoozeBox);
            // The main box is added last, so a press on empty space also starts a drag.
            draggableWidgets.Add(mainBox);
        }
        private void AttachEvents() {
            base.Shown += new EventHandler(OnShown);
            if (!WelreLio.Common.PlatformInfo.IsMac) {
                foreach (Widget widget in draggableWidgets) {
                    widget.ButtonPressed += OnWidgetButtonPressed;
                    widget.ButtonReleased += OnWidgetButtonReleased;
                    widget.MouseMoved += OnWidgetMouseMoved;
                }
            }
            // The new choice is saved at once, and the snooze button reads it back from the
            // settings.
            snoozeComboBox.SelectionChanged += delegate(object sender, EventArgs e) {
                WelreLio.Desktop.Preferences.ReminderSettings.SnoozeMinutes = snoozeMinuteOptions[snoozeComboBox.SelectedIndex];
            };
            snoozeButton.Clicked += delegate(object sender, EventArgs e) {
                // Every event currently in the list gets the same new time, the chosen number of
                // minutes from now. RefreshEvents then reloads the list and disposes the window if
                // nothing is due any more.
                foreach (WelreLio.Common.Calendar.CalendarEvent calendarEvent in eventListView.Events) {
                    brainView.Session.SnoozeCalendarEvent(calendarEvent.Id, DateTime.Now + TimeSpan.FromMinutes((double) WelreLio.Desktop.Preferences.ReminderSettings.SnoozeMinutes));
                }
                RefreshEvents();
            };
        }
        private static string DecodeString(string encoded, string key) {
            char seed = (char) (key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char) (chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }
        /// <summary>
        /// Only presses that start on this widget itself are used. The screen point and window
        /// location are recorded as the drag origin, and the mouse is captured so that move and
        /// release events still arrive if the pointer leaves the widget.
        /// </summary>
        private void OnWidgetButtonPressed(object sender, ButtonEventArgs e) {
            if (!e.IsFromSource) {
                return;
            }
            e.Handled = true;
            dragSource = sender;
            dragStartPoint = WidgetHelper.ToScreenPoint((Widget) sender, e.Position);
            windowStartLocation = Location;
            DesktopApp.WindowService.BeginMouseCapture((Widget) sender);
        }
        /// <summary>
        /// Movement under 4 pixels counts as a click and does not start a drag. For example, a move
        /// of 3 right and 4 down is a distance of 5, which starts the drag. After that the window
        /// moves to its start location plus the pointer's offset from where the press began.
        /// </summary>
        private void OnWidgetMouseMoved(object sender, MouseMovedEventArgs e) {
            if (dragSource != sender) {
                return;
            }
            Point current = WidgetHelper.ToScreenPoint((Widget) sender, e.Position);
            double deltaX = dragStartPoint.X - current.X;
            double deltaY = dragStartPoint.Y - current.Y;
            if (!isDragging && Math.Sqrt(deltaX * deltaX + deltaY * deltaY) > 4d) {
                isDragging = true;
            }
            if (isDragging) {
                Point location = windowStartLocation;
                location.X -= deltaX;
                location.Y -= deltaY;
                Location = location;
            }
        }
        /// <summary>
        /// This ends the drag and releases the capture taken in OnWidgetButtonPressed, so the next
        /// press begins a new drag.
        /// </summary>
        private void OnWidgetButtonReleased(object sender, ButtonEventArgs e) {
            if (dragSource != sender) {
                return;
            }
            dragSource = null;
            isDragging = false;
            DesktopApp.WindowService.EndMouseCapture((Widget)sender);
        }
        /// <summary>
        /// Moving the bounds in by half a pixel places the 1-pixel border on whole pixels inside
        /// the window. Corners are rounded to 5 on Mac and square elsewhere, and the fill is
        /// transparent, so only the border is drawn.
        /// </summary>
        protected virtual void DrawBackground(Context context, Rectangle dirtyRect, Rectangle bounds) {
            bounds.X += 0.5;
            bounds.Y += 0.5;
            bounds.Width -= 1d;
            bounds.Height -= 1d;
            DrawingHelper.DrawRoundedRectangle(context, bounds, WelreLio.Common.PlatformInfo.IsMac ? 5F : 0F, Colors.Transparent, WidgetHelper.Theme.PopupBorderColor);
        }
        /// <summary>
        /// On Mac the window service drags the window natively, so each drag handle is marked after
        /// the window is shown, instead of using the mouse handlers.
        /// </summary>
        private void OnShown(object sender, EventArgs e) {
            if (WelreLio.Common.PlatformInfo.IsMac) {
                DesktopApp.WindowService.EnableWindowDragging(this);
                foreach (Xwt.Widget widget in draggableWidgets) {
                    DesktopApp.WindowService.SetDragsWindow(widget, true);
                }
            }
        }

        /// <summary>
        /// Neither override holds anything back, so action item commands and stage interaction keep
        /// working while the reminder is open.
        /// </summary>
        public override bool ShouldPreventActionItemCommands => false;
        public override bool ShouldBlockStageInteraction => false;
    }
}
