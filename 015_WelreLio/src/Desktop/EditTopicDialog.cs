/*
 * Edits one calendar event in a popup, either an existing event found by its id or a new one
 * seeded from the calendar view's current selection. The constructor builds the widgets, then
 * wires their handlers and editability, then loads the event, and that order matters because
 * loading writes into widgets that must already exist. The picker handlers keep the startDateTime
 * and endDateTime fields in step with the pickers through ReadDateTimes. Closing runs SaveChanges,
 * which creates the event, deletes it when the title is blank, or sends only the changed fields to
 * the brain with a recurrence scope. The suppressAutoClose flag and CanAutoClose keep the popup
 * open while nested prompts, menus or pickers are up.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Linq;
using Ixlerio.Text;
using Ixlerio.Widgets;
using WelreLio.Core;
using WelreLio.Core.Formatting;
using WelreLio.Desktop.Controls;
using WelreLio.Desktop.Services;
using WelreLio.Diagnostics.Logging;
using WelreLio.Drawing;
using WelreLio.Model;
using WelreLio.Model.Calendar;
using WelreLio.Model.Calendar.Data;

namespace WelreLio.Desktop {
  public class EditTopicDialog : PopupDialog, CancellableDialog {
    /// <summary>
    /// The logger name is produced by Decode when the type is initialised.
    /// </summary>
    private static readonly ILogger Logger = LogManager.GetLogger(Decode("&\u0011åÅüôõÍ\u0084õÝÌ\u00AD¹»«Ì¬\u0086\u0092\u0090r]ftRLBCW ?\u00173\0\u0004\0\u0011", "\u001EÈ¿Ë\u0012"));

    /// <summary>
    /// Serves as the reminder choice preselected when an event has none, and is also reused as the
    /// delay value when a blank-titled event is deleted in SaveChanges.
    /// </summary>
    private const int DefaultReminderMinutes = 10;
    private const int DialogWidth = 358;
    /// <summary>
    /// Passed as the first limit to the notes editor's auto-size settings in BuildLayout.
    /// </summary>
    private const int NotesMinHeight = 20;
    private const double PickerWidth = 75d;

    private Brain brain;
    private CalendarPanel calendarPanel;
    private TextInput titleInput;
    private Xwt.CheckBox allDayCheckBox;
    private Xwt.CheckBox reminderCheckBox;
    private Xwt.Button repeatButton;
    private Xwt.Label repeatLabel;
    private Xwt.ComboBox reminderComboBox;
    private DatePicker startDatePicker;
    private TimePicker startTimePicker;
    private DatePicker endDatePicker;
    private TimePicker endTimePicker;
    private TextInput location;
    private TextInput notesInput;
    private ImageButton optionsButton;
    private AttachmentSourceBox sourceBox;
    private Xwt.Label? occurrenceLabel;
    private Xwt.Menu? optionsMenu;
    /// <summary>
    /// While true, CanAutoClose reports false. It is set around modal prompts, while the Mac
    /// options menu is open, and before saving in CloseDialog.
    /// </summary>
    private bool suppressAutoClose;
    private ColorPickerPopup? colorPicker;
    private ArgbColor defaultColor;
    private DrawingBox colorSwatch;
    private Guid eventId;
    private DateTime startDateTime;
    private DateTime endDateTime;
    /// <summary>
    /// Null means the event has no colour of its own, so the swatch draws defaultColor instead.
    /// </summary>
    private ArgbColor? selectedColor;
    /// <summary>
    /// Set by DiscardChanges so that CloseDialog skips SaveChanges entirely.
    /// </summary>
    private bool discardChanges;
    /// <summary>
    /// True when no stored event matched eventId at load time, which makes SaveChanges create an
    /// event instead of updating one.
    /// </summary>
    private bool isNewEvent;
    /// <summary>
    /// LoadEvent replaces a null rule with an empty RecurrenceRule, so later code dereferences it
    /// with the null-forgiving operator.
    /// </summary>
    private RecurrenceRule? recurrence;
    /// <summary>
    /// Set once the repeat editor has been opened for a recurring instance. SaveChanges then uses
    /// the ThisAndFollowing scope without asking.
    /// </summary>
    private bool recurrenceEdited;
    /// <summary>
    /// These three heights come from each input's HeightChanged event and are summed with
    /// baseHeight in UpdateHeight.
    /// </summary>
    private float titleHeight;
    private float notesHeight;
    private float locationHeight;

    /// <summary>
    /// Containers that OnShown passes to the theme helper: the main box plus the date, options and
    /// repeat rows.
    /// </summary>
    private List<Xwt.Widget> rows = new List<Xwt.Widget>();
    /// <summary>
    /// Reminder offsets in minutes, in the same order as the combo box items, so a combo index maps
    /// straight back to minutes. For example, 1440 is one day and 10080 is one week.
    /// </summary>
    private int[] reminderChoices = new int[] { 5, 10, 30, 60, 120, 240, 480, 1440, 2880, 4320, 5760, 7200, 8640, 10080, 20160, 30240, 40320 };
    /// <summary>
    /// initialHeight is used until an input reports its height. After that, UpdateHeight uses
    /// baseHeight plus the measured heights. On both platforms the two values differ by 81.
    /// </summary>
    private readonly int initialHeight = Platform.IsWindows ? 251 : 228;
    private readonly int baseHeight = Platform.IsWindows ? 170 : 147;

    /// <summary>
    /// The lookup may return no event, which marks the dialog as creating a new event. In that case
    /// eventId is only used to mark the view's editing event, because SaveChanges gives the new
    /// event a fresh Guid.
    /// </summary>
    public EditTopicDialog(Xwt.Widget parent, Brain brain, CalendarPanel calendarPanel, Guid eventId) : base(parent) {
      this.brain = brain;
      this.calendarPanel = calendarPanel;
      this.eventId = eventId;
      CalendarEvent? calendarEvent = brain.FindCalendarEvent(this.eventId).CalendarEvent;
      BuildLayout(calendarEvent);
      HookUpEvents();
      LoadEvent(calendarEvent);
    }

    public Guid EventId {
      get {
        return eventId;
      }
    }

    /// <summary>
    /// Returns null when the reminder check box is not on. Otherwise it returns the minutes at the
    /// combo's selected index. SaveChanges and ApplyTo compare this value with the stored reminder.
    /// </summary>
    public int? ReminderMinutes {
      get {
        if (reminderCheckBox.State != Xwt.CheckBoxState.On) {
          return null;
        }
        return reminderChoices[reminderComboBox.SelectedIndex];
      }
    }

    public AttachmentSourceBox SourceBox {
      get {
        return sourceBox;
      }
    }

    public bool HasSource {
      get {
        return sourceBox.Source != null;
      }
    }

    /// <summary>
    /// Auto-close is allowed only when the colour picker is absent or allows it, nothing has set
    /// suppressAutoClose, and the reminder drop-down is closed.
    /// </summary>
    public override bool CanAutoClose {
      get {
        if (colorPicker == null || colorPicker.CanAutoClose) {
          if (!suppressAutoClose) {
            return !reminderComboBox.IsDropDownOpen;
          }
        }
        return false;
      }
    }

    /// <summary>
    /// Lazily yields the screen bounds of each date or time picker popup that currently has bounds,
    /// so between zero and four rectangles.
    /// </summary>
    public override IEnumerable<Xwt.Rectangle> PopupAreas {
      get {
        if (startDatePicker.PopupBounds.HasValue) {
          yield return startDatePicker.PopupBounds.Value;
        }
        if (endDatePicker.PopupBounds.HasValue) {
          yield return endDatePicker.PopupBounds.Value;
        }
        if (startTimePicker.PopupBounds.HasValue) {
          yield return startTimePicker.PopupBounds.Value;
        }
        if (endTimePicker.PopupBounds.HasValue) {
          yield return endTimePicker.PopupBounds.Value;
        }
      }
    }

    private ArgbColor EffectiveColor {
      get {
        return selectedColor ?? defaultColor;
      }
    }

    /// <summary>
    /// The seed is the char sum of the key's first four characters, wrapping at char range. Each
    /// character is XORed with (seed + i*7) % 255, because % binds tighter than ^. For example, the
    /// key "ABCD" gives seed 266, so index 0 uses 11 and index 1 uses 18. Applying the same key
    /// twice restores the input.
    /// </summary>
    private static string Decode(string text, string key) {
      char seed = (char)(key[0] + key[1] + key[2] + key[3]);
      char[] chars = text.ToCharArray();
      for (int i = 0; i < chars.Length; i++) {
        chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
      }
      return new string(chars);
    }

    /// <summary>
    /// Every editable widget gets its Sensitive flag from brain.IsEditable(), so a non-editable
    /// brain shows the fields disabled while the handlers stay attached.
    /// </summary>
    private void HookUpEvents() {
      Shown += OnShown;

      allDayCheckBox.Sensitive = brain.IsEditable();
      // An all-day event's end is stored as midnight after the last day, but the picker shows the
      // last day itself. When the end time is midnight, toggling shifts the visible end date by
      // one day. For example, a timed end of day 3 at 00:00 shows day 2 once all-day is on, and
      // ReadDateTimes turns day 2 back into day 3 at 00:00.
      allDayCheckBox.Toggled += (sender, e) => {
        startTimePicker.Visible = !allDayCheckBox.Active;
        endTimePicker.Visible = !allDayCheckBox.Active;
        if (endTimePicker.Time.TotalSeconds == 0d) {
          if (allDayCheckBox.Active) {
            endDatePicker.Date -= TimeSpan.FromDays(1d);
          }
          else {
            endDatePicker.Date += TimeSpan.FromDays(1d);
          }
        }
      };

      reminderCheckBox.Sensitive = brain.IsEditable();
      reminderCheckBox.Toggled += (sender, e) => {
        reminderComboBox.Visible = reminderCheckBox.State == Xwt.CheckBoxState.On;
      };

      titleInput.Sensitive = brain.IsEditable();
      titleInput.KeyPressed += OnInputKeyPressed;
      notesInput.Sensitive = brain.IsEditable();
      notesInput.KeyPressed += OnInputKeyPressed;
      location.Sensitive = brain.IsEditable();
      location.KeyPressed += OnInputKeyPressed;

      startDatePicker.Sensitive = brain.IsEditable();
      startTimePicker.Sensitive = brain.IsEditable();
      endDatePicker.Sensitive = brain.IsEditable();
      endTimePicker.Sensitive = brain.IsEditable();

      // Start edits shift the end to keep the duration, and end edits only re-read and clamp. Both
      // recompute the end-time minimum afterwards.
      startDatePicker.DateChanged += (sender, e) => {
        OnStartChanged();
        UpdateEndTimeMinimum();
      };
      startTimePicker.TimeChanged += (sender, e) => {
        OnStartChanged();
        UpdateEndTimeMinimum();
      };
      endDatePicker.DateChanged += (sender, e) => {
        ReadDateTimes();
        UpdateEndTimeMinimum();
      };
      endTimePicker.TimeChanged += (sender, e) => {
        ReadDateTimes();
        UpdateEndTimeMinimum();
      };

      // On Mac the button is kept pressed and auto-close is suppressed until the menu reports
      // Closed, which also clears optionsMenu so CloseDialog will not dispose it.
      optionsButton.MenuRequested += (sender, e) => {
        optionsMenu = AppServices.ShowOptionsMenu(optionsButton);
        if (Platform.IsMac) {
          optionsButton.IsMenuOpen = true;
          suppressAutoClose = true;
          optionsMenu.Closed += (menuSender, menuArgs) => {
            optionsButton.IsMenuOpen = false;
            suppressAutoClose = false;
            optionsMenu = null;
          };
        }
      };

      sourceBox.SourceActivated += (sender, e) => {
        brain.Activate(sourceBox.Source);
      };
      sourceBox.ChooseRequested += (sender, e) => {
        AppServices.GetService<CommandService>().Execute(new CommandRequest(CommandIds.ChooseEventSource));
      };

      colorSwatch.ButtonReleased += (sender, e) => {
        ShowColorPicker();
      };

      // OnBrainChanged clears the source box when the attached source is deleted elsewhere.
      brain.ChangeNotifier.Changed += OnBrainChanged;
    }

    /// <summary>
    /// An open options menu is disposed first. suppressAutoClose is set before SaveChanges because
    /// saving may show prompts. For new events the view's selection is cleared, and in every case
    /// the view's editing marker is reset before the base close.
    /// </summary>
    public override void CloseDialog(bool cancelled) {
      if (optionsMenu != null) {
        optionsMenu.Dispose();
      }
      if (!discardChanges) {
        suppressAutoClose = true;
        SaveChanges();
      }
      if (isNewEvent) {
        calendarPanel.View.ClearSelection();
      }
      calendarPanel.View.EditingEventId = null;
      base.CloseDialog(cancelled);
    }

    public void DiscardChanges() {
      discardChanges = true;
    }

    protected override void SetInitialFocus() {
      titleInput?.SetFocus();
    }

    /// <summary>
    /// Called by RecurrencePopup with the edited rule. If the rule's start differs from the picker,
    /// both dates move and the end keeps its day span from the start. Weekly rules then advance the
    /// start one day at a time to the first listed weekday. For example, a Monday start with
    /// Wednesday and Friday selected moves two days to Wednesday.
    /// </summary>
    private void OnRecurrenceChanged(RecurrenceRule rule) {
      recurrence = rule;
      if (startDatePicker.Date != recurrence.StartDate) {
        TimeSpan span = endDatePicker.Date - startDatePicker.Date;
        startDatePicker.Date = recurrence.StartDate;
        endDatePicker.Date = recurrence.StartDate + span;
      }
      if (recurrence.Frequency == RecurrenceFrequency.Weekly) {
        while (!recurrence.DaysOfWeek.Contains(startDatePicker.Date.DayOfWeek)) {
          startDatePicker.Date = startDatePicker.Date.AddDays(1d);
        }
      }
      UpdateRepeatLabel();
    }

    /// <summary>
    /// An unsupported stored rule can only be replaced, so the user confirms and gets a blank rule.
    /// For a recurring instance, a confirmation is asked only when it is not the first occurrence
    /// (index above 0). recurrenceEdited is set for every recurring instance that gets past this
    /// point.
    /// </summary>
    private void OnRepeatButtonClicked(object? sender, EventArgs e) {
      CalendarEvent? calendarEvent = brain.FindCalendarEvent(eventId).CalendarEvent;
      if (recurrence!.IsUnsupported) {
        string cancel = Localization.GetText(Decode(")\u0007\rôèà»ÒÌ", ""), 0, false);
        // Keeps the popup from auto-closing while the modal prompt has focus. The flag is cleared
        // again right after the answer.
        suppressAutoClose = true;
        string answer = Ui.Prompt.Ask(
          Localization.GetText(Decode("eQR#!=5\u0007G\"\u0012\u001DðþáóÏÏêÀØª¿", ""), 0, false),
          Localization.GetText(Decode("ï«¤µ»·\u008B\u0089Ý¨gjeel@BP_\u0004:=9/", "Ñ\u000Fãö<¿¿¹ÈÝ\n\u001B\u000F¥À\\\u001B"), 0, false),
          new string[] { cancel, Localization.GetText(Decode("ûµ³ºº²Í³\u0094\u008B", ""), 0, false) });
        suppressAutoClose = false;
        if (answer == cancel) {
          return;
        }
        recurrence = new RecurrenceRule();
      }
      else if (calendarEvent != null && calendarEvent.IsRecurringInstance) {
        if (calendarEvent.GetOccurrenceIndex(brain.GetRecurrenceMaster(calendarEvent)) > 0) {
          string cancel = Localization.GetText(Decode("f^FM/)`\u0016=\r\t\u0014\u0014", "²\u0088\u0004ä"), 0, false);
          suppressAutoClose = true;
          string answer = Ui.Prompt.Ask(
            Localization.GetText(Decode("¥\u0091mbb|rF\u0004c]\\3?&2\u000C\u000E5\u0001\u001Bëø", "\u009D¹:`M"), 0, false),
            Localization.GetText(Decode("#\u0017èéÿóÏÍ\u0081ãÍ\u00A0ª¦¼²\u0082\u008D\u0080\u008Evn|zEn@|R0>06<\u0003", "½\u0002íÉ¨Ð"), 0, false),
            new string[] { cancel, Localization.GetText(Decode("C}{brJ\u0005}r", "îñOÐ¬Ê"), 0, false) });
          suppressAutoClose = false;
          if (answer == cancel) {
            return;
          }
        }
        recurrenceEdited = true;
      }

      // The rule's start is synced to the picker before the popup edits it, so the rule's
      // description and the OnRecurrenceChanged comparison start from the shown date.
      recurrence.StartDate = startDatePicker.Date;
      RecurrencePopup popup = new RecurrencePopup(Content, recurrence, OnRecurrenceChanged);
      Xwt.Rectangle bounds = Ui.WidgetUtil.GetScreenBounds(repeatButton);
      // Moving Y down by the button's height places the popup's corner just below the repeat
      // button.
      bounds.Y += bounds.Height;
      popup.Location = bounds.Location;
      popup.Show();
      popup.KeepOnScreen(Screen);
    }

    /// <summary>
    /// The bounds are shrunk by half a unit on every side. FillPreserve keeps the rectangle path,
    /// so the border stroke traces exactly the filled area.
    /// </summary>
    private void DrawColorSwatch(Xwt.Drawing.Context context, Xwt.Rectangle dirtyRect, Xwt.Rectangle bounds) {
      Xwt.Rectangle rect = bounds.Inflate(-0.5, -0.5);
      context.Rectangle(rect);
      context.SetColor(XwtHelper.ToXwtColor(EffectiveColor));
      context.FillPreserve();
      context.SetColor(ThemeColors.SwatchBorder);
      context.Stroke();
    }

    /// <summary>
    /// The end-time minimum applies only when start and end fall on the same date. On different
    /// dates any end time is allowed.
    /// </summary>
    private void UpdateEndTimeMinimum() {
      if (startDatePicker.Date == endDatePicker.Date) {
        endTimePicker.MinimumTime = startTimePicker.Time;
        return;
      }
      endTimePicker.MinimumTime = null;
    }

    // Keeps the event's duration when the start moves.
    private void OnStartChanged() {
      // The duration is taken from the fields before ReadDateTimes overwrites them with the new
      // start. For example, 09:00–10:30 with the start moved to 11:00 gives an end of 12:30.
      TimeSpan duration = endDateTime - startDateTime;
      ReadDateTimes();
      endDateTime = startDateTime + duration;
      endDatePicker.Date = endDateTime;
      endTimePicker.Time = endDateTime.TimeOfDay;
      // An all-day end that lands on midnight is shown as the previous day, which matches the
      // one-day shift in ReadDateTimes.
      if (allDayCheckBox.Active) {
        if (endTimePicker.Time.TotalSeconds == 0d) {
          endDatePicker.Date -= TimeSpan.FromDays(1d);
        }
      }
    }

    /// <summary>
    /// Return or keypad Enter closes and saves from the title and location fields. When notes has
    /// focus the key is left to the multi-line editor.
    /// </summary>
    private void OnInputKeyPressed(object? sender, Xwt.KeyEventArgs e) {
      if (e.Key == Xwt.Key.Return || e.Key == Xwt.Key.NumPadEnter) {
        if (!notesInput.HasFocus) {
          CloseDialog(false);
        }
      }
    }

    /// <summary>
    /// Rows are packed top to bottom: a header with source, options and swatch, then dates, check
    /// boxes with the reminder combo, an optional occurrence line, repeat, title, location and
    /// notes. The header and occurrence rows are not added to rows.
    /// </summary>
    private void BuildLayout(CalendarEvent? calendarEvent) {
      Width = DialogWidth;
      Height = initialHeight;
      Padding = 0;

      Xwt.VBox box = new Xwt.VBox { Spacing = 0 };
      rows.Add(box);
      Content = box;

      Xwt.HBox headerRow = new Xwt.HBox { MarginLeft = 10, MarginRight = 10, MarginTop = 10 };
      box.PackStart(headerRow);
      sourceBox = new AttachmentSourceBox(brain, null, null);
      sourceBox.HeightRequest = 30;
      headerRow.PackStart(sourceBox, true);
      optionsButton = new ImageButton(Decode("³\u0086\u0090¾vj{w\u000EcKFW7%!v\u0016\u000B\u000C\u0013\u001Eñ§ÒâêÑÃÝÉï\u0089¬¢´\u008B\u0085Ü\u0089oo", "\u0081O!õ\"¾W"), null) {
        IsMenuButton = true,
        MinWidth = 24,
        MinHeight = 24,
      };
      if (Platform.IsWindows) {
        optionsButton.MarginTop = 4;
        optionsButton.MarginBottom = 4;
      }
      headerRow.PackStart(optionsButton);
      colorSwatch = new DrawingBox(DrawColorSwatch) { WidthRequest = 18, MarginTop = 6, MarginBottom = 6 };
      headerRow.PackStart(colorSwatch);
      colorSwatch.Sensitive = brain.IsEditable();

      Xwt.HBox dateRow = new Xwt.HBox { MarginLeft = 10, MarginRight = 10, MarginTop = 5 };
      box.PackStart(dateRow);
      rows.Add(dateRow);
      // 36500 days is one hundred 365-day years.
      startDatePicker = new DatePicker { WidthRequest = PickerWidth, MaxDays = 36500 };
      dateRow.PackStart(startDatePicker);
      startTimePicker = new TimePicker { WidthRequest = PickerWidth };
      dateRow.PackStart(startTimePicker);
      dateRow.PackStart(new DialogLabel(Localization.GetText(Decode("", "eû^\u0012÷ó\u0091@«uD¦t"), 0, false)));
      endDatePicker = new DatePicker { WidthRequest = PickerWidth, MaxDays = 36500 };
      dateRow.PackStart(endDatePicker);
      endTimePicker = new TimePicker { WidthRequest = PickerWidth };
      dateRow.PackStart(endTimePicker);

      Xwt.HBox optionsRow = new Xwt.HBox { MarginLeft = 10, MarginRight = 10, MarginTop = 5 };
      box.PackStart(optionsRow);
      rows.Add(optionsRow);
      Xwt.HBox checkBoxes = new Xwt.HBox { VerticalPlacement = Xwt.WidgetPlacement.Center, MarginTop = 4, MarginBottom = 4 };
      optionsRow.PackStart(checkBoxes);
      allDayCheckBox = new DialogCheckBox(Localization.GetText(Decode("·\u0083\u009C\u009Dln`p2bF]|^?", ""), 0, false));
      checkBoxes.PackStart(allDayCheckBox);
      reminderCheckBox = new DialogCheckBox(Localization.GetText(Decode("¥\u0091mbb|rF\u0004c]R/#0>\u0010", "µÌ\u0014[ø8Hü"), 0, false));
      checkBoxes.PackStart(reminderCheckBox);
      reminderComboBox = new DialogComboBox { Visible = false };
      foreach (int minutes in reminderChoices) {
        reminderComboBox.Items.Add(DurationFormatter.Format(TimeSpan.FromMinutes(minutes)));
      }
      // With the default of 10 minutes this selects index 1. The combo starts hidden until the
      // reminder box is on.
      reminderComboBox.SelectedIndex = FindReminderIndex(DefaultReminderMinutes);
      optionsRow.PackStart(reminderComboBox);

      // Only recurring instances get the occurrence line, and the dialog grows by 20 to make room.
      // The stored index is zero-based, so the label shows it plus one, for example 0 becomes "1".
      if (calendarEvent != null && calendarEvent.IsRecurringInstance) {
        Height += 20;
        Xwt.HBox occurrenceRow = new Xwt.HBox { MarginLeft = 10, MarginRight = 10, MarginTop = 5 };
        int occurrence = calendarEvent.GetOccurrenceIndex(brain.GetRecurrenceMaster(calendarEvent)) + 1;
        occurrenceLabel = new DialogLabel(Localization.GetText(
          Decode("ìÖ«¨¸²\u008C\u008CÞ£\u0096o~]hpLSBL7%==$\u001E\n\u0018\t", ""),
          new string[] { occurrence.ToString() }));
        occurrenceLabel.TextColor = Xwt.Drawing.Colors.MediumBlue;
        occurrenceRow.PackStart(occurrenceLabel);
        box.PackStart(occurrenceRow);
      }

      // On Windows the left margin is 4 instead of 10.
      Xwt.HBox repeatRow = new Xwt.HBox { MarginLeft = 10 - (Platform.IsWindows ? 6 : 0), MarginRight = 10, MarginTop = 5 };
      repeatButton = new FlatButton(Localization.GetText(Decode("", "<ñÔ¥\u0019Ë\u0080Û"), 0, false));
      repeatButton.Sensitive = brain.IsEditable();
      repeatButton.Clicked += OnRepeatButtonClicked;
      repeatRow.PackStart(repeatButton);
      repeatLabel = new DialogLabel();
      repeatLabel.WidthRequest = 250;
      repeatRow.PackStart(repeatLabel);
      box.PackStart(repeatRow);
      rows.Add(repeatRow);

      titleInput = new TextInput(InputMode.SingleLine, true, false, true) {
        Placeholder = Localization.GetText(Decode("v@]RR,\"6t$\u001E\n\u0018\t×þÿôÁÕ×", "²Ö\u0005\u0093zãÝ'têo"), 0, false),
        MarginLeft = 10,
        MarginRight = 10,
        MarginTop = 5,
      };
      titleInput.SetMaxLength(1024);
      titleInput.HeightChanged += (sender, e) => {
        titleHeight = e.Height;
        UpdateHeight();
      };
      box.PackStart(titleInput, true);

      location = new TextInput(InputMode.SingleLine, true, false, true) {
        Placeholder = Localization.GetText(Decode(" \u0012ïìüþðÀ\u0082ÿÕ¢©»¿²\u008A", ""), 0, false),
        MarginLeft = 10,
        MarginRight = 10,
        MarginBottom = 5,
      };
      location.HeightChanged += (sender, e) => {
        locationHeight = e.Height;
        UpdateHeight();
      };
      location.SetMaxLength(1024);
      box.PackStart(location, true);

      notesInput = new TextInput(InputMode.MultiLine, false, false, true) {
        Placeholder = Localization.GetText(Decode("", ""), 0, false) + Decode("o~", ";ñs®W¬>ea") +
          Localization.GetText(Decode("", "$¥\u001Bws(F\n"), 0, false) + Decode("Q", ""),
        MarginLeft = 10,
        MarginRight = 10,
      };
      // NotesMinHeight is the first auto-size limit. AllowShrink is turned off below, so the notes
      // editor grows but does not shrink back.
      notesInput.Editor.AutoSize.SetLimits(NotesMinHeight, 4, 4, 30);
      notesInput.HeightChanged += (sender, e) => {
        notesHeight = e.Height;
        UpdateHeight();
      };
      notesInput.SetMaxLength(4000);
      notesInput.Editor.AutoSize.AllowShrink = false;
      box.PackStart(notesInput, true);
    }

    /// <summary>
    /// For example, Windows with title 20, notes 30 and location 20 gives 170 + 70 = 240.
    /// KeepOnScreen then runs so that growth does not push the dialog off screen.
    /// </summary>
    private void UpdateHeight() {
      double height = baseHeight + titleHeight + notesHeight + locationHeight;
      Height = height;
      KeepOnScreen(Screen);
    }

    /// <summary>
    /// For a thought source, the foreground colour is checked before the background colour. For a
    /// link source, the link colour is used. Each store is refreshed before its colour is read. Any
    /// other case falls back to the theme's default event colour.
    /// </summary>
    private ArgbColor GetDefaultColor(CalendarEvent calendarEvent) {
      if (calendarEvent.SourceId.HasValue) {
        if (calendarEvent.SourceType == CalendarEvent.SourceKind.Thought) {
          Thought? thought = brain.FindThought(calendarEvent.SourceId.Value).Thought;
          if (thought != null) {
            brain.GetThoughtStore().Refresh(thought);
            if (thought.ForegroundColor.HasValue) {
              return thought.ForegroundColor.Value;
            }
            if (thought.BackgroundColor.HasValue) {
              return thought.BackgroundColor.Value;
            }
          }
        }
        else if (calendarEvent.SourceType == CalendarEvent.SourceKind.Link) {
          Link? link = brain.FindLink(calendarEvent.SourceId.Value, true).Link;
          if (link != null) {
            brain.GetLinkStore().Refresh(link);
            if (link.Color.HasValue) {
              return link.Color.Value;
            }
          }
        }
      }
      return XwtHelper.ToArgbColor(ThemeColors.DefaultEventColor);
    }

    /// <summary>
    /// An existing event copies every stored field into the widgets. Without one, the dialog
    /// becomes a new event spanning the view's selection with no source. Both paths end by ensuring
    /// a rule exists, labelling it, marking the view's editing event and reading the pickers into
    /// the date fields.
    /// </summary>
    private void LoadEvent(CalendarEvent? calendarEvent) {
      if (calendarEvent != null) {
        titleInput.Text = calendarEvent.Summary;
        notesInput.Text = calendarEvent.Description;
        location.Text = calendarEvent.Location;
        startDatePicker.Date = calendarEvent.LocalStartDateTime;
        startTimePicker.Time = calendarEvent.LocalStartDateTime.TimeOfDay;
        endDatePicker.Date = calendarEvent.LocalEndDateTime;
        endTimePicker.Time = calendarEvent.LocalEndDateTime.TimeOfDay;
        if (calendarEvent.IsAllDay) {
          allDayCheckBox.Active = true;
        }
        // Parse may yield null, and the check after this branch replaces that with an empty rule.
        recurrence = RecurrenceRule.Parse(calendarEvent.RecurrenceData);
        selectedColor = calendarEvent.Color;
        defaultColor = GetDefaultColor(calendarEvent);
        if (calendarEvent.ReminderMinutes.HasValue) {
          reminderCheckBox.State = Xwt.CheckBoxState.On;
          reminderComboBox.Visible = true;
          reminderComboBox.SelectedIndex = FindReminderIndex(calendarEvent.ReminderMinutes.Value);
        }
        else {
          reminderCheckBox.State = Xwt.CheckBoxState.Off;
          reminderComboBox.Visible = false;
          // The combo keeps the default selection while hidden, so turning the reminder on starts
          // at 10 minutes.
          reminderComboBox.SelectedIndex = FindReminderIndex(DefaultReminderMinutes);
        }
        SetSource(calendarEvent.SourceId, calendarEvent.SourceType);
      }
      else {
        isNewEvent = true;
        DateTime start = calendarPanel.View.GetSelectionStart();
        DateTime end = calendarPanel.View.GetSelectionEnd();
        startDatePicker.Date = start;
        startTimePicker.Time = start.TimeOfDay;
        endDatePicker.Date = end;
        endTimePicker.Time = end.TimeOfDay;
        if (calendarPanel.View.IsSelectionAllDay()) {
          allDayCheckBox.Active = true;
        }
        SetSource(null, CalendarEvent.SourceKind.None);
      }
      if (recurrence == null) {
        recurrence = new RecurrenceRule();
      }
      UpdateRepeatLabel();
      calendarPanel.View.EditingEventId = eventId;
      // Seeds startDateTime and endDateTime, which OnStartChanged needs for its duration.
      ReadDateTimes();
      UpdateEndTimeMinimum();
    }

    // Picks the exact reminder choice, or else the closest one.
    private int FindReminderIndex(int minutes) {
      // Ties keep the earlier, smaller choice because the comparison is strict. For example, 45
      // minutes is 15 away from both 30 and 60 and picks 30 (index 2). Anything above 40320 picks
      // the last entry.
      int bestIndex = 0;
      int bestDistance = int.MaxValue;
      for (int i = 0; i < reminderChoices.Length; i++) {
        if (reminderChoices[i] == minutes) {
          return i;
        }
        int distance = Math.Abs(reminderChoices[i] - minutes);
        if (bestDistance > distance) {
          bestDistance = distance;
          bestIndex = i;
        }
      }
      return bestIndex;
    }

    /// <summary>
    /// Any source type other than Thought is looked up as a link. A title that is still empty is
    /// filled with the source's name.
    /// </summary>
    internal void SetSource(Guid? sourceId, CalendarEvent.SourceKind sourceType) {
      if (sourceId.HasValue) {
        if (sourceType == CalendarEvent.SourceKind.Thought) {
          sourceBox.Source = brain.FindThought(sourceId.Value).Thought;
        }
        else {
          sourceBox.Source = brain.FindLink(sourceId.Value, true).Link;
        }
        if (titleInput.Text == "") {
          titleInput.Text = sourceBox.Source.Name;
        }
      }
      else {
        sourceBox.Source = null;
      }
    }

    internal void SetTitle(string title) {
      titleInput.Text = title;
    }

    internal IAttachmentSource GetSource() {
      return sourceBox.Source;
    }

    /// <summary>
    /// The pickers are read first so the fields match what is shown. A new event with a blank or
    /// whitespace-only title is not created at all. Otherwise it gets a fresh Guid, every field is
    /// applied, it is added to the brain, and the calendar is refreshed and scrolled to it.
    /// </summary>
    private void SaveChanges() {
      ReadDateTimes();
      CalendarEvent? calendarEvent;
      if (isNewEvent) {
        if (titleInput.Text.Trim().Length == 0) {
          return;
        }
        calendarEvent = CalendarEvent.Create(Guid.NewGuid(), brain.BrainId);
        ApplyTo(calendarEvent, recurrence!.ToRecurrenceData(), true);
        brain.AddCalendarEvent(calendarEvent);
        RefreshCalendar(true);
        return;
      }

      // The event may have disappeared from the brain while the dialog was open. In that case an
      // error is logged and nothing is saved.
      calendarEvent = brain.FindCalendarEvent(eventId).CalendarEvent;
      if (calendarEvent == null) {
        Logger.Error(StringFormatter.Format(Decode("\u000613\u000B\u0019\u001B\u0017ç§ïáèÆÇÁÌ\u009F²¢ô¨\u0083\u009F\u0095×\u009Fh-qmGGD\u0017J--'z\u0002\t\u0001\u0018\u0012ð«ðü\u0080ËÁÔØ¦®ñ¾\u00AD\u0089\u0080Ô\u008Fko1|~RLVZ1,~w\u001B\u0013\t\u001D\u000E¡ÁË¬½", "") + eventId.ToString(), Array.Empty<object>()), 664);
        return;
      }

      // An event whose title was cleared is removed.
      if (titleInput.Text.Trim().Length == 0) {
        // Deletion is deferred through TimeoutInvoke with DefaultReminderMinutes reused as its
        // delay value, so it runs after this close path rather than inside it.
        XwtHelper.TimeoutInvoke(DefaultReminderMinutes, () => {
          AppServices.GetService<CalendarService>().DeleteEvent(eventId, calendarPanel);
          return false;
        });
        return;
      }

      // An unsupported rule keeps the stored recurrence text unchanged, because it cannot be
      // written back.
      string recurrenceData = recurrence!.IsUnsupported ? calendarEvent.RecurrenceData : recurrence.ToRecurrenceData();
      CalendarEventChanges changes = new CalendarEventChanges();
      // A changed date records the whole start, while a change to the time alone records only the
      // picker's time. For example, moving 09:00 to 10:00 on the same day adds StartTime only. The
      // end is handled the same way below.
      if (calendarEvent.LocalStartDateTime.Date != startDateTime.Date) {
        changes.Add(CalendarEventField.StartDate, startDateTime);
      }
      else if (calendarEvent.LocalStartDateTime.TimeOfDay != startDateTime.TimeOfDay) {
        changes.Add(CalendarEventField.StartTime, startTimePicker.Time);
      }
      if (calendarEvent.LocalEndDateTime.Date != endDateTime.Date) {
        changes.Add(CalendarEventField.EndDate, endDateTime);
      }
      else if (calendarEvent.LocalEndDateTime.TimeOfDay != endDateTime.TimeOfDay) {
        changes.Add(CalendarEventField.EndTime, endTimePicker.Time);
      }
      if (calendarEvent.IsAllDay != allDayCheckBox.Active) {
        changes.Add(CalendarEventField.IsAllDay, allDayCheckBox.Active);
      }
      if (calendarEvent.Summary != titleInput.Text) {
        changes.Add(CalendarEventField.Summary, titleInput.Text);
      }
      if (calendarEvent.Description != notesInput.Text) {
        changes.Add(CalendarEventField.Description, notesInput.Text);
      }
      if (calendarEvent.Location != location.Text) {
        changes.Add(CalendarEventField.Location, location.Text);
      }
      if (calendarEvent.Color != selectedColor) {
        changes.Add(CalendarEventField.Color, selectedColor);
      }
      if (calendarEvent.ReminderMinutes != ReminderMinutes) {
        changes.Add(CalendarEventField.ReminderMinutes, ReminderMinutes);
      }
      if (calendarEvent.RecurrenceData != recurrenceData) {
        changes.Add(CalendarEventField.RecurrenceData, recurrenceData);
      }
      // When nothing differs from the stored event, no update is sent and the calendar is not
      // refreshed.
      if (changes.IsEmpty) {
        return;
      }

      // AllEvents is the default for non-recurring events. A recurring instance that was not
      // marked by the repeat editor asks the user for a scope.
      RecurrenceScope scope = RecurrenceScope.AllEvents;
      if (recurrenceEdited) {
        scope = RecurrenceScope.ThisAndFollowing;
      }
      else if (calendarEvent.IsRecurringInstance) {
        string onlyThis = Localization.GetText(Decode("GsLMC_S!e\u00111\u0001\t\t\u00103íæèÌ÷ÏÞñÍ§§¤", "m)\u0081úY\u009CKË"), 0, false);
        string thisAndFollowing = Localization.GetText(Decode("ßûôÅËÇÛÙí\u0089¹¹±\u0081\u0088µ\u0097oL~tsIZ]U%\u000C&20\u0011\u001F", ""), 0, false);
        string allEvents = Localization.GetText(Decode("xZW$$&88J(\u001A\u0018îàëÔðÏþÙÝú°¨º¯\u0091", "D\u00A0>\ts\u001C·k>"), 0, false);
        string cancel = Localization.GetText(Decode("¤\u0098\u0080\u008Fld?[~HNQW", "\n*\u0086,¢"), 0, false);
        string applyToAll = Localization.GetText(Decode("èÄÌË©£ú\u0094©", "MÎN@2"), 0, false);
        string answer;
        // Changes that affect the whole series offer only applying to all or cancelling. The
        // applyToAll answer matches none of the checks below, so the scope stays AllEvents.
        if (changes.AffectsWholeSeries) {
          answer = Ui.Prompt.Ask(
            Localization.GetText(Decode("", ""), 0, false),
            Localization.GetText(Decode("", "g`\u001EõÇ\u0094"), 0, false),
            new string[] { applyToAll, cancel });
        }
        else {
          answer = Ui.Prompt.Ask(
            Localization.GetText(Decode("òÄÙÞ®\u00A0¾²ð·\u0089\u0090\u008Fp{yyy`ZVT5", "ØÔB¶ßë"), 0, false),
            Localization.GetText(Decode("¿\u009B\u0094ddfxx\nnVP4. 2\u000E\u0006\t\u0004\n\rïãóÒÌÚÄÖÐ¦©", "rcu\u00A0\u009BM"), 0, false),
            new string[] { cancel, onlyThis, thisAndFollowing, allEvents });
        }
        // Cancelling returns without saving, and the dialog still closes, so the edits are
        // dropped.
        if (answer == cancel) {
          return;
        }
        if (answer == onlyThis) {
          scope = RecurrenceScope.ThisEvent;
        }
        else if (answer == thisAndFollowing) {
          scope = RecurrenceScope.ThisAndFollowing;
        }
        else if (answer == allEvents) {
          scope = RecurrenceScope.AllEvents;
        }
      }
      brain.UpdateCalendarEvent(calendarEvent, changes, scope);
      // The calendar scrolls to the event only when its dates changed.
      RefreshCalendar(changes.DatesChanged);
    }

    private void RefreshCalendar(bool revealEvent) {
      calendarPanel.View.Refresh();
      // Scrolling happens only when revealing is requested and the new start is not already
      // visible.
      if (revealEvent && !calendarPanel.View.IsDateVisible(startDateTime)) {
        calendarPanel.View.ScrollToDate(startDateTime, 1d);
        calendarPanel.View.ScrollToTimeRange(startDateTime, endDateTime, 4d);
      }
    }

    /// <summary>
    /// With setFullDates, both ends are copied exactly. Otherwise the stored dates are kept and
    /// only hour and minute are replaced, with seconds set to zero. The source type follows the
    /// source box, or None when the box is empty.
    /// </summary>
    private void ApplyTo(CalendarEvent calendarEvent, string recurrenceData, bool setFullDates) {
      calendarEvent.IsAllDay = allDayCheckBox.Active;
      calendarEvent.Summary = titleInput.Text;
      calendarEvent.Description = notesInput.Text;
      calendarEvent.Location = location.Text;
      if (setFullDates) {
        calendarEvent.LocalStartDateTime = startDateTime;
        calendarEvent.LocalEndDateTime = endDateTime;
      }
      else {
        calendarEvent.LocalStartDateTime = new DateTime(calendarEvent.LocalStartDateTime.Year, calendarEvent.LocalStartDateTime.Month, calendarEvent.LocalStartDateTime.Day, startDateTime.Hour, startDateTime.Minute, 0);
        calendarEvent.LocalEndDateTime = new DateTime(calendarEvent.LocalEndDateTime.Year, calendarEvent.LocalEndDateTime.Month, calendarEvent.LocalEndDateTime.Day, endDateTime.Hour, endDateTime.Minute, 0);
      }
      Guid? sourceId;
      if (sourceBox.Source == null) {
        sourceId = null;
      }
      else {
        sourceId = sourceBox.Source.Id;
      }
      calendarEvent.SourceId = sourceId;
      if (sourceId.HasValue) {
        calendarEvent.SourceType = sourceBox.Source!.SourceType;
      }
      else {
        calendarEvent.SourceType = CalendarEvent.SourceKind.None;
      }
      calendarEvent.Color = selectedColor;
      // The reminder dismissal time is cleared only when the reminder value actually changes.
      if (calendarEvent.ReminderMinutes != ReminderMinutes) {
        calendarEvent.ReminderMinutes = ReminderMinutes;
        calendarEvent.ReminderDismissDateTime = null;
      }
      calendarEvent.RecurrenceData = recurrenceData;
    }

    /// <summary>
    /// Timed events combine date and time. For an all-day event the end becomes midnight after the
    /// end date, so an event on day 5 alone runs from day 5 at 00:00 to day 6 at 00:00. An end
    /// before the start is clamped to the start and written back to the pickers.
    /// </summary>
    private void ReadDateTimes() {
      startDateTime = startDatePicker.Date;
      endDateTime = endDatePicker.Date;
      if (!allDayCheckBox.Active) {
        startDateTime += startTimePicker.Time;
        endDateTime += endTimePicker.Time;
      }
      else {
        endDateTime += TimeSpan.FromDays(1d);
      }
      if (endDateTime < startDateTime) {
        endDateTime = startDateTime;
        endDatePicker.Date = endDateTime;
        endTimePicker.Time = endDateTime.TimeOfDay;
        // The same midnight-to-previous-day display rule as in OnStartChanged applies to a clamped
        // all-day end.
        if (allDayCheckBox.Active) {
          if (endTimePicker.Time.TotalSeconds == 0d) {
            endDatePicker.Date -= TimeSpan.FromDays(1d);
          }
        }
      }
    }

    /// <summary>
    /// Themes are applied once the dialog is shown. The tab order visits the reminder combo after
    /// the repeat button, not after its check box.
    /// </summary>
    private void OnShown(object? sender, EventArgs e) {
      foreach (Xwt.Widget row in rows) {
        Ui.WidgetUtil.ApplyTheme(row, true);
      }
      Ui.WidgetUtil.SetTabOrder(new Xwt.Widget[] {
        sourceBox, optionsButton, colorSwatch, startDatePicker, startTimePicker, endDatePicker, endTimePicker,
        allDayCheckBox, reminderCheckBox, repeatButton, reminderComboBox, titleInput, notesInput, location });
    }

    /// <summary>
    /// Looks for a change to the attached source's id. A default EntityChange means no change
    /// matched, and only a deletion clears the source box.
    /// </summary>
    private void OnBrainChanged(object? sender, BrainChangedEventArgs e) {
      EntityChange change = e.ChangeSet.Entities.FirstOrDefault(item => {
        Guid? sourceId = sourceBox.Source?.Id;
        if (!sourceId.HasValue) {
          return false;
        }
        return item.Id == sourceId.GetValueOrDefault();
      });
      if (!EqualityComparer<EntityChange>.Default.Equals(change, default(EntityChange)) && change.IsDeleted) {
        SetSource(null, CalendarEvent.SourceKind.None);
      }
    }

    /// <summary>
    /// A new picker is built on every click and kept in colorPicker, which CanAutoClose consults.
    /// It is kept on screen before it is shown.
    /// </summary>
    private void ShowColorPicker() {
      colorPicker = new ColorPickerPopup(colorSwatch, selectedColor, defaultColor, true, 0, 0);
      colorPicker.ColorChanged += OnColorPicked;
      colorPicker.KeepOnScreen(Screen);
      colorPicker.Show();
    }

    /// <summary>
    /// Stores the picked colour and queues a redraw so the swatch shows it at once.
    /// </summary>
    private void OnColorPicked() {
      Logger.Debug(StringFormatter.Format(Decode(":\u0015\u0003^àúöôÕ\u0088ÌÙÑ«¹ò\u00AD\u008FÇ", "") + colorPicker!.SelectedColor.ToString(), Array.Empty<object>()), 841);
      selectedColor = colorPicker.SelectedColor;
      colorSwatch.QueueDraw();
    }

    /// <summary>
    /// The rule is described relative to the start picker's date. Long text is ellipsized with the
    /// full text in the tooltip, and an unsupported rule is shown in the warning colour.
    /// </summary>
    private void UpdateRepeatLabel() {
      string description = recurrence!.Describe(startDatePicker.Date);
      repeatLabel.Ellipsize = Xwt.EllipsizeMode.End;
      repeatLabel.Text = description;
      repeatLabel.TooltipText = description;
      repeatLabel.TextColor = recurrence.IsUnsupported ? ThemeColors.WarningText : ThemeColors.DimText;
    }
  }
}
