/*
 * Converts positions between raw block text and a filtered character list in which format-marker
 * spans are hidden, and strips several marker kinds from one block. A model position is a block
 * index plus an offset, which can be packed into an Int64 or summed into one linear offset across
 * all blocks. Both position conversions rebuild the same character list from the block's text, so
 * they stay inverses only while they use the same code flag and line-break setting. For blocks
 * that are split into parts, the text is first narrowed to one part and one line, whose numbers
 * sit in nullable fields of the view-side position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Ixlerio.__xxxx__xx__x_xxxxxx___
{
	public partial class __xxx_x__xx_x__xx_xx__x_
	{
		/// <summary>
		/// Runs in place and returns at once when the flag checked first is set, so no edit is
		/// recorded then. The block is changed only if the stripped text differs from the original.
		/// When it does, the whole block text is deleted and reinserted between two calls on the
		/// object passed in.
		/// </summary>
		public void _xx_x___xxxx_____x_x_xx_(int _x_x__xx_x_xx____xx, _xx___x___xxx_xx_xx_xx_ _x_xx_xxxx____x____xx_x) {
			if (_x_xx__x_xx____xx_xx____) {
				return;
			}
			String text = _____x_x___x_xx_xxxxxx__(_x_x__xx_x_xx____xx);
			String originalText = text;
			// Code blocks skip detection and keep rangeStart and rangeEnd at 0, so the removal
			// steps work on an empty range.
			Boolean isCode = __x________x__xx__xxx___(_x_x__xx_x_xx____xx) || __x__x__xxxx__x_xxxx__.____x_x__x___x_x_xxxxx(text);
			Int32 rangeStart = 0;
			Int32 rangeEnd = 0;
			____xxxxx_xxx_x__xx_xx_x contentKind;
			__x__x_xxx_xxx_x_xxxxxxx detected;
			Int32 detectedCount;
			// Detection also reports the range the later steps are limited to.
			contentKind = isCode ? ____xxxxx_xxx_x__xx_xx_x.Code : __x__x__xxxx__x_xxxx__._x_xxx__xx__xx__x___x___(text, _xx_____xx_x__xx_xxx__x_(_x_x__xx_x_xx____xx), out detected, out rangeStart, out rangeEnd, out detectedCount, _x____x_____xxxxxxxx_xx);
			text = __x__x__xxxx__x_xxxx__._xx__xxx_xxxxx_xx_x__x_x(text, "", "", contentKind, rangeStart, rangeEnd, _x____xx__xx___x___x___, _x___xxxxx____x________);
			// Each removal shortens the text, so rangeEnd is reduced by the removed lengths before
			// the next kind is searched. Otherwise later searches would run past the real end. For
			// example, a range of 0 to 20 that loses two 2-character marks ends at 16.
			rangeEnd -= _xxx____xxxxx_xx_xxxxxx_(FormatMarkKind._xx__xxxx___xx_xx___x_, ref text, rangeStart, rangeEnd, contentKind).Sum(range => range.Item2);
			rangeEnd -= _xxx____xxxxx_xx_xxxxxx_(FormatMarkKind._x__xx__x__x__xx_xxx, ref text, rangeStart, rangeEnd, contentKind).Sum(range => range.Item2);
			rangeEnd -= _xxx____xxxxx_xx_xxxxxx_(FormatMarkKind._____x_x________x__xx_xx, ref text, rangeStart, rangeEnd, contentKind).Sum(range => range.Item2);
			rangeEnd -= _xxx____xxxxx_xx_xxxxxx_(FormatMarkKind.__xx___x____x_x_x_xx, ref text, rangeStart, rangeEnd, contentKind).Sum(range => range.Item2);
			rangeEnd -= _xxx____xxxxx_xx_xxxxxx_(FormatMarkKind._x___xxx___xxxxxxxxx_xxx, ref text, rangeStart, rangeEnd, contentKind).Sum(range => range.Item2);
			// Repeats the earlier transform with the last two arguments in swapped order, now on
			// the stripped text.
			text = __x__x__xxxx__x_xxxx__._xx__xxx_xxxxx_xx_x__x_x(text, "", "", contentKind, rangeStart, rangeEnd, _x___xxxxx____x________, _x____xx__xx___x___x___);
			if (originalText != text) {
				__xxx_x___x__xxx__x_x_xx blockStart = new __xxx_x___x__xxx__x_x_xx(_x_x__xx_x_xx____xx, 0);
				_xx__xx_xxx__x_x____xxx(_x_xx_xxxx____x____xx_x, _xxx_x_x_xxx__xx_x__x_x("", ""), false);
				Boolean removed;
				// Deletes originalText.Length characters from offset 0, which is the whole old
				// text. The insert then puts the new text at the same start.
				_xxxx__xxx__xx_xx__xx_x(blockStart, originalText.Length, _x_xx_xxxx____x____xx_x, out removed);
				Boolean inserted;
				// The out variable removed is reused here, so it holds the insert's value
				// afterwards.
				___x______x__xx___x__x_x(blockStart, text, _x_xx_xxxx____x____xx_x, out removed, out inserted, false);
				__xxx_x___xx_xxxx_______(_x_xx_xxxx____x____xx_x, _xxx_x_x_xxx__xx_x__x_x("GyNEG]m#)!5\u0006\u0008\u001E\u00038êþþûÕÜÆØÚ\u0090ªµª", "IA£æ\u0012!"));
			}
		}
		/// <summary>
		/// Removes every (start, length) range found for one marker kind from text and returns
		/// those ranges so the caller can total the removed lengths. The copy loop assumes ranges
		/// in ascending order that do not overlap. For example, "ab**cd**" with ranges (2,2) and
		/// (6,2) becomes "abcd", and the lengths sum to 4.
		/// </summary>
		private List<Tuple<Int32, Int32>> _xxx____xxxxx_xx_xxxxxx_(FormatMarkKind kind, ref String text, Int32 rangeStart, Int32 rangeEnd, ____xxxxx_xxx_x__xx_xx_x contentKind) {
			List<Tuple<Int32, Int32>> ranges = __x__x__xxxx__x_xxxx__._x_x__xxx__xxxx_xxx_xx_(kind, text, contentKind, rangeStart, rangeEnd, _x___xxxxx____x________);
			if (ranges.Count > 0) {
				StringBuilder builder = new StringBuilder();
				Int32 position = 0;
				foreach (Tuple<Int32, Int32> range in ranges) {
					String segment = text.Substring(position, range.Item1 - position);
					// The next copy starts right after the skipped range.
					position = range.Item1 + range.Item2;
					builder.Append(segment);
				}
				// Appends whatever follows the last range.
				builder.Append(text.Substring(position));
				text = builder.ToString();
			}
			return ranges;
		}
		public Int64 _xxx_x__xxx__xxx_x__xxx(__xxx_x___x__xxx__x_x_xx _xx_xxx_xxxxx_x_xx__) {
			// Packs a position as block times the multiplier plus offset. For example, block 3 and
			// offset 7 with multiplier M give 3M+7.
			return _xx_xxx_xxxxx_x_xx__.___x____x__x__x_x_xx__x_ * __x____x___xx_x_x_xxx__x + _xx_xxx_xxxxx_x_xx__._x_x__x__xx__xxxxx__xx__;
		}
		public Int32 ____x_xx__xxxx_x__x_x(__xxx_x___x__xxx__x_x_xx __x_xx__x_x___xxx_x_x___) {
			// Counts from block 0 across the whole block list, adding one separator per preceding
			// block.
			return _xxxx_x_xxx_________x_xx(_x_xxx__xxxxxxxx_xxx_, 0, __x_xx__x_x___xxx_x_x___);
		}
		/// <summary>
		/// Reverses the Int64 packing. The resulting position goes through the same normalising
		/// call as the linear-offset conversion, with true passed.
		/// </summary>
		public __xxx_x___x__xxx__x_x_xx _x_xx_xx_x__x__x______x_(Int64 _x__x_xx_xx_xx_x_x_x_x__) {
			int block = (int) (_x__x_xx_xx_xx_x_x_x_x__ / __x____x___xx_x_x_xxx__x);
			int offset = (int) (_x__x_xx_xx_xx_x_x_x_x__ % __x____x___xx_x_x_xxx__x);
			// A remainder above the threshold is read as a negative offset into the next block.
			// For example, (b+1)·M−3 yields block b and remainder M−3, which becomes block b+1
			// with offset −3.
			if (offset > _xx___x__xxxx_x_x__xx_) {
				offset -= (int) __x____x___xx_x_x_xxx__x;
				block++;
			}
			return _x__xxxxxx_x___x____xxx_(new __xxx_x___x__xxx__x_x_xx(block, 0), offset, true);
		}
		/// <summary>
		/// When the flag for code is set, no markers are used, so every character of the text is
		/// kept. Otherwise the content kind is detected and markers are collected from the text.
		/// </summary>
		public List<__xxx_x__xx_x__xx_xx__x_._x_xx__x_x__xx_x__> _x___xxx_xx___x_____xx_x(String _xxxxxxx_x__x_x___xx_x_x, Boolean _x__xx_x_x__x_xx_xx_x_xx, Boolean _____xxxx_____x__x____) {
			____xxxxx_xxx_x__xx_xx_x contentKind;
			List<FormatMark> markers;
			if (_x__xx_x_x__x_xx_xx_x_xx) {
				contentKind = ____xxxxx_xxx_x__xx_xx_x.Code;
				markers = new List<FormatMark>();
			} else {
				__x__x_xxx_xxx_x_xxxxxxx detected;
				Int32 rangeStart = 0;
				Int32 rangeEnd;
				Int32 detectedCount;
				contentKind = __x__x__xxxx__x_xxxx__._x_xxx__xx__xx__x___x___(_xxxxxxx_x__x_x___xx_x_x, false, out detected, out rangeStart, out rangeEnd, out detectedCount, _x____x_____xxxxxxxx_xx);
				markers = __x____xx_x_x_x___xxxx_(_xxxxxxx_x__x_x___xx_x_x, _x__xx_x_x__x_xx_xx_x_xx, false);
			}
			return _x___xxx_xx___x_____xx_x(_xxxxxxx_x__x_x___xx_x_x, contentKind, markers, _____xxxx_____x__x____);
		}
		/// <summary>
		/// Builds the list of characters that lie outside marker spans, each paired with its index
		/// in text. A depth counter goes up on on-markers and down on off-markers, and characters
		/// are emitted only when depth rises from 0.
		/// </summary>
		private List<__xxx_x__xx_x__xx_xx__x_._x_xx__x_x__xx_x__> _x___xxx_xx___x_____xx_x(String text, ____xxxxx_xxx_x__xx_xx_x contentKind, List<FormatMark> markers, Boolean addLineBreaks) {
			List<__xxx_x__xx_x__xx_xx__x_._x_xx__x_x__xx_x__> result = new List<__xxx_x__xx_x__xx_xx__x_._x_xx__x_x__xx_x__>();
			// Keeps only the marker kinds listed in the allowed set.
			markers = markers.Where<FormatMark>(item => ____xx_x_x_x______x_x__.Contains(item.Kind)).ToList<FormatMark>();
			List<FormatMark> extraMarkers = new List<FormatMark>();
			foreach (FormatMark marker in markers) {
				// An off-marker of this kind gets an on/off pair around its own offset. That hides
				// the one character at that offset.
				if (marker.Kind == FormatMarkKind._xxx___x_x_xx_x__x__xx && !marker.IsOn) {
					extraMarkers.Add(new FormatMark(FormatMarkKind.__xxx______x_xx__x_x___x, marker.Offset, true, (String) null, (String) null));
					extraMarkers.Add(new FormatMark(FormatMarkKind.__xxx______x_xx__x_x___x, marker.Offset + 1, false, (String) null, (String) null));
				}
			}
			// The closing on-marker at text.Length+1 makes the loop flush the trailing visible
			// text, including a '\0' entry for the end position text.Length.
			extraMarkers.Add(new FormatMark(FormatMarkKind.__xxx______x_xx__x_x___x, text.Length + 1, true, (String) null, (String) null));
			markers.AddRange(extraMarkers);
			// Sorting is required because the added markers were appended after the found ones and
			// the walk depends on offset order.
			markers.Sort();
			Int32 depth = 0;
			Int32 lastPosition = 0;
			for (Int32 index = 0; index < markers.Count; index++) {
				FormatMark current = markers[index];
				Int32 newDepth = depth + (current.IsOn ? 1 : -1);
				if (newDepth > 0 && depth == 0) {
					// Emits text from the last marker offset up to this one. For example, in
					// "a[b]c" with markers at 1 and 4, this yields a(0), then c(4) and '\0'(5) at
					// the closing marker.
					for (Int32 i = lastPosition; i < current.Offset; i++) {
						if (i == text.Length) {
							result.Add(new __xxx_x__xx_x__xx_xx__x_._x_xx__x_x__xx_x__('\0', i));
						} else {
							result.Add(new __xxx_x__xx_x__xx_xx__x_._x_xx__x_x__xx_x__(text[i], i));
						}
					}
					// With line breaks on, an on-marker of this kind becomes a '\n' entry at its
					// offset. The conversions below use these entries to tell line starts apart.
					if (addLineBreaks && current.Kind == FormatMarkKind.___x___xxxx_____x_xx_x && current.IsOn) {
						result.Add(new __xxx_x__xx_x__xx_xx__x_._x_xx__x_x__xx_x__('\n', current.Offset));
					}
				}
				lastPosition = current.Offset;
				depth = newDepth;
			}
			return result;
		}
		/// <summary>
		/// Maps a view position, made of a block, a character index and optional part and line
		/// numbers, back to a block offset. It returns None for a null input, a block past the
		/// count, a negative index, or a part or line that does not exist.
		/// </summary>
		public __xxx_x___x__xxx__x_x_xx _x_xxx_xx__xxxx_x_x_x(__xx_xxxx__x_xxxxxxx__x __x_x_____x__x_____x____) {
			if (__x_x_____x__x_____x____ == null || __x_x_____x__x_____x____.__x____x_xx__x_xx_ >= __xxx_xx_x_x_x___xxxxxx_) {
				return __xxx_x___x__xxx__x_x_xx.None;
			}
			Int32 block = __x_x_____x__x_____x____.__x____x_xx__x_xx_;
			Int32 index = __x_x_____x__x_____x____.__x______xxxx___x_xx_xx_;
			if (index < 0) {
				return __xxx_x___x__xxx__x_x_xx.None;
			}
			// Without the flag, the index already is the raw offset.
			if (!__x_x_____x__x_____x____.____x_x__x__x__xxxx_xx) {
				return new __xxx_x___x__xxx__x_x_xx(block, index);
			}
			Int32 offset = 0;
			String text = _____x_x___x_xx_xxxxxx__(block);
			List<__xxx_x__xx_x__xx_xx__x_._x_xx__x_x__xx_x__> chars;
			if (__x_x_____x__x_____x____._xxx_xx____x_xx_x_xxxx.HasValue) {
				if (__x_x_____x__x_____x____._x_x___x_x__x__x__xx_xxx.HasValue) {
					Int32[] starts = __x__x__xxxx__x_xxxx__.___x__x_xx__x__x__x_x_xx(text, false);
					if (starts.Length <= __x_x_____x__x_____x____._xxx_xx____x_xx_x_xxxx.Value) {
						return __xxx_x___x__xxx__x_x_xx.None;
					}
					// offset gathers how far the chosen part, and then the chosen line, starts
					// into the block. This is added back to every result.
					offset += starts[__x_x_____x__x_____x____._xxx_xx____x_xx_x_xxxx.Value];
					String part = __x__x__xxxx__x_xxxx__.____xx_x__xx___xxx_xxxxx(text, false)[__x_x_____x__x_____x____._xxx_xx____x_xx_x_xxxx.Value];
					if (__x_x_____x__x_____x____._x_x___x_x__x__x__xx_xxx.Value > 1) {
						MatchCollection matches = __x__x__xxxx__x_xxxx__.____x__xx_xx_xxxx__xx__x.Matches(part);
						if (matches.Count <= __x_x_____x__x_____x____._x_x___x_x__x__x__xx_xxx.Value - 2) {
							return __xxx_x___x__xxx__x_x_xx.None;
						}
						Int32 cut = matches[__x_x_____x__x_____x____._x_x___x_x__x__x__xx_xxx.Value - 2].Groups[1].Index + __x__x__xxxx__x_xxxx__._xxx__xx___x_xx_x_xxx__.Length;
						offset += cut;
						text = part.Substring(cut);
					} else {
						text = part;
					}
				}
			}
			chars = _x___xxx_xx___x_____xx_x(text, __x________x__xx__xxx___(block), true);
			// An index past the list is accepted only for blocks that pass the part check, and
			// then maps to the second-to-last entry of the starts array.
			if (index >= chars.Count) {
				if (!_xx_____xx_x__xx_xxx__x_(block)) {
					return __xxx_x___x__xxx__x_x_xx.None;
				}
				Int32[] ends = __x__x__xxxx__x_xxxx__.___x__x_xx__x__x__x_x_xx(text, false);
				return new __xxx_x___x__xxx__x_x_xx(block, ends[ends.Length - 2]);
			}
			// When the previous entry is a visible character, the result lands just after it
			// rather than on the next visible character. That keeps a position from skipping over
			// hidden marker text.
			if (index > 0 && chars[index - 1]._x__xxxx__xx_x_xxxx_x___ != '\n') {
				return new __xxx_x___x__xxx__x_x_xx(block, chars[index - 1]._x_xx_xx_x____x___xx_x__ + 1 + offset);
			}
			return new __xxx_x___x__xxx__x_x_xx(block, chars[index]._x_xx_xx_x____x___xx_x__ + offset);
		}
		/// <summary>
		/// Inverse of the method above. It returns null for None, and when the flag is false it
		/// copies the raw offset as the index. Otherwise it finds the part and then the 1-based
		/// line holding the offset, and makes the offset relative to that line.
		/// </summary>
		public __xx_xxxx__x_xxxxxxx__x _x___xxx_xxx_xx_x_x_x(__xxx_x___x__xxx__x_x_xx _x_x_x_x__xx__x__xx_x_x_, Boolean __x__x____x___xx_xxxx_x) {
			if (_x_x_x_x__xx__x__xx_x_x_ == __xxx_x___x__xxx__x_x_xx.None) {
				return null;
			} else {
				Int32 block = _x_x_x_x__xx__x__xx_x_x_.___x____x__x__x_x_xx__x_;
				Int32 offset = _x_x_x_x__xx__x__xx_x_x_._x_x__x__xx__xxxxx__xx__;
				__xx_xxxx__x_xxxxxxx__x result = new __xx_xxxx__x_xxxxxxx__x() { ____x_x__x__x__xxxx_xx = __x__x____x___xx_xxxx_x, __x____x_xx__x_xx_ = block };
				if (!__x__x____x___xx_xxxx_x) {
					result.__x______xxxx___x_xx_xx_ = offset;
					return result;
				}
				String text = _____x_x___x_xx_xxxxxx__(block);
				List<__xxx_x__xx_x__xx_xx__x_._x_xx__x_x__xx_x__> chars;
				if (_xx_____xx_x__xx_xxx__x_(block)) {
					Int32[] starts = __x__x__xxxx__x_xxxx__.___x__x_xx__x__x__x_x_xx(text, false);
					String[] parts = __x__x__xxxx__x_xxxx__.____xx_x__xx___xxx_xxxxx(text, false);
					result._xxx_xx____x_xx_x_xxxx = __x__x__xxxx__x_xxxx__.__xxx____xx__x_xx___x_x(starts, offset);
					offset = offset - starts[result._xxx_xx____x_xx_x_xxxx.Value];
					String part = parts[result._xxx_xx____x_xx_x_xxxx.Value];
					String[] lines = _xx__xxx___x__x______._x_xxx_____x____xx__x_(__x__x__xxxx__x_xxxx__.____x__xx_xx_xxxx__xx__x, part, 1, -1);
					for (Int32 i = 0; i < lines.Length; i++) {
						String line = lines[i];
						// An offset equal to a line's length belongs to that line, so a position
						// at a line end stays on it.
						if (offset <= line.Length) {
							result._x_x___x_x__x__x__xx_xxx = i + 1;
							text = lines[i];
							break;
						} else {
							// Skips the line and the separator that follows it.
							offset -= line.Length + __x__x__xxxx__x_xxxx__._xxx__xx___x_xx_x_xxx__.Length;
						}
					}
				}
				chars = _x___xxx_xx___x_____xx_x(text, __x________x__xx__xxx___(block), true);
				// Picks the first visible character at or after the offset. If none exists, the
				// index is one past the end of the list.
				for (Int32 j = 0; j < chars.Count; j++) {
					if (chars[j]._x_xx_xx_x____x___xx_x__ >= offset) {
						result.__x______xxxx___x_xx_xx_ = j;
						return result;
					}
				}
				result.__x______xxxx___x_xx_xx_ = chars.Count;
				return result;
			}
		}
		/// <summary>
		/// Same normalising call as the Int64 conversion, started from the block-list field with
		/// true passed.
		/// </summary>
		public __xxx_x___x__xxx__x_x_xx _x__xxxx___xxx___x_x__(Int32 _xx____xxxx_x_xxxxxx_) {
			return _x__xxxxxx_x___x____xxx_(___x_x_xxxx___xx_xxx__xx, _xx____xxxx_x_xxxxxx_, true);
		}
		/// <summary>
		/// Adds each preceding block's length plus 1 for a separator. For example, blocks of length
		/// 3 and 5 with offset 2 in the third block give 4+6+2 = 12.
		/// </summary>
		private Int32 _xxxx_x_xxx_________x_xx(List<String> blocks, Int32 firstBlock, __xxx_x___x__xxx__x_x_xx position) {
			Int32 blockCount = position.___x____x__x__x_x_xx__x_ - firstBlock;
			Int32 offset = position._x_x__x__xx__xxxxx__xx__;
			for (Int32 i = 0; i < blockCount; i++) {
				offset += blocks[i].Length + 1;
			}
			return offset;
		}
		/// <summary>
		/// Passes two new empty sets of positions, so no set state carries over between calls.
		/// </summary>
		public __xxx_x___x__xxx__x_x_xx _x_x_xxx__xx___x____x_(__xxx_x___x__xxx__x_x_xx __xxxx______xx_xx___x_x, _x_x_x_x_x_xxxx_x____x_x ____x_xxx_xx__xxxxx____x, Boolean ___x_xx_xxxx____x___xx, Boolean __xxx_xxxxxx__x_____x_ = false, Boolean _xx__x_xxx__xxxxxx_x__x_ = false, Boolean _x_xxx_x_x_____x_x_x_x_ = false) {
			return _xx_xx_x_x_xxx__x_____xx(__xxxx______xx_xx___x_x, ____x_xxx_xx__xxxxx____x, ___x_xx_xxxx____x___xx, __xxx_xxxxxx__x_____x_, _xx__x_xxx__xxxxxx_x__x_, _x_xxx_x_x_____x_x_x_x_, new HashSet<__xxx_x___x__xxx__x_x_xx>(), new HashSet<__xxx_x___x__xxx__x_x_xx>());
		}
	}
}
