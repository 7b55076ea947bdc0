/*
 * Enablement evaluator registered as "CursorInTable" that accepts when the editor's selection
 * start lies in a table or right beside one.
 */
using WelreLio;
using Ixlerio;
using CalsaVia;
using WelreLio.Keys;
using WelreLio.Model;
using WelreLio.Main;

namespace WelreLio.MenuEnablements
{
    [MenuEnablementAttribute("CursorInTable")]
    public class CursorInTableMenuEnablementEvaluator : BaseMenuEnablementEvaluator
	{
		public override bool IsTrue
		{
			get
			{
				return true;
			}
		}

		public override bool Accepts(WelreLioContext context)
		{
			if (context?.Brain?.NotesPanel?.Editor?.KTable == null)
			{
				return false;
			}

			var index = context.Brain.NotesPanel.Editor.KTable.Selection.Start;
			var inTable = context.Brain.NotesPanel.Editor.TableMap.IsInTable(index);
			// Neighbours are checked only outside a table; for example, a start of 5 with index 6
			// in a table still accepts.
			var nextInTable = !inTable && context.Brain.NotesPanel.Editor.TableMap.IsInTable(index + 1);
			var previousInTable = !inTable && context.Brain.NotesPanel.Editor.TableMap.IsInTable(index - 1);

			return inTable || previousInTable || nextInTable;
		}
	}
}
