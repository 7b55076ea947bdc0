/*
 * Draws an image button on a canvas and tracks pointer state itself. The hover, press, selection
 * and outline flags each queue a redraw when they change. OnDraw paints a tinted background, then
 * the image at an alpha set by sensitivity and hover, then strokes on top. A left press followed
 * by a release inside the bounds raises _xx__xxxx_xxx_x_xxxx__x. While animating, a list of frames
 * replaces the still image, with redraws driven by a handler registered on
 * __x____x__x_xx_xxxx_xxx._xxxx_x__x____xx_xx_x_x_, and the button disposes its images when they
 * are replaced or when it is disposed.
 */
using System;
using WelreLio;
using Xwt;
using Xwt.Drawing;
using WelreLio.Design;

namespace WelreLio._xx__xxx_x__x__xxx_xx_xx {
public class _x___xxx____xxxx__x_x__x : Canvas, ITitleBarWidget {
	private bool isPressed;
	private bool isHovered;
	private bool isSelected;
	private bool isOutlined;
	private Image image;
	private System.Collections.Generic.List<Image> animationFrames;
	private double animationDuration;
	private DateTime animationStart;
	private bool isAnimating;

	public event EventHandler<EventArgs> _xx__xxxx_xxx_x_xxxx__x;
	/// <summary>
	/// When false, hovering no longer paints the highlight background or border, though the image
	/// still draws at full alpha.
	/// </summary>
	protected bool __x_____xxx_x__xxxx_xxxx = true;
	public _x___xxx____xxxx__x_x__x(Image buttonImage) {
		if(buttonImage == null) {
			throw new Exception(DecodeString("¨kd~{AUgX]$/\u0013-+\u0012\u0002\u001A[ëäñðû\u0085ÏÒÔ¯§»ö¿\u0081Ë\u009C\u008Cmd", "æÇ\u009E¯ú,"));
		}
		image = buttonImage;
		MinWidth = buttonImage.Width;
		MinHeight = buttonImage.Height;
	}
	public _x___xxx____xxxx__x_x__x(string imageName, string tooltip = null) {
		image = _x_x_x___x__x_xx__xx__x._x_x____x_xx__xxx_x_x_x(imageName, true);
		// A failed load throws during construction instead of leaving a button with nothing to
		// draw.
		if(image == null) {
			throw new Exception(DecodeString("", "q»öÛ\u0084") + imageName);
		}
		MinWidth = image.Width;
		MinHeight = image.Height;
		if(tooltip != null) {
			base.TooltipText = WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(tooltip, 0, false);
		}
	}
	public override bool Sensitive {
		get {
			return base.Sensitive;
		}
		set {
			// Redraw only on a real change, since both the image alpha and the hover highlight
			// depend on sensitivity.
			if(value == base.Sensitive) {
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
	/// duration is in seconds, because OnDraw multiplies it by 1000 to get the cycle length in
	/// milliseconds, and the frames are kept in the order given and owned by this button.
	/// </summary>
	public void _xx__xxx__x__xxxx_x_xxx_(string[] frameNames, double duration) {
		animationDuration = duration;
		animationFrames = new System.Collections.Generic.List<Image>();
		foreach(var frameName in frameNames) {
			Image frame = _x_x_x___x__x_xx__xx__x._x_x____x_xx__xxx_x_x_x(frameName, true);
			animationFrames.Add(frame);
		}
	}
	public bool _______xx__x__x____xxx_ {
		get {
			return isAnimating && animationFrames != null;
		}
		set {
			// The guard compares against isAnimating rather than the getter, so the handler is
			// subscribed or removed once per real transition, even when no frames are loaded.
			if(isAnimating == value) {
				return;
			}
			isAnimating = value;
			if(isAnimating) {
				__x____x__x_xx_xxxx_xxx._xxxx_x__x____xx_xx_x_x_.__xx_xx_xxxxxx_xx_(new EventHandler(_xx__xx_xxx_x___x_x_xxxx));
			} else {
				__x____x__x_xx_xxxx_xxx._xxxx_x__x____xx_xx_x_x_._x__x___x__x__xxx___x_x(new EventHandler(_xx__xx_xxx_x___x_x_xxxx));
				// One more redraw lets the still image replace the last animation frame.
				QueueDraw();
			}
		}
	}
	private static string DecodeString(string encoded, string key) {
		char seed = (char)(key[0] + key[1] + key[2] + key[3]);
		char[] chars = encoded.ToCharArray();
		for(int i = 0; i < chars.Length; i++) {
			chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
		}
		return new string(chars);
	}
	public void _xx__xx_xxx_x___x_x_xxxx(object sender, System.EventArgs args) {
		QueueDraw();
	}
	public bool _x__x_x__xx_xx__xx__x_x_ { get; set; }
	private void DisposeImages() {
		if(image != null) {
			image.Dispose();
			image = null;
		}
		if(animationFrames != null) {
			foreach(var frame in animationFrames) {
				frame.Dispose();
			}
			animationFrames = null;
		}
	}
	/// <summary>
	/// Setting disposes the current image and every animation frame, so the caller hands over
	/// ownership of value, and any frames must be loaded again afterwards.
	/// </summary>
	public Image __x_xxxxx_xxx_xx_xxxxx_ {
		get {
			return image;
		}
		set {
			DisposeImages();
			image = value;
			MinWidth = image.Width;
			MinHeight = image.Height;
			QueueDraw();
		}
	}
	public bool _x__x_xx_xxxxx___xx____x { get; set; }
	public bool ___x______xxxx_xx_xxx_ {
		get {
			return isSelected;
		}
		set {
			if(isSelected == value) {
				return;
			}
			isSelected = value;
			QueueDraw();
		}
	}
	public bool _x_xx___x_x_____xx_x_x__ {
		get {
			return isOutlined;
		}
		set {
			if(isOutlined == value) {
				return;
			}
			isOutlined = value;
			QueueDraw();
		}
	}
	public Xwt.Widget _x_x_xxxxxxxx__x__x__xx_ {
		get {
			return this;
		}
	}
	/// <summary>
	/// These public handlers let another widget forward its pointer events into the same press and
	/// release logic.
	/// </summary>
	public void __x_xxxxxxx__xxxx_xx_x(object sender, ButtonEventArgs args) {
		OnButtonPressed(args);
	}
	public void _x_______x_xx__xx___xxx_(object sender, ButtonEventArgs args) {
		OnButtonReleased(args);
	}
	public void _x_xx__xx____x__x__xxx_x(object sender, MouseMovedEventArgs args) {
	}
	/// <summary>
	/// While sensitive, every button press is marked handled, but only the left button starts a
	/// press, and an insensitive button lets the event pass on.
	/// </summary>
	protected override void OnButtonPressed(ButtonEventArgs args) {
		if(!Sensitive) {
			return;
		}
		args.Handled = true;
		if(args.Button == PointerButton.Left) {
			isPressed = true;
			__x____x__x_xx_xxxx_xxx._xxxx_x__x____xx_xx_x_x_._x_xxx_xxx_x___xx_x_x___(this);
			QueueDraw();
		}
	}
	protected override void OnButtonReleased(ButtonEventArgs args) {
		// A release counts only after a press on this button and raises the click only inside
		// Bounds, so dragging off cancels it. Either way the press is cleared and this widget is
		// passed back to the shared object.
		if(isPressed) {
			args.Handled = true;
			isPressed = false;
			if(Bounds.Contains(args.Position) && _xx__xxxx_xxx_x_xxxx__x != null) {
				_xx__xxxx_xxx_x_xxxx__x(this, args);
			}
			__x____x__x_xx_xxxx_xxx._xxxx_x__x____xx_xx_x_x_.____xxx_xxxx_____xx_xx(this);
			QueueDraw();
		}
	}
	/// <summary>
	/// Raises the click directly with EventArgs.Empty, without checking Sensitive or the press
	/// state.
	/// </summary>
	public void _x_xxx_x_x__x___xxxxxx_x() {
		if(_xx__xxxx_xxx_x_xxxx__x != null) {
			_xx__xxxx_xxx_x_xxxx__x(this, EventArgs.Empty);
		}
	}
	protected override void OnMouseEntered(EventArgs args) {
		isHovered = true;
		QueueDraw();
	}
	protected override void OnMouseExited(EventArgs args) {
		isHovered = false;
		QueueDraw();
	}
	protected override void OnGotFocus(EventArgs args) {
		QueueDraw();
	}
	protected override void OnLostFocus(EventArgs args) {
		QueueDraw();
	}
	protected override void OnDraw(Context ctx, Rectangle dirtyRect) {
		if(image == null) {
			return;
		}
		var bounds = Bounds;
		// Insetting by 1.5 and shrinking by 3 keeps the border inside the widget and puts 1-pixel
		// strokes on pixel centres.
		bounds.X += 1.5;
		bounds.Y += 1.5;
		bounds.Width -= 3;
		bounds.Height -= 3;
		var hovered = isHovered && Sensitive;
		var highlighted = hovered && __x_____xxx_x__xxxx_xxxx;
		double radius = WelreLio.____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsMacOs ? 2 : 0;
		// The radius of 2 is halved when the inset width is 4 or less, so a width of 3.5 gives a
		// radius of 1.
		if(radius >= bounds.Width / 2) {
			radius /= 2;
		}
		// Only one background is painted, in this priority: pressed and highlighted, then
		// selected, then plain highlight.
		if(isPressed && highlighted) {
			ctx.RoundRectangle(bounds, radius);
			ctx.SetColor(____x_xxxx_x____xx_x._x__x__x___x_____x_x_x_(_x__x_xx__xxx_x_xx___.___x_______xx___xx_____x, 0.15));
			ctx.Fill();
		} else if(isSelected) {
			ctx.RoundRectangle(bounds, radius);
			ctx.SetColor(____x_xxxx_x____xx_x._x__x__x___x_____x_x_x_(_x__x_xx__xxx_x_xx___.___x_______xx___xx_____x, 0.1));
			ctx.Fill();
		} else if(highlighted) {
			ctx.RoundRectangle(bounds, radius);
			ctx.SetColor(____x_xxxx_x____xx_x._x__x__x___x_____x_x_x_(_x__x_xx__xxx_x_xx___._x_x_xxx__xx_xx_x__x, 0.65));
			ctx.Fill();
		}
		// A sensitive button draws at 1 when hovered and 0.6 otherwise, and an insensitive one at
		// 0.3 while animating and 0.2 when still.
		var alpha = Sensitive ? hovered ? 1 : 0.6 : _______xx__x__x____xxx_ ? 0.3 : 0.2;
		var drawnImage = image;
		if(_______xx__x__x____xxx_ && animationFrames != null && animationFrames.Count > 0) {
			// The frame comes from the position within the current cycle. With 0.5 s and 4 frames,
			// 1375 ms gives 1375 % 500 = 375, and 375 / 500 * 4 = 3, which reversed playback maps
			// to 4 - (1 + 3) = 0.
			int frame = (int)((System.DateTime.Now - animationStart).TotalMilliseconds % (animationDuration * 1000) / (animationDuration * 1000) * (animationFrames.Count));
			if(_x__x_x__xx_xx__xx__x_x_) {
				frame = animationFrames.Count - (1 + frame);
			}
			// Clamping keeps the index inside the list, even for a negative elapsed time or
			// rounding at the cycle edge.
			frame = System.Math.Max(0, System.Math.Min(frame, animationFrames.Count - 1));
			drawnImage = this.animationFrames[frame];
		}
		// The image is centred in the inset bounds, with its position truncated to whole pixels.
		ctx.DrawImage(drawnImage, (int)(bounds.Center.X - (drawnImage.Width / 2)), (int)(bounds.Center.Y - (drawnImage.Height / 2)), alpha);
		if(isOutlined) {
			ctx.RoundRectangle(bounds, radius);
			ctx.SetColor(____x_xxxx_x____xx_x._x__x__x___x_____x_x_x_(_x__x_xx__xxx_x_xx___.___x_______xx___xx_____x, 0.25));
			ctx.SetLineWidth(1);
			ctx.Stroke();
		}
		// Selection and highlight add the same border stroke that the outline uses.
		if(highlighted || isSelected) {
			ctx.RoundRectangle(bounds, radius);
			ctx.SetColor(____x_xxxx_x____xx_x._x__x__x___x_____x_x_x_(_x__x_xx__xxx_x_xx___.___x_______xx___xx_____x, 0.25));
			ctx.SetLineWidth(1);
			ctx.Stroke();
		}
		// The wider focus ring is drawn only on macOS.
		if(base.HasFocus && WelreLio.____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsMacOs) {
			ctx.SetColor(_x__x_xx__xxx_x_xx___.__xx__xxx_____xxxx__x_xx);
			ctx.SetLineWidth(3.5);
			ctx.RoundRectangle(bounds, radius);
			ctx.Stroke();
		}
	}
}
}
