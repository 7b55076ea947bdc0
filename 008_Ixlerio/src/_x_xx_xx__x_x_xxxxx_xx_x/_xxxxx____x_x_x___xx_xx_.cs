using System;
using System.Collections.Generic;
using System.Linq;
using Ixlerio;
using Ixlerio._xxxx___xxxxxxx___xxx__;

namespace Ixlerio._x_xx_xx__x_x_xxxxx_xx_x 
{ 
	public partial class _xxxxx____x_x_x___xx_xx_
	{
		/// <summary>
		/// Mode value that the two properties below compare against. The column parity check
		/// returns false unless it equals the second value.
		/// </summary>
		public _______x__x__xx_x_x_x___ _x_x_xxxxxx__x_x___xx_x;

		public const char ___x__x__x_xxxx_____xxx_ = '\uF400';
		public const char _x_x_xx___xx___xxx_x_xx = '\uF401';
		public const char _x__xx____x_xxxx_xxxx_x_ = '\uF402';
		public const char _xx_x__xxx__xx_x_xx_xxx = '\uF403';
		public const char _xxx_____xxx_x_____xxx__ = '\uF404';

		public const char __xxxx___x_x__xxxx__ = '\uF405';
		public const char _x_xx_xx__x_x___x__x_x_x = '\uF406';
		public const char _xx_x__xxx_______xxxxx_x = '\uF407';
		public const char __x__xxxxx__x_xxx___xxx_ = '\uF408';
		public const char _xx_x___xxxx_xxx_x___xx = '\uF409';

		/// <summary>
		/// Each occurrence of this character is replaced with '*' by the line rewrite below.
		/// </summary>
		public const char _xx_x__xx__xxx_xxx__x_x = '\uF50A';

		private const int _xx_x_x_x____x___x_xx__x = 10;
		private __x_x___xxxx_x__x_x_ ____xx_xx_x___x___x_xx__;

		public System.EventHandler __x_xxxxxx_x_x_xx___x_;
		public System.EventHandler __x_x__xx_x___x_x_x__x_;

		public System.EventHandler<______xxx____xx___x___x> __xxxxx___xx_x__x_xxx_xx;
		public System.EventHandler<______xxx____xx___x___x> _x_x_x_xx__x_xxx_x__xx_x;
		public System.EventHandler<______xxx____xx___x___x> _xx_x__xxx_x______x_xx__;
		public System.EventHandler<______xxx____xx___x___x> ___x_xx____x_xx_____x_x;
		public System.EventHandler<______xxx____xx___x___x> ___xxxxxx________xx_x_x_;
		public System.EventHandler<__xxxx__x_xxx____x> _xxx__xx_x__x__xx_x_x;
		public System.EventHandler<__xxxx__x_xxx____x> _xx_x_____xxxxxx_xx__x__;

		private bool ____x__xx_x_x_xxx_x_xx_;
		private bool _xxx_x__xxxx__________;

		private bool ___xxxx___xx_x__xx__x_x_;

		private const long _____________x__xx_xx_ = 500_000L;
		private const long _x_xx___x_x___xxxx_xx = 1_000_000L;

		public const char _xx___xx_xx___xxxx____x = '​'; 

		/// <summary>
		/// Applies the per-line replacement to every stored line, in index order.
		/// </summary>
		internal void _xx_x___x_x_xxxx____x_()
		{
			for (int lineIndex = 0; lineIndex < __xx_x______xx__x_xxx__x.Count; lineIndex++)
			{
				____x__x_x_xxxx________x(lineIndex);
			}
		}

		public void ____x__x_x_xxxx________x(int lineIndex)
		{	
			// Lines without the character are left untouched, so only affected entries are
			// reassigned.
			if (__xx_x______xx__x_xxx__x[lineIndex].Contains(_xx_x__xx__xxx_xxx__x_x))
			{
				__xx_x______xx__x_xxx__x[lineIndex] = _xx_x___x_x_xxxx____x_(__xx_x______xx__x_xxx__x[lineIndex]);
			}
		}

		internal static string _xx_x___x_x_xxxx____x_(string line)
		{
			return line.Replace(_xx_x__xx__xxx_xxx__x_x, '*');
		}


		public bool __x___x__x_x____x_xxxxx {
			get {
				return _x_x_xxxxxx__x_x___xx_x == _______x__x__xx_x_x_x___._x__x____x____xxxxx_xxx;
			}
		}

		public bool _x_xxx_xx_x_x__xx_xx__xx {
			get {
				return _x_x_xxxxxx__x_x___xx_x == _______x__x__xx_x_x_x___._x_xx___xx_xxx_x_xxxxx__;
			}
		}

		public bool _x_xxxx__xxxx_xxxx_xx_x_ { get; private set; }

		public bool _x_xx_x__x_____xxx__x_ { get; set; }

		/// <summary>
		/// Single-position forms pass the position as both start and end. This one honours the
		/// override flag. The next one goes to the strict span check, which ignores allowOverride.
		/// </summary>
		public bool _x_x___xxx_x_xx_____x(_____xx___xxxxxxx_x_xx__ position, bool allowOverride = true, bool checkRanges = false)
		{
			return _xxx__xx__x__x_x__x_xxxx(position, position, allowOverride, checkRanges);
		}

		public bool _xx_x___x_xxx_x_xx__(_____xx___xxxxxxx_x_xx__ position, bool allowOverride = true, bool checkRanges = false)
		{
			return _x__xx_xxxx_x____xxx___(position, position, allowOverride, checkRanges);
		}

		public bool _______xx_xx___xx_x_x_x_(_____xx___xxxxxxx_x_xx__ position)
		{
			if (!_x_xxx_xx_x_x__xx_xx__xx)
			{
				return false;
			}
			string str = __x_xxxxx_x_x__xx___x_x_(position.__xx____xx______x__x____);
			if (str == null || !str.Contains(__x__xxxxx__x_xxx___xxx_))
			{
				return true;
			}
			int count = 0;
			for (int index = 0; 
				index < position._xx_xx_xx_xx_xx_x__x_; index++)
			{
				if (str[index] == __x__xxxxx__x_xxx___xxx_)
				{
					count++;
				}
			}
			return count % 2 == 0;
		}

		/// <summary>
		/// The flag property short-circuits to true. With no lines at all the result is false, so
		/// the line lookup is not reached.
		/// </summary>
		public bool _x________xxx____x_x_(_____xx___xxxxxxx_x_xx__ position)
		{
			if (_x_xxxx__xxxx_xxxx_xx_x_)
			{
				return true;
			}
			if (_xx___xx_xxx__xx_xxxx__x == 0)
			{
				return false;
			}
			if (__x_xxxxx_x_x__xx___x_x_(position.__xx____xx______x__x____).IndexOf(___x__x__x_xxxx_____xxx_) != -1)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Sums the key's first four characters, truncated to a char, as the seed, so the key needs
		/// at least four characters. Because % binds tighter than ^, character i is XORed with
		/// (seed + 7·i) % 255; character 3 uses (seed + 21) % 255. Applying the same key twice
		/// gives back the input.
		/// </summary>
		static string _xxxx_xx_x_xxxxx__x_xx_(string data, string key)
		{
			char first = (char)key[0];
			char second = (char)key[1];
			char third = (char)key[2];
			char fourth = (char)key[3];
			char seed = (char)(first + second + third + fourth);
			char[] chars = data.ToCharArray();
			for (int index = 0; index < chars.Length; index++)
			{
				chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
			}
			return new string(chars);
		}

		/// <summary>
		/// When allowOverride is set and the override property is on, the span check is skipped
		/// entirely. Otherwise the non-strict span check decides.
		/// </summary>
		public bool _xxx__xx__x__x_x__x_xxxx(_____xx___xxxxxxx_x_xx__ start, _____xx___xxxxxxx_x_xx__ end, bool allowOverride = true, bool checkRanges = false)
		{
			if (allowOverride && _x_xx_x__x_____xxx__x_)
			{
				return true;
			}
			return _xx__xx_x_xx__xx_xx_x__x(start, end, checkRanges, false);
		}

		public bool _x__xx_xxxx_x____xxx___(_____xx___xxxxxxx_x_xx__ start, _____xx___xxxxxxx_x_xx__ end, bool allowOverride = true, bool checkRanges = false)
		{
			return _xx__xx_x_xx__xx_xx_x__x(start, end, checkRanges, true);
		}

		bool _xxx__x___x__x_xx__xx_x(string line)
		{
			return line.Contains(___x__x__x_xxxx_____xxx_)
				    || line.Contains(_x_xx_xx__x_x___x__x_x_x);
		}

		public static bool __xxx__x_xx_x_x____x__(string line, out char? marker)
		{
			if (line.Contains(_x_x_xx___xx___xxx_x_xx))
			{
				marker = _x_x_xx___xx___xxx_x_xx;
				return true;
			}
			else if (line.Contains(_x__xx____x_xxxx_xxxx_x_))
			{
				marker = _x__xx____x_xxxx_xxxx_x_;
				return true;
			}
			else if (line.Contains(_xx_x__xxx__xx_x_xx_xxx))
			{
				marker = _xx_x__xxx__xx_x_xx_xxx;
				return true;
			}
			else if (line.Contains(__xxxx___x_x__xxxx__))
			{
				marker = __xxxx___x_x__xxxx__;
				return true;
			}
			marker = default(char?);
			return false;
		}

		bool _x_xx____xx_xxxxxx__x_x(string line, int lineIndex, bool strict)
		{
			char? marker = default(char?);
			if (line == null || __xxx__x_xx_x_x____x__(line, out marker))
			{
				if (!strict || marker != _x__xx____x_xxxx_xxxx_x_)
				{
					return true;
				}
			}
			if (_xx___x____x___xx_x_xx__(line))
			{
				System.Guid id = __xx_x__x_x_x____x_xxx_x(lineIndex);

				_____xx___xxxxxxx_x_xx__ start, end;
				__xxx_x___x___x__x__xx_x(id, false, out start, out end);

				return start.__xx____xx______x__x____ != end.__xx____xx______x__x____;
			}
			return false;
		}

		public bool _xxx_xxx_______x_x_xxxxx(string line)
		{
			if (line.Contains(_x_x_xx___xx___xxx_x_xx)
				    && !_x__xxx_xxx__x_xxxx_x__(line, -1, out System.Collections.Generic.List<_xx_xx_x____xxxx_x___x_x> ranges)
			    || line.Contains(_xx_x__xxx__xx_x_xx_xxx))
			{
				return true;
			}
			return line.Contains(__xxxx___x_x__xxxx__);
		}

		internal bool _x_x__x__x__x_x__xxx_x(int lineIndex)
		{
			return _xxx__x___x__x_xx__xx_x(__x_xxxxx_x_x__xx___x_x_(lineIndex));
		}

		internal bool _x__x__xxxxx_x_xxxxxx(int lineIndex)
		{
			string line = __x_xxxxx_x_x__xx___x_x_(lineIndex);
			// A null line counts as unmarked instead of throwing.
			return line != null && (line.Contains(_xx_x__xxx__xx_x_xx_xxx)
				|| line.Contains(__xxxx___x_x__xxxx__));
		}

		internal bool __x_x_xx_xx__x___xxx_x_x(int lineIndex)
		{
			while (lineIndex > 0)
			{
				lineIndex--;
				if (!_x__x__xxxxx_x_xxxxxx(lineIndex))
				{
					return false;
				}
			}
			return true;
		}

		internal bool __x_x__x_____x_x_xx__x_x(int lineIndex, bool strict)
		{
			return _x_xx____xx_xxxxxx__x_x(__x_xxxxx_x_x__xx___x_x_(lineIndex), 
				lineIndex, strict);
		}

		/// <summary>
		/// Each match becomes a range on lineIndex that runs from the match's start column to that
		/// column plus its extent. Entry 2 of the match's groups supplies the value, which is cut
		/// to its first space-separated word: "foo bar" gives "foo". An all-space value splits into
		/// nothing and is kept as it is.
		/// </summary>
		static List<Tuple<_xx_xx_x____xxxx_x___x_x, string>> _x__xxx_x_________x_x_xx(string text, 
			int lineIndex)
		{
			List<Tuple<_xx_xx_x____xxxx_x___x_x, string>> result 
				= new List<Tuple<_xx_xx_x____xxxx_x___x_x, string>>();
			foreach (__xxx___xx_x_x_xx_xxxx__._x_xxxxx_xxx___x_xxxx__x match in
				__x_x_xx_x_____xxx__x_.__xx_x___xx___x____xxxx_(text))
			{
				_xx_xx_x____xxxx_x___x_x range
					= new _xx_xx_x____xxxx_x___x_x(
						new _____xx___xxxxxxx_x_xx__(lineIndex, 
							match._______xx_____xxx__x__xx), 
						new _____xx___xxxxxxx_x_xx__(lineIndex, 
							match._______xx_____xxx__x__xx + 
							match.____x__x_xx_xx_xxx___x_));

				string value = match._x__x_x_x____xx_x__xxxx[2].____xxx_xxx__x_xx__x_xx;
				var parts = value.Split(new[] {' '}, StringSplitOptions.RemoveEmptyEntries);
				if (parts.Length > 0)
				{
					value = parts[0];
				}

				Tuple<_xx_xx_x____xxxx_x___x_x, string> entry 
					= new Tuple<_xx_xx_x____xxxx_x___x_x, string>(range, 
						value);
				result.Add(entry);
			}
			return result;
		}

		public string _____xxxx_____xxxxxxxxx(_____xx___xxxxxxx_x_xx__ position)
		{
			string line = __x_xxxxx_x_x__xx___x_x_(position.__xx____xx______x__x____);
			if (line[position._xx_xx_xx_xx_xx_x__x_] != _xx_x__xxx_______xxxxx_x)
			{
				throw new Exception(_xxxx_xx_x_xxxxx__x_xx_("û´¢¤û\u0092\u0086\u0083\u009E\u008Aobz;LFD\u0017X*9=>A\t\u001BV", 
						"ó\u0088ÒpN") + $"{position}");
			}
			string rest = line.Substring(position._xx_xx_xx_xx_xx_x__x_ + 1);
			int endIndex = rest.IndexOf(_xx_x__xxx_______xxxxx_x);
			if (endIndex == -1)
			{
				throw new Exception(_xxxx_xx_x_xxxxx__x_xx_("\u001B\u0014\u0002\u0004[òæãþêÌÃÝ\u009Aµ§¨±±\u0081Ë\u009C\u0096u(iyhJO\u0012X4g", 
						"\u0004¶°ó\u0092I&") + $"{position}");
			}
			return rest.Remove(endIndex);
		}

		/// <summary>
		/// Same range construction as the first pattern source but from the second one, and the
		/// group value is kept whole, untrimmed.
		/// </summary>
		static List<Tuple<_xx_xx_x____xxxx_x___x_x, string>> ___x__x_xxx___xx_x_x_(string text, 
			int lineIndex)
		{
			List<Tuple<_xx_xx_x____xxxx_x___x_x, string>> result
				= new List<Tuple<_xx_xx_x____xxxx_x___x_x, string>>();
			foreach (__xxx___xx_x_x_xx_xxxx__._x_xxxxx_xxx___x_xxxx__x match in
				___xxx_xxx_x_xx___xx_xx_.___x_______x___x____xxx_(text))
			{
				_xx_xx_x____xxxx_x___x_x range
					= new _xx_xx_x____xxxx_x___x_x(
						new _____xx___xxxxxxx_x_xx__(lineIndex, 
							match._______xx_____xxx__x__xx),
						new _____xx___xxxxxxx_x_xx__(lineIndex,
							match._______xx_____xxx__x__xx + 
							match.____x__x_xx_xx_xxx___x_));

				string value = match._x__x_x_x____xx_x__xxxx[2].____xxx_xxx__x_xx__x_xx;
				Tuple<_xx_xx_x____xxxx_x___x_x, string> entry
					= new Tuple<_xx_xx_x____xxxx_x___x_x, string>(range, 
						value);
				result.Add(entry);
			}
			return result;
		}

		/// <summary>
		/// ranges is always assigned, even on early return, so callers can read it. The line passes
		/// through a transform before matching, while the containment lookup further down matches
		/// on the raw line.
		/// </summary>
		bool _x__xxx_xxx__x_xxxx_x__(string line, 
			int lineIndex, out List<_xx_xx_x____xxxx_x___x_x> ranges)
		{
			ranges 
				= new List<_xx_xx_x____xxxx_x___x_x>();
			if (line == null 
				|| !_x_xx____xx_xxxxxx__x_x(line, lineIndex, true))
			{
				return false;
			}

			line 
				= _x__xx_x___xxxx____x_x__(line, lineIndex);

			foreach (Tuple<_xx_xx_x____xxxx_x___x_x, string> entry
				in _x__xxx_x_________x_x_xx(line, lineIndex))
			{
				ranges.Add(entry.Item1);
			}
			return ranges.Count > 0;
		}

		/// <summary>
		/// Outputs default to a null value and a range whose ends are both the sentinel position,
		/// and those defaults remain when false is returned.
		/// </summary>
		public bool _x_xxx_x_x______x__x_x__(_____xx___xxxxxxx_x_xx__ position,
			out _xx_xx_x____xxxx_x___x_x nearestRange,
			out string nearestValue,
			__x____xxx_x__x_x__xxxxx mode = __x____xxx_x__x_x__xxxxx.__x____xxxx_x_x__xx____x,
			bool strict = true)
		{
			string line = __x_xxxxx_x_x__xx___x_x_(position.__xx____xx______x__x____);

			nearestValue = null;

			nearestRange 
				= new _xx_xx_x____xxxx_x___x_x(_____xx___xxxxxxx_x_xx__.__xx__xx_x_x_x_x____x_, _____xx___xxxxxxx_x_xx__.__xx__xx_x_x_x_x____x_);

			if (!_x_xx____xx_xxxxxx__x_x(line, position.__xx____xx______x__x____, strict))
			{
				return false;
			}

			line 
				= _x__xx_x___xxxx____x_x__(line, position.__xx____xx______x__x____);

			int bestDistance = int.MaxValue;

			foreach (Tuple<_xx_xx_x____xxxx_x___x_x, string> entry
				in _x__xxx_x_________x_x_xx(line, position.__xx____xx______x__x____))
			{
				_xx_xx_x____xxxx_x___x_x range = entry.Item1;
				int startDistance = Math.Abs(range._xxx_x__x___xxxx__x__._xx_xx_xx_xx_xx_x__x_ - 
					position._xx_xx_xx_xx_xx_x__x_);
				int endDistance = Math.Abs(range._x_x_x_xxx_x_xx__xxx_xxx._xx_xx_xx_xx_xx_x__x_ 
					- position._xx_xx_xx_xx_xx_x__x_);

				// In the first mode a range whose start is within one column of the position is
				// skipped; in the second mode the same applies to its end.
				if (mode == __x____xxx_x__x_x__xxxxx._x_xxxxx_x__xxxx__x_xx
					&& startDistance <= 1
					|| mode == __x____xxx_x__x_x__xxxxx.___x_xxxx_x_xxxxx_xx__x
					&& endDistance <= 1)
				{
					continue;
				}

				// Start is tested before end, and only a strictly smaller distance replaces the
				// best, so ties keep the earlier range. With the position at column 10 and a range
				// 3..8, the start distance is 7 and the end distance 2, so the best becomes 2.
				if (startDistance < bestDistance)
				{
					bestDistance = startDistance;
					nearestRange = range;
					nearestValue = entry.Item2;
				}
				if (endDistance < bestDistance)
				{
					bestDistance = endDistance;
					nearestRange = range;
					nearestValue = entry.Item2;
				}
			}
			// True only if at least one range survived the mode filter, since bestDistance stays
			// int.MaxValue otherwise.
			if (bestDistance < int.MaxValue)
			{
				return true;
			}

			return false;
		}

		public bool _x___x_xx_xxx_x_x__xxxx(_____xx___xxxxxxx_x_xx__ position, 
			out _xx_xx_x____xxxx_x___x_x foundRange)
		{
			string line = __x_xxxxx_x_x__xx___x_x_(position.__xx____xx______x__x____);

			foreach (Tuple<_xx_xx_x____xxxx_x___x_x, string> entry
				in _x__xxx_x_________x_x_xx(line, position.__xx____xx______x__x____))
			{
				_xx_xx_x____xxxx_x___x_x range = entry.Item1;

				if (range.____x__x_x____x_x_______(position))
				{
					foundRange = range;
					return true;
				}
			}

			// Second-source ranges are tried only when the non-strict span check rejects the
			// position itself.
			if (!_xx__xx_x_xx__xx_xx_x__x(position, position, false, false))
			{
				foreach (Tuple<_xx_xx_x____xxxx_x___x_x, string> entry
					in ___x__x_xxx___xx_x_x_(line, position.__xx____xx______x__x____))
				{
					_xx_xx_x____xxxx_x___x_x range = entry.Item1;

					if (range.____x__x_x____x_x_______(position))
					{
						foundRange = range;
						return true;
					}
				}
			}
			foundRange = null;
			return false;
		}

		/// <summary>
		/// The first line that qualifies under the line check decides the result. With checkRanges
		/// it returns false only when both start and end equal some range's start column position;
		/// otherwise it returns true. A null line qualifies.
		/// </summary>
		public bool _xx__xx_x_xx__xx_xx_x__x(_____xx___xxxxxxx_x_xx__ start, 
			_____xx___xxxxxxx_x_xx__ end, bool checkRanges = false, bool strict = false)
		{
			for (int lineIndex = start.__xx____xx______x__x____; lineIndex <= end.__xx____xx______x__x____; lineIndex++)
			{
				string line = __x_xxxxx_x_x__xx___x_x_(lineIndex);

				if (_x_xx____xx_xxxxxx__x_x(line, lineIndex, strict))
				{
					if (checkRanges && _x__xxx_xxx__x_xxxx_x__(line, lineIndex,
							out List<_xx_xx_x____xxxx_x___x_x> ranges))
					{
						foreach (_xx_xx_x____xxxx_x___x_x range
							in ranges)
						{
							if (start == range._xxx_x__x___xxxx__x__
								&& end == range._xxx_x__x___xxxx__x__)
							{
								return false;
							}
						}
					}

					return true;
				}

				if (_xxx__x___x__x_xx__xx_x(line))
				{
					// A line strictly between the start and end lines is accepted without a column
					// check.
					if (lineIndex != start.__xx____xx______x__x____
						&& lineIndex != end.__xx____xx______x__x____)
					{
						return true;
					}

					// The column window narrows to the given columns only on the start and end
					// lines and spans the full line elsewhere.
					int fromColumn 
						= lineIndex == start.__xx____xx______x__x____
							    ? start._xx_xx_xx_xx_xx_x__x_ : 0;
					int toColumn 
						= lineIndex == end.__xx____xx______x__x____
							    ? end._xx_xx_xx_xx_xx_x__x_ : line.Length;

					if (line.Contains(___x__x__x_xxxx_____xxx_))
					{
						int markerCount = 0;
						for (int index = 0;
							index < fromColumn
							    && index < line.Length;
							index++)
						{
							if (line[index] == ___x__x__x_xxxx_____xxx_)
							{
								markerCount++;
							}
						}

						if (markerCount % 2 == 0)
						{
							return true;
						}

						for (int index = fromColumn;
							index < toColumn;
							index++)
						{
							if (line[index] == ___x__x__x_xxxx_____xxx_)
							{
								return true;
							}
						}
					}

					int terminatorIndex =
						line.IndexOf(_x_xx_xx__x_x___x__x_x_x);
					if (terminatorIndex != -1 && terminatorIndex < toColumn)
					{
						return true;
					}
				}
			}

			return false;
		}

		internal bool ______xxxx_____x_xx_xx__(int lineIndex)
		{
			string previousLine = __xx_x______xx__x_xxx__x[lineIndex - 1];
			return previousLine.Length == ___x_x__x__x_x______x_x 
				&& previousLine[0] == __xxxx___x_x__xxxx__;
		}

		internal List<_xx_xx_x____xxxx_x___x_x> _xx_x__x__x_xx_xxxx_x_x()
		{
			List<_____xx___xxxxxxx_x_xx__> positions =
				new List<_____xx___xxxxxxx_x_xx__>();
			bool inPlainRun = false;

			for (int lineIndex = 0; 
				lineIndex < __xx_x______xx__x_xxx__x.Count; lineIndex++)
			{
				string line = __xx_x______xx__x_xxx__x[lineIndex];

				int markerIndex = line.IndexOf(___x__x__x_xxxx_____xxx_);
				int terminatorIndex = line.IndexOf(_x_xx_xx__x_x___x__x_x_x);
				bool isSpecialLine = _xxx_xxx_______x_x_xxxxx(line) 
					    || _xx___x____x___xx_x_xx__(line);

				if (markerIndex == -1 
					&& terminatorIndex == -1
					&& !isSpecialLine)
				{
					if (!inPlainRun)
					{
						positions.Add(new _____xx___xxxxxxx_x_xx__(lineIndex, 0));
						inPlainRun = true;
					}
					continue;
				}

				// A special line closes any open run and is then skipped, so it never contributes
				// its own segments.
				bool startsMarked = markerIndex != -1 || isSpecialLine;
				if (inPlainRun && startsMarked)
				{
					positions.Add(new _____xx___xxxxxxx_x_xx__(lineIndex - 1, 
						__xx_x______xx__x_xxx__x[lineIndex - 1].Length));
				}
				if (!inPlainRun && !startsMarked)
				{
					positions.Add(new _____xx___xxxxxxx_x_xx__(lineIndex, 0));
				}
				inPlainRun = false;

				if (isSpecialLine)
				{
					continue;
				}

				bool inPlainText = !startsMarked;

				for (int charIndex = 0; charIndex < line.Length; charIndex++)
				{
					if (line[charIndex] == ___x__x__x_xxxx_____xxx_)
					{
						positions.Add(new _____xx___xxxxxxx_x_xx__(lineIndex,
							charIndex + (!inPlainText ? 1 : 0)));
						inPlainText = !inPlainText;
					}
					else if (line[charIndex] == _x_xx_xx__x_x___x__x_x_x)
					{
						if (inPlainText)
						{
							positions.Add(new _____xx___xxxxxxx_x_xx__(lineIndex,
								charIndex));
						}
						inPlainText = false;
						break;
					}
				}
				if (inPlainText)
				{
					positions.Add(new _____xx___xxxxxxx_x_xx__(lineIndex, line.Length));
					inPlainText = false;
				}
			}

			// A run still open after the last line is closed with the end position value.
			if (inPlainRun)
			{
				positions.Add(_xx___xx__x___x__xx__x);
			}

			List<_xx_xx_x____xxxx_x___x_x> ranges =
				new List<_xx_xx_x____xxxx_x___x_x>();
			for (int index = 0; index < positions.Count; index += 2)
			{
				ranges.Add(new _xx_xx_x____xxxx_x___x_x(positions[index], 
					positions[index + 1]));
			}

			return ranges;
		}

		internal List<_xx_xx_x____xxxx_x___x_x> __xxx__xxxx___x_x__xxxx(int lineNumber)
		{
			List<_____xx___xxxxxxx_x_xx__> positions =
				new List<_____xx___xxxxxxx_x_xx__>();

			int lineIndex = lineNumber;

			string line = __xx_x______xx__x_xxx__x[lineIndex];

			int markerIndex = line.IndexOf(___x__x__x_xxxx_____xxx_);
			int terminatorIndex = line.IndexOf(_x_xx_xx__x_x___x__x_x_x);

			if (markerIndex == -1 && terminatorIndex == -1)
			{
				positions.Add(new _____xx___xxxxxxx_x_xx__(lineIndex, 0));
				positions.Add(new _____xx___xxxxxxx_x_xx__(lineIndex, line.Length));
			}
			else
			{
				var inPlainText = markerIndex == -1;

				if (inPlainText)
				{
					positions.Add(new _____xx___xxxxxxx_x_xx__(lineIndex, 0));
				}

				for (int charIndex = 0; charIndex < line.Length; charIndex++)
				{
					if (line[charIndex] == ___x__x__x_xxxx_____xxx_)
					{
						positions.Add(new _____xx___xxxxxxx_x_xx__(lineIndex,
							charIndex + (!inPlainText ? 1 : 0)));
						inPlainText = !inPlainText;
					}
					else if (line[charIndex] == _x_xx_xx__x_x___x__x_x_x)
					{
						if (inPlainText) 
						{
							positions.Add(new _____xx___xxxxxxx_x_xx__(lineIndex,
								charIndex));
						}
						inPlainText = false;
						break;
					}
				}
				if (inPlainText)
				{
					positions.Add(new _____xx___xxxxxxx_x_xx__(lineIndex, line.Length));
				}
			}

			List<_xx_xx_x____xxxx_x___x_x> ranges =
				new List<_xx_xx_x____xxxx_x___x_x>();
			for (int index = 0; index < positions.Count; index += 2)
			{
				ranges.Add(new _xx_xx_x____xxxx_x___x_x(positions[index], 
					positions[index + 1]));
			}

			return ranges;
		}

		/// <summary>
		/// True when the start and end positions stored for the id are equal.
		/// </summary>
		public bool ___x__x__xxxxxx_xx_xx___(Guid id)
		{
			__xxx_x___x___x__x__xx_x(id, false, out _____xx___xxxxxxx_x_xx__ start, out _____xx___xxxxxxx_x_xx__ end);

			return start == end;
		}

		public int _xx___xx_xxx__xx_xxxx__x
		{
			get { return __xx_x______xx__x_xxx__x.Count; }
		}

		public string _xxxx__x_x__xx_xxxxxx__x(System.Guid id)
		{
			// The lookups by id go through the store's indexer, so the id must be present.
			return _______x_xx_xx_x_x___x_x[id]._x_x_x_xxx_xxx_xx___xx_;
		}

		public List<System.Guid> _x____x_xx__x__xxxxx___x 
		{
			// ToList copies the keys, so changes to the returned list do not affect the store.
			get { return _______x_xx_xx_x_x___x_x.Keys.ToList(); }
		}

		public int ___x_xx__x_xx_x_______(System.Guid id)
		{
			return _______x_xx_xx_x_x___x_x[id]._xxxx_x___x_x_____xx;
		}

		public int __xx_______x_x_xxxxx__x_(System.Guid id)
		{
			return _______x_xx_xx_x_x___x_x[id]._xxxxx___x_x___xxxxxx__x;
		}
	}
}
