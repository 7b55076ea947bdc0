/*
 * Exports brain data as Markdown outline files. The brain, optionally limited to the current
 * selection, becomes a QuickChat brain wrapped in a BrainQuickChatDocument. After its search
 * document is built, CreateOutlines writes the files through two callbacks: one for each outline's
 * text and one for each node's notes. Cancellation is checked between stages, and any exception is
 * logged as critical and returned as a failure.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using WelreLio.Core;
using WelreLio.Core.QuickChat;
using WelreLio.Desktop.Data_Exchange;
using WelreLio.Sys.Logging;

namespace WelreLio.Desktop.Data.Exporters;

using Data = IBrainData;

public class MarkdownExporter : IBrainDataExporter
{

    public string Name => DecodeString("", ">\u0089+õì@\u009AÍÈ");

    public bool SupportsSelections => false;

    public bool SupportsOptions => false;

    public string? OptionsXamlID => null;

    private static readonly ILogger _logger = LogManager.GetLogger(DecodeString("", "UÆ|HëX!\u0018úm\u001F\\Q2"));

    public MarkdownExporter() : base() { }

    public ExportDataResponse ExportBrainData(Data data, Guid brainID, string outputDirectory, bool useSelections, CancellationToken ct, IBrainDataExportProgress progress)
    {

        #region Export Brain Data

        try
        {
            List<Guid>? selectedEntities;

            // Selections count only when they are requested and non-empty. Otherwise null is
            // passed to the conversion, which is the same as not using selections.
            if (useSelections && ((BrainData)data).Selection.SelectedEntities.Count > 0)
                selectedEntities = new List<Guid>(((BrainData)data).Selection.SelectedEntities);
            else
                selectedEntities = null;

            progress.CurrentFileNumber = ExportFileNumber.One;
            progress.Percent = 2;
            progress.TotalFileCount = ExportFileNumber.Two;
            progress.StatusText = Localizer.GetText(DecodeString("ðÄ³¥£¬\u009B\u008F\u008C\u0098\u0094d$AjzVLFR,.", "ï_÷nuw\u0014"), 0, false);
            ModuleProgram.ProgressReporter.Report(progress);

            QuickChatExport.QuickChatBrain quickChatBrain = ((BrainData)data).ExportToQuickChatBrain(selectedEntities, false).Item;

            // Cancelling here returns before any file is written. Only the check after
            // CreateOutlines deletes output.
            if (ct.IsCancellationRequested)
                return ExportDataResponse.FromFailure(Localizer.GetText(DecodeString("", "\u0095\u001B\u001F¯"), 0, false));
            
            progress.Percent = 4;
            progress.StatusText = Localizer.GetText(DecodeString("ü¸·¡§¨§\u0083\u0090\u0094o` V}OIDT^2$:<*\0\u0015\u0005\u001F÷ïûã", "Çqh\u0018Jó\\+"), 0, false);
            ModuleProgram.ProgressReporter.Report(progress);

            BrainQuickChatDocument document = new(data, quickChatBrain);

            document.CreateSearchDocument();

            if (ct.IsCancellationRequested)
                return ExportDataResponse.FromFailure(Localizer.GetText(DecodeString("ÁóâöÒÓêÜÝ¯¥¶ö\u009C\u0087\u0083\u0097\u009Eoft|", ""), 0, false));

            // A failed write is logged with its path, text and error message and then swallowed,
            // so the remaining outlines are still written.
            document.CreateOutlines(outputDirectory, progress, ModuleProgram.ProgressReporter, ct, (filePath, text) =>
            {
                try
                {
                    ModuleProgram.FileSystem.WriteTextFile(filePath, text);
                }
                catch (Exception ex)
                {
                    _logger.LogError(LogMessage.Create(DecodeString("íÓÐ¬¢ªõ¨\u008CÊ\u0092\u008Aefzpx\u0003FXVTf, {@", "") + filePath + DecodeString("\u0018a< v\u007F", "zC\u0084÷\u007F?¬ÎÆÓ\u0086¿±") + text + DecodeString("", "\u000BÔ\u0018\\]zN\u000B") + ex.Message));
                }
            }, (QuickOutline.OutlineSource source, string baseDirectory, string saveLocation) =>
            {
                // HTML and RTF notes are converted and Markdown notes are kept as they are.
                // Attachment notes throw. Any other type leaves notes empty, so no notes file is
                // written for this source.
                string notes = "";

                if (((QuickOutline.INoteSource<QuickOutline.OutlineSource>)source).HasNotes() && source.Notes != "")
                {
                    if (source.NoteType == QuickChatNoteType.Html || source.NoteType == QuickChatNoteType.Rtf)
                        notes = Ixlerio.Text.NoteConverter.ConvertNotes(source.Notes, source.NoteType == QuickChatNoteType.Html, true, false);
                    else if (source.NoteType == QuickChatNoteType.Markdown)
                        notes = source.Notes;
                    else if (source.NoteType == QuickChatNoteType.Attachment)
                        throw new Exception(DecodeString("6\u0001\u0015\u0012ìýõïê\u0085ÂÜÎ¤»ï·¯\u0081Ë\u009C\u0096u(|cmTD@M%#", "Îó-vAw-ð"));
                }

                if (notes.Length > 0)
                {
                    // Both replacements splice saveLocation between decoded prefix and suffix
                    // strings.
                    notes = notes.Replace(DecodeString("0\\Uæèäö±ÈÈ\u009EÓ¬©¨³®Ë", "S]ìÏa\u001FÁê\u0081Áû"), DecodeString("%W", "\u0010\u000FèpZy") + saveLocation + DecodeString("Ì", ""));
                    notes = notes.Replace(DecodeString("½Ï\u00A0\u009A\u0088ax=", "»½úlmðjO¤ÓD"), DecodeString("É³", "\u0088ÈøJÑF") + saveLocation + DecodeString("*", ""));

                    string path = Path.Combine(baseDirectory, QuickChatPaths.Files.GetNoteFilename(QuickChatNoteType.Markdown));

                    // An existing read-only notes file would make WriteAllText throw, so its flag
                    // is cleared first. The UTF8Encoding used below writes no byte order mark.
                    if (File.Exists(path))
                    {
                        FileInfo fi = new(path);
                        fi.IsReadOnly = false;
                    }

                    File.WriteAllText(path, notes, new UTF8Encoding());
                }
            });

            //If the user cancelled this operation using the cancellation token, remove all the new files
            //in the output directory and send back a response letting them know.
            if (ct.IsCancellationRequested)
            {
                // Removes outputDirectory recursively, along with everything in it.
                Directory.Delete(outputDirectory, true);
                return ExportDataResponse.FromFailure(Localizer.GetText(DecodeString("ú¾½»©\u0096\u00AD\u0099\u0096\u0092ij:XCGSRR))7", ""), 0, false));
            }
            

            //All done
            return ExportDataResponse.FromSuccess(null);
        }
        catch (Exception ex)
        {
            // The log holds the full exception text. The returned message is a localized text,
            // then a decoded separator, then ex.Message.
            _logger.LogCritical(LogMessage.Create(DecodeString("&\u0018\u0003\u0017\r¦éáéËÇ×\u0097Û½¼¼¨\u0095ÒÏ", "îÅý°ðq\n\u008CÚn") + $"{ex}"));

            return ExportDataResponse.FromFailure(Localizer.GetText(DecodeString("ËíìÌØÅüÖ§¡»¼Ì¬\u0082\u0085\u0091tIaiKGWrF5#!.", "ËD®Ï<r\u008D"), 0, false) + DecodeString("¡", "óp\u0019.þ\u0081") + ex.Message);
        }


        #endregion
    }

    /// <summary>
    /// The first four key characters are summed into a seed, and character i is XORed with (seed +
    /// 7 × i) mod 255. With a seed of 300, character 2 uses (300 + 14) mod 255 = 59. Applying the
    /// same key again restores the input.
    /// </summary>
    private static string DecodeString(string text, string key)
    {
        char value = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
            chars[i] = (char)(chars[i] ^ ((value + i * 7) % 255));
        return new string(chars);
    }

}
