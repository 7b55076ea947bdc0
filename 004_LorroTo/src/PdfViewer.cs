/*
 * Shows a PDF in a PdfView with an optional thumbnail strip on the left, and runs text search
 * through a PdfFindDelegate that gathers every match into one selection. LoadDocument closes any
 * previous document, wires a new delegate to the document and the view, and applies the thumbnail
 * preference; CloseDocument detaches and disposes both. Search starts an asynchronous find whose
 * matches arrive through MatchFound, and the handler updates the view's selection on the
 * application thread before raising SelectedMatchChanged. FindNext then steps between the pages
 * that hold matches, wrapping at either end.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using AppKit;
using CoreGraphics;
using Foundation;
using PdfKit;
using StageContracts;
using Xwt;

namespace LorroTo
{
	partial class PdfPreviewView : NSView, IPdfViewer
	{
		PdfView _View;
		PdfThumbnailView _ThumbView;
		PdfDocument _Document;
		
		PdfFindDelegate _Delegate;

		/// <summary>
		/// This starts true, so the strip is laid out until LoadDocument applies the preference.
		/// </summary>
		bool _RightPane = true;

		public PdfPreviewView ()
			:base()
		{
			_View = new PdfView();
			_View.AutoScales = true;
			_View.DisplaysPageBreaks = true;
			this.AddSubview(_View);
			_ThumbView = new PdfThumbnailView();
			_ThumbView.PdfView =_View;
			// A single column keeps the thumbnails in one vertical strip.
			_ThumbView.MaximumNumberOfColumns = 1;
			this.AddSubview(_ThumbView);
		}

		public override void SetFrameSize (CGSize newSize)
		{
			base.SetFrameSize (newSize);
			if (_RightPane == true) 
			{
				// For a 1000-wide view, the thumbnails take 0–200 and the pages take 200–1000,
				// with each thumbnail 200 wide and about 258.8 tall.
				_View.Frame = new CoreGraphics.CGRect (Frame.Width * 0.2f, 0, Frame.Width*0.8f, Frame.Height);
				_ThumbView.Frame = new CGRect (0, 0, Frame.Width*0.2f, Frame.Height);
				_ThumbView.ThumbnailSize = new CGSize (Frame.Width * 0.2f, (Frame.Width*0.2f) * 1.2941177f);
			}
			else
			{
				// The thumbnail frame is left unchanged here; ThumbnailsVisible hides that view.
				_View.Frame = new CoreGraphics.CGRect (0, 0, Frame.Width, Frame.Height);
			}
		}

		public void LoadDocument (String url)
		{
			// Any earlier document and delegate are released before new ones replace them.
			CloseDocument();
			// The string is taken as a file path that does not name a directory.
			var nsurl = new NSUrl (url, false);
			_Document = new PdfDocument (nsurl);
			_Delegate = new PdfFindDelegate (_Document);
			_Delegate.MatchFound += (sender, e) => 
			{
				// Each match re-applies the whole accumulated selection to the view on the
				// application thread.
				Application.ExecuteOnApplicationThread(()=>
				{
					_View.SetCurrentSelection (_Delegate.Selection, animate: false);
					SelectedMatchChanged?.Invoke (this, null);
				}, true);
			};


			_Document.Delegate = _Delegate;
			_View.Document = _Document;
			_View.Hidden = false;

			ThumbnailsVisible = WelreLio.App.Preferences.ShowPdfThumbnails;

			// Returning false makes this page jump run only once, 50 ms after loading.
			Application.TimeoutInvoke (50, () => {
				_View.GoToNextPage (this);
				_View.GoToFirstPage (this);
				return false;
			});
		}

		public void CloseDocument ()
		{
			// The view is detached first so that it holds no document while that document is
			// disposed.
			_View.Document = null;
			_Delegate?.Dispose ();
			_Delegate = null;

			_Document?.Dispose ();
			_Document = null;
		}

		public bool ActualSize {
			// Only true has an effect, setting scale 1 and turning off auto-scaling; false is
			// ignored.
			get => _View.ScaleFactor == 1.0;
			set
			{
				if (value)
				{
					_View.ScaleFactor = 1.0f;
					_View.AutoScales = false;
				}
			}
		}

		public float ScaleFactor {
			get => (float)_View.ScaleFactor;
			set
			{
				_View.ScaleFactor = value;
				// Auto-scaling is turned off so that the explicit scale is kept.
				_View.AutoScales = false;
			}
		}

		public bool IsEditable {
			get { return false; }
			set
			{
			}
		}

		private static string Decrypt(String encryptedText, String password) 
		{
			char key = (char)(password[0] + password[1] + password[2] + password[3]);
			char[] array = encryptedText.ToCharArray();
			for(int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i]^(key+i*7)%255);
			}
			return new string(array);
		}

		public bool AutoScaling {
			get { return _View.AutoScales; }
			set 
			{ 
				_View.AutoScales = value; 
			}
		}

		public event EventHandler SelectedMatchChanged;	

		public bool ThumbnailsVisible 
		{ 
			get
			{
				return _RightPane;
			}
			set
			{
				// Unchanged values return early; otherwise the layout is recomputed at the current
				// size.
				if(_RightPane == value)return;
				_RightPane = value;
				if(_RightPane == true)
				{
					_ThumbView.Hidden = false;
				}
				else
				{
					_ThumbView.Hidden = true;
				}
				this.SetFrameSize(new CGSize(this.Frame.Width,this.Frame.Height));
			} 
		}

		public void ZoomIn ()
		{
			// Each step multiplies by 1.3, so 1.0 becomes 1.3 and then 1.69; ZoomOut divides by
			// the same factor.
			_View.ScaleFactor *= 1.300000f;
		}

		public void ZoomOut ()
		{
			_View.ScaleFactor /= 1.300000f;
		}

		public void RotateRight ()
		{
			// Only the current page turns, in 90-degree steps.
			_View.CurrentPage.Rotation += 90;
		}

		public void RotateLeft ()
		{
			_View.CurrentPage.Rotation -= 90;
		}

		public void Print2 ()
		{
			_View.Print(this);
		}

		public int MatchCount => _Delegate.MatchCount;
		public int CurrentMatchIndex => -1;
		public string SelectedText
		{
			get
			{
				return _View.CurrentSelection?.Text;
			}
		}



		public void Search(String search, bool wholeWord)
		{
			// The flag chooses case sensitivity: true searches case-sensitively and false
			// case-insensitively.
			_Document.FindAsync(search, wholeWord ? NSStringCompareOptions.None : NSStringCompareOptions.CaseInsensitiveSearch);
		}

		public void FindNext(bool forward)
		{
			// Without any match pages there is nothing to step to.
			if (_Delegate.Selection.Pages.Length == 0)return;
			_View.SetCurrentSelection(_Delegate.Selection, animate: false);
			// The match page indices are sorted, and the current page is located among them. For
			// match pages [2,5,9], current page 5 gives position 1 (next 9, previous 2). Current
			// page 4 gives position 0.5 (next 5, previous 2). A page past all matches leaves
			// position at -1, which gives next 2 and wraps previous to 9.
			var index = _Document.GetPageIndex(_View.CurrentPage);
			var pages = _Delegate.Selection.Pages;
			var ints = new List<int>();
			foreach(var p in pages)
			{
				ints.Add((int)_Document.GetPageIndex(p));
			}
			ints.Sort();
			float position = -1;
			int itemIndex = 0;
			foreach(var item in ints)
			{
				if (item == index)
				{
					position = itemIndex;
					break;
				}
				else if (item > index)
				{
					position = itemIndex - 0.5f;
					break;
				}
				itemIndex++;
			}
			int indexNext;
			int indexPrev;
			if(position % 1 != 0)
			{
				indexNext = (int)(position + 0.5f);
				indexPrev = (int)(position - 0.5f);
			}
			else
			{
				indexNext = (int)position + 1;
				indexPrev = (int)position - 1;
			}

			if(indexNext >= ints.Count)
			{
				indexNext = 0;
			}
			if(indexPrev < 0)
			{
				indexPrev = ints.Count - 1;
			}
			var indexResult = forward ? indexNext : indexPrev;
			var result = ints[indexResult];

			_View.GoToPage (_Document.GetPage(result));
		}
		public void ClearFind()
		{
			// The pending find is cancelled and the collected matches are emptied, so the next
			// Search starts fresh.
			_Document.CancelFind ();
			_Delegate.Reset();
			_View.ClearSelection();
		}

		static readonly WelreLio.Sys.Logging.ILogger mLogger = WelreLio.Sys.Logging.LogManager.GetLogger (Decrypt("", "Ú9w6(j®¾"));
	}

	/// <summary>
	/// A class that implements the PDF document's delegate and collects the find matches.
	/// </summary>
	public class PdfFindDelegate : PdfDocumentDelegate
	{
		private PdfDocument _Document;
		public PdfSelection Selection { get; private set;}

		public int MatchCount { get; private set;}

		public event EventHandler MatchFound;

		public PdfFindDelegate(PdfDocument document)
		{
			_Document = document;
		}

		/// <summary>
		/// Every new find starts from an empty selection and a zero count.
		/// </summary>
		public override void DidBeginDocumentFind (NSNotification notification)
		{
			Selection = new PdfSelection(_Document);
			MatchCount = 0;
		}

		public override void DidMatchString (PdfSelection instance)
		{
			MatchCount++;
			// Each match is appended to one combined selection, so Selection spans every page with
			// a hit.
			Selection.AddSelection (instance);
			MatchFound?.Invoke (this, null);
		}

		internal void Reset()
		{
			Selection = new PdfSelection(_Document);
			MatchCount = 0;
		}
	}
}
