using WelreLio._xxxx__x__xxx_xx_xx_x_x_;
using Ixlerio;
using Ixlerio._x_x_xx__x__x_xxxxx___;
using WelreLio.___x____x_x__x_x_x__xxx_._xxxxxxx_x__xxxx___xx;
using WelreLio.___x____x_x__x_x_x__xxx_.___x__xxx___x_x___x__x_x;
using WelreLio.___x____x_x__x_x_x__xxx_._x_xxxxx_x__x_x__x__x__x;

namespace WelreLio.___x____x_x__x_x_x__xxx_
{
    [___x_xx_x_xxx_x___x_xx__("CursorInTable")]
    public class CursorInTableMenuEnablementEvaluator : _xxx__x__x__x_xxx_x_x___
    {
        public override bool ____xxxx_x_xxx__x_x_xx_x { get { return true; } }

        public override bool _xx_xx____x_____x_xxx_x_(__x_xx_x_____xx_x_xxxx_x solutionPart)
        {
            if (solutionPart?.Brain?.NotesPanel?.Editor?.KTable == null)
            {
                return false;
            }

			int pos = solutionPart.Brain.NotesPanel.Editor.KTable.Selection.Start;
			bool result = solutionPart.Brain.NotesPanel.Editor.TableMap.IsInTable(pos);
			bool result2 = !result && solutionPart.Brain.NotesPanel.Editor.TableMap.IsInTable(pos + 1);
			bool result3 = !result && solutionPart.Brain.NotesPanel.Editor.TableMap.IsInTable(pos - 1);
			return result || result2 || result3;

		}

	}

}
