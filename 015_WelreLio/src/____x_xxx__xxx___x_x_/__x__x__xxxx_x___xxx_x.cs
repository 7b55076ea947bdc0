/*
 * Implements IActivationPreventer by blocking activation while note generation is running or
 * awaiting confirmation, and allowing it otherwise.
 */
using WelreLio.____xx_x_xxxxx_xxxxx___;
using WelreLio.Client;

namespace WelreLio.____x_xxx__xxx___x_x_
{
	public class __x__x__xxxx_x___xxx_x : IActivationPreventer
	{
		public bool Prevent()
		{
			if (___x_x__x_x_xxxx___x_xx_.IsNoteGenerationInProgress ||
			    ___x_x__x_x_xxxx___x_xx_.IsNoteGenerationPendingConfirmation)
			{
				// If any link in this chain is null, the call is skipped, but activation is still
				// prevented.
				___xx____xxxxxx_xx_x__x.______x_x___xxxxxxx_xx__?.___xx_x_xx____x_xxx_xx?.___x_x_____xx____x__xx_?
					._xx__x_xxxx__xx_xx_x_();
				return true;
			}

			return false;
		}
	}
}
