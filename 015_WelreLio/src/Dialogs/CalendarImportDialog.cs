/*
 * Lets the user pick a date range, shows a live count of the calendar events in it, and imports
 * those events when the default button is pressed. The range starts one month before today and
 * ends tomorrow; each change to either date entry recounts through the session's calendar service.
 * The count treats all occurrences sharing a RecurringEventId as one event. Import runs on a
 * background task that posts a progress notification, refreshes the brain view's Plex and posts a
 * summary, while the dialog closes right after starting it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Core;
using WelreLio.Core.Calendar;
using WelreLio.Core.Results;
using WelreLio.Controls;
using WelreLio.Integrations;
using Xwt;

namespace WelreLio.Dialogs {
public class CalendarImportDialog: DialogWindow  {
	private readonly global::Xwt.Canvas _canvas;
	private readonly global::Xwt.VBox _contentBox;
	private readonly DateEntry _fromDateEntry;
	private readonly DateEntry _toDateEntry;
	private readonly TextLabel _eventCountLabel;
	public CalendarImportDialog() {
		this.AddCancelButton();
		// The default button runs ImportEvents; the cancel button is added first so it comes
		// before any other entry in Buttons.
		this.SetDefaultButton(Localization.GetText(DecodeString("¶\u008Ew~~v1bHX^6,", "cÅ\u0011ºy\u0089Ì\u0096^÷¥]v\u000BÂr¸"), 0, false), new global::System.Action(this.ImportEvents));
		this._contentBox = new global::Xwt.VBox();
		TextLabel promptLabel = new TextLabel(Localization.GetText(DecodeString("LfwqKL\u001C}%++!9&\u001C\u0014\u0016\u000Bõ£ÜþÃÍÕÅ", "\u00855É\u0083kñ"), 0, false));
		promptLabel.MarginTop = 10.0;
		promptLabel.MarginLeft = 10.0;
		this._contentBox.PackStart(promptLabel);
		global::Xwt.HBox dateBox = new global::Xwt.HBox();
		System.DateTime today = System.DateTime.Today;
		this._fromDateEntry = new DateEntry();
		this._fromDateEntry.WidthRequest = 75.0;
		this._fromDateEntry.Date = today.AddMonths(-1);
		this._fromDateEntry.Changed += new global::System.EventHandler(this.OnDateChanged);
		this._toDateEntry = new DateEntry();
		this._toDateEntry.WidthRequest = 75.0;
		// Tomorrow is used as the end date, so events later today still fall inside the default
		// range.
		this._toDateEntry.Date = today + System.TimeSpan.FromDays(1.0);
		this._toDateEntry.Changed += new global::System.EventHandler(this.OnDateChanged);
		dateBox.PackStart(this._fromDateEntry);
		dateBox.PackStart(new TextLabel(Localization.GetText(DecodeString("", "2O{^Óp\u0003"), 0, false)));
		dateBox.PackStart(this._toDateEntry);
		dateBox.MarginLeft = 20.0;
		dateBox.MarginTop = 10.0;
		this._contentBox.PackStart(dateBox);
		this._eventCountLabel = new TextLabel("");
		this._eventCountLabel.MarginTop = 10.0;
		this._eventCountLabel.MarginLeft = 10.0;
		this._contentBox.PackStart(this._eventCountLabel);
		this._canvas = new global::Xwt.Canvas();
		this._canvas.AddChild(this._contentBox);
		// Each time the canvas is resized, the content box is laid out again to fit its new
		// bounds.
		this._canvas.BoundsChanged += new global::System.EventHandler(this.OnCanvasBoundsChanged);
		this.Height = 170.0;
		this.Width = 300.0;
		base.Content = this._canvas;
		this.Title = Localization.GetText(DecodeString("@bsuO@\0qY//%=\u001A\u0010\u0008\u001A\u000Fñ§ÄþêÉÉ", ""), 0, false);
		// Runs last because it reads both date entries and writes the count label, all of which
		// must already exist.
		this.UpdateEventCount();
	}


	private void OnDateChanged(object sender, global::System.EventArgs e) {
		this.UpdateEventCount();
	}


	/// <summary>
	/// Returns 0 when there is no calendar service or the query fails. Otherwise it counts
	/// non-recurring events plus one per distinct RecurringEventId among recurring ones. Example: A
	/// (single), B1 and B2 (recurring id X), C1 (recurring id Y) gives 1 + 2 = 3.
	/// </summary>
	private int CountEvents(System.DateTime startDate, System.DateTime endDate) {
		CalendarService calendarService = Session.CalendarService;
		if (calendarService == null) {
			return 0;
		}
		global::System.Collections.Generic.List<CalendarEvent> recurringEvents = new global::System.Collections.Generic.List<CalendarEvent>();
		CalendarEventsResult result = calendarService.GetEvents(startDate, endDate, true);
		if (result.IsFailure()) {
			return 0;
		}
		foreach (CalendarEvent current in result.CalendarEvents) {
			// Keeps only the first occurrence seen for each recurring series; later ones with the
			// same RecurringEventId are skipped.
			if (current.HasRecurrence && !recurringEvents.Any((CalendarEvent calendarEvent) => calendarEvent.RecurringEventId == current.RecurringEventId)) {
				recurringEvents.Add(current);
			}
		}
		// Replaces the result's list with the non-recurring events only, so their count is added
		// to the number of series.
		result.CalendarEvents = (from calendarEvent in result.CalendarEvents
		where !calendarEvent.HasRecurrence
		select calendarEvent).ToList();
		return result.CalendarEvents.Count + recurringEvents.Count;
	}


	private void UpdateEventCount() {
		System.Int32 count = 0;
		if (Session.CalendarService != null) {
			count = this.CountEvents(this._fromDateEntry.Date, this._toDateEntry.Date);
		}
		this._eventCountLabel.Text = Localization.GetText(DecodeString("þ¨©£¹ºÊ¯\u0097\u0095d|jSkAEFJn\u0002802\u0017\u00197\u0017\nèé", "Áx\u008Bô\r"), new string[]
		{
			count.ToString(DecodeString("ø\u008D", ""))
		});
	}


	/// <summary>
	/// Queries the same range as the count and starts the import only when the query succeeds with
	/// at least one event. The dialog closes in every case without waiting for the task.
	/// </summary>
	private void ImportEvents() {
		CalendarEventsResult result;
		System.Int32 importedCount;
		CalendarService calendarService = Session.CalendarService;
		if (calendarService != null) {
			result = calendarService.GetEvents(this._fromDateEntry.Date, this._toDateEntry.Date, true);
			importedCount = 0;
			if (result.IsSuccess() && result.CalendarEvents.Count > 0) {
				// The import runs off the UI thread, and exceptions thrown by the task are passed
				// to the task helper's logging.
				global::WelreLio.Threading.TaskHelper.EnableExceptionLogging(global::System.Threading.Tasks.Task.Run(delegate {
					System.Guid taskId = App.BackgroundTasks.Start(Localization.GetText(DecodeString("", "¬÷kI`ÐF³x,\u0091,«"), 0, false));
					NotificationCenter notifications = App.Notifications;
					Notification notification = Notification.Create(Localization.GetText(DecodeString("", "Q[b,"), 0, false), calendarService.BrainId, calendarService.Account.Name, Notification.NotificationPhase.Running, NotificationStyle.Progress);
					notifications.Post(notification);
					// The progress callback updates and reposts the same notification object, so
					// one entry is updated rather than a new one posted each time.
					Result<System.Int32> importResult = calendarService.ImportEvents(result.CalendarEvents, delegate(System.Int32 progress)
					{
						notification.Progress = progress;
						App.Notifications.Post(notification);
					});
					notification.Phase = Notification.NotificationPhase.Finished;
					notifications.Post(notification);
					// After a failure an error is shown, and the code then goes on to refresh the
					// view and post the summary.
					if (importResult.IsFailure()) {
						App.Notifications.ShowError(Localization.GetText(DecodeString("ÞÈÉÃÙÚê\u008F·µ\u0085\u0093\u008B°\u008Aaefj\u000EsGAP&", "WK\u0086q¾ì0¸¤§"), 0, false), Localization.GetText(DecodeString("\u009B\u008F\u008C\u0098\u0094d$U}sCYQ~4,>#-K9\u001D\u0011ïçøøØÖÙÝË", "\u001Ck\u0014DÉUß±í½Úï=\u001C"), 0, false));
					}
					importedCount = importResult.Item;
					Session.MainWindow.BrainView.Plex.Refresh();
					App.Notifications.Post(Notification.Create(Localization.GetText(DecodeString("", "|ú\u00A0\u0083;u\u0096¬\u0012Zd\u000CzÞ¸"), new string[]
					{
						importedCount.ToString(DecodeString("\u008Cù", "é¹\u0083\u009Bõ,"))
					}), calendarService.BrainId, calendarService.Account.Name, Notification.NotificationPhase.Info, NotificationStyle.Standard));
					// Marks the background task begun at the start of the delegate as finished.
					App.BackgroundTasks.Finish(taskId);
				}));
			}
		}
		base.Close();
	}


	private void OnCanvasBoundsChanged(object sender, global::System.EventArgs e) {
		Ui.LayoutChild(this._canvas, this._contentBox, this._canvas.Bounds);
	}


	/// <summary>
	/// Builds a seed from the sum of the first four key characters, then XORs each character with
	/// (seed + i * 7) % 255. For example, with a seed of 100 the character at index 2 is XORed with
	/// 114. Running it again with the same key restores the input.
	/// </summary>
	private static string DecodeString(string value, string key) {
		global::System.Char seed = (global::System.Char)(key[0] + key[1] + key[2] + key[3]);
		global::System.Char[] array = value.ToCharArray();
		for (global::System.Int32 i = 0; i < array.Length; i++) {
			array[i] = (global::System.Char)(array[i] ^ (seed + i * 7) % 255);
		}
		return new global::System.String(array);
	}

}
}
