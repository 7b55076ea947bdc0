/*
 * Builds and shows the application's popup and main menus from predefined item lists using the Xwt
 * toolkit. Almost every method follows the same sequence: create a menu with
 * _x__x__x_x_x__xx_xx__xxx, fill it from one static item list with ___x___xx____x_x__x_x_, then
 * pop it up over an anchor widget, at given coordinates, or over the fallback widget
 * _______xx_xxx___xx_x_x_. Several methods first put a highlight on the shared object
 * __xx____x_x_xxx_x_x__xx_._____xxxxxxxxxx__x and attach a Closed handler that schedules its
 * removal with a delay argument of 50. _xxx__xxxxx_xx_x__xx__x instead builds the window's main
 * menu and attaches it. All state lives in statics of other classes, so these methods keep no
 * fields of their own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;
using Ixlerio._x_x_xxxx______xx___x__x;
using Ixlerio.__x________x_x_xx_____x_x;
using Ixlerio._x__xx_xxx_x_xx_x__xx__x;
using WelreLio.garvabex;
using Ixlerio.x_________x_x___x_____x;
using Ixlerio._x_xx__xx__x____x______;
using Ixlerio._____x_x___x_x_x____x_x_;
using Ixlerio.__xx___x_x_x__x______x;
using Ixlerio.__x____x_x_____xxx_x;
using Ixlerio._xx____xxxx_x_______x;
using WelreLio._xxxx__xx_x_x____x___x_xxx;
using WelreLio._xx____x_xxx_xx____x___;
using WelreLio._x_x___x___xxx__x_x_____;
using Ixlerio.___x_xxxx_____x_x___x;
using WelreLio._____xx________x___x_x;
using Ixlerio.___xx__xx_xx_x__x_x_;
using Ixlerio._x_x__xxxxx__xxx__x______;
using Ixlerio._x_______xxxxx_xx_xx_;
using WelreLio._xxxx__xx_x_x____x___x_xxx.__x_x__x_x_xxx___xx_xxx;
using WelreLio.garvabex._x____x___x__x__xx_xx__;
using Ixlerio._x_xx__xx__x____x______.__xxx_xxxx___x___x_xxx_xx_x_;
using Ixlerio._x_x_x_x_xxxxx_x___x_x_x__.__x__x____x_xxx_xxx__x;
using WelreLio.___xx__xxx____xx_xxx___;
using Ixlerio._x_x_xx__xx_xxx____x_x_x_.__x_x_x_xx___xx_x_x__xx;
using WelreLio.garvabex._x_________xx____x_____x.__xx_______x_x___x_x__x_x;
using WelreLio._________xxx_______x___.__xxxx_x__x_xx_xxx_x_;
using WelreLio._x_x_xxxxxx_xxx___x____.__x_xx__xxx_x_x_xxxxx_;
using Ixlerio.__xx____x___x_x_x_____x_;
using Ixlerio._xx__x_x_x____xxxx___x._x__xxx_x__x________xx__x;
using Ixlerio.______x__xx_xxxxx_xx_x.__xxx_x_x_x__xxxx_x____;
using WelreLio.________x__xx_x_xxx_;
using WelreLio.__xxxx_xxxxxxxx_x___xx_xx;
using WelreLio.___xx_____x_x________x.___x__x_xx_______xx__x;
using Ixlerio._____xx_x_x____xx__x_xxxx.__xx_xx_____xx__xx__xx;
using Ixlerio._____x__x_x_________xx__;
using Ixlerio.___xxxxx_x____x_x_xx.__xx__xxx_x_xxx__x;
using Ixlerio._xx_xx___x_xxx_xxxx;
using Ixlerio.___x__xxxx__xxx__x_x.___xxx_x_xxxx__x____xxxx;
using WelreLio.___xx__xxx____xx_xxx___.___xxxx__x_x_xx__xxx;
using WelreLio._____xx_______xx__x___x_.xx_xxxxx_x__x_x__x_;
using Ixlerio._xx__xxxx__x__xxx_x____x._xx_x_x_x_x_x__x_x_x__xx;
using WelreLio._xx__x_____x_x974.__x__x___x___x__xxxxxx_;
using WelreLio.___xx__xxx____xx_xxx___.__x_xxx_xx___x_x_x_x_xx;
using WelreLio.garvabex._xxxx_x_x_x_x__xx_____;
using Ixlerio._x_x_xxxx______xx___x__x.__x____x_x_x__x_x_x_x_x_x_x;
using WelreLio.__xx__x_xxxx_x_x__x_xx______;
using WelreLio.____x_xxx_x_xx__xx_____xx.__x__xx___x_x__x_x_xx;
using WelreLio._________xxx_______x___;
using WelreLio______xx_xx_x__x___xx_x;
using Ixlerio._______x_x__xx____x___;
using Ixlerio._____xx__x______x__xx.__x_x_x_xxxx_xx_x_x____;
using WelreLio.garvabex._xxxxx_xx_x__x_x_x____x.__x_xx__xxxxx____x____xxx.__xxxxx_x__x______x;
using WelreLio_.__xx_x___x_x____x_xx;
using Ixlerio.___xx__x______x____x_x.x_______xx_xx_x_x_xxxxxx;
using Ixlerio._______xx__x__x______;
using Ixlerio._____x___xxxx_x_xxx.__xx__xxx______x_____x_;
using Ixlerio.__xxx__________xx_xxxx;
using Ixlerio._x_xx_x__x_xxxx___x_xxxx_;
using Ixlerio._xxx_x___xx_x__x____.__x_xx____x_xx_x_x___x;
using WelreLio.___xx___xx_x___x___.__x_x___x_x_x_xx___;
using Ixlerio.___x_x__x__x_xxxx_x__xx;
using Ixlerio.___x__x___xx_xx_x__x_x;
using Ixlerio._x___x_xx_x_xxx___xxx__x;
using Ixlerio.___xx___x___xx_x_x_x___.__xx_______xxxx_x__x_;

namespace WelreLio._xxx_x_x_____xx____x__x
{
	public partial class _x_____x_x__x_xx_xxx_xx
	{
		/// <summary>
		/// Shows the _x_x_x_xxx_xxx___x_xxxx list as a popup over the main window's content,
		/// without an anchor or coordinates.
		/// </summary>
		public static void _x__x_x_x_xxxx_x___x___x()
		{
			var menu = _x__x__x_x_x__xx_xx__xxx();
			// The first argument is always null and the fifth and sixth are true in the popup
			// builders below; only the main-menu builder and the extra-items builder change the
			// last two.
			___x___xx____x_x__x_x_(null, menu, _x_x_x_xxx_xxx___x_xxxx, __xx____x_x_xxx_x_x__xx_.__x_xx_xx_x__x_x_xx_x_xx, true, true);

			// Once the menu closes, the scheduled callback clears any highlight. It does so only
			// if a second static value is still null, so the highlight is kept while that value is
			// set. The callback returns false each time.
			menu.Closed += (sender, e) => 
				__xxx__xxxxxx_xx_x_xxx.____x_xxx_xxxx_x___x_x(50,
					() =>
					{
						if (__xx____x_x_xxx_x_x__xx_._____xxxxxxxxxx__x != null && _x_x__x_x__xx__xx_xx__x_.___x_xxxx___x__x__xxx_xx == null)
						{
							// The null is cast to the highlight type so the compiler picks the
							// overload that takes that type; an uncast null could match more than
							// one overload.
							__xx____x_x_xxx_x_x__xx_._____xxxxxxxxxx__x._xx_x_xx__x_xx____xxxxx_((WelreLio.___xx__xxx____xx_xxx___.__x_x__x_x_xxx___xx_xxx._xx__x_x__xx____xxxx_x_x)null);
						}

						return false;
					}
				);

			// The popup is placed over the main window's content, not over
			// _______xx_xxx___xx_x_x_, so any other window's content is ignored here.
			menu.Popup(__xx____x_x_xxx_x_x__xx_.__x_xx_xx_x__x_x_xx_x_xx.Content);
		}


		/// <summary>
		/// Shows a context menu for whatever the view currently points at. In text-edit mode it
		/// hands off to the editor at the caret. Otherwise it uses the selected link or thought.
		/// With neither a selection nor either view flag set, it does nothing.
		/// </summary>
		public static void _x_x_xx_xx___x__xxx___()
		{
			var brainView = __xx____x_x_xxx_x_x__xx_._xxx___xxx___x_xxxxx__x_;
			var viewState = brainView.__x__x__x__x_x___xxx_x;
			WelreLio.___xx__xxx____xx_xxx___.__x_x__x_x_xxx___xx_xxx.__xx__xx_x_xx_x_xx_x link = null;
			WelreLio.___xx__xxx____xx_xxx___.__x_x__x_x_xxx___xx_xxx._xxxx__xxx_____x__xx__x_ thought = null;
			List<_x__x_xx_xxx___x__x_x> items = null;
			Menu menu = null;
			float x = 0f;
			float y = 0f;
			Widget anchor = null;
			// Both view flags false means there is nothing to act on, so the method returns before
			// any state is read.
			if (!brainView._x_x___xx_xxxx__x_x____ && !brainView._xxx_____x___x_x__x_x_x_)
				return;

			// The editing branch always returns. The selection-based menu built below is reached
			// only when _xxx_____x___x_x__x_x_x_ is false and _x_x___xx_xxxx__x_x____ is true.
			if (brainView._xxx_____x___x_x__x_x_x_)
			{
				var editor = brainView.__x_xxxx_xx_xx__x__xx_;
				var document = editor._xx_x_x_x__x_xxx__x__;
				// The caret rectangle gives the anchor point: horizontally centred (MidX) and just
				// below the caret line (Bottom).
				var caretRect = document._x_xx__xxxx_x__________x(document.___x__xx__x_xx_xxxx_xxx._xxx__x_x_xxxxx_x_____xx);
				x = caretRect.MidX;
				y = caretRect.Bottom;

				var textLink = document.__xxxx__x_x__x_____xxxxx(document.___x__xx__x_xx_xxxx_xxx._xxx__x_x_xxxxx_x_____xx);
				// The word is looked up at a different position (___xx_xx____xx__x_x____) from the
				// one used for the caret rectangle and the link.
				string word = document.___xxx__x_x___xx_xx__x._xxx_xxx__xx__xxx_x_xx__(document.___x__xx__x_xx_xxxx_xxx.___xx_xx____xx__x_x____, out _x___x_xxxx____x_x_x_x_x wordStart, out _x___x_xxxx____x_x_x_x_x wordEnd);

				// The first editor call runs only when no link sits at the caret and the document
				// check accepts the word. In every other case, including a link being present, the
				// second editor call runs.
				if (textLink == null && document.__x_xxxx_x____xxx___(word))
				{
					// textLink is always null at this point, so passing it forwards no link.
					editor._x__xx_x____x____xx_x_x._x__x_x___x___x_x_xxx_xx(x, y, document.___x__xx__x_xx_xxxx_xxx.___xx_xx____xx__x_x____, textLink, null);
					return;
				}

				editor.__x__x_____xxx___x_xxx_(x, y, document.___x__xx__x_xx_xxxx_xxx._xxx__x_x_xxxxx_x_____xx);
				return;
			}

			// A selected link takes priority over a selected thought. If both are non-null, only
			// the link branch runs.
			var selection = viewState._xxxx_xxx_xxx_xxxxx;
			if (selection._x_xx__xxxx_x_xxx_xxx__x != null)
			{
				// The selected object is cast to __x__x_x_xx_xx_x_x___ to read its Id, which is
				// then used to resolve the link through an out parameter.
				selection._xx___xx_x_x__x_x_xx_x__(((__x__x_x_xx_xx_x_x___)selection._x_xx__xxxx_x_xxx_xxx__x).Id, out link, WelreLio.___xx__xxx____xx_xxx___.__x_x__x_x_xxx___xx_xxx.__xxx_x__x____x___x___x.Default);
				items = _x_x_x_xxx_xxx___x_xxxx;
				// The popup position comes from the resolved link's point, in the coordinates of
				// the _x_xx_xx_x____x_xxx__x_x widget used as the anchor.
				x = link.___xxx__xxx____xxxx_xx__.X;
				y = link.___xxx__xxx____xxxx_xx__.Y;
				anchor = brainView._x_xx_xx_x____x_xxx__x_x;
			}
			else if (selection._xx_xx_xx__xxx__xxxx___x != null)
			{
				// Same resolution as the link branch, but for a thought and a different item list.
				selection.__xxxxxxx_xx__xx_x___x(((__x__x_x_xx_xx_x_x___)selection._xx_xx_xx__xxx__xxxx___x).Id, out thought);
				items = __xxxxx__x__xxx__xx_xxx;
				x = thought._xx___xxxx_x________x__x.X;
				y = thought._xx___xxxx_x________x__x.Y;
				anchor = brainView._x_xx_xx_x____x_xxx__x_x;
			}
			else
				return;

			menu = _x__x__x_x_x__xx_xx__xxx();
			___x___xx____x_x__x_x_(null, menu, items, __xx____x_x_xxx_x_x__xx_.__x_xx_xx_x__x_x_xx_x_xx, true, true);
			// Unlike the handler in the first method, this one clears the highlight whenever the
			// shared object exists, with no second condition.
			menu.Closed += (sender, e) =>
			{
				__xxx__xxxxxx_xx_x_xxx.____x_xxx_xxxx_x___x_x(50,
					() =>
					{
						if (__xx____x_x_xxx_x_x__xx_._____xxxxxxxxxx__x != null)
						{
							__xx____x_x_xxx_x_x__xx_._____xxxxxxxxxx__x._xx_x_xx__x_xx____xxxxx_((WelreLio.___xx__xxx____xx_xxx___.__x_x__x_x_xxx___xx_xxx._xx__x_x__xx____xxxx_x_x)null);
						}
						return false;
					});
			};
			// anchor, x and y are always assigned by one of the two selection branches before this
			// point.
			menu.Popup(anchor, x, y);
		}


		/// <summary>
		/// Fallback anchor: the content of _x______xx___xx____x_xxx._x_x_xx_xxxxxxx__xx_xx__ when
		/// that is set, otherwise the main window's content. It is re-evaluated on every read, so
		/// it follows whichever value is current.
		/// </summary>
		private static Widget _______xx_xxx___xx_x_x_ => _x______xx___xx____x_xxx._x_x_xx_xxxxxxx__xx_xx__ == null
			? __xx____x_x_xxx_x_x__xx_.__x_xx_xx_x__x_x_xx_x_xx.Content
			: _x______xx___xx____x_xxx._x_x_xx_xxxxxxx__xx_xx__.Content;

		/// <summary>
		/// Highlights the item with the given id as a Tag highlight, then shows the
		/// _x_x__x__x________x_xx__ menu. The highlight and the two copied values are set before
		/// the menu is created, so the menu's items can read them while it is open.
		/// </summary>
		public static void __x_xxx__x__xx_xx_xx(Guid id)
		{
			var highlight = new WelreLio.___xx__xxx____xx_xxx___.__x_x__x_x_xxx___xx_xxx._xx__x_x__xx____xxxx_x_x(id, ____x_______xxx_x_x__xxx._____x_xxxxxx__xxx_x__.Tag, WelreLio.___xx__xxx____xx_xxx___.__x_x__x_x_xxx___xx_xxx.__xxx_x__x____x___x___x.None);
			__xx____x_x_xxx_x_x__xx_._____xxxxxxxxxx__x._xx_x_xx__x_xx____xxxxx_(highlight);
			// Copies two of the shared object's current values into two other properties. The
			// Closed handler below resets those properties to null.
			__xx____x_x_xxx_x_x__xx_._____xxxxxxxxxx__x._x___x_xxx__xx_x__x___xx = __xx____x_x_xxx_x_x__xx_._____xxxxxxxxxx__x._____xxx____x_x_xxx_xx_;
			__xx____x_x_xxx_x_x__xx_._____xxxxxxxxxx__x.___x_x_x__xxx_x_xxx__x_ = __xx____x_x_xxx_x_x__xx_._____xxxxxxxxxx__x._xxx____x_______xx__x_xx;

			var menu = _x__x__x_x_x__xx_xx__xxx();
			___x___xx____x_x__x_x_(null, menu, _x_x__x__x________x_xx__, __xx____x_x_xxx_x_x__xx_.__x_xx_xx_x__x_x_xx_x_xx, true, true);

			menu.Closed += (sender, e) => 
				__xxx__xxxxxx_xx_x_xxx.____x_xxx_xxxx_x___x_x(50,
					() =>
					{
						if (__xx____x_x_xxx_x_x__xx_._____xxxxxxxxxx__x != null)
						{
							// Closing undoes everything set above: the highlight is cleared and
							// both copied properties are nulled, but only if the shared object
							// still exists.
							__xx____x_x_xxx_x_x__xx_._____xxxxxxxxxx__x._xx_x_xx__x_xx____xxxxx_((WelreLio.___xx__xxx____xx_xxx___.__x_x__x_x_xxx___xx_xxx._xx__x_x__xx____xxxx_x_x)null);
							__xx____x_x_xxx_x_x__xx_._____xxxxxxxxxx__x._x___x_xxx__xx_x__x___xx = null;
							__xx____x_x_xxx_x_x__xx_._____xxxxxxxxxx__x.___x_x_x__xxx_x_xxx__x_ = null;
						}

						return false;
					}
				);

			menu.Popup(_______xx_xxx___xx_x_x_);
		}


		/// <summary>
		/// Shared placement rule: a null anchor shows the menu over the fallback widget. Any other
		/// anchor is passed, together with the menu, to
		/// _________x__xxxx______x._xxx__xx_x_xxx__xx_xx__.
		/// </summary>
		private static void _xx_xxxx_xxx_x_____xxx__(Menu menu, Widget anchor)
		{
			if (anchor == null)
				menu.Popup(_______xx_xxx___xx_x_x_);
			else
				_________x__xxxx______x._xxx__xx_x_xxx__xx_xx__(menu, anchor);
		}


		/// <summary>
		/// Each of the following anchor-taking builders differs only in its item list. Each returns
		/// the menu after it has already been shown, so callers can keep a reference.
		/// </summary>
		public static Menu __x_x__x_x_x_xxx_xxxxxxx(Widget anchor)
		{
			var menu = _x__x__x_x_x__xx_xx__xxx();

			___x___xx____x_x__x_x_(null, menu, _x___x_x_x_xx_x____x_x, __xx____x_x_xxx_x_x__xx_.__x_xx_xx_x__x_x_xx_x_xx, true, true);

			_xx_xxxx_xxx_x_____xxx__(menu, anchor);

			return menu;
		}


		public static Menu _x_xx__xx_xxxx___x_x_x_(Widget anchor)
		{
			var menu = _x__x__x_x_x__xx_xx__xxx();

			___x___xx____x_x__x_x_(null, menu, __x____x_x__xx________, __xx____x_x_xxx_x_x__xx_.__x_xx_xx_x__x_x_xx_x_xx, true, true);

			_xx_xxxx_xxx_x_____xxx__(menu, anchor);

			return menu;
		}


		public static Menu _x__x_xx__xxx_x_xx___x_(Widget anchor)
		{
			var menu = _x__x__x_x_x__xx_xx__xxx();

			___x___xx____x_x__x_x_(null, menu, __x_xx_x_xx_x_x_x_x_x___, __xx____x_x_xxx_x_x__xx_.__x_xx_xx_x__x_x_xx_x_xx, true, true);

			_xx_xxxx_xxx_x_____xxx__(menu, anchor);

			return menu;
		}


		public static Menu _x_x________xx__xxxx_x_(Widget anchor)
		{
			var menu = _x__x__x_x_x__xx_xx__xxx();

			___x___xx____x_x__x_x_(null, menu, ____xx__x_x_x_xx_xxx_xx_, __xx____x_x_xxx_x_x__xx_.__x_xx_xx_x__x_x_xx_x_xx, true, true);

			_xx_xxxx_xxx_x_____xxx__(menu, anchor);

			return menu;
		}


		public static Menu __x_x__xxx_x_x__xxx____(Widget anchor)
		{
			var menu = _x__x__x_x_x__xx_xx__xxx();

			___x___xx____x_x__x_x_(null, menu, _______xxx__xx_xx____, __xx____x_x_xxx_x_x__xx_.__x_xx_xx_x__x_x_xx_x_xx, true, true);

			_xx_xxxx_xxx_x_____xxx__(menu, anchor);

			return menu;
		}


		public static Menu __x__xx_x_x_______xx_x_(Widget anchor)
		{
			var menu = _x__x__x_x_x__xx_xx__xxx();

			___x___xx____x_x__x_x_(null, menu, ___xxxx_x____x_x_______x, __xx____x_x_xxx_x_x__xx_.__x_xx_xx_x__x_x_xx_x_xx, true, true);

			_xx_xxxx_xxx_x_____xxx__(menu, anchor);

			return menu;
		}


		/// <summary>
		/// Like the Tag variant, but it highlights with the Type kind and shows the parameterless
		/// menu, whose returned Menu is discarded here.
		/// </summary>
		public static void _xx_xx__x_xxxx_x_x___x_x(Guid id)
		{
			var highlight = new WelreLio.___xx__xxx____xx_xxx___.__x_x__x_x_xxx___xx_xxx._xx__x_x__xx____xxxx_x_x(id, ____x_______xxx_x_x__xxx._____x_xxxxxx__xxx_x__.Type, WelreLio.___xx__xxx____xx_xxx___.__x_x__x_x_xxx___xx_xxx.__xxx_x__x____x___x___x.None);
			__xx____x_x_xxx_x_x__xx_._____xxxxxxxxxx__x._xx_x_xx__x_xx____xxxxx_(highlight);

			_xx_xx__x_xxxx_x_x___x_x();
		}


		/// <summary>
		/// Always pops up over the fallback widget, with no anchor parameter. The Closed handler
		/// clears the highlight that the id-taking overload may have set.
		/// </summary>
		public static Menu _xx_xx__x_xxxx_x_x___x_x()
		{
			var menu = _x__x__x_x_x__xx_xx__xxx();

			___x___xx____x_x__x_x_(null, menu, __xxxxx__x__xxx__xx_xxx, __xx____x_x_xxx_x_x__xx_.__x_xx_xx_x__x_x_xx_x_xx, true, true);

			menu.Closed += (sender, e) =>
			{
				__xxx__xxxxxx_xx_x_xxx.____x_xxx_xxxx_x___x_x(50,
					() =>
					{
						if (__xx____x_x_xxx_x_x__xx_._____xxxxxxxxxx__x != null)
						{
							__xx____x_x_xxx_x_x__xx_._____xxxxxxxxxx__x._xx_x_xx__x_xx____xxxxx_((WelreLio.___xx__xxx____xx_xxx___.__x_x__x_x_xxx___xx_xxx._xx__x_x__xx____xxxx_x_x)null);
						}

						return false;
					}
				);
			};

			menu.Popup(_______xx_xxx___xx_x_x_);

			return menu;
		}


		/// <summary>
		/// The Closed handler is attached before _xx_xxxx_xxx_x_____xxx__ shows the menu, so it is
		/// already in place when the menu opens.
		/// </summary>
		public static Menu ___xxx_____xx____(Widget anchor)
		{
			var menu = _x__x__x_x_x__xx_xx__xxx();

			___x___xx____x_x__x_x_(null, menu, __xx_xxxxx_xx_xxxxx__x__, __xx____x_x_xxx_x_x__xx_.__x_xx_xx_x__x_x_xx_x_xx, true, true);

			menu.Closed += (sender, e) =>
			{
				__xxx__xxxxxx_xx_x_xxx.____x_xxx_xxxx_x___x_x(50,
					() =>
					{
						if (__xx____x_x_xxx_x_x__xx_._____xxxxxxxxxx__x != null)
						{
							__xx____x_x_xxx_x_x__xx_._____xxxxxxxxxx__x._xx_x_xx__x_xx____xxxxx_((WelreLio.___xx__xxx____xx_xxx___.__x_x__x_x_xxx___xx_xxx._xx__x_x__xx____xxxx_x_x)null);
						}

						return false;
					}
				);
			};
			_xx_xxxx_xxx_x_____xxx__(menu, anchor);

			return menu;
		}


		public static Menu _x_x__xx__xx_x__xxx(Widget anchor)
		{
			var menu = _x__x__x_x_x__xx_xx__xxx();

			___x___xx____x_x__x_x_(null, menu, ___x___xxxx_xxxx__xx__x, __xx____x_x_xxx_x_x__xx_.__x_xx_xx_x__x_x_xx_x_xx, true, true);

			_xx_xxxx_xxx_x_____xxx__(menu, anchor);

			return menu;
		}


		/// <summary>
		/// Shows its menu only over the fallback widget and returns nothing.
		/// </summary>
		public static void __x______x__x_x____xxxxx()
		{
			var menu = _x__x__x_x_x__xx_xx__xxx();
			___x___xx____x_x__x_x_(
				null,
				menu,
				_x__x___x___x__xxx___xxx,
				__xx____x_x_xxx_x_x__xx_.__x_xx_xx_x__x_x_xx_x_xx,
				true,
				true
			);
			menu.Popup(_______xx_xxx___xx_x_x_);
		}


		/// <summary>
		/// When filtered is true, a new list is built that leaves out every item whose
		/// _xxxxxxx__x_x__xxxx_____ equals the string returned by __x_xxx___xxxxxx_x__xx_. When
		/// false, the shared list itself is passed. An empty result still produces and shows a
		/// menu.
		/// </summary>
		public static Menu __xxxxxx__x_x___x__xx_xx(Widget anchor, bool filtered)
		{
			var menu = _x__x__x_x_x__xx_xx__xxx();

			___x___xx____x_x__x_x_(null, menu, filtered ? _xxx__xxx_xxx__x_xx_x__x.Where(item => item._xxxxxxx__x_x__xxxx_____ != __x_xxx___xxxxxx_x__xx_("DRw%!^w'm3(1", "û\té®\u009E-¢ÇK®A")).ToList() : _xxx__xxx_xxx__x_xx_x__x, __xx____x_x_xxx_x_x__xx_.__x_xx_xx_x__x_x_xx_x_xx, true, true);

			_xx_xxxx_xxx_x_____xxx__(menu, anchor);

			return menu;
		}


		/// <summary>
		/// Places the menu with the same rule as _xx_xxxx_xxx_x_____xxx__, with the branches
		/// written inline, and returns nothing.
		/// </summary>
		public static void ___xxx__xx___xx_____x__x(Widget anchor)
		{
			var menu = _x__x__x_x_x__xx_xx__xxx();

			___x___xx____x_x__x_x_(null, menu, ____xx___x____x_x____xx_, __xx____x_x_xxx_x_x__xx_.__x_xx_xx_x__x_x_xx_x_xx, true, true);

			if (anchor != null)
				_________x__xxxx______x._xxx__xx_x_xxx__xx_xx__(menu, anchor);
			else
				menu.Popup(_______xx_xxx___xx_x_x_);
		}


		public static void _xxx__x___xxx__x_xxxx(Widget anchor)
		{
			var menu = _x__x__x_x_x__xx_xx__xxx();

			___x___xx____x_x__x_x_(null, menu, _xxx_xx____x_x__x_x_x_xx, __xx____x_x_xxx_x_x__xx_.__x_xx_xx_x__x_x_xx_x_xx, true, true);

			if (anchor != null)
				_________x__xxxx______x._xxx__xx_x_xxx__xx_xx__(menu, anchor);
			else
				menu.Popup(_______xx_xxx___xx_x_x_);
		}


		public static Menu _x___x_x_xxx__x__x_xx_xx(Widget anchor)
		{
			var menu = _x__x__x_x_x__xx_xx__xxx();

			___x___xx____x_x__x_x_(null, menu, _xx__x_xxx__xxxxxxx__xxx, __xx____x_x_xxx_x_x__xx_.__x_xx_xx_x__x_x_xx_x_xx, true, true);

			_xx_xxxx_xxx_x_____xxx__(menu, anchor);

			return menu;
		}


		public static Menu _______xxxx_xx__xxxx___x(Widget anchor)
		{
			var menu = _x__x__x_x_x__xx_xx__xxx();

			___x___xx____x_x__x_x_(null, menu, _x_x_xx____x_x_x______x_, __xx____x_x_xxx_x_x__xx_.__x_xx_xx_x__x_x_xx_x_xx, true, true);

			_xx_xxxx_xxx_x_____xxx__(menu, anchor);

			return menu;
		}


		/// <summary>
		/// Shows the _x_x_xx____x_x_x______x_ items at the given point, optionally preceded by
		/// caller-supplied items. A null or empty extraItems list behaves exactly as if no extras
		/// were given.
		/// </summary>
		public static Menu _x______xxxxxx_xx___xx_x(Widget anchor, double x, double y, List<MenuItem> extraItems)
		{
			var menu = _x__x__x_x_x__xx_xx__xxx();

			bool clearItems = true;
			if (extraItems != null && extraItems.Count > 0)
			{
				// Any items the new menu already holds are removed first. Then the extras are
				// added in order, followed by the item returned by ____x___xx___x__xxx____x. For
				// example, two extras give three items before the list is filled.
				menu.Items.Clear();
				foreach (MenuItem item in extraItems)
					menu.Items.Add(item);
				menu.Items.Add(____x___xx___x__xxx____x());
				clearItems = false;
			}

			// clearItems is false only when extras were added. Every other call in this file
			// passes true as the sixth argument.
			___x___xx____x_x__x_x_(null, menu, _x_x_xx____x_x_x______x_, __xx____x_x_xxx_x_x__xx_.__x_xx_xx_x__x_x_xx_x_xx, true, clearItems);
			// The anchor is used directly and is not null-checked here, unlike in
			// _xx_xxxx_xxx_x_____xxx__.
			menu.Popup(anchor, x, y);

			return menu;
		}


		public static Menu ______xxx___x_x_x_xxxx_(Widget anchor)
		{
			var menu = _x__x__x_x_x__xx_xx__xxx();

			___x___xx____x_x__x_x_(null, menu, ____xx___x____x_xx_x_x__, __xx____x_x_xxx_x_x__xx_.__x_xx_xx_x__x_x_xx_x_xx, true, true);

			_xx_xxxx_xxx_x_____xxx__(menu, anchor);

			return menu;
		}


		public static Menu __x_xxx___x__x__xxx___x_(Widget anchor)
		{
			var menu = _x__x__x_x_x__xx_xx__xxx();

			___x___xx____x_x__x_x_(null, menu, __x_xx__x____xx___xxxxxx, __xx____x_x_xxx_x_x__xx_.__x_xx_xx_x__x_x_xx_x_xx, true, true);

			_xx_xxxx_xxx_x_____xxx__(menu, anchor);

			return menu;
		}


		public static Menu ___x__xxx_xx_xx_x_xxxxx(Widget anchor)
		{
			var menu = _x__x__x_x_x__xx_xx__xxx();
			___x___xx____x_x__x_x_(
				null,
				menu,
				__xx__xx_____x__x__xxxxx,
				__xx____x_x_xxx_x_x__xx_.__x_xx_xx_x__x_x_xx_x_xx,
				true,
				true
			);

			_xx_xxxx_xxx_x_____xxx__(menu, anchor);
			return menu;
		}


		/// <summary>
		/// The item list differs from the next method's. Both are shown at explicit coordinates
		/// relative to the anchor.
		/// </summary>
		public static Menu __x___x___x__xxxx____(Widget anchor, double x, double y)
		{
			var menu = _x__x__x_x_x__xx_xx__xxx();
			___x___xx____x_x__x_x_(
				null,
				menu,
				___x_xxx_xx_xx__xxx____x,
				__xx____x_x_xxx_x_x__xx_.__x_xx_xx_x__x_x_xx_x_xx,
				true,
				true
			);

			menu.Popup(anchor, x, y);
			return menu;
		}


		public static Menu _xx_x___x_xx_xxxx__xxx(Widget anchor, double x, double y)
		{
			var menu = _x__x__x_x_x__xx_xx__xxx();
			___x___xx____x_x__x_x_(
				null,
				menu,
				_xx___xx_x__xx_____xxxx,
				__xx____x_x_xxx_x_x__xx_.__x_xx_xx_x__x_x_xx_x_xx,
				true,
				true
			);

			menu.Popup(anchor, x, y);
			return menu;
		}


		public static Menu __xx___x_xxxx_xxxx____x_(Widget anchor)
		{
			var menu = _x__x__x_x_x__xx_xx__xxx();

			___x___xx____x_x__x_x_(null, menu, _x_xxx__x_xxx_x__xxx_x_, __xx____x_x_xxx_x_x__xx_.__x_xx_xx_x__x_x_xx_x_xx, true, true);

			_xx_xxxx_xxx_x_____xxx__(menu, anchor);

			return menu;
		}


		public static Menu _x_x_xx____xx___x_x_x_(Widget anchor)
		{
			var menu = _x__x__x_x_x__xx_xx__xxx();
			___x___xx____x_x__x_x_(
				null,
				menu,
				_x__x_xxx________xxx_xxx,
				__xx____x_x_xxx_x_x__xx_.__x_xx_xx_x__x_x_xx_x_xx,
				true,
				true
			);

			_xx_xxxx_xxx_x_____xxx__(menu, anchor);
			return menu;
		}


		/// <summary>
		/// Builds the main menu for a window and attaches it. Under the window flag with UI testing
		/// enabled, the window's main menu is removed instead and null is returned. With a null
		/// window, the menu is built and returned but not attached anywhere.
		/// </summary>
		public static Menu _xxx__xxxxx_xx_x__xx__x(__xx____x_x_xxx_x_x__xx_ window)
		{
			// All three conditions must hold. A null window skips this check, so a menu is still
			// built.
			if (window != null && window._xxxxx_xx_xx_xxxx_x_____ && WelreLio.garvabex._x________xxxx_x_x_x__x.UiTestingEnabled)
			{
				window.MainMenu = null;
				return null;
			}

			// The menu is created as the subtype _x__xxx__x________xx__x_, not through
			// _x__x__x_x_x__xx_xx__xxx as the popups are.
			Menu mainMenu = new _x__xxx__x________xx__x_();

			// This is the only call that passes a real window as the fourth argument's owner and
			// false as the fifth.
			___x___xx____x_x__x_x_(null, mainMenu, __xxx_xxx___x_x_x_xxx_x_, window, false, true);

			if (window != null)
			{
				window.MainMenu = mainMenu;

				// After the menu is attached, it is passed together with one of two strings from
				// __x_xxx___xxxxxx_x__xx_. The flag ______x__x____xxxx__xxx_ decides which string
				// is used.
				__x_x_____xx___x___xx_xx.__xx__x___x_x_x_xxxx_x_._x_xx__x__xxx_x______xx(window.MainMenu, __x_x_____xx___x___xx_xx.______x__x____xxxx__xxx_ ? __x_xxx___xxxxxx_x__xx_("AmaqlGKSp!%'", "4Êi\u009CU\u00965!") : __x_xxx___xxxxxx_x__xx_("ÂüûËÞü×Û£\u0080±µ\u0097", "2ñO\u001BÒA·B\u000F"));
				// The second call runs only after MainMenu has been assigned, so it receives the
				// window with its new menu already in place.
				__x_x_____xx___x___xx_xx.__xx__x___x_x_x_xxxx_x_._xx_xxxx_x_xx_xxxxxx_(window);
			}

			return mainMenu;
		}
	}
}
