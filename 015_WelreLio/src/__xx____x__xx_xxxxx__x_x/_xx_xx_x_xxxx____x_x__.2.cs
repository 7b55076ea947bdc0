/*
 * Adds link handling to the notes editor: editing the link at a text position through a link
 * dialog, turning a text position into a screen point, letting the user pick among thoughts that
 * share a name, locating a thought's link on screen, and wrapping the current selection in a
 * thought link. Editing and wrapping both build link text from a thought through one shared helper
 * and write it back through the editor's text layer. The picker reports its choice only through a
 * callback, so any follow-up work must live inside that callback. The popup field holds the open
 * picker and is reset to null when the popup is disposed.
 */
using IIxlerioNotesEditor = Ixlerio.Notes.IIxlerioNotesEditor;
using System;
using System.Collections.Generic;
using System.Linq;
using Ixlerio.______xxxx_xx__xx_x____;
using Xwt;
using Point = Xwt.Point;
using Rectangle = Xwt.Rectangle;

namespace WelreLio.__xx____x__xx_xxxxx__x_x
{
public partial class _xx_xx_x_xxxx____x_x__ : VBox, IIxlerioNotesEditor
{
/// <summary>
/// Reads the name, target and anchor of the link at the position and opens a link dialog below the
/// anchor. When the dialog finishes, its callback applies the first outcome that holds: a single
/// chosen thought, a newly created thought, or a typed link. An empty typed link with no other
/// input clears the link by passing null.
/// </summary>
internal void ___xx_xxxx_x_xxx__x__xx(Ixlerio._x_xx_xx__x_x_xxxxx_xx_x._____xx___xxxxxxx_x_xx__ position)
{
_xxxx_xx__x_x___xx_x__x.___xxxx_x______x_x______(position, out string name, out string URI, out Ixlerio._x_xx_xx__x_x_xxxxx_xx_x._____xx___xxxxxxx_x_xx__ anchor, out _, out bool _);
// With no link target at the position there is nothing to edit, so no dialog opens.
if (URI == null)
return;
string thoughtName = "";
Guid brainId = Guid.Empty;
Guid thoughtId = Guid.Empty;
if (URI.StartsWith(_xxxxx_xx____x__xx_x_x_.___xx_xxxxxxxx___xxx_xx.__xx___x_x__xx_x__xxx_xx, StringComparison.OrdinalIgnoreCase))
{
_xxxxx_xx____x__xx_x_x_.___xx_xxxxxxxx___xxx_xx.___xxxx_xxx___xx___xx_x(URI, ref brainId, ref thoughtId);
// The id is looked up only for a thought in no brain (empty id) or in the current brain. Thoughts
// of other brains, or targets not in the thought-link form, show the raw target as dialog text.
if (brainId == Guid.Empty || brainId == _x__xxxxx__xx_xxxx_x___.__xxxxx_x___xx_x____x___)
{
var entry = _x__xxxxx__xx_xxxx_x___._xxx__xxxx_xxxx_x_x_x__(thoughtId);
if (entry._x__xxx__x__xxx___xxx__x())
{
thoughtName = entry.Thought._x__x________x___x__x___;
}
}
}
var linkDialog = new ___xx__xx___xxx___xx_(_x_x_xxxx__xx_______xx._xxxxx_xxxx_x_xx_xx____, true, true, true);
// Passing false uses the anchor's bottom edge, so the dialog opens below the text.
linkDialog._____xx_x__x_x__xxxxxx__(______xx___xx___x_xx_(anchor, false));
if (thoughtName != "")
{
linkDialog._x_xxxxx__x_xx__xxxxxx__.___xx__x___x___x_xxx__xx = thoughtName;
}
else
{
linkDialog._x_xxxxx__x_xx__xxxxxx__.___xx__x___x___x_xxx__xx = URI;
}
linkDialog._x_xxxxx__x_xx__xxxxxx__._x_x_x___xxx_____x__x_x_();
// Every branch writes to the position and name captured above, so they must still describe the
// same link when the callback runs.
linkDialog.__x_x_________x_xx___ += delegate
{
// Exactly one selected thought wins over any other input. None, or two or more, fall through to
// the branches below.
if (linkDialog.__x___xxx_xxx____xx_x_.Count == 1)
{
var selectedThought = _x__xxxxx__xx_xxxx_x___._xxx__xxxx_xxxx_x_x_x__(linkDialog.__x___xxx_xxx____xx_x_[0].___x__x___xx_x_xxx_xxxx_).Thought;
string link = __xx___xx_xxxxx__x__x_x(selectedThought);
_xxxx_xx__x_x___xx_x__x._xx_xx_xx__x_____xx_x_xx(position, name, link);
return;
}
if (linkDialog._x_xxxx__xx_x__x__x_____ != null)
{
// Creates a thought from the dialog's new-thought value and links to the first thought the call
// returns. If none comes back, the link stays unchanged.
var created = _x__xxxxx__xx_xxxx_x___._xxx__x___x__xx_x_x_____(_x__xxxxx__xx_xxxx_x___._______xx______x_xxxx.Id, ____x_xx_xx_x__x___xx_._x_x__xx_x__x_x_x_xxx___.___xx___x___x___x__x__x(), linkDialog._x_xxxx__xx_x__x__x_____, _xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x__x_x__xxx_x__xx_x_xx_.Thought, null, __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x._xx_xx__x_______xxx_x__, false, __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x._x___xx_x_x__x_______x__);
if (created.Thoughts.Count > 0)
{
string link = __xx___xx_xxxxx__x__x_x(created.Thoughts[0]);
_xxxx_xx__x_x___xx_x__x._xx_xx_xx__x_____xx_x_xx(position, name, link);
}
}
else
{
if (!string.IsNullOrEmpty(linkDialog._x______xxxxxx__xx_xxxx))
{
_xxxx_xx__x_x___xx_x__x._xx_xx_xx__x_____xx_x_xx(position, name, linkDialog._x______xxxxxx__xx_xxxx);
}
else if (string.IsNullOrEmpty(linkDialog._______x____xx_x_xxx_x_))
{
_xxxx_xx__x_x___xx_x__x._xx_xx_xx__x_____xx_x_xx(position, name, null);
}
}
};
linkDialog.Show();
}
/// <summary>
/// Adds the screen origin to the position's bounds, using the top or bottom edge, and subtracts a
/// fixed offset. A vertical value past the screen bottom wraps up one screen height per step and
/// moves one column right, and that column's left edge is added to x. Example: with a top of 0, a
/// height of 800 and a value of 1900, two wraps give 300 in column 2.
/// </summary>
Point ______xx___xx___x_xx_(Ixlerio._x_xx_xx__x_x_xxxxx_xx_x._____xx___xxxxxxx_x_xx__ position, bool atTop)
{
var bounds = _xxxx_xx__x_x___xx_x__x.__xxx__xx__x_x_xxxxxx_x(position);
var screenBounds = __x__x____xx__x___x___xx.__xxx__x_xx____x__x_x__x._xxx_xxx__x__x_xx_x_(____x__x__x_xx__xxxxxx__);
var top = (atTop ? bounds.Top : bounds.Bottom) + screenBounds.Top - __x_x___xx____xxx___x._xxxxxx______x__x______x;
var columns = _xxxx_xx__x_x___xx_x__x.______xx____x__xx_x__x_x();
int column = 0;
while (top > screenBounds.Bottom)
{
top -= screenBounds.Height;
column++;
}
Point point = new (bounds.Left + screenBounds.Left + columns[column].Left, top);
return point;
}
/// <summary>
/// Resolves a thought id from the stored context or the live selection, then calls onSelected. A
/// popup appears only when more than one search result has exactly the thought's name, and
/// onSelected then waits for the user's pick. Otherwise it runs at once with the resolved id, even
/// when no thought was found.
/// </summary>
internal void _x_x_xxx______x_xxxxxx_(Action<Guid> onSelected)
{
Guid thoughtId;
Ixlerio._x_xx_xx__x_x_xxxxx_xx_x._____xx___xxxxxxx_x_xx__ anchor;
// A stored context takes precedence over the editor selection as the source of id and anchor.
if (_x__x_xxxx_____xx___x__ != null)
{
thoughtId = _x__x_xxxx_____xx___x__._x_____xx____x_xxxx__xxx;
anchor = _x__x_xxxx_____xx___x__._x____xxx__xxx_x___xxx_x;
}
else
{
var selection = _xxxx_xx__x_x___xx_x__x._xxx_xx__x___xx_x__xx_(_x_x____x_x_x_xxx___xx__);
thoughtId = selection._x_____xx____x_xxxx__xxx;
anchor = selection._x____xxx__xxx_x___xxx_x;
}
var thought = _x__xxxxx__xx_xxxx_x___._xxx__xxxx_xxxx_x_x_x__(thoughtId).Thought;
int minWidth = 250;
if (thought != null)
{
// Requests at most 100 results for the name, blocks on the task through Result, and keeps only
// results whose search name equals the name exactly.
var matches = _x__xxxxx__xx_xxxx_x___._xx___x_x_xxxx_x_x_____(thought._x__x________x___x__x___, 100).Result.Where(result => result._x_xx__x_xxx__x_.NameForSearch == thought._x__x________x___x__x___).ToList();
if (matches.Count > 1)
{
var rect = new Rectangle();
rect.Location = ______xx___xx___x_xx_(anchor, false);
// The popup width follows the longest matching entry. It is at least 250 and capped at the
// reference width: a longest of 180 gives 250, and a longest of 400 against a cap of 300 gives
// 300.
int longest = matches.Find(match => match.__x_x_xxx_x_xxx_xx_x_x.Length == matches.Max(other => other.__x_x_xxx_x_xxx_xx_x_x.Length)).__x_x_xxx_x_xxx_xx_x_x.Length;
rect.Width = minWidth;
if (longest > minWidth)
{
rect.Width = longest <= _x_x_xxxx__xx_______xx.__xx_xx_xx___xx___xxxx_.Width ? longest : _x_x_xxxx__xx_______xx.__xx_xx_xx___xx___xxxx_.Width;
}
__xxx_xxx_x_x__x__x_ = new (this, this, false, rect, ParentWindow, _x__xxxxx__xx_xxxx_x___, null, true);
__xxx_xxx_x_x__x__x_.___x______x_xxxxxxx_xx__(_x_x_xxxx__xx_______xx.__xx_xx_xx___xx___xxxx_.Screen);
var items = new List<__x__xx_xx_xx___x__xxxx_>();
items.AddRange(_x_x_xxxx__xx_______xx._xxxxx_xxxx_x_xx_xx____.___xx__xx_x____xxx__xx._____x_xxx_xx_xxxxxx_x_x(matches));
__xxx_xxx_x_x__x__x_._x__x_x_xx_____x____xx(items);
// The chosen item is recorded every time. A thought is reported and the popup disposed only when
// the event's count value is above zero.
__xxx_xxx_x_x__x__x_._xx_x__x_xx__xx_x_xx_xxx += (sender, args) =>
{
__x_x__x_xxxx__xx__x____ = args._x__x__xxxxxxxxx____xx_x;
if (args._x__x__xxxxxxxxx____xx_x.___xx_xxx_x_xx_xx_x__x_ is _xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_xx__x__x____x_x_x_x chosenThought && args.___xxx_xxx_xxx____x > 0)
{
onSelected(chosenThought.Id);
__xxx_xxx_x_x__x__x_.Dispose();
}
};
// Drops the reference however the popup is disposed, so the field never points at a disposed
// popup.
__xxx_xxx_x_x__x__x_.Disposed += delegate
{
__xxx_xxx_x_x__x__x_ = null;
};
}
else
{
onSelected(thoughtId);
}
}
}
/// <summary>
/// Returns null when either flag is off or the id text isn't found between start and end. Otherwise
/// it scans the line backward from the hit for a marker, so the point lands at the link's start.
/// </summary>
internal Point? _x_x_x__x_xx_x__xxxx___(Guid thoughtId)
{
if (!__x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x.__x_x_xx_x_x______xxx_ || !_xx___x__x__x__x____x_x_.__x____xx______x_xxx_x_)
{
return null;
}
___x____xxxx___x____xx__.__xxx_x___x___x__x__xx_x(_x_xx_xx______x_x__x_xxx, false, out Ixlerio._x_xx_xx__x_x_xxxxx_xx_x._____xx___xxxxxxx_x_xx__ start, out Ixlerio._x_xx_xx__x_x_xxxxx_xx_x._____xx___xxxxxxx_x_xx__ end);
var position = ___x____xxxx___x____xx__._xxx_x_x_x_xxx__x_x_x_x(thoughtId.ToString(), start, end);
if (position == Ixlerio._x_xx_xx__x_x_xxxxx_xx_x._____xx___xxxxxxx_x_xx__.__xx__xx_x_x_x_x____x_)
{
return null;
}
int index = ___x____xxxx___x____xx__.__x_xxxxx_x_x__xx___x_x_(position.__xx____xx______x__x____).LastIndexOf(______xxx___xxx__xxxx("E\u0004wn\u0012", ""), position._xx_xx_xx_xx_xx_x__x_);
// With no marker, an error is reported and the hit position itself is used.
if (index == -1)
{
_x_____x_x_xxxx____x____.__x___x_xxxxx_xxx___xx__(_xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(______xxx___xxx__xxxx("\u000F</\r\u000CO\u0018\u0012ð«ñöÍ×ÂÐÈ¦ê·±±\u0082\u0084\u009A\u009C#yeymR\rXT!($>1\u000BL\u001C\u001C¡éûâüÇÃßÜ®³î", "Ì`k³©Âý$ÒÉ") + thoughtId), 2357);
}
else
{
position = new Ixlerio._x_xx_xx__x_x_xxxxx_xx_x._____xx___xxxxxxx_x_xx__(position.__xx____xx______x__x____, index);
}
return new Point?(______xx___xx___x_xx_(position, true));
}
/// <summary>
/// Wraps the selection in a link to a picked thought. With no selection, a current item of the
/// thought kind is handled instead. A selection that can't be linked shows a message and changes
/// nothing.
/// </summary>
internal void _xx__x_x__x____x____x_xx()
{
var selection = _xxxx_xx__x_x___xx_x__x._xxx_xx__x___xx_x__xx_(_xxxx_xx__x_x___xx_x__x._x___x_____x_____xxx_xx_._xx___xxxx__x_______x_x);
if (selection == null)
{
if (_xx_xxxxx_xxxx___x___ != null && _xx_xxxxx_xxxx___x___._xx_xxx_x__x__xx__x_x__x == _xx__x_x_x_x__x___x__xxx.__x__xx_x__xxxx_xxxx____.___x__xx_x_xx_x_x_xx__xx.Thought)
{
_x__x___xxx__xxxxx_x____(_xx_xxxxx_xxxx___x___);
}
return;
}
if (!_xxxx_xx__x_x___xx_x__x.______xx_______xx___x_x(selection._x____xxx__xxx_x___xxx_x, selection._xxx__________xxx_____x_))
{
string title = _xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(______xxx___xxx__xxxx("", ""), 0);
string message = _xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(______xxx___xxx__xxxx("ÈâàþÑìÔÞÊª¾ý\u0093\u008F\u009E\u008E\u009A\u0094a_vvDK[_R*\r=+,\u000E\0\u001E", "ßL¤µ«\u0083eê\u0089ÌÚ"), 1);
__x__x____xx__x___x___xx.__xx_x_xxx_xx__x__x_x__x._x_xx_xxx_xxxx__x__xxxxx(title, message);
return;
}
_x_x_xxx______x_xxxxxx_((Guid thoughtId) =>
{
// The text is read when the choice arrives, using the selection range captured before the picker
// opened. It is then joined with the link between fixed separators and replaces that range.
string text = ___x____xxxx___x____xx__._xx___xx___x_x__xxx_x_(selection._x____xxx__xxx_x___xxx_x, selection._xxx__________xxx_____x_, false);
var thought = _x__xxxxx__xx_xxxx_x___._xxx__xxxx_xxxx_x_x_x__(thoughtId).Thought;
string link = __xx___xx_xxxxx__x__x_x(thought);
_xxxx_xx__x_x___xx_x__x.__x____x_x_xxx__x____xx(______xxx___xxx__xxxx("\u0094", "\u00A0ü+\u0007®/)wûbÆ\u0080½") + text + ______xxx___xxx__xxxx("ë\u0095", "\u007Fí\u0080È`n") + link + ______xxx___xxx__xxxx("\u0087", "#ÞÏÜ^¸Üä\tßü"), selection._x____xxx__xxx_x___xxx_x, selection._xxx__________xxx_____x_, out bool _, false);
});
}
}
}
