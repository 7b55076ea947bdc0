/*
 * Sets the paragraph style through the editor, and expands or collapses outline paragraphs around
 * the caret, the selection or the whole document. Each style command builds its Description on
 * every read by passing a fixed text and key to its own private Decode, and all copies of Decode
 * run the same XOR scheme. The outline commands that act locally read the caret paragraph or the
 * selection's start and end paragraphs from context.Editor.Selection, so they act on wherever the
 * cursor is when they run.
 */
namespace WelreLio.Desktop.NoteEditing
{
	using Ixlerio;
	using CalsaVia;

	[CommandId("Notes.Heading3")]
	public class Heading3Command : NoteCommand
	{
		public override void Execute(
			CommandContext context)
		{
			// Paragraph styles are set as a whole on the paragraph, unlike the inline toggles,
			// which flip one style at a time.
			context.Editor.SetParagraphStyle(
				ParagraphStyle.Heading3);
		}

		public override string Description
		{
			get
			{
				// Decode runs again on every read of Description, because the result is not
				// cached.
				return Decode("", "l(æ^\u0002\u0093");
			}
		}

		/// <summary>
		/// Builds a string by XOR. The seed is the sum of the key's first four chars, truncated to
		/// 16 bits by the char cast. Each char i is XORed with (seed + 7 * i) % 255, because %
		/// binds tighter than ^. With a seed of 100, for example, the masks for i = 0, 1 and 2 are
		/// 100, 107 and 114.
		/// </summary>
		private static string Decode(string text, string key)
		{
			// Only key chars 0 to 3 feed the seed, so any later key chars have no effect, and the
			// key needs at least four chars.
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			return new string(chars);
		}
	}

	[CommandId("Notes.Heading2")]
	public class Heading2Command : NoteCommand
	{
		public override void Execute(
			CommandContext context)
		{
			context.Editor.SetParagraphStyle(
				ParagraphStyle.Heading2);
		}

		public override string Description
		{
			get
			{
				return Decode
					("eBYV#'4y\u0010\n\u0018\u0016\t¯Àê÷ùÍÅÕ\u008B\u0082®\u00A0±µ\u008D\u008D",
					"åLä\u000F\u008Dè{Áx");
			}
		}

		/// <summary>
		/// This is an identical copy of the Heading3 Decode with the same seed, step and modulus.
		/// </summary>
		private static string Decode(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			return new string(chars);
		}
	}


	[CommandId("Notes.Heading1")]
	public class Heading1Command : NoteCommand
	{
		public override void Execute(
			CommandContext context)
		{
			context.Editor.SetParagraphStyle(
				ParagraphStyle.Heading1);
		}

		public override string Description
		{
			get
			{
				return Decode
					("ÍúñÎËßÜ\u0091\u0088¢\u00A0¾\u0091Ç¸\u0092\u009Fbdz|\u0013kYYZ,\"4",
					"Ú´Ð.·Ì¤T");
			}
		}

		/// <summary>
		/// This copy of the shared XOR Decode is private to Heading1Command.
		/// </summary>
		private static string Decode(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			return new string(chars);
		}
	}

	[CommandId("Notes.Subtitle")]
	public class SubtitleCommand : NoteCommand
	{
		public override void Execute(
			CommandContext context)
		{
			context.Editor.SetParagraphStyle(
				ParagraphStyle.Subtitle);
		}

		public override string Description
		{
			get
			{
				return Decode
					("h]T-& 1r-\u0005\u0005\u001D\u000C¨ÞáùÖÀÄÛÛ\u0087¥½¾\u0088\u0086\u0088",
					"");
			}
		}

		/// <summary>
		/// This uses the same four-char-key XOR scheme as the other Decode copies.
		/// </summary>
		private static string Decode(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			return new string(chars);
		}
	}

	[CommandId("Notes.Title")]
	public class TitleCommand : NoteCommand
	{
		public override void Execute(
			CommandContext context)
		{
			context.Editor.SetParagraphStyle(
				ParagraphStyle.Title);
		}

		public override string Description
		{
			get
			{
				return Decode
					("| ...",
					"Ågs4\u009EÙ\u008Fv¾");
			}
		}

		/// <summary>
		/// The XOR scheme here matches the Heading3 Decode exactly.
		/// </summary>
		private static string Decode(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			return new string(chars);
		}
	}


	[CommandId("Notes.CodeParagraph")]
	public class CodeParagraphCommand : NoteCommand
	{
		public override void Execute(
			CommandContext context)
		{
			context.Editor.SetParagraphStyle(
				ParagraphStyle.Code);
		}

		public override string Description
		{
			get
			{
				return Decode("| ...",
					"x?*\u0082");
			}
		}

		/// <summary>
		/// This Decode copy takes its seed from the key's four chars.
		/// </summary>
		private static string Decode(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			return new string(chars);
		}
	}

	[CommandId("Notes.ExpandCollapseToggle")]
	public class ExpandCollapseToggleCommand : NoteCommand
	{
		/// <summary>
		/// The command is enabled only when the outline reports that the caret's paragraph can be
		/// toggled, and it reads CurrentContext rather than a passed-in context.
		/// </summary>
		public override bool IsEnabled(
			CommandQuery query)
		{
			return CurrentContext.Editor.Outline.CanToggle(
				CurrentContext.Editor.Selection.Caret.Paragraph);
		}

		public override void Execute(
			CommandContext context)
		{
			// The caret paragraph is checked in IsEnabled and then toggled here; the second
			// argument is always true.
			context.Editor.ToggleExpanded(
				 context.Editor.Selection.Caret.Paragraph, 
				true);
		}
	}


	[CommandId("Notes.ExpandAll")]
	public class ExpandAllCommand : NoteCommand
	{
		public override void Execute( 
			CommandContext context)
		{
			// These act on the whole document passed in the context, not on the caret position.
			context.Editor.ExpandAll(
				context.Document);
		}
	}

	[CommandId("Notes.CollapseAll")]
	public class CollapseAllCommand : NoteCommand
	{
		public override void Execute( 
			CommandContext context)
		{
			context.Editor.CollapseAll(
				context.Document);
		}
	}

	[CommandId("Notes.ExpandHere")]
	public class ExpandHereCommand : NoteCommand
	{
		public override void Execute( 
			CommandContext context)
		{
			// This expands only the paragraph under the caret.
			context.Editor.ExpandAt(
				context.Editor.Selection.Caret.Paragraph);
		}
	}

	[CommandId("Notes.CollapseHere")]
	public class CollapseHereCommand : NoteCommand
	{
		public override void Execute( 
			CommandContext context)
		{
			context.Editor.CollapseAt(
				context.Editor.Selection.Caret.Paragraph);
		}
	}

	[CommandId("Notes.CollapseAllExceptHere")]
	public class CollapseAllExceptHereCommand : NoteCommand
	{
		public override void Execute( 
			CommandContext context)
		{
			// The start and end paragraphs of the selection are passed together, so a selection
			// that spans several paragraphs gives the editor a range rather than a single point.
			context.Editor.CollapseAllExcept(
				context.Editor.Selection.Start.Paragraph,
				context.Editor.Selection.End.Paragraph);
		}
	}
}
