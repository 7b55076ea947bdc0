/*
 * Applies a list of position-based text edits to a string in list order. After each edit, every
 * later edit that starts strictly after it is moved by that edit's net change in length, so all
 * positions can be given against the original text. Each edit's stored Position is changed in
 * place as this happens.
 */
using System.Collections.Generic;
using System.Text;

namespace Ixlerio._____xxxxx_xxx_x__xx_xxx
{
	public class TextEdit
	{
		public TextEdit(int position, int length, string replacement)
		{
			this.Position = position;
			this.Length = length;
			this.Replacement = replacement;
		}
		/// <summary>
		/// Net change is replacement length (null counts as 0) minus removed length. For example,
		/// an earlier edit at 2 that replaces 3 characters with "xy" gives -1, so an edit at 10
		/// moves to 9.
		/// </summary>
		public void ShiftAfter(TextEdit previous)
		{
			if (this.Position > previous.Position)
			{
				this.Position += (previous.Replacement == null ? 0 : previous.Replacement.Length) - previous.Length;
			}
		}
		public static string ApplyAll(string text, List<TextEdit> edits)
		{
			StringBuilder stringBuilder = new StringBuilder(text);
			for (int i = 0; i < edits.Count; i++)
			{
				TextEdit edit = edits[i];
				if (edit.Length > 0)
				{
					stringBuilder.Remove(edit.Position, edit.Length);
				}
				if (!string.IsNullOrEmpty(edit.Replacement))
				{
					stringBuilder.Insert(edit.Position, edit.Replacement);
				}
				// Only later edits are shifted.
				for (int j = i + 1; j < edits.Count; j++)
				{
					edits[j].ShiftAfter(edit);
				}
			}
			return stringBuilder.ToString();
		}

		public int Position;

		public int Length;

		public string Replacement;
	}
}
