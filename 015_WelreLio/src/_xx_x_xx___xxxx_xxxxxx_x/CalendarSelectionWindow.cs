using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x
{
	public class CalendarSelectionWindow : _x_x__x____x_x_xx_xx_x_
	{
		private Xwt.Button addAccountButton;
		private Xwt.ListView calendarListView;
		private Xwt.ListStore calendarStore;
		private Xwt.Label statusLabel;
		private int selectedRow;
		private _x______xxxx_x_x__x_xx_.__xxxxxx_xx__xx___xxx__._x____x____xxxx__xx__x_ calendarService;
		private _x______xxxx_x_x__x_xx_.___x_x____xxx___x__xxxxx database;
		private Xwt.DataField<string> nameField = new Xwt.DataField<string>();
		private Dictionary<int, CalendarSelection> rowCalendars = new Dictionary<int, CalendarSelection>();

		public CalendarSelectionWindow(_x______xxxx_x_x__x_xx_.___x_x____xxx___x__xxxxx db)
		{
			database = db;
			BuildUi();

			calendarService = _x__x_x_xx____x____xx_xx.__x__x_xxxxx_x__xxxxxx.__x____xx____xx__xx_x__(db.__xx__xx__x_x_xxx__x_x_);
			RefreshCalendars();

			Xwt.Application.Activated += OnApplicationActivated;
		}

		private void OnApplicationActivated(object sender, EventArgs e)
		{
			RefreshCalendars();
		}

		protected override void Dispose(bool disposing)
		{
			Xwt.Application.Activated -= OnApplicationActivated;

			base.Dispose(disposing);
		}

		private void BuildUi()
		{
			base.Title = ___xx_xxx_________xx_x__.Localization.GetText(Unscramble("\r962\n\u000B]=îçèúøçÊÞÜ®£¯§\u008F\u0086\u009E\u0085\u0091n`};HJ^]]", "[Ç\u009B\u008A²'n"), 0, false);

			base.Padding = 0;

			var vbox = new Xwt.VBox();
			base.Content = vbox;

			var innervbox = new Xwt.VBox();
			innervbox.Margin = 15;
			vbox.PackStart(innervbox);

			statusLabel = new _xxxx_x___xx_xxxxx___xxx(___xx_xxx_________xx_x__.Localization.GetText(Unscramble("[OLXT%g\u001781\u0002\0\u00169àäêøùÅÙáÜ´³§»»\u0090Ä½\u0097acg{{", ""), 0, false));
			statusLabel.Wrap = Xwt.WrapMode.Word;
			innervbox.PackStart(statusLabel);

			calendarListView = new Xwt.ListView();
			calendarListView.SelectionMode = Xwt.SelectionMode.None;
			calendarListView.SelectionChanged += OnSelectionChanged;
			calendarListView.WidthRequest = 400;
			calendarListView.HeightRequest = 260;
			calendarStore = new Xwt.ListStore(nameField);
			calendarListView.DataSource = calendarStore;
			calendarListView.Columns.Add(Unscramble("", "´SüÕUûÖáY"), nameField);
			calendarListView.HeadersVisible = false;
			innervbox.PackStart(calendarListView, true);
			calendarListView.SetFocus();

			addAccountButton = new ______x_xx____x__x__xx_(___xx_xxx_________xx_x__.Localization.GetText(Unscramble("\u00137\u0004\0\u001C\u001D¯ÏàùúÈÎñØ¬¢\u00A0±½\u0091¹\u0094\u008Ctn`ro\rgPV^!(\u0011#\u0016\u000C\u0002\u0019\u001FéÍðùÎÝÁÂÎ", ""), 0, false));
			innervbox.PackStart(addAccountButton);

			addAccountButton.Clicked += (sender, e) =>
			{
				var dialog = new _xx_xxx__xx__x_x_______(database.__xx__xx__x_x_xxx__x_x_);
				dialog._x_xxxxxx_xxxx_x_x_x_x(______xxxxx__x____xxxxxx.MainWindow);
				RefreshCalendars();
			};
		}

		private void RefreshCalendars()
		{
			_xxxxxx__xx__xx_xxxxxx._xxx_x____x_xxxxxx_xx_x_.EnableExceptionLogging(Task.Run(() =>
			{
				var accountsContainer = calendarService._______x__x_____xx____xx();
				var activeCalendarId = calendarService._xx__x_xxxx_x_xx__x_xx_x(database._x__xxxxxx__xxxx_x__).CalendarId;

				Xwt.Application.Invoke(() =>
				{
					if (accountsContainer.__xxx_x_xx_xx__x_xx_xxx_())
					{
						_x__x_x_xx____x____xx_xx._xx_x____x_xxxxxx___x_._xx__xxxxxxxxx_x_xxx_x__(
							___xx_xxx_________xx_x__.Localization.GetText(Unscramble("\u001B\u000F\u000C\u0018\u0014å§×øñÂÀÖù\u00A0¤ª¸¹\u0085\u0099¡\u009Cu|fxzW\u0005fP4++", "+?Å/S¨ÏqÝÃ\u00AD|"), 0, false),
							___xx_xxx_________xx_x__.Localization.GetText(Unscramble("\u0008&)\r\u001B^0\u001BëéáóÂíÝÄÒ¶\u008F·\u00AD\u0081\u008E\u0082\u0086°klu|D", "¹ÒjVîöC)þ\u0093\u00AD"), 0, false),
							new string[] { ___xx_xxx_________xx_x__.Localization.GetText(Unscramble("ûµ³ºº²Í©\u009D\u0097sb", "\u0088*Æ@m\u001Bä\u008ABk"), 0, false) });
						Logger._xxxxxx_xxx____________x(_xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(Unscramble("", "") + accountsContainer.Errors[0]), 100);
						return;
					}

					calendarStore.Clear();
					rowCalendars.Clear();
					bool hasCalendars = false;
					calendarStore.SetValue(calendarStore.AddRow(), nameField, ___xx_xxx_________xx_x__.Localization.GetText(Unscramble("", "zø3>î"), 0, false));
					selectedRow = 0;

					foreach (var account in accountsContainer.Item)
					{
						string emailAddress = account.EmailAddress;
						foreach (var calendar in account.Calendars)
						{
							int row = calendarStore.AddRow();
							calendarStore.SetValue(row, nameField, calendar.Summary + Unscramble("óò", "") + emailAddress + Unscramble("a", "\u000B6¥am»«T\u009C\r¡»v¨"));
							CalendarSelection entry = default(CalendarSelection);
							entry.AuthorizationId = account.OAuth2AuthorizationId;
							entry.CalendarId = calendar.Id;
							rowCalendars[row] = entry;
							hasCalendars = true;
							if (calendar.Id == activeCalendarId)
							{
								selectedRow = row;
							}
						}
					}

					calendarListView.SelectRow(selectedRow);
					if (hasCalendars)
					{
						statusLabel.Text = ___xx_xxx_________xx_x__.Localization.GetText(Unscramble("ÀâóõÏÀ\u0080òÓ¬\u00AD½½\u009C\u0087\u0081\u0091\u0095gkcKzRY]U%:~\u001F;\t\u001C'\u001Fùü", "a\"r\u008EÀî-A\u0087É"), 0, false);
						return;
					}
					statusLabel.Text = ___xx_xxx_________xx_x__.Localization.GetText(Unscramble("ôÞß©£´ô¦\u0087\u0080\u0091\u0091`OrvDFKWO\u0017.&-\t\t\t\u0006RËïýèËÃÕÀõ\u00AD\u008A±»»\u008B\u0088\u0092\u0088q", "\"|[¶¾Ù3üK\nÑÎ"), 0, false);
				}, true);
			}));
		}

		private void OnSelectionChanged(object sender, EventArgs e)
		{
			if (calendarListView.DataSource.RowCount == 0)
			{
				return;
			}
			if (selectedRow == calendarListView.SelectedRow)
			{
				return;
			}
			if (calendarListView.SelectedRow == -1)
			{
				calendarListView.SelectRow(selectedRow);
				return;
			}

			bool disconnect = false;
			string question;
			if (selectedRow == 0)
			{
				question = ___xx_xxx_________xx_x__.Localization.GetText(Unscramble("äÎÏÙÓ¤ä\u0096·°\u0081\u0081\u0091¸bftv{G_g^6=999\u0016B5\u0013óûûÕòÊÅ×Ú´¢ª\u0096½\u008F\u008F\u009F\u009CauYtnMC__", "Ç\u0010¾\nÄ\u001D"), 0, false);
			}
			else if (calendarListView.SelectedRow == 0)
			{
				question = ___xx_xxx_________xx_x__.Localization.GetText(Unscramble("NxysIJ\u001A|-&7;;&\r\u001F\u001FïìîäÎÁßÆÐ®\u00A0½û\u0098\u008A\u0099\u0092\u0097nikvhJDV{^*(:?\u0003\u001B'\u0016\u000Cëåýý", ""), 0, false);
				disconnect = true;
			}
			else
			{
				question = ___xx_xxx_________xx_x__.Localization.GetText(Unscramble("\r962\n\u000B]=îçèúøçÊÞÜ®£¯§\u008F\u0086\u009E\u0085\u0091n`};_KK__V(*\u0017:\u000E\u000C\u001E\u0013\u001F÷ÛòèÏÁÁÑ", "o\u0010$¥cíGTì~µ\u0088Y"), 0, false);
			}

			string cancelText = ___xx_xxx_________xx_x__.Localization.GetText(Unscramble("", ""), 0, false);
			if (_x__x_x_xx____x____xx_xx._xx_x____x_xxxxxx___x_._x__x___x_xx_xxx__x__x_(
				___xx_xxx_________xx_x__.Localization.GetText(Unscramble("/\u001B\u0018ìèé»ÛÌÅÖÔÚ\u0085¬¸¾\u008C\u008D\u0091\u0085\u00ADcy`rLNC\u0019j,8??", ""), 0, false),
				question,
				new string[] { cancelText, ___xx_xxx_________xx_x__.Localization.GetText(Unscramble("ÀüäãñË\u0082üñ", "¯\u001FÃï-?c"), 0, false) }) == cancelText)
			{
				calendarListView.SelectRow(selectedRow);
				return;
			}

			int newRow = calendarListView.SelectedRow;
			Task.Run(() =>
			{
				___xx_x_x_x_x__xx____x__.__xxx__xxx_x__xx.___xx_xx___x_x__xx____x result;
				if (disconnect)
				{
					result = calendarService.___xx_xxx___x_x_x_xx_xx_(database._x__xxxxxx__xxxx_x__);
				}
				else
				{
					result = calendarService.__xx__xxx_x_x_x_xxx_xxxx(database._x__xxxxxx__xxxx_x__, rowCalendars[newRow].AuthorizationId, rowCalendars[newRow].CalendarId);
				}
				return result;
			}).ContinueWith(task =>
			{
				if (task.IsFaulted)
				{
					Logger._xxxxxx_xxx____________x(_xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(task.Exception.ToString()), 183);
					calendarListView.SelectRow(selectedRow);
					return;
				}
				if (task.Result.__xxx_x_xx_xx__x_xx_xxx_())
				{
					_x__x_x_xx____x____xx_xx._xx_x____x_xxxxxx___x_._xx__xxxxxxxxx_x_xxx_x__(
						___xx_xxx_________xx_x__.Localization.GetText(Unscramble("%\u0001\u000E\u001A\u0012ã¥ÕöÏÀÂÐÿ¢¦´¶»\u0087\u009F§\u009Ew~xvxU\u0003`R6%5", ""), 0, false),
						___xx_xxx_________xx_x__.Localization.GetText(Unscramble("}M4\"&u%\u000C\u001E\u0012\u000CìïÖèÓÇÝòØ°ª»µ\u0093«\u0081\u0092\u009Bao", "v)LLÜ\u0084g!Õ\u009C"), 0, false),
						new string[] { ___xx_xxx_________xx_x__.Localization.GetText(Unscramble("F~fmOI\0vP,94", "\u0083Ýã¾¥"), 0, false) });
					Logger._xxxxxx_xxx____________x(_xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(Unscramble("\u0003(;98\rM\u0005X\u0018ãù´øÃÅÕÙÚ¤¾\u00A0ú\u008D\u0081\u009C\u0082Ó%^v{RGA\u000C\u001D", "~\n\u0011¦æC;") + task.Result.Errors[0]), 187);
					calendarListView.SelectRow(selectedRow);
					return;
				}
				selectedRow = newRow;
			}, TaskScheduler.FromCurrentSynchronizationContext());
		}

		private static string Unscramble(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
			}
			return new string(chars);
		}

		private static readonly _xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__.ILogger Logger = _xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__.__x_xx__x_x____x____x_x_.GetLogger(Unscramble("\t\u000C\u000E0\u000Báîà»ØÆÙÚÌÐ¶ã\u0093´\u008D\u008E\u009C\u0092½gaquFHBd[18:4\u0006\u001B+\u001F\u001Cèäõ", ""));

		private struct CalendarSelection
		{
			public Guid AuthorizationId;
			public string CalendarId;
		}
	}
}
