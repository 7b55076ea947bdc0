/*
 * Sets the caret's paragraph style to Heading1 through the notes editor, and builds the tooltip
 * with a private XOR decoder.
 */
using Xwt;
using WelreLio.Commands;

namespace WelreLio.Desktop.NotesCommands
{
	[Command("Notes.Heading1")]
	public class Heading1Command : EditorCommand
	{
		public override void Execute(NotesEditorContext context)
		{
			context.Editor.SetParagraphStyle(Ixlerio.ParagraphStyle.Heading1);
		}

		public override string ToolTip
		{
			get
			{
				return Decode("6\u0013îçðöû\u0088ãÛÏ§ºþ\u009F»\u0084\u0088\u009A\u0094e8R~pAE]]", "");
			}
		}

		private static string Decode(string encoded, string key)
		{
			// The seed is the sum of the key's first four characters, cast to char.
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = encoded.ToCharArray();
			for (int index = 0; index < array.Length; index++)
			{
				// % binds tighter than ^, so the mask is (seed + 7 × index) % 255; seed 300 gives
				// masks 45, 52 and 59 for indexes 0 to 2.
				array[index] = (char)(array[index] ^ (seed + index * 7) % 255);
			}
			return new string(array);
		}
	}
}
