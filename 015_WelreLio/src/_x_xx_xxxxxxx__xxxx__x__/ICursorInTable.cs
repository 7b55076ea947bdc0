/*
 * Two condition types, each registered under a string by its attribute, answer a yes/no check
 * against a context. The cursor check reads the editor's selection start and asks the table map
 * whether that position or a neighbouring one lies in a table. The thought check looks for an
 * active thought.
 */
namespace WelreLio._x_xx_xxxxxxx__xxxx__x__
{
    [_x_x_xxxx_x__xxxx_xx("CursorInTable")]
    public class CursorInTableCondition : ___x_x_x_xx__________
    {

        public override bool _x__x_x__x__x_x_xx_xxxx_
        {
            get
            {
                return true;
            }
        }

        public override bool _x____________x_xxx_____(_xxxx__x__x___xx_xxx____ context)
        {
            if (context?._xxx___xx_xx_x_x_x_x___?.NotesPanel?.Editor?.KTable == null)
            {
                return false;
            }


            int cursorIdx = context._xxx___xx_xx_x_x_x_x___.NotesPanel.Editor.KTable.Selection.Start;

            bool isCursor = context._xxx___xx_xx_x_x_x_x___.NotesPanel.Editor.TableMap.IsInTable(cursorIdx);
            // Neighbours are tested only when the cursor itself is outside a table. With the
            // cursor at 10 and a table covering 11, the check after the cursor succeeds.
            bool afterIsCursor = !isCursor && context._xxx___xx_xx_x_x_x_x___.NotesPanel.Editor.TableMap.IsInTable(cursorIdx + 1);
            bool beforeIsCursor = !isCursor && context._xxx___xx_xx_x_x_x_x___.NotesPanel.Editor.TableMap.IsInTable(cursorIdx - 1);
            return isCursor || beforeIsCursor || afterIsCursor;
        }
    }

    [_x_x_xxxx_x__xxxx_xx("ThoughtFocused")]
    public class ThoughtFocusedCondition : ___x_x_x_xx__________
    {

        public override bool _x__x_x__x__x_x_xx_xxxx_
        {
            get
            {
                return true;
            }
        }

        public override bool _x____________x_xxx_____(_xxxx__x__x___xx_xxx____ context)
        {
            // The cast assumes ActiveUser is a UserContext; any other type throws
            // InvalidCastException.
            return context is not null
                    && context._xxx___xx_xx_x_x_x_x___ is not null
                    && ((WelreLio.WelreLioContext.UserContext)context._xxx___xx_xx_x_x_x_x___.ActiveUser).ActiveHt.ActiveThought is not null;
        }
    }


}
