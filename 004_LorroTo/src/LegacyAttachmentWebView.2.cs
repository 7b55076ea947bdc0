using AppKit;
using System;
using CoreGraphics;
using Foundation;
using ObjCRuntime;
using System.Linq;
using WelreLio;
using WelreLio._x_x__xxx_x____xxx_x_xx;
using WelreLio._xxx__xxx__xx__x__x_xxxx;
using Xwt;
using WebKit;

namespace LorroTo
{
    public class LegacyAttachmentWebView : WebView, IAttachmentWebView
    {
        LegacyAttachmentWebView.ScriptBridge scriptBridge;
        Action<string> messageHandler;
        bool reloadedOnce;
        _x_xx__xxx________xx____ kind;

        public event EventHandler<EventArgs> _x__xx__xxx_xx_x____xxx_;
        public event EventHandler<EventArgs> _x_xxxx_x_xxxx_x___x_xx_;

        class ScriptBridge : NSObject
        {
            LegacyAttachmentWebView owner;

            [ExportAttribute("isSelectorExcludedFromWebScript:")]
            public static bool IsSelectorExcludedFromWebScript(Selector selector)
            {
                if (selector.Name == Unscramble("qluHX^!=?%\u001B\u001D\u000F\u001F\u000FåíëÐïËÆåÜ¢\u0094\u00AD§µ\u0093\u009EË", ""))
                {
                    return true;
                }
                return false;
            }

            [ExportAttribute("getLocalFileAsBase64:")]
            public string GetLocalFileAsBase64(string path)
            {
                if (owner.kind != _x_xx__xxx________xx____.__xx__x___x___x____xx__x)
                {
                    return null;
                }
                return _____xxxxxx____xx_____x_._xx___xx___x_xx_x___xx(path);
            }

            [ExportAttribute("sendSimpleMessage:")]
            public string SendSimpleMessage(string message)
            {
                if ((owner.kind != _x_xx__xxx________xx____.____xx____x_xx_xx__xxx_ && owner.kind != _x_xx__xxx________xx____.__x___xxxxx_x_x__xxx__x) || !owner.__xxxxxxxx_____xx__x_x__.StartsWith(Unscramble("n`ayQDPT\u0005ib", ""), StringComparison.OrdinalIgnoreCase))
                {
                    return null;
                }
                owner.messageHandler(message);
                return null;
            }

            public ScriptBridge(LegacyAttachmentWebView view)
            {
                owner = view;
            }

            private static string Unscramble(string text, string key)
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

        public LegacyAttachmentWebView(_x_xx__xxx________xx____ viewKind, Action<string> onMessage)
        {
            kind = viewKind;
            messageHandler = onMessage;
            reloadedOnce = false;
            if (scriptBridge == null)
            {
                scriptBridge = new LegacyAttachmentWebView.ScriptBridge(this);
                WindowScriptObject.SetValueForKey(scriptBridge, new NSString(Unscramble("\u0015\u000F\nàþýûÍ", "*\u0010èM=Ã®")));
            }
            string userAgent = this.UserAgentForUrl(new NSUrl(Unscramble("W29$(XF_\u0010\u0011êëÿÿ\u008FËÀÛ\u0092", "¿\u0013È£ÝZ.\u0088á")));
            if (userAgent.Contains(Unscramble("", "Vöë¬")))
            {
                ApplicationNameForUserAgent = Unscramble("Úññÿ×Å\u009C\u008Bóæþ", "<Æ\u008CùÝFäà");
            }
            else if (userAgent.Contains(Unscramble("", "")))
            {
                ApplicationNameForUserAgent = Unscramble("øÓß¡µ§úíÒÄÀ", "^§ÀäÜÆÃß\u000E\u001B");
            }
            else if (userAgent.Contains(Unscramble("", "Ò\u00085¹R±ë")))
            {
                ApplicationNameForUserAgent = Unscramble("uLRZ0 \u007FfnK]", "È9}¦\u00807ÈM");
            }
            else if (userAgent.Contains(Unscramble("I\u007FfqA|W[\u000B.:zjSX_", "")))
            {
                ApplicationNameForUserAgent = Unscramble("m$*2(\u0008G^FS´", "\u0085ñG\u007FØS");
            }
            else if (userAgent.Contains(Unscramble("", "§þ\\Tè\u0093\u009Cç2Ac")))
            {
                ApplicationNameForUserAgent = Unscramble("", "ûÉ>cÞ\u0017O'\u00ADFMQ");
            }
            else if (userAgent.Contains(Unscramble("", "ýÊ'Þ\"\u0082")))
            {
                ApplicationNameForUserAgent = Unscramble("tOS]1#~`qV", "+EÏæ]Ä\u008FÍ['");
            }
            else
            {
                ApplicationNameForUserAgent = Unscramble("ê¡¡¯§µÌÛÃÖ1", "¦ßaÑº\rê\u0002Ç}\u008Fg");
            }
            AutoresizingMask = NSViewResizingMask.WidthSizable | NSViewResizingMask.HeightSizable;
            WantsLayer = true;
            CommitedLoad += OnCommittedLoad;
            FinishedLoad += OnFinishedLoad;
        }

        static LegacyAttachmentWebView() {
            NSUrlProtocol.RegisterClass(new Class(typeof(_xx____xx___xx_xxxxx_xxx)));
        }

        void OnCommittedLoad(object sender, EventArgs e)
        {
            if (_x__xx__xxx_xx_x____xxx_ != null)
            {
                _x__xx__xxx_xx_x____xxx_(sender, e);
            }
        }

        void OnFinishedLoad(object sender, EventArgs e)
        {
            if (_x_xxxx_x_xxxx_x___x_xx_ != null)
            {
                _x_xxxx_x_xxxx_x___x_xx_(sender, e);
            }
        }

        public void _xx_xxx_xx______xxxx_()
        {
            GoBack();
        }

        static string Unscramble(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        public void __x___x___x_x_x_x_x__x__()
        {
            GoForward();
        }

        public void _________xx_xxx_xxxxx_xx()
        {
            base.Reload(this);          
        }

        public void ___xxx____x_x_xxx___x_x()
        {
            Close();
        }

        static bool IsSystemAtLeast(int major, int minor)
        {
            return NSProcessInfo.ProcessInfo.IsOperatingSystemAtLeastVersion(new NSOperatingSystemVersion(major, minor, 0));
        }

        public string __xxxxxxxx_____xx__x_x__
        {
            get
            {
                return MainFrameUrl;
            }
            set
            {

                if (!IsSystemAtLeast(10, 12) && value.Contains(Unscramble("®BKBrG^UE\u00112)1u\u0017\u0001\n\u0001\u0018ö¥úíÍË", "Ó\u0086ªùx\u00ADZ\u0004û¾²äÔ~\u000B")) && value.Contains(Unscramble("", "gñ¦Yí")) && !reloadedOnce)
                {
                    __x_xxx__xx__xx__x__x__._x___xxxx_x_x____x_x(500, delegate
                    {
                        _________xx_xxx_xxxxx_xx();
                        reloadedOnce = true;
                        return false;
                    });
                }
                MainFrameUrl = value;
            }
        }

        public bool _____xxx_x__xx_xx__xxxx
        {
            get
            {
                return base.CanGoBack();
            }
        }

        public bool _xxx_x__xx_x_xxx__x_xxx
        {
            get
            {
                return base.CanGoForward();
            }
        }
    }
}
