/*
 * Shows a list of thoughts that a background query fills and that is then drawn a window of rows
 * at a time. RefreshThoughts first defers itself through a delayed callback until the number of
 * rows that fit on screen is known. It then starts a worker thread that runs the query for the
 * current mode and hands the result to the UI thread. While the worker runs, ShowLoading puts up a
 * loading message with a cancel button, and ShowResult resets the cache before drawing.
 * UpdateVisibleRows pages more thoughts into the cache on scroll, RenderRows draws the slice, and
 * a shared cancel flag plus a list of request ids let a result be dropped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._x__x__xx_______xxxxx__x;
using WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_;
using WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.__x_x__xxx_x_______xxx_
{
	public partial class ThoughtsView : VBox
	{
		public _xxx_xxx_x__x__x___xxx_x Controller { get; private set; }

		public void RefreshThoughts(object sender, EventArgs e)
		{
			if (!__x_x_x_xx_x_xx___xxxxx_._____x_____x_xxxx_x__xx || _____x_x__xx___xxxx_x_x)
			{
				return;
			}
			// The two values are fetched only on the first refresh; the flag set below keeps later
			// calls from fetching them again.
			if (!_x_x_xxx_xxxx_xx_xx___xx)
			{
				_____xxxxxx_x____xx__x_x = _____x______xx______xxxx.__x__xx___xx__xxxxx_x_x (_xx_xxxx______._x_x_xx_x_xx____________.___xx_x_xxx___xx___x___x.______xx_xx__x_x___x__x.__xxx__xxxx__x_x_xx_____);
				__xx___x_x__x_x____xx_xx = _____x______xx______xxxx.__x__xx___xx__xxxxx_x_x (_xx_xxxx______._x_x_xx_x_xx____________.___xx_x_xxx___xx___x___x.______xx_xx__x_x___x__x._xx____xx_xxxx_xx_xxxxx_);
				_x_x_xxx_xxxx_xx_xx___xx = true;
			}
			// Zero rows means the visible row count has not been measured yet, so the query is
			// deferred instead of being run with only the buffer as its size.
			if (__xx__xxx_xxx_x__x_xxxx == 0)
			{
				_____x______xx______xxxx.__x__xx_x_xxx_x____x_x__ (100, new Func<bool> (() =>
				{
					try
					{
						// Rows that fit are the screen height divided by the row height, e.g. 600
						// / 30 gives 20; re-entering then takes the else branch. If measuring
						// throws, the exception is swallowed and no retry is scheduled.
						__xx__xxx_xxx_x__x_xxxx = (int)(_xx__xx_xxx__x__xx__x_x_.ScreenBounds.Height / _xxx__x__xx_xx___x__xxx_);
						RefreshThoughts (null, null);
					}
					catch (Exception)
					{
					}
					return false;
				}));
			}
			else
			{
				// The cancel flag is cleared before the new worker starts, so cancelling an
				// earlier load does not suppress this one.
				_x__x___xxxxx__xx_xx__xx = false;
				__xx______xxxxx_xx_x____ = _____x______xx______xxxx.__x__xx___xx__xxxxx_x_x (_xx_xxxx______._____x_x_x_x_xx_xx__x__.______xx_xx__x_x___x__x._xx_x_x__x_x_xxxxx__x_);
				_x_x__x_xxx_____x__xxxx_ = _____x______xx______xxxx.__x__xx___xx__xxxxx_x_x (_xx_xxxx______._____x_x_x_x_xx_xx__x__.______xx_xx__x_x___x__x._xxx__xxxxx__xx__xx__);
				_x_xx__xxxxxxxxxx_x_x__x = _____x______xx______xxxx.__x__xx___xx__xxxxx_x_x (_xx_xxxx______.__x_x_xxx___xx___x_xxxx_.______xxx__xxxx_xx__x_);
				__xx___xx____xx__xxxxxx_ = new System.Threading.Thread (() => {
					_x__________xx__x_xx_xxx result = null;
					// Each worker registers a fresh id; when it finishes it compares its id with
					// the last one registered, to detect a newer refresh started meanwhile.
					var requestId = Guid.NewGuid ();
					_xxx__x_xxx_xxx_xx__x.Add (requestId);

					try
					{
						// MinValue means no bound and is passed through unconverted. The end day
						// gets 24 hours added, so thoughts from the whole of that day fall before
						// the upper bound.
						DateTime fromUtc = __x_x_xx___xxx_xxx_xxxx_ == DateTime.MinValue ? DateTime.MinValue
							: __x_x_xx___xxx_xxx_xxxx_.ToUniversalTime ();
						DateTime toUtc = __x_xxxx_______x_x_x_x_x == DateTime.MinValue ? DateTime.MinValue
								: (__x_xxxx_______x_x_x_x_x.ToUniversalTime () + TimeSpan.FromDays (1));
						List<Guid> includedIds, excludedIds, typeIds;
						// The mode picks the query. Every branch asks for the visible row count
						// plus the buffer, so the first screen and its scroll margin arrive in one
						// call, e.g. 20 + 10 = 30 thoughts.
						switch (_x_xxx___x__xxx__xxxxx__)
						{
							case __xx__xxx_x_xx___x____x_.__x__xx_x__x_x_xx_x_xxx:
								result = _xx_xxxx______.____xx___x___x___x____x_
									(__xx_x_x_xxxxxx_x__xx_x_, fromUtc, toUtc, _x___xx__x______xx__x___,
										__xx__xxx_xxx_x__x_xxxx + _____x__x___x___x__xxx_x,
										___x__xxxx__x_xxx_xxxx__, __xx_x_xx_x_xx______x___,
										_xx_xxxxxx_xxx___x___xx_);
								break;
							case __xx__xxx_x_xx___x____x_.___x_x__x__x_x___xxxxx_:
								result = _xx_xxxx______.___x_xx__x_x__xxxx____xx
									(__xx_x_x_xxxxxx_x__xx_x_, fromUtc, toUtc, _x___xx__x______xx__x___,
										__xx__xxx_xxx_x__x_xxxx + _____x__x___x___x__xxx_x,
										___x__xxxx__x_xxx_xxxx__, __xx_x_xx_x_xx______x___,
										_xx_xxxxxx_xxx___x___xx_);
								break;
							case __xx__xxx_x_xx___x____x_.________xx__x__x__x__x_xx_:
								result = _xx_xxxx______._xxx__xx__x_xx____xxxx_x
									(__xx_x_x_xxxxxx_x__xx_x_, fromUtc, toUtc, _x___xx__x______xx__x___,
										__xx__xxx_xxx_x__x_xxxx + _____x__x___x___x__xxx_x,
										___x__xxxx__x_xxx_xxxx__, __xx_x_xx_x_xx______x___,
										_xx_xxxxxx_xxx___x___xx_);
								break;
							// Unlike the other branches, this query takes no date range.
							case __xx__xxx_x_xx___x____x_.____x___xxxx_x_xx_x__xxxx_:
								result = _xx_xxxx______._x_x____x_x_xx___
									(__xx_x_x_xxxxxx_x__xx_x_,
										__xx__xxx_xxx_x__x_xxxx + _____x__x___x___x__xxx_x,
										___x__xxxx__x_xxx_xxxx__, __xx_x_xx_x_xx______x___,
										_xx_xxxxxx_xxx___x___xx_);
								break;
							case __xx__xxx_x_xx___x____x_.__x__x_xx_x_x_x__x__xxx_x_x:
								int timeout = -1;
								// The setting is read as seconds and scaled to milliseconds, e.g.
								// "15" becomes 15000.
								if (int.TryParse (___xx___xxxx__x_x_x_x__, out timeout))
								{
									timeout *= 1000;
								}
								result = _xx_xxxx______.__xx_xxx___x_____x__x__
									(__xx_x_x_xxxxxx_x__xx_x_, _x_x__xxx_x__x__xx__x_xx,
										_x_x__x_x__xxxx_x_x_xx, timeout, fromUtc, toUtc, _x___xx__x______xx__x___,
										__xx__xxx_xxx_x__x_xxxx + _____x__x___x___x__xxx_x,
										___x__xxxx__x_xxx_xxxx__, __xx_x_xx_x_xx______x___,
										_xx_xxxxxx_xxx___x___xx_);
								break;
							case __xx__xxx_x_xx___x____x_.___xxx_xx_xxx_x_x__xx_x_x:
								result = _xx_xxxx______.__xxx__xx__xxxxxx__x_xx_
									(__xx_x_x_xxxxxx_x__xx_x_, fromUtc, toUtc, _x___xx__x______xx__x___,
										__xx__xxx_xxx_x__x_xxxx + _____x__x___x___x__xxx_x,
										___x__xxxx__x_xxx_xxxx__, __xx_x_xx_x_xx______x___,
										_xx_xxxxxx_xxx___x___xx_);
								break;
							case __xx__xxx_x_xx___x____x_.__x_xx___xxx_x__xxxx_xx:
								result = _xx_xxxx______._xxxx__xx_x__x__xx__xxx
									(__xx_x_x_xxxxxx_x__xx_x_, fromUtc, toUtc, _x___xx__x______xx__x___,
										__xx__xxx_xxx_x__x_xxxx + _____x__x___x___x__xxx_x,
										___x__xxxx__x_xxx_xxxx__, __xx_x_xx_x_xx______x___,
										_xx_xxxxxx_xxx___x___xx_);
								break;
							default:
								// The three id collections are copied, so later edits to the
								// originals cannot change what the worker queries while it runs.
								includedIds = new List<Guid>(_x_x__xxxx_x___xx_xx_xx_);
								excludedIds = new List<Guid>(__xx_xx_x_x_x_xx_x__xx_x);
								typeIds = new List<Guid>(_x__xx____xx_xxx_xxxxx__);
								result = _xx_xxxx______.___x_____xx__xxxxxxxx___
									(__xx_x_x_xxxxxx_x__xx_x_, typeIds, includedIds, excludedIds, fromUtc, toUtc, _x___xx__x______xx__x___,
										__xx__xxx_xxx_x__x_xxxx + _____x__x___x___x__xxx_x,
										___x__xxxx__x_xxx_xxxx__, __xx_x_xx_x_xx______x___,
										_xx_xxxxxx_xxx___x___xx_);
								break;
						}
					}
					catch (Exception)
					{
						// A failure after a cancel is swallowed; any other failure propagates out
						// of the worker thread.
						if (!_x__x___xxxxx__xx_xx__xx)
						{
							throw;
						}
					}
					finally
					{
						// If another refresh registered an id after this one, the shared cancel
						// flag is set so this stale result is not shown.
						if (_xxx__x_xxx_xxx_xx__x.Last () != requestId)
						{
							_x__x___xxxxx__xx_xx__xx = true;
						}
					}
					if (_x__x___xxxxx__xx_xx__xx)
					{
						return;
					}
					// Controls may only be touched on the UI thread, so the work is marshalled
					// there. The flag is checked again because a cancel can happen before the
					// queued action runs.
					Application.Invoke (new Action (() => {
						_xx__xx_xxx__x__xx__x_x_.BackgroundColor = _x_xx__xxxxxxxxxx_x_x__x;
						__x__xxx_____xx____x___x.BackgroundColor = _x_xx__xxxxxxxxxx_x_x__x;
						if (_x__x___xxxxx__xx_xx__xx)
						{
							return;
						}
						ShowResult (result);
					}), true);
				});

				// A background thread does not keep the process alive on exit; ShowLoading runs
				// right after Start, while the query is still in progress.
				__xx___xx____xx__xxxxxx_.IsBackground = true;
				__xx___xx____xx__xxxxxx_.Start ();
				ShowLoading ();
			}
		}

		/// <summary>
		/// Resets the cache and scroll position and keeps the result's total count. Loads the
		/// result's first page into the cache, writes the total into the header label and draws
		/// from row zero; it must run on the UI thread.
		/// </summary>
		private void ShowResult(_x__________xx__x_xx_xxx result)
		{
			__xxx__x_x__xx_xx_xxx__x.Clear ();
			_x_x___x__xxxx__x__ = 0;
			_xxx___x_x_x_xx____x_x__ = result._x__xxx______x______;
			__xxx__x_x__xx_xx_xxx__x = _xx_xxxx______._xxxxxxxxxx_x__xxx_x_xx_
					(result._x_x_xxx_x_x_x___xxxx_xx, true).Thoughts;
			___xx_xxxx_xxxx_xxxx_x__.Text = _xxx___x_x_x_xx____x_x__.ToString (_xxxxxxxx_x_xxxx_x_x_x_ ("¡Æ", "¬i×\x02ñ`>l:Ge\x00f4\x00d6}p"))
					 + _xxxxxxxx_x_xxxx_x_x_x_ ("\x8c", "") + Translator.GetText (_xxxxxxxx_x_xxxx_x_x_x_ ("\x00d2\x00e2\x00fe\x00fa\x00ee\x00d7\x0084\x00e3\x00dd\x00cf\x00a9\x00bf\x00a0", "$\x00b9\x00c9\x00d8\x00bfX"), 0, false);
			_xx__xx_xxx__x__xx__x_x_.Content = __x__xxx_____xx____x___x;
			RenderRows (0);
		}

		/// <summary>
		/// Replaces the list with a loading message and a cancel button, on the same box that
		/// RenderRows later clears and refills.
		/// </summary>
		private void ShowLoading ()
		{
			_xx__xx_xxx__x__xx__x_x_.BackgroundColor = _x_xx__xxxxxxxxxx_x_x__x;
			__x__xxx_____xx____x___x.BackgroundColor = _x_xx__xxxxxxxxxx_x_x__x;
			____xx__xx_x__xx_x_xxxx_._x_x_xx_xx___xx_xxxx___x (__x__xxx_____xx____x___x);

			var text =
				Translator.GetText (_xxxxxxxx_x_xxxx_x_x_x_
					("\x00f4\x00c8\x00c4\x00d4\x00b0\x00bd\x00fe\x009e\x00b0\x00b5\x009e\x009c\x009dplcd", "Ajýüí"), 0, false);

			if (_x__xxx__xxx_xxxxx_xx == ___x_x_xx_xxx_xx__x___x_.____xxx_x_)
			{
				text += _xxxxxxxx_x_xxxx_x_x_x_ ("\x00da", "5\x00d5\x00e3\x00e1o\x00fe\x0098") + _xxxxxxxx_x_xxxx_x_x_x_ ("\x00d0", "")
							+ Translator.GetText (_xxxxxxxx_x_xxxx_x_x_x_ ("", "(\x008b\x0019#/\x00da"), 0, false);
			}

			var label = new _x_xx___xxx___xx__xx_x (text) {
				TextColor = __xx______xxxxx_xx_x____, Margin = 10
			};
			__x__xxx_____xx____x___x.PackStart (label);

			var cancel_button =
				new ____xx_xxxxxx_____xxxxx (Translator.GetText
					(_xxxxxxxx_x_xxxx_x_x_x_ ("+\x0005\x0003\x000a\x00ea\x00e2\x00bd\x00d9\x00c0\x00c6\x00cc\x00d3\x00d1", "Y\x001c?\x00b4M2\x00c68"), 0, false));
			cancel_button.Margin = 10;
			var hbox_cancel = new HBox ();
			hbox_cancel.PackStart (cancel_button);
			__x__xxx_____xx____x___x.PackStart (hbox_cancel);

			// Cancel sets the shared flag first, so a worker already past its query still drops
			// its result. It then aborts the worker if it is alive and clears the list.
			cancel_button.Clicked += (buttonSender, buttonArgs) => {
				_x__x___xxxxx__xx_xx__xx = true;
				if (__xx___xx____xx__xxxxxx_ != null && __xx___xx____xx__xxxxxx_.IsAlive)
				{
					try
					{
						// Will cause a thread abort exception
						__xx___xx____xx__xxxxxx_.Abort ();
					}
					catch (Exception)
					{
					}
					finally
					{
						// The reference is dropped even when Abort throws, so a later cancel does
						// not try again.
						__xx___xx____xx__xxxxxx_ = null;
					}
				}
				____xx__xx_x__xx_x_xxxx_._x_x_xx_xx___xx_xxxx___x (__x__xxx_____xx____x___x);
			};
		}

		/// <summary>
		/// Pages more thoughts into the cache when the window to be drawn runs past what the cache
		/// holds.
		/// </summary>
		private void UpdateVisibleRows()
		{
			int firstRow = Math.Max (_x_x___x__xxxx__x__, 0);
			// Redrawing is skipped while the new first row stays within the buffer of the last
			// drawn one and the row count is unchanged; e.g. with buffer 10 and last drawn row 40,
			// rows 31 to 49 reuse the current rows.
			if (firstRow > _x_x_x__xxx_xx__x__x_ - _____x__x___x___x__xxx_x
					&& firstRow < _x_x_x__xxx_xx__x__x_ + _____x__x___x___x__xxx_x
					&& __x_xx_xx_x_x_xx_x_x__xx == __xx__xxx_xxx_x__x_xxxx)
			{
				return;
			}
			__x_xx_xx_x_x_xx_x_x__xx = __xx__xxx_xxx_x__x_xxxx;

			if (firstRow + __xx__xxx_xxx_x__x_xxxx + _____x__x___x___x__xxx_x <= __xxx__x_x__xx_xx_xxx__x.Count)
			{
				RenderRows (firstRow);
			}
			else
			{
				if (firstRow + __xx__xxx_xxx_x__x_xxxx + _____x__x___x___x__xxx_x <= _xxx___x_x_x_xx____x_x__)
				{
					// At least a screen plus buffer is fetched, starting at the cache end. E.g.
					// cache 50, 20 visible, buffer 10, first row 30: the 60 rows needed exceed the
					// cache by 10, so 30 are fetched from offset 50.
					int fetchCount = Math.Max (firstRow + __xx__xxx_xxx_x__x_xxxx + _____x__x___x___x__xxx_x - __xxx__x_x__xx_xx_xxx__x.Count, __xx__xxx_xxx_x__x_xxxx + _____x__x___x___x__xxx_x);
					var page = _xx_xxxx______._x_x_xx_x_x_x__x___xxx_ (__xx_x_x_xxxxxx_x__xx_x_, __xxx__x_x__xx_xx_xxx__x.Count, fetchCount);
					__xxx__x_x__xx_xx_xxx__x.AddRange (page.Thoughts);
					RenderRows (firstRow);
				}
				else
				{
					// Near the end, every remaining thought is fetched and the last screenful is
					// drawn. If the total is under one screen, the negative start is clamped when
					// RenderRows computes its first index.
					if (__xxx__x_x__xx_xx_xxx__x.Count < _xxx___x_x_x_xx____x_x__)
					{
						var remaining = _xx_xxxx______._x_x_xx_x_x_x__x___xxx_ (__xx_x_x_xxxxxx_x__xx_x_, __xxx__x_x__xx_xx_xxx__x.Count, _xxx___x_x_x_xx____x_x__ - __xxx__x_x__xx_xx_xxx__x.Count);
						__xxx__x_x__xx_xx_xxx__x.AddRange (remaining.Thoughts);
					}
					RenderRows (_xxx___x_x_x_xx____x_x__ - __xx__xxx_xxx_x__x_xxxx);
				}
			}
		}

		/// <summary>
		/// Builds only a slice of the cache and stands in for the other rows with spacers sized in
		/// row heights, so the scroll range matches the total count.
		/// </summary>
		private void RenderRows(int firstRow)
		{
			_x_x_x__xxx_xx__x__x_ = firstRow;
			// Drawing starts a buffer's worth of rows above the first visible row, clamped at
			// zero, and the count is capped by what the cache holds from there.
			int firstIndex = Math.Max (firstRow - _____x__x___x___x__xxx_x, 0);
			int rowCount = Math.Min (__xx__xxx_xxx_x__x_xxxx + _xxx__xxx___xxx________, __xxx__x_x__xx_xx_xxx__x.Count
					 - firstIndex);
			var first_kinks = __xxx__x_x__xx_xx_xxx__x.GetRange (firstIndex, rowCount);

			____xx__xx_x__xx_x_xxxx_._x_x_xx_xx___xx_xxxx___x (__x__xxx_____xx____x___x);

			// A cancelled load leaves the list empty.
			if (_x__x___xxxxx__xx_xx__xx)
			{
				return;
			}

			if (firstIndex > 0)
			{
				var spacer1 = new Xwt.HBox ();
				// E.g. row height 30 and first index 30 give a spacer 900 high for the rows above.
				spacer1.HeightRequest = _xxx__x__xx_xx___x__xxx_ * firstIndex;
				__x__xxx_____xx____x___x.PackStart (spacer1);
			}

			__xxx__xxx_x_xx____xx___ (first_kinks);

			// Add spacer at the end of the list to prevent the user's scroll from changing the view
			if (firstIndex + rowCount < _xxx___x_x_x_xx____x_x__)
			{
				var spacer2 = new Xwt.HBox ();
				// Covers the rows after the drawn slice up to the total, e.g. total 200, first
				// index 30 and 40 drawn leave 130 rows of height.
				spacer2.HeightRequest = _xxx__x__xx_xx___x__xxx_ * (_xxx___x_x_x_xx____x_x__ - (firstIndex + rowCount));
				__x__xxx_____xx____x___x.PackStart (spacer2);
			}
		}
	}
}
