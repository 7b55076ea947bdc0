/*
 * Lets the user pick a trade time window and filter from a footer menu, then reloads the popup's
 * trade list and footer labels to match. ShowPopup builds the footer (which creates both labels)
 * before HandleChanged writes to them, so HandleChanged depends on that order. Each menu click
 * changes the shared _days, _showOpenTrades and _selectedDb fields and calls HandleChanged again.
 * The filter is in one of three states: closed trades from all databases, open trades, or closed
 * trades from one database.
 */
using System;
using System.Linq;
using WelreLio.Core.Logic;
using WelreLio.Utils;
using WelreLio.Core.Common.Logic.Trade;
using WelreLio.Core.Common.Services.Managers;
using Xwt;

namespace WelreLio.Desktop.UI
{
	public class TimeSelectorDialog
	{
		private MainWindow _owner;
		private TimeSelectorDialogService _dialogService;
		private TimeSelectorPopup _popup;
		private Label _numberOfTradesSummaryLabel;
		private Label _totalNumberOfClosedTradesLabel;
		/// <summary>
		/// Maximum row count passed to LoadTrades; a returned count equal to it is treated as a
		/// truncated result.
		/// </summary>
		private const int DefaultDays = 7;
		private const int MaxTrades = 10000;
		private bool _showOpenTrades;
		private IUserDb _selectedDb;
		/// <summary>
		/// Day spans offered in the menu, in the order they are listed.
		/// </summary>
		private int[] _daysArray =  { 7, 14, 30, 60, 90, 180, 365 };
		/// <summary>
		/// Starts at the same span as the first menu option.
		/// </summary>
		private int _days = 7;

		public TimeSelectorDialog(MainWindow owner, TimeSelectorDialogService dialogService)
		{
			_owner = owner;
			_dialogService = dialogService;
		}

		private Widget GetMyDialogFooter()
		{
			var footer = new HBox { Spacing = 5, MinHeight = 24 };
			footer.BackgroundColor = ThemeProvider.IsDarkTheme ? ThemeColors.DarkFooterBackground : ThemeColors.LightFooterBackground;

			var dialogMenuButton = new SimpleDialogButton(Unscramble("¶\u0081\u0095µ\u008Cgdz5fLC\\J*<}\u0013\u000C\t\u0008\u0013\u000EªÈýôÍÆÀÑþ¶¾¥·±È\u008C\u0097\u008Fje\u007Fk1VCS", ""), null)
			{
				MinWidth = 24,
				MinHeight = 24,
				IsFlat = true,
			};
			// The menu is rebuilt on every click, so its check marks always reflect the current
			// field values.
			dialogMenuButton.Clicked += (sender, e) => 
			{
				var menu = GetSettingsMenu(dialogMenuButton);
				if (ThemeProvider.HighlightOpenMenu)
				{

					dialogMenuButton.IsMenuOpen = true;

					// Clears the highlight once the menu closes, so the button does not stay
					// marked as open.
					menu.Closed += (sendera, arg) => 
					{
						dialogMenuButton.IsMenuOpen = false;
					};

				}
			};

			footer.PackEnd(dialogMenuButton);
			// These labels are assigned here, and HandleChanged writes to them, so the footer must
			// exist before the first HandleChanged call.
			_numberOfTradesSummaryLabel = new ThemedLabel(){MarginLeft = 2};
			footer.PackStart(_numberOfTradesSummaryLabel);
			_totalNumberOfClosedTradesLabel = new ThemedLabel(){MarginRight = 2};
			footer.PackEnd(_totalNumberOfClosedTradesLabel);
			return footer;
		}

		private Xwt.CheckBoxMenuItem GetTimeMenuItem(int days)
		{
			var menuItem = ThemedCheckBoxMenuItem.Create(Localizer.GetText(Unscramble("ÏÁÈ××´\u0084¦´²\u0084\u008F\u0082ÖLf}aXBSB", ""), new[] { days.ToString(Unscramble("Ì¹", "")) }), false);
			menuItem.Clicked += (sender, e) => 
			{
				// Captured per item: the item for 30 sets _days to 30 and reloads.
				_days = days;
				HandleChanged();
			};
			menuItem.Checked = _days == days;
			return menuItem;
		}

		private Xwt.CheckBoxMenuItem GetDbMenuItem(IUserDb userDb)
		{
			var name = userDb.Name;
			Xwt.CheckBoxMenuItem dbMenuItem = ThemedCheckBoxMenuItem.Create(name, false);
			dbMenuItem.Clicked += (sender, e) => 
			{
				// Choosing a database always switches back to closed trades.
				_showOpenTrades = false;
				_selectedDb = userDb;
				HandleChanged();
			};
			dbMenuItem.TooltipText = Localizer.GetText(Unscramble("×éðÿÏÜìÞÜª¬·ªÎ«\u0087\u0098\u0095pYwjUKZFh,\u001F\"=-", "\u000E\u000B&Fkþe¯\u0017qV"), new[] { name });
			// Matched by Id, so a database object recreated between menu openings still shows as
			// checked.
			dbMenuItem.Checked = _selectedDb != null && _selectedDb.Id == userDb.Id;
			return dbMenuItem;
		}

		private Xwt.Menu GetSettingsMenu(SimpleDialogButton widgetToShowMenu)
		{
			var menu = ThemedMenu.Create();
			var daysMenuItems = _daysArray.Select(GetTimeMenuItem);
			foreach (var menuItem in daysMenuItems)
			{
				menu.Items.Add(menuItem);
			}
			menu.Items.Add(new Xwt.SeparatorMenuItem());
			var closedMenuItem = ThemedCheckBoxMenuItem.Create(Localizer.GetText(Unscramble("", "R\u0015%Ç\u0094Àh"), 0, false), false);
			closedMenuItem.Clicked += (sender, e) => 
			{
				_showOpenTrades = false;
				_selectedDb = null;
				HandleChanged();
			};
			// Checked only in the all-databases closed mode; the open item below is checked only
			// in the all-databases open mode.
			closedMenuItem.Checked = !_showOpenTrades && _selectedDb == null;
			menu.Items.Add(closedMenuItem);
			var openMenuItem = ThemedCheckBoxMenuItem.Create(Localizer.GetText(Unscramble("_F65fox0h__x_ocyps_2xg_yguarvizwxyxogTx9w___fb9WsOXk__0898___ 4u", "òê×§\u0098\u0090\\"), 0, false), false);
			openMenuItem.Clicked += (sender, e) => 
			{
				_showOpenTrades = true;
				_selectedDb = null;
				HandleChanged();
			};
			openMenuItem.Checked = _showOpenTrades && _selectedDb == null;
			menu.Items.Add(openMenuItem);
			// Database entries appear only while a popup exists, sorted by name.
			if (_popup != null)
			{
				menu.Items.Add(new Xwt.SeparatorMenuItem());
				var dbs = _popup.GetUserDbs().OrderBy(d => d.Name).ToList();
				var dbMenuItems = dbs.Select(GetDbMenuItem);
				foreach (var dbMenuItem in dbMenuItems)
				{
					menu.Items.Add(dbMenuItem);
				}
			}
			// Shows the menu itself; the returned menu is used by the caller only to attach a
			// Closed handler.
			ContextMenuHelper.Popup(menu, widgetToShowMenu);
			return menu;
		}

		internal PopupBase ShowPopup(Xwt.Rectangle parent, Xwt.WindowFrame owner)
		{
			_popup = new TimeSelectorPopup(_owner, parent, owner, _dialogService, GetMyDialogFooter());
			// Clearing the reference on disposal stops the settings menu from listing databases
			// for a popup that no longer exists.
			_popup.Disposed += OnPopupDisposed;
			HandleChanged();
			return _popup;
		}

		private static string Unscramble(string text, string key)
		{
			// The seed is the sum of the key's first four characters.
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				// The modulo binds tighter than the XOR, so each character is XORed with (seed +
				// 7·i) % 255; for a seed of 250, index 1 gets mask 257 % 255 = 2.
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}

		/// <summary>
		/// Dereferences _popup, so it must only run while a popup is showing.
		/// </summary>
		private void HandleChanged()
		{
			int count;
			// The window ends now and starts _days earlier; with no database selected, Guid.Empty
			// is passed in place of a user id.
			_popup.LoadTrades(DateTime.UtcNow - TimeSpan.FromDays(_days), DateTime.UtcNow, _showOpenTrades, _selectedDb == null ? Guid.Empty : _selectedDb.UserId, MaxTrades, out count);
			// Reaching the cap means more trades may exist, so the label switches to the warning
			// text and colour.
			if (count == MaxTrades)
			{
				_numberOfTradesSummaryLabel.Text = Localizer.GetText(Unscramble("_qxGGDtV$\"4?\u0012F#\u0017\táøæÚÈÆÀÒÙ°\u0083¿", ";#s;v\u0089$"), new[] { MaxTrades.ToString(Unscramble("\u008E÷", "\u0002\u001Fn1àrAJ")), _days.ToString(Unscramble("\u0018m", "d\u009E<\u0017\t=´M½£gF\nÇ3ZÕ")) });
				_numberOfTradesSummaryLabel.TooltipText = Localizer.GetText(Unscramble("A\u007FBMAB~,*<>\u0005\u0014@;\u0013÷ËýôÜÎÌÚÜ§º\u0091¥»¡\u0085\u0080\u008Anhirz", ""), new[] { MaxTrades.ToString(Unscramble("\u008Bü", "ëªr¼Q\u0012\u0017l")) });
				_numberOfTradesSummaryLabel.TextColor = ThemeColors.WarningText;
			}
			else
			{
				_numberOfTradesSummaryLabel.Text = Localizer.GetText(Unscramble("HDKJXI\u0007#37\u0007\u0002\u001D[?ëëÿÿúÕäÚ", ""), new[] { count.ToString(Unscramble("*[", "")), _days.ToString(Unscramble("æ\u009F", "BÓ/cð°|á5^")) });
				_numberOfTradesSummaryLabel.TooltipText = "";
				_numberOfTradesSummaryLabel.TextColor = ThemeColors.NormalText;
			}
			if (_selectedDb == null)
			{
				if (_showOpenTrades)
				{
					_totalNumberOfClosedTradesLabel.Text = Localizer.GetText(Unscramble("UkvyM^rP^(*1(L(\u001C\u001B+öéáéäÐÌÓÍ°\u0086·", "ùÚµ|TÑS\"y²¹Á\u008C"), 0, false);
					return;
				}
				_totalNumberOfClosedTradesLabel.Text = Localizer.GetText(Unscramble("òÂÍÐÒ·\u0089¹¹±\u0081\u0088\u0087ÕBf}MlC_G", "(9£\u009Bé\u000C»\u0016ðf¤3YÅ¶"), 0, false);
				return;
			}
			string name = _selectedDb.Name;
			// Long names are cut to 25 characters, trimmed, and given a suffix so the label keeps
			// a bounded width; a 30-character name keeps its first 25.
			if (name.Length > 25)
				name = name.Substring(0, 25).Trim() + Unscramble("_VQ", "#áä\u0087Û\u0089Úbgv½J1zÐ");
			_totalNumberOfClosedTradesLabel.Text = Localizer.GetText(Unscramble("fj0u4___mk4__sw_e_____4_9_094_90_2_2dl0___d_id0_dd__2_6a1c", "rMíÀnc%\"Áæ"), new[] { name });
		}

		private void OnPopupDisposed(object sender, EventArgs e)
		{
			_popup = null;
		}
	}
}
