/*
 * Builds a fixed-size dialog that exports one brain to an archive file. The constructor first
 * computes a default path that no existing file uses, then lays out a description, two radio
 * options, a read-only path field with a browse button, and cancel and export buttons. Browsing
 * replaces the path and appends the archive extension when it is missing, and the radio group
 * keeps _alternateOption current. Export remembers the target folder, starts BrainExporter.Export
 * on a background task with the brain id, path and option, and closes the dialog without waiting
 * for the task.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Xwt;
using Xwt.Drawing;
using WelreLio.Common;
using WelreLio.Model;
using WelreLio.Utilities;

namespace WelreLio.Dialogs
{
    internal class ExportBrainDialog : BetterDialog
    {
        private readonly BrainInfo _brain;
        /// <summary>
        /// Only the constructor and a confirmed browse change this path; it is shown in _pathEntry
        /// and passed to the export.
        /// </summary>
        string _filePath;
        /// <summary>
        /// True only while the second radio button is the active one.
        /// </summary>
        bool _alternateOption;
        TextEntry _pathEntry;
        Button _browseButton;
        Button _exportButton;

        public ExportBrainDialog(BrainInfo brain)
        {
            _brain = brain;
            // The path must be computed before BuildContent, which copies it into the path entry.
            _filePath = GetDefaultFilePath();
            BuildContent();
        }

        void OnBrowseClicked(object sender, EventArgs e)
        {
            var saveDialog = new SaveFileDialog();
            // Only the file name is pre-filled, so the save dialog picks its own starting folder.
            saveDialog.InitialFileName = Path.GetFileName(_filePath);
            if (saveDialog.Run(AppWindows.Main))
            {
                _filePath = saveDialog.FileName;

                // The comparison is ordinal and so case-sensitive: a name that ends in the
                // extension with different letter case gets the extension appended again.
                if (!_filePath.EndsWith(
                    FileFormats.Archive.Extension,
                    StringComparison.Ordinal))
                    _filePath += FileFormats.Archive.Extension;
                _pathEntry.Text = _filePath;
            }
        }

        void OnCancelClicked(object sender, EventArgs e)
        {
            Close();
        }

        void OnExportClicked(object sender, EventArgs e)
        {
            var dir = Directory.GetParent(_filePath).FullName;
            // The folder is stored only if it exists, and GetDefaultFilePath prefers it the next
            // time.
            if (Directory.Exists(dir))
                DesktopApp.Settings.LastExportDirectory = dir;
            // Exceptions thrown by the background export go to EnableExceptionLogging instead of
            // reaching the dialog, which closes immediately after.
            TaskUtilities.EnableExceptionLogging(Task.Run(() =>
            {
                DesktopApp.Services.GetService<BrainExporter>().Export(_brain.Id, _filePath, _alternateOption, null);
            }));

            Close();
        }

        string GetDefaultFilePath()
        {
            // Falls back to the folder of the currently open brain's file when no export folder
            // has been remembered.
            string directory = DesktopApp.Settings.LastExportDirectory
                ?? Directory.GetParent(DesktopApp.CurrentBrain.FilePath).FullName;
            // The brain name is sanitized before a separator and a timestamp from DateTime.Now are
            // appended.
            string baseName = FileNameUtil.Sanitize(_brain.Name, false, true) + DecodeFileText("®", "¦²ÜÆëíÜØ±º̯×ãä½") + DateTime.Now.ToString(DecodeFileText("", "*¶ÂÅà\u0083ÏPQY¤"));
            string basePath = Path.Combine(directory, baseName);
            string filePath = basePath + FileFormats.Archive.Extension;
            // If the base name plus extension already exists, the loop inserts a counter starting
            // at 1 and increments it until it finds a path that does not exist.
            if (File.Exists(filePath))
            {
                int index = 0;
                do
                {
                    filePath = basePath + DecodeFileText(",;", "dl~¼ÄÄ7") + ++index + DecodeFileText("%", "\u0015¤¼\u0095tCëÃåíÎ") + FileFormats.Archive.Extension;
                } while (File.Exists(filePath));
            }
            return filePath;
        }

        /// <summary>
        /// Uses the same XOR scheme as BetterDialog.DecodeText and likewise needs a key of at least
        /// four characters.
        /// </summary>
        static string DecodeFileText(string text, string key)
        {
            char seed = (char)
(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            return new String(chars);
        }

        void BuildContent()
        {
            Title = Localization.Translate(DecodeUiText("¿jk}wx\u0008hLK-;$y\n\u000C\u0018\u001F\u001F", "bØÛä®È"), 0, false);
            // The size is fixed at 600 by 300; Padding is zeroed so the page's 15-unit margin
            // alone sets the spacing.
            Width = 600;
            Height = 300;
            Padding = 0;
            var page = new VBox
            {
                Margin = 15
            };
            // No defaultButton or buttons are set, so BuildLayout uses this page directly and the
            // dialog's own buttons sit in bottomBox.
            Content = page;

            var textLabel = new BetterLabel(Localization.Translate(DecodeUiText("\r962\n\u000B]?ùøàäé\u008Aã×Õ°\u0093«\u00AD¨", "ÌÂä\u0092\u009B\u0091M"), 0, false))
            {
                Wrap = WrapMode.Word,
            };
            page.PackStart(textLabel);

            var divider = new BetterLabel(Localization.Translate(DecodeUiText("¹lm\u007FuF\u0006jNM+9&w!\u0004\r\u0010\u000FðÉþöëÔÂØ",
                "ÀðÄ\u0087EF"), 0, false)) { MarginTop = 15 };
            divider.Font = divider.Font.WithWeight(FontWeight.Bold);
            page.PackStart(divider);

            var radioBox = new VBox { Margin = 20, MarginTop = 13, MarginBottom = 0 };
            page.PackStart(radioBox);

            var firstOption = new BetterRadioButton(
                Localization.Translate(DecodeUiText("¨µÁÒÍÙ·¼øìåÓûÙßÛÎË\u0097¼Þê¾èîò",
                "ÔFÞß\u0085\u001E"), 0, false)
            );
            var secondOption = new BetterRadioButton(
                Localization.Translate(DecodeUiText("ú¬\u00AD¿µ\u0086Æª\u008E\u008Dj~g4`FVcN!9",
                "hP\u0015ð«Þ\u0095¢ôkrÄ"), 0, false)
            );
            // Sharing one group makes the two options mutually exclusive.
            secondOption.Group = firstOption.Group;

            radioBox.PackStart(firstOption);
            radioBox.PackStart(secondOption);

            // The flag is updated only when the active button changes, so it keeps its default of
            // false until then.
            firstOption.Group.ActiveRadioButtonChanged += (sender, e) =>
            {
                _alternateOption = firstOption.Group.ActiveRadioButton ==
                                                             secondOption; 
            };

            var pathHeading = new BetterLabel(Localization.Translate(DecodeUiText("ôÞß©£´ô¤\u0090\u009F\u0099\u008Fq\"_uBI[_R*", "t¨\"qr1\u0014å[ßýã"), 0, false)) { MarginTop = 15 };
            pathHeading.Font = pathHeading.Font.WithWeight(FontWeight.Bold);
            page.PackStart(pathHeading);

            var inputBox = new HBox { Margin = 20, MarginTop = 13 };
            page.PackStart(inputBox);
            _pathEntry = new BetterTextEntry();
            _pathEntry.Text = _filePath;
            if (PlatformInfo.IsMac)
            {
                _pathEntry.MarginTop = 5;
                _pathEntry.MarginBottom = 7;
            }
            // Read-only, so the path changes only through the browse button.
            _pathEntry.ReadOnly = true;
            inputBox.PackStart(_pathEntry, true);
            _browseButton = new BetterButton(Localization.Translate(DecodeUiText("¨«°¨¸¸îïòåÏÕôòøì·ÅÔ°°^bL", "|~\u0097ãú\u0095"), 0, false));
            _browseButton.Clicked += OnBrowseClicked;
            if (PlatformInfo.IsMac)
            {
                _browseButton.MarginTop = 1;
            }
            inputBox.PackEnd(_browseButton);

            var bottomBox = new HBox();
            // PackEnd keeps the button row at the bottom of the page.
            page.PackEnd(bottomBox);

            var cancelBtn = new BetterButton(Localization.Translate(DecodeUiText("¨±¿¶¢âò¯Òìäú÷ó¿°ØÏÓëÞÃ×âÇÊØÚå", "e*àçÔû÷N"), 0, false));
            _exportButton = new BetterButton(Localization.Translate(DecodeUiText("LfwqKL\u001C|87!'(M(\u0010\u001B\u0014óý", "©ö\u009AÌW"), 0, false));
            // With PackEnd the first widget packed sits farthest right, so on Mac Export is
            // rightmost and elsewhere Cancel is.
            if (PlatformInfo.IsMac)
            {
                bottomBox.PackEnd(_exportButton);
                bottomBox.PackEnd(cancelBtn);
            }
            else
            {
                bottomBox.PackEnd(cancelBtn);
                bottomBox.PackEnd(_exportButton);
            }

            cancelBtn.Clicked += OnCancelClicked;
            _exportButton.Clicked += OnExportClicked;
        }

        /// <summary>
        /// Same XOR decoding as DecodeFileText, used here for the translated UI strings.
        /// </summary>
        static string DecodeUiText(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            return new String(chars);
        }
    }
}
