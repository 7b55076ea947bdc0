/*
 * This part of an abstract partial class answers thought-centred queries and edits by handing each
 * call to a static helper, usually passing along an identifier held in a shared field. Every
 * range-and-scope query also receives a set of thought ids taken from calendar events, but that
 * set is built only when the scope is Complete and is null otherwise. Attachment content can be
 * uploaded from a stream or from a file path, and only the path variant runs a follow-up step
 * afterward. Two boolean setters share one refresh routine. After either flag changes, that
 * routine chooses the thought to show: either the first history entry still visible under both
 * flags, or a reset to the active thought.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio._xx_xx_x___xxx_x_xx__;
using WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_;
using WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._xxx_xxxxx__xxx__xxxx___;
using WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx;
namespace WelreLio._x____xx_x__x_____x__;
public abstract partial class __xx__x__xx____x__xx_x
{
public _xx__x_x__x___x____x<_x___xxx_xxxx_x___x_xx_x> _x_x_x__xx___xx_xxx__(List<Guid> thoughtIds, bool includeAll)
{
return __x__x_x____x__x__x_xx_x._x_x__xxx___xxx__xxxx(_x_x_xxxxx_xx___x_x_____, thoughtIds, includeAll);
}
public _x_x_xxxx___x__xxx_xx_x_ ___x__x___x____xx__x_xxx(Guid thoughtId)
{
return __x__x_x____x__x__x_xx_x._x_x_x_xx_x_______x_____(_x_x_xxxxx_xx___x_x_____, thoughtId);
}
/// <summary>
/// Builds the id set that the range queries pass on. For example, with scope Complete and three
/// calendar events in the range, two of which have SourceType Thought, the result holds those two
/// SourceIds, and repeated ids collapse into one because the result is a HashSet.
/// </summary>
private HashSet<Guid> ___x_x_____x_____xx_x_x_(DateTime startDate, DateTime endDate, ___x_xxxx_x___x_xxxxxx scope)
{
// Any scope other than Complete yields null, not an empty set, so the helpers receive null and can
// tell "not computed" apart from "no matching events".
if (scope != ___x_xxxx_x___x_xxxxxx.Complete)
{
return null;
}
return [.. _x_xxxx_xxx_xxxxx_x___x_(startDate, endDate, false).CalendarEvents.Where(calendarEvent => calendarEvent.SourceType == _x_xxxx_xx__x_xxxx_xx__x._xxx_x__xx_xxxxx_xxx__x_.Thought).Select(calendarEvent => calendarEvent.SourceId.Value)];
}
public _xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx._xxxx_x_xx__xxx___x_x_xx __xxx__x_xxx_x__xxxx___x(Guid thoughtId, DateTime startDate, DateTime endDate, ___x_xxxx_x___x_xxxxxx scope, int limit, _xxx___xx_xx____xx_xxx order, ______xxx_x_xx_x____xxx_ options, string text)
{
return __x__x_x____x__x__x_xx_x._xx__x_xxxxxxx_x___xx__(__x_x_x_x_x_x___x_xx.__x__xx_____xx_x___x__x_, thoughtId, startDate, endDate, scope, limit, order, options, text, ___x_x_____x_____xx_x_x_(startDate, endDate, scope));
}
public _xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx._xxxx_x_xx__xxx___x_x_xx _x__xxxxx_x__x_x_x_xx_x(Guid thoughtId, DateTime startDate, DateTime endDate, ___x_xxxx_x___x_xxxxxx scope, int limit, _xxx___xx_xx____xx_xxx order, ______xxx_x_xx_x____xxx_ options, string text)
{
return __x__x_x____x__x__x_xx_x.__xxx__xx_xxx_x___xxx__x(__x_x_x_x_x_x___x_xx.__x__xx_____xx_x___x__x_, thoughtId, startDate, endDate, scope, limit, order, options, text, ___x_x_____x_____xx_x_x_(startDate, endDate, scope));
}
public _xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx._xxxx_x_xx__xxx___x_x_xx _______x_x_xx___x_x(Guid thoughtId, DateTime startDate, DateTime endDate, ___x_xxxx_x___x_xxxxxx scope, int limit, _xxx___xx_xx____xx_xxx order, ______xxx_x_xx_x____xxx_ options, string text)
{
return __x__x_x____x__x__x_xx_x._xxxx___xx_x__x__xx_x__x(__x_x_x_x_x_x___x_xx.__x__xx_____xx_x___x__x_, thoughtId, startDate, endDate, scope, limit, order, options, text, ___x_x_____x_____xx_x_x_(startDate, endDate, scope));
}
public _xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx._xxxx_x_xx__xxx___x_x_xx _xxx___x_xxx_x__xx__x_x_(Guid thoughtId, List<Guid> typeIds, List<Guid> tagIds, List<Guid> excludedIds, DateTime startDate, DateTime endDate, ___x_xxxx_x___x_xxxxxx scope, int limit, _xxx___xx_xx____xx_xxx order, ______xxx_x_xx_x____xxx_ options, string text)
{
return __x__x_x____x__x__x_xx_x.__x___x__xxx__xxx_x__x_(__x_x_x_x_x_x___x_xx.__x__xx_____xx_x___x__x_, thoughtId, typeIds, tagIds, excludedIds, startDate, endDate, scope, limit, order, options, text, ___x_x_____x_____xx_x_x_(startDate, endDate, scope));
}
public _xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx._xxxx_x_xx__xxx___x_x_xx _xx_x___x_xxx_xxx__(Guid thoughtId, int limit, _xxx___xx_xx____xx_xxx order, ______xxx_x_xx_x____xxx_ options, string text)
{
return __x__x_x____x__x__x_xx_x._____x_xxx_x_xx__x__x__x(__x_x_x_x_x_x___x_xx.__x__xx_____xx_x___x__x_, thoughtId, limit, order, options, text);
}
public _xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx._xxxx_x_xx__xxx___x_x_xx _xxxxx_x_xxxxx___xx_xx_(Guid thoughtId, DateTime startDate, DateTime endDate, ___x_xxxx_x___x_xxxxxx scope, int limit, _xxx___xx_xx____xx_xxx order, ______xxx_x_xx_x____xxx_ options, string text)
{
return __x__x_x____x__x__x_xx_x._____x_x_x_xxx______x_xx(__x_x_x_x_x_x___x_xx.__x__xx_____xx_x___x__x_, thoughtId, startDate, endDate, scope, limit, order, options, text);
}
public _xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx._xxxx_x_xx__xxx___x_x_xx _____xxxxxxx___xxxx_xxx(Guid thoughtId, __xx_x__x_xx__x______x_x kind, string name, int depth, DateTime startDate, DateTime endDate, ___x_xxxx_x___x_xxxxxx scope, int limit, _xxx___xx_xx____xx_xxx order, ______xxx_x_xx_x____xxx_ options, string text)
{
return __x__x_x____x__x__x_xx_x.___x_xx_xx__xxxxx____x_x(__x_x_x_x_x_x___x_xx.__x__xx_____xx_x___x__x_, thoughtId, kind, name, depth, startDate, endDate, scope, limit, order, options, text, ___x_x_____x_____xx_x_x_(startDate, endDate, scope));
}
public _xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx._xxxx_x_xx__xxx___x_x_xx _xxxx_xx_x_x_x__x_x_x_xx(Guid thoughtId, DateTime startDate, DateTime endDate, ___x_xxxx_x___x_xxxxxx scope, int limit, _xxx___xx_xx____xx_xxx order, ______xxx_x_xx_x____xxx_ options, string text)
{
return __x__x_x____x__x__x_xx_x._xxxx_x_x___xxx_xx__x(__x_x_x_x_x_x___x_xx.__x__xx_____xx_x___x__x_, thoughtId, startDate, endDate, scope, limit, order, options, text, ___x_x_____x_____xx_x_x_(startDate, endDate, scope));
}
public _xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx.___xxx__x_xxxx_xxx_xxxx _x__xxxxxxx__xxx__x____x(Guid thoughtId, int offset, int count)
{
// The page is fetched by offset and count, and only its inner collection is handed on to the
// loader.
_x_xxx_x_x_x___x_xxx___ page = __x__x_x____x__x__x_xx_x.__xxx_xx____x_xx___(thoughtId, offset, count);
return __xxx_xxxx__x_x_x__x__xx(page._x_x_xxxxxx_xx_x_x__, true);
}
public void _x_x__xxxxxx__xx_x__x_x_(Guid attachmentId, Stream content)
{
__x__x_x____x__x__x_xx_x._xxx_x_x__xx__xxx_xx_xxx(__x_x_x_x_x_x___x_xx.__x__xx_____xx_x___x__x_, attachmentId, content);
}
public void _x_x__xxxxxx__xx_x__x_x_(Guid attachmentId, string filePath)
{
// The using block disposes the file stream once the upload returns or throws, so the file handle
// is never held past this call.
using (FileStream stream = File.OpenRead(filePath))
{
__x__x_x____x__x__x_xx_x._xxx_x_x__xx__xxx_xx_xxx(__x_x_x_x_x_x___x_xx.__x__xx_____xx_x___x__x_, attachmentId, stream);
}
// This step runs only after the stream is closed and only when the upload did not throw.
___x_xx_x_x__x______x___(__x_valleren__xx_(attachmentId));
}
public void _xx__xx_x___x_x_xx__(bool value)
{
// Returning early when the value is unchanged skips the call below and the whole view refresh.
if (______x__xx__xx___xx__x_ == value)
{
return;
}
// The field is assigned first because the refresh routine reads the flag fields directly.
______x__xx__xx___xx__x_ = value;
___xxxx_xxx_xxx_xxx_x_._xxxxxx___x_xx___x_x_x(__x_x_x_x_x_x___x_xx);
__xx__x_x__xx__xxxx();
}
public void __xxx_____xx_____x_xx__(bool value)
{
if (_xx__x_x_xx__x____xx_x_x == value)
{
return;
}
_xx__x_x_xx__x____xx_x_x = value;
___xxxx_xxx_xxx_xxx_x_._xxxxxx___x_xx___x_x_x(__x_x_x_x_x_x___x_xx);
__xx__x_x__xx__xxxx();
// A command is built and sent only when the flag turns on. Turning it off changes the view but
// sends nothing.
if (_xx__x_x_xx__x____xx_x_x)
{
____xxx_x_xxx__xx_x_x__ command = ____xxx_x_xxx__xx_x_x__.__x_x_x___xxx__xxx_x_xxx(___x__xx_x___xxx_x__xxx_.GetText(__x_xxxx____xxxxxx____x_("", "8ïF\u0081ôù\u000Ed"), 0, false), __x__x___x____x___x_x_x_, ____xxx_x_xxx__xx_x_x__._x__xx_xxx_xxxx__xxxxxxx.__x_x__x_xxxxx__x_x, _xx_xxx____x_x______xx_x.___x__x_xxxx__xx_xxxxx);
__xx___xxxx_x__x___xxx._xxx_x__x_x__x__x_xx__x_(command);
}
}
/// <summary>
/// Decides which thought becomes current after a flag change. When the first flag is on and the
/// second is off, it resets straight to the active thought. Otherwise it works out whether the
/// active thought is now hidden and whether the history should be searched for a replacement.
/// </summary>
private void __xx__x_x__xx__xxxx()
{
bool resetToActive = false;
if (______x__xx__xx___xx__x_ && !_xx__x_x_xx__x____xx_x_x)
{
resetToActive = true;
}
else
{
Guid? targetId = null;
______x_x_x_xxxxx_x__x_x targetThought = null;
bool searchHistory = false;
bool activeHidden = false;
if (!______x__xx__xx___xx__x_)
{
// With the first flag off, a ForgottenDateTime on the active thought marks it hidden. A null
// active thought gives false through the null-conditional.
activeHidden = __x_xx_x________xx__x_x_?.ForgottenDateTime != null;
// Because && binds tighter than ||, history is searched when the active thought is hidden, or when
// the view mode matches and the other referenced thought is forgotten.
searchHistory = activeHidden || __x_xxx_x__x_x__x_x_.__x___x__xxx___x__x_xxxx.ViewMode == __x__xxxx_x_xx__x_xxxxx_.___xx_xx__xx_x___x_x_x_x.___xx_xxxx_x__xxxx_____x && __x_xxx_x__x_x__x_x_._____x_x_xxx__xx__xxx?.ForgottenDateTime != null;
}
if (_xx__x_x_xx__x____xx_x_x)
{
// The |= keeps the result of the previous block, so under the second flag an ACType of 1 also
// counts as hidden.
activeHidden |= __x_xx_x________xx__x_x_?.ACType == 1;
searchHistory |= activeHidden || __x_xxx_x__x_x__x_x_.__x___x__xxx___x__x_xxxx.ViewMode == __x__xxxx_x_xx__x_xxxxx_.___xx_xx__xx_x___x_x_x_x.___xx_xxxx_x__xxxx_____x && __x_xxx_x__x_x__x_x_._____x_x_xxx__xx__xxx?.ACType == 1;
}
if (searchHistory)
{
List<Guid> historyIds = ____x__xxxxxxxx__xxxx_xx._x_x_x_x__xx_x_x___xx();
// A thought stays visible if it is unforgotten or the first flag is on, and if the second flag is
// off or its ACType is not 1.
List<______x_x_x_xxxxx_x__x_x> visibleThoughts = [.. __xxx_xxxx__x_x_x__x__xx(historyIds, true).Thoughts.Where(thought => (______x__xx__xx___xx__x_ || !thought.ForgottenDateTime.HasValue) && (!_xx__x_x_xx__x____xx_x_x || !(thought.ACType == 1)))];
int index = 0;
// History is scanned in order, and the first id found among the visible thoughts wins. For
// example, with history [A, B, C] and A forgotten while the first flag is off, B is chosen at
// index 1.
while (index < historyIds.Count)
{
targetThought = visibleThoughts.FirstOrDefault(thought => thought.Id == historyIds[index]);
if (targetThought != null)
{
// The target id comes from an index lookup on the history source, not from historyIds itself.
targetId = new Guid?(____x__xxxxxxxx__xxxx_xx._x_xx_xxx_xxxxxx_x__(index).Value);
break;
}
index++;
}
if (!targetId.HasValue)
{
// When no history entry is visible, the id from the shared field is used instead, and
// targetThought stays null.
targetId = new Guid?(__x_x_x_x_x_x___x_xx._xx____xx_x_xx_xx___);
}
}
if (targetId.HasValue)
{
// A hidden active thought is replaced by navigating with the id. Otherwise the located thought
// object is passed as found.
if (activeHidden)
{
__xxx__x_______x_x___xx_(targetId.Value, true, null);
}
else
{
__x_xxx_x__x_x__x_x_.___x___x_xxxx_xxxxxxxxx(targetThought);
}
}
else
{
// No history search means no target, so the routine falls back to the active thought.
resetToActive = true;
}
}
// The reset is skipped entirely when there is no active thought.
if (resetToActive && __x_xx_x________xx__x_x_ != null)
{
______x_x_xxxx___x_x_x__(__x_xx_x________xx__x_x_.Id, true, false);
__x_xxx_x__x_x__x_x_._xx_xx_x__xxx___xxxxx__x();
}
}
public _xx_x_xxxx____xx_xxx__ __xx____x_xxxx_x___x_x_x(string name, Guid thoughtId)
{
return __x__x_x____x__x__x_xx_x.____xxxxx__x__xx_xxx___(__x_x_x_x_x_x___x_xx.__x__xx_____xx_x___x__x_, thoughtId, name);
}
public _xx_x_xxxx____xx_xxx__ _x____xx_xxx_x_xx___x_(Guid thoughtId, __xxx___xxxx_xxx_xxxx_xx._xx_xx_x__xxxxxxxx__x_x? kind)
{
return __x__x_x____x__x__x_xx_x._xx__xx___x_x_xxxxxxx_x_(__x_x_x_x_x_x___x_xx.__x__xx_____xx_x___x__x_, thoughtId, kind);
}
public _xx_x_xxxx____xx_xxx__ _xx___x__x____x_(int value, Guid thoughtId)
{
return __x__x_x____x__x__x_xx_x._____x___xx_x___x_xx___x(__x_x_x_x_x_x___x_xx.__x__xx_____xx_x___x__x_, thoughtId, value);
}
public _xx_x_xxxx____xx_xxx__ ___xxx__x___x___xxx_x_(int value, Guid thoughtId)
{
return __x__x_x____x__x__x_xx_x.__xxxx__xxx___x_xxx___x_(__x_x_x_x_x_x___x_xx.__x__xx_____xx_x___x__x_, thoughtId, value);
}
public _xx_x_xxxx____xx_xxx__ ____xxxx__x__xx__xx__x_x(Guid firstId, Guid secondId)
{
return __x__x_x____x__x__x_xx_x._xxxxxxxxx__x_x_xxxxxx_(__x_x_x_x_x_x___x_xx.__x__xx_____xx_x___x__x_, firstId, secondId);
}
}
