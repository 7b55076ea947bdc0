/*
 * A dialog that lets the user pick one of three exporters, read its description and export the
 * current `_brain` data to a chosen folder or file. The constructor loads a description text from
 * an embedded resource, then builds the widgets, and `UpdateState` shows or hides them according
 * to `_state`. Selecting a list row fills the description pane and sets up the option checkbox.
 * The export button asks for a destination, and `StartExport` runs the selected exporter on a
 * background task that reports through a status item. When the task ends, `_state` is set to
 * Completed or Failed and the widgets are refreshed on the UI thread; closing the dialog cancels
 * the shared token.
 */
using System;

namespace WelreLio._xxx__xx_x_xx__xx___x_x
{
    internal class __xx_x___xxx___x_x_xxx_x : WelreLio._xxx__xx_x_xx__xx___x_x.__xxxx_xx_x__x___x_x_xx
    {
        /// <summary>
        /// This initializer is replaced in the constructor, so the list in use always holds the
        /// three exporters created there.
        /// </summary>
        private System.Collections.Generic.List<WelreLio._xxx__xx_x_xx__xx___x_x.__xxxx_xx__xx__xxx_x.IBrainDataExporter> _exporters =
            new System.Collections.Generic.List<WelreLio._xxx__xx_x_xx__xx___x_x.__xxxx_xx__xx__xxx_x.IBrainDataExporter>();
        private static readonly WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.ILogger Logger =
            WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___._xx_x_xxx_xxxx__x_xx_.___xx_xx_xx_x_x_xx_xxx__(Decode("ÚýùáØÐÑÑè\u0089±¨\u0089\u009D\u009F\u0087ÐCudtP]t^_)#4", "ÜQôkýÃ\u001B±\u001BT:¾"));
        /// <summary>
        /// Exporting and Failed produce the same widget layout in `UpdateState`, so a failed export
        /// leaves only the close button as a way forward.
        /// </summary>
        private enum ExportState : int
        {
            Ready,
            Exporting,
            Failed,
            Completed,
        }

        private Xwt.TextEntry _textEntry;

        private Xwt.ListBox _formatList;

        private Xwt.Button _exportButton;

        private Xwt.Button _openButton;

        private Xwt.Button _closeButton;

        private Ixlerio.IIxlerioWrapperView _descriptionView;

        private Xwt.HBox _descriptionBox;

        private string _descriptionsText;

        private Xwt.CheckBox _optionCheckBox;

        private WelreLio._xxx__xx_x_xx__xx___x_x.__xxxx_xx__xx__xxx_x.ExportResult _exportResult;

        private System.Guid _operationId;

        private WelreLio._xxx_x__xx_x_x_xx_xxxxx_.__x__xxx_____xxxx_x__xx _statusItem;

        private WelreLio._xxx__xx_x_xx__xx___x_x._x___xx___xx__xx__x_x._x_xx__xxxxx____x_x_x__x _progressView;

        /// <summary>
        /// The time of the previous press on the format list, used to treat two presses within half
        /// a second as a double click.
        /// </summary>
        private System.Nullable<System.DateTime> _lastClickTime;

        /// <summary>
        /// One token source serves every export started from this dialog; it is cancelled only in
        /// `OnClosed`.
        /// </summary>
        private System.Threading.CancellationTokenSource _cancellationSource;

        private WelreLio._x_____x_xxxxxx__xx___x._xx__x_xx__xx_x_____xx _brain;

        /// <summary>
        /// Written by the background export task as well as on the UI thread; widgets are refreshed
        /// from it only through `UpdateState`.
        /// </summary>
        private __xx_x___xxx___x_x_xxx_x.ExportState _state;

        private WelreLio._xxx__xx_x_xx__xx___x_x.__xxxx_xx__xx__xxx_x.IBrainDataExporter _selectedExporter;

        /// <summary>
        /// Empty until a destination is chosen; holds a folder path or a file path depending on the
        /// selected exporter.
        /// </summary>
        private string _exportPath;

        public __xx_x___xxx___x_x_xxx_x(WelreLio._x_____x_xxxxxx__xx___x._xx__x_xx__xx_x_____xx brain)
        {
            _brain = brain;
            // The row order in `_formatList` follows this list, so `SelectedRow` can index it
            // directly.
            _exporters = new System.Collections.Generic.List<WelreLio._xxx__xx_x_xx__xx___x_x.__xxxx_xx__xx__xxx_x.IBrainDataExporter>()
            {
                new WelreLio._xxx__xx_x_xx__xx___x_x.__xxxx_xx__xx__xxx_x._x_____xx_x_xx_x_x_x___x(),
                new WelreLio._xxx__xx_x_xx__xx___x_x.__xxxx_xx__xx__xxx_x._x_x__xx___x_x__x__xx_x_(),
                new WelreLio._xxx__xx_x_xx__xx___x_x.__xxxx_xx__xx__xxx_x.__x__xx________xxx__x___()
            };

            _cancellationSource = new System.Threading.CancellationTokenSource();

            // The resource is looked up in the assembly that contains `ImportDialog`, and its
            // whole text is kept for `GetDescription`.
            using (System.IO.Stream stream = System.Reflection.Assembly.GetAssembly(typeof(ImportDialog)).GetManifestResourceStream(Decode("X{\u007FcZN_Sj\u000F7*\u000B\u0013\u0001\u0005RÆòá÷íÒåÑ×²\u009Dµ¯ªº\u0089\u009D×WZ>cfQ", "fW¦§ä¢Ob")))
            using (System.IO.StreamReader reader = new System.IO.StreamReader(stream))
            {
                _descriptionsText = reader.ReadToEnd();
            }
            // The descriptions and exporters must be ready before `BuildLayout`, which fills the
            // list and calls `OnFormatSelectionChanged`. `UpdateState` runs last because it
            // touches the widgets `BuildLayout` creates.
            _state = ExportState.Ready;
            BuildLayout();
            UpdateState();
        }

        private void BuildLayout()
        {
            Title = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("JnmKYF})&\":;M>\u0018\u000C\u0013ã", "\u00AD-\u0006.ºÓÓ["));
            Width = 550;
            Padding = 0;

            Xwt.VBox mainBox =
                new Xwt.VBox();
            Content = mainBox;

            Xwt.HBox columnsBox =
                new Xwt.HBox();
            mainBox.PackStart(columnsBox);

            // Each column asks for half the window width, 550 / 2 = 275 pixels with integer
            // division.
            Xwt.VBox leftColumn =
                new Xwt.VBox()
                {
                    WidthRequest = Width / 2,
                    Margin = 15
                };

            columnsBox.PackStart(leftColumn);

            Xwt.VBox rightColumn =
                new Xwt.VBox()
                {
                    WidthRequest = Width / 2,
                    Margin = 15,
                    MarginLeft = 0,
                };

            columnsBox.PackStart(rightColumn);

            _formatList = new _xxxxxx_____x__x_____xxx()
            {
                HeightRequest = 220
            };

            for (int index = 0; index < _exporters.Count; index++)
            {
                // The suffix holding the exporter's extension is added only when that value is
                // non-null; otherwise the row shows the localized name alone.
                string status = _exporters[index].__xx_x__x_xx_x____x__ != null ?
                Decode("éæ", "¹¥") +
                    _exporters[index].__xx_x__x_xx_x____x__ +
                    Decode("ÿ", "¤|¢\u0013\u0002º8:òàÒz¦") : "";

                string itemText = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_exporters[index].____x_xxx_x__x_x__x__xx) + Decode("\u0018", "\t6\u0099_\n") + status;
                _formatList.Items.Add(itemText);
            }

            leftColumn.PackStart(_formatList, true);

            _formatList.SelectionChanged += OnFormatSelectionChanged;

            _formatList.ButtonPressed += delegate (object sender, Xwt.ButtonEventArgs e)
            {
                if (!_formatList.Sensitive) return;

                // A press counts as a double click when the toolkit reports it as one, or when it
                // comes within 0.5 s of the previous press. Because the time is updated on every
                // press, a third quick press also triggers an export.
                if (e.MultiplePress == 2 ||
                    (_lastClickTime != null && DateTime.Now - _lastClickTime.Value < TimeSpan.FromSeconds(0.5)))
                {
                    // Export runs only when the button is enabled, which
                    // `OnFormatSelectionChanged` allows only while a row is selected.
                    if (_exportButton.Sensitive)
                        OnExportClicked(null, null);
                    e.Handled = true;
                }
                _lastClickTime = DateTime.Now;
            };

            _progressView = new WelreLio._xxx__xx_x_xx__xx___x_x._x___xx___xx__xx__x_x._x_xx__xxxxx____x_x_x__x
                (
                    _brain._x_xxx___xxx_xx_xx_x___.__x__xxx__xxx__xxxx___x,
                    _brain,
                    false,
                    false,
                    8,
                    WelreLio._xxx_x__xx_x_x_xx_xxxxx_._____x_x_x__x_____xxxx.File
                )
            {
                HeightRequest = 178,
                WidthRequest = 225,
            };

            rightColumn.PackStart(_progressView, true, false);

            Xwt.Widget descriptionWidget =
                ___xx__xx__xx___xxx_x_x.
                _x___xxxxx___xx_x_xx_xxx.
                _xxx_x___x____x_xx__x(
                    Ixlerio._____xx_____x_x___xxxx_x.Code,
                    true,
                    out _descriptionView);

            _xxx_x_x_xxx___xx_xxxx__.__xx_xxxx__xx_____xx_x__(
                _descriptionView.___xxx_xx_xx_x___x_xxxx_);

            _descriptionView.
                ___xxx_xx_xx_x___x_xxxx_.
                _xx_xx___x___xxx_____x_x(5, 5, 5, 5);

            _descriptionView.
                ___xxx_xx_xx_x___x_xxxx_.
                __x_xxxx___xx_xxxx_xx_xx();

            _descriptionView.
                ___xxx_xx_xx_x___x_xxxx_.
                __xxxxx_xxxx_xxx____x__ = 90;

            descriptionWidget.HeightRequest = 270;
            descriptionWidget.Margin = 1;

            _descriptionBox =
                new Xwt.HBox()
                {
                    BackgroundColor = __x_____x_x_xxx__x_x_x_._xxx_xxx_xx_xx__xx___,
                };
            _descriptionBox.PackStart(descriptionWidget, true);

            rightColumn.PackStart(_descriptionBox);


            Xwt.HBox buttonBox =
                new Xwt.HBox()
                {
                    MarginLeft = 15,
                    MarginRight = 15,
                    MarginBottom = 15,
                };

            mainBox.PackStart(buttonBox);

            _closeButton =
                new __x_xx___xx_x___x__x_xx_(
                    WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("\u00AD\u0083\u0089qc}4bIAUX(", "KüÌÚ2¨²×\u0010\u0089Â\t"))
                    );

            _exportButton =
                new __x_xx___xx_x___x__x_xx_(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("ÓåÔÄÀÍ\u0084®¯¹³\u0084Ä´\u0080ph|a^V^EWQ", "¥\u0088«¼¼")));

            _openButton =
                    new __x_xx___xx_x___x__x_xx_(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("1\u0003òæâãÚÌÍßÕ¦æ\u009C¾²\u0093¹\u0097\u008Atd{ThP_]W", "")));

            __xxxx_xx_x__x___x_x_xx.__xx_x_xx__x____xxx____x(new Xwt.Widget[]
                {
                    _closeButton,
                    _exportButton,
                    _openButton,
                });

            // `PackEnd` places the first widget packed at the far end. On macOS the order from the
            // right is export, close, open; elsewhere it is close, export, open.
            if (WelreLio.Common.ClientInfo.IsMacOS)
            {
                buttonBox.PackEnd(_exportButton);
                buttonBox.PackEnd(_closeButton);
                buttonBox.PackEnd(_openButton);
            }
            else
            {
                buttonBox.PackEnd(_closeButton);
                buttonBox.PackEnd(_exportButton);
                buttonBox.PackEnd(_openButton);
            }

            _closeButton.Clicked += OnCloseClicked;
            _exportButton.Clicked += OnExportClicked;
            _openButton.Clicked += OnOpenClicked;

            _optionCheckBox =
                new __x__x_x______xxxxxxx__x
                    (WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("dP_YO0\u000F;8\u000C\u0008\t[0êçøìËÉþÑ×§ª¤¾±\u008B", "Á{\u0093Pjw\u0082")));
            buttonBox.PackStart(_optionCheckBox);

            // Called once here to set the description and button state for the list's initial
            // selection.
            OnFormatSelectionChanged(this, EventArgs.Empty);
        }

        private void OnFormatSelectionChanged(object sender, EventArgs e)
        {
            // A `SelectedRow` of -1 means no row is selected; the export button is then disabled
            // and a default description is shown.
            if (_formatList.SelectedRow != -1)
            {
                _exportButton.Sensitive = true;

                WelreLio._xxx__xx_x_xx__xx___x_x.__xxxx_xx__xx__xxx_x.IBrainDataExporter exporter =
                    _exporters[_formatList.SelectedRow];

                string formatName = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(exporter.____x_xxx_x__x_x__x__xx);

                // The lookup uses the localized name, so the resource must contain a header for
                // each name in its translated form.
                string description = GetDescription(formatName);

                _descriptionView.
                    ___xxx_xx_xx_x___x_xxxx_.
                    _xx_xxx_x_____xx___xx__.
                    _x___xx____x_xxx_x_xx__x(
                        _descriptionView.___xxx_xx_xx_x___x_xxxx_._xx_xxx_x_____xx___xx__._xx_xxx__xx____x___xx__,
                        description);
                // Exporters with this flag set never take the option, so the box is cleared and
                // locked. For the others it is enabled only while the `_brain` collection has at
                // least one item.
                if (exporter.___xx_x__x_x_x_xxxx_xx)
                {
                    _optionCheckBox.State = Xwt.CheckBoxState.Off;
                    _optionCheckBox.Sensitive = false;
                }
                else
                    _optionCheckBox.Sensitive = _brain._xxx_x_xx_____xxxx__x_x.Count > 0;
            }
            else
            {
                string defaultDescription = GetDescription(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("ÐäÓÅÃÌû¯¬¸´\u0085Ç¤\u009E\u008Ajh", "ÁO¿Ä*¡t½")));

                _descriptionView.
                    ___xxx_xx_xx_x___x_xxxx_.
                    _xx_xxx_x_____xx___xx__.
                    _x___xx____x_xxx_x_xx__x(
                        _descriptionView.___xxx_xx_xx_x___x_xxxx_._xx_xxx_x_____xx___xx__._xx_xxx__xx____x___xx__,
                        defaultDescription);

                _exportButton.Sensitive = false;
            }
        }

        /// <summary>
        /// Searches `_descriptionsText` with ordinal comparison for a header made of a marker, the
        /// format name and a second marker. It returns the text from that header up to the first
        /// separator, with trailing newline characters removed. If the header does not occur, it
        /// returns null.
        /// </summary>
        private string GetDescription(string formatName)
        {
            int startIndex =
            _descriptionsText.IndexOf(Decode("Äß", "×E·\u001APÒ=\u009B¥") + formatName + Decode("ÂÅ", ""),
            StringComparison.Ordinal);

            if (startIndex != -1)
            {
                // The substring starts at the header itself, so the returned description includes
                // the header line.
                string description = _descriptionsText.Substring(startIndex);
                if (description.IndexOf(Decode("çìåò", ""), StringComparison.Ordinal) != -1)
                {
                    description =
                        description.Substring(0,
                        description.IndexOf(Decode("ÀÉÆ.", "á-\u008CR\u0096?"), StringComparison.Ordinal));
                }
                description = description.TrimEnd('\n');

                return description;
            }
            else
                return null;
        }

        private void UpdateState()
        {
            // The close button gets one label while an export is possible or running and another
            // once it has completed.
            _closeButton.Label = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_state != ExportState.Completed ? Decode("«\u0085\u0083\u008Aic:XCGSRR", "¿O\u0094FNçpÀ\u0091") : Decode("", "Ä£´Fï\u0011Ü"));

            switch (_state)
            {
                // Ready does not change the export button's visibility, so the button keeps
                // whatever visibility it already had.
                case ExportState.Ready:
                _progressView.Visible = false;
                _openButton.Visible = false;
                _descriptionBox.Visible = true;
                _formatList.Sensitive = true;
                _optionCheckBox.Visible = true;
                break;

                case ExportState.Exporting:
                case ExportState.Failed:
                _exportButton.Visible = false;
                _openButton.Visible = false;
                _progressView.Visible = true;
                _descriptionBox.Visible = false;
                _formatList.Sensitive = false;
                _optionCheckBox.Visible = false;
                break;

                // Only the Completed state shows the open button, so `_exportPath` is opened only
                // after a successful export.
                case ExportState.Completed:
                _exportButton.Visible = false;
                _openButton.Visible = true;
                _progressView.Visible = true;
                _descriptionBox.Visible = false;
                _formatList.Sensitive = false;
                _optionCheckBox.Visible = false;
                break;
            }
        }

        /// <summary>
        /// Each character is XORed with `(seed + index * 7) % 255`, where `seed` is the sum of the
        /// key's first four characters, so the key must have at least four characters. The mask
        /// never exceeds 254, so only the low eight bits of a character change, and applying the
        /// same key twice gives back the input. For example, key codes 10, 20, 30 and 40 give a
        /// seed of 100. The masks are then 100 at index 0, 107 at index 1, 254 at index 22 and (100
        /// + 161) % 255 = 6 at index 23.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();

            for (int index = 0; index < chars.Length; index++)
            {
                chars[index] =
                    (char)(chars[index] ^ ((int)seed +
                           index * 7) % 255);
            }

            return new string(chars);
        }

        private void OnCloseClicked(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Cancelling first stops any pending export from starting and passes cancellation to a
        /// running exporter through its token. The status item is then closed before the
        /// description view is released.
        /// </summary>
        protected override void OnClosed()
        {
            _cancellationSource.Cancel();
            FinishStatus();
            _descriptionView.___x___xx__x_xx__xx__x();

            base.OnClosed();
        }

        private void OnOpenClicked(object sender, EventArgs e)
        {
            ___xx__xx__xx___xxx_x_x._x___xxxxx___xx_x_xx_xxx.__xx____x_xxx___xx_x_x_x(
                        _exportPath);
        }

        private void OnExportClicked(object sender, EventArgs e)
        {
            // `SelectedRow` must not be -1 here. Both the button handler and the double-click path
            // run only while the export button is enabled, and that requires a selection.
            _selectedExporter =
                                _exporters[_formatList.SelectedRow];
            var extensions =
                new System.Collections.Generic.List<string>();

            string extension = WelreLio.Common.ClientInfo.IsMacOS ?
                _selectedExporter.__xx_x__x_xx_x____x__ :
                Decode("ÈÇ", "") + _selectedExporter.__xx_x__x_xx_x____x__;

            extensions.Add(extension);

            _exportPath = "";

            // Exporters whose flag is false write into a folder chosen with a folder dialog; the
            // others write to a single file chosen with a save dialog.
            if (!_selectedExporter._xx__x__x_xxxxxx__x_xxxx)
            {
                Xwt.SelectFolderDialog folderDialog =
                       new Xwt.SelectFolderDialog(
                           WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("X\\[]K4\u0003'40\u000C\r_+\u001Aêè÷ïäÆÜÓÛ·\u0088º»\u008D\u0087\u0088¢\u0094q`v", "ï\u0084Åâvzc#Ö")));

                folderDialog.Multiselect = false;
                folderDialog.CanCreateFolders = true;

                // Cancelling the dialog returns without changing the state, so `_exportPath` stays
                // empty and no export starts.
                if (!folderDialog.Run(__x_xx__xx__xxxx_x_x__xx._xx_x___x_xxxxx__xx__xx))
                    return;

                // An existing folder that fails the helper check produces a message, and the
                // export is abandoned.
                if (System.IO.Directory.Exists(folderDialog.Folder) &&
                    !____xxxxx_xxx__xx___x_x_.______xx_x__xx____xx(folderDialog.Folder))
                {
                    ___xx__xx__xx___xxx_x_x.____xxxx__x__x_x__x_x_._x___xxxxxx_x_xx_x_x___x(
                        WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", "þÝÐ|\u0010\u0085¸"))
                        ,
                        WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("\u0097¡\u0090\u0088\u009C\u0081¸mj~vG\thZP'/#\u0011,(\u0002\0>ïùäîÎ×ÃÐß¤¬", "¢ÁÌ¡¸Æ"))
                        );
                    return;
                }

                _exportPath = folderDialog.Folder;
            }
            else
            {
                Xwt.SaveFileDialog fileDialog =
                    new Xwt.SaveFileDialog(
                            WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("\u0019\u001B\u001A\u001E\n\u000BÂäõ÷ÍÎ\u009EäÛ©©°®§\u0081\u0083\u0093¹lm\u007FuF|FBQ!", "¿J´\u009Dê\u0095íu8"))
                        );
                // The suggested file name is a fixed prefix, the current time formatted with a
                // pattern, a separator and the exporter's extension.
                fileDialog.InitialFileName = Decode("kML,8%x", ">o1O\u00873")
                    + System.DateTime.Now.ToString(Decode("", "Î±\"\u001A\u0011iÍ\t")) +
                     Decode("\u000B", " só\u009D®\u001Ff") + _selectedExporter.__xx_x__x_xx_x____x__;

                if (!fileDialog.Run(__x_xx__xx__xxxx_x_x__xx._xx_x___x_xxxxx__xx__xx)) return;

                _exportPath = fileDialog.FileName;

                // An existing file at the chosen path is deleted before the export starts, so it
                // is gone even if the export later fails or is cancelled.
                if (System.IO.File.Exists(_exportPath))
                    System.IO.File.Delete(
                        _exportPath);
            }
            StartExport();
        }

        /// <summary>
        /// Moves to Exporting, clears any status item from an earlier run, and then runs the
        /// selected exporter on a thread-pool task. The task's outcome sets `_state` and triggers a
        /// UI refresh.
        /// </summary>
        private void StartExport()
        {
            _state = ExportState.Exporting;

            UpdateState();
            FinishStatus();

            // The checkbox is read here on the UI thread, so the background task receives a plain
            // value instead of reading the widget.
            System.Boolean optionChecked =
                _optionCheckBox.State == Xwt.CheckBoxState.On;

            // Because the task is started with the dialog's token, it never runs if the dialog was
            // closed and the token cancelled before it began.
            WelreLio._xxx______xxxxx_xx__xxx_._x_x___x_xxxx__x_xx_xx_.EnableExceptionLogging(
                System.Threading.Tasks.Task.Run(() =>
                {
                    try
                    {
                        // A fresh id is created for each run and attached to the new status item;
                        // `FinishStatus` resets it to `Guid.Empty`.
                        _operationId = System.Guid.NewGuid();

                        _statusItem =
                        WelreLio._xxx_x__xx_x_x_xx_xxxxx_.__x__xxx_____xxxx_x__xx._xx_xxxx___xx__x_x_x_x_("", _brain.__x_x__x__xx______x___x,
                        WelreLio._xxx_x__xx_x_x_xx_xxxxx_.__x__xxx_____xxxx_x__xx._xxxx__xxxx__x_xxxxx__xx.Running,
                        WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_xx_x___xx_xx___x_x__.None);

                        _statusItem.__x_x_x__xxxxx______xx = _operationId;
                        _statusItem.______x_x_xx_xx_x____x_x = WelreLio._xxx_x__xx_x_x_xx_xxxxx_._____x_x_x__x_____xxxx.File;

                        _statusItem._xx___xx__x__x____x_xxx_ = WelreLio._xxx_x__xx_x_x_xx_xxxxx_.__x__xxx_____xxxx_x__xx._xxxx__xxxx__x_xxxxx__xx.Running;
                        // The first report sets progress to 0; later reports use the default of
                        // -1.
                        ReportStatus(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("ÿ¹¸\u00A0¤©\u00A0\u0082\u0093\u0095no!EiEYFP. \u000B-,\u000C\u0018\u0005", "^«\u0006ªÝ\r\u0088")), 0);

                        // The exporter receives the token and the status item, so it can stop on
                        // cancellation and report its own progress through the same item.
                        _exportResult =
                        _selectedExporter._xxxx__x____xx_xxxx_x___(_brain, _operationId,
                        _exportPath, optionChecked, _cancellationSource.Token, _statusItem);

                        // A non-empty message from the result is shown as is; otherwise a generic
                        // localized message is reported.
                        if (!string.IsNullOrEmpty(_exportResult._x_x__xxx_xxxx_x_xxx__xx))
                            ReportStatus(_exportResult._x_x__xxx_xxxx_x_xxx__xx);
                        else
                            ReportStatus(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("MwfrV_vP!+!2r&\u0012\u0001\u0017\ròÎûöÒÅÕÃÛ", "î³\u0015Pl?\u0087h<WxM")));
                    }
                    catch (Exception exception)
                    {
                        // An exception is logged in full, but the status item shows only a
                        // localized prefix, a line break and `exception.Message`.
                        Logger._x_______x_xx__x_xxx____(WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(Decode("\u0017'5/" +
                            ".\0\u000F\u0007\u001Få¨é÷ôÈÞÀÜà£»§µ\u008D\u008DÑ\u009Dxwagh\u0019\n", "6»\u0090¿Ì\u007FDK(Ü×") + string.Format("{0}", exception)));

                        ReportStatus(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", "åªë"+
                            "ëzÅ\u0005q¤Ð")) + System.Environment.NewLine + exception.Message);
                    }

                    // Completed requires both a non-null result and its success flag. Every other
                    // outcome, including an exception, leads to Failed.
                    _state = _exportResult != null && _exportResult._xx_xx_x__x____xxxx___ ?
                        ExportState.Completed : ExportState.Failed;

                    // The state change happens on the background thread, but the widget updates
                    // are marshalled to the UI thread through `Application.Invoke`.
                    Xwt.Application.Invoke(() => UpdateState());
                }, _cancellationSource.Token));
        }

        /// <summary>
        /// Marks the current status item Completed, publishes it once more and drops it. With no
        /// item present, only the operation id is reset, so repeated calls publish nothing.
        /// </summary>
        private void FinishStatus()
        {
            _operationId = System.Guid.Empty;

            if (_statusItem != null)
            {
                _statusItem._xx___xx__x__x____x_xxx_ = WelreLio._xxx_x__xx_x_x_xx_xxxxx_.__x__xxx_____xxxx_x__xx._xxxx__xxxx__x_xxxxx__xx.Completed;
                ___xx__xx__xx___xxx_x_x.____xxxx__x__x_x__x_x_._x___xx_xxx___xxxx__xx__(
                    _statusItem);

                _statusItem = null;
            }
        }

        /// <summary>
        /// May be called from the background task. It does nothing when no status item exists;
        /// otherwise it sets the message and progress and publishes the item. A progress of -1 is
        /// the default for messages without a percentage.
        /// </summary>
        private void ReportStatus(string message, int progress = -1)
        {
            if (_statusItem == null) return;

            _statusItem._xx_xxxx_xx_x____x___xx_ = message;
            _statusItem._x_x__xx_x___x___x_x_x = progress;

            ___xx__xx__xx___xxx_x_x.____xxxx__x__x_x__x_x_._x___xx_xxx___xxxx__xx__(
                _statusItem);
        }
    }
}
