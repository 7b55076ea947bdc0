/*
 * Sets the paragraph style to Subtitle through the notes editor, and builds the tooltip with a
 * private XOR decoder.
 */
using Xwt;
using WelreLio.Commands;

namespace WelreLio.Desktop.NotesCommands
{
	[Command("Notes.Subtitle")]
	public class SubtitleCommand : EditorCommand
	{
		public override void Execute(NotesEditorContext context)
		{
			context.Editor.SetParagraphStyle(Ixlerio.ParagraphStyle.Subtitle);
		}

		public override string ToolTip
		{
			get
			{
				return Decode("", "îýq\u0084\u000c");
			}
		}

		private static string Decode(string encoded, string key)
		{
			// The seed is the char sum of the key's first four characters.
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = encoded.ToCharArray();
			for (int index = 0; index < array.Length; index++)
			{
				// The mask is (seed + 7 × index) % 255, because % binds before ^; seed 300 yields
				// 45, 52, 59 for indexes 0 to 2.
				array[index] = (char)(array[index] ^ (seed + index * 7) % 255);
			}
			return new string(array);
		}
	}
}
