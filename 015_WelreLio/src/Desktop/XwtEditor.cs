/*
 * Wraps an HTML editor web view as an Xwt widget and serves that editor's page on request. The
 * first instance reads two embedded resources into static strings: a template and a trailing
 * block. Each _Update call fills values into the template (page, height, two theme colors and a
 * line count), appends the content and the trailing block, and sets a pending navigation built
 * from this instance's id and the page's hash. GetWebViewValue later finds the instance by id in a
 * static registry and returns that page as a UTF-8 stream. Values the web view reports come back
 * through Update.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

namespace WelreLio.Desktop
{
    /// <summary>
    /// Responsible for providing an attachment HTML editor.
    /// </summary>
    public class XwtEditor : IDisposable
    {
        /// <summary>
        /// Key into the static objects registry, taken from the running creationGuid counter.
        /// </summary>
        private readonly int uniqueId;
        private static string _HtmlEditorFolder;
        private static string _HtmlLicenseProviderJson;
        private string _editorHTML;
        private IAttachmentWebView _webView;

        public Action<string> ContentChanged { get; set; }

        public Xwt.Widget Widget { get; private set; }

        private static string Decrypt(string text, string key)
        {
            // Only the first four key characters count, and the key needs at least four; their sum
            // wraps as a char. Each character is XORed with (sum + 7·index) mod 255, so a sum of
            // 10 gives 10, 17 and 24 for the first three characters. Because this is an XOR, a
            // second call with the same key restores the input.
            var rnd = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; ++i)
                chars[i] = (char)(chars[i] ^ ((rnd + i * 7) % 255));

            return new string(chars);
        }

        public bool AutoFocus { get; set; } = true;

        public XwtEditor()
        {
            // The resources are read once per process; later instances reuse the static strings.
            if (_HtmlEditorFolder == null)
            {
                var Asm = Assembly.GetAssembly(typeof(XwtEditor));

                //Get the "inner" (internal) Html of the Attachment HtmlEditor
                using (var Stream = Asm.GetManifestResourceStream(Decrypt("Attachments.Html.AttachmentHtmlEditorInner.html", "EþH\\â^Nn\u009EÆ")))
                using (StreamReader Sr = new StreamReader(Stream))
                {
                    _HtmlEditorFolder = Sr.ReadToEnd();
                }

                using (var Stream = Asm.GetManifestResourceStream(Decrypt("\u000B\u000E\u00086\tãàþ¹ÚÀßØÎ®¸á\u0085´\u0089\u009B\u009E\u009CVmmAoE[B\\2\u0014;3:\n\u0012_\u000C\u0007ò", "VXObyzCmFe+gVg==")))
                using (StreamReader Sr = new StreamReader(Stream))
                {
                    _HtmlLicenseProviderJson = Sr.ReadToEnd();
                }
            }

            // The web view calls Update with each value it reports back.
            _webView = DesktopPlatform.Instance.CreateAttachmentWebView(AttachmentWebViewKind.HtmlEditor, Update);

            Widget = Xwt.Toolkit.CurrentEngine.WrapWidget(_webView, Xwt.NativeWidgetSizing.External, true);

            // Ids start at 0 and grow by one with each construction; Dispose removes the entry
            // again.
            uniqueId = creationGuid;
            creationGuid++;
            objects.Add(uniqueId, this);
        }

        private void Update(string val)
        {
            // A ContentChanged handler takes precedence; without one, the value goes to
            // TheRes.FocusWpf when AutoFocus is on, and otherwise becomes the web view's pending
            // navigation.
            if (ContentChanged != null)
            {
                ContentChanged(val);
            }
            else if (AutoFocus)
            {
                TheRes.FocusWpf(val, true);
            }
            else
            {
                _webView._pendingNavigation = val;
            }
        }

        public void _Update(string content, int removeLines, int page, int height, bool hideEmptyLink)
        {
            var theHtml = _HtmlEditorFolder.Replace(Decrypt("íðÅÙÕÐ®º", "«m!\\ï\nV3]\u0012Õ\u0018Ò"), page.ToString()).Replace(Decrypt("øúðüûÏÃÓÆ", "\u0082Â\\áä{±^\u008A¤"), height.ToString()).Replace(Decrypt("\\LT_(-#7*\u0008\t7\u0014îæâê", ""), hideEmptyLink ? ThemeColors.HUnderlineColor.ToHexString(false) : ThemeColors.DarkGray.ToHexString(false)).Replace(Decrypt("ÜÍÚÐ¬¸¬", "°ú+Ððì£"), ThemeColors.ScrollbarColor.ToHexString(false)).Replace(Decrypt("@count@", "Pº\u0094Å\u0016\n/"), removeLines.ToString());

            // Kept so that GetWebViewValue can serve this page by id.
            _editorHTML = theHtml + content + _HtmlLicenseProviderJson;
            // The id links the navigation to this instance, and the hash changes the value
            // whenever the page text gives a different hash code.
            _webView._pendingNavigation = $"{Decrypt("ôÊß×Ë®¦¢ïóÌ\u008E\u0088\u0096ajgv3", "")}{uniqueId}{Decrypt("Q", "")}{_editorHTML.GetHashCode()}";
        }

        public void Dispose()
        {
            // Only unregisters the instance, after which GetWebViewValue no longer finds it.
            objects.Remove(uniqueId);
        }

        public static Stream GetWebViewValue(int uid)
        {
            if (!objects.ContainsKey(uid))
            {
                logger.Log(WelreLio.Core.Logging.LogMessage.Create($"{Decrypt("Uid : ", "Ð\u001F\u0016Ka")}{uid}{Decrypt(" not found Searching (", "")}{creationGuid}{Decrypt("v", "\u000Eà)@¬'²\u009B-Ðµ\u009A26")}", Array.Empty<object>()), 100);
                // An unknown id is logged with the current counter and answered with a single zero
                // byte instead of an exception.
                return new MemoryStream(new byte[1]);
            }

            return new MemoryStream(Encoding.UTF8.GetBytes(objects[uid]._editorHTML));
        }

        public static string GetJavascriptLicenseKey(int _)
        {
            // The argument is ignored; each call returns the same Decrypt result.
            return Decrypt("ØÖÂµç§¢°\u0088", "Cjd0<O_OPvL%a2'/6ndtPNa3@HCmpT68VGS;SfKVSir@z`s5f1fJKmes_<zilwX!yak$u.UxZ+zn=?Z?~av?SHut(6jYnOi#l?mTI; /^?3\\{#)oMx~VP&~'jt\\|RTL_i^@'V\"M~D_=<$6P)(^C}nLg+!G1k[,h41E?GFl34THP{39|:)ss&3a\\v4VhhL$:src;N:_pdFT\"jgR;1]2wv4Nep='<v+a}r[^jsq|ZQ=Ky\\G$`nQS\\]y}m<k{_r^NSb'w_0s`Cz?!BBum~8Op=Q)[,BeZaa3$[=\"zuuvM\"b\\y{y8EjE2$b?G51 _|}ywR#=PmE\\<|lV9};Ahdg2nNb+Y\\vqeun4WO*l;_k8CG\"X5\"X}UHU$m2CIsIw2E'EbC!c]v:T=$FB");
        }

        private static readonly WelreLio.Core.Logging.ILogger logger = WelreLio.Core.Logging.Logger.CreateLogger(Decrypt("ÒåñÙÐÈÙÙ\u0090\u0081©\u00A0±\u0095\u0087\u009FØ®lacvD\u007FJTj6*\")\u0005\u0015", "Ù#¨à7\u0093>wÙ\\\u009F"));

        /// <summary>
        /// Static and never reset, so ids stay unique across all instances in the process.
        /// </summary>
        private static int creationGuid = 0;

        private static Dictionary<int, XwtEditor> objects = new Dictionary<int, XwtEditor>();
    }
}
