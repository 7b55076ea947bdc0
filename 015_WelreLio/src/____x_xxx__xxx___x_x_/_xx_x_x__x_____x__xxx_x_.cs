/*
 * Runs the filter buttons of this panel. The date, type and tag buttons each open a popup, placed
 * from the button's bounds on that button's screen, and the clear button resets the filters. Each
 * popup's events write the chosen values into this panel's fields. The matching Update...Label
 * method then rewrites the button caption, __x_x_xxxx_xx_x_xx______ is set to true, and
 * __x__x___x____x____x__x is called with null arguments. Types share one Guid list, while tag
 * choices are split across two lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using WelreLio;
using WelreLio.____xx_x_xxxxx_xxxxx___;
using WelreLio._xxxxxx___xxx____xx_x__x;
using WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_;
using WelreLio._xx_x__x__x_x__x_x_xx;
using Xwt;
using Xwt.Drawing;
using WindowFrame = Xwt.WindowFrame;

namespace WelreLio.____x_xxx__xxx___x_x_
{
	public partial class _xx_x_x__x_____x__xxx_x_ : VBox
	{
		private void OnDateButtonClicked(object sender, EventArgs e)
		{
			// A click returns early while the earlier popup exists and reports
			// _xx___xxx_____x_xxx_xx_ as true, so clicks do not stack a second popup on it.
			if (______x_x_xx__xx_xx_xx_x != null && ______x_x_xx__xx_xx_xx_x._xx___xxx_____x_xxx_xx_)
			{
				return;
			}
			// The popup receives this panel plus the current start, end and range type, so it
			// opens on the existing selection.
			______x_x_xx__xx_xx_xx_x = new _xx_xxx_xxx_____xxx__x__(this, _x___xx__xxxxx____x_x, __xxx_xxx__xx_x_x_x__, _x_x_xxx__xx___x_xx_____, ____x____xxxx_xxxx_x_xx);
			______x_x_xx__xx_xx_xx_x.__xx____xxx_xx__xx_x___ += delegate(DateTime startDate, DateTime endDate, __xxx__xx____xxx_xxxx_ timeType)
			{
				// The start is cut back to midnight of its day.
				__xxx_xxx__xx_x_x_x__ = startDate.Date;
				// An end at exactly midnight is kept, and any later time rounds up to the next
				// midnight. For example, a day at 14:30 becomes the following day at 00:00, while
				// a day at 00:00 stays as it is.
				_x_x_xxx__xx___x_xx_____ = ((endDate.Date == endDate) ? endDate : (endDate + TimeSpan.FromDays(1.0)).Date);
				____x____xxxx_xxxx_x_xx = timeType;
				UpdateDateLabel();
				__x_x_xxxx_xx_x_xx______ = true;
				__x__x___x____x____x__x(null, null);
			};
			// The position comes from the date button's bounds, and the popup is shown on the
			// screen of the window holding that button.
			Rectangle windowBounds = __xx__x___xxxx__xxx_x_xx._xx_x______xx_xxxx_x_x_(_x___xx__xxxxx____x_x);
			______x_x_xx__xx_xx_xx_x.__xx__xxx__xx__xxxx___xx(windowBounds, _x___xx__xxxxx____x_x.ParentWindow.Screen);
		}

		private void UpdateDateLabel()
		{
			// Both ends at DateTime.MinValue is the cleared state that OnClearButtonClicked sets,
			// and it gets its own caption.
			if (__xxx_xxx__xx_x_x_x__.Equals(DateTime.MinValue) && _x_x_xxx__xx___x_xx_____.Equals(DateTime.MinValue))
			{
				_x___xx__xxxxx____x_x.Label = __x____x____x___xxx__x_x.GetText(_xxx____x_____x_x____x("", ""), 0, false);
				return;
			}
			string text = "";
			// The prefix depends on the range type; any other value, such as All, leaves it empty.
			switch (____x____xxxx_xxxx_x_xx)
			{
			case __xxx__xx____xxx_xxxx_.Start:
				text = __x____x____x___xxx__x_x.GetText(_xxx____x_____x_x____x("f^2&\"#p(\u0003\u0017\u0013çáêò", ""), 0, false) + _xxx____x_____x_x____x("¿¬", "Iã/)lÃ-\u0003");
				break;
			case __xxx__xx____xxx_xxxx_.End:
				text = __x____x____x___xxx__x_x.GetText(_xxx____x_____x_x____x("", ""), 0, false) + _xxx____x_____x_x____x("12", "ó\u0089ÊÂö");
				break;
			case __xxx__xx____xxx_xxxx_.Custom:
				text = __x____x____x___xxx__x_x.GetText(_xxx____x_____x_x____x("", ""), 0, false) + _xxx____x_____x_x____x("ñò", "ê.»öüØT©b®»hÌ");
				break;
			}
			// The caption is the prefix, the start's short date, a separator and the end's short
			// date, both dates formatted with the current culture.
			_x___xx__xxxxx____x_x.Label = text + __xxx_xxx__xx_x_x_x__.ToShortDateString() + _xxx____x_____x_x____x("ôöÂ", "¢¿\"P¾\u000F\u000BDªhmú\\") + _x_x_xxx__xx___x_xx_____.ToShortDateString();
		}

		private void OnTypeButtonClicked(object sender, EventArgs e)
		{
			if (______x___xxxx__x_xx__ != null && ______x___xxxx__x_xx__._xx___xxx_____x_xxx_xx_)
			{
				return;
			}
			______x___xxxx__x_xx__ = new _xx_xx_x_xxxxx__x_x_(this, __x___xxxx__x__x___xx);
			((WindowFrame)______x___xxxx__x_xx__).Shown += delegate
			{
				// When the popup shows, ids are kept only if they equal _xxx_xxxxxx__x_xx_x__xxx
				// or still resolve to a thought; the caption is then rebuilt from the pruned list.
				__x___xxxx__x__x___xx = Enumerable.ToList(Enumerable.Where(__x___xxxx__x__x___xx, (Guid id) => id == __xx_x__x_xxx__x________._xxx_xxxxxx__x_xx_x__xxx || __xx__xxx______x___x_x__._xx_xxxx_xx__x__x_xx_xx_(id).Thought != null));
				UpdateTypeLabel();
			};
			______x___xxxx__x_xx__.__xxxxxx____xx__xxx_x_x_ += delegate(Guid thoughtTypeId, _x____xx______xx__x___x<_xxxx_____xx____xxx> typeNode, bool isSelected)
			{
				if (isSelected)
				{
					__x___xxxx__x__x___xx.Add(thoughtTypeId);
				}
				else
				{
					__x___xxxx__x__x___xx.Remove(thoughtTypeId);
				}
				// When a node is passed, the ids of its entries in __xxx_xxx_xxxx_________x are
				// removed whether the node was selected or deselected. This stops them from
				// sitting in the list beside the node's own id.
				if (typeNode != null)
				{
					foreach (_x____xx______xx__x___x<_xxxx_____xx____xxx> item in typeNode.__xxx_xxx_xxxx_________x)
					{
						if (__x___xxxx__x__x___xx.Contains(item.___x____xxx_x__x_x____xx.Id))
						{
							__x___xxxx__x__x___xx.Remove(item.___x____xxx_x__x_x____xx.Id);
						}
					}
				}
				UpdateTypeLabel();
				__x_x_xxxx_xx_x_xx______ = true;
				__x__x___x____x____x__x(null, null);
			};
			______x___xxxx__x_xx__.__xxx___xxx__xx____x_xxx += delegate(_x____xx______xx__x___x<___xx_xxxx_xxxx___x_> linkTypeNode, bool isSelected)
			{
				// For link types, isSelected is not read: membership toggles on whether the id is
				// already in the list.
				Guid guid = linkTypeNode.___x____xxx_x__x_x____xx.Id;
				if (__x___xxxx__x__x___xx.Contains(guid))
				{
					__x___xxxx__x__x___xx.Remove(guid);
				}
				else
				{
					__x___xxxx__x__x___xx.Add(guid);
				}
				UpdateTypeLabel();
				__x_x_xxxx_xx_x_xx______ = true;
				__x__x___x____x____x__x(null, null);
			};
			Rectangle windowBounds = __xx__x___xxxx__xxx_x_xx._xx_x______xx_xxxx_x_x_(___xx__x__x__x___xx_xxxx);
			______x___xxxx__x_xx__.__xx__xxx__xx__xxxx___xx(windowBounds, ___xx__x__x__x___xx_xxxx.ParentWindow.Screen);
		}

		private void UpdateTypeLabel()
		{
			if (__x___xxxx__x__x___xx.Count == 0)
			{
				___xx__x__x__x___xx_xxxx.Label = __x____x____x___xxx__x_x.GetText(_xxx____x_____x_x____x("«dx`di\nj^U", "\u001Fe\tl"), 0, false);
				return;
			}
			string text = "";
			foreach (Guid guid in __x___xxxx__x__x___xx)
			{
				// Each id is looked up first as a thought and, failing that, as a link through
				// _xxxxxx__xxxx___x__x_xx(guid, true). If both are null, a fallback text stands in
				// for the name.
				IAttachmentSource attachmentSource = __xx__xxx______x___x_x__._xx_xxxx_xx__x__x_xx_xx_(guid).Thought;
				if (attachmentSource == null)
				{
					attachmentSource = __xx__xxx______x___x_x__._xxxxxx__xxxx___x__x_xx(guid, true).Link;
				}
				string name = ((attachmentSource == null) ? __x____x____x___xxx__x_x.GetText(_xxx____x_____x_x____x("\u0087£°´°\u0081Ã\u00A0\u0093l\u007Fvpkv_[K';$>;\u0016B&\u0014õñÿóù", "\u009E4\rã~Þ"), 0, false) : attachmentSource.___x__xx____xxxxx_xxxx);
				if (string.IsNullOrEmpty(text))
				{
					text += name;
				}
				else if ((double)text.Length < ___xx__x__x__x___xx_xxxx.Size.Width - 3.0)
				{
					text = text + _xxx____x_____x_x____x("ìç", "") + name;
				}
				else
				{
					text += _xxx____x_____x_x____x("\u000B\u0002\u001D", "5\u0007usDëË");
					break;
				}
			}
			// A text still longer than the width is cut to width minus 3 characters before a
			// suffix is added. For example, a width of 40 and 45 characters leaves the first 37
			// characters plus the suffix.
			if ((double)text.Length <= ___xx__x__x__x___xx_xxxx.Size.Width)
			{
				___xx__x__x__x___xx_xxxx.Label = text;
			}
			else
			{
				text = text.Remove((int)___xx__x__x__x___xx_xxxx.Size.Width - 3);
				___xx__x__x__x___xx_xxxx.Label = text + _xxx____x_____x_x____x("\u0095ìç", ",ä2xÂÞ\u000FG½\u009C×#6\u0005utÙW");
			}
		}

		private void OnTagButtonClicked(object sender, EventArgs e)
		{
			if (_xx____x__x_xx_x_xx____ != null && _xx____x__x_xx_x_xx____._xx___xxx_____x_xxx_xx_)
			{
				return;
			}
			// The tag popup receives both tag Guid lists, so it can show the current state of each
			// tag.
			_xx____x__x_xx_x_xx____ = new _xx____x___xx__xxx_____(this, ___xx_xx_____x_x, _x_x_xxx_xxx_x__x_x__x);
			((WindowFrame)_xx____x__x_xx_x_xx____).Shown += delegate
			{
				// Both lists keep only ____xxx__x_x__x____xxx__ or ids that still resolve to a
				// thought, before the caption is rebuilt.
				___xx_xx_____x_x = Enumerable.ToList(Enumerable.Where(___xx_xx_____x_x, (Guid id) => id == __xx_x__x_xxx__x________.____xxx__x_x__x____xxx__ || __xx__xxx______x___x_x__._xx_xxxx_xx__x__x_xx_xx_(id).Thought != null));
				_x_x_xxx_xxx_x__x_x__x = Enumerable.ToList(Enumerable.Where(_x_x_xxx_xxx_x__x_x__x, (Guid id) => id == __xx_x__x_xxx__x________.____xxx__x_x__x____xxx__ || __xx__xxx______x___x_x__._xx_xxxx_xx__x__x_xx_xx_(id).Thought != null));
				UpdateTagLabel();
			};
			_xx____x__x_xx_x_xx____._x__xx_x_xxx___x____xxxx += delegate(_x_x_xx__x_x____xxx_xxx tag, List<_x_x_xx__x_x____xxx_xxx> tags, bool applyNow)
			{
				// A tag without __xx_xxxxxx___xx_______ maps to ____xxx__x_x__x____xxx__, the same
				// id that the pruning on show keeps.
				Guid guid = ((tag.__xx_xxxxxx___xx_______ != null) ? tag.__xx_xxxxxx___xx_______.Id : __xx_x__x_xxx__x________.____xxx__x_x__x____xxx__);
				// The tag's state sets list membership: the first value puts the id only in the
				// first list, the second only in the second list, and the third in neither. Any
				// other state leaves both lists as they were.
				if (tag._x_x_x_x_x___x__x_xx__x == _x_x_xx__x_x____xxx_xxx.__xx_x_x_xx_x_x______._x_x_xx_x_xxxxxx_x__x_x)
				{
					___xx_xx_____x_x.Add(guid);
					_x_x_xxx_xxx_x__x_x__x.Remove(guid);
				}
				else if (tag._x_x_x_x_x___x__x_xx__x == _x_x_xx__x_x____xxx_xxx.__xx_x_x_xx_x_x______.___x_xxx____xx__x_xxx___)
				{
					___xx_xx_____x_x.Remove(guid);
					_x_x_xxx_xxx_x__x_x__x.Add(guid);
				}
				else if (tag._x_x_x_x_x___x__x_xx__x == _x_x_xx__x_x____xxx_xxx.__xx_x_x_xx_x_x______.________xx_xx___xxxxx_x)
				{
					___xx_xx_____x_x.Remove(guid);
					_x_x_xxx_xxx_x__x_x__x.Remove(guid);
				}
				// Every entry in tags with the same id is given the tag's state through
				// __xxx__x_x___x__x__xx___.
				foreach (_x_x_xx__x_x____xxx_xxx item in tags)
				{
					if (item.__xx_xxxxxx___xx_______ != null && item.__xx_xxxxxx___xx_______.Id == guid)
					{
						item.__xxx__x_x___x__x__xx___(tag._x_x_x_x_x___x__x_xx__x);
					}
				}
				UpdateTagLabel();
				__x_x_xxxx_xx_x_xx______ = true;
				// The call runs only when applyNow is true; otherwise only the flag set just above
				// records the change.
				if (applyNow)
				{
					__x__x___x____x____x__x(null, null);
				}
			};
			Rectangle windowBounds = __xx__x___xxxx__xxx_x_xx._xx_x______xx_xxxx_x_x_(_x_xx_xxxx_xx_xxx____x_);
			_xx____x__x_xx_x_xx____.__xx__xxx__xx__xxxx___xx(windowBounds, _x_xx_xxxx_xx_xxx____x_.ParentWindow.Screen);
		}

		private void UpdateTagLabel()
		{
			if (___xx_xx_____x_x.Count == 0 && _x_x_xxx_xxx_x__x_x__x.Count == 0)
			{
				_x_xx_xxxx_xx_xxx____x_.Label = __x____x____x___xxx__x_x.GetText(_xxx____x_____x_x____x("", "))f-p\u0089\u007F$R¼-"), 0, false);
				return;
			}
			string text = "";
			_xxxx_____xx____xxx thought;
			bool truncated = false;
			// Here the width check measures the rendered button. Setting WidthRequest to -1 drops
			// any fixed width, so GetPreferredSize reports the natural width of the current text.
			// The loop stops once that width exceeds _xxxx_____x_xxx__xxx_x_.
			foreach (Guid thoughtID in ___xx_xx_____x_x)
			{
				thought = __xx__xxx______x___x_x__._xx_xxxx_xx__x__x_xx_xx_(thoughtID).Thought;
				string keyLabel;
				if (thought != null)
				{
					keyLabel = thought.___x__xx____xxxxx_xxxx;
				}
				else
				{
					keyLabel = __x____x____x___xxx__x_x.GetText(_xxx____x_____x_x____x("", ""), 0, false);
				}
				if (string.IsNullOrEmpty(text))
				{
					text += keyLabel;
				}
				else
				{
					text = text + _xxx____x_____x_x____x("\u009B\u009E", "a\u009B^\\õÚÙ\u008E") + keyLabel;
				}
				_x_xx_xxxx_xx_xxx____x_.WidthRequest = -1.0;
				_x_xx_xxxx_xx_xxx____x_.Label = text;
				if (_x_xx_xxxx_xx_xxx____x_.Surface.GetPreferredSize().Width > (double)_xxxx_____x_xxx__xxx_x_)
				{
					truncated = true;
					break;
				}
			}
			// The second list is added only if the first did not overflow, and each of its names
			// gets an extra marker string in front.
			if (!truncated)
			{
				foreach (Guid thoughtID2 in _x_x_xxx_xxx_x__x_x__x)
				{
					thought = __xx__xxx______x___x_x__._xx_xxxx_xx__x__x_xx_xx_(thoughtID2).Thought;
					if (string.IsNullOrEmpty(text))
					{
						text = text + _xxx____x_____x_x____x("ê", "") + thought.___x__xx____xxxxx_xxxx;
					}
					else
					{
						text = text + _xxx____x_____x_x____x("ª\u00AD", "Lª»Ó/\u0084ØvîQ[Õ") + _xxx____x_____x_x____x("î", "") + thought.___x__xx____xxxxx_xxxx;
					}
					_x_xx_xxxx_xx_xxx____x_.WidthRequest = -1.0;
					_x_xx_xxxx_xx_xxx____x_.Label = text;
					if (_x_xx_xxxx_xx_xxx____x_.Surface.GetPreferredSize().Width > (double)_xxxx_____x_xxx__xxx_x_)
					{
						truncated = true;
						break;
					}
				}
			}
			// Only a text that overflowed goes through TruncateToWidth; otherwise the full text is
			// shown.
			if (truncated)
			{
				_x_xx_xxxx_xx_xxx____x_.Label = TruncateToWidth(text, (double)_xxxx_____x_xxx__xxx_x_);
			}
			else
			{
				_x_xx_xxxx_xx_xxx____x_.Label = text;
			}
		}

		/// <summary>
		/// Drops the last 3 characters, adds a suffix and measures the result on a separate new
		/// button, so the visible button is not touched. While the measured width exceeds maxWidth
		/// by overflow units, it cuts overflow / 10 + 1 more characters and measures again. For
		/// example, an overflow of 25 removes 3 characters, and an overflow of 4 removes 1.
		/// </summary>
		private string TruncateToWidth(string label, double maxWidth)
		{
			int length = label.Length - 3;
			string text = label.Substring(0, length) + _xxx____x_____x_x____x("¿¶±", "yË\u0007E");
			Button button = new _x____x__x_x__xxx____x_();
			button.Label = text;
			int overflow = (int)(button.Surface.GetPreferredSize().Width - maxWidth);
			while (overflow > 0)
			{
				length = length - overflow / 10 - 1;
				text = label.Substring(0, length) + _xxx____x_____x_x____x("", "\u001Bi<g~\u0006C<°wÙÆ¤\u0089R¨ð");
				button.Label = text;
				overflow = (int)(button.Surface.GetPreferredSize().Width - maxWidth);
			}
			return text;
		}

		/// <summary>
		/// Resets the filters: the type list, both tag lists and their captions, then the date
		/// range to MinValue with range type All.
		/// </summary>
		private void OnClearButtonClicked(object sender, EventArgs e)
		{
			__x___xxxx__x__x___xx.Clear();
			UpdateTypeLabel();
			___xx_xx_____x_x.Clear();
			_x_x_xxx_xxx_x__x_x__x.Clear();
			UpdateTagLabel();
			__xxx_xxx__xx_x_x_x__ = DateTime.MinValue;
			_x_x_xxx__xx___x_xx_____ = DateTime.MinValue;
			____x____xxxx_xxxx_x_xx = __xxx__xx____xxx_xxxx_.All;
			UpdateDateLabel();
			// Each text value is emptied together with its matching box, so field and box stay in
			// step.
			_xxx___xx_x_x_x_xxxxx__ = "";
			_xx__xx___xxxx___x__xx__.Text = "";
			____________xxxxxx_xx__ = "";
			_x_xxxxx__xx_x___x_xx_x_.Text = "";
			_xxxx___x__x________x__ = "";
			_xx____x_x__xx_____x__x_.Text = "";
			_x_x_x_x_xx_____xxxxx_x.Clear();
			_xxx_xxx_____xxx__x__x_ = 0;
			__x_x_x_xx__xxx___xx_x.__x____xxxxxxx__xxx__x_x(_xx__xx__xxxxx_xx_xx_x);
			_x_x_xxxx___xx_xxxxx___x = 0;
			_xx__xx_x_x__xxx___x____ = false;
			_xx_x_xxxx___xxxxx_xx = null;
			// Unlike the popup handlers, this one sets the flag to false before making the single
			// call.
			__x_x_xxxx_xx_x_xx______ = false;
			__x__x___x____x____x__x(null, null);
		}
	}
}
