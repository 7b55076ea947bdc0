/*
 * Handles links in the notes editor that point to thoughts. It can open a dialog to edit the link
 * at a position, choose between several thoughts that share a link's name, find where a thought's
 * reference sits on screen, and rewrite the link at the current selection. Dialogs and popups are
 * placed by one helper that maps an editor rectangle into screen coordinates. The disambiguation
 * method takes a callback: it either calls it at once or waits until the user picks from a popup.
 * That popup is kept in a field that is cleared when the popup is disposed. All edits are written
 * back to the editor as text replacements at a position.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using SkiaSharp;
using Xwt;

namespace WelreLio.____xxxxx_x_xxx___x__x_
{
	public partial class _x____xxxxx__xxx____xxx : VBox, Ixlerio.Notes.IIxlerioNotesEditor
	{
		/// <summary>
		/// Opens a link-editing dialog just below the start of the link found at position, and
		/// rewrites that link under the same name when the dialog raises its event.
		/// </summary>
		internal void _xx_x_x_x_xxx__x_x_xxx__(Ixlerio._x__x__x_x_xx_x_xxxx___.__x_xx_x_xx___x__x____xx position)
		{
			__xx__xxxxx_x__xx___xxx_.__x____xxx_xxx__x_x_____(position, out string name, out string text, out Ixlerio._x__x__x_x_xx_x_xxxx___.__x_xx_x_xx___x__x____xx start, out Ixlerio._x__x__x_x_xx_x_xxxx___.__x_xx_x_xx___x__x____xx end, out bool isCopyId);
			// A null text means no link was found at position, so no dialog is shown.
			if (text != null)
			{
				string text2 = "";
				Guid brainId = default(Guid);
				Guid thoughtId = default(Guid);
				// Only text that begins with the prefix constant is parsed into brain and thought
				// ids; any other text is shown in the dialog unchanged.
				if (text.StartsWith(WelreLio.__xx__x__x_x__xxxxxx_x_x._____x_xx__x_xx_xxxxx___._xxxxx__x__xxx_x__x____, StringComparison.OrdinalIgnoreCase))
				{
					WelreLio.__xx__x__x_x__xxxxxx_x_x._____x_xx__x_xx_xxxxx___.____x_xxxxx__xxx___x__x(text, ref brainId, ref thoughtId);
					// An empty brain id or the current brain's id means the target is in this
					// brain, so it can be looked up locally; for another brain's id the raw text
					// is kept.
					if (brainId == Guid.Empty || brainId == __x_x_x_xxxx_____x____x_.___x___xxxx___xx_xx____)
					{
						WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._x_x___x__x__xxxxx___xxx nerve = __x_x_x_xxxx_____x____x_._x__xxx_x_x__x_xxxx_xx_(thoughtId);
						if (nerve._xxx__xx__x____x_x_())
						{
							text2 = nerve.Thought.__xxxx_xx_xxxx__xx__x_;
						}
					}
				}
				_xx_x_x___x_x__xxxx_xx__ dialog = new _xx_x_x___x_x__xxxx_xx__(_xx__x_xx_x_____x_x_xxx._xx____x__xxx__xx___xx_, true, true, true);
				dialog.___x__xx___x_______x_xxx(_x_____xxx___x_xx_x___x(start, false));
				// text2 stays empty unless the local lookup succeeded, so the dialog shows the
				// thought's name when the link was resolved and the raw link text otherwise.
				if (text2 != "")
				{
					dialog.___x_x__x_xx__x_x_x_xx_x.__xx__xx__x_x___xx_xxx_x = text2;
				}
				else
				{
					dialog.___x_x__x_xx__x_x_x_xx_x.__xx__xx__x_x___xx_xxx_x = text;
				}
				dialog.___x_x__x_xx__x_x_x_xx_x.___x_xx___xxxxxx_x_x__xx();
				// The replacement is chosen in this order: exactly one selected item; then the
				// dialog's non-null value, passed to a search whose first thought is used; then a
				// non-empty dialog string. If none of these apply and another dialog string is
				// empty, the link is replaced with null. With zero or several selections and none
				// of these values set, nothing is written.
				dialog.__x___xxxx__x_x______xx += delegate
				{
					if (dialog._xx___xx_____x_xxxxxx_xx.Count == 1)
					{
						WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._____xxxxx______xx_x___ thought = __x_x_x_xxxx_____x____x_._x__xxx_x_x__x_xxxx_xx_(dialog._xx___xx_____x_xxxxxx_xx[0]._xx_x_xx_xx_xx_____x_x__).Thought;
						string text6 = _xx__xx_xx___xx_x_____x_(thought);
						__xx__xxxxx_x__xx___xxx_.__xxx_xx__xx____x_xx__x_(position, name, text6);
					}
					else
					{
						if (dialog._xxxxx_x__xx__x_x_x_x__x != null)
						{
							WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_.___xx_____x__x___x_xxx_x results = __x_x_x_xxxx_____x____x_.__xxxxx__x__x_______xxx_(__x_x_x_xxxx_____x____x_._x_x_x_xx_xx_____xxx_xxx.Id, ____x__xxx__x_x__x__.__xxxxxx_x___x__xx_xxx._xxxxx___x__xxx_x_x_x_xx(), dialog._xxxxx_x__xx__x_x_x_x__x, WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx_xx_x__xx_x__xx_xx__x.Thought, null, ___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx._x___x__x_x_x__xxx_____, false, ___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx.___x___x______xx_x__x_x_);
							// A search that returns no thoughts leaves the link untouched.
							if (results.Thoughts.Count > 0)
							{
								string text10 = _xx__xx_xx___xx_x_____x_(results.Thoughts[0]);
								__xx__xxxxx_x__xx___xxx_.__xxx_xx__xx____x_xx__x_(position, name, text10);
							}
						}
						else if (!string.IsNullOrEmpty(dialog._xxxx_x_x_____xxx___xx))
						{
							__xx__xxxxx_x__xx___xxx_.__xxx_xx__xx____x_xx__x_(position, name, dialog._xxxx_x_x_____xxx___xx);
						}
						else if (string.IsNullOrEmpty(dialog.___x__xxx___x_x_xx_x_xxx))
						{
							__xx__xxxxx_x__xx___xxx_.__xxx_xx__xx____x_xx__x_(position, name, null);
						}
					}
				};
				dialog.Show();
			}
		}

		/// <summary>
		/// Converts the editor rectangle at position into a screen point. The point is taken at the
		/// bottom of the rectangle, or at its top when above is set, and a fixed offset is
		/// subtracted.
		/// </summary>
		private Point _x_____xxx___x_xx_x___x(Ixlerio._x__x__x_x_xx_x_xxxx___.__x_xx_x_xx___x__x____xx position, bool above)
		{
			SKRect rectangle = __xx__xxxxx_x__xx___xxx_.__x__xx_____x____xxxxxx(position);
			Rectangle rectangle2 = ___x__x___xxx__xxxx_____.WindowManager.__xxx_xxx_x_x_xxx_x_x(_xx__xx__xx_xxxx__x_xxx);
			double num = ((!above) ? rectangle.Bottom : rectangle.Top) + rectangle2.Top - _x___x_xx____x_x_xxx_x__.__x_x__xxxx_xx____xxx__;
			List<SKRect> list = __xx__xxxxx_x__xx___xxx_._x___x_xx______x___x__();
			int num2 = 0;
			// A coordinate below the widget's screen bottom is moved back by whole widget heights,
			// and the number of wraps selects which list rectangle supplies the horizontal offset.
			// Example: widget top 100, height 500, bottom 600, rectangle bottom 1200 and zero
			// offset give 1300, then 800, then 300, so list[2].Left is added.
			while (num > rectangle2.Bottom)
			{
				num -= rectangle2.Height;
				num2++;
			}
			return new Point(rectangle.Left + rectangle2.Left + list[num2].Left, num);
		}

		/// <summary>
		/// Works out which thought a link points to and passes its id to onSelected. The link comes
		/// from the stored field when it is set, and otherwise from the editor at the stored
		/// position.
		/// </summary>
		internal void _x________xx_x_xxx__x___(System.Action<Guid> onSelected)
		{
			Guid param;
			Ixlerio._x__x__x_x_xx_x_xxxx___.__x_xx_x_xx___x__x____xx param2;
			if (__x___x___xxx_xx____xx_ == null)
			{
				Ixlerio._xxxx_x___xxx_x__x_xx_xx._x_x__x_x__xx__x_x___x_x param3 = __xx__xxxxx_x__xx___xxx_.____x_____x___x_xxxx_xxx(__xx____x____x_x_xx);
				param = (Guid)param3.__xxx____x_x____x__x__x_;
				param2 = param3._x__x_____xxx_xx_xx_xx_x;
			}
			else
			{
				param = (Guid)__x___x___xxx_xx____xx_.__xxx____x_x____x__x__x_;
				param2 = __x___x___xxx_xx____xx_._x__x_____xxx_xx_xx_xx_x;
			}
			WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._____xxxxx______xx_x___ thought = __x_x_x_xxxx_____x____x_._x__xxx_x_x__x_xxxx_xx_(param).Thought;
			int num = 250;
			// When the thought is not found, onSelected is never called.
			if (thought != null)
			{
				// Fetches up to 100 incoming links for the thought's name, waiting synchronously
				// on the task. Only links whose search name exactly equals that name are kept.
				List<WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx___x_xxxx_x_x__xx_x> list = __x_x_x_xxxx_____x____x_._x_xxxxxx____xxx__x_x_x(thought.__xxxx_xx_xxxx__xx__x_, 100, WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.___x__x_x_____x____x__xx.In, null, null).Result;
				List<WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx___x_xxxx_x_x__xx_x> matches = list.Where(backlink => backlink._xxx__xx_x__xxx__xx__xxx.NameForSearch == thought.__xxxx_xx_xxxx__xx__x_).ToList();
				// Only two or more same-named matches need a choice; with zero or one match,
				// onSelected gets the link's own id.
				if (matches.Count > 1)
				{
					Rectangle bounds;
					bounds = default(Rectangle);
					bounds.Location = _x_____xxx___x_xx_x___x(param2, false);
					// width is the largest string length among the matches, used directly as the
					// popup width. Below 250 the popup stays 250 wide; above 250 the width is
					// capped at the screen width. Example: lengths 120 and 300 give 300, which is
					// kept if the screen is wider.
					int width = matches.Find(backlink => backlink.__xxx__xxxx_xx_xxx__x.Length == matches.Max(other => other.__xxx__xxxx_xx_xxx__x.Length)).__xxx__xxxx_xx_xxx__x.Length;
					bounds.Width = num;
					if (width > num)
					{
						bounds.Width = ((width <= _xx__x_xx_x_____x_x_xxx._xxx_x_____x_x_xxx_xxx__.Width) ? width : _xx__x_xx_x_____x_x_xxx._xxx_x_____x_x_xxx_xxx__.Width);
					}
					_x_x_x__xxxxx_x_xxx_x___ = new __xxx__x_xx_x__x__x__xx(this, this, false, bounds, ParentWindow, __x_x_x_xxxx_____x____x_, null, true);
					_x_x_x__xxxxx_x_xxx_x___._xx_xxx_xx__x_xxxxxxx_x(_xx__x_xx_x_____x_x_xxx._xxx_x_____x_x_xxx_xxx__.Screen);
					List<_x__x__xx_xx_x__xxxx_x_x> list2 = new List<_x__x__xx_xx_x__xxxx_x_x>();
					list2.AddRange(_xx__x_xx_x_____x_x_xxx._xx____x__xxx__xx___xx_._x_xxxx___xx_x_x_xxx_xx.__x__x_x___xx_xx__xxxxxx(matches, false));
					_x_x_x__xxxxx_x_xxx_x___._x_x___x_x_x___xxx__xx__(list2);
					_x_x_x__xxxxx_x_xxx_x___._x_xx__xxxxx_xx___x__xx += delegate(object sender, _xx__x_x__xxx_xxx___x__ e)
					{
						// The chosen item is always recorded. onSelected fires and the popup is
						// disposed only for a thought item with a positive count; any other choice
						// leaves the popup open.
						_x_____x___xx____xx___x_ = e._x___x______xxxxx_xx____;
						if (e._x___x______xxxxx_xx____._x__x_____xx___x__x____x is WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._____xxxxx______xx_x___ && e.___xxxx_xx_xx____x_xx_xx > 0)
						{
							Guid guid = ((WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._____xxxxx______xx_x___)e._x___x______xxxxx_xx____._x__x_____xx___x__x____x).Id;
							onSelected(guid);
							((Component)_x_x_x__xxxxx_x_xxx_x___).Dispose();
						}
					};
					((Component)_x_x_x__xxxxx_x_xxx_x___).Disposed += delegate
					{
						// Clearing the field on dispose means the field is non-null only while a
						// popup exists.
						_x_x_x__xxxxx_x_xxx_x___ = null;
					};
				}
				else
				{
					onSelected(param);
				}
			}
		}

		/// <summary>
		/// Returns the screen point just above where thoughtId is referenced in the text. Returns
		/// null when either flag is off or the id is not found in the searched range.
		/// </summary>
		internal Point? ______xxx_xxx_____x__xx(Guid thoughtId)
		{
			if (!___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx._x_x____x_x_x__xxx_xxxx_ || !_x______x_______x_xxx_x_._________xxx_x_x__x____x)
			{
				return null;
			}
			Ixlerio._x__x__x_x_xx_x_xxxx___.__x_xx_x_xx___x__x____xx start;
			Ixlerio._x__x__x_x_xx_x_xxxx___.__x_xx_x_xx___x__x____xx end;
			_x_x______xx_x_xxx__xxx.___x__xx_x___x_xxxxx____(_x____x_______xx___xx__x, false, out start, out end);
			Ixlerio._x__x__x_x_xx_x_xxxx___.__x_xx_x_xx___x__x____xx position = _x_x______xx_x_xxx__xxx.___x_xx_xx_x_xxxxx__x__x(thoughtId.ToString(), start, end);
			if (position == Ixlerio._x__x__x_x_xx_x_xxxx___.__x_xx_x_xx___x__x____xx._x__xxx____x___x___xxx_x)
			{
				return null;
			}
			// Searches backward from the found offset, in the text for the position's first
			// coordinate, for a marker string so the point lands on the marker rather than on the
			// id. If no marker is found, a message with the id is logged and the id's own position
			// is used.
			int num = _x_x______xx_x_xxx__xxx._xx_xxx__x_xx_x_x___x_(position.____xx_x_x_x_x__x_xxx___).LastIndexOf(_xx_xx__x_______xxxx_("þ\u008Dèçé", "\u0084£P-\u0092?"), position._xxxxx_x___x____x____xxx);
			if (num == -1)
			{
				__x_x_x_x_x__x__x___x__x.__xx_xx_xxxxxx_x_____xxx(WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_xxxx__x_xxx__x______.FormatMessage(_xx_xx__x_______xxxx_("lYH(/r7\u000F\u0013N\u0016\u0013îúýýëÃ\u008DÒÒ¬\u00AD¹¹¹Å\u009F\u0087\u009Bp}0{qFMGS.&o9;D\n\u0006\ráäæøùÍÞ\u0091", "ÕÉÃËÍö¼") + thoughtId.ToString()));
			}
			else
			{
				position = new Ixlerio._x__x__x_x_xx_x_xxxx___.__x_xx_x_xx___x__x____xx(position.____xx_x_x_x_x__x_xxx___, num);
			}
			return _x_____xxx___x_xx_x___x(position, true);
		}

		/// <summary>
		/// Acts on the link at the editor's selection position. When there is no link there, a
		/// stored object of kind Link is passed to another method instead.
		/// </summary>
		internal void __x___xx__xx_xxx_x_x__x_()
		{
			Ixlerio._xxxx_x___xxx_x__x_xx_xx._x_x__x_x__xx__x_x___x_x link = __xx__xxxxx_x__xx___xxx_.____x_____x___x_xxxx_xxx(__xx__xxxxx_x__xx___xxx_._x_x__x___xx___xxx___xx_._____xx_xxxxx__x_xxx);
			if (link == null)
			{
				if (__x__x__xx__x____xx != null && __x__x__xx__x____xx._x_x__xx_xxx__x__x_x__ == WelreLio._______x____xxxxx_x_xxxx.___x___x_x___x__xxxxxxx._x__x_xxx_x__x__x_xx_xx_.Link)
				{
					___x_xx_____x_x__xx___xx(__x__x__xx__x____xx);
				}
				return;
			}
			// If the editor's check on the link's two bounds fails, a localized message box is
			// shown and the link is not rewritten.
			if (!__xx__xxxxx_x__xx___xxx_.__xxxx_x_xxx_x_x_x_x__(link._x__x_____xxx_xx_xx_xx_x, link._x______x___x_xx_xx___x))
			{
				string message = WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(_xx_xx__x_______xxxx_("=\u0015õíüÓùÍßÝËî\u008E\u00A0£½\u008F\u0083\u0095«ekkvhJE_~P4\u0001=5\t", "Áߥ©"), 0, false);
				string title = WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(_xx_xx__x_______xxxx_("Æàâø×îÖÐ´¨¼û\u0095\u008D\u009C\u0090\u0094ic]ppFIEQP(\u000B;).\0\u001E\u001C", "º©¦Ê"), 1, false);
				___x__x___xxx__xxxx_____._x__x____x_xxx__x__x_xxx.___x_xx_x______xxx__xxx_(message, title);
				return;
			}
			// After a thought is chosen, the text between the link's bounds is read. The whole
			// range is then replaced by that text joined with fixed strings from the string helper
			// and the chosen thought's formatted text.
			_x________xx_x_xxx__x___(delegate(Guid thoughtId)
			{
				string str = _x_x______xx_x_xxx__xxx.__x_xx_xxxx_x_xxxxx_____(link._x__x_____xxx_xx_xx_xx_x, link._x______x___x_xx_xx___x, false);
				WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._____xxxxx______xx_x___ thought = __x_x_x_xxxx_____x____x_._x__xxx_x_x__x_xxxx_xx_(thoughtId).Thought;
				string text = _xx__xx_xx___xx_x_____x_(thought);
				__xx__xxxxx_x__xx___xxx_.__xxxxxxxx___x_xxxxx_x_(_xx_xx__x_______xxxx_("Î", "\u0015zI¼3µ\u001B@") + str + _xx_xx__x_______xxxx_("\u000Bu", "\u000CpÃ\u0016\rú") + text + _xx_xx__x_______xxxx_("´", ""), link._x__x_____xxx_xx_xx_xx_x, link._x______x___x_xx_xx___x, out var _, false);
			});
		}
	}
}
