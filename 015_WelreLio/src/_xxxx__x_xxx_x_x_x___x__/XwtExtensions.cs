/*
 * Extension helpers for Xwt widgets, drawing contexts and colors, plus image saving. SaveWithRetry
 * calls SaveAsImageFile, which picks PNG or JPEG by pixel count, and retries under new names when
 * a save throws. Widget helpers walk Parent links upward or Canvas children downward to answer
 * visibility, ancestry and hit-test questions. Static readonly fields hold a logger and file
 * suffixes built by DecodeString.
 */
using System;
using Xwt;
using Xwt.Drawing;
using WelreLio._____x__x__x_xx___x_x_;
using WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx;
using System.Linq;
using SkiaSharp;
using WelreLio._____x__x__x__xxx_______.___x_____xx_x_x_xxxx___;
using WelreLio._x__xx________xx___x___x;
using WelreLio._____x__x__x__xxx_______;

namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
	public static class XwtExtensions
	{
		/// <remarks>
		/// This method is synchronous.
		/// </remarks>
		/// <param name="image">Image to be saved.</param>
		/// <param name="fileName">Name without the extension.</param>
		public static string SaveWithRetry(this Image image, string fileName, int maxPixels = -1)
		{
			// i runs from 1 while i < tries, so at most four saves are attempted.
			const int tries = 5;

			Exception ex = null;
			string newFileName = null;
			for (int i = 1; i < tries; i++)
			{
				// The first attempt uses the plain name; each retry appends a decoded string and
				// four characters of a fresh GUID, so a name that failed is not reused.
				if (i == 1)
				{
					newFileName = _x_xx__xx__x_xxx___x_xx_._x_x_x__x_x__x_____xx_xx._xxx__xxxx_xxx_xx_x_(fileName);
				}
				else
				{
					newFileName = _x_xx__xx__x_xxx___x_xx_._x_x_x__x_x__x_____xx_xx._xxx__xxxx_xxx_xx_x_(fileName + DecodeString("4", "ÓMÄ.\u008A\u00887ß>P") + Guid.NewGuid().ToString().Remove(4));
				}
				try
				{
					string savedFile = image.SaveAsImageFile(newFileName, -1);
					return savedFile;
				}
				catch (Exception error)
				{
					Logger.__xx_xx_xx_x__xxxx__x(__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(MiscMethods.____x_x___x_xxxx_x___x__.____xx_x_x_xx__xxxxxx__x(107, 46, 68, 54, 76, 39, 37, 33) + newFileName + MiscMethods.____x_x___x_xxxx_x___x__.____x_x_x_x__xxxxxx__x(42, 68, 40, 59, 94, 69, 77, 32), new object[0]), 28);
					ex = error;
				}
			}
			// Every attempt threw: log the last name tried with the last exception and return
			// null.
			Logger.__x__x__xx__x_xx_x_xx_x_(__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(DecodeString("ïÜÏ\u00AD¬ï¸²\u0090Ë\u0081\u0098wm/\u007FpELW\u00194(n35\u000F\u000FQP", "µc\u008D\u0006ë") + newFileName + MiscMethods.____x_x___x_xxxx_x___x__.____xx_x_x_xx__xxxxxx__x(53, 62, 62, 8, 67, 29, 26, 40) + string.Format("{0}", ex), new object[0]), 32);
			return null;
		}

		public static string SaveAsImageFile(this Image image, string fileName, int maxPixels = -1)
		{
			if (maxPixels == -1) // if no pixel limit was given use the default one
			{
				maxPixels = 2250000;
			}

			string newFile;
			ImageFileType imageFileType;
			// Above the limit the image is saved as PNG, else as JPEG. With the default 2,250,000,
			// a 2000×1200 image (2,400,000 pixels) becomes PNG, while 1500×1500, exactly the
			// limit, stays JPEG.
			if (image.Height * image.Width > maxPixels)
			{
				imageFileType = ImageFileType.Png;
				newFile = fileName + PngExtension;
			}
			else
			{
				imageFileType = ImageFileType.Jpeg;
				newFile = fileName + JpegExtension;
			}

			image.Save(newFile, imageFileType);

			return newFile;
		}

		/// <summary>
		/// Determines whether a specific widget is visible, not disposed, shown in its window and has a non-empty screen area.
		/// </summary>
		public static bool IsWidgetOnScreen(Widget widget)
		{
			if (widget == null || widget.IsDisposed || !IsVisibleInHierarchy(widget) || !_x_xx__xx__x_xxx___x_xx_.Platform.____xxx__x_x_xxx__xx(widget))
			{
				return false;
			}
			// ScreenBounds can throw; that, or a zero width or height, counts as not on screen.
			try
			{
				Rectangle screenBounds = widget.ScreenBounds;

				if (screenBounds.Width == 0 || screenBounds.Height == 0)
				{
					return false;
				}
			}
			catch (Exception)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// The key needs at least four characters; their sum is a base, and character i is XORed
		/// with (base + 7·i) mod 255.
		/// </summary>
		private static string DecodeString(string encoded, string key)
		{
			var keyChar = (char)(key[0] + key[1] + key[2] + key[3]);
			var chars = encoded.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (keyChar + i * 7) % 255);
			}
			return new string(chars);
		}

		/// <summary>
		/// Recurses up Parent links; returns false when the chain ends without meeting ancestor,
		/// including when widget is ancestor itself.
		/// </summary>
		public static bool IsDescendantOf(this Widget widget, Widget ancestor)
		{
			if (widget.Parent == null)
			{
				return false;
			}
			if (widget.Parent == ancestor)
			{
				return true;
			}
			return IsDescendantOf(widget.Parent, ancestor);
		}

		/// <summary>
		/// Each widget up the chain must be Visible and undisposed, and the root must have a
		/// visible ParentWindow.
		/// </summary>
		private static bool IsVisibleInHierarchy(this Widget widget)
		{
			if (!widget.Visible || widget.IsDisposed)
			{
				return false;
			}
			if (widget.Parent == null)
			{
				if (widget.ParentWindow == null)
				{
					return false;
				}
				return widget.ParentWindow.Visible;
			}
			return IsVisibleInHierarchy(widget.Parent);
		}

		public static Point ToScreenPoint(this Widget widget, Point offset)
		{
			// The offset is added to the platform-reported location: (100, 50) plus (5, 10) gives
			// (105, 60).
			Point descendantLocation = _x_xx__xx__x_xxx___x_xx_.Platform._xxx_xx__x_____x_xx_xx(widget);
			return new Point(descendantLocation.X + offset.X, descendantLocation.Y + offset.Y);
		}

		public static void ClearAndDispose(this Box box)
		{
			// Children are disposed before Clear, since afterwards the container no longer lists
			// them; the Canvas and Table overloads keep the same order.
			foreach (Widget child in box.Children)
			{
				child.Dispose();
			}
			box.Clear();
		}

		public static void ClearAndDispose(this Canvas canvas)
		{
			foreach (Widget child in canvas.Children)
			{
				child.Dispose();
			}
			canvas.Clear();
		}

		public static void ClearAndDispose(this Table table)
		{
			foreach (Widget child in table.Children)
			{
				child.Dispose();
			}
			table.Clear();
		}

		public static void DrawCenteredText(this Xwt.Drawing.Context context, Canvas canvas, Rectangle bounds, string text, double fontSize)
		{
			// Height is measured and fixed before width is read. The text is then offset to centre
			// in bounds, so bounds X 0, width 100 and text width 40 put it at x 30.
			using (TextLayout text_layout = (object)canvas == null ? new TextLayout() : new TextLayout(canvas))
			{
				text_layout.Text = text;
				text_layout.Font = text_layout.Font.WithSize(fontSize);
				double height = text_layout.GetSize().Height;
				text_layout.Height = height;
				double width = text_layout.GetSize().Width;
				context.DrawTextLayout(text_layout, bounds.X + bounds.Width / 2.0 - width / 2.0, bounds.Y + bounds.Height / 2.0 - height / 2.0);
			}
		}

		public static Color SetAlpha(this Color color, double alpha)
		{
			return new Color(color.Red, color.Green, color.Blue, alpha);
		}

		public static Color MultiplyAlpha(this Color color, double factor)
		{
			// Scales the existing alpha rather than replacing it as SetAlpha does: 0.8 × 0.5 gives
			// 0.4.
			return new Color(color.Red, color.Green, color.Blue, color.Alpha * factor);
		}

		public static SKColor ToSKColor(this Color color)
		{
			// Each 0–1 component becomes 0–255 with ties rounded to even, so 0.5 → 127.5 → 128.
			return new SKColor((byte)Math.Round(color.Red * 255.0), (byte)Math.Round(color.Green * 255.0), (byte)Math.Round(color.Blue * 255.0), (byte)Math.Round(color.Alpha * 255.0));
		}

		public static Color ToXwtColor(this SKColor color)
		{
			return new Color(color.Red / 255.0, color.Green / 255.0, color.Blue / 255.0, color.Alpha / 255.0);
		}

		public static WelreLio.Graphics.ArgbColor ToCoreColor(this SKColor color)
		{
			return WelreLio.Graphics.ArgbColor.FromArgb((int)color.Alpha, (int)color.Red, (int)color.Green, (int)color.Blue);
		}

		public static void RoundedRectangleWithArrow(this Xwt.Drawing.Context context, Rectangle rect, double radius, XwtExtensions.ArrowSide arrowSide, double arrowSize, double arrowPosition = 0.5)
		{
			// Traces the outline clockwise from just right of the top-left corner and only adds to
			// the path; filling or stroking is left to the caller.
			context.MoveTo(rect.Left + radius, rect.Top);
			if (arrowSide == XwtExtensions.ArrowSide.Top)
			{
				// Each arrow is a triangle spliced into its edge at arrowPosition, a fraction of
				// the side. arrowSize is both the base half-width and the tip depth, so on a
				// 100-wide top at 0.5 with size 10 the base spans x 40 to 60 and the tip is 10
				// above Top.
				context.LineTo(rect.Left + rect.Width * arrowPosition - arrowSize, rect.Top);
				context.LineTo(rect.Left + rect.Width * arrowPosition, rect.Top - arrowSize);
				context.LineTo(rect.Left + rect.Width * arrowPosition + arrowSize, rect.Top);
			}
			context.LineTo(rect.Right - radius, rect.Top);
			// A radius of 0 skips every arc, giving square corners.
			if (radius > 0)
			{
				context.Arc(rect.Right - radius, rect.Top + radius, radius, 270.0, 360.0);
			}
			if (arrowSide == XwtExtensions.ArrowSide.Right)
			{
				context.LineTo(rect.Right, rect.Top + rect.Height * arrowPosition - arrowSize);
				context.LineTo(rect.Right + arrowSize, rect.Top + rect.Height * arrowPosition);
				context.LineTo(rect.Right, rect.Top + rect.Height * arrowPosition + arrowSize);
			}
			context.LineTo(rect.Right, rect.Bottom - radius);
			if (radius > 0)
			{
				context.Arc(rect.Right - radius, rect.Bottom - radius, radius, 0.0, 90.0);
			}
			if (arrowSide == XwtExtensions.ArrowSide.Bottom)
			{
				context.LineTo(rect.Left + rect.Width * arrowPosition + arrowSize, rect.Bottom);
				context.LineTo(rect.Left + rect.Width * arrowPosition, rect.Bottom + arrowSize);
				context.LineTo(rect.Left + rect.Width * arrowPosition - arrowSize, rect.Bottom);
			}
			context.LineTo(rect.Left + radius, rect.Bottom);
			if (radius > 0)
			{
				context.Arc(rect.Left + radius, rect.Bottom - radius, radius, 90.0, 180.0);
			}
			if (arrowSide == XwtExtensions.ArrowSide.Left)
			{
				context.LineTo(rect.Left, rect.Top + rect.Height * arrowPosition + arrowSize);
				context.LineTo(rect.Left - arrowSize, rect.Top + rect.Height * arrowPosition);
				context.LineTo(rect.Left, rect.Top + rect.Height * arrowPosition - arrowSize);
			}
			context.LineTo(rect.Left, rect.Top + radius);
			if (radius > 0)
			{
				context.Arc(rect.Left + radius, rect.Top + radius, radius, 180.0, 270.0);
			}
		}

		public static Rectangle ScaleBy(this Rectangle rect, double factor)
		{
			// Position and size scale alike: (10, 20, 30, 40) by 2 gives (20, 40, 60, 80).
			rect.X *= factor;
			rect.Y *= factor;
			rect.Width *= factor;
			rect.Height *= factor;
			return rect;
		}

		public static Point ScaleBy(this Point point, double factor)
		{
			point.X *= factor;
			point.Y *= factor;
			return point;
		}

		public static void PopupBelow(this Menu menu, Widget widget)
		{
			// Pops up at the widget's left edge, one widget screen height down from its top.
			menu.Popup(widget, 0.0, widget.ScreenBounds.Height);
		}

		public static void AddChildIfMissing(this Canvas canvas, Widget child)
		{
			if (canvas.Children.Contains(child))
			{
				return;
			}
			canvas.AddChild(child);
		}

		public static void ApplyMenuStyle(this Menu menu)
		{
			// Light themes leave the menu unchanged.
			if (_x_xx__xx__x_xxx___x_xx_.IsDarkTheme)
			{
				_x_xx__xx__x_xxx___x_xx_.Platform.__xx__x_xxx_xx_x__xxx_x_(menu, DecodeString("ôÖÌ®\u0081¼¾\u0084»\u009A\u0094°`bfSUMB", "W3^Ç\u0088¬K^ßvkÂ]J"));
			}
		}

		// returns the last child of a Canvas whose screen bounds contain the given point
		public static Widget GetTopChildAt(this Canvas canvas, double x, double y)
		{
			// Null when no child contains the point.
			return canvas.Children.LastOrDefault(child => child.ScreenBounds.Contains(x, y));
		}

		/// <summary>
		/// Hit-tests down through nested canvases, following the last child containing the point at
		/// each level. It returns the deepest ITitleBarWidget on that path, the canvas included, or
		/// null.
		/// </summary>
		public static ITitleBarWidget FindTitleBarWidgetAt(this Canvas canvas, double x, double y)
		{
			if (!((Widget)canvas).ScreenBounds.Contains(x, y))
			{
				return null;
			}

			ITitleBarWidget titleBarWidget = null;
			Widget widget = (Widget)canvas;
			while (widget != null)
			{
				if (widget is ITitleBarWidget)
				{
					titleBarWidget = (ITitleBarWidget)widget;
				}

				if (widget is Canvas)
				{
					widget = GetTopChildAt((Canvas)widget, x, y);
				}
				else
				{
					widget = null;
				}
			}

			return titleBarWidget;
		}
		private static readonly ILogger Logger = __x__xx_x_xxxx__x_x_x__x.GetLogger(DecodeString("(ëïÓêþÏÃ\u009Aÿ§º»£±\u0095Â«\u008DvLhc{K_ZU/;", "\u000E\u0006¿¨\u001BüNQõC"));

		private static readonly string JpegExtension = DecodeString("\u0004AVX", "\u0087\u0087YÁÓ");
		private static readonly string PngExtension = MiscMethods.____x_x___x_xxxx_x___x__.____x_x_x_xx__xxxxxx__x(208, 154, 234, 154, 226, 238, 161, 81, 48, 27, 38, 33, 21, 90, 31, 71, 67, 38, 15, 47, 30, 3, 10, 56, 10, 7);
		/// <summary>
		/// None matches no branch in RoundedRectangleWithArrow, giving a plain rounded rectangle.
		/// </summary>
		public enum ArrowSide
		{
		  None = 0,
		  Top = 1,
		  Left = 2,
		  Right = 3,
		  Bottom = 4,
		}
	}
}
