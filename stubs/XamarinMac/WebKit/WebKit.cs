// Stand-in for Xamarin.Mac's WebKit (WKWebView, the legacy WebView). No browser engine here: a web view keeps its
// address, history and settings; a load hands the request to the registered NSUrlProtocol classes (the app's own schemes)
// and tells the navigation delegate / load events when it is committed and finished. Nothing is rendered.
using System;
using System.Collections.Generic;
using AppKit;
using CoreGraphics;
using Foundation;

namespace WebKit
{
	public class WKPreferences : NSObject
	{
	}

	public class WKWebViewConfiguration : NSObject
	{
		public string ApplicationNameForUserAgent { get; set; }
		public WKPreferences Preferences { get; set; } = new WKPreferences ();
	}

	public class WKNavigation : NSObject
	{
	}

	public class WKNavigationDelegate : NSObject
	{
		public virtual void DidCommitNavigation (WKWebView webView, WKNavigation navigation) { }
		public virtual void DidFinishNavigation (WKWebView webView, WKNavigation navigation) { }
	}

	// The navigation history of a web view, and the load of one address through the registered URL protocols.
	class WebHistory : INSUrlProtocolClient
	{
		readonly List<string> entries = new List<string> ();
		int current = -1;

		public string Current => current >= 0 ? entries [current] : null;
		public bool CanGoBack => current > 0;
		public bool CanGoForward => current < entries.Count - 1;

		public void Push (string url)
		{
			entries.RemoveRange (current + 1, entries.Count - current - 1);
			entries.Add (url);
			current++;
		}

		public bool Back () => CanGoBack && --current >= 0;
		public bool Forward () => CanGoForward && ++current > 0;

		public void Load (string url)
		{
			if (url != null && NSUrl.FromString (url) is NSUrl nsUrl && nsUrl.Scheme != null)
				NSUrlProtocol.Load (new NSUrlRequest (nsUrl), this);
		}

		public void ReceivedResponse (NSUrlProtocol protocol, NSUrlResponse response, NSUrlCacheStoragePolicy policy) { }
		public void DataLoaded (NSUrlProtocol protocol, NSData data) { }
		public void FinishedLoading (NSUrlProtocol protocol) { }
		public void FailedWithError (NSUrlProtocol protocol, NSError error) { }
	}

	public class WKWebView : NSView
	{
		readonly WebHistory history = new WebHistory ();

		public WKWebView (CGRect frame, WKWebViewConfiguration configuration) : base (frame) { Configuration = configuration; }

		public WKWebViewConfiguration Configuration { get; }
		public NSObject WeakNavigationDelegate { get; set; }
		public WKNavigationDelegate NavigationDelegate { get => WeakNavigationDelegate as WKNavigationDelegate; set => WeakNavigationDelegate = value; }
		public NSUrl Url => NSUrl.FromString (history.Current);
		public bool CanGoBack => history.CanGoBack;
		public bool CanGoForward => history.CanGoForward;
		public bool IsLoading { get; private set; }

		public WKNavigation LoadRequest (NSUrlRequest request)
		{
			history.Push (request.Url?.AbsoluteString);
			return Navigate ();
		}

		public WKNavigation LoadHtmlString (string htmlString, NSUrl baseUrl)
		{
			history.Push (baseUrl?.AbsoluteString ?? "about:blank");
			return Navigate ();
		}

		public WKNavigation GoBack () => history.Back () ? Navigate () : null;
		public WKNavigation GoForward () => history.Forward () ? Navigate () : null;
		public WKNavigation Reload () => Navigate ();

		WKNavigation Navigate ()
		{
			var navigation = new WKNavigation ();
			IsLoading = true;
			NavigationDelegate?.DidCommitNavigation (this, navigation);
			history.Load (history.Current);
			IsLoading = false;
			NavigationDelegate?.DidFinishNavigation (this, navigation);
			return navigation;
		}
	}

	public class WebScriptObject : NSObject
	{
		readonly Dictionary<string, NSObject> values = new Dictionary<string, NSObject> ();

		public void SetValueForKey (NSObject value, NSString key) => values [key] = value;
	}

	public class WebView : NSView
	{
		readonly WebHistory history = new WebHistory ();

		public WebView () { }

		public event EventHandler CommitedLoad;
		public event EventHandler FinishedLoad;

		public WebScriptObject WindowScriptObject { get; } = new WebScriptObject ();
		public string ApplicationNameForUserAgent { get; set; }

		public string UserAgentForUrl (NSUrl url) =>
			"Mozilla/5.0 (Macintosh) AppleWebKit (KHTML, like Gecko)" + (string.IsNullOrEmpty (ApplicationNameForUserAgent) ? "" : " " + ApplicationNameForUserAgent);

		public string MainFrameUrl {
			get => history.Current;
			set {
				history.Push (value);
				Navigate ();
			}
		}

		public bool CanGoBack () => history.CanGoBack;
		public bool CanGoForward () => history.CanGoForward;
		public bool GoBack () { var moved = history.Back (); if (moved) Navigate (); return moved; }
		public bool GoForward () { var moved = history.Forward (); if (moved) Navigate (); return moved; }
		public void Reload (NSObject sender) => Navigate ();
		public bool IsLoading { get; private set; }
		public void Close () { } // nothing is rendered, so nothing to release

		void Navigate ()
		{
			IsLoading = true;
			CommitedLoad?.Invoke (this, EventArgs.Empty);
			history.Load (history.Current);
			IsLoading = false;
			FinishedLoad?.Invoke (this, EventArgs.Empty);
		}
	}
}
