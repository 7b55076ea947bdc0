/*
 * Lets the user pick a date range, shows how many calendar events fall in it, and imports those
 * events in the background on Ok. Changes to either date picker recount through UpdateCount and
 * CountEvents, which query Session.Calendar. Import fetches the same range again and runs
 * calendar.ImportEvents on a thread-pool task, reporting through App.Progress and an
 * App.Activities entry. The dialog closes without waiting for that task. The layout VBox sits
 * inside a Canvas that resizes it whenever its bounds change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WelreLio.Core;
using WelreLio.Core.Events;
using WelreLio.Core.Results;
using WelreLio.Diagnostics;
using Xwt;

namespace WelreLio.Desktop
{
	public class CalendarImportDialog : ButtonDialog
	{
		private readonly Canvas canvas;
		private readonly VBox layout;
		private readonly DatePicker fromDatePicker;
		private readonly DatePicker toDatePicker;
		private readonly TextLabel countLabel;

		public CalendarImportDialog()
		{
			AddCancelButton();
			AddOkButton(Localization.GetText(Decode("Dx`oMG\u001Es[))'?", "qz¦s\u000F_Æ\u0080vèVm"), 0, false), Import);
			layout = new VBox();
			var header = new TextLabel(Localization.GetText(Decode("2\u0014åçýþ\u008EãËÙÙ·¯\u0094®º\u0088\u0099\u0087ÕKop|zT", "jr\u009Aþm"), 0, false));
			header.MarginTop = 10;
			header.MarginLeft = 10;
			layout.PackStart(header);

			var hBox = new HBox();

			fromDatePicker = new DatePicker(){ WidthRequest=75 };
			toDatePicker = new DatePicker(){ WidthRequest=75 };
			
			var today = DateTime.Today;
			// The default range starts one month before today and ends the day after today.
			fromDatePicker.Date = today.AddMonths(-1);
			fromDatePicker.Changed += OnDateChanged;
			toDatePicker.Date = today+TimeSpan.FromDays(1);
			toDatePicker.Changed += OnDateChanged;

			hBox.PackStart(fromDatePicker);
			hBox.PackStart(new TextLabel(Localization.GetText(Decode("ÆþÒÆÂÃ\u0090\u0084¢·", "×\u0080lÏÄÍH÷<\u0004"), 0, false)));
			hBox.PackStart(toDatePicker);
			hBox.MarginLeft = 20;
			hBox.MarginTop = 10;
			layout.PackStart(hBox);
			countLabel = new TextLabel("")
			{
				MarginTop = 10,
				MarginLeft = 10
			};
			layout.PackStart(countLabel);
			canvas = new Canvas();
			canvas.AddChild(layout);
			canvas.BoundsChanged += OnCanvasBoundsChanged;
			Height = 170;
			Width = 300;
			Content = canvas;
			Title = Localization.GetText(Decode("¨\u009A\u009Bnfw9Z@@VN$\r933\u0010\u0018\\-éóâð", ""), 0, false);
			// Fills the count label once for the default range, before any picker has changed.
			UpdateCount();
		}

		void OnDateChanged(object sender, EventArgs e)
		{
			UpdateCount();
		}

		/// <summary>
		/// Counts each recurring series once and every other event individually, returning 0 when
		/// there is no calendar or the query fails. For example, 3 single events plus 5 occurrences
		/// of one series and 2 of another give 3 + 2 = 5.
		/// </summary>
		int CountEvents(DateTime from, DateTime to)
		{
			var calendar = Session.Calendar;
			if (calendar == null)
				return 0;
			var recurringEvents = new List<CalendarEvent>();
			var result = calendar.GetEvents(from, to, true);
			if (result.IsFailed())
				return 0;
			foreach (var calendarEvent in result.CalendarEvents)
				if (calendarEvent.HasRecurrence && !recurringEvents.Any(other => other.RecurringEventId == calendarEvent.RecurringEventId))
					recurringEvents.Add(calendarEvent);
			// Drops every recurring occurrence so only single events remain in the list counted
			// below.
			result.CalendarEvents = result.CalendarEvents.Where(other => !other.HasRecurrence).ToList();
			return result.CalendarEvents.Count + recurringEvents.Count;
		}

		void UpdateCount()
		{
			var count = 0;
			if (Session.Calendar != null)
				count = CountEvents(fromDatePicker.Date, toDatePicker.Date);
			// The count is passed as the only argument of the localized text.
			countLabel.Text = Localization.GetText(Decode("", "Bu\u0010â½c×\u0015×ùçX¥ö"), new string[] { count.ToString(Decode("^'", "§Ý\\.Ûò^")) });
		}

		void Import()
		{
			var calendar = Session.Calendar;
			if (calendar != null)
			{
				var result = calendar.GetEvents(fromDatePicker.Date, toDatePicker.Date, true);
				var importedCount = 0;
				// When the query fails or finds no events, no task starts, but the dialog still
				// closes.
				if (result.IsSucceeded() && result.CalendarEvents.Count > 0)
				{
					// The import runs off the UI thread, and the task is handed to
					// TaskLogging.EnableExceptionLogging.
					TaskLogging.EnableExceptionLogging(Task.Run(() =>
					{
						var activityId = App.Activities.Start(Localization.GetText(Decode("", "\u0003é3È2-Ä\u009EÓ¦IØ"), 0, false));
						var progress = App.Progress;
						var progressItem = ProgressItem.Create(Localization.GetText(Decode("", ""), 0, false), calendar.BrainId, calendar.Account.Owner, ProgressItem.ProgressState.Running, NotificationLevel.Visible);
						progress.Report(progressItem);
						// ImportEvents calls this with a running count, and the same progress item
						// is updated and reported again each time.
						var importResult = calendar.ImportEvents(result.CalendarEvents, (count) =>
						{
							progressItem.Count = count;
							App.Progress.Report(progressItem);
						});
						// The item is marked Done whatever the outcome, and an error is shown
						// afterward if the import failed.
						progressItem.State = ProgressItem.ProgressState.Done;
						progress.Report(progressItem);
						if (importResult.IsFailed())
							App.Progress.ShowError(Localization.GetText(Decode("ÎøùóÉÊ\u009Aÿ§¥µ£»\u00A0\u009A\u0096\u0094vz>CwQ@V", ""), 0, false), Localization.GetText(Decode("", "KNC÷"), 0, false));
						importedCount = importResult.Item;
						Session.Workspace.MainView.Canvas.Redraw();
						// A silent message reports importResult.Item as the number imported.
						App.Progress.Report(ProgressItem.Create(Localization.GetText(Decode("¢\u0084\u0095\u0097lm?\\zJH@^\u0007?59*\u0016B6\u000CäæûåÙÁÇ×Í¥£", "õBZT×ö:R"), new string[] { importedCount.ToString(Decode("\u0096ï", "")) }), calendar.BrainId, calendar.Account.Owner, ProgressItem.ProgressState.Message, NotificationLevel.Silent));
						App.Activities.Finish(activityId);
					}));
				}
			}
			// Runs straight after starting the task, so the dialog closes while the import
			// continues.
			Close();
		}

		void OnCanvasBoundsChanged(object sender, EventArgs e)
		{
			// Keeps the layout filling the canvas whenever the canvas bounds change.
			UiHelper.SetChildBounds(canvas, layout, canvas.Bounds);
		}

		/// <summary>
		/// Same transform as ButtonDialog.Decode, repeated here because that one is private.
		/// </summary>
		static string Decode(string text, string keySource)
		{
			char key = (char)(keySource[0] + keySource[1] + keySource[2] + keySource[3]);
			char[] result = text.ToCharArray();
			for (int i = 0; i < result.Length; i++)
				result[i] = (char)(result[i] ^ ((key + i * 7) % 255));
			return new string(result);
		}
	}
}
