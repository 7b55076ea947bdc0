/*
 * Abstract command base whose two overridden boolean checks return one combined condition, so
 * derived classes only need to supply the execute step.
 */
using CalsaVia.ManagedCode;
using WelreLio._xxxxxx__x_xxxxx__xxx__;
using WelreLio._xxxxxx__x_xxxxx__xxx__._xxxx__xx__x___xxxxx__;

namespace WelreLio._xxxxx_xx____x___x_____._x_xx_x_x__xx_xxx_xx__
{
	public abstract class CopyAsCommandBase : __xx____xx_x_xxxx__xx__x
	{
		/// <summary>
		/// Delegates to the other check so both answers always agree.
		/// </summary>
		public override bool __x___xxx_xx_xx__xx_xx_x(_xx_xx___x_xxxxx_xx__x__ parameter)
		{
			return _xxx__x_____xxx__xxxx__(parameter);
		}

		public override bool _xxx__x_____xxx__xxxx__(_xx_xx___x_xxxxx_xx__x__ parameter)
		{
			// True only when the first two flags hold, the flag on ___xxxxx_xxxxx_xxxx_xxx_ holds,
			// and the last flag holds with an empty or null string; a non-empty string disables
			// the command.
			return __xx____xx_x_xxxx__xx__x._xxx_x_____xxx___x_x_xxx &&
				   AppController._xxx__x___x_xx_xx___x_x &&
				   __xx____xx_x_xxxx__xx__x.___x_x_x____x_xxx__xxxxx.___xx__xxx___x__x_xxxxx_.___xxxxx_xxxxx_xxxx_xxx_._xx_xx_x_x___xx__x_._xx_x__xx__xx____xx_xxx_ &&
				   (__xx____xx_x_xxxx__xx__x.___x_x_x____x_xxx__xxxxx.___xx__xxx___x__x_xxxxx_.___xxxxx_xxxxx_xxxx_xxx_._xxx_____x___xxxx_xxx._x__x_x_xx_xx_x_xx_ && string.IsNullOrEmpty(__xx____xx_x_xxxx__xx__x.___x_x_x____x_xxx__xxxxx.___xx__xxx___x__x_xxxxx_.___x__x_x__x____x_xxx));
		}
	}
}
