using Xwt;
using Xwt.Drawing;

namespace WelreLio.Desktop {
	/// <summary>
	/// The base class for all arrow images.
	/// </summary>
	internal class ArrowImage : Canvas {
		/// <summary>
		/// The controller.
		/// </summary>
		protected __x__x__xxxxxxx_x__x_xx controller;

		/// <summary>
		/// Whether the mouse is currently hovering over this object.
		/// </summary>
		protected bool isMouseOver;

		/// <summary>
		/// The radius of the rounded rectangle.
		/// </summary>
		private const int CornerRadius = 4;

		/// <summary>
		/// The fill alpha of the rounded rectangle when the mouse is not hovering over this object.
		/// </summary>
		private const double IdleFillAlpha = 0.1;

		/// <summary>
		/// The fill alpha of the rounded rectangle when the mouse is hovering over this object.
		/// </summary>
		private const double HoverFillAlpha = 0.8;

		/// <value>
		/// Gets or sets whether the mouse is currently hovering over this object.
		/// </value>
		public bool IsMouseOver {
			get {
				return isMouseOver;
			}
			set {
				if (isMouseOver == value) return;
				isMouseOver = value;
				QueueDraw();
			}
		}

		/// <summary>
		/// Constructs this object.
		/// </summary>
		/// <param name="controller">The controller.</param>
		public ArrowImage(__x__x__xxxxxxx_x__x_xx controller) {
			this.controller = controller;

			MouseEntered += delegate {
				IsMouseOver = true;
			};
			MouseExited += delegate {
				IsMouseOver = false;
			};
			MouseMoved += delegate {
				IsMouseOver = true;
			};
			Cursor = CursorType.Arrow;
		}

		/// <summary>
		/// Draws this object's visuals.
		/// </summary>
		/// <param name="context">The context.</param>
		/// <param name="dirtyRect">The dirty bounds.</param>
		protected override void OnDraw(Context context, Rectangle dirtyRect) {
			if (isMouseOver) {
				Rectangle hoverBounds = Bounds;
				context.RoundRectangle(hoverBounds, CornerRadius);
				context.SetColor(_xxx__xx__x_xxxxxxxx_x__.__x_x__xxxx__x_x__xxxx_x.WithAlpha(HoverFillAlpha));
				context.Fill();
				hoverBounds= hoverBounds.Inflate(-0.5, -0.5);
				context.RoundRectangle(hoverBounds, CornerRadius);
				context.SetColor(_xxx__xx__x_xxxxxxxx_x__.___xx_x__x_______xx);
				context.Stroke();
			} else {
				Rectangle idleBounds = Bounds;
				if (controller._xx_xx_x__xx___x_____x_ == 0) {
					idleBounds.Width -= 2;
					idleBounds.X += 1;
				} else {
					idleBounds.Height -= 2;
					idleBounds.Y += 1;
				}
				context.RoundRectangle(idleBounds, CornerRadius);
				context.SetColor(_xxx__xx__x_xxxxxxxx_x__.__x_x__xxxx__x_x__xxxx_x.WithAlpha(IdleFillAlpha));
				context.Fill();
			}
		}
	}
}
