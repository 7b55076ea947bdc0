/*
 * Overlays playback controls on a media widget and fades them in and out. A platform tick drives
 * the fades, redraws the controls when the player's values drift from those last drawn, and
 * applies throttled seeks. Mouse movement over either the overlay or the controls refreshes
 * LastMouseActivity, and ShowControls uses it to decide whether the controls should be visible.
 * The nested PlayerControls draws in a fixed 500-unit-wide design space scaled to its real width.
 * OnDraw positions the buttons and records the position and duration, which click handling and the
 * tick's redraw check then read.
 */
using System;
using System.Collections.Generic;
using Ixlerio;
using SkiaSharp;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxx__xxxxxx___xx____xx
{
	public class VideoPlayerOverlay : Canvas
	{
		Widget mediaWidget;
		PlayerControls controls;

		/// <summary>
		/// Written by both the overlay and PlayerControls; ShowControls measures its one-second
		/// window from this value.
		/// </summary>
		public DateTime LastMouseActivity;

		public IMediaPlayer Player { get; private set; }

		const int ControlsHeight = 60;
		const int ControlsWidth = 500;
		const int ControlsMargin = 20;
		const int ControlsSpacing = 15;

		public VideoPlayerOverlay(Widget mediaWidget, IMediaPlayer player)
		{
			this.mediaWidget = mediaWidget;
			Player = player;
			AddChild(mediaWidget);

			controls = new PlayerControls(this);
			AddChild(controls);

			// Paired with the matching removal in Dispose, which passes a new delegate over the
			// same method; delegate equality lets that removal find this one.
			__x__x_xx__x_x_xx___x_x.Platform._x______x______x___x_x_x(new EventHandler(HandleTick));

			MouseMoved += HandleMouseMoved;
			MouseEntered += HandleMouseEntered;
			MouseExited += HandleMouseExited;

			// Re-lays out and redraws the controls whenever this player event fires, so placement
			// follows values LayoutControls reads from the player.
			player._x_xxxxxxxx_x__x_xx_x_x_ += (sender, e) =>
{
	LayoutControls();
	controls.QueueDraw();
};

			// Starting target and current opacity both at 1 means the controls show fully with no
			// fade in progress.
			controls.Opacity = targetOpacity = 1;
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			__x__x_xx__x_x_xx___x_x.Platform.__xx___x______xxxx____(new EventHandler(HandleTick));
		}

		void HandleTick(object sender, EventArgs e)
		{
			var now = DateTime.UtcNow;

			// While a fade is running, elapsed/duration is the third argument to the helper, e.g.
			// 250 ms into a 500 ms fade from 1 to 0 passes 0.5.
			if (controls.Opacity != targetOpacity)
			{
				var duration = (float)(fadeEnd - fadeStart).TotalMilliseconds;
				var elapsed = (float)(now - fadeStart).TotalMilliseconds;
				controls.Opacity = __xxxxxx_x_xx_x___x_xxx.__xxxxx__x_x_xx___x_._xxx__x_____xx_xx___x_x_(startOpacity, targetOpacity, elapsed / duration);
			}

			if (__x__x___x_xx_x__xxx__x_._x__xx_xx_xx_xx_xxx__x__(controls) && controls.Opacity > 0)
			{
				// Redraws only if position moved more than 33 ms from LastPosition, the duration
				// changed, or DrawnPaused equals the player flag; OnDraw refreshes all three.
				if (Math.Abs((Player._x__x_xx______x_xxx___xx - controls.LastPosition).TotalMilliseconds) > 33 || Player._____x_x__x___xxx__xxx_x != controls.LastDuration || controls.DrawnPaused == Player._xx_xx_xxx_x__xx_____x)
				{
					controls.QueueDraw();
				}
			}

			// Called every tick so a seek held back while dragging still lands once the 150 ms gap
			// has passed.
			controls.ApplyPendingSeek();

			// Starts a fade only when the target disagrees with ShowControls, so a running fade is
			// not restarted each tick; showing takes 0.25 s, hiding 0.5 s.
			if (ShowControls && targetOpacity != 1)
			{
				FadeTo(1, 0.25);
			}
			else if (targetOpacity != 0 && !ShowControls)
			{
				FadeTo(0, 0.5);
			}
		}

		float targetOpacity;
		float startOpacity;
		DateTime fadeStart;
		DateTime fadeEnd;

		void FadeTo(float target, double seconds)
		{
			// Fades start from the current opacity, so reversing midway continues smoothly instead
			// of jumping.
			startOpacity = (float)controls.Opacity;
			targetOpacity = target;
			fadeStart = DateTime.UtcNow;
			fadeEnd = fadeStart + TimeSpan.FromSeconds(seconds);
		}

		bool mouseInside;

		void HandleMouseExited(object sender, EventArgs e)
		{
			mouseInside = false;
		}

		void HandleMouseEntered(object sender, EventArgs e)
		{
			mouseInside = true;
		}

		void HandleMouseMoved(object sender, MouseMovedEventArgs e)
		{
			LastMouseActivity = DateTime.UtcNow;
			WelreLio._x_x_xxx__xx__x_xxx_x___._x__xxxxxxx_xxx__x__xx__._x_x_xxxx__xxxxxxx_xxxx();
		}

		protected override void OnBoundsChanged()
		{
			__x__x___x_xx_x__xxx__x_.__xx__x_x_xxx_xxxx_x(this, mediaWidget, Bounds);
			LayoutControls();
		}

		void LayoutControls()
		{
			// Keeps 20 units of margin on each side and preserves the 500:60 ratio, e.g. bounds
			// 300 wide give 260 by 31.2; 800 wide gives 500 by 60.
			var width = Math.Min(Bounds.Width - 40, ControlsWidth);
			var height = width / ControlsWidth * ControlsHeight;
			var centerX = Bounds.Center.X;
			var centerY = Bounds.Center.Y;

			// When this flag is false, the controls sit ControlsSpacing below the media's bottom
			// edge but stay ControlsSpacing above the overlay bottom. For 800x600, a divisor of 2
			// and height 60, mediaMaxY is 545 and maxY is 555, so the center is 545.
			if (!Player.____xxxx_xx_xxx___x___)
			{
				var mediaHeight = Bounds.Width / Player.__x_xx_______x_xx__xx__x;
				var mediaMaxY = centerY + mediaHeight * 0.5 + ControlsSpacing + height * 0.5;
				var maxY = Bounds.Height - ControlsSpacing - height * 0.5;
				centerY = Math.Min(mediaMaxY, maxY);
			}

			__x__x___x_xx_x__xxx__x_.__xx__x_x_xxx_xxxx_x(this, controls, new Rectangle(centerX - width / 2, centerY - height / 2, width, height));
		}

		/// <summary>
		/// True unless Player._xx_xx_xxx_x__xx_____x is set and Player.____xxxx_xx_xxx___x___ is
		/// not; in that case it is true only while the mouse is inside and moved less than a second
		/// ago.
		/// </summary>
		bool ShowControls {
			get {
				if (Player._xx_xx_xxx_x__xx_____x && !Player.____xxxx_xx_xxx___x___)
				{
					if (mouseInside)
						return (DateTime.UtcNow - LastMouseActivity).TotalSeconds < 1;

					return false;
				}

				return true;
			}
		}

		class PlayerControls : Canvas
		{
			class ControlButton
			{
				readonly Image image;
				readonly Action action;

				public bool Visible;
				public bool Enabled;

				public double X;
				public double Y;

				public ControlButton(Image image, Action action)
				{
					this.image = image;
					Visible = true;
					this.action = action;
				}

				public double Width {
					get {
						// Buttons are drawn at half the image's pixel size.
						return image.Width * 0.5;
					}
				}

				public double Height {
					get {
						return image.Height * 0.5;
					}
				}

				public Rectangle Bounds {
					get {
						return new Rectangle(X, Y, Width, Height);
					}
				}

				public void Draw(Context ctx)
				{
					if (Visible)
					{
						var alpha = Enabled ? 0.5 : 0.2;
						ctx.DrawImage(image, Bounds, alpha);
					}
				}

				/// <summary>
				/// Returns true only for a hit on a visible, enabled button, which lets the caller
				/// stop at the first hit.
				/// </summary>
				public bool HandleClick(double x, double y)
				{
					if (!Visible || !Enabled)
						return false;

					if (Bounds.Contains(x, y))
					{
						action?.Invoke();
						return true;
					}

					return false;
				}
			}

			Color backgroundColor;
			Color textColor;
			Color trackColor;
			Color progressColor;

			readonly ControlButton playButton;
			readonly ControlButton pauseButton;
			readonly ControlButton forwardButton;
			readonly ControlButton backButton;
			readonly ControlButton closeButton;

			public TimeSpan LastPosition;
			public TimeSpan LastDuration;
			public bool DrawnPaused;

			readonly List<ControlButton> buttons = new List<ControlButton>();
			readonly VideoPlayerOverlay overlay;

			IMediaPlayer Player => overlay.Player;

			bool dragging;
			double? pendingSeek;
			DateTime lastSeek;

			public PlayerControls(VideoPlayerOverlay overlay)
			{
				this.overlay = overlay;

				// Colors are RGBA in 0..1, all partly transparent over the video.
				backgroundColor = new Color(0.35, 0.35, 0.35, 0.5);
				textColor = new Color(1, 1, 1, 0.75);
				trackColor = new Color(1, 1, 1, 0.25);
				progressColor = new Color(1, 1, 1, 0.50);

				playButton = new ControlButton(
					Image.FromResource(Decode("d_[\u0007>23\u000FF+\u0013\u000Eïÿýé\u008EîÃÔÛ¦¹ÿ\u0095º\u0082\u0084\u0095«okh}m\u0008}XZ;g 99", "\u0015Ø\u00A0¡Êr\u0085N")),
				 () => Player._xx___xxxxx__x_xxxxx__x());

				pauseButton = new ControlButton(
					Image.FromResource(Decode("?\u001A\u001CÂõïüò\u008DîÔËÔ²¢¤õ«\u0084\u0091\u0090\u009Bu#Y~F@QgR$56(O8\u000E\u0003\u000Eá¥â÷Ç",
								   "\u009E\u00A0eÆ\u008E>s")),
				 () => Player._x_xxx___x________xx__xx());

				forwardButton = new ControlButton(
					Image.FromResource(Decode("³\u0086\u0090¾vj{w\u000EcKFW7%!v\u0016\u000B\u000C\u0013\u001Eñ§ÝòúÌÍãÖ\u00A0±ª¤ó¢\u0084\u0080\u008E`zk8mJL",
							  "&\t¯\t\u009B¿Ön\u0097")),
					() => Player.__xx_xx___x__xx_x_x_xxx_(10));

				backButton = new ControlButton(
					Image.FromResource(Decode("\u0099\u0084\u008FÐw{¥£",
							  "\u007FÛ­·Í]")),
					() => Player.__xx_xx___x__xx_x_x_xxx_(-10));

				closeButton = new ControlButton(
					Image.FromResource(Decode("«\u0087\u0086½ÿ}yz\u0012¤Ð²ÊËòsÁº±\u0097ÑÐL,,+'(\u001Bü",
							  "Ëì7G=\u0088r°^¬")),
					() =>
					{
						Player.___x__xx____x__xxxxx__();
						_x_xxxxxxxxx_xxx_x_xx_x.___x__x___x_x___xx_xx__x<WelreLio._xxx__xxxxxx___xx____xx._x____x__xx_xx__xxxxxx_.__x_xxxxxx___x_________x>()._xxxx__x__xx_xxxx(new _x_xxxx_xxxx_xx_xxxx__xx(_x___xx__x_x__x_x__x_x_x._x__xx___x____xxx___xx_));
					});

				buttons.Add(playButton);
				buttons.Add(pauseButton);
				buttons.Add(forwardButton);
				buttons.Add(backButton);
				buttons.Add(closeButton);
			}

			/// <summary>
			/// Converts real pixels to the 500-unit design space; controls 260 wide give 0.52.
			/// </summary>
			double ScaleFactor {
				get {
					return Bounds.Width / 500;
				}
			}

			const double LabelHeight = 20;
			const double LabelTop = 40;
			const double EdgeSize = 60;
			const double FontSize = 12;
			const double SliderWidth = 380;
			const double CenterX = 250;

			protected override void OnButtonPressed(ButtonEventArgs args)
			{
				// Design coordinates, e.g. a click at real x=130 with scale 0.52 maps to 250, the
				// center column.
				var x = args.Position.X / ScaleFactor;
				var y = args.Position.Y / ScaleFactor;
				var handled = false;

				foreach (var button in buttons)
				{
					if (button.HandleClick(x, y))
					{
						handled = true;
						break;
					}
				}

				// The slider hit area spans x 60..440 and y 40..60, so x=250 seeks to fraction 0.5
				// of the duration immediately, then starts a drag.
				if (!handled && y >= LabelTop && y <= EdgeSize && x >= EdgeSize && x <= EdgeSize + SliderWidth)
				{
					var fraction = (x - EdgeSize) / SliderWidth;
					Player._xxxx____x____xxxxx_xxx(fraction * Player._____x_x__x___xxx__xxx_x.TotalSeconds);

					// Paired with the platform call in OnButtonReleased when the drag ends.
					__x__x_xx__x_x_xx___x_x.Platform.__x____xx_x_x___x__xx(this);

					dragging = true;
					lastSeek = DateTime.UtcNow;
					pendingSeek = null;
				}

				overlay.LastMouseActivity = DateTime.UtcNow;
			}

			protected override void OnButtonReleased(ButtonEventArgs args)
			{
				if (dragging)
				{
					__x__x_xx__x_x_xx___x_x.Platform._x___x_xx___x_xxxxx__x__(this);
					dragging = false;
				}
			}

			static string Decode(string value, string key)
			{
				// The key must have at least four chars; their sum seeds the XOR mask.
				var c = (char)(key[0] + key[1] + key[2] + key[3]);
				var chars = value.ToCharArray();

				for (var i = 0; i < chars.Length; i++)
				{
					// Because % binds tighter than ^, each char is XORed with (c + 7i) % 255, so
					// the mask changes per position.
					chars[i] = (char)(chars[i] ^ (c + (i * 7)) % 255);
				}

				return new string(chars);
			}

			public void ApplyPendingSeek()
			{
				if (pendingSeek != null)
				{
					// Limits drag seeks to one per 150 ms; only the latest fraction is kept, so
					// intermediate drag positions are dropped.
					if ((DateTime.UtcNow - lastSeek).TotalMilliseconds > 150)
					{
						var fraction = pendingSeek.Value;
						Player._xxxx____x____xxxxx_xxx(fraction * Player._____x_x__x___xxx__xxx_x.TotalSeconds);
						pendingSeek = null;
						lastSeek = DateTime.UtcNow;
					}
				}
			}

			protected override void OnMouseMoved(MouseMovedEventArgs args)
			{
				var x = args.Position.X / ScaleFactor;

				if (dragging)
				{
					// Clamped to 0..1 so dragging past either end of the track seeks to its start
					// or end.
					var fraction = (x - EdgeSize) / SliderWidth;
					fraction = Math.Max(0d, fraction);
					fraction = Math.Min(1d, fraction);
					pendingSeek = fraction;
				}

				overlay.LastMouseActivity = DateTime.UtcNow;
			}

			protected override void OnDraw(Context ctx, Rectangle dirtyRect)
			{
				// All drawing below uses design units; the background is 500 by 60 with 5-unit
				// corner radius.
				ctx.Scale(ScaleFactor, ScaleFactor);
				ctx.SetColor(backgroundColor);
				ctx.RoundRectangle(0, 0, 500, EdgeSize, 5);
				ctx.Fill();

				var playWidth = playButton.Width;
				var backWidth = backButton.Width;

				// Visibility is set here, so button hit tests always use the state from the last
				// draw.
				playButton.Visible = !Player._xx_xx_xxx_x__xx_____x;
				pauseButton.Visible = Player._xx_xx_xxx_x__xx_____x;
				DrawnPaused = !Player._xx_xx_xxx_x__xx_____x;

				playButton.X = pauseButton.X = CenterX - playWidth * 0.5;
				playButton.Y = pauseButton.Y = 0;

				backButton.X = CenterX - playWidth * 0.5 - backWidth;
				backButton.Y = 0;

				forwardButton.X = CenterX + playWidth * 0.5;
				forwardButton.Y = 0;

				closeButton.X = 500 - backWidth - 5;
				closeButton.Y = 0;

				foreach (var button in buttons)
				{
					// The close button stays enabled regardless of this player flag; the others
					// are drawn at alpha 0.2 and ignore clicks when it is false.
					button.Enabled = Player._______xxx_x_______xx__ || button == closeButton;
					button.Draw(ctx);
				}

				ctx.SetColor(textColor);
				string positionText;
				string remainingText;
				if (!Player._______xxx_x_______xx__)
				{
					positionText = remainingText = "";
				}
				else
				{
					// Durations over one hour use hours in both labels; shorter ones show minutes
					// and seconds only.
					if (Player._____x_x__x___xxx__xxx_x.TotalHours > 1)
					{
						positionText = $"{Player._x__x_xx______x_xxx___xx:hh\\:mm\\:ss}";
						remainingText = $"{Player.___xx_xxxx_xxx_x___x_xx_:hh\\:mm\\:ss}";
					}
					else
					{
						positionText = $"{Player._x__x_xx______x_xxx___xx:mm\\:ss}";
						remainingText = $"{Player.___xx_xxxx_xxx_x___x_xx_:mm\\:ss}";
					}
				}

				__x__x___x_xx_x__xxx__x_.DrawCenteredText(ctx, this, new Rectangle(0, LabelTop, EdgeSize, LabelHeight), positionText, FontSize);
				__x__x___x_xx_x__xxx__x_.DrawCenteredText(ctx, this, new Rectangle(440, LabelTop, EdgeSize, LabelHeight), remainingText, FontSize);

				// A zero duration gives progress 0 instead of dividing by zero.
				var progress = Player._____x_x__x___xxx__xxx_x == TimeSpan.Zero ? 0 : Player._x__x_xx______x_xxx___xx.TotalSeconds / Player._____x_x__x___xxx__xxx_x.TotalSeconds;
				var trackHeight = 2;

				ctx.SetColor(trackColor);
				ctx.Rectangle(EdgeSize, 50 - (trackHeight * 0.5), SliderWidth, trackHeight);
				ctx.Fill();
				ctx.SetColor(progressColor);
				ctx.Rectangle(EdgeSize, 50 - (trackHeight * 0.5), progress * SliderWidth, trackHeight);
				ctx.Fill();

				// Recorded for HandleTick's change check so idle frames do not trigger redraws.
				LastPosition = Player._x__x_xx______x_xxx___xx;
				LastDuration = Player._____x_x__x___xxx__xxx_x;
			}
		}
	}
}
