/*
 * Code behind a tabbed window: it syncs shared state into each profile returned for Guid.Empty,
 * builds a popup of checkable profile entries with separators, and enables or disables dependent
 * controls from checkbox states. Every checkbox or label made by the factory methods is also
 * recorded in a static list that __x_x_x_x__x___x__x_x_x_ filters with a regex. When a created
 * control's key matches _x_x_x__x__xxx__x_x__x__, it is stored in _x_xxx_xxx___xx_xxx___x_. A 50
 * ms timer and the draw handler then paint a rounded highlight around that control and clear it
 * after about four seconds.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxxxxx_x_x_____x______
{
	public partial class ___xxx_x_x______xx__x_x_ : _xx__x___xxxx_xxxx__x, ITabbedWindow
	{
		/// <summary>
		/// Pushes two global flags into every profile, then mirrors them on the checkboxes. When
		/// __x__x_xx_x__xx____xxxxx is set, the first checkbox is hidden with opacity 0 rather than
		/// disabled, and the other checkbox is shown as Off.
		/// </summary>
		private void ___xxxx____xxxxxxx_____x()
		{
			foreach (___xxx__x__x_x__x_xxx___ profile in _x_xxx_xxx___xx___xxxxx_._xx______x_xxx___x_xx___(Guid.Empty))
			{
				// The profile flag is true if either global flag is true, so the second global
				// also forces it on.
				profile.__xx__xxx__x__x_x__xxxx_.__x____x_____x_xx__x_x._x____x__xx_x__x_x_x___ = global::WelreLio.___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.___xxx_______x____x_x__
													  || global::WelreLio.___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.__x__x_xx_x__xx____xxxxx;
				profile.__xx__xxx__x__x_x__xxxx_._x_x__x__x__x_xxxx_xx___.__x_xx__x__x___xxxx_____();
			}

			_x___x_xx_x__xx_x__x___x.State =
				global::WelreLio.___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.___xxx_______x____x_x__
				? CheckBoxState.On
				: CheckBoxState.Off;

			if (global::WelreLio.___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.__x__x_xx_x__xx____xxxxx)
			{
				_x_xx_xxxxxx_x____x_x_x_.State = CheckBoxState.Off;
				_x___x_xx_x__xx_x__x___x.Opacity = 0;
			}
			else
			{
				_x_xx_xxxxxx_x____x_x_x_.State = CheckBoxState.On;
				_x___x_xx_x__xx_x__x___x.Opacity = 1;
			}
		}

		private void _x_x_xxxx____xx___x_x__()
		{
			// Each click rebuilds the item list and the index-to-profile map from scratch. Nothing
			// from a previous popup is reused.
			_xxxx____xx_x__xx_x_____.Clicked += (sender, e) =>
			{
				// Returns early while an existing popup reports its flag set, so a second click
				// does not stack popups.
				if (__xx_x_x_x_xxxx____x__ != null && __xx_x_x_x_xxxx____x__._____x_xx___x__xxxx__)
				{
					return;
				}

				_xx__xx___xx_x_xxxxx____ = ___xxxxx_xx___x_x____x_x._xx_x_xx_xxx__x__x__;

				_xxxx___x__xxx__x_____ = new List<_xx_xxxxx_xx___x_xx__>();
				__x_xxxxxx__xxxxx_xx = new Dictionary<int, ___x_x_xx_xx_x____xx__x>();

				// count is the position in the popup list, separators included. The map records
				// only Item positions, so separator indices are absent from it.
				int count = 0;
				// newSection starts true, so a leading separator is dropped, and a separator right
				// after another separator is dropped too. For Item, Sep, Sep, Item the list
				// becomes 0 item, 1 separator, 2 item. A trailing separator can still remain.
				bool newSection = true;

				foreach (___x_x_xx_xx_x____xx__x profile in _xx__xx___xx_x_xxxxx____)
				{
					if (profile._x_x__xx_x_____x___x_x__ == _x_x_x___x___x_xx_x_x.Item && profile.__x___x_xxx__xx__x_x__x._______xxx__xxxx_x)
					{
						var p = new _xx_xxxxx_xx___x_xx__(_xx___xx__x__xxxx_xx_x_._xxxxx__xxxx___xxxxx__xx, _x_x_x_x__x_x_xxxxx_xx_._x___xxxxxx___xx_xxx__x_
							, ____xxx_____x_xxx_xx_x.__x_xx_____x_x__xx__x_xx, global::WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xxxx_x___xxx_x__x_xx__.None);
						// The entry starts checked when the global query for the profile's key
						// returns false.
						p.___xx__xx_x___xxx__xx = !global::WelreLio.___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x_x_x__xx__x_xx_x____(profile.__x___x_xxx__xx__x_x__x._x___xx__x_xx___x___xxx);
						p.__x__x_xxx_xx_xxxxx___ = ___x_____x_xx___x__x_x_._xx___x__x_xxxx___x_x__x(profile.__x___x_xxx__xx__x_x__x);

						_xxxx___x__xxx__x_____.Add(p);
						__x_xxxxxx__xxxxx_xx.Add(count, profile);
						count++;
						newSection = false;
					}
					else if (profile._x_x__xx_x_____x___x_x__ == _x_x_x___x___x_xx_x_x._____x____x__xxx_xxxx___ && !newSection)
					{
						var hr = new _xx_xxxxx_xx___x_xx__(_xx___xx__x__xxxx_xx_x_._xxx_x_xxx_x__xx__x__x_, _x_x_x_x__x_x_xxxxx_xx_._x_x_x_______xxxxxxxx, ____xxx_____x_xxx_xx_x.__x_xx_____x_x__xx__x_xx, global::WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xxxx_x___xxx_x__x_xx__.None);
						_xxxx___x__xxx__x_____.Add(hr);
						count++;
						newSection = true;
					}
				}
				Rectangle rect = _xxxx__xxxx_x__xx__xxx__._x_xx___x_x___x___xx_(_xxxx____xx_x__xx_x_____);
				// The anchor rectangle keeps its position, but its width is fixed to 330 whatever
				// the anchor's size.
				rect.Width = 330;

				__xx_x_x_x_xxxx____x__ = new __x__x______xxx_xxxxxx__
				(
					Content,
					rect,
					_xxxx____xx_x__xx_x_____.ParentWindow,
					null,
					null,
					false,
					null,
					true,
					true,
					true
				);

				__xx_x_x_x_xxxx____x__.__x__xx___x_xxxx_xx__(_xxxx___x__xxx__x_____);

				__xx_x_x_x_xxxx____x__.__x__xx_xxxxx__x_x__xxx += (popupSender, args) =>
				{
					_x___xx__x___x_x___xxxx(__xx_x_x_x_xxxx____x__, args._______x_xxxx_x_x_xx__x_);
				};
			};
		}

		/// <summary>
		/// Handles a popup item click. Indices missing from the map, such as separators, are
		/// ignored. For a profile entry, the item's flag is negated and stored against that
		/// profile's key.
		/// </summary>
		private void _x___xx__x___x_x___xxxx(__x__x______xxx_xxxxxx__ popup, _x____x__x_xxxxxx_xxx__x item)
		{
			if (__x_xxxxxx__xxxxx_xx.ContainsKey(item.__xxxx_x_xx__xx_xxxxxxx))
			{
				bool isChecked = !item.__xxx_x_xx_xx______xxxx_;
				global::WelreLio.___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._xx____xxxxxx__x__x_x_x(__x_xxxxxx__xxxxx_xx[item.__xxxx_x_xx__xx_xxxxxxx].__x___x_xxx__xx__x_x__x._x___xx__x_xx___x___xxx, isChecked);
			}
		}

		/// <summary>
		/// If the text in the field is accepted by the check, the other field previews the current
		/// local time in that format. Otherwise it shows fixed text around a looked-up message.
		/// </summary>
		private void __x__xxx__x_xx_xx__x_x__()
		{
			if (global::WelreLio.__xxx__x_x_xxx__xx_xx_xx.____xxxxxx_x__xx________.__xxxxxx_xx____x_xxxxx(this._xxxxx_x_______x___x_x_x.Text))
			{
				this._x_xxxx_xxxx___xxx_x_x.Text = DateTime.Now.ToString(global::WelreLio.__xxx__x_x_xxx__xx_xx_xx.____xxxxxx_x__xx________.___xx___x_x_x_xxx_____(this._xxxxx_x_______x___x_x_x.Text));
			}
			else
			{
				this._x_xxxx_xxxx___xxx_x_x.Text = _x___xx_____x_x____x_x__(",", "¦[ò\u000F\u0094") + global::WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(_x___xx_____x_x____x_x__("ÚÌÍßÕ¦æ\u009F¤¸\u0082\u008E\u0080\u009Cokje3g^AM/*\n4(\u0006,\u001E\n\u0012çùÚôÖÌÃ", "þ+·¼\u001Dã7}\u001A¿}M"), 2, false) + _x___xx_____x_x____x_x__("\u00A0", "\u001EO+ðd¬&ómÅ\u000E4");
			}
		}

		private void __x_xxx____x_xx_x__x__x()
		{
			// The cast throws InvalidCastException for any profile whose object is not of the cast
			// type.
			foreach (___xxx__x__x_x__x_xxx___ profile in _x_xxx_xxx___xx___xxxxx_._xx______x_xxx___x_xx___(Guid.Empty))
			{
				((global::WelreLio.____xxxxx_x_x__x_x___._x_x_x__xx_xxxx_xx__x_xx)profile._x_xx__xx__x_xxx_xx_x_x_).___xx_x_xx____xxxx__x__x._xx_x___x__x___x_xxx_x_x(false, 1f);
			}
		}

		private void _x_xxxx____x_xx_xx_x_x_()
		{
			foreach (___xxx__x__x_x__x_xxx___ profile in _x_xxx_xxx___xx___xxxxx_._xx______x_xxx___x_xx___(Guid.Empty))
			{
				profile.__xx__xxx__x__x_x__xxxx_._x__x_x_xxxxxxx__xx_x_x();
			}
		}

		/// <summary>
		/// Copies two global settings into every profile's view. The week starts on Monday when the
		/// flag is set, otherwise on Sunday.
		/// </summary>
		private void _xxxx_x__x_x__xx_x_x_x__()
		{
			foreach (___xxx__x__x_x__x_xxx___ profile in _x_xxx_xxx___xx___xxxxx_._xx______x_xxx___x_xx___(Guid.Empty))
			{
				__x__x_x__xxxx___x__xx view = profile._____x_x___x_____xx__xxx;
				view._xxxx__xx_x__x__x____._x____x_xx__x_x_xx_xx_x = global::WelreLio.___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._xx__xx_xxxxx_xxxxx__x__;

				view.__x_xx__x__x_____xxxx__x._______xxx_x_x_xxx___xx = global::WelreLio.___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x___xxxx____x_x_xxx___
					? DayOfWeek.Monday : DayOfWeek.Sunday;
			}
		}

		/// <summary>
		/// Maps a size in the 8 to 30 range onto 0 to 1. For example, 19 gives (19 - 8) / 22 = 0.5.
		/// </summary>
		public static float __xx__x_xxx_x___xxxx____(float size)
		{
			return (size - 8f) / 22f;
		}

		/// <summary>
		/// Inverse of __xx__x_xxx_x___xxxx____: 0.5 gives 8 + 22 × 0.5 = 19.
		/// </summary>
		public static float _x_x___xx_x__xx____x_x_(double position)
		{
			return (float)(8d + 22d * position);
		}

		/// <summary>
		/// Two-tier enabling. The relax controls need both checkboxes On, so turning the first one
		/// off greys out the whole group, whatever state the second one is in.
		/// </summary>
		private void __xxxx___xxx________xxx_()
		{
			bool useIndividualProfile = __x___x_x____xxx_____x_.State == CheckBoxState.On;
			bool useRelaxForProfile = useIndividualProfile && ___x_xx_x_x_xx______xx_x.State == CheckBoxState.On;

			this._x_x_xxx__xxx___xx__xxx_.TextColor = useIndividualProfile
				? _x_x_xx_x__xx___x_xxx_.Text
				: _x_x_xx_x__xx___x_xxx_.__x__xx__xx__x__x__x__xx;
			this._xx_xx__xx__x__xxx_xxx.Sensitive = useIndividualProfile;

			this.__x___x_x__xxxx__x__xx_.TextColor = useIndividualProfile
				? _x_x_xx_x__xx___x_xxx_.Text
				: _x_x_xx_x__xx___x_xxx_.__x__xx__xx__x__x__x__xx;
			this.____xx_x_x___xx_xxx_xx_x.Sensitive = useIndividualProfile;
			this.___x_xx_x_x_xx______xx_x.Sensitive = useIndividualProfile;

			this._x___x_xxx__xxxx_x_x_xx_.TextColor = useRelaxForProfile
				? _x_x_xx_x__xx___x_xxx_.Text
				: _x_x_xx_x__xx___x_xxx_.__x__xx__xx__x__x__x__xx;
			this._x_x_xxxxxxx_x____xxxx.Sensitive = useRelaxForProfile;

			this._xxx_____xx_xxxx_x_xx_x_.TextColor = useRelaxForProfile
				? _x_x_xx_x__xx___x_xxx_.Text
				: _x_x_xx_x__xx___x_xxx_.__x__xx__xx__x__x__x__xx;
			this.__x_____x_x___x___xx_x.Sensitive = useRelaxForProfile;
		}

		private void __x_xx__x_xxx_x_x__xxx__()
		{
			bool showPhone = _x_xxx__xx_xxxx__xxxx_x_.State == CheckBoxState.On;
			this.___x___x__xxxx_xx___xx.TextColor = showPhone
				? _x_x_xx_x__xx___x_xxx_.Text
				: _x_x_xx_x__xx___x_xxx_.__x__xx__xx__x__x__x__xx;
			this.__x__x__x___x_xxx____x__.Sensitive = showPhone;
		}

		/// <summary>
		/// Only the Off state enables the two controls. On disables them, and so does
		/// Indeterminate.
		/// </summary>
		private void _x_xxxxxxxxxx___x_xxx__x()
		{
			this.___xxxx_x_xxxx__x_xxx_x_.Sensitive = _x_x___x_x_xxxx_x_x___x_.State == CheckBoxState.Off;
			this._xx___x_xxxx__xx_x_x_x_.Sensitive = _x_x___x_x_xxxx_x_x___x_.State == CheckBoxState.Off;
		}

		/// <summary>
		/// Selects the next entry and wraps from the last to the first. If the current entry is
		/// missing, IndexOf gives -1 and the first entry is chosen. The list must not be empty, or
		/// list[0] throws.
		/// </summary>
		public void _x__xx_x_xx_x_xxxxx__xx()
		{
			List<_xx__x__x__xxxx_xx____xx> list = this.____xx_x__x_x__xx_xxx_xx.______x____x___x___x_x_.____x____xxx___x_xx_xx;
			_xx__x__x__xxxx_xx____xx current = this.____xx_x__x_x__xx_xxx_xx._x_xx__xxxxx__x_xxxx_;

			int nextIndex = 0;
			if (list.IndexOf(current) < list.Count - 1)
				nextIndex = list.IndexOf(current) + 1;

			this.____xx_x__x_x__xx_xxx_xx._x_xx__xxxxx__x_xxxx_ = list[nextIndex];
		}

		/// <summary>
		/// Selects the previous entry and wraps from the first to the last. A missing current entry
		/// also selects the last one. An empty list makes list[-1] throw.
		/// </summary>
		public void __x____x__x__x_xx__x___()
		{
			List<_xx__x__x__xxxx_xx____xx> list = this.____xx_x__x_x__xx_xxx_xx.______x____x___x___x_x_.____x____xxx___x_xx_xx;
			_xx__x__x__xxxx_xx____xx current = this.____xx_x__x_x__xx_xxx_xx._x_xx__xxxxx__x_xxxx_;

			int nextIndex = list.Count - 1;
			if (list.IndexOf(current) > 0)
				nextIndex = list.IndexOf(current) - 1;

			this.____xx_x__x_x__xx_xxx_xx._x_xx__xxxxx__x_xxxx_ = list[nextIndex];
		}

		/// <summary>
		/// Strings of up to 7 characters, and null or blank ones, come back unchanged. Longer ones
		/// keep the first 3 and last 4 characters around a fixed middle fragment, so "ABCDEFGHIJ"
		/// becomes "ABC" + fragment + "GHIJ".
		/// </summary>
		private string ____xx___x_xxx___xxxx___(string input)
		{
			var value = input;
			if (string.IsNullOrWhiteSpace(value) || value.Length <= 7)
			{
				return value;
			}

			string valuestart = value.Substring(0, 3);
			string valueend = value.Substring(value.Length - 4, 4);

			value = valuestart + _x___xx_____x_x____x_x__("d\u007Fv", "È}\u0014ïgæ\u0088²÷") + valueend;
			return value;
		}

		private Label ______x___________x_x__x(string _text, bool _visible_toggle)
		{
			Label label = new __x_xx_x_x__xxxxxxxx___x(_text) { WidthRequest = 80, TextAlignment = Alignment.Center, MarginTop = 4 };
			label.Font = label.Font.WithSize(label.Font.Size * 0.9f);
			return label;
		}

		/// <summary>
		/// Returns the shared static list itself, not a copy, so changes made by callers affect
		/// every later search.
		/// </summary>
		public static List<___xxx_x_x______xx__x_x_._xxxx_xx_xxx______x_x___> _x_________x__x_____xx_()
		{
			return _x_____x_x_x_x__x_x_xx_x;
		}

		public static List<___xxx_x_x______xx__x_x_._xxxx_xx_xxx______x_x___> __x_x_x_x__x___x__x_x_x_(string query)
		{
			List<___xxx_x_x______xx__x_x_._xxxx_xx_xxx______x_x___> results = new List<___xxx_x_x______xx__x_x_._xxxx_xx_xxx______x_x___>();
			// The query is appended as pattern text, not escaped, so its characters keep their
			// regex meaning. Matching ignores case.
			Regex keyRegex = new Regex(__x___x_xx__xx___x_____ + query, RegexOptions.IgnoreCase | RegexOptions.Compiled);
			foreach (var item in _x_____x_x_x_x__x_x_xx_x)
			{
				// Each item is matched against its looked-up display text, not against its raw
				// key.
				string text = global::WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(__x_x_xxx___xxx__x__xx_("´\u009E\u009Fjbs5r[UQ[7)=9\u0004\u001BA",
					"XX[}TY\u009BÄ¸ÛÚèúÄÓ¦sm") + item.__xx_xx__x_xx_xx_xx, 0, false);
				if (keyRegex.IsMatch(text))
				{
					results.Add(item);
				}
			}
			return results;
		}

		/// <summary>
		/// Creates the shared static list only once. Later calls keep the entries already
		/// registered.
		/// </summary>
		private void _xxx__xxxxx_x__xx_x__x()
		{
			if (_x_____x_x_x_x__x_x_xx_x == null)
			{
				_x_____x_x_x_x__x_x_xx_x = new List<___xxx_x_x______xx__x_x_._xxxx_xx_xxx______x_x___>();
			}
		}

		private CheckBox _xx_xx__xxxx___xx_xx___(_xx_x__x_x___xxxx__xxx__ data, string category, string key, int extra_x_indent = 0)
		{
			// Registration for search happens only while the flag is false.
			if (!_xx________xx_x_xxx_x___)
			{
				_x_____x_x_x_x__x_x_xx_x.Add(new ___xxx_x_x______xx__x_x_._xxxx_xx_xxx______x_x___(data, category, key));
			}

			var checkbox = new _xx____xxx_xx_x_x_xxxx_x
			{
				Label = global::WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(__x_x_xxx___xxx__x__xx_("*\u001C\u001Dïåö¶ÏÔÈÒÞ°¬¾´»\u0096Â", "ÔWYèõ\u0001÷\u000Cy¬·5}ÍÆ{") + key, 0, false),
				MarginTop = 4,
				MarginLeft = extra_x_indent
			};

			// A key match makes this checkbox the target that the highlight drawing outlines.
			if (key == _x_x_x__x__xxx__x_x__x__) _x_xxx_xxx___xx_xxx___x_ = checkbox;
			return checkbox;
		}

		private ComboBox _xxx__x_xx_xx____x_____()
		{
			ComboBox combo = new __xx_xx_x___x__x_xxx__();
			// Extra vertical margins are added on Windows only.
			if (global::WelreLio._x__xx_xxx___x_xxxxx__xx.__xxx_xxx___x_x_____xxx_.IsWindows)
			{
				combo.MarginTop = combo.MarginBottom = 2;
			}

			return combo;
		}

		private Label _x__xxx___xx___x_xxxx__x(_xx_x__x_x___xxxx__xxx__ data, string category, string key, int width = 250)
		{
			string text = global::WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(__x_x_xxx___xxx__x__xx_("", "\u0008Fæ¨\u00016µ£Ô") + key, 0, false);
			// Guarantees the label text ends with a fixed suffix without adding it twice.
			if (!text.EndsWith(__x_x_xxx___xxx__x__xx_("Ê", "æ.#¸ìZ¢0kÄ")))
			{
				text += __x_x_xxx___xxx__x__xx_("h", "\u008ATxú\u0094×_\u000FÀrQ¼Â¿%");
			}

			if (!_xx________xx_x_xxx_x___)
			{
				_x_____x_x_x_x__x_x_xx_x.Add(new ___xxx_x_x______xx__x_x_._xxxx_xx_xxx______x_x___(data, category, key));
			}

			__x_xx_x_x__xxxxxxxx___x label = new __x_xx_x_x__xxxxxxxx___x(text) { WidthRequest = width };
			if (key == _x_x_x__x__xxx__x_x__x__) _x_xxx_xxx___xx_xxx___x_ = label;
			return label;
		}

		private static string __x_x_xxx___xxx__x__xx_(string text, string key)
		{
			// The seed is the sum of the first four key characters, so key needs at least four
			// characters. Each character is XORed with (seed + 7i) % 255, and applying the same
			// key again restores the input.
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}

		private Label ___xxxxx___x_x_x______x(string key, bool x_indent = false)
		{
			Label label = new __x_xx_x_x__xxxxxxxx___x(global::WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(key, 0, false));

			// Headers get a top margin of 15 unless x_indent is true. All headers are bold.
			if (!x_indent) label.MarginTop = 15;
			label.Font = label.Font.WithWeight(FontWeight.Bold);
			return label;
		}

		private void __xx_x_xxx_x_xx_x__x_x()
		{
			// The cast applies before the division, so integer division drops the remainder: 2500
			// gives 2.
			_xxxxx__x_x_xxx_x_xxx.Text = string.Concat(
				global::WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(__x_x_xxx___xxx__x__xx_("SwD@\\]o\u0018=3;\u0001\u0019\u0017\u0017ãâý»ËÂÄÕÝÍ\u0082¨¸º\u009B", "ôUÍþÄÞ "), 0, false),
				__x_x_xxx___xxx__x__xx_("?,;", "s)\u0080çÞ"),
				$"{(int)this._x___xxx_____x____x____x.Value / 1000}",
				__x_x_xxx___xxx__x__xx_("×\u0082", "ù,J4\u008Dd\u008F\u009CrJÉ^]"));
		}

		private void __x_x___xx__x__x__x__xx()
		{
			// Rounds to the nearest multiple of 5: 17 gives 15 and 18 gives 20. Math.Round uses
			// banker's rounding by default, so 12.5 gives 2 × 5 = 10.
			int snappedValue = (int)(Math.Round(this._x_x___xx____xx_x_x___xx.Value / 5.0) * 5);
			this._x_x_xxxx__xxx_xxx_x_x_.Text = string.Concat(
				global::WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(__x_x_xxx___xxx__x__xx_("\u008F»¸\u008C\u0088\u0089Û¬vnt|RB@VY0d\u000500\u0013\n\u001C\u000FÁæüâóËûÚÞµ\u00A0", "½8\u0089L»{\u0092"), 0, false),
				__x_x_xxx___xxx__x__xx_("ÐÑ", "K¯Â-\u008C\u0011\tK}"),
				$"{snappedValue}",
				__x_x_xxx___xxx__x__xx_("È", "*.\u0013\u0082Y"));
		}

		/// <summary>
		/// Maps a position in 0 to 100 onto 5 to 50 logarithmically. Position 50 gives exp(ln 5 +
		/// 0.5 ln 10) = 5√10 ≈ 15.8.
		/// </summary>
		private double _x_xxx_xx_xxx__xx___xx__(double pos)
		{
			int minPos = 0;
			int maxPos = 100;
			double minSec = Math.Log(5);
			double maxSec = Math.Log(50);
			double slope = (maxSec - minSec) / (maxPos - minPos);

			return Math.Exp(minSec + slope * (pos - minPos));
		}

		/// <summary>
		/// Inverse of _x_xxx_xx_xxx__xx___xx__: 15.8 maps back to about 50. Values of sec at or
		/// below zero make Math.Log return NaN or negative infinity.
		/// </summary>
		private double __xxx_xxxx__x____xxxx_(double sec)
		{
			double minSec = Math.Log(5);
			double maxSec = Math.Log(50);
			int minPos = 0;
			int maxPos = 100;

			double _s = Math.Log(sec);
			double _slope = (maxSec - minSec) / (maxPos - minPos);

			// invert the exponential: pos = minPos + (ln(sec) - minSec) / slope
			return (_s - minSec) / _slope + minPos;
		}

		/// <summary>
		/// Draws the highlight only while a target is set and passes the check. The rectangle
		/// position comes from global coordinates made relative to the ____xx_x__x_x__xx_xxx_xx
		/// widget.
		/// </summary>
		private void _____xx_x__x______x_____(Xwt.Drawing.Context ctx, Xwt.Rectangle clipRect)
		{
			if (_x_xxx_xxx___xx_xxx___x_ == null)
				return;
			if (!____xx___x_x__xxxxx_xx__._x_xx__x_xx__xx_xx_x_xxx(_x_xxx_xxx___xx_xxx___x_))
				return;

			// 1) get the global coords
			var rawGlobal = global::WelreLio.___xxxx_x_x_xx__x_____x.Platform.____xx_x__xxxxxx_x__xxx(_x_xxx_xxx___xx_xxx___x_);
			// An empty rectangle means no position was obtained, so nothing is drawn.
			if (rawGlobal.IsEmpty)
				return;

			// 2) translate into our drawing context
			var origin = global::WelreLio.___xxxx_x_x_xx__x_____x.Platform.____xx_x__xxxxxx_x__xxx(this.____xx_x__x_x__xx_xxx_xx);
			rawGlobal.X -= origin.X;
			rawGlobal.Y -= origin.Y;

			// Exact type comparisons are used, so subclasses get no padding adjustment. Labels
			// shrink vertically (-3), and HBox rows are also shifted down by 2.
			if (this._x_xxx_xxx___xx_xxx___x_.GetType() == typeof(_xx____xxx_xx_x_x_xxxx_x))
			{
				rawGlobal = rawGlobal.Inflate(4, 2);
			}
			else
			if (this._x_xxx_xxx___xx_xxx___x_.GetType() == typeof(__x_xx_x_x__xxxxxxxx___x))
			{
				rawGlobal = rawGlobal.Inflate(4, -3);
			}
			else
			if (this._x_xxx_xxx___xx_xxx___x_.GetType() == typeof(HBox))
			{
				rawGlobal = rawGlobal.Inflate(4, 0);
				rawGlobal = rawGlobal.Offset(0, 2);
			}

			// 3) compute the fade opacity
			double a = global::WelreLio._x__xx___x_xx___xx_x____.____x__x__xx_x_xx_xx_xxx.______x_x_xx__x_x__xx_xx((DateTime.UtcNow - _x_x_x____x_x___xxxx__xx).TotalSeconds - 3.0, 1.0, -1.0, 1.0);

			// 4) draw the rounded-rectangle path
			ctx.RoundRectangle(rawGlobal, 4);

			// 5) set the highlight color with that opacity
			var col = ____xx___x_x__xxxxx_xx__.___x_x_x__x_x__xx__xx_x_(
						  _x_x_xx_x__xx___x_xxx_._xx_xx_x_x_xx_xx_____xxx,
						  a);
			ctx.SetColor(col);

			// 6) fill
			ctx.Fill();
		}

		private void ___x__x__x__x_x_x_x_x()
		{
			// Ticks every 50 ms. For the first 3 seconds it only keeps waiting. Between 3 and 4
			// seconds it asks for a redraw on each tick so the fade can progress. After 4 seconds
			// it clears the target and stops.
			Application.TimeoutInvoke(50, () =>
			{
				var elapsed = DateTime.UtcNow - _x_x_x____x_x___xxxx__xx;
				if (elapsed.TotalSeconds < 3.0)
				{
					return true;               // keep ticking
				}
				if (elapsed.TotalSeconds > 4.0)
				{
					_x__xxxx_x_xx__xxx__xx_();
					return false;
				}

				____xx_x__x_x__xx_xxx_xx.QueueDraw();
				return true;
			});
		}

		/// <summary>
		/// The target must be cleared before the redraw, or the last highlight frame would stay
		/// painted.
		/// </summary>
		private void _x__xxxx_x_xx__xxx__xx_()
		{
			_x_xxx_xxx___xx_xxx___x_ = null;
			____xx_x__x_x__xx_xxx_xx.QueueDraw();
		}
	}
}
