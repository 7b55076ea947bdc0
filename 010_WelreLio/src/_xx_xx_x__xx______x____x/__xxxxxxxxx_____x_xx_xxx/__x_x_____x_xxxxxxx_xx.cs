/*
 * Runs a background polling loop that looks for sync work every five seconds and hands it to the
 * scheduler. Start works only once, and stop only sets a flag that the loop and both check methods
 * read between items. Each pass first checks contexts, limited by their last sync time, their
 * recent activity and a check on the job side. For each context it either schedules the context's
 * job or raises a warning that repeats only after a set interval. When asked, the pass then checks
 * jobs built from eligible store entries. Only the loop's worker uses the warning timestamps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace WelreLio._xx_xx_x__xx______x____x.__xxxxxxxxx_____x_xx_xxx
{
	public sealed class __x_x_____x_xxxxxxx_xx
	{
		private static readonly WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.ILogger Log = WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x._xx_x_x__xxx____x_x__.GetLogger(Unscramble("Rs:}wwa$/??\u001B ,(=#!-0+4i`pnnjddl*<)76)?:eyurv3?985tpu\u001A\u0012", "¦\u0005É¶É\u001B\u001Ad"));

		/// <summary>
		/// A context whose last recorded activity is more recent than this is left for a later
		/// pass.
		/// </summary>
		private static readonly TimeSpan ActivityQuietPeriod = TimeSpan.FromMinutes(1.0);

		private static readonly TimeSpan ContextSyncInterval = TimeSpan.FromMinutes(5.0);

		private static readonly TimeSpan JobSyncInterval = TimeSpan.FromMinutes(1.0);

		private static readonly TimeSpan PollInterval = TimeSpan.FromSeconds(5.0);

		/// <summary>
		/// A warning for the same context key is repeated only after more than this much time has
		/// passed since the last one.
		/// </summary>
		private static readonly TimeSpan WarningRepeatInterval = TimeSpan.FromMinutes(2.0);

		private bool started;

		private bool stopRequested;

		private readonly _____xxxx_xxxx___x_x_x__ store;

		private readonly _x_x_x_x____x_xxx_xxx___ syncState;

		private readonly ___xx_x_xxx____xxxxx_x_x scheduler;

		private readonly _xx_x_xxxx_xxxx__xx____ jobFactory;

		/// <summary>
		/// Maps a context key to the UTC time of its last warning. An entry exists only while the
		/// context keeps failing the count check, and it is removed once that context is scheduled
		/// again.
		/// </summary>
		private readonly Dictionary<string, DateTime> lastWarnings = new Dictionary<string, DateTime>();

		private readonly WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xxxx___x_x_x_xxxx__xx_._x_x__xx_xx_x_x___x__x_ activityTracker;

		private readonly WelreLio._xxxx__x__xxx_xx_xx_x_x_._____x_xxxx__xxxxx__x__x settings;

		private readonly WelreLio._xxxx__x__xxx_xx_xx_x_x_._xxx_xxx_x____x___x_x_xx notifier;

		public __x_x_____x_xxxxxxx_xx(_____xxxx_xxxx___x_x_x__ store, _x_x_x_x____x_xxx_xxx___ syncState, WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xxxx___x_x_x_xxxx__xx_._x_x__xx_xx_x_x___x__x_ activityTracker, ___xx_x_xxx____xxxxx_x_x scheduler, WelreLio._xxxx__x__xxx_xx_xx_x_x_._____x_xxxx__xxxxx__x__x settings, _xx_x_xxxx_xxxx__xx____ jobFactory, WelreLio._xxxx__x__xxx_xx_xx_x_x_._xxx_xxx_x____x___x_x_xx notifier)
		{
			this.store = store;
			this.syncState = syncState;
			this.activityTracker = activityTracker;
			this.scheduler = scheduler;
			this.settings = settings;
			this.jobFactory = jobFactory;
			this.notifier = notifier;
		}

		/// <summary>
		/// Only sets the flag. The loop finishes its current item, and the worker may still sleep
		/// up to PollInterval before it exits. If this is called before start, the loop exits at
		/// once. The loop cannot be restarted, because started is never cleared.
		/// </summary>
		public void ________x_xx_x_x____()
		{
			stopRequested = true;
		}

		/// <summary>
		/// Every call after the first returns at once, so a second call with a different
		/// includeJobs has no effect.
		/// </summary>
		public void __xx__x_______xxx_x___x(bool includeJobs)
		{
			if (started)
			{
				return;
			}
			started = true;
			Task.Run(delegate
			{
				while (!stopRequested)
				{
					// An exception from either check ends the current pass early and is logged.
					// The loop then carries on after the usual sleep.
					try
					{
						CheckContexts();
						if (includeJobs)
						{
							CheckJobs();
						}
					}
					catch (Exception ex)
					{
						Log._____xx___xx_x_x_xx_x_x_(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(Unscramble("1\u0003áìàã÷ÊÂ\u0093Ù\u00A0½¨¾©Ä\u009C\u009A\u0090mm/foKHWJ3. 2|\u0002\u001F\u0005\u0017Rõôúø\u0082ËÂÖ×«¿éú", "\u0080Ì\u001E\t9*òS") + ex), 72);
					}
					Thread.Sleep(PollInterval);
				}
			});
		}

		private void CheckContexts()
		{
			foreach (WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_x______x_x__xx_xxx__ item in store._x__x_____xx_x______x__x)
			{
				if (stopRequested)
				{
					break;
				}
				// Only the first job that syncState reports for this context is considered. If
				// there is none, job is null and the context is skipped.
				_________x__x__xx__x_x_x job = syncState.__xxxx___x_____x_xxx_xx_(item).FirstOrDefault()?._x_x___xx__x__x__xxx__x;
				if (job == null || job._____x__x_x_x_x_x__xx != __x____x___x_xxxx_x__x.___xxx_x_xxxx__x___xxx__)
				{
					continue;
				}
				DateTime? lastSync = syncState._xxx_x_xx_xx____x____xxx(item);
				// Skips contexts synced within the last five minutes. A context with no recorded
				// sync goes on to the next test.
				if (lastSync.HasValue && DateTime.UtcNow - lastSync.Value < ContextSyncInterval)
				{
					continue;
				}
				// For example, with activity 40 seconds ago the context waits. At 70 seconds it
				// passes this test if the job's check also returns true.
				if (DateTime.UtcNow - activityTracker._xx_x_x_x_xxx_____x_x(item) < ActivityQuietPeriod || !job.__xxxxx___x_x_x__xxx___._x______xxxx_x____xxxxxx())
				{
					continue;
				}
				// Single expects exactly one entry matching both keys. Zero or several matches
				// throw, which ends this pass through the loop's catch.
				WelreLio._xx_xx_x__xx______x____x._x__x_x_xxxxx___x_xxxxxx.___xx____x__xx__xxxxxxxx obj = store.__x_x_x____x__xxx_xxx__x.Single((WelreLio._xx_xx_x__xx______x____x._x__x_x_xxxxx___x_xxxxxx.___xx____x__xx__xxxxxxxx entry) => entry._x___x_____x_xxx_xxx___x == item.__xxx_xxxx_x_x_xxxxxxxx && entry._xx__x_xx_xxxxxx__x == item.__x_xx_x__xx__xxxxxx___x);
				// Below 5, the context is scheduled and any earlier warning is forgotten, so a
				// later failure warns straight away again.
				if (obj._xxxxx_x__xxxxx_xx_xxxx < 5)
				{
					if (lastWarnings.ContainsKey(item.__xx_x__x_xxx_x_xxx_xx_x))
					{
						lastWarnings.Remove(item.__xx_x__x_xxx_x_xxx_xx_x);
					}
					scheduler._xx_x_xxx_xx__xxx___x_x_(job, value: true, settings._x_xxx___xx__xxx___);
					continue;
				}
				// The first failure warns and records the time. For a warning at T, nothing
				// happens at T+1 min, and the next warning with a new timestamp comes on the first
				// pass after T+2 min.
				if (lastWarnings.ContainsKey(item.__xx_x__x_xxx_x_xxx_xx_x))
				{
					if (DateTime.UtcNow - lastWarnings[item.__xx_x__x_xxx_x_xxx_xx_x] > WarningRepeatInterval)
					{
						Log._xxxxxxx__xxxxxxx____xx(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(Unscramble("WtL]YYK,\"4z\u0015\u0007O\u0005\u0016íû²øÕÓÁ\u0098Ïº¤²ø¹\u0089\u009FÔ¹qkxv?", "Ar#=£}\u001EÙ¯") + item.__xxx_xxxx_x_x_xxxxxxxx + Unscramble("", "Åeï\u009FiâÙ¹\u0003") + item.__x_xx_x__xx__xxxxxx___x), 120);
						notifier._xxx______xxx_____xxxxx_(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x__x_xx___xx_xxx_xx__xx._xxx_xxxxxxx_x_x_____x_(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Unscramble("Öõýù\u008FûÄßÍ´¢¼¾¡\u0092\u009A\u009A¯}eq", "\u00927ÍínÈ"), 0, false), item.__xxx_xxxx_x_x_xxxxxxxx, item.__x_xx_x__xx__xxxxxx___x, WelreLio._xxxx__x__xxx_xx_xx_x_x_._x__x_xx___xx_xxx_xx__xx._x_xx_xxxxx_x_x__x_____x.Error, WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_x___xxxx__xx____xx_x_.None));
						lastWarnings[item.__xx_x__x_xxx_x_xxx_xx_x] = DateTime.UtcNow;
					}
				}
				else
				{
					Log._xxxxxxx__xxxxxxx____xx(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(Unscramble("ÀñÈØßßÓ£ë³¬\u0094\u0088Ã\u0086\u0085jh2\u007FOU\u000EwN\"#?x", "") + item.__xxx_xxxx_x_x_xxxxxxxx + Unscramble("\"fv7KVIA\u001A", "öÝ2úñj\u0018") + item.__x_xx_x__xx__xxxxxx___x), 129);
					notifier._xxx______xxx_____xxxxx_(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x__x_xx___xx_xxx_xx__xx._xxx_xxxxxxx_x_x_____x_(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Unscramble("ßêôÂ\u0086üÝÔ´»»·\u0087¦\u009B\u0081\u0093Wr|z", "VtûÅzWò·"), 0, false), item.__xxx_xxxx_x_x_xxxxxxxx, item.__x_xx_x__xx__xxxxxx___x, WelreLio._xxxx__x__xxx_xx_xx_x_x_._x__x_xx___xx_xxx_xx__xx._x_xx_xxxxx_x_x__x_____x.Error, WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_x___xxxx__xx____xx_x_.None));
					lastWarnings.Add(item.__xx_x__x_xxx_x_xxx_xx_x, DateTime.UtcNow);
				}
			}
		}

		private void CheckJobs()
		{
			// Only entries with the given status whose flag is true are considered.
			foreach (WelreLio._xx_xx_x__xx______x____x._x__x_x_xxxxx___x_xxxxxx._xx_xx__x_x__x_xx_x___ item in store._xx_x_x_x___xx___xx_xx__.Where((WelreLio._xx_xx_x__xx______x____x._x__x_x_xxxxx___x_xxxxxx._xx_xx__x_x__x_xx_x___ candidate) => candidate._xx_x_x_x__x_x_xx_x__xx_ == WelreLio._xx_xx_x__xx______x____x._x__x_x_xxxxx___x_xxxxxx._x_x_x___x_x_xx__xx_.__x__xxx_x_____xx_x_xx__ && candidate._x___x_x__xxx___x_xxx_x_))
			{
				if (stopRequested)
				{
					break;
				}
				_________x__x__xx__x_x_x job = jobFactory.__xx___xx__x__x__xx_xx(item._x_x_____xx______x_____);
				DateTime? lastSync = syncState._xxx_x_xx_xx____x____xxx(job._xx_______xx_x____xx_xxx);
				// Uses the same sync-age rule as contexts, but with a one-minute window. Jobs have
				// no activity or warning handling.
				if (lastSync.HasValue && DateTime.UtcNow - lastSync.Value < JobSyncInterval)
				{
					continue;
				}
				if (job.__xxxxx___x_x_x__xxx___._x______xxxx_x____xxxxxx())
				{
					scheduler._xx_x_xxx_xx__xxx___x_x_(job, true, false);
				}
			}
		}

		/// <summary>
		/// Each character is XORed with (seed + i*7) % 255, where seed is the sum of the first four
		/// key characters cut to 16 bits. For a seed of 300 the masks are 45, 52, 59 and so on.
		/// Since XOR undoes itself, the same key turns the result back. The key needs at least four
		/// characters, only those four matter, and the output has the same length as value.
		/// </summary>
		private static string Unscramble(string value, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = value.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
			}
			return new string(chars);
		}
	}
}
