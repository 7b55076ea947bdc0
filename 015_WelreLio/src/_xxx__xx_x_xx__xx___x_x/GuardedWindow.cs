/*
 * A window that blocks the UI while it is shown and refuses every close request until AllowClose
 * is set to true.
 */
using WelreLio;
using WelreLio._x_____x_xxxxxx__xx___x;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;
using Xwt;

namespace WelreLio._xxx__xx_x_xx__xx___x_x
{
	public class GuardedWindow : __xxxx_xx_x__x___x_x_xx
	{
		public bool AllowClose
		{
			get;
			set;
		}

		public override bool ShouldBlockUI => true;

		protected override bool OnCloseRequested()
		{
			return this.AllowClose;
		}
	}
}
