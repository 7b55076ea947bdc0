/*
 * Starts a query on a background thread, shows a waiting panel with a cancel button while it runs,
 * then draws the returned items inside __x_xxx___x__xx__x___xx_. Only a window of the items is
 * drawn, with empty HBox spacers standing in for the rows above and below it. The public handler
 * _x_xxx__x__x_x___x_xx picks the query method from _xx_x_xxx_x_x_xx__x_xxx, and its thread passes
 * the result to _x__xxxxxx__xxx_xx__xxx on the UI thread through Xwt.Application.Invoke.
 * __xxx_x___xx___x___x__xx fetches more items when the wanted first row goes past what is loaded,
 * then calls _x_____x_x_x_x__xx_x_xx to redraw. The flag _x_x_xxxx___x___xx___x__ is shared by the
 * handler, its thread, the cancel button and the redraw, and once set it stops both result
 * delivery and drawing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxx_x_x_____xx____x__x
{
	public partial class _x_x_xxxxx_xxxxx_____x_ :VBox
	{
		public void _x_xxx__x__x_x___x_xx(object __x__x_xx_xx_x_xx____xx_, System.EventArgs _xxxx_x_xx_xx___x__x_)
		{
			// Nothing happens while the property on __x____x_xxx__xxx_xx_ is false or while
			// ___xx_xx___x___xxx_x___x is set.
			if (!this.__x____x_xxx__xxx_xx_._x___xxxx__x__xx___xxx_x || this.___xx_xx___x___xxx_x___x)
			{
				return;
			}
			// These two values are resolved only on the first call, and setting the flag
			// afterwards keeps later calls from fetching them again.
			if (!this._x___xxxx_x_xx_xx____x_)
			{
				this._xxxxx__xxx_xx___xx__xxx = __xxx__xxxxxx_xx_x_xxx.___x_xxx_xx__x____xxxxx_(((WelreLio.___xx__xxx____xx_xxx___._x____xx_x_xx_xx_xxx_xx_)this._xx_xx_x_xxxx_x_x_______).____x_xxx__x___xx_xx____.____x_x___x_x_xx__xxxxx.___x________xxx_x_xxx_xx._xxxxxxxxx_xxx___x_x__x);
				this.__x_xx___xxx____xxxxx_ = __xxx__xxxxxx_xx_x_xxx.___x_xxx_xx__x____xxxxx_(((WelreLio.___xx__xxx____xx_xxx___._x____xx_x_xx_xx_xxx_xx_)this._xx_xx_x_xxxx_x_x_______).____x_xxx__x___xx_xx____.____x_x___x_x_xx__xxxxx.___x________xxx_x_xxx_xx.____xxxxxxxx_x____xx_xxx);
				this._x___xxxx_x_xx_xx____x_ = true;
			}
			// While the row count is still 0, the callback passed with 100 derives it from the
			// widget height and re-enters this handler. For example, a height of 600 gives 600 /
			// 20.0 = 30. Any exception in that callback is swallowed, which leaves the count at 0.
			if (this._xx_x__x__x__x__xx_x_ == 0)
			{
				__xxx__xxxxxx_xx_x_xxx.____x_xxx_xxxx_x___x_x(100, delegate
				{
					try
					{
						this._xx_x__x__x__x__xx_x_ = (int)(this.______xxxxxx__x__xxx_.ScreenBounds.Height / 20.0);
						this._x_xxx__x__x_x___x_xx(null, null);
					}
					catch (Exception)
					{
					}
					return false;
				});
				return;
			}
			// Clearing the flag here lets a new run deliver its results even after an earlier run
			// was cancelled.
			this._x_x_xxxx___x___xx___x__ = false;
			this._xx________x_x__x_xxxx = __xxx__xxxxxx_xx_x_xxx.___x_xxx_xx__x____xxxxx_(((WelreLio.___xx__xxx____xx_xxx___._x____xx_x_xx_xx_xxx_xx_)this._xx_xx_x_xxxx_x_x_______).__x__x__xx__x_xxx_xxx___.___x________xxx_x_xxx_xx.___x__xx_xx_x_x___xx___);
			this.__xxx_xx____x_x_x___x___ = __xxx__xxxxxx_xx_x_xxx.___x_xxx_xx__x____xxxxx_(((WelreLio.___xx__xxx____xx_xxx___._x____xx_x_xx_xx_xxx_xx_)this._xx_xx_x_xxxx_x_x_______).__x__x__xx__x_xxx_xxx___.___x________xxx_x_xxx_xx.__x_x___xx___xxxx_x_x__x);
			this._____xxx_xxxx_x_x_xx___x = __xxx__xxxxxx_xx_x_xxx.___x_xxx_xx__x____xxxxx_(((WelreLio.___xx__xxx____xx_xxx___._x____xx_x_xx_xx_xxx_xx_)this._xx_xx_x_xxxx_x_x_______)._xxxx_xxx_xxx_xxxxx.__x_x_xx_x_xxx__x__xx_xx);
			this.__x__x__xxxx__x__x__xx_x = new Thread(delegate()
			{
				WelreLio.garvabex.__x_xxx__x_x__xxx___xxxx._x__xx_xxx_x_xxxx_____ result = null;
				// Each run adds its own Guid to the shared list, so the finally block can tell
				// whether a later run has started since.
				Guid guid = Guid.NewGuid();
				this.____x____xx___xx___xx_.Add(guid);
				WelreLio.___xx__xxx____xx_xxx___._x____xx_x_xx_xx_xxx_xx_ searcher = (WelreLio.___xx__xxx____xx_xxx___._x____xx_x_xx_xx_xxx_xx_)this._xx_xx_x_xxxx_x_x_______;
				try
				{
					// DateTime.MinValue is passed through unchanged as the no-bound value, and
					// real bounds are converted to UTC first.
					DateTime xmin = (this._xxxx__xx___xxx_x_xxxxx == DateTime.MinValue) ? DateTime.MinValue : this._xxxx__xx___xxx_x_xxxxx.ToUniversalTime();
					// Adding one day moves the upper bound past the whole of the chosen day.
					DateTime xmax = (this.____x__xx_____xx_xx_x__ == DateTime.MinValue) ? DateTime.MinValue : (this.____x__xx_____xx_xx_x__.ToUniversalTime() + TimeSpan.FromDays(1.0));
					switch (this._xx_x_xxx_x_x_xx__x_xxx)
					{
						case WelreLio.garvabex._x____x___x__x__xx_xx__.___x_xx____xx___x____xxx._x_xx_xx___x_xx__xx_xxx:
							// Every branch asks for the row count plus _____xx___x__x__xx_x_
							// items. For example, 30 rows plus a margin of 10 asks for 40.
							result = searcher._xx_x_xxxxx_xx___x_xxx(this._x__x_____x_x_xxx__x_x_, xmin, xmax, this.__xx_x__xx___xx_xx__xx_x, this._xx_x__x__x__x__xx_x_ + _____xx___x__x__xx_x_, this._xx_xx___x__x_x____x_xx, this._______x___x___x_x_x_xx, this.__xxxx_x__x__x_x_____xx);
							break;
						case WelreLio.garvabex._x____x___x__x__xx_xx__.___x_xx____xx___x____xxx._x_x___xxx_x_xx___xx_xx:
							result = searcher._x__x_xxxx_x____x_____xx(this._x__x_____x_x_xxx__x_x_, xmin, xmax, this.__xx_x__xx___xx_xx__xx_x, this._xx_x__x__x__x__xx_x_ + _____xx___x__x__xx_x_, this._xx_xx___x__x_x____x_xx, this._______x___x___x_x_x_xx, this.__xxxx_x__x__x_x_____xx);
							break;
						case WelreLio.garvabex._x____x___x__x__xx_xx__.___x_xx____xx___x____xxx._x__xxxx_x_xx_x_xx:
							result = searcher._xx__xxx___x_xxx_x__xx__(this._x__x_____x_x_xxx__x_x_, xmin, xmax, this.__xx_x__xx___xx_xx__xx_x, this._xx_x__x__x__x__xx_x_ + _____xx___x__x__xx_x_, this._xx_xx___x__x_x____x_xx, this._______x___x___x_x_x_xx, this.__xxxx_x__x__x_x_____xx);
							break;
						case WelreLio.garvabex._x____x___x__x__xx_xx__.___x_xx____xx___x____xxx._x__xx__x_xx_xx_x:
							result = searcher._____xxxx_x___xxx_xx(this._x__x_____x_x_xxx__x_x_, this._xx_x__x__x__x__xx_x_ + _____xx___x__x__xx_x_, this._xx_xx___x__x_x____x_xx, this._______x___x___x_x_x_xx, this.__xxxx_x__x__x_x_____xx);
							break;
						case WelreLio.garvabex._x____x___x__x__xx_xx__.___x_xx____xx___x____xxx._xx_x__x_x_xx___xxxx:
						{
							// On success the value is scaled by 1000, so "5" becomes 5000. If
							// parsing fails, int.TryParse sets timeout to 0, which replaces the
							// initial -1.
							int timeout = -1;
							if (int.TryParse(this._x_x_x__x_xx__xx_x__xx_, out timeout))
							{
								timeout *= 1000;
							}
							result = searcher.____x_x_x_x__xx_xxx_x__(this._x__x_____x_x_xxx__x_x_, this.__xx_xxxx_x___xx_xxxx_x, this.___x_____x__x_xx__xx, timeout, xmin, xmax, this.__xx_x__xx___xx_xx__xx_x, this._xx_x__x__x__x__xx_x_ + _____xx___x__x__xx_x_, this._xx_xx___x__x_x____x_xx, this._______x___x___x_x_x_xx, this.__xxxx_x__x__x_x_____xx);
							break;
						}
						case WelreLio.garvabex._x____x___x__x__xx_xx__.___x_xx____xx___x____xxx._xxx_x_xx_xx___x___xx:
							result = searcher.___xx_xxxx____xx_xx___xx(this._x__x_____x_x_xxx__x_x_, xmin, xmax, this.__xx_x__xx___xx_xx__xx_x, this._xx_x__x__x__x__xx_x_ + _____xx___x__x__xx_x_, this._xx_xx___x__x_x____x_xx, this._______x___x___x_x_x_xx, this.__xxxx_x__x__x_x_____xx);
							break;
						case WelreLio.garvabex._x____x___x__x__xx_xx__.___x_xx____xx___x____xxx._x_xx__xxx_x_x_xxxx_x:
							result = searcher._xxx_xx_xx_x_x_xxxxx_x(this._x__x_____x_x_xxx__x_x_, xmin, xmax, this.__xx_x__xx___xx_xx__xx_x, this._xx_x__x__x__x__xx_x_ + _____xx___x__x__xx_x_, this._xx_xx___x__x_x____x_xx, this._______x___x___x_x_x_xx, this.__xxxx_x__x__x_x_____xx);
							break;
						default:
							// The three Guid collections are copied into new lists, so later
							// changes to those fields don't alter what this call receives.
							result = searcher._xx_xxx_____xxx_x__xx__x(this._x__x_____x_x_xxx__x_x_, new List<Guid>(this.___xx___xxxxx__xxx_x_xx_), new List<Guid>(this.__xxxx_____xx_xx_xxx_), new List<Guid>(this.____xx____xx__xx___xx_x), xmin, xmax, this.__xx_x__xx___xx_xx__xx_x, this._xx_x__x__x__x__xx_x_ + _____xx___x__x__xx_x_, this._xx_xx___x__x_x____x_xx, this._______x___x___x_x_x_xx, this.__xxxx_x__x__x_x_____xx);
							break;
					}
				}
				catch (Exception)
				{
					// An exception is swallowed only when the run was already flagged, for example
					// by the cancel button aborting the thread. Otherwise it is rethrown on this
					// background thread.
					if (!this._x_x_xxxx___x___xx___x__)
					{
						throw;
					}
				}
				finally
				{
					// If another Guid was added after this one, a newer run exists, so this run
					// flags itself so its result is dropped.
					if (this.____x____xx___xx___xx_.Last<Guid>() != guid)
					{
						this._x_x_xxxx___x___xx___x__ = true;
					}
				}
				if (this._x_x_xxxx___x___xx___x__)
				{
					return;
				}
				// Controls are changed only on the UI thread. IsDisposed and the flag are checked
				// again there because either can change between queuing and running.
				Xwt.Application.Invoke(delegate
				{
					if (this.IsDisposed || this._x_x_xxxx___x___xx___x__)
					{
						return;
					}
					this.______xxxxxx__x__xxx_.BackgroundColor = this._____xxx_xxxx_x_x_xx___x;
					this.__x_xxx___x__xx__x___xx_.BackgroundColor = this._____xxx_xxxx_x_x_xx___x;
					this._x__xxxxxx__xxx_xx__xxx(result);
				}, true);
			});
			// As a background thread, it doesn't keep the process alive on exit.
			this.__x__x__xxxx__x__x__xx_x.IsBackground = true;
			this.__x__x__xxxx__x__x__xx_x.Start();
			// The waiting panel is built right after Start, on the calling thread.
			this._____x_____xx___x____x_x();
		}
		private void _x__xxxxxx__xxx_xx__xxx(WelreLio.garvabex.__x_xxx__x_x__xxx___xxxx._x__xx_xxx_x_xxxx_____ result)
		{
			// This resets paging state for the new result: no items loaded, first row 0, and the
			// total taken from the result.
			this._x__x_______xx_x_x__x_xx.Clear();
			this._xxx_______xxx_x____xxx = 0;
			this._xxx__x__xx__x_xx_xxx__ = result._xx___xx___xxxx__x_x;
			// This replaces the loaded list with the items fetched for the result's key.
			this._x__x_______xx_x_x__x_xx = ((WelreLio.___xx__xxx____xx_xxx___._x____xx_x_xx_xx_xxx_xx_)this._xx_xx_x_xxxx_x_x_______)._xxx__xxxxxxx___x_xx__x_(result._x_xx_x_x_____xxx_xx_xx_, true).Thoughts;
			this.______x_x_x__xx_x_x___x.Text = this._xxx__x__xx__x_xx_xxx__.ToString(_x_x___xx_xxx__xx____("A&", "\u001BìÎ8_)")) + _x_x___xx_xxx__xx____("\u0017", "v\u0003¤\u0019O\u00A0¢ôz\t7") + WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(_x_x___xx_xxx__xx____("NFZ^JKh\u001F1+\r\u001B\u0004", ""), 0, false);
			// The result box goes back into ______xxxxxx__x__xxx_ and is drawn from row 0.
			this.______xxxxxx__x__xxx_.Content = this.__x_xxx___x__xx__x___xx_;
			this._x_____x_x_x_x__xx_x_xx(0);
		}
		private void _____x_____xx___x____x_x()
		{
			this.______xxxxxx__x__xxx_.BackgroundColor = this._____xxx_xxxx_x_x_xx___x;
			this.__x_xxx___x__xx__x___xx_.BackgroundColor = this._____xxx_xxxx_x_x_xx___x;
			// The box is passed to the same helper that runs before every redraw, and then the
			// status label and cancel button are packed into it.
			_________x__xxxx______x._xx________xxxx____x__xx((Box)this.__x_xxx___x__xx__x___xx_);
			string content = WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(_x_x___xx_xxx__xx____("\u00022.\n\u001E\u0007TÈæßäòÃÙ×Ê³", "k\u008FS\u0002'ìW"), 0, false);
			// The label gets extra text only when _x_xx____x_xxxx____xx___ equals this one value.
			if (this._x_xx____x_xxxx____xx___ == WelreLio.garvabex._x____x___x__x__xx_xx__.____xxx___x______x_x____.__xx_x__xx___xx_xx__xx_x)
			{
				content = content + _x_x___xx_xxx__xx____("X", "²Ê]wwÉèsÝ«ðM") + _x_x___xx_xxx__xx____("À", "ýê\u009BF»ëÙ¶") + WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(_x_x___xx_xxx__xx____("", "KwM@õ2\u001D\u0015)vOJ\u009B "), 0, false);
			}
			Label content2 = new __x__x______x_xxxx_(content)
			{
				TextColor = this._xx________x_x__x_xxxx,
				Margin = 10.0
			};
			this.__x_xxx___x__xx__x___xx_.PackStart(content2);
			Button button = new __xxx_____x__x_x_x___(WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(_x_x___xx_xxx__xx____("", "?¶\u001FÌ\""), 0, false))
			{
				Margin = 10.0
			};
			HBox child = new HBox();
			child.PackStart(button);
			this.__x_xxx___x__xx__x___xx_.PackStart(child);
			button.Clicked+=
				delegate(object sender, System.EventArgs e)
				{
					// The flag is set before the abort, so the aborted thread's catch swallows the
					// exception and no result is delivered.
					this._x_x_xxxx___x___xx___x__ = true;
					if (this.__x__x__xxxx__x__x__xx_x != null && this.__x__x__xxxx__x__x__xx_x.IsAlive)
					{
						try
						{
							this.__x__x__xxxx__x__x__xx_x.Abort();
						}
						catch (Exception)
						{
						}
						finally
						{
							// The thread reference is always cleared, even if Abort throws.
							this.__x__x__xxxx__x__x__xx_x = null;
						}
					}
					_________x__xxxx______x._xx________xxxx____x__xx((Box)this.__x_xxx___x__xx__x___xx_);
				};
		}
		private void __xxx_x___xx___x___x__xx()
		{
			int num = Math.Max(this._xxx_______xxx_x____xxx, 0);
			// The redraw is skipped while the wanted row stays within the margin of the drawn row
			// and the row count is unchanged. With the drawn row at 40 and a margin of 10, any row
			// from 31 to 49 counts as no change.
			if (num > this._x____x_xxxx_x__xx___xxx - _____xx___x__x__xx_x_ && num < this._x____x_xxxx_x__xx___xxx + _____xx___x__x__xx_x_ && this._x_xxxxxx_xxxx_xxx___x_ == this._xx_x__x__x__x__xx_x_)
			{
				return;
			}
			this._x_xxxxxx_xxxx_xxx___x_ = this._xx_x__x__x__x__xx_x_;
			// The loaded items already cover the wanted row plus the row count and margin, so no
			// fetch is needed. For example, row 45 with 30 rows and a margin of 10 needs 85 items.
			if (num + this._xx_x__x__x__x__xx_x_ + _____xx___x__x__xx_x_ <= this._x__x_______xx_x_x__x_xx.Count)
			{
				this._x_____x_x_x_x__xx_x_xx(num);
				return;
			}
			if (num + this._xx_x__x__x__x__xx_x_ + _____xx___x__x__xx_x_ <= this._xxx__x__xx__x_xx_xxx__)
			{
				// At least one full row count plus margin is fetched, starting at the loaded
				// count. With 60 loaded and 85 needed, max(25, 40) gives 40 items from offset 60.
				int count = Math.Max(num + this._xx_x__x__x__x__xx_x_ + _____xx___x__x__xx_x_ - this._x__x_______xx_x_x__x_xx.Count, this._xx_x__x__x__x__xx_x_ + _____xx___x__x__xx_x_);
				WelreLio.garvabex.__x_xxx__x_x__xxx___xxxx._x_x_xx___xx___xxxxx_x_ page = ((WelreLio.___xx__xxx____xx_xxx___._x____xx_x_xx_xx_xxx_xx_)this._xx_xx_x_xxxx_x_x_______)._xxx__xx_xxx___x_xx_xxxx(this._x__x_____x_x_xxx__x_x_, this._x__x_______xx_x_x__x_xx.Count, count);
				this._x__x_______xx_x_x__x_xx.AddRange(page.Thoughts);
				this._x_____x_x_x_x__xx_x_xx(num);
				return;
			}
			// The wanted row is past the end, so everything still missing is fetched and the last
			// full window is shown. With a total of 100 and 30 rows, that window starts at 70.
			if (this._x__x_______xx_x_x__x_xx.Count < this._xxx__x__xx__x_xx_xxx__)
			{
				WelreLio.garvabex.__x_xxx__x_x__xxx___xxxx._x_x_xx___xx___xxxxx_x_ page2 = ((WelreLio.___xx__xxx____xx_xxx___._x____xx_x_xx_xx_xxx_xx_)this._xx_xx_x_xxxx_x_x_______)._xxx__xx_xxx___x_xx_xxxx(this._x__x_____x_x_xxx__x_x_, this._x__x_______xx_x_x__x_xx.Count, this._xxx__x__xx__x_xx_xxx__ - this._x__x_______xx_x_x__x_xx.Count);
				this._x__x_______xx_x_x__x_xx.AddRange(page2.Thoughts);
			}
			this._x_____x_x_x_x__xx_x_xx(this._xxx__x__xx__x_xx_xxx__ - this._xx_x__x__x__x__xx_x_);
		}
		private void _x_____x_x_x_x__xx_x_xx(int first)
		{
			// The requested row is stored before clamping, so __xxx_x___xx___x___x__xx can compare
			// against it.
			this._x____x_xxxx_x__xx___xxx = first;
			int num = Math.Max(first - _____xx___x__x__xx_x_, 0);
			// Starting one margin earlier and taking the row count plus __xx___x_xx___xxxxxx___x
			// keeps some rows drawn on both sides. The count is capped by the items loaded from
			// that start.
			int count = Math.Min(this._xx_x__x__x__x__xx_x_ + __xx___x_xx___xxxxxx___x, this._x__x_______xx_x_x__x_xx.Count - num);
			List<WelreLio.garvabex._x____x___x__x__xx_xx__._xxxx__xxx__xxxxxxx_x> range = this._x__x_______xx_x_x__x_xx.GetRange(num, count);
			_________x__xxxx______x._xx________xxxx____x__xx((Box)this.__x_xxx___x__xx__x___xx_);
			// Once cancelled, the box stays empty.
			if (this._x_x_xxxx___x___xx___x__)
			{
				return;
			}
			if (num > 0)
			{
				HBox child = new HBox();
				// The top spacer is ___xxx______x__x__xx____ high for each skipped row, so the
				// drawn rows sit where the full list would place them.
				child.HeightRequest = (double)(___xxx______x__x__xx____ * num);
				this.__x_xxx___x__xx__x___xx_.PackStart(child);
			}
			this.____xxxx_x_xx____x___x_(range);
			// The bottom spacer covers the rows of the total that lie beyond the drawn window.
			if (num + count < this._xxx__x__xx__x_xx_xxx__)
			{
				HBox child2 = new HBox();
				child2.HeightRequest = (double)(___xxx______x__x__xx____ * (this._xxx__x__xx__x_xx_xxx__ - (num + count)));
				this.__x_xxx___x__xx__x___xx_.PackStart(child2);
			}
		}
		public __x_____xxxx___x__x____ _xxx___x_xx___x__x_x_
		{
			get;
			private set;
		}
	}
}
