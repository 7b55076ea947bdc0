/*
 * Opens the folder at path through a fixed sequence of checks and dialogs. It rejects paths that
 * are too long, runs an extra confirmation when the native-client check flags the path, and then
 * picks one of two outcomes: a migration, or opening a folder whose sections and items load and
 * are not empty. After the user confirms, a migration runs on a background task behind a progress
 * window, and on failure it moves entries back into the working directory. Opening instead hands
 * every entry of the shared file list to one processing call and may delete the working directory.
 * Both successful outcomes store path and may open the main window.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using WelreLio._xxxxxx__x_xxxxx__xxx__;
using WelreLio.___xxxx____x___x___xx_x_;
using WelreLio.___xxxx____x___x___xx_x_._xxxx__x__x_xx_x_x____;
using FileUtils = WelreLio._xxxxxx__x_xxxxx__xxx__.__xx___xxxx__xx___xxx_x.FileUtils;
// using Localization = WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__; (joined: the global alias Localization names the built class WelreLio.___xx_xxx_________xx_x__.Localization)
using LogText = WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_;

namespace WelreLio._xxxxx_xx____x___x_____
{
    public partial class _x_xxx____x___x__x_____x : WelreLio.Core.IAllowProProvider
    {
        /// <summary>
        /// Because the method is async void, callers cannot await it and get control back at the
        /// first await. Every early return leaves the shared state unchanged.
        /// </summary>
        private async void OpenFolder(string path, bool ignorePending)
        {
            // Both lists start as null and are filled only through the ref arguments of the load
            // call in the else-if branch. The Count checks there run only after that call has
            // returned true.
            List<__x____xx_x_xx_x_x__xx__> sections = null;
            List<_xxx_x__x___xxx________x> items = null;
            bool isMigration;

            // This directory is the working directory that the rest of the method compares against
            // path. It is scanned for unknown entries, used as the migration source, and used as
            // the target when entries are moved back.
            string directory = _x_xxx____x___x__x_____x._xx__x_xxxxxx___xx_xxx_x();
            _x_xxx____x___x__x_____x._xx__x_x____xx__xx_x_._x__xxx___xx_xxx_x__xx_x(LogText.________x___xx_____x_x_(
                __x_xx_xx__x_x__x_xxx__("KgwsCB\\^`\u0005<45\r\u0019Q\u001C\u0016ôè÷ïÍÛÉ\u0097Ø·£¾àÁÏ", "ÓÃ\\\u0014\u0096T|") + directory
                + __x_xx_xx__x_x__x_xxx__("P^ñã©½", "ë2©¯¨1)\u000E") + path
                + __x_xx_xx__x_x__x_xxx__("\u0098èãú", "(\u007Fà7Æ¿\u0094Åý7F\u000B7±Æ\u000B¦")));

            // The comparison is strict. A path exactly at the limit passes, while one character
            // over is logged, reported and rejected before anything is loaded.
            if (path.Length > _x_xxx____x___x__x_____x._xx__x_x_xx__x_x_xx___)
            {
                _x_xxx____x___x__x_____x._xx__x_x____xx__xx_x_._xx_x_xx____xxxxxx_x_xx_(LogText.________x___xx_____x_x_(
                    __x_xx_xx__x_x__x_xxx__("[~HC[Ob*860\u0002\tS8óéæøî\u0084ïÛË¥¤ºº®\u009AÄÑß", "V×\u008FZ+ETïi@\u0002;\u0082ËÀ") + path
                    + __x_xx_xx__x_x__x_xxx__("", "`\u001A\u000C&)P\"")));
                // The limit is passed to the localized text as its single format argument, so the
                // message shows the same number that the check used.
                _x_xxx____x___x__x_____x.Dialogs.__x__xxx_xx___xx___x____(
                    Localization.GetText(__x_xx_xx__x_x__x_xxx__("", "Ë÷>Òwª2"), 0, false),
                    Localization.GetText(__x_xx_xx__x_x__x_xxx__("âÓÎ·ªµ¼Î³\u0081\u009A°keuIASFeN&<46+\u000F\u0003\u00138êèþðû", ""), new string[] { _x_xxx____x___x__x_____x._xx__x_x_xx__x_x_xx___.ToString() }),
                    new string[] { Localization.GetText(__x_xx_xx__x_x__x_xxx__("", "á¼rÏú¶\u008D\u0008Þl\u008F¼\u001B"), 0, false) });
                return;
            }

            // The utilities come from the generic resolver on the class. When the check on path
            // returns true, the user must get past two further gates before the method goes on.
            if (_x_xxx____x___x__x_____x.__xxxxx____x____xx___xx.____x__xxxx_xx_xx_xxxx<INativeClientUtilities>()._x_xxx_xx_xxxxxx__xx____(path))
            {
                _x_xxx____x___x__x_____x._xx__x_x____xx__xx_x_._xx_x_xx____xxxxxx_x_xx_(LogText.________x___xx_____x_x_(
                    __x_xx_xx__x_x__x_xxx__("", "ð),\u0093>ØçÄ") + path
                    + __x_xx_xx__x_x__x_xxx__("ÕÙrmj{n\u0004_]\u0019\"\"n4|\r\u000F\u0005\u000F\u0010ôæ´÷ÍÊÑÃ×ª¢ý", "")));
                // The dialog returns the text of the clicked button. Clicking the button whose
                // text equals the compared localized string ends the method.
                if (_x_xxx____x___x__x_____x.Dialogs._x___xx_xx____x____x_(
                        Localization.GetText(__x_xx_xx__x_x__x_xxx__("\u000E/\"+>\u0001\u0008Z8ãçþøêæÄÒÔ¦\u00AD\u008D¤¼\u008D\u0085\u0081½hzjuiKYK", ""), 0, false),
                        Localization.GetText(__x_xx_xx__x_x__x_xxx__("\u0008) )\0\u000F\nX/áæýíÅ÷ÏÁÔ\u0093¸´®º\u0088\u0099\u009D\u0095dIyyqAH", ""), 0, false),
                        new string[]
                        {
                            Localization.GetText(__x_xx_xx__x_x__x_xxx__("QoU\\@X\u0013\u0007*<:\u0005\u000B", "q³ööÐ\u009C3"), 0, false),
                            Localization.GetText(__x_xx_xx__x_x__x_xxx__("SmkRBZ\u0015\r?5%,\u000C\u0008\u0016", ""), 0, false)
                        })
                    == Localization.GetText(__x_xx_xx__x_x__x_xxx__("\u0080¼¤£±\u008BÂ°\u009Blju{", "<¢Þ\u0005"), 0, false))
                {
                    return;
                }
                // A fresh instance runs its check against the current value. The method goes on
                // only when the result equals the expected localized text; any other result
                // returns quietly.
                __xx___xxxx______xx__x_ syncCheck = new();
                if (syncCheck._x_xxxxxxx__xxx__x_xx_(_xx_x___xxx__x_x_x_xx_x_.Current) != Localization.GetText(__x_xx_xx__x_x__x_xxx__("L`hWE_\u0016p0(&)\u000B\r\u0015", "\u009F3\u0082¸\n"), 0, false))
                {
                    return;
                }
                _x_xxx____x___x__x_____x._xx__x_x____xx__xx_x_._xx_x_xx____xxxxxx_x_xx_(LogText.________x___xx_____x_x_(
                    __x_xx_xx__x_x__x_xxx__("øÈ\u00A0¾¡µ\u0085\u008DÏ\u0084\u0098fc~wDFKWI-$<y\u000E\u0008\u001AU\u0008ìªáêðÅÈÑßâ¨¾³þ\u008C\u009FÓ\u0089vhbc>QC\u0013O2-oq", "Qéè\u0093ßUM\u0086") + path
                    + __x_xx_xx__x_x__x_xxx__("", "t^ã{\u001A,#\u008A")));
            }

            // When the first check on path succeeds, the method takes the migration outcome and
            // never loads sections. Otherwise the load must return true and produce at least one
            // section and one item, or the method falls to the final else.
            if (_x_xx_xx__x__x_x_xx____._x_x_x____xx_x__xxx_x___(path))
            {
                isMigration = true;
            }
            else if (_x_xxx____x___x__x_____x._xxx___xxxx__xx_x_x_xx_x._x___xxx_x______xx_x____(path, ref sections, ref items) && sections.Count > 0 && items.Count > 0)
            {
                // Pending entries in the shared state block opening unless the caller passed
                // ignorePending. A count of zero always lets the method through.
                if (!ignorePending && _x_xxx____x___x__x_____x._xxx___xxxx__xx_x_x_xx_x.____x_xx_x___xxx____xx__.Count > 0)
                {
                    _x_xxx____x___x__x_____x._xx__x_x____xx__xx_x_._xx_x_xx____xxxxxx_x_xx_(LogText.________x___xx_____x_x_(
                        __x_xx_xx__x_x__x_xxx__("ÀëÿöðÒ\u008D×Ó£§·²þ§\u009E\u0092\u0093lz0SwWIPN.:6x}0\u0003\u0017\u000Bå§ïçù\u0083èÃÙÖ¨¾ô¹\u008D\u009D\u0098×\u0097h-`sG\t_[Ze*<6\u0005\r\u001DV\u001Cêï²íÈÂ\u008EÛÙ´ê··³\u0082\u0088\u0086Õ#]t8|GCZT6i=2,\u0002\tS\u000Eéíüó½ÐÜÝ\u0099¤®¼°¿\u0097\u0085\u0083\u0091et ", "")));
                    _x_xxx____x___x__x_____x.Dialogs.__x__xxx_xx___xx___x____(
                        Localization.GetText(__x_xx_xx__x_x__x_xxx__("xY090?:H.\u0015\u0015ìæäÔöÄÂÔß\u0083º®¿³\u0097¯\u009B\u008Bdk{yo]", "w5õ\u0092BAêuÜ\r3"), 0, false),
                        Localization.GetText(__x_xx_xx__x_x__x_xxx__("ÿÜ³´¯²¹Í©\u0090\u0096nhz\\qSECLh/9<\u0017\r\n\u0011\u001B<÷íúôÒ", ""), 0, false),
                        new string[] { Localization.GetText(__x_xx_xx__x_x__x_xxx__("\u0003=;\"2\nE=2", "lDó\u009Cý\"gf\u009F)="), 0, false) });
                    return;
                }
                _x_xxx____x___x__x_____x._xx__x_x____xx__xx_x_._x__xxx___xx_xxx_x__xx_x(LogText.________x___xx_____x_x_(
                    __x_xx_xx__x_x__x_xxx__("Ðã÷¹ÏÕÇÒÕ\u00AD«½ø\u009D\u0094\u008C\u009D\u0095p*wwsBHF\u001B+:p23\u0015\u0018\nT¡Üçó½ÊÎÅ\u0099³¢¢°¿\u0097\u008F\u0095ØBuo|rP\nWWS\"(&{\u000B\u001AP\u001F\u001Fö¬àõÌÍ\u008FôÏ¥¢¼ù\u0089\u0089\u0088\u009A\u008EeffpOI\u000EAT\">q/6\n\u0001T\u0019ç©åäûÁ\u0082", "q§Á©+C0\u001B=è")));
                isMigration = false;
            }
            else
            {
                // The failure reason is logged in both cases. The dialog shown depends only on
                // whether pending entries exist, and either way the method returns without
                // changing any state.
                _x_xxx____x___x__x_____x._xx__x_x____xx__xx_x_._xx_x_xx____xxxxxx_x_xx_(LogText.________x___xx_____x_x_(
                    __x_xx_xx__x_x__x_xxx__("hSW.(:u?\u000B\u000B\u001F\u001F\u001A¦ÏæúËÇÃ\u0097ú¬¾¶¹\u0095\u0087\u009D\u008FÓ%+", "¬©8\u009C[îý/Ø³\u0011") + path
                    + __x_xx_xx__x_x__x_xxx__("ÏÏ\u009F\u008E%bvsU@JD\u001D!&\"-\u0019G\0\u001A\u000E£éþöëÇÄÚÈâ¨¾®þ\u0080\u0094\u009A\u0089v`~p>G^RS/;", "\u008D\"xÀ\u008Dl")));
                if (_x_xxx____x___x__x_____x._xxx___xxxx__xx_x_x_xx_x.____x_xx_x___xxx____xx__.Count > 0)
                {
                    _x_xxx____x___x__x_____x.Dialogs.__x__xxx_xx___xx___x____(
                        Localization.GetText(__x_xx_xx__x_x__x_xxx__("þß²»®±¸Ê¨\u0093\u0097og{UuEEU\\\u00025/<2\u0010.\u0018\n\u001AåùûéÛ", ""), 0, false),
                        Localization.GetText(__x_xx_xx__x_x__x_xxx__("XyPYP_Zh\0;-\u000B\u0007\u00172\u0006ìÿçóÏÏíÄÜ\u00AD¥¡\u008B\u0085\u0096\u009B\u009C\u008EaxWtPSWqU1/2,0\u0014\u0014", "¦\u0097«+(BÊ÷\u0011À;Ëö5\u0019"), 0, false),
                        new string[] { Localization.GetText(__x_xx_xx__x_x__x_xxx__("&\u001E\u0006\rïé\u00A0Ú×", ""), 0, false) });
                    return;
                }
                _x_xxx____x___x__x_____x.Dialogs.__x__xxx_xx___xx___x____(
                    Localization.GetText(__x_xx_xx__x_x__x_xxx__("½\u0092\u008Duls~\u000CjQYP*8\u00102\0\u0006\u0008\u0013?öêû÷ÓãÇÇÙ\u00A0¾¾ª¦", ""), 0, false),
                    Localization.GetText(__x_xx_xx__x_x__x_xxx__("µet}t{F\u0004t@V59=5\u0005/\u0019\u001B\u001BÕþöìÄÆÛßÓ£\u0088º¸\u008E\u0080\u008B", "ó¹Ôvs ¹\u000F\u0097Y\r"), 0, false),
                    new string[] { Localization.GetText(__x_xx_xx__x_x__x_xxx__("", "Ìâ\u0096L0¥"), 0, false) });
                return;
            }

            // The details text is built from two arguments, the working directory and path, and is
            // shared by both confirmation messages. Only the lead text and the confirm button
            // change with isMigration.
            string title = Localization.GetText(__x_xx_xx__x_x__x_xxx__("", "S\u001CÐ\r§mJÌ"), 0, false);
            string details = Localization.GetText(__x_xx_xx__x_x__x_xxx__("ÐòÃÅßÐ\u0090\u0086¤²´\u0086\u008D\u00AD\u0084\u009Clb`^HZJUI+9+w'\u0002\0\u0010\u000EâæØöùÉ", ""), new string[] { _x_xxx____x___x__x_____x._xx__x_xxxxxx___xx_xxx_x(), path });
            string migrateText = Localization.GetText(__x_xx_xx__x_x__x_xxx__("eANZR#e\u00111\u0001\t\t\u0010>ñëøöìâÄÆÞ¡½¿¥§Ë¡\u009C\u008Ckgw^pCC", ""), 0, false);
            string openText = Localization.GetText(__x_xx_xx__x_x__x_xxx__("YMJ^V'i\r==\r\r\u0014:\rçäúèæÀÂÒÝ±£¡£Ï»\u0098\u009F\u0089fdztFaAPR", ""), 0, false);
            string message;
            string confirmButton;
            if (isMigration)
            {
                message = migrateText + __x_xx_xx__x_x__x_xxx__("Vi", "\rOî\u0011Ó\u0019") + details;
                confirmButton = Localization.GetText(__x_xx_xx__x_x__x_xxx__(" \u0002\u0013\u0015ïà\u00A0ÖôÂÄÖÝý´¬½µ\u0091\u00AD\u0099\u0085\u009Bey{i[\u0007}XH ", "Wé¨zá"), 0, false);
            }
            else
            {
                message = openText + __x_xx_xx__x_x__x_xxx__("XS", "") + details;
                confirmButton = Localization.GetText(__x_xx_xx__x_x__x_xxx__("|V'!;<L*\u0018\u0016\u0010âéÑèÀÁÁÅù\u00AD¹·º\u0094\u0088\u009C\u008CÒW|{mCO", ""), 0, false);
            }
            // Only the exact confirm button text counts as a yes. The second button, or any other
            // dialog result, cancels.
            if (_x_xxx____x___x__x_____x.Dialogs._x___xx_xx____x____x_(title, message, new string[] { confirmButton, Localization.GetText(__x_xx_xx__x_x__x_xxx__("", ""), 0, false) }) != confirmButton)
            {
                return;
            }

            // The query is lazy and is enumerated only by the Any call below. Names that start
            // with the excluded prefix, and the name held in FileUtils, are dropped using ordinal
            // comparison. The non-short-circuit & evaluates both tests on every entry.
            IEnumerable<string> entries = Directory.EnumerateFileSystemEntries(directory, __x_xx_xx__x_x__x_xxx__("\u000C", "ã\u007F·\u000BFc\u0086gZ"), SearchOption.TopDirectoryOnly)
                .Where((string entry) => { return !Path.GetFileName(entry).StartsWith(__x_xx_xx__x_x__x_xxx__("U", ""), StringComparison.Ordinal) & !Path.GetFileName(entry).Equals(FileUtils._xxxx___xx__xx_x_______x, StringComparison.Ordinal); });
            List<string> knownFiles = new List<string>();
            // A copy of the shared list is iterated. Each file name is combined with the working
            // directory so it matches the full paths produced by the directory scan.
            foreach (_x_x__x_xxx___xxxxxx_xx_ file in new List<_x_x__x_xxx___xxxxxx_xx_>(_x_xxx____x___x__x_____x._xxx___xxxx__xx_x_x_xx_x.___x_x_xx__x__x_xxx___))
            {
                knownFiles.Add(Path.Combine(directory, file._x_xx___xx_x_xx______xxx));
            }
            // Except uses default string equality, which is ordinal and case-sensitive. For
            // example, if the directory holds a and b and only a is a known file, directory/b
            // remains, so the flag is true. An entry whose name differs only in case also counts
            // as unknown.
            bool hasUnknownEntries = entries.Except(knownFiles).Any();

            if (isMigration)
            {
                // Directory.Delete without the recursive flag removes only an empty directory and
                // throws otherwise, so path must be empty at this point.
                Directory.Delete(path);
                _xx_x___xxx__x_x_x_xx_x_.__xxx__xx___x_x____x___x(true);
                _x____xxxx_x__xxxxx____x progressWindow = new _x____xxxx_x__xxxxx____x(Localization.GetText(__x_xx_xx__x_x__x_xxx__("¢\u0084\u0095\u0097lm?UpPDZ\\\0;1>0#\u0005\u001F\u001Fò¦Âóî×ÊÕÜ", ""), 0, false));
                progressWindow.__xxxx_xx___x_x_xxxxx_x_(null);
                // Waiting for both tasks keeps the progress window up for at least one second,
                // even when the migration finishes sooner.
                Task delay = Task.Delay(1000);
                // The migration receives path, the working directory and the unknown-entries flag,
                // and it runs off the calling thread. The EnableExceptionLogging call on the next
                // line registers the task for exception logging.
                Task<bool> migration = Task.Run(() => _x_xxx____x___x__x_____x._x_xxxxxxx_xx_x____xx_xx_xxx_x(path, directory, hasUnknownEntries));
                _x_xxxx___xx_xx_xx_x_._xx_xx_x_x_______xx__x_.EnableExceptionLogging(migration);
                // If the migration throws, the await rethrows that exception and none of the steps
                // below run. Result is read only after the task has completed, so it does not
                // block.
                await Task.WhenAll(migration, delay);
                if (!migration.Result)
                {
                    if (hasUnknownEntries)
                    {
                        bool allMoved = true;
                        // The cast on null picks the overload that takes a Tuple of two Guids. The
                        // returned scope is disposed after the move loop.
                        using (_x_xxx____x___x__x_____x.__xxxxx____x____xx___xx.____x__xxxx_xx_xx_xxxx<_x___xx__x_xxxx__x_xxx_>()._xx_x_xx__xx____x___xxx_((Tuple<Guid, Guid>)null))
                        {
                            foreach (string entry in Directory.EnumerateFileSystemEntries(path, __x_xx_xx__x_x__x_xxx__("y", "õã¢ÖÛ"), SearchOption.TopDirectoryOnly))
                            {
                                // Each top-level entry of path is moved back into the working
                                // directory under the same name, and the call returns whether that
                                // move succeeded.
                                bool moved = FileUtils.__x__x___xxxx___x_xxxx__(entry, Path.Combine(directory, Path.GetFileName(entry)), true, false, false);
                                // The &= keeps the loop going after a failed move, so every entry
                                // is attempted, and a single failure makes allMoved false.
                                allMoved &= moved;
                            }
                        }
                        if (!allMoved)
                        {
                            _x_xxx____x___x__x_____x.Dialogs.__x__xxx_xx___xx___x____(
                                Localization.GetText(__x_xx_xx__x_x__x_xxx__("eJEN%,7w#\u0006\0\u001B\u0013÷ÉùùñÁÈöÉ£\u00A0¾¤\u009A\u008C\u009E\u0096\u0099vfbn", ""), 0, false),
                                Localization.GetText(__x_xx_xx__x_x__x_xxx__("ÇôëìÇÊÑ\u0095\u0092¥µ¶\u00AD\u0080¡\u009C\u008CgDqykD@_C", "c@owXé\u0007~ïõ\u0081"), 0, false)
                                    + Environment.NewLine + Environment.NewLine
                                    + Localization.GetText(__x_xx_xx__x_x__x_xxx__("@qhQHWR\u0010\u0003%??,\u0007\u0019\u00138öùýëãÈÃØÓ\u00AD\u0089°\u00AD¬\u0083\u009E", "Í!À]\u008AEi\u0004>Ãq"), 0, false),
                                new string[] { Localization.GetText(__x_xx_xx__x_x__x_xxx__("=óùàôÌ\u0087ÿü", ""), 0, false) });
                        }
                        else
                        {
                            _x_xxx____x___x__x_____x.Dialogs.__x__xxx_xx___xx___x____(
                                Localization.GetText(__x_xx_xx__x_x__x_xxx__("åÊÅÎ¥¬·÷£\u0086\u0080\u009B\u0093pHzxN@KwN\"#?+\u001B\u000F\u001F\u0011\u0018öæâî", "\\·~\u0016\u0093tþ2I#\u00A0"), 0, false),
                                Localization.GetText(__x_xx_xx__x_x__x_xxx__("KhghCNU\u0019m*!6.\t\u0001\u0001\u0011-öîäüÎÓÇÛÛ\u008E¥§½", ""), 0, false)
                                    + Environment.NewLine + Environment.NewLine
                                    + Localization.GetText(__x_xx_xx__x_x__x_xxx__("GtklGJQ\u0015\u0004 <2\u0013\n\u001A\u0016?óúàäÞËÆßÖ®\u0084¯\u00A0¯\u0086\u0099", "ÆÙ\r\\üsÐê\u00A0¾\u0090Ù"), 0, false),
                                new string[] { Localization.GetText(__x_xx_xx__x_x__x_xxx__(":\nòùûõ\u008Cæû", "ØÞ\u00A0 ¼Ä¢\u0005²\u009D¾ã"), 0, false) });
                        }
                    }
                    else
                    {
                        // With no unknown entries nothing is moved back, and only the failure
                        // dialog is shown.
                        _x_xxx____x___x__x_____x.Dialogs.__x__xxx_xx___xx___x____(
                            Localization.GetText(__x_xx_xx__x_x__x_xxx__("Hi`i@OJ\u0018~%%<6\u0014$\u0006\u0014\u0012äïÓêþÏÃÇÿ«»µ´ª\u008A\u009E\u008A", ""), 0, false),
                            Localization.GetText(__x_xx_xx__x_x__x_xxx__("3àÿàûÆÍ\u0081åÒ©®¦±\u0089\u0089\u0089¥\u008Ea}wwTN@Rq,<4", "\u008D¬{ÈÜïx"), 0, false)
                                + Environment.NewLine + Environment.NewLine
                                + Localization.GetText(__x_xx_xx__x_x__x_xxx__("", "°Æ\u00A0Â%ø"), 0, false),
                            new string[] { Localization.GetText(__x_xx_xx__x_x__x_xxx__(";õóúúò\u008Dåú", "\u0006»òÄ)\u000F¹çï%¹"), 0, false) });
                    }
                    _x_xxx____x___x__x_____x._xx__x_x____xx__xx_x_._xx_x_xx____xxxxxx_x_xx_(LogText.________x___xx_____x_x_(
                        __x_xx_xx__x_x__x_xxx__("\u0006=/\t\t\tU>ñëøöì\u0086ÉÝÉ§ª¤¸¬\u009CÌ\u0095\u009Bkeus0", "ïv\u001BÉ\tS\u00074\u0082Âã")));
                    // On failure the progress window is closed, the window frame returned by the
                    // static call is shown, and the final call runs before returning. Path is not
                    // stored in this case.
                    progressWindow.Close();
                    ((Xwt.WindowFrame)_xx_x___xxx__x_x_x_xx_x_.__xxx_xx_________x_x_xx_(null)).Show();
                    _x_xx_x_x__xx_xxx_xx__._x_xxx_xxxxxxx__xx__xx_.__x_x_xxx___x_____x____x(_x___x__x___xx_x__x___x_.__xxx___x__xxx_xxxx_xx__);
                    return;
                }
                // On success the progress window is closed here, and control falls through to
                // store path.
                progressWindow.Close();
            }
            else
            {
                // A copy of the shared list is iterated, so the loop does not depend on the list
                // staying unchanged while each file is passed to the processing call.
                foreach (_x_x__x_xxx___xxxxxx_xx_ file in new List<_x_x__x_xxx___xxxxxx_xx_>(_x_xxx____x___x__x_____x._xxx___xxxx__xx_x_x_xx_x.___x_x_xx__x__x_xxx___))
                {
                    _x_xxx____x___x__x_____x._xxx___xxxx__xx_x_x_xx_x._xx_xx__x_xxxx_x__xxx(file);
                }
                // The working directory is deleted recursively only when the scan found no unknown
                // entries. Otherwise it is left in place.
                if (!hasUnknownEntries)
                {
                    FileUtils.TryDeleteDirectory(directory, true);
                }
            }

            // Path is stored only after a successful migration or open.
            _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x__x_x_x___x_xxx__x__x = path;
            _x_xxx____x___x__x_____x._xx__x_x____xx__xx_x_._x__xxx___xx_xxx_x__xx_x(LogText.________x___xx_____x_x_(
                __x_xx_xx__x_x__x_xxx__("ÏûûÏÏÆØÚä\u0089\u00A0¸\u0089\u0089\u009DÕ\u0098mywzTH\\L\u001C4+\"x<\t\0\u0004\u0017çýõó¾ÖÙÐÙ¤»©£±\u0088\u0092Ü", "")));
            if (!isMigration)
            {
                _x_xxx____x___x__x_____x._xx__x_x____xx__xx_x_._x__xxx___xx_xxx_x__xx_x(LogText.________x___xx_____x_x_(
                    __x_xx_xx__x_x__x_xxx__("", "ú\u0006¿Uâ\u0083Ì")));
                // This value is reset to zero only when the folder was opened, not after a
                // migration.
                _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.___xxx_xxx__x__xx_x_x_x = 0;
            }
            // The follow-up call with four true flags runs only when the WindowManager call with
            // true returns false.
            if (!_x_xxx____x___x__x_____x.WindowManager._xxx_x_xx_xxx__xxx____x_(true))
            {
                _x_xxx____x___x__x_____x._xxxx____xxx___xxxx_x_xx(true, true, true, true, false);
            }
        }
    }
}
