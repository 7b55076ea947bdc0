/*
 * Shows a popup where the user picks a target file and one of two radio options, then exports the
 * brain archive in the background. The constructor builds a default path first, and BuildUi then
 * shows it in a read-only entry. The path starts in the last export directory, or else in the
 * parent of the brains folder, and gets a numbered suffix until no file by that name exists.
 * Browse replaces the path through a save dialog, and the radio group keeps a flag up to date.
 * Export saves the directory, starts the export on a pool task and closes at once without waiting.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using WelreLio.Sys;
using Xwt;
using Xwt.Drawing;
using Application = Xwt.Application;
using Box = Xwt.Box;
using Button = Xwt.Button;
using Point = Xwt.Point;
using Size = Xwt.Size;
using Window = Xwt.Window;

namespace WelreLio.Presentation
{
    class ExportBrainWindow : PopupWindow
    {
        /// <summary>
        /// Its Name builds the default file name and its Id goes to the exporter.
        /// </summary>
        readonly Client.BrainInfo _brain;
        /// <summary>
        /// Target path, set by the constructor, replaced by Browse and read by Export; both writers
        /// make it end with the brain archive extension.
        /// </summary>
        string _filePath;
        /// <summary>
        /// True while the second radio button is the active one; passed to the exporter as its
        /// third argument.
        /// </summary>
        bool _alternateOptionSelected;
        /// <summary>
        /// Read-only entry that shows _filePath; only OnBrowseClicked refreshes it.
        /// </summary>
        TextEntry _pathEntry;
        Button _browseButton;
        Button _exportButton;

        public ExportBrainWindow(Client.BrainInfo brain)
        {
            _brain = brain;

            // Must run before BuildUi, which copies _filePath into the path entry.
            _filePath = GetDefaultFilePath();

            BuildUi();
        }

        void OnBrowseClicked(object sender, EventArgs e)
        {
            // Only the file name is preset, not its directory.
            var dialog = new SaveFileDialog {InitialFileName = Path.GetFileName(_filePath)};

            // A cancelled dialog leaves the current path and entry unchanged.
            if (dialog.Run(DesktopApp.MainWindow))
            {
                _filePath = dialog.FileName;

                // Ordinal comparison is case-sensitive, so a name whose extension differs only in
                // letter case gets the extension appended again.
                if (!_filePath.EndsWith(Core.FileTypes.BrainArchive.Extension, StringComparison.Ordinal))
                {
                    _filePath += Core.FileTypes.BrainArchive.Extension;
                }

                _pathEntry.Text = _filePath;
            }
        }

        void OnCancelClicked(object sender, EventArgs e)
        {
            Close();
        }

        void OnExportClicked(object sender, EventArgs e)
        {
            // The directory is stored only if it still exists, so the next default path never
            // starts from a folder that is gone.
            var directory = Directory.GetParent(_filePath).FullName;

            if (Directory.Exists(directory))
            {
                Workbench.Settings.LastExportDirectory = directory;
            }

            // The export runs off the UI thread and the window closes without waiting for it;
            // EnableExceptionLogging handles a failure, and nothing reports it back to this
            // window.
            Task.Run(() =>
            {
                Workbench.Services.Get<Client.BrainExporter>().Export(_brain.Id, _filePath, _alternateOptionSelected, null);
            }).EnableExceptionLogging();
            Close();
        }

        string GetDefaultFilePath()
        {
            // The fallback applies only when no export directory has been saved yet (null).
            var directory = Workbench.Settings.LastExportDirectory
                            ?? Directory.GetParent(Workbench.Paths.BrainsFolder).FullName;

            var fileName = Sys.PathHelper.ToSafeFileName(_brain.Name, false, true) + DecodeString("Ä", "\u000Cx¼££à}") + DateTime.Now.ToString(DecodeString("+ \u0019\u001EC81®îõ", "µn\u000B#ª¸¹ú¶Ò\u000C\u0081Å"));

            var basePath = Path.Combine(directory, fileName);

            var filePath = basePath + Core.FileTypes.BrainArchive.Extension;

            // The suffix loop runs only when the unnumbered name is taken.
            if (File.Exists(filePath))
            {
                // The first pass re-checks the taken base name, so numbering starts at 1 and goes
                // up until a free name is found; there is no upper limit.
                for (var index = 0; ; filePath = basePath + DecodeString("ts", "º<ñkæNSÉ·\u00A0/CÖeé") + ++index + DecodeString("Q", ">G\u0004îÚÓã") + Core.FileTypes.BrainArchive.Extension)
                {
                    if (!File.Exists(filePath))
                    {
                        break;
                    }
                }
            }

            return filePath;
        }

        /// <summary>
        /// Seeds with the sum of the first four key characters, cut to a char, and XORs each text
        /// character with (seed + 7 × index) mod 255, since % binds tighter than ^. Only those four
        /// key characters matter, and running it twice with the same key gives back the input.
        /// </summary>
        static string DecodeString(string text, string key)
        {
            var seed = (char) (key[0] + key[1] +
                               key[2] + key[3]);

            var chars = text.ToCharArray();

            for (var index = 0; index < chars.Length; index++)
            {
                chars[index] = (char) (chars[index] ^ (seed + index * 7) % byte.MaxValue);
            }

            return new string(chars);
        }

        void BuildUi()
        {
            // The size is fixed; PopupWindow makes the window non-resizable.
            Title = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeLabelText("", "F~LSp§R"), 0, false);
            Width = 600;
            Height = 300;
            Padding = 0;

            VBox mainBox = new VBox {Margin = 15};
            // This sets only PopupWindow's stored content; BuildLayout puts it in the window when
            // it is shown. With no cancel or end buttons registered, it becomes the whole window,
            // which is why this class packs its own buttons.
            Content = mainBox;

            var descriptionLabel = new ThemedLabel(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeLabelText("k_\\($5w%\u001F\u001E\u001A\u000E÷¤ÙýóÖùÑÃ¶", "bd\u000FYD¦Yë"), 0, false));
            descriptionLabel.Wrap = WrapMode.Word;
            mainBox.PackStart(descriptionLabel);

            var optionsLabel = new ThemedLabel(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeLabelText("", "ÃRy?éiÄo\u008B"), 0, false)) {MarginTop = 15};
            optionsLabel.Font = optionsLabel.Font.WithWeight(FontWeight.Bold);
            mainBox.PackStart(optionsLabel);

            var optionsBox = new VBox {Margin = 20, MarginTop = 13, MarginBottom = 0};
            mainBox.PackStart(optionsBox);

            var firstOption = new ThemedRadioButton(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeLabelText("VpAKAR\u0012\u00062!7-\u0012C;\u0015îðÀòìÈÅÇÎ¤¬\u009A¥¸\u0096\u0098", "Ýk0\u0098¯\u0016WÖD"), 0, false));
            var secondOption = new ThemedRadioButton(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeLabelText("", "Òð\u0091\u000E«BªH\u00ADíÓoÁ"), 0, false));

            // Sharing one group makes the two buttons mutually exclusive.
            secondOption.Group = firstOption.Group;
            optionsBox.PackStart(firstOption);
            optionsBox.PackStart(secondOption);

            // Recomputes the flag from the active button on every change instead of toggling it,
            // so it can't drift out of step with the UI.
            firstOption.Group.ActiveRadioButtonChanged += (sender, e) => { _alternateOptionSelected = firstOption.Group.ActiveRadioButton == secondOption; };

            var locationLabel = new ThemedLabel(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeLabelText("\u0004./93\u0004D4\0\u000FéÿàµîÆÓÖÊ¬£½", ""), 0, false)) {MarginTop = 15};
            locationLabel.Font = locationLabel.Font.WithWeight(FontWeight.Bold);
            mainBox.PackStart(locationLabel);

            var locationBox = new HBox
            {
                Margin = 20,
                MarginTop = 13
            };
            mainBox.PackStart(locationBox);

            _pathEntry = new ThemedTextEntry {Text = _filePath};

            if (Core.Platform.IsMac)
            {
                _pathEntry.MarginTop = 5;
                _pathEntry.MarginBottom = 7;
            }

            // Read-only, so the path can change only through Browse, which enforces the extension.
            _pathEntry.ReadOnly = true;
            locationBox.PackStart(_pathEntry, true);

            _browseButton = new ThemedButton(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeLabelText("", "%\u0095m.î"), 0, false));
            _browseButton.Clicked += OnBrowseClicked;

            if (Core.Platform.IsMac)
            {
                _browseButton.MarginTop = 1;
            }
            locationBox.PackEnd(_browseButton);

            // PackEnd keeps the button row at the bottom of the main box.
            var buttonBox = new HBox();
            mainBox.PackEnd(buttonBox);

            var cancelButton = new ThemedButton(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeLabelText("", ""), 0, false));
            _exportButton = new ThemedButton(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeLabelText("", ""), 0, false));

            // Each PackEnd call puts its widget to the left of those packed before it. On Mac,
            // Export is therefore rightmost with Cancel to its left; on other platforms Cancel is
            // rightmost.
            if (Core.Platform.IsMac)
            {
                buttonBox.PackEnd(_exportButton);
                buttonBox.PackEnd(cancelButton);
            }
            else
            {
                buttonBox.PackEnd(cancelButton);
                buttonBox.PackEnd(_exportButton);
            }

            cancelButton.Clicked += OnCancelClicked;
            _exportButton.Clicked += OnExportClicked;
        }

        /// <summary>
        /// Same XOR scheme as DecodeString.
        /// </summary>
        static string DecodeLabelText(string text, string key)
        {
            var seed = (char) (key[0] + key[1] +
                               key[2] + key[3]);

            var chars = text.ToCharArray();

            for (var index = 0; index < chars.Length; index++)
            {
                chars[index] = (char) (chars[index] ^ (seed + index * 7) % byte.MaxValue);
            }

            return new string(chars);
        }
    }
}
