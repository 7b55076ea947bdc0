/*
 * A menu enablement that accepts when the editor caret is inside a table or directly beside one.
 * Each null along the context-to-table chain makes it reject.
 */
using System;
using static WelreLio.___xx_xxx_________xx_x__.Localization;

namespace WelreLio.Desktop
{
    [WelreLio.MenuEnablements.MenuEnablement("CursorInTable")]
    public class CursorInTableBehavior : WelreLio.MenuEnablements.BaseMenuEnablementEvaluator
    {
        public override bool IsTrue => true;

        public override bool Accepts(WelreLioContext context)
        {
            if (context?.Brain?.NotesPanel?.Editor?.KTable == null)
            {
                return false;
            }

            var cursorInTable = context.Brain.NotesPanel.Editor.KTable.Selection.Start;
            var isAtCursor = context.Brain.NotesPanel.Editor.TableMap.IsInTable(cursorInTable);
            // The positions one after and one before the caret are checked only when the caret
            // itself is outside a table, so a caret at 10 next to a table starting at 11 still
            // counts.
            var beforeCursor = !isAtCursor && context.Brain.NotesPanel.Editor.TableMap.IsInTable(cursorInTable + 1);
            var afterCursor = !isAtCursor && context.Brain.NotesPanel.Editor.TableMap.IsInTable(cursorInTable - 1);
            return isAtCursor || afterCursor || beforeCursor;
        }
    }
}
