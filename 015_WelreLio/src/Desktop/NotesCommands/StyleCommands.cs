/*
 * Each class binds one command id to an action on the notes editor taken from the supplied
 * context. The paragraph-style commands pass a ParagraphStyle value to SetParagraphStyle. The
 * outline commands expand or collapse paragraphs found from the caret, the selection or the whole
 * document. Three toplevel-style commands do nothing when executed and report that they are
 * neither in menus nor on shortcuts. Several classes build Description on every read by running
 * their own private copy of the same Decode routine over string literals.
 */
using Ixlerio;
using WelreLio.Desktop.NotesCommands;
using WelreLio.Commands;

namespace WelreLio.Desktop.NotesCommands
{
	[Command("Notes.NotesStyle")]
	public class NotesStyleCommand : NotesCommand
	{
		public override void Execute(NotesCommandContext context)
		{
			// Opens the style editor and ignores the context entirely.
			StyleEditor.Open();
		}
	}

	[Command("Notes.ToplevelStyleLabel")]
	public class ToplevelStyleLabelCommand : NotesCommand
	{
		/// <summary>
		/// Execute is empty; the command exists only under its id, and the two overrides below keep
		/// it out of menus and report no shortcut.
		/// </summary>
		public override void Execute(NotesCommandContext context)
		{
		}

		public override bool AppearsInMenu
		{
			get
			{
				return false;
			}
		}

		public override bool HasShortcut
		{
			get
			{
				return false;
			}
		}
	}

	[Command("Notes.ToplevelStyleDropdownJustButton")]
	public class ToplevelStyleDropdownButtonCommand : NotesCommand
	{
		/// <summary>
		/// Empty Execute with the same menu and shortcut overrides as ToplevelStyleLabelCommand.
		/// </summary>
		public override void Execute(NotesCommandContext context)
		{
		}

		public override bool AppearsInMenu
		{
			get
			{
				return false;
			}
		}

		public override bool HasShortcut
		{
			get
			{
				return false;
			}
		}
	}

	[Command("Notes.ToplevelStyleDropdown")]
	public class ToplevelStyleDropdownCommand : NotesCommand
	{
		/// <summary>
		/// Same pattern again: registered under its id, does nothing when run, and is hidden from
		/// menus and shortcuts.
		/// </summary>
		public override void Execute(NotesCommandContext context)
		{
		}

		public override bool AppearsInMenu
		{
			get
			{
				return false;
			}
		}

		public override bool HasShortcut
		{
			get
			{
				return false;
			}
		}
	}

	[Command("Notes.NormalParagraph")]
	public class NormalParagraphCommand : NotesCommand
	{
		public override void Execute(NotesCommandContext context)
		{
			// Which paragraphs change is decided inside SetParagraphStyle; this command only
			// chooses the style.
			context.Editor.SetParagraphStyle(ParagraphStyle.Normal);
		}

		/// <summary>
		/// Nothing is cached, so every read of Description runs Decode again over the concatenated
		/// literals.
		/// </summary>
		public override string Description
		{
			get
			{
				return Decode("ìÙÐ©ª¼½Î©" + "\u0081\u0081\u0099w%\\vRJOYl\"80?-" + "\u0007\u001D\u001C9ëçôþðÂ", "Eß×²Z$");
			}
		}

		/// <summary>
		/// The seed is the sum of the first four key characters cast to char, so the sum wraps
		/// modulo 65536 and any key characters after the fourth are ignored. The key must have at
		/// least four characters, or the indexing throws. Each character i is XORed with (seed +
		/// 7i) % 255, a mask in the range 0 to 254 that shifts with position. For example, with
		/// seed 300 the masks are 45, 52 and 59 for i = 0, 1 and 2. Because XOR undoes itself, the
		/// same routine turns text into its encoded form and back.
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

	[Command("Notes.Heading4")]
	public class Heading4Command : NotesCommand
	{
		public override void Execute(NotesCommandContext context)
		{
			context.Editor.SetParagraphStyle(ParagraphStyle.Heading4);
		}

		public override string Description
		{
			get
			{
				return Decode("", "YÄG" + "\u0088Lê³");
			}
		}

		/// <summary>
		/// This is a private copy of the routine in NormalParagraphCommand, so any change to the
		/// algorithm has to be repeated in every class that holds one.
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

	[Command("Notes.Heading3")]
	public class Heading3Command : NotesCommand
	{
		public override void Execute(NotesCommandContext context)
		{
			// Same pattern as the other paragraph styles, with Heading3.
			context.Editor.SetParagraphStyle(ParagraphStyle.Heading3);
		}

		public override string Description
		{
			get
			{
				return Decode("ÔñÈÁÒÔ¥æ" + "\u0081¹©\u0081\u0098Ü±dik\u007FsC\u0018p" + "P.#';;", "óÞ\u001D§^Â¬6\u001B¤Ó");
			}
		}

		private static string Decode(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			return new string(chars);
		}
	}

	[Command("Notes.Heading2")]
	public class Heading2Command : NotesCommand
	{
		public override void Execute(NotesCommandContext context)
		{
			context.Editor.SetParagraphStyle(ParagraphStyle.Heading2);
		}

		public override string Description
		{
			get
			{
				return Decode("", "²1r" + "\u000C²=û:");
			}
		}

		private static string Decode(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			return new string(chars);
		}
	}

	[Command("Notes.Heading1")]
	public class Heading1Command : NotesCommand
	{
		public override void Execute(NotesCommandContext context)
		{
			context.Editor.SetParagraphStyle(ParagraphStyle.Heading1);
		}

		public override string Description
		{
			get
			{
				return Decode("ãÈÃØÝ" + "\u00AD®ÿ\u0096°\u0092\u0088\u0087ÕKop|vHJ\u0005y+'4" + ">0\u0002", "-\u009DäðÚu");
			}
		}

		private static string Decode(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			return new string(chars);
		}
	}

	[Command("Notes.Subtitle")]
	public class SubtitleCommand : NotesCommand
	{
		public override void Execute(NotesCommandContext context)
		{
			// Subtitle is a separate ParagraphStyle value, not one of the heading levels.
			context.Editor.SetParagraphStyle(ParagraphStyle.Subtitle);
		}

		public override string Description
		{
			get
			{
				return Decode("\u009B°\u008B\u0080\u0095\u0095g$_wkC^\u001Ah7+$>*" + "\t\t1\u0013ïìæøú", ";\u0010g&i]");
			}
		}

		private static string Decode(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			return new string(chars);
		}
	}

	[Command("Notes.Title")]
	public class TitleCommand : NotesCommand
	{
		public override void Execute(NotesCommandContext context)
		{
			context.Editor.SetParagraphStyle(ParagraphStyle.Title);
		}

		public override string Description
		{
			get
			{
				return Decode("@e|u~HI\u001Au-=5$p1" + "\u0005\u0007\u0016äÊæøùÍÅÕ", "ÕäsÔµf");
			}
		}

		private static string Decode(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			return new string(chars);
		}
	}

	[Command("Notes.CodeParagraph")]
	public class CodeParagraphCommand : NotesCommand
	{
		public override void Execute(NotesCommandContext context)
		{
			// This is the paragraph-level code style, which differs from the inline TextStyle.Code
			// used by CodeCommand.
			context.Editor.SetParagraphStyle(ParagraphStyle.Code);
		}

		public override string Description
		{
			get
			{
				return Decode("", "");
			}
		}

		private static string Decode(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			return new string(chars);
		}
	}

	[Command("Notes.ExpandCollapseToggle")]
	public class ExpandCollapseToggleCommand : NotesCommand
	{
		/// <summary>
		/// This reads CurrentContext and not the parameter. It reports whether the caret's
		/// paragraph is expanded in the editor's outline, so the toggle state follows the caret.
		/// </summary>
		public override bool IsToggled(CommandParameter parameter)
		{
			return CurrentContext.Editor.Outline.IsExpanded(CurrentContext.Editor.Selection.Caret.Paragraph);
		}

		public override void Execute(NotesCommandContext context)
		{
			// The caret's paragraph is the target, which matches the paragraph that IsToggled
			// checks.
			context.Editor.ToggleExpanded(context.Editor.Selection.Caret.Paragraph, true);
		}
	}

	[Command("Notes.ExpandAll")]
	public class ExpandAllCommand : NotesCommand
	{
		public override void Execute(NotesCommandContext context)
		{
			// This works on the whole context document, not on the selection.
			context.Editor.ExpandAll(context.Document);
		}
	}

	[Command("Notes.CollapseAll")]
	public class CollapseAllCommand : NotesCommand
	{
		public override void Execute(NotesCommandContext context)
		{
			context.Editor.CollapseAll(context.Document);
		}
	}

	[Command("Notes.ExpandHere")]
	public class ExpandHereCommand : NotesCommand
	{
		public override void Execute(NotesCommandContext context)
		{
			// ExpandHere and CollapseHere act only on the caret's paragraph and ignore the extent
			// of the selection.
			context.Editor.Expand(context.Editor.Selection.Caret.Paragraph);
		}
	}

	[Command("Notes.CollapseHere")]
	public class CollapseHereCommand : NotesCommand
	{
		public override void Execute(NotesCommandContext context)
		{
			context.Editor.Collapse(context.Editor.Selection.Caret.Paragraph);
		}
	}

	[Command("Notes.CollapseAllExceptHere")]
	public class CollapseAllExceptHereCommand : NotesCommand
	{
		public override void Execute(NotesCommandContext context)
		{
			// Both selection ends are passed, so CollapseAllExcept receives the start and end
			// paragraphs of a selection that spans several paragraphs, not just the caret.
			context.Editor.CollapseAllExcept(context.Editor.Selection.Start.Paragraph, context.Editor.Selection.End.Paragraph);
		}
	}
}
