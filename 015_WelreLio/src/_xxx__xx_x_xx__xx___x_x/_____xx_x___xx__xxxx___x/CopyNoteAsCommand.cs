/*
 * Shared base for the copy-as commands: both overridden checks return the same chain of
 * conditions, so subclasses supply only their execute step.
 */
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxx__xx_x_xx__xx___x_x._____xx_x___xx__xxxx___x
{
	public abstract class CopyNoteAsCommand : _______xxxx____x_xxx____
	{
		#region Overrides 

		public override bool _xx_x_xxxx__x__x___x_xxx(____x____xx____x_x_xxx_x context)
		{
			return ___x_x_x_xxx_xx_x_x__xx_(context);
		}

		/// <summary>
		/// The &amp;&amp; chain stops at the first false term; the last term needs the
		/// ___x__x___x____x__x_xxxx flag set and ____x_____x_____ null or empty.
		/// </summary>
		public override bool ___x_x_x_xxx_xx_x_x__xx_(____x____xx____x_x_xxx_x context)
		{
			return 
				_______xxxx____x_xxx____
					._xx__xx_x_x__xxx_x__xx_
				&& _xxx__x_xx__x_x_x__xx_x_
					._xxxxx__x_x__xx_xx_xx_x
				&& _______xxxx____x_xxx____
					._x_x_x_xxxx___x_x_____x_
					._xxxxx__x____x_x_xx_x___
					._x__x___x___xx_xx_xx_
					._xx_xxx_x_____xx___xx__
					.__x_x_xx_xxxx___xxxxxxx_
				&& (
					_______xxxx____x_xxx____
						._x_x_x_xxxx___x_x_____x_
						._xxxxx__x____x_x_xx_x___
						._x__x___x___xx_xx_xx_
						._xx_x_x__x_x_x__xxx___x_
						.___x__x___x____x__x_xxxx
					&& string.IsNullOrEmpty(
						_______xxxx____x_xxx____
							._x_x_x_xxxx___x_x_____x_
							._xxxxx__x____x_x_xx_x___
							.____x_____x_____));
		}

		#endregion 
	}
}
