/*
 * A document viewer panel that stacks a status bar, a hidden search bar, a download progress bar
 * with a status label, and a native viewer widget, and drives the viewer object stored in
 * _xx___xxx__xx____x_x_x_x. A document is opened either from a local path or by downloading a URL
 * to a numbered temporary file and loading that file when the download completes. Every loading
 * path first calls __x_x_x__xxx__x_x_x___xx, which cancels any running download, unloads the
 * document and deletes the last downloaded file. A static list of open instances lets the static
 * overload close every viewer showing a given path.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.ComponentModel;
using System.IO;
using Ixlerio;
using Little;
using WelreLio.__x__x_xx_xx_xx___x__x_;
using WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__;
using Xwt;
using WelreLio._xx__xx__x_x_x___x__xxx_;

namespace WelreLio._x_x_x_________xx_____x
{
	public class _xx_x__x_x_x___xx_x__x_x:VBox
	{
		private string loadedFilePath;

		private Widget viewerWidget;

		private ProgressBar downloadProgressBar;
		private _xxxx_x__xx_____x_x____x statusBar; // status color bar
		private Label downloadStatusLabel; // File Download Progress bar text

		private WebClient downloadClient;
		private string downloadedFilePath;
		private bool isDownloadActive;
		private string lastSearchText;

		public IPdfViewer _xx___xxx__xx____x_x_x_x {get;private set;}

		internal static List<_xx_x__x_x_x___xx_x__x_x> __x_x_x__xxx__x_x_x___xx(string filePath)
		{
			// Walks the registry of open viewers and closes each one whose loaded path equals
			// filePath by string equality, so a null argument matches every viewer that has
			// nothing loaded. The instance close method does not touch openViewers, so the foreach
			// is not disturbed while it runs.
			var closedViewers = new List<_xx_x__x_x_x___xx_x__x_x>();
			foreach(var viewer in openViewers)
			{
				if(viewer.loadedFilePath==filePath)
				{
					viewer.__x_x_x__xxx__x_x_x___xx();
					closedViewers.Add(viewer);
				}
			}
			return closedViewers;
		}
		protected override void OnBoundsChanged()
		{
			base.OnBoundsChanged();
			// The first-bounds flag is cleared only after the helper check passes, so the auto-fit
			// block runs once, on the first bounds change for which that check succeeds.
			if(isFirstBoundsChange
				&& _xx_x_xxx___xx____xx._______xxx__x___x___xxx_(this))
			{
				isFirstBoundsChange=false; // Executing only the first time

				// Auto-Fit
				if(ScreenBounds.Width<500 && _xx___xxx__xx____x_x_x_x.______xxx_xxx___x___xx)
				{
					_xx___xxx__xx____x_x_x_x.______xxx_xxx___x___xx=false;
				}
				if(_xx___xxx__xx____x_x_x_x.______xxx_xxx___x___xx && _xx___xxx__xx____x_x_x_x._xxxxx___xx_xxxx__xx_)
				{
					if(ScreenBounds.Height<500)
					{
					    if(ScreenBounds.Width<1200)
					    {
						    _xx___xxx__xx____x_x_x_x._xxx__x__xxxx_x_x_x___x=true;
					    }
					    else
					    {
						    _xx___xxx__xx____x_x_x_x._x_xxxxx_xx__xx_x___xxx_=true;
					    }
					}
				}
				statusBar._x_x__x__xxxx_x__xxx();
		   }
		}
		const int MinAutoFitWidth=500;
		const int MinAutoFitHeight=500;
		const int WideScreenWidth=1200;

		static string DecodeString(string text, string key)
		{
			// The seed is the sum of the key's first four characters, truncated to a char;
			// character i is then XORed with (seed + 7*i) % 255. Example: with a seed of 10, index
			// 2 is XORed with 24. The same call reverses itself, since XOR with the same mask is
			// its own inverse.
			char seed=(char)(key[0]+key[1]+key[2]+key[3]);var chars=text.ToCharArray();for(int index=0;index<chars.Length;index++)chars[index]=(char)(chars[index]^((seed + index*7) % 255));return new string(chars);

		}
		public _xx_x__x_x_x___xx_x__x_x()
		{
			// Registering in openViewers here, with removal in Dispose, is what allows the static
			// close-by-path to reach this instance.
			openViewers.Add(this);
			viewerWidget=__x_xxx_xx_x_xxxxxxxx_.NativeUtilities.____xx___xx__xx_x___x_x_(out var pdfViewer);
			_xx___xxx__xx____x_x_x_x=pdfViewer;
			// Each time the viewer raises this event, the match-count label is rebuilt from a
			// formatted text and the viewer's current count.
			_xx___xxx__xx____x_x_x_x.____x_xxxxxxxxxx_x_x+=delegate
			{
				matchCountLabel.Text=_____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(DecodeString("ª\u008B\u0086\u008Felw7pCH\u001Bq\">20:\u0015","\tjñ\u0082~¹ãU¨\u0096\u0007Ï¯\u0093zéÀ"), _xx___xxx__xx____x_x_x_x._____x_x_x___x_xxx__x_.ToString() ?? "");
			};
			switch(__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xxxx_xx_xx____x_xx_x_)
			{
				case _xxx_xxxx___x_______._xxxxx_x__xx_____x__xx:
					_xx___xxx__xx____x_x_x_x._xxx__x__xxxx_x_x_x___x=true;
					break;
				case _xxx_xxxx___x_______.__xx_x____x________x__:
					_xx___xxx__xx____x_x_x_x.__x_x_xxxxx___xxxx___xx_=__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.___x__xxxxxx_xxx___x_xx_;
					break;
				default:
				// Unknown setting values fall through to this case because default shares its
				// body.
				case _xxx_xxxx___x_______._x_x___xxx_x_xx_x_x__xxx:
					_xx___xxx__xx____x_x_x_x._xxxxx___xx_xxxx__xx_=true;
					if(!_xx___xxx__xx____x_x_x_x._xxxxx___xx_xxxx__xx_)
						_xx___xxx__xx____x_x_x_x._xxx__x__xxxx_x_x_x___x=true;
					break;
			}

			statusBar=new _xxxx_x__xx_____x_x____x(__xxx___x_x_xxxxxxx_x_x_._x_x__xx_xx___xx_x___, (IReadOnlyCollection<__x_xxxx__xx________x__x>)null, 34)
				{
					BackgroundColor=_xxx__xx__x_xxxxxxxx_x__.__x_____x__xxxx__x____x
				};

			BuildSearchBar();

			downloadProgressBar=new ProgressBar();
			downloadStatusLabel=new __xx_xx___xx_xx__xx___{Margin=5};

			// Widgets are packed top to bottom in this order, and only the viewer widget expands
			// and fills the remaining space.
			PackStart(statusBar);
			PackStart(searchBar);
			PackStart(downloadProgressBar);
			PackStart(downloadStatusLabel);
			PackStart(viewerWidget,true,true);
			
			// Starts in document mode: the progress bar and its label are hidden and the viewer
			// widget is shown.
			IsDownloadViewActive=false;
			BackgroundColor=_xxx__xx__x_xxxxxxxx_x__.__xxxx__xxxxxxxxx__x_x__;
			Spacing=0;
		}

		protected override void Dispose(bool disposing)
		{
			// Closing first cancels the download and deletes the temporary file while the widgets
			// still exist; only then is the instance removed from the registry.
			__x_x_x__xxx__x_x_x___xx();
			base.Dispose(disposing);
			openViewers.Remove(this);
		}

		HBox searchBar;
		WelreLio._x_x_x_________xx_____x._x_____x__xxxxx_x___x.__x__xxxx__xxxxx___x___ searchEntry;
		_______xx__xx_xx____xx_x searchNextButton, searchPreviousButton, closeSearchButton;
		__xx_xx___xx_xx__xx___ matchCountLabel;
		bool isFirstBoundsChange=true;
		private void BuildSearchBar()
		{
			searchBar=new HBox{Spacing=0,Visible=false};

			searchEntry=new WelreLio._x_x_x_________xx_____x._x_____x__xxxxx_x___x.__x__xxxx__xxxxx___x___((Ixlerio._x_xx__xxxx_x__x__x___.__x___xxxx__xxxx_x___x_)1, true, false, true)
				{
					MarginTop=_x_x___x_x_xx_xx_x_xx__x.IsMacOS ? 5 : 2,
					MarginBottom=_x_x___x_x_xx_xx_x_xx__x.IsMacOS ? 2 : 0,
					MarginLeft=5,
					MarginRight=2,
					_xx_x__x_xx_xxx__xx_xx__=_____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(DecodeString("}U5-<\u00139\r\u001F\u001D\u000B®Áçûø",""),0,false),
				};
			searchNextButton=new _______xx__xx_xx____xx_x(DecodeString("\a «\u00AD\u008F1c\x0012? S$S5)",""), DecodeString("D>><8yEPWN{[$",""))
			{
				MarginTop=_x_x___x_x_xx_xx_x_xx__x.IsMacOS ? 2 : 0,
			};
			searchPreviousButton=new _______xx__xx_xx____xx_x(DecodeString("¬hbLg}JD\u001F|Z5& 4\u0012G9\u001A\u001Fâéà´ïÇÛÓÎê\u0085½\u00AD\u0085\u0094À¥\u008Ea}<iN@",""),DecodeString("'\u001F\u0003\u001BöÉ÷óÕÇÝ\u0098í¶®¤","ï\u00A0Ýú\u0004\u008B¤±ËY"))
			{
				MarginTop=_x_x___x_x_xx_xx_x_xx__x.IsMacOS ? 2 : 0,
			};
			closeSearchButton=new _______xx__xx_xx____xx_x(DecodeString("¦\u009Aç¼\u0086%","ü¶ÎÉè¿\u0086¿"),DecodeString("","NZ\u009D\r\u0088p*dFW6°\u008C"))
			{
				MarginRight=2,
				MarginTop=_x_x___x_x_xx_xx_x_xx__x.IsMacOS ? 2 : 0,
			};
			// Enter searches forward and Escape closes the search bar. Setting Handled stops the
			// key from being processed further.
			searchEntry.KeyPressed+=delegate (object sender, KeyEventArgs keyArgs)
			{
				if(keyArgs.Key==Key.Return || keyArgs.Key==Key.NumPadEnter)
				{
					__x_x__x__xxx__x_xx__xx_(true);
					keyArgs.Handled=true;
				}
				else if(keyArgs.Key==Key.Escape)
				{
					_xx_x__xxx___x__xx___x__();
					__x__x___xx_xx__x_x_x_xx();
					keyArgs.Handled=true;
				}
			};
			matchCountLabel=new __xx_xx___xx_xx__xx___{MinWidth=80,TextAlignment=Alignment.Center};

			closeSearchButton._x_xx_xx_xxx____x_x_xx+=OnCloseSearchClicked;
			searchNextButton._x_xx_xx_xxx____x_x_xx+=OnSearchNextClicked;
			searchPreviousButton._x_xx_xx_xxx____x_x_xx+=OnSearchPreviousClicked;

			searchBar.PackStart(searchEntry,true);
			searchBar.PackStart(searchPreviousButton);
			searchBar.PackStart(searchNextButton);
			searchBar.PackStart(matchCountLabel);
			searchBar.PackStart(closeSearchButton);

			searchBar.HeightRequest=_x_x___x_x_xx_xx_x_xx__x.IsMacOS ? 30 : 25;
			searchBar.MarginBottom=1;
			searchBar.BackgroundColor=_xxx__xx__x_xxxxxxxx_x__.__x_____x__xxxx__x____x;
		}
		public void _xx_x__xx___x_xxx_xxx__x(string searchText){
		    searchEntry.SearchText=searchText;
		}
		private void OnSearchPreviousClicked(object sender, EventArgs e){__x_x__x__xxx__x_xx__xx_(false);}
		private void OnSearchNextClicked(object sender, EventArgs e){__x_x__x__xxx__x_xx__xx_(true);}
		public void __x_x__x__xxx__x_xx__xx_(bool forward)
		{ 
		    // Empty text clears the viewer's highlights and resets lastSearchText, so typing the
		    // same text again later starts a fresh search.
		    if(searchEntry.SearchText.Length==0){
	    		_xx___xxx__xx____x_x_x_x.___x__xx___xx_xxxxxx_xxx();
	    		matchCountLabel.Text="";
				lastSearchText = "";
				return;
			}
			// A new search is issued only when the text has changed since the last call; repeated
			// presses with the same text only step to the next or previous match.
			if(lastSearchText!=searchEntry.SearchText)
			{
				_xx___xxx__xx____x_x_x_x._xxx_x_x_____xxxx_xx__x(searchEntry.SearchText, false);
			}
			_xx___xxx__xx____x_x_x_x._xxx_x_x_xxxxx_xx_x____x(forward);
			lastSearchText=searchEntry.SearchText;	    		
		}
		private void OnCloseSearchClicked(object sender, EventArgs e){
			_xx_x__xxx___x__xx___x__();
			__x__x___xx_xx__x_x_x_xx();
		}
		public void _xx_x__xxx___x__xx___x__()
		{
			_xx___xxx__xx____x_x_x_x.___x__xx___xx_xxxxxx_xxx();
			matchCountLabel.Text="";
			// Resetting the remembered text forces the next search to be issued again instead of
			// just stepping.
			lastSearchText="";
			searchBar.Visible=false;
		}
		public bool  _xxx_x_xxx______x_x__xxx {
			get{
				return searchBar.Visible;
			}
			set{
				// Hiding goes through the full close so that highlights and the match count are
				// cleared as well; showing also moves focus to the entry. Either way the status
				// bar is refreshed.
				if(value==false)
				{
					_xx_x__xxx___x__xx___x__();
				}
				else
				{
					searchBar.Visible=true;
					searchEntry.SetFocus();
				}
				__x__x___xx_xx__x_x_x_xx();
			}
		}

		private static string CreateTempFilePath()
		{
			// The static counter starts at 1 and rises on each call, so every temporary path built
			// in one process gets a different number.
			var tempFilePath = __x_xxx_xx_x_xxxxxxxx_.__x_xx____xx_xx_____x__x.___x_x__x____x_x_xx___xx(
                    DecodeString("UKXS7/|","1en\"+ÁmÙ")+
                    $"{tempFileCounter}"+
                    DecodeString("Á\u0086\u0099c",""));
			tempFileCounter++;
			return tempFilePath;
		}
		public void ___x__xxx___xxxx__x__x_x(string filePath)
		{
            // Closing first unloads any current document and removes a previously downloaded
            // temporary file before the new load.
            __x_x_x__xxx__x_x_x___xx();
			bool loaded=false;
			string errorMessage=null;
			if(File.Exists(filePath))
			{
				try {
					_xx___xxx__xx____x_x_x_x.__x_x__xx__xxxxxxxxx____(filePath);
					loadedFilePath=filePath;
					IsDownloadViewActive=false;
					__x__x___xx_xx__x_x_x_xx();
					loaded=true;
				} catch (Exception ex) {
					errorMessage=ex.Message;
				}
			}
			else
				errorMessage=_____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(DecodeString("5\u0005\u000Cêþ½ÊÅÎìÙÈ¨¯\u009C¶\u0094¥\u008B³\u0093qev","L\u0093Ø·Ê_\u0088Ï*×"),0,false);

	    	// On a missing file or a load exception, the download area is reused to show the
	    	// error: the progress bar is hidden and only the label shows the message, which is
	    	// also logged with the path.
	    	if(!loaded)
			{
				IsDownloadViewActive=true;
				downloadProgressBar.Visible=false;
				downloadStatusLabel.Text=errorMessage;
				logger.__xxx_x_xx__xxxxxx_(_xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(DecodeString("","ßJVUGÇ=ã")+filePath+DecodeString("|YJ","ngÇ¾¼ýÃíÚ\u000B|")+errorMessage));
			}
		}
		public void __x__x___xx_xx__x_x_x_xx()
		{
			statusBar._x_x__x__xxxx_x__xxx();
		}
		/// <summary>
		/// True means download mode, with the progress bar and label shown in place of the viewer
		/// widget; the getter reads only the progress bar's visibility.
		/// </summary>
		bool  IsDownloadViewActive {
			get{
				return downloadProgressBar.Visible;
			}
			set{
	    		downloadProgressBar.Visible=value;
				downloadStatusLabel.Visible=value;
				viewerWidget.Visible=!value;
			}
		}
		public void ___x_xxxx_x______x_x(string url)
		{
			__x_x_x__xxx__x_x_x___xx();
			downloadProgressBar.Fraction=0;
			downloadStatusLabel.Text = "";
			IsDownloadViewActive = true;

			string tempFilePath = CreateTempFilePath();
			WebClient webClient=new WebClient();
			webClient.DownloadProgressChanged+=delegate(object s,DownloadProgressChangedEventArgs progressArgs)
			{
				// ProgressPercentage runs from 0 to 100, so for example 45 becomes a fraction of
				// 0.45.
				downloadProgressBar.Fraction=progressArgs.ProgressPercentage/100.0;
			};
			webClient.DownloadFileCompleted+=delegate(object s, AsyncCompletedEventArgs completedArgs)
			{
				try {
					// isDownloadActive is cleared by the close method, so a download that was
					// stopped only restores document mode and loads nothing.
					if (!isDownloadActive)
					{
						IsDownloadViewActive=false;
						return;
					}
					if(!completedArgs.Cancelled)
						_xx___xxx__xx____x_x_x_x.__x_x__xx__xxxxxxxxx____(tempFilePath);
					IsDownloadViewActive=false;
				} catch(Exception ex) {
					downloadProgressBar.Visible=false;
					// A temporary file that exists but has zero length counts as not downloaded,
					// which selects the second message instead of the one that includes the
					// exception text.
					bool fileDownloaded=File.Exists(tempFilePath);
					if(fileDownloaded && new FileInfo(tempFilePath).Length==0)
						fileDownloaded=false;
					if(fileDownloaded)
						downloadStatusLabel.Text=_____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(DecodeString("ÃÿæôÐ\u0087àÅÑ§\u00A0¶·\u00AD\u0087\u008E\u0092\u0094kkC~G","\u008FTaA(ï\u001F±"),ex.Message);
					else
						downloadStatusLabel.Text=_____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(DecodeString("OcjpT\u0003rZ+%53\n\n(\u001C\rïäà÷ùôÏÔ","[\u009B!ñ"),0,false);

	    			logger.__xxx_x_xx__xxxxxx_(_xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(DecodeString("ÄðìóíÐÂÝ×à°¦¼°\u0086Ê\u009D\u0097acg{{\u0003N^OQ*\"5?\u0007\rP':Ã¬õóÍÍ\u008F","MZ¶#")+url+DecodeString("56","")+$"{ex}"));
				}
			};
			webClient.DownloadFileAsync(new Uri(url), tempFilePath);

			// These fields let the close method cancel this client and delete its temporary file
			// later.
			isDownloadActive = true;
			downloadedFilePath = tempFilePath;
			downloadClient = webClient;
		}


		public void __x_x_x__xxx__x_x_x___xx()// stops a running download and unloads the document
		{
			if (downloadClient != null)
			{
				// The flag is cleared together with cancelling, so the completion handler that
				// follows returns without loading.
				downloadClient.CancelAsync();
				downloadClient.Dispose();
				isDownloadActive = false;
				downloadClient = null;
			}

			// Unloading the document is done on the application thread, so it can be requested
			// from any thread.
			Xwt.Application.ExecuteOnApplicationThread(delegate {
				_xx___xxx__xx____x_x_x_x._x_x_x___xx__xxxxxxxxx_x();
			}, false);
			loadedFilePath = null;

			// downloadedFilePath is never reset, so later calls try to delete it again only while
			// the file still exists. A failed delete is logged and not rethrown.
			if (downloadedFilePath != null && File.Exists(downloadedFilePath))
				try
				{
					File.Delete(downloadedFilePath);
				}
				catch (Exception)
				{
					logger._x_______xx_____x___xx(_xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(DecodeString("u[($*2}\u0010\u0004R\u001Dåëëáù\u0083ØÔÕÐ²¨ô\u008B¦¯Ð\u0083\u009Bk}4}KEU\u0017","IÝ®]Ë4Mý\u001F\u009Eò")+downloadedFilePath+DecodeString("\u0095â\u008F¹»»Å\u009B\u009A\u0096n)rr>AI__5-+v2\nK\0\u001Cóóïçè\u008D","Ql\u00A0]Ä×f\u0006m")));
				}
		}

		private static readonly ILogger logger = _x__xx_xx_x_xx___x_x_x_.GetLogger(DecodeString("","\u0083á?\u0016ÍÑ¨"));
		private static int tempFileCounter = 1;
		/// <summary>
		/// Shared by all instances; entries are added in the constructor and removed in Dispose.
		/// </summary>
		private static List<_xx_x__x_x_x___xx_x__x_x> openViewers = new List<_xx_x__x_x_x___xx_x__x_x>();
	}
}
