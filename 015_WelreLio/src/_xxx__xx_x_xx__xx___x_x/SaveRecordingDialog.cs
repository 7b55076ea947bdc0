/*
 * Dialog that lets the user pick where to save a recording and choose between two radio options,
 * then starts the save in the background. The constructor computes a default unused file path, and
 * BuildUi lays out text, options, a read-only path box with a browse button, and cancel and save
 * buttons. It sets no AcceptButton or RightButtons, so DialogBase shows the built box as-is and
 * the dialog draws its own buttons. Browsing rewrites _filePath; saving stores its directory for
 * next time, launches the save task and closes without waiting for the task.
 */
using System;
using System.IO;
using System.Numerics;
using System.Threading.Tasks;
using WelreLio._xxx______xxxxx_xx__xxx_;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;
using WelreLio._x_____x_xxxxxx__xx___x;

namespace WelreLio._xxx__xx_x_xx__xx___x_x
{
    /// <summary>
    /// Shown through DialogBase's ShowModal or ShowModeless; all user choices live in the fields
    /// below until the save button is clicked.
    /// </summary>
    internal class SaveRecordingDialog : DialogBase
    {
        private readonly WelreLio._x_____x_xxxxxx__xx___x.__x_xx___x_x_xx_xx_____ _recording;
        private string _filePath;
        /// <summary>
        /// False until the radio group's change event reports the second option as active.
        /// </summary>
        private bool _useSecondOption;
        /// <summary>
        /// Read-only, so the path can only change through the browse button, which keeps it in step
        /// with _filePath.
        /// </summary>
        private Xwt.TextEntry _pathEntry;
        private Xwt.Button _browseButton;
        private Xwt.Button _saveButton;

        public SaveRecordingDialog(WelreLio._x_____x_xxxxxx__xx___x.__x_xx___x_x_xx_xx_____ recording)
        {
            _recording = recording;
            // The default path must exist before BuildUi, which puts it in the path entry.
            _filePath = CreateDefaultFilePath();
            BuildUi();
        }

        private void OnBrowseClicked(object sender,
                                     EventArgs e)
        {
            var dialog = new Xwt.SaveFileDialog();
            // The save dialog starts with only the current file name; the folder is left to the
            // file dialog.
            dialog.InitialFileName = Path.GetFileName(_filePath);
            if (dialog.Run(__x_xx__xx__xxxx_x_x__xx._xx_x___x_xxxxx__xx__xx))
            {
                _filePath = dialog.FileName;
                // Ordinal suffix check: the extension constant is appended unless the chosen name
                // already ends with it exactly, so _filePath always carries it after browsing.
                if (!_filePath.EndsWith(WelreLio._xxx_x__xx_x_x_xx_xxxxx_._xxx_x__x_xxx__xx_._x_xx__xxx____xxx_xx_x._x_x_x_x_xxx_x___xxxx___,
                                        StringComparison.Ordinal))
                {
                    _filePath +=
                        WelreLio._xxx_x__xx_x_x_xx_xxxxx_._xxx_x__x_xxx__xx_._x_xx__xxx____xxx_xx_x._x_x_x_x_xxx_x___xxxx___;
                }

                _pathEntry.Text = _filePath;
            }
        }

        private void OnCancelClicked(object sender, EventArgs e) =>
            Close();

        /// <summary>
        /// Runs save, then closes without waiting; the background task keeps running after the
        /// dialog is gone.
        /// </summary>
        private void OnSaveClicked(object sender, EventArgs e)
        {
            // The folder is remembered for the next default path only if it still exists.
            string directory = Directory.GetParent(_filePath).FullName;
            if (Directory.Exists(directory))
            {
                ___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_._x_xxxx_xxx___xx__x__ = directory;
            }

            // Fire-and-forget task wrapped for exception logging; the lambda reads _recording,
            // _filePath and _useSecondOption when it runs.
            WelreLio._xxx______xxxxx_xx__xxx_._x_x___x_xxxx__x_xx_xx_.EnableExceptionLogging(Task.Run(() =>
            {
                ___xx__xx__xx___xxx_x_x.__xx_____xxxxx_x_x__x___
                                       ._______x_____x__x__x__x_<WelreLio._x_____x_xxxxxx__xx___x._x_xx____x___xxxxx______>()
                                       .__xxxxxx___x_xx__x__x(_recording._xx_x_xxx__x_x__x__x__, _filePath, _useSecondOption, null);
            }));

            // Closing immediately triggers DialogBase's close path, which disposes this dialog
            // while the save may still be in progress.
            Close();
        }

        /// <summary>
        /// Builds directory + name + timestamp + extension, then adds an increasing counter between
        /// name and extension until no file with that path exists.
        /// </summary>
        private string CreateDefaultFilePath()
        {
            // A remembered folder wins; otherwise the parent folder of another stored path is
            // used.
            string directory = ___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_._x_xxxx_xxx___xx__x__ ??
                               Directory.GetParent(___xx__xx__xx___xxx_x_x._x___x___xxxxx______._xx__xx___x_xx_xxxxx____)
                                        .FullName;
            string fileName =
                WelreLio._xxx______xxxxx_xx__xxx_._____x__x___x_xxxx__x__.__x_xx_____xxx__xxx(_recording.
                                                                                                  _x_x_xx_xx___xx_x_x_x_,
                                                                                              false, true) +
                DecodeName("ë", "\u008E±EF'b") + DateTime.Now.ToString(DecodeName("4-\"\u001BD=:Sáè", "R\u001B ¿\nÊ"));
            string basePath = Path.Combine(directory, fileName);
            string path = basePath +
                          WelreLio._xxx_x__xx_x_x_xx_xxxxx_._xxx_x__x_xxx__xx_._x_xx__xxx____xxx_xx_x._x_x_x_x_xxx_x___xxxx___;
            // The counter starts at 1 and increments until the first free path, so if the base
            // path and counters 1 and 2 are taken, counter 3 is used.
            if (File.Exists(path))
            {
                var counter = 0;
                do
                {
                    path = basePath + DecodeName("¿\u008E", "Â\u00ADö85©z3¾\\¬") + (++counter) +
                           DecodeName("\u0083", "") + WelreLio._xxx_x__xx_x_x_xx_xxxxx_._xxx_x__x_xxx__xx_._x_xx__xxx____xxx_xx_x._x_x_x_x_xxx_x___xxxx___;
                } while (File.Exists(path));
            }

            return path;
        }

        /// <summary>
        /// Same routine as DecodeText: XOR with (seed + 7*i) % 255, seed from the first four key
        /// chars, so the key must be at least four characters long.
        /// </summary>
        private static string DecodeName(string text,
                                         string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] +
                               key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (int)((seed + i * 7) % 255));
            }

            return new string(chars);
        }

        /// <summary>
        /// Builds the whole widget tree into Content; DialogBase installs it as the window content
        /// only when the dialog is shown.
        /// </summary>
        private void BuildUi()
        {
            Title = WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_xx_xxxx_x_x_xx___x_x.
                    ______x____xx_x_x__xx_xx(DecodeText("pR#%?0p \u0014\u0003\u0015óü¡ÂôÐÇ×", ""), 0, false);


            // Fixed 600x300 size; CenterOn compares this with the preferred size and uses the
            // larger.
            Width = 600;
            Height = 300;

            Padding = 0;

            var mainBox = new Xwt.VBox
                          {
                              Margin = 15
                          };
            // Setting Padding 0 above and putting the 15 margin on mainBox leaves the box in
            // charge of all spacing.
            Content = mainBox;

#pragma warning disable 618
            mainBox.PackStart(new _x_xx__xx_x__xxx_xx_x_x(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeText("j\\]/%6v\u001A\u001E\u001D\u001B\tö§ØòòÕøÖÂµ", "}ø\u0014£½¦Q5"), 0, false))
                              {
                                  Wrap = Xwt.WrapMode.Word
                              }
                             );
            var optionsHeader = new _x_xx__xx_x__xxx_xx_x_x
                (WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeText("ÜöÇÁÛÜì\u008C¨§±\u0097\u0098Ý»ajudmfC]N3'#", "ÑM\u00A0Ø\u001D¥\t\u001Día²\u00139$"), 0, false))
                                {
                                    MarginTop = 15
                                };
            optionsHeader.Font = optionsHeader.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);
            mainBox.PackStart(optionsHeader);

            Xwt.VBox optionsBox = new Xwt.VBox
                                  {
                                      Margin = new Xwt.WidgetSpacing(20, 13, 20, 0)
                                  };
            mainBox.PackStart(optionsBox);

            _xx___xxx_x___x__x_x__x_ firstOption =
                new _xx___xxx_x___x__x_x__x_(
                                             WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeText("7\u0013àäàñ³áÓÂÖ²³à\u009A²\u008F\u0093¡\u009DrjgahFNdKZ4>", "º+M@¯\u0085íî\u008Fâ"), 0, false));
            _xx___xxx_x___x__x_x__x_ secondOption = new _xx___xxx_x___x__x_x__x_
                (WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeText("", "\u000Fö\u0012Ä\r0"), 0, false));
#pragma warning restore 618

            // Sharing one group makes the two options mutually exclusive.
            secondOption.Group = firstOption.Group;

            optionsBox.PackStart(firstOption);
            optionsBox.PackStart(secondOption);

            // _useSecondOption is refreshed from the group's active button each time it changes,
            // so it reflects the last selection.
            firstOption.Group.ActiveRadioButtonChanged += delegate
                                                          {
                                                              _useSecondOption =
                                                                  firstOption.Group
                                                                             .ActiveRadioButton ==
                                                                  secondOption;
                                                          };

            var pathHeader = new _x_xx__xx_x__xxx_xx_x_x
                (WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeText("\u0083§´°\u008C\u008Dß½xwagh\rf^[^2$;5", "ÃÄ\u0094ªÐ_\u0088òõa"), 0, false))
                             {
                                 MarginTop = 15
                             };
            pathHeader.Font = pathHeader.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);
            mainBox.PackStart(pathHeader);

            Xwt.HBox pathBox = new Xwt.HBox
                               {
                                   Margin = new Xwt.WidgetSpacing(20, 13, 20, 20)
                               };
            mainBox.PackStart(pathBox);

            _pathEntry = new _x__x_xx_x_xx_xxxx______
            {
                Text = _filePath
            };
            if (WelreLio.Common.ClientInfo.IsMacOS)
            {
                _pathEntry.MarginTop = 5;
                _pathEntry.MarginBottom = 7;
            }

            // Typing is blocked; OnBrowseClicked is the only writer of both the entry text and
            // _filePath.
            _pathEntry.ReadOnly = true;

            pathBox.PackStart(_pathEntry, true);

            _browseButton = new __x_xx___xx_x___x__x_xx_(WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_xx_xxxx_x_x_xx___x_x.
                                                         ______x____xx_x_x__xx_xx(DecodeText("ÉýúÎÆ×\u0099û½¼¼¨\u0095Æ¬\u009E\u009Ckkv",
                                                                                             "\u0095ÕÌUâ`&'ß\u0099í"), 0, false));
            _browseButton.Clicked += OnBrowseClicked;
#pragma warning disable 618
            if (WelreLio.Common.ClientInfo.IsMacOS)
            {
                _browseButton.MarginTop = 1;
            }

            // Packed at the end so the browse button sits to the right of the expanding path
            // entry.
            pathBox.PackEnd(_browseButton);

            Xwt.HBox buttonBox = new Xwt.HBox();
            // Packed at the end of mainBox, so the button row sits at the bottom.
            mainBox.PackEnd(buttonBox);

            __x_xx___xx_x___x__x_xx_ cancelButton = new __x_xx___xx_x___x__x_xx_
                (WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeText("\u00022:!3\rD2\u0019\u0011åèø", ""), 0, false));
            _saveButton = new __x_xx___xx_x___x__x_xx_
                (WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeText("ÔþÿÉÃÔ\u0094\u0084°¿¹¯\u0090Å°\u0098bczf", ""), 0, false));
#pragma warning restore 618

            // With PackEnd the first packed button sits nearest the right edge: on macOS save is
            // rightmost with cancel to its left, elsewhere cancel is rightmost.
            if (WelreLio.Common.ClientInfo.IsMacOS)
            {
                buttonBox.PackEnd(_saveButton);
                buttonBox.PackEnd(cancelButton);
            }
            else
            {
                buttonBox.PackEnd(cancelButton);
                buttonBox.PackEnd(_saveButton);
            }

            // Handlers are attached after layout; cancel just closes, so nothing is saved.
            cancelButton.Clicked += OnCancelClicked;
            _saveButton.Clicked += OnSaveClicked;
        }

        private static string DecodeText(string text,
                                         string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] +
                               key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (int)((seed + i * 7) % 255));
            }

            return new string(chars);
        }
    }
}
