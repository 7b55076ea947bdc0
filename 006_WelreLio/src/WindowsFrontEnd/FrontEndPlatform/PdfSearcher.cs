/*
 * Runs a background text search over the viewer's current document and buffers each hit under a
 * lock. Every 50 ms it reports the hit count and highlights the hits not yet drawn. StartSearch
 * stops any earlier search and clears its hits before starting. Swapping or loading a document
 * replaces the PdfSearch, and closing one stops it. Hits are kept in the order found, so the
 * navigation method maps a 1-based index to a page and character position.
 */
using Patagames.Pdf.Enums;
using Patagames.Pdf.Net;
using Patagames.Pdf.Net.Controls.Wpf;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Timers;
using System.Windows.Media;
using static Patagames.Pdf.Net.PdfSearch;

namespace WelreLio.WindowsFrontEnd.FrontEndPlatform
{
	internal class PdfSearcher
	{
		private PdfSearch _search;
		/// <summary>
		/// _foundTexts keeps every hit of the current search for index navigation, while
		/// _pendingHighlights holds only the hits not yet highlighted and is emptied on each tick.
		/// </summary>
		private List<FoundText> _foundTexts = new List<FoundText>();
		private List<FoundText> _pendingHighlights = new List<FoundText>();
		/// <summary>
		/// Guards both lists, because the search's event adds hits while the timer tick and
		/// navigation read them.
		/// </summary>
		private object _syncRoot = new object();
		private System.Timers.Timer _timer;
		private int _addedCount;
		private Color _highlightColor;
		
		private PdfViewer _viewer;

		/// <summary>
		/// Last index passed to the navigation method (1-based), reset to 0 by StartSearch.
		/// </summary>
		public int _x_xxxx___x__x___xx_____ { get; private set; }
		/// <summary>
		/// Hit count as of the last tick or search completion, reset to 0 by StartSearch.
		/// </summary>
		public int _x____xxxxx_x___xxx___ { get; private set; }

		/// <summary>
		/// Raised inside the lock after the count is updated; from a System.Timers.Timer tick this
		/// may run off the UI thread.
		/// </summary>
		public event EventHandler _x_x__x________x_x____x_;

		public PdfSearcher(HostedPdfViewer viewer)
		{
			//Create a new instance of PdfSearch
			_search = new PdfSearch(viewer.Document);

			_search.FoundTextAdded += OnFoundTextAdded;
			_search.SearchCompleted += OnSearchCompleted;

			_timer = new System.Timers.Timer();
			// 50 ms between batches of count updates and highlights.
			_timer.Interval = 50;
			_timer.Elapsed += OnTimerElapsed;
			
			// Semi-transparent yellow, with alpha 90 of 255.
			_highlightColor = Color.FromArgb(90, 255, 255, 0);

			_viewer = viewer;
			SubscribeViewer(_viewer);
		}

		private void SubscribeViewer(PdfViewer viewer)
		{
			// Before a document swap or close the running search is stopped; after a swap or load
			// a new PdfSearch is made for the new document.
			viewer.BeforeDocumentChanged += OnDocumentClosing;
			viewer.AfterDocumentChanged += OnDocumentChanged;
			viewer.DocumentLoaded += OnDocumentChanged;
			viewer.DocumentClosing += OnDocumentClosing;
			viewer.DocumentClosed += OnDocumentClosed;
		}

		private void OnDocumentClosing(object sender, Patagames.Pdf.Net.EventArguments.DocumentClosingEventArgs e)
		{
			//If the process of search for the previous document has not completed yet, we finish him
			if (_search != null)
			{
				StopSearch();
			}
		}

		private void OnDocumentClosed(object sender, System.EventArgs e)
		{
			if (_search != null)
			{
				//Unsubscribe from the events and completed the search
				_search.FoundTextAdded -= OnFoundTextAdded;
				_search.SearchCompleted -= OnSearchCompleted;
				StopSearch();
			}
		}

		private void OnDocumentChanged(object sender, System.EventArgs e)
		{
			_search = new PdfSearch(_viewer.Document);
			_search.FoundTextAdded += OnFoundTextAdded;
			_search.SearchCompleted += OnSearchCompleted;
		}

		/// <summary>
		/// Stops the timer, then runs one final tick by hand so that hits added after the last tick
		/// are still counted and highlighted.
		/// </summary>
		private void OnSearchCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
		{
			//Stop the timer after the search
			_timer.Stop();

			//Force updating the data on display controls
			OnTimerElapsed(_timer, null);
		}

		/// <summary>
		/// Triggered when the next instance of FoundText have been received
		/// </summary>
		private void OnFoundTextAdded(object sender, Patagames.Pdf.Net.EventArguments.FoundTextAddedEventArgs e)
		{
			lock (_syncRoot)
			{
				//Add the next item to the list
				_foundTexts.Add(e.FoundText);
				_pendingHighlights.Add(e.FoundText);
			}
			_addedCount++;
			// Every 100th hit the adding thread sleeps 10 ms; the counter resets to 0, so the
			// pause repeats at hits 100, 200 and so on.
			if (_addedCount >= 100)
			{
				_addedCount = 0;
				Thread.Sleep(10);
			}
		}

		public void StartSearch(FindFlags flags, string text)
		{
			// Any earlier search is stopped and cleared first; for empty text the method ends
			// there with both counts at zero.
			StopSearch();
			_x_xxxx___x__x___xx_____ = 0;
			_x____xxxxx_x___xxx___ = 0;
			if (text == "")
				return;

			//Run the process of search
			_search.Start(text, flags);

			//Run the search timer
			_timer.Start();
		}

		public void StopSearch()
		{
			_timer.Stop();
			_search.End();
			// End only asks the search to stop; polling IsBusy every 50 ms means the lists are
			// cleared only after its worker has finished.
			while (_search.IsBusy)
			{
				//Wait until the thread will complete inself work
				Thread.Sleep(50);
			}
			_foundTexts.Clear();
			_pendingHighlights.Clear();
			_viewer.RemoveHighlightFromText();
		}

		public void _xx_x_xx__xxx____x__x__(int index)
		{
			FoundText f;
			lock (_syncRoot)
			{
				// The index is 1-based, so valid values run from 1 to the hit count. For example,
				// index 3 of 5 reads _foundTexts[2]; out-of-range values do nothing.
				if (index > _foundTexts.Count || index < 1)
					return;

				f = _foundTexts[index - 1];
			}

			_x_xxxx___x__x___xx_____ = index;

			// Selects the hit's page, scrolls to it, then scrolls to the hit's first character.
			_viewer.CurrentIndex = f.PageIndex;
			_viewer.ScrollToPage(f.PageIndex);
			_viewer.ScrollToChar(f.CharIndex);
		}

		private static string Decode(string value, string key)
		{
			char keyChar = (char)(key[0] + key[1] + key[2] + key[3]);
			var chars = value.ToCharArray();
			for (var i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (((int)keyChar + i * 7) % 255));
			}

			return new string(chars);
		}

		private void OnTimerElapsed(object sender, ElapsedEventArgs e)
		{
			lock (_syncRoot)
			{
				_x____xxxxx_x___xxx___ = _foundTexts.Count;

				_x_x__x________x_x____x_?.Invoke(this, EventArgs.Empty);

				foreach (FoundText f in _pendingHighlights)
				{
					// Highlighting is sent to the application thread; each lambda captures its own
					// f, since foreach gives a new variable per iteration.
					Xwt.Application.ExecuteOnApplicationThread(() =>
						_viewer.HighlightText(f.PageIndex, f.CharIndex, f.CharsCount, _highlightColor)
					, true);
				}

				// Cleared so that the next tick highlights only the hits that arrived since this
				// one.
				_pendingHighlights.Clear();
			}
		}
	}
}
