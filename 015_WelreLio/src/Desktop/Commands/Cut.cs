/*
 * Routes Cut to whichever text surface has focus in the main window. IsEnabled checks focus in a
 * fixed priority: the thought text editor, the search box, the find dialog, then the note editor.
 * When the plex itself is unfocused, only the note editor counts. GetTitle and GetDescription
 * substitute editing-specific text only while a thought is being edited, and the text differs
 * depending on whether a selection exists. OnExecute tries the plex text editor first and falls
 * back to the main window.
 */
namespace WelreLio.Desktop.Commands
{
	[CommandId("Edit.Cut")]
	public class Cut : Command
	{
		public override bool IsEnabled(CommandContext context)
		{
			if (Command.IsMainWindowActive)
			{
				if (!Command.IsPlexFocused)
				{
					// With the plex unfocused, a missing or unfocused note editor disables the
					// command rather than reaching the final return true.
					return Command.ActivePlex.NoteEditor != null && Command.ActivePlex.NoteEditor.HasFocus && Command.ActivePlex.NoteEditor.Actions.Clipboard.CanCut;
				}
				else if (ThoughtTextEditor.IsEditing)
				{
					return Command.ActivePlex.TextEditor.EditActions.Clipboard.CanCut;
				}
				else if (Command.ActivePlex.SearchBox != null && Command.ActivePlex.SearchBox.Field.IsFocused)
				{
					return Command.ActivePlex.SearchBox.Field.Commands.Clipboard.CanCut;
				}
				else if (FindDialog.Instance != null && FindDialog.Instance.HasFocus)
				{
					FindDialog dialog = FindDialog.Instance;
					// && binds tighter than ||, so each field counts only when it is both focused
					// and holding a selection.
					return dialog.IsSearchFieldFocused && dialog.HasSearchSelection || dialog.IsReplaceFieldFocused && dialog.HasReplaceSelection;
				}
				else if (Command.ActivePlex.NoteEditor != null && Command.ActivePlex.NoteEditor.HasFocus)
				{
					return Command.ActivePlex.NoteEditor.Actions.Clipboard.CanCut;
				}
			}

			// Reached when the main window is inactive or no focused surface matched, leaving the
			// main window to decide.
			return true;
		}

		public override string GetTitle(CommandContext context)
		{
			if (ThoughtTextEditor.IsEditing)
			{
				// Short-circuiting means ActivePlex is read only while the main window is active.
				if (Command.IsMainWindowActive && !string.IsNullOrEmpty(Command.ActivePlex.TextEditor.SelectedText))
				{
					return Localizer.GetText(Decode(";\u0010ëàõõÆ\u0087ñÃÊ¤¯»·\u0084\u0086\u009BØ¾pxRnUIL^P!%&", "\u0007Ûv\u001FG¸h¾=2"), 0, false);
				}
				else
				{
					return Localizer.GetText(Decode("\u0003(#8=\r\u000E_=\u001BïùºØ×ÝöÅÑ¨\u0082¼®\u0084", "\u001E¼!Dv"), 0, false);
				}
			}

			return base.GetTitle(context);
		}

		public override string GetDescription(CommandContext context)
		{
			if (ThoughtTextEditor.IsEditing)
			{
				if (Command.IsMainWindowActive && !string.IsNullOrEmpty(Command.ActivePlex.TextEditor.SelectedText))
				{
					// Descriptions use index 1 of the entry, titles index 0.
					return Localizer.GetText(Decode("!\u0006\u001D\u001A\u001Fëè½ÛÕÜÎÕÕ©®¼\u00ADÎ¤\u009B\u0081½p\u007FszHJK[H", "ÓãÖÓ\u007Fm~ë"), 1, false);
				}
				else
				{
					return Localizer.GetText(Decode("pU,%.89J.\u0016\u0010ô©ÍàèåØÞÕñ©¹±", "Ü\u0084èè\u009A_+º²\u001B"), 1, false);
				}
			}

			return base.GetDescription(context);
		}

		protected override void OnExecute(CommandContext context)
		{
			// Falls through to the main window when no text editing is active or the editor's
			// Cut() returns false.
			if (Command.IsMainWindowActive && Command.ActivePlex.IsTextEditing && Command.ActivePlex.TextEditor.Cut())
			{
				return;
			}
			
			DesktopApp.MainWindow.Cut();
		}

		public override bool RepeatsOnHold
		{
			get
			{
				return false;
			}
		}

		private static string Decode(string text, string key)
		{
			char c = ((char)(key[0] + key[1] + key[2] + key[3]));
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ (((c + i * 7) % 255)));
			}

			return new string(array);
		}
	}
}
