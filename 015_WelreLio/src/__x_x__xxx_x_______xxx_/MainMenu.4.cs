using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio;
using Xwt;
using System.Text.RegularExpressions;

namespace WelreLio.__x_x__xxx_x_______xxx_
{
	public partial class MainMenu
	{
		private static readonly WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.ILogger _____x___xx__xx_x____x = WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___._x___xxxx_x_____xxx.GetLogger(____xxxxxxxx_xx_xxxx__("2\u0005\u00119ðèùù°áÉÀÑµ§¿ø\u009E\u008B\u0086\u009F\u0098olBwsELWK", ""));

		private static Dictionary<string, WelreLio.__x_x__xxx_x_______xxx_.____x___xxxxxxx_____x_._x_x_____xx_xxxx__x__xx_> _xxxx_x__xx__x_x_xxx____ = new Dictionary<string, WelreLio.__x_x__xxx_x_______xxx_.____x___xxxxxxx_____x_._x_x_____xx_xxxx__x__xx_>();
		private static Dictionary<Type, WelreLio.__x_x__xxx_x_______xxx_.____x___xxxxxxx_____x_._x_x_____xx_xxxx__x__xx_> _x_x_____________xx__xxx = new Dictionary<Type, WelreLio.__x_x__xxx_x_______xxx_.____x___xxxxxxx_____x_._x_x_____xx_xxxx__x__xx_>();
		private static Dictionary<KeyboardKey, Dictionary<KeyboardKeyModifiers, List<WelreLio.__x_x__xxx_x_______xxx_.____x___xxxxxxx_____x_._x_x_____xx_xxxx__x__xx_>>> _x_x____xxx_x_x_xxx__xx_ = new Dictionary<KeyboardKey, Dictionary<KeyboardKeyModifiers, List<WelreLio.__x_x__xxx_x_______xxx_.____x___xxxxxxx_____x_._x_x_____xx_xxxx__x__xx_>>>();
		private static Dictionary<string, _x_x___x_x______x___> __xxxx_x_xx_x______xxx_ = new Dictionary<string, _x_x___x_x______x___>();

		private static List<KeyValuePair<KeyboardKey, KeyboardKeyModifiers>> _x__xxx_xxx_xx___x____ = new List<KeyValuePair<KeyboardKey, KeyboardKeyModifiers>>();
		private static List<KeyValuePair<KeyboardKey, KeyboardKeyModifiers>> __xxx_____xxx_xxxxxx_x = new List<KeyValuePair<KeyboardKey, KeyboardKeyModifiers>>();
		private static Regex _xxxx_x_x__x_xx_x_x_xx_ = new Regex(____xxxxxxxx_xx_xxxx__("ö\u0087\u0089\u0081\u0090²¢¼Þ¼°©§Y!;E{\u000F\u0011\tj\"&$=a=3(&ß£¹ËÃ\u0081", "Ç@\r\u0093ÚÝþs"));

		private static List<Guid> _xxxx___x_xx___x__x_x_ = new List<Guid>();
		private static List<Action> ____xxxx_____x___xx_x = new List<Action>();
		private static int __xx_x_x_x__x_x_x__xx_x = 0;
		private static readonly string _xxx__x_xxxx_xxxx___xx_x= ____xxxxxxxx_xx_xxxx__("([YiB\n", "s\u000F$Y\u008D");

		private static DateTime _x_xx__x____xx__xx_xxx_x = DateTime.MinValue;

		public static bool ___xx__x_xxx___x__x__xxx(KeyboardKey _x__x___xxxxx_xxxx_x_xx_, KeyboardKeyModifiers _xx____xxxx____xxxxxx, bool ___x_xx_xxx__xx__xxxxx_)
		{
			_x_xx__x____xx__xx_xxx_x = DateTime.UtcNow;
			if (_x_x__x_xx___xx______xx_ != null)
			{
				____xxx_xxxx____xxx_xxx ____xxx_xxxx____xxx_xxx = new ____xxx_xxxx____xxx_xxx(_x__x___xxxxx_xxxx_x_xx_, _xx____xxxx____xxxxxx, ___x_xx_xxx__xx__xxxxx_);
				_x_x__x_xx___xx______xx_(null, ____xxx_xxxx____xxx_xxx);
				if (____xxx_xxxx____xxx_xxx._xxx_x_x_xxxx___xxx_x_xx)
					return true;
			}

			if (_x__x___xxxxx_xxxx_x_xx_.ConsoleKey == ConsoleKey.Enter)
			{
				if (___x_xx_xxx__xx__xxxxx_)
					return false;
			}

			if (_xx_xx__xx__xx_x__xxx(_x__x___xxxxx_xxxx_x_xx_, _xx____xxxx____xxxxxx)){
				return true;
			}
			bool __xxx = false;
			if (___x__xx_x____x___x_xxx_.__xxx___xx__xx__x_xx != null && ___x__xx_x____x___x_xxx_.__xxx___xx__xx__x_xx.__x__x_xx____xxx__x_x_xx != null)
			{
				if (___x__xx_x____x___x_xxx_.__xxx___xx__xx__x_xx.__x__x_xx____xxx__x_x_xx._x_x__xx_____x_x__x_x_xx)
				{
					if (_x__x___xxxxx_xxxx_x_xx_.ConsoleKey == ConsoleKey.Spacebar)
					{
						if (!global::WelreLio.Common.PlatformInfo.IsMac
							|| (_xx____xxxx____xxxxxx & ~(KeyboardKeyModifiers.Shift | KeyboardKeyModifiers.Control)) == 0)
						{
							__xxx = true;
						}
					}
					if (_x__x___xxxxx_xxxx_x_xx_.ConsoleKey == ConsoleKey.Escape &&
							_xx____xxxx____xxxxxx == 0 && !___x__xx_x____x___x_xxx_._xxxx___xx_x_xxx_xxxxx.___xx__xx___x_xx__x_xx_)
					{
						if (___x__xx_x____x___x_xxx_.__xxx___xx__xx__x_xx.___xx_xx_xxx__x_x_xxx_x)
						{
							___x__xx_x____x___x_xxx_.__xxx___xx__xx__x_xx.___xx_xx_xxx__x_x_xxx_x = false;
							return true;
						}
						else if (___x__xx_x____x___x_xxx_.__xxx___xx__xx__x_xx.WindowState == WindowState.FullScreen)
						{
							_x_x__x_xx_xx_xx__xx._x_xxx_x___xx_____xx_xx.__x_x_xxxx__xxx_x__xx_x(___x__xx_x____x___x_xxx_.__xxx___xx__xx__x_xx);
							return true;
						}
						else if (!___x__xx_x____x___x_xxx_.__xxx___xx__xx__x_xx.__x__x_xx____xxx__x_x_xx._x___xxx____x_x_____x_xx._x_x____xx____xxx_x)
						{
							___x__xx_x____x___x_xxx_.__xxx___xx__xx__x_xx.__x__x_xx____xxx__x_x_xx._x___xxx____x_x_____x_xx.__xx_xx_x___xx_x____xx_x();
							return true;
						}
					}
				}
				else if (___x__xx_x____x___x_xxx_.__xxx___xx__xx__x_xx.__x__x_xx____xxx__x_x_xx._____x________xx_xxx_x.______xx_x_xxx___x___x)
				{
					if (_x__x___xxxxx_xxxx_x_xx_.ConsoleKey == ConsoleKey.Escape)
					{
						___x__xx_x____x___x_xxx_.__xxx___xx__xx__x_xx.__x__x_xx____xxx__x_x_xx._____x________xx_xxx_x.___x__xxxx_x_x__x___ = "";
						return true;
					}
                    if (_x__xxx_xxx_xx___x____.Where((KeyValuePair<KeyboardKey, KeyboardKeyModifiers> __xxx_x_xxx_x_xx___x__x) => __xxx_x_xxx_x_xx___x__x.Key == _x__x___xxxxx_xxxx_x_xx_ && __xxx_x_xxx_x_xx___x__x.Value == _xx____xxxx____xxxxxx).Count() > 0)
                    {
                        _x_x__x_xx_xx_xx__xx._x_xxx_x___xx_____xx_xx._xx___xxxx_xx_xxxxxx__x();
                        return false;
                    }
                    if (__xxx_____xxx_xxxxxx_x.Where((KeyValuePair<KeyboardKey, KeyboardKeyModifiers> __xxx_x_xxx_x_xx___x__x) => __xxx_x_xxx_x_xx___x__x.Key == _x__x___xxxxx_xxxx_x_xx_ && __xxx_x_xxx_x_xx___x__x.Value == _xx____xxxx____xxxxxx).Count() > 0)
                    {
                        _x_x__x_xx_xx_xx__xx._x_xxx_x___xx_____xx_xx._xxxx_x_x_xxxx__x_xxxxxx();
                        return false;
                    }
                } else
				{
					if (WelreLio.__x_x__xxx_x_______xxx_.__x__x_x_xxx__x__xx_xx__.__xx____xx_x__xx___xxx_._x_x_x__xxxxx_xx_xx____ == null)
					{
						if (_x__x___xxxxx_xxxx_x_xx_.ConsoleKey == ConsoleKey.Escape && !___x__xx_x____x___x_xxx_.__xxx___xx__xx__x_xx.__x__x_xx____xxx__x_x_xx._x___xxx____x_x_____x_xx._x_x____xx____xxx_x)
						{
							___x__xx_x____x___x_xxx_.__xxx___xx__xx__x_xx.__x__x_xx____xxx__x_x_xx._x___xxx____x_x_____x_xx.__xx_xx_x___xx_x____xx_x();
							return true;
						}

						if (_x__x___xxxxx_xxxx_x_xx_.ConsoleKey == ConsoleKey.Escape &&
							_xx____xxxx____xxxxxx == 0)
						{
							if (___x__xx_x____x___x_xxx_.__xxx___xx__xx__x_xx.___xx_xx_xxx__x_x_xxx_x)
							{
								___x__xx_x____x___x_xxx_.__xxx___xx__xx__x_xx.___xx_xx_xxx__x_x_xxx_x = false;
								return true;
							}
							else if (___x__xx_x____x___x_xxx_.__xxx___xx__xx__x_xx.WindowState == WindowState.FullScreen)
							{
								_x_x__x_xx_xx_xx__xx._x_xxx_x___xx_____xx_xx.__x_x_xxxx__xxx_x__xx_x(___x__xx_x____x___x_xxx_.__xxx___xx__xx__x_xx);
								return true;
							}
						}

						if (_xx____xxxx____xxxxxx == 0)
						{
							if (_x__x___xxxxx_xxxx_x_xx_.ConsoleKey == ConsoleKey.UpArrow ||
								_x__x___xxxxx_xxxx_x_xx_.ConsoleKey == ConsoleKey.DownArrow ||
								_x__x___xxxxx_xxxx_x_xx_.ConsoleKey == ConsoleKey.LeftArrow ||
								_x__x___xxxxx_xxxx_x_xx_.ConsoleKey == ConsoleKey.RightArrow ||
								_x__x___xxxxx_xxxx_x_xx_.ConsoleKey == ConsoleKey.Enter ||
								_x__x___xxxxx_xxxx_x_xx_.ConsoleKey == ConsoleKey.Escape)
								return false;
						}

                        if (_x__xxx_xxx_xx___x____.Where((KeyValuePair<KeyboardKey, KeyboardKeyModifiers> __xxx_x_xxx_x_xx___x__x) => __xxx_x_xxx_x_xx___x__x.Key == _x__x___xxxxx_xxxx_x_xx_ && __xxx_x_xxx_x_xx___x__x.Value == _xx____xxxx____xxxxxx).Count() > 0)
                        {
                            _x_x__x_xx_xx_xx__xx._x_xxx_x___xx_____xx_xx._xx___xxxx_xx_xxxxxx__x();
                            return false;
                        }
                        if (__xxx_____xxx_xxxxxx_x.Where((KeyValuePair<KeyboardKey, KeyboardKeyModifiers> __xxx_x_xxx_x_xx___x__x) => __xxx_x_xxx_x_xx___x__x.Key == _x__x___xxxxx_xxxx_x_xx_ && __xxx_x_xxx_x_xx___x__x.Value == _xx____xxxx____xxxxxx).Count() > 0)
                        {
                            _x_x__x_xx_xx_xx__xx._x_xxx_x___xx_____xx_xx._xxxx_x_x_xxxx__x_xxxxxx();
                            return false;
                        }
                    }
					
				}

			}

			bool _____xxx_xxx__xx_xx = false;
			if (_x__x___xxxxx_xxxx_x_xx_.ConsoleKey == ConsoleKey.Enter && _xxxxxx_xx_x_xx_____x__x._xx_x__x__x__x__xxx_x__)
			{
				_____xxx_xxx__xx_xx = true;
			}
            if(_____xxx_xxx__xx_xx == false &&
                _x_x____xxx_x_x_xxx__xx_.ContainsKey(_x__x___xxxxx_xxxx_x_xx_) && _x_x____xxx_x_x_xxx__xx_[_x__x___xxxxx_xxxx_x_xx_].ContainsKey(_xx____xxxx____xxxxxx))
			{
				_x____x____xx_x_xx_x_x_ id = new _x____x____xx_x_xx_x_x_(_x_x__x_x_x__xxx__xxxxx._x__xxx_xxxx____xxx__x_);
				List<WelreLio.__x_x__xxx_x_______xxx_.____x___xxxxxxx_____x_._x_x_____xx_xxxx__x__xx_> __xxxx = _x_x____xxx_x_x_xxx__xx_[_x__x___xxxxx_xxxx_x_xx_][_xx____xxxx____xxxxxx];
				if (__xxxx.Count > 1)
				{
					List<WelreLio.__x_x__xxx_x_______xxx_.____x___xxxxxxx_____x_._x_x_____xx_xxxx__x__xx_> activeCmdList = __xxxx.Where(__x_x__x_xx_xx__x_x__x_x => __x_x__x_xx_xx__x_x__x_x is WelreLio.__x_x__xxx_x_______xxx_.____x___xxxxxxx_____x_.___x_xx__xx____x___x_x).ToList();
                    if (activeCmdList.Count > 0 && activeCmdList[0]._x__xx_x__xxxxx__x_xx_(id))
					{
						__xxxx = activeCmdList;
					}
				}

				foreach (WelreLio.__x_x__xxx_x_______xxx_.____x___xxxxxxx_____x_._x_x_____xx_xxxx__x__xx_ _xx__xx_x___x_x_x_x___ in __xxxx)
				{
					if (_xx__xx_x___x_x_x_x___.___xx___x__xx_xx_x__xxx && !_xx__xx_x___x_x_x_x___.____x__xxxxx__x__xx_)
					{
						if (_xx____xxxx____xxxxxx != KeyboardKeyModifiers.None || _x__x___xxxxx_xxxx_x_xx_.ConsoleKey >= ConsoleKey.F1 &&
							_x__x___xxxxx_xxxx_x_xx_.ConsoleKey <= ConsoleKey.F24 ||
							___x__xx_x____x___x_xxx_.____x__xx___x__xx_xx_xxx == null || ___x__xx_x____x___x_xxx_.___x___xxxxxx_x___xxxxx_._x_x__xx_____x_x__x_x_xx)
						{
							if (_xx__xx_x___x_x_x_x___._x__xx_x__xxxxx__x_xx_(id))
							{
								if (_xx__xx_x___x_x_x_x___.____xx_xx__xxxx_x_xx_x_x || _xx__xx_x___x_x_x_x___.____x_____x_xxx__xxx_xx(id))
								{
									_xx__xx_x___x_x_x_x___.___xxxx__xx__x___x__xxx_(id);
									__xxx = true;
								}
							}


						}
					}
				}
			}

			if (__xxx == false && ___x__xx_x____x___x_xxx_.__xxx___xx__xx__x_xx != null && ___x__xx_x____x___x_xxx_.__xxx___xx__xx__x_xx.__x__x_xx____xxx__x_x_xx != null)
			{

				if (_x__x___xxxxx_xxxx_x_xx_.ConsoleKey == ConsoleKey.Tab)
				{
					if (___x__xx_x____x___x_xxx_.__xxx___xx__xx__x_xx.__x__x_xx____xxx__x_x_xx._x_x__xx_____x_x__x_x_xx ||
						___x__xx_x____x___x_xxx_.__xxx___xx__xx__x_xx.__x__x_xx____xxx__x_x_xx._____x________xx_xxx_x.______xx_x_xxx___x___x)
					{
						return true;
					}
				}


			}
            return __xxx;
        }

		
	}
}
