/*
 * Handles the date, type and tag filter buttons of this box. Each click handler builds a picker,
 * subscribes to its selection events and shows it at the button's bounds on that button's screen.
 * Each selection rewrites the shared filter fields (date range and mode, the selected type ids,
 * two tag id lists), refreshes the matching button label, sets _xx__xx_x___x_xx___xx_ and calls
 * _x_xxx__x__x_x___x_xx with nulls. The Update…Label methods turn those fields into button text,
 * shortening it to fit. OnClearFiltersClicked resets the fields, labels and text entries, then
 * makes the same call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._x__x____xx___x__x_xx_x_;
using WelreLio.garvabex;
using WelreLio.garvabex._x____x___x__x__xx_xx__;
using Xwt;

namespace WelreLio._xxx_x_x_____xx____x__x
{
	public partial class _x_x_xxxxx_xxxxx_____x_ : VBox
	{
		/// <summary>
		/// Reuses no picker: if one already exists and its _xx_x_xx___xx_xxx_xxxx flag is set, the
		/// click does nothing, so a second instance is not stacked on top.
		/// </summary>
		private void OnDateFilterClicked(object sender, EventArgs e)
		{
			if (___x_x_xxx_xx____xx_xx__ != null
				&& ___x_x_xxx_xx____xx_xx__._xx_x_xx___xx_xxx_xxxx)
			{
				return;
			}

			// The picker gets the current start, end and mode, so it opens on the filter already
			// in force.
			___x_x_xxx_xx____xx_xx__ = new _x__x_xxx___xx___x_xxx(this, _____xxxx_x___xx_x__x__, _xxxx__xx___xxx_x_xxxxx, ____x__xx_____xx_xx_x__, __xx_x__xx___xx_xx__xx_x);
			___x_x_xxx_xx____xx_xx__.__________________x_xxx += (start, end, mode) =>
			{
				_xxxx__xx___xxx_x_xxxxx = start.Date;
				// The end is rounded up to the next midnight unless it already is one, so the
				// whole last day is covered: an end of 14:30 on a day becomes 00:00 of the
				// following day, while an end of exactly 00:00 is kept.
				____x__xx_____xx_xx_x__ = (end.Date == end ? end : (end + TimeSpan.FromDays(1)).Date);
				__xx_x__xx___xx_xx__xx_x = mode;
				UpdateDateFilterLabel();
				// Sets the shared flag before the call, in the same order as the type and tag
				// handlers; OnClearFiltersClicked sets it back to false.
				_xx__xx_x___x_xx___xx_ = true;
				_x_xxx__x__x_x___x_xx(null, null);
			};
			// Bounds are taken from the date button itself, so the picker appears next to the
			// button that opened it.
			var bounds = _x___xxx_x_xxxxx___xx.____xxxx_x__x__xx__xxxx_(
					_____xxxx_x___xx_x__x__);
			___x_x_xxx_xx____xx_xx__.___xx_x___x__xxxxx_x___x(
				bounds,
				_____xxxx_x___xx_x__x__.ParentWindow.Screen);
		}

		private void UpdateDateFilterLabel()
		{
			// Both dates equal to DateTime.MinValue is the "no date filter" state that
			// OnClearFiltersClicked sets, and it gets a fixed label instead of a range.
			if (_xxxx__xx___xxx_x_xxxxx.Equals(DateTime.MinValue) &&
				____x__xx_____xx_xx_x__.Equals(DateTime.MinValue))
			{
				_____xxxx_x___xx_x__x__.Label = _xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(_x_x___xx_xxx__xx____("âÒÎª¾§ô\u00A0\u0084\u0083", "ÈÈg·\u000Eêè\u0001øYÏÚ"), 0, false);
				return;
			}
			string filterString = "";
			// The prefix depends on the mode; a mode matching none of the three cases leaves the
			// prefix empty and only the range is shown.
			switch (__xx_x__xx___xx_xx__xx_x)
			{
				case __x_x___xx_xx_xxxxx.__x__x_xxx__x_x___:
					filterString = _xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(_x_x___xx_xxx__xx____("\u0095«¥³\u0091\u009EßµocgsuFN", "\u009CW\u0086M¿ËâÒ"), 0, false) + _x_x___xx_xxx__xx____("{h", ".·+0}");
					break;
				case __x_x___xx_xx_xxxxx._____x__xx_xx__xx___x_:
					filterString = _xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(_x_x___xx_xxx__xx____("", "d\u001D`rò«¢ûLªY\r"), 0, false) + _x_x___xx_xxx__xx____("\u0091\u0092", "\u001F»¢.|");
					break;
				case __x_x___xx_xx_xxxxx.__xxx_xx_____xx_xx_xx:
					filterString = _xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(_x_x___xx_xxx__xx____("@|PH\\A\u0012\u0006<46+", "`jé]ïÌÌúþç"), 0, false) + _x_x___xx_xxx__xx____("@¡", "gË\u0006A\u0094êuM");
					break;
			}
			// The label reads prefix, start date, separator, end date, each date in the short date
			// format of the current culture.
			_____xxxx_x___xx_x__x__.Label = filterString + _xxxx__xx___xxx_x_xxxxx.ToShortDateString() + _x_x___xx_xxx__xx____("TV¢", "") + ____x__xx_____xx_xx_x__.ToShortDateString();
		}

		private void OnThoughtTypeFilterClicked(object sender, EventArgs e)
		{
			if (_x__x__x_____x_____x_x_ != null
				&& _x__x__x_____x_____x_x_._xx_x_xx___xx_xxx_xxxx)
			{
				return;
			}
			_x__x__x_____x_____x_x_ = new __x_x_x_xxx_xxxxxxxx___x(this, ___xx___xxxxx__xxx_x_xx_);
			_x__x__x_____x_____x_x_.Shown += (shownSender, shownArgs) =>
			{
				// When the picker is shown, the list keeps only the special id and ids that still
				// resolve to a thought, so ids that no longer resolve drop out before the label is
				// rebuilt.
				___xx___xxxxx__xxx_x_xx_ = ___xx___xxxxx__xxx_x_xx_.Where(typeId => typeId == _xxx_x__xx__xxx_xx____x._xxx_x____x____x__x___x || _xx_xx_x_xxxx_x_x_______.___x_xxxx____x_x_xxx_xx(typeId).Thought != null).ToList();
				UpdateThoughtTypeFilterLabel();
			};

			__x_x_x_xxx_xxxxxxxx___x.SelectThoughtType onSelectThoughtType = (typeId, typeNode, selected) =>
			{
				if (selected)
				{
					___xx___xxxxx__xxx_x_xx_.Add(typeId);
				}
				else
				{
					___xx___xxxxx__xxx_x_xx_.Remove(typeId);
				}
				// Selecting or deselecting a node also removes its children's ids, so a parent and
				// its own children are never left in the list together.
				if (typeNode != null)
				{
					foreach (var child in typeNode.__x_x____x_x__x_x__x_x_x)
					{
						if (___xx___xxxxx__xxx_x_xx_.Contains(child.__x_xx__x_xxx_xxx_x__x__.Id))
						{
							___xx___xxxxx__xxx_x_xx_.Remove(child.__x_xx__x_xxx_xxx_x__x__.Id);
						}
					}
				}
				UpdateThoughtTypeFilterLabel();
				_xx__xx_x___x_xx___xx_ = true;
				_x_xxx__x__x_x___x_xx(null, null);
			};

			_x__x__x_____x_____x_x_.__x__x___xx_x___xxx___x += onSelectThoughtType;

			// A link node toggles its id regardless of the selected argument: present ids are
			// removed, absent ones added.
			__x_x_x_xxx_xxxxxxxx___x.SelectLinkType onSelectLinkType = (linkNode, selected) =>
			{
				var linkTypeId = linkNode.__x_xx__x_xxx_xxx_x__x__.Id;
				if (___xx___xxxxx__xxx_x_xx_.Contains(linkTypeId))
				{
					___xx___xxxxx__xxx_x_xx_.Remove(linkTypeId);
				}
				else
				{
					___xx___xxxxx__xxx_x_xx_.Add(linkTypeId);
				}
				UpdateThoughtTypeFilterLabel();
				_xx__xx_x___x_xx___xx_ = true;
				_x_xxx__x__x_x___x_xx(null, null);
			};

			_x__x__x_____x_____x_x_._____xx_x__x__xxx____xx += onSelectLinkType;

			var bounds = _x___xxx_x_xxxxx___xx.____xxxx_x__x__xx__xxxx_(
					_x__xxxx_x_xxxx_x_x___xx);
			_x__x__x_____x_____x_x_.___xx_x___x__xxxxx_x___x(
				bounds,
				_x__xxxx_x_xxxx_x_x___xx.ParentWindow.Screen);
		}

		private void UpdateThoughtTypeFilterLabel()
		{
			if (___xx___xxxxx__xxx_x_xx_.Count == 0)
			{
				_x__xxxx_x_xxxx_x_x___xx.Label = _xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(_x_x___xx_xxx__xx____("", "\u0097\u008DäÆooç"), 0, false);
				return;
			}
			IAttachmentSource lastSource;
			string text = "";
			// Each id resolves first as a thought and then as a link; if neither is found, a fixed
			// fallback text is used.
			foreach (var id in ___xx___xxxxx__xxx_x_xx_)
			{
				lastSource = _xx_xx_x_xxxx_x_x_______.___x_xxxx____x_x_xxx_xx(id).Thought;
				if (lastSource == null) lastSource = _xx_xx_x_xxxx_x_x_______.__xx_x_xx__x__x_xx_x____(id, true).Link;
				string tagText;
				if (lastSource == null)
				{
					tagText = _xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(_x_x___xx_xxx__xx____("NxysIJ\u001Ao*&%06\u0011<\u0001\u0015ñíýâôÁØ\u009Cì®³·¥¹\u0087", "7\u001Cw?\u0095v¦oðZÐ"), 0, false);
				}
				else
				{
					tagText = lastSource.___xx_xxxxx_xx_x_xxxx_x_;
				}
				// The check compares the character count with Size.Width minus 3. Once text
				// reaches that count, a suffix is appended and any remaining ids are skipped.
				if (String.IsNullOrEmpty(text)) text += tagText;
				else if (text.Length < _x__xxxx_x_xxxx_x_x___xx.Size.Width - 3) text = text + _x_x___xx_xxx__xx____("ÅÐ", "É-Û\u0017\u0005;`Nên") + tagText;
				else
				{
					text += _x_x___xx_xxx__xx____("\u0011hc", "");
					break;
				}
			}
			if (text.Length <= _x__xxxx_x_xxxx_x_x___xx.Size.Width)
			{
				_x__xxxx_x_xxxx_x_x___xx.Label = text;
				return;
			}
			// When text is still longer than Size.Width, it is cut to Size.Width minus 3
			// characters and a suffix is added. For a width of 40 and 50 characters, 37 are kept.
			text = text.Remove((int)_x__xxxx_x_xxxx_x_x___xx.Size.Width - 3);
			_x__xxxx_x_xxxx_x_x___xx.Label = text + _x_x___xx_xxx__xx____("´\u008F\u0086", "yS\u0089D\u0088¼=þþ");
		}

		private void OnTagFilterClicked(object sender, EventArgs e)
		{
			if (_x_xxx_x___x_xx_x_x_xx != null
				&& _x_xxx_x___x_xx_x_x_xx._xx_x_xx___xx_xxx_xxxx)
			{
				return;
			}
			_x_xxx_x___x_xx_x_x_xx = new _x_x___xx_x___x_xxxx_xx_(this, __xxxx_____xx_xx_xxx_, ____xx____xx__xx___xx_x);
			_x_xxx_x___x_xx_x_x_xx.Shown += (shownSender, shownArgs) =>
					{
						// Both tag lists are pruned the same way on show, keeping the special id
						// and ids that still resolve to a thought.
						__xxxx_____xx_xx_xxx_ = __xxxx_____xx_xx_xxx_.Where(typeId => typeId == _xxx_x__xx__xxx_xx____x._xx_xx_xx__xx_x_x__x____ || _xx_xx_x_xxxx_x_x_______.___x_xxxx____x_x_xxx_xx(typeId).Thought != null).ToList();
						____xx____xx__xx___xx_x = ____xx____xx__xx___xx_x.Where(typeId => typeId == _xxx_x__xx__xxx_xx____x._xx_xx_xx__xx_x_x__x____ || _xx_xx_x_xxxx_x_x_______.___x_xxxx____x_x_xxx_xx(typeId).Thought != null).ToList();
						UpdateTagFilterLabel();
					};
			_x_xxx_x___x_xx_x_x_xx._x_xx__xxx__xxxxx_xxxxx_ += (tag, tags, refresh) =>
			{
				// A tag without a type maps to the special id, so untyped tags share one entry in
				// the lists.
				var typeId = tag._x__x__xxx_xxxx____x__ != null ? tag._x__x__xxx_xxxx____x__.Id : _xxx_x__xx__xxx_xx____x._xx_xx_xx__xx_x_x__x____;
				// One state puts the id only in the first list, the other only in the second, and
				// the default state removes it from both. An id is therefore never meant to be in
				// both lists.
				if (tag.__xxxxx_x____x_x_x__x == _xxx_x_xx___x__xx__x_x._xx__x_xxx_x__xx_x_xxxx_.__x_______x_x___x__)
				{
					__xxxx_____xx_xx_xxx_.Add(typeId);
					____xx____xx__xx___xx_x.Remove(typeId);
				}
				else if (tag.__xxxxx_x____x_x_x__x == _xxx_x_xx___x__xx__x_x._xx__x_xxx_x__xx_x_xxxx_.__xxx__x__x_x__x__x____x)
				{
					__xxxx_____xx_xx_xxx_.Remove(typeId);
					____xx____xx__xx___xx_x.Add(typeId);
				}
				else if (tag.__xxxxx_x____x_x_x__x == default(_xxx_x_xx___x__xx__x_x._xx__x_xxx_x__xx_x_xxxx_))
				{
					__xxxx_____xx_xx_xxx_.Remove(typeId);
					____xx____xx__xx___xx_x.Remove(typeId);
				}
				// Items of the same type in the passed collection receive the new state, so they
				// stay in step with the clicked tag.
				foreach (var item in tags)
				{
					if (item._x__x__xxx_xxxx____x__ != null
						&& item._x__x__xxx_xxxx____x__.Id == typeId)
					{
						item._____xx_x_____xx__x_xx_x(tag.__xxxxx_x____x_x_x__x);
					}
				}
				UpdateTagFilterLabel();
				_xx__xx_x___x_xx___xx_ = true;
				// The label and flag are always updated, but the call with nulls happens only when
				// the picker asks for a refresh.
				if (refresh) {
					_x_xxx__x__x_x___x_xx(null, null);
				}
			};
			var bounds = _x___xxx_x_xxxxx___xx.____xxxx_x__x__xx__xxxx_(
				_xx_x_______xx____xxxx);
			_x_xxx_x___x_xx_x_x_xx.___xx_x___x__xxxxx_x___x(
				bounds,
				_xx_x_______xx____xxxx.ParentWindow.Screen);
		}

		private void UpdateTagFilterLabel()
		{
			// With both lists empty the button gets a fixed label and no measuring is done.
			if (__xxxx_____xx_xx_xxx_.Count == 0
				&& ____xx____xx__xx___xx_x.Count == 0)
			{
				_xx_x_______xx____xxxx.Label = _xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(_x_x___xx_xxx__xx____("_qkM[D\u0019\u007F) ", "!üÁ-\u0012!B"), 0, false);
				return;
			}
			_xxxx__xxx__xxxxxxx_x lastSource;
			string text = "";
			bool tooWide = false;
			foreach (var id in __xxxx_____xx_xx_xxx_)
			{
				lastSource = _xx_xx_x_xxxx_x_x_______.___x_xxxx____x_x_xxx_xx(id).Thought;
				string tagText;
				if (lastSource != null)
					tagText = lastSource.___xx_xxxxx_xx_x_xxxx_x_;
				else tagText = _xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(_x_x___xx_xxx__xx____("\u009Aª¦²\u0096\u009FÜ¬o|nqzAO", "`\u0019\u0087Ç|GÝÈ"), 0, false);

				if (String.IsNullOrEmpty(text)) text += tagText;
				else text = text + _x_x___xx_xxx__xx____("ÊÍ", "L¥;¹ó7Ñ)QxØL5") + tagText;
				// WidthRequest -1 clears any fixed width, so the preferred size reflects the new
				// label rather than an earlier request.
				_xx_x_______xx____xxxx.WidthRequest = -1;
				_xx_x_______xx____xxxx.Label = text;
				// The label is measured after each added name; once the preferred width exceeds
				// __x_x___xxxx_xx_x__x_, the loop stops with the text built so far.
				if (_xx_x_______xx____xxxx.Surface.GetPreferredSize(false).Width > __x_x___xxxx_xx_x__x_)
				{
					tooWide = true;
					break;
				}
			}

			// The second list is walked only when the first one fit, so a break in the first loop
			// leaves the second list out of the text.
			if (!tooWide)
			{
				foreach (var id in ____xx____xx__xx___xx_x)
				{
					lastSource = _xx_xx_x_xxxx_x_x_______.___x_xxxx____x_x_xxx_xx(id).Thought;
					// Each name from the second list carries an extra marker string, placed after
					// the separator for all but the first part of the text.
					if (String.IsNullOrEmpty(text)) text = text + _x_x___xx_xxx__xx____("ª", "¤\u001AäãàÍ") + lastSource.___xx_xxxxx_xx_x_xxxx_x_;
					else text = text + _x_x___xx_xxx__xx____("at", "³üõ¦óFN¥»") + _x_x___xx_xxx__xx____("®", "") + lastSource.___xx_xxxxx_xx_x_xxxx_x_;
					_xx_x_______xx____xxxx.WidthRequest = -1;
					_xx_x_______xx____xxxx.Label = text;
					if (_xx_x_______xx____xxxx.Surface.GetPreferredSize(false).Width > __x_x___xxxx_xx_x__x_)
					{
						tooWide = true;
						break;
					}
				}
			}
			// Too-wide text is shortened by measuring; otherwise the built text is set as it
			// stands.
			if (tooWide)
			{
				_xx_x_______xx____xxxx.Label = TruncateToWidth(text, __x_x___xxxx_xx_x__x_);
				return;
			}
			_xx_x_______xx____xxxx.Label = text;
		}

		/// <summary>
		/// Returns text cut down and followed by a suffix so that a button showing it is no wider
		/// than maxWidth. The text is expected to have at least three characters, since the first
		/// cut is its length minus three.
		/// </summary>
		private string TruncateToWidth(string text, double maxWidth)
		{
			int i = text.Length - 3;
			string result = text.Substring(0, i) + _x_x___xx_xxx__xx____("ÏÆÁ", "");
			// A separate button is used for measuring, so the visible button's label is not
			// changed while searching.
			Button lbl = new __xxx_____x__x_x_x___();
			lbl.Label = result;
			int excess = (int)(lbl.Surface.GetPreferredSize(false).Width - maxWidth);
			while (excess > 0)
			{
				// The cut shrinks in proportion to the overflow: an excess of 45 removes 45 / 10 +
				// 1 = 5 more characters, and the loop repeats until the measured width fits.
				i = i - excess / 10 - 1;
				result = text.Substring(0, i) + _x_x___xx_xxx__xx____("²\u008D\u0084", "\u008B¤ùr[þt");
				lbl.Label = result;
				excess = (int)(lbl.Surface.GetPreferredSize(false).Width - maxWidth);
			}
			return result;
		}

		private void OnClearFiltersClicked(object sender, EventArgs e)
		{
			___xx___xxxxx__xxx_x_xx_.Clear();
			UpdateThoughtTypeFilterLabel();
			__xxxx_____xx_xx_xxx_.Clear();
			____xx____xx__xx___xx_x.Clear();
			UpdateTagFilterLabel();
			// Both dates go to DateTime.MinValue before UpdateDateFilterLabel, so the label shows
			// the no-filter text.
			_xxxx__xx___xxx_x_xxxxx = DateTime.MinValue;
			____x__xx_____xx_xx_x__ = DateTime.MinValue;
			__xx_x__xx___xx_xx__xx_x = default;
			UpdateDateFilterLabel();
			___x_____x__x_xx__xx = "";
			_x_xx_xx_x__xxx____xxx__.Text = "";
			_x_x_x__x_xx__xx_x__xx_ = "";
			__xx_x_xx__x__xx_x_xxx_.Text = "";
			__xxxx_x__x__x_x_____xx = "";
			__xxxx___x_xxx_xxxx__.Text = "";
			_x__x_______xx_x_x__x_xx.Clear();
			_xxx__x__xx__x_xx_xxx__ = 0;
			_________x__xxxx______x._xx________xxxx____x__xx(__x_xxx___x__xx__x___xx_);
			_xxx_______xxx_x____xxx = 0;
			_x___xxxx_x_xx_xx____x_ = false;
			_x_xxx__x_x_xx__xxxx_xx = null;
			_xx__xx_x___x_xx___xx_ = false;
			// The shared flag is reset before the call, unlike the pickers' handlers, which set it
			// to true.
			_x_xxx__x__x_x___x_xx(null, null);
		}
	}
}
