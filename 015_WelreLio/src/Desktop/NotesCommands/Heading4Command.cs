/*
 * Sets the paragraph style to Heading4 through the notes editor, and builds the tooltip by
 * XOR-decoding a string with a key.
 */
using Xwt;
using WelreLio.Commands;

namespace WelreLio.Desktop.NotesCommands
{
	[Command("Notes.Heading4")]
	public class Heading4Command : EditorCommand
	{
		public override void Execute(NotesEditorContext context)
		{
			context.Editor.SetParagraphStyle(Ixlerio.ParagraphStyle.Heading4);
		}

		public override string ToolTip
		{
			get
			{
				return Decode("J\u007fzsDBW\u0014\u000f';3.J#\u0017\u0018äîàò¨áÃßÜÖ¨ª", "Ò\u008c;nqÜÌ§E!\u000E");
			}
		}

		private static string Decode(string encoded, string key)
		{
			// Sums the key's first four characters into a char seed; the key's remaining
			// characters are ignored.
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = encoded.ToCharArray();
			for (int index = 0; index < array.Length; index++)
			{
				// Each position uses mask (seed + 7 × index) % 255, so with seed 300 the masks run
				// 45, 52, 59 and wrap past 254.
				array[index] = (char)(array[index] ^ (seed + index * 7) % 255);
			}
			return new string(array);
		}
	}
}
