/*
 * Describes a unit of deferred work. Factory methods stamp each task with a fresh Id, a
 * description, a delay, the work and the target, source or item ids that the chosen Kind uses.
 * Matches later decides whether a task belongs to a given item, target or source. Progress starts
 * at -1, so a new task counts as not running until Progress is set to a value from 0 to 99.
 */
using System;
using static WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_;

namespace WelreLio.___xx_xxx_________xx_x__
{
	public class BackgroundTask
	{
		public enum DelayLevel
		{
			None,
			Minimal,
			Short,
			Medium,
			Long
		}
		/// <summary>
		/// Backing value for the write-only Delay property; nothing here reads it back.
		/// </summary>
		private DelayLevel _delayLevel;

		public Guid Id { get; set; }
		public Guid TargetId { get; set; }
		public Guid SourceId { get; set; }
		public Guid ItemId { get; set; }
		public _______xxxx_xx_____xxx__ Kind { get; set; }
		public string Description { get; set; }
		public int Progress { get; set; }
		/// <summary>
		/// Write-only: each level becomes a millisecond count, for example Short gives 500 and Long
		/// gives 3000, and a value outside the five levels keeps the default of 1 ms.
		/// </summary>
		public DelayLevel Delay {
			set
			{
				_delayLevel = value;
				int milliseconds = 1;
				switch (_delayLevel)
				{
					case DelayLevel.None: milliseconds = 0; break;
					case DelayLevel.Minimal: milliseconds = 1; break;
					case DelayLevel.Short: milliseconds = 500; break;
					case DelayLevel.Medium: milliseconds = 2000; break;
					case DelayLevel.Long: milliseconds = 3000; break;
				}
				DelayMilliseconds = milliseconds;
			}
		}
		/// <summary>
		/// Stays 0 until Delay is set; every factory method sets it through Initialize.
		/// </summary>
		public int DelayMilliseconds { get; private set; }
		/// <summary>
		/// True only for Progress 0 through 99, so both the initial -1 and a finished 100 count as
		/// not running.
		/// </summary>
		public bool IsRunning => Progress > -1 && Progress < 100;

		public BackgroundTask()
		{
			Progress = -1;
		}

		public _____xxxx_x_x_xx__xxx Work { get; set; }
		public int Counter { get; set; }
		public _____xxxx_x_x_xx__xxx FollowUp { get; set; }

		public bool Matches(Guid itemId, Guid? targetId, Guid? sourceId, _______xxxx_xx_____xxx__? requiredKind)
			=> Matches(this, itemId, targetId, sourceId, requiredKind);

		public static BackgroundTask CreateGeneral(string description, DelayLevel delay, _____xxxx_x_x_xx__xxx work)
			=> Initialize(new BackgroundTask() { Kind = _______xxxx_xx_____xxx__._xxx___xxx__x_xxx_x___x }, description, delay, work);

		public static BackgroundTask CreateForTarget(string description, Guid targetId, DelayLevel delay, _____xxxx_x_x_xx__xxx work)
			=> Initialize(new BackgroundTask() { Kind = _______xxxx_xx_____xxx__.__xx_xx___xxx_x_x__x__, TargetId = targetId }, description, delay, work);

		public static BackgroundTask CreateSecondaryForTarget(string description, Guid targetId, DelayLevel delay, _____xxxx_x_x_xx__xxx work)
			=> Initialize(new BackgroundTask() { Kind = _______xxxx_xx_____xxx__.__x__x__x____xx__xx_xx_x, TargetId = targetId }, description, delay, work);

		public static BackgroundTask CreateForSourceItem(string description, Guid sourceId, Guid itemId, DelayLevel delay, _____xxxx_x_x_xx__xxx work)
			=> Initialize(new BackgroundTask() { Kind = _______xxxx_xx_____xxx__._x_________xxxx___x_x, SourceId = sourceId, ItemId = itemId }, description, delay, work);

		public static BackgroundTask CreateForItem(string description, Guid itemId, DelayLevel delay, _____xxxx_x_x_xx__xxx work)
			=> Initialize(new BackgroundTask() { Kind = _______xxxx_xx_____xxx__._xxxx_x_xx_xxx_x__x____, ItemId = itemId }, description, delay, work);

		/// <summary>
		/// Shared by all factory methods after they set Kind and the kind-specific ids; each call
		/// gives the task a new random Id.
		/// </summary>
		private static BackgroundTask Initialize(BackgroundTask task, string description, DelayLevel delay, _____xxxx_x_x_xx__xxx work)
		{
			task.Id = System.Guid.NewGuid();
			task.Description = description;
			task.Delay = delay;
			task.Work = work;

			return task;
		}

		/// <summary>
		/// A required kind that differs leaves the result false. Otherwise a general-kind task
		/// matches any query, and every other kind compares only its own ids. Example: an item-kind
		/// task with ItemId X matches (X, null, null, null), while a target-kind task never matches
		/// a null targetId, because a Guid compared with a null Guid? is false.
		/// </summary>
		public static bool Matches(BackgroundTask task, Guid itemId, Guid? targetId, Guid? sourceId, _______xxxx_xx_____xxx__? requiredKind) {
			bool matches = false;
			if (requiredKind.HasValue && task.Kind != requiredKind) {}
			else if (task.Kind == _______xxxx_xx_____xxx__._xxx___xxx__x_xxx_x___x) {
				matches = true;
			}
			else if (task.Kind == _______xxxx_xx_____xxx__.__xx_xx___xxx_x_x__x__ && task.TargetId == targetId) {
				matches = true;
			}
			else if (task.Kind == _______xxxx_xx_____xxx__._x_________xxxx___x_x && task.SourceId == sourceId && task.ItemId == itemId) {
				matches = true;
			}
			else if (task.Kind == _______xxxx_xx_____xxx__._xxxx_x_xx_xxx_x__x____ && task.ItemId == itemId) {
				matches = true;
			}
			else if (task.Kind == _______xxxx_xx_____xxx__.__x__x__x____xx__xx_xx_x && task.TargetId == targetId) {
				matches = true;
			}
			return matches;
		}
	}
}
