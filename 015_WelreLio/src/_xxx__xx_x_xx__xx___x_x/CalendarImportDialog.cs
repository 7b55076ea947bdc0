/*
 * Shows a dialog where the user picks a date range and sees a live count of the calendar events a
 * data store reports for it. On OK, the events are handed to the store for import on a background
 * task. The constructor builds the layout and sets defaults, and both date pickers recount on
 * every change. ImportEvents posts progress and result messages to a shared status area while the
 * dialog closes straight away. Counting and importing read the store from the same static property
 * and stop early when it is null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WelreLio._x_____x_xxxxxx__xx___x;
using WelreLio._xxx______xxxxx_xx__xxx_;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_;
using Xwt;

namespace WelreLio._xxx__xx_x_xx__xx___x_x
{
	public class CalendarImportDialog : ButtonDialog
	{
		private readonly Canvas _canvas;

		private readonly VBox _contentBox;

		private readonly _xxxxxx______xx_xxxx_xx_ _startDatePicker;

		private readonly _xxxxxx______xx_xxxx_xx_ _endDatePicker;

		private readonly _x_xx__xx_x__xxx_xx_x_x _eventCountLabel;

		public CalendarImportDialog()
		{
			// Cancel is added before OK. The OK button runs ImportEvents, which ends by closing
			// the dialog.
			AddCancelButton();
			AddOkButton(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("ËåãêÊÂ\u009Dþ¤¤ª¢¸", "?ôÔ\u0080dµÏd8"), 0, false), new Action(ImportEvents));
			_contentBox = new VBox();
			_x_xx__xx_x__xxx_xx_x_x headerLabel = new _x_xx__xx_x__xxx_xx_x_x(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("ý©¦¢º»Í®\u0094\u0094eskPjFDEK\u0011\u000E(5?\u0007\u001B", "è\u000EóÎ\u00A0J³QÞ"), 0, false));
			headerLabel.MarginTop = 10.0;
			headerLabel.MarginLeft = 10.0;
			_contentBox.PackStart(headerLabel);
			HBox rangeBox = new HBox();
			DateTime today = DateTime.Today;
			_startDatePicker = new _xxxxxx______xx_xxxx_xx_
			{
				WidthRequest = 75.0
			};
			// The default range runs from one month before today to tomorrow; opened on 15 March,
			// it spans 15 February to 16 March.
			_startDatePicker._x___x_x_xxxxxx_xx_x_x__ = today.AddMonths(-1);
			_startDatePicker.Changed += new EventHandler(OnDateRangeChanged);
			_endDatePicker = new _xxxxxx______xx_xxxx_xx_
			{
				WidthRequest = 75.0
			};
			_endDatePicker._x___x_x_xxxxxx_xx_x_x__ = today + TimeSpan.FromDays(1.0);
			_endDatePicker.Changed += new EventHandler(OnDateRangeChanged);
			rangeBox.PackStart(_startDatePicker);
			rangeBox.PackStart(new _x_xx__xx_x__xxx_xx_x_x(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString(" \u001Cðèüá²âÄÕ", ""), 0, false)));
			rangeBox.PackStart(_endDatePicker);
			rangeBox.MarginLeft = 20.0;
			rangeBox.MarginTop = 10.0;
			_contentBox.PackStart(rangeBox);
			_eventCountLabel = new _x_xx__xx_x__xxx_xx_x_x("")
			{
				MarginTop = 10.0,
				MarginLeft = 10.0
			};
			_contentBox.PackStart(_eventCountLabel);
			// The content box lives inside a canvas, and OnCanvasBoundsChanged resizes it to fill
			// that canvas.
			_canvas = new Canvas();
			_canvas.AddChild(_contentBox);
			_canvas.BoundsChanged += new EventHandler(OnCanvasBoundsChanged);
			((Window)this).Height = 170.0;
			((Window)this).Width = 300.0;
			((Window)this).Content = _canvas;
			((Window)this).Title = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "-ssBQC\u008F"), 0, false);
			// Filled once here so the label shows a count before either picker is changed.
			UpdateEventCount();
		}

		private static string DecodeString(string text, string keyText)
		{
			char key = (char)(keyText[0] + keyText[1] + keyText[2] + keyText[3]);
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ (key + i * 7) % 255);
			}
			return new string(array);
		}

		private void OnDateRangeChanged(object sender, EventArgs e)
		{
			UpdateEventCount();
		}

		/// <summary>
		/// Counts each non-recurring event once and each recurring series once by RecurringEventId.
		/// For example, 3 one-off events plus 4 occurrences of series A and 2 of series B give 3 +
		/// 2 = 5. Returns 0 when the store is null or the query result's check method returns true.
		/// </summary>
		private int CountEvents(DateTime start, DateTime end)
		{
			_xx__x_xx__xx_x_____xx dataStore = __x_xx__xx__xxxx_x_x__xx._x__xxxx_xxxx__xx_x__x;
			if (dataStore == null)
			{
				return 0;
			}
			List<______xx_____xx______xxx._____xx___xxx_x__xxxxx> recurringEvents = new List<______xx_____xx______xxx._____xx___xxx_x__xxxxx>();
			_xxxxx________x_x_xx_xxx result = dataStore.__xx_xxx_xxxx__xx_xx__(start, end, alsoGetContainingSchedule: true);
			if (((__xxxx_xx_x_x_x_xx__x__x<_xxxxx________x_x_xx_xxx>)result).__x__xx_x_xx_x_x_____xx_())
			{
				return 0;
			}
			foreach (______xx_____xx______xxx._____xx___xxx_x__xxxxx item in result.CalendarEvents)
			{
				if (item.HasRecurrence && !recurringEvents.Any((______xx_____xx______xxx._____xx___xxx_x__xxxxx other) => other.RecurringEventId == item.RecurringEventId))
				{
					recurringEvents.Add(item);
				}
			}
			// Replaces the result's list with only the non-recurring events, changing the local
			// result object.
			result.CalendarEvents = result.CalendarEvents.Where((______xx_____xx______xxx._____xx___xxx_x__xxxxx calendarEvent) => !calendarEvent.HasRecurrence).ToList();
			return result.CalendarEvents.Count + recurringEvents.Count;
		}

		private void UpdateEventCount()
		{
			int num = 0;
			if (__x_xx__xx__xxxx_x_x__xx._x__xxxx_xxxx__xx_x__x != null)
			{
				num = CountEvents(_startDatePicker._x___x_x_xxxxxx_xx_x_x__, _endDatePicker._x___x_x_xxxxxx_xx_x_x__);
			}
			// The localized text takes the count as its argument, formatted with a format string
			// produced by DecodeString.
			_eventCountLabel.Text = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("%\u0001\u000E\u001A\u0012ã¥ÖüÌÂÚÐùµ¯¿¬¬È¨\u0082\u009Em~b^pSCP", ""), num.ToString(DecodeString("ðõ", "dDä1enâ\u0095\u001F")));
		}

		/// <summary>
		/// Re-runs the same range query used for counting. Work only starts when the result passes
		/// its check and holds at least one event.
		/// </summary>
		private void ImportEvents()
		{
			_xx__x_xx__xx_x_____xx dataStore = __x_xx__xx__xxxx_x_x__xx._x__xxxx_xxxx__xx_x__x;
			if (dataStore != null)
			{
				_xxxxx________x_x_xx_xxx result = dataStore.__xx_xxx_xxxx__xx_xx__(_startDatePicker._x___x_x_xxxxxx_xx_x_x__, _endDatePicker._x___x_x_xxxxxx_xx_x_x__, alsoGetContainingSchedule: true);
				int importedCount = 0;
				if (((__xxxx_xx_x_x_x_xx__x__x<_xxxxx________x_x_xx_xxx>)result)._x_xx__x_x__x_xx____x() && result.CalendarEvents.Count > 0)
				{
					// The import runs on a thread-pool task whose exceptions go to
					// EnableExceptionLogging. Close below runs without waiting for it.
					_x_x___x_xxxx__x_xx_xx_.EnableExceptionLogging(Task.Run(delegate
					{
						Guid activityId = ___xx__xx__xx___xxx_x_x.__x________x___x_xxxx___.__xx_x___x__x__xx_____xx(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("t^_)#4t%\r\u0003\u0013\táÎäüÎÓÝ\u009Bø¦¦´¬¶\u0088\u008A", "ú¨\u0099ò"), 0, false));
						__xxx_xxx__x_xxxx__x____ statusArea = ___xx__xx__xx___xxx_x_x.____xxxx__x__x_x__x_x_;
						// One progress message is posted at high priority before the import
						// starts. The progress callback updates this same object and re-posts it,
						// and it is posted once more after being marked Finished.
						__x__xxx_____xxxx_x__xx progressMessage = __x__xxx_____xxxx_x__xx.___xxx_xxxx_xx____x___xx(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("5\u0011\u001EêâóµæÌÜÒÊ\u00A0\u0089¥¿\u008F\u009C\u009CØ¹``vnHFH", "QJ¶\u001F"), 0, false), dataStore.___x_x______x_x__x, dataStore._x_xxx___xxx_xx_xx_x___.__x__xxx__xxx__xxxx___x, __x__xxx_____xxxx_x__xx._xxxx__xxxx__x_xxxxx__xx.InProgress, _x_xx_x___xx_xx___x_x__.High);
						statusArea._x___xx_xxx___xxxx__xx__(progressMessage);
						_xx_xx____x_xx_x_xxx___x<int> importResult = dataStore.___xx_xxxxx____x_xx_xx_x(result.CalendarEvents, delegate(int progress)
						{
							progressMessage._x_x__xx_x___x___x_x_x = progress;
							___xx__xx__xx___xxx_x_x.____xxxx__x__x_x__x_x_._x___xx_xxx___xxxx__xx__(progressMessage);
						});
						progressMessage._xx___xx__x__x____x_xxx_ = __x__xxx_____xxxx_x__xx._xxxx__xxxx__x_xxxxx__xx.Finished;
						statusArea._x___xx_xxx___xxxx__xx__(progressMessage);
						// When the import result's check returns true, a message built from two
						// localized strings is shown, and execution then continues with the steps
						// below.
						if (((__xxxx_xx_x_x_x_xx__x__x<_xx_xx____x_xx_x_xxx___x<int>>)importResult).__x__xx_x_xx_x_x_____xx_())
						{
							___xx__xx__xx___xxx_x_x.____xxxx__x__x_x__x_x_._x___xxxxxx_x_xx_x_x___x(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("uQ^*\"3u&\u000C\u001C\u0012\nàÉåÿÏÜÜ\u0098é\u00AD¿¾¼", "\u000Cïy»Nc#\u0092lx"), 0, false), WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("ÜöÇÁÛÜì\u008Dµ»»\u0091\u0089¶\u008Cggdd0pBXT.?!\u0013/\u0016\u0004\0", ""), 0, false));
						}
						importedCount = importResult.Item;
						// Calls a method on an object reached through a static property, then
						// posts the success message with the imported count at normal priority.
						// Finally, the activity started above is ended using its id.
						__x_xx__xx__xxxx_x_x__xx._xx__x___xxxxxx___xx__x.___x_xx_xx_x_xxx___xx_x._xxxx__x______xx_x_____._xx_xxxxxx___x_xx_xxx_x();
						___xx__xx__xx___xxx_x_x.____xxxx__x__x_x__x_x_._x___xx_xxx___xxxx__xx__(__x__xxx_____xxxx_x__xx.___xxx_xxxx_xx____x___xx(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", ""), importedCount.ToString(DecodeString(" E", "ÚÝHmcl\u009C"))), dataStore.___x_x______x_x__x, dataStore._x_xxx___xxx_xx_xx_x___.__x__xxx__xxx__xxxx___x, __x__xxx_____xxxx_x__xx._xxxx__xxxx__x_xxxxx__xx.Success, _x_xx_x___xx_xx___x_x__.Normal));
						___xx__xx__xx___xxx_x_x.__x________x___x_xxxx___._x___xx_xxx__x_xxxxx_(activityId);
					}));
				}
			}
			Close();
		}

		private void OnCanvasBoundsChanged(object sender, EventArgs e)
		{
			// Keeping the content box's bounds equal to the canvas bounds makes the layout follow
			// window resizes.
			_canvas.SetChildBounds(_contentBox, _canvas.Bounds);
		}
	}
}
