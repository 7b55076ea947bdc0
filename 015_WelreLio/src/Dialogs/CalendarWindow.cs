// ReSharper disable ConvertToLambdaExpression

using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xwt;

namespace WelreLio.Dialogs
{
	/// <summary>
	/// Base dialog that collects buttons: one OK button held apart in okButton and okAction, a
	/// cancel button and ordinary buttons in the buttons list, and further buttons in the
	/// extraButtons list.
	/// </summary>
	public class ButtonDialog : DialogWindow {
		public ButtonDialog() {
		}

		public void SetOkButton(Action onClick) {
			SetOkButton(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("¾q\u007FfvN\ta~", ""), 0, false), onClick);
		}
		
		public void SetOkButton(string text, Action onClick) {
			okButton = new DialogButton(text);
			// The OK button becomes the default button only on Windows, or on a Mac whose OS major
			// version is 14 or higher; on other platforms it is created without the default flag.
			if (WelreLio.Common.PlatformInfo.IsWindows || WelreLio.Common.PlatformInfo.IsMac && Environment.OSVersion.Version.Major >= 14) {
				okButton.IsDefault = true;
			}
			okButton.Clicked += delegate {
				onClick();
			};
			// The OK button is kept in okButton and okAction but is not added to the buttons list,
			// unlike the buttons built below.
			okAction = onClick;
		}

		public void AddCancelButton() {
			cancelButton = new DialogButton(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", ""), 0, false));
			// cancelAction is read when the button is clicked, not when it is created, so whatever
			// it holds at click time is what runs.
			cancelButton.Clicked += delegate {
				cancelAction();
			};
			buttons.Add(cancelButton);
		}

		public void AddButton(string text, Action onClick) {
			Xwt.Button s = new DialogButton(text);

			s.Clicked += delegate {
				onClick();
			};

			buttons.Add(s);
		}

		/// <summary>
		/// Same as AddButton, except the button goes into extraButtons rather than buttons.
		/// </summary>
		public void AddExtraButton(string text, Action onClick) {
			Xwt.Button s = new DialogButton(text);

			s.Clicked += delegate {
				onClick();
			};

			extraButtons.Add(s);
		}

		static string DecodeString(string _, string key)
		{
		// Sums the first four key characters into one char, so the key needs at least four
		// characters.
		char k = (char)(key [0] + key [1] + key [2] + key [3]);
		var chars = _.ToCharArray();
		for (int i = 0; i < chars.Length; i++) {
			// The % binds tighter than ^, so each char is XORed with (k + 7i) mod 255; with k =
			// 100, the char at index 2 is XORed with 114.
			chars [i] = (char)(chars [i] ^ (k + (i * 7)) % 0xFF);
		}
		return new string (chars);
		}
	}
	
	/// <summary>
	/// Dialog that picks a date range, shows how many calendar events fall in it, and imports those
	/// events on OK.
	/// </summary>
	public class CalendarWindow : ButtonDialog {
		readonly Xwt.Canvas
			canvas;

		readonly DateBox startDateBox, endDateBox;

		readonly TextLabel countLabel;
		
		readonly Xwt.VBox
			mainBox;

		public CalendarWindow () {
			AddCancelButton ();

			SetOkButton (global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("%\u001B\u0001\u0008ìä¿ÜúÊÈÀÞ", "\u001E\u009C>n|¿)©2¤"), 0, false), OnImportClicked);

			mainBox = new Xwt.VBox ();

			var headerLabel = new TextLabel (global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "áð\u0081ú»"), 0, false));
			headerLabel.MarginTop = 10;
			headerLabel.MarginLeft = 10;
			mainBox.PackStart (headerLabel);

			var dateRow = new Xwt.HBox ();
			var today = DateTime.Today;
			// The default range starts one month before today and ends the day after today, so
			// today's events are included.
			startDateBox = new DateBox {
				WidthRequest = 75,
				SelectedDate = today.AddMonths (-1)
					};
			startDateBox.Changed += OnDateChanged;
			endDateBox = new DateBox {
				WidthRequest = 75,
				SelectedDate = today + TimeSpan.FromDays (1)
					};
			endDateBox.Changed += OnDateChanged;
			dateRow.PackStart (startDateBox);
			dateRow.PackStart (new TextLabel (global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("õËÅÓ±¾ÿ\u0099±\u0082", "óPK\u0018r\u0018Ø\u00A0TçN»Sèw"), 0, false)));
			dateRow.PackStart (endDateBox);
			dateRow.MarginLeft = 20;
			dateRow.MarginTop = 10;
			mainBox.PackStart (dateRow);

			countLabel = new TextLabel ("");
			countLabel.MarginTop = 10;
			countLabel.MarginLeft = 10;
			mainBox.PackStart (countLabel);

			canvas = new Xwt.Canvas ();
			canvas.AddChild (mainBox);
			// mainBox is a child of the canvas, so it is resized by hand in OnBoundsChanged
			// whenever the canvas bounds change.
			canvas.BoundsChanged += OnBoundsChanged;
			Height = 170;
			Width = 300;
			Content = canvas;
			Title = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "X;ÝX>G½"), 0, false);
			// Fills the count label once for the default range, before any date box has raised
			// Changed.
			OnDateChanged ();
		}
		
		void OnDateChanged (
			object sender, EventArgs e)
		{OnDateChanged ();}
		
		/// <summary>
		/// Returns 0 when there is no provider or the query fails. Otherwise it counts each
		/// non-recurring event once and each recurring series once, by RecurringEventId. For
		/// example, 3 one-off events plus 5 occurrences of one series and 2 of another give 3 + 2 =
		/// 5.
		/// </summary>
		int GetNumberOfEventsBetweenDates (DateTime startDate,
			DateTime endDate)
		{
			var provider = DesktopApp.CalendarProvider;
			
			if (provider == null)
				return 0;

			var recurrings = new System.Collections.Generic.
				List<WelreLio.Common.Calendar.CalendarEvent> ();

			var result = provider.GetEvents (startDate,
				endDate,
				true);

			if (result.HasFailed ())
				return 0;
			
			foreach (var e in result.CalendarEvents) {
				if (e.HasRecurrence &&
					!recurrings.Any (r =>
						r.RecurringEventId == e.RecurringEventId)) {
						recurrings.Add (e);
				}
			}

			// Overwrites the result's own event list with only the non-recurring events, so that
			// its Count plus the number of distinct series gives the total.
			result.CalendarEvents = result.CalendarEvents.Where (e => ! e.HasRecurrence).ToList ();
			
			return result.CalendarEvents.Count + recurrings.Count;
		}

		void OnDateChanged ()
		{
			var count = 0;
			// With no provider the label shows 0.
			if (DesktopApp.CalendarProvider != null)
				count = GetNumberOfEventsBetweenDates (startDateBox.SelectedDate, endDateBox.SelectedDate);
			countLabel.Text = Localizer.GetText (DecodeString ("", ""), new [] {
				count.ToString (DecodeString ("\u001Ci", "")) });
		}
		
		static string DecodeString(string _, string key)
		{
		char k = (char)(key [0] + key [1] + key [2] + key [3]);
		var chars = _.ToCharArray();
		for (int i = 0; i < chars.Length; i++) {
			chars [i] = (char)(chars [i] ^ (k + (i * 7)) % 0xFF);
		}
		return new string (chars);
		}
    
		void OnImportClicked () {
			WelreLio.Integration.CalendarProvider provider = DesktopApp.CalendarProvider;

			if (provider != null) {
				// Queries the provider again for the current range instead of reusing the count
				// shown in the label.
				var result = provider.GetEvents (startDateBox.SelectedDate,
					endDateBox.SelectedDate, true);

				int importedCount = 0;

				if (result.HasSucceeded () &&
					result.CalendarEvents.Count > 0) {
					// The import runs on a background task; Close below is called without waiting
					// for it to finish.
					WelreLio.Threading.TaskLogging.EnableExceptionLogging (Task.Run (delegate {
						// All changes made by the import are grouped under a single undo step,
						// which is closed at the end of the task.
						var undoGroup = AppServices.UndoManager.BeginGroup (Localizer.GetText (DecodeString ("", ""), 0, false));
						var activityMonitor = AppServices.ActivityMonitor;

						var activity = WelreLio.Common.BackgroundActivity.Create (Localizer.GetText (DecodeString ("", "\u001AÇ\u0011O«¬ÔÄ\u0007±¢$¶Û"), 0, false),
							provider.BrainId, provider.Target.Id,
							WelreLio.Common.BackgroundActivity.ActivityState.Running,
							WelreLio.Common.ActivityDisplay.Progress);

						activityMonitor.Update (activity);

						// Each progress report from ImportEvents is copied into the activity and
						// published to the activity monitor.
						var importResult = provider.ImportEvents (result.CalendarEvents,
							progress => {
								activity.Progress = progress;
								AppServices.ActivityMonitor.Update (activity);
								return;
							});
						activity.State = WelreLio.Common.BackgroundActivity.ActivityState.Finished;
						activityMonitor.Update (activity);

						// On failure an error is shown, but the task still goes on to refresh the
						// calendar and post the count notification.
						if (importResult.HasFailed ()) {
							AppServices.ActivityMonitor.ShowError (Localizer.GetText (DecodeString ("8êëý÷ø\u0088éÑ×§½µ\u0092¨\u0080\u0082\u0087\u0089,]ycr@", "²\u009B(\u0006&"), 0, false), Localizer.GetText (DecodeString ("", "ô·å7å\u0006»Æ©\u0080¯"), 0, false));
						}

						importedCount = importResult.Item;

						DesktopApp.MainWindow.BrainView.Calendar.Refresh ();

						AppServices.ActivityMonitor.Update (WelreLio.Common.BackgroundActivity.Create (Localizer.GetText (DecodeString ("&\0\u0011\u001B\u0011â¢×ÿÍÍÛÓø²®¼\u00AD\u0093É«\u0083\u0099j\u007Fa]EKKAY'", "aÇÐhûG="), new []{
						importedCount.ToString (DecodeString ("\u0081æ", "6¬c\u0089"))}),
						provider.BrainId, provider.Target.Id, WelreLio.Common.BackgroundActivity.ActivityState.Message, WelreLio.Common.ActivityDisplay.Notification));
					
						AppServices.UndoManager.EndGroup (undoGroup);
				}));
				}
			}

			Close ();
		}

		void OnBoundsChanged (
			object sender, EventArgs e)
		{
			// Keeps mainBox sized to fill the whole canvas.
			canvas.SetChildBounds (mainBox, canvas.Bounds);
		}
	}
}
