/*
 * Hosts a WebView2 control inside a WPF ContentControl and exposes navigation, reload and release
 * through IAttachmentWebView. The constructor creates the control, picks its background from the
 * theme, wires navigation and focus handlers and starts asynchronous setup without waiting for it.
 * Setup creates a data directory and a WebView2 environment that uses it. CanGoBack and
 * CanGoForward are snapshots refreshed when a navigation starts and when it completes, and the
 * static HasAppFocus is shared by every instance.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Threading.Tasks;
using WelreLio.Core.Diagnostics;
using WelreLio.Core;
using WelreLio.Desktop;
using Microsoft.Web.WebView2.Core;

namespace WelreLio.WinApp.Platform
{
	internal class WebBrowserView : ContentControl, IAttachmentWebView
	{
		#region Properties

		/// <summary>
		/// many things seem to use the wrong keyboard focus - this is true 
		/// if the overall app should be considered to have focus
		/// </summary>
		public static bool HasAppFocus { get; private set; }

		#endregion

		#region Methods

		private static string Decode(string text, string key)
		{
			char keyToo = (char)((int)key[0] + (char)key[1] + (char)key[2] + (char)key[3]);
			char[] outp = text.ToCharArray();
			for (int i = 0; i < outp.Length; i++)
			{
				outp[i] = (char)(outp[i] ^ ((keyToo + i * 7) % 255));
			}

			return new string(outp);
		}

		#endregion

		#region Data Members

		private readonly WelreLio.Desktop.AttachmentPanel owner;

		private readonly Microsoft.Web.WebView2.Wpf.WebView2 webView;

		[UmbraPreserve]
		private readonly Action<string> handleMessage;

		/// <summary>
		/// Reload awaits this task, so a reload requested before setup finishes waits for it, and a
		/// setup failure resurfaces at that await.
		/// </summary>
		private Task initializationTask;

		#endregion

		#region Events

		public event EventHandler<EventArgs> NavigationStarted;
		/// <summary>
		/// This declaration hides the inherited FrameworkElement.Loaded event, so handlers attached
		/// through a WebBrowserView reference are raised when a navigation completes, not when the
		/// element loads.
		/// </summary>
		public event EventHandler<EventArgs> Loaded;

		#endregion

		#region Constructors

		private static readonly ILogger Logger =
		    LogManager.GetLogger(Decode("ë®¨\u0096©\u0083\u0080\u009EÙ©ocptUZ\u001EvN5b\u0012.\u0015\t\u000C\u001E\u0010áåæÎÅÅøÜÙ´", "[ÒMl÷è­Ó"));

		public WebBrowserView(WelreLio.Desktop.AttachmentPanel attachmentPanel, Action<string> messageHandler)
		{
		    owner = attachmentPanel;
		    handleMessage = messageHandler;

		    webView = new Microsoft.Web.WebView2.Wpf.WebView2();
		    Content = webView;

		    // Only the theme at construction time is used; a later theme switch does not recolor
		    // an existing view.
		    webView.DefaultBackgroundColor = WelreLio.
		                                     Desktop.
		                                     DesktopEnvironment.
		                                     IsDarkTheme
		                                         ? Color.Black
		                                         : Color.White;

		    webView.NavigationCompleted += OnNavigationCompleted;
		    webView.NavigationStarting += OnNavigationStarting;

		    // Because the flag is static, the most recent focus change on any instance decides its
		    // value.
		    webView.GotFocus += (sender, e) => {
			HasAppFocus = true;
		    };

		    webView.LostFocus += (sender, e) => {
			HasAppFocus = false;
		    };

#pragma warning disable 4014
		    initializationTask = InitializeAsync();
#pragma warning restore 4014
		}

		private async Task InitializeAsync()
		{
		    var path = WelreLio.Desktop.
		               DesktopEnvironment.
		               Paths.
		               GetDataDirectory(Decode("zM):'>\u0010", "I\u008B\u001BHà¸ü:£"));

		    // CreateDirectory does nothing if the folder already exists, so repeated construction
		    // is harmless here.
		    Directory.CreateDirectory(path);

		    // A null browser folder selects the installed WebView2 runtime, and the created
		    // directory is passed as the user data folder.
		    var env = await Microsoft.Web.WebView2.Core.CoreWebView2Environment.CreateAsync(null, path, null);
		    await webView.EnsureCoreWebView2Async(env);
		}

		#endregion

		#region Methods

		private void OnNavigationStarting(object
		                                  sender,
		                                  Microsoft.Web.WebView2.Core.CoreWebView2NavigationStartingEventArgs
		                                  e)
		{
		    // Read at start, these values still reflect history before the new navigation commits;
		    // the completion handler refreshes them.
		    CanGoBack = webView.CanGoBack;
		    CanGoForward = webView.CanGoForward;

		    NavigationStarted?.Invoke(this, e);
		}

		private void OnNavigationCompleted(object
		                                   sender,
		                                   Microsoft.Web.WebView2.Core.CoreWebView2NavigationCompletedEventArgs
		                                   e)
		{
		    CanGoBack = webView.CanGoBack;
		    CanGoForward = webView.CanGoForward;
		    Loaded?.Invoke(this, e);
		}


		#endregion

		#region IAttachmentWebView Support

		public string Url
		{
			// Returns null until the control has a source.
			get => webView.Source?.ToString();
			// new Uri throws for null or relative text; unlike Reload, this setter does not wait
			// for setup to finish.
			set => webView.Source = new Uri(value);
		}

		public void GoBack()
		{
			webView.GoBack();
		}

		public void GoForward()
		{
			webView.GoForward();
		}

		public bool CanGoBack { get; private set; }

		public bool CanGoForward { get; private set; }

		/// <summary>
		/// Being async void, any exception from the awaited setup cannot be caught by the caller.
		/// </summary>
		public async void Reload()
		{
			await initializationTask;
			webView.Reload();
		}

		#endregion

		#region IDisposable Support

		/// <summary>
		/// Disposes the hosted control; the view should not be navigated after this call.
		/// </summary>
		public void Release()
		{
			webView.Dispose();
		}

		#endregion
	}
}
