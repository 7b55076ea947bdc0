/*
 * Implements the attachment web view on the legacy WebKit WebView. The static constructor
 * registers AttachmentUrlProtocol with the process's URL loading system before the first instance
 * exists. Each instance exposes a ScriptBridge object to page JavaScript through the window script
 * object. It chooses an application name for the user agent by matching substrings of the default
 * user agent, and relays WebView's load events as NavigationCommitted and NavigationFinished.
 * ScriptBridge limits its exported methods by the view's mode: file reading works only in
 * Prerelease, and messages pass only in Release or Debug from pages whose URL has a set prefix.
 */
using System;

using AppKit;
using WebKit;
using Foundation;
using WelreLio.Attachments;
using WelreLio.Utilities;
using ObjCRuntime;
using System.Net.Http;

namespace LorroTo
{
	public partial class LegacyAttachmentWebView: WebView, IAttachmentWebView
	{
		/// <summary>
		/// A new instance always starts with this null, so every view creates its own bridge.
		/// </summary>
		ScriptBridge scriptBridge;
		public event EventHandler<EventArgs> NavigationCommitted;
		public event EventHandler<EventArgs> NavigationFinished;
		/// <summary>
		/// Invoked by ScriptBridge.SendSimpleMessage with the script's message.
		/// </summary>
		Action<string> messageHandler;
		/// <summary>
		/// Set true once the delayed reload in the Url setter has run. After that the reload is no
		/// longer scheduled.
		/// </summary>
		bool reloadedOnce;
		AttachmentViewMode mode;
		public LegacyAttachmentWebView(AttachmentViewMode viewMode, Action<string> onMessage)
		{
			mode = viewMode;
			messageHandler = onMessage;
			reloadedOnce = false;

			if (scriptBridge == null)
			{
				scriptBridge = new ScriptBridge(this);
				// Page scripts reach the bridge's exported selectors as a window property under
				// this name.
				WindowScriptObject.SetValueForKey (scriptBridge, new NSString(Unscramble ("_", "µü|+\u001Cy")));
			}

			// Conditions are tested in order and the first substring match wins. The final else is
			// the fallback when none match.
			var userAgent = UserAgentForUrl (new NSUrl (Unscramble ("ØÃÊµ¿éõÎ\u008F\u0080\u0099\u009Aii=yNE\0", "FAó5çä©ª")));
			if (userAgent.Contains(Unscramble ("", "·øË_d7ÎPÞS"))) {
				ApplicationNameForUserAgent = Unscramble ("vMU[3!`goJZ", "7\u000B\u0016ÌX\u0003Ø");
			} else if (userAgent.Contains(Unscramble ("NfmHNe\\\"\u000C'!sUZEV", "l\nÜ»R¥&ÑväH"))) {
				ApplicationNameForUserAgent = Unscramble ("\f|!qq\x15*(W\"r", "\u0089?EÅwN\u0082ï");
			} else if (userAgent.Contains (Unscramble ("ÕëÒÅÕàÛ§\u0087º®ÎÞßÅÓ", "\x18\xE9=\xF3\xE3\a$"))) {
				ApplicationNameForUserAgent = Unscramble ("\x1A", "¹AÍ¢Û\u0088\u009A¡/Â½\\y¾v\u000F");
			} else if (userAgent.Contains(Unscramble ("W\"y~T3\fI^d", ";a_\x13IOi,"))) {
				ApplicationNameForUserAgent = Unscramble ("u+\x06?", "\x01_o")
					;
			} else if (userAgent.Contains (Unscramble ("\u00AD\u0083\u008AnlGr|nEG\u0015wx~x", "\u0005\u0080-:6£"))) {
				ApplicationNameForUserAgent = Unscramble ("õÌÒÚ°\u00A0ÿîðÔ", "Ln\u0002éj®\u001A");
			} else if (userAgent.Contains(Unscramble ("×íÔÇ×î¥¥\u0085¼¨ÌÜÁÈ.", "ä\u000Fè¹QÆëK"))) {
				ApplicationNameForUserAgent = Unscramble ("áØ¦¦¼¼óÛÄÁ", "?ufqRe)F");
			} else {
				ApplicationNameForUserAgent = Unscramble ("", "xÁÜ>Ü±\u0012");
			}

			AutoresizingMask = NSViewResizingMask.WidthSizable | NSViewResizingMask.HeightSizable;
			WantsLayer = true;

			this.CommitedLoad += OnCommitedLoad;
			this.FinishedLoad += OnFinishedLoad;
		}

		static LegacyAttachmentWebView()
		{
			// Runs once per process, before the first instance is built. The registration applies
			// process-wide, not just to this view.
			NSUrlProtocol.RegisterClass(new Class (typeof(AttachmentUrlProtocol)));
		}

		void OnCommitedLoad (object sender, EventArgs e)
		{
			// Passes the WebView's own sender and args through unchanged.
			if (NavigationCommitted != null)
				NavigationCommitted (sender, e);
		}

		static string Unscramble (string text, string key)
		{
			char seed = (char) (key[0] + key[1] + key[2] + key[3]);
			char[] buf = text.ToCharArray ();
			for (int i = 0; i < buf.Length; i++)
				buf[i] = (char)(buf[i] ^ ((seed + i * 7) % 255));
			return new string (buf);
		}

		void OnFinishedLoad (object sender, EventArgs e)
		{
			if (NavigationFinished != null)
				NavigationFinished (sender, e);
		}

		public void GoBack()
		{
			base.GoBack ();
		}

		public void GoForward()
		{
			base.GoForward ();
		}

		public void Reload()
		{
			// The AppKit action form of Reload takes a sender, so the view passes itself.
			base.Reload (this);
		}

		public void Unload()
		{
			// Closes the WebView instead of loading blank content.
			this.Close ();
		}

		static bool IsOsAtLeast(int major,int minor)
		{
			return NSProcessInfo.ProcessInfo.IsOperatingSystemAtLeastVersion (new NSOperatingSystemVersion (major, minor, 0));
		}

		public string Url
		{
			set {
				// Before macOS 10.12, if the URL contains both substrings and no reload has run
				// yet, a reload is scheduled 500 ms later.
				if (!IsOsAtLeast(10, 12) && value.Contains(Unscramble ("¥¸B]{|WB\\\u001AK&(~.6\u0003\u001A\u0011\t¬áäúò", "IÅ#Ã¢¬\u008F*ÔO2«]")) && value.Contains(Unscramble (".wl<\x10qB1", "0<\u001CVë2")) && !reloadedOnce)
				{
					UiTimer.Schedule(500, () => {
						this.Reload();
						reloadedOnce = true;
						return false;
					});
				}

				// Assigned after scheduling, so the delayed reload applies to this newly set page.
				this.MainFrameUrl = value;
			}
			get { return this.MainFrameUrl; }
		}
		public bool CanGoBack
		{
			get { return base.CanGoBack (); }
		}
		public bool CanGoForward
		{
			get { return base.CanGoForward (); }
		}
		class ScriptBridge : NSObject {
			/// <summary>
			/// Back-reference used for mode, Url and messageHandler.
			/// </summary>
			LegacyAttachmentWebView owner;
			[Export("isSelectorExcludedFromWebScript:")]
			public static bool IsSelectorExcludedFromWebScript(Selector selector)
			{
				if (selector.Name == Unscramble ("Ñâ¿¥åÓ¶ú¸ß", "Þg±^>ü/")) {
					return true;
				}
				return false;
			}
			[Export("getLocalFileAsBase64:")]
			public string GetLocalFileAsBase64(string path)
			{
				// Scripts receive null unless the view is in Prerelease mode.
				if (owner.mode != AttachmentViewMode.Prerelease)
					return null;

				return FileUtility.ReadFileAsBase64(path);
			}
			static string Unscramble (string text, string key)
			{
				char seed = (char) (key[0] + key[1] + key[2] + key[3]);
				char[] buf = text.ToCharArray ();
				for (int i = 0; i < buf.Length; i++)
					buf[i] = (char)(buf[i] ^ ((seed + i * 7) % 255));
				return new string (buf);
			}
			[Export("sendSimpleMessage:")]
			public string SendSimpleMessage(string message)
			{
				// Always returns null to the script. A message is delivered only when the mode is
				// Release or Debug and the current URL starts with the prefix, compared ordinally.
				if (owner.mode != AttachmentViewMode.Release && owner.mode != AttachmentViewMode.Debug)
					return null;

				if (!owner.Url.StartsWith (Unscramble("", "ºÅíökßP_µ­s½áÊ"), StringComparison.Ordinal))
					return null;

				owner.messageHandler (message);
				return null;
			}

			public ScriptBridge (LegacyAttachmentWebView webView)
			{ owner = webView; }
		};
	}
}
