/*
 * Builds the header and filter menu for a history popup and keeps the popup's list of history
 * entries in step with the chosen filter. CreatePopup creates the header, hands it to a new
 * HistoryPanel and runs a first RefreshHistory. Each menu choice changes the shared state (_days,
 * _onlyMine, _selectedUser) and calls RefreshHistory again. RefreshHistory loads the entries and
 * rewrites both header labels. The labels and _panel only exist after CreatePopup has run, and the
 * Disposed handler clears _panel when the panel goes away.
 */
using System;
using System.Linq;
using WelreLio.Core;
using WelreLio.Client;
using WelreLio.Client.Model;
using WelreLio.Desktop.Controls;
using WelreLio.Desktop.Panels;
using Xwt;

namespace WelreLio.Desktop.History {
	public class HistoryPopup {
		private BrainContext _context;
		private PanelHost _panelHost;

		private HistoryPanel _panel;

		private Label _countLabel;
		private Label _filterLabel;

		private const int DefaultDays = 7;
		/// <summary>
		/// Upper limit on loaded entries. A count equal to this limit is treated as cut off and
		/// shown as a warning.
		/// </summary>
		private const int MaxEntries = 10000;

		private bool _onlyMine;
		private BrainUser _selectedUser;
		/// <summary>
		/// Day ranges offered in the menu. DefaultDays is among them, so one range item starts out
		/// checked.
		/// </summary>
		private int[] _dayOptions = new int[] { 7, 14, 30, 60, 90, 180, 365 };
		private int _days = DefaultDays;

		public HistoryPopup(BrainContext context, PanelHost panelHost) {
			this._context = context;
			this._panelHost = panelHost;
		}

		private Widget CreateHeader() {
			HBox header = new HBox { Spacing = 5, MinHeight = 24 };
			header.BackgroundColor = Platform.IsMac ? (ThemeColors.MacHeaderBackground) : (ThemeColors.HeaderBackground);

			ImageButton menuButton = new ImageButton(Decode("", "\u000E\u0011\u00A0£"), null) { MinWidth = 24, MinHeight = 24, IsFlat = true };
			menuButton.Activated += (object sender, EventArgs e) => {
				Menu menu = CreateFilterMenu(menuButton);
				// On Windows the button is shown as active while its menu is open. The Closed
				// handler resets it.
				if (Platform.IsWindows) {
					menuButton.IsActive = true;
					menu.Closed += (object closedSender, EventArgs closedArgs) => {
						menuButton.IsActive = false;
					};
				}
			};

			header.PackEnd(menuButton);

			_countLabel = new HeaderLabel { MarginLeft = 2 };
			header.PackStart(_countLabel);

			_filterLabel = new HeaderLabel { MarginRight = 2 };
			header.PackEnd(_filterLabel);

			return header;
		}

		private CheckBoxMenuItem CreateDaysItem(int days) {
			CheckBoxMenuItem item = CheckMenuItems.Create(Localizer.GetText(Decode("àÜ£¢\u00A0¡\u009F\u008B\u008B\u009F\u009Fet Y}P^uYF5", "º\u00059¹^IÈ\u0087BL®#r\u0010"), new[] { days.ToString(Decode("ä\u0081", "\u0086\u0004>át")) }), false);
			item.Clicked +=(Object sender, EventArgs e) => {
				_days = days;
				RefreshHistory();
			};
			// The menu is rebuilt on every button press, so each check mark reflects the state at
			// that moment.
			item.Checked = (_days == days);
			return item;
		}

		private CheckBoxMenuItem CreateUserItem(BrainUser user) {
			String name = user.Name;
			CheckBoxMenuItem item = CheckMenuItems.Create(name, false);
			item.Clicked +=(Object sender, EventArgs e) => {
				_onlyMine = false;
				_selectedUser = user;
				RefreshHistory();
			};
			item.TooltipText = Localizer.GetText(Decode("", ""), new[] { name });
			// Matches by Id, so a user stays checked across rebuilds even when it is a different
			// object.
			item.Checked = _selectedUser != null && _selectedUser.Id == user.Id;
			return item;
		}

		private Menu CreateFilterMenu(ImageButton menuButton) {
			Menu menu = MenuHelper.CreateMenu();
			foreach (Int32 days in _dayOptions) {
				CheckBoxMenuItem daysItem = CreateDaysItem(days);
				menu.Items.Add(daysItem);
			}

			menu.Items.Add(new SeparatorMenuItem());
			CheckBoxMenuItem item = CheckMenuItems.Create(Localizer.GetText(Decode("", "f\u001E \u0005åE"), 0, false), false);
			item.Clicked +=(Object sender, EventArgs e) => {
				_onlyMine = false;
				_selectedUser = null;
				RefreshHistory();
			};
			// With no user selected, exactly one of "all" and "mine" is checked. With a user
			// selected, neither is.
			item.Checked = (_onlyMine == false) && (_selectedUser == null);
			menu.Items.Add(item);
			item = CheckMenuItems.Create(Localizer.GetText(Decode("æÞ¡¬¾£\u009D\u008D\u008D\u009D\u009Dgz>VrIy@_3;\n.>\u0001\u001B\u00064å", "\u0011\t²çX.øïp"), 0, false), false);
			item.Clicked +=(Object sender, EventArgs e) => {
				_onlyMine = true;
				_selectedUser = null;
				RefreshHistory();
			};
			item.Checked = (_onlyMine == true) && (_selectedUser == null);
			menu.Items.Add(item);

			if (_panel != null) {
				menu.Items.Add(new SeparatorMenuItem());
				// User items appear only while a panel exists. They are sorted by name, and the
				// list is copied before any items are built.
				foreach (BrainUser user in (from candidate in _panel.GetUsers() orderby candidate.Name ascending select candidate).ToList()) {
					CheckBoxMenuItem userItem = CreateUserItem(user);
					menu.Items.Add(userItem);
				}
			}

			// The menu is already on screen when it is returned, so the caller attaches its Closed
			// handler after it opens.
			PopupMenus.ShowBelow(menu, menuButton);
			return menu;
		}

		internal PopupWindow CreatePopup(Rectangle bounds, WindowFrame owner) {
			// CreateHeader must run first because it creates the labels that RefreshHistory writes
			// to.
			_panel = new HistoryPanel(_context, bounds, owner, _panelHost, CreateHeader());
			_panel.Disposed += OnPanelDisposed;
			RefreshHistory();
			return _panel;
		}

		private void RefreshHistory() {
			// Loads entries from _days days before now up to now. For example, _days = 30 covers
			// the last 30 days. Guid.Empty stands for no particular user.
			_panel.LoadHistory(DateTime.UtcNow - TimeSpan.FromDays(_days), DateTime.UtcNow, _onlyMine, _selectedUser == null ? Guid.Empty : _selectedUser.UserId, MaxEntries, out Int32 count);
			// Reaching exactly MaxEntries means more entries may exist, so the label uses warning
			// colour and a tooltip.
			if (count == MaxEntries) {
				_countLabel.Text = Localizer.GetText(Decode("", ""), new[] { count.ToString(Decode("\u000Fx", "")), _days.ToString(Decode(":K", "ô\u009Cäý\u0001=Úc?üC^")) });
				_countLabel.TooltipText = Localizer.GetText(Decode("¿\u0091\u0098fde[wGCS^1g\u001E8*$\0\u001F9ééáñø×êÀÜ\u0084®½¥°\u0082\u0093\u0094\u009C", "{NXË¾LtÁvEÈ×"), new[] { count.ToString(Decode("è\u009D", "É\u0016@\u0086²Cö")) });
				_countLabel.TextColor = ThemeColors.WarningText;
			}
			else {
				_countLabel.Text = Localizer.GetText(Decode("\0<\u0003\u0002\0\u0001?ëëÿÿúÕ\u0083÷Ó£§·²\u00AD¬\u0082", "\t\u001FáHµ"), new[] { count.ToString(Decode("^'", "")), _days.ToString(Decode("\u0097Ð", "Ô`){\u008D-ÙX")) });
				_countLabel.TooltipText = "";
				_countLabel.TextColor = ThemeColors.DefaultText;
			}

			if (_selectedUser == null) {
				if (_onlyMine)
					_filterLabel.Text = Localizer.GetText(Decode("", "\u0005\"¥\u009DíÔ»"), 0, false);
				else
					_filterLabel.Text = Localizer.GetText(Decode("", ""), 0, false);
			}
			else {
				String userName = _selectedUser.Name;
				// Long names are shortened for the header. A 30-character name keeps its first 25
				// characters, trailing spaces are trimmed, and a suffix is appended.
				if (userName.Length > 25)
					userName = userName.Substring(0, 25).Trim() + Decode("äÿö", "bEu\u00AD×\u000E«ÖßÀ");

				_filterLabel.Text = Localizer.GetText(Decode("", "l\u0094lYXÜ"), new[] { userName });
			}
		}

		private void OnPanelDisposed(Object sender, EventArgs e) {
			// Dropping the reference keeps later menus from listing users of a panel that is gone.
			_panel = null;
		}

		/// <summary>
		/// Each character is XORed with (seed + 7·i) % 255, where seed is the sum of the key's
		/// first four characters. With a seed of 100, index 2 uses 114. The key needs at least four
		/// characters, and the output has the same length as the text.
		/// </summary>
		private static string Decode(string text, string key) {
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			return new string(chars);
		}

	}
}
