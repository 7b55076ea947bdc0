using System;
using System.Collections.Generic;
using WelreLio.__xx__x__x_x__xxxxxx_x_x;
using WelreLio.___x_xxxx___x___xxxx__x_;
using Xwt;
using PeriodOption = WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__xx___x___x____xxxxx_xx;

namespace WelreLio.____xxxxx_x_xxx___x__x_
{
    public partial class RelatedThoughtsPanel: VBox
    {
        private partial class __xx_______x_x_xxxx_xxxx: ____xxx___x_xx_xxx_x_xx
        {
            public __xx_______x_x_xxxx_xxxx(Widget parent, Button anchorButton, DateTime startDate, DateTime endDate, PeriodOption period):
            base(parent, false)
            {
                {
                    this. ___x__xxxx_x___xx___x = anchorButton;

                    RadioButton allPeriodsButton = new ___x_x__x_____xxxxx_xx(_xxx__x__x__x_x_xx_x_x__.GetText(__xxxxxxxxx_xxxxxxxxx_x("$\u0018ôäàí\u008EæÂÙ", ""), 0, false));
                    RadioButton todayButton = new ___x_x__x_____xxxxx_xx(_xxx__x__x__x_x_xx_x_x__.GetText(__xxxxxxxxx_xxxxxxxxx_x("¿\u0091\u008Blxe6RII]]+,4", "²\u0085BsÕ\u001C¡©"), 0, false));
                    RadioButton thisWeekButton = new ___x_x__x_____xxxxx_xx(_xxx__x__x__x_x_xx_x_x__.GetText(__xxxxxxxxx_xxxxxxxxx_x("9\u0017\tïõú»ßÑÏÐÌÚ¢", "?£^*M\u0084Ð"), 0, false));
                    RadioButton tomorrowButton = new ___x_x__x_____xxxxx_xx(_xxx__x__x__x_x_xx_x_x__.GetText(__xxxxxxxxx_xxxxxxxxx_x("", ""), 0, false));
                    RadioButton leadButton = allPeriodsButton;

                    todayButton.Group = thisWeekButton.Group = tomorrowButton.Group;
                    leadButton.Group = todayButton.Group;

                    _____xx__x____x__x___xx.PackStart(allPeriodsButton);

                    HBox radioRow = new HBox();
                    _xx___x__xxx_______x__ menuButton = new _xx___x__xxx_______x__(__xxxxxxxxx_xxxxxxxxx_x("¯koSj~OC\u001A\u007F':;#1\u0015B:\u0017àïêå³æÞÆÍ¯©½û\u009D\u0080\u009E\u0098\u0097n)~{{", ""), (string)null);

                    radioRow.PackStart(todayButton);
                    radioRow.PackStart(thisWeekButton);
                    radioRow.PackStart(tomorrowButton);
                    _____xx__x____x__x___xx.PackStart(radioRow);

                    DateTime today = DateTime.Today;
                    _x___xxxx_x__x_x_xxxx__x = new __x__xx_xxxx_xx_x_x_xx__
                    {
                         WidthRequest = 75.0
                    };
                    _x___xxxx_x__x_x_xxxx__x._xxxxxxxx__xxxxx__xx_x = today.AddMonths(-1) ;
                    HBox dateRow = new HBox
                    {
                         MarginLeft = 20.0,
                         MarginRight = 5.0,
                         MarginBottom = 5.0
                    };
                    dateRow.PackStart(_x___xxxx_x__x_x_xxxx__x);
                    dateRow.PackStart(new __xx____x_x_xxx____x_xxx(_xxx__x__x__x_x_xx_x_x__.GetText(__xxxxxxxxx_xxxxxxxxx_x("bRN*>'t5\u0007", "\u0084¶7½v_è¨V"), 0, false)));
                    _x___x_______x__xxxx_x_x = new __x__xx_xxxx_xx_x_x_xx__
                    {
                         WidthRequest = 75.0
                    };
                    _x___x_______x__xxxx_x_x._xxxxxxxx__xxxxx__xx_x = today + TimeSpan.FromDays(1.0) ;

                    dateRow.PackStart(_x___x_______x__xxxx_x_x);
                    _____xx__x____x__x___xx.PackStart(dateRow);

                    dateRow.PackStart(menuButton);

                    menuButton.__________xx_____x_x__ += delegate(object sender, EventArgs e)
                    {
                        Menu menu = __x_x____xx_x_x_____x._xxx_xx____x__x_xxx__x_(menuButton);
                        if (__x__xx____xx_xxxx__xx_x.______x__x_xx_x_x______)
                        {
                            menuButton._x___xxx___x_x__xx__x_ = true;
                            menu.Closed += delegate(object closedSender, EventArgs closedArgs)
                            {
                                menuButton._x___xxx___x_x__xx__x_ = false;
                            };
                        }
                    };
                    switch (period)
                    {
                    case PeriodOption.Today:
                        todayButton.Active = true;
                        break;
                    case PeriodOption.ThisWeek:
                        thisWeekButton.Active = true;
                        break;
                    case PeriodOption.Tomorrow:
                        tomorrowButton.Active = true;
                        break;
                    case PeriodOption.AllPeriods:
                    default:
                        allPeriodsButton.Active = true;
                        dateRow.Visible = false;
                        break;
                    }
                    if (period != 0)
                    {
                        _x___xxxx_x__x_x_xxxx__x._xxxxxxxx__xxxxx__xx_x = startDate ;
                        _x___x_______x__xxxx_x_x._xxxxxxxx__xxxxx__xx_x = endDate ;
                    }
                    ___xxx_x__x_x___xx = period;
                    allPeriodsButton.Group.ActiveRadioButtonChanged += delegate(object sender, EventArgs e)
                    {
                        if (allPeriodsButton.Group.ActiveRadioButton == todayButton)
                        {
                            ___xxx_x__x_x___xx = PeriodOption.Today;
                        }
                        else if (allPeriodsButton.Group.ActiveRadioButton == thisWeekButton)
                        {
                            ___xxx_x__x_x___xx = PeriodOption.ThisWeek;
                        }
                        else if (allPeriodsButton.Group.ActiveRadioButton == tomorrowButton)
                        {
                            ___xxx_x__x_x___xx = PeriodOption.Tomorrow;
                        }
                        else
                        {
                            ___xxx_x__x_x___xx = PeriodOption.AllPeriods;
                        }
                        if (allPeriodsButton.Group.ActiveRadioButton == allPeriodsButton)
                        {
                            dateRow.Visible = false;
                            __x_xx____x__x___xxxx_x(DateTime.MinValue, DateTime.MinValue, ___xxx_x__x_x___xx);
                        }
                        else
                        {
                            dateRow.Visible = true;
                            __x_xx____x__x___xxxx_x(_x___xxxx_x__x_x_xxxx__x._xxxxxxxx__xxxxx__xx_x, _x___x_______x__xxxx_x_x._xxxxxxxx__xxxxx__xx_x, ___xxx_x__x_x___xx);
                        }
                        Rectangle anchorRect = _xxx___x_x____x___xxx_._xxxxxxx____x_xx_xx___x(___x__xxxx_x___xx___x);
                        _xx_x____x______x_xx_(anchorRect, Screen);
                    };
                    _x___xxxx_x__x_x_xxxx__x.__x_x_____x_xx________x += delegate(object sender, __x__xx_xxxx_xx_x_x_xx__._x_x_______xxxx_x____x__ e)
                    {
                        __x_xx____x__x___xxxx_x(_x___xxxx_x__x_x_xxxx__x._xxxxxxxx__xxxxx__xx_x, _x___x_______x__xxxx_x_x._xxxxxxxx__xxxxx__xx_x, ___xxx_x__x_x___xx );
                    };
                    _x___x_______x__xxxx_x_x.__x_x_____x_xx________x += delegate(object sender, __x__xx_xxxx_xx_x_x_xx__._x_x_______xxxx_x____x__ e)
                    {
                        __x_xx____x__x___xxxx_x(_x___xxxx_x__x_x_xxxx__x._xxxxxxxx__xxxxx__xx_x, _x___x_______x__xxxx_x_x._xxxxxxxx__xxxxx__xx_x, ___xxx_x__x_x___xx);
                    };
                }
            }

            public delegate void SelectTime(DateTime from, DateTime to, PeriodOption period);
            public override IEnumerable<Rectangle> _x____x__x_x_x__x___x__
            {
	            get 
	            {
		            if (_x___xxxx_x__x_x_xxxx__x.__x_x__x__xxxx_xx_xxx__x != null)
		            {
			            yield return _x___xxxx_x__x_x_xxxx__x.__x_x__x__xxxx_xx_xxx__x.Value;
		            }
		            
		            if (_x___x_______x__xxxx_x_x.__x_x__x__xxxx_xx_xxx__x != null)
		            {
			            yield return _x___x_______x__xxxx_x_x.__x_x__x__xxxx_xx_xxx__x.Value;
		            }
	            }
            }

            private static string __xxxxxxxxx_xxxxxxxxx_x(string encoded, string key)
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
