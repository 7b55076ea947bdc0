using WelreLio;
using WelreLio.___Framework___;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.__x_x__xxx_x_______xxx_
{
	[___xx_x__x______x_xx_xxx("CursorInTable")]
	public class CursorInTableMenuEnablementEvaluator : _x_x___x_x______x___
	{
		public override bool _xx___x__xx__x___x
		{
			get
			{
				return true;
			}
		}

		public override bool ___x_x___xxxxxxx_x__x__x(___x__xx_x____x___x_xxx_ ___x___x_xxx_xxx_x___xx_)
		{
			if (___x___x_xxx_xxx_x___xx_?.__x__x_xx____xxx__x_x_xx?.NotesPanel?.Editor?.KTable == null)
				return false;

			int _xxxx = ___x___x_xxx_xxx_x___xx_.__x__x_xx____xxx__x_x_xx.NotesPanel.Editor.KTable.Selection.Start;

			bool __xxx = ___x___x_xxx_xxx_x___xx_.__x__x_xx____xxx__x_x_xx.NotesPanel.Editor.TableMap.IsInTable(_xxxx);
			bool _xx__xx_x___x_x_x_x___ = !__xxx && ___x___x_xxx_xxx_x___xx_.__x__x_xx____xxx__x_x_xx.NotesPanel.Editor.TableMap.IsInTable(_xxxx + 1);
			bool __x_x__x_xx_xx__x_x__x_x = !__xxx && ___x___x_xxx_xxx_x___xx_.__x__x_xx____xxx__x_x_xx.NotesPanel.Editor.TableMap.IsInTable(_xxxx - 1);


			return __xxx || __x_x__x_xx_xx__x_x__x_x || _xx__xx_x___x_x_x_x___;
		}
	}
}
