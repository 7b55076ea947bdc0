/*
 * Lets the user pick an import format, choose a file or folder, analyze it on a background task
 * and then import the analyzed entries, either into a separate brain or into the current brain.
 * Control moves through the stage field: the constructor starts at SelectFormat, Analyze sets
 * Analyzing and then ReadyToImport or NothingToImport, and UpdateView turns each stage into widget
 * visibility. Analyze produces the shared analysis, importId and statusNotice that
 * OnImportClicked, RunImport and ImportAsThought later consume, so an import depends on a finished
 * analysis. Background tasks report through UpdateStatus and go back to the UI thread for widget
 * changes. Closing the dialog cancels both tokens and closes the status notice.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Ixlerio;
using Ixlerio.Views;
using Xwt;
using WelreLio.AppModel;
using WelreLio.Common;
using WelreLio.Common.Model;
using WelreLio.Common.Results;
using WelreLio.Common.DataExchange.Import;
using WelreLio.Desktop.Controls;
using WelreLio.Diagnostics;
using WelreLio.Diagnostics.Logging;
using File = System.IO.File;

namespace WelreLio.Desktop
{
    /// <summary>
    /// Modal import dialog. BuildLayout must run before UpdateView or any handler, because every
    /// widget field is created there.
    /// </summary>
    public class ImportDialog : DialogWindow
    {
        /// <summary>
        /// The current step. UpdateView maps each value to which buttons, panels and list are
        /// visible or usable.
        /// </summary>
        enum StepStage { SelectFormat, Analyzing, ReadyToImport, Importing, NothingToImport }

        /// <summary>
        /// Result of the latest analysis. It is written on a background task in Analyze and read by
        /// RunImport for BrainId, Entries and SourceDetails. While it is null, Analyze settles on
        /// NothingToImport.
        /// </summary>
        ImportAnalysis analysis;
        /// <summary>
        /// The row order of formatsBox matches this list, because BuildLayout adds one row per
        /// entry in the same order, so SelectedRow indexes straight into it.
        /// </summary>
        readonly List<ImportFormat> importFormats;
        ImportFormat selectedFormat;
        /// <summary>
        /// Set by the radio group handler. Analyze, OnImportClicked and RunImport all read it to
        /// choose between the current brain and a separate one.
        /// </summary>
        bool importIntoCurrentBrain;
        /// <summary>
        /// Progress notice for the running analysis or import. UpdateStatus does nothing while it
        /// is null, and CloseStatus posts it as closed and clears it.
        /// </summary>
        StatusNotice statusNotice;
        ImportService importService;
        string formatDescriptions;
        IBrainSession session;
        /// <summary>
        /// Created once and cancelled in OnClosed. A task started with an already cancelled token
        /// does not run its body.
        /// </summary>
        CancellationTokenSource analysisCancellation;
        CancellationTokenSource importCancellation;
        StepStage stage;
        /// <summary>
        /// A new id is made for each analysis and tags the status notice. The same id is passed to
        /// the import service and to the thought template. CloseStatus resets it to Guid.Empty.
        /// </summary>
        Guid importId;
        readonly Guid userId;
        readonly string clientId;
        Guid targetBrainId;

        TextEntry fileEntryControl;
        ListBox formatsBox;
        Button browseButton;
        Button importButton;
        Button cancelButton;

        IIxlerioWrapperView webView;
        HBox webViewBox;

        RadioButton createNewBrainRadioButton;
        RadioButton currentBrainRadioButton;

        BrainPreviewWidget previewWidget;

        HBox fileHBox;

        /// <summary>
        /// Time of the previous press on the format list, used as a fallback double-click test when
        /// the toolkit does not report a multiple press.
        /// </summary>
        DateTime? lastListClickTime;

        /// <summary>
        /// An empty string means no file or folder has been chosen. The radio handler only
        /// re-analyzes when this is non-empty.
        /// </summary>
        string inputFile = "";

        public ImportDialog (IBrainSession session)
        {
            this.session = session;

            // The order here is the order of the rows shown in the format list.
            importFormats = new List<ImportFormat>
            {
                new NativeImportFormat(),
                new LinkedBrainImportFormat((BrainSession)session, true),
                new FolderImportFormat(),
                new OutlineImportFormat(),
                new MindMapImportFormat(),
                new OpmlImportFormat(),
                new SpreadsheetImportFormat()
            };

            userId = AppServices.UserId;
            clientId = AppServices.Accounts.GetClientId(userId);
            importIntoCurrentBrain = false;
            importService = AppServices.Services.Get<ImportService>();
            analysisCancellation = new CancellationTokenSource();
            importCancellation = new CancellationTokenSource();

            // Loads an embedded text resource that holds the descriptions of the formats.
            // OnFormatSelectionChanged searches it by display name and shows the matching section
            // in the web view.
            using (Stream stream = Assembly.GetAssembly(typeof(ImportDialog)).GetManifestResourceStream(Decode("(ëïÓêþÏÃ\u009Aÿ§º»£±\u0095Âº\u0097rfbcV@@Cn$0;\t8\nF'*®óöá", "?º>Dí/,\n\u0095?\u0093\u0016¢\u000Ca")))
            using (var reader = new StreamReader(stream))
            {
                formatDescriptions = reader.ReadToEnd();
            }

            // The stage is set first, then the widgets are built. UpdateView must come after
            // BuildLayout because it touches the widgets BuildLayout creates.
            stage = StepStage.SelectFormat;
            BuildLayout();
            UpdateView();
        }

        /// <summary>
        /// Turns a scrambled string back into text. Each character is XORed with (seed + 7·i) %
        /// 255, where seed is the sum of the first four key characters. Example: if those four
        /// characters sum to 300, character 0 is XORed with 300 % 255 = 45 and character 1 with 307
        /// % 255 = 52. XOR undoes itself, so applying the same key twice gives back the input.
        /// </summary>
        static string Decode (string text, string key)
        {
            // The cast to char wraps the four-character sum modulo 65536 before it becomes the
            // seed. Only the first four characters of the key take part.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // The % operator binds tighter than ^, so the mask is always in the range 0 to 254
                // before the XOR.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Entry point for a file handed in from outside the dialog. It skips the format list and
        /// the browse step, forces the native format and starts analysis at once.
        /// </summary>
        public void SetInputFile (string path)
        {
            inputFile = path;
            fileEntryControl.Text = Path.GetFileName(inputFile);
            selectedFormat = new NativeImportFormat();
            Analyze();
        }

        /// <summary>
        /// Keeps the browse button usable only while a row is selected. It shows that format's
        /// description and relabels browse for folder versus file input.
        /// </summary>
        void OnFormatSelectionChanged (object sender, EventArgs e)
        {
            browseButton.Sensitive = !(formatsBox.SelectedRow == -1);
            if (formatsBox.SelectedRow != -1)
            {
                // Finds where the selected format's section starts by searching for its display
                // name wrapped in delimiters. If nothing matches, the web view keeps whatever it
                // showed before.
                int index = formatDescriptions.IndexOf(Decode("Sª", "") + importFormats[formatsBox.SelectedRow].DisplayName + Decode("\r\u0004", "â]@¦Ù¢-âTÏS\u0088Ê"), StringComparison.Ordinal);
                if (index != -1)
                {
                    string description = formatDescriptions.Substring(index);
                    // The section runs from the match to the end of the text, unless a delimiter
                    // follows. In that case everything from its first occurrence onward is removed
                    // before the trailing newlines are trimmed.
                    if (description.IndexOf(Decode("¦¯¤\u008D", "3j\u0096W¸ý"), StringComparison.Ordinal) != -1)
                    {
                        description = description.Substring(0, description.IndexOf(Decode("\u0018\u0001~g", "hz\u000FC¯\u0097"), StringComparison.Ordinal));
                    }
                    description = description.TrimEnd('\n');
                    webView.Browser.Frame.LoadHtml(webView.Browser.Frame.BaseUrl, description);
                }

                // The folder format gets its own browse label and returns early, so the general
                // label below only applies to file formats.
                if (importFormats[formatsBox.SelectedRow] is FolderImportFormat)
                {
                    browseButton.Label = Localizer.GetText(Decode("", "Lç1ñ\nî"), 0, false);
                    return;
                }
                browseButton.Label = Localizer.GetText(Decode("", ""), 0, false);
            }
        }

        /// <summary>
        /// Starts the import. When the target is the current brain, the user must confirm first.
        /// The confirm and cancel buttons are in opposite order on Mac and other platforms.
        /// </summary>
        void OnImportClicked (object sender, EventArgs e)
        {
            if (importIntoCurrentBrain)
            {
                string cancel = Localizer.GetText(Decode("ºuszzr\riPV\\#!", "Câem\u0092i4'"), 0, false);
                string answer;
                if (Platform.IsMac)
                {
                    answer = AppServices.Ui.Ask(
                        Localizer.GetText(Decode("¤\u0099\u008Blxe\\vGA[\\l\u001D9#2\0", "û}E/>¹J2¨\u0006U»9Ì"), 0, false),
                        Localizer.GetText(Decode("YznJ^G~()#9:J<\u0013\u000BîîàòÕÎÚÞÊË¯£³\u008F\u008D¬\u0088\u009E\u008Drdz|`[Q^P", "ÂðM\u000F\u0008´Î²w"), new string[] { Path.GetFileName(inputFile), ((BrainSession)session).Brain.Name }),
                        new string[] { Localizer.GetText(Decode("nCES1>\u00151>\n\u0002\u0013UËäàøìÑîÆÎµ§¡", "ëàI\u0011hùÄ§"), 0, false), cancel });
                }
                else
                {
                    answer = AppServices.Ui.Ask(
                        Localizer.GetText(Decode("", ""), 0, false),
                        Localizer.GetText(Decode("", ""), new string[] { Path.GetFileName(inputFile), ((BrainSession)session).Brain.Name }),
                        new string[] { cancel, Localizer.GetText(Decode("", "\t\u0083\u001C!Âß¨)"), 0, false) });
                }
                // Ask returns the chosen button label. Both a dismissed prompt (null) and the
                // cancel label abort without changing any state.
                if (answer == null || answer == cancel)
                {
                    return;
                }
            }

            // Locks the import button and both target radios, so the target cannot change while
            // the import runs.
            importButton.Sensitive = false;
            createNewBrainRadioButton.Sensitive = false;
            currentBrainRadioButton.Sensitive = false;
            UpdateStatus(Localizer.GetText(Decode("", ""), 0, false), 0);

            // A linked-brain import into the current brain becomes a single new thought and does
            // not go through the import service.
            if (importIntoCurrentBrain && selectedFormat is LinkedBrainImportFormat)
            {
                ImportAsThought();
                return;
            }
            RunImport();
        }

        /// <summary>
        /// Adds one thought under the session's active thought, built from a template keyed by
        /// importId. If the new thought needs a type, the type dialog runs on the UI thread before
        /// the dialog closes. If adding fails, the status shows the failure and the dialog stays
        /// open.
        /// </summary>
        void ImportAsThought ()
        {
            TaskLogging.EnableExceptionLogging(Task.Run(() =>
            {
                Thought.Template template = ((BrainSession)session).CreateThoughtTemplate(importId, Guid.NewGuid());
                var result = ((BrainSession)session).AddThought(((IEntity)((BrainSession)session).ActiveThought).Id, template, true, false);
                if (result.HasFailed())
                {
                    UpdateStatus(Localizer.GetText(Decode("", "µ\u0001oD"), 0, false), 0);
                    return;
                }

                Xwt.Application.ExecuteOnApplicationThread(() =>
                {
                    // The type dialog is modal on the main window. If no type is chosen, the
                    // thought keeps no type and the dialog still closes.
                    if (result.Item.RequiresTypeSelection)
                    {
                        var dialog = new ThoughtTypeDialog(result.Item);
                        dialog.Run(Workbench.MainWindow);
                        if (dialog.SelectedType != null)
                        {
                            if (((BrainSession)session).SetThoughtType(result.Item.Id, dialog.SelectedType, true).HasFailed())
                            {
                                UpdateStatus(Localizer.GetText(Decode("t);=+\u0014I;\u001B\u0019ûúôûëÃÉòÚ«¥¥¥»", "\u001A4¤J\u00ADéxÄú$"), 0, false), 0);
                            }
                            else
                            {
                                UpdateStatus(Localizer.GetText(Decode("QrVBFOl\n?:.\t\t\u0007\u001F", ""), 0, false), 0);
                            }
                        }
                    }
                    else
                    {
                        UpdateStatus(Localizer.GetText(Decode("", "þ-ã\u001D^\u0090\u00ADÂ@"), 0, false), 0);
                    }
                    Close();
                }, true);
            }, importCancellation.Token));
        }

        /// <summary>
        /// Runs the import service on a background task with UpdateStatus as its progress callback.
        /// The result item is the list of entries that failed. Failures are logged to a file,
        /// reported in a message, and then the user may open the new brain.
        /// </summary>
        void RunImport ()
        {
            TaskLogging.EnableExceptionLogging(Task.Run(() =>
            {
                // Stays null unless the current brain is the target. That location is read from
                // the workbench's current session, not from the session passed to the constructor.
                BrainLocation? location = default;
                if (importIntoCurrentBrain)
                {
                    location = ((BrainSession)Workbench.CurrentSession).Brain.Location;
                }

                var result = importService.Import(importId, analysis.BrainId, userId, clientId, location, analysis.Entries, selectedFormat.Settings, analysis.SourceDetails, importCancellation.Token, UpdateStatus);
                if (result.HasFailed())
                {
                    // Only the first error is shown. If there are no errors, the status becomes an
                    // empty string.
                    UpdateStatus(result.Errors.FirstOrDefault() ?? "", 0);
                    return;
                }

                UpdateStatus(Localizer.GetText(Decode("%\u001E\nîúû¸ÞËÆÂÕ¥³«", ""), 0, false), 0);
                if (result.Item.Count > 0)
                {
                    WriteFailedItemsLog(result.Item, inputFile);
                }

                // UI work happens inside Invoke. The values used after Close are copied into
                // locals before it runs.
                Xwt.Application.Invoke(() =>
                {
                    Guid brainId = analysis.BrainId;
                    Guid owner = userId;
                    List<ImportItem> failedItems = result.Item;
                    Close();

                    if (failedItems.Count > 0)
                    {
                        AppServices.Ui.ShowMessage(
                            Localizer.GetText(Decode("", "¦\u0081üÈÃEwjU"), 0, false),
                            Localizer.GetText(Decode("c\\HP49\u00102\u0003\u0005\u001F\u0010PÀþáõÓÛëÓÉ¡¨¦¼\u0084£\u009B\u0087\u0095jl[tPH\\A", "`_f\u0004"), 1, new string[] { failedItems.Count.ToString(Decode("\u000Fx", "íoQ\u0092\u009CSi")) }));
                    }

                    // The offer to open the result only appears for a separate brain. It is shown
                    // after Close, so it appears on its own.
                    if (!importIntoCurrentBrain)
                    {
                        string open = Localizer.GetText(Decode("", "³çÕ\\5Ô"), 0, false);
                        string notNow = Localizer.GetText(Decode("", "\"·\u001EXÊæË\\/ý¶\u000Cq"), 0, false);
                        if (AppServices.Ui.Ask(
                                Localizer.GetText(Decode("", "2q=|ëç\u0005%"), 0, false),
                                Localizer.GetText(Decode("ÛôÐÈÜÁøª«½·¸È©\u009B¢l\u007FFyqRy[t2,>\u0015,\u0004\u0005\u001D", ""), 0, false),
                                new string[] { open, notNow }) == open)
                        {
                            // The brain is looked up by id among the owner's brains. If it is not
                            // found, nothing is opened.
                            BrainListEntry brain = AppServices.Accounts.GetBrains(owner, true, true, false).Find(entry => entry.Id == brainId);
                            if (brain != null)
                            {
                                // Prefers a tab in the main window when a tab host exists,
                                // otherwise the main window itself. With no main window, a
                                // separate brain window opens.
                                if (Workbench.MainWindow != null)
                                {
                                    if (Workbench.TabHost != null)
                                    {
                                        Workbench.MainWindow.OpenBrainInTab(brain);
                                        return;
                                    }
                                    Workbench.MainWindow.OpenBrain(brain, null, owner, true);
                                    return;
                                }
                                Workbench.OpenBrainWindow(brain, null, null);
                            }
                        }
                    }
                }, true);
            }, importCancellation.Token));
        }

        /// <summary>
        /// Writes a plain-text report of failed import items. The header holds the app version, an
        /// OS label and description, the UTC time, the source path and a fixed explanatory line.
        /// After that comes one line per item.
        /// </summary>
        void WriteFailedItemsLog (List<ImportItem> items, string sourceFile)
        {
            var log = new StringBuilder();
            string os = Platform.IsWindows ? Decode("_fxyK\\A", "") : Decode("ÆÓÚ\u008F\u0094", "`Èþ\u0083Á\\\u00089W§");
            // A null assembly version adds nothing to the line, because string concatenation
            // treats null as empty.
            log.Append(Decode("", "ò\u001EDx\u0014·ÓûÜg|\u0092o") + Assembly.GetEntryAssembly().GetName().Version?.ToString() + Decode("Ñ", "fL;\u0004$Q¿\u0080") + os + Decode("\u0097\u0093å", "·$ôæ\u0081h") + SystemInfo.OsDescription + Environment.NewLine);
            log.Append(DateTime.UtcNow.ToString(Decode("", "")) + Environment.NewLine);
            log.Append(Decode("m]DR68r=\u0015\u0015\u0007\u001B\u001B£ãüèðÔÙ\u0094Ý°¦½÷", "\u0084ÚfbAË\u0098³ä¿v") + sourceFile + Environment.NewLine);
            log.Append(Decode("\u00050:F\u000B\u001B\u0017îæçþðÂ\u008CÜØ«\u00AD¬¢®Ä\u0088\u009D\u008Cml/xrP\u000BP\\`. &9\u0011\u001E\u0014\u001C_âøæòÌÎ\u0090ÃÖ\u00A0ìº·\u0091\u0087\u009D\u0082Ýu~|yD[\\\u0018\u001D\u0010#;*@\n\u000F\u000C\\áï±üêÃ\u008DÀÔâ¨ð§¬\u008A\u008E\u009F\u009Fo)yy>QDV\u001A2':$>\u0001K\u0016\u0018ôæ\u00A0", ";M\u0089?}") + Environment.NewLine);

            foreach (ImportItem item in items)
            {
                string typeName, id;
                string name = "";
                // Only thought and attachment items carry a name. Every other item type, and any
                // item with an empty name, is written as id and type name only.
                if (item is ThoughtItem thought)
                {
                    name = thought.Name;
                }
                else if (item is AttachmentItem attachment)
                {
                    name = attachment.Name;
                }
                typeName = item.GetType().Name;
                // Every failed item must implement IEntity, or this cast throws and no log file is
                // written.
                id = ((IEntity)item).Id.ToString();

                string line;
                if (string.IsNullOrEmpty(name))
                {
                    line = id + Decode("DO", "ñb\u0015þ") + typeName;
                }
                else
                {
                    line = id + Decode("®©", "") + typeName + Decode("", "ÚþZlÑ\u009D\u000B") + name + Decode("j", "4Àåm¼");
                }
                log.Append(line + Environment.NewLine);
            }

            string directory = AppServices.Directories.GetLogDirectory();
            // CreateDirectory does nothing when the folder already exists, so the write below
            // always has a folder to go into.
            Directory.CreateDirectory(directory);
            // The file name is a format string filled with the current UTC time. A second write
            // that produces the same name replaces the earlier file.
            File.WriteAllText(Path.Combine(directory, string.Format(Decode("ËäàøìÑéÁÈ®º¼\u0089¦ÔÑ\u008B\u0080xq\"[P\tOVf\u0008\u000Fc81N\u0019\u0002\u0005Qêâó", "al[Y(ûI\u0085êþ\u008B"), DateTime.UtcNow)), log.ToString());
        }

        /// <summary>
        /// Uses the selected row's format to open a folder picker or a file picker. Each picker has
        /// one filter built from the format's extensions. The double-click handler also calls this
        /// with null arguments, which are never read.
        /// </summary>
        void OnBrowseClicked (object sender, EventArgs e)
        {
            // Needs a selected row. The browse button is only usable while a row is selected.
            selectedFormat = importFormats[formatsBox.SelectedRow];
            var patterns = new List<string>();
            foreach (string extension in selectedFormat.Extensions)
            {
                // On Mac the extension is used as-is. Elsewhere it gets a prefix so that it forms
                // a file pattern.
                string pattern = Platform.IsMac ? extension : Decode("\u0017j", "À\u000E0>mf\u001B\u0014") + extension;
                patterns.Add(pattern);
            }

            // Cleared before the picker runs. If the user cancels, inputFile stays empty and a
            // later radio change does not start analysis.
            inputFile = "";
            if (selectedFormat is FolderImportFormat)
            {
                var folderDialog = new SelectFolderDialog(Localizer.GetText(Decode("E~jNZ[rT%'=>N4\u000B\u0019\u0019àþ×÷óÂÈÆÿ«¨¼¸¹±\u0085\u0087\u0096g", "UÆ\u0006é\u0080ÁÝ§YC"), 0, false));
                folderDialog.Multiselect = false;
                if (!folderDialog.Run(Workbench.MainWindow))
                {
                    return;
                }
                inputFile = folderDialog.Folder;
            }
            else
            {
                var fileDialog = new OpenFileDialog(Localizer.GetText(Decode("/\0\u0004\u0014ðýÔþÿÉÃÔ\u0094\u0092\u00AD£³¾\u0090\u00AD\u009B\u0095dLfwqKLfP4++", "ô\u0004>/ÖÛ\nª"), 0, false));
                fileDialog.Filters.Add(new FileDialogFilter(Decode("KbvwK_", "ì\u008FÌ¿!¨²ÀÉ"), patterns.ToArray()));
                fileDialog.ActiveFilter = fileDialog.Filters[0];
                fileDialog.Multiselect = false;
                if (!fileDialog.Run(Workbench.MainWindow))
                {
                    return;
                }
                inputFile = fileDialog.FileName;
            }

            fileEntryControl.Text = Path.GetFileName(inputFile);
            Analyze();
        }

        /// <summary>
        /// Switches the view to Analyzing, closes any earlier notice, then runs the analyzer in the
        /// background. A new importId and status notice are created, progress is posted with value
        /// -1, and the stage is settled on the UI thread when the task ends.
        /// </summary>
        void Analyze ()
        {
            stage = StepStage.Analyzing;
            UpdateView();
            importButton.Sensitive = false;
            CloseStatus();

            TaskLogging.EnableExceptionLogging(Task.Run(() =>
            {
                try
                {
                    Guid activeThoughtId;
                    // Importing into the current brain needs that brain's id and its active
                    // thought. For a separate brain both stay Guid.Empty.
                    if (importIntoCurrentBrain)
                    {
                        targetBrainId = ((BrainSession)Workbench.CurrentSession).Brain.Id;
                        activeThoughtId = ((IEntity)((BrainSession)Workbench.CurrentSession).ActiveThought).Id;
                    }
                    else
                    {
                        targetBrainId = Guid.Empty;
                        activeThoughtId = Guid.Empty;
                    }

                    importId = Guid.NewGuid();
                    statusNotice = StatusNotice.Create("", StatusNotice.NoticeState.Active, NoticeIcon.None);
                    statusNotice.TaskId = importId;
                    analysis = AppServices.Services.Get<ImportAnalyzer>().Analyze(selectedFormat, inputFile, importId, userId, importIntoCurrentBrain, targetBrainId, activeThoughtId, analysisCancellation.Token, message =>
                    {
                        UpdateStatus(message, -1);
                    });
                    UpdateStatus(analysis.Summary, -1);
                }
                catch (Exception ex)
                {
                    logger.Error(LogText.Format(string.Concat(Decode("\u001C>2&\u0015\t\u0010\u000Eäì¯ðüÍÇÇË¥çª\u00A0®\u008A\u0084\u0096Øij~znW\nRWQ0(&(\u000B\u0006\u001EM^", ""), $"{ex}"), Array.Empty<object>()), 375);
                    UpdateStatus(Localizer.GetText(Decode("µi{}kT\t{[Y;:4;+\u0003\t2\u001Aëåååû", "Ù¡\rt'IAYd\u0088×"), 0, false) + Environment.NewLine + ex.Message, -1);
                }

                // ?? binds tighter than ?:. A null analysis or CanImport false both give
                // NothingToImport, and only a true CanImport gives ReadyToImport.
                stage = analysis?.CanImport ?? false ? StepStage.ReadyToImport : StepStage.NothingToImport;
                Xwt.Application.Invoke(() =>
                {
                    // The import button is made usable again here. UpdateView then decides whether
                    // it is visible for the new stage.
                    importButton.Sensitive = true;
                    UpdateView();
                }, true);
            }, analysisCancellation.Token));
        }

        /// <summary>
        /// Cancels both tokens so that pending or running tasks can stop. It closes the notice and
        /// shuts down the web view before the base close logic runs.
        /// </summary>
        protected override void OnClosed ()
        {
            analysisCancellation.Cancel();
            importCancellation.Cancel();
            CloseStatus();
            webView.Shutdown();
            base.OnClosed();
        }

        void OnCancelClicked (object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Resets importId and posts the notice as closed. Clearing the field makes later
        /// UpdateStatus calls no-ops, and a second call only resets importId again.
        /// </summary>
        void CloseStatus ()
        {
            importId = Guid.Empty;
            if (statusNotice != null)
            {
                statusNotice.State = StatusNotice.NoticeState.Closed;
                AppServices.Ui.PostStatus(statusNotice);
                statusNotice = null;
            }
        }

        /// <summary>
        /// Called from background tasks and passed as a callback to the analyzer and the import
        /// service. It does nothing before the first analysis and after the notice is closed.
        /// </summary>
        void UpdateStatus (string message, int progress)
        {
            if (statusNotice == null)
            {
                return;
            }
            statusNotice.Message = message;
            statusNotice.Progress = progress;
            AppServices.Ui.PostStatus(statusNotice);
        }

        /// <summary>
        /// Builds the two-column layout: target radios on top, the format list on the left, and the
        /// file row, preview and description view on the right. Handlers are wired here as well.
        /// </summary>
        void BuildLayout ()
        {
            Title = Localizer.GetText(DecodeLayoutText("MfbvRSj\\]/%6v\u000B\u000F\u0019\u0018\u001E", "\u0093v£Vb²\u008CLª£ð"), 0, false);
            Width = 550;
            Padding = 0;

            var mainBox = new VBox();
            Content = mainBox;

            var targetBox = new VBox();
            targetBox.Margin = 15;
            targetBox.MarginBottom = 0;
            mainBox.PackStart(targetBox);

            createNewBrainRadioButton = new DialogRadioButton(Localizer.GetText(DecodeLayoutText("", ""), 0, false));
            string currentBrainText = Localizer.GetText(DecodeLayoutText("", ""), 0, false);
            // Merging into the current brain is offered only when a session exists with a brain
            // and an active thought, and merge import is allowed.
            bool canUseCurrentBrain = session != null
                && ((BrainSession)session).Brain != null
                && ((BrainSession)session).ActiveThought != null
                && AppServices.MergeImportAllowed;
            if (canUseCurrentBrain)
            {
                currentBrainText = Localizer.GetText(DecodeLayoutText("", "\u0081\u000C¥§\u0010V|Å"), new string[] { ((BrainSession)session).Brain.Name, ((BrainSession)session).ActiveThought.Name });
            }
            // When merge import is not allowed, extra text is appended to the current-brain label
            // and that radio stays disabled.
            if (!AppServices.MergeImportAllowed)
            {
                currentBrainText = currentBrainText + DecodeLayoutText("\u000F", "Ð`]\u00A0\r?uWö\u0013") + Localizer.GetText(DecodeLayoutText("-\0\u001CåÂêüèÊÅß\u0096ð¨¡\u00AD\u0092\u008C½\u0098\u0092¼tl}ur[_", "_Q1\u0089Ç"), 0, false);
            }

            createNewBrainRadioButton.Active = true;
            currentBrainRadioButton = new DialogRadioButton(currentBrainText) { WidthRequest = 500 };
            currentBrainRadioButton.Sensitive = canUseCurrentBrain;
            currentBrainRadioButton.Active = false;
            currentBrainRadioButton.Group = createNewBrainRadioButton.Group;
            targetBox.PackStart(createNewBrainRadioButton);
            targetBox.PackStart(currentBrainRadioButton);

            // Changing the target invalidates the previous analysis. The notice is closed and, if
            // a file is already chosen, the analysis runs again for the new target.
            createNewBrainRadioButton.Group.ActiveRadioButtonChanged += (sender, e) =>
            {
                CloseStatus();
                importIntoCurrentBrain = createNewBrainRadioButton.Group.ActiveRadioButton == currentBrainRadioButton;
                if (inputFile != "")
                {
                    Analyze();
                }
            };

            var columnsBox = new HBox();
            mainBox.PackStart(columnsBox);

            var leftBox = new VBox();
            // Each column asks for half the dialog width: 550 / 2 = 275.
            leftBox.WidthRequest = Width / 2;
            leftBox.Margin = 15;
            columnsBox.PackStart(leftBox);

            var rightBox = new VBox();
            rightBox.WidthRequest = Width / 2;
            rightBox.Margin = 15;
            rightBox.MarginLeft = 0;
            columnsBox.PackStart(rightBox);

            formatsBox = new DialogListBox();
            formatsBox.HeightRequest = 220;

            for (int i = 0; i < importFormats.Count; i++)
            {
                // Formats without extensions show only their display name plus the separator.
                string extensions = importFormats[i].Extensions.Length != 0
                    ? DecodeLayoutText("\u008E\u0083", "e@ä\u001Ck¾\u009Bxòv") + string.Join(DecodeLayoutText("ÄÏ", "\u0088ÈÂÔo\u0091\u00ADU"), importFormats[i].Extensions) + DecodeLayoutText("Õ", "")
                    : "";
                string text = importFormats[i].DisplayName + DecodeLayoutText("ê", "è@æºF®Ö#Fê\u001C\u0004þyE") + extensions;
                formatsBox.Items.Add(text);
            }

            leftBox.PackStart(formatsBox, true);
            formatsBox.SelectionChanged += OnFormatSelectionChanged;
            formatsBox.ButtonPressed += (sender, e) =>
            {
                if (!formatsBox.Sensitive)
                {
                    return;
                }
                // Counts as a double click when the toolkit reports a second press, or when two
                // presses come less than 0.5 s apart. Example: presses at 0.0 s and 0.3 s trigger
                // browse. The time is updated on every press, so a third quick press triggers it
                // again.
                if (e.MultiplePress == 2 || lastListClickTime.HasValue && DateTime.Now - lastListClickTime.Value < TimeSpan.FromSeconds(0.5))
                {
                    if (browseButton.Sensitive)
                    {
                        OnBrowseClicked(null, null);
                    }
                    e.Handled = true;
                }
                lastListClickTime = DateTime.Now;
            };

            fileHBox = new HBox();
            rightBox.PackStart(fileHBox);

            var fileLabel = new DialogLabel(Localizer.GetText(DecodeLayoutText("ÛôÐÈÜÁøª«½·¸È¾\u009B\u008Eqit", "lµÅª\u009D"), 0, false));
            fileHBox.PackStart(fileLabel);

            fileEntryControl = new DialogTextEntry();
            fileEntryControl.PlaceholderText = DecodeLayoutText("ô®è©¿±\u0081Ë\u0081\u009Cmmlbx@", "\u000Bñ\u0019¤");
            if (Platform.IsMac)
            {
                fileEntryControl.MarginTop = 5;
                fileEntryControl.MarginBottom = 7;
            }
            // Read-only because the path only comes from the picker or from SetInputFile.
            fileEntryControl.ReadOnly = true;
            fileHBox.PackStart(fileEntryControl, true);

            previewWidget = new BrainPreviewWidget(userId, session, false, false, 8, null);
            previewWidget.HeightRequest = 178;
            previewWidget.WidthRequest = 225;
            rightBox.PackStart(previewWidget, true, false);

            var buttonBox = new HBox { MarginRight = 15, MarginBottom = 15 };
            mainBox.PackStart(buttonBox);

            cancelButton = new DialogButton(Localizer.GetText(DecodeLayoutText("öÎ¶½¿¹ð¦\u008D\u009D\u0099ge", "³!¯0dò3ìx"), 0, false));
            importButton = new DialogButton(Localizer.GetText(DecodeLayoutText("Ij~znWnXYS)*z\u0012\u000F\u0019\u001F\u0005\nÇùçîÎÆ", ",¥Iä´O9\u0089t"), 0, false));
            browseButton = new DialogButton(Localizer.GetText(DecodeLayoutText("", ""), 0, false));
            DialogWindow.EqualizeWidths(new Widget[] { cancelButton, importButton, browseButton });

            // PackEnd places the first packed button nearest the right edge. On Mac the order from
            // the right is import, browse, cancel; elsewhere it is cancel, browse, import.
            if (Platform.IsMac)
            {
                buttonBox.PackEnd(importButton);
                buttonBox.PackEnd(browseButton);
                buttonBox.PackEnd(cancelButton);
            }
            else
            {
                buttonBox.PackEnd(cancelButton);
                buttonBox.PackEnd(browseButton);
                buttonBox.PackEnd(importButton);
            }

            cancelButton.Clicked += OnCancelClicked;
            importButton.Clicked += OnImportClicked;
            browseButton.Clicked += OnBrowseClicked;
            importButton.Visible = false;

            // The web view shows the format descriptions and is shut down in OnClosed.
            Widget webWidget = AppServices.WebViews.Create(WebViewKind.Embedded, true, out webView);
            WebViewSetup.ApplyDefaults(webView.Browser);
            webView.Browser.SetPadding(5, 5, 5, 5);
            webView.Browser.DisableContextMenu();
            webView.Browser.ZoomPercent = 90;
            webWidget.HeightRequest = 270;
            webWidget.Margin = 1;

            webViewBox = new HBox { BackgroundColor = ColorHelper.BorderGrayColor };
            webViewBox.PackStart(webWidget, true);
            rightBox.PackStart(webViewBox);

            // The first row is selected last, so any selection-change handling finds the web view
            // and browse button already built.
            formatsBox.SelectRow(0);
        }

        /// <summary>
        /// Applies the current stage to the widgets. SelectFormat shows the list, the descriptions
        /// and browse. Every other stage hides browse and the descriptions, shows the file row and
        /// preview, and locks the list. Import is visible only while Analyzing or ReadyToImport.
        /// </summary>
        void UpdateView ()
        {
            switch (stage)
            {
                default:
                    return;
                case StepStage.SelectFormat:
                    importButton.Visible = false;
                    browseButton.Visible = true;
                    previewWidget.Visible = false;
                    webViewBox.Visible = true;
                    fileHBox.Visible = false;
                    formatsBox.Sensitive = true;
                    return;
                case StepStage.Analyzing:
                    importButton.Visible = true;
                    browseButton.Visible = false;
                    previewWidget.Visible = true;
                    webViewBox.Visible = false;
                    fileHBox.Visible = true;
                    formatsBox.Sensitive = false;
                    return;
                case StepStage.ReadyToImport:
                    importButton.Visible = true;
                    browseButton.Visible = false;
                    previewWidget.Visible = true;
                    webViewBox.Visible = false;
                    fileHBox.Visible = true;
                    formatsBox.Sensitive = false;
                    return;
                case StepStage.Importing:
                    importButton.Visible = false;
                    browseButton.Visible = false;
                    previewWidget.Visible = true;
                    webViewBox.Visible = false;
                    fileHBox.Visible = true;
                    formatsBox.Sensitive = false;
                    return;
                case StepStage.NothingToImport:
                    importButton.Visible = false;
                    browseButton.Visible = false;
                    previewWidget.Visible = true;
                    webViewBox.Visible = false;
                    fileHBox.Visible = true;
                    formatsBox.Sensitive = false;
                    return;
            }
        }

        /// <summary>
        /// Same algorithm as Decode, so the same text and key always give the same result through
        /// either method.
        /// </summary>
        static string DecodeLayoutText (string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Shared by all instances. Analyze's error handler writes to it.
        /// </summary>
        static readonly ILogger logger = LogManager.GetLogger(Decode("y\\^\0;1>0K(\u0016\têüàæ³íÆÂÖ²³\u008A¼½\u008F\u0085\u0096", ""));
    }
}
