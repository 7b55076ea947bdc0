/*
 * Defines the table editing commands registered under NotesTable identifiers: inserting, deleting
 * and duplicating rows, moving columns, rows and a cell, and applying a table theme. Each class
 * derives from a shared command base. Each overrides an availability check that combines some of
 * these: the base check, a base flag, and tests on the current position reached through a static
 * member chain, or on the context item field when it is set. Most execute methods choose the items
 * to act on and pass them to one operation on the target's member; the context item replaces the
 * target's current position only when useContextItem is true and the item exists. Several commands
 * append a Decode result to base text properties, and each of those classes carries its own
 * identical copy of Decode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixlerio;
using Ixlerio._xxxxx_____x_x_x_xx_____;
using Ixlerio._x_xx_x____x_x_x_xx__xx;
using Ixlerio._xx_x____x_x_xxxx_xxx_;
using Ixlerio._x_xxxxxx___x_xx_x_xx_;
using Ixlerio._xx_x_xxx_xx___x_x_x_;
using Ixlerio._x___x_xxxx_____x_;
using Ixlerio._xx____xx_x_xx___x;

namespace WelreLio.__x_x__xxx_x_______xxx_.____x___xxxxxxx_____x_
{
	/// <summary>
	/// The command is enabled when the base flag is set, or when the line predicate fails on the
	/// current line but holds on the line before it. Executing it passes the chosen items to the
	/// insert operation.
	/// </summary>
	[___xxxx___xx_x_xx_x__x ("NotesTable.InsertRow")]
	public class InsertRowCommand : __x_____xx_xx_x__xxx_x_x
	{
		public override bool _x__xx_x__xxxxx__x_xx_ (_x____x____xx_x_xx_x_x_ context)
		{
			// The base check gates everything here: if it fails, the line tests below are never
			// evaluated.
			if (!base._x__xx_x__xxxxx__x_xx_ (context)) {
				return false;
			}
			// Line value of the current position; when it is 0, the second test below is asked
			// about line -1.
			int columnCount = _x_x_____xx_xxxx__x__xx_._xxx__x___xxxx_xx__x_.___xxxx_x_x___x___xx.___xxxxxx___x___xx__x_x_.
						___xxxxxxxx__xx__xx__x__;
			bool moveEnabled = !_x_x_____xx_xxxx__x__xx_._xxx__x___xxxx_xx__x_.__xxx_x_____xx__xx___x_._xxx_x__x__x______x_xx_ (columnCount) &&
						_x_x_____xx_xxxx__x__xx_._xxx__x___xxxx_xx__x_.__xxx_x_____xx__xx___x_._xxx_x__x__x______x_xx_ (columnCount - 1);
			// The non-short-circuit | evaluates both operands. Either a set base flag or a true
			// moveEnabled enables the command.
			return _xx__x_x____xx_xxx_xx__x | moveEnabled;
		}

		public override void ________xx_______x__x_x (___x____x_xxxx_x__x_____ target, bool useContextItem)
		{
			// Defaults to the target's current position. A null context item, or useContextItem
			// being false, leaves that position in place.
			__xxx__xx______x_____ items = target.__x_xxxx___xxxx_x_xxx.___xxxx_x_x___x___xx.
						___xxxxxx___x___xx__x_x_;
			if (useContextItem && __xx__x_xx____x__x_xxxx != null) {
				items = __xx__x_xx____x__x_xxxx._x______xx_xxx_xx______;
			}
			target.__x_xxxx___xxxx_x_xxx.____x_xxx_x__x___xx___x (items);
		}
	}

	/// <summary>
	/// Shares its item selection with the other row commands, but sends the items to the delete
	/// operation.
	/// </summary>
	[___xxxx___xx_x_xx_x__x ("NotesTable.DeleteRow")]
	public class DeleteRowCommand : __x_____xx_xx_x__xxx_x_x
	{
		public override bool _x__xx_x__xxxxx__x_xx_ (_x____x____xx_x_xx_x_x_ context)
		{
			// A set context item enables the command outright, before the base check is consulted.
			// Without one, both the base check and the base flag must hold.
			return (__xx__x_xx____x__x_xxxx != null || 
			        (base._x__xx_x__xxxxx__x_xx_ (context) &&
			         _xx__x_x____xx_xxx_xx__x));
		}

		public override bool ____x_____x_xxx__xxx_xx (_x____x____xx_x_xx_x_x_ context)
		{
			// With a context item, the answer is the inverse of that item's flag.
			// MoveColumnLeftCommand returns the flag unchanged, so for the same item the two give
			// opposite answers.
			if (__xx__x_xx____x__x_xxxx != null) {
				return !__xx__x_xx____x__x_xxxx._x_x_xxx______xxx_x_xx;
			}
			return base.____x_____x_xxx__xxx_xx (context);
		}

		public override void ________xx_______x__x_x (___x____x_xxxx_x__x_____ target, bool useContextItem)
		{
			__xxx__xx______x_____ items = target.__x_xxxx___xxxx_x_xxx.___xxxx_x_x___x___xx.
						___xxxxxx___x___xx__x_x_;
			if (useContextItem && __xx__x_xx____x__x_xxxx != null) {
				items = __xx__x_xx____x__x_xxxx._x______xx_xxx_xx______;
			}
			target.__x_xxxx___xxxx_x_xxx._x__xxxx____x____x_xx_x_ (items);
		}
	}

	/// <summary>
	/// Its availability logic matches DeleteRowCommand. Only the operation called at execution
	/// differs.
	/// </summary>
	[___xxxx___xx_x_xx_x__x ("NotesTable.DuplicateRow")]
	public class DuplicateRowCommand : __x_____xx_xx_x__xxx_x_x
	{
		public override bool _x__xx_x__xxxxx__x_xx_ (_x____x____xx_x_xx_x_x_ context)
		{
			return (__xx__x_xx____x__x_xxxx != null || 
			        (base._x__xx_x__xxxxx__x_xx_ (context) &&
			         _xx__x_x____xx_xxx_xx__x));
		}

		public override bool ____x_____x_xxx__xxx_xx (_x____x____xx_x_xx_x_x_ context)
		{
			if (__xx__x_xx____x__x_xxxx != null) {
				return !__xx__x_xx____x__x_xxxx._x_x_xxx______xxx_x_xx;
			}
			return base.____x_____x_xxx__xxx_xx (context);
		}

		public override void ________xx_______x__x_x (___x____x_xxxx_x__x_____ target, bool useContextItem)
		{
			__xxx__xx______x_____ items = target.__x_xxxx___xxxx_x_xxx.___xxxx_x_x___x___xx.
						___xxxxxx___x___xx__x_x_;
			if (useContextItem && __xx__x_xx____x__x_xxxx != null) {
				items = __xx__x_xx____x__x_xxxx._x______xx_xxx_xx______;
			}
			target.__x_xxxx___xxxx_x_xxx.__x___xxx_x__xxx_xxx_x__ (items);
		}
	}

	[___xxxx___xx_x_xx_x__x ("NotesTable.MoveColumnLeft")]
	public class MoveColumnLeftCommand : __x_____xx_xx_x__xxx_x_x
	{
		public override bool _x__xx_x__xxxxx__x_xx_ (_x____x____xx_x_xx_x_x_ context)
		{
			if (__xx__x_xx____x__x_xxxx != null) {
				// A context item decides alone and the base check is skipped: a value of 2 enables
				// the command, and 1 or less disables it.
				return __xx__x_xx____x__x_xxxx.__x__xx__x__xx_x__x_xx__.__xxxxx___xxxxxx_xxx_x_ > 1;
			}
			if (!base._x__xx_x__xxxxx__x_xx_ (context)) {
				return false;
			}
			// Builds a list from the current line value. Fewer than three entries disables the
			// command, which also keeps the [2] index below in range.
			List<int> sortingIndeces = _____xxxxx___xxxxx___x_x (_x_x_____xx_xxxx__x__xx_._xxx__x___xxxx_xx__x_.
						___xxxx_x_x___x___xx.___xxxxxx___x___xx__x_x_.
						___xxxxxxxx__xx__xx__x__);
			if (sortingIndeces.Count < 3) {
				return false;
			}
			// The third entry is the lower bound. With the list [0, 4, 7, 12] the bound is 7, so a
			// current value of 5 disables the command and 7 enables it, provided the base flag is
			// set.
			int columnCount = sortingIndeces [2];
			return (_xx__x_x____xx_xxx_xx__x && 
			        !(_x_x_____xx_xxxx__x__xx_._xxx__x___xxxx_xx__x_.___xxxx_x_x___x___xx.___xxxxxx___x___xx__x_x_.
				___x_x___xx_x_xxxxxx__x_ < columnCount));
		}

		public override bool ____x_____x_xxx__xxx_xx (_x____x____xx_x_xx_x_x_ context)
		{
			if (__xx__x_xx____x__x_xxxx != null) {
				// Returns the item's flag directly, where the delete, duplicate and row-move
				// commands negate it.
				return __xx__x_xx____x__x_xxxx._x_x_xxx______xxx_x_xx;
			}
			return base.____x_____x_xxx__xxx_xx (context);
		}

		public override string ___x__x__xxxxx_xx_xxxxx {
			get {
				// Without a context item the base text is returned unchanged; with one, a Decode
				// suffix is appended.
				if (__xx__x_xx____x__x_xxxx == null) { return base.___x__x__xxxxx_xx_xxxxx; }
				return base.___x__x__xxxxx_xx_xxxxx + Decode ("\u001B\t\t\n\u001C\u0012ä", "Â0S\u0013½Ë");
			}
		}

		public override string _xx___xxx_x_xxx___xx___x {
			get {
				// Always appends a Decode suffix, whether or not a context item is set.
				return base._xx___xxx_x_xxx___xx___x + Decode ("fB\\])))", "«êÅÇÚ\u0011");
			}
		}

		public override void ________xx_______x__x_x (___x____x_xxxx_x__x_____ target, bool useContextItem)
		{
			__xxx__xx______x_____ items = target.__x_xxxx___xxxx_x_xxx.___xxxx_x_x___x___xx.
						___xxxxxx___x___xx__x_x_;
			if (useContextItem && __xx__x_xx____x__x_xxxx != null) {
				items = __xx__x_xx____x__x_xxxx._x______xx_xxx_xx______;
			}
			target.__x_xxxx___xxxx_x_xxx._x___xxxx__xx__x__x_x (items);
		}

		/// <summary>
		/// Derives a one-character key from the sum of the first four characters of keyText.
		/// keyText therefore needs at least four characters, and any beyond the fourth are ignored.
		/// The sum is cast to char, which wraps past 65535 in an unchecked context. Each character
		/// is then XORed with (key + i * 7) % 255, because % binds tighter than ^. For example, a
		/// key of 300 gives masks 45, 52 and 59 at indexes 0, 1 and 2. Masks stay within 0..254, so
		/// only the low eight bits change, and running Decode again with the same keyText restores
		/// the input.
		/// </summary>
		static string Decode (string encoded, string keyText)
		{
			char key = (char)(keyText [0] +
					keyText [1] +
					keyText [2] +
					keyText [3]);
			char[] chars = encoded.ToCharArray ();
			for (int i = 0; i < chars.Length; i++)
				chars [i] = ((char)(chars [i] ^ (key + i * 7) % 255));
			return new string (chars);
		}
	}

	[___xxxx___xx_x_xx_x__x ("NotesTable.MoveColumnRight")]
	public class MoveColumnRightCommand : __x_____xx_xx_x__xxx_x_x
	{
		public override bool _x__xx_x__xxxxx__x_xx_ (_x____x____xx_x_xx_x_x_ context)
		{
			// Unlike MoveColumnLeftCommand, this runs the base check before the context item test,
			// so a failing base check disables the command even when an item is set.
			if (!base._x__xx_x__xxxxx__x_xx_ (context)) {
				return false;
			}
			if (__xx__x_xx____x__x_xxxx != null) {
				// The list is built from the context item's own line value rather than the current
				// position.
				List<int> sortingIndeces1 = _____xxxxx___xxxxx___x_x (
								__xx__x_xx____x__x_xxxx.
								_x______xx_xxx_xx______.___xxxxxxxx__xx__xx__x__);
				// The command is enabled when the item's value is below the list count minus 3. A
				// six-entry list allows values 0 to 2. A list of three entries gives a bound of 0,
				// which no non-negative value meets.
				return (__xx__x_xx____x__x_xxxx.__x__xx__x__xx_x__x_xx__.
				        __xxxxx___xxxxxx_xxx_x_ < sortingIndeces1.Count - 3);
			}
			List<int> sortingIndeces = _____xxxxx___xxxxx___x_x (
							_x_x_____xx_xxxx__x__xx_._xxx__x___xxxx_xx__x_.___xxxx_x_x___x___xx.
							___xxxxxx___x___xx__x_x_.___xxxxxxxx__xx__xx__x__);
			// This guard covers only the branch without an item, and it keeps the index below from
			// going negative.
			if (sortingIndeces.Count < 3) {
				return false;
			}
			// The upper bound is the third-from-last entry minus one. With [0, 4, 7, 12, 15] this
			// is list[2] - 1 = 6, so a value of 6 enables the command and 7 disables it, given the
			// base flag.
			int columnCount = sortingIndeces [sortingIndeces.Count - 3] - 1;
			return (_xx__x_x____xx_xxx_xx__x && 
			        !(_x_x_____xx_xxxx__x__xx_._xxx__x___xxxx_xx__x_.___xxxx_x_x___x___xx.
				___xxxxxx___x___xx__x_x_.___x_x___xx_x_xxxxxx__x_ > columnCount));
		}

		public override bool ____x_____x_xxx__xxx_xx (_x____x____xx_x_xx_x_x_ context)
		{
			// Returns the item's flag unnegated, as MoveColumnLeftCommand does.
			if (__xx__x_xx____x__x_xxxx != null) {
				return __xx__x_xx____x__x_xxxx._x_x_xxx______xxx_x_xx;
			}
			return base.____x_____x_xxx__xxx_xx (context);
		}

		public override string ___x__x__xxxxx_xx_xxxxx {
			get {
				if (__xx__x_xx____x__x_xxxx == null) { return base.___x__x__xxxxx_xx_xxxxx; }
				return base.___x__x__xxxxx_xx_xxxxx + Decode ("\u000B99:\u000C\u0002\u0014", "m$\u0007°¥à¶\u0007");
			}
		}

		public override string _xx___xxx_x_xxx___xx___x {
			get {
				return base._xx___xxx_x_xxx___xx___x + Decode (";ééêüòÄ", "\u0010n\u001Aà");
			}
		}

		public override void ________xx_______x__x_x (___x____x_xxxx_x__x_____ target, bool useContextItem)
		{
			__xxx__xx______x_____ items = target.__x_xxxx___xxxx_x_xxx.___xxxx_x_x___x___xx.
						___xxxxxx___x___xx__x_x_;
			if (useContextItem && __xx__x_xx____x__x_xxxx != null) {
				items = __xx__x_xx____x__x_xxxx._x______xx_xxx_xx______;
			}
			target.__x_xxxx___xxxx_x_xxx._xxxxxxxx__x____xxx___x_ (items);
		}

		/// <summary>
		/// Same key derivation and mask as the other copies of Decode in this file.
		/// </summary>
		static string Decode (string encoded, string keyText)
		{
			char key = (char)(keyText [0] +
					keyText [1] +
					keyText [2] +
					keyText [3]);
			char[] chars = encoded.ToCharArray ();
			for (int i = 0; i < chars.Length; i++)
				chars [i] = ((char)(chars [i] ^ (key + i * 7) % 255));
			return new string (chars);
		}
	}

	[___xxxx___xx_x_xx_x__x ("NotesTable.MoveRowUp")]
	public class MoveRowUpCommand : __x_____xx_xx_x__xxx_x_x
	{
		public override bool _x__xx_x__xxxxx__x_xx_ (_x____x____xx_x_xx_x_x_ context)
		{
			if (__xx__x_xx____x__x_xxxx != null) {
				// With a context item, only that item's line is tested and the base check is
				// skipped. The command is enabled when the predicate fails for that line.
				return !_xxx____xxx_xxxxx___x__ (__xx__x_xx____x__x_xxxx.
				                                                  _x______xx_xxx_xx______.
				                                                  ___xxxxxxxx__xx__xx__x__);
			}
			// Without an item, the base check, the base flag and a failing predicate on the
			// current line must all hold. Because && stops at the first false operand, the
			// predicate is not evaluated when the base check fails.
			return (base._x__xx_x__xxxxx__x_xx_ (context) &&
			        _xx__x_x____xx_xxx_xx__x &&
			        !_xxx____xxx_xxxxx___x__ (
			          _x_x_____xx_xxxx__x__xx_._xxx__x___xxxx_xx__x_.___xxxx_x_x___x___xx.___xxxxxx___x___xx__x_x_.
				___xxxxxxxx__xx__xx__x__));
		}

		public override bool ____x_____x_xxx__xxx_xx (_x____x____xx_x_xx_x_x_ context)
		{
			if (__xx__x_xx____x__x_xxxx != null) {
				// Negates the item's flag, as the delete and duplicate commands do.
				return !__xx__x_xx____x__x_xxxx._x_x_xxx______xxx_x_xx;
			}
			return base.____x_____x_xxx__xxx_xx (context);
		}

		public override string ___x__x__xxxxx_xx_xxxxx {
			get {
				if (__xx__x_xx____x__x_xxxx == null) { return base.___x__x__xxxxx_xx_xxxxx; }
				return base.___x__x__xxxxx_xx_xxxxx + Decode ("=ïãðòÌÎ", "Ó»×çÒß¹±");
			}
		}

		public override string _xx___xxx_x_xxx___xx___x {
			get {
				return base._xx___xxx_x_xxx___xx___x + Decode ("Fb|}III", "^íiNM¸Z\u0082(\u0090/");
			}
		}

		public override void ________xx_______x__x_x (___x____x_xxxx_x__x_____ target, bool useContextItem)
		{
			__xxx__xx______x_____ items = target.__x_xxxx___xxxx_x_xxx.___xxxx_x_x___x___xx.
						___xxxxxx___x___xx__x_x_;
			if (useContextItem && __xx__x_xx____x__x_xxxx != null) {
				items = __xx__x_xx____x__x_xxxx._x______xx_xxx_xx______;
			}
			target.__x_xxxx___xxxx_x_xxx.__xx__x_xxxx_x_x__x_xx__ (items);
		}

		/// <summary>
		/// Same key derivation and mask as the other copies of Decode in this file.
		/// </summary>
		static string Decode (string encoded, string keyText)
		{
			char key = (char)(keyText [0] +
					keyText [1] +
					keyText [2] +
					keyText [3]);
			char[] chars = encoded.ToCharArray ();
			for (int i = 0; i < chars.Length; i++)
				chars [i] = ((char)(chars [i] ^ (key + i * 7) % 255));
			return new string (chars);
		}
	}

	[___xxxx___xx_x_xx_x__x ("NotesTable.MoveRowDown")]
	public class MoveRowDownCommand : __x_____xx_xx_x__xxx_x_x
	{
		public override bool _x__xx_x__xxxxx__x_xx_ (_x____x____xx_x_xx_x_x_ context)
		{
			if (!base._x__xx_x__xxxxx__x_xx_ (context)) {
				return false;
			}
			if (__xx__x_xx____x__x_xxxx != null) {
				return _x_x_____xx_xxxx__x__xx_._xxx__x___xxxx_xx__x_.__xxx_x_____xx__xx___x_._xxx_x__x__x______x_xx_ (
				__xx__x_xx____x__x_xxxx._x______xx_xxx_xx______.___xxxxxxxx__xx__xx__x__ + 1);
			}
			int columnCount = _x_x_____xx_xxxx__x__xx_._xxx__x___xxxx_xx__x_.___xxxx_x_x___x___xx.___xxxxxx___x___xx__x_x_.
						___xxxxxxxx__xx__xx__x__;
			// moveEnabled is true only when the predicate holds on the current line and fails on
			// the next one.
			bool moveEnabled = _x_x_____xx_xxxx__x__xx_._xxx__x___xxxx_xx__x_.__xxx_x_____xx__xx___x_._xxx_x__x__x______x_xx_ (columnCount) &&
						!_x_x_____xx_xxxx__x__xx_._xxx__x___xxxx_xx__x_.__xxx_x_____xx__xx___x_._xxx_x__x__x______x_xx_ (columnCount + 1);
			return (_xx__x_x____xx_xxx_xx__x && !moveEnabled);
		}

		public override bool ____x_____x_xxx__xxx_xx (_x____x____xx_x_xx_x_x_ context)
		{
			if (__xx__x_xx____x__x_xxxx != null) {
				return !__xx__x_xx____x__x_xxxx._x_x_xxx______xxx_x_xx;
			}
			return base.____x_____x_xxx__xxx_xx (context);
		}

		public override string ___x__x__xxxxx_xx_xxxxx {
			get {
				if (__xx__x_xx____x__x_xxxx == null) { return base.___x__x__xxxxx_xx_xxxxx; }
				return base.___x__x__xxxxx_xx_xxxxx + Decode ("©¢ªÆâå³à¨µ½µ", "\u0088/Ñß");
			}
		}

		public override string _xx___xxx_x_xxx___xx___x {
			get {
				return base._xx___xxx_x_xxx___xx___x + Decode ("Éû÷ÄÎÀÒ", "øþW<\\Û \u0092\u0092©æ");
			}
		}

		public override void ________xx_______x__x_x (___x____x_xxxx_x__x_____ target, bool useContextItem)
		{
			__xxx__xx______x_____ items = target.__x_xxxx___xxxx_x_xxx.___xxxx_x_x___x___xx.
						___xxxxxx___x___xx__x_x_;
			if (useContextItem && __xx__x_xx____x__x_xxxx != null) {
				items = __xx__x_xx____x__x_xxxx._x______xx_xxx_xx______;
			}
			target.__x_xxxx___xxxx_x_xxx.___x_xxxx_xx_xxx____x (items);
		}

		/// <summary>
		/// Same key derivation and mask as the other copies of Decode in this file.
		/// </summary>
		static string Decode (string encoded, string keyText)
		{
			char key = (char)(keyText [0] +
					keyText [1] +
					keyText [2] +
					keyText [3]);
			char[] chars = encoded.ToCharArray ();
			for (int i = 0; i < chars.Length; i++)
				chars [i] = ((char)(chars [i] ^ (key + i * 7) % 255));
			return new string (chars);
		}
	}

	[___xxxx___xx_x_xx_x__x ("NotesTable.TableTheme")]
	public class TableThemeCommand : __x_____xx_xx_x__xxx_x_x
	{
		public override bool _x__xx_x__xxxxx__x_xx_ (_x____x____xx_x_xx_x_x_ context)
		{
			// Always available; neither the base check nor the base flag is consulted.
			return true;
		}

		public override string _xx___xxx_x_xxx___xx___x {
			get {
				return base._xx___xxx_x_xxx___xx___x + Decode ("¦óüûôôðô­ßÙßÛÎÓ", "úõúýõûóó»÷ýøùñ");
			}
		}

		public override void ________xx_______x__x_x (___x____x_xxxx_x__x_____ target, bool useContextItem)
		{
			// Row object for the current line. Its own method is called before the style lookup
			// reads the row's line text.
			_xx___xxxx_x_xx__x__x__x row = _x_x_____xx_xxxx__x__xx_._xxx__x___xxxx_xx__x_._x_x_xx_xxxx_x_xx_xx_x (
                    _x_x_____xx_xxxx__x__xx_._xxx__x___xxxx_xx__x_.___xxxx_x_x___x___xx.___xxxxxx___x___xx__x_x_.
                    ___xxxxxxxx__xx__xx__x__);
			row._xx_x_xx_x____xx__xxx_ ();
			_x_xx_x____x_xxxxxx__xxx themeResources;
			bool result;
			// The out flag selects between the two branches below. A null resource object ends
			// execution with no change.
			themeResources = ______xxxxx_x_x___xxxxxx.__x_______x___xxxx_xx (out result);
			int styleStart, styleLength;
			// Looks up an existing style in the row's line text and returns its start and length.
			// These offsets are used only when the returned style is non-null.
			_x_xxx_xx_____x____xxx_ existingStyle = _________x_xx_xx_x____x_.__xxxxx__x_xx_xxx_xx_ (
				_x_x_____xx_xxxx__x__xx_._xxx__x___xxxx_xx__x_.__xxx_x_____xx__xx___x_._xx_____xxx_x_x_x_x____x (row._x_xx___xx_____x____xx),
				out styleStart,
				out styleLength);
			// Span positions on the row's line around the existing style; for example, start 10
			// and length 6 give offsets 10 and 16.
			__xxx__xx______x_____ start = new __xxx__xx______x_____ (row._x_xx___xx_____x____xx, styleStart);
			__xxx__xx______x_____ end = new __xxx__xx______x_____ (row._x_xx___xx_____x____xx, styleStart + styleLength);
			if (themeResources != null) {
				// When the flag is true, only an existing style is rewritten. Without one, nothing
				// changes and the finishing call is skipped.
				if (result) {
					if (existingStyle != null) {
						// A fresh request of the style type is filled from the theme resources,
						// and its ToString text replaces the old span.
						_x_xxx_xx_____x____xxx_ request = new _x_xxx_xx_____x____xxx_ ();
						themeResources._x__x____x___xxxxx_x___x (request, true);
						_x_x_____xx_xxxx__x__xx_._xxx__x___xxxx_xx__x_.___xxx__x_xxxx_xxxx__xx_ (request.ToString (),
							start,
							end,
							out var _,
							false);
						// The finishing call on the shared object runs only after a replacement in
						// this branch.
						_x_x_____xx_xxxx__x__xx_._xxx__x___xxxx_xx__x_._x__xx___xxxxxxxxxx__xx_ ();
					}
				} else {
					// When the flag is false, the request is built first. It then either replaces
					// the existing span or is inserted at the line end, and the finishing call
					// runs in both cases.
					_x_xxx_xx_____x____xxx_ request = new _x_xxx_xx_____x____xxx_ ();
					themeResources._x__x____x___xxxxx_x___x (request, true);
					if (existingStyle != null) {
						_x_x_____xx_xxxx__x__xx_._xxx__x___xxxx_xx__x_.___xxx__x_xxxx_xxxx__xx_ (request.ToString (),
							start,
							end,
							out var _,
							false);
					} else {
						// The line end is the length of the row's line text, so for a 20-character
						// line the insertion offset is 20.
						__xxx__xx______x_____ lineEnd = new __xxx__xx______x_____ (
							                                     row._x_xx___xx_____x____xx,
							                                     _x_x_____xx_xxxx__x__xx_._xxx__x___xxxx_xx__x_.
							                                     __xxx_x_____xx__xx___x_.
                                                                 _xx_____xxx_x_x_x_x____x (
							                                     row._x_xx___xx_____x____xx).
							                                     Length);
						_x_x_____xx_xxxx__x__xx_._xxx__x___xxxx_xx__x_.__xxx_x_____xx__xx___x_._x___x_x____x____x_xx___ (lineEnd,
							request.ToString (),
							_x_x_____xx_xxxx__x__xx_._xxx__x___xxxx_xx__x_.___xxxx_x_x___x___xx,
							out var _,
							out var _,
							false);
					}
					_x_x_____xx_xxxx__x__xx_._xxx__x___xxxx_xx__x_._x__xx___xxxxxxxxxx__xx_ ();
				}
			}
		}

		/// <summary>
		/// Same key derivation and mask as the other copies of Decode in this file.
		/// </summary>
		static string Decode (string encoded, string keyText)
		{
			char key = (char)(keyText [0] +
					keyText [1] +
					keyText [2] +
					keyText [3]);
			char[] chars = encoded.ToCharArray ();
			for (int i = 0; i < chars.Length; i++)
				chars [i] = ((char)(chars [i] ^ (key + i * 7) % 255));
			return new string (chars);
		}
	}

	[___xxxx___xx_x_xx_x__x ("NotesTable.MoveCellLeft")]
	public class MoveCellLeftCommand : __x_____xx_xx_x__xxx_x_x
	{
		public override bool _x__xx_x__xxxxx__x_xx_ (_x____x____xx_x_xx_x_x_ context)
		{
            if (!base._x__xx_x__xxxxx__x_xx_ (context))
            {
                return false;
            }
            Int32 currentRow, currentColumn, selectedRow, selectedColumn;
            // Fills the current and selected row and column from two positions held by the shared
            // object's state.
            _x_x_____xx_xxxx__x__xx_._xxx__x___xxxx_xx__x_._xx_x__x__x____xxx__x_ (_x_x_____xx_xxxx__x__xx_._xxx__x___xxxx_xx__x_.___xxxx_x_x___x___xx.___xxxxxx___x___xx__x_x_, _x_x_____xx_xxxx__x__xx_._xxx__x___xxxx_xx__x_.___xxxx_x_x___x___xx.__x_x_xxx_x_xxx__x_x_, out currentRow, out currentColumn, out selectedRow, out selectedColumn);
            // Requires a current row greater than 1, so rows 0, 1 and -1 all leave moveEnabled
            // false.
            bool moveEnabled = (currentRow > 1 && currentRow != -1);
            // Fewer than three list entries disables the command before the [2] index is read.
            List<int> sortingIndeces = _____xxxxx___xxxxx___x_x (_x_x_____xx_xxxx__x__xx_._xxx__x___xxxx_xx__x_.___xxxx_x_x___x___xx.___xxxxxx___x___xx__x_x_.___xxxxxxxx__xx__xx__x__);
			if (sortingIndeces.Count < 3) {
				return false;
			}
			int columnCount = sortingIndeces [2];
			// Either the base flag or moveEnabled satisfies the first part. The current value must
			// also not be below the third list entry; for example, entries [0, 3, 6] require at
			// least 6.
			return ((_xx__x_x____xx_xxx_xx__x | moveEnabled) &&
				!(_x_x_____xx_xxxx__x__xx_._xxx__x___xxxx_xx__x_.___xxxx_x_x___x___xx.___xxxxxx___x___xx__x_x_.
				___x_x___xx_x_xxxxxx__x_ < columnCount));
		}

		public override string _xx___xxx_x_xxx___xx___x {
			get {
				return base._xx___xxx_x_xxx___xx___x + Decode ("¯¨©Î±¶¸³¶µÈÜ«¨±²", "WeÉÖÚ¨}GyÎ`");
			}
		}

		public override void ________xx_______x__x_x (___x____x_xxxx_x__x_____ target, bool useContextItem)
		{
			_xx___xxxx_x_xx__x__x__x row = _x_x_____xx_xxxx__x__xx_._xxx__x___xxxx_xx__x_._x_x_xx_xxxx_x_xx_xx_x (
                    _x_x_____xx_xxxx__x__xx_._xxx__x___xxxx_xx__x_.___xxxx_x_x___x___xx.___xxxxxx___x___xx__x_x_.
                    ___xxxxxxxx__xx__xx__x__);
		    Int32 currentRow, currentColumn, selectedRow, selectedColumn;
			// These positions come from the shared object's state, while the operations below act
			// on the target's own current position.
			_x_x_____xx_xxxx__x__xx_._xxx__x___xxxx_xx__x_._xx_x__x__x____xxx__x_ (_x_x_____xx_xxxx__x__xx_._xxx__x___xxxx_xx__x_.___xxxx_x_x___x___xx.___xxxxxx___x___xx__x_x_, _x_x_____xx_xxxx__x__xx_._xxx__x___xxxx_xx__x_.___xxxx_x_x___x___xx.__x_x_xxx_x_xxx__x_x_, out currentRow, out currentColumn, out selectedRow, out selectedColumn);
			// When the current and selected rows match and the selected column is the row's last
			// (count minus one, such as column 4 of 5), the column-left operation used by
			// MoveColumnLeftCommand runs instead and execution stops here.
			if (currentRow == selectedRow && selectedColumn == row._x_x_xx_xx___x_xx____x_x - 1) {
				target.__x_xxxx___xxxx_x_xxx._x___xxxx__xx__x__x_x (target.__x_xxxx___xxxx_x_xxx.___xxxx_x_x___x___xx.___xxxxxx___x___xx__x_x_);
				return;
			}
			// In every other case, a different operation is called on the target's current
			// position.
			target.__x_xxxx___xxxx_x_xxx._xxx_xx____x_x_____x__xx (target.__x_xxxx___xxxx_x_xxx.___xxxx_x_x___x___xx.
					___xxxxxx___x___xx__x_x_);
		}

		/// <summary>
		/// Same key derivation and mask as the other copies of Decode in this file.
		/// </summary>
		static string Decode (string encoded, string keyText)
		{
			char key = (char)(keyText [0] +
					keyText [1] +
					keyText [2] +
					keyText [3]);
			char[] chars = encoded.ToCharArray ();
			for (int i = 0; i < chars.Length; i++)
				chars [i] = ((char)(chars [i] ^ (key + i * 7) % 255));
			return new string (chars);
		}
	}
}
