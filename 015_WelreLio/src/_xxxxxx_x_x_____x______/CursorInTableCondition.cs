/*
 * Two attribute-registered conditions test a context: one checks whether the editor selection
 * starts in or right beside a table, and the other checks whether the active user's active thought
 * is set.
 */
using WelreLio.____xxxxx_x_x__x_x___;
namespace WelreLio._xxxxxx_x_x_____x______
{
    [_x__x_xx___x_x_x_xxxxxx("CursorInTable")]
    public class CursorInTableCondition : _x__xxx___x_x__x_x_x____
    {
        public override bool _x_xx___xxxx_x________xx => true;
        public override bool _x____x_x_xxx___xx_x_x_(_x_xxx_xxx___xx___xxxxx_ context)
        {
            // Any missing link from the context to the table gives false rather than throwing.
            if (context?.Brain?.NotesPanel?.Editor?.KTable == null)
                return false;
            int position = context.Brain.NotesPanel.Editor.KTable.Selection.Start;
            var inTable = context.Brain.NotesPanel.Editor.TableMap.IsInTable(position);
            // Adjacent positions count too: a caret at 10 with a table starting at 11 sets after.
            var after = !inTable && context.Brain.NotesPanel.Editor.TableMap.IsInTable(position + 1);
            var before = !inTable && context.Brain.NotesPanel.Editor.TableMap.IsInTable(position - 1);
            return inTable || before || after;
        }
    }

    [_x__x_xx___x_x_x_xxxxxx("ThoughtFocused")]
    public class ThoughtFocusedCondition : _x__xxx___x_x__x_x_x____
    {
        public override bool _x_xx___xxxx_x________xx => true;
        public override bool _x____x_x_xxx___xx_x_x_(_x_xxx_xxx___xx___xxxxx_ context)
        {
            return context != null
                && context.Brain != null
                && ((WelreLioContext.UserContext)context.Brain.ActiveUser).ActiveHt.ActiveThought != null;
        }
    }
}
