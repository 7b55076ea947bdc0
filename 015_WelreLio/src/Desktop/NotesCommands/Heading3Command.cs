/*
 * Sets the paragraph style to Heading3 through the notes editor, and builds the tooltip by
 * XOR-decoding a string with a key.
 */
using Xwt;
using WelreLio.Commands;

namespace WelreLio.Desktop.NotesCommands
{
	[Command("Notes.Heading3")]
	public class Heading3Command : EditorCommand
	{
		public override void Execute(NotesEditorContext context)
		{
			context.Editor.SetParagraphStyle(Ixlerio.ParagraphStyle.Heading3);
		}

		public override string ToolTip
		{
			get
			{
				return Decode("=êáþûÏÌ\u0081øÒ°®¡÷¨\u0082\u008f\u0091\u0095jl![IIJ\\R$", "¸VU\u001AW¢k|\u0003T");
			}
		}

		private static string Decode(string encoded, string key)
		{
			// The seed adds only the key's first four characters and keeps the result as a char.
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = encoded.ToCharArray();
			for (int index = 0; index < array.Length; index++)
			{
				// Because % binds before ^, each character is XORed with (seed + 7 × index) % 255;
				// seed 300 at index 2 gives 314 % 255 = 59.
				array[index] = (char)(array[index] ^ (seed + index * 7) % 255);
			}
			return new string(array);
		}
	}
}
