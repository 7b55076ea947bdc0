/*
 * Draws the strip across the top of the main window and handles its clicks, with an avatar box and
 * a command button at the right edge and, when the cloud server entry is in the test environment,
 * a red text label. A click is a pair of calls: OnButtonPressed records which area a left press
 * landed on, and OnButtonReleased runs that area's action only if the release lands on the same
 * area. Mouse move and exit events update hover flags, whose setters queue a redraw, and OnDraw
 * reads those flags to choose the normal or hover images. Other widgets can pass presses in
 * through the forwarding method, which converts them to this canvas's coordinates first.
 */
using System;
using System.Linq;
using WelreLio._____x__x__x__xxx_______;
using WelreLio._____x__x__x__xxx_______._x__x___x__x___x___x_x;
using WelreLio._xx_x_____x___x._xxx__x_x__xx_x_x_xxxx__;
using WelreLio._xx_x_____x___x._xxx__x_x__xx_x_x_xxxx__._x__xx__x___xxxxx_xx__;
using WelreLio._xxxx_____x_xx_;
using WelreLio._xxxx_____x_xx_._____x__x__x__xxx;
using WelreLio._xxxx_____x_xx_._x_xxxx__x_xx_xxxx___;
using WelreLio._xxxx_____x_xx_._xx_xx_x__x_x__xx;
using WelreLio._xxxx__x_xxx_x_x_x___x__._xxxxxx___x___xx_x_xx_x___;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
	public class TitleBar : Canvas
	{
		private enum HitArea
		{
			None,
			Avatar,
			SecondaryButton,
			CommandButton
		}

		private const bool DefaultState = true;

		private const double CornerRadius = 5.0;

		private const int Padding = 7;

		/// <summary>
		/// Vertical offset used to place the account popup below the monitor's top edge: 34 on Mac,
		/// 28 elsewhere.
		/// </summary>
		public static readonly double __x_x_x_xxx_xx____xx___ = (____x__xxxxxxx__xxxx_.IsMac ? 34 : 28);

		private Image secondaryImage;

		private Image secondaryHoverImage;

		private Image commandImage;

		private Image commandHoverImage;

		private readonly DesktopMainWindow owner;

		private readonly TextLayout labelLayout;

		private bool showLabel;

		private bool secondaryHovered;

		private bool commandHovered;

		private bool mouseInside;

		/// <summary>
		/// Area hit by the last left press, compared with the release position so that a press and
		/// release on different areas does nothing.
		/// </summary>
		private HitArea pressedArea;

		private const double ButtonSize = 30.0;

		/// <summary>
		/// True after an enter or any move event, and false after an exit.
		/// </summary>
		public bool _xx_xxx__xxx_xx_xx_x_xxx => mouseInside;

		public TitleBar(DesktopMainWindow owner, Image secondaryImage, Image secondaryHoverImage, Image commandImage, Image commandHoverImage)
		{
			this.owner = owner;
			this.secondaryImage = secondaryImage;
			this.secondaryHoverImage = secondaryHoverImage;
			this.commandImage = commandImage;
			this.commandHoverImage = commandHoverImage;
			_x_xx__xx__x_xxx___x_xx_.Platform.Register(this);
			base.MouseMoved += HandleMouseMoved;
			base.MouseExited += HandleMouseExited;
			base.MouseEntered += HandleMouseEntered;
			labelLayout = new TextLayout();
			labelLayout.Text = DecodeString(":4ÕÍÝØÜè\u008Bÿö\u0084\u0082", "");
			labelLayout.SetFontWeight(Xwt.Drawing.FontWeight.Bold, 0, labelLayout.Text.Length);
			labelLayout.Font = labelLayout.Font.WithSize(20.0);
			// Single throws unless exactly one server entry matches CloudServer, so construction
			// fails if there are none or several.
			WelreLio._xx_x_____x___x._xxx__x_x__xx_x_x_xxxx__._x_x_xxxxxxx___xxx__ environment = _x_xx__xx__x_xxx___x_xx_._x_x_xx___x_xx_xxxx_x__x.GetServers().Single((WelreLio._xx_x_____x___x._xxx__x_x__xx_x_x_xxxx__._x_x_xxxxxxx___xxx__ item) => ((WelreLio._xx_x_____x___x._xxx__x_x__xx_x_x_xxxx__.ServerAccount)item).___xxx_x___x_xx____x_ == WelreLio._xx_x_____x___x._xxx__x_x__xx_x_x_xxxx__._x_x_xxxxxxx___xxx__.CloudServer);
			// Computed once at construction, so the label does not update if the environment
			// changes later.
			showLabel = environment.____xx_x__x_xxx___xx__ == WelreLio._xx_x_____x___x._xxx__x_x__xx_x_x_xxxx__._x_x_xxxxxxx___xxx__.TestServer;
		}

		/// <summary>
		/// Shifts the coordinates from the source widget's space into this canvas's space, then
		/// runs the normal press logic. For example, with the source at screen X 500, this canvas
		/// at 200 and a press at X 10, the press is tested at X 310.
		/// </summary>
		public void _xxxxxx________x___xx_xx(ButtonEventArgs args, Widget source)
		{
			args.X += source.ScreenBounds.X - ScreenBounds.X;
			args.Y += source.ScreenBounds.Y - ScreenBounds.Y;
			OnButtonPressed(args);
		}

		/// <summary>
		/// Areas are tested in a fixed order, avatar first. Bounds are open, so for example x
		/// exactly equal to AvatarLeft falls into neither the command area nor the avatar area.
		/// </summary>
		private HitArea HitTest(double x, double y)
		{
			if (IsOverAvatar(x, y))
			{
				return HitArea.Avatar;
			}
			if (IsOverSecondary(x, y))
			{
				return HitArea.SecondaryButton;
			}
			if (IsOverCommand(x, y))
			{
				return HitArea.CommandButton;
			}
			return HitArea.None;
		}

		/// <summary>
		/// Marks the event handled whenever a press was recorded, even if the release lands
		/// elsewhere. The command case breaks out of the switch so that it reaches the system-menu
		/// call below.
		/// </summary>
		protected override void OnButtonReleased(ButtonEventArgs args)
		{
			if (pressedArea != HitArea.None)
			{
				args.Handled = true;
				if (pressedArea == HitTest(args.X, args.Y))
				{
					switch (pressedArea)
					{
					default:
						return;
					case HitArea.Avatar:
						___xxxx_xxxxx___xxxxxx_();
						return;
					case HitArea.SecondaryButton:
						MainMenu.Get<WelreLio._xxxx__x_xxx_x_x_x___x__.TitleBarSecondaryCommand>()._xx____x___x___xxxx(new ___________x_xxxxx_xx_x(__xxxxxxxx__xx___xx_____.Tab));
						return;
					case HitArea.CommandButton:
						break;
					}
					_xxx__x______xx______x();
				}
			}
		}

		/// <summary>
		/// Presses with other buttons leave pressedArea as it was.
		/// </summary>
		protected override void OnButtonPressed(ButtonEventArgs args)
		{
			if (args.Button == PointerButton.Left)
			{
				pressedArea = HitTest(args.X, args.Y);
				if (pressedArea != HitArea.None)
				{
					args.Handled = true;
				}
			}
		}

		/// <summary>
		/// The command button sits directly left of the avatar. For example, with Left 0 and Width
		/// 800, AvatarLeft is 767 and CommandLeft is 737.
		/// </summary>
		private double CommandLeft => AvatarLeft - 30.0;

		private double CommandTop => AvatarTop + 2.0;

		private double SecondaryLeft => AvatarLeft - secondaryImage.Width - 7.0 - 30.0;

		private double SecondaryTop => Bounds.Top + 7.0;

		/// <summary>
		/// Leaves a 3-pixel right margin: the 30-pixel avatar ends at Left + Width - 3.
		/// </summary>
		private double AvatarLeft => Bounds.Left + Bounds.Width - 30.0 - 3.0;

		/// <summary>
		/// On Mac the avatar is pushed down 3 pixels, and the command image sits 2 pixels lower
		/// still.
		/// </summary>
		private double AvatarTop => Bounds.Top + (____x__xxxxxxx__xxxx_.IsMac ? 3 : 0);

		private static string DecodeString(string data, string key)
		{
			if (key.Length < 4) return data;
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = data.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ ((c + i * 7) % 255));
			}
			return new string(array);
		}

		/// <summary>
		/// Only an upper limit is checked on y, so any point above AvatarTop + 37 counts; on
		/// Windows with Top 0 that means y below 37.
		/// </summary>
		private bool IsOverCommand(double x, double y)
		{
			if (x > CommandLeft && x < CommandLeft + 30.0 && y < AvatarTop + 30.0 + 7.0)
			{
				return true;
			}
			return false;
		}

		private bool IsSecondaryHidden => true;

		private bool IsOverSecondary(double x, double y)
		{
			if (IsSecondaryHidden)
			{
				return false;
			}
			if (x > SecondaryLeft && x < SecondaryLeft + secondaryImage.Width && y < SecondaryTop + secondaryImage.Height + 7.0)
			{
				return true;
			}
			return false;
		}

		private bool IsOverAvatar(double x, double y)
		{
			if (x > AvatarLeft && x < AvatarLeft + 30.0 && y < AvatarTop + 30.0 + 7.0)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Runs the system menu command looked up through MainMenu, passing a command object tagged
		/// with the Mouse source.
		/// </summary>
		public void _xxx__x______xx______x()
		{
			___________x_xxxxx_xx_x command = new ___________x_xxxxx_xx_x(__xxxxxxxx__xx___xx_____.Mouse);
			MainMenu.Get<WelreLio._xxxx__x_xxx_x_x_x___x__._____xx_xx_x__x_x__xx.ShowSystemMenuCommand>()._xx____x___x___xxxx(command);
		}

		/// <summary>
		/// Does nothing without a current user. Otherwise it places the popup flush with the
		/// monitor's right edge and __x_x_x_xxx_xx____xx___ pixels below the monitor's top.
		/// </summary>
		public void ___xxxx_xxxxx___xxxxxx_()
		{
			if (!DesktopMainWindow.Current.CurrentUserId.HasValue)
			{
				return;
			}
			AccountPopup popup = new AccountPopup(this, DesktopMainWindow.Current.CurrentUserId.Value);
			Rectangle monitorBounds = _x_xx__xx__x_xxx___x_xx_.Platform._x__xx_xx_x______x_xx_x_(this);
			Point point = new Point(monitorBounds.Right - popup.Width, monitorBounds.Top + __x_x_x_xxx_xx____xx___);
			popup.Location = point;
			popup._xx_x__xx___x_x_xxxxx_xx();
			popup.Show();
		}

		private void HandleMouseEntered(object sender, EventArgs e)
		{
			mouseInside = true;
		}

		/// <summary>
		/// The setter only queues a redraw when the value changes, so repeated mouse moves over the
		/// same area do not repaint.
		/// </summary>
		private bool SecondaryHovered
		{
			set
			{
				if (secondaryHovered != value)
				{
					secondaryHovered = value;
					QueueDraw();
				}
			}
		}

		private bool CommandHovered
		{
			set
			{
				if (commandHovered != value)
				{
					commandHovered = value;
					QueueDraw();
				}
			}
		}

		private void HandleMouseExited(object sender, EventArgs e)
		{
			SecondaryHovered = false;
			CommandHovered = false;
			mouseInside = false;
		}

		private void HandleMouseMoved(object sender, MouseMovedEventArgs e)
		{
			SecondaryHovered = IsOverSecondary(e.X, e.Y);
			// Hover is shown only while the pointer is over the command area and the system menu
			// command's check returns true for a mouse-sourced command.
			CommandHovered = IsOverCommand(e.X, e.Y) && MainMenu.Get<WelreLio._xxxx__x_xxx_x_x_x___x__._____xx_xx_x__x_x__xx.ShowSystemMenuCommand>()._xxx____xxx__x_xxx_xxxx_(new ___________x_xxxxx_xx_x(__xxxxxxxx__xx___xx_____.Mouse));
			mouseInside = true;
		}

		/// <summary>
		/// The header is the owner's value plus 26 pixels tall. Windows fills the whole bounds,
		/// while Mac fills only the header, with rounded top corners.
		/// </summary>
		protected override void OnDraw(Context ctx, Rectangle dirtyRect)
		{
			Rectangle bounds = Bounds;
			double headerHeight = owner._____x___x_xxxxx____xxxx + 23 + 3;
			Rectangle headerRect = new Rectangle(bounds.Left, bounds.Top, bounds.Width, headerHeight);
			if (____x__xxxxxxx__xxxx_.IsWindows)
			{
				ctx.Rectangle(bounds);
				ctx.SetColor(GuiColors.__xxxx_x_xx__xxxx_____xx);
				ctx.Fill();
			}
			if (____x__xxxxxxx__xxxx_.IsMac)
			{
				AddTopRoundedRectangle(ctx, headerRect, 5.0);
				ctx.SetColor(GuiColors.__xxxx_x_xx__xxxx_____xx);
				ctx.Fill();
			}
			if (!IsSecondaryHidden)
			{
				ctx.DrawImage(secondaryHovered ? secondaryHoverImage : secondaryImage, SecondaryLeft, SecondaryTop, 1.0);
			}
			if (showLabel)
			{
				ctx.SetColor(Colors.Red);
				ctx.DrawTextLayout(labelLayout, SecondaryLeft - (____x__xxxxxxx__xxxx_.IsWindows ? 65 : 55), SecondaryTop - (____x__xxxxxxx__xxxx_.IsWindows ? 10 : 2));
			}
			// Starts from a 30-pixel default image, replaced by the user's image only when a tab
			// is selected and the current user is set and is not the guest ID. QueueDraw is passed
			// so the callee can ask for a repaint.
			Image image = _x_xx__xx__x_xxx___x_xx_._xx_x_xxxx____xx_x__xx_x._xx_x_xx____xxx__xxx_xxx(30);
			if (owner.TabSelector.SelectedTab != null)
			{
				Guid? userId = owner.CurrentUserId;
				if (userId.HasValue && userId.Value != WelreLio._xx_x_____x___x._xxx__x_x__xx_x_x_xxxx__.___x____xxxx_x_xxx____xx.GuestUserId)
				{
					Guid value = userId.Value;
					image = _x_xx__xx__x_xxx___x_xx_._xx_x_xxxx____xx_x__xx_x.__x____xx_x__xx_xxx__(value, 30, QueueDraw);
				}
			}
			// A 31×31 rectangle offset by half a pixel puts the 1-pixel stroke on whole pixels
			// just around the 30-pixel avatar.
			ctx.Rectangle(AvatarLeft - 0.5, AvatarTop - 0.5, 31.0, 31.0);
			ctx.SetColor(GuiColors.__xx_____xx_xx__x___xx_x);
			ctx.Stroke();
			ctx.DrawImage(image, AvatarLeft, AvatarTop, 1.0);
			ctx.DrawImage(commandHovered ? commandHoverImage : commandImage, CommandLeft, CommandTop, 1.0);
		}

		/// <summary>
		/// Grows the rectangle by half a pixel on each side, then traces the top-left arc from 180
		/// to 270 degrees, the top edge and the top-right arc from 270 to 0 degrees. It then runs
		/// straight down the right edge and along the bottom, so both bottom corners stay square.
		/// </summary>
		private void AddTopRoundedRectangle(Context ctx, Rectangle rect, double radius)
		{
			rect.X -= 0.5;
			rect.Y -= 0.5;
			rect.Width += 1.0;
			rect.Height += 1.0;
			ctx.MoveTo(rect.Left, rect.Top + radius);
			ctx.Arc(rect.Left + radius, rect.Top + radius, radius, 180.0, 270.0);
			ctx.LineTo(rect.Left + rect.Width - radius, rect.Top);
			ctx.Arc(rect.Left + rect.Width - radius, rect.Top + radius, radius, 270.0, 0.0);
			ctx.LineTo(rect.Left + rect.Width, rect.Top + rect.Height);
			ctx.LineTo(rect.Left, rect.Top + rect.Height);
			ctx.ClosePath();
		}
	}
}
