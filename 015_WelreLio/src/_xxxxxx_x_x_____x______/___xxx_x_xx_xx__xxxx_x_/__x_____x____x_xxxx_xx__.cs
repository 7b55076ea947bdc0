/*
 * Lets the user drag out a rectangle on a per-screen overlay canvas and turns that rectangle into
 * a screenshot file. One canvas exists per screen, and the static activeCanvas field shared by all
 * of them records which canvas the pointer last entered. Only that canvas draws the crosshair or
 * the selection. While one canvas is selecting, every other canvas ignores input and fills itself
 * with a plain colour. A press fixes the anchor, moves grow the selection through UpdateSelection,
 * and a release either handles an empty selection or scales the rectangle, captures it and reports
 * the saved path through onCaptured.
 */
using System;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxxxxx_x_x_____x______.___xxx_x_xx_xx__xxxx_x_ {
	class __x_____x____x_xxxx_xx__ : Canvas {
		/// <summary>
		/// Shared by every instance; cleared by the static reset method and reassigned when the
		/// pointer moves onto a different canvas.
		/// </summary>
		static __x_____x____x_xxxx_xx__ activeCanvas;

		/// <summary>
		/// The anchor is set only when this count is zero, so later presses extend the same
		/// selection from the first corner.
		/// </summary>
		int pressCount;

		Rectangle anchor;
		bool buttonDown;

		public static void __x_xxx________xxxx__x_() {
			activeCanvas = null;
		}

		public __x_____x____x_xxxx_xx__ _xx__x_xx_xxxxx_x_x_x_x_ {
			get {
				return activeCanvas;
			}
			set {
				activeCanvas = value;
			}
		}

		public Rectangle ____x__xxxxxx____xx__x__ { get; set; }	// empty if none
		public bool _xxx_xxx__x_x_xx_x_xx__ { get; set; }
		public Point _x_xxx_x_x_x____x_x_xxx_ { get; set; }

		public string _xxxxxxxxx_xx_xx_x__x__x { get; set; }

		/// <summary>
		/// Stays true after the button is released once any press has happened, because pressCount
		/// is only ever incremented.
		/// </summary>
		bool IsSelecting {
			get { return buttonDown || pressCount > 0; }
		}

		bool IsOtherSelecting {
			get {
				return _xx__x_xx_xxxxx_x_x_x_x_ != null &&
					_xx__x_xx_xxxxx_x_x_x_x_ != this &&
					_xx__x_xx_xxxxx_x_x_x_x_.IsSelecting;
			}
		}

		public __x_____x____x_xxxx_xx__(Screen screen,
			_x_xx______x____x_xx_x_x window, __x__x__xx__x___x___xxxx controller, Action<string> onCaptured) {
			_xxxxxxxxx_xx_xx_x__x__x = screen.DeviceName;

			WidthRequest = screen.Bounds.Width;
			HeightRequest = screen.Bounds.Height;

			anchor = Rectangle.Zero;

			Cursor = CursorType.Crosshair;

			ButtonPressed += (sender, e) => {
				// Marked handled before the early return, so presses on a blocked canvas are still
				// consumed.
				e.Handled = true;

				if (IsOtherSelecting)
					return;

				if (pressCount == 0) {
					anchor.X = e.Position.X;
					anchor.Y = e.Position.Y;
				}
				buttonDown = true;
				___xxxx_x_x_xx__x_____x.Platform._xx___x____x___xxx_xxx_x(this);
				pressCount++;
				controller.__xxxxxxxx_xxx______xx__();
			};

			MouseMoved += (sender, e) => {
				if (IsOtherSelecting)
					return;

				// Merely hovering brings this screen's window forward and gives it focus.
				if (!HasFocus) { window.Present(); SetFocus(); }

				// The first move onto a new canvas only switches ownership and repaints the
				// previous owner so it drops its crosshair; selection or pointer updates start
				// with the next move.
				if (this != _xx__x_xx_xxxxx_x_x_x_x_) {
					if (_xx__x_xx_xxxxx_x_x_x_x_ != null)
						_xx__x_xx_xxxxx_x_x_x_x_.QueueDraw();

					_xx__x_xx_xxxxx_x_x_x_x_ = this;
				} else if (IsSelecting) {
					UpdateSelection(e.Position, anchor);
				} else {
					_x_xxx_x_x_x____x_x_xxx_ = e.Position;
				}

				QueueDraw();
			};

			ButtonReleased += (sender, e) => {
				if (IsOtherSelecting)
					return;

				// When the shared object exists, the release is handled only while its flag is
				// set.
				if (__xx_xx_xxxxx__x_x___x.__x_xxxx__xxxxxx__x_x != null &&
					!__xx_xx_xxxxx__x_x___x.__x_xxxx__xxxxxx__x_x.__xx____x_x____x______x)
					return;

				UpdateSelection(e.Position, anchor);
				buttonDown = false;

				// With no area, a repeated press ends the capture through the controller, while a
				// single press sets the flag that makes OnDraw fill the selection area.
				if (____x__xxxxxx____xx__x__.IsEmpty) {
					if (pressCount > 1) {
						controller._x___xx___x___xx_____xxx(true, true);
						___xxxx_x_x_xx__x_____x.Platform._xxxx___x___xx__x_x____x(this);
					} else {
						_xxx_xxx__x_x_xx_x_xx__ = true;
					}
					return;
				}

				var captureRect = ____x__xxxxxx____xx__x__;

				// On Windows the rectangle is shifted by the screen origin and then multiplied by
				// the window's scale; e.g. screen X 1920, selection X 100 and scale 1.5 give 1.5 ×
				// 2020 = 3030.
				if (WelreLio._x__xx_xxx___x_xxxxx__xx.__xxx_xxx___x_x_____xxx_.IsWindows) {
					var scale = ___xxxx_x_x_xx__x_____x.Platform.__xx__xxxxx_x_x__xxxxxx_(window);
					captureRect.X = scale * (screen.Bounds.X + captureRect.X);
					captureRect.Y = scale * (screen.Bounds.Y + captureRect.Y);
					captureRect.Width *= scale;
					captureRect.Height *= scale;
				}

				controller._x___xx___x___xx_____xxx(true, false);

				___xxxx_x_x_xx__x_____x.Platform._xxxx___x___xx__x_x____x(this);

				// Runs after the canvas has been handed back to the platform; it writes the
				// capture for this canvas's stored device name and rectangle to a temporary path,
				// then passes that path to onCaptured.
				DistribHelpers._x_x____x__xxx_xx_x_x__x(100, () => {
					var imagePath = ___xxxx_x_x_xx__x_____x.TempFiles._x_xx__xx_xx__xx_xxx__(Unscramble("\u0011*\"2;\u000B\u001F\u001B\u0015õ¦ÿøú", @"ºRñç¦"));
					___xxxx_x_x_xx__x_____x.Platform.____x___x__xxxxxx_xxx_x_(imagePath, _xxxxxxxxx_xx_xx_x__x__x, captureRect);
					controller._x___xx___x___xx_____xxx(false, true);
					onCaptured(imagePath);
					return false;
				});
			};
		}

		/// <summary>
		/// origin is a struct copy, so anchor keeps only its corner. A negative drag is flipped and
		/// trimmed by one; e.g. anchor X 50, pointer X 20 gives width -30, then X 20 width 30, then
		/// X 21 width 29. The result is clipped to Bounds.
		/// </summary>
		void UpdateSelection(Point position, Rectangle origin) {
			origin.Width = position.X - origin.X;
			origin.Height = position.Y - origin.Y;

			var selection = origin;

			if (origin.Width < 0) {
				selection.X = origin.X + origin.Width;
				selection.Width = -origin.Width;

				selection.X++;
				selection.Width--;
			}

			if (origin.Height < 0) {
				selection.Y = origin.Y + origin.Height;
				selection.Height = -origin.Height;

				selection.Y++;
				selection.Height--;
			}

			selection = selection.Intersect(Bounds);

			____x__xxxxxx____xx__x__ = selection;
		}

		protected override void OnDraw(Context ctx, Rectangle dirtyRect) {
			// While another canvas selects, this one is just filled.
			if (IsOtherSelecting) {
				ctx.SetColor(_x_x_xx_x__xx___x_xxx_.____x____xx__xx__xxxx_);
				ctx.Rectangle(Bounds);
				ctx.Fill();
				return;
			}

			ctx.SetColor(_x_x_xx_x__xx___x_xxx_.___xx_x________xxxx_xx);

			// With no selection, or when not the owner, the whole canvas is shaded; the owner adds
			// hairlines through the last pointer position, offset by half a pixel to align them
			// with pixel centres.
			if (____x__xxxxxx____xx__x__.IsEmpty || _xx__x_xx_xxxxx_x_x_x_x_ != this) {
				ctx.Rectangle(Bounds);
				ctx.Fill();

				if (_xx__x_xx_xxxxx_x_x_x_x_ == this) {
					ctx.MoveTo(Bounds.Left, _x_xxx_x_x_x____x_x_xxx_.Y + 0.5);
					ctx.LineTo(Bounds.Right, _x_xxx_x_x_x____x_x_xxx_.Y + 0.5);

					ctx.MoveTo(_x_xxx_x_x_x____x_x_xxx_.X + 0.5, Bounds.Top);
					ctx.LineTo(_x_xxx_x_x_x____x_x_xxx_.X + 0.5, Bounds.Bottom);

					ctx.SetColor(_x_x_xx_x__xx___x_xxx_.__xxxx_x_xx_xx___x_xx_xx);
					ctx.SetLineWidth(0.5);
					ctx.Stroke();
				}
			} else {
				// Bands around the selection are shaded so the selected area itself stays
				// unfilled.
				var band = Bounds;
				band.Bottom = ____x__xxxxxx____xx__x__.Top;

				ctx.Rectangle(band);
				ctx.Fill();

				band = Bounds;
				band.Top = ____x__xxxxxx____xx__x__.Bottom;

				ctx.Rectangle(band);
				ctx.Fill();

				band = ____x__xxxxxx____xx__x__;
				band.Left = Bounds.Left;
				band.Right = ____x__xxxxxx____xx__x__.Left;

				ctx.Rectangle(band);
				ctx.Fill();

				band = ____x__xxxxxx____xx__x__;
				band.Left = Bounds.Right;
				band.Right = ____x__xxxxxx____xx__x__.Right;

				ctx.Rectangle(band);
				ctx.Fill();

				// Set by a release that left no area.
				if (_xxx_xxx__x_x_xx_x_xx__) {
					band = ____x__xxxxxx____xx__x__;

					ctx.Rectangle(band);
					ctx.Fill();
				}

				// Inflated by half a pixel so the outline sits just outside the selection.
				var outline = ____x__xxxxxx____xx__x__.Inflate(0.5, 0.5);

				ctx.Rectangle(outline);

				ctx.SetColor(_x_x_xx_x__xx___x_xxx_.__xxxx_x_xx_xx___x_xx_xx);
				ctx.SetLineWidth(0.5);
				ctx.Stroke();
			}
		}

		/// <summary>
		/// XORs each character with (seed + i * 7) % 255, where seed is the sum of the key's first
		/// four characters; % binds tighter than ^. E.g. seed 300 at i = 2 gives 314 % 255 = 59.
		/// Running it again with the same key restores the input. The key needs at least four
		/// characters.
		/// </summary>
		static string Unscramble(string text, string key) {
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++) {
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}
}
