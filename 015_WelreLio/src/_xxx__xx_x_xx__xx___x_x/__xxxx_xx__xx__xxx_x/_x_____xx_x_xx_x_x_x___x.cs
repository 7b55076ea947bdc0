/*
 * Exports a brain, or only its selected items, into the targetPath folder. The work has three
 * stages: the brain gives an item set, an exporter built from the brain and those items is
 * prepared, and the exporter then writes into targetPath using two callbacks, one that copies a
 * file and one that writes a notes page for an entry. Cancellation is checked between the stages.
 * Any exception is logged in full and turned into a failed ExportResult, so this method reports
 * errors through its result and does not throw them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using WelreLio._x_____x_xxxxxx__xx___x;
using WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_._xxx_x__x_xxx__xx_;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx;

namespace WelreLio._xxx__xx_x_xx__xx___x_x.__xxxx_xx__xx__xxx_x
{
    public class _x_____xx_x_xx_x_x_x___x : IBrainDataExporter
    {
        /// <summary>
        /// One static logger is shared by every instance; both the per-file copy failures and the
        /// outer catch write to it.
        /// </summary>
        private static readonly ILogger Log = _xx_x_xxx_xxxx__x_xx_.___xx_xx_xx_x_x_xx_xxx__(Decode("¨lnPkAN@\u001Bx&9:,0\u0016C1\u0003òæâãû×ß\u009Dü®¤«³¯¦\u0099\u0093\u0090oLnb|aSBV23+'", ""));

        public string ____x_xxx_x__x_x__x__xx
        {
            get
            {
                return Decode("", "");
            }
        }

        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        public bool _xx__x__x_xxxxxx__x_xxxx
        {
            get
            {
                return false;
            }
        }

        public bool ___xx_x__x_x_x_xxxx_xx
        {
            get
            {
                return false;
            }
        }

        public string __xx_x__x_xx_x____x__
        {
            get
            {
                return null;
            }
        }

        public ExportResult _xxxx__x____xx_xxxx_x___(WelreLio._x_____x_xxxxxx__xx___x._xx__x_xx__xx_x_____xx brain, Guid brainId, string targetPath, bool selectedOnly, CancellationToken cancellationToken, __x__xxx_____xxxx_x__xx progress)
        {
            try
            {
                List<Guid> selectedIds;
                // A list is built only when selectedOnly is set and the selection holds at least
                // one Guid. In every other case null is passed, so an empty selection is not sent
                // as an empty list. The copy also stops later changes to the live selection from
                // affecting this export.
                if (selectedOnly && brain._xx_x_x_x_x__x_xxx___x__._x_xxx_xxx___xx_x_x_xx__.Count != 0)
                {
                    selectedIds = new List<Guid>(brain._xx_x_x_x_x__x_xxx___x__._x_xxx_xxx___xx_x_x_xx__);
                }
                else
                {
                    selectedIds = null;
                }
                progress.__xx__x__xxxx_x_xx_x__ = _x_xx_x___xx_xx___x_x__._none;
                // The progress value moves from 2 to 4 across the stages, and each change is
                // followed by a report call so that listeners see the new message.
                progress._x_x__xx_x___x___x_x_x = 2;
                progress._xxxx__xxxxx__xx___x___x = _x_xx_x___xx_xx___x_x__._still;
                progress._xx_xxxx_xx_x____x___xx_ = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", "EÔQt\u0019ö"), 0, false);
                ___xx__xx__xx___xxx_x_x.____xxxx__x__x_x__x_x_._x___xx_xxx___xxxx__xx__(progress);
                WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x_x___xxx______xx_xx._x_x____x_x__x____x___x_ items = brain._xx___x_x___x_xxx__x____(selectedIds, false).Item;
                // Cancelling before the exporter exists returns a failed result and leaves
                // targetPath untouched.
                if (cancellationToken.IsCancellationRequested)
                {
                    return ExportResult.____x__x__x___x__x___xx_(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("QcRFBCz,-?5\u0006F,\u0017\u0013çîþõÅÃ", "\u0004Ð|ÂÍ*Ï\u0007¡k§"), 0, false));
                }
                progress._x_x__xx_x___x___x_x_x = 4;
                progress._xx_xxxx_xx_x____x___xx_ = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("<ø÷áçèçÃÐÔÐ¡ã\u0097º\u008E\u008A\u0085\u009B\u009Frdz|j@UE_7/;#", ""), 0, false);
                ___xx__xx__xx___xxx_x_x.____xxxx__x__x_x__x_x_._x___xx_xxx___xxxx__xx__(progress);
                WelreLio._x_____x_xxxxxx__xx___x._x__x__xxx_xxx_x_x____x exporter = new WelreLio._x_____x_xxxxxx__xx___x._x__x__xxx_xxx_x_x____x(brain, items);
                // This preparation step runs before the second cancellation check, so a
                // cancellation during it only takes effect after it finishes.
                exporter.__xxx__xxx_x_x__x_xxxxx_();
                if (cancellationToken.IsCancellationRequested)
                {
                    return ExportResult.____x__x__x___x__x___xx_(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("\u008B\u00AD¬\u008C\u0098\u0085¼ifbz{\riPV\\#!8>\u0006", ""), 0, false));
                }
                exporter.___x____x_xxx_x__xxxx__(targetPath, progress, ___xx__xx__xx___xxx_x_x.____xxxx__x__x_x__x_x_, cancellationToken, delegate(string sourcePath, string destinationPath)
                {
                    try
                    {
                        // A failure while copying one file is logged with code 90 and swallowed,
                        // so the export continues with the remaining files rather than stopping.
                        ___xx__xx__xx___xxx_x_x._x___xxxxx___xx_x_xx_xxx.__xx____x_xx_xx__xx___(sourcePath, destinationPath);
                    }
                    catch (Exception ex)
                    {
                        Log.__x_xxxx__xxx___x__x____(__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(Decode("\u0089·´\u0088\u008E\u0096Ùug/uoAJF\\$g\"<2\u0008J\u0010\u000C_¤", "oqúó\u008EÙá\u0002") + sourcePath + Decode("ÆË\u0086\u0096!*", "Á&Í/õHêô_(bÉü") + destinationPath + Decode("GBS?ùëêæéÍÄÜ\u0083à", "") + ex.Message), 90);
                    }
                }, delegate(__xx_xx________x__x__ entry, string folderPath, string title)
                {
                    // html stays empty unless one of the note-type branches fills it. An entry
                    // whose first check fails, or whose notes are empty, gets no notes file at
                    // all.
                    string html = "";
                    if (((__xxxx_xx_x_x_x_xx__x__x<__xx_xx________x__x__>)entry)._x_xx__x_x__x_xx____x() && entry.Notes != "")
                    {
                        if (entry.NoteType == _x___x_xx_x___xx_xx_x._plaintext || entry.NoteType == _x___x_xx_x___xx_xx_x._markdown)
                        {
                            // Plaintext and markdown go through the same converter. Only the
                            // second argument differs: it is true for plaintext and false for
                            // markdown.
                            html = Ixlerio.__x____xx___x_xx____xx._x__xxx_xxx_xxx__x___xx._xxx_x_xx__xx_x__x_x__x(entry.Notes, entry.NoteType == _x___x_xx_x___xx_xx_x._plaintext, true, false);
                        }
                        else if (entry.NoteType == _x___x_xx_x___xx_xx_x._html)
                        {
                            html = entry.Notes;
                        }
                        else if (entry.NoteType == _x___x_xx_x___xx_xx_x._other)
                        {
                            // This throw leaves the delegate. Unless the exporter catches it, it
                            // reaches the outer catch and the whole export ends as a failure.
                            throw new Exception(Decode("", ""));
                        }
                    }
                    if (html.Length > 0)
                    {
                        // Two placeholder strings are replaced so that the entry's title, wrapped
                        // in decoded text, appears in the page. Replace changes every occurrence
                        // of each placeholder.
                        html = html.Replace(Decode("é\u0093ì\u00AD±£¿Ê\u0081\u0097×kdqp{V\u0003", "wª\u0018zäíi«\u0017\u0081;½k"), Decode("G\t", "ýù¦{Ò") + title + Decode("ë", "°\u0088\\/JuHæSì\u008B¢÷mé¢"));
                        html = html.Replace(Decode("", "±\u0017Ù¨¶\u009As"), Decode("Õ§", "@éà}Õ3\u001Cf") + title + Decode("Ë", "×ÛÉgi\u009D¬úÂ"));
                        string notesPath = Path.Combine(folderPath, _x_xx__xxx____xxx_xx_x._x__xxx___xx____xxxx____(_x___x_xx_x___xx_xx_x._html));
                        // Clearing the read-only flag comes first because File.WriteAllText throws
                        // UnauthorizedAccessException when the target file is read-only.
                        if (File.Exists(notesPath))
                        {
                            FileInfo fileInfo = new FileInfo(notesPath);
                            fileInfo.IsReadOnly = false;
                        }
                        // new UTF8Encoding() with no arguments writes UTF-8 without a byte-order
                        // mark, and WriteAllText replaces any earlier content.
                        File.WriteAllText(notesPath, html, new UTF8Encoding());
                    }
                });
                // Only a cancellation noticed after writing removes output. The whole targetPath
                // tree is deleted recursively, including anything that was in it before the
                // export.
                if (cancellationToken.IsCancellationRequested)
                {
                    Directory.Delete(targetPath, true);
                    return ExportResult.____x__x__x___x__x___xx_(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", "<ç<\u000BSÖSj:"), 0, false));
                }
                return ExportResult.__xx_xx___xxx_x___xxxxx_(null);
            }
            catch (Exception ex)
            {
                // string.Format("{0}", ex) logs the exception's ToString(), with its type and
                // stack trace, under code 128. The returned message adds only ex.Message after the
                // localized text.
                Log._x_______x_xx__x_xxx____(__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(Decode("", "ÉÎõïÎ\u001C´æ¢öfeg") + string.Format("{0}", ex)), 128);
                return ExportResult.____x__x__x___x__x___xx_(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("ü¸·¡§¨§\u0083\u0090\u0094o` PnQEC|J4$:<'\u0011\0\u0018\u000Cñ", "\u0093óãNki\u001AaVJ&Ûp"), 0, false) + Decode("ÿ", "è³.+b\u000EcCÇ") + ex.Message);
            }
        }
    }
}
