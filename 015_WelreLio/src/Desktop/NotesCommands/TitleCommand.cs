/*
 * Sets the paragraph style to Title through the notes editor, and builds the tooltip by
 * XOR-decoding a string with a key.
 */
using Xwt;
using WelreLio.Commands;

namespace WelreLio.Desktop.NotesCommands
{
	[Command("Notes.Title")]
	public class TitleCommand : EditorCommand
	{
		public override void Execute(NotesEditorContext context)
		{
			context.Editor.SetParagraphStyle(Ixlerio.ParagraphStyle.Title);
		}

		public override string ToolTip
		{
			get
			{
				return Decode("ìÙÐ©ª¼½Î©\u0081\u0081\u0099w%FpTKKwU-.868", "öµ²PZ\u001D×ÁPÃVË");
			}
		}

		private static string Decode(string encoded, string key)
		{
			// Adds only the key's first four characters into the char seed.
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = encoded.ToCharArray();
			for (int index = 0; index < array.Length; index++)
			{
				// Each character is XORed with (seed + 7 × index) % 255, ranging 0 to 254; with
				// seed 300, index 2 gives 314 % 255 = 59.
				array[index] = (char)(array[index] ^ (seed + index * 7) % 255);
			}
			return new string(array);
		}
	}
}
