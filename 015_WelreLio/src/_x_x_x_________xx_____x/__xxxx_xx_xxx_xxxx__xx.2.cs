/*
 * Helpers for a preferences window with tabs. Some push preference flags to every view returned by
 * GetBrainViews, and some enable, disable or relabel controls when checkboxes or sliders change.
 * Others build a popup menu and cycle through tabs. The Create* factories make labels and
 * checkboxes and record each setting in the static list that the filter method searches. A setting
 * whose text key matches the target key is kept as the highlight target, which DrawHighlight
 * paints and StartHighlightFade fades and clears on a timer.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using Xwt;
using Xwt.Drawing;
using Context = Xwt.Drawing.Context;

// ReSharper disable All

namespace WelreLio._x_x_x_________xx_____x
{
	public partial class __xxxx_xx_xxx_xxxx__xx : _xxx__xxx___xx___x_xxx, ITabbedWindow
	{
		#region Referenced Function

		/// <summary>
		/// Each view gets the OR of two preference flags. When the second flag is set, the early
		/// return leaves the second checkbox off and hides the first one with zero opacity;
		/// otherwise both are shown again.
		/// </summary>
		private void RefreshDisplayToggles()
		{
			foreach (_x____xxx_x____xx___xxx current in __x_xx__xxxx_x___xxxx__.GetBrainViews(Guid.Empty))
			{
				current._xxxx___xxx_xxxx_x_x___x._xxxx__xxx__xxxx_xx___xx.______xxx___x_xxx_x__x_x = (__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._x_xxxx__x___x__xxxxxx__ || __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.__xx_xx_xxx____x_x_x_x_x);
				current._xxxx___xxx_xxxx_x_x___x.____x_x__xxx_x____xx_xx.___xx____xxx___xxxxxxx();
			}
			this._xx____x__x_xxxxxxxx____.State = ((__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._x_xxxx__x___x__xxxxxx__) ? CheckBoxState.On : CheckBoxState.Off);
			if (__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.__xx_xx_xxx____x_x_x_x_x)
			{
				this.__xx_xx___x_x_x_xx__x__.State = CheckBoxState.Off;
				this._xx____x__x_xxxxxxxx____.Opacity = 0.0;
				return;
			}
			this.__xx_xx___x_x_x_xx__x__.State = CheckBoxState.On;
			this._xx____x__x_xxxxxxxx____.Opacity = 1.0;
		}

		/// <summary>
		/// Each click rebuilds the item list and index map from the current entries and opens a new
		/// popup, unless the existing popup's flag is set.
		/// </summary>
		private void InitVisibilityMenuButton()
		{
			this._xxx__xx_xx_x__x_x_xx_x_.Clicked += delegate(object sender, EventArgs e)
			{
				if (this.__xxxxx_x__x__xxx_x_xxx_ != null && this.__xxxxx_x__x__xxx_x_xxx_.__xx__xxxxx_x_x_x__x__x_)
				{
					return;
				}
				this.__xxxxx__xx__xx__x_x__xx = __xxx___x_x_xxxxxxx_x_x_.__x_xx_x__xxxxx_x_xxx__;
				this._x__xxxx___x_xxxxxx_x__ = new List<_x___xxx_xxx_xx__>();
				this.__xx__x_x___x_x__xxxxxx = new Dictionary<int, __x_xxxx__xx________x__x>();
				int num = 0;
				// True means the last row added was a second-kind row (or nothing was added yet),
				// so leading and back-to-back rows of that kind are skipped.
				bool flag = true;
				foreach (__x_xxxx__xx________x__x current in this.__xxxxx__xx__xx__x_x__xx)
				{
					if (current._____x__x____xx_x__x__xx == 0 && current.__x_x___xx___xx_xxxx_x__.__x_x_x_x___x__x_x_xx_)
					{
						_x___xxx_xxx_xx__ item = new _x___xxx_xxx_xx__(_xx_xx___x_x_____x___x_.____x____x_____xxx___, __xxxxxxx__xxxx_xx___x._x__xxx_xx__x__x__xxxx, _xx___x_x__xx_______xx_x.__x_xx__________xxxxxxx_, default(WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._x_x____x__x___x___xxx));
						item._xxxxxx___x__x_x__x_xx_ = !__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._x__xxx______x_xxxxx_xxx(current.__x_x___xx___xx_xxxx_x__._x___x_xx_xxxxx_x_xxx);
						item._xx__xx_x_x_xx_x__x__xx_ = PreferencesShortcutsPanel._x_x_x_x__xxxx__xxx__xx(current.__x_x___xx___xx_xxxx_x__);
						this._x__xxxx___x_xxxxxx_x__.Add(item);
						// The key is the item's position in the list, because num also counts the
						// second-kind rows that are not put in the map.
						this.__xx__x_x___x_x__xxxxxx.Add(num, current);
						num++;
						flag = false;
					}
					else if (current._____x__x____xx_x__x__xx == __x__xxxx_x_xx_x_x_xxx_.___xxxxxx__xxxx____x___x && !flag)
					{
						_x___xxx_xxx_xx__ item2 = new _x___xxx_xxx_xx__(_xx_xx___x_x_____x___x_._xxx__x___x____xx____x__, __xxxxxxx__xxxx_xx___x._x______x__x__x__xxx_x, _xx___x_x__xx_______xx_x.__x_xx__________xxxxxxx_, default(WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._x_x____x__x___x___xxx));
						this._x__xxxx___x_xxxxxx_x__.Add(item2);
						num++;
						flag = true;
					}
				}
				Rectangle widgetBounds = _x___xx___xx__x___xxxx__._______x___xx_____x____x(this._xxx__xx_xx_x__x_x_xx_x_);
				// Only the width is replaced; the position comes from the button's bounds.
				widgetBounds.Width = 330.0;
				this.__xxxxx_x__x__xxx_x_xxx_ = new __x_x_x__x__xx_xx___xx_x(this.Content, widgetBounds, this._xxx__xx_xx_x__x_x_xx_x_.ParentWindow, null, null, false, null, true, true, true);
				this.__xxxxx_x__x__xxx_x_xxx_._xx__xx___x_xx__xx__x__x(this._x__xxxx___x_xxxxxx_x__);

				this.__xxxxx_x__x__xxx_x_xxx_._x___x___x__xx__x____xx_ += new EventHandler<__x__x_x_x_xxxx__x__xxx_>(delegate (object popupSender, __x__x_x_x_xxxx__x__xxx_ popupArgs)
				{
					this.OnVisibilityMenuItemToggled(this.__xxxxx_x__x__xxx_x_xxx_, popupArgs.__xxxx__xx__x____xxx_x);
				});
			};
		}

		void OnVisibilityMenuItemToggled(__x_x_x__x__xx_xx___xx_x popup, __xx_xxx_xxx_xxx_x_xxxx item)
		{
			// Only rows found in the map built when the menu opened carry a setting; second-kind
			// rows are not keys, so they do nothing here.
			if (this.__xx__x_x___x_x__xxxxxx.ContainsKey(item.__x__xx__x____x__xxx__xx))
			{
				bool flag = !item.__xx__x_____x_xx_xx_x___;
				__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.___xx_xxxx_x_xxx__x___(this.__xx__x_x___x_x__xxxxxx[item.__x__xx__x____x__xxx__xx].__x_x___xx___xx_xxxx_x__._x___x_xx_xxxxx_x_xxx, flag);
			}
		}

		private void UpdateDateFormatPreview()
		{
			// When the format text passes the check, the preview shows the current time in the
			// converted format; otherwise it shows the error text built below.
			if (WelreLio.__x__x_xx_xx_xx___x__x_._x__xxxxxx__xxxxxx__x_x._xx________x_x_xxx_x_x(this.__x_x__xxx_xx_xx__x___xx.Text))
			{
				this._x___xxxxxxx_xx__xx_x.Text = DateTime.Now.ToString(WelreLio.__x__x_xx_xx_xx___x__x_._x__xxxxxx__xxxxxx__x_x.___xxxx_xx_xxx_x___x_x_(this.__x_x__xxx_xx_xx__x___xx.Text));
				return;
			}
			this._x___xxxxxxx_xx__xx_x.Text = DecodeString("Ï", "T°¬6æl°ì") + WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(DecodeString("©\u009D\u009Aoev6OTHR^0,>4;\u0016B0\u000FòüàûÙÅß×ÿ¯µ£´¨\u00AD\u0085\u0085\u009Ds", ""), 2, false) + DecodeString("µ", "\u0095ÌpÉT\rp");
		}

		void RefreshAllViews()
		{
			foreach (_x____xxx_x____xx___xxx current in __x_xx__xxxx_x___xxxx__.GetBrainViews(Guid.Empty))
			{
				((WelreLio.__x__x_xx____x______x_x_._xxx_x_xx_xxxx_x_xxxxxx)current._xx_x_xxxxxx_xxx__x_x_xx)._xx_xx__xx___xxxxxx_xx_x._x_x__x___x_________x(false, 1f);
			}
		}

		private void RefreshAllLayouts()
		{
			foreach (_x____xxx_x____xx___xxx current in __x_xx__xxxx_x___xxxx__.GetBrainViews(Guid.Empty))
			{
				current._xxxx___xxx_xxxx_x_x___x._x___xx_x___xx____xx_x_x();
			}
		}

		private void ApplyCalendarSettings()
		{
			foreach (_x____xxx_x____xx___xxx current in __x_xx__xxxx_x___xxxx__.GetBrainViews(Guid.Empty))
			{
				__xxx_x___xxxxx_x_x___x_ view = current._xxxx_x________x______x;
				view.__x_xxxx_x__x_xxxx__xx_.______x_x__x_x_xx___x_ = __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xxx__x_x____x___x_xx_;
				// The week starts on Monday when the flag is set and on Sunday otherwise.
				view._xxx_x___x__xx__xxx_xxxx.__x_xx_xx_x__xx_xxxx_x_ = ((!__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.__x_x_xxx__xxxx_x__xxxxx) ? DayOfWeek.Sunday : DayOfWeek.Monday);
			}
		}

		public static float _xxx_xx____xxx___xxx_x__(float size)
		{
			// Maps a font size onto a 0–1 ratio: 8 gives 0, 30 gives 1, 19 gives 0.5.
			// ___xxxxx_x___x__xxxxx___ is the inverse.
			return (size - 8f) / 22f;
		}

		static string DecodeString(string text, string key)
		{
			// XORs each character with (sum of the first four key characters + 7·i) mod 255, so
			// the key needs at least four characters. Applying it again with the same key gives
			// back the input.
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] ^= (char)((c + i * 7) % 255);
			}
			return new string(array);
		}

		public static float ___xxxxx_x___x__xxxxx___(double ratio)
		{
			return (float)((8.0 + 22.0 * ratio));
		}

		void UpdateProxyControls()
		{
			// flag follows the first checkbox only. flag2 also needs the second checkbox, which is
			// itself enabled only by flag, so its dependent controls need both.
			bool flag = this._x____xx__xxx_____x__x.State == CheckBoxState.On;
			bool flag2 = this._x____xx__xxx_____x__x.State == CheckBoxState.On && this._____xx_x__x_x_x__x__x_x.State == CheckBoxState.On;
			_x_xx_xx_x_x_xx_xxxxx_.TextColor = (flag ? _xxx__xx__x_xxxxxxxx_x__.Text : _xxx__xx__x_xxxxxxxx_x__.DisabledText);
			___x_xx___xx__xx__xxx__x.Sensitive = flag;
			______xxx__x____xxxx_x__.TextColor = (flag ? _xxx__xx__x_xxxxxxxx_x__.Text : _xxx__xx__x_xxxxxxxx_x__.DisabledText);
			___xx_x_xx__xx_xxxxx__x.Sensitive = flag;
			_____xx_x__x_x_x__x__x_x.Sensitive = flag;
			__xxxx__x__x_____xx____.TextColor = (flag2 ? _xxx__xx__x_xxxxxxxx_x__.Text : _xxx__xx__x_xxxxxxxx_x__.DisabledText);
			______x__xx__x_x___x_x_x.Sensitive = flag2;
			_x_xxx__x_x_x__x___xx_x_.TextColor = (flag2 ? _xxx__xx__x_xxxxxxxx_x__.Text : _xxx__xx__x_xxxxxxxx_x__.DisabledText);
			_x__x__x___x__xx_x___xxx.Sensitive = flag2;
		}

		private void UpdateOptionalEntry()
		{
			bool flag = this.__xxx__x_xx_xx__xxx____.State == CheckBoxState.On;
			_x__xxxx__x_x__xx_xxxx_.TextColor = (flag ? _xxx__xx__x_xxxxxxxx_x__.Text : _xxx__xx__x_xxxxxxxx_x__.DisabledText);
			_xx_____xxx_x_x_xxx_____.Sensitive = flag;
		}

		private void UpdateFolderControls()
		{
			// Both controls are enabled only while the checkbox is off.
			_x__xx___x_x___xxx____x_.Sensitive = (this._x____x_xx_xx_xx__x___x.State == CheckBoxState.Off);
			_xxxxx_____x_x_x_x_x_x_.Sensitive = (this._x____x_xx_xx_xx__x___x.State == CheckBoxState.Off);
		}

		public void _xxxxxxx__xxx_x__x__xx()
		{
			List<PreferencesTabPage> tabs = this.__x________xx_x___x_xxx_._x_xx_x_xx_xx__x_x__x__._x_x_x_x_x__xxxx____xxx_;
			PreferencesTabPage currentTab = this.__x________xx_x___x_xxx_.CurrentTab;
			int i = 0;
			// Moves forward and wraps from the last tab to the first. If the current tab is not in
			// the list, IndexOf gives -1 and the first tab is chosen.
			if (tabs.IndexOf(currentTab) < tabs.Count - 1)
			{
				i = tabs.IndexOf(currentTab) + 1;
			}
			this.__x________xx_x___x_xxx_.CurrentTab = tabs[i];
		}

		public void _x_xx__xx__x_xxx_x_x___x()
		{
			List<PreferencesTabPage> tabs = this.__x________xx_x___x_xxx_._x_xx_x_xx_xx__x_x__x__._x_x_x_x_x__xxxx____xxx_;
			PreferencesTabPage currentTab = this.__x________xx_x___x_xxx_.CurrentTab;
			int num = tabs.Count - 1;
			// Moves back and wraps from the first tab to the last. An index of -1 also ends on the
			// last tab.
			if (tabs.IndexOf(currentTab) > 0)
			{
				num = tabs.IndexOf(currentTab) - 1;
			}
			this.__x________xx_x___x_xxx_.CurrentTab = tabs[num];
		}

		string MaskSecret(string secret)
		{
			// Null, blank, or up to 7 characters is returned unchanged. Longer values keep the
			// first 3 and last 4 characters around the middle text; for a 10-character
			// "abcdefghij", that is "abc" and "ghij".
			if (string.IsNullOrWhiteSpace(secret) || secret.Length <= 7)
			{
				return secret;
			}
			string text = secret.Substring(0, 3);
			string text2 = secret.Substring(secret.Length - 4, 4);
			return text + DecodeString("83\n", "") + text2;
		}

		Label CreateCaptionLabel(string text, bool emphasize)
		{
			Label label = new __xx_xx___xx_xx__xx___(text)
				{
					WidthRequest = 80.0,
					TextAlignment = Alignment.Center,
					MarginTop = 4.0
				};
			// Shrinks the inherited font to about 90% of its size.
			label.Font = label.Font.WithSize(label.Font.Size * 0.89999997615814209);
			return label;
		}
		#endregion Referenced Function

		#region Referenced Result
		/// <summary>
		/// Gives back the shared static list itself, not a copy, so changes made by callers affect
		/// later searches.
		/// </summary>
		public static List<__xxxx_xx_xxx_xxxx__xx.___xx_x_xxx_xx_x__xx__x> __x__xxx_xx__x_xxx_____x()
		{
			return __xxxxx__xxx___x_xx_xxx_;
		}

		public static List<__xxxx_xx_xxx_xxxx__xx.___xx_x_xxx_xx_x__xx__x> _xx___xx___xx_____x_____(string filter)
		{
			List<__xxxx_xx_xxx_xxxx__xx.___xx_x_xxx_xx_x__xx__x> list = new List<__xxxx_xx_xxx_xxxx__xx.___xx_x_xxx_xx_x__xx__x>();
			// The filter is appended to the prefix as raw regex text, so metacharacters in it keep
			// their regex meaning. A pattern that does not parse makes the Regex constructor
			// throw.
			Regex regex = new Regex(____xx__x__x__x_______xx + filter, RegexOptions.IgnoreCase | RegexOptions.Compiled);
			foreach (__xxxx_xx_xxx_xxxx__xx.___xx_x_xxx_xx_x__xx__x current in __xxxxx__xxx___x_xx_xxx_)
			{
				// Matching is done against each entry's looked-up display text, not its raw key.
				string input = WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(DecodeText("", "Ì[î\u0083Ç@f") + current._x_x_x_xx___xxx_xx__x_x_, 0, false);
				if (regex.IsMatch(input))
				{
					list.Add(current);
				}
			}
			return list;
		}

		void EnsureSettingIndex()
		{
			// Must run before the Create* methods add entries while _xxx______xxx__x_xxx____ is
			// false.
			if (__xxxxx__xxx___x_xx_xxx_ == null)
			{
				__xxxxx__xxx___x_xx_xxx_ = new List<__xxxx_xx_xxx_xxxx__xx.___xx_x_xxx_xx_x__xx__x>();
			}
		}

		CheckBox CreateSettingCheckBox(___x_xx_xx___xx____x_xxx page, string caption, string textKey, int indent = 0)
		{
			// Entries are added only while _xxx______xxx__x_xxx____ is false.
			if (!_xxx______xxx__x_xxx____)
			{
				__xxxxx__xxx___x_xx_xxx_.Add(new __xxxx_xx_xxx_xxxx__xx.___xx_x_xxx_xx_x__xx__x(page, caption, textKey));
			}
			__xx___xx_xx__xxxxxx checkBox = new __xx___xx_xx__xxxxxx
				{
					Label = WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(DecodeText("", "\u0008h´\u0084ôÉ") + textKey, 0, false),
					MarginTop = 4.0,
					MarginLeft = indent
				};
			// The widget whose key equals the target key becomes the one DrawHighlight outlines.
			if (textKey == this.__x_xx_x_xx__x_x_x__x_x)
			{
				this._xxx__x_____xx__x__xx_ = checkBox;
			}
			return checkBox;
		}

		Xwt.ComboBox CreateComboBox()
		{
			Xwt.ComboBox comboBox = new __xxx___xx_x__x__xx_xx();
			// The extra 2-unit top and bottom margins are added only on Windows.
			if (WelreLio._xx__xx__x_x_x___x__xxx_._x_x___x_x_xx_xx_x_xx__x.IsWindows)
			{
				comboBox.MarginTop = (comboBox.MarginBottom = 2.0);
			}
			return comboBox;
		}

		Label CreateSettingLabel(___x_xx_xx___xx____x_xxx page, string caption, string textKey, int width = 250)
		{
			string text = WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(DecodeText("", "\u0086Ä²y|\u0016¡»ð") + textKey, 0, false);
			// Adds the suffix only when the looked-up text does not already end with it, so it is
			// never doubled.
			if (!text.EndsWith(DecodeText("Á", "U\u0095\u001EòsS")))
			{
				text += DecodeText("_", "F÷ÞHz»?º\u0005");
			}
			if (!_xxx______xxx__x_xxx____)
			{
				__xxxxx__xxx___x_xx_xxx_.Add(new __xxxx_xx_xxx_xxxx__xx.___xx_x_xxx_xx_x__xx__x(page, caption, textKey));
			}
			__xx_xx___xx_xx__xx___ label = new __xx_xx___xx_xx__xx___(text)
				{
					WidthRequest = width
				};
			if (textKey == this.__x_xx_x_xx__x_x_x__x_x)
			{
				this._xxx__x_____xx__x__xx_ = label;
			}
			return label;
		}

		Label CreateHeaderLabel(string textKey, bool noTopMargin = false)
		{
			// Bold header with a 15-unit top margin unless noTopMargin is set.
			Label label = new __xx_xx___xx_xx__xx___(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(textKey, 0, false));
			if (!noTopMargin)
			{
				label.MarginTop = 15.0;
			}
			label.Font = label.Font.WithWeight(FontWeight.Bold);
			return label;
		}

		void UpdateSecondsLabel()
		{
			// The value is cast to int and then integer-divided by 1000, so 2500 shows as 2.
			this.__x____x__xxx_____xx__x.Text = string.Concat(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(DecodeText("/\u001B\u0018ìèé»ÌÑÏ×ÝÍ££·¾\u0091Ç§\u0096\u0090bhf_GEQN", ""), 0, false), DecodeText("¼\u00AD¼", "ñn¿f\u000Cà-Ìg"), $"{(int)this.__xx_____xx_____x_x_xx__.Value / 1000}", DecodeText("¼ÿ", "ö\u000F5\u0094â6ï\u001D\u000CDtÚÁ"));
		}

		static string DecodeText(string text, string key)
		{
			if (key.Length < 4) return text;
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] ^= (char)((c + i * 7) % 255);
			}
			return new string(array);
		}

		void UpdateRoundedValueLabel()
		{
			// Rounds to the nearest multiple of 5. Math.Round sends halves to the even number: 37
			// → 7.4 → 35, 37.5 → 7.5 → 40, 32.5 → 6.5 → 30.
			int value = (int)(Math.Round(this._xxx_x___xx_xxxx____xxx.Value / 5.0) * 5.0);
			this.__x_x__xxxx__x_x______x.Text = string.Concat(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(DecodeText("\u008F»¸\u008C\u0088\u0089Û¬vnt|RB@VY0d\u000500\u0013\n\u001C\u000FÁæüâóËûÚÞµ\u00A0", "\u000C\u001F³ì¹\u0006 å"), 0, false), DecodeText("ýî", "Ð?9~<"), $"{value}", DecodeText("\u0087", ""));
		}

		double SliderToScale(double position)
		{
			double num = global::System.Math.Log(5.0);
			// Logarithmic mapping from slider positions 0–100 to scales 5–50: 0 gives 5, 100 gives
			// 50, and 50 gives √250 ≈ 15.81. ScaleToSlider is the inverse.
			return Math.Exp(num + (Math.Log(50.0) - num) / 100.0 * (position - 0.0));
		}

		double ScaleToSlider(double scale)
		{
			double num = global::System.Math.Log(5.0);
			return (Math.Log(scale) - num) / ((Math.Log(50.0) - num) / 100.0) + 0.0;
		}

		void DrawHighlight(Context context, Xwt.Rectangle dirtyRect)
		{
			// Draws nothing when there is no target, when the helper check on it fails, or when
			// its screen bounds are empty.
			if (this._xxx__x_____xx__x__xx_ == null)
			{
				return;
			}
			if (!_xx_x_xxx___xx____xx._______xxx__x___x___xxx_(this._xxx__x_____xx__x__xx_))
			{
				return;
			}
			Xwt.Rectangle rectangle = __x_xxx_xx_x_xxxxxxxx_.NativeUtilities.GetWidgetScreenBounds(this._xxx__x_____xx__x__xx_);
			if (rectangle.IsEmpty)
			{
				return;
			}
			Xwt.Rectangle rectangle2 = __x_xxx_xx_x_xxxxxxxx_.NativeUtilities.GetWidgetScreenBounds(this.__x________xx_x___x_xxx_);
			// Moves the bounds from screen coordinates into the tab widget's coordinates by
			// subtracting that widget's screen origin.
			rectangle.X -= rectangle2.X;
			rectangle.Y -= rectangle2.Y;

			// The exact runtime type is compared, so subclasses get none of these size changes.
			// Checkboxes grow by 4×2, labels grow 4 wide but shrink 3 in height, and HBoxes grow 4
			// wide and move down 2.
			if (this._xxx__x_____xx__x__xx_.GetType() == typeof(__xx___xx_xx__xxxxxx))
			{
				rectangle = rectangle.Inflate(4.0, 2.0);
			}
			else if (this._xxx__x_____xx__x__xx_.GetType() == typeof(__xx_xx___xx_xx__xx___))
			{
				rectangle = rectangle.Inflate(4.0, -3.0);
			}
			else if (this._xxx__x_____xx__x__xx_.GetType() == typeof(Xwt.HBox))
			{
				rectangle = rectangle.Inflate(4.0, 0.0);
				rectangle = rectangle.Offset(0.0, 2.0);
			}
			// The opacity input is the number of seconds past the 3-second mark since the
			// highlight started, passed with fixed bounds to the helper.
			double num = WelreLio.__xx____x____xxxx_____xx._x______x___xxxx___xxxx.__x_xxx_x__xx___x_xx_xxx(global::System.DateTime.UtcNow.Subtract(this._xxx__x___xx_x_____x_x_).TotalSeconds - 3.0, 1.0, -1.0, 1.0);
			context.RoundRectangle(rectangle, 4.0);
			context.SetColor(_xx_x_xxx___xx____xx.WithAlphaValue(_xxx__xx__x_xxxxxxxx_x__.Highlight, num));
			context.Fill();
		}

		void StartHighlightFade()
		{
			// Runs every 50 ms while it returns true. For the first 3 seconds it only waits, from
			// 3 to 4 seconds it redraws so the fade shows, and after 4 seconds it clears the
			// target and stops.
			Xwt.Application.TimeoutInvoke(50, delegate
			{
				TimeSpan timeSpan = global::System.DateTime.UtcNow.Subtract(this._xxx__x___xx_x_____x_x_);
				if (timeSpan.TotalSeconds < 3.0)
				{
					return true;
				}
				if (timeSpan.TotalSeconds > 4.0)
				{
					this.ClearHighlight();
					return false;
				}
				this.__x________xx_x___x_xxx_.QueueDraw();
				return true;
			});
		}

		/// <summary>
		/// Redraws after clearing so the last highlight is removed from the screen.
		/// </summary>
		void ClearHighlight()
		{
			this._xxx__x_____xx__x__xx_ = null;
			this.__x________xx_x___x_xxx_.QueueDraw();
		}
		#endregion Referenced Result
	}
}
