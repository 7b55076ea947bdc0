/*
 * Lists thought items as a column of buttons inside this partial VBox, and runs bulk actions over
 * every item the list refers to. A nested PopupWindow builds an undecorated, fixed-size window:
 * its content VBox sits in a scroll view, inside an outer box whose background shows as a one-unit
 * frame. Its show method sizes the window to the content's preferred height and places it relative
 * to an anchor rectangle. The rebuild method disposes the old button icons and clears the
 * position-keyed button dictionary and the selected button, then creates one button per item with
 * its index, colours, icon and click handler. The bulk methods first call LoadRemainingThoughts so
 * that items not yet fetched are included, and only then collect ids.
 */
using CalsaVia.Native;
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._x_x___xxx_xx___xxx__x_;
using WelreLio.___x__xx_xxx__x__xx_xx_;
using WelreLio.___x_xx_x___xx__x__x;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.___xx__x___x__xxx__xxx
{
	public partial class _xx_x__x_xxxx_x__x___x : VBox
	{
		private class PopupWindow : _xxx_xxxxx____xxxxx___
		{
			/// <summary>
			/// Content box that rows are packed into; it is the scroll view's content, so rows
			/// scroll when the popup was built scrollable.
			/// </summary>
			public VBox _xx_xx__x_x_xxx_xxxx_x_x;

			private const int BorderWidth = 1;

			public PopupWindow(Xwt.Widget owner, bool scrollable)
				: base(owner)
			{
				// Bounds start empty; the real rectangle is computed only when the popup is shown.
				ScreenBounds = new Rectangle(0L, 0L, 0L, 0L);
				_xx_xx__x_x_xxx_xxxx_x_x = new VBox();
				ScrollView scrollView = new __x_____xx_x__xxxxxx_x_x();
				// Horizontal scrolling is always off, so the width comes only from the bounds;
				// vertical scrolling is enabled only when the constructor was asked for it.
				scrollView.VerticalScrollPolicy = ((!scrollable) ? ScrollPolicy.Never : ScrollPolicy.Automatic);
				scrollView.HorizontalScrollPolicy = ScrollPolicy.Never;
				scrollView.Content = _xx_xx__x_x_xxx_xxxx_x_x;
				// The one-unit margin lets the outer box's border colour show on each side, which
				// is why the show method adds 2 to the content height.
				scrollView.Margin = 1.0;
				scrollView.BackgroundColor = _x_x_____x____xx___xx_._xx_x_xx_xxxxxxxx_xx__xx;
				ShowInTaskbar = false;
				Decorated = false;
				Resizable = false;
				Padding = 0.0;
				VBox vBox = new VBox();
				vBox.BackgroundColor = _x_x_____x____xx___xx_.Border;
				vBox.PackStart(scrollView, expand: true);
				base.Content = vBox;
			}

			/// <summary>
			/// Reads the content's preferred height, asks the static helper for a screen rectangle
			/// using this class's width value, then applies the rectangle and shows the window.
			/// </summary>
			public void _x___xx__x___xxx_x_xxxx_(Rectangle anchor, Screen screen)
			{
				// Setting HeightRequest to -1 clears any earlier explicit height, so the preferred
				// size reflects the current rows rather than a previous request.
				_xx_xx__x_x_xxx_xxxx_x_x.HeightRequest = -1.0;
				// Adds one margin unit above and one below; a preferred height of 120 gives a
				// window height of 122.
				double height = _xx_xx__x_x_xxx_xxxx_x_x.Surface.GetPreferredSize().Height + 2.0;
				Rectangle screenBounds = _xxx_xxxxx____xxxxx___.____x__xx_x__x_xx_xx_xxx(anchor, height, _xx_x__x_xxxx_x__x___x.___xxx_x___x__xxxx______, screen, false);
				base.ScreenBounds = screenBounds;
				Show();
				// On Mac only, the same rectangle is assigned again after Show has run.
				if (_______x_xx__xx_x.IsMac)
				{
					base.ScreenBounds = screenBounds;
				}
			}
		}

		private partial class SelectionPopup : PopupWindow
		{
			public SelectThoughtType __xx_x___xxx_xxxx_x____x;

			public SelectLinkType _x_x_xx_x_____xx________;

			private List<Guid> thoughtIds;
		}

		private static readonly ___x_xx_x___xx__x__x._x_____xxxx___xx__x_x.ILogger Log = ___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._x_xxxx_xxxxxxxxx_x__x_x.GetLogger(__xxxxx__xx_____x____x("KNHvI# >y\u001A\0\u001F\u0018\u000Eîø¡ÄøÔÄÀÍ\u0090¦\u00A0°°", "6AÍÙëM_\u009E\u0008^Ô"));

		private static readonly int DefaultWidth = 252;

		public void _x__x__xx_xx______x___x_(List<___x___xxx_x_x__x_____x_.___xxx_x_____xxxxx_xxx_> thoughts)
		{
			// Each previous button's icon is disposed and nulled before the dictionary is cleared,
			// so the old rows' images are released rather than just dropped.
			foreach (_xxx______x__xx__x__x_xx entry in __x___xxxx_xxxx_xxxx___x.Values)
			{
				if (entry.__x_x_xx_xxxxxxxx_x__xx_ != null)
				{
					entry.__x_x_xx_xxxxxxxx_x__xx_.Dispose();
					entry.__x_x_xx_xxxxxxxx_x__xx_ = null;
				}
			}
			__x___xxxx_xxxx_xxxx___x.Clear();
			// Forgetting the selected button keeps the click handler from deselecting a button
			// that belonged to the old list.
			_xxx_x_xx_x_xx____x_xxx = null;
			// Running index used both as the button's index and as its dictionary key, starting at
			// 0 for the first item.
			int position = 0;
			foreach (___x___xxx_x_x__x_____x_.___xxx_x_____xxxxx_xxx_ item in thoughts)
			{
				// Every button starts from this control's shared default colours and handlers,
				// with a fixed height of 20.
				_xxx______x__xx__x__x_xx button = new _xxx______x__xx__x__x_xx(__xxx__x__x__xxxxxx__x._xxx____x___xxx____xx, true, __x_x__x__xxx_xxx____x__._x__xxx___xx_x__xxxx___x, item, false, 0, null, null, null)
				{
					_xx_xx____xxxxx_______xx = __xx_xx___xx___x__x__x__,
					BackgroundColor = _x_x_x_xxx_x____x_x_x_xx,
					_x_xx_x__xx_x___x_____x = ___x__xx_x_xx___x___x_x,
					___________xx_xx_xx__xx = item.__x_xx_x__x_x_xx__x___x,
					HeightRequest = 20.0,
					_x_xxx_x__xx_xx________ = position,
					__xx______x_xxx_x_x_xx = _xxxx_x_x_x____xxxxx__,
					_x__xx_____x___xx_x___xx = __xx____xx______xx_x_xx_
				};
				// Color is a struct, so it is copied, its alpha set to 0.5, and written back;
				// forgotten items draw with half opacity.
				if (item.ForgottenDateTime.HasValue)
				{
					Color color = button._xx_xx____xxxxx_______xx;
					color.Alpha = 0.5;
					button._xx_xx____xxxxx_______xx = color;
				}
				if (!string.IsNullOrEmpty(item.__x_xx_____xx_x_x._xxxxxxx_xx__xx_xxx__xxx))
				{
					// The icon is chosen in three ways: items of the Resource kind are loaded as a
					// resource, values accepted by the helper check are loaded with 200000 as the
					// second argument, and any other value goes to a third factory with size 12.
					if (item.__x_xx_____xx_x_x._xxx____xxx_x___xxx_xxxx == ___x___xxx_x_x__x_____x_.__xx___x______x__x___.Resource)
					{
						try
						{
							// The prefix test decides whether the resource lookup is given the
							// item type's assembly or only the name.
							if (item.__x_xx_____xx_x_x._xxxxxxx_xx__xx_xxx__xxx.StartsWith(__xxxxx__xx_____x____x("\\gs_VJ[Wn\u0004!'9M", "")))
							{
								button.__x_x_xx_xxxxxxxx_x__xx_ = _xx_____xx_xxxx_xx__xxx_._x___x_x_xxx__xx_xxxx___._____xx_xx_x__x_x_xxx(typeof(___x___xxx_x_x__x_____x_.___xxx_x_____xxxxx_xxx_).Assembly, item.__x_xx_____xx_x_x._xxxxxxx_xx__xx_xxx__xxx).WithBoxSize(12.0);
							}
							else
							{
								button.__x_x_xx_xxxxxxxx_x__xx_ = _xx_____xx_xxxx_xx__xxx_._x___x_x_xxx__xx_xxxx___._____xx_xx_x__x_x_xxx(item.__x_xx_____xx_x_x._xxxxxxx_xx__xx_xxx__xxx).WithBoxSize(12.0);
							}
						}
						catch (global::System.Exception ex)
						{
							// On failure the item id, name, icon value and exception are logged
							// with code 1190; the button is still added, just without an icon.
							Log.__xxxx_x_xxxxxxx__x_x_x_(___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(__xxxxx__xx_____x____x("_s§t\u007f{voz]\\l¥Õ¹öëäË¥¹Ê½«í¨ê\u0089p\u008E{X^L]Q@\r?=8y\u001F\u0012\u0002\u0014I5\u001D,8\u0001\u001C&\u0018\u0004>(4ÉÒÇä×ÇÍÞÐâÛâÖ\u0080ÙÏìå\u0085½\u0093\u008F\u0001\u008fh¬þ«¹¬øó\u0080ÇÃÚÜçÁÉ\u0096¿Á\u009C\u0080²¡\u008Fößáûþüñýõüì+.2JNU", "èZêÛ\u000B"), new object[]
							{
								item.Id,
								item.Name,
								item.__x_xx_____xx_x_x._xxxxxxx_xx__xx_xxx__xxx,
								ex
							}), 1190);
						}
					}
					else if (___x_xx_xx_x__xx______xx._xx__xxx___xxxxxx__xxx(item.__x_xx_____xx_x_x._xxxxxxx_xx__xx_xxx__xxx))
					{
						try
						{
							button.__x_x_xx_xxxxxxxx_x__xx_ = _xx_____xx_xxxx_xx__xxx_._x___x_x_xxx__xx_xxxx___._x_xx_x__xx_xxxxx____xx_(item.__x_xx_____xx_x_x._xxxxxxx_xx__xx_xxx__xxx, 200000L).WithBoxSize(12.0);
						}
						catch (global::System.Exception ex)
						{
							// Same handling as the resource branch, logged with code 1196.
							Log.__xxxx_x_xxxxxxx__x_x_x_(___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(__xxxxx__xx_____x____x("´\u0080cb~auLD\u0011OW/!1{\u0016\u001B\t\u001E\u0010â¬çõ\u0081ÄÀ×Ùä¸·¸\u0092\u0084\u0086Õ\u008EaxguT\u0007Z]S6-9,\u007F\u000F\u000E\u001B\u0015¬©ÄÿñÐËÛÎá\u0081\u008BöàÄ\u0090Â\u0084-([~rQLZM`\t/89CWQZ\u0004·ð¶·\u0082àÓØÐå\u009C²®\u0089ÈÒÖß~>n8\u001B\"T\u0005@", ""), new object[]
							{
								item.Id,
								item.Name,
								item.__x_xx_____xx_x_x._xxxxxxx_xx__xx_xxx__xxx,
								ex
							}), 1196);
						}
					}
					else
					{
						button.__x_x_xx_xxxxxxxx_x__xx_ = _xx_____xx_xxxx_xx__xxx_._x___x_x_xxx__xx_xxxx___.__x_xx__x___xxx___x_x__(item.__x_xx_____xx_x_x._xxxxxxx_xx__xx_xxx__xxx, 12);
					}
				}
				// These overrides run after the forgotten step, so an item that has its own colour
				// replaces the half-opacity colour set above.
				if (item._xx______xxx_x_____.HasValue)
				{
					button._xx_xx____xxxxx_______xx = ___x_xx_xx_x__xx______xx.__xx____x_____xx__xxx__(item._xx______xxx_x_____.Value);
				}
				if (item._x____x_x____x_x_x_x___x.HasValue)
				{
					button._x_xx_x__xx_x___x_____x = ___x_xx_xx_x__xx______xx.__xx____x_____xx__xxx__(item._x____x_x____x_x_x_x___x.Value);
				}
				// The handler has three branches: an alternate click passes the item id to one
				// call, a click with Command or Control held passes the item itself to another,
				// and any other click selects the button and navigates.
				button.__x_x____xx__x_x___x__ = delegate(_xxx_xxx____x_____xxxx__ clicked, int clickedIndex, bool isAlternateClick)
				{
					if (isAlternateClick)
					{
						__x_xxxxxxxx___x_x_xx_xx._x__x__xx__x___x___xxxx_(clicked._xxxxxx_x_xxx_x___x___x.Id);
					}
					else if (Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Command) || Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Control))
					{
						_xxxxxxx___xxxxx_x_xxx_._x__x__xx___xxx__xx_x(clicked._xxxxxx_x_xxx_x___x___x);
					}
					else
					{
						// Selection is tracked in one field: the clicked button is marked, the
						// previous one unmarked, and the clicked one stored.
						clicked.__xxxxx_____x_x__x___xxx = true;
						if (_xxx_x_xx_x_xx____x_xxx != null)
						{
							_xxx_x_xx_x_xx____x_xxx.__xxxxx_____x_x__x___xxx = false;
						}
						_xxx_x_xx_x_xx____x_xxx = clicked;
						// Before navigating to a forgotten item, the call with isNotCompletted set
						// to true runs, followed by the optional call on the nullable member.
						if (clicked._xxxxxx_x_xxx_x___x___x.ForgottenDateTime.HasValue)
						{
							_xxxxxxx___xxxxx_x_xxx_.__x____xxxx_xx___x_xxx_x(isNotCompletted: true);
							_xxxxxxx___xxxxx_x_xxx_._x___x_xx__xx__x____x_?.__x_x__x_xxxxxx___xx_x_();
						}
						// When the check's result method returns false, navigation is attempted;
						// if it throws the caught exception type, a warning message is shown
						// instead. When it returns true, a warning is shown and no navigation is
						// tried.
						if (!_xxxxxxx___xxxxx_x_xxx_.__xxxx___xx__xxx___xxx_x(clicked._xxxxxx_x_xxx_x___x___x.Id)._xx__xx_xxxxx__x__x__x_())
						{
							try
							{
								_xxxxxxx___xxxxx_x_xxx_.__x_x___x_x_xxx__xxx__xx(clicked._xxxxxx_x_xxx_x___x___x.Id, switchToThoughtModeOnStack: true);
							}
							catch (______x_x_x_xx_x___xxxxx)
							{
								_xx_xx_x_x_x__x_x_xxxxx_ message = _xx_xx_x_x_x__x_x_xxxxx_.__xx__xx_x__xx_______x_(__xx_xx_x_x_xx__x___xx__.GetText(__xxxxx__xx_____x____x("@qhQHWR\u0010\u0011$</\u0006\0\u001B?\u000EÔùûïÁÓË", ""), 0, false), _xxxxxxx___xxxxx_x_xxx_.___x__xxxxxx____xx___x__, _xx_xx_x_x_x__x_x_xxxxx_.____xxx_x__xx__xxx_xxx_.Warning, _xxxx_xx__xx_xx__xx__xx_.None);
								_xx_____xx_xxxx_xx__xxx_._xxxx_xx___x__x__x__x__._xx_____xx__xx_xx__xxxxx(message);
							}
						}
						else
						{
							_xx_____x_x_xxxx_x__xx__ dialogs = _xx_____xx_xxxx_xx__xxx_._xxxx_xx___x__x__x__x__;
							_xx_xx_x_x_x__x_x_xxxxx_ message = _xx_xx_x_x_x__x_x_xxxxx_.__xx__xx_x__xx_______x_(__xx_xx_x_x_xx__x___xx__.GetText(__xxxxx__xx_____x____x("¤\u0098ucan\u000F|GYH##&\u0017\u000F+\u0001\u001B\u001BæøÐîþÏÁÕÙ®¬", "£Ø-M\u0095\u0003R"), 0, false), _xxxxxxx___xxxxx_x_xxx_.___x__xxxxxx____xx___x__, _xx_xx_x_x_x__x_x_xxxxx_.____xxx_x__xx__xxx_xxx_.Warning, _xxxx_xx__xx_xx__xx__xx_.None);
							dialogs._xx_____xx__xx_xx__xxxxx(message);
						}
					}
				};
				// Keys and packing order both follow the input order, so dictionary position n
				// matches the nth visible button.
				__x___xxxx_xxxx_xxxx___x.Add(position, button);
				_xx__xxx_xx_xxx__xx__.PackStart(button);
				position++;
			}
		}

		/// <summary>
		/// Fetches only what is missing: with 50 items loaded and a total of 120, it requests 70
		/// items starting at offset 50 and appends them. Callers check the list for null first.
		/// </summary>
		private void LoadRemainingThoughts()
		{
			if (_x___x_____xxx_x_x__.Count < _x_xx______x__x_____x_)
			{
				_xx_xx_x__xx____xx__x._x__xx_xx__x__x_xx_x_xx_ result = _xxxxxxx___xxxxx_x_xxx_.___xxx__x__x____x_xxxx_(_xx_xxx__x_x____xxxx__xx, _x___x_____xxx_x_x__.Count, _x_xx______x__x_____x_ - _x___x_____xxx_x_x__.Count);
				_x___x_____xxx_x_x__.AddRange(result.Thoughts);
			}
		}

		public void __x_x_x__xx_x____x__x___(bool select)
		{
			if (_x___x_____xxx_x_x__ != null && _x___x_____xxx_x_x__.Count != 0)
			{
				LoadRemainingThoughts();
				List<Guid> list = _x___x_____xxx_x_x__.Select(thought => thought.Id).ToList();
				// All ids are passed with the inverse of select and false as flags.
				_xxxxxxx___xxxxx_x_xxx_._xxxxxx_xxx_xxxxxx_x__xx._____x_xxx_____xxx_x___(list, !select, false);
			}
		}

		public void _xxxxx_xxx_x_xx_x_xxx()
		{
			if (_x___x_____xxx_x_x__ != null && _x___x_____xxx_x_x__.Count > 0)
			{
				LoadRemainingThoughts();
				// Starts from the loaded items marked forgotten, then re-queries them with
				// forgotten items included and drops any whose fresh copy is no longer forgotten.
				List<Guid> list = _x___x_____xxx_x_x__.Where(thought => thought.ForgottenDateTime.HasValue).Select(thought => thought.Id).ToList();
				foreach (___x___xxx_x_x__x_____x_.___xxx_x_____xxxxx_xxx_ found in _xxxxxxx___xxxxx_x_xxx_.___x__x_x__x_x_x__xxx__(list, includeForgottenThoughts: true).Thoughts)
				{
					if (!found.ForgottenDateTime.HasValue)
					{
						list.Remove(found.Id);
					}
				}
				// The confirmation text is formatted with the remaining count. The dialog's answer
				// is compared as a localized string, and only a match applies the action and then
				// calls the handler with null arguments.
				if (_xx_____xx_xxxx_xx__xxx_._xxxx_xx___x__x__x__x__.__x_xx_x___xxx_xx_xx_xxx(__xx_xx_x_x_xx__x___xx__.GetText(__xxxxx__xx_____x____x("", "«\u009B@\u001EdA"), 0, false), __xx_xx_x_x_xx__x___xx__.GetText(__xxxxx__xx_____x____x("})&\":;M.\u0014\u0014\u001AòèÆþÒÆÂÃÛ¡â\u0090µ\u008F\u008E\u0086\u0084\u0090dxzuOx]YP4?", ""), new string[] { list.Count.ToString(__xxxxx__xx_____x____x("#D", "ÂÈ\u0089XÌÓ")) }), new string[]
				{
					__xx_xx_x_x_xx__x___xx__.GetText(__xxxxx__xx_____x____x("\u007F1?&6\u000EI!>", "\u008D;üw{[´"), 0, false),
					__xx_xx_x_x_xx__x___xx__.GetText(__xxxxx__xx_____x____x(";õóúúò\u008DéÐÖÜ£¡", "[X\"£/"), 0, false)
				}) == __xx_xx_x_x_xx__x___xx__.GetText(__xxxxx__xx_____x____x("HdlkIC\u001At\t", "qºâú"), 0, false))
				{
					_xxxxxxx___xxxxx_x_xxx_.__x_xx__x___xx__xx_x_xxx(list);
					_x_x__xxxxx_x_x__x_xxxx(null, null);
				}
			}
		}

		public void _x_xx__x____x__xxxx___xx()
		{
			if (_x___x_____xxx_x_x__ != null && _x___x_____xxx_x_x__.Count > 0)
			{
				LoadRemainingThoughts();
				// Every id, forgotten or not, is passed to a single call.
				List<Guid> list = _x___x_____xxx_x_x__.Select(thought => thought.Id).ToList();
				_xxxxxxx___xxxxx_x_xxx_.____xx__x__xx__xx_x_xxx(list);
			}
		}

		/// <summary>
		/// Does nothing unless the target object exists; otherwise it runs a call first and then
		/// sets a start and end on that object.
		/// </summary>
		public void __x__xx____x_xxx_xx__xx(int days)
		{
			if (_____xx_x_x_____x__x____ != null)
			{
				_x_xxx____x_x_x_xxxx_xxx._x_x__xxx_x_xx__xxxx____._xx_x__x____xxxx__xx_xx();
				// The start is the current time shifted back by days; with days 7 at 14:30 it is
				// 14:30 seven days earlier.
				DateTime startDate = DateTime.Now.AddDays(days * -1);
				DateTime now = DateTime.Now;
				_____xx_x_x_____x__x____._xx_x_x_xx__x____xxx__xx._x__xx_x__xxx___x___xx__ = startDate;
				// The end is the next midnight: at 14:30 it is the start of the following day.
				// Only when the current time is exactly midnight does it stay at that same
				// midnight.
				_____xx_x_x_____x__x____._x____x____x_x___xx__x_x._x__xx_x__xxx___x___xx__ = ((now.Date == now) ? now : (now + TimeSpan.FromDays(1.0))).Date;
			}
		}
	}
}
