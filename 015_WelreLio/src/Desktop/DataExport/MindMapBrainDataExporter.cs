/*
 * Three exporters share one contract: each reports a name, whether it writes a single file and
 * whether it always covers the whole brain, then runs Export with a target path, a cancellation
 * token and a progress object that it updates and reports through DesktopServices.Progress. The
 * Markdown and mind-map exporters take a graph snapshot, limited to the selected thoughts when
 * asked, and turn it into an ExportTreeBuilder tree. The folder exporter instead asks
 * BrainArchiveExporter for an archive and unzips it. Each class carries its own copy of the same
 * private string helper for its labels, messages and logger names.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using WelreLio.Sys;
using WelreLio.Sys.Logging;
using WelreLio.Client;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Core.Entities;
using WelreLio.Core.Notes;

namespace WelreLio.Desktop.DataExport
{
    /// <summary>
    /// Writes the tree as a folder structure instead of a single file, so FileExtension is null and
    /// ExportsToFile is false.
    /// </summary>
    public class MarkdownFolderExporter : IBrainDataExporter
    {
        public string Name
        {
            get
            {
                return DecodeString("ãÕÄÔ°½µ¥ð£\u0083\u009F\u009Eg{c", "");
            }
        }

        public bool ExportsToFile
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Derives a seed by adding the first four key characters, so the key needs at least four
        /// characters. Each character is then XORed with (seed + i * 7) % 255, because % binds
        /// tighter than ^. For example, a seed of 100 at index 2 gives (100 + 14) % 255 = 114. The
        /// mask is always below 255, so only the low eight bits of a character can change.
        /// </summary>
        private static string DecodeString(string encoded, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        public bool ExportsWholeBrain
        {
            get
            {
                return false;
            }
        }

        public string FileExtension
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Walks snapshot, tree build, then folder write, checking cancellation between stages. Any
        /// exception is turned into a failed ExportResult rather than thrown to the caller.
        /// </summary>
        public ExportResult Export(Brain brain, Guid brainId, string targetPath, bool selectedOnly, CancellationToken cancellationToken, ProgressInfo progress)
        {

            try
            {
                List<Guid> selection;
                // A null selection means the whole graph is used. This is the case both when
                // selectedOnly is false and when nothing is selected, so an empty selection never
                // produces an empty export.
                if (selectedOnly && brain.Selection.SelectedThoughtIds.Count != 0)
                {
                    selection = new List<Guid>(brain.Selection.SelectedThoughtIds);
                }
                else
                {
                    selection = null;
                }
                // Marks the overall task active at 2 percent while the detail bar waits. The
                // percent moves only to 4 before the folder writer takes over the progress object.
                progress.State = ProgressState.Active;
                progress.Percent = 2;
                progress.DetailState = ProgressState.Waiting;
                progress.Message = Strings.Get(DecodeString("ÚÞÝÛÉ¶\u008D¹¶²\u008A\u008BÝªpl`vlLBT", ""), 0, false);
                DesktopServices.Progress.Report(progress);
                // Only the Item of the returned result is used. The second argument is passed as
                // false here and in the mind-map exporter.
                ThoughtGraph.Snapshot snapshot = brain.GetThoughtGraph(selection, false).Item;
                if (cancellationToken.IsCancellationRequested)
                {
                    return ExportResult.Failure(Strings.Get(DecodeString("VbQG]By-*>6\u0007I-\u0014\u0012àïýôúÂ", "¹7\u001A\u0008y§¬1\u0003ÄËÞð>"), 0, false));
                }
                progress.Percent = 4;
                progress.Message = Strings.Get(DecodeString("òÆµ£¡®¥\u0081\u008E\u009A\u0092b\"P{MKZZ\\0\"<>(\u000E\u000B\u0007\u001Dñéùá", "î½¼N\u0019&5íoäI"), 0, false);
                DesktopServices.Progress.Report(progress);
                ExportTreeBuilder builder = new ExportTreeBuilder(brain, snapshot);
                builder.Build();
                if (cancellationToken.IsCancellationRequested)
                {
                    return ExportResult.Failure(Strings.Get(DecodeString("\u0095¯®\u008A\u009E\u0087¾kh|xy\u000BoRT\"-#:8\0", " rçVQ\u0080 "), 0, false));
                }
                // The builder calls back into the two delegates below: one to copy attachment
                // files and one to write each thought's notes into its folder.
                builder.WriteToFolder(targetPath, progress, DesktopServices.Progress, cancellationToken, new Action<string, string>(delegate(string sourcePath, string destinationPath)
                {
                    try
                    {
                        // A failed copy is only logged as a warning with the source and
                        // destination paths, so one missing attachment does not stop the export.
                        DesktopServices.Attachments.CopyFile(sourcePath, destinationPath);
                    }
                    catch (Exception ex)
                    {
                        Log.Warning(LogMessage.Format(DecodeString("É÷ôÈÎÖ\u0099´¨î¶®\u0086\u008B\u0085\u009Dd'b|rH\nPL\u001Fd", "èÍ6¢\u0081w©") + sourcePath + DecodeString("âçººüÁ", "") + destinationPath + DecodeString("", ">\u0001Õ±U\u0090²") + ex.Message, Array.Empty<object>()), 90);
                    }
                    return;
                }), new Action<Thought, string, string>(delegate(Thought thought, string folderPath, string resourcePrefix)
                {
                    string markdown = "";
                    // Invalid thoughts and thoughts whose Notes is empty skip conversion and keep
                    // an empty string. Nothing is then written for them.
                    if (((Entity<Thought>)thought).IsValid() && thought.Notes != "")
                    {
                        if (thought.NoteType == NoteType.Html || thought.NoteType == NoteType.Xaml)
                        {
                            // HTML and XAML share one converter, and the second argument tells it
                            // which of the two formats the text is in. Note types not listed here
                            // also leave the text empty.
                            markdown = Ixlerio.Converters.NoteConverter.ToMarkdown(thought.Notes, thought.NoteType == NoteType.Html, true, false);
                        }
                        else if (thought.NoteType == NoteType.Markdown)
                        {
                            markdown = thought.Notes;
                        }
                        else if (thought.NoteType == NoteType.Rtf)
                        {
                            // RTF notes are not converted here; the thought raises an exception
                            // instead.
                            throw new Exception(DecodeString("", "¦\u000E;Z«2\\\u007F"));
                        }
                    }
                    if (markdown.Length > 0)
                    {
                        // Rewrites two reference patterns so that the Markdown points at resources
                        // under resourcePrefix for this thought's folder.
                        markdown = markdown.Replace(DecodeString("", ")ß\u0016h~3"), DecodeString("«Õ", "$Ð\u000Fò¥\u0007ÈU\u00AD") + resourcePrefix + DecodeString("¦", ""));
                        markdown = markdown.Replace(DecodeString("M?PJXVIn", "ÇPÍ*«gBr.\u0007"), DecodeString("¸Ä", "G½Þ\u0002*¤ÌX") + resourcePrefix + DecodeString("\u0080", "\u001CÉ\u0081H\u000Bí"));
                        // The file name comes from NoteFiles for the Markdown type, so every
                        // thought folder uses the same notes file name.
                        string notesPath = Path.Combine(folderPath, NoteFiles.GetFileName(NoteType.Markdown));
                        // Clears the read-only flag on an existing file first, since
                        // File.WriteAllText cannot overwrite a read-only file.
                        if (File.Exists(notesPath))
                        {
                            FileInfo notesFile = new FileInfo(notesPath);
                            notesFile.IsReadOnly = false;
                        }
                        // The parameterless UTF8Encoding writes UTF-8 without a byte order mark.
                        File.WriteAllText(notesPath, markdown, new UTF8Encoding());
                    }
                    return;
                }));
                if (cancellationToken.IsCancellationRequested)
                {
                    // Cancellation during the write removes the whole target folder recursively,
                    // so a partial export is not left behind.
                    Directory.Delete(targetPath, true);
                    return ExportResult.Failure(Strings.Get(DecodeString("", ""), 0, false));
                }
                return ExportResult.Success(null);
            }
            catch (Exception ex)
            {
                // Logs the full exception text with ToString formatting. The user-facing failure
                // message gets only ex.Message appended.
                Log.Error(LogMessage.Format(DecodeString("åÕÜÚÎã®¤ª¶\u0088\u008AÔ\u009E{z~jk\u001C\r", "") + string.Format("{0}", ex), Array.Empty<object>()), 128);
                return ExportResult.Failure(Strings.Get(DecodeString("", "Ô1R÷·ãT"), 0, false) + DecodeString("\u009D", "\u0011:Ï|â]\u0007\u00A0Á") + ex.Message);
            }
        }

        private static readonly ILogger Log = LogManager.GetLogger(DecodeString("", ""));
    }
    /// <summary>
    /// Exports the entire brain as an unpacked folder. ExportsWholeBrain is true, and selectedOnly
    /// and the cancellation token are ignored.
    /// </summary>
    public class BrainFolderExporter : IBrainDataExporter
    {
        public string Name
        {
            get
            {
                return DecodeString("T`oI_@^0g\u001A$1\u000B*\u001A\u0016äû", "~gÛO{Ì");
            }
        }

        public bool ExportsToFile
        {
            get
            {
                return false;
            }
        }

        public bool ExportsWholeBrain
        {
            get
            {
                return true;
            }
        }

        public string FileExtension
        {
            get
            {
                return null;
            }
        }

        
        private static string DecodeString(string encoded, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Has no try/catch, so archive or extraction errors reach the caller as exceptions rather
        /// than as a failed ExportResult.
        /// </summary>
        public ExportResult Export(Brain brain, Guid brainId, string targetPath, bool selectedOnly, CancellationToken cancellationToken, ProgressInfo progress)
        {
            // The archive is written inside targetPath, so the folder must exist before
            // ExportBrain runs.
            Directory.CreateDirectory(targetPath);
            string folder = targetPath;
            string archivePath;
            Guid id = brainId;
            // The archive file name is the brainId Guid plus a fixed suffix. The archive itself is
            // exported using brain.Header.Id.
            archivePath = Path.Combine(folder, id.ToString() + DecodeString("", "A¿L\u0086u[ìçV"));
            DesktopServices.Services.Get<BrainArchiveExporter>().ExportBrain(brain.Header.Id, archivePath, true, progress);
            progress.Message = Strings.Get(DecodeString("", ""), 0, false);
            DesktopServices.Progress.Report(progress);
            // Unpacks the archive into the same folder that holds it.
            ZipUtility.ExtractToDirectory(archivePath, targetPath, false);
            progress.Message = Strings.Get(DecodeString("", ""), 0, false);
            DesktopServices.Progress.Report(progress);
            return ExportResult.Success(null);
        }
    }
    /// <summary>
    /// Serializes the export tree into one text file at targetPath, using its own FileExtension.
    /// </summary>
    public class MindMapFileExporter : IBrainDataExporter
    {
        public string Name
        {
            get
            {
                return DecodeString("", "\u009DÚ\u0087Ð{");
            }
        }

        public bool ExportsToFile
        {
            get
            {
                return true;
            }
        }

        public bool ExportsWholeBrain
        {
            get
            {
                return false;
            }
        }

        public string FileExtension
        {
            get
            {
                return DecodeString("Ë¾¹", ":½\\kuÆoÉ");
            }
        }

        /// <summary>
        /// Reports progress at fixed steps of 20, 50 and 80 percent around snapshot, build and
        /// write. Cancellation is checked after the snapshot and after the build, but not during
        /// the final write.
        /// </summary>
        public ExportResult Export(Brain brain, Guid brainId, string targetPath, bool selectedOnly, CancellationToken cancellationToken, ProgressInfo progress)
        {
            try
            {
                List<Guid> selection;
                // As in the Markdown exporter, a null selection exports the whole graph whenever
                // selectedOnly is false or nothing is selected.
                if (selectedOnly && brain.Selection.SelectedThoughtIds.Count != 0)
                {
                    selection = new List<Guid>(brain.Selection.SelectedThoughtIds);
                }
                else
                {
                    selection = null;
                }
                progress.State = ProgressState.Active;
                progress.Percent = 20;
                progress.DetailState = ProgressState.Waiting;
                progress.Message = Strings.Get(DecodeString("ìÈÇÑ·¸\u0097³\u0080\u0084\u0080\u0091ÓU~vj@ZFXZ", "õÉ×\u0012j/\"B\u0089¿_Ìyb\u0011"), 0, false);
                DesktopServices.Progress.Report(progress);
                ThoughtGraph.Snapshot snapshot = brain.GetThoughtGraph(selection, false).Item;
                progress.Percent = 50;
                progress.Message = Strings.Get(DecodeString("", ""), 0, false);
                DesktopServices.Progress.Report(progress);
                if (cancellationToken.IsCancellationRequested)
                {
                    return ExportResult.Failure(Strings.Get(DecodeString("û½¼¼¨\u0095¬\u0086\u0097\u0091jk=Y@FLSQ(.6", "ëùes\u009D\u0089It¯Qï\tbb"), 0, false));
                }
                ExportTreeBuilder builder = new ExportTreeBuilder(brain, snapshot);
                builder.Build();
                progress.Percent = 80;
                progress.Message = Strings.Get(DecodeString("OihpTYpR#%?0p6\r\u0005\u0013ïï", "¢\u001A\u00185ü¸"), 0, false);
                DesktopServices.Progress.Report(progress);
                if (cancellationToken.IsCancellationRequested)
                {
                    return ExportResult.Failure(Strings.Get(DecodeString("", "G\u0085ý\u0015"), 0, false));
                }
                // Writes the whole text in one call, overwriting any existing file, as UTF-8
                // without a byte order mark. The argument to ToText is passed as true.
                File.WriteAllText(targetPath, builder.ToText(true), new UTF8Encoding());
                return ExportResult.Success(null);
            }
            catch (Exception ex)
            {
                // Failures are logged with the full exception and returned as a failed
                // ExportResult whose message ends with ex.Message.
                Logger.Error(LogMessage.Format(DecodeString("", "+|ÝHñýÇ\u001E") + string.Format("{0}", ex), Array.Empty<object>()), 81);
                return ExportResult.Failure(Strings.Get(DecodeString("\u0095¯®\u008A\u009E\u0087¾kh|xy\u000BiAH.:\u000B#/\r\u0005\u0015<ø÷áçè", ""), 0, false) + DecodeString("¬", " ¸R{\u0082l\u0099W") + ex.Message);
            }
        }

        private static string DecodeString(string encoded, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// The logger is created once per class when the type is initialized, through the same
        /// helper as the other strings.
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetLogger(DecodeString("¨lnPkAN@\u001Bx&9:,0\u0016C1\u0003òæâãû×ß\u009Dî¤°»\u0099¨\u0090\u0087\u009B\u0097dJ}wtJoSM!\u00026%3\u0011\u001E\u0014\n", ""));
    }
}
