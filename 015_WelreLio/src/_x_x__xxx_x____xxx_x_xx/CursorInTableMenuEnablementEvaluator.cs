namespace WelreLio._x_x__xxx_x____xxx_x_xx
{
    [_____xxx__x___x_xxx__x("CursorInTable")]
    public class CursorInTableMenuEnablementEvaluator : __xx_xx___xx__xxxxx
    {
        public override bool __xxx_xx__xx___x___x_x__ { get { return true; } }
        public override bool ___x_x___x_xxxx_x_x_x_x_(__x___x_x__xxxx_xx_x___x _x___x__xx_xx__xx__x__xx)
        {
            if (_x___x__xx_xx__xx__x__xx?.Brain?.NotesPanel?.Editor?.KTable == null) return false;

            var index = _x___x__xx_xx__xx__x__xx.Brain.NotesPanel.Editor.KTable.Selection.Start;
            var atIndex = _x___x__xx_xx__xx__x__xx.Brain.NotesPanel.Editor.TableMap.IsInTable(index);
            var atNext = !atIndex && _x___x__xx_xx__xx__x__xx.Brain.NotesPanel.Editor.TableMap.IsInTable(index + 1);
            var atPrevious = !atIndex && _x___x__xx_xx__xx__x__xx.Brain.NotesPanel.Editor.TableMap.IsInTable(index - 1);
            return atIndex || atNext || atPrevious;
        }
    }
}
