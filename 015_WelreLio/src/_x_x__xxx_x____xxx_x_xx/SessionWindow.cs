/*
 * Hosts a session's view in a resizable 600×800 window, whose canvas stretches the view to its
 * bounds on each resize. The constructor obtains a session object, passes it the session info,
 * builds the view, and applies the attachment source, which also sets the window title. It then
 * adds the window to a static set, which FocusedWindow searches for the first window with focus or
 * null.
 */
using System.Collections.Generic;
using System.Linq;
using Xwt;

namespace WelreLio._x_x__xxx_x____xxx_x_xx
{
	public class SessionWindow : Window
	{
		public readonly _xxxxx_____xx_xx__x_xxxx.__x_xxx____xx_x_x__x_xxx Session;
		public readonly __x___x__x_x_x_x__x_xx_ View;
		private Canvas canvas;

		private static HashSet<SessionWindow> openWindows = new HashSet<SessionWindow>();

		public SessionWindow(_xxxxx_____xx_xx__x_xxxx.___xxx_xx___x__x____xx_x sessionInfo, ___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.IAttachmentSource attachmentSource)
		{
			Session = _xxx_x__x__x__xxxx__xx__._x_xx__x__x_xx__x_xx__xx.__xx___xxx___xxxxxxxx__x<_xxxxx_____xx_xx__x_xxxx.__x_xxx____xx_x_x__x_xxx>();
			Session.____x__x_x___xxx__xx_x(sessionInfo);
			View = new __x___x__x_x_x_x__x_xx_(Session, __xx_xxxxx_x______x____._xxxx___xx__x_x_xx__x_x_);
			BuildLayout();
			// The first assignment passes false for reload.
			SetAttachmentSource(attachmentSource, false);
			openWindows.Add(this);
		}

		protected override void OnBoundsChanged(BoundsChangedEventArgs args)
		{
			base.OnBoundsChanged(args);
			// The view fills the whole canvas.
			canvas.SetChildBounds(View, canvas.Bounds);
		}

		void BuildLayout()
		{
			base.Width = 600;
			base.Height = 800;
			base.Padding = 0;
			base.Resizable = true;
			canvas = new Canvas { BackgroundColor = __xxx___x__xx__xx__x_._x__x__x_xx____x_xx_x__x };
			canvas.AddChild(View);
			base.Content = canvas;
		}

		public void SetAttachmentSource(___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.IAttachmentSource source, bool reload)
		{
			View.__x_x_xx_xx__xx_x_xx__x(source, reload, false);
			// The title is taken from the source each time one is applied.
			base.Title = source.__x_x_xxx___x_x___x__x__;
		}


		protected override void OnClosed()
		{
			// The view and the session are told to close before the base close handling runs.
			View._x__x_xxxx_x___xxx_x_xxx();
			Session._xx_x___x__xx_xx____x___(true);
			base.OnClosed();
		}

		public void CloseView()
		{
			View._x__x_xxxx_x___xxx_x_xxx();
		}

		/// <summary>
		/// Get the window that is currently in focus, if any.
		/// </summary>
		public static SessionWindow FocusedWindow => openWindows.FirstOrDefault(s => s.HasFocus);
	}

}
