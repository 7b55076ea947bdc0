/*
 * A dialog that loads a list of records from a zip archive in the background, shows them, and then
 * saves them on request. BuildUi creates the widgets and SubscribeEvents wires them, so any change
 * to the path, password, mode or the two check boxes goes through OnInputChanged, which enables
 * the load button. LoadList maps the chosen mode text to an enum value and runs
 * _context.___x_x_xxxx___xxx_xxx__ on a thread-pool task, then fills the list on the UI thread.
 * The loaded records are kept in _items, and Save later hands that same list to
 * _context._x____x_xx_x_xxxxxx____x. The inherited control _x__xx__xx___xx__xxxx_x_ is enabled
 * only after a load with no problem records, and _canClose blocks closing the window while a save
 * runs.
 */
using WelreLio.___xx_x_x_x_x__xx____x__;
using WelreLio._xxxxxx__xx__xx_xxxxxx;
using WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__;
using Xwt;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x
{

	/// <summary>
	/// Импорт из zip-архива.
	/// </summary>
	public class __x_x_x_xx__xxx__xx_____: _x___x__xxxxxxxxx__x_
	{

		#region Logger

		/// <summary>Логгер.</summary>
		static readonly ILogger Log = __x_xx__x_x____x____x_x_.GetLogger(Deobfuscate("", "\u008EÄZ\u0082ªs²"));

		#endregion

		/// <summary>
		/// Количество показываемых записей.
		/// </summary>
		public const int ___xx_x_x__x_x_xxxx_xxx = 50;

		#region Fields

		/// <summary>Окружение.</summary>
		private WelreLio._x______xxxx_x_x__x_xx_._x___xx_x__xx__x_xx_xx _context;

		/// <summary>Загруженные записи.</summary>
		private List<WelreLio.___xx_x_x_x_x__xx____x__._x_____x__x__x____x_xxx_> _items;

		/// <summary>Контейнер с выбором файла.</summary>
		private Widget _inputPanel;

		/// <summary>Контейнер ожидания.</summary>
		private Widget _progressPanel;

		/// <summary>Путь к zip-архиву.</summary>
		private TextEntry _pathEntry;

		/// <summary>Пароль архива. Может быть пустым.</summary>
		private TextEntry _passwordEntry;

		/// <summary>Способ группировки.</summary>
		private ComboBox _modeComboBox;

		/// <summary>Кнопка загрузки списка.</summary>
		private Button _loadButton;

		/// <summary>Метка с итогом загрузки.</summary>
		private Label _resultLabel;

		/// <summary>Метка над списком.</summary>
		private Label _listLabel;

		/// <summary>Список показываемых записей.</summary>
		private ListView _listView;

		/// <summary>Первая опция загрузки.</summary>
		private CheckBox _firstOptionCheckBox;

		/// <summary>Вторая опция загрузки.</summary>
		private CheckBox _secondOptionCheckBox;

		/// <summary>Хранилище данных загрузки списка.</summary>
		private ListStore _listStore;

		/// <summary>Текст первого способа группировки.</summary>
		private string _mode1Text = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Deobfuscate("ÃåýþàÆËäØ´§³º\u0085£\u0087\u0094\u0090kl<MHH[RT7\u000405:\u0015", "Cí\u0080ÓnI\u0087\u00ADª"), 0, false);

		/// <summary>Текст второго способа группировки.</summary>
		private string _mode2Text = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Deobfuscate("+\u001D\u0015æÈþóÌÀÜßÛ¢\u00AD\u008B¿¼\u0088\u0084\u0095×U``czL_~X\"\"\"&", "§x\u00185üi"), 0, false);

		/// <summary>Текст третьего способа группировки.</summary>
		private string _mode3Text = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Deobfuscate("\u008E¦¸¹¥\u0085\u0096«dxcw~Ao[X,(){\u0010\n\u0004\u001A4\u001Eäèøè", "\u0014ù0\u008Aà"), 0, false);

		/// <summary>Текст четвертого способа группировки.</summary>
		private string _mode4Text = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Deobfuscate("v^P!\r=>3\r\u001F\u001A\u001CçîÖðÁËÁÒ\u0092\u0086²¥½\u00AD\u0088\u008C\u0098·liplvICG", "ÒÆè\u00AD\u0098°"), 0, false);

		/// <summary>Текст пятого способа группировки.</summary>
		private string _mode5Text = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Deobfuscate("v^P!\r=>3\r\u001F\u001A\u001CçîÖðÁËÁÒ\u0092\u0082¾¥¹¼\u008E\u0088\u0090®qfb", "øì¬\u009D¢ì\u000CdB"), 0, false);

		/// <summary>Последнее введенное сочетание значений (для отключения кнопки).</summary>
		private string _lastInputState = "";

		/// <summary>Можно ли закрывать диалог.</summary>
		private bool _canClose = true;

		/// <summary>Поле грида первой колонки.</summary>
		private readonly global::Xwt.DataField<string> _firstColumnField = new global::Xwt.DataField<string>();

		/// <summary>Поле грида второй колонки.</summary>
		private readonly global::Xwt.DataField<string> _secondColumnField = new global::Xwt.DataField<string>();

		#endregion

		#region Construction

		/// <summary>
		/// Конструктор.
		/// </summary>
		/// <param name="context">Окружение.</param>
		public __x_x_x_xx__xxx__xx_____(
			WelreLio._x______xxxx_x_x__x_xx_._x___xx_x__xx__x_xx_xx context)
		{
			// The context is stored first because BuildUi already reads it when it creates the
			// progress widget.
			_context = context;
			// BuildUi must run before SubscribeEvents, because the handlers attach to widget
			// fields that BuildUi assigns; in the other order those fields would still be null.
			BuildUi();
			SubscribeEvents();
		}

		/// <summary>
		/// Обработка событий.
		/// </summary>
		private void SubscribeEvents()
		{
			// All five inputs share one handler, which compares a combined state string, so the
			// order in which the events fire does not matter.
			_pathEntry.Changed += (sender, e) => OnInputChanged();
			_passwordEntry.Changed += (sender, e) => OnInputChanged();
			_modeComboBox.SelectionChanged += (sender, e) => OnInputChanged();
			_firstOptionCheckBox.Toggled += (sender, e) => OnInputChanged();
			_secondOptionCheckBox.Toggled += (sender, e) => OnInputChanged();
			// The load button is the only way to start LoadList; OnInputChanged decides when it is
			// clickable.
			_loadButton.Clicked += (sender, e) => LoadList();
		}

		/// <summary>
		/// Обработчик загрузить список по zip-пути.
		/// </summary>
		private void LoadList()
		{
			// The mode is found by comparing the selected text with the same five localized
			// strings that BuildUi put into the combo box. If two of those texts were equal, the
			// first matching branch would win.
			WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.__x_xxx_xx____x_______xx mode;
			if (_modeComboBox.SelectedText == _mode1Text)
			{
				mode = WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.__x_xxx_xx____x_______xx.Default;
			}
			else if (_modeComboBox.SelectedText == _mode2Text)
			{
				mode = WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.__x_xxx_xx____x_______xx.ByGroup;
			}
			else if (_modeComboBox.SelectedText == _mode3Text)
			{
				mode = WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.__x_xxx_xx____x_______xx.ByGroupWithBarcode;
			}
			else if (_modeComboBox.SelectedText == _mode4Text)
			{
				mode = WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.__x_xxx_xx____x_______xx.ByGroupWithDate;
			}
			else if (_modeComboBox.SelectedText == _mode5Text)
			{
				mode = WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.__x_xxx_xx____x_______xx.ByGroupWithCode;
			}
			else
			{
				// This is reached only when the selected text matches none of the five mode texts,
				// for example when nothing is selected.
				throw new InvalidOperationException();
			}
			// Disabling the button and hiding the input panel keeps the user from starting a
			// second load or editing the inputs while the task runs.
			_loadButton.Sensitive = false;
			_inputPanel.Visible = false;
			_progressPanel.Visible = true;
			WelreLio.___xx_x_x_x_x__xx____x__.__x___xx___xx_xxx_xx___ progress = WelreLio.___xx_x_x_x_x__xx____x__.__x___xx___xx_xxx_xx___._x___x_x_____x____x_x__(
				WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Deobfuscate("YOCPz,-\u00022.\t\r\u0010\u001FÅáîúòÃ\u0085ôÐ®£§»»", "Î<\u009Ft\u0081"), 0, false),
				_context.____xxxx_x_xx_x__x____,
				_context._xxxxx__x__x_x___xxx_x.__xx__xx__x_x_xxx__x_x_,
				WelreLio.___xx_x_x_x_x__xx____x__.__x___xx___xx_xxx_xx___.____x_x__x___x______x_x.Running,
				WelreLio.___xx_x_x_x_x__xx____x__._x___x_xxx_x__xx_x_x____.Load);
			// The progress object is passed to the notifier once here in the Running state, and
			// again below after its state is set to Completed.
			_x__x_x_xx____x____xx_xx._xx_x____x_xxxxxx___x_.___xxxx__x_xxxxxx_x_x___(progress);
			// The widget values are read here on the UI thread, so the background task below works
			// only with plain copies of them.
			string path = _pathEntry.Text;
			string password = _passwordEntry.Text;
			bool firstOption = _firstOptionCheckBox.State == CheckBoxState.On;
			bool secondOption = _secondOptionCheckBox.State == CheckBoxState.On;
			// The load runs off the UI thread; every widget update after it is sent back through
			// Xwt.Application.Invoke.
			Task.Run(() =>
			{
				var hasError = false;
				try
				{
					// _items is assigned on the background thread and is read later only inside
					// the Invoke callback and in Save.
					_items = _context.___x_x_xxxx___xxx_xxx__(
						mode, path, password,
						firstOption, secondOption);
				}
				catch (Exception exception)
				{//ошибку покажем через Label
					Log._xxxxxx_xxx____________x(
						WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(
							Deobfuscate("wA#\">!5\u000C\u0004Q\u001C\nôäúü\u0082ùÂÒÈ¬©¤\u009C\u0088\u0086\u008B·\u0093a^vjMILS\u001Dik", "$%à\u0008,£E\u009Di\u00172üPU")
							+ exception.Message + Deobfuscate("¿\u0092", "") + string.Format("{0}", exception)));
					hasError = true;
					// After a failure _items becomes an empty list, so totalCount is 0 and the
					// inherited control stays disabled.
					_items = new List<WelreLio.___xx_x_x_x_x__xx____x__._x_____x__x__x____x_xxx_>();
				}
				// Completed is set whether or not the load threw, so the progress indicator always
				// ends.
				progress.___xxx_x_x____xxxxx___x = WelreLio.___xx_x_x_x_x__xx____x__.__x___xx___xx_xxx_xx___.____x_x__x___x______x_x.Completed;
				_x__x_x_xx____x____xx_xx._xx_x____x_xxxxxx___x_.___xxxx__x_xxxxxx_x_x___(progress);
				// Everything from here on touches widgets, so it is marshalled to the UI thread.
				Xwt.Application.Invoke(() =>
				{
					_inputPanel.Visible = true;
					_progressPanel.Visible = false;
					var totalCount = _items.Count;
					// The store is cleared so that a repeated load replaces the rows instead of
					// adding to them.
					_listStore.Clear();
					List<WelreLio.___xx_x_x_x_x__xx____x__._x_____x__x__x____x_xxx_> shownItems;
					// A record counts as a problem when its status field is anything other than
					// Valid.
					var problemItems = _items.Where(item => item._x_x__x____x_____xxx__ != WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xxx_x_xxxx__x__xx__x__.Valid).ToList();
					bool hasProblems = problemItems.Count() > 0;
					if (hasProblems)
					{
						// When any problem records exist, only they are listed and the valid
						// records are hidden.
						shownItems = problemItems;
						_listLabel.Text = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Deobfuscate("", ""), 0, false)
							+ Deobfuscate("§", "E01ö\r\u0001A");
					}
					else
					{
						shownItems = _items;
						_listLabel.Text = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Deobfuscate("", "GoRVpõ"), 0, false)
							+ Deobfuscate("¶", "VîøN\u00ADfIâ");
					}
					var shownCount = shownItems.Count;
					var addedCount = 0;
					foreach (WelreLio.___xx_x_x_x_x__xx____x__._x_____x__x__x____x_xxx_ item in shownItems)
					{
						var row = _listStore.AddRow();
						_listStore.SetValue(row, _firstColumnField,
							item._x__x_x_xxxx_x__x___xx_x);
						_listStore.SetValue(row, _secondColumnField,
							item.___x_xxxxxxx_x_______x__);
						addedCount++;
						// The loop stops after ___xx_x_x__x_x_xxxx_xxx (50) rows. For example, 120
						// problem records add 50 rows, while shownCount stays 120.
						if (addedCount == ___xx_x_x__x_x_xxxx_xxx)
							break;
					}
					string message = null;
					// The message branches are checked in order: a load with neither problems nor
					// an error reports the total count; an error reports the error text even
					// though the list is empty; otherwise the text gets the problem count and the
					// total count.
					if (!hasProblems && !hasError)
						message = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Deobfuscate("", "¸,³\u008EC\u001Ew"), totalCount.ToString(Deobfuscate("y\u000E", "\n\u0010¸dk£*m\u009E")));
					else if (hasError)
						message = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Deobfuscate("", "Æìfê³Ðúq)"), 0, false);
					else
						message = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Deobfuscate("3\u0015íîÐöûôÈÄ×£ªµ\u0093·\u0084\u0080\u009C\u009D,LbeqW_uU4&+", "å\t}\tElÀ\u0088~á"), shownCount.ToString(Deobfuscate("\u001Dj", "")),
							totalCount.ToString(Deobfuscate("ç\u0080", "Þ©\u007F¡?³\u009E")));
					// The limit notice is appended only when more than 50 records were selected
					// for display. With exactly 50 nothing is appended, and with 51 the note is
					// added.
					if (shownCount > ___xx_x_x__x_x_xxxx_xxx)
						message += Deobfuscate("S", "HT³#ªg}") + WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Deobfuscate("", "\u009B\u009EÕ)s"), ___xx_x_x__x_x_xxxx_xxx.ToString(Deobfuscate("\u008E÷", "")));
					_resultLabel.Text = message;
					// Enabled only for a non-empty load without problem records. For example, 10
					// valid records enable it, one invalid record among 10 disables it, and a
					// failed load (0 records) disables it.
					_x__xx__xx___xx__xxxx_x_.Sensitive = !hasProblems
						&& totalCount > 0;
					_listLabel.Visible = true;
					_listView.Visible = true;
				}, true);
			});
		}

		/// <summary>
		/// Обработчик кнопки подтверждения и сохранения.
		/// </summary>
		private void Save()
		{
			// Save locks every control that could start another operation and swaps the input
			// panel for the progress panel, as LoadList does.
			_x__xx__xx___xx__xxxx_x_.Sensitive = false;
			sz.Sensitive = false;
			_inputPanel.Visible = false;
			_progressPanel.Visible = true;
			// While this flag is false, OnCloseRequested refuses to close the window, so the
			// dialog stays open until the save has finished.
			_canClose = false;
			WelreLio.___xx_x_x_x_x__xx____x__.__x___xx___xx_xxx_xx___ progress = WelreLio.___xx_x_x_x_x__xx____x__.__x___xx___xx_xxx_xx___._x___x_x_____x____x_x__(
				WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Deobfuscate("", ""), 0, false),
				_context.____xxxx_x_xx_x__x____,
				_context._xxxxx__x__x_x___xxx_x.__xx__xx__x_x_xxx__x_x_,
				WelreLio.___xx_x_x_x_x__xx____x__.__x___xx___xx_xxx_xx___.____x_x__x___x______x_x.Running,
				WelreLio.___xx_x_x_x_x__xx____x__._x___x_xxx_x__xx_x_x____.Save);
			_x__x_x_xx____x____xx_xx._xx_x____x_xxxxxx___x_.___xxxx__x_xxxxxx_x_x___(progress);
			// Saving runs on a thread-pool task; closing the window and reporting an error go back
			// to the UI thread through Invoke.
			Task.Run(() =>
			{
				var hasError = false;
				try
				{
					// The whole loaded list is saved. Each percent that is reported is written
					// into progress, and progress is then passed to the same notifier used for the
					// state changes.
					_context._x____x_xx_x_xxxxxx____x(_items, percent =>
					{
						progress._xxx_xx__xxx___x__ = percent;
						_x__x_x_xx____x____xx_xx._xx_x____x_xxxxxx___x_.___xxxx__x_xxxxxx_x_x___(progress);
					});
				}
				catch (Exception exception)
				{//ошибку покажем после закрытия окна
					Log._xxxxxx_xxx____________x(
						WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(
							Deobfuscate("oI[Z69=4\u000CI\u0014\u0002\u000CìâôºäÐÊÕÈ°®\u0094°\u008E\u0083¯\u009B\u0098VnbuADK\u0015\u0011c", "gQÄ¬ù¾") + exception.Message + Deobfuscate("Âù", "")
							+ string.Format("{0}", exception)));
					// The error is only recorded here; the user sees it in the message shown after
					// the window has closed.
					hasError = true;
				}
				progress.___xxx_x_x____xxxxx___x = WelreLio.___xx_x_x_x_x__xx____x__.__x___xx___xx_xxx_xx___.____x_x__x___x______x_x.Completed;
				_x__x_x_xx____x____xx_xx._xx_x____x_xxxxxx___x_.___xxxx__x_xxxxxx_x_x___(progress);
				Xwt.Application.Invoke(() =>
				{
					// The flag is restored before closing because OnCloseRequested returns it.
					_canClose = true;
					base.Close();
					if (hasError)
						_x__x_x_xx____x____xx_xx._xx_x____x_xxxxxx___x_._xx__xxxxxxxxx_x_xxx_x__(
							WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Deobfuscate("", "hÜúg;F"), 0, false),
							WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Deobfuscate("", "¦+a\r°4Íx{¬/·w"), 0, false));
				}, true);
			});
		}

		/// <summary>
		/// Нельзя закрыть окно во время сохранения.
		/// </summary>
		/// <returns>Можно ли закрыть.</returns>
		protected override bool OnCloseRequested()
		{
			// This returns false only between the start of Save and its UI-thread completion
			// callback.
			return _canClose;
		}

		/// <summary>
		/// Обработать изменения в элементах ввода.
		/// </summary>
		private void OnInputChanged()
		{
			// All inputs are joined into one string, with one-character separators between them,
			// so that a single comparison can tell whether anything actually changed since the
			// last event.
			string inputState = _pathEntry.Text
				+ Deobfuscate("V", "")
				+ _passwordEntry.Text
				+ Deobfuscate("Y", "F\u0006!·½n")
				+ _modeComboBox.SelectedIndex.ToString()
				+ Deobfuscate("z", "þ¤«¶\r\u0017\u000EËÅßwñ")
				+ (_firstOptionCheckBox.State == CheckBoxState.On).ToString()
				+ Deobfuscate("Ö", "¶á~\u0093\u0007çØ9£$tî")
				+ (_secondOptionCheckBox.State == CheckBoxState.On).ToString();
			// An empty path always disables loading, whatever else has changed.
			if (_pathEntry.Text.Length == 0)
				_loadButton.Sensitive = false;
			else if (inputState != _lastInputState)
			{
				// A real change makes a new load possible and disables the inherited control,
				// because the list on screen no longer matches the inputs.
				_loadButton.Sensitive = true;
				_x__xx__xx___xx__xxxx_x_.Sensitive = false;
			}
			// The state is stored even when the path is empty. An event that leaves every value as
			// it was does not re-enable the load button after LoadList disabled it.
			_lastInputState = inputState;
		}

		#endregion

		#region Strings

		/// <summary>
		/// Расшифровать строку.
		/// </summary>
		/// <param name="text">Зашифрованная строка.</param>
		/// <param name="key">Ключ.</param>
		/// <returns>Расшифрованная строка.</returns>
		private static string Deobfuscate(string text, string key)
		{
			// Only the first four characters of the key are read; their sum, cast to char, becomes
			// the seed. For example, if they sum to 300, index 0 uses mask 300 % 255 = 45 and
			// index 1 uses mask 307 % 255 = 52.
			var seed = (char)(key[0]
				+ key[1] + key[2]
				+ key[3]);
			// The text is changed character by character with XOR, so the result has the same
			// length, and applying the method twice with the same key gives back the input.
			var chars = text.ToCharArray();
			for (var index = 0;
				index < chars.Length;
				index++)
				chars[index] =
					(char)(chars[index]
					^ ((seed + index * 7)
					% 255));
			return new string(chars);
		}

		#endregion

		#region Other methods

		/// <summary>
		/// Создает интерфейс пользователя для панели.
		/// </summary>
		private void BuildUi()
		{
			// The window content is a VBox that holds the input table and the progress panel; the
			// other methods switch between them by toggling their Visible flags.
			Title = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Deobfuscate("Ce}~`FKdX4'3:\u0005#\u0007\u0014\u0010ìí¿ÌöÒÁÑ", "ÐC\u0019×\"F\u0011Ã"), 0, false);
			var table = new Table();
			_inputPanel = table;
			// The progress panel gets the same _context member that is passed when the progress
			// objects are created in LoadList and Save. It starts hidden, with fixed margins and a
			// fixed height.
			var progressWidget = new _xxx_x__x__xxxx_x__xx_x_.__xxx__xxxxx_x__xxx_____(_context._xxxxx__x__x_x___xxx_x.__xx__xx__x_x_xxx__x_x_, _context);
			progressWidget.HeightRequest = 100;
			_progressPanel = progressWidget;
			_progressPanel.MarginTop = 25;
			_progressPanel.MarginLeft = _progressPanel.MarginRight = 200;
			_progressPanel.Visible = false;
			var mainBox = new VBox();
			Content = mainBox;
			mainBox.PackStart(_inputPanel);
			mainBox.PackStart(_progressPanel);
			table.Add(new _xxxx_x___xx_xxxxx___xxx(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Deobfuscate("ü¨¦«\u0097³\u0080¹\u0097\u0089milsYMJ^V'i\u0008<2\u0007", "\u001EAxâ¾vSp\u0097Í"), 0, false)
				+ Deobfuscate("ë", "\u000BÓà\u0012T\u00186@n")),
				0, 0, 1, 1, false, false, WidgetPlacement.Fill, WidgetPlacement.Fill);
			_pathEntry = new ___xxxxx_x__x__x__xx__x_() { WidthRequest = 300 };
			table.Add(_pathEntry, 1, 0, 1, 1, false, false, WidgetPlacement.Fill,
				WidgetPlacement.Center);
			table.Add(new _xxxx_x___xx_xxxxx___xxx(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Deobfuscate("ÄàþóßËÈáß±¤®µ¸\u00A0\u0082\u0093\u0095no!DxTGSZ%", ""), 0, false)
				+ Deobfuscate("÷", "PÕô²qÕ¢\u0014/")),
				0, 1, 1, 1, false, false, WidgetPlacement.Fill, WidgetPlacement.Fill);
			_passwordEntry = new ___xxxxx_x__x__x__xx__x_();
			table.Add(_passwordEntry, 1, 1, 1, 1, false, false, WidgetPlacement.Fill,
				WidgetPlacement.Fill);
			table.Add(new _xxxx_x___xx_xxxxx___xxx(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Deobfuscate("", ""), 0, false)
				+ Deobfuscate("§", "")),
				2, 0, 1, 1, false, false, WidgetPlacement.Fill, WidgetPlacement.Fill);
			_modeComboBox = new _x__x__x__xxxx____x_____() { WidthRequest = 300 };
			_modeComboBox.Items.Add(_mode1Text);
			_modeComboBox.Items.Add(_mode2Text);
			_modeComboBox.Items.Add(_mode3Text);
			_modeComboBox.Items.Add(_mode4Text);
			_modeComboBox.Items.Add(_mode5Text);
			// Preselecting the first item (Default mode) means that LoadList finds a matching mode
			// text right from the start.
			_modeComboBox.SelectedIndex = 0;
			table.Add(_modeComboBox, 3, 0, 1, 1, false, false, WidgetPlacement.Fill,
				WidgetPlacement.Fill);
			var optionsBox = new HBox();
			_firstOptionCheckBox = new __x___x___xx______xxxx_x(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Deobfuscate("ÞöÈÉõÕ¦\u009Bµ§²\u0084\u008F\u0096¾kh|xy\u000BeTT.:*\u0015<\u0017\u000E", "D+¨\u0080p"), 0, false));
			_firstOptionCheckBox.State = CheckBoxState.Off;
			_secondOptionCheckBox = new __x___x___xx______xxxx_x(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Deobfuscate("ËýõÆèÞÓì\u00A0¼¿»\u0082\u008D«\u009F\u009Cict4sMHSE", ""), 0, false));
			_secondOptionCheckBox.State = CheckBoxState.Off;
			optionsBox.PackStart(_firstOptionCheckBox);
			optionsBox.PackStart(_secondOptionCheckBox);
			table.Add(optionsBox, 3, 1, 1, 1, false, false, WidgetPlacement.Fill,
				WidgetPlacement.Fill);
			var loadBox = new HBox();
			_loadButton = new ______x_xx____x__x__xx_(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Deobfuscate("®\u0086\u0098\u0099DbwHDXCW^!\u000F;8\u000C\u0008\t[,ñïçñúÑ", ""), 0, false))
			{
				// The button starts disabled; OnInputChanged enables it once the path is not
				// empty.
				Sensitive = false
			};
			_resultLabel = new _xxxx_x___xx_xxxxx___xxx();
			loadBox.PackStart(_loadButton);
			loadBox.PackStart(_resultLabel);
			table.Add(loadBox, 1, 2, 1, 3, false, false, WidgetPlacement.Start,
				WidgetPlacement.Center);
			_listLabel = new _xxxx_x___xx_xxxxx___xxx(
				WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Deobfuscate("ßÉÉÊôÒ§\u0098´¨³\u0087\u008E\u0091¿jk}wx\u0008\u007FQH7%$$", "ÀÈ'èQ/4²õ¹\u001F3"), 0, false)
				+ Deobfuscate("\r", ""));
			table.Add(_listLabel, 0, 3, 1, 1, false, false, WidgetPlacement.Fill,
				WidgetPlacement.Fill);
			_listView = new ListView() { HeightRequest = 180 };
			table.Add(_listView, 1, 3, 1, 3, false, false, WidgetPlacement.Fill,
				WidgetPlacement.Fill);
			// The store's two fields are the ones that LoadList fills and that the two columns
			// below display, in the same order.
			_listStore = new ListStore(_firstColumnField, _secondColumnField);//поля/колонки данных
			_listView.DataSource = _listStore;
			_listView.Columns.Add(new ListViewColumn(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Deobfuscate("ÿ©©ª\u0094²\u0087¸\u0094\u0088lfmpXJK]WXh\u000F1=\r\u001B\u0015", "\u0006á^s\"¿\u0003"), 0, false), new TextCellView(_firstColumnField)));
			_listView.Columns.Add(new ListViewColumn(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Deobfuscate("", ")\u009Að\u009C{¢x÷\r"), 0, false), new TextCellView(_secondColumnField)));
			// The list and its label stay hidden until the first load finishes.
			_listLabel.Visible = false;
			_listView.Visible = false;
			var hintLabel = new _xxxx_x___xx_xxxxx___xxx(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Deobfuscate("", ""), 0, false)) { Wrap = WrapMode.Word };
			table.Add(hintLabel, 1, 4, 1, 3, false, false, WidgetPlacement.Fill,
				WidgetPlacement.Fill);
			// Save is passed as the handler to this inherited method, together with a localized
			// text.
			_x___xxx_xxxxxxxxx_x_xx_(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Deobfuscate("", "ÀªÉø'òî"), 0, false),
				Save);
			// The inherited control starts disabled; only a load without problem records enables
			// it.
			_x__xx__xx___xx__xxxx_x_.Sensitive = false;
			_xx_x__x_x_______xx_x_xx();
		}

		#endregion

	}

}
