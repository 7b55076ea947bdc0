/*
 * Abstract base of the keyboard conditions: each subclass supplies the context check and the
 * boolean property, and the protected constructor limits creation to subclasses.
 */
namespace WelreLio.ValviDex.Keyboard
{
	public abstract class __x_x_x_x_x_x__x___xx__x
	{
		public abstract bool _xxxx_xx___x___xxxx___x_(_x__x__x___x_x__xxxx_x context);

		protected __x_x_x_x_x_x__x___xx__x()
		{
		}

		public abstract bool ______xxxx_xx_xx____xx_x { get; }
	}
}
