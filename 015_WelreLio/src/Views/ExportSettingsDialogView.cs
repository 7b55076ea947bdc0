/*
 * Shows a dialog where the user picks one of three exporters. The exporter's description is read
 * from an embedded text resource, and the user is asked for a destination folder or file. The
 * chosen export then runs on a thread-pool task while a DesktopBackgroundTask reports its
 * progress. The `state` field drives what UpdateViewState shows, moving from ShowExport to
 * ExportRunning and then to ExportFinished or ShowResult. `selectedExporter`, `exportPath` and
 * `backgroundTask` are set on the UI thread and read by the background work. Closing the dialog
 * cancels the shared token and marks any background task as cancelled.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Ixlerio;
using Ixlerio.API;
using WelreLio.Api;
using WelreLio.Desktop.Common;
using WelreLio.IO;
using WelreLio.Logging;
using WelreLio.Services;
using WelreLio.Settings;
using Xwt;

namespace WelreLio.Views
{
	internal class ExportSettingsDialogView : ViewDialog
	{
		private ListBox exportersListView;

		private Button exportButton;

		private Button openButton;

		private Button closeButton;

		private IIxlerioWrapperView descriptionViewWrapper;

		private HBox bottomBox;

		private string exporterDescriptions;

		private CheckBox selectionOnlyCheckBox;

		private ExportResult exportResult;

		private Guid backgroundTaskId;

		private DesktopBackgroundTask backgroundTask;

		private BackgroundTaskView progressView;

		private DateTime? lastDesiredClickTimestamp;

		private CancellationTokenSource cancellationTokenSource;

		private ViewTemplateContext context;

		private ExportSettingsDialogView.State state;

		private IBrainDataExporter selectedExporter;

		private string exportPath;

		private List<IBrainDataExporter> exporters = new List<IBrainDataExporter>();

		public ExportSettingsDialogView(ViewTemplateContext context)
		{
			this.context = context;
			// List order matters: row N of the list box is built from, and later looked up as,
			// element N of this list.
			this.exporters = new List<IBrainDataExporter>
			{
				new DocBookExporter(),
				new FileExporter(),
				new RemoteExporter()
			};
			this.cancellationTokenSource = new CancellationTokenSource();
			// The whole embedded resource from the assembly containing WelreLioFileType is read
			// into memory here. It must be loaded before Template runs, because Template ends by
			// calling the selection handler, which searches this text.
			using (Stream manifestResourceStream = Assembly.GetAssembly(typeof(WelreLioFileType)).GetManifestResourceStream(ExportSettingsDialogView.GetLocalizedResourceString("~Y]}4,=5L-\u0015\u0004\u0015ñãã´äÐßÙÏ°\u0083·µ\u0090³\u008B\u008D\u0088[n|4ut\0AD7", "")))
			{
				using (StreamReader streamReader = new StreamReader(manifestResourceStream))
				{
					this.exporterDescriptions = streamReader.ReadToEnd();
				}
			}
			this.state = ExportSettingsDialogView.State.ShowExport;
			// Template needs `exporters` already filled, and UpdateViewState needs the widgets
			// Template creates, so these two calls must stay in this order.
			this.Template();
			this.UpdateViewState();
		}

		private void Template()
		{
			base.Title = I.T(ExportSettingsDialogView.GetLocalizedResourceString("", "RPÈ_N"), 0, false);
			base.Width = 550.0;
			base.Padding = 0.0;
			VBox vbox = new VBox();
			base.Content = vbox;
			HBox hbox = new HBox();
			vbox.PackStart(hbox);
			VBox vbox2 = new VBox();
			// Each column asks for half the 550 width, which is 275. The right column drops its
			// left margin so the two 15-unit margins don't add up between the columns.
			vbox2.WidthRequest = base.Width / 2.0;
			vbox2.Margin = 15.0;
			hbox.PackStart(vbox2);
			VBox vbox3 = new VBox();
			vbox3.WidthRequest = base.Width / 2.0;
			vbox3.Margin = 15.0;
			vbox3.MarginLeft = 0.0;
			hbox.PackStart(vbox3);
			this.exportersListView = new StyledListBox();
			this.exportersListView.HeightRequest = 220.0;
			int i = 0;
			while (i < this.exporters.Count)
			{
				// The extension suffix is only built when the exporter reports a FileExtension;
				// otherwise the label ends after the separator.
				string text = (this.exporters[i].FileExtension != null) ? (ExportSettingsDialogView.GetLocalizedResourceString("õÊ", "ä\u0007\u00A0QOhv\u0006J·ÒWÑ") + this.exporters[i].FileExtension + ExportSettingsDialogView.GetLocalizedResourceString("_", "@¿É¬ÕpØ\u007F")) : "";
				string label;
				label = I.T(this.exporters[i].Name, 0, false) + ExportSettingsDialogView.GetLocalizedResourceString("c", "\u0099Ñ\u008EI~_,B") + text;
				this.exportersListView.Items.Add(label);
				i++;
			}
			vbox2.PackStart(this.exportersListView, true);
			this.exportersListView.SelectionChanged += this.ExportersListViewSelectionChanged;
			// A press counts as a double click when the toolkit reports MultiplePress 2, or when
			// it comes within 0.5 seconds of the previous press. The timestamp is updated on every
			// press while the list is enabled, so three quick presses can start the export twice
			// unless the first run has already disabled the list. The export button's Sensitive
			// flag is checked so that a double click with no valid selection does nothing.
			this.exportersListView.ButtonPressed += delegate(object sender, ButtonEventArgs e)
			{
				if (this.exportersListView.Sensitive)
				{
					if (e.MultiplePress == 2 || (this.lastDesiredClickTimestamp != null && DateTime.Now - this.lastDesiredClickTimestamp.Value < TimeSpan.FromSeconds(0.5)))
					{
						if (this.exportButton.Sensitive)
						{
							this.ExportButtonClicked(null, null);
						}
						e.Handled = true;
					}
					this.lastDesiredClickTimestamp = new DateTime?(DateTime.Now);
				}
			};
			this.progressView = new BackgroundTaskView(this.context.Brain.BackgroundTasks, this.context, false, false, 8, BackgroundTaskType.Export);
			this.progressView.HeightRequest = 178.0;
			this.progressView.WidthRequest = 225.0;
			vbox3.PackStart(this.progressView, true, false);
			// CreateIxlerioView returns the widget that gets packed into the layout and hands
			// back, through the out parameter, the wrapper used later to set text and dispose the
			// view.
			Widget descriptionView = DesktopServices.Shell.CreateIxlerioView(IxlerioViewKind.Memo, true, out this.descriptionViewWrapper);
			ViewUtils.PropagateIxlerioTheme(this.descriptionViewWrapper.View);
			this.descriptionViewWrapper.View.SetPadding(5, 5, 5, 5);
			this.descriptionViewWrapper.View.ClearBackground();
			this.descriptionViewWrapper.View.ContentHeight = 90;
			descriptionView.HeightRequest = 270.0;
			descriptionView.Margin = 1.0;
			this.bottomBox = new HBox
			{
				BackgroundColor = ThemeColors.PanelBackground
			};
			this.bottomBox.PackStart(descriptionView, true);
			vbox3.PackStart(this.bottomBox);
			HBox hbox2 = new HBox
			{
				MarginLeft = 15.0,
				MarginRight = 15.0,
				MarginBottom = 15.0
			};
			vbox.PackStart(hbox2);
			this.closeButton = new StyledButton(I.T(ExportSettingsDialogView.GetLocalizedResourceString("ظز", "+ü÷9cü"), 0, false));
			this.exportButton = new StyledButton(I.T(ExportSettingsDialogView.GetLocalizedResourceString("ӭ", "o\u000E¦48±g\u0006"), 0, false));
			this.openButton = new StyledButton(I.T(ExportSettingsDialogView.GetLocalizedResourceString("īą", "\u009EA&Nuà\"3zì!ôï'\u008F$^\u0098"), 0, false));
			ViewDialog.AttachOKCancelButtons(new Widget[]
			{
				this.closeButton,
				this.exportButton,
				this.openButton
			});
			// PackEnd places the first packed widget at the far right. So Export is rightmost on
			// macOS, Close is rightmost elsewhere, and Open sits left of both in either case.
			if (PlatformInfo.IsMacOS)
			{
				hbox2.PackEnd(this.exportButton);
				hbox2.PackEnd(this.closeButton);
				hbox2.PackEnd(this.openButton);
			}
			else
			{
				hbox2.PackEnd(this.closeButton);
				hbox2.PackEnd(this.exportButton);
				hbox2.PackEnd(this.openButton);
			}
			this.closeButton.Clicked += this.FinishedExportOrImport;
			this.exportButton.Clicked += this.ExportButtonClicked;
			this.openButton.Clicked += this.OpenButtonClicked;
			this.selectionOnlyCheckBox = new StyledCheckBox(I.T(ExportSettingsDialogView.GetLocalizedResourceString("<ø÷áçèçÃÐÔÐ¡ã\u0098²\u008F\u0080\u0084£\u0091Uhx~A]YXP", "»ÜäûÂt\u000C\\<f"), 0, false));
			hbox2.PackStart(this.selectionOnlyCheckBox);
			// Called once by hand so the description pane and the export button match the initial
			// selection before the dialog is shown.
			this.ExportersListViewSelectionChanged(this, EventArgs.Empty);
		}

		private static string GetLocalizedResourceString(string key, string nonceVal)
		{
			// The key character is the sum of the first four characters of the second argument.
			// Each character of the first argument is XORed with (key + 7·index) mod 255. For
			// example, with a key of 100, position 0 uses 100, position 1 uses 107, and position
			// 40 uses (100+280) mod 255 = 125. Applying the same transform twice with the same
			// arguments returns the input.
			char c = (char)((int)nonceVal[0] + (int)nonceVal[1] + (int)nonceVal[2] + (int)nonceVal[3]);
			char[] array = key.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)((int)array[i] ^ ((int)c + i * 7) % 255);
			}
			return new string(array);
		}

		private void ExportersListViewSelectionChanged(object sender, EventArgs e)
		{
			if (this.exportersListView.SelectedRow != -1)
			{
				this.exportButton.Sensitive = true;
				// Valid only because the rows were added in the same order as `exporters`.
				IBrainDataExporter brainDataExporter = this.exporters[this.exportersListView.SelectedRow];
				string localizedMessageFromJson = I.T(brainDataExporter.Name, 0, false);
				// The lookup uses the translated name, so the resource text has to contain names
				// in the active language for a description to be found.
				string text = this.GetLocalizedMessageFromJson(localizedMessageFromJson);
				this.descriptionViewWrapper.View.Document.SetContent(this.descriptionViewWrapper.View.Document.Root, text);
				// Whole-brain exporters force the checkbox off and disable it. Other exporters
				// enable it only when at least one thought is selected, and they leave its current
				// state as it is.
				if (brainDataExporter.ExportsWholeBrain)
				{
					this.selectionOnlyCheckBox.State = CheckBoxState.Off;
					this.selectionOnlyCheckBox.Sensitive = false;
					return;
				}
				this.selectionOnlyCheckBox.Sensitive = (this.context.SelectedThoughts.Count > 0);
			}
			else
			{
				// With no row selected, a generic description is shown and export is disabled.
				// This is also what keeps ExportButtonClicked from being reached with SelectedRow
				// -1.
				string localizedMessageFromJson2 = this.GetLocalizedMessageFromJson(I.T(ExportSettingsDialogView.GetLocalizedResourceString("rF5#!.%\u0001\u000E\u001A\u0012ã¥ÆðÔËË", "2ï]·Ì\u000B"), 0, false));
				this.descriptionViewWrapper.View.Document.SetContent(this.descriptionViewWrapper.View.Document.Root, localizedMessageFromJson2);
				this.exportButton.Sensitive = false;
			}
		}

		private string GetLocalizedMessageFromJson(string localizedName)
		{
			int num = this.exporterDescriptions.IndexOf(ExportSettingsDialogView.GetLocalizedResourceString("\u00AD¤", "") + localizedName + ExportSettingsDialogView.GetLocalizedResourceString("$?", "\u008Ej\u001Fõb"), StringComparison.Ordinal);
			if (num != -1)
			{
				string text = this.exporterDescriptions.Substring(num);
				if (text.IndexOf(ExportSettingsDialogView.GetLocalizedResourceString("ØÁ9&", ""), StringComparison.Ordinal) != -1)
				{
					text = text.Substring(0, text.IndexOf(ExportSettingsDialogView.GetLocalizedResourceString("5\"\u001B\0", "ë/\u0097eézL"), StringComparison.Ordinal));
				}
				text = text.TrimEnd(new char[]
				{
					'\n'
				});
				return text;
			}
			return null;
		}

		private void UpdateViewState()
		{
			// Only ShowResult gives the close button a different label from the other states.
			this.closeButton.Label = I.T((this.state != ExportSettingsDialogView.State.ShowResult) ? ExportSettingsDialogView.GetLocalizedResourceString("4\u0008ðÿý÷\u008EäÏÛß¦¦", "$«áÄ=\u001C\u000CÓ") : ExportSettingsDialogView.GetLocalizedResourceString("", ""), 0, false);
			switch (this.state)
			{
			case ExportSettingsDialogView.State.ShowExport:
				// ShowExport leaves `exportButton` visibility untouched, relying on its initial
				// visibility; no shown path returns to this state after an export.
				this.progressView.Visible = false;
				this.openButton.Visible = false;
				this.bottomBox.Visible = true;
				this.exportersListView.Sensitive = true;
				this.selectionOnlyCheckBox.Visible = true;
				return;
			case ExportSettingsDialogView.State.ExportRunning:
			// A running export and a finished one that can't be opened look the same; only the
			// progress view's content tells them apart.
			case ExportSettingsDialogView.State.ExportFinished:
				this.exportButton.Visible = false;
				this.openButton.Visible = false;
				this.progressView.Visible = true;
				this.bottomBox.Visible = false;
				this.exportersListView.Sensitive = false;
				this.selectionOnlyCheckBox.Visible = false;
				return;
			case ExportSettingsDialogView.State.ShowResult:
				this.exportButton.Visible = false;
				this.openButton.Visible = true;
				this.progressView.Visible = true;
				this.bottomBox.Visible = false;
				this.exportersListView.Sensitive = false;
				this.selectionOnlyCheckBox.Visible = false;
				return;
			default:
				return;
			}
		}

		private void FinishedExportOrImport(object sender, EventArgs e)
		{
			base.Close();
		}

		protected override void OnClosed()
		{
			// The token is cancelled first, which lets a running exporter stop and keeps a
			// not-yet-started Task.Run from running. Cleanup then marks whatever background task
			// is still held as Cancelled, even one that has already finished.
			this.cancellationTokenSource.Cancel();
			this.CleanupExportOrImportInBackground();
			this.descriptionViewWrapper.SaveChangesAndDispose();
			base.OnClosed();
		}

		private void OpenButtonClicked(object sender, EventArgs e)
		{
			// Only reachable in ShowResult, where `exportPath` holds the folder or file the last
			// export wrote to.
			DesktopServices.Shell.Open(this.exportPath);
		}

		private void ExportButtonClicked(object sender, EventArgs e)
		{
			// Stores the exporter and resets the path before any dialog runs. Cancelling either
			// picker returns early with the state still ShowExport, leaving these fields changed
			// but nothing started.
			this.selectedExporter = this.exporters[this.exportersListView.SelectedRow];
			this.exportPath = "";
			if (!this.selectedExporter.ExportsToSingleFile)
			{
				SelectFolderDialog selectFolderDialog = new SelectFolderDialog(I.T(ExportSettingsDialogView.GetLocalizedResourceString("ÕÜ", "sQ/ç\u0007+¤\u0092_|9"), 0, false))
				{
					Multiselect = false,
					CanCreateFolders = true
				};
				if (!selectFolderDialog.Run(DialogManager.ParentWindow))
				{
					return;
				}
				// A folder that does not exist yet is accepted. An existing folder is accepted
				// only when it is empty; otherwise an error is shown and nothing is exported.
				if (Directory.Exists(selectFolderDialog.Folder) && !PathUtils.IsDirectoryEmpty(selectFolderDialog.Folder))
				{
					DesktopServices.Host.ShowError(I.T(ExportSettingsDialogView.GetLocalizedResourceString("¹|{}kTcGTP,-\u007F\u000C6\u0012\u0001\u0011", "a²Ô\u0014,ë"), 0, false), I.T(ExportSettingsDialogView.GetLocalizedResourceString("Gq`xlQhZ[-'(x\u001B\u000B\u0007\u0016\u001CòÎýÛó×ïÜÈË¿\u009D¦´\u0081\u008C\u0095\u0093", "Ά®\u0097ʩۆ\u0092Ϡϻ"), 0, false));
					return;
				}
				this.exportPath = selectFolderDialog.Folder;
			}
			else
			{
				SaveFileDialog saveFileDialog = new SaveFileDialog(I.T(ExportSettingsDialogView.GetLocalizedResourceString("=\u0007öâæïæÀÑÛÑ¢â\u0080¿\u008D\u008D\u008C\u0082»l`v^HICYZ\u0010\"&5\u0005", "¶\u0097LÝ"), 0, false));
				// The default name is made of a prefix, the current time in the given format, a
				// separator and the exporter's extension.
				saveFileDialog.InitialFileName = ExportSettingsDialogView.GetLocalizedResourceString("", "Û\u008Cm\u008DD¹") + DateTime.Now.ToString(ExportSettingsDialogView.GetLocalizedResourceString("ܘڜ݀ܢ", "ÔÈz^í")) + ExportSettingsDialogView.GetLocalizedResourceString("\u0098", "òSï\u0080pÔ ") + this.selectedExporter.FileExtension;
				if (!saveFileDialog.Run(DialogManager.ParentWindow))
				{
					return;
				}
				this.exportPath = saveFileDialog.FileName;
				// An existing file is deleted before the export starts, so the exporter always
				// writes to a fresh path.
				if (File.Exists(this.exportPath))
				{
					File.Delete(this.exportPath);
				}
			}
			this.BeginExportOrImportInBackground();
		}

		private void BeginExportOrImportInBackground()
		{
			// The UI switches to ExportRunning before any work starts, and any previous background
			// task is retired first so only one is reported at a time.
			this.state = ExportSettingsDialogView.State.ExportRunning;
			this.UpdateViewState();
			this.CleanupExportOrImportInBackground();
			// The checkbox is read here on the UI thread, because the delegate below runs on a
			// thread-pool thread.
			bool result = this.selectionOnlyCheckBox.State == CheckBoxState.On;
			TaskExtensions.EnableExceptionLogging(Task.Run(delegate()
			{
				try
				{
					this.backgroundTaskId = Guid.NewGuid();
					this.backgroundTask = DesktopBackgroundTask.Create("", this.context.BrainId, DesktopBackgroundTask.TaskState.Running, BackgroundTaskScope.Local);
					this.backgroundTask.Id = this.backgroundTaskId;
					this.backgroundTask.Type = BackgroundTaskType.Export;
					this.backgroundTask.State = DesktopBackgroundTask.TaskState.Running;
					this.UpdateBackgroundTask(I.T(ExportSettingsDialogView.GetLocalizedResourceString("", "\u0010~\"*I¾7¨oØS"), 0, false), 0);
					// Progress is 0 before this call and -1 once it returns, whether it succeeded
					// or threw. A non-empty message from the exporter is shown in place of the
					// generic completion text.
					this.exportResult = this.selectedExporter.Export(this.context, this.backgroundTaskId, this.exportPath, result, this.cancellationTokenSource.Token, this.backgroundTask);
					if (!string.IsNullOrEmpty(this.exportResult.Message))
					{
						this.UpdateBackgroundTask(this.exportResult.Message, -1);
					}
					else
					{
						this.UpdateBackgroundTask(I.T(ExportSettingsDialogView.GetLocalizedResourceString("ÇñàøìÑèÚÛ\u00AD§¨ø\u0098\u009C\u009B\u009D\u008BuK`{mHNF\\", "'Öô\u008F@-Z\u0014Ô9I4çâ7Á"), 0, false), -1);
					}
				}
				catch (Exception ex)
				{
					ExportSettingsDialogView.Logger.LogError(LogMessage.Format(ExportSettingsDialogView.GetLocalizedResourceString("", "") + string.Format("{0}", ex), Array.Empty<object>()), 343);
					// On failure the error is logged, and the translated failure text plus the
					// exception message is shown in the progress entry.
					this.UpdateBackgroundTask(I.T(ExportSettingsDialogView.GetLocalizedResourceString("z>=;)\u0016-\u0019\u0016\u0012êë½ÜÀÁÃÓÙ", "˭βʥȨɡ"), 0, false) + Environment.NewLine + ex.Message, -1);
				}
				// ShowResult is chosen only when a result exists and reports CanOpen; a null
				// result falls back to ExportFinished. The view refresh is posted through
				// Application.Invoke because widgets are touched only on the UI thread.
				this.state = ((this.exportResult?.CanOpen ?? false) ? ExportSettingsDialogView.State.ShowResult : ExportSettingsDialogView.State.ExportFinished);
				Application.Invoke(delegate()
				{
					this.UpdateViewState();
				}, true);
			}, this.cancellationTokenSource.Token));
		}

		private void CleanupExportOrImportInBackground()
		{
			// Clears the id, and if a task is held, publishes it once more with the Cancelled
			// state before dropping the reference.
			this.backgroundTaskId = Guid.Empty;
			if (this.backgroundTask != null)
			{
				this.backgroundTask.State = DesktopBackgroundTask.TaskState.Cancelled;
				DesktopServices.Host.SetActiveBackgroundTask(this.backgroundTask);
				this.backgroundTask = null;
			}
		}

		private void UpdateBackgroundTask(string processTarget, int progress)
		{
			// Does nothing when no background task exists, for example after cleanup has run.
			if (this.backgroundTask == null)
			{
				return;
			}
			this.backgroundTask.ProcessingTarget = processTarget;
			this.backgroundTask.Progress = progress;
			DesktopServices.Host.SetActiveBackgroundTask(this.backgroundTask);
		}

		private static readonly ILogger Logger = LogManager.GetLogger(ExportSettingsDialogView.GetLocalizedResourceString("÷ÂÔúÍ§¤ºõ¦\u008C\u0083\u009C\u008Ai}:^ZY_EJ\u0001%26\u000E\u000F", ""));

		/// <summary>
		/// Transitions: ShowExport at construction, ExportRunning when an export starts, and then
		/// ExportFinished or ShowResult when the background work ends.
		/// </summary>
		private enum State
		{
			ShowExport,
			ExportRunning,
			ExportFinished,
			ShowResult
		}
	}
}
