/*
 * Hosts a viewer in a resizable 600 by 800 window whose only content is a canvas holding that
 * viewer. The constructor creates and initialises the session first, because the viewer is built
 * from it. It then builds the UI, passes the source to the viewer and takes the window title from
 * that source, and finally adds the window to a static set that FocusedWindow scans. On resize,
 * the viewer and the canvas bounds go to a layout call; on close, a viewer method runs and then a
 * session method, before the base close.
 */
using System.Collections.Generic;
using WelreLio.____x_x__xxx____xx;
using WelreLio._____xx__xx_xxxx__xxx;
using WelreLio._x_xx___xxxx__xx_x_____;
using WelreLio.___xx__xx_xx;
using WelreLio.___x_xx_xx_xx_xx_x___x__;
using WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.__x_xxxx____xx_xxx_xx
{
	public class AttachmentWindow : Window
	{
		public readonly __x_xx_xx_x_xx_x_x_x_x_ Session;
		public readonly _x_xx___xxxx__xx__x__ Viewer;
		Canvas canvas;

		public AttachmentWindow(___xx_xxxxx__x____xx_xx owner, IAttachmentSource attachmentSource)
		{
			Session = __xx_x___xx_xxx_x____x.____xx_x___xxxxx_x_x___._xx___xxxx_x___x__xx_x_<__x_xx_xx_x_xx_x_x_x_x_>();
			Session.__xxx_____x__x___x_x__(owner, null, false);
			Viewer = new _x_xx___xxxx__xx__x__(Session,
			_x_x_x__xx___xxxx___x._xxxxxxxx_____x_______x_);
			BuildUi();
			SetAttachmentSource(attachmentSource, false);
			openWindows.Add(this);
		}

		protected override void OnBoundsChanged(BoundsChangedEventArgs args)
		{
			base.OnBoundsChanged(args);
			_x__x_x_xx__xxxxxx_xxx_.__x_xxx__xxx___x_x_x___x(canvas,
			Viewer, canvas.Bounds);
		}

		void BuildUi()
		{
			Width = 600;
			Height = 800;
			Padding = 0;
			Resizable = true;
			canvas = new Canvas { BackgroundColor = ___xxxxxxx_x_xxx____xx_.__x_xx_xxx_______xx__x_x };
			canvas.AddChild(Viewer);
			Content = canvas;
		}

		public void SetAttachmentSource(IAttachmentSource source, bool isRefresh)
		{
			Viewer._xxx_xx__xxx_xx_x__xxx__(source, isRefresh, false);
			Title = source.____x_xxxxxx_x__x_xx_xxx;
		}

		protected override void OnClosed()
		{
			Viewer.__x__x_x_xx__xx____xx__x();
			Session._x__xxx___x__xx__x_xx___(true);
			base.OnClosed();
		}

		/// <summary>
		/// Runs the same viewer call as OnClosed but leaves the session and the window alone.
		/// </summary>
		public void CloseViewer()
		{
			Viewer.__x__x_x_xx__xx____xx__x();
		}

		static HashSet<AttachmentWindow> openWindows = new HashSet<AttachmentWindow>();

		/// <summary>
		/// Returns the first window in the set that reports focus, or null if none has it; the set
		/// has no defined iteration order.
		/// </summary>
		public static AttachmentWindow FocusedWindow
		{
			get
			{
				foreach (var window in openWindows)
				{
					if (window.HasFocus)
					{
						return window;
					}
				}
				return null;
			}
		}
	}
}
