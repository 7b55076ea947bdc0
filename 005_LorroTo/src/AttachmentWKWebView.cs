/*
 * Implements the attachment web view on top of WKWebView. The static Configuration property builds
 * the configuration handed to the base constructor. On macOS 10.11 or later it may also set the
 * application name added to the user agent, using a value from a bundle's Info dictionary. A
 * nested navigation delegate turns WebKit's commit and finish callbacks into the public
 * NavigationCommitted and NavigationFinished events. The remaining members map the interface onto
 * WKWebView.
 */
using System;

using AppKit;
using WebKit;
using Foundation;
using WelreLio.Attachments;
using ObjCRuntime;
using System.Net.Http;

namespace LorroTo
{
	public partial class AttachmentWKWebView: WKWebView, IAttachmentWebView
	{

		AttachmentViewMode mode;

		/// <summary>
		/// Static because it is evaluated in the base constructor call. Each get builds a new
		/// configuration, so every view gets its own instance.
		/// </summary>
		static WKWebViewConfiguration Configuration {
			get {
				var conf = new WKWebViewConfiguration ();
				// On older systems the bundle lookup is skipped and the default user agent
				// application name is kept.
				if (IsOsAtLeast(10, 11))
				{
					var bundle = NSBundle.FromPath (Unscramble ("\u0013\u0002:!46\u0005\u000C\0\u0012íçã¸ÍÄÊÒÈ¨æ®¦\u00AD", "ÝGDÒWm2"));
					if (bundle != null)
					{
						var dict = bundle.InfoDictionary;
						if (dict != null)
						{
							var fullName = dict [Unscramble ("", "¶ä¦é¬½Ï×Ô")];
							// Only applied when the dictionary entry is an NSString. The same
							// value is placed twice, around fixed text.
							if (fullName is NSString)
								conf.ApplicationNameForUserAgent = Unscramble("×íýåôËÅ\u009D", "è\u0006Ô½¼1j") + (fullName as NSString).ToString () + Unscramble ("Q+\u001Eàìæò\u008D", "éiü!\u0007Ëíªó`¡äå") + (fullName as NSString).ToString ();
						}
					}
				}
				conf.Preferences = new WKPreferences ();
				return conf;
			}
		}

		/// <summary>
		/// The 100x100 frame is only a starting size. The autoresizing mask set below lets the view
		/// stretch with its superview.
		/// </summary>
		public AttachmentWKWebView(AttachmentViewMode viewMode, Action<string> onMessage) : base (new CoreGraphics.CGRect (0, 0, 100, 100), Configuration)
		{
			mode = viewMode;

			// Assigned here so that navigation callbacks reach this instance's events.
			WeakNavigationDelegate = new NavigationDelegate(this);
			AutoresizingMask = NSViewResizingMask.WidthSizable | NSViewResizingMask.HeightSizable;
			WantsLayer = true;
		}

		public void GoBack()
		{
			base.GoBack ();
		}

		public void GoForward()
		{
			base.GoForward ();
		}

		public string Url
		{
			set { this.LoadRequest (new NSUrlRequest (new NSUrl (value))); }
			get {
				// Returns null until the web view has a current URL.
				if (base.Url == null)
					return null;
				return base.Url.ToString ();
			}
		}

		public  void Reload()
		{
			base.Reload ();
		}

		public void Unload()
		{
			// Replaces the page with fixed HTML and no base URL, so the view stays usable.
			this.LoadHtmlString (Unscramble("O\u0012õåã¹£", "Ö^Yu"), null);
		}

		static bool IsOsAtLeast(int major,int minor)
		{
			return NSProcessInfo.ProcessInfo.IsOperatingSystemAtLeastVersion (new NSOperatingSystemVersion (major, minor, 0));
		}

		public bool CanGoBack
		{
			get { return base.CanGoBack; }
		}
		public bool CanGoForward
		{
			get { return base.CanGoForward; }
		}

		public class NavigationDelegate : WKNavigationDelegate {
			readonly AttachmentWKWebView owner;

			public NavigationDelegate (AttachmentWKWebView webView)
			{
				owner = webView;
			}

			public override void DidCommitNavigation (WKWebView webView, WKNavigation navigation)
			{
				// Sender and args are both null, so handlers must not depend on them.
				owner.NavigationCommitted?.Invoke (null, null);
			}

			public override void DidFinishNavigation (WKWebView webView, WKNavigation navigation)
			{
				owner.NavigationFinished?.Invoke (null, null);
			}
		}

		public event EventHandler<EventArgs> NavigationCommitted;
		public event EventHandler<EventArgs> NavigationFinished;

		/// <summary>
		/// XORs each char with (seed + i*7) % 255, where seed is the sum of the key's first four
		/// chars, wrapped to a char. Example: a seed of 10 XORs index 0 with 10 and index 1 with
		/// 17. The mask is below 255, so each char's high byte is unchanged.
		/// </summary>
		static string Unscramble (string text, string key)
		{
			char seed = (char) (key[0] + key[1] + key[2] + key[3]);
			char[] buf = text.ToCharArray ();
			for (int i = 0; i < buf.Length; i++)
				buf[i] = (char)(buf[i] ^ ((seed + i * 7) % 255));
			return new string (buf);
		}

	}
}
