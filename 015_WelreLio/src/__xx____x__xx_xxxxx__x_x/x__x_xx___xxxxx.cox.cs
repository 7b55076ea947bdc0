using System;
using System.Collections.Generic;
using System.Linq;
using ICSharpCode.SharpZipLib.Tar;
using CalsaVia.Framework.AuxiliaryUtilities;
using WelreLio.Utilities;
using Xwt;
using WelreLio.Core.Framework.Assisted.Dialogs.Input;
using WelreLio.Core.Framework.Assisted.Dialogs.MessageBoxes;
using WelreLio.Core.Framework.Assisted.Dialogs.StandardDialogs;
using WelreLio.Core.Framework.Assisted.Widgets;
using WelreLio.Data.Contracts;
using WelreLio.Data.ObjectBases;
using WelreLio.EventArgs.UI;
using WelreLio.Managers;
using WelreLio.Search.Visualization;
using WelreLio.UI.Interfaces;
using WelreLio.UI.Widgets.Controls;
using WelreLio.UI.Widgets.Dictionaries_;
using ValviDex;
using WelreLioCore.GlobalSearch;
using WelreLioCore.OpenAI;
using WelreLioCore.Settings;

namespace WelreLio.__xx____x__xx_xxxxx__x_x
{
	/// <summary>
	/// Options
	/// </summary>
	public partial class __x__xxx____x__x_xxxx___ : ______x_xx___xx_x_xxxxx_, WelreLio.UI.Interfaces.ITabbedWindow
	{
		private static string _xx_x__xxxxx___x_xxxxx_x(string text, string key)
		{
			// The key's first four characters are summed and the sum is truncated to a 16-bit
			// char, so the key needs at least four characters. Because % binds tighter than ^,
			// each character is XORed with (num + i*7) % 255. For example, if num is 100, index 2
			// is XORed with 114. Applying the same key twice gives back the input.
			char num = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ (num + i * 7) % 255);
			}
			return new string(array);
		}

		#region Sites

		/// <summary>
		/// The OR of the two flags is pushed to every handle before the refresh call. When the
		/// second flag is set, the second checkbox is switched off and the first checkbox is hidden
		/// by opacity rather than removed. Otherwise the second checkbox is on and the first is
		/// visible again.
		/// </summary>
		private void _x___xxx___x_x______x__x()
		{
			foreach (WelreLio.UI.Widgets.Primitives._xx_xxxxx_x_xxxx__x__xx handle in _x_x_xxxx__xx_______xx._x_xxx_____xxx____xxxxx(Guid.Empty))
			{
				handle._xx_x_x__x_x__x_x__x_x._xxxx_xx__x_x___xx_x__x._x__xx_x__xxx_x_x______x = __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x._x_xx__xxxx___xxxx___x__ || __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x._x_xx__xx__xxxxx_____x_;
				handle._xx_x_x__x_x__x_x__x_x.__xxxx____xx_x_xx_xx____._xx__xx________x_______x();
			}
			__xxxx__x__x__xxxx_x_xx.State = __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x._x_xx__xxxx___xxxx___x__ ? CheckBoxState.On : CheckBoxState.Off;
			if (__x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x._x_xx__xx__xxxxx_____x_)
			{
				__x__xx___xxxxx___xx____.State = CheckBoxState.Off;
				__xxxx__x__x__xxxx_x_xx.Opacity = 0.0;
			}
			else
			{
				__x__xx___xxxxx___xx____.State = CheckBoxState.On;
				__xxxx__x__x__xxxx_x_xx.Opacity = 1.0;
			}
		}

		#endregion

		#region Handle site actions

		private void _x_x_xx_x_x_x_xx__x__x_x()
		{
			// Reopening is ignored while the existing popup's flag is set. Each click otherwise
			// rebuilds the item list and the index map from the current site list.
			_xxx___x__xx___x_xx_x__.Clicked += (_, _) =>
			{
				if (___xx__xx_xxx___x_x_xx_ != null && ___xx__xx_xxx___x_x_xx_._______xx___x_x__xx_xx_)
				{
					return;
				}
				_x__xxx_xxx____xx__xx__x = _x__xx_x____x_xx_xx_xx_.___x____xx__xxxx__x_x_;
				_x__xx___xxx_x_xxxxxx_xx = new List<__x__xx_xx_xx___x__xxxx_>();
				___x_xx_x__x_x_xx__xxxxx = new Dictionary<int, WelreLio.Core.DataExchange.Sorting._xxxx_x_x__x__xx_x_x_xx>();
				// ReSharper disable once TooWideLocalVariableScope
				int counter = 0;
				bool isFirst = true;
				foreach (WelreLio.Core.DataExchange.Sorting._xxxx_x_x__x__xx_x_x_xx site in _x__xxx_xxx____xx__xx__x)
				{
					// Site rows get an entry in the index map, but separator rows only advance the
					// counter. isFirst stops a separator at the start of the list and a second
					// separator in a row. For example, sites A(0), S, S, B(0) give rows 0=A,
					// 1=separator, 2=B, and the map is {0:A, 2:B}.
					if (site._x__xx__xxxxx___xx___ == 0 && site._x_x_xxxxxxxxx_xxxxx__x._xx____xxx____x_xx_xxxx_)
					{
						__x__xx_xx_xx___x__xxxx_ item = new __x__xx_xx_xx___x__xxxx_(__xxxxxxxx_x__x_______._xx__xx____xxx_xx__xxxxx, _____xx___x___xx__x_x.___xxxxx_xx___xx__x_xxxx, __xxx_x____x_xx__.__xxx_x__xxx_xx__x___x_x, default(WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_xxxx_x___xxxxx_x__x_x))
						{
							______xx____xxxxx_ = !__x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x.__x___x__xxx_x_xxxxxx___(site._x_x_xxxxxxxxx_xxxxx__x.__x__xx__xxxxxxxx_x__xx),
							_____x_x_xxx__x_x___x__ = __x_x_x__x_xxxx_x_x_._x___x__xx_xxx__xxx___x_(site._x_x_xxxxxxxxx_xxxxx__x)
						};
						_x__xx___xxx_x_xxxxxx_xx.Add(item);
						___x_xx_x__x_x_xx__xxxxx.Add(counter, site);
						counter++;
						isFirst = false;
					}
					else if (site._x__xx__xxxxx___xx___ == _x__x___x_x_x_x_x____._x_x___xxx_____x_x__x_ && !isFirst)
					{
						__x__xx_xx_xx___x__xxxx_ item = new __x__xx_xx_xx___x__xxxx_(__xxxxxxxx_x__x_______._xxx___xx__xxxxx_x___xx_, _____xx___x___xx__x_x.__x_x__xx___x____xx__x_, __xxx_x____x_xx__.__xxx_x__xxx_xx__x___x_x, default(WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_xxxx_x___xxxxx_x__x_x));
						_x__xx___xxx_x_xxxxxx_xx.Add(item);
						counter++;
						isFirst = true;
					}
				}
				// The popup is placed from the button's bounds, with the width fixed at 330
				// whatever the button's size.
				Rectangle bounds = _x_xxxxxxxx___x__x_x___x.__xx_x_x__x_xxxxx__x____(_xxx___x__xx___x_xx_x__);
				bounds.Width = 330;
				___xx__xx_xxx___x_x_xx_ = new _xx_xxxx_x_x___x___x__xx(this.Content, bounds, _xxx___x__xx___x_xx_x__.ParentWindow, null, null, false, null, true, true, true);
				___xx__xx_xxx___x_x_xx_._x__x_x_xx_____x____xx(_x__xx___xxx_x_xxxxxx_xx);
				// Each selection raised by the popup goes to the handler below, which is paired
				// with the index map built above.
				___xx__xx_xxx___x_x_xx_._xx_x__x_xx__xx_x_xx_xxx += (_, args) => __xxx_xx__x_____x___xx__(___xx__xx_xxx___x_x_xx_, args._x__x__xxxxxxxxx____xx_x);
			};
		}

		private void __xxx_xx__x_____x___xx__(_xx_xxxx_x_x___x___x__xx popup, ____xx_x_xx_____x__xxxx selection)
		{
			// Only indices found in the map are site rows, so selecting a separator writes
			// nothing. The stored setting for the site's id is the inverse of the selection's
			// flag.
			if (___x_xx_x__x_x_xx__xxxxx.ContainsKey(selection._x_x_____x_xxx__xxxxxxx_))
			{
				bool isSiteEnabled = !selection.__x_x__x__xx_x___xxxxxxx;
				__x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x.__x_xxxxxx_xx_xxx__x__xx(___x_xx_x__x_x_xx__xxxxx[selection._x_x_____x_xxx__xxxxxxx_]._x_x_xxxxxxxxx_xxxxx__x.__x__xx__xxxxxxxx_x__xx, isSiteEnabled);
			}
		}
		#endregion

		#region Input date time format

		private void __xx_x__xxx___xx__xxx_xx()
		{
			// A format that passes the check is previewed against the current time. Otherwise the
			// preview shows a localized message between two fixed fragments.
			if (WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx__x___x__xx___x_x.__x_x_x__x__xxxxxx______(____x_x_xxx_x_xx____.Text))
			{
				_xx_xxx___x_x_xxx__xxxxx.Text = DateTime.Now.ToString(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx__x___x__xx___x_x._xx___x____xxx__x___x_x_(____x_x_xxx_x_xx____.Text));
			}
			else
			{
				_xx_xxx___x_x_xxx__xxxxx.Text = _xx_x__xxxxx___x_xxxxx_x("É", "") + WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(_xx_x__xxxxx___x_xxxxx_x("", "piJ~`Üo"), 2, false) + _xx_x__xxxxx___x_xxxxx_x("Ñ", "");
			}
		}
		#endregion

		#region Refresh all views

		private void _xxxxx_xxxx_xx__xx_xxx_x()
		{
			// Each handle's view is cast to one concrete type before the call, so a view of any
			// other type makes the cast throw InvalidCastException.
			foreach (WelreLio.UI.Widgets.Primitives._xx_xxxxx_x_xxxx__x__xx handle in _x_x_xxxx__xx_______xx._x_xxx_____xxx____xxxxx(Guid.Empty))
			{
				((WelreLio._xx__x_x_x_x__x___x__xxx._xxxx__xx_xx___x__x_xxx)handle.__xxx_xxx_x_xxx_x_x_x_)._xx__x_xx__x_xx_xxx__xxx._x_x_xx_xx__x__xxxxx__xx(false, 1f);
			}
		}

		private void __xxxxx___x_xxx__x__xx_x()
		{
			foreach (WelreLio.UI.Widgets.Primitives._xx_xxxxx_x_xxxx__x__xx handle in _x_x_xxxx__xx_______xx._x_xxx_____xxx____xxxxx(Guid.Empty))
			{
				handle._xx_x_x__x_x__x_x__x_x._x_x_x___xxx_x__xx_____();
			}
		}

		private void _x__x_xx_xxxxxxx____x_()
		{
			foreach (WelreLio.UI.Widgets.Primitives._xx_xxxxx_x_xxxx__x__xx handle in _x_x_xxxx__xx_______xx._x_xxx_____xxx____xxxxx(Guid.Empty))
			{
				// Copies the current settings into each handle's own settings object. The week
				// starts on Monday when the flag is set and on Sunday otherwise.
				__x_xx__xx__xxx____x__ settings = handle.___x_x_x___xx____x_xxx_;
				settings.____x_xxxxxxx_xx______._xxxx___xxxxx_____xx____ = __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x.__xxxxxxx_________x__x_;
				settings.___xxxx___x___x__x___xx.___x_x___x______xx____ = __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x._xx_xx_xx___x__xxx___xxx ? DayOfWeek.Monday : DayOfWeek.Sunday;
			}
		}
		#endregion

		#region Default summarize

		/// <summary>
		/// Maps the range 8 to 30 linearly onto 0 to 1, and the next method is its inverse. For
		/// example, 19 gives (19-8)/22 = 0.5, and 0.5 gives 8+22*0.5 = 19. Values are not clamped,
		/// so inputs outside the range map outside it.
		/// </summary>
		public static float __x_________xx__x_x_xxx_(float value) => (value - 8f) / 22f;

		public static float __xx_x_xx____x___x_x_x_x(double value) => (float) (8 + 22 * value);

		#endregion

		#region Summarizer

		private void _xx__xx_x__x_xx_xxxx_x_x()
		{
			bool aiSummariseDefaultShortEnable = _x_xx__x__xx_x_x_x____x_.State == CheckBoxState.On;
			// The optimize controls depend on both checkboxes, so turning off the first one
			// disables them even when the second is still on.
			bool aiSummariseDefaultOptimizeEnable = _x_xx__x__xx_x_x_x____x_.State == CheckBoxState.On && __xxx_x_x_____x__x_x__xx.State == CheckBoxState.On;

			__x_xx__x_x____xxxx___.TextColor = aiSummariseDefaultShortEnable ? __xx___x____x_x__xx_x_.
				                               ______xx_xxx_xx_x_xx__xx : __xx___x____x_x__xx_x_._x____xxxx_x_xx_x_____;
			_x____x_x__x__xxxx_x__x_.Sensitive = aiSummariseDefaultShortEnable;
			_xxxxx_xx__xxx_xx_xx_x_x.TextColor = aiSummariseDefaultShortEnable ? __xx___x____x_x__xx_x_.
				                                 ______xx_xxx_xx_x_xx__xx : __xx___x____x_x__xx_x_._x____xxxx_x_xx_x_____;
			_x__x__xx__xx_xx_xxx_xx_.Sensitive = aiSummariseDefaultShortEnable;
			__xxx_x_x_____x__x_x__xx.Sensitive = aiSummariseDefaultShortEnable;
			_x_x_x_x_x__xxxx_xxx__x_.TextColor = aiSummariseDefaultOptimizeEnable
				                                     ? __xx___x____x_x__xx_x_.______xx_xxx_xx_x_xx__xx
				                                     : __xx___x____x_x__xx_x_._x____xxxx_x_xx_x_____;
			_x_x__x__x__x____xx____.Sensitive = aiSummariseDefaultOptimizeEnable;
			_xx__xx___xx_x____xx___.TextColor = aiSummariseDefaultOptimizeEnable
				                                    ? __xx___x____x_x__xx_x_.______xx_xxx_xx_x_xx__xx
				                                    : __xx___x____x_x__xx_x_._x____xxxx_x_xx_x_____;
			_xx__x_x__x__xx____xxxx_.Sensitive = aiSummariseDefaultOptimizeEnable;
		}

		private void ___x_xx___x__x_xx_x_x__()
		{
			bool isExtendedEnable = ___xxxx__x_x_x__xx_x____.State == CheckBoxState.On;
			__x__x__x___x_xx___xx__.TextColor = isExtendedEnable ? __xx___x____x_x__xx_x_.
				                                ______xx_xxx_xx_x_xx__xx : __xx___x____x_x__xx_x_._x____xxxx_x_xx_x_____;
			_x_x_xx_xx______xxxx___.Sensitive = isExtendedEnable;
		}

		private void _______xxx_xx______xx___()
		{
			// Both controls are usable only while this checkbox is off.
			_xx__x_x_xxx_x_x_x__x___.Sensitive = _xx_x__x_x_xxx_x______xx.State == CheckBoxState.Off;
			___x____x_xx__xxx___xxx_.Sensitive = _xx_x__x_x_xxx_x______xx.State == CheckBoxState.Off;
		}

		public void SelectNextTabIfAny()
		{
			var aiCommandPresets = _x__x_xxxxx___xx____x_x.__xx__xxxx_xxxxx___x_x_.__xxxxxxxxx_xxx__x_xxxx;
			var aiCurrentPreset  = _x__x_xxxxx___xx____x_x._x__x____x_xxx_x___x__x;
			int ind              = 0;
			// IndexOf returns -1 for a preset that is not in the list, which passes the test and
			// selects index 0. The last preset also wraps to index 0. The list must hold at least
			// one preset for the indexing to succeed.
			if (aiCommandPresets.IndexOf(aiCurrentPreset)    < aiCommandPresets.Count - 1)
				ind = aiCommandPresets.IndexOf(aiCurrentPreset) + 1;
			_x__x_xxxxx___xx____x_x._x__x____x_xxx_x___x__x = aiCommandPresets[ind];
		}

		public void SelectPreviousTabIfAny()
		{
			var aiCommandPresets = _x__x_xxxxx___xx____x_x.__xx__xxxx_xxxxx___x_x_.__xxxxxxxxx_xxx__x_xxxx;
			var aiCurrentPreset  = _x__x_xxxxx___xx____x_x._x__x____x_xxx_x___x__x;
			// The default is the last index, so moving back from index 0, or from a preset not in
			// the list, wraps to the end. With three presets, index 0 goes to 2.
			int ind              = aiCommandPresets.Count - 1;
			if (aiCommandPresets.IndexOf(aiCurrentPreset) > 0)
				ind = aiCommandPresets.IndexOf(aiCurrentPreset) - 1;
			_x__x_xxxxx___xx____x_x._x__x____x_xxx_x___x__x = aiCommandPresets[ind];
		}
		#endregion

		#region Widget factory

		private string __x_x_____xx__xx_x__xx_(string value)
		{
			// Null, whitespace or values of up to 7 characters are returned unchanged. Longer
			// values keep their first 3 and last 4 characters around a fixed middle fragment; for
			// example, a 10-character value keeps characters 0–2 and 6–9.
			return string.IsNullOrWhiteSpace(value) || value.Length <= 7
				       ? value
				       : value.Substring(0, 3) + _xx_x__xxxxx___x_xxxxx_x("\u0019\u0010k", "¨ºÇ\u000CáÎ\u0092/ø")
				                                 + value.Substring(value.Length - 4, 4);
		}

		private Label ________xxxx_x__xx_xx__(string text, bool enabled)
		{
			var label = new __xx____x__x_x_xx___x_(text)
			{
				WidthRequest = 80              , TextAlignment = Alignment.Center,
				MarginTop    = 4
			};
			// The font is reduced to 90 percent of its current size.
			label.Font = label.Font.WithSize(label.Font.Size * 0.9f);
			return label;
		}

		public static List<__x__xxx____x__x_xxxx___._x_x____xxxxx___xxxx__> _xxxxx_xxx___xxx__xxx__() => _x___xx_xxx_xxx___x___xx;

		public static List<__x__xxx____x__x_xxxx___._x_x____xxxxx___xxxx__> __x_______xxxxxx___x_x__(string searchTerm)
		{
			List<__x__xxx____x__x_xxxx___._x_x____xxxxx___xxxx__> filteredOptions = new List<__x__xxx____x__x_xxxx___._x_x____xxxxx___xxxx__>();

			// Create a regex pattern from the search term
			System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(_x______x____xxxxxx__x + searchTerm, System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Compiled);

			// Filter options based on their localized text
			foreach (var option in _x___xx_xxx_xxx___x___xx)
			{
				// Matching is done against each option's localized text, looked up from a fixed
				// prefix plus the option key, not against the raw key.
				var text = WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(__xx_x__x_xxxx___x___xxx("øª«½·¸È½\u0086\u009Eeoc}qEHG\u0015", "QÌæ·#$\u001A") + option.__xxx_x___x____x_xxxxx, 0, false);
				if (regex.IsMatch(text))
				{
					filteredOptions.Add(option);
				}
			}

			return filteredOptions;
		}

		private void _xxxx_x_xx____xx__xxxx_()
		{
			// Creates the shared list only once, so later calls keep the entries already
			// registered.
			if (_x___xx_xxx_xxx___x___xx == null)
			{
				_x___xx_xxx_xxx___x___xx         = new List<__x__xxx____x__x_xxxx___._x_x____xxxxx___xxxx__>();
			}
		}

		private static string __xx_x__x_xxxx___x___xxx(string text, string key)
		{
			// Same transform as _xx_x__xxxxx___x_xxxxx_x, including the need for at least four key
			// characters.
			char num = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ (num + i * 7) % 255);
			}
			return new string(array);
		}

		private CheckBox _x_xxxxx__x___xx_x_xx_(_x_____x__xxx_x____xxx__ owner, string groupName, string key, int marginLeft = 0)
		{
			// Registration happens only while this flag is false, so building widgets again after
			// that does not add duplicate search entries.
			if (!_xx___xxx___x_x_x_x___xx)
			{
				_x___xx_xxx_xxx___x___xx.Add(new __x__xxx____x__x_xxxx___._x_x____xxxxx___xxxx__(owner, groupName, key));
			}

			var checkBox = new __xx_x_x__x__x_x___xxx_()
			{
				Label    = WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(__xx_x__x_xxxx___x___xxx("", "") + key , 0, false),
				MarginTop = 4, MarginLeft = marginLeft
			};
			// A key equal to __xxx_x__xxx__x_xx_x____ makes this checkbox the highlight target
			// that the draw handler outlines.
			if (key == __xxx_x__xxx__x_xx_x____)
			{
				___x_x__xx__xxx_xxx___xx = checkBox;
			}
			return checkBox;
		}

		private ComboBox _xx__xx__xx__x_x__xx_()
		{
			var comboBox = new ______xx_xx_x____x_x_xxx();
			// The 2-pixel vertical margins are applied only when the static flag is set.
			if (WelreLio._xxxxx_xx____x__xx_x_x_.______x_xx___x__xxxxx_xx._____xx_xx___x_xx__x_x_x)
			{
				comboBox.MarginTop = comboBox.MarginBottom = 2;
			}

			return comboBox;
		}

		private Label _x_x___xx_xxx____x_xx__(_x_____x__xxx_x____xxx__ owner, string groupName, string key, int width = 250)
		{
			string text = WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(__xx_x__x_xxxx___x___xxx("±\u0095eg}~\u000Ew\\PZ&846<\u0003\u001EZ", "") + key, 0, false);
			// The localized text gets a suffix appended unless it already ends with the fragment
			// checked here.
			if (!text.EndsWith(__xx_x__x_xxxx___x___xxx("ø", "-ö*tA=é\u000BÖQ")))
			{
				text += __xx_x__x_xxxx___x___xxx("w", "");
			}

			if (!_xx___xxx___x_x_x_x___xx)
			{
				_x___xx_xxx_xxx___x___xx.Add(new __x__xxx____x__x_xxxx___._x_x____xxxxx___xxxx__(owner, groupName, key));
			}

			var label = new __xx____x__x_x_xx___x_(text)
			{
				WidthRequest = width
			};
			// As with checkboxes, a matching key makes this label the highlight target.
			if (key == __xxx_x__xxx__x_xx_x____)
			{
				___x_x__xx__xxx_xxx___xx = label;
			}
			return label;
		}

		private Label _xxxxx_______xxxx___x_x_(string key, bool isFirst = false)
		{
			var label = new __xx____x__x_x_xx___x_(WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(key, 0, false));
			if (!isFirst)
			{
				// Every header except the first gets a 15-pixel gap above it to separate the
				// sections.
				label.MarginTop = 15;
			}
			label.Font = label.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);
			return label;
		}
		#endregion
		#region Visualization

		private void _xxxx__xx__xxxx_xxx__()
		{
			// The slider value is cast to int before the division by 1000, so the result is
			// truncated; for example, 2500 shows as 2.
			____xx_xxxxx_x___x____.Text = WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(__xx_x__x_xxxx___x___xxx("EanzrC\u0005bK%!+'9\r\t\u0014\u000BQÑìúÿÇÛôÒÒ¤µ", "ã*«GoKkýÄ\u0083Û"), 0, false) + __xx_x__x_xxxx___x___xxx(".;\n", "") + (int)_x___x__xx_x_x__xx_xx_x.Value / 1000 + __xx_x__x_xxxx___x___xxx("\u0015D", "(µ\n~\\âyá\u0011ÃQ");
		}

		private void __xxx_xxxxxx_x__xx_xxxx_()
		{
			// Rounds to the nearest multiple of 5 using Math.Round's default to-even rule. For
			// example, 12.4 gives 10, 12.5 gives 2.5 rounded to 2 and so 10, and 17.5 gives 3.5
			// rounded to 4 and so 20.
			int x = (int) (Math.Round(_x____x_xx__x_x__x__x__x.Value / 5d) * 5d);
			__x_x_x__xx___x_x___x___.Text = WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(__xx_x__x_xxxx___x___xxx("DnoysD\u0004aJZ (&>\u000C\n\u0015\u0004PÑäüïÆÀÛõÒ¨¾¿··\u008E\u008A\u0081\u0094", "$\\|\u0003\u0090sÀQìâij¥ñ"), 0, false) + __xx_x__x_xxxx___x___xxx("$\u0005", "j\u0092ù'&ß\u0007ª") + x
			                                + __xx_x__x_xxxx___x___xxx("f", "");
		}

		private double _xx_x_x_xx_xxx___xx_x__(double percent)
		{
			int p1 = 0; int p2 = 100;
			double logStartValue = Math.Log(5);
			double percentFactor = ((Math.Log(50) - logStartValue) / (p2 - p1));
			// Maps a percentage from 0–100 onto 5–50 exponentially, which works out to
			// 5*10^(percent/100). For example, 50 gives 5*sqrt(10) ≈ 15.81, and the method below
			// inverts it.
			return (Math.Exp(logStartValue + (percentFactor * (percent - p1))));
		}

		private double __x____xx__x__x__xxxxxxx(double value)
		{
			double logStartValue = Math.Log(5);
			double logEndValue   = Math.Log(50);
			int p1 = 0; int p2 = 100;
			double percentFactor     = (logEndValue - logStartValue) / (p2 - p1);
			// Math.Log returns NaN or negative infinity for values that are not positive, and that
			// result passes through unchanged. For example, 15.81 gives back about 50.
			double termLogarithmical = Math.Log(value);
			double termPercent       = (termLogarithmical - logStartValue) / percentFactor + p1;
			return (termPercent);
		}
		#endregion

		#region Fancy highlight UI for AI options

		private void __x_xx____x_x__xxx__x_x(Xwt.Drawing.Context context, Rectangle dirtyRect)
		{
			// Drawing stops when there is no target, when the check on the target fails or when
			// its bounds are empty.
			if (___x_x__xx__xxx_xxx___xx == null)
				return;
			if (!_x__xxx_xx____xx__x__x._x__xxx_x_x__x_x_x_xxxx(___x_x__xx__xxx_xxx___xx))
				return;
			var bounds = __x__x____xx__x___x___xx.__xxx__x_xx____x__x_x__x._xxx_xxx__x__x_xx_x_(___x_x__xx__xxx_xxx___xx);
			if (bounds.IsEmpty)
				return;

			var parent = __x__x____xx__x___x___xx.__xxx__x_xx____x__x_x__x._xxx_xxx__x__x_xx_x_(_x__x_xxxxx___xx____x_x);
			// The target's bounds are shifted by the container's origin so the rectangle is drawn
			// in the container's own coordinates.
			bounds.X -= parent.X;
			bounds.Y -= parent.Y;
			// The padding depends on the target's exact type. Checkboxes grow by 4 by 2, labels
			// grow 4 wide but shrink 3 in height, and an HBox grows 4 wide and is moved 2 down.
			if (___x_x__xx__xxx_xxx___xx.GetType() == typeof(__xx_x_x__x__x_x___xxx_))
				bounds = bounds.Inflate(4, 2);
			else if (___x_x__xx__xxx_xxx___xx.GetType() == typeof(__xx____x__x_x_xx___x_))
				bounds = bounds.Inflate(4, -3);
			else if (___x_x__xx__xxx_xxx___xx.GetType() == typeof(Xwt.HBox))
			{
				bounds = bounds.Inflate(4, 0);
				bounds = bounds.Offset(0, 2);
			}
			// The elapsed time minus 3 seconds is passed in, so the fade value is taken over the
			// fourth second after the start time; the timer below redraws only in that window.
			double delta = WelreLio.____x___xx__xxxxx__xxxxx._x_______x____xx_x__xxx_
			                                                               .____xx_xx__xx_x_x____x__((DateTime.UtcNow - _xx__xx_xxxx__x_x_x__x_x).TotalSeconds - 3d, 1, -1, 1);
			context.RoundRectangle(bounds, 4);
			context.SetColor(_x__xxx_xx____xx__x__x._xxxxx_xxxx_x_xxx_xx_(__xx___x____x_x__xx_x_._xx__xx_x__x_xxx_x__, delta));
			context.Fill();
		}

		private void _x__x_xxxx_xxxx_x_x_xxxx()
		{
			Application.TimeoutInvoke(50, () =>
			{
				// Returning true keeps the Xwt timeout repeating every 50 ms. For the first 3
				// seconds it ticks without redrawing.
				TimeSpan interval = DateTime.UtcNow - _xx__xx_xxxx__x_x_x__x_x;
				if (interval.TotalSeconds < 3)
				{
					return true;
				}
				else if (interval.TotalSeconds > 4)
				{
					__x_x____x__x___xxxx_x_x();
					return false;
				}

				_x__x_xxxxx___xx____x_x.QueueDraw();
				return true;
			});
		}

		private void __x_x____x__x___xxxx_x_x()
		{
			// Clearing the target makes the next draw return early, and the queued redraw removes
			// the painted highlight.
			___x_x__xx__xxx_xxx___xx = null;
			_x__x_xxxxx___xx____x_x.QueueDraw();
		}
		#endregion
	}
}
