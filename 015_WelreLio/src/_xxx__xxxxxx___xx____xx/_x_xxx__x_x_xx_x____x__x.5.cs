/*
 * Lets the user turn text in the editor into links to thoughts and edit those links. One method
 * edits the link at a position through a dialog. Another picks a thought, using a popup when
 * several thoughts share its exact name, and hands the thought's id to a callback. The selection
 * method uses that callback to wrap the selected text with the thought's URL. Dialogs and popups
 * are placed through GetPointForTextBox, which maps an editor position to a screen point.
 */
using IIxlerioNotesEditor = Ixlerio.Notes.IIxlerioNotesEditor;
using System;
using System.Collections.Generic;
using System.Linq;

using Xwt;
using SkiaSharp;

using Ixlerio;
using Ixlerio._xxx__x_x__x_xxxx_xxxx;
using Ixlerio.__xxxxxx_x_xx_x___x_xxx;
using WelreLio._xxxx__xxx_x___x__xx_xx;
using WelreLio._xxxx__xxx_x___x__xx_xx.__x__x___x____xxxxxxx__;
using WelreLio._x_xxx__xx_xxx___;
using WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_;
using WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_;

namespace WelreLio._xxx__xxxxxx___xx____xx
{
	public partial class _x_xxx__x_x_xx_x____x__x : Xwt.VBox, IIxlerioNotesEditor
	{
		internal void ___xxx__xxx_x_x___xxx_(__xx_x____xxxxxx_xx___x_ position)
		{
			// Reads the link at position; a null path means there is no link there, so no dialog
			// opens.
			_xxx___x_x____x____x_xx_.___x___xx___xx_xxx____xx(position, out var title, out var path, out var icon_position, out var end_position, out var encrypted);

			if (path == null) return;

			var link = "";
			// For paths with this prefix, the dialog shows the thought's name instead of the raw
			// path. This only happens when the path names no brain (Guid.Empty) or the current one
			// and the lookup succeeds; otherwise link stays empty and the raw path is shown.
			if (path.StartsWith(_xx__xx_xxx__x__xxx__xx.__xxxxx_xx__x_xx__x_xxxx, StringComparison.OrdinalIgnoreCase))
			{
				_xx__xx_xxx__x__xxx__xx.____xx__xx___x___x_xxxxx(path, out var brain_guid, out var thought_guid);
				if (brain_guid == Guid.Empty || brain_guid == _x__x___xxx__x__x____x_.__xx_xxxx__xxxx_x__xxx_) // only allow links within the same brain
				{
					var thought_in_brain = _x__x___xxx__x__x____x_.____x_x_xxxxxx____xx_(thought_guid);
					if (thought_in_brain.Succeeded()) link = thought_in_brain.Thought._xxx___x_x___x__x_xxxx_x;
				}
			}

			var dialog = new __x_xx_x____xx_____x_xxx(______x_xxx____xx__xx_xx._x_xx_x_xx_x_xxxx_x___x_, true, true, true);
			// Opens just below the link icon, since above is false.
			dialog.__x__xx______x_x_xxx_xx(GetPointForTextBox(icon_position, false));
			if (link != "")
				dialog.__x_x__xxx_xxx___x_x___x.____xx_xx_xx_xx_x_xx__ = link;
			else
				dialog.__x_x__xxx_xxx___x_x___x.____xx_xx_xx_xx_x_xx__ = path;
			dialog.__x_x__xxx_xxx___x_x___x.___x__xx__xxx_x_x_xxx__x();

			// Subscribed before Show so the handler is in place when the dialog finishes. Branches
			// are tried in order: exactly one selected thought, then a search for the entered term
			// taking only the first hit, then a typed link, and finally an empty entry, which
			// clears the URL by passing null. A search with no hits leaves the link unchanged.
			dialog._xxx_x__x_xxxxx______x += (sender, args) =>
			{
				if (dialog._x__xxxxxxx___x__x____x.Count == 1) // if exactly selected 1 thought
				{
					var thought = _x__x___xxx__x__x____x_.____x_x_xxxxxx____xx_(dialog._x__xxxxxxx___x__x____x[0]._____xx__xxx_xxx_____xx_).Thought;
					var url = __xx_x_xxxxxxx_x_xxx_x(thought);
					_xxx___x_x____x____x_xx_.____xxx_xx_x___xx__xx_x(position, title, url);
				}
				else if (dialog._x__x_x_______xx_x__xxx_ != null) // search for one
				{
					var result = _x__x___xxx__x__x____x_._xxx_x____x___xx____xx__(((EntityBase)_x__x___xxx__x__x____x_._x__x_xxxx_xx___x_xxx_xx).Id, _x____x__xx_xx__xxxxxx_.___x_x___xxx___xx_x_.__xxx__xxx_x_xxxxxxxxxx(), dialog._x__x_x_______xx_x__xxx_, __x_xx_____x___xx_x____x.Thoughts, null, __x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___.__xx_x_x__x__xx___x___x_, false, __x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___._xx___x__xx_x__x_xxx_xx);
					if (result.Thoughts.Count > 0)
					{
						var url = __xx_x_xxxxxxx_x_xxx_x(result.Thoughts[0]);
						_xxx___x_x____x____x_xx_.____xxx_xx_x___xx__xx_x(position, title, url);
					}
				}
				else if (!string.IsNullOrEmpty(dialog.__x__xx_xx_xx_xxx_xx))
				{
					_xxx___x_x____x____x_xx_.____xxx_xx_x___xx__xx_x(position, title, dialog.__x__xx_xx_xx_xxx_xx);
				}
				else if (string.IsNullOrEmpty(dialog.______xxxxx__xx_x__x_x_x)) // user deleted in text entry all links and never opened dialog, back to to filenames
					_xxx___x_x____x____x_xx_.____xxx_xx_x___xx__xx_x(position, title, null);
			};

			dialog.Show();
		}

		/// <summary>
		/// Adds the window origin to the position's bounds and shifts y up by a fixed offset. While
		/// y lies below the window bottom, it is folded back by whole window heights, and the fold
		/// count h picks the x_list entry that supplies the horizontal offset. For example, with
		/// window top 100 and height 500, y 1300 becomes 800 and then 300 with h = 2, so x_list
		/// needs at least three entries.
		/// </summary>
		private Point GetPointForTextBox(__xx_x____xxxxxx_xx___x_ position, bool above)
		{
			var pulse_bounds = _xxx___x_x____x____x_xx_._x_______xxx_xxxx_xx_x_(position); // screen coordinates
			var window_bounds = __x__x_xx__x_x_xx___x_x.Platform._xx____x__x_x___x___xx__(_xxxxx__x_x_x__x_xxxx_x_); // screen coordinates

			var y = (above ? pulse_bounds.Top : pulse_bounds.Bottom) + window_bounds.Top - ______xx_x__x_xx_xxxxx._xx__x_x_xx_x_xxxxxx_x;

			var x_list = _xxx___x_x____x____x_xx_._xx_xx__xxxx__xx_x___xx_();
			int h = 0;
			while (y > window_bounds.Bottom)
			{
				y -= window_bounds.Height;
				h++;
			}

			return new Point(pulse_bounds.Left + window_bounds.Left + x_list[h].Left, y);
		}

		/// <summary>
		/// Takes the guid and position from the first field when it is set, otherwise from the
		/// wrapper at the other field's location. If more than one search result matches the
		/// thought's exact name, a popup lists them and the callback runs only after a pick. With
		/// one or no match the callback gets this guid at once. If no thought is found, the
		/// callback is never called.
		/// </summary>
		internal void __xx__x___x_xxxxxxxx_x__(Action<Guid> onThoughtChosen)
		{
			Guid guid;
			__xx_x____xxxxxx_xx___x_ position;
			if (___xx_x_x_x_x_xx_x______ == null)
			{
				var wrapper = _xxx___x_x____x____x_xx_.___xx_x_xxx___x_xx_x_(____xx__x_x_____x__xx__x);
				guid = (Guid)(object)wrapper._x_xx_xxxx__xxx_x_xx__x_;
				position = wrapper.___xx___xxxxx_x____xx_x_;
			}
			else
			{
				guid = (Guid)(object)___xx_x_x_x_x_xx_x______._x_xx_xxxx__xxx_x_xx__x_;
				position = ___xx_x_x_x_x_xx_x______.___xx___xxxxx_x____xx_x_;
			}
			var KGuid = guid;

			var thought = _x__x___xxx__x__x____x_.____x_x_xxxxxx____xx_(KGuid).Thought;

			int width = 250;

			if (thought != null)
			{
				var r = _x__x___xxx__x__x____x_._xxxx___x_xxxx_x_xx__xx_(thought._xxx___x_x___x__x_xxxx_x, 100, ____x_xxx_x_x_x____xxx__.ExactName, null, null).Result;

				var _toTextBoxWithSameNameAsIcon = r.Where(item => { return item._xxxx_xx_x___x_x_x_x__.NameForSearch == thought._xxx___x_x___x__x_xxxx_x; }).ToList();
				if (_toTextBoxWithSameNameAsIcon.Count > 1)
				{
					var rect = new Rectangle
					{
						Location = GetPointForTextBox(position, false)
					};

					// The width starts at 250 and grows to the longest match's name length, capped
					// at the screen width.
					var max_length = _toTextBoxWithSameNameAsIcon.Find(item => item.____xx_____x_x___x_xxx__.Length == _toTextBoxWithSameNameAsIcon.Max(other => other.____xx_____x_x___x_xxx__.Length)).____xx_____x_x___x_xxx__.Length;
					rect.Width = width;
					if (max_length > width)
						rect.Width = max_length <= ______x_xxx____xx__xx_xx.___x__xx________xxx_xxx_.Width ? max_length : ______x_xxx____xx__xx_xx.___x__xx________xxx_xxx_.Width;

					_x__xx__x_x__x__xxxx_x__ = new __xx___xxx___xxx___(this, this, false, rect, ParentWindow, _x__x___xxx__x__x____x_, null, true);
					_x__xx__x_x__x__xxxx_x__.__x_xx____x_x__xxxx__xx(______x_xxx____xx__xx_xx.___x__xx________xxx_xxx_.Screen);

					var choices = new List<_xxxx______x__xx___xxxxx>();
					choices.AddRange(______x_xxx____xx__xx_xx._x_xx_x_xx_x_xxxx_x___x_.___xx__xx___x__x__xxxx__._xx____xx__x_xxx_x_x____(_toTextBoxWithSameNameAsIcon, false));
					_x__xx__x_x__x__xxxx_x__.__xx__x_____x__x_xxx_x(choices);

					// A pick counts only when the item holds a thought of this type and the count
					// is above zero. Disposing the popup then triggers the Disposed handler, which
					// clears the field.
					_x__xx__x_x__x__xxxx_x__._xx_____x____x_x_xxx__xx += (sender, e) =>
					{
						___xxx__x__xx_xx_xx_____ = e.__xxxxx_xxxx__x_xx;

						if (e.__xxxxx_xxxx__x_xx.___x_xxx_xx_x_xx___xxxx is ___xxxxx_x_xx___xx__xx_ sub_thought && e.____xx__xxx_xxx__xx__xx_ > 0)
						{
							var sub_thought_guid = ((EntityBase)sub_thought).Id;
							onThoughtChosen.Invoke(sub_thought_guid);
							_x__xx__x_x__x__xxxx_x__.Dispose();
						}
					};

					_x__xx__x_x__x__xxxx_x__.Disposed += (sender, e) =>
					{
						_x__xx__x_x__x__xxxx_x__ = null;
					};
				}
				else
					onThoughtChosen.Invoke(KGuid);
			}
		}

		/// <summary>
		/// Returns null when either flag is off or the guid text is not found between start and
		/// end.
		/// </summary>
		internal Point? __x_x__x_x_x_xxxx__xx__(Guid thoughtGuid)
		{
			if (!__x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___.__x_xxxxx_x_x_x_____x || !___x_xxxxxxxx_xx_x___x_._x_x__x___xx___x_xx___x)
				return null;

			_xxx__xxx____xx__xxxxxxx._xx_x_xxx__x_x_x_xx____(__x_xxxxxxxx__xx__xxx_xx, false, out var start, out var end);
			var position = _xxx__xxx____xx__xxxxxxx.__x__x__xxx_xx__xxx__x__(thoughtGuid.ToString(), start, end);
			if (position == __xx_x____xxxxxx_xx___x_.__xx__x___xxx_x_x__x)
				return null;

			// Moves back to the last marker before the guid's column on the same line. If there is
			// no marker, a message with code 2357 is logged and the guid's own position is kept.
			// The point is placed above the text.
			int index = _xxx__xxx____xx__xxxxxxx.____x_xx_x____xxx__xxxx_(position.__xx__xxx___x__x_x_____).LastIndexOf(_x___x_x_xx_____xx__xx_("%¤×Î²", ""), position._xx___x__x___x__x_x_____);
			if (index == -1)
				___xxxx__xx_x___x__x_x._x____xxx__xx_xxxx_x(__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(_x___x_x_xx_____xx__xx_("", "`\u0099·,í§ªp¤3a") + $"{thoughtGuid}"), 2357);
			else
				position = new __xx_x____xxxxxx_xx___x_(position.__xx__xxx___x__x_x_____, index);

			return GetPointForTextBox(position, true);
		}

		internal void __xxxx__xx__xx_xx_xx_()
		{
			var selection = _xxx___x_x____x____x_xx_.___xx_x_xxx___x_xx_x_(_xxx___x_x____x____x_xx_.___x_xxxx__xx_xx_xxx_x._xx_x_x_xx_xx_x___xx_);
			// With no selection, a field item whose state is Selected is handed to the handler
			// instead, and nothing is linked.
			if (selection == null)
			{
				if (_x__x_x__x_xxxx_x__xx__x != null && _x__x_x__x_xxxx_x__xx__x._xxx__xxx_x_x_xx_xx__xx == __xx_xx_xxx_xxxx_xxxx_.Selected)
					____x_xx____xx_x_x_x_xx_(_x__x_x__x_xxxx_x__xx__x);
				return;
			}

			// Selections that this check refuses are reported to the user in a message box, and
			// nothing is linked.
			if (!_xxx___x_x____x____x_xx_._xx__x___xxxx___xx_xx__(selection.___xx___xxxxx_x____xx_x_, selection._x__xx__x_x_x__x_x__x_x))
			{
				var caption = _xx___x_xx__x__xx_xxxxx_.GetText(_x___x_x_xx_____xx__xx_("", "p(\td¿Øóx"), 0, false);
				var message = _xx___x_xx__x__xx_xxxxx_.GetText(_x___x_x_xx_____xx__xx_("ZtVLCrZ,8<(O!\u0001\0\u001CèâöÊÅËËÖÈª¥¿\u009E°\u0094¡\u009D\u0095h", ""), 1, false);
				__x__x_xx__x_x_xx___x_x._x__x______x__x__xxxx__._x_x_x_xx_x__xxxxxxxx_xx(caption, message);
				return;
			}

			// The replacement runs inside the callback, so when a popup appears it waits for the
			// user's pick but still uses the selection captured here.
			__xx__x___x_xxxxxxxx_x__(thought_guid =>
			{
				var text = _xxx__xxx____xx__xxxxxxx.__xxxx_xxx___x____xx_x(selection.___xx___xxxxx_x____xx_x_, selection._x__xx__x_x_x__x_x__x_x, false);
				var thought = _x__x___xxx__x__x____x_.____x_x_xxxxxx____xx_(thought_guid).Thought;
				var url = __xx_x_xxxxxxx_x_xxx_x(thought);
				// Joins the selected text and the thought URL with fixed pieces and writes the
				// result over the selected range.
				_xxx___x_x____x____x_xx_.___x_xxx____xxx_xx_xxxxx(_x___x_x_xx_____xx__xx_("¾", "") + text + _x___x_x_xx_____xx__xx_("®Ò", "\u001AN¥ål\rD\n") + url + _x___x_x_xx_____xx__xx_("Á", "¢¢×ËFÒàÉ\u001B"), selection.___xx___xxxxx_x____xx_x_, selection._x__xx__x_x_x__x_x__x_x, out var replaced, false);
			});
		}
	}
}
