/*
 * Implements the base class's attachment operations for attachments kept in the file system under
 * a root folder that is set at load time. The public add entry point packs paths, per-path actions
 * and a conflict option into a request object and hands it to one central add routine. That
 * routine checks permissions and file access, reports request-level messages, then links or stores
 * each source, settling name clashes by asking the user or by a preset choice. Lookups, deletes
 * and position queries all go through one backing store member, and each result is checked for
 * success before its Data.Attachments is read. The load routine sets the root folder and creates
 * the two helper objects that the add routine's link branch later uses.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using WelreLio._x_x___x_xx_xx_xx______x;
using WelreLio.____xx__x__x__x__x;
using WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___;
using WelreLio.____xx__x__x__x__x._x___x_x_x_____xxxx__x_x;
using WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_;
using WelreLio.____xx__x__x__x__x._xx_x__x_xxx_xx_xxx_;
using WelreLio.____xx__x__x__x__x._xxx_x___x__xxxx___xxx__;

namespace WelreLio._x_x___x_xx_xx_xx______x;
public class __x_xx_x_x__xx____xx : __xxxxx_xxx__x_x_xxx_xxx
{
    /// <summary>
    /// All dependencies go straight to the base class; this subclass adds no state of its own
    /// beyond what the load routine sets up.
    /// </summary>
    public __x_xx_x_x__xx____xx(_x_xx___x_x_xx__xx__x__ userInterface, ___x__xxx_x____x__ configuration, IClientLogic clientLogic, ISyncDataStore syncDataStore, __xx_x__xxx_x_xx__x__xx_ pathService, _xxx__x_x_xx_x_xx__xxx_x brainManager, __xx__x___xxxx__xx__x_._xxxx_xx__xxx____xx_x___ nameResolver, _xxxx_xx_x___xxxx___x.___x_x_x_______xx_xx____ attachmentCache, _x_______x________x___ thoughtGraph, ____xxxx_xx____x____xxx licensing, ___x___x_x__xxxxx_xxxx scheduler, IFileSystemEventProcessor fileSystemEventProcessor, IBrainFilePathResolverFactory brainFilePathResolverFactory, _xxxx_x_xx__xxx_xx__xx_x.ISearcher searcher, IActivationPreventer activationPreventer) : base(userInterface, configuration, clientLogic, syncDataStore, pathService, brainManager, nameResolver, attachmentCache, thoughtGraph, licensing, scheduler, fileSystemEventProcessor, brainFilePathResolverFactory, searcher, activationPreventer)
    {
    }

    /// <summary>
    /// Resets per-load state: it builds two fresh helper objects and stores rootPath. rootPath may
    /// be null, and the path builder at 62 then combines from a null root.
    /// </summary>
    protected override void __x___xx____xx__x__xx_x(___x__x_x_xx__x___x brainInfo, string rootPath = null, bool isReload = false)
    {
        __x__xx__xxx__x_xxx__x = new();
        // This helper receives this instance, so it must be rebuilt on every load to stay tied to
        // the current state.
        __xxxxx_xx_xx_x_xx___x__ = new(this);
        ______x____xx_xx_xxxx__x = rootPath;
        __xxxx___x_x__xxx___x__();
        // The formatted message receives three values, one of them taken from brainInfo, and the
        // trailing 41 is passed through unchanged.
        ___xxx__xxx___x__xx_xxx_._x_xxx_x_xx_xx__x__xx__(_xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x._x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(DecodeString("VHD@R#%9-7\u000B\u000BS8óéæøÞËÅÆÜ¸³æ®ì\u009EÃÑºrfg{UG\u0002J\tBom\u0001(\u0003\u000E\u00154\u0011ëøöâÕ\u0080Ô\u0084Àí", "÷\u0008/ï"), new object[] { ___xxxx_xxxx_xxx_x_xx__x, brainInfo._xxx_xx_x_xxx__xx___x_, ____xx_xx_xx_xx__xx__x_x }), 41);
        __x___xxx_xx_x_xx_x____x = ____xxxxx_xx_x__x__xx__x._xxx_xx___xxx__x__x___xx(brainInfo);
        // The extra setup step runs only when the settings flag is on and the value is present, so
        // a null value skips it even when the flag is set.
        if( brainInfo.__xx__xxxx___xx__xx__x_x._xxxx_xx_xx___xx___x_x__ && brainInfo._____xx_____x__xxxx_x__ != null )
        {
            ___xx_x_xxxxxx_x__xxxx_x(brainInfo._____xx_____x__xxxx_x__);
        }
        // The listener is optional; isReload is forwarded so it can tell a first load from a
        // reload.
        _____xxx__xxx____xx_x_x?._xx_xxx_xxx_x___xx______(this, isReload);
    }

    /// <summary>
    /// Returns the attachments of one owner and location type that lie strictly below folderPath.
    /// An entry whose Location equals folderPath is the folder itself and is left out. A failed
    /// lookup yields an empty list rather than an error.
    /// </summary>
    public List<AttachmentEntity> ________x__xxxxx___xx(Guid thoughtId, AttachmentEntity._x__x__xx_x_x___xxxx__ locationType, string folderPath)
    {
        __x___x_xx_x_xxx_xx_xxx result = _xx_xxx__x_xxxxxx__x_x__.__x_x____x__xxxxxxx_x_x_(_x___x_xx___x_x__xx___x_, thoughtId, locationType);
        if( ((___xx_xx___x_x_x_x__xxxx<__x___x_xx_x_xxx_xx_xxx>)result).___x___xx_x_x_xx_xxxxx__() )
        {
            return new List<AttachmentEntity>();
        }
        // Sorting happens before filtering, and Where keeps the sorted order. Equal Position
        // values are ordered by Name, so entries at 1.0 named "b" and "a" come back as "a" then
        // "b".
        return result.Data.Attachments.OrderBy(attachment => attachment.Position).ThenBy(attachment => attachment.Name).Where(attachment => attachment.Location.StartsWith(folderPath) && attachment.Location != folderPath).ToList();
    }

    /// <summary>
    /// Reverses a character-wise XOR mask. Only the first four key characters are used, so the key
    /// must be at least four characters long or indexing throws. Their sum becomes one seed char,
    /// and each character i is XORed with (seed + 7i) % 255. For example, a seed of 300 gives masks
    /// of 45 at index 0 and 59 at index 2. Because the mask is below 255, only the low eight bits
    /// of each character change, and applying the same key twice restores the input.
    /// </summary>
    private static string DecodeString(string text, string key)
    {
        var keyChar = (char) (key[0] + key[1] + key[2] + key[3]); var chars = text.ToCharArray(); for( int i = 0; i < chars.Length; i++ ) { chars[i] = (char) (chars[i] ^ ((keyChar + (i * 7)) % 255)); } return new string(chars);
    }

    /// <summary>
    /// Only the FileSystem attachment type is accepted; any other type throws at once, with the
    /// type appended to the message.
    /// </summary>
    public override ___x__xxx__xx___xx__x_ __x_xxx_xxx__xx_x__xx___(Guid thoughtId, AttachmentEntity._x__x__xx_x_x___xxxx__ locationType, string path, bool flag, ___xx_x__xxxx_xxx__xxxxx attachmentType)
    {
        if( attachmentType != ___xx_x__xxxx_xxx__xxxxx.FileSystem )
        {
            throw new Exception(DecodeString("\u009E¶³\u009FÍ\u0099\u009AqauwhH\rZT6,#w?\u0017\tS\tôøÿùïÐÎÖ\u0097à©¡¡¹·\u0093\u0081\u009D:'", "") + $"{attachmentType}");
        }
        // The path is passed through two helpers in sequence, the first given the owner, the
        // location type and an extra text, before the store call receives it.
        path = _xxx_x__xx_x__xx_x___(thoughtId, locationType, path, DecodeString("}>\0\u001C\u000EY\u0010à¦ûôÁÀËÆ", "")); path = _xxx_xxx_xx_x___x__x_(path);
        return _xx_xxx__x_xxxxxx__x_x__._x______x___xx__xx__xx(__x____x__xx_x_xx_xx__x._xxx_xx_x_xxx__xx___x_, thoughtId, locationType, path, attachmentType);
    }

    /// <summary>
    /// Builds both forms of the same location: an absolute folder under the stored root, and a
    /// relative path made from the same two segments followed by fileName.
    /// </summary>
    protected override void _x____x____x____x_x_x__(Guid brainId, string fileName, out string folderPath, out string relativePath)
    {
        folderPath = Path.Combine(______x____xx_xx_xxxx__x, __xx___xx___xxxx__x____._xxxxxxx__x_x__x_xxx_xx, __xx___xx___xxxx__x____._x_x_x__x__xxxx____x_xx);
        relativePath = DecodeString("1", "\u009F_\u001Cý=") + __xx___xx___xxxx__x____._xxxxxxx__x_x__x_xxx_xx + DecodeString("Ê", "") + __xx___xx___xxxx__x____._x_x_x__x__xxxx____x_xx + DecodeString("\u0002", "wM\u0098Ï\u000Bé-{ý\u009A") + fileName;
    }

    /// <summary>
    /// A no-op override: calls with any id and location type return without touching the store.
    /// </summary>
    public override void ___x_xxxx_____xx__x_x_x_(Guid id, AttachmentEntity._x__x__xx_x_x___xxxx__ locationType)
    {
    }

    /// <summary>
    /// Looks up the brain-level attachments, passing the same id both as the owner and as the
    /// target, and deletes every one whose Location matches exactly, case included. Nothing happens
    /// when the lookup fails.
    /// </summary>
    protected override void _xx__xxxxxxxxx_xxxxxx(string location)
    {
        __x___x_xx_x_xxx_xx_xxx result = _xx_xxx__x_xxxxxx__x_x__.__x_x____x__xxxxxxx_x_x_(__x____x__xx_x_xx_xx__x._xxx_xx_x_xxx__xx___x_, __x____x__xx_x_xx_xx__x._xxx_xx_x_xxx__xx___x_, AttachmentEntity._x__x__xx_x_x___xxxx__.Brain);
        if( ((___xx_xx___x_x_x_x__xxxx<__x___x_xx_x_xxx_xx_xxx>)result)._x_xx_x__xx_xxx__xx_x() )
        {
            foreach( AttachmentEntity attachment in result.Data.Attachments.Where(item => item.Location == location) )
            {
                ___x___xx_x_x____x__xx__(((_xx_xx__xxx____xxx__x)attachment).Id, true);
            }
        }
    }

    /// <summary>
    /// Deletes at most one attachment of the thought whose Location matches, ignoring case. The
    /// thought's id is a nullable read with .Value, so a null id throws here.
    /// </summary>
    protected override void ___x____x_xxxx____xx_(__xxxxx__xxxxx_x_xx__x_ thought, string location, AttachmentEntity._x__x__xx_x_x___xxxx__ locationType)
    {
        __x___x_xx_x_xxx_xx_xxx result = _xx_xxx__x_xxxxxx__x_x__.__xxxxx_xx__xx__x__xx_x(_x___x_xx___x_x__xx___x_, thought.Data._xxxx__x__xxxx___x__x_.Value, locationType);
        if( !((___xx_xx___x_x_x_x__xxxx<__x___x_xx_x_xxx_xx_xxx>)result)._x_xx_x__xx_xxx__xx_x() )
        {
            return;
        }
        // The ToList copy means deleting during the loop does not change the sequence being
        // enumerated; the return after the first match stops any further deletes.
        foreach( AttachmentEntity attachment in result.Data.Attachments.ToList() )
        {
            if( attachment.Location.Equals(location, StringComparison.InvariantCultureIgnoreCase) )
            {
                ___x___xx_x_x____x__xx__(((_xx_xx__xxx____xxx__x)attachment).Id, true);
                return;
            }
        }
    }

    /// <summary>
    /// Entry point for adding paths to a target. When the settings flag is off and the target
    /// already has items, adding is refused with a too-many-attachments message before any request
    /// is built.
    /// </summary>
    public override __x___x_xx_x_xxx_xx_xxx _xxxx_xxxx_x______x(string existingPath, __xx__x___xxxx__xx__x_._xx__x___x___x__x__xx target, Dictionary<string, _x_xxx_x__x_x___xx__xx_x> actions, _x_xxxx_x__xx_x__x_xxxx_ conflictOption, bool flag, params string[] paths)
    {
        if( !__x____x__xx_x_xx_xx__x.__xx__xxxx___xx__xx__x_x._x__xx__x____x_____x_xx && _xx__xx___xx__xxxxx__x__(target._x_x_x___x___xx_x__xxxx_, target._x_x_x_x_x___x_____xxx__, false).Item.Any() )
        {
            _xxxxx__xxxxxx_x__x_x_x._xxxx________xxxx_x_x_(_x_x_x__x_x___x___x_x___.TooManyAttachments);
            return ___xx_xx___x_x_x_x__xxxx<__x___x_xx_x_xxx_xx_xxx>._xx_x__x__x__x_x_____xxx(new[] { DecodeString("±\u0097jh4zV]QTV()=.\u0012H\u000E\u0004\u0018¤ïûêÁÅÂÐØ", "\rN?]ØÁ\u0085z") });
        }
        // A non-null existingPath makes clashes overwrite; otherwise a duplicate is created. The
        // target descriptor is built lazily through the lambda passed into the request.
        var pathList = new List<string>(); pathList = paths.ToList(); var resolveAction = existingPath != null ? _x__x_xx___x_xx_____x.___xx_xx_________xxxx__.Overwrite : _x__x_xx___x_xx_____x.___xx_xx_________xxxx__.Duplicate;
        return __xxxx_x_xxxxxx__x__(new _x___xx_xx___x_x_x_xx_._____xxxx_xx_xxx__xx__x(pathList, actions, conflictOption, _xxxxxxx___x_xx_x_x___xx, _xxxxx__xxxxxx_x__x_x_x, () => new _x___xx_xx___x_x_x_xx_._xx__x___x__x____x_x___x(target._x_x_x___x___xx_x__xxxx_, target._x_x_x_x_x___x_____xxx__), resolveAction, existingPath, flag));
    }

    /// <summary>
    /// Central add routine. It fails early on permission or file-access problems, shows
    /// request-level messages, then processes each source in turn. The first store failure returns
    /// immediately, and attachments added before it remain. On success it moves away the source
    /// folders that were moved, raises change events and returns the added attachments.
    /// </summary>
    protected override __x___x_xx_x_xxx_xx_xxx __xxxx_x_xxxxxx__x__(_x___xx_xx___x_x_x_xx_._____xxxx_xx_xxx__xx__x request)
    {
        List<AttachmentEntity> attachments;
        _xx_xxx_xx_xx__xxxxx___ settings = __x____x__xx_x_xx_xx__x.__xx__xxxx___xx__xx__x_x;
        // With the settings flag off, file-backed sources (Read or LookupRelative) are refused,
        // except for a request that holds exactly one source aimed at the Brain location.
        if( !settings._x__xx__x____x_____x_xx )
        {
            if( !(request.__xx___xxx_xxx_x_x__x_x.Count == 1 && request.__xx___xxx_xxx_x_x__x_x.Single().___x___x__xx_xx_x__xxxx_.___x_x__xx___xx___x_x_ == AttachmentEntity._x__x__xx_x_x___xxxx__.Brain) )
            {
                if( request.__xx___xxx_xxx_x_x__x_x.Any(item => item._x___xxxxx_x________x__ == ___x_x______x_x__x___x.Read || item._x___xxxxx_x________x__ == ___x_x______x_x__x___x.LookupRelative) )
                {
                    _xxxxx__xxxxxx_x__x_x_x._xxxx________xxxx_x_x_(_x_x_x__x_x___x___x_x___.FileAttachmentsNotAllowed);
                    return ___xx_xx___x_x_x_x__xxxx<__x___x_xx_x_xxx_xx_xxx>._xx_x__x__x__x_x_____xxx(new[] { DecodeString("Bb~|\0FZA] \"<=1\u0012\u001ET\u001Aðì°ó÷ÖÍÑÖ¤¬", "\u0086@\u0086¶°") });
                }
            }
        }
        // Opens and closes each Read source up front to prove it is readable. A locked or missing
        // file stops the whole request before anything is written.
        foreach( _x___xx_xx___x_x_x_xx_._x__xx_xx_x_xxx_xx_xxxx_ source in request.__xx___xxx_xxx_x_x__x_x.Where(item => item._x___xxxxx_x________x__ == ___x_x______x_x__x___x.Read) )
        {
            try
            {
                if( source._x_xx_x____xx__x_x_xx_ )
                {
                    File.OpenRead(source.__x_x_xx_xxx__x_xxx_x__x).Dispose();
                }
            }
            catch( IOException )
            {
                _xxxxx__xxxxxx_x__x_x_x.__x__xxxxxxx_xxx_xx_x_xx(_x__x__x_xx_x__x_x.GetText(DecodeString("áÙÀÖ²é\u008B§®\u008C\u0098°\u009Bcb}fuMMwQS#", ""), 0, false), _x__x__x_xx_x__x_x.GetText(DecodeString("\u00068#7-H(\u0006\tíûÑôýÀßÀÓ¯¯\u0089¿±\u0081", " «\u0096à &¢q"), 1, false), new string[] { _x__x__x_xx_x__x_x.GetText(DecodeString("ù·½¤¸°Ë£¸", ""), 0, false) });
                ___xxx__xxx___x__xx_xxx_._xx_x___xx__xxx____x(_xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x._x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(DecodeString("", "{ÒÄ¿õ¾«") + source.__x_x_xx_xxx__x_xxx_x__x, Array.Empty<object>()), 177);
                return ___xx_xx___x_x_x_x__xxxx<__x___x_xx_x_xxx_xx_xxx>._xx_x__x__x__x_x_____xxx(new[] { DecodeString("", "t\u0083D\u0018kZ>") + source.__x_x_xx_xxx__x_xxx_x__x });
            }
        }
        attachments = new List<AttachmentEntity>();
        // Everything from the messages to the folder deletes runs inside this disposable scope.
        using( _x__x__xx____xxx_x______._xx___x_x_xxxx_x_xx_x_xx(null) )
        {
            if( request.__xxxxxxxxx__x_x__x___x_.Contains(_x___x___x____x_xx__x__._____xxx_xx_xxx_x__x_xx_) )
            {
                if( !request.__x__xxxx_x_xxxxx___xxx )
                {
                    _xxxxx__xxxxxx_x__x_x_x.__x__xxxxxxx_xxx_xx_x_xx(_x__x__x_xx_x__x_x.GetText(DecodeString("", "ª=ÑÉ\u000Cf"), 0, false), _x__x__x_xx_x__x_x.GetText(DecodeString("®\u0080\u008Bnz!PtHNwA#\"+19\u0007'\u0010\03ããóïÊ", ""), 0, false));
                }
                else
                {
                    _xx__xxx__x__x_x____x__x notification = _xx__xxx__x__x_x____x__x.___xx__xx____x__xx____(_x__x__x_xx_x__x_x.GetText(DecodeString("", ""), 0, false), ___xxxx_xxxx_xxx_x_xx__x, _xx__xxx__x__x_x____x__x._x__x__xx_x_xx____x_xx_x.Error, _xxxx_____x_x_x_xxxx_xxx.None); _xxxxx__xxxxxx_x__x_x_x.___x__x__xxxx_xxxx___x_(notification);
                }
            }
            if( request.__xxxxxxxxx__x_x__x___x_.Contains(_x___x___x____x_xx__x__._xxxxxx__x_______x__x___) )
            {
                _xxxxx__xxxxxx_x__x_x_x.__x__xxxxxxx_xxx_xx_x_xx(_x__x__x_xx_x__x_x.GetText(DecodeString("\u008F£ª°\u0094Ã±\u0089qecY|EHGH+'7\u00117\t\t", ""), 0, false), _x__x__x_xx_x__x_x.GetText(DecodeString("*\u0004\u000Fëù¼ÜÒÕÁÇý\u00A0©´«¬\u008F\u0083\u0093½jft", "É\u001A\u0014w§"), 1, false));
            }
            if( request.__xxxxxxxxx__x_x__x___x_.Contains(_x___x___x____x_xx__x__._x_xxxx___xx_x_xx__x_x__) )
            {
                // Collects the display names of file-backed sources lacking the flag, each
                // followed by a separator, into one message; the number 150 is formatted into the
                // accompanying text.
                var builder = new StringBuilder(); foreach( var source in request.__xx___xxx_xxx_x_x__x_x.Where(item => item._x___xxxxx_x________x__ == ___x_x______x_x__x___x.Read || item._x___xxxxx_x________x__ == ___x_x______x_x__x___x.LookupRelative) ) { if( !source._x_xx_x____xx__x_x_xx_ ) { builder.Append(source.__xxx__x__x_x_x___x___x + DecodeString("Â", "\u0091Ä¦Ë¤")); } }
                _xxxxx__xxxxxx_x__x_x_x.__x__xxxxxxx_xxx_xx_x_xx(_x__x__x_xx_x__x_x.GetText(DecodeString("¬\u0082\u0085\u0091t#QiPFBcW1 6", ">Ø\u0017»âÍ¡I\u0089ëfzÏg"), 0, false), _x__x__x_xx_x__x_x.GetText(DecodeString("JdoKY\u001C\u007F)++\u00133\u000F\u000E\u0014\n1çàñèçÑÓÒÛ¡\u0081²¢", ""), 0, new string[] { 150.ToString() }) + DecodeString("&9", "}§»Kç\u00A0\u0005\u0003~9X") + builder.ToString());
            }
            // After the messages above, a false request flag ends the request as a failure with
            // nothing added.
            if( !request.__x__xxxx_x_xxxxx___xxx )
            {
                return ___xx_xx___x_x_x_x__xxxx<__x___x_xx_x_xxx_xx_xxx>._xx_x__x__x__x_x_____xxx(new[] { DecodeString("^HZ4, 2\r\u00077\u0005\u0011ðü½ÙÀÆìÙÓ°¢¼¬\u0085Ç\u0099\u0094\u008F$msuSB", "\u009D?\u009Eµünã¦âù") });
            }
            // OrderByDescending on a bool puts top-level LookupRelative sources first while
            // keeping the original order among equals. This lets a rename at 227 rewrite child
            // paths before those children are processed.
            foreach( var source in request.__xx___xxx_xxx_x_x__x_x.OrderByDescending(item => !item.__x_x_xx__xx_x_x____xxxx && item._x___xxxxx_x________x__ == ___x_x______x_x__x___x.LookupRelative) )
            {
                // Sources marked as skipped are passed over; that mark is set by earlier link
                // failures or by a skip choice.
                if( !source._x_xxxx_xxxxx__xx_xxxxx )
                {
                    if( source._x___xxxxx_x________x__ == ___x_x______x_x__x___x.Reference || request.__xx_______xxxxx_____xx_[source.__x_x_xx_xxx__x_xxx_x__x] == _x_xxx_x__x_x___xx__xx_x.Link )
                    {
                        // Which of the target's two ids receives the link depends on the target
                        // flag that is also passed into the link call.
                        var targetId = source.___x___x__xx_xx_x__xxxx_.__xxx_____x_x_x_xx_xx___ ? source.___x___x__xx_xx_x__xxxx_._x__xxxx_xxxxxxx__xx_xx : source.___x___x__xx_xx_x__xxxx_._x_x_x__xx_x____x__xx_x_;
                        var linkResult = _x___x_x__xx_x_xx_xx_x_x(source.__x__x___x_x__x_xxx___x_, source.__x_x_xx_xxx__x_xxx_x__x, source.___x___x__xx_xx_x__xxxx_.___x_x__xx___xx___x_x_, targetId, source._x___xxxxx_x________x__, source.___x___x__xx_xx_x__xxxx_.__xxx_____x_x_x_xx_xx___, request.____xx_x_xxxxxxx__xxx_x_, source.__xxxx___xxxxxx_xx_x); if( ((___xx_xx___x_x_x_x__xxxx<__x___x_xx_x_xxx_xx_xxx>)linkResult)._x_xx_x__xx_xxx__xx_x() )
                        {
                            // The first new attachment's SourceId is pushed into both helpers, and
                            // any previous id is then set back. The field thus ends unchanged, and
                            // a change notice with true follows.
                            var previousId = __x__xx__xxx__x_xxx__x.____xx_x___xxxx___x__x_x(); attachments.AddRange(linkResult.Data.Attachments); __x__xx__xxx__x_xxx__x.__xx__x_x_x_xx___xx__x__(linkResult.Data.Attachments[0].SourceId); __xxxxx_xx_xx_x_xx___x__.___x__xxx______xxxxxx(linkResult.Data.Attachments[0].SourceId); if( previousId.HasValue ) { __x__xx__xxx__x_xxx__x.__xx__x_x_x_xx___xx__x__(previousId.Value); __xxxxx_xx_xx_x_xx___x__.___x__xxx______xxxxxx(previousId.Value);} _____xxx__xxx____xx_x_x.__xx__xxx___x_x__xx__x__(true);
                        }
                        else
                        {
                            // A failed link only marks the source as skipped; the request
                            // continues with the next source.
                            source._x_xxxx_xxxxx__xx_xxxxx = true;
                        }
                    }
                    else
                    {
                        __xxxx_x__x_xxx_x_____x_ attachmentKind;
                        double position;
                        AttachmentEntity newAttachment;
                        __x___x_xx_x_xxx_xx_xxx addResult;
                        // Name clashes are checked only for top-level sources that are not links
                        // and whose target lacks the flag.
                        if( !source.__x_x_xx__xx_x_x____xxxx && !source.___x___x__xx_xx_x__xxxx_.__xxx_____x_x_x_xx_xx___ && request.__xx_______xxxxx_____xx_[source.__x_x_xx_xxx__x_xxx_x__x] != _x_xxx_x__x_x___xx__xx_x.Link )
                        {
                            Guid existingId;
                            string existingLocation = null;
                            __x___x_xx_x_xxx_xx_xxx existingResult = _xx_xxx__x_xxxxxx__x_x__.__x_x____x__xxxxxxx_x_x_(__x____x__xx_x_xx_xx__x._xxx_xx_x_xxx__xx___x_, source.___x___x__xx_xx_x__xxxx_._x_x_x__xx_x____x__xx_x_, source.___x___x__xx_xx_x__xxxx_.___x_x__xx___xx___x_x_); if( ((___xx_xx___x_x_x_x__xxxx<__x___x_xx_x_xxx_xx_xxx>)existingResult).___x___xx_x_x_xx_xxxxx__() )
                            {
                                return ___xx_xx___x_x_x_x__xxxx<__x___x_xx_x_xxx_xx_xxx>._xx_x__x__x__x_x_____xxx(((___xx_xx___x_x_x_x__xxxx<__x___x_xx_x_xxx_xx_xxx>)existingResult).Errors);
                            }
                            // A clash is an internal or external file on the target with the same
                            // name, ignoring case. SingleOrDefault throws if two such files
                            // already exist.
                            var existing = existingResult.Data.Attachments.SingleOrDefault(attachment => (attachment.Type == __xxxx_x__x_xxx_x_____x_.InternalFile || attachment.Type == __xxxx_x__x_xxx_x_____x_.ExternalFile) && attachment.Name.ToLower() == source.___x_x______xx___xxxx__.ToLower());
                            if( existing != null ) { existingId = ((_xx_xx__xxx____xxx__x)existing).Id; existingLocation = existing.Location; } else { existingId = Guid.Empty; }
                            if( !string.IsNullOrEmpty(existingLocation) )
                            {
                                _x_xxxx_x__xx_x__x_xxxx_ choice = request._xxx_x___xx__xxxxxxxx_x;
                                // The Ask option turns into a concrete choice through a
                                // three-button prompt. Any answer other than replace or rename,
                                // including a dismissed dialog, counts as skip.
                                if( choice == _x_xxxx_x__xx_x__x_xxxx_.Ask )
                                {
                                    string title = _x__x__x_xx_x__x_x.GetText(DecodeString("", "6Éº¬ÒÅÄQ\u0091þ"), 0, false); string message = _x__x__x_xx_x__x_x.GetText(DecodeString("\u0086\u00A0±»±\u0082Âµ\u0093nlUowVXpU/.#?>\u0010E&\u001Cøó", "\u0007Ñ\u000EÛyøa\r"), new[] {source.__x__x___x_x__x_xxx___x_}), replaceText = _x__x__x_xx_x__x_x.GetText(DecodeString("", "û\u008CsÚ\u009BÅÞ"), 0, false), skipText = _x__x__x_xx_x__x_x.GetText(DecodeString("", ""), 0, false), renameText = _x__x__x_xx_x__x_x.GetText(DecodeString("\u008D¹¶²\u008A\u008BÝ¼keuRfL_Gy.&):4\u0007\u001F\\2åâþ×ó×Â", "ÒµcÝ5F\u000B»\u007FÕ\u008C\u0006RF"), 0, false); string answer = _xxxxx__xxxxxx_x__x_x_x.__x_x_xxx_xxxx_xx___xx_x(title, message, new string[] { skipText, renameText, replaceText}); if( answer == replaceText ) { choice = _x_xxxx_x__xx_x__x_xxxx_.__x__xxxxxxxx_xxx_; }
                                    else if( answer == renameText ) { choice = _x_xxxx_x__xx_x__x_xxxx_.____x__xx__x_xxx__xx___; }
                                    else { choice = _x_xxxx_x__xx_x__x_xxxx_.__x_x_xx___xx_xx_xx____; }
                                }

                                if( choice == _x_xxxx_x__xx_x__x_xxxx_.__x__xxxxxxxx_xxx_ )
                                {
                                    // Replace deletes the existing attachment first; a failed
                                    // delete aborts the request with its errors.
                                    __x___x_xx_x_xxx_xx_xxx deleteResult = ___x___xx_x_x____x__xx__(existingId, true);
                                    if( ((___xx_xx___x_x_x_x__xxxx<__x___x_xx_x_xxx_xx_xxx>)deleteResult).___x___xx_x_x_xx_xxxxx__() )
                                    {
                                        return ___xx_xx___x_x_x_x__xxxx<__x___x_xx_x_xxx_xx_xxx>._xx_x__x__x__x_x_____xxx(((___xx_xx___x_x_x_x__xxxx<__x___x_xx_x_xxx_xx_xxx>)deleteResult).Errors);
                                    }
                                }
                                else if( choice == _x_xxxx_x__xx_x__x_xxxx_.____x__xx__x_xxx__xx___ )
                                {
                                    // The new name is the file-name part of the path that the
                                    // helper builds from the existing location.
                                    var newName = Path.GetFileName(_xxx_x_x_xxx__xxxx__x_xx.______xx_xxxxx___x_x____.__xx_x_x______xxx_x_x_xx(existingLocation));
                                    if( source._x___xxxxx_x________x__ == ___x_x______x_x__x___x.LookupRelative )
                                    {
                                        foreach( var child in request.__xx___xxx_xxx_x_x__x_x.Where(item => item.__x_x_xx__xx_x_x____xxxx && item.__xxx__x__x_x_x___x___x.StartsWith(source.__xxx__x__x_x_x___x___x)) )
                                        {
                                            // The prefix is swapped on each child. With source
                                            // "Docs", child "Docs/a.txt" and a new name N, the
                                            // child becomes N + "/a.txt".
                                            child.__xxx__x__x_x_x___x___x = newName + child.__xxx__x__x_x_x___x___x.Substring(source.__xxx__x__x_x_x___x___x.Length);
                                        }
                                    }
                                    source.__xxx__x__x_x_x___x___x = newName;
                                    source.__x__x___x_x__x_xxx___x_ = newName;
                                }
                                else
                                {
                                    // Skipping a folder also skips every child under its path, so
                                    // no orphaned children are added.
                                    if( source._x___xxxxx_x________x__ == ___x_x______x_x__x___x.LookupRelative )
                                    {
                                        foreach( var child in request.__xx___xxx_xxx_x_x__x_x.Where(item => item.__x_x_xx__xx_x_x____xxxx && item.__xxx__x__x_x_x___x___x.StartsWith(source.__xxx__x__x_x_x___x___x)) )
                                        {
                                            child._x_xxxx_xxxxx__xx_xxxxx = true;
                                        }
                                    }
                                    source._x_xxxx_xxxxx__xx_xxxxx = true; continue;
                                }

                            }

                        }
                        // The source must pass this validation with the current instance before
                        // any attachment is created.
                        if( !source.___x____xxxxx__xxx__x_x_(this, __x__x_xx_xx__xx__x___.___xxx_xx__x_xxxx_x_ ) )
                        {
                            return ___xx_xx___x_x_x_x__xxxx<__x___x_xx_x_xxx_xx_xxx>._xx_x__x__x__x_x_____xxx(new[] { DecodeString("", "") });
                        }
                        // Read sources become internal attachments with their content stored;
                        // other sources become external. Child sources get the Child variant of
                        // each kind.
                        attachmentKind = source._x___xxxxx_x________x__ == ___x_x______x_x__x___x.Read ? source.__x_x_xx__xx_x_x____xxxx ? __xxxx_x__x_xxx_x_____x_.InternalChild : __xxxx_x__x_xxx_x_____x_.InternalFile : source.__x_x_xx__xx_x_x____xxxx ? __xxxx_x__x_xxx_x_____x_.ExternalChild : __xxxx_x__x_xxx_x_____x_.ExternalFile;
                        // The new attachment is placed one position below the value the store
                        // returns for the target; a returned 3.0 yields 2.0.
                        position = _xx_xxx__x_xxxxxx__x_x__._x_x__xx______xxxx_x__x(__x____x__xx_x_xx_xx__x._xxx_xx_x_xxx__xx___x_, source.___x___x__xx_xx_x__xxxx_._x_x_x__xx_x____x__xx_x_, source.___x___x__xx_xx_x__xxxx_.___x_x__xx___xx___x_x_).Item-1;
                        newAttachment = new AttachmentEntity(__x____x__xx_x_xx_xx__x._xxx_xx_x_xxx__xx___x_, source.___x___x__xx_xx_x__xxxx_._x_x_x__xx_x____x__xx_x_, source.___x___x__xx_xx_x__xxxx_.___x_x__xx___xx___x_x_, source.___x_x______xx___xxxx__, source.__xxx__x__x_x_x___x___x, source.___xxxxx_xx_xxx_x_______, source.__xxx_xxx____xxx_______, attachmentKind, position);
                        if( source._x___xxxxx_x________x__ == ___x_x______x_x__x___x.Read )
                        {
                            // The stream stays open only for the duration of the store call.
                            using( var stream = File.OpenRead(source.__x_x_xx_xxx__x_xxx_x__x) )
                            {
                                addResult = _xx_xxx__x_xxxxxx__x_x__._x_x____x__xx___xx___x__(__x____x__xx_x_xx_xx__x._xxx_xx_x_xxx__xx___x_, newAttachment, true, request.__xx_______xxxxx_____xx_[source.__x_x_xx_xxx__x_xxx_x__x], stream, source.__x_x_xx_xxx__x_xxx_x__x);
                            }
                            // For Move, the original file is deleted only after a successful
                            // store. A delete failure is only logged, so the attachment stays and
                            // the file remains in place.
                            if( ((___xx_xx___x_x_x_x__xxxx<__x___x_xx_x_xxx_xx_xxx>)addResult)._x_xx_x__xx_xxx__xx_x() && request.__xx_______xxxxx_____xx_[source.__x_x_xx_xxx__x_xxx_x__x] == _x_xxx_x__x_x___xx__xx_x.Move )
                            {
                                try
                                {
                                    File.Delete(source.__x_x_xx_xxx__x_xxx_x__x);
                                }
                                catch( Exception exception )
                                {
                                    ___xxx__xxx___x__xx_xxx_._xx_x___xx__xxx____x(_xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x._x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(DecodeString("", "òÔmÃ4") + source.__x_x_xx_xxx__x_xxx_x__x + DecodeString("¯¼", "IuîçzBcm,{d<|øØ") + $"{exception}", Array.Empty<object>()), 349);
                                }
                            }
                        }
                        else
                        {
                            addResult = _xx_xxx__x_xxxxxx__x_x__._x_x____x__xx___xx___x__(__x____x__xx_x_xx_xx__x._xxx_xx_x_xxx__xx___x_, newAttachment, true, request.__xx_______xxxxx_____xx_[source.__x_x_xx_xxx__x_xxx_x__x], null, source.__x_x_xx_xxx__x_xxx_x__x);
                        }
                        if( ((___xx_xx___x_x_x_x__xxxx<__x___x_xx_x_xxx_xx_xxx>)addResult)._x_xx_x__xx_xxx__xx_x() )
                        {
                            attachments.AddRange(addResult.Data.Attachments);
                        }
                        else
                        {
                            return addResult;
                        }
                    }
                }
            }
            // Top-level folders that were moved and not skipped are deleted recursively once all
            // their children have been stored.
            foreach( var source in request.__xx___xxx_xxx_x_x__x_x.Where(item => item._x___xxxxx_x________x__ == ___x_x______x_x__x___x.LookupRelative && !item.__x_x_xx__xx_x_x____xxxx && !item._x_xxxx_xxxxx__xx_xxxxx && request.__xx_______xxxxx_____xx_[item.__x_x_xx_xxx__x_xxx_x__x] == _x_xxx_x__x_x___xx__xx_x.Move ) )
            {
                Directory.Delete(source.__x_x_xx_xxx__x_xxx_x__x, true);
            }
        }
        if( request.__xx___xxx_xxx_x_x__x_x.Any() )
        {
            // Only the first source's target flag is checked, and it decides for the whole request
            // whether each distinct SourceId gets the follow-up call.
            if( request.__xx___xxx_xxx_x_x__x_x.First().___x___x__xx_xx_x__xxxx_.__xxx_____x_x_x_xx_xx___ )
            {
                foreach( var sourceId in attachments.Select(attachment => attachment.SourceId).Distinct() )
                {
                    __xxx___xx_xxx___xx_xx_x(sourceId);
                }
            }
            // The change event carries the list of attachments this request added.
            __x___x_x___x__xxxx_x_xx(new _x_xxx_x_____xx_x_x_x__x() { _x_x_x___xxxx_x_______x_ = __xxxxxx____x__xxxx_xx_x.__xx_x___x__x_xx__x_xx, __x_xx_xxxx____x____xxx_ = attachments });
        }
        // The request-completed handler is optional and receives the request after its sources
        // have been updated.
        __xxxxx_xxx__x_x_xxx_xxx._x_x__x__x_x______xxx_?.Invoke(this, request);
        return __x___x_xx_x_xxx_xx_xxx.__xx_xx__x_x_xxx_x__x(attachments);
    }

    /// <summary>
    /// A single-id delete wraps the id in a one-element list and uses the same bulk store call.
    /// </summary>
    public override ___x__xxx__xx___xx__x_ _x_x__xxx_xxxxxx____xxxx(Guid attachmentId)
    {
        return _xx_xxx__x_xxxxxx__x_x__._xx_xx_xx_xx_xxxx_____x(__x____x__xx_x_xx_xx__x._xxx_xx_x_xxx__xx___x_, new() { attachmentId });
    }

    public override ___x__xxx__xx___xx__x_ ____x_xxxx_x_x______x__x(List<Guid> attachmentIds)
    {
        return _xx_xxx__x_xxxxxx__x_x__._xx_xx_xx_xx_xxxx_____x(__x____x__xx_x_xx_xx__x._xxx_xx_x_xxx__xx___x_, attachmentIds);
    }

    /// <summary>
    /// Returns the location of the entry found by key, or null when no entry exists.
    /// </summary>
    protected override string _x_x__xxxxx____x__xx__x_(string key)
    {
        return _xxxx_xx__x___x_xx_xx(key)?.Location;
    }

    /// <summary>
    /// Returns the location of the resolved entry, or null; create is forwarded unchanged and the
    /// second output is discarded.
    /// </summary>
    public override string _x___xxx_x_x___x__x_xxx_(bool create = false)
    {
        return _xxxx_xxxx_xxx_x___xxx__(create, out var _)?.Location;
    }

    /// <summary>
    /// Refreshes the cached attachment from the thought's attachments, picking the one whose name
    /// starts with a fixed prefix. SingleOrDefault throws if several match. A missing id, a failed
    /// lookup or no match clears the cache. A found entry replaces the cache only when it is a
    /// different object or force is set.
    /// </summary>
    protected override void _x_xx_____x___x_x_xxxx__(bool force)
    {
        AttachmentEntity? found = null;
        if( _x_x_x_xx_xx__xx___x_x_._____x__x_xxxx_x__x_xxxx.HasValue )
        {
            __x___x_xx_x_xxx_xx_xxx result = _xx_xxx__x_xxxxxx__x_x__.__xxxxx_xx__xx__x__xx_x(__x____x__xx_x_xx_xx__x._xxx_xx_x_xxx__xx___x_, _x_x_x_xx_xx__xx___x_x_._____x__x_xxxx_x__x_xxxx.Value, AttachmentEntity._x__x__xx_x_x___xxxx__.Thought);
            if( ((___xx_xx___x_x_x_x__xxxx<__x___x_xx_x_xxx_xx_xxx>)result)._x_xx_x__xx_xxx__xx_x() )
            {
                found = result.Data.Attachments.SingleOrDefault(attachment => attachment.Name.StartsWith(DecodeString("âýÏÆÁÙÏ£¿ú", "")));
            }
        }
        if( found != null )
        {
            if( !ReferenceEquals(found, _x_____xxxxx_x___xxxxx__) | force )
            {
                _x_____xxxxx_x___xxxxx__ = found; return;
            }
        }
        else if( _x_____xxxxx_x___xxxxx__ != null )
        {
            _x_____xxxxx_x___xxxxx__ = null;
        }
    }

    /// <summary>
    /// Returns the location of the entry for the id, or null when there is none.
    /// </summary>
    protected override string _xx_x_x__xxx___xx_xx_xxx(Guid id)
    {
        return _xxxxxxx__x_x_x_x_xx__x(id)?.Location;
    }

    /// <summary>
    /// Public overload that always passes true as the third argument.
    /// </summary>
    public __x___x_xx_x_xxx_xx_xxx __x___xx_______xxxx___x(string path, Guid id)
    {
        return __x___xx_______xxxx___x(path, id, true);
    }

    /// <summary>
    /// Created once per type and shared by every instance; the logger name is decoded at type
    /// initialisation.
    /// </summary>
    protected static readonly _xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x.ILogger ___xxx__xxx___x__xx_xxx_ = _xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x._xxxxxxxxxx_xx_x___xxx_x.GetLogger(DecodeString("", ">ØvÛóu\u0012\u009C°"));
}
