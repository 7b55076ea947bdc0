using System;
using Xwt;
using Xwt.Drawing;
using WelreLio;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;
using WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___;
using WelreLio._xxx_x__x_xx___x__x_xxx___x;
using WelreLio._xxx_x__x_xx___x__x_xxx___x._x_x___x___x__xx_x_x;

namespace WelreLio._xxx__xx_x_xx__xx___x_x
{
	public class MenuPopup : _xxx__x_x____xxxxx__x_xx
	{
		protected DateTime? __x__x___x____xxx_xx__;

		private Widget _anchorWidget;

		public EventHandler _x_x_xxxx_____xx_x______;

		public override bool ___xx_xxx_xx_x_x__xxx_x
		{
			get
			{
				return false;
			}
		}

		private static int ButtonOffsetX
		{
			get
			{
				if (WelreLio.Common.ClientInfo.IsMacOS)
				{
					return 6;
				}
				return 0;
			}
		}

		private static int ButtonOffsetY
		{
			get
			{
				if (WelreLio.Common.ClientInfo.IsMacOS)
				{
					return 7;
				}
				return 0;
			}
		}

		private static int ButtonWidthDelta
		{
			get
			{
				if (WelreLio.Common.ClientInfo.IsMacOS)
				{
					return -12;
				}
				return 0;
			}
		}

		private static int ButtonHeightDelta
		{
			get
			{
				if (WelreLio.Common.ClientInfo.IsMacOS)
				{
					return -16;
				}
				return 0;
			}
		}

		private static string Decode(string text, string key)
		{
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ ((int)c + i * 7) % 255);
			}
			return new string(array);
		}

		public static Rectangle _xxxx_____x_x__xxxx(Widget widget)
		{
			Rectangle rectangle = ___xx__xx__xx___xxx_x_x._x___xxxxx___xx_x_xx_xxx.__xx__xx____xx___xxx_x(widget);
			Rectangle result;
			if (widget is Button)
			{
				result = new Rectangle(rectangle.X + (double)ButtonOffsetX, rectangle.Y + (double)ButtonOffsetY, rectangle.Width + (double)ButtonWidthDelta, rectangle.Height + (double)ButtonHeightDelta);
			}
			else
			{
				result = rectangle;
			}
			return result;
		}

		public void _x_xx___xxx_____x__x_x()
		{
			_xxxxx___x__xxx_xxx_x_x();
			Show();
		}

		public void _xxxxx___x__xxx_xxx_x_x()
		{
			Point mouseLocation = Desktop.MouseLocation;
			mouseLocation.X -= base.Width / 2.0;
			mouseLocation.Y -= base.Height / 2.0;
			base.Location = mouseLocation;
			_xx_xx_x_x_x_xx__x__xx(__x_xx__xx__xxxx_x_x__xx._xx_x___x_xxxxx__xx__xx.Screen);
		}

		public void ___xxx___x___xxx___xx_xx(Widget anchor)
		{
			___xxxxx__xx___xx_x_x_x(anchor);
			Show();
		}

		public void ___xxxxx__xx___xx_x_x_x(Widget anchor)
		{
			Rectangle rectangle = ___xx__xx__xx___xxx_x_x._x___xxxxx___xx_x_xx_xxx.__xx__xx____xx___xxx_x(anchor);
			Point point = new Point(rectangle.Left * 0.5 + rectangle.Right * 0.5, rectangle.Top * 0.5 + rectangle.Bottom * 0.5);
			point.X -= base.Width / 2.0;
			point.Y -= base.Height / 2.0;
			base.Location = point;
			_xx_xx_x_x_x_xx__x__xx(__x_xx__xx__xxxx_x_x__xx._xx_x___x_xxxxx__xx__xx.Screen);
		}

		public void __xxxx_xxxx_x_x__xx_x_xx(Point location)
		{
			base.Location = location;
			_xx_xx_x_x_x_xx__x__xx(__x_xx__xx__xxxx_x_x__xx._xx_x___x_xxxxx__xx__xx.Screen);
		}

		public MenuPopup(Widget ownerWidget)
		{
			___xx__xx__xx___xxx_x_x._x___xxxxx___xx_x_xx_xxx._x_xx__x_______xx_x_x__x(this);
			_anchorWidget = ownerWidget;
			if (WelreLio.Common.ClientInfo.IsWindows && ownerWidget != null)
			{
				___xx__xx__xx___xxx_x_x._x___xxxxx___xx_x_xx_xxx._x___xx_x__xxxxxxx___x_(this, ownerWidget);
			}
			base.Shown += (EventHandler)OnShown;
			base.Closed += (EventHandler)OnClosedOrHidden;
			base.Hidden += (EventHandler)OnClosedOrHidden;
			_xx_x_x_x__x__x__x_xx_x = delegate
			{
				this.Dispose();
			};
		}

		private void OnShown(object sender, EventArgs e)
		{
			_xxx__x_x____xxxxx__x_xx previous = __x_x______x____x();
			if (previous != null)
			{
				previous.Close();
			}
			if (WelreLio.Common.ClientInfo.IsMacOS && _anchorWidget != null)
			{
				___xx__xx__xx___xxx_x_x._x___xxxxx___xx_x_xx_xxx._x___xx_x__xxxxxxx___x_(this, _anchorWidget);
			}
			_x_xx_x_x_xxxxxx___x___x();
			___xx__xx__xx___xxx_x_x._x___xxxxx___xx_x_xx_xxx._x_x_xxx__xxx__xx__xx__x(this);
		}

		public virtual void __x__x_x_xx__x_x__x_x(bool force)
		{
			Dispose();
		}

		private void OnClosedOrHidden(object sender, EventArgs e)
		{
			___xxx___xx______x_x_();
			__x__x___x____xxx_xx__ = DateTime.Now;
		}

		protected override void Dispose(bool disposing)
		{
			_x_x_xxxx_____xx_x______?.Invoke(this, EventArgs.Empty);
			Logger._xx_xx___x__xx_x_xx_xx__(__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(Decode("", "\u0017§ÒN?X$´\u0002R") + GetType().Name, Array.Empty<object>()), 157);
			base.Dispose(disposing);
		}

		public virtual bool _x_____x____xxxxxxxx__
		{
			get
			{
				return true;
			}
		}

		public virtual Rectangle _x__xx_x_____x_x_______
		{
			get
			{
				return base.ScreenBounds;
			}
		}

		public virtual System.Collections.Generic.IEnumerable<Rectangle> _xx____xx___xxxx_xxx___x
		{
			get
			{
				return new System.Collections.Generic.List<Rectangle>();
			}
		}

		public bool __x___xx__x_xxxx
		{
			get
			{
				DateTime? closedAt = this.__x__x___x____xxx_xx__;
				if (closedAt.HasValue)
				{
					return DateTime.Now.Ticks - closedAt.GetValueOrDefault().Ticks < 3333333L;
				}
				return false;
			}
		}

		public bool ____x_xx_xxx___xxx_xx__
		{
			get
			{
				return this.__x__x___x____xxx_xx__.HasValue;
			}
		}

		public Command Run()
		{
			return Run(null);
		}

		public Command Run(WindowFrame parentFrame)
		{
			throw new InvalidOperationException(Decode("×õ\u0081ÆÀÂ\u009D§ª¾µÀµ\u009B\u009BÜke2x\0wAEI3\u000E893\t\nZ[ÏæåäûáÃÄÔá\u00AD¹³³\u0090\u0098Ò\u008Ehdc6sK_\u0012[%g=02\u0017J\u0005\u0017_òåñ»ïÆÅÄÛ\u0081£¤´©\u0089\u0081\u0092\u0091`~3{OL\u000FfR4>\"y\u0017\u000E\u0002\u0019\\íåå¸ýÃ\u008DÄÉ\u00AD¹µ¥²\u009CÌ\u0097\u0093qdydm@H\u001D",
				"\\ \u009A|È¢=ï"));
		}

		public void __xx__x__x_xxxx_____x_xx(double offsetX, double offsetY, Widget relativeTo)
		{
			Rectangle rectangle = ___xx__xx__xx___xxx_x_x._x___xxxxx___xx_x_xx_xxx.__xx__xx____xx___xxx_x(relativeTo);
			Rectangle rectangle2 = relativeTo.ParentWindow.Screen.VisibleBounds;
			double num = rectangle.X + offsetX - base.Width / 2.0;
			num = Math.Max(num, rectangle2.X);
			num = Math.Min(num, rectangle2.Right - base.Width);
			double num2 = rectangle.Y + offsetY - base.Height / 2.0;
			num2 = Math.Max(num2, rectangle2.Y);
			num2 = Math.Min(num2, rectangle2.Bottom - base.Height);
			base.Location = new Point(num, num2);
		}

		public static Rectangle __xx_x__x_xxx__x____xxxx(Rectangle anchorBounds, double preferredHeight, int minimumHeight, Screen screen, bool allowOverlap = false)
		{
			Rectangle result = new Rectangle(anchorBounds.Left, anchorBounds.Bottom, anchorBounds.Width, preferredHeight);
			if (!(anchorBounds.Bottom + preferredHeight <= screen.VisibleBounds.Bottom))
			{
				if (allowOverlap)
				{
					result.Height = Math.Min(screen.VisibleBounds.Height, preferredHeight);
					result.Top = screen.VisibleBounds.Bottom - result.Height;
				}
				else if (anchorBounds.Bottom + minimumHeight <= screen.VisibleBounds.Bottom)
				{
					result.Height = screen.VisibleBounds.Bottom - anchorBounds.Bottom;
				}
				else if (anchorBounds.Top - preferredHeight >= screen.VisibleBounds.Top)
				{
					result.Y = anchorBounds.Top - preferredHeight;
				}
				else if (anchorBounds.Top - minimumHeight >= screen.VisibleBounds.Top)
				{
					result.Height = anchorBounds.Top - screen.VisibleBounds.Top;
					result.Y = anchorBounds.Top - result.Height;
				}
				else
				{
					Logger.__x_xxxx__xxx___x__x____(__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(Decode("", "Y^\u009BA4b¾"), new object[] { screen.Bounds.Height }), 246);
				}
			}
			if (result.X < screen.VisibleBounds.Left)
			{
				result.X = screen.VisibleBounds.Left;
			}
			if (result.X + result.Width > screen.VisibleBounds.Right)
			{
				result.X = screen.VisibleBounds.Right - result.Width;
			}
			return result;
		}

		private static readonly ILogger Logger = _xx_x_xxx_xxxx__x_xx_.___xx_xx_xx_x_x_xx_xxx__(Decode("", "Ô[Ãv"));
	}
}
