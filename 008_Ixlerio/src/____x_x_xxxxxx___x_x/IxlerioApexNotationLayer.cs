/*
 * Keeps one record per ApexRls entry, whose depth counts how many open ancestors cover that entry,
 * and schedules a release for each entry whose coverage changes. PenDown and PenUp walk an entry's
 * deeper descendants, adjust their cover counts and pass each entry that becomes newly covered or
 * uncovered to UpdateApexCallback. That method either releases the entry at once or records a
 * release time, which the tick handler polls. Handlers for ApexRls events insert or remove
 * records, or close open branches. Csm separately counts presses per key.
 */
using System.Collections.Generic;
using System;
using IxlerioElectronNetCore.Common;
using Ixlerio.___xx__x_x___xxx_x___xx_;
using Ixlerio.___xx__x_x___xxx_x___xx_.Common;
using Ixlerio.______x___xxxxxxx____xx_x_.Common;
using Ixlerio.______xx___xx___x___xx;
using Ixlerio.____x__xxx__xxx_x____x_;
using Ixlerio.__x___x_xx_x_x_xxxx_xxx_;
using Ixlerio.__x___x_xx_x_x_xxxx_xxx_.Common;

namespace Ixlerio.____x_x_xxxxxx___x_x
{
	public partial class ApexRls
	{
		private partial class __x__x_xx_x___xx__xx___
		{
			/// <summary>
			/// A new change record starts as Pending, whatever its kind, index and count.
			/// </summary>
			public __x__x_xx_x___xx__xx___(ApexRls.ChangeKind kind, int index, int count)
			{
				___xxxx__xxxxxx_x____x__ = kind;
				_x_xxx__xx_xxxxxxxx_xxxx = index;
				__xx___x____xxxxx_x_x___ = count;
				_x__xxx_xx_x_x___x______ = ApexRls.ChangeStatus.Pending;
			}
		}

		private class PendingOperation
		{
			public ApexRls.OperationKind operation;
			public int first;
			public int index;
			public PendingOperation(ApexRls.OperationKind operation, int first, int index)
			{
				this.operation = operation;
				this.first = first;
				this.index = index;
			}
		}

		private enum ChangeKind
		{
			None = 0,
			Insert = 1,
			Delete = 2,
			Modify = 3,
			Move = 4,
		}

		private enum OperationKind
		{
			None = 0,
			Add = 1,
			Remove = 2,
			Replace = 3,
			Invalidate = 4,
			Reset = 5,
		}

		private enum RangeEdge
		{
			None = 0,
			Start = 1,
			Inside = 2,
			End = 3,
		}

		private enum ChangeStatus
		{
			Pending = 0,
			Applied = 1,
			Reverted = 2,
			Skipped = 3,
			Failed = 4,
		}
	}

	public class ApexFal
	{
		ApexRls apexRls;
		IIxlerioWrapperView actions;
		/// <summary>
		/// Base step for the doubling thresholds in FalTimeSepsToWait: 1.2, 2.4, 4.8 and so on up
		/// to 153.6.
		/// </summary>
		const float gapUnit = 0.6f;
		public ApexFal(ApexRls apexRls, IIxlerioWrapperView requests)
		{
			this.apexRls = apexRls;
			this.actions = requests;
			apexRls.ApexAdded += ApplyInsert;
			apexRls.ApexRemoved += ApplyDelete;
			apexRls.ApexInvalidated += ApplyInvalidate;
			apexRls.ApexValueSet += ApplySetValue;
			// Records are indexed by entry position, so the list is sized to apexRls.siz before
			// any tick can read it.
			CreateApexRes();
			AttachReleaseTimer();
		}

		void AttachReleaseTimer()
		{
			actions.AddTickHandler(new EventHandler(ReleaseTimedPenStrokes));
		}

		void ReleaseTimedPenStrokes(object sender, EventArgs e)
		{
			if (penListeners.Count == 0)
			{
				return;
			}

			// Expired indices are removed after the loop, because removing from a HashSet while
			// enumerating it makes the enumerator throw.
			List<int> stopping = new List<int>();

			foreach (int index in penListeners)
			{
				if (apexRes[index].penReleaseTime < DateTime.UtcNow)
				{
					stopping.Add(index);
					Release(index);
				}
			}

			foreach (int x in stopping)
			{
				penListeners.Remove(x);
			}
		}

		/// <summary>
		/// A timerLength of 0 releases the entry now and stops listening to it. Otherwise the wait
		/// is 33 ms per step: timerLength 3 is under 4.8, which gives 3 steps, about 99 ms.
		/// </summary>
		void UpdateApexCallback(int index, int timerLength)
		{
			if (timerLength == 0)
			{
				apexRes[index].penReleaseTime = DateTime.MinValue;
				Release(index);
				if (penListeners.Contains(index))
				{
					penListeners.Remove(index);
				}
				return;
			}
			int time = FalTimeSepsToWait(timerLength);
			apexRes[index].penReleaseTime = DateTime.UtcNow + TimeSpan.FromMilliseconds(33 * time);

			// Rescheduling an entry that is already listened to only moves its release time.
			if (!penListeners.Contains(index))
			{
				penListeners.Add(index);
			}
		}

		/// <summary>
		/// Maps a count to 1 through 9 by the doubling thresholds: 153 gives 8, 154 or more gives
		/// 9, and zero or negative values give 1.
		/// </summary>
		int FalTimeSepsToWait(int sinceApexRes)
		{
			if (sinceApexRes < 2 * gapUnit)
			{
				return 1;
			}
			if (sinceApexRes < 4 * gapUnit)
			{
				return 2;
			}
			if (sinceApexRes < 8 * gapUnit)
			{
				return 3;
			}
			if (sinceApexRes < 16 * gapUnit)
			{
				return 4;
			}
			if (sinceApexRes < 32 * gapUnit)
			{
				return 5;
			}
			if (sinceApexRes < 64 * gapUnit)
			{
				return 6;
			}
			if (sinceApexRes < 128 * gapUnit)
			{
				return 7;
			}
			if (sinceApexRes < 256 * gapUnit)
			{
				return 8;
			}
			return 9;
		}
		~ApexFal()
		{
			actions.RemoveTickHandler(new EventHandler(ReleaseTimedPenStrokes));
		}

		private class ApexRes
		{
			/// <summary>
			/// selectiveFirst marks an entry whose own branch is open; depth counts the open
			/// ancestors covering it; penReleaseTime is when its scheduled release falls due.
			/// </summary>
			public bool selectiveFirst;
			public int depth;
			public DateTime penReleaseTime;
		}

		List<ApexFal.ApexRes> apexRes = new List<ApexFal.ApexRes>();
		HashSet<int> penListeners = new HashSet<int>();

		public void CreateApexRes()
		{
			apexRes.Clear();
			// Pending releases refer to old positions, so they are dropped along with the records.
			penListeners.Clear();
			for (int i = 0; i < apexRls.siz; i++)
			{
				apexRes.Add(new ApexFal.ApexRes());
			}
		}
		public void TestCalcDepths()
		{
			int sum = 0;
			foreach (ApexFal.ApexRes res in apexRes)
			{
				var mResult = res.depth;
				sum++;
			}
		}

		void Release(int index)
		{
			// Indices at or past apexRls.siz are ignored.
			if (index < apexRls.siz)
				apexRls.AddApex(index, PenPressure.None, new ApexState(new ApexImage()));
		}

		/// <summary>
		/// Skips undefined or already open entries. It walks forward until the first entry no
		/// deeper than this one and raises each cover count; only counts going from 0 to 1 are
		/// scheduled. With first set, lengths 0, 1, 2, 3 release the first entry now and the later
		/// ones after 1, 2 and 3 steps; without first set, all are released now.
		/// </summary>
		public void PenDown(int index, bool first)
		{
			if (apexRls.IsApexDefined(index))
			{
				if (apexRes[index].selectiveFirst)
				{
					return;
				}
				apexRes[index].selectiveFirst = true;
				Release(index);
				int depth = apexRls.ApexDepth(index);
				int j = 0;
				for (int i = index + 1; i < apexRls.siz; i++)
				{
					if (apexRls.ApexDepth(i) <= depth)
					{
						break;
					}
					apexRes[i].depth++;
					if (apexRes[i].depth == 1)
					{
						int outcome = i;
						int value;
						if (!first)
						{
							value = 0;
						}
						else
						{
							value = j;
							j = value + 1;
						}
						UpdateApexCallback(outcome, value);
					}
				}
			}
		}
		/// <summary>
		/// Mirrors PenDown, scheduling the descendants whose count reaches 0, but it does not check
		/// whether the entry is defined or open.
		/// </summary>
		public void PenUp(int index, bool first)
		{
			apexRes[index].selectiveFirst = false;
			Release(index);
			int j = 0;
			int level = apexRls.ApexDepth(index);
			// Stops at the first uncovered entry or at the end of the entry's branch, so only the
			// run that PenDown covered is walked.
			for (int i = index + 1; i < apexRes.Count; i++)
			{
				if (apexRes[i].depth == 0 || apexRls.ApexDepth(i) <= level)
				{
					break;
				}
				apexRes[i].depth--;
				if (apexRes[i].depth == 0)
				{
					int depth = i;
					int value;
					if (!first)
					{
						value = 0;
					}
					else
					{
						value = j;
						j = value + 1;
					}
					UpdateApexCallback(depth, value);
				}
			}
		}

		public bool IsBranchOpen(int index)
		{
			if (index >= apexRes.Count)
			{
				return false;
			}
			return apexRes[index].selectiveFirst;
		}

		/// <summary>
		/// Returns the last index of the unbroken covered run after openBranch; for example, depths
		/// 0,1,1,0 from index 0 give 2.
		/// </summary>
		public int EndOfBranch(int openBranch)
		{
			int result = openBranch;
			for (int i = openBranch + 1; i < apexRes.Count; i++)
			{
				if (apexRes[i].depth == 0)
				{
					break;
				}
				result = i;
			}
			return result;
		}

		public bool IsApexDown(int openBranch, bool checkDirty)
		{
			if (openBranch >= apexRes.Count)
			{
				return false;
			}
			bool result = apexRes[openBranch].depth > 0;
			// While a scheduled release has not yet fallen due, checkDirty reports the opposite of
			// the current cover state.
			if (checkDirty && apexRes[openBranch].penReleaseTime > DateTime.UtcNow)
			{
				result = !result;
			}
			return result;
		}

		private void ApplyInsert(object invokerObject, ApexAddedEventArgs event_args)
		{
			int index = event_args.apexPos;
			for (int i = 0; i < event_args.num; i++)
			{
				// Repeated inserts at one position shift later records by num, keeping them
				// aligned with the new entries.
				apexRes.Insert(index, new ApexFal.ApexRes());
			}
		}

		private void ApplyDelete(object invokerObject, ApexAddedEventArgs event_args)
		{
			int openApexRes = event_args.apexPos;
			bool open = IsApexDown(openApexRes, false);
			// When the position is covered, the nearest earlier entry that is open but not itself
			// covered is closed, and the search stops there.
			if (open)
			{
				for (int i = openApexRes - 1; i >= 0; i--)
				{
					if (IsBranchOpen(i) && !IsApexDown(i, false))
					{
						PenUp(i, false);
						return;
					}
				}
			}
		}

		private void ApplyInvalidate(object invokerObject, ApexAddedEventArgs event_args)
		{
			// Pending releases are dropped, since removing the range shifts the indices they hold.
			penListeners.Clear();
			apexRes.RemoveRange(event_args.apexPos, event_args.num);
		}

		private void ApplySetValue(object invokerObject, ApexAddedEventArgs event_args)
		{
			// True when the next record exists and is covered.
			bool seenInvalidation = event_args.apexPos < apexRes.Count - 1 && apexRes[event_args.apexPos + 1].depth > 0;

			if (apexRes[event_args.apexPos].selectiveFirst)
			{
				// An open entry is closed once it is undefined or nothing after it is covered.
				if (!apexRls.IsApexDefined(event_args.apexPos) || !seenInvalidation)
				{
					PenUp(event_args.apexPos, false);
				}
			}
		}

		/// <summary>
		/// Uses PenDown's depth walk to tell whether any descendant, not counting the entry itself,
		/// lies within from..to inclusive.
		/// </summary>
		internal bool BranchContains(int index, int from, int to)
		{
			int depth = apexRls.ApexDepth(index);
			for (int i = index + 1; i < apexRls.siz; i++)
			{
				if (apexRls.ApexDepth(i) <= depth)
				{
					break;
				}
				if (i >= from && i <= to)
				{
					return true;
				}
			}
			return false;
		}
	}
	/// <summary>
	/// A key counts as down while presses outnumber releases; a count of zero or less reads as up.
	/// </summary>
	public class Csm
	{
		Dictionary<ApexNtn, int> keyMap = new Dictionary<ApexNtn, int>();
		public Csm()
		{
		}
		public void KeyEvent(Apex scanEvent)
		{
			// Unseen keys start at 0 so that the += below does not throw KeyNotFoundException.
			if (!keyMap.ContainsKey(scanEvent.scancodeName))
			{
				keyMap[scanEvent.scancodeName] = 0;
			}
			keyMap[scanEvent.scancodeName] += scanEvent.pressed ? 1 : -1;

		}
		public bool KeyDown(ApexNtn scanCode)
		{
			return keyMap.ContainsKey(scanCode) && keyMap[scanCode] > 0;
		}
		public void Clear()
		{
			keyMap.Clear();
		}
	}
}
