/*
 * Helpers for the desktop UI. LinkedFiles maps a link file to the real file it points at and can
 * check for or delete that target. UiExtensions holds Xwt extension methods: saving images with
 * retries under new names, picking JPEG or PNG by pixel count, testing whether a widget is really
 * on screen, disposing container children, drawing centred text and callout outlines, converting
 * colours between Xwt, SkiaSharp and the app's ARGB type, and hit-testing nested canvases. Its
 * logger name, file extensions, log texts and menu appearance name are produced by DecodeString,
 * some once at type initialization and the rest on each call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Timers;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Desktop.Helpers
{
    /// <summary>
    /// Resolves link files, whose names end in the storage link suffix, to the file they refer to.
    /// </summary>
    public static class LinkedFiles
    {
        public static bool IsLinkFile(string path)
        {
            return path.EndsWith(WelreLio.Storage.FileNames.LinkSuffix);
        }
        public static bool LinkedFileExists(string path)
        {
            return File.Exists(GetLinkedFilePath(path));
        }

        /// <summary>
        /// A path that is not a link file comes back unchanged. For a link such as
        /// ProjectAlpha/photo.jpg plus the suffix, the folder name is cut to "ProjectA" and the
        /// suffix removed, so the file locator is asked for the full path of ProjectA/photo.jpg.
        /// IndexOf finds the first occurrence, so a name holding the suffix twice is cut at the
        /// earlier one.
        /// </summary>
        public static string GetLinkedFilePath(string path)
        {
            if (IsLinkFile(path) == false)
            {
                return (path);
            }
            string fileName = Path.GetFileName(path);
            // The name of the folder that holds the link, not a full path.
            string folderName = Directory.GetParent(path).Name;
            if (folderName.Length > 8)
            {
                folderName = folderName.Remove(8);
            }
            var suffixIndex = fileName.IndexOf(WelreLio.Storage.FileNames.LinkSuffix);
            if (suffixIndex == -1)
            {
                return (null);
            }
            fileName = Path.Combine(folderName, fileName.Remove(suffixIndex));
            return (DesktopPlatform.Services.Get<WelreLio.Storage.Files.IFileLocator>().GetFullPath(fileName));
        }

        /// <summary>
        /// Returns false when the path is not a link or its target does not exist. Otherwise it
        /// deletes the target and returns whether it is gone afterwards. Exceptions from
        /// File.Delete reach the caller.
        /// </summary>
        public static bool DeleteLinkedFile(string path)
        {
            if ((IsLinkFile(path) == false) ||
                (File.Exists(GetLinkedFilePath(path)) == false))
            {
                return (false);
            }
            File.Delete(GetLinkedFilePath(path));
            return (File.Exists(GetLinkedFilePath(path)) == false);
        }
    }

    /// <summary>
    /// Xwt extension methods and small helpers shared by the desktop UI.
    /// </summary>
    public static class UiExtensions
    {
        /// <summary>
        /// Chooses which edge of a callout gets the triangular pointer in AddCalloutPath; None
        /// draws only the rounded rectangle.
        /// </summary>
        public enum PointerSide
        {
            None,
            Top,
            Left,
            Right,
            Bottom,
        }

        private static readonly WelreLio.Common.Logging.ILogger Log = WelreLio.Common.Logging.LogManager.GetLogger(DecodeString("³\u0086\u0090¾vj{w\u000EcKFW7%!v\u0007\u0011\u00191\u0003öìþä÷ÊÂÀ", "äo\u0007\u008CHù"));

        /// <summary>
        /// Appended by SaveAsFile, so base names passed in should carry no extension.
        /// </summary>
        private static readonly string JpegExtension = DecodeString("\u008AÛÜÞ", "äI\u008FæñrNxA");
        private static readonly string PngExtension = DecodeString("Õizv", "çlö°Ñ6ºáþj");

        /// <summary>
        /// Makes up to four attempts. The first uses baseName as given, and each later one appends
        /// a separator and the first four characters of a new GUID, so a name that is locked or
        /// already taken is not reused. Each failure is logged as a warning. After the fourth it
        /// logs an error with the last exception and returns null; on success it returns the full
        /// path including the extension chosen by SaveAsFile.
        /// </summary>
        public static string SaveImage(this Image image, string baseName,
            int maxPixels = -1)
        {
            int attempt = 1;
            string path = null;
            Exception lastError = null;

            while (attempt < 5)
            {
                if (attempt == 1)
                {
                    path = DesktopPlatform.FileLocator.GetFullPath(baseName);
                }
                else
                {
                    path = DesktopPlatform.FileLocator.GetFullPath(baseName +
                                                                   DecodeString("½", "â\u0007Kh¿Ä\u001B") + Guid.NewGuid().ToString().Remove(4));
                }
                try
                {
                    return (image.SaveAsFile(path, maxPixels));
                }

                catch (Exception ex)
                {
                    Log.Warn(Common.Logging.LogFormat.Format(DecodeString("¸l\u007F}|?HB@\u001B1(&2~\u000C\u0001\u0012\u001Dä¨ûù½ÂÂÞÜàï", "¿ÈÄ®®%÷ìö\u0099N_") + path + DecodeString("»·", "")));

                    lastError = ex;
                }
                attempt++;
            }

            // Here path is the last name that was tried.
            Log.Error(Common.Logging.LogFormat.Format(DecodeString("!MY.5olp{j+\\p\"qz}VaU{5975Ìãå¾ÞßódiΖєΧΫΒ", "Ú¾ÛÙ7") + path + DecodeString("ΛϷμϺ", "YX6ËyrÓ9ÜÜK") + string.Format("{0}", lastError)));
            return (null);
        }


        /// <summary>
        /// A maxPixels of -1 means 2,250,000 pixels. Images above the limit are saved as PNG, the
        /// rest as JPEG. For example, 2000×1200 = 2,400,000 gives PNG, while 1500×1500 equals the
        /// limit and so gives JPEG. Save errors are not caught here, which lets SaveImage retry.
        /// </summary>
        public static string SaveAsFile(this Image image,
            string basePath, int maxPixels = -1)
        {
            string filePath;
            ImageFileType fileType;

            if (maxPixels == -1)
            {
                maxPixels = 2250000;
            }
            if ((image.Height*image.Width) > maxPixels)
            {
                fileType = ImageFileType.Png;
                filePath = basePath + PngExtension;
            }
            else
            {
                fileType = ImageFileType.Jpeg;
                filePath = basePath + JpegExtension;
            }
            image.Save(filePath, fileType);
            return (filePath);
        }


        /// <summary>
        /// True only when the widget exists, is not disposed, is visible along its whole parent
        /// chain up to a visible window, is natively realized and has a non-zero screen size. An
        /// exception while reading ScreenBounds counts as not showing.
        /// </summary>
        public static bool IsWidgetShowing(Widget widget)
        {
            if ((widget == null) || widget.IsDisposed ||
                (IsVisibleInTree(widget) == false) ||
                (DesktopPlatform.Native.IsRealized(widget) == false))
            {
                return (false);
            }
            try
            {
                Rectangle bounds = widget.ScreenBounds;

                if ((bounds.Width == 0) || (bounds.Height == 0))
                {
                    return (false);
                }
            }
            catch (Exception)
            {
                return (false);
            }
            return (true);
        }

        /// <summary>
        /// Only the first four characters of key are read. Their sum, truncated to a char, is the
        /// seed, and each character is XORed with (seed + index*7) % 255. For example, with seed
        /// 100 the character at index 2 uses mask 114. XOR undoes itself, so the same call turns
        /// plain text into encoded text and back.
        /// </summary>
        private static string DecodeString(string data, string key)
        {
            char seed = (char)(key[0] + key[1] +
                               key[2] + key[3]);
            char[] chars = data.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
            {
                chars[index] =
                    (char)(chars[index] ^ ((seed + index*7)%255));
            }
            return (new string(chars));
        }

        /// <summary>
        /// Walks up the Parent chain and returns true only for a strict ancestor. A widget is not
        /// its own descendant, and a null ancestor never matches, because a parentless widget
        /// returns false before any comparison.
        /// </summary>
        public static bool IsDescendantOf(this Widget widget, Widget ancestor)
        {
            if (widget.Parent == null)
            {
                return (false);
            }
            if (widget.Parent == ancestor)
            {
                return (true);
            }
            return (IsDescendantOf(widget.Parent, ancestor));
        }


        /// <summary>
        /// Every widget up the chain must be visible and not disposed. The topmost one must sit in
        /// a window, and that window must be visible too.
        /// </summary>
        private static bool IsVisibleInTree(this Widget widget)
        {
            if (widget.Visible == false || widget.IsDisposed)
            {
                return (false);
            }
            if (widget.Parent == null)
            {
                if (widget.ParentWindow == null)
                {
                    return (false);
                }
                return (widget.ParentWindow.Visible);
            }
            return (IsVisibleInTree(widget.Parent));
        }

        /// <summary>
        /// Turns a point relative to the widget into screen coordinates by adding the widget's
        /// native screen origin.
        /// </summary>
        public static Point ToScreenPoint(this Widget widget, Point point)
        {
            Point origin = DesktopPlatform.Native.GetScreenLocation(widget);
            return (new Point(origin.X + point.X, origin.Y + point.Y));
        }


        /// <summary>
        /// Disposes each child first and then empties the box. The Canvas and Table overloads below
        /// follow the same order.
        /// </summary>
        public static void DisposeChildren(this Box box)
        {
            foreach (Widget widget in box.Children)
            {
                widget.Dispose();
            }
            box.Clear();
        }

        public static void DisposeChildren(this Canvas canvas)
        {
            foreach (Widget widget in canvas.Children)
            {
                widget.Dispose();
            }
            canvas.Clear();
        }
        public static void DisposeChildren(this Table table)
        {
            foreach (Widget widget in table.Children)
            {
                widget.Dispose();
            }
            table.Clear();
        }



        /// <summary>
        /// The layout is tied to the canvas when one is given. Its height is measured and fixed
        /// before the width is read, and the text is then offset by half of each from the centre of
        /// bounds. For example, bounds (0,0,200,100) with 80×20 text draws at (60,40).
        /// </summary>
        public static void DrawCenteredText(this Context context, Canvas canvas, Rectangle bounds, string text,
            double fontSize)
        {
            using (var textLayout =
                        (canvas == null)
                            ? new TextLayout()
                            : new TextLayout(canvas))
            {
                textLayout.Text = text;
                textLayout.Font = textLayout.Font.WithSize(fontSize);
                var height = textLayout.GetSize().Height;
                textLayout.Height = height;
                var width = textLayout.GetSize().Width;
                context.DrawTextLayout(textLayout,
                    bounds.X + bounds.Width/2 - width/2,
                    bounds.Y + bounds.Height/2 - height/2);
            }
        }

        /// <summary>
        /// Keeps the RGB values and replaces the alpha; MultiplyAlpha below scales the existing
        /// alpha instead.
        /// </summary>
        public static Color WithAlpha(this Color color, double alpha)
        {
            return (new Color(color.Red,
                color.Green,
                color.Blue,
                alpha));
        }
        public static Color MultiplyAlpha(this Color color, double factor)
        {
            return (new Color(color.Red,
                color.Green,
                color.Blue,
                color.Alpha * factor));
        }

        /// <summary>
        /// Maps 0–1 components to 0–255 with rounding. For example, 0.5 gives 127.5, which
        /// Math.Round turns into 128.
        /// </summary>
        public static SkiaSharp.SKColor ToSKColor(this Color color)
        {
            return (new SkiaSharp.SKColor((byte) Math.Round(color.Red*255.0),
                (byte) Math.Round(color.Green*255.0),
                (byte) Math.Round(color.Blue*255.0),
                (byte) Math.Round(color.Alpha*255.0)));
        }

        /// <summary>
        /// The cast on the first component forces floating division; the others are already divided
        /// by a double.
        /// </summary>
        public static Color ToXwtColor(this SkiaSharp.SKColor color)
        {
            return (new Color((double) color.Red/255.0, color.Green/255.0,
                color.Blue/255.0, color.Alpha/255.0));
        }

        /// <summary>
        /// FromArgb takes alpha first, so the components are reordered here.
        /// </summary>
        public static WelreLio.Graphics.ArgbColor ToArgbColor(this SkiaSharp.SKColor color)
        {
            return (WelreLio.Graphics.ArgbColor.FromArgb(
                color.Alpha, color.Red, color.Green,
                color.Blue));
        }

        /// <summary>
        /// Adds a clockwise outline to the context without closing, filling or stroking it. It
        /// starts after the top-left corner and runs along the top, right, bottom and left edges,
        /// adding a quarter arc at each corner when radius is above zero. On the chosen side a
        /// triangle is inserted at pointerPosition along the edge, with a base 2×pointerSize wide
        /// and its tip pointerSize outside the rectangle. For example, a top pointer on a 200-wide
        /// rectangle at 0.5 with size 10 has a base from 90 to 110 and its tip 10 above the top
        /// edge.
        /// </summary>
        public static void AddCalloutPath(this Context context,
            Rectangle rect, double radius, PointerSide pointerSide,
            double pointerSize,
            double pointerPosition = 0.5)
        {
            context.MoveTo(rect.Left + radius,
                rect.Top);
            if (pointerSide == PointerSide.Top)
            {
                context.LineTo(
                    rect.Left + rect.Width*pointerPosition -
                    pointerSize, rect.Top);
                context.LineTo(rect.Left + rect.Width*pointerPosition,
                    rect.Top - pointerSize);
                context.LineTo(
                    rect.Left + rect.Width*pointerPosition + pointerSize,
                    rect.Top);
            }

            context.LineTo(rect.Right - radius, rect.Top);
            if (radius > 0)
            {
                context.Arc(rect.Right - radius, rect.Top + radius,
                    radius,
                    270.0, 360.0);
            }
            if (pointerSide == PointerSide.Right)
            {
                context.LineTo(rect.Right,
                    rect.Top + rect.Height*pointerPosition - pointerSize);
                context.LineTo(rect.Right + pointerSize,
                    rect.Top + rect.Height*pointerPosition);
                context.LineTo(rect.Right,
                    rect.Top + rect.Height*pointerPosition + pointerSize);
            }

            context.LineTo(rect.Right, rect.Bottom - radius);
            if (radius > 0)
            {
                context.Arc(rect.Right - radius,
                    rect.Bottom - radius, radius, 0.0, 90.0);
            }
            if (pointerSide == PointerSide.Bottom)
            {
                context.LineTo(
                    rect.Left + rect.Width*pointerPosition + pointerSize,
                    rect.Bottom);
                context.LineTo(rect.Left + rect.Width*pointerPosition,
                    rect.Bottom + pointerSize);
                context.LineTo(
                    rect.Left + rect.Width*pointerPosition - pointerSize,
                    rect.Bottom);
            }

            context.LineTo(rect.Left + radius, rect.Bottom);
            if (radius > 0)
            {
                context.Arc(rect.Left + radius,
                    rect.Bottom - radius, radius, 90.0, 180.0);
            }
            if (pointerSide == PointerSide.Left)
            {
                context.LineTo(rect.Left,
                    rect.Top + rect.Height*pointerPosition + pointerSize);
                context.LineTo(rect.Left - pointerSize,
                    rect.Top + rect.Height*pointerPosition);
                context.LineTo(rect.Left,
                    rect.Top + rect.Height*pointerPosition - pointerSize);
            }

            context.LineTo(rect.Left, rect.Top + radius);
            if (radius > 0)
            {
                context.Arc(rect.Left + radius,
                    rect.Top + radius, radius, 180.0, 270.0);
            }

        }

        /// <summary>
        /// Rectangle is a value type, so this scales and returns a copy, and the caller's variable
        /// is left unchanged; Point.Scale below works the same way.
        /// </summary>
        public static Rectangle Scale(this Rectangle rect, double factor)
        {
            rect.X *= factor;
            rect.Y *= factor;
            rect.Width *= factor;
            rect.Height *= factor;
            return (rect);
        }

        public static Point Scale(this Point point, double factor)
        {
            point.X *= factor;
            point.Y *= factor;
            return (point);
        }



        /// <summary>
        /// Opens the menu at the widget's left edge, one widget height down, so it sits just below
        /// the widget.
        /// </summary>
        public static void PopupBelow(this Menu menu, Widget widget)
        {
            menu.Popup(widget, 0, widget.ScreenBounds.Height);
        }

        /// <summary>
        /// Skips widgets already on the canvas, so repeated calls do not add the same child twice.
        /// </summary>
        public static void AddChildOnce(this Canvas canvas, Widget widget)
        {
            if (canvas.Children.Contains(widget))
            {
                return;
            }
            canvas.AddChild(widget);
        }

        /// <summary>
        /// Only has an effect on macOS; on other platforms the menu is left as it is.
        /// </summary>
        public static void ApplyNativeMenuStyle(this Menu menu)
        {
            if (DesktopPlatform.IsMac)
            {
                DesktopPlatform.Native.SetMenuAppearance(menu, DecodeString("'#¬©", "Øv\u0081\u008BSWt="));
            }
        }

        /// <summary>
        /// x and y are screen coordinates. LastOrDefault returns the child added last among those
        /// that contain the point, and null when none does.
        /// </summary>
        public static Widget ChildAt(this Canvas canvas, double x, double y)
        {
            return (canvas.Children.LastOrDefault(child => child.ScreenBounds.Contains(x, y)));
        }


        /// <summary>
        /// Returns null when the point lies outside the canvas. Otherwise it descends through
        /// nested canvases using ChildAt and keeps the deepest ITitleBarWidget it meets, which can
        /// be the starting canvas. The descent stops at the first widget that is not a canvas or
        /// when no child contains the point.
        /// </summary>
        public static ITitleBarWidget FindTitleBarWidgetAt(this Canvas canvas, double x,
            double y)
        {
            if (canvas.ScreenBounds.Contains(x, y) == false)
            {
                return (null);
            }

            ITitleBarWidget titleBarWidget = null;
            Widget current = canvas;
            while (current != null)
            {
                if (current is ITitleBarWidget)
                {
                    titleBarWidget = current as ITitleBarWidget;
                }

                if (current is Canvas)
                {
                    current = ChildAt(current as Canvas, x,
                        y);
                }
                else
                {
                    current = null;
                }
            }
            return (titleBarWidget);
        }
    }
}
