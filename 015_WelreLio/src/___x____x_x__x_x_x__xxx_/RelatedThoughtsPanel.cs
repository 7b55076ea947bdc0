using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;

namespace WelreLio.___x____x_x__x_x_x__xxx_
{
    public partial class RelatedThoughtsPanel : VBox
    {

        #region Events

		/// <summary>
		/// Расширение обработчика события Click кнопки выбора периода
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnPeriodButtonClicked(object sender, EventArgs e)
		{
			if (_xxx_xx___xxx____x____xx != null && _xxx_xx___xxx____x____xx.__xx____x_xx__x____xx_x)
				return;

			_xxx_xx___xxx____x____xx
				= new RelatedThoughtsPanel._____x_x_x____xxx___x___(this, __x_xx__x_xxxxx_xxx_x_,
					______xxxxx_xx_x__xx__xx, ___xx_____x_x_x_xxxx_x, ______xxx_x______x);
			_xxx_xx___xxx____x____xx.__xx_xx__xx____xxxxxxx_x
				+= ((startDate, endDate, viewType) =>
					{
						______xxxxx_xx_x__xx__xx = startDate.Date;
						___xx_____x_x_x_xxxx_x = (endDate.Date == endDate ? endDate : (endDate + TimeSpan.FromDays(1)).Date);
						______xxx_x______x = viewType;

						UpdatePeriodLabel();
						____xxxx_x___x_xxxxxx__ = true;
						_xxx_xxxx_xxxx__x_x__x__(null, null);
					});

			var screenBounds = __xx_x___xxxxxxxx_x_x_x.__x_______x_xx___x_(__x_xx__x_xxxxx_xxx_x_);
			_xxx_xx___xxx____x____xx
				.__xx____xx_x__xx__xx___x(screenBounds, __x_xx__x_xxxxx_xxx_x_.ParentWindow.Screen);
		}

		/// <summary>
		/// Обновление надписи кнопки выбора периода
		/// </summary>
		private void UpdatePeriodLabel()
		{
			if (______xxxxx_xx_x__xx__xx.Equals(DateTime.MinValue) && ___xx_____x_x_x_xxxx_x.Equals(DateTime.MinValue))
			{
				__x_xx__x_xxxxx_xxx_x_.Label = _xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(__xx_x_xxx_xxxx__x_xxx_x("ÕëåóÑÞ\u009FùÓª", "t°A!$æüjrÊK\u0007\u0091"), 0, false);
				return;
			}

			string prefix = "";
			switch (______xxx_x______x)
			{
				case _xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__x__xxx__x____xxxx_x.Day:
					prefix = _xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(__xx_x_xxx_xxxx__x_xxx_x("\\plLXE\u0016r))==\u000B\u000C\u0014", "ø¢(J\u0012¥oà\u008B±\t"), 0, false) + __xx_x_xxx_xxxx__x_xxx_x(",=", "SDt\nò\u0097ÍZ`0");
					break;
				case _xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__x__xxx__x____xxxx_x.Month:
					prefix = _xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(__xx_x_xxx_xxxx__x_xxx_x("\u000F\u0001\u001B\u001D\u000Bô©ÍçùÂÞÔÜ", "¡úÝâÙ{\u0015\u0013Ö"), 0, false) + __xx_x_xxx_xxxx__x_xxx_x("´µ", "çXÏ~\u008Bf1ô");
					break;
				case _xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__x__xxx__x____xxxx_x.Year:
					prefix = _xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(__xx_x_xxx_xxxx__x_xxx_x("", "±O \u0090¢XY9"), 0, false) + __xx_x_xxx_xxxx__x_xxx_x("sp", "RÆEêÐdpw²\u009A");
					break;
			}

			__x_xx__x_xxxxx_xxx_x_.Label = prefix + ______xxxxx_xx_x__xx__xx.ToShortDateString() + __xx_x_xxx_xxxx__x_xxx_x("\u001Alh", "\u0018µ\u0091ÚÝã\u000B|") + ___xx_____x_x_x_xxxx_x.ToShortDateString();
		}

		/// <summary>
		/// Расширение обработчика события Click кнопки для типа узла или связи в графе
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnTypeButtonClicked(object sender, EventArgs e)
		{
			if (_x______x_xxx__x__xxx_ != null && _x______x_xxx__x__xxx_.__xx____x_xx__x____xx_x)
				return;

			_x______x_xxx__x__xxx_ = new RelatedThoughtsPanel._x_xx__x_xx_x___x__xxx_(this, _x__xx___x___x____xxx_x_);
			_x______x_xxx__x__xxx_.Shown += ((shownSender, shownArgs) =>
				{
					_x__xx___x___x____xxx_x_
						= _x__xx___x___x____xxx_x_
							.Where(typeId =>
							typeId == _xxxx__x__xxx_xx_xx_x_x_.__xxxx_x_x_xx_x_xx_x___._xxxx___xx_xxx__x__xx_x_ || ____xxx_xx_____x___x._x______x__xx__x_x_xxxxx(typeId).Thought != null)
							.ToList();

					UpdateTypeLabel();
				});

			_x______x_xxx__x__xxx_._xx_xxxx__x_____xx_xxx_ += ((typeId, thoughtNode, selected) =>
				{
					if (selected)
						_x__xx___x___x____xxx_x_.Add(typeId);
					else
						_x__xx___x___x____xxx_x_.Remove(typeId);
					if (thoughtNode != null)
						foreach (var child in thoughtNode._xxx___xxx_xxx_x______xx)
							if (_x__xx___x___x____xxx_x_.Contains(child.__x___x_x_xxxx___xxx_xx.Id))
                                _x__xx___x___x____xxx_x_.Remove(child.__x___x_x_xxxx___xxx_xx.Id);

					UpdateTypeLabel();
					____xxxx_x___x_xxxxxx__ = true;
					_xxx_xxxx_xxxx__x_x__x__(null, null);
				});

			_x______x_xxx__x__xxx_._xx_x_xx_xx_xxx_x___x_x += ((linkNode, selected) =>
				{
					var linkId = linkNode.__x___x_x_xxxx___xxx_xx.Id;
					if (_x__xx___x___x____xxx_x_.Contains(linkId))
						_x__xx___x___x____xxx_x_.Remove(linkId);
					else
						_x__xx___x___x____xxx_x_.Add(linkId);

					UpdateTypeLabel();
					____xxxx_x___x_xxxxxx__ = true;
					_xxx_xxxx_xxxx__x_x__x__(null, null);
				});

			var screenBounds = __xx_x___xxxxxxxx_x_x_x.__x_______x_xx___x_(_xx_xxxx____x_xxxxx___);
			_x______x_xxx__x__xxx_.__xx____xx_x__xx__xx___x(screenBounds, _xx_xxxx____x_xxxxx___.ParentWindow.Screen);
		}

		/// <summary>
		/// Обновление информации о выбранных типах графа
		/// </summary>
		private void UpdateTypeLabel()
		{
			if (_x__xx___x___x____xxx_x_.Count == 0)
			{
				_xx_xxxx____x_xxxxx___.Label = _xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(__xx_x_xxx_xxxx__x_xxx_x("", "\u008FïIà©R|"), 0, false);
				return;
			}

			_xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.IAttachmentSource source;
			string label = "";
			foreach (var typeId in _x__xx___x___x____xxx_x_)
			{
				source = ____xxx_xx_____x___x._x______x__xx__x_x_xxxxx(typeId).Thought;
				if (source == null)
					source = ____xxx_xx_____x___x._x_xxxxxxx_xx_xx__xx__(typeId).Link;
				var name = source != null
					? source._xx___x_xx_xxx__xxx_xx__
					: _xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(__xx_x_xxx_xxxx__x_xxx_x("`'\u000Bo1\u001Fy", "\u001Ba·NË" + "\u009C«4A"), 0, false);

				if (string.IsNullOrEmpty(label))
					label += name;
				else if (label.Length < _xx_xxxx____x_xxxxx___.Size.Width - 3)
					label = label + __xx_x_xxx_xxxx__x_xxx_x("@S", "°\u0003\u008F)\u0097a\\¾OÍè>%/") + name;
				else
				{
					label += __xx_x_xxx_xxxx__x_xxx_x("ÉÀÛ", "\u0002Ô`°\u0016ÇCÂ\u009E¹ÕUE");
					break;
				}
			}

			if (label.Length <= _xx_xxxx____x_xxxxx___.Size.Width)
				_xx_xxxx____x_xxxxx___.Label = label;
			else
			{
				label = label.Remove((int) _xx_xxxx____x_xxxxx___.Size.Width - 3);
				_xx_xxxx____x_xxxxx___.Label = label + __xx_x_xxx_xxxx__x_xxx_x("ÈÃÚ", "CM\u0003S,k");
			}
		}

		/// <summary>
		/// Расширение обработчика события Click кнопки для тэгов
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnTagButtonClicked(object sender, EventArgs e)
		{
			if (___xx_x_x___xx__xx_x_xxx != null && ___xx_x_x___xx__xx_x_xxx.__xx____x_xx__x____xx_x)
				return;

			___xx_x_x___xx__xx_x_xxx = new RelatedThoughtsPanel.__x___x___x_xxx_xxx__x__(this, _xx__x_x__x_x_x__xx_____, _xxxx_x_xx_x__x__xxx__xx);
			___xx_x_x___xx__xx_x_xxx.Shown += ((shownSender, shownArgs) =>
				{
					_xx__x_x__x_x_x__xx_____
						= _xx__x_x__x_x_x__xx_____
							.Where(tagId =>
							tagId == _xxxx__x__xxx_xx_xx_x_x_.__xxxx_x_x_xx_x_xx_x___.__x________xxxx__xxx || ____xxx_xx_____x___x._x______x__xx__x_x_xxxxx(tagId).Thought != null)
							.ToList();
					_xxxx_x_xx_x__x__xxx__xx
						= _xxxx_x_xx_x__x__xxx__xx
							.Where(tagId =>
							tagId == _xxxx__x__xxx_xx_xx_x_x_.__xxxx_x_x_xx_x_xx_x___.__x________xxxx__xxx || ____xxx_xx_____x___x._x______x__xx__x_x_xxxxx(tagId).Thought != null)
							.ToList();

					UpdateTagLabel();
				});

			___xx_x_x___xx__xx_x_xxx.__x___x_____x_x_xx_x__x += ((tag, tags, apply) =>
				{
					var tagId = tag.____x___xxx_____xx_xxx_x != null
						? tag.____x___xxx_____xx_xxx_x.Id
						: _xxxx__x__xxx_xx_xx_x_x_.__xxxx_x_x_xx_x_xx_x___.__x________xxxx__xxx;

					if (tag._xxxx___xx______xx_x__x == _xx_xxxxx__x__x__x_x_xx._xxx____x_xx__x_xxx_xxxx._xxx_x__x_x__x_xxxxx___x)
					{
						_xx__x_x__x_x_x__xx_____.Add(tagId);
						_xxxx_x_xx_x__x__xxx__xx.Remove(tagId);
					}
					else if (tag._xxxx___xx______xx_x__x == _xx_xxxxx__x__x__x_x_xx._xxx____x_xx__x_xxx_xxxx._x_xx___xx_x_x_xxxx_____)
					{
						_xx__x_x__x_x_x__xx_____.Remove(tagId);
						_xxxx_x_xx_x__x__xxx__xx.Add(tagId);
					}
					else if (tag._xxxx___xx______xx_x__x == _xx_xxxxx__x__x__x_x_xx._xxx____x_xx__x_xxx_xxxx.None)
					{
						_xx__x_x__x_x_x__xx_____.Remove(tagId);
						_xxxx_x_xx_x__x__xxx__xx.Remove(tagId);
					}

					foreach (var item in tags)
						if (item.____x___xxx_____xx_xxx_x != null && item.____x___xxx_____xx_xxx_x.Id == tagId)
							item._x_x_xx_xxxx____xx__xx_x(tag._xxxx___xx______xx_x__x);

					UpdateTagLabel();
					____xxxx_x___x_xxxxxx__ = true;
					if (apply)
						_xxx_xxxx_xxxx__x_x__x__(null, null);
				});

			var screenBounds = __xx_x___xxxxxxxx_x_x_x.__x_______x_xx___x_(_x_x__xxx_____xxx____x__);
			___xx_x_x___xx__xx_x_xxx.__xx____xx_x__xx__xx___x(screenBounds, _x_x__xxx_____xxx____x__.ParentWindow.Screen);
		}

		/// <summary>
		/// Обновление информации о выбранных тэгах
		/// </summary>
		private void UpdateTagLabel()
		{
			if (_xx__x_x__x_x_x__xx_____.Count == 0 && _xxxx_x_xx_x__x__xxx__xx.Count == 0)
			{
				_x_x__xxx_____xxx____x__.Label = _xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(__xx_x_xxx_xxxx__x_xxx_x("", "ÓFà³x"), 0, false);
				return;
			}

			_xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx thought;
			string label = "";
			bool tooLong = false;
			foreach (var tagId in _xx__x_x__x_x_x__xx_____)
			{
				thought = ____xxx_xx_____x___x._x______x__xx__x_x_xxxxx(tagId).Thought;
				var name = thought != null
					? thought._xx___x_xx_xxx__xxx_xx__
					: _xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(__xx_x_xxx_xxxx__x_xxx_x("", "Òð8\u001C\u00A0\u0096\r"), 0, false);
				if (string.IsNullOrEmpty(label))
					label += name;
				else
					label = label + __xx_x_xxx_xxxx__x_xxx_x("±\u0084", "EYO¯¬á>ï") + name;

				_x_x__xxx_____xxx____x__.WidthRequest = -1;
				_x_x__xxx_____xxx____x__.Label = label;
				if (_x_x__xxx_____xxx____x__.Surface.GetPreferredSize().Width > _xx__xxxxxxxx___x___x__)
				{
					tooLong = true;
					break;
				}
			}

			if (!tooLong)
				foreach (var tagId in _xxxx_x_xx_x__x__xxx__xx)
				{
					thought = ____xxx_xx_____x___x._x______x__xx__x_x_xxxxx(tagId).Thought;
					var name = thought != null
						? thought._xx___x_xx_xxx__xxx_xx__
						: _xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(__xx_x_xxx_xxxx__x_xxx_x("", "Òð8\u001C\u00A0\u0096\r"), 0, false);
					if (string.IsNullOrEmpty(label))
						label = label + __xx_x_xxx_xxxx__x_xxx_x("Æ", ">S»\u009E") + name;
					else
						label = label + __xx_x_xxx_xxxx__x_xxx_x("\u0091ä", "") + __xx_x_xxx_xxxx__x_xxx_x("Å", "·\u0097û\u009D\u000B!H¯p") + name;
					_x_x__xxx_____xxx____x__.WidthRequest = -1;
					_x_x__xxx_____xxx____x__.Label = label;
					if (_x_x__xxx_____xxx____x__.Surface.GetPreferredSize().Width > _xx__xxxxxxxx___x___x__)
					{
						tooLong = true;
						break;
					}
				}

			if (tooLong)
				_x_x__xxx_____xxx____x__.Label = ShortenLabel(label, _xx__xxxxxxxx___x___x__);
			else
				_x_x__xxx_____xxx____x__.Label = label;
		}

		/// <summary>
		/// Сокращение длины надписи для кнопок выбора типа узла или тэгов
		/// </summary>
		/// <param name="text"></param>
		/// <param name="maxWidth"></param>
		private string ShortenLabel(string text, double maxWidth)
		{
			var TotalLength = text.Length - 3;
			// Уменьшаем строку и добавляем точки в конце
			var lessString = text.Substring(0, TotalLength) + __xx_x_xxx_xxxx__x_xxx_x("", "a$Àè£\"D");
			// Присваиваем кнопке сокращенную строку
			var button = new _x_x__xx_xxx_xx__x___x_ {Label = lessString};
			// Размер строки после сокращения
			var widthRemainder = (int) (button.Surface.GetPreferredSize().Width - maxWidth);
			// Пока длина строки больше допустимой ширины
			while (widthRemainder > 0)
			{
				// Уменьшаем кол-во символов до многоточия
				TotalLength -= widthRemainder/10 + 1;
				// Присваиваем сокращенную строку
				lessString = text.Substring(0, TotalLength) + __xx_x_xxx_xxxx__x_xxx_x("R\u00AD¤", "&ññr³ß");
				button.Label = lessString;
				widthRemainder = (int) (button.Surface.GetPreferredSize().Width - maxWidth);
			}
			return lessString;
		}

		/// <summary>
		/// Расширение обработчика события Click на кнопку "Очистить"
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnClearButtonClicked(object sender, EventArgs e)
		{
			_x__xx___x___x____xxx_x_.Clear();
			UpdateTypeLabel();

			_xx__x_x__x_x_x__xx_____.Clear();
			_xxxx_x_xx_x__x__xxx__xx.Clear();
			UpdateTagLabel();

			______xxxxx_xx_x__xx__xx = DateTime.MinValue;
			___xx_____x_x_x_xxxx_x = DateTime.MinValue;
			______xxx_x______x = _xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__x__xxx__x____xxxx_x.None;

			UpdatePeriodLabel();

			_xx_xxxxx_xx__x__xx___x = "";

			_xxx__xxxxx_x_xxxx_xx_x_.Text = "";

			__x_xx___x__xx__x_x_x_x_ = "";

			_xx_xx_x_xx_xxxxx_x_x___.Text = "";

            ____x_x______x_x___xx__ = "";

			__xx_______x_xx___xx__x.Text = "";

			_____xx__xxxx____xxx_x__.Clear();

			_xxx___x__x_x_______ = 0;
			_x_x_x_x_x_xxx_xx_____x._____x___x_xx_x__x_x__x_(_x______xx_______x_xx___);

			__x__x__xxx_xxxxxxxxxxx_ = 0;

			_____x__x__xxxxx_x__xx_ = false;

			_xx__x__xx_x__x__xx_xx = null;

			____xxxx_x___x_xxxxxx__ = false;
			_xxx_xxxx_xxxx__x_x__x__(null, null);
		}
        #endregion
    }
}
