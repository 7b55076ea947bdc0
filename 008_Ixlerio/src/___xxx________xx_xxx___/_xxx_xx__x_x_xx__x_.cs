/*
 * Answers region and marker questions for a line-based text buffer kept as a list of strings,
 * where private-use characters inside lines mark region switches, stops, block lines, names and
 * quotes. Each query reads a line through the line accessor and scans it for these markers to
 * decide whether a position or span lies inside a region, and which named or inline range sits at
 * or near a caret. IsInsideRegion is the core check: IsRangeInRegion, IsCaretRangeInRegion and
 * TryFindRangeAt call it, and it relies on IsBlockLine and TryGetLineRanges. GetOpenRanges and
 * GetLineOpenRanges use the same switch and stop scan to produce start/end pairs, and region
 * metadata is looked up by Guid.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixlerio.___xxx________xx_xxx___
{
	public partial class _xxx_xx__x_x_xx__x_ {
		public ___xxxxxxx_x_x___x__xx Mode;
		/// <summary>
		/// These U+F40x private-use characters are embedded directly in line text, so every
		/// scanning method below tests lines with Contains or IndexOf on them.
		/// </summary>
		public const char RegionSwitch = '\uF400';
		public const char OpenMarker = '\uF401';
		public const char ContinueMarker = '\uF402';
		public const char CloseMarker = '\uF403';
		public const char SpareMarker = '\uF404';
		public const char LineMarker = '\uF405';
		public const char RegionStop = '\uF406';
		public const char NameMarker = '\uF407';
		public const char QuoteMarker = '\uF408';
		public const char ExtraMarker = '\uF409';
		/// <summary>
		/// ReplaceHiddenMarkers turns each HiddenMarker into '*'.
		/// </summary>
		public const char HiddenMarker = '\uF50A';
		private const int ReservedLimit = 10;
		private _xxxxx_x__xxx____x_x _context;
		
		public System.EventHandler Changed;
		public System.EventHandler Refreshed;

		public System.EventHandler<_x_xxx__xxxxxxx___x_xxxx> LineAdded;
		public System.EventHandler<_x_xxx__xxxxxxx___x_xxxx> LineRemoved;
		public System.EventHandler<_x_xxx__xxxxxxx___x_xxxx> LineChanged;
		public System.EventHandler<_x_xxx__xxxxxxx___x_xxxx> LineMoved;
		public System.EventHandler<_x_xxx__xxxxxxx___x_xxxx> LinesCleared;

		public System.EventHandler<__xxxxx_x__xx___x_xx___> RegionCreated;
		public System.EventHandler<__xxxxx_x__xx___x_xx___> RegionRemoved;

		private bool _isDirty;
		private bool _isLocked;
		private bool _isBusy;

		private const long ShortInterval = 500000;
		private const long LongInterval = 1000000;

		public const char ZeroWidthSpace = '\u200B';

		/// <summary>
		/// Rewrites lines in place, one index at a time through the per-line method.
		/// </summary>
		internal void ReplaceHiddenMarkers() {
			for (int lineIndex = 0; lineIndex < __x__x_x__x_x_x_xxx_x__.Count; lineIndex++) {
				ReplaceHiddenMarkersInLine(lineIndex);
			}
		}

		/// <summary>
		/// lineIndex must be a valid list index. The Contains test leaves lines without the marker
		/// as the same string instead of replacing them with a copy.
		/// </summary>
		public void ReplaceHiddenMarkersInLine(int lineIndex) {
			if (__x__x_x__x_x_x_xxx_x__[lineIndex].Contains(HiddenMarker)) {
				__x__x_x__x_x_x_xxx_x__[lineIndex] = ReplaceHiddenMarkers(__x__x_x__x_x_x_xxx_x__[lineIndex]);
			}
		}

		internal static string ReplaceHiddenMarkers(string text) {
			return text.Replace(HiddenMarker, '*');
		}

		public bool IsPlainMode {
			get {
				return Mode == ___xxxxxxx_x_x___x__xx.__x___x_xxxx____xx_xx__x;
			}
		}

		public bool IsQuoteMode {
			get {
				return Mode == ___xxxxxxx_x_x___x__xx._xxxx_________xxx_x_xxxx;
			}
		}

		/// <summary>
		/// XOR transform that undoes itself: applying it twice with the same key returns the input.
		/// The seed is the char-wrapped sum of the first four key characters, so the key needs at
		/// least four. Character i is XORed with (seed + 7*i) % 255; with seed 100, index 3 uses
		/// (100+21)%255 = 121.
		/// </summary>
		private static string DecodeString(string text, string key) {
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);

			char[] chars = text.ToCharArray();
			for (int index = 0; index < chars.Length; index++) {
				chars[index] = (char)(chars[index] ^ ((seed + index * 7) % byte.MaxValue));
			}

			return new string(chars);
		}

		/// <summary>
		/// When true, HasRegionSwitch reports true for every position without reading any line.
		/// </summary>
		public bool TreatAllAsRegion {
			get;
			private set;
		}

		/// <summary>
		/// Makes IsRangeInRegion, and IsInRegion through it, report every span as inside a region,
		/// unless the caller passes honorIgnore false.
		/// </summary>
		public bool IgnoreRegions {
			get;
			set;
		}

		/// <summary>
		/// A single position is checked as a zero-length span.
		/// </summary>
		public bool IsInRegion(_xx_x_____xxxx_x_____xx_ position, bool honorIgnore = true, bool checkNames = false) {
			return IsRangeInRegion(position, position, honorIgnore, checkNames);
		}

		/// <summary>
		/// Goes through the strict path, where a line whose marker is ContinueMarker is not taken
		/// as a block line by that marker alone.
		/// </summary>
		public bool IsCaretInRegion(_xx_x_____xxxx_x_____xx_ position, bool honorIgnore = true, bool checkNames = false) {
			return IsCaretRangeInRegion(position, position, honorIgnore, checkNames);
		}

		/// <summary>
		/// Returns false whenever quote mode is off, and true when the line is null or has no
		/// QuoteMarker. Otherwise, an even number of QuoteMarkers before the column means outside.
		/// With markers at columns 2 and 6, column 4 sees one (false) and column 8 sees two (true).
		/// The column must not exceed the line length.
		/// </summary>
		public bool IsOutsideQuote(_xx_x_____xxxx_x_____xx_ position) {
			if (!IsQuoteMode) {
				return false;
			}

			string line = _xxx_xx_x_xx_x_xx____x_x(position._x_x__xxx___xx____xxx_x);

			if (line == null || !line.Contains(QuoteMarker)) {
				return true;
			}

			int quoteCount = 0;

			for (int i = 0; i < position.___xxx_xx_xx_____xxx___x; i++) {
				if (line[i] == QuoteMarker) {
					quoteCount++;
				}
			}
			return quoteCount % 2 == 0;
		}

		/// <summary>
		/// Only the position's line is searched for RegionSwitch; the column plays no part.
		/// </summary>
		public bool HasRegionSwitch(_xx_x_____xxxx_x_____xx_ position) {
			if (TreatAllAsRegion) {
				return true;
			}

			// Stops the line lookup below from running on an empty buffer.
			if (LineCount == 0) {
				return false;
			}

			if (_xxx_xx_x_xx_x_xx____x_x(position._x_x__xxx___xx____xxx_x).IndexOf(RegionSwitch) != -1) {
				return true;
			}
			return false;
		}

		public bool IsRangeInRegion(_xx_x_____xxxx_x_____xx_ start, _xx_x_____xxxx_x_____xx_ end, bool honorIgnore = true, bool checkNames = false) {
			if (honorIgnore && IgnoreRegions) {
				return true;
			}
			return IsInsideRegion(start, end, checkNames, false);
		}

		public bool IsCaretRangeInRegion(_xx_x_____xxxx_x_____xx_ start, _xx_x_____xxxx_x_____xx_ end, bool honorIgnore = true, bool checkNames = false) {
			return IsInsideRegion(start, end, checkNames, true);
		}

		private bool HasRegionMarker(string text) {
			return text.Contains(RegionSwitch) || text.Contains(RegionStop);
		}

		/// <summary>
		/// The checks run in the order Open, Continue, Close, Line, so a line holding several
		/// markers reports only the first one in that order.
		/// </summary>
		public static bool TryGetBlockMarker(string text, out char? marker) {
			if (text.Contains(OpenMarker)) {
				marker = OpenMarker;
				return true;
			}
			if (text.Contains(ContinueMarker)) {
				marker = ContinueMarker;
				return true;
			}
			if (text.Contains(CloseMarker)) {
				marker = CloseMarker;
				return true;
			}
			if (text.Contains(LineMarker)) {
				marker = LineMarker;
				return true;
			}
			marker = null;
			return false;
		}

		/// <summary>
		/// A null line always counts as a block line. In strict mode, a line whose reported marker
		/// is ContinueMarker falls through to the test below. There it counts only if the region
		/// found for that line index starts and ends on different lines.
		/// </summary>
		private bool IsBlockLine(string line, int lineIndex, bool strict) {
			char? marker = null;
			if (line == null || TryGetBlockMarker(line, out marker)) {
				if (!strict || marker != ContinueMarker) {
					return true;
				}
			}
			if (_xx_x_xx_xx_xx__xx_x_x_x(line)) {
				Guid regionId = _____xx__x__x__x__xxx__x(lineIndex);
				_xx_x_____xxxx_x_____xx_ regionStart, regionEnd;
				_xx_x___x____xxxxxxx_(regionId, false, out regionStart, out regionEnd);
				return regionStart._x_x__xxx___xx____xxx_x != regionEnd._x_x__xxx___xx____xxx_x;
			}
			return false;
		}

		/// <summary>
		/// Text without OpenMarker, or text whose named ranges are found (lineIndex -1), is a block
		/// only if it has a Close or Line marker. Text with OpenMarker but no named ranges is
		/// always a block.
		/// </summary>
		public bool IsBlockText(string text) {
			if (!text.Contains(OpenMarker) || TryGetLineRanges(text, -1, out _)) {
				return text.Contains(CloseMarker) || text.Contains(LineMarker);
			}
			return true;
		}

		internal bool LineHasRegionMarker(int lineIndex) {
			return HasRegionMarker(_xxx_xx_x_xx_x_xx____x_x(lineIndex));
		}

		/// <summary>
		/// Null-safe: a missing line has no close marker.
		/// </summary>
		internal bool LineHasCloseMarker(int lineIndex) {
			string str = _xxx_xx_x_xx_x_xx____x_x(lineIndex);
			return str != null && (str.Contains(CloseMarker) || str.Contains(LineMarker));
		}

		/// <summary>
		/// True only if every line above lineIndex holds a Close or Line marker, so index 0 always
		/// yields true.
		/// </summary>
		internal bool PrecedingLinesClosed(int lineIndex) {
			while (lineIndex > 0) {
				lineIndex--;
				if (!LineHasCloseMarker(lineIndex)) {
					return false;
				}
			}
			return true;
		}

		internal bool IsBlockLineAt(int lineIndex, bool strict) {
			return IsBlockLine(_xxx_xx_x_xx_x_xx____x_x(lineIndex), lineIndex, strict);
		}

		/// <summary>
		/// Each match becomes a single-line range from its index to index plus length. It is named
		/// by the first space-separated word of group 2, and when group 2 has no words the name is
		/// kept as is.
		/// </summary>
		private static List<Tuple<__x_____x_x____x__x, string>> FindNamedRanges(string text, int lineIndex) {
			List<Tuple<__x_____x_x____x__x, string>> result = new List<Tuple<__x_____x_x____x__x, string>>();
			foreach (var match in ____xxxx_x_____x__x____x.__xxxx__xxxx_____xx____(text)) {
				__x_____x_x____x__x range = new __x_____x_x____x__x(new _xx_x_____xxxx_x_____xx_(lineIndex, match.__xx___x__x_xxx__x__x), new _xx_x_____xxxx_x_____xx_(lineIndex, match.__xx___x__x_xxx__x__x + match._______xx_xx___xxxx_xx__));
				string name = match.___xxxx__xx_xx__x__x_x_[2].__xxx_x___xxxxxxx_x___;
				string[] words = name.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
				if (words.Length > 0) {
					name = words[0];
				}
				Tuple<__x_____x_x____x__x, string> entry = new Tuple<__x_____x_x____x__x, string>(range, name);
				result.Add(entry);
			}
			return result;
		}

		public string GetNameAt(_xx_x_____xxxx_x_____xx_ position) {
			string line = _xxx_xx_x_xx_x_xx____x_x(position._x_x__xxx___xx____xxx_x);

			if (line[position.___xxx_xx_xx_____xxx___x] != NameMarker) {
				throw new Exception(DecodeString("ßÐÆÀ\u0097Îª¿º®\u0088\u0087\u0081Ö\u0093jx3|N]AR\u001D%?r", "ÈD-a.Zb\u0088") + $"{position}");
			}

			string rest = line.Substring(position.___xxx_xx_xx_____xxx___x + 1);
			int endIndex = rest.IndexOf(NameMarker);
			if (endIndex == -1) {
				throw new Exception(DecodeString("", "=z7e\u007F.£") + $"{position}");
			}

			return rest.Remove(endIndex);
		}

		/// <summary>
		/// Same range building as FindNamedRanges, but group 2 is kept whole as the name.
		/// </summary>
		private static List<Tuple<__x_____x_x____x__x, string>> FindInlineRanges(string text, int lineIndex) {
			List<Tuple<__x_____x_x____x__x, string>> result = new List<Tuple<__x_____x_x____x__x, string>>();
			foreach (var match in __x_xxxx_xxxx_x_xxx__x_x._x_xx_xx__xxxx_x_xx_(text)) {
				__x_____x_x____x__x range = new __x_____x_x____x__x(new _xx_x_____xxxx_x_____xx_(lineIndex, match.__xx___x__x_xxx__x__x), new _xx_x_____xxxx_x_____xx_(lineIndex, match.__xx___x__x_xxx__x__x + match._______xx_xx___xxxx_xx__));
				string name = match.___xxxx__xx_xx__x__x_x_[2].__xxx_x___xxxxxxx_x___;
				Tuple<__x_____x_x____x__x, string> entry = new Tuple<__x_____x_x____x__x, string>(range, name);
				result.Add(entry);
			}
			return result;
		}

		/// <summary>
		/// ranges is never null on return. The method fails for a null or non-strict-block line,
		/// and succeeds only if the transformed line yields at least one named range.
		/// </summary>
		private bool TryGetLineRanges(string line, int lineIndex, out List<__x_____x_x____x__x> ranges) {
			ranges = new List<__x_____x_x____x__x>();
			if (line == null || !IsBlockLine(line, lineIndex, true)) {
				return false;
			}
			line = ____xxx_xx_xxx_x___x_x(line, lineIndex);

			var entries = FindNamedRanges(line, lineIndex);
			foreach (var entry in entries) {
				ranges.Add(entry.Item1);
			}

			return ranges.Count > 0;
		}

		/// <summary>
		/// On failure nearestRange is a range built from the static position on both ends and
		/// rangeName is null. The winner is the range whose start or end column is closest to the
		/// caret, and because the comparisons are strict, a tie keeps the earlier match.
		/// </summary>
		public bool TryFindNearestRange(_xx_x_____xxxx_x_____xx_ position, out __x_____x_x____x__x nearestRange, out string rangeName, __xxx_xxxx_x__xxx_xx_xx_ searchMode = __xxx_xxxx_x__xxx_xx_xx_._x___xx_x_xx__x_xx__x_xx, bool strict = true) {
			string line = _xxx_xx_x_xx_x_xx____x_x(position._x_x__xxx___xx____xxx_x);
			rangeName = null;
			nearestRange = new __x_____x_x____x__x(_xx_x_____xxxx_x_____xx_._x___xxxx________xxxxxxx, _xx_x_____xxxx_x_____xx_._x___xxxx________xxxxxxx);
			if (!IsBlockLine(line, position._x_x__xxx___xx____xxx_x, strict)) {
				return false;
			}

			line = ____xxx_xx_xxx_x___x_x(line, position._x_x__xxx___xx____xxx_x);

			int bestDistance = int.MaxValue;

			var entries = FindNamedRanges(line, position._x_x__xxx___xx____xxx_x);
			foreach (var entry in entries) {
				__x_____x_x____x__x range = entry.Item1;
				int startDistance = System.Math.Abs(range._xx__x______x_xx_xxx_x_x.___xxx_xx_xx_____xxx___x - position.___xxx_xx_xx_____xxx___x);
				int endDistance = System.Math.Abs(range.__xx_xx_x________x____x.___xxx_xx_xx_____xxx___x - position.___xxx_xx_xx_____xxx___x);
				// A range is skipped when, in the first listed mode, its start is within one
				// column of the caret, or in the second mode its end is. With the caret at column
				// 10 and a range 4..9, the distances are 6 and 1, so that range wins unless the
				// end-excluding mode applies.
				if (!(searchMode == __xxx_xxxx_x__xxx_xx_xx_._xxxx_xx__x__x__xx___ && startDistance <= 1
					|| searchMode == __xxx_xxxx_x__xxx_xx_xx_.___xx____x___xxx____x__ && !(endDistance > 1))
				) {
					if (startDistance < bestDistance) {
						bestDistance = startDistance;
						nearestRange = range;
						rangeName = entry.Item2;
					}
					if (endDistance < bestDistance) {
						bestDistance = endDistance;
						nearestRange = range;
						rangeName = entry.Item2;
					}
				}
			}

			if (bestDistance < int.MaxValue) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// Named ranges are tried first. Inline ranges are tried only when the position is outside
		/// every region, checked without name matching and without strict mode.
		/// </summary>
		public bool TryFindRangeAt(_xx_x_____xxxx_x_____xx_ position, out __x_____x_x____x__x foundRange) {
			string str = _xxx_xx_x_xx_x_xx____x_x(position._x_x__xxx___xx____xxx_x);
			var entries = FindNamedRanges(str, position._x_x__xxx___xx____xxx_x);
			foreach (var entry in entries) {
				__x_____x_x____x__x range = entry.Item1;
				if (range.__x_xxxxxx__x_xx_xxx_(position)) {
					foundRange = range;
					return true;
				}
			}

			if (!IsInsideRegion(position, position, false, false)) {
				foreach (var entry in FindInlineRanges(str, position._x_x__xxx___xx____xxx_x)) {
					__x_____x_x____x__x range = entry.Item1;
					if (range.__x_xxxxxx__x_xx_xxx_(position)) {
						foundRange = range;
						return true;
					}
				}
			}

			foundRange = null;
			return false;
		}

		/// <summary>
		/// Lines are walked from start to end, and the first block line decides the result. That is
		/// true, unless checkNames is set and a named range on that line starts exactly at both
		/// start and end, for example a caret on a name's first column. A null line is a block
		/// line, so the marker tests below never see null.
		/// </summary>
		public bool IsInsideRegion(_xx_x_____xxxx_x_____xx_ start, _xx_x_____xxxx_x_____xx_ end, bool checkNames = false, bool strict = false) {
			for (int lineIndex = start._x_x__xxx___xx____xxx_x; lineIndex <= end._x_x__xxx___xx____xxx_x; lineIndex++) {
				string line = _xxx_xx_x_xx_x_xx____x_x(lineIndex);
				if (IsBlockLine(line, lineIndex, strict)) {
					List<__x_____x_x____x__x> lineRanges;
					if (checkNames && TryGetLineRanges(line, lineIndex, out lineRanges)) {
						foreach (__x_____x_x____x__x range in lineRanges) {
							if (start == range._xx__x______x_xx_xxx_x_x && end == range._xx__x______x_xx_xxx_x_x) {
								return false;
							}
						}
					}
					return true;
				}
				if (HasRegionMarker(line)) {
					// A line with a marker that lies strictly between the two endpoint lines is
					// inside a region outright.
					if (lineIndex != start._x_x__xxx___xx____xxx_x && lineIndex != end._x_x__xxx___xx____xxx_x) {
						return true;
					}

					int firstColumn = lineIndex == start._x_x__xxx___xx____xxx_x ? start.___xxx_xx_xx_____xxx___x : 0;
					int lastColumn = lineIndex == end._x_x__xxx___xx____xxx_x ? end.___xxx_xx_xx_____xxx___x : line.Length;
					if (line.Contains(RegionSwitch)) {
						int switchCount = 0;
						// An even number of switches before firstColumn returns true. An odd
						// number returns true only if another switch falls in [firstColumn,
						// lastColumn).
						for (int column = 0; column < firstColumn && column < line.Length; column++) {
							if (line[column] == RegionSwitch) {
								switchCount++;
							}
						}
						if (switchCount % 2 == 0) {
							return true;
						}
						for (int i = firstColumn; i < lastColumn; i++) {
							if (line[i] == RegionSwitch) {
								return true;
							}
						}
					}

					// A RegionStop before lastColumn also counts as inside.
					int stopIndex = line.IndexOf(RegionStop);
					if (stopIndex != -1 && stopIndex < lastColumn) {
						return true;
					}
				}
			}
			return false;
		}

		internal bool IsMarkerLine(int lineNumber) {
			string line = __x__x_x__x_x_x_xxx_x__[lineNumber - 1];
			return line.Length == __xxx__xx_x_x__xxx_xx___ && line[0] == LineMarker;
		}

		/// <summary>
		/// Builds a flat list that alternates start and end positions, then pairs neighbours into
		/// ranges. Runs of plain lines merge into one range, ending at the end of the previous line
		/// when a switch line or block line follows. A stop-only line lets the run continue up to
		/// the stop.
		/// </summary>
		internal List<__x_____x_x____x__x> GetOpenRanges() {
			List<_xx_x_____xxxx_x_____xx_> positions = new List<_xx_x_____xxxx_x_____xx_>();

			bool inOpenRange = false;

			for (int lineIndex = 0; lineIndex < __x__x_x__x_x_x_xxx_x__.Count; lineIndex++) {
				string line = __x__x_x__x_x_x_xxx_x__[lineIndex];
				int switchIndex = line.IndexOf(RegionSwitch);
				int stopIndex = line.IndexOf(RegionStop);

				bool isBlock = IsBlockText(line) || _xx_x_xx_xx_xx__xx_x_x_x(line);

				if (switchIndex == -1 && stopIndex == -1 && !isBlock) {
					if (!inOpenRange) {
						positions.Add(new _xx_x_____xxxx_x_____xx_(lineIndex, 0));
					}
					inOpenRange = true;
				} else {
					bool hasSwitch = switchIndex != -1;
					if (inOpenRange && (hasSwitch || isBlock)) {
						positions.Add(new _xx_x_____xxxx_x_____xx_(lineIndex - 1, __x__x_x__x_x_x_xxx_x__[lineIndex - 1].Length));
					}
					if (!inOpenRange) {
						if (!hasSwitch && !isBlock) {
							positions.Add(new _xx_x_____xxxx_x_____xx_(lineIndex, 0));
						}
					}

					inOpenRange = false;
					if (!isBlock) {
						bool open = !hasSwitch;
						for (int i = 0; i < line.Length; i++) {
							if (line[i] == RegionSwitch) {
								positions.Add(new _xx_x_____xxxx_x_____xx_(lineIndex, i + (open ? 0 : 1)));
								open = !open;
							} else if (line[i] == RegionStop) {
								if (open) {
									positions.Add(new _xx_x_____xxxx_x_____xx_(lineIndex, i));
								}
								open = false;
								break;
							}
						}
						if (open) {
							positions.Add(new _xx_x_____xxxx_x_____xx_(lineIndex, line.Length));
							open = false;
						}
					}
				}
			}

			// A run still going at the end of the buffer is closed with the end position held in
			// the field.
			if (inOpenRange) {
				positions.Add(___x__x__xx___x__xx_x_x);
			}

			List<__x_____x_x____x__x> ranges = new List<__x_____x_x____x__x>();
			for (int i = 0; i < positions.Count; i += 2) {
				ranges.Add(new __x_____x_x____x__x(positions[i], positions[i + 1]));
			}

			return ranges;
		}

		/// <summary>
		/// Same switch and stop scan as GetOpenRanges, limited to one line with no block or
		/// cross-line handling. A line with no switch or stop gives one range covering the whole
		/// line.
		/// </summary>
		internal List<__x_____x_x____x__x> GetLineOpenRanges(int lineIndex) {
			List<_xx_x_____xxxx_x_____xx_> positions = new List<_xx_x_____xxxx_x_____xx_>();
			string line = __x__x_x__x_x_x_xxx_x__[lineIndex];
			int switchIndex = line.IndexOf(RegionSwitch);
			int stopIndex = line.IndexOf(RegionStop);
			if (switchIndex == -1 && stopIndex == -1) {
				positions.Add(new _xx_x_____xxxx_x_____xx_(lineIndex, 0));
				positions.Add(new _xx_x_____xxxx_x_____xx_(lineIndex, line.Length));
			} else {
				bool open = switchIndex == -1;
				if (open) {
					positions.Add(new _xx_x_____xxxx_x_____xx_(lineIndex, 0));
				}

				for (int i = 0; i < line.Length; i++) {
					if (line[i] == RegionSwitch) {
						positions.Add(new _xx_x_____xxxx_x_____xx_(lineIndex, i + (!open ? 1 : 0)));
						open = !open;
					} else if (line[i] == RegionStop) {
						if (open) {
							positions.Add(new _xx_x_____xxxx_x_____xx_(lineIndex, i));
						}
						open = false;
						break;
					}
				}
				if (open) {
					positions.Add(new _xx_x_____xxxx_x_____xx_(lineIndex, line.Length));
				}
			}

			List<__x_____x_x____x__x> ranges = new List<__x_____x_x____x__x>();
			for (int i = 0; i < positions.Count; i += 2) {
				ranges.Add(new __x_____x_x____x__x(positions[i], positions[i + 1]));
			}
			return ranges;
		}

		/// <summary>
		/// A region is empty when its computed start and end positions are equal.
		/// </summary>
		public bool IsRegionEmpty(Guid regionId) {
			_xx_x_____xxxx_x_____xx_ regionStart, regionEnd;
			_xx_x___x____xxxxxxx_(regionId, false, out regionStart, out regionEnd);
			return regionStart == regionEnd;
		}

		public int LineCount {
			get {
				return __x__x_x__x_x_x_xxx_x__.Count;
			}
		}

		public string GetRegionName(Guid regionId) {
			return __x_xx__x_x__xxxxxxx_x__[regionId].__x___xxxxxxxxxxxxx_x_x;
		}

		public List<Guid> RegionIds {
			get {
				// ToList returns a new list, so changing it does not change the region collection.
				return __x_xx__x_x__xxxxxxx_x__.Keys.ToList();
			}
		}

		public int GetRegionIndex(Guid regionId) {
			return __x_xx__x_x__xxxxxxx_x__[regionId]._x_x_xxxx____xxx_x___x_;
		}

		public int GetRegionLevel(Guid regionId) {
			return __x_xx__x_x__xxxxxxx_x__[regionId]._xx__x_x____x_x_xxxx____;
		}

		/// <summary>
		/// Looks up the region found for the position, then reads its name by id.
		/// </summary>
		public string GetRegionName(_xx_x_____xxxx_x_____xx_ position) {
			return GetRegionName(_____xx__x__x__x__xxx__x(position));
		}

		public bool IsRegionCollapsed(Guid regionId) {
			return __x_xx__x_x__xxxxxxx_x__[regionId].__xx_x_xx_xxx___xxxxxx;
		}
	}
}
