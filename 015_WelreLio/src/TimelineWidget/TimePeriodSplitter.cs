/*
 * Builds the popup content that picks how the timeline is split: one radio button for no split,
 * three for hours, days and months, and two date pickers with a calendar button that are shown
 * only when a split is chosen. The constructor lays out the widgets, picks the starting radio from
 * the given split and hooks every change (radio or picker) to OnSelectTime with the current range
 * and split. The split field is shared by those handlers, so it is set before they are attached.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ValviDex;
using ValviDex.Widgets.TimeBar;
using WelreLio.Util;
using Xwt;
using Xwt.Drawing;
using Xwt.Accessibility;

namespace WelreLio.TimelineWidget
{
	public partial class TimePeriodSplitter : VBox
	{
		partial class RadioGroupFilter : TimeFilter
		{
			/// <summary>
			/// Callback signature for a chosen range and split; the "all" choice passes
			/// DateTime.MinValue for both ends.
			/// </summary>
			public delegate void SelectTime(DateTime start, DateTime end, SplitPeriod split);

			/// <summary>
			/// Builds and packs the widgets, applies the initial range and split, then attaches
			/// handlers, so setting the starting values fires none of them.
			/// </summary>
			public RadioGroupFilter(Widget parent, Button closeButton, DateTime initstart, DateTime initend, SplitPeriod initSplit) : base(parent, false)
			{
				// Kept so that the popup can be positioned again relative to this button after its
				// content changes.
				CloseButton = closeButton;
				var RadioAll = new DailyGoalRadioButton(Localizer.GetText(Decode("óÍßÙÏ°å\u0093µ\u008C", "²LÞÃ6/h¢î"), 0, false));
				var RadioHours = new DailyGoalRadioButton(Localizer.GetText(Decode("bRN*>'t,\u0007\u000B\u001F\u001Bíîö", "f¬Æ·X&\n6÷6¦Ìu89U%Ñ8`®Ü"), 0, false));
				var RadioDays = new DailyGoalRadioButton(Localizer.GetText(Decode("¨gy\u007Fej\u000BoA_ <*2", "Cz4Id;óM#O´Ì­7î"), 0, false));
				var RadioMonth = new DailyGoalRadioButton(Localizer.GetText(Decode("ËÅ×ÁÇÈí\u008F§½±\u0092", "=¯Eð’tÆ³7n3Ðô¨Ô÷¤¢íÎã˜ç£°Û1B×n9EÙƒ"), 0, false));

				RadioButtonGroup group;
				// All four radios end up sharing the month button's group, which is the one whose
				// ActiveRadioButtonChanged event is used below.
				RadioHours.Group = group = RadioDays.Group = RadioMonth.Group;
				RadioAll.Group = group;
				ContentBox.PackStart(RadioAll);

				var SplitButtonsContainer = new HBox();
				var CalendarContainer = new TimeIconButton(Decode("¹\u009C\u009EAxpqq\u0008iQH)=?'p,\u0001\u0012\u001Däû¡ÔèÐßÝ×³é\u008F¶¨\u008A\u0085\u009FÖpii", "?[üVÆ\\ÞYâ"), null);
				SplitButtonsContainer.PackStart(RadioHours);
				SplitButtonsContainer.PackStart(RadioDays);
				SplitButtonsContainer.PackStart(RadioMonth);
				ContentBox.PackStart(SplitButtonsContainer);

				var today = DateTime.Today;

				StartTimePicker = new DateTimeControl() { WidthRequest = 75 };
				StartTimePicker.Value = today.AddMonths(-1);

				var PickersContainer = new HBox() {MarginLeft = 5.0 * 4, MarginRight = 5.0, MarginBottom = 5.0};
				PickersContainer.PackStart(StartTimePicker);
				PickersContainer.PackStart(new ThemedLabel(Localizer.GetText(Decode("", "\u0003nvy\u0014"), 0, false)));
				EndTimePicker = new DateTimeControl() { WidthRequest = 75 };
				EndTimePicker.Value = today + TimeSpan.FromDays(1);

				PickersContainer.PackStart(EndTimePicker);
				ContentBox.PackStart(PickersContainer);
				PickersContainer.PackStart(CalendarContainer);
				CalendarContainer.OnTimeIconClicked += (sender, args) =>
				{
					Menu SelectPeriodMenu = CalendarContainer.GetMenu();
					// Only on Mac, the button is forced to keep showing its menu while it is open
					// and is released when the menu closes.
					if (ValviDex.OS.IsMac)
					{
						CalendarContainer.ForceDisplayMenu = true;
						SelectPeriodMenu.Closed += delegate
						{
							CalendarContainer.ForceDisplayMenu = false;
						};
					}
				};
				switch (initSplit)
				{
					case SplitPeriod.Hours:
						RadioHours.Active = true;
						break;
					case SplitPeriod.Days:
						RadioDays.Active = true;
						break;
					case SplitPeriod.Months:
						RadioMonth.Active = true;
						break;
					case SplitPeriod.NONE:
					// Any value not listed falls back to the no-split radio and hides the pickers.
					default:
						RadioAll.Active = true;
						PickersContainer.Visible = false;
						break;
				}

				if (initSplit != SplitPeriod.NONE)
				{
					StartTimePicker.Value = initstart;
					EndTimePicker.Value = initend;
				}

				split = initSplit;
				// Maps the active radio back to a split value, shows the pickers for a real split
				// or hides them for "all", reports the new selection, then repositions the popup
				// against the close button.
				RadioAll.Group.ActiveRadioButtonChanged += delegate
				{
					if (RadioAll.Group.ActiveRadioButton == RadioHours)
					{
						split = SplitPeriod.Hours;
					}
					else if (RadioAll.Group.ActiveRadioButton == RadioDays)
					{
						split = SplitPeriod.Days;
					}
					else if (RadioAll.Group.ActiveRadioButton == RadioMonth)
					{
						split = SplitPeriod.Months;
					}
					else
					{
						split = SplitPeriod.NONE;
					}

					if (RadioAll.Group.ActiveRadioButton == RadioAll)
					{
						PickersContainer.Visible = false;
						OnSelectTime(DateTime.MinValue, DateTime.MinValue, split);
					}
					else
					{
						PickersContainer.Visible = true;
						OnSelectTime(StartTimePicker.Value, EndTimePicker.Value, split);
					}
					var buttonPosition = SingleUnitMonthYear.ConvertTobuttonForPoup(CloseButton);
					SetPositionPop(buttonPosition, Screen);
				};

				// Picker edits report the current range with whichever split was last chosen.
				StartTimePicker.OnValueChanged += delegate
				{
					OnSelectTime(StartTimePicker.Value, EndTimePicker.Value, split);
				};

				EndTimePicker.OnValueChanged += delegate
				{
					OnSelectTime(StartTimePicker.Value, EndTimePicker.Value, split);
				};
			}

			/// <summary>
			/// Yields zero, one or two rectangles, one for each picker whose popup rectangle
			/// currently has a value.
			/// </summary>
			public override IEnumerable<Rectangle> GetWidgetSafeArea
			{
				get
				{
					if (StartTimePicker.ButtonPopupRect.HasValue)
						yield return StartTimePicker.ButtonPopupRect.Value;

					if (EndTimePicker.ButtonPopupRect.HasValue)
						yield return EndTimePicker.ButtonPopupRect.Value;
				}
			}


			static String Decode(String s, string b)
			{
				// The key is the sum of the first four characters of b, truncated to a char, so b
				// must hold at least four characters or indexing throws.
				char k = (char) (b[0] + b[1] + b[2] + b[3]);
				char[] c = s.ToCharArray();
				for(int i=0; i<c.Length; i++)
				{
					// Each character is XORed with (k + 7·i) mod 255; for example with k = 10 the
					// character at i = 2 is XORed with 24.
					c[i] = (char)(c[i] ^ (k + i*7) % 255);
				}
				return new String(c);
			}
		}
	}
}
