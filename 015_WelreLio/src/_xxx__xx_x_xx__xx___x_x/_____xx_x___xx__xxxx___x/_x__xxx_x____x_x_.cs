/*
 * Defines the command handlers registered under the "NotesTable." names in their attributes. Each
 * is a subclass of _x_x____x_x_xx_xx___xxx_ that overrides an availability test, and may also
 * override a second boolean test, string properties and an execute method. Six of the eight
 * availability tests take one of two paths. When the inherited _xx_xx__x_xxx_x_x_xxxxx_ is set,
 * they judge from it and its __x______x_x_xxxxxx_x position. Otherwise they judge from the current
 * position ____xxx_x___xxx__xx_x_ and the inherited flag _x__xx__xxx__x___xx__x_. Most execute
 * methods pick their position the same way, using _xx_xx__x_xxx_x_x_xxxxx_ only when the caller's
 * boolean is true, while the theme and cell handlers read the table around the current position
 * before acting.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Ixlerio;
using Ixlerio.Commands;

namespace WelreLio._xxx__xx_x_xx__xx___x_x._____xx_x___xx__xxxx___x
{
	/// <summary>
	/// Handler registered as "NotesTable.DeleteRow".
	/// </summary>
	[_x_xx_xxx____x__xxxx_xxx("NotesTable.DeleteRow")]
	public class _____xxx_x_x___xx_xxx___ : _x_x____x_x_xx_xx___xxx_
	{
		/// <summary>
		/// True outright when _xx_xx__x_xxx_x_x_xxxxx_ is set. Otherwise both the base check and
		/// _x__xx__xxx__x___xx__x_ must hold, and &amp;&amp; stops the flag from being read when
		/// the base check fails.
		/// </summary>
		public override bool ___x_x_x_xxx_xx_x_x__xx_(____x____xx____x_x_xxx_x __x___x__x__x_x__x_xxxx_)
		{
			if (_xx_xx__x_xxx_x_x_xxxxx_ != null)
				return true;
			return base.___x_x_x_xxx_xx_x_x__xx_(__x___x__x__x_x__x_xxxx_) && _x__xx__xxx__x___xx__x_;
		}

		/// <summary>
		/// When _xx_xx__x_xxx_x_x_xxxxx_ is set, the answer is the inverse of its
		/// __x___x_x___xx_x_xx__xxx, so a true value there turns this test off; otherwise the base
		/// decides.
		/// </summary>
		public override bool _xx_x_xxxx__x__x___x_xxx(____x____xx____x_x_xxx_x __xx_xx_xxx__xxxxxx__xx)
		{
			if (_xx_xx__x_xxx_x_x_xxxxx_ != null)
				return !_xx_xx__x_xxx_x_x_xxxxx_.__x___x_x___xx_x_xx__xxx;
			return base._xx_x_xxxx__x__x___x_xxx(__xx_xx_xxx__xxxxxx__xx);
		}

		public override void _____x_x_x_xxxxx_x_x__(
			_xx__x_x__x_xxx_x___xxxx ___x_xxx__x______xx,
			bool _xx_xx_____x___xxx__xxx_)
		{
			_x__xx__x_xxxxx_xx______._xx_x________x___xxxxx_x
				position;
			// _xx_xx__x_xxx_x_x_xxxxx_ supplies the position only when the caller passes true and
			// the object exists. In every other case the argument's current position is used, so a
			// null object is never dereferenced here.
			if (_xx_xx_____x___xxx__xxx_ && _xx_xx__x_xxx_x_x_xxxxx_ != null)
				position =
					_xx_xx__x_xxx_x_x_xxxxx_.__x______x_x_xxxxxx_x;
			else
				position = ___x_xxx__x______xx
					._x__x___x___xx_xx_xx_._xx_x_x__x_x_x__xxx___x_.
					____xxx_x___xxx__xx_x_;
			// The chosen position is handed to _x___x_xxxx___xx_xxx_xxx on the argument's
			// _x__x___x___xx_xx_xx_.
			___x_xxx__x______xx._x__x___x___xx_xx_xx_._x___x_xxxx___xx_xxx_xxx(
				position);
		}
	}

	/// <summary>
	/// Handler registered as "NotesTable.DuplicateRow". Its tests match the DeleteRow handler, and
	/// it differs only in passing the chosen position to ____x_x_x___xx___xx_xx_x.
	/// </summary>
	[_x_xx_xxx____x__xxxx_xxx("NotesTable.DuplicateRow")]
	public class _x________xx_x___x_xx_ : _x_x____x_x_xx_xx___xxx_
	{
		public override bool ___x_x_x_xxx_xx_x_x__xx_(____x____xx____x_x_xxx_x __x___x__x__x_x__x_xxxx_)
		{
			if (_xx_xx__x_xxx_x_x_xxxxx_ != null)
				return true;
			return base.___x_x_x_xxx_xx_x_x__xx_(__x___x__x__x_x__x_xxxx_) && _x__xx__xxx__x___xx__x_;
		}

		public override bool _xx_x_xxxx__x__x___x_xxx(____x____xx____x_x_xxx_x __xx_xx_xxx__xxxxxx__xx)
		{
			if (_xx_xx__x_xxx_x_x_xxxxx_ != null)
				return !_xx_xx__x_xxx_x_x_xxxxx_.__x___x_x___xx_x_xx__xxx;
			return base._xx_x_xxxx__x__x___x_xxx(__xx_xx_xxx__xxxxxx__xx);
		}

		public override void _____x_x_x_xxxxx_x_x__(
			_xx__x_x__x_xxx_x___xxxx ___x_xxx__x______xx,
			bool _xx_xx_____x___xxx__xxx_)
		{
			_x__xx__x_xxxxx_xx______._xx_x________x___xxxxx_x
				position;
			if (_xx_xx_____x___xxx__xxx_ && _xx_xx__x_xxx_x_x_xxxxx_ != null)
				position =
					_xx_xx__x_xxx_x_x_xxxxx_.__x______x_x_xxxxxx_x;
			else
				position = ___x_xxx__x______xx
					._x__x___x___xx_xx_xx_._xx_x_x__x_x_x__xxx___x_.
					____xxx_x___xxx__xx_x_;
			___x_xxx__x______xx._x__x___x___xx_xx_xx_.____x_x_x___xx___xx_xx_x(
				position);
		}
	}

	/// <summary>
	/// Handler registered as "NotesTable.MoveColumnLeft".
	/// </summary>
	[_x_xx_xxx____x__xxxx_xxx("NotesTable.MoveColumnLeft")]
	public class _x__x__xx___xx___x____ : _x_x____x_x_xx_xx___xxx_
	{
		public override bool ___x_x_x_xxx_xx_x_x__xx_(____x____xx____x_x_xxx_x __x___x__x__x_x__x_xxxx_)
		{
			// With _xx_xx__x_xxx_x_x_xxxxx_ set, availability depends only on
			// ___xxxxx____x__xx__xxxx.____x______xxx_____x exceeding 1, so 0 or 1 disables the
			// command. The base check is skipped on this path.
			if (_xx_xx__x_xxx_x_x_xxxxx_ != null)
				return _xx_xx__x_xxx_x_x_xxxxx_.___xxxxx____x__xx__xxxx.
					____x______xxx_____x > 1;

			if (!base.___x_x_x_xxx_xx_x_x__xx_(__x___x__x__x_x__x_xxxx_))
				return false;

			// columnStarts is what _xx_xx__xxx_xx_xx_xxxx_ returns for the current position's
			// ____x_x___x__xxxxx_x_x_.
			List<int> columnStarts = _xx_xx__xxx_xx_xx_xxxx_(_______xxxx____x_xxx____
				.__x__x__xx_xxxx_xxx__xxx.
				_xx_x_x__x_x_x__xxx___x_.____xxx_x___xxx__xx_x_
				.____x_x___x__xxxxx_x_x_);
			// Fewer than three entries makes the command unavailable instead of indexing past the
			// end.
			if (columnStarts.Count < 3)
				return false;
			// For a list [0, 5, 12, 20], firstColumn is 12. A position whose
			// ______xxx___x__x__x__x_x is 11 is rejected and 12 is accepted, provided
			// _x__xx__xxx__x___xx__x_ is also true.
			int firstColumn = columnStarts[2];

			return _x__xx__xxx__x___xx__x_ &&
				(_______xxxx____x_xxx____
				.__x__x__xx_xxxx_xxx__xxx._xx_x_x__x_x_x__xxx___x_.____xxx_x___xxx__xx_x_
				.______xxx___x__x__x__x_x >= firstColumn);
		}

		/// <summary>
		/// Unlike the row handlers, this returns __x___x_x___xx_x_xx__xxx as is rather than
		/// inverted when _xx_xx__x_xxx_x_x_xxxxx_ is set.
		/// </summary>
		public override bool _xx_x_xxxx__x__x___x_xxx(____x____xx____x_x_xxx_x __xx_xx_xxx__xxxxxx__xx)
		{
			if (_xx_xx__x_xxx_x_x_xxxxx_ != null)
				return _xx_xx__x_xxx_x_x_xxxxx_.__x___x_x___xx_x_xx__xxx;
			return base._xx_x_xxxx__x__x___x_xxx(__xx_xx_xxx__xxxxxx__xx);
		}

		public override string __xx_x__x_____x___xx_
		{
			get {
				// A suffix is appended only when _xx_xx__x_xxx_x_x_xxxxx_ is set; otherwise the
				// base value is returned unchanged.
				if (_xx_xx__x_xxx_x_x_xxxxx_ != null)
					return base.__xx_x__x_____x___xx_ + Unscramble(
						"", "");
				else return base.__xx_x__x_____x___xx_;
			}
		}

		public override string ___x_x__xxxx__x_xxx__
		{
			// The Unscramble suffix is appended on every read.
			get	{ return base.___x_x__xxxx__x_xxx__ +
				Unscramble("",
					"HXÞX"); }
		}

		public override void _____x_x_x_xxxxx_x_x__(
			_xx__x_x__x_xxx_x___xxxx ___x_xxx__x______xx,
			bool _xx_xx_____x___xxx__xxx_)
		{
			_x__xx__x_xxxxx_xx______._xx_x________x___xxxxx_x
				position;
			if (_xx_xx_____x___xxx__xxx_ && _xx_xx__x_xxx_x_x_xxxxx_ != null)
				position =
					_xx_xx__x_xxx_x_x_xxxxx_.__x______x_x_xxxxxx_x;
			else
				position = ___x_xxx__x______xx
					._x__x___x___xx_xx_xx_._xx_x_x__x_x_x__xxx___x_.
					____xxx_x___xxx__xx_x_;
			// _xxx__x_xx_x___x____x__ is also the method the MoveCellLeft handler calls in its
			// special case.
			___x_xxx__x______xx._x__x___x___xx_xx_xx_._xxx__x_xx_x___x____x__(
				position);
		}

		/// <summary>
		/// Sums the first four characters of key into encChar, then XORs each character of text at
		/// index i with (encChar + i * 7) % 255. key must therefore hold at least four characters
		/// for the indexing to succeed.
		/// </summary>
		private static string Unscramble(string text,
			string key)
		{
            char encChar = (char)(key[0] +
                key[1] +
                key[2] +
                key[3]);
            char[] transArr = text.ToCharArray();
            for (int i = 0; i < transArr.Length; i++)
            {
                // The mask is at most 254, so only the low eight bits of each character change.
                // With encChar 300 the masks for indexes 0, 1 and 2 are 45, 52 and 59. Applying
                // the same key twice returns the input.
                transArr[i] = (char)(transArr[i] ^
                  ((encChar + i * 7) % 255));
            }
            return new string(transArr);
        }
	}

	/// <summary>
	/// Handler registered as "NotesTable.MoveColumnRight".
	/// </summary>
	[_x_xx_xxx____x__xxxx_xxx("NotesTable.MoveColumnRight")]
	public class __x_xxxxxx_x_x__xxxx__ : _x_x____x_x_xx_xx___xxx_
	{
		public override bool ___x_x_x_xxx_xx_x_x__xx_(____x____xx____x_x_xxx_x __x___x__x__x_x__x_xxxx_)
		{
			// Unlike MoveColumnLeft, the base check runs first on both paths, so it can disable
			// the command even when _xx_xx__x_xxx_x_x_xxxxx_ is set.
			if (!base.___x_x_x_xxx_xx_x_x__xx_(__x___x__x__x_x__x_xxxx_))
				return false;

			List<int> columnStarts;
            if (_xx_xx__x_xxx_x_x_xxxxx_ != null)
            {
                // On this path the list comes from the row of _xx_xx__x_xxx_x_x_xxxxx_'s own
                // position.
                columnStarts = _xx_xx__xxx_xx_xx_xxxx_(
                    _xx_xx__x_xxx_x_x_xxxxx_.__x______x_x_xxxxxx_x.____x_x___x__xxxxx_x_x_);
				// ___xxxxx____x__xx__xxxx.____x______xxx_____x must be below Count - 3, so with
				// five entries only values below 2 pass.
				return _xx_xx__x_xxx_x_x_xxxxx_.___xxxxx____x__xx__xxxx
					.____x______xxx_____x < columnStarts.Count - 3;
			}
            columnStarts = _xx_xx__xxx_xx_xx_xxxx_(
			    _______xxxx____x_xxx____.__x__x__xx_xxxx_xxx__xxx
			    ._xx_x_x__x_x_x__xxx___x_.____xxx_x___xxx__xx_x_
			    .____x_x___x__xxxxx_x_x_);
			if (columnStarts.Count < 3)
				return false;
			// For a list [0, 5, 12, 20, 28], Count - 3 is 2 and lastColumn is 12 - 1 = 11.
			// Positions up to 11 pass and 12 is rejected.
			int lastColumn = columnStarts[columnStarts.Count - 3] - 1;
			return _x__xx__xxx__x___xx__x_ &&
				(_______xxxx____x_xxx____
				.__x__x__xx_xxxx_xxx__xxx._xx_x_x__x_x_x__xxx___x_.____xxx_x___xxx__xx_x_
				.______xxx___x__x__x__x_x <= lastColumn);
		}

		/// <summary>
		/// Returns __x___x_x___xx_x_xx__xxx directly, as MoveColumnLeft does.
		/// </summary>
		public override bool _xx_x_xxxx__x__x___x_xxx(____x____xx____x_x_xxx_x __xx_xx_xxx__xxxxxx__xx)
		{
			if (_xx_xx__x_xxx_x_x_xxxxx_ != null)
				return _xx_xx__x_xxx_x_x_xxxxx_.__x___x_x___xx_x_xx__xxx;
			return base._xx_x_xxxx__x__x___x_xxx(__xx_xx_xxx__xxxxxx__xx);
		}

		public override string __xx_x__x_____x___xx_
		{
			get
			{
				// The suffix applies only while _xx_xx__x_xxx_x_x_xxxxx_ is set.
				if (_xx_xx__x_xxx_x_x_xxxxx_ != null)
					return base.__xx_x__x_____x___xx_ + Unscramble(
						"R~pAE]]", "gimp");
				else return base.__xx_x__x_____x___xx_;
			}
		}

		public override string ___x_x__xxxx__x_xxx__
		{
			get	{ return base.___x_x__xxxx__x_xxx__ +
				Unscramble("ÍÿóÀÂÜÞ", "kad"); }
		}

		public override void _____x_x_x_xxxxx_x_x__(
			_xx__x_x__x_xxx_x___xxxx ___x_xxx__x______xx,
			bool _xx_xx_____x___xxx__xxx_)
		{
			_x__xx__x_xxxxx_xx______._xx_x________x___xxxxx_x
				position;
			if (_xx_xx_____x___xxx__xxx_ && _xx_xx__x_xxx_x_x_xxxxx_ != null)
				position =
					_xx_xx__x_xxx_x_x_xxxxx_.__x______x_x_xxxxxx_x;
			else
				position = ___x_xxx__x______xx
					._x__x___x___xx_xx_xx_._xx_x_x__x_x_x__xxx___x_.
					____xxx_x___xxx__xx_x_;
			// The chosen position goes to _xx____xx__x_x__xxx__x_x.
			___x_xxx__x______xx._x__x___x___xx_xx_xx_._xx____xx__x_x__xxx__x_x(
				position);
		}

		/// <summary>
		/// Same XOR transform as the MoveColumnLeft helper.
		/// </summary>
		private static string Unscramble(string text,
			string key)
		{
            char encChar = (char)(key[0] +
                key[1] +
                key[2] +
                key[3]);
            char[] transArr = text.ToCharArray();
            for (int i = 0; i < transArr.Length; i++)
            {
                transArr[i] = (char)(transArr[i] ^
                  ((encChar + i * 7) % 255));
            }
            return new string(transArr);
        }
	}

	/// <summary>
	/// Handler registered as "NotesTable.MoveRowUp".
	/// </summary>
	[_x_xx_xxx____x__xxxx_xxx("NotesTable.MoveRowUp")]
	public class _xx_____x__x_xxx_____x_ : _x_x____x_x_xx_xx___xxx_
	{
		public override bool ___x_x_x_xxx_xx_x_x__xx_(____x____xx____x_x_xxx_x __x___x__x__x_x__x_xxxx_)
		{
			// With _xx_xx__x_xxx_x_x_xxxxx_ set, availability is just the negation of
			// __xx_x_x_xxx_____xx_x for that object's row, with no base or flag check.
			if (_xx_xx__x_xxx_x_x_xxxxx_ != null)
				return !__xx_x_x_xxx_____xx_x(_xx_xx__x_xxx_x_x_xxxxx_.__x______x_x_xxxxxx_x.
					____x_x___x__xxxxx_x_x_);

			// Otherwise the base check, the flag and the negated test must all hold, evaluated
			// left to right.
			return base.___x_x_x_xxx_xx_x_x__xx_(__x___x__x__x_x__x_xxxx_) &&
				_x__xx__xxx__x___xx__x_ &&
				!__xx_x_x_xxx_____xx_x(_______xxxx____x_xxx____.__x__x__xx_xxxx_xxx__xxx
				._xx_x_x__x_x_x__xxx___x_.____xxx_x___xxx__xx_x_.____x_x___x__xxxxx_x_x_);
		}

		public override bool _xx_x_xxxx__x__x___x_xxx(____x____xx____x_x_xxx_x __xx_xx_xxx__xxxxxx__xx)
		{
			// Inverted, as in DeleteRow: a true __x___x_x___xx_x_xx__xxx turns this test off.
			if (_xx_xx__x_xxx_x_x_xxxxx_ != null)
				return !_xx_xx__x_xxx_x_x_xxxxx_.__x___x_x___xx_x_xx__xxx;
			return base._xx_x_xxxx__x__x___x_xxx(__xx_xx_xxx__xxxxxx__xx);
		}

		public override string __xx_x__x_____x___xx_
		{
			get {
				if (_xx_xx__x_xxx_x_x_xxxxx_ != null)
					return base.__xx_x__x_____x___xx_ + Unscramble(
						"", "");
				else return base.__xx_x__x_____x___xx_;
			}
		}

		public override string ___x_x__xxxx__x_xxx__
		{
			get	{ return base.___x_x__xxxx__x_xxx__ +
				Unscramble("",
					"`\u009Fïìäº\u0007_Æ"); }
		}

		public override void _____x_x_x_xxxxx_x_x__(
			_xx__x_x__x_xxx_x___xxxx ___x_xxx__x______xx,
			bool _xx_xx_____x___xxx__xxx_)
		{
			_x__xx__x_xxxxx_xx______._xx_x________x___xxxxx_x
				position;
			if (_xx_xx_____x___xxx__xxx_ && _xx_xx__x_xxx_x_x_xxxxx_ != null)
				position =
					_xx_xx__x_xxx_x_x_xxxxx_.__x______x_x_xxxxxx_x;
			else
				position = ___x_xxx__x______xx
					._x__x___x___xx_xx_xx_._xx_x_x__x_x_x__xxx___x_.
					____xxx_x___xxx__xx_x_;
			// The chosen position goes to __xxx______x_x_xxxxxxx.
			___x_xxx__x______xx._x__x___x___xx_xx_xx_.__xxx______x_x_xxxxxxx(
				position);
		}

		/// <summary>
		/// Same XOR transform as the MoveColumnLeft helper.
		/// </summary>
		private static string Unscramble(string text,
			string key)
		{
            char encChar = (char)(key[0] +
                key[1] +
                key[2] +
                key[3]);
            char[] transArr = text.ToCharArray();
            for (int i = 0; i < transArr.Length; i++)
            {
                transArr[i] = (char)(transArr[i] ^
                  ((encChar + i * 7) % 255));
            }
            return new string(transArr);
        }
	}

	/// <summary>
	/// Handler registered as "NotesTable.MoveRowDown".
	/// </summary>
	[_x_xx_xxx____x__xxxx_xxx("NotesTable.MoveRowDown")]
	public class ___x___xx__xx_xxxx_xxx__ : _x_x____x_x_xx_xx___xxx_
	{
		public override bool ___x_x_x_xxx_xx_x_x__xx_(____x____xx____x_x_xxx_x __x___x__x__x_x__x_xxxx_)
		{
			if (!base.___x_x_x_xxx_xx_x_x__xx_(__x___x__x__x_x__x_xxxx_))
				return false;

			// With _xx_xx__x_xxx_x_x_xxxxx_ set and the base check passed, availability is
			// __xx___xxx__xxx___x_xxxx for the row after that object's row.
			if (_xx_xx__x_xxx_x_x_xxxxx_ != null)
				return _______xxxx____x_xxx____.__x__x__xx_xxxx_xxx__xxx
					._xx_xxx_x_____xx___xx__.__xx___xxx__xxx___x_xxxx(
					_xx_xx__x_xxx_x_x_xxxxx_.__x______x_x_xxxxxx_x.
					____x_x___x__xxxxx_x_x_ + 1);

			int row = _______xxxx____x_xxx____.__x__x__xx_xxxx_xxx__xxx
				._xx_x_x__x_x_x__xxx___x_.____xxx_x___xxx__xx_x_
				.____x_x___x__xxxxx_x_x_;
			// atBoundary needs the test true for the current row and false for the next. For row 4
			// that means true at 4 and false at 5, which disables the command.
			bool atBoundary = _______xxxx____x_xxx____.__x__x__xx_xxxx_xxx__xxx
				._xx_xxx_x_____xx___xx__.__xx___xxx__xxx___x_xxxx(row) &&
				!_______xxxx____x_xxx____.__x__x__xx_xxxx_xxx__xxx
				._xx_xxx_x_____xx___xx__.__xx___xxx__xxx___x_xxxx(row + 1);

			return _x__xx__xxx__x___xx__x_ && !atBoundary;
		}

		public override bool _xx_x_xxxx__x__x___x_xxx(____x____xx____x_x_xxx_x __xx_xx_xxx__xxxxxx__xx)
		{
			// Inverted, as in the other row handlers.
			if (_xx_xx__x_xxx_x_x_xxxxx_ != null)
				return !_xx_xx__x_xxx_x_x_xxxxx_.__x___x_x___xx_x_xx__xxx;
			return base._xx_x_xxxx__x__x___x_xxx(__xx_xx_xxx__xxxxxx__xx);
		}

		public override string __xx_x__x_____x___xx_
		{
			get
			{
				if (_xx_xx__x_xxx_x_x_xxxxx_ != null)
					return base.__xx_x__x_____x___xx_ + Unscramble(
						"I{wDN@R", "");
				else return base.__xx_x__x_____x___xx_;
			}
		}

		public override string ___x_x__xxxx__x_xxx__
		{
			get	{ return base.___x_x__xxxx__x_xxx__ +
				Unscramble("óÑÑ¢¤º¼", "ß\u0087B\u0008Ør"); }
		}

		public override void _____x_x_x_xxxxx_x_x__(
			_xx__x_x__x_xxx_x___xxxx ___x_xxx__x______xx,
			bool _xx_xx_____x___xxx__xxx_)
		{
			_x__xx__x_xxxxx_xx______._xx_x________x___xxxxx_x
				position;
			if (_xx_xx_____x___xxx__xxx_ && _xx_xx__x_xxx_x_x_xxxxx_ != null)
				position =
					_xx_xx__x_xxx_x_x_xxxxx_.__x______x_x_xxxxxx_x;
			else
				position = ___x_xxx__x______xx
					._x__x___x___xx_xx_xx_._xx_x_x__x_x_x__xxx___x_.
					____xxx_x___xxx__xx_x_;
			// The chosen position goes to _xxxx_x_x_x_x___x__xxx__.
			___x_xxx__x______xx._x__x___x___xx_xx_xx_._xxxx_x_x_x_x___x__xxx__(
				position);
		}

		/// <summary>
		/// Same XOR transform as the MoveColumnLeft helper.
		/// </summary>
		private static string Unscramble(string text,
			string key)
		{
            char encChar = (char)(key[0] +
                key[1] +
                key[2] +
                key[3]);
            char[] transArr = text.ToCharArray();
            for (int i = 0; i < transArr.Length; i++)
            {
                transArr[i] = (char)(transArr[i] ^
                  ((encChar + i * 7) % 255));
            }
            return new string(transArr);
        }
	}

	/// <summary>
	/// Handler registered as "NotesTable.TableTheme".
	/// </summary>
	[_x_xx_xxx____x__xxxx_xxx("NotesTable.TableTheme")]
	public class _xx__xx___xx___x___xx_x : _x_x____x_x_xx_xx___xxx_
	{
		public override bool ___x_x_x_xxx_xx_x_x__xx_(____x____xx____x_x_xxx_x __x___x__x__x_x__x_xxxx_)
		{
			// Always available; neither the base check nor the flag is consulted.
			return true;
		}

		public override string ___x_x__xxxx__x_xxx__
		{
			get	{ return base.___x_x__xxxx__x_xxx__ +
				Unscramble("8èæëÿóÃ", "÷¥\u0080\\³µÂË\u009AÇ"); }
		}

		public override void _____x_x_x_xxxxx_x_x__(
			_xx__x_x__x_xxx_x___xxxx ___x_xxx__x______xx,
			bool _xx_xx_____x___xxx__xxx_)
		{
			// The table for the current row is found first and its ___xxxx____x_xxxxx_x__x_ is
			// called, so that call happens even when no theme is chosen below.
			_x______xx__xxxxxxx_xxx.__x__xx_xx_x__x__xxxxxxx
				table = _______xxxx____x_xxx____
					.__x__x__xx_xxxx_xxx__xxx._xxxxx__xx_x___xxx____(
					_______xxxx____x_xxx____.__x__x__xx_xxxx_xxx__xxx
					._xx_x_x__x_x_x__xxx___x_.____xxx_x___xxx__xx_x_
					.____x_x___x__xxxxx_x_x_);
			table.___xxxx____x_xxxxx_x__x_();

			_x__xx__x_xxxxx_xx______._xx__x_x__x______x_x___ theme;
			bool option;
			// theme and option both come from ____xxxx_x_x____x__x__x. A null theme ends the
			// method after the table call.
			theme = ___xxxxx_______xx_x_x.____xxxx_x_x____x__x__x(
				out option);
			_x__xx__x_xxxxx_xx______._x_xxxxx_xx_xx_xx_xxxx_x existing;
			int start, length;
			// existing comes from __xx_x_x_x__xxx applied to the text of the table's
			// _x_xxxx_xx_x__xxxx___x row, and its start and length outputs mark a span in that
			// row.
			existing = _x__xx__x_xxxxx_xx______._x_____xxxx_xxx___x__xx_
				.__xx_x_x_x__xxx(_______xxxx____x_xxx____
					.__x__x__xx_xxxx_xxx__xxx._xx_xxx_x_____xx___xx__.
					__xx____x_xxxxxx_x_xx_x_(table.
					_x_xxxx_xx_x__xxxx___x), out start, out length);
			// rangeStart and rangeEnd wrap that span, so start 10 and length 6 give 10 and 16.
			_x__xx__x_xxxxx_xx______._xx_x________x___xxxxx_x
				rangeStart = 
				new _x__xx__x_xxxxx_xx______._xx_x________x___xxxxx_x(
					table._x_xxxx_xx_x__xxxx___x, start);
			_x__xx__x_xxxxx_xx______._xx_x________x___xxxxx_x
				rangeEnd = 
				new _x__xx__x_xxxxx_xx______._xx_x________x___xxxxx_x(
					table._x_xxxx_xx_x__xxxx___x, start + length);

			if (theme != null)
			{
				// With option true, the theme is written only over an existing span; with none,
				// nothing is inserted. Either way the method returns before the final call at the
				// end.
				if (option)
				{
					if (existing != null)
					{
						_x__xx__x_xxxxx_xx______._x_xxxxx_xx_xx_xx_xxxx_x
							builder = new _x__xx__x_xxxxx_xx______
							._x_xxxxx_xx_xx_xx_xxxx_x();
						// Renders the theme into builder, whose text then replaces the rangeStart
						// to rangeEnd span.
						theme._x__x_xxx_x_xx__x_xxx___(
							builder, true);

						_______xxxx____x_xxx____.__x__x__xx_xxxx_xxx__xxx.___x_xxx__x___xx_xxx(
							builder.ToString(), rangeStart,
							rangeEnd, out bool added,
							false);
						_______xxxx____x_xxx____.__x__x__xx_xxxx_xxx__xxx._x_xx_xx_xx______xxxxx();
					}

					return;
				}

				_x__xx__x_xxxxx_xx______._x_xxxxx_xx_xx_xx_xxxx_x
					text = new _x__xx__x_xxxxx_xx______
					._x_xxxxx_xx_xx_xx_xxxx_x();
				theme._x__x_xxx_x_xx__x_xxx___(text, true);

				// With option false, an existing span is replaced; otherwise the rendered text is
				// inserted at appendAt.
				if (existing != null)
				{
					_______xxxx____x_xxx____.__x__x__xx_xxxx_xxx__xxx.___x_xxx__x___xx_xxx(
						text.ToString(), rangeStart,
						rangeEnd, out bool added,
						false);
				}
				else
				{
					// appendAt uses the row text's Length as its offset, so new text follows
					// whatever the row already holds.
					_x__xx__x_xxxxx_xx______._xx_x________x___xxxxx_x
						appendAt =
						new _x__xx__x_xxxxx_xx______._xx_x________x___xxxxx_x(
						table._x_xxxx_xx_x__xxxx___x,
						_______xxxx____x_xxx____.__x__x__xx_xxxx_xxx__xxx._xx_xxx_x_____xx___xx__.
						__xx____x_xxxxxx_x_xx_x_(table.
						_x_xxxx_xx_x__xxxx___x).Length);

					_______xxxx____x_xxx____.__x__x__xx_xxxx_xxx__xxx.
						_xx_xxx_x_____xx___xx__._xxx_xx__x_x_xxx__x_x___(
						appendAt,
						text.ToString(), _______xxxx____x_xxx____.
						__x__x__xx_xxxx_xxx__xxx._xx_x_x__x_x_x__xxx___x_,
						out bool added, out bool cmw, false);
				}

				// Reached after either the replace or the insert, but only when a theme was
				// chosen.
				_______xxxx____x_xxx____.__x__x__xx_xxxx_xxx__xxx._x_xx_xx_xx______xxxxx();
			}
		}

		/// <summary>
		/// Same XOR transform as the MoveColumnLeft helper.
		/// </summary>
		private static string Unscramble(string text,
			string key)
		{
            char encChar = (char)(key[0] +
                key[1] +
                key[2] +
                key[3]);
            char[] transArr = text.ToCharArray();
            for (int i = 0; i < transArr.Length; i++)
            {
                transArr[i] = (char)(transArr[i] ^
                  ((encChar + i * 7) % 255));
            }
            return new string(transArr);
        }
	}

	/// <summary>
	/// Handler registered as "NotesTable.MoveCellLeft".
	/// </summary>
	[_x_xx_xxx____x__xxxx_xxx("NotesTable.MoveCellLeft")]
	public class _x__x_xx_x_xx_x__x__xxxx : _x_x____x_x_xx_xx___xxx_
	{
		public override bool ___x_x_x_xxx_xx_x_x__xx_(____x____xx____x_x_xxx_x __x___x__x__x_x__x_xxxx_)
		{
			if (!base.___x_x_x_xxx_xx_x_x__xx_(__x___x__x__x_x__x_xxxx_))
				return false;

			// ____x_x______x_xxxxx___ turns the current position and _xx_x__x_x_x_xxxxxxxx_x into
			// colOne, rowOne, colTwo and rowTwo. Only colOne is used in this test.
			_______xxxx____x_xxx____.__x__x__xx_xxxx_xxx__xxx
				.____x_x______x_xxxxx___(_______xxxx____x_xxx____
					.__x__x__xx_xxxx_xxx__xxx._xx_x_x__x_x_x__xxx___x_.
					____xxx_x___xxx__xx_x_, _______xxxx____x_xxx____
					.__x__x__xx_xxxx_xxx__xxx._xx_x_x__x_x_x__xxx___x_.
					_xx_x__x_x_x_xxxxxxxx_x, out int colOne, out int rowOne,
					out int colTwo, out int rowTwo);
			// hasRoom holds only when colOne exceeds 1, and in the final test it can stand in for
			// _x__xx__xxx__x___xx__x_.
			bool hasRoom = 
				colOne > 1 && !(colOne == -1);

			List<int> columnStarts = _xx_xx__xxx_xx_xx_xxxx_(
				_______xxxx____x_xxx____.__x__x__xx_xxxx_xxx__xxx.
				_xx_x_x__x_x_x__xxx___x_.____xxx_x___xxx__xx_x_.
				____x_x___x__xxxxx_x_x_);
			// The three-entry requirement and firstColumn bound from MoveColumnLeft apply here
			// whatever hasRoom is.
			if (columnStarts.Count < 3)
				return false;
			int firstColumn = columnStarts[2];

			return (_x__xx__xxx__x___xx__x_ || 
				hasRoom) &&
				(_______xxxx____x_xxx____.__x__x__xx_xxxx_xxx__xxx
				._xx_x_x__x_x_x__xxx___x_.____xxx_x___xxx__xx_x_
				.______xxx___x__x__x__x_x >= firstColumn);
		}

        public override string ___x_x__xxxx__x_xxx__
		{
			get	{ return base.___x_x__xxxx__x_xxx__ +
				Unscramble("ÅçûøÊÄÖ",
					"\n7`åp¯Ò"); }
		}

		public override void _____x_x_x_xxxxx_x_x__(
			_xx__x_x__x_xxx_x___xxxx ___x_xxx__x______xx,
			bool _xx_xx_____x___xxx__xxx_)
		{
			// Execution ignores _xx_xx__x_xxx_x_x_xxxxx_ and the boolean argument, and always
			// works from the current position.
			_x______xx__xxxxxxx_xxx.__x__xx_xx_x__x__xxxxxxx
				table = _______xxxx____x_xxx____.
				__x__x__xx_xxxx_xxx__xxx._xxxxx__xx_x___xxx____(_______xxxx____x_xxx____
				.__x__x__xx_xxxx_xxx__xxx._xx_x_x__x_x_x__xxx___x_.____xxx_x___xxx__xx_x_
				.____x_x___x__xxxxx_x_x_);

			_______xxxx____x_xxx____.__x__x__xx_xxxx_xxx__xxx
				.____x_x______x_xxxxx___(_______xxxx____x_xxx____
				.__x__x__xx_xxxx_xxx__xxx._xx_x_x__x_x_x__xxx___x_.____xxx_x___xxx__xx_x_,
				_______xxxx____x_xxx____.__x__x__xx_xxxx_xxx__xxx._xx_x_x__x_x_x__xxx___x_.
				_xx_x__x_x_x_xxxxxxxx_x, out int colOne, out int rowOne,
				out int colTwo, out int rowTwo);

			// Both positions must share a column and rowTwo must equal the table's
			// __x____xx_xxx__xxx___xx minus 1. With __x____xx_xxx__xxx___xx 5, rowTwo must be 4.
			if (colOne == colTwo && rowTwo == table
				.__x____xx_xxx__xxx___xx - 1)
			{
				// In that case the MoveColumnLeft method _xxx__x_xx_x___x____x__ runs instead.
				___x_xxx__x______xx._x__x___x___xx_xx_xx_._xxx__x_xx_x___x____x__(___x_xxx__x______xx._x__x___x___xx_xx_xx_._xx_x_x__x_x_x__xxx___x_.
					____xxx_x___xxx__xx_x_);
				return;
			}

			// In every other case _xx____x____xxxxx_x_ receives the current position.
			___x_xxx__x______xx._x__x___x___xx_xx_xx_._xx____x____xxxxx_x_(
				___x_xxx__x______xx._x__x___x___xx_xx_xx_._xx_x_x__x_x_x__xxx___x_.____xxx_x___xxx__xx_x_);
		}

		/// <summary>
		/// Same XOR transform as the MoveColumnLeft helper.
		/// </summary>
		private static string Unscramble(string text,
			string key)
		{
            char encChar = (char)(key[0] +
                key[1] +
                key[2] +
                key[3]);
            char[] transArr = text.ToCharArray();
            for (int i = 0; i < transArr.Length; i++)
            {
                transArr[i] = (char)(transArr[i] ^
                  ((encChar + i * 7) % 255));
            }
            return new string(transArr);
        }
	}
}
