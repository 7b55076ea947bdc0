/*
 * Mirrors each key of the key chain with a KeyState at the same index and, when a key is pressed
 * or released, walks the following keys whose level is deeper than its own. It changes their hold
 * counts and schedules an event for each key whose count starts or stops being nonzero. Events
 * with repeat count zero go straight to the key chain; the others get a due time of 33 ms times a
 * step count and wait in a pending set that the view's tick handler flushes. The key chain's
 * insert, remove, release and change events keep the state list aligned with the chain's indices.
 */
using Ixlerio.__xxxxx__x__________xxx____;
using Ixlerio._____x_x_x__xxxxxxxx_x___;
using Ixlerio.belretec;
using Ixlerio._x___xxxxxx__x_x_x__xxx__;
using System;
using System.Collections.Generic;

namespace Ixlerio._xx_xxx__x_x____x__xx_xx
{
	/// <summary>
	/// Tracks which keys of a key chain are pressed and holds back the events of
	/// the keys below them for a delay that grows with the repeat count.
	/// </summary>
	public class _x_x_x_xxx_xxx_x__x_x__x
	{
		private _xxxxx_x_x_x_xxx_____xx_ _keyChain;
		private Ixlerio.IIxlerioWrapperView _view;
		/// <summary>
		/// Scales the thresholds in GetDelaySteps; an int repeat count is compared against
		/// multiples of it as a float, so the first cut-off is 1.2.
		/// </summary>
		private const float RepeatStep = 0.6f;

		private void SubscribeToTick()
		{
			_view._x__xx____x_xxxx__x___x(
				OnTick);
		}

		private void OnTick(
			object sender,
			EventArgs e)
		{
			if (_pendingKeys.Count == 0) return;

			// Due indices are collected and removed after the loop because removing from a HashSet
			// while enumerating it throws InvalidOperationException.
			var due = new List<int>();
			foreach (var index in _pendingKeys)
			{
				// Strict less-than against UtcNow means an event fires on the first tick after its
				// due time.
				if (_keyStates[index].NextEvent < DateTime.UtcNow)
				{
					due.Add(index);
					SendKeyEvent(index);
				}
			}

			foreach (var index in due)
			{
				_pendingKeys.Remove(index);
			}
		}

		private void ScheduleKeyEvent(
			int index,
			int repeatCount)
		{
			// Zero means send now: the event goes out at once and any delayed event still pending
			// for the same key is dropped, so the key does not get a second event later.
			if (repeatCount == 0)
			{
				SendKeyEvent(index);

				if (_pendingKeys.Contains(index))
				{
					_pendingKeys.Remove(index);
					_keyStates[index].NextEvent = default(DateTime);
				}
				return;
			}

			// Example: repeatCount 3 gives 3 steps, so the event is due 99 ms from now; scheduling
			// an already pending key again moves its due time instead of adding a second entry.
			int steps = GetDelaySteps(repeatCount);
			_keyStates[index].NextEvent =
				DateTime.UtcNow + TimeSpan.FromMilliseconds(33 * steps);

			if (!_pendingKeys.Contains(index))
			{
				_pendingKeys.Add(index);
			}
		}

		/// <summary>
		/// Maps a repeat count to 1..9 using doubling thresholds of 1.2, 2.4, 4.8 up to 153.6:
		/// counts 0–1 give 1, 2 gives 2, 3–4 give 3, 5–9 give 4, and 154 or more give 9.
		/// </summary>
		private int GetDelaySteps(int repeatCount)
		{
			if (repeatCount < 2 * RepeatStep)
			{
				return 1;
			}
			else if (repeatCount < 4 * RepeatStep)
			{
				return 2;
			}
			else if (repeatCount < 8 * RepeatStep)
			{
				return 3;
			}
			else if (repeatCount < 16 * RepeatStep)
			{
				return 4;
			}
			else if (repeatCount < 32 * RepeatStep)
			{
				return 5;
			}
			else if (repeatCount < 64 * RepeatStep)
			{
				return 6;
			}
			else if (repeatCount < 128 * RepeatStep)
			{
				return 7;
			}
			else if (repeatCount < 256 * RepeatStep)
			{
				return 8;
			}
			else
			{
				return 9;
			}
		}

		~_x_x_x_xxx_xxx_x__x_x__x()
		{
			_view._x_____xxxxx__xxx__xxx__(
				OnTick);
		}

		/// <summary>
		/// HoldCount is how many pressed keys above this one currently hold it; NextEvent is the
		/// due time of a delayed event, or default when none is pending.
		/// </summary>
		private class KeyState
		{
			public bool IsPressed;
			public int HoldCount;
			public DateTime NextEvent;
		}
		private List<KeyState> _keyStates =
			new List<KeyState>();
		private HashSet<int> _pendingKeys =
			new HashSet<int>();

		public _x_x_x_xxx_xxx_x__x_x__x(
			_xxxxx_x_x_x_xxx_____xx_ keyChain,
			IIxlerioWrapperView view)
		{
			_keyChain = keyChain;
			_view = view;
			_keyChain._____x__x___x___x__xx__x +=
				OnKeysInserted;
			_keyChain._____x___xxxx_____xxx__x +=
				OnKeyReleased;
			_keyChain._x__x__xxxxxx___xxx___x +=
				OnKeysRemoved;
			_keyChain.___xx____x____x_x__xxx_x +=
				OnKeyChanged;
			___xx_xx_x__xx______x_x_();
			SubscribeToTick();
		}

		/// <summary>
		/// Builds one fresh state per key of the chain and drops all pending events, so state
		/// indices match chain indices.
		/// </summary>
		public void ___xx_xx_x__xx______x_x_()
		{
			_keyStates.Clear();
			_pendingKeys.Clear();
			for (int i = 0;
				i < _keyChain._xxxx____xxxxxxx___xx;
				i++)
			{
				_keyStates.Add(new KeyState());
			}
		}

		public void _xxx_xx_xx__x____xxxx()
		{
			int index = 0;
			foreach (var state in _keyStates)
			{
				if (state.HoldCount > 0)
				{
					System.Console.WriteLine(
						DecodeString("ãÛÝ¤¢\u00A0ïü", "C²`Uí\u0094") +
						string.Format("{0}", index));
				}
				index++;
			}
		}

		/// <summary>
		/// Indices at or past the chain's current key count are skipped and send nothing.
		/// </summary>
		private void SendKeyEvent(int index)
		{
			if (index <
				_keyChain._xxxx____xxxxxxx___xx)
			{
				_keyChain._xxx____xxxx_xxxx_xx___(
					index, __xx_xx_xx__xx_x_xxxx_x._xxxxx__x_x_x_x____x_x,
					new __xx_x___x____xx__x__xx(
						new _____xxx__x_xxxxxxxxx_xx()));
			}
		}

		public void ___xxx_xx_x_____xxxxx_(
			int index,
			bool repeat)
		{
			if (_keyChain._____xxx_x_xxxx__x_x__(
				index))
			{
				// A second press of an already pressed key returns here, so its children's hold
				// counts are not raised twice.
				if (_keyStates[index].IsPressed)
				{
					return;
				}
				_keyStates[index].IsPressed = true;
				SendKeyEvent(index);
				int level =
					_keyChain.__x_x__xxx______xxxx____(
						index);
				int repeatCount = 0;
				for (int child = index + 1;
					child < _keyChain._xxxx____xxxxxxx___xx;
					child++)
				{
					// Children are the keys right after index with a deeper level; the first key
					// at the same or a shallower level ends the range.
					if (_keyChain.__x_x__xxx______xxxx____(
						child) <= level)
					{
						break;
					}

					_keyStates[child].HoldCount++;
					// Only the first hold sends an event; keys already held by another pressed key
					// just get their count raised.
					if (_keyStates[child].HoldCount == 1)
					{
						int target = child;
						// With repeat, the post-increment gives the first newly held child 0 (sent
						// at once), the next 1 (33 ms), the next 2 (66 ms); without repeat all are
						// sent at once.
						int repeats =
							!repeat
								? 0
								: repeatCount++;
						ScheduleKeyEvent(target, repeats);
					}
				}
			}
		}

		public void ____x_xx_xxxxx__xx_xx__x(
			int index,
			bool repeat)
		{
			_keyStates[index].IsPressed = false;
			SendKeyEvent(index);
			int level =
				_keyChain.__x_x__xxx______xxxx____(
					index);
			int repeatCount = 0;
			// Release stops at the first key on the same or a shallower level, or at the first
			// child that is not held.
			for (int child = index + 1;
				child < _keyStates.Count;
				child++)
			{
				if (_keyChain.__x_x__xxx______xxxx____(
					child) <= level ||
					_keyStates[child].HoldCount == 0)
				{
					break;
				}

				_keyStates[child].HoldCount--;
				// Only a drop to zero schedules an event, matching the press side, where only the
				// rise to one does.
				if (_keyStates[child].HoldCount == 0)
				{
					int target = child;
					int repeats =
						!repeat
							? 0
							: repeatCount++;
					ScheduleKeyEvent(target, repeats);
				}
			}
		}

		public bool ____xx_x__xx_xx__xx_x_x(int index)
		{
			if (index >= _keyStates.Count) return false;
			return _keyStates[index].IsPressed;
		}

		/// <summary>
		/// XORs each char with (seed + 7·i) mod 255, where seed is the sum of the first four key
		/// chars; a key shorter than four chars makes key[3] throw.
		/// </summary>
		private static string DecodeString(
			string text,
			string key)
		{
			char seed = (char)(key[0] +
				key[1] +
				key[2] +
				key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] =
					(char)(chars[i] ^
						((seed + i * 7) % 255));
			}

			return new string(chars);
		}

		public bool __xx_xx_xxx___x___x__xxx(
			int index,
			bool considerDelay)
		{
			if (index >= _keyStates.Count) return false;

			bool held = _keyStates[index].HoldCount > 0;
			if (considerDelay &&
				_keyStates[index].NextEvent >
				DateTime.UtcNow)
			{
				// While a delayed event is still due, the result is inverted, so callers passing
				// considerDelay see the hold state from before the pending change.
				held = !held;
			}

			return held;
		}

		private void OnKeysInserted(
			object sender,
			_x_xxx_x__x___x___x_ e)
		{
			int index =
				e._xxxxxxx__xx_xx__xxxxxx;
			for (var i = 0;
				i < e.__xx_x_xx___x___x_x_xxxx;
				i++)
			{
				_keyStates.Insert(index,
					new KeyState());
			}
		}

		private void OnKeyReleased(
			object sender,
			_x_xxx_x__x___x___x_ e)
		{
			int index =
				e
					._xxxxxxx__xx_xx__xxxxxx;
			// When the key named by the event is held, the loop walks back to the nearest earlier
			// key that is pressed but not itself held and releases it without repeat.
			if (__xx_xx_xxx___x___x__xxx(index, false))
			{
				for (var i = index - 1; i >= 0; i--)
				{
					if (____xx_x__xx_xx__xx_x_x(i) &&
						!__xx_xx_xxx___x___x__xxx(i, false))
					{
						____x_xx_xxxxx__xx_xx__x(i, false);
						break;
					}
				}
			}
		}

		private void OnKeysRemoved(
			object sender,
			_x_xxx_x__x___x___x_ e)
		{
			// Pending indices are cleared rather than shifted, since any of them could now point
			// at removed or moved keys.
			_pendingKeys.Clear();
			_keyStates.RemoveRange(
				e
					._xxxxxxx__xx_xx__xxxxxx,
				e.__xx_x_xx___x___x_x_xxxx);
		}

		private void OnKeyChanged(
			object sender,
			_x_xxx_x__x___x___x_ e)
		{
			// True when the key right after this one exists and is held; the length check keeps
			// the last index from reading past the list.
			bool nextHeld =
				e
					._xxxxxxx__xx_xx__xxxxxx <
					_keyStates.Count - 1 &&
					_keyStates[
					e
						._xxxxxxx__xx_xx__xxxxxx +
						1]
						.HoldCount >
						0;
			if (_keyStates[
				e
					._xxxxxxx__xx_xx__xxxxxx].IsPressed)
			{
				// A pressed key is released without repeat when the chain's check on it fails or
				// it no longer holds the next key.
				if (!_keyChain._____xxx_x_xxxx__x_x__(
					e
						._xxxxxxx__xx_xx__xxxxxx) || !nextHeld)
				{
					____x_xx_xxxxx__xx_xx__x(
						e
							._xxxxxxx__xx_xx__xxxxxx,
						false);
				}
			}
		}

		/// <summary>
		/// Returns true when any child of index, found with the same deeper-level walk used on
		/// press, lies in first..last inclusive; a key with no children gives false.
		/// </summary>
		internal bool _xxxxx__x_x_____xxxx_xxx(
			int index,
			int first,
			int last)
		{
			int level =
				_keyChain.__x_x__xxx______xxxx____(
					index);
			for (int child = index + 1;
				child < _keyChain._xxxx____xxxxxxx___xx;
				child++)
			{
				if (_keyChain.__x_x__xxx______xxxx____(
					child) <= level)
				{
					break;
				}

				if (child >= first &&
					child <= last)
				{
					return true;
				}
			}

			return false;
		}
	}
}
