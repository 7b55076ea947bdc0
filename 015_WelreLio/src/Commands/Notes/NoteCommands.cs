/*
 * Defines simple note commands, each registered under an identifier by the Command attribute. Each
 * Execute forwards to the NoteContext or its editor. The base class chosen for each command
 * differs between editing, viewing and general note commands.
 */
using System;
using System.Collections.Generic;

namespace WelreLio.Commands.Notes
{
	[Command("Notes.InsertImage")]
	public class InsertImageCommand : NoteEditCommand
	{
		public override void Execute(NoteContext context)
		{
			context.InsertImage();
		}
	}

	[Command("Notes.InsertTOC")]
	public class InsertTocCommand : NoteEditCommand
	{
		public override void Execute(NoteContext context)
		{
			context.InsertTableOfContents();
		}
	}

	[Command("Notes.FindReplace")]
	public class FindReplaceCommand : NoteCommand
	{
		public override void Execute(NoteContext context)
		{
			context.Editor.ShowFindReplace();
		}
	}

	[Command("Notes.FindNext")]
	public class FindNextCommand : NoteCommand
	{
		/// <summary>
		/// The same editor method serves find-next and find-previous, and the boolean argument is
		/// the only difference. ReplaceNext is paired the same way.
		/// </summary>
		public override void Execute(NoteContext context)
		{
			context.Editor.FindNext(true);
		}
	}

	[Command("Notes.FindPrevious")]
	public class FindPreviousCommand : NoteCommand
	{
		public override void Execute(NoteContext context)
		{
			context.Editor.FindNext(false);
		}
	}

	[Command("Notes.ReplaceNext")]
	public class ReplaceNextCommand : NoteCommand
	{
		public override void Execute(NoteContext context)
		{
			context.Editor.ReplaceNext(true);
		}
	}

	[Command("Notes.ReplacePrevious")]
	public class ReplacePreviousCommand : NoteCommand
	{
		public override void Execute(NoteContext context)
		{
			context.Editor.ReplaceNext(false);
		}
	}

	[Command("Notes.ToggleShowWordCount")]
	public class ToggleShowWordCountCommand : NoteCommand
	{
		public override void Execute(NoteContext context)
		{
			context.Editor.ToggleShowWordCount();
		}

		/// <summary>
		/// The checked state comes from the stored setting rather than from the editor.
		/// </summary>
		public override bool IsChecked(CommandQuery query)
		{
			return BrainApp.Settings.ShowWordCount;
		}
	}

	[Command("Notes.OpenInBrowser")]
	public class OpenInBrowserCommand : NoteViewCommand
	{
		public override void Execute(NoteContext context)
		{
			// Commits pending edits first, so the browser and document outputs include text still
			// open in the editor.
			context.CommitEdits(false);
			context.OpenInBrowser();
		}
	}

	[Command("Notes.CreateDocument")]
	public class CreateDocumentCommand : NoteCommand
	{
		public override void Execute(NoteContext context)
		{
			context.CommitEdits(false);
			// The operation takes a list, and here it is given only the current thought's id.
			List<Guid> thoughtIds = new List<Guid>();
			thoughtIds.Add(context.ThoughtId);
			CreateDocumentOperation operation = new CreateDocumentOperation(Workspace.Brain, thoughtIds, Workspace.Preferences.GetDocumentFormat());
			operation.Run(Workspace.MainWindow);
		}
	}

	[Command("Notes.Print")]
	public class PrintCommand : NoteCommand
	{
		public override void Execute(NoteContext context)
		{
			context.Print();
		}
	}

	[Command("Notes.MarkdownReference")]
	public class MarkdownReferenceCommand : NoteCommand
	{
		public override void Execute(NoteContext context)
		{
			WebLauncher.OpenUrl(Decode("", ""), true);
		}

		/// <summary>
		/// A copy of the character XOR routine in AiNoteCommand, used for the reference link.
		/// </summary>
		private static string Decode(string encoded, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] letters = encoded.ToCharArray();
			for (int index = 0; index < letters.Length; index++)
			{
				letters[index] = (char)(letters[index] ^ (seed + index * 7) % 255);
			}
			return new string(letters);
		}
	}
}
