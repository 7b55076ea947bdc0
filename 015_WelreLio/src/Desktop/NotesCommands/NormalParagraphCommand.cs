/*
 * Resets the paragraph style to Normal through the notes editor, and builds the tooltip by
 * XOR-decoding a string with a key.
 */
using Xwt;
using WelreLio.Commands;

namespace WelreLio.Desktop.NotesCommands
{
	[Command("Notes.NormalParagraph")]
	public class NormalParagraphCommand : EditorCommand
	{
		public override void Execute(NotesEditorContext context)
		{
			context.Editor.SetParagraphStyle(Ixlerio.ParagraphStyle.Normal);
		}

		public override string ToolTip
		{
			get
			{
				return Decode("qV-*/;8M$\u001e\f\u001aõ£ÚôÐÄÑÛî¤¾²½\u0093\u0089\u009f\u009e¿lbwsOO", "Ir¯ÆU\u00192:ª");
			}
		}

		private static string Decode(string encoded, string key)
		{
			// The seed is the char sum of the key's first four characters; later key characters
			// are ignored.
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = encoded.ToCharArray();
			for (int index = 0; index < array.Length; index++)
			{
				// % binds tighter than ^, so the mask is (seed + 7 × index) % 255; seed 300 gives
				// 45 at index 0 and 52 at index 1.
				array[index] = (char)(array[index] ^ (seed + index * 7) % 255);
			}
			return new string(array);
		}
	}
}
