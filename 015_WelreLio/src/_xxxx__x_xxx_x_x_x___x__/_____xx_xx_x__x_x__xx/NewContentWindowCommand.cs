/*
 * Development-only command. IsDevelopmentBuild gates CanExecute, IsVisible, menu display and the
 * other bool property. OnExecute builds an EmbeddedHost from a member of the current brain and a
 * member of its selection, casts it to an Xwt WindowFrame and shows it.
 */
using System;
using System.Reflection;
using WelreLio._xxxx_.__x____xxx__x_x___xx_;
using WelreLio._xxxx_x;
using WelreLio._xxxx_xx_______________x_x;
using WelreLio._____xx___x__x__xxxxxxx;
using Xwt;

namespace WelreLio._xxxx__x_xxx_x_x_x___x__._____xx_xx_x__x_x__xx
{
	[_xx__xxx______x_____x_xx("View.NewContentWindow")]
	public class NewContentWindowCommand : ____xx___x__x__xxxxxxx__
	{
		/// <summary>
		/// Evaluated once at type initialization. For example, an entry assembly versioned 0.9.3
		/// gives true, and 1.0.0 gives false.
		/// </summary>
		private static readonly bool IsDevelopmentBuild =
			Assembly.GetEntryAssembly().GetName().Version.Major == 0;
		public override bool CanExecute(___________x_xxxxx_xx_x context)
		{
			return IsDevelopmentBuild;
		}
		public override bool IsVisible(___________x_xxxxx_xx_x context)
		{
			return IsDevelopmentBuild;
		}
		public override bool ShowInMenu => IsDevelopmentBuild;
		public override bool _____x_x_____x_x____xx__ => IsDevelopmentBuild;
		/// <summary>
		/// The new window is shown but not stored, so this class keeps no reference to close it
		/// later.
		/// </summary>
		protected override void OnExecute(___________x_xxxxx_xx_x context)
		{
			((WindowFrame) new EmbeddedHost(DesktopMainWindow.CurrentBrain._xx_x_xx___xx____xxxxx, DesktopMainWindow.CurrentBrain.Selection._x__xxxx_x_xx___xxx_x_)).Show();
		}
	}
}
