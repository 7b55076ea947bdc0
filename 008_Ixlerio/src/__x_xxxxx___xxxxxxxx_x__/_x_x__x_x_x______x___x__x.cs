/*
 * Tracks, for each row of the outline source, whether the row is collapsed and how many collapsed
 * ancestors hide it, and turns those changes into redraw calls on the source. Collapsing or
 * expanding a row walks its descendants, the following rows deeper than it, and changes their
 * hidden counts. A row whose visibility flips is redrawn at once, or, when animated, given a
 * reveal time that grows with its place in the walk and queued in pending. Each view tick then
 * redraws the queued rows whose time has passed. The source's insert, remove, select and change
 * events keep the per-row states aligned with its rows.
 */
using System;
using System.Collections.Generic;
using ___x___xxxxx_xx__xx_x___;
using _x_xxx__xxx___x_x;
using _x__x__x_x___x_x____x___;
using ___x__xxx___xx_xx_;
using xx_xx_x_x__x_x__;
using _x_x_x__x___xx_x__x_x;
using _x__xx__xx__x_____x___x_;
using ___xx_x_x_xx__xx_x____x;
using _x___x__x_x___x__x;
using CalsaVia.__xxx__xx_xxx___x__x_x__;
using _xx___xx____xx_xx___x_;

namespace Ixlerio.__x_xxxxx___xxxxxxxx_x__
{
	public partial class _x_x___xxx_xx_xxx_xx____
	{
		enum ___x_xxx__xxxxxx_xx__x__
		{
			_xx__xxx___x_xxx_,
			_xxxxxxx_xx_x_x__xxx___x,
			___xxx_xxxxxxx_xx___xxx,
			_xx_x____x_x__x_____x_x_
		}

		enum _x_x_xxxxxx__x____xxx_x_
		{
			_____xxxxxx____x_xxx_xx_,
			__xx__x__xxxxx__x_xx_xxx,
			_xxx__x_x_x_xxx__xxx_x_,
			__x__x__xx__x_xx___xx__x,
			_x__x____xxx_x_x___xx_x_
		}

		enum _xx_x____xx_x_x_x_x_x_xx
		{
			_____xxxx_x_xx_xxx__x_xx,
			_____xxxxx___xx___xxx_x,
			_xx_x_x___x__x_x___xx_x_,
			_x__xxx_x_xxx_x____xx,
			_x_x_x__xxxxxxxx___x__x
		}

		enum _xxx__x__x__xx__x__xxxx
		{
			___xx_xxx___xxx__x____,
			_x_xxxxx__x_xx_x__xx_x,
			_x___x__xxx_x_x_____x_xx,
			_xx______x_x__xxxxx_xx,
			___xx_xx__x___xx_x_x__x,
			_xxxxx___xxxxxxx___x___
		}
	}

	public class ___x__xxx_xx_x__x_x_x__x
	{
		private _x_x___xxx_xx_xxx_xx____ source;
		private Ixlerio.IIxlerioWrapperView wrapperView;
		private const float TransitionFactor = .6f;

		private void SubscribeToTicks()
		{
			wrapperView.__x_x_x_xx__x__x__x__x(OnTick);
		}

		/// <summary>
		/// The due keys are gathered into a separate list first, because a HashSet cannot be
		/// changed while it is being enumerated.
		/// </summary>
		private void OnTick(object sender, System.EventArgs e)
		{
			if (pending.Count == 0)
			{
				return;
			}

			var keysToRemove = new List<int>();
			foreach (var key in pending)
			{
				if (states[key].RevealTime < DateTime.UtcNow)
				{
					keysToRemove.Add(key);
					Redraw(key);
				}
			}

			foreach (var key in keysToRemove)
			{
				pending.Remove(key);
			}
		}

		/// <summary>
		/// Order 0 redraws now and clears any queued reveal. Otherwise the row waits 33 ms per
		/// step; for example, order 3 gives 3 steps, so about 99 ms.
		/// </summary>
		private void ScheduleRefresh(int index, int order)
		{
			if (order == 0)
			{
				Redraw(index);
				pending.Remove(index);
				states[index].RevealTime = default(DateTime);
			}
			else
			{
				int steps = GetDelaySteps(order);
				states[index].RevealTime = DateTime.UtcNow + TimeSpan.FromMilliseconds(33 * steps);
				pending.Add(index);
			}
		}

		/// <summary>
		/// The thresholds double each time, so the delay grows roughly with the logarithm of the
		/// order and is capped at 9 steps. For example, 0 and 1 give 1, 2 gives 2, 5 gives 4, and
		/// anything from 154 up gives 9.
		/// </summary>
		private int GetDelaySteps(int order)
		{
			if (order < 1.2f) return 1;
			if (order < 2.4f) return 2;
			if (order < 4.8f) return 3;
			if (order < 9.6f) return 4;
			if (order < 19.2f) return 5;
			if (order < 38.4f) return 6;
			if (order < 76.8f) return 7;
			if (order < 153.6f) return 8;
			return 9;
		}

		/// <summary>
		/// Detaches the tick handler that the constructor attached.
		/// </summary>
		~___x__xxx_xx_x__x_x_x__x()
		{
			wrapperView.__xxx___x_xx__x___xx_xx(OnTick);
		}

		/// <summary>
		/// Collapsed marks a row whose own children are folded. HiddenCount is the number of
		/// collapsed ancestors above the row, and the row is hidden while it is above 0. RevealTime
		/// is when a queued redraw becomes due.
		/// </summary>
		class ItemState
		{
			public bool Collapsed;
			public int HiddenCount;
			public DateTime RevealTime;
		}

		/// <summary>
		/// Indexed in step with the source's rows; pending holds the indices that still wait for a
		/// delayed redraw.
		/// </summary>
		private List<ItemState> states = new List<ItemState>();
		private HashSet<int> pending = new HashSet<int>();

		public ___x__xxx_xx_x__x_x_x__x(
									_x_x___xxx_xx_xxx_xx____ source,
									Ixlerio.IIxlerioWrapperView wrapperView)
		{
			this.source = source;
			this.wrapperView = wrapperView;

			this.source._xxx_xxx____xx_xxxxx_xx_ += OnItemsInserted;
			this.source._xxxxx_x_xxxx__xxx_x_x += OnItemSelected;
			this.source.__xxxxxxx__xx_________xx += OnItemsRemoved;
			this.source.__x__xx___x____x__xx__x_ += OnItemChanged;

			// The states are built from the source's row count before ticks start, so OnTick never
			// indexes an empty list.
			______xx_____x_x___xx___();
			SubscribeToTicks();
		}

		/// <summary>
		/// Drops all queued redraws and gives every source row a fresh state: expanded and visible.
		/// </summary>
		public void ______xx_____x_x___xx___()
		{
			states.Clear();
			pending.Clear();
			for (var i = 0; i < source.__xx__x__x_xxx_xxx_x___x; i++)
			{
				states.Add(new ItemState());
			}
		}

		/// <summary>
		/// For each hidden row, writes a decoded label followed by the row's index to the console.
		/// </summary>
		public void __xxxxx___xx_____xx_x__()
		{
			int index = 0;
			foreach (ItemState state in states)
			{
				if (state.HiddenCount > 0)
				{
					Console.WriteLine(Unscramble("SKMTRP\u007Fl", "\u0083¤\u0089i") + string.Format("{0}", index));
				}
				index += 1;
			}
		}

		private void Redraw(int index)
		{
			// Indices at or beyond the source's current row count are ignored.
			if (index < source.__xx__x__x_xxx_xxx_x___x)
			{
				source._xxxx__xxxxxxxxxx_xx__x_(index, _x____xxxxxxxxxxx__x_x_x.___xx__x__x__x_x__x_x__x, new _x_x___x_x____x_xxxxx_x(new _xx_xxxx__xx___x____xx_()));
			}
		}

		static string Unscramble(string text, string key)
		{
			// The seed is the sum of the key's first four characters, so the key needs at least
			// four. Each character is XORed with (seed + 7 × position) mod 255.
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int index = 0; index < chars.Length; index++)
			{
				chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
			}
			return new string(chars);
		}

		public void _x_________xx_xx_x____x(int index, bool animate)
		{
			if (source.___x__xx_xxxx_xx_x__xxx(index))
			{
				// Returning early keeps a second collapse from adding a second hidden count to
				// each descendant.
				if (states[index].Collapsed)
				{
					return;
				}

				states[index].Collapsed = true;
				Redraw(index);


				var level = source.__x_____xx_xx_xx__x_x_(index);
				int order = 0;
				// Descendants are the rows after index until the first row whose level is at or
				// above index's level. For example, with levels 1, 2, 3, 1 starting at index, the
				// two middle rows are counted.
				for (int child = (index + 1); child < source.__xx__x__x_xxx_xxx_x___x; child++)
				{
					if (source.__x_____xx_xx_xx__x_x_(child) <= level)
					{
						break;
					}

					states[child].HiddenCount++;
					// Only rows going from 0 to 1 become newly hidden. Rows already hidden by a
					// nested collapse just gain a count and are not redrawn.
					if (states[child].HiddenCount == 1)
					{
						ScheduleRefresh(child, (animate ? order++ : 0));
					}
				}
			}
		}

		public void _x_x_x___x_x___x__x_xxx_(int index, bool animate)
		{
			// This clears the flag and decrements the descendants without first checking whether
			// the row was collapsed.
			states[index].Collapsed = false;
			Redraw(index);


			var level = source.__x_____xx_xx_xx__x_x_(index);
			int order = 0;
			for (int child = (index + 1); child < states.Count; child++)
			{
				// The scan stops at the end of the subtree or at the first visible row, and only rows
				// reaching 0 become visible again.
				if (source.__x_____xx_xx_xx__x_x_(child) <= level || states[child].HiddenCount == 0)
				{
					break;
				}

				states[child].HiddenCount--;
				if (states[child].HiddenCount == 0)
				{
					ScheduleRefresh(child, (animate ? order++ : 0));
				}
			}
		}

		public Boolean __x__x__x_x_____xx__xxxx(int index)
		{
			// Indices past the end of the state list report false instead of throwing.
			if (index >= states.Count)
			{
				return false;
			}
			return states[index].Collapsed;
		}

		public Boolean ____xxxxxx_x___xx____x__(int index, Boolean includeTransition)
		{
			if (index >= states.Count)
			{
				return false;
			}
			var ret = states[index].HiddenCount > 0;
			// While a queued redraw is still pending, the result is inverted, so it reports the
			// visibility that is still on screen. For example, a row just hidden with a 66 ms
			// delay reads as visible until that time passes.
			if (includeTransition && states[index].RevealTime > DateTime.UtcNow)
			{
				ret = !ret;
			}
			return ret;
		}

		void OnItemsInserted(object sender, _xxxx_x_x___xxx__xxx___x e)
		{
			// insert the new entries into the list at the given index
			int index = e.__x_x________x_xxxx_x___;
			for (int i = 0; i < e._x_xxxxxxx____xxxx__x_; i++)
			{
				states.Insert(index, new ItemState());
			}
		}

		void OnItemSelected(object sender, _xxxx_x_x___xxx__xxx___x e)
		{
			var index = e.__x_x________x_xxxx_x___;
			// When the selected row is hidden, the nearest row above it that is collapsed but
			// itself visible is expanded without animation, and the scan stops there.
			if (____xxxxxx_x___xx____x__(index, false))
			{
				for (var i = index - 1; i >= 0; i--)
				{
					if (this.__x__x__x_x_____xx__xxxx(i) && !this.____xxxxxx_x___xx____x__(i, false))
					{
						_x_x_x___x_x___x__x_xxx_(i, false);
						return;
					}
				}
			}
		}

		void OnItemsRemoved(object sender, _xxxx_x_x___xxx__xxx___x e)
		{
			// All queued redraws are dropped before the range is removed from the state list.
			pending.Clear();
			states.RemoveRange(e.__x_x________x_xxxx_x___, e._x_xxxxxxx____xxxx__x_);
		}

		void OnItemChanged(object sender, _xxxx_x_x___xxx__xxx___x e)
		{
			var index = e.__x_x________x_xxxx_x___;
			// The next row being hidden shows that something is still folded under this row. For
			// the last row this is always false.
			var nextHidden = index < states.Count - 1 && states[index + 1].HiddenCount > 0;
			if (states[index].Collapsed)
			{
				// A row still marked collapsed is expanded at once when the source's check for it
				// no longer passes or when nothing below it is hidden.
				if (!source.___x__xx_xxxx_xx_x__xxx(index) || !nextHidden)
				{
					_x_x_x___x_x___x__x_xxx_(index, false);
				}
			}
		}

		/// <summary>
		/// Reports whether any descendant of index falls in the inclusive range first to last. It
		/// uses the same level-based subtree scan as collapsing.
		/// </summary>
		internal Boolean __xxxx__x__xx___xx__x_xx(int index, int first, int last)
		{
			int level = source.__x_____xx_xx_xx__x_x_(index);
			for (int child = index + 1; child < source.__xx__x__x_xxx_xxx_x___x;
				 child++)
			{
				if (source.__x_____xx_xx_xx__x_x_(child) <= level)
				{
					break;
				}

				if (child >= first && child <= last)
				{
					return true;
				}
			}
			return false;
		}
	}
}
