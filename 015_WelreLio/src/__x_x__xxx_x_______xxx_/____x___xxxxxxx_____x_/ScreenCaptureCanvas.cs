/*
 * Shows one canvas per screen on which the user drags out a rectangle to capture. All instances
 * share one static active canvas, so only the canvas under the mouse draws a crosshair or
 * selection. The other canvases paint a plain fill and ignore input while another canvas is
 * selecting. A press fixes the anchor, moves stretch the selection from it, and a release either
 * dims an empty selection, ends the session after repeated presses, or converts the selection to
 * screen coordinates and saves a capture in a delayed callback before calling onCaptured with the
 * path.
 */
using System;
using Xwt;
using Xwt.Drawing;
using WelreLio;
using WelreLio._x__x__xx_______xxxxx__x;

namespace WelreLio.__x_x__xxx_x_______xxx_.____x___xxxxxxx_____x_
{
	class ScreenCaptureCanvas : Canvas
	{
		/// <summary>
		/// Shared by every instance; ResetActiveCanvas and the ActiveCanvas property both act on
		/// it.
		/// </summary>
		static ScreenCaptureCanvas activeCanvas;

		/// <summary>
		/// Only ever incremented, so a canvas that has been pressed once counts as selecting even
		/// after release.
		/// </summary>
		int pressCount;

		/// <summary>
		/// Set only on the first press, so later presses keep extending from the original corner.
		/// </summary>
		Rectangle anchor;

		public static void ResetActiveCanvas() {
		activeCanvas = null;
		}
		public ScreenCaptureCanvas ActiveCanvas {
			get {
				return activeCanvas;
			}
			set {
				activeCanvas = value;
			}
		}

		public Rectangle Selection { get; set; }

		public bool DimSelection { get; set; }

		public Point CursorPosition { get; set; }

		public string ScreenName { get; set; }
		
		bool isPressed;

		bool IsSelecting {
			get {
				return isPressed || pressCount > 0;
			}
		}

		bool IsOtherCanvasSelecting {
			get {
				return ActiveCanvas != null && ActiveCanvas != this && ActiveCanvas.IsSelecting;
			}
		}

		public ScreenCaptureCanvas(Screen screen, _xx_____x___xx__x_x___xx window, __xx_xxxx_____xxxxxxx__x controller, Action<string> onCaptured)
		{
			ScreenName = screen.DeviceName;
			WidthRequest = screen.Bounds.Width;
			HeightRequest = screen.Bounds.Height;
			anchor = Rectangle.Zero;
			Cursor = CursorType.Crosshair;
			ButtonPressed += (sender, e) => {
				e.Handled = true;
				if (IsOtherCanvasSelecting) {
					return;
				}
				if (pressCount == 0) {
					anchor.X = e.Position.X;
					anchor.Y = e.Position.Y;
				}
				isPressed = true;
				_x_x__x_xx_xx_xx__xx._x_xxx_x___xx_____xx_xx._x__xx____xxx_xxxxxxxx_ (this);
				pressCount++;
				controller._x_xxxxx__xx__x__x_xxxxx ();
			};
			MouseMoved += (sender, e) => {
				if (IsOtherCanvasSelecting) {
					return;
				}
				// Moving onto an unfocused canvas brings its window forward, and taking over as
				// active redraws the previous canvas so it repaints as inactive.
				if (!HasFocus) {
					window.Present();
					SetFocus();
				}
				if (ActiveCanvas != this) {
					if (ActiveCanvas != null) {
						ActiveCanvas.QueueDraw();
					}
					ActiveCanvas = this;
				}
				else if (IsSelecting) {
					UpdateSelection(e.Position, anchor);
				}
				else {
					CursorPosition = e.Position;
				}
				QueueDraw();
			};
			ButtonReleased += (sender, e) => {
				if (IsOtherCanvasSelecting) {
					return;
				}
				if (____x_xx_xx__xxx___xx__x.___x_xx_xxxxxxx_xxx_xxx != null && !____x_xx_xx__xxx___xx__x.___x_xx_xxxxxxx_xxx_xxx.________xx___xxxxxxx___x) {
					return;
				}
				UpdateSelection(e.Position, anchor);
				isPressed = false;
				if (Selection.IsEmpty) {
					if (pressCount > 1) {
						controller.__x_x__xx_xx_xx______xx_ (true, true);
						_x_x__x_xx_xx_xx__xx._x_xxx_x___xx_____xx_xx._x_xxx_xx__xx_xx__x____ (this);
						return;
					}
					DimSelection = true;
					return;
				}
				var captureRect = Selection;
				// On Windows the rect becomes absolute and scaled: with scale 1.5, screen X 1920
				// and selection X 100, X becomes 3030 and width 200 becomes 300.
				if (global::WelreLio.Common.PlatformInfo.IsWindows) {
					var scale = _x_x__x_xx_xx_xx__xx._x_xxx_x___xx_____xx_xx._xxx_xx_x____xx_x_x_x (window);
					captureRect.X = scale * (screen.Bounds.X + captureRect.X);
					captureRect.Y = scale * (screen.Bounds.Y + captureRect.Y);
					captureRect.Width *= scale;
					captureRect.Height *= scale;
				}
				controller.__x_x__xx_xx_xx______xx_ (true, false);
				_x_x__x_xx_xx_xx__xx._x_xxx_x___xx_____xx_xx._x_xxx_xx__xx_xx__x____ (this);
				_____x______xx______xxxx.__x__xx_x_xxx_x____x_x__ (100, () => {
					var path = _x_x__x_xx_xx_xx__xx.__x___xxx______xxx__xxx_._x_x_x_x_x___xx_x____xx (DecodeString ("O@XT]Q5%;/L\u0019\u001E\u0010", "K×¥SC¯\u0019"));
					_x_x__x_xx_xx_xx__xx._x_xxx_x___xx_____xx_xx.__xx_x__xx_x_xx_xx_____x (path, ScreenName, captureRect);
					controller.__x_x__xx_xx_xx______xx_ (false, true);
					onCaptured (path);
					return false;
				});
			};
		}

		/// <summary>
		/// Same XOR transform as in the command file, with seed equal to the sum of the key's first
		/// four characters.
		/// </summary>
		static string DecodeString(string text, string key) {
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i ++) {
				chars [i] = (char)(chars [i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}

		/// <summary>
		/// rect is a copy, so anchor is untouched. Negative extents are flipped and trimmed by one:
		/// anchor X 100 and cursor X 40 give X 41 and width 59, while cursor X 160 gives X 100 and
		/// width 60. The result is clipped to Bounds.
		/// </summary>
		void UpdateSelection(Point position, Rectangle rect)
		{
			rect.Width = position.X - rect.X;
			rect.Height = position.Y - rect.Y;
			var normalized = rect;
			if (rect.Width < 0) {
				normalized.X = rect.X + rect.Width;
				normalized.Width = -rect.Width;
				normalized.X++;
				normalized.Width--;
			}

			if (rect.Height < 0) {
				normalized.Y = rect.Y + rect.Height;
				normalized.Height = -rect.Height;
				normalized.Y++;
				normalized.Height--;
			}
			normalized = normalized.Intersect(Bounds);
			Selection = normalized;
		}

		protected override void OnDraw(Context ctx, Rectangle dirtyRect)
		{
			if (IsOtherCanvasSelecting) {
				ctx.SetColor(__xxxxxxxxxxx_x___xx._xxx_x_xx_xxxx___xxx__x_);
				ctx.Rectangle(Bounds);
				ctx.Fill();
				return;
			}
			ctx.SetColor(__xxxxxxxxxxx_x___xx.__xxx____x_xxxxxxx_x_xx_);
			if (Selection.IsEmpty || ActiveCanvas != this) {
				ctx.Rectangle(Bounds);
				ctx.Fill();
				if (ActiveCanvas == this) {
					ctx.MoveTo(Bounds.Left, CursorPosition.Y + 0.5);
					ctx.LineTo(Bounds.Right, CursorPosition.Y + 0.5);
					ctx.MoveTo(CursorPosition.X + 0.5, Bounds.Top);
					ctx.LineTo(CursorPosition.X + 0.5, Bounds.Bottom);
					ctx.SetColor(__xxxxxxxxxxx_x___xx._xx_xxxxxx_xx_x_xxxx_);
					ctx.SetLineWidth(0.5);
					ctx.Stroke();
				}
			}
			else {
				// The area outside the selection is filled band by band, above, below, left and
				// right, so the selection stays clear unless DimSelection also fills it.
				var area = Bounds;
				area.Bottom = Selection.Top;
				ctx.Rectangle(area);
				ctx.Fill();
				area = Bounds;
				area.Top = Selection.Bottom;
				ctx.Rectangle(area);
				ctx.Fill();
				area = Selection;
				area.Left = Bounds.Left;
				area.Right = Selection.Left;
				ctx.Rectangle(area);
				ctx.Fill();
				area = Selection;
				area.Left = Bounds.Right;
				area.Right = Selection.Right;
				ctx.Rectangle(area);
				ctx.Fill();
				if (DimSelection) {
					area = Selection;
					ctx.Rectangle(area);
					ctx.Fill();
				}
				// Inflating by half a unit places the 0.5-wide stroke just outside the selection
				// instead of over its edge pixels.
				var border = Selection.Inflate(0.5, 0.5);
				ctx.Rectangle(border);
				ctx.SetColor(__xxxxxxxxxxx_x___xx._xx_xxxxxx_xx_x_xxxx_);
				ctx.SetLineWidth(0.5);
				ctx.Stroke();
			}
		}
	}
}
