/*
 * Turns a selection into text, collects and trims the paragraphs a selection covers, inserts a
 * list of paragraphs at a selection, and applies or merges character and paragraph formats. The
 * text method has two paths. One splits a string looked up from the selection start and rebuilds
 * each part through a callback. The other walks the selected paragraphs, resets per-character
 * flags from computed ranges, and renders each paragraph. Insertion splices the incoming
 * paragraphs around the characters of a target paragraph and, on some selections, first moves the
 * selection and calls itself again. Both merge helpers start from the first list entry and reset
 * any field on which later entries disagree.
 */
namespace Ixlerio._x_xx_xx__x_x_xxxxx_xx_x
{
	using System.Collections.Generic;
	using System.Linq;
	using System.Text;
	using SkiaSharp;

	public partial class _xx_xxxxx_xxx_xx____xxx_
	{
		/// <summary>
		/// Builds one string for the selection, either from the parts of a looked-up string or from
		/// the rendered text of each selected paragraph, separated by newlines.
		/// </summary>
		internal string _xx_x___x_x____x__xx__x(RemarkRange selection)
		{
			// The check on the selection start's value decides the path: when it holds, the text
			// comes from a string obtained for that value, not from paragraph characters.
			if (this.___x_xxx__x_x______xxxxx._x__xxxxx_x__xx_xxx(selection._xx___xxxx__x_______x_x.__xx____xx______x__x____))
			{
				var parts = _xxx_____xx____x____x_x._xx_________xx__xx_x_x(
					this.___x_xxx__x_x______xxxxx.__x_xxxxx_x_x__xx___x_x_(selection._xx___xxxx__x_______x_x.__xx____xx______x__x____),
					false);

				// Stops before the last element, so the final part is kept unchanged; with three
				// parts only parts[0] and parts[1] are rewritten.
				for (var n = 0; n < parts.Length - 1; n++)
				{
					var value = _xxx_____xx____x____x_x.__xxx_x____x_xxx_x___x(parts[n], null);
					// The callback replaces value with the result of this same method run on the
					// organizer's member and selection, so when it runs, its output supersedes the
					// value from the line above.
					_xxxx_x__xx____x__x__x__._xx__xx_x_xx_x_xx_xxx(value, false, organizer =>
						{ value = organizer._xx_x______x_____xx__._xx_x___x_x____x__xx__x(organizer._x___x_____x_____xxx_xx_); });
					value = value.Replace("ë", _xxx_____xx____x____x_x._xx__x___x___xxx_xx__);
					parts[n] = value;
				}

				return string.Join("ç", parts);
			}
			// Every other case reads the paragraphs the selection covers; an empty list gives an
			// empty string.
			var paragraphs = this.___xxxxxx____x__x_xxxxx(selection, false, false, false);
			var builder = new StringBuilder();
			foreach (var paragraph in paragraphs)
			{
				// Paragraphs with this flag contribute the string looked up by their index value
				// instead of their characters.
				if (paragraph._xxx_x__x_xx_xx_x__x___x)
				{
					// The newline is added only between entries, so the result never starts with
					// one.
					if (builder.Length > 0)
					{
						builder.Append('\n');
					}
					builder.Append(this.___x_xxx__x_x______xxxxx.__x_xxxxx_x_x__xx___x_x_(paragraph._x____xxx_____xx__x_xxx));
				}
				else
				{
					// The plain text is tested against four predicates; per-character flags are
					// recomputed only when none of them match.
					var plainText = paragraph.__xx_x__x_x_xx_xxxxx__(false, true);
					var matchesFirstPattern = _xxx_____xx____x____x_x._______xx_xx_x____x_x__x(plainText);
					var matchesSecondPattern = _xxx_____xx____x____x_x.____xxxx_x_____x_xx__xx_(plainText);
					var matchesThirdPattern = _xxx_____xx____x____x_x.__x__xx__x_xx_xx_x__xx_(plainText);
					var matchesFourthPattern = _xxx_____xx____x____x_x.__xx__x_xxx___xx_x_xxx_(plainText, out _);
					if (!matchesFirstPattern && !matchesSecondPattern && !matchesThirdPattern && !matchesFourthPattern)
					{
						// The loop runs up to the length of this text and indexes the paragraph's
						// character list with the same positions, so that list must hold at least
						// that many entries.
						var fullText = paragraph.__xx_x__x_x_xx_xxxxx__(true, true);
						var ranges = this.___x_xxx__x_x______xxxxx.__xxxxxxx__xxx___xxxx_x(fullText,
							this.___x_xxx__x_x______xxxxx._____xx__x___x___xxx_x(paragraph._x____xxx_____xx__x_xxx),
							this.___x_xxx__x_x______xxxxx._x__xxxxx_x__xx_xxx(paragraph._x____xxx_____xx__x_xxx));
						for (var n = 0; n < fullText.Length; n++)
						{
							// A flag ends up true when the helper finds the position inside a
							// range, or when it was already true and the character's code is 32 or
							// its other flag is set; otherwise it is cleared.
							paragraph._x__xx__x__x_xxx_x____x_[n].___xx_x____xxxxx_xxx_x__ = this.___x__x_x_xx__xx_x__x__(n, ranges) ||
							  (paragraph._x__xx__x__x_xxx_x____x_[n].___xx_x____xxxxx_xxx_x__ &&
								(paragraph._x__xx__x__x_xxx_x____x_[n].____xx___x_xx_xxx_x_x__x == 32 ||
								  paragraph._x__xx__x__x_xxx_x____x_[n]._xx_x____xxxx__xxxx_x_x));
						}
					}
					if (builder.Length > 0)
					{
						builder.Append('\n');
					}
					// Renders a one-element list and appends only its first result.
					var texts = this.__x__xx_x__x__xx_x_xxx_(new List<___xxx___x_xxxx_____x___>() { paragraph }, out _);
					builder.Append(texts[0]);
				}
			}
			return builder.ToString();
		}

		/// <summary>
		/// Scans ranges in list order, looking only at those of the given kind, and keeps the value
		/// of the last one whose start is at or before the index. With qualifying ranges starting
		/// at 0 (true) and 5 (false), index 3 gives true and index 7 gives false. It returns at the
		/// first qualifying range that starts past the index, so later entries are never read.
		/// </summary>
		private bool ___x__x_x_xx__xx_x__x__(int index, List<____x_x__x_x__xxxx_xxx_x> ranges)
		{
			var result = false;
			for (var n = 0; n < ranges.Count; n++)
			{
				if (ranges[n].___x_x_xxx__xxx_xxx_xx_x == __xxxx_x__x_xxxx____x___._x____x_xx__x__xx__xx___)
				{
					if (ranges[n].____x__x___x__x_x__xx_ > index)
					{
						return result;
					}
					result = ranges[n].__xx_xx__xx_____xx_;
				}
			}
			return result;
		}

		/// <summary>
		/// Returns null when the selection flag is not set; otherwise returns the selected
		/// paragraphs after the second helper pass, with up to two character lists cleared.
		/// </summary>
		internal List<___xxx___x_xxxx_____x___> _x_xxxx__x_x_x___xx_xx_x(RemarkRange selection)
		{
			if (!selection._xx___xxxxx_x__xxxx_)
			{
				return null;
			}
			var paragraphs = this.___xxxxxx____x__x_xxxxx(selection, false, false, false);
			paragraphs = this.___x__x__x_xx__x_x_x_(paragraphs, false);
			if (paragraphs.Count > 0)
			{
				// When the first paragraph's format flag is set, clears only the first later
				// paragraph whose leading character has the flag.
				if (paragraphs[0].__x__x_x____xxxx_x__x__._x_xxx_x_x_x_xxx__x_x_x_)
				{
					for (var n = 1; n < paragraphs.Count; n++)
					{
						if (paragraphs[n]._x__xx__x__x_xxx_x____x_.Count > 0 && paragraphs[n]._x__xx__x__x_xxx_x____x_[0]._______xxxx_x_xx_____xx_)
						{
							paragraphs[n]._x__xx__x__x_xxx_x____x_.Clear();
							break;
						}
					}
				}
				// Needs at least two paragraphs. The backward scan starts at the last paragraph
				// and may reach index 0, clearing the first match it meets.
				if (paragraphs.Count > 1 && paragraphs[paragraphs.Count - 1].__x__x_x____xxxx_x__x__._x_xxx_x_x_x_xxx__x_x_x_)
				{
					for (var n = paragraphs.Count - 1; n >= 0; n--)
					{
						if (paragraphs[n]._x__xx__x__x_xxx_x____x_.Count > 0 && paragraphs[n]._x__xx__x__x_xxx_x____x_[0]._______xxxx_x_xx_____xx_)
						{
							paragraphs[n]._x__xx__x__x_xxx_x____x_.Clear();
							break;
						}
					}
				}
			}
			return paragraphs;
		}

		/// <summary>
		/// Inserts the given paragraphs at the selection and returns their rendered text;
		/// resultSelection receives the selection produced by rendering or by the delegated call.
		/// </summary>
		internal string __xx_x__x__x__xxxxx__x_(List<___xxx___x_xxxx_____x___> paragraphs, RemarkRange selection, out RemarkRange resultSelection)
		{
			// When this check on start and end holds, the work is handed to the organizer through
			// a callback that runs this method with the organizer's own selection and returns the
			// text and new selection together.
			if (this.___x_xxx__x_x______xxxxx._x___xx___xx_x_xxxxxx_(selection._xx___xxxx__x_______x_x, selection._xx_x_xx___xxxx__xxxxx__))
			{
				return this._xxx_x_x_x___x_xx__xx__(selection, out resultSelection,
					organizer => {
						var text = organizer._xx_x______x_____xx__.__xx_x__x__x__xxxxx__x_(paragraphs, organizer._x___x_____x_____xxx_xx_, out var newSelection);
						return new _xx_xxxxx_xxx_xx____xxx_._xxx_xxxxx_x__xx____xx_x()
						{
							_x_x_x___xx_xx___x__x_x_ = text,
							____xxx_xx__xx____xx__xx = newSelection,
						};
					}, false);
			}

			___xxx___x_xxxx_____x___ target;

			// With the flag set, the target is the first paragraph after the helper processes the
			// selected paragraphs.
			if (selection._xx___xxxxx_x__xxxx_)
			{
				target = this._____x__xxx_xx_xxxxxx_(this.___xxxxxx____x__x_xxxxx(selection, false, false, false)).First();
			}
			else
			{
				// Collapses the selection to its start, with all three positions equal. When the
				// start's field is zero, the position comes from the helper called with the start
				// and 1. The adjusted selection is applied before this method calls itself with
				// it.
				if (this.___x_xxx__x_x______xxxxx._x__xxxxx_x__xx_xxx(selection._xx___xxxx__x_______x_x.__xx____xx______x__x____))
				{
					this._x__xx__xx___xxx_xxx___x._________x__xxx_xx__x_x(selection._xx___xxxx__x_______x_x);
					var adjustedSelection = new RemarkRange(new ____x__xx__x____xxx__x_x()
						{
							__xxxx____xxx_____x_xx_x = selection._xx___xxxx__x_______x_x,
							__xxxxxx____x___xxxxxx__ = selection._xx___xxxx__x_______x_x,
							__xx_x_xx__xxx_x____x_x = selection._xx___xxxx__x_______x_x,
						}
					);
					if (selection._xx___xxxx__x_______x_x._xx_xx_xx_xx_xx_x__x_ == 0)
					{
						var position = _____xx___xxxxxxx_x_xx__._x_xxxxxx_xxxxxx_xx__xxx(selection._xx___xxxx__x_______x_x, 1);
						adjustedSelection = new RemarkRange(new ____x__xx__x____xxx__x_x()
							{
								__xxxx____xxx_____x_xx_x = position,
								__xxxxxx____x___xxxxxx__ = position,
								__xx_x_xx__xxx_x____x_x = position,
							}
						);
					}
					this._x__xx__xx___xxx_xxx___x.___x_x___xxxx___x_x__x__(adjustedSelection, false);
					return this.__xx_x__x__x__xxxxx__x_(paragraphs, adjustedSelection, out resultSelection);
				}

				var selectedParagraphs = this.___xxxxxx____x__x_xxxxx(selection, false, false, false);
				target = selectedParagraphs.First();
			}

			var result = new List<___xxx___x_xxxx_____x___>();
			for (var n = 0; n < paragraphs.Count; n++)
			{
				var paragraph = paragraphs[n];
				// A single incoming paragraph is merged straight into the target before its first
				// flagged character, and the method returns at once.
				if (paragraphs.Count == 1)
				{
					// If no character is flagged, FirstOrDefault yields null and IndexOf gives -1,
					// which the next line turns into 0, so insertion goes to the front.
					var insertIndex = target._x__xx__x__x_xxx_x____x_.IndexOf(target._x__xx__x__x_xxx_x____x_
						.FirstOrDefault(character => character._xxx__x_x_x_x__xxx_____));
					insertIndex = insertIndex == -1 ? 0 : insertIndex;
					target.___x_x_xxx__xxx_xx____xx(insertIndex, paragraph._x__xx__x__x_xxx_x____x_);
					result.Add(target);
					return string.Join("Ê", this.__x__xx_x__x__xx_x_xxx_(result, out resultSelection));
				}
				// The first result paragraph copies the incoming paragraph's format, keeps the
				// target's index, takes the target characters before the first flagged one, then
				// appends the incoming characters.
				if (n == 0)
				{
					var first = new ___xxx___x_xxxx_____x___(new _xxxx__xxx_xxx___x_xxx_x(paragraph.__x__x_x____xxxx_x__x__),
						target._x____xxx_____xx__x_xxx + n);
					foreach (var character in target._x__xx__x__x_xxx_x____x_)
					{
						if (character._xxx__x_x_x_x__xxx_____)
						{
							break;
						}
						first.__x_x__xx_xxx_x___x_x_x_(character);
					}
					first.___x_x_xxx__xxx_xx____xx(first._x__xx__x__x_xxx_x____x_.Count, paragraph._x__xx__x__x_xxx_x____x_);
					result.Add(first);
				}
				else if (n == paragraphs.Count - 1)
				{
					// The last result paragraph takes the incoming characters first, then appends
					// target characters. Flagged characters are always copied, but unflagged ones
					// only while exactly three flagged ones have been seen. For flags F F F a b F
					// c, it appends F F F a b F, and c is skipped because the count is then four.
					var last = new ___xxx___x_xxxx_____x___(new _xxxx__xxx_xxx___x_xxx_x(paragraph.__x__x_x____xxxx_x__x__),
						target._x____xxx_____xx__x_xxx + n);
					last.___x_x_xxx__xxx_xx____xx(last._x__xx__x__x_xxx_x____x_.Count,
						paragraph._x__xx__x__x_xxx_x____x_);
					var markerCount = 0;
					foreach (var character in target._x__xx__x__x_xxx_x____x_)
					{
						if (character._xxx__x_x_x_x__xxx_____)
						{
							last.__x_x__xx_xxx_x___x_x_x_(character);
							markerCount += 1;
							continue;
						}
						else if (!character._xxx__x_x_x_x__xxx_____ && markerCount == 3)
						{
							last.__x_x__xx_xxx_x___x_x_x_(character);
							continue;
						}
						else if (!character._xxx__x_x_x_x__xxx_____)
						{
							continue;
						}
					}
					result.Add(last);
				}
				else
				{
					// Middle paragraphs are reused as they are, renumbered after the target's
					// index.
					paragraph._x____xxx_____xx__x_xxx = target._x____xxx_____xx__x_xxx + n;
					result.Add(paragraph);
				}
			}
			return string.Join("é", this.__x__xx_x__x__xx_x_xxx_(result, out resultSelection));
		}

		/// <summary>
		/// Renders the paragraphs for the selection, replaces the span between the computed start
		/// and end with that text, then applies the new selection. The selection is set last
		/// because it describes the text after the replacement.
		/// </summary>
		internal void ______xxx_xx_x__x____x(List<___xxx___x_xxxx_____x___> paragraphs, RemarkRange selection)
		{
			var text = this._x__xx__xx___xxx_xxx___x._xx_x______x_____xx__.__xx_x__x__x__xxxxx__x_(paragraphs, selection, out var newSelection);
			var start = this._x__xx__xx___xxx_xxx___x._______x_____x_xx_xxx_x_._x_x__xxxxxxx__xxx__x(selection._xx___xxxx__x_______x_x.__xx____xx______x__x____);
			var end = this._x__xx__xx___xxx_xxx___x._______x_____x_xx_xxx_x_._x__xxx____x_xx_x_xxxx(selection._xx_x_xx___xxxx__xxxxx__.__xx____xx______x__x____);
			this._x__xx__xx___xxx_xxx___x.__x____x_x_xxx__x____xx(text,
				start,
				end, out var changed, false);
			this._x__xx__xx___xxx_xxx___x.___x_x___xxxx___x_x__x__(newSelection, false);
		}

		/// <summary>
		/// Does nothing for a null format, or when any paragraph already holds a character that
		/// differs from an empty format; otherwise applies the format to every character.
		/// </summary>
		internal void _x_x_______x__xx_xx(List<___xxx___x_xxxx_____x___> paragraphs, _x__x_xx__x_xx_x_x__xxx format)
		{
			if (format == null)
			{
				return;
			}

			if (paragraphs.Any(paragraph => this.___xx_xx__xx__x______xx_(paragraph)))
			{
				return;
			}

			foreach (var paragraph in paragraphs)
			{
				foreach (var character in paragraph._x__xx__x__x_xxx_x____x_)
				{
					character._x_xx_xx__xxx_xxx___xxxx(format);
				}
			}
		}

		/// <summary>
		/// True when at least one character fails the comparison with a format built from null and
		/// false.
		/// </summary>
		private bool ___xx_xx__xx__x______xx_(___xxx___x_xxxx_____x___ paragraph)
		{
			var empty = new _x__x_xx__x_xx_x_x__xxx(null, false);
			if (paragraph._x__xx__x__x_xxx_x____x_.Any(character => !character.__xx_xx__x_x__x___xxxx(empty)))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Combines character formats: flag fields are ORed across the list, and a color becomes
		/// SKColor.Empty as soon as two entries differ. A null or empty list yields a new format
		/// built from null and false. The first loop pass compares characters[0] with itself and
		/// changes nothing.
		/// </summary>
		private _x__x_xx__x_xx_x_x__xxx _xxxxx___xxx__x___x__x_x(List<_x__x_xx__x_xx_x_x__xxx> characters)
		{
			var merged = new _x__x_xx__x_xx_x_x__xxx(null, false);
			if (characters != null && characters.Count > 0)
			{
				merged = characters[0];
				foreach (var character in characters)
				{
					merged._xx_xxxxx________xxx__x_ |= character._xx_xxxxx________xxx__x_;
					merged.___x______xxxxxxx_x_xxx |= character.___x______xxxxxxx_x_xxx;
					merged.__xx_xxxx_x__xx__x____x |= character.__xx_xxxx_x__xx__x____x;
					merged.__xxxxx___x__xxx_xxx_x__ |= character.__xxxxx___x__xxx_xxx_x__;
					merged._x_xx_xxx_xxx_x__xxxx__x |= character._x_xx_xxx_xxx_x__xxxx__x;
					if (merged.__xxxxxxxxx____x__xx____ || character.__xxxxxxxxx____x__xx____)
					{
						merged.__xx___xxx_xx_xx___x_ = "µ";
					}
					merged.______xx______xx_x__xx |= character.______xx______xx_x__xx;
					merged._xx___xx_x_xxxxx___x___x |= character._xx___xx_x_xxxxx___x___x;
					merged._x_x_x_x_xx__xx_x__xxx_ |= character._x_x_x_x_xx__xx_x__xxx_;
					merged.___x_____xxxxx_xxxx_ |= character.___x_____xxxxx_xxxx_;
					merged._______xxxx_x_xx_____xx_ |= character._______xxxx_x_xx_____xx_;
					if (merged._____x___xx____xxx_xxx != character._____x___xx____xxx_xxx)
					{
						merged._____x___xx____xxx_xxx = SKColor.Empty;
					}
					if (merged.__xxx__x__xx__x_x_x != character.__xxx__x__xx__x_x_x)
					{
						merged.__xxx__x__xx__x_x_x = SKColor.Empty;
					}
				}
			}

			return merged;
		}

		/// <summary>
		/// Combines paragraph formats starting from a copy of the first. Fields where a later entry
		/// differs are reset to a neutral value: an enum member, Unknown, 0 or false. A null or
		/// empty list gives a default instance.
		/// </summary>
		private _xxxx__xxx_xxx___x_xxx_x _x____x_xx__xxxx__xxx__x(List<_xxxx__xxx_xxx___x_xxx_x> formats)
		{
			var merged = new _xxxx__xxx_xxx___x_xxx_x();
			if (formats != null && formats.Count > 0)
			{
				merged = new _xxxx__xxx_xxx___x_xxx_x(formats[0]);
				foreach (var format in formats)
				{
					if (merged._x__x___x_x__x_x__x___x_ != format._x__x___x_x__x_x__x___x_)
					{
						merged._x__x___x_x__x_x__x___x_ = _x_xxxx______xxx_____.__xxxx__xxxxxxx___xxx_;
					}
					if (merged._xx__x__xxx____x__x___x_ != format._xx__x__xxx____x__x___x_)
					{
						merged._xx__x__xxx____x__x___x_ = _x__xx__xx__xx_xx_xxxxx.Unknown;
					}
					if (merged._x___x__xxx_xxx____xx__ != format._x___x__xxx_xxx____xx__)
					{
						merged.___x_xxxx_x_xx_x__x_x_xx = __xxxxx__x_xxx__xxx_xxx.____x_xx___xx_xxxxx_x_;
					}
					if (merged._xxxx___xxxxxx___x_xxxx != format._xxxx___xxxxxx___x_xxxx)
					{
						merged._xxxx___xxxxxx___x_xxxx = 0;
					}
					if (merged._x_xx_x_x_x__xxx_xxx__x != format._x_xx_x_x_x__xxx_xxx__x)
					{
						merged._x_xx_x_x_x__xxx_xxx__x = 0;
					}
					if (merged._xx_x_xxx_x_xxx______xx_ != format._xx_x_xxx_x_xxx______xx_)
					{
						merged._x_____x_xx__xx_xxxx = 0;
					}
					if (merged._x______xx__x_xx__x_x_ != format._x______xx__x_xx__x_x_)
					{
						merged._x______xx__x_xx__x_x_ = false;
					}
					if (merged._x_xxx_x_x_x_xxx__x_x_x_ != format._x_xxx_x_x_x_xxx__x_x_x_)
					{
						merged._x_xxx_x_x_x_xxx__x_x_x_ = false;
					}
				}
			}

			return merged;
		}
	}
}
