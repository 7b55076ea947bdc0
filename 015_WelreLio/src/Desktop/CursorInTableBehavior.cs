using System;
using static WelreLio.___xx_xxx_________xx_x__.Localization;

namespace WelreLio.Desktop
{
    [BehaviorName("CursorInTable")]
    public class CursorInTableBehavior : BehaviorBase
    {
        public override bool IsAvailable => true;

        public override bool Evaluate(BehaviorContext context)
        {
            if (context?.Host?.Editor?.Document?.Selection == null)
            {
                return false;
            }

            var cursorInTable = context.Host.Editor.Document.Selection.Start.Index;
            var isAtCursor = context.Host.Editor.Document.Tables.ContainsPosition(cursorInTable);
            var beforeCursor = !isAtCursor && context.Host.Editor.Document.Tables.ContainsPosition(cursorInTable + 1);
            var afterCursor = !isAtCursor && context.Host.Editor.Document.Tables.ContainsPosition(cursorInTable - 1);
            return isAtCursor || afterCursor || beforeCursor;
        }
    }
}
