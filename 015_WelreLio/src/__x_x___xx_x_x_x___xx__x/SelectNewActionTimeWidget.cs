/*
 * Builds a popup for choosing an action time filter from four grouped radio buttons and a custom
 * row that holds a start date box, an end date box and a time selector. The current
 * Calculator.ActionTimeSelection is kept in _x___xxxxx__xx_x____x__x. It starts from the
 * constructor argument and is updated whenever the active radio button changes. Each radio or date
 * change passes a start date, an end date and that selection to _____xxx_x_xxx_xxxx_xx_. The date
 * boxes' open popup rectangles are exposed through NestedPopupAreas.
 */
using WelreLio._xxxxx_xxxx__x_xx____x;
using System;
using System.Collections.Generic;
using Xwt;
using Xwt.Drawing;
using UTCDateTime = System.DateTime;

namespace WelreLio.__x_x___xx_x_x_x___xx__x
{
    public partial class SelectNewActionTimeWidget : VBox
    {
		private partial class TimeWidget : PopupWindow
		{
			public delegate void SelectTime(DateTime startDate, DateTime endDate, Calculator.ActionTimeSelection selection);

			/// <summary>
			/// Yields zero, one or two rectangles: the start box's popup area first, then the end
			/// box's, each only while its PopupRectangle has a value.
			/// </summary>
			public override IEnumerable<Xwt.Rectangle> NestedPopupAreas
			{
				get
				{
					if (_xx__x___x___xxxxx_xx_.PopupRectangle.HasValue)
					{
						yield return _xx__x___x___xxxxx_xx_.PopupRectangle.Value;
					}

					if (__x_xxx_x___xxxx_x______.PopupRectangle.HasValue)
					{
						yield return __x_xxx_x___xxxx_x______.PopupRectangle.Value;
					}
				}
			}

			public TimeWidget(Xwt.Widget CustomizerParentContainer, Button RootButton, DateTime StartDate, DateTime EndDate, Calculator.ActionTimeSelection selection) : base(CustomizerParentContainer, false)
			{
				// The root button is kept so the popup can be placed against it again after the
				// content changes size.
				_x_xx______x__x_xx__x_x_ = RootButton;
				var AnyTime      = new ThemedRadioButton(Localization.GetText(Decode("ö¾··Û", "°ÃxwhV!X¹"), 0, false));
				var ThisWeek     = new ThemedRadioButton(Localization.GetText(Decode("ÒÌî¯ºÆ", "¡¢ÎÊÁÙ"), 0, false));
				var NextWeek     = new ThemedRadioButton(Localization.GetText(Decode("²ÔïïÎÁöûäò", "©Ëu¸Ð\u0014\u009DÓp"), 0, false));
				var ThisMonth    = new ThemedRadioButton(Localization.GetText(Decode("¸\u0094\u0088ouz;YUO_L", "\u0016\u0011¨\u001BMmiB"), 0, false));
				// Giving all four buttons ThisMonth's group makes them mutually exclusive.
				var Group        = ThisMonth.Group;
				NextWeek.Group   = Group;
				ThisWeek.Group   = Group;
				AnyTime.Group    = Group;

				ContentBox.PackStart(AnyTime);

				var Options = new HBox();
				var TimeSelector = new TimeSelectorWidget(Decode("9\u001C\u001EÀûñþð\u008BèÖÉª¼\u00A0¦ó\u00AD\u0086\u0093\u009Ed{!ThP_]W3i\u000F6(\n\u0005\u001FV\u000Fèê", "ÏØQs[À&ÈÀ"), (string)null);
				Options.PackStart(ThisWeek);
				Options.PackStart(NextWeek);
				Options.PackStart(ThisMonth);
				ContentBox.PackStart(Options);
				var Today = UTCDateTime.Today;
				// These are the defaults until the selection is applied: the start is one month
				// before today and the end is one day after today.
				_xx__x___x___xxxxx_xx_ = new DateTimeBox() { WidthRequest = 75.0 };
				_xx__x___x___xxxxx_xx_.ColumnValue = Today.AddMonths(-1);

				var Custom = new HBox() { MarginLeft = 20.0, MarginRight = 5.0, MarginBottom = 5.0 };
				Custom.PackStart(_xx__x___x___xxxxx_xx_);
				Custom.PackStart(new ThemedLabel(Localization.GetText(Decode("L@\\\\H5f\u001B9", "-\u0001\u0016ÙÇ8¿¶0~"), 0, false)));
				__x_xxx_x___xxxx_x______ = new DateTimeBox() { WidthRequest = 75.0 };
				__x_xxx_x___xxxx_x______.ColumnValue = Today + TimeSpan.FromDays(1.0);
				Custom.PackStart(__x_xxx_x___xxxx_x______);
				ContentBox.PackStart(Custom);
				Custom.PackStart(TimeSelector);
				// On platforms flagged by MENUS_NOT_USABLE_WITH_FIRST_CLICK, the selector is
				// marked open until the menu's Closed event fires.
				TimeSelector.OptionPicked += (sender, e) =>
				{
					var Popover = ActionTimeMenu.ShowFor(TimeSelector);
					if (PlatformQuirks.MENUS_NOT_USABLE_WITH_FIRST_CLICK)
					{
						TimeSelector.IsMenuOpen = true;
						Popover.Closed += (closedSender, closedArgs) =>
						{
							TimeSelector.IsMenuOpen = false;
						};
					}
				};

				// Any value that matches no case, including NoFilter, activates AnyTime and hides
				// the custom row.
				switch(selection)
				{
					case Calculator.ActionTimeSelection.Week:
						ThisWeek.Active = true;
						break;
					case Calculator.ActionTimeSelection.NextWeek:
						NextWeek.Active = true;
						break;
					case Calculator.ActionTimeSelection.Month:
						ThisMonth.Active = true;
						break;
					case Calculator.ActionTimeSelection.NoFilter:
					default:
						AnyTime.Active = true;
						Custom.Visible = false;
						break;
				}

				// With NoFilter the boxes keep their defaults of one month back and tomorrow; any
				// other value replaces them with the dates passed in.
				if (selection != Calculator.ActionTimeSelection.NoFilter)
				{
					_xx__x___x___xxxxx_xx_.ColumnValue = StartDate;
					__x_xxx_x___xxxx_x______.ColumnValue   = EndDate;
				}

				_x___xxxxx__xx_x____x__x = selection;
				// AnyTime reports DateTime.MinValue for both dates, and the other options report
				// the two box values. Because the row's visibility changes, the popup is placed
				// again at the root button's screen rectangle.
				AnyTime.Group.ActiveRadioButtonChanged += (sender, e) =>
				{
					if (AnyTime.Group.ActiveRadioButton == ThisWeek)
					{
						_x___xxxxx__xx_x____x__x = Calculator.ActionTimeSelection.Week;
					}
					else if (AnyTime.Group.ActiveRadioButton == NextWeek)
					{
						_x___xxxxx__xx_x____x__x = Calculator.ActionTimeSelection.NextWeek;
					}
					else if (AnyTime.Group.ActiveRadioButton == ThisMonth)
					{
						_x___xxxxx__xx_x____x__x = Calculator.ActionTimeSelection.Month;
					}
					else
					{
						_x___xxxxx__xx_x____x__x = Calculator.ActionTimeSelection.NoFilter;
					}
					if (AnyTime.Group.ActiveRadioButton == AnyTime)
					{
						Custom.Visible = false;
						_____xxx_x_xxx_xxxx_xx_(DateTime.MinValue, DateTime.MinValue, _x___xxxxx__xx_x____x__x);
					}
					else
					{
						Custom.Visible = true;
						_____xxx_x_xxx_xxxx_xx_(_xx__x___x___xxxxx_xx_.ColumnValue, __x_xxx_x___xxxx_x______.ColumnValue, _x___xxxxx__xx_x____x__x);
					}

					var PopUpRect = ScreenHelper.ConvertToScreenCoordinates(_x_xx______x__x_xx__x_x_);
					PlaceAt(PopUpRect, Screen);
				};
				// Date edits report both box values with the current selection, even while AnyTime
				// is active and the row is hidden.
				_xx__x___x___xxxxx_xx_.ValueChanged += (sender, e) =>
				{
					_____xxx_x_xxx_xxxx_xx_(_xx__x___x___xxxxx_xx_.ColumnValue, __x_xxx_x___xxxx_x______.ColumnValue, _x___xxxxx__xx_x____x__x);
				};
				__x_xxx_x___xxxx_x______.ValueChanged += (sender, e) =>
				{
					_____xxx_x_xxx_xxxx_xx_(_xx__x___x___xxxxx_xx_.ColumnValue, __x_xxx_x___xxxx_x______.ColumnValue, _x___xxxxx__xx_x____x__x);
				};
			}

			/// <summary>
			/// Each character is XORed with (seed + i * 7) % 255, where seed is the sum of the
			/// key's first four characters; a key shorter than four characters throws
			/// IndexOutOfRangeException.
			/// </summary>
			static string Decode(string encoded, string key)
			{
				char seed = (char)(key[0] + key[1] + key[2] + key[3]);
				char[] chars = encoded.ToCharArray();
				for (int i = 0; i < chars.Length; i++)
				{
					chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
				}
				return new string(chars);
			}
		}
	}
}
