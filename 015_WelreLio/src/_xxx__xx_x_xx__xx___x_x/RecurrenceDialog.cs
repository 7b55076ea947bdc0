using System;
using System.Collections.Generic;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x_x___xxx______xx_xx;
using static WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_xx_xxxx_x_x_xx___x_x;

namespace WelreLio._xxx__xx_x_xx__xx___x_x
{
	public class RecurrenceDialog : _x__xxx_xxx_x_x_x__x, CancellableDialog
	{
		private bool isInitialized;
		private List<Xwt.Widget> widgets = new List<Xwt.Widget>();
		const int DialogWidth = 370;
		const int DialogHeight = 225;
		const int NoRepeatHeight = 95;
		const int ExtraRowHeight = 25;
		const int DefaultOccurrences=5;
		const int HeightReduction=20;
		private Xwt.Table table;
		private Xwt.Label repeatLabel;
		private Xwt.Label everyLabel;
		private Xwt.Label startLabel;
		private Xwt.Label endLabel;
		private Xwt.Label weekdaysLabel;
		private Xwt.Label monthlyLabel;
		private Xwt.Label summaryLabel;
		private _xxxxxx______xx_xxxx_xx_ startDatePicker;
		private Xwt.Label summaryText;
		private Xwt.ComboBox repeatComboBox;
		private Xwt.ComboBox intervalComboBox;
		private Xwt.Label intervalUnitLabel;
		private Xwt.HBox intervalBox;
		private Xwt.RadioButtonGroup endGroup;
		private Xwt.RadioButton endNeverRadio;
		private Xwt.RadioButton endAfterRadio;
		private Xwt.RadioButton endOnDateRadio;
		private Xwt.TextEntry occurrencesEntry;
		private _xxxxxx______xx_xxxx_xx_ endDatePicker;
		private Xwt.VBox endBox;
		private Xwt.HBox weekdaysBox;
		private Xwt.HBox monthlyBox;
		private Xwt.RadioButtonGroup monthlyGroup;
		private Xwt.RadioButton dayOfMonthRadio;
		private Xwt.RadioButton weekdayOfMonthRadio;
		private bool isCancelled;
		private Action<_x____xxxx_x_x_xx_xx___x> onClosed;
		private _x____xxxx_x_x_xx_xx___x recurrence;
		private Dictionary<DayOfWeek, Xwt.CheckBox> dayCheckBoxes = new Dictionary<DayOfWeek, Xwt.CheckBox>();
		public RecurrenceDialog(Xwt.Widget parent, _x____xxxx_x_x_xx_xx___x initialRecurrence, Action<_x____xxxx_x_x_xx_xx___x> closedCallback) : base (parent)
		{
			recurrence = initialRecurrence;
			onClosed = closedCallback;
			BuildUi ();
			LoadRecurrence ();
			isInitialized = true;
			UpdateLayout ();
		}
		void BuildUi()
		{
            Width = DialogWidth;
			Height = DialogHeight;
			Padding = 0;
			table = new Xwt.Table()
			{
				Margin = 10
			};
			widgets.Add(table);
			var content = new Xwt.VBox()
			{
				Margin = 10
			};
			content.PackStart(table);
			Content = content;
			repeatLabel = new _x_xx__xx_x__xxx_xx_x_x(______x____xx_x_x__xx_xx(Decode("(êçôôöÈÈ\u009Aé§ª¥¥¬\u0080\u0082\u0090\u009F,[ug{DX@", " ô!FF\u0094}CÛx"),0,false)+Decode("\u0081", ""));
			repeatLabel.Font = repeatLabel.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);
			repeatComboBox = new ___xxxx__x___xx__x__x___();
			repeatComboBox.Items.Add(__x_x_x_x__xxxxx_x_xx_xx.None,______x____xx_x_x__xx_xx(Decode("", ""),0,false));
			repeatComboBox.Items.Add(__x_x_x_x__xxxxx_x_xx_xx.Daily,______x____xx_x_x__xx_xx(Decode("h*'446\u0008\u0008Z)çêååìÀÂÐßï\u008C®¿±\u009D", ""),0,false));
			repeatComboBox.Items.Add(__x_x_x_x__xxxxx_x_xx_xx.Weekly,______x____xx_x_x__xx_xx(Decode("", "öó\u000CSÊy¸Â"),0,false));
			repeatComboBox.Items.Add(__x_x_x_x__xxxxx_x_xx_xx.Monthly,______x____xx_x_x__xx_xx(Decode("Y}vGEYY[k\u001E69\u0014\u001A\u001D\u0013\u0013çî¼ÔÏÉÚÝÐº", ""),0,false));
			repeatComboBox.Items.Add(__x_x_x_x__xxxxx_x_xx_xx.Yearly,______x____xx_x_x__xx_xx(Decode("ûßÐ¡§»·\u0085É¼\u0090\u009Fqy`|NDK\u001Be&+#4&", "D/Îm'à¥`ã\u0080"),0,false));
			repeatComboBox.SelectionChanged += OnLayoutSettingChanged;
			everyLabel= new _x_xx__xx_x__xxx_xx_x_x(______x____xx_x_x__xx_xx(Decode("", "\u001F\u0004kÍ"),0,false)+Decode("°", "Äý\u0088?û"));
			everyLabel.Font = everyLabel.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);
			intervalComboBox = new ___xxxx__x___xx__x__x___();
            intervalComboBox.SelectionChanged += OnSettingChanged;
            for (var interval = 1; interval <= 30; interval++)
			{
                intervalComboBox.Items.Add(interval);
			}
			intervalUnitLabel = new _x_xx__xx_x__xxx_xx_x_x();
			intervalBox = new Xwt.HBox();
			intervalBox.PackStart(intervalComboBox);
			intervalBox.PackStart(intervalUnitLabel);
			weekdaysLabel = new _x_xx__xx_x__xxx_xx_x_x(______x____xx_x_x__xx_xx(Decode("", "®ò\u0082©êÈrÒ"),0,false)+Decode("E", "Y¹|ï\u0097âô|j"));
			weekdaysLabel.Font = weekdaysLabel.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);
            var sundayCheckBox = new __x__x_x______xxxxxxx__x(______x____xx_x_x__xx_xx(Decode("", "\u008D°fv\u008C¥9"),0,false));
            sundayCheckBox.Toggled += OnDayToggled;
			dayCheckBoxes.Add(DayOfWeek.Sunday,sundayCheckBox);
            var mondayCheckBox = new __x__x_x______xxxxxxx__x(______x____xx_x_x__xx_xx(Decode("ÚüñÆÆØÖÚè\u009F±¸\u0097\u009B\u0082\u0092\u0090eh:]K[CCr 8'?\u0013%\0\u0018\u0019åò", "X\u0083z8¬CJW\u0016"),0,false));
            mondayCheckBox.Toggled += OnDayToggled;
			dayCheckBoxes.Add(DayOfWeek.Monday,mondayCheckBox);
            var tuesdayCheckBox = new __x__x_x______xxxxxxx__x(______x____xx_x_x__xx_xx(Decode("XzwDDFXXj\u00197:\u0015\u0015\u001C\u0010\u0012àï¿ÞöÔÞÀ÷§½¤²¬±\u0099\u0096\u0089fhi", ""),0,false));
            tuesdayCheckBox.Toggled += OnDayToggled;
			dayCheckBoxes.Add(DayOfWeek.Tuesday,tuesdayCheckBox);
            var wednesdayCheckBox = new __x__x_x______xxxxxxx__x(______x____xx_x_x__xx_xx(Decode("", "\u000F`+è\u0080"),0,false));
            wednesdayCheckBox.Toggled += OnDayToggled;
			dayCheckBoxes.Add(DayOfWeek.Wednesday,wednesdayCheckBox);
            var thursdayCheckBox = new __x__x_x______xxxxxxx__x(______x____xx_x_x__xx_xx(Decode("", ";®oo\u0089w-\u00A0J"),0,false));
            thursdayCheckBox.Toggled += OnDayToggled;
			dayCheckBoxes.Add(DayOfWeek.Thursday,thursdayCheckBox);
            var fridayCheckBox = new __x__x_x______xxxxxxx__x(______x____xx_x_x__xx_xx(Decode("", ""),0,false));
            fridayCheckBox.Toggled += OnDayToggled;
			dayCheckBoxes.Add(DayOfWeek.Friday,fridayCheckBox);
            var saturdayCheckBox = new __x__x_x______xxxxxxx__x(______x____xx_x_x__xx_xx(Decode("èª§´´¶\u0088\u0088Ú©fidjmCCW^l\u000F9%-\u0011 \u0016\u000EõíýÅüÐÞÀÝ¡¾", "\u00A0$%Ò©Ø6sHÛñ"),0,false));
            saturdayCheckBox.Toggled += OnDayToggled;
			dayCheckBoxes.Add(DayOfWeek.Saturday,saturdayCheckBox);
            weekdaysBox = new Xwt.HBox();
			weekdaysBox.PackStart(sundayCheckBox);
			weekdaysBox.PackStart(mondayCheckBox);
			weekdaysBox.PackStart(tuesdayCheckBox);
			weekdaysBox.PackStart(wednesdayCheckBox);
			weekdaysBox.PackStart(thursdayCheckBox);
			weekdaysBox.PackStart(fridayCheckBox);
			weekdaysBox.PackStart(saturdayCheckBox);
			monthlyLabel = new _x_xx__xx_x__xxx_xx_x_x(______x____xx_x_x__xx_xx(Decode("×ãüýóÏÃÑ\u0095\u0090¬³¢¬\u0097\u0089\u009D\u0099g'Brn@MGx8", "é\u001C·Å:y\u000Eq"),0,false)+Decode("Æ", "\u00A0Ú\u0004}SVt9S¹ó!\u009Fõ"));
			monthlyLabel.Font = monthlyLabel.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);
			monthlyGroup = new Xwt.RadioButtonGroup();
            monthlyGroup.ActiveRadioButtonChanged += OnSettingChanged;
			dayOfMonthRadio = new _xx___xxx_x___x__x_x__x_ () {
				Label= ______x____xx_x_x__xx_xx(Decode("", "çl×\u00A0ÙGgÛ\u0091\u008F"),0,false), Group=monthlyGroup
				,Tag= __x__xxx__xx__xxxx__xx.DayOfMonth
			};
			weekdayOfMonthRadio= new _xx___xxx_x___x__x_x__x_ () {
				Label= ______x____xx_x_x__xx_xx(Decode("ÖàýòòÌÂÖ\u0094\u0093\u00AD¬£¯\u0096\u008E\u009C\u009Ad&KwdkMe\\%,", ""),0,false), Group=monthlyGroup
				,Tag= __x__xxx__xx__xxxx__xx.WeekdayOfMonth
			};
			monthlyBox = new Xwt.HBox();
			monthlyBox.PackStart(dayOfMonthRadio);
			monthlyBox.PackStart(weekdayOfMonthRadio);
			startLabel = new _x_xx__xx_x__xxx_xx_x_x(______x____xx_x_x__xx_xx(Decode("", "\u0007¤éÀ¨\u0017o"),0,false)+Decode("\u0089", ")ßBhö\u009C"));
			startLabel.Font = startLabel.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);
			startDatePicker = new _xxxxxx______xx_xxxx_xx_() { _x_xxxxxxx_x__x____x___x = 36500 };
			startDatePicker.WidthRequest = 100;
			startDatePicker._xx__x_xxx__x__x_xxxxxx += OnSettingChanged;
			endLabel = new _x_xx__xx_x__xxx_xx_x_x(______x____xx_x_x__xx_xx(Decode("", "õ\u0014ç)\n%N"),0,false)+Decode("\u000F", ""));
			endLabel.Font = endLabel.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);
			endGroup = new Xwt.RadioButtonGroup();
			endGroup.ActiveRadioButtonChanged += OnLayoutSettingChanged;
			endNeverRadio=new _xx___xxx_x___x__x_x__x_ () {
				Label= ______x____xx_x_x__xx_xx(Decode("¨mfwuIIK\u001Bn&)$*-\u0003\u0003\u0017\u001E¬Çõáû×", ""),0,false), Group=endGroup
				,Tag= _xxxx_____x__xxxxxxxx_x.Never
			};
			endAfterRadio=new _xx___xxx_x___x__x_x__x_ () {
				Label= ______x____xx_x_x__xx_xx(Decode("¯jgttvHH\u001Ai'*%%,\0\u0002\u0010\u001F¯ÉéâøÖ", ""),0,false), Group=endGroup
				,Tag= _xxxx_____x__xxxxxxxx_x.AfterOccurrences
			};
			endOnDateRadio = new _xx___xxx_x___x__x_x__x_ () {
				Label= ______x____xx_x_x__xx_xx(Decode("", "hÓ/H\u0094ô\u0012\u001B"),0,false), Group=endGroup
				,Tag= _xxxx_____x__xxxxxxxx_x.OnDate
			};
			occurrencesEntry=new _x__x_xx_x_xx_xxxx______  () { WidthRequest=30};
			occurrencesEntry.Changed += OnSettingChanged;
			endDatePicker = new _xxxxxx______xx_xxxx_xx_() { _x_xxxxxxx_x__x____x___x = 36500 };
			endDatePicker._xx__x_xxx__x__x_xxxxxx+= OnSettingChanged;
			endBox= new Xwt.VBox();
			Xwt.HBox afterBox = new Xwt.HBox();
			Xwt.HBox onDateBox = new Xwt.HBox();
			afterBox.PackStart(endAfterRadio);
			afterBox.PackStart(occurrencesEntry);
			afterBox.PackStart(new _x_xx__xx_x__xxx_xx_x_x(______x____xx_x_x__xx_xx(Decode("¾\u0098\u0095ekg{y\rxT[J4?15\u0001\u000C^8\u001DæùáèÄÆÌÓÎ", "_ôf00²Â+´"),0,false)));
			onDateBox.PackStart(endOnDateRadio);
			onDateBox.PackStart(endDatePicker);
			endBox.PackStart(endNeverRadio);
			endBox.PackStart(afterBox);
			endBox.PackStart(onDateBox);
			summaryLabel= new _x_xx__xx_x__xxx_xx_x_x(______x____xx_x_x__xx_xx(Decode("ýÙÚÛ©¥½¿Ïº\u008A\u0095\u0088w~vtBM\u0001eH)&3+\u0019", ""),0,false)+Decode("P", "®hR\u0001Øï\u007FÎõ"));
			summaryLabel.Font = summaryLabel.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);
			summaryText = new _x_xx__xx_x__xxx_xx_x_x() { Wrap = Xwt.WrapMode.Word };
			summaryText.Font = summaryText.Font.WithWeight (Xwt.Drawing.FontWeight.Bold);
			Shown += OnShown;
			endNeverRadio.Active = true;
			endAfterRadio.Active = true;
			dayOfMonthRadio.Active = true;
			weekdayOfMonthRadio.Active = true;
        }

		void OnShown(object sender, EventArgs e)
		{
            ___xx__xx__xx___xxx_x_x._x___xxxxx___xx_x_xx_xxx.____xx_x__xx__x_xx_xx(new Xwt.Widget[] {
				repeatComboBox,
				intervalComboBox,
				dayCheckBoxes[DayOfWeek.Sunday],dayCheckBoxes[DayOfWeek.Monday],dayCheckBoxes[DayOfWeek.Tuesday],dayCheckBoxes[DayOfWeek.Wednesday],dayCheckBoxes[DayOfWeek.Thursday],dayCheckBoxes[DayOfWeek.Friday],dayCheckBoxes[DayOfWeek.Saturday],
				dayOfMonthRadio,
				weekdayOfMonthRadio,
				startDatePicker,
				endNeverRadio,
				endAfterRadio,
				occurrencesEntry,
				endOnDateRadio,
				endDatePicker
				});
		}
		void OnDayToggled(object sender, EventArgs e)
		{
			bool anyChecked = false;
			foreach (var entry in dayCheckBoxes)
            {
                anyChecked = anyChecked || entry.Value.State == Xwt.CheckBoxState.On;
            }
			if (!anyChecked)
            {
                (sender as Xwt.CheckBox).State = Xwt.CheckBoxState.On;
            }
			ReadRecurrence();
		}
		void OnSettingChanged(object sender, EventArgs e)
		{
			ReadRecurrence ();
		}
		void OnLayoutSettingChanged(object sender, EventArgs e)
		{
			UpdateLayout ();
		}
		static string Decode(string text, string key)
		{
			char seed = (char)(key[0]+ key[1]+ key[2]+ key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ ((seed+(i*7))%255));
			}
			return new string(chars);
		}
		void UpdateLayout ()
		{
			if (!isInitialized) return;
			ReadRecurrence ();
            table.Clear();
			var height = DialogHeight;
			var row = 0;
			table.Add(repeatLabel, 0, row, 1, 1, false, false, Xwt.WidgetPlacement.End, Xwt.WidgetPlacement.Fill);
			table.Add(repeatComboBox, 1, row, 1, 1, false, false, Xwt.WidgetPlacement.Fill, Xwt.WidgetPlacement.Fill);
			if (recurrence._xxxx_xx__x___x__xx_xx_ == __x_x_x_x__xxxxx_x_xx_xx.None)
			{
				height = NoRepeatHeight;
			}
			else
			{
				row++;
				table.Add(everyLabel, 0, row, 1, 1, false, false, Xwt.WidgetPlacement.End, Xwt.WidgetPlacement.Fill);
				table.Add(intervalBox, 1, row, 1, 1, false, false, Xwt.WidgetPlacement.Fill, Xwt.WidgetPlacement.Fill);
				if (recurrence._xxxx_xx__x___x__xx_xx_ == __x_x_x_x__xxxxx_x_xx_xx.Daily)
				{
					intervalUnitLabel.Text = ______x____xx_x_x__xx_xx(Decode("ÉÍÆ×Õ©©«û\u008E\u0086\u0089\u0084\u008Arb`vy\rnPAL", "\u0015/M\u000CýÂGÍàDQ"),0,false);
				}
				else if (recurrence._xxxx_xx__x___x__xx_xx_ == __x_x_x_x__xxxxx_x_xx_xx.Weekly)
				{
					intervalUnitLabel.Text = ______x____xx_x_x__xx_xx(Decode("", "áë\u0018)$\u000Bßóß\u009E"),0,false);
					row++;
					table.Add(weekdaysLabel, 0, row, 1, 1, false, false, Xwt.WidgetPlacement.End, Xwt.WidgetPlacement.Fill);
					table.Add(weekdaysBox, 1, row, 1, 1, false, false, Xwt.WidgetPlacement.Fill, Xwt.WidgetPlacement.Fill);
					height += ExtraRowHeight;
				}
				else if (recurrence._xxxx_xx__x___x__xx_xx_ == __x_x_x_x__xxxxx_x_xx_xx.Monthly)
				{
					intervalUnitLabel.Text = ______x____xx_x_x__xx_xx(Decode("ã×¨©¿³\u008F\u008DÁ¤\u0098fyahDFLS\u0013\t$<-\u0008\u0014", ""),0,false);
					row++;
					table.Add(monthlyLabel, 0, row, 1, 1, false, false, Xwt.WidgetPlacement.End, Xwt.WidgetPlacement.Fill);
					table.Add(monthlyBox, 1, row, 1, 1, false, false, Xwt.WidgetPlacement.Fill, Xwt.WidgetPlacement.Fill);
					height += ExtraRowHeight;
				}
				else if (recurrence._xxxx_xx__x___x__xx_xx_ == __x_x_x_x__xxxxx_x_xx_xx.Yearly)
				{
					intervalUnitLabel.Text = ______x____xx_x_x__xx_xx(Decode("", "\u0018ç\u0006Î<h"),0,false);
				}
				row++;
				table.Add(startLabel, 0, row, 1, 1, false, false, Xwt.WidgetPlacement.End, Xwt.WidgetPlacement.Fill);
				table.Add(startDatePicker, 1, row, 1, 1, false, false, Xwt.WidgetPlacement.Fill, Xwt.WidgetPlacement.Fill);
				row++;
				table.Add(endLabel, 0, row, 1, 1, false, false, Xwt.WidgetPlacement.End, Xwt.WidgetPlacement.Start);
				table.Add(endBox, 1, row, 1, 1, false, false, Xwt.WidgetPlacement.Fill, Xwt.WidgetPlacement.Fill);
			}
			row++;
			table.Add(summaryLabel, 0, row, 1, 1, false, false, Xwt.WidgetPlacement.End, Xwt.WidgetPlacement.Fill);
			table.Add(summaryText, 1, row, 1, 1, false, false, Xwt.WidgetPlacement.Fill, Xwt.WidgetPlacement.Fill);
			occurrencesEntry.Sensitive = recurrence.________xxxx__xx_x_xx__x == _xxxx_____x__xxxxxxxx_x.AfterOccurrences;
			endDatePicker.Sensitive = recurrence.________xxxx__xx_x_xx__x == _xxxx_____x__xxxxxxxx_x.OnDate;
			Height = WelreLio.Common.ClientInfo.IsWindows ? height - HeightReduction : height;
			if (Visible)
                _xx_xx_x_x_x_xx__x__xx (Screen);
		}
		void ReadRecurrence()
		{
			if (!isInitialized) return;
			recurrence = new _x____xxxx_x_x_xx_xx___x();
			recurrence._xxxx_xx__x___x__xx_xx_ = (__x_x_x_x__xxxxx_x_xx_xx)repeatComboBox.SelectedItem;
			recurrence.__xxx__x__xxx_x__x___xx = (int)intervalComboBox.SelectedItem;
			if (endGroup.ActiveRadioButton != null)
			recurrence.________xxxx__xx_x_xx__x = (_xxxx_____x__xxxxxxxx_x)endGroup.ActiveRadioButton.Tag;
			else
			recurrence.________xxxx__xx_x_xx__x = _xxxx_____x__xxxxxxxx_x.Never
			;
			if (recurrence.________xxxx__xx_x_xx__x == _xxxx_____x__xxxxxxxx_x.AfterOccurrences)
			{
				int occurrences;
				if (int.TryParse(occurrencesEntry.Text, out occurrences))
				{
					occurrences = occurrences<1?1: occurrences;
					recurrence.__xx_x____xxx_x__ = occurrences;
				}
				else
				{
					occurrencesEntry.Text = recurrence.__xx_x____xxx_x__.ToString ();
				}
			}
			else if (recurrence.________xxxx__xx_x_xx__x == _xxxx_____x__xxxxxxxx_x.OnDate)
			{
				var target = recurrence;
				var endDate = endDatePicker._x___x_x_xxxxxx_xx_x_x__;
				endDate = endDate.ToUniversalTime();
				endDate = endDate.AddDays(1);
				target._xx_x__xx______x_x___x__ = (endDate.AddSeconds(-1));
			}
			recurrence._x_xxxx_x__xx_x_xxxx_xx=(__x__xxx__xx__xxxx__xx)monthlyGroup.ActiveRadioButton.Tag;
			recurrence._xxxx_xxx_xxxxx_x__x__x_=startDatePicker._x___x_x_xxxxxx_xx_x_x__;
			if (recurrence._xxxx_xx__x___x__xx_xx_==__x_x_x_x__xxxxx_x_xx_xx.Weekly)
			{
				foreach (var keyWithValue in dayCheckBoxes)
				{
					if (keyWithValue.Value.State== Xwt.CheckBoxState.On)
					recurrence._x__xx_x_x_xx__x__x_x_x.Add (keyWithValue.Key);
				}
			}
			if (recurrence._xxxx_xx__x___x__xx_xx_ == __x_x_x_x__xxxxx_x_xx_xx.Monthly 
				&& recurrence._x_xxxx_x__xx_x_xxxx_xx == __x__xxx__xx__xxxx__xx.WeekdayOfMonth)
			{
				var startDate = startDatePicker._x___x_x_xxxxxx_xx_x_x__;
				int weekOfMonth = (startDate.Day-1)/7 + 1;
				if (weekOfMonth==5)
					weekOfMonth = -1;
				recurrence.____x__x_xx_xxx____x___ = weekOfMonth;
				recurrence._x__xx_x_x_xx__x__x_x_x.Add(startDate.DayOfWeek);
			}
			summaryText.Text = recurrence.________xx__x__xxxxx___x(startDatePicker._x___x_x_xxxxxx_xx_x_x__);
        }
		void LoadRecurrence()
		{
            startDatePicker._x___x_x_xxxxxx_xx_x_x__ = recurrence._xxxx_xxx_xxxxx_x__x__x_;
            repeatComboBox.SelectedItem = recurrence._xxxx_xx__x___x__xx_xx_;
			intervalComboBox.SelectedItem = recurrence.__xxx__x__xxx_x__x___xx;
			endNeverRadio.Active = recurrence.________xxxx__xx_x_xx__x == _xxxx_____x__xxxxxxxx_x.Never;
			endAfterRadio.Active = recurrence.________xxxx__xx_x_xx__x == _xxxx_____x__xxxxxxxx_x.AfterOccurrences;
			endOnDateRadio.Active = recurrence.________xxxx__xx_x_xx__x == _xxxx_____x__xxxxxxxx_x.OnDate;
			if (endAfterRadio.Active)
			{
				occurrencesEntry.Text = recurrence.__xx_x____xxx_x__.ToString ();
			}
			else
			{
				occurrencesEntry.Text = 5.ToString ();
			}
			if (endOnDateRadio.Active)
			{
				endDatePicker._x___x_x_xxxxxx_xx_x_x__ = recurrence._xx_x__xx______x_x___x__.Value.ToLocalTime();
			}
			else
			{
				endDatePicker._x___x_x_xxxxxx_xx_x_x__ = recurrence._xxxx_xxx_xxxxx_x__x__x_;
			}
			weekdayOfMonthRadio.Active = recurrence._x_xxxx_x__xx_x_xxxx_xx == __x__xxx__xx__xxxx__xx.WeekdayOfMonth;
			dayOfMonthRadio.Active = recurrence._x_xxxx_x__xx_x_xxxx_xx == __x__xxx__xx__xxxx__xx.DayOfMonth;
			if (recurrence._x__xx_x_x_xx__x__x_x_x.Count == 0)
				recurrence._x__xx_x_x_xx__x__x_x_x.Add(recurrence._xxxx_xxx_xxxxx_x__x__x_.DayOfWeek);
			foreach (var entry in dayCheckBoxes)
			{
				entry.Value.State = recurrence._x__xx_x_x_xx__x__x_x_x.Contains(entry.Key) ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
			}
		}
		public void _x__x___xx______xxx__x()
		{
			isCancelled = true;
		}
	    public override IEnumerable<Xwt.Rectangle> _xx____xx___xxxx_xxx___x
	    {
		    get
		    {
			    if (startDatePicker._x_xx_xxx_xx_xx____x_x_x != null)
				    yield return startDatePicker._x_xx_xxx_xx_xx____x_x_x.Value;
			    if (endDatePicker._x_xx_xxx_xx_xx____x_x_x != null)
				    yield return endDatePicker._x_xx_xxx_xx_xx____x_x_x.Value;
		    }
	    }

	    protected override void Dispose(bool disposing)
	    {
		    if (!isCancelled)
                onClosed(recurrence);
		    base.Dispose(disposing);
	    }

	    public override bool _x_____x____xxxxxxxx__ => !repeatComboBox.IsDropDownOpen && !intervalComboBox.IsDropDownOpen;
	}
}
