/*
 * Drives a filter bar built on an Xwt VBox. The time, thoughts and tags buttons each open a popup,
 * fold its events into this instance's filter fields and refresh their own button label. After
 * each change they set _____xx__xx__x___x__xx_ and call _x__xxx_xx_x_x_xxx_xx__ with null
 * arguments. A click handler returns early while its popup exists and reports
 * _x__xxxxxx_x_x___xxx; otherwise it builds a new popup, wires it and shows it at bounds computed
 * from the button. OnClearClicked resets the date, thought, tag and text fields, refreshes all
 * three labels and calls the same handler with the flag cleared.
 */
using System;
using System.Linq;
using Xwt;

namespace WelreLio._x_xx_xxxxxxx__xxxx__x__
{
	public partial class _xxxx_x_x_x___x_x_x____x : VBox
	{
		private void OnTimeButtonClicked(object sender, EventArgs e)
		{
			// Only one time popup is open at a time: if the current one is still flagged
			// _x__xxxxxx_x_x___xxx, the click does nothing and no second handler set is attached.
			if (_x_xx_xx_x___x_xx_xx_xx_ != null && _x_xx_xx_x___x_xx_xx_xx_._x__xxxxxx_x_x___xxx)
			{
				return;
			}

			_x_xx_xx_x___x_xx_xx_xx_ = new _xxxx_x_x_x___x_x_x____x._xxx_xx_xxxxx_xxx_(this, ____x__xxx_x___xx_xxx__x,
				_xx_xxx____x_xxx___x_x_, __x__x_xxx_x_x_x_x_x, __x_x_x_x__x_x__xx_x_x_);
			_x_xx_xx_x___x_xx_xx_xx_._x_x_xxx_xx______x__x___ +=
				(startDate, endDate, timeType) =>
			{
				// The start date is cut to midnight. The end date is rounded up to the next
				// midnight unless it already is one, so the range covers the whole last day. For
				// example, an end of 14:30 on day 5 becomes 00:00 on day 6, while 00:00 on day 5
				// stays unchanged.
				_xx_xxx____x_xxx___x_x_ = startDate.Date;
				__x__x_xxx_x_x_x_x_x = endDate.Date == endDate
					? endDate
					: (endDate + TimeSpan.FromDays(1)).Date;
				__x_x_x_x__x_x__xx_x_x_ = timeType;
				UpdateTimeLabel();
				// The flag is raised before the handler runs, so the handler sees the new dates,
				// time type and label already in place.
				_____xx__xx__x___x__xx_ = true;
				_x__xxx_xx_x_x_xxx_xx__(null, null);
			};

			// The popup is anchored to bounds derived from the time button and shown on the screen
			// of that button's parent window.
			var bounds =
				__xx__xx__xx_x_x_xxx_xx._xx__xx_xxxxxxx_xx___xx(____x__xxx_x___xx_xxx__x);
			_x_xx_xx_x___x_xx_xx_xx_.___xxx____xx____x__x_x__(
				bounds,
				____x__xxx_x___xx_xxx__x.ParentWindow.Screen);
		}

		private void UpdateTimeLabel()
		{
			// DateTime.MinValue in both fields is the cleared state that OnClearClicked sets, so
			// the label falls back to the localized text instead of printing dates.
			if (_xx_xxx____x_xxx___x_x_.Equals(DateTime.MinValue) && __x__x_xxx_x_x_x_x_x.Equals(DateTime.MinValue))
			{
				____x__xxx_x___xx_xxx__x.Label =
					WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText
						(__x___x__xxxx____xx_xx_("äØ´¤\u00A0\u00ADÎ¦\u0082\u0099", "Î1Èí¦ª"), 0, false);
				return;
			}

			var prefix = "";
			// The Unset value and any other value leave the prefix empty, so the label shows only
			// the two dates.
			switch (__x_x_x_x__x_x__xx_x_x_)
			{
				case WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.__x_xx_xx_x_____x_xx_x_.On:
					prefix = WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText
						(__x___x__xxxx____xx_xx_(":;9", "4£x\u00075\u0082xB"), 0, false) +
						__x___x__xxxx____xx_xx_("=.", "\u009D¶\u0010¢H");
					break;
				case WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.__x_xx_xx_x_____x_xx_x_.After:
					prefix = WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText
						(__x___x__xxxx____xx_xx_("Ñïá÷íÒ\u0083÷É§¨¤²º", "gvÙË/Ù\u0010¯Y"), 0, false) +
						__x___x__xxxx____xx_xx_("\u001D\u000E", "Þ\u0095,\u0086¨\u000C");
					break;
				case WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.__x_xx_xx_x_____x_xx_x_.Before:
					prefix = WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(
							__x___x__xxxx____xx_xx_("BrnJ^G\u0014\u0004>*8)", "È\u0002xÌF\u0011C"), 0, false)
						+ __x___x__xxxx____xx_xx_("\t\u001A", "k{cè&\u00A0Hì*<;~");
					break;
			}

			// The final label is the prefix, the start date, a separator and the end date, each
			// date in short format.
			____x__xxx_x___xx_xxx__x.Label = prefix + _xx_xxx____x_xxx___x_x_.ToShortDateString() +
			                                 __x___x__xxxx____xx_xx_("ìþú", "B~?Ybc") +
			                                 __x__x_xxx_x_x_x_x_x.ToShortDateString();
		}

		private void OnThoughtsButtonClicked(object sender, EventArgs e)
		{
			if (__x___x__xx___xxxx____x_ != null && __x___x__xx___xxxx____x_._x__xxxxxx_x_x___xxx)
			{
				return;
			}

			__x___x__xx___xxxx____x_ =
				new _xxxx_x_x_x___x_x_x____x._x_x_x_x__xxx__xx___(this, _x_____x_xx_x_xx___);
			__x___x__xx___xxxx____x_.Shown += (shownSender, shownArgs) =>
			{
				// When the popup is shown, the list is pruned: an id survives only if it is the
				// constant id or its lookup still has a Thought. The label is then refreshed, but
				// the flag and the handler are left alone.
				_x_____x_xx_x_xx___ = _x_____x_xx_x_xx___.Where(id =>
					id == WelreLio._xx__xx___xxxx_x___x____._x_x_x_x___xx_____xxxxx._x_x_x__xxx______xx_ ||
					((WelreLio.__xxx_x_xxxx_____x_xxx_._x_xx___xxxx__xx__xxxx_)_x_xxx_xx______xx_xx_)._x_x_xxx_xxxx__xxxxxx__(id)
					.Thought != null).ToList();
				UpdateThoughtsLabel();
			};

			__x___x__xx___xxxx____x_.__xx_xx_x_x___x___xxx___ +=
				(thoughtId, node, selected) =>
				{
					if (selected)
					{
						_x_____x_xx_x_xx___.Add(thoughtId);
					}
					else
					{
						_x_____x_xx_x_xx___.Remove(thoughtId);
					}

					// After the list is updated for thoughtId, any child of the node whose id is
					// in the list is removed, whether the node was selected or deselected.
					if (node != null)
					{
						foreach (var child in node._x_x__x_xxxxx_xx_x_xx___)
						{
							if (_x_____x_xx_x_xx___.Contains(((WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx_xxx__xxx_xx___xxxx_)child._xxxx______xxx_____xx__x)
								    .Id))
							{
								_x_____x_xx_x_xx___.Remove(
									((WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx_xxx__xxx_xx___xxxx_)child._xxxx______xxx_____xx__x).Id);
							}
						}
					}

					UpdateThoughtsLabel();
					_____xx__xx__x___x__xx_ = true;
					_x__xxx_xx_x_x_xxx_xx__(null, null);
				};

			__x___x__xx___xxxx____x_.___x____x_xxxxxx_x___x__ +=
				(node, selected) =>
				{
					// Unlike the selection event, this one toggles the node's id: it is removed if
					// present and added otherwise, and children are not touched.
					var linkId = ((WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx_xxx__xxx_xx___xxxx_)node._xxxx______xxx_____xx__x).Id;
					if (_x_____x_xx_x_xx___.Contains(linkId))
					{
						_x_____x_xx_x_xx___.Remove(linkId);
					}
					else
					{
						_x_____x_xx_x_xx___.Add(linkId);
					}

					UpdateThoughtsLabel();
					_____xx__xx__x___x__xx_ = true;
					_x__xxx_xx_x_x_xxx_xx__(null, null);
				};

			var bounds = __xx__xx__xx_x_x_xxx_xx._xx__xx_xxxxxxx_xx___xx(__xxxxxxxx_xx_x_xxx);
			__x___x__xx___xxxx____x_.___xxx____xx____x__x_x__(bounds,
				__xxxxxxxx_xx_x_xxx.ParentWindow.Screen);
		}

		private void UpdateThoughtsLabel()
		{
			if (_x_____x_xx_x_xx___.Count == 0)
			{
				// With no ids selected, the button shows a localized placeholder.
				__xxxxxxxx_xx_x_xxx.Label = WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText
					(__x___x__xxxx____xx_xx_("", "ýM\u001CÖ³¾3\u007F¿J1©\u0003Z"), 0, false);
				return;
			}

			WelreLio.Core.Model.IAttachmentSource source;
			var caption = "";
			foreach (var id in _x_____x_xx_x_xx___)
			{
				// Each id is looked up first as a Thought and then as a Link. If neither exists, a
				// localized fallback text stands in for its name.
				source = ((WelreLio.__xxx_x_xxxx_____x_xxx_._x_xx___xxxx__xx__xxxx_)_x_xxx_xx______xx_xx_)
					._x_x_xxx_xxxx__xxxxxx__(id).Thought;
				if (source == null)
					source = ((WelreLio.__xxx_x_xxxx_____x_xxx_._x_xx___xxxx__xx__xxxx_)_x_xxx_xx______xx_xx_)
						._xx___x__xxxx____xxxx_(id, true).Link;

				string s;
				if (source == null)
					s = WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText
						(__x___x__xxxx____xx_xx_("\u0008:;\r\u0007\u0008X)ìäçþÈÓþÇÓ³¯£¬¶\u0083\u009EÚ®m~hhzB", "-\u008Aú\u0099D'}C"), 0, false);
				else s = source.__xxx_xxxx_x_xxx___x__x_;

				// Entries are joined with a separator while the caption length stays below the
				// button width minus 3. Once it reaches that limit, a suffix is appended and the
				// loop stops. With a width of 50, appending stops once the caption holds 47 or
				// more characters.
				if (string.IsNullOrEmpty(caption))
					caption += s;
				else if (caption.Length < __xxxxxxxx_xx_x_xxx.Size.Width - 3)
				{
					caption = caption + __x___x__xxxx____xx_xx_("cv", "") + s;
				}
				else
				{
					caption += __x___x__xxxx____xx_xx_("¢½´", "ºg\u0082ç\u008EÈ\rl®h\u0013q/Í");
					break;
				}
			}

			// The comparison mixes the caption's character count with the button's Size.Width. A
			// caption that is still too long is cut to width minus 3 characters and given a
			// suffix.
			if (caption.Length <= __xxxxxxxx_xx_x_xxx.Size.Width)
			{
				__xxxxxxxx_xx_x_xxx.Label = caption;
				return;
			}

			caption = caption.Remove((int)__xxxxxxxx_xx_x_xxx.Size.Width - 3);
			__xxxxxxxx_xx_x_xxx.Label = caption + __x___x__xxxx____xx_xx_(";2\r", "");
		}

		private void OnTagsButtonClicked(object sender, EventArgs e)
		{
			if (_xx__x__x____x___x_xxx_x != null && _xx__x__x____x___x_xxx_x._x__xxxxxx_x_x___xxx)
			{
				return;
			}

			_xx__x__x____x___x_xxx_x =
				new _xxxx_x_x_x___x_x_x____x.___x_____xx_x___x_xx___x(this, _x__x_x_x_x_xxx_x_____x_, _xxx___xx______xxx_x____);
			_xx__x__x____x___x_xxx_x.Shown += (shownSender, shownArgs) =>
			{
				// Both tag lists are pruned the same way as the thought list before the label is
				// refreshed.
				_x__x_x_x_x_xxx_x_____x_ = _x__x_x_x_x_xxx_x_____x_.Where(id =>
					id == WelreLio._xx__xx___xxxx_x___x____._x_x_x_x___xx_____xxxxx._x__x____xx_xxx_xxxxxxxx ||
					((WelreLio.__xxx_x_xxxx_____x_xxx_._x_xx___xxxx__xx__xxxx_)_x_xxx_xx______xx_xx_)._x_x_xxx_xxxx__xxxxxx__(id)
					.Thought != null).ToList();
				_xxx___xx______xxx_x____ = _xxx___xx______xxx_x____.Where(id =>
					id == WelreLio._xx__xx___xxxx_x___x____._x_x_x_x___xx_____xxxxx._x__x____xx_xxx_xxxxxxxx ||
					((WelreLio.__xxx_x_xxxx_____x_xxx_._x_xx___xxxx__xx__xxxx_)_x_xxx_xx______xx_xx_)._x_x_xxx_xxxx__xxxxxx__(id)
					.Thought != null).ToList();
				UpdateTagsLabel();
			};

			_xx__x__x____x___x_xxx_x._x___xxx__xx_xx_x_x____x +=
				(tag, allTags, applyNow) =>
				{
					// A tag without an attached object falls back to the constant id, so that
					// entry can still be added to or removed from the lists.
					var tagId = tag.__xxx__xxx_____xx___xxx_ != null
						? ((WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx_xxx__xxx_xx___xxxx_)tag.__xxx__xxx_____xx___xxx_).Id
						: WelreLio._xx__xx___xxxx_x___x____._x_x_x_x___xx_____xxxxx._x__x____xx_xxx_xxxxxxxx;

					// The tag's state picks the list: one state moves the id into the first list,
					// another moves it into the second, and the default state removes it from
					// both.
					if (tag.__xxxxx_xx____xxx____ == _xxxx_x_x_x___x_x_x____x.___x__xx_x_xx_x_x_xxx_x._x_xxx___x_xx_xx__x___x_._xxx___xxxx_xx_x__xxxx_x)
					{
						_x__x_x_x_x_xxx_x_____x_.Add(tagId);
						_xxx___xx______xxx_x____.Remove(tagId);
					}
					else if (tag.__xxxxx_xx____xxx____ == _xxxx_x_x_x___x_x_x____x.___x__xx_x_xx_x_x_xxx_x._x_xxx___x_xx_xx__x___x_.__xxxxxxx____xx___xxx_x_)
					{
						_x__x_x_x_x_xxx_x_____x_.Remove(tagId);
						_xxx___xx______xxx_x____.Add(tagId);
					}
					else if (tag.__xxxxx_xx____xxx____ == default(_xxxx_x_x_x___x_x_x____x.___x__xx_x_xx_x_x_xxx_x._x_xxx___x_xx_xx__x___x_))
					{
						_x__x_x_x_x_xxx_x_____x_.Remove(tagId);
						_xxx___xx______xxx_x____.Remove(tagId);
					}

					// The new state is copied to every entry in allTags that has the same id, so
					// duplicate rows stay in step.
					foreach (var item in allTags)
					{
						if (item.__xxx__xxx_____xx___xxx_ != null &&
						    ((WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx_xxx__xxx_xx___xxxx_)item.__xxx__xxx_____xx___xxx_).Id == tagId)
						{
							item._xx__xx_____xx_xx_____x(tag.__xxxxx_xx____xxx____);
						}
					}

					UpdateTagsLabel();
					_____xx__xx__x___x__xx_ = true;
					// The flag is always set, but the handler runs only when applyNow is true, so
					// a change can be held back until later.
					if (applyNow)
					{
						_x__xxx_xx_x_x_xxx_xx__(null, null);
					}
				};

			var bounds = __xx__xx__xx_x_x_xxx_xx._xx__xx_xxxxxxx_xx___xx(____x_xx____x_xx____x__);
			_xx__x__x____x___x_xxx_x.___xxx____xx____x__x_x__(bounds,
				____x_xx____x_xx____x__.ParentWindow.Screen);
		}

		private void UpdateTagsLabel()
		{
			if (_x__x_x_x_x_xxx_x_____x_.Count == 0 && _xxx___xx______xxx_x____.Count == 0)
			{
				____x_xx____x_xx____x__.Label = WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText
					(__x___x__xxxx____xx_xx_("bB{m0\x1EDu", "}Bo(\u000C<\u008E"), 0, false);
				return;
			}

			WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx__x_x_x_x___xx__ tb;
			var caption = "";
			var found = false;
			// Names from the first list go in first, then names from the second list. After each
			// append, the button's preferred width is measured, and appending stops as soon as it
			// exceeds __xx_xx_xx_xxx____x__xx.
			foreach (var id in _x__x_x_x_x_xxx_x_____x_)
			{
				tb = ((WelreLio.__xxx_x_xxxx_____x_xxx_._x_xx___xxxx__xx__xxxx_)_x_xxx_xx______xx_xx_)
					._x_x_xxx_xxxx__xxxxxx__(id).Thought;
				string s;
				if (tb != null)
					s = tb.__xxx_xxxx_x_xxx___x__x_;
				else s = WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText
					(__x___x__xxxx____xx_xx_("|<?'1=f`\ac>gbgk", "½@kx\u0016í¿!ïæúM\u009A"), 0, false);

				if (string.IsNullOrEmpty(caption))
					caption += s;
				else
				{
					caption = caption + __x___x__xxxx____xx_xx_("\"5", "¤h\u008Bu\"\u008B!") + s;
				}

				// Setting WidthRequest to -1 drops any fixed width, so GetPreferredSize reports
				// the width the current text needs.
				____x_xx____x_xx____x__.WidthRequest = -1;
				____x_xx____x_xx____x__.Label = caption;
				if (____x_xx____x_xx____x__.Surface.GetPreferredSize(false).Width > __xx_xx_xx_xxx____x__xx)
				{
					found = true;
					break;
				}
			}

			if (!found)
			{
				foreach (var id in _xxx___xx______xxx_x____)
				{
					tb = ((WelreLio.__xxx_x_xxxx_____x_xxx_._x_xx___xxxx__xx__xxxx_)_x_xxx_xx______xx_xx_)
						._x_x_xxx_xxxx__xxxxxx__(id).Thought;
					var s = tb != null
						? tb.__xxx_xxxx_x_xxx___x__x_
						: WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText
							(__x___x__xxxx____xx_xx_("|<?'1=f`\ac>gbgk", "½@kx\u0016í¿!ïæúM\u009A"), 0, false);
					// Entries from the second list get an extra marker string before the name.
					// When the caption is not empty, a separator goes in front of that marker as
					// well.
					if (string.IsNullOrEmpty(caption))
						caption = caption + __x___x__xxxx____xx_xx_("Ó", "O\x13rJz\x17X\x02") +
						          s;
					else
						caption = caption + __x___x__xxxx____xx_xx_("\u0091ä",
							"ÝÕFÃÇ;v5§")
						          + __x___x__xxxx____xx_xx_("\u009D", "\u0082ázÑ\"¥") +
						          s;

					____x_xx____x_xx____x__.WidthRequest = -1;
					____x_xx____x_xx____x__.Label = caption;
					if (____x_xx____x_xx____x__.Surface.GetPreferredSize(false).Width > __xx_xx_xx_xxx____x__xx)
					{
						found = true;
						break;
					}
				}
			}

			// Only a caption that overflowed is shortened by measuring. Otherwise it is shown in
			// full.
			if (found)
				____x_xx____x_xx____x__.Label = TruncateLabel(caption, __xx_xx_xx_xxx____x__xx);
			else ____x_xx____x_xx____x__.Label = caption;
		}

		private string TruncateLabel(string text, double maxWidth)
		{
			// The first try drops the last 3 characters and adds the suffix. The text is then
			// measured on a scratch button so the visible label does not change during the search.
			var length = text.Length - 3;
			var a = text.Substring(0, length) + __x___x__xxxx____xx_xx_("Vrb", "ù+Û*D\u000E Ü");
			Button btnLabel = new _xxx____xx___x_xxx_x_x();
			btnLabel.Label = a;
			var x = (int)(btnLabel.Surface.GetPreferredSize(false).Width - maxWidth);
			while (x > 0)
			{
				// Each round removes one character for every 10 units of overshoot, plus one. An
				// overshoot of 25 removes 3 characters, and the loop ends once the measured width
				// is at or below maxWidth.
				length -= (x / 10) + 1;
				a = text.Substring(0, length) + __x___x__xxxx____xx_xx_(".D\x01", "§+\rJbwâB");
				btnLabel.Label = a;
				x = (int)(btnLabel.Surface.GetPreferredSize(false).Width - maxWidth);
			}

			return a;
		}

		private void OnClearClicked(object sender, EventArgs e)
		{
			// Each list is cleared before its label is refreshed, so the labels fall back to their
			// placeholders.
			_x_____x_xx_x_xx___.Clear();
			UpdateThoughtsLabel();
			_x__x_x_x_x_xxx_x_____x_.Clear();
			_xxx___xx______xxx_x____.Clear();
			UpdateTagsLabel();
			// MinValue in both dates together with Unset is exactly the state UpdateTimeLabel
			// checks for its placeholder.
			_xx_xxx____x_xxx___x_x_ = DateTime.MinValue;
			__x__x_xxx_x_x_x_x_x = DateTime.MinValue;
			__x_x_x_x__x_x__xx_x_x_ = WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.__x_xx_xx_x_____x_xx_x_.Unset;
			UpdateTimeLabel();
			_x_xxxx_x_xx_xx___x_x_xx = "";
			__x_xx__xx_xx__x___xxx_.Text = "";
			__xx___x___x_x_x___xx_xx = "";
			_xx__xxxx____x__x_x__x.Text = "";
			___xx__xxxxxx___x_xx_x__ = "";
			__xx___x_xxx__x__xx_x__.Text = "";
			___x_x__xxx__x_xxxx_x_.Clear();
			_x_x_xx____x_xxxxxx__xx_ = 0;
			________xxxxx_x__xx__xx._x_x_x___xx_x__x__xxxxxx(_xx_x______xx___xxxxxxx);
			______xxxx___x_xx_x_xxxx = 0;
			_x_x_x__xx_x___x_x_x__x = false;
			__xxxx__x__xx___x_x_xxxx = null;
			// The flag is cleared before the final call, so the handler runs with it false, unlike
			// the popup handlers, which set it true.
			_____xx__xx__x___x__xx_ = false;
			_x__xxx_xx_x_x_xxx_xx__(null, null);
		}
	}
}
