/*
 * Three exporters turn a brain's thoughts into files on disk: one writes a folder tree with a note
 * file per thought, one unpacks a brain archive into a folder, and one writes a single document
 * file. Each exporter takes the same Export arguments and returns an ExportResult. Between stages
 * they update the shared ExportProgress object and push it through BrainApp.ProgressReporter. The
 * folder and document exporters check the cancellation token between stages and turn caught
 * exceptions into Failure results. Each class carries its own private Decode, which produces its
 * fixed strings at run time.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Text;
using System.IO;
using Ixlerio.Markup;
using WelreLio.Brains;
using WelreLio.Data;
using WelreLio.Sys;
using WelreLio.Sys.Logging;

namespace WelreLio.TkUI.Export
{
    /// <summary>
    /// Immutable outcome of one export; the private constructor means instances come only from
    /// Success or Failure, and every success path in these exporters passes a null Message.
    /// </summary>
    public sealed class ExportResult
    {
        public bool Succeeded { get; }
        
        public string Message { get; }
        
        private ExportResult(bool succeeded, string message)
        {
            Succeeded = succeeded;
            Message = message;
        }
        
        public static ExportResult 
            Success(string message)
        {
            return new ExportResult(true, message);
        }
        
        public static ExportResult 
            Failure(string message)
        {
            return new ExportResult(false, message);
        }
    }
    
    /// <summary>
    /// Writes the collected thought tree into the directory given as path, one folder per thought,
    /// and honours a non-empty selection when selectionOnly is set.
    /// </summary>
    public class FolderExporter : IBrainDataExporter
    {
        /// <summary>
        /// Shared by all Export calls; gets warnings for failed attachment copies and errors for
        /// any exception caught in Export.
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetLogger(
            Decode("ÁôÆèÃÙÖ¨ã\u0090¾\u0091\u0082\u0084\u0098\u008E(HlkM[DRL6b\u00155\r\u000C\n\u0004?öêû÷äÆÚÔù»º¾ª«\u0083\u009F", ",Ñ&q\u009B_ù\u009E#\u0088\n%¨"));

        public string Name => 
            Decode("HlkM[DRLk\n<6\u0005\r\u001D\u0005", "");
        
        public bool WritesSingleFile => false;
        
        public bool ExportsWholeBrain => false;
        
        public string FileExtension => null;
        
        /// <summary>
        /// Runs in fixed stages: pick ids, fetch thoughts, Collect, then WriteToFolder with two
        /// callbacks. It checks cancellation after each stage. Reported progress starts at 2 and
        /// rises to 4 here; WriteToFolder receives the same progress object afterwards.
        /// </summary>
        public ExportResult 
            Export(
                Brain brain, 
                Guid brainId, 
                string path, 
                bool selectionOnly, 
                CancellationToken cancellationToken, 
                ExportProgress progress)
        {
            try
            {
                List<Guid> selectedIds;
                // A selection counts only when selectionOnly is true and at least one id is
                // selected; in every other case GetThoughts receives null.
                if (selectionOnly && brain.Selection.SelectedThoughtIds.Count > 0)
                {
                    selectedIds = new List<Guid>(brain.Selection.SelectedThoughtIds);
                }
                else
                {
                    selectedIds = null;
                }
                
                // State, FinalState and Message are all set before the first Report so that
                // listeners see a consistent running state.
                progress.State = ProgressState.Running;
                progress.Percent = 2;
                progress.FinalState = ProgressState.Finished;
                progress.Message = Localizer
                    .GetText(Decode(
                            "\u00035$4\u0010\u001D4\u001E\u001Féãô´ñÚÊÆÜ¶¢¼¾", "&|p3\u009F"), 0, false);
                BrainApp.ProgressReporter.Report(progress);
                BrainTypes.ThoughtLookup.ThoughtSet 
                    thoughts = brain.GetThoughts(selectedIds, false).Item;
                
                // Cancelling here returns before anything is written, so no cleanup is needed.
                if (cancellationToken.IsCancellationRequested)
                {
                    return ExportResult.Failure(
                        Localizer.GetText(Decode(
                                "Gq`xlQhZ[-'(x\u001E\u0005\u0005\u0011\u001Cìëëñ", "x£¹,\t\u000F-\u0098"), 0, false));
                }
                
                progress.Percent = 4;
                progress.Message = Localizer
                    .GetText(Decode(
                            "ýÇ¶¢¦¯¦\u0080\u0091\u009B\u0091a#WzNJE[_1%==)\u0001\n\u0004\u001Cöèúà", "õÆ¢YÍåKlµ\u009A"), 0, false);
                BrainApp.ProgressReporter.Report(progress);
                // Collect has to run before WriteToFolder because WriteToFolder works on what
                // Collect gathered.
                ThoughtTreeExporter exporter = 
                    new ThoughtTreeExporter(
                        brain, 
                        thoughts);
                
                exporter.Collect();
                // Still nothing is on disk at this point, so a cancel here also just returns
                // Failure.
                if (cancellationToken.IsCancellationRequested)
                {
                    return ExportResult.Failure(
                        Localizer.GetText(Decode(
                                "RfUCAN\u0005!.:2\u0003E1\u0018îäëùðÆÎ", "°Bf½"), 0, false));
                }

                // The first callback copies one attachment from source to target. The second
                // writes one thought's note into its folder, given the thought, its folder and its
                // attachment folder.
                exporter.WriteToFolder(
                    path, 
                    progress, 
                    BrainApp.ProgressReporter, 
                    cancellationToken, 
                    (string sourcePath, string targetPath) => 
                {
                    // A failed copy is only logged as a warning and swallowed, so one bad
                    // attachment does not stop the rest of the export.
                    try
                    {
                        BrainApp.AttachmentCopier.Copy(sourcePath, targetPath);
                    }
                    catch (Exception ex)
                    {
                        Logger.Warning(
                            LogMessage.Format(
                                Decode("", "ã,%2\u0005÷\u0015³P") 
                                + sourcePath 
                                + Decode(" )dx>\u0007", "¶µ\u0018}û") 
                                + targetPath 
                                + Decode("", "") 
                                + ex.Message, System.Array.Empty<object>()), 
                            80);
                    }
                }, 
                    (Entities.Thought thought, 
                        string folder, 
                        string attachmentFolder) =>
                    {
                        // noteText stays empty when the thought has no notes, its notes are empty,
                        // or its note type is not handled below; in those cases no note file is
                        // written.
                        string noteText = "";
                        if (thought.HasNotes() && thought.Notes != "")
                        {
                            // Rich and markdown notes both go through ToMarkdown. The second
                            // argument is true only for rich, which tells the converter which
                            // source format it is reading.
                            if (thought.NoteType == BrainTypes.NoteType.rich 
                                || thought.NoteType == BrainTypes.NoteType.markdown)
                            {
                                noteText = NoteConverter
                                        .ToMarkdown(thought.Notes, 
                                            thought.NoteType == BrainTypes.NoteType.rich, 
                                            true, 
                                            false);
                            }
                            else if (thought.NoteType == BrainTypes.NoteType.markbrain)
                            {
                                // Notes already of the markbrain type are written unchanged.
                                noteText = thought.Notes;
                            }
                            else if (thought.NoteType == BrainTypes.NoteType.svg)
                            {
                                // Svg notes throw instead of being written; an exception that
                                // reaches the outer catch makes Export log it and return Failure.
                                throw new Exception(Decode("DwC@^C[=8s4\u000E\u001C\n\u0005]åù÷¹ÎÈÚ\u0095Ï¶º¡·\u00AD\u0092\u0088\u0090", "JM \\\u0006"));
                            }
                        }
                        
                        if (noteText.Length > 0)
                        {
                            // Rewrites references in the note text so that they point into
                            // attachmentFolder, the attachment folder passed in for this thought;
                            // a second Replace follows with another search string.
                            noteText = 
                                noteText
                                .Replace(
                                    Decode(";EZ\u001Fãýñ¸óÁ\u0081Ú×\u00A0¯ª¥ò", "¨¸7Í\u001BR"), 
                                    Decode(
                                        "\u009Cà", 
                                        "õNW&\u0081") 
                                    + attachmentFolder 
                                    + Decode("I", "U4K\u0091RûÚ×Ä\u0081"));
                            noteText = 
                                noteText
                                .Replace(
                                    Decode("", "RÅYX¡rÀp"), 
                                    Decode("x\u0004", "") + attachmentFolder + Decode("Y", "cgBi<9Ø(a,g¦"));
                            // The file name always comes from the markbrain note type, whatever
                            // the source type was, because the text written is in converted form.
                            string notePath = 
                                Path.Combine(folder, 
                                    NoteStorage.FileNames
                                            .ForNoteType(BrainTypes.NoteType.markbrain));
                            
                            // Clears the read-only flag on an existing note file; otherwise
                            // WriteAllText would fail to overwrite it.
                            if (System.IO.File.Exists(notePath))
                            {
                                System.IO.FileInfo noteFile = new System.IO.FileInfo(notePath);
                                noteFile.IsReadOnly = false;
                            }
                            
                            // The parameterless UTF8Encoding emits no byte order mark.
                            File.WriteAllText(notePath, noteText, new UTF8Encoding());
                        }
                    }
                    );
                    
                // A cancel after writing deletes the whole target directory recursively, including
                // anything that was there before the export.
                if (cancellationToken.IsCancellationRequested)
                {
                    Directory.Delete(path, true);
                    return ExportResult.Failure(
                        Localizer.GetText(
                            Decode(
                                "Z^][I6\r962\n\u000B]9àæìóñÈÎÖ", "\u001CKiNH[t"), 0, false));
                }
                
                return ExportResult.Success(null);
            }
            catch (Exception ex)
            {
                // Any exception from the stages above ends here. The full exception goes to the
                // log, and the returned Failure message is the localized text followed by
                // ex.Message.
                Logger.Error(LogMessage.Format(Decode("", "\r\u001D_I¦º.\u0018") + ex, System.Array.Empty<object>()), 118);
                return ExportResult.Failure(
                    Localizer.GetText(Decode(
                        "'\u0011\0\u0018\u000CñÈúûÍÇÈ\u0098ø¶¹½«¤\u0092\u009C\u009C\u0092cNjiOUZ", "7\u0008Aáçc8²\u0092"), 0, false)
                        + Decode("\u001F", "ÏPzz")
                        + ex.Message);
            }
        }
        
        /// <summary>
        /// Each character of text is XORed with a mask taken from the first four characters of key,
        /// so key needs at least four characters. For example, key characters summing to 300 give a
        /// mask of 300 % 255 = 45 at index 0 and 307 % 255 = 52 at index 1.
        /// </summary>
        private static string Decode(
            string text, 
            string key)
        {
            // The sum is cast to char, so a sum above 0xFFFF wraps to its low 16 bits.
            char seed = (char)(key[0x0]
                                                 + key[0x1]
                                                 + key[0x2]
                                                 + key[0x3]);
            
            char[] chars = text.ToCharArray();
            for(int i = 0x0; i < chars.Length; i++)
            {
                 // % binds tighter than ^, so the mask is (seed + 7i) % 255, always between 0 and
                 // 254, and it changes with each position.
                 chars[i] = 
                         (char)(chars[i] 
                                ^ (seed + i * 0x7) % 0xff);
            }

            return new string(chars);
        }
    }

    /// <summary>
    /// Produces the whole brain by exporting an archive and then unpacking it into the target
    /// folder. It has no catch, so exceptions from the archive service, extraction or deletion
    /// reach the caller instead of becoming a Failure result.
    /// </summary>
    public class ArchiveExporter : IBrainDataExporter
    {
        public string Name => 
            Decode(
                "uON*>'?\u0013F%\u0005\u0012êÍûõÅÔ", "ß|\u0088K©¦^ÍzÞ");
        
        public bool WritesSingleFile => false;
        
        public bool ExportsWholeBrain => true;
        
        /// <summary>
        /// Same character transform as FolderExporter.Decode, repeated here as a private copy.
        /// </summary>
        private static string Decode(
            string text, string key)
        {
            char seed = 
                (char)(key[0x0] 
                     + key[0x1] 
                     + key[0x2] 
                     + key[0x3]);
            char[] chars = text.ToCharArray();
            for(int i = 0x0; i < chars.Length; i++)
            {
                chars[i] = (char) (chars[i] ^ 
                       (seed + i * 0x7) % 0xff);
            }
            return new string(chars);
        }

        public string FileExtension => null;
        
        public ExportResult
            Export(
                Brain brain, 
                Guid brainId, 
                string path, 
                bool selectionOnly, 
                CancellationToken cancellationToken, 
                ExportProgress progress)
        {
            // Creates the target folder if it is missing and does nothing if it already exists, so
            // the archive has somewhere to be written.
            System.IO.Directory.CreateDirectory(path);
            // The temporary archive sits inside the target folder, named from brainId plus a fixed
            // suffix.
            string archivePath = System.IO.Path
                .Combine(path, 
                    brainId.ToString()
                    + Decode(
                        "ÞÚÙßÅÊ\u0081¥²¶\u008E\u008FÁ»\u0092se}}gACSN", ""));
            
            // The service finds the brain by brain.Header.Id; brainId is used only for the
            // temporary file name. The same progress object is passed in for the service to
            // update.
            BrainApp.Services.Get<BrainArchiveService>()
                .ExportBrain(
                    brain.Header.Id, 
                    archivePath, 
                    true, 
                    progress);

            progress.Message = Localizer
                .GetText(Decode(
                    "ÞÚÙßÅÊ\u0081¥²¶\u008E\u008FÁ»\u0092se}}gACSN", ""), 0, false);
            BrainApp.ProgressReporter.Report(progress);
            // Unpacks into the same folder and then deletes the archive, so only the extracted
            // contents remain.
            ZipUtil
                .Extract(archivePath, path, false);
            File.Delete(archivePath);
            progress.Message = Localizer
                .GetText(
                Decode("FrawmRi]Z.&7y\u001B\u001D\u001C\u001C\u0008õËàûíÈÎÆÜ", "ecGò\u0095úÜ\u0006"), 0, false);
            BrainApp.ProgressReporter.Report(progress);
            return ExportResult.Success(null);
        }
    }
    
    /// <summary>
    /// Writes the collected thoughts as one document; here path is the output file itself, not a
    /// folder.
    /// </summary>
    public class DocumentExporter : IBrainDataExporter
    {
        private static readonly ILogger Logger = LogManager.GetLogger(
            Decode("\u000E\t\r-\u0004\u001Cíå¼ÝÅÔÅÁÓ³ä\u0094\u00A0¯\u0089\u009F\u0080\u009Eqy?Lz^Y{N6%99;'\u001E\u0012\u0013ïÌîâüáÓÂÖ²³«§", ";Ô2\u0018y)Ù"));

        public string Name =>
            Decode("", "<³&Ùë*:ùM\u008C");
        
        public bool WritesSingleFile => true;

        public bool ExportsWholeBrain => false;

        public string FileExtension =>
            Decode("ýèã", "q1®8c°¸þ\u0081");

        public ExportResult
            Export(
                Brain brain, 
                Guid brainId, 
                string path, 
                bool selectionOnly, 
                CancellationToken cancellationToken, 
                ExportProgress progress)
        {
            // Follows the FolderExporter stages but reports 20, 50 and then 80 percent. It checks
            // cancellation only before anything is written, so a cancelled export leaves no file
            // behind.
            try
            {
                List<Guid> selectedIds;
                // Same selection rule as FolderExporter: a selection counts only when
                // selectionOnly is true and something is selected.
                if (selectionOnly && brain.Selection.SelectedThoughtIds.Count > 0)
                {
                    selectedIds = new List<Guid>(brain.Selection.SelectedThoughtIds);
                }
                else
                {
                    selectedIds = null;
                }
                
                progress.State = ProgressState.Running;
                progress.Percent = 20;
                progress.FinalState = ProgressState.Finished;
                progress.Message = Localizer.GetText(
                        Decode("z>=;)\u0016-\u0019\u0016\u0012êë½ÊÓÍß×Ï\u00AD¥µ", "ÞÎ\u000F\u0082"), 0, false);
                BrainApp.ProgressReporter.Report(progress);
                BrainTypes.ThoughtLookup.ThoughtSet 
                    thoughts = brain.GetThoughts(selectedIds, false).Item;
                progress.Percent = 50;
                progress.Message = Localizer.GetText(
                        Decode("\u00062!7-\u0012)\u001D\u001Aîæ÷¹ÝÄÀÐÏ\u00AD©»¿³\u0083£\u009B\u009Csi}uu]", "a5\u0008¤="), 0, false);
                BrainApp.ProgressReporter.Report(progress);
                if(cancellationToken.IsCancellationRequested) 
                {
                    return ExportResult.Failure(
                      Localizer.GetText(
                                Decode(
                                    "ÓåÔÄÀÍ\u0084®¯¹³\u0084Ä²\u0099ndkypFN", "´\u008C\u001A;ô§Q%"), 0, false));
                }

                ThoughtTreeExporter 
                    exporter = 
                        new ThoughtTreeExporter(
                                    brain,
                                    thoughts);
                // Collect fills the exporter before BuildDocument reads from it.
                exporter.Collect();

                progress.Percent = 80;
                progress.Message
                     = Localizer.GetText(
                            Decode("", "\u0012Ùâ\u00999§\t"), 0, false);
                BrainApp.ProgressReporter.Report(progress);
                if(cancellationToken.IsCancellationRequested) 
                {
                    return ExportResult.Failure(
                          Localizer.GetText(
                              Decode(
                              "ü¸·¡§¨§\u0083\u0090\u0094o` V}MITTS#)", "@¶ËöØ0Q§\u0083"), 0, false));
                }

                // The whole document is built in memory first and then written in a single call,
                // without a byte order mark; an existing file at path is overwritten.
                System.IO.File.WriteAllText(
                    path, exporter.BuildDocument(true), new UTF8Encoding());
                
                return ExportResult.Success(null);
            }
            catch (Exception ex)
            {
                // Logs the full exception and returns Failure with the localized text followed by
                // ex.Message.
                Logger.Error(LogMessage.Format(Decode("", "") + ex, System.Array.Empty<object>()), 81);
                return ExportResult.Failure(
                    Localizer.GetText(Decode(
                        "RfUCAN\u0005!.:2\u0003E7\u000BòèüÑéÑÃßßú¾½»©\u0096", "±´ÛÔ{µc"), 0, false)
                        + Decode("Á", "îµ\u000B\u001C*R]õjÙ_")
                        + ex.Message);
            }
        }
        /// <summary>
        /// Same character transform as the other Decode copies: XOR with (seed + 7i) % 255, where
        /// seed is the sum of the first four key characters.
        /// </summary>
        private static string Decode(
            string text, 
            string key)
        {
            char seed = (char)( key[0x0] + 
                    key[0x1] 
                                                  + key[0x2] 
                                                  + key[0x3]);
            
            char[] chars = text.ToCharArray();
            for (int i = 0x0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^
                        (seed + i * 0x7) % 0xff);
            }
            return new string(chars);
        }
    }
}
