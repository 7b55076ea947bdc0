/*
 * Records what changed for one owner and announces changes through static events. A ChangeSet is
 * built through Create and fluent methods that set flags, add target ids or add ChangeEntry values
 * to four sets, and HasChanges reports whether anything was recorded. ChangeEntry compares by Id
 * alone, so each set holds at most one entry per id, and the IsDeep value of the first entry added
 * is the one kept. CoreEvents exposes three static events that its Raise methods fire with a null
 * sender.
 */
using System;
using System.Collections.Generic;
using WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_;

namespace WelreLio._____x__x__x__xxx_______ {
	public struct ChangeEntry {
		public Guid Id { get; }
		public Boolean IsDeep { get; }
		public ChangeEntry(Guid id, Boolean isDeep = false) {
			Id = id;
			IsDeep = isDeep;
		}

		/// <summary>
		/// Equality ignores IsDeep and casts the argument to ChangeEntry, so an argument of any
		/// other type fails the cast.
		/// </summary>
		public override bool Equals(object other) {
			return Id == ((ChangeEntry) other).Id;
		}

		public override int GetHashCode() {
			return Id.GetHashCode();
		}
	}
	public static class CoreEvents {
		/// <summary>
		/// Static events keep their subscribers for the life of the process unless they are
		/// removed. The Raise methods below do nothing when no handler is attached, and handlers
		/// run synchronously on the raising thread.
		/// </summary>
		public static event EventHandler Notified = null;
		public static event EventHandler<_x___x____xx______x_x__> ItemNotified = null;
		public static event EventHandler<_x_xxx_xxx___x_xx_xx___> StatusNotified = null;
		public static void RaiseNotified() {
			Notified?.Invoke(null, EventArgs.Empty);
		}

		public static void RaiseItemNotified(_x___x____xx______x_x__ args) {
			ItemNotified?.Invoke(null, args);
		}

		public static void RaiseStatusNotified(_x_xxx_xxx___x_xx_xx___ args) {
			StatusNotified?.Invoke(null, args);
		}
	}
	public sealed class ChangeSet {
		public ___xxxx___x___x__x_xx___ Origin { get; }
		public Guid OwnerId { get; }
		public Boolean FlagA { get; private set; }
		public Boolean FlagB { get; private set; }
		public Boolean AllTargets { get; private set; }
		/// <summary>
		/// True when at least one id was targeted or AllTargets was set, even if targetIds is
		/// empty.
		/// </summary>
		public Boolean HasTargets { get { return targetIds.Count > 0 || AllTargets; } }
		public Boolean TargetsForced { get; private set; }
		public Boolean IsTargeted(Guid id) { return AllTargets || targetIds.Contains(id); }
		/// <summary>
		/// Returns a copy, so changes made by callers do not affect targetIds.
		/// </summary>
		public HashSet<Guid> TargetIds { get { return new HashSet<Guid>(targetIds); } }
		public Boolean FlagC { get; private set; }
		public Boolean FlagD { get; private set; }
		public Boolean FlagE { get; private set; }
		public Boolean FlagF { get; private set; }
		public Boolean FlagG { get; private set; }
		public HashSet<ChangeEntry> PrimaryEntries { get; } = new HashSet<ChangeEntry>();
		public HashSet<ChangeEntry> SecondaryEntries { get; } = new HashSet<ChangeEntry>();
		public HashSet<ChangeEntry> TargetedEntries { get; } = new HashSet<ChangeEntry>();
		public HashSet<ChangeEntry> OtherEntries { get; } = new HashSet<ChangeEntry>();

		readonly HashSet<Guid> targetIds = new HashSet<Guid>();

		/// <summary>
		/// Private, so instances come only from the Create overloads.
		/// </summary>
		private ChangeSet(Guid ownerId, ___xxxx___x___x__x_xx___ origin) {
			OwnerId = ownerId;
			Origin = origin;
		}

		/// <summary>
		/// Any single flag, any target or any non-empty entry set is enough. TargetsForced is not
		/// checked on its own, but every path that sets it also makes HasTargets true.
		/// </summary>
		public Boolean HasChanges() {
			return FlagG || FlagB ||
					HasTargets || FlagC ||
					FlagD || FlagE ||
					FlagF || FlagA || PrimaryEntries.Count > 0 ||
					SecondaryEntries.Count > 0 || TargetedEntries.Count > 0 || OtherEntries.Count > 0;
		}

		/// <summary>
		/// Each recognised item type adds a deep entry to one set. The first case also sets
		/// AllTargets and resets TargetsForced to false, and types matching no case are ignored.
		/// </summary>
		public void AddItem(____x_xx_xx_x____x______ item) {
			switch(item.Type) {
			case ____x_xx_xx_x____x______._x____xxxx__x_x_x_xxx__.__xx___x___x_xxxxxxx___x:
				TargetedEntries.Add(new ChangeEntry(item.Id, true));
				AddTarget(null, false);
				break;
			case ____x_xx_xx_x____x______._x____xxxx__x_x_x_xxx__._x_x__x_xx__xx_x_xxxxxx_:
				SecondaryEntries.Add(new ChangeEntry(item.Id, true));
				break;
			case ____x_xx_xx_x____x______._x____xxxx__x_x_x_xxx__._x__xxx_x____x__xx_____x:
				PrimaryEntries.Add(new ChangeEntry(item.Id, true));
				break;
			}
		}

		/// <summary>
		/// Uses a fixed origin value when none is given.
		/// </summary>
		public static ChangeSet Create(Guid ownerId) { return new ChangeSet(ownerId,___xxxx___x___x__x_xx___._xxx_x__xx_xx_x__x); }
		public static ChangeSet Create(Guid ownerId, ___xxxx___x___x__x_xx___ origin) { return new ChangeSet(ownerId,origin); }
		public ChangeSet SetFlagB() { FlagB = true; return this; }

		public ChangeSet SetFlagF() { FlagF = true; return this; }

		/// <summary>
		/// A null id sets AllTargets instead of adding an id. TargetsForced takes the value from
		/// the latest call, so AddTarget(x, true) followed by AddTargeted(y) leaves it false.
		/// </summary>
		public ChangeSet AddTarget(Guid? id, Boolean force) {
			if(id == null) {
				AllTargets = true;
			} else {
				targetIds.Add(id.Value);
			}
			TargetsForced = force;
			return this;
		}

		public ChangeSet SetFlagC() { FlagC = true; return this; }

		public ChangeSet SetFlagD() { FlagD = true; return this; }

		public ChangeSet SetFlagE() { FlagE = true; return this; }

		public ChangeSet SetFlagG() { FlagG = true; return this; }

		public ChangeSet SetFlagA() { FlagA = true; return this; }

		/// <summary>
		/// Adding an id that is already present leaves the existing entry unchanged, because
		/// equality uses Id only; AddPrimary(a) followed by AddPrimaryDeep(a) keeps IsDeep false.
		/// </summary>
		public ChangeSet AddPrimary(params Guid[] ids) {
			foreach(Guid id in ids) {
				PrimaryEntries.Add(new ChangeEntry(id));
			}
			return this;
		}

		public ChangeSet AddPrimaryDeep(params Guid[] ids) {
			foreach(Guid id in ids) {
				PrimaryEntries.Add(new ChangeEntry(id, true));
			}
			return this;
		}

		public ChangeSet AddSecondary(params Guid[] ids) {
			foreach(Guid id in ids) {
				SecondaryEntries.Add(new ChangeEntry(id));
			}
			return this;
		}

		public ChangeSet AddSecondaryDeep(params Guid[] ids) {
			foreach(Guid id in ids) {
				SecondaryEntries.Add(new ChangeEntry(id, true));
			}
			return this;
		}

		/// <summary>
		/// Besides recording the entries, marks all targets through AddTarget(null, false), which
		/// also clears TargetsForced.
		/// </summary>
		public ChangeSet AddTargeted(params Guid[] ids) {
			foreach(Guid id in ids) {
				TargetedEntries.Add(new ChangeEntry(id));
			}
			AddTarget(null, false);
			return this;
		}

		public ChangeSet AddTargetedDeep(params Guid[] ids) {
			foreach(Guid id in ids) {
				TargetedEntries.Add(new ChangeEntry(id, true));
			}
			AddTarget(null, false);
			return this;
		}

		/// <summary>
		/// Follows the same pattern as the primary and secondary methods, for the fourth set, and
		/// never touches the targets.
		/// </summary>
		public ChangeSet AddOther(params Guid[] ids) {
			foreach(Guid id in ids) {
				OtherEntries.Add(new ChangeEntry(id, false));
			}
			return this;
		}

		public ChangeSet AddOtherDeep(params Guid[] ids) {
			foreach(Guid id in ids) {
				OtherEntries.Add(new ChangeEntry(id, true));
			}
			return this;
		}
	}
}
