/*
 * Shows a popup window for editing a recurring TimeExpression, covering the repeat type, interval,
 * weekdays or monthly pattern, start date and end condition. The constructor builds every widget
 * once, loads the given expression into them and only then turns on updates. Widgets that change a
 * value call UpdateExpression, which builds a new TimeExpression from the widget state and
 * refreshes the summary text. Widgets that change which rows apply call UpdateLayout, which
 * rebuilds the table rows and resizes the window. When the window is disposed, the last built
 * expression goes to the caller's callback unless Cancel ran first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;
using Xwt.Drawing;

using WelreLio.Core;
using WelreLio.Core.Scheduling;
using WelreLio.Core.Scheduling.Expressions;

namespace WelreLio.Search.Dialogs {
	public class TimeExpressionDlg:PopupWindow,CancellableDialog {
		const int DialogWidth=370;
		const int DialogHeight=225;
		const int CompactHeight=95;
		const int RowHeight=25;
		const int Spacing=5;
		/// <summary>
		/// Subtracted from the computed height on Mac only.
		/// </summary>
		const int PlatformHeightOffset=20;

		/// <summary>
		/// Stays false while widgets are built and loaded, so change events fired during that phase
		/// make UpdateLayout and UpdateExpression return at once instead of reading half-set
		/// widgets.
		/// </summary>
		bool initialized;
		Table layoutTable;
		Label repeatLabel;
		Label everyLabel;
		Label startsLabel;
		Label endsLabel;
		Label onDaysLabel;
		Label monthlyByLabel;
		Label summaryCaptionLabel;
		DatePicker startDatePicker;
		Label summaryLabel;
		ComboBox recurrenceCombo;
		ComboBox intervalCombo;
		Label intervalUnitLabel;
		Xwt.HBox intervalBox;
		Xwt.RadioButtonGroup endGroup;
		RadioButton neverRadio;
		RadioButton afterRadio;
		RadioButton onDateRadio;
		TextEntry occurrencesEntry;
		DatePicker endDatePicker;
		Xwt.VBox endBox;
		Xwt.HBox daysBox;
		Xwt.HBox monthlyBox;
		Xwt.RadioButtonGroup monthlyGroup;
		RadioButton byDayOfMonthRadio;
		RadioButton byWeekdayRadio;
		bool cancelled;
		/// <summary>
		/// Callback that receives the edited expression on dispose; it is skipped when the dialog
		/// was cancelled.
		/// </summary>
		Action<TimeExpression> onClosed;
		TimeExpression expression;
		List<Widget> ownedWidgets=new List<Widget>();
		/// <summary>
		/// Maps each weekday to its check box, so weekday state can be read and written by
		/// DayOfWeek instead of by widget.
		/// </summary>
		Dictionary<DayOfWeek,CheckBox> dayChecks=new Dictionary<DayOfWeek,CheckBox>();

		public TimeExpressionDlg(Widget parent,TimeExpression timeExpression,Action<TimeExpression> closed)
			:base(parent) {
			// The order matters: the widgets must exist before LoadExpression writes to them, and
			// initialized must be set before UpdateLayout, or that call would return without
			// building any rows.
			expression=timeExpression;
			onClosed=closed;
			BuildLayout();
			LoadExpression();
			initialized=true;
			UpdateLayout();
		}
		void BuildLayout() {
			base.Width=DialogWidth;
			base.Height=DialogHeight;
			base.Padding=0;
			layoutTable=new Table {
				Margin=10
			};
			ownedWidgets.Add(layoutTable);
			VBox contentBox=new VBox {
				Margin=10
			};
			contentBox.PackStart(layoutTable);
			Content=contentBox;
			repeatLabel=new AppLabel(Localizer.GetText(Decode("OKDU[W+)}\u0008\u0004\u000B\u001A\u0004\u000Fáåñü\u008EõËÅÙ¢¾¢",""),0,false)+Decode("q","}Öî\u0008OøláÃ"));
			repeatLabel.Font=repeatLabel.Font.WithWeight(FontWeight.Bold);
			recurrenceCombo=new AppComboBox();
				recurrenceCombo.Items.Add(RecurrenceType.None,Localizer.GetText(Decode("ÚüñÆÆØÖÚè\u009F±¸\u0097\u009B\u0082\u0092\u0090eh:UG_UE",""),0,false));
				recurrenceCombo.Items.Add(RecurrenceType.Daily,Localizer.GetText(Decode("'\u0013ìíãÿóÁ\u0085àÜ£²¼§¹\u008D\u0089\u0094ÖDfgye",""),0,false));
				recurrenceCombo.Items.Add(RecurrenceType.Weekly,Localizer.GetText(Decode(":\u001C\u0011ææøöú\u0088ÿÑØ·»¢²°\u0086\u0089Ý\u00ADgl{{g",""),0,false));
				recurrenceCombo.Items.Add(RecurrenceType.Monthly,Localizer.GetText(Decode("OKDU[W+)}\u0008\u0004\u000B\u001A\u0004\u000Fáåñü\u008EêÁÛÈ«¦¨",""),0,false));
				recurrenceCombo.Items.Add(RecurrenceType.Yearly,Localizer.GetText(Decode("/ëäõû÷ËÉ\u009Dè¤«º¤¯\u0081\u0085\u0091\u009C/QjwoHR",""),0,false));
				recurrenceCombo.SelectionChanged+=OnLayoutChanged;
			everyLabel=new AppLabel(Localizer.GetText(Decode("","ó#\u0012õ[¦"),0,false)+Decode("X","H H±Â\u0010Ä¨5\u0087$"));
			everyLabel.Font=everyLabel.Font.WithWeight(FontWeight.Bold);
			intervalCombo=new AppComboBox();
			intervalCombo.SelectionChanged+=OnValueChanged;
				// Fills the interval choices with the integers 1 to 30; UpdateExpression casts the
				// selected item back to int.
				Enumerable.Range(1,30).Select(count=>count).ToList().ForEach(count=>intervalCombo.Items.Add(count));
			intervalUnitLabel=new AppLabel();
			intervalBox=new HBox();
			intervalBox.PackStart(intervalCombo);
			intervalBox.PackStart(intervalUnitLabel);
			onDaysLabel=new AppLabel(Localizer.GetText(Decode("","ÇCÅ\u0092ä\u0014°S,"),0,false)+Decode("P","U¼¤³|"));
			onDaysLabel.Font=onDaysLabel.Font.WithWeight(FontWeight.Bold);
			CheckBox sundayCheck=new AppCheckBox(Localizer.GetText(Decode("","~=M#²"),0,false));
			sundayCheck.Toggled+=OnDayToggled;
			dayChecks.Add(DayOfWeek.Sunday,sundayCheck);
			CheckBox mondayCheck=new AppCheckBox(Localizer.GetText(Decode("\u0016 =22\u000C\u0002\u0016TÓíìãïÖÎÜÚ¥é\u0088¼®\u0090\u009E½\u009DtskgQLDUYF","¯MiÛ±@w"),0,false));
			mondayCheck.Toggled+=OnDayToggled;
			dayChecks.Add(DayOfWeek.Monday,mondayCheck);
			CheckBox tuesdayCheck=new AppCheckBox(Localizer.GetText(Decode("_{tEKG[Ym\u00184;*\u0014\u001F\u0011\u0015áì¾Ñ÷×ßÇö¤¼»³¯°\u009E\u0097\u008Aeiv",""),0,false));
			tuesdayCheck.Toggled+=OnDayToggled;
			dayChecks.Add(DayOfWeek.Tuesday,tuesdayCheck);
			CheckBox wednesdayCheck=new AppCheckBox(Localizer.GetText(Decode("¡\u0095in~pNB\0gY ?#*:\u0008\u000E\u0011UÄàâäêéÉÇÎ¤º\u0098³¹\u008A\u008E\u0081\u009D`q","z>\u0094¨½"),0,false));
			wednesdayCheck.Toggled+=OnDayToggled;
			dayChecks.Add(DayOfWeek.Wednesday,wednesdayCheck);
			CheckBox thursdayCheck=new AppCheckBox(Localizer.GetText(Decode("üÆÛØ¨¢¼¼Îµ\u008B\u0096\u0089vywwCB\0sU19%\u0014:\u0012\u0019\u0011\tÖáååíÁÍÊ","ìô;\u008B5øÏ&"),0,false));
			thursdayCheck.Toggled+=OnDayToggled;
			dayChecks.Add(DayOfWeek.Thursday,thursdayCheck);
			CheckBox fridayCheck=new AppCheckBox(Localizer.GetText(Decode("","Y?wø½M"),0,false));
			fridayCheck.Toggled+=OnDayToggled;
			dayChecks.Add(DayOfWeek.Friday,fridayCheck);
			CheckBox saturdayCheck=new AppCheckBox(Localizer.GetText(Decode("","«\u007Fwý"),0,false));
			saturdayCheck.Toggled+=OnDayToggled;
			dayChecks.Add(DayOfWeek.Saturday,saturdayCheck);
			daysBox=new HBox();
			daysBox.PackStart(sundayCheck);
			daysBox.PackStart(mondayCheck);
			daysBox.PackStart(tuesdayCheck);
			daysBox.PackStart(wednesdayCheck);
			daysBox.PackStart(thursdayCheck);
			daysBox.PackStart(fridayCheck);
			daysBox.PackStart(saturdayCheck);
			monthlyByLabel=new AppLabel(Localizer.GetText(Decode("",""),0,false)+Decode(".","\u0002p~#5×ý\u0097dV"));
			monthlyByLabel.Font=monthlyByLabel.Font.WithWeight(FontWeight.Bold);
			monthlyGroup=new RadioButtonGroup();
			monthlyGroup.ActiveRadioButtonChanged+=OnValueChanged;
			byDayOfMonthRadio=new AppRadioButton { Label=Localizer.GetText(Decode("\u008D\u0089\u008A\u008B\u0099\u0095jn<KED[GN&$2=q\"\u000C\r4äÄÿùêÍ",""),0,false), Group=monthlyGroup, Tag=MonthlyRepeat.ByDayOfMonth };
			byWeekdayRadio=new AppRadioButton { Label=Localizer.GetText(Decode("\u000E\u0008\u0005\n\u001A\u0014êî¼ËÅÄÛÇÎ¦¤²½ñ¢\u008C\u008D´e]t}t","íF\u009A\u008B"),0,false), Group=monthlyGroup, Tag=MonthlyRepeat.ByWeekday };
			monthlyBox=new HBox();
			monthlyBox.PackStart(byDayOfMonthRadio);
			monthlyBox.PackStart(byWeekdayRadio);
			startsLabel=new AppLabel(Localizer.GetText(Decode("NHEJZT*.|\u000B\u0005\u0004\u001B\u0007\u000Eæäòý±õÙÕÉ¶º\u009F¹","\u0087ª\u0018ÏªÝ"),0,false)+Decode("t",""));
			startsLabel.Font=startsLabel.Font.WithWeight(FontWeight.Bold);
			// MaxDays of 36500 lets the picker reach about a hundred years of days.
			startDatePicker=new DatePicker { MaxDays=36500, WidthRequest=100 };
			startDatePicker.DateChanged+=OnValueChanged;
			endsLabel=new AppLabel(Localizer.GetText(Decode("","<¢¦÷Ù/"),0,false)+Decode("|",""));
			endsLabel.Font=endsLabel.Font.WithWeight(FontWeight.Bold);
			endGroup=new RadioButtonGroup();
			endGroup.ActiveRadioButtonChanged+=OnLayoutChanged;
			neverRadio=new AppRadioButton { Label=Localizer.GetText(Decode("&\u0010íââüòÆ\u0084ãÝÜ³¿¦¾\u008C\u008A\u0095Ù°c{qi","4&°g¢ÐË\u0013¨3"),0,false), Group=endGroup, Tag=EndType.Never };
			afterRadio=new AppRadioButton { Label=Localizer.GetText(Decode("Z|qFFXVZh\u001F18\u0017\u001B\u0002\u0012\u0010æé½ÛÇÜÊÄ",""),0,false), Group=endGroup, Tag=EndType.AfterOccurrences };
			onDateRadio=new AppRadioButton { Label=Localizer.GetText(Decode(")íæ÷õÉÉË\u009Bî¦©¤ª\u00AD\u0083\u0083\u0097\u009E-E\u007FZjRY[U",""),0,false), Group=endGroup, Tag=EndType.OnDate };
			occurrencesEntry=new AppTextEntry() { WidthRequest=30 };
			occurrencesEntry.Changed+=OnValueChanged;
			endDatePicker=new DatePicker { MaxDays=36500 };
			endDatePicker.DateChanged+=OnValueChanged;
			endBox=new VBox();
			HBox afterBox=new HBox();
			HBox onDateBox=new HBox();
			afterBox.PackStart(afterRadio);
			afterBox.PackStart(occurrencesEntry);
			afterBox.PackStart(new AppLabel(Localizer.GetText(Decode("£\u0097khxrLL\u001Ee[&9!(\u0004\u0006\u000C\u0013SËèñìÒÕËÛß¦¹",""),0,false)));
			onDateBox.PackStart(onDateRadio);
			onDateBox.PackStart(endDatePicker);
			endBox.PackStart(neverRadio);
			endBox.PackStart(afterBox);
			endBox.PackStart(onDateBox);
			summaryCaptionLabel=new AppLabel(Localizer.GetText(Decode("Z|qFFXVZh\u001F18\u0017\u001B\u0002\u0012\u0010æé½ÉÔÅÂ×Ï½","\u0094\u009BÂ\u001BPÎØqû\u00ADAñ"),0,false)+Decode("h","É©\u0095I\u000B"));
			summaryCaptionLabel.Font=summaryCaptionLabel.Font.WithWeight(FontWeight.Bold);
			summaryLabel=new AppLabel() { Wrap=Xwt.WrapMode.Word };
			summaryLabel.Font=summaryLabel.Font.WithWeight(FontWeight.Bold);
			Shown+=OnShown;
				neverRadio.Active=true;
				afterRadio.Active=true;
				byDayOfMonthRadio.Active=true;
				byWeekdayRadio.Active=true;
			}
		/// <summary>
		/// Rebuilds a string by XOR-ing each char with (seed + index*7) % 255, where seed is the
		/// char sum of the key's first four chars, so the key must have at least four chars.
		/// </summary>
		static string Decode(string text,string  key) {
			char seed=(char)(key[0]+ key[1]+ key[2]+ key[3]);
			char[] chars=text.ToCharArray();
			for(int index=0;index<chars.Length;index++) chars[index]=(char)(chars[index]^((seed+index*7)%255));
			return new string(chars);
			}
		void OnShown(object sender,EventArgs e) {
			// Sets the keyboard tab order once the window is shown, running from the repeat type
			// through the weekdays and monthly options to the start and end controls.
			Controls.TabOrder.Set(new Widget[] { recurrenceCombo,intervalCombo,dayChecks[System.DayOfWeek.Sunday],dayChecks[System.DayOfWeek.Monday],dayChecks[System.DayOfWeek.Tuesday],dayChecks[System.DayOfWeek.Wednesday],dayChecks[System.DayOfWeek.Thursday],dayChecks[System.DayOfWeek.Friday],dayChecks[System.DayOfWeek.Saturday],byDayOfMonthRadio,byWeekdayRadio,startDatePicker,neverRadio,afterRadio,occurrencesEntry,onDateRadio,endDatePicker });
			}
		void OnDayToggled(object sender,EventArgs e) {
			bool anyChecked=false;
			foreach(KeyValuePair<DayOfWeek,CheckBox> dayCheck in dayChecks) anyChecked=anyChecked||dayCheck.Value.State==Xwt.CheckBoxState.On;
			// Un-checking the last checked day turns that box back on, so a weekly schedule always
			// keeps at least one weekday.
			if(!anyChecked) (sender as Xwt.CheckBox).State=Xwt.CheckBoxState.On;
			UpdateExpression();
			}
		void OnValueChanged(object sender,EventArgs e) {
			UpdateExpression();
			}
		void OnLayoutChanged(object sender,EventArgs e) {
			UpdateLayout();
			}
		/// <summary>
		/// Rebuilds the table from scratch each time: the repeat row and summary row are always
		/// added, and the other rows only when the repeat type needs them.
		/// </summary>
		void UpdateLayout() {
			if(!initialized) return;
			// Runs first so the row choices below read the current repeat type and end type, not
			// the stale ones.
			UpdateExpression();
			layoutTable.Clear();
			int height=DialogHeight;
			int row=0;
			layoutTable.Add(repeatLabel,0,row,1,1,false,false,WidgetPlacement.End,WidgetPlacement.Fill);
			layoutTable.Add(recurrenceCombo,1,row);
			// With no recurrence the window shrinks to CompactHeight (95) and shows only the
			// repeat and summary rows.
			if(expression.Recurrence==RecurrenceType.None) height=CompactHeight; else {
				row++;
				layoutTable.Add(everyLabel,0,row,1,1,false,false,WidgetPlacement.End,WidgetPlacement.Fill);
				layoutTable.Add(intervalBox,1,row);
				if(expression.Recurrence==RecurrenceType.Daily) intervalUnitLabel.Text=Localizer.GetText(Decode("","\u0087´^,ÏjDYø\u001B¢%\u00A0"),0,false); 
				else if(expression.Recurrence==RecurrenceType.Weekly) {
					intervalUnitLabel.Text=Localizer.GetText(Decode("ÀòÏÌÜÞÐ\u00A0â\u0081¿\u0082\u009D\u009D\u0084\u0098kov4vMJ]N",""),0,false);
					row++;
					layoutTable.Add(onDaysLabel,0,row,1,1,false,false,WidgetPlacement.End,WidgetPlacement.Fill);
					layoutTable.Add(daysBox,1,row);
					// Weekly adds a weekday row, so the height becomes 225 + 25 = 250; Monthly
					// does the same for its row of monthly options.
					height+=RowHeight;
				} else if(expression.Recurrence==RecurrenceType.Monthly) {
					intervalUnitLabel.Text=Localizer.GetText(Decode("V`}rrLBV\u0014\u0013-,#/\u0016\u000E\u001C\u001Aå©Ãúò×ÂÂ","FÝonOo&"),0,false);
					row++;
					layoutTable.Add(monthlyByLabel,0,row,1,1,false,false,WidgetPlacement.End,WidgetPlacement.Fill);
					layoutTable.Add(monthlyBox,1,row);
					height+=RowHeight;
					}
					else if(expression.Recurrence==RecurrenceType.Yearly){
					intervalUnitLabel.Text=Localizer.GetText(Decode("\u007F[T%+';9M8\u0014\u001B\nôÿñõÁÌ\u009EîÛ¤¾\u00A0","~Ñ»\u001F>xzIP"),0,false);
				}
				row++;
				layoutTable.Add(startsLabel,0,row,1,1,false,false,WidgetPlacement.End,WidgetPlacement.Fill);
				layoutTable.Add(startDatePicker,1,row);
				row++;
				layoutTable.Add(endsLabel,0,row,1,1,false,false,WidgetPlacement.End,WidgetPlacement.Start);
				layoutTable.Add(endBox,1,row);
			}
			row++;
			layoutTable.Add(summaryCaptionLabel,0,row,1,1,false,false,WidgetPlacement.End,WidgetPlacement.Fill);
			layoutTable.Add(summaryLabel,1,row);
			// Only the input that belongs to the chosen end option stays enabled.
			occurrencesEntry.Sensitive=expression.EndType==EndType.AfterOccurrences;
			endDatePicker.Sensitive=expression.EndType==EndType.OnDate;
			// For example, a weekly layout of 250 becomes 230 on Mac.
			base.Height=Platform.IsMac ? height-PlatformHeightOffset:height;
			// Refits the window to the screen only while it is visible, because a hidden window
			// has no placement to adjust.
			if(Visible) FitToScreen(Screen);
			}
		void UpdateExpression() {
			if(!initialized) return;
			// Each call builds a new TimeExpression instead of changing the old one, so fields
			// left unset here keep the type's defaults. With no end radio active, the end type
			// falls back to Never.
			expression=new TimeExpression() {
				Recurrence=(RecurrenceType)recurrenceCombo.SelectedItem,
				Interval=(int)intervalCombo.SelectedItem,
				EndType=endGroup.ActiveRadioButton==null ? EndType.Never : (EndType)endGroup.ActiveRadioButton.Tag};
			if(expression.EndType==EndType.AfterOccurrences) {
				int occurrences;
				if(int.TryParse(occurrencesEntry.Text,out occurrences)) {
					// Numbers below 1 are raised to 1, so "0" or "-3" give one occurrence.
					occurrences=occurrences<1 ? 1:occurrences;
					expression.Occurrences=occurrences;
				} else {
					// When the text is not a number, the new expression's Occurrences value is
					// written back into the entry.
					occurrencesEntry.Text=expression.Occurrences.ToString();
				}
			} else if(expression.EndType==EndType.OnDate) {
				// The end date is taken in UTC and set to one second before the next day starts,
				// so the whole chosen day counts.
				DateTime endDate=endDatePicker.Date;
				endDate=endDate.ToUniversalTime();
				endDate=endDate.AddDays(1);
				expression.EndDate=endDate.AddSeconds(-1);
			}
			expression.MonthlyBy=(MonthlyRepeat)monthlyGroup.ActiveRadioButton.Tag;
			expression.StartDate=startDatePicker.Date;
			// Weekdays are copied only for Weekly; the other repeat types leave the list empty
			// unless the monthly-by-weekday case below adds one.
			if(expression.Recurrence==RecurrenceType.Weekly) {
				foreach(KeyValuePair<DayOfWeek,CheckBox> dayCheck in dayChecks) {
					if(dayCheck.Value.State==CheckBoxState.On) expression.DaysOfWeek.Add(dayCheck.Key);
				}
			}
			if(expression.Recurrence==RecurrenceType.Monthly && expression.MonthlyBy==MonthlyRepeat.ByWeekday) {
				DateTime startDate=startDatePicker.Date;
				// Gets the week of the month from the start day: day 15 gives (15-1)/7+1 = 3, and
				// day 29 gives 5.
				int weekOfMonth=(startDate.Day-1)/7+1;
				// A fifth week is stored as -1; the start date's weekday is then added as the
				// single day to repeat on.
				if(weekOfMonth==5) weekOfMonth=-1;
				expression.WeekOfMonth=weekOfMonth;
				expression.DaysOfWeek.Add(startDatePicker.Date.DayOfWeek);
			}
			// The summary text is rebuilt on every change, using the start date the picker shows.
			summaryLabel.Text=expression.Describe(startDatePicker.Date);
			}
		void LoadExpression() {
			startDatePicker.Date=expression.StartDate;
			recurrenceCombo.SelectedItem=expression.Recurrence;
			intervalCombo.SelectedItem=expression.Interval;
			neverRadio.Active=expression.EndType==EndType.Never;
			afterRadio.Active=expression.EndType==EndType.AfterOccurrences;
			onDateRadio.Active=expression.EndType==EndType.OnDate;
			// The entry shows the stored count only for an after-occurrences end; otherwise it is
			// filled with 5.
			if(afterRadio.Active) occurrencesEntry.Text=expression.Occurrences.ToString(); else occurrencesEntry.Text=5.ToString();
			// The end date is stored in UTC and shown in local time; with no date end, the picker
			// starts at the start date.
			if(onDateRadio.Active) endDatePicker.Date=expression.EndDate.Value.ToLocalTime(); else endDatePicker.Date=expression.StartDate;
			byWeekdayRadio.Active=expression.MonthlyBy==MonthlyRepeat.ByWeekday;
			byDayOfMonthRadio.Active=expression.MonthlyBy==MonthlyRepeat.ByDayOfMonth;
			// An empty weekday list gets the start date's weekday, so the weekday boxes never all
			// start unchecked.
			if(expression.DaysOfWeek.Count==0) expression.DaysOfWeek.Add(expression.StartDate.DayOfWeek);
			foreach(KeyValuePair<DayOfWeek,CheckBox> dayCheck in dayChecks) dayCheck.Value.State=expression.DaysOfWeek.Contains(dayCheck.Key) ? Xwt.CheckBoxState.On:Xwt.CheckBoxState.Off;
		}
		/// <summary>
		/// Only sets a flag; the dialog still closes through Dispose, which then skips the
		/// callback.
		/// </summary>
		public void Cancel() {
			cancelled=true;
			}
		/// <summary>
		/// Yields the bounds of any date-picker popup that is open, one for each picker that has
		/// one.
		/// </summary>
		public override IEnumerable<Rectangle> OpenPopupBounds {
			get {
				if(startDatePicker.PopupBounds !=null) yield return startDatePicker.PopupBounds.Value;
				if(endDatePicker.PopupBounds !=null) yield return endDatePicker.PopupBounds.Value;
				}
			}
		protected override void Dispose(bool disposing) {
			// The callback runs on every dispose that was not cancelled and receives the last
			// expression UpdateExpression built.
			if(!cancelled)onClosed(expression);
			base.Dispose(disposing);
			}
		public override bool CanAutoClose {
			// The popup may close on its own only while neither drop-down list is open.
			get {return !recurrenceCombo.IsDropDownOpen && !intervalCombo.IsDropDownOpen;}
			}
		}
	}
