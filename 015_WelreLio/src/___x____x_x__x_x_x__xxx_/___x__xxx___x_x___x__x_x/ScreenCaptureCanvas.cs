/*
 * A canvas sized to one screen on which the user drags a rectangle to capture that area. All
 * instances share one static active canvas, so while one is selecting, the others ignore input and
 * paint a flat fill. A press records the anchor point and a release fixes the selection. The
 * selection is then optionally scaled to device coordinates, and after a 100 ms delay the area is
 * captured to an image path that is passed to onCaptured. OnDraw shades everything outside the
 * selection and draws a crosshair or a frame.
 */
using System;
using WelreLio; using WelreLio._xxxx__x__xxx_xx_xx_x_x_;
using WelreLio.Api.V1.Json;
using WelreLio.Archive;
using WelreLio.Core.Thought.Marshal;
using WelreLio.Core.Global.Marshal;
using System.IO.Compression;
using Xwt;
using Xwt.Drawing;
using System.Linq;


namespace WelreLio.___x____x_x__x_x_x__xxx_.___x__xxx___x_x___x__x_x
{
	class ScreenCaptureCanvas : Canvas
	{
		//x  Fields x//
		static ScreenCaptureCanvas activeCanvas;
		/// <summary>
		/// Once this is above zero, IsSelecting stays true even after the button is released.
		/// </summary>
		int pressCount;
		/// <summary>
		/// Only X and Y are used, as the drag anchor. UpdateSelection receives a copy, so the Width
		/// and Height of this field stay zero.
		/// </summary>
		Rectangle dragStart;
		bool isPressed;
		//x  Properties x//
		public ScreenCaptureCanvas ActiveCanvas {
			get { return activeCanvas; }
			set { activeCanvas = value; }
		}
		public Rectangle Selection { get ; set ; }
		public bool IsClicked { get ; set ; }
		public Point MousePosition { get ; set ; }
		public string ScreenName { get ; set ; }
		bool IsSelecting { get { return isPressed||pressCount>0;} }
		bool IsOtherSelecting { get { return ActiveCanvas!=null&&ActiveCanvas!=this&&ActiveCanvas.IsSelecting;
}}
		//x  Methods x//
		public static void ResetActiveCanvas()
		{
			activeCanvas = null;
		}
		public ScreenCaptureCanvas(Screen screen, ___x___x__xxxx__xx_x__ ownerWindow, ___x___x_x___xx_____xx_x controller, Action<string> onCaptured)
		{
			ScreenName = screen.DeviceName;
			WidthRequest = screen.Bounds.Width;
			HeightRequest = screen.Bounds.Height;
			dragStart = Rectangle.Zero;
			Cursor = CursorType.Crosshair;
			ButtonPressed += (sender, e) => {
				e.Handled = true;
				if(IsOtherSelecting) return;
				// Only the first press sets the anchor; later presses keep it.
				if(pressCount==0)
				{
					dragStart.X = e.Position.X;
					dragStart.Y = e.Position.Y;
				}
				isPressed = true;
				_xxxxx_____x_xxxx___x.Platform._xx_xx___x__x_xxxxx_x_x_(this);
				pressCount++;
				controller.____x_xx_x__xxx_x_xx_x__();
			};
			MouseMoved += (sender, e) => {
				if(IsOtherSelecting) return;
				if(!HasFocus)
				{
					ownerWindow.Present();
					SetFocus();
				}
				// Entering a different canvas only moves the active role and redraws the old
				// canvas so its crosshair disappears; that move does not update the selection.
				if(ActiveCanvas!=this)
				{
					if(ActiveCanvas!=null) ActiveCanvas.QueueDraw();
					ActiveCanvas = this;
				}
				else if(IsSelecting) UpdateSelection(e.Position, dragStart);
				else MousePosition = e.Position;
				QueueDraw();
			};
			ButtonReleased += (sender, e) => {
				if(IsOtherSelecting) return;
				// A release is ignored while the static object exists and its flag is false.
				if(_x_xxxx__x_xx_xx______x_.___xxx_xx_xxx_xx_xxx_xx_!=null&&!_x_xxxx__x_xx_xx______x_.___xxx_xx_xxx_xx_xxx_xx_._xx_xx__x_xx_xxxx____xx_) return;
				UpdateSelection(e.Position, dragStart);
				isPressed = false;
				if(Selection.IsEmpty)
				{
					// A second press that still produces an empty selection ends the session
					// through the controller instead of marking a click.
					if(pressCount>1)
					{
						controller.__x_xxxx_xxx__xxxxxx__xx(true, true);
						_xxxxx_____x_xxxx___x.Platform.____x_xxxxxx___xx_xx_x_x(this);
						return;
					}
					IsClicked = true;
					return;
				}
				// The selection is copied here, so scaling changes only the captured area and not
				// the drawn one.
				var captureArea = Selection;
				if(_____x_xxxx__xxxxx__x__x._xx_x_xx____x_______xx)
				{
					double scale = _xxxxx_____x_xxxx___x.Platform._xx_x____x_x_x____xxxxxx(ownerWindow);
					// For example, with scale 2, a screen X of 1920 and a selection X of 100, the
					// result is 2 × 2020 = 4040, and a width of 300 becomes 600.
					captureArea.X = scale * (screen.Bounds.X + captureArea.X);
					captureArea.Y = scale * (screen.Bounds.Y + captureArea.Y);
					captureArea.Width *= scale;
					captureArea.Height *= scale;
				}
				controller.__x_xxxx_xxx__xxxxxx__xx(true, false);
				_xxxxx_____x_xxxx___x.Platform.____x_xxxxxx___xx_xx_x_x(this);
				_x_x_x__xxx__x___x_x_.TimeoutInvoke(100, () => {
					string imagePath = _xxxxx_____x_xxxx___x._____x__xxx_xx____x__xxx.__x__xxx__xxxx_x__xxxx_(Unscramble("l%?1>\u000C\u001A\u0018\u0018\n\u00AB\u00FC\u00FD\u00FD", "\u00B6\u00B8p_\u00DF\u00BD7\u007F\n\u00F5\u00C1"));
					_xxxxx_____x_xxxx___x.Platform._xx_xxx_xx_xx__x__xxxx_(imagePath, ScreenName, captureArea);
					controller.__x_xxxx_xxx__xxxxxx__xx(false, true);
					onCaptured(imagePath);
					// Returning false makes the timeout run once.
					return false;
				});
			};
			
		}
		void UpdateSelection(Point point, Rectangle start)
		{
			// For example, from (100,100) to (40,150), the width is -60, so the rectangle becomes
			// X 40 and width 60. It is then shifted to X 41 and width 59, and finally clipped to
			// Bounds.
			start.Width = point.X - start.X;
			start.Height = point.Y - start.Y;
			var rect = start;
			if(start.Width<0)
			{
				rect.X = start.X + start.Width;
				rect.Width = -start.Width;
				rect.X++;
				rect.Width--;
			}
			if(start.Height<0)
			{
				rect.Y = start.Y + start.Height;
				rect.Height = -start.Height;
				rect.Y++;
				rect.Height--;
			}
			rect = rect.Intersect(Bounds);
			Selection = rect;
		}
		protected override void OnDraw(Context ctx, Rectangle dirtyRect)
		{
			// While another canvas is selecting, this one shows only a flat fill.
			if(IsOtherSelecting)
			{
				ctx.SetColor(_x__xx__xx__xxxx_xx__x_.__xx_xx__x_xxx_xxxxx___);
				ctx.Rectangle(Bounds);
				ctx.Fill();
				return;
			}
			ctx.SetColor(_x__xx__xx__xxxx_xx__x_.__xxx_xx___________x_x__);
			// Full
			if(Selection.IsEmpty||ActiveCanvas!=this) {
				ctx.Rectangle(Bounds);
				ctx.Fill();
				if(ActiveCanvas==this)
				{
					// 0.5 for pixel perfection
					ctx.MoveTo(Bounds.Left,MousePosition.Y+0.5);  ctx.LineTo(Bounds.Right,MousePosition.Y+0.5); ctx.MoveTo(MousePosition.X+0.5,Bounds.Top); ctx.LineTo(MousePosition.X+0.5,Bounds.Bottom);
					ctx.SetColor(_x__xx__xx__xxxx_xx__x_.___x__xx__x__xxx__x__xx);
					ctx.SetLineWidth(0.5);
					ctx.Stroke();
				}
			} else {
				// First crop the borders
				var rect = Bounds;
				// The top, bottom, left and right bands around the selection are filled
				// separately, so the selection itself stays unshaded.
				rect.Bottom = Selection.Top;
				ctx.Rectangle(rect);
				ctx.Fill();
				rect = Bounds;
				rect.Top = Selection.Bottom;
				ctx.Rectangle(rect);
				ctx.Fill();
				
				rect = Selection;
				rect.Left = Bounds.Left;
				rect.Right = Selection.Left;
				ctx.Rectangle(rect);
				ctx.Fill();
				
				rect = Selection;
				rect.Left= Selection.Right;
				rect.Right = Bounds.Right;
				ctx.Rectangle(rect);
				ctx.Fill();
				
				// If mouse is clicked, crop the area too
				if(IsClicked)
				{
					rect = Selection;
					ctx.Rectangle(rect);
					ctx.Fill();
				}
				// Inflating by 0.5 puts the half-width stroke just outside the selection.
				var frame = Selection.Inflate(0.5,0.5);
				// Finally draw a surround
				ctx.Rectangle(frame);
				ctx.SetColor(_x__xx__xx__xxxx_xx__x_.___x__xx__x__xxx__x__xx);
				ctx.SetLineWidth(0.5);
				ctx.Stroke();
			}
		}
		static string Unscramble(string text, string key)
		{char seed = (char)(key[0]+key[1]+key[2]+key[3]);char[] chars=text.ToCharArray();for(int i=0;i<chars.Length;i++){chars[i]=(char)(chars[i]^(seed+i*7)%255);}return new string(chars);}
	}
}
