/*
 * Canvas that draws an icon, or the current frame of an optional animation, with fills and
 * outlines for press, hover, selection, border and focus. A left press while sensitive marks the
 * button pressed and passes it to a static helper. The matching release clears the press, fires
 * Clicked when the position lies within Bounds, and passes the button to a second helper.
 * Title-bar mouse events are routed into the same press and release handlers. Sensitive, Selected
 * and ShowBorder redraw only when their value changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;
using Xwt.Drawing;
using WelreLio.Design;

namespace WelreLio.___xx__x___x__xxx__xxx {
	public class TitleBarImageButton : Canvas, ITitleBarWidget {
		bool pressed;
		bool hovered;
		protected bool highlightOnHover = true;
		bool selected;
		bool bordered;
		Image icon;
		List<Image> animationFrames;
		double animationDuration;
		DateTime animationStart;
		bool animating;
		public event EventHandler<EventArgs> Clicked;

		/// <summary>
		/// A null image throws; otherwise the minimum size starts at the image's size.
		/// </summary>
		public TitleBarImageButton(Image image) {
			if (image == null) {
				throw new Exception(Unscramble("", "\nù\u00899_ÁÜ¸"));
			}
			icon = image;
			MinWidth = image.Width;
			MinHeight = image.Height;
		}

		/// <summary>
		/// Throws with the name appended if the icon cannot be loaded. A tooltip, when given, is
		/// passed through GetText before it is shown.
		/// </summary>
		public TitleBarImageButton(string iconName, string tooltip = null) {
			icon = ___x_xx_xx_x__xx______xx.GetImage(iconName, true);
			if (icon == null) {
				throw new Exception(Unscramble("|@YQ&* \u0010\r\u0006\t\u0010>öþå÷ñ\u0086ËÕÒ®¬´÷ª\u008AÌ\u009F\u0095cm0~sDKV\u001A': ;}", "+;\u0017ª?") + iconName);
			}
			MinWidth = icon.Width;
			MinHeight = icon.Height;
			if (tooltip != null) {
				TooltipText = WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(tooltip, 0, false);
			}
		}

		public override bool Sensitive {
			get {
				return base.Sensitive;
			}
			set {
				// Returning early avoids a redraw on repeated equal assignments, such as each
				// CommandButton.UpdateSensitivity call.
				if (value == base.Sensitive) {
					return;
				}
				base.Sensitive = value;
				QueueDraw();
			}
		}

		protected override void Dispose(bool disposing) {
			base.Dispose(disposing);
			DisposeImages();
		}
		/// <summary>
		/// Frames are loaded with the same loader as the icon. duration is in seconds, because
		/// OnDraw multiplies it by 1000 before comparing it with elapsed milliseconds.
		/// </summary>
		public void SetAnimation(string[] frameNames, double duration) {
			animationDuration = duration;
			animationFrames = new List<Image>();
			foreach (string frameName in frameNames) {
				Image frame = ___x_xx_xx_x__xx______xx.GetImage(frameName, true);
				animationFrames.Add(frame);
			}
		}

		public bool Animating {
			get {
				// Reports false while no frames are set, even after animation was switched on.
				return animating && animationFrames != null;
			}
			set {
				if (animating == value) {
					return;
				}
				animating = value;
				// While on, each rendering tick queues a redraw. A fresh delegate still removes
				// the handler, because delegates with the same target and method compare equal.
				// Turning off redraws once so the static icon returns.
				if (animating) {
					_xx_____xx_xxxx_xx__xxx_._xxxxxx_x__xxxx_xx___xx_.AddRenderingHandler(new EventHandler(OnAnimationTick));
				} else {
					_xx_____xx_xxxx_xx__xxx_._xxxxxx_x__xxxx_xx___xx_.RemoveRenderingHandler(new EventHandler(OnAnimationTick));
					QueueDraw();
				}
			}
		}
		public void OnAnimationTick(object sender, EventArgs args) {
			QueueDraw();
		}

		public bool ReverseAnimation {
			get;
			set;
		}

		/// <summary>
		/// Both references are nulled after disposing, so a second call does nothing.
		/// </summary>
		void DisposeImages() {
			if (icon != null) {
				icon.Dispose();
				icon = null;
			}
			if (animationFrames != null) {
				foreach (Image frame in animationFrames) {
					frame.Dispose();
				}
				animationFrames = null;
			}
		}

		public Image Icon {
			get {
				return icon;
			}
			set {
				// DisposeImages also drops the animation frames, so SetAnimation is needed again
				// after changing Icon. A null value throws when its width is read.
				DisposeImages();
				icon = value;
				MinWidth = icon.Width;
				MinHeight = icon.Height;
				QueueDraw();
			}
		}
		/// <summary>
		/// Uses the same XOR scheme as SelectorButton but without its length check, so a key
		/// shorter than four chars throws IndexOutOfRangeException.
		/// </summary>
		static string Unscramble(string text, string key) {
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++) {
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}

		public bool AlignEnd {
			get;
			set;
		}

		public bool Selected {
			get {
				return selected;
			}
			set {
				if (selected == value) {
					return;
				}
				selected = value;
				QueueDraw();
			}
		}

		public bool ShowBorder {
			get {
				return bordered;
			}
			set {
				if (bordered == value) {
					return;
				}
				bordered = value;
				QueueDraw();
			}
		}

		public Widget TitlebarWidget {
			get {
				return this;
			}
		}

		/// <summary>
		/// Captured presses and releases reuse the ordinary handlers; mouse moves are ignored.
		/// </summary>
		public void TitlebarWidget_MouseCaptured(object sender, ButtonEventArgs args) {
			OnButtonPressed(args);
		}

		public void TitlebarWidget_MouseButtonReleased(object sender, ButtonEventArgs args) {
			OnButtonReleased(args);
		}

		public void TitlebarWidget_MouseMoved(object sender, MouseMovedEventArgs args) {
		}

		protected override void OnButtonPressed(ButtonEventArgs args) {
			// An insensitive button leaves the event unhandled. For other buttons any pointer
			// button marks it handled, but only the left one starts a press.
			if (!Sensitive) {
				return;
			}
			args.Handled = true;
			if (args.Button == PointerButton.Left) {
				pressed = true;
				_xx_____xx_xxxx_xx__xxx_._xxxxxx_x__xxxx_xx___xx_._xxx_xxx__x__xx____x___x(this);
				QueueDraw();
			}
		}

		protected override void OnButtonReleased(ButtonEventArgs args) {
			// A press started by this button is always cleared and its helper call made, even when
			// the pointer was released outside Bounds and Clicked does not fire.
			if (pressed) {
				args.Handled = true;
				pressed = false;
				if (Bounds.Contains(args.Position) && Clicked != null) {
					Clicked(this, args);
				}
				_xx_____xx_xxxx_xx__xxx_._xxxxxx_x__xxxx_xx___xx_.___xx_x_xx____x___(this);
				QueueDraw();
			}
		}
		/// <summary>
		/// Raises Clicked directly, with no Sensitive check or press tracking.
		/// </summary>
		public void PerformClick() {
			if (Clicked != null) {
				Clicked(this, EventArgs.Empty);
			}
		}
		protected override void OnMouseEntered(EventArgs args) {
			hovered = true;
			QueueDraw();
		}

		protected override void OnMouseExited(EventArgs args) {
			hovered = false;
			QueueDraw();
		}

		protected override void OnGotFocus(EventArgs args) {
			QueueDraw();
		}

		protected override void OnLostFocus(EventArgs args) {
			QueueDraw();
		}

		protected override void OnDraw(Context ctx, Rectangle dirtyRect) {
			if (icon == null) {
				return;
			}
			// Insets 1.5 px on every side, 3 px per dimension, so fills, outlines and the focus
			// ring stay inside the widget.
			Rectangle bounds = Bounds;
			bounds.X += 1.5;
			bounds.Y += 1.5;
			bounds.Width -= 3.0;
			bounds.Height -= 3.0;
			bool hot = hovered && Sensitive;
			bool highlight = hot && highlightOnHover;
			double radius = WelreLio._x_x___xxx_xx___xxx__x_._______x_xx__xx_x._xxx_xxxxxxxxx_x____xxxx ? 2 : 0;
			// For example, an inset width of 4 gives 2 >= 2, so the radius becomes 1.
			if (radius >= bounds.Width / 2.0) {
				radius /= 2.0;
			}
			// Only one background is filled, checked in the order pressed-while-highlighted,
			// selected, highlighted; a press without hover falls through to the later cases.
			if (pressed & highlight) {
				((DrawingPath)ctx).RoundRectangle(bounds, radius);
				ctx.SetColor(_x_x_____x____xx___xx_.Text.WithAlpha(0.15));
				ctx.Fill();
			} else if (selected) {
				((DrawingPath)ctx).RoundRectangle(bounds, radius);
				ctx.SetColor(_x_x_____x____xx___xx_.Text.WithAlpha(0.1));
				ctx.Fill();
			} else if (highlight) {
				((DrawingPath)ctx).RoundRectangle(bounds, radius);
				ctx.SetColor(_x_x_____x____xx___xx_._xx_x_xx_xxxxxxxx_xx__xx.WithAlpha(0.65));
				ctx.Fill();
			}
			// Icon opacity is 1.0 when sensitive and hovered, 0.6 when only sensitive, 0.3 when
			// insensitive but animating, and 0.2 otherwise.
			double alpha = Sensitive ? hot ? 1.0 : 0.6 : Animating ? 0.3 : 0.2;
			Image frame = icon;
			if (Animating && animationFrames != null && animationFrames.Count > 0) {
				// Maps elapsed time within one period onto a frame. With duration 1 s, 4 frames
				// and 2600 ms elapsed, 600/1000*4 = 2.4 gives index 2, or 4-(1+2) = 1 when
				// reversed; the clamp guards both ends.
				int index = (int)(((DateTime.Now - animationStart).TotalMilliseconds % (animationDuration * 1000.0)) / (animationDuration * 1000.0) * animationFrames.Count);
				if (ReverseAnimation) {
					index = animationFrames.Count - (1 + index);
				}
				index = Math.Max(0, Math.Min(index, animationFrames.Count - 1));
				frame = animationFrames[index];
			}
			// The centred position is truncated to whole pixels.
			ctx.DrawImage(frame, (int)(bounds.Center.X - (frame.Width / 2.0)), (int)(bounds.Center.Y - (frame.Height / 2.0)), alpha);
			if (bordered) {
				((DrawingPath)ctx).RoundRectangle(bounds, radius);
				ctx.SetColor(_x_x_____x____xx___xx_.Text.WithAlpha(0.25));
				ctx.SetLineWidth(1);
				ctx.Stroke();
			}
			// Highlighted or selected buttons get this outline on top of any ShowBorder outline.
			if (highlight || selected) {
				((DrawingPath)ctx).RoundRectangle(bounds, radius);
				ctx.SetColor(_x_x_____x____xx___xx_.Text.WithAlpha(0.25));
				ctx.SetLineWidth(1);
				ctx.Stroke();
			}
			// The focus ring is drawn only when the same flag that gives rounded corners is set.
			if (HasFocus && WelreLio._x_x___xxx_xx___xxx__x_._______x_xx__xx_x._xxx_xxxxxxxxx_x____xxxx) {
				ctx.SetColor(_x_x_____x____xx___xx_._xx_xx_x_xx__xxxxxx_xx);
				ctx.SetLineWidth(3.5);
				((DrawingPath)ctx).RoundRectangle(bounds, radius);
				ctx.Stroke();
			}
		}
	}
}
