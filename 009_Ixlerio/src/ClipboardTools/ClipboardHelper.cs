/*
 * Wraps the WPF clipboard so callers can store and read text, HTML, images, file drop lists and a
 * list of FileRetriever objects under a custom format. Clipboard calls in this class run through
 * RetryClipboardAction, which repeats a failing call briefly and logs the last exception instead
 * of rethrowing it. Writes collect everything into one DataObject and replace the clipboard
 * content in one step. HTML gets an offset header added on write, and GetHtml strips header text
 * on read. Images read back pass through EnsureOpaque, and format names, markers and log text are
 * produced at run time by Decode from string pairs.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Threading;
using Ixlerio.Retrieval;
using SkiaSharp;
using SkiaSharp.Views.Desktop;
using SkiaSharp.Views.WPF;
using WelreLio;
using WelreLio.Sys.Logging;

namespace Ixlerio.ClipboardTools
{
    /// <summary>
    /// Static helper with no instance state; only the static strings built by Decode are shared
    /// between its methods.
    /// </summary>
    public class ClipboardHelper
    {
        private const int SleepMsX86 = 10;
        private const int SleepMsX64 = 10;

        /// <summary>
        /// RetryClipboardAction is the only user of this logger.
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetLogger(Decode("À÷ãÁ\u0089ùÜÒ§¥¦«ñ±\u0084\u009A\u009Fl}b[sO]VT#;4\u001F;\t\u001C\u0016\u0008", "ÅöæÂ\u001F\u0082ð¶ÂÁá"));

        /// <summary>
        /// Retries a clipboard action several times and logs the last failure.
        /// </summary>
        /// <param name="action">The action to be performed</param>
        private static void RetryClipboardAction(Action action)
        {
            // Gives up to ten attempts; a successful call returns early, so only failures reach
            // the logging step.
            const int maxAttempts = 10;
            var attempt = 0;
            Exception lastException = null;
            while (attempt < maxAttempts)
            {
                try
                {
                    action();
                    return; // Success
                }
                catch (Exception ex)
                {
                    lastException = ex;
                    // A failure whose message contains this decoded text stops retrying at once
                    // instead of using up the remaining attempts.
                    if (lastException.Message.Contains(Decode("", "mP$g%Ø")))
                    {
                        break;
                    }

                    // A 10 ms pause between attempts, so ten failed attempts cost about 100 ms of
                    // sleeping.
                    Thread.Sleep(10);
                    attempt++;
                }
            }

            // The final attempt's exception is logged and swallowed, so callers see whatever
            // default their lambda left behind.
            Logger.Write(StringFormatter.Format($"{Decode("ÎîÿñÁÏ\u0092Ýµ¢î¡³Ã\u008F\u0089\u009Bewz|sM\n", "Åä«\u00A0\u00AA÷¬ÑÕÎÆ»¾é")}{lastException}"), 45);
        }

        public static void SetText(String text)
        {
            SetClipboardData(null, text, null, null, null);
        }

        /// <summary>
        /// Puts every non-null argument into one DataObject, so several representations of the same
        /// content are offered together. The file path and the image are added only as a pair;
        /// passing just one of them adds neither.
        /// </summary>
        internal static void SetClipboardData(List<FileRetriever> retrievers,
            String text,
            String html,
            String filePath,
            SKBitmap image)
        {
            DataObject dataObject = new DataObject();

            if (text != null)
                dataObject.SetText(text);

            // AddHtmlHeader prefixes the offset header that HTML clipboard data carries.
            if (html != null)
                dataObject.SetData(DataFormats.Html, AddHtmlHeader(html));

            if (retrievers != null)
                dataObject.SetData(RetrieverFormat, retrievers);


            if (filePath != null && image != null)
            {
                StringCollection fileList = new StringCollection();
                fileList.Add(filePath);
                BitmapSource bitmapSource = ToBitmapSource(image.ToBitmap());

                dataObject.SetImage(bitmapSource);
                dataObject.SetFileDropList(fileList);
            }


            // Clear and SetDataObject share one lambda, so a retry repeats both steps rather than
            // setting data on a half-cleared clipboard.
            RetryClipboardAction(() =>
                {
                    Clipboard.Clear();
                    Clipboard.SetDataObject(dataObject);
                }
            );
        }


        internal static bool ContainsRetrievers()
        {
            bool contains = false;
            // True only when the format is advertised and its payload also comes back non-null.
            RetryClipboardAction(() => contains = Clipboard.ContainsData(RetrieverFormat) && Clipboard.GetDataObject().GetData(RetrieverFormat) != null);
            return contains;
        }

        internal static List<FileRetriever> GetRetrievers()
        {
            List<FileRetriever> retrievers = null;

            // The as cast yields null when the stored payload is not a List<FileRetriever>.
            RetryClipboardAction(() => retrievers = Clipboard.GetDataObject().GetData(RetrieverFormat) as List<FileRetriever>
            );

            return retrievers;
        }

        #region CLIPBOARD_TO_BITMAP

        /// <summary>
        /// Key under which SetClipboardData stores retriever lists and under which they are looked
        /// up again.
        /// </summary>
        static readonly string RetrieverFormat = Decode("©®¦z¦§]|xv¶", "FEÕxÖã\u000BÙ");

        static BitmapSource ToBitmapSource(Bitmap bitmap)
        {

            // Scan0 stays valid only while the bits are locked, so BitmapSource.Create must run
            // before UnlockBits.
            BitmapData bitmapData = bitmap.LockBits(
                 new Rectangle(0, 0, bitmap.Width, bitmap.Height),
                 ImageLockMode.ReadOnly, bitmap.PixelFormat);



            //Convert the image into Bitmap Source.
            BitmapSource bitmapSource =

                BitmapSource.Create(bitmapData.Width, bitmapData.Height,
                    bitmap.HorizontalResolution, bitmap.VerticalResolution,
                     PixelFormats.Bgra32, null, bitmapData.Scan0,
                    bitmapData.Stride * bitmapData.Height, bitmapData.Stride);


            bitmap.UnlockBits(bitmapData);

            return bitmapSource;
        }

        static readonly string FragmentStart = Decode("", "͵Ò\u0081Øß%\u008A");

        /// <summary>
        /// Null when no Unicode text is present or the payload is not a string; HasText depends on
        /// this.
        /// </summary>
        public static string GetText()
        {
            string text = null;

            RetryClipboardAction(() => text = Clipboard.GetData(DataFormats.UnicodeText) as string);

            return text;
        }

        static readonly string FragmentEnd = Decode("", "\u008B á3\u00A0\u0019fY");

        /// <summary>
        /// Returns an empty string when there is no HTML. With both fragment markers present, it
        /// returns the text between the end of the start marker and the start of the end marker.
        /// For example, a start marker of length 8 at index 100 and an end marker at 150 give
        /// Substring(108, 42).
        /// </summary>
        public static string GetHtml()
        {
            string html = null;


            RetryClipboardAction(() => html = Clipboard.GetData(DataFormats.Html) as string);

            if (html == null)
                return "";


            if (html.Contains(FragmentStart) && html.Contains(FragmentEnd))
            {
                int start = html.IndexOf(FragmentStart)
                                       + FragmentStart.Length;
                int end = html.IndexOf(FragmentEnd);
                html = html.Substring(start,
                                                                           end -
                                                                           start);
            }
            else
            {
                // Without both markers, the text before this decoded marker is cut off only if
                // that prefix contains all four decoded strings; otherwise the full HTML is
                // returned.
                int markerIndex =
                    html.IndexOf(Decode("î", ""));
                if (markerIndex > 0)
                {
                    string header =
                        html.Substring(0, markerIndex);


                    if (header.Contains(Decode("fH\"8%\u0010\u000B+!N", "ÚÎû\u0087ÕÅÜ²")) &&
                        header.Contains(Decode("×÷Äïúøðù", "æ>ß\u008Dk\u0082")) &&
                        header.Contains(Decode("", "Ôpx\u000C±uÍ")) &&
                        header.Contains(Decode("", "6ÕYOHpn\u00AD")))
                    {
                        html =
                            html.Substring(markerIndex);
                    }
                }
            }

            return html;
        }

        public static bool HasText()
        {
            return GetText() != null;
        }

        public static bool ContainsImage()
        {
            bool containsImage = false;

            RetryClipboardAction(() => containsImage = Clipboard.ContainsImage());

            return containsImage;
        }

        public static bool ContainsHtml()
        {
            bool containsHtml = false;

            RetryClipboardAction(() => containsHtml = Clipboard.ContainsText(TextDataFormat.Html));

            return containsHtml;
        }

        /// <summary>
        /// Converts the WPF image to an SKBitmap through SkiaSharp's extension method.
        /// </summary>
        public static SKBitmap GetImage()
        {
            return GetBitmapSource().ToSKBitmap();
        }
        static BitmapSource GetBitmapSource()
        {
            IDataObject dataObject = null;

            RetryClipboardAction(() => dataObject = Clipboard.GetDataObject());

            return ImageFromDataObject(dataObject);
        }


        /// <summary>
        /// Tries three sources in order: a MemoryStream stored under one of two decoded format
        /// names, then any format whose lowercase name contains a decoded substring and holds a
        /// BitmapSource, and finally Clipboard.GetImage.
        /// </summary>
        public static BitmapSource ImageFromDataObject(IDataObject dataObject)
        {
            BitmapSource result = null;
            string[] formats = dataObject.GetFormats();
            foreach (string format in formats)
            {
                if (format == Decode("CTf", "ü") ||
                    format == Decode("ÆÛÜ£®ý©\u008E\u0080", "vjóÚâÌ\u001F~ëÏò"))
                {
                    MemoryStream stream =
                        dataObject.GetData(format) as MemoryStream;
                    if (stream != null)
                    {
                        BitmapImage bitmapImage = new BitmapImage();
                        bitmapImage.BeginInit();
                        // OnLoad reads the stream fully during EndInit. Freeze then makes the
                        // image read-only and usable from other threads.
                        bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                        bitmapImage.StreamSource =
                            stream;
                        bitmapImage.EndInit();
                        bitmapImage.Freeze();

                        result = bitmapImage;
                        break;
                    }
                }
            }

            if (result == null)
            {
                foreach (string format in formats)
                {
                    if (format.ToLower().Contains(Decode("", "â|\u008Eóæ\u0094")))
                    {
                        BitmapSource source =
                            dataObject.GetData(format) as BitmapSource;
                        if (source != null)
                        {
                            result = source;
                            break;
                        }
                    }
                }
            }

            if (result == null)
                RetryClipboardAction(() => result = Clipboard.GetImage()
                );

            // The result from every path goes through EnsureOpaque.
            result = EnsureOpaque(result);

            return result;
        }

        /// <summary>
        /// Copies the pixels into a fresh bitmap at 96 dpi, replacing the source resolution. A
        /// Bgra32 image whose alpha bytes are all zero is made fully opaque; if any alpha byte is
        /// non-zero, the pixels stay as they are.
        /// </summary>
        public static BitmapSource EnsureOpaque(BitmapSource source)
        {

            const double dpi = 96d;

            var width = source.PixelWidth;
            var height = source.PixelHeight;

            var stride = width * (source.Format.BitsPerPixel + 7) / 8;
            var pixels = new byte[stride * height];
            source.CopyPixels(pixels, stride, 0);

            // Only Bgra32 is examined; other formats are copied with their pixels unchanged.
            if (source.Format == PixelFormats.Bgra32)
            {
                bool hasAlpha = false;
                for (int row = 0; row < height; ++row)
                {
                    // Starting at offset 3 and stepping by 4 visits the alpha byte of each BGRA
                    // pixel in the row.
                    for (int column = 3; column < stride; column += 4)
                    {
                        if (pixels[row * stride + column] > 0)
                        {
                            hasAlpha = true;
                            break;
                        }
                    }

                    if (hasAlpha) break;
                }

                // For example, an image whose every alpha byte is 0 gets 255 everywhere, while a
                // single pixel with alpha 1 leaves the whole image untouched.
                if (!hasAlpha)
                {
                    for (int row = 0; row < height; ++row)
                    {
                        for (int column = 3; column < stride; column += 4)
                        {
                            pixels[row * stride +
                                               column] = 255;
                        }
                    }
                }
            }

            return BitmapSource.Create(width, height, dpi, dpi,
                source.Format, source.Palette, pixels,
                stride);
        }

        #endregion

        public static bool ContainsFileDropList()
        {
            bool containsFiles = false;

            RetryClipboardAction(() => containsFiles = Clipboard.ContainsFileDropList());
            return containsFiles;
        }

        /// <summary>
        /// Copies the StringCollection into a plain array, keeping clipboard order.
        /// </summary>
        public static string[] GetFileDropList()
        {
            List<string> files = new List<string>();

            StringCollection fileDropList = null;

            RetryClipboardAction(() => fileDropList = Clipboard.GetFileDropList());

            foreach (string file in fileDropList)
            {
                files.Add(file);
            }
            return files.ToArray();
        }

        /// <summary>
        /// Built with all offsets zero; AddHtmlHeader uses only its length.
        /// </summary>
        static readonly string HtmlHeaderTemplate = BuildHtmlHeader(0, 0, 0, 0);

        /// <summary>
        /// The header length is both the start offset and the fragment start, and the fragment ends
        /// after the UTF-8 byte count of the HTML. For example, with a header length of H and 10
        /// bytes of HTML, this gives startFragment = H and endFragment = endHtml = H + 10.
        /// </summary>
        private static string AddHtmlHeader(string html)
        {

            int headerLength = HtmlHeaderTemplate.Length;
            int startFragment = headerLength;
            int endFragment = startFragment +
                                          System.Text.Encoding.UTF8.GetByteCount(html);
            int endHtml = endFragment;
            return BuildHtmlHeader(headerLength, endHtml, startFragment, endFragment) + html;
        }

        /// <summary>
        /// Emits one line of decoded text followed by four formatted offset lines, each ended by
        /// Environment.NewLine.
        /// </summary>
        private static string BuildHtmlHeader(int startHtml,
            int endHtml,
            int startFragment, int endFragment)
        {
            return Decode("xPN0#>6eVCM", "4k\u001FV\u001D!E4>\u00151<\b b\n") + Environment.NewLine +
                   string.Format(Decode("OWKCLw\u0012\0\u0018aB\u0012@M\u001A½ñ", "ú\u0087%t.âcZ?"), startHtml) + Environment.NewLine +
                   string.Format(Decode("", "iï-\u0019"), endHtml) + Environment.NewLine +
                   string.Format(Decode("\0.\0\u001A\u001B0\u000FåìÿüÎÓ\u0094\u0095Çóðµà¢", "¹k½p\u0007V"), startFragment) + Environment.NewLine +
                   string.Format(Decode("\"\0\u0011:ñëöõúÈÙ\u008E\u009B¹ùê³æ\u0098", "o×NYLãà§\tú"), endFragment) + Environment.NewLine;
        }
        /// <summary>
        /// Reads the first four characters of key and sums them into a seed. Each data character is
        /// XORed with (seed + 7·i) % 255, since % binds tighter than ^. For example, a seed of 300
        /// at i = 2 gives (300 + 14) % 255 = 59 as the XOR value.
        /// </summary>
        private static string Decode(string data, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = data.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + (i * 7)) % 255);
            }
            return new string(chars);
        }
    }

}
