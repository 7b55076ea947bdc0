using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xwt;

namespace WelreLio.__x_x__xxx_x_______xxx_
{
	public partial class MainMenu
	{
		public static void __xxxxx_x__x__xxxxxx_xxx()
		{
			if (File.Exists(_x_x__x_xx_xx_xx__xx.__xxxxxxx_xx____xx_x_xx._xx__xx_xx__x__x___xx__x()))
			{
				string _xxx_xx_xxxxxx__x__x__ = _x_x__x_xx_xx_xx__xx.__xxxxxxx_xx____xx_x_xx._xx__xx_xx__x__x___xx__x();
				string _xxx_xxxx_xxxxxx_x__x = _x_x__x_xx_xx_xx__xx.__xxxxxxx_xx____xx_x_xx._xx_x_xxx_xx_____xxx___();
				Dictionary<____x___xxxxxxx_____x_._x_x_____xx_xxxx__x__xx_, IInputBinding> _xx_xx_x_xx__x_xxx_x__x = _x_xx_xx___xxx__xxxx____(_xxx_xxxx_xxxxxx_x__x);
				Dictionary<____x___xxxxxxx_____x_._x_x_____xx_xxxx__x__xx_, IInputBinding> _xx_xx_xx___xxx__xxxx____ = _x_xx_xx___xxx__xxxx____(_xxx_xx_xxxxxx__x__x__);
				bool flag = false;
				foreach (IInputBinding _x_xx_xx__x_xx_xx___x in _xx_xx_x_xx__x_xxx_x__x.Values)
				{
					_x___xxx___xx_x__x_x_x__ _xx_x_x__xx___x_xx_x = _x_xx_xx__x_xx_xx___x as _x___xxx___xx_x__x_x_x__;
					bool flag2 = false;
					foreach (IInputBinding _x_xx_x_xx___x_________ in _xx_xx_xx___xxx__xxxx____.Values)
					{
						if (_xx_x_x__xx___x_xx_x.__x__xx__x____xx_xx_x == (_x_xx_x_xx___x_________ as _x___xxx___xx_x__x_x_x__).__x__xx__x____xx_xx_x && _xx_x_x__xx___x_xx_x._x_xx_xx_xxx__x_________ == (_x_xx_x_xx___x_________ as _x___xxx___xx_x__x_x_x__)._x_xx_xx_xxx__x_________)
						{
							flag2 = true;
							break;
						}
					}
					if (!flag2)
					{
						____x___xxxxxxx_____x_._x_x_____xx_xxxx__x__xx_ _x__x__x_xx_xx__x_x__x_x = _xx_xx_x_xx__x_xxx_x__x.Keys.FirstOrDefault((____x___xxxxxxx_____x_._x_x_____xx_xxxx__x__xx_ __x_x__x_xx_xx__x_x__x_x) => _xx_xx_x_xx__x_xxx_x__x[__x_x__x_xx_xx__x_x__x_x] == _x_xx_xx__x_xx_xx___x);
						if (_x__x__x_xx_xx__x_x__x_x != null && !_xx_xx_xx___xxx__xxxx____.Keys.Contains(_x__x__x_xx_xx__x_x__x_x))
						{
							_x__x__x_xx_xx__x_x__x_x.________x__xxxxx_x_xx__x.Add(_x_xx_xx__x_xx_xx___x as _x___xxx___xx_x__x_x_x__);
							_____x___xx__xx_x____x.__x_x_____xx_xx__x__xxx_(
								_x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(
									____xxxxxxxx_xx_xxxx__("#\r\u0014\u0012\u001A¥çöãÃÇÎÄÙä¢¼©\u0095\u0093Î\u0097\u0095jo{wG\u0007HZNc", "fô&à\u0007dõåTP") + _x__x__x_xx_xx__x_x__x_x.__xxx___xx_xxx__xx___x__,
									Array.Empty<object>()
								),
								1314
							);
							flag = true;
						}
					}
				}
				if (flag)
				{
					_xx_xxx________xx____xx_();
					__xxxxx_xxxx__x_xxx_xx_x(_xxx_xx_xxxxxx__x__x__);
				}
			}
		}

		private static IInputBinding _x_x_x_xx_x__x____x_(string _xx_xx_xxxx__xxx___xxx_x)
		{
			bool _xx_xx_xx_xxx__x__x_ = false;
			if (_xx_xx_xxxx__xxx___xxx_x.EndsWith(____xxxxxxxx_xx_xxxx__("?F\u007F", ""), StringComparison.InvariantCulture))
			{
				_xx_xx_xx_xxx__x__x_ = true;
				_xx_xx_xxxx__xxx___xxx_x = _xx_xx_xxxx__xxx___xxx_x.Replace("+Plus", ____xxxxxxxx_xx_xxxx__("¹åý", ""));
			}
			Match _xx_xx_xx_x___xx___ = MainMenu._xxxx_x_x__x_xx_x_x_xx_.Match(_xx_xx_xxxx__xxx___xxx_x);
			string _x__xxx_x__x_xxx__x_ = _xx_xx_xx_x___xx___.Groups[____xxxxxxxx_xx_xxxx__("\u0004..\0", "\u0086\\M ¹å")].Value;
			string _xx__x___xxx__xxx____ = _xx_xx_xx_x___xx___.Groups[____xxxxxxxx_xx_xxxx__("º\u0092\u0096wl", "L\u009F}\u0083P\u00A0qº³ù\u0006¢O")].Value;
			if (_xx_xx_xx_xxx__x__x_)
			{
				_xx__x___xxx__xxx____ = _xx__x___xxx__xxx____.Replace(____xxxxxxxx_xx_xxxx__("+{", "ôE*\u009BÆê\u0014»CP"), ____xxxxxxxx_xx_xxxx__("%H", "§ëö\u0083\u0091HN"));
			}
			if (_x__xxx_x__x_xxx__x_ == "Keyboard")
			{
				return _x_x_xxx_x_x__xx___xx__x(_xx__x___xxx__xxx____);
			}
			_____x___xx__xx_x____x._xx_x___xx_xxxx_xx_x__x(
				_x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(
					____xxxxxxxx_xx_xxxx__("¢ü¾è¾\u0083ÃÂ\u0098Ñ©¹ôºÂ\u009F\u0091\u009B\u0097b-vrLMYYYe8**\u0004", ""),
					new object[] { _x__xxx_x__x_xxx__x_ }
				),
				1348
			);
			return null;
		}

		private static _x___xxx___xx_x__x_x_x__ _x_x_xxx_x_x__xx___xx__x(string _xxxx_x__xx_x__x__xxxx_)
		{
			_x___xxx___xx_x__x_x_x__ _xx_xxx__x___x_x___x__ = new _x___xxx___xx_x__x_x_x__();
			string[] _xxxxx__x___xx___xxxx_ = _xxxx_x__xx_x__x__xxxx_.Split(new char[1] { '+' }, StringSplitOptions.RemoveEmptyEntries);
			if (_xxxxx__x___xx___xxxx_.Length == 0)
			{
				_____x___xx__xx_x____x.__x__xx__xx___xxxx_xxxx(
					_x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(
						____xxxxxxxx_xx_xxxx__("sP4?+y\u000B\u0002\u0017U\u001FìçóññÇÙÝÔ¬é¶¸«\u008B\u0088", "kpíl\u0005rBF9"),
						Array.Empty<object>()
					),
					1359
				);
				return null;
			}
			string __x___xx___xxx_xx__x____ = _xxxxx__x___xx___xxxx_[_xxxxx__x___xx___xxxx_.Length - 1];
			_xx_xxx__x___x_x___x__.__x__xx__x____xx_xx_x = KeyboardKey.AllKeys.SingleOrDefault((KeyboardKey __xxx_x_xxx_x_xx___x__x) => __xxx_x_xxx_x_xx___x__x.ConfigurationString == __x___xx___xxx_xx__x____);
			if (_xx_xxx__x___x_x___x__.__x__xx__x____xx_xx_x == null)
			{
				_____x___xx__xx_x____x._xx_x___xx_xxxx_xx_x__x(
					_x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(
						____xxxxxxxx_xx_xxxx__("Ûz8r4=MX\u0012W/3n4|\u0015\u000B\u001D\u0011\u001B¦æñâ\u0082ÀÔÒÐ±¥µ³\u0084\u009A", "M¦\u0007þ\u001Cü?¨Ü>#\t"),
						new object[] { __x___xx___xxx_xx__x____ }
					),
					1367
				);
				return null;
			}
			if (_xxxxx__x___xx___xxxx_.Length > 1)
			{
				for (int _xxx_xx__xxx___xxx___x_ = 0; _xxx_xx__xxx___xxx___x_ < _xxxxx__x___xx___xxxx_.Length - 1; _xxx_xx__xxx___xxx___x_++)
				{
					string _xx_x_x_________x_x___ = _xxxxx__x___xx___xxxx_[_xxx_xx__xxx___xxx___x_];
					switch (_xx_x_x_________x_x___)
					{
					case "Cmd":
						_xx_xxx__x___x_x___x__._x_xx_xx_xxx__x_________ |= KeyboardKeyModifiers.Command;
						break;
					case "Ctrl":
						_xx_xxx__x___x_x___x__._x_xx_xx_xxx__x_________ |= KeyboardKeyModifiers.Control;
						break;
					case "Alt":
						_xx_xxx__x___x_x___x__._x_xx_xx_xxx__x_________ |= KeyboardKeyModifiers.Alt;
						break;
					case "Shift":
						_xx_xxx__x___x_x___x__._x_xx_xx_xxx__x_________ |= KeyboardKeyModifiers.Shift;
						break;
					}
				}
			}
			return _xx_xxx__x___x_x___x__;
		}

		private static string __xx___xxx_____xx_xxx_x(KeyboardKeyModifiers __x_xxxxx___xxx___xxxxx)
		{
			string _xx___xxx__x__x_xxxx__ = "";
			if (__x_xxxxx___xxx___xxxxx.HasFlag(KeyboardKeyModifiers.Alt))
			{
				_xx___xxx__x__x_xxxx__ += ____xxxxxxxx_xx_xxxx__("sU4l", "~\u009DØ=\u0091O");
			}
			if (__x_xxxxx___xxx___xxxxx.HasFlag(KeyboardKeyModifiers.Shift))
			{
				_xx___xxx__x__x_xxxx__ += ____xxxxxxxx_xx_xxxx__(")éáéâ¶", "[Â\u0095Æ«XBôÍð.");
			}
			if (__x_xxxxx___xxx___xxxxx.HasFlag(KeyboardKeyModifiers.Command))
			{
				_xx___xxx__x__x_xxxx__ += ____xxxxxxxx_xx_xxxx__("ÛòÂ\u0086", "");
			}
			if (__x_xxxxx___xxx___xxxxx.HasFlag(KeyboardKeyModifiers.Control))
			{
				_xx___xxx__x__x_xxxx__ += ____xxxxxxxx_xx_xxxx__(";\u000Bôá¿", "!Ñv\u000FÂc");
			}
			return _xx___xxx__x__x_xxxx__;
		}

		private static MenuItem _xxxxxx___x_x___x___x_(_xx_xxxx_x___xxx__xxx_x_ _x__x___xxx__xx____xx_x)
		{
			_x____x____xx_x_xx_x_x_ __xx__x___xx_x_x______x_ = new _x____x____xx_x_xx_x_x_(
				_x_x__x_x_x__xxx__xxxxx._xxxx______x___x_x_____x
			);
			MenuItem _xxx__xxxxx_x___x_x__x;
			if (_x__x___xxx__xx____xx_x._x___x_xxxx_____xx___._x_xxxxx___xxx_xxxx_____(__xx__x___xx_x_x______x_))
			{
				_xxx__xxxxx_x___x_x__x = __x__x__xxxxx___x__xx__._x_xxxx__x_x_x_xxxxx__xx(
					_x__x___xxx__xx____xx_x.___x__x__xxxx____xx__x_x(__xx__x___xx_x_x______x_),
					false
				);
				((CheckBoxMenuItem)_xxx__xxxxx_x___x_x__x).Checked = true;
			}
			else
			{
				_xxx__xxxxx_x___x_x__x = new MenuItem(
					_x__x___xxx__xx____xx_x.___x__x__xxxx____xx__x_x(__xx__x___xx_x_x______x_)
				);
			}
			if (_x__x___xxx__xx____xx_x._x___x_xxxx_____xx___._x__xx_x__xxxxx__x_xx_(__xx__x___xx_x_x______x_))
			{
				_xxx__xxxxx_x___x_x__x.Clicked += delegate
				{
					_x__x___xxx__xx____xx_x._x___x_xxxx_____xx___.___xxxx__xx__x___x__xxx_(__xx__x___xx_x_x______x_);
				};
			}
			else
			{
				_xxx__xxxxx_x___x_x__x.Sensitive = false;
			}
			string _xxx__xx___x____x_x__ = _x__x___xxx__xx____xx_x._x___x_xxxx_____xx___._x__xxx_x____xxx_xx_xx_(__xx__x___xx_x_x______x_);
			if (_xxx__xx___x____x_x__ != _xxx__xxxxx_x___x_x__x.Label)
			{
				_xxx__xxxxx_x___x_x__x.ToolTip = _xxx__xx___x____x_x__;
			}
			_x___xxx___xx_x__x_x_x__ _x_x_x__x____xx_xx_x = _x__x___xxx__xx____xx_x._x___x_xxxx_____xx___.________x__xxxxx_x_xx__x.OfType<_x___xxx___xx_x__x_x_x__>().FirstOrDefault();
			if (_x_x_x__x____xx_xx_x != null)
			{
				KeyShortcut _xx_x_xx__xxx___x____ = new KeyShortcut(_x_x_x__x____xx_xx_x.__x__xx__x____xx_xx_x, _x_x_x__x____xx_xx_x._x_xx_xx_xxx__x_________);
				_xxx__xxxxx_x___x_x__x.Shortcut = _xx_x_xx__xxx___x____;
			}
			return _xxx__xxxxx_x___x_x__x;
		}

		private static List<MenuItem> _x__x__xx_x_x__xxxxxx__x(___x__xx_x____x___x_xxx_ _x_x_xx_x_xx_xxxxxx_x__x, _xx_xxxx_x___xxx__xxx_x_ __x_x_x_x_xx__xx___x____)
		{
			MenuItem _x_x___xx___x_xx_x_x_x_;
			List<MenuItem> _xxx_xxx_xx___x_xxxx_xx = new List<MenuItem>();
			_x____x____xx_x_xx_x_x_ _x_x__x_xx_xx_x______x_ = new _x____x____xx_x_xx_x_x_(
				_x_x__x_x_x__xxx__xxxxx._xxxx______x___x_x_____x
			);
			MenuItem _xx__x___xxx__xx___;
			MenuItem _xx__x___xxx__xx_x_;
			MenuItem _xxx__xxxxx_x___x_x__x;
			MenuItem _xxx_xxx__xx_xx_x___;
			switch (__x_x_x_x_xx__xx___x____._x_______xxxxx___x___x_)
			{
			case __xxx_xx_x__x_x_x__xxx_x._xxxxx___xxxxx________x:
				if (__x_x_x_x_xx__xx___x____._x___x_xxxx_____xx___.__xxx___xx_xxx__xx___x__ == ____xxxxxxxx_xx_xxxx__("ÈðòÖ\u0087åÙÚª", ""))
				{
					_xxx_xxx_xx___x_xxxx_xx.AddRange(_xxx_____x_xx_x__x___xxx(__x_x_x_x_xx__xx___x____, true));
				}
				else if (__x_x_x_x_xx__xx___x____._x___x_xxxx_____xx___.__xxx___xx_xxx__xx___x__ == ____xxxxxxxx_xx_xxxx__("Fnxl1tHPT", ""))
				{
					_xxx_xxx_xx___x_xxxx_xx.AddRange(_xxx_____x_xx_x__x___xxx(__x_x_x_x_xx__xx___x____, false));
				}
				else
				{
					_x_x___xx___x_xx_x_x_x_ = _xxxxxx___x_x___x___x_(__x_x_x_x_xx__xx___x____);
					_xxx_xxx_xx___x_xxxx_xx.Add(_x_x___xx___x_xx_x_x_x_);
				}
				break;
			case __xxx_xx_x__x_x_x__xxx_x.__xxx___x__x_xx____x__x_:
				_x_x___xx___x_xx_x_x_x_ = _x_x__xx_xx__xx__x______();
				_xxx_xxx_xx___x_xxxx_xx.Add(_x_x___xx___x_xx_x_x_x_);
				break;
			case __xxx_xx_x__x_x_x__xxx_x.____xxx____xxx_x__x_xx:
				_xxx_xxx_xx___x_xxxx_xx.AddRange(_x_xxx__xxx__xx_x_xx___x());
				break;
			case __xxx_xx_x__x_x_x__xxx_x._xxx___xx___xx_____x_:
				_xxx_xxx_xx___x_xxxx_xx.AddRange(___xxx__xxxxx_x_x_xx__xx());
				break;
			case __xxx_xx_x__x_x_x__xxx_x.___x___x_x___x_xx_x__x_:
				_x_x___xx___x_xx_x_x_x_ = new MenuItem("-");
				_xxx_xxx_xx___x_xxxx_xx.Add(_x_x___xx___x_xx_x_x_x_);
				break;
			case __xxx_xx_x__x_x_x__xxx_x.__xx_x________xx__xxxxx_:
				_xx__x___xxx__xx___ = _xxx___x___xxxx_xxxx__x(__x_x_x_x_xx__xx___x____, __x_x_x_x_xx__xx___x____._x_______xxxxx___x___x_);
				if (_xx__x___xxx__xx___ != null)
				{
					_xxx_xxx_xx___x_xxxx_xx.Add(_xx__x___xxx__xx___);
				}
				break;
			case __xxx_xx_x__x_x_x__xxx_x.__xx_x_____x_x_x__x__xx:
				_xx__x___xxx__xx_x_ = _xxx___x___xxxx_xxxx__x(__x_x_x_x_xx__xx___x____, __x_x_x_x_xx__xx___x____._x_______xxxxx___x___x_);
				if (_xx__x___xxx__xx_x_ != null)
				{
					_xxx_xxx_xx___x_xxxx_xx.Add(_xx__x___xxx__xx_x_);
				}
				break;
			case __xxx_xx_x__x_x_x__xxx_x._x___xxx____xxxxx_x__xx_:
				_xxx__xxxxx_x___x_x__x = _xxxx____xx___x_x_x__x_(__x_x_x_x_xx__xx___x____);
				if (_xxx__xxxxx_x___x_x__x != null)
				{
					_xxx_xxx_xx___x_xxxx_xx.Add(_xxx__xxxxx_x___x_x__x);
				}
				break;
			case __xxx_xx_x__x_x_x__xxx_x._xx_____xxxxx_x_x__xxxxx:
				_xxx_xxx_xx___x_xxxx_xx.Add(___xx_xx_x___xxx_x____xx(__x_x_x_x_xx__xx___x____));
				break;
			case __xxx_xx_x__x_x_x__xxx_x.__x_xxxxxx_xxx___x_x___:
				_xxx_xxx_xx___x_xxxx_xx.Add(_x___xx____x_x__xx_x(__x_x_x_x_xx__xx___x____));
				break;
			case __xxx_xx_x__x_x_x__xxx_x._x_xxxxxxxx_x_xxxx_xx_x_:
				_xxx_xxx_xx___x_xxxx_xx.Add(_x_xx_x_xx_xx___xx_xxx__(__x_x_x_x_xx__xx___x____));
				break;
			case __xxx_xx_x__x_x_x__xxx_x.____xxx__x_xxx__xx_x_x__:
				_xxx_xxx__xx_xx_x___ = _x__xxx_xx__x__xxx__x(__x_x_x_x_xx__xx___x____);
				if (_xxx_xxx__xx_xx_x___ != null)
				{
					_xxx_xxx_xx___x_xxxx_xx.Add(_xxx_xxx__xx_xx_x___);
				}
				break;
			case __xxx_xx_x__x_x_x__xxx_x.__x_xx__xxx___x_xx_x__x:
				_xxx_xxx_xx___x_xxxx_xx.Add(___xx_xx_____x___x_x__x_(__x_x_x_x_xx__xx___x____));
				break;
			case __xxx_xx_x__x_x_x__xxx_x.__xxxxxxxxx____x_xx_x__:
				_x_x___xx___x_xx_x_x_x_ = new MenuItem(
					__x_x_x_x_xx__xx___x____.___x__x__xxxx____xx__x_x(_x_x__x_xx_xx_x______x_)
				);
				_x_x___xx___x_xx_x_x_x_.SubMenu = new __x_xx_xx_xx_x___xxxxx();
				Guid _xxx_x_x___xx_____xxx__x = Guid.NewGuid();
				_x_x___xx___x_xx_x_x_x_.SubMenu.Opening += delegate
				{
					________x_xxx_x_x_xxxxx_(_xxx_x_x___xx_____xxx__x);
					if (global::WelreLio.Common.PlatformInfo.IsWindows)
					{
						_____x______xx______xxxx.__x__xx_x_xxx_x____x_x__(
							250,
							() =>
							{
								if (!_x_x___xx___x_xx_x_x_x_.IsSubMenuOpen)
								{
									_xx__xx______x____x____x(_xxx_x_x___xx_____xxx__x);
									return false;
								}
								return true;
							}
						);
					}
				};
				_x_x___xx___x_xx_x_x_x_.SubMenu.Closed += delegate
				{
					_xx__xx______x____x____x(_xxx_x_x___xx_____xxx__x);
				};
				_x_x___xx___x_xx_x_x_x_.SubMenu.Disposed += delegate
				{
					_xx__xx______x____x____x(_xxx_x_x___xx_____xxx__x);
				};
				_x_x___xx___x_xx_x_x_x_.SubMenu.Items.Add(_x_x__xx_xx__xx__x______());
				_x_x___xx___x_xx_x_x_x_.SubMenu.Opening += delegate
				{
					_xx__x__x_x_xxx__xx_(__x_x_x_x_xx__xx___x____, _x_x___xx___x_xx_x_x_x_.SubMenu, __x_x_x_x_xx__xx___x____._x_____x___x_xxx___xxx_, _x_x_xx_x_xx_xxxxxx_x__x, true, true);
				};
				_xxx_xxx_xx___x_xxxx_xx.Add(_x_x___xx___x_xx_x_x_x_);
				break;
			}
			return _xxx_xxx_xx___x_xxxx_xx;
		}

		private static List<MenuItem> _xxx_____x_xx_x__x___xxx(_xx_xxxx_x___xxx__xxx_x_ ___xxx__xx_xxxxxxxxx__x_, bool _x_x_x_xxxx__xxxx__)
		{
			List<MenuItem> _xxx___xxx_x_xx_xx___xx = new List<MenuItem>();
			_x_x_x_xxxx_xxxxx__xx_xx._x__xx_______xx____xx_x __xx_xxx_xxx_x_x_xxxx_x = ___x__xx_x____x___x_xxx_.____x__xx___x__xx_xx_xxx;
			if (__xx_xxx_xxx_x_x_xxxx_x != null)
			{
				_x__x__xx_______xxxxx__x.__x____xxxx__xxx_x____x.____x______xx_x_xxxxxx_x _xxx___x__xx__x_xxxxx_xxx = __xx_xxx_xxx_x_x_xxxx_x.___x_x____xx_x__xx_x__x();
				if (_x_x_x_xxxx__xxxx__)
				{
					List<_x__x__xx_______xxxxx__x.__x____xxxx__xxx_x____x.__x_x_xxxx_x_x___x___x_x> _x_xx_xx_x_x_xx_xx___ = _xxx___x__xx__x_xxxxx_xxx._xxxxx_xxx_xxxx_x____x__;
					_x_xx_xx_x_x_xx_xx___.Reverse();
					List<MenuItem> _xxx_x__x__xxxx_xx__x = new List<MenuItem>();
					int _x_x__x___xx_x_x___x_x = -1;
					foreach (_x__x__xx_______xxxxx__x.__x____xxxx__xxx_x____x.__x_x_xxxx_x_x___x___x_x item in _x_xx_xx_x_x_xx_xx___)
					{
						int ____x_xx__x_____x_xx_xxx = _x_x__x___xx_x_x___x_x;
						string _xxxx_xx_x___x_x_____x = _x_xx_xx_x_x_xx_xx___[_xxx_x__x__xxxx_xx__x.Count]._xxxxxxxx___xx_xxxxx_xxx;
						MenuItem _xxxxx__x_xx_xx_x_x_ = new MenuItem(
							_x__x__xx_______xxxxx__x.Translator.GetText(
								____xxxxxxxx_xx_xxxx__("QvMJO[Xm\u000F51+H8\u001A\u001Fí", "\u0097mæ&ÜÕ"),
								new string[] { _xxxx_xx_x___x_x_____x }
							)
						);
						_xxxxx__x_xx_xx_x_x_.Clicked += delegate
						{
							__xx_xxx_xxx_x_x_xxxx_x._xxx_______xx_x_xxx___(____x_xx__x_____x_xx_xxx);
							_x__x__xx_______xxxxx__x.___xxx______xx__xx__xx_x _x_x_xx_xx_x______x_xx = _x__x__xx_______xxxxx__x.___xxx______xx__xx__xx_x._xxx________x_x_xx_xxx(
								_x__x__xx_______xxxxx__x.Translator.GetText(
									____xxxxxxxx_xx_xxxx__(")\u000E\u0001\náàë»ÙÇÃÅ\u0096ê¨©»", ""),
									new string[]
									{
										____x_xx__x_____x_xx_xxx == -1 ? _xxxx_xx_x___x_x_____x : (-____x_xx__x_____x_xx_xxx).ToString() + ____xxxxxxxx_xx_xxxx__("ÛbieqpH^", "Ó··¸K")
									}
								),
								___x__xx_x____x___x_xxx_.____x__xx___x__xx_xx_xxx._x_xx______xx_x_x_xxxx_,
								___x__xx_x____x___x_xxx_.____x__xx___x__xx_xx_xxx._xxx___x__x___xxxxxxxx_x._xxxx___x__x___xx_x,
								_x__x__xx_______xxxxx__x.___xxx______xx__xx__xx_x.____x_x___xxxxx__xxx__x_._xxxx___x__x___xx_x,
								default(_x__x__xx_______xxxxx__x.__xx____x_xxxx__x_xxx___)
							);
							_x_x__x_xx_xx_xx__xx._x___xxxxx____xx__x_x_.__xxxxxx____x__x____x_(
								_x_x_xx_xx_x______x_xx
							);
						};
						_xxx_x__x__xxxx_xx__x.Add(_xxxxx__x_xx_xx_x_x_);
						_x_x__x___xx_x_x___x_x--;
					}
					if (_xxx_x__x__xxxx_xx__x.Count <= 1)
					{
						MenuItem _xxxx_x_x_xx_x_x__x = _xxxxxx___x_x___x___x_(___xxx__xx_xxxxxxxxx__x_);
						_xxx___xxx_x_xx_xx___xx.Add(_xxxx_x_x_xx_x_x__x);
					}
					else
					{
						MenuItem _xx____x___x_x_xx___ = new MenuItem(
							_x__x__xx_______xxxxx__x.Translator.GetText(____xxxxxxxx_xx_xxxx__("º\u009Bhx:NLM_", ""), 0, false)
						);
						_xxx___xxx_x_xx_xx___xx.Add(_xx____x___x_x_xx___);
						_xx____x___x_x_xx___.SubMenu = new __x_xx_xx_xx_x___xxxxx();
						MenuItem _x_xx____x_x_x___x__x = _xxxxxx___x_x___x___x_(___xxx__xx_xxxxxxxxx__x_);
						_xx____x___x_x_xx___.SubMenu.Items.Add(_x_xx____x_x_x___x__x);
						for (int i = 1; i < _xxx_x__x__xxxx_xx__x.Count; i++)
						{
							_xx____x___x_x_xx___.SubMenu.Items.Add(_xxx_x__x__xxxx_xx__x[i]);
						}
					}
				}
				else
				{
					List<_x__x__xx_______xxxxx__x.__x____xxxx__xxx_x____x.__x_x_xxxx_x_x___x___x_x> _xx_xxxxx_xxxx_xxxxx_xx = _xxx___x__xx__x_xxxxx_xxx._x_x__xx_x_x_x_xx_x_x;
					List<MenuItem> _x_x_x_x_xx_xx____ = new List<MenuItem>();
					int _xxx___xx_xx_xx___xx__xx = 1;
					foreach (_x__x__xx_______xxxxx__x.__x____xxxx__xxx_x____x.__x_x_xxxx_x_x___x___x_x _xx_x______x_xxx_x______2 in _xx_xxxxx_xxxx_xxxxx_xx)
					{
						string _xx_x______x_xxx_x______ = _xx_xxxxx_xxxx_xxxxx_xx[_x_x_x_x_xx_xx____.Count]._xxxxxxxx___xx_xxxxx_xxx;
						MenuItem _xxxx_x___x__x_x________ = new MenuItem(
							_x__x__xx_______xxxxx__x.Translator.GetText(
								"Tell {0} to what's on my mind...",
								new string[] { _xx_x______x_xxx_x______ }
							)
						);
						int ____x_xx__x_____x_xx_xxx = _xxx___xx_xx_xx___xx__xx;
						_xxxx_x___x__x_x________.Clicked += delegate
						{
							__xx_xxx_xxx_x_x_xxxx_x._xxx_______xx_x_xxx___(____x_xx__x_____x_xx_xxx);
							_x__x__xx_______xxxxx__x.___xxx______xx__xx__xx_x _x_x_xx_xx_x______x_xx = _x__x__xx_______xxxxx__x.___xxx______xx__xx__xx_x._xxx________x_x_xx_xxx(
								_x__x__xx_______xxxxx__x.Translator.GetText(
									____xxxxxxxx_xx_xxxx__("Z{V_R]$f\n24\u0010E \u001Cäè", "6rýpªPþ^fð7&rÙ"),
									new string[]
									{
										____x_xx__x_____x_xx_xxx == 1 ? _xx_x______x_xxx_x______ : ____x_xx__x_____x_xx_xxx.ToString() + ""
									}
								),
								___x__xx_x____x___x_xxx_.____x__xx___x__xx_xx_xxx._x_xx______xx_x_x_xxxx_,
								___x__xx_x____x___x_xxx_.____x__xx___x__xx_xx_xxx._xxx___x__x___xxxxxxxx_x._xxxx___x__x___xx_x,
								_x__x__xx_______xxxxx__x.___xxx______xx__xx__xx_x.____x_x___xxxxx__xxx__x_._xxxx___x__x___xx_x,
								default(_x__x__xx_______xxxxx__x.__xx____x_xxxx__x_xxx___)
							);
							_x_x__x_xx_xx_xx__xx._x___xxxxx____xx__x_x_.__xxxxxx____x__x____x_(
								_x_x_xx_xx_x______x_xx
							);
						};
						_x_x_x_x_xx_xx____.Add(_xxxx_x___x__x_x________);
						_xxx___xx_xx_xx___xx__xx++;
					}
					if (_x_x_x_x_xx_xx____.Count <= 1)
					{
						MenuItem _xxxx_x_x_xx_x_x__x = _xxxxxx___x_x___x___x_(___xxx__xx_xxxxxxxxx__x_);
						_xxx___xxx_x_xx_xx___xx.Add(_xxxx_x_x_xx_x_x__x);
					}
					else
					{
						MenuItem _x_x_xxx_xx_x_xxx___ = new MenuItem(
							_x__x__xx_______xxxxx__x.Translator.GetText(____xxxxxxxx_xx_xxxx__("Íâàà²ñÏÕ×", "\u00A0¤\u009C\u009E \r"), 0, false)
						);
						_xxx___xxx_x_xx_xx___xx.Add(_x_x_xxx_xx_x_xxx___);
						_x_x_xxx_xx_x_xxx___.SubMenu = new __x_xx_xx_xx_x___xxxxx();
						MenuItem _xxx__xx__xx_xx_xx_____ = _xxxxxx___x_x___x___x_(___xxx__xx_xxxxxxxxx__x_);
						_x_x_xxx_xx_x_xxx___.SubMenu.Items.Add(_xxx__xx__xx_xx_xx_____);
						for (int j = 1; j < _x_x_x_x_xx_xx____.Count; j++)
						{
							_x_x_xxx_xx_x_xxx___.SubMenu.Items.Add(_x_x_x_x_xx_xx____[j]);
						}
					}
				}
			}
			else
			{
				_xxx___xxx_x_xx_xx___xx.Add(_xxxxxx___x_x___x___x_(___xxx__xx_xxxxxxxxx__x_));
			}
			return _xxx___xxx_x_xx_xx___xx;
		}
	}
}
