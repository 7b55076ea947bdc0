/*
 * A filter panel keeps the time range, thought-type and tag selections in shared fields and shows
 * them on buttons. Each button handler reopens its popup only when the previous one is not still
 * open, and feeds it the current selection. Every popup event writes the change back into the
 * fields, rebuilds the button's label, sets the changed flag and calls the shared change handler
 * with nulls. The clear handler resets all of that state in one pass and then calls the same
 * handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;
using WelreLio;

namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x {
	public partial class _x__x_x____x_x__x___xx__:Xwt.VBox {

		/// <summary>
		/// Each click builds a new time popup from the button and the current start, end and time
		/// type, so the popup starts from the last chosen range.
		/// </summary>
		void OnTimeButtonClicked(object sender, EventArgs e) {
			// While the previous popup still reports the flag checked here, the click does
			// nothing, so two popups never exist at once.
			if (__xx__xx___x_xx_xx_____ != null && __xx__xx___x_xx_xx_____._xxx___x_xxxx____x____x) {
				return;
			}
			__xx__xx___x_xx_xx_____ = new _x__x_x____x_x__x___xx__._x_x__x__xxx_x_x_xx__x__(this, __x_xx_x__xx_x_xxx_xxxx_, __x_xx_x__xx_x_x__x_x_, ___xx___xx___xxx__xxxx_x, _xxx_xx_xxx___xx__x__);
			__xx__xx___x_xx_xx_____._x___x___x_x___xx__x___ += (start, end, timeType) => {
				__x_xx_x__xx_x_x__x_x_ = start.Date;
				// The end is moved to the next midnight unless it already is one: an end at 14:30
				// becomes the following day at 00:00, while an end at exactly 00:00 stays as it
				// is.
				___xx___xx___xxx__xxxx_x = end.Date == end ? end : (end + TimeSpan.FromDays(1)).Date;
				_xxx_xx_xxx___xx__x__ = timeType;
				UpdateTimeButtonLabel();
				// The changed flag is set before the handler runs, so the handler sees the new
				// range already in place.
				_x_x_xx_xxx_xxx_xxx____ = true;
				____x_x_xx____xx_____x_(null, null);
			};
			// The popup is placed from the button's rectangle on the screen of the button's
			// window.
			Rectangle buttonRect = _xxx___x__x_xxx_xx_xx___._xxxx_xx__xx_x_x_x_xxx__(__x_xx_x__xx_x_xxx_xxxx_);
			__xx__xx___x_xx_xx_____.______xxx_xxx_xx__xxx___(buttonRect, __x_xx_x__xx_x_xxx_xxxx_.ParentWindow.Screen);
		}

		void UpdateTimeButtonLabel() {
			// Both ends at MinValue mean no time filter, which is the state the clear handler
			// leaves, so the button gets a fixed localized label.
			if (__x_xx_x__xx_x_x__x_x_.Equals(DateTime.MinValue) && ___xx___xx___xxx__xxxx_x.Equals(DateTime.MinValue)) {
				__x_xx_x__xx_x_xxx_xxxx_.Label = ___xx_xxx_________xx_x__.Localization.GetText(__xx_x__x____xxxx_xx__("%\u001Bõãáî\u008FéÃÚ", "BÍ±µ¿\"m`;n)\u001C"), 0, false);
				return;
			}
			string prefix = "";
			// Any time type without a case leaves the prefix empty, and the label is just the two
			// short dates with a separator between them.
			switch (_xxx_xx_xxx___xx__x__) {
			case ___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.TimeFilterType.Created:
				prefix = ___xx_xxx_________xx_x__.Localization.GetText(__xx_x__x____xxxx_xx__("î¦º¾ª«È\u00A0\u009B\u009Fjlx}{", "´À¸\u008EÎ?\u0087Sp"), 0, false) + __xx_x__x____xxxx_xx__("<-", "");
				break;
			case ___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.TimeFilterType.Modified:
				prefix = ___xx_xxx_________xx_x__.Localization.GetText(__xx_x__x____xxxx_xx__("î", "\u0080Âaq\u007F÷"), 0, false) + __xx_x__x____xxxx_xx__("ª·", "\u0006/2)÷E²\u0095Ê");
				break;
			case ___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.TimeFilterType.Visited:
				prefix = ___xx_xxx_________xx_x__.Localization.GetText(__xx_x__x____xxxx_xx__("", "T\u00A0®%."), 0, false) + __xx_x__x____xxxx_xx__("«¸", "»Bt\u001F\u0098\u000B");
				break;
			}
			__x_xx_x__xx_x_xxx_xxxx_.Label = prefix + __x_xx_x__xx_x_x__x_x_.ToShortDateString() + __xx_x__x____xxxx_xx__("\r\u0019\u001B", "|\rÈÚ±øÚê") + ___xx___xx___xxx__xxxx_x.ToShortDateString();
		}

		void OnThoughtTypesButtonClicked(object sender, EventArgs e) {
			if (______x___xxxxxxx__xx___ != null && ______x___xxxxxxx__xx___._xxx___x_xxxx____x____x) {
				return;
			}
			______x___xxxxxxx__xx___ = new _x__x_x____x_x__x___xx__.___xx_x_x___x____x_(this, ___x____x___xx_x_x___xxx);
			______x___xxxxxxx__xx___.Shown += (shownSender, shownArgs) => {
				// On show, the list keeps only the special constant id and ids that still resolve
				// to a thought, so entries whose thought no longer resolves are dropped.
				___x____x___xx_x_x___xxx = ___x____x___xx_x_x___xxx.Where(typeId => typeId == ___xx_x_x_x_x__xx____x__._x_xxxxxx______xx_x____x.__x____x____xxxxx___x_ || (_x__x_xx_x__xx__xx____._x__x_xx___x_xx__xx_x__(typeId).Thought != null)).ToList();
				UpdateThoughtTypesButtonLabel();
			};
			______x___xxxxxxx__xx___._xxxx_xx__xxx__xx += (typeId, typeNode, selected) => {
				if (selected) {
					___x____x___xx_x_x___xxx.Add(typeId);
				} else {
					___x____x___xx_x_x___xxx.Remove(typeId);
				}
				// After a type is added or removed, the ids of the node's direct children are
				// taken out of the list.
				if (typeNode != null) {
					foreach (var childNode in typeNode._____xx_x_x__x_________) {
						if (___x____x___xx_x_x___xxx.Contains(childNode.__x__xx___x___x_xxx__x_.Id)) {
							___x____x___xx_x_x___xxx.Remove(childNode.__x__xx___x___x_xxx__x_.Id);
						}
					}
				}
				UpdateThoughtTypesButtonLabel();
				_x_x_xx_xxx_xxx_xxx____ = true;
				____x_x_xx____xx_____x_(null, null);
			};
			// A link type is toggled, not set from the event's flag: an id already in the list is
			// removed, and any other id is added.
			______x___xxxxxxx__xx___.__xx_x___x__xx_xx__xx_xx += (linkTypeNode, selected) => {
				Guid linkTypeId = linkTypeNode.__x__xx___x___x_xxx__x_.Id;
				if (___x____x___xx_x_x___xxx.Contains(linkTypeId)) {
					___x____x___xx_x_x___xxx.Remove(linkTypeId);
				} else {
					___x____x___xx_x_x___xxx.Add(linkTypeId);
				}
				UpdateThoughtTypesButtonLabel();
				_x_x_xx_xxx_xxx_xxx____ = true;
				____x_x_xx____xx_____x_(null, null);
			};
			Rectangle buttonRect = _xxx___x__x_xxx_xx_xx___._xxxx_xx__xx_x_x_x_xxx__(__xxx____xxxx_xx____x);
			______x___xxxxxxx__xx___.______xxx_xxx_xx__xxx___(buttonRect, __xxx____xxxx_xx____x.ParentWindow.Screen);
		}

		void UpdateThoughtTypesButtonLabel() {
			// An empty list gets a fixed localized label.
			if (___x____x___xx_x_x___xxx.Count == 0) {
				__xxx____xxxx_xx____x.Label = ___xx_xxx_________xx_x__.Localization.GetText(__xx_x__x____xxxx_xx__("", ""), 0, false);
				return;
			}
			string label = "";
			foreach (Guid typeId in ___x____x___xx_x_x___xxx) {
				// A name comes from the thought if the id resolves to one, otherwise from the
				// link. If neither resolves, a localized fallback name is used.
				___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.IAttachmentSource source = _x__x_xx_x__xx__xx____._x__x_xx___x_xx__xx_x__(typeId).Thought;
				if (source == null) {
					source = _x__x_xx_x__xx__xx____._x_x_xx____xx__xxx_xxxxx(typeId).Link;
				}
				string name;
				if (source == null) {
					name = ___xx_xxx_________xx_x__.Localization.GetText(__xx_x__x____xxxx_xx__("", "á\u0083Ã<Õe\u0011ß"), 0, false);
				} else {
					name = source._xx_____x_xxxxx_x_x_xxxx;
				}
				if (string.IsNullOrEmpty(label)) {
					label += name;
				} else if (label.Length < __xxx____xxxx_xx____x.Size.Width - 3) {
					label = label + __xx_x__x____xxxx_xx__(":=", "_e\u00A04+íö") + name;
				} else {
					label += __xx_x__x____xxxx_xx__("ÇÞÙ", "÷\u0015=\u009Fô>âY");
					break;
				}
			}
			if (label.Length <= __xxx____xxxx_xx____x.Size.Width) {
				__xxx____xxxx_xx____x.Label = label;
				return;
			}
			// A label still longer than the width is cut to width minus three characters and given
			// a suffix.
			label = label.Remove((int)__xxx____xxxx_xx____x.Size.Width - 3);
			__xxx____xxxx_xx____x.Label = label + __xx_x__x____xxxx_xx__("\u0098\u0093ê", "¦åEäG");
		}

		void OnTagsButtonClicked(object sender, EventArgs e) {
			if (____x_x_x____xx_________ != null && ____x_x_x____xx_________._xxx___x_xxxx____x____x) {
				return;
			}
			// The tag popup gets two lists, the included tag ids and the excluded tag ids, and
			// both are pruned on show in the same way as the type list.
			____x_x_x____xx_________ = new _x__x_x____x_x__x___xx__._x_xx_____xxx_xxx_xx_xx(this, __xxx_xxx_____xx____x__x, _x_______x_x__xxx___x);
			____x_x_x____xx_________.Shown += (shownSender, shownArgs) => {
				__xxx_xxx_____xx____x__x = __xxx_xxx_____xx____x__x.Where(tagId => tagId == ___xx_x_x_x_x__xx____x__._x_xxxxxx______xx_x____x._x__x_xx_x_____xx_x___xx || (_x__x_xx_x__xx__xx____._x__x_xx___x_xx__xx_x__(tagId).Thought != null)).ToList();
				_x_______x_x__xxx___x = _x_______x_x__xxx___x.Where(tagId => tagId == ___xx_x_x_x_x__xx____x__._x_xxxxxx______xx_x____x._x__x_xx_x_____xx_x___xx || (_x__x_xx_x__xx__xx____._x__x_xx___x_xx__xx_x__(tagId).Thought != null)).ToList();
				UpdateTagsButtonLabel();
			};
			____x_x_x____xx_________.___x__x____xx_x__xxxx__ += (tagItem, tagItems, refresh) => {
				// A tag item without a thought stands for the special constant id.
				Guid selectedTagId = tagItem._x__xxxx__x_______xxx_x != null ? tagItem._x__xxxx__x_______xxx_x.Id : ___xx_x_x_x_x__xx____x__._x_xxxxxx______xx_x____x._x__x_xx_x_____xx_x___xx;
				// One state moves the tag into the included list, the other moves it into the
				// excluded list, and the default state takes it out of both. So a tag is never
				// left in both lists.
				if (tagItem._xx__xx_xx_xxxx_x_x___x_ == _x__x_x____x_x__x___xx__._xx_xxxx___xx_x_xxxx__x_._x___xxx_xx_x__xx_______._xx_xx_xxx__x_____x___xx) {
					__xxx_xxx_____xx____x__x.Add(selectedTagId);
					_x_______x_x__xxx___x.Remove(selectedTagId);
				} else if (tagItem._xx__xx_xx_xxxx_x_x___x_ == _x__x_x____x_x__x___xx__._xx_xxxx___xx_x_xxxx__x_._x___xxx_xx_x__xx_______._xx__x___xx____xxx__x_x) {
					__xxx_xxx_____xx____x__x.Remove(selectedTagId);
					_x_______x_x__xxx___x.Add(selectedTagId);
				} else if (tagItem._xx__xx_xx_xxxx_x_x___x_ == default(_x__x_x____x_x__x___xx__._xx_xxxx___xx_x_xxxx__x_._x___xxx_xx_x__xx_______)) {
					__xxx_xxx_____xx____x__x.Remove(selectedTagId);
					_x_______x_x__xxx___x.Remove(selectedTagId);
				}
				// Every other item for the same tag id is given the same state, which keeps
				// duplicate entries of a tag in step.
				foreach (var otherItem in tagItems) {
					if (otherItem._x__xxxx__x_______xxx_x != null && otherItem._x__xxxx__x_______xxx_x.Id == selectedTagId) {
						otherItem._________x_x____xxxx_(tagItem._xx__xx_xx_xxxx_x_x___x_);
					}
				}
				UpdateTagsButtonLabel();
				_x_x_xx_xxx_xxx_xxx____ = true;
				// The label and the changed flag update on every event, but the change handler
				// runs only when the event asks for a refresh.
				if (refresh) {
					____x_x_xx____xx_____x_(null, null);
				}
			};
			Rectangle buttonRect = _xxx___x__x_xxx_xx_xx___._xxxx_xx__xx_x_x_x_xxx__(_____x__x_x_xx_xx_____);
			____x_x_x____xx_________.______xxx_xxx_xx__xxx___(buttonRect, _____x__x_x_xx_xx_____.ParentWindow.Screen);
		}

		void UpdateTagsButtonLabel() {
			// With no included and no excluded tags, the button gets a fixed localized label.
			if (__xxx_xxx_____xx____x__x.Count == 0 && _x_______x_x__xxx___x.Count == 0) {
				_____x__x_x_xx_xx_____.Label = ___xx_xxx_________xx_x__.Localization.GetText(__xx_x__x____xxxx_xx__("ñÏÁ×Í²ã\u0095·\u008E", "ã«ü\u0017½I>´¤ÚL¯"), 0, false);
				return;
			}
			___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.____xx__xx_x___x_xxxx_x_ thought;
			string label = "";
			bool tooWide = false;
			foreach (Guid includedId in __xxx_xxx_____xx____x__x) {
				thought = _x__x_xx_x__xx__xx____._x__x_xx___x_xx__xx_x__(includedId).Thought;
				string name;
				if (thought != null) {
					name = thought._xx_____x_xxxxx_x_x_xxxx;
				} else {
					name = ___xx_xxx_________xx_x__.Localization.GetText(__xx_x__x____xxxx_xx__("", "jq´Qâ?"), 0, false);
				}
				if (string.IsNullOrEmpty(label)) {
					label += name;
				} else {
					label = label + __xx_x__x____xxxx_xx__("º½", "«Z1_Ó·\u0094\u009FD_ß") + name;
				}
				// Resetting the width request before each measurement lets the preferred size
				// follow the new text instead of an earlier fixed width.
				_____x__x_x_xx_xx_____.WidthRequest = -1;
				_____x__x_x_xx_xx_____.Label = label;
				// Unlike the type label, tag labels are measured by rendered width. Adding stops
				// at the first name that pushes the button past the limit, and excluded tags are
				// then skipped.
				if (_____x__x_x_xx_xx_____.Surface.GetPreferredSize(false).Width > _xx___x___x__xx_xx__xx_x) {
					tooWide = true;
					break;
				}
			}
			if (!tooWide) {
				foreach (Guid excludedId in _x_______x_x__xxx___x) {
					thought = _x__x_xx_x__xx__xx____._x__x_xx___x_xx__xx_x__(excludedId).Thought;
					string name;
					if (thought != null) {
						name = thought._xx_____x_xxxxx_x_x_xxxx;
					} else {
						name = ___xx_xxx_________xx_x__.Localization.GetText(__xx_x__x____xxxx_xx__("", "jq´Qâ?"), 0, false);
					}
					if (string.IsNullOrEmpty(label)) {
						// Excluded names get an extra prefix string before the name, also when
						// they come after included names.
						label += __xx_x__x____xxxx_xx__("\u0093", "") + name;
					} else {
						label = label + __xx_x__x____xxxx_xx__("ÉÌ", "=AÊZÚé±ÿ`âî") + __xx_x__x____xxxx_xx__("n", "\u0097n»\u0081¸vf") + name;
					}
					_____x__x_x_xx_xx_____.WidthRequest = -1;
					_____x__x_x_xx_xx_____.Label = label;
					if (_____x__x_x_xx_xx_____.Surface.GetPreferredSize(false).Width > _xx___x___x__xx_xx__xx_x) {
						tooWide = true;
						break;
					}
				}
			}
			if (tooWide) {
				// The overflowing label is then shortened by measuring it.
				_____x__x_x_xx_xx_____.Label = TruncateToWidth(label, _xx___x___x__xx_xx__xx_x);
				return;
			}
			_____x__x_x_xx_xx_____.Label = label;
		}

		/// <summary>
		/// The text is shortened until a scratch button showing it plus a suffix fits within
		/// maxWidth. The first try drops three characters.
		/// </summary>
		string TruncateToWidth(string text, double maxWidth) {
			int length = text.Length - 3;
			string label = text.Substring(0, length) + __xx_x__x____xxxx_xx__("¯¦¡", "trÑÈïÛ");
			Xwt.Button measureButton = new ______x_xx____x__x__xx_();
			measureButton.Label = label;
			int overflow = (int)(measureButton.Surface.GetPreferredSize(false).Width - maxWidth);
			while (overflow > 0) {
				// Each pass drops one character plus one more for every 10 units of overflow: an
				// overflow of 25 drops 3 characters, and an overflow of 9 drops 1.
				length = length - (overflow / 10) - 1;
				label = text.Substring(0, length) + __xx_x__x____xxxx_xx__("", "¶mBÈêLRÉ \u0081n");
				measureButton.Label = label;
				overflow = (int)(measureButton.Surface.GetPreferredSize(false).Width - maxWidth);
			}
			return label;
		}

		/// <summary>
		/// The lists are emptied before their labels are rebuilt, so each button falls back to its
		/// fixed empty-state label.
		/// </summary>
		void OnClearButtonClicked(object sender, EventArgs e) {
			___x____x___xx_x_x___xxx.Clear();
			UpdateThoughtTypesButtonLabel();
			__xxx_xxx_____xx____x__x.Clear();
			_x_______x_x__xxx___x.Clear();
			UpdateTagsButtonLabel();
			__x_xx_x__xx_x_x__x_x_ = DateTime.MinValue;
			___xx___xx___xxx__xxxx_x = DateTime.MinValue;
			// The time type returns to its default value, together with MinValue for both ends,
			// which the time label reads as no filter.
			_xxx_xx_xxx___xx__x__ = default(___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.TimeFilterType);
			UpdateTimeButtonLabel();
			_xx_xx_x_x_x__xx_x_xxxx = "";
			_x____x___xxx_x___x_xxxx.Text = "";
			___x_x_xx_x_x__xx_xxxxxx = "";
			___________x___x_xxxxx_x.Text = "";
			__x_xxxx__x___x__x____xx = "";
			_xx_xx__xxxx_xxx__xx_.Text = "";
			_x___x_x_x_x_x____x_xxxx.Clear();
			____x___x____x___x____x_ = 0;
			__x___xxxx__x_xxx_x__xxx._x_xx__xxxxxxx_xx_xxxx(_____x_x__x_x_x___xxxx);
			__x__xx____x_x___xxxxxx = 0;
			_x___xx_______xx_xxxxxx_ = false;
			_x_x__x_x_xx___x_x___x_x = null;
			// Unlike the popup events, clearing sets the changed flag to false before it calls the
			// change handler.
			_x_x_xx_xxx_xxx_xxx____ = false;
			____x_x_xx____xx_____x_(null, null);
		}

	}
}
