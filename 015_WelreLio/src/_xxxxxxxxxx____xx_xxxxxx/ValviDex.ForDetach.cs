/*
 * DetachBrainFolderAsync validates a chosen brain folder and sorts it into one of two cases. In
 * the first case the folder is deleted and refilled by MoveBrainFolderContents from the data
 * folder. In the second case the folder already holds entries and relations and is adopted as it
 * is. Every rejection logs, shows a dialog and returns before any file in either folder is read or
 * changed, and nothing on disk changes until the user accepts the final prompt. A failed move
 * copies the brain folder's top-level entries back when the data folder held other entries, then
 * returns early. Otherwise the brain folder is stored in a static property, and a last check may
 * trigger a call with five flags.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using WelreLio._x_x___x_xx_xx_xx______x;
using NodePosition = System.Tuple<System.Guid, System.Guid>;
using MenuItemInfo = WelreLio._x_x___x_xx_xx_xx______x._xx_x___x_xxxx__xx_x__x.___x_xx_xxxx__x_x_xx_;
using Strings = WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x;
using TextFormat = WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x._x____xx__x_xx_x_xx___xx;
using TaskLogging = WelreLio._xxx_x_x_xxx__xxxx__x_xx._xxx_x__x___xxxxx____x__;
using FileUtilities = WelreLio.____xx__x__x__x__x._xx_x__x_xxx_xx_xxx_.__xx___xx___xxxx__x____;

namespace WelreLio._xxxxxxxxxx____xx_xxxxxx
{
    public partial class __x_x_xx____x____xx_x_x : WelreLio.Core.IAllowProProvider
    {
        /// <summary>
        /// force is read at a single guard: it lets a folder with existing entries and relations be
        /// adopted even when the collection checked there is non-empty, and has no effect on the
        /// other paths.
        /// </summary>
        public static async Task DetachBrainFolderAsync(string brainFolder, bool force)
        {
            // Read once and reused for the log, the enumeration, the move and the copy-back; the
            // confirmation text calls the same getter again instead of using this variable.
            string dataFolder = __x_____xx_xx_x_________();
            _x__x__x_xx_x_x_x___x_xx._xx_xxx_xxx__x__xx____x(TextFormat.__xxx__xxx_xx______xx__(string.Concat(__x__x____xxxxxxxx_xx__("", "#¶ôö¤Ìfç\rÆÕa"), dataFolder, __x__x____xxxxxxxx_xx__("üÂ\u009D\u009FÍÙ", "Ûã\u0012\n+\u0099o^Ô£@Ï7"), brainFolder, __x__x____xxxxxxxx_xx__("", ""))), 1268);

            // The test is strictly greater-than, so with a limit of 100 a 101-character path
            // returns here while a 100-character path continues; the limit's ToString text is
            // inserted into the dialog message.
            if (brainFolder.Length > _x___x__x_xxxx_x_x____x)
            {
                _x__x__x_xx_x_x_x___x_xx._xx_x___xx__xxx____x(TextFormat.__xxx__xxx_xx______xx__(string.Concat(__x__x____xxxxxxxx_xx__("", "->Y\u001C0M"), brainFolder, __x__x____xxxxxxxx_xx__("Ù&dg;VF_\u0017R*\"4t", "ý\u0006À:G·"))), 1271);
                _xx__x_xxx__xx__xx___x.__x__xxxxxxx_xxx_xx_x_xx(
                    Strings.GetText(__x__x____xxxxxxxx_xx__("", "@ô»&\u0010\u009B«A"), 0, false),
                    Strings.GetText(__x__x____xxxxxxxx_xx__("äÕÄÍ¤«¶ôµ\u0087\u0080º\u0092kkC{U@\u007FDX2.<-\t\t\t6\u0014âäöý", "Ûq$8ÊÀ\u0005³"), new string[] { _x___x__x_xxxx_x_x____x.ToString() }),
                    new string[] { Strings.GetText(__x__x____xxxxxxxx_xx__("\u0001?%,0\u0008C;0", ""), 0, false) });
                return;
            }

            // When this check is true for the folder, two gates follow: the button chosen in the
            // question must differ from the text compared just below, and the separate dialog must
            // then return its expected text; failing either returns.
            if (_x_xxxxxx_x__x___xxx_xxx.__xxx_x____xxxxxx__x_xxx<INativeClientUtilities>().___xxx_x_x_xxxxxxx____x_(brainFolder))
            {
                _x__x__x_xx_x_x_x___x_xx._xx_x___xx__xxx____x(TextFormat.__xxx__xxx_xx______xx__(string.Concat(__x__x____xxxxxxxx_xx__("º\u0087\u0085meu9TH\u000EVT\"$6=\u007F$\u001F\u0015\u0012ìú°Ó÷×ÉÐÎ®º¶øýÃ", ""), brainFolder, __x__x____xxxxxxxx_xx__("", "2oQÄÎj´/|y\u0085\u008Fç"))), 1277);
                string answer = _xx__x_xxx__xx__xx___x.__x_x_xxx_xxxx_xx___xx_x(
                    Strings.GetText(__x__x____xxxxxxxx_xx__("¾\u009Fqzqp{\u000BoRT/';\u00155\u0005\u0005\u0015\u001CÂõïüòÐîØÊÚ¥¹»©\u009B", "f=-#«oý\u0085\u008F6&b"), 0, false),
                    Strings.GetText(__x__x____xxxxxxxx_xx__("", "\u0090ßV\r\u0007<"), 0, false),
                    new string[]
                    {
                        Strings.GetText(__x__x____xxxxxxxx_xx__("MciPD\\\u0017\u0003& 69\u000F", "/Q·Ö\u0088\u008C6w3"), 0, false),
                        Strings.GetText(__x__x____xxxxxxxx_xx__("", "ñ\u0087\u0083âûPyþ\"\u0017+ÎY"), 0, false)
                    });
                if (answer == Strings.GetText(__x__x____xxxxxxxx_xx__("", "J\u008F'Ñ7ëé"), 0, false))
                {
                    return;
                }

                _x__x___xxx_x_xxx_x dialog = new _x__x___xxx_x_xxx_x();
                if (dialog.__xxxxxxxx___xx__x_xxxxx(__x_xx____xxx_x__xx___x.__x__x_xx_xx______xx___x) != Strings.GetText(__x__x____xxxxxxxx_xx__("", "(_#}M;\u001AW"), 0, false))
                {
                    return;
                }

                _x__x__x_xx_x_x_x___x_xx._xx_x___xx__xxx____x(TextFormat.__xxx__xxx_xx______xx__(string.Concat(__x__x____xxxxxxxx_xx__("", ""), brainFolder, __x__x____xxxxxxxx_xx__("Ú%hviQA[S\u001D-?r;\u0005\u000E\0\u0012\\âªÿýëÑÂÆÐâ¥¿´¿\u0091\u0085\u009C\u0094,", ""))), 1288);
            }

            // Every path that reaches the prompt assigns targetIsEmpty, because the only branch
            // that does not set it always returns.
            bool targetIsEmpty;
            List<_xxx_x_x______x____xx_> existingEntries = null;
            List<_xx___x_x__x_xxx_x__x__x> existingRelations = null;
            // The first check alone selects the delete-and-move path. Otherwise the folder is
            // adopted only if the loader returns true and fills both lists with at least one item
            // each, so for example 3 entries with 0 relations falls through to the error branch.
            if (_x__xxx_x_x__xxxx__xxx__.___x__xxx___x_xx__xxx_xx(brainFolder))
            {
                targetIsEmpty = true;
            }
            else if (_xxx_xxxxx__xxx_xx_.____x_xx___xxx___xxx___(brainFolder, ref existingEntries, ref existingRelations) && existingEntries.Count > 0 && existingRelations.Count > 0)
            {
                // Without force, a non-empty collection blocks adoption here; with force the block
                // is skipped and the existing content is kept.
                if (!force && _xxx_xxxxx__xxx_xx_._xxx_x_x__xxx___x_x__xx.Count > 0)
                {
                    _x__x__x_xx_x_x_x___x_xx._xx_x___xx__xxx____x(TextFormat.__xxx__xxx_xx______xx__(__x__x____xxxxxxxx_xx__("®\u0095\u0095mee8|NLZ\\'i\u0012%?\u000C\u0002\0ZÅáýóþÐÄÀÀîç\u009A½¹\u0091\u008FÑ\u0099rb.WnBC_K\u001F$\" 3B\0\u001EW\níé³õÍÌ\u008FÐÒ¨¯·«À\u0086\u0080\u0091Üpcw9NBY\u0015Z,&5=-HM#\u001E¢êñùðÊØ\u0093×¤º¨³ý\u0090\u0083\u0097\u008Ad({ar\u0004O[K%$::.\n\u000F\u0002V", "èae>")), 1314);
                    _xx__x_xxx__xx__xx___x.__x__xxxxxxx_xxx_xx_x_xx(
                        Strings.GetText(__x__x____xxxxxxxx_xx__(" \u0011\u0008ñè÷ò°æÍÝÔ®¼\u008C¾¼\u008A\u008C\u0097»sifxn`B@\\#3!'%", "M6Ò\u0017bÐÞ;hÈ\u008Cá"), 0, false),
                        Strings.GetText(__x__x____xxxxxxxx_xx__("\u009A»\u0096\u009F\u0092\u009Dg'SvpKCGs,8 $)3\u0002\u0006\u0011ÌèíôðáØÐÑÑµ", "d:uÃû¼\u007F"), 0, false),
                        new string[] { Strings.GetText(__x__x____xxxxxxxx_xx__("SmkRBZ\u0015\r\u0002", "\nTæËú\u0017"), 0, false) });
                    return;
                }

                _x__x__x_xx_x_x_x___x_xx._xx_xxx_xxx__x__xx____x(TextFormat.__xxx__xxx_xx______xx__(__x__x____xxxxxxxx_xx__("", "")), 1318);
                targetIsEmpty = false;
            }
            else
            {
                _x__x__x_xx_x_x_x___x_xx._xx_x___xx__xxx____x(TextFormat.__xxx__xxx_xx______xx__(string.Concat(__x__x____xxxxxxxx_xx__("ZAI@ZHc)991\u0001\u0008T9ðèùùí\u0085èÚÈ¤«»¹¯\u009DÅÒÞ", "ñ\u009BÝ\u00AD\u008F"), brainFolder, __x__x____xxxxxxxx_xx__("ÅÉ\u0099\u0084Þhh}oJLB\u0017[(<'#A\u0006\0\u0004]çäüíÁÎÀÆ\u009C¢¤¨øº\u009E\u0084\u0087\u008Fjdv8}TL]U1", "n\"Q\u0001wæÒ\u0005:\u009F«·q9u"))), 1324);
                // Both sub-branches return; the collection's count only decides which of the two
                // messages is shown.
                if (_xxx_xxxxx__xxx_xx_._xxx_x_x__xxx___x_x__xx.Count > 0)
                {
                    _xx__x_xxx__xx__xx___x.__x__xxxxxxx_xxx_xx_x_xx(
                        Strings.GetText(__x__x____xxxxxxxx_xx__("", "\u001Bó®7o\u0011Û\u008AÌ"), 0, false),
                        Strings.GetText(__x__x____xxxxxxxx_xx__("7äûü÷úÁ\u0085ÿÖ¶®\u00A0²\u0099\u009B\u0083\u0082\u008CiiiWnBC_Km#<!2\u0010\u000C\u00032\u0013õøêÞÈÚÊÕÉ«¹«", "¡\u0098Zå-}7"), 0, false),
                        new string[] { Strings.GetText(__x__x____xxxxxxxx_xx__("", ""), 0, false) });
                    return;
                }

                _xx__x_xxx__xx__xx___x.__x__xxxxxxx_xxx_xx_x_xx(
                    Strings.GetText(__x__x____xxxxxxxx_xx__("\u0014\u0005\u0014\u001D\u0014\u001Bæ¤ÒùñÈÂÀøª¨¾°»§\u009E\u0092\u0093lzT~l@OGU31", "¦°\u0001\u0001c"), 0, false),
                    Strings.GetText(__x__x____xxxxxxxx_xx__("", ""), 0, false),
                    new string[] { Strings.GetText(__x__x____xxxxxxxx_xx__("nFN5'!x\u0012/", "×ÁËÆ\u0094¥é¸jÍX @"), 0, false) });
                return;
            }

            // The message embeds the data folder and the brain folder in that order, and the intro
            // chosen below is prefixed to it.
            string title = Strings.GetText(__x__x____xxxxxxxx_xx__("°\u0092bf~\u007F1eEUU%,\u0012%?\u000C\u0002\0>èúêõéËÙË\u0097\u0083¯¯»»\u008A\u0084\u0096ºrfg{ogCC]\\2\"&\"", "&6AWä\u0016\u0089è°Ä"), 0, false);
            string message = Strings.GetText(__x__x____xxxxxxxx_xx__("dNOYS$d\u00120>\u0008\n\u00119ðèùùíáÅÁß¢¼\u00A0¤¤Ê¬\u0097\u0097dznzTJM]", ""), new string[] { __x_____xx_xx_x_________(), brainFolder });
            string moveIntro = Strings.GetText(__x__x____xxxxxxxx_xx__("", "\u0015\u0092Âx"), 0, false);
            string switchIntro = Strings.GetText(__x__x____xxxxxxxx_xx__("", "\u008C\u0080gä1"), 0, false);
            string prompt;
            string confirmLabel;
            // The intro and the confirm button text follow the classification, and the dialog's
            // answer is compared with confirmLabel itself, so whichever label was picked is the
            // one that counts as consent.
            if (targetIsEmpty)
            {
                prompt = string.Concat(moveIntro, __x__x____xxxxxxxx_xx__("éà", ""), message);
                confirmLabel = Strings.GetText(__x__x____xxxxxxxx_xx__("ÞÈÉÃÙÚê\u0088º¸\u008E\u0080\u008B·\u008Eeb|jdN\\P_7%#!q+\u0002\u0002\u001E", "\tÞ7{ý&"), 0, false);
            }
            else
            {
                prompt = string.Concat(switchIntro, __x__x____xxxxxxxx_xx__("cz", "ÀUkçõ\u0005jZü;"), message);
                confirmLabel = Strings.GetText(__x__x____xxxxxxxx_xx__("", ""), 0, false);
            }

            // Any other answer, including the second button, abandons the operation with nothing
            // on disk changed.
            if (_xx__x_xxx__xx__xx___x.__x_x_xxx_xxxx_xx___xx_x(title, prompt, new string[] { confirmLabel, Strings.GetText(__x__x____xxxxxxxx_xx__("", "\u00AD\u0019//Pz`\u0018Î"), 0, false) }) != confirmLabel)
            {
                return;
            }

            // This is a lazy query that runs only when Except(...).Any() evaluates it, which is
            // still before any delete or move. Names starting with the filtered prefix or equal to
            // the FileUtilities name are dropped using ordinal, case-sensitive comparison.
            IEnumerable<string> dataEntries = Directory.EnumerateFileSystemEntries(dataFolder, __x__x____xxxxxxxx_xx__("\u00AD", ""), SearchOption.TopDirectoryOnly)
                .Where(entry => !Path.GetFileName(entry).StartsWith(__x__x____xxxxxxxx_xx__("£", "ôaµ\u0081e\u009F"), StringComparison.Ordinal)
                    && !Path.GetFileName(entry).Equals(FileUtilities._x_xx____x_xxx__x_xxxx__, StringComparison.Ordinal));
            List<string> itemPaths = new List<string>();
            // The loop iterates over a copy, so a change to the source collection cannot
            // invalidate it.
            foreach (MenuItemInfo item in new List<MenuItemInfo>(_xxx_xxxxx__xxx_xx_.__x_x___x___xxxx__xxxxx_))
            {
                itemPaths.Add(Path.Combine(dataFolder, item._xxx_xxxxx_x_x__xx__x_));
            }
            // Except uses default string equality, so an entry cancels out only when it is
            // identical, character for character, to a path built by Path.Combine above. For
            // example, entries A and B against item path A leave B, which makes hasOtherEntries
            // true.
            bool hasOtherEntries = dataEntries.Except(itemPaths).Any();

            if (targetIsEmpty)
            {
                // Directory.Delete without the recursive flag removes only an empty directory and
                // throws IOException otherwise, which would end this method before the move
                // starts.
                Directory.Delete(brainFolder);
                __x_xx____xxx_x__xx___x._x____x__x_xx_xx_xxxxxx(true);
                __xx___xxx_x___xxxxxx___ progressWindow = new __xx___xxx_x___xxxxxx___(Strings.GetText(__x__x____xxxxxxxx_xx__("\u008F»¸\u008C\u0088\u0089Û±k}{wGe\\TU-\u000C84:\u0015C9\u001Eñúñðû", "å\u0088væºÐ\u0084.6ddN¯¢<%\u0017"), 0, false));
                progressWindow.__xxxx_xx_______xxxxxx__(null);
                // The delay starts alongside the move so that the progress window stays up for at
                // least one second even when the move is quick.
                Task minimumDelay = Task.Delay(1000);
                // The move runs on the thread pool with hasOtherEntries passed in; if it throws,
                // awaiting WhenAll rethrows the exception and none of the handling below runs.
                Task<bool> moveTask = Task.Run(() => MoveBrainFolderContents(dataFolder, brainFolder, hasOtherEntries));
                TaskLogging.EnableExceptionLogging(moveTask);
                await Task.WhenAll(moveTask, minimumDelay);

                // A false result leads to restoration and an early return, which leaves the stored
                // brain folder unchanged.
                if (!moveTask.Result)
                {
                    if (hasOtherEntries)
                    {
                        bool copiedAll = true;
                        // All copy-back attempts run inside the disposable scope obtained with a
                        // null position, and that scope is disposed once every entry has been
                        // tried.
                        using (_x_xxxxxx_x__x___xxx_xxx.__xxx_x____xxxxxx__x_xxx<____xxxxx_xx___xxxx__>()._xx___x_x_xxxx_x_xx_x_xx((NodePosition)null))
                        {
                            foreach (string entry in Directory.EnumerateFileSystemEntries(brainFolder, __x__x____xxxxxxxx_xx__("\u0094", ""), SearchOption.TopDirectoryOnly))
                            {
                                // Each top-level entry of the brain folder goes to the same name
                                // under the data folder. Because the copy is evaluated before the
                                // &=, a failure does not skip later entries: results true, false,
                                // true leave copiedAll false.
                                bool copied = FileUtilities.___x_x__xx_x_x__x__xx(entry, Path.Combine(dataFolder, Path.GetFileName(entry)), true, false, false);
                                copiedAll &= copied;
                            }
                        }

                        // The success flag of the copy-back only selects between the two messages;
                        // both paths then continue to the same cleanup below.
                        if (!copiedAll)
                        {
                            _xx__x_xxx__xx__xx___x.__x__xxxxxxx_xxx_xx_x_xx(
                                Strings.GetText(__x__x____xxxxxxxx_xx__("GtklGJQ\u0015\u0001(>91\u0011/\u001B\u001BïïêÔïÅÂÜÊ\u0084®¼°¿\u0097\u0085\u0083\u0081", "&x%F`ûC\u0089\\"), 0, false),
                                string.Concat(
                                    Strings.GetText(__x__x____xxxxxxxx_xx__("[xWXS^%i\u001E99\u0002\u0019\u00145\u0010ðèÙúÌÜÑÛÒ¼", ""), 0, false),
                                    Environment.NewLine,
                                    Environment.NewLine,
                                    Strings.GetText(__x__x____xxxxxxxx_xx__("0áøáøÇÂ\u0080óÕ¯¯\u009C·©\u0083¨\u0086\u0089lxRwrKBZx#<#2-", "\u0015Oe³)x\u0097"), 0, false)),
                                new string[] { Strings.GetText(__x__x____xxxxxxxx_xx__("GygnNF\u0001yv", "\nU\u0093\u0012"), 0, false) });
                        }
                        else
                        {
                            _xx__x_xxx__xx__xx___x.__x__xxxxxxx_xxx_xx_x_xx(
                                Strings.GetText(__x__x____xxxxxxxx_xx__("õÚµ¾µ¼\u0087Ç³\u0096\u0090hb`XJH^P[\u0007>23\u000F\u001B+\u001F\u000FáèæöÒÞ", "ìÁª_Ija"), 0, false),
                                string.Concat(
                                    Strings.GetText(__x__x____xxxxxxxx_xx__("ò£¾§º\u0085\u008CÞ¤\u0091kh`sKGWgL :64\u0015\u0001\u0001\u00110ëý÷", "Ê\u009D'0ñÃ4j"), 0, false),
                                    Environment.NewLine,
                                    Environment.NewLine,
                                    Strings.GetText(__x__x____xxxxxxxx_xx__("", "\n\u001EÇ\u007Fk\u000C¯ìaj"), 0, false)),
                                new string[] { Strings.GetText(__x__x____xxxxxxxx_xx__("ðÌ´³¡»ò¬¡", "ò¥¥t\u001C"), 0, false) });
                        }
                    }
                    else
                    {
                        // When the data folder held nothing but the items, nothing is copied back
                        // and only this message is shown.
                        _xx__x_xxx__xx__xx___x.__x__xxxxxxx_xxx_xx_x_xx(
                            Strings.GetText(__x__x____xxxxxxxx_xx__("", ""), 0, false),
                            string.Concat(
                                Strings.GetText(__x__x____xxxxxxxx_xx__("", ""), 0, false),
                                Environment.NewLine,
                                Environment.NewLine,
                                Strings.GetText(__x__x____xxxxxxxx_xx__("ÎïâëþÁÈ\u009Aý«¥µ\u009A±\u0093\u0089¶\u0088pfbTqHA\\T\u0002):%8\u0017", "\rÁ\\X\u0003°;Î5W\u0085M"), 0, false)),
                            new string[] { Strings.GetText(__x__x____xxxxxxxx_xx__("x4<;93J$9", "iüòà¿"), 0, false) });
                    }

                    // After the log, the progress window is closed, another window is shown and
                    // one final call is made before returning.
                    _x__x__x_xx_x_x_x___x_xx._xx_x___xx__xxx____x(TextFormat.__xxx__xxx_xx______xx__(__x__x____xxxxxxxx_xx__("zQ3%==A*\u001D\u0017\u0014êø²ýÉÕËÖÈ¬¸¨ø¹\u0087\u0084\u0098\u009Eg$", "")), 1425);
                    progressWindow.Close();
                    __x_xx____xxx_x__xx___x.__x____xx__xx__xxx__x__x(null).Show();
                    ____x_x__x______________.____x___x_x__x__xx__._xx_xxxxx___x__xx_x_x_xx(__xx_x______x_____x_____.____x_x_x_xx_xx_xx__xx_);
                    return;
                }

                // This is the successful move, which closes the window and continues to the shared
                // tail.
                progressWindow.Close();
            }
            else
            {
                // An adopted folder receives no move. Each item from a copy of the collection is
                // passed to the per-item call, and the data folder goes to the FileUtilities call
                // only when it held nothing beyond the items.
                foreach (MenuItemInfo item in new List<MenuItemInfo>(_xxx_xxxxx__xxx_xx_.__x_x___x___xxxx__xxxxx_))
                {
                    _xxx_xxxxx__xxx_xx_._xx_xxx____xx__x____x(item);
                }
                if (!hasOtherEntries)
                {
                    FileUtilities._x_xxx___x________xx__x(dataFolder, true);
                }
            }

            // This line is reached only after a successful move or an adoption, and it is the sole
            // place where brainFolder is stored in the static property.
            _x__xx_x_xxx_x_x_xxx_xxx.__x___x__xx_x__x_x____x_ = brainFolder;
            _x__x__x_xx_x_x_x___x_xx._xx_xxx_xxx__x__xx____x(TextFormat.__xxx__xxx_xx______xx__(__x__x____xxxxxxxx_xx__("", "¼Õ\u0016ê\u00933\u008Dxd×\u0085¢Å¹`Lë")), 1448);
            if (!targetIsEmpty)
            {
                _x__x__x_xx_x_x_x___x_xx._xx_xxx_xxx__x__xx____x(TextFormat.__xxx__xxx_xx______xx__(__x__x____xxxxxxxx_xx__("\u00ADcy`rLN\u0010d]-)>;7\r\u001D\u0005\u0014ëå²íÏ\u0087\u009E\u0095È¬ê··\u00AD\u0085\u0088Ô\u0096jmcykOBZ\u001B-/p3?\u0011\rS\u001Bõ¨áóê\u0084ÇÝÚ¡³§º²Í", "×¿S\u0014+\u0017©b!")), 1452);
                // The counter is reset to zero only on the adoption path; after a move it keeps
                // its value.
                _x__xx_x_xxx_x_x_xxx_xxx.__xxxxx_xx_xx_xx_xxx = 0;
            }
            // The five-flag call runs only when this check returns false for the argument true.
            if (!___xx_x__xxxx__x___x_xxx.__xxx_x_xxxx___x___xx(true))
            {
                _x_x_x___xxx_x___x___x(true, true, true, true, false);
            }
        }
    }
}
