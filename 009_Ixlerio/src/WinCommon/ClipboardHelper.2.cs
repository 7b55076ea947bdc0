/*
 * Wraps WPF clipboard access, and every clipboard call goes through RunWithRetry, which repeats it
 * a few times when the clipboard throws. SetContent packs text, HTML, an internal item list, and
 * an image with its file path into one DataObject, and the getters read those formats back. HTML
 * gets a byte-offset header on the way in; on the way out GetHtml keeps only the marked fragment
 * or drops the header. Images are found through several fallbacks, then rebuilt at 96 DPI, and a
 * BGRA image whose alpha is zero everywhere is made opaque. Literal strings are stored encoded and
 * decoded at run time by DecodeString.
 */
using Ixlerio.______x__xx___xxx______;
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using WelreLio._____x__x__x_xx___x_x_;
using WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx;
using SkiaSharp.Views.Desktop;
using SkiaSharp.Views.WPF;

namespace Ixlerio.WinCommon
{
    public class ClipboardHelper
    {
        private static readonly ILogger Log = __x__xx_x_xxxx__x_x_x__x.GetLogger(DecodeString("\u000F.(8N0\u0007\u001B\u0018ìýâ¶ÈÏÃÐÔµº\u0093»·\u0095\u008E\u009C\u009BpmXrrUIA", ""));

        private const int MaxRetries = 10;
        private const int RetryDelayMilliseconds = 10;

        /// <summary>
        /// Runs the action up to 10 times, sleeping 10 ms after each failure, and returns as soon
        /// as one attempt succeeds. A failure whose message contains a specific text stops the
        /// retries at once. The log line at the end is reached only when no attempt succeeded, and
        /// it records the last exception. Nothing is thrown to the caller, so callers see only the
        /// default or last value their delegate managed to set.
        /// </summary>
        private static void RunWithRetry(Action action)
        {
            int attempt = 0;
            Exception lastError = null;

            while (attempt < 10)
            {
                try
                {
                    action();
                    return;
                }
                catch (Exception error)
                {
                    lastError = error;
                    if (lastError.Message.Contains(DecodeString("¨¾°QJ]RBatpx\u0004\u0018\n\u0014\u0008\"", "")))
                    {
                        break;
                    }
                    Thread.Sleep(10);
                    attempt++;
                }
            }
            Log.__x__x__xx__x_xx_x_xx_x_(__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(DecodeString("", "") + string.Format("{0}", lastError)));
        }

        /// <summary>
        /// Clipboard format name for the item list. SetContent, ContainsInternalData and
        /// GetInternalData must all use this same name to find each other's data.
        /// </summary>
        private static readonly string InternalFormat = DecodeString("", "");

        /// <summary>
        /// Text markers around the HTML fragment that GetHtml cuts out.
        /// </summary>
        private static readonly string FragmentStartMarker = DecodeString("", "");

        private static readonly string FragmentEndMarker = DecodeString("", "(`EØÉ|þ");

        public static void SetText(string text)
        {
            RunWithRetry(delegate
            {
                Clipboard.SetText(text, TextDataFormat.UnicodeText);
            });
        }

        internal static void SetContent(List<_x__x___xx__x_x__x__x___> items, string text, string html, string filePath, SKBitmap bitmap)
        {
            // Every format is added to one DataObject before the clipboard is touched, so the
            // formats replace the clipboard content together in a single SetDataObject call.
            DataObject dataObject = new DataObject();
            if (text != null)
            {
                dataObject.SetText(text);
            }
            if (html != null)
            {
                dataObject.SetData(DataFormats.Html, ToHtmlClipboardFormat(html));
            }
            if (items != null)
            {
                dataObject.SetData(InternalFormat, items);
            }
            // The image and the file drop list are added only as a pair: a path without a bitmap,
            // or a bitmap without a path, adds neither.
            if (filePath != null && bitmap != null)
            {
                StringCollection stringCollection = new StringCollection();
                stringCollection.Add(filePath);
                BitmapSource data = ToBitmapSource(bitmap.ToBitmap());
                dataObject.SetImage(data);
                dataObject.SetFileDropList(stringCollection);
            }
            RunWithRetry(delegate
            {
                // Clear runs inside the same retry as SetDataObject, so a failed attempt is
                // repeated from a cleared clipboard.
                Clipboard.Clear();
                Clipboard.SetDataObject(dataObject);
            });
        }

        internal static bool ContainsInternalData()
        {
            bool contains = false;
            RunWithRetry(delegate
            {
                // Both checks are needed: the format can be listed while GetData still returns
                // null, for example when the stored object cannot be read back as a list.
                contains = (Clipboard.ContainsData(InternalFormat) && Clipboard.GetDataObject().GetData(InternalFormat) != null);
            });
            return contains;
        }

        internal static List<_x__x___xx__x_x__x__x___> GetInternalData()
        {
            List<_x__x___xx__x_x__x__x___> items = null;
            RunWithRetry(delegate
            {
                // The as-cast yields null, not an exception, when the stored data is not a list of
                // items.
                items = (Clipboard.GetDataObject().GetData(InternalFormat) as List<_x__x___xx__x_x__x__x___>);
            });
            return items;
        }

        private static BitmapSource ToBitmapSource(Bitmap bitmap)
        {
            // The locked buffer is read through Scan0 while BitmapSource.Create runs, so
            // UnlockBits has to wait until the source has been created.
            BitmapData bitmapData = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.ReadOnly, bitmap.PixelFormat);
            BitmapSource source = BitmapSource.Create(bitmapData.Width, bitmapData.Height, bitmap.HorizontalResolution, bitmap.VerticalResolution, PixelFormats.Bgra32, null, bitmapData.Scan0, bitmapData.Stride * bitmapData.Height, bitmapData.Stride);
            bitmap.UnlockBits(bitmapData);
            return source;
        }

        public static string GetText()
        {
            string text = null;
            RunWithRetry(delegate
            {
                text = (Clipboard.GetData(DataFormats.UnicodeText) as string);
            });
            return text;
        }

        public static string GetHtml()
        {
            string html = null;
            RunWithRetry(delegate
            {
                html = (Clipboard.GetData(DataFormats.Html) as string);
            });
            // An empty string, not null, is returned when the clipboard has no HTML.
            if (html == null)
            {
                return "";
            }
            if (html.Contains(FragmentStartMarker) && html.Contains(FragmentEndMarker))
            {
                // Takes the text between the two markers. If the start marker ends at index 150
                // and the end marker begins at 400, the result is the 250 characters in between.
                int startIndex = html.IndexOf(FragmentStartMarker) + FragmentStartMarker.Length;
                int endIndex = html.IndexOf(FragmentEndMarker);
                html = html.Substring(startIndex, endIndex - startIndex);
            }
            else
            {
                // Without fragment markers, the header is dropped only when a specific token is
                // found after index 0 and the text before it contains all four expected header
                // fields; otherwise the HTML is returned unchanged.
                int headerEnd = html.IndexOf(DecodeString("Z", "µÖÒ\u0007\u0085Ä\u00AD}é³"));
                if (headerEnd > 0)
                {
                    string text = html.Substring(0, headerEnd);
                    if (text.Contains(DecodeString("Bl~TY|o\u000F\u0005j", "Íª\u0093\u0005'&Î")) && text.Contains(DecodeString("ÍáòÕðæþ\u0083", "\t¹\u0098-¯\u0019âû")) && text.Contains(DecodeString("", "?\u007FÆ¬8³Ü\u0097tm\u008A|B¹9")) && text.Contains(DecodeString("´\u0096dA|t{NO_L\u0005", "?\u0084î?U'ÍH")))
                    {
                        html = html.Substring(headerEnd);
                    }
                }
            }
            return html;
        }

        public static bool ContainsText()
        {
            // Text counts as present only when a Unicode string can actually be read, not just
            // when the format is listed.
            return GetText() != null;
        }

        public static bool ContainsImage()
        {
            bool contains = false;
            RunWithRetry(delegate
            {
                contains = Clipboard.ContainsImage();
            });
            return contains;
        }

        public static bool ContainsHtml()
        {
            bool contains = false;
            RunWithRetry(delegate
            {
                contains = Clipboard.ContainsText(TextDataFormat.Html);
            });
            return contains;
        }

        public static SKBitmap GetImage()
        {
            return GetBitmapSource().ToSKBitmap();
        }

        private static BitmapSource GetBitmapSource()
        {
            IDataObject dataObject = null;
            RunWithRetry(delegate
            {
                dataObject = Clipboard.GetDataObject();
            });
            return GetImageFromDataObject(dataObject);
        }

        public static BitmapSource GetImageFromDataObject(IDataObject dataObject)
        {
            string[] formats = dataObject.GetFormats();
            BitmapSource bitmapSource = null;
            foreach (string format in formats)
            {
                // Both conditions are double negations, so this matches a format equal to either
                // of two names.
                if (!(format != DecodeString("", "©\u000C)áëh")) || !(format != DecodeString("ðÍÆÉÐ\u0093³¤¶", "\"¡\u000EÇÍ")))
                {
                    MemoryStream memoryStream = dataObject.GetData(format) as MemoryStream;
                    if (memoryStream != null)
                    {
                        BitmapImage bitmapImage = new BitmapImage();
                        bitmapImage.BeginInit();
                        // OnLoad decodes the whole stream during EndInit, and Freeze makes the
                        // image usable from other threads.
                        bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                        bitmapImage.StreamSource = memoryStream;
                        bitmapImage.EndInit();
                        bitmapImage.Freeze();
                        bitmapSource = bitmapImage;
                        break;
                    }
                }
            }
            if (bitmapSource == null)
            {
                // Second fallback: any format whose lower-cased name contains a given text and
                // whose data is already a BitmapSource.
                foreach (string text in formats)
                {
                    if (text.ToLower().Contains(DecodeString("X(<\"7-", "\u0002èYõ¸f")))
                    {
                        BitmapSource candidate = dataObject.GetData(text) as BitmapSource;
                        if (candidate != null)
                        {
                            bitmapSource = candidate;
                            break;
                        }
                    }
                }
            }
            if (bitmapSource == null)
            {
                // Last fallback, used only when neither pass over the formats produced an image.
                RunWithRetry(delegate
                {
                    bitmapSource = Clipboard.GetImage();
                });
            }
            bitmapSource = NormalizeBitmap(bitmapSource);
            return bitmapSource;
        }

        /// <summary>
        /// Copies the pixels into a new bitmap at 96 DPI with the same format and palette. For
        /// Bgra32, every fourth byte starting at offset 3 is an alpha value. If none of them is
        /// above zero, the image is treated as having no real alpha channel and all of them are set
        /// to 255, so it is not shown fully transparent. Any non-zero alpha leaves the pixels
        /// unchanged.
        /// </summary>
        public static BitmapSource NormalizeBitmap(BitmapSource source)
        {
            double dpi = 96.0;
            int pixelWidth = source.PixelWidth;
            int pixelHeight = source.PixelHeight;
            int stride = pixelWidth * (source.Format.BitsPerPixel + 7) / 8;
            byte[] pixels = new byte[stride * pixelHeight];
            source.CopyPixels(pixels, stride, 0);
            if (source.Format == PixelFormats.Bgra32)
            {
                bool hasAlpha = false;
                for (int row = 0; row < pixelHeight; row++)
                {
                    for (int column = 3; column < stride; column += 4)
                    {
                        if (pixels[row * stride + column] > 0)
                        {
                            hasAlpha = true;
                            break;
                        }
                    }
                    if (hasAlpha)
                    {
                        break;
                    }
                }
                if (!hasAlpha)
                {
                    for (int row = 0; row < pixelHeight; row++)
                    {
                        for (int column = 3; column < stride; column += 4)
                        {
                            pixels[row * stride + column] = byte.MaxValue;
                        }
                    }
                }
            }
            return BitmapSource.Create(pixelWidth, pixelHeight, dpi, dpi, source.Format, source.Palette, pixels, stride);
        }

        public static bool ContainsFileDropList()
        {
            bool contains = false;
            RunWithRetry(delegate
            {
                contains = Clipboard.ContainsFileDropList();
            });
            return contains;
        }

        public static string[] GetFileDropList()
        {
            List<string> list = new List<string>();
            StringCollection files = null;
            RunWithRetry(delegate
            {
                files = Clipboard.GetFileDropList();
            });
            // Copies the StringCollection into a plain array for the caller.
            foreach (string item in files)
            {
                list.Add(item);
            }
            return list.ToArray();
        }

        /// <summary>
        /// Header built with all offsets at zero, kept only so that its length can be measured.
        /// </summary>
        private static readonly string EmptyHtmlHeader = BuildHtmlHeader(0, 0, 0, 0);

        /// <summary>
        /// The start offsets come from the length of the zero-offset header, so the header text
        /// must keep the same length whatever numbers are formatted into it. The end offsets add
        /// the UTF-8 byte count of the HTML. With a 100-character header and 20 bytes of HTML,
        /// startHtml and startFragment are 100, and endFragment and endHtml are 120.
        /// </summary>
        private static string ToHtmlClipboardFormat(string html)
        {
            int startHtml = EmptyHtmlHeader.Length;
            int startFragment = startHtml;
            int endFragment = startFragment + System.Text.Encoding.UTF8.GetByteCount(html);
            int endHtml = endFragment;
            return BuildHtmlHeader(startHtml, endHtml, startFragment, endFragment) + html;
        }

        /// <summary>
        /// Builds a first line followed by four formatted lines, in the order startHtml, endHtml,
        /// startFragment, endFragment. Each line ends with Environment.NewLine.
        /// </summary>
        private static string BuildHtmlHeader(int startHtml, int endHtml, int startFragment, int endFragment)
        {
            return DecodeString("", "") + Environment.NewLine + string.Format(DecodeString("YeymRe`v\u000Esp,n_\u0008K\u0007", ">\u001B[U¬È|e\u007FÕ"), startHtml) + Environment.NewLine + string.Format(DecodeString("", "éÐ\u0001ï°³VÙ\u0082k«ù\u009F"), endHtml) + Environment.NewLine + string.Format(DecodeString("\\b|V_tK! #02\u0017PQ\u0003O¼é¬æ", "ö@ïç6·\u0005/\u000B\u0001"), startFragment) + Environment.NewLine + string.Format(DecodeString("*\u0018\u0019ÂùóþÍÂÀÁ\u0086ã±áâ»Þ\u0090", "5?T¦¶\u0082"), endFragment) + Environment.NewLine;
        }

        /// <summary>
        /// The seed is the sum of the first four key characters, so the key needs at least four
        /// characters. Because % binds tighter than ^, each character is XORed with (seed + 7 *
        /// index) % 255. With a seed of 400, the character at index 2 is XORed with 414 % 255 =
        /// 159. Applying the same key again restores the input.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
