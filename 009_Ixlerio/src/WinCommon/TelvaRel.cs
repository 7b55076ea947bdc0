using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Ixlerio;
using Ixlerio.Canvas;
using Ixlerio.WinCommon;
using SkiaSharp;
using SkiaSharp.Views.Desktop;
using SkiaSharp.Views.WPF;
using WelreLio;
using MessageBox = System.Windows.MessageBox;

namespace Ixlerio.WinCommon
{
    /// <summary>
    /// TelvaRel
    /// Windows Common Functions for the Ixlerio Suite
    /// </summary>
    public class TelvaRel
    {
        private const int RetryCount = 10;

        private const int RetryDelayMilliseconds = 10;

        private static void RetryClipboardAction(Action action)
        {
            int attempts = 0;
            Exception? lastException = null;
            while (attempts < RetryCount)
            {
                try
                {
                    action();
                    return;
                }
                catch (Exception exception)
                {
                    lastException = exception;

                    if (lastException.Message.Contains(DecodeText("', \u0089*7>F]", "z¯q\u00186\u008EH")))
                    {
                        break;
                    }

                    Thread.Sleep(RetryDelayMilliseconds);
                    attempts++;
                }
            }

            Logger.Log(WelreLio.Sys.Logging.LogMessage.Format(DecodeText("ð0Îý¾³xýi}§©»,", "") + $"{lastException}"), 45);
        }

        /// <summary>
        /// Copies a plain-text string to the system clipboard
        /// </summary>
        /// <param name="text">Represents the text to be copied to the clipboard.</param>
        public static void SetClipboardText(string text)
        {
            SetClipboard(null, text);
        }

        /// <summary>
        /// Composes and sets the system clipboard using a IxlerioCanvasDataObject and various optional data formats.
        /// </summary>
        /// <param name="canvasEntries">If not null, a ixlerioCanvasDataObject will be added to the clipboard.</param>
        /// <param name="text">If not null, a plain-text string will be added to the clipboard.</param>
        /// <param name="html">If not null, an html text string will be added to the clipboard.</param>
        /// <param name="filePath">If not null and a bitmap is given, the file path and the image will be added to the clipboard.</param>
        /// <param name="bitmap">The image added to the clipboard together with the file path.</param>
        internal static void SetClipboard(List<IxlerioCanvasEntry>? canvasEntries, string? text = null, string? html = null,
                                          string? filePath = null, SKBitmap? bitmap = null)
        {
            DataObject dataObject = new();

            if (text != null)
            {
                dataObject.SetText(text);
            }

            if (html != null)
            {
                dataObject.SetData(DataFormats.Html, AddPretag(html));
            }

            if (canvasEntries != null)
            {
                dataObject.SetData(CanvasDataFormat, canvasEntries);
            }

            if (filePath != null && bitmap != null)
            {
                StringCollection fileDropList = new StringCollection();
                fileDropList.Add(filePath);
                BitmapSource bitmapSource = BitmapToBitmapSource(SkiaSharp.Views.Desktop.Extensions.ToBitmap(bitmap));
                dataObject.SetImage(bitmapSource);
                dataObject.SetFileDropList(fileDropList);
            }

            RetryClipboardAction(delegate
            {
                Clipboard.Clear();
                Clipboard.SetDataObject(dataObject);
            });
        }

        /// <summary>
        /// Determines if the clipboard contains a ixlerioCanvasDataObject.
        /// </summary>
        /// <returns>True if the clipboard contains IxlerioCanvasData, false otherwise.</returns>
        internal static bool ContainsCanvasData()
        {
            bool containsCanvasData = false;

            RetryClipboardAction(delegate
            {
                containsCanvasData = Clipboard.ContainsData(CanvasDataFormat) && Clipboard.GetDataObject().GetData(CanvasDataFormat) != null;
            });

            return containsCanvasData;
        }

        /// <summary>
        /// Retrieves the canvas entries from the system clipboard.
        /// </summary>
        /// <returns>A list of canvas entries if the data is present in the clipboard; otherwise, null.</returns>
        internal static List<IxlerioCanvasEntry>? GetCanvasEntries()
        {
            List<IxlerioCanvasEntry>? canvasEntries = null;

            RetryClipboardAction(delegate
            {
                canvasEntries = Clipboard.GetDataObject().GetData(CanvasDataFormat) as List<IxlerioCanvasEntry>;
            });

            return canvasEntries;
        }

        /// <summary>
        /// Converts a System.Drawing.Bitmap to a BitmapSource for use with WPF.
        /// </summary>
        /// <param name="bitmap">The image/bitmap to be converted to a BitmapSource. This represents the image that will be used in the WPF BitmapSource.</param>
        /// <returns>A BitmapSource containing the image data from the provided Bitmap.</returns>
        private static BitmapSource BitmapToBitmapSource(System.Drawing.Bitmap bitmap)
        {
            var bitmapData = bitmap.LockBits(new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height),
                                             System.Drawing.Imaging.ImageLockMode.ReadOnly,
                                             bitmap.PixelFormat);
            var bitmapSource = BitmapSource.Create(bitmapData.Width, bitmapData.Height, bitmap.HorizontalResolution,
                                                   bitmap.VerticalResolution, PixelFormats.Bgra32, null, bitmapData.Scan0,
                                                   bitmapData.Stride * bitmapData.Height, bitmapData.Stride);
            bitmap.UnlockBits(bitmapData);
            return bitmapSource;
        }

        /// <summary>
        /// Retrieves the plain text from the system clipboard.
        /// </summary>
        /// <returns>Return the text string in the clipboard.</returns>
        public static string? GetClipboardText()
        {
            string? text = null;

            RetryClipboardAction(delegate
            {
                text = Clipboard.GetData(DataFormats.UnicodeText) as string;
            });

            return text;
        }

        /// <summary>
        /// Retrieves any html text from the system clipboard.
        /// </summary>
        /// <returns>The html text string in the clipboard.</returns>
        public static string GetClipboardHtml()
        {
            string? html = null;

            RetryClipboardAction(delegate
            {
                html = Clipboard.GetData(DataFormats.Html) as string;
            });

            if (html == null)
            {
                return "";
            }

            if (html.Contains(HtmlFragmentStart) && html.Contains(HtmlFragmentEnd))
            {
                // Extract the actual HTML fragment
                int fragmentStart = html.IndexOf(HtmlFragmentStart) + HtmlFragmentStart.Length;
                int fragmentEnd = html.IndexOf(HtmlFragmentEnd);
                html = html.Substring(fragmentStart, (fragmentEnd - fragmentStart));
            }
            else
            {
                int headerEnd = html.IndexOf(DecodeText("\u0084", ""));
                if (headerEnd > 0)   // do not crop on failure
                {
                    string header = html[..headerEnd];
                    if (header.Contains(DecodeText("ê´¦¼¡\u0094·§½Â", "\u0095\u00A0ò\u009018Jæ")) && header.Contains(DecodeText("\u0007'4\u001F\n( I", "/Äª±ãì2¨Xé¥R")) && header.Contains(DecodeText("\u0010\"\u001F;%3\u0006\u0010\u0006«", "¸ÃlÓ¸Li6µÎ"))
                                                                                                                              && header.Contains(DecodeText("»hiRiCN]RP1v", ";\u0084ìRë\u009A¢SØïdÃ\u0006")))
                    {
                        html = html[headerEnd..];
                    }
                }
            }
            return html;
        }

        public static bool HasClipboardText() => GetClipboardText() != null;

        /// <summary>
        /// Determines if the clipboard contains an image.
        /// </summary>
        /// <returns>True if an image is present in the clipboard; otherwise, false.</returns>
        public static bool ContainsImage()
        {
            var containsImage = false;

            RetryClipboardAction(delegate
            {
                containsImage = Clipboard.ContainsImage();
            });

            return containsImage;
        }

        /// <summary>
        /// Determines if the clipboard contains HTML text.
        /// </summary>
        /// <returns>True if HTML text is present in the clipboard; otherwise, false.</returns>
        public static bool ContainsText()
        {
            var containsText = false;

            RetryClipboardAction(delegate
            {
                containsText = Clipboard.ContainsText(TextDataFormat.Html);
            });

            return containsText;
        }

        /// <summary>
        /// Retrieves and converts the image from the system clipboard
        /// </summary>
        /// <returns>Return a SKBitmap object containing the image from the clipboard if copied. Otherwise return null.</returns>
        public static SKBitmap? GetClipboardImage()
        {
            return GetClipboardBitmapSource()?.ToSKBitmap();
        }

        /// <summary>
        /// Retrieves the image from the system clipboard as a BitmapSource.
        /// </summary>
        /// <returns>The image found on the clipboard, or null.</returns>
        private static BitmapSource? GetClipboardBitmapSource()
        {
            // https://stackoverflow.com/questions/6500600/getting-image-from-the-clipboard
            IDataObject? dataObject = null;

            RetryClipboardAction(delegate
            {
                dataObject = Clipboard.GetDataObject();
            });

            return GetBitmapSource(dataObject);
        }

        /// <summary>
        /// The unwrapping of Bitmaps can be complicated
        ///     https://stackoverflow.com/questions/3390083/winforms-set-image-from-clipboard-to-picturebox-on-ctrlv
        /// </summary>
        /// <param name="dataObject">The clipboard data to read the image from.</param>
        /// <returns>The image found in the data, or null.</returns>
        public static BitmapSource? GetBitmapSource(IDataObject? dataObject)
        {
            var formats = dataObject.GetFormats();
            var bitmapSource = (BitmapSource?)null;
            foreach (var format in formats)
            {
                if (format == DecodeText("$5Å", "Çì\nµ^") || format == DecodeText(" =69\0C\u0003\u0014æ", "Ìë{\u0016õþåD"))
                {
                    if (dataObject.GetData(format) is MemoryStream stream)
                    {
                        var bitmapImage = new BitmapImage();
                        bitmapImage.BeginInit();
                        bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                        bitmapImage.StreamSource = stream;
                        bitmapImage.EndInit();
                        bitmapImage.Freeze();
                        bitmapSource = bitmapImage;
                        break;
                    }
                }
            }

            // Workaround for bitmaps that do not unwrap correctly
            if (bitmapSource == null)
            {
                foreach (var format in formats)
                {
                    if (format.ToLower().Contains(DecodeText("¤¤\u00A0¶\u0083\u0099", "xâÌ\u009EÜ\u0098kDN")))
                    {
                        if (dataObject.GetData(format) is BitmapSource formatBitmapSource)
                        {
                            bitmapSource = formatBitmapSource;
                            break;
                        }
                    }
                }
            }

            // https://stackoverflow.com/questions/1299846/retrieving-an-image-from-the-clipboard-and-saving-it-to-a-file-in-net
            if (bitmapSource == null)
            {
                RetryClipboardAction(delegate
                {
                    bitmapSource = Clipboard.GetImage();
                });
            }

            if (bitmapSource != null)
            {
                bitmapSource = FixAlphaChannel(bitmapSource);
            }
            return bitmapSource;
        }

        /// <summary>
        /// Restores the alpha channel of Bgra32 clipboard images whose alpha values are all zero.
        /// https://stackoverflow.com/questions/6500600/getting-image-from-the-clipboard
        /// </summary>
        /// <param name="source">The image to check.</param>
        /// <returns>A copy of the image with a usable alpha channel.</returns>
        public static BitmapSource FixAlphaChannel(BitmapSource source)
        {
            var dpi = 96d;
            var width = source.PixelWidth;
            var height = source.PixelHeight;
            var stride = width * (source.Format.BitsPerPixel + 7) / 8;
            var pixels = new byte[stride * height];
            source.CopyPixels(pixels, stride, 0);
            if (source.Format == PixelFormats.Bgra32)
            {
                // Check for lost alpha channels, if none is set, set them all to 255
                var hasAlpha = false;
                for (var row = 0; row < height; row++)
                {
                    for (var column = 3; column < stride; column += 4)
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

                if (hasAlpha == false)
                {
                    for (var row = 0; row < height; row++)
                    {
                        for (var column = 3; column < stride; column += 4)
                        {
                            pixels[row * stride + column] = 255;
                        }
                    }
                }
            }

            return System.Windows.Media.Imaging.BitmapSource.Create(width, height, dpi, dpi,
                                                                    source.Format, source.Palette,
                                                                    pixels, stride);
        }

        /// <summary>
        /// Determines if the clipboard contains FileDrop data.
        /// </summary>
        /// <returns>True if FileDrop data is present in the clipboard; otherwise, false.</returns>
        public static bool ContainsFileDropList()
        {
            var containsFileDropList = false;

            RetryClipboardAction(delegate
            {
                containsFileDropList = Clipboard.ContainsFileDropList();
            });

            return containsFileDropList;
        }

        /// <summary>
        /// Retrieves the file paths from the system clipboard.
        /// </summary>
        /// <returns>The file paths found on the clipboard.</returns>
        public static String[] GetFileDropList()
        {
            List<string> filePaths = [];

            StringCollection? fileDropList = null;

            RetryClipboardAction(delegate
            {
                fileDropList = Clipboard.GetFileDropList();
            });

            foreach (var filePath in fileDropList)
            {
                filePaths.Add(filePath);
            }

            return filePaths.ToArray();
        }

        private static readonly String CanvasDataFormat = DecodeText("èãð\u009D×©ú°=ZKú", "-_\u001D%'ulý");

        private static readonly String HtmlFragmentStart = DecodeText("4.;0w_SK4\u0001<4;\u000E\u000F\u001F\u000CR«³", "\u0007ÛqÉ2Ö\u0095\u009CÏ\u0081ó\u0080\u0080Î\u0080\u0086ö\u0090+,2\u00020E\bD?A<4@;9");

        private static readonly String HtmlFragmentEnd = DecodeText("<!--EndFragment-->", ";9>5u^U@Q<4@;9");

        private static readonly String EmptyPretag = BuildPretag(0, 0, 0, 0);

        /// <summary>
        /// Adds a Ixlerio pretag to a Ixlerio html string for identification and version tracking
        /// </summary>
        /// <param name="html">The html to prefix.</param>
        /// <returns>The html with the pretag in front of it.</returns>
        private static String AddPretag(String html)
        {
            int startHtml = EmptyPretag.Length;
            int startFragment = startHtml;
            int endFragment = startFragment + System.Text.Encoding.UTF8.GetByteCount(html);
            int endHtml = endFragment;
            return BuildPretag(startHtml, endHtml, startFragment, endFragment) + html;
        }

        /// <summary>
        /// Generates and formats a Ixlerio pretag from given parameters
        /// </summary>
        /// <param name="startHtml">The first value written to the pretag.</param>
        /// <param name="endHtml">The second value written to the pretag.</param>
        /// <param name="startFragment">The third value written to the pretag.</param>
        /// <param name="endFragment">The fourth value written to the pretag.</param>
        /// <returns>The formatted pretag.</returns>
        private static string BuildPretag(int startHtml, int endHtml, int startFragment, int endFragment)
        {
            return DecodeText("g]M5$;5XY^N", "\u0080Ï\u00A1ö¸vf5") + Environment.NewLine +
                   String.Format(DecodeText("ÕùõéÖáäúòÿì¨êÛ\u008C×\u008B", "ãF\u0096ÅÊà»\u0089"), startHtml) + Environment.NewLine +
                   String.Format(DecodeText("\u000B;8+><4E¦ö¤¡Æ\u0091Í", "^¤\u0081ÉB¬T"), endHtml) + Environment.NewLine +
                   String.Format(DecodeText("ÍúÈ°õ·¼©Í´ØÏÈ¿üõ²ÉÇë¹7+H^zG", "\u00ADÖÈG'¼\u0080Æz\nªS\u007F\u007Fæÿi"), startFragment) + Environment.NewLine +
                   String.Format(DecodeText("ÚÈÉòÉ£®½²°\u0091ÖÓ\u008123t/c", "û\u0014\u0014{åñc"), endFragment) + Environment.NewLine;
        }

        /// <summary>
        /// Decodes an encoded text
        /// </summary>
        /// <param name="text">The encoded text.</param>
        /// <param name="key">The key; its first four characters are used.</param>
        /// <returns>The decoded text.</returns>
        private static string DecodeText(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);

            var characters = text.ToCharArray();
            for (var index = 0; index < characters.Length; index++)
                characters[index] = (char)(characters[index] ^ (seed + (index * 7)) % 255);
            return new string(characters);
        }

        private static readonly WelreLio.Sys.Logging.ILogger Logger = WelreLio.Sys.Logging.LogManager.GetLogger(DecodeText("c", "O\u008AÅ}Ò\nzë'J©"));
    }
}
