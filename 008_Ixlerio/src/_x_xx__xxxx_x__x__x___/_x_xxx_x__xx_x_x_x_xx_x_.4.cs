/*
 * Removes one item next to a selection in a list of lines, or merges a line into its neighbour
 * when the selection sits at a line edge, and also renders a selection as a string.
 * `__x_xxx_x_xx__xx___x__x_` works out which neighbouring positions may take part, gets the
 * replacement text and new selection from `__xxxx______xxx_xx_x__xx`, and passes them with the
 * affected start/end range to `____x____x_x___xxx_x_xx`. When `__xxxxx_x_x_xxxx__xx_` reports the
 * selection inside a nested region, both text methods recurse through an organizer into a nested
 * instance instead of editing lines here. `_x____x_xxxx__xxx_x_xx__` finds runs of matching items
 * and resets them or reconciles them with `_xxxxxxxx_xxx____xxxxx__`, which keeps only what both
 * surrounding items share.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using WelreLio._xx__x_x_x_x____x_x____x.___xxxxx____xxx____x__;
using Ixlerio._xx__xx___x___xx__x_xx_x;

namespace Ixlerio._x_xx__xxxx_x__x__x___
{
	public partial class _x_xxx_x__xx_x_x_x_xx_x_
	{
		/// <summary>
		/// Returns the rebuilt text of the affected lines and reports the selection after the edit
		/// through resultSelection. backward chooses which side loses an item. The merge flags only
		/// allow joining with the line before or after; the caller has to make sure that neighbour
		/// is present in the returned lines.
		/// </summary>
		internal string __xxxx______xxx_xx_x__xx(_xx__xxx_xx_x___xx_xxx__ selection, out _xx__xxx_xx_x___xx_xxx__ resultSelection, bool mergeWithPrevious, bool mergeWithNext, bool backward)
		{
			// For a nested region the caller's merge flags are ignored. The lambda recomputes them
			// from the organizer's own positions, one before its start and one after its end, and
			// then calls this same method on the nested object.
			if (__xxxxx_x_x_xxxx__xx_._xx__x_xx_xxx_xx__x__(selection._x______x___x_x__x_x___x, selection.__x___x___x_x_xx_x_x____))
			{
				return _xx___xx_xx_xx____x____x(selection, out resultSelection, organizer =>
				{
					mergeWithPrevious = !organizer._xx_xxx__xx__x_x_______x.__x_xx__________x_x__x_
						(organizer.__x___xx__x______xxx_._x______x___x_x__x_x___x.__x_xxx__x____xxx_x_xxx - 1, false);
					mergeWithNext = !organizer._xx_xxx__xx__x_x_______x.__x_xx__________x_x__x_
						(organizer.__x___xx__x______xxx_.__x___x___x_x_xx_x_x____.__x_xxx__x____xxx_x_xxx + 1, false);

					string text;
					_xx__xxx_xx_x___xx_xxx__ range;
					text = organizer.___xxx_xx_x__xx_x___.__xxxx______xxx_xx_x__xx(organizer.__x___xx__x______xxx_, out range,
						mergeWithPrevious, mergeWithNext, backward);
					return new _x___xxx__xxx__xx_x__
					{
						_xx_x_____xxxxxxx_x____x = text,
						_xx___xx_x_x__xxx____xx = range
					};
				}, true);
			}
			// The merge flags are passed on so that the list also contains the neighbouring lines
			// a merge might need.
			List<_xx___x__x_xx_xx___x__x_> lines = _x__x__x_x___x_x__x_x___(selection, mergeWithPrevious, mergeWithNext, false);
			_xx___x__x_xx_xx___x__x_ line;
            int startIndex, endIndex;
			_xx___x__x_xx_xx___x__x_ firstWord;

			_xxxxx__x_x__xx__x__x__(
				lines,
				out line,
				out firstWord,
				out startIndex,
				out endIndex
			);
			
			// With this selection flag set, no single item is removed. The line may be given the
			// `_x_x___x_xx_x___xxxx` format, and then the whole list goes through
			// `_xxx_x__xx_xx_x_x_____xx`.
			if (selection.__x_xx_xx___x_x_xx____)
			{
				if (___xxx_x_x_xxx_xxxxxxx__.__x___xx__x______xxx_._x______x___x_x__x_x___x._x__x__xxx__x__xx__xx_x_ == 0 && !___xxx_x_x_xxx_xxxxxxx__.______xxx___x_xxx_x__x_x)
				{
					line.___x_xx_xx___x___x__xxx = new _xxxxx____xxxxx_x_x_xx_
					{
						_____x_______xx_____xxx = _x___xxx_xx__xxxx___x_._x_x___x_xx_x___xxxx
					};
				}

				lines = _xxx_x__xx_xx_x_x_____xx(lines);
			}
			else
			{
				// go stays true only while a plain single-item removal is still wanted. Reaching a
				// line edge clears it, and a merge next to a flagged item sets it again.
				bool go = true;

				// At the start of a line, a backward step undoes at most one format setting, in
				// this order: the enum property, the counter set to zero, the boolean, the
				// non-default enum, then one decrement of each of the two counters. Only when none
				// of these apply does it fall through to list type handling and merging.
				if (startIndex == 0 && backward)
				{
					go = false;
					if (line.___x_xx_xx___x___x__xxx._x__x_xxxx___x__xx__x)
					{
						line.___x_xx_xx___x___x__xxx.____x_xxx__x__xxxx_x__ = __x__x___x__xx_x_xxxx_x._x___x_xx_____xx_x___x__;
					}
					else if (line.___x_xx_xx___x___x__xxx.____x___xx__xx_xx_x_xxxx)
					{
						line.___x_xx_xx___x___x__xxx._xx____xx___xxx_x__x_xxx = 0;
					}
					else if (line.___x_xx_xx___x___x__xxx.__x_xx_x___xxx__x_xx__)
					{
						line.___x_xx_xx___x___x__xxx.__x_xx_x___xxx__x_xx__ = false;
					}
					else if (line.___x_xx_xx___x___x__xxx.___xxx_xx_x_x_x____x_x != _x__xxx_xxx_x__x_xxxxx_x.Default)
					{
						line.___x_xx_xx___x___x__xxx.___xxx_xx_x_x_x____x_x = _x__xxx_xxx_x__x_xxxxx_x.Default;
					}
					else if (line.___x_xx_xx___x___x__xxx._xx_____x_xxx_x_xx__x_xx != 0)
					{
						line.___x_xx_xx___x___x__xxx._xx_____x_xxx_x_xx__x_xx--;
					}
					else if (line.___x_xx_xx___x___x__xxx.__xxxxx_x___xxx__xxxxxx_ != 0)
					{
						line.___x_xx_xx___x___x__xxx.__xxxxx_x___xxx__xxxxxx_--;
					}
					else
					{
						_x___xxx_xx__xxxx___x_ listType = line.___x_xx_xx___x___x__xxx._____x_______xx_____xxx;
						// A list type that is neither default nor `_xx_xxxxx__x__x__xxx_x_x`, on a
						// flagged line, is switched to `_x_x___x_xx_x___xxxx` instead of being
						// merged.
						if (listType != default(_x___xxx_xx__xxxx___x_)
							&& listType != _x___xxx_xx__xxxx___x_._xx_xxxxx__x__x__xxx_x_x
							&& line._xxxx__x___x__x___x__x__)
						{
							line.___x_xx_xx___x___x__xxx._____x_______xx_____xxx = _x___xxx_xx__xxxx___x_._x_x___x_xx_x___xxxx;
						}
						else if (mergeWithPrevious)
						{
							// mergeWithPrevious means the line before is in the list, so
							// IndexOf(line) - 1 is a valid index.
							_xx___x__x_xx_xx___x__x_ previousLine = lines[lines.IndexOf(line) - 1];

							bool previousHasMarker = previousLine.___x_x____xx___xx____x_.Any(item => item.__x_x_______x__x___x_x__);
							bool previousIsEmpty = previousLine.___x_x____xx___xx____x_.Count == 0;

							bool currentHasMarker = line.___x_x____xx___xx____x_.Any(item => item.__x_x_______x__x___x_x__);
							bool previousHasFirstFlag = previousLine.___x_x____xx___xx____x_.Any(item => item.__xx_xxxx___xxxxx___xx__);
							bool previousHasSecondFlag = previousLine.___x_x____xx___xx____x_.Any(item => item.___xx__x_xxx___xxxx_x___);

							// No merge happens when the current line's `__xx__x_xx_xxxx_xx__xx` is
							// set and the previous line has a marker item. Because && binds
							// tighter than ||, the inner test means: current has no marker, or
							// (previous lacks that property and is empty).
							if (!(line.___x_xx_xx___x___x__xxx.__xx__x_xx_xxxx_xx__xx & previousHasMarker))
							{
								if (!currentHasMarker || !previousLine.___x_xx_xx___x___x__xxx.__xx__x_xx_xxxx_xx__xx && previousIsEmpty)
								{
									bool currentHasFirstFlag = line.___x_x____xx___xx____x_.Any(item => item.__xx_xxxx___xxxxx___xx__);
									bool currentHasSecondFlag = line.___x_x____xx___xx____x_.Any(item => item.___xx__x_xxx___xxxx_x___);

									// When the previous line has content, one flagged item is
									// dropped from the current line, preferring the first flag.
									if (currentHasFirstFlag | currentHasSecondFlag && !previousIsEmpty)
									{
										if (currentHasFirstFlag) line.___x_x____xx___xx____x_.Remove(line.___x_x____xx___xx____x_.First(item => item.__xx_xxxx___xxxxx___xx__));
										else line.___x_x____xx___xx____x_.Remove(line.___x_x____xx___xx____x_.First(item => item.___xx__x_xxx___xxxx_x___));
									}

									if (!previousHasMarker)
									{
										if (previousLine.___x_x____xx___xx____x_.Count == 0)
										{
											// An empty previous line takes a copy of the current
											// line's format, so the merged line keeps the format
											// of the text that moves into it.
											previousLine.___x_xx_xx___x___x__xxx = new _xxxxx____xxxxx_x_x_xx_(line.___x_xx_xx___x___x__xxx);
										}

										previousLine._xx__xxx___xx__x_xxx_xx_(previousLine.___x_x____xx___xx____x_.Count, line.___x_x____xx___xx____x_);
										lines.Remove(line);
									}
								}
							}

							// The merge took out the separator that lay between the lines. If the
							// previous line had a flagged item, go is set again and the positions
							// are recomputed, so one more item next to the join is removed.
							if ((previousHasFirstFlag | previousHasSecondFlag) && !lines.Contains(line))
							{
								go = true;
								_xxxxx__x_x__xx__x__x__(
									lines,
									out line,
									out firstWord,
									out startIndex,
									out endIndex
								);
							}
						}
					}
				}

				if (!backward)
				{
					bool lineHasMarker = line.___x_x____xx___xx____x_.Any(item => item.__x_x_______x__x___x_x__);
					// When endIndex is the line's last item, or the line holds a marker, a forward
					// step works on the line boundary instead of an item.
					if (line.___x_x____xx___xx____x_.Count - 1 == endIndex || lineHasMarker)
					{
						go = false;
						if (mergeWithNext)
						{
							_xx___x__x_xx_xx___x__x_ nextLine = lines[lines.IndexOf(line) + 1];
							bool nextHasMarker = nextLine.___x_x____xx___xx____x_.Any(item => item.__x_x_______x__x___x_x__);
							// The next line is not joined when it has a marker and the current
							// line either has `__xx__x_xx_xxxx_xx__xx` set or lacks the
							// `_xxxx__x___x__x___x__x__` flag.
							if (!((line.___x_xx_xx___x___x__xxx.__xx__x_xx_xxxx_xx__xx | !line._xxxx__x___x__x___x__x__) & nextHasMarker))
							{
								if (!lineHasMarker || !nextLine.___x_xx_xx___x___x__xxx.__xx__x_xx_xxxx_xx__xx && nextLine.___x_x____xx___xx____x_.Count <= 0)
								{
									// A flagged line takes the next line's format before the next
									// line's items are appended and the next line is dropped.
									if (line._xxxx__x___x__x___x__x__) line.___x_xx_xx___x___x__xxx = new _xxxxx____xxxxx_x_x_xx_(nextLine.___x_xx_xx___x___x__xxx);
									line._xx__xxx___xx__x_xxx_xx_(line.___x_x____xx___xx____x_.Count, nextLine.___x_x____xx___xx____x_);
									lines.Remove(nextLine);
								}
							}

							bool nextHasFirstFlag = nextLine.___x_x____xx___xx____x_.Any(item => item.__xx_xxxx___xxxxx___xx__);
							bool nextHasSecondFlag = nextLine.___x_x____xx___xx____x_.Any(item => item.___xx__x_xxx___xxxx_x___);
							// Unlike the backward path, this recompute does not check whether a
							// merge took place.
							if (nextHasFirstFlag || nextHasSecondFlag)
							{
								go = true;
                                _xxxxx__x_x__xx__x__x__(
									lines,
									out line,
									out firstWord,
									out startIndex,
									out endIndex
								);
							}
						}
					}
				}

				if (go)
				{
					// Example: with startIndex 3, a backward step removes item 2, and a forward
					// step with endIndex 3 removes item 4.
					if (backward) line.___x_x____xx___xx____x_.RemoveAt(startIndex - 1);
					else line.___x_x____xx___xx____x_.RemoveAt(endIndex + 1);
				}
			}

			// `_x_x_xx___xxx_xxxx_` turns the edited lines back into strings and sets
			// resultSelection, and the strings are joined with a fixed separator.
			return string.Join(_x_xxx_x_x___x____xxxx_("\u007F", ".Êå\u0096Ê%\u000BÙ"), _x_x_xx___xxx_xxxx_(lines, out resultSelection));
		}

		internal void __x_xxx_x_xx__xx___x__x_(
			_xx__xxx_xx_x___xx_xxx__ selection,
			bool backward = true,
			bool option = false)
		{
            // A neighbour position can take part only if both checks on `__xxxxx_x_x_xxxx__xx_`
            // reject it. The results become the merge flags and also widen the range that gets
            // replaced.
            bool canExtendBackward = !__xxxxx_x_x_xxxx__xx_.__x_xx__________x_x__x_(
                selection._x______x___x_x__x_x___x.__x_xxx__x____xxx_x_xxx - 1, false);
			canExtendBackward &= !__xxxxx_x_x_xxxx__xx_._x____x_xx___x____xxxx(
				selection._x______x___x_x__x_x___x.__x_xxx__x____xxx_x_xxx - 1);


			bool canExtendForward = !__xxxxx_x_x_xxxx__xx_.__x_xx__________x_x__x_(
				selection.__x___x___x_x_xx_x_x____.__x_xxx__x____xxx_x_xxx + 1, false);
			canExtendForward &= !__xxxxx_x_x_xxxx__xx_._x____x_xx___x____xxxx(
				selection.__x___x___x_x_xx_x_x____.__x_xxx__x____xxx_x_xxx + 1);

			string text = __xxxx______xxx_xx_x__xx(
				selection, out _xx__xxx_xx_x___xx_xxx__ newSelection,
				canExtendBackward, canExtendForward, backward);

			int start, end;
			// Example: a selection from 5 to 7 with both sides extendable gives start 4 and end 8.
			// In a nested region the range shrinks to the start position alone.
			if (__xxxxx_x_x_xxxx__xx_._xx__x_xx_xxx_xx__x__(selection._x______x___x_x__x_x___x, selection.__x___x___x_x_xx_x_x____))
			{
				start = end = selection._x______x___x_x__x_x___x.__x_xxx__x____xxx_x_xxx;
			}
			else
			{
				start = canExtendBackward
					? selection._x______x___x_x__x_x___x.__x_xxx__x____xxx_x_xxx - 1
					: selection._x______x___x_x__x_x___x.__x_xxx__x____xxx_x_xxx;
				end = canExtendForward
					? selection.__x___x___x_x_xx_x_x____.__x_xxx__x____xxx_x_xxx + 1
					: selection.__x___x___x_x_xx_x_x____.__x_xxx__x____xxx_x_xxx;
			}
			____x____x_x___xxx_x_xx(text, newSelection,
				start, end, option);
		}

		/// <summary>
		/// Builds a string for the selection. A position that `_x____x_xxxx__xxx_x_xx__` on
		/// `__xxxxx_x_x_xxxx__xx_` accepts is split into lines and each line is converted
		/// recursively. Otherwise lines are walked item by item.
		/// </summary>
		internal string _x____x_xxxx__xxx_x_xx__(_xx__xxx_xx_x___xx_xxx__
			selection)
		{
			if (__xxxxx_x_x_xxxx__xx_._x____x_xx___x____xxxx(selection._x______x___x_x__x_x___x.__x_xxx__x____xxx_x_xxx))
			{
				string[] lines = __xxx___xxx_xx___xx_x__._x______x__x__xxxxxxxx(
					__xxxxx_x_x_xxxx__xx_.___xx_x__xx_xx_xxxx_x_xx(selection._x______x___x_x__x_x___x.__x_xxx__x____xxx_x_xxx), false);

				// The last split line is left as it was; every line before it is re-parsed and
				// converted through an organizer, then one fixed substring is replaced.
				for (int i = 0; i < lines.Length - 1; i++)
				{
					string lineText = __xxx___xxx_xx___xx_x__.__xx_x___xx_x_xx_xx__x(lines[i], null);
					___xx_xx___xx_xx__x_xxx._xx_x___xxx_x_x_x_xx_xx_(
						lineText, false, organizer =>
						{
							lineText = organizer.___xxx_xx_x__xx_x___._x____x_xxxx__xxx_x_xx__(
								organizer.__x___xx__x______xxx_);
						});

					lineText = lineText.Replace(_x_xxx_x_x___x____xxxx_("\u0092", "Pðòd\nÌT"), __xxx___xxx_xx___xx_x__.____x_xxxxxx_____x_x__x_);

					lines[i] = lineText;
				}

				return string.Join(_x_xxx_x_x___x____xxxx_("\u0014", "\u00ADNuö\u001E"), lines);
			}

			List<_xx___x__x_xx_xx___x__x_> paragraphs =
				_x__x__x_x___x_x__x_x___(selection, false, false, false);
			StringBuilder builder = new StringBuilder();

			foreach (_xx___x__x_xx_xx___x__x_ paragraph in paragraphs)
			{
				// Flagged lines are taken directly from their stored text. Other lines first have
				// their item runs reconciled, and then they are rendered.
				if (paragraph._xxxx__x___x__x___x__x__)
				{
					if (builder.Length > 0) builder.Append('\n');
					builder.Append(__xxxxx_x_x_xxxx__xx_.___xx_x__xx_xx_xxxx_x_xx(paragraph.__x___xx_____xx_____xxx_));
				}
				else
				{
					_xx__xx_xxxx__xxx_xxx__x before = null;
					_xx__xx_xxxx__xxx_xxx__x previous = null;

					List<_xx__xx_xxxx__xxx_xxx__x> group = new List<_xx__xx_xxxx__xxx_xxx__x>();
					foreach (_xx__xx_xxxx__xxx_xxx__x item in paragraph.___x_x____xx___xx____x_)
					{
						// Consecutive items whose nullable value passes the predicate form a
						// group. before records the item just ahead of the group, or null when the
						// group begins the line.
						if (item.__x____x_xx_xxxx_x__xx_x.HasValue && WelreLio._x_x__xx__x_x__xxx_xx_x._xxxx_xx____x___x___x_x_.____x__xx__x_______xx__x(item.__x____x_xx_xxxx_x__xx_x.Value))
						{
							if (group.Count == 0) before = previous;
							group.Add(item);
						}
						else if (group.Count > 0 && !group[0]._x_x_xxxx_____xx__xx_)
						{
							// A non-matching item ends a pending group unless the group's first
							// item has `_x_x_xxxx_____xx__xx_`. In that case the group is not
							// cleared, and later matching items join it.
							_xx__xx_xxxx__xxx_xxx__x after = item;
							if (before == null || after == null)
							{
								foreach (_xx__xx_xxxx__xxx_xxx__x groupItem in group)
									groupItem.__x__xx_xxxx_xx__xx_xx_();
							}
							else
							{
								// A group is reconciled with its neighbours when either neighbour
								// differs from the adjacent end of the group, or when the two ends
								// of the group differ from each other. A group already consistent
								// with both sides is left alone.
								if (!before.___x__x__x____xxx_x___xx(group[0]) ||
								    !after.___x__x__x____xxx_x___xx(group[^1]) ||
								    !group[0].___x__x__x____xxx_x___xx(group[^1]))
								{
									foreach (_xx__xx_xxxx__xxx_xxx__x groupItem in group)
										_xxxxxxxx_xxx____xxxxx__(groupItem,
											before, after);
								}
							}

							group.Clear();
						}

						previous = item;
					}

					// A group still open at the end of the line has no following item, so it is
					// reset just like a group with no preceding item.
					if (group.Count > 0 && !group[0]._x_x_xxxx_____xx__xx_)
					{
						foreach (_xx__xx_xxxx__xxx_xxx__x groupItem in group)
							groupItem.__x__xx_xxxx_xx__xx_xx_();
					}

					if (builder.Length > 0) builder.Append('\n');

					// The paragraph is rendered alone and only the first string is used; the
					// selection is discarded.
					builder.Append(_x_x_xx___xxx_xxxx_(new List<_xx___x__x_xx_xx___x__x_> { paragraph },
						out _xx__xxx_xx_x___xx_xxx__ _)[0]);
				}
			}

			return builder.ToString();
		}


		/// <summary>
		/// Makes target keep only what before and after have in common. It throws when any of the
		/// three is null.
		/// </summary>
		private void _xxxxxxxx_xxx____xxxxx__(_xx__xx_xxxx__xxx_xxx__x target,
			_xx__xx_xxxx__xxx_xxx__x before, _xx__xx_xxxx__xxx_xxx__x after)
		{
			if (target == null || before == null || after == null)
			{
				throw new Exception(_x_xxx_x_x___x____xxxx_("õÉËÍÌ¦©¥½»Æ\u0083\u0081\u0097o*wwmKL@O'-p8<\u000F\t\u0010\u000E¯", "y¾-;¾\u0096"));
			}

			// target is reset first, so any value-typed property on which the two neighbours
			// differ stays at its reset value.
			target.__x__xx_xxxx_xx__xx_xx_();

			// Each flag is true only when both neighbours have it; for example, before true and
			// after false gives false.
			target.___x_x__x_xx___xx_xx_x__ = before.___x_x__x_xx___xx_xx_x__ && after.___x_x__x_xx___xx_xx_x__;
			target._____x_x_x_x__x_x_xx___ = before._____x_x_x_x__x_x_xx___ && after._____x_x_x_x__x_x_xx___;
			target.__xx_x____x_xxx__x____x_ = before.__xx_x____x_xxx__x____x_ && after.__xx_x____x_xxx__x____x_;
			target.___xx____x__xx_____x__x_ = before.___xx____x__xx_____x__x_ && after.___xx____x__xx_____x__x_;
			target.____xxx__x_xxx__x_x____x = before.____xxx__x_xxx__x_x____x && after.____xxx__x_xxx__x_x____x;
			// The fixed string is set only when both neighbours carry `_x_x_xxxx_____xx__xx_`; in
			// every other case the field is null.
			target._xx__xx__xxxxx__xx_xx = before._x_x_xxxx_____xx__xx_ && after._x_x_xxxx_____xx__xx_ ? _x_xxx_x_x___x____xxxx_("\u0010", "^åì?\u0095ÌîçÝ") : null;
			target.___x_xx___x__x_x__x_xx_ = before.___x_xx___x__x_x__x_xx_ && after.___x_xx___x__x_x__x_xx_;
			target.__x___x__xxx___xx_xxxx__ = before.__x___x__xxx___xx_xxxx__ && after.__x___x__xxx___xx_xxxx__;
			target.__xx_xxxx___xxxxx___xx__ = before.__xx_xxxx___xxxxx___xx__ && after.__xx_xxxx___xxxxx___xx__;
			target.___xx__x_xxx___xxxx_x___ = before.___xx__x_xxx___xxxx_x___ && after.___xx__x_xxx___xxxx_x___;
			target.__x_x_______x__x___x_x__ = before.__x_x_______x__x___x_x__ && after.__x_x_______x__x___x_x__;
			if (before.___xxxx___xx_x_xx__xx_ == after.___xxxx___xx_x_xx__xx_) target.___xxxx___xx_x_xx__xx_ = before.___xxxx___xx_x_xx__xx_;
			// The nullable property is copied only when both values exist and their
			// `___x___xxx__xx___xx__x__` members are equal.
			if (before._____x__xx____xxxxx_x_xx != null && after._____x__xx____xxxxx_x_xx != null && before._____x__xx____xxxxx_x_xx.Value.___x___xxx__xx___xx__x__ == after._____x__xx____xxxxx_x_xx.Value.___x___xxx__xx___xx__x__) target._____x__xx____xxxxx_x_xx = before._____x__xx____xxxxx_x_xx;
			if (before._xxx_x_x__x_xxx__xxxxx__ == after._xxx_x_x__x_xxx__xxxxx__) target._xxx_x_x__x_xxx__xxxxx__ = before._xxx_x_x__x_xxx__xxxxx__;
			if (before.__xxx___xx__xxx_xx_xxx__ == after.__xxx___xx__xxx_xx_xxx__) target.__xxx___xx__xxx_xx_xxx__ = before.__xxx___xx__xxx_xx_xxx__;
			if (before._xx__x_x_xxxxx__x_____ == after._xx__x_x_xxxxx__x_____) target._xx__x_x_xxxxx__x_____ = before._xx__x_x_xxxxx__x_____;
			if (before._x___xxxxx__x_x____x__ == after._x___xxxxx__x_x____x__) target._x___xxxxx__x_x____x__ = before._x___xxxxx__x_x____x__;
			if (before.____xxxxx_x__xxx_x_xx_x_ == after.____xxxxx_x__xxx_x_xx_x_) target.____xxxxx_x__xxx_x_xx_x_ = before.____xxxxx_x__xxx_x_xx_x_;
		}
	}
}
