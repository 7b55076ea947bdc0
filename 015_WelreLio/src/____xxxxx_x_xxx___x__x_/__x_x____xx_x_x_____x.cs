/*
 * A static part of the class that builds and pops up context menus and tracks which menus are open
 * so that work can wait until they close. Each menu comes from one factory that gives it a Guid.
 * Its Opening event adds that Guid to a shared collection, and its Closed or Disposed event
 * removes it and then tries to flush the queue of deferred actions. The popup methods fill a menu
 * from one of the static item lists through a shared helper, optionally after caller-supplied
 * items, and then show it. A separate builder makes text-position items from an organizer's
 * suggestions for the text at that position.
 */
using System;
using System.Linq;
using Ixlerio.____x_xxx_____xx_______xxxx_;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.____xxxxx_x_xxx___x__x_;

public partial class __x_x____xx_x_x_____x
{
	private static System.Collections.Generic.List<__xxx_x___xx___xxxxxxx__> __x_x_x_xxx_______x_xx_;
	private static System.Collections.Generic.List<__xxx_x___xx___xxxxxxx__> __x_x_x___x__xxx_xxx;
	private static System.Collections.Generic.List<__xxx_x___xx___xxxxxxx__> _x_x__x__x_x_xxxxx_xxx__;
	private static System.Collections.Generic.List<__xxx_x___xx___xxxxxxx__> _x_xx_xxxx__x_____x__;
	private static System.Collections.Generic.List<__xxx_x___xx___xxxxxxx__> _xxx___xx_x_x__xxxx;
	private static System.Collections.Generic.List<__xxx_x___xx___xxxxxxx__> ____x___xx___xxxx;
	private static System.Collections.Generic.List<__xxx_x___xx___xxxxxxx__> _x__xx________x_x______x;
	private static System.Collections.Generic.List<__xxx_x___xx___xxxxxxx__> _x_xxx___xx_x__x___x_xxx;
	private static System.Collections.Generic.List<__xxx_x___xx___xxxxxxx__> ___xx__xxx_x_x_xxx__xx_;
	private static System.Collections.Generic.List<__xxx_x___xx___xxxxxxx__> __x__x_x_____xx____x_xx;
	private static System.Collections.Generic.List<__xxx_x___xx___xxxxxxx__> _xxx_______xxxx_xx_x_x_x;
	private static System.Collections.Generic.List<__xxx_x___xx___xxxxxxx__> ___x_xxx___xxx__xxx_x_x;
	private static System.Collections.Generic.List<__xxx_x___xx___xxxxxxx__> _x_____x__x_xxxx_x____;
	private static System.Collections.Generic.List<__xxx_x___xx___xxxxxxx__> _x_xx_x_x___x_____x_xx;
	private static System.Collections.Generic.List<__xxx_x___xx___xxxxxxx__> _xx____x__xxx__x___xx__;
	private static System.Collections.Generic.List<__xxx_x___xx___xxxxxxx__> _x______xxxxx___xxx_x;
	private static System.Collections.Generic.List<__xxx_x___xx___xxxxxxx__> ___xxxx___xx____x___xxxx;
	private static System.Collections.Generic.List<__xxx_x___xx___xxxxxxx__> __xxxx___xxx__x__xxxxx_x;
	private static System.Collections.Generic.List<__xxx_x___xx___xxxxxxx__> ____xx_x_xx_x____xxx_;
	private static System.Collections.Generic.List<__xxx_x___xx___xxxxxxx__> ___x__x__x__x____xx___x;
	private static System.Collections.Generic.List<__xxx_x___xx___xxxxxxx__> _xxx__xxx_x_xxxxx__xxxx_;
	private static System.Collections.Generic.List<__xxx_x___xx___xxxxxxx__> _xx_xx___x____x_____x__;
	private static System.Collections.Generic.List<__xxx_x___xx___xxxxxxx__> _x___x_x___x_xxxx____x_x;
	private static System.Collections.Generic.List<__xxx_x___xx___xxxxxxx__> _____xxx_x__x__x_____x_x;
	private static System.Collections.Generic.List<__xxx_x___xx___xxxxxxx__> _____x_______x___x_x_x_x;
	private static System.Collections.Generic.List<__xxx_x___xx___xxxxxxx__> _xx_xx__x_xxxx_x_xx_x_x;
	private static System.Collections.Generic.List<__xxx_x___xx___xxxxxxx__> _xx__xx___xxxxxx_x_x_xx;
	private static System.Collections.Generic.List<__xxx_x___xx___xxxxxxx__> ______xx_xxx_xxx____xx;
	private static System.Collections.Generic.List<__xxx_x___xx___xxxxxxx__> _xxx______xxx_xx_xx__x__;
	private static System.Collections.Generic.List<__xxx_x___xx___xxxxxxx__> _x_x_x_x__xxx___x_xx;
	private static System.Collections.Generic.List<__xxx_x___xx___xxxxxxx__> _xxxxx_x__xxx_xx___xxxx;
	private static System.Collections.Generic.List<__xxx_x___xx___xxxxxxx__> ____xx_xx_xxxx_____x_x_;
	private static System.Collections.Generic.List<__xxx_x___xx___xxxxxxx__> _x__xx_xxxxx_x__x__x_;
	private static System.Collections.Generic.List<__xxx_x___xx___xxxxxxx__> ___xxx_x__xx_____xxx_xxx;
	private static System.Collections.Generic.List<__xxx_x___xx___xxxxxxx__> _x_x___xxxx_x_xx_xxxx;
	private static System.Collections.Generic.List<__xxx_x___xx___xxxxxxx__> __x_x__x_x_______x_xx_xx;
	private static System.Collections.Generic.List<__xxx_x___xx___xxxxxxx__> __x___x____x_xx__x_xxxxx;
	private static System.Collections.Generic.List<__xxx_x___xx___xxxxxxx__> __xx____xx_xxxx__xx_x_xx;
	private static System.Collections.Generic.List<__xxx_x___xx___xxxxxxx__> ___x____xxxx_x__xxx_xx__;
	private static System.Collections.Generic.List<__xxx_x___xx___xxxxxxx__> _x__xxxxxxxxx__xx__x__x;
	private static System.Collections.Generic.List<__xxx_x___xx___xxxxxxx__> __xxx___x_xx_______xx_xx;
	private static System.Collections.Generic.List<__xxx_x___xx___xxxxxxx__> __xxxx__x__xx________x__;
	private static System.Collections.Generic.List<__xxx_x___xx___xxxxxxx__> _x_xx_xx___x_xx__x__xx__;
	private static System.Collections.Generic.List<__xxx_x___xx___xxxxxxx__> ___xx_xx__x_xxx__x_xx_;
	private static System.Collections.Generic.List<__xxx_x___xx___xxxxxxx__> _xx___x___xx___x__x__x_;
	private static System.Collections.Generic.List<__xxx_x___xx___xxxxxxx__> _xxxxx_xx__x_xx___x_x_;
	private static System.Collections.Generic.List<__xxx_x___xx___xxxxxxx__> _x___x_x_x__x__x_xxx_xx_;
	private static System.Collections.Generic.List<__xxx_x___xx___xxxxxxx__> __x_x_xxxxx_x_x_x_xx__x;

	public static EventHandler<___x___x___xxx__x_x_xx_> _x__x_xxxxx__x___xx_x_x;

	public const int __xxxx_x__xxxx_xx__xxx_ = 200;

	private static Widget _x__xx_xxx_x____xxx_x__;

	public static ____x__xxx__x_x__x__._xx__x____xx____xxxxxx _xxx__x____x____x_x_xxx { get; set; }

	/// <summary>
	/// True only when the stored widget is that window type and the nested flag on it is false; any
	/// other widget, or none, gives false.
	/// </summary>
	public static bool _x___x_xxxx_xx_x
	{
		get
		{
			if (_x__xx_xxx_x____xxx_x__ != null)
			{
				return _x__xx_xxx_x____xxx_x__ is _x__xxxx_xx__x_x_x_xx__._xxx_xx_x_xxx_xxxxx__xx_ window
					&& !window.__x_x__xx____x__x_xxx__x._x_x__x___xx___xxx___xx_._x__x__xx____xx_xxx_xx_x;
			}

			return false;
		}
	}

	public static bool _xxx_xxxxx__xx__xx___xx
	{
		get
		{
			if (_x__xx_xxx_x____xxx_x__ != null)
			{
				return _x__xx_xxx_x____xxx_x__ is _x____xxxxx__xxx____xxx;
			}

			return false;
		}
	}

	public static System.Collections.Generic.List<__xxx_x___xx___xxxxxxx__> __xxx____x_x_x_x_xx____x => __xxxx___xxx__x__xxxxx_x;

	/// <summary>
	/// Counts the Guids of menus currently between Opening and Closed or Disposed; the deferral
	/// logic treats zero as "no menu open".
	/// </summary>
	public static int _x__x_x_xxx_x___x___xxx_
	{
		get { return __xx_xx___xx_x__xxxx__xx.Count; }
	}

	[__xxx_xxxxx_xxxx__xxx_.UmbraPreserve]
	public static bool IsNoteGenerationInProgress => _x_x_x_xx__x___xx____ != null;

	[__xxx_xxxxx_xxxx__xxx_.UmbraPreserve]
	public static bool IsThoughtGenerationInProgress => _x__x_xx___x_x_xxxx__x__ != null;

	[__xxx_xxxxx_xxxx__xxx_.UmbraPreserve]
	public static bool IsNoteGenerationPendingConfirmation
	{
		get;
		set;
	}

	/// <summary>
	/// Applies a position-dependent XOR to each character. The base c is the sum of the key's first
	/// four characters, cast to char, so the key needs at least four characters or indexing throws.
	/// Because % binds tighter than ^, character i is XORed with (c + 7i) % 255. For example, with
	/// c = 100, index 0 uses 100, index 1 uses 107, and index 40 uses (100 + 280) % 255 = 125.
	/// Applying the same key twice returns the input.
	/// </summary>
	private static string ______xxxx__xxx_x___xx(string value, string key)
	{
		char c = (char)((key[0] + key[1] + key[2] + key[3]));
		char[] array = value.ToCharArray();
		for (var i = 0; i < array.Length; i++)
		{
			array[i] = (char)(array[i] ^ (c + i * 7) % 255);
		}

		return new string(array);
	}

	/// <summary>
	/// Runs an action at once, or defers it until all open menus and modal windows have closed.
	/// </summary>
	public static void _xx__xxx_x_x__xxx_xx___(Action action)
	{
		if (!__xx__x__x_x__xxxxxx_x_x.__x__xx____xx_xxxx__xx_x._xxxx__xx______x_xx_xxx_ || _x__x_x_xxx_x___x___xxx_ == 0)
		{
			action();
			return;
		}

		_x___x_xxxx___xxxxx_x___.Add(action);
	}

	/// <summary>
	/// AsReadOnly wraps the live list without copying, so later changes to the list are visible
	/// through each of these views.
	/// </summary>
	public static System.Collections.Generic.IReadOnlyCollection<__xxx_x___xx___xxxxxxx__> _xx_xx__xx___x____xxxxxx => __x_x_x___x__xxx_xxx.AsReadOnly();

	public static System.Collections.Generic.IReadOnlyCollection<__xxx_x___xx___xxxxxxx__> _x_x_x__xxx_xx___xx_xx__ => _x_xxx___xx_x__x___x_xxx.AsReadOnly();

	public static System.Collections.Generic.IReadOnlyCollection<__xxx_x___xx___xxxxxxx__> _x__xx_xx_____xxxxxx____ => _x_x__x__x_x_xxxxx_xxx__.AsReadOnly();

	public static System.Collections.Generic.IReadOnlyCollection<__xxx_x___xx___xxxxxxx__> _xxx__x_x_xx_xx_xx__xxxx => _x_xx_xxxx__x_____x__.AsReadOnly();

	public static System.Collections.Generic.IReadOnlyCollection<__xxx_x___xx___xxxxxxx__> _xxx_x_x_xxxx_x___x__xx_ => ____x___xx___xxxx.AsReadOnly();

	public static System.Collections.Generic.IReadOnlyCollection<__xxx_x___xx___xxxxxxx__> _xxxxx___x__x__x__x___xx => _x__xx________x_x______x.AsReadOnly();

	public static System.Collections.Generic.IReadOnlyCollection<__xxx_x___xx___xxxxxxx__> ____xxx_xxx_x____x_____x => _xxxxx_x__xxx_xx___xxxx.AsReadOnly();

	public static System.Collections.Generic.IReadOnlyCollection<__xxx_x___xx___xxxxxxx__> _xxx__x_xxxx_x____x__xx => __xxx___x_xx_______xx_xx.AsReadOnly();

	public static System.Collections.Generic.IReadOnlyCollection<__xxx_x___xx___xxxxxxx__> _x__x_x_xxxxxxxx_xxxx__ => _x__xxxxxxxxx__xx__x__x.AsReadOnly();

	public static System.Collections.Generic.IReadOnlyCollection<__xxx_x___xx___xxxxxxx__> __xxx_x__xxxxxx_____x___ => __xxxx__x__xx________x__.AsReadOnly();

	public static System.Collections.Generic.IReadOnlyCollection<__xxx_x___xx___xxxxxxx__> ___x_xxx_xx___x__x_x__ => _x_xx_xx___x_xx__x__xx__.AsReadOnly();

	public static System.Collections.Generic.IReadOnlyCollection<__xxx_x___xx___xxxxxxx__> ___x__x__xx__xx__xxx_x_ => ___xx_xx__x_xxx__x_xx_.AsReadOnly();

	public static System.Collections.Generic.IReadOnlyCollection<__xxx_x___xx___xxxxxxx__> _x____x_x__x_x_xxx_x_ => _x___x_x_x__x__x_xxx_xx_.AsReadOnly();

	public static System.Collections.Generic.IReadOnlyCollection<__xxx_x___xx___xxxxxxx__> __x___x_xxx____xx__x_x_x => _xxx___xx_x_x__xxxx.AsReadOnly();

	/// <summary>
	/// Unlike the other views, this one copies the dictionary values with ToList, so each read is a
	/// snapshot taken at that moment.
	/// </summary>
	public static System.Collections.Generic.IReadOnlyCollection<____x__xxx__x_x__x__._xx__x____xx____xxxxxx> __xxxxx_xx_xxx__x__xx_x_ => _x___xxxx___xx_x__xx_x__.Values.ToList().AsReadOnly();

	public static void __x___x__xxx_____x____xx(Widget widget)
	{
		_x__xx_xxx_x____xxx_x__ = widget;
	}

	public static System.Threading.CancellationTokenSource _x__x_xx___x_x_xxxx__x__ { get; set; }
	public static System.Threading.CancellationTokenSource _x_x_x_xx__x___xx____ { get; set; }

	public static void _x_xx_x_xx__x_xxxx______()
	{
		_xxxx__xx__xxxx_xxx_xx();
		___x_x__x_xx___xx_x_x();
		__xx_x_x__xxx__xxxxx__x_();
		_xxx_x___xxxxx__x__x_();
		__x___xxxx___x_x__x___();
	}

	/// <summary>
	/// The Contains check keeps one entry per menu even if Opening fires more than once, so the
	/// open count is not inflated.
	/// </summary>
	private static void _xx___x__x_xx_xxx__x_xx_(Guid id)
	{
		if (!__xx_xx___xx_x__xxxx__xx.Contains(id))
		{
			__xx_xx___xx_x__xxxx__xx.Add(id);
		}
	}

	/// <summary>
	/// Closed and Disposed both call this. The second call finds the id already gone and skips the
	/// removal, and the flush after it does nothing if the queue is already empty.
	/// </summary>
	private static void __xxxx_____xxxx_____(Guid id)
	{
		if (__xx_xx___xx_x__xxxx__xx.Contains(id))
		{
			__xx_xx___xx_x__xxxx__xx.Remove(id);
		}

		// Flushing here is what releases deferred actions once the last tracked menu has closed.
		__xx__x_xx_xx_xx___x_x__();
	}

	public static Menu _x__x_xx__xx_x_xxxxxx__()
	{
		var menu = new _xx_____x_x_xxxx__xxx_();
		// Each menu gets its own Guid, captured by the three handlers, so opening and closing are
		// matched per menu.
		Guid id = Guid.NewGuid();
		menu.Opening += (sender, e) => _xx___x__x_xx_xxx__x_xx_(id);
		menu.Closed += (sender, e) => __xxxx_____xxxx_____(id);
		menu.Disposed += (sender, e) => __xxxx_____xxxx_____(id);

		return menu;
	}

	private static void __xx__x_xx_xx_xx___x_x__()
	{
		// Returns early when any tracked menu is still open or nothing is queued.
		if (_x__x_x_xxx_x___x___xxx_ != 0 || _x___x_xxxx___xxxxx_x___.Count == 0)
		{
			// There are still modal windows or menus open.
			return;
		}

		// Dispatch all actions that are waiting for modal and menu windows to close.
		foreach (Action action in _x___x_xxxx___xxxxx_x___)
		{
			action();
		}

		// The queue is cleared only after every action has run, so each queued action runs once
		// per flush.
		_x___x_xxxx___xxxxx_x___.Clear();
	}

	public static void _xx_x_x_x_x_xxxx_xxxx_x()
	{
		Menu menu = _x__x_xx__xx_x_xxxxxx__();
		// Fills the menu from its list, with separator flag true, and then pops it up at the fixed
		// target.
		__x_____xxxxx_____x_x_x(null, menu, ___x_xxx___xxx__xxx_x_x, _xx__x_xx_x_____x_x_xxx._xxx_x_____x_x_xxx_xxx__, true, true);
		menu.Popup(_xx_x_____xxx_xxxxx_xxxx);
	}

	/// <summary>
	/// Returns null unless all four checks pass: no add result, no edge at the position, the
	/// organizer accepts the text, and the nested flag is false. Callers must handle null; the
	/// popup methods below treat it as "no items".
	/// </summary>
	public static System.Collections.Generic.List<MenuItem> ____x_x_xxxxxxx__xx__x__(Ixlerio._x__x__x_x_xx_x_xxxx___.__x_xx_x_xx___x__x____xx position, Ixlerio.IIxlerioOrganizer organizer)
	{
		Ixlerio._x__x__x_x_xx_x_xxxx___.__x_xx_x_xx___x__x____xx start;
		Ixlerio._x__x__x_x_xx_x_xxxx___.__x_xx_x_xx___x__x____xx end;
		System.Collections.Generic.List<MenuItem> result = null;

		// start and end receive the range of the text found at the position; each suggestion's
		// click handler captures them to replace exactly that range.
		string text = organizer.____xx___xx_x_xxx___xx__.__xxx__x_x_x____x_xx_x__(position,
			out start, out end);

		bool add = organizer.____xx___xx_x_xxx___xx__._x____xxx_x___xx___x__x_(position, position,
			true, false);

		Ixlerio._xxxx_x___xxx_x__x_xx_xx._x_x__x_x__xx__x_x___x_x edge =
			organizer.____x_____x___x_xxxx_xxx(position);

		if (!add && edge == null && organizer._x___x_x__x_xxx_xx_xxx_x(text) &&
			!organizer._x_x__x___xx___xxx___xx_._x__x__xx____xx_xxx_xx_x)
		{
			System.Collections.Generic.List<string> suggestions = organizer._xx_xxxx_xxxxxxx_xx__xx_.___xxxx__xxxxx_x____xx__(text);
			result = new System.Collections.Generic.List<MenuItem>();

			if (suggestions.Count > 0)
			{
				// Add suggestions.
				foreach (string suggestion in suggestions)
				{
					var suggestion_menu = new MenuItem(suggestion);

					suggestion_menu.Clicked += (sender, e) =>
						organizer.__xxxxxxxx___x_xxxxx_x_(suggestion, start, end, out var _, false);

					result.Add(suggestion_menu);
				}
			}
			else
			{
				// When there are no suggestions, one disabled item with a fixed label is added so
				// the menu still shows an entry.
				var empty_cell = new MenuItem(WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(
					______xxxx__xxx_x___xx("\0:(\u0006\u00194\u001C\u0016òâæµñÙÕÛÒ¦¤¶¹\u008AÆ¡\u0099®pkt\u007FR\\FYS7", "eV±àÚùí3  s"), 0, false));

				empty_cell.Sensitive = false;
				result.Add(empty_cell);
			}

			var regenerate_menu = new MenuItem(WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(
				______xxxx__xxx_x___xx("\u0013\u000B\u001F\u0017\nÅãçáóÑ\u0084âÈÚª¡·³\u0087\u008A\u009BÙ·ac{iGh\\[", "æ\u00AD\u0081Gd½\u000Bú°lÝÏ"), 0, false));

			regenerate_menu.Clicked += (sender, e) =>
			{
				// Both action items first pass the text to the suggestion object and then call the
				// same method with the position's member, enum value 1 and the organizer's nested
				// object.
				organizer._xx_xxxx_xxxxxxx_xx__xx_._x__xxx_xx__x__x__x__xx_(text);
				organizer.____xx___xx_x_xxx___xx__.__xxxx_x______x_xx_xxx(position.____xx_x_x_x_x__x_xxx___, (Ixlerio._x_x____xxx_x_xxxxx___x_)1, organizer._x_x__x___xx___xxx___xx_);
			};

			var automatic_menu = new MenuItem(WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(
				______xxxx__xxx_x___xx("þØÊ\u00A0¿\u0096¾\u0088\u009C\u0080\u0084ÓV|vvMKGS^/e\u0013=\u00043\u00011\u0015àþø÷ñÇßÍ", "\u009F\u000C¾F\u00048Ëßrbî"), 0, false));

			automatic_menu.Clicked += (sender, e) =>
			{
				organizer._xx_xxxx_xxxxxxx_xx__xx_._x_x_x_x______xx_x_x_xxx(text);
				organizer.____xx___xx_x_xxx___xx__.__xxxx_x______x_xx_xxx(position.____xx_x_x_x_x__x_xxx___, (Ixlerio._x_x____xxx_x_xxxxx___x_)1,  organizer._x_x__x___xx___xxx___xx_);
			};

			result.Add(regenerate_menu);
			result.Add(automatic_menu);
		}

		return result;
	}

	public static Menu __xxx_x____xxx___xx__x_(Widget widget, double x, double y, System.Collections.Generic.List<MenuItem> items)
	{
		Menu menu = _x__x_xx__xx_x_xxxxxx__();
		var add_separator = true;

		if (items != null && items.Count > 0)
		{
			menu.Items.Clear();

			foreach (MenuItem item in items)
			{
				menu.Items.Add(item);
			}

			menu.Items.Add(__xxxx____xxx_x_____xx__());

			add_separator = false;
		}

		// The helper appends this method's own static list after any caller items.
		__x_____xxxxx_____x_x_x(null, menu, _x_____x__x_xxxx_x____, _xx__x_xx_x_____x_x_xxx._xxx_x_____x_x_xxx_xxx__, true, add_separator);
		menu.Popup(widget, x, y);
		return menu;
	}

	public static Menu ________xx___x______xxx(Widget widget, double x, double y, System.Collections.Generic.List<MenuItem> items)
	{
		Menu menu = _x__x_xx__xx_x_xxxxxx__();
		var add_separator = true;

		if (items != null && items.Count > 0)
		{
			menu.Items.Clear();

			foreach (MenuItem item in items)
			{
				menu.Items.Add(item);
			}

			menu.Items.Add(__xxxx____xxx_x_____xx__());

			add_separator = false;
		}

		__x_____xxxxx_____x_x_x(null, menu, _x_xx_x_x___x_____x_xx, _xx__x_xx_x_____x_x_xxx._xxx_x_____x_x_xxx_xxx__, true, add_separator);
		menu.Popup(widget, x, y);
		return menu;
	}

	/// <summary>
	/// Same steps again with another static list.
	/// </summary>
	public static Menu _xx_x_x____xxx_x_____x(Widget widget, double x, double y, System.Collections.Generic.List<MenuItem> items)
	{
		Menu menu = _x__x_xx__xx_x_xxxxxx__();
		var add_separator = true;

		if (items != null && items.Count > 0)
		{
			menu.Items.Clear();

			foreach (MenuItem item in items)
			{
				menu.Items.Add(item);
			}

			menu.Items.Add(__xxxx____xxx_x_____xx__());

			add_separator = false;
		}

		__x_____xxxxx_____x_x_x(null, menu, _xx____x__xxx__x___xx__, _xx__x_xx_x_____x_x_xxx._xxx_x_____x_x_xxx_xxx__, true, add_separator);
		menu.Popup(widget, x, y);
		return menu;
	}

	/// <summary>
	/// No caller items, so the helper is always asked to add its separator.
	/// </summary>
	public static Menu _________xx_xx__x___x__x(Widget widget, double x, double y)
	{
		Menu menu = _x__x_xx__xx_x_xxxxxx__();
		__x_____xxxxx_____x_x_x(null, menu, _x______xxxxx___xxx_x, _xx__x_xx_x_____x_x_xxx._xxx_x_____x_x_xxx_xxx__, true, true);
		menu.Popup(widget, x, y);
		return menu;
	}

	public static Menu __xx_x____xxx____x______(Widget widget, double x, double y)
	{
		Menu menu = _x__x_xx__xx_x_xxxxxx__();
		__x_____xxxxx_____x_x_x(null, menu, ___xxxx___xx____x___xxxx, _xx__x_xx_x_____x_x_xxx._xxx_x_____x_x_xxx_xxx__, true, true);
		menu.Popup(widget, x, y);
		return menu;
	}

	public static Menu __x_xxxx_x__x__x_()
	{
		Menu menu = _x__x_xx__xx_x_xxxxxx__();
		__x_____xxxxx_____x_x_x(null, menu, ___xx__xxx_x_x_xxx__xx_, _xx__x_xx_x_____x_x_xxx._xxx_x_____x_x_xxx_xxx__, true, true);
		menu.Popup(_xx_x_____xxx_xxxxx_xxxx);
		return menu;
	}

	public static Menu __xxxx__xx_x____x___xxx_()
	{
		Menu menu = _x__x_xx__xx_x_xxxxxx__();
		__x_____xxxxx_____x_x_x(null, menu, __x__x_x_____xx____x_xx, _xx__x_xx_x_____x_x_xxx._xxx_x_____x_x_xxx_xxx__, true, true);
		menu.Popup(_xx_x_____xxx_xxxxx_xxxx);
		return menu;
	}

	/// <summary>
	/// Uses a shared counter of these menus. It is incremented before the popup and decremented on
	/// close, and the shared field is reset only when the counter has fallen to zero.
	/// </summary>
	public static Menu __x_x__xx_xxx__x____x___()
	{
		Menu menu = _x__x_xx__xx_x_xxxxxx__();
		__x_____xxxxx_____x_x_x(null, menu, _xxx_______xxxx_xx_x_x_x, _xx__x_xx_x_____x_x_xxx._xxx_x_____x_x_xxx_xxx__, true, true);

		menu.Closed += (sender, e) =>
		{
			____xx_xx_xxxx_x__xxx___--;

			// A new menu might have opened meanwhile; only reset when none is open.
			_xxx_xx____xx_xxx_xxxx_.TimeoutInvoke(50, () =>
			{
				// The check runs 50 ms after the decrement, so a menu opened within that time
				// raises the counter and keeps the field set; returning false makes the timeout
				// run only once.
				if (____xx_xx_xxxx_x__xxx___ == 0)
				{
					___xxxx____xxxx__xxx_xx._x_x__x___xx__xx__x_x__ = null;
				}

				return false;
			});
		};

		// Incremented before Popup so the count already covers this menu when its Closed handler
		// runs.
		____xx_xx_xxxx_x__xxx___++;
		menu.Popup(_xx__x_xx_x_____x_x_xxx._xxx_x_____x_x_xxx_xxx__.Content);
		return menu;
	}

	public static void __xxx_x__xxx_xx__x_x_x_x(Guid id)
	{
		// Packs the id with enum value 2 and the unchecked cast of -1 into one arguments object,
		// which is passed to the handler on the next line.
		var args = new WelreLio._______x____xxxxx_x_xxxx.___x__x_xx_xx_xxxx._x____x__x_xx_xxxx____(id, (WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._x_x_xxx_xxx___x____xxxx.__x_x____xx__x___x____x_)2, unchecked((WelreLio._______x____xxxxx_x_xxxx.___x__x_xx_xx_xxxx._xx___x___x___x__x__xx)(-1)));
		_xx__x_xx_x_____x_x_xxx._xxxxx__x___x__xx__x__x._x__xx___xxxxxx__xxxx_xx(args);
		// Calls the parameterless overload after the handler has received the arguments.
		__xxx_x__xxx_xx__x_x_x_x();
	}
}
