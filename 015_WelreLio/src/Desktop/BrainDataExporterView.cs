/*
 * A dialog lets the user pick one of three exporters for a brain session and shows that exporter's
 * description from an embedded text resource. It then asks for a target folder or file and runs
 * the export on a background task, reporting through a progress notification. One ExportState
 * value decides which controls UpdateControls shows. StartExport sets it to Exporting, and the
 * task sets Succeeded or Failed before calling UpdateControls back on the UI thread. Closing the
 * dialog cancels the shared token and dismisses any open notification.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Ixlerio;
using Ixlerio.Wrappers;
using WelreLio.Common;
using WelreLio.Common.Logging;
using WelreLio.Core;
using WelreLio.Desktop.Controls;
using WelreLio.Desktop.Export;
using WelreLio.Model;
using Xwt;
namespace WelreLio.Desktop {
	internal class BrainDataExporterView : BaseDialog {
		private static readonly ILogger Log = LogManager.GetLogger(DecodeString("", "\u00827±Æ½ª²«Ùc\u0098l"));
		private TextEntry pathEntry;
		private ListBox exporterList;
		private Button exportButton;
		private Button showButton;
		private Button cancelButton;
		private IIxlerioWrapperView descriptionView;
		private HBox descriptionBox;
		private string descriptionsText;
		private CheckBox selectionOnlyCheckBox;
		/// <summary>
		/// Written by the background task and read right after to choose Succeeded or Failed; a
		/// null result counts as failure.
		/// </summary>
		private ExportResult exportResult;
		private Guid exportId;
		private ProgressNotification notification;
		private PlexPreview plexPreview;
		/// <summary>
		/// Time of the previous press on the exporter list, used as a fallback double-click test.
		/// </summary>
		private DateTime? lastClickTime;
		/// <summary>
		/// One source for the dialog's lifetime: StartExport passes its token to the task and
		/// exporter, and OnClosed cancels it.
		/// </summary>
		private CancellationTokenSource cancellation;
		private readonly BrainSession brain;
		private BrainDataExporterView.ExportState state;
		private IBrainDataExporter selectedExporter;
		private string exportPath;
		/// <summary>
		/// Row i of exporterList is built from exporters[i], so SelectedRow indexes this list
		/// directly.
		/// </summary>
		private List<IBrainDataExporter> exporters = new List<IBrainDataExporter>();
		private enum ExportState {
			Idle = 0,
			Exporting,
			Failed,
			Succeeded }
		public BrainDataExporterView(BrainSession brainSession) {
			brain = brainSession;
			exporters = new List<IBrainDataExporter>(){ new BrainArchiveExporter(),
				new BrainFolderExporter(),
				new BrainDocumentExporter()};
			cancellation = new CancellationTokenSource();
			// The whole resource is read once into descriptionsText, which GetDescription then
			// searches on every selection change.
			var stream = Assembly.GetAssembly(typeof(ResourceAnchor)).GetManifestResourceStream(DecodeString("¢\u0095`Na{HF\u0001rX7 &6\u0010I+\r\u000CìøåÐúÊÝàÞº½\u008F²°È¹\u00A0Ôvqd", ""));
			using (stream) 
			using (var reader = new StreamReader(stream)) {
				descriptionsText = reader.ReadToEnd();
			}
			// BuildLayout must run before UpdateControls, which sets properties on the widgets it
			// creates.
			state = BrainDataExporterView.ExportState.Idle;
			BuildLayout();
			UpdateControls();
		}
		/// <summary>
		/// Each char is XORed with (seed + i*7) % 255, where seed is the sum of key's first four
		/// chars. With a seed of 300, index 0 uses 45 and index 1 uses 52. Running it again with
		/// the same key gives back the input.
		/// </summary>
		static string DecodeString(string text, string key) {
			char seed = (char)(key[0]
				+ key[1]
				+ key[2]
				+ key[3]);
			char[] chars = text.ToCharArray();
			for (var i = 0;
				i < chars.Length;
				i++) {
				chars[i] = (char)( chars[i]
					^ ((seed + i*7)%255));
			}
			return new string(chars);
		}
		void BuildLayout () {
			Title	= Localization.GetText(DecodeString("", ""));
			Width	= 550;
			Padding	= 0;
			var mainBox = new VBox();
			Content = mainBox;

			var columns = new HBox();
			mainBox.PackStart(columns);

			var leftColumn = new VBox();
			// With Width 550, each column asks for 275 before margins.
			leftColumn.WidthRequest = Width/2;
			leftColumn.Margin = 15;
			columns.PackStart(leftColumn);

			var rightColumn = new VBox();
			rightColumn.WidthRequest = Width/2;
			rightColumn.Margin = 15;
			rightColumn.MarginLeft = 0;
			columns.PackStart(rightColumn);

			exporterList = new ExporterListBox();
			exporterList.HeightRequest = 220;

			// Rows are added in list order, keeping row index and exporter index equal. The
			// extension part is left empty when FileExtension is null.
			for (int index = 0; index < exporters.Count; index++) {
				var exporter = exporters[index];

				var extension = exporter.FileExtension != null
					? DecodeString("YV", "") + exporter.FileExtension + DecodeString("\u009D", "¥*0´I_iªà")
					: "";
				var text = Localization.GetText(exporter.Name) + DecodeString("ï", "9Y¡\u009BûÁ\u0017\t¸/") + extension;

				exporterList.Items.Add(text);
			}
			leftColumn.PackStart(exporterList, true);

			exporterList.SelectionChanged += OnExporterSelectionChanged;

			// A press counts as a double click when the toolkit reports MultiplePress 2, or when
			// it comes within 0.5 s of the last one. For example, presses at 0 s and 0.3 s start
			// an export. Presses are ignored while the list is insensitive, which is during and
			// after an export.
			exporterList.ButtonPressed += (sender, e) => {
				if (!exporterList.Sensitive) {
					return;
				}
				if (e.MultiplePress == 2
					|| (lastClickTime.HasValue && (DateTime.Now - lastClickTime.Value) < TimeSpan.FromSeconds(0.5))) {
					// Export starts only when a row is selected, which is what makes the export
					// button sensitive.
					if (exportButton.Sensitive) {
						OnExportClicked(null, null);
					}

					e.Handled = true;
				}
				lastClickTime = DateTime.Now;
			};

			plexPreview = new PlexPreview(brain.Plex.ActiveThought,
				brain,
				false,
				false,
				8,
				IconType.Export);
			plexPreview.HeightRequest = 178;
			plexPreview.WidthRequest = 225;
			rightColumn.PackStart(plexPreview, true, false);

			// A read-only document view that shows the selected exporter's description text.
			var descriptionWidget = AppServices.Platform.CreateIxlerioView(IxlerioViewKind.Document, true, out descriptionView);
			IxlerioStyles.ApplyDefaultStyle(descriptionView.Editor);
			descriptionView.Editor.SetPadding(5, 5, 5, 5);
			descriptionView.Editor.SetReadOnly();
			descriptionView.Editor.ZoomPercent = 90;
			descriptionWidget.HeightRequest = 270;
			descriptionWidget.Margin = 1;
			descriptionBox = new HBox()
				{ BackgroundColor = Palette.PanelBackground};
			descriptionBox.PackStart(descriptionWidget, true);
			rightColumn.PackStart(descriptionBox);

			var buttonBox = new HBox()
				{
				MarginLeft		= 15,
				MarginRight		= 15,
				MarginBottom	= 15,
			};
			mainBox.PackStart(buttonBox);
			cancelButton = new DialogButton(Localization.GetText(DecodeString("rBJ1#=t\"\t\u0001\u0015\u0018è", "T¾p¬c\u0002G")));
			exportButton = new DialogButton(Localization.GetText(DecodeString("ÕïîÊÞÇþ¨©£¹ºÊ®\u008A\u0089nz{ThP_]W", "d\u0011¨réC¿t°JP\u0002»\u001BÈ")));
			showButton = new DialogButton(Localization.GetText(DecodeString("ÃõäôÐÝôÞß©£´ô²\u0080\u0080\u0081¯`\u007FfvUjZBI+%", "\u0084?f\\\u000B\u007FhÎ")));
			BaseDialog.MatchButtonWidths(new Widget[] { cancelButton, exportButton, showButton });
			// PackEnd fills from the right edge inward, so the first button packed sits rightmost.
			// That is Export on Mac and Cancel elsewhere.
			if (PlatformInfo.IsMac) {
				buttonBox.PackEnd(exportButton);
				buttonBox.PackEnd(cancelButton);
				buttonBox.PackEnd(showButton);
			} else {
				buttonBox.PackEnd(cancelButton);
				buttonBox.PackEnd(exportButton);
				buttonBox.PackEnd(showButton);
			}

			cancelButton.Clicked += OnCancelClicked;
			exportButton.Clicked += OnExportClicked;
			showButton.Clicked += OnShowClicked;
			selectionOnlyCheckBox = new DialogCheckBox(Localization.GetText(DecodeString("mWFR6?\u00160\u0001\u000B\u0001\u0012RÏãüñëòÂçÞ®¬³£·\u008A\u0082", "")));
			buttonBox.PackStart(selectionOnlyCheckBox);
			// Runs once with no row selected to show the default description and disable Export.
			OnExporterSelectionChanged(this, EventArgs.Empty);
		}
		void OnExporterSelectionChanged (object sender,
				EventArgs e) {
			// SelectedRow is -1 when nothing is selected.
			if (exporterList.SelectedRow != -1) {
				exportButton.Sensitive	= true;
				var exporter = exporters[exporterList.SelectedRow];
				var name =
					Localization.GetText( exporter.Name );
				var description = GetDescription(name);
				descriptionView.Editor.Document.
					SetValue(descriptionView.Editor.Document.
						ContentProperty, description);

				// For exporters that ignore the selection, the box is cleared and disabled.
				// Otherwise it is enabled only when thoughts are selected, and its checked state
				// is left as it was.
				if (exporter.IgnoresSelection) {
					selectionOnlyCheckBox.State = CheckBoxState.Off;
					selectionOnlyCheckBox.Sensitive = false;
				} else {
					selectionOnlyCheckBox.Sensitive =
						brain.SelectedThoughts.Count > 0;
				}
			} else {
				var description =
					GetDescription(Localization.GetText(DecodeString("ÔàïÉßÀÿ«¨¼¸¹Ë¸\u009A\u008Enl", "")));
				descriptionView.Editor.Document.
					SetValue(descriptionView.Editor.Document.
						ContentProperty, description);
				exportButton.Sensitive =
					false;
			}
		}

		/// <summary>
		/// Finds the marker built around exporterName and takes the text from that point on. The
		/// section is shortened when a closing marker appears, and trailing newlines are trimmed.
		/// The result starts with the marker itself. Returns null when the name is not found.
		/// </summary>
		string GetDescription(string exporterName) {
			var start = descriptionsText.IndexOf(DecodeString("²µ", "\u0099*Ë\t\u0080ßÕ1¾øÈ") + exporterName + DecodeString("\u0002\u0005", "õ\u0007\u0007$3éÓ"), StringComparison.Ordinal);
			if (start != -1) {
				var section = descriptionsText.Substring(start);
				if (section.IndexOf(DecodeString("yf_D", "\u0088Ý\u000FÞ\\"), StringComparison.Ordinal) != -1) {
					section = section.Substring(0
						, section.IndexOf(DecodeString(",52;", "\"Ö\tþ\u0003ôvªß½¨\"ê\u008A³"), StringComparison.Ordinal));
				}
				section = section.TrimEnd('\n');
				return section;
			}
			return null;
		}

		void UpdateControls () {
			// Cancel gets a different label only after a successful export.
			cancelButton.Label = Localization.GetText(state != BrainDataExporterView.ExportState.Succeeded
				                            ? DecodeString("ÉçíÔÈÀ\u009Bÿ¢¤²½³", "Q·\u0017k(")
				                            : DecodeString("³\u008Dtsa{2`F^KZ", "\u00871\\Ü'\u0019rh"));
			switch (state) {
				default: {
					break;
				}

				case BrainDataExporterView.ExportState.Idle: {
					plexPreview.Visible = false;
					showButton.Visible = false;

					descriptionBox.Visible = true;
					exporterList.Sensitive = true;
					selectionOnlyCheckBox.Visible = true;
					break;
				}

				case BrainDataExporterView.ExportState.Exporting:
				// Exporting and Failed share one layout: the preview replaces the description, and
				// the list and Export are unavailable.
				case BrainDataExporterView.ExportState.Failed: {
					exportButton.Visible = false;
					showButton.Visible = false;

					plexPreview.Visible = true;
					descriptionBox.Visible = false;
					exporterList.Sensitive = false;
					selectionOnlyCheckBox.Visible = false;
					break;
				}

				case BrainDataExporterView.ExportState.Succeeded: {
					exportButton.Visible = false;
					showButton.Visible = true;

					plexPreview.Visible = true;
					descriptionBox.Visible = false;
					exporterList.Sensitive = false;
					selectionOnlyCheckBox.Visible = false;
					break;
				}
			}
		}

		void OnCancelClicked (object sender,
				EventArgs e) {
			Close();
		}
		/// <summary>
		/// The token is cancelled first so a running exporter can stop. Then the notification is
		/// dismissed and the description view shut down, before the base class finishes closing.
		/// </summary>
		override protected void OnClosed() {
			cancellation.Cancel();
			ClearNotification();
			descriptionView.Shutdown();
			base.OnClosed();
		}
		void OnShowClicked (object sender,
				EventArgs e) {
			// exportPath holds the folder or file chosen in OnExportClicked for the export that
			// just finished.
			AppServices.Platform.RevealInFileManager(exportPath);
		}
		void OnExportClicked (object sender,
				EventArgs e) {
			// Requires a selected row. Both callers reach here only while exportButton is
			// sensitive.
			selectedExporter =
				exporters[exporterList.SelectedRow];
			exportPath = "";
			// Folder exporters need a folder that is missing or empty. A non-empty one raises an
			// alert and returns with state still Idle, as does cancelling either dialog.
			if (!selectedExporter.ExportsToFile) {
				var folderDialog = new SelectFolderDialog(Localization.GetText(DecodeString("", "\t)\u0090¥|{\u0016Yýþ")))
	              {Multiselect = false, CanCreateFolders = true};
	              if (!folderDialog.Run(MainWindow.Current))
              	{
					return;
				}

				if (Directory.Exists(folderDialog.Folder) && !
	               FileSystemHelper.IsDirectoryEmpty(folderDialog.Folder)) {
					AppServices.Ui.
						ShowAlert(Localization.GetText(
							DecodeString("_YX@DI\0\"35\u000F\0@!\u0015÷æô",
							"Ã,õ4_\u0092")), Localization.GetText(DecodeString("åßÞÚÎ·\u008E¸¹³\u0089\u008AÚ½lfu}mo^zT6\u000C='*\u001C<\u0001\u0015âíêò", "")));
					return;
				}

				exportPath = folderDialog.Folder;
    		} else {
				// The suggested name joins a fixed prefix, the current time formatted by a
				// pattern, a separator and the exporter's extension.
				var fileDialog = new SaveFileDialog(Localization.GetText(DecodeString("þº¹¿¥ª¡\u0085\u0092\u0096mn>D{IIPN\u0007!#3\u0019\r\n\u001E\u0016çÓçáðÆ", "°²\u008DÊÝ")))
	              {InitialFileName = DecodeString("bVES1>q", "") + DateTime.Now.ToString(DecodeString("ÿôíâ\u008Fäý\u009AÚ¡", "\u0008gUÁ\r´\u0090")) + DecodeString("l", "") + selectedExporter.FileExtension};
	       		if (!fileDialog.Run(MainWindow.Current))
           	{
					return;
				}

	        	exportPath = fileDialog.FileName;
				// Any existing file at the chosen path is deleted before the export begins.
				if (File.Exists(exportPath)) {
					File.Delete(exportPath);
				}
			}
			StartExport();
		}
		void StartExport () {
			state = BrainDataExporterView.ExportState.Exporting;
			UpdateControls();
			ClearNotification();
			// The checkbox is read here, before Task.Run, so the background task does not touch
			// the widget.
			var selectionOnly = selectionOnlyCheckBox.State == CheckBoxState.On;
			Task.Run(() => {
				try {
					// A fresh id per run ties this notification and the exporter's work together.
					// ClearNotification resets it to Guid.Empty.
					exportId = Guid.NewGuid();
					notification = ProgressNotification.Create("", brain.BrainId, ProgressNotification.NotificationState.Active, NotificationPlacement.Default);
					notification.Id = exportId;
					notification.Icon = IconType.Export;
					notification.State = ProgressNotification.NotificationState.Active;
					// Progress 0 marks the start. The final messages below pass -1.
					UpdateNotification(Localization.GetText(DecodeString("", "#b\u0005h\u0092ûº")), 0);

					exportResult = selectedExporter.Export(brain,
						exportId,
						exportPath,
						selectionOnly,
						cancellation.Token,
						notification);

					// A message from the exporter takes priority over the generic completion text.
					if (!string.IsNullOrEmpty(exportResult.Message)) {
						UpdateNotification(exportResult.Message, -1);
					} else {
						UpdateNotification(Localization.GetText(DecodeString("Dp\u007FyoPo[X,(){\u0019\u001B\u001A\u001E\n\u000BÅâùëÎÌÄÒ", "R\u0091HÔ>")), -1);
					}
				} catch (Exception exception) {
					// The exception is logged with full detail, while the notification shows only
					// its Message under a localized heading.
					Log.Error(LogMessage.Format(DecodeString("ÀòÆÒÁÝÜ²¨°û\u0084\u0088\u0099\u009B\u008Bth4\u007FW[YYYe)+*\u000E\u001A\u001BL]", "") + $"{exception}"));
					UpdateNotification(Localization.GetText(
							DecodeString("ÈìëÍÛÄó×¤\u00A0¼½Ï®\u008E\u009F\u0091`h", "")) +
							Environment.NewLine +
							exception.Message, -1);
				}
				state = (exportResult?.Succeeded ?? false)
					? BrainDataExporterView.ExportState.Succeeded
					: BrainDataExporterView.ExportState.Failed;
				// UpdateControls changes widgets, so it is queued to the UI thread rather than run
				// on the task thread.
				Application.Invoke(()=>  UpdateControls());
			}, cancellation.Token).EnableExceptionLogging();
		}
		/// <summary>
		/// Marks the notification dismissed and drops it. Later UpdateNotification calls from a
		/// still-running task then do nothing.
		/// </summary>
		void ClearNotification () {
			exportId = Guid.Empty;
			if (notification != null) {
				notification.State = ProgressNotification.NotificationState.Dismissed;
				AppServices.Ui.UpdateNotification(notification);
				notification = null;
			}
		}
		/// <summary>
		/// Does nothing when no notification is open, for example after the dialog has closed.
		/// </summary>
		void UpdateNotification(string text, int progress) {
			if (notification == null) {
				return;
			}
			notification.Text = text;
			notification.Progress = progress;
			AppServices.Ui.UpdateNotification(notification);
		}
	}
}
