/*
 * Runs a developer dialog that exports a brain's data with one of a fixed set of exporters, after
 * showing each exporter's description taken from a schema text embedded in the assembly. Choosing
 * an exporter swaps in its section of that text; the export button or a double-click asks for a
 * target folder or file. StartExport then runs the exporter on a worker task and reports through a
 * shared BrainOperation that the progress panel shows. A four-value ExportState field, written on
 * both the UI thread and the worker, decides through UpdateControls which widgets are visible or
 * enabled.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Xwt;
using Ixlerio.Wrappers;
using WelreLio.Brains;
using WelreLio.DeveloperTools.Controls;
using WelreLio.DeveloperTools.Exporters;

namespace WelreLio.DeveloperTools
{
    class BrainSchema_View : BaseDialog
    {
        TextEntry textEntry;
        ListBox exporterList;
        Button exportButton, openResultButton, closeButton;
        IIxlerioWrapperView descriptionView;
        HBox descriptionBox;
        string schemaText;
        CheckBox selectedOnlyCheckBox;
        ExportResult exportResult;
        /// <summary>
        /// Id of the running export; CancelOperation resets it to Guid.Empty.
        /// </summary>
        Guid exportId;
        /// <summary>
        /// Shared with App.Services for progress display; null means no export is being reported,
        /// which turns ReportProgress into a no-op.
        /// </summary>
        WelreLio.Common.BrainOperation operation;
        ActivityProgressPanel progressPanel;
        /// <summary>
        /// Time of the previous press on the exporter list, used to catch double-clicks the toolkit
        /// does not report as MultiplePress == 2.
        /// </summary>
        DateTime? lastClickTime;
        CancellationTokenSource cancellation;
        IBrain brain;
        IBrainDataExporter selectedExporter;
        List<IBrainDataExporter> exporters = new List<IBrainDataExporter>();
        /// <summary>
        /// Folder or file chosen for the last export; OnOpenResultClicked opens it after
        /// completion.
        /// </summary>
        string exportPath;
        /// <summary>
        /// Only changed by the constructor and StartExport, and read by UpdateControls to lay out
        /// the dialog.
        /// </summary>
        ExportState state;
        enum ExportState {
            Ready,
            Exporting,
            Failed,
            Completed,
        }
        static readonly WelreLio.Diagnostics.Logging.ILogger logger = WelreLio.Diagnostics.Logging.LogManager.GetLogger(Decode("¨lnPkAN@\u001Bx&9:,0\u0016C1\u0003òæâãÚÌÍßÕ¦", "\u0091S\t\u000F0giú7Ï\u001F/ó"));
        public BrainSchema_View(IBrain brain)
        {
            this.brain = brain;
            // Replaces the list from the field initializer; row i of exporterList is built from
            // exporters[i], so SelectedRow indexes this list directly.
            exporters = new List<IBrainDataExporter>
            {
                new InstructionModelsJsonExporter(),
                new InstructionModelsToolsJsonExporter(),
                new ExportBrainDataToJsonL()
            };

            cancellation = new CancellationTokenSource();
            // The schema text must be loaded before BuildUI, because BuildUI ends by calling
            // OnExporterSelectionChanged, which reads schemaText through GetSchemaSection.
            using (Stream stream = System.Reflection.Assembly.GetAssembly(typeof(BrainSchema_Model)).GetManifestResourceStream(Decode("Z}yaXPQQh\t1(\t\u001D\u001F\u0007PÀôãõÓÜçÓÑ´\u009F·¡\u0094¸\u008B\u009BÑQX<mXS", "")))
            using (StreamReader reader = new StreamReader(stream))
            {
                schemaText = reader.ReadToEnd();
            }
            state = ExportState.Ready;

            BuildUI();
            // Runs after BuildUI because it sets properties on the widgets BuildUI creates; with
            // state Ready it hides the progress panel and the open-result button.
            UpdateControls();
        }

        /// <summary>
        /// XORs each character with (seed + i * 7) % 255, where seed is the sum of the key's first
        /// four characters, so the mask changes by 7 per position; for i = 0 the mask is seed %
        /// 255, for i = 1 it is (seed + 7) % 255. Only key[0] to key[3] are read, and the key must
        /// have at least four characters.
        /// </summary>
        static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        void BuildUI()
        {
            Title = Localizer.GetText(Decode("\u008B\u00AD¬\u008C\u0098\u0085¼ifbz{\r~XLS#", "d\u0097.¤"), 0, false);
            Width = 550;
            Padding = 0;
            var root = new VBox();
            this.Content = root;
            var columns = new HBox(); root.PackStart(columns);
            // Width is 550 here, so each column asks for 275 pixels.
            var leftColumn = new VBox { WidthRequest = Width / 2, Margin = 15 }; columns.PackStart(leftColumn);
            var rightColumn = new VBox { WidthRequest = Width / 2, Margin = 15, MarginLeft = 0 }; columns.PackStart(rightColumn);
            exporterList = new StyledListBox
            { HeightRequest = 220 };
            for (int i = 0; i < exporters.Count; i++)
            {
                // Exporters whose FileExtension is null get no extension suffix in their list
                // entry.
                var extensionText = exporters[i].FileExtension != null ? Decode("ÏÀ", "") + exporters[i].FileExtension + Decode("\u0007", "\u008Ai\u007FºL") : "";
                var itemText = Localizer.GetText(exporters[i].Name, 0, false) + Decode("è", "÷\u0017\u008A/Öë¾UÌ³") + extensionText;
                exporterList.Items.Add(itemText);
            }
            leftColumn.PackStart(exporterList, true);
            exporterList.SelectionChanged += OnExporterSelectionChanged;
            exporterList.ButtonPressed += delegate (object sender, ButtonEventArgs e)
            {
                if (!exporterList.Sensitive) return;
                // A press counts as a double-click when the toolkit says so or when it comes less
                // than 0.5 s after the previous press; presses at 0.0 s and 0.3 s trigger an
                // export, presses at 0.0 s and 0.7 s do not. The export only starts if the export
                // button is enabled, that is, a row is selected.
                if (e.MultiplePress == 2 || lastClickTime.HasValue && DateTime.Now - lastClickTime.Value < TimeSpan.FromSeconds(0.5))
                {//double click
                    if (exportButton.Sensitive) OnExportClicked(null, null);
                    e.Handled = true;
                }
                lastClickTime = DateTime.Now;
            };

            // The panel shows activity of type Exporting for this brain; it is hidden until an
            // export starts.
            progressPanel = new ActivityProgressPanel(((Brain)brain).Context.ActivityMonitor, brain, false, false, 8, WelreLio.Common.BrainActivity.Exporting);
            progressPanel.HeightRequest = 178;
            progressPanel.WidthRequest = 225;
            rightColumn.PackStart(progressPanel, true, false);
            var descriptionWidget = App.Platform.CreateIxlerioView(Ixlerio.DocumentFormat.Markdown, true, out descriptionView);
            IxlerioStyles.ApplyDefaultStyle(descriptionView.Editor);
            descriptionView.Editor.SetPadding(5, 5, 5, 5);
            descriptionView.Editor.SetReadOnly();
            descriptionView.Editor.ZoomLevel = 90;

            descriptionWidget.HeightRequest = 270;
            descriptionWidget.Margin = 1;
            descriptionBox = new HBox { BackgroundColor = ThemeColors.BorderColor };
            descriptionBox.PackStart(descriptionWidget, true);
            rightColumn.PackStart(descriptionBox);

            var buttonRow = new HBox { MarginLeft = 15, MarginRight = 15, MarginBottom = 15 };
            root.PackStart(buttonRow);

            closeButton = new DialogButton(Localizer.GetText(Decode("\u0008$,+\t\u0003Z8ãçóòò", ""), 0, false));
            exportButton = new DialogButton(Localizer.GetText(Decode("", "\r?¶\\\u008Cì\u0016¦hk"), 0, false));
            openResultButton = new DialogButton(Localizer.GetText(Decode("`TCU3<\u000B?<\u0008\u0004\u0015WÓïáâÎÆÙÄÔË\u0084¸\u00A0¯\u008D\u0087", ""), 0, false));
            BaseDialog.MatchButtonWidths(new Widget[] { closeButton, exportButton, openResultButton });
            // PackEnd fills from the right edge, so on Mac the export button ends up rightmost and
            // elsewhere the close button does.
            if (WelreLio.Common.SystemInfo.IsMac)
            {
                buttonRow.PackEnd(exportButton);
                buttonRow.PackEnd(closeButton);
                buttonRow.PackEnd(openResultButton);
            }
            else
            {
                buttonRow.PackEnd(closeButton);
                buttonRow.PackEnd(exportButton);
                buttonRow.PackEnd(openResultButton);
            }
            closeButton.Clicked += OnCloseClicked;
            exportButton.Clicked += OnExportClicked;
            openResultButton.Clicked += OnOpenResultClicked;
            selectedOnlyCheckBox = new StyledCheckBox(Localizer.GetText(Decode("mWFR6?\u00160\u0001\u000B\u0001\u0012RÏãüñëòÂçÞ®¬³£·\u008A\u0082", ""), 0, false));
            buttonRow.PackStart(selectedOnlyCheckBox);

            // Called once with no row selected, so the description starts with the default section
            // and the export button starts disabled.
            OnExporterSelectionChanged(this, EventArgs.Empty);
        }
        void OnExporterSelectionChanged(object sender, EventArgs e)
        {
            if (exporterList.SelectedRow != -1)
            {
                exportButton.Sensitive = true;
                var exporter = exporters[exporterList.SelectedRow];
                var title = Localizer.GetText(exporter.Name, 0, false);
                var section = GetSchemaSection(title);
                descriptionView.Editor.Document.Replace(descriptionView.Editor.Document.FullRange, section);
                // Whole-brain exporters cannot limit the export to the selection, so the checkbox
                // is cleared and disabled; for other exporters it is enabled only when the brain
                // has selected thoughts.
                if (exporter.ExportsWholeBrain)
                {
                    selectedOnlyCheckBox.State = CheckBoxState.Off;
                    selectedOnlyCheckBox.Sensitive = false;
                }
                else
                {
                    selectedOnlyCheckBox.Sensitive = ((Brain)brain).SelectedThoughts.Count > 0;
                }
            }
            else
            {
                // With no selection the description shows a fixed default section from the schema
                // text.
                var section = GetSchemaSection(Localizer.GetText(Decode("KmlLXE|V'!;<L=\u0019\u0003\u0012à", "*ïñ\u0002[\r2|å[±"), 0, false));
                descriptionView.Editor.Document.Replace(descriptionView.Editor.Document.FullRange, section);
                exportButton.Sensitive = false;
            }
        }
        /// <summary>
        /// Finds the title wrapped in a start marker, takes everything from there up to the first
        /// match of an end marker within that remainder, and trims trailing newlines. Returns null
        /// when the title does not appear; the match is ordinal, so it is case- and
        /// culture-sensitive.
        /// </summary>
        string GetSchemaSection(string title)
        {
            var start = schemaText.IndexOf(Decode("\u001E\u0011", "WêM¤ïHüæ\u001A³h\u0098") + title + Decode("ýô", "\u001DÆ>µë\tè$"), StringComparison.Ordinal);
            if (start != -1)
            {
                var section = schemaText.Substring(start);
                if (section.IndexOf(Decode("", "í\u009B-}ø\u0002fO5"), StringComparison.Ordinal) != -1) section = section.Substring(0, section.IndexOf(Decode("", "\u001A\u0007¯K\u000B¼"), StringComparison.Ordinal));
                section = section.TrimEnd('\n');
                return section;
            }
            return null;
        }
        void UpdateControls()
        {
            // The close button gets a different label once the export has completed.
            closeButton.Label = Localizer.GetText(state != ExportState.Completed ? Decode(".\u0006\u000Eõçá¸ÞÅÅÑÜ¬", "Ó4B\"®\u0098^") : Decode("", "\u009F¿½\u000C+´V"), 0, false);
            switch (state)
            {
                default:
                    break;
                case ExportState.Ready:
                    progressPanel.Visible = false; openResultButton.Visible = false;
                    descriptionBox.Visible = true;
                    exporterList.Sensitive = true;
                    selectedOnlyCheckBox.Visible = true;
                    break;
                // Failed uses the same layout as Exporting, so the progress panel stays visible
                // and shows the error message set by ReportProgress.
                case ExportState.Exporting:
                case ExportState.Failed:
                    exportButton.Visible = false; openResultButton.Visible = false;
                    progressPanel.Visible = true;
                    descriptionBox.Visible = false;
                    exporterList.Sensitive = false;
                    selectedOnlyCheckBox.Visible = false;
                    break;
                case ExportState.Completed:
                    exportButton.Visible = false; openResultButton.Visible = true;
                    progressPanel.Visible = true;
                    descriptionBox.Visible = false;
                    exporterList.Sensitive = false;
                    selectedOnlyCheckBox.Visible = false;
                    break;
            }
        }
        void OnCloseClicked(object sender, EventArgs e)
        {
            Close();
        }
        protected override void OnClosed()
        {
            // Cancels the token passed to the exporter and to Task.Run, then marks any tracked
            // operation as Cancelled.
            cancellation.Cancel();
            CancelOperation();
            descriptionView.Destroy();
            base.OnClosed();
        }
        void OnOpenResultClicked(object sender, EventArgs e)
        {
            App.Platform.OpenPath(exportPath);
        }
        void OnExportClicked(object sender, EventArgs e)
        {
            selectedExporter = exporters[exporterList.SelectedRow];
            var extensions = new List<string>();
            // On Mac the bare FileExtension is used; other platforms add a decoded prefix to it.
            var extension = WelreLio.Common.SystemInfo.IsMac ? selectedExporter.FileExtension : Decode("¾µ", "£kV/\u0018U]ÒÖ^ ") + selectedExporter.FileExtension;
            extensions.Add(extension);
            exportPath = "";
            if (!selectedExporter.WritesSingleFile)
            {
                var folderDialog = new SelectFolderDialog(Localizer.GetText(Decode("7\u0001ðèüáØÊËÝ×Øè\u009E±·\u0087\u008A\u0084±\u0091jiqif@Q[Q\"\u0018:.\r\r", ".\u0099m=Ñr»ì"), 0, false)) { Multiselect = false, CanCreateFolders = true };
                if (!folderDialog.Run(AppWindows.MainWindow)) return;
                // A folder that already exists must be empty; otherwise a message is shown and no
                // export starts.
                if (System.IO.Directory.Exists(folderDialog.Folder) && !FileUtils.IsDirectoryEmpty(folderDialog.Folder))
                {
                    App.Services.ShowMessage(Localizer.GetText(Decode("", "$\u001EqM°¡9"), 0, false), Localizer.GetText(Decode("ÓåÔÄÀÍ\u0084®¯¹³\u0084Ä·\u0097lckgUPd^Lz+= \"2\u001B\u001F\u0014\u001Bàè", "0ø\u0097Õd(ë5\u00A0ü¼ý"), 0, false));
                    return;
                }
                exportPath = folderDialog.Folder;
            }
            else
            {
                var saveDialog = new SaveFileDialog(Localizer.GetText(Decode("aSBV23\n<=\u000F\u0005\u0016V,ãáñøÖïÙÛÛ\u0081¥²¶\u008E\u008F»\u009F\u0089ii", "ø\u001A¢n5\u008D¦¢í'Þ"), 0, false)) { InitialFileName = Decode("", "§Q\u007Fê!±4#") + DateTime.Now.ToString(Decode("\u00AD¢\u009B\u0090Ýº³+ip", "")) + Decode("\u0083", "") + selectedExporter.FileExtension };
                if (!saveDialog.Run(AppWindows.MainWindow)) return;
                exportPath = saveDialog.FileName;
                // An existing file at the chosen path is deleted before the export writes to it.
                if (System.IO.File.Exists(exportPath)) System.IO.File.Delete(exportPath);
            }
            StartExport();
        }
        void StartExport()
        {
            state = ExportState.Exporting;
            UpdateControls();
            // Any earlier operation still being tracked is marked Cancelled and dropped before a
            // new one is created.
            CancelOperation();
            // The checkbox is read here on the UI thread so the worker task never touches the
            // widget.
            bool selectedOnly = selectedOnlyCheckBox.State == CheckBoxState.On;
            WelreLio.Diagnostics.TaskLogging.EnableExceptionLogging(Task.Run(() =>
            {
                try
                {
                    exportId = Guid.NewGuid();
                    operation = WelreLio.Common.BrainOperation.Create("", ((Brain)brain).BrainId, WelreLio.Common.BrainOperation.OperationState.Running, WelreLio.Common.OperationSource.Local);
                    operation.OperationId = exportId;
                    operation.Activity = WelreLio.Common.BrainActivity.Exporting;
                    operation.State = WelreLio.Common.BrainOperation.OperationState.Running;
                    // Progress 0 when the export starts; the final messages below use -1.
                    ReportProgress(Localizer.GetText(Decode("", "ço\u001F:\u007F'+¶"), 0, false), 0);

                    exportResult = selectedExporter.Export(brain, exportId, exportPath, selectedOnly,
                        cancellation.Token, operation);

                    if (!string.IsNullOrEmpty(exportResult.ErrorMessage))
                        ReportProgress(exportResult.ErrorMessage, -1);
                    else
                    {
                        ReportProgress(Localizer.GetText(Decode("", "}°sÈÆºn'³þe\u0017Ç"), 0, false), -1);
                    }
                }
                catch (Exception ex)
                {
                    logger.Error(WelreLio.Diagnostics.Logging.LogMessage.Format(string.Concat(Decode("k+)+*\u0004\u000B\u001B\u0013\u0019¤íóðÌÒÜÐ\u009C§¿£±±\u0081Í\u0091\u0083secl%\u0006", "\u0090ÜXx9\u00130Z_ó+Y"), $"{ex}"), System.Array.Empty<object>()), 343);
                    ReportProgress(Localizer.GetText(Decode("", "áXS\u001B\u0097\r"), 0, false) + Environment.NewLine + ex.Message, -1);
                }
                // Runs on the worker thread; a null result, which happens when Export threw,
                // counts as Failed. Only the UI refresh is sent back to the UI thread through
                // Application.Invoke.
                state = (exportResult?.Succeeded ?? false) ? ExportState.Completed : ExportState.Failed;
                Xwt.Application.Invoke(() =>
                {
                    UpdateControls();

                }, true);
            }, cancellation.Token));
        }
        void CancelOperation()
        {
            // Also called from OnClosed, so closing the dialog marks a tracked operation Cancelled
            // and publishes that state.
            exportId = Guid.Empty;
            if (operation is not null)
            {
                operation.State = WelreLio.Common.BrainOperation.OperationState.Cancelled;
                App.Services.UpdateOperation(operation);
                operation = null;
            }
        }
        void ReportProgress(string message, int progress)
        {
            // Does nothing once CancelOperation has cleared the operation, so a worker that
            // outlives the dialog publishes no further messages.
            if (operation is null) return;
            operation.Message = message;
            operation.Progress = progress;
            App.Services.UpdateOperation(operation);
        }
    }
}
