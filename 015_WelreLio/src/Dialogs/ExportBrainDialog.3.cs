/*
 * Dialog that exports one brain to an archive file: the user picks one of two radio options and a
 * destination, then Export starts the export on a background task and closes at once. The
 * constructor computes a non-clashing default path before BuildContent, since the read-only path
 * entry is filled from that field. Browse is the only way to change the path, and the chosen
 * folder is remembered in App.ExportSettings.LastFolder for the next default.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using WelreLio.Common;
using WelreLio.Model;
using WelreLio.Sys;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Dialogs;

internal class ExportBrainDialog : DialogBase
{
    private readonly BrainInfo brain;

    private string exportPath;

    /// <summary>
    /// False until the radio group reports the second option active; passed to the exporter as its
    /// flag.
    /// </summary>
    private bool secondOptionSelected;

    private Xwt.TextEntry pathEntry;

    private Xwt.Button browseButton;

    private Xwt.Button exportButton;

    public ExportBrainDialog(BrainInfo brain)
    {
        this.brain = brain;
        exportPath = BuildDefaultPath();
        BuildContent();
    }

    private void OnBrowseClicked(object sender, EventArgs e)
    {
        SaveFileDialog dialog = new SaveFileDialog();
        // Only the file name is suggested; the save dialog picks its own starting folder.
        dialog.InitialFileName = Path.GetFileName(exportPath);
        if (dialog.Run(MainWindowHolder.Current))
        {
            exportPath = dialog.FileName;
            // The extension is appended when missing, with a case-sensitive check, so a name
            // ending in another casing of it gets a second extension.
            if (!exportPath.EndsWith(Common.Formats.BrainArchive.Extension, StringComparison.Ordinal))
            {
                exportPath += Common.Formats.BrainArchive.Extension;
            }
            pathEntry.Text = exportPath;
        }
    }

    private void OnCancelClicked(object sender, EventArgs e)
    {
        Close();
    }

    private void OnExportClicked(object sender, EventArgs e)
    {
        // The folder is remembered only if it still exists, so a later default path never starts
        // from a vanished folder.
        string folder = Directory.GetParent(exportPath).FullName;
        if (Directory.Exists(folder))
        {
            App.ExportSettings.LastFolder = folder;
        }
        // The export runs unawaited with no progress reporter, and the dialog closes immediately;
        // failures reach only the exception log that TaskLogging attaches.
        TaskLogging.EnableExceptionLogging(Task.Run(new Action(delegate
        {
            App.Services.Get<IBrainExporter>().Export(brain.Id, exportPath, secondOptionSelected, (IProgressReporter)null);
        })));
        Close();
    }

    /// <summary>
    /// Starts from the last export folder, else the folder holding the data file, and names the
    /// file from the brain's safe name plus a timestamp.
    /// </summary>
    private string BuildDefaultPath()
    {
        string folder = App.ExportSettings.LastFolder;
        if (folder == null)
        {
            folder = Directory.GetParent(App.Paths.DataFilePath).FullName;
        }
        string fileName = FileNameUtil.ToSafeFileName(brain.Name, false, true) + Decode(".", "×Ô±¯eëK\u00A08È\u009D=rbÂ g") + DateTime.Now.ToString(Decode("", "©Õmµ\u0093ëo¹³\u000C"));
        string basePath = Path.Combine(folder, fileName);
        string path = basePath + Common.Formats.BrainArchive.Extension;
        // When the file exists, a counter is inserted before the extension and incremented until a
        // free name is found, so the first retry uses 1, the next 2, and so on.
        if (File.Exists(path))
        {
            int counter = 0;
            do
            {
                counter++;
                path = basePath + Decode("\u0092\u0091", "?â{\u0015\u001D") + counter.ToString() + Decode("Ê", "¹M\u0083YmÙp\u0014+)BT+") + Common.Formats.BrainArchive.Extension;
            }
            while (File.Exists(path));
        }
        return path;
    }

    /// <summary>
    /// Same character transform as DialogBase.Decode, kept as its own private copy.
    /// </summary>
    private static string Decode(string text, string key)
    {
        char c = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] array = text.ToCharArray();
        for (int i = 0; i < array.Length; i++)
        {
            array[i] = (char)(array[i] ^ ((int)c + i * 7) % 255);
        }
        return new string(array);
    }

    private void BuildContent()
    {
        Title = Localization.Translate(DecodeText("ÃçôðÌÍ\u009FýÇ¶¢¦¯Ì½\u0099\u0083\u0092c", ""), 0, false);
        Width = 600.0;
        Height = 300.0;
        Padding = 0.0;
        VBox mainBox = new VBox
        {
            Margin = 15.0
        };
        // Stored through the hiding Content property; with no SetButtons call, BuildLayout later
        // installs this box unchanged.
        Content = mainBox;
        AppLabel descriptionLabel = new AppLabel(Localization.Translate(DecodeText("", ""), 0, false));
        descriptionLabel.Wrap = WrapMode.Word;
        mainBox.PackStart(descriptionLabel);
        Label optionsLabel = new AppLabel(Localization.Translate(DecodeText("¨\u009A\u009Bnfw9[]\\\\H5f\u000E5>\u0001\u0018\u0001:ïéúçóÏ", ""), 0, false))
        {
            MarginTop = 15.0
        };
        optionsLabel.Font = optionsLabel.Font.WithWeight(FontWeight.Bold);
        mainBox.PackStart(optionsLabel);
        VBox optionsBox = new VBox
        {
            Margin = 20.0,
            MarginTop = 13.0
        };
        optionsBox.MarginBottom = 0.0;
        mainBox.PackStart(optionsBox);
        AppRadioButton firstOption = new AppRadioButton(Localization.Translate(DecodeText("", ""), 0, false));
        AppRadioButton secondOption = new AppRadioButton(Localization.Translate(DecodeText("", "n½/\u0006«"), 0, false));
        // Sharing the first button's group makes the two options mutually exclusive.
        secondOption.Group = firstOption.Group;
        optionsBox.PackStart(firstOption);
        optionsBox.PackStart(secondOption);
        // Recomputed on every change, so the flag always mirrors whichever option is active at
        // export time.
        firstOption.Group.ActiveRadioButtonChanged += delegate
        {
            secondOptionSelected = firstOption.Group.ActiveRadioButton == secondOption;
        };
        AppLabel destinationLabel = new AppLabel(Localization.Translate(DecodeText("ÍùöòÊË\u009Dÿ¹¸\u00A0¤©Ê§\u009D\u009A`|fys", ""), 0, false))
        {
            MarginTop = 15.0
        };
        destinationLabel.Font = destinationLabel.Font.WithWeight(FontWeight.Bold);
        mainBox.PackStart(destinationLabel);
        HBox pathBox = new HBox
        {
            Margin = 20.0,
            MarginTop = 13.0
        };
        mainBox.PackStart(pathBox);
        pathEntry = new AppTextEntry();
        pathEntry.Text = exportPath;
        if (OSInfo.IsMac)
        {
            pathEntry.MarginTop = 5.0;
            pathEntry.MarginBottom = 7.0;
        }
        // Read-only so the path can only come from the default or OnBrowseClicked, which keeps the
        // extension rule applied.
        pathEntry.ReadOnly = true;
        pathBox.PackStart(pathEntry, true);
        browseButton = new AppButton(Localization.Translate(DecodeText("ÔþÿÉÃÔ\u0094\u0084°¿¹¯\u0090Å±\u0091`fhs", ""), 0, false));
        browseButton.Clicked += OnBrowseClicked;
        if (OSInfo.IsMac)
        {
            browseButton.MarginTop = 1.0;
        }
        pathBox.PackEnd(browseButton);
        HBox buttonBox = new HBox();
        mainBox.PackEnd(buttonBox);
        AppButton cancelButton = new AppButton(Localization.Translate(DecodeText("IgmTH@\u001B\u007F\"$2=3", "S\r\u009F\u000B\u0096rU"), 0, false));
        exportButton = new AppButton(Localization.Translate(DecodeText("", "\u000Eg?½÷²\u001B¢"), 0, false));
        // PackEnd puts the first packed widget at the far edge: on Mac Export is rightmost with
        // Cancel beside it, elsewhere Cancel is rightmost.
        if (OSInfo.IsMac)
        {
            buttonBox.PackEnd(exportButton);
            buttonBox.PackEnd(cancelButton);
        }
        else
        {
            buttonBox.PackEnd(cancelButton);
            buttonBox.PackEnd(exportButton);
        }
        cancelButton.Clicked += OnCancelClicked;
        exportButton.Clicked += OnExportClicked;
    }

    private static string DecodeText(string text, string key)
    {
        char c = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] array = text.ToCharArray();
        for (int i = 0; i < array.Length; i++)
        {
            array[i] = (char)(array[i] ^ ((int)c + i * 7) % 255);
        }
        return new string(array);
    }
}
