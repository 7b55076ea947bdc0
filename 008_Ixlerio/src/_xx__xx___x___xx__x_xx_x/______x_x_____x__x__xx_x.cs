/*
 * Takes a string entered at the current position of a sheet and returns a position, reporting
 * results through two out flags. The method first checks several conditions under which it returns
 * a stored position unchanged. Otherwise it may call a helper at the start or end of the line,
 * removes any active selection, and inserts the text through one of two insertion routines. It may
 * then restore the saved node and re-enter itself with one character fewer. Finally it may apply a
 * completion before the position, replaying pending text saved on a stack.
 */
using System;
using System.Collections.Generic;
using Ixlerio._x_xx__xxxx_x__x__x___;

namespace Ixlerio._xx__xx___x___xx__x_xx_x
{
	public partial class ______x_x_____x__x__xx_x : IIxlerioSheet, IDisposable
	{
	    /// <summary>
	    /// Passes text and key to WelreLio.EncodedStringTable.Decode and returns the result; every
	    /// string literal compared or inserted below goes through this helper.
	    /// </summary>
	    private static string _xxxxxxx_xx__x__xxxx___x(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);
		/// <summary>
		/// The first out flag collects every reason the content changed: an edge helper call, the
		/// insertion's change flag, a branch count above one, or a completion. The second flag
		/// comes from the completion step. The optional argument picks the second insertion routine
		/// and skips the protected-region path and the completion step.
		/// </summary>
		public _x______x_xx____x_x_x_xx _x__xxxx___x_x___x__xxx_(string __xxx_x_xx_x_x___xxxx___, out bool _x_x_xx_x_______x___xx_, out bool _x_xxxxxx____xx_xxxxxxx_, bool _x_x_x___xx_xxx_x__x_ = false)
		{
			// Both out parameters must be assigned before any of the early returns below.
			_x_x_xx_x_______x___xx_ = false;
			_x_xxxxxx____xx_xxxxxxx_ = false;

			// When this flag is set, the stored position is returned unchanged if either of the
			// two checks below succeeds.
			if (___x__xx__x_x__x___x__x_.__xx_x__x_xxxxxx___)
			{
				if (_x____x_x_xx_xxxx_x__x_x(____x_xxx_x__x_x_x_x___))
					return __x____x____xx___x_____._xxxx________x_x_xxx__xx;
				
				// The three static checks use `|` rather than `||`, so all three run on the line
				// text before their results are combined.
				if (_xxx__x__xx______xx_xxx && __xxx_x_xx_x_x___xxxx___ != _xxxxxxx_xx__x__xxxx___x("ä", "") && __xxx_x_xx_x_x___xxxx___ != _xxxxxxx_xx__x__xxxx___x("\u0003", "xÆOzÎ®"))
				{
					if (Ixlerio._x_xx__xxxx_x__x__x___.__xxx___xxx_xx___xx_x__.___x__x_xx_______xx_xxx(___x__xx__x_x__x___x__x_.___xx_x__xx_xx_xxxx_x_xx(__x____x____xx___x_____._xxxx________x_x_xxx__xx.__x_xxx__x____xxx_x_xxx)) |
						 Ixlerio._x_xx__xxxx_x__x__x___.__xxx___xxx_xx___xx_x__.__xxx_xxx_xxx___xxxx_x_(___x__xx__x_x__x___x__x_.___xx_x__xx_xx_xxxx_x_xx(__x____x____xx___x_____._xxxx________x_x_xxx__xx.__x_xxx__x____xxx_x_xxx)) |
						 Ixlerio._x_xx__xxxx_x__x__x___.__xxx___xxx_xx___xx_x__._x___x_xx__xxx_xx_xx(___x__xx__x_x__x___x__x_.___xx_x__xx_xx_xxxx_x_xx(__x____x____xx___x_____._xxxx________x_x_xxx__xx.__x_xxx__x____xxx_x_xxx)))
						return __x____x____xx___x_____._xxxx________x_x_xxx__xx;
				}
			}

			// Saves the current node before the call on the next line, so the retry path near the
			// end can restore it.
			_xx_xx_xxxx_x___xx__xx_x();
			Ixlerio._x_xx__xxxx_x__x__x___._xx__xxx_xx_x___xx_xxx__ originalNode = ____x_xxx_x__x_x_x_x___;
			__x_xx_x__xxx_xxxx_x___();
			// The start of the range is taken as the working position; lineIndex stays fixed even
			// when position is later moved.
			_x______x_xx____x_x_x_xx position = __x____x____xx___x_____.__x_x____x_x___x_xx_xxx_;

			int lineIndex = position.__x_xxx__x____xxx_x_xxx;

			// For these two inputs, the first candidate on the line whose check accepts the
			// position takes over. The method moves to that candidate's target and returns without
			// inserting anything.
			if (__xxx_x_xx_x_x___xxxx___ == _xxxxxxx_xx__x__xxxx___x("Î", "ÃdÈÒÑà") ||
				__xxx_x_xx_x_x___xxxx___ == _xxxxxxx_xx__x__xxxx___x("^", "\u0096\u007FqÌ"))
			{
				if (___x__xx__x_x__x___x__x_._x_xx____x__x_x_x__x_x_(position))
				{
					foreach (Ixlerio._x_xx__xxxx_x__x__x___._xxxx_xxxxxxxxxx__xx_ candidate in ___x__xx__x_x__x___x__x_._x___xxx__x___xxx___x_(position.__x_xxx__x____xxx_x_xxx))
					{
						if (candidate.______xx__xx__x___x__x(position))
						{
							Ixlerio._x_xx__xxxx_x__x__x___._x______x_xx____x_x_x_xx target = candidate._xxxx___xx__x__xxxx_x_xx;
							_xx_xxxx_xxx__x______xx_(target);
							_x_xx____xx_xx_xxxxx__(_x____xx____x_x__x__xx__.__x_xxxx__xx_______x_xx_, false, true);
							return __x____x____xx___x_____._xxxx________x_x_xxx__xx;
						}
					}
				}
			}

			// The edge handling below runs only when the second selection flag is off and the text
			// is neither of the two excluded strings.
			if (!__x____x____xx___x_____.____xxxxxxx_x_xxx___xxx
				&& __xxx_x_xx_x_x___xxxx___ != _xxxxxxx_xx__x__xxxx___x("Z", "ì]\u0007\u0006½\u00AD") && __xxx_x_xx_x_x___xxxx___ != _xxxxxxx_xx__x__xxxx___x("\\", ""))
			{
				if (___x__xx__x_x__x___x__x_._x____x_xx___x____xxxx(lineIndex))
				{
					string lineText = __xxx_x__xxx_x_x_x__xx_._xx_xxx__xx__x_x_______x.___xx_x__xx_xx_xxxx_x_xx(____x_xxx_x__x_x_x_x___._x______x___x_x__x_x___x.__x_xxx__x____xxx_x_xxx);

					// The effective line length leaves out the trailing part the static helper
					// finds. For example, a 20-character line with a 3-character trailing part
					// gives 17, so a position at column 17 counts as the line's end.
					int lineLength = lineText.Length;
					var trailing = Ixlerio._x_xx__xxxx_x__x__x___.__xxx___xxx_xx___xx_x__._xxx_x_xxxxxx_x__x_____x(lineText, out int trailingStart, out int trailingLength);
					if (trailing != null) 
						lineLength = lineText.Length - trailing.ToString().Length;

					// At column 0 the helper is called and the position moves one column right, so
					// the inserted text follows whatever the helper placed there.
					if (position._x__x__xxx__x__xx__xx_x_ == 0)
					{
						if (!__xxx_x_xx_x_x___xxxx___.StartsWith(_xxxxxxx_xx__x__xxxx___x("7", "\u008A^wêÀþë\u008Eõûdø?{ÙÊ"), StringComparison.OrdinalIgnoreCase)
						 || __xxx_x_xx_x_x___xxxx___.StartsWith(_xxxxxxx_xx__x__xxxx___x("\u007FV", "´\u0013U\u00065Ñ#N1Té"), StringComparison.OrdinalIgnoreCase))
						{
							_x___x_xx_x_x___x_______(position, ____x___xx____xx__xx_x_.__x_x__xxxx____x__x_, null);
							position = _x______x_xx____x_x_x_xx._x__x_x__x__x_x___xxxxxx(position, 1);
							_x_x_xx_x_______x___xx_ = true;
						}
					}
					else if (position._x__x__xxx__x__xx__xx_x_ == lineLength)
					{
						// At the effective end of the line the helper is called but the position
						// does not move.
						if (!__xxx_x_xx_x_x___xxxx___.EndsWith(_xxxxxxx_xx__x__xxxx___x(":", "[~\u0093Ø_\\"), StringComparison.OrdinalIgnoreCase)
						 || __xxx_x_xx_x_x___xxxx___.EndsWith(_xxxxxxx_xx__x__xxxx___x("mD", "&bVRséâ"), StringComparison.OrdinalIgnoreCase))
						{
							_x___x_xx_x_x___x_______(position, ____x___xx____xx__xx_x_.__x_x__xxxx____x__x_, null);
							_x_x_xx_x_______x___xx_ = true;
						}
					}
				}
			}

			// Returns the stored position when the check on the current range succeeds; neither
			// insertion routine runs in that case.
			if (___x__xx__x_x__x___x__x_.__xx_xxx_x___x_x____(__x____x____xx___x_____.__x_x____x_x___x_xx_xxx_, __x____x____xx___x_____._x__xxx_x___xxxx__, true, false))
			{
				return __x____x____xx___x_____._xxxx________x_x_xxx__xx;
			}

			_xxx____x_______xx___x_(_xxxxxxx_xx__x__xxxx___x("", "\u000EÖ¦ÄÞ\u001Eã³"), false);

			_x______x_xx____x_x_x_xx selectionStart;
			_x______x_xx____x_x_x_xx selectionEnd;
			// The first selection flag takes priority. If neither flag is set, both bounds are
			// null and the code below skips selection removal.
			if (__x____x____xx___x_____.__xx_xx_xx_xxxxxxx_x__x)
			{
				selectionStart = __x____x____xx___x_____._xx____xx_xxx_x___x____x;
				selectionEnd = __x____x____xx___x_____._xx_x_x__x_xxxxxxxx___x;
			}
			else if (__x____x____xx___x_____.____xxxxxxx_x_xxx___xxx)
			{
				selectionStart = __x____x____xx___x_____.__x_x____x_x___x_xx_xxx_;
				selectionEnd = __x____x____xx___x_____._x__xxx_x___xxxx__;
			}
			else
			{
				selectionStart = null;
				selectionEnd = null;
			}

			_x______x_xx____x_x_x_xx result = null;
			bool resultChanged = false;
			// This path needs the optional argument false, the first selection flag off, and a
			// check that passes on the cursor's line. The range must also not be enclosed by a
			// candidate, which would be returned through the unused out variable.
			if (!_x_x_x___xx_xxx_x__x_
				&& !__x____x____xx___x_____.__xx_xx_xx_xxxxxxx_x__x
				&& __xxx_x__xxx_x_x_x__xx_.______xxx___x_xxx_x__x_x
				&& ___x__xx__x_x__x___x__x_._xxx_xxxx_xxxx___xx__xx(
					__xxx_x__xxx_x_x_x__xx_.__x___xx__x______xxx_._x______x___x_x__x_x___x)
				&& !___x__xx__x_x__x___x__x_._x_xxx__xx_xx_xx_x__x__x(
					__xxx_x__xxx_x_x_x__xx_.__x___xx__x______xxx_._x______x___x_x__x_x___x,
					__xxx_x__xxx_x_x_x__xx_.__x___xx__x______xxx_.__x___x___x_x_xx_x_x____,
					out Ixlerio._x_xx__xxxx_x__x__x___._xxxx_xxxxxxxxxx__xx_ enclosing
				   )
			   )
			{
				// With a selection, the current text is read and written back with its node before
				// inserting.
				if (selectionStart != null)
				{
					string currentText =
						__xxx_x__xxx_x_x_x__xx_.___xxx_xx_x__xx_x___.__xxxx______xxx_xx_x__xx(
							__xxx_x__xxx_x_x_x__xx_.__x___xx__x______xxx_,
							out Ixlerio._x_xx__xxxx_x__x__x___._xx__xxx_xx_x___xx_xxx__ currentNode,
							false, false, false);

					__xxx_x__xxx_x_x_x__xx_.___xxx_xx_x__xx_x___.____x____x_x___xxx_x_xx(
						__xxx_x__xxx_x_x_x__xx_, currentText, currentNode, null, null, false);
				}

				// For these four inputs, the first insertion routine is used only when the line
				// check passes and the second check on the cursor's range fails. Otherwise a
				// replacement string is built and applied, and the result is that node's position.
				if (__xxx_x_xx_x_x___xxxx___ == _xxxxxxx_xx__x__xxxx___x("º", "`\u001E\u0085¬$·QV]") ||
					__xxx_x_xx_x_x___xxxx___ == _xxxxxxx_xx__x__xxxx___x("\u008B", "") ||
					__xxx_x_xx_x_x___xxxx___ == Ixlerio._x_xx__xxxx_x__x__x___.__xxx___xxx_xx___xx_x__.___xxx___x__xx__xx_xx___ ||
					__xxx_x_xx_x_x___xxxx___ == Ixlerio._x_xx__xxxx_x__x__x___.__xxx___xxx_xx___xx_x__.____x_xxxxxx_____x_x__x_)
				{
					if (___x__xx__x_x__x___x__x_._x____x_xx___x____xxxx(
						 __xxx_x__xxx_x_x_x__xx_.__x___xx__x______xxx_._x______x___x_x__x_x___x.__x_xxx__x____xxx_x_xxx) &&
							!___x__xx__x_x__x___x__x_._xx__x_xx_xxx_xx__x__(
							 __xxx_x__xxx_x_x_x__xx_.__x___xx__x______xxx_._x______x___x_x__x_x___x,
							 __xxx_x__xxx_x_x_x__xx_.__x___xx__x______xxx_.__x___x___x_x_xx_x_x____))
					{
						result = ___x__xx__x_x__x___x__x_._x_x__xxxx___xxxxx_xx_x_(
										position, __xxx_x_xx_x_x___xxxx___, ____x_xxx_x__x_x_x_x___,
								out bool inserted, out resultChanged, false);
					}
					else
					{
						string replacement =
							__xxx_x__xxx_x_x_x__xx_.___xxx_xx_x__xx_x___.___x__xxx_xx_x_xxx_xxx__(__xxx_x_xx_x_x___xxxx___, __xxx_x__xxx_x_x_x__xx_.__x___xx__x______xxx_, out Ixlerio._x_xx__xxxx_x__x__x___._xx__xxx_xx_x___xx_xxx__ replacementNode);

						__xxx_x__xxx_x_x_x__xx_.___xxx_xx_x__xx_x___.____x____x_x___xxx_x_xx(
							__xxx_x__xxx_x_x_x__xx_, replacement, (Ixlerio._x_xx__xxxx_x__x__x___._xx__xxx_xx_x___xx_xxx__)null, null, null, false);

						result = replacementNode._xx_xx__xxxxxxxxx_x_x__;
					}
				}
				else
				{
					result = ___x__xx__x_x__x___x__x_._x_x__xxxx___xxxxx_xx_x_(
								position, __xxx_x_xx_x_x___xxxx___, ____x_xxx_x__x_x_x_x___,
						out bool inserted,
						out resultChanged, false);
				}
			}
			else
			{
				// Outside the protected path, a selection is first removed: the method moves to
				// its start, deletes from start to end, and adjusts position for the removed span.
				if (selectionStart != null)
				{
					Ixlerio._x_xx__xxxx_x__x__x___._xx__xxx_xx_x___xx_xxx__ currentSheetNode =
						____x_xxx_x__x_x_x_x___;
					_xx_xxxx_xxx__x______xx_(selectionStart);

					___x__xx__x_x__x___x__x_.__x_x_xx_x_xx___x__x___(
						selectionStart, selectionEnd,
						currentSheetNode, out bool ignored, false);

					position = position.___xxxx__xx__xxxxx___x_x(
						selectionStart, selectionEnd);
				}

				// The optional argument chooses between the two insertion routines; both report
				// resultChanged.
				if (!_x_x_x___xx_xxx_x__x_)
				{
					result = ___x__xx__x_x__x___x__x_._x_x__xxxx___xxxxx_xx_x_(
								position, __xxx_x_xx_x_x___xxxx___, ____x_xxx_x__x_x_x_x___,
						out bool ignored,
						out resultChanged, false);
				}
				else
				{
					result = ___x__xx__x_x__x___x__x_.__xxxx__xxx_____xxxx_xx_(
								position, __xxx_x_xx_x_x___xxxx___, ____x_xxx_x__x_x_x_x___,
						out bool ignored,
						out resultChanged, false);
				}
			}

			// Combines with `|` so a true value set earlier by the edge helper is kept.
			_x_x_xx_x_______x___xx_ = _x_x_xx_x_______x___xx_ | resultChanged;

			// The result position is passed through an adjustment before the method moves there.
			result =
				__xxx_x__xxx_x_x_x__xx_._x_x__x______xx_x_x____x(
					result, _xx_________xx_x_x_x_x._xx_x_xx__x_xx__xxxxxxx_, _xxx__x__xx______xx_xxx, false, false, false);

			_xx_xxxx_xxx__x______xx_(result);

			__x____x____xx___x_____._xx_x_xx_x_xxxx_x__x_x_x = true;

			_xx__xx__xx_____x_x__x(_xxxxxxx_xx__x__xxxx___x("", ""));

			_x_x_xx_x_xxxxx_xx__xx_._xx____xxxxxx___x_xx__xx = true;

			___xxx_____x__xxxxxx_xx();

			// When a branch enumeration yields any collection with more than one element, the edit
			// is undone. The helper call runs, the saved node is restored, and another helper
			// runs. The method then retries with the text shortened by one character.
			if (__xxx_x__xxx_x_x_x__xx_.__xx_xx_xx___xx___xxx___)
			{
				foreach (DisposableCollection<__xx_x______x_x_xx____x_> branch in ____xxxxxxxxx__x_x_x_x_(0, false, -1))
				{
					if (branch.__x___xx_x_x_x_x_x_x_xx_ > 1)
					{
						_x_x_xx_x_______x___xx_ = true;

						___x__xx__x_x__x___x__x_._x__x__xxx_xxxxx__x_x__x(____x_xxx_x__x_x_x_x___, _xx__x___x_xx_xx__xxx_);

						__x____x____xx___x_____.__xx____x_x_xx___xx_xx_x(originalNode);

						___x__xx__x_x__x___x__x_._xxxx____x_x_xxxxx_xxx__();

						// The recursive call discards its own out flags and uses false for the
						// optional argument. This call therefore reports only its first flag as
						// true, and the second flag keeps its current value.
						if (__xxx_x_xx_x_x___xxxx___.Length > 1)
						{
							return _x__xxxx___x_x___x__xxx_(
								__xxx_x_xx_x_x___xxxx___.Substring(0, __xxx_x_xx_x_x___xxxx___.Length - 1),
								out bool retypedModified, 
								out bool retypedUndo,
								false);
						}
						else
						{
							// A one-character input cannot be shortened, so the working position
							// is returned instead of result.
							return position;
						}
					}
				}
			}


			if (__xxx____xx__xx_xx__x___.___xxxx_x_xx_xx____xxxxx)
			{
				_xxxx__x_xx__xxx___x__(____x_xxx_x__x_x_x_x___, false, true);
			}


			// Completion is skipped when the optional argument is true. Otherwise the completion
			// call may set the second flag even when it returns null.
			if (!_x_x_x___xx_xxx_x__x_)
			{
				string completion = ______x__x__x__xxxxxx__(
					__xxx_x_xx_x_x___xxxx___, ____x_xxx_x__x_x_x_x___,
					out _,
					out _x_xxxxxx____xx_xxxxxxx_);
				if (completion != null)
				{
					_x_x_xx_x_______x___xx_ = true;
					_x_xxxxxx____xx_xxxxxxx_ = true;

					// Pending text is read while the flag holds, passed to a helper, and pushed.
					// Popping later replays it in reverse of the order read.
					Stack<string> pending = new Stack<string>();

					while (___x__xx__x_x__x___x__x_._xx_x_x_______xx__x_x)
					{
						string pendingText = ___x__xx__x_x__x___x__x_.__xxx____x_xx_x_xxx__x_;
						_xx__xx__xx_____x_x__x(pendingText);
						pending.Push(pendingText);
					}

					// This branch handles a completion built from two decoded strings around a
					// shared value.
					if (completion == _xxxxxxx_xx__x__xxxx___x("0?", "Þ¡MF") + Ixlerio._x_xx__xxxx_x__x__x___.____xx___xx_xx__xxxx_x__._x_____xxxxx_x_x_xxxxx_x + _xxxxxxx_xx__x__xxxx___x("\u0090\u009F", "*Ü£\n(ü"))
					{
						string marker = _xxxxxxx_xx__x__xxxx___x("ö\u0095ä\u009B", "");

						// The completion goes in at the current column minus the marker length.
						// Its selection runs from two columns after that point to two before the
						// completion's end, so a completion of length L at column c selects c+2
						// through c+L−2.
						Ixlerio._x_xx__xxxx_x__x__x___._x______x_xx____x_x_x_xx insertAt = new _x______x_xx____x_x_x_xx(
							__x____x____xx___x_____.__x_x____x_x___x_xx_xxx_.__x_xxx__x____xxx_x_xxx,
							__x____x____xx___x_____.__x_x____x_x___x_xx_xxx_._x__x__xxx__x__xx__xx_x_ - marker.Length);
						Ixlerio._x_xx__xxxx_x__x__x___._x______x_xx____x_x_x_xx selectFrom = new _x______x_xx____x_x_x_xx(
							__x____x____xx___x_____.__x_x____x_x___x_xx_xxx_.__x_xxx__x____xxx_x_xxx,
							insertAt._x__x__xxx__x__xx__xx_x_ + 2);
						Ixlerio._x_xx__xxxx_x__x__x___._x______x_xx____x_x_x_xx selectTo = new _x______x_xx____x_x_x_xx(
							__x____x____xx___x_____.__x_x____x_x___x_xx_xxx_.__x_xxx__x____xxx_x_xxx,
							insertAt._x__x__xxx__x__xx__xx_x_ + completion.Length - 2);

						// The completion replaces the span from insertAt up to the current start
						// position, and the inner range is then selected.
						__xx_x_x____x_xx_x_xxx(
							completion,
							insertAt,
							__x____x____xx___x_____.__x_x____x_x___x_xx_xxx_, out bool handled, false);

						__xxx_x__xxx_x_x_x__xx_.__x_x_x__x_x_xx_xx____(
							selectFrom,
							selectTo,
							true);

						while (pending.Count > 0)
							_xxx____x_______xx___x_(pending.Pop(), false);
					}
					else
					{
						// Any other completion replaces the line from column 0 up to the current
						// position, with no selection.
						__xx_x_x____x_xx_x_xxx(
							completion,
							new Ixlerio._x_xx__xxxx_x__x__x___._x______x_xx____x_x_x_xx(
								__x____x____xx___x_____.__x_x____x_x___x_xx_xxx_.__x_xxx__x____xxx_x_xxx, 0), __x____x____xx___x_____.__x_x____x_x___x_xx_xxx_, out bool handled, false);
						while (pending.Count > 0)
							_xxx____x_______xx___x_(pending.Pop(), false);
					}
				}
			}

			// This final call runs on every path that reaches the end, including after a
			// completion.
			_xx___xxx_xxxx_x__xxx_(false, true);

			return result;
		}
	}
}
