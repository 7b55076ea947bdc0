using WelreLio.Desktop.Notes;
using WelreLio._xx_xx_x___xxx_x_xx__;

namespace WelreLio.__x__xx_xxx_x___x_xxxxx_._x___x_x_x_x____x_x_xx
{
	[____xx___xx_xx_xx_x_xxx_("Notes.InsertMathematicalExpression")]
	public class InsertMathematicalExpression : HotTextBoxAction
	{
        public override void OnSelectionChanged( WelreLio.Desktop.NoteEditorContext _x__xxxxxxxxxx_x_xxx_ )
        {
			_x__xxxxxxxxxx_x_xxx_.DisplayMathEditor();
        }
	}
}
