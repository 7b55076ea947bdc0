using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__;
using Ixlerio._x_xxx__xxx___x_x;

namespace Ixlerio.__x_xxxxx___xxxxxxxx_x__
{
	public partial class _x_x___xxx_xx_xxx_xx____
	{
	    private static string _xx_xx____x_xx_x_x_x____(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);
		public void ___x___xxxx_xxx_xxx__x__(Guid _x___x_x_____x____xx__x, bool ____xx_xxx___xx__x_xxxxx)
		{
			__x___x___x_x_xxxx___xx[_x___x_x_____x____xx__x].__x___xx_x_xx_xx_x_xx___ = ____xx_xxx___xx__x_xxxxx;
		}

		public bool ___x___xxx__xx____x_xx_(Guid ____xxxxxxx__xx__x_____)
		{
			return __x___x___x_x_xxxx___xx[____xxxxxxx__xx__x_____]._xx__x__xx__x____x_x____;
		}

		public void _x_xx___xxx_____xxx_xx_(Guid _____x_x__xx_xxxx_xx__x_, bool _x___xxx__x_x_xx_xxxx)
		{
			__x___x___x_x_xxxx___xx[_____x_x__xx_xxxx_xx__x_]._xx_x__x___xx__x__xxx_x_ = _x___xxx__x_x_xx_xxxx;
		}

		public bool __xx_____x_x_x__x_x___x(Guid _xxxxxxx___x_xxx___xxxxx)
		{
			return __x___x___x_x_xxxx___xx[_xxxxxxx___x_xxx___xxxxx]._xx_x__x___xx__x__xxx_x_;
		}

		public void _xx_xxx_x___x_x____xxxx(Guid ___x__xx___xx_xxx_xxxxxx, double _xxx_xx__x_x_xx__xxx____)
		{
			__x___x___x_x_xxxx___xx[___x__xx___xx_xxx_xxxxxx]._x_x_xxx_xxxx_x___x___ = _xxx_xx__x_x_xx__xxx____;
		}

		public double __xx_xxx__xxx__xx_x___xx(Guid __xx__xxxxx__x____x___)
		{
			return __x___x___x_x_xxxx___xx[__xx__xxxxx__x____x___]._x_x_xxx_xxxx_x___x___;
		}

		public string _________x_x_xx_xxxx__(string _xxxx__xx___x_xxxx_xxxx_)
		{
			HashSet<string> hashSet = new HashSet<string>();
			MatchCollection matchCollection = _xxxx_xxx__xxxxx_x.Matches(_xxxx__xx___x_xxxx_xxxx_);
			foreach (Match item in matchCollection)
			{
				if (item.Groups.Count < 1)
				{
					continue;
				}
				for (int i = 1; i < item.Groups.Count; i++)
				{
					string[] array = item.Groups[i].Value.Split(new char[1] { ';' });
					foreach (string obj in array)
					{
						string[] array2 = obj.Split(new char[1] { ':' });
						string value;
						if (array2.Length == 2 && !(array2[0].Trim() != _xx_xx____x_xx_x_x_x____("", "ð\u0095¤\u009FÓ\u00A0ù>&\u0005`]X6©AÃ")))
						{
							value = array2[1].Trim().Replace(_xx_xx____x_xx_x_x_x____("á", "@iè/\u0092y\u0016óË³"), _xx_xx____x_xx_x_x_x____("Á", "Ì£Ì\u00AD±rY")) + _xx_xx____x_xx_x_x_x____("s", "ø£@lY\u0084Vî¨ì") + _x_xxx__xxx___x_x.__x____xxx__x_x_____x_xx.____x_xxxx_x_x_____xx + _xx_xx____x_xx_x_x_x____("n |5r\u0007\u0005", "¸íÁÙ\\\u0089Á\u0097±.uka£");
							hashSet.Add(value);
						}
					}
				}
			}
			if (hashSet.Count > 0)
			{
				return _xx_xx____x_xx_x_x_x____("Ã", "") + string.Join(_xx_xx____x_xx_x_x_x____("Ð", "s\u0002ù=<eW"), hashSet);
			}
			return "";
		}

		private string __xxx_x_x__xxxx_x_xxxxx_(string _x_xx__x____x__x_x_x_x, _x__xx______x_xx_x_xx_x _xx__xxx___x___xxx__x_xx, string _x_xxx__xxxx______x_x_x_)
		{
			string domainVariablesString = "";
			string yamlUpper = _xx__xxx___x___xxx__x_xx.__xxx_xx_x_xx__xxx_x_x_(_xx_xx____x_xx_x_x_x____("Üª¨ª", ""), out domainVariablesString, false, null);
			string @string = _________x_x_xx_xxxx__(_x_xxx__xxxx______x_x_x_);
			domainVariablesString += @string;
			return _xx_xx____x_xx_x_x_x____("£\u008CßÛ¤¨íÐÁÈÓ\u0082\u0094q`v$", "\u0091út¨RÌðö\t`u1") + _x_xx__x____x__x_x_x_x + _xx_xx____x_xx_x_x_x____("Þ", "fÏípç{Q=\u0086\u009E") + domainVariablesString + _xx_xx____x_xx_x_x_x____("Þ", "ô%è\u008A¬÷~H\u0081") + yamlUpper + _xx_xx____x_xx_x_x_x____("s\u00A0§²ºï×ÓÝÝ\u0081Ìñû³\u0087\u0088\u0094Éô:o{\u007F[\u0017:", "ËÑÜ\u0080\u0096ÃéÀYm):< _xx__xxx___x___xxx__x_xx");
		}

		private string __x__xxx__x__x_xxx__xx_x()
		{
			return _xx_xx____x_xx_x_x_x____("\u008C±»ùÍÍÉ\u0089´", "?ã\u0086Ü+\u001B¬ÎºW&Yè");
		}

		public bool __x__xxxx___x___xxx_xx_x(string __xx__xxx_x___x__xxxxxx_, string _x_xxx_x____xxx_____, _x__xx______x_xx_x_xx_x _x_xx___xx__x_x_x_xxx__x, Dictionary<string, string> _xxxxxxxx_x__xx__x_x_x_x, Dictionary<string, string> ___xxxx_x_x_xxx_x_x_x_)
		{
			string lastFolderName = ___xxxxx_xx__xx____x___(0, __xx__x__x_xxx_xxx_x___x - 1, false, null, _xxxxxxxx_x__xx__x_x_x_x, false);
			string text = __xxx_x_x__xxxx_x_xxxxx_(_x_xxx_x____xxx_____, _x_xx___xx__x_x_x_xxx__x, lastFolderName) + lastFolderName + __x__xxx__x__x_xxx__xx_x();
			foreach (string key in ___xxxx_x_x_xxx_x_x_x_.Keys)
			{
				text = text.Replace(key, ___xxxx_x_x_xxx_x_x_x_[key]);
			}
			try
			{
				File.WriteAllText(__xx__xxx_x___x__xxxxxx_, text);
			}
			catch (Exception ex)
			{
				_x_xxx__xxxx__________xx.____x____x__xx___xx_x_x_(___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(_xx_xx____x_xx_x_x_x____("ÔøÉËËÑ\u009C·¥ñ«¾\u0090\u0088Ô³WG]8kI\r", "Üê.\u009CÒ\u00A0G") + __xx__xxx_x___x__xxxxxx_ + _xx_xx____x_xx_x_x_x____("©", "×ÑÐáÙº×¥¹¼") + string.Format("{0}", ex)));
				return false;
			}
			_x_xxx__xxxx__________xx._xx__x__x__xx_xx_xxxx_(___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(_xx_xx____x_xx_x_x_x____("0a]o`E", "Ù¼¤\u0097²ÁÎúÔÉ\u0093Ôö×êáÞßêêÐÛÑÖË»±\t;-,¦ô\u0003.w)$K\u009A\"&\u009C\u001FÜÇã©Äãð÷Ã\u0087½\u00876") + __xx__xxx_x___x__xxxxxx_));
			return true;
		}

		public string __x___x_x___xx_x_x_x_xxx(int __xx_x_xxx_xx_x_xx_x__)
		{
			if (__xx_x_xxx_xx_x_xx_x__ >= __xx__x__x_xxx_xxx_x___x || __xx_x_xxx_xx_x_xx_x__ < 0)
			{
				return null;
			}
			return __x_x_xx_xxx_x__xxx_[__xx_x_xxx_xx_x_xx_x__];
		}

		public string _xxx__xxx_xx_xxx_x__x_xx(int _xx___x__x____xx___xxx_)
		{
			if (_xx___x__x____xx___xxx_ >= __xx__x__x_xxx_xxx_x___x || _xx___x__x____xx___xxx_ < 0)
			{
				return null;
			}
			if (_xx____xxxx_xx_x__x___x(_xx___x__x____xx___xxx_))
			{
				return __x___xxx__xxx___xxx_x_(__x_x_xx_xxx_x__xxx_[_xx___x__x____xx___xxx_]);
			}
			return __x_x_xx_xxx_x__xxx_[_xx___x__x____xx___xxx_];
		}

		public int _xxx_x__xx_x___xx__xx___(int _x___x____x__x_xx_____x_)
		{
			if (_x___x____x__x_xx_____x_ >= __xx__x__x_xxx_xxx_x___x || _x___x____x__x_xx_____x_ < 0)
			{
				return -1;
			}
			return __x_x_xx_xxx_x__xxx_[_x___x____x__x_xx_____x_].Length;
		}

		public int ___xx_xx___xx_x_x_xxx_(int __x___x__x_xx__x____)
		{
			if (__x___x__x_xx__x____ >= __xx__x__x_xxx_xxx_x___x || __x___x__x_xx__x____ < 0)
			{
				return -1;
			}
			int num = -1;
			if (_xx____xxxx_xx_x__x___x(__x___x__x_xx__x____))
			{
				num = __x_x_xx_xxx_x__xxx_[__x___x__x_xx__x____].IndexOf('\uF406');
			}
			if (num > -1)
			{
				return num;
			}
			return __x_x_xx_xxx_x__xxx_[__x___x__x_xx__x____].Length;
		}

		private bool _xx____xxxx_xx_x__x___x(int ____x_x_xx__xxx__x___xx)
		{
			if (____x_x_xx__xxx__x___xx != __xx__x__x_xxx_xxx_x___x - 1)
			{
				return __x_x_xx_xxx_x__xxx_[____x_x_xx__xxx__x___xx + 1].StartsWith("\uF405");
			}
			return true;
		}

		public _x__xxx_xxx_xx____xx___ __xx__x_xxx_x__x_xx_x_x(int _x_x____xxxx_x_x__xxxx__)
		{
			return new _x__xxx_xxx_xx____xx___(_x_x____xxxx_x_x__xxxx__, 0);
		}

		public _x__xxx_xxx_xx____xx___ ___x__xx___x_xxxx___xxx_(int _x___xx__x__xx____xxxxx)
		{
			return new _x__xxx_xxx_xx____xx___(_x___xx__x__xx____xxxxx, ___xx_xx___xx_x_x_xxx_(_x___xx__x__xx____xxxxx));
		}

		private void _x_xx___x_x___x__xx_x_xx(int _xxx___x_x_x___x__x_x__, string _xx_xx__xx__xx_xx_x_xxxx)
		{
			Guid key = _x_x__xx__x__x__xxxxx__x(_xxx___x_x_x___x__x_x__);
			if (!__x_x_xx_xxx_x__xxx_[_xxx___x_x_x___x__x_x__].StartsWith("\uF405"))
			{
				string value = __x___xxx__xxx___xxx_x_(__x_x_xx_xxx_x__xxx_[_xxx___x_x_x___x__x_x__]);
				__x___x___x_x_xxxx___xx[key].__xxx_xxxx_xxx___x_x___x -= WelreLio.___xx_xxxxx__xx_xxxx_xx_.__xxx___x_xx__xxxx_xxxx_._x__x__x__x___xxxx_xx_xx(value);
				__x___x___x_x_xxxx___xx[key].__x_xx__xxxx__xxxx___xx_ -= value.Length + 1;
			}
			__x_x_xx_xxx_x__xxx_[_xxx___x_x_x___x__x_x__] = _xx_xx__xx__xx_xx_x_xxxx;
			if (!__x_x_xx_xxx_x__xxx_[_xxx___x_x_x___x__x_x__].StartsWith("\uF405"))
			{
				string value2 = __x___xxx__xxx___xxx_x_(__x_x_xx_xxx_x__xxx_[_xxx___x_x_x___x__x_x__]);
				__x___x___x_x_xxxx___xx[key].__xxx_xxxx_xxx___x_x___x += WelreLio.___xx_xxxxx__xx_xxxx_xx_.__xxx___x_xx__xxxx_xxxx_._x__x__x__x___xxxx_xx_xx(value2);
				__x___x___x_x_xxxx___xx[key].__x_xx__xxxx__xxxx___xx_ += value2.Length + 1;
			}
			_xx__xx______x__x__xxx(_xxx___x_x_x___x__x_x__);
		}

		private void ______x__xx___x___xx_x_(int _xx_xxxx_xx___xx__xxxxx_, int ____xxxxxxxx__x__xxx___, _x____xxxxxxxxxxx__x_x_x __xx_xx__x__xxxx___xxxx_, _x_x___x_x____x_xxxxx_x __xx_______xx__x___x_xx)
		{
			Guid key = _x_x__xx__x__x__xxxxx__x(_xx_xxxx_xx___xx__xxxxx_);
			for (int i = _xx_xxxx_xx___xx__xxxxx_; i < _xx_xxxx_xx___xx__xxxxx_ + ____xxxxxxxx__x__xxx___; i++)
			{
				if (!__x_x_xx_xxx_x__xxx_[i].StartsWith("\uF405"))
				{
					string value = __x___xxx__xxx___xxx_x_(__x_x_xx_xxx_x__xxx_[i]);
					__x___x___x_x_xxxx___xx[key].__xxx_xxxx_xxx___x_x___x -= WelreLio.___xx_xxxxx__xx_xxxx_xx_.__xxx___x_xx__xxxx_xxxx_._x__x__x__x___xxxx_xx_xx(value);
					__x___x___x_x_xxxx___xx[key].__x_xx__xxxx__xxxx___xx_ -= value.Length + 1;
				}
			}
			__x_x_xx_xxx_x__xxx_.RemoveRange(_xx_xxxx_xx___xx__xxxxx_, ____xxxxxxxx__x__xxx___);
			_x_x_xx_x_xx_xx___xx_xxx.RemoveRange(_xx_xxxx_xx___xx__xxxxx_, ____xxxxxxxx__x__xxx___);
			_xx__xx______x__x__xxx(_xx_xxxx_xx___xx__xxxxx_);
			__x___x___x_x_xxxx___xx[key].______xx__xx_x__x__xxx_ = true;
			this.__xxxxxxx__xx_________xx?.Invoke(this, new _xxxx_x_x___xxx__xxx___x(_x_x___x___xxx_x_x_xxxxx._xxx___x___x_xx_____x_, _xx_xxxx_xx___xx__xxxxx_, ____xxxxxxxx__x__xxx___, true, true, __xx_xx__x__xxxx___xxxx_, __xx_______xx__x___x_xx));
		}

		private void _xxx_xxxx__x__x___x___x_(int _xx___xxx____xxx_____x__, string _xxx_xxxxx__x_x_xxx_xxx)
		{
			Guid key = _x_x__xx__x__x__xxxxx__x(_xx___xxx____xxx_____x__ - 1);
			__x_x_xx_xxx_x__xxx_.Insert(_xx___xxx____xxx_____x__, _xxx_xxxxx__x_x_xxx_xxx);
			_x_x_xx_x_xx_xx___xx_xxx.Insert(_xx___xxx____xxx_____x__, new _xxx_x___x__xxx_xxxxx__(_x_x___xxx_xx_xxx_xx____._xxx__x__x__xx__x__xxxx.___xx_xxx___xxx__x____, 0, 0));
			_xx__xx______x__x__xxx(_xx___xxx____xxx_____x__);
			if (!_xxx_xxxxx__x_x_xxx_xxx.StartsWith("\uF405"))
			{
				string value = __x___xxx__xxx___xxx_x_(__x_x_xx_xxx_x__xxx_[_xx___xxx____xxx_____x__]);
				__x___x___x_x_xxxx___xx[key].__xxx_xxxx_xxx___x_x___x += WelreLio.___xx_xxxxx__xx_xxxx_xx_.__xxx___x_xx__xxxx_xxxx_._x__x__x__x___xxxx_xx_xx(value);
				__x___x___x_x_xxxx___xx[key].__x_xx__xxxx__xxxx___xx_ += value.Length + 1;
			}
		}

		private int _xx__xx______x__x__xxx(int ___xx__xx___xx_xxxxx___x)
		{
			int num = 0;
			Guid key = _x_x__xx__x__x__xxxxx__x(___xx__xx___xx_xxxxx___x);
			_xx_____x__xxxx___x___x(key, false, out var textRange, out var textRange2);
			int num2 = __x___x___x_x_xxxx___xx[key].___x_xxx_xxxxx__xx__xx_;
			bool flag = __x___x___x_x_xxxx___xx[key].__x___xx_x_xx_xx_x_xx___;
			int num3 = num2;
			if (___xx__xx___xx_xxxxx___x - 1 >= textRange._xxx_x__x_xx_xx_x_x_x_)
			{
				num3 = _x_x_xx_x_xx_xx___xx_xxx[___xx__xx___xx_xxxxx___x - 1]._x_x__xxx_x__xxxxx___x_;
			}
			for (int i = ___xx__xx___xx_xxxxx___x; i <= textRange2._xxx_x__x_xx_xx_x_x_x_; i++)
			{
				if (!flag)
				{
					_x_x_xx_x_xx_xx___xx_xxx[i]._xxx_xx___x___x__x_____x = _x_x___xxx_xx_xxx_xx____._xxx__x__x__xx__x__xxxx._x___x__xxx_x_x_____x_xx;
					_x_x_xx_x_xx_xx___xx_xxx[i]._x_x__xxx_x__xxxxx___x_ = num3;
					_x_x_xx_x_xx_xx___xx_xxx[i]._______x_x__x__x_xxx___ = num3;
					num++;
					continue;
				}
				string text = __x___x_x___xx_x_x_x_xxx(i);
				_xx_x_xxx___xx____xxxxxx headingStyle;
				int lineNumberOfListItem;
				int spaceCountLeftForLine;
				int number;
				__x_xxxx_xx__x lineType = _x_xxxx_x_x__x__xx___.__x___x_xx_xx_x__x_x__x_(text, ________x__xx___xxxxx___(i), out headingStyle, out lineNumberOfListItem, out spaceCountLeftForLine, out number, _xxxxxx_x_x__xxxxxxxxxxx);
				int num4 = _x_xxxx_x_x__x__xx___._x_x___x__xx_x__xx___x__(text);
				int num5 = 0;
				if (lineType == __x_xxxx_xx__x.BulletDone || lineType == __x_xxxx_xx__x.BulletOrdered || lineType == __x_xxxx_xx__x.BulletTodo || lineType == __x_xxxx_xx__x.BulletUnordered)
				{
					num5 = num4 + 1;
				}
				if (text.StartsWith(_xx_xx____x_xx_x_x_x____("ÎÁ", "¬\"Ö?\u009e¸ðÛ\u0004*")) && text.IndexOf(_xx_xx____x_xx_x_x_x____("ÊÍ", "Åit=üÇ[±\u0001"), 2) == text.Length - 2)
				{
					num5 = -1;
				}
				bool flag2 = _x_xxxx_x_x__x__xx___._x_xxx_x_xxx_x__x__xxx_x(text, out number);
				if (_xxx____xxx______x__x_x.___xx________xxx_x__xx)
				{
					flag2 = false;
				}
				if (flag2)
				{
					num5 = 1;
					bool flag3 = false;
					flag3 = ((i == 0) ? true : (!_x_xxxx_x_x__x__xx___._x_xxx_x_xxx_x__x__xxx_x(__x___x_x___xx_x_x_x_xxx(i - 1), out number)));
					if (!flag3)
					{
						num5 = 2;
					}
				}
				if (_______xxxxxx__xxxxxxxx_(i))
				{
					num5 = 1 + num4;
					int num6 = 0;
					for (int j = 0; j < text.Length; j++)
					{
						if (text[j] != ' ')
						{
							break;
						}
						num6++;
					}
					num5 += num6 / _xxx____xxx______x__x_x.___x__x__xx_x_x_xx_x_x__;
				}
				if (lineNumberOfListItem > 0)
				{
					num5 = lineNumberOfListItem;
				}
				if ((int)lineType >= 2 && (int)lineType <= 7 && lineNumberOfListItem == 0 && !_______xxxxxx__xxxxxxxx_(i))
				{
					if (i > ___xx__xx___xx_xxxxx___x)
					{
						break;
					}
					int num7 = (int)lineType - 2 + 1;
					num3 = num2 + num7;
					_x_x_xx_x_xx_xx___xx_xxx[i]._xxx_xx___x___x__x_____x = _x_x___xxx_xx_xxx_xx____._xxx__x__x__xx__x__xxxx._xx______x_x__xxxxx_xx;
					_x_x_xx_x_xx_xx___xx_xxx[i]._x_x__xxx_x__xxxxx___x_ = num3;
					_x_x_xx_x_xx_xx___xx_xxx[i]._______x_x__x__x_xxx___ = num3;
				}
				else
				{
					if (text.StartsWith("\uF405"))
					{
						_x_x_xx_x_xx_xx___xx_xxx[i]._xxx_xx___x___x__x_____x = _x_x___xxx_xx_xxx_xx____._xxx__x__x__xx__x__xxxx._x_xxxxx__x_xx_x__xx_x;
					}
					else
					{
						bool flag4 = text.Trim().Length == 0 || _x_xxxx_x_x__x__xx___.__x_xxx__x__x__xx___x_x_(text) || __xxx_______x__x_xx__._xx_x___xx__xxxxx____x_x(text).Length == 0;
						_x_x_xx_x_xx_xx___xx_xxx[i]._xxx_xx___x___x__x_____x = (_x_x___xxx_xx_xxx_xx____._xxx__x__x__xx__x__xxxx)(flag4 ? 4 : 5);
					}
					_x_x_xx_x_xx_xx___xx_xxx[i]._x_x__xxx_x__xxxxx___x_ = num3;
					_x_x_xx_x_xx_xx___xx_xxx[i]._______x_x__x__x_xxx___ = num3 + num5 + _____xxxxx____x_xx_x;
				}
				if (WelreLio.__xxxx_x__xx_x_xx_x_x___.____xxx_xx_____xx.Contains(text, '\uF403') && i == textRange2._xxx_x__x_xx_xx_x_x_x_ && i > 0)
				{
					_x_x_xx_x_xx_xx___xx_xxx[i]._______x_x__x__x_xxx___ = _x_x_xx_x_xx_xx___xx_xxx[i - 1]._______x_x__x__x_xxx___;
				}
				if (i > 0 && WelreLio.__xxxx_x__xx_x_xx_x_x___.____xxx_xx_____xx.Contains(__x___x_x___xx_x_x_x_xxx(i - 1), '\uF403'))
				{
					_x_x_xx_x_xx_xx___xx_xxx[i - 1]._______x_x__x__x_xxx___ = _x_x_xx_x_xx_xx___xx_xxx[i]._______x_x__x__x_xxx___;
				}
				num++;
			}
			return num;
		}

		public _x__xxx_xxx_xx____xx___ __x_x____x__xxx___x_(string _x___x_xxxxx__x__x_x_x, int _xxx_x_x__xxx__xx__x_)
		{
			_x__xxx_xxx_xx____xx___ start = __xx__x_xxx_x__x_xx_x_x(_xxx_x_x__xxx__xx__x_);
			_x__xxx_xxx_xx____xx___ end = ___x__xx___x_xxxx___xxx_(_xxx_x_x__xxx__xx__x_);
			return _xx__x_xxx_x_xx__x_xx(_x___x_xxxxx__x__x_x_x, start, end);
		}

		public _x__xxx_xxx_xx____xx___ _xx__x_xxx_x_xx__x_xx(string __xx_xx_xxx__x_xx_x_x__, _x__xxx_xxx_xx____xx___ _x______xxxxx__x_xx__, _x__xxx_xxx_xx____xx___ _xx__x__x__x_x_xx___x_x_)
		{
			for (int i = _x______xxxxx__x_xx__._xxx_x__x_xx_xx_x_x_x_; i <= _xx__x__x__x_x_xx___x_x_._xxx_x__x_xx_xx_x_x_x_; i++)
			{
				string text = __x___x_x___xx_x_x_x_xxx(i);
				int num = 0;
				if (i == _x______xxxxx__x_xx__._xxx_x__x_xx_xx_x_x_x_)
				{
					num = _x______xxxxx__x_xx__.__xxxx__xx___x___xx____;
				}
				if (i == _xx__x__x__x_x_xx___x_x_._xxx_x__x_xx_xx_x_x_x_ && _xx__x__x__x_x_xx___x_x_.__xxxx__xx___x___xx____ < text.Length)
				{
					text = text.Remove(_xx__x__x__x_x_xx___x_x_.__xxxx__xx___x___xx____);
				}
				int num2 = text.IndexOf(__xx_xx_xxx__x_xx_x_x__, num);
				if (num2 != -1)
				{
					return new _x__xxx_xxx_xx____xx___(i, num2);
				}
			}
			return _x__xxx_xxx_xx____xx___._xxx_xxxx_x__xxxx_x_xx;
		}

		public int __x_____xx_xx_xx__x_x_(int _xxxxx____x___xxxx______)
		{
			if (_xxxxx____x___xxxx______ < 0 || _xxxxx____x___xxxx______ >= _x_x_xx_x_xx_xx___xx_xxx.Count)
			{
				_x_xxx__xxxx__________xx.____x____x__xx___xx_x_x_(___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(_xx_xx____x_xx_x_x_x____("Þé´¼õñ£ËÀ¿¾»¬éöð§ñú¶ñí£\u008e©\u009d¼ÅÎ\u0088", "\u000BI$P\u000C\u0086\u001Bö\u0086") + $"{_xxxxx____x___xxxx______}" + _xx_xx____x_xx_x_x_x____("wE\u0005\0Zîýû¶òÂ\u008BÐÖµ©ª¦òÃ\u0085\u0084\u008Cln`pUML^K\u0011\u0005\"!5\u0016SP", "2ÊëuÒJÝäµ\u0099(=") + $"{_x_x_xx_x_xx_xx___xx_xxx.Count}" + _xx_xx____x_xx_x_x_x____("ÚõñÔü«", "Û³\u0096\u0092øo»«") + $"{__xx__x__x_xxx_xxx_x___x}" + _xx_xx____x_xx_x_x_x____("Þæïð´ÿôÔÊ±ÚÛÂøàÇ¬âè¡ý§¨ü·íóý¯¨¾ð´å", "/;í.6") + $"{new System.Diagnostics.StackTrace()}"));
				return -1;
			}
			if (_x_x_xx_x_xx_xx___xx_xxx[_xxxxx____x___xxxx______]._xxx_xx___x___x__x_____x == _x_x___xxx_xx_xxx_xx____._xxx__x__x__xx__x__xxxx.___xx_xx__x___xx_x_x__x || _x_x_xx_x_xx_xx___xx_xxx[_xxxxx____x___xxxx______]._xxx_xx___x___x__x_____x == _x_x___xxx_xx_xxx_xx____._xxx__x__x__xx__x__xxxx._x_xxxxx__x_xx_x__xx_x)
			{
				for (int i = _xxxxx____x___xxxx______ + 1; i < _x_x_xx_x_xx_xx___xx_xxx.Count; i++)
				{
					if (_x_x_xx_x_xx_xx___xx_xxx[i]._xxx_xx___x___x__x_____x != _x_x___xxx_xx_xxx_xx____._xxx__x__x__xx__x__xxxx.___xx_xx__x___xx_x_x__x)
					{
						return _x_x_xx_x_xx_xx___xx_xxx[i]._______x_x__x__x_xxx___;
					}
				}
			}
			return _x_x_xx_x_xx_xx___xx_xxx[_xxxxx____x___xxxx______]._______x_x__x__x_xxx___;
		}

		public bool ___x__xx_xxxx_xx_x__xxx(int _x_xx__xx___x____xxx_xx_)
		{
			if (_x_x_xx_x_xx_xx___xx_xxx[_x_xx__xx___x____xxx_xx_]._xxx_xx___x___x__x_____x == _x_x___xxx_xx_xxx_xx____._xxx__x__x__xx__x__xxxx.___xx_xx__x___xx_x_x__x || _x_x_xx_x_xx_xx___xx_xxx[_x_xx__xx___x____xxx_xx_]._xxx_xx___x___x__x_____x == _x_x___xxx_xx_xxx_xx____._xxx__x__x__xx__x__xxxx._x_xxxxx__x_xx_x__xx_x || _x_x_xx_x_xx_xx___xx_xxx[_x_xx__xx___x____xxx_xx_]._xxx_xx___x___x__x_____x == _x_x___xxx_xx_xxx_xx____._xxx__x__x__xx__x__xxxx._x___x__xxx_x_x_____x_xx)
			{
				return false;
			}
			int num = _x_x_xx_x_xx_xx___xx_xxx[_x_xx__xx___x____xxx_xx_]._______x_x__x__x_xxx___;
			for (int i = _x_xx__xx___x____xxx_xx_ + 1; i < __xx__x__x_xxx_xxx_x___x; i++)
			{
				if (_x_x_xx_x_xx_xx___xx_xxx[i]._xxx_xx___x___x__x_____x != _x_x___xxx_xx_xxx_xx____._xxx__x__x__xx__x__xxxx.___xx_xx__x___xx_x_x__x && !_xx__xxxxx_xx__x___x___x(i))
				{
					return _x_x_xx_x_xx_xx___xx_xxx[i]._______x_x__x__x_xxx___ > num;
				}
			}
			return false;
		}
	}
}
