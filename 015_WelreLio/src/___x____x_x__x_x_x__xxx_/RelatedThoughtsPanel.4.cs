using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using WelreLio._xxxx__x__xxx_xx_xx_x_x_;
using Xwt;

namespace WelreLio.___x____x_x__x_x_x__xxx_
{
	public partial class RelatedThoughtsPanel : VBox
	{
		partial class _____x_x_x____xxx___x___ : ___xxxxx_____x____xxx_x_
		{
			public _____x_x_x____xxx___x___(Widget ___xxxxx__x_xx_____xx___, Button _xx___x____x__x__xx_xxx_,
				DateTime _xx__x_xx__x__x__x__x_x_,
				DateTime _____x_x___x__xx_x__x___,
				__xx_xxxxx___xxxx_x__x_.__x__xxx__x____xxxx_x ____xxxxx_____xxxx_x_x__)
				: base(___xxxxx__x_xx_____xx___, false)
			{
				_x___xxxx__x___x_x___ = _xx___x____x__x__xx_xxx_;

				var ___xxxxx__xxx_xx__xx___x =
					new ___x__x__x____xx_x___x_x(_x___xx__x_____x__xxxxxx.GetText(
						____x__x_x_x____xx___("Ûõçñ×Ø\u009Dû\u00AD¤", "\u0086¦yâS"), 0, false));
				var _xxx___xx____xx___xxx_xx =
					new ___x__x__x____xx_x___x_x(_x___xx__x_____x__xxxxxx.GetText(
						____x__x_x_x____xx___("'\u0019óåãì±ëÂÐÒ¤\u00A0µ³", ""), 0, false));
				var _x_xx_xx_xx__xx__x_x___x =
					new ___x__x__x____xx_x___x_x(_x___xx__x_____x__xxxxxx.GetText(
						____x__x_x_x____xx___("ÐìàøìÑ\u0082ðÈ¤©»³¹", "&-W×ï 9\u0008û\u001B\u001Dþo"), 0, false));
				var _x__x__x__x__xx_xxxxx__ = new ___x__x__x____xx_x___x_x(_x___xx__x_____x__xxxxxx.GetText(
						____x__x_x_x____xx___("", "»\"¥3M\u001AX¬ç@"), 0, false));
				_xxx___xx____xx___xxx_xx.Group = _x_xx_xx_xx__xx__x_x___x.Group = _x__x__x__x__xx_xxxxx__.Group;
				___xxxxx__xxx_xx__xx___x.Group = _xxx___xx____xx___xxx_xx.Group;
				__xxx_xx__xxx__xx__x_x_.PackStart(___xxxxx__xxx_xx__xx___x);
				var _xx_x_xxxx_x__x_x = new HBox();
				_xx_x_xxxx_x__x_x.PackStart(_xxx___xx____xx___xxx_xx);
				_xx_x_xxxx_x__x_x.PackStart(_x_xx_xx_xx__xx__x_x___x);
				_xx_x_xxxx_x__x_x.PackStart(_x__x__x__x__xx_xxxxx__);
				__xxx_xx__xxx__xx__x_x_.PackStart(_xx_x_xxxx_x__x_x);
				var _xxxxx_x_x___xx_x_x_x_x_ = new __x_____x_xxxxxx_x_x_xx_(____x__x_x_x____xx___(
						"\u0085°º¤\u009F\u0095\u0092m$U}lMY[Kl\0=69\0\u001F]8ôüûùó×\u0085óÚ´®¡»ò\u0093\u0084\u0096", ""), null);
				var _xxxx_x__xx_x__x__x__xx_ = DateTime.Today;
				_x__x_x_xx_xxxx__xxx_x_x = new _____x_____xxx__x__x_xx_ { WidthRequest = 75 };
				_x__x_x_xx_xxxx__xxx_x_x._xx_x_xx__x_x__xx__xxx_ = _xxxx_x__xx_x__x__x__xx_.AddMonths(-1);
				var _____xx_x_x__xxxx__xxxx__xx = new HBox { MarginLeft = 20, MarginRight = 5, MarginBottom = 5 };
				_____xx_x_x__xxxx__xxxx__xx.PackStart(_x__x_x_xx_xxxx__xxx_x_x);
				_____xx_x_x__xxxx__xxxx__xx.PackStart(
						new _x_x__xxxx_x_xx_xx_x____(_x___xx__x_____x__xxxxxx.GetText(
							____x__x_x_x____xx___("ÄøÔÄÀÍî\u0093¡", "/8TÚ½\u0005º"), 0, false)));
				__xx_x_x___xxxxx_xxxxx__ = new _____x_____xxx__x__x_xx_ { WidthRequest = 75 };
				__xx_x_x___xxxxx_xxxxx__._xx_x_xx__x_x__xx__xxx_ = _xxxx_x__xx_x__x__x__xx_ + TimeSpan.FromDays(1);
				_____xx_x_x__xxxx__xxxx__xx.PackStart(__xx_x_x___xxxxx_xxxxx__);
				__xxx_xx__xxx__xx__x_x_.PackStart(_____xx_x_x__xxxx__xxxx__xx);
				_____xx_x_x__xxxx__xxxx__xx.PackStart(_xxxxx_x_x___xx_x_x_x_x_);
				_xxxxx_x_x___xx_x_x_x_x_._x_xxxx______x_xx___xxxx += (_xx____x_xxxx__x_xxxxxxx, _x_xx_x_xxxxxx_xx_____xx)
					=>
				{
					var ___x____xxxx_x__x = __xxx_x__xx_x_x__xx_xx__._____xx_xx___x__xx_x__x_(_xxxxx_x_x___xx_x_x_x_x_);
					if (WelreLio.Common.ClientInfo.IsWindows)
					{
						_xxxxx_x_x___xx_x_x_x_x_._x_xx__xx_____xxxx__ = true;
						___x____xxxx_x__x.Closed += delegate
						{ _xxxxx_x_x___xx_x_x_x_x_._x_xx__xx_____xxxx__ = false; };
					}
				};
				switch (____xxxxx_____xxxx_x_x__)
				{
					case __xx_xxxxx___xxxx_x__x_.__x__xxx__x____xxxx_x.Today:
						_xxx___xx____xx___xxx_xx.Active = true;
						break;
					case __xx_xxxxx___xxxx_x__x_.__x__xxx__x____xxxx_x.ThisWeek:
						_x_xx_xx_xx__xx__x_x___x.Active = true;
						break;
					case __xx_xxxxx___xxxx_x__x_.__x__xxx__x____xxxx_x.ThisMonth:
						_x__x__x__x__xx_xxxxx__.Active = true;
						break;
					default:
						___xxxxx__xxx_xx__xx___x.Active = true;
						_____xx_x_x__xxxx__xxxx__xx.Visible = false;
						break;
				}
				if (____xxxxx_____xxxx_x_x__ != __xx_xxxxx___xxxx_x__x_.__x__xxx__x____xxxx_x.None)
				{
					_x__x_x_xx_xxxx__xxx_x_x._xx_x_xx__x_x__xx__xxx_ = _xx__x_xx__x__x__x__x_x_;
					__xx_x_x___xxxxx_xxxxx__._xx_x_xx__x_x__xx__xxx_ = _____x_x___x__xx_x__x___;
				}
				_xxx___x_x_xx_x_____xxxx = ____xxxxx_____xxxx_x_x__;

				___xxxxx__xxx_xx__xx___x.Group.ActiveRadioButtonChanged += delegate
				{
					if (___xxxxx__xxx_xx__xx___x.Group.ActiveRadioButton == _xxx___xx____xx___xxx_xx)
					{
						_xxx___x_x_xx_x_____xxxx = __xx_xxxxx___xxxx_x__x_.__x__xxx__x____xxxx_x.Today;
					}
					else if (___xxxxx__xxx_xx__xx___x.Group.ActiveRadioButton == _x_xx_xx_xx__xx__x_x___x)
					{
						_xxx___x_x_xx_x_____xxxx = __xx_xxxxx___xxxx_x__x_.__x__xxx__x____xxxx_x.ThisWeek;
					}
					else if (___xxxxx__xxx_xx__xx___x.Group.ActiveRadioButton == _x__x__x__x__xx_xxxxx__)
					{
						_xxx___x_x_xx_x_____xxxx = __xx_xxxxx___xxxx_x__x_.__x__xxx__x____xxxx_x.ThisMonth;
					}
					else
					{
						_xxx___x_x_xx_x_____xxxx = __xx_xxxxx___xxxx_x__x_.__x__xxx__x____xxxx_x.None;
					}

					if (___xxxxx__xxx_xx__xx___x.Group.ActiveRadioButton == ___xxxxx__xxx_xx__xx___x)
					{
						_____xx_x_x__xxxx__xxxx__xx.Visible = false;
						__xx_xx__xx____xxxxxxx_x(DateTime.MinValue, DateTime.MinValue, _xxx___x_x_xx_x_____xxxx);
					}
					else
					{
						_____xx_x_x__xxxx__xxxx__xx.Visible = true;
						__xx_xx__xx____xxxxxxx_x(_x__x_x_xx_xxxx__xxx_x_x._xx_x_xx__x_x__xx__xxx_,
								__xx_x_x___xxxxx_xxxxx__._xx_x_xx__x_x__xx__xxx_, _xxx___x_x_xx_x_____xxxx);
					}

					var ___x____xxxx_x__x = __xx_x___xxxxxxxx_x_x_x.__x_______x_xx___x_(_x___xxxx__x___x_x___);
					__xx____xx_x__xx__xx___x(___x____xxxx_x__x, Screen);
				};

				_x__x_x_xx_xxxx__xxx_x_x.__xx__x_xx___x_x__x_xx_x += (_xx____x_xxxx__x_xxxxxxx, _x_xx_x_xxxxxx_xx_____xx)
					=> { __xx_xx__xx____xxxxxxx_x(_x__x_x_xx_xxxx__xxx_x_x._xx_x_xx__x_x__xx__xxx_,
						__xx_x_x___xxxxx_xxxxx__._xx_x_xx__x_x__xx__xxx_, _xxx___x_x_xx_x_____xxxx); };
				__xx_x_x___xxxxx_xxxxx__.__xx__x_xx___x_x__x_xx_x += (_xx____x_xxxx__x_xxxxxxx, _x_xx_x_xxxxxx_xx_____xx)
					=> { __xx_xx__xx____xxxxxxx_x(_x__x_x_xx_xxxx__xxx_x_x._xx_x_xx__x_x__xx__xxx_,
						__xx_x_x___xxxxx_xxxxx__._xx_x_xx__x_x__xx__xxx_, _xxx___x_x_xx_x_____xxxx); };
			}

			public override IEnumerable<Rectangle> DoNotDismissInsideRects
			{
				get
				{
					if (_x__x_x_xx_xxxx__xxx_x_x.___xxxx_xx__x_x__x___x_.HasValue)
						yield return _x__x_x_xx_xxxx__xxx_x_x.___xxxx_xx__x_x__x___x_.Value;
					if (__xx_x_x___xxxxx_xxxxx__.___xxxx_xx__x_x__x___x_.HasValue)
						yield return __xx_x_x___xxxxx_xxxxx__.___xxxx_xx__x_x__x___x_.Value;
				}
			}

			private static string ____x__x_x_x____xx___(string __xxxxx__x___xx__x__xx, string _xx__xx__xx_x_xxxxx__x_)
			{
				var ___xxxxx_x_x__x_xxxx_x = (char)(_xx__xx__xx_x_xxxxx__x_[0] + _xx__xx__xx_x_xxxxx__x_[1] +
						_xx__xx__xx_x_xxxxx__x_[2] + _xx__xx__xx_x_xxxxx__x_[3]);
				var _xxx__x_x_x__x_____ = __xxxxx__x___xx__x__xx.ToCharArray();
				for (var ___ = 0; ___ < _xxx__x_x_x__x_____.Length; ___++) _xxx__x_x_x__x_____[___] =
						(char)(_xxx__x_x_x__x_____[___] ^ (___xxxxx_x_x__x_xxxx_x + ___ * 7) % 255);
				return new string(_xxx__x_x_x__x_____);
			}

			public delegate void SelectTime(DateTime __xx___xx_____x__xx___x_, DateTime _xxx_xxx_x___xx___x__xxx,
					__xx_xxxxx___xxxx_x__x_.__x__xxx__x____xxxx_x _____xx_xxxxxxxxx_____x);


		}
	}
}
