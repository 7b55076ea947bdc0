/*
 * Base class for the notes table commands. OnExecute turns the invocation source into a
 * context-menu flag and passes it to ExecuteOnTable. The helpers answer table questions from
 * Editor.Document.TableLayout, either for the selection or for a given line. MenuTarget is read
 * fresh from the editor's last context-menu hit on every access.
 */
using System.Collections.Generic;
using System.Linq;
using Ixlerio.Tables;
using Ixlerio.Text;
using WelreLio.Core.Commands;
using WelreLio.Ui.Editor;
using WelreLio.Ui.Notes;

#pragma warning disable S3776, S1481, S125, S1135

namespace WelreLio.Desktop.Commands
{
    public abstract class NotesTableCommand : NotesEditorCommand
    {
        public abstract void ExecuteOnTable(NotesEditorContext context, bool fromContextMenu);

        /// <summary>
        /// Null when there was no context-menu hit or when the hit carries no table target.
        /// </summary>
        internal TableMenuTarget MenuTarget
        {
            get
            {
                return Editor.ContextMenuHit?.TableTarget;
            }
        }

        /// <summary>
        /// A line starts a table when it is a table line and the line above it is not.
        /// </summary>
        internal bool IsFirstTableLine(int line)
        {
            return Editor.Document.TableLayout.IsTableLine(line) &&
                   !Editor.Document.TableLayout.IsTableLine(line - 1);
        }

        internal List<int> GetColumnPositions(int line)
        {
            return TableLineParser.GetColumnPositions(
                Editor.Document.TableLayout.GetLineText(line), false).ToList();
        }

        internal bool IsSelectionInTable
        {
            get
            {
                return Editor.Document.TableLayout.IsRangeInTable(
                    Editor.Document.Selection.Start,
                    Editor.Document.Selection.End);
            }
        }

        protected override void OnExecute(CommandInvocation invocation)
        {
            bool fromContextMenu = invocation.Source == CommandSource.ContextMenu;
            ExecuteOnTable(Context, fromContextMenu);
        }

        public override bool IsVisible(CommandInvocation invocation)
        {
            int line = Editor.Document.Selection.Start.Line;
            bool isTable = Editor.Document.TableLayout.IsTableLine(line);
            // Visible on table lines and on the lines just above or below a table, so a caret
            // beside a table still shows the commands.
            bool isAboveTable = !isTable && Editor.Document.TableLayout.IsTableLine(line + 1);
            bool isBelowTable = !isTable && Editor.Document.TableLayout.IsTableLine(line - 1);
            return isTable | isBelowTable | isAboveTable;
        }

        public override bool IsEnabled(CommandInvocation invocation)
        {
            return base.IsEnabled(invocation) &&
                   Editor.Document.TableLayout.IsTableLine(Editor.Document.Selection.Start.Line);
        }
    }
}
