/*
 * Hosts HTML content in a platform web view. The first instance reads a header template and a
 * footer from embedded assembly resources into static fields. Every instance creates a native
 * view, wraps it as an Xwt widget and registers itself in a static id-to-instance table.
 * LoadContent fills the header's placeholders, stores header + body + footer, and points the view
 * at a URL built from the instance id and the HTML's hash code. GetContentStream returns a stored
 * page's HTML by id, and Dispose removes the instance from the table.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using Xwt;

namespace WelreLio.Desktop
{
    public class AttachmentWebView : IDisposable
    {
        /// <summary>
        /// Shared by all instances and null until the first constructor run loads it; that null
        /// check is what limits the resource reads to once.
        /// </summary>
        private static string _headerTemplate;
        private static string _footer;

        public Action<string> LinkClicked { get; set; }
        public Widget Widget { get; private set; }
        public bool OpenLinksExternally { get; set; } = true;


        private readonly int _id;

        private string _html;
        private IAttachmentWebView _webView;

        
        public AttachmentWebView()
        {
            if (_headerTemplate == null)
            {
                var assembly = Assembly.GetAssembly(typeof(AttachmentWebView));

                using (Stream headerStream = assembly.GetManifestResourceStream(DecodeString("", "ø\u0098Ñ3")))
                using (StreamReader headerReader = new StreamReader(headerStream))
                    _headerTemplate = headerReader.ReadToEnd();

                using (Stream footerStream = assembly.GetManifestResourceStream(DecodeString("ðÃ×û²¦§»ò§\u008F\u0082\u0093th~;OJGATZ\u0011(6\u000C\u0010\u0008\0\u0007\u001B÷ßæüÇÁ×\u0098É¼¿", "×üÖøé{Ìo\u00A0/")))
                using (StreamReader footerReader = new StreamReader(footerStream))
                    _footer = footerReader.ReadToEnd();
            }

            // HandleLinkClicked is passed as the native view's link callback, so every clicked
            // link goes through its three-way choice.
            _webView = PlatformServices.Instance.CreateAttachmentWebView(AttachmentWebViewKind.Default, HandleLinkClicked);
            Widget = Toolkit.CurrentEngine.WrapWidget(_webView, NativeWidgetSizing.External, true);

            // Ids come from a static counter that only increases, so this class never hands out a
            // disposed instance's id again.
            _id = _nextId++;
            _instances.Add(_id, this);
        }

        /// <summary>
        /// A LinkClicked handler takes priority and stops other handling. Otherwise the URL opens
        /// externally when OpenLinksExternally is true, which is the default. Only when both are
        /// off does the embedded view navigate to it.
        /// </summary>
        private void HandleLinkClicked(string url)
        {
            if (LinkClicked != null)
            {
                LinkClicked.Invoke(url);
                return;
            }
            if (OpenLinksExternally)
            {
                UiUtils.OpenUrl(url, true);
                return;
            }
            _webView.Url = url;
        }

        /// <summary>
        /// Each Replace swaps one template placeholder for a value: the paddings and font size as
        /// decimal text, and the theme-chosen text colour and the link colour as hex strings. The
        /// static template is not modified, so repeated calls start from the same text.
        /// </summary>
        public void LoadContent(string bodyHtml, int fontSize, int horizontalPadding, int verticalPadding, bool isDarkTheme)
        {
            var header = _headerTemplate
                .Replace(DecodeString("YDQEY,\".", "\u0087è\u000F¢u"), "" + horizontalPadding)
                .Replace(DecodeString("", ""), "" + verticalPadding)
                .Replace(DecodeString("YKQTU\"></\u000F\u000C,\u0019\u0011ëùï", ""), isDarkTheme ? CssColors.DarkText.ToHexString(false) : CssColors.LightText.ToHexString(false))
                .Replace(DecodeString("\u008D\u009Ej`|h\\", ""), CssColors.Link.ToHexString(false))
                .Replace(DecodeString("", "ö\u0083TvX;ZOv"), "" + fontSize);

            // The full page is kept in _html so GetContentStream can return it later by id.
            _html = header + bodyHtml + _footer;

            // The hash suffix makes the URL change when the HTML changes, so setting Url triggers
            // a fresh load. For example, the same id with a new body gives a new URL, while
            // identical HTML gives the same URL.
            _webView.Url = DecodeString("_S0. 7\u0001\u000BTZSçóÿùòÏÎ\u009B", "Àk\u001DìÃÔ_n¬+p\u000E¼") + string.Format("{0}", _id) + DecodeString("c", "ÐGOä~ìø") + _html.GetHashCode();
        }
        
        /// <summary>
        /// This only unregisters the instance; after it, GetContentStream no longer finds the id.
        /// </summary>
        public void Dispose()
        {
            _instances.Remove(_id);
        }

        /// <summary>
        /// An unknown id is logged together with the current counter value and answered with a
        /// one-byte zeroed stream instead of an exception.
        /// </summary>
        public static System.IO.Stream GetContentStream(int id)
        {
            if (!_instances.ContainsKey(id))
            {
                Logger.Write(WelreLio.Core.Diagnostics.LogFormatter.Format(DecodeString("BlmCLY\u001B", "/º+û5\u0090WS¼") + "" + id + DecodeString("S\u0014îü¯÷ëÅÂÞØ¢««ûü®\u008B\u0088Øhfxp<AOTV\u001F\"$'+\u000E\u0006\u0003\u0012\u001A«¬ÐõÔÆÛÓÏþë", "") + _nextId + DecodeString("i", "\u0094HI!Ã¿"), Array.Empty<object>()), 90);

                return new MemoryStream(new byte[1]);
            }

            return new MemoryStream(Encoding.UTF8.GetBytes(_instances[id]._html));
        }

        /// <summary>
        /// The seed is the sum of the key's first four characters, truncated to a char. Each
        /// character is then XORed with (seed + 7 × index) mod 255. Because XOR is its own inverse,
        /// the same call maps results back, and only those four key characters affect the output.
        /// </summary>
        private static string DecodeString(string encoded, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();

            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }

            return new string(chars);
        }

        public static string GetContentUrl(int id)
        {
            return DecodeString("", "jMÓ+f\u0013×s\u000Bµ");
        }

        private static readonly WelreLio.Core.Diagnostics.ILogger Logger = WelreLio.Core.Diagnostics.Log.GetLogger(DecodeString("QdvXSIFX\u0013\0.!2\u0014\u0008\u001E[/êçáôúñÈÖì°¨\u00A0§»\u0097", "ê\u008CÒºaç"));

        private static int _nextId = 0;
        /// <summary>
        /// Entries are added in the constructor and removed only in Dispose.
        /// </summary>
        private static Dictionary<int, AttachmentWebView> _instances = new Dictionary<int, AttachmentWebView>();
    }
}
