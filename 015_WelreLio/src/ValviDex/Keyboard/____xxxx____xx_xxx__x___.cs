using Xwt;
using WelreLio.Core.Models;
using Ixlerio.Helpers;
using WelreLio.ValviDex.Windows;

namespace WelreLio.ValviDex.Keyboard
{
	[___xx_xx__xx_xx_xx_x___x("CursorInTable")]
	public class ____xxxx____xx_xxx__x___ : __x_x_x_x_x_x__x___xx__x
	{
		public override bool ______xxxx_xx_xx____xx_x
		{
			get
			{
				return true;
			}
		}

		public override bool _xxxx_xx___x___xxxx___x_(_x__x__x___x_x__xxxx_x context)
		{
			if (context?.Brain?.NotesPanel?.Editor?.KTable == null)
			{
				return false;
			}
			int column = context.Brain.NotesPanel.Editor.KTable.Selection.Start;
			bool current = context.Brain.NotesPanel.Editor.TableMap.IsInTable(column);
			bool next = !current && context.Brain.NotesPanel.Editor.TableMap.IsInTable(column + 1);
			bool previous = !current && context.Brain.NotesPanel.Editor.TableMap.IsInTable(column - 1);
			return current || previous || next;
		}
	}
}
