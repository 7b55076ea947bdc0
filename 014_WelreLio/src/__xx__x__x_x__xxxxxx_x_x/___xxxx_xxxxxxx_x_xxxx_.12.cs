/*
 * Applies one shared operation to a list of calendar events and reports how many were counted.
 * When any event is a recurring instance, it first asks the user to pick one of four option
 * strings, which sets a scope value and whether recurring events take part. The scope then decides
 * which events become targets: the earliest instance per series, the first instance per series in
 * list order, or every event. Each target is passed with that scope to ______x__xx__x__xxxxx_, and
 * progressCallback receives a percentage after each one.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace WelreLio.__xx__x__x_x__xxxxxx_x_x
{
	public partial class ___xxxx_xxxxxxx_x_xxxx_
	{
		public _x_xxx_x_x_x__xx_xx__xx_._xx_xx_x_x_x_xx_x__x____<int> ProcessCalendarEvents(__x_xx_x__x_xx_x__x__xx_ context,
																																																																List<__x_xxxxx____xxxx_x_xx_._xxx____xxx_xxxxxx_xxx_> events,
																																																																Action<int> progressCallback)
		{
			_x_xxx_x_x_x__xx_xx__xx_._xx_xx_x_x_x_xx_x__x____<int> result = new _x_xxx_x_x_x__xx_xx__xx_._xx_xx_x_x_x_xx_x__x____<int>();
			int count = 0;
			// Stays true unless the prompt returns the cancel option or null; false limits the run
			// to events without recurrence.
			bool includeRecurring = true;

			context._xxx__x_x_xxxx___xxxxx_x(
				_xx_xx_xxxxxx_xxx___x(
					"¦\u0094ff>S{IIG_\u0002)#33\0\n\0<öâàáï",
					"«\u0008\u001D#"),
				System.Array.Empty<string>());
			// Default scope, kept when no prompt is shown or the user picks neither the following
			// nor the series option; it leads to the final else branch below.
			__x_xxxxx____xxxx_x_xx_._x_xxxxx_xx_xx__xxxxx_xx scope = __x_xxxxx____xxxx_x_xx_._x_xxxxx_xx_xx__xxxxx_xx.__x__x__x__xx__x_xxx_x_x;
			List<__x_xxxxx____xxxx_x_xx_._xxx____xxx_xxxxxx_xxx_> targets;
			// The prompt is shown only when at least one event is a recurring instance.
			if (events.Any(item => item.IsRecurringInstance))
			{
				string thisOnlyOption = _xxx__x__x__x_x_xx_x_x__.GetText(
					_xx_xx_xxxxxx_xxx___x(
						"Þc`aggkgjôú¿ÚÔÛÙÄÏÈâúõõõïëì½àâäåêêá½÷÷öøùýöýøùûøøöüúþùÊ¿Éä\u00ADÌ¸ÞÅµÑÅ±´ÐºÛõáçóçäàÿ \u001B\u00070\u0014\u0014\u00118;8545",
						"\u0097\u00ADÞ<øÅ"),
					0,
					false);

				string followingOption = _xxx__x__x__x_x_xx_x_x__.GetText(
					_xx_xx_xxxxxx_xxx___x(
						"\u0016 =22\u000C\u0002\u0016TÂàîøúÁêÞÕ\u0086¨¢¹³\u0094\u0083\u009F\u009FEqk{hP",
						"Â\u00A0tj´6Ç"),
					0,
					false);
				string seriesOption = _xxx__x__x__x_x_xx_x_x__.GetText(
					_xx_xx_xxxxxx_xxx___x("LVX\u0010&\u00182;\u0004øû\u001D\u000E\u001C\u0018\u0010\u001A\u001C\u0011",
					"qxu\u00A0ÂÓS·úyÍ³"),
					0,
					false);
				string cancelOption = _xxx__x__x__x_x_xx_x_x__.GetText(
					_xx_xx_xxxxxx_xxx___x("}YZ[)%=?O&\0\u0018\u0018",
					"y;\u000Fe6\u0091aG²W²"),
					0,
					false);

				string choice = _x_xxxx__xxxx_______x_x_.__xxx__x__xxxxxxx______x(
					_xxx__x__x__x_x_xx_x_x__.GetText(_xx_xx_xxxxxx_xxx___x("\u0000!¯¨¯©¥§¥óïììôðòúÃáãàê¼¹",
					"}ü×¯~\u0083¼Þ"),
					0,
					false),
					_xxx__x__x__x_x_xx_x_x__.GetText(_xx_xx_xxxxxx_xxx___x("ê¬¡¶¶\u0088\u0086\u008AØ¹``vnHFH{H(?;)\u000C\u0002<\u0010\u001FöøãññÁäÚÈ¶¨¾´»\u0096",
					"9\\8²ÈÆÍÏËÉÑÓÕ×ºßÝ\u009AÎÏÛ\u009FÁÇ³ÐÒÑÞ"),
					0,
					false),
					new string[]
					{
						cancelOption,
						thisOnlyOption,
						followingOption,
						seriesOption
					});

				// Options are told apart by string equality, so two options with identical text
				// would be treated as the first one tested.
				if (choice == cancelOption || choice == null)
				{
					includeRecurring = false;
				}
				else
				{
					if (choice == seriesOption)
					{
						scope = __x_xxxxx____xxxx_x_xx_._x_xxxxx_xx_xx__xxxxx_xx.____x_xx_____xx_xxx_x_x;
					}
					else if (choice == followingOption)
					{
						scope = __x_xxxxx____xxxx_x_xx_._x_xxxxx_xx_xx__xxxxx_xx.___xxx__x__x_xxxxxx___x;
					}
				}
			}

			targets = new List<__x_xxxxx____xxxx_x_xx_._xxx____xxx_xxxxxx_xxx_>();

			if (includeRecurring)
			{
				if (scope == __x_xxxxx____xxxx_x_xx_._x_xxxxx_xx_xx__xxxxx_xx.___xxx__x__x_xxxxxx___x)
				{
					foreach (__x_xxxxx____xxxx_x_xx_._xxx____xxx_xxxxxx_xxx_ calendarEvent in events)
					{
						if (calendarEvent.RecurringEventId != null)
						{
							// Keeps an instance only if no other event of the same series starts
							// strictly earlier. For example, with starts on the 1st, 8th and 15th
							// only the 1st is kept. Two instances sharing the earliest start are
							// both kept.
							if (!events.Any(
								item =>
									(item.Id != calendarEvent.Id) &&
									(item.RecurringEventId == calendarEvent.RecurringEventId) &&
									(item.LocalStartDateTime < calendarEvent.LocalStartDateTime)
								))
							{
								targets.Add(calendarEvent);
							}
						}
						else
						{
							targets.Add(calendarEvent);
						}
					}

					count = targets.Count;
				}
				else if (scope == __x_xxxxx____xxxx_x_xx_._x_xxxxx_xx_xx__xxxxx_xx.____x_xx_____xx_xxx_x_x)
				{
					foreach (__x_xxxxx____xxxx_x_xx_._xxx____xxx_xxxxxx_xxx_ calendarEvent in events)
					{
						if (calendarEvent.RecurringEventId != null)
						{
							// Keeps the first event met in list order for each RecurringEventId,
							// whatever its start time.
							if (!targets.Any(
								item =>
								(item.RecurringEventId == calendarEvent.RecurringEventId)
								))
							{
								targets.Add(calendarEvent);
							}
						}
						else
						{
							targets.Add(calendarEvent);
						}
					}

					count = targets.Count;
				}
				else
				{
					// targets now refers to the same list as events, so every event is processed.
					targets = events;

					List<__x_xxxxx____xxxx_x_xx_._xxx____xxx_xxxxxx_xxx_> seriesEvents = new List<__x_xxxxx____xxxx_x_xx_._xxx____xxx_xxxxxx_xxx_>();

					foreach (__x_xxxxx____xxxx_x_xx_._xxx____xxx_xxxxxx_xxx_ calendarEvent in targets)
					{
						if (calendarEvent.HasRecurrence && !seriesEvents.Any(
							item =>
							(item.RecurringEventId == calendarEvent.RecurringEventId)
							))
						{
							seriesEvents.Add(calendarEvent);
						}
					}

					// The count is events without recurrence plus one per distinct
					// RecurringEventId among those with recurrence. For example, 2 single events
					// and 3 instances of one series give 3, although 5 events are processed.
					count = targets.Where(
						item =>
						!item.HasRecurrence
						).ToList().Count + seriesEvents.Count;

				}
			}
			else
			{
				// After a cancel, events with HasRecurrence are dropped and only the rest are
				// processed and counted.
				targets = events.Where(
					item =>
					!item.HasRecurrence
					).ToList();

				count = targets.Count;
			}

			foreach (__x_xxxxx____xxxx_x_xx_._xxx____xxx_xxxxxx_xxx_ item in targets)
			{
				if (item != null)
				{
					// Virtual items are addressed by their series id and start time; the others by
					// their own Id, with no time.
					if (item.IsVirtual)
					{
						______x__xx__x__xxxxx_(
							context,
							item.RecurringEventId.Value,
							item.LocalStartDateTime,
							__x_xxxxx____xxxx_x_xx_.__xx_x_x_xxxx___xx_xx__x._xx_x____x_x___xx_x_xx_,
							scope
							);
					}
					else
					{
						______x__xx__x__xxxxx_(
															context,
															item.Id,
															null,
															__x_xxxxx____xxxx_x_xx_.__xx_x_x_xxxx___xx_xx__x._xx_x____x_x___xx_x_xx_,
															scope
															);
					}
					// The index is read before the increment, so for 4 targets the reports are 0,
					// 25, 50 and 75.
					float progress = ((float) targets.IndexOf(item) / (float) targets.Count) * 100;

					progressCallback?.Invoke((int) progress);
				}
			}

			// count is fixed before the loop runs, so it reflects the scope's counting rule, not
			// the number of calls made.
			result.Item = count;

			return result;
		}
	}
}
