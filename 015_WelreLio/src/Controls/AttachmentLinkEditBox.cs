/*
 * Hosts a web view for a link attachment under an optional toolbar that holds back, forward and
 * reload buttons, an address entry and a draggable site icon. Set replaces any current web view
 * with one from the given factory. It wires that view's Navigated and Loaded events back to
 * RefreshButtonsState and RefreshDomainIcon on the UI thread, then navigates. OnSizeChanged gives
 * the toolbar a fixed strip at the top and the web view the remaining bounds. Dispose and each
 * later Set call go through DisposeWebView, so the widget owns one web view at a time.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using WelreLio.Core;
using WelreLio.Core.Blob;
using WelreLio.Services;
using WelreLio.Utilities;
using WelreLio.Utilities.Logging;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Controls;

public class AttachmentLinkEditBox : Canvas
{
	private const int ICON_SIZE = 20;
	
	private static readonly ILogger _logger = LogManager.GetLogger(Obfuscate("", "YÜ\u000Fj\u00AD\u008B;ößD'"));

	private static readonly string _svgBackward = Obfuscate("\u000F\n\u000C2\u0005\u001Fìâ½ÞÄÛÄÂÒ´å\u009B´\u0081\u0080\u008B\u0086ÒFy}nSB\\aS,&39-H/\u0015\u0018é§àùù", "XeYD\u0085óÍ");
	private static readonly string _svgForward = Obfuscate("ePZ\u0004?52\u000CG4\u0012\rîøüê\u008FáÂ×Ú¡¸ü\u009B\u0092\u0088\u0099\u0086\u0099v_}vLEOG\u0012\u0005%#/>\u0014\tZ\u000Bìî", "6\u00ADÇ\u0085Éß½e\u0091ÒÇL");
	private static readonly string _svgStop = Obfuscate("\"\u0015áÉàøÉÉ\u0080ñÙ°¡¥·¯È¤\u0099\u009Adob6]TBCH';\u000481\t\u000E\u0012\u0008¯Çÿóó\u008AÛÜÞ", "{V5oH\u009EG\u0088");
	private static readonly string _svgRefresh = Obfuscate("", "\u0002Ü¾.\u008B");
	
	public static readonly string BrainIdPlaceholder = Obfuscate("RAHg{opk\u000C\u0008\u000C", "");
	public static readonly string UserIdPlaceholder = Obfuscate("", "±üm~÷QÞi2ú");

	private readonly Image _visit = Image.FromResource(Obfuscate("8\u001B\u001FÃúîÿó\u008Aï×Ê«³¡¥òª\u0087\u0090\u009Fet TxGkEL^%%9>\u000C\u001D^ \u001Bç¢ãôÆ", "")).WithSize(20);

	private readonly HBox _mainContainer;
	private IAttachmentWebView _webView;
	private Widget _webViewWidget;
	private readonly CommandButton _buttonBackward, _buttonForward;
	private readonly ImageView _domainIcon;
	private readonly Canvas _domainContainer;
	private readonly TextEntry _entryUrl;

	/// <summary>
	/// Every toolbar button shares this 24x24, vertically centred look; the tooltip text is passed
	/// through Localizer.
	/// </summary>
	private static CommandButton CreateButton(string svg, string tooltip)
	{
		return new CommandButton(svg, null)
		{
			TooltipText = Localizer.GetText(tooltip, 0, false),
			WidthRequest = 24,
			HeightRequest = 24,
			VerticalPlacement = WidgetPlacement.Center
		};
	}
	
	public AttachmentLinkEditBox()
	{
		_mainContainer = new HBox
		{
			Margin = 10,
			Spacing = 0,
			BackgroundColor = ThemeColors.ToolBarBackground,
			HeightRequest = 28
		};

		_buttonBackward = CreateButton(_svgBackward, Obfuscate("D\u007F{lQLB\u0019|$/8", ""));
		_buttonBackward.MarginLeft = 2;
		_buttonBackward.Clicked += (_, _) => _webView.GoBack();
		_mainContainer.PackStart(_buttonBackward);

		_buttonForward = CreateButton(_svgForward, Obfuscate("}4\"#(\u0007\u001B^1\u0011÷ûòèÅ", ""));
		_buttonForward.Clicked += (_, _) => _webView.GoForward();
		_mainContainer.PackStart(_buttonForward);

		CommandButton refreshButton = CreateButton(_svgRefresh, Obfuscate("", "\u0014ÇÍï£bß»"));
		refreshButton.Clicked += (_, _) => _webView.Reload();
		_mainContainer.PackStart(refreshButton);
		
		HBox spacer = new HBox {BackgroundColor = ThemeColors.UrlFrame, VerticalPlacement = WidgetPlacement.Center};
		_mainContainer.PackStart(spacer, true);
			
		HBox urlContainer = new HBox{Margin = 1, BackgroundColor = ThemeColors.UrlFieldBackground};
		spacer.PackStart(urlContainer, true);

		_domainContainer = new Canvas {WidthRequest = 20, HeightRequest = 20, MarginLeft = 2, MarginTop = 2, MarginBottom = 2, MarginRight = 0};
		_domainIcon = new ImageView(_visit);
		_domainContainer.AddChild(_domainIcon);
		_domainContainer.ButtonPressed += DomainIconOnDragStarted;
		urlContainer.PackStart(_domainContainer);

		// Pressing the icon starts a drag that carries the current page URL. The press is marked
		// handled even when there is no URL yet, in which case nothing is dragged.
		void DomainIconOnDragStarted(object sender, ButtonEventArgs e)
		{
			e.Handled = true;
			if(_webView.Url == null)
				return;

			var drag = _domainContainer.CreateDragOperation();
			drag.Data.AddValue(_webView.Url);
			// The drag hotspot is the image centre; for the 20x20 default icon it is (10, 10).
			drag.SetDragImage(_domainIcon.Image, _domainIcon.Image.Width / 2, _domainIcon.Image.Height / 2);
			drag.AllowedActions = DragDropAction.All;
			drag.Start();
		}

		_entryUrl = new InputBox
		{
			ShowFrame = false,
			VerticalPlacement = WidgetPlacement.Center,
			MarginRight = 4
		};
		_entryUrl.KeyReleased += (_, k) =>
		{
			// On Enter, a string that NormalizeURL can turn into a URI is navigated to in its
			// absolute form; anything else restores the web view's current URL in the box.
			if (k.Key is Key.Return or Key.NumPadEnter)
			{
				var uri = NormalizeURL(_entryUrl.Text);
				if(uri != null)  // if it's a valid URI – go; otherwise – roll back the attempt
					_webView.Url = uri.AbsoluteUri;
				else
					_entryUrl.Text = _webView.Url;
			}
		};
		// After a 150 ms delay, the whole address is selected.
		_entryUrl.GotFocus += (_, _) => UiThread.TimedInvoke(150, () =>
		{
			_entryUrl.SelectionStart = 0;
			_entryUrl.SelectionLength = _entryUrl.Text.Length;
			return false;
		});

		const int MARGIN_RIGHT = 2;
		urlContainer.MarginRight = MARGIN_RIGHT;
		urlContainer.PackStart(_entryUrl, true);

		AddChild(_mainContainer);
	}

	protected override void Dispose(bool disposing)
	{
		DisposeWebView();
			
		base.Dispose(disposing);
	}

	/// <summary>
	/// Sums the first four key characters into k and XORs each character i with (k + 7i) % 255. For
	/// example, if the sum is 100, characters 0, 1 and 2 are XORed with 100, 107 and 114.
	/// </summary>
	private static string Obfuscate(string what, string key)
	{
		var k = (char) (key[0] + key[1] + key[2] + key[3]);
		var chars = what.ToCharArray();
		for (var i = 0; i < chars.Length; ++i)
		{
			chars[i] = (char) (chars[i] ^ (int) ((k + i * 7) % 255));
		}

		return new string(chars);
	}

	// Specifies the Attachment & the WebView to use
	public void Set(string uri, bool showImmediately, IAttachmentWebViewFactory webAttachmentHtmlViewer) 
	{
		// A string that is neither a web URI nor an existing file is converted with
		// HtmlFileNameToUri before it is shown and loaded.
		if(!LinkTool.IsWebUri(uri, false) && !File.Exists(uri))
        {
            uri = LinkTool.HtmlFileNameToUri(uri);
        }

        if (_entryUrl != null)
	        _entryUrl.Text = uri; 

        _mainContainer.Visible = showImmediately;

        _domainIcon.Image = _visit.WithSize(20);

        // Remove the old web view:
        DisposeWebView();

        // Create the new web view:
		_webView = Platform.WebViews.CreateWebView(webAttachmentHtmlViewer, null);
	
		_webViewWidget = Toolkit.CurrentEngine.WrapWidget(_webView, NativeWidgetSizing.External, true);
       	AddChild(_webViewWidget);
		
       	// The handlers read the _webView field rather than a captured local. Application.Invoke
       	// moves the work to the UI thread, and the null check skips it if DisposeWebView ran in
       	// between.
       	_webView.Navigated += (sender, args) =>
        {
        	Application.Invoke(() =>
        	{
		        if (_webView == null)
			        return;
		        
		        RefreshButtonsState();
        	}, true);
        };        

       	_webView.Loaded += (sender, args) =>
        {
        	Application.Invoke(() =>
        	{
		        if (_webView == null)
			        return;
		        
		        RefreshButtonsState();

		        if (_mainContainer.Visible)
			        RefreshDomainIcon(true);
	    	}, true);
        };	

       	// A path to an existing local file gets a fixed prefix before navigation.
       	if(File.Exists(uri))
       		uri = Obfuscate("", "ÙÅ\u009F±Ô?ê") + uri;
       	
		uri = FixBrainMapUrl(uri);
		
		// If assigning the URL throws, navigation is retried once with the HtmlFileNameToUri form,
		// but only when that form differs. Otherwise the exception is swallowed and the view stays
		// blank.
		try
        {
			_webView.Url = uri;			
        }
        catch(Exception)
        {
	        var fileNameCorrect = LinkTool.HtmlFileNameToUri(uri);
	        if (fileNameCorrect != uri)
	        {
		        uri = LinkTool.HtmlFileNameToUri(uri);
				_webView.Url = uri;
	        }
        }
        
		if (showImmediately)
			RefreshDomainIcon(true);
		
        OnSizeChanged();
	}

	/// <summary>
	/// Applies only when the URL's root domain matches one fixed domain and a user is signed in.
	/// The brain and user placeholders are then replaced by their IDs, and a brain with no Id has
	/// its placeholder removed, since Replace with null deletes matches.
	/// </summary>
	private string FixBrainMapUrl(string url)
	{
		if (LinkTool.GetRootDomain(LinkTool.GetHost(url)).Equals(Obfuscate("O*,2%?\u000C\u0002]\u0019îå", ""), StringComparison.InvariantCultureIgnoreCase) && AppSession.CurrentUser != null)
        {
			Guid? brainId = AppSession.CurrentBrain.Id;
			url = url.Replace(BrainIdPlaceholder, brainId.HasValue ? IdFormatter.ToUrlString(brainId.GetValueOrDefault()) : null);
			url = url.Replace(UserIdPlaceholder, IdFormatter.ToUrlString(((UserSession) AppSession.CurrentUser).Account.Id));
        }
        
        return url;
    }

	protected override void OnBoundsChanged()
	{
		OnSizeChanged();
	}

	/// <summary>
	/// With the toolbar visible and bounds 0..300 high, the toolbar gets 0..28 and the web view
	/// 28..300. When the toolbar is hidden, the web view gets all 300.
	/// </summary>
	public void OnSizeChanged()
	{
		Rectangle widgetBounds = Bounds;
        
		if (_mainContainer.Visible)
		{
			widgetBounds.Height = _mainContainer.HeightRequest;

			Positioner.Set(this, _mainContainer, widgetBounds);
	        
			widgetBounds.Top = widgetBounds.Bottom;
			widgetBounds.Bottom = Bounds.Bottom;
		}
		
		if(_webViewWidget != null)
			Positioner.Set(this, _webViewWidget, widgetBounds);	
	}

	public void RefreshButtonsState()
	{
		_entryUrl.Text = _webView.Url;
		_buttonBackward.Sensitive = _webView.CanGoBack;
		_buttonForward.Sensitive = _webView.CanGoForward;
	}

	/// <summary>
	/// A string that is not an absolute URI is tried once more with a fixed prefix; if both
	/// attempts fail, null is returned.
	/// </summary>
	public Uri NormalizeURL(string text)
	{
		Uri uri = null;
		if (!Uri.TryCreate(text, UriKind.Absolute, out uri))
			Uri.TryCreate(Obfuscate("", "tïÜ¬ÏvÎ\u0088\u0092@Ê§\u0094¹") + text, UriKind.Absolute, out uri);

		return uri;
	}
    
   	/// <summary>
   	/// Looks up the host of the current URL. A cached icon file that fails to load is deleted from
   	/// the blob store.
   	/// </summary>
   	public void RefreshDomainIcon(bool downloadIfMissing = true)
   	{
	    if(_webView == null)
	    	return;

	    var blobStore = Platform.Services.Get<ICoreBlobStore>();
	    string domain = LinkTool.GetHost(_webView.Url);
	    if (domain == null)
		    return;

	    string iconPath = Platform.Favicons.GetIconPath(domain);
	    if (File.Exists(iconPath))
	    {
		    if (!SetImageView(iconPath))
			    blobStore.DeleteFavicon(domain);
		    return;
	    }

	    // If there is no not-found marker, the icon is downloaded on a worker task and the method
	    // is re-run on the UI thread with downloadIfMissing false. This limits each chain to one
	    // download.
	    iconPath = Platform.Favicons.GetNotFoundMarkerPath(domain);
	    if (!File.Exists(iconPath) && downloadIfMissing)
	    {
		    TaskUtils.EnableExceptionLogging(Task.Run(() =>
		    {
			    Platform.Services.Get<IFaviconDownloader>().Download(domain, null);
			    Application.Invoke(() => RefreshDomainIcon(false), true);
		    }));
	    }
	}
	
	/// <summary>
	/// On a load failure, it logs the path and error, puts back the default icon and returns false
	/// so the caller can discard the file.
	/// </summary>
	public bool SetImageView(string path)
	{
		try
		{
			_domainIcon.Image = Platform.Images.Load(path, -1, -1).WithSize(20);
			return true;
		}
		catch (Exception e)
		{
			_logger.Warning(LogFormat.Format(Obfuscate("\u008D·µ¸\u0094\u009F\u009B\u0096o(lwhCCF\u00197/'99C\u0006\u001E\u0019\u001Bïãó»ËÄÑÐÛå·ã§ÛÈÏÔ\u00864q1", ""), new object[] {path, e.Message}), 267);
			_domainIcon.Image = _visit.WithSize(20);
			return false;
		}
	}

	/// <summary>
	/// Destroys the web view before releasing its wrapper. The wrapper is removed from the children
	/// only if it is still attached.
	/// </summary>
	public void DisposeWebView()
	{
        if(_webView != null)
        {
	        _webView.Destroy();
	        
	        _webView = null;
        }

        if (_webViewWidget != null)
        {
            if (Children.ToList().Contains(_webViewWidget))
            {
                RemoveChild(_webViewWidget);
            }
            
            _webViewWidget.Dispose();
            _webViewWidget = null;
        }
    }

	public string Url { get => _webView != null ? _webView.Url : null; }
	
	public bool IsContainerVisible { get => _mainContainer.Visible; }
}
