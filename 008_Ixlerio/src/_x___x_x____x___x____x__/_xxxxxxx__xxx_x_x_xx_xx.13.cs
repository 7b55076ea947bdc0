/*
 * Applies one input string at the stored current position and returns the position to move to
 * afterwards. Guard states, or an entry matching the current position, can end the call early with
 * no edit. Otherwise the code may mark the line edges, settles any active range, applies the
 * input, and moves to the adjusted result. A group check can then undo the edit and retry with the
 * input shortened by one character. A later lookup on the input can place a found string, and
 * queued items are re-applied around that placement; changed and rewritten report these outcomes.
 */
using System;
using System.Collections.Generic;

namespace Ixlerio._x___x_x____x___x____x__
{
	public partial class _xxxxxxx__xxx_x_x_xx_xx
	{
		/// <summary>
		/// After being cleared here, changed is only ever raised, never reset. rewritten is also
		/// written by the lookup near the end.
		/// </summary>
		public Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx ____x_x_xxx_____xx(string input, out bool changed, out bool rewritten)
		{
			changed = false;
			rewritten = false;
			// Both guard branches return the stored current position before any side effect below
			// runs. The two special-key inputs skip the three checks entirely.
			if (____xxx_x___x____x_x__._xxxxx__xxx_x____xx_xx_x) {
				if (_xxxxx___x_xx__x_xxx__x)
				{
					return _xxx____xx_x_xx__xxxxx._xxxx_x_x_x__xx_____xx;
				}
				bool isSpecialKey = input == _x_x_x__x_xx_x___xx_x_x_("H", "-[&\u0096{S\u0002") ||
				                    input == _x_x_x__x_xx_x___xx_x_x_("\u0011", "êIË\u001B\u0085·%SÇõÌR¨)+\u001A");
				// All three checks receive the same value, taken from the current position's line.
				// The non-short-circuit | evaluates every check before the combined test.
				if (_xx__xx_x_x__xx_x____ && !isSpecialKey)
				{
					bool firstCheck = Ixlerio._x_x_xx__x__x_xxxxx___.____xxx_xx_____x_x_x_x__.___xxx__x_x_xx___xxxx_(____xxx_x___x____x_x__.__x__x_____x_x_xx___xxx(_xxx____xx_x_xx__xxxxx._xxxx_x_x_x__xx_____xx.__x_x_xxx_x_xxxxx__x_xx));
					bool secondCheck = Ixlerio._x_x_xx__x__x_xxxxx___.____xxx_xx_____x_x_x_x__._x_____xxxx___xxx_xxxxxx(____xxx_x___x____x_x__.__x__x_____x_x_xx___xxx(_xxx____xx_x_xx__xxxxx._xxxx_x_x_x__xx_____xx.__x_x_xxx_x_xxxxx__x_xx));
					bool thirdCheck = Ixlerio._x_x_xx__x__x_xxxxx___.____xxx_xx_____x_x_x_x__._x_x__x_xxx__x__xx__x_x_(____xxx_x___x____x_x__.__x__x_____x_x_xx___xxx(_xxx____xx_x_xx__xxxxx._xxxx_x_x_x__xx_____xx.__x_x_xxx_x_xxxxx__x_xx));
					if (firstCheck | secondCheck | thirdCheck)
					{
						return _xxx____xx_x_xx__xxxxx._xxxx_x_x_x__xx_____xx;
					}
				}
			}
			
			__x_xxx_x_xx_xx____xx_x_ ();

			// This position is restored only if the group check further down undoes the edit.
			Ixlerio._x_x_xx__x__x_xxxxx___.__xxx_xxxxx_xxxx__xx_x_ savedPosition = _xxx_xxxx_xx__x_x__x_xx_;
			__xxxxx_xx_xx_xxxx______();
			
			Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx current = _xxx____xx_x_xx__xxxxx._x____x___x_xx_xx_xx__x_;
			int line = current.__x_x_xxx_x_xxxxx__x_xx;
					
			// For either of these two inputs, the first entry whose test accepts the current
			// position wins. The code moves to that entry's target and returns without editing, so
			// changed stays false.
			if (input == _x_x_x__x_xx_x___xx_x_x_("T", "Ï,\u009E¾§M\u0092.¿") || 
			    input == _x_x_x__x_xx_x___xx_x_x_("©", "Uñ¢¹\u0084èFÞ")) {
				if (____xxx_x___x____x_x__.__x___xx__xx__x_xx__x_x(current)) {
					foreach (Ixlerio._x_x_xx__x__x_xxxxx___._x___x___x___x__x___x__x entry in 
					         ____xxx_x___x____x_x__._xx__xxx____x__xxxxxxx(current.__x_x_xxx_x_xxxxx__x_xx)) {
						if (entry._x___x_x__xxxxx___x_xxx_(current)) {
							Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx target = entry._x_xxx______xxx___x___x_;
							___x_____x__xx___x__x__x(target);
							_xxxx_x__xx_x_x__xxx_xx(_x_xxx___x___x_x_x_xx_x_._xxx_x_x__x_x___xxx___x, false, true);
							return _xxx____xx_x_xx__xxxxx._xxxx_x_x_x__xx_____xx;
						}
					}
				}
			}
			
			// Edge marking is skipped when the second range flag is set, for two excluded inputs,
			// and on lines the check rejects.
			if (!_xxx____xx_x_xx__xxxxx.__xxxxx__x_x__x__xx_ &&
			    input != _x_x_x__x_xx_x___xx_x_x_("\u0093", "mDX\u0094<ð}©") &&
			    input != _x_x_x__x_xx_x___xx_x_x_("t", "«¿`²´ðl\u0090É\u009C!\u001EÌ") &&
			    ____xxx_x___x____x_x__._x__xxx___x___xx____x_x_(line))
			{
				string lineText = _xxxx___x__x__xx_xx.__x___garvabex_x.__x__x_____x_x_xx___xxx(_xxx_xxxx_xx__x_x__x_xx_._x_x_xx___xxx__x__xx__x.__x_x_xxx_x_xxxxx__x_xx);
				int textLength = lineText.Length;
				int suffixStart, suffixEnd;
				// A trailing suffix found on the line is not counted as text. With a 20-character
				// line and a 5-character suffix, textLength is 15, so column 15 counts as the line
				// end.
				Ixlerio._x_x_xx__x__x_xxxxx___._x__xx__xx__x___x______ suffix = Ixlerio._x_x_xx__x__x_xxxxx___.____xxx_xx_____x_x_x_x__.__xx___x_xx_xx____xxxxx(lineText, out suffixStart, out suffixEnd);
				if (suffix != null) {
					textLength = lineText.Length - suffix.ToString().Length;
				}
				// At column 0, current is also advanced by one column after marking. At the end of
				// the text no shift is made.
				if (current.__x__x___xxx_x_____xxx_ == 0) {
					if (!input.StartsWith(_x_x_x__x_xx_x___xx_x_x_("ª", "åÄ\u00A0\u008B)\u0002d8"), StringComparison.OrdinalIgnoreCase) ||
					    input.StartsWith(_x_x_x__x_xx_x___xx_x_x_("\u008F¦", "púD$éÏ8];m\u0004"), StringComparison.OrdinalIgnoreCase)) {
						_x___xx____xxxx___xx____(current, _x___x__x___x__xx__x__xx._x_______x_xxx__xx_xxx_x, null);
						current = Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx._x__xx___x__x___x(current, 1);
						changed = true;
					}
				} else if (current.__x__x___xxx_x_____xxx_ == textLength) {
					if (!input.EndsWith(_x_x_x__x_xx_x___xx_x_x_("l", "´t¹-üÞ"), StringComparison.OrdinalIgnoreCase) ||
					    input.EndsWith(_x_x_x__x_xx_x___xx_x_x_("{R", "(>\u001A¦ê(\u001BA\u0092"), StringComparison.OrdinalIgnoreCase)) {
						_x___xx____xxxx___xx____(current, _x___x__x___x__xx__x__xx._x_______x_xxx__xx_xxx_x, null);
						changed = true;
					}
				}
			}
			
			// When this check on the two stored positions succeeds, the method returns here. Any
			// edge marking done above is kept.
			if (____xxx_x___x____x_x__._____x_xx_xx__xx_xxxxx__(_xxx____xx_x_xx__xxxxx._x____x___x_xx_xx_xx__x_, _xxx____xx_x_xx__xxxxx._xx_x__x_xx_x_x___x_____, true, false)) {
				return _xxx____xx_x_xx__xxxxx._xxxx_x_x_x__xx_____xx;
			}
			_x__xx_x__xx__xxxxx_xx_(_x_x_x__x_xx_x___xx_x_x_("WK_VH5\u001C*.)6\u000E\u0002\u0015áäçûûðÏÝÝÜ²¤»µ", ""), false);
			
			Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx rangeStart;
			Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx rangeEnd;
			// The first flag takes priority over the second. With neither set, rangeStart stays
			// null, and the null checks below depend on that.
			if (_xxx____xx_x_xx__xxxxx.___x___x___xxx____x_xx_x) {
				rangeStart = _xxx____xx_x_xx__xxxxx._x___xxxxx_x___xxx_xx_x;
				rangeEnd = _xxx____xx_x_xx__xxxxx._xxxxx____xxxxxx_x_xxxx;
			} else if (_xxx____xx_x_xx__xxxxx.__xxxxx__x_x__x__xx_) {
				rangeStart = _xxx____xx_x_xx__xxxxx._x____x___x_xx_xx_xx__x_;
				rangeEnd = _xxx____xx_x_xx__xxxxx._xx_x__x_xx_x_x___x_____;
			} else {
				rangeStart = null;
				rangeEnd = null;
			}
			
			Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx result = null;
			bool resultChanged = false;
			bool ignored;
			bool flag;
			Ixlerio._x_x_xx__x__x_xxxxx___._x___x___x___x__x___x__x lookup;
			// This path needs the first range flag clear and the lookup at the stored position to
			// fail. The value returned in lookup is not used afterwards.
			if (!_xxx____xx_x_xx__xxxxx.___x___x___xxx____x_xx_x &&
			    _xxxx___x__x__xx_xx._xxx___x_xxxx_x__x__x_x_ &&
			    ____xxx_x___x____x_x__._xxx__________xxxx_(_xxxx___x__x__xx_xx.__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x) &&
			    !____xxx_x___x____x_x__._x_xxxx_x_x_xxxx_xx_x_(_xxxx___x__x__xx_xx.__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x, _xxxx___x__x__xx_xx.__x__xx_xx_xx________xx._xx_x_x_x_xxx____xx_____, out lookup)) {
				// With a range present, a snapshot and its position are read and written back
				// before the input is applied.
				if (rangeStart != null) {
					Ixlerio._x_x_xx__x__x_xxxxx___.__xxx_xxxxx_xxxx__xx_x_ snapshotPosition;
					string snapshot = _xxxx___x__x__xx_xx.__xx_xxx__xx___xx_xx_x.__xxx_x_x_xx___x_x(_xxxx___x__x__xx_xx.__x__xx_xx_xx________xx, out snapshotPosition, false, false, false);
					_xxxx___x__x__xx_xx.__xx_xxx__xx___xx_xx_x.__x__xxx____x__xx_xx__x_(_xxxx___x__x__xx_xx, snapshot, snapshotPosition, null, null, false);
				}
				// Four inputs are handled specially. If the line check passes and the second test
				// fails, they take the ordinary call. Otherwise a replacement string is built and
				// written, and result becomes the position it reported.
				if (input == _x_x_x__x_xx_x___xx_x_x_("à", "Ï6V\u008E\u000EãÂ Uáv") ||
				    input == _x_x_x__x_xx_x___xx_x_x_("g", "ÖÕ\u00AD\u0010\u0007Ú9") ||
				    input == Ixlerio._x_x_xx__x__x_xxxxx___.____xxx_xx_____x_x_x_x__.___x__xx___xxxxxx__x ||
				    input == Ixlerio._x_x_xx__x__x_xxxxx___.____xxx_xx_____x_x_x_x__.___xxxxx____xxxxx___x_x_) {
					if (____xxx_x___x____x_x__._x__xxx___x___xx____x_x_(_xxxx___x__x__xx_xx.__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x.__x_x_xxx_x_xxxxx__x_xx) &&
					    !____xxx_x___x____x_x__._xx__xx___x__xxx_x___x__(_xxxx___x__x__xx_xx.__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x, _xxxx___x__x__xx_xx.__x__xx_xx_xx________xx._xx_x_x_x_xxx____xx_____)) {
						result = ____xxx_x___x____x_x__._x__x___xxxx_x_x___xx_(current, input, _xxx_xxxx_xx__x_x__x_xx_, out ignored, out resultChanged, false);
					} else {
						Ixlerio._x_x_xx__x__x_xxxxx___.__xxx_xxxxx_xxxx__xx_x_ replacementPosition;
						string replacement = _xxxx___x__x__xx_xx.__xx_xxx__xx___xx_xx_x.___xx__x_xx__xx___xxxx_x(input, _xxxx___x__x__xx_xx.__x__xx_xx_xx________xx, out replacementPosition);
						_xxxx___x__x__xx_xx.__xx_xxx__xx___xx_xx_x.__x__xxx____x__xx_xx__x_(_xxxx___x__x__xx_xx, replacement, null, null, null, false);
						result = replacementPosition._xxx__x_xx__xx______x_x;
					}
				} else {
					result = ____xxx_x___x____x_x__._x__x___xxxx_x_x___xx_(current, input, _xxx_xxxx_xx__x_x__x_xx_, out ignored, out resultChanged, false);
				}
			} else {
				// The code first moves to rangeStart and handles the range relative to the earlier
				// position. It then recomputes current from the range so the input applies there.
				if (rangeStart != null) {
					Ixlerio._x_x_xx__x__x_xxxxx___.__xxx_xxxxx_xxxx__xx_x_ before = _xxx_xxxx_xx__x_x__x_xx_;
					___x_____x__xx___x__x__x(rangeStart);
					____xxx_x___x____x_x__._xxx_xx___xxx_xx_xx_xxx(rangeStart, rangeEnd, before, out flag, false);
					current = current.__x____xxxx__xx_x_xxx(rangeStart, rangeEnd);
				}
				result = ____xxx_x___x____x_x__._x__x___xxxx_x_x___xx_(current, input, _xxx_xxxx_xx__x_x__x_xx_, out ignored, out resultChanged, false);
			}
			// Both edge marking and the input step count as changes.
			changed = changed | resultChanged;
			// The result is adjusted before the code moves to it. The flags are set before the
			// group check below reads the stored state.
			result = _xxxx___x__x__xx_xx.__x___x______xxx_xxx_xxx(result, _____x__xx__x_xx_____xx_.__x__xxx_xx_xx__x___xx_, _xx__xx_x_x__xx_x____, false, false, false);
			___x_____x__xx___x__x__x(result);
			_xxx____xx_x_xx__xxxxx._x____xxx___xx_x___x____ = true;
			_xxxxxx__x__x__x____xx_(_x_x_x__x_xx_x___xx_x_x_("1\u0011õèæïöÌÈÃì\u00A0¼¿»\u0082\u0081\u0081\u0091®``vyUA@X", "é\u0005T54¬vôÄ&í+"));
			__xx_xx_xx_x_x_x__xxx__._x_xx_x_x_xx__x_xxxx_x = true;
			_xx___xx_x_x___xxx___x__();
			
			bool flag2;
			if (_xxxx___x__x__xx_xx._____xxxxx_x__xx_xxxxxx)
			{
				// The first group with more than one member undoes the edit, restores
				// savedPosition and retries. For input "ab" the retry uses "a". For a single
				// character, current as computed above is returned. The recursive call writes its
				// flags into locals, so the caller sees changed true and rewritten false.
				foreach (_xxx___x_x__xx_x__x__xx_<____xx_x___xxxxx_x___x_x> group in _x____xxx___x_xxxxx_xxx_(0, false, -1))
				{
					if (group._x____xxxx__xxxxx__x_xx > 1)
					{
						changed = true;
						____xxx_x___x____x_x__.__xxx_x_xx__xx___xxxxx_(_xxx_xxxx_xx__x_x__x_xx_, new Action<Ixlerio._x_x_xx__x__x_xxxxx___.__xxx_xxxxx_xxxx__xx_x_>(_xx__xxxx_x_x_xx__x_x___));
						_xxx____xx_x_xx__xxxxx.__xx_x__xx_xx__xx__x_x__(savedPosition);
						____xxx_x___x____x_x__.__xx_x_x_xxxxxx_x__xxx();
						
						if (input.Length > 1)
						{
							return ____x_x_xxx_____xx(input.Substring(0, input.Length - 1), out flag, out flag2);
						}
						return current;
					}
				}
			}
			
			// This step runs only when the flag is set. It works from the stored position after
			// the move to result.
			if (_x_x_____xx__xx_x____x_x._xx__x_x___xx_x_xxx_x_) {
				__x__x_xx___x__x_x__xx__(_xxx_xxxx_xx__x_x__x_xx_, false, true);
			}
			
			// The lookup overwrites rewritten, and its other out value is discarded. A null result
			// means no placement happens.
			string found = __x__x__xxxx_x___x_x(input, _xxx_xxxx_xx__x_x__x_xx_, out _, out rewritten);
			
			if (found != null)
			{
				changed = true;
				rewritten = true;
				
				// Pending items are drained, each passed to the same call used above and pushed
				// onto a stack. After the placement they are popped, so the last drained is
				// re-applied first.
				Stack<string> pending = new Stack<string>();
				
				while (____xxx_x___x____x_x__._x__xxxx_x____xxx__xx_x)
				{
					string item = ____xxx_x___x____x_x__._xxx___xxx____x____x_x_;
					_xxxxxx__x__x__x____xx_(item);
					pending.Push(item);
				}
				
				// Only for this composed value does placement start marker.Length columns left of
				// the current column, after which the inner span is handled. With start at column
				// 7 and found of length 6, next is column 9 and endLine is column 11.
				if (found == _x_x_x__x_xx_x___xx_x_x_("×Þ", "\u008B²§\u000EÇ\u00AD°\"ôÌ=¿Úì\u009Eß\u0002") + Ixlerio._x_x_xx__x__x_xxxxx___._xx__xx__x_xx__x___x_xx_._x_xxx_x____x___x___x + _x_x_x__x_xx_x___xx_x_x_("ÊÑ", "")){
					string marker = _x_x_x__x_xx_x___xx_x_x_("\u008Dü\u0083Â", "ÆÍ\u008F\u00ADÝ/¢Ô¸\u0093");
					Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx start = new Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx(_xxx____xx_x_xx__xxxxx._x____x___x_xx_xx_xx__x_.__x_x_xxx_x_xxxxx__x_xx, _xxx____xx_x_xx__xxxxx._x____x___x_xx_xx_xx__x_.__x__x___xxx_x_____xxx_ - marker.Length);
					Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx next = new Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx(_xxx____xx_x_xx__xxxxx._x____x___x_xx_xx_xx__x_.__x_x_xxx_x_xxxxx__x_xx, start.__x__x___xxx_x_____xxx_ + 2);
					Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx endLine = new Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx(_xxx____xx_x_xx__xxxxx._x____x___x_xx_xx_xx__x_.__x_x_xxx_x_xxxxx__x_xx, start.__x__x___xxx_x_____xxx_ + found.Length - 2);
					
					_xx_xx_x____x_x__x__xxxx(found, start, _xxx____xx_x_xx__xxxxx._x____x___x_xx_xx_xx__x_, out flag2, false);
					_xxxx___x__x__xx_xx.__xxxx___xx_x_xx_xxxx_x_ ( next, endLine, true);
				}
				else
				{
					// Otherwise found is placed from column 0 of the current line up to the
					// current position.
					_xx_xx_x____x_x__x__xxxx(found, new Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx(_xxx____xx_x_xx__xxxxx._x____x___x_xx_xx_xx__x_.__x_x_xxx_x_xxxxx__x_xx, 0), _xxx____xx_x_xx__xxxxx._x____x___x_xx_xx_xx__x_, out flag2, false);
				}
				
				while (pending.Count > 0)
				{
					_x__xx_x__xx__xxxxx_xx_(pending.Pop(), false);
				}
			}
			
			// This final call runs on every path that reaches the end. The returned result is the
			// position computed before any placement.
			_x__x_xxxx_xx___xx_x_xx(false, true);
			return result;
		}
	}
}
