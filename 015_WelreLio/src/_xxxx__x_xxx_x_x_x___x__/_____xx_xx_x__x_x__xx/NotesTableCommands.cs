/*
 * Defines seven notes-table commands: four move a column or row, two move a cell, and one applies
 * a table theme. Each is registered under the string key in its attribute and overrides members of
 * _xxxx__xxxx__xxxxxxxx_xx. _xxx____xxx__x_xxx_xxxx_ decides from offsets and boundaries read
 * through ____xx___x__x__xxxxxxx__._xxxx_xx____xxx_x_xxxx__ whether the action applies, and
 * ___xxxxxxx__x___xx_xx__x carries it out by passing a position to one method of the editor's
 * _xxxx_x_x__xx_x____x_x__. In the four row and column commands, a non-null _xxxxx____x_xx_xxx_x__
 * changes the checks, IsEnabled and one text property, and can supply the target position. Every
 * class keeps its own copy of a private DecodeString helper that builds suffixes for its text
 * properties.
 */
using System;
using System.Collections.Generic;
using WelreLio.Client;
using WelreLio.Sys;

namespace WelreLio._xxxx__x_xxx_x_x_x___x__._____xx_xx_x__x_x__xx
{
	[_xx__xxx______x_____x_xx("NotesTable.MoveColumnLeft")]
	public class MoveColumnLeftCommand : _xxxx__xxxx__xxxxxxxx_xx
	{
		/// <summary>
		/// A non-null _xxxxx____x_xx_xxx_x__ decides alone and base is never consulted: its
		/// __x_x___xx_x_xx___xxx_x_ must exceed 1, so 2 passes while 1 or 0 fails. Otherwise base
		/// must agree, the boundary list for the current offset needs at least three entries,
		/// __xx_xx____xxx__xx___x_x must be set, and __xx____x___x___x_xx_xx must not lie below the
		/// entry at index 2.
		/// </summary>
		public override bool _xxx____xxx__x_xxx_xxxx_(___________x_xxxxx_xx_x context)
		{
			if (_xxxxx____x_xx_xxx_x__ != null)
			{
				return _xxxxx____x_xx_xxx_x__.__x__x__x_x___xxxxxx_x__.__x_x___xx_x_xx___xxx_x_ > 1;
			}
			if (!base._xxx____xxx__x_xxx_xxxx_(context))
			{
				return false;
			}
			List<int> cellBounds = _xx__xxxx___x____x_____x(____xx___x__x__xxxxxxx__._xxxx_xx____xxx_x_xxxx__.__xxx___x___xx_x___xxx_.__x_xxxxx___xx__xxx__x.__xxx_x_xxx_xxx_x_____xx);
			// With fewer than three boundaries there is no index 2 to read, so the command is
			// refused instead of throwing.
			if (cellBounds.Count < 3)
			{
				return false;
			}
			// For boundaries [0, 4, 10, 20, 30], firstCellStart is 10: a value of 9 in
			// __xx____x___x___x_xx_xx refuses the command and 10 allows it.
			int firstCellStart = cellBounds[2];
			return __xx_xx____xxx__xx___x_x && !(____xx___x__x__xxxxxxx__._xxxx_xx____xxx_x_xxxx__.__xxx___x___xx_x___xxx_.__x_xxxxx___xx__xxx__x.__xx____x___x___x_xx_xx < firstCellStart);
		}

		/// <summary>
		/// With _xxxxx____x_xx_xxx_x__ set, its _xxx_x_____xx_xx_xx__xx_ flag is returned as is;
		/// the row commands return its negation, so for a given _xxxxx____x_xx_xxx_x__ either the
		/// column commands or the row commands are enabled, never both.
		/// </summary>
		public override bool IsEnabled(___________x_xxxxx_xx_x context)
		{
			if (_xxxxx____x_xx_xxx_x__ != null)
			{
				return _xxxxx____x_xx_xxx_x__._xxx_x_____xx_xx_xx__xx_;
			}
			return base.IsEnabled(context);
		}

		/// <summary>
		/// Without _xxxxx____x_xx_xxx_x__ the base text passes through unchanged; with it a decoded
		/// suffix is appended.
		/// </summary>
		public override string __xxx____xx_____xxxxxx__
		{
			get
			{
				if (_xxxxx____x_xx_xxx_x__ == null)
				{
					return base.__xxx____xx_____xxxxxx__;
				}
				return base.__xxx____xx_____xxxxxx__ + DecodeString("", "¹¦\u000Eà×%\u0096n¯\u0093;Ñ/L\\½");
			}
		}

		/// <summary>
		/// Unlike the property above, this suffix is appended whether or not _xxxxx____x_xx_xxx_x__
		/// is set.
		/// </summary>
		public override string _xx_xxx_xxxxxx_x__x___xx => base._xx_xxx_xxxxxx_x__x___xx + DecodeString("/\u001D\u0015æàþð", "2\rù4µ");

		/// <summary>
		/// XORs each character with a mask: the seed is the sum of the first four key characters,
		/// cut to 16 bits by the char cast, and character i uses (seed + 7 * i) % 255. For a seed
		/// of 300, index 0 uses mask 45 and index 1 uses 52. The mask stays within 0 to 254, so
		/// only the low eight bits change and a second pass restores the input. The key needs at
		/// least four characters, and characters after the fourth have no effect.
		/// </summary>
		private static string DecodeString(string value, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = value.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
			}
			return new string(chars);
		}

		/// <summary>
		/// The editor's __x_xxxxx___xx__xxx__x is the default target; useContextCell swaps in the
		/// _xx_x____x_x_x__x__xxx_ of _xxxxx____x_xx_xxx_x__ only when that member is non-null, so
		/// a true flag without it falls back to the editor position.
		/// </summary>
		public override void ___xxxxxxx__x___xx_xx__x(_x_x_xx_xxxx__x___xx_xx_ editor, bool useContextCell)
		{
			Ixlerio.______x__xx___xxx______._xxx_________x_x____xxx_ position = editor._xxxx_x_x__xx_x____x_x__.__xxx___x___xx_x___xxx_.__x_xxxxx___xx__xxx__x;
			if (useContextCell && _xxxxx____x_xx_xxx_x__ != null)
			{
				position = _xxxxx____x_xx_xxx_x__._xx_x____x_x_x__x__xxx_;
			}
			// MoveCellLeftCommand makes this same editor call for a single-column selection that
			// ends on the last row.
			editor._xxxx_x_x__xx_x____x_x__._____x_x_xxx_x_xx_x___x(position);
		}
	}
	[_xx__xxx______x_____x_xx("NotesTable.MoveColumnRight")]
	public class MoveColumnRightCommand : _xxxx__xxxx__xxxxxxxx_xx
	{
		/// <summary>
		/// Unlike the left command, base is checked first even when _xxxxx____x_xx_xxx_x__ is set.
		/// The boundaries then come from the context position, and __x_x___xx_x_xx___xxx_x_ must be
		/// below Count - 3: with seven boundaries it may be at most 3.
		/// </summary>
		public override bool _xxx____xxx__x_xxx_xxxx_(___________x_xxxxx_xx_x context)
		{
			if (!base._xxx____xxx__x_xxx_xxxx_(context))
			{
				return false;
			}
			List<int> cellBounds;
			if (_xxxxx____x_xx_xxx_x__ != null)
			{
				cellBounds = _xx__xxxx___x____x_____x(_xxxxx____x_xx_xxx_x__._xx_x____x_x_x__x__xxx_.__xxx_x_xxx_xxx_x_____xx);
				return _xxxxx____x_xx_xxx_x__.__x__x__x_x___xxxxxx_x__.__x_x___xx_x_xx___xxx_x_ < cellBounds.Count - 3;
			}
			cellBounds = _xx__xxxx___x____x_____x(____xx___x__x__xxxxxxx__._xxxx_xx____xxx_x_xxxx__.__xxx___x___xx_x___xxx_.__x_xxxxx___xx__xxx__x.__xxx_x_xxx_xxx_x_____xx);
			if (cellBounds.Count < 3)
			{
				return false;
			}
			// The last allowed offset is one below the third boundary from the end; for [0, 4, 10,
			// 20, 30, 40, 50] that is 30 - 1 = 29, so 30 in __xx____x___x___x_xx_xx refuses the
			// command.
			int lastCellEnd = cellBounds[cellBounds.Count - 3] - 1;
			return __xx_xx____xxx__xx___x_x && !(____xx___x__x__xxxxxxx__._xxxx_xx____xxx_x_xxxx__.__xxx___x___xx_x___xxx_.__x_xxxxx___xx__xxx__x.__xx____x___x___x_xx_xx > lastCellEnd);
		}

		public override bool IsEnabled(___________x_xxxxx_xx_x context)
		{
			if (_xxxxx____x_xx_xxx_x__ != null)
			{
				return _xxxxx____x_xx_xxx_x__._xxx_x_____xx_xx_xx__xx_;
			}
			return base.IsEnabled(context);
		}

		public override string __xxx____xx_____xxxxxx__
		{
			get
			{
				if (_xxxxx____x_xx_xxx_x__ == null)
				{
					return base.__xxx____xx_____xxxxxx__;
				}
				// Appended only when _xxxxx____x_xx_xxx_x__ is set, as in the left command.
				return base.__xxx____xx_____xxxxxx__ + DecodeString("ÔôÊÏÛ×§", "ÜÝäö\u0089Ó¯×Bãk±Jm");
			}
		}

		public override string _xx_xxx_xxxxxx_x__x___xx => base._xx_xxx_xxxxxx_x__x___xx + DecodeString("", "");

		public override void ___xxxxxxx__x___xx_xx__x(_x_x_xx_xxxx__x___xx_xx_ editor, bool useContextCell)
		{
			Ixlerio.______x__xx___xxx______._xxx_________x_x____xxx_ position = editor._xxxx_x_x__xx_x____x_x__.__xxx___x___xx_x___xxx_.__x_xxxxx___xx__xxx__x;
			if (useContextCell && _xxxxx____x_xx_xxx_x__ != null)
			{
				position = _xxxxx____x_xx_xxx_x__._xx_x____x_x_x__x__xxx_;
			}
			// MoveCellRightCommand makes this same call for a single-column selection that ends on
			// the last row.
			editor._xxxx_x_x__xx_x____x_x__._x__xx__xxxx____xxx__xxx(position);
		}

		private static string DecodeString(string value, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = value.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
			}
			return new string(chars);
		}
	}
	[_xx__xxx______x_____x_xx("NotesTable.MoveRowUp")]
	public class MoveRowUpCommand : _xxxx__xxxx__xxxxxxxx_xx
	{
		/// <summary>
		/// With _xxxxx____x_xx_xxx_x__ set, only its position is tested and base is skipped: the
		/// command applies when ___xx_xxx__xxxxx_xxx_x__ is false for that offset. Otherwise base,
		/// __xx_xx____xxx__xx___x_x and the same false test on the current offset must all hold,
		/// checked left to right and stopping at the first failure.
		/// </summary>
		public override bool _xxx____xxx__x_xxx_xxxx_(___________x_xxxxx_xx_x context)
		{
			if (_xxxxx____x_xx_xxx_x__ != null)
			{
				return !___xx_xxx__xxxxx_xxx_x__(_xxxxx____x_xx_xxx_x__._xx_x____x_x_x__x__xxx_.__xxx_x_xxx_xxx_x_____xx);
			}
			return base._xxx____xxx__x_xxx_xxxx_(context) && __xx_xx____xxx__xx___x_x && !___xx_xxx__xxxxx_xxx_x__(____xx___x__x__xxxxxxx__._xxxx_xx____xxx_x_xxxx__.__xxx___x___xx_x___xxx_.__x_xxxxx___xx__xxx__x.__xxx_x_xxx_xxx_x_____xx);
		}

		/// <summary>
		/// Enabled when the context flag is false, the reverse of the column commands.
		/// </summary>
		public override bool IsEnabled(___________x_xxxxx_xx_x context)
		{
			if (_xxxxx____x_xx_xxx_x__ != null)
			{
				return !_xxxxx____x_xx_xxx_x__._xxx_x_____xx_xx_xx__xx_;
			}
			return base.IsEnabled(context);
		}

		public override string __xxx____xx_____xxxxxx__
		{
			get
			{
				if (_xxxxx____x_xx_xxx_x__ == null)
				{
					return base.__xxx____xx_____xxxxxx__;
				}
				return base.__xxx____xx_____xxxxxx__ + DecodeString("TtJO[W'", "£x×\"\u0006%ú\u001Ax");
			}
		}

		public override string _xx_xxx_xxxxxx_x__x___xx => base._xx_xxx_xxxxxx_x__x___xx + DecodeString("M\u007Fs@B\\^", "XMøpÅ\u0084r|");

		public override void ___xxxxxxx__x___xx_xx__x(_x_x_xx_xxxx__x___xx_xx_ editor, bool useContextCell)
		{
			Ixlerio.______x__xx___xxx______._xxx_________x_x____xxx_ position = editor._xxxx_x_x__xx_x____x_x__.__xxx___x___xx_x___xxx_.__x_xxxxx___xx__xxx__x;
			if (useContextCell && _xxxxx____x_xx_xxx_x__ != null)
			{
				position = _xxxxx____x_xx_xxx_x__._xx_x____x_x_x__x__xxx_;
			}
			// Position is chosen as in the column commands, then ___xx___x_x___x___x___xx performs
			// the move.
			editor._xxxx_x_x__xx_x____x_x__.___xx___x_x___x___x___xx(position);
		}

		private static string DecodeString(string value, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = value.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
			}
			return new string(chars);
		}
	}
	[_xx__xxx______x_____x_xx("NotesTable.MoveRowDown")]
	public class MoveRowDownCommand : _xxxx__xxxx__xxxxxxxx_xx
	{
		/// <summary>
		/// Base is checked before anything else. With _xxxxx____x_xx_xxx_x__ set, the answer is
		/// ___x_x_x__x_xxx_x__ at the offset one past the context position.
		/// </summary>
		public override bool _xxx____xxx__x_xxx_xxxx_(___________x_xxxxx_xx_x context)
		{
			if (!base._xxx____xxx__x_xxx_xxxx_(context))
			{
				return false;
			}
			if (_xxxxx____x_xx_xxx_x__ != null)
			{
				return ____xx___x__x__xxxxxxx__._xxxx_xx____xxx_x_xxxx__._x___x____x_xx__xx_xxx_x.___x_x_x__x_xxx_x__(_xxxxx____x_xx_xxx_x__._xx_x____x_x_x__x__xxx_.__xxx_x_xxx_xxx_x_____xx + 1);
			}
			int offset = ____xx___x__x__xxxxxxx__._xxxx_xx____xxx_x_xxxx__.__xxx___x___xx_x___xxx_.__x_xxxxx___xx__xxx__x.__xxx_x_xxx_xxx_x_____xx;
			// If the test holds at offset 50 but fails at 51, atTableEnd is true and the command
			// is refused; if it holds at both, the command stays available.
			bool atTableEnd = ____xx___x__x__xxxxxxx__._xxxx_xx____xxx_x_xxxx__._x___x____x_xx__xx_xxx_x.___x_x_x__x_xxx_x__(offset) && !____xx___x__x__xxxxxxx__._xxxx_xx____xxx_x_xxxx__._x___x____x_xx__xx_xxx_x.___x_x_x__x_xxx_x__(offset + 1);
			return __xx_xx____xxx__xx___x_x && !atTableEnd;
		}

		public override bool IsEnabled(___________x_xxxxx_xx_x context)
		{
			if (_xxxxx____x_xx_xxx_x__ != null)
			{
				return !_xxxxx____x_xx_xxx_x__._xxx_x_____xx_xx_xx__xx_;
			}
			return base.IsEnabled(context);
		}

		public override string __xxx____xx_____xxxxxx__
		{
			get
			{
				if (_xxxxx____x_xx_xxx_x__ == null)
				{
					return base.__xxx____xx_____xxxxxx__;
				}
				return base.__xxx____xx_____xxxxxx__ + DecodeString("", "µk\u00801\u0098Þr");
			}
		}

		public override string _xx_xxx_xxxxxx_x__x___xx => base._xx_xxx_xxxxxx_x__x___xx + DecodeString("", "è\u0090\u008FÁÑ}");

		public override void ___xxxxxxx__x___xx_xx__x(_x_x_xx_xxxx__x___xx_xx_ editor, bool useContextCell)
		{
			Ixlerio.______x__xx___xxx______._xxx_________x_x____xxx_ position = editor._xxxx_x_x__xx_x____x_x__.__xxx___x___xx_x___xxx_.__x_xxxxx___xx__xxx__x;
			if (useContextCell && _xxxxx____x_xx_xxx_x__ != null)
			{
				position = _xxxxx____x_xx_xxx_x__._xx_x____x_x_x__x__xxx_;
			}
			// ____x_xx__xxxx_xx__xx_ receives the chosen position; useContextCell works as in the
			// other row and column commands.
			editor._xxxx_x_x__xx_x____x_x__.____x_xx__xxxx_xx__xx_(position);
		}

		private static string DecodeString(string value, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = value.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
			}
			return new string(chars);
		}
	}
	[_xx__xxx______x_____x_xx("NotesTable.TableTheme")]
	public class TableThemeCommand : _xxxx__xxxx__xxxxxxxx_xx
	{
		/// <summary>
		/// Always available, with no base call and no offset checks.
		/// </summary>
		public override bool _xxx____xxx__x_xxx_xxxx_(___________x_xxxxx_xx_x context)
		{
			return true;
		}

		public override string _xx_xxx_xxxxxx_x__x___xx => base._xx_xxx_xxxxxx_x__x___xx + DecodeString("àÀÞÓ×««", "U6ã3³+ùÛ7");

		/// <summary>
		/// The table is read and ____xxx___x_______x_xxx is called on it before a theme is
		/// requested, so that call and the style lookup still run when no theme comes back and
		/// nothing is written.
		/// </summary>
		public override void ___xxxxxxx__x___xx_xx__x(_x_x_xx_xxxx__x___xx_xx_ editor, bool useContextCell)
		{
			Ixlerio.______x_xx____xxx_xx_x_.___xx_____x__x__x___xx_ table = ____xx___x__x__xxxxxxx__._xxxx_xx____xxx_x_xxxx__._x__xxxx____x_x_xxx___x_(____xx___x__x__xxxxxxx__._xxxx_xx____xxx_x_xxxx__.__xxx___x___xx_x___xxx_.__x_xxxxx___xx__xxx__x.__xxx_x_xxx_xxx_x_____xx);
			table.____xxx___x_______x_xxx();
			Ixlerio.______x__xx___xxx______._x__xx_xxx__xxxxxx_x___x theme = __x______xxx__xxx____._xx_xx_x_xxxx_____x_xx_x(out bool updateExisting);
			// The lookup searches what __x_x__xx_xxxxxxx__xxx returns for the table's
			// _x_x__x____xxxx___xxx__x; start and end then span styleStart to styleStart +
			// styleLength and share that same _x_x__x____xxxx___xxx__x value.
			Ixlerio.______x__xx___xxx______.____x_x___xx_x__xxxx__xx existingStyle = Ixlerio.______x__xx___xxx______.__xx__xx_xxxxx_x_x_x_x__._x_xxx__xx___xx_____xxxx(____xx___x__x__xxxxxxx__._xxxx_xx____xxx_x_xxxx__._x___x____x_xx__xx_xxx_x.__x_x__xx_xxxxxxx__xxx(table._x_x__x____xxxx___xxx__x), out int styleStart, out int styleLength);
			Ixlerio.______x__xx___xxx______._xxx_________x_x____xxx_ start = new Ixlerio.______x__xx___xxx______._xxx_________x_x____xxx_(table._x_x__x____xxxx___xxx__x, styleStart);
			Ixlerio.______x__xx___xxx______._xxx_________x_x____xxx_ end = new Ixlerio.______x__xx___xxx______._xxx_________x_x____xxx_(table._x_x__x____xxxx___xxx__x, styleStart + styleLength);
			if (theme != null)
			{
				// With updateExisting true, text is written only when a style already exists;
				// otherwise this branch does nothing and the finishing call
				// _x___x_xx_xx____xx_x_x_ is skipped as well.
				if (updateExisting)
				{
					if (existingStyle != null)
					{
						// The theme fills a new style object, with true as its second argument,
						// and is never given existingStyle; the ToString text of that new object
						// replaces the whole found span.
						Ixlerio.______x__xx___xxx______.____x_x___xx_x__xxxx__xx style = new Ixlerio.______x__xx___xxx______.____x_x___xx_x__xxxx__xx();
						theme._________x_____xxxx___(style, true);
						____xx___x__x__xxxxxxx__._xxxx_xx____xxx_x_xxxx__.______xxxxxxxxxxx___x_x_(style.ToString(), start, end, out var changed, false);
						____xx___x__x__xxxxxxx__._xxxx_xx____xxx_x_xxxx__._x___x_xx_xx____xx_x_x_();
					}
				}
				else
				{
					Ixlerio.______x__xx___xxx______.____x_x___xx_x__xxxx__xx newStyle = new Ixlerio.______x__xx___xxx______.____x_x___xx_x__xxxx__xx();
					theme._________x_____xxxx___(newStyle, true);
					// Without updateExisting the theme's style replaces a found span; when none is
					// found it is inserted instead.
					if (existingStyle != null)
					{
						____xx___x__x__xxxxxxx__._xxxx_xx____xxx_x_xxxx__.______xxxxxxxxxxx___x_x_(newStyle.ToString(), start, end, out var replaced, false);
					}
					else
					{
						// The insert column equals the Length of the value __x_x__xx_xxxxxxx__xxx
						// returns, which places the style text at the end of that value.
						Ixlerio.______x__xx___xxx______._xxx_________x_x____xxx_ insertPosition = new Ixlerio.______x__xx___xxx______._xxx_________x_x____xxx_(table._x_x__x____xxxx___xxx__x, ____xx___x__x__xxxxxxx__._xxxx_xx____xxx_x_xxxx__._x___x____x_xx__xx_xxx_x.__x_x__xx_xxxxxxx__xxx(table._x_x__x____xxxx___xxx__x).Length);
						____xx___x__x__xxxxxxx__._xxxx_xx____xxx_x_xxxx__._x___x____x_xx__xx_xxx_x.___x_x_x_xx_xx__x_xxx__(insertPosition, newStyle.ToString(), ____xx___x__x__xxxxxxx__._xxxx_xx____xxx_x_xxxx__.__xxx___x___xx_x___xxx_, out var inserted, out var insertedAtEnd, false);
					}
					// Runs once after either the replacement or the insertion.
					____xx___x__x__xxxxxxx__._xxxx_xx____xxx_x_xxxx__._x___x_xx_xx____xx_x_x_();
				}
			}
		}

		private static string DecodeString(string value, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = value.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
			}
			return new string(chars);
		}
	}
	[_xx__xxx______x_____x_xx("NotesTable.MoveCellLeft")]
	public class MoveCellLeftCommand : _xxxx__xxxx__xxxxxxxx_xx
	{
		public override bool _xxx____xxx__x_xxx_xxxx_(___________x_xxxxx_xx_x context)
		{
			if (!base._xxx____xxx__x_xxx_xxxx_(context))
			{
				return false;
			}
			// _xxx_x__x___xxx_xx_x__x_ turns the two positions into start and end columns and
			// rows.
			____xx___x__x__xxxxxxx__._xxxx_xx____xxx_x_xxxx__._xxx_x__x___xxx_xx_x__x_(____xx___x__x__xxxxxxx__._xxxx_xx____xxx_x_xxxx__.__xxx___x___xx_x___xxx_.__x_xxxxx___xx__xxx__x, ____xx___x__x__xxxxxxx__._xxxx_xx____xxx_x_xxxx__.__xxx___x___xx_x___xxx_.__xxx_x_x_xx_x_x_xx_x__x, out int startColumn, out int startRow, out int endColumn, out int endRow);
			bool canMoveCell = startColumn > 1 && startColumn != -1;
			List<int> cellBounds = _xx__xxxx___x____x_____x(____xx___x__x__xxxxxxx__._xxxx_xx____xxx_x_xxxx__.__xxx___x___xx_x___xxx_.__x_xxxxx___xx__xxx__x.__xxx_x_xxx_xxx_x_____xx);
			if (cellBounds.Count < 3)
			{
				return false;
			}
			int firstCellStart = cellBounds[2];
			// Because | binds tighter than &&, this reads (flag | canMoveCell) && the offset is
			// not before index 2. With the flag false, startColumn 3 leaves the boundary test to
			// decide, while startColumn 1 refuses the command.
			return __xx_xx____xxx__xx___x_x | canMoveCell && !(____xx___x__x__xxxxxxx__._xxxx_xx____xxx_x_xxxx__.__xxx___x___xx_x___xxx_.__x_xxxxx___xx__xxx__x.__xx____x___x___x_xx_xx < firstCellStart);
		}

		public override string _xx_xxx_xxxxxx_x__x___xx => base._xx_xxx_xxxxxx_x__x___xx + DecodeString("", "È}ZC>\u008F");

		/// <summary>
		/// useContextCell is ignored and the editor position is always used.
		/// </summary>
		public override void ___xxxxxxx__x___xx_xx__x(_x_x_xx_xxxx__x___xx_xx_ editor, bool useContextCell)
		{
			Ixlerio.______x_xx____xxx_xx_x_.___xx_____x__x__x___xx_ table = ____xx___x__x__xxxxxxx__._xxxx_xx____xxx_x_xxxx__._x__xxxx____x_x_xxx___x_(____xx___x__x__xxxxxxx__._xxxx_xx____xxx_x_xxxx__.__xxx___x___xx_x___xxx_.__x_xxxxx___xx__xxx__x.__xxx_x_xxx_xxx_x_____xx);
			____xx___x__x__xxxxxxx__._xxxx_xx____xxx_x_xxxx__._xxx_x__x___xxx_xx_x__x_(____xx___x__x__xxxxxxx__._xxxx_xx____xxx_x_xxxx__.__xxx___x___xx_x___xxx_.__x_xxxxx___xx__xxx__x, ____xx___x__x__xxxxxxx__._xxxx_xx____xxx_x_xxxx__.__xxx___x___xx_x___xxx_.__xxx_x_x_xx_x_x_xx_x__x, out int startColumn, out int startRow, out int endColumn, out int endRow);
			// With _xx_xx__xxxx__x_x__xxxx at 5, a selection from column 2 row 1 to column 2 row 4
			// takes this branch, which is the MoveColumnLeftCommand call; any other selection uses
			// __xxx_xxx___xx_xx___x_x.
			if (startColumn == endColumn && endRow == table._xx_xx__xxxx__x_x__xxxx - 1)
			{
				editor._xxxx_x_x__xx_x____x_x__._____x_x_xxx_x_xx_x___x(editor._xxxx_x_x__xx_x____x_x__.__xxx___x___xx_x___xxx_.__x_xxxxx___xx__xxx__x);
			}
			else
			{
				editor._xxxx_x_x__xx_x____x_x__.__xxx_xxx___xx_xx___x_x(editor._xxxx_x_x__xx_x____x_x__.__xxx___x___xx_x___xxx_.__x_xxxxx___xx__xxx__x);
			}
		}

		private static string DecodeString(string value, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = value.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
			}
			return new string(chars);
		}
	}
	[_xx__xxx______x_____x_xx("NotesTable.MoveCellRight")]
	public class MoveCellRightCommand : _xxxx__xxxx__xxxxxxxx_xx
	{
		public override bool _xxx____xxx__x_xxx_xxxx_(___________x_xxxxx_xx_x context)
		{
			if (!base._xxx____xxx__x_xxx_xxxx_(context))
			{
				return false;
			}
			Ixlerio.______x_xx____xxx_xx_x_.___xx_____x__x__x___xx_ table = ____xx___x__x__xxxxxxx__._xxxx_xx____xxx_x_xxxx__._x__xxxx____x_x_xxx___x_(____xx___x__x__xxxxxxx__._xxxx_xx____xxx_x_xxxx__.__xxx___x___xx_x___xxx_.__x_xxxxx___xx__xxx__x.__xxx_x_xxx_xxx_x_____xx);
			____xx___x__x__xxxxxxx__._xxxx_xx____xxx_x_xxxx__._xxx_x__x___xxx_xx_x__x_(____xx___x__x__xxxxxxx__._xxxx_xx____xxx_x_xxxx__.__xxx___x___xx_x___xxx_.__x_xxxxx___xx__xxx__x, ____xx___x__x__xxxxxxx__._xxxx_xx____xxx_x_xxxx__.__xxx___x___xx_x___xxx_.__xxx_x_x_xx_x_x_xx_x__x, out int startColumn, out int startRow, out int endColumn, out int endRow);
			// canMoveCell needs a table and an end column below __xxxx_xx_x__xx_x___x_x minus 2:
			// with 6, endColumn may be at most 3.
			bool canMoveCell = table != null && (endColumn < table.__xxxx_xx_x__xx_x___x_x - 2 && endColumn != -1);
			List<int> cellBounds = _xx__xxxx___x____x_____x(____xx___x__x__xxxxxxx__._xxxx_xx____xxx_x_xxxx__.__xxx___x___xx_x___xxx_.__x_xxxxx___xx__xxx__x.__xxx_x_xxx_xxx_x_____xx);
			if (cellBounds.Count < 3)
			{
				return false;
			}
			int lastCellEnd = cellBounds[cellBounds.Count - 3] - 1;
			// As in the left cell command, the result is (flag | canMoveCell) combined by && with
			// the end-boundary test used by MoveColumnRightCommand.
			return __xx_xx____xxx__xx___x_x | canMoveCell && !(____xx___x__x__xxxxxxx__._xxxx_xx____xxx_x_xxxx__.__xxx___x___xx_x___xxx_.__x_xxxxx___xx__xxx__x.__xx____x___x___x_xx_xx > lastCellEnd);
		}

		public override string _xx_xxx_xxxxxx_x__x___xx => base._xx_xxx_xxxxxx_x__x___xx + DecodeString("_MEVP. ", "\"µ\u0098¬ºÑ");

		public override void ___xxxxxxx__x___xx_xx__x(_x_x_xx_xxxx__x___xx_xx_ editor, bool useContextCell)
		{
			Ixlerio.______x_xx____xxx_xx_x_.___xx_____x__x__x___xx_ table = ____xx___x__x__xxxxxxx__._xxxx_xx____xxx_x_xxxx__._x__xxxx____x_x_xxx___x_(____xx___x__x__xxxxxxx__._xxxx_xx____xxx_x_xxxx__.__xxx___x___xx_x___xxx_.__x_xxxxx___xx__xxx__x.__xxx_x_xxx_xxx_x_____xx);
			____xx___x__x__xxxxxxx__._xxxx_xx____xxx_x_xxxx__._xxx_x__x___xxx_xx_x__x_(____xx___x__x__xxxxxxx__._xxxx_xx____xxx_x_xxxx__.__xxx___x___xx_x___xxx_.__x_xxxxx___xx__xxx__x, ____xx___x__x__xxxxxxx__._xxxx_xx____xxx_x_xxxx__.__xxx___x___xx_x___xxx_.__xxx_x_x_xx_x_x_xx_x__x, out int startColumn, out int startRow, out int endColumn, out int endRow);
			// A single-column selection that ends on the last row falls back to the
			// MoveColumnRightCommand call; every other selection goes to __x__xxx__xx_x_xxx_x. The
			// editor position is used whatever useContextCell holds.
			if (startColumn == endColumn && endRow == table._xx_xx__xxxx__x_x__xxxx - 1)
			{
				editor._xxxx_x_x__xx_x____x_x__._x__xx__xxxx____xxx__xxx(editor._xxxx_x_x__xx_x____x_x__.__xxx___x___xx_x___xxx_.__x_xxxxx___xx__xxx__x);
			}
			else
			{
				editor._xxxx_x_x__xx_x____x_x__.__x__xxx__xx_x_xxx_x(editor._xxxx_x_x__xx_x____x_x__.__xxx___x___xx_x___xxx_.__x_xxxxx___xx__xxx__x);
			}
		}

		/// <summary>
		/// Each class has its own copy of this helper, so a change here affects only this class's
		/// suffix.
		/// </summary>
		private static string DecodeString(string value, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = value.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
			}
			return new string(chars);
		}
	}
}
