/*
 * Application command "Application.VerifyDataIntegrity". It prefers a static reference: if that
 * reference is non-null, the command is always enabled and the verifier is built from it.
 * Otherwise the command is enabled only when three inherited conditions hold, and the verifier is
 * built from another inherited member. In both cases the verifier's method is then called with the
 * main window.
 */
using WelreLio.___x_____xx_x_x_xx__x_.___xx__x___x___xx_x_x_xxx;
using WelreLio.__xx_xx__xxxxx_x_x_xx_.___xx__x___x___xx_x_x_xxx;

namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x._xxx_____x__x___xx___xx_
{
	[______x_x__xxx___xxx__x_("Application.VerifyDataIntegrity")]
	public class VerifyDataIntegrityCommand : _x_xx__xxxxx_x____xxx_
	{
		public override bool _x_x_xxxx__xxxxx_____x(_xxx_x___x_x_x_x_x____ context)
		{
			// Casting to object makes this a plain reference comparison, bypassing any == operator
			// the type might overload.
			if ((object)______xxxxx__x____xxxxxx._x___xxx_x_x__x___xx_x_x != null)
			{
				return true;
			}
			// Without the static reference, all three conditions must hold; the middle one is
			// negated.
			return _x__xx_x__xxxx___xx_xx__ && !_xx_x_xx_x_xx_xxxx_xx.___xx_x_xxxxx_x_xx_x__xx && _x___xxx___x_xxxx_xxx__;
		}

		protected override void __x_xx_xx_xx_x__x_xx___x(_xxx_x___x_x_x_x_x____ context)
		{
			WelreLio._xx_x_xx___xxxx_xxxxxx_x.___x________x_x_x_x__x_x.__xxxxx____xx_x_x___xxxx verifier;
			if ((object)______xxxxx__x____xxxxxx._x___xxx_x_x__x___xx_x_x != null)
			{
				// The same null test as in the availability check picks the constructor argument,
				// so the two methods agree on which object is verified.
				verifier = new WelreLio._xx_x_xx___xxxx_xxxxxx_x.___x________x_x_x_x__x_x.__xxxxx____xx_x_x___xxxx(______xxxxx__x____xxxxxx._x___xxx_x_x__x___xx_x_x);
			}
			else
			{
				verifier = new WelreLio._xx_x_xx___xxxx_xxxxxx_x.___x________x_x_x_x__x_x.__xxxxx____xx_x_x___xxxx(_xx_x_xx_x_xx_xxxx_xx);
			}
			// Both branches end here, so the main window is always the argument regardless of
			// which object was verified.
			verifier._xx__x_x_xx__xxx___x__x(______xxxxx__x____xxxxxx.MainWindow);
		}
	}
}
