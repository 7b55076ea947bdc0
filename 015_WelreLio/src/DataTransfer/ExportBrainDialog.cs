/*
 * Shows a dialog where the user picks one of three brain exporters, chooses a destination and runs
 * the export in the background. The constructor loads a description resource, builds the widgets,
 * then calls UpdateState. UpdateState shows or hides controls according to the ExportState field.
 * OnExportClicked asks for a folder or a file, depending on the chosen exporter, and stores the
 * path. StartExport then runs the exporter on a pool thread and publishes progress through a
 * shared progress-state object. That thread sets the final state and hands UpdateState back to the
 * UI thread through Application.Invoke.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using DesktopShell;
using Ixlerio;
using Ixlerio.Wrappers;
using WelreLio.Common;
using WelreLio.DataTransfer.Exporters;
using WelreLio.DataTransfer.Progress;
using WelreLio.Diagnostics;
using WelreLio.Diagnostics.Logging;
using WelreLio.Model;
using Xwt;

namespace WelreLio.DataTransfer
{
	/// <summary>
	/// Export dialog
	/// </summary>
	internal class ExportBrainDialog : BaseDialog
	{
		/// <summary>
		/// Used only by the export task's catch block to log exceptions.
		/// </summary>
		private static readonly ILogger logger = LogManager.GetLogger(Decode("rEQy0(99p!\t\0\u0011õçÿ¸ØÜÛÝË´\u0083§´°\u008C\u008D", "\u00A0%mòZR»\u008C\u0085\u0005g×J½\r2"));

		private TextEntry filterEntry;
		private ListBox lstExporters;
		private Button exportButton;
		private Button openResultButton;
		private Button cancelButton;
		private IIxlerioWrapperView descriptionView;
		private HBox descriptionBox;
		private string descriptionsText;
		private CheckBox includeAttachmentsCheckBox;
		private ExportResult exportResult;
		/// <summary>
		/// Set to a new Guid for each run and reset to Guid.Empty by ReleaseProgress.
		/// </summary>
		private Guid exportId;
		private GlobalDataExportProgressState progressState;
		private ProgressPanel progressPanel;
		/// <summary>
		/// Time of the last list press that reached the handler; a second press within half a
		/// second counts as a double click.
		/// </summary>
		private DateTime? lastClick;
		/// <summary>
		/// One source serves the whole dialog: its token goes to both Task.Run and the exporter,
		/// and it is cancelled when the dialog closes.
		/// </summary>
		private CancellationTokenSource cancellationSource;
		private Brain brain;
		private ExportState state;
		/// <summary>
		/// Captured on the UI thread in OnExportClicked and read later by the background task.
		/// </summary>
		private IBrainDataExporter mySelectedExporter;
		/// <summary>
		/// Either a folder or a file path, depending on the exporter; OnOpenResultClicked reveals
		/// it.
		/// </summary>
		private string exportPath;
		/// <summary>
		/// List row indexes map directly onto this list, because BuildUi adds one row per exporter
		/// in the same order.
		/// </summary>
		private List<IBrainDataExporter> exporters = new List<IBrainDataExporter>();

		/// <summary>
		/// Creates the export dialog for the given brain
		/// </summary>
		/// <param name="brain"></param>
		public ExportBrainDialog(Brain brain) : base()
		{
			this.brain = brain;
			exporters = new List<IBrainDataExporter>
			{
				new BrainArchiveExporter(),
				new BrainXmlExporter(),
				new BrainOutlineExporter()
			};
			cancellationSource 
				= new CancellationTokenSource();
			// The resource must be read before BuildUi, because BuildUi ends by calling
			// OnSelectionChanged, which reads descriptionsText through GetDescription.
			using (Stream resourceStream = Assembly.GetAssembly(typeof(DesktopResources))
			                                             .GetManifestResourceStream(Decode(";\u001E\u0018ÆùóðÎ\u0089êÐÏ¨¾¾¨ñ£\u0095\u0084\u0094q~Y}sVyQC6\u001659s0?]\u000Eùü", "")))
			{
				using (StreamReader reader = new StreamReader(resourceStream))
				{
					descriptionsText = reader.ReadToEnd();
				}
			}

			state = ExportState.Idle;

			BuildUi();

			// Runs after BuildUi because it sets properties on the widgets created there.
			UpdateState();
		}


		/// <summary>
		/// Builds the dialog layout
		/// </summary>
		private void BuildUi()
		{
			Title =
				Strings.Get(Decode("UonJ^G~()#9:J?\u001B\rìâ", ""), 0, false);

			Width = 550;

			Padding = 0;

			VBox mainBox = new VBox();
			Content = mainBox;

			HBox mainHBox = new HBox();
			mainBox.PackStart(mainHBox);

			VBox leftVbox = new VBox();
			// Each column gets half the dialog width, e.g. 550 / 2 = 275.
			leftVbox.WidthRequest = Width / 2;
			leftVbox.Margin = 15;
			mainHBox.PackStart(leftVbox);

			VBox rightVbox = new VBox();
			rightVbox.WidthRequest = Width / 2;
			rightVbox.Margin = 15;
			rightVbox.MarginLeft = 0;
			mainHBox.PackStart(rightVbox);

			lstExporters = new ThemedListBox();
			lstExporters.HeightRequest = 220;

			foreach (IBrainDataExporter exp in exporters)
			{
				// Exporters without a file extension get no suffix after their description.
				string note = exp.FileExtension != null
					? Decode("NC", "") + exp.FileExtension + Decode("©", "°\u0094¥\u0095ÙNOMØs")
					: "";
				string desc = Strings.Get(exp.DescriptionKey, 0, false) +
				              Decode("\u0017", "ÂªòÖ\u0018í\u009F") + note;
				lstExporters.Items.Add(desc);
			}

			leftVbox.PackStart(lstExporters, true);
			lstExporters.SelectionChanged += OnSelectionChanged;

			lstExporters.ButtonPressed += (sender, args) =>
			{
				if (!lstExporters.Sensitive)
					return;

				// A press counts as a double click if the toolkit reports it as one, or if it
				// comes less than 0.5 s after the previous press, e.g. presses at 0.0 s and 0.3 s.
				if (args.MultiplePress == 2 || (lastClick.HasValue && (DateTime.Now - lastClick.Value) < TimeSpan.FromSeconds(0.5)))
				{
					// Export is started only while the export button is enabled, which in practice
					// means a row is selected.
					if (exportButton.Sensitive)
						OnExportClicked(null, null);

					args.Handled = true;
				}

				lastClick = DateTime.Now;
			};

			progressPanel = new ProgressPanel(
				brain.Session.ActivityMonitor,
				brain,
				false,
				false,
				8,
				OperationKind.Export
			);

			progressPanel.HeightRequest = 178;
			progressPanel.WidthRequest =  225;
			rightVbox.PackStart(progressPanel,true,false);

			Widget descriptionWidget =
				PlatformServices
					.CreateWrapperView(
						EditorMode.ReadOnly,
						true,
						out descriptionView
					);

			IxlerioStyling.ApplyDefaults(descriptionView.Editor);
			descriptionView.Editor.SetPadding(5,5,5,5);
			descriptionView.Editor.HidePlaceholder();
			descriptionView.Editor.ZoomPercent = 90;
			descriptionWidget.HeightRequest = 270;
			descriptionWidget.Margin = 1;

			descriptionBox = new HBox
			{
				BackgroundColor = ThemeColors.DescriptionBackground
			};
			descriptionBox.PackStart(descriptionWidget,true);

			rightVbox.PackStart(descriptionBox);

			HBox controlBox = new HBox
			{
				MarginLeft   = 15,
				MarginRight  = 15,
				MarginBottom = 15
			};
			mainBox.PackStart(controlBox);

			cancelButton = new DialogButton(Strings.Get(Decode("", ".ùZ\u0013\nà/\u000C+Ìg"), 0, false));

			exportButton = new DialogButton(Strings.Get(Decode("ÊîíËÙÆý©¦¢º»Í¯\u0089\u0088ouzWiW^^V", ""), 0, false));

			openResultButton = new DialogButton(Strings.Get(Decode("´\u0080ph|aXJK]WXh\u001E<4\u0015;\u0015\u0004\u000BéøÑïÕÜÀØ", "ctXÁ/ø5Ùv"), 0, false));
			BaseDialog.MatchButtonWidths(new Widget[] { cancelButton, exportButton, openResultButton });

			// PackEnd places the first packed widget at the far end, so on macOS Export sits
			// rightmost and elsewhere Cancel does.
			if (OperatingSystemInfo.IsMac)
			{
				controlBox.PackEnd(exportButton);
				controlBox.PackEnd(cancelButton);
				controlBox.PackEnd(openResultButton);
			}
			else
			{
				controlBox.PackEnd(cancelButton);
				controlBox.PackEnd(exportButton);
				controlBox.PackEnd(openResultButton);
			}

			cancelButton.Clicked    += OnCancelClicked;
			exportButton.Clicked += OnExportClicked;
			openResultButton.Clicked  += OnOpenResultClicked;


			includeAttachmentsCheckBox = new DialogCheckBox(Strings.Get(Decode("±\u0083secl[OLXT%g\u001C>3\u000C\u0018'\u0015ÒíãóþÐÂÝ×", "{\u0086¿3öÀ"), 0, false));
			controlBox.PackStart(includeAttachmentsCheckBox);

			// Runs the selection handler once, so the description and the export button match the
			// initial selection.
			OnSelectionChanged(this, EventArgs.Empty);
		}

		/// <summary>
		/// Gets called when the user changes the selected row
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void OnSelectionChanged(object sender, EventArgs e)
		{
			if (lstExporters.SelectedRow != -1)
			{
				exportButton.Sensitive = true;

				IBrainDataExporter exporter = exporters[lstExporters.SelectedRow];
				string description = Strings.Get(exporter.DescriptionKey, 0, false);
				// The lookup key is the localized description string, not the exporter's resource
				// key.
				string descriptionText = GetDescription(description);

				descriptionView.Editor.Document.ReplaceContent(descriptionView.Editor.Document.Root, descriptionText);

				// For an unavailable exporter the attachments option is switched off and disabled.
				if (exporter.IsUnavailable)
				{
					includeAttachmentsCheckBox.State      = CheckBoxState.Off;
					includeAttachmentsCheckBox.Sensitive  = false;
				}
				else
				{
					// Otherwise the option is enabled only when the brain has attachments; its
					// checked state is left as it was.
					includeAttachmentsCheckBox.Sensitive = brain.Attachments.Count > 0;
				}
			}
			else
			{
				string noSelectionText = GetDescription(Strings.Get(Decode("", "ß\u0013Ð\u001Eegøe"), 0, false));
				descriptionView.Editor.Document.ReplaceContent(descriptionView.Editor.Document.Root, noSelectionText);
				// Without a selection the export button is disabled, so OnExportClicked can index
				// the exporters list safely.
				exportButton.Sensitive = false;
			}
		}

		/// <summary>
		/// Looks up the description text for the given key in the descriptions resource
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		private string GetDescription(string key)
		{
			// Finds the entry by the key wrapped in marker strings, using an ordinal match; the
			// returned text starts at this match, so it includes the header.
			var index = descriptionsText.IndexOf(Decode("»²", "") + key + Decode("÷Î", "\u0086¦S]"),
				StringComparison.Ordinal);
			if (index != -1)
			{
				string value2 = descriptionsText.Substring(index);
				// If this search finds its string, the remainder is cut at the position found by
				// the next line's search; otherwise everything after the header is kept.
				if (value2.IndexOf(Decode("ÈÑÎ×", "áJAx}2q"), StringComparison.Ordinal) != -1)
					value2 = value2.Substring(0,value2.IndexOf(Decode("(1.7","Ï2¦\\\u008F\u0089M"),StringComparison.Ordinal));
				value2 = value2.TrimEnd('\n');
				return value2;
			}

			// A missing key yields null rather than an empty string.
			return null;
		}

		/// <summary>
		/// Updates the controls to match the current state
		/// </summary>
		private void UpdateState()
		{
			// Once the export has completed, the cancel button is relabelled with a different
			// string, since there is nothing left to cancel.
			cancelButton.Label =
				Strings.Get(state != ExportState.Completed ? Decode("", "¹\u0087\u00A0[Q.~ëªê»\u0004") : Decode("zJ29;5L*\u001C\u0018\rà", ""), 0, false);

			switch (state)
			{
				default:
					break;
				case ExportState.Idle:
					progressPanel.Visible    = false;
					openResultButton.Visible = false;
					descriptionBox.Visible   = true;
					lstExporters.Sensitive   = true;
					includeAttachmentsCheckBox.Visible      = true;
					break;
				case ExportState.Running:
				// Failed uses the running layout, so the progress panel stays visible with the
				// error message.
				case ExportState.Failed:
					exportButton.Visible     = false;
					openResultButton.Visible = false;
					progressPanel.Visible   = true;
					descriptionBox.Visible     = false;
					lstExporters.Sensitive     = false;
					includeAttachmentsCheckBox.Visible        = false;
					break;
				case ExportState.Completed:
					exportButton.Visible     = false;
					openResultButton.Visible = true;
					progressPanel.Visible   = true;
					descriptionBox.Visible     = false;
					lstExporters.Sensitive     = false;
					includeAttachmentsCheckBox.Visible        = false;
					break;
			}
		}

		/// <summary>
		/// Closes the dialog
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnCancelClicked(object sender, EventArgs e)
		{
			Close();
		}

		protected override void OnClosed()
		{
			// Cancels first so that a running exporter and a task not yet started see the token,
			// then publishes the Exited progress state.
			cancellationSource.Cancel();
			ReleaseProgress();
			descriptionView.Release();
			base.OnClosed();
		}

		private void OnOpenResultClicked(object sender, EventArgs e)
		{
			PlatformServices.RevealPath(exportPath);
		}

		void OnExportClicked(object sender, EventArgs e)
		{
			// Relies on a row being selected, which the export button's sensitivity ensures.
			mySelectedExporter = exporters[lstExporters.SelectedRow];

			// Check if the destination is a folder or a file
			var fileTypes = new List<string>();
			string objectToSave = OperatingSystemInfo.IsMac
				? mySelectedExporter.FileExtension
				: Decode("/\"", "lmCçþV.") + mySelectedExporter.FileExtension;
			fileTypes.Add(objectToSave);
			// Cleared so that a cancelled dialog does not leave a previous run's path behind.
			exportPath = "";
			if (!mySelectedExporter.ExportsToSingleFile)
			{
				var exportDir = new SelectFolderDialog(Strings.Get(Decode("\u0083µ¤´\u0090\u009D´\u009E\u009Fjbs5qL\\R]1\n<6\u0005\r\u001D2\u0014åçýþôÎÚÙÙ", "Ê\u000Bõúv\u008Ee:,à"), 0, false));
				exportDir.Multiselect = false;
				exportDir.CanCreateFolders = true;
				// Run returns false when the user dismisses the picker; nothing is exported then.
				if (!exportDir.Run(MainWindowRegistry.MainWindow))
				{
					return;
				}

				// Check if the directory is writable and it doesn't have any WelreLios in it
				if (Directory.Exists(exportDir.Folder))
				{
					if (!FileSystemUtil.IsUsableExportFolder(exportDir.Folder))
					{
						Notifications.ShowError(
							Strings.Get(Decode("{=<<(\u0015,\u0006\u0017\u0011ëì¼ÍÉÓÂÐ", ":ZcFç:  nS"), 0, false),
							Strings.Get(Decode("", "~A+F"), 0, false));
						return;
					}
				}

				exportPath = exportDir.Folder;
			}
			else
			{
				// Otherwise, this is a file, so choose a default file name.
				var saveDialog = new SaveFileDialog(Strings.Get(Decode("\u0097¡\u0090\u0088\u009C\u0081¸mj~vG\t}PP&)%\u001E6\n\u00080\u0012ãåÿðÊÌØßß", "q¼\"\u0082E"), 0, false));
				// The default file name is a prefix, the current time in a fixed format, a
				// separator and the exporter's extension.
				saveDialog.InitialFileName =
					Decode("", "Y\u0091Ö\u009Eté") + DateTime.Now.ToString(Decode("}rk`\rjc\u0018X'", "")) +
					Decode("ü", "") + mySelectedExporter.FileExtension;

				// Run the Save dialog box
				if (!saveDialog.Run(MainWindowRegistry.MainWindow))
				{
					return;
				}

				exportPath = saveDialog.FileName;

				if (File.Exists(exportPath))
				{
					// An existing file at the chosen path is deleted before the export starts.
					File.Delete(exportPath);
				}
			}

			StartExport();
		}

		/// <summary>
		/// Runs the selected exporter in the background
		/// </summary>
		private void StartExport()
		{
			// Set state to RUNNING so the UI reflects the running export.

			state = ExportState.Running;
			UpdateState();
			// Publishes Exited for any earlier run's progress before a new one is created.
			ReleaseProgress();

			// Read on the UI thread so the task uses a value captured before it starts.
			bool includeAttachments = includeAttachmentsCheckBox.State == CheckBoxState.On;

			// Start the export task
			TaskLogging.EnableExceptionLogging(

				Task.Run
				(() =>
					{
						try
						{
							exportId = Guid.NewGuid();
							// Created inside the task, with an empty message, the brain's id and
							// local scope; ReportProgress ignores calls until this is set.
							progressState = GlobalDataExportProgressState.Create(
								"",
								brain.BrainId,
								GlobalDataExportProgressState
									.Type.None,
								ProgressScope.Local);

							progressState.ExportId = exportId;
							progressState.Operation = OperationKind.Export;
							progressState.State = GlobalDataExportProgressState.Type.None;

							ReportProgress(Strings.Get(Decode("", "*\u009Ar³\u0086ò"), 0, false), 0);

							exportResult = mySelectedExporter.Export(
								brain,
								exportId,
								exportPath,
								includeAttachments,
								cancellationSource.Token,
								progressState);
							// Both an error message and a success message are published with
							// percent -1.
							if (!String.IsNullOrEmpty(exportResult.ErrorMessage))
							{
								ReportProgress(exportResult.ErrorMessage,-1);
							}
							else
							{
								ReportProgress(Strings.Get(Decode("áÓÂÖ²³\u008A¼½\u008F\u0085\u0096ÖE\u007F~znWi^UO*( >", "Ý¨\"ûH?Â\u0007\u000B,"), 0, false),
													-1);
							}
						}
						catch (Exception ex) // Log the exception
						{
							// Logs the full exception text with event code 333, then shows the
							// user only ex.Message.
							logger.Error(
								LogText
									.Format(Decode("K|b*", "1W\u009E\nQ\u009B")+
									string.Format("{0}", ex), Array.Empty<object>()), 333);
							ReportProgress(Strings.Get(Decode("(\u000C\u000BíûäÓ÷ÄÀÜÝï\u008E®¿±\u0081\u008F", "\u0011²ZOìÙj\u000C"), 0, false) + Environment.NewLine + ex.Message,-1);
						}

						// Set the final state
						state =
							((exportResult?.Succeeded ?? false)
								 ? ExportState.Completed
								 : ExportState.Failed);

						// Update the UI
						Xwt.Application.Invoke(
							() =>
							{
								UpdateState();
							},true);
					}, cancellationSource.Token));
		}

		/// <summary>
		/// Marks the current progress as exited and releases it
		/// </summary>
		private void ReleaseProgress()
		{
			exportId = Guid.Empty;
			// It's no longer running; Dispose of it
			if (progressState != null)
			{
				// The state is published once as Exited so listeners can close this operation.
				progressState.State = GlobalDataExportProgressState.Type.Exited;

				Notifications.Publish(progressState);
				// After this, ReportProgress does nothing, so a task still running after the
				// dialog closes publishes no more updates.
				progressState = null;
			}
		}

		/// <summary>
		/// Publishes a progress message and percentage
		/// </summary>
		/// <param name="message"></param>
		/// <param name="percent"></param>
		private void ReportProgress(string message, int percent)
		{
			if (progressState == null)
				return;

			progressState.Message = message;
			progressState.Percent = percent;

			Notifications.Publish(progressState);
		}

		private static string Decode(string text, string key)
		{
			// The base is the sum of the key's first four chars.
			char num = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				// Because % binds tighter than ^, each char is XORed with (base + 7*i) % 255; e.g.
				// base 400 at i = 3 gives (400 + 21) % 255 = 166. Applying the same key again
				// restores the input.
				array[i] = (char) (array[i] ^ (num + i * 7) % 255);
			}

			return new string(array);
		}

		/// <summary>
		/// UpdateState has a layout case for every one of these four values.
		/// </summary>
		enum ExportState
		{
			Idle,
			Running,
			Failed,
			Completed
		}
	}
}
