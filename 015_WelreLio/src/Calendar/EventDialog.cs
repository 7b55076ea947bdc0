/*
 * Drives a popup for creating or editing one calendar event, whose id is given to the constructor.
 * The constructor builds the widget rows, wires their handlers and then fills them from the stored
 * event, or from the calendar's current selection when no stored event is found. While the popup
 * is open, the date and time pickers keep the cached startDateTime and endDateTime in step and
 * keep the event's length when the start moves. Closing the popup runs SaveChanges unless Cancel
 * was called first. Saving creates a new event, deletes one whose summary was cleared, or sends
 * only the changed fields with an update scope.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixlerio;
using Ixlerio.Controls;
using Ixlerio.TextEditing;
using WelreLio.Calendar.Controls;
using WelreLio.Calendar.Services;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Core.Model.Calendar;
using WelreLio.Data;
using WelreLio.Data.Formatting;
using WelreLio.Diagnostics.Logging;
using WelreLio.Drawing;
using WelreLio.Widgets;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Calendar
{
	/// <summary>
	/// The layout is fixed by BuildContent. The stored event is read in LoadEvent and again in
	/// SaveChanges, so edits stay in the widgets and the cached fields until the popup closes.
	/// </summary>
	public class EventDialog : PopupDialog, Ixlerio.CancellableDialog
	{
		public Guid EventId
		{
			get
			{
				return this.eventId;
			}
		}

		/// <summary>
		/// Returns null whenever the reminder box is not On, even if the combo still shows a
		/// choice; otherwise returns the minutes from reminderChoices at the combo's index, so the
		/// combo items and that array must stay in the same order.
		/// </summary>
		public int? ReminderMinutes
		{
			get
			{
				if (this.reminderCheckBox.State != CheckBoxState.On)
				{
					return null;
				}
				return new int?(this.reminderChoices[this.reminderCombo.SelectedIndex]);
			}
		}

		/// <summary>
		/// The order is required: BuildContent creates the widgets that WireEvents hooks into, and
		/// LoadEvent fills them last. Any change events the pickers raise while being filled
		/// therefore reach the handlers, and LoadEvent ends by resyncing the cached date times. A
		/// null event from FindCalendarEvent selects the new-event path in LoadEvent.
		/// </summary>
		public EventDialog(Widget parent, Brain brain, CalendarPanel calendarPanel, Guid eventId) : base(parent)
		{
			this.brain = brain;
			this.calendarPanel = calendarPanel;
			this.eventId = eventId;
			CalendarEvent calendarEvent = this.brain.FindCalendarEvent(this.eventId).CalendarEvent;
			this.BuildContent(calendarEvent);
			this.WireEvents();
			this.LoadEvent(calendarEvent);
		}

		/// <summary>
		/// Every editable control is made insensitive when brain.CanEdit() is false, so a read-only
		/// brain still shows the event but cannot change it.
		/// </summary>
		private void WireEvents()
		{
			base.Shown += this.OnShown;
			this.allDayCheckBox.Sensitive = this.brain.CanEdit();
			// The end picker shows the last day of an all-day event inclusively, while
			// ReadDateTimes stores the end as the next midnight. When the end time is 00:00,
			// turning all-day on moves the shown end date back one day and turning it off moves it
			// forward again. For example, a timed event ending at 00:00 on day D+1 shows D once
			// all-day is on.
			this.allDayCheckBox.Toggled += delegate(object sender, EventArgs e)
			{
				this.startTimePicker.Visible = !this.allDayCheckBox.Active;
				this.endTimePicker.Visible = !this.allDayCheckBox.Active;
				if (this.endTimePicker.Time.TotalSeconds == 0.0)
				{
					if (this.allDayCheckBox.Active)
					{
						this.endDatePicker.Date -= TimeSpan.FromDays(1.0);
						return;
					}
					this.endDatePicker.Date += TimeSpan.FromDays(1.0);
				}
			};
			this.reminderCheckBox.Sensitive = this.brain.CanEdit();
			this.reminderCheckBox.Toggled += delegate(object sender, EventArgs e)
			{
				this.reminderCombo.Visible = (this.reminderCheckBox.State == CheckBoxState.On);
			};
			this.summaryField.Sensitive = this.brain.CanEdit();
			this.summaryField.KeyPressed += this.OnFieldKeyPressed;
			this.descriptionField.Sensitive = this.brain.CanEdit();
			this.descriptionField.KeyPressed += this.OnFieldKeyPressed;
			this.location.Sensitive = this.brain.CanEdit();
			this.location.KeyPressed += this.OnFieldKeyPressed;
			this.startDatePicker.Sensitive = this.brain.CanEdit();
			this.startTimePicker.Sensitive = this.brain.CanEdit();
			this.endDatePicker.Sensitive = this.brain.CanEdit();
			this.endTimePicker.Sensitive = this.brain.CanEdit();
			// A start change shifts the end by the same amount through OnStartChanged, while an
			// end change below only rereads and clamps. Both paths then refresh the end picker's
			// duration base.
			this.startDatePicker.DateChanged += delegate(object sender, DatePicker.DateChangedEventArgs e)
			{
				this.OnStartChanged();
				this.UpdateEndTimeBase();
			};
			this.startTimePicker.TimeChanged += delegate(object sender, TimePicker.TimeChangedEventArgs e)
			{
				this.OnStartChanged();
				this.UpdateEndTimeBase();
			};
			this.endDatePicker.DateChanged += delegate(object sender, DatePicker.DateChangedEventArgs e)
			{
				this.ReadDateTimes();
				this.UpdateEndTimeBase();
			};
			this.endTimePicker.TimeChanged += delegate(object sender, TimePicker.TimeChangedEventArgs e)
			{
				this.ReadDateTimes();
				this.UpdateEndTimeBase();
			};
			// On platforms where menus return before they close, isBusy holds CanClose false until
			// the menu's Closed event fires, so the dialog is not dismissed under an open attach
			// menu.
			this.attachButton.Pressed += delegate(object sender, EventArgs e)
			{
				this.attachMenu = this.Host.ShowAttachMenu(this.attachButton);
				if (Platform.MenusAreAsync)
				{
					this.attachButton.IsMenuOpen = true;
					this.isBusy = true;
					this.attachMenu.Closed += delegate(object menuSender, EventArgs menuArgs)
					{
						this.attachButton.IsMenuOpen = false;
						this.isBusy = false;
						this.attachMenu = null;
					};
				}
			};
			this.sourceButton.SourceClicked += delegate(object sender, EventArgs e)
			{
				this.brain.NavigateTo(this.sourceButton.Source);
			};
			this.sourceButton.PickRequested += delegate(object sender, EventArgs e)
			{
				this.Host.GetService<ICommandService>().Execute(new CommandRequest(CommandIds.ChooseEventSource));
			};
			this.colorSwatch.ButtonReleased += delegate(object sender, ButtonEventArgs e)
			{
				this.ShowColorPicker();
			};
			// The handler clears the source button if its entity is deleted elsewhere while the
			// dialog is open.
			this.brain.ChangeTracker.Changed += this.OnBrainChanged;
		}

		public EventSourceButton SourceButton
		{
			get
			{
				return this.sourceButton;
			}
		}

		/// <summary>
		/// Closing is refused while the color picker won't close, while isBusy is set by an async
		/// attach menu, a choice dialog or a save in progress, or while the reminder drop-down is
		/// open.
		/// </summary>
		public override bool CanClose
		{
			get
			{
				return (this.colorPicker == null || this.colorPicker.CanClose) && !this.isBusy && !this.reminderCombo.IsDropDownOpen;
			}
		}

		/// <summary>
		/// Any open attach menu is disposed before saving. The editing marker on the calendar is
		/// always cleared, and the selection is cleared only for a new event, whose dialog was
		/// started from that selection.
		/// </summary>
		public override void ClosePopup(bool cancelled)
		{
			if (this.attachMenu != null)
			{
				this.attachMenu.Dispose();
			}
			// isBusy is set before saving and never reset here, so CanClose stays false while
			// SaveChanges shows its scope dialogs.
			if (!this.discardChanges)
			{
				this.isBusy = true;
				this.SaveChanges();
			}
			if (this.isNewEvent)
			{
				this.calendarPanel.Calendar.ClearSelection();
			}
			this.calendarPanel.Calendar.EditingEventId = null;
			base.ClosePopup(cancelled);
		}

		/// <summary>
		/// Callback from RecurrencePopup. If the chosen rule starts on another day, both date
		/// pickers move by the same offset so the event keeps its length in days. Example: a start
		/// on day 3 and end on day 5 with a rule starting on day 10 gives 10 and 12.
		/// </summary>
		private void OnRecurrenceChosen(RecurrenceRule rule)
		{
			this.recurrence = rule;
			if (this.startDatePicker.Date != this.recurrence.StartDate)
			{
				TimeSpan span = this.endDatePicker.Date - this.startDatePicker.Date;
				this.startDatePicker.Date = this.recurrence.StartDate;
				this.endDatePicker.Date = this.recurrence.StartDate + span;
			}
			// For weekly rules only the start date is advanced, one day at a time, until it falls
			// on one of the rule's weekdays.
			if (this.recurrence.Frequency == RecurrenceFrequency.Weekly)
			{
				while (!this.recurrence.DaysOfWeek.Contains(this.startDatePicker.Date.DayOfWeek))
				{
					this.startDatePicker.Date = this.startDatePicker.Date.AddDays(1.0);
				}
			}
			this.UpdateRecurrenceLabel();
		}

		/// <summary>
		/// Before opening the recurrence popup, this method may need the user to confirm. A
		/// read-only rule has to be replaced by a fresh one, and a later occurrence of a series can
		/// only have its recurrence edited for the whole series.
		/// </summary>
		private void OnRecurrenceButtonClicked(object sender, EventArgs e)
		{
			CalendarEvent calendarEvent = this.brain.FindCalendarEvent(this.eventId).CalendarEvent;
			// Choosing anything but the cancel text discards the read-only rule and starts from an
			// empty RecurrenceRule.
			if (this.recurrence.IsReadOnly)
			{
				string cancel = Localizer.GetText(EventDialog.Decode("OaoVF^\u0019p*", "\u008DYÜIÍ£èø"), 0, false);
				this.isBusy = true;
				string answer = Ui.Dialogs.Choose(Localizer.GetText(EventDialog.Decode("OKDU[W+)}\u0008\u0004\u000B\u001A\u0004\u000FíåõÜÖÂÀÁ", "T\u0006ùÆ¶\u0083ZeeW"), 0, false), Localizer.GetText(EventDialog.Decode("", "CØ¶zâÞj1"), 0, false), new string[]
				{
					cancel,
					Localizer.GetText(EventDialog.Decode("þ¶¾¥·±È´\u0091\u0088", "s\u000C×eÉÊØ!\u001DGÄâ"), 0, false)
				});
				this.isBusy = false;
				if (answer == cancel)
				{
					return;
				}
				this.recurrence = new RecurrenceRule();
			}
			else if (calendarEvent != null && calendarEvent.IsRecurringInstance)
			{
				// GetOccurrenceIndex is zero-based, so the confirmation is skipped for the first
				// occurrence and only asked for later ones.
				if (calendarEvent.GetOccurrenceIndex(this.brain.GetSeriesMaster(calendarEvent)) > 0)
				{
					string cancel = Localizer.GetText(EventDialog.Decode("", ""), 0, false);
					this.isBusy = true;
					string answer = Ui.Dialogs.Choose(Localizer.GetText(EventDialog.Decode("", ""), 0, false), Localizer.GetText(EventDialog.Decode("cW()?3\u000F\rA#\ràêæüòÂÍÀÎ±¯¿»º¯\u0083½\u0095p~pv|C", "\u0093Âáþ¸uN\u009D"), 0, false), new string[]
					{
						cancel,
						Localizer.GetText(EventDialog.Decode("¶\u008Ew~~v1if", "U§\u0014ã\t\u0008üáÒEö"), 0, false)
					});
					this.isBusy = false;
					if (answer == cancel)
					{
						return;
					}
				}
				// Once set, applyToSeries makes SaveChanges use UpdateScope.AllOccurrences without
				// asking again. It is set even if the popup is later dismissed without a choice.
				this.applyToSeries = true;
			}
			// The rule's start date is taken from the picker so the popup and its description
			// begin on the date currently shown.
			this.recurrence.StartDate = this.startDatePicker.Date;
			RecurrencePopup popup = new RecurrencePopup(this.Content, this.recurrence, new Action<RecurrenceRule>(this.OnRecurrenceChosen));
			Xwt.Rectangle bounds = Ui.Widgets.GetScreenBounds(this.recurrenceButton);
			// Shifting Y by the button's height places the popup's top-left corner just below the
			// recurrence button.
			bounds.Y += bounds.Height;
			popup.Location = bounds.Location;
			popup.Show();
			popup.PositionOnScreen(base.Screen);
		}

		public bool HasSource
		{
			get
			{
				return this.sourceButton.Source != null;
			}
		}

		/// <summary>
		/// Enter in any field that has this handler closes the popup and saves, unless the
		/// description field accepts returns, in which case Enter does nothing here.
		/// </summary>
		private void OnFieldKeyPressed(object sender, KeyEventArgs e)
		{
			if ((e.Key == Key.Return || e.Key == Key.NumPadEnter) && !this.descriptionField.AcceptsReturn)
			{
				this.ClosePopup(false);
			}
		}

		protected override void OnContentMadeVisible()
		{
			TextField field = this.summaryField;
			if (field == null)
			{
				return;
			}
			field.SetFocus();
		}

		/// <summary>
		/// Builds the rows top to bottom: source and color header, dates, options, an optional
		/// occurrence row, recurrence, summary, location and description. The rows added to panels
		/// are styled later in OnShown. Height starts at baseHeight and is recomputed by
		/// UpdateHeight when the text fields report their heights.
		/// </summary>
		private void BuildContent(CalendarEvent calendarEvent)
		{
			base.Width = EventDialog.DialogWidth;
			base.Height = this.baseHeight;
			base.Padding = 0.0;
			VBox root = new VBox
			{
				Spacing = 0.0
			};
			this.panels.Add(root);
			this.Content = root;

			HBox headerRow = new HBox
			{
				MarginLeft = 10.0,
				MarginRight = 10.0,
				MarginTop = 10.0
			};
			root.PackStart(headerRow);
			this.sourceButton = new EventSourceButton(this.brain, null, null);
			this.sourceButton.HeightRequest = 30.0;
			headerRow.PackStart(this.sourceButton, true);
			this.attachButton = new IconButton(EventDialog.Decode("=\u0018\u0012<÷íúô\u008FìÊÅÖ°¤¢÷©\u008A\u008F\u0092\u0099w%PlTSA[Om\u000B2,6\t\u0003Z\u000Bìî", "\u008Dè\u0019Ù"), null)
			{
				IsFlat = true,
				MinWidth = 24.0,
				MinHeight = 24.0
			};
			if (Platform.IsWindows)
			{
				this.attachButton.MarginTop = 4.0;
				this.attachButton.MarginBottom = 4.0;
			}
			headerRow.PackStart(this.attachButton);
			this.colorSwatch = new DrawingWidget(new DrawingWidget.DrawRoutine(this.DrawColorSwatch))
			{
				WidthRequest = 18.0,
				MarginTop = 6.0,
				MarginBottom = 6.0
			};
			headerRow.PackStart(this.colorSwatch);
			this.colorSwatch.Sensitive = this.brain.CanEdit();

			HBox dateRow = new HBox
			{
				MarginLeft = 10.0,
				MarginRight = 10.0,
				MarginTop = 5.0
			};
			root.PackStart(dateRow);
			this.panels.Add(dateRow);
			this.startDatePicker = new DatePicker
			{
				WidthRequest = EventDialog.PickerWidth,
				MaxDaysRange = 36500.0
			};
			dateRow.PackStart(this.startDatePicker);
			this.startTimePicker = new TimePicker
			{
				WidthRequest = EventDialog.PickerWidth
			};
			dateRow.PackStart(this.startTimePicker);
			dateRow.PackStart(new PlainLabel(Localizer.GetText(EventDialog.Decode("", "Br\u0082¸U¯tc\u0017·"), 0, false)));
			this.endDatePicker = new DatePicker
			{
				WidthRequest = EventDialog.PickerWidth,
				MaxDaysRange = 36500.0
			};
			dateRow.PackStart(this.endDatePicker);
			this.endTimePicker = new TimePicker
			{
				WidthRequest = EventDialog.PickerWidth
			};
			dateRow.PackStart(this.endTimePicker);

			HBox optionsRow = new HBox
			{
				MarginLeft = 10.0,
				MarginRight = 10.0,
				MarginTop = 5.0
			};
			root.PackStart(optionsRow);
			this.panels.Add(optionsRow);
			HBox checkRow = new HBox
			{
				VerticalPlacement = WidgetPlacement.Center,
				MarginTop = 4.0,
				MarginBottom = 4.0
			};
			optionsRow.PackStart(checkRow);
			this.allDayCheckBox = new StyledCheckBox(Localizer.GetText(EventDialog.Decode("*ìáööÈÆÊ\u0098ü¨§\u0096¸\u0099", "%>GÓÅ"), 0, false));
			checkRow.PackStart(this.allDayCheckBox);
			this.reminderCheckBox = new StyledCheckBox(Localizer.GetText(EventDialog.Decode("âÔ©®¾°\u008E\u0082À§\u0099ib|}EU", ""), 0, false));
			checkRow.PackStart(this.reminderCheckBox);
			this.reminderCombo = new DropDownBox
			{
				Visible = false
			};
			foreach (int minutes in this.reminderChoices)
			{
				this.reminderCombo.Items.Add(DurationFormatter.Format(TimeSpan.FromMinutes((double)minutes)));
			}
			// The reminder combo always has a selection, the item closest to the default of 10
			// minutes, so ReminderMinutes has a valid index once the box is checked.
			this.reminderCombo.SelectedIndex = this.FindReminderIndex(EventDialog.DefaultReminderMinutes);
			optionsRow.PackStart(this.reminderCombo);

			// Only recurring instances get the extra row, so the dialog grows by 20 units to make
			// room for it.
			if (calendarEvent != null && calendarEvent.IsRecurringInstance)
			{
				base.Height += 20.0;
				HBox occurrenceRow = new HBox
				{
					MarginLeft = 10.0,
					MarginRight = 10.0,
					MarginTop = 5.0
				};
				// The occurrence index is zero-based, so adding 1 gives the number shown to the
				// user, where the first occurrence is 1.
				int occurrence = calendarEvent.GetOccurrenceIndex(this.brain.GetSeriesMaster(calendarEvent)) + 1;
				this.occurrenceLabel = new PlainLabel(Localizer.GetText(EventDialog.Decode("ÚüñÆÆØÖÚè\u0099¼²\u0091\u00A0\u0083¥\u009BexfiKGWrH \"'", "\nÔ\u008B$õu\u0099Þ"), new string[]
				{
					occurrence.ToString()
				}));
				this.occurrenceLabel.TextColor = Colors.MediumBlue;
				occurrenceRow.PackStart(this.occurrenceLabel);
				root.PackStart(occurrenceRow);
			}

			HBox recurrenceRow = new HBox
			{
				MarginLeft = 10.0 - (Platform.IsWindows ? 6 : 0),
				MarginRight = 10.0,
				MarginTop = 5.0
			};
			this.recurrenceButton = new LinkButton(Localizer.GetText(EventDialog.Decode("", ""), 0, false));
			this.recurrenceButton.Sensitive = this.brain.CanEdit();
			this.recurrenceButton.Clicked += this.OnRecurrenceButtonClicked;
			recurrenceRow.PackStart(this.recurrenceButton);
			this.recurrenceLabel = new PlainLabel();
			this.recurrenceLabel.WidthRequest = 250.0;
			recurrenceRow.PackStart(this.recurrenceLabel);
			root.PackStart(recurrenceRow);
			this.panels.Add(recurrenceRow);

			this.summaryField = new TextField(TextMode.SingleLine, true, false, true)
			{
				Placeholder = Localizer.GetText(EventDialog.Decode("HJGTTV((z\u001E\u0014\u000C\u001E\u0003-ðáþûÓÑ", "\nÔfÖ\u0081"), 0, false),
				MarginLeft = 10.0,
				MarginRight = 10.0,
				MarginTop = 5.0
			};
			this.summaryField.SetMaxLength(1024);
			this.summaryField.HeightChanged += delegate(object sender, HeightChangedEventArgs e)
			{
				this.summaryHeight = e.Height;
				this.UpdateHeight();
			};
			root.PackStart(this.summaryField, true);

			this.location = new TextField(TextMode.SingleLine, true, false, true)
			{
				Placeholder = Localizer.GetText(EventDialog.Decode("é\u00AD¦·µ\u0089\u0089\u008BÛ°khsmIH@", ""), 0, false),
				MarginLeft = 10.0,
				MarginRight = 10.0,
				MarginBottom = 5.0
			};
			this.location.HeightChanged += delegate(object sender, HeightChangedEventArgs e)
			{
				this.locationHeight = e.Height;
				this.UpdateHeight();
			};
			this.location.SetMaxLength(1024);
			root.PackStart(this.location, true);

			this.descriptionField = new TextField(TextMode.MultiLine, false, false, true)
			{
				Placeholder = Localizer.GetText(EventDialog.Decode("", "\u001FíÀÀm"), 0, false) + EventDialog.Decode("rq", "7î?ì/Ü") + Localizer.GetText(EventDialog.Decode("", ""), 0, false) + EventDialog.Decode("*", ""),
				MarginLeft = 10.0,
				MarginRight = 10.0
			};
			this.descriptionField.Editor.Settings.SetAutoHeight(EventDialog.DescriptionMinLines, 4, 4, 30);
			this.descriptionField.HeightChanged += delegate(object sender, HeightChangedEventArgs e)
			{
				this.descriptionHeight = e.Height;
				this.UpdateHeight();
			};
			this.descriptionField.SetMaxLength(4000);
			this.descriptionField.Editor.Settings.ScrollEnabled = false;
			root.PackStart(this.descriptionField, true);
		}

		/// <summary>
		/// The new height is the platform's fixed content height plus the last reported heights of
		/// the summary, description and location fields. The popup is then repositioned on screen
		/// so the taller or shorter dialog stays placed correctly.
		/// </summary>
		private void UpdateHeight()
		{
			double height = this.fixedContentHeight + this.summaryHeight + this.descriptionHeight + this.locationHeight;
			base.Height = height;
			this.PositionOnScreen(base.Screen);
		}

		private void DrawColorSwatch(Context context, Xwt.Rectangle dirtyRect, Xwt.Rectangle bounds)
		{
			// Insetting by half a unit puts the one-unit border stroke on whole pixels.
			// FillPreserve keeps the rectangle path so the same path can be stroked with the
			// border color after the fill.
			Xwt.Rectangle rectangle = bounds.Inflate(-0.5, -0.5);
			context.Rectangle(rectangle);
			context.SetColor(ColorHelper.ToXwtColor(this.DisplayColor));
			context.FillPreserve();
			context.SetColor(Theme.BorderColor);
			context.Stroke();
		}

		/// <summary>
		/// The start time is passed as the end time picker's duration base only while start and end
		/// fall on the same date; on different dates the base is cleared.
		/// </summary>
		private void UpdateEndTimeBase()
		{
			if (this.startDatePicker.Date == this.endDatePicker.Date)
			{
				this.endTimePicker.DurationBase = new TimeSpan?(this.startTimePicker.Time);
				return;
			}
			this.endTimePicker.DurationBase = null;
		}

		/// <summary>
		/// The duration must be taken from the cached fields before ReadDateTimes overwrites them,
		/// so it is the length before the start moved. Example: 9:00–10:30 with the start moved to
		/// 11:00 keeps 1:30 and sets the end to 12:30.
		/// </summary>
		private void OnStartChanged()
		{
			TimeSpan duration = this.endDateTime - this.startDateTime;
			this.ReadDateTimes();
			this.endDateTime = this.startDateTime + duration;
			this.endDatePicker.Date = this.endDateTime;
			this.endTimePicker.Time = this.endDateTime.TimeOfDay;
			// All-day ends are stored as the following midnight, so the shown end date is stepped
			// back one day to display the inclusive last day.
			if (this.allDayCheckBox.Active && this.endTimePicker.Time.TotalSeconds == 0.0)
			{
				this.endDatePicker.Date -= TimeSpan.FromDays(1.0);
			}
		}

		/// <summary>
		/// Looks for a change to the entity currently shown as the source. With no source, the id
		/// compares with null and never matches.
		/// </summary>
		private void OnBrainChanged(object sender, ChangeSetEventArgs e)
		{
			EntityChange change = e.ChangeSet.Changes.FirstOrDefault(delegate(EntityChange candidate)
			{
				Guid entityId = candidate.EntityId;
				Guid? sourceId = (this.sourceButton.Source != null) ? new Guid?(this.sourceButton.Source.Id) : null;
				return entityId == sourceId;
			});
			// Deletion of the source clears it, so a later save does not write an id that no
			// longer resolves.
			if (!EqualityComparer<EntityChange>.Default.Equals(change, default(EntityChange)) && change.IsDeleted)
			{
				this.SetSource(default(Guid?), CalendarEvent.SourceKind.None);
			}
		}

		/// <summary>
		/// Color priority is the thought's own color, then its type color, then the link's color
		/// for a link source, and otherwise the theme's default event color. EnsureLoaded is called
		/// before the color properties are read.
		/// </summary>
		private BrainColor GetSourceColor(CalendarEvent calendarEvent)
		{
			if (calendarEvent.SourceId != null)
			{
				if (calendarEvent.SourceType == CalendarEvent.SourceKind.Thought)
				{
					Thought thought = this.brain.FindThought(calendarEvent.SourceId.Value).Thought;
					if (thought != null)
					{
						((ILoader<Thought>)this.brain.GetThoughtLoader()).EnsureLoaded(thought);
						if (thought.Color.HasValue)
						{
							return thought.Color.Value;
						}
						if (thought.TypeColor.HasValue)
						{
							return thought.TypeColor.Value;
						}
					}
				}
				else if (calendarEvent.SourceType == CalendarEvent.SourceKind.Link)
				{
					Link link = this.brain.FindLink(calendarEvent.SourceId.Value).Link;
					if (link != null)
					{
						((ILoader<Link>)this.brain.GetLinkLoader()).EnsureLoaded(link);
						if (link.Color.HasValue)
						{
							return link.Color.Value;
						}
					}
				}
			}
			return ColorHelper.FromXwtColor(Theme.DefaultEventColor);
		}

		/// <summary>
		/// Builds a seed from the sum of the key's first four characters and XORs each character of
		/// text with (seed + 7 * index) modulo 255. The output has the same length as the input, so
		/// an empty text gives an empty string.
		/// </summary>
		private static string Decode(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}

		/// <summary>
		/// For a stored event, the widgets are filled from its fields. For a new event, the start,
		/// end and all-day state come from the calendar's selection and isNewEvent is set. Both
		/// paths end by guaranteeing a recurrence rule, marking the event as being edited and
		/// syncing the cached date times.
		/// </summary>
		private void LoadEvent(CalendarEvent calendarEvent)
		{
			if (calendarEvent != null)
			{
				this.summaryField.Text = calendarEvent.Summary;
				this.descriptionField.Text = calendarEvent.Description;
				this.location.Text = calendarEvent.Location;
				this.startDatePicker.Date = calendarEvent.LocalStartDateTime;
				this.startTimePicker.Time = calendarEvent.LocalStartDateTime.TimeOfDay;
				this.endDatePicker.Date = calendarEvent.LocalEndDateTime;
				this.endTimePicker.Time = calendarEvent.LocalEndDateTime.TimeOfDay;
				if (calendarEvent.IsAllDay)
				{
					this.allDayCheckBox.Active = true;
				}
				this.recurrence = RecurrenceRule.Parse(calendarEvent.RecurrenceData);
				this.eventColor = calendarEvent.Color;
				this.sourceColor = this.GetSourceColor(calendarEvent);
				if (calendarEvent.ReminderMinutes != null)
				{
					this.reminderCheckBox.State = CheckBoxState.On;
					this.reminderCombo.Visible = true;
					// A stored reminder that is not one of the choices snaps to the closest one,
					// so saving without touching the combo can change the stored minutes.
					this.reminderCombo.SelectedIndex = this.FindReminderIndex(calendarEvent.ReminderMinutes.Value);
				}
				else
				{
					this.reminderCheckBox.State = CheckBoxState.Off;
					this.reminderCombo.Visible = false;
					this.reminderCombo.SelectedIndex = this.FindReminderIndex(EventDialog.DefaultReminderMinutes);
				}
				this.SetSource(calendarEvent.SourceId, calendarEvent.SourceType);
			}
			else
			{
				this.isNewEvent = true;
				DateTime start = this.calendarPanel.Calendar.GetSelectionStart();
				DateTime end = this.calendarPanel.Calendar.GetSelectionEnd();
				this.startDatePicker.Date = start;
				this.startTimePicker.Time = start.TimeOfDay;
				this.endDatePicker.Date = end;
				this.endTimePicker.Time = end.TimeOfDay;
				if (this.calendarPanel.Calendar.IsAllDaySelection())
				{
					this.allDayCheckBox.Active = true;
				}
				this.SetSource(default(Guid?), CalendarEvent.SourceKind.None);
			}
			// A parse result of null, or the new-event path, leaves recurrence empty. An empty
			// rule is created so later code can use recurrence without null checks.
			if (this.recurrence == null)
			{
				this.recurrence = new RecurrenceRule();
			}
			this.UpdateRecurrenceLabel();
			this.calendarPanel.Calendar.EditingEventId = new Guid?(this.eventId);
			this.ReadDateTimes();
			this.UpdateEndTimeBase();
		}

		/// <summary>
		/// Returns an exact match at once; otherwise returns the first index with the smallest
		/// absolute difference. Example: 45 minutes gives 30 at index 2, because 60 is also 15 away
		/// but a tie does not replace the earlier choice.
		/// </summary>
		private int FindReminderIndex(int minutes)
		{
			int bestIndex = 0;
			int bestDifference = int.MaxValue;
			for (int i = 0; i < this.reminderChoices.Length; i++)
			{
				if (this.reminderChoices[i] == minutes)
				{
					return i;
				}
				int difference = Math.Abs(this.reminderChoices[i] - minutes);
				if (bestDifference > difference)
				{
					bestDifference = difference;
					bestIndex = i;
				}
			}
			return bestIndex;
		}

		private void OnColorSelected()
		{
			EventDialog.Log.Info(LogText.Format(EventDialog.Decode("\t\u0004\u001CO\u0013\u000Báåæ¹ÃÈÂÚÎã¾¾ø", ")k>\u0087z\u0002\u001B'") + this.colorPicker.SelectedColor.ToString(), new object[0]), 841);
			// A chosen color becomes an explicit event color, which then takes priority over the
			// source color in DisplayColor.
			this.eventColor = new BrainColor?(this.colorPicker.SelectedColor);
			this.colorSwatch.QueueDraw();
		}

		/// <summary>
		/// Any kind other than Thought is looked up as a link. The source's name is copied into the
		/// summary only when the summary is still empty, so text the user typed is never
		/// overwritten.
		/// </summary>
		internal void SetSource(Guid? sourceId, CalendarEvent.SourceKind sourceKind)
		{
			if (sourceId != null)
			{
				if (sourceKind == CalendarEvent.SourceKind.Thought)
				{
					this.sourceButton.Source = this.brain.FindThought(sourceId.Value).Thought;
				}
				else
				{
					this.sourceButton.Source = this.brain.FindLink(sourceId.Value).Link;
				}
				if (this.summaryField.Text == "")
				{
					this.summaryField.Text = this.sourceButton.Source.Name;
					return;
				}
			}
			else
			{
				this.sourceButton.Source = null;
			}
		}

		internal void SetSummary(string summary)
		{
			this.summaryField.Text = summary;
		}

		internal IAttachmentSource GetSource()
		{
			return this.sourceButton.Source;
		}

		/// <summary>
		/// Dates are reread first so that clamping has been applied before anything is saved.
		/// </summary>
		private void SaveChanges()
		{
			this.ReadDateTimes();
			// A new event with a blank or whitespace-only summary is simply not created.
			if (this.isNewEvent)
			{
				if (this.summaryField.Text.Trim().Length == 0)
				{
					return;
				}
				CalendarEvent calendarEvent = CalendarEvent.Create(Guid.NewGuid(), this.brain.BrainId);
				this.ApplyToEvent(calendarEvent, this.recurrence.Serialize(), true);
				this.brain.AddCalendarEvent(calendarEvent);
				this.RefreshCalendar(true);
				return;
			}
			else
			{
				CalendarEvent existingEvent = this.brain.FindCalendarEvent(this.eventId).CalendarEvent;
				if (existingEvent == null)
				{
					EventDialog.Log.Error(LogText.Format(EventDialog.Decode("ÏêúôÐÀÞÐ\u009E¤¸§¿\u008C\u0098\u009BÖ\u0089j,`{WM\u000FWSd.$<\u000E\u0013N\u0001\u0014âþ±ûþÈÃÛÏâ«µ÷²\u008A\u008D\u0097\u009Ff)veqH\u000CGR$h+7)\u0005\t\u0013\nå©®ÐêÆÄÅ\u0098ö\u0082÷ô", "") + this.eventId.ToString(), new object[0]), 664);
					return;
				}
				// Clearing the summary of an existing event deletes it. The delete is scheduled to
				// run after 10 through RunLater rather than during the close.
				if (this.summaryField.Text.Trim().Length == 0)
				{
					ColorHelper.RunLater(10, delegate()
					{
						this.Host.GetService<ICalendarEventService>().DeleteEvent(this.eventId, this.calendarPanel);
						return false;
					});
					return;
				}
				CalendarEventChanges changes = new CalendarEventChanges();
				// A read-only rule keeps the stored recurrence text unchanged, so the dialog never
				// rewrites a rule it cannot edit.
				string recurrenceData = this.recurrence.IsReadOnly ? existingEvent.RecurrenceData : this.recurrence.Serialize();
				// Only one of date or time is recorded per end. A changed date sends the full date
				// time, and a change in time alone sends the picker's time.
				if (existingEvent.LocalStartDateTime.Date != this.startDateTime.Date)
				{
					changes.Set(CalendarEventField.StartDate, this.startDateTime);
				}
				else if (existingEvent.LocalStartDateTime.TimeOfDay != this.startDateTime.TimeOfDay)
				{
					changes.Set(CalendarEventField.StartTime, this.startTimePicker.Time);
				}
				if (existingEvent.LocalEndDateTime.Date != this.endDateTime.Date)
				{
					changes.Set(CalendarEventField.EndDate, this.endDateTime);
				}
				else if (existingEvent.LocalEndDateTime.TimeOfDay != this.endDateTime.TimeOfDay)
				{
					changes.Set(CalendarEventField.EndTime, this.endTimePicker.Time);
				}
				if (existingEvent.IsAllDay != this.allDayCheckBox.Active)
				{
					changes.Set(CalendarEventField.IsAllDay, this.allDayCheckBox.Active);
				}
				if (existingEvent.Summary != this.summaryField.Text)
				{
					changes.Set(CalendarEventField.Summary, this.summaryField.Text);
				}
				if (existingEvent.Description != this.descriptionField.Text)
				{
					changes.Set(CalendarEventField.Description, this.descriptionField.Text);
				}
				if (existingEvent.Location != this.location.Text)
				{
					changes.Set(CalendarEventField.Location, this.location.Text);
				}
				if (existingEvent.Color != this.eventColor)
				{
					changes.Set(CalendarEventField.Color, this.eventColor);
				}
				if (existingEvent.ReminderMinutes != this.ReminderMinutes)
				{
					changes.Set(CalendarEventField.ReminderMinutes, this.ReminderMinutes);
				}
				if (existingEvent.RecurrenceData != recurrenceData)
				{
					changes.Set(CalendarEventField.RecurrenceData, recurrenceData);
				}
				// Nothing is written and the calendar is not refreshed when no field differs from
				// the stored event.
				if (changes.IsEmpty)
				{
					return;
				}
				// ThisAndFollowing is used unless the user chose to edit the whole series, or
				// picks another scope for a recurring instance.
				UpdateScope scope = UpdateScope.ThisAndFollowing;
				if (this.applyToSeries)
				{
					scope = UpdateScope.AllOccurrences;
				}
				else if (existingEvent.IsRecurringInstance)
				{
					string onlyThis = Localizer.GetText(EventDialog.Decode("ê¬¡¶¶\u0088\u0086\u008AØ¾mm}}DgAZD\u0010#;*%\u0011\u000B\u001B\u0008", ""), 0, false);
					string allOccurrences = Localizer.GetText(EventDialog.Decode(";\u001F\u0010áçû÷Å\u0089íÝÝ\u00AD\u00AD´\u0099³\u008A«\u009B\u0097oefqqAhB^,=#", ""), 0, false);
					string thisAndFollowing = Localizer.GetText(EventDialog.Decode("ñÅÞß\u00AD¡¡³ó§\u0083\u0093\u0097fmNzqpCW|6\" !/", "Ü¦*÷ôÚ\u008BÑdA"), 0, false);
					string cancel = Localizer.GetText(EventDialog.Decode("", ""), 0, false);
					string ok = Localizer.GetText(EventDialog.Decode("<ðøçõÏ\u0086àý", "\u0007z¸DáªÁÀzWù\u009FðÊ"), 0, false);
					string answer = cancel;
					// When the recurrence itself changed, the user can only confirm or cancel. The
					// confirm text matches none of the three scope texts, so confirming leaves the
					// scope at ThisAndFollowing.
					if (changes.AffectsRecurrence)
					{
						answer = Ui.Dialogs.Choose(Localizer.GetText(EventDialog.Decode("ÞøõúÊÄÚÞì\u009Bµ´«\u0097\u009E\u009A\u0094eLfrpQ", "\u000C;¾\u0084gÒZ$"), 0, false), Localizer.GetText(EventDialog.Decode("", "ÅÆ,0 ¶S\u0096\u0096"), 0, false), new string[]
						{
							ok,
							cancel
						});
					}
					else
					{
						answer = Ui.Dialogs.Choose(Localizer.GetText(EventDialog.Decode("|F[X(\"<<N5\u000B\u0016\tñøøöøãÛÑÕ¶", ""), 0, false), Localizer.GetText(EventDialog.Decode("", "ç\u008D!{"), 0, false), new string[]
						{
							cancel,
							onlyThis,
							allOccurrences,
							thisAndFollowing
						});
					}
					// Cancelling drops every change. The popup still closes, because ClosePopup
					// does not check the result of SaveChanges.
					if (answer == cancel)
					{
						return;
					}
					if (answer == onlyThis)
					{
						scope = UpdateScope.ThisOccurrence;
					}
					else if (answer == allOccurrences)
					{
						scope = UpdateScope.AllOccurrences;
					}
					else if (answer == thisAndFollowing)
					{
						scope = UpdateScope.ThisAndFollowing;
					}
				}
				this.brain.UpdateCalendarEvent(existingEvent, changes, scope);
				// The calendar is refreshed after every save, but it scrolls to the event only
				// when the dates changed.
				this.RefreshCalendar(changes.DatesChanged);
				return;
			}
		}

		/// <summary>
		/// Scrolls and highlights only when the event's start is outside the visible range, so an
		/// event already on screen doesn't make the view jump.
		/// </summary>
		private void RefreshCalendar(bool scrollToEvent)
		{
			this.calendarPanel.Calendar.Refresh();
			if (scrollToEvent && !this.calendarPanel.Calendar.IsDateVisible(this.startDateTime))
			{
				this.calendarPanel.Calendar.ScrollToDate(this.startDateTime, 1.0);
				this.calendarPanel.Calendar.Highlight(this.startDateTime, this.endDateTime, 4.0);
			}
		}

		/// <summary>
		/// Copies every field from the widgets onto the event. With includeDates false, the event
		/// keeps its stored calendar days and takes only the hour and minute from the dialog, with
		/// seconds set to zero.
		/// </summary>
		private void ApplyToEvent(CalendarEvent calendarEvent, string recurrenceData, bool includeDates)
		{
			calendarEvent.IsAllDay = this.allDayCheckBox.Active;
			calendarEvent.Summary = this.summaryField.Text;
			calendarEvent.Description = this.descriptionField.Text;
			calendarEvent.Location = this.location.Text;
			if (includeDates)
			{
				calendarEvent.LocalStartDateTime = this.startDateTime;
				calendarEvent.LocalEndDateTime = this.endDateTime;
			}
			else
			{
				calendarEvent.LocalStartDateTime = new DateTime(calendarEvent.LocalStartDateTime.Year, calendarEvent.LocalStartDateTime.Month, calendarEvent.LocalStartDateTime.Day, this.startDateTime.Hour, this.startDateTime.Minute, 0);
				calendarEvent.LocalEndDateTime = new DateTime(calendarEvent.LocalEndDateTime.Year, calendarEvent.LocalEndDateTime.Month, calendarEvent.LocalEndDateTime.Day, this.endDateTime.Hour, this.endDateTime.Minute, 0);
			}
			Guid? sourceId = (this.sourceButton.Source != null) ? new Guid?(this.sourceButton.Source.Id) : null;
			calendarEvent.SourceId = sourceId;
			if (sourceId.HasValue)
			{
				calendarEvent.SourceType = this.sourceButton.Source.Kind;
			}
			else
			{
				calendarEvent.SourceType = CalendarEvent.SourceKind.None;
			}
			calendarEvent.Color = this.eventColor;
			// The reminder's dismissal time is reset only when the reminder minutes really change,
			// so an unchanged reminder keeps its dismissed state.
			if (calendarEvent.ReminderMinutes != this.ReminderMinutes)
			{
				calendarEvent.ReminderMinutes = this.ReminderMinutes;
				calendarEvent.ReminderDismissDateTime = null;
			}
			calendarEvent.RecurrenceData = recurrenceData;
		}

		/// <summary>
		/// Rebuilds the cached start and end from the pickers. Timed events add the picker times,
		/// while all-day events ignore the time pickers and store the end as midnight after the
		/// last shown day.
		/// </summary>
		private void ReadDateTimes()
		{
			this.startDateTime = this.startDatePicker.Date;
			this.endDateTime = this.endDatePicker.Date;
			if (!this.allDayCheckBox.Active)
			{
				this.startDateTime += this.startTimePicker.Time;
				this.endDateTime += this.endTimePicker.Time;
			}
			else
			{
				this.endDateTime += TimeSpan.FromDays(1.0);
			}
			// An end earlier than the start is clamped to zero length and written back to the end
			// pickers, using the same all-day adjustment as OnStartChanged.
			if (this.endDateTime < this.startDateTime)
			{
				this.endDateTime = this.startDateTime;
				this.endDatePicker.Date = this.endDateTime;
				this.endTimePicker.Time = this.endDateTime.TimeOfDay;
				if (this.allDayCheckBox.Active && this.endTimePicker.Time.TotalSeconds == 0.0)
				{
					this.endDatePicker.Date -= TimeSpan.FromDays(1.0);
				}
			}
		}

		/// <summary>
		/// Only sets a flag; the effect comes later, when ClosePopup sees it and skips saving.
		/// </summary>
		public void Cancel()
		{
			this.discardChanges = true;
		}

		/// <summary>
		/// Panel style and theme are applied when the popup is shown, not in BuildContent.
		/// </summary>
		private void OnShown(object sender, EventArgs e)
		{
			foreach (Widget widget in this.panels)
			{
				Ui.Widgets.ApplyPanelStyle(widget, true);
			}
			Ui.Widgets.ApplyTheme(new Widget[]
			{
				this.sourceButton,
				this.attachButton,
				this.colorSwatch,
				this.startDatePicker,
				this.startTimePicker,
				this.endDatePicker,
				this.endTimePicker,
				this.allDayCheckBox,
				this.reminderCheckBox,
				this.recurrenceButton,
				this.reminderCombo,
				this.summaryField,
				this.descriptionField,
				this.location
			});
		}

		/// <summary>
		/// An explicit event color always wins; with none set, the swatch shows the color derived
		/// from the source.
		/// </summary>
		private BrainColor DisplayColor
		{
			get
			{
				return this.eventColor ?? this.sourceColor;
			}
		}

		/// <summary>
		/// A new picker is created on every click and kept in colorPicker so that CanClose can
		/// check it.
		/// </summary>
		private void ShowColorPicker()
		{
			this.colorPicker = new ColorPickerPopup(this.colorSwatch, this.eventColor, this.sourceColor, true, 0, 0);
			this.colorPicker.ColorSelected += this.OnColorSelected;
			this.colorPicker.PositionOnScreen(base.Screen);
			this.colorPicker.Show();
		}

		/// <summary>
		/// The description depends on the start date shown in the picker, so this is called again
		/// after the rule or start changes. Read-only rules are drawn in the disabled text color.
		/// </summary>
		private void UpdateRecurrenceLabel()
		{
			string text = this.recurrence.Describe(this.startDatePicker.Date);
			this.recurrenceLabel.Ellipsize = EllipsizeMode.End;
			this.recurrenceLabel.Text = text;
			this.recurrenceLabel.TooltipText = text;
			this.recurrenceLabel.TextColor = this.recurrence.IsReadOnly ? Theme.DisabledTextColor : Theme.TextColor;
		}

		/// <summary>
		/// Yields the bounds of each picker that currently has a popup, in the order start date,
		/// end date, start time, end time. With no picker open it yields nothing.
		/// </summary>
		public override IEnumerable<Xwt.Rectangle> DoNotDismissInsideRects
		{
			get
			{
				if (this.startDatePicker.PopupBounds.HasValue)
				{
					yield return this.startDatePicker.PopupBounds.Value;
				}
				if (this.endDatePicker.PopupBounds.HasValue)
				{
					yield return this.endDatePicker.PopupBounds.Value;
				}
				if (this.startTimePicker.PopupBounds.HasValue)
				{
					yield return this.startTimePicker.PopupBounds.Value;
				}
				if (this.endTimePicker.PopupBounds.HasValue)
				{
					yield return this.endTimePicker.PopupBounds.Value;
				}
			}
		}

		private static readonly ILogger Log = LogManager.GetLogger(EventDialog.Decode("o*,\u0012%?\u000C\u0002]>äûäâòÔ\u0085÷Ï¥©º\u0085®\u008C\u009A\u0094\u008AtnkfXJK]WX", "hFÌ¿"));

		private Brain brain;

		private CalendarPanel calendarPanel;

		private const int DefaultReminderMinutes = 10;

		private const int RowHeight = 35;

		private TextField summaryField;

		private Xwt.CheckBox allDayCheckBox;

		private Xwt.CheckBox reminderCheckBox;

		private Xwt.Button recurrenceButton;

		private Xwt.Label recurrenceLabel;

		private Xwt.ComboBox reminderCombo;

		private DatePicker startDatePicker;

		private TimePicker startTimePicker;

		private DatePicker endDatePicker;

		private TimePicker endTimePicker;

		private TextField location;

		private TextField descriptionField;

		private IconButton attachButton;

		private EventSourceButton sourceButton;

		private Xwt.Label occurrenceLabel;

		private Xwt.Menu attachMenu;

		/// <summary>
		/// True while an async attach menu, a choice dialog or a save is in progress; CanClose
		/// refuses to close while it is set.
		/// </summary>
		private bool isBusy;

		private ColorPickerPopup colorPicker;

		private BrainColor sourceColor;

		private DrawingWidget colorSwatch;

		private Guid eventId;

		private DateTime startDateTime;

		private DateTime endDateTime;

		/// <summary>
		/// Null means no explicit color, and DisplayColor then falls back to sourceColor.
		/// </summary>
		private BrainColor? eventColor;

		private bool discardChanges;

		private bool isNewEvent;

		private RecurrenceRule recurrence;

		/// <summary>
		/// Set once the user confirms editing the whole series; it forces AllOccurrences in
		/// SaveChanges.
		/// </summary>
		private bool applyToSeries;

		private const int DialogWidth = 358;

		private const int DescriptionMinLines = 20;

		private const double PickerWidth = 75.0;

		private float summaryHeight;

		private float descriptionHeight;

		private float locationHeight;

		private List<Widget> panels = new List<Widget>();

		/// <summary>
		/// Reminder choices in minutes, ascending, from 5 minutes up through 1440 (one day) and
		/// 10080 (one week) to 40320 (four weeks). The combo items are built from this array in the
		/// same order.
		/// </summary>
		private int[] reminderChoices = new int[]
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
		/// Starting height before any text field reports its height, chosen per platform.
		/// </summary>
		private readonly int baseHeight = (Platform.IsWindows ? 251 : 228);

		/// <summary>
		/// Height of the rows that do not grow, per platform, to which UpdateHeight adds the three
		/// text field heights.
		/// </summary>
		private readonly int fixedContentHeight = (Platform.IsWindows ? 170 : 147);
	}
}
