using System;
using AppKit;
using CoreGraphics;
using Foundation;
using ObjCRuntime;
using WebKit;
using WelreLio;

namespace LorroTo
{
	public class LegacyAttachmentWebView : WebView, WelreLio._x_xx_xxxxxxx__xxxx__x__.IAttachmentWebView
	{
		class ScriptBridge : NSObject
		{
			readonly LegacyAttachmentWebView owner;

			[Export("isSelectorExcludedFromWebScript:")]
			public static bool IsSelectorExcludedFromWebScript(Selector selector)
			{
				if (selector.Name == Unscramble("|y}h\v\u0003\u000E\t}}}}}}", "!¢÷ÿ\u008D£÷²Ö\u0010î&·\t£\u0016"))
				{
					return true;
				}

				return false;
			}

			[Export("getLocalFileAsBase64:")]
			public string GetLocalFileAsBase64(string path)
			{
				if (owner.viewKind != (WelreLio._x_xx_xxxxxxx__xxxx__x__.___x_x____xxxx___x_xxx_x)2)
				{
					return null;
				}

				return WelreLio._x_x_x_xx____xx__x_xx___.____x__x___xxxx__xxxxx._____x_xxx____xxxx__x__x(path);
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

			[Export("sendSimpleMessage:")]
			public string SendSimpleMessage(string message)
			{
				if (((WelreLio._x_xx_xxxxxxx__xxxx__x__.___x_x____xxxx___x_xxx_x)1 != owner.viewKind && (WelreLio._x_xx_xxxxxxx__xxxx__x__.___x_x____xxxx___x_xxx_x)3 != owner.viewKind) || !owner._x_x______x__x_xxxx_xxx_.StartsWith(Unscramble("TWTBCDXZWTBC7:7:7:A··ß¶989", "57@Áû7ÞT÷"), StringComparison.Ordinal))
				{
					return null;
				}

				owner.messageHandler(message);
				return null;
			}

			public ScriptBridge(LegacyAttachmentWebView webView)
			{
				owner = webView;
			}
		}

		ScriptBridge scriptBridge;

		private Action<string> messageHandler;

		bool reloadedOnce;

		WelreLio._x_xx_xxxxxxx__xxxx__x__.___x_x____xxxx___x_xxx_x viewKind;

		public LegacyAttachmentWebView(WelreLio._x_xx_xxxxxxx__xxxx__x__.___x_x____xxxx___x_xxx_x kind, Action<string> onMessage)
		: base()
		{
			viewKind = kind;
			messageHandler = onMessage;
			reloadedOnce = false;

			if (scriptBridge == null)
			{
				scriptBridge = new LegacyAttachmentWebView.ScriptBridge(this);
				((NSObject)WindowScriptObject).SetValueForKey((NSObject)scriptBridge, new NSString(Unscramble(";\u000E\u0002¤W¡Éµ", "_|í}\u0010:a\u008F")));
			}

			var userAgent = UserAgentForUrl(new NSUrl(Unscramble("ZM47=osL\r\u001E\u0017\u0018êèºøÍÄ\u009F", "ð#¥xÂ15ÚóCïØ")));

			if (userAgent.Contains(Unscramble("Çýä÷ÇþÕÕõ¬¸üìÑÝÁ", "u\u0008Ð8NõÆ¾íÖ\u0005oo")))
			{
				ApplicationNameForUserAgent = Unscramble("Úññÿ×Å\u009C\u008Bóæþ", "\u0015ÉO[Y½\u000FhìÈË?");
			}
			else if (userAgent.Contains(Unscramble("", "ãÃç\u00A8½×êÀëÆ")))
			{
				ApplicationNameForUserAgent = Unscramble("QhvvlL\u0003\u0002\u000Boy", "R3·Ä\u00060\u0080Ò;E");
			}
			else if (userAgent.Contains(Unscramble("ðî\u009Bíéóèë\u00AAèî\u008Aôæ##,7#(#ö¤ê»ñÚïÞÇ÷", "0\u0012£ý²")))
			{
				ApplicationNameForUserAgent = Unscramble("i ..$4KZBW±", "\\§gÎ");
			}
			else if (userAgent.Contains(Unscramble("ÐèïÊÈãÞ\u00A0\u0082¹£ñÓÜÁÔ", "øª]\u0090¹")))
			{
				ApplicationNameForUserAgent = Unscramble("Ö¹ÇÕËÃÚæò´¡»", "Ûâß×\u008A\u000Fr");
			}
			else if (userAgent.Contains(Unscramble("QgnIId_#\u0003&\"rR[CW", "³ìò\u009D´¡±ÁŹ×Ìõ¸ÉÖ\u008Bªý²Ñ½øÓúÎ»¼£¦§Û\u0089ÏÁÏë¶ä¹ÙÐÅÉÛÑÒõçö²Ù©ÿðìÛîõ´")))
			{
				ApplicationNameForUserAgent = Unscramble("æ£Ç½¿Ç¹÷ê¥âë¡", "ÃõÊAøÜÙ");
			}
			else if (userAgent.Contains(Unscramble("KahsCzQY\t $xhU\\]", "y\"¾¯\u0095\u0014¡8¥(9£")))
			{
				ApplicationNameForUserAgent = Unscramble("qHVVL,cktQ", "!h+m");
			}
			else
			{
				ApplicationNameForUserAgent = Unscramble("ëÞ\u00A0¬¦²ÍØÂÙÏ", "©£ÙÉ½­ø");
			}

			AutoresizingMask = NSViewResizingMask.WidthSizable | NSViewResizingMask.HeightSizable;
			WantsLayer = true;
			CommitedLoad += OnCommittedLoad;
			FinishedLoad += OnFinishedLoad;
		}

		static LegacyAttachmentWebView()
		{
			NSUrlProtocol.RegisterClass(new Class(typeof(_x_x__xx_x_xx___x_x___xx)));
		}

		void OnCommittedLoad(object sender, EventArgs e)
		{
			if (____x_xx___xx___xxx__ != null)
			{
				____x_xx___xx___xxx__.Invoke(sender, e);
			}
		}

		void OnFinishedLoad(object sender, EventArgs e)
		{
			if (_x__xx__x_xx__xx_x_xxx_x != null)
			{
				_x__xx__x_xx__xx_x_xxx_x(sender, e);
			}
		}

		public void _x__x_x__xx_x_x_x_()
		{
			GoBack();
		}

		public void _x_xxx___xxxxxxx_xxx_x__()
		{
			GoForward();
		}

		public void ___xx__x______x______xx_()
		{
			Reload(this);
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

		public void __xx_x_xxxx_x__x_x__xx_()
		{
			Close();
		}

		static bool IsOSAtLeast(int major, int minor)
		{
			return NSProcessInfo.ProcessInfo.IsOperatingSystemAtLeastVersion(new NSOperatingSystemVersion(major, minor, 0));
		}

		public string _x_x______x__x_xxxx_xxx_
		{
			get
			{
				return MainFrameUrl;
			}

			set
			{
				if (!IsOSAtLeast(10, 12) && value.Contains(Unscramble("çú\u0083\u009Aº¿\u0096\u008D\u009DÙ\u008A`n<lHMXSOj#&4\u000C", "²\u0080ûÛ·ÔÊû´\u0090²ÀÊÜ÷õÑµÒÀ¢ÛÝèâê\u009Dộöø\u00A0")) && value.Contains(Unscramble("§ÑÿÕëõôìúï«û\u0089ùÓýÑƒóæå°¸¾µè»é\u0082¤«ÛÑé¾\u0081°ÿ°÷âÈ®", "Û¹£\u008D\u001Cµ+^ú")) && !reloadedOnce)
				{
					WelreLio._x_xx_xxxxxxx__xxxx__x__._x_xx_xxx_xxx_____x__xxx.___xx__xxxx__x_x____x(500, () => {

						___xx__x______x______xx_();
						reloadedOnce = true;
						return false;
					});
				}

				MainFrameUrl = value;
			}
		}

		public bool __x____xx_x_____xxxxxxxx
		{
			get
			{
				return CanGoBack();
			}
		}

		public bool _x__x_____x_xx__x_xx_xxx
		{
			get
			{
				return CanGoForward();
			}
		}

		public event EventHandler<EventArgs> ____x_xx___xx___xxx__;

		public event EventHandler<EventArgs> _x__xx__x_xx__xx_x_xxx_x;
	}
}
