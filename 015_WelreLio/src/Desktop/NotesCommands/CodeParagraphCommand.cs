/*
 * Applies the Code paragraph style through the notes editor, and builds its tooltip with a private
 * XOR decoder.
 */
using Xwt;
using WelreLio.Commands;

namespace WelreLio.Desktop.NotesCommands
{
	[Command("Notes.CodeParagraph")]
	public class CodeParagraphCommand : EditorCommand
	{
		public override void Execute(NotesEditorContext context)
		{
			context.Editor.SetParagraphStyle(Ixlerio.ParagraphStyle.Code);
		}

		public override string ToolTip
		{
			get
			{
				return Decode("", "%±\u0086Ã+N÷M[\u0004");
			}
		}

		/// <summary>
		/// XORs each character with (seed + 7 × index) % 255, where seed is the sum of the key's
		/// first four characters.
		/// </summary>
		private static string Decode(string encoded, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = encoded.ToCharArray();
			for (int index = 0; index < array.Length; index++)
			{
				array[index] = (char)(array[index] ^ (seed + index * 7) % 255);
			}
			return new string(array);
		}
	}
}
