/*
 * Dialog that collects an export location and one of two radio options for the given brain object,
 * then starts the export in the background. The constructor computes a unique default path before
 * BuildContent, which shows it in a read-only entry. Browse is the only way to change that path,
 * and it keeps exportPath and the entry in step. Export remembers the chosen directory for the
 * next default path, queues the service call on a task and closes without waiting. This dialog
 * packs its own buttons rather than using the base lists, so the base layout uses its content
 * directly.
 */
using System;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.____xxxxx_x_xxx___x__x_
{
    class ExportBrainDialog : DialogWindow
    {
        readonly _______x____xxxxx_x_xxxx._xx___x_xxx_x_x_x_x_xxx brain;
        string exportPath;
        bool secondOptionSelected;
        TextEntry pathEntry;
        Button browseButton;
        Button exportButton;

        public ExportBrainDialog(_______x____xxxxx_x_xxxx._xx___x_xxx_x_x_x_x_xxx brain)
        {
            this.brain = brain;

            // This must run before BuildContent, which copies exportPath into pathEntry.
            exportPath = GetDefaultExportPath();

            BuildContent();
        }

        void OnBrowseClicked(object sender, EventArgs args)
        {
            var saveDialog = new SaveFileDialog
            {
                InitialFileName = System.IO.Path.GetFileName(exportPath)
            };

            // Only an accepted dialog changes the path, and cancelling keeps the previous value.
            if (saveDialog.Run(_xx__x_xx_x_____x_x_xxx._xxx_x_____x_x_xxx_xxx__))
            {
                exportPath = saveDialog.FileName;

                // The extension check is ordinal and case-sensitive, so a different letter case
                // gets the extension appended again.
                if (!exportPath.EndsWith(WelreLio.__xx__x__x_x__xxxxxx_x_x._x_x_x_x_x_xx_xx___x__x._xxx___xxx___xx_____.__x_xxxxx_x__x_x_x__x, StringComparison.Ordinal))
                    exportPath += WelreLio.__xx__x__x_x__xxxxxx_x_x._x_x_x_x_x_xx_xx___x__x._xxx___xxx___xx_____.__x_xxxxx_x__x_x_x__x;

                pathEntry.Text = exportPath;
            }
        }

        void OnCancelClicked(object sender, EventArgs args)
        {
            Close();
        }

        void OnExportClicked(object sender, EventArgs args)
        {
            // The same member is read by GetDefaultExportPath, so a later dialog starts in this
            // directory.
            var directory = System.IO.Directory.GetParent(exportPath).FullName;

            if (System.IO.Directory.Exists(directory))
                ___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx.__x_x_x_xx_x__xx__xx_x__ = directory;

            // The task is not awaited, and EnableExceptionLogging receives it, so Close below runs
            // at once while the export continues.
            WelreLio.__xxx_xxxxx_xxxx__xxx_._xx_x_xx_xx_______xxx.EnableExceptionLogging(System.Threading.Tasks.Task.Run(() =>
            {
                ___x__x___xxx__xxxx_____.Services._xx_xx_xxx__x_xx_x_x<WelreLio._______x____xxxxx_x_xxxx._xxx____xxxx___x___xxx>().__xx_x___xxx__x___x_xxx_
                (
                    brain.____xx__xxx_x_xx___x___,
                    exportPath,
                    secondOptionSelected,
                    (WelreLio.__xx__x__x_x__xxxxxx_x_x._xxxx______xxxxxx_x)null
                );
            }));

            Close();
        }

        string GetDefaultExportPath()
        {
            _ = DateTime.Now;

            var directory = ___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx.__x_x_x_xx_x__xx__xx_x__;

            // With no remembered directory, the default falls back to the parent folder of the
            // other path member.
            if (directory == null)
                directory = System.IO.Directory.GetParent(___x__x___xxx__xxxx_____._x_xx_x_x_x__xxxx_xx__x.__xx_x_x__xxx__x_x_xx___).FullName;

            var fileName = WelreLio.__xxx_xxxxx_xxxx__xxx_._xxx__x_x_____xx____xx__._x__xx_____x_x__xx_xxx__(brain._x_x_x_xx___xx_x___xxxxx, false, true) + Decode("\u007F", "") + System.DateTime.Now.ToString(Decode(".'\u001C\u0015^7Ì¥ëò", "Jµ²¤c\u008BjR¿\u0092"));

            var basePath = System.IO.Path.Combine(directory, fileName);

            var path = basePath + WelreLio.__xx__x__x_x__xxxxxx_x_x._x_x_x_x_x_xx_xx___x__x._xxx___xxx___xx_____.__x_xxxxx_x__x_x_x__x;

            // When the default file exists, a counter starting at 1 is inserted between the base
            // path and the extension and increased until the name is free.
            if (System.IO.File.Exists(path))
            {
                var counter = 0;
                do path = basePath + Decode("ÄÃ", "Ú\tö\n@UÀÒ") + ++counter + Decode("ó", "") + WelreLio.__xx__x__x_x__xxxxxx_x_x._x_x_x_x_x_xx_xx___x__x._xxx___xxx___xx_____.__x_xxxxx_x__x_x_x__x;
                while (System.IO.File.Exists(path));
            }

            return path;
        }
        /// <summary>
        /// Same arithmetic as DialogWindow.DecodeString: the seed is the sum of the first four key
        /// characters, with a per-index XOR mask of (seed + 7 × index) % 255.
        /// </summary>
        static string Decode(string encoded, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);

            char[] chars = encoded.ToCharArray();

            for (int index = 0; index < chars.Length; index++)
                chars[index] = (char)(chars[index] ^ ((seed + index * 7) % 255));

            return new string(chars);
        }

        void BuildContent()
        {
            Title = WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(DecodeText("¸mj~vG\tkML,8%v\u000B\u000F\u0019\u0018\u001E", "ÃÐF\"¶;\u0085ô"), 0, false);
            Width = 600;
            Height = 300;
            Padding = 0;

            var mainBox = new VBox
            {
                Margin = 15
            };

            Content = mainBox;

            var descriptionLabel = new __xx____x_x_xxx____x_xxx(WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(DecodeText("", "Òª\u000BWÆ\u0082"), 0, false))
            {
                Wrap = WrapMode.Word
            };

            mainBox.PackStart(descriptionLabel);

            var optionsLabel = new __xx____x_x_xxx____x_xxx(WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(DecodeText("", ""), 0, false)){
                MarginTop = 15
            };

            optionsLabel.Font = optionsLabel.Font.WithWeight(FontWeight.Bold);

            mainBox.PackStart(optionsLabel);

            var optionsBox = new VBox()
            {
                Margin = 20,
                MarginTop = 13,
                MarginBottom = 0
            };

            mainBox.PackStart(optionsBox);

            var firstOption = new ___x_x__x_____xxxxx_xx(WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(DecodeText("ÏûøÌÈÉ\u009Bù»º¾ª«È¢\u009A\u0097zZtjrOY@^&\u001C#2,\u0016", "ñWGú\u0080Î"), 0, false));
            var secondOption = new ___x_x__x_____xxxxx_xx(WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(DecodeText("k_\\($5w%\u001F\u001E\u001A\u000E÷¤ÐöæóÞÑÉ", "0j\"rb\u008F\u000CÉûo÷\u000F"), 0, false))
            {
                // Sharing the first option's group makes the two buttons mutually exclusive.
                Group = firstOption.Group
            };

            optionsBox.PackStart(firstOption);
            optionsBox.PackStart(secondOption);

            // secondOptionSelected is updated only when the group's active button changes, and it
            // starts out false.
            firstOption.Group.ActiveRadioButtonChanged += (sender, args) =>
            {
                secondOptionSelected = firstOption.Group.ActiveRadioButton == secondOption;
            };

            var locationLabel = new __xx____x_x_xxx____x_xxx(WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(DecodeText("ÍùöòÊË\u009Dÿ¹¸\u00A0¤©Ê§\u009D\u009A`|fys", "íGµ\u009E_ùÈ\u008D+"), 0, false))
            {
                MarginTop = 15
            };

            locationLabel.Font = locationLabel.Font.WithWeight(FontWeight.Bold);

            mainBox.PackStart(locationLabel);

            var locationBox = new HBox()
            {
                Margin = 20,
                MarginTop = 13
            };

            mainBox.PackStart(locationBox);

            pathEntry = new _______x____x__xx_xx_xx();
            pathEntry.Text = exportPath;

            if (WelreLio.__xx__x__x_x__xxxxxx_x_x.__x__xx____xx_xxxx__xx_x._xxxx__xx______x_xx_xxx_)
            {
                pathEntry.MarginTop = 5;
                pathEntry.MarginBottom = 7;
            }

            // Read-only, so the text cannot drift from exportPath, which only OnBrowseClicked
            // changes.
            pathEntry.ReadOnly = true;

            locationBox.PackStart(pathEntry, true);

            browseButton = new ___xxx___x___xx__xxxxx__(WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(DecodeText("", ""), 0, false));
            browseButton.Clicked += OnBrowseClicked;

            if (WelreLio.__xx__x__x_x__xxxxxx_x_x.__x__xx____xx_xxxx__xx_x._xxxx__xx______x_xx_xxx_)
                browseButton.MarginTop = 1;

            locationBox.PackEnd(browseButton);

            var buttonBox = new HBox();
            mainBox.PackEnd(buttonBox);

            var cancelExportButton = new ___xxx___x___xx__xxxxx__(WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(DecodeText("", "þ¿ýq\u00ADÑ\të¤"), 0, false));
            exportButton = new ___xxx___x___xx__xxxxx__(WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(DecodeText("J|}OEV\u0016z>=;)\u0016G2\u0016\u001Dîùã", ""), 0, false));

            // The platform flag decides packing order. Because PackEnd places later widgets
            // further from the end, Export ends up rightmost when the flag is false.
            if (WelreLio.__xx__x__x_x__xxxxxx_x_x.__x__xx____xx_xxxx__xx_x._xxxx__xx______x_xx_xxx_)
            {
                buttonBox.PackEnd(exportButton);
                buttonBox.PackEnd(cancelExportButton);
            }

            else
            {
                buttonBox.PackEnd(cancelExportButton);
                buttonBox.PackEnd(exportButton);
            }

            cancelExportButton.Clicked += OnCancelClicked;
            exportButton.Clicked += OnExportClicked;
        }
        /// <summary>
        /// A third copy of the same seed-and-XOR routine, called by BuildContent for the dialog's
        /// texts.
        /// </summary>
        static string DecodeText(string encoded, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);

            char[] chars = encoded.ToCharArray();

            for (int index = 0; index < chars.Length; index++)
                chars[index] = (char)(chars[index] ^ ((seed + index * 7) % 255));

            return new string(chars);
        }
    }
}
