/*
 * A window that lets the user pick one of a fixed list of brain-data exporters, shows a text
 * description for the selected one, asks where to write the output, and runs the export on a
 * background task. The constructor fills the exporter list and loads the descriptions text before
 * building the widgets, because building the list and the first selection refresh both read them.
 * After that, control moves from the export button to a folder or file chooser, then to
 * StartExport. StartExport runs the exporter with a shared cancellation token and progress
 * notification, then sets the state that UpdateView turns into visible controls. Closing the
 * window cancels the token and finishes any open notification.
 */
using Ixlerio;
using Ixlerio.______x_xx____xxx_xx_x_;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using WelreLio._____x__x__x__xxx_______;
using WelreLio._____x__x__x_xx___x_x_;
using WelreLio._____x__x__x__xxx_______.__x_xxx_x__x_x___x_x_x;
using WelreLio._xx_x_____x___x;
using WelreLio._xxxx__x_xxx_x_x_x___x__.__xxx___xxx____xxx____xx;
using WelreLio._xxxx__x_xxx_x_x_x___x__.___x__x___xxx______xx_x;
using WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx;
using WelreLio._____x__x__x_xx___x_x_.__x___x______xxx______;
using Xwt;

namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
    class _x__x_xxx___x__x_x__xxxx : _xx_xx_xx_x__x_x___x_xxx
    {
        /// <summary>
        /// Shared by all instances; written to only when an export throws.
        /// </summary>
        static readonly _____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.ILogger Log = _____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__xx_x_xxxx__x_x_x__x.GetLogger(Decode("*íéÑèÀÁÁ\u0098ù¡¸¹\u00AD\u008F\u0097À°\u0084td`mdNOYS$", "Pdß^ù"));

        /// <summary>
        /// Ready holds until an export starts. Running lasts while the background task works. When
        /// the task ends, it moves to Completed if the result reports success, and to Stopped
        /// otherwise.
        /// </summary>
        enum ExportState
        {
            Ready,
            Running,
            Stopped,
            Completed,
        }

        TextEntry entry;
        ListBox formatList;
        Button exportButton;
        Button openButton;
        Button cancelButton;
        IIxlerioWrapperView previewView;
        HBox previewBox;
        string descriptionsText;
        CheckBox selectionOnlyCheckBox;

        /// <summary>
        /// Written by the background task; its success flag decides between Completed and Stopped.
        /// </summary>
        ExportResult exportResult;
        List<IBrainDataExporter> exporters = new List<IBrainDataExporter>();
        /// <summary>
        /// A new value for each run, tied to the progress item, and reset to Guid.Empty by
        /// ClearProgress.
        /// </summary>
        Guid exportId;
        _____x__x__x__xxx_______.__xx__x_x__x_xxx_x____x_ progressItem;
        _x_xx___x___x__x_x__x__x progressBar;
        /// <summary>
        /// Time of the last press on the format list, used to detect a double click when the
        /// toolkit does not report one.
        /// </summary>
        DateTime? lastClickTime;
        /// <summary>
        /// One token source for the whole life of the window, passed both to Task.Run and to the
        /// exporter, and cancelled in OnClosed.
        /// </summary>
        CancellationTokenSource cancellationSource;
        _xx_x_____x___x._xx_xx_x_xxx_xxxxxxxxxx brain;
        ExportState state;
        IBrainDataExporter currentExporter;
        /// <summary>
        /// Empty until a destination is chosen; the open button uses it once the state is
        /// Completed.
        /// </summary>
        string exportPath;

        public _x__x_xxx___x__x_x__xxxx(_xx_x_____x___x._xx_xx_x_xxx_xxxxxxxxxx brainInstance)
        {
            brain = brainInstance;

            // Row indexes in formatList match indexes in this list, so the order here is the order
            // of the rows.
            exporters = new List<IBrainDataExporter>
            {
                new __x____x_x___xx___x_x__(),
                new __x___x_xx_xx_x_x____x_(),
                new _____x_xx_x_xx__xx_x(),
            };

            cancellationSource = new CancellationTokenSource();

            // Reads the whole embedded resource text once; GetDescription searches it for each
            // exporter's section.
            using (var stream = Assembly.GetAssembly(typeof(BrainImportDialog)).GetManifestResourceStream(Decode("", "ñï-=Mëj\u009B")))
            using (var reader = new StreamReader(stream))
                descriptionsText = reader.ReadToEnd();

            state = ExportState.Ready;

            BuildUi();
            // Must follow BuildUi because it changes the visibility of the controls it creates; in
            // Ready it hides the progress bar and the open button.
            UpdateView();
        }

        void BuildUi()
        {
            Title = _____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Decode("_êÛØéÌßýö¿ó©¯¹¥®±±£§×ÉÏÖÂÀÎÅ£´®", "\u0083ö¤ú"), 0);
            Width = 550;
            Padding = 0;

            var mainBox = new VBox();
            Content = mainBox;

            var columnsBox = new HBox();
            mainBox.PackStart(columnsBox);

            // Each column asks for half the window width, 550 / 2 = 275.
            var leftColumn = new VBox { WidthRequest = Width / 2, Margin = 15 };
            columnsBox.PackStart(leftColumn);

            var rightColumn = new VBox { WidthRequest = Width / 2, Margin = 15, MarginLeft = 0 };
            columnsBox.PackStart(rightColumn);

            formatList = new _xx__xxxx_xx_x_________ { HeightRequest = 220 };

            for (var index = 0; index < exporters.Count; index++)
            {
                // The extension part is left empty when the exporter has no extension, so the row
                // shows only the translated name and the separator.
                var extensionText = exporters[index]._xxx___xx_xx__x_xxx_x__x != null ? Decode("Ö(", "Eï¦#ð\u001CMZ¥¸") + exporters[index]._xxx___xx_xx__x_xxx_x__x + Decode("\r", "\u00198\u008DE") : "";
                var itemText = _____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(exporters[index]._x_x___x______xxxxx__x, 0) + Decode("õ", "bæ\u000C\u0080ÃÃ*sè") + extensionText;

                formatList.Items.Add(itemText);
            }

            leftColumn.PackStart(formatList, true);
            formatList.SelectionChanged += OnSelectionChanged;

            // Counts as a double click when the toolkit reports MultiplePress 2, or when the last
            // press was under 0.5 s ago. Example: presses at t=0 and t=0.3 start the export if the
            // export button is enabled. lastClickTime is updated on every handled press, so a
            // third press within 0.5 s also triggers. Presses while the list is insensitive are
            // ignored without updating it.
            formatList.ButtonPressed += (sender, args) =>
            {
                if (!formatList.Sensitive)
                    return;

                if (args.MultiplePress == 2 || lastClickTime != null && DateTime.Now - lastClickTime.Value < TimeSpan.FromSeconds(0.5))
                {
                    if (exportButton.Sensitive)
                        OnExportClicked(null, null);

                    args.Handled = true;
                }

                lastClickTime = DateTime.Now;
            };

            // Hidden in Ready by UpdateView and shown once an export starts.
            progressBar = new _x_xx___x___x__x_x__x__x(brain._xx_x_xx___xx____xxxxx.UserId, brain, false, false, 8, _____x__x__x__xxx_______.____xx_xxxxxxxxxxx_xxx__._x_x____x__x__x__x____) { HeightRequest = 178, WidthRequest = 225 };
            rightColumn.PackStart(progressBar, true, false);

            var previewWidget = _x_xx__xx__x_xxx___x_xx_.Platform._x_x_xx_x__xx_x___x_x(Ixlerio.__xx__xxxx_x_____xxxxxx.GtkWrapper, true, out previewView);
            ___xxx__xx_____x_x_xxxxx.______x___xxx_xx________(previewView._xxx_xx__x___x_x_x____x);
            previewView._xxx_xx__x___x_x_x____x.__xx_xxx__x_xx_xx_xx_x(5, 5, 5, 5);
            previewView._xxx_xx__x___x_x_x____x._xxx____x_x_____x_x_x_x();
            previewView._xxx_xx__x___x_x_x____x._x_xx__x_x_x_xx_x_x_xxx = 90;

            previewWidget.HeightRequest = 270;
            previewWidget.Margin = 1;

            previewBox = new HBox { BackgroundColor = GuiColors._x_xxxxx_xxxxx_x_x_xx___ };
            previewBox.PackStart(previewWidget, true);
            rightColumn.PackStart(previewBox);

            var buttonBox = new HBox { MarginLeft = 15, MarginRight = 15, MarginBottom = 15 };
            mainBox.PackStart(buttonBox);

            cancelButton = new _xxx___x__xx_xx_xxxxx_xx(_____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Decode("úÌýÇØèêÃ±ÀÐ", "Jxlñvñ:"), 0));
            exportButton = new _xxx___x__xx_xx_xxxxx_xx(_____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Decode("ÙÊÇÇÁÔÂÜÞùÏò", "¾Ï>|"), 0));
            openButton = new _xxx___x__xx_xx_xxxxx_xx(_____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Decode("«µ£É¦¥§©°»@È", "Ea¿h*¼_õÙ\u008FTzOGÞÂ_"), 0));

            _xx_xx_xx_x__x_x___x_xxx.___x_x___xx____xx__x_xxx(cancelButton, exportButton, openButton);

            // PackEnd fills from the right edge inward, so on Mac the export button ends up
            // rightmost, and elsewhere the cancel button does.
            if (____x__xxxxxxx__xxxx_.IsMac)
            {
                buttonBox.PackEnd(exportButton);
                buttonBox.PackEnd(cancelButton);
                buttonBox.PackEnd(openButton);
            }
            else
            {
                buttonBox.PackEnd(cancelButton);
                buttonBox.PackEnd(exportButton);
                buttonBox.PackEnd(openButton);
            }

            cancelButton.Clicked += OnCancelClicked;
            exportButton.Clicked += OnExportClicked;
            openButton.Clicked += OnOpenClicked;

            selectionOnlyCheckBox = new _____x_xxx____x_xx___x(_____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Decode("`TCU3<\u000B?<\u0008\u0004\u0015WÌîãüè÷ÅâÝÓ£®\u00A0²\u008D\u0087", "O3\u00A0\u0002_?~&o"), 0));
            buttonBox.PackStart(selectionOnlyCheckBox);

            // Runs once with no row selected, which disables the export button and shows the
            // default description.
            OnSelectionChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// A SelectedRow of -1 means no selection: the default description is shown and export is
        /// disabled. Otherwise export is enabled and the exporter's description is shown. Exporters
        /// with the __x_xxx_xx___xx_xxx flag force the selection-only box off and disable it. For
        /// the others, the box is enabled only when the brain's collection has at least one item.
        /// </summary>
        void OnSelectionChanged(object sender, EventArgs args)
        {
            if (formatList.SelectedRow != -1)
            {
                exportButton.Sensitive = true;

                var exporter = exporters[formatList.SelectedRow];
                var exporterName = _____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(exporter._x_x___x______xxxxx__x, 0);
                var description = GetDescription(exporterName);
                previewView._xxx_xx__x___x_x_x____x._x___x____x_xx__xx_xxx_x._xxx_xxxxx__xx_x_x_x___(previewView._xxx_xx__x___x_x_x____x._x___x____x_xx__xx_xxx_x._xxxxx__x_x_xx_xx_, description);

                if (exporter.__x_xxx_xx___xx_xxx)
                {
                    selectionOnlyCheckBox.Active = false;
                    selectionOnlyCheckBox.Sensitive = false;
                }
                else
                {
                    selectionOnlyCheckBox.Sensitive = brain._xxx____x_x_x____x__x_.Count > 0;
                }

                return;
            }

            var defaultDescription = GetDescription(_____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Decode("³\u0085ucaneANZR#e\u00060\u0014\u000B\u000B", ""), 0));
            previewView._xxx_xx__x___x_x_x____x._x___x____x_xx__xx_xxx_x._xxx_xxxxx__xx_x_x_x___(previewView._xxx_xx__x___x_x_x____x._x___x____x_xx__xx_xxx_x._xxxxx__x_x_xx_xx_, defaultDescription);

            exportButton.Sensitive = false;
        }

        /// <summary>
        /// Finds the first ordinal match of the header built around exporterName and takes the text
        /// from there to the end, header included. When the remainder contains the first marker, it
        /// is cut at the index of the second marker string. Trailing '\n' characters are trimmed,
        /// but '\r' is kept. Returns null when the header is absent, and that null is passed on to
        /// the preview unchanged.
        /// </summary>
        string GetDescription(string exporterName)
        {
            var startIndex = descriptionsText.IndexOf(Decode("ÙÐ", "|ÊÐÛ¼¼") + exporterName + Decode("ÿö", "ªÍB\u001B\nh0\u001BI"), StringComparison.Ordinal);
            if (startIndex != -1)
            {
                var section = descriptionsText.Substring(startIndex);

                if (section.IndexOf(Decode("\u0010ú±ßò·»", "`\n÷»\u0005\u000Fì"), StringComparison.Ordinal) != -1)
                    section = section.Substring(0, section.IndexOf(Decode("YF¿¤", "ü¥boÎ\u00AD\t\u0002\u0018"), StringComparison.Ordinal));

                section = section.TrimEnd('\n');
                return section;
            }
            return null;
        }

        void UpdateView()
        {
            // The cancel button's label uses one text in every state except Completed, which gets
            // the other.
            cancelButton.Label = _____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(state != ExportState.Completed ? Decode("¿pxguO\u0006lWS'.>", "Já") : Decode("ºuszzr\ri]WL#", ")\u007Fëdêíî\u0018J"), 0);

            switch (state)
            {
                case ExportState.Ready:
                    progressBar.Visible = false;
                    openButton.Visible = false;

                    previewBox.Visible = true;
                    formatList.Sensitive = true;

                    selectionOnlyCheckBox.Visible = true;
                    break;
                // Running and Stopped share one layout: the list is locked, the preview is swapped
                // for the progress bar, and neither export nor open is offered.
                case ExportState.Running:
                case ExportState.Stopped:
                    exportButton.Visible = false;
                    openButton.Visible = false;

                    progressBar.Visible = true;
                    previewBox.Visible = false;

                    formatList.Sensitive = false;

                    selectionOnlyCheckBox.Visible = false;
                    break;
                // Same as Running, except that the open button appears so the finished output at
                // exportPath can be opened.
                case ExportState.Completed:
                    exportButton.Visible = false;
                    openButton.Visible = true;

                    progressBar.Visible = true;
                    previewBox.Visible = false;

                    formatList.Sensitive = false;

                    selectionOnlyCheckBox.Visible = false;
                    break;
            }
        }

        void OnCancelClicked(object sender, EventArgs args)
        {
            // Closing runs OnClosed, which also cancels a running export.
            Close();
        }

        protected override void OnClosed()
        {
            // Cancelling first lets a running exporter see the token before the notification is
            // finished and the preview is released.
            cancellationSource.Cancel();
            ClearProgress();
            previewView._x___xx__x_____x_x____();
            base.OnClosed();
        }

        void OnOpenClicked(object sender, EventArgs args)
        {
            _x_xx__xx__x_xxx___x_xx_.Platform.____x_xx__x__x__x__x__x_(exportPath);
        }

        /// <summary>
        /// Reached only with a row selected: the button is disabled otherwise, and the double-click
        /// path checks that button too.
        /// </summary>
        void OnExportClicked(object sender, EventArgs args)
        {
            currentExporter = exporters[formatList.SelectedRow];

            var extensions = new List<string>();
            var extension = ____x__xxxxxxx__xxxx_.IsMac ? currentExporter._xxx___xx_xx__x_xxx_x__x : Decode("©¤", "\u000Bwß!\r\u009D¾\"\u0007à") + currentExporter._xxx___xx_xx__x_xxx_x__x;
            extensions.Add(extension);

            // Reset before any dialog, so a cancelled dialog returns with the path empty and no
            // export started.
            exportPath = "";

            // Exporters without the __x_x_____xx__xx____xx_ flag write into a folder, and the
            // others write a single file.
            if (!currentExporter.__x_x_____xx__xx____xx_)
            {
                var folderDialog = new SelectFolderDialog(_____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Decode("åáîØàãîÝÞÈ¿ÆÀØä×", "ÃµËÁÏ¬§"), 0));
                folderDialog.Multiselect = false;
                folderDialog.CanCreateFolders = true;

                if (!folderDialog.Run(DesktopMainWindow.Current))
                    return;

                // An existing folder must pass the check, or a message is shown and the export is
                // not started.
                if (Directory.Exists(folderDialog.Folder) && !_xx_x_x______x____xx__._x_x_xx______xxxxx_____x(folderDialog.Folder))
                {
                    _x_xx__xx__x_xxx___x_xx_.Dialogs.ShowMessage(_____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Decode("\u00062!7-\u0012)\u001D\u001Aîæ÷¹ÊÌØßß", "Íìù¡ÑåÃíæö"), 0), _____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Decode("e_^ZN7\u000E893\t\nZ=íåôòììßýÕµ\u008D¢¦©\u009D»\u0080\u0096bmjr", "B+\u008446XN"), 0));
                    return;
                }

                exportPath = folderDialog.Folder;
            }
            else
            {
                var saveDialog = new SaveFileDialog(_____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Decode("¦ÇÉ½Ä¥ ¼·ÏÕÃ", "PhÞÁ\"Ód?"), 0));
                // The suggested file name combines a prefix, the current time formatted as text, a
                // separator, and the exporter's extension.
                saveDialog.InitialFileName = Decode("Y ", "½Â\u0092¸\u0006ÀaÏ") + DateTime.Now.ToString(Decode("ê©fFP¼*fa1DW¦z", "í\u0002õºÊ,¸??")) + Decode("\u001E", "¶\u000B\u000F_o3(") + currentExporter._xxx___xx_xx__x_xxx_x__x;

                if (!saveDialog.Run(DesktopMainWindow.Current))
                    return;

                exportPath = saveDialog.FileName;

                // The user has already confirmed this path in the save dialog, so any existing
                // file is removed before the exporter writes.
                if (File.Exists(exportPath))
                    File.Delete(exportPath);
            }

            StartExport();
        }

        /// <summary>
        /// The state change, view update and ClearProgress run on the UI thread before the task
        /// starts. That finishes any leftover notification and locks the format list.
        /// </summary>
        void StartExport()
        {
            state = ExportState.Running;
            UpdateView();
            ClearProgress();

            // Read here on the UI thread so the background task does not touch the widget.
            var selectionOnly = selectionOnlyCheckBox.State == CheckBoxState.On;

            _____x__x__x_xx___x_x_.__xx___x_____xxx_xx__xx_.EnableExceptionLogging(Task.Run(() =>
            {
                try
                {
                    exportId = Guid.NewGuid();
                    progressItem = _____x__x__x__xxx_______.__xx__x_x__x_xxx_x____x_._x_xxxx_x__x__xx_xx_xx_x(Decode("", "«\u00ADÂ\u0095\u0096\u0081÷é\u009Cï»¸·pÁEI@Bûñ\u0094í,h#î"), brain.__x__xxxxxx_x_xx____x___, _____x__x__x__xxx_______.__xx__x_x__x_xxx_x____x_._xx__x__xxxxxxx_xxxx__x._xxx_xx__x___x__x_xx_xx_x, _____x__x__x__xxx_______.NotificationPriority.None);

                    progressItem.___x_x_xxx_xx__x___xxx__ = exportId;
                    progressItem._xxxx____xxxxxxxxxx__xxx = _____x__x__x__xxx_______.____xx_xxxxxxxxxxx_xxx__._x_x____x__x__x__x____;
                    progressItem._xxx___xx_xx_xxx___xx_xx = _____x__x__x__xxx_______.__xx__x_x__x_xxx_x____x_._xx__x__xxxxxxx_xxxx__x._xxx_xx__x___x__x_xx_xx_x;
                    UpdateProgress(_____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Decode("ÎêéÏÕÚñÕ¢¦¾¿ñµ\u0099\u0095\u0089wc\u007F\u007FZ^][I6", "Jy\u009C+\u000Eón"), 0), 0);

                    // Runs synchronously on the pool thread; all progress reporting after this
                    // point goes through progressItem.
                    exportResult = currentExporter._xx_____x_x_xx___xx_xxx_(brain, exportId, exportPath, selectionOnly, cancellationSource.Token, progressItem);

                    // A progress value of -1 marks the final message, whether it is the result's
                    // own text or the default one.
                    if (!string.IsNullOrEmpty(exportResult._____xx_xx_____xxx_xx__))
                        UpdateProgress(exportResult._____xx_xx_____xxx_xx__, -1);
                    else
                        UpdateProgress(_____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Decode("³\u0085ucaneANZR#e\u0017!\u0010\u0008\u001C\u0001?ìçáôúÒÈ", "\u001Eèý¢Ï»"), 0), -1);
                }
                catch (Exception ex)
                {
                    // Exceptions are caught here so the state below is still set; exportResult
                    // then stays null, which leads to Stopped.
                    Log.__x__x__xx__x_xx_x_xx_x_(_____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(Decode("\u001B;9\u001B\u001A\u0014\u001B\u000Bãé´ýÃÀÜÂÌ\u00A0ì·¯\u0093\u0081\u0081\u0091Ý`tcuS\\\u0015\u0016", "n°íA\u001E\u0099") + $"{ex}"));

                    UpdateProgress(_____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Decode("bVES1>\u00151>\n\u0002\u0013UÄèùûûÁ", "\u0096º÷ÒçÖ"), 0) + Environment.NewLine + ex.Message, -1);
                }

                // Completed only when a result exists and its success flag is true.
                state = exportResult?._xxx_xxxx___xx__x_xxxx ?? false ? ExportState.Completed : ExportState.Stopped;

                // UpdateView touches widgets, so it is sent back to the UI thread rather than
                // called from the pool thread.
                Application.Invoke(() =>
                {
                    UpdateView();
                });
            }, cancellationSource.Token));
        }

        /// <summary>
        /// Marks the current notification finished and shows it one last time. It then drops the
        /// reference, so later UpdateProgress calls do nothing until a new item is created.
        /// </summary>
        void ClearProgress()
        {
            exportId = Guid.Empty;
            if (progressItem != null)
            {
                progressItem._xxx___xx_xx_xxx___xx_xx = _____x__x__x__xxx_______.__xx__x_x__x_xxx_x____x_._xx__x__xxxxxxx_xxxx__x.Finished;
                _x_xx__xx__x_xxx___x_xx_.Dialogs.ShowNotification(progressItem);
                progressItem = null;
            }
        }

        /// <summary>
        /// Does nothing before the progress item exists or after ClearProgress. Otherwise it stores
        /// the message and value and shows the notification again.
        /// </summary>
        void UpdateProgress(string message, int progress)
        {
            if (progressItem == null)
                return;

            progressItem.__xx__x_xxx_x_x_xx___x__ = message;
            progressItem.__xxxx___x_x__xx_____x_x = progress;

            _x_xx__xx__x_xxx___x_xx_.Dialogs.ShowNotification(progressItem);
        }

        /// <summary>
        /// Adds the first four key characters into a seed, truncated to char, so the key needs at
        /// least four characters. Each character of text is XORed with (seed + index * 7) % 255.
        /// Example: key codes 65, 66, 67 and 68 give a seed of 266, and indexes 0, 1 and 2 are
        /// XORed with 11, 18 and 25. The result has the same length as text, and applying the same
        /// key twice returns the input.
        /// </summary>
        static string Decode(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();

            for (var index = 0; index < chars.Length; index++)
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);

            return new string(chars);
        }
    }
}
