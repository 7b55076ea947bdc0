/*
 * Opens the same AttachmentsWindow as AddFromBrainBoxCommand but passes false as its last
 * constructor argument. Unlike that command, it is enabled only when two static flags are both
 * true. The window is centred on the mouse pointer, handed the main window's screen, and then
 * shown.
 */
using Xwt;
using WelreLio;
using WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_;
using WelreLio.__xx_xx__xxxxx_x_x_xx_.___xx__x___x___xx_x_x_xxx;

namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x._xxx_____x__x___xx___xx_
{
	[______x_x__xxx___xxx__x_("Attachment.AddFromTemplate")]
	public class AddFromTemplateCommand : _xx_xxxx_xxxxxxxx__xxx_
	{
		public override bool _x_x_xxxx__xxxxx_____x(_xxx_x___x_x_x_x_x____ context)
		{
			// Both flags must be true; if either is false the command is disabled.
			return _xx_xxxx_xxxxxxxx__xxx_.__x_x____xxxx_x_xx_xx___ && _x__x_x_xx____x____xx_xx._xxx_xx_xxxx____xxxx_xx;
		}

		protected override void __x_xx_xx_xx_x__x_xx___x(_xxx_x___x_x_x_x_x____ context)
		{
			// The final false is the only constructor difference from AddFromBrainBoxCommand.
			AttachmentsWindow window = new AttachmentsWindow(_xx_xxxx_xxxxxxxx__xxx_.__x__xx__x_x__xx___x___, _xx_xxxx_xxxxxxxx__xxx_._x___xx___x__xx__xxx__xx, _xx_xxxx_xxxxxxxx__xxx_._xxx_____xxx_xx__x_x_xx, false);
			Point mouseLocation = Desktop.MouseLocation;
			// Centres on the pointer. With the mouse at (500, 400) and a 200×100 window, the
			// window's origin is (400, 350).
			window.X = mouseLocation.X - window.Width / 2.0;
			window.Y = mouseLocation.Y - window.Height / 2.0;
			window._xxx___x_xxxx_xx_xxx_xxx(______xxxxx__x____xxxxxx.MainWindow.Screen);
			window.Show();
		}
	}
}
