/*
 * Builds a vertical box of thought rows and drives the actions taken on them. SetThoughts turns a
 * list of thoughts into clickable rows with icons and colors. Each row's click handler updates
 * which row is current and passes the choice on to the brain view model. The bulk actions (select
 * all, delete forgotten, process all) first call LoadRemainingThoughts so they act on every
 * thought, not just the part already loaded. SetDateRange writes a from/to pair into a date filter
 * object, and the nested popup window hosts a scrollable content box that is sized to its content
 * when shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.___x__xx_xx____x___x_xx_;

using Thought = global::WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.____x_xxx_x_xxxxxx_x_x_;
using EntityBase = global::WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.____xx__x_x_x_x__xxxxx_;
using IconKind = global::WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.___xx_x__x___xxxxxx____x;
using BrainViewModel = global::WelreLio.___x___________xx_x_xx._x____x_xx_____xx_xx_x_;
using SelectionCheck = global::WelreLio._xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__xxx_xxxx_____xxx_xxxx_<global::WelreLio._xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x._____x_x_xxx_x__xxxx_xxx>;
using ConflictException = global::WelreLio._xx__x_x__xx_x___x_xx_.___xxx___x__xx__x__x__xx;
using ViewModelMessage = global::WelreLio._xx__x_x__xx_x___x_xx_.____xxxxxxxxx_x_xx___xxx;
using MessageButtons = global::WelreLio._xx__x_x__xx_x___x_xx_.____xxxxxxxxx_x_xx___xxx._xxxx___x___xx_x__xxx_x_;
using MessageStyle = global::WelreLio._xx__x_x__xx_x___x_xx_.__xx_x_x_x_xxxxxx_x_x_x;
using MessageService = global::WelreLio._xx__x_x__xx_x___x_xx_._x_xxxxxx_x__xx_x__x___x;
using Localizer = global::WelreLio._xx__x_x__xx_x___x_xx_.__xxxxxxxx_x_x____x_xxx;
using PlatformInfo = global::WelreLio.Core.ClientInfo;
using ILogger = global::WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___.ILogger;
using LogManager = global::WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._xx___x_xx__x___x_x_x_x;
using LogFormat = global::WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_;
using ThoughtItem = __xx__x_x____xx_x___x_x;
using ThoughtItemBase = __x_xx_x_xxxxx_x_xxxxxxx;
using AppServices = _xxxxxxxx_xx__x___xx_x__;
using ToolboxWindow = __x__xxx_______x_xx_xxx_;
using PopupScrollView = _x_xxxx_x_x__xxxx_x___x;
using ThemeColors = ___xx__x_x____x___x_x__;

public partial class ______x___x_xxx_x___x_ : VBox
{
	/// <summary>
	/// Shared by all instances; here it records icon load failures.
	/// </summary>
	private static readonly ILogger Log = LogManager.GetLogger(___x_xx_xx_x__x___x___x("LwCoFZ+'~\u0013;\u0016\u0007\u0007\u0015ñ¦ÝóíËÙÆé¡©«¹", ";l\u008Bä¥."));

	private static readonly int PanelWidth = 252;

	/// <summary>
	/// Rebuilds the row dictionary from scratch; rows are keyed by their 0-based position in the
	/// given list and packed in the same order.
	/// </summary>
	public void SetThoughts(List<Thought> thoughts)
	{
		// The old rows go away when the dictionary is cleared, so each one's loaded image is
		// disposed and nulled first.
		foreach (ThoughtItem existing in this.___x__x_xxxx_xxx_xx____.Values)
		{
			if (existing._x___xxx__xx_xxxx____x__ != null)
			{
				existing._x___xxx__xx_xxxx____x__.Dispose();
				existing._x___xxx__xx_xxxx____x__ = null;
			}
		}
		this.___x__x_xxxx_xxx_xx____.Clear();
		// The current row is reset because it belonged to the old set; otherwise the next click
		// would clear the flag on a stale row.
		this._x_x_xxxxx_x__x__x___ = null;
		int position = 0;
		foreach (Thought thought in thoughts)
		{
			ThoughtItem row = new ThoughtItem(_x__x_xxxx_xxx_x___xxx__._x_xxx_x_xxxx__x_____xxx, true, _x______x_____xx___xx__x._xx_x_xxxxx__xx_xxxx____, thought, false, 0, null, null, null)
			{
				_x_x__x__xx_x_x___x__x_ = this._xx___xxxx_xxx__x__xx_,
				BackgroundColor = this._____x_xx_xx_x_xxx_x___,
				__x__x____xx___xxx___x_x = this._xxxx_x_xx_x_x____xxxx_x,
				_x_xxxx_xx__xxx_xx_xx__ = thought.__x_xx__x____xx_xxx__x_,
				HeightRequest = 20.0,
				__x__x_x_x__x_xx_x_x____ = position,
				_x____xxx__x_x____x___x = this.__xx_x__x_x__x___xxxx___,
				_xxxx__x_xx_xxxxx__xxxxx = this.__x_xxxx__x__x_xxx_xx_xx
			};
			// Forgotten thoughts are dimmed by halving the alpha of the row's color, which was
			// copied from the panel default just above.
			if (thought.ForgottenDateTime != null)
			{
				Color color = row._x_x__x__xx_x_x___x__x_;
				color.Alpha = 0.5;
				row._x_x__x__xx_x_x___x__x_ = color;
			}
			// An empty icon string leaves the row without an image; otherwise the icon kind
			// decides which loader is used.
			if (!string.IsNullOrEmpty(thought._x_xxx___x__xxxx_x_x__xx.___xxx___xxxx_xx_xx_x_))
			{
				if (thought._x_xxx___x__xxxx_x_x__xx._x_x__x___xxx___xx___x__ == IconKind.Resource)
				{
					try
					{
						// The prefix test decides whether the resource is looked up in the
						// assembly that defines the thought type or through the loader's default
						// lookup.
						if (thought._x_xxx___x__xxxx_x_x__xx.___xxx___xxxx_xx_xx_x_.StartsWith(___x_xx_xx_x__x___x___x("\u00A0\u0093fHcyvH\u0003wT0,~", "Rx]Ì")))
						{
							row._x___xxx__xx_xxxx____x__ = AppServices.__xx_xxx_xx_____x_x__xx.___xx_xx_xx_x_x___xxx__x(typeof(Thought).Assembly, thought._x_xxx___x__xxxx_x_x__xx.___xxx___xxxx_xx_xx_x_).WithBoxSize(12.0);
						}
						else
						{
							row._x___xxx__xx_xxxx____x__ = AppServices.__xx_xxx_xx_____x_x__xx.___xx_xx_xx_x_x___xxx__x(thought._x_xxx___x__xxxx_x_x__xx.___xxx___xxxx_xx_xx_x_).WithBoxSize(12.0);
						}
					}
					catch (Exception ex)
					{
						// A failed load is logged with the thought's id, name, icon string and the
						// exception, and the row is left without an image.
						Log.___x_____xx_x__x____xx__(LogFormat.___x__x_xxxxxx__xxx_xx_x(___x_xx_xx_x__x___x___x("¬\x000böô._\x0014~\x0019÷¥ðï\x001bfk:\x001bt\x0002´¨\x0002zf\x0012a\x001aCvÞÑ", "9Ä;®íà\u0017"), new object[]
						{
							((EntityBase)thought).Id,
							thought.Name,
							thought._x_xxx___x__xxxx_x_x__xx.___xxx___xxxx_xx_xx_x_,
							ex
						}), 1190);
					}
				}
				else if (_x__x___xxxxxx__x_xxxxxx._xxx__x___xxx__x_xxxx_xx(thought._x_xxx___x__xxxx_x_x__xx.___xxx___xxxx_xx_xx_x_))
				{
					try
					{
						// Failures here are logged the same way as resource failures.
						row._x___xxx__xx_xxxx____x__ = AppServices.__xx_xxx_xx_____x_x__xx.__xx_x__xx___x_xx__xxxxx(thought._x_xxx___x__xxxx_x_x__xx.___xxx___xxxx_xx_xx_x_, 200000L).WithBoxSize(12.0);
					}
					catch (Exception ex)
					{
						Log.___x_____xx_x__x____xx__(LogFormat.___x__x_xxxxxx__xxx_xx_x(___x_xx_xx_x__x___x___x("¬\x000böô._\x0014~\x0019÷¥ðï\x001bfk:\x001bt\x0002´¨\x0002zf\x0012a\x001aCvÞÑ", "=§G\u0011"), new object[]
						{
							((EntityBase)thought).Id,
							thought.Name,
							thought._x_xxx___x__xxxx_x_x__xx.___xxx___xxxx_xx_xx_x_,
							ex
						}), 1196);
					}
				}
				else
				{
					// Any other icon string goes to a third loader with a size of 12, without a
					// try/catch.
					row._x___xxx__xx_xxxx____x__ = AppServices.__xx_xxx_xx_____x_x__xx._x__xx_xx__x_xx__x__xxxx(thought._x_xxx___x__xxxx_x_x__xx.___xxx___xxxx_xx_xx_x_, new int?(12));
				}
			}
			// An explicit thought color replaces the row color, so a forgotten thought with its
			// own color loses the 0.5 alpha set above.
			if (thought.__x____xx_xx__xx_____xxx != null)
			{
				row._x_x__x__xx_x_x___x__x_ = _x__x___xxxxxx__x_xxxxxx._xxxx___x_xxxx_x_____xx_(thought.__x____xx_xx__xx_____xxx.Value);
			}
			if (thought.__x__xxxx__x_____xxx_x != null)
			{
				row.__x__x____xx___xxx___x_x = _x__x___xxxxxx__x_xxxxxx._xxxx___x_xxxx_x_____xx_(thought.__x__xxxx__x_____xxx_x.Value);
			}
			// Called on every click. An activation, a Command/Control click and a plain click are
			// handled in that order of priority, and each earlier case returns.
			row.__x__xxxx_x___xxx_xx_x_ = delegate(ThoughtItemBase item, int itemIndex, bool activate)
			{
				if (activate)
				{
					__xxx_x______xx_x__x____._x_xxx__xx___xx__x__xxxx(item._x_xxxx_x___xxxx_x_xx_x.Id);
					return;
				}
				// With Command or Control held, the thought goes to the view model and the row's
				// current state is left as it was.
				if (Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Command) || Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Control))
				{
					((BrainViewModel)this._x__xx__x_xx___x__x_x___).___x_xxxx_xxx_x__xxx_x(item._x_xxxx_x___xxxx_x_xx_x);
					return;
				}
				// A plain click marks this row, unmarks the previous one and remembers this row.
				// This keeps at most one row marked.
				item.__xx_x_x_x__xxxxx____xx = true;
				if (this._x_x_xxxxx_x__x__x___ != null)
				{
					this._x_x_xxxxx_x__x__x___.__xx_x_x_x__xxxxx____xx = false;
				}
				this._x_x_xxxxx_x__x__x___ = (ThoughtItem)item;
				// A forgotten thought also triggers a view model call with true and, if present, a
				// follow-up call on a view model member.
				if (((Thought)item._x_xxxx_x___xxxx_x_xx_x).ForgottenDateTime != null)
				{
					((BrainViewModel)this._x__xx__x_xx___x__x_x___)._x__xx_xxx____x__x_xx_(true);
					if (((BrainViewModel)this._x__xx__x_xx___x__x_x___)._xxxx__x______xxxxxx_x != null)
					{
						((BrainViewModel)this._x__xx__x_xx___x__x_x___)._xxxx__x______xxxxxx_x._xxxx__xxxxx_x_xx___xx__();
					}
				}
				// If the check on the thought's id fails, the view model is asked to act on the
				// id. A ConflictException from that call is shown to the user as a localized
				// message instead of propagating.
				if (!((SelectionCheck)((BrainViewModel)this._x__xx__x_xx___x__x_x___).___xx_xxx___xx_______xxx(item._x_xxxx_x___xxxx_x_xx_x.Id)).____xxxx__xxxxxx_x_xxxx())
				{
					try
					{
						((BrainViewModel)this._x__xx__x_xx___x__x_x___)._xxx____x_x____xx___x__x(item._x_xxxx_x___xxxx_x_xx_x.Id, true, null);
					}
					catch (ConflictException)
					{
						ViewModelMessage viewModelMessage = ViewModelMessage._____x__x__x__xx_xxx__x_(Localizer._x__x_x___________x____x(___x_xx_xx_x__x___x___x("\u008F¬£¤¿\u0082\u0089Ý®jfepvQe@j3!97)\u0001", "Ë\"ýÖ^-\u0087"), 0, false), ((BrainViewModel)this._x__xx__x_xx___x__x_x___).___x_______x__x__xxxx___, MessageButtons.OkCancelDetail, MessageStyle.Default);
						AppServices.___x_xxx_x__xx_xxxxx_xx._xx____x____xx_xx___x__x(viewModelMessage);
					}
					return;
				}
				// When the check passes, a second localized message with the same buttons and
				// style is shown, and the view model is not called.
				MessageService messageService = AppServices.___x_xxx_x__xx_xxxxx_xx;
				ViewModelMessage notPossibleMessage = ViewModelMessage._____x__x__x__xx_xxx__x_(Localizer._x__x_x___________x____x(___x_xx_xx_x__x___x___x("?\u0011\u000Bíûä¹ÊÍÃÆÝ©¼\u0081¹\u0091\u008B\u0085\u0095\u009CsIywtHJPU%", "å\u000Fú}|®¦"), 0, false), ((BrainViewModel)this._x__xx__x_xx___x__x_x___).___x_______x__x__xxxx___, MessageButtons.OkCancelDetail, MessageStyle.Default);
				messageService._xx____x____xx_xx___x__x(notPossibleMessage);
			};
			// Adding by position means the dictionary keys match pack order, from 0 to count minus
			// 1.
			this.___x__x_xxxx_xxx_xx____.Add(position, row);
			this._x__________xx_xx_x_xxxx.PackStart(row);
			position++;
		}
	}

	/// <summary>
	/// Fetches only the missing tail. For example, with 50 of 120 thoughts loaded, it requests 70
	/// starting at offset 50 and appends them. When everything is loaded, nothing is fetched.
	/// </summary>
	private void LoadRemainingThoughts()
	{
		if (this.__x_x___xxx_xxx__xx_xxxx.Count < this.________x______x_xxx__x)
		{
			int missing = this.________x______x_xxx__x - this.__x_x___xxx_xxx__xx_xxxx.Count;
			this.__x_x___xxx_xxx__xx_xxxx.AddRange(((BrainViewModel)this._x__xx__x_xx___x__x_x___).____xx_xxx__x__x_x_x____(this.____x_x_______x___x__x, this.__x_x___xxx_xxx__xx_xxxx.Count, missing).Thoughts);
		}
	}

	/// <summary>
	/// A null or empty list returns at once, before anything is loaded or sent.
	/// </summary>
	public void SelectAll(bool select)
	{
		if (this.__x_x___xxx_xxx__xx_xxxx == null || this.__x_x___xxx_xxx__xx_xxxx.Count == 0)
		{
			return;
		}
		// Loading first makes the id list cover every thought, not just the rows fetched so far.
		this.LoadRemainingThoughts();
		List<Guid> ids = (from thought in this.__x_x___xxx_xxx__xx_xxxx
		select ((EntityBase)thought).Id).ToList<Guid>();
		((BrainViewModel)this._x__xx__x_xx___x__x_x___).______xxxxxx_x_xx_x_x_x_.____x_x__x_xx___x_xxx___(ids, !select, false);
	}

	/// <summary>
	/// Collects the ids of forgotten thoughts, drops any that the view model now reports as not
	/// forgotten, and deletes the rest only after confirmation.
	/// </summary>
	public void DeleteForgottenThoughts()
	{
		if (this.__x_x___xxx_xxx__xx_xxxx != null && this.__x_x___xxx_xxx__xx_xxxx.Count > 0)
		{
			this.LoadRemainingThoughts();
			List<Guid> ids = (from thought in this.__x_x___xxx_xxx__xx_xxxx
			where thought.ForgottenDateTime != null
			select ((EntityBase)thought).Id).ToList<Guid>();
			// The view model is asked again for the current state of those ids, because a thought
			// may have been restored since the list was loaded. Any thought returned without a
			// forgotten date is taken out of the id list.
			foreach (Thought thought in ((BrainViewModel)this._x__xx__x_xx___x__x_x___)._x_xxx_x_____x_xxxx____x(ids, true).Thoughts)
			{
				if (thought.ForgottenDateTime == null)
				{
					ids.Remove(((EntityBase)thought).Id);
				}
			}
			// The prompt shows the remaining count and two localized button labels. Deletion runs
			// only if the returned label equals the localized confirm text.
			if (AppServices.___x_xxx_x__xx_xxxxx_xx._xx_xx__x_x_xx_x_x___x_x(Localizer._x__x_x___________x____x(___x_xx_xx_x__x___x___x("", "S¸üK\u0008®\u00A0k}"), 0, false), Localizer._x__x_x___________x____x(___x_xx_xx_x__x___x___x("", "GÆ@\u008A\u008CJÉ"), new string[]
			{
				ids.Count.ToString(___x_xx_xx_x__x___x___x("ur", ""))
			}), new string[]
			{
				Localizer._x__x_x___________x____x(___x_xx_xx_x__x___x___x("mCI0$<w/,", "4&pdû8Q"), 0, false),
				Localizer._x__x_x___________x____x(___x_xx_xx_x__x___x___x("uK18<4O+\u000E\u0018\u001Eáç", "Fë\u0010ô¯ïý"), 0, false)
			}) == Localizer._x__x_x___________x____x(___x_xx_xx_x__x___x___x("", "ó@ÛU¥u\u0080&¿"), 0, false))
			{
				((BrainViewModel)this._x__xx__x_xx___x__x_x___)._x___x_xx__x__x____xx__(ids);
				// After deleting, the refresh handler is invoked with null sender and arguments.
				this._xx_x_x_xx__x_xx_x__x__x(null, null);
			}
		}
	}

	/// <summary>
	/// Loads the rest of the list, then hands the id of every thought to the view model in one
	/// call.
	/// </summary>
	public void ProcessAllThoughts()
	{
		if (this.__x_x___xxx_xxx__xx_xxxx != null && this.__x_x___xxx_xxx__xx_xxxx.Count > 0)
		{
			this.LoadRemainingThoughts();
			List<Guid> ids = (from thought in this.__x_x___xxx_xxx__xx_xxxx
			select ((EntityBase)thought).Id).ToList<Guid>();
			((BrainViewModel)this._x__xx__x_xx___x__x_x___).__xxxx_x___xx______xxxx(ids);
		}
	}

	/// <summary>
	/// With no filter object present, it returns without calling the static method below.
	/// </summary>
	public void SetDateRange(int days)
	{
		if (this.__x_____x___x__x___xxxx_ == null)
		{
			return;
		}
		__x__xxx______x_x_x_____.___x_______x_x_x_xx_x__._xxxxxx_xxxxx_x__x___xx_();
		// The start is the current moment minus the given days. For example, days = 7 at 14:30
		// gives 14:30 seven days earlier.
		DateTime from = DateTime.Now.AddDays((double)(days * -1));
		DateTime now = DateTime.Now;
		this.__x_____x___x__x___xxxx_._xx_x_x_xx_xxx______xxx_.___x_xx_x___xxx_xx__xx_ = from;
		// The end is rounded up to the next midnight unless now is exactly midnight. At 14:30 the
		// end becomes 00:00 of the following day, so the whole current day is included.
		this.__x_____x___x__x___xxxx_.____xx_x__x___x__x__x_.___x_xx_x___xxx_xx__xx_ = ((now.Date == now) ? now : (now + TimeSpan.FromDays(1.0)).Date);
	}

	/// <summary>
	/// Borderless, non-resizable toolbox window kept off the taskbar. Its content box sits in a
	/// scroll view with a 1-pixel margin over a frame color, which draws the border.
	/// </summary>
	private class PopupListWindow : ToolboxWindow
	{
		public PopupListWindow(Widget owner, bool verticalScroll) : base(owner)
		{
			// Zero bounds are set until ShowAt places the window.
			base.ScreenBounds = new Rectangle(0.0, 0.0, 0.0, 0.0);
			this.ContentBox = new VBox();
			// Horizontal scrolling is never shown; vertical scrolling is automatic only when
			// requested by the constructor argument.
			ScrollView scrollView = new PopupScrollView
			{
				VerticalScrollPolicy = (verticalScroll ? ScrollPolicy.Automatic : ScrollPolicy.Never),
				HorizontalScrollPolicy = ScrollPolicy.Never,
				Content = this.ContentBox,
				Margin = 1.0,
				BackgroundColor = ThemeColors._xxx_xxx_xxxx_x_xxx__x__
			};
			base.ShowInTaskbar = false;
			base.Decorated = false;
			base.Resizable = false;
			base.Padding = 0.0;
			VBox frame = new VBox();
			frame.BackgroundColor = ThemeColors.__xx_x_xxxxxx__xxxx__xx;
			frame.PackStart(scrollView, true);
			base.Content = frame;
		}

		public void ShowAt(Rectangle anchorBounds, Screen screen)
		{
			this.ContentBox.HeightRequest = -1.0;
			// The height request is cleared first so the preferred height reflects the current
			// content. 2 is added for the 1-pixel margin at the top and bottom, and the width
			// comes from the outer class's static field.
			Rectangle bounds = ToolboxWindow._xx_x____xx___xx__x__x_x(anchorBounds, this.ContentBox.Surface.GetPreferredSize(false).Height + 2.0, ______x___x_xxx_x___x_._xx_x___xxxxx_xxxx__x_xx, screen, false);
			base.ScreenBounds = bounds;
			base.Show();
			// On Windows the bounds are assigned a second time after Show.
			if (PlatformInfo.IsWindows)
			{
				base.ScreenBounds = bounds;
			}
		}

		public VBox ContentBox;

		/// <summary>
		/// Matches the 1.0 margin and the 2.0 added to the measured height.
		/// </summary>
		private const int BorderSize = 1;
	}

	private partial class _xx__xxxxxx_xxx_xxx_xx : PopupListWindow
	{
		public SelectThoughtType ThoughtSelection;

		public SelectLinkType LinkSelection;

		private List<Guid> thoughtIds;
	}
}
