/*
 * Implements the popup for choosing the timeline's time range. Four grouped radio buttons pick all
 * history, custom, last day or last year. A row of two date pickers holds the span and is shown
 * for every choice except all history. Each radio change or picker change calls
 * _xxxx___x_xx_____x_x_ with the from date, the to date and the current range. A radio change also
 * places the popup again next to the button it was opened from.
 */
using System;
using System.Collections.Generic;
using WelreLio.Core;

namespace WelreLio.Desktop {
	public partial class TimelinePanel : Xwt.VBox {
		private partial class TimeRangePopup : TimelinePanel.PopupWindow {
			public delegate void SelectTime(DateTime fromDate, DateTime toDate, TimelineSettings.TimeRange range);

			public TimeRangePopup(Xwt.Widget parent, Xwt.Button button, DateTime fromDate, DateTime toDate, TimelineSettings.TimeRange range) : base(parent, false) {
				// Kept so the popup can be repositioned against this button whenever the range
				// choice changes.
				_x_xxxxx__x_xx_xx_x_x = button;

				var allHistoryButton = new StyledRadioButton(Localizer.GetText(DecodeText("öÎÂÖ²³à\u0094°\u008F", "\u008Aks;\u009AsEL"), 0, false));
				var customButton = new StyledRadioButton(Localizer.GetText(DecodeText("", ""), 0, false));
				var lastDayButton = new StyledRadioButton(Localizer.GetText(DecodeText("", "ß]·OýÕ4¢$Ó"), 0, false));
				var lastYearButton = new StyledRadioButton(Localizer.GetText(DecodeText("¥\u009Bvbfo\u000ClFRP1", ""), 0, false));
				// Sharing one group makes the four buttons mutually exclusive. The group's change
				// event below is the one place where the selected range is read.
				customButton.Group = lastDayButton.Group = lastYearButton.Group = allHistoryButton.Group;
				ContentBox.PackStart(allHistoryButton);
				var menuButton = new ToolbarButton(DecodeText("", ""), null);
				var presetBox = new Xwt.HBox();
				presetBox.PackStart(customButton);
				presetBox.PackStart(lastDayButton);
				presetBox.PackStart(lastYearButton);

				ContentBox.PackStart(presetBox);
				var today = DateTime.Today;

				// The default span runs from one month before today to the day after today. It
				// stays in place when the popup opens on all history.
				_xxx________________x_x_ = new DatePicker() { WidthRequest = 75 };
				_xxx________________x_x_.Date = today.AddMonths(-1);
				var dateBox = new Xwt.HBox() { MarginLeft = 20, MarginRight = 5, MarginBottom = 5 };
				dateBox.PackStart(_xxx________________x_x_);
				dateBox.PackStart(new TextLabel(Localizer.GetText(DecodeText("", "6íÒdNìiÕ"), 0, false)));
				__xx__x_xxx_x__x____xx = new DatePicker() { WidthRequest = 75 };
				__xx__x_xxx_x__x____xx.Date = today + TimeSpan.FromDays(1);
				dateBox.PackStart(__xx__x_xxx_x__x____xx);
				ContentBox.PackStart(dateBox);
				// Packed after the row was added, so the menu button sits at the end of the date
				// row and is hidden along with it.
				dateBox.PackStart(menuButton);
				menuButton.Click += (sender, e) => {
					var menu = MenuHelper.ShowMenu(menuButton);

					// On Mac the button is held pressed while its menu is open and released when
					// the menu closes.
					if (PlatformInfo.IsMac) {
						menuButton.IsPressed = true;
						menu.Closed += (menuSender, menuArgs) => {
							menuButton.IsPressed = false;
						};
					}
				};

				switch (range) {
					case TimelineSettings.TimeRange.Custom: customButton.Active = true; break;
					case TimelineSettings.TimeRange.LastDay: lastDayButton.Active = true; break;
					case TimelineSettings.TimeRange.LastYear: lastYearButton.Active = true; break;
					// Any range not matched above, including AllHistory, selects the all-history
					// button and hides the date row.
					default:
						allHistoryButton.Active = true;
						dateBox.Visible = false;
						break;
				}

				// The passed dates replace the defaults only for a range other than AllHistory, so
				// all-history callers need not supply meaningful dates.
				if (range != TimelineSettings.TimeRange.AllHistory) {
					_xxx________________x_x_.Date = fromDate;
					__xx__x_xxx_x__x____xx.Date = toDate;
				}

				_x__xxxx___x___xxxx_x_x_ = range;

				allHistoryButton.Group.ActiveRadioButtonChanged += (sender, e) => {
					if (allHistoryButton.Group.ActiveRadioButton == customButton) _x__xxxx___x___xxxx_x_x_ = TimelineSettings.TimeRange.Custom;
					else if (allHistoryButton.Group.ActiveRadioButton == lastDayButton) _x__xxxx___x___xxxx_x_x_ = TimelineSettings.TimeRange.LastDay;
					else if (allHistoryButton.Group.ActiveRadioButton == lastYearButton) _x__xxxx___x___xxxx_x_x_ = TimelineSettings.TimeRange.LastYear;
					else _x__xxxx___x___xxxx_x_x_ = TimelineSettings.TimeRange.AllHistory;

					// All history reports DateTime.MinValue for both dates rather than the picker
					// values. The picker values are left untouched for a later switch back.
					if (allHistoryButton.Group.ActiveRadioButton == allHistoryButton) {
						dateBox.Visible = false;
						_xxxx___x_xx_____x_x_(DateTime.MinValue, DateTime.MinValue, _x__xxxx___x___xxxx_x_x_);
					}
					else {
						dateBox.Visible = true;
						_xxxx___x_xx_____x_x_(_xxx________________x_x_.Date, __xx__x_xxx_x__x____xx.Date, _x__xxxx___x___xxxx_x_x_);
					}

					// The date row may just have been shown or hidden, so the popup is placed
					// again relative to the button's current screen bounds.
					var buttonBounds = WidgetHelper.GetScreenBounds(_x_xxxxx__x_xx_xx_x_x);
					PositionRelativeTo(buttonBounds, Screen);
				};

				// A change in either picker reports both current dates together with the stored
				// range.
				_xxx________________x_x_.DateChanged += (sender, e) => _xxxx___x_xx_____x_x_(_xxx________________x_x_.Date, __xx__x_xxx_x__x____xx.Date, _x__xxxx___x___xxxx_x_x_);
				__xx__x_xxx_x__x____xx.DateChanged += (sender, e) => _xxxx___x_xx_____x_x_(_xxx________________x_x_.Date, __xx__x_xxx_x__x____xx.Date, _x__xxxx___x___xxxx_x_x_);
			}

			/// <summary>
			/// Yields zero, one or two rectangles, one for each date picker whose own popup is
			/// open. These are reported as bounds that this popup owns.
			/// </summary>
			public override IEnumerable<Xwt.Rectangle> OwnedPopupBounds {
				get {
					if (_xxx________________x_x_.PopupBounds.HasValue) yield return _xxx________________x_x_.PopupBounds.Value;
					if (__xx__x_xxx_x__x____xx.PopupBounds.HasValue) yield return __xx__x_xxx_x__x____xx.PopupBounds.Value;
				}
			}

			/// <summary>
			/// Uses the same scheme as the window state's decoder. The key is the sum of the seed's
			/// first four characters, and each character is XORed with (key + 7 × index) % 255.
			/// </summary>
			static string DecodeText(string encoded, string seed) {
				var key = (char)(seed[0] + seed[1] + seed[2] + seed[3]);
				var chars = encoded.ToCharArray();
				for (var i = 0; i < chars.Length; i++) {
					chars[i] = (char)(chars[i] ^ (key + i * 7) % 255);
				}

				return new(chars);
			}

		}
	}
}
