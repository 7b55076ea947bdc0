/*
 * Manages the attachments of one brain on top of a shared base class: it sets up per-brain state,
 * answers attachment lookups through a data access object, and turns files and folders from disk
 * into attachment records. A transfer starts in the public overload, which checks for pending sync
 * work, collects the source paths and builds a request. The protected overload then checks brain
 * settings, probes copy sources, shows messages, and walks the items through link, conflict and
 * write handling. It collects every created attachment, raises change events and returns them. All
 * literal text, including log lines, message keys and path separators, comes from DecodeString at
 * run time.
 */
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using WelreLio._x__xx_____x____xx_xx_x_;
using WelreLio._x__xx_____x____xx_xx_x_._x_______xx_xx__x___xxxx;
using WelreLio._x__xx_____x____xx_xx_x_._xxxxx__x__x_xxxx___x__x;
using WelreLio._x_x_xxx__x____x_xx_xx;
using WelreLio._x_xxx____x_xxx___xx__x;
using WelreLio._x_xxx____x_xxx___xx__x.__x_x_x_____x________xxx;
using WelreLio._x_xxx____x_xxx___xx__x.______x___xxxxxxx__x_x__;
using WelreLio._xxxxx_xxxx__x_xx____x;
using WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx;
using WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x;
using WelreLio.__x_xxx____x_xxx___xx__x;

namespace WelreLio._x__xx_____x____xx_xx_x_
{
    public class _x__xx_x_x_xx_x__xx_xx_ : ____x_____xx_x_x_xx___xx
    {
        /// <summary>
        /// One static logger shared by every instance; the initializer, the readability probe and
        /// the failed source-file deletion write to it.
        /// </summary>
        protected readonly static _x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__.ILogger _x__xx__x_xx___xxx__xxxx = _x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xxxx__x____x____xxx_x_.GetLogger(DecodeString("m(\"\u000C'=\n\u0004_;\u0013ïèúï\u008CÿÅÛÝ¤¢\u0091¨\u0080\u0081\u0081µ\u0092kxvbU", ""));


        /// <summary>
        /// Adds no state of its own: every dependency goes unchanged to the base constructor, in
        /// the order the base expects.
        /// </summary>
        public _x__xx_x_x_xx_x__xx_xx_(WelreLio._xxxxx_xxxx__x_xx____x._x_xx__xx_xxx_xxx__xx_ userInterface, __xxx_xx_x__x_x__xxx___x environment, IClientLogic clientLogic, 
            WelreLio._xxxxx_xxxx__x_xx____x.____x_xx__x____xx___x_x.ISyncDataStore syncDataStore, WelreLio._xxxxx_xxxx__x_xx____x.___xxx_x__x_xx_x______x_.__xx_xx_x_xxx_xxxx_x_x_ pathProvider, __xx_x_x___x_xx_x_x_x_x eventHub,
            WelreLio._x__xx_____x____xx_xx_x_._x_______xx_xx__x___xxxx._xxxxx_xx_xxx_xx___x_xxx attachmentService, WelreLio._x__xx_____x____xx_xx_x_._x___x__x__xxxxx__x_xx_.__xxx_x____x__xx___x_xx statusTracker, 
            WelreLio._xxxxx_xxxx__x_xx____x.____xx__xxxx_xx__x____xx dataAccess, WelreLio._xxxxx_xxxx__x_xx____x.__x___xxxxx_xxxxx_____xx.___xxx_x_x_xxxxxx__x_x undoManager, _xxxxxx_x____x_x__xxx_x scheduler, 
            IFileSystemEventProcessor fileSystemEventProcessor, WelreLio._xxxxx_xxxx__x_xx____x.___xxx_x__x_xx_x______x_.IBrainFilePathResolverFactory filePathResolverFactory, WelreLio.__x_xxx____x_xxx___xx__x.ISearcher searcher, 
            IActivationPreventer activationPreventer)
            : base(userInterface, environment, clientLogic, syncDataStore, pathProvider, eventHub, 
                attachmentService, statusTracker, dataAccess, undoManager, scheduler, fileSystemEventProcessor, filePathResolverFactory,
                searcher, activationPreventer)
        {
        }

        /// <summary>
        /// Resets per-brain state for a newly opened brain. Both helper objects are replaced rather
        /// than reused, so nothing from a previously opened brain carries over. The second helper
        /// receives this instance. The root path is stored before the following call and before any
        /// path building, because _x___x_x_________xx___xx combines it into folder paths.
        /// </summary>
        protected override void _x____x_xx_xxxx____x___(__xxxxxxx_x_x_x__x__xx_ brainInfo, string rootPath = null, bool openedFlag = false)
        {
            __xx__x_x__xx_x_xx____ = new _xx__x_x____xxxxxx_x___();
            __xxx_xx_xxx__xxxxx__x = new _x_xx_xxx__x__x__xxxxx(this);
            _xx__xx_x__x___x___xx_ = rootPath;
            _xxx____xxxxxx__xxxx();
            // Logs with three arguments: a field, a value read from brainInfo and another field.
            // The trailing number is passed through to the logger as given.
            _x__xx__x_xx___xxx__xxxx._x_____xx______xx_x__x_x(_x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(DecodeString("[wISGTP*0868F/\u0006\u001AëçÓøðÑÉËÎé³ÿ«ôÄ©\u0080\u0098hfFr5_\u001AO\u0010`\u0012=4;\u0006)\u001E\u0016\u000Bãõà³Ù\u009BÍ\u009E", "£æ¥á\u007Fõ\u0089"), new object[] { _x_xx__x_xx__x_xx_xxxx_, brainInfo._x___xxx_xx_xxx_x____xx, _x_____xx_xx__xx_xxxx__x }), 41);

            // Derived from brainInfo by a static helper and kept for later use by the base.
            __xxxx_x_x_______x_xx_x_ = _xxxx_xxxxxx__xx__xxxx._xx_xx_xx_x__xx__x_xxxx(brainInfo);
            
            // Runs only when the brain's settings flag is true and brainInfo carries a non-null
            // value; either condition alone is not enough.
            if (brainInfo.__x_xxxx_x____x__x___xx_.____xx_x___xx_x__x_x____ && brainInfo.__x_x_x___x__xxx___xx__x != null)
            {
                _x_x___xxxx_x____x__(brainInfo.__x_x_x___x__xxx___xx__x);
            }
            // The null-conditional call skips the notification when the field is null; otherwise
            // it is told about this instance and whether the brain was just opened.
            __xx__x_x___xxx_x__xxxx_?._x_xx_x_x_xxx_x_xxx__x__(this, openedFlag);
        }

        /// <summary>
        /// Lists the attachments stored under a folder of one entity. A failed read gives an empty
        /// list, not null and not an exception. Sorting by Position and then by Name happens before
        /// the filter, and Where keeps that order. An attachment matches when its Location begins
        /// with folderLocation but is not equal to it, so the folder entry itself is left out. For
        /// example, with folderLocation "docs", "docs/a.txt" is kept and "docs" is dropped.
        /// </summary>
        public List<WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x__x_xx__x_x_xxx_xx_x> ___x___xx_x_x___x____xxx(Guid entityId, WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x__x_xx__x_x_xxx_xx_x.____xx_x__x_xx__xx______ entityKind, string folderLocation)
        {
            var entityResult = __xx_____xx______xx_x_.___xxx__xx_xx___x_xxxxx(__x___xxxx__x_x______x__, entityId, entityKind);
            if (entityResult.___xxxxx___x___xx__xx_x())
            {
                return Array.Empty<WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x__x_xx__x_x_xxx_xx_x>().ToList();
            }
            return entityResult.Data.Attachments
                .OrderBy(attachment => attachment.Position)
                .ThenBy(attachment => attachment.Name)
                .ToList()
                .Where(attachment => attachment.Location.StartsWith(folderLocation) && attachment.Location != folderLocation).ToList();
        }

        /// <summary>
        /// Writes a file attachment for an entity. Only Overwrite mode is accepted; any other mode
        /// throws before anything is touched, with the mode's name added to the message. The file
        /// name goes through two helpers in order before the store call: the first gets the entity
        /// and a DecodeString argument, and the second works on the result.
        /// </summary>
        public override WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx.____x_xxxxx_xxx_x__x__ _x__xxx_x_xxx_xx_xx___x(Guid entityId, WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x__x_xx__x_x_xxx_xx_x.____xx_x__x_xx__xx______ entityKind, string fileName, 
            bool option, WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.______x__x_x_x_x__xx___ writeMode)
        {
            if (writeMode != WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.______x__x_x_x_x__xx___.Overwrite) throw new Exception(string.Concat(DecodeString("f^[Ge!2(\n\u000C\0\u0001\u0013¤åýíÅÔ\u008EÔÎ¦ê¢\u00AD¯\u0096\u0082\u0086\u008Ffn?8qIYQo;95m~", "\u001B§T\u0012fý4(\u0082\u0007«\u0098[Q|q>"), $"{writeMode}"));
            fileName = _x_x_____xx_x_________x_(entityId, entityKind, fileName, DecodeString("XyovJAdwKSQONCcBdR4OLn8JLyEMPU53DAUBSBUAAQJXB1g=", "ª4Ì\u0001\u0015P"));
            fileName = ___xx__xxx_xxxx_xxx_xxxx(fileName);
            return __xx_____xx______xx_x_._xx____x__x___xx_x____x_(__x_xx__xxxxx__xxxx_xx__._x___xxx_xx_xxx_x____xx, entityId, entityKind, fileName, writeMode);
        }

        /// <summary>
        /// Builds both output paths from fixed parts. folderPath joins the stored root path with
        /// two constants through Path.Combine. relativePath joins DecodeString separators, the same
        /// two constants and the file name by plain string concatenation. Neither path depends on
        /// entityId.
        /// </summary>
        protected override void _x___x_x_________xx___xx(Guid entityId, string fileName, out string folderPath, out string relativePath)
        {
            folderPath = System.IO.Path.Combine(_xx__xx_x__x___x___xx_, WelreLio._xxxxx_xxxx__x_xx____x.___xxx_x__x_xx_x______x_.__xxx___x_xxxxxxx_x_x__.___xxxx_x__x_xx_x__x_x_x, WelreLio._xxxxx_xxxx__x_xx____x.___xxx_x__x_xx_x______x_.__xxx___x_xxxxxxx_x_x__._xxx___xxx____x_x___x);
            relativePath = DecodeString("v", "\u001C¾\u0013p«k¸>b\\:") + WelreLio._xxxxx_xxxx__x_xx____x.___xxx_x__x_xx_x______x_.__xxx___x_xxxxxxx_x_x__.___xxxx_x__x_xx_x__x_x_x + DecodeString("S", "æÈ6\u0096¶ÇÀ\u0094\u00A0K@") + WelreLio._xxxxx_xxxx__x_xx____x.___xxx_x__x_xx_x______x_.__xxx___x_xxxxxxx_x_x__._xxx___xxx____x_x___x + DecodeString("\u0082", "¯yy\u000B\u0091W") + fileName; 
        }

        /// <summary>
        /// The base member is overridden with an empty body, so calling it for any entity and kind
        /// has no effect in this class.
        /// </summary>
        public override void _xxx__x__x_xxx_x___xxxx(Guid entityId, WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x__x_xx__x_x_xxx_xx_x.____xx_x__x_xx__xx______ entityKind)
        {
        }

        /// <summary>
        /// Reads the brain's own record, with the brain id passed as both owner and entity and with
        /// the kind Brain. It then deletes every attachment whose Location matches location
        /// exactly; this comparison is case-sensitive. If the read fails, nothing is deleted.
        /// </summary>
        protected override void _x_xxx__x__x_x__xx___x_(string location)
        {
            var brainResult = __xx_____xx______xx_x_.___xxx__xx_xx___x_xxxxx(__x_xx__xxxxx__xxxx_xx__._x___xxx_xx_xxx_x____xx, __x_xx__xxxxx__xxxx_xx__._x___xxx_xx_xxx_x____xx, _x__x_xx__x_x_xxx_xx_x.____xx_x__x_xx__xx______.Brain);
            
            if (brainResult._x___xxx_x_x__x_x_x__x_())
            {
                foreach (var attachment in brainResult.Data.Attachments.Where(candidate => candidate.Location == location))
                {
                    _____xxxxxxx__x_x__x__x(attachment.Id, true);
                }
            }
        }

        /// <summary>
        /// Deletes at most one attachment of the changed entity: the first whose Location equals
        /// location, ignoring case. changeResult.Data must carry an id, because reading .Value on
        /// an empty nullable throws. The loop runs over a ToList copy, so the deletion can change
        /// the entity's collection without breaking the enumeration.
        /// </summary>
        protected override void _xx_xx_x__xx_xx_xx_x_x_x(WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx.__x__xx_xx_xxx_xx__xx changeResult, string location, WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x__x_xx__x_x_xxx_xx_x.____xx_x__x_xx__xx______ entityKind)
        {
            var entityResult = __xx_____xx______xx_x_.___x__xxxx___xxxxx_x____(__x___xxxx__x_x______x__, changeResult.Data._xx_x____x__xx_x__xxxx.Value, entityKind);
            if (!entityResult._x___xxx_x_x__x_x_x__x_())
            {
                return;
            }
            foreach (var attachment in entityResult.Data.Attachments.ToList())
            {
                if (attachment.Location.Equals(location, StringComparison.InvariantCultureIgnoreCase))
                {
                    _____xxxxxxx__x_x__x__x(attachment.Id, true);
                    return;
                }
            }
        }

        /// <summary>
        /// Entry point for transfers. When the brain setting is off and the pending-work query for
        /// the destination returns any item, it reports SyncPending and fails before any request is
        /// built. Otherwise the source paths become the request's list.
        /// </summary>
        public override WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx.___x__xx_xx__xx_x_x_x__ ___xxx_xxxx_xx_x__x_xxx_(string destinationPath, 
            WelreLio._x__xx_____x____xx_xx_x_._x_______xx_xx__x___xxxx.__x_xxxx_xxxxx_xx_x_xxx_ destination, Dictionary<string, WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_xxxxxx____xx____xxx__> transferModes, 
            ___xxxxx____xx_x__xx_xx_ conflictResolution, bool flag, params string[] sourcePaths)
        {
            if (!__x_xx__xxxxx__xxxx_xx__.__x_xxxx_x____x__x___xx_.__xx_____xx_xx_xxx___xxx && _x_xxx__x__xxx___x__x_x(destination._x_x_x_____x________xxx, destination._xx_xxx_xx__x__xxx___x, false).Item.Any())
            {
                _x__x___xxxxx_x_xx___xxx._x_xx__xx_xxxxx___x__x_(_x_xxx_x__x__x___x__xxx_.SyncPending);
                return _xxx__x__x_x_xxxx_x__x<___x__xx_xx__xx_x_x_x__>._xxx_______x____x_x_xxxx(new[] { DecodeString("3\u0015ïï±ùëÒÌ×Ó¯¬¾£\u00ADÅ\u008D\u0081\u009F\"myd\u007FG@V^", "PÒmä\u0087H") });
            }

            var sources = new List<string>();
            sources = sourcePaths.ToList();

            // Giving a destination path selects Explicit path handling; passing null leaves path
            // choice Automatic.
            var pathMode = destinationPath != null
                ? _x___x_x_x__x___x_xxxxx.___xxx____xxxxxxx_xxx_xx.Explicit
                : _x___x_x_x__x___x_xxxxx.___xxx____xxxxxxx_xxx_xx.Automatic;

            // The destination object is created through a lambda, so it is built only when the
            // request asks for it. All other arguments are passed as they arrived.
            return _xxx_xx____x_x__x____xx_(new WelreLio._x__xx_____x____xx_xx_x_._xxxxx__x__x_xxxx___x__x._x____xxxxxxxxxxx___xx__(sources, transferModes, conflictResolution, _xxxxxx__xx__x__xx____, _x__x___xxxxx_x_xx___xxx,
                () => new WelreLio._x__xx_____x____xx_xx_x_._xxxxx__x__x_xxxx___x__x.____x__xxxxx__x_xx_xx__(destination._x_x_x_____x________xxx, destination._xx_xxx_xx__x__xxx___x),
                pathMode, destinationPath, flag));
        }

        /// <summary>
        /// Carries out a transfer request. The result is a failure carrying the first error met, or
        /// a success carrying every attachment created or linked.
        /// </summary>
        protected override WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx.___x__xx_xx__xx_x_x_x__ _xxx_xx____x_x__x____xx_(WelreLio._x__xx_____x____xx_xx_x_._xxxxx__x__x_xxxx___x__x._x____xxxxxxxxxxx___xx__ transferRequest)
        {
            var brainSettings = __x_xx__xxxxx__xxxx_xx__.__x_xxxx_x____x__x___xx_;
            // When the brain setting is off, copy and move are refused unless the request holds
            // exactly one item and that item targets the Brain kind. Link-only requests pass in
            // either case.
            if (!brainSettings.__xx_____xx_xx_xxx___xxx)
            {
                if (!(transferRequest.____x_x_x_xxxxxxxxx__x_.Count == 1 && transferRequest.____x_x_x_xxxxxxxxx__x_.Single()._x_x__xx___xx___xxxx.___x__x_xx__xxxx__x____x == _x__x_xx__x_x_xxx_xx_x.____xx_x__x_xx__xx______.Brain))
                {
                    if (transferRequest.____x_x_x_xxxxxxxxx__x_.Any(x => x.__x__x_x__x_____x_x_x == __x__x__xx_x________x_.Copy || x.__x__x_x__x_____x_x_x == __x__x__xx_x________x_.Move))
                    {
                        _x__x___xxxxx_x_xx___xxx._x_xx__xx_xxxxx___x__x_(_x_xxx_x__x__x___x__xxx_.TransferUnavailable);
                        return _xxx__x__x_x_xxxx_x__x<___x__xx_xx__xx_x_x_x__>._xxx_______x____x_x_xxxx(new[] { DecodeString("=ëåõ·ÿÑØÒÙ©¥ª¸©\u0097Ë\u0093\u008Bd(k\u007FnEI^\\$", "") });
                    }
                }
            }

            // Before anything is written, each copy item with its flag set is opened for reading
            // and closed at once. An IOException here, for example a file held open elsewhere,
            // shows a message, logs the path and fails the whole transfer. No attachment has been
            // created at that point.
            foreach (var item in transferRequest.____x_x_x_xxxxxxxxx__x_.Where(x => x.__x__x_x__x_____x_x_x == __x__x__xx_x________x_.Copy)) // Copies only
            {
                try
                {
                    if (item.___x_xx_x_____x__xx_x_xx)
                    {
                        System.IO.File.OpenRead(item._xx___x_x__xxxxxx_x_).Dispose();
                    }
                }
                catch (System.IO.IOException)
                {
                    _x__x___xxxxx_x_xx___xxx._xxxxxxxx__x_x_x_x___x_x(
                        _xxx_xx_x_x__xx__x_____x.GetText(DecodeString("S1PWYJTOVFVOZQhUN9WK", "Sæ}O:¿qÎ\u008C¼"), 0, false),
                        _xxx_xx_x_x__xx__x_____x.GetText(DecodeString("JyUlIA==", ""), 1, false),
                        new[] { _xxx_xx_x_x__xx__x_____x.GetText(DecodeString("\u0003=;\"2\nE=2", "Û<Ãe\u008Dé`dº"), 0, false) });
                    _x__xx__x_xx___xxx__xxxx.___x__xx___xxxxxxx_x____(_x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(DecodeString("ÇÚ¼æÒÒÝÏ²¤»µÂ\u009E\u0098\u009E\u0092c-`i[@^P\u001E1#s(\u0004\t\u000BV\u001Böäÿ¹", "B\u008BWiþ¤;X") + item._xx___x_x__xxxxxx_x_, Array.Empty<object>()), 176);
                    return _xxx__x__x_x_xxxx_x__x<___x__xx_xx__xx_x_x_x__>._xxx_______x____x_x_xxxx(new[] { DecodeString("2Í©ÕïýÀÜÇÓ®¦ï¡µ\u008D\u0087\u0097Ùuzv\u007FsC\u000BFV`5+48C\u000C\u0003\u0017\u0012¦", "") + item._xx___x_x__xxxxxx_x_ });
                }
            }

            // Collects every attachment produced by links and writes. It is returned at the end
            // and also sent with the change event.
            var changes = new List<WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x__x_xx__x_x_xxx_xx_x>();
            using (_xxx__x_xx_x_x__xx_xxx_x.___x____xxx_xxx_xxx___x(null))
            {
                // The request's flag collection chooses which messages appear. Each check is
                // independent, so several messages can appear for one request.
                if (transferRequest.____xx_xxxx_x__xxxxxx_.Contains(_x___x__xx___x_x___._xx_x_____x__x__x_x_x___))
                {
                    if (!transferRequest.___x__xx___x_____x_xx_x_)
                    {
                        _x__x___xxxxx_x_xx___xxx._xxxxxxxx__x_x_x_x___x_x(
                            _xxx_xx_x_x__xx__x_____x.GetText(DecodeString("P0y7bDM4NQ==", ""), 0, false),
                            _xxx_xx_x_x__xx__x_____x.GetText(DecodeString("GTcyKhAZPxY/Dww1MCsM", "ø<¾ê\u0014¯ëyÄ\u0092"), 0, false));
                    }
                    else
                    {
                        // When the request's flag is set, this case gives a non-blocking
                        // Information notification with Normal priority instead of a dialog.
                        var notification = _x__x__xxx__x__x__x_x__x.__x_x_xx_______x_x_x_x_x(
                            _xxx_xx_x_x__xx__x_____x.GetText(DecodeString("1\tðæâ¹Ë×ÀöÂ¢\u00ADª²¸\u0080¦\u0093\u0081MmaqiL", "Q\u008D¶Þ\\'_v"), 0, false),
                            _x_xx__x_xx__x_xx_xxxx_,
                            _x__x__xxx__x__x__x_x__x._xxxxxxx_x__x__x_x__.Information,
                            _x_xx_x_xxx_x_xxxxxx_x_x.Normal);
                        _x__x___xxxxx_x_xx___xxx._x___xxx_x_xxxxxx_x_x__x(notification);
                    }
                }

                if (transferRequest.____xx_xxxx_x__xxxxxx_.Contains(_x___x__xx___x_x___.__x___x___xx___xx__xxx_x))
                {
                    _x__x___xxxxx_x_xx___xxx._xxxxxxxx__x_x_x_x___x_x(
                        _xxx_xx_x_x__xx__x_____x.GetText(DecodeString("", "\u00A0ñ£@k\u000C\u008A%\u000Eò¡\u0085h$è{"), 0, false),
                        _xxx_xx_x_x__xx__x_____x.GetText(DecodeString("_SZ@D\u0013\u00019 6\u0012&\r\u0016\u0019ðùøöøàÄØÞ", ""), 1, false));
                }

                // Lists the source names of copy and move items whose flag is false, each followed
                // by a DecodeString separator. The list goes after the formatted text, whose
                // template receives the number 150 as its only argument.
                if (transferRequest.____xx_xxxx_x__xxxxxx_.Contains(_x___x__xx___x_x___.__xx_x_x_x__xxx_______xx))
                {
                    var folderList = new StringBuilder();
                    foreach (var item in transferRequest.____x_x_x_xxxxxxxxx__x_.Where(x => x.__x__x_x__x_____x_x_x == __x__x__xx_x________x_.Copy || x.__x__x_x__x_____x_x_x == __x__x__xx_x________x_.Move))
                    {
                        if (!item.___x_xx_x_____x__xx_x_xx)
                        {
                            folderList.Append(item._xxx_x_x__xx___xx_x_xx_x + DecodeString("2", "{ÉP¢"));
                        }
                    }
                    _x__x___xxxxx_x_xx___xxx._xxxxxxxx__x_x_x_x___x_x(
                        _xxx_xx_x_x__xx__x_____x.GetText(DecodeString("", ""), 0, false),
                        _xxx_xx_x_x__xx__x_____x.GetText(DecodeString("m]DR6e\u00140\u000C\u0002(\u001A\u0010çïãÖþËÈÇþºªµ²º¨\u008D\u008B", "^ÜÌ n§µC"), 0, new[] { 150.ToString() })
                        + DecodeString("÷\u000F", "") + folderList.ToString());
                }

                // An unset request flag ends the transfer here, after any messages above have been
                // shown and before any item is processed.
                if (!transferRequest.___x__xx___x_____x_xx_x_)
                {
                    return _xxx__x__x_x_xxxx_x__x<___x__xx_xx__xx_x_x_x__>._xxx_______x____x_x_xxxx(new[] { DecodeString("ããÿÓÉÛßÒª\u008C\u00A0¶\u0095\u0097À¶\u009DjH}wTN@@Yc=0+\u007F\0\u000C\u0018\u0008ç", "") });
                }

                // OrderByDescending on a bool puts true first. Items that are moves and do not
                // have the folder flag are therefore handled before all others; every other item
                // keeps its relative order, because the sort is stable.
                foreach (var item in transferRequest.____x_x_x_xxxxxxxxx__x_.OrderByDescending(x => !x._______x_x__xx___xxxxxxx && x.__x__x_x__x_____x_x_x == __x__x__xx_x________x_.Move))
                {
                    // Items marked as skipped, by a failed link or by a conflict answer earlier in
                    // this loop, are passed over.
                    if (item._x_x_x__________x_xxxx) continue;

                    // An item is linked when its own mode is Link or when the per-source mode for
                    // its path is Link. The per-source dictionary must hold every item's source
                    // path, or the indexer throws.
                    if (item.__x__x_x__x_____x_x_x == __x__x__xx_x________x_.Link || transferRequest._x_xxxx_xx_x___x_x____[item._xx___x_x__xxxxxx_x_] == _x_xxxxxx____xx____xxx__.Link)
                    {
                        // The target flag chooses which of the target's two ids the link is made
                        // against.
                        var targetId = item._x_x__xx___xx___xxxx._x_xx__x_x_xx_x____xx_x ? item._x_x__xx___xx___xxxx.__xx_x_x_x_x__xx_xx_xxxx : item._x_x__xx___xx___xxxx._xxx_x_x_xx_xx____x__x_;
                        var linkResult = _x_x____xxx__xx___x_(item.___xxxx__x_____xx__xxx, item._xx___x_x__xxxxxx_x_, item._x_x__xx___xx___xxxx.___x__x_xx__xxxx__x____x, targetId, item.__x__x_x__x_____x_x_x, item._x_x__xx___xx___xxxx._x_xx__x_x_xx_x____xx_x, transferRequest._xx___x___x__x_xx__xxxxx, item._xxx___x___x__xx_xxx___x);
                        if (linkResult._x___xxx_x_x__x_x_x__x_())
                        {
                            // Remembers the helper's current id before it is overwritten. Both
                            // helpers receive the new link's source id first and then the
                            // remembered id, if there was one. Only the first returned
                            // attachment's SourceId is used.
                            var previousId = __xx__x_x__xx_x_xx____.__x_x__x___x_xxxx_____x_();
                            changes.AddRange(linkResult.Data.Attachments);
                            __xx__x_x__xx_x_xx____._x_xx_xx__x_____x____x(linkResult.Data.Attachments[0].SourceId);
                            __xxx_xx_xxx__xxxxx__x.__xx__x_x__xx___x_xx_x_(linkResult.Data.Attachments[0].SourceId);
                            if (previousId.HasValue)
                            {
                                __xx__x_x__xx_x_xx____._x_xx_xx__x_____x____x(previousId.Value);
                                __xxx_xx_xxx__xxxxx__x.__xx__x_x__xx___x_xx_x_(previousId.Value);
                            }
                            __xx__x_x___xxx_x__xxxx_._xxxxx_x__x__xxxx_xxxx_x(true);
                        }
                        else
                        {
                            // A failed link does not fail the transfer; the item is marked
                            // skipped, and later steps, including the final source deletion, leave
                            // it alone.
                            item._x_x_x__________x_xxxx = true;
                        }
                        continue;
                    }

                    // Name conflicts are checked only for items without the folder flag and
                    // without the target flag, and whose per-source mode is not Link.
                    if (!item._______x_x__xx___xxxxxxx && !item._x_x__xx___xx___xxxx._x_xx__x_x_xx_x____xx_x && transferRequest._x_xxxx_xx_x___x_x____[item._xx___x_x__xxxxxx_x_] != _x_xxxxxx____xx____xxx__.Link)
                    {
                        Guid existingId;
                        string existingLocation = null;
                        var targetResult = __xx_____xx______xx_x_.___xxx__xx_xx___x_xxxxx(__x_xx__xxxxx__xxxx_xx__._x___xxx_xx_xxx_x____xx, item._x_x__xx___xx___xxxx._xxx_x_x_xx_xx____x__x_, item._x_x__xx___xx___xxxx.___x__x_xx__xxxx__x____x);
                        if (targetResult.___xxxxx___x___xx__xx_x())
                        {
                            // A failed read of the target stops the transfer and returns that
                            // read's errors.
                            return _xxx__x__x_x_xxxx_x__x<___x__xx_xx__xx_x_x_x__>._xxx_______x____x_x_xxxx(targetResult.Errors);
                        }
                        // Compares names case-insensitively through ToLower, and only against
                        // internal and external file attachments. SingleOrDefault throws if two
                        // such attachments match.
                        var existing = targetResult.Data.Attachments.SingleOrDefault(attachment =>
                            (attachment.Type == _x_xx__x_xxxx__x_xxxxx_x.InternalFile || attachment.Type == _x_xx__x_xxxx__x_xxxxx_x.ExternalFile)
                            && attachment.Name.ToLower() == item._xx__x_____x__xx_xxxxxx.ToLower());
                        if (existing != null)
                        {
                            existingId = existing.Id;
                            existingLocation = existing.Location;
                        }
                        else
                        {
                            existingId = Guid.Empty;
                        }

                        // A match with an empty Location counts as no conflict, and the item is
                        // written as is.
                        if (!string.IsNullOrEmpty(existingLocation))
                        {
                            var resolution = transferRequest._xxxxx_xx_x_xxxxx_xxx__;
                            // Ask is resolved by a dialog whose buttons are skip, rename and
                            // replace, in that order. The answer is matched by its text; any
                            // answer other than replace or rename is treated as skip.
                            if (resolution == ___xxxxx____xx_x__xx_xx_.Ask)
                            {
                                string title = _xxx_xx_x_x__xx__x_____x.GetText(DecodeString("\u0088º»\u008D\u0087\u0088Ø»l`v_YA\\B~+%45\t\u0004\u001A[(êþýý", ""), 0, false);
                                string message = _xxx_xx_x_x__xx__x_____x.GetText(DecodeString("\u0014>?\t\u0003\u0014TÇáãóØÜÂÁÍ\u0083¨\u00A0³°\u008A\u0089\u0085ÖTbva", "Y¾5\u0003"), new[] { item.___xxxx__x_____xx__xxx });
                                string replaceOption = _xxx_xx_x_x__xx__x_____x.GetText(DecodeString("", ""), 0, false);
                                string skipOption = _xxx_xx_x_x__xx__x_____x.GetText(DecodeString("ó×¤\u00A0¼½Ï®\u0086\u009A\u0098@tziUk@X[(\"1-N4\u001A\u001A\u000C", "éà\u0093Y¥8\u001F"), 0, false);
                                string renameOption = _xxx_xx_x_x__xx__x_____x.GetText(DecodeString("", ">Â\u00ADªf+a\u0015\u00068ØÅ\u0005O"), 0, false);
                                string answer = _x__x___xxxxx_x_xx___xxx._x___x____x_x_x___x_(title, message, new[] { skipOption, renameOption, replaceOption });
                                if (answer == replaceOption)
                                {
                                    resolution = ___xxxxx____xx_x__xx_xx_._xxx_x_x_x____x_xx__x__x;
                                }
                                else if (answer == renameOption)
                                {
                                    resolution = ___xxxxx____xx_x__xx_xx_.____xxx___xxxx____x_x_x;
                                }
                                else
                                {
                                    resolution = ___xxxxx____xx_x__xx_xx_._x_x___x_x___x_xxx_x_xx_;
                                }
                            }

                            if (resolution == ___xxxxx____xx_x__xx_xx_._xxx_x_x_x____x_xx__x__x)
                            {
                                // Replace deletes the existing attachment first. If that fails,
                                // its errors are returned and the item is not written.
                                var deleteResult = _____xxxxxxx__x_x__x__x(existingId, true);
                                if (deleteResult.___xxxxx___x___xx__xx_x())
                                {
                                    return _xxx__x__x_x_xxxx_x__x<___x__xx_xx__xx_x_x_x__>._xxx_______x____x_x_xxxx(deleteResult.Errors);
                                }
                            }
                            else if (resolution == ___xxxxx____xx_x__xx_xx_.____xxx___xxxx____x_x_x)
                            {
                                // Rename takes the file name part of a helper's result for the
                                // existing location. For a move, items with the folder flag whose
                                // paths begin with this item's path get that prefix replaced. For
                                // example, item path A and new name B turn child path A/c into
                                // B/c.
                                string newName = System.IO.Path.GetFileName(_x_x_xxx__x____x_xx_xx._x___xx_xxx_xxx_xx_x__x._x__x___x_xxxxxx_x______(existingLocation));
                                if (item.__x__x_x__x_____x_x_x == __x__x__xx_x________x_.Move)
                                {
                                    foreach (var child in transferRequest.____x_x_x_xxxxxxxxx__x_.Where(x => x._______x_x__xx___xxxxxxx && x._xxx_x_x__xx___xx_x_xx_x.StartsWith(item._xxx_x_x__xx___xx_x_xx_x)))
                                    {
                                        child._xxx_x_x__xx___xx_x_xx_x = newName + child._xxx_x_x__xx___xx_x_xx_x.Substring(item._xxx_x_x__xx___xx_x_xx_x.Length);
                                    }
                                }
                                item._xxx_x_x__xx___xx_x_xx_x = newName;
                                item.___xxxx__x_____xx__xxx = newName;
                            }
                            else
                            {
                                // Skip marks the item and, for a move, the same prefixed child
                                // items, so neither is written or deleted later.
                                if (item.__x__x_x__x_____x_x_x == __x__x__xx_x________x_.Move)
                                {
                                    foreach (var child in transferRequest.____x_x_x_xxxxxxxxx__x_.Where(x => x._______x_x__xx___xxxxxxx && x._xxx_x_x__xx___xx_x_xx_x.StartsWith(item._xxx_x_x__xx___xx_x_xx_x)))
                                    {
                                        child._x_x_x__________x_xxxx = true;
                                    }
                                }
                                item._x_x_x__________x_xxxx = true;
                                continue;
                            }
                        }
                    }

                    // The item checks itself against this instance and a constant; a false result
                    // fails the transfer with a DecodeString message.
                    if (!item._xx__xx_xx_x_x_x_x__xxx(this, __xxx___x__x___xx_x_xx_x._xx_xx_x__x__xxxxx__x___))
                    {
                        return _xxx__x__x_x_xxxx_x__x<___x__xx_xx__xx_x_x_x__>._xxx_______x____x_x_xxxx(new[] { DecodeString("ï´¨¤º\u0090\u008C´\u0092\u008DrdzzV@_Y\u001E#-:6\u0004\u000C", "ß'ÚÝ=Ü18¾H") });
                    }

                    // The type follows two flags. Copy gives an internal type and any other mode
                    // an external type; the folder flag gives a folder-item type and its absence a
                    // file type.
                    _x_xx__x_xxxx__x_xxxxx_x attachmentType;
                    if (item.__x__x_x__x_____x_x_x == __x__x__xx_x________x_.Copy)
                    {
                        attachmentType = item._______x_x__xx___xxxxxxx ? _x_xx__x_xxxx__x_xxxxx_x.InternalFolderItem : _x_xx__x_xxxx__x_xxxxx_x.InternalFile;
                    }
                    else
                    {
                        attachmentType = item._______x_x__xx___xxxxxxx ? _x_xx__x_xxxx__x_xxxxx_x.ExternalFolderItem : _x_xx__x_xxxx__x_xxxxx_x.ExternalFile;
                    }
                    // One below the number the store returns for the target entity; for example,
                    // 3.0 gives a position of 2.0.
                    double position = __xx_____xx______xx_x_._x_x_x___x_x_xx__xx(__x_xx__xxxxx__xxxx_xx__._x___xxx_xx_xxx_x____xx, item._x_x__xx___xx___xxxx._xxx_x_x_xx_xx____x__x_, item._x_x__xx___xx___xxxx.___x__x_xx__xxxx__x____x).Item - 1d;
                    var newAttachment = new WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x__x_xx__x_x_xxx_xx_x(__x_xx__xxxxx__xxxx_xx__._x___xxx_xx_xxx_x____xx, item._x_x__xx___xx___xxxx._xxx_x_x_xx_xx____x__x_, item._x_x__xx___xx___xxxx.___x__x_xx__xxxx__x____x,
                        item._xx__x_____x__xx_xxxxxx, item._xxx_x_x__xx___xx_x_xx_x, item._x_xxx__x__x__x_xx_x_x, item.____x___xx_xx__x__xx_x__, attachmentType, position);

                    WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx.___x__xx_xx__xx_x_x_x__ writeResult;
                    // Copies stream the file into the store and close the stream before the result
                    // is examined. Other items pass no stream, only the source path.
                    if (item.__x__x_x__x_____x_x_x == __x__x__xx_x________x_.Copy)
                    {
                        using (var sourceStream = System.IO.File.OpenRead(item._xx___x_x__xxxxxx_x_))
                        {
                            writeResult = __xx_____xx______xx_x_._____x_x_xx______xx_xx_(__x_xx__xxxxx__xxxx_xx__._x___xxx_xx_xxx_x____xx, newAttachment, true, transferRequest._x_xxxx_xx_x___x_x____[item._xx___x_x__xxxxxx_x_], sourceStream, item._xx___x_x__xxxxxx_x_);
                        }
                        // After a successful copy whose per-source mode is Move, the source file
                        // is deleted. A failure there is only logged, and the transfer continues.
                        if (writeResult._x___xxx_x_x__x_x_x__x_() && transferRequest._x_xxxx_xx_x___x_x____[item._xx___x_x__xxxxxx_x_] == _x_xxxxxx____xx____xxx__.Move)
                        {
                            try
                            {
                                System.IO.File.Delete(item._xx___x_x__xxxxxx_x_);
                            }
                            catch (Exception deleteException)
                            {
                                _x__xx__x_xx___xxx__xxxx.___x__xx___xxxxxxx_x____(_x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(string.Concat(DecodeString("4\u0006\n\u000E\ráèæüÄ\u0087ËÍß¦º¥±°\u0088Í\u0083\u0093jft8{CAQO+'7w", "k\u000EP\u0097"), item._xx___x_x__xxxxxx_x_, DecodeString("ê÷", ""), $"{deleteException}"), Array.Empty<object>()), 348);
                            }
                        }
                    }
                    else
                    {
                        writeResult = __xx_____xx______xx_x_._____x_x_xx______xx_xx_(__x_xx__xxxxx__xxxx_xx__._x___xxx_xx_xxx_x____xx, newAttachment, true, transferRequest._x_xxxx_xx_x___x_x____[item._xx___x_x__xxxxxx_x_], null, item._xx___x_x__xxxxxx_x_);
                    }

                    // The first failed write is returned as the transfer's result; later items are
                    // not processed.
                    if (writeResult._x___xxx_x_x__x_x_x__x_())
                    {
                        changes.AddRange(writeResult.Data.Attachments);
                    }
                    else
                    {
                        return writeResult;
                    }
                }

                // Runs after all items are written. Move items without the folder flag, not
                // skipped and with per-source mode Move have their source path removed as a
                // directory, recursively.
                foreach (var item in transferRequest.____x_x_x_xxxxxxxxx__x_.Where(x => x.__x__x_x__x_____x_x_x == __x__x__xx_x________x_.Move && !x._______x_x__xx___xxxxxxx && !x._x_x_x__________x_xxxx && transferRequest._x_xxxx_xx_x___x_x____[x._xx___x_x__xxxxxx_x_] == _x_xxxxxx____xx____xxx__.Move))
                {
                    System.IO.Directory.Delete(item._xx___x_x__xxxxxx_x_, true);
                }
            }

            // The change event is raised only when the request has items, even if no attachment
            // was created. It also runs the per-source call first when the first item's target
            // flag is set.
            if (transferRequest.____x_x_x_xxxxxxxxx__x_.Any())
            {
                if (transferRequest.____x_x_x_xxxxxxxxx__x_.First()._x_x__xx___xx___xxxx._x_xx__x_x_xx_x____xx_x)
                {
                    // Distinct keeps the per-source call to one per source id, even when several
                    // created attachments share the same source.
                    foreach (var sourceId in changes.Select(attachment => attachment.SourceId).Distinct())
                    {
                        _______xxx_x_xxx____x__x(sourceId);
                    }
                }
                __x_x_x_x_xxx____x_x___(new _x_x___xxx__xx__x_x____x() { _xxxxxxxx__xx__x__xx_x = __xxx_x_xx__xxxxxx______._xxx__x_xxx__x_____xx___, ___x_xxx_xx___xxx_x____x = changes });
            }

            // Raised after the change event, and only on paths that reach the end. Any early
            // failure above returns before it.
            ____x_____xx_x_x_xx___xx._xxxxxx_xxxx__xxxxx___x?.Invoke(this, transferRequest);
            return ___x__xx_xx__xx_x_x_x__._xxxx__x_x____xxxx_x(changes);
        }

        /// <summary>
        /// Wraps the single id in a one-item list and uses the same store call as the list
        /// overload, so both behave alike.
        /// </summary>
        public override WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx.____x_xxxxx_xxx_x__x__ ___xxx__x___x_xxx_x__x(Guid attachmentId)
        {
            return __xx_____xx______xx_x_._x_x__xx_xxx_x_x_xxxx__(__x_xx__xxxxx__xxxx_xx__._x___xxx_xx_xxx_x____xx, new List<Guid>() { attachmentId });
        }

        public override WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx.____x_xxxxx_xxx_x__x__ _xxx_xx_x__xx__x__xx___x(List<Guid> attachmentIds)
        {
            return __xx_____xx______xx_x_._x_x__xx_xxx_x_x_xxxx__(__x_xx__xxxxx__xxxx_xx__._x___xxx_xx_xxx_x____xx, attachmentIds);
        }

        /// <summary>
        /// Returns null when the lookup finds nothing, instead of throwing.
        /// </summary>
        protected override string ___xxxx_xxxx_x_x____(string location)
        {
            return _x_xxxxxxx_xxx__xx_xx_(location)?.Location;
        }

        /// <summary>
        /// Discards the out value of the lookup and returns only the location, or null when nothing
        /// is found.
        /// </summary>
        public override string __xx_xxx_xxx_xxxx___x___(bool flag = false)
        {
            return __xxxx_xx_x_x_x_______x_(flag, out _)?.Location;
        }
        /// <summary>
        /// Refreshes the cached attachment from the Thought entity named by the optional id. With
        /// no id, or with a failed read, found stays null and the cache is cleared. A match is an
        /// attachment whose name starts with a DecodeString prefix; SingleOrDefault throws if more
        /// than one does. The cache is replaced when the match is a different reference or when
        /// force is true. An identical match without force leaves it unchanged.
        /// </summary>
        protected override void _xxxx___x___xx_____x_x_x(bool force)
        {
            WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x__x_xx__x_x_xxx_xx_x found = null;
            if (_xx__xx_xxxxx__x_xxx__x._xx__x___xx_xxx__.HasValue)
            {
                var thoughtResult = __xx_____xx______xx_x_.___x__xxxx___xxxxx_x____(__x_xx__xxxxx__xxxx_xx__._x___xxx_xx_xxx_x____xx, _xx__xx_xxxxx__x_xxx__x._xx__x___xx_xxx__.Value, _x__x_xx__x_x_xxx_xx_x.____xx_x__x_xx__xx______.Thought);
                if (thoughtResult._x___xxx_x_x__x_x_x__x_())
                {
                    found = thoughtResult.Data.Attachments.SingleOrDefault(x =>
                        x.Name.StartsWith(DecodeString("EwMZAR8/CQMBGA4P", "nvN"))
                    );
                }
            }

            if (found != null)
            {
                if (found != __xx______x__xx_x___ || force)
                {
                    __xx______x__xx_x___ = found;
                    return;
                }
            }
            else if (__xx______x__xx_x___ != null)
            {
                __xx______x__xx_x___ = null;
            }
        }

        /// <summary>
        /// Returns null when no attachment with that id is found.
        /// </summary>
        protected override string _xxx_x_xx____x____x_x__(Guid attachmentId)
        {
            return _x_x__xxx_xx__x__(attachmentId)?.Location;
        }

        /// <summary>
        /// Uses the three-argument overload with its flag fixed to true.
        /// </summary>
        public WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx.___x__xx_xx__xx_x_x_x__ _xxx__x_xxx__xx_xxxx___(string location, Guid entityId) => _xxx__x_xxx__xx_xxxx___(location, entityId, true);

        /// <summary>
        /// Makes strings difficult to find in the compiled code.
        /// </summary>
        private static string DecodeString(string encoded, string key)
        {
            // The seed is the sum of the key's first four characters, cast to char, so a sum above
            // 65535 wraps around.
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            // Works on a copy of the characters; the input string is left unchanged.
            var characters = encoded.ToCharArray();
            for (int i = 0;
                i < characters.Length;
                i++)
            {
                // Each character is XORed with a mask that changes with its index. The cast
                // applies to seed + i * 7, and the remainder by 255 comes after it, so the mask
                // stays between 0 and 254. For example, with a seed of 300, the character at index
                // 2 uses mask (300 + 14) % 255 = 59. Applying XOR with the same key twice gives
                // back the input.
                characters[i] =
                    (char)(characters[i] ^
                           (int)(seed + i * 7) % 255);
            }

            // The output always has the same length as the input.
            return new string(characters);
        }
    }
}
