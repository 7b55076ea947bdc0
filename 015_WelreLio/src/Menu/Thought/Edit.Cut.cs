/*
 * Cut sends the cut to whichever editor holds focus. CanUse checks targets in a fixed order: the
 * selected shape outside edit mode, then the text selection, the notes panel editor, the active
 * editor window, and the selected shape again. It returns the first match's CanCut and stays
 * enabled when unfocused or nothing matches. The label and description switch to text-specific
 * resources only in text selection mode, depending on whether any text is selected. OnExecute lets
 * the workspace text editor try first, then falls back to the application clipboard handler.
 */
using WelreLio.Core;

namespace WelreLio.Menus.Thought
{
	[Menu("Edit.Cut")]
	public class CutMenu : BrainCommandHandlerBase
	{
		public override bool CanUse(ThoughtSelectionContext a)
		{
			if (IsEditorFocused)
			{
				if (!IsInEditMode)
				{
                    // Outside edit mode, only a selected shape can be cut: it must exist, be
                    // cuttable and have its editor report CanCut.
                    return Workspace.SelectedShape != null && Workspace.SelectedShape.IsCuttable && Workspace.SelectedShape.Editor.Commands.CanCut;
				}
				if (EditorState.IsTextSelectionMode)
					return Workspace.TextEditor.TextView.Commands.CanCut;
				if (Workspace.NotesPanel != null && Workspace.NotesPanel.Editor.IsFocused)
					return Workspace.NotesPanel.Editor.View.Commands.CanCut;
				// Checked after the notes panel, so a focused notes editor takes precedence over
				// the editor window.
				if (EditorWindow.Active != null && EditorWindow.Active.HasFocus)
				{
					EditorWindow editorWindow = EditorWindow.Active;
					// Either a cuttable text selection or a cuttable selected item enables the
					// command.
					return editorWindow.IsTextSelected && editorWindow.CanCutText || editorWindow.IsItemSelected && editorWindow.CanCutItem;
				}
				if (Workspace.SelectedShape != null && Workspace.SelectedShape.IsCuttable)
					return Workspace.SelectedShape.Editor.Commands.CanCut;
			}
			// Reached when the editor is unfocused, or in edit mode with no matching target;
			// ClipboardHandler then decides on execute.
			return true;
		}

		public override string GetDescription(ThoughtSelectionContext mi)
		{
			if (EditorState.IsTextSelectionMode)
			{
				// Null or empty selected text falls through to the second resource.
				if (IsEditorFocused && !string.IsNullOrEmpty(Workspace.TextEditor.SelectedText))
				{
                    return Bundle.GetString(DecodeString("°\u0095odqyz\u000BmGN +';8\n\u001F\\:õóÏáèÂÉÙÕÚ¨¹", "!\u009CêKÒh"), 1, false);
				}
                return Bundle.GetString(DecodeString("j_ZS$\"7t$\u000C\u0006\u0002SÇþæßÒÈÃûÓ·¯", ""), 1, false);
			}
			return base.GetDescription(mi);
		}

		public override string GetLabel(ThoughtSelectionContext mi)
		{
			if (EditorState.IsTextSelectionMode)
			{
				if (IsEditorFocused && !string.IsNullOrEmpty(Workspace.TextEditor.SelectedText))
				{
                    return Bundle.GetString(DecodeString("\rTP† - 2>ríüüÞàÈÆÎ“ö", ")\u00A0\u0015õåEQ±ô"), 0, false);
				}
                return Bundle.GetString(DecodeString("ÍúñÎËßÜ\u0091\u0083©½¯Ìª\u0085\u0083¸tbyUM]U", "þ\u0013?=\u001F\u000BðÞ"), 0, false);
			}
			return base.GetLabel(mi);
		}

		private static string DecodeString(string text, string key)
		{
			char seed = (char) ((int) key[0] + ((int) key[1] + ((int) key[2] + (int) key[3])));
			var charArray = text.ToCharArray();
			for (var index = 0; index < charArray.Length; ++index)
				charArray[index] = (char) ((uint) charArray[index] ^ ((uint) seed + (uint) index * 7U) % (uint) byte.MaxValue);
			return new string(charArray);
		}

		protected override void OnExecute(ThoughtSelectionContext mi)
		{
            // If not focused, not editing text, or TryCut returns false, the cut goes to the
            // clipboard handler; short-circuiting means TryCut only runs while editing text with
            // focus.
            if (IsEditorFocused && Workspace.IsEditingText && Workspace.TextEditor.TryCut())
                return;
            BrainAPP.ClipboardHandler.Cut();
		}

		/// <summary>
		/// Cut is a plain action and never shows a check state.
		/// </summary>
		public override bool IsCheckable
		{
			get
			{
				return false;
			}
		}
	}
}
