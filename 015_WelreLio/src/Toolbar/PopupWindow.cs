/*
 * Borderless, semi-transparent window that shows a TabView's button and info label at their own
 * bounds over a filled background. DetachToFrame moves the tab into a newly created PopupFrame
 * placed at this window's position plus platform offsets. ReturnToFrame hands it back to an
 * existing frame. Both empty the layout before the hand-off and dispose the window afterwards.
 */
using Xwt;
using Xwt.Drawing;
using WelreLio.Translations;

namespace WelreLio.Toolbar
{
	public class PopupWindow : Window
	{
		TabView Tab;
		PopupLayout mainLayout;
		Size Size;

		/// <summary>
		/// The iPhone check runs first and wins over the desktop check. A desktop window at X 100
		/// gives a frame X of 107.
		/// </summary>
		static double XOffset {
			get {
				if (_DevicePara._IsIPhoneDevice)
					return 0;
				if (_Device.IsDesktop)
					return 7;
				else
					return 0;
			}
		}

		static double YOffset {
			get {
				if (_DevicePara._IsIPhoneDevice)
					return -13;
				if (_Device.IsDesktop)
					return -1;
				else
					return -24;
			}
		}

		/// <summary>
		/// The layout is sized to the popup bounds plus the button's height, so both children fit
		/// vertically.
		/// </summary>
		public PopupWindow (TabView tab, double x_pos, double y_pos, Size size)
		{
			_Device.WindowStyler.Register (this);
			_Device.WindowStyler.ApplyTheme (this);
			ShowInTaskbar = false;
			Decorated = false;

			Tab = tab;
			Size = size;

			Rectangle button_bounds = Tab.ButtonBounds;
			Rectangle main_bounds = Tab.PopupBounds;
			mainLayout = new PopupLayout (main_bounds);
			Content = mainLayout;

			mainLayout.AddChild (Tab, button_bounds);

			mainLayout.AddChild (Tab.InfoLabel, main_bounds);

			mainLayout.WidthRequest = main_bounds.Width;
			mainLayout.HeightRequest = main_bounds.Height + button_bounds.Height;

			X = x_pos;
			Y = y_pos;

			Tab.InfoLabel.Show ();

			this.Opacity = 0.75;
			Padding = 0.0;
			Show ();

			// AfterShow runs after Show, once the window exists on screen.
			_Device.WindowStyler.AfterShow (this);
		}

		public void DetachToFrame ()
		{
			// Releases Tab and its label from this layout before PopupFrame.Create takes the tab.
			mainLayout.Clear ();
			PopupFrame parent = PopupFrame.Create (Tab);
			parent.Width = Size.Width;
			parent.Height = Size.Height;
			// Position plus offsets: on desktop, (100, 200) becomes (107, 199).
			parent.Location = new Point (X + XOffset, Y + YOffset);
			parent.Show ();
			if (_DevicePara._IsIPhoneDevice)
				parent.BringToFront ();
			Dispose ();
		}

		public void ReturnToFrame (PopupFrame oldFrame)
		{
			mainLayout.Clear ();
			oldFrame.AttachTab (Tab);
			Dispose ();
		}

		/// <summary>
		/// Canvas that paints only FillBounds with the popup fill colour; the button area outside
		/// it is left unpainted.
		/// </summary>
		public class PopupLayout : Canvas
		{
			Rectangle FillBounds;

			public PopupLayout (Rectangle fillBounds)
			{
				FillBounds = fillBounds;
			}

			protected override void OnDraw (Context ctx, Rectangle dirtyRect)
			{
				ctx.Rectangle (FillBounds);
				ctx.SetColor (_ToolbarColorScheme.PopupFillColor);
				ctx.Fill ();
			}
		}
	}
}
