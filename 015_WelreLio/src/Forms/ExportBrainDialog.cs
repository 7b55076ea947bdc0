/*
 * Presents an export dialog that proposes a unique, timestamped file path, lets the user choose
 * between two radio options and change the path through a save dialog. On OK it starts the
 * exporter on a background task and closes at once. The filePath and secondOptionSelected fields
 * are the state that OnOkClicked passes to the exporter, and filePath is mirrored in the read-only
 * path entry. The dialog packs its own OK and Cancel row and leaves defaultButton and rightButtons
 * empty, so the base BuildFrame uses the content unchanged.
 */
namespace WelreLio.Forms;

using Xwt;
using Xwt.Drawing;
using System;
using System.IO;
using System.Threading.Tasks;
using WelreLio.Common;

using Constants = WelreLio.Common.Formats.BrainFile;

internal class ExportBrainDialog : DialogBase {
	private readonly Brains.BrainInfo brain;
	private string filePath;
	private bool secondOptionSelected;
	private TextEntry pathEntry;
	private Button browseButton;
	private Button okButton;

	public ExportBrainDialog(Brains.BrainInfo brainInfo)
	{
		brain = brainInfo;
		// The path is computed before BuildUi because the path entry is filled from it.
		filePath = GetDefaultFilePath();
		BuildUi();
	}

	private void OnBrowseClicked(object sender, EventArgs e) {
		SaveFileDialog dialog = new();
		// Only the file name is preselected in the save dialog.
		dialog.InitialFileName = Path.GetFileName(filePath);
		# pragma warning disable ETM002
		if (dialog.Run(MainWindow.Current)) {
		# pragma warning restore ETM002
			filePath = dialog.FileName;
			// The extension is compared ordinally and case-sensitively, so a name ending in the
			// extension with different letter case gets it appended again.
			if (!filePath.EndsWith(Constants.Extension, StringComparison.Ordinal)) {
				filePath += Constants.Extension;
			}
			// Because the entry is read-only, this browse handler is the only place where the user
			// can change the path.
			pathEntry.Text = filePath;
		}
	}

	private void OnCancelClicked(object sender, EventArgs e) => base.Close();

	private void OnOkClicked(object sender, EventArgs e) {
		// The folder is remembered for the next export only if it exists.
		String? folder = Directory.GetParent(filePath).FullName;
		if (Directory.Exists(folder)) {
			App.Settings.LastExportFolder = folder;
		}
		// The export runs on a thread-pool task that the dialog does not wait for, and any
		// exception it throws is handed to EnableExceptionLogging.
		Sys.AsyncHelper.EnableExceptionLogging(
			Task.Run(() => App.Factory.Create<Brains.IBrainExporter>().Export(brain.Id, filePath, secondOptionSelected, null))
		);
		base.Close();
	}

	private string GetDefaultFilePath() {
		string? folder = App.Settings.LastExportFolder;
		// When no export has been done yet, the folder of the default brain path is used.
		if (folder == null) {
			folder = Directory.GetParent(App.Paths.DefaultBrainPath).FullName;
		}
		// The name is the sanitised brain name, an underscore, and the local time formatted as
		// yyyyMMdd_HHmmss.
		String? fileName = Sys.FileNames.MakeValid(brain.Name, false, true);
		fileName += "_";
		fileName += DateTime.Now.ToString("yyyyMMdd_HHmmss");
		String? basePath = Path.Combine(folder, fileName);
		String? path = basePath + Constants.Extension;
		// If base.ext is taken, base(1).ext, base(2).ext and so on are tried until a free name is
		// found.
		if (File.Exists(path)) {
			Int32 counter = 0;
			do {
				path = basePath + "(" + ++counter + ")" + Constants.Extension;
			} while (File.Exists(path));
		}
		return path;
	}

	private void BuildUi() {
		Title = Texts.Loc.Forms.FindFolderDialog.TITLE;
		Width = 600d;
		Height = 300d;
		Padding = 0d;
		VBox? mainBox = new VBox { Margin = 15d };
		// This only stores the box, which becomes the window content when the dialog is shown.
		Content = mainBox;
		FlowLabel? introLabel = new(Texts.Loc.Forms.FindFolderDialog.Label);
		introLabel.Wrap = WrapMode.Word;
		mainBox.PackStart(introLabel);
		Label? optionsLabel = new FlowLabel(Texts.Loc.Forms.FindFolderDialog.Label2) { 
			MarginTop = 15d
		};
		optionsLabel.Font = optionsLabel.Font.WithWeight(FontWeight.Bold);
		mainBox.PackStart(optionsLabel);
		VBox? optionsBox = new VBox {
			Margin = 20,
			MarginTop = 13,
			MarginBottom = 0
		};
		mainBox.PackStart(optionsBox);
		RadioButtonLoc? firstOption = new RadioButtonLoc(Texts.Loc.Forms.FindFolderDialog.RadioButton);
		RadioButtonLoc? secondOption = new RadioButtonLoc(Texts.Loc.Forms.FindFolderDialog.RadioButton2) {
			Group = firstOption.Group
		};
		optionsBox.PackStart(firstOption);
		optionsBox.PackStart(secondOption);
		// The flag stays false until the second option becomes the active radio button.
		firstOption.Group.ActiveRadioButtonChanged += (sender, e) => secondOptionSelected = (firstOption.Group.ActiveRadioButton == secondOption);
		Label? locationLabel = new FlowLabel(Texts.Loc.Forms.FindFolderDialog.Label3) { 
			MarginTop = 15d
		};
		locationLabel.Font = locationLabel.Font.WithWeight(FontWeight.Bold);
		mainBox.PackStart(locationLabel);
		HBox? pathBox = new HBox { 
			Margin = 20,
			MarginTop = 13
		};
		mainBox.PackStart(pathBox);
		pathEntry = new MultilinePathText();
		pathEntry.Text = filePath;
		// On Mac only, extra margins are set on the entry and the browse button.
		if (Platform.IsMac) {
			pathEntry.MarginTop = 5;
			pathEntry.MarginBottom = 7;
		}
		pathEntry.ReadOnly = true;
		pathBox.PackStart(pathEntry, true);
		browseButton = new ButtonLoc(Texts.Loc.Forms.FindFolderDialog.Button);
		browseButton.Clicked += OnBrowseClicked;
		if (Platform.IsMac) {
			browseButton.MarginTop = 1;
		}
		pathBox.PackEnd(browseButton);
		HBox? buttonBox = new HBox();
		mainBox.PackEnd(buttonBox);
		ButtonLoc? cancelButton = new ButtonLoc(Texts.Loc.Actions.Cancel);
		okButton = new ButtonLoc(Texts.Loc.Actions.OK);
		// PackEnd places the first packed widget at the far right, so OK is rightmost on Mac and
		// Cancel is rightmost elsewhere.
		if (Platform.IsMac) {
			buttonBox.PackEnd(okButton);
			buttonBox.PackEnd(cancelButton);
		} else {
			buttonBox.PackEnd(cancelButton);
			buttonBox.PackEnd(okButton);
		}
		cancelButton.Clicked += OnCancelClicked;
		okButton.Clicked += OnOkClicked;
	}
}
