/*
 * Drives the footer of a recent-activity popup and the options menu that picks its time horizon
 * and scope, then pushes that choice into the popup's query. CreatePopup builds the footer, hands
 * it to a new popup, and runs UpdateResults once to fill the labels. The options menu is rebuilt
 * on every click, so its check marks always show the current _days, _selectionPlus and
 * _selectedDatabase. Each menu click changes that state and calls UpdateResults, which queries the
 * popup and rewrites the count and scope labels. _popup is cleared when the popup is disposed.
 */
using System;
using System.Linq;
using Xwt;
using DatabaseBase = WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.______x__xx_x_x__xxx__x_;
using DatabaseInfo = WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.__xx_xxx___xx____x___;
using Platform = WelreLio._x_xx__xx_____xxx___x__x.__xxxxxxx_x__xx____xx_x_;
using Strings = WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__;

namespace WelreLio.___xxxxx___x____x_______
{
	/// <summary>
	/// Footer of the recent activity popup: shows how many items match the chosen time horizon and scope.
	/// </summary>
	public class RecentActivityPopupController
	{
		private readonly ___xxx___xxx_xxx_ _context;
		private readonly WelreLio.__xxx_x__xxx_x____x_x___._xx_x___xx_xx____xx_xxx_ _service;
		/// <summary>
		/// Null until CreatePopup runs, and set back to null by OnPopupDisposed.
		/// </summary>
		private ___xx___xx_xx_x____? _popup;
		private Label _countLabel;
		private Label _scopeLabel;

		private const int DefaultDays = 7; // default time horizon, in days
		private const int MaxRows = 10000; // max number of rows to match in the database
		/// <summary>
		/// Used with _selectedDatabase to give three scopes: both unset, this flag set with no
		/// database, or one database chosen. Picking a database clears this flag.
		/// </summary>
		private bool _selectionPlus;

		/// <summary>
		/// The database selected in the menu. Null = no single database.
		/// </summary>
		private DatabaseInfo? _selectedDatabase;

		// time horizons offered in the menu, in days
		private int[] _dayChoices = new[] { 7, 14, 30, 60, 90, 180, 365 };

		/// <summary>
		/// The time horizon, in days.
		/// </summary>
		private int _days = DefaultDays;

		public RecentActivityPopupController(___xxx___xxx_xxx_ context, WelreLio.__xxx_x__xxx_x____x_x___._xx_x___xx_xx____xx_xxx_ service)
		{
			_context = context;
			_service = service;
		}

		private Widget CreateFooter()
		{
			// A platform flag picks which of two background colors the footer uses.
			var panel = new HBox { Spacing = 5, MinHeight = 24, BackgroundColor = Platform._xx___x_x_xx__xxx_xx___ ? __xx___xx__xx_xxxxx_x_._x_x__xx_x__xxx_x__ : __xx___xx__xx_xxxxx_x_.__x_____x__x_xxxx__ };

			var optionsButton = new _xxxx_x_x_x_xxxxx__xx_x(DecodeString(" \u0013çËâö÷Ë\u0082÷ß²£»¹\u00ADÊ¢\u009F\u0098fm|8^KF_X.#\u000C (\u0017\u0005\u001FV\u001EåùýôÌÚ\u009EÇÐ¢", ""), (string)null)
			{
				MinWidth = 24, MinHeight = 24, ___x__x___xx_xxxxxx___x = true
			};
			// On platforms where the flag is set, the button is marked while the menu is open, and
			// the mark is cleared when the menu's Closed event fires.
			optionsButton._x___xxxx___x_x_x____xx += (sender, e) =>
			{
				var menu = ShowOptionsMenu(optionsButton);
				if (Platform._xx_x_x__xxxx___xxx__x)
				{
					optionsButton._______x_x_xx_x_xxxx_x = true;
					menu.Closed += (menuSender, menuArgs) =>
					{
						optionsButton._______x_x_xx_x_xxxx_x = false;
					};
				}
			};
			// Items passed to PackEnd earlier sit closer to the end, so the options button stays
			// at the far edge and the scope label sits just inside it.
			panel.PackEnd(optionsButton);
			_countLabel = new __xx___xxx__x___x__xx__x { MarginLeft = 2 };
			panel.PackStart(_countLabel);
			_scopeLabel = new __xx___xxx__x___x__xx__x { MarginRight = 2 };
			panel.PackEnd(_scopeLabel);
			return panel;
		}

		/// <summary>
		/// The check mark is set from _days when the menu is built. A click sets _days and re-runs
		/// the query.
		/// </summary>
		private CheckBoxMenuItem CreateDaysMenuItem(int days)
		{
			var miMenuItem = _xx_x____x_xxx_xxx_xx._x__xx__xxx___x_x_xxx_x(Strings.GetText(DecodeString("", ""), new string[] { days.ToString(DecodeString("í\u009A", "Z\u000B\u009C¡\u001Cãîç")) }), false);
			miMenuItem.Clicked += (sender, e) =>
			{
				_days = days;
				UpdateResults();
			};
			miMenuItem.Checked = _days == days;
			return miMenuItem;
		}

		/// <summary>
		/// Each character is XORed with a mask that moves by 7 per position. Because XOR undoes
		/// itself, running the same key over the result gives the input back.
		/// </summary>
		private static string DecodeString(string text, string key)
		{
			// The seed is the character sum of the key's first four characters, cut to 16 bits by
			// the cast.
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				// The mask stays in the range 0–254, so only the low byte of each character
				// changes. For example, with a seed of 250, index 1 gives (250 + 7) % 255 = 2.
				int mask = (seed + i * 7) % 255;
				chars[i] = (char)(chars[i] ^ mask);
			}
			return new string(chars);
		}

		private CheckBoxMenuItem CreateDatabaseMenuItem(DatabaseInfo database)
		{
			string name = database.___x__x__xxxxx_xx_xxx_x;
			var miDatabase = _xx_x____x_xxx_xxx_xx._x__xx__xxx___x_x_xxx_x(name, false);
			miDatabase.Clicked += (sender, e) =>
			{
				_selectionPlus = false;
				_selectedDatabase = database;
				UpdateResults();
			};
			miDatabase.TooltipText = Strings.GetText(DecodeString("", "&.ïú»óØ\u008E\u0098·\u0098¯¥"), new string[] { name });
			// Databases are matched by the base type's Id, not by reference, so a new DatabaseInfo
			// for the same database still shows as checked.
			miDatabase.Checked = _selectedDatabase != null && ((DatabaseBase) _selectedDatabase).Id == ((DatabaseBase) database).Id;
			return miDatabase;
		}

		/// <summary>
		/// Builds a fresh menu with three groups: day choices, the two scope options, and then the
		/// databases sorted by name.
		/// </summary>
		private Menu ShowOptionsMenu(_xxxx_x_x_x_xxxxx__xx_x button)
		{
			Menu result = ___x_xx_xxx_x_x____x_x_x._x__xx__x_xxx_x_xx__xxx_();
			foreach (int days in _dayChoices)
			{
				var miDays = CreateDaysMenuItem(days);
				result.Items.Add(miDays);
			}

			result.Items.Add(new SeparatorMenuItem());
			var _miEverything = _xx_x____x_xxx_xxx_xx._x__xx__xxx___x_x_xxx_x(Strings.GetText(DecodeString("¾\u0096\u0099ggdTvDBT_2f\u000E:11\u0018\u0017\u000Bó", ""), 0, false), false);
			_miEverything.Clicked += (sender, e) =>
			{
				_selectionPlus = false;
				_selectedDatabase = null;
				UpdateResults();
			};
			_miEverything.Checked = !_selectionPlus && _selectedDatabase == null;
			result.Items.Add(_miEverything);
			var _miSelectionPlus = _xx_x____x_xxx_xxx_xx._x__xx__xxx___x_x_xxx_x(Strings.GetText(DecodeString("ÓíìóóÐèÚØ®\u00A0«¦ò¢\u0086\u009D\u00ADsb|fY[ITHK\u000B(", "³kÎ\u0093J"), 0, false), false);
			_miSelectionPlus.Clicked += (sender, e) =>
			{
				_selectionPlus = true;
				_selectedDatabase = null;
				UpdateResults();
			};
			_miSelectionPlus.Checked = _selectionPlus && _selectedDatabase == null;
			result.Items.Add(_miSelectionPlus);

			// The database list comes from the popup, so it is left out once the popup has been
			// disposed.
			if (_popup != null)
			{
				result.Items.Add(new SeparatorMenuItem());
				var databases = _popup!._x______xxxx______().OrderBy(db => db.___x__x__xxxxx_xx_xxx_x).ToList();
				foreach (var database in databases)
				{
					var miDb = CreateDatabaseMenuItem(database);
					result.Items.Add(miDb);
				}
			}

			__xx____x___xxx____x_xx._____x_xx_x___x__x__xx(result, button);
			return result;
		}

		/// <summary>
		/// Build the popup window and fill in its footer.
		/// </summary>
		internal _xx___xxxx____xx__xxx_xx CreatePopup(Rectangle bounds, WindowFrame parent)
		{
			// The footer is built before the popup because it is passed into the constructor.
			// UpdateResults has to come after this assignment because it dereferences _popup.
			_popup = new ___xx___xx_xx_x____(_context, bounds, parent, _service, CreateFooter());
			_popup.Disposed += OnPopupDisposed;
			UpdateResults();
			return _popup;
		}

		private void UpdateResults()
		{
			// The query covers the window from now minus _days up to now, in UTC; with _days = 30
			// that is the last 30 days. Guid.Empty is passed when no single database is chosen,
			// and the selected database's UserId otherwise.
			_popup!._xx__x__xxx___x__x___xx(DateTime.UtcNow - TimeSpan.FromDays(_days), DateTime.UtcNow, _selectionPlus, _selectedDatabase == null ? Guid.Empty : _selectedDatabase.UserId, MaxRows, out int total);

			// A total equal to MaxRows means the query hit its limit, so the true count may be
			// higher. The label then shows the limit with a tooltip and a different text color.
			if (total == MaxRows)
			{
				_countLabel.Text = Strings.GetText(DecodeString("(äëêøéçÃÓ×§¢½û\u0090\u0082\u009E\u0094\u008BtDftrDOBqQ", "¼B\u000Bp\u0011Ö\u001FtæÔ"), new string[] { MaxRows.ToString(DecodeString("©Þ", "lm¶Wx")), _days.ToString(DecodeString("\u0010U", "^\u0005Ï+V½Þ")) });
				_countLabel.TooltipText = Strings.GetText(DecodeString("|P_&$%\u001B7\u0007\u0003\u0013\u001Eñ§ÞøêäÀßù©©¡±¸\u0097ª\u0080\u009CEa|fqERW]", "¹<Û\\æ>\u009DðÊ"), new string[] { MaxRows.ToString(DecodeString("U\u0012", "\u0087º6¢ó\u0094Æ\u000BA«k")) });
				_countLabel.TextColor = __xx___xx__xx_xxxxx_x_._x__x_xx__xxxx_xxx;
			}
			else
			{
				_countLabel.Text = Strings.GetText(DecodeString("", ""), new string[] { total.ToString(DecodeString("Û¬", "")), _days.ToString(DecodeString("\u001Ci", "\u001D,ÄD\u0093")) });
				_countLabel.TooltipText = "";
				_countLabel.TextColor = global::Styling.UiColors.Text;
			}

			// With no database chosen, one of two fixed texts is shown, depending on
			// _selectionPlus, and the method returns early.
			if (_selectedDatabase == null)
			{
				if (_selectionPlus)
				{
					_scopeLabel.Text = Strings.GetText(DecodeString("¶\u008E\u0091\u009Co|L~|JLWJn\u0006\"9\t\u0010\u000F\u0003\u000B:þîñëÖäÕ", "®¸\u001E_úñ½"), 0, false);
					return;
				}

				_scopeLabel.Text = Strings.GetText(DecodeString("", ""), 0, false);
				return;
			}

			string databaseDesc = _selectedDatabase!.___x__x__xxxxx_xx_xxx_x;
			// A name longer than 25 characters is cut to its first 25, trimmed, and given a
			// suffix. For example, a 40-character name becomes at most 25 characters plus the
			// suffix.
			if (databaseDesc.Length > 25)
			{
				databaseDesc = databaseDesc.Substring(0, 25).Trim() + DecodeString("\u0012md", "ìS¥V$þ");
			}

			_scopeLabel.Text = Strings.GetText(DecodeString("l /64\u0015+\u0007\u0017\u0013ãîá·ïÉÂÌé°¯£", "wWe\n£\u001D×\u0081\\â#·\u001AÊ"), new string[] { databaseDesc });
		}

		/// <summary>
		/// Clearing _popup here is what lets ShowOptionsMenu skip the database list after the
		/// window closes.
		/// </summary>
		private void OnPopupDisposed(object sender, EventArgs e)
		{
			// popup window has closed
			_popup = null;
		}
	}
}
