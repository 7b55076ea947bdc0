/*
 * Runs a dialog where the user picks one of three brain exporters, reads that format's
 * description, chooses a destination and then watches the export run in the background. The
 * embedded description text is loaded before the layout is built, because building the layout
 * already asks for a description. The list row index picks the exporter from the exporters list.
 * ExportState drives which widgets UpdateState shows, and that state moves from Selecting to
 * Exporting and then to Completed or Failed. The background task writes the shared fields
 * exportResult, progressItem and state, and marshals its final UpdateState back to the UI thread.
 * Closing the dialog cancels the shared token and closes any progress item still open.
 */
using System;
using Xwt;
using System.IO;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;
using System.Threading;
using Ixlerio.Wrappers;
using WelreLio.Common;
using WelreLio.Views;
using WelreLio.DataExport.Progress;
using WelreLio.Diagnostics.Logging;

namespace WelreLio.DataExport
{
    class ExportBrainDialog : DialogWindow
    {
        TextEntry nameEntry;
        ListBox formatList;
        Button exportButton;
        Button openButton;
        Button cancelButton;
        IIxlerioWrapperView descriptionView;
        HBox descriptionBox;
        /// <summary>
        /// Full text of the embedded description resource. GetDescription cuts one format's section
        /// out of it.
        /// </summary>
        string descriptionsText;
        CheckBox selectedOnlyCheckBox;
        /// <summary>
        /// Stays null until an export returns, so a throwing exporter leaves it null.
        /// </summary>
        BrainDataExporters.ExportResult exportResult;
        Guid operationId;
        ProgressItem progressItem;
        ProgressPanel progressPanel;
        /// <summary>
        /// Time of the last press on the format list while the list was sensitive. Used to detect
        /// double clicks that MultiplePress misses.
        /// </summary>
        DateTime? lastClickTime;
        /// <summary>
        /// One source serves the whole dialog. It is passed to Task.Run and to the exporter, and
        /// OnClosed cancels it.
        /// </summary>
        CancellationTokenSource cancellationSource;
        BrainViewBase brainView;
        ExportState state;
        BrainDataExporters.IBrainDataExporter selectedExporter;
        /// <summary>
        /// Either a folder or a file path, depending on the chosen exporter's ExportsToSingleFile.
        /// Open reuses it.
        /// </summary>
        string exportPath;
        /// <summary>
        /// Replaced in the constructor. The list order there fixes which row maps to which
        /// exporter.
        /// </summary>
        List<BrainDataExporters.IBrainDataExporter> exporters = new List<BrainDataExporters.IBrainDataExporter>();

        public ExportBrainDialog(BrainViewBase view)
        {
            brainView = view;
            // Row i of formatList is built from exporters[i], and both selection handlers index
            // this list by SelectedRow.
            exporters = new List<BrainDataExporters.IBrainDataExporter> { new BrainDataExporters.JsonBrainExporter(), new BrainDataExporters.HtmlBrainExporter(), new BrainDataExporters.CsvBrainExporter() };
            cancellationSource = new CancellationTokenSource();
            // Must run before BuildLayout, which calls OnFormatSelectionChanged and so
            // GetDescription on descriptionsText.
            using (Stream manifestResourceStream = Assembly.GetAssembly(typeof(ResourceAnchor)).GetManifestResourceStream(Unscramble(":\u001D\u0019Áøðññ\u0088éÑÈ©½¿§ð\u00A0\u0094\u0083\u0095p}XrrUxVB5\u0017*8p18\\\røó", "Âô.\u0088\u008A£Ð0õ~ôj\u008D")))
            {
                using (StreamReader streamReader = new StreamReader(manifestResourceStream))
                {
                    descriptionsText = streamReader.ReadToEnd();
                }
            }
            state = ExportState.Selecting;
            BuildLayout();
            // UpdateState needs the widgets that BuildLayout creates, so it comes last.
            UpdateState();
        }

        /// <summary>
        /// XORs each character with a mask that depends on its position. The key only feeds the
        /// seed.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            // Only the first four key characters count. Their sum is cast to char, so it wraps at
            // 65536, and keys with the same four-character sum give the same result.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // % binds tighter than ^, so the mask is (seed + 7i) % 255 and lies in 0..254.
                // With seed 300, character 0 is XORed with 45 and character 1 with 52.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        private void BuildLayout()
        {
            this.Title = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("ÀôãõÓÜëßÜ¨¤µ÷´\u008E\u009A\u0099\u0099", "\u0097ÎÕIÄS"), 0, false);
            base.Width = 550;
            base.Padding = 0;
            VBox content = new VBox();
            Content = content;
            HBox hBox = new HBox();
            content.PackStart(hBox);
            // Each column asks for half the dialog width, 275 of 550, with a 15 margin.
            VBox vBox = (new VBox { WidthRequest = this.Width / 2, Margin = 15.0 });
            hBox.PackStart(vBox);
            VBox vBox2 = (new VBox { WidthRequest = this.Width / 2, Margin = 15.0, MarginLeft = 0.0 });
            hBox.PackStart(vBox2);
            formatList = (new ThemedListBox
            {
                HeightRequest = 220.0
            });
            for (int i = 0; i < exporters.Count; i++)
            {
                // Only exporters that report a FileExtension get it appended to their label.
                // Others show just the localized name plus separator.
                string text = ((exporters[i].FileExtension != null) ? (Unscramble("Õ+", "\u001C»¼iL6\u001B") + exporters[i].FileExtension + Unscramble("\u0002", "fS\u0085ë·îß")) : "");
                string text2 = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(exporters[i].DisplayName, 0, false) + Unscramble("\u007F", "4eãá\nØ\u0086â#\u0097\u0098Pó¶Rh") + text;
                formatList.Items.Add(text2);
            }
            vBox.PackStart(formatList, true);
            formatList.SelectionChanged += OnFormatSelectionChanged;
            // A press counts as a double click when MultiplePress is 2 or it follows the previous
            // press within 0.5 s. It starts the export only if exportButton is sensitive, which
            // means a row is selected.
            formatList.ButtonPressed += delegate (object sender, ButtonEventArgs args)
            {
                if (formatList.Sensitive)
                {
                    if (args.MultiplePress == 2 || (lastClickTime.HasValue && DateTime.Now - lastClickTime.Value < TimeSpan.FromSeconds(0.5)))
                    {
                        if (exportButton.Sensitive)
                        {
                            OnExportClicked(null, null);
                        }

                        args.Handled = true;
                    }

                    // Updated on every press, so a third quick press also counts as a double
                    // click.
                    lastClickTime = DateTime.Now;
                }
            };
            // The panel is limited to Export-category items, which is the category StartExport
            // gives its progress item.
            progressPanel = (new ProgressPanel(((BrainView)brainView).Session.ProgressCenter, brainView, false, false, 8, ProgressCategory.Export)
            {
                HeightRequest = 178.0,
                WidthRequest = 225.0
            });
            vBox2.PackStart(progressPanel, true, false);
            Widget widget = DesktopPlatform.Shell.CreateWrapperView(Ixlerio.WrapperViewKind.Document, true, out descriptionView);
            ViewerTheme.Apply(descriptionView.Viewer);
            descriptionView.Viewer.SetPadding(5, 5, 5, 5);
            descriptionView.Viewer.HideScrollbars();
            descriptionView.Viewer.ZoomPercent = 90;
            widget.HeightRequest = 270.0;
            widget.Margin = 1.0;
            descriptionBox = new HBox
            {
                BackgroundColor = ThemeColors.Separator
            };
            descriptionBox.PackStart(widget, true);
            vBox2.PackStart(descriptionBox);
            HBox hBox2 = new HBox
            {
                MarginLeft = 15.0,
                MarginRight = 15.0,
                MarginBottom = 15.0
            };
            content.PackStart(hBox2);
            cancelButton = new DialogButton(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("_Q_FV.i\r42\0\u000F\u001D", "Ã_ë\u000E0Ü¦\u0090ü_aò"), 0, false));
            exportButton = new DialogButton(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("Ìèçñ×Ø÷Ó\u00A0¤\u00A0±ó¡\u0093\u0082\u0096s|MciPD\\", "ï¤¹;\u0090@V\u0089:©"), 0, false));
            openButton = new DialogButton(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("]gVBFO\u0006 1;1\u0002B \u0012îÿÝóîÑÇÆûµ³ºº²", ""), 0, false));
            DialogWindow.EqualizeButtonWidths(new Widget[] { cancelButton, exportButton, openButton });
            // PackEnd puts the first packed widget at the far right. On Mac, Export ends up
            // rightmost and Cancel is rightmost elsewhere. Open is packed last in both cases and
            // sits to their left.
            if (WelreLio.Common.Platform.IsMac)
            {
                hBox2.PackEnd(exportButton);
                hBox2.PackEnd(cancelButton);
                hBox2.PackEnd(openButton);
            }
            else
            {
                hBox2.PackEnd(cancelButton);
                hBox2.PackEnd(exportButton);
                hBox2.PackEnd(openButton);
            }
            cancelButton.Clicked += OnCancelClicked;
            exportButton.Clicked += OnExportClicked;
            openButton.Clicked += OnOpenClicked;
            selectedOnlyCheckBox = (new ThemedCheckBox(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("", "ü$R¾¼ì/8"), 0, false)));
            hBox2.PackStart(selectedOnlyCheckBox);
            // Runs the handler once so the export button and description match the list's starting
            // selection.
            OnFormatSelectionChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Keeps the export button, the description and the "selected only" checkbox in line with
        /// the chosen row.
        /// </summary>
        private void OnFormatSelectionChanged(object sender, EventArgs e)
        {
            if (formatList.SelectedRow != -1)
            {
                exportButton.Sensitive = true;
                BrainDataExporters.IBrainDataExporter brainDataExporter = exporters[formatList.SelectedRow];
                string text = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(brainDataExporter.DisplayName, 0, false);
                string content = GetDescription(text);
                descriptionView.Viewer.Document.SetText(descriptionView.Viewer.Document.DefaultFormat, content);
                // Exporters that disable the option also force the checkbox off, so a hidden
                // earlier choice cannot reach StartExport.
                if (brainDataExporter.DisablesSelectionOption)
                {
                    selectedOnlyCheckBox.State = CheckBoxState.Off;
                    selectedOnlyCheckBox.Sensitive = false;
                }
                else
                {
                    // Enabled only while the brain view has selected thoughts.
                    selectedOnlyCheckBox.Sensitive = ((BrainView)brainView).SelectedThoughts.Count > 0;
                }
            }
            else
            {
                // With no row selected, the description for a fixed localized name is shown
                // instead.
                string content2 = GetDescription(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("", ""), 0, false));
                descriptionView.Viewer.Document.SetText(descriptionView.Viewer.Document.DefaultFormat, content2);
                exportButton.Sensitive = false;
            }
        }

        /// <summary>
        /// Finds the heading marker, then the name, then the closing marker, with an ordinal
        /// search. The section runs from that heading, which is kept, up to the first end marker
        /// after it. Trailing newlines are removed. Returns null when the heading is absent.
        /// </summary>
        private string GetDescription(string formatName)
        {
            int num = descriptionsText.IndexOf(Unscramble("KB", "Ñþ4\\nO\u0001[á") + formatName + Unscramble("¼·", "ª×/äg¬\u0003°é¦"), StringComparison.Ordinal);
            if (num != -1)
            {
                string text = descriptionsText.Substring(num);
                if (text.IndexOf(Unscramble("ÆÏÄ,", "'jÕ\u0084d£"), StringComparison.Ordinal) != -1)
                {
                    text = text.Substring(0, text.IndexOf(Unscramble("ØÁ9&", "YG!4KéQ"), StringComparison.Ordinal));
                }

                text = text.TrimEnd('\n');
                return text;
            }

            return null;
        }

        private void UpdateState()
        {
            // Only the Completed state gets a different cancel-button label.
            cancelButton.Label = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText((state != ExportState.Completed) ? Unscramble("E{ahLD\u001F{^(.17", "m(\u0094ÜAM8)") : Unscramble("\u00c2" + "ۋ𠠎ُ т̐Ϗя", "Õ`\u009AO"), 0, false);
            switch (state)
            {
                default:
                    return;
                // exportButton is not touched here. It keeps the visibility it was created with.
                case ExportState.Selecting:
                    progressPanel.Visible = false;
                    openButton.Visible = false;
                    descriptionBox.Visible = true;
                    formatList.Sensitive = true;
                    selectedOnlyCheckBox.Visible = true;
                    break;
                case ExportState.Exporting:
                // Failed shares the Exporting layout, so the error message reported into the
                // progress panel stays in view.
                case ExportState.Failed:
                    exportButton.Visible = false;
                    openButton.Visible = false;
                    progressPanel.Visible = true;
                    descriptionBox.Visible = false;
                    formatList.Sensitive = false;
                    selectedOnlyCheckBox.Visible = false;
                    break;
                case ExportState.Completed:
                    exportButton.Visible = false;
                    // Open appears only after a successful export, when exportPath names the
                    // written output.
                    openButton.Visible = true;
                    progressPanel.Visible = true;
                    descriptionBox.Visible = false;
                    formatList.Sensitive = false;
                    selectedOnlyCheckBox.Visible = false;
                    break;
            }
        }

        private void OnCancelClicked(object sender, EventArgs e)
        {
            base.Close();
        }

        /// <summary>
        /// Cancelling first lets a running exporter see the token before its progress item is
        /// closed and the viewer is released.
        /// </summary>
        protected override void OnClosed()
        {
            cancellationSource.Cancel();
            ClearProgress();
            descriptionView.Release();
            base.OnClosed();
        }

        private void OnOpenClicked(object sender, EventArgs e)
        {
            DesktopPlatform.Shell.OpenPath(exportPath);
        }

        /// <summary>
        /// Reached from the button or a list double click. Both paths require a selected row, so
        /// SelectedRow is a valid index.
        /// </summary>
        private void OnExportClicked(object sender, EventArgs e)
        {
            selectedExporter = exporters[formatList.SelectedRow];
            List<string> list = new List<string>
            {
                WelreLio.Common.Platform.IsMac ? selectedExporter.FileExtension : Unscramble("F]", "`ÒPèÖ\\\u0001I^\\\u0088)ò\u0091") + selectedExporter.FileExtension
            };
            exportPath = "";
            // Multi-file exporters get a folder. An existing non-empty folder is rejected with an
            // error, and the dialog stays in Selecting.
            if (!selectedExporter.ExportsToSingleFile)
            {
                Xwt.SelectFolderDialog selectFolderDialog = new Xwt.SelectFolderDialog(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("\r7&2\u0016\u001F6\u0010áëáò²ðÏÝÝÜ²\u008B»·\u0086\u008C\u0082³\u0097ga{|v@D[[", ""), 0, false))
                {
                    Multiselect = false,
                    CanCreateFolders = true
                };
                // Dismissing either picker returns early with no state change, leaving exportPath
                // empty.
                if (!selectFolderDialog.Run(this.OwnerView.Window))
                {
                    return;
                }

                if (Directory.Exists(selectFolderDialog.Folder) && !DirectoryHelper.IsEmpty(selectFolderDialog.Folder))
                {
                    DesktopPlatform.UiServices.ShowError(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("HlkM[DsW$ <=O<\u0006\u0002\u0011á", ""), 0, false), global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("⅛⅟Ⅻ⅜⅘⅚⅒⅕Ⅿⅉ↑…‼⁑܀܇܋܂ܛܚܖܲͤ͘", "ÜC[\u0008äb\no\u0088\u0082Ñ&(}Ut"), 0, false));
                    return;
                }

                exportPath = selectFolderDialog.Folder;
            }
            else
            {
                Xwt.SaveFileDialog saveFileDialog = new Xwt.SaveFileDialog(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("Ť", "\u001B¥R\u009F"), 0, false))
                {
                    // The suggested name is a prefix, the current time in a fixed format, a
                    // separator and the exporter's extension.
                    InitialFileName = Unscramble("ïÉÈÐ´¹ô", "") + DateTime.Now.ToString(Unscramble("SHAFk\0\u0019v\u0006\r", "")) + Unscramble("ë", "ÆU|-\u0008fñ") + selectedExporter.FileExtension
                };
                if (!saveFileDialog.Run(this.OwnerView.Window))
                {
                    return;
                }

                exportPath = saveFileDialog.FileName;
                // Any existing file at the chosen path is deleted before the export starts.
                if (File.Exists(exportPath))
                {
                    File.Delete(exportPath);
                }
            }

            this.StartExport();
        }

        /// <summary>
        /// Moves the UI to Exporting, then runs the exporter on a pool thread.
        /// </summary>
        private void StartExport()
        {
            state = ExportState.Exporting;
            UpdateState();
            this.ClearProgress();
            // Read on the UI thread before the task starts, so the worker never touches the
            // widget.
            bool selectedOnly = selectedOnlyCheckBox.State == CheckBoxState.On;
            // If the token is already cancelled when Task.Run schedules the task, the delegate
            // does not run at all.
            WelreLio.Diagnostics.TaskLogging.EnableExceptionLogging(Task.Run(delegate
            {
                try
                {
                    operationId = Guid.NewGuid();
                    // A fresh operation id and progress item are made for each run. ReportProgress
                    // publishes them, first at 0 % and then at -1 for the final message.
                    progressItem = ProgressItem.Create("", ((BrainView)brainView).Identifier, ProgressItem.ProgressState.Active, ProgressKind.Default);
                    progressItem.OperationId = operationId;
                    progressItem.Category = ProgressCategory.Export;
                    progressItem.State = ProgressItem.ProgressState.Active;
                    ReportProgress(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("dP_YO0\u000F;8\u000C\u0008\t[/÷ëãìöÈÊñÃ²¦¢£", ""), 0, false), 0);
                    // Blocks this worker until the exporter returns. The exporter gets the same
                    // token and progress item.
                    exportResult = selectedExporter.Export(brainView, operationId, exportPath, selectedOnly, cancellationSource.Token, progressItem);
                    // A non-empty ErrorMessage replaces the success message. Success itself is
                    // judged separately from Succeeded.
                    if (!string.IsNullOrEmpty(exportResult.ErrorMessage))
                    {
                        ReportProgress(exportResult.ErrorMessage, -1);
                    }
                    else
                    {
                        ReportProgress(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("ɕˏʏɑʙˋŞɛʚЍ", "ÒX\u000C¬Xqýjn±"), 0, false), -1);
                    }
                }
                catch (Exception exception)
                {
                    Log.Error(LogText.Format(Unscramble("é\u00AD¯©¨º\u0085\u0099\u0091\u009F#lpqsS_Q\u001B&<\">0\u0002L\u0016\u0002ñçýâ§\u0084", "") + exception, Array.Empty<object>()), 343);
                    ReportProgress(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("", "g\u0086\u0094Q"), 0, false) + Environment.NewLine + exception.Message, -1);
                }

                // Every state after Selecting hides Export and makes the list insensitive, so a
                // dialog exports at most once. A null exportResult here therefore means Export
                // threw, which gives Failed.
                state = (exportResult?.Succeeded ?? false) ? ExportState.Completed : ExportState.Failed;
                // Widgets may only change on the UI thread, so the state is applied through
                // Application.Invoke.
                Xwt.Application.Invoke(delegate
                {
                    UpdateState();
                }, true);
            }, cancellationSource.Token));
        }

        /// <summary>
        /// Marks the current item Closed and publishes that, then forgets it. This runs before each
        /// export and when the dialog closes.
        /// </summary>
        private void ClearProgress()
        {
            operationId = Guid.Empty;
            if (progressItem != null)
            {
                progressItem.State = ProgressItem.ProgressState.Closed;
                DesktopPlatform.UiServices.UpdateProgress(progressItem);
                progressItem = null;
            }
        }

        /// <summary>
        /// Does nothing once ClearProgress has nulled the item, so messages from a task still
        /// running after close are dropped.
        /// </summary>
        private void ReportProgress(string message, int percent)
        {
            if (progressItem != null)
            {
                progressItem.Message = message;
                progressItem.Percent = percent;
                DesktopPlatform.UiServices.UpdateProgress(progressItem);
            }
        }

        private static readonly ILogger Log = LogManager.GetLogger(Unscramble("ÁôÆèÃÙÖ¨ã\u0090¾\u0091\u0082\u0084\u0098\u008E(HlkM[DsW$ <=", "\u0007ø5`¯l0"));

        /// <summary>
        /// Selecting leads to Exporting, which ends in Completed or Failed. UpdateState maps each
        /// value to a widget layout.
        /// </summary>
        private enum ExportState
        {
            Selecting = 0,
            Exporting = 1,
            Failed = 2,
            Completed = 3,
        }
    }
}
