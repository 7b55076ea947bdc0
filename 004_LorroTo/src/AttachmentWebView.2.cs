/*
 * A WKWebView that serves as IAttachmentWebView by passing its members straight to WebKit: back,
 * forward, reload, the can-go flags and a URL property whose setter starts a load. It is built
 * from a configuration that may add an application name to the user agent, using a bundle's
 * version value. A nested navigation delegate raises the view's two events, one when a navigation
 * commits and one when it finishes.
 */
using System;
using Foundation;
using AppKit;
using CoreGraphics;
using WebKit;
using WelreLio._x_x__xxx_x____xxx_x_xx;

namespace LorroTo
{
	public class AttachmentWebView :
		WKWebView, IAttachmentWebView
	{
		private _x_xx__xxx________xx____ _attachmentHost;

		/// <summary>
		/// A fresh configuration is built on each get. On OS 10.11 or later it opens a bundle and
		/// reads one info-dictionary value. Only when that value is an NSString does it set
		/// ApplicationNameForUserAgent, from scrambled text followed by that value twice.
		/// </summary>
		private static WKWebViewConfiguration DefaultConfiguration {
			get {
				var config = new WKWebViewConfiguration ();

				if (IsOsAtLeast (10, 11)) {
					var bundle =
						NSBundle.FromPath (Unscramble(
							"\u0015\08?:4\u0007\n\u0006\u0010ïéýºÏÂÌÐÊÖè¬¤«",
						"µ\u0083¨X¸,\u0085\n0"));

					// A missing bundle or info dictionary leaves the user agent at WebKit's
					// default.
					if (bundle != null) {
						var info = bundle.InfoDictionary;

						if (info != null) {
							var versionValue =
								info[Unscramble("\x00" + 
	                                "",
	                            "Hz6Õ\tS\u0090Ô")];

							if (versionValue is NSString) {
								config.ApplicationNameForUserAgent =
									Unscramble(
	                                    "ÆòìÖÅÜÔî",
	                                "ÎÆ}}\u0018ù") +
									((NSString)(versionValue as NSString)).ToString () + Unscramble("\x00" + 
                                    "",
								"\x00") +
									((NSString)(versionValue as NSString)).ToString ();
							}
						}
					}
				}

				config.Preferences = new WKPreferences ();

				return config;
			}
		}

		/// <summary>
		/// The 100x100 frame is only a starting size, because the autoresizing mask set below makes
		/// the view follow its superview's width and height.
		/// </summary>
		public AttachmentWebView (
			_x_xx__xxx________xx____ attachmentHost,
			Action<string> callback) :
			base (
				new CoreGraphics.CGRect (0, 0, 100, 100),
				DefaultConfiguration)
		{
			_attachmentHost = attachmentHost;

			// The delegate is installed here, before any load, so the commit and finish events
			// fire from the first navigation on.
			WeakNavigationDelegate =
				new WebNavigationDelegate (this);

			AutoresizingMask =
				NSViewResizingMask.WidthSizable |
				NSViewResizingMask.HeightSizable;

			WantsLayer = true;
		}

		public void _xx_xxx_xx______xxxx_ ()
		{
			GoBack ();
		}

		/// <summary>
		/// Each character is XORed with (seed + 7*i) % 255, where seed is the sum of the key's
		/// first four characters. The key therefore needs at least four characters. The same mask
		/// is applied on each pass, so scrambling twice returns the input. For seed 200, the mask
		/// is 200 at i=0, 207 at i=1 and 256 % 255 = 1 at i=8.
		/// </summary>
		private static string Unscramble(string text, string key)
		{
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((((seed + (i * 7)) % 255))));
            }
            return new string(chars);
		}

		public void __x___x___x_x_x_x_x__x__ ()
		{
			GoForward ();
		}

		/// <summary>
		/// The getter returns null while there is no Url and the URL text otherwise. The setter
		/// builds an NSUrl from the value and asks WebKit to load it.
		/// </summary>
		public string __xxxxxxxx_____xx__x_x__ {
			get {
				if (Url == null) {
					return null;
				}

				return Url.ToString ();
			}

			set {
				LoadRequest (
					new NSUrlRequest (new NSUrl (value)));
			}
		}

		public void _________xx_xxx_xxxxx_xx ()
		{
			Reload ();
		}

		/// <summary>
		/// This replaces the current page with fixed HTML from scrambled text, using a null base
		/// URL.
		/// </summary>
		public void ___xxx____x_x_xxx___x_x ()
		{
			LoadHtmlString (Unscramble("¥ÈÓÃÙ\u0093ý", 
                "þ;\u0085ÙÏæ¶"), null);
		}

		/// <summary>
		/// The check compares the running OS against major.minor with a patch of 0.
		/// </summary>
		private static bool IsOsAtLeast (int major, int minor)
		{
	        return NSProcessInfo.ProcessInfo.IsOperatingSystemAtLeastVersion(new NSOperatingSystemVersion(major, minor, 0));
		}	

		public bool _____xxx_x__xx_xx__xxxx {
			get {
				return CanGoBack;
			}
		}

		public bool _xxx_x__xx_x_xxx__x_xxx {
			get {
				return CanGoForward;
			}
		}

		public event EventHandler<EventArgs> _x__xx__xxx_xx_x____xxx_;
		public event EventHandler<EventArgs> _x_xxxx_x_xxxx_x___x_xx_;

		public class WebNavigationDelegate : WKNavigationDelegate
		{
			private readonly AttachmentWebView _webView;

			public WebNavigationDelegate (AttachmentWebView webView)
			{
				_webView = webView;
			}

			/// <summary>
			/// Both events are raised with a null sender and null args, so handlers must not depend
			/// on either.
			/// </summary>
			public override void DidCommitNavigation (WKWebView webView, WKNavigation navigation)
			{
				_webView._x__xx__xxx_xx_x____xxx_?.Invoke (null, null);
			}

			public override void DidFinishNavigation (WKWebView webView, WKNavigation navigation)
			{
				_webView._x_xxxx_x_xxxx_x___x_xx_?.Invoke (null, null);
			}
		}
	}
}
