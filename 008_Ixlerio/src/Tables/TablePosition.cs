/*
 * Immutable value type that pairs a row and column with an index, all set only by the constructor.
 * Equality compares all three, while the text form shows only row and column.
 */
namespace Ixlerio.Tables
{
	public struct TablePosition
	{
		public int Row
		{
			get;
			private set;
		}

		public int Column
		{
			get;
			private set;
		}

		public int Index
		{
			get;
			private set;
		}

		public TablePosition(int row, int column, int index)
		{
			Row = row;
			Column = column;
			Index = index;
		}

		/// <summary>
		/// Both operators use the default struct Equals, which compares Row, Column and Index
		/// together.
		/// </summary>
		public static bool operator ==(TablePosition left, TablePosition right)
		{
			return left.Equals(right);
		}

		public static bool operator !=(TablePosition left, TablePosition right)
		{
			return !left.Equals(right);
		}

		/// <summary>
		/// Index is not part of the text, so positions that differ only by Index print the same.
		/// </summary>
		public override string ToString()
		{
			return Decode("ø", "©GO\u0090WÞ\u00993") + $"{Row}" + Decode("\u0087\u0092", "í\u0083ñH\u0087ª") + $"{Column}" + Decode("Z", "");
		}

		private static string Decode(string text, string key)
		{
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ ((c + i * 7) % 255));
			}
			return new string(array);
		}
	}
}
