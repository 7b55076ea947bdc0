/*
 * Builds and shows popup menus from item lists held elsewhere in the partial class. Each method
 * gets a new menu from ___xx_x________x_x___xx_ and fills it through ___x_xxxxxxxxx_x_x_x_x with a
 * list and the main window _xxxxx_______x___x__xxx_. It then pops the menu up at a given anchor,
 * at the shared fallback widget __x_x_xx_xx____xx__x____, or at explicit coordinates. Several
 * methods put a value on the shared object _xx_x___xxx__xxxx__xxxx before showing the menu. When
 * the menu closes, a callback scheduled with a delay of 50 through _x_xxxxx__xxxx_x_xxx_xx_ resets
 * that value to null, so the state lasts only while the menu is open.
 */
using System;
using System.Collections.Generic;
using System.Runtime;
using System.Linq;
using Ixlerio;
using CalsaVia._xxx____x___x____x_x__;
using WelreLio;
using WelreLio.Data.Sqlite;
using SkiaSharp;
using WelreLio._x____xx_x__x_____x__;
using WelreLio._xx_xx_x___xxx_x_xx__;
using Xwt;
using WelreLio._x_x_____xx___x_x___;
using WelreLio.__x__x____x_xxx__x___;
using WelreLio.__x_____x_x___xx_x____.__x_xxx_x_xx_x_xxx;
using WelreLio.__x_____x_x___xx_x____.__x___x_x___x___x_x__;
using WelreLio.__x_____x_x___xx_x____.__xxxx_xx___xx_x_;
#pragma warning disable CS0436 // Type conflicts with imported type

namespace WelreLio.__x__xx_xxx_x___x_xxxxx_ {
	public partial class _x__x__xxx__x____x___x {
		/// <summary>
		/// Shows the menu built from _x__x_xx__x_x___xxx__xx_ on the main window's content; the
		/// same list feeds the link branch of _____xx_xx__xxxx_x_xxx_x.
		/// </summary>
		public static void _xxx_x__xxxx_xxx_x__x_x_() {
			Menu menu = ___xx_x________x_x___xx_();
			___x_xxxxxxxxx_x_x_x_x(null, menu, _x__x_xx__x_x___xxx__xx_, _x_x_x__xxxx_x_xxxx_x__x._xxxxx_______x___x__xxx_, true, true);
			menu.Closed += new EventHandler((sender, e) => {
				_xxx____x___x____x_x__._x_xxxxx__xxxx_x_xxx_xx_(50, () => {
					// Unlike the other close handlers, this reset is skipped while
					// ___xxxx__xxx_x_x__xxx__.___xx__x_____________xxx is non-null, so a value set
					// by that code outlives this menu.
					if (_x_x_x__xxxx_x_xxxx_x__x._xx_x___xxx__xxxx__xxxx != null && ___xxxx__xxx_x_x__xxx__.___xx__x_____________xxx == null) {
						_x_x_x__xxxx_x_xxxx_x__x._xx_x___xxx__xxxx__xxxx._x___x_x_x_x__x__xx__xx(null); }
					return false; }); });
			menu.Popup(_x_x_x__xxxx_x_xxxx_x__x._xxxxx_______x___x__xxx_.Content);
		}
		/// <summary>
		/// Opens a menu that depends on the current view state: either a dispatch based on the
		/// editor text, or a menu for the selected link or node, placed at that element's stored
		/// position.
		/// </summary>
		public static void _____xx_xx__xxxx_x_xxx_x() {
			var view = _x_x_x__xxxx_x_xxxx_x__x.____x_x______x_xx__x_x_x;
			var selection = view.___xxxxx_x_x_x_____x_x_;
			WelreLio._x____xx_x__x_____x__.__x__xxxx_x_xx__x_xxxxx_._____xxxxx__xxx_x_x_xx_ link = null;
			WelreLio._x____xx_x__x_____x__.__x__xxxx_x_xx__x_xxxxx_.__xxx___x_xxxxx_______x_ node = null;
			List<__xx__x__xxxx__x____xx> items = null;
			Menu menu = null;
			float x = 0;
			float y = 0;
			Widget anchor = null;

			// When both view flags are false there is nothing to show, so no menu is built and
			// nothing is dispatched.
			if (!view._xxx_x_x_x_xxxxxx__xx__ && !view._xx_x_x_x__x______x_x_x) { return; }

			// This mode takes priority over the selection and always returns before a selection
			// menu is built.
			if (view._xx_x_x_x__x______x_x_x) {
				// The popup point is the horizontal middle and bottom edge of the computed bounds;
				// for example, a MidX of 20 and a Bottom of 50 give (20, 50) for either call
				// below.
				var bounds = view.__xx___xxxxxx__xx___xx__.____x___xx_xx_x_xxxx__.___xx__xxxxxx_x_xxx_xxxx(view.__xx___xxxxxx__xx___xx__.____x___xx_xx_x_xxxx__.__x_xx_____x_x__x_x____.__xxxx_xxxxx__xx_xx___x);
				x = bounds.MidX;
				y = bounds.Bottom;
				var found = view.__xx___xxxxxx__xx___xx__.____x___xx_xx_x_xxxx__._x___xxxxx__x__x__x___x_(view.__xx___xxxxxx__xx___xx__.____x___xx_xx_x_xxxx__.__x_xx_____x_x__x_x____.__xxxx_xxxxx__xx_xx___x);
				// Only the returned text is used; both out values are discarded.
				var text = view.__xx___xxxxxx__xx___xx__.____x___xx_xx_x_xxxx__._xxxxx_x__x__xxx__x___x_._xxx___xx______x_x_xxxxx(
					view.__xx___xxxxxx__xx___xx__.____x___xx_xx_x_xxxx__.__x_xx_____x_x__x_x____.__xx_x___________xxx_x_,
					out Ixlerio._x__xxxxxx__x__x_xxxx__.__x_xxxxx__x_xx__xxx _, out Ixlerio._x__xxxxxx__x__x_xxxx__.__x_xxxxx__x_xx__xxx _);
				// The first call runs only when the lookup found nothing and the text passes the
				// check; in that case the found argument it receives is always null.
				if (found == null && view.__xx___xxxxxx__xx___xx__.____x___xx_xx_x_xxxx__._xxx_xx___xx_xxxxxxx____(text)) {
					view.__xx___xxxxxx__xx___xx__._x_x__x__x_xxxx__x_xxxxx._xx____x_x__xx_xxx_xx_xx(
						x, y,
						view.__xx___xxxxxx__xx___xx__.____x___xx_xx_x_xxxx__.__x_xx_____x_x__x_x____.__xx_x___________xxx_x_,
						found, null);
					return; }
				// Reached when something was found or the text fails the check.
				view.__xx___xxxxxx__xx___xx__.___x_x_xx_xxxxx_xxx__xx(x, y,
					view.__xx___xxxxxx__xx___xx__.____x___xx_xx_x_xxxx__.__x_xx_____x_x__x_x____.__xxxx_xxxxx__xx_xx___x);
				return; }
			// The link selection is tested first, so when both a link and a node are selected the
			// link menu wins.
			if (selection.__x_xxx_x__x_x__x_x_._xxxx_xx_x__x_x_xxxx_xx != null) {
				// The selected object is cast before its Id is read, so a value of another type
				// throws InvalidCastException here; the out parameter receives the link whose
				// position places the menu.
				selection.__x_xxx_x__x_x__x_x_._xx__x__x_xxx___xx_x__x(((WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__x_x_x________x__x____)selection.__x_xxx_x__x_x__x_x_._xxxx_xx_x__x_x_xxxx_xx).Id, out link, WelreLio._x____xx_x__x_____x__.__x__xxxx_x_xx__x_xxxxx_.__xx__x_____xxxx_xx__x__.__xx_x___x_xx_x__xx___);
				items = _x__x_xx__x_x___xxx__xx_;
				x = link.__x__xxx___x__x_x____x_.X;
				y = link.__x__xxx___x__x_x____x_.Y;
				// Both branches anchor to the same view widget, so the stored X and Y are
				// coordinates relative to that widget.
				anchor = view._xx_xx____xx_x_xxx_____x;
			}
			else if (selection.__x_xxx_x__x_x__x_x_._xx_xx_x_x__xx_xx____x__ != null) {
				selection.__x_xxx_x__x_x__x_x_._x_xxx____xxx_x_x_x_____(((WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__x_x_x________x__x____)selection.__x_xxx_x__x_x__x_x_._xx_xx_x_x__xx_xx____x__).Id, out node);
				items = __x___xxxx___x__xxx_xx__;
				x = node._xxx____xxx___x__xx__.X;
				y = node._xxx____xxx___x__xx__.Y;
				anchor = view._xx_xx____xx_x_xxx_____x;
			}
			else { return; }
			menu = ___xx_x________x_x___xx_();
			___x_xxxxxxxxx_x_x_x_x(null, menu, items, _x_x_x__xxxx_x_xxxx_x__x._xxxxx_______x___x__xxx_, true, true);
			menu.Closed += new EventHandler((sender, e) => {
				_xxx____x___x____x_x__._x_xxxxx__xxxx_x_xxx_xx_(50, () => {
					// The shared value is cleared with no extra condition, unlike the handler at
					// the top of the file.
					if (_x_x_x__xxxx_x_xxxx_x__x._xx_x___xxx__xxxx__xxxx != null) { _x_x_x__xxxx_x_xxxx_x__x._xx_x___xxx__xxxx__xxxx._x___x_x_x_x__x__xx__xx(null); } return false; }); });
			menu.Popup(anchor, (double)x, (double)y);
		}
		/// <summary>
		/// Prefers the content of __x____x_x__xxx_xx.___x_____xx_____x__x_xx and uses the main
		/// window's content only when that object is null.
		/// </summary>
		static Widget __x_x_xx_xx____xx__x____ => __x____x_x__xxx_xx.___x_____xx_____x__x_xx == null ? _x_x_x__xxxx_x_xxxx_x__x._xxxxx_______x___x__xxx_.Content : __x____x_x__xxx_xx.___x_____xx_____x__x_xx.Content;
		/// <summary>
		/// Records the given id on the shared object before the menu is built, copies two of its
		/// properties into two others, and undoes all three when the menu closes.
		/// </summary>
		public static void _x_x_xx_x__xxx___x____xx(Guid id) {
			var info = new WelreLio._x____xx_x__x_____x__.__x__xxxx_x_xx__x_xxxxx_.__x___x__x_________xxx_x(id,
				WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__x__xx___xx_xx_x_x_____.____x_xxx___xxx_xxx_xx__.__x_xxxxx____x___x___x_,
				WelreLio._x____xx_x__x_____x__.__x__xxxx_x_xx__x_xxxxx_.__xx__x_____xxxx_xx__x__.None);
			// The info must be set before the menu is filled and shown so that state is already in
			// place while the menu is open.
			_x_x_x__xxxx_x_xxxx_x__x._xx_x___xxx__xxxx__xxxx._x___x_x_x_x__x__xx__xx(info);
			_x_x_x__xxxx_x_xxxx_x__x._xx_x___xxx__xxxx__xxxx.__x__xx___x_xxxxx___xx = _x_x_x__xxxx_x_xxxx_x__x._xx_x___xxx__xxxx__xxxx._x__xx_____xxxx_xx__x___;
			_x_x_x__xxxx_x_xxxx_x__x._xx_x___xxx__xxxx__xxxx._xxx__xx__x_x____xx__xx = _x_x_x__xxxx_x_xxxx_x__x._xx_x___xxx__xxxx__xxxx.__x__x_xx_x_x_x___x_x_x_;
			var menu = ___xx_x________x_x___xx_();
			___x_xxxxxxxxx_x_x_x_x(null, menu, ___x__xxx_x_xxxx_x____x, _x_x_x__xxxx_x_xxxx_x__x._xxxxx_______x___x__xxx_, true, true);
			menu.Closed += new EventHandler((sender, e) => {
				_xxx____x___x____x_x__._x_xxxxx__xxxx_x_xxx_xx_(50, () => {
					if (_x_x_x__xxxx_x_xxxx_x__x._xx_x___xxx__xxxx__xxxx != null) {
						_x_x_x__xxxx_x_xxxx_x__x._xx_x___xxx__xxxx__xxxx._x___x_x_x_x__x__xx__xx(null);
						// The two copied properties are reset together with the info, so the next
						// menu starts with all three null.
						_x_x_x__xxxx_x_xxxx_x__x._xx_x___xxx__xxxx__xxxx.__x__xx___x_xxxxx___xx = null;
						_x_x_x__xxxx_x_xxxx_x__x._xx_x___xxx__xxxx__xxxx._xxx__xx__x_x____xx__xx = null; }
					return false; }); });
			menu.Popup(__x_x_xx_xx____xx__x____);
		}
		/// <summary>
		/// Shared placement rule: a null anchor falls back to __x_x_xx_xx____xx__x____; otherwise
		/// placement is left to _____x_x_x_xx_xx____xx_.
		/// </summary>
		static void _xxx_x_xxx_x___x___xxxx_(Menu menu, Widget anchor) {
			if (anchor is null) {
				// Returning here keeps a null anchor from reaching the anchored call.
				menu.Popup(__x_x_xx_xx____xx__x____); return; }
			_____x_x_x_xx_xx____xx_._xx__xxxxx_x___xx_x_xxx_(menu, anchor);
		}
		/// <summary>
		/// The following methods differ only in the item list they show and all place the menu
		/// through _xxx_x_xxx_x___x___xxxx_; they return the menu without a close handler, so any
		/// cleanup is up to the caller.
		/// </summary>
		public static Menu _xx_xx_xx__xx__x__xxxx(Widget anchor) {
			var menu = ___xx_x________x_x___xx_();
			___x_xxxxxxxxx_x_x_x_x(null, menu, __x_xxxxx_xxxx_xx__x__x, _x_x_x__xxxx_x_xxxx_x__x._xxxxx_______x___x__xxx_, true, true);
			_xxx_x_xxx_x___x___xxxx_(menu, anchor);
			return menu;
		}
		public static Menu _x_xxx_____x_xx____xxxxx(Widget anchor) {
			var menu = ___xx_x________x_x___xx_();
			___x_xxxxxxxxx_x_x_x_x(null, menu, _x___x_x_x_____xxx_xx_x_, _x_x_x__xxxx_x_xxxx_x__x._xxxxx_______x___x__xxx_, true, true);
			_xxx_x_xxx_x___x___xxxx_(menu, anchor);
			return menu;
		}
		public static Menu _xx_xxxx__x______xx_xx_(Widget anchor) {
			var menu = ___xx_x________x_x___xx_();
			___x_xxxxxxxxx_x_x_x_x(null, menu, _x_x_____xx_x__x_xxxx_x_, _x_x_x__xxxx_x_xxxx_x__x._xxxxx_______x___x__xxx_, true, true);
			_xxx_x_xxx_x___x___xxxx_(menu, anchor);
			return menu;
		}
		public static Menu _xxx__x_xx___x_xxx__xxx_(Widget anchor) {
			var menu = ___xx_x________x_x___xx_();
			___x_xxxxxxxxx_x_x_x_x(null, menu, _x_____xx_x_xxxx___xx__, _x_x_x__xxxx_x_xxxx_x__x._xxxxx_______x___x__xxx_, true, true);
			_xxx_x_xxx_x___x___xxxx_(menu, anchor);
			return menu;
		}
		public static Menu ___x__x___xx__xxxx_x(Widget anchor) {
			var menu = ___xx_x________x_x___xx_();
			___x_xxxxxxxxx_x_x_x_x(null, menu, _xxxx____xxxxx___x__x__x, _x_x_x__xxxx_x_xxxx_x__x._xxxxx_______x___x__xxx_, true, true);
			_xxx_x_xxx_x___x___xxxx_(menu, anchor);
			return menu;
		}
		public static Menu _x__x___xx__xxxxx__xx___(Widget anchor) {
			var menu = ___xx_x________x_x___xx_();
			___x_xxxxxxxxx_x_x_x_x(null, menu, __xxx__x_xxx______xxx___, _x_x_x__xxxx_x_xxxx_x__x._xxxxx_______x___x__xxx_, true, true);
			_xxx_x_xxx_x___x___xxxx_(menu, anchor);
			return menu;
		}
		/// <summary>
		/// Same pattern as _x_x_xx_x__xxx___x____xx but with a different enum value and without
		/// copying the extra properties; the menu returned by the overload is discarded.
		/// </summary>
		public static void ____xx_x_xxx__xx___xx(Guid id) {
			var info = new WelreLio._x____xx_x__x_____x__.__x__xxxx_x_xx__x_xxxxx_.__x___x__x_________xxx_x(id,
				WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__x__xx___xx_xx_x_x_____.____x_xxx___xxx_xxx_xx__.__x_xxxxx____xxxx_xxx____,
				WelreLio._x____xx_x__x_____x__.__x__xxxx_x_xx__x_xxxxx_.__xx__x_____xxxx_xx__x__.None);
			_x_x_x__xxxx_x_xxxx_x__x._xx_x___xxx__xxxx__xxxx._x___x_x_x_x__x__xx__xx(info);
			____xx_x_xxx__xx___xx();
		}
		/// <summary>
		/// Always pops up on the fallback widget; it resets whatever info is set on the shared
		/// object at close, including info set by the Guid overload.
		/// </summary>
		public static Menu ____xx_x_xxx__xx___xx() {
			var menu = ___xx_x________x_x___xx_();
			___x_xxxxxxxxx_x_x_x_x(null, menu, __x___xxxx___x__xxx_xx__, _x_x_x__xxxx_x_xxxx_x__x._xxxxx_______x___x__xxx_, true, true);
			menu.Closed += new EventHandler((sender, e) => {
				_xxx____x___x____x_x__._x_xxxxx__xxxx_x_xxx_xx_(50, () => {
					if (_x_x_x__xxxx_x_xxxx_x__x._xx_x___xxx__xxxx__xxxx != null) { _x_x_x__xxxx_x_xxxx_x__x._xx_x___xxx__xxxx__xxxx._x___x_x_x_x__x__xx__xx(null); } return false; }); });
			menu.Popup(__x_x_xx_xx____xx__x____);

			return menu;
		}
		/// <summary>
		/// Like the plain anchored builders, but it also clears the shared info when the menu
		/// closes.
		/// </summary>
		public static Menu ___xx___x___xx_xxxx___(Widget anchor) {
			var menu = ___xx_x________x_x___xx_();
			___x_xxxxxxxxx_x_x_x_x(null, menu, ____xxx__xxx_xxxxxx__xx_, _x_x_x__xxxx_x_xxxx_x__x._xxxxx_______x___x__xxx_, true, true);
			menu.Closed += new EventHandler((sender, e) => {
				_xxx____x___x____x_x__._x_xxxxx__xxxx_x_xxx_xx_(50, () => {
					if (_x_x_x__xxxx_x_xxxx_x__x._xx_x___xxx__xxxx__xxxx != null) { _x_x_x__xxxx_x_xxxx_x__x._xx_x___xxx__xxxx__xxxx._x___x_x_x_x__x__xx__xx(null); } return false; }); });
			_xxx_x_xxx_x___x___xxxx_(menu, anchor);

			return menu;
		}
		public static Menu ____x__xxxxxx_xx_xxx_x_(Widget anchor) {
			var menu = ___xx_x________x_x___xx_();
			___x_xxxxxxxxx_x_x_x_x(null, menu, _____xxx_x_x_x_xx__x___, _x_x_x__xxxx_x_xxxx_x__x._xxxxx_______x___x__xxx_, true, true);
			_xxx_x_xxx_x___x___xxxx_(menu, anchor);
			return menu;
		}
		/// <summary>
		/// Shows on the fallback widget and returns nothing, so the caller gets no handle to the
		/// menu.
		/// </summary>
		public static void _xxxx__x___x____xxxxx_x() {
			var menu = ___xx_x________x_x___xx_();
			___x_xxxxxxxxx_x_x_x_x(null, menu, _xx_x__x__x____x___xxxx, _x_x_x__xxxx_x_xxxx_x__x._xxxxx_______x___x__xxx_, true, true);
			menu.Popup(__x_x_xx_xx____xx__x____);
		}
		public static Menu _xxx_xxxxxx_xx___x_xxxx_(Widget anchor, bool excludeEntry) {
			var menu = ___xx_x________x_x___xx_();
			// With excludeEntry true, a new filtered list drops every item whose field equals the
			// value that __x_x_xxx_xxxx_x_x__x_xx returns for the two constant arguments; with
			// false, the shared list itself is passed with no copy.
			var items = excludeEntry ? ___x___xx____xx_x_xxxx__.Where(item => item._x__xxx____x___xxxx_xxxx != __x_x_xxx_xxxx_x_x__x_xx("", "¥\u0097]\u0004òf\u001B")).ToList() : ___x___xx____xx_x_xxxx__;
			___x_xxxxxxxxx_x_x_x_x(null, menu, items, _x_x_x__xxxx_x_xxxx_x__x._xxxxx_______x___x__xxx_, true, true);
			_xxx_x_xxx_x___x___xxxx_(menu, anchor);
			return menu;
		}
		/// <summary>
		/// Inlines the same null-anchor rule as _xxx_x_xxx_x___x___xxxx_ but returns void.
		/// </summary>
		public static void _xxxxx__x__xx_xxxx_xx_x(Widget anchor) {
			var menu = ___xx_x________x_x___xx_();
			___x_xxxxxxxxx_x_x_x_x(null, menu, __x_____x_x_x____x, _x_x_x__xxxx_x_xxxx_x__x._xxxxx_______x___x__xxx_, true, true);
			if (anchor != null) {
				_____x_x_x_xx_xx____xx_._xx__xxxxx_x___xx_x_xxx_(menu, anchor); return; }
			menu.Popup(__x_x_xx_xx____xx__x____);
		}
		public static void _xx__xxxx_x_x__x_x__x_xx(Widget anchor) {
			var menu = ___xx_x________x_x___xx_();
			___x_xxxxxxxxx_x_x_x_x(null, menu, __x_xx__x___x_xx___x_x, _x_x_x__xxxx_x_xxxx_x__x._xxxxx_______x___x__xxx_, true, true);
			if (anchor != null) {
				_____x_x_x_xx_xx____xx_._xx__xxxxx_x___xx_x_xxx_(menu, anchor); return; }
			menu.Popup(__x_x_xx_xx____xx__x____);
		}
		public static Menu ______x_x__x_x_xx___xxx_(Widget anchor) {
			var menu = ___xx_x________x_x___xx_();
			___x_xxxxxxxxx_x_x_x_x(null, menu, ____xxx____x__xxx_x_xx_, _x_x_x__xxxx_x_xxxx_x__x._xxxxx_______x___x__xxx_, true, true);
			_xxx_x_xxx_x___x___xxxx_(menu, anchor);
			return menu;
		}
		public static Menu ___xx_xx___xxx_x_xx_x___(Widget anchor) {
			var menu = ___xx_x________x_x___xx_();
			___x_xxxxxxxxx_x_x_x_x(null, menu, _xx_xx__x_xx_____x__x___, _x_x_x__xxxx_x_xxxx_x__x._xxxxx_______x___x__xxx_, true, true);
			_xxx_x_xxx_x___x___xxxx_(menu, anchor);
			return menu;
		}
		/// <summary>
		/// Shows the menu at coordinates relative to the anchor, optionally with caller-supplied
		/// items at the top.
		/// </summary>
		public static Menu _xx_____x__x___x_x_x_xxx(Widget anchor,
				double x, double y,
				List<MenuItem> extraItems) {
			var menu = ___xx_x________x_x___xx_();
			var useDefaultLayout = true;
			// A null or empty extraItems list leaves the menu untouched and keeps the default last
			// argument of true.
			if (extraItems != null && extraItems.Count > 0) {
				// Existing items are cleared first so the extras, followed by the item from
				// __xxx_xx__xxxxx_x__x_x__, are the first entries before the filler runs; the
				// filler is then told false in place of true.
				menu.Items.Clear();
				foreach (var extraItem in extraItems) { menu.Items.Add(extraItem); }
				menu.Items.Add(__xxx_xx__xxxxx_x__x_x__());
				useDefaultLayout = false; }
			___x_xxxxxxxxx_x_x_x_x(null, menu, _xx_xx__x_xx_____x__x___, _x_x_x__xxxx_x_xxxx_x__x._xxxxx_______x___x__xxx_, true, useDefaultLayout);
			menu.Popup(anchor, x, y);
			return menu;
		}
		public static Menu __xxxxx_x_xx_xxxxx____x(Widget anchor) {
			var menu = ___xx_x________x_x___xx_();
			___x_xxxxxxxxx_x_x_x_x(null, menu, _x_x___xxx_xxxx_____xx_x, _x_x_x__xxxx_x_xxxx_x__x._xxxxx_______x___x__xxx_, true, true);
			_xxx_x_xxx_x___x___xxxx_(menu, anchor);
			return menu;
		}
		public static Menu ___x_x_x___xx__x___xx___(Widget anchor) {
			var menu = ___xx_x________x_x___xx_();
			___x_xxxxxxxxx_x_x_x_x(null, menu, __x__x_xxx_______x___xx_, _x_x_x__xxxx_x_xxxx_x__x._xxxxx_______x___x__xxx_, true, true);
			_xxx_x_xxx_x___x___xxxx_(menu, anchor);
			return menu;
		}
		public static Menu _xx_xxxxxxx___x_x__xxxxx(Widget anchor) {
			var menu = ___xx_x________x_x___xx_();
			___x_xxxxxxxxx_x_x_x_x(null, menu, _xxx____x_x_xxxxxxxx_x__, _x_x_x__xxxx_x_xxxx_x__x._xxxxx_______x___x__xxx_, true, true);
			_xxx_x_xxx_x___x___xxxx_(menu, anchor);
			return menu;
		}
		/// <summary>
		/// This method and the next skip the anchor fallback and pass the caller's coordinates
		/// straight to Popup, so the anchor must be usable as given.
		/// </summary>
		public static Menu _x__xx___xxx_x__________(Widget anchor,
				double x, double y) {
			var menu = ___xx_x________x_x___xx_();
			___x_xxxxxxxxx_x_x_x_x(null, menu, _xxx_xxx_x__x_xxx_x__x_x, _x_x_x__xxxx_x_xxxx_x__x._xxxxx_______x___x__xxx_, true, true);
			menu.Popup(anchor, x, y);
			return menu;
		}
		public static Menu ___xxxx______x__xxx____x(Widget anchor,
				double x, double y) {
			var menu = ___xx_x________x_x___xx_();
			___x_xxxxxxxxx_x_x_x_x(null, menu, _xxxxxx_x_x_x_x_xx__x_xx, _x_x_x__xxxx_x_xxxx_x__x._xxxxx_______x___x__xxx_, true, true);
			menu.Popup(anchor, x, y);
			return menu;
		}
		public static Menu _xx____xx_xx____x__xx__(Widget anchor) {
			var menu = ___xx_x________x_x___xx_();
			___x_xxxxxxxxx_x_x_x_x(null, menu, _x_x_x__x_xx_x_xxx__x__x, _x_x_x__xxxx_x_xxxx_x__x._xxxxx_______x___x__xxx_, true, true);
			_xxx_x_xxx_x___x___xxxx_(menu, anchor);
			return menu;
		}
		public static Menu _____x_xxx_xxxx_xx___xx_(Widget anchor) {
			var menu = ___xx_x________x_x___xx_();
			___x_xxxxxxxxx_x_x_x_x(null, menu, ___x_x___x_x__xxxxxx, _x_x_x__xxxx_x_xxxx_x__x._xxxxx_______x___x__xxx_, true, true);
			_xxx_x_xxx_x___x___xxxx_(menu, anchor);
			return menu;
		}
		/// <summary>
		/// Builds the window's main menu from a Menu subclass rather than the shared factory, and
		/// passes the given window and false where the popup menus pass the main window and true.
		/// </summary>
		public static Menu _xx_xxx_xx_x__xx_xx__xxx(_x_x_x__xxxx_x_xxxx_x__x window) {
			// When the window's flag and the global flag are both set, the window's main menu is
			// removed and null is returned, so callers must handle a null result.
			if (window != null && window.___xxx_x_xxxx_xxxx__xxx && WelreLio._xx_xx_x___xxx_x_xx__._xx__xx_____xx___xxxx_.__xxxxx_xx___xx___xxxxxx) {
				window.MainMenu = null;
				return null; }
			Menu menu = new ______x__xxx_xx_x__x_x_();
			// The filler also runs when window is null; the menu is then returned without being
			// attached anywhere.
			___x_xxxxxxxxx_x_x_x_x(null, menu, __x_xx__xxx__xxxx_xxx, window, false, true);
			if (window != null) {
				window.MainMenu = menu;
				// The string handed on with the new main menu depends on the static flag
				// ____x_x_x_x__xx_xxx_xxxx; each choice comes from __x_x_xxx_xxxx_x_x__x_xx.
				_xx_xxx__x_xx__x__x__x__._x__xxxx___x_____xx_x_.__x__xx___x_xxxxx___x_x(window.MainMenu, _xx_xxx__x_xx__x__x__x__.____x_x_x_x__xx_xxx_xxxx ? __x_x_xxx_xxxx_x_x__x_xx("ÊôîÈçÞÜÚ\u008B¨º®", "V5\"àÒ") : __x_x_xxx_xxxx_x_x__x_xx("-\u0001\u0008\u001E\tÉäöüíÂÀÀ", ""));
				// Runs after MainMenu is assigned, so this call sees the new menu on the window.
				_xx_xxx__x_xx__x__x__x__._x__xxxx___x_____xx_x_._xxxxx__x_xxx_xx_xx_xx__(window); }
			return menu;
		}
	}
}
