/*
 * Wraps a WebKit web view behind IAttachmentWebView, exposing back, forward, reload, URL get and
 * set, and HTML loading through its own members. The constructor builds a configuration whose user
 * agent may carry a bundle's version string. It then attaches a nested navigation delegate that
 * raises this view's two events, one when a navigation commits and one when it finishes. Fixed
 * strings are rebuilt at runtime by Unscramble.
 */
using System;
using AppKit;
using Foundation;
using WelreLio._x_xx_xxxxxxx__xxxx__x__;
using WebKit;
using CoreGraphics;
using WelreLio._x_x_x_xx____xx__x_xx___;

namespace LorroTo
{
	public class __x_x_x_x_____x_xxx__xx_ : WKWebView, IAttachmentWebView
	{
		WelreLio._x_xx_xxxxxxx__xxxx__x__.___x_x____xxxx___x_xxx_x viewKind;

		public __x_x_x_x_____x_xxx__xx_(WelreLio._x_xx_xxxxxxx__xxxx__x__.___x_x____xxxx___x_xxx_x kind, Action<string> onMessage)
		: base(new CGRect(0, 0, 100, 100), DefaultConfiguration)
		{
			viewKind = kind;
			// The delegate keeps a reference to this view so its callbacks can raise this view's
			// events.
			WeakNavigationDelegate = new ______xx_xxxxxx_____x__(this);

			// Lets the view grow and shrink with its superview in both directions.
			AutoresizingMask = NSViewResizingMask.WidthSizable | NSViewResizingMask.HeightSizable;
			WantsLayer = true;
		}

		static WKWebViewConfiguration DefaultConfiguration
		{
			get
			{
				WKWebViewConfiguration configuration = new WKWebViewConfiguration();

				// The user-agent suffix is added only on OS 10.11 or later; older systems keep the
				// default user agent.
				if (IsOSAtLeast(10, 11))
				{
					var bundle = NSBundle.FromPath(Unscramble("Âµ\u008Bsfx{~RD[U1f\u000368\u0004\u001E\u001ATàøÿ", "°ëïaÏX~NÍt6Ç="));

					if (bundle != null)
					{
						var info = bundle.InfoDictionary;

						if (info != null)
						{
							var version = info[Unscramble("xÀÞÚÅÝÙ⺻ĶÊ", "rÃ£ýpÈ²\u0094\u0096Co")];

							// A missing key or a non-string value leaves the user agent unchanged.
							if (version is NSString)
							{
								// The version string appears twice in the suffix, separated by a
								// fixed piece.
								configuration.ApplicationNameForUserAgent = Unscramble(")ãÿçòÍÇ\u009F", "$2')',$\u00BE\u00B1\u00A2£\u008A")
									+ (version as NSString).ToString()
									+ Unscramble("определить", "ÉÌ")
									+ (version as NSString).ToString();
							}
						}
					}
				}

				// Replaces the configuration's preferences with a new default instance.
				configuration.Preferences = new WKPreferences();

				return configuration;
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

		public string _x_x______x__x_xxxx_xxx_
		{
			get
			{
				// Returns null while no page has a URL.
				if (Url == null)
				{
					return null;
				}
				else
				{
					return Url.ToString();
				}
			}

			set
			{
				LoadRequest(new NSUrlRequest(new NSUrl(value)));
			}
		}


		/// <summary>
		/// Seed is the sum of the key's first four chars, so any later key chars are ignored and a
		/// key shorter than four throws. Because % binds tighter than ^, each char is XORed with
		/// (seed + i * 7) % 255; a seed of 10 gives masks 10, 17 and 24 for the first three chars.
		/// </summary>
		static string Unscramble(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);

			char[] chars = text.ToCharArray();

			for (int i = 0; i < chars.Length; i++)
			{
				// The mask stays below 255, so only each char's low byte can change.
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}

			return new string(chars);
		}

		public void ___xx__x______x______xx_()
		{
			Reload();
		}

		public void __xx_x_xxxx_x__x_x__xx_()
		{
			// Loads a fixed HTML string with no base URL.
			LoadHtmlString(Unscramble("Ámx~v\u000E\u0016", "g¿\u00A06>®HïL·"), null);
		}

		static bool IsOSAtLeast(int major, int minor)
		{
			// The patch component is fixed at 0.
			return NSProcessInfo.ProcessInfo.IsOperatingSystemAtLeastVersion(new NSOperatingSystemVersion(major, minor, 0));
		}

		public bool __x____xx_x_____xxxxxxxx
		{
			get { return CanGoBack; }
		}
		public bool _x__x_____x_xx__x_xx_xxx
		{
			get { return CanGoForward; }
		}

		public event System.EventHandler<System.EventArgs> ____x_xx___xx___xxx__;

		public event System.EventHandler<System.EventArgs> _x__xx__x_xx__xx_x_xxx_x;

		public class ______xx_xxxxxx_____x__ : WKNavigationDelegate
		{
			readonly __x_x_x_x_____x_xxx__xx_ owner;

			public ______xx_xxxxxx_____x__(__x_x_x_x_____x_xxx__xx_ webView)
			{
				owner = webView;
			}
			public override void DidCommitNavigation(WKWebView webView, WKNavigation navigation)
			{
				// Both events are raised with a null sender and null arguments, so handlers cannot
				// rely on either.
				owner.____x_xx___xx___xxx__?.Invoke(null, null);
			}
			public override void DidFinishNavigation(WKWebView webView, WKNavigation navigation)
			{
				owner._x__xx__x_xx__xx_x_xxx_x?.Invoke(null, null);
			}
		}
	}
}
