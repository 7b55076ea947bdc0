/*
 * Links editor text to thought records and places pop-up windows next to the text they refer to.
 * The coordinate helper at the top turns a text position into a point in the view by folding the
 * vertical offset into columns, and the other methods use it to place a popup or dialog or to
 * report where a link sits. The chooser method resolves a thought id from a link and, when several
 * search results share the thought's name, opens a popup so the user picks one before the callback
 * runs. The relinking method feeds the chooser a callback that rewrites the link text. The linking
 * method opens a dialog whose event handler links a chosen or newly created thought, or writes the
 * dialog's other value into the text.
 */
using IIxlerioNotesEditor = Ixlerio.Notes.IIxlerioNotesEditor;
using Ixlerio;
using Ixlerio.__x___x_xx_x_x_xxxx_xxx_;
using Ixlerio.____x_x_xxxxxx___x_x;
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.____xx__x__x__x__x;
using WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_;
using WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___;
using WelreLio._x_x___x_xx_xx_xx______x;
using WelreLio._x_x___x_xx_xx_xx______x.___x__x_xxxx_x_xx____xxx;
using WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x;
using Xwt;

namespace WelreLio._xxxxxxxxxx____xx_xxxxxx
{
	public partial class _xxx_xxx_x_x_xx_x : VBox, IIxlerioNotesEditor
	{
		/// <summary>
		/// Uses the top or bottom edge of the position's bounds, shifted by the view's top and
		/// reduced by a field offset. Ignoring that offset, a view from 0 to 500 (height 500) and a
		/// y of 1200 take two passes of the loop, giving y 200 in column 2, and that column's left
		/// edge is added to x.
		/// </summary>
		private Point _x_x_xx__xxx_xx_xx____x_(___xx_____xxx___xxx position, bool atTop)
		{
			SKRect textBounds = __xxx____x_x_xxxx_xx._x__xxx_x__xx_xxxx__x___(position);
			Rectangle viewArea = __x_x_xx____x____xx_x_x.___xx_x__xxxx__x___x_xxx.__x___xxxxxx__xxxxx_(_x__x___x___x__x_x_x__);
			double y = (atTop ? textBounds.Top : textBounds.Bottom) + viewArea.Top - _x____x__xxx__xx_xxx__x_._x_x___x_x_x_x_x__xx__;
			List<SKRect> columns = __xxx____x_x_xxxx_xx._xx_x__x__xxx__xx__x_x__();
			int column = 0;
			// Each pass moves y up one view height and advances one column, so y ends at or above
			// the view's bottom.
			while (y > viewArea.Bottom) {
				y -= viewArea.Height;
				column++;
			}
			return new Point(textBounds.Left + viewArea.Left + columns[column].Left, y);
		}

		/// <summary>
		/// Hands a thought id to onChosen, either at once or after a popup choice. When the field
		/// tested here is null, the link is read from the editor at another field's position
		/// instead. If no thought record exists for the id, onChosen is never called.
		/// </summary>
		internal void __xx_xxx__x__xx__x_x____(Action<Guid> onChosen)
		{
			Guid thoughtId;
			___xx_____xxx___xxx position;
			if (_xx_xxx__xx_x_x_x_xxxx_ == null) {
				var wrapper = __xxx____x_x_xxxx_xx._x_xxxxx___x___xxxx___xx(_xxx_x____x__x_xx_x_x__x);
				thoughtId = (Guid)(object)wrapper.__xxxxx_xx__xxxx___xxx__;
				position = wrapper.__x____xxx_x_xxxx__x___x;
			} else {
				thoughtId = (Guid)(object)_xx_xxx__xx_x_x_x_xxxx_.__xxxxx_xx__xxxx___xxx__;
				position = _xx_xxx__xx_x_x_x_xxxx_.__x____xxx_x_xxxx__x___x;
			}

			var thought = ((_x_x___x_xx_xx_xx______x.__xxxxx_xxx__x_x_xxx_xxx)_x___xx___xxx_x_x____xx).___xx__x_xx___xxx___x_x_(thoughtId).Thought;
			const int defaultWidth = 250;
			if (thought != null) {
				// Asks for up to 100 results for the thought's name and reads Result, so the
				// caller blocks until the search task completes.
				var results = _x___xx___xxx_x_x____xx._xxx__x_xx_xx_______x___(thought.____xxxx____xx___x_xxx_x, 100, (_xx_xx__x_xx__xx_____xx)1, null, null).Result;
				// Only results whose search name equals the thought's name exactly count; with
				// zero or one such result the original id goes straight to onChosen.
				var sameName = results.Where(result => result._x_x____xxxx_xx___x_x.NameForSearch == thought.____xxxx____xx___x_xxx_x).ToList();
				if (sameName.Count > 1) {
					Rectangle rect;
					rect = default(Rectangle);
					rect.Location = _x_x_xx__xxx_xx_xx____x_(position, false);
					// Find returns the first match whose name length equals the greatest length
					// among the matches.
					var longestName = sameName.Find(result => result._xx_xx_x_xx_x_x__x_x__xx.Length == sameName.Max(other => other._xx_xx_x_xx_x_x__x_x__xx.Length))._xx_xx_x_xx_x_x__x_x__xx.Length;
					// Width starts at 250 and grows to the longest name length when that is
					// larger, capped at the other object's Width; a length of 300 with a cap of
					// 280 gives 280.
					rect.Width = defaultWidth;
					if (longestName > defaultWidth) {
						rect.Width = (longestName <= __x_xx____xxx_x__xx___x.__x__x_xx_xx______xx___x.Width ? longestName : __x_xx____xxx_x__xx___x.__x__x_xx_xx______xx___x.Width);
					}

					// The popup is kept in a field so the Disposed handler can clear it, and it is
					// placed below the link's text.
					_x____x_x_xx_x___x__x__x = new _x_x_______xx_x___x_x_x(this, this, false, rect, ParentWindow, _x___xx___xxx_x_x____xx, null, true);
					_x____x_x_xx_x___x__x__x._xx_xx_xx_xx_xx_x_xx_xx_(__x_xx____xxx_x__xx___x.__x__x_xx_xx______xx___x.Screen);
					var items = new List<_xxxx_x_xxxxx____xx____>();
					items.AddRange(__x_xx____xxx_x__xx___x._xxxxxx_xx_xxx__x_______._xxxx____xx_____xxxx___x._x___x_x__xx_xxx___(sameName, false));
					_x____x_x_xx_x___x__x__x.__x____xx__x______x_x_x(items);
					// Every pick stores the event's item in a field, but the callback runs and the
					// popup closes only when the item holds the expected type and the event's
					// count is above zero.
					_x____x_x_xx_x___x__x__x._xx__xxx_x_x_xx__xx_xxx += (sender, e) =>
					  {
						  _xxx_xxx__x_x_x_____xxx_ = e._x_x_x___xx_x_____x_xx_x;
						  if (e._x_x_x___xx_x_____x_xx_x.__x_xxx_xx__xx____xxxxxx is ___x______x_xx__x__x__ chosen && e.__xxxx__xx_x__xx__ > 0) {
							  var chosenId = chosen.Id;
							  onChosen(chosenId);
							  _x____x_x_xx_x___x__x__x.Dispose();
						  }
					  };
					_x____x_x_xx_x___x__x__x.Disposed += (sender, e) =>
					  {
						  _x____x_x_xx_x___x__x__x = null;
					  };
					// Returning here leaves onChosen to the popup handler, so nothing is called
					// unless the user makes a qualifying pick.
					return;

				}

				onChosen(thoughtId);
			}
		}

		/// <summary>
		/// Gives the view point at the top of the text that refers to thoughtId, or null when
		/// either flag is off or the id's string form is not found between the range bounds fetched
		/// below.
		/// </summary>
		internal Point? _______x_x___xx__xxxxx_(Guid thoughtId)
		{
			if (!__x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x____x___xx__xx__xx____ || !__x___x_xxx_xxx_x_xxxx._xx__x_x_x___x___x_xxx__) {
				return null;
			}

			___xx_____xxx___xxx start;
			___xx_____xxx___xxx end;
			_xx_xx___x__x_x_x_xxxx.__x___xxx_xx__xxx_x_x__x(_x_____xxx__xxx_xx_x, false, out start, out end);
			var found = _xx_xx___x__x_x_x_xxxx.__x_xxxxxx__xxx__xxx_xx_(thoughtId.ToString(), start, end);
			if (found == ___xx_____xxx___xxx.____x_xx___x__xx_x___x) {
				return null;
			}

			// LastIndexOf searches backwards from the match offset in the match's container text,
			// so the point moves to the marker before the id rather than the id itself.
			var index = _xx_xx___x__x_x_x_xxxx._x_x_xxxxx___x_____x__x(found.__xxx__xxxx_xx_xxxxx_x).LastIndexOf(_x___xx_x______x_x_xxx("+V%Ø¤", ""), found.__xx___xxxxxx___xx__xxx);
			if (index == -1) {
				// When no marker precedes the id, a message containing the id is passed on with
				// the number 2357 and the match position itself is used.
				_xx_x_x__x_xxx_x_xx_____._xxxx________x_x_xxxxxx_(_x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(_x___xx_x______x_x_xxx("®\u0088\u009A\u0090\u008FAo{mOU\0|R5+=1;5\u0008\u0018\u001EáýùøðãÃÁö¨¦¤", "·ù#%") + $"{thoughtId}"), 2357);

			} else {
				found = new ___xx_____xxx___xxx(found.__xxx__xxxx_xx_xxxxx_x, index);
			}

			return _x_x_xx__xxx_xx_xx____x_(found, true);
		}

		/// <summary>
		/// Re-links the link at the selection start to a thought picked through the chooser. With
		/// no link there, the field object is passed on only when it is non-null and its property
		/// equals the enum value 1.
		/// </summary>
		internal void _x_x_xx_xxx__xx_x_x_xx__()
		{
			var wrapper = __xxx____x_x_xxxx_xx._x_xxxxx___x___xxxx___xx(__xxx____x_x_xxxx_xx._x__xx__x_xxx_x__x____xx.__xxx_x_xxxxx_x__x___xx_);
			if (wrapper == null) {
				if (__x_x_xx_x_xxx_____xxx != null && __x_x_xx_x_xxx_____xxx._x__x_xx_x_____x__x___x == (_x_xx_x_x_x__x___x_xx__x)1) {
					_x__xx_xx__x_xx_x_xxxx__(__x_x_xx_x_xxx_____xxx);
				}
				return;
			}
			// When the check on the link's range fails, a message box with looked-up texts is
			// shown and nothing changes.
			if (!__xxx____x_x_xxxx_xx.____x______xx_x___xx_(wrapper.__x____xxx_x_xxxx__x___x, wrapper.__xx_xx__xx_x_xx_____xx_)) {
				string title = _x__x__x_xx_x__x_x.GetText(_x___xx_x______x_x_xxx("®\u0088\u009A\u0090\u008FAo{mOU\0|R5+=1;5\u0008\u0018\u001EáýùøðãÃÁö¨¦¤", "Sm\u001E\u0002cbo8g¨Î"), 0, false);
				string message = _x__x__x_xx_x__x_x.GetText(_x___xx_x______x_x_xxx("ÑÉÙÑÈ\u0087\u00AD¹£±\u0097Âº\u0094th|~zvI__\"<&93\"\u0004\05ééå", ""), 1, false);
				__x_x_xx____x____xx_x_x._xx__x_xxx__xx__xx___x.__x__xxxxxxx_xxx_xx_x_xx(title, message);
				return;
			}
			// The callback reads the plain text of the old range, computes a string from the
			// chosen thought, and replaces that range with the literal pieces around those two
			// values; the range is the one read before the popup opened.
			__xx_xxx__x__xx__x_x____(thoughtId => {
				var linkText = _xx_xx___x__x_x_x_xxxx._x_x__x__xxx_xx_x___xx__(wrapper.__x____xxx_x_xxxx__x___x, wrapper.__xx_xx__xx_x_xx_____xx_, false);
				var thought = ((_x_x___x_xx_xx_xx______x.__xxxxx_xxx__x_x_xxx_xxx)_x___xx___xxx_x_x____xx).___xx__x_xx___xxx___x_x_(thoughtId).Thought;
				var belleRen = _x_x_xx_xxxxx____x_xx_(thought);
				__xxx____x_x_xxxx_xx._____xx_xx_xxxx__xxxx(_x___xx_x______x_x_xxx("\u0098", "3LìW®ûÖÀÝ") + linkText + _x___xx_x______x_x_xxx("O1", "\u001D<#\u0095ú") + belleRen + _x___xx_x______x_x_xxx("V", ""), wrapper.__x____xxx_x_xxxx__x___x, wrapper.__xx_xx__xx_x_xx_____xx_, out _, false);
			} );
		}

		/// <summary>
		/// Returns at once unless the container of the selection start equals the field it is
		/// compared with.
		/// </summary>
		internal void _xxxx_xxx____xxx_x____xx()
		{
			if (_xx_xx___x__x_x_x_xxxx.___x__xxx____xxx__xx___x(__xxx____x_x_xxxx_xx._x__xx__x_xxx_x__x____xx.__xxx_x_xxxxx_x__x___xx_.__xxx__xxxx_xx_xxxxx_x) != __xxxx____x__xx__xxx__) {
				return;
			}
			string linkTarget, displayText;
			___xx_____xxx___xxx linkStart, linkEnd;
			bool isLink;
			__xxx____x_x_xxxx_xx._xxxxx___x__x__xx__xx_x(__xxx____x_x_xxxx_xx._x__xx__x_xxx_x__x____xx.__xxx_x_xxxxx_x__x___xx_, out displayText, out linkTarget, out linkStart, out linkEnd, out isLink);
			// A selection inside a link that already has a target goes to the other handler
			// instead of the dialog.
			if (linkTarget != null) {
				_xxx_xxxxx_x___xxxx_xxxx(__xxx____x_x_xxxx_xx._x__xx__x_xxx_x__x____xx.__xxx_x_xxxxx_x__x___xx_);
				return;
			}
			_xx_x_x__x_xxx_x_xxxx_xx existingWrapper = null;
			var wrapperEnabled = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x__x__x_xx_xxx_xxxx__xx;
			// For a non-empty selection with the option on, a link at the start is reused and its
			// range passed to the editor call; a link whose thought no longer exists counts as
			// absent. The & operator evaluates both operands.
			if (!__xxx____x_x_xxxx_xx._x__xx__x_xxx_x__x____xx.___xx__x_x____x_xxx__x_x & wrapperEnabled) {
				existingWrapper = __xxx____x_x_xxxx_xx._x_xxxxx___x___xxxx___xx(__xxx____x_x_xxxx_xx._x__xx__x_xxx_x__x____xx.__xxx_x_xxxxx_x__x___xx_);
				if (existingWrapper != null) {
					if (((_x_x___x_xx_xx_xx______x.__xxxxx_xxx__x_x_xxx_xxx)_x___xx___xxx_x_x____xx).___xx__x_xx___xxx___x_x_((Guid)(object)existingWrapper.__xxxxx_xx__xxxx___xxx__).Thought == null) {
						existingWrapper = null;
					} else {
						__xxx____x_x_xxxx_xx._xxxx___xxxxx____xx_x__x(existingWrapper.__x____xxx_x_xxxx__x___x, existingWrapper.__xx_xx__xx_x_xx_____xx_, false);
					}
				}
			}
			string selectedText = "";
			string plainText = "";
			ContainerBox selection = __xxx____x_x_xxxx_xx._x__xx__x_xxx_x__x____xx;
			var isEmptySelection = __xxx____x_x_xxxx_xx._x__xx__x_xxx_x__x____xx.___xx__x_x____x_xxx__x_x;
			if (!isEmptySelection & wrapperEnabled) {
				__xxx____x_x_xxxx_xx._xxx_x___x___x________x(true, true);
			}

			// These calls run before selectedText and plainText are read, so both reflect their
			// effect.
			__xxx____x_x_xxxx_xx.___xxx__xx__xx____xxx();
			selectedText = __xxx____x_x_xxxx_xx._xx__x_x_x___xxxxxx_xx.__xx__x_x_x_xx_xx_xx__x_(__xxx____x_x_xxxx_xx._x__xx__x_xxx_x__x____xx, false);
			plainText = _xx_xx___x__x_x_x_xxxx._x_x__x__xxx_xx_x___xx__(__xxx____x_x_xxxx_xx._x__xx__x_xxx_x__x____xx.__xxx_x_xxxxx_x__x___xx_, __xxx____x_x_xxxx_xx._x__xx__x_xxx_x__x____xx.___x____x_xx__xxx__xx__, false);
			// The same range check as in relinking ends the method with a message box before any
			// dialog is built.
			if (!__xxx____x_x_xxxx_xx.____x______xx_x___xx_(__xxx____x_x_xxxx_xx._x__xx__x_xxx_x__x____xx.__xxx_x_xxxxx_x__x___xx_, __xxx____x_x_xxxx_xx._x__xx__x_xxx_x__x____xx.___x____x_xx__xxx__xx__)) {
				string title = _x__x__x_xx_x__x_x.GetText(_x___xx_x______x_x_xxx("ãÛÏ§º\u0095³·\u0091\u0083\u0081ÔKgfvrLH`_--,\"4\u000B\u00054\u0016òËçû÷", "Ö\u0096=\u0003Ð°"), 0, false);
				string message = _x__x__x_xx_x__x_x.GetText(_x___xx_x______x_x_xxx("", "\u0088ø\u008FQ-x"), 1, false);
				__x_x_xx____x____xx_x_x._xx__x_xxx__xx__xx___x.__x__xxxxxxx_xxx_xx_x_xx(title, message);
				return;
			}
			var linkDialog = new ___xxxxxxxx_x_x_x__xxx(__x_xx____xxx_x__xx___x._xxxxxx_xx_xxx__x_______, true, true, true);
			linkDialog._xxxx_x____xxx__x_x____(_x_x_xx__xxx_xx_xx____x_(__xxx____x_x_xxxx_xx._x__xx__x_xxx_x__x____xx.__xxx_x_xxxxx_x__x___xx_, false));
			var isUrl = _x____xx____x_xxx_xx_x._xxxx_____xxxx_x_xx___xx(plainText);
			// Prefill order: the existing link's thought name wins, then non-empty selected text
			// that the isUrl check rejects. For an empty selection both branches make the same
			// follow-up call; otherwise the control call with the value 10 is made.
			if (existingWrapper != null) {
				var existingThought = ((_x_x___x_xx_xx_xx______x.__xxxxx_xxx__x_x_xxx_xxx)_x___xx___xxx_x_x____xx).___xx__x_xx___xxx___x_x_((Guid)(object)existingWrapper.__xxxxx_xx__xxxx___xxx__).Thought;
				linkDialog.___xx_x___x______xxx____._x__xx_xx_xxxx_xx_x__x = existingThought.____xxxx____xx___x_xxx_x;
				linkDialog.___xx_x___x______xxx____._xxx_x__xx_x__xx_x__x_x_();
			} else if (selectedText != "" && !isUrl) {
				linkDialog.___xx_x___x______xxx____._x__xx_xx_xxxx_xx_x__x = selectedText;
				if (isEmptySelection) {
					linkDialog.___xx_x___x______xxx____._xxx_x__xx_x__xx_x__x_x_();
				} else {
					linkDialog.___xx_x___x______xxx____.___xxx_xx___xxxx___x_x__.__xx_xxxxxx_____x__x__((Ixlerio.___xx_____xxxxxx_x_xx)10, false, true);
				}

			}
			linkDialog.__xx___xxxx___xx_xx__xx += (sender, args) =>
			{
				// Text is replaced only when the selection was non-empty and not recognised as a
				// URL, as captured when the dialog opened.
				bool replaceText = !isEmptySelection && !isUrl;
				// Exactly one chosen entry links that thought; otherwise a set dialog value
				// creates a thought, and only the first created thought is linked. If creation
				// yields none, the handler ends without changes.
				if (linkDialog._xx_x_x____xx_____x__x.Count == 1) {
					var chosenThought = ((_x_x___x_xx_xx_xx______x.__xxxxx_xxx__x_x_xxx_xxx)_x___xx___xxx_x_x____xx).___xx__x_xx___xxx___x_x_(linkDialog._xx_x_x____xx_____x__x[0]._x_x_x___x___xx_x__xxxx_).Thought;
					__x_xx_xxx_x_x_xx__x_x_x(chosenThought, replaceText);
					return;
				}
				if (linkDialog._xx_____xx__x__xxx_x_x != null) {
					_xxxxx____x_x__xxxxx_x_x created = ((_x_x___x_xx_xx_xx______x.__xxxxx_xxx__x_x_xxx_xxx)_x___xx___xxx_x_x____xx)._xx_xxx_xx_x_xx__xx_xx__(((_xx_xx__xxx____xxx__x)((_x_x___x_xx_xx_xx______x.__xxxxx_xxx__x_x_xxx_xxx)_x___xx___xxx_x_x____xx)._x_x_x_xx_xx__xx___x_x_).Id, ____x_x__x______________._x__xx__xx_x_x_xx__xxx_.___xx__x____x__xx__x(), linkDialog._xx_____xx__x__xxx_x_x, (_xxx_x_xx__x__xxx____x_)1, default(Guid?), __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x__x___xxx___x___x_xx__, false, __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.___xxx_xx__x_xxxx_x_);
					if (created.Thoughts.Count > 0) {
						__x_xx_xxx_x_x_xx__x_x_x(created.Thoughts[0], replaceText);
						return;
					}
				} else if (linkDialog._x__xxxxxx_x__xxx__x_ != null) {
					// This re-reads the selection's emptiness rather than the captured flag: an
					// empty selection gets new text built from plainText and the value, a
					// non-empty one passes the value to the editor call.
					if (__xxx____x_x_xxxx_xx._x__xx__x_xxx_x__x____xx.___xx__x_x____x_xxx__x_x) {
						__xxx____x_x_xxxx_xx._xxxx___xxxx__xx___xx___(_x___xx_x______x_x_xxx("ô", "di\u0092O\u0016TìÛ") + plainText + _x___xx_x______x_x_xxx("H4", "") + linkDialog._x__xxxxxx_x__xxx__x_ + _x___xx_x______x_x_xxx("\u008B", ""), out _, false);
						return;
					}
					__xxx____x_x_xxxx_xx.___xx___x_x_x_xxxx_xx___(linkDialog._x__xxxxxx_x__xxx__x_, false);
				}
			};
			// The dialog's other event hands the selection object read before the dialog was built
			// back to the editor, with true.
			linkDialog.____x_x___x__xxxx__xxx__ += (sender, args) =>
			{
				__xxx____x_x_xxxx_xx._xxxx__x_xx__x_x_xx_(selection, true);
			};

			linkDialog.Show();
		}
	}
}
