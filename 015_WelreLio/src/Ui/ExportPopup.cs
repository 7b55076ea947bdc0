/*
 * A dialog for exporting the current company: it picks an export file path and a PDF or XML
 * format, then starts the export in the background. The constructor first builds a default path
 * that does not collide with an existing file, then builds the controls that show it. Browse
 * replaces that path, and the radio buttons set the format flag. Export reads both fields, hands
 * the work to the registered IBrainExporter service and closes the dialog without waiting for the
 * export to finish.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using WelreLio.Common;
using WelreLio.Data;
using WelreLio.Resources;
using WelreLio.Utils;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.UI
{
	internal class ExportPopup : Popup
	{
		/// <summary>
		/// Supplies both the company that is exported and the name used for the default file name.
		/// </summary>
		private readonly CompanyManager companyManager;
		/// <summary>
		/// Holds the chosen target path; it is set only by generateDefaultFilePath and by Browse,
		/// because the text entry is read-only.
		/// </summary>
		private string filePath;
		/// <summary>
		/// Stays false, which means PDF, until the radio group reports a change.
		/// </summary>
		private bool isXmlSelected;
		private TextEntry txtFilePath;
		private Button btnBrowse;
		private Button btnExport;

		public ExportPopup(CompanyManager companyManager)
		{
			this.companyManager = companyManager;
			// Must run before initialize, because initialize copies filePath into the text entry.
			filePath = generateDefaultFilePath();
			initialize();
		}

		private void btnBrowse_Clicked(object sender, EventArgs e)
		{
			var dialog = new SaveFileDialog
			{
				InitialFileName = Path.GetFileName(filePath)
			};

			if (dialog.Run(MainWindow.Instance))
			{
				filePath = dialog.FileName;

				// The PDF extension is appended whenever it is missing, whichever format radio
				// button is selected.
				if (!filePath.EndsWith(Constants.Files.Pdf, StringComparison.Ordinal))
				{
					filePath += Constants.Files.Pdf;
				}

				txtFilePath.Text = filePath;
			}
		}

		private void btnCancel_Clicked(object sender, EventArgs e)
		{
			Close();
		}

		private void btnExport_Clicked(object sender, EventArgs e)
		{
			var parent = Directory.GetParent(filePath).FullName;

			// The folder is saved only if it exists, so the next default path falls back to the
			// data folder's parent rather than a folder that is gone.
			if (Directory.Exists(parent))
			{
				App.Settings.LastExportFolder = parent;
			}

			// The task is not awaited, so the dialog closes at once. Export failures are only
			// logged through EnableExceptionLogging.
			Task.Run(() => App.Services.Get<IBrainExporter>().Export(companyManager.Company, filePath, isXmlSelected, null))
				.EnableExceptionLogging();

			Close();
		}

		private string generateDefaultFilePath()
		{
			var folder = App.Settings.LastExportFolder;

			// If no export folder has been saved yet, the parent of the data directory is used.
			if (folder == null)
			{
				folder = Directory.GetParent(App.DirsAndFiles.Data).FullName;
			}

			// The name is the cleaned company name, a separator and the current time, so repeated
			// exports seldom collide.
			var fileName = companyManager.Name.CleanFileName(false, true) + DecodeString("Q", "+\u000E\u0085²\u0099©>f÷pf®h[N") + DateTime.Now.ToString(DecodeString("\u0006ÿôí¶ïä\u009DÓÚ", "Ù\u0098ÈDèru||"));
			var fullPath = Path.Combine(folder, fileName);
			var pathWithExt = fullPath + Constants.Files.Pdf;

			if (File.Exists(pathWithExt))
			{
				// Numbering starts at 1: if the base file exists, 1 is tried next, then 2, and so
				// on until a path is free.
				int copyCount = 0;

				do
				{
					pathWithExt = fullPath + DecodeString("\u00AD¼", "") + ++copyCount + DecodeString("0", "<\u0091S÷Í\u009D,×") + Constants.Files.Pdf;
				}
				while (File.Exists(pathWithExt));
			}

			return pathWithExt;
		}

		private static string DecodeString(string text, string key)
		{
			// The key is the sum of the first four key characters, so the key needs at least four
			// characters.
			char k = (char)(((key[0] + key[1]) + key[2]) + key[3]);

			char[] ca = text.ToCharArray();
			// Because % binds tighter than ^, each character is XORed with (k + 7·i) mod 255, so
			// the mask changes with the character's position.
			for (int i = 0; i < ca.Length; i++) ca[i] = (char)(ca[i] ^ (k + i * 7) % 255);
			return new string(ca);
		}

		private void initialize()
		{
			Title = Format.CapFirst(Strings.EXPORT, 0, false);

			Width = 600;
			Height = 300;

			Padding = 0;

			var vbContent = new VBox
			{
				Margin = 15
			};

			Content = vbContent;

			var lblPath = new CustomLabel(Format.CapFirst(Strings.SELECT_EXPORT_PATH, 0, false))
			{
				Wrap = WrapMode.Word
			};

			vbContent.PackStart(lblPath);

			var lblExportFormats = new CustomLabel(Format.CapFirst(Strings.EXPORT_FORMATS, 0, false))
			{
				MarginTop = 15
			};

			lblExportFormats.Font = lblExportFormats.Font.WithWeight(FontWeight.Bold);

			vbContent.PackStart(lblExportFormats);

			var vbExport = new VBox
			{
				Margin = 20,
				MarginTop = 13,
				MarginBottom = 0
			};

			vbContent.PackStart(vbExport);

			var rdbPdf = new CustomRadioButton(Format.CapFirst(Strings.PDF, 0, false));
			var rdbXml = new CustomRadioButton(Format.CapFirst(Strings.XML, 0, false))
			{
				Group = rdbPdf.Group
			};

			vbExport.PackStart(rdbPdf);
			vbExport.PackStart(rdbXml);

			// Only XML needs tracking, because any other selection in the two-button group means
			// PDF.
			rdbPdf.Group.ActiveRadioButtonChanged += delegate { isXmlSelected = rdbPdf.Group.ActiveRadioButton == rdbXml; };

			var lblFilePath = new CustomLabel(Format.CapFirst(Strings.FILE_PATH, 0, false))
			{
				MarginTop = 15
			};

			lblFilePath.Font = lblFilePath.Font.WithWeight(FontWeight.Bold);

			vbContent.PackStart(lblFilePath);

			var hbPath = new HBox
			{
				Margin = 20,
				MarginTop = 13
			};

			vbContent.PackStart(hbPath);

			txtFilePath = new CustomTextEntry
			{
				Text = filePath
			};

			if (Platform.IsMac)
			{
				txtFilePath.MarginTop = 5;
				txtFilePath.MarginBottom = 7;
			}

			// The path can only be changed through Browse, which always adds the PDF extension.
			txtFilePath.ReadOnly = true;

			hbPath.PackStart(txtFilePath, true);

			btnBrowse = new CustomButton(Format.CapFirst(Strings.BROWSE, 0, false));
			btnBrowse.Clicked += btnBrowse_Clicked;

			if (Platform.IsMac)
			{
				btnBrowse.MarginTop = 1;
			}

			hbPath.PackEnd(btnBrowse);

			var hlControls = new HBox();

			vbContent.PackEnd(hlControls);

			var btnCancel = new CustomButton(Format.CapFirst(Strings.CANCEL, 0, false));
			btnExport = new CustomButton(Format.CapFirst(Strings.EXPORT, 0, false));

			// PackEnd puts the first packed widget nearest the end, so Export ends up rightmost on
			// Mac and Cancel rightmost elsewhere.
			if (Platform.IsMac)
			{
				hlControls.PackEnd(btnExport);
				hlControls.PackEnd(btnCancel);
			}
			else
			{
				hlControls.PackEnd(btnCancel);
				hlControls.PackEnd(btnExport);
			}

			btnCancel.Clicked += btnCancel_Clicked;
			btnExport.Clicked += btnExport_Clicked;
		}

	}
}
