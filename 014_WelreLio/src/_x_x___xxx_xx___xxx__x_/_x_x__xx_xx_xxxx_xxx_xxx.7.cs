/*
 * Processes a list of events against a session, first asking the user how recurring items should
 * be treated when any event is a recurring instance. The answer sets a mode that decides which
 * events are acted on: the earliest occurrence per series, the first item met per series, or the
 * whole list; after a cancel, only events without recurrence. Each selected item is then passed
 * with the mode to a per-item call, progress is reported along the way, and a count is returned in
 * the result.
 */
using System;
using WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x;
using WelreLio.Sys;
using WelreLio._x_x___xxx_xx___xxx__x_._xxxxxx__xx___x__x._xxxx_x_x_x_x___x_______snw;
using WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_;
using System.Linq;

namespace WelreLio._x_x___xxx_xx___xxx__x_
{
	public partial class _x_x__xx_xx_xxxx_xxx_xxx
	{
		public ____x_____x_x_x__xx___xx<int> _xxx_xx__x__x_xxx_____xx(_x_x___xx__xx___x_x_xx_ session, System.Collections.Generic.List<__x_xxxx_____x_xxx__xx__> events, System.Action<int> progress)
		{
			____x_____x_x_x__xx___xx<int> result = new ____x_____x_x_x__xx___xx<int>();
			int count = 0;
			// Stays true unless the dialog is cancelled; when no event is a recurring instance no
			// question is asked and the default mode is kept.
			bool proceed = true;

			session.__x__xxx_xxxxxxxx_x_x(_x__x___xxxx__xx___xx_xx("wGTX\u0010\u0001)??\u0015\r,\u0017\u0011áåöøÒâØÐÒ·¹", "Øs\rÈ>\u001CtÏm"), Array.Empty<string>());
			_x___xxxxxx_xx_xx_xxxxx mode = _x___xxxxxx_xx_xx_xxxxx._xx_xxxx____xxxxxx__xx_x;
			System.Collections.Generic.List<__x_xxxx_____x_xxx__xx__> selected;

			if (events.Any(x => x.IsRecurringInstance))
			{
				string wholeSeriesOption = __xx_xx_x_x_xx__x___xx__.GetText(_x__x___xxxx__xx___xx_xx("(êçôôöÈÈ\u009Aøª¨¾°»ª\u0082\u009F\u0083Vayd[SI]N\u0011$:$<\u0008", ""), 0, false);
				string firstOccurrenceOption = __xx_xx_x_x_xx__x___xx__.GetText(_x__x___xxxx__xx___xx_xx("ìÖ«¨¸²\u008C\u008CÞ´\u0096gcs~cE\\qQ) <-\u0008\u0006\u00083\u000Báåæê", "\u0004¶ ÝyL"), 0, false);
				string onePerSeriesOption = __xx_xx_x_x_xx__x___xx__.GetText(_x__x___xxxx__xx___xx_xx("óÇØÙ¯£¿½ñ¥\u0085\u0095\u0095doPtsrEQ~4,>#-", "?D¬w\u009FG\"\u0092"), 0, false);
				string cancelOption = __xx_xx_x_x_xx__x___xx__.GetText(_x__x___xxxx__xx___xx_xx("j,!66\u0008\u0006\nX3ëå÷", ""), 0, false);
				string choice = _x__valleren___xx_.__x_xx_x___xxx_xx_xx_xxx(
					__xx_xx_x_x_xx__x___xx__.GetText(_x__x___xxxx__xx___xx_xx("ýÙÚÛ©¥½¿Ïº\u008A\u0095\u0088w~ztFmYSS0", "Ð¢²\u0083Z+àî"), 0, false),
					__xx_xx_x_x_xx__x___xx__.GetText(_x__x___xxxx__xx___xx_xx("¬ijkyuMO\u001F|Z*( 2\u000C\u000E=\u0002\u0012ñåãöÄúÊÕÈ¶¹»·\u0087®\u0080\u0086\u0088eeq|S", "\u00A0*¿n×ôe)\u0010"), 0, false),
					new string[] { cancelOption, wholeSeriesOption, firstOccurrenceOption, onePerSeriesOption });

				// A null answer is treated the same as choosing cancel.
				if (choice == cancelOption || choice == null)
				{
					proceed = false;
				}
				else if (choice == onePerSeriesOption)
				{
					mode = _x___xxxxxx_xx_xx_xxxxx._xxxx_xx___x___xx_x____x;
				}
				else if (choice == firstOccurrenceOption)
				{
					mode = _x___xxxxxx_xx_xx_xxxxx.__x_x_x____xxx_x_xxx__x_;
				}
			}

			selected = new System.Collections.Generic.List<__x_xxxx_____x_xxx__xx__>();
			if (proceed)
			{
				if (mode == _x___xxxxxx_xx_xx_xxxxx.__x_x_x____xxx_x_xxx__x_)
				{
					foreach (var item in events)
					{
						if (item.RecurringEventId.HasValue)
						{
							// A series item is kept only if no other item of the same series
							// starts earlier, so two items sharing the earliest start are both
							// kept.
							if (!events.Any(x => x.Id != item.Id && x.RecurringEventId == item.RecurringEventId && x.LocalStartDateTime < item.LocalStartDateTime))
							{
								selected.Add(item);
							}
						}
						else
						{
							selected.Add(item);
						}
					}

					count = selected.Count;
				}
				else if (mode == _x___xxxxxx_xx_xx_xxxxx._xxxx_xx___x___xx_x____x)
				{
					foreach (var item in events)
					{
						if (item.RecurringEventId.HasValue)
						{
							// Keeps the first item met for each series in list order, which need
							// not be the earliest one.
							if (!selected.Any(x => x.RecurringEventId == item.RecurringEventId))
							{
								selected.Add(item);
							}
						}
						else
						{
							selected.Add(item);
						}
					}

					count = selected.Count;
				}
				else
				{
					// The caller's list itself is used, not a copy. The count is the events
					// without recurrence plus one per distinct series, so 3 plain events and 4
					// items from 2 series give 5 while all 7 are processed.
					selected = events;
					var series = new System.Collections.Generic.List<__x_xxxx_____x_xxx__xx__>();
					foreach (var item in selected)
					{
						if (item.HasRecurrence && !series.Any(x => x.RecurringEventId == item.RecurringEventId))
						{
							series.Add(item);
						}
					}

					count = selected.Where(x => !x.HasRecurrence)
						.ToList()
						.Count + series.Count;
				}
			}
			else
			{
				// After a cancel, events without recurrence are still processed; only recurring
				// ones are dropped.
				selected = events.Where(x => !x.HasRecurrence)
					.ToList();
				count = selected.Count;
			}

			foreach (var item in selected)
			{
				if (item != null)
				{
					if (item.IsVirtual)
					{
						// Virtual items are addressed by series id plus start time instead of
						// their own id, so RecurringEventId must have a value here.
						_xx_x_x_x__xx__xxxxxxx(session, item.RecurringEventId.Value,
							item.LocalStartDateTime, _xx__xx____xx_x___x_.__xxx___xxxx_xxx_xxx___x,
							mode);
					}
					else
					{
						_xx_x_x_x__xx__xxxxxxx(session, item.Id, null,
							_xx__xx____xx_x___x_.__xxx___xxxx_xxx_xxx___x,
							mode);
					}

					//for progress calc
					var xProgress = (((float)(selected.IndexOf(item)) / (float)(selected.Count)) * 100);
					// The percentage uses the item's index before it is handled, so 4 items report
					// 0, 25, 50 and 75.
					progress?.Invoke((int)xProgress);
				}
			}

			// In whole-list mode this count can be lower than the number of items processed.
			result.Item = count;
			return result;
		}
	}
}
