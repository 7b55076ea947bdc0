/*
 * Static helpers for Xwt widgets, colors and drawing contexts. Visibility checks walk up the
 * parent chain until they reach the owning window. Hit-testing walks down through nested canvases.
 * The temp-file save retries under fresh names and delegates the format choice to SaveBySize. The
 * path builders trace one clockwise outline through a private routine. That routine draws no ink,
 * and its callers stroke or fill afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;
using SkiaSharp;
using System.Runtime.InteropServices;
using WelreLio;
using Xwt.Drawing;
using WelreLio.Common.Logging;
using WelreLio.Graphics;

namespace WelreLio.Ui
{
	public static class WidgetExtensions
	{
		/// <summary>
		/// Shared by SaveToTempFile and SetChildBoundsSafe; its name and every message in this
		/// class are produced at runtime by Decode.
		/// </summary>
		private static readonly ILogger Log = LogManager.GetLogger (Decode ("ÜçóßÖÊÛ×î\u0083«¦·\u0097\u0085\u0081ÖXpzPdWO_KV)#'", ""));

		/// <summary>
		/// Checks are ordered from cheapest to most platform-dependent, and the first failure
		/// returns false. A null or disposed widget is never visible.
		/// </summary>
		public static bool IsVisibleOnScreen (Xwt.Widget widget)
		{
			if (widget is null) {
				return false;
			}

			if (widget.IsDisposed) {
				return false;
			}

			if (!widget.IsVisibleInTree ()) {
				return false;
			}

			if (!App.Platform.IsWidgetRealized (widget)) {
				return false;
			}

			// Reading ScreenBounds can throw for widgets the backend cannot place; any exception
			// counts as not on screen, as does a zero-sized area.
			try {
				Rectangle bounds = widget.ScreenBounds;

				if (bounds.Width == 0 || bounds.Height == 0) {
					return false;
				}
			} catch (Exception) {
				return false;
			}

			return true;
		}

		/// <summary>
		/// Recurses up the Parent chain and compares by reference; a widget is not its own
		/// descendant, and a widget with no parent returns false.
		/// </summary>
		public static bool IsDescendantOf (this Xwt.Widget widget, Xwt.Widget ancestor)
		{

			if (widget.Parent is null) {
				return false;
			} else if (widget.Parent == ancestor) {
				return true;
			} else if (widget.Parent.IsDescendantOf (ancestor)) {
				return true;
			} else {
				return false;
			}
		}

		/// <summary>
		/// Every ancestor must be Visible and not disposed. The topmost widget must also have a
		/// visible ParentWindow, so a detached tree reports false.
		/// </summary>
		public static bool IsVisibleInTree (this Xwt.Widget widget)
		{

			if (!widget.Visible) {
				return false;
			} else if (widget.IsDisposed) {
				return false;
			} else if (widget.Parent is null) {

				if (widget.ParentWindow is null) {
					return false;
				} else {
					return widget.ParentWindow.Visible;
				}

			} else {
				return widget.Parent.IsVisibleInTree ();
			}
		}

		/// <summary>
		/// Adds the platform-reported screen origin of the widget, so a point (5, 10) on a widget
		/// at screen (100, 200) becomes (105, 210).
		/// </summary>
		public static Xwt.Point ToScreenCoordinates (this Xwt.Widget widget, Xwt.Point point)
		{
			Xwt.Point origin = App.Platform.GetScreenPosition (widget);
			return new Xwt.Point (origin.X + point.X, origin.Y + point.Y);
		}

		/// <summary>
		/// Disposes each child before Clear removes them, so the box ends up empty. The two
		/// overloads below follow the same order for canvases and tables.
		/// </summary>
		public static void DisposeChildren (this Xwt.Box box)
		{
			foreach (var child in box.Children) {
				child.Dispose ();
			}

			box.Clear ();
		}

		public static void DisposeChildren (this Xwt.Canvas canvas)
		{
			foreach (var child in canvas.Children) {
				child.Dispose ();
			}

			canvas.Clear ();
		}

		public static void DisposeChildren (this Xwt.Table table)
		{
			foreach (var child in table.Children) {
				child.Dispose ();
			}

			table.Clear ();
		}

		/// <summary>
		/// XORs each character with (seed + i * 7) % 255, where seed is the sum of the first four
		/// key characters. A key shorter than four characters returns the text unchanged. For a
		/// seed of 300, index 0 uses 45 and index 1 uses 52.
		/// </summary>
		static string Decode (string text, string key)
		{
			if (key.Length < 4) return text;
			char seed = (char)(key [0] + key [1] + key [2] + key [3]);
			var chars = text.ToCharArray ();
			for (int i = 0; i < chars.Length; i++) {
				chars [i] = (char)(chars [i] ^ (seed + i * 7) % 255);
			}
			return new string (chars);
		}

		static readonly string JpegSuffix = Decode ("å¢·\u0087", "á\u009DÊ\u0081ÞÆ");
		static readonly string PngSuffix = Decode ("å¸©\u0087", "");

		/// <summary>
		/// Makes four attempts (1 to 4) and returns the first path SaveBySize writes. After four
		/// failures it logs the last path and exception and returns null.
		/// </summary>
		public static string SaveToTempFile (this Xwt.Drawing.Image image, string name, int maxPixels = -1)
		{
			Exception lastError = null;
			string path = null;
			for (int attempt = 1; attempt < 0x5; attempt++) {

				switch (attempt) {

					case 1 :

						// The first attempt uses the requested name unchanged.
						path = App.TempFiles.GetPath (name);
						break;

					default :
						// Later attempts add a separator and the first four characters of a new
						// GUID, so a name held by a locked or failing file is sidestepped.
						path = App.TempFiles.GetPath (name + Decode ("U", "7¶à¦]%HöEDÒ\u0007") + System.Guid.NewGuid ().ToString ().Remove (4));
						break;
				}

				try {
					return image.SaveBySize (path);

				} catch (Exception ex) {
					Log.Warn (LogText.Format (Decode ("ÝÊÙßÞá¦\u00A0¢ý\u0097\u008A\u0084\u009C!abwzA\u000BFV`!'99CB", "Y\u0096õ¸tN") + path + Decode ("<2", "àCÚ\u0016Ð³")));
					lastError = ex;
				}

			}

			Log.Error (LogText.Format (Decode ("Bgzzy\u0004E]M`4/#9C\u0003\u001C\u0019\u0018ã\u00ADàô\u0082ÏÙÛÛåä", "y\u00062ÍÃå") + path + Decode ("", "nK\u0012U(å") + lastError));
			return null;
		}

		/// <summary>
		/// A maxPixels of -1 means 2,250,000 pixels, about 1500 x 1500. Larger images are saved as
		/// PNG and the rest as JPEG, with the matching suffix. For example, 2000 x 1200 = 2,400,000
		/// gives PNG, while 1000 x 1000 gives JPEG.
		/// </summary>
		public static string SaveBySize (this Xwt.Drawing.Image image, string basePath, int maxPixels = -1)
		{
			if (maxPixels == -1) {
				maxPixels = 2250000;
			}

			string filePath;
			Xwt.Drawing.ImageFileType fileType;
			if (image.Height * image.Width > maxPixels) {
				fileType = Xwt.Drawing.ImageFileType.Png;
				filePath = basePath + PngSuffix;
			} else {
				fileType = Xwt.Drawing.ImageFileType.Jpeg;
				filePath = basePath + JpegSuffix;
			}

			image.Save (filePath, fileType);
			return filePath;
		}

		/// <summary>
		/// Replaces the alpha outright; the next method instead multiplies it, so alpha 0.8 with
		/// factor 0.5 gives 0.4.
		/// </summary>
		public static Xwt.Drawing.Color WithAlphaValue (this Xwt.Drawing.Color color, double alpha)
		{
			return new Xwt.Drawing.Color (color.Red, color.Green, color.Blue, alpha);
		}

		public static Xwt.Drawing.Color WithAlphaModification (this Xwt.Drawing.Color color, double factor)
		{
			return new Xwt.Drawing.Color (color.Red, color.Green, color.Blue, color.Alpha * factor);
		}

		/// <summary>
		/// Scales each 0..1 component to 0..255 with Math.Round, which rounds halves to even: 0.5
		/// gives 127.5, which rounds to 128.
		/// </summary>
		public static SKColor GetSKColor (this Xwt.Drawing.Color color)
		{
			return new SKColor (
				(byte)Math.Round (color.Red * 255),
				(byte)Math.Round (color.Green * 255),
				(byte)Math.Round (color.Blue * 255),
				(byte)Math.Round (color.Alpha * 255)
			);
		}

		/// <summary>
		/// Inverse of GetSKColor, mapping 0..255 back to 0..1, so 128 becomes about 0.502 rather
		/// than exactly 0.5.
		/// </summary>
		public static Xwt.Drawing.Color GetXwtColor (this SKColor color)
		{
			return new Xwt.Drawing.Color (
				color.Red / 255.0,
				color.Green / 255.0,
				color.Blue / 255.0,
				color.Alpha / 255.0
			);
		}

		/// <summary>
		/// FromArgb takes alpha first, unlike the SKColor constructor above.
		/// </summary>
		public static ArgbColor GetColor (this SKColor color)
		{
			return ArgbColor.FromArgb (
				color.Alpha,
				color.Red,
				color.Green,
				color.Blue
			);
		}

		/// <summary>
		/// Height is measured first and fixed on the layout, then width is measured. Both are used
		/// to centre the text: a 60 x 20 text in bounds (0, 0, 100, 40) is drawn at (20, 10). A
		/// null canvas gives a layout not tied to any widget.
		/// </summary>
		public static void DrawCenteredText (this Xwt.Drawing.Context context, Xwt.Canvas canvas, Rectangle bounds, string text, double fontSize)
		{
			using (var capturedText = (canvas is null ? new Xwt.Drawing.TextLayout () : new Xwt.Drawing.TextLayout (canvas))) {
				capturedText.Text = text;
				capturedText.Font = capturedText.Font.WithSize (fontSize);

				double height = capturedText.GetSize ().Height;
				capturedText.Height = height;

				double length = capturedText.GetSize ().Width;

				context.DrawTextLayout (
					capturedText,
					bounds.X + bounds.Width / 2 - length / 2,
					bounds.Y + bounds.Height / 2 - height / 2
				);
			}
		}

		public enum ArrowSide
		{
			None,
			Top,
			Left,
			Right,
			Bottom
		}

		/// <summary>
		/// Uses the same radius on all four corners and draws every side, adding one arrow on the
		/// chosen side.
		/// </summary>
		public static void CalloutRectangle (this Xwt.Drawing.Context context, Xwt.Rectangle rect, double radius, WidgetExtensions.ArrowSide arrowSide, double arrowSize, double arrowPosition = 0.5)
		{
			BuildRectanglePath (
				context,
				rect,
				arrowSide,
				arrowSize,
				arrowPosition,
				radius,
				radius,
				radius,
				radius,
				true,
				true,
				true,
				true
			);
		}

		public static void RoundedRectangle (this Xwt.Drawing.Context context, Xwt.Rectangle rect, double topLeftRadius, double topRightRadius, double bottomRightRadius, double bottomLeftRadius)
		{
			BuildRectanglePath (
				context,
				rect,
				WidgetExtensions.ArrowSide.None,
				0,
				0,
				topLeftRadius,
				topRightRadius,
				bottomRightRadius,
				bottomLeftRadius,
				true,
				true,
				true,
				true
			);
		}

		/// <summary>
		/// A side whose flag is false is skipped with MoveTo, so the outline has a gap there, but
		/// the adjoining corner arcs are still drawn.
		/// </summary>
		public static void RoundedRectangle (this Xwt.Drawing.Context context, Xwt.Rectangle rect, double topLeftRadius, double topRightRadius, double bottomRightRadius, double bottomLeftRadius, bool drawTop, bool drawRight, bool drawBottom, bool drawLeft)
		{
			BuildRectanglePath (
				context,
				rect,
				WidgetExtensions.ArrowSide.None,
				0,
				0,
				topLeftRadius,
				topRightRadius,
				bottomRightRadius,
				bottomLeftRadius,
				drawTop,
				drawRight,
				drawBottom,
				drawLeft
			);
		}

		/// <summary>
		/// Traces clockwise from the end of the top-left corner: top, right, bottom, then left.
		/// Arcs use degrees and are added only for radii above zero. The path is left open and
		/// unpainted. Each arrow is a triangle centred at arrowPosition along its side, with
		/// half-width and height arrowSize, pointing outward.
		/// </summary>
		private static void BuildRectanglePath (Xwt.Drawing.Context context, Xwt.Rectangle rect, WidgetExtensions.ArrowSide arrowSide, double arrowSize, double arrowPosition, double topLeftRadius, double topRightRadius, double bottomRightRadius, double bottomLeftRadius, bool drawTop, bool drawRight, bool drawBottom, bool drawLeft)
		{
			context.MoveTo (rect.Left + topLeftRadius, rect.Top);
			if (drawTop) {

				if (arrowSide == WidgetExtensions.ArrowSide.Top) {
					// For width 200, position 0.5 and size 8, the base runs from Left + 92 to Left
					// + 108 and the tip sits 8 above Top.
					context.LineTo (rect.Left + rect.Width * arrowPosition - arrowSize, rect.Top);
					context.LineTo (rect.Left + rect.Width * arrowPosition, rect.Top - arrowSize);
					context.LineTo (rect.Left + rect.Width * arrowPosition + arrowSize, rect.Top);
				}

				context.LineTo (rect.Right - topRightRadius, rect.Top);

			} else {
				context.MoveTo (rect.Right - topRightRadius, rect.Top);
			}

			if (topRightRadius > 0) {
				context.Arc (rect.Right - topRightRadius, rect.Top + topRightRadius, topRightRadius, 270, 360);
			}

			if (drawRight) {

				if (arrowSide == WidgetExtensions.ArrowSide.Right) {
					context.LineTo (rect.Right, rect.Top + rect.Height * arrowPosition - arrowSize);
					context.LineTo (rect.Right + arrowSize, rect.Top + rect.Height * arrowPosition);
					context.LineTo (rect.Right, rect.Top + rect.Height * arrowPosition + arrowSize);
				}

				context.LineTo (rect.Right, rect.Bottom - bottomRightRadius);
			} else {
				context.MoveTo (rect.Right, rect.Bottom - bottomRightRadius);
			}

			if (bottomRightRadius > 0) {
				context.Arc (rect.Right - bottomRightRadius, rect.Bottom - bottomRightRadius, bottomRightRadius, 0, 90);
			}

			if (drawBottom) {

				if (arrowSide == WidgetExtensions.ArrowSide.Bottom) {
					// The bottom and left edges are walked in reverse, so their arrow points come
					// in mirrored order to keep the path continuous.
					context.LineTo (rect.Left + rect.Width * arrowPosition + arrowSize, rect.Bottom);
					context.LineTo (rect.Left + rect.Width * arrowPosition, rect.Bottom + arrowSize);
					context.LineTo (rect.Left + rect.Width * arrowPosition - arrowSize, rect.Bottom);
				}

				context.LineTo (rect.Left + bottomLeftRadius, rect.Bottom);
			} else {
				context.MoveTo (rect.Left + bottomLeftRadius, rect.Bottom);
			}

			if (bottomLeftRadius > 0) {
				context.Arc (rect.Left + bottomLeftRadius, rect.Bottom - bottomLeftRadius, bottomLeftRadius, 90, 180);
			}

			if (drawLeft) {

				if (arrowSide == WidgetExtensions.ArrowSide.Left) {
					context.LineTo (rect.Left, rect.Top + rect.Height * arrowPosition + arrowSize);
					context.LineTo (rect.Left - arrowSize, rect.Top + rect.Height * arrowPosition);
					context.LineTo (rect.Left, rect.Top + rect.Height * arrowPosition - arrowSize);
				}

				context.LineTo (rect.Left, rect.Top + topLeftRadius);
			} else {
				context.MoveTo (rect.Left, rect.Top + topLeftRadius);
			}

			if (topLeftRadius > 0) {
				context.Arc (rect.Left + topLeftRadius, rect.Top + topLeftRadius, topLeftRadius, 180, 270);
			}
		}

		/// <summary>
		/// Scales position as well as size: (10, 10, 20, 20) times 2 gives (20, 20, 40, 40).
		/// </summary>
		public static Xwt.Rectangle Scale (this Xwt.Rectangle rect, double factor)
		{
			return new Xwt.Rectangle (rect.X * factor, rect.Y * factor, rect.Width * factor, rect.Height * factor);
		}

		/// <summary>
		/// Each component is rounded on its own, so the right edge can differ from the rounded X
		/// plus the rounded Width.
		/// </summary>
		public static Xwt.Rectangle ToRounded (this Xwt.Rectangle rect)
		{
			return new Xwt.Rectangle (Math.Round (rect.X), Math.Round (rect.Y), Math.Round (rect.Width), Math.Round (rect.Height));
		}

		/// <summary>
		/// Every exception from SetChildBounds is swallowed; only ArgumentException is logged,
		/// together with its message.
		/// </summary>
		public static void SetChildBoundsSafe (this Xwt.Canvas canvas, Xwt.Widget child, Rectangle bounds)
		{
			try {
				canvas.SetChildBounds (child, bounds.Round ());
			} catch (Exception ex) {
				if (ex is ArgumentException) {
					Log.Warn (LogText.Format (Decode ("¯\u008A\u009A\u0094qc\u007F\u007F?CUW^2=980E\u0005\u001DZÒíûÕõÍÇÖû¯²\u00A0±¯ÙÊ", "¼Íº²\u001f¶S") + ex.Message));
				}
			}
			return;
		}

		/// <summary>
		/// Shrinks one dimension to match the ratio and centres the result. For 200 x 100 with
		/// ratio 1, 2 &gt; 1 gives 100 x 100 at an X offset of 50.
		/// </summary>
		public static Xwt.Rectangle FitAspectRatio (this Xwt.Rectangle rect, double aspectRatio)
		{
			double width;
			double height;
			if (rect.Width / rect.Height > aspectRatio) {
				width = rect.Height * aspectRatio;
				height = rect.Height;
			} else {
				height = rect.Width / aspectRatio;
				width = rect.Width;
			}
			double x = rect.X + (rect.Width - width) / 2;
			double y = rect.Y + (rect.Height - height) / 2;
			return new Xwt.Rectangle (x, y, width, height);
		}

		public static Xwt.Point Scale (this Xwt.Point point, double factor)
		{
			return new Xwt.Point (point.X * factor, point.Y * factor);
		}

		/// <summary>
		/// The offsets are relative to the widget, so a Y offset of its own height opens the menu
		/// at its bottom edge.
		/// </summary>
		public static void PopupBelow (this Xwt.Menu menu, Xwt.Widget widget)
		{
			menu.Popup (widget, 0, widget.ScreenBounds.Height);
		}

		/// <summary>
		/// Skips a child that is already present, so calling it twice adds the child only once.
		/// </summary>
		public static void AddChildOnce (this Xwt.Canvas canvas, Xwt.Widget child)
		{
			if (canvas.Children.Contains (child)) {
				return;
			}

			canvas.AddChild (child);
		}

		/// <summary>
		/// Picks one of two platform style names by App.DarkMode.
		/// </summary>
		public static void ApplyMenuStyle (this Xwt.Menu menu)
		{
			App.Platform.SetMenuStyle (menu, App.DarkMode ? Decode ("Ñ/$B+\u0003,\u0012", "\u0087Ñx¦H×Vïê\u00A0«T") : Decode ("n@W_J\u0008#7?2\u001D\r;\u0018êþÛíÅÊ", "g·È:L\u009E"));
		}

		/// <summary>
		/// Coordinates are in screen space. The last matching child is returned, which among
		/// overlapping children is the most recently added.
		/// </summary>
		public static Xwt.Widget ChildAt (this Xwt.Canvas canvas, double x, double y)
		{
			return canvas.Children.LastOrDefault (child => child.ScreenBounds.Contains (x, y));
		}

		/// <summary>
		/// Descends through nested canvases under the point and keeps the deepest ITitleBarWidget
		/// seen. It stops at a non-canvas widget or when no child contains the point.
		/// </summary>
		public static ITitleBarWidget TitleBarWidgetAt (this Xwt.Canvas canvas, double x, double y)
		{
			if (!canvas.ScreenBounds.Contains (x, y)) {
				return null;
			}

			ITitleBarWidget capturedWidget = null;

			Xwt.Widget w = canvas;
			while (w is not null) {
				if (w is ITitleBarWidget) {
					capturedWidget = w as ITitleBarWidget;
				}
				if (w is Xwt.Canvas) {
					w = (w as Xwt.Canvas).ChildAt (x, y);
				} else {
					w = null;
				}
			}

			return capturedWidget;
		}

		/// <summary>
		/// Splits the line into steps segments, and alpha falls linearly from 1 to 1/steps: with 20
		/// steps, segment 0 is opaque and segment 19 has alpha 0.05.
		/// </summary>
		public static void DrawShadowLine (this Xwt.Drawing.Context context, Xwt.Point start, Xwt.Point end, Xwt.Drawing.Color color, double lineWidth, int steps = 20)
		{
			if (steps <= 0) {
				throw new ArgumentException (Decode ("", "ÙùÝ\u008F"));
			}

			var dx = end.X - start.X;
			var dy = end.Y - start.Y;

			var length = Math.Sqrt (dx * dx + dy * dy);

			// extraX and extraY form the unit direction times 0.2, so each segment overlaps the
			// next by 0.2 units along the line.
			var extraX = dx * (0.2 / length); // this factor increases or decreases the length of each shadow line. The higher the value, the longer the shadow
			var extraY = dy * (0.2 / length);


			context.SetLineWidth (lineWidth);

			for (int i = 0; i < steps; i++) {

				double fromX = start.X + dx * (i / (double)steps);
				double fromY = start.Y + dy * (i / (double)steps);

				double toX, toY;
				// The final segment ends exactly at end instead of being extended past it.
				if (i == steps - 1) {
					toX = end.X;
					toY = end.Y;
				} else {
					toX = start.X + dx * ((i + 1) / (double)steps) + extraX;
					toY = start.Y + dy * ((i + 1) / (double)steps) + extraY;
				}

				var alpha = 1 - (i / (double)steps);
				context.SetColor (color.WithAlpha (alpha));

				context.MoveTo (new Point (fromX , fromY));
				context.LineTo (new Point (toX, toY));

				// Stroking each segment on its own lets every one keep its own alpha.
				context.Stroke ();
			}
		}
	}
}
