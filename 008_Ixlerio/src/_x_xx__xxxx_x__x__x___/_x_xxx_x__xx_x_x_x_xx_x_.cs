/*
 * Turns one line of the organizer's text into a line object filled with display cells. The line is
 * first classified from its leading marker, and then either gets one cell per raw character or is
 * laid out by the organizer into rows of runs, each run becoming cells. Empty cells are inserted
 * wherever the caret position or either selection end falls, and character cells copy their
 * formatting flags from the run that produced them. Per-run rules decide how many leading
 * characters are hidden and whether a whole run shrinks to one block cell.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace Ixlerio._x_xx__xxxx_x__x__x___
{
	public partial class _x_xxx_x__xx_x_x_x_xx_x_
	{
		/// <summary>
		/// The organizer passed here is the only source of line text, of layout and of the
		/// reference caret used for comparison, so every method below depends on it.
		/// </summary>
		internal _x_xxx_x__xx_x_x_x_xx_x_(Ixlerio.IIxlerioOrganizer organizer)
		{
			___xxx_x_x_xxx_xxxxxxx__ = organizer;
		}

		private readonly Ixlerio.IIxlerioOrganizer ___xxx_x_x_xxx_xxxxxxx__;

		/// <summary>
		/// Read again on every access rather than stored, so it always reflects the organizer's
		/// current value; both line checks and line-text lookups go through it.
		/// </summary>
		private ____xx___xx_xx__xxxx_x__ __xxxxx_x_x_xxxx__xx_ => ___xxx_x_x_xxx_xxxxxxx__._xx_xxx__xx__x_x_______x;

		/// <summary>
		/// These string fields copy static values once, when the instance is constructed.
		/// </summary>
		private readonly string __x_x___xxxxx___x_______ = __xxx___xxx_xx___xx_x__._x__xx_xxxx_xxx__x_x_xx_._xxx_x__xx_x_x_x_xx__;

		private readonly string _xx_x_x__x_x__xxxx__xx = __xxx___xxx_xx___xx_x__.__xxxxx_xx_x_xx_x_x__x_._xxx_x__xx_x_x_x_xx__;

		private readonly string __x____x__xx_xxx_xx__x_ = __xxx___xxx_xx___xx_x__.__x_xxx_xx____xx__x._xxx_x__xx_x_x_x_xx__;

		private readonly string _x_____xx__x__xx__x__x__ = __xxx___xxx_xx___xx_x__._x_____x___xxxx___x____._xxx_x__xx_x_x_x_xx__;

		private readonly string _xxxx___x______x__x_xx = __xxx___xxx_xx___xx_x__._x_____x___xxxx___x____._x_xxxx_x_xx_xx___x____x;

		private readonly string ____xxx____xxx_xx_xx__x_ = __xxx___xxx_xx___xx_x__._x______x__xxxx_x__xx_x._xxx_x__xx_x_x_x_xx__;

		private readonly string _____xx___x_x_____x__xx = __xxx___xxx_xx___xx_x__.__x___x__xx___x_xxx_xx_x._xxx_x__xx_x_x_x_xx__;

		private readonly string _x_x__x__x___xxxxx__xx = __xxx___xxx_xx___xx_x__.__xxxxxxxxx_____x____xx_;

		private readonly string __x____xxxx_x____x_xxx_x = __xxx___xxx_xx___xx_x__._xxx_x__xx__x__xxx_x__x._xxx_x__xx_x_x_x_xx__;

		private readonly string __xxxx_xxx__x__x__xxxx_x = __xxx___xxx_xx___xx_x__._xxx_x__xx__x__xxx_x__x._x_xxxx_x_xx_xx___x____x;

		/// <summary>
		/// Builds the classification record for a line from its raw text, before any cursor
		/// character is inserted. Lines that pass the first check get only their flag set and skip
		/// marker parsing entirely.
		/// </summary>
		private _xxxxx____xxxxx_x_x_xx_ _x_xx__xx_x_xx_x_x_x__x_(string text, int lineIndex)
		{
			var lineInfo = new _xxxxx____xxxxx_x_x_xx_();

			var isSpecial = __xxxxx_x_x_xxxx__xx_._x____x_xx___x____xxxx(lineIndex);

			if (isSpecial)
			{
				lineInfo._xxx_____x___x___xx___x = true;
				return lineInfo;
			}

			_x__xxx_xxx_x__x_xxxxx_x alignment;
			int level, contentStart, markerLength;
			// Because lines with isSpecial true have already returned, this call always receives
			// false here. The out values give the level, the marker length and the index where
			// content begins after the marker.
			__xx_____x____xx_x_x_xxx bulletType = __xxx___xxx_xx___xx_x__._xxxxxxxxx___xx__x_xx__(text, isSpecial, out alignment, out level, out contentStart, out markerLength, null);
			lineInfo.__xxxxx_x___xxx__xxxxxx_ = level;
			lineInfo._xx_____x_xxx_x_xx__x_xx = markerLength;
			lineInfo.___xxx_xx_x_x_x____x_x = alignment;

			// Throws if contentStart is larger than the text length, so the parse above must
			// return an index within the line.
			string content = text.Substring(contentStart);

			if (__xxxxx_x_x_xxxx__xx_._xxx_x_____xx_x_x_x_x_x(lineIndex))
			{
				lineInfo.__xx__x_xx_xxxx_xx__xx = true;
			}
			else if (bulletType == __xx_____x____xx_x_x_xxx.BulletOrdered)
			{
				lineInfo._xx____xx___xxx_x__x_xxx = __xxx___xxx_xx___xx_x__.____xxxx_xx_xxxx_x_xx___(content);
			}
			else if (bulletType == __xx_____x____xx_x_x_xxx.BulletTodo)
			{
				lineInfo.____x_xxx__x__xxxx_x__ = __x__x___x__xx_x_xxxx_x._xxxxx__xxxx_xx_____xx_;
			}
			else if (bulletType == __xx_____x____xx_x_x_xxx.BulletDone)
			{
				lineInfo.____x_xxx__x__xxxx_x__ = __x__x___x__xx_x_xxxx_x.__xx___x_xxxx____x_x___x;
			}
			else if (bulletType == __xx_____x____xx_x_x_xxx.BulletUnordered)
			{
				lineInfo.__x_xx_x___xxx__x_xx__ = true;
			}
			else
			{
				// Lines with no bullet fall through to here, and the classification is derived
				// from the content alone, with the result cast to the field's type.
				lineInfo._____x_______xx_____xxx = (_x___xxx_xx__xxxx___x_)__xxx___xxx_xx___xx_x__._____xx__xxx_xxx_xxx_xx(content);
			}

			return lineInfo;
		}

		/// <summary>
		/// Fills a cell from a run. The kind is always set, but with a null run the method returns
		/// at once and every other field keeps the value given by the constructor.
		/// </summary>
		private void _xxxxxxx__x_x____xx_x_(_xx__xx_xxxx__xxx_xxx__x cell, Ixlerio._xx__xx___x___xx__x_xx_x._x_xxx_x_x_x_x__x___ run, _xxxxxx__xx_x_xxx__xxx__ kind, bool marked)
		{
			cell._xxx___x__xx___xxx__x = kind;

			if (run == null)
			{
				return;
			}

			cell.___x_x__x_xx___xx_xx_x__ = run.____x____xxxxx___x___x_x;
			cell._____x_x_x_x__x_x_xx___ = run._xx_x___x__x_x___xxxx_;
			cell.__xx_x____x_xxx__x____x_ = run.__xxx_x_xxx_x_xx_______;
			cell.___xx____x__xx_____x__x_ = run._xx____x_xxx__x_x_x_xxx;
			cell.____xxx__x_xxx__x_x____x = run.__x_xx_xxx__xx_x__x___x;
			cell._xx__xx__xxxxx__xx_xx = run._xxx_x___xx__x___xx__x__;
			cell.___x_xx___x__x_x__x_xx_ = run.___x__xx__xxx____xxxx__x;
			cell.__x___x__xxx___xx_xxxx__ = run._xxx_xx_xxxx_x__x_;
			cell.__xx_x_xx__x_____x____ = marked;
			cell.__xxx___xx__xxx_xx_xxx__ = run.__x_xx__xx_x_____x___x_;
			cell._xx__x_x_xxxxx__x_____ = run.___xxx____xxx___xx_xx_;
			cell._x___xxxxx__x_x____x__ = run._x__xxx____x_x_xx_xx;
			cell.____xxxxx_x__xxx_x_xx_x_ = run._x_x__xx__x__x_x_x_xxx__;
			// These five flags can only become true when kind is its zero value, so marker and
			// block cells of other kinds never carry them, even when a run is given.
			cell._x____xx__xxxx_x_xx__x_x = kind == 0 && run._x__xx______xx___x_xxxx;
			cell._x_xxx_x_x_x___xxx____xx = kind == 0 && run._x_x_xx__xxx_x____x__x == __xxx___xxx_xx___xx_x__.____x_xxxxxx_____x_x__x_;
			cell.__x_x_______x__x___x_x__ = kind == 0 && __xxx___xxx_xx___xx_x__._x___x_xx__xxx_xx_xx(run._x_x_xx__xxx_x____x__x);
			cell.___xx__x_xxx___xxxx_x___ = kind == 0 && run._xxx__xx___x__xx___xx_x_;
			cell.__xx_xxxx___xxxxx___xx__ = kind == 0 && run._x__xxx_xx_x__xx_xx___xx && !run._xxx__xx___x__xx___xx_x_;

			// At most one of the three branches applies, checked in order; a run with the first
			// flag never gets the object the other two build.
			if (kind == 0)
			{
				if (run._x_xx_x_x_xxxxxxxxxxx__)
				{
					cell._xxx_x_x__x_xxx__xxxxx__ = run._x_x_xx__xxx_x____x__x;
				}
				else if (run.___x_xxx__x_xxxxx___x___)
				{
					cell._____x__xx____xxxxx_x_xx = new ________x__xx_x_x___x__x { ___x___xxx__xx___xx__x__ = run.__x__xxx__xxx__xx_xxxxxx, _xxx__x__x_xxx____xxxx_x = "" };
				}
				else if (run.___________x__x_x_xxxxxx)
				{
					// Takes the text between the first '[' and the first ']' of the run, so for
					// run text "a[bc]d" the start is 2, the length is 4 - 2 = 2, and the result is
					// "bc".
					cell._____x__xx____xxxxx_x_xx = new ________x__xx_x_x___x__x { ___x___xxx__xx___xx__x__ = run.__x__xxx__xxx__xx_xxxxxx, _xxx__x__x_xxx____xxxx_x = run._x_x_xx__xxx_x____x__x.Substring( run._x_x_xx__xxx_x____x__x.IndexOf( '[') + 1,  run._x_x_xx__xxx_x____x__x.IndexOf(']') - ( run._x_x_xx__xxx_x____x__x.IndexOf( '[') + 1)) };
				}
			}

			// The copy happens for every kind, not just the zero kind, as long as the first flag
			// is set and the second is not.
			if (run.___x__x_x__xx____xx_xx && !run._xx_xx______xxxxx_____x)
			{
				cell.___xxxx___xx_x_xx__xx_ = run._xx__x___x__x_x_xx_x_x;
			}
		}

		/// <summary>
		/// Produces the finished line object for one line index. When withCursor is true the text
		/// gains one extra character at the caret offset, but the classification was already built
		/// from the text without it.
		/// </summary>
		private _xx___x__x_xx_xx___x__x_ ___x_x__xxx___x_xxx__xxx(int lineIndex, int width, _xx__xxx_xx_x___xx_xxx__ caret, bool withCursor)
		{
			string text = __xxxxx_x_x_xxxx__xx_.____x__xx___xxx_xx_x__x(lineIndex);

            var line = new _xx___x__x_xx_xx___x__x_(_x_xx__xx_x_xx_x_x_x__x_(text, lineIndex), lineIndex);

			// The inserted character is skipped when character cells are created, so it only moves
			// later characters one place to the right.
			if (withCursor)
			{
				text = text.Insert(caret._x______x___x_x__x_x___x._x__x__xxx__x__xx__xx_x_, '\uF409'.ToString());
			}

			if (line.___x_xx_xx___x___x__xxx._xxx_____x___x___xx___x)
			{
				var cells = new System.Collections.Generic.List<_xx__xx_xxxx__xxx_xxx__x>();

				// Marker cells for a position are added before the character at that position, so
				// a caret at offset 3 appears between the third and fourth character cells.
				for (int index = 0; index < text.Length; index++)
				{
					char character = text[index];

					_x_x__x_xx__x_xx__xx_x_x(
						cells,
						new _x______x_xx____x_x_x_xx(lineIndex, index),
						caret,
						null
					);

					var cell = new _xx__xx_xxxx__xxx_xxx__x(new System.Nullable<char>(character), false);
					cell.__xx_x_xx__x_____x____ = false;

					cells.Add(cell);
				}

				// One more check at text.Length lets a caret or selection end placed after the
				// last character still produce its marker.
				_x_x__x_xx__x_xx__xx_x_x(
					cells,
					new _x______x_xx____x_x_x_xx(lineIndex, text.Length),
					caret,
					null
				);

				line.___xx_x_xxx_____x___x_x(cells);
			}
			else
			{
				// int.MaxValue together with the given width means only the width limits how the
				// text is split into rows; the remaining arguments are fixed for this call.
				var rows = ___xxx_x_x_xxx_xxxxxxx__.______x_xxx_x______xx_(text, "", "", int.MaxValue, lineIndex, 0, 0, _x__xxx_xxx_x__x_xxxxx_x.Left, true, width);
				
				foreach (var row in rows)
				{
					var runs = row.___xxx__xxxx_xx_x___xxx_().ToList();

					foreach (var run in runs)
					{
						var runCells = _xxxxx____x_____x____x_(run, caret, lineIndex, line.___x_xx_xx___x___x__xxx);
						line.___xx_x_xxx_____x___x_x(runCells);
					}

					// Only the final row gets trailing markers, placed at the end position of its
					// last run, so a caret at the very end of the line is still shown.
					if (ReferenceEquals(row, rows[rows.__x___xx_x_x_x_x_x_x_xx_ - 1]))
					{
						var tailCells = new System.Collections.Generic.List<_xx__xx_xxxx__xxx_xxx__x>();

						var lastRun = runs.Last();

						_x_x__x_xx__x_xx__xx_x_x(
							tailCells,
							lastRun.__xx____x___x_xxxx__x_x_,
							caret,
							lastRun
						);

						if (tailCells.Count > 0)
						{
							line.___xx_x_xxx_____x___x_x(tailCells);
						}
					}
				}
			}

			// More than three cells with this flag on one line is treated as an error, and the
			// exception message includes a value taken from the line.
			if (line.___x_x____xx___xx____x_.Where(item => item._x__xxxx__x__x_____x__xx).Count() > 3)
			{
				throw new Exception(string.Concat(_x_xxx_x_x___x____xxxx_("æÚÁÙ®º¥±±\u0081Í\u0080\u0094#ku|?KBF^b=860E_S\u0019ôúüùï\u0084ÄÐÓ¥¤º¦ü\u0097\u0085Ñ\u0099 tg{{OO\u0011^P4 5/\u0016\u000C\u0014W\nàôçºÍÁÁÓ\u009D¥¿òµ\u008F\u0080\u0087\u0096\u009Dh+~pNB\u000E[I.(4*eF", "±1{I\u000FÏàK"), $"{line.__x___xx_____xx_____xxx_}", _x_xxx_x_x___x____xxxx_("h", "A&ksQõ\u0086")));
			}

			return line;
		}

		/// <summary>
		/// Converts one laid-out run into cells. skip holds the number of leading characters that
		/// produce no character cell, and -1 means none are hidden.
		/// </summary>
		private System.Collections.Generic.List<_xx__xx_xxxx__xxx_xxx__x> _xxxxx____x_____x____x_(Ixlerio._xx__xx___x___xx__x_xx_x._x_xxx_x_x_x_x__x___ run, _xx__xxx_xx_x___xx_xxx__ caret, int lineIndex, _xxxxx____xxxxx_x_x_xx_ lineInfo)
		{
			string text = run._x_x_xx__xxx_x____x__x;

			int start = run._xx_xx___x_x______xxx_x._x__x__xxx__x__xx__xx_x_;
			
			var cells = new System.Collections.Generic.List<_xx__xx_xxxx__xxx_xxx__x>();

			int skip = -1;

			// With the flag set, and the related run's text not equal to the first compared
			// string, a run whose whole text is one of the three compared strings is hidden
			// completely.
			if (run._x__xxxxxx__x_xx_xx_xx)
			{
				if (run.__x___xx_____xx_x_xx_xx_ ?._x_x_xx__xxx_x____x__x != _x_xxx_x_x___x____xxxx_("]", "È\u0085r@Æ\u0014ì!ù"))
				{
					if (text == _x_xxx_x_x___x____xxxx_("¢", "*÷å\u0080^.\u0090&") || text == _x_xxx_x_x___x____xxxx_("ó", "^\t¦Ð\u0086´dy") || text == _x_xxx_x_x___x____xxxx_("Õ", "×4\u0083o\u009Cº¶¤á"))
					{
						skip = text.Length;
					}
				}
			}

			// Any of these three flags hides the whole run unless the exception flag is set or the
			// static check accepts the run text.
			if (run.__x_x__xxx_xxx____x_xx_ || run.__xxxxx_xxx____x__xxx__x || run.__xx_xxxx__xxx_____x___x)
			{
				if (!run._xx_xxx_x_x__x__x_x___ && !__xxx___xxx_xx___xx_x__._x___x_xx__xxx_xx_xx(run._x_x_xx__xxx_x____x__x))
				{
					skip = text.Length;
				}
			}

			// Assigned after the rules above, so when it applies it replaces any full-length skip
			// with a skip of only the first character.
			if (____x_x_xx_x__xx_x_x_x(run, lineInfo))
			{
				skip = 1;
			}

			// Applies only when no rule above has set a skip.
			if (skip == -1 && lineInfo.____x___xx__xx_xx_x_xxxx)
			{
				int itemLevel, number, indent, hidden;
				string rest;
				__xxx___xxx_xx___xx_x__._xxxxx_x__xx____x_x_x(__xxxxx_x_x_xxxx__xx_.___xx_x__xx_xx_xxxx_x_xx(run._xx_xx___x_x______xxx_x.__x_xxx__x____xxx_x_xxx), out itemLevel, out number, out indent, out rest);
				// Hides the number, two more characters and the indent, minus what lies before
				// this run: for number 12, indent 2 and a run starting at offset 0, hidden = 2 + 2
				// + 2 - 0 = 6, but for a run starting at offset 4 it is 2.
				hidden = number.ToString().Length + 2 + indent - run._xx_xx___x_x______xxx_x._x__x__xxx__x__xx__xx_x_;
				if (hidden > 0)
				{
					skip = hidden;
				}
			}

			bool isSeparator = text == __xxx___xxx_xx___xx_x__.____x_xxxxxx_____x_x__x_;
			if ( !string.IsNullOrEmpty(text) )
			{
				// Runs matching any of these tests shrink to a single block cell, yet marker cells
				// are still produced for every character offset so the caret and selection can
				// appear inside them.
				if (run.___________x__x_x_xxxxxx || run._x_xx_x_x_xxxxxxxxxxx__ || run._x__xx______xx___x_xxxx || isSeparator || run._x__xxx_xx_x__xx_xx___xx || run._xxx__xx___x__xx___xx_x_ || __xxx___xxx_xx___xx_x__._x___x_xx__xxx_xx_xx(run._x_x_xx__xxx_x____x__x))
				{
					for (int index = 0; index < run._x_x_xx__xxx_x____x__x.Length; index++)
					{
						_x_x__x_xx__x_xx__xx_x_x(
							cells,
							new _x______x_xx____x_x_x_xx(lineIndex, start + index),
							caret,
							run
						);
					}

					var blockCell = new _xx__xx_xxxx__xxx_xxx__x(default(System.Nullable<char>), false);
					_xxxxxxx__x_x____xx_x_(blockCell, run, _xxxxxx__xx_x_xxx__xxx__.____x_xx__x__x__xxxx__x_, false);

					cells.Add(blockCell);

					return cells;
				}
			}

			// Marker cells are produced for every index, skipped ones included, so hiding
			// characters never loses a caret or selection position.
			for (int index = 0; index < text.Length; index++)
			{
				// For runs with this flag the related run supplies the formatting of marker cells,
				// while character cells below still use the run itself.
				var source = run;
				if (run.__x_x__xxx_xxx____x_xx_ && run.__x___xx_____xx_x_xx_xx_ != null)
				{
					source = run.__x___xx_____xx_x_xx_xx_;
				}

				_x_x__x_xx__x_xx__xx_x_x(
					cells,
					new _x______x_xx____x_x_x_xx(lineIndex, start + index),
					caret,
					source
				);

				if (index >= skip && text[index] != '\uF409')
				{
					// The cell is flagged whenever the caret being drawn is not the organizer's
					// own caret according to the != operator.
					bool isOtherCaret = ___xxx_x_x_xxx_xxxxxxx__.__x___xx__x______xxx_ != caret;
					_xx__xx_xxxx__xxx_xxx__x cell = new _xx__xx_xxxx__xxx_xxx__x(new System.Nullable<char>(text[index]), isOtherCaret);

					bool marked = false;
					// marked can only become true outside lines that pass the second line check,
					// outside lines the static text check accepts, and outside runs with this
					// flag; the extra case covers only the first character after a particular
					// related run.
					if (!__xxxxx_x_x_xxxx__xx_._xxx_x_____xx_x_x_x_x_x(lineIndex) && !__xxx___xxx_xx___xx_x__.____x__x_____x_xx_x___xx(__xxxxx_x_x_xxxx__xx_.___xx_x__xx_xx_xxxx_x_xx(lineIndex)) && !run.___xx_xxx_xx___xxx_x_x_x)
					{
						marked = cell.__xx_x_xx__x_____x____ || (index == 0 && run.__x___xx_____xx_x_xx_xx_ != null && run.__x___xx_____xx_x_xx_xx_._x_x_xx__xxx_x____x__x == _x_xxx_x_x___x____xxxx_("\u001A", "\u0005ìbñ\"") && run.__x___xx_____xx_x_xx_xx_.__x_x__xxx_xxx____x_xx_);
					}

					_xxxxxxx__x_x____xx_x_(cell, run, _xxxxxx__xx_x_xxx__xxx__.____x_xx__x__x__xxxx__x_, marked);

					cells.Add(cell);
				}
			}

			return cells;
		}


		/// <summary>
		/// Adds an empty cell for each of the caret position, the selection start and the selection
		/// end that equals the given position, in that order. When all three coincide, three cells
		/// are added, and the result reports whether any cell was added.
		/// </summary>
		private bool _x_x__x_xx__x_xx__xx_x_x(System.Collections.Generic.List<_xx__xx_xxxx__xxx_xxx__x> cells, _x______x_xx____x_x_x_xx position, _xx__xxx_xx_x___xx_xxx__ caret, Ixlerio._xx__xx___x___xx__x_xx_x._x_xxx_x_x_x_x__x___ run)
		{
			bool added = false;
			if (position == caret._xx_xx__xxxxxxxxx_x_x__)
			{
				var caretCell = new _xx__xx_xxxx__xxx_xxx__x(default(System.Nullable<char>), false);
				_xxxxxxx__x_x____xx_x_(caretCell, run, _xxxxxx__xx_x_xxx__xxx__._x_xxx_xx__xx___xx_x_x, false);

				cells.Add(caretCell);

				added = true;
			}

			if (position == caret.___x_x_x_x_x_x_x______xx)
			{
				var selectionStartCell = new _xx__xx_xxxx__xxx_xxx__x(default(System.Nullable<char>), false);
				_xxxxxxx__x_x____xx_x_(selectionStartCell, run, _xxxxxx__xx_x_xxx__xxx__.__xxxx_xx_xxx_xxxxxx___x, false);

				cells.Add(selectionStartCell);

				added = true;
			}

			if (position == caret._x____x____xxxx_x____)
			{
				var selectionEndCell = new _xx__xx_xxxx__xxx_xxx__x(default(System.Nullable<char>), false);
				_xxxxxxx__x_x____xx_x_(selectionEndCell, run, _xxxxxx__xx_x_xxx__xxx__._x___xxx_x__xxxxxx____xx, false);

				cells.Add(selectionEndCell);

				added = true;
			}

			return added;
		}

		/// <summary>
		/// Tells the run converter to hide exactly one character. All conditions must hold: the run
		/// text starts with a space, the line has one of two flags, and the related run exists, has
		/// its flag set, and has text equal to one of three compared strings.
		/// </summary>
		private bool ____x_x_xx_x__xx_x_x_x(Ixlerio._xx__xx___x___xx__x_xx_x._x_xxx_x_x_x_x__x___ run, _xxxxx____xxxxx_x_x_xx_ lineInfo)
		{
			// Indexing position 0 is only reached after the IsNullOrEmpty check, so empty or null
			// run text returns false here.
			if (!string.IsNullOrEmpty(run._x_x_xx__xxx_x____x__x) && run._x_x_xx__xxx_x____x__x[0] == ' ')
			{
				if (lineInfo._x__x_xxxx___x__xx__x || lineInfo.__x_xx_x___xxx__x_xx__)
				{
					return run.__x___xx_____xx_x_xx_xx_ != null && run.__x___xx_____xx_x_xx_xx_._x__xxxxxx__x_xx_xx_xx && (run.__x___xx_____xx_x_xx_xx_._x_x_xx__xxx_x____x__x == _x_xxx_x_x___x____xxxx_("Ý", "\u0086w\tðÝx«Ñ´") || run.__x___xx_____xx_x_xx_xx_._x_x_xx__xxx_x____x__x == _x_xxx_x_x___x____xxxx_("A", "Æ3\u0088é²ëÜ") || run.__x___xx_____xx_x_xx_xx_._x_x_xx__xxx_x____x__x == _x_xxx_x_x___x____xxxx_("¹", ""));
				}
			}

			return false;
		}

	}
}
