/*
 * A popup panel for choosing a time filter. It offers four radio buttons in one group, a row with
 * start and end date pickers, and a help button that opens a menu. The constructor selects the
 * radio that matches the incoming filter and fills the pickers. After that, each radio or date
 * change calls __________________x_xxx with the current start date, end date and filter. A radio
 * change also places the popup again against its anchor button.
 */
using System;
using Xwt;

namespace WelreLio._xxx_x_x_____xx____x__x
{
	public partial class _x_x_xxxxx_xxxxx_____x_ : VBox
	{
		private partial class _x__x_xxx___xx___x_xxx : _x_x_xxxxx_xxxxx_____x_._x__xx____xxx_xx_x__xx__
		{
			public delegate void SelectTime(DateTime start, DateTime end, WelreLio.garvabex._x____x___x__x__xx_xx__.__x_x___xx_xx_xxxxx filter);

			/// <summary>
			/// Yields the start picker's rectangle and then the end picker's, each only when it has
			/// a value, so it returns zero to two items.
			/// </summary>
			public override System.Collections.Generic.IEnumerable<Rectangle> __xxxx__x__x_x_x_xxx__x
			{
				get
				{
					if (__xxxx___xxxx___x_xx__x_.___x_xxx_xxx____x__xx_xx.HasValue)
					{
						yield return __xxxx___xxxx___x_xx__x_.___x_xxx_xxx____x__xx_xx.Value;
					}

					if (_xxx_xx__x__xx_x_x__x.___x_xxx_xxx____x__xx_xx.HasValue)
					{
						yield return _xxx_xx__x__xx_x_x__x.___x_xxx_xxx____x__xx_xx.Value;
					}
					yield break;
				}
			}

			public _x__x_xxx___xx___x_xxx(Widget parent, Button anchorButton, DateTime startDate, DateTime endDate, WelreLio.garvabex._x____x___x__x__xx_xx__.__x_x___xx_xx_xxxxx filter) : base(parent, false)
			{
				this._____x__x___x__xx__x____ = anchorButton;
				RadioButton noLimitRadio = new _xxx_x___x___xxx__x_x(WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(_x__x_xxx___xx___x_xxx.DecodeString("®a{}kT\toYP", "\u0010^ÃÊ\u000Ck÷"), 0, false));
				RadioButton firstRangeRadio = new _xxx_x___x___xxx__x_x(WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(_x__x_xxx___xx___x_xxx.DecodeString("®a{}kT\tcZX*,8=;", "[Ò5\u0099"), 0, false));
				RadioButton secondRangeRadio = new _xxx_x___x___xxx__x_x(WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(_x__x_xxx___xx___x_xxx.DecodeString("7\t\u0003\u0015óü¡ÕïÁÊÆÜ¤", "â\u0089?¹=Ï\u0011\tyh"), 0, false));
				RadioButton thirdRangeRadio = new _xxx_x___x___xxx__x_x(WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(_x__x_xxx___xx___x_xxx.DecodeString("", "T0rïD[\u0005"), 0, false));
				RadioButtonGroup group;
				// The chained assignment, together with the next line, puts all four radios in one
				// group. Only one can be active at a time, and a single ActiveRadioButtonChanged
				// handler covers them all.
				firstRangeRadio.Group = group = secondRangeRadio.Group = thirdRangeRadio.Group;
				noLimitRadio.Group = group;
				this.__xxx_x____xx_x_x_x__xxx.PackStart(noLimitRadio);
				HBox hBox;
				hBox = new HBox();
				_x_xxxxxx___x_xx_xx__ helpButton = new _x_xxxxxx___x_xx_xx__(_x__x_xxx___xx___x_xxx.DecodeString("4\u000F\u000B7\u000Eâãÿ¶ÛÃÞßÏ\u00AD¹þ\u009E³\u0084\u008B\u0096\u0089,KecjJB@\u0014\0+;?2\nE\u0002\u0017ç", ""), (string)null);
				hBox.PackStart(firstRangeRadio);
				hBox.PackStart(secondRangeRadio);
				hBox.PackStart(thirdRangeRadio);
				this.__xxx_x____xx_x_x_x__xxx.PackStart(hBox);
				DateTime today = DateTime.Today;
				this.__xxxx___xxxx___x_xx__x_ = new ______x__________xxx
				{
					WidthRequest = 75.0
				};
				// The default start is one month before today. DateTime.AddMonths clamps the day,
				// so a 31st moves back to the last day of a shorter previous month.
				this.__xxxx___xxxx___x_xx__x_.___x__x__xxxx_x_x__x__ = today.AddMonths(-1);
				HBox dateRangeBox = new HBox
				{
					MarginLeft = 20.0,
					MarginRight = 5.0,
					MarginBottom = 5.0
				};
				dateRangeBox.PackStart(__xxxx___xxxx___x_xx__x_);
				dateRangeBox.PackStart(new __x__x______x_xxxx_(WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(_x__x_xxx___xx___x_xxx.DecodeString("ÆþÒÆÂÃ\u0090\u0091£", "¢\u0010B\u009F"), 0, false)));
				this._xxx_xx__x__xx_x_x__x = new ______x__________xxx
				{
					WidthRequest = 75.0
				};
				// The default end is tomorrow, so today falls inside the default range.
				this._xxx_xx__x__xx_x_x__x.___x__x__xxxx_x_x__x__ = today + TimeSpan.FromDays(1.0);
				dateRangeBox.PackStart(this._xxx_xx__x__xx_x_x__x);
				this.__xxx_x____xx_x_x_x__xxx.PackStart(dateRangeBox);
				// The help button sits in the date row, so it is hidden and shown together with
				// the pickers.
				dateRangeBox.PackStart(helpButton);
				helpButton._x_x_____x___xxxx_x_x___ += delegate(object sender, EventArgs e)
				{
					Menu menu = _x_____x_x__x_xx_xxx_xx.______xxx___x_x_x_xxxx_(helpButton);
					// The help button is only marked while its menu is open when UI testing is
					// enabled, and the Closed handler that clears the mark is only attached in
					// that case.
					bool highlightWhileOpen = WelreLio.garvabex._x________xxxx_x_x_x__x.UiTestingEnabled;
					if (highlightWhileOpen)
					{
						helpButton._____x__x______x____x_xx = true;
						menu.Closed += delegate(object closedSender, EventArgs closedArgs)
						{
							helpButton._____x__x______x____x_xx = false;
						};
					}
				};
				// Three filter values select the matching range radio. Any other value selects
				// noLimitRadio and hides the date row.
				switch (filter)
				{
				case WelreLio.garvabex._x____x___x__x__xx_xx__.__x_x___xx_xx_xxxxx.___x__xx___xxx_x_xx:
					firstRangeRadio.Active = true;
					break;
				case WelreLio.garvabex._x____x___x__x__xx_xx__.__x_x___xx_xx_xxxxx.______x_____x_xx_x_x____:
					secondRangeRadio.Active = true;
					break;
				case WelreLio.garvabex._x____x___x__x__xx_xx__.__x_x___xx_xx_xxxxx.______xx_xxx___xxx_xx_____x:
					thirdRangeRadio.Active = true;
					break;
				default:
					noLimitRadio.Active = true;
					dateRangeBox.Visible = false;
					break;
				}
				// Any other filter takes the caller's dates and replaces the defaults. The change
				// handlers are attached only further down, so these assignments and the radio
				// selection above never reach __________________x_xxx during construction.
				if (filter != WelreLio.garvabex._x____x___x__x__xx_xx__.__x_x___xx_xx_xxxxx._x__x_x___xx____x_x_xx_)
				{
					this.__xxxx___xxxx___x_xx__x_.___x__x__xxxx_x_x__x__ = startDate;
					this._xxx_xx__x__xx_x_x__x.___x__x__xxxx_x_x__x__ = endDate;
				}
				this.__x__x_____x_xx___xx_x__ = filter;
				// Maps the active radio back to a filter value, with anything other than the three
				// range radios giving _x__x_x___xx____x_x_xx_.
				noLimitRadio.Group.ActiveRadioButtonChanged += delegate(object sender, EventArgs e)
				{
					if (noLimitRadio.Group.ActiveRadioButton == firstRangeRadio)
					{
						this.__x__x_____x_xx___xx_x__ = WelreLio.garvabex._x____x___x__x__xx_xx__.__x_x___xx_xx_xxxxx.___x__xx___xxx_x_xx;
					}
					else if (noLimitRadio.Group.ActiveRadioButton == secondRangeRadio)
					{
						this.__x__x_____x_xx___xx_x__ = WelreLio.garvabex._x____x___x__x__xx_xx__.__x_x___xx_xx_xxxxx.______x_____x_xx_x_x____;
					}
					else if (noLimitRadio.Group.ActiveRadioButton == thirdRangeRadio)
					{
						this.__x__x_____x_xx___xx_x__ = WelreLio.garvabex._x____x___x__x__xx_xx__.__x_x___xx_xx_xxxxx.______xx_xxx___xxx_xx_____x;
					}
					else
					{
						this.__x__x_____x_xx___xx_x__ = WelreLio.garvabex._x____x___x__x__xx_xx__.__x_x___xx_xx_xxxxx._x__x_x___xx____x_x_xx_;
					}
					// When noLimitRadio is active, the row is hidden and DateTime.MinValue is
					// reported for both dates. Otherwise the row is shown and the pickers' values
					// are reported.
					if (noLimitRadio.Group.ActiveRadioButton == noLimitRadio)
					{
						dateRangeBox.Visible = false;
						this.__________________x_xxx(DateTime.MinValue, DateTime.MinValue, this.__x__x_____x_xx___xx_x__);
					}
					else
					{
						dateRangeBox.Visible = true;
						this.__________________x_xxx(this.__xxxx___xxxx___x_xx__x_.___x__x__xxxx_x_x__x__, this._xxx_xx__x__xx_x_x__x.___x__x__xxxx_x_x__x__, this.__x__x_____x_xx___xx_x__);
					}
					// After the date row is shown or hidden, the popup is placed again using the
					// anchor button's rectangle on Screen.
					Rectangle rectangle = _x___xxx_x_xxxxx___xx.____xxxx_x__x__xx__xxxx_(this._____x__x___x__xx__x____);
					this.___xx_x___x__xxxxx_x___x(rectangle, Screen);
				};
				// Each date change reports both picker values together with the filter stored by
				// the radio handler.
				this.__xxxx___xxxx___x_xx__x_._xxxx___xxxx__x_x__xxx_ += delegate(object sender, ______x__________xxx._x_x__x_xxx__xxx___x_x__ e)
				{
					this.__________________x_xxx(this.__xxxx___xxxx___x_xx__x_.___x__x__xxxx_x_x__x__, this._xxx_xx__x__xx_x_x__x.___x__x__xxxx_x_x__x__, this.__x__x_____x_xx___xx_x__);
				};
				this._xxx_xx__x__xx_x_x__x._xxxx___xxxx__x_x__xxx_ += delegate(object sender, ______x__________xxx._x_x__x_xxx__xxx___x_x__ e)
				{
					this.__________________x_xxx(this.__xxxx___xxxx___x_xx__x_.___x__x__xxxx_x_x__x__, this._xxx_xx__x__xx_x_x__x.___x__x__xxxx_x_x__x__, this.__x__x_____x_xx___xx_x__);
				};
			}

			/// <summary>
			/// Same routine as in ExtendedWindowState: it needs a key of at least four characters
			/// and XORs each character with (seed + 7i) % 255.
			/// </summary>
			private static string DecodeString(string text, string key)
			{
				char seed = (char)(key[0] + key[1] + key[2] + key[3]);
				char[] chars = text.ToCharArray();
				for (int i = 0; i < chars.Length; i++)
				{
					chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
				}
				return new string(chars);
			}
		}
	}
}
