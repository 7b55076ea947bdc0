/*
 * Builds and tracks the application's context menus. A factory method creates each menu with a
 * fresh Guid, adds that Guid to an open-menu set when the menu opens and removes it when the menu
 * closes or is disposed. On macOS, actions passed to the deferral method wait in a queue until
 * that set is empty, and the last close runs them. Most popup methods create a menu through the
 * factory, fill it from one of the static item lists through a shared fill call, and show it. One
 * method builds spelling suggestion items for a text position, and another decodes the stored
 * label strings with a character XOR.
 */
using Ixlerio;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Xwt;
using Newtonsoft.Json;
using WelreLio;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_.Internal;
using WelreLio._xxx__xx_x_xx__xx___x_x;
using WelreLio._xxx__xx_x_xx__xx___x_x._x___xx___xx__xx__x_x;
using WelreLio._x_____x_xxxxxx__xx___x._xxxxxx_x___x__xx__x;

namespace WelreLio._xxx__xx_x_xx__xx___x_x
{
	/// <summary>
	/// Context menu.
	/// </summary>
	public partial class _xxx__x_xx__x_x_x__xx_x_
	{
		/// <summary>
		/// Static lists shared by the whole process, one per menu kind, each handed to the shared
		/// fill call by a popup method or exposed through a read-only property.
		/// </summary>
		static List<__x_x___xxxxx__x__xx_x> _xxx__xx___xxx__x___x__;
		static List<__x_x___xxxxx__x__xx_x> ____xxx_x____xxxxxx_xx_;
		static List<__x_x___xxxxx__x__xx_x> __xxxx_xxxx_______xxx_x_;
		static List<__x_x___xxxxx__x__xx_x> _xxxxxx__xxxx___xxx_xxx_;
		static List<__x_x___xxxxx__x__xx_x> _xxxxxxx_____x______xxxx;
		static List<__x_x___xxxxx__x__xx_x> __x_x__x__x____x_x_xx_x;
		static List<__x_x___xxxxx__x__xx_x> __x___x__xx_x______x_xx_;
		static List<__x_x___xxxxx__x__xx_x> __xx__xxx___x_x__x____xx;
		static List<__x_x___xxxxx__x__xx_x> ___x_x__xxxxxx__xx____x_;
		static List<__x_x___xxxxx__x__xx_x> _x____x_xxxx__x_x____;
		static List<__x_x___xxxxx__x__xx_x> _x_x__xxx______x__xxxx_;
		static List<__x_x___xxxxx__x__xx_x> _xx_x__x__xxx______x___;
		static List<__x_x___xxxxx__x__xx_x> _xxx_x_x_x_xx__xx_xx_xx;
		static List<__x_x___xxxxx__x__xx_x> _x_x_x_xxxx___xxx_____;
		static List<__x_x___xxxxx__x__xx_x> __x_x__x_xx_x___x_x_xx_;
		static List<__x_x___xxxxx__x__xx_x> _x_x_xx_x__xx_____xxxx_;
		static List<__x_x___xxxxx__x__xx_x> _xx_x__xxxxx__x__xxxxxx;
		static List<__x_x___xxxxx__x__xx_x> ____x_x_x__xxxx_x___xx;
		static List<__x_x___xxxxx__x__xx_x> _x__x__xx_x_xxx__xx_x___;
		static List<__x_x___xxxxx__x__xx_x> ___x_x_xxxxx____x_xxxx__;
		static List<__x_x___xxxxx__x__xx_x> _xx__x_xxx___xxx__x_x_xx;
		static List<__x_x___xxxxx__x__xx_x> _xxxx_xxx__x_x_xxx_xx_xx;
		static List<__x_x___xxxxx__x__xx_x> __x_x_____x___xx_x__x___;
		static List<__x_x___xxxxx__x__xx_x> _xx_____xx_xx__x_x_____x;
		static List<__x_x___xxxxx__x__xx_x> _____x_xxx__x___x_xxx___;
		static List<__x_x___xxxxx__x__xx_x> _x___x__xx_x____x__x___x;
		static List<__x_x___xxxxx__x__xx_x> ____x_x__x_xx;
		static List<__x_x___xxxxx__x__xx_x> _xxxx__x__xx__x___x___xx;
		static List<__x_x___xxxxx__x__xx_x> ______x____xx_xx_x_xx_x_;
		static List<__x_x___xxxxx__x__xx_x> __xxx__xx_xx_x_x___x___;
		static List<__x_x___xxxxx__x__xx_x> _xx__x__xx__x__xxx_x____;
		static List<__x_x___xxxxx__x__xx_x> ____x___x_xx___x_x______;
		static List<__x_x___xxxxx__x__xx_x> _x_xx_xxxxx_x_xxx_xxxx_x;
		static List<__x_x___xxxxx__x__xx_x> __xx____xx_xxx______xx_;
		static List<__x_x___xxxxx__x__xx_x> ________xx_x_x__xxxx__;
		static List<__x_x___xxxxx__x__xx_x> __xx__x_x__xx________x__;
		static List<__x_x___xxxxx__x__xx_x> _x__xx__xxx___xxxx_xxxxx;
		static List<__x_x___xxxxx__x__xx_x> ___xxx_x______x_x__x___;
		static List<__x_x___xxxxx__x__xx_x> _xx___xxxxxx__x_xx_x;
		static List<__x_x___xxxxx__x__xx_x> _x_x_x_x_xxxxxx__x___x_;
		static List<__x_x___xxxxx__x__xx_x> __x______x_xxx_xx___x__;
		static List<__x_x___xxxxx__x__xx_x> _____x____x_x___xx_____;
		static List<__x_x___xxxxx__x__xx_x> ___x_x_xx__xxx__xx_x_x__;
		static List<__x_x___xxxxx__x__xx_x> _x_x___x__xx_x_x_x_xx_x_;
		static List<__x_x___xxxxx__x__xx_x> _____x_xx___x_xxxx_xx__;
		static List<__x_x___xxxxx__x__xx_x> __x_x_x__x__xxxx_xx___x_;
		static List<__x_x___xxxxx__x__xx_x> _x_x__x__xx__x__xx_xx__;
		static List<__x_x___xxxxx__x__xx_x> __xxx__xxx_xxx__x__x_x;
		/// <summary>
		/// The event handler.
		/// </summary>
		public static EventHandler<_x___x_xxxxxx_x_x_xxxx> _xxx__x_x__xxx__x_x____;
		public const int _x_x_xxxx__xxx__xxx___ = 200;
		/// <summary>
		/// The widget last stored by the setter below; the two bool properties that follow test
		/// only its runtime type and state.
		/// </summary>
		static Widget _xx___xx_xxx____xx__x_x;
		/// <summary>
		/// Set the toggle menu item.
		/// </summary>
		/// <param name="_xxxx______xxxx______x_">Widget.</param>
		public static void _x_____x_x__xxx_x__x_x(Widget _xxxx______xxxx______x_)
		{
			// Overwrites any earlier widget, and passing null makes both bool properties false.
			_xx___xx_xxx____xx__x_x = _xxxx______xxxx______x_;
		}
		public static bool _xxxxx__x_x__xx_xx_xx_x
		{
			get
			{
				// True only when the stored widget is of type _xx__x_x__x_xxx_x___xxxx.
				return _xx___xx_xxx____xx__x_x != null && _xx___xx_xxx____xx__x_x is _xx__x_x__x_xxx_x___xxxx;
			}
		}
		public static bool __x__x____x__x_x____xxx
		{
			get
			{
				// The && chain stops before the cast unless the widget has the right type, so the
				// cast cannot fail; the result is true only when the nested flag is false.
				return _xx___xx_xxx____xx__x_x != null && _xx___xx_xxx____xx__x_x is WelreLio._xxx__xx_x_xx__xx___x_x._x___xx___xx__xx__x_x._x_x_x_x____x_x_x__xxxx && !((WelreLio._xxx__xx_x_xx__xx___x_x._x___xx___xx__xx__x_x._x_x_x_x____x_x_x__xxxx)_xx___xx_xxx____xx__x_x)._x_x_xx___xxx_x___x_._xx_x_x__x_x_x__xxx___x_.___x__x___x____x__x_xxxx;
			}
		}
		public static List<__x_x___xxxxx__x__xx_x> _____xxx___x_xxxx___xxx
		{
			get
			{
				// Returns the list itself rather than a read-only wrapper, so callers can change
				// this shared list.
				return ____x_x_x__xxxx_x___xx;
			}
		}
		/// <summary>
		/// Gets the number of open menus.
		/// </summary>
		public static int __xxx_xx_x__x__xx_xxx__x
		{
			get
			{
				// Counts the Guids in the open-menu set; the factory's Opening handler adds them
				// and its Closed and Disposed handlers remove them.
				return ____xx_xx_x_xxxx__x_x_x.Count;
			}
		}
		/// <summary>
		/// Runs the action now, or queues it until all open menus are closed.
		/// </summary>
		/// <param name="__x__x___x_xx_x__xxxx">Action.</param>
		public static void __x_xxxx__xx__xx_x____x(Action __x__x___x_xx_x__xxxx)
		{
			// On any platform other than macOS the action always runs at once, and on macOS it
			// runs at once only when no tracked menu is open.
			if (!WelreLio.Common.ClientInfo.IsMacOS || __xxx_xx_x__x__xx_xxx__x == 0)
			{
				__x__x___x_xx_x__xxxx();
				return;
			}
			// Queued actions run in the order added, once the last tracked menu closes; menus not
			// made by the factory are not counted and cannot hold the queue back.
			__x__xxx_xxx____x__xx.Add(__x__x___x_xx_x__xxxx);
		}
		public static IReadOnlyCollection<__x_x___xxxxx__x__xx_x> _xx__xxxxx_x_____x_x_x_x
		{
			get
			{
				// List.AsReadOnly wraps the live list without copying it, so later changes to the
				// field's list show through this view; the other properties below work the same
				// way.
				return ____xxx_x____xxxxxx_xx_.AsReadOnly();
			}
		}
		public static IReadOnlyCollection<__x_x___xxxxx__x__xx_x> _____xxxxx__xxx_x_x__xxx
		{
			get
			{
				return __xx__xxx___x_x__x____xx.AsReadOnly();
			}
		}
		public static IReadOnlyCollection<__x_x___xxxxx__x__xx_x> ___x__x_xx_xx_______xx_
		{
			get
			{
				return __xxxx_xxxx_______xxx_x_.AsReadOnly();
			}
		}
		public static IReadOnlyCollection<__x_x___xxxxx__x__xx_x> ___xxx_x__xxxxxx______x
		{
			get
			{
				return _xxxxxx__xxxx___xxx_xxx_.AsReadOnly();
			}
		}
		public static IReadOnlyCollection<__x_x___xxxxx__x__xx_x> _x____xx_x_____x__x_x__
		{
			get
			{
				return __x_x__x__x____x_x_xx_x.AsReadOnly();
			}
		}
		public static IReadOnlyCollection<__x_x___xxxxx__x__xx_x> _x___x__x___x_x__x__xxxx
		{
			get
			{
				return __x___x__xx_x______x_xx_.AsReadOnly();
			}
		}
		public static IReadOnlyCollection<__x_x___xxxxx__x__xx_x> _xxx_xxxxx___xx_xx_x_x__
		{
			get
			{
				return _xx__x__xx__x__xxx_x____.AsReadOnly();
			}
		}
		public static IReadOnlyCollection<__x_x___xxxxx__x__xx_x> __x__xx__x_xxx__x____x__
		{
			get
			{
				return __x______x_xxx_xx___x__.AsReadOnly();
			}
		}
		public static IReadOnlyCollection<__x_x___xxxxx__x__xx_x> _x____xx___xxxx_xxx_x
		{
			get
			{
				return _x_x_x_x_xxxxxx__x___x_.AsReadOnly();
			}
		}
		public static IReadOnlyCollection<__x_x___xxxxx__x__xx_x> __xx_x_____x___x_xxx_
		{
			get
			{
				return _____x____x_x___xx_____.AsReadOnly();
			}
		}
		public static IReadOnlyCollection<__x_x___xxxxx__x__xx_x> _x___x__x_x_x_x_x__xxxx_
		{
			get
			{
				return ___x_x_xx__xxx__xx_x_x__.AsReadOnly();
			}
		}
		public static IReadOnlyCollection<__x_x___xxxxx__x__xx_x> _xxx_xx__x_xx_xx____x___
		{
			get
			{
				return _x_x___x__xx_x_x_x_xx_x_.AsReadOnly();
			}
		}
		public static IReadOnlyCollection<__x_x___xxxxx__x__xx_x> _____xxx_xx___xxx_xxx_xx
		{
			get
			{
				return _x_x__x__xx__x__xx_xx__.AsReadOnly();
			}
		}
		public static IReadOnlyCollection<__x_x___xxxxx__x__xx_x> __x_xx_xx_x_x_x___x__x__
		{
			get
			{
				return _xxxxxxx_____x______xxxx.AsReadOnly();
			}
		}
		/// <summary>
		/// Gets the _submenu items.
		/// </summary>
		/// <value>The _submenu items.</value>
		public static IReadOnlyCollection<_xxx__xx_x_xx__xx___x_x._____xx_x___xx__xxxx___x._______xxxx____x_xxx____> _xxx_____x___xx____x___
		{
			get
			{
				// Unlike the other properties, ToList copies the dictionary values, so the result
				// is a snapshot and does not follow later changes to the dictionary.
				return _xx_x_xxxx__x_xxxx_xxx_x.Values.ToList().AsReadOnly();
			}
		}
		public static void _x__x___x_xxxx_xx__x__()
		{
			// Runs the five setup routines in this fixed order.
			__xxxxx_x____xx__x__xx_();
			_xx__x_xx_x_x_xx_xx_x_xx();
			__x____x_______xx__xx__();
			_xxx_xxx_x_x__xxxxxx__x();
			_x_xxx_x__xx_x__x_xxxxxx();
		}
		/// <summary>
		/// Registers a menu as open.
		/// </summary>
		static void _xxx__x___x_xxx_x__x____(Guid _x_xxxx_xx__xx_xxx__xx)
		{
			// The Contains check keeps each Guid in the set at most once, so a repeated Opening
			// event does not raise the open count.
			if (!____xx_xx_x_xxxx__x_x_x.Contains(_x_xxxx_xx__xx_xxx__xx))
			{
				____xx_xx_x_xxxx__x_x_x.Add(_x_xxxx_xx__xx_xxx__xx);
			}
		}
		/// <summary>
		/// Registers a menu as closed.
		/// </summary>
		static void ___xx__x_x__xx_x_x_xxx(Guid _xx_x_xxxx_xx_xxx_xxx__x)
		{
			// The guarded removal lets Closed and Disposed both fire for one menu, and the second
			// call then removes nothing.
			if (____xx_xx_x_xxxx__x_x_x.Contains(_xx_x_xxxx_xx_xxx_xxx__x))
			{
				____xx_xx_x_xxxx__x_x_x.Remove(_xx_x_xxxx_xx_xxx_xxx__x);
			}
			// Tries to flush the queue after every close, even when the Guid was not in the set.
			_x__xx_xx__x_x__xx___xxx();
		}
		/// <summary>
		/// Gets the menu.
		/// </summary>
		/// <returns>The menu.</returns>
		public static Menu __x_x__xx___x__xxxx_xx__()
		{
			// Each menu gets its own Guid, which the three handlers capture so that open and close
			// events from this menu pair up in the set.
			_x____x_x_xx_____x___xxx _xxx__x__xxxxx = new _x____x_x_xx_____x___xxx();
			Guid _xxx____x___xx___xx_x_xx = Guid.NewGuid();
			_xxx__x__xxxxx.Opening += (_x_x__x_xx_xx_____x__x_x, _____x__xx_xx__x_x_) =>
			{
				_xxx__x___x_xxx_x__x____(_xxx____x___xx___xx_x_xx);
			};
			// Both Closed and Disposed unregister the menu, so a menu disposed without a Closed
			// event still leaves the open count.
			_xxx__x__xxxxx.Closed += (_x_x__x_xx_xx_____x__x_x, _____x__xx_xx__x_x_) =>
			{
				___xx__x_x__xx_x_x_xxx(_xxx____x___xx___xx_x_xx);
			};
			_xxx__x__xxxxx.Disposed += (_x_x__x_xx_xx_____x__x_x, _____x__xx_xx__x_x_) =>
			{
				___xx__x_x__xx_x_x_xxx(_xxx____x___xx___xx_x_xx);
			};
			return _xxx__x__xxxxx;
		}
		/// <summary>
		/// Runs the queued actions once no menu is open.
		/// </summary>
		static void _x__xx_xx__x_x__xx___xxx()
		{
			// Leaves at once while any tracked menu is still open or when nothing is queued.
			if (__xxx_xx_x__x__xx_xxx__x != 0 || __x__xxx_xxx____x__xx.Count == 0)
			{
				return;
			}
			// If an action throws, the loop stops before Clear, so the actions not yet run stay
			// queued and the ones already run would run again at the next flush.
			foreach (Action _xx__xxxxx_xxx___x_x in __x__xxx_xxx____x__xx)
			{
				_xx__xxxxx_xxx___x_x();
			}
			// The queue is cleared once after the loop, because removing items inside the foreach
			// would break the enumeration.
			__x__xxx_xxx____x__xx.Clear();
		}
		public static void ___xxx__x_xx_xx_xx_xxx_x()
		{
			Menu _x_x_xxxxx_xxx_xxxx = __x_x__xx___x__xxxx_xx__();
			// Fills the new menu from _xx_x__x__xxx______x___ with both trailing flags true, then
			// pops it up relative to ___x_xx_xxx_xxxx_x__x__ rather than at a given point.
			_xx__x_x_xx_x__xx_xxxx__(null, _x_x_xxxxx_xxx_xxxx, _xx_x__x__xxx______x___, __x_xx__xx__xxxx_x_x__xx._xx_x___x_xxxxx__xx__xx, true, true);
			_x_x_xxxxx_xxx_xxxx.Popup(___x_xx_xxx_xxxx_x__x__);
		}
		/// <summary>
		/// Builds the spelling suggestion items for the selection.
		/// </summary>
		/// <returns>The menu items, or null.</returns>
		/// <param name="_x___x_x__xx_____xx__">Position.</param>
		/// <param name="__xx_xxxxxx__xx___xx_x_x">Organizer.</param>
		public static List<MenuItem> _xx__x_x_x_xx_xxxx_xxx(_x__xx__x_xxxxx_xx______._xx_x________x___xxxxx_x _x___x_x__xx_____xx__, Ixlerio.IIxlerioOrganizer __xx_xxxxxx__xx___xx_x_x)
		{
			_x__xx__x_xxxxx_xx______._xx_x________x___xxxxx_x start;
			_x__xx__x_xxxxx_xx______._xx_x________x___xxxxx_x end;
			List<MenuItem> _x_x_x__x_xxxx_x_x____ = null;
			// Reads the word at the position together with its start and end bounds, which the
			// click handlers below capture for the replacement.
			string ___x______xxxx_x__xx_x__ = __xx_xxxxxx__xx___xx_x_x._xx_xxx_x_____xx___xx__.__xx_x_x__x_x_x_x___x_xx(_x___x_x__xx_____xx__, out start, out end);
			bool _x__xx_x__xxx_x_x___x_x = __xx_xxxxxx__xx___xx_x_x._xx_xxx_x_____xx___xx__.______xxxx__x_______x__x(_x___x_x__xx_____xx__, _x___x_x__xx_____xx__, true, false);
			_x______xx__xxxxxxx_xxx._x____x__x___________x_ selectionObject = __xx_xxxxxx__xx___xx_x_x._xxx__xxxxxx_x____xxxx_x(_x___x_x__xx_____xx__);
			// Items are built only when the first check returned false, nothing is selected there,
			// the word passes ___x__x__x____xxxxxx__x and the flag is false; otherwise the method
			// returns null, not an empty list.
			if (!_x__xx_x__xxx_x_x___x_x && selectionObject == null && __xx_xxxxxx__xx___xx_x_x.___x__x__x____xxxxxx__x(___x______xxxx_x__xx_x__) && !__xx_xxxxxx__xx___xx_x_x._xx_x_x__x_x_x__xxx___x_.___x__x___x____x__x_xxxx)
			{
				// Asks for the suggestion strings of this word; an empty result falls through to
				// the disabled placeholder item.
				List<string> _xxx__xx_x_x___x___xx__x = __xx_xxxxxx__xx___xx_x_x._x_xxx___xxx_xxx____.___x_x__xxxxxx_x_xx____x(___x______xxxx_x__xx_x__);
				_x_x_x__x_xxxx_x_x____ = new List<MenuItem>();
				if (_xxx__xx_x_x___x___xx__x.Count > 0)
				{
					foreach (string item in _xxx__xx_x_x___x___xx__x)
					{
						// Each item is labelled with its suggestion; since C# 5 a foreach variable
						// is new on every pass, so each handler captures its own word and replaces
						// the start to end range with it.
						MenuItem _x___xx_x_xx__x___xx_x = new MenuItem(item);
						_x___xx_x_xx__x___xx_x.Clicked += (_x_x____x___xx__x_x_xx_x, _____x__xx_xx__x_x_) =>
						{
							bool replaced;
							__xx_xxxxxx__xx___xx_x_x.___x_xxx__x___xx_xxx(item, start, end, out replaced, false);
						};
						_x_x_x__x_xxxx_x_x____.Add(_x___xx_x_xx__x___xx_x);
					}
				}
				else
				{
					// With no suggestions, one disabled item with localized text is added so the
					// list is not empty, and the two action items still follow it.
					MenuItem _xxxxx_x_x_xxx_x_x__x = new MenuItem(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(__x__xxx_xxx_xx_x__x__("", "Éî->è\u007FEi"), 0, false));
					_xxxxx_x_x_xxx_x_x__x.Sensitive = false;
					_x_x_x__x_xxxx_x_x____.Add(_xxxxx_x_x_xxx_x_x__x);
				}
				MenuItem _x__x_xx___x_x____x_xx = new MenuItem(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(__x__xxx_xxx_xx_x__x__("åÝÍ¥´\u008B±µ\u0097\u0085\u0083ÖSwkyp@BT[Th\u000435\r\u001B\u00156\u0012é", "\u0085uÍâð\u008D1Yø"), 0, false));
				// Runs the word operation first and then calls _xx_xx_xx_x___x_xx_x___ with the
				// position's member, the value 1 and the flag object, in that order.
				_x__x_xx___x_x____x_xx.Clicked += (_x_x____x___xx__x_x_xx_x, _____x__xx_xx__x_x_) =>
				{
					__xx_xxxxxx__xx___xx_x_x._x_xxx___xxx_xxx____.__xx_x_x____x_x_x___xx__(___x______xxxx_x__xx_x__);
					__xx_xxxxxx__xx___xx_x_x._xx_xxx_x_____xx___xx__._xx_xx_xx_x___x_xx_x___(_x___x_x__xx_____xx__.____x_x___x__xxxxx_x_x_, (Ixlerio.__x___x____x_x___xxxx__x)1, __xx_xxxxxx__xx___xx_x_x._xx_x_x__x_x_x__xxx___x_);
				};
				MenuItem _xx___xx__xx__xx____ = new MenuItem(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(__x__xxx_xxx_xx_x__x__("", "h²n\u0081í"), 0, false));
				// Same two-step order as the handler above, with the other word operation.
				_xx___xx__xx__xx____.Clicked += (_x_x____x___xx__x_x_xx_x, _____x__xx_xx__x_x_) =>
				{
					__xx_xxxxxx__xx___xx_x_x._x_xxx___xxx_xxx____._xx_xx_x__xxxxx_xx__xxx_(___x______xxxx_x__xx_x__);
					__xx_xxxxxx__xx___xx_x_x._xx_xxx_x_____xx___xx__._xx_xx_xx_x___x_xx_x___(_x___x_x__xx_____xx__.____x_x___x__xxxxx_x_x_, (Ixlerio.__x___x____x_x___xxxx__x)1, __xx_xxxxxx__xx___xx_x_x._xx_x_x__x_x_x__xxx___x_);
				};
				_x_x_x__x_xxxx_x_x____.Add(_x__x_xx___x_x____x_xx);
				_x_x_x__x_xxxx_x_x____.Add(_xx___xx__xx__xx____);
			}
			// Null when the conditions failed, otherwise the suggestions plus two action items;
			// for example, three suggestions give five items and zero suggestions give three.
			return _x_x_x__x_xxxx_x_x____;
		}
		/// <summary>
		/// Gets the menu.
		/// </summary>
		/// <returns>The menu.</returns>
		/// <param name="_x_x__xxx_x_xx_x__xx_x_x">Widget.</param>
		/// <param name="_x__xx_____x_x_x___x_xx">The x coordinate.</param>
		/// <param name="____x_x_xx_x_xxx_xx__xx_">The y coordinate.</param>
		/// <param name="___xx__xx_x_xx_x_xxx___x">The menu items.</param>
		public static Menu __xx__x___x_xxxxxxx___xx(Widget _x_x__xxx_x_xx_x__xx_x_x, double _x__xx_____x_x_x___x_xx, double ____x_x_xx_x_xxx_xx__xx_, List<MenuItem> ___xx__xx_x_xx_x_xxx___x)
		{
			Menu _xx_x_x_xxx_x___x___ = __x_x__xx___x__xxxx_xx__();
			bool _x__xx__xxxxx_xx_x_ = true;
			// Caller items go first on the new menu, followed by the item from
			// __xx___x_x_x__x___x__x, and then the sixth fill argument becomes false.
			if (___xx__xx_x_xx_x_xxx___x != null && ___xx__xx_x_xx_x_xxx___x.Count > 0)
			{
				_xx_x_x_xxx_x___x___.Items.Clear();
				foreach (MenuItem _xx__xxx___x_xxx__x_x in ___xx__xx_x_xx_x_xxx___x)
				{
					_xx_x_x_xxx_x___x___.Items.Add(_xx__xxx___x_xxx__x_x);
				}
				_xx_x_x_xxx_x___x___.Items.Add(__xx___x_x_x__x___x__x());
				_x__xx__xxxxx_xx_x_ = false;
			}
			// A null or empty caller list leaves the sixth argument true, so the menu holds only
			// the contents of _xxx_x_x_x_xx__xx_xx_xx.
			_xx__x_x_xx_x__xx_xxxx__(null, _xx_x_x_xxx_x___x___, _xxx_x_x_x_xx__xx_xx_xx, __x_xx__xx__xxxx_x_x__xx._xx_x___x_xxxxx__xx__xx, true, _x__xx__xxxxx_xx_x_);
			// Pops up at the given coordinates on the widget and returns the menu so the caller
			// can keep hold of it.
			_xx_x_x_xxx_x___x___.Popup(_x_x__xxx_x_xx_x__xx_x_x, _x__xx_____x_x_x___x_xx, ____x_x_xx_x_xxx_xx__xx_);
			return _xx_x_x_xxx_x___x___;
		}
		/// <summary>
		/// Gets the menu.
		/// </summary>
		/// <returns>The menu.</returns>
		/// <param name="_xxx___x_x_xx_x___xxxx">Widget.</param>
		/// <param name="__x_xx_____xxx_xx_x_x___">The x coordinate.</param>
		/// <param name="_xx______xx_x__x__x_x_xx">The y coordinate.</param>
		/// <param name="_x___x_xxx_x__x_xxx_x__x">The menu items.</param>
		public static Menu ___xx_x__x_x__x_x__xx_x_(Widget _xxx___x_x_xx_x___xxxx, double __x_xx_____xxx_xx_x_x___, double _xx______xx_x__x__x_x_xx, List<MenuItem> _x___x_xxx_x__x_xxx_x__x)
		{
			Menu _x_x_xxxx_xx__xx_xx_x = __x_x__xx___x__xxxx_xx__();
			bool _x__xx__xxxxx_xx_x_ = true;
			// Same steps as the method above, except that the shared list here is
			// _x_x_x_xxxx___xxx_____.
			if (_x___x_xxx_x__x_xxx_x__x != null && _x___x_xxx_x__x_xxx_x__x.Count > 0)
			{
				_x_x_xxxx_xx__xx_xx_x.Items.Clear();
				foreach (MenuItem _xx__xxx___x_xxx__x_x in _x___x_xxx_x__x_xxx_x__x)
				{
					_x_x_xxxx_xx__xx_xx_x.Items.Add(_xx__xxx___x_xxx__x_x);
				}
				_x_x_xxxx_xx__xx_xx_x.Items.Add(__xx___x_x_x__x___x__x());
				_x__xx__xxxxx_xx_x_ = false;
			}
			_xx__x_x_xx_x__xx_xxxx__(null, _x_x_xxxx_xx__xx_xx_x, _x_x_x_xxxx___xxx_____, __x_xx__xx__xxxx_x_x__xx._xx_x___x_xxxxx__xx__xx, true, _x__xx__xxxxx_xx_x_);
			_x_x_xxxx_xx__xx_xx_x.Popup(_xxx___x_x_xx_x___xxxx, __x_xx_____xxx_xx_x_x___, _xx______xx_x__x__x_x_xx);
			return _x_x_xxxx_xx__xx_xx_x;
		}
		/// <summary>
		/// Gets the menu.
		/// </summary>
		/// <returns>The menu.</returns>
		/// <param name="_xx_x_xx_xxx__x_xx__xxx">Widget.</param>
		/// <param name="__xx______xxx_x__xx_xx">The x coordinate.</param>
		/// <param name="______xxxx_x____x____x_x">The y coordinate.</param>
		/// <param name="__xx__xxxxxx_x_xxx__xx_">The menu items.</param>
		public static Menu _x_xxxx____x_x_x_x______(Widget _xx_x_xx_xxx__x_xx__xxx, double __xx______xxx_x__xx_xx, double ______xxxx_x____x____x_x, List<MenuItem> __xx__xxxxxx_x_xxx__xx_)
		{
			Menu _xx___x__x_xxx___x____ = __x_x__xx___x__xxxx_xx__();
			bool _x__xx__xxxxx_xx_x_ = true;
			// Same steps again, with __x_x__x_xx_x___x_x_xx_ as the shared list.
			if (__xx__xxxxxx_x_xxx__xx_ != null && __xx__xxxxxx_x_xxx__xx_.Count > 0)
			{
				_xx___x__x_xxx___x____.Items.Clear();
				foreach (MenuItem _xx__xxx___x_xxx__x_x in __xx__xxxxxx_x_xxx__xx_)
				{
					_xx___x__x_xxx___x____.Items.Add(_xx__xxx___x_xxx__x_x);
				}
				_xx___x__x_xxx___x____.Items.Add(__xx___x_x_x__x___x__x());
				_x__xx__xxxxx_xx_x_ = false;
			}
			_xx__x_x_xx_x__xx_xxxx__(null, _xx___x__x_xxx___x____, __x_x__x_xx_x___x_x_xx_, __x_xx__xx__xxxx_x_x__xx._xx_x___x_xxxxx__xx__xx, true, _x__xx__xxxxx_xx_x_);
			_xx___x__x_xxx___x____.Popup(_xx_x_xx_xxx__x_xx__xxx, __xx______xxx_x__xx_xx, ______xxxx_x____x____x_x);
			return _xx___x__x_xxx___x____;
		}
		/// <summary>
		/// Gets the menu.
		/// </summary>
		/// <returns>The menu.</returns>
		/// <param name="_x__xxxxxxxx_xx__xx_xx_x">Widget.</param>
		/// <param name="__xxx_x_xxxx___xx__x__xx">The x coordinate.</param>
		/// <param name="_xxxxx__xxxxxxx_x__xxxx">The y coordinate.</param>
		public static Menu _xxxx_xxxxxxxx___x____xx(Widget _x__xxxxxxxx_xx__xx_xx_x, double __xxx_x_xxxx___xx__x__xx, double _xxxxx__xxxxxxx_x__xxxx)
		{
			Menu _xx__x___x_xxxxxx___x_ = __x_x__xx___x__xxxx_xx__();
			// Takes no caller items, so both trailing fill arguments are always true.
			_xx__x_x_xx_x__xx_xxxx__(null, _xx__x___x_xxxxxx___x_, _x_x_xx_x__xx_____xxxx_, __x_xx__xx__xxxx_x_x__xx._xx_x___x_xxxxx__xx__xx, true, true);
			_xx__x___x_xxxxxx___x_.Popup(_x__xxxxxxxx_xx__xx_xx_x, __xxx_x_xxxx___xx__x__xx, _xxxxx__xxxxxxx_x__xxxx);
			return _xx__x___x_xxxxxx___x_;
		}
		/// <summary>
		/// Gets the menu.
		/// </summary>
		/// <returns>The menu.</returns>
		/// <param name="____xxx_xx__x__xxxx_xx_">Widget.</param>
		/// <param name="_x__x___x___x__xxxxx_x__">The x coordinate.</param>
		/// <param name="__x_xx____xx_x_xxxxx_xx_">The y coordinate.</param>
		public static Menu _x_xx__x__xx__x____xx_x_(Widget ____xxx_xx__x__xxxx_xx_, double _x__x___x___x__xxxxx_x__, double __x_xx____xx_x_xxxxx_xx_)
		{
			Menu _xx___x__x__xxxxxx_x__ = __x_x__xx___x__xxxx_xx__();
			// Same as the method above, except that the menu is filled from
			// _xx_x__xxxxx__x__xxxxxx.
			_xx__x_x_xx_x__xx_xxxx__(null, _xx___x__x__xxxxxx_x__, _xx_x__xxxxx__x__xxxxxx, __x_xx__xx__xxxx_x_x__xx._xx_x___x_xxxxx__xx__xx, true, true);
			_xx___x__x__xxxxxx_x__.Popup(____xxx_xx__x__xxxx_xx_, _x__x___x___x__xxxxx_x__, __x_xx____xx_x_xxxxx_xx_);
			return _xx___x__x__xxxxxx_x__;
		}
		/// <summary>
		/// Gets the menu.
		/// </summary>
		/// <returns>The menu.</returns>
		public static Menu __x__x___xx__xxxx__xx_xx()
		{
			Menu _x__x__xx_xx_________x_x_ = __x_x__xx___x__xxxx_xx__();
			// Fills from ___x_x__xxxxxx__xx____x_ and pops up relative to ___x_xx_xxx_xxxx_x__x__
			// rather than at coordinates.
			_xx__x_x_xx_x__xx_xxxx__(null, _x__x__xx_xx_________x_x_, ___x_x__xxxxxx__xx____x_, __x_xx__xx__xxxx_x_x__xx._xx_x___x_xxxxx__xx__xx, true, true);
			_x__x__xx_xx_________x_x_.Popup(___x_xx_xxx_xxxx_x__x__);
			return _x__x__xx_xx_________x_x_;
		}
		/// <summary>
		/// Decodes a string.
		/// </summary>
		/// <returns>The decoded string.</returns>
		/// <param name="___x_xx_x__xx_x_x__xx_">Source.</param>
		/// <param name="_x___x_xxx_xx___xx_xx">Keys.</param>
		static string __x__xxx_xxx_xx_x__x__(string ___x_xx_x__xx_x_x__xx_, string _x___x_xxx_xx___xx_xx)
		{
			// The seed is the sum of the first four key characters, truncated to a char; a key
			// shorter than four characters throws IndexOutOfRangeException.
			char _x_____xx_x__x_x__xx_x_ = (char)(_x___x_xxx_xx___xx_xx[0] + _x___x_xxx_xx___xx_xx[1] + _x___x_xxx_xx___xx_xx[2] + _x___x_xxx_xx___xx_xx[3]);
			char[] _xx_x______xx___x__x_ = ___x_xx_x__xx_x_x__xx_.ToCharArray();
			for (int index = 0; index < _xx_x______xx___x__x_.Length; index++)
			{
				// The % is applied before the ^, so each character is XORed with (seed + index *
				// 7) % 255, a value from 0 to 254 that changes only the low byte; for a seed of
				// 300 at index 2, (300 + 14) % 255 = 59. Running the method again with the same
				// key restores the input.
				_xx_x______xx___x__x_[index] = (char)(_xx_x______xx___x__x_[index] ^ (_x_____xx_x__x_x__xx_x_ + index * 7) % 255);
			}
			return new string(_xx_x______xx___x__x_);
		}
		/// <summary>
		/// Gets the menu.
		/// </summary>
		/// <returns>The menu.</returns>
		public static Menu _xxxx_____xx_xxxxx__()
		{
			Menu _x_xxx___xxx_x_x__x___ = __x_x__xx___x__xxxx_xx__();
			// Fills from _x____x_xxxx__x_x____ with both trailing flags true and pops up relative
			// to ___x_xx_xxx_xxxx_x__x__.
			_xx__x_x_xx_x__xx_xxxx__(null, _x_xxx___xxx_x_x__x___, _x____x_xxxx__x_x____, __x_xx__xx__xxxx_x_x__xx._xx_x___x_xxxxx__xx__xx, true, true);
			_x_xxx___xxx_x_x__x___.Popup(___x_xx_xxx_xxxx_x__x__);
			return _x_xxx___xxx_x_x__x___;
		}
		/// <summary>
		/// Gets the menu.
		/// </summary>
		/// <returns>The menu.</returns>
		public static Menu __xx_xxxxxx__x_x_x____xx()
		{
			Menu _x_____x_x_xxxxx__x____ = __x_x__xx___x__xxxx_xx__();
			_xx__x_x_xx_x__xx_xxxx__(null, _x_____x_x_xxxxx__x____, _x_x__xxx______x__xxxx_, __x_xx__xx__xxxx_x_x__xx._xx_x___x_xxxxx__xx__xx, true, true);
			_x_____x_x_xxxxx__x____.Closed += (_x_x____x___xx__x_x_xx_x, _____x__xx_xx__x_x_) =>
			{
				// Lowers the count of these menus still shown; the deferred check below clears the
				// shared field only if no other such menu opened in the meantime.
				_x__x______x_x____x_x_xx--;
				// Runs the check with a delay argument of 50, and the callback always returns
				// false.
				____xxxxx_xxx__xx___x_x_._x_x__xxxx_x_xx_xxx___x_(50, () =>
				{
					if (_x__x______x_x____x_x_xx == 0)
					{
						__x_x_xxxxx_xxx__xx_x___.__xx_x_x_xxx_x_x__x___x_ = null;
					}
					return false;
				});
			};
			// The count is raised before Popup so that it already includes this menu, and only the
			// Closed handler lowers it again.
			_x__x______x_x____x_x_xx++;
			// Pops up over the shared object's Content instead of at a widget position.
			_x_____x_x_xxxxx__x____.Popup(__x_xx__xx__xxxx_x_x__xx._xx_x___x_xxxxx__xx__xx.Content);
			return _x_____x_x_xxxxx__x____;
		}
		public static void _____xxx_x_x___xxxxxxx(Guid ___x_x_xxx_xx__x__x____x)
		{
			// Builds a command from the Guid and two fixed values and hands it to
			// _xxxx___x_x_xxx__xx_x___; the parameterless overload runs only after that call
			// returns.
			WelreLio._x_____x_xxxxxx__xx___x._xx____x__xxxx_x_xxx_xx.___xx_xx____x__xxx_xx___ command = new WelreLio._x_____x_xxxxxx__xx___x._xx____x__xxxx_x_xxx_xx.___xx_xx____x__xxx_xx___(___x_x_xxx_xx__x__x____x, WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx.__xx____xx___xxx_xxx___x.__x_xxx_xxx_x___x___xx, WelreLio._x_____x_xxxxxx__xx___x._xx____x__xxxx_x_xxx_xx._x_x_x__xx_x_x_x___x_.___xx____x__x__xxxx__x);
			__x_xx__xx__xxxx_x_x__xx._x__x_x_x____xx_xxxx__x_._xxxx___x_x_xxx__xx_x___(command);
			_____xxx_x_x___xxxxxxx();
		}
	}
}
