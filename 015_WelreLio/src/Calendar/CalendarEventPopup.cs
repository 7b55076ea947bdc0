/*
 * Edits one calendar event in a popup: an existing event looked up by eventId, or a new one when
 * that lookup returns no event, in which case the calendar's current selection seeds the dates.
 * The constructor builds the widgets, subscribes their handlers and then loads values. The pickers
 * hold the visible dates, and ReadDateTimes mirrors them into startDateTime and endDateTime before
 * they are compared or saved. ClosePopup saves unless Cancel ran first: a new event is created
 * from all fields, and an existing one gets a field-by-field change set. suppressClose and
 * CanClose keep the popup open while a menu, dialog, dropdown or color picker is in use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixlerio.Text;
using WelreLio.Calendar.Controls;
using WelreLio.Calendar.Services;
using WelreLio.Client;
using WelreLio.Client.Formatting;
using WelreLio.Common.Logging;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Core.Model.Common;
using WelreLio.Graphics;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Calendar
{
  /// <summary>
  /// Popup that edits a single calendar event and writes the changes back to the brain when it
  /// closes, unless it was cancelled.
  /// </summary>
  public class CalendarEventPopup : PopupWindow, CancellableDialog
  {
    private readonly Brain brain;
    private readonly CalendarPanel calendarPanel;
    /// <summary>
    /// Used both as the default reminder choice and, in SaveEvent, as the delay passed to
    /// UiUtil.RunLater before a blank-summary event is deleted.
    /// </summary>
    private const int DefaultReminderMinutes = 10;
    private const int ButtonRowHeight = 35;
    private ExpandingTextBox summaryBox;
    private CheckBox allDayCheckBox;
    private CheckBox reminderCheckBox;
    private Button recurrenceButton;
    private Label recurrenceLabel;
    private ComboBox reminderComboBox;
    private DatePicker startDatePicker;
    private TimePicker startTimePicker;
    private DatePicker endDatePicker;
    private TimePicker endTimePicker;
    private ExpandingTextBox location;
    private ExpandingTextBox descriptionBox;
    private IconButton attachButton;
    private AttachmentSourceView attachmentView;
    private Label occurrenceLabel;
    private Menu attachMenu;
    /// <summary>
    /// While true, CanClose returns false. It is set around modal dialogs, while a non-blocking
    /// attach menu is open, and before SaveEvent runs in ClosePopup.
    /// </summary>
    private bool suppressClose;
    private ColorPickerPopup colorPicker;
    private BrainColor defaultColor;
    private DrawingCanvas colorSwatch;
    /// <summary>
    /// For a new event this id is not reused: SaveEvent creates the event with Guid.NewGuid().
    /// </summary>
    private Guid eventId;
    private DateTime startDateTime;
    private DateTime endDateTime;
    /// <summary>
    /// Null means no explicit color; EffectiveColor then falls back to defaultColor.
    /// </summary>
    private BrainColor? selectedColor;
    private bool isCancelled;
    /// <summary>
    /// Set only by LoadEvent, when the event lookup returned null.
    /// </summary>
    private bool isNewEvent;
    /// <summary>
    /// LoadEvent guarantees this is non-null, so later code dereferences it without checks.
    /// </summary>
    private RecurrencePattern recurrence;
    /// <summary>
    /// Set when the recurrence editor is opened from a recurring instance. SaveEvent then uses the
    /// AllOccurrences scope without asking.
    /// </summary>
    private bool recurrenceEditedOnInstance;
    private const int PopupWidth = 358;
    private const int RowHeight = 20;
    private const double FieldWidth = 75;
    /// <summary>
    /// The last heights reported by the three expanding text boxes; UpdateHeight adds them to
    /// baseHeight.
    /// </summary>
    private float summaryHeight;
    private float descriptionHeight;
    private float locationHeight;

    public Guid EventId
    {
      get
      {
        return eventId;
      }
    }

    /// <summary>
    /// Null unless the reminder checkbox is On. Otherwise it is the option at the combo's index,
    /// because the combo items are added in array order; for example, index 7 gives 1440.
    /// </summary>
    public int? ReminderMinutes
    {
      get
      {
        if (reminderCheckBox.State != CheckBoxState.On)
        {
          return default (int?);
        }
        return new int?(reminderMinuteOptions[reminderComboBox.SelectedIndex]);
      }
    }

    /// <summary>
    /// Sums the first four characters of key into one char. Each character i of text is then XORed
    /// with (sum + i * 7) % 255, because % binds tighter than ^.
    /// </summary>
    private static string DecodeString(string text, string key)
    {
      char val = (char) (key[0] + key[1] + key[2] + key[3]);
      char[] s = text.ToCharArray();
      for (int @as = 0; @as < s.Length; @as++)
      {
        s[@as] = (char) (s[@as] ^ (val + @as * 7) % 255);
      }
      return new string(s);
    }

    private readonly List<Widget> themedWidgets = new List<Widget>();
    /// <summary>
    /// Reminder offsets in minutes, in ascending order. BuildLayout adds one combo item per entry
    /// in the same order, so a combo index and an array index refer to the same option.
    /// </summary>
    private readonly int[] reminderMinuteOptions = new int[17]
    {
       5,
       10,
       30,
       60,
       120,
       240,
       480,
       1440,
       2880,
       4320,
       5760,
       7200,
       8640,
       10080,
       20160,
       30240,
       40320
    };

    /// <summary>
    /// Mac heights are 23 larger in both the initial height and the base used by UpdateHeight.
    /// </summary>
    private readonly int initialHeight = PlatformInfo.IsMac ? 251 : 228;
    private readonly int baseHeight = PlatformInfo.IsMac ? 170 : 147;

    /// <summary>
    /// BuildLayout must run before WireEvents, which dereferences every widget. A null
    /// CalendarEvent from the lookup makes LoadEvent treat the popup as a new event.
    /// </summary>
    public CalendarEventPopup(Widget parent, Brain brain, CalendarPanel calendarPanel, Guid eventId) : base(parent)
    {
      this.brain = brain;
      this.calendarPanel = calendarPanel;
      this.eventId = eventId;
      CalendarEvent calendarEvent = brain.GetCalendarEvent(this.eventId).CalendarEvent;
      BuildLayout(calendarEvent);
      WireEvents();
      LoadEvent(calendarEvent);
    }

    private void WireEvents()
    {
      Shown += OnShown;
      allDayCheckBox.Sensitive = brain.CanEdit();
      // Hides the time pickers when all-day is on. ReadDateTimes adds a day to an all-day end, so
      // a midnight end shifts the end picker: 9 Mar 00:00 to 10 Mar 00:00 turns into an all-day
      // end shown as 9 Mar, and switching back restores 10 Mar.
      allDayCheckBox.Toggled += (sender, e) =>
      {
        startTimePicker.Visible = !allDayCheckBox.Active;
        endTimePicker.Visible = !allDayCheckBox.Active;
        if (endTimePicker.Time.TotalSeconds == 0.0)
        {
          if (allDayCheckBox.Active)
          {
            endDatePicker.Date -= TimeSpan.FromDays(1.0);
            return;
          }
          endDatePicker.Date += TimeSpan.FromDays(1.0);
        }
      };
      reminderCheckBox.Sensitive = brain.CanEdit();
      reminderCheckBox.Toggled += (sender, e) =>
      {
        reminderComboBox.Visible = reminderCheckBox.State == CheckBoxState.On;
      };
      summaryBox.Sensitive = brain.CanEdit();
      summaryBox.KeyPressed += OnTextBoxKeyPressed;
      descriptionBox.Sensitive = brain.CanEdit();
      descriptionBox.KeyPressed += OnTextBoxKeyPressed;
      location.Sensitive = brain.CanEdit();
      location.KeyPressed += OnTextBoxKeyPressed;
      startDatePicker.Sensitive = brain.CanEdit();
      startTimePicker.Sensitive = brain.CanEdit();
      endDatePicker.Sensitive = brain.CanEdit();
      endTimePicker.Sensitive = brain.CanEdit();
      // Start changes go through OnStartChanged so the event keeps its duration; end changes only
      // re-read and clamp.
      startDatePicker.DateChanged += (sender, e) =>
      {
        OnStartChanged();
        UpdateEndTimeReference();
      };
      startTimePicker.TimeChanged += (sender, e) =>
      {
        OnStartChanged();
        UpdateEndTimeReference();
      };
      endDatePicker.DateChanged += (sender, e) =>
      {
        ReadDateTimes();
        UpdateEndTimeReference();
      };
      endTimePicker.TimeChanged += (sender, e) =>
      {
        ReadDateTimes();
        UpdateEndTimeReference();
      };
      // With non-blocking menus the button stays pressed and the popup cannot close until the
      // menu's Closed handler resets the state and clears attachMenu.
      attachButton.Clicked += (sender, e) =>
      {
        attachMenu = AppServices.ShowAttachMenu(attachButton);
        if (PlatformInfo.HasNonBlockingMenus)
        {
          attachButton.IsPressed = true;
          suppressClose = true;
          attachMenu.Closed += (menuSender, menuArgs) =>
          {
            attachButton.IsPressed = false;
            suppressClose = false;
            attachMenu = null;
          };
        }
      };
      attachmentView.SourceClicked += (sender, e) =>
      {
        brain.OpenSource(attachmentView.Source);
      };
      attachmentView.PickRequested += (sender, e) =>
      {
        AppServices.Get<ISourcePicker>().BeginPick(new PickRequest(PickTarget.CalendarEvent));
      };
      colorSwatch.ButtonReleased += (sender, e) =>
      {
        ShowColorPicker();
      };
      // Lets OnBrainChanged detach the attached item if the brain reports it deleted.
      brain.Changes.ItemsChanged += OnBrainChanged;
    }

    public AttachmentSourceView AttachmentView
    {
      get
      {
        return attachmentView;
      }
    }

    /// <summary>
    /// Saves unless Cancel was called. suppressClose is raised first so CanClose stays false while
    /// SaveEvent may show its scope dialog. EditingEventId, set in LoadEvent, is cleared here.
    /// </summary>
    public override void ClosePopup(bool forced)
    {
      if (attachMenu != null)
      {
        attachMenu.Dispose();
      }
      if (!isCancelled)
      {
        suppressClose = true;
        SaveEvent();
      }
      if (isNewEvent)
      {
        calendarPanel.Calendar.ClearSelection();
      }
      calendarPanel.Calendar.EditingEventId = null;
      base.ClosePopup(forced);
    }

    /// <summary>
    /// Moves the start to the pattern's start date and keeps the day span: with start 3rd, end 5th
    /// and a pattern starting on the 10th, the end becomes the 12th. A weekly pattern then advances
    /// the start day by day until it falls on one of the pattern's weekdays.
    /// </summary>
    private void OnRecurrenceEdited(RecurrencePattern editedRecurrence)
    {
      recurrence = editedRecurrence;
      if (startDatePicker.Date != recurrence.StartDate)
      {
        TimeSpan a = endDatePicker.Date - startDatePicker.Date;
        startDatePicker.Date = recurrence.StartDate;
        endDatePicker.Date = recurrence.StartDate + a;
      }
      if (recurrence.Frequency == RecurrenceFrequency.Weekly)
      {
        while (!recurrence.DaysOfWeek.Contains(startDatePicker.Date.DayOfWeek))
        {
          startDatePicker.Date = startDatePicker.Date.AddDays(1.0);
        }
      }
      UpdateRecurrenceLabel();
    }

    /// <summary>
    /// For an unsupported pattern, choosing the first dialog option leaves it untouched; otherwise
    /// it is replaced by a blank pattern. An instance after the first asks again and may return.
    /// Any recurring instance marks recurrenceEditedOnInstance. The editor then opens with
    /// StartDate set to the start picker's date.
    /// </summary>
    private void OnRecurrenceButtonClicked(object sender, EventArgs e)
    {
      CalendarEvent a = brain.GetCalendarEvent(eventId).CalendarEvent;
      if (recurrence.IsUnsupported)
      {
        string @as = Localizer.GetText(DecodeString("ÁÿåìðÈ\u0083úÔ", "\u008FIo;9ø\t\ní"), 0, false);
        // Keeps CanClose false while the modal question is open.
        suppressClose = true;
        string @do = DesktopUi.Dialogs.Ask(
          Localizer.GetText(DecodeString("aU./=11\u0003C&\u001Eáüâå÷ËËöÌ¤¦»", "t\u0019¯÷\u00849ì"), 0, false),
          Localizer.GetText(DecodeString("õÁÂÓÑ\u00AD¥·÷²\u0082\u008D\u0080\u008Evn|zEb\\GS1", "êþ?x"), 0, false),
          new string[2]
          {
            @as,
            Localizer.GetText(DecodeString("ÇùçîÎÆ\u0081ïØ·", ""), 0, false)
          });
        suppressClose = false;
        if (@do == @as) return;
        recurrence = new RecurrencePattern();
      }
      else if (a != null && a.IsRecurringInstance)
      {
        if (a.GetOccurrenceIndex(brain.GetSeriesMaster(a)) > 0)
        {
          string by = Localizer.GetText(DecodeString("ÏáïÖÆÞ\u0099ý¤¢°¿\u008D", ""), 0, false);
          suppressClose = true;
          string id = DesktopUi.Dialogs.Ask(
            Localizer.GetText(DecodeString("", ""), 0, false),
            Localizer.GetText(DecodeString("", "IÔüô}J"), 0, false),
            new string[2]
            {
              by,
              Localizer.GetText(DecodeString("", "Iú§d´*0"), 0, false)
            });
          suppressClose = false;
          if (id == by) return;
        }
        recurrenceEditedOnInstance = true;
      }
      recurrence.StartDate = startDatePicker.Date;
      RecurrenceEditorPopup editor = new RecurrenceEditorPopup(Content, recurrence, OnRecurrenceEdited);
      Rectangle bounds = DesktopUi.Widgets.GetScreenBounds(recurrenceButton);
      // Moves the editor's top edge to the bottom of the recurrence button so it opens directly
      // below it.
      bounds.Y += bounds.Height;
      editor.Location = bounds.Location;
      editor.Show();
      editor.KeepOnScreen(Screen);
    }

    /// <summary>
    /// Fills the swatch with EffectiveColor and then strokes a border on the same path. The
    /// rectangle is shrunk by half a unit on each side so the border stroke, which straddles the
    /// path, stays within the canvas.
    /// </summary>
    private void DrawColorSwatch(Context context, Rectangle dirtyRect, Rectangle bounds)
    {
      Rectangle swatch = bounds.Inflate(-0.5, -0.5);
      context.Rectangle(swatch);
      context.SetColor(UiUtil.ToXwtColor(EffectiveColor));
      context.FillPreserve();
      context.SetColor(ThemeColors.SwatchBorder);
      context.Stroke();
    }

    /// <summary>
    /// The end time picker gets the start time as a reference only when both dates are the same
    /// day; otherwise the reference is cleared.
    /// </summary>
    private void UpdateEndTimeReference()
    {
      if (startDatePicker.Date == endDatePicker.Date)
      {
        endTimePicker.ReferenceTime = new TimeSpan?(startTimePicker.Time);
        return;
      }
      endTimePicker.ReferenceTime = null;
    }

    /// <summary>
    /// The duration is taken from the previous values before ReadDateTimes refreshes them. For
    /// example, 9:00–10:00 with the start moved to 11:00 gives an end of 12:00. For all-day events
    /// a midnight end is shown one day earlier in the picker.
    /// </summary>
    private void OnStartChanged()
    {
      TimeSpan duration = endDateTime - startDateTime;
      ReadDateTimes();
      endDateTime = startDateTime + duration;
      endDatePicker.Date = endDateTime;
      endTimePicker.Time = endDateTime.TimeOfDay;
      if (allDayCheckBox.Active && endTimePicker.Time.TotalSeconds == 0.0)
      {
        endDatePicker.Date -= TimeSpan.FromDays(1.0);
      }
    }

    /// <summary>
    /// Refuses to close while the color picker refuses, while suppressClose is set, or while the
    /// reminder dropdown is open.
    /// </summary>
    public override bool CanClose
    {
      get
      {
        if ((colorPicker == null || colorPicker.CanClose) && !suppressClose)
        {
          return !reminderComboBox.IsDropDownOpen;
        }
        return false;
      }
    }

    public bool HasAttachment
    {
      get
      {
        return attachmentView.Source != null;
      }
    }

    private void OnTextBoxKeyPressed(object sender, KeyEventArgs e)
    {
      // Enter in the summary or location box closes and saves. The description box is multi-line,
      // so Enter there is left to the text box.
      if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
      {
        if (!descriptionBox.HasKeyboardFocus)
        {
          ClosePopup(false);
        }
      }
    }

    protected override void OnContentMadeVisible()
    {
      summaryBox?.SetFocus();
    }

    /// <summary>
    /// Rows from top to bottom: attachment, attach button and color swatch; start and end pickers;
    /// all-day and reminder options; an optional occurrence row; recurrence; summary; location;
    /// description. Rows added to themedWidgets are themed in OnShown.
    /// </summary>
    private void BuildLayout(CalendarEvent calendarEvent)
    {
      Width = PopupWidth;
      Height = (double) initialHeight;
      Padding = 0.0;
      VBox a = new VBox()
      {
        Spacing = 0.0
      };
      themedWidgets.Add(a);
      Content = a;

      HBox s = new HBox()
      {
        MarginLeft = 10.0,
        MarginRight = 10.0,
        MarginTop = 10.0
      };
      a.PackStart(s);

      attachmentView = new AttachmentSourceView(brain, null, null);
      attachmentView.HeightRequest = 30.0;
      s.PackStart(attachmentView, true);
      attachButton = new IconButton(
        DecodeString(
          "fQ%\u0005<45\rD5\u001D\u000Cíùûë\u008CàÝÖÙ\u00A0¿ý\u0098\u0094\u009C\u009B\u0099\u0093v\"RyUA@X\u00134%5", "zk¬\u009FB\u000C"), null)
      {
        IsFlat = true,
        MinWidth = 24.0,
        MinHeight = 24.0
      };
      if (PlatformInfo.IsMac)
      {
        attachButton.MarginTop = 4.0;
        attachButton.MarginBottom = 4.0;
      }
      s.PackStart(attachButton);

      colorSwatch = new DrawingCanvas(new DrawingCanvas.DrawRoutine(DrawColorSwatch))
      {
        WidthRequest = 18.0,
        MarginTop = 6.0,
        MarginBottom = 6.0
      };
      s.PackStart(colorSwatch);
      colorSwatch.Sensitive = brain.CanEdit();

      HBox @as = new HBox()
      {
        MarginLeft = 10.0,
        MarginRight = 10.0,
        MarginTop = 5.0
      };
      a.PackStart(@as);
      themedWidgets.Add(@as);
      startDatePicker = new DatePicker()
      {
        WidthRequest = FieldWidth,
        RangeInDays = 36500.0
      };
      @as.PackStart(startDatePicker);
      startTimePicker = new TimePicker()
      {
        WidthRequest = FieldWidth
      };
      @as.PackStart(startTimePicker);
      @as.PackStart(new BrainLabel(Localizer.GetText(DecodeString("UabsqMEW\u0017\u0014(", "@bX\u0006\u009BZÉ©\u000B"), 0, false)));
      endDatePicker = new DatePicker()
      {
        WidthRequest = FieldWidth,
        RangeInDays = 36500.0
      };
      @as.PackStart(endDatePicker);
      endTimePicker = new TimePicker()
      {
        WidthRequest = FieldWidth
      };
      @as.PackStart(endTimePicker);

      HBox by = new HBox()
      {
        MarginLeft = 10.0,
        MarginRight = 10.0,
        MarginTop = 5.0
      };
      a.PackStart(by);
      themedWidgets.Add(by);

      HBox @do = new HBox()
      {
        VerticalPlacement = WidgetPlacement.Center,
        MarginTop = 4.0,
        MarginBottom = 4.0
      };
      by.PackStart(@do);

      allDayCheckBox = new BrainCheckBox(Localizer.GetText(DecodeString("±\u0085\u009E\u009Fn`~r0d@_~ 1", "\u0013\u000C\u0097/ÔÈÙ"), 0, false));
      @do.PackStart(allDayCheckBox);
      reminderCheckBox = new BrainCheckBox(Localizer.GetText(DecodeString("KO@QW+'5y\u000C\0\u0001\u001A\u0014åíý", ""), 0, false));
      @do.PackStart(reminderCheckBox);

      reminderComboBox = new BrainComboBox()
      {
        Visible = false
      };
      foreach (int @is in reminderMinuteOptions)
      {
        reminderComboBox.Items.Add(TimeFormatter.FormatDuration(TimeSpan.FromMinutes(@is)));
      }
      // FindReminderIndex(10) matches exactly and gives index 1.
      reminderComboBox.SelectedIndex = FindReminderIndex(DefaultReminderMinutes);
      by.PackStart(reminderComboBox);
      // The occurrence row exists only for recurring instances, and the popup grows by RowHeight
      // to fit it.
      if (calendarEvent != null && calendarEvent.IsRecurringInstance)
      {
        Height += RowHeight;
        HBox on = new HBox()
        {
          MarginLeft = 10.0,
          MarginRight = 10.0,
          MarginTop = 5.0
        };
        // The occurrence index is zero-based, so the first occurrence is shown as 1.
        int occurrenceNumber = calendarEvent.GetOccurrenceIndex(brain.GetSeriesMaster(calendarEvent)) + 1;
        occurrenceLabel = new BrainLabel(Localizer.GetText(
          DecodeString("ÓçøùÏÃßÝ\u0091\u0092¥½¨«\u009A¢\u0092\u009Ds\u007FfrLNuA[+8", "©{±°ãÓ\u001C\u0088"),
          new string[1] { occurrenceNumber.ToString() }));
        occurrenceLabel.TextColor = Colors.MediumBlue;
        on.PackStart(occurrenceLabel);
        a.PackStart(on);
      }

      HBox recurrenceRow = new HBox()
      {
        MarginLeft = 10.0 - (PlatformInfo.IsMac ? 6 : 0),
        MarginRight = 10.0,
        MarginTop = 5.0
      };
      recurrenceButton = new BrainButton(Localizer.GetText(DecodeString("", "Ú\u0007ÂóÐ²"), 0, false))
      {
        Sensitive = brain.CanEdit()
      };
      recurrenceButton.Clicked += OnRecurrenceButtonClicked;
      recurrenceRow.PackStart(recurrenceButton);

      recurrenceLabel = new BrainLabel();
      recurrenceLabel.WidthRequest = 250.0;
      recurrenceRow.PackStart(recurrenceLabel);
      a.PackStart(recurrenceRow);
      themedWidgets.Add(recurrenceRow);
      summaryBox = new ExpandingTextBox(TextLineMode.SingleLine, true, false, true)
      {
        PlaceholderText = Localizer.GetText(DecodeString("\u0014.#00\n\u0004\u0014V:ðèúïñÜÝÚß·µ", "N©Öq"), 0, false),
        MarginLeft = 10.0,
        MarginRight = 10.0,
        MarginTop = 5.0
      };
      summaryBox.SetMaxLength(1024);
      summaryBox.HeightChanged += (sender, e) =>
      {
        summaryHeight = e.Height;
        UpdateHeight();
      };
      a.PackStart(summaryBox, true);

      location = new ExpandingTextBox(TextLineMode.SingleLine, true, false, true)
      {
        PlaceholderText = Localizer.GetText(DecodeString("\u0094®£°°\u008A\u0084\u0094ÖLhmthJE_", ""), 0, false),
        MarginLeft = 10.0,
        MarginRight = 10.0,
        MarginBottom = 5.0
      };
      location.HeightChanged += (sender, e) =>
      {
        locationHeight = e.Height;
        UpdateHeight();
      };
      location.SetMaxLength(1024);
      a.PackStart(location, true);

      descriptionBox = new ExpandingTextBox(TextLineMode.MultiLine, false, false, true)
      {
        PlaceholderText = Localizer.GetText(DecodeString("", "1ÏýÖr\u000BÁÒ"), 0, false) + DecodeString("çæ", "Q¤ïák2´w") + Localizer.GetText(DecodeString("", "ß\nU.u\u00ADnø$D"), 0, false) + DecodeString("a", ""),
        MarginLeft = 10.0,
        MarginRight = 10.0
      };
      descriptionBox.TextView.Scroller.Configure(RowHeight, 4, 4, 30);
      descriptionBox.HeightChanged += (sender, e) =>
      {
        descriptionHeight = e.Height;
        UpdateHeight();
      };
      descriptionBox.SetMaxLength(4000);
      descriptionBox.TextView.Scroller.ShowHorizontalScrollBar = false;
      a.PackStart(descriptionBox, true);
    }

    /// <summary>
    /// For example, on a non-Mac platform: 147 + 20 + 60 + 20 = 247. KeepOnScreen runs after each
    /// resize so a grown popup is pulled back onto the screen.
    /// </summary>
    private void UpdateHeight()
    {
      double a = baseHeight + summaryHeight + descriptionHeight + locationHeight;
      Height = a;
      KeepOnScreen(Screen);
    }

    /// <summary>
    /// For a thought, the label color wins over the type color. For a link, its own color is used.
    /// Anything else, including a missing item or no color, falls back to the theme's default event
    /// color. EnsureLoaded runs before the colors are read.
    /// </summary>
    private BrainColor GetDefaultColor(CalendarEvent calendarEvent)
    {
      if (calendarEvent.SourceId.HasValue)
      {
        if (calendarEvent.SourceType == CalendarEvent.SourceKind.Thought)
        {
          Thought thought = brain.GetThought(calendarEvent.SourceId.Value).Thought;
          if (thought != null)
          {
            brain.GetThoughtCache().EnsureLoaded(thought);
            if (thought.LabelColor.HasValue)
            {
              return thought.LabelColor.Value;
            }
            if (thought.TypeColor.HasValue)
            {
              return thought.TypeColor.Value;
            }
          }
        }
        else if (calendarEvent.SourceType == CalendarEvent.SourceKind.Link)
        {
          Link link = brain.GetLink(calendarEvent.SourceId.Value).Link;
          if (link != null)
          {
            brain.GetLinkCache().EnsureLoaded(link);
            if (link.Color.HasValue)
            {
              return link.Color.Value;
            }
          }
        }
      }
      return UiUtil.ToBrainColor(ThemeColors.DefaultEventColor);
    }

    /// <summary>
    /// An existing event fills every field, and a stored reminder with no exact option snaps to the
    /// nearest one. A new event takes its dates and all-day flag from the calendar selection. Both
    /// paths end by ensuring a recurrence pattern exists, marking the event as edited and mirroring
    /// the pickers into the DateTime fields.
    /// </summary>
    private void LoadEvent(CalendarEvent calendarEvent)
    {
      if (calendarEvent != null)
      {
        summaryBox.Text = calendarEvent.Summary;
        descriptionBox.Text = calendarEvent.Description;
        location.Text = calendarEvent.Location;
        startDatePicker.Date = calendarEvent.LocalStartDateTime;
        startTimePicker.Time = calendarEvent.LocalStartDateTime.TimeOfDay;
        endDatePicker.Date = calendarEvent.LocalEndDateTime;
        endTimePicker.Time = calendarEvent.LocalEndDateTime.TimeOfDay;
        if (calendarEvent.IsAllDay)
        {
          allDayCheckBox.Active = true;
        }
        recurrence = RecurrencePattern.Parse(calendarEvent.RecurrenceData);
        selectedColor = calendarEvent.Color;
        defaultColor = GetDefaultColor(calendarEvent);
        if (calendarEvent.ReminderMinutes.HasValue)
        {
          reminderCheckBox.State = CheckBoxState.On;
          reminderComboBox.Visible = true;
          reminderComboBox.SelectedIndex = FindReminderIndex(calendarEvent.ReminderMinutes.Value);
        }
        else
        {
          reminderCheckBox.State = CheckBoxState.Off;
          reminderComboBox.Visible = false;
          reminderComboBox.SelectedIndex = FindReminderIndex(DefaultReminderMinutes);
        }
        SetSource(calendarEvent.SourceId, calendarEvent.SourceType);
      }
      else
      {
        isNewEvent = true;
        DateTime selectionStart = calendarPanel.Calendar.GetSelectionStart();
        DateTime selectionEnd = calendarPanel.Calendar.GetSelectionEnd();
        startDatePicker.Date = selectionStart;
        startTimePicker.Time = selectionStart.TimeOfDay;
        endDatePicker.Date = selectionEnd;
        endTimePicker.Time = selectionEnd.TimeOfDay;
        if (calendarPanel.Calendar.IsSelectionAllDay())
        {
          allDayCheckBox.Active = true;
        }
        SetSource(null, CalendarEvent.SourceKind.None);
      }
      if (recurrence == null)
      {
        recurrence = new RecurrencePattern();
      }
      UpdateRecurrenceLabel();
      calendarPanel.Calendar.EditingEventId = new Guid?(eventId);
      ReadDateTimes();
      UpdateEndTimeReference();
    }

    /// <summary>
    /// An exact match returns at once. Otherwise the nearest option wins, and a tie keeps the
    /// earlier one because the comparison is strict: 45 is 15 away from both 30 and 60, so it gives
    /// index 2 (30).
    /// </summary>
    private int FindReminderIndex(int minutes)
    {
      int closestIndex = 0;
      int closestDistance = int.MaxValue;
      for (int i = 0; i < reminderMinuteOptions.Length; i++)
      {
        if (reminderMinuteOptions[i] == minutes)
        {
          return i;
        }
        int distance = Math.Abs(reminderMinuteOptions[i] - minutes);
        if (closestDistance > distance)
        {
          closestDistance = distance;
          closestIndex = i;
        }
      }
      return closestIndex;
    }

    /// <summary>
    /// Any kind other than Thought is looked up as a link. The source's name fills the summary only
    /// when the summary is exactly empty.
    /// </summary>
    internal void SetSource(Guid? sourceId, CalendarEvent.SourceKind sourceKind)
    {
      if (sourceId.HasValue)
      {
        if (sourceKind == CalendarEvent.SourceKind.Thought)
        {
          attachmentView.Source = brain.GetThought(sourceId.Value).Thought;
        }
        else
        {
          attachmentView.Source = brain.GetLink(sourceId.Value).Link;
        }
        if (summaryBox.Text == "")
        {
          summaryBox.Text = attachmentView.Source.Name;
        }
      }
      else
      {
        attachmentView.Source = null;
      }
    }

    internal void SetSummary(string summary)
    {
      summaryBox.Text = summary;
    }

    internal IAttachmentSource GetSource()
    {
      return attachmentView.Source;
    }

    /// <summary>
    /// A new event is saved only when its trimmed summary is non-empty. An existing event with a
    /// blank summary is deleted after a delay. Otherwise only the fields that differ from the
    /// stored event are collected and sent in a single update.
    /// </summary>
    private void SaveEvent()
    {
      ReadDateTimes();
      CalendarEvent a;
      if (isNewEvent)
      {
        if (summaryBox.Text.Trim().Length == 0)
        {
          return;
        }
        a = CalendarEvent.Create(Guid.NewGuid(), brain.BrainId);
        ApplyToEvent(a, recurrence.ToRecurrenceData(), true);
        brain.AddCalendarEvent(a);
        RefreshCalendar(true);
        return;
      }
      a = brain.GetCalendarEvent(eventId).CalendarEvent;
      if (a == null)
      {
        Logger.Warn(LogText.Format(DecodeString("", "`õôÑ(") + eventId.ToString(), Array.Empty<object>()), 664);
        return;
      }
      if (summaryBox.Text.Trim().Length == 0)
      {
        // Deletion goes through the event service on a later run rather than inside the close
        // path.
        UiUtil.RunLater(DefaultReminderMinutes, () =>
        {
          AppServices.Get<ICalendarEventService>().DeleteEvent(eventId, calendarPanel);
          return false;
        });
        return;
      }
      // An unsupported pattern cannot be re-serialised, so the stored recurrence string is kept as
      // it is.
      string s = recurrence.IsUnsupported
        ? a.RecurrenceData
        : recurrence.ToRecurrenceData();
      CalendarEventChanges dataChanges = new CalendarEventChanges();
      DateTime dateTime = a.LocalStartDateTime;
      // A changed date records the full start DateTime. A change of time alone on the same date
      // records only the picker's time. The end follows the same rule.
      if (dateTime.Date != startDateTime.Date)
      {
        dataChanges.Add(CalendarEventField.StartDate, startDateTime);
      }
      else
      {
        dateTime = a.LocalStartDateTime;
        if (dateTime.TimeOfDay != startDateTime.TimeOfDay)
        {
          dataChanges.Add(CalendarEventField.StartTime, startTimePicker.Time);
        }
      }
      dateTime = a.LocalEndDateTime;
      if (dateTime.Date != endDateTime.Date)
      {
        dataChanges.Add(CalendarEventField.EndDate, endDateTime);
      }
      else
      {
        dateTime = a.LocalEndDateTime;
        if (dateTime.TimeOfDay != endDateTime.TimeOfDay)
        {
          dataChanges.Add(CalendarEventField.EndTime, endTimePicker.Time);
        }
      }
      if (a.IsAllDay != allDayCheckBox.Active)
      {
        dataChanges.Add(CalendarEventField.AllDay, allDayCheckBox.Active);
      }
      if (a.Summary != summaryBox.Text)
      {
        dataChanges.Add(CalendarEventField.Summary, summaryBox.Text);
      }
      if (a.Description != descriptionBox.Text)
      {
        dataChanges.Add(CalendarEventField.Description, descriptionBox.Text);
      }
      if (a.Location != location.Text)
      {
        dataChanges.Add(CalendarEventField.Location, location.Text);
      }
      BrainColor? nullable = a.Color;
      BrainColor? nullable1 = selectedColor;
      // The color counts as changed when exactly one side is null, or when both are set and
      // differ.
      if (nullable.HasValue != nullable1.HasValue || (nullable.HasValue && nullable.GetValueOrDefault() != nullable1.GetValueOrDefault()))
      {
        dataChanges.Add(CalendarEventField.Color, selectedColor);
      }
      int? nullable2 = a.ReminderMinutes;
      int? nullable3 = ReminderMinutes;
      // The non-short-circuit & gives equal only when both are null or both hold the same value.
      if (!(nullable2.GetValueOrDefault() == nullable3.GetValueOrDefault() & nullable2.HasValue == nullable3.HasValue))
      {
        dataChanges.Add(CalendarEventField.ReminderMinutes, ReminderMinutes);
      }
      if (a.RecurrenceData != s)
      {
        dataChanges.Add(CalendarEventField.RecurrenceData, s);
      }
      // With no differences, nothing is written and the calendar is not refreshed.
      if (dataChanges.IsEmpty)
        return;
      // Following occurrences is the default scope. For other recurring instances the user
      // chooses. Timing changes offer only update or cancel, and update keeps
      // FollowingOccurrences. An answer matching no label also leaves the default.
      RecurrenceEditScope scope = RecurrenceEditScope.FollowingOccurrences;
      if (recurrenceEditedOnInstance)
      {
        scope = RecurrenceEditScope.AllOccurrences;
      }
      else if (a.IsRecurringInstance)
      {
        string thisOccurrence = Localizer.GetText(DecodeString("CwHI_S/-a\u00155\u0005\u0005\u0015\u001CÏéâìÈËÃÂýÉ££\u00A0", "Û\u0091_Jà\u001A"), 0, false);
        string allOccurrences = Localizer.GetText(DecodeString("øÚ×¤¤¦¸¸Ê¨\u009A\u0098oojWqHm]U,(9<2\u0004/\u0007\u001D\u0011òþ", ""), 0, false);
        string followingOccurrences = Localizer.GetText(DecodeString("§\u0093ol|~p@\u0002pR &(3\u001C\u0008\u0007&\u0011åÂøðò×Ù", "Á$ í\u0019iVf¡Ës\u009D"), 0, false);
        string cancel = Localizer.GetText(DecodeString("²\u0082\u008Arbz5aH^T[)", "³\u0094Dd"), 0, false);
        string update = Localizer.GetText(DecodeString("5\u000Bñøüô\u008Fçä", "l\u0014D²\u000BPk²Ì"), 0, false);
        string answer;
        if (dataChanges.HasTimingChanges)
        {
          answer = DesktopUi.Dialogs.Ask(
            Localizer.GetText(DecodeString("", "}\u00A0$¡\u008A;¤Æ¥|)4y"), 0, false),
            Localizer.GetText(DecodeString("óÇØÙ¯£¿½ñ£\u0089\u009D\u008FjdvJzEXFI+'7\u001E0\u0016\u0018\u0012\u0014âíË÷éÁèÚØ®\u00A0«", ""), 0, false),
            new string[] { update, cancel });
        }
        else
        {
          answer = DesktopUi.Dialogs.Ask(
            Localizer.GetText(DecodeString("", ""), 0, false),
            Localizer.GetText(DecodeString("m)*+95\r\u000F_=\u001BïùýõÅûÕÔË·¾º´\u0086¡\u0081\u0085\u0089dbp\u007F", "\u0090÷¸÷é\u008D"), 0, false),
            new string[] { cancel, thisOccurrence, allOccurrences, followingOccurrences });
        }
        if (answer == cancel)
        {
          return;
        }
        if (answer == thisOccurrence)
        {
          scope = RecurrenceEditScope.ThisOccurrence;
        }
        else if (answer == allOccurrences)
        {
          scope = RecurrenceEditScope.AllOccurrences;
        }
        else if (answer == followingOccurrences)
        {
          scope = RecurrenceEditScope.FollowingOccurrences;
        }
      }
      brain.UpdateCalendarEvent(a, dataChanges, scope);
      RefreshCalendar(dataChanges.AffectsDates);
    }

    /// <summary>
    /// Always redraws. When reveal is set and the start is off-screen, it scrolls to the start and
    /// highlights the event's span.
    /// </summary>
    private void RefreshCalendar(bool reveal)
    {
      calendarPanel.Calendar.Refresh();
      if (reveal && !calendarPanel.Calendar.IsDateVisible(startDateTime))
      {
        calendarPanel.Calendar.ScrollToDate(startDateTime, 1.0);
        calendarPanel.Calendar.Highlight(startDateTime, endDateTime, 4.0);
      }
    }

    /// <summary>
    /// With useFullDateTimes false, the stored dates are kept and only the hour and minute are
    /// replaced, with seconds zeroed. A reminder change also clears ReminderDismissDateTime.
    /// </summary>
    private void ApplyToEvent(CalendarEvent calendarEvent, string recurrenceData, bool useFullDateTimes)
    {
      calendarEvent.IsAllDay = allDayCheckBox.Active;
      calendarEvent.Summary = summaryBox.Text;
      calendarEvent.Description = descriptionBox.Text;
      calendarEvent.Location = location.Text;
      if (useFullDateTimes)
      {
        calendarEvent.LocalStartDateTime = startDateTime;
        calendarEvent.LocalEndDateTime = endDateTime;
      }
      else
      {
        DateTime oldStart = calendarEvent.LocalStartDateTime;
        DateTime oldEnd = calendarEvent.LocalEndDateTime;
        calendarEvent.LocalStartDateTime = new DateTime(oldStart.Year, oldStart.Month, oldStart.Day, startDateTime.Hour, startDateTime.Minute, 0);
        calendarEvent.LocalEndDateTime = new DateTime(oldEnd.Year, oldEnd.Month, oldEnd.Day, endDateTime.Hour, endDateTime.Minute, 0);
      }
      Guid? sourceId = attachmentView.Source == null ? (Guid?) null : attachmentView.Source.Id;
      calendarEvent.SourceId = sourceId;
      if (sourceId.HasValue)
      {
        calendarEvent.SourceType = attachmentView.Source.SourceKind;
      }
      else
      {
        calendarEvent.SourceType = CalendarEvent.SourceKind.None;
      }
      calendarEvent.Color = selectedColor;
      int? oldReminder = calendarEvent.ReminderMinutes;
      int? newReminder = ReminderMinutes;
      if (!(oldReminder.GetValueOrDefault() == newReminder.GetValueOrDefault() & oldReminder.HasValue == newReminder.HasValue))
      {
        calendarEvent.ReminderMinutes = ReminderMinutes;
        calendarEvent.ReminderDismissDateTime = null;
      }
      calendarEvent.RecurrenceData = recurrenceData;
    }

    /// <summary>
    /// A timed event adds the picker times. An all-day end is stored as the day after the last
    /// shown day: 5–7 Mar becomes 5 Mar 00:00 to 8 Mar 00:00. An end before the start is clamped to
    /// the start, and the pickers are rewritten.
    /// </summary>
    private void ReadDateTimes()
    {
      startDateTime = startDatePicker.Date;
      endDateTime = endDatePicker.Date;
      if (!allDayCheckBox.Active)
      {
        startDateTime += startTimePicker.Time;
        endDateTime += endTimePicker.Time;
      }
      else
      {
        endDateTime += TimeSpan.FromDays(1.0);
      }
      if (endDateTime < startDateTime)
      {
        endDateTime = startDateTime;
        endDatePicker.Date = endDateTime;
        endTimePicker.Time = endDateTime.TimeOfDay;
        if (allDayCheckBox.Active && endTimePicker.Time.TotalSeconds == 0.0)
        {
          endDatePicker.Date -= TimeSpan.FromDays(1.0);
        }
      }
    }

    /// <summary>
    /// Must be called before ClosePopup for the edits to be discarded.
    /// </summary>
    public void Cancel()
    {
      isCancelled = true;
    }

    /// <summary>
    /// Applies the theme to the recorded rows once shown, then fixes the keyboard tab order across
    /// every input.
    /// </summary>
    private void OnShown(object sender, EventArgs e)
    {
      foreach (Widget s in themedWidgets)
      {
        DesktopUi.Widgets.ApplyTheme(s, true);
      }
      DesktopUi.Widgets.SetTabOrder(new Widget[] { attachmentView, attachButton, colorSwatch, startDatePicker, startTimePicker, endDatePicker, endTimePicker, allDayCheckBox, reminderCheckBox, recurrenceButton, reminderComboBox, summaryBox, descriptionBox, location });
    }

    /// <summary>
    /// FirstOrDefault yields the default value when no change concerns the attached item. Only a
    /// deletion of that item detaches it.
    /// </summary>
    private void OnBrainChanged(object sender, BrainChangedEventArgs e)
    {
      ItemChange a = e.Batch.Items.FirstOrDefault(item => item.ItemId == attachmentView.Source?.Id);
      if (!EqualityComparer<ItemChange>.Default.Equals(a, default(ItemChange)) && a.IsDeleted)
      {
        SetSource(null, CalendarEvent.SourceKind.None);
      }
    }

    private BrainColor EffectiveColor
    {
      get
      {
        return selectedColor ?? defaultColor;
      }
    }

    /// <summary>
    /// A new picker is created on each click and kept in colorPicker so CanClose can consult it.
    /// </summary>
    private void ShowColorPicker()
    {
      colorPicker = new ColorPickerPopup(colorSwatch, selectedColor, defaultColor, true, 0, 0);
      colorPicker.ColorSelected += OnColorSelected;
      colorPicker.KeepOnScreen(Screen);
      colorPicker.Show();
    }

    /// <summary>
    /// Stores the picked color and redraws the swatch with it.
    /// </summary>
    private void OnColorSelected()
    {
      Logger.Debug(LogText.Format(DecodeString("", "") + colorPicker.SelectedColor.ToString(), Array.Empty<object>()), 841);
      selectedColor = colorPicker.SelectedColor;
      colorSwatch.QueueDraw();
    }

    /// <summary>
    /// The label width is fixed at 250, so long descriptions are ellipsized and shown in full in
    /// the tooltip. Unsupported patterns get a distinct text color.
    /// </summary>
    private void UpdateRecurrenceLabel()
    {
      string a = recurrence.Describe(startDatePicker.Date);
      recurrenceLabel.Ellipsize = EllipsizeMode.End;
      recurrenceLabel.Text = a;
      recurrenceLabel.TooltipText = a;
      recurrenceLabel.TextColor = recurrence.IsUnsupported
        ? ThemeColors.UnsupportedRecurrenceText
        : ThemeColors.RecurrenceText;
    }

    /// <summary>
    /// Yields the bounds of each date or time picker popup that is currently open.
    /// </summary>
    public override IEnumerable<Rectangle> DoNotDismissInsideRects
    {
      get
      {
        if (startDatePicker.PopupBounds.HasValue)
        {
          yield return startDatePicker.PopupBounds.Value;
        }
        if (endDatePicker.PopupBounds.HasValue)
        {
          yield return endDatePicker.PopupBounds.Value;
        }
        if (startTimePicker.PopupBounds.HasValue)
        {
          yield return startTimePicker.PopupBounds.Value;
        }
        if (endTimePicker.PopupBounds.HasValue)
        {
          yield return endTimePicker.PopupBounds.Value;
        }
      }
    }

    private static readonly ILogger Logger = LogManager.GetLogger(DecodeString("", ""));
  }
}
