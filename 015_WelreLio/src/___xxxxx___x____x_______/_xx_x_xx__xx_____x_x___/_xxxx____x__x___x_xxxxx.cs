/*
 * Exports brain data as a folder tree. The thoughts are chosen as in the single-file exporter, and
 * the data object builds an export message from them. A prepared exporter object is then given
 * outputPath, activity, the reporter, the token and two callbacks. One callback copies a file from
 * a source to a target path, logging and swallowing its own errors. The other receives a thought,
 * a folder path and a name, and writes that thought's notes as Markdown into the folder. A cancel
 * seen after that call removes outputPath entirely, and other exceptions are logged and returned
 * as failure.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Text.Json;

using Xwt;

using Ixlerio;

using WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x;
using WelreLio.__xxx_x__xxx_x____x_x___;
using WelreLio._x_xx__xx_____xxx___x__x;

namespace WelreLio.___xxxxx___x____x_______._xx_x_xx__xx_____x_x___
{
	public class _xxxx____x__x___x_xxxxx : IBrainDataExporter
    {
        /// <summary>
        /// Created once for the type, with its name produced by Decode.
        /// </summary>
        private static readonly ILogger Logger = WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._x_x_xxxx_x__xxxxx____x_.GetLogger(Decode("", "ÒÃÇZ¯^30a\u0083Boõ0\u0019A\u008E"));

        public string _x_xx_xx_xxx_xxx__x_ => Decode("", "K%u^\u0084H p\u0089Ðï\u008C{é");

		/// <summary>
		/// Both flags are false, unlike the other two exporters, and no extension string is given
		/// either.
		/// </summary>
		public bool _x_x___x__xxxxxx__x__xxx => false;

		public bool _______xxx___x__x_xx_xx => false;

        /// <summary>
        /// Character i is XORed with (seed + 7i) % 255, where seed is the sum of the first four key
        /// characters. For example, a seed of 300 gives masks 45, 52 and 59 at positions 0, 1 and
        /// 2.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }

        public string __x_xx_xx_xxxx_x___x => null;

        public ExportResult _xxx___xx_x_xx____x_x(
            __x_xx_x______x__x_x__x_ brainData, Guid brainId, string outputPath, bool selectedOnly, CancellationToken cancellationToken,
            _x_xxxxx___xxxx_x__x_x activity)
        {
            try
            {
                List<Guid> thoughtIds;
                // selectedOnly with an empty selection behaves like no selection. The cast throws
                // InvalidCastException for any other data type, which the outer catch reports.
                if (selectedOnly == true && ((_xx_x___xx_xx____xx_xxx_)brainData)._xx__x__xxxxxxxx___xx._x_xx__x_xx_x_x_x_xx_xx_.Count > 0)
                {
                    // This is a copy, so later selection changes do not affect the ids used for
                    // the export.
                    thoughtIds = new List<Guid>(((_xx_x___xx_xx____xx_xxx_)brainData)._xx__x__xxxxxxxx___xx._x_xx__x_xx_x_x_x_xx_xx_);
                }
                else
                {
                    thoughtIds = null;
                }

                activity._xx__x_x__x___xxxx_x__ = ___x___xx_xx__x____xx_xx._xx_x_x_____xx_xx;
                // Only 2 and 4 are set here; the same activity and reporter are also passed to the
                // export call below.
                activity.___xx_xx_x_xx_xxxx_xx_x_ = 2;
                activity._x_xx____x_xxx___x_xx_x = ___x___xx_xx__x____xx_xx.InProgress;
                activity.___x___x_x_x_x_x____xx__ = WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(Decode("\u0005?>:.\u0017.\u0018\u0019\u0013éêºËÐÌÀÖÌ¬¢´", "\tëÜn\u001D´Ój\u0008"), 0, false);
                _xx__xx__x_x_xxx_xx_x_x_._xx__x_x__x___x_xx__xx._xx_x_x_x_x_xx__xxxxxx_x(activity);

                WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._x__x_x____xx____xx_xx_._x___x_xxxx_x_x___xxx_x exportMessage = ((_xx_x___xx_xx____xx_xxx_)brainData)._x____xxx_xx_x_x_xxxxx_x(thoughtIds, false).Item;

                // The first two cancellation checks come before the export call, so nothing has
                // been written to outputPath when they return.
                if (cancellationToken.IsCancellationRequested)
                {
                    return ExportResult.____x_x__x__x__xx_x_x_x(WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(Decode("", "u.×\u0004Z"), 0, false));
                }

                activity.___xx_xx_x_xx_xxxx_xx_x_ = 4;
                activity.___x___x_x_x_x_x____xx__ = WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(Decode("", "·Ù{\u001F8êä&Ö"), 0, false);
                _xx__xx__x_x_xxx_xx_x_x_._xx__x_x__x___x_xx__xx._xx_x_x_x_x_xx__xxxxxx_x(activity);

                WelreLio.__xxx_x__xxx_x____x_x___.__xxxx_x__x__x___xxx____ exporter = 
                    new WelreLio.__xxx_x__xxx_x____x_x___.__xxxx_x__x__x___xxx____(brainData, exportMessage);
                exporter._x__xxxxx_________xxx_x_();

                if (cancellationToken.IsCancellationRequested)
                {
                    return ExportResult.____x_x__x__x__xx_x_x_x(WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(Decode("", "Bòô(Â¯|\u001Aç~ç"), 0, false));
                }

                // The token is passed in as well, and the check after this call handles a cancel
                // that happened during it.
                exporter._x_x_x__xxxx_xxx__x_x___(
                    outputPath, activity, _xx__xx__x_x_xxx_xx_x_x_._xx__x_x__x___x_xx__xx, cancellationToken,
                    new Action<string, string>(
                        (sourcePath, targetPath) =>
                        {
                            try
                            {
                                // A failed copy is logged with both paths and swallowed, so that
                                // file is missing but the export carries on.
                                _xx__xx__x_x_xxx_xx_x_x_.____x_____xx_x____xxxx__._x__x_xx__x_xx_____x__xx(sourcePath, targetPath);
                            }
                            catch (Exception ex)
                            {
                                Logger._x___xxx__xxxxxxx____xx_(WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(
                                    Decode("", "¨ÇÂK\u0003³ôp") + sourcePath +
                                    Decode("©²íÏ\u0087\u008C", "") + targetPath +
                                    Decode("", "s÷\u007FÏ£öz\u0085_") + ex.Message), 81);
                            }
                        }
                    ),
                    new Action<WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx._xx_x___x___x_x_x__, string, string>(
                        (thought, folderPath, thoughtName) =>
                        {
                            // This stays empty, and no file is written, for thoughts that fail the
                            // check, have empty notes, or have a note type not handled below.
                            string markdown = "";
                            if (((WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.__x_xx_x_xxx__xx_x_xx_xx<WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx._xx_x___x___x_x_x__>)thought).___xxx_xxxxx___x_xxx_xxx() == true &&
                                thought.Notes != "")
                            {
                                if (thought.NoteType == WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xxx_________x__xx__x___.TRNotePlainText ||
                                    thought.NoteType == WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xxx_________x__xx__x___.TRNoteHtml)
                                {
                                    // The second argument is true only for plain-text notes and
                                    // false for HTML notes.
                                    markdown = Ixlerio._xx_xx__x__x___xxx_x__x_.___xx__xx_x__x_x____x_x.___x__xxxx_xx_x__xxx_x(thought.Notes, thought.NoteType == WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xxx_________x__xx__x___.TRNotePlainText, true, false);
                                }
                                else if (thought.NoteType == WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xxx_________x__xx__x___.TRNoteMarkdown)
                                {
                                    markdown = thought.Notes;
                                }
                                else if (thought.NoteType == WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xxx_________x__xx__x___.TRNoteMultimarkdown)
                                {
                                    // This is thrown inside the callback; if the export call does
                                    // not catch it, the outer catch turns it into a failure result
                                    // for the whole export.
                                    throw new Exception(Decode("Cv@AABX<?r7\u000F\u0013\u000B\u0006\\âøô¸ñÉÙ\u0094È·¹\u00A0¸¬\u0091\u0089\u0097", "\u00ADq¡R0\rulâÎ\u0001×D"));
                                }
                            }
                            if (markdown.Length > 0)
                            {
                                // Two fixed tokens are replaced by thoughtName between decoded
                                // markers. string.Replace is ordinal and replaces every
                                // occurrence.
                                markdown = markdown.Replace(Decode("", "h\u000E|Z©ïé2?I\u00A0Â¡"), Decode("-_", "õÖ\u0087\u001C4") + thoughtName + Decode("G", "\rÊIG{/Ï~Øm\u0006\u0007"));
                                markdown = markdown.Replace(Decode("¸Ä½\u0095vlc8", "\u0096oyfü\u000Fì"), Decode("ú\u0086", "@:÷5éb\u007F¥3\tÂ&\u0011X") + thoughtName + Decode("\u0088", "å\u0006jQ\u0004\u001DÌÔä¬uC©Ð"));
                                // The file name comes from the Markdown note type, so it is the
                                // same whatever the note's original type was.
                                string notesPath = Path.Combine(folderPath, WelreLio._x_xx__xx_____xxx___x__x.__xxxxxx___________xxx._xx_x_xx____xx_x_x_xx_x_.__xx__x_x__x_x_xx_xxxx(WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xxx_________x__xx__x___.TRNoteMarkdown));
                                // File.WriteAllText throws UnauthorizedAccessException on a
                                // read-only file, so the flag is cleared first and the existing
                                // notes file is then overwritten.
                                if (File.Exists(notesPath) == true)
                                {
                                    FileInfo fileInfo = new FileInfo(notesPath);
                                    fileInfo.IsReadOnly = false;
                                }
                                // The parameterless UTF8Encoding writes no byte order mark.
                                File.WriteAllText(notesPath, markdown, new System.Text.UTF8Encoding());
                            }
                        }
                    )
                );

                if (cancellationToken.IsCancellationRequested)
                {
                    // The recursive delete removes all of outputPath, including files that were
                    // there before the export.
                    Directory.Delete(outputPath, true);
                    return ExportResult.____x_x__x__x__xx_x_x_x(WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(Decode("", "\u0019i1\u00A0×<Í"), 0, false));
                }

                return ExportResult.__x_xx_xx_xxx_xxxx_xxxx_(null);
            }
            catch (Exception ex)
            {
                // The log gets the full exception text with its stack trace; the result gets only
                // ex.Message behind a localized prefix.
                Logger.__x__xx_xx_xx__x__xxx__(
                    WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(
                    Decode("\u007F3: $}\0\u001E\0\u0010îà®ðäÓÅÃÌ\u0085æ", ")*Ý\t³KMö»f¤æ") +
                    $"{ex}"), 119);
                return ExportResult.____x_x__x__x__xx_x_x_x(WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(Decode("", ""), 0, false) +
                    Decode("¬", "") + ex.Message);
            }
        }
    }
}
