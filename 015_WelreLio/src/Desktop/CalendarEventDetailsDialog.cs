/*
 * Edits one calendar event, or creates one when the id finds no stored event, in a popup dialog
 * whose fields are seeded from the event or from the calendar's pending selection. The constructor
 * builds the widgets, wires their handlers and then loads values, in that order. The date and time
 * pickers feed the shared _startDT and _endDT fields through ReadDateTimes, and AdjustEndTime and
 * the all-day toggle keep those two consistent. Closing runs Save, which adds a new event, deletes
 * one whose summary was cleared, or sends only the changed fields with a scope picked for
 * recurring events. _popupOpen, the colour popup and the picker popups are reported through
 * CanAutoClose and PopupRegions while menus, prompts or child popups are open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixlerio.Text;
using Ixlerio.Widgets;
using WelreLio.Client;
using WelreLio.Client.Formatting;
using WelreLio.Core;
using WelreLio.Core.Models;
using WelreLio.Core.Models.Recurrence;
using WelreLio.Desktop.Controls;
using WelreLio.Desktop.Services;
using WelreLio.Drawing;
using WelreLio.Sys.Logging;
using XwtUtilities;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Desktop
{
	public class CalendarEventDetailsDialog : BaseDialog, CancellableDialog
	{
		const int EventReminderStandardHeight = 35;
		const int _nteGap = 10;
		const double _reminderColWidth = 75;
		const int _optionsWidth = 358;
		const int _panelGap = 20;

		/// <summary>
		/// Holds the containers that OnShown makes draggable for moving the window.
		/// </summary>
		System.Collections.Generic.List<Widget> _allNonDateWidgets = new System.Collections.Generic.List<Widget>();

		WelreLioDialogBackAnchor _anchor;
		WelreLioViewModel _welreLioViewModel;

		Guid _eventId;
		DateTime _startDT;
		DateTime _endDT;
		NoteTextEditor _summary;
		NoteTextEditor _description;
		NoteTextEditor _location;
		CheckBox _allDay;
		/// <summary>
		/// Reminder offsets in minutes, from 5 minutes up to 40320 (four weeks). The combo items
		/// are built from this array in the same order, so a combo index is also an index into this
		/// array.
		/// </summary>
		int[] reminderValues = new int[]{ 5, 10, 30, 60, 120, 240, 480, 1440, 2880, 4320, 5760, 7200, 8640, 10080, 20160, 30240, 40320 };
		CheckBox _reminder;
		ComboBox _reminderCombo;
		Button _recurrenceButton;
		Label _recurrenceLabel;
		Label _recurrenceIndexLabel;
		CalendarDatePicker _startDate;
		CalendarTimePicker _startTime;
		CalendarDatePicker _endDate;
		CalendarTimePicker _endTime;
		IconButton _menuButton;
		AttachmentSourceBox _sourceBox;
		CustomCanvas _colorSwatch;
		ColorPickerPopup _colorPopup;
		/// <summary>
		/// Null means no explicit colour; EffectiveColor then falls back to _defaultColor, which
		/// comes from the linked source.
		/// </summary>
		BrainColor? _color;
		BrainColor _defaultColor;
		RecurrenceRule _recurrence;
		/// <summary>
		/// Set while a menu or modal prompt is open so that CanAutoClose returns false.
		/// </summary>
		bool _popupOpen;
		bool _skipSave;
		bool _isNewEvent;
		/// <summary>
		/// Set once the user has confirmed editing recurrence from a recurring instance; Save then
		/// updates the whole series without asking.
		/// </summary>
		bool _applyToSeries;
		/// <summary>
		/// Extra heights reported by the three text editors as their content grows; UpdateHeight
		/// adds them to the minimum height.
		/// </summary>
		float _summaryExtraHeight;
		float _descriptionExtraHeight;
		float _locationExtraHeight;

		Xwt.Menu _menu;

		readonly int _optionsMinHeight = WelreLioClient.IsCore ? 251 : 228;
		readonly int _summaryMinHeight = WelreLioClient.IsCore ? 170 : 147;
		public Guid EventId => _eventId;
		/// <summary>
		/// Null while the reminder box is unchecked; otherwise the minutes at the combo's selected
		/// index, e.g. index 1 gives 10.
		/// </summary>
		public int? ReminderInMinutes => _reminder.State == CheckBoxState.On ? reminderValues[_reminderCombo.SelectedIndex] : (int?)null;

		public CalendarEventDetailsDialog(Widget belowWidget, WelreLioViewModel welreLioViewModel, WelreLioDialogBackAnchor anchor, Guid EventId)
			: base(belowWidget)
		{
			_welreLioViewModel = welreLioViewModel;
			_anchor = anchor;
			_eventId = EventId;
			// The lookup result is null for an event that does not exist yet; LoadData treats that
			// as a new event.
			var ti = _welreLioViewModel.FindCalendarEvent(_eventId).CalendarEvent;
			BuildContent(ti);
			AddIndirectEventHandlers();
			LoadData(ti);
		}

		/// <summary>
		/// Attaches handlers to widgets created in BuildContent, so it must run after it. Editing
		/// widgets are enabled only when IsTbcLicensed returns true.
		/// </summary>
		void AddIndirectEventHandlers()
		{
			Shown += OnShown;
			_allDay.Sensitive = _welreLioViewModel.IsTbcLicensed();
			_allDay.Toggled += (sender, e) =>
			{
				_startTime.Visible = !_allDay.Active;
				_endTime.Visible = !_allDay.Active;

				// A midnight end time means the end is stored as the start of the next day.
				// Turning all-day on moves the shown end date back one day because ReadDateTimes
				// adds a day for all-day events, and turning it off moves it forward again.
				// Example: a timed event ending at day D+1 00:00 shows end date D once all-day is
				// on, and ReadDateTimes turns that back into D+1 00:00.
				if (_endTime.Time.TotalSeconds == 0)
				{
					if (_allDay.Active)
					{
						_endDate.Date -= TimeSpan.FromDays(1);
						return;
					}
					_endDate.Date += TimeSpan.FromDays(1);
				}
			};
			_reminder.Sensitive = _welreLioViewModel.IsTbcLicensed();
			_reminder.Toggled += (sender, e) =>
			{
				_reminderCombo.Visible = _reminder.State == CheckBoxState.On;
			};
			_summary.Sensitive = _welreLioViewModel.IsTbcLicensed();
			_summary.KeyPressed += Item_KeyPressed;
			_description.Sensitive = _welreLioViewModel.IsTbcLicensed();
			_description.KeyPressed += Item_KeyPressed;
			_location.Sensitive = _welreLioViewModel.IsTbcLicensed();
			_location.KeyPressed += Item_KeyPressed;
			_startDate.Sensitive = _welreLioViewModel.IsTbcLicensed();
			_startTime.Sensitive = _welreLioViewModel.IsTbcLicensed();
			_endDate.Sensitive = _welreLioViewModel.IsTbcLicensed();
			_endTime.Sensitive = _welreLioViewModel.IsTbcLicensed();
			// Moving the start shifts the end by the same duration, while moving the end only
			// re-reads and clamps the values.
			_startDate.DateChanged += (sender, e) =>
			{
				AdjustEndTime();
				UpdateEndTimeReference();
			};
			_startTime.TimeChanged += (sender, e) =>
			{
				AdjustEndTime();
				UpdateEndTimeReference();
			};
			_endDate.DateChanged += (sender, e) =>
			{
				ReadDateTimes();
				UpdateEndTimeReference();
			};
			_endTime.TimeChanged += (sender, e) =>
			{
				ReadDateTimes();
				UpdateEndTimeReference();
			};
			_menuButton.Pressed += (sender, e) =>
			{
				_menu = AppServices.ShowMenuFor(_menuButton);
				// Only when the client tracks menu closing is the button kept active and
				// auto-close blocked; the Closed handler undoes both and drops the menu reference.
				if (WelreLioClient.TracksMenuClosing)
				{
					_menuButton.IsActive = true;
					_popupOpen = true;
					_menu.Closed += (menuSender, menuArgs) =>
					{
						_menuButton.IsActive = false;
						_popupOpen = false;
						_menu = null;
					};
				}
			};
			_sourceBox.SourceActivated += (sender, e) =>
			{
				_welreLioViewModel.ActivateSource(_sourceBox.Source);
			};
			_sourceBox.ChooseSourceRequested += (sender, e) =>
			{
				AppServices.Resolve<IWindowService>().Open(new WindowRequest(WindowKind.SourceChooser));
			};
			_colorSwatch.ButtonReleased += (sender, e) =>
			{
				ShowColorPopup();
			};
			// Clears the linked source if it is removed elsewhere while the dialog is open.
			_welreLioViewModel.Attachments.Changed += OnAttachmentsChanged;
		}

		/// <summary>
		/// XORs each character with a key made from the sum of the first four characters of
		/// keyText, plus 7 times the character's position, taken mod 255.
		/// </summary>
		static string Unscramble(string text, string keyText)
		{
			char key = (char)(keyText[0] + keyText[1] + keyText[2] + keyText[3]);
			char[] c = text.ToCharArray();
			for (int i = 0; i < c.Length; i++)
				c[i] = (char)((c[i] ^ ((key + i * 7) % 255)));
			return new string(c);
		}

		public AttachmentSourceBox SourceBox => _sourceBox;

		/// <summary>
		/// Order matters: Save runs before the pending placeholder is removed and before
		/// EditingEventId is cleared. _popupOpen is set first so any prompt Save shows does not let
		/// the dialog auto-close.
		/// </summary>
		public override void CloseDialog(bool cancelled)
		{
			if (_menu is object)
			{
				_menu.Dispose();
			}
			if (!_skipSave)
			{
				_popupOpen = true;
				Save();
			}
			// A new event was drawn from the calendar's pending placeholder, which is removed here
			// whether or not Save created a real event.
			if (_isNewEvent)
			{
				_anchor.Calendar.RemovePendingEvent();
			}

			_anchor.Calendar.EditingEventId = null;

			base.CloseDialog(cancelled);
		}

		/// <summary>
		/// Receives the rule picked in the recurrence chooser. If the rule's start differs, both
		/// pickers move and the end keeps its offset from the start, e.g. a two-day span stays two
		/// days.
		/// </summary>
		void OnRecurrenceChosen(RecurrenceRule rule)
		{
			_recurrence = rule;
			if (_startDate.Date != _recurrence.StartDate)
			{
				TimeSpan duration = _endDate.Date - _startDate.Date;
				_startDate.Date = _recurrence.StartDate;
				_endDate.Date = _recurrence.StartDate + duration;
			}
			// For weekly rules, the start date advances one day at a time until it falls on a
			// weekday the rule includes.
			if (_recurrence.Frequency == RecurrenceFrequency.Weekly)
			{
				while (!_recurrence.Weekdays.Contains(_startDate.Date.DayOfWeek))
					_startDate.Date = _startDate.Date.AddDays(1);
			}
			UpdateRecurrenceLabel();
		}

		/// <summary>
		/// Before opening the chooser, asks about an unsupported rule (keeping it aborts, otherwise
		/// it is replaced with a fresh empty rule), or about editing from a recurring instance
		/// after the first (index above 0). _popupOpen brackets each modal prompt so the dialog
		/// stays open.
		/// </summary>
		void RecurrenceButton_Clicked(object sender, EventArgs e)
		{
			var ti = _welreLioViewModel.FindCalendarEvent(_eventId).CalendarEvent;
			if (_recurrence.IsUnsupported)
			{
				string keepButton = Localizer.GetText(Unscramble("ÐìÔÓÁÛ\u0092\u008D¥", "üz\u001CþM.\u008F"), 0, false);
				_popupOpen = true;
				string answer = MessageDialogs.AskChoice(Localizer.GetText(Unscramble("'\u0013ìíãÿóÁ\u0085àÜ£²¼§µ\u008D\u008D´\u008Eeiz", "²âS\u008AØ"), 0, false),
					Localizer.GetText(Unscramble("£\u0097khxrLL\u001Ee[&9!(\u0004\u0006\u000C\u00138öùýë", ""), 0, false),
					new string[] { keepButton, Localizer.GetText(Unscramble("ÅûáèÌÄ\u009FáÚµ", "Q:\u0004÷¯v£|Ìu_"), 0, false) });
				_popupOpen = false;
				if (answer == keepButton)
					return;
				_recurrence = new RecurrenceRule();
			}
			else if (ti is object && ti.IsRecurringInstance)
			{
				if (ti.GetInstanceIndex(_welreLioViewModel.GetRecurrenceSeries(ti)) > 0)
				{
					string cancelButton = Localizer.GetText(Unscramble("úÊ²¹»µÌª\u0091\u0099\u009Dca", "\"\u0014Ý¤Byê¼c"), 0, false);
					_popupOpen = true;
					string answer = MessageDialogs.AskChoice(Localizer.GetText(Unscramble("", "×Ó\u009B+õT"), 0, false),
						Localizer.GetText(Unscramble("n(%*:4\n\u000E\\,ðãïáùñÏÒÍÍ´¨º¸\u0087\u00A0\u009E¾\u0090uyuuAL", "Ì0Jò\u0008A'\u0007\nY0o\u0008"), 0, false),
						new string[] { cancelButton, Localizer.GetText(Unscramble("0\u000Côóáû²ìá", "\u0084½TÛ]®1a'"), 0, false) });
					_popupOpen = false;
					if (answer == cancelButton)
						return;
				}
				// Any recurring instance that reaches this point, including the first, marks later
				// saves as whole-series updates.
				_applyToSeries = true;
			}
			// The chooser gets a rule whose start matches the current start picker date.
			_recurrence.StartDate = _startDate.Date;
			var chooser = new CalendarEventRecurrenceChooser(Content, _recurrence, OnRecurrenceChosen);
			Rectangle bounds = WidgetUtils.GetScreenBounds(_recurrenceButton);
			// Places the chooser just below the recurrence button in screen coordinates.
			bounds.Y += bounds.Height;
			chooser.Location = bounds.Location;
			chooser.Show();
			chooser.KeepOnScreen(Screen);
		}

		/// <summary>
		/// Insets the rectangle by half a pixel so the one-pixel border stroke is not clipped,
		/// fills with the effective colour and then strokes the border over the same path.
		/// </summary>
		void DrawColorSwatch(Context ctx, Rectangle dirtyRect, Rectangle bounds)
		{
			Rectangle swatch = bounds.Inflate(-0.5, -0.5);
			ctx.Rectangle(swatch);
			ctx.SetColor(XwtHelpers.ToXwtColor(EffectiveColor));
			ctx.FillPreserve();
			ctx.SetColor(ThemeColors.SwatchBorder);
			ctx.Stroke();
		}

		/// <summary>
		/// The end time picker gets the start time as its reference only when both dates are the
		/// same day; otherwise the reference is cleared.
		/// </summary>
		void UpdateEndTimeReference()
		{
			if (_startDate.Date == _endDate.Date)
			{
				_endTime.ReferenceTime = _startTime.Time;
				return;
			}
			_endTime.ReferenceTime = null;
		}

		/// <summary>
		/// Keeps the event's length when the start changes. The duration comes from the previous
		/// _startDT and _endDT, so it must be taken before ReadDateTimes overwrites them. Example:
		/// 9:00–10:00 with the start moved to 11:00 gives an end of 12:00.
		/// </summary>
		void AdjustEndTime()
		{
			TimeSpan duration = _endDT - _startDT;
			ReadDateTimes();
			_endDT = _startDT + duration;
			_endDate.Date = _endDT;
			_endTime.Time = _endDT.TimeOfDay;
			// For all-day events a midnight end is shown as the previous date, matching the day
			// ReadDateTimes adds.
			if (_allDay.Active)
			{
				if (_endTime.Time.TotalSeconds == 0)
				{
					_endDate.Date -= TimeSpan.FromDays(1);
				}
			}
		}

		public override bool CanAutoClose
		{
			get
			{
				// Auto-close is allowed only when no colour popup blocks it, no menu or prompt is
				// open and the reminder drop-down is closed.
				if ((_colorPopup is null || _colorPopup.CanAutoClose) && !_popupOpen)
					return !_reminderCombo.IsDropDownOpen;
				return false;
			}
		}

		public bool HasSource => _sourceBox.Source is object;

		/// <summary>
		/// Return or keypad Enter closes the dialog with saving, unless the description editor
		/// accepts Return.
		/// </summary>
		void Item_KeyPressed(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
			{
				if (!_description.AcceptsReturn)
					CloseDialog(false);
			}
		}

		protected override void SetFocus()
		{
			_summary?.SetFocus();
		}

		/// <summary>
		/// Builds the widget tree top to bottom: source header, date row, option checkboxes, an
		/// optional instance-number row, the recurrence row, then summary, location and description
		/// editors. It sets fixed width and a minimum height.
		/// </summary>
		void BuildContent(CalendarEvent ti)
		{
			Width = _optionsWidth;
			Height = _optionsMinHeight;
			Padding = 0;

			// main content
			var vbox = new VBox { Spacing = 0 };
			_allNonDateWidgets.Add(vbox);
			Content = vbox;

			// source header
			var recordHeader = new HBox() { MarginLeft = _nteGap, MarginRight = _nteGap, MarginTop = _nteGap };
			vbox.PackStart(recordHeader);
			_sourceBox = new AttachmentSourceBox(_welreLioViewModel, null, null);
			_sourceBox.HeightRequest = 30;
			recordHeader.PackStart(_sourceBox, true);

			_menuButton = new IconButton(Unscramble("(ëïÓêþÏÃ\u009Aÿ§º»£±\u0095Âº\u0097cnud0gYGN.&<x\u001C\u0007\u001F\u001B\u0016î©þûû", ";yîØÒ\u009CdÔãn\u00ADxë&ëã\u0003"), null)
			{
				ShowsDropDown = true,
				MinWidth = 24,
				MinHeight = 24
			};
			if (WelreLioClient.IsCore)
			{
				_menuButton.MarginTop = 4;
				_menuButton.MarginBottom = 4;
			}
			recordHeader.PackStart(_menuButton);

			_colorSwatch = new CustomCanvas(DrawColorSwatch)
			{
				WidthRequest = 18,
				MarginTop = 6,
				MarginBottom = 6
			};
			recordHeader.PackStart(_colorSwatch);
			_colorSwatch.Sensitive = _welreLioViewModel.IsTbcLicensed();

			// date & time row
			var dateRow = new HBox() { MarginLeft = _nteGap, MarginRight = _nteGap, MarginTop = 5 };
			vbox.PackStart(dateRow);
			_allNonDateWidgets.Add(dateRow);

			_startDate = new CalendarDatePicker() { WidthRequest = _reminderColWidth, DayRange = 36500 };
			dateRow.PackStart(_startDate);
			_startTime = new CalendarTimePicker() { WidthRequest = _reminderColWidth };
			dateRow.PackStart(_startTime);
			dateRow.PackStart(new ThemedLabel(Localizer.GetText(Unscramble("", ""), 0, false)));
			_endDate = new CalendarDatePicker() { WidthRequest = _reminderColWidth, DayRange = 36500 };
			dateRow.PackStart(_endDate);
			_endTime = new CalendarTimePicker() { WidthRequest = _reminderColWidth };
			dateRow.PackStart(_endTime);

			// options row
			var optionsRow = new HBox() { MarginLeft = _nteGap, MarginRight = _nteGap, MarginTop = 5 };
			vbox.PackStart(optionsRow);
			_allNonDateWidgets.Add(optionsRow);
			var checkBoxes = new HBox() { VerticalPlacement = WidgetPlacement.Center, MarginTop = 4, MarginBottom = 4 };
			optionsRow.PackStart(checkBoxes);
			_allDay = new CheckBoxWrapper(Localizer.GetText(Unscramble("&\u0010íââüòÆ\u0084ðÔÓ\u0082¬\u00AD", "ã3D\u0017f"), 0, false));
			checkBoxes.PackStart(_allDay);
			_reminder = new CheckBoxWrapper(Localizer.GetText(Unscramble("¹\u009D\u0096ffxvz\u0008\u007FQV+'42,", ""), 0, false));
			checkBoxes.PackStart(_reminder);

			_reminderCombo = new ThemedComboBox { Visible = false };
			foreach (var minutes in reminderValues)
				_reminderCombo.Items.Add(DurationFormatter.Format(TimeSpan.FromMinutes(minutes)));

			// Preselects the entry for 10 minutes; LoadData sets the real selection later.
			_reminderCombo.SelectedIndex = FindReminderIndex(_nteGap);
			optionsRow.PackStart(_reminderCombo);

			// Recurring instances get an extra row showing the 1-based position in the series, and
			// the dialog grows by _panelGap to fit it.
			if (ti is object && ti.IsRecurringInstance)
			{
				Height += _panelGap;
				var recurIndexRow = new HBox() { MarginLeft = _nteGap, MarginRight = _nteGap, MarginTop = 5 };
				int instanceNumber = ti.GetInstanceIndex(_welreLioViewModel.GetRecurrenceSeries(ti)) + 1;
				_recurrenceIndexLabel = new ThemedLabel(Localizer.GetText(Unscramble("", "¢Á×\u009F&,b%¿0òËQb°"), new string[] { instanceNumber.ToString() }));
				_recurrenceIndexLabel.TextColor = Colors.MediumBlue;
				recurIndexRow.PackStart(_recurrenceIndexLabel);
				vbox.PackStart(recurIndexRow);
			}

			// recurrence row
			var recurrenceRow = new HBox() { MarginLeft = _nteGap - (WelreLioClient.IsCore ? 6 : 0), MarginRight = _nteGap, MarginTop = 5 };
			_recurrenceButton = new ThemedButton(Localizer.GetText(Unscramble("¥\u0091mbb|rF\u0004c]O#, ", "Å\u0004\"\u0006U\u0093:^ø6ÒOê"), 0, false));
			_recurrenceButton.Sensitive = _welreLioViewModel.IsTbcLicensed();
			_recurrenceButton.Clicked += RecurrenceButton_Clicked;
			recurrenceRow.PackStart(_recurrenceButton);

			_recurrenceLabel = new ThemedLabel();
			_recurrenceLabel.WidthRequest = 250;
			recurrenceRow.PackStart(_recurrenceLabel);

			vbox.PackStart(recurrenceRow);
			_allNonDateWidgets.Add(recurrenceRow);

			// text fields
			_summary = new NoteTextEditor(TextKind.SingleLine, true, false, true)
			{
				PlaceholderText = Localizer.GetText(Unscramble("\u0096\u00A0½²²\u008C\u0082\u0096ÔG\u007FuyjvY^W :6", ""), 0, false),
				MarginLeft = _nteGap,
				MarginRight = _nteGap,
				MarginTop = 5
			};
			_summary.SetMaxLength(1024);
			_summary.ExtraHeightChanged += (sender, e) =>
			{
				_summaryExtraHeight = e.ExtraHeight;
				UpdateHeight();
			};
			vbox.PackStart(_summary, true);

			_location = new NoteTextEditor(TextKind.SingleLine, true, false, true)
			{
				PlaceholderText = Localizer.GetText(Unscramble("¤\u009E\u0093ca}uG\u0007|X]$8:5\u000F", "9Ö\u0006Ú@$èL\u0082"), 0, false),
				MarginLeft = _nteGap,
				MarginRight = _nteGap,
				MarginBottom = 5
			};
			_location.ExtraHeightChanged += (sender, e) =>
			{
				_locationExtraHeight = e.ExtraHeight;
				UpdateHeight();
			};
			_location.SetMaxLength(1024);
			vbox.PackStart(_location, true);

			_description = new NoteTextEditor(TextKind.MultiLine, false, false, true)
			{
				PlaceholderText = Localizer.GetText(Unscramble("wC\\]S/#1u&\u000C\u0003\u0014\u000CìüçóÎÆ", "*t\u000FuÎ%\u0008"), 0, false)
					+ Unscramble("yH", "")
					+ Localizer.GetText(Unscramble("", "S×{½ù\u0099\u009Dö'LC¥[ü"), 0, false)
					+ Unscramble("T", "\u0082WªøÕz"),
				MarginLeft = _nteGap,
				MarginRight = _nteGap
			};
			_description.Editor.Options.SetMargins(_panelGap, 4, 4, 30);
			_description.ExtraHeightChanged += (sender, e) =>
			{
				_descriptionExtraHeight = e.ExtraHeight;
				UpdateHeight();
			};
			_description.SetMaxLength(4000);
			_description.Editor.Options.ShowScrollBar = false;
			vbox.PackStart(_description, true);
		}

		/// <summary>
		/// Height is the summary minimum plus the extra height reported by each of the three
		/// editors; KeepOnScreen then repositions the dialog if it now overflows.
		/// </summary>
		void UpdateHeight()
		{
			double height = _summaryMinHeight + _summaryExtraHeight + _descriptionExtraHeight + _locationExtraHeight;
			Height = height;
			KeepOnScreen(Screen);
		}

		/// <summary>
		/// Returns the default colour: the linked thought's background, else its foreground, else
		/// the linked link's colour, else the theme's default event colour. Colours are loaded or
		/// refreshed first.
		/// </summary>
		BrainColor GetSourceColor(CalendarEvent ev)
		{
			// the color of the linked thought or link, if it has one
			if (ev.SourceId.HasValue)
			{
				if (ev.SourceType == CalendarEvent.SourceKind.Thought)
				{
					var thought = _welreLioViewModel.FindThought(ev.SourceId.Value).Thought;
					if (thought is object)
					{
						((IColorLoader<Thought>)_welreLioViewModel.ThoughtColorLoader()).EnsureColorsLoaded(thought); // load or refresh color information as needed
						if (thought.BackgroundColor.HasValue)
						{
							return thought.BackgroundColor.Value;
						}
						if (thought.ForegroundColor.HasValue)
						{
							return thought.ForegroundColor.Value;
						}
					}
				}
				else if (ev.SourceType == CalendarEvent.SourceKind.Link)
				{
					var link = _welreLioViewModel.FindLink(ev.SourceId.Value).Link;
					if (link is object)
					{
						((IColorLoader<Link>)_welreLioViewModel.LinkColorLoader()).EnsureColorsLoaded(link); // load or refresh color information as needed
						if (link.Color.HasValue)
						{
							return link.Color.Value;
						}
					}
				}
			}
			return XwtHelpers.FromXwtColor(ThemeColors.DefaultEventColor);
		}

		/// <summary>
		/// For an existing event it copies every field, parses the stored recurrence and picks the
		/// nearest reminder entry. For a new event it seeds dates and the all-day flag from the
		/// calendar's pending selection. Both paths end by making sure a recurrence rule exists and
		/// syncing _startDT/_endDT.
		/// </summary>
		void LoadData(CalendarEvent ti)
		{
			if (ti is object)
			{
				_summary.Text = ti.Summary;
				_description.Text = ti.Description;
				_location.Text = ti.Location;
				_startDate.Date = ti.LocalStartDateTime;
				_startTime.Time = ti.LocalStartDateTime.TimeOfDay;
				_endDate.Date = ti.LocalEndDateTime;
				_endTime.Time = ti.LocalEndDateTime.TimeOfDay;
				if (ti.IsAllDay)
				{
					_allDay.Active = true;
				}
				_recurrence = RecurrenceRule.Parse(ti.RecurrenceData);
				_color = ti.Color;
				_defaultColor = GetSourceColor(ti);
				if (ti.ReminderMinutes.HasValue)
				{
					_reminder.State = CheckBoxState.On;
					_reminderCombo.Visible = true;
					_reminderCombo.SelectedIndex = FindReminderIndex(ti.ReminderMinutes.Value);
				}
				else
				{
					_reminder.State = CheckBoxState.Off;
					_reminderCombo.Visible = false;
					// With no reminder the combo still preselects 10 minutes, so checking the box
					// later starts there.
					_reminderCombo.SelectedIndex = FindReminderIndex(_nteGap);
				}
				LoadLinkIdData(ti.SourceId, ti.SourceType);
			}
			else
			{
				_isNewEvent = true;
				var start = _anchor.Calendar.GetPendingStart();
				var end = _anchor.Calendar.GetPendingEnd();
				_startDate.Date = start;
				_startTime.Time = start.TimeOfDay;
				_endDate.Date = end;
				_endTime.Time = end.TimeOfDay;
				if (_anchor.Calendar.IsPendingAllDay())
				{
					_allDay.Active = true;
				}
				LoadLinkIdData(null, CalendarEvent.SourceKind.None);
			}
			// A new event, or stored data that parses to null, gets an empty rule so later calls
			// can use _recurrence without a null check.
			if (_recurrence is null)
			{
				_recurrence = new RecurrenceRule();
			}
			UpdateRecurrenceLabel();
			// Tells the calendar which event is being edited; CloseDialog clears it.
			_anchor.Calendar.EditingEventId = _eventId;

			ReadDateTimes();
			UpdateEndTimeReference();
		}

		/// <summary>
		/// Returns the index of an exact match, else the closest value; on a tie the earlier index
		/// wins because only a strictly smaller distance replaces the best. Example: 45 minutes is
		/// 15 from both 30 and 60, so index 2 (30 minutes) is returned.
		/// </summary>
		int FindReminderIndex(int minutes)
		{
			int bestIndex = 0;
			int bestDistance = int.MaxValue;
			for (int i = 0; i < reminderValues.Length; i++)
			{
				if (reminderValues[i] == minutes)
					return i;
				int distance = Math.Abs(reminderValues[i] - minutes);
				if (bestDistance > distance)
				{
					bestDistance = distance;
					bestIndex = i;
				}
			}
			return bestIndex;
		}

		/// <summary>
		/// Any kind other than Thought is looked up as a link. When a source is set and the summary
		/// is empty, the summary takes the source's name.
		/// </summary>
		internal void LoadLinkIdData(Guid? sourceId, CalendarEvent.SourceKind sourceKind)
		{
			if (sourceId.HasValue)
			{
				if (sourceKind == CalendarEvent.SourceKind.Thought)
				{
					_sourceBox.Source = _welreLioViewModel.FindThought(sourceId.Value).Thought;
				}
				else
				{
					_sourceBox.Source = _welreLioViewModel.FindLink(sourceId.Value).Link;
				}
				if (_summary.Text == "")
				{
					_summary.Text = _sourceBox.Source.Name;
				}
			}
			else
			{
				_sourceBox.Source = null;
			}
		}

		internal void SetSummaryText(string text)
		{
			_summary.Text = text;
		}

		internal IAttachmentSource GetSource() => _sourceBox.Source;

		/// <summary>
		/// Reads the pickers first so the comparisons below use current values.
		/// </summary>
		void Save()
		{
			ReadDateTimes();
			CalendarEvent ev;
			if (_isNewEvent)
			{
				// A new event with a blank or whitespace-only summary is not created.
				if (_summary.Text.Trim().Length == 0)
					return;
				ev = CalendarEvent.Create(Guid.NewGuid(), _welreLioViewModel.BrainId);
				ApplyToEvent(ev, _recurrence.Serialize(), true);
				_welreLioViewModel.AddCalendarEvent(ev);
				RevealEventIfNeeded(true);
				return;
			}

			ev = _welreLioViewModel.FindCalendarEvent(_eventId).CalendarEvent;
			if (ev is null)
			{
				_logger.Warn(LogText.Format(Unscramble("²dd~jvHJ\u0014Z6=5:.\u0011L\u0007\u0015¡ûîàø\u0084ÊÜ\u0099¥±«»¨Ã\u009E\u0099\u0099t'mtrMEE\u0018]#m84\u0003\r\u0015\u0013^ãþü÷\u0081ÜÇÓ\u009D\u00A0ª¦¸\u0082\u0086\u009D\u0090Ò$Nd|NS\u000E|xyj", "d\u0017É¶w") + _eventId.ToString(), Array.Empty<object>()), 664);
				return;
			}
			// Clearing the summary of an existing event deletes it through the event service after
			// a delay of _nteGap, instead of saving the change.
			if (_summary.Text.Trim().Length == 0)
			{
				XwtHelpers.RunAfter(_nteGap, () =>
				{
					AppServices.Resolve<ICalendarEventService>().DeleteEvent(_eventId, _anchor);
					return false;
				});
				return;
			}

			// An unsupported rule cannot be serialised faithfully, so the stored recurrence data
			// is kept unchanged.
			string recurrenceData = _recurrence.IsUnsupported ? ev.RecurrenceData : _recurrence.Serialize();
			var changes = new CalendarEventChanges();
			// A changed date is reported with the full date-time; a change of time only is
			// reported with the picker's time of day. Example: moving 9:00 to 10:00 on the same
			// day adds a StartTime change.
			if (ev.LocalStartDateTime.Date != _startDT.Date)
				changes.Add(CalendarEventChangeKind.StartDate, _startDT);
			else if (ev.LocalStartDateTime.TimeOfDay != _startDT.TimeOfDay)
				changes.Add(CalendarEventChangeKind.StartTime, _startTime.Time);
			if (ev.LocalEndDateTime.Date != _endDT.Date)
				changes.Add(CalendarEventChangeKind.EndDate, _endDT);
			else if (ev.LocalEndDateTime.TimeOfDay != _endDT.TimeOfDay)
				changes.Add(CalendarEventChangeKind.EndTime, _endTime.Time);
			if (ev.IsAllDay != _allDay.Active)
				changes.Add(CalendarEventChangeKind.AllDay, _allDay.Active);
			if (ev.Summary != _summary.Text)
				changes.Add(CalendarEventChangeKind.Summary, _summary.Text);
			if (ev.Description != _description.Text)
				changes.Add(CalendarEventChangeKind.Description, _description.Text);
			if (ev.Location != _location.Text)
				changes.Add(CalendarEventChangeKind.Location, _location.Text);
			if (ev.Color != _color)
				changes.Add(CalendarEventChangeKind.Color, _color);
			if (ev.ReminderMinutes != ReminderInMinutes)
				changes.Add(CalendarEventChangeKind.Reminder, ReminderInMinutes);
			if (ev.RecurrenceData != recurrenceData)
				changes.Add(CalendarEventChangeKind.Recurrence, recurrenceData);
			// Nothing is written, and no scope prompt appears, when no field differs.
			if (changes.IsEmpty)
				return;

			var scope = CalendarEventUpdateScope.ThisEvent;
			if (_applyToSeries)
			{
				scope = CalendarEventUpdateScope.WholeSeries;
			}
			else if (ev.IsRecurringInstance)
			{
				string onlyThisChoice = Localizer.GetText(Unscramble("ê¬¡¶¶\u0088\u0086\u008AØ¾mm}}DgAZD\u0010#;*%\u0011\u000B\u001B\u0008", "\u001Cå°\u000CT\u008F"), 0, false);
				string seriesChoice = Localizer.GetText(Unscramble("=\u0019\u001A\u001Béåýÿ\u008FëÇ×Ó£®\u0093µ\u008C¡\u0081\u0099\u0090k|{wGbXPR79", "Ìýí°»"), 0, false);
				string eventChoice = Localizer.GetText(Unscramble("ÚüñÆÆØÖÚè\u008E¼º\u008C\u008E\u0095¶\u0092jY|~g_UYJ6", ""), 0, false);
				string cancelChoice = Localizer.GetText(Unscramble("ý³¹\u00A0´\u008CÇ³\u0096\u0090ehx", "³\u0017Ò\"\u0092°²UÐ"), 0, false);
				string confirmChoice = Localizer.GetText(Unscramble("5\u000Bñøüô\u008Fçä", "\u008Fæ?Áå\u00ADq"), 0, false);
				string choice = cancelChoice;
				// When the change set requires a series update, only confirm and cancel are
				// offered; confirm matches none of the three scope options below, so the scope
				// stays ThisEvent.
				if (changes.RequiresSeriesUpdate)
				{
					choice = MessageDialogs.AskChoice(Localizer.GetText(Unscramble("\"\u0014éîþðÎÂ\u0080çÙ\u00A0¿£ª¶\u0088\u008A±\u008Dfde", ""), 0, false),
						Localizer.GetText(Unscramble("h*'446\u0008\u0008Z>æàäþðÂþÖÙ´º½¿³\u0083¢\u009C\u008Auiaux`JF\\\u0003//;;\u0006", "\u0094Ç;¤ÌWu\u0097?\u00A0"), 0, false),
						new string[] { confirmChoice, cancelChoice });
				}
				else
				{
					choice = MessageDialogs.AskChoice(Localizer.GetText(Unscramble("", ""), 0, false),
						Localizer.GetText(Unscramble("", "\u007FpÛNYÙ?«æ\u0010Ç"), 0, false),
						new string[] { cancelChoice, onlyThisChoice, seriesChoice, eventChoice });
				}
				// Cancel drops every edit from this dialog because nothing is written.
				if (choice == cancelChoice)
				{
					return;
				}
				if (choice == onlyThisChoice)
				{
					scope = CalendarEventUpdateScope.OnlyThisInstance;
				}
				else if (choice == seriesChoice)
				{
					scope = CalendarEventUpdateScope.WholeSeries;
				}
				else if (choice == eventChoice)
				{
					scope = CalendarEventUpdateScope.ThisEvent;
				}
			}
			_welreLioViewModel.UpdateCalendarEvent(ev, changes, scope);
			RevealEventIfNeeded(changes.HasDateChanges);
		}

		/// <summary>
		/// Always refreshes the calendar; only when dates changed and the new start is off-screen
		/// does it navigate there and flash the event's range.
		/// </summary>
		void RevealEventIfNeeded(bool datesChanged)
		{
			_anchor.Calendar.Refresh();
			if (datesChanged && !_anchor.Calendar.IsDateVisible(_startDT))
			{
				_anchor.Calendar.ShowDate(_startDT, 1);
				_anchor.Calendar.FlashRange(_startDT, _endDT, 4);
			}
		}

		/// <summary>
		/// Copies the dialog's values onto the event. With setDates false the stored days are kept
		/// and only hour and minute are taken from the dialog, with seconds set to zero.
		/// </summary>
		void ApplyToEvent(CalendarEvent ev, string recurrenceData, bool setDates)
		{
			ev.IsAllDay = _allDay.Active;
			ev.Summary = _summary.Text;
			ev.Description = _description.Text;
			ev.Location = _location.Text;
			if (setDates)
			{
				ev.LocalStartDateTime = _startDT;
				ev.LocalEndDateTime = _endDT;
			}
			else
			{
				ev.LocalStartDateTime = new DateTime(ev.LocalStartDateTime.Year, ev.LocalStartDateTime.Month, ev.LocalStartDateTime.Day, _startDT.Hour, _startDT.Minute, 0);
				ev.LocalEndDateTime = new DateTime(ev.LocalEndDateTime.Year, ev.LocalEndDateTime.Month, ev.LocalEndDateTime.Day, _endDT.Hour, _endDT.Minute, 0);
			}
			Guid? sourceId = _sourceBox.Source is null ? (Guid?)null : _sourceBox.Source.Id;
			ev.SourceId = sourceId;
			if (sourceId.HasValue)
				ev.SourceType = _sourceBox.Source.Kind;
			else
				ev.SourceType = CalendarEvent.SourceKind.None;
			ev.Color = _color;
			// The dismiss time is cleared only when the reminder offset actually changes, so an
			// unchanged reminder keeps its dismissed state.
			if (ev.ReminderMinutes != ReminderInMinutes)
			{
				ev.ReminderMinutes = ReminderInMinutes;
				ev.ReminderDismissDateTime = null;
			}
			ev.RecurrenceData = recurrenceData;
		}

		/// <summary>
		/// Builds _startDT and _endDT from the pickers. Timed events add the picker times. All-day
		/// events ignore the times and end at midnight after the shown end date, e.g. start and end
		/// date D give D 00:00 to D+1 00:00.
		/// </summary>
		void ReadDateTimes()
		{
			_startDT = _startDate.Date;
			_endDT = _endDate.Date;

			if (!_allDay.Active)
			{
				_startDT += _startTime.Time;
				_endDT += _endTime.Time;
			}
			else
			{
				_endDT += TimeSpan.FromDays(1);
			}

			// An end before the start is clamped to the start and written back to the pickers,
			// with the all-day midnight case shown as the previous date.
			if (_endDT < _startDT)
			{
				_endDT = _startDT;
				_endDate.Date = _endDT;
				_endTime.Time = _endDT.TimeOfDay;
				if (_allDay.Active)
				{
					if (_endTime.Time.TotalSeconds == 0)
					{
						_endDate.Date -= TimeSpan.FromDays(1);
					}
				}
			}
		}

		/// <summary>
		/// Makes CloseDialog skip Save; the pending placeholder and editing id are still cleaned
		/// up.
		/// </summary>
		public void SkipSaveOnClose()
		{
			_skipSave = true;
		}

		/// <summary>
		/// Drag and tab order are set once the dialog is shown, after all widgets exist.
		/// </summary>
		void OnShown(object sender, EventArgs e)
		{
			foreach (var widget in _allNonDateWidgets)
				WidgetUtils.EnableWindowDrag(widget, true);
			WidgetUtils.SetTabOrder(new Widget[] { _sourceBox, _menuButton, _colorSwatch, _startDate, _startTime, _endDate, _endTime, _allDay, _reminder, _recurrenceButton, _reminderCombo, _summary, _description, _location });
		}

		void OnAttachmentsChanged(object sender, AttachmentsChangedEventArgs e)
		{
			// With no linked source the lookup compares against a null id. A default result means
			// no change matched, and only a removal of the linked source clears it.
			var change = e.Update.Changes.FirstOrDefault(item => item.SourceId == _sourceBox.Source?.Id);
			if (!EqualityComparer<AttachmentChange>.Default.Equals(change, default(AttachmentChange)) && change.IsRemoved)
			{
				LoadLinkIdData(null, CalendarEvent.SourceKind.None);
			}
		}

		/// <summary>
		/// The colour the swatch draws: the explicit colour if set, else the source-derived
		/// default.
		/// </summary>
		BrainColor EffectiveColor => _color ?? _defaultColor;

		void ShowColorPopup()
		{
			// A new popup is created on every click and stays referenced in _colorPopup, which
			// CanAutoClose checks.
			_colorPopup = new ColorPickerPopup(_colorSwatch, _color, _defaultColor, true, 0, 0);
			_colorPopup.ColorSelected += OnColorSelected;
			_colorPopup.KeepOnScreen(Screen);
			_colorPopup.Show();
		}

		void OnColorSelected()
		{
			_logger.Debug(LogText.Format(Unscramble("Qld7{SI]Na+ :2\u0016K\u0006\u0016\u00A0", "") + _colorPopup.SelectedColor.ToString(), Array.Empty<object>()), 841);
			_color = _colorPopup.SelectedColor;
			_colorSwatch.QueueDraw();
		}

		/// <summary>
		/// The description depends on the current start date, so it is refreshed after the
		/// recurrence or start changes. Unsupported rules are shown in the warning colour.
		/// </summary>
		void UpdateRecurrenceLabel()
		{
			string text = _recurrence.Describe(_startDate.Date);
			_recurrenceLabel.Ellipsize = EllipsizeMode.End;
			_recurrenceLabel.Text = text;
			_recurrenceLabel.TooltipText = text;
			_recurrenceLabel.TextColor = _recurrence.IsUnsupported ? ThemeColors.WarningText : ThemeColors.SecondaryText;
		}

		/// <summary>
		/// Reports the bounds of any open date or time picker popup so the base dialog can treat
		/// those areas as its own.
		/// </summary>
		public override IEnumerable<Rectangle> PopupRegions
		{
			get
			{
				if (_startDate.PopupBounds.HasValue)
					yield return _startDate.PopupBounds.Value;
				if (_endDate.PopupBounds.HasValue)
					yield return _endDate.PopupBounds.Value;
				if (_startTime.PopupBounds.HasValue)
					yield return _startTime.PopupBounds.Value;
				if (_endTime.PopupBounds.HasValue)
					yield return _endTime.PopupBounds.Value;
			}
		}

		static readonly ILogger _logger = LogManager.GetLogger(Unscramble("", "PM·\u001CË¸ÌzU\u0082"));
	}
}
