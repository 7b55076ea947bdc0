/*
 * Builds one clickable row per item in a given list and runs bulk actions on a cached item list.
 * The row builder disposes the old rows' icons, clears the index-to-row map and the selected row,
 * then creates, styles and registers a new row for each item. Each row's click handler keeps at
 * most one row selected in a shared field and forwards the item to other objects. The bulk actions
 * first top up the cached list to a target count, then pass its item ids on. A nested popup window
 * hosts a scrollable vertical box and sizes its height to that box's content.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._xxx_____xx_x_x_xx__x;
using WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_;
using WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.__x_xxxx____xx_xxx_xx
{
	public partial class _x__xx_x___xxx___xx___ : VBox
	{
		/// <summary>
		/// Rows are keyed by their position in the list (0 to n-1), so items that repeat still get
		/// their own rows.
		/// </summary>
		public void _xx_xx_xxxxxxx___xx_x(List<_x__x_xx____xx_xxxxx_> thoughts)
		{
			// Icons are disposed before the map is cleared, since the rows are dropped afterwards
			// and nothing else here would release their images.
			foreach (___xx___xx__xx_xx__x__x existing in _x_xx__xx__xxxx_x_x_x_x.Values)
			{
				if (existing.___xxx_xx_x_xxx____xxx_ != null)
				{
					existing.___xxx_xx_x_xxx____xxx_.Dispose();
					existing.___xxx_xx_x_xxx____xxx_ = null;
				}
			}
			_x_xx__xx__xxxx_x_x_x_x.Clear();
			// Clears the selected row so the next click does not try to unmark a row that is no
			// longer shown.
			__xxx_____xxx_x_____x___ = null;

			int index = 0;
			foreach (_x__x_xx____xx_xxxxx_ thought in thoughts)
			{
				var row = new ___xx___xx__xx_xx__x__x(______x__xx_xx_xx__x_x_x._x_xxx_xx__xx_x_x_x__x_x, true, _xxxx_x_x___x______xx_._xxxxxxxx_x__x__x__x___x, thought, false, 0, null, null, null)
				{
					____x_xx____x_x_x_xxx_ = _xxx_x__x__x_xx_xx_xxx_x,
					BackgroundColor = __x_____x__xxx__xx___,
					_____xx__x___xx__x_____ = _x_x_x_x___x____x___xxx_,
					________x_xxxxxxx_xxxx = thought.____x_xxxxxx_x__x_xx_xxx,
					HeightRequest = 20,
					_xx_x_xxx_xx_xx_x__xxx = index,
					_x_x_xx_xx____x_x____x = __________x_____xxx_xxxx,
					____x__x_x__xx_x___x_x__ = __x___x_xxxx__x_xx__xx_
				};

				// Xwt Color is a struct, so the value is copied, given half alpha and assigned
				// back; changing the copy alone would not change the row.
				if (thought.ForgottenDateTime.HasValue)
				{
					Color faded = row.____x_xx____x_x_x_xxx_;
					faded.Alpha = 0.5;
					row.____x_xx____x_x_x_xxx_ = faded;
				}

				// The icon comes from one of three sources. Builtin kinds load from resources,
				// using this item type's assembly when the path has a given prefix. Paths that
				// pass a helper check load with a fixed limit. Any other path goes to a third
				// loader at size 12.
				if (!string.IsNullOrEmpty(thought._xxx___x___xxx__xxxxx_xx.__xxxxx_x___xxx___xx_xxx))
				{
					if (thought._xxx___x___xxx__xxxxx_xx.__x___x_xx__x__x___xx__x == ImageSourceKind.Builtin)
					{
						try
						{
							if (thought._xxx___x___xxx__xxxxx_xx.__xxxxx_x___xxx___xx_xxx.StartsWith(_xx__x___x_xx_xxx__xx_("y\\^\0;1>0K/\u001C\u0008ä¦", "Ê)1\u0008a")))
							{
								row.___xxx_xx_x_xxx____xxx_ = __xx_x___xx_xxx_x____x.___x_xxxx_xxx_x__xx____.__x_xxx_x_____xx_____x(typeof(_x__x_xx____xx_xxxxx_).Assembly, thought._xxx___x___xxx__xxxxx_xx.__xxxxx_x___xxx___xx_xxx).WithBoxSize(12);
							}
							else
							{
								row.___xxx_xx_x_xxx____xxx_ = __xx_x___xx_xxx_x____x.___x_xxxx_xxx_x__xx____.__x_xxx_x_____xx_____x(thought._xxx___x___xxx__xxxxx_xx.__xxxxx_x___xxx___xx_xxx).WithBoxSize(12);
							}
						}
						catch (Exception ex)
						{
							// A failed load is logged with the item's id, name and icon path, and
							// the row stays without an icon.
							___x__xx____x_xx___xx__.__xxxx__x__xxxxx__xxx(____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(_xx__x___x_xx_xxx__xx_("\040?\u0011\u001C\u0006\u0019\u0013¤üúðÌÂ\u008EÁÎº£¿¿ÿ\u0092\u0082Ô\u0097lku8mC^[N0*5w7\u0006\u0003\u001DT¡ÜçùèÃÃÆ\u0099\u0089\u0083îèü\u0098Ú\u008CÔ SfziDBE\u0018q' 1{_IR\u000COø®¿ºèËÀØ\u009D\u0094ª¦±ÀÚÎ×\u00876v0#*\\\u001DH", "N:½þÓßÕñá¿\u001Fáf"), new object[] { thought.Id, thought.Name, thought._xxx___x___xxx__xxxxx_xx.__xxxxx_x___xxx___xx_xxx, ex }), 1190);
						}
					}
					else if (______x__x_xxx_x____x_.___x__x_____x_x_x___xx_x(thought._xxx___x___xxx__xxxxx_xx.__xxxxx_x___xxx___xx_xxx))
					{
						try
						{
							row.___xxx_xx_x_xxx____xxx_ = __xx_x___xx_xxx_x____x.___x_xxxx_xxx_x__xx____._xxx_xx__xxxxx__xxxxx_x_(thought._xxx___x___xxx__xxxxx_xx.__xxxxx_x___xxx___xx_xxx, 200000L).WithBoxSize(12);
						}
						catch (Exception ex)
						{
							// Same handling as the builtin case: the failure is logged and the row
							// keeps no icon.
							___x__xx____x_xx___xx__.__xxxx__x__xxxxx__xxx(____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(_xx__x___x_xx_xxx__xx_("", "V±ñ7\u0005±d\u001E]#"), new object[] { thought.Id, thought.Name, thought._xxx___x___xxx__xxxxx_xx.__xxxxx_x___xxx___xx_xxx, ex }), 1196);
						}
					}
					else
					{
						row.___xxx_xx_x_xxx____xxx_ = __xx_x___xx_xxx_x____x.___x_xxxx_xxx_x__xx____._xxx_x_x_x_______x__x_xx(thought._xxx___x___xxx__xxxxx_xx.__xxxxx_x___xxx___xx_xxx, 12);
					}
				}

				// These run after the fade, so an item with its own colour loses the half alpha
				// set above.
				if (thought._x__x___xx_x_xxx_xx_xx_.HasValue)
				{
					row.____x_xx____x_x_x_xxx_ = ______x__x_xxx_x____x_._xxxx_xx__x_x__xxxx_x__(thought._x__x___xx_x_xxx_xx_xx_.Value);
				}
				if (thought.___x_xx__x____x__xxx___.HasValue)
				{
					row._____xx__x___xx__x_____ = ______x__x_xxx_x____x_._xxxx_xx__x_x__xxxx_x__(thought.___x_xx__x____x__xxx___.Value);
				}

				// A secondary click only forwards the item id. Command or Control forwards the
				// item without changing the selection. Any other click selects this row, unmarks
				// the previous one and shows an error notification when the id check fails.
				row.__x_xx_xxx_x_x_x_x_x_xx = (_xxx_xx_____________x___ item, int itemIndex, bool secondary) =>
				{
					if (secondary)
					{
						__xx__xx_xxxxxxx__xxxx__._xxxx_x__xxxxxx__x___xxx(item.__x_xxxxx__x___x_xxx_xxx.Id);
						return;
					}
					if (Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Command) || Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Control))
					{
						_x_x__xxx___xxxx___xxxx.__xxxxxxx___xxx____x_xx_(item.__x_xxxxx__x___x_xxx_xxx);
						return;
					}
					item.___xxxxx__xx_xx_xx_xxx__ = true;
					if (__xxx_____xxx_x_____x___ != null)
					{
						__xxx_____xxx_x_____x___.___xxxxx__xx_xx_xx_xxx__ = false;
					}
					// The cast holds for rows built here, since every row in this method is
					// created with that type.
					__xxx_____xxx_x_____x___ = (___xx___xx__xx_xx__x__x)item;
					// A forgotten item triggers a call with true, then a follow-up call on a
					// property when that property is set.
					if (((_x__x_xx____xx_xxxxx_)item.__x_xxxxx__x___x_xxx_xxx).ForgottenDateTime.HasValue)
					{
						_x_x__xxx___xxxx___xxxx.___x__xxx___xxxxx____(true);
						if (_x_x__xxx___xxxx___xxxx.__x_xxx___x__x__x___x_x != null)
						{
							_x_x__xxx___xxxx___xxxx.__x_xxx___x__x__x___x_x.___xx____xxxx__xx___x_xx();
						}
					}
					if (!_x_x__xxx___xxxx___xxxx.__x___xx_x_xxx_xx_x_xx(item.__x_xxxxx__x___x_xxx_xxx.Id).__xxx______x_x__xxx_x())
					{
						try
						{
							_x_x__xxx___xxxx___xxxx.___xxxx__x_xx_x_xxxx_x(item.__x_xxxxx__x___x_xxx_xxx.Id, true, null);
						}
						catch (__x___x_xxx_xxx__x__x_)
						{
							// Only this exception type is caught and turned into an error
							// notification; others escape the handler.
							_x____x_____x_x___xxx_ notification = _x____x_____x_x___xxx_._x___x__x_xx_xx______(_xxxxx__xxxxxxx_xx____xx.GetText(_xx__x___x_xx_xxx__xx_("iNAJ! +{\u0008\u000B\u0005\u0004\u001F\u0017òÄçËÐÀÆÖÊ\u00A0", "`h0+\u008C\u0088^#ü"), 0, false), _x_x__xxx___xxxx___xxxx.____x__x_xx___x_xx__x_x_, _x____x_____x_x___xxx_._x_x_xx__xx____x_x_x__.Error, _x__xx_xxxx___x_x_xx____.None);
							__xx_x___xx_xxx_x____x.___x_x__x_x__xx____._xx____x______x_xx_xxxxx(notification);
						}
					}
					else
					{
						__xxx____x___xxx_xxxx_xx notifier = __xx_x___xx_xxx_x____x.___x_x__x_x__xx____;
						_x____x_____x_x___xxx_ notification = _x____x_____x_x___xxx_._x___x__x_xx_xx______(_xxxxx__xxxxxxx_xx____xx.GetText(_xx__x___x_xx_xxx__xx_("", ""), 0, false), _x_x__xxx___xxxx___xxxx.____x__x_xx___x_xx__x_x_, _x____x_____x_x___xxx_._x_x_xx__xx____x_x_x__.Error, _x__xx_xxxx___x_x_xx____.None);
						notifier._xx____x______x_xx_xxxxx(notification);
					}
				};

				_x_xx__xx__xxxx_x_x_x_x.Add(index, row);
				___xxx_x__xx____x_xxxx_x.PackStart(row);
				index++;
			}
		}

		/// <summary>
		/// Requests only the shortfall, starting at the current count. For example, with 30 cached
		/// and a target of 100 it asks for 70 items from offset 30 and appends them.
		/// </summary>
		private void ___x_x_xxxxx_x___x___x()
		{
			if (_xxx___x_xx_xxx__x_xx.Count < __xx__x_x_x_x_xxx_xxx__x)
			{
				var page = _x_x__xxx___xxxx___xxxx.____x__x_x__xx_x_x_xxx_x(__xx_x_xx_x_____xxxx__x_, _xxx___x_xx_xxx__x_xx.Count, __xx__x_x_x_x_xxx_xxx__x - _xxx___x_xx_xxx__x_xx.Count);
				_xxx___x_xx_xxx__x_xx.AddRange(page.Thoughts);
			}
		}

		/// <summary>
		/// Does nothing when the cached list is null or empty. Otherwise it tops the list up and
		/// passes every id along with the inverted flag.
		/// </summary>
		public void ___x_xx__xx_____xxx_x(bool select)
		{
			if (_xxx___x_xx_xxx__x_xx == null || _xxx___x_xx_xxx__x_xx.Count == 0)
			{
				return;
			}
			___x_x_xxxxx_x___x___x();
			List<Guid> ids = _xxx___x_xx_xxx__x_xx.Select(thought => thought.Id).ToList();
			_x_x__xxx___xxxx___xxxx._xx_x_x___x_xxxx__xxx__._________xxxxxxxx_xxx___(ids, !select, false);
		}

		/// <summary>
		/// Gathers the forgotten items' ids and reloads them. Ids whose fresh copy is no longer
		/// forgotten are removed, so the count shown to the user matches the current state.
		/// </summary>
		public void _xxxx___xx_____xxx____x_()
		{
			if (_xxx___x_xx_xxx__x_xx != null && _xxx___x_xx_xxx__x_xx.Count > 0)
			{
				___x_x_xxxxx_x___x___x();
				List<Guid> ids = _xxx___x_xx_xxx__x_xx.Where(thought => thought.ForgottenDateTime.HasValue).Select(thought => thought.Id).ToList();
				foreach (_x__x_xx____xx_xxxxx_ thought in _x_x__xxx___xxxx___xxxx._x____xxxxx___xxxxxxx__x(ids, true).Thoughts)
				{
					if (!thought.ForgottenDateTime.HasValue)
					{
						ids.Remove(thought.Id);
					}
				}
				// The ids are acted on, and the follow-up call made, only when the returned choice
				// equals the expected text.
				if (__xx_x___xx_xxx_x____x.___x_x__x_x__xx____._x_xx__xx___xxx_xx__x_x_(
						_xxxxx__xxxxxxx_xx____xx.GetText(_xx__x___x_xx_xxx__xx_("ÈúûÍÇÈ\u0098ù¡§·\u00AD\u0085µ\u008B\u0085\u0093v\u007Fw}\u000EpOGR*$6", "Ë\u000E¡\u0011j."), 0, false),
						_xxxxx__xxxxxxx_xx____xx.GetText(_xx__x___x_xx_xxx__xx_("", "ª+ÕÌ\u0007Ø¿Ý}\\\u001A"), new string[] { ids.Count.ToString(_xx__x___x_xx_xxx__xx_("\u0018m", "")) }),
						new string[]
						{
							_xxxxx__xxxxxxx_xx____xx.GetText(_xx__x___x_xx_xxx__xx_("ÅûáèÌÄ\u009F÷ô", "Kx\u0010³\u001C# ïVJ·Õ&Vá"), 0, false),
							_xxxxx__xxxxxxx_xx____xx.GetText(_xx__x___x_xx_xxx__xx_("ÓíëÒÂÚ\u0095\u0081¨¾´»\u0089", ""), 0, false)
						}) == _xxxxx__xxxxxxx_xx____xx.GetText(_xx__x___x_xx_xxx__xx_("x4<;93J$9", "Þn\nâr¿(\u0010`"), 0, false))
				{
					_x_x__xxx___xxxx___xxxx.___xx_xx_x__x_x_xxxxx_(ids);
					__xx_xxxxx____xx_xxx_xx_(null, null);
				}
			}
		}

		/// <summary>
		/// Tops up the cache, then passes every cached id in one call.
		/// </summary>
		public void ____xx_x_x_x_____x_xxx_()
		{
			if (_xxx___x_xx_xxx__x_xx != null && _xxx___x_xx_xxx__x_xx.Count > 0)
			{
				___x_x_xxxxx_x___x___x();
				List<Guid> ids = _xxx___x_xx_xxx__x_xx.Select(thought => thought.Id).ToList();
				_x_x__xxx___xxxx___xxxx._x___x__xx_x____x_x(ids);
			}
		}

		/// <summary>
		/// Sets a date range ending now and starting the given number of days back. Nothing happens
		/// when the target object is null.
		/// </summary>
		public void __xxxx_____x_xxx___xxx__(int days)
		{
			if (___xxx_x_xxx____x_xxxx_ == null)
			{
				return;
			}
			_x___x__x_xxx_xxx__x__xx._x_x_x_xx______xx__x__x_._xxxx_xxxx___x_xxxx_();
			// For example, days = 7 gives a start exactly seven days before the current time.
			DateTime from = DateTime.Now.AddDays(days * -1);
			DateTime now = DateTime.Now;
			___xxx_x_xxx____x_xxxx_._x___x__xx_x_xx___xxxxx_._x__x_xxx_xxx__xx___xxx_ = from;
			// Ends at now only when the time is exactly midnight. Otherwise it ends at the next
			// midnight, so 14:30 becomes 00:00 of the following day.
			___xxx_x_xxx____x_xxxx_.__xx___xxxxxxx____xx__x_._x__x_xxx_xxx__xx___xxx_ = now.Date == now ? now : (now + TimeSpan.FromDays(1)).Date;
		}

		/// <summary>
		/// One logger shared by all instances, used by the icon-loading failure paths.
		/// </summary>
		private static readonly ILogger ___x__xx____x_xx___xx__ = __xxxx__xxx__xx____xxx_.GetLogger(_xx__x___x_xx_xxx__xx_("ÝøòÜ×ÍÚÔï\u008Cª¥¶\u0090\u0084\u0082×Sm\u007FyoP{SW%+", ""));

		private static readonly int _xxxx___xx___xx__xxxxxx_ = 252;

		/// <summary>
		/// A borderless popup that stays out of the taskbar and cannot be resized. Its content box
		/// sits in a scroll view with a margin of 1 inside a container with a separate background
		/// colour.
		/// </summary>
		private class _xxx______x_xxx_x__x : _xx_x__xx_x__x_x__x__
		{
			public VBox _x_xxxxxxx____x___x__xxx;

			private const int BorderWidth = 1;

			/// <summary>
			/// Starts with zero bounds, so nothing is placed until the show method computes them.
			/// </summary>
			public _xxx______x_xxx_x__x(Widget parent, bool scrollable) : base(parent)
			{
				ScreenBounds = new Rectangle(0, 0, 0, 0);
				_x_xxxxxxx____x___x__xxx = new VBox();
				var scrollView = new _xx_xx___xx__xxxxxxx__x_();
				// When not scrollable, the vertical policy Never means all content must fit within
				// the computed height.
				scrollView.VerticalScrollPolicy = scrollable ? ScrollPolicy.Automatic : ScrollPolicy.Never;
				scrollView.HorizontalScrollPolicy = ScrollPolicy.Never;
				scrollView.Content = _x_xxxxxxx____x___x__xxx;
				scrollView.Margin = 1;
				scrollView.BackgroundColor = ___xxxxxxx_x_xxx____xx_._xx__xx_x____xx_x_xxxx;

				ShowInTaskbar = false;
				Decorated = false;
				Resizable = false;
				Padding = 0;
				var container = new VBox();
				container.BackgroundColor = ___xxxxxxx_x_xxx____xx_.__x_xx_____x_x_x__x_;
				container.PackStart(scrollView, true);
				Content = container;
			}

			/// <summary>
			/// Sizes the popup to its content, places it relative to the anchor on the given
			/// screen, then shows it.
			/// </summary>
			public void __xx__xx_x__x____x_x_x__(Rectangle anchor, Screen screen)
			{
				// Resetting the request to -1 drops any earlier fixed height, so the preferred
				// size is measured from the current content.
				_x_xxxxxxx____x___x__xxx.HeightRequest = -1;

				// The extra 2 covers the scroll view's margin of 1 on the top and bottom.
				double height = _x_xxxxxxx____x___x__xxx.Surface.GetPreferredSize().Height + 2;
				var bounds = _xx_x__xx_x__x_x__x__._x_xxx_x_xx________xx_(anchor, height, _x__xx_x___xxx___xx___._xx_x______xx_x__x_x__x_, screen, false);

				ScreenBounds = bounds;
				Show();

				// When this static flag is set, the bounds are assigned again after showing the
				// popup.
				if (WelreLio._xxx_____xx_x_x_xx__x._x___x_xxxxxxxxxxxx_x__x._xx_x__x___xx_x_xxxx_x__)
				{
					ScreenBounds = bounds;
				}
			}
		}

		private partial class _x__xx__xx_xx_x____xxxx : _xxx______x_xxx_x__x
		{
			public SelectThoughtType _xx_x__xxxxxxxx_x_xx;
			public SelectLinkType _xxxx_x_xx___xxxx____;
			private List<Guid> ___xxxx__xxx___xx_x__xx_;
		}
	}
}
