/*
 * Builds a footer for a popup and keeps it in step with the filters the popup uses.
 * _x__x_x__x_xx_xxx__xxx_x creates the popup with the footer from CreateFooter, hooks its Disposed
 * event and calls Refresh. The footer's menu button builds the filter menu on each click. Each
 * menu item changes the shared filter state (_dayCount, _ownOnly, _selectedUser) and calls
 * Refresh, which passes that state to the popup and rewrites the count and filter labels. Once the
 * popup is disposed, _popup is cleared and the menu leaves out the user entries.
 */
using System;
using System.Linq;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.__x__xx_xxx_x___x_xxxxx_;

public class _____x_x_x__x_x_x_xxxx_x
{
	private _____x_x__xx______xx _owner;

	private WelreLio._x____xx_x__x_____x__.__xx__x__xx____x__xx_x _brain;

	private __x__xxx_x____x_x_______ _popup;

	private Label _countLabel;

	private Label _filterLabel;

	private const int DefaultDayCount = 7;

	private const int MaxItems = 10000;

	/// <summary>
	/// Together with _selectedUser this picks one of three modes: no filter (false, null), own-only
	/// (true, null) or one user (false, set); the menu handlers never set both.
	/// </summary>
	private bool _ownOnly;

	private WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._x__x_xx______x______xxx _selectedUser;

	/// <summary>
	/// Range choices shown in the filter menu, in this order; _dayCount starts at the first of
	/// them.
	/// </summary>
	private int[] _dayOptions = new int[7] { 7, 14, 30, 60, 90, 180, 365 };

	private int _dayCount = 7;

	public _____x_x_x__x_x_x_xxxx_x(_____x_x__xx______xx owner, WelreLio._x____xx_x__x_____x__.__xx__x__xx____x__xx_x brain)
	{
		_owner = owner;
		_brain = brain;
	}

	private Widget CreateFooter()
	{
		HBox hBox = new HBox
		{
			Spacing = 5.0,
			MinHeight = 24.0,
			BackgroundColor = WelreLio._xx_xx_x___xxx_x_xx__._xx__xx_____xx___xxxx_._xxx_xxx_xx_x_xxx___x___ ? __xxxxx_xxxx_xx_x___xx_.__x_xxxxxxx_x_x_xxx_xx_x : __xxxxx_xxxx_xx_x___xx_.____xxxx_xxx___xx__x___x
		};
		_x_xx_x__xxxxxxxxx_ menuButton = new _x_xx_x__xxxxxxxxx_(DecodeString("àÓ§\u008B¢¶·\u008BÂ·\u009Fqbdxn\u000Be^[&-<x\u001E\u000B\u0006\u001F\u0018îãÌàè×Åß\u0096Þ¥¹½´\u008C\u009AÞ\u0087\u0090a", ""))
		{
			MinWidth = 24.0,
			MinHeight = 24.0,
			_x_xx_x___x__xx___xx__ = true
		};
		// A new menu is built on every click, so its check marks match the current filter state.
		menuButton._xxx_x__x_x_xxx_xxx_____ += delegate
		{
			Menu menu = CreateFilterMenu(menuButton);
			if (WelreLio._xx_xx_x___xxx_x_xx__._xx__xx_____xx___xxxx_.__xxxxx_xx___xx___xxxxxx)
			{
				// The button's flag stays set only while the menu is open, because the Closed
				// handler clears it.
				menuButton._x_xx__x____xxxxx___ = true;
				menu.Closed += delegate
				{
					menuButton._x_xx__x____xxxxx___ = false;
				};
			}
		};
		hBox.PackEnd(menuButton);
		_countLabel = new _x_xx__xxx_x_____x_x_x__
		{
			MarginLeft = 2.0
		};
		hBox.PackStart(_countLabel);
		_filterLabel = new _x_xx__xxx_x_____x_x_x__
		{
			MarginRight = 2.0
		};
		// Packed at the end after the menu button, so it sits just left of the button, while the
		// count label stays at the start.
		hBox.PackEnd(_filterLabel);
		return hBox;
	}

	private CheckBoxMenuItem CreateDaysMenuItem(int days)
	{
		_x_xxxx_xxx__x__xx_x_x_x checkBoxMenuItem = _x_xxxx_xxx__x__xx_x_x_x.___x___xx_x___x_xx____(WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(DecodeString("", "ÄI²\u001CX"), new string[1] { days.ToString(DecodeString("\u0082ã", "")) }), isChecked: false);
		checkBoxMenuItem.Clicked += delegate
		{
			_dayCount = days;
			Refresh();
		};
		// Only the option equal to the current range is checked, e.g. the 30 item when _dayCount
		// is 30.
		checkBoxMenuItem.Checked = _dayCount == days;
		return checkBoxMenuItem;
	}

	private CheckBoxMenuItem CreateUserMenuItem(WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._x__x_xx______x______xxx user)
	{
		string text = user.__xxx_____xx_x_x_x__xx_x;
		CheckBoxMenuItem checkBoxMenuItem = _x_xxxx_xxx__x__xx_x_x_x.___x___xx_x___x_xx____(text, isChecked: false);
		checkBoxMenuItem.Clicked += delegate
		{
			_ownOnly = false;
			_selectedUser = user;
			Refresh();
		};
		checkBoxMenuItem.TooltipText = WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(DecodeString("KEDK[H\0\"068\u0003\u001EZ7ëäùãÌÀßÆÖµ»\u009B¹\u0088\u0097\u008E\u0080", "þ\u0098¼Ä´¬\u0002Pr\u0015¶3/´"), text);
		// Matched by Id rather than by reference, so a different object for the same user is still
		// marked.
		checkBoxMenuItem.Checked = _selectedUser != null && _selectedUser.Id == user.Id;
		return checkBoxMenuItem;
	}

	private Menu CreateFilterMenu(_x_xx_x__xxxxxxxxx_ menuButton)
	{
		Menu menu = _x__x__xxx__x____x___x.___xx_x________x_x___xx_();
		int[] dayOptions = _dayOptions;
		for (int i = 0; i < dayOptions.Length; i++)
		{
			int days = dayOptions[i];
			CheckBoxMenuItem value = CreateDaysMenuItem(days);
			menu.Items.Add(value);
		}
		menu.Items.Add(new SeparatorMenuItem());
		CheckBoxMenuItem checkBoxMenuItem = _x_xxxx_xxx__x__xx_x_x_x.___x___xx_x___x_xx____(WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(DecodeString("«dkjxigCSW'\"={\u001D\u000F\u0006$\u000B\u001Aôþ", "\u009C\\À@µË½\u00057cÔyí"), 0), isChecked: false);
		checkBoxMenuItem.Clicked += delegate
		{
			_ownOnly = false;
			_selectedUser = null;
			Refresh();
		};
		// The no-filter and own-only items read the same two fields as the user items, so at most
		// one entry in this group shows as checked.
		checkBoxMenuItem.Checked = !_ownOnly && _selectedUser == null;
		menu.Items.Add(checkBoxMenuItem);
		CheckBoxMenuItem checkBoxMenuItem2 = _x_xxxx_xxx__x__xx_x_x_x.___x___xx_x___x_xx____(WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(DecodeString("", "c9\u0013·\u009Fª\\ükòÆ"), 0), isChecked: false);
		checkBoxMenuItem2.Clicked += delegate
		{
			_ownOnly = true;
			_selectedUser = null;
			Refresh();
		};
		checkBoxMenuItem2.Checked = _ownOnly && _selectedUser == null;
		menu.Items.Add(checkBoxMenuItem2);
		if (_popup != null)
		{
			menu.Items.Add(new SeparatorMenuItem());
			// Users come from the popup and are sorted by the same text that labels their items.
			foreach (WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._x__x_xx______x______xxx item in _popup._xx_x_________x__x__xx_().OrderBy((WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._x__x_xx______x______xxx x) => x.__xxx_____xx_x_x_x__xx_x).ToList())
			{
				CheckBoxMenuItem value2 = CreateUserMenuItem(item);
				menu.Items.Add(value2);
			}
		}
		_____x_x_x_xx_xx____xx_._xx__xxxxx_x___xx_x_xxx_(menu, menuButton);
		return menu;
	}

	internal _xxxxx__x_x___xx_x_____x _x__x_x__x_xx_xxx__xxx_x(Rectangle bounds, WindowFrame frame)
	{
		// CreateFooter runs before Refresh, so both labels exist by the time Refresh writes to
		// them.
		_popup = new __x__xxx_x____x_x_______(_owner, bounds, frame, _brain, CreateFooter());
		_popup.Disposed += OnPopupDisposed;
		Refresh();
		return _popup;
	}

	private void Refresh()
	{
		// Asks the popup for items from _dayCount days ago up to now. With _dayCount 30, the range
		// starts 30 days before the call. Guid.Empty is passed when no user is selected, and the
		// resulting count comes back through the out parameter.
		_popup.___x_x__x_xxx_xxx(DateTime.UtcNow - TimeSpan.FromDays(_dayCount), DateTime.UtcNow, _ownOnly, (_selectedUser == null) ? Guid.Empty : _selectedUser.UserId, MaxItems, out var count);
		// A count equal to MaxItems means the limit was reached, so a different text, a tooltip
		// and a different colour mark the result as capped.
		if (count == MaxItems)
		{
			_countLabel.Text = WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(DecodeString("@|CB@A\u007F++??:\u0015C8\u001AöìããÝÍÍÝÝ¤»\u0086¸", ""), new string[2]
			{
				MaxItems.ToString(DecodeString("Ù®", "")),
				_dayCount.ToString(DecodeString("¦ß", "Ýª\u009DÂÔ8"))
			});
			_countLabel.TooltipText = WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(DecodeString("", "süÇ\u0090÷+Å«"), MaxItems.ToString(DecodeString("@%", "ê!^£?\u000C")));
			_countLabel.TextColor = __xxxxx_xxxx_xx_x___xx_._x____xxx_x_xx_x_xxx_xx_;
		}
		else
		{
			_countLabel.Text = WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(DecodeString("", ""), new string[2]
			{
				count.ToString(DecodeString("\u0082ã", "\rSÅ¦z®I")),
				_dayCount.ToString(DecodeString("d\u0001", "o\u0003ÝÙJ\u0094iF6Íù6¨ö"))
			});
			_countLabel.TooltipText = "";
			_countLabel.TextColor = __xxxxx_xxxx_xx_x___xx_._x___x_x__x_xxx__x__xx_x;
		}
		// Without a selected user the label only tells own-only apart from no filter, and the
		// method ends there.
		if (_selectedUser == null)
		{
			if (_ownOnly)
			{
				_filterLabel.Text = WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(DecodeString("", "ÎÉ:\tÉ\u001EÖ"));
			}
			else
			{
				_filterLabel.Text = WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(DecodeString("", ""));
			}
			return;
		}
		string text = _selectedUser.__xxx_____xx_x_x_x__xx_x;
		// Long names are cut: a 30-character name keeps its first 25 characters, trimmed of edge
		// spaces, plus a fixed suffix.
		if (text.Length > 25)
		{
			text = text.Substring(0, 25).Trim() + DecodeString("Ö.)", "kg\u001F\u0007hQÐÖ");
		}
		_filterLabel.Text = WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(DecodeString("NFITVK\u0005%55\u0005\u000C\u0003Y1ëàêÏÒÍÝ", "a;ó\u008BÉ("), text);
	}

	private static string DecodeString(string text, string key)
	{
		// The seed is the sum of the first four key characters. Each text character at index i is
		// XORed with (seed + 7*i) mod 255, so applying the same key twice gives back the input.
		char c = (char)(key[0] + key[1] + key[2] + key[3]);
		char[] array = text.ToCharArray();
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = (char)(array[i] ^ ((c + i * 7) % 255));
		}
		return new string(array);
	}

	private void OnPopupDisposed(object sender, EventArgs e)
	{
		// With no popup, CreateFilterMenu leaves out the user section.
		_popup = null;
	}
}
