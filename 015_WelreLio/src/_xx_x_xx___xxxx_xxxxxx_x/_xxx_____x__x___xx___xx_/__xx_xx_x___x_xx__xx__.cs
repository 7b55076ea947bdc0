/*
 * Decides when a cell move action is available and, when it runs, picks one of two editor calls
 * from the cell's position. Both methods get EditorRow, EditorColumn, RowBegin and ColumnBegin
 * from _x_xxx__xxxx_xxx_x_x__. The availability check also reads a list from
 * _xxxx___x__x____x____xx and compares its third entry with _____xxxx_x_xx_x____x_x. The run step
 * compares the positions with the column count of the object returned by __x_x_x__xxxxxx_xx_x___.
 */
using System;
using System.Collections.Generic;
using Ixlerio.__xxx__x_x___xxx___x__x_.__xxx;

namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x._xxx_____x__x___xx___xx_
{
	/// <summary>
	/// Move cell left action
	/// </summary>
	[______x_x__xxx___xxx__x_("NotesTable.MoveCellLeft")]
	public class __xx_xx_x___x_xx__xx__ : __x_x____xxxx____xx__x_
	{
		#region _x_x_xxxx__xxxxx_____x Members

		public override bool _x_x_xxxx__xxxxx_____x(_xxx_x___x_x_x_x_x____ __xx_xx_xxxx_xx__xx__xxx)
		{
			// A false base check ends the test before any position lookup is made.
			if (!base._x_x_xxxx__xxxxx_____x(__xx_xx_xxxx_xx__xx__xxx))
				return false;
			
			int
				EditorRow,
				EditorColumn,
				RowBegin,
				ColumnBegin;

			
			// Fills all four out values for the current item. Only EditorRow is used in this
			// method.
			_xx_xxxx_xxxxxxxx__xxx_._xxxx___xx_xxxxxx_xxx_x_._x_xxx__xxxx_xxx_x_x__( 
				_xx_xxxx_xxxxxxxx__xxx_._xxxx___xx_xxxxxx_xxx_x_._____x_xxx__x_x_x_xxx__x._x___x__xx__x_x_x_____xx, 
				_xx_xxxx_xxxxxxxx__xxx_._xxxx___xx_xxxxxx_xxx_x_._____x_xxx__x_x_x_xxx__x.______xx_x__x_xx___xx___,
				out EditorRow, 
				out EditorColumn, 
				out RowBegin, 
				out ColumnBegin);


			// This is true only when EditorRow is 2 or more, so 1 gives false and 3 gives true.
			bool CellIsRowSelected = EditorRow > 1 && EditorRow != -1;

			// ReSharper disable once SuspiciousTypeConversion.Global
			System.Collections.Generic.List<int> columnIndexList = _xxxx___x__x____x____xx( 
				_xx_xxxx_xxxxxxxx__xxx_._xxxx___xx_xxxxxx_xxx_x_._____x_xxx__x_x_x_xxx__x._x___x__xx__x_x_x_____xx._xxxx__x_x_____x____xx_);
			
			// With fewer than three entries there is no third entry to read, so the action reports
			// unavailable instead of throwing.
			if (columnIndexList.Count < 3)
				return false;

			int columnIndex = columnIndexList[2];

			// Available when either _x__x__xxxx_x_x__xxxx___ or CellIsRowSelected holds and
			// _____xxxx_x_xx_x____x_x is not below columnIndex. With a columnIndex of 4, a value
			// of 3 gives false and 4 gives true. The single | evaluates both operands.
			return 
				((_x__x__xxxx_x_x__xxxx___ | CellIsRowSelected) 
						&& !
						(_xx_xxxx_xxxxxxxx__xxx_._xxxx___xx_xxxxxx_xxx_x_._____x_xxx__x_x_x_xxx__x._x___x__xx__x_x_x_____xx._____xxxx_x_xx_x____x_x < columnIndex)
			 );
		}

		#endregion

		#region _xx_____xx__xxx_xxxx_x Members

		public override string _xx_____xx__xxx_xxxx_x
		{
			get
			{
				return base._xx_____xx__xxx_xxxx_x + Decode( "<ìâ÷óÏÏ", "K4E¹\u008Am");
			}
		}

		#endregion


		#region ___x__xx__x___x____xx__x Members

		public override void ___xx__xxxxx__x_x____x__(__xxxx_x_x__x___xxxxxxxx _x______xx_x_x____x__x_, bool __x____xxx__xx_x__x__x)
		{
			// Used only for its column count in the test below.
			var desk = _xx_xxxx_xxxxxxxx__xxx_.
				_xxxx___xx_xxxxxx_xxx_x_.__x_x_x__xxxxxx_xx_x___( 
				_xx_xxxx_xxxxxxxx__xxx_._xxxx___xx_xxxxxx_xxx_x_._____x_xxx__x_x_x_xxx__x._x___x__xx__x_x_x_____xx._xxxx__x_x_____x____xx_);
 
			int EditorRow, EditorColumn, RowBegin, ColumnBegin;

			_xx_xxxx_xxxxxxxx__xxx_._xxxx___xx_xxxxxx_xxx_x_._x_xxx__xxxx_xxx_x_x__( 
				_xx_xxxx_xxxxxxxx__xxx_._xxxx___xx_xxxxxx_xxx_x_._____x_xxx__x_x_x_xxx__x._x___x__xx__x_x_x_____xx, 
				_xx_xxxx_xxxxxxxx__xxx_._xxxx___xx_xxxxxx_xxx_x_._____x_xxx__x_x_x_xxx__x.______xx_x__x_xx___xx___, out EditorRow, out EditorColumn, out RowBegin, out ColumnBegin);


			// This branch is taken when EditorRow equals RowBegin and ColumnBegin is the last
			// column index, for example 4 with a column count of 5. Its call replaces the other
			// call rather than preceding it.
			if (EditorRow == RowBegin && ColumnBegin == desk._____x___xxx_x_xxx_xx - 1)
			{
				_x______xx_x_x____x__x_._x_xxxxxxxx_xxx_xx_.__x_x___xx___x_xx__xxx_( _x______xx_x_x____x__x_._x_xxxxxxxx_xxx_xx_._____x_xxx__x_x_x_xxx__x._x___x__xx__x_x_x_____xx);
				return;
			}

			// Every other position reaches this call.
			_x______xx_x_x____x__x_._x_xxxxxxxx_xxx_xx_._x___xxx_xx_x_xx_xx__x( _x______xx_x_x____x__x_._x_xxxxxxxx_xxx_xx_._____x_xxx__x_x_x_xxx__x._x___x__xx__x_x_x_____xx);
		}



		/// <summary>
		/// XOR with (seed + i * 7) % 255, where seed comes from the first four key characters; a
		/// shorter key throws.
		/// </summary>
		private static string Decode( string text , string key) 
			{char seed = (char)(key[0] + key[1] + key[2] + key[3]);char[] chars = text.ToCharArray();for (int index = 0; index < chars.Length; index++){chars[index] = (char)(chars[index] ^ ( seed + index * 7) % 255);}return new string(chars);}


		#endregion
	}
}
