/*
 * Re-raises application-wide mouse events as this control's own event, but only for points inside
 * its window-manager bounds and outside every listed window. The constructor subscribes to
 * ApplicationMouseEvents and Dispose unsubscribes, so the subscription lasts as long as the
 * instance.
 */
using System;
using System.Collections.Concurrent;
using _x_x___xx__x_xxx_____x_;
using _x_x___xx__x_xxx_____x_.__x_xxxx___xxx__xx_xx__x;
using _xx_x_xx__x_x_x______x_;
using __xxxx_x___xx__x_xxx_;
using _xxx_____xx_x_xx___x_x_;
using _xxxx_xx___x___xxxx_;
using _xxx___x_xx_xxx___x_;
using _xxxxxxx___x_xxx_x___;
using ___x_xxxxx_x__x_x____xx_;
using _x___x___x_x________x__;
using _xxxxxx_____xxx_x__xx_;
using _x_x_x__x_xx________x__;
using _xx_x_xxxx______x__x_;
using _xxx__xxx_xx___xx___xxxxx;
using _xxx__xx____xxx_xx__x__;
using _xxxx_x_xx_xxx___x___x_;
using _x__x__x________x___xxx;
using _xx__xx__xxxx_x__x____;
using _x_x_xx_______x_____x_x;
using ___xxx__x___x___x_xx_;
using _x_xxxx_xx_xx___x_xxx;
using WelreLio;
using WelreLio._xxxxxx__x_xxxxx__xxx__;
using _xxxxx_xx_______;
using ____xx_x___xx_____x__x_;
using _x__x_xxxx___xxxxx____;
			
namespace WelreLio._xxxxx_xx____x___x_____
{
	public class _xxxx_x_______xxxxxxxx__ : _x_xx_xxxx___x_xxx___xxx
	{
		public event EventHandler<ApplicationMouseEventArgs> ____xxx_x__xx_xxxxxx_x_x;
		public _xxxx_x_______xxxxxxxx__()
		{
			ApplicationMouseEvents.__x_xxxx__x____xx___xx_+=_xxxx_x___x_x____xxx_x_x;
			this.BackgroundColor = ___xxx__x___x___x_xx_._x__x___x_x__xx___x_xxx_;
			this.TextColor = ___xxx__x___x___x_xx_._x_____x_x_x__xxxx__;
		}

		public void _xxxx_x___x_x____xxx_x_x(object sender , ApplicationMouseEventArgs e )
		{
			// The checks run in order, and the first one that fails ends the handler without
			// raising anything.
			if (!__xxxx__xx____x_x_x____x._x__xx____xxxx_x_xx_x_(this))
            {
                return;
            }

            foreach (_xx____xx_xx_x_xxx__x___ window in _xx____xx_xx_x_xxx__x___._x_xx__xxxxxxxxxxx__x__x())
			{
				// A point inside any listed window's screen bounds is ignored, even when it also
				// lies within this control's own bounds.
				if (window.ScreenBounds.Contains( e._xxxx_xx_xx___x_x_xxx_xx ,  e._xx____x__x_x__x____xxxx )) return;

            }

            Xwt.Rectangle bounds =_x_xxx____x___x__x_____x.WindowManager.__x__xxxx_x__x_x__xx(this);

			if (bounds.Contains(e._xxxx_xx_xx___x_x_xxx_xx , e._xx____x__x_x__x____xxxx)&& ____xxx_x__xx_xxxxxx_x_x != null)
			{
				// Subscribers receive null as the sender, not this control.
				____xxx_x__xx_xxxxxx_x_x.Invoke(null, e);
					
			}
		}

		protected override void Dispose(bool disposing)
		{

			// If the handler were not removed, the application-wide event would keep the instance
			// reachable and keep calling it after disposal.
			ApplicationMouseEvents.__x_xxxx__x____xx___xx_-=_xxxx_x___x_x____xxx_x_x;
			base.Dispose(disposing);
		}

        
    }
}
