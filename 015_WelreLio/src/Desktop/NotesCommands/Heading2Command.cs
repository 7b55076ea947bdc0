/*
 * Sets the paragraph style to Heading2 through the notes editor, and builds the tooltip by
 * XOR-decoding a string with a key.
 */
using Xwt;
using WelreLio.Commands;

namespace WelreLio.Desktop.NotesCommands
{
	[Command("Notes.Heading2")]
	public class Heading2Command : EditorCommand
	{
		public override void Execute(NotesEditorContext context)
		{
			context.Editor.SetParagraphStyle(Ixlerio.ParagraphStyle.Heading2);
		}

		public override string ToolTip
		{
			get
			{
				return Decode("³\u0098\u0093klz\u007F\u000Cg_C[6b\u001B?\0\u000C\u0006\u0018\u001A¶Éû÷ÄÎÀÒ", "9º£YF¼4\t\u0083hY");
			}
		}

		private static string Decode(string encoded, string key)
		{
			// Only the key's first four characters count, summed into one char seed.
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = encoded.ToCharArray();
			for (int index = 0; index < array.Length; index++)
			{
				// The mask per position is (seed + 7 × index) % 255, from 0 to 254; with seed 300,
				// index 1 gives 307 % 255 = 52.
				array[index] = (char)(array[index] ^ (seed + index * 7) % 255);
			}
			return new string(array);
		}
	}
}
