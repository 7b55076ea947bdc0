/*
 * Lets the user pick one of three exporters, shows a description of the chosen one, asks for a
 * destination and runs the export on a background task. The constructor loads a text resource of
 * descriptions, builds the widgets and applies the Selecting state. Selection changes fill the
 * preview from that text through GetDescription. OnExportClicked picks a folder or file and hands
 * off to StartExport, which runs the exporter with the shared cancellation token and status
 * message, then sets Succeeded or Failed and refreshes the layout on the UI thread. Literal
 * strings pass through Decode before use, and closing the dialog cancels the token and finishes
 * the status message.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Ixlerio;
using Ixlerio.Views;
using Xwt;
using WelreLio.Client;
using WelreLio.Common;
using WelreLio.Core;
using WelreLio.Core.Logging;
using WelreLio.Desktop.Controls;
using WelreLio.Desktop.Export;
using WelreLio.Desktop.UI;
using AppServices = WelreLio.Client.Services.ServiceRegistry;
namespace WelreLio.Desktop {
    class BrainDataExportDialog : DialogBase {
        readonly static ILogger logger = LogManager.GetLogger("BrainDataConnectedDialog");
        TextEntry filterEntry;
        ListBox exporterList;
        Button exportButton;
        Button openFolderButton;
        Button closeButton;
        IIxlerioWrapperView previewView;
        HBox previewBox;
        string descriptions;
        IBrainDataExporter selectedExporter;
        string exportPath;
        CheckBox flattenCheckBox;
        ExportResult exportResult;
        ExportState state;
        Guid operationId;
        StatusMessage statusMessage;
        List<IBrainDataExporter> exporters = new List<IBrainDataExporter>();
        MessageListView messageList;
        /// <summary>
        /// Time of the previous press on the exporter list, used to treat two presses within half a
        /// second as a double press.
        /// </summary>
        DateTime? lastPressTime;
        /// <summary>
        /// Shared by the background export task and OnClosed, so closing the dialog can signal a
        /// running export to stop.
        /// </summary>
        CancellationTokenSource cancellation;
        /// <summary>
        /// The state only moves forward: Selecting, then Exporting, then Failed or Succeeded.
        /// Nothing in this class sets it back to Selecting, so each dialog runs at most one export.
        /// </summary>
        enum ExportState {
            Selecting,
            Exporting,
            Failed,
            Succeeded,
        }
        BrainController controller;
        public BrainDataExportDialog(BrainController controller) {
            this.controller = controller;
            exporters = new List<IBrainDataExporter>() {
                new ArchiveExporter(),
                new DocumentExporter(),
                new OutlineExporter()
            };
            cancellation = new CancellationTokenSource();
            // Reads the whole embedded text resource from the assembly that holds ResourceAnchor
            // into descriptions, which GetDescription later searches by exporter name.
            using (Stream stream = Assembly.GetAssembly(typeof(ResourceAnchor)).GetManifestResourceStream(Decode("²\u0085\u0091¹qkxv1bHGP6& y\u001B\u001D\u001C\u001C\u0008õÀêúíðÎÊÍ\u009F¢\u00A0ø\u0089°Ä\u0085\u0080t", "\\Vª\u0089èYï^"))) {
                using (StreamReader reader = new StreamReader(stream)) {
                    descriptions = reader.ReadToEnd();
                }
            }
            // UpdateState reads the state and touches widgets that BuildUI creates, so these three
            // steps must keep this order.
            state = ExportState.Selecting;
            BuildUI();
            UpdateState();
        }
        void BuildUI() {
            base.Title = Localization.GetText(Decode("\n.-\u000B\u0019\u0006=éæâúû\u008DþØÌÓ£", "©Ê\u008AP\u0001dç"), 0, false);
            base.Width = 550;
            base.Padding = 0;
            VBox vBox = new VBox();
            Content = vBox;
            HBox row0 = new HBox();
            vBox.PackStart(row0);
            VBox vb1 = new VBox();
            // Each column asks for half the dialog width: 550 / 2 = 275 pixels.
            vb1.WidthRequest = this.Width / 2;
            vb1.Margin = 15;
            row0.PackStart(vb1);
            VBox vb2 = new VBox();
            vb2.WidthRequest = this.Width / 2;
            vb2.Margin = 15;
            vb2.MarginLeft = 0;
            row0.PackStart(vb2);
            exporterList = new StyledListBox();
            this.exporterList.HeightRequest = 220;
            // Row i of the list is labelled from exporters[i], so a selected row index can be used
            // directly to index exporters. The extension part is added only when Extension is not
            // null.
            for (int i = 0; i < this.exporters.Count; i++)
            {
                var extra = this.exporters[i].Extension != null
                    ? Decode("96", "÷\u008F«\u008BÞ0\u0095")
                        + this.exporters[i].Extension
                        + Decode("j", "Å")
                    : "";

                var col1 = Localization.GetText(this.exporters[i].NameKey, 0, false)
                    + Decode("\u008C", "N\u0082\rÎARé¯-6µ")
                    + extra;

                this.exporterList.Items.Add(col1);
            }
            vb1.PackStart(this.exporterList, true);
            exporterList.SelectionChanged += OnSelectionChanged;
            // A press counts as a double press when the toolkit reports MultiplePress == 2 or when
            // it comes under 0.5 s after the last one. For example, presses at t = 0 and t = 0.3 s
            // start the export, provided the export button is enabled. Presses are ignored while
            // the list is disabled, so no export can be started from here once one has begun.
            this.exporterList.ButtonPressed += (sender, args) => 
            {
                if(!exporterList.Sensitive) 
                {
                    return;
                }
                if (args.MultiplePress == 2 ||
                    (lastPressTime != null &&
                    DateTime.Now - lastPressTime.Value < TimeSpan.FromSeconds(0.5)))
                {
                    if (exportButton.Sensitive)
                    {
                        OnExportClicked(null, null);
                    }
                    args.Handled = true;
                }
                lastPressTime = DateTime.Now;
            };
            messageList = new MessageListView(
                controller.Session.Messages, 
                controller, 
                false, 
                false, 
                8, 
                MessageSeverity.Information);
            this.messageList.HeightRequest = 178;
            this.messageList.WidthRequest = 225;
            vb2.PackStart(this.messageList, true, false);
            var previewWidget = AppServices.Platform.CreateIxlerioView(ViewMode.Preview, true, out previewView);
            IxlerioStyle.ApplyDialogStyle(previewView.Editor);
            this.previewView.Editor.SetPadding(5, 5, 5, 5);
            previewView.Editor.MakeReadOnly();
            this.previewView.Editor.TextHeightRequest = 90;
            previewWidget.HeightRequest = 270;
            previewWidget.Margin = 1;
            previewBox = new HBox() { BackgroundColor = DialogColors.PreviewBackground };
            previewBox.PackStart(previewWidget, true);
            vb2.PackStart(previewBox);

            HBox hbox = new HBox()
            {
                MarginLeft = 15,
                MarginRight = 15,
                MarginBottom = 15
            };
            vBox.PackStart(hbox);
            
            closeButton = new DialogButton(Localization.GetText(Decode("¯\u0090\u009F\u009B\u0097", "Ó½¢p½to¢§"), 0, false));
            exportButton = new DialogButton(Localization.GetText(Decode(";ýüüèÕìÆ×Ñ«¬ü\u009C\u0098\u0097\u0081\u0087\u0088F~fmOI", "f\b<ËÉÅ\n"), 0, false));
            openFolderButton = new DialogButton(Localization.GetText(Decode(":þýûéÖíÙÖÒª«ý\u0089\u0089\u0087\u0098¤\u0098vy\u007Fnc][BR*", "Qw\u0097\u001F3ÆïÆ\u00A0"), 0, false));
            
            DialogBase.MatchWidths(closeButton, exportButton, openFolderButton);

            // The packing order differs by platform, which swaps the relative positions of the
            // export and close buttons.
            if (PlatformInfo.IsWindows)
            {
                hbox.PackEnd(exportButton);
                hbox.PackEnd(closeButton);
                hbox.PackEnd(openFolderButton);
            }
            else
            {
                hbox.PackEnd(closeButton);
                hbox.PackEnd(exportButton);
                hbox.PackEnd(openFolderButton);
            }
            closeButton.Clicked += OnCloseClicked;
            exportButton.Clicked += OnExportClicked;
            openFolderButton.Clicked += OnOpenFolderClicked;
            flattenCheckBox = new DialogCheckBox(Localization.GetText(Decode("ÝðñôûëùôðÈ¬©\u00AD«³ª\u0091\u009C", "ÓýÑ¬"), 0, false));
            hbox.PackStart(flattenCheckBox);

            // Runs the selection handler once with no row selected, so the preview is filled and
            // the export button starts disabled.
            OnSelectionChanged(this, EventArgs.Empty);
        }

        void OnSelectionChanged(object sender, EventArgs e)
        {
            // SelectedRow is -1 when no row is selected. In that case a generic description is
            // shown and exporting is blocked.
            if (exporterList.SelectedRow != -1) 
            {
                exportButton.Sensitive = true;
            
                var exporter = exporters[exporterList.SelectedRow];
                var typeName = Localization.GetText(exporter.NameKey, 0, false);
                var example = GetDescription(typeName);
                previewView.Editor.Document.SetText(
                    previewView.Editor.Document.FullRange, 
                    example);
                // Exporters that disable flattening force the checkbox off. Otherwise it is
                // enabled only when the controller has at least one selected item, and its current
                // state is left unchanged.
                if (exporter.DisablesFlatten)
                { 
                    flattenCheckBox.State = CheckBoxState.Off;
                    flattenCheckBox.Sensitive = false;
                }
                else
                {
                    flattenCheckBox.Sensitive = controller.SelectedItems.Count > 0;
                }
            }
            else
            {
                var typeName = GetDescription(Localization.GetText(Decode("", "SÕ6SÙ-\u001A9"), 0, false));
                previewView.Editor.Document.SetText(
                    previewView.Editor.Document.FullRange,
                    typeName);
                exportButton.Sensitive = false;
            }
        }

        string GetDescription(string typeName)
        {
            // Finds the first ordinal match of the type name wrapped in two decoded markers. The
            // returned text starts at that match, so it includes the markers and the name. Returns
            // null when there is no match.
            int extIndex = descriptions.IndexOf(Decode("i`", "ÓÛÕÇ·,F") + 
                typeName + 
                Decode("E\\", "yØ\u00ADoÔ¸ªD¹0ï"), 
                StringComparison.Ordinal);

            if (extIndex != -1)
            {
                string line = descriptions.Substring(extIndex);

                // When the first decoded marker occurs in the rest of the text, the text is cut at
                // the index of the marker decoded on the next line. This keeps one entry instead
                // of the whole remainder of the resource.
                if (line.IndexOf(Decode("¨±®·", "\u008FüV¢\"Ïy"), StringComparison.Ordinal) != -1)
                {
                    line = line.Substring(0, line.IndexOf(Decode("XA¾§", "\u009AÕ\r÷+¦7\u000C\u001CüÕÎYz*"), StringComparison.Ordinal));
                }
                // Only trailing '\n' characters are removed. Other whitespace, such as '\r',
                // stays.
                line = line.TrimEnd('\n');
                return line;
            }
            return null;
        }
		
        static string Decode(string text, string key)
        {
            // The four first key characters are summed into a seed, so a key needs at least four
            // characters. Each character is XORed with (seed + 7·index) % 255. For example, the
            // key "abcd" gives a seed of 394; index 0 uses 394 % 255 = 139 and index 1 uses 401 %
            // 255 = 146. Applying Decode again with the same key restores the input.
            char num = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chArray = text.ToCharArray();
            for (int index = 0; index < chArray.Length; ++index)
                chArray[index] = (char)(chArray[index] ^ (num + index * 7) % 255);
            return new string(chArray);
        }

        void UpdateState()
        {
            this.closeButton.Label = Localization.GetText(this.state != BrainDataExportDialog.ExportState.Succeeded ? Decode("þ¶¾¥·±È®\u0095\u0095`o}",
                "hã¸·éê\u0016R¯") : Decode("ÍãéÐÄÜ\u0097\u0083«¡¦¹", "'Á!\u0085\""), 0, false);
            // Exporting and Failed share one layout. Succeeded differs only by showing the
            // open-folder button. The list is disabled in every state except Selecting.
            switch (this.state)
            {
                case ExportState.Selecting:
                    this.messageList.Visible = false;
                    this.openFolderButton.Visible = false;
                    this.previewBox.Visible = true;
                    this.exporterList.Sensitive = true;
                    this.flattenCheckBox.Visible = true;
                    break;
                case ExportState.Exporting:
                case ExportState.Failed:
                    this.exportButton.Visible = false;
                    this.openFolderButton.Visible = false;
                    this.messageList.Visible = true;
                    this.previewBox.Visible = false;
                    this.exporterList.Sensitive = false;
                    this.flattenCheckBox.Visible = false;
                    break;
                case ExportState.Succeeded:
                    this.exportButton.Visible = false;
                    this.openFolderButton.Visible = true;
                    this.messageList.Visible = true;
                    this.previewBox.Visible = false;
                    this.exporterList.Sensitive = false;
                    this.flattenCheckBox.Visible = false;
                    break;
            }
        }

        void OnCloseClicked(object sender, EventArgs e)
        {
            this.Close();
        }

        protected override void OnClosed()
        {
            // Cancelling first lets a running export see the token. ClearStatus then posts the
            // status message as Finished, so later UpdateStatus calls from the task find no
            // message and do nothing.
            this.cancellation.Cancel();
            this.ClearStatus();
            this.previewView.Release();
            base.OnClosed();
        }
        
		void OnOpenFolderClicked(object sender, EventArgs e)
		{
            AppServices.Platform.OpenFolder(this.exportPath);
		}

		void OnExportClicked(object sender, EventArgs e)
		{
            // Relies on the list row order matching exporters. The callers only reach here when a
            // row is selected, because the export button is disabled otherwise.
            this.selectedExporter = this.exporters[this.exporterList.SelectedRow];
            var includedColumns = new List<string>();
            var header = PlatformInfo.IsWindows ? this.selectedExporter.Extension : Decode("\u008C\u0083", "räÛs¬å\u007FÖ") + this.selectedExporter.Extension;
            includedColumns.Add(header);
            // Reset before the dialogs so that a cancelled picker leaves no earlier path behind.
            this.exportPath = "";
            if(!this.selectedExporter.ExportsToFile)
            {
                var folderDialog = new Xwt.SelectFolderDialog(Localization.GetText(Decode("X\\[]K4\u0003'40\u000C\r_+\u001Aêè÷ïäÆÜÓÛ·\u0088º»\u008D\u0087\u0088¢\u0094q`v", "àf\u008AKÏ\u0099¯G"), 0, false));
                folderDialog.Multiselect = false;
                folderDialog.CanCreateFolders = true;
                if (!folderDialog.Run(AppWindows.MainWindow))
                {
                    return;
                }
                // An existing folder that is not empty is rejected with an error and the export
                // does not start. A new or empty folder is accepted.
                if (Directory.Exists(folderDialog.Folder) && 
                    !FolderHelper.IsEmpty(folderDialog.Folder))
                {

                    AppServices.Messages.ShowError(Localization.GetText(Decode("VbQG]By-*>6\u0007I:\u001C\u0008ïï", ")m~pgwgiê¿¹"), 0, false), 
                        Localization.GetText(Decode("¦©§è·è¼Ó£ÒËÈ", "|ñ\u000BÆm\u0097"), 0, false));
                    return;
                }
                this.exportPath = folderDialog.Folder;
            }
            else
            {
                var fileDialog = new Xwt.SaveFileDialog(Localization.GetText(Decode("gQ@XL1\u0008:;\r\u0007\u0008X.áç÷úÔáÇÙÙ\u0087£°´°\u0081¹\u009D\u008Foo", "!Võ´s\u0016 ·z"), 0, false));
                // The suggested file name is a decoded prefix, the current time in a decoded
                // format, a decoded separator and the exporter extension.
                fileDialog.InitialFileName = Decode("jNM+9&y", "1&fq{^\rõ\\[ª9") +
                    System.DateTime.Now.ToString(Decode("&\u001F\u0014\rVÏÄ½óú", "òÒõëåwªÎ\u001F")) +
                    Decode("¯",
                    "öÞ\u0097\u0014¡°s_`") + this.selectedExporter.Extension;
                if (!fileDialog.Run(AppWindows.MainWindow))
                {
                    return;
                }
                this.exportPath = fileDialog.FileName;
                // Any existing file at the chosen path is deleted before the export starts.
                if (File.Exists(this.exportPath))
                {
                    File.Delete(this.exportPath);
                }
            }
            this.StartExport();
        }

        void StartExport()
        {
            // The layout switches to Exporting on the UI thread before the task starts.
            // ClearStatus finishes any previous status message.
            this.state = BrainDataExportDialog.ExportState.Exporting;
            this.UpdateState();
            this.ClearStatus();
            // The checkbox is read here on the UI thread, so the background task only uses the
            // captured value.
            var flatten = flattenCheckBox.State == CheckBoxState.On;
            // If the token is already cancelled when the task is scheduled, Task.Run does not run
            // the body at all.
            TaskLogging.EnableExceptionLogging(Task.Run(() =>
            {
                try
                {
                    // A fresh operation id and an Active status message are created for this run.
                    // The status is posted with progress 0 and then passed to the exporter to
                    // report through.
                    this.operationId = Guid.NewGuid();
                    this.statusMessage = StatusMessage.Create("", controller.BrainId, StatusMessage.State.Active, StatusCategory.General);
                    this.statusMessage.OperationId = this.operationId;
                    this.statusMessage.Severity = MessageSeverity.Information;
                    this.statusMessage.Status = StatusMessage.State.Active;
                    UpdateStatus(Localization.GetText(Decode("vB1'=\"\u0019\r\n\u001E\u0016ç©ÝáýÑÞØÖØ\u0083µ¤´\u0090\u009D", "Ëâ×\u009CäØû\u0090évG"), 0, false), 0);
                    this.exportResult = selectedExporter.Export(
                        controller,
                        this.operationId,
                        this.exportPath,
                        flatten,
                        this.cancellation.Token,
                        this.statusMessage);
                    // A non-empty ErrorMessage is posted as the final status. Otherwise a
                    // localized completion text is posted. Both final posts use progress -1.
                    if (!String.IsNullOrEmpty(this.exportResult.ErrorMessage))
                    {
                        UpdateStatus(
                            this.exportResult.ErrorMessage, 
                           -1);
                    }
                    else
                    {
                        UpdateStatus(
                            Localization.GetText(Decode("LhgqWXwS $ 1s!\u0013\u0002\u0016òóÍúñÓÆÔÌÚ", "eóÏßÕz\u00052\u00191X"), 0, false), 
                            -1);
                    }
                }
                catch (Exception ex)
                {
                    // The full exception is logged, and a localized header followed by the
                    // exception message is posted as the status.
                    logger.Error(LogText.Format(Decode("ëîêí", "]\u0098\u0094:") + string.Format("{0}", ex)), 343);
                    UpdateStatus(Localization.GetText(Decode("éâèë", "Ó¢\u008B)Æ\u0014"), 0, false) + Environment.NewLine + ex.Message, -1);
                }
                // An exception leaves exportResult unset, so the null-conditional check gives
                // Failed. Only a result with Succeeded true gives Succeeded.
                this.state = this.exportResult?.Succeeded == true ? BrainDataExportDialog.ExportState.Succeeded : BrainDataExportDialog.ExportState.Failed;
                // The state is written on the worker thread, but the widgets are changed only
                // inside Application.Invoke, on the UI thread.
                Xwt.Application.Invoke(() =>
                {
                    this.UpdateState();
                }, true);
            }, cancellation.Token));
        }

        void ClearStatus()
        {
            // Resets the operation id and publishes the message once more as Finished before
            // dropping it. Calling this twice is harmless because the second call finds null.
            this.operationId = Guid.Empty;
            if (this.statusMessage != null)
            {
                this.statusMessage.Status = StatusMessage.State.Finished;
                AppServices.Messages.Post(this.statusMessage);
                this.statusMessage = null;
            }
        }

        void UpdateStatus(string text, int progress)
        {
            // Does nothing when no status message exists, for example before StartExport creates
            // one or after ClearStatus has dropped it.
            if (this.statusMessage == null)
            {
                return;
            }
            this.statusMessage.Text = text;
            this.statusMessage.Progress = progress;
            AppServices.Messages.Post(this.statusMessage);
        }
    }
}
