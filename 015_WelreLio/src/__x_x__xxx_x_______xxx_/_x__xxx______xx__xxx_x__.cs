/*
 * Opens selection popups and keeps the summary labels of the buttons that launch them up to date,
 * for a date range with a date kind, a list of type ids and two lists of tag ids. Each popup
 * handler returns early while its popup reports itself open; otherwise it builds a new popup over
 * the current state and shows it at the launching button. Each change callback writes the popup's
 * result into the shared fields and redraws the matching label. It then sets the changed flag and
 * calls the handler at the end with null arguments, which the reset method also calls after
 * clearing every field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;
using WelreLio._x__x__xx_______xxxxx__x;
using WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_;

namespace WelreLio.__x_x__xxx_x_______xxx_
{
	public partial class _x__xxx______xx__xxx_x__ : VBox
	{

		void _x_xx___xxxx__xx_xxx_x_ (object sender, EventArgs e) {

			// Only one date popup at a time: a second click while the existing one reports it is
			// open does nothing.
			if (_x__xx_____xxx_x___x__x != null && _x__xx_____xxx_x___x__x._xx__xxx_x___x__xx_xxx__) {
				return;
			}

			_x__xx_____xxx_x___x__x = new __xxx_xx_x_x____x_xxxx_ (this, _xxxxx_x_____x____x_x_x, __x_x_xx___xxx_xxx_xxxx_, __x_xxxx_______x_x_x_x_x, _x___xx__x______xx__x___);

			_x__xx_____xxx_x___x__x.__x____x_xxxxx__xxxxxxxx += (fromDate, toDate, dateKind) => {

				// The start is cut back to midnight, so the whole first day is included.
				__x_x_xx___xxx_xxx_xxxx_ = fromDate.Date;

				// An end that is already at midnight is kept; any other time moves it to the next
				// midnight, so 14:30 on the 5th becomes 00:00 on the 6th.
				__x_xxxx_______x_x_x_x_x = toDate.Date == toDate ? toDate : (toDate + TimeSpan.FromDays (1)).Date;

				_x___xx__x______xx__x___ = dateKind;

				___x_xx_x_x_____x_x__xx ();

				__x___xx_x_x_xx_xx__x___ = true;

				__x__xxxx___x_xxx____x (null, null);
			};

			// The popup is placed from a rectangle computed from the button, on the screen of the
			// button's window.
			var buttonRect = _xxx_x_______xxx_x__.__x_xx_x___xxx (_xxxxx_x_____x____x_x_x);

			_x__xx_____xxx_x___x__x._x__xxx_xxxx_x_xxxx__x_x (buttonRect, _xxxxx_x_____x____x_x_x.ParentWindow.Screen);
		}


		void ___x_xx_x_x_____x_x__xx () {

			// Both dates equal to DateTime.MinValue is the "no range set" state written by the
			// reset method, and it gets the fixed default label.
			if (__x_x_xx___xxx_xxx_xxxx_.Equals (DateTime.MinValue) && __x_xxxx_______x_x_x_x_x.Equals (DateTime.MinValue)) {
				_xxxxx_x_____x____x_x_x.Label = Translator.GetText (_xxxxxxxx_x_xxxx_x_x_x_ ("^vjNZ[\u0018|('", "\u009E!>\u000E1Jë"), 0, false);
				return;
			}

			var prefix = "";

			// A date kind outside the three cases leaves the prefix empty, so the label shows only
			// the two dates.
			switch (_x___xx__x______xx__x___) {
			case __x_xx_x_xxx_x__xxxx____.Created:
				prefix = Translator.GetText (_xxxxxxxx_x_xxxx_x_x_x_ ("\u001A*&2\u0016\u001F\\4ïãçóõÆÎ", "8\u0012¼Am±ÄÃ/?'¥ó\u0014"), 0, false) + _xxxxxxxx_x_xxxx_x_x_x_ ("\u001B\u0008", "\u001C\u0003¾Cå");
				break;
			case __x_xx_x_xxx_x__xxxx____.Modified:
				prefix = Translator.GetText (_xxxxxxxx_x_xxxx_x_x_x_ ("", ""), 0, false) + _xxxxxxxx_x_xxxx_x_x_x_ ("\u0006c", "è\u0017õFñX\u0094§_");
				break;
			case __x_xx_x_xxx_x__xxxx____.Accessed:
				prefix = Translator.GetText (_xxxxxxxx_x_xxxx_x_x_x_ ("h$8 $)J.\u0004\u001Cîó", ""), 0, false) + _xxxxxxxx_x_xxxx_x_x_x_ ("\u0015\u0016", "");
				break;
			}

			_xxxxx_x_____x____x_x_x.Label = prefix + __x_x_xx___xxx_xxx_xxxx_.ToShortDateString () + _xxxxxxxx_x_xxxx_x_x_x_ ("\u00A0ª®", "") + __x_xxxx_______x_x_x_x_x.ToShortDateString ();
		}


		void __xxx__xx__xxx__x__ (object sender, EventArgs e) {

			if (__x___x_____xxxx__xx__xx != null && __x___x_____xxxx__xx__xx._xx__xxx_x___x__xx_xxx__) {
				return;
			}

			__x___x_____xxxx__xx__xx = new ____x___xxxx__xxx__xx_ (this, _x__xx____xx_xxx_xxxxx__);

			__x___x_____xxxx__xx__xx.Shown += (shownSender, shownArgs) => {

				// Each time the popup is shown, ids are dropped unless they are the special id or
				// still resolve to a non-null Thought, so stale ids are pruned before the label is
				// rebuilt.
				_x__xx____xx_xxx_xxxxx__ = _x__xx____xx_xxx_xxxxx__
					.Where (
						typeId => typeId == ______x___x_______x__._xxxx___x_x_xxx_xxxx__x_ || _xx_xxxx______._xx_xx__x_x_x_x__x_x____ (typeId).Thought != null)
					.ToList ();

				__x_x__x___x_xx__xx_xxx ();
			};

			__x___x_____xxxx__xx__xx._xxx__x_xxxx_xx____xxxx_ += (thoughtTypeId, typeNode, isSelected) => {

				// After the add or remove, ids of the node's children are taken out of the list,
				// whether the node was selected or cleared.
				if (isSelected) {
					_x__xx____xx_xxx_xxxxx__.Add (thoughtTypeId);
				}
				else {
					_x__xx____xx_xxx_xxxxx__.Remove (thoughtTypeId);
				}

				if (typeNode != null) {
					foreach (var childNode in typeNode.___x_x_x__x_xx_x_xxxxx__) {
						if (_x__xx____xx_xxx_xxxxx__.Contains (childNode._x_x___xxx_x___x___x.Id)) {
							_x__xx____xx_xxx_xxxxx__.Remove (childNode._x_x___xxx_x___x___x.Id);
						}
					}
				}

				__x_x__x___x_xx__xx_xxx ();

				__x___xx_x_x_xx_xx__x___ = true;

				__x__xxxx___x_xxx____x (null, null);
			};

			__x___x_____xxxx__xx__xx._x____xx__xxxx____xx_xxx += (linkTypeNode, isSelected) => {

				var linkTypeId = linkTypeNode._x_x___xxx_x___x___x.Id;

				// Link type ids are toggled by membership: present ones are removed and absent
				// ones are added, whatever isSelected says.
				if (_x__xx____xx_xxx_xxxxx__.Contains (linkTypeId)) {
					_x__xx____xx_xxx_xxxxx__.Remove (linkTypeId);
				}
				else {
					_x__xx____xx_xxx_xxxxx__.Add (linkTypeId);
				}

				__x_x__x___x_xx__xx_xxx ();

				__x___xx_x_x_xx_xx__x___ = true;

				__x__xxxx___x_xxx____x (null, null);
			};

			var buttonRect = _xxx_x_______xxx_x__.__x_xx_x___xxx (___x__xxxx_xxx___x__x_xx);

			__x___x_____xxxx__xx__xx._x__xxx_xxxx_x_xxxx__x_x (buttonRect, ___x__xxxx_xxx___x__x_xx.ParentWindow.Screen);
		}


		void __x_x__x___x_xx__xx_xxx () {

			// An empty list shows the fixed default label instead of an empty one.
			if (_x__xx____xx_xxx_xxxxx__.Count == 0) {
				___x__xxxx_xxx___x__x_xx.Label = Translator.GetText (_xxxxxxxx_x_xxxx_x_x_x_ ("", "[A±t\u0015@(\u009AíUÁ»©\u009D"), 0, false);
				return;
			}

			IAttachmentSource source;

			var label = "";

			foreach (var typeId in _x__xx____xx_xxx_xxxxx__) {

				// Each id is resolved first as a Thought and then as a Link; if neither exists, a
				// translated fallback name is used.
				source = _xx_xxxx______._xx_xx__x_x_x_x__x_x____ (typeId).Thought;

				if (source == null) {
					source = _xx_xxxx______._xxx_xxx___x_x___x__x__x (typeId).Link;
				}

				string name;

				if (source == null) {
					name = Translator.GetText (_xxxxxxxx_x_xxxx_x_x_x_ ("", ""), 0, false);
				}
				else {
					name = source.____x______x___xx____x__;
				}

				if (string.IsNullOrEmpty (label)) {
					label += name;
				}
				else if (label.Length < ___x__xxxx_xxx___x__x_xx.Size.Width - 3) {
					label = label + _xxxxxxxx_x_xxxx_x_x_x_ ("\u0094\u009F", "ÎÔæ.ÑÙ\rï") + name;
				}
				else {
					label += _xxxxxxxx_x_xxxx_x_x_x_ (",'>", "ÁÍÃ®Ú¶¬ò\u0003n¸í\u0001");
					break;
				}
			}

			if (label.Length <= ___x__xxxx_xxx___x__x_xx.Size.Width) {
				___x__xxxx_xxx___x__x_xx.Label = label;
				return;
			}

			// A label still longer than the width is cut to width minus 3 characters before the
			// suffix is added; with width 50 and 60 characters, 47 characters remain.
			label = label.Remove ((int)___x__xxxx_xxx___x__x_xx.Size.Width - 3);

			___x__xxxx_xxx___x__x_xx.Label = label + _xxxxxxxx_x_xxxx_x_x_x_ ("ôÏÆ", "©Ij}ã$Ìô<\u0087r");
		}


		void ___x_____xx_____xxx___xx (object sender, EventArgs e) {

			if (_xxxxxx__x_xx_xxx_____x_ != null && _xxxxxx__x_xx_xxx_____x_._xx__xxx_x___x__xx_xxx__) {
				return;
			}

			_xxxxxx__x_xx_xxx_____x_ = new _x__xxxx___xx_xxx__x_x_x (this, _x_x__xxxx_x___xx_xx_xx_, __xx_xx_x_x_x_xx_x__xx_x);

			_xxxxxx__x_xx_xxx_____x_.Shown += (shownSender, shownArgs) => {

				// Both tag lists are pruned the same way when the popup appears: only the special
				// id and ids that resolve to a Thought remain.
				_x_x__xxxx_x___xx_xx_xx_ = _x_x__xxxx_x___xx_xx_xx_
					.Where (
						tagId => tagId == ______x___x_______x__.__x_x_______x___xxxx_x__ || _xx_xxxx______._xx_xx__x_x_x_x__x_x____ (tagId).Thought != null)
					.ToList ();

				__xx_xx_x_x_x_xx_x__xx_x = __xx_xx_x_x_x_xx_x__xx_x
					.Where (
						tagId => tagId == ______x___x_______x__.__x_x_______x___xxxx_x__ || _xx_xxxx______._xx_xx__x_x_x_x__x_x____ (tagId).Thought != null)
					.ToList ();

				_x__xxxx__xxxx_x_xx_ ();
			};

			_xxxxxx__x_xx_xxx_____x_._xx_x___x__x__x_x___xx_ += (changedTag, allTags, applyNow) => {

				// A changed tag without an attached object is recorded under the special id.
				var tagId = changedTag._x__x__xx__x_xx__x_xx_x_ != null ? changedTag._x__x__xx__x_xx__x_xx_x_.Id : ______x___x_______x__.__x_x_______x___xxxx_x__;

				// The three states keep the two lists disjoint: one state moves the id into the
				// first list, another into the second, and the default state removes it from both.
				if (changedTag._x_x___x___xxxx_x_x_____ == __x_xx________xx_xxxxx__.__xx_xxxxxx___x___x___x._x_xx__xx__x_xxx__xxx__) {
					_x_x__xxxx_x___xx_xx_xx_.Add (tagId);
					__xx_xx_x_x_x_xx_x__xx_x.Remove (tagId);
				}
				else if (changedTag._x_x___x___xxxx_x_x_____ == __x_xx________xx_xxxxx__.__xx_xxxxxx___x___x___x.___xx_x___x_xxxxxxxxx___) {
					_x_x__xxxx_x___xx_xx_xx_.Remove (tagId);
					__xx_xx_x_x_x_xx_x__xx_x.Add (tagId);
				}
				else if (changedTag._x_x___x___xxxx_x_x_____ == default (__x_xx________xx_xxxxx__.__xx_xxxxxx___x___x___x)) {
					_x_x__xxxx_x___xx_xx_xx_.Remove (tagId);
					__xx_xx_x_x_x_xx_x__xx_x.Remove (tagId);
				}

				// Every tag entry that carries the same id is given the new state so the popup's
				// rows stay consistent.
				foreach (var tagItem in allTags) {
					if (tagItem._x__x__xx__x_xx__x_xx_x_ != null && tagItem._x__x__xx__x_xx__x_xx_x_.Id == tagId) {
						tagItem._x__xxxxxx_xx_x_x_x__xx_ (changedTag._x_x___x___xxxx_x_x_____);
					}
				}

				_x__xxxx__xxxx_x_xx_ ();

				__x___xx_x_x_xx_xx__x___ = true;

				// The changed flag is always set, but the handler is called only when the popup
				// asks for the change to be applied at once.
				if (applyNow) {
					__x__xxxx___x_xxx____x (null, null);
				}
			};

			var buttonRect = _xxx_x_______xxx_x__.__x_xx_x___xxx (___xxx_xxx___x_x__xxxx);

			_xxxxxx__x_xx_xxx_____x_._x__xxx_xxxx_x_xxxx__x_x (buttonRect, ___xxx_xxx___x_x__xxxx.ParentWindow.Screen);
		}


		void _x__xxxx__xxxx_x_xx_ () {

			if (_x_x__xxxx_x___xx_xx_xx_.Count == 0 && __xx_xx_x_x_x_xx_x__xx_x.Count == 0) {
				___xxx_xxx___x_x__xxxx.Label = Translator.GetText (_xxxxxxxx_x_xxxx_x_x_x_ ("Ù÷éÏÕÚ\u009Bý¯¦", "Cû\u0083Èè¸óþ\u009F?\u009BÇ1"), 0, false);
				return;
			}

			// Entries from the first list are added before entries from the second. The button is
			// measured after each addition, and adding stops as soon as it would be wider than the
			// width limit.
			__xx_____x_xx___x___xx_ thought;

			var label = "";

			var tooWide = false;

			foreach (var tagId in _x_x__xxxx_x___xx_xx_xx_) {

				thought = _xx_xxxx______._xx_xx__x_x_x_x__x_x____ (tagId).Thought;

				string name;

				if (thought != null) {
					name = thought.____x______x___xx____x__;
				}
				else {
					name = Translator.GetText (_xxxxxxxx_x_xxxx_x_x_x_ ("", "ÎR¹~\u0084Aæ\u000B·d7"), 0, false);
				}

				if (string.IsNullOrEmpty (label)) {
					label += name;
				}
				else {
					label = label + _xxxxxxxx_x_xxxx_x_x_x_ ("ßÚ", "âl\u0003¡d[Ì\u00ADµ") + name;
				}

				// Resetting WidthRequest to -1 lets the preferred-size query report the label's
				// natural width rather than an earlier requested width.
				___xxx_xxx___x_x__xxxx.WidthRequest = -1;

				___xxx_xxx___x_x__xxxx.Label = label;

				if (___xxx_xxx___x_x__xxxx.Surface.GetPreferredSize ().Width > _x___xx_x_x_x_xxx_x__x__) {
					tooWide = true;
					break;
				}
			}

			// The second list is processed only if the first did not already overflow, and its
			// entries get their own leading marker.
			if (!tooWide) {

				foreach (var tagId in __xx_xx_x_x_x_xx_x__xx_x) {

					thought = _xx_xxxx______._xx_xx__x_x_x_x__x_x____ (tagId).Thought;

					var name = thought != null
						? thought.____x______x___xx____x__
						: Translator.GetText (_xxxxxxxx_x_xxxx_x_x_x_ ("", "ÎR¹~\u0084Aæ\u000B·d7"), 0, false);

					if (string.IsNullOrEmpty (label)) {
						label = label + _xxxxxxxx_x_xxxx_x_x_x_ ("å", "cýòtn?Tu½") + name;
					}
					else {
						label = label + _xxxxxxxx_x_xxxx_x_x_x_ ("µ\u0080", "") + _xxxxxxxx_x_xxxx_x_x_x_ ("ß", "") + name;
					}

					___xxx_xxx___x_x__xxxx.WidthRequest = -1;

					___xxx_xxx___x_x__xxxx.Label = label;

					if (___xxx_xxx___x_x__xxxx.Surface.GetPreferredSize ().Width > _x___xx_x_x_x_xxx_x__x__) {
						tooWide = true;
						break;
					}
				}
			}

			// On overflow, the label as built so far, including the entry that overflowed, is
			// shortened to fit the width limit.
			if (tooWide) {
				___xxx_xxx___x_x__xxxx.Label = _x_x______xxx__x_x_____ (label, _x___xx_x_x_x_xxx_x__x__);
				return;
			}

			___xxx_xxx___x_x__xxxx.Label = label;
		}


		string _x_x______xxx__x_x_____ (string text, double maxWidth) {

			// The shortened text always ends in "..."; the first attempt drops the last three
			// characters and appends it.
			var length = text.Length - 3;

			var shortened = text.Substring (0, length) + "...";

			Button measureButton = new ____xx_xxxxxx_____xxxxx ();

			measureButton.Label = shortened;

			// A separate button is used only for measuring, so the visible button's label changes
			// only at the end.
			int overflow = (int)(measureButton.Surface.GetPreferredSize ().Width - maxWidth);

			while (overflow > 0) {

				// Each pass removes one character plus one more for every 10 units of overflow, so
				// an overflow of 35 drops 4 characters; the loop repeats until the measured width
				// fits.
				length = length - overflow / 10 - 1;

				shortened = text.Substring (0, length) + "...";
				measureButton.Label = shortened;
				overflow = (int)(measureButton.Surface.GetPreferredSize ().Width - maxWidth);

			}

			return shortened;

		}


		void _x_x__x____x___x___x__ (object sender, EventArgs e) {

			// The type and tag lists are cleared before their label methods run, so both buttons
			// fall back to their default labels.
			_x__xx____xx_xxx_xxxxx__.Clear ();

			__x_x__x___x_xx__xx_xxx ();

			_x_x__xxxx_x___xx_xx_xx_.Clear ();

			__xx_xx_x_x_x_xx_x__xx_x.Clear ();

			_x__xxxx__xxxx_x_xx_ ();

			// Both dates are set to MinValue so the date label method takes its "no range" branch.
			__x_x_xx___xxx_xxx_xxxx_ = DateTime.MinValue;

			__x_xxxx_______x_x_x_x_x = DateTime.MinValue;

			_x___xx__x______xx__x___ = default (__x_xx_x_xxx_x__xxxx____);

			___x_xx_x_x_____x_x__xx ();

			_x_x__x_x__xxxx_x_x_xx = "";

			_xx_xx_x_xxxx_xx_xxx___x.Text = "";

			___xx___xxxx__x_x_x_x__ = "";

			___x_xx__x_xxxx____x_xxx.Text = "";

			_xx_xxxxxx_xxx___x___xx_ = "";

			__x__xx___x_xx__xxxxx_xx.Text = "";

			__xxx__x_x__xx_xx_xxx__x.Clear ();

			_xxx___x_x_x_xx____x_x__ = 0;

			// Passes a field value to a method of another field.
			____xx__xx_x__xx_x_xxxx_._x_x_xx_xx___xx_xxxx___x (__x__xxx_____xx____x___x);

			_x_x___x__xxxx__x__ = 0;

			_x_x_xxx_xxxx_xx_xx___xx = false;

			_xxxx_x___x_xx__xx_xx__ = null;

			// The changed flag is cleared before the final call, unlike the popup callbacks, which
			// set it to true.
			__x___xx_x_x_xx_xx__x___ = false;

			__x__xxxx___x_xxx____x (null, null);

		}


	}
}
