/*
 * Helper methods for a window that implements ITabbedWindow. They copy shared static flags into
 * each view returned by a lookup with an empty Guid, and into the window's own checkboxes. They
 * build a popup from menu entries; clicking an item in it flips a flag on the matching entry. They
 * also build labels, checkboxes and combo boxes, and append (section, group, key) records to a
 * static list that a regex search filters by translated text. A control whose key matches a static
 * key is kept as a target; a 50 ms timer and a draw handler paint a rounded box behind it, then
 * clear it.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xwt;
using Xwt.Drawing;
using WelreLio.Design;

namespace WelreLio.__x_x__xxx_x_______xxx_
{
	public partial class _x__x_x_xx_x_x_x____x_xx : _x__x_x__x__xx___xx_xxx_, ITabbedWindow
	{
		private void ___xxx_x_xx__x_x__xx___()
		{
			// Each loop below handles every view this lookup returns for an empty Guid, so it has
			// no effect when the lookup returns none.
			_xxxx___x__x_xx_xxxxx__x[] array = ___x__xx_x____x___x_xxx_.____x__x___x____xxx_xx_x(Guid.Empty);
			foreach (_xxxx___x__x_xx_xxxxx__x view in array)
			{
				// The ternary equals first flag OR second flag: the view's value is true when
				// either static flag is set.
				view.___xxx______x_xx_x_xx_.__x_xxxx___xxxx_x_xxx.__x_____xx___x_x_____x_ = (_x_x__x_xx_xx_xx__xx.__x__x___x_xxxx_xx_xxxx_.___x_x_xx_xxx_x_xx_____x ? true : _x_x__x_xx_xx_xx__xx.__x__x___x_xxxx_xx_xxxx_._x___x_xx___xxx___xxx_x_);
				view.___xxx______x_xx_x_xx_._xxx___x_x__xx_x__x_____.___x_xxxxx_xxx__xxx__xx();
			}
			// Copies the first flag into one checkbox; the second flag then sets the other
			// checkbox to the reverse state and hides or shows the first checkbox.
			this.____x_xx______x___x____.State = (_x_x__x_xx_xx_xx__xx.__x__x___x_xxxx_xx_xxxx_.___x_x_xx_xxx_x_xx_____x ? global::Xwt.CheckBoxState.On : global::Xwt.CheckBoxState.Off);
			if (_x_x__x_xx_xx_xx__xx.__x__x___x_xxxx_xx_xxxx_._x___x_xx___xxx___xxx_x_)
			{
				this._xxx__xx_____x_xx___x_xx.State = global::Xwt.CheckBoxState.Off;
				// Opacity 0 leaves the checkbox in the layout but draws nothing, so the layout
				// does not shift when the second flag changes.
				this.____x_xx______x___x____.Opacity = 0.0;
				return;
			}
			this._xxx__xx_____x_xx___x_xx.State = global::Xwt.CheckBoxState.On;
			this.____x_xx______x___x____.Opacity = 1.0;
		}

		private void __x__x__x__x_______xx__x()
		{
			this.______x_x_xxxx___xx__x_x.Clicked += delegate(object sender, EventArgs e)
			{
				// Returns early when a popup already exists and its flag is set, so a second click
				// does not build another popup.
				if (this._x__x__x_xx__xx___xx___ != null && this._x__x__x_xx__xx___xx___._xx__xxx_x___x__xx_xxx__)
				{
					return;
				}
				this.__xxx_x__x____x___xx__x = MainMenu.___xx_____xx__xxx____xx_;
				this._xxxxxxxx_xxxxx__xx_x_x = new List<___x__x_xxxx_x_x_x___x_x>();
				this._____xx__xx__x_x_x_x__ = new Dictionary<int, _xx_xxxx_x___xxx__xxx_x_>();
				// num is the position of the next popup item, and flag records whether the last
				// item added was of the second kind. flag starts true.
				int num = 0;
				bool flag = true;
				foreach (_xx_xxxx_x___xxx__xxx_x_ entry in this.__xxx_x__x____x___xx__x)
				{
					// Only entries of the default kind whose nested flag is set become regular
					// items. Their checked state is the negation of the static lookup for the
					// entry's id.
					if (entry._x_______xxxxx___x___x_ == default(__xxx_xx_x__x_x_x__xxx_x) && entry._x___x_xxxx_____xx___._xxxxx___xxxxx_x___xx_x)
					{
						this._xxxxxxxx_xxxxx__xx_x_x.Add(new ___x__x_xxxx_x_x_x___x_x(_xxxxx__x_xxxx__xx_x_x_.___xx__xxx_____xx__x___x, _x_xx_x_xx_x__x_x_xxx_x_._x__x__x___xx___xxx___x, __xx____xx_xxxxxx____x.___xx_x___xxx__x_xxxx_x, default(WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._xxxx_xx__x___xx_x_x_x))
						{
							__xx__xx___xx_x____xxx__ = !_x_x__x_xx_xx_xx__xx.__x__x___x_xxxx_xx_xxxx_._xxxx_x__x_xxx_xx_x__x__(entry._x___x_xxxx_____xx___.__xxx___xx_xxx__xx___x__),
							__xx__xxx_xx_xxxxxx_xx_x = _x__xxx_xx_x_xx__xx__xxx._xx_xxx_xxxxx__xx____x_(entry._x___x_xxxx_____xx___)
						});
						// The dictionary maps a popup position to its entry, so the click handler
						// can find the entry again by the item's index.
						this._____xx__xx__x_x_x_x__.Add(num, entry);
						num++;
						flag = false;
					}
					else if (entry._x_______xxxxx___x___x_ == __xxx_xx_x__x_x_x__xxx_x.__xxx___x__x_xx____x__x_ && !flag)
					{
						this._xxxxxxxx_xxxxx__xx_x_x.Add(new ___x__x_xxxx_x_x_x___x_x(_xxxxx__x_xxxx__xx_x_x_.___xx_x__xx__xxx_x__x_x, _x_xx_x_xx_x__x_x_xxx_x_.________xxxxx__xxxxx__x, __xx____xx_xxxxxx____x.___xx_x___xxx__x_xxxx_x, default(WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._xxxx_xx__x___xx_x_x_x)));
						// num still advances here, so the dictionary keys stay equal to the item's
						// position in the list.
						num++;
						flag = true;
					}
				}
				Rectangle bounds = _xxx_x_______xxx_x__.__x_xx_x___xxx(this.______x_x_xxxx___xx__x_x);
				// The anchor bounds are kept except that the width is set to 330.
				bounds.Width = 330.0;
				this._x__x__x_xx__xx___xx___ = new __xx__xx_xxx_xx_xxx__x(this.Content, bounds, this.______x_x_xxxx___xx__x_x.ParentWindow, null, null, false, null, true, true, true);
				this._x__x__x_xx__xx___xx___._xx___x__xxxx__x_x____(this._xxxxxxxx_xxxxx__xx_x_x);
				this._x__x__x_xx__xx___xx___._x_x___x_x_x_xx_xxxx___ += delegate(object popupSender, ___xx__x___x_____xx_x args)
				{
					this.____x_x__x__x_xxxx_xxx_(this._x__x__x_xx__xx___xx___, args._xxx__xx_____x____);
				};
			};
		}

		private void ____x_x__x__x_xxxx_xxx_(__xx__xx_xxx_xx_xxx__x popup, _xxx_xxxx______xx_xx_ item)
		{
			// Items without a dictionary key are ignored, and so are the items of the second kind,
			// which were never added to it.
			if (!this._____xx__xx__x_x_x_x__.ContainsKey(item.__x_x__x__xx___x_xx_))
			{
				return;
			}
			// Sends the negation of the item's current flag for the entry's id, so each click
			// flips the stored value.
			bool b = !item.__x___x_xx_xxxxx__xx__x_;
			_x_x__x_xx_xx_xx__xx.__x__x___x_xxxx_xx_xxxx_.___xxx_x_x_x______x__xx(this._____xx__xx__x_x_x_x__[item.__x_x__x__xx___x_xx_]._x___x_xxxx_____xx___.__xxx___xx_xxx__xx___x__, b);
		}

		private void __xx____xxx_x___x_xxx()
		{
			// When the static check accepts the text, the label shows the current local time
			// formatted with the pattern that is derived from that text. Otherwise it shows a
			// fixed message built around a translated string.
			if (WelreLio._x__x_xx___x___xxx__xxx_._x_xxx__xx__x___x_xxxxx._x___x__xx_______xx_xxxx(this._xx_____x___xxx_x__x.Text))
			{
				this.___xx_x__xxx_x_x__xx.Text = DateTime.Now.ToString(WelreLio._x__x_xx___x___xxx__xxx_._x_xxx__xx__x___x_xxxxx._xxxx_xx_xx____x__x_x(this._xx_____x___xxx_x__x.Text));
				return;
			}
			this.___xx_x__xxx_x_x__xx.Text = DecodeString("ñ", "ödx\u0006\u0018<ÍZ") + WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("", "û\u0087i®ã"), 2, false) + DecodeString("\u0091", "¶zØ®TÂØZ");
		}

		private void __x_x___x_x_x__xxxxxxxxx()
		{
			_xxxx___x__x_xx_xxxxx__x[] array = ___x__xx_x____x___x_xxx_.____x__x___x____xxx_xx_x(Guid.Empty);
			foreach (_xxxx___x__x_xx_xxxxx__x view in array)
			{
				// Calls the same method with false and 1f on each view.
				view.____x__x_________x__xx.__x_x_xxx___xx___x_xxxx_._x_xx____x____x___x_x_(false, 1f);
			}
		}

		private void _x__xxxxx_x___x_x()
		{
			_xxxx___x__x_xx_xxxxx__x[] array = ___x__xx_x____x___x_xxx_.____x__x___x____xxx_xx_x(Guid.Empty);
			foreach (_xxxx___x__x_xx_xxxxx__x view in array)
			{
				view.___xxx______x_xx_x_xx_._x____xx____x___xx____xx();
			}
		}

		private void __xx_xxx_____x__x_xx_()
		{
			_xxxx___x__x_xx_xxxxx__x[] array = ___x__xx_x____x___x_xxx_.____x__x___x____xxx_xx_x(Guid.Empty);
			foreach (_xxxx___x__x_xx_xxxxx__x view in array)
			{
				___x_xx______x___x_xxx settings = view._x_x__xx_xxx__xx_xxx___;
				settings.__xxxxxx_x__xxxxx__x_x_.___x_xxx_x_xx_x_x__xxx_ = _x_x__x_xx_xx_xx__xx.__x__x___x_xxxx_xx_xxxx_._xxxx_xxx___xx_xx___x_xx;
				// The boolean setting picks Monday as the first day of the week when set and
				// Sunday when clear.
				settings.__xx___x___xxx_xxx__xx__._x__x_xx__x__xx_x_x_x_x_ = (_x_x__x_xx_xx_xx__xx.__x__x___x_xxxx_xx_xxxx_._xx__xxxx_x_x__xx_xxxxxx ? DayOfWeek.Monday : DayOfWeek.Sunday);
			}
		}

		/// <summary>
		/// Maps a font size in the range 8 to 30 onto 0 to 1, and is the inverse of the next
		/// method. For example, 19 gives (19 - 8) / 22 = 0.5. Values outside the range are not
		/// clamped.
		/// </summary>
		public static float _x_xx_xx_____x_xx_xx___(float fontSize)
		{
			return (fontSize - 8f) / 22f;
		}

		public static float _x_x__x_xxx_x____x___x_(double fraction)
		{
			// Inverse of the method above: 0.5 gives 8 + 11 = 19.
			return (float)(8.0 + 22.0 * fraction);
		}

		private void _x_x____x_xx_xxxx_xx_xxx()
		{
			// flag follows the first checkbox; flag2 also requires the second one. When the first
			// checkbox is off, the second checkbox and its controls are disabled as well.
			bool flag = this.____xx__x____x_x_xx_xx.State == global::Xwt.CheckBoxState.On;
			bool flag2 = this.____xx__x____x_x_xx_xx.State == global::Xwt.CheckBoxState.On && this._xx_x__x__xx_xxx_xxx__x.State == global::Xwt.CheckBoxState.On;
			// Each dependent label gets one of two colours as well as a sensitivity change, so its
			// look matches its enabled state.
			this.__x____xxx___x_xx_x____x.TextColor = (flag ? __xxxxxxxxxxx_x___xx._xx_xxx_x_xx_xx__xx : __xxxxxxxxxxx_x___xx.__xx_xxx___x____xx__x_x);
			this.__x_xx_x_x_x_x_xx_xx_x_.Sensitive = flag;
			this.______x_x_xx__x___xxx__.TextColor = (flag ? __xxxxxxxxxxx_x___xx._xx_xxx_x_xx_xx__xx : __xxxxxxxxxxx_x___xx.__xx_xxx___x____xx__x_x);
			this.__x_____x_xx_xxxxx__xx_.Sensitive = flag;
			this._xx_x__x__xx_xxx_xxx__x.Sensitive = flag;
			this._x__xxxxxxxx______x__x_x.TextColor = (flag2 ? __xxxxxxxxxxx_x___xx._xx_xxx_x_xx_xx__xx : __xxxxxxxxxxx_x___xx.__xx_xxx___x____xx__x_x);
			this.__xxx__xx_xx___xx_xx_x_x.Sensitive = flag2;
			this._xxx_xxx_xx__xx_x_x___x_.TextColor = (flag2 ? __xxxxxxxxxxx_x___xx._xx_xxx_x_xx_xx__xx : __xxxxxxxxxxx_x___xx.__xx_xxx___x____xx__x_x);
			this._x___x_xx__xxx_x_xxx__xx.Sensitive = flag2;
		}

		private static string DecodeString(string value, string key)
		{
			// The base value is the sum of the first four key characters, so the key needs at
			// least four characters. A shorter key makes the indexing throw.
			char b = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = value.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				// The % operator binds tighter than ^, so each character is XORed with (base + 7 *
				// i) % 255. With a base of 100, index 2 uses 114. Applying the same key again
				// restores the input.
				array[i] = (char)(array[i] ^ (b + i * 7) % 255);
			}
			return new string(array);
		}

		private void __xxx_x___xx____x_x__x_()
		{
			// Both controls are enabled only when the checkbox is exactly Off. Both On and
			// Indeterminate disable them.
			this._xxxx_xx_xxx____x_x____x.Sensitive = (this._x_xx_xxx__xx__x_xx_x__.State == global::Xwt.CheckBoxState.Off);
			this._x_xxx__x_xx_x_xxxx_x_x.Sensitive = (this._x_xx_xxx__xx__x_xx_x__.State == global::Xwt.CheckBoxState.Off);
		}

		public void SelectNextTabIfAny()
		{
			List<__x_x__xxx_____x____xx_x> items = this.__xx_x_xx_x___xxxx_____x._x_xx_xx__x_xxx_xxx_xx__.__xxx____xxx___x___x____;
			__x_x__xxx_____x____xx_x current = this.__xx_x_xx_x___xxxx_____x._xx_x__xx_xxxx___x___x_x;
			int num = 0;
			// Wraps to the first tab when the current tab is the last one. When it is not in the
			// list, IndexOf returns -1, which also selects the first tab.
			if (items.IndexOf(current) < items.Count - 1)
			{
				num = items.IndexOf(current) + 1;
			}
			this.__xx_x_xx_x___xxxx_____x._xx_x__xx_xxxx___x___x_x = items[num];
		}

		public void SelectPreviousTabIfAny()
		{
			List<__x_x__xxx_____x____xx_x> items = this.__xx_x_xx_x___xxxx_____x._x_xx_xx__x_xxx_xxx_xx__.__xxx____xxx___x___x____;
			__x_x__xxx_____x____xx_x current = this.__xx_x_xx_x___xxxx_____x._xx_x__xx_xxxx___x___x_x;
			// Wraps to the last tab when the current tab is first or not found, because IndexOf
			// returns -1 then.
			int num = items.Count - 1;
			if (items.IndexOf(current) > 0)
			{
				num = items.IndexOf(current) - 1;
			}
			this.__xx_x_xx_x___xxxx_____x._xx_x__xx_xxxx___x___x_x = items[num];
		}

		private global::Xwt.Label _____xx___xx__x_____xxx(string text, bool unused)
		{
			_x_xx___xxx___xx__xx_x label = new _x_xx___xxx___xx__xx_x(text)
			{
				WidthRequest = 80.0,
				TextAlignment = global::Xwt.Alignment.Center,
				MarginTop = 4.0
			};
			// 0.8999999761581421 is the float 0.9 widened to double, so the font becomes nine
			// tenths of its size.
			label.Font = label.Font.WithSize(label.Font.Size * 0.8999999761581421);
			return label;
		}

		public static List<_x__x_x_xx_x_x_x____x_xx.____xx_xxx_x_x_xx_xx_> ____x_xxxx__xx__xxx_x_xx()
		{
			// Returns the static list itself, so callers share it and see every change made to it.
			return _x__x_x_xx_x_x_x____x_xx._xxxxx__xx___xx_x_x_x_x;
		}

		public static List<_x__x_x_xx_x_x_x____x_xx.____xx_xxx_x_x_xx_xx_> ___x_xxxxx_x_x_xx_x_x(string query)
		{
			List<_x__x_x_xx_x_x_x____x_xx.____xx_xxx_x_x_xx_xx_> list = new List<_x__x_x_xx_x_x_x____x_xx.____xx_xxx_x_x_xx_xx_>();
			// The pattern is the static prefix followed by the escaped query, so characters in the
			// query are matched literally and without regard to case. A null query counts as
			// empty.
			Regex regex = new Regex(_x__x_x_xx_x_x_x____x_xx._xxx______xx_x_x___xxxx_ + Regex.Escape(query ?? string.Empty), RegexOptions.Compiled | RegexOptions.IgnoreCase);
			foreach (_x__x_x_xx_x_x_x____x_xx.____xx_xxx_x_x_xx_xx_ entry in _x__x_x_xx_x_x_x____x_xx._xxxxx__xx___xx_x_x_x_x)
			{
				// Each record matches on the translated text of its key, not on the raw key.
				string input = WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(DecodeText("²", "\u0007/së¼[\u009Duùñè") + entry._______x_xx_x__xx__x__x_, 0, false);
				if (regex.IsMatch(input))
				{
					list.Add(entry);
				}
			}
			return list;
		}

		private void _xxxx_x_x_x____xxx_()
		{
			// Must run before the builders below, because they append to this list while the
			// static flag is false.
			if (_x__x_x_xx_x_x_x____x_xx._xxxxx__xx___xx_x_x_x_x == null)
			{
				_x__x_x_xx_x_x_x____x_xx._xxxxx__xx___xx_x_x_x_x = new List<_x__x_x_xx_x_x_x____x_xx.____xx_xxx_x_x_xx_xx_>();
			}
		}

		private global::Xwt.CheckBox _x_______x___x__xxx_x_(_x__x__xx__xxx__x_xxxx_ section, string group, string key, int indent = 0)
		{
			// While the static flag is false, every call appends a record. Building the controls
			// twice before setting the flag would therefore add duplicate records.
			if (!_x__x_x_xx_x_x_x____x_xx.__x_xx__x__x_____xxx__x)
			{
				_x__x_x_xx_x_x_x____x_xx._xxxxx__xx___xx_x_x_x_x.Add(new _x__x_x_xx_x_x_x____x_xx.____xx_xxx_x_x_xx_xx_(section, group, key));
			}
			__xxx__x___xxxxxx__x_x_x checkBox = new __xxx__x___xxxxxx__x_x_x
			{
				Label = WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(DecodeText("ðÒ£¥¿°ðµ\u009E\u0096\u009Cg{uy}@_\u001D", "¡§¹ßûÕóç") + key, 0, false),
				MarginTop = 4.0,
				MarginLeft = (double)indent
			};
			// A control whose key equals the static key becomes the target for the highlight
			// drawing below.
			if (key == _x__x_x_xx_x_x_x____x_xx._xx___x___xx__xxxxx_x_x_)
			{
				this._x_xxx__xxxxxx_xxx_x_x_ = checkBox;
			}
			return checkBox;
		}

		private global::Xwt.ComboBox ___xxx_xxxxxxxxx__xx_xx()
		{
			global::Xwt.ComboBox comboBox = new _xxx_x_xxxxx____x_____xx();
			if (global::WelreLio.Common.PlatformInfo.IsWindows)
			{
				comboBox.MarginTop = (comboBox.MarginBottom = 2.0);
			}
			return comboBox;
		}

		private global::Xwt.Label ___xxx_x__xxxxxx__x_x_xx(_x__x__xx__xxx__x_xxxx_ section, string group, string key, int width = 250)
		{
			string text = WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(DecodeText("´", "¡»5\u009AMù") + key, 0, false);
			// Appends the fixed suffix only when the translated text does not already end with the
			// fixed ending, so a translation that has it is not given a second one.
			if (!text.EndsWith(DecodeText("h", "ÎÓÃÛ")))
			{
				text += DecodeText("\u0089", "¸¢ÔÃØ°");
			}
			if (!_x__x_x_xx_x_x_x____x_xx.__x_xx__x__x_____xxx__x)
			{
				_x__x_x_xx_x_x_x____x_xx._xxxxx__xx___xx_x_x_x_x.Add(new _x__x_x_xx_x_x_x____x_xx.____xx_xxx_x_x_xx_xx_(section, group, key));
			}
			_x_xx___xxx___xx__xx_x label = new _x_xx___xxx___xx__xx_x(text)
			{
				WidthRequest = (double)width
			};
			if (key == _x__x_x_xx_x_x_x____x_xx._xx___x___xx__xxxxx_x_x_)
			{
				this._x_xxx__xxxxxx_xxx_x_x_ = label;
			}
			return label;
		}

		private global::Xwt.Label _x_____xx___x_xxx__x__x_(string key, bool isFirst = false)
		{
			_x_xx___xxx___xx__xx_x label = new _x_xx___xxx___xx__xx_x(WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(key, 0, false));
			if (!isFirst)
			{
				// Every heading except the first gets 15 units of top space.
				label.MarginTop = 15.0;
			}
			label.Font = label.Font.WithWeight(FontWeight.Bold);
			return label;
		}

		private void __x_x_x_____x_xxx___x_()
		{
			// The value is cast to int before the division, so the division is an integer one:
			// 2500 gives 2.
			this.__x___xxxxx_xx_xx___xx__.Text = WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(DecodeText("VpAKAR\u0012\u001384>:\u0014\u0008\u001A\u0018çú¾ÀÿËÈÖÈ\u0085\u00AD£·¤", "Ä~óÚ^\u001Bøh·«ºo"), 0, false) + DecodeText("9*9", "") + string.Format("{0}", (int)this._xxxxx_x_xxxxxx_xxx_.Value / 1000) + DecodeText("¤÷", "w«\u009B\u0019],");
		}

		private static string DecodeText(string value, string key)
		{
			char b = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = value.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ (b + i * 7) % 255);
			}
			return new string(array);
		}

		private void __xxx_xx_x_x_x__x_____()
		{
			// Rounds to the nearest multiple of 5: 12.6 / 5 = 2.52, which becomes 3 and then 15.
			// Math.Round uses banker's rounding, so 12.5 gives 2.5, then 2, then 10.
			this._x___x______xx_xx___x_.Text = WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(DecodeText("NxysIJ\u001Ak0,62,\0\u0002\u0010\u001Fò¦ÛþòÑÌÚÍ\u0083¨¢\u00A0±\u008D½\u0098\u009Cto", "3-/z*<r0"), 0, false) + DecodeText("\u009A\u0087", "x0s\u0084DOY") + string.Format("{0}", Math.Round(this.__x__xxxxxx_x____xx__xxx.Value / 5.0) * 5.0) + DecodeText("¿", "\u009DÊø9\nÇM\n§~P¦");
		}

		private double _x_xxx__x_xxx__x_xx__xx_(double position)
		{
			// Maps a slider position 0..steps onto 5..50 on a log scale: position 0 gives 5 and
			// position steps gives 50. With 10 steps, position 5 gives 5 * sqrt(10), about 15.81.
			int num = 0;
			int steps = _x__x_x_xx_x_x_x____x_xx._xxxxxxxxxx_x___x__xxxxx;
			double num2 = Math.Log(5.0);
			double num3 = (Math.Log(50.0) - num2) / (double)(steps - num);
			return Math.Exp(num2 + num3 * (position - (double)num));
		}

		private double _x______xx___x_xxxx_(double value)
		{
			double num = Math.Log(5.0);
			double num5 = Math.Log(50.0);
			int num2 = 0;
			int num3 = _x__x_x_xx_x_x_x____x_xx._xxxxxxxxxx_x___x__xxxxx;
			double num4 = (num5 - num) / (double)(num3 - num2);
			// Inverse of the method above: a value of 5 gives 0 and 50 gives steps. A value that
			// is not positive makes Math.Log return NaN or negative infinity.
			return (Math.Log(value) - num) / num4 + (double)num2;
		}

		private void _x__xxx__x_x_____x__x_x_(global::Xwt.Drawing.Context context, global::Xwt.Rectangle dirtyRect)
		{
			if (this._x_xxx__xxxxxx_xxx_x_x_ == null)
			{
				return;
			}
			if (!____xx__xx_x__xx_x_xxxx_._x__x_xx_x__x___xx_xxxxx(this._x_xxx__xxxxxx_xxx_x_x_))
			{
				return;
			}
			// The target's rectangle is moved into the coordinates of the container being drawn by
			// subtracting the container's own position.
			global::Xwt.Rectangle rectangle = _x_x__x_xx_xx_xx__xx._x_xxx_x___xx_____xx_xx.____xx__xxxxx___x_x_x_x(this._x_xxx__xxxxxx_xxx_x_x_);
			if (rectangle.IsEmpty)
			{
				return;
			}
			Rectangle rectangle2 = _x_x__x_xx_xx_xx__xx._x_xxx_x___xx_____xx_xx.____xx__xxxxx___x_x_x_x(this.__xx_x_xx_x___xxxx_____x);
			rectangle.X -= rectangle2.X;
			rectangle.Y -= rectangle2.Y;
			// The padding depends on the exact runtime type of the target, so subclasses of these
			// types get no padding.
			if (this._x_xxx__xxxxxx_xxx_x_x_.GetType() == typeof(__xxx__x___xxxxxx__x_x_x))
			{
				rectangle = rectangle.Inflate(4.0, 2.0);
			}
			else if (this._x_xxx__xxxxxx_xxx_x_x_.GetType() == typeof(_x_xx___xxx___xx__xx_x))
			{
				rectangle = rectangle.Inflate(4.0, -3.0);
			}
			else if (this._x_xxx__xxxxxx_xxx_x_x_.GetType() == typeof(global::Xwt.HBox))
			{
				rectangle = rectangle.Inflate(4.0, 0.0);
				rectangle = rectangle.Offset(0.0, 2.0);
			}
			// The helper receives the seconds elapsed past the 3-second mark, together with fixed
			// bounds. The timer below redraws while this runs from 0 to 1.
			double alpha = WelreLio._x_x_xxx_x___x__x__x_x_._xx__xxx_x_x__x_x_xx_x_._xxxx_xx__x__xxxxx___x((global::System.DateTime.UtcNow - this.__x_xxxxxx___xxx).TotalSeconds - 3.0, 1.0, -1.0, 1.0);
			context.RoundRectangle(rectangle, 4.0);
			context.SetColor(____xx__xx_x__xx_x_xxxx_.___xxx_x_xxx__x___x__xx_(__xxxxxxxxxxx_x___xx.__x__x__x__x_xx__xxxxx_, alpha));
			context.Fill();
		}

		private void __x____x___xxxxx_x_x_x_()
		{
			// Runs every 50 ms while the callback returns true. Before 3 s it only keeps ticking.
			// From 3 s to 4 s it redraws the container, and after 4 s it clears the target and
			// stops.
			global::Xwt.Application.TimeoutInvoke(50, delegate
			{
				TimeSpan timeSpan = global::System.DateTime.UtcNow - this.__x_xxxxxx___xxx;
				if (timeSpan.TotalSeconds < 3.0)
				{
					return true;
				}
				if (timeSpan.TotalSeconds > 4.0)
				{
					this.__xx_x_xx_x__x_x__x_x_();
					return false;
				}
				this.__xx_x_xx_x___xxxx_____x.QueueDraw();
				return true;
			});
		}

		private void __xx_x_xx_x__x_x__x_x_()
		{
			// Clearing the target makes the draw handler return at once, so the redraw removes the
			// highlight.
			this._x_xxx__xxxxxx_xxx_x_x_ = null;
			this.__xx_x_xx_x___xxxx_____x.QueueDraw();
		}
	}
}
