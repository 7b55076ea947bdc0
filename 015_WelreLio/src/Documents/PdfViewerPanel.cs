/*
 * Hosts one PDF viewer created by the application's PDF backend, with a toolbar, a hidden search
 * bar, a download progress bar and a status label stacked above it. Documents come from a local
 * path through OpenFile or from a URL through OpenUrl, which downloads into a numbered temporary
 * file and opens it when the download completes. Both first call CloseDocument, which cancels any
 * running download, closes the viewer and deletes the temporary file. A static list of open panels
 * lets CloseDocumentForFile close every panel showing a given path. The IsLoading flag switches
 * between the viewer and the progress or status area.
 */
using System;
using System.IO;
using System.Net;
using System.Collections.Generic;
using Xwt;
using WelreLio.Core;

namespace WelreLio.Documents;


public class PdfViewerPanel : VBox
{
	/// <summary>
	/// The logger name is passed through DecodeString, so the text is only readable at run time.
	/// </summary>
	static readonly WelreLio.Diagnostics.Logging.ILogger Log = WelreLio.Diagnostics.Logging.LogManager.GetLogger(DecodeString("GrDj]WT*e\u0016<\u0013\u000C\u001A\u001A\u000C\u00ADÚõþÉÏÈÃÞ°\u0081¿¤ª", "\u000BÜ\u0085¥và\u009C¬"));

	/// <summary>
	/// Screens narrower than this lose the search column on first display.
	/// </summary>
	const int MinWidthForSearchColumn = 500;
	/// <summary>
	/// Below this height a full layout with a search column switches to a compact toolbar or
	/// vertical toolbars.
	/// </summary>
	const int MinHeightForLargeLayout = 500;
	/// <summary>
	/// Splits the small-height case: below this width the toolbar becomes compact, otherwise
	/// toolbars go vertical.
	/// </summary>
	const int MinWidthForHorizontalToolbars = 1200;

	string currentFilePath;
	Widget viewerWidget;
	ProgressBar downloadProgressBar;
	PdfToolbar toolbar;
	Label statusLabel;
	/// <summary>
	/// Set only while a URL download is running; CloseDocument cancels it and clears it to null.
	/// </summary>
	System.Net.WebClient downloadClient;
	/// <summary>
	/// Holds the last download target so CloseDocument can delete it; it is not reset after
	/// deletion.
	/// </summary>
	string temporaryFilePath;
	/// <summary>
	/// Cleared by CloseDocument so a completion event arriving after cancellation does not open the
	/// file.
	/// </summary>
	bool isDownloading;

	HBox searchBar;
	WelreLio.Documents.Controls.SearchEntry searchEntry;
	ToolButton nextResultButton;
	ToolButton previousResultButton;
	ToolButton closeSearchButton;
	AppLabel resultCountLabel;
	
	public IPdfViewer Viewer {get; private set;}
	/// <summary>
	/// Every constructed panel is added here and removed again in Dispose.
	/// </summary>
	static List<PdfViewerPanel> openPanels=new List<PdfViewerPanel>();

	/// <summary>
	/// Compares paths with plain string equality and returns the panels it closed; a panel showing
	/// a URL download has a null path and never matches.
	/// </summary>
	internal static List<PdfViewerPanel> CloseDocumentForFile(string filePath)
	{
		List<PdfViewerPanel> closedPanels=new List<PdfViewerPanel>();
		foreach(PdfViewerPanel panel in openPanels)
		{
			if(panel.currentFilePath==filePath)
			{
				panel.CloseDocument();
				closedPanels.Add(panel);
			}
		}
		return closedPanels;
	}

	bool firstBoundsChange=true ; // Adjust the layout to the screen size only once
	protected override void OnBoundsChanged ()
	{
		base.OnBoundsChanged ();
		// Runs only once the panel is actually shown, so ScreenBounds reflects the real size.
		if(firstBoundsChange  && WidgetHelper.IsShown(this))
		{
			firstBoundsChange=false ;
			
			// Find out about showing the search column
			if(ScreenBounds.Width<MinWidthForSearchColumn && Viewer.ShowSearchColumn)
			{
				Viewer.ShowSearchColumn=false ;
			}
			
			// Check if small layout mode is required
			if(Viewer.ShowSearchColumn && Viewer.FullLayout)
			{
				// With width 1000 and height 450 the toolbar becomes compact; with width 1300 and
				// height 450 the toolbars turn vertical instead.
				if(ScreenBounds.Height<MinHeightForLargeLayout)
				{
					if(ScreenBounds.Width<MinWidthForHorizontalToolbars)
					{
						Viewer.CompactToolbar=true ;
					}
					else
					{
						Viewer.VerticalToolbars=true ;
					}
				}
			}
			
			toolbar.UpdateButtons();
		}
		
	}
	
	public PdfViewerPanel()
	{
		// Registering first lets CloseDocumentForFile reach the panel for its whole lifetime.
		openPanels.Add(this);
		
		viewerWidget=App.PdfBackend.CreateViewer(out IPdfViewer viewer);
		Viewer=viewer;
		// The handler reads resultCountLabel, which BuildSearchBar creates further down; it only
		// works because no results are reported before that.
		Viewer.SearchResultsChanged+=delegate{
			resultCountLabel.Text=WelreLio.UI.Localizer.Translate(DecodeString("Âóî×ÊÕÜî\u0097ª³ò®\u008B\u0085\u009Bhb}", ""), new string[]{ Viewer.SearchResultCount.ToString() });
			};
			
			switch(App.Settings.PdfLayout)
			{
				case PdfLayoutMode.Compact:
					Viewer.CompactToolbar=true ;
				break ;
				
				case PdfLayoutMode.Custom:
					Viewer.ToolbarPosition=App.Settings.PdfToolbarPosition;

				break ;

				case PdfLayoutMode.Full:
				default:
					Viewer.FullLayout=true ;
					// Reading the property back detects a viewer that refused the full layout,
					// which then falls back to the compact toolbar.
					if(! Viewer.FullLayout)
					{
						Viewer.CompactToolbar=true ;
					}
				break ;
			}

		toolbar=new PdfToolbar(ToolbarKind.PdfViewer, (IReadOnlyCollection<ToolbarItem>)null, 34)
		{
			BackgroundColor=Palette.ToolbarBackground
		} ;
		
		
		// Must run before PackStart(searchBar), which otherwise adds a null widget.
		BuildSearchBar();
	

		
		downloadProgressBar=new ProgressBar();
	

		statusLabel=new AppLabel(){
			Margin=5
		} ;
			
		PackStart (toolbar);
		PackStart (searchBar);
		PackStart (downloadProgressBar);

		PackStart (statusLabel);
		PackStart (viewerWidget,true,true);
		
		
		
		// Properties --------------------------
		IsLoading=false ;
		
		BackgroundColor=Palette.PanelBackground ;
		
		Spacing=0 ;


		

	}
	
	protected override void Dispose (bool disposing)
	{
		// Cancels downloads and removes the temporary file before the widget is torn down.
		CloseDocument();
		base.Dispose (disposing);

		openPanels.Remove(this);

	}

	/// <summary>
	/// Builds the search bar with its entry, the result navigation buttons and the result count
	/// </summary>
	void BuildSearchBar()
	{
		searchBar=new HBox(){
			Spacing=0 ,Visible=false
		} ;
		searchEntry=new WelreLio.Documents.Controls.SearchEntry(Ixlerio.EntryStyle.EntryButton.Clear,true,false,true)
		{
			MarginTop=WelreLio.UI.Platform.UsesLargeControls ? 5 : 2,
			MarginBottom=WelreLio.UI.Platform.UsesLargeControls ? 2 : 0,
			MarginLeft=5  ,
			MarginRight=2 ,
			PlaceholderText=WelreLio.UI.Localizer.Translate(DecodeString("", ""),0,false)
		} ;
		
		nextResultButton=new ToolButton(DecodeString("¨lnPkAN@\u001Bx&9:,0\u0016C=\u0016ãîõä°ëÃÇß²æ\u0081¹©\u0081\u0098Ü·dp{8mJL", ""), DecodeString("", "Ê\u001F\"Ô\u0098h×\u001B"))
		{
			MarginTop=WelreLio.UI.Platform.UsesLargeControls ? 2 : 0
		} ;
		
		previousResultButton=new ToolButton(DecodeString("KNHvI# >y\u001A\0\u001F\u0018\u000Eîø¡ßðÅÌ×Êî\u0089¡¡¹\u0090Ä¿\u0097tb};LQOG\u0016O(*", ""), DecodeString("", "Øm\"AäØö9Í\u000Co?"))
		{
			MarginTop=WelreLio.UI.Platform.UsesLargeControls ? 2 : 0
		} ;

		closeSearchButton=new ToolButton(DecodeString("", "ÞÈÅc+\u0088\u00014sOh"), DecodeString("nHZPO\u0006.8,0\u0014C0\u0014ìì", "Ó*Bß\u00945"))
		{
					MarginRight=2,
							MarginTop=WelreLio.UI.Platform.UsesLargeControls ? 2 : 0

		} ;




		

		searchEntry.KeyPressed+=delegate(object sender,KeyEventArgs e) {
			
			// Enter searches forward, like the next-result button, and Escape hides the bar; both
			// mark the key handled so the entry ignores it.
			if(e.Key==Key.Return || e.Key==Key.NumPadEnter)
			{
				Search(true);
				e.Handled=true ;
			}
			else if(e.Key==Key.Escape) // Esc
			{
				CloseSearch();
				RefreshToolbar();
				e.Handled=true ;
			}
		} ;
		
		
		resultCountLabel=new AppLabel()
		{
			MinWidth=80,
			TextAlignment=Alignment.Center
		} ;
		closeSearchButton.Clicked+=OnCloseSearchClicked;
		nextResultButton.Clicked+=OnNextResultClicked;
		previousResultButton.Clicked+=OnPreviousResultClicked;
		
		searchBar.PackStart( searchEntry,true);
		searchBar.PackStart(previousResultButton );
		searchBar.PackStart(nextResultButton );
		searchBar.PackStart(resultCountLabel );
		searchBar.PackStart(closeSearchButton );

		searchBar.HeightRequest=WelreLio.UI.Platform.UsesLargeControls ? 30 : 25 ;
		
		searchBar.MarginBottom=1 ;
		searchBar.BackgroundColor=Palette.ToolbarBackground;
	}


	public void SetSearchText(string text)
	{
		searchEntry.QueryText=text;
	}
	
	void OnPreviousResultClicked(object sender,EventArgs e)
	{
		Search(false);
	}
	void OnNextResultClicked(object sender,EventArgs e)
	{
		Search(true);
	}
	
	
	/// <summary>
	/// Starts as null, so the first non-empty query always starts a new search.
	/// </summary>
	string lastSearchQuery;
	public void Search(bool forward)
	{
		// An empty query clears the results and resets lastSearchQuery, so typing the same text
		// again restarts the search.
		if(searchEntry.QueryText.Length==0)
		{
			Viewer.ClearSearch();
			resultCountLabel.Text="";
			lastSearchQuery="" ;
		}
		else
		{
			// A changed query starts a new search before moving; an unchanged query only steps to
			// the next or previous result.
			if(lastSearchQuery != searchEntry.QueryText)
			{
				Viewer.StartSearch(searchEntry.QueryText,false);
			}
			Viewer.NavigateSearchResult(forward);
			lastSearchQuery=searchEntry.QueryText ;
		}
	}
	void OnCloseSearchClicked(object sender,EventArgs e)
	{
		CloseSearch();
		RefreshToolbar();
	}

	/// <summary>
	/// Each character is XORed with (seed + i*7) % 255, where the seed is the sum of the first four
	/// key characters. For instance, a seed of 300 makes index 2 use (300+14)%255 = 59. Applying
	/// the same key again restores the input.
	/// </summary>
	static string DecodeString(string encoded, string key)
	{
		char seed=(char)(key[0]+key[1]+key[2]+key[3]);
		char[] chars=encoded.ToCharArray();
		for(int i=0;i<chars.Length;i++)
		{
			chars[i]=(char)(chars[i]^(seed+i*7)%255);
		}
		return new string(chars);
	}

	public void CloseSearch()
	{
		Viewer.ClearSearch();
		resultCountLabel.Text="";
		lastSearchQuery="";
		searchBar.Visible=false ;
	}

	public bool SearchBarVisible // --- PROPERTY
	{
		get{
			return searchBar.Visible ;
		}
		// Hiding goes through CloseSearch so the results and the stored query are cleared too;
		// showing moves focus into the entry.
		set{
			if(! value)
			{
				CloseSearch();
			}
			else
			{
				searchBar.Visible=true ;
				searchEntry.SetFocus();
			}
			
			RefreshToolbar();
		}
	}
	/// <summary>
	/// Static, so names stay distinct across all panels for the whole process.
	/// </summary>
	static int temporaryFileCounter=1;
	static string NextTemporaryFilePath()
	{
		string path=App.Paths.GetTemporaryFilePath(DecodeString("K%*!!9N", "\u0005íZë{\u0016\u000B}<@")+temporaryFileCounter+DecodeString("Qöéò", "ã\u001Es\n\u0081Hj"));
		temporaryFileCounter++;
		return path ;
	}
	public void OpenFile(string filePath)
	{
		CloseDocument();
		
		
		bool ok_=false ;
		
		string error_="";
			
		// A missing file never reaches the viewer and shows a translated message instead.
		if(System.IO.File.Exists(filePath))
		{
			try
			{
				
				Viewer.Open(filePath);
				currentFilePath=filePath ;
				IsLoading=false ;
				
				
				

				RefreshToolbar();
				
				ok_=true ;
			}
			catch(Exception exception)
			{
				error_= exception.Message ;
			}
			
		}
		else
		{
			error_= WelreLio.UI.Localizer.Translate(DecodeString("Æó§ÎÙ£¼ÍºÍ½¼Ñ±¾ÎÉË£À¡Å¹Ì³§²«Á", ""),0,false);
		}
		
		if(! ok_)
		{
			// Shows the status area in place of the viewer, then hides the progress bar so only
			// the error text remains.
			IsLoading=true ;
			downloadProgressBar.Visible=false;
			statusLabel.Text=error_ ;
			Log.Error(WelreLio.Diagnostics.Logging.LogMessage.Format(DecodeString(":ôÿûé\u0082ÅßÖÚ¬¢´ú±¬©Ö\u009Bl`v:", "\u0019so\u0083åw\u0017Åp0ÏKw") + filePath + DecodeString("+(9", "") + error_),261);
		}
	}
	

	
	
	public void RefreshToolbar()
	{
		toolbar.UpdateButtons();
	}
	/// <summary>
	/// Shows the download progress and status instead of the document
	/// </summary>
	bool IsLoading
	{
		get{
			return downloadProgressBar.Visible;
		}
		set{
			downloadProgressBar.Visible=value ;
			statusLabel.Visible=value ;

			viewerWidget.Visible=! value ;
		}
	}



	public void OpenUrl(string url)
	{
		this.CloseDocument();
		
		// Resets the progress display left over from a previous download before the new one
		// starts.
		downloadProgressBar.Fraction=0;

		statusLabel.Text="";
		IsLoading=true ;
		
		System.Net.WebClient client= new  WebClient();

		client.DownloadProgressChanged+=delegate(object sender,DownloadProgressChangedEventArgs e) {
				// ProgressPercentage runs from 0 to 100, so 45 becomes a fraction of 0.45.
				downloadProgressBar.Fraction=e.ProgressPercentage/100.0;
		} ;
		
		string localFilePath = NextTemporaryFilePath();
		
		client.DownloadFileCompleted+=delegate(object sender,System.ComponentModel.AsyncCompletedEventArgs e) {
			try
			{
				// A download that CloseDocument cancelled lands here, and the handler only
				// restores the viewer's visibility.
				if(! isDownloading)
				{
					IsLoading=false ;
					return;
				}
	
				if(! e.Cancelled)
				{
					Viewer.Open(localFilePath);
					IsLoading=false ;
				}
			}
			catch(Exception exception)
			{
				downloadProgressBar.Visible=false;
				
				// A missing or zero-length file selects the generic message; a file with content
				// reports the exception text.
				bool tryopenlocalfile_=System.IO.File.Exists(localFilePath);

				if(tryopenlocalfile_)
				{
					System.IO.FileInfo file=new System.IO.FileInfo(localFilePath);

					if(file.Length==0)
					{
						tryopenlocalfile_=false ;
					}
				}
				
				if(tryopenlocalfile_)
				{
					statusLabel.Text=  WelreLio.UI.Localizer.Translate(DecodeString("ÊäïËÙ\u009Cé²¨¬¹¹\u008E¦\u009E\u0099dn`rLGL", ""), new string[]{ exception.Message });
				}
				else
				{
					statusLabel.Text= WelreLio.UI.Localizer.Translate(DecodeString("çÛÂØÌë\u008A²³\u008D\u008D\u008B¢\u0092AcdtMGNRm -", ""), 0, false);
				}
				
				Log.Error(WelreLio.Diagnostics.Logging.LogMessage.Format(string.Concat(DecodeString("ÆòòýïÒÄÛÕâ¾¸¾²\u0080Ì\u009F\u0095cmyyy\u0005H\\M/$ 79\u0001\u000FR)ÄÁ®óõÏÏ\u0091", ""), url, DecodeString("¾«", ""), $"{exception}")),318);

			}
					

		} ;
		
		// The call returns at once, so the fields below are set before the completion event is
		// handled.
		client.DownloadFileAsync(new Uri(url),localFilePath);
		isDownloading=true;
		temporaryFilePath=localFilePath ;
		downloadClient=client ;

	}
	

	public void CloseDocument()
	{
		
		if(downloadClient!=null)
		{
			// Cancelling first and clearing isDownloading makes a late completion event take the
			// early-return path.
			downloadClient.CancelAsync();
			downloadClient.Dispose();
			isDownloading=false ;
			downloadClient=null ;
		}
		
		
		// The viewer is closed through the application thread, since this method is also reached
		// from event handlers and Dispose.
		Application.ExecuteOnApplicationThread(delegate() {
			Viewer.Close();
		},false);
		
		currentFilePath=null ;
		
		// Delete temporary local file
		if(temporaryFilePath!=null && System.IO.File.Exists(temporaryFilePath))
		{
			try
			{
				// A failed delete is only logged, so closing still succeeds.
				System.IO.File.Delete(temporaryFilePath);
			}
			catch(Exception)
			{
				Log.Warning(WelreLio.Diagnostics.Logging.LogMessage.Format(DecodeString("", "Vbå\n¡*") + temporaryFilePath + DecodeString("5\f$Êû½òÜî£¼ÔÆ×» 7<18(.«û»ÝèÌ°÷", "Æ²:\nhw{¨?w@")),345) ;
			}
		}
			
	}
}
