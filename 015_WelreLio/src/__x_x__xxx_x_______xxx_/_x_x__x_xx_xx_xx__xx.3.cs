/*
 * Switches the program's data folder to a path the user picks, either by moving the current
 * folder's contents into an empty target or by pointing at a target where a scan finds existing
 * entries. The steps run in a fixed order: log the request, reject a path over the length limit,
 * run an extra confirmation and check when a native helper flags the path, then sort the target
 * into empty, populated or unusable. After one more confirmation dialog, the empty case deletes
 * the target and moves the data on a background task behind a busy window. The populated case
 * passes every loaded item to a handler and may delete the old folder. Only when neither branch
 * returns early is the new path written to settings.
 */
namespace WelreLio.__x_x__xxx_x_______xxx_
{
    using System;
    using System.Threading.Tasks;
    using System.Collections.Generic;
    using System.Linq;
    using System.IO;
    using WelreLio._x_x_x_xxxx_xxxxx__xx_xx;
    using WelreLio._x__x__xx_______xxxxx__x;
    using WelreLio._x__x_xx___x___xxx__xxx_;

    public partial class _x_x__x_xx_xx_xx__xx
    {
        #region Private Methods

        /// <summary>
        /// folderPath is the requested target. When allowExistingBrains is false, a populated
        /// target is refused, but only while the loaded-item collection checked below is non-empty.
        /// Every early return happens before the settings path is written, so an aborted call
        /// leaves the stored folder as it was.
        /// </summary>
        private static async Task ChangeDataFolder(string folderPath, bool allowExistingBrains)
        {
            // Both lists start as null and are filled by the folder scan through ref. They are
            // only read after that scan has returned true.
            List<_x_x____xxx__xxxxxxx___> foundBrainFolders = null;
            List<_xxx__x__xxxxx__xx_x__x> foundBrainEntries = null;
            // The current path is captured once, before anything changes. It is the move source,
            // the base for the known-entry paths and the restore target if the move fails.
            var currentPath = _x_x__x_xx_xx_xx__xx._xx_x_xxx_x____xx_xxx__();
            // Log line that joins the current path and the requested target between fixed text
            // pieces.
            _x_x__x_xx_xx_xx__xx._xx__xxx___x_xxx_x__xx_x.__x_x_____xx_xx__x__xxx_(__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(
                _x_x__x_xx_xx_xx__xx._xxxx_x___xx__xxxxx__xx("Pr@FH_S#k\u0010+\u0001\u000E\0\u0006\\çããýüÒÂÆÂâ¯¢¸³ßÌÔ", "©ñxþÌ\u0097ÊBL8") + currentPath
                + _x_x__x_xx_xx_xx__xx._xxxx_x___xx__xxxxx__xx("\u0014\u001A5'uq", "") + folderPath
                + _x_x__x_xx_xx_xx__xx._xxxx_x___xx__xxxxx__xx("", "º\non´ëÕ\u001E¿È\u0083")));

            // The length limit is a field of this class. For example, with a limit of 200, a
            // 201-character path shows an error and returns without touching any folder.
            if (folderPath.Length > _x_x__x_xx_xx_xx__xx._xx_xx_____x_xx_xxx____x)
            {
                _x_x__x_xx_xx_xx__xx._xx__xxx___x_xxx_x__xx_x.__x__xx__xx___xxxx_xxxx(__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(
                    _x_x__x_xx_xx_xx__xx._xxxx_x___xx__xxxxx__xx("ßÂÄß×Ëæ®¼º\u008C\u008E\u0095×¼tl}uQ\tt^L /'5\u0013\u0011AVZ", "\u008BÕDö?f6íý\u0098\u0099ùCzGLë\u0080") + folderPath
                    + _x_x__x_xx_xx_xx__xx._xxxx_x___xx__xxxxx__xx("1=MX\u0012M/(n93\r\r_", "")));
                // One-button dialog: title, message and an array of button labels. The limit is
                // turned into text with ToString and passed as an argument, so the translated
                // message can include it.
                _x_x__x_xx_xx_xx__xx._x___xxxxx____xx__x_x_._xxx_x_xxxxx_x_xxxx_xx__(
                    Translator.GetText(_x_x__x_xx_xx_xx__xx._xxxx_x___xx__xxxxx__xx("", "Nå\u0002_0?t?"), 0, false),
                    Translator.GetText(_x_x__x_xx_xx_xx__xx._xxxx_x___xx__xxxxx__xx("", ""), new string[] { _x_x__x_xx_xx_xx__xx._xx_xx_____x_xx_xxx____x.ToString() }),
                    new string[] { Translator.GetText(_x_x__x_xx_xx_xx__xx._xxxx_x___xx__xxxxx__xx("", "tàÑ¯Ê\u008E\u0018ºíº "), 0, false) });
                return;
            }

            // The helper is fetched through a generic lookup keyed on INativeClientUtilities. Only
            // when it returns true for the path does the user get the extra dialog and check
            // below.
            if (_x_x__x_xx_xx_xx__xx._x____xxxx_xx_x_xx_xx_x_._x_x__xxxx_x___xx_xxx__<INativeClientUtilities>().__xx__xxxxxx__xx_xxxx(folderPath))
            {
                _x_x__x_xx_xx_xx__xx._xx__xxx___x_xxx_x__xx_x.__x__xx__xx___xxxx_xxxx(__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(
                    _x_x__x_xx_xx_xx__xx._xxxx_x___xx__xxxxx__xx("", "") + folderPath + _x_x__x_xx_xx_xx__xx._xxxx_x___xx__xxxxx__xx("", "")));
                // The two-button dialog returns the chosen label. It is compared with a separately
                // translated string, and on a match the method stops without any change.
                if (_x_x__x_xx_xx_xx__xx._x___xxxxx____xx__x_x_.____xx_xxx_x___x_xx_xx__(
                        Translator.GetText(_x_x__x_xx_xx_xx__xx._xxxx_x___xx__xxxxx__xx("", "þ\u007F÷Ùu\u0008|äLw-"), 0, false),
                        Translator.GetText(_x_x__x_xx_xx_xx__xx._xxxx_x___xx__xxxxx__xx("", ""), 0, false),
                        new string[]
                        {
                            Translator.GetText(_x_x__x_xx_xx_xx__xx._xxxx_x___xx__xxxxx__xx("", "Ê\u000B-ÜL:/D"), 0, false),
                            Translator.GetText(_x_x__x_xx_xx_xx__xx._xxxx_x___xx__xxxxx__xx("8ôüûùó\u008AäÄÜ²µ§±¹", ""), 0, false)
                        }) == Translator.GetText(_x_x__x_xx_xx_xx__xx._xxxx_x___xx__xxxxx__xx("\t'-\u0014\u0008\0[?âäòýó", ">å^È\u00A0¥"), 0, false))
                {
                    return;
                }
                // A fresh checker instance is created for each call. Any result that differs from
                // the expected translated text aborts, so going on requires an exact string match.
                var checker = new __x_xx_x_x___x_xxx___xxx();
                if (checker.___xx_x_x___x__xx__xx_(___x__xx_x____x___x_xxx_.__xxx___xx__xx__x_xx) != Translator.GetText(_x_x__x_xx_xx_xx__xx._xxxx_x___xx__xxxxx__xx("", "ì²\u0084{O±Ò"), 0, false))
                {
                    return;
                }
                // Reached only when both the dialog and the checker allowed going on. The path is
                // logged before the folder is classified.
                _x_x__x_xx_xx_xx__xx._xx__xxx___x_xxx_x__xx_x.__x__xx__xx___xxxx_xxxx(__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(
                    _x_x__x_xx_xx_xx__xx._xxxx_x___xx__xxxxx__xx("", "\u009Ar`\u001FÉüdR") + folderPath
                    + _x_x__x_xx_xx_xx__xx._xxxx_x___xx__xxxxx__xx("ÎÐ\u0093\u009Bu}}oG\tYC\u001E'):4\u0006H\u000EV\u0013áÿåöÒÌ\u008EÙÓ\u00A0«¥±°\u0088Ã", "")));
            }

            // This flag picks move versus switch for the rest of the method. Each branch that
            // reaches the confirmation dialog assigns it, and the remaining branch returns.
            bool isEmptyFolder;
            // A target that passes this test is treated as empty and becomes the destination of a
            // move.
            if (_____x______xx______xxxx._x_x_xxxx_x____xx_x__x_x(folderPath))
            {
                isEmptyFolder = true;
            }
            else if (_x_x__x_xx_xx_xx__xx.__xx____x__x_xxx_x_x_xxx._xxx_xxx___xx__xxx_xxxxx(folderPath, ref foundBrainFolders, ref foundBrainEntries) && foundBrainFolders.Count > 0 && foundBrainEntries.Count > 0)
            {
                // The scan has returned true and found at least one folder and one entry. Even so,
                // the switch is refused when existing targets are not allowed and the loaded
                // collection still holds items.
                if (!allowExistingBrains && _x_x__x_xx_xx_xx__xx.__xx____x__x_xxx_x_x_xxx._xx__xxxxxxxx___xxx___xx.Count > 0)
                {
                    _x_x__x_xx_xx_xx__xx._xx__xxx___x_xxx_x__xx_x.__x__xx__xx___xxxx_xxxx(__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(
                        _x_x__x_xx_xx_xx__xx._xxxx_x___xx__xxxxx__xx("BiaxrP\u000BQQ!))0|!\u0018\u0010\u0011\u0011õ\u00ADÐòÐÌÓÃÑ·µýúµ\u0080\u008A\u0084\u0098%ma\u007F\u0001j]WT*8r;\u000F\u0013\u0006U\u0015íªåðú\u0086ÂØßâ¯¿»º\u0080\u009EÓ\u009Blm0cv@\u000C]_6h)91\0\u000E\0W\u00A0ÐëµÿÂÄß×Ëæ\u00A0±©\u0085\u008CÐ\u0083\u0096c~q;V^_\u0017Z,>69\u0015\u0007\u001D\u001F\u0018÷¥", "£Å«ëÉ>I44")));
                    _x_x__x_xx_xx_xx__xx._x___xxxxx____xx__x_x_._xxx_x_xxxxx_x_xxxx_xx__(
                        Translator.GetText(_x_x__x_xx_xx_xx__xx._xxxx_x___xx__xxxxx__xx("ÎïâëþÁÈ\u009Aø£§¾¸ª¦\u0084\u0092\u0094elRe\u007FLB@~(:*5)\u000B\u0019\u000B", "b}$\u007F\u008B\\ùÀ"), 0, false),
                        Translator.GetText(_x_x__x_xx_xx_xx__xx._xxxx_x___xx__xxxxx__xx("'\u0014\u000B\u000CçêñµáÈÞÙÑ±\u0085¾ª\u008E\u009A\u009B¡\u0094qd_uBICtO%\"<*", "<|ßÑmq"), 0, false),
                        new string[] { Translator.GetText(_x_x__x_xx_xx_xx__xx._xxxx_x___xx__xxxxx__xx("\0<$#1\u000BB<1", ""), 0, false) });
                    return;
                }
                // Populated target accepted. It is logged and marked non-empty, so the old data
                // will not be moved into it.
                _x_x__x_xx_xx_xx__xx._xx__xxx___x_xxx_x__xx_x.__x_x_____xx_xx__x__xxx_(__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(
                    _x_x__x_xx_xx_xx__xx._xxxx_x___xx__xxxxx__xx("D\u007F{\u0005CAS&!!71D)\0\u0018ééýµúÌÆÕÝÍæ¤§û\u0087\u0084\u0080\u0083\u0087(-@sG\t^RIe?66\u0004\u000B\u001B\u0013\u0019¤ÉàøÉÉÝ\u0095Ú¬¦µ½\u00ADÆ\u0084\u0087Ûkkb8lI@Q\u001B\0;1>0E\u0005\u001D\u001CîúîûéÍÄÜ\u0099´¯¯¡ü\u0094\u0083\u009D\u0094 ek5iPOU\u0016", "\u0089\u0092\tê`É\"!t¹â")));
                isEmptyFolder = false;
            }
            else
            {
                // Neither empty nor recognised by the scan. The message shown depends on whether
                // items are currently loaded, and both paths return without changing anything.
                _x_x__x_xx_xx_xx__xx._xx__xxx___x_xxx_x__xx_x.__x__xx__xx___xxxx_xxxx(__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(
                    _x_x__x_xx_xx_xx__xx._xxxx_x___xx__xxxxx__xx("¸bd\u007Fwk\u0006N\\Z,.5w\u001C\u0017\r\u001A\u0014ò¨ËÿïÁÈÆÖ²¾àõû", "t§\u008FPY") + folderPath
                    + _x_x__x_xx_xx_xx__xx._xxxx_x___xx__xxxxx__xx("-1ql\u0006CQR6!5%~\0\u0001\u0003\u000Eø¨áùï\u0084ÈÝ×´¦§»¯Ã\u008B\u009F\u0081 bv|oWC__\u001F$?52\u000C\u001A", "c>§À[E\u0095å©ÇÅ")));
                if (_x_x__x_xx_xx_xx__xx.__xx____x__x_xxx_x_x_xxx._xx__xxxxxxxx___xxx___xx.Count > 0)
                {
                    _x_x__x_xx_xx_xx__xx._x___xxxxx____xx__x_x_._xxx_x_xxxxx_x_xxxx_xx__(
                        Translator.GetText(_x_x__x_xx_xx_xx__xx._xxxx_x___xx__xxxxx__xx("q&9\"98\u0003C7\u001AìçÿãÝÍÍÝÝ¤\u008A½·´\u008A\u0098¶\u0090smlbrVR", ""), 0, false),
                        Translator.GetText(_x_x__x_xx_xx_xx__xx._xxxx_x___xx__xxxxx__xx("êËÆÏ¢\u00AD´ö\u0092\u0089\u009B\u009D\u0095dOiqlRDZ\\\0;1>0\u0016>\u0016\u000BôáýóîáÆÂÍ¹\u0083§§¹\u0080\u009E\u009E\u008Ay", "1(\u008DÀ#¸ä6"), 0, false),
                        new string[] { Translator.GetText(_x_x__x_xx_xx_xx__xx._xxxx_x___xx__xxxxx__xx("", ""), 0, false) });
                    return;
                }
                _x_x__x_xx_xx_xx__xx._x___xxxxx____xx__x_x_._xxx_x_xxxxx_x_xxxx_xx__(
                    Translator.GetText(_x_x__x_xx_xx_xx__xx._xxxx_x___xx__xxxxx__xx("", "\u009D¼Áúh"), 0, false),
                    Translator.GetText(_x_x__x_xx_xx_xx__xx._xxxx_x___xx__xxxxx__xx("", "P@\u0099Ä"), 0, false),
                    new string[] { Translator.GetText(_x_x__x_xx_xx_xx__xx._xxxx_x___xx__xxxxx__xx("gYGN.&a\u0019\u0016", "°u`\u009E#"), 0, false) });
                return;
            }

            // The dialog texts are prepared up front. pathsText receives the current path and the
            // target as arguments, so both appear in the question.
            var title = Translator.GetText(_x_x__x_xx_xx_xx__xx._xxxx_x___xx__xxxxx__xx("", ""), 0, false);
            var pathsText = Translator.GetText(_x_x__x_xx_xx_xx__xx._xxxx_x___xx__xxxxx__xx("", "Êöû ¨\u008A\r"), new string[] { _x_x__x_xx_xx_xx__xx._xx_x_xxx_x____xx_xxx__(), folderPath });
            var moveText = Translator.GetText(_x_x__x_xx_xx_xx__xx._xxxx_x___xx__xxxxx__xx("sW$ <=O+\u0007\u0017\u0013ãîÐëÁÎÀÆøª¸´»«\u0089\u009F\u008DÕNegqqAdZ]-", "Ê6ôA\u000B\u0004"), 0, false);
            var switchText = Translator.GetText(_x_x__x_xx_xx_xx__xx._xxxx_x___xx__xxxxx__xx("", "¿Ä\u008EÍ¬[8ÑÈg"), 0, false);
            string question;
            string confirmText;
            // The question opens with the move text or the switch text, followed by a separator
            // and the two paths. The confirm label also differs per case, and the same variable is
            // compared with the dialog result below.
            if (isEmptyFolder)
            {
                question = moveText + _x_x__x_xx_xx_xx__xx._xxxx_x___xx__xxxxx__xx("þñ", "=Ä\u008EdQ\u0003[") + pathsText;
                confirmText = Translator.GetText(_x_x__x_xx_xx_xx__xx._xxxx_x___xx__xxxxx__xx("", ""), 0, false);
            }
            else
            {
                question = switchText + _x_x__x_xx_xx_xx__xx._xxxx_x___xx__xxxxx__xx("¼·", "\u001Dz*ô\u0003/") + pathsText;
                confirmText = Translator.GetText(_x_x__x_xx_xx_xx__xx._xxxx_x___xx__xxxxx__xx("", "R\u0019Ù9û\u00A0n¶t"), 0, false);
            }
            // Any answer other than the case-specific confirm label, including the second button,
            // ends the method here.
            if (_x_x__x_xx_xx_xx__xx._x___xxxxx____xx__x_x_.____xx_xxx_x___x_xx_xx__(title, question, new string[] { confirmText, Translator.GetText(_x_x__x_xx_xx_xx__xx._xxxx_x___xx__xxxxx__xx("F~fmOI\0v]-)44", ""), 0, false) }) != confirmText)
            {
                return;
            }

            // Lists the top-level entries of the current folder. Names starting with a given
            // prefix, and one name equal to a constant, are skipped with ordinal comparison. The
            // query is lazy and only runs when Except and Any evaluate it.
            var currentEntries = Directory.EnumerateFileSystemEntries(currentPath, _x_x__x_xx_xx_xx__xx._xxxx_x___xx__xxxxx__xx("}", ""), SearchOption.TopDirectoryOnly)
                .Where(entry => !Path.GetFileName(entry).StartsWith(_x_x__x_xx_xx_xx__xx._xxxx_x___xx__xxxxx__xx("\u001F", ""), StringComparison.Ordinal)
                    && !Path.GetFileName(entry).Equals(___xxx_x__xx_xx___x_x_.___xxx_x_xxxxx_xx_x___xx._xxx____x___xxx__xx_x_, StringComparison.Ordinal));
            // The known entries are the current path combined with a member of each loaded item.
            // The collection is copied into a new list before the loop.
            var knownEntries = new List<string>();
            foreach (var brain in new List<_xxxxx__xxxx___x__x___x_.___xx________xx_xxxx__x>(_x_x__x_xx_xx_xx__xx.__xx____x__x_xxx_x_x_xxx.___x_xxx_xx_xx_x_x______))
            {
                knownEntries.Add(Path.Combine(currentPath, brain.__x_x__x______xxxx___x_));
            }
            // True when the current folder holds anything not produced by the loaded items. Except
            // uses default string equality, which is case-sensitive, so an entry counts as known
            // only if its path matches the Path.Combine result exactly.
            var hasOtherEntries = currentEntries.Except(knownEntries).Any();

            if (isEmptyFolder)
            {
                // Directory.Delete without the recursive flag succeeds only on an empty directory
                // and throws otherwise. The empty target is removed here before the move runs.
                Directory.Delete(folderPath);
                ___x__xx_x____x___x_xxx_.__xx____x__x__xx____xx_x(true);
                var progressWindow = new BusyNoticeWindow(Translator.GetText(_x_x__x_xx_xx_xx__xx._xxxx_x___xx__xxxxx__xx("", ""), 0, false));
                progressWindow.___xx_xx___xxxxx_xx_x(null);
                // The delay starts alongside the move, and WhenAll waits for both. A move that
                // ends after 200 ms therefore still keeps the busy window up for the full 1000 ms.
                var delay = Task.Delay(1000);
                // The move runs on the thread pool so the awaited UI code is not blocked. It
                // reports success as a bool and receives whether the source also holds unknown
                // entries.
                var moveTask = Task.Run(() => MoveDataFolder(currentPath, folderPath, hasOtherEntries));
                // Exception logging is attached to the move task before it is awaited.
                ____x_x_xx_xxx_x_x_xx.EnableExceptionLogging((Task)moveTask);
                await Task.WhenAll(moveTask, delay);
                // Both tasks have completed at this point, so reading Result does not block.
                if (!moveTask.Result)
                {
                    // After a failed move with unknown entries present, each top-level entry now
                    // in the target is copied back to the same name under the current path.
                    if (hasOtherEntries)
                    {
                        bool restored = true;
                        using (_x_x__x_xx_xx_xx__xx._x____xxxx_xx_x_xx_xx_x_._x_x__xxxx_x___xx_xxx__<_x_x_x__x_________x___x>().__xxxx____xxx__xx_x__x_((Tuple<Guid, Guid>)null))
                        {
                            foreach (var entry in Directory.EnumerateFileSystemEntries(folderPath, _x_x__x_xx_xx_xx__xx._xxxx_x___xx__xxxxx__xx("\u0011", ":·6\u0013Ø"), SearchOption.TopDirectoryOnly))
                            {
                                // With &=, one failed copy makes restored false, but the call
                                // still runs for every later entry, so restoring keeps going past
                                // errors.
                                restored &= ___xxx_x__xx_xx___x_x_.___xxx_x_xxxxx_xx_x___xx.__x_x_x_x_xx_xx__x_x___(entry, Path.Combine(currentPath, Path.GetFileName(entry)), true, false, false);
                            }
                        }
                        // The failure report differs depending on whether every copy back
                        // succeeded.
                        if (!restored)
                        {
                            _x_x__x_xx_xx_xx__xx._x___xxxxx____xx__x_x_._xxx_x_xxxxx_x_xxxx_xx__(
                                Translator.GetText(_x_x__x_xx_xx_xx__xx._xxxx_x___xx__xxxxx__xx("", "@ä\u000Fsí¾¬[qóÃ8"), 0, false),
                                Translator.GetText(_x_x__x_xx_xx_xx__xx._xxxx_x___xx__xxxxx__xx("Âóî×ÊÕÜî\u0097¢°½\u0090\u008F¼\u0097vbCtrVK]TF", "§å£^^ïàQÄ§½ÎÎ4\u001BéÚi"), 0, false)
                                    + Environment.NewLine + Environment.NewLine
                                    + Translator.GetText(_x_x__x_xx_xx_xx__xx._xxxx_x___xx__xxxxx__xx("TET]T[&d\u001713\u0003 \u001B\rçÌâåñ×ïÜ×¬§¡\u0095¼\u0091\u0098\u0097\u008A", "wâlRMd\u0017d±"), 0, false),
                                new string[] { Translator.GetText(_x_x__x_xx_xx_xx__xx._xxxx_x___xx__xxxxx__xx("", ""), 0, false) });
                        }
                        else
                        {
                            _x_x__x_xx_xx_xx__xx._x___xxxxx____xx__x_x_._xxx_x_xxxxx_x_xxxx_xx__(
                                Translator.GetText(_x_x__x_xx_xx_xx__xx._xxxx_x___xx__xxxxx__xx("áÖÉ²©¨³ó§\u008A\u009C\u0097n|L~|JLW{2&';/'\u0003\u0003\u001D\u001Còâæâ", ""), 0, false),
                                Translator.GetText(_x_x__x_xx_xx_xx__xx._xxxx_x___xx__xxxxx__xx("ãÐÏ°«¶½ñµ\u0082\u0099\u009Ewbxvxv_QM''$>0\u0002!\u001C\u000Cä", "RÉ>T1êØicè\u001D¥û"), 0, false)
                                    + Environment.NewLine + Environment.NewLine
                                    + Translator.GetText(_x_x__x_xx_xx_xx__xx._xxxx_x___xx__xxxxx__xx("RC^GZ%,~\u00117\t\t>\u0015÷íÊäïËÙñÖ\u00ADª¡»\u009F\u0082\u009F\u0082\u009Ds", "²0çTd;D¼"), 0, false),
                                new string[] { Translator.GetText(_x_x__x_xx_xx_xx__xx._xxxx_x___xx__xxxxx__xx("tH0?=7N(%", "`\u0098mÏm!¤ç\u0080¬"), 0, false) });
                        }
                    }
                    else
                    {
                        _x_x__x_xx_xx_xx__xx._x___xxxxx____xx__x_x_._xxx_x_xxxxx_x_xxxx_xx__(
                            Translator.GetText(_x_x__x_xx_xx_xx__xx._xxxx_x___xx__xxxxx__xx(";\u0018÷øóþÅ\u0089íÔÒ\u00AD¥¥\u009B·\u0087\u0083\u0093\u009EAxpqqUi]I'*$8,\u001C", ""), 0, false),
                            Translator.GetText(_x_x__x_xx_xx_xx__xx._xxxx_x___xx__xxxxx__xx("t%4=4;\u0006D\"\u0017\u0012ãùüòÌÎàÅÛ³©½®\u0088\u0086\u0088»\u0092si", "\u009AwKÛF\u0084ý"), 0, false)
                                + Environment.NewLine + Environment.NewLine
                                + Translator.GetText(_x_x__x_xx_xx_xx__xx._xxxx_x___xx__xxxxx__xx("", "\"\u0016%qo¦Ù\u001C"), 0, false),
                            new string[] { Translator.GetText(_x_x__x_xx_xx_xx__xx._xxxx_x___xx__xxxxx__xx("vN6=?9p*'", ""), 0, false) });
                    }
                    // On failure the failure is logged and the busy window closed, then a window
                    // frame is shown and a final call made. The method returns before the settings
                    // path is updated.
                    _x_x__x_xx_xx_xx__xx._xx__xxx___x_xxx_x__xx_x.__x__xx__xx___xxxx_xxxx(__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(
                        _x_x__x_xx_xx_xx__xx._xxxx_x___xx__xxxxx__xx("", "¸j½\u0088ãs\u0087wó")));
                    progressWindow.Close();
                    ((Xwt.WindowFrame)___x__xx_x____x___x_xxx_._x__xxxx_xx_____x__x_x_(default(Guid?))).Show();
                    ____x___xxxxxxx_____x_._xxxx_x_xx__x__x_x_x___._xx____x_x__xxxxxx__xx__(_x__x__xx__xxx__x_xxxx_._x_xxxx_xx__x_x_x_x_x_x);
                    return;
                }
                // The move succeeded, so only the busy window is closed and the method goes on to
                // store the new path.
                progressWindow.Close();
            }
            else
            {
                // The loop runs over a copy of the collection, so the per-item call can change the
                // original collection without breaking the loop.
                foreach (var brain in new List<_xxxxx__xxxx___x__x___x_.___xx________xx_xxxx__x>(_x_x__x_xx_xx_xx__xx.__xx____x__x_xxx_x_x_xxx.___x_xxx_xx_xx_x_x______))
                {
                    _x_x__x_xx_xx_xx__xx.__xx____x__x_xxx_x_x_xxx._x_x__xxx_xxxxx_xxx_x___(brain);
                }
                // The old folder is deleted, with the second argument true, only when it held
                // nothing beyond the known entries. Otherwise it is left on disk.
                if (!hasOtherEntries)
                {
                    ___xxx_x__xx_xx___x_x_.___xxx_x_xxxxx_xx_x___xx.____xx_xxxx_xx_x___x_xx(currentPath, true);
                }
            }

            // Either branch has finished at this point, so the target is stored as the data folder
            // path in settings.
            _x_x__x_xx_xx_xx__xx.__x__x___x_xxxx_xx_xxxx_.___xxx__xxx_______x_xxx_ = folderPath;
            _x_x__x_xx_xx_xx__xx._xx__xxx___x_xxx_x__xx_x.__x_x_____xx_xx__x__xxx_(__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(
                _x_x__x_xx_xx_xx__xx._xxxx_x___xx__xxxxx__xx("", "d|\u0099H~\u0094\u000CeX")));
            // Only for a switch to a populated folder: a log line is written and a numeric setting
            // is reset to 0.
            if (!isEmptyFolder)
            {
                _x_x__x_xx_xx_xx__xx._xx__xxx___x_xxx_x__xx_x.__x_x_____xx_xx__x__xxx_(__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(
                    _x_x__x_xx_xx_xx__xx._xxxx_x___xx__xxxxx__xx("Ñìäã÷ËË\u0093é¢\u00A0ª»¼²\u008E\u0080\u008Ahga6iK\u000B\u0002\u00194(n33\u0011\t\u0014X\u0012ïêæúÖÀßÙ\u009Eªªó¾\u0080\u009C\u008EÖ\u009Cq,}\u007FV\u0008CY^%?;6\u000EI", "")));
                _x_x__x_xx_xx_xx__xx.__x__x___x_xxxx_xx_xxxx_.__xxx_xx__x_x__x_x_x__xx = 0;
            }
            // The call with true returns a bool. The five-flag call below runs only when that
            // result is false.
            if (!_x_x__x_xx_xx_xx__xx._x_xxx_x___xx_____xx_xx.__x_xx____xx_xx______xxx(true))
            {
                _x_x__x_xx_xx_xx__xx.___x___xxxxxxxx_x_xx(true, true, true, true, false);
            }
        }

        #endregion
    }
}
