using System;
using AppKit;
using CoreGraphics;
using Foundation;
using ObjCRuntime;
using WelreLio;
using WelreLio._x_x__xx__x_x_x__xxxx_xx;
using WelreLio._xx__xxx_x__x__xxx_xx_xx;
using WebKit;
namespace LorroTo
{
    public class LegacyAttachmentWebView : WebView, IAttachmentWebView
    {
        private class ScriptBridge : NSObject
        {
            private    LegacyAttachmentWebView _owner;
            
            [Export("isSelectorExcludedFromWebScript:")]
            public static bool IsSelectorExcludedFromWebScript(Selector selector)
            {
                if (selector.Name == Unscramble("", "")) return true;
                return false;
            }
            
            [Export("getLocalFileAsBase64:")]
            public string GetLocalFileAsBase64(string path)
            {
                if(_owner._contentKind != _x____x__xxx_____x__xx_x._XMLHTTPREQUEST) return null;
                return WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxxxx__x_x_____x_x_x_x.___xxxx__x_xxx_xx_______(path);
            }
            
            [Export("sendSimpleMessage:")]
            public string SendSimpleMessage(string message)
            {
                if ((_owner._contentKind !=
                     _x____x__xxx_____x__xx_x._MYSECONDBRAIN && _owner._contentKind !=
                     _x____x__xxx_____x__xx_x._MYFIRSTBRAIN) ||
                    !_owner.__x_xxx_xxx__xxxx_x_xx.StartsWith(Unscramble("ÉÉÚÐÎ\u00AD«½âðÉ", "Ey9¨æ\u0094"), StringComparison.Ordinal))
                    return null;
                _owner._messageHandler.Invoke(message);
                return null;
            }

            public ScriptBridge(LegacyAttachmentWebView owner)
            {
                _owner = owner;
            }

            static string Unscramble(string text,
                                     string key)
            {
                char seed =
                    (char)(key[0] + key[1] + key[2] +
                           key[3]);
                var chars =
                    text.ToCharArray();

                for (int i = 0;
                    i <
                    chars.Length;
                    i++)
                {
                    chars[i] =
                        (char)(chars[i] ^
                               (seed + (i * 7)) % 255);
                }

                return new string(chars);
            }
        }

        public event EventHandler<EventArgs> ___x_x_xx_xx_xx_____xx__;

        public event EventHandler<EventArgs> _x_x_____x___xx__x_x_xx_;

        private LegacyAttachmentWebView.ScriptBridge _scriptBridge;
        private readonly Action<string> _messageHandler;
        private bool _reloadedOnce ;
        private readonly WelreLio._xx__xxx_x__x__xxx_xx_xx._x____x__xxx_____x__xx_x
            _contentKind;

        public LegacyAttachmentWebView(_x____x__xxx_____x__xx_x
                                            contentKind,
                                        Action<string> messageHandler)
        {
            _contentKind = contentKind;
            _messageHandler = messageHandler;
            _reloadedOnce = false;
            if (_scriptBridge == null)
            {
                _scriptBridge = new LegacyAttachmentWebView.ScriptBridge(this);
                WindowScriptObject.SetValueForKey(_scriptBridge, new NSString(Unscramble("òæÑÉÁÔ\u00A0¤", "")));
            }
            string userAgent = UserAgentForUrl(new NSUrl(Unscramble("/?6.","F(z;")));
            if (userAgent.Contains(Unscramble("ºsz}}HCO\u007FR6ffgkK", "\u008A¤ÎýA³¬oÍ")))
            {
                ApplicationNameForUserAgent = Unscramble("", "K\u0002¡k\u0083Wû");
            }
            else if (userAgent.Contains(Unscramble("kAHS#\u001A19)\0\u0004XHµ¸½", "59/\u008C\u001D5r©")))
            {
                ApplicationNameForUserAgent = Unscramble("", "%aþßu{ÜmLòÀ");
            }
            else if (userAgent.Contains(Unscramble("´\u008CtgwNEEe\\Hl|akq", "¸Þ\\\u0002")))
            {
                ApplicationNameForUserAgent = Unscramble("gZ$(\">qT\\]K", "");
            }
            else if (userAgent.Contains(Unscramble("Çýä÷ÇþÕÕõ¬¸üìÑÚÁ", "\u0092oÆ½Ê")))
            {
                ApplicationNameForUserAgent = Unscramble("", "ÌG\\\u0098©§;¤s");
            }
            else if (userAgent.Contains(Unscramble("ÆþåðÆýÔÚô¯¹ûíÒØÞ", "\u008CÍæF%v}v`[\u00A0»\u0002w")))
            {
                ApplicationNameForUserAgent = Unscramble("", "½¼»QYE]Mò\u008C");
            }
            else if (userAgent.Contains(Unscramble("2\nñäêÁøÆàÛÍïñþåò", "\u008Cå!ß}Ëò")))
            {
                ApplicationNameForUserAgent = Unscramble("AxFF\\\\\u0013{da", "");
            }
            else
            {
                ApplicationNameForUserAgent = Unscramble("HCOQEWj}atP", "Z·¹O");
            }
            AutoresizingMask = NSViewResizingMask.WidthSizable | NSViewResizingMask.HeightSizable;
            WantsLayer = true;
            CommitedLoad += OnCommitedLoad;
            FinishedLoad += OnFinishedLoad;
        }

        private void OnCommitedLoad(object sender, EventArgs e)
        {
            if (___x_x_xx_xx_xx_____xx__ != null)
            {
                ___x_x_xx_xx_xx_____xx__(sender, e);
            }
        }

        private void OnFinishedLoad(object sender, EventArgs e)
        {
            if (_x_x_____x___xx__x_x_xx_ != null)
            {
                _x_x_____x___xx__x_x_xx_(sender, e);
            }
        }

        static LegacyAttachmentWebView()
        {
            NSUrlProtocol.RegisterClass(new Class(typeof (_xxx_xxx____x__xxxxxx__)));
        }

        public void _xx_____xx__x_x__x__x__()
        {
            GoBack();
        }

        public void _____xxx_xxx_x_xx_x___x()
        {
            GoForward();
        }

        public void _x_xxx___xxxxxx__x_xxx__()
        {
            Reload(this);
        }

        public void __x_____x______x__()
        {
            Close();
        }

        static bool IsOsAtLeast(int major, int minor)
        {
            return NSProcessInfo.ProcessInfo.IsOperatingSystemAtLeastVersion(new NSOperatingSystemVersion(major, minor, 0));
        }

        static string Unscramble(string text,
                                 string key)
        {
            char seed =
                (char)(key[0] + key[1] + key[2] +
                       key[3]);
            char[] chars =
                text.ToCharArray();

            for (int i = 0;
                i <
                chars.Length;
                i++)
            {
                chars[i] =
                    (char)(chars[i] ^
                           (seed + (i * 7)) % 255);
            }

            return new string(chars);
        }

        public string __x_xxx_xxx__xxxx_x_xx
        {
            get { return MainFrameUrl; }
            set
            {
                if (!IsOsAtLeast(10, 12) &&
                    value.Contains(Unscramble("h{\0\u001B=>\u0015\u000C\u0002X\tàî¼ìÈÍØÓÏê£¦´\u008C",
                        "J«¶\u008B(èS@Å\u0010")) &&
                    value.Contains(Unscramble("", "/q\u009Eøê,")) &&
                    !_reloadedOnce)
                {
                    _x_x_x___x__x_xx__xx__x._x_x__x_xx_x_xxxx___xx_x(500,
                        () =>
                        {
                            _x_xxx___xxxxxx__x_xxx__();
                            _reloadedOnce = true;
                            return false;
                        });
                }

                MainFrameUrl = value;
            }
        }


        public bool _xxxx____xx_x__xx__xx__
        {
            get { return CanGoBack(); }
        }

        public bool __x_xxxx_x_x____x__xx_xx
        {
            get { return CanGoForward(); }
        }
    }
}
