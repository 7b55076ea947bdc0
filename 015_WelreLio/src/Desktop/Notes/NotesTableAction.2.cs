/*
 * Base class for note table actions. Execute turns the action source into a context-menu flag and
 * calls Run with NoteView. The helpers read the caret, lines and header target from NotesContext.
 */
using System.Collections.Generic;
using System.Linq;

namespace WelreLio.Desktop.Notes
{
	public abstract class NotesTableAction : EditorAction
	{
		public abstract void Run(NotesView view, bool fromContextMenu);

		/// <summary>
		/// Null when no header menu or target exists. Subclasses treat a non-null value as a header
		/// click.
		/// </summary>
		internal Ixlerio.Tables.TableHeaderTarget HeaderTarget => NotesContext.TableHeaderMenu?.Target;

		/// <summary>
		/// True for a table's top line: a table line whose preceding line is not a table line.
		/// </summary>
		internal bool IsFirstTableLine(int line)
			=> NotesContext.Editor.Document.IsTableLine(line) && !NotesContext.Editor.Document.IsTableLine(line - 1);

		internal List<int> GetColumnSeparators(int line) => Ixlerio.TextModel.MarkdownTable.FindColumnSeparators(NotesContext.Editor.Document.GetLineText(line), false).ToList();

		internal bool IsSelectionInTable => NotesContext.Editor.Document.IsSelectionInTable(NotesContext.Editor.Selection.Start, NotesContext.Editor.Selection.End);

		protected override void Execute(ActionContext context)
		{
			bool fromContextMenu = context.Source == ActionSource.ContextMenu;
			Run(NoteView, fromContextMenu);
		}

		/// <summary>
		/// Shown when the caret line is a table line or lies directly above or below one.
		/// </summary>
		public override bool IsVisible(ActionContext context)
		{
			int line = NotesContext.Editor.Selection.Start.Line;
			bool inTable = NotesContext.Editor.Document.IsTableLine(line);
			bool tableBelow = !inTable && NotesContext.Editor.Document.IsTableLine(line + 1);
			return inTable || NotesContext.Editor.Document.IsTableLine(line - 1) || tableBelow;
		}

		public override bool IsEnabled(ActionContext context) => base.IsEnabled(context) && NotesContext.Editor.Document.IsTableLine(NotesContext.Editor.Selection.Start.Line);
	}
}
