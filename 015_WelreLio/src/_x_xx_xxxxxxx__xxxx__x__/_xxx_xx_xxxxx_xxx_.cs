/*
 * Builds a popup for choosing a time filter: one radio group picks all time, last hour, last day
 * or last week, and a row below it holds start and end date pickers plus a menu button. The
 * constructor sets the first selection from its range argument and keeps the current mode in
 * ____x_x__xx_x_x_x_xx_x_. Changing the radio choice or either date passes start, end and mode to
 * _x_x_xxx_xx______x__x___. A radio change also shows or hides the date row and places the popup
 * again against the stored button.
 */
using System;
using System.Collections.Generic;
using Xwt;

namespace WelreLio._x_xx_xxxxxxx__xxxx__x__;

public partial class _xxxx_x_x_x___x_x_x____x : VBox
{
	private partial class _xxx_xx_xxxxx_xxx_ : _x____xxx_xx_xxxxx_x__x_
	{
		/// <summary>
		/// Callback shape that takes a start, an end and a range mode, the same three values the
		/// constructor's handlers pass on.
		/// </summary>
		public delegate void SelectTime(DateTime start, DateTime end, _xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.__x_xx_xx_x_____x_xx_x_ range);

		/// <summary>
		/// The button is stored so that, after a mode change, the popup can be placed again using
		/// that button's bounds.
		/// </summary>
		public _xxx_xx_xxxxx_xxx_(Widget parent, Button button, DateTime start, DateTime end,
		_xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.__x_xx_xx_x_____x_xx_x_ range) : base(parent, false)
		{
			_xx__xx__xxxxx_x_x_x__x = button;
			RadioButton allTimeButton = new __x_xx_x___x_x_x__xx_xx(_xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(DecodeString("", "ÎïÅøíýéÂÊý"), 0, false));
			// All four buttons share allTimeButton.Group, so turning one on turns the others off.
			RadioButton lastHourButton = new __x_xx_x___x_x_x__xx_xx(_xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(DecodeString("ThdtP]\u001EzQ!%53\u0004\u000C", "ËÞÙÓòÁöóè£äÒüíë¼ïðÛç½áþÒä»âôëùÝÌåùÃÉê"), 0, false)) { Group = allTimeButton.Group };
			RadioButton lastDayButton = new __x_xx_x___x_x_x__xx_xx(_xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(DecodeString("\u0017õ¬´ÓØóÙ¡ÑËÕ¶\u0013ÚøÏ·Õ\u0015ðÏ´þúÚÏôýïüá×¿äóÐñ", "®»ÜÎ\u0011öêÍ\u000C"), 0, false)) { Group = allTimeButton.Group };
			RadioButton lastWeekButton = new __x_xx_x___x_x_x__xx_xx(_xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(DecodeString("\u007fñ®Âãñ°", "èBÊf"), 0, false)) { Group = allTimeButton.Group };
			_x__x_x_x_xxx_xx_x__x__.PackStart(allTimeButton);
			HBox modeBox = new();
			_x__xxxx_x____xx_____x menuButton = new(DecodeString("", "W²ïã\u0086R"), null);
			modeBox.PackStart(lastHourButton);
			modeBox.PackStart(lastDayButton);
			modeBox.PackStart(lastWeekButton);
			_x__x_x_x_xxx_xx_x__x__.PackStart(modeBox);
			DateTime today = DateTime.Today;
			__x__x__xxx__xx_xx_x__ = new _xx_xxx_xxxxx_x_x__x_ { WidthRequest = 75 };
			__x__x__xxx__xx_xx_x__._x_xxxx___x_x_x___x_x_xx = today.AddMonths(-1);
			HBox rangeBox = new() { MarginLeft = 20, MarginRight = 5, MarginBottom = 5 };
			rangeBox.PackStart(__x__x__xxx__xx_xx_x__);
			rangeBox.PackStart(new ____xx_x______x_xx__x_(_xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(DecodeString("\u0099\u0013ð¹²öôôÙ¤®õ¬\u0095®µ¯Ùòýýå", "\"_sÝç+î4âö\u001E\u0083í"), 0, false)));
			_x___xx_x____x_xxxx_x_ = new _xx_xxx_xxxxx_x_x__x_ { WidthRequest = 75 };
			_x___xx_x____x_xxxx_x_._x_xxxx___x_x_x___x_x_xx = today + TimeSpan.FromDays(1);
			rangeBox.PackStart(_x___xx_x____x_xxxx_x_);
			_x__x_x_x_xxx_xx_x__x__.PackStart(rangeBox);
			rangeBox.PackStart(menuButton);
			menuButton._xx__xxxxxxxx_xx_x_xxx__ += (sender, e) => {
				var menu = __x___xxxxxxxxx___xxx_xx.___x_xxxxx_x_x____x_xxx(menuButton);
				// The flag is set only on platforms that report accessible-text support, and it is
				// cleared when the menu closes.
				if (WelreLio.Common.PlatformInfo.SupportsAccessibleText)
				{
					menuButton.___xxx_xx__xxx__xxxx_xx_ = true;
					menu.Closed += (menuSender, menuArgs) => {
						menuButton.___xxx_xx__xxx__xxxx_xx_ = false;
					};
				}
			};

			// AllTime, and any value not listed in the switch, turns on the all-time button and
			// hides the date row.
			switch (range)
			{
				case _xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.__x_xx_xx_x_____x_xx_x_.LastHour:
					lastHourButton.Active = true;
					break;
				case _xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.__x_xx_xx_x_____x_xx_x_.LastDay:
					lastDayButton.Active = true;
					break;
				case _xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.__x_xx_xx_x_____x_xx_x_.LastWeek:
					lastWeekButton.Active = true;
					break;
				default:
					allTimeButton.Active = true;
					rangeBox.Visible = false;
					break;
			}

			// Start and end replace the month-back defaults only for a bounded mode, so switching
			// away from all time later shows the defaults.
			if (range != _xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.__x_xx_xx_x_____x_xx_x_.AllTime)
			{
				__x__x__xxx__xx_xx_x__._x_xxxx___x_x_x___x_x_xx = start;
				_x___xx_x____x_xxxx_x_._x_xxxx___x_x_x___x_x_xx = end;
			}

			// The mode is stored before the handler is attached, so the first change starts from
			// the range that was passed in.
			____x_x__xx_x_x_x_xx_x_ = range;
			allTimeButton.Group.ActiveRadioButtonChanged += (sender, e) => {
				if (allTimeButton.Group.ActiveRadioButton == lastHourButton) ____x_x__xx_x_x_x_xx_x_ = _xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.__x_xx_xx_x_____x_xx_x_.LastHour;
				else if (allTimeButton.Group.ActiveRadioButton == lastDayButton) ____x_x__xx_x_x_x_xx_x_ = _xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.__x_xx_xx_x_____x_xx_x_.LastDay;
				else if (allTimeButton.Group.ActiveRadioButton == lastWeekButton) ____x_x__xx_x_x_x_xx_x_ = _xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.__x_xx_xx_x_____x_xx_x_.LastWeek;
				else ____x_x__xx_x_x_x_xx_x_ = _xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.__x_xx_xx_x_____x_xx_x_.AllTime;

				// For all time, both ends are reported as DateTime.MinValue rather than the picker
				// values.
				if (allTimeButton.Group.ActiveRadioButton == allTimeButton)
				{
					rangeBox.Visible = false;
					_x_x_xxx_xx______x__x___(DateTime.MinValue, DateTime.MinValue, ____x_x__xx_x_x_x_xx_x_);
				}
				else
				{
					rangeBox.Visible = true;
					_x_x_xxx_xx______x__x___(__x__x__xxx__xx_xx_x__._x_xxxx___x_x_x___x_x_xx, _x___xx_x____x_xxxx_x_._x_xxxx___x_x_x___x_x_xx, ____x_x__xx_x_x_x_xx_x_);
				}

				// The date row has just been shown or hidden, so the popup is placed again from
				// the button's on-screen bounds.
				Rectangle buttonBounds = __xx__xx__xx_x_x_xxx_xx._xx__xx_xxxxxxx_xx___xx(_xx__xx__xxxxx_x_x_x__x);
				___xxx____xx____x__x_x__(buttonBounds, Screen);
			};

			// Editing either picker reports the current pair together with the stored mode.
			__x__x__xxx__xx_xx_x__._x___x_x_xxxxx_xxxxxxx__ += (sender, e) => {
				_x_x_xxx_xx______x__x___(__x__x__xxx__xx_xx_x__._x_xxxx___x_x_x___x_x_xx, _x___xx_x____x_xxxx_x_._x_xxxx___x_x_x___x_x_xx, ____x_x__xx_x_x_x_xx_x_);
			};
			_x___xx_x____x_xxxx_x_._x___x_x_xxxxx_xxxxxxx__ += (sender, e) => {
				_x_x_xxx_xx______x__x___(__x__x__xxx__xx_xx_x__._x_xxxx___x_x_x___x_x_xx, _x___xx_x____x_xxxx_x_._x_xxxx___x_x_x___x_x_xx, ____x_x__xx_x_x_x_xx_x_);
			};
		}

		/// <summary>
		/// Yields the bounds of the start and end pickers in that order, skipping either one that
		/// is null, so the sequence has zero to two items.
		/// </summary>
		public override IEnumerable<Rectangle> __x_xx__xx_________ {
			get {
				if (__x__x__xxx__xx_xx_x__.____x_x___x_xxxx_x__xxx_ is { } startBounds) yield return startBounds;
				if (_x___xx_x____x_xxxx_x_.____x_x___x_xxxx_x__xxx_ is { } endBounds) yield return endBounds;
			}
		}

		/// <summary>
		/// The seed is the sum of the first four key characters, so a key shorter than four
		/// characters throws. Each character is XORed with (seed + 7i) mod 255. For example, with a
		/// seed of 200 at index 10, (200 + 70) % 255 gives 15.
		/// </summary>
		private static string DecodeString(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				// The % operator binds tighter than ^, so only the offset is reduced mod 255
				// before the XOR.
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}
}
