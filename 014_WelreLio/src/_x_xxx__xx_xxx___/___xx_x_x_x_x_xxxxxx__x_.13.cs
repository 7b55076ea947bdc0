/*
 * Builds a display summary for one thought from its attachments and returns it wrapped in a
 * service result. The method gathers flags and counts (stored data, files, entry count, a composed
 * path), filters the visible attachments by type and position, then walks an ordered cascade of
 * cases to pick a kind value and an accompanying string such as a location or host. The helper at
 * the end scans a candidate list for an attachment whose extension appears in a shared collection,
 * and the cascade calls it in two places.
 */
#nullable disable

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_;
using WelreLio._x_x_xxx__xx__x_xxx_x___;

namespace WelreLio._x_xxx__xx_xxx___;

public partial class ___xx_x_x_x_x_xxxxxx__x_
{
    /// <summary>
    /// Each branch of the cascade below assigns result exactly once; the first matching case wins,
    /// so reordering the branches changes which kind a thought gets.
    /// </summary>
    ServiceResults._x_xxx_x_x__xxx_x_xx____<_xxx_x_x_xxx_xxxxxxxx_x_.__x__x_xxxxx_x__x__x_xx._x___x____xx_x_xxxx_xxxx> _xxx__xxxx_xxxx__xxx(
        ___x_____x_xxxx__xxxxxxx brain, _xxx_x_x_xxx_xxxxxxxx_x_.___xxxxx_x_xx___xx__xx_ thought
    ) {
        // When the flag on the brain is false, no attachments are read and the base result type's
        // factory supplies the return value instead of a summary.
        if( ! brain.__x_xx_x__xxxxxx_xxx_xx.__xx____x_xx_xxx__xxx___)
            return ServiceResults.ServiceResultBase<ServiceResults._x_xxx_x_x__xxx_x_xx____<_xxx_x_x_xxx_xxxxxxxx_x_.__x__x_xxxxx_x__x__x_xx._x___x____xx_x_xxxx_xxxx>>._xxx_x_xx_xx_x_xx_x___x();

        var attachments = brain._xxx__xx_x_x_x___x.___x_x_______x____x_xxxx(thought.Id);
        var hasData     = false;
        // Picks the most recently modified attachment among those with the flag set; hasData
        // becomes true only if it exists and holds more than zero bytes, so no such attachment
        // leaves it false.
        var latest      = (from l in attachments where l.__x__xxx_______x_____xx_ orderby l.ModificationDateTime descending select l).FirstOrDefault();
        if(latest is { DataLength: > 0 })
            hasData = true;
        // Counts what the store returns for this thought id with the second argument true; the
        // count is passed unchanged into every result.
        var entryCount = brain._xxx__xx_x_x_x___x.___x_xxxx___xxxx_xxx__x_(thought.Id, true).Count();

        var visible =
        (from l in attachments
        where !l.__x__xxx_______x_____xx_ && l.Type != _xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_xxxx___x_x_____x_.__x_xxx_x_____xxx_x__ &&
        l.Type != _xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_xxxx___x_x_____x_._x_x_x__xxxx__xxxxxxx_x &&
        l.Type != _xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_xxxx___x_x_____x_._xxx_xx__xxxx___xxx___x
        orderby l.Position select l).ToList();

        var icon = visible.FirstOrDefault(_ => _.IsIcon);
        
        // The icon is not counted: three visible attachments with one icon give count 2.
        var count = visible.Count;
        if(icon != null) count--;

        var webAttachments   = (from l in visible where l.Type == _xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_xxxx___x_x_____x_.___xxxx__x_x___x_x_x___x select l).ToList();
        var fileAttachments  = (from l in visible where l.Type == _xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_xxxx___x_x_____x_._xxx_____xx_xx____x_x || l.Type == _xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_xxxx___x_x_____x_.___xx_xxxxx_x________xxx select l).ToList();
        // This list keeps every visible attachment except two types, so it can still hold web or
        // file attachments.
        var otherAttachments = (from l in visible where l.Type != _xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_xxxx___x_x_____x_._x_xx_xx__x____x___xxx && l.Type != _xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_xxxx___x_x_____x_.__xxxx__xx__xxxx__xx select l).ToList();
        var fileExtensions   = (from l in fileAttachments select Path.GetExtension(____x__x__x___x_xx____xx.__xx_xxxx_xxxx_x_xxxx_(l.Location, false, true)).ToLower()).Distinct().ToArray();

        var hasFiles = false;
        // hasFiles checks the first file type and a different second type from the one
        // fileAttachments uses, so the two can disagree.
        hasFiles = (from l in visible where l.Type == _xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_xxxx___x_x_____x_._xxx_____xx_xx____x_x || l.Type == _xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_xxxx___x_x_____x_.____x_xxxx_xx_x_x__x_xxx select l).ToList().Count > 0;

        string path = null;
        var pathAttachment = attachments.FirstOrDefault(_ => _.Type == _xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_xxxx___x_x_____x_._xxx_xx__xxxx___xxx___x);
        // The path is built only when an attachment of the excluded type exists in the full list;
        // otherwise it stays null in every result.
        if(pathAttachment != null) path = thought.Id + ___x_xx_x___x_x___xx_xx_("X", "") + __x_xxxxx_xx_xxx____xxx_.___x___xx_x_x__x_xx_x_x._xxxxx_xxx___xxxx__xx_x + ___x_xx_x___x_x___xx_xx_("\u0015", "ªiÏV¢omt\u0012\u0098") + pathAttachment.Location;

        _xxx_x_x_xxx_xxxxxxxx_x_.__x__x_xxxxx_x__x__x_xx._x___x____xx_x_xxxx_xxxx result;

        // With no visible attachments count is 0 here, as it is in the next branch, which passes 0
        // directly.
        if(thought.Kind == _xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_____x___xx_x____x.Tag && visible.Count == 0)
            result = new _xxx_x_x_xxx_xxxxxxxx_x_.__x__x_xxxxx_x__x__x_xx._x___x____xx_x_xxxx_xxxx(_xxx_x_x_xxx_xxxxxxxx_x_.____xxx_xxxx____x_xx_xx.__xxx_xxxxx__xxx_x_xxxx_, "", count, hasData, hasFiles, entryCount, path);
        else if(visible.Count == 0)
            result = new _xxx_x_x_xxx_xxxxxxxx_x_.__x__x_xxxxx_x__x__x_xx._x___x____xx_x_xxxx_xxxx(_xxx_x_x_xxx_xxxxxxxx_x_.____xxx_xxxx____x_xx_xx.___x_x_xxx_x________x__, "", 0, hasData, hasFiles, entryCount, path);
        else if(icon != null)
        {
            // An icon of this type yields its kind with empty text; any other icon passes its own
            // location.
            if(icon.Type == _xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_xxxx___x_x_____x_._x___x__x_____xx___xxx_x)
                result = new _xxx_x_x_xxx_xxxxxxxx_x_.__x__x_xxxxx_x__x__x_xx._x___x____xx_x_xxxx_xxxx(_xxx_x_x_xxx_xxxxxxxx_x_.____xxx_xxxx____x_xx_xx.___xx_x____x__x__x_x_x, "", count, hasData, hasFiles, entryCount, path);
            else
                result = new _xxx_x_x_xxx_xxxxxxxx_x_.__x__x_xxxxx_x__x__x_xx._x___x____xx_x_xxxx_xxxx(_xxx_x_x_xxx_xxxxxxxx_x_.____xxx_xxxx____x_xx_xx._______x_____x____x_, icon.Location, count, hasData, hasFiles, entryCount, path);
        }
        else if(visible.Count == 1 && visible[0].Type == _xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_xxxx___x_x_____x_.___xxxx__x_x___x_x_x___x)
        {
            // A single web attachment whose location starts with the decoded prefix, compared
            // case-insensitively, gets its own kind with no text; otherwise its host is passed.
            if(visible[0].Location.StartsWith(___x_xx_x___x_x___xx_xx_("\u009F\u0098hd{y'", "È\u000E0ë\u0008:à_×C{°\u0015%"), StringComparison.InvariantCultureIgnoreCase))
                result = new _xxx_x_x_xxx_xxxxxxxx_x_.__x__x_xxxxx_x__x__x_xx._x___x____xx_x_xxxx_xxxx(_xxx_x_x_xxx_xxxxxxxx_x_.____xxx_xxxx____x_xx_xx.__x_x_xx_x_x___x__xx_x_, "", count, hasData, hasFiles, entryCount, path);
            else
            {
                var host = ____x__x__x___x_xx____xx._xx_x__xx__x______xxx_x(visible[0].Location);
                result = new _xxx_x_x_xxx_xxxxxxxx_x_.__x__x_xxxxx_x__x__x_xx._x___x____xx_x_xxxx_xxxx(_xxx_x_x_xxx_xxxxxxxx_x_.____xxx_xxxx____x_xx_xx._x_x__xx_____xxxxxxx__x, host, count, hasData, hasFiles, entryCount, path);
            }
        }
        else
        {
            // && binds tighter than ||, so this reads Count == 1 and ((flag false and first type)
            // or second type): with the flag set, a first-type attachment fails here, while a
            // second-type one passes either way.
            if(visible.Count == 1 && (!___xx______xxxx__x__x_xx._x_x_x____xx______xx_x_ && visible[0].Type == _xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_xxxx___x_x_____x_._xxx_____xx_xx____x_x || visible[0].Type == _xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_xxxx___x_x_____x_.___xx_xxxxx_x________xxx))
            {
                var extension = Path.GetExtension(____x__x__x___x_xx____xx.__xx_xxxx_xxxx_x_xxxx_(visible[0].Location, false, true)).ToLower();
                // Extensions in the shared collection give one kind with the location, all others
                // a second kind, both carrying the location.
                if(____x__x_x__xx__xx_x__x.Contains(extension))
                    result = new _xxx_x_x_xxx_xxxxxxxx_x_.__x__x_xxxxx_x__x__x_xx._x___x____xx_x_xxxx_xxxx(_xxx_x_x_xxx_xxxxxxxx_x_.____xxx_xxxx____x_xx_xx._______x_____x____x_, visible[0].Location, count, hasData, hasFiles, entryCount, path);
                else
                    result = new _xxx_x_x_xxx_xxxxxxxx_x_.__x__x_xxxxx_x__x__x_xx._x___x____xx_x_xxxx_xxxx(_xxx_x_x_xxx_xxxxxxxx_x_.____xxx_xxxx____x_xx_xx.___x_x_x____x__xxx___x, visible[0].Location, count, hasData, hasFiles, entryCount, path);
            }
            else if(webAttachments.Count> 0 && fileAttachments.Count == 0)
            {
                var firstHost = ____x__x__x___x_xx____xx._xx_x__xx__x______xxx_x(webAttachments[0].Location);
                // Compares every web host to the first and stops at the first mismatch; all
                // matching reports that host, any mismatch reports a mixed kind with empty text.
                var sameHost = true;
                foreach(var l in webAttachments)
                    if(____x__x__x___x_xx____xx._xx_x__xx__x______xxx_x(l.Location) != firstHost)
                    {
                        sameHost = false;
                        break;
                    }

                if(sameHost)
                    result = new _xxx_x_x_xxx_xxxxxxxx_x_.__x__x_xxxxx_x__x__x_xx._x___x____xx_x_xxxx_xxxx(_xxx_x_x_xxx_xxxxxxxx_x_.____xxx_xxxx____x_xx_xx._x_x__xx_____xxxxxxx__x, firstHost, count, hasData, hasFiles, entryCount, path);
                else
                    result = new _xxx_x_x_xxx_xxxxxxxx_x_.__x__x_xxxxx_x__x__x_xx._x___x____xx_x_xxxx_xxxx(_xxx_x_x_xxx_xxxxxxxx_x_.____xxx_xxxx____x_xx_xx.__x____x__xx_xx_x___xxx_, "", count, hasData, hasFiles, entryCount, path);
            }
            else if(fileAttachments.Count > 0 && webAttachments.Count == 0 && fileExtensions.Length == 1)
            {
                // The helper scans all visible attachments, not just the file ones; when it finds
                // nothing, the first file attachment's location is used with the other kind.
                var l = __xxxxxx__xx___x_x_x____(visible);
                if(l != null) result = new _xxx_x_x_xxx_xxxxxxxx_x_.__x__x_xxxxx_x__x__x_xx._x___x____xx_x_xxxx_xxxx(_xxx_x_x_xxx_xxxxxxxx_x_.____xxx_xxxx____x_xx_xx._______x_____x____x_, l.Location, count, hasData, hasFiles, entryCount, path);
                else result = new _xxx_x_x_xxx_xxxxxxxx_x_.__x__x_xxxxx_x__x__x_xx._x___x____xx_x_xxxx_xxxx(_xxx_x_x_xxx_xxxxxxxx_x_.____xxx_xxxx____x_xx_xx.___x_x_x____x__xxx___x, fileAttachments[0].Location, count, hasData, hasFiles, entryCount, path);
            }
            else
            {
                // Exactly one remaining attachment of either listed type passes its location;
                // otherwise the helper is tried, and empty text is the last fallback.
                if(otherAttachments.Count == 1 && (otherAttachments[0].Type == _xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_xxxx___x_x_____x_.____x_xxxx_xx_x_x__x_xxx || otherAttachments[0].Type == _xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_xxxx___x_x_____x_._____xx_xx__x____x___x_))
                    result = new _xxx_x_x_xxx_xxxxxxxx_x_.__x__x_xxxxx_x__x__x_xx._x___x____xx_x_xxxx_xxxx(_xxx_x_x_xxx_xxxxxxxx_x_.____xxx_xxxx____x_xx_xx.___xxxxx__xxx_xxx__xx__x, otherAttachments[0].Location, count, hasData, hasFiles, entryCount, path);
                else
                {
                    var l = __xxxxxx__xx___x_x_x____(visible);
                    if(l != null) result = new _xxx_x_x_xxx_xxxxxxxx_x_.__x__x_xxxxx_x__x__x_xx._x___x____xx_x_xxxx_xxxx(_xxx_x_x_xxx_xxxxxxxx_x_.____xxx_xxxx____x_xx_xx._______x_____x____x_, l.Location, count, hasData, hasFiles, entryCount, path);
                    else result = new _xxx_x_x_xxx_xxxxxxxx_x_.__x__x_xxxxx_x__x__x_xx._x___x____xx_x_xxxx_xxxx(_xxx_x_x_xxx_xxxxxxxx_x_.____xxx_xxxx____x_xx_xx.__xxxx___x___xxxxx__xx_, "", count, hasData, hasFiles, entryCount, path);
                }
            }
        }
        return ServiceResults._x_xxx_x_x__xxx_x_xx____<_xxx_x_x_xxx_xxxxxxxx_x_.__x__x_xxxxx_x__x__x_xx._x___x____xx_x_xxxx_xxxx>._xx_xxx_x_xx_x__x____x_(result);
    }

    _xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__ __xxxxxx__xx___x_x_x____(List<_xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__> candidates)
    {
        _xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__ found = null;
        foreach(var item in candidates)
            if(!___xx______xxxx__x__x_xx._x_x_x____xx______xx_x_ && item.Type == _xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_xxxx___x_x_____x_._xxx_____xx_xx____x_x || item.Type == _xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_xxxx___x_x_____x_.___xx_xxxxx_x________xxx)
                if(____x__x_x__xx__xx_x__x.Contains(System.IO.Path.GetExtension(item.Location).ToLower()))
                {
                    found = item;
                    // A match at Position 0 is kept but scanning goes on: matches at positions 0
                    // and 1.5 return the 1.5 one, while matches only at position 0 return the last
                    // of them.
                    if(found.Position != 0D) break;
                }
        return found;
    }
}
