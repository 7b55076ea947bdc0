/*
 * Lets the user create and edit thought links inside the notes text. A link under the cursor is
 * read from the notes editor and shown in a dialog placed near it. The dialog's outcome is written
 * back into that same link. A thought is resolved by name search, and a popup opens when more than
 * one thought has exactly that name. The chooser, the link-insertion command and the
 * screen-position helper all go through the shared point helper. The popup is held in a field
 * until it is disposed.
 */
using IIxlerioNotesEditor = Ixlerio.Notes.IIxlerioNotesEditor;
using Ixlerio.___xxx________xx_xxx___;
using Ixlerio._x_xx___x_xxx_x_x___xxx_;
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;

namespace WelreLio._x_xx_xxxxxxx__xxxx__x__
{
	/// <summary>
	/// Adds a user interface for adding and editing notes.
	/// </summary>
	public partial class __xx_xxx_____xx___xxxxxx: VBox, IIxlerioNotesEditor
	{
		/// <summary>
		/// Opens a dialog for editing the link at the given position in the notes.
		/// </summary>
		internal void __x_xx_x___x_xx_xx___x__(_xx_x_____xxxx_x_____xx_ position)
		{
			_xx_x_x_xx____xxx_x____._x__x_xxx_x__xxx__xxx_x(position, out string name, out string link, out _xx_x_____xxxx_x_____xx_ linkPosition, out _, out _);
			// A null link means the position is not inside a link, so there is nothing to edit.
			if (link == null)
			{
				return;
			}
			string notep = "";
			Guid brainId = default, thoughtId = default;
			// Only links with this prefix carry thought ids. For any other link, notep stays empty
			// and the dialog shows the raw link text.
			if (link.StartsWith(_xx__xx___xxxx_x___x____._x_xx_x__x_xxx_x__x_xx._______x__x__x__xx__xxx_, StringComparison.OrdinalIgnoreCase))
			{
				_xx__xx___xxxx_x___x____._x_xx_x__x_xxx_x__x_xx._x_x__xxxx_x_x_x_x_x____(link, ref brainId, ref thoughtId);
				// The thought's name is looked up only when the link has no brain id or names the
				// current one, so links into another brain show their raw text.
				if (brainId == Guid.Empty || brainId == _xxx__xxxx___x___x_x__.__x_xx__x_x_xxxxxxx_xxx_)
				{
					var owner = _xxx__xxxx___x___x_x__._x_x_xxx_xxxx__xxxxxx__(thoughtId);
					if (owner._x_x_xxxxx______xxxx____())
					{
						notep = owner.Thought.__xxx_xxxx_x_xxx___x__x_;
					}
				}
			}
			____x___x__x_xxxxxx_ dialog = new ____x___x__x_xxxxxx_(_xxxx__x__x___xx_xxx____.___x________x____xxx__x_, true, true, true);
			// Passing false places the dialog at the bottom edge of the link rather than its top.
			dialog.__xxxxxx_xx__x_xx_x__xx_(_x__x_x_xxx__xxxxxx_x_x(linkPosition, false));
			if (!(notep == "")) 
			{
				dialog._xx_xx__xxxxx_x_x______._xxxx_x_xxxxxxx__x_xx__x = notep;
			}
			else
			{
				dialog._xx_xx__xxxxx_x_x______._xxxx_x_xxxxxxx__x_xx__x = link;
			}
			dialog._xx_xx__xxxxx_x_x______._xx__x_xxx_x__x______x_();
			dialog._____xx__xxx___x_x__xx_x += (sender, args) => 
			{
				// The outcomes are checked in order, and the first one that applies rewrites the
				// link at position under its existing name. Exactly one picked item wins over the
				// other fields. If the lookup below returns no thoughts, the link is left
				// unchanged.
				if (dialog.________x_______x_x___x_.Count == 1) 
				{
					_xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx__x_x_x_x___xx__ chosen = _xxx__xxxx___x___x_x__._x_x_xxx_xxxx__xxxxxx__(dialog.________x_______x_x___x_[0].____xxxx___x_x_x_x__x_).Thought;
					string notec = __x__xxx_xx_xx__xx____x_(chosen);
					_xx_x_x_xx____xxx_x____._x___xx_____xx___xxxx_(position, name, notec);
					return;
				}
				if (dialog.___xxxx____x_x__x___xxxx != null) 
				{
					// Only the first returned thought is used for the rewritten link.
					_xx__xx___xxxx_x___x____.___x__x_xx_x_xx_xx___x_.___x__xxxx_xx______x____ breadCrumbs = _xxx__xxxx___x___x_x__.__xxxx_x__x_xx_______xx_(_xxx__xxxx___x___x_x__._____xxx__xxx______xx.Id, _xxx_xxxx_xxxxx_x__x___.___x__x____xxxxx_x__.__x___xxx___x__xx____(), dialog.___xxxx____x_x__x___xxxx, _xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.__x_x_____xxx_xxx__xx__x.EditGuidAndLabelOnly, default, _x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx._x_x_x_____x___xx_xx_x, false, _x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx._xx___x_x_x___xxxxx_xx);
					if (breadCrumbs.Thoughts.Count > 0) 
					{
						string noteu = __x__xxx_xx_xx__xx____x_(breadCrumbs.Thoughts[0]);
						_xx_x_x_xx____xxx_x____._x___xx_____xx___xxxx_(position, name, noteu);
						return;
					}
				}
				else
				{
					// A non-empty value in this field replaces the link target directly.
					if (!(string.IsNullOrEmpty(dialog._____xxx_x_xxx_x___xxxx_)))
					{
						_xx_x_x_xx____xxx_x____._x___xx_____xx___xxxx_(position, name, dialog._____xxx_x_xxx_x___xxxx_);
						return;
					}
					// When both fields are empty, the link is rewritten with a null target. If
					// only this second field has text, nothing is rewritten.
					if ((string.IsNullOrEmpty(dialog._x_x_x__xxxx______xxxx_)))
					{
						_xx_x_x_xx____xxx_x____._x___xx_____xx___xxxx_(position, name, null);
						return;
					}
				}
			};
			dialog.Show();
		}

		/// <summary>
		/// Converts a position in the notes to a point on the screen.
		/// </summary>
		private Point _x__x_x_xxx__xxxxxx_x_x(_xx_x_____xxxx_x_____xx_ position, bool useTop)
		{
			SKRect bounds = _xx_x_x_xx____xxx_x____.GetPositionRect(position);
			Rectangle screenSize = _x__x_x__x_xxxx________x.__x___x_xxx__xx__xx_x_xx.___xx__x__xx_xxxxx_xxx__(_xxx____x_xx___xx_xx);
			// The vertical offset is the link's top or bottom edge, shifted by the screen area's
			// top, minus a fixed offset.
			double ypos = (useTop ? bounds.Top : bounds.Bottom) + screenSize.Top - _x_x___xxx_x______x_x.___xxx_xxxxxxx__x___x__;
			List<SKRect> combinedNotes = _xx_x_x_xx____xxx_x____.GetHighlightRects();
			int i = 0;
			// The loop folds a position below the screen area back up by whole screen heights. i
			// counts the folds and selects the highlight rectangle whose left edge is added. For
			// example, with top 0 and height 800, a ypos of 1700 becomes 900 and then 100, so i is
			// 2.
			while (ypos > screenSize.Bottom)
			{
				ypos -= screenSize.Height;
				i++;
			}
			return new Point(bounds.Left + screenSize.Left + combinedNotes[i].Left, ypos);
		}

		/// <summary>
		/// Finds the thought at the current position in the notes and invokes the callback with its id.
		/// When several thoughts share the name, the user picks one in a popup.
		/// </summary>
		internal void ___x__x_x_x_x___x_x_x_x(Action<Guid> callback)
		{
			Guid id;
			_xx_x_____xxxx_x_____xx_ position;
			// A stored point and area takes precedence. Otherwise the point and area are computed
			// from the editor at the current location.
			if (__x_x__xxxx__xxxx____xx is null)
			{
				_xx__xxx__x___xxx_x__ pointAndArea = _xx_x_x_xx____xxx_x____._xxxxx_xx__xx_xxx____x__(_x__xxx_xx_x_x___xx_x__);
				id = pointAndArea.__xxxxxxx_xxx__x____xxxx;
				position = pointAndArea.__x__xx__x_xx_xx_____xx_;
			}
			else
			{
				id = __x_x__xxxx__xxxx____xx.__xxxxxxx_xxx__x____xxxx;
				position = __x_x__xxxx__xxxx____xx.__x__xx__x_xx_xx_____xx_;
			}
			_xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx__x_x_x_x___xx__ thought = _xxx__xxxx___x___x_x__._x_x_xxx_xxxx__xxxxxx__(id).Thought;
			long over = 250;
			// When no thought exists for the id, the callback is never invoked.
			if (!(thought is null)) 
			{
				// Up to 100 results are requested, and .Result blocks until the search finishes.
				// Only results whose search name equals the thought's name count as duplicates.
				List<_xx__xx___xxxx_x___x____._xx__xxx___x_xxxxx_____x> overlaps = _xxx__xxxx___x___x_x__.___x__xx___x_x_xxxx__x(thought.__xxx_xxxx_x_xxx___x__x_, 100, _xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.___xxxxx____x_xxx__x_x.NoteChoice, null, null).Result;
				List<_xx__xx___xxxx_x___x____._xx__xxx___x_xxxxx_____x> overlap = (from result in overlaps
				 where result.__x___xxx__xx____x_x__x.NameForSearch == thought.__xxx_xxxx_x_xxx___x__x_
				 select result).ToList();
				// With zero or one exact match, the callback gets the id directly at the end, with
				// no popup.
				if (overlap.Count > 1) 
				{
					Rectangle area = default;
					area.Location = _x__x_x_xxx__xxxxxx_x_x(position, false);
					// size is the length of the longest matching entry's text.
					int size = overlap.Find((_xx__xx___xxxx_x___x____._xx__xxx___x_xxxxx_____x result) => 
					{
						return result.___xx_xxxxxxxx_x___x__xx.Length == overlap.Max((_xx__xx___xxxx_x___x____._xx__xxx___x_xxxxx_____x other) => 
						{
							return other.___xx_xxxxxxxx_x___x__xx.Length;
						}
						);
					}
					).___xx_xxxxxxxx_x___x__xx.Length;
					// The width starts at 250 and grows to size, capped at the screen width. For
					// example, size 120 keeps 250, and size 300 on a 1920-wide screen gives 300.
					area.Width = over;
					if (size > over) 
					{
						area.Width = size <= _xxxx__x__x___xx_xxx____._x_x__xxx_x_x_x_xx___xx_.Width ? size : _xxxx__x__x___xx_xxx____._x_x__xxx_x_x_x_xx___xx_.Width;
					}
					__xx___xx_x__xxxxxx_xx = new _xxx_x_xxxxxx__xx_____x_(this, this, false, area, ParentWindow, _xxx__xxxx___x___x_x__, null, true);
					__xx___xx_x__xxxxxx_xx
					.__x__x_x_____x_xxx_____x(_xxxx__x__x___xx_xxx____._x_x__xxx_x_x_x_xx___xx_.Screen);
					List<_x___xx____xxx____x__x__> list = new List<_x___xx____xxx____x__x__>();
					list
					.AddRange(_xxxx__x__x___xx_xxx____.___x________x____xxx__x_._x_xx__xx_xxxxx_xx__x___.__xxxx_x__x_____x_xxx(overlap, false));
					__xx___xx_x__xxxxxx_xx._x_xxx_x__x__xxx_xxxxx_x(list);
					__xx___xx_x__xxxxxx_xx
					.__xx_x_x___x__xxxxx_x__x += (sender, e) => 
					{
						_______x____x____xxxx = e.__x_x__xx__x___xxx_xx___;
						// Only a selected item that is a thought, with a count above zero,
						// triggers the callback. The popup disposes itself afterwards.
						if ((e.__x_x__xx__x___xxx_xx___._x__xxxxx_x__x_xxxx_xx_x is _xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx__x_x_x_x___xx__ selected) && e.__xxxx_xx_______x__xxxx_ > 0) 
						{
							Guid thoughtId = selected.Id;
							callback(thoughtId);
							__xx___xx_x__xxxxxx_xx.Dispose();
						}
					};
					__xx___xx_x__xxxxxx_xx.Disposed += (sender, e) => 
					{
						// Clearing the field on disposal lets a later call open a fresh popup.
						__xx___xx_x__xxxxxx_xx = null;
					};
					return;
				}
				callback(id);
			}
		}

		/// <summary>
		/// Finds where the given thought is referenced in the notes and returns that location on the screen.
		/// </summary>
		internal Point? _x___xx_xxx_xxxx___xx_x_(Guid thoughtId)
		{
			// The method returns null unless both flags are set.
			if (!(_x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx._xx_xx__x_x__xxx___xxxx) || !(_x_x__xx___x_x_xxxx___x._x___x_x_x_x__xx_x_xxxxx))
			{
				return null;
			}
			_xx_x_____xxxx_x_____xx_ start;
			_xx_x_____xxxx_x_____xx_ end;
			__xxx__xxxx_x_x_xx_x_x__._xx_x___x____xxxxxxx_(___xx_xxxxx_xx_x__x__xx_, false, out start, out end);
			// The thought id's text form is searched for between the start and end of the range.
			_xx_x_____xxxx_x_____xx_ found = __xxx__xxxx_x_x_xx_x_x__.__xxxxxx_x__xx_x____xxx_(thoughtId.ToString(), start, end);
			if (found == _xx_x_____xxxx_x_____xx_._x___xxxx________xxxxxxx)
			{
				return null;
			}
			// The search runs backwards from the match within the same text unit, moving the point
			// to the preceding marker.
			int index = __xxx__xxxx_x_x_xx_x_x__._xxx_xx_x_xx_x_xx____x_x(found._x_x__xxx___xx____xxx_x).LastIndexOf(__xx__x_x_x_____x_xx_("\u001Fj\t\u0004H", ""), found.___xxx_xx_xx_____xxx___x);
			if (index is -1)
			{
				// When no marker is found, a message with code 2366 is logged and the original
				// match position is kept.
				_____x_xxxx_____x_x_____.__xx_xxx_x_xxxxx__xxxx(_x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(__xx__x_x_x_____x_xx_("", "0\u009FP\u0084Wó_qÇI-") + $"{thoughtId}", Array.Empty<object>()), 2366);
			}
			else
			{
				found = new _xx_x_____xxxx_x_____xx_(found._x_x__xxx___xx____xxx_x, index);
			}
			// True anchors the returned point at the top edge of the position.
			return _x__x_x_xxx__xxxxxx_x_x(found, true);
		}

		/// <summary>
		/// Makes the selected text of the notes a link to a thought.
		/// </summary>
		internal void __x___xxxxx_x_x_xxxx___()
		{
			_xx__xxx__x___xxx_x__ selection = _xx_x_x_xx____xxx_x____._xxxxx_xx__xx_xxx____x__(_xx_x_x_xx____xxx_x____.Selection.Start);
			if (selection is null) 
			{
				// Without a selection, only a current object whose kind is NoteChoice is handled.
				// The method then returns in every case.
				if (!(_x_______x_x___xx_x_xx__ is null) && _x_______x_x___xx_x_xx__.___xx___x_____xx__x_x_ == __xxx_x_xxxx_____x_xxx_._x_____xx_x____x__x___x_._xxxxx____x__xx_x_xx_x_x.NoteChoice) 
				{
					__xxx___x__x__xxxxxxx_x_(_x_______x_x___xx_x_xx__);
				}
				return;
			}
			// When the editor accepts the selected range, the user picks a thought. The callback
			// then replaces that range with the selected text and the thought's string, combined
			// with fixed pieces.
			if (_xx_x_x_xx____xxx_x____._x_xx___xx_xxxx____xx_xx(selection.__x__xx__x_xx_xx_____xx_, selection._xxx__x__xxxxxx_xxxx_x_x))
			{
				___x__x_x_x_x___x_x_x_x((Guid thoughtId) => 
				{
					string text = __xxx__xxxx_x_x_xx_x_x__.GetText(selection.__x__xx__x_xx_xx_____xx_, selection._xxx__x__xxxxxx_xxxx_x_x, false);
					_xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx__x_x_x_x___xx__ thought = _xxx__xxxx___x___x_x__._x_x_xxx_xxxx__xxxxxx__(thoughtId).Thought;
					string noteh = __x__xxx_xx_xx__xx____x_(thought);
					_xx_x_x_xx____xxx_x____.ReplaceText(__xx__x_x_x_____x_xx_("ù", "") + text + __xx__x_x_x_____x_xx_("Ò¾", "T[\u008CS(J¬©\u0084¶÷\u001E_]§\nó") + noteh + __xx__x_x_x_____x_xx_("æ", "ü°\u000B\u0017¨¸*"), selection.__x__xx__x_xx_xx_____xx_, selection._xxx__x__xxxxxx_xxxx_x_x, out _, false);
				}
				);
				return;
			}
			// If the range is not accepted, a message is shown instead, with a title and a body
			// read from texts 0 and 1.
			string titlex = _xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(__xx__x_x_x_____x_xx_("SK_WJ\u0005#'!3\u0011D8\u0016\tçáýÿñÌÜÒÝ±¥¼´§\u0087\u009Dº\u0094kg", "ÇF~\u0090("), 0, false);
			string bodyx = _xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(__xx__x_x_x_____x_xx_("ïÇÛÓÎ\u0081¯»\u00AD\u008F\u0095À¼\u0092rj~pDtKYY >871 \u0002\u00067ëçû", ""), 1, false);
			_x__x_x__x_xxxx________x.__x___xx__xx_________x_._x_xx_xxx__x__x_xxxxxxxx(titlex, bodyx);
		}
	}
}
