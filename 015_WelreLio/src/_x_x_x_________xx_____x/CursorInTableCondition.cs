namespace WelreLio._x_x_x_________xx_____x;

[__xxxxxx_x_xxxxx___x_x_("CursorInTable")]
public class CursorInTableCondition : _x___x_xx__xx_x____x__
{
    public override bool _xx__x_____x_xx___x_xx_ => true;

    public override bool ___x___x__x_x_x_xxx__x_x(__x_xx__xxxx_x___xxxx__ context)
    {
        if (context?.Brain?.NotesPanel?.Editor?.KTable == null)
        {
            return false;
        }
        int position = context.Brain.NotesPanel.Editor.KTable.Selection.Start;
        bool inTable = context.Brain.NotesPanel.Editor.TableMap.IsInTable(position);
        bool nextInTable = !inTable && context.Brain.NotesPanel.Editor.TableMap.IsInTable(position + 1);
        bool previousInTable = !inTable && context.Brain.NotesPanel.Editor.TableMap.IsInTable(position - 1);
        return inTable || nextInTable || previousInTable;
    }
}
