/*
 * Keeps two undo memories, one for tags and one for headers, each a linked list whose Last node is
 * the newest entry. Entries of kind _xxx__xxx_xxxx_xx__xx___ open a group and entries of kind
 * _x_xx___x_x___xx_x__x_ close it. Register files each entry into one list by mode, and a close
 * registered straight after its open cancels it. PopTagGroup and PopHeaderGroup unwind the newest
 * group from one list through the parser and a caller's restore callback, re-registering its
 * markers into the other list, with CheckBalance guarding both ends. OpenUnsafe and CloseUnsafe
 * keep a nesting counter, and ShiftPositions, HasMergeBetween and ForgetRange keep stored
 * positions in step with edits.
 */
using System.Linq;
using WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx;

namespace Ixlerio._x__x__x_x_xx_x_xxxx___;
public class StackMergeMemory
{
/// <summary>
/// Used by Replay to re-apply entries, and by CloseUnsafe when the unsafe nesting returns to zero.
/// </summary>
private _x_x__x____xxxx_x_xx___ _parser;
/// <summary>
/// Incremented by OpenUnsafe and decremented by CloseUnsafe; going below zero throws.
/// </summary>
private int _unsafeDepth;
/// <summary>
/// Depth walks run from Last back through Previous, so a closing entry met first lowers the depth
/// and its opening entry brings it back to zero.
/// </summary>
private System.Collections.Generic.LinkedList<_x__x_xx_____xx__x__x__> _tagsMemory =
new System.Collections.Generic.LinkedList<_x__x_xx_____xx__x__x__>();
/// <summary>
/// Filled by Register in mode _x_xx____xxxx__x_x___x_x, which PopTagGroup uses, and emptied
/// whenever mode _x__x_x____xxxx_x__xxx_x or __xx_x_xx_x_xxx_____x_xx reaches the tags memory.
/// </summary>
private System.Collections.Generic.LinkedList<_x__x_xx_____xx__x__x__>
_headersMemory = new System.Collections.Generic.LinkedList<_x__x_xx_____xx__x__x__>();
public StackMergeMemory(_x_x__x____xxxx_x_xx___ parser)
{
_parser = parser;
}
public bool HasTags => _tagsMemory.Last != null;
public bool HasHeaders => _headersMemory.Last != null;
/// <summary>
/// Unlike CleanupAfterError, this empties both memories; _unsafeDepth is left as it is.
/// </summary>
public void Clear()
{
_tagsMemory.Clear();
_headersMemory.Clear();
}
// This method is called when there's been a system error, in order to cleanup anything,
// yet letting some headers 'open' although the actual tags/code separator are closed...
public void CleanupAfterError()
{
_headersMemory.Clear();
}

/// <summary>
/// Example: tags [D1, open x, C2, close x] pops close x (depth -1), then C2, then open x (depth 0)
/// and stops, leaving D1. A trailing entry of any other kind is popped by itself.
/// </summary>
public void PopTagGroup(
_xxx___xxxx__xx_xx_____ position,
System.Action<_xxx___xxxx__xx_xx_____> restore)
{
if (!HasTags)
{
throw new
System.Exception(
Decode(
 "", ""
 ));
}
// Both memories must balance before popping, or this throws.
CheckBalance(true, true);
var depth = 0;
do
{
var merge =
_tagsMemory.Last.Value;
_tagsMemory.RemoveLast();
// Each popped marker is re-registered in mode _x_xx____xxxx__x_x___x_x, which appends it to the
// headers memory, built from this position and the popped entry's name; restore then receives the
// popped entry's stored value.
if (merge.___xxx__xx___xx_x____ ==
_x_x___x__x___x___xxx_xx._xxx__xxx_xxxx_xx__xx___)
{
depth++;
Register(
_x__x_xx_____xx__x__x__._xx_x__x__xx_xxxxx_x___x(
position,
merge._xxxx__x______x____xxxxx), _x_x____xxx_x_xxxxx___x_._x_xx____xxxx__x_x___x_x);
restore(
merge.__xx_xxxx_xxxx_x_xxxxx_);
}
else if (merge.___xxx__xx___xx_x____ ==
_x_x___x__x___x___xxx_xx._x_xx___x_x___xx_x__x_)
{
depth--;
Register(
_x__x_xx_____xx__x__x__._x__xxx__x_x_x_xx__xx_xx(
position,
merge._xxxx__x______x____xxxxx), _x_x____xxx_x_xxxxx___x_._x_xx____xxxx__x_x___x_x);
restore(
merge.__xx_xxxx_xxxx_x_xxxxx_);
}
else if (merge.___xxx__xx___xx_x____ ==
_x_x___x__x___x___xxx_xx.__x___xx_____xxx______xx)
{
// For this kind restore runs before the replay; in the final branch the order is reversed.
restore(
merge.__xx_xxxx_xxxx_x_xxxxx_);
Replay(
merge,
_x_x____xxx_x_xxxxx___x_._x_xx____xxxx__x_x___x_x,
position);
}
else
{
// Replay throws for any kind other than the two it handles.
Replay(
merge,
_x_x____xxx_x_xxxxx___x_._x_xx____xxxx__x_x___x_x,
position);
restore(
merge.__xx_xxxx_xxxx_x_xxxxx_);
}
} while (depth != 0);
// The entries just appended to the headers memory must balance too, or this throws.
CheckBalance(true, true);
}
/// <summary>
/// Mirrors PopTagGroup with the memories swapped: the group comes off the headers memory, and its
/// markers are re-registered in mode _x__xxx___x_x_x___xx__x_, which appends them to the tags
/// memory.
/// </summary>
public void PopHeaderGroup(
_xxx___xxxx__xx_xx_____ position,
System.Action<_xxx___xxxx__xx_xx_____> restore)
{
if (!HasHeaders)
{
throw new
System.Exception(
Decode(
 "", ""
 ));
}
CheckBalance(true, true);
var depth = 0;
do
{
var merge =
_headersMemory.Last.Value;
_headersMemory.RemoveLast();
if (merge.___xxx__xx___xx_x____ ==
_x_x___x__x___x___xxx_xx._xxx__xxx_xxxx_xx__xx___)
{
depth++;
Register(
_x__x_xx_____xx__x__x__._xx_x__x__xx_xxxxx_x___x(
position,
merge._xxxx__x______x____xxxxx), _x_x____xxx_x_xxxxx___x_._x__xxx___x_x_x___xx__x_);
restore(
merge.__xx_xxxx_xxxx_x_xxxxx_);
}
else if (merge.___xxx__xx___xx_x____ ==
_x_x___x__x___x___xxx_xx._x_xx___x_x___xx_x__x_)
{
depth--;
Register(
_x__x_xx_____xx__x__x__._x__xxx__x_x_x_xx__xx_xx(
position,
merge._xxxx__x______x____xxxxx), _x_x____xxx_x_xxxxx___x_._x__xxx___x_x_x___xx__x_);
restore(
merge.__xx_xxxx_xxxx_x_xxxxx_);
}
else if (merge.___xxx__xx___xx_x____ ==
_x_x___x__x___x___xxx_xx.__x___xx_____xxx______xx)
{
restore(
merge.__xx_xxxx_xxxx_x_xxxxx_);
Replay(
merge,
_x_x____xxx_x_xxxxx___x_._x__xxx___x_x_x___xx__x_,
position);
}
else
{
Replay(
merge,
_x_x____xxx_x_xxxxx___x_._x__xxx___x_x_x___xx__x_,
position);
restore(
merge.__xx_xxxx_xxxx_x_xxxxx_);
}
} while (depth != 0);
CheckBalance(true, true);
}
/// <summary>
/// Counts opening entries up and closing ones down, newest to oldest, and logs then throws if the
/// tags total differs from expectedTagDepth or the headers total is not zero. The trace shows each
/// marker as '&gt;' or '&lt;' repeated by the absolute running depth, then its name; one builder is
/// shared, so a header failure also shows the tag trace.
/// </summary>
internal void CheckBalance(bool checkTags, bool checkHeaders, int expectedTagDepth = 0)
{
var depth = 0;
System.Collections.Generic.LinkedListNode<_x__x_xx_____xx__x__x__> node;
var trace = new System.Text.StringBuilder();
if (checkTags)
{
node = _tagsMemory.Last;
for (; node != null; node = node.Previous)
{
if (node.Value.___xxx__xx___xx_x____ ==
_x_x___x__x___x___xxx_xx._xxx__xxx_xxxx_xx__xx___)
{
depth++;
trace.Append(new string('>',
System.Math.Abs(depth)));
trace.Append(node.Value._xxxx__x______x____xxxxx + Decode(
 "³", "¡\u001B×%\u00ADZS\u0001\u0016)"
 ));
}
else if (node.Value.___xxx__xx___xx_x____ ==
_x_x___x__x___x___xxx_xx._x_xx___x_x___xx_x__x_)
{
depth--;
trace.Append(new string('<',
System.Math.Abs(depth)));
trace.Append(node.Value._xxxx__x______x____xxxxx + Decode(
 "B", ""
 ));
}
}
if (depth != expectedTagDepth)
{
Log.__xx_xx_xxxxxx_x_____xxx(
WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_xxxx__x_xxx__x______.FormatMessage(
 Decode(
 "ûÛØ¬ê½±¬\u0092Í\u0093\u0089l\u007Fa8{C]@Sb #w)\u0017\u0003\u001D\u001D¯¨èäòÑÛöÜ°³¦ïü", "" 
 )+ depth.ToString() + Decode(
 "[¯©õïîÀÏÇß¥è", "" 
 )+ expectedTagDepth.ToString() +
 Decode(
 "", "ÐÌÔµeWç9" 
 )+ trace.ToString()));
throw new
System.Exception(
Decode(
 "", "'»]\u0096¸*\u001A" 
 )+ depth + Decode(
 "46\u0002LHG[&86>A", "T6ö\u0092F" 
 )+ expectedTagDepth + Decode(
 "", "vrA¦C\u0093n!\u009E" 
 )+ trace.ToString());
}
}
if (checkHeaders)
{
// Resets the counter so the tag total does not carry into the header check.
depth = 0;
node = _headersMemory.Last;
for (; node != null; node = node.Previous)
{
if (node.Value.___xxx__xx___xx_x____ ==
_x_x___x__x___x___xxx_xx._xxx__xxx_xxxx_xx__xx___)
{
depth++;
trace.Append(new string('>',
System.Math.Abs(depth)));
trace.Append(node.Value._xxxx__x______x____xxxxx + Decode(
 ":", "\u008Eb\u000B4" 
 ));
}
else if (node.Value.___xxx__xx___xx_x____ ==
_x_x___x__x___x___xxx_xx._x_xx___x_x___xx_x__x_)
{
depth--;
trace.Append(new string('<',
System.Math.Abs(depth)));
trace.Append(node.Value._xxxx__x______x____xxxxx + Decode(
 "\u0089", "JK\u0095X°Å\"\u001BA\u0086ËIÜ\u000E" 
 ));
}
}
if (depth != 0)
{
Log.__xx_xx_xxxxxx_x_____xxx(
WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_xxxx__x_xxx__x______.FormatMessage(
 Decode(
 "", "`\u0011dó^;Ø" 
 )+ depth + Decode(
 "", "A\u0015÷ñT2\u007FqMÁn\u00AD" 
 )+ 0 + Decode(
 "ÜÙFz`cmmOA\u0003J", "\u0010Á¿a\u0018" 
 )+ trace.ToString()));
throw new
System.Exception(
Decode(
 "\u0090¬´¸þ\u0089\u0085\u0080\u008E\"nbxkU\u000CW_1<'v4\u0017K\u0005\u000Bïéé»¼ÄØÞÍÏ\u0082¨¤¯\u008AÓÐ", "\u0090)Û-C\u0093;\"" 
 )+ depth + Decode(
 "¶°\u0084ÎÊÉ¥¤º°¸Ã", "ÔO\u009BÖ½²-\n¢ÃÑ" 
 )+ 0 + Decode(
 "", "\u009Eb]à>\u0003×Ò" 
 )+ trace.ToString());
}
}
}
/// <summary>
/// Re-applies one entry through the parser. It returns the parser's result for kind
/// _xxxx_x___xxxx_xx_x, or the entry's own __xx__xxxxxxx_x__xxx for kind __x___xx_____xxx______xx;
/// any other kind throws.
/// </summary>
private __x_xx_x_xx___x__x____xx Replay(
_x__x_xx_____xx__x__x__ merge,
_x_x____xxx_x_xxxxx___x_ mode,
_xxx___xxxx__xx_xx_____ position)
{
if (merge.___xxx__xx___xx_x____ ==
_x_x___x__x___x___xxx_xx._xxxx_x___xxxx_xx_x)
{
return _parser._x___xxx_x__x_xx__x_x__(
merge.__xx__xxxxxxx_x__xxx,
merge._____x__xx___xx_____,
mode,
position, out _, out _, false, false);
}
else if (merge.___xxx__xx___xx_x____ ==
_x_x___x__x___x___xxx_xx.__x___xx_____xxx______xx)
{
_parser._xxxx_xx____xxxxxx__x__(
merge.__xx__xxxxxxx_x__xxx,
merge._x__xxxxxxx__x_xxxx____x,
mode,
position, out _);
return merge.__xx__xxxxxxx_x__xxx;
}
else
{
throw new
System.Exception(
Decode(
 "û×¶¦¢¼¸Ã\u009F\u009F\u009Co'ovhJE_\u0018K?=1{", "YAÂUþ\u0083MXY\u0088" 
 )+ merge.___xxx__xx___xx_x____);
}
}
public void Register(
_x__x_xx_____xx__x__x__ merge,
_x_x____xxx_x_xxxxx___x_ mode)
{
Register(
merge, mode, false);
}
/// <summary>
/// Example: with tags [open p, open q], registering close q in a tags mode removes open q rather
/// than storing the close, leaving [open p].
/// </summary>
private void Register(
_x__x_xx_____xx__x__x__ merge,
_x_x____xxx_x_xxxxx___x_ mode,
bool insertBeforeOpenGroup)
{
// Inserting before the newest group is allowed only for an opening entry in mode
// _x__x_x____xxxx_x__xxx_x; anything else throws InvalidOperationException.
if (insertBeforeOpenGroup)
if (merge.___xxx__xx___xx_x____ !=
_x_x___x__x___x___xxx_xx._xxx__xxx_xxxx_xx__xx___ ||
mode !=
_x_x____xxx_x_xxxxx___x_._x__x_x____xxxx_x__xxx_x)
{
throw new
System.InvalidOperationException(
 Decode(
 "8ãç·ã¾ÈÉÁÝ¤è¡¹³É\u008C\u0080\u0096tx/atPC\u0012I2\"8<3\u0016\u0019Q\u0019\u001Còäûõ", "" 
 ));
}
// A closing entry outside mode _x_xx____xxxx__x_x___x_x needs an opening entry with an equal name
// somewhere in the tags memory, not necessarily the last one.
if (merge.___xxx__xx___xx_x____ ==
_x_x___x__x___x___xxx_xx._x_xx___x_x___xx_x__x_ &&
mode !=
_x_x____xxx_x_xxxxx___x_._x_xx____xxxx__x_x___x_x &&
_tagsMemory.Count(
entry => entry.___xxx__xx___xx_x____ ==
_x_x___x__x___x___xxx_xx._xxx__xxx_xxxx_xx__xx___ &&
entry._xxxx__x______x____xxxxx ==
merge._xxxx__x______x____xxxxx) == 0)
throw new System.Exception(Decode(
 "¨\u0082Ô\u0096b~rpvHJ\u0014h6(\"#\u0019\u0017\u0003\u0006\n¡îàãóÀ\u008BÅÐ´¯î¼¸Ã", "ã§\tR@]C=£Q\u000Cd" 
 ) + merge._xxxx__x______x____xxxxx);
switch (mode)
{
case _x_x____xxx_x_xxxxx___x_._x__x_x____xxxx_x__xxx_x:
case _x_x____xxx_x_xxxxx___x_.__xx_x_xx_x_xxx_____x_xx:
case _x_x____xxx_x_xxxxx___x_.__x_x_xxx_x__xx___x____:
case _x_x____xxx_x_xxxxx___x_._x__xxx___x_x_x___xx__x_:
{
var groupStart =
FindGroupStart(_tagsMemory);
// The inserted entry takes the group start's stored restore value, so popping it later restores
// the same state as that group.
if (insertBeforeOpenGroup && groupStart != null)
{
merge.__xx_xxxx_xxxx_x_xxxxx_ =
groupStart.Value.__xx_xxxx_xxxx_x_xxxxx_;
_tagsMemory.AddBefore(
groupStart,
merge);
}
else if (merge.___xxx__xx___xx_x____ ==
_x_x___x__x___x___xxx_xx._x_xx___x_x___xx_x__x_ &&
_tagsMemory.Last.Value.___xxx__xx___xx_x____ ==
_x_x___x__x___x___xxx_xx._xxx__xxx_xxxx_xx__xx___)
_tagsMemory.RemoveLast();
else
_tagsMemory.AddLast(merge);
// These two modes also drop every header entry.
if (mode ==
_x_x____xxx_x_xxxxx___x_._x__x_x____xxxx_x__xxx_x ||
mode ==
_x_x____xxx_x_xxxxx___x_.__xx_x_xx_x_xxx_____x_xx)
_headersMemory.Clear();
}
break;
// This mode only appends to the headers memory, with no cancelling and no name check.
case _x_x____xxx_x_xxxxx___x_._x_xx____xxxx__x_x___x_x:
_headersMemory.AddLast(merge);
break;
// Entries in this mode are not recorded.
case _x_x____xxx_x_xxxxx___x_._____xxx__xx__xx_____xx:
break;
default:
throw new System.Exception(Decode(
 "RL_Q[W!l29\u0015\u0001\0\u0018]÷äçëÃÂ", "£LèB\u0086oÙ\u001A" 
 ));
}
}
/// <summary>
/// Walks back and returns the first node where the running depth is zero again, which is the oldest
/// node of the newest group. Example: [D, open p, C, close p] gives open p; a trailing non-marker
/// entry returns itself; an empty list gives null.
/// </summary>
private static
System.Collections.Generic.LinkedListNode<_x__x_xx_____xx__x__x__> FindGroupStart(
System.Collections.Generic.LinkedList<_x__x_xx_____xx__x__x__> memory)
{
var depth = 0;
for (var node = memory.Last;
node != null;
node = node.Previous) {
if (node.Value.___xxx__xx___xx_x____ ==
_x_x___x__x___x___xxx_xx._xxx__xxx_xxxx_xx__xx___)
depth++;
else if (node.Value.___xxx__xx___xx_x____ ==
_x_x___x__x___x___xxx_xx._x_xx___x_x___xx_x__x_)
depth--;
if (depth == 0)
{
return node;
}
}
return null;
}
internal void OpenUnsafe(
_xxx___xxxx__xx_xx_____ position,
string name,
bool insertBeforeOpenGroup = false) {
// With insertBeforeOpenGroup the entry goes in front of the newest tag group rather than at the
// end; either way this mode clears the headers memory.
Register(
_x__x_xx_____xx__x__x__._x__xxx__x_x_x_xx__xx_xx(
position, name),
_x_x____xxx_x_xxxxx___x_._x__x_x____xxxx_x__xxx_x,
insertBeforeOpenGroup);
_unsafeDepth++;
}

internal void CloseUnsafe(
_xxx___xxxx__xx_xx_____ position,
string name)
{
// The entry is registered before the counter check, so a surplus close is still recorded when the
// exception is thrown.
Register(
_x__x_xx_____xx__x__x__._xx_x__x__xx_xxxxx_x___x(
position, name),
_x_x____xxx_x_xxxxx___x_._x__x_x____xxxx_x__xxx_x);
_unsafeDepth--;
if (_unsafeDepth < 0)
{
throw new System.Exception(Decode(
 "\u0095\u0087\u008E\u0091\u0083\u0097ph4nLM_\u0017Y7#&*A\u000C\n\u0006\tì¥²ÊÔÈÞòÎ¬¿¡±±\u0081¬\u0097\u008Fje\u007Fk?ELXW'-p 7\u0011\u0004\u001C\u000Fõ¨â÷éÇÃÛ×§ç\u009D¡½\u0091\u009E¶\u008Aor~|rDkRLV)#'", "F8rê×¢\u001F" 
 ));
}
// Only the close that brings the nesting back to zero notifies the parser.
if (_unsafeDepth == 0)
_parser.__x_xx___x_xxxxx_x_x_x();
}
internal bool IsInUnsafe =>
_unsafeDepth > 0;

internal string?
CurrentOpenTag
{
get
{
// Gives the newest opening entry not matched by a later closing one. Example: [open a, open b,
// close b] walks close b (-1), open b (0), open a (1) and returns a; it returns null if there is
// none.
var depth = 0;
for (var node = _tagsMemory.Last;
node != null;
node = node.Previous)
if (node.Value.___xxx__xx___xx_x____ ==
_x_x___x__x___x___xxx_xx._x_xx___x_x___xx_x__x_)
depth--;
else if (node.Value.___xxx__xx___xx_x____ ==
_x_x___x__x___x___xxx_xx._xxx__xxx_xxxx_xx__xx___)
{
depth++;
if (depth > 0)
return node.Value._xxxx__x______x____xxxxx;
}
return null;
}
}
/// <summary>
/// Both lists are scanned until some entry answers true for the range.
/// </summary>
internal bool
HasMergeBetween(__x_xx_x_xx___x__x____xx start,
__x_xx_x_xx___x__x____xx end)
{
foreach (var merge in _tagsMemory)
{
if (merge._x_x_xx__x_xx___xx__x_(start,
end)) return true;
}

foreach (var merge in _headersMemory)
{
if (merge._x_x_xx__x_xx___xx__x_(start,
end)) return true;
}
return false;
}
/// <summary>
/// Every entry in both memories receives from and offset and applies the shift itself.
/// </summary>
internal void ShiftPositions(__x_xx_x_xx___x__x____xx from,
int offset)
{
foreach (var merge in _tagsMemory)
{
merge.___x_xx___x____xxx____x_(from, offset);
}
foreach (var merge in _headersMemory)
{
merge.___x_xx___x____xxx____x_(from, offset);
}
}
internal void ForgetRange(__x_xx_x_xx___x__x____xx start,
__x_xx_x_xx___x__x____xx end)
{
ForgetRange(
_tagsMemory,
start,
end);
ForgetRange(
_headersMemory,
start,
end);
}

/// <summary>
/// Walks back to the newest entry matching the range, then removes it and every older entry. If the
/// match lies inside a group, the cut moves to the node where that group was entered, so the whole
/// group goes. Example: [E1, open, E2, close, E3] with E2 matching sets groupStart at close, cuts
/// there, and leaves only E3.
/// </summary>
private void ForgetRange(
System.Collections.Generic.LinkedList<_x__x_xx_____xx__x__x__>
memory,
__x_xx_x_xx___x__x____xx start,
__x_xx_x_xx___x__x____xx end)
{
var depth = 0;
System.Collections.Generic.LinkedListNode<_x__x_xx_____xx__x__x__>?
groupStart = null, cutNode = null;
for (var node = memory.Last;
node != null;
node = node.Previous)
{
var merge = node.Value;
var previousDepth = depth;
if (merge.___xxx__xx___xx_x____ ==
_x_x___x__x___x___xxx_xx._xxx__xxx_xxxx_xx__xx___)
depth++;
else if (merge.___xxx__xx___xx_x____ ==
_x_x___x__x___x___xxx_xx._x_xx___x_x___xx_x__x_)
depth--;
// groupStart marks the node where the depth left zero, which is the newest node of the enclosing
// group; it is reset once the depth returns to zero.
if (previousDepth != depth)
if (previousDepth == 0)
groupStart = node;

if (depth == 0)
groupStart = null;

if (merge._x_x_xx__x_xx___xx__x_(start,
end))
{
if (groupStart != null)
{
cutNode = groupStart;
break;
}
cutNode = node;
break;
}
}
if (cutNode != null)
{
RemoveUpTo(memory, cutNode);
}
}

/// <summary>
/// Removes the given node and all nodes before it and keeps the later ones; when the node is last,
/// the list is simply cleared.
/// </summary>
private
void RemoveUpTo(System.Collections.Generic.LinkedList<_x__x_xx_____xx__x__x__>
memory,
System.Collections.Generic.LinkedListNode<_x__x_xx_____xx__x__x__>
node)
{
System.Collections.Generic.LinkedListNode<_x__x_xx_____xx__x__x__>? next =
node.Next;
if (next == null)
memory.Clear();
else
while (next.Previous != null)
{
memory.Remove(next.Previous);
}
}
/// <summary>
/// XORs each char of data with (seed + i * 7) % 255, where seed is the sum of the key's first four
/// chars, truncated to a char.
/// </summary>
private static string Decode(string data, string key)
{
char seed = (char)(key[0] + key[1] + key[2] + key[3]);
char[] chars = data.ToCharArray();
for (int i = 0; i < chars.Length; i++)
chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
return new string(chars);
}
/// <summary>
/// Shared by all instances and created once when the type initializes.
/// </summary>
private static readonly ILogger Log =
WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_x_xxxxxxxx__x__x.GetLogger(
 Decode(
 "gV@ f\u000299\u0001\u0007\\,îãáØýÍËÖÝÍ", "" 
 ));
}
