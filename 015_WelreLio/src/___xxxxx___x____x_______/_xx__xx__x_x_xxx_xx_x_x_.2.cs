/*
 * Moves the brain data to a new folder: it checks the new path, asks the user to confirm, and then
 * points the application at that folder. If the target passes the emptiness check, the current
 * folder's contents are moved into it by a background task while a progress dialog is shown, and
 * if that fails the code tries to move the entries back. If the target already holds brain data,
 * nothing is copied: each listed brain is passed to a per-brain call instead. Every early return
 * happens before the stored folder path is reassigned, so a refusal or cancellation keeps the
 * previous folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace WelreLio.___xxxxx___x____x_______;

public partial class _xx__xx__x_x_xxx_xx_x_x_ : _x_xx__xx_____xxx___x__x.IAllowProProvider
{
    /// <summary>
    /// The method is async because the transfer runs on a thread pool task and is awaited. force
    /// matters only in the branch where the target already holds brains and files: there it lets
    /// the method go on even when the collection it checks is not empty.
    /// </summary>
    public static async Task _x___x__xx__x__x__x_x(string newBrainsFolder, bool force = false)
    {
        // The current folder is read once here and used for every source path below. The details
        // text reads it again, but before anything has been reassigned, so both values match.
        var oldBrainsFolder = _x__x__xxxx_xxx__xx_xx();
        __x_xxx____x_xxxx_x____.______x_x_xxxx__xxx__(__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(_____xxxx_xx_xxxx_x_xxx("ÂàîøúÍÅÕ\u0099\u0082µ¯¼²\u0090Ê\u0095\u0091rbmasQS\u0011^M) n{E", "") + oldBrainsFolder + _____xxxx_xx_xxxx_x_xxx("", "¼Dæ²\u008A\u001EÁD") + newBrainsFolder + _____xxxx_xx_xxxx_x_xxx("ÄÄßÖ", "\u0008¤ú<¾Æ+\u009FÜ"), Array.Empty<object>()), 1232);
        // Paths longer than the limit field are refused before any file system work. The limit is
        // also formatted into the message text, so the user sees the allowed length.
        if (newBrainsFolder.Length > _xxx__xx_x_xx_______x__x)
        {
            __x_xxx____x_xxxx_x____._x___xxx__xxxxxxx____xx_(__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(_____xxxx_xx_xxxx_x_xxx("", "\u008Em<ý\u0084") + newBrainsFolder + _____xxxx_xx_xxxx_x_xxx("ck;*@\u0013\u0001\u001A\\ïåÿÿ±", "0ºS\u00062Çç3V\u0085Õ"), Array.Empty<object>()), 1235);
            _xx__x_x__x___x_xx__xx._x___xx_x__xxxx_xxxx____(_x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(_____xxxx_xx_xxxx_x_xxx("3àÿàûÆÍ\u0081õÜª¥½\u00AD£\u008F\u008F\u009B\u009BaI`xII]qU1/2,0\u0014\u0014", "5ÒÂ³íW"), 0, false), _x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(_____xxxx_xx_xxxx_x_xxx("InajA@K\u001Bh,%\u001D71\u0001=\u0015\u000FêÙâòèÀÂÇÓ¯¯\u008C¾¼\u008A\u008C\u0097", "n^\u00043)6øñ"), new[] { _xxx__xx_x_xx_______x__x.ToString() }), new[] { _x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(_____xxxx_xx_xxxx_x_xxx("ÅûáèÌÄ\u009F÷ô", "\u001C qÙúÝ"), 0, false) });
            return;
        }

        // A native utility service is resolved and asked about the target path. A true result does
        // not refuse the path. Instead the user goes through two dialogs, and the method goes on,
        // after logging, only if neither dialog gives the answer that ends it.
        if (_____xx__xxxx___x___xx_.__x_x__x__x______xx_x_x<WelreLio.__xxx_x__xxx_x____x_x___.INativeClientUtilities>()._x_x____x_x_x__x_xxx(newBrainsFolder))
        {
            __x_xxx____x_xxxx_x____._x___xxx__xxxxxxx____xx_(
                __xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(_____xxxx_xx_xxxx_x_xxx("¼\u009D\u008F\u0094kk3nN\u0008L^\\*,7y\"\u0015\u000F\u001C\u0012ðªÕñíÃÎÀÔ°°þ÷ù", "") + newBrainsFolder + _____xxxx_xx_xxxx_x_xxx("ÿÿ\u0095\u0088\u0091\u0096p*ew?DH\u0014Zb'5#)\n\u001E\u0018Zíçì÷éÍÄÜ\u0097", "fÜÍÇà8\u001CÇ\u000BÖ\u0081'ú{"), Array.Empty<object>()),
                1241);

            // The dialog returns the text of the chosen button, which is compared as a string with
            // a localized text. The method returns when they are equal.
            if (_xx__x_x__x___x_xx__xx.___xx_x______x___x__x_x_(_x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(
                                                                   _____xxxx_xx_xxxx_x_xxx("ÌíüåüÃÎ\u009Cú¡©\u00A0º¨\u00A0\u0082\u0090\u0096gbLg}JDB|V4(7/\r\u001B\t", "ø7\u008EÂ9[8\u0008"), 0, false),
                                                               _x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(_____xxxx_xx_xxxx_x_xxx("", ""), 0, false),
                                                               new[]
                                                               {
                                                                   _x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(
                                                                       _____xxxx_xx_xxxx_x_xxx("ÆþæíÏÉ\u0080öÝ\u00AD©´´", "GK\u0088iÒQVÌô\u000B?7v"), 0, false),
                                                                   _x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(
                                                                       _____xxxx_xx_xxxx_x_xxx("\u0003=;\"2\nE=\u000FåõüüøÆ", "$tÔÓ¼\u0005"), 0, false)
                                                               }) ==
                _x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(_____xxxx_xx_xxxx_x_xxx("", "r}ðÌtÑ\u009FsøS>°"), 0, false))
                return;

            var confirmDialog = new _xxxxx__x_x__x____xx_x__();
            // This test is the reverse of the one above: any answer other than the expected one
            // ends the method, and that includes closing the dialog.
            if (confirmDialog._x_____x___x_xx__x____x(__xxxx_xxxx___x__xxx_xx_._xx_x_xx_xx_xxx_xxxx___) !=
                _x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(_____xxxx_xx_xxxx_x_xxx("¡\u009F\u0085\u008Coi ZjFXCQ[#", ""), 0, false))
                return;

            __x_xxx____x_xxxx_x____._x___xxx__xxxxxxx____xx_(
                __xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(_____xxxx_xx_xxxx_x_xxx("hXPN1%5=\u007F\u0014\u0008\u0017\u0014ïäõùúÄØÚÕ¯è¡¹©Ä\u009F\u009DÙqz`uxAO\u0012X.#n</C\u0019\u0005\u0019\rò\u00ADàô\u0082ÜÃÒ\u009Eâ", "") + newBrainsFolder + _____xxxx_xx_xxxx_x_xxx("Ù&iqhR@DR\u001E,8s8\u0004\u0001\u0001\u0011]å«üüÔÐÁÇ×ã¦¾»¾\u0092\u0084\u009B\u0095-", "Ù®\u0091äVÌ"), Array.Empty<object>()),
                1252);
        }

        // Every path that reaches the confirmation step assigns these locals. targetIsEmpty later
        // decides whether data is moved into the target or the target is used as it is.
        bool targetIsEmpty;
        string title;
        string details;
        string emptyTargetText;
        string existingDataText;
        string message;
        string confirmText;
        IEnumerable<string> entries;
        List<string> brainPaths;
        // There are three outcomes. A target that passes the first check is treated as empty. A
        // target whose scan returns true with at least one brain and at least one file is treated
        // as existing data. Any other result is refused in the last branch. Both counts must be
        // positive, so a folder with brains but no files, or files but no brains, is refused.
        if (___xxxxx_xxxxxx_x_xxx___.__xx__x___x_x___xx_xxxx(newBrainsFolder))
            targetIsEmpty = true;
        else if (__x_x____xxxxx______xx_._xxx_xx_x_x_xxxx_xxx_x(newBrainsFolder, out var foundBrains, out var foundFiles) &&
                 foundBrains.Count > 0 && foundFiles.Count > 0)
        {
            // Without force, a non-empty collection blocks using the existing data. With force,
            // that collection is ignored here.
            if (!force && __x_x____xxxxx______xx_.___x_xxx__xxxxxxxxx___x.Count > 0)
            {
                __x_xxx____x_xxxx_x____._x___xxx__xxxxxxx____xx_(
                    __xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(_____xxxx_xx_xxxx_x_xxx("³\u0096\u0090hb`;AAQYY l\u0011(\0\u0001\u0001\u0005]ÀâàüÃÓÁÇÅíê\u0085°º\u0094\u0088Ô\u009Aqo1ZmGDZHb+?#6E\u0005\u001DZõàê¶òÈÏ\u0092ß¯«ª°®Ã\u008B\u009F\u009C sfp<MOF\u0018Y)!0>\u0010GP \u001B¥ïòôÏÇÛ\u0096Ð¡¹µ¼À\u0093\u0086\u0090\u008Fa+fnO\u0007J\\N&)%7-\u000F\u0008\u0007U", "é6ïàk9%"), Array.Empty<object>()), 1278);
                _xx__x_x__x___x_xx__xx._x___xx_x__xxxx_xxxx____(_x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(_____xxxx_xx_xxxx_x_xxx("\u0098¹\u0090\u0099\u0090\u009Fe)MtrMEE{W'#3> \u001B\u0011\u001E\u0010öÈúèÄËÛÙÏ½", ""), 0, false),
                    _x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(_____xxxx_xx_xxxx_x_xxx("êËÆÏ¢\u00AD´ö\u009C\u0087\u0083\u009A\u0094wC|hpTYcR6!\u001C8=\u0004\01\u0008àááå", ""), 0, false),
                    new[]
                    {
                        _x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(_____xxxx_xx_xxxx_x_xxx("Ìàè×Åß\u0096ð\u008D", ""), 0, false)
                    });
                return;
            }

            __x_xxx____x_xxxx_x____.______x_x_xxxx__xxx__(
                __xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(_____xxxx_xx_xxxx_x_xxx("\u001E9=\u007F\t\u001F\u001D\u001Cëçñû¾çÞÒÓ¯»ï°²\u0088\u008F\u0097\u008B!a|6xI[F@ng\u001A=9C\u0004\u0014\u000F_õèøþÁÝÕÓ\u009E\u0087¾²³\u008F\u009BÏ\u0090\u0092ihvh\u0001A\\\u0016U%8r*\u000F\n\u000BU>ñëøö¿ÏÃÒÔ°¨½£·\u008A\u0082Ó\u008Ejhd7iL@_\u001A#-o#.\u0001\u000F\\", ""), Array.Empty<object>()),
                1282);
            // Reaching this point means the target's own data will be used and nothing is copied
            // from the current folder.
            targetIsEmpty = false;
        }
        else
        {
            __x_xxx____x_xxxx_x____._x___xxx__xxxxxxx____xx_(
                __xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(_____xxxx_xx_xxxx_x_xxx("", "Ý-n*v0") + newBrainsFolder + _____xxxx_xx_xxxx_x_xxx("ei9$~\u000B\t\u001A\u000Eéíý¶øÉÛÆÀà©¡§ü\u0080\u0085\u009F\u008Can`f<BDH\u0018Z>$'/\u000B\u0007\u0017W\u001C÷íúôÒ", "Ð\u0084:²IÎý"), Array.Empty<object>()),
                1288);
            // This branch always returns. The collection only decides which of the two messages is
            // shown.
            if (__x_x____xxxxx______xx_.___x_xxx__xxxxxxxxx___x.Count > 0)
            {
                _xx__x_x__x___x_xx__xx._x___xx_x__xxxx_xxxx____(_x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(_____xxxx_xx_xxxx_x_xxx("", "Gs_6Â\u0004\u00A0{F\u0098"), 0, false),
                    _x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(_____xxxx_xx_xxxx_x_xxx("ô¥´½´»\u0086Ä¼\u0097vn`rY[CBLV(*\u0016)\u0003\0\u001E\u0004,àýæóÓÍÜóÐ´¿«\u009D\u0089\u0095\u008B\u0096\u0088kyk", ""), 0, false),
                    new[]
                    {
                        _x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(_____xxxx_xx_xxxx_x_xxx("oAO6&>y\u0011.", "ÆÍÜ»L_\u0005í"), 0, false)
                    });
                return;
            }

            _xx__x_x__x___x_xx__xx._x___xx_x__xxxx_xxxx____(_x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(_____xxxx_xx_xxxx_x_xxx("-\u0002\u001D\u0006\u001Däï¿ÛþÈÃÛÏ\u0081¡±¹¹\u0080®\u0081\u009BkgcSwWIPN.:6", ""), 0, false),
                _x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(_____xxxx_xx_xxxx_x_xxx("=\u0012\röíôÿ\u008Fí×ßÎ°¢¼¾¦\u008E\u0082\u0090¬vnd|NSG[[\0\"068\u0003", ""), 0, false), new[]
                {
                    _x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(_____xxxx_xx_xxxx_x_xxx("", "§ìhW+Üî\u008A\u001F\u0003\\ãØòÏ\u000C©"), 0, false)
                });
            return;
        }

        // The texts are built only after every refusal check, so the confirmation dialog is the
        // last way out before files change.
        title = _x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(_____xxxx_xx_xxxx_x_xxx("aERV./a\u00155\u0005\u0005\u0015\u001CÂõïüòÐîØÊÚ¥¹»©\u009BÇ³\u009F\u009Fhj}uEkBVW+?\u00173\u0013\r\u000C\u0002\u0012öò", ""), 0, false);
        // Two values are formatted into details, in this order: the current folder, then the new
        // folder.
        details = _x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(_____xxxx_xx_xxxx_x_xxx("eANZR#e\u00111\u0001\t\t\u0010>ñëøöìâÄÆÞ¡½¿¥§Ë«\u0096\u0094g{q{WKJ\\", "3\u0087\u0084áõÑUXg"),
            new[] { _x__x__xxxx_xxx__xx_xx(), newBrainsFolder });
        emptyTargetText =
            _x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(_____xxxx_xx_xxxx_x_xxx("", "\u0010ó\u0090Mðtaq"), 0, false);
        existingDataText = _x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(_____xxxx_xx_xxxx_x_xxx("RtEG]^n\u0004&42\u0004\u000F3\n\u001EïãçßËÛÕÔÊª¾ªô²\u009F\u0086\u0082\u009Eme}}hFIY", "³}¨<Æî\u009AË"), 0, false);
        // The empty-target case and the existing-data case differ only in the lead text and in the
        // label of the confirming button.
        if (targetIsEmpty)
        {
            message = emptyTargetText + _____xxxx_xx_xxxx_x_xxx("\u0004\u001F", "") + details;
            confirmText = _x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(_____xxxx_xx_xxxx_x_xxx("ù\u00ADª¾¶\u0087É\u00AD\u009D\u009Djlw[RFG[O\u0007##=<\u0012\u0002\u0006\u0002¬Äÿáû", "·ºzÐ\u001Du\u001EZ"), 0, false);
        }
        else
        {
            message = existingDataText + _____xxxx_xx_xxxx_x_xxx("\u0082\u0085", ":÷nç!oÞÞ") + details;
            confirmText = _x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(_____xxxx_xx_xxxx_x_xxx("@bsuO@\0vT\"$6=\u001D\u0014\u000C\u001D\u0015ñÍùåûÆØÜÈ¸æ\u009C¡´\u0090\u0088\u009A", "µÂk \u0007n\u0013AC³Ê&<M"), 0, false);
        }

        // Only the exact confirm label goes on. The second button, or dismissing the dialog,
        // returns without touching any folder.
        if (_xx__x_x__x___x_xx__xx.___xx_x______x___x__x_x_(title, message, new[]
            {
                confirmText,
                _x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(_____xxxx_xx_xxxx_x_xxx("ÁÿåìðÈ\u0083÷Ú¬ªµ»", "6Ã\u00A0è\u0001#jó¯\u009DÌ&"), 0, false)
            }) !=
            confirmText)
            return;

        // entries is lazy, so the directory is read only when hasOtherEntries is computed below.
        // Names that start with the prefix are left out, as is the one entry whose name equals the
        // constant. The single & checks both conditions for every name, which gives the same
        // result as && here.
        entries = Directory.EnumerateFileSystemEntries(oldBrainsFolder,
            _____xxxx_xx_xxxx_x_xxx("I", "óí#^¨7Üe\""), SearchOption.TopDirectoryOnly).Where(
            entry =>
                !Path.GetFileName(entry).StartsWith(_____xxxx_xx_xxxx_x_xxx("/", ""), StringComparison.Ordinal)
                &
                !Path.GetFileName(entry).Equals(_x_xx__xx_____xxx___x__x.__xxxxxx___________xxx._xx_x_xx____xx_x_x_xx_x_._x_x_____xxxx_xxxxxxx___, StringComparison.Ordinal));
        // Each brain's path under the current folder is built with Path.Combine, so it can be
        // compared with the full entry paths from the enumeration.
        brainPaths = new List<string>();
        foreach (var brain in __x_x____xxxxx______xx_._x___xx__xxx_xxx__xxx___.ToList())
            brainPaths.Add(Path.Combine(oldBrainsFolder, brain._xxx__xx_xxx_xxxx__xxxx));
        // Except uses default ordinal string equality, so an entry counts as a known brain only
        // when its full path matches exactly. For example, a folder with two brain folders and one
        // loose file gives true, and one with only the two brain folders gives false. The result
        // decides how the transfer is done and what happens to the current folder afterwards.
        var hasOtherEntries = entries.Except(brainPaths).Any();
        if (targetIsEmpty)
        {
            // Directory.Delete without the recursive flag removes only an empty directory and
            // throws otherwise. After it runs, the target path no longer exists when the transfer
            // starts.
            Directory.Delete(newBrainsFolder);
            __xxxx_xxxx___x__xxx_xx_._xxx_xxx_xx__x_x_xx__x_(true);

            // The progress dialog opens before the background work starts and is closed on both
            // the failure path and the success path below.
            var progressDialog = new __x___xxxxx__x_____x(_x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(_____xxxx_xx_xxxx_x_xxx("", "ö¦x\u0083"), 0, false));
            progressDialog._x_x_xxxxxxxx_x_x_x___xx(null);

            // The delay starts before the transfer, so WhenAll waits at least one second. Even a
            // fast transfer therefore leaves the progress dialog visible for a moment.
            var minimumDelay = Task.Delay(1000);
            var copyTask =
                Task.Run(() =>
                {
                    // The object obtained from the resolved service is held for the whole
                    // transfer. The using releases it when the lambda returns, whether by success,
                    // failure or an exception.
                    using (_____xx__xxxx___x___xx_.__x_x__x__x______xx_x_x<WelreLio.__xxx_x__xxx_x____x_x___.__xx_xxxx_xx___x_x__xx_x>()._x__x_xx_x__x_x__x_xxx__((Tuple<Guid, Guid>)null))
                    {
                        // If the current folder holds entries besides brains, only the brain
                        // folders are moved, one at a time, and the rest stays behind. Otherwise
                        // the whole folder is moved in one call.
                        if (hasOtherEntries && __x_x____xxxxx______xx_._x___xx__xxx_xxx__xxx___.Count > 0)
                        {
                            // The loop runs over a ToList copy. The first failing brain stops it
                            // and returns false, and brains already moved stay in the new folder
                            // for the restore step.
                            foreach (var brain in __x_x____xxxxx______xx_._x___xx__xxx_xxx__xxx___.ToList())
                                if (!_x_xx__xx_____xxx___x__x.__xxxxxx___________xxx._xx_x_xx____xx_x_x_xx_x_._x__xx__xx_x__x___x_x__(
                                        Path.Combine(oldBrainsFolder, brain._xxx__xx_xxx_xxxx__xxxx),
                                        Path.Combine(newBrainsFolder, brain._xxx__xx_xxx_xxxx__xxxx), true, false, false))
                                    return false;
                            return true;
                        }

                        // One call handles the case with no other entries, and also the case with
                        // other entries but no brains in the list.
                        return _x_xx__xx_____xxx___x__x.__xxxxxx___________xxx._xx_x_xx____xx_x_x_xx_x_._x__xx__xx_x__x___x_x__(
                            oldBrainsFolder, newBrainsFolder, true, false, false);
                    }
                });
            // The task is registered for exception logging. If the lambda throws, awaiting WhenAll
            // rethrows, and the method ends without reaching the restore step or the path update.
            __xxxxxx_x_x___x_xx___x._xxxx_xxx___x_x_xx_____x.EnableExceptionLogging(copyTask);
            await Task.WhenAll(copyTask, minimumDelay);
            // The task has finished after the await, so reading Result here does not block.
            if (!copyTask.Result)
            {
                // Moving entries back is tried only when the current folder had other entries.
                // Each top-level entry of the new folder is moved back under its own name. In the
                // other case no move-back is tried and only a message is shown.
                if (hasOtherEntries)
                {
                    var restored = true;
                    using (_____xx__xxxx___x___xx_.__x_x__x__x______xx_x_x<WelreLio.__xxx_x__xxx_x____x_x___.__xx_xxxx_xx___x_x__xx_x>()._x__x_xx_x__x_x__x_xxx__((Tuple<Guid, Guid>)null))
                    {
                        foreach (var entry in Directory.EnumerateFileSystemEntries(newBrainsFolder,
                                     _____xxxx_xx_xxxx_x_xxx("B", "½`1\u0019"), SearchOption.TopDirectoryOnly))
                        {
                            var moved = _x_xx__xx_____xxx___x__x.__xxxxxx___________xxx._xx_x_xx____xx_x_x_xx_x_._x__xx__xx_x__x___x_x__(entry,
                                Path.Combine(oldBrainsFolder, Path.GetFileName(entry)), true, false, false);
                            // &= keeps the loop running after a failed entry, so every entry is
                            // tried. restored is true only if all of them came back.
                            restored &= moved;
                        }
                    }

                    // The two messages differ on whether the move-back fully worked. Both show a
                    // single button.
                    if (!restored)
                        _xx__x_x__x___x_xx__xx
                            ._x___xx_x__xxxx_xxxx____(
                                _x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(_____xxxx_xx_xxxx_x_xxx("", "Y\u000E`Äþ3"), 0, false),
                                _x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(_____xxxx_xx_xxxx_x_xxx("w$;<7:\u0001E\"\u0015åæýðÑÌÜÔõÞ¨¸µ·\u008E\u0090", "¼Ë\u008C%yX"), 0, false) +
                                Environment.NewLine + Environment.NewLine +
                                _x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(_____xxxx_xx_xxxx_x_xxx("", "<\u0093\u007FÍë"), 0, false),
                                new[] { _x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(_____xxxx_xx_xxxx_x_xxx("", "ÑAs\\lå"), 0, false) });
                    else
                        _xx__x_x__x___x_xx__xx
                            ._x___xx_x__xxxx_xxxx____(_x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(
                                    _____xxxx_xx_xxxx_x_xxx("±axaxGB\0v]-$>,\u001C\u000E\u000C\u001A\u001CçËâö÷Ëß÷Ó³\u00AD¬¢²\u0096\u0092", "T4¹ºZx\u0011·"),
                                    0, false),
                               _x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(_____xxxx_xx_xxxx_x_xxx("ÔÅÔÝÔÛ¦ä\u0082·²\u0083\u0099\u009C\u0092mmAjzPHZO+'7\u001A1\u0013\t", "\u009D\u00A0xâ:J\u0095oûú"), 0, false) +
                               Environment.NewLine + Environment.NewLine +
                               _x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(_____xxxx_xx_xxxx_x_xxx("", "îLwoâ((î½¹kU7ËÆè"), 0, false),
                               new[]
                               {
                                   _x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(
                                       _____xxxx_xx_xxxx_x_xxx("@|dcqK\u0002|q", "&¹æ;Èf@üt>"), 0, false)
                               });
                }
                else
                {
                    // With no other entries, no move-back is tried and the user only sees the
                    // failure message.
                    _xx__x_x__x___x_xx__xx
                        ._x___xx_x__xxxx_xxxx____(_x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(_____xxxx_xx_xxxx_x_xxx("Mb}f}DO\u001F{^(#;/!\u0001\u0011\u0019\u0019àÎáûÈÆÜòÔ¶®±\u00AD\u008F\u0095\u0097", "Qíe[\u0016þÉ"), 0, false),
                            _x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(_____xxxx_xx_xxxx_x_xxx("", "\u0015$ß¹\na"), 0, false) + Environment.NewLine + Environment.NewLine +
                            _x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(_____xxxx_xx_xxxx_x_xxx("", "\u0084Ôzµ"), 0, false),
                            new[] { _x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(_____xxxx_xx_xxxx_x_xxx("", ""), 0, false) });
                }

                __x_xxx____x_xxxx_x____._x___xxx__xxxxxxx____xx_(__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(_____xxxx_xx_xxxx_x_xxx("ÌçùÿóÃ\u008BðË¡®\u00A0¦ü\u0087\u0083\u0083\u009Dcsage\u0003LPQS#)z", ""), Array.Empty<object>()), 1389);

                // After a failed transfer, the progress dialog closes, a window from a static call
                // is shown, and the final call runs with a fixed value. The method then returns,
                // so the stored folder path is never reassigned.
                progressDialog.Close();
                __xxxx_xxxx___x__xxx_xx_.___xx_x__xx___xx_xx____x(null).Show();

                WelreLio.___xxxxx___x____x_______._xxx_xx_x_xx__xxx__x__xx.__xx___xxx_xxx__xxx____._xx__x__x__x_x_xxx_xx___(___xxxxxx__xx_xx_xxx___x.___x_xxx_xx_x_x_______x);
                return;
            }

            // On success the dialog closes and execution goes on to storing the new folder.
            progressDialog.Close();
        }
        else
        {
            // In the existing-data case, each brain in the list is passed to the per-brain call.
            // The loop runs over a ToList copy, so it stays valid if that call changes the list.
            foreach (var brain in __x_x____xxxxx______xx_._x___xx__xxx_xxx__xxx___.ToList())
                __x_x____xxxxx______xx_.___xxxx_____xxx__x_xx(brain);
            // The current folder is passed to this call only when it held nothing but brain
            // folders. If it had other entries, it is left alone.
            if (!hasOtherEntries)
                _x_xx__xx_____xxx___x__x.__xxxxxx___________xxx._xx_x_xx____xx_x_x_xx_x_.__xxxxxx______xxx__x_x_x(
                    oldBrainsFolder, true);
        }

        // The new path is stored only after the transfer or the switch to existing data has
        // finished, so every early return above keeps the previous folder.
        _x_x_xx__x_xxxxxxx___xx._xxx_x_xx_x_x____x_xxx_ = newBrainsFolder;
        __x_xxx____x_xxxx_x____.______x_x_xxxx__xxx__(
            __xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(_____xxxx_xx_xxxx_x_xxx("÷Ó£§·¾°\u0082Ì±\u0088c`~d>AEA_\"< $$D\u001C\u0013\n\u00A0äáøìÏÏÅÝÛæ¾¡¸\u0081\u008C\u0083\u0091\u008Bjam5", "nÑa\u0013"), Array.Empty<object>()),
            1412);

        // This extra log entry and the reset of the numeric field to zero happen only when
        // existing data was used.
        if (!targetIsEmpty)
        {
            __x_xxx____x_xxxx_x____.______x_x_xxxx__xxx__(
                __xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(_____xxxx_xx_xxxx_x_xxx("\u00ADcy`rLN\u0010d]-)>;7\r\u001D\u0005\u0014ëå²íÏ\u0087\u009E\u0095È¬ê··\u00AD\u0085\u0088Ô\u0096jmcykOBZ\u001B-/p3?\u0011\rS\u001Bõ¨áóê\u0084ÇÝÚ¡³§º²Í", "\u0081¥çïµ1\u0081²¬o]&\u0007"), Array.Empty<object>()),
                1416);
            _x_x_xx__x_xxxxxxx___xx.__xxx___x__xxxxx_x = 0;
        }

        // The last check is called with true. Only a false result triggers the call with the fixed
        // set of flags.
        if (!____x_____xx_x____xxxx__._xx___xx_xxx_____x_x_(true))
            _x___x__x_xx_x_xx_x___(true, true, true, true, false);
    }
}
