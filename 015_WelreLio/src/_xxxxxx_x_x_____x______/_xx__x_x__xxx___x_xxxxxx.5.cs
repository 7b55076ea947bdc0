/*
 * Edits, resolves and inserts links to thoughts inside the notes editor. Every screen position
 * comes from one helper that adds a widget's platform bounds to the rectangle of a text position.
 * The link dialog rewrites the link under a position with one of four things: a picked thought, a
 * newly created thought, a typed value, or null. The resolver turns a thought id into a single
 * thought, showing a popup when several search results share its exact name. The selection method
 * uses that resolver and then replaces the selected text with a link built from the chosen
 * thought.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Xwt;
using SkiaSharp;
using Ixlerio._xxxxxx_xxxxx_xx_xx;
using Ixlerio.__x__x_xx__xx___x_x__xx;
using WelreLio.____xxxxx_x_x__x_x___;
using WelreLio.____xxxxx_x_x__x_x___._xx__x__xx____xxx__x___;
using WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_;
using WelreLio._x__xx_xxx___x_xxxxx__xx;
using WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x;
using WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_;

namespace WelreLio._xxxxxx_x_x_____x______;

public partial class _xx__x_x__xxx___x_xxxxxx : VBox, IIxlerioNotesEditor
{
	/// <summary>
	/// Reads the link at the position through out parameters and stops at once if it has no target.
	/// A target with the known prefix (compared case-insensitively) is parsed into brain and
	/// thought ids. The thought's name is used as the dialog text only when the brain id is empty
	/// or matches the current one and the lookup succeeds. Otherwise the raw target is shown.
	/// </summary>
	internal void __xx_xxx_xx__x_x_____xx(_xxxx__xxxx_x_xxx_xxx___ position)
	{
		__x____x_____x_xx__x_x._xx_x_x_x_x_x___xx_xxx(position, out string linkName, out string linkTarget, out _xxxx__xxxx_x_xxx_xxx___ linkStart, out _xxxx__xxxx_x_xxx_xxx___ linkEnd, out bool isImage);
		if (linkTarget == null)
		{
			return;
		}
		string thoughtName = "";
		Guid brainId = default(Guid);
		Guid thoughtId = default(Guid);
		if (linkTarget.StartsWith(____x___x_x_xxxxxx_x.__x_xx__x____xxx___xxxxx, StringComparison.OrdinalIgnoreCase))
		{
			____x___x_x_xxxxxx_x.__x_x_x_x_xx___x___x_x_(linkTarget, ref brainId, ref thoughtId);
			if (brainId == Guid.Empty || brainId == ((_x_x_x__xx_xxxx_xx__x_xx)_xxxxxxx___x_x_xxx___x_)._xxxx____x__xx____x_x_x)
			{
				__xxxxxx_x___xx__x_x_xx_ lookup = ((_x_x_x__xx_xxxx_xx__x_xx)_xxxxxxx___x_x_xxx___x_).__x_x____xxx___xxx_x_xxx(thoughtId);
				if (((_xx__x__xx_xx__xxxxxx_<__xxxxxx_x___xx__x_x_xx_>)lookup).___xxx___xxx__xx______x())
				{
					thoughtName = lookup.Thought._x__xx_xxxxxx____xxxxx_x;
				}
			}
		}
		// The dialog opens under the link's first character, because the helper is called with
		// useTop false and so takes the rectangle's bottom.
		_xx__x_xxx_____ linkDialog = new _xx__x_xxx_____(_x_xxx_xxx___xx___xxxxx_._xx______x_x_x__xx_x___, true, true, true);
		linkDialog.__x______x___x__xx___xxx(_xxxxxx_x_x__x_____x___(linkStart, false));
		if (thoughtName != "")
		{
			linkDialog.____x_x_xx_x_xxxxxxxx__._xx____x___xx_x_xxx_x_x = thoughtName;
		}
		else
		{
			linkDialog.____x_x_xx_x_xxxxxxxx__._xx____x___xx_x_xxx_x_x = linkTarget;
		}
		linkDialog.____x_x_xx_x_xxxxxxxx__._x____xx__x__x_xx_x_x__();
		// The handler checks the cases in order. Exactly one selected item links to that thought.
		// A non-null value creates a thought and links to its first result, but only if any were
		// created. A non-empty string becomes the link as typed. Otherwise the link is cleared
		// with null only when the other string is empty, so when both strings have text nothing is
		// changed.
		linkDialog.___xxxxx_x__x_x_x_x___x_ += delegate(object sender, EventArgs args)
		{
			if (linkDialog.____xx__x_xx_xxxx_x_x_x_.Count == 1)
			{
				_xx_xxx_x_xxxxxxx__x_x_ selectedThought = ((_x_x_x__xx_xxxx_xx__x_xx)_xxxxxxx___x_x_xxx___x_).__x_x____xxx___xxx_x_xxx(linkDialog.____xx__x_xx_xxxx_x_x_x_[0].___xx_xx_xx_xx__xxx__).Thought;
				string selectedLink = _xxxxx_xxx_x___x_xxxx___(selectedThought);
				__x____x_____x_xx__x_x.__x___xx_xxx__xxx__x__x_(position, linkName, selectedLink);
				return;
			}
			if (linkDialog.__xxxx___x___x______xx != null)
			{
				____xx_xx_xx_x_xxxxx_x__ created = ((_x_x_x__xx_xxxx_xx__x_xx)_xxxxxxx___x_x_xxx___x_).__x__xx___xxx_x_xxx_x___(((___x___xxx__xx___x__xx_)((_x_x_x__xx_xxxx_xx__x_xx)_xxxxxxx___x_x_xxx___x_).__xxx_x_xxxx_x_____x_x__).Id, ___xxx_x_xx_xx__xxxx_x_._x___xxxx____x__x__x_x__.__xx__xx_xx_x_xx_x_x_x__(), linkDialog.__xxxx___x___x______xx, (___x_xxxx_x_xx_xx__x____)1, null, ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.___x_xxx_xx___x_x__xx__, false, ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._____x___x_x__xx_xxxx___);
				if (created.Thoughts.Count > 0)
				{
					string createdLink = _xxxxx_xxx_x___x_xxxx___(created.Thoughts[0]);
					__x____x_____x_xx__x_x.__x___xx_xxx__xxx__x__x_(position, linkName, createdLink);
				}
			}
			else
			{
				if (!string.IsNullOrEmpty(linkDialog.__xx______x))
				{
					__x____x_____x_xx__x_x.__x___xx_xxx__xxx__x__x_(position, linkName, linkDialog.__xx______x);
					return;
				}
				if (string.IsNullOrEmpty(linkDialog.__x_____x_x___x_xx_xxxxx))
				{
					__x____x_____x_xx__x_x.__x___xx_xxx__xxx__x__x_(position, linkName, (string)null);
				}
			}
		};
		((WindowFrame)linkDialog).Show();
	}

	/// <summary>
	/// X adds the text rectangle's left to the screen bounds' left. Y uses the top or bottom of the
	/// rectangle plus the screen top, minus a fixed offset. For example, a left of 10 and a screen
	/// left of 100 give x = 110.
	/// </summary>
	private Point _xxxxxx_x_x__x_____x___(_xxxx__xxxx_x_xxx_xxx___ position, bool useTop)
	{
		SKRect sKRect = __x____x_____x_xx__x_x._x__xx___xxx_x_x__x_x_x(position);
		Rectangle screenBounds = ___xxxx_x_x_xx__x_____x.Platform.____xx_x__xxxxxx_x__xxx(___x__xx____x____x__xx_);
		return new Point(sKRect.Left + screenBounds.Left, (useTop ? sKRect.Top : sKRect.Bottom) + screenBounds.Top - ____xxx_x_x_x___xxxx_xxx._x_xxxxxxxx_xxx_____xx);
	}

	/// <summary>
	/// The thought id comes from the field when it is set, or else from the link at the stored
	/// position. If the thought cannot be found, the callback is never invoked.
	/// </summary>
	internal void __x_x_x__xxxx__xxxxxxx__(Action<Guid> onThoughtSelected)
	{
		Guid thoughtId;
		_xxxx__xxxx_x_xxx_xxx___ position;
		if (__xx__x__xx___x___x_____ == null)
		{
			_xx_x______xx_xxxx__xx currentLink = __x____x_____x_xx__x_x.____xx_xx__xx___x__x__xx(___x_x_x_xx_xxxxxx__x);
			thoughtId = (Guid)currentLink._xxxx_xxxxx_______x_x__x;
			position = currentLink.____xx__x_x______xx_x_;
		}
		else
		{
			thoughtId = (Guid)__xx__x__xx___x___x_____._xxxx_xxxxx_______x_x__x;
			position = __xx__x__xx___x___x_____.____xx__x_x______xx_x_;
		}
		_xx_xxx_x_xxxxxxx__x_x_ thought = ((_x_x_x__xx_xxxx_xx__x_xx)_xxxxxxx___x_x_xxx___x_).__x_x____xxx___xxx_x_xxx(thoughtId).Thought;
		int minWidth = 250;
		if (thought == null)
		{
			return;
		}
		// Blocks on the search task through Result. It asks for up to 100 matches and keeps only
		// those whose NameForSearch equals the thought's name exactly.
		List<__xx__x_xxx_xx_xxx_xxxx> searchResults = _xxxxxxx___x_x_xxx___x_._x_x_xxxx_x_xx____x_xx_(thought._x__xx_xxxxxx____xxxxx_x, 100, (__x_____xxx_xxxxxx__x)1, null, null).Result;
		List<__xx__x_xxx_xx_xxx_xxxx> sameNamed = searchResults.Where((__xx__x_xxx_xx_xxx_xxxx result) => result.__xx_xx_x_xxx__x_x_xxx_x.NameForSearch == thought._x__xx_xxxxxx____xxxxx_x).ToList();
		// With zero or one matching result the popup is skipped and the original id goes straight
		// to the callback.
		if (sameNamed.Count > 1)
		{
			Rectangle bounds = default(Rectangle);
			bounds.Location = _xxxxxx_x_x__x_____x___(position, false);
			// Finds the longest path length among the matches, which is then used as a pixel
			// width. It starts at 250 and is clamped to the window width: 400 against a 300-wide
			// window gives 300, and 200 stays 250.
			int longestPath = sameNamed.Find((__xx__x_xxx_xx_xxx_xxxx result) => result._x__x__xxxx_x_x__xxx__xx.Length == sameNamed.Max((__xx__x_xxx_xx_xxx_xxxx other) => other._x__x__xxxx_x_x__xxx__xx.Length))._x__x__xxxx_x_x__xxx__xx.Length;
			bounds.Width = minWidth;
			if (longestPath > minWidth)
			{
				bounds.Width = ((longestPath <= ((WindowFrame)_x_xxx_xxx___xx___xxxxx_._______x_x_x_xx__xx__xxx).Width) ? longestPath : ((WindowFrame)_x_xxx_xxx___xx___xxxxx_._______x_x_x_xx__xx__xxx).Width);
			}
			_xx_x___x_x_x_xx______x = new ____xx___xx__xx_______(this, this, false, bounds, base.ParentWindow, _xxxxxxx___x_x_xxx___x_, null, true);
			_xx_x___x_x_x_xx______x._xx___xxx__x_x_x_xx_xx_(((WindowFrame)_x_xxx_xxx___xx___xxxxx_._______x_x_x_xx__xx__xxx).Screen);
			List<_xx_xxxxx_xx___x_xx__> items = new List<_xx_xxxxx_xx___x_xx__>();
			items.AddRange(_x_xxx_xxx___xx___xxxxx_._xx______x_x_x__xx_x___.___x______x__xxxx__x_xx._xx___xx_x__x___x_x_xxx(sameNamed, false));
			_xx_x___x_x_x_xx______x.__x__xx___x_xxxx_xx__(items);
			// Each choice is stored in the field, but only a thought item with a positive count
			// fires the callback and disposes the popup.
			_xx_x___x_x_x_xx______x.__x__xx_xxxxx__x_x__xxx += delegate(object sender, _x___xxx_xx__x_x___x___ args)
			{
				__x_x__xxx__xxx___x_x = args._______x_xxxx_x_x_xx__x_;
				if (args._______x_xxxx_x_x_xx__x_.__xx__xxx__xx_x__xxx_xx is _xx_xxx_x_xxxxxxx__x_x_ selected && args.___x_x___xxx_x____xxxx > 0)
				{
					Guid selectedId = ((___x___xxx__xx___x__xx_)selected).Id;
					onThoughtSelected(selectedId);
					((Component)_xx_x___x_x_x_xx______x).Dispose();
				}
			};
			((Component)_xx_x___x_x_x_xx______x).Disposed += delegate(object sender, EventArgs args)
			{
				_xx_x___x_x_x_xx______x = null;
			};
			return;
		}
		onThoughtSelected(thoughtId);
	}

	/// <summary>
	/// Returns null when either flag is off or when the id's text is not found within the range.
	/// </summary>
	internal Point? __xxxxx__x__x__xx__x____(Guid thoughtId)
	{
		if (!___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._____x__xx_xxxx_xx_xx___ || !_xxx__x_____x_xx_xx_xx.__xxxx____x___x_xxx_xxx)
		{
			return null;
		}
		__x__xx__x__xxx____xx._x____x____x_xx_xx_x_x__(_xxx_x_xx_x__xx_x_xx, false, out _xxxx__xxxx_x_xxx_xxx___ rangeStart, out _xxxx__xxxx_x_xxx_xxx___ rangeEnd);
		_xxxx__xxxx_x_xxx_xxx___ position = __x__xx__x__xxx____xx._xx__xxx__x__xxxxxxx_xxx(thoughtId.ToString(), rangeStart, rangeEnd);
		if (position == _xxxx__xxxx_x_xxx_xxx___._xxxxx_x__xx_x_xx_xx_xx_)
		{
			return null;
		}
		// Searches backward from the match's offset for the marker string, so the point lands on
		// the start of the link that contains the id rather than on the id itself.
		int linkIndex = __x__xx__x__xxx____xx._x__xx_x_xx_x_____xxx_x(position._x_____x_xxxxxxxxx____xx).LastIndexOf(___xx_xx___x_xx_xx_xx__x("J9D{\u0005", ":õ]\u0083B¦"), position._x_x_xxx__xx__xx___x____);
		// When no marker is found, a message carrying the id is logged with code 2349 and the
		// match position is kept.
		if (linkIndex == -1)
		{
			_x___xx_____xx___x_x_x_x.____xx____x____xx_______(_xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(string.Concat(___xx_xx___x_xx_xx_xx__x("RwjJI\u0014U-=p41\u0008\u001C\u001F\u001Fõí¯ðôÊÏÛ×§ç½¡½\u0091\u009EÑ\u0094odoauLD\u0011WYf, /\u0003\n\u0018\u001A\u001Bëø³", ""), $"{thoughtId}"), Array.Empty<object>()), 2349);
		}
		else
		{
			position = new _xxxx__xxxx_x_xxx_xxx___(position._x_____x_xxxxxxxxx____xx, linkIndex);
		}
		// Uses the top of the rectangle so the point sits above the link.
		return _xxxxxx_x_x__x_____x___(position, true);
	}

	/// <summary>
	/// Without a selection, the field's object is passed on only when its property equals 1, and
	/// the method then returns.
	/// </summary>
	internal void __xx_x__x_xx_xx_xx_x___()
	{
		_xx_x______xx_xxxx__xx selection = __x____x_____x_xx__x_x.____xx_xx__xx___x__x__xx(__x____x_____x_xx__x_x._x_____xx____xxxx_xx_.__xxx__x__xx_x___x___x_);
		if (selection == null)
		{
			if (_xx_xx_xx_____xx__xxxxxx != null && _xx_xx_xx_____xx__xxxxxx.___x_x_xx_xx__x_x_xxxxxx == (_x_xx____x_x_xx______xx)1)
			{
				____xxx__xxxx_x_____x__(_xx_xx_xx_____xx__xxxxxx);
			}
			return;
		}
		// When the selected range fails the editor's check, a message is shown with two localized
		// texts and nothing is inserted.
		if (!__x____x_____x_xx__x_x.___xx_x____x_xxx_____xx_(selection.____xx__x_x______xx_x_, selection.__x_xxx_x______x_xx_x___))
		{
			string title = _xxxx_x_x__xx_x___x____.GetText(___xx_xx___x_xx_xx_xx__x("7ïóëæÙÇÃÅ×Íè\u0084º\u00AD\u0083\u0085\u0099\u0093\u00ADcaqxV@_Yx*>\u001F3\u000F\u0003", ""), 0, false);
			string message = _xxxx_x_x__xx_x___x____.GetText(___xx_xx___x_xx_xx_xx__x("", "L\u00A0}Ô1¯&Ë"), 1, false);
			___xxxx_x_x_xx__x_____x._x_xx______x_xx_xxxxxxx_._xxx__xxxxxx_x___xxxx_(title, message);
			return;
		}
		// The selected text is read inside the callback, so the value at the moment of choosing is
		// used, which may come after the popup has closed. It is joined with the thought's link
		// and the wrapping pieces, then written over the original range.
		__x_x_x__xxxx__xxxxxxx__(delegate(Guid selectedId)
		{
			string selectedText = __x__xx__x__xxx____xx._xx___x_______x____x__(selection.____xx__x_x______xx_x_, selection.__x_xxx_x______x_xx_x___, false);
			_xx_xxx_x_xxxxxxx__x_x_ selectedThought = ((_x_x_x__xx_xxxx_xx__x_xx)_xxxxxxx___x_x_xxx___x_).__x_x____xxx___xxx_x_xxx(selectedId).Thought;
			string link = _xxxxx_xxx_x___x_xxxx___(selectedThought);
			__x____x_____x_xx__x_x.______x__xx_xx_____xxx(___xx_xx___x_xx_xx_xx__x("f", "ä\u001FpÈÄ¥rKU}") + selectedText + ___xx_xx___x_xx_xx_xx__x("\u0097ù", "") + link + ___xx_xx___x_xx_xx_xx__x("M", "ì\u008F\u0091Võ"), selection.____xx__x_x______xx_x_, selection.__x_xxx_x______x_xx_x___, out bool _, false);
		});
	}
}
