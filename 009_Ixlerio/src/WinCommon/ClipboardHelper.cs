/*
 * Wraps the WPF Clipboard so the program can read and write text, HTML, images, file drop lists
 * and a list of items in a custom format. Each clipboard call goes through RunWithRetry, which
 * retries it and then logs the last error instead of throwing. Failed reads therefore return null,
 * false or an empty string. SetData builds one DataObject from whichever inputs are non-null, then
 * clears the clipboard and sets that object in a single retried step. Image reads go through
 * GetImageFromDataObject, which tries several sources in turn and passes the result through
 * FixMissingAlpha. HTML is written behind a header of offsets from BuildHtmlHeader and read back
 * by GetHtml, which strips the wrapper text.
 */
using Ixlerio._x__xx__x_xxxxx_xx______;
using SkiaSharp;
using SkiaSharp.Views.Desktop;
using SkiaSharp.Views.WPF;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Media.Imaging;
using WelreLio;
using WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___;

namespace Ixlerio.WinCommon 
{
    public class ClipboardHelper
    {
        /// <summary>
        /// Receives the last exception when RunWithRetry gives up.
        /// </summary>
        private static readonly ILogger Logger = _xx_x_xxx_xxxx__x_xx_.___xx_xx_xx_x_x_xx_xxx__("~Y9+\u007F\u000F6\u0008\t\u001B\u000Cñ§ÇþðÁÃÄÉ\u0082¤¦¦¿\u008B\u008A\u0080\u009DImcfxV");

        /// <summary>
        /// Computed once at type initialization; SetData stores the item list under this format and
        /// ContainsCustomData and GetCustomData read it back.
        /// </summary>
        private static readonly string CustomDataFormat = Decode("\u0090\u0087\u0093\u0091Ù³iiqw\u000Co_ES$8'?\u0005<\n\u000E\tÈâüü", "\u000Cà\u0018Öe\u0089¼wÝH");
        /// <summary>
        /// GetHtml keeps only the text between the first occurrence of this marker and the first
        /// occurrence of HtmlFragmentEnd.
        /// </summary>
        private static readonly string HtmlFragmentStart = "r\n\u0018F\u001Dtm+\u0016\u0017em-\u00051+'°¾\u0092¿¼\u0093¡\u001E\u008F";
        private static readonly string HtmlFragmentEnd = "";
        /// <summary>
        /// Built with all offsets zero and used only for its length, which WrapHtml takes as the
        /// offset where the HTML body begins.
        /// </summary>
        private static readonly string HtmlHeaderTemplate = BuildHtmlHeader(0, 0, 0, 0);

        /// <summary>
        /// With ten attempts 10 ms apart, a busy clipboard costs at most about 100 ms of sleeping
        /// before the call is abandoned.
        /// </summary>
        private const int MaxRetries = 10;
        private const int RetryDelayMs = 10;

        private static void RunWithRetry(Action action)
        {
            int attempts = 0;
            Exception lastException = null;

            // The loop is left either by the return after a successful call or by running out of
            // attempts or breaking early. The logging below is therefore reached only after a
            // failure.
            while (attempts < MaxRetries)
            {
                try
                {
                    action();
                    return; // Success
                }
                catch (Exception ex)
                {
                    lastException = ex;
                    // An exception whose message contains this text ends the retries at once,
                    // without the delay, and goes straight to logging.
                    if (ex.Message.Contains("|\n\u0004\u0004\u00190-/2!ÇÍ×Ååéû÷"))
                    {
                        break;
                    }
                    Thread.Sleep(RetryDelayMs);
                    attempts++;
                }
            }
            // Log the final exception if all retries fail
            Logger._x_______x_xx__x_xxx____(__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x("\u008E®¿±\u0081\u008FÒ\u009Dtm/br\u0004NJZ%7:<3\rJ" + $"{lastException}"));
        }

        public static void SetText(string text)
        {
            // If every attempt fails, nothing is thrown to the caller; the error is only logged.
            RunWithRetry(() => Clipboard.SetText(text, TextDataFormat.UnicodeText));
        }

        /// <summary>
        /// Null arguments are skipped, so the clipboard ends up holding only the formats that were
        /// supplied.
        /// </summary>
        internal static void SetData(List<__x_____xx_x__x____x_xxx> items, string text, string html, string filePath, SKBitmap image)
        {
            DataObject dataObject = new DataObject();

            if (text != null)
            {
                dataObject.SetText(text);
            }
            if (html != null)
            {
                dataObject.SetData(DataFormats.Html, WrapHtml(html));
            }
            if (items != null)
            {
                dataObject.SetData(CustomDataFormat, items);
            }
            // The image and the file drop entry are added together and only when both filePath and
            // image are non-null; either one alone is ignored.
            if (filePath != null && image != null)
            {
                StringCollection fileDropList = new StringCollection();
                fileDropList.Add(filePath);
                BitmapSource bitmapSource = ToBitmapSource(image.ToBitmap());
                dataObject.SetImage(bitmapSource);
                dataObject.SetFileDropList(fileDropList);
            }

            // Clear and SetDataObject sit in the same retried action, so a failed attempt repeats
            // both steps.
            RunWithRetry(() =>
            {
                Clipboard.Clear();
                Clipboard.SetDataObject(dataObject);
            });
        }

        internal static bool ContainsCustomData()
        {
            bool contains = false;
            RunWithRetry(() =>
            {
                // Besides the format being listed, its data must also come back as non-null before
                // this returns true.
                contains = Clipboard.ContainsData(CustomDataFormat) && Clipboard.GetDataObject().GetData(CustomDataFormat) != null;
            });
            return contains;
        }

        internal static List<__x_____xx_x__x____x_xxx> GetCustomData()
        {
            List<__x_____xx_x__x____x_xxx> items = null;
            RunWithRetry(() =>
            {
                // The as cast yields null when the stored data is not a list of this item type, as
                // does a failure on every attempt.
                items = Clipboard.GetDataObject().GetData(CustomDataFormat) as List<__x_____xx_x__x____x_xxx>;
            });
            return items;
        }

        /// <summary>
        /// Locks the whole bitmap for reading and builds the WPF image from the locked buffer of
        /// Stride times Height bytes, unlocking only after BitmapSource.Create has run.
        /// </summary>
        private static BitmapSource ToBitmapSource(System.Drawing.Bitmap bitmap)
        {
            var bitmapData = bitmap.LockBits(new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height),
                System.Drawing.Imaging.ImageLockMode.ReadOnly, bitmap.PixelFormat);
            // The result is labelled Bgra32 whatever the source PixelFormat is.
            var bitmapSource = BitmapSource.Create(
                bitmapData.Width, bitmapData.Height,
                bitmap.HorizontalResolution, bitmap.VerticalResolution,
                System.Windows.Media.PixelFormats.Bgra32, null,
                bitmapData.Scan0, bitmapData.Stride * bitmapData.Height,
                bitmapData.Stride);
            bitmap.UnlockBits(bitmapData);

            return bitmapSource;
        }

        public static string GetText()
        {
            string text = null;
            RunWithRetry(() =>
            {
                // Null when the clipboard holds no Unicode text or when every attempt fails.
                text = Clipboard.GetData(DataFormats.UnicodeText) as string;
            });
            return text;
        }

        public static string GetHtml()
        {
            string html = null;
            RunWithRetry(() =>
            {
                html = Clipboard.GetData(DataFormats.Html) as string;
            });

            // Callers get an empty string, never null, when no HTML is available.
            if (html == null) return "";

            if (html.Contains(HtmlFragmentStart) && html.Contains(HtmlFragmentEnd))
            {
                int fragmentStart = html.IndexOf(HtmlFragmentStart) + HtmlFragmentStart.Length;
                int fragmentEnd = html.IndexOf(HtmlFragmentEnd);
                html = html.Substring(fragmentStart, fragmentEnd - fragmentStart);
            }
            else
            {
                // Without the fragment markers, text before the first backslash is treated as a
                // prefix. It is dropped only when it contains all four marker strings. A backslash
                // at index 0 leaves the text unchanged.
                int markerIndex = html.IndexOf("\\");
                if (markerIndex > 0)
                {
                    string prefix = html.Substring(0, markerIndex);
                    if (prefix.Contains(Decode("eI%9&\u00114*\"O", "Ì7Ò_Z´-Àx¹"))
                        && prefix.Contains(Decode("\u0019\r\u000E9,2Ê·", "µmÜ\\Çõ\u0085ÆT°"))
                        && prefix.Contains("@n@Z[pO%,?<\u000E\u0013T")
                        && prefix.Contains("¬\u009E\u0093¸tlsvGGD\r"))
                    {
                        html = html.Substring(markerIndex);
                    }
                }
            }
            return html;
        }

        public static bool ContainsText()
        {
            // Reads the whole text just to test it for null, so this costs as much as GetText.
            return GetText() != null;
        }

        public static bool ContainsImage()
        {
            bool containsImage = false;
            RunWithRetry(() =>
            {
                containsImage = Clipboard.ContainsImage();
            });
            return containsImage;
        }

        public static bool ContainsHtml()
        {
            bool containsHtml = false;
            RunWithRetry(() =>
            {
                containsHtml = Clipboard.ContainsText(TextDataFormat.Html);
            });
            return containsHtml;
        }

        public static SKBitmap GetImage()
        {
            BitmapSource bitmapSource = GetBitmapSource();
            // Converts to SkiaSharp only when some source produced an image.
            return bitmapSource == null ? null : bitmapSource.ToSKBitmap();
        }

        private static BitmapSource GetBitmapSource()
        {
            IDataObject dataObject = null;
            RunWithRetry(() =>
            {
            // The data object is fetched once under retry, and every format lookup below reads
            // from that snapshot.
            dataObject = Clipboard.GetDataObject();
            });

            return GetImageFromDataObject(dataObject);
        }

        /// <summary>
        /// Tries three sources in order, and each later step runs only while the result is still
        /// null. First comes stream-backed bitmap data, then any format whose name contains "image"
        /// and holds a BitmapSource, and last Clipboard.GetImage. Whatever is found then goes
        /// through FixMissingAlpha.
        /// </summary>
        public static BitmapSource GetImageFromDataObject(IDataObject dataObject)
        {
            string[] formats = dataObject.GetFormats();
            BitmapSource result = null;

            foreach (string format in formats)
            {
                if (format == Decode(":??", "6\u009C\u008E\t²") || format == "Bitmap")
                {
                    if (dataObject.GetData(format) is MemoryStream stream)
                    {
                        BitmapImage bitmap = new BitmapImage();
                        bitmap.BeginInit();
                        bitmap.CacheOption = BitmapCacheOption.OnLoad;  // Ensures the stream is read completely
                        bitmap.StreamSource = stream;
                        bitmap.EndInit();
                        // Freezing makes the bitmap read-only, so it can be used from threads
                        // other than the one that decoded it.
                        bitmap.Freeze();
                        result = bitmap;
                        break;  // No need to continue if we found the data
                    }
                }
            }

            // Ensure we only check for image types if MemoryStream content wasn't found
            if (result == null)
            {
                foreach (string format in formats)
                {
                    // The comparison ignores case, so a format named "PNG Image" would match, for
                    // example.
                    if (format.ToLower().Contains("image"))
                    {
                        BitmapSource source;
                        if ((source = dataObject.GetData(format) as BitmapSource) != null)
                        {
                            result = source;
                            break;
                        }
                    }
                }
            }

            // Fallback to standard image retrieval if still not found
            if (result == null)
            {
                RunWithRetry(() =>
                {
                    result = Clipboard.GetImage();
                });

            }

            // Apply the fix for images without proper alpha
            result = FixMissingAlpha(result);

            return result;
        }

        /// <summary>
        /// Fix for images that have no transparency (alpha = 0)
        /// </summary>
        public static BitmapSource FixMissingAlpha(BitmapSource source)
        {
            if (source == null) return null;

            const double dpi = 96.0;

            int width = source.PixelWidth;
            int height = source.PixelHeight;
            // The same stride is used for copying the pixels out and for rebuilding the bitmap, so
            // the two stay consistent.
            int stride = width * (source.Format.BitsPerPixel + 7) / 8;

            byte[] pixels = new byte[stride * height];
            source.CopyPixels(pixels, stride, 0);

            if (source.Format == System.Windows.Media.PixelFormats.Bgra32)
            {
                bool hasAlpha = false;
                for (int y = 0; y < height; y++)
                {
                    // Bgra32 stores each pixel as blue, green, red and alpha, so offsets 3, 7, 11
                    // and so on within a row are the alpha bytes.
                    for (int x = 3; x < stride; x += 4)
                    {
                        if (pixels[y * stride + x] > 0)
                        {
                            hasAlpha = true;
                            break;
                        }
                    }
                    if (hasAlpha) break;
                }

                // If every alpha byte is zero the image would show fully transparent, so all of
                // them are set to 255 to make it opaque. A single non-zero alpha byte anywhere
                // leaves the pixels as they are.
                if (!hasAlpha)
                {
                    for (int y = 0; y < height; y++)
                    {
                        for (int x = 3; x < stride; x += 4)
                        {
                            pixels[y * stride + x] = 255;
                        }
                    }
                }
            }

            return BitmapSource.Create(
                width, height,
                dpi, dpi,
                source.Format,
                source.Palette,
                pixels, stride);
        }

        public static bool ContainsFileDropList()
        {
            bool containsFileDropList = false;
            RunWithRetry(() =>
            {
                containsFileDropList = Clipboard.ContainsFileDropList();
            });
            return containsFileDropList;
        }

        public static string[] GetFileDropList()
        {
            List<string> files = new List<string>();
            StringCollection fileDropList = null;
            RunWithRetry(() =>
            {
                fileDropList = Clipboard.GetFileDropList();
            });
            // Copies the StringCollection into a plain array, keeping the clipboard's order.
            foreach (string file in fileDropList)
            {
                files.Add(file);
            }
            return files.ToArray();
        }

        /// <summary>
        /// Places the HTML straight after the header, with the fragment covering the whole body.
        /// For example, with a header 100 characters long and html "&lt;b&gt;é&lt;/b&gt;", whose
        /// UTF-8 form is 3 + 2 + 4 = 9 bytes, the values are startHtml = startFragment = 100 and
        /// endFragment = endHtml = 109.
        /// </summary>
        private static string WrapHtml(string html)
        {
            int startHtml = HtmlHeaderTemplate.Length;
            int startFragment = startHtml;
            // The end is measured in UTF-8 bytes rather than characters, so any non-ASCII
            // character adds more than one.
            int endFragment = startFragment + System.Text.Encoding.UTF8.GetByteCount(html);
            int endHtml = endFragment;
            return BuildHtmlHeader(startHtml,
                                endHtml, startFragment, endFragment) + html;
        }

        /// <summary>
        /// Emits one header line per value, each ended with Environment.NewLine, so the HTML
        /// appended by WrapHtml starts on the line after the last offset.
        /// </summary>
        private static string BuildHtmlHeader(int startHtml,
                                                int endHtml,
                                                int startFragment,
                                                int endFragment)
        {
            return Decode("ôÌÂÄ×ª¢éêÏÑ", "!¸\u0008À")
                + System.Environment.NewLine + $"eï\u0010\u0016ïõ\u0089õîôÇÒÕØÙËÇÁØ:{startHtml}"
                + System.Environment.NewLine + string.Format(Decode("ØÊÏúí\u008D\u008Bôõ§ÓÐ\u0095À}", "e¢NGI.KtE"), endHtml)
                + System.Environment.NewLine + string.Format(Decode("8\u0006\u0018òóÈçýÄÇÔÖËüí¯ëØ\u008DÈ\u008A", "íxµO¦Y"), startFragment)
                + System.Environment.NewLine + $";ÆÑÙÏÔÀÑé¡ÂÑÛÇÞÔÈÞÛÍë®ÓÐÜÁÎÐËÏÖß«½ÂÁÐ¼Á³ÏØÎÂÎÓÔ×Í«¶×Í¼ÏËÑ¦ÌÓÅÂÅÈÝÙØ:{endFragment}"
                + System.Environment.NewLine;
        }

        /// <summary>
        /// The key must have at least four characters, or indexing it throws.
        /// </summary>
        private static string Decode(string text, string key)
        {
            // The seed is the sum of the first four key characters, cut down to a 16-bit char
            // value.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // Because % binds tighter than ^, each character is XORed with (seed + 7·i) mod
                // 255. For example, with a seed of 100, the character at index 2 is XORed with
                // 114.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }


    }
}
