/*
 * Runs a dialog that imports content from one of several source kinds, either into a new brain or
 * under the active thought of the current brain. The user picks a source in the list and then a
 * file or folder. Analyze runs on a background task to build an ImportAnalysis, and the import
 * button then starts RunImport, or ConnectCloudBrain when a cloud brain goes into the current
 * brain. The _state value drives which widgets UpdateControls shows. One ProgressTask, created per
 * analysis and cleared by FinishProgress, carries every progress message. Background work hands UI
 * changes back to the application thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Ixlerio;
using Ixlerio.Views;
using WelreLio.Core;
using WelreLio.Core.Importers;
using WelreLio.Core.Model;
using WelreLio.Core.Results;
using WelreLio.Desktop;
using WelreLio.Import.Tiles;
using WelreLio.Sys;
using WelreLio.Sys.Logging;
using Xwt;


namespace WelreLio.Import
{
	public class ImportDialog : DialogWindow
	{
		private static readonly ILogger _log = LogManager.GetLogger(Decode("", ""));

		/// <summary>
		/// Set by the last Analyze run and read by RunImport; the import button only becomes usable
		/// after an analysis has finished.
		/// </summary>
		private ImportAnalysis _analysis;
		/// <summary>
		/// List order matters: row i of the service list shows _services[i], and both
		/// OnServiceSelected and OnChooseClicked index this list by the selected row.
		/// </summary>
		private readonly List<CloudService> _services;
		/// <summary>
		/// Chosen in OnChooseClicked from the list, or replaced by a fresh BrainFileService in
		/// OpenFile; Analyze and RunImport both read it.
		/// </summary>
		private CloudService _selectedService;
		/// <summary>
		/// Mirrors the radio group: true only while the current-brain radio is active. It decides
		/// the target brain in Analyze, the confirmation in OnImportClicked and the metadata passed
		/// in RunImport.
		/// </summary>
		private bool _importIntoCurrentBrain;
		private ProgressTask _progress;
		private BrainSyncService _syncService;
		/// <summary>
		/// Holds the whole embedded description resource; OnServiceSelected cuts one service's
		/// section out of it.
		/// </summary>
		private string _descriptions;
		private ControlDialog _controller;
		/// <summary>
		/// Both token sources are created once per dialog and cancelled only in OnClosed, so a
		/// cancelled dialog cannot start new work with them.
		/// </summary>
		private CancellationTokenSource _analyzeCancellation;
		private CancellationTokenSource _importCancellation;
		/// <summary>
		/// Written by Analyze, including from its background task, and read only by UpdateControls.
		/// </summary>
		private State _state;
		/// <summary>
		/// Guid.Empty whenever no progress task is live; Analyze sets a fresh value and
		/// FinishProgress clears it.
		/// </summary>
		private Guid _progressId;
		private readonly Guid _userId;
		private readonly string _userFolder;
		private Guid _targetBrainId;
		private ThemedTextEntry _pathEntry;
		private ListBox _serviceList;
		private Button _chooseButton;
		private Button _importButton;
		private Button _closeButton;
		private IIxlerioWrapperView _logView;
		private HBox _logBox;
		private RadioButton _newBrainRadio;
		private RadioButton _currentBrainRadio;
		private TileImageView _tileView;
		private HBox _pathBox;
		/// <summary>
		/// Time of the previous press on the service list, used to detect a double click by timing
		/// when the toolkit does not report one.
		/// </summary>
		private DateTime? _lastClick;

		private enum State
		{
			SelectSource,
			Analyzing,
			Ready,
			Importing,
			Failed
		}

		/// <summary>
		/// An empty string means no source has been chosen yet; the radio handler only re-runs
		/// Analyze when this is non-empty.
		/// </summary>
		private string _sourcePath = "";

		/// <summary>
		/// The controller is cast to BrainWindow here and in several methods, so those paths expect
		/// a BrainWindow.
		/// </summary>
		public ImportDialog(ControlDialog controller)
		{
			_controller = controller;

			_services = new List<CloudService>
			{
				new BrainFileService(),
				new CloudBrainService((BrainWindow)_controller, true),
				new FolderService(),
				new OutlineService(),
				new MindMapService(),
				new NotesService(),
				new TextService()
			};


			_userId = App.CurrentUserId;
			_userFolder = App.Brains.GetUserFolder(_userId);
			_importIntoCurrentBrain = false;
			_syncService = App.Services.Get<BrainSyncService>();

			_analyzeCancellation = new CancellationTokenSource();
			_importCancellation = new CancellationTokenSource();
			
			// The descriptions are loaded before BuildLayout because BuildLayout selects the first
			// row at its end, and OnServiceSelected then reads _descriptions.
			using (var resource = Assembly.GetAssembly(typeof(ImportDialog))!.GetManifestResourceStream(
				Decode("", "C\u001F\u009EÇÛc?¹GóÌ®")))
			using (var sr = new StreamReader(resource!))
				_descriptions = sr.ReadToEnd();

			// UpdateControls runs after BuildLayout because it sets properties on widgets that
			// BuildLayout creates.
			_state = State.SelectSource;
			BuildLayout();
            UpdateControls();
        }

		/// <summary>
		/// Opens a known file directly, skipping the source list. It uses a new BrainFileService,
		/// not the instance in _services. It needs the constructor to have run, since it writes to
		/// _pathEntry.
		/// </summary>
		public void OpenFile(string path)
		{
			_sourcePath = path;
			_pathEntry.Text = Path.GetFileName(_sourcePath);
			_selectedService = new BrainFileService();
			Analyze();
		}

		private void OnServiceSelected(object sender, EventArgs e)
		{
			// The choose button is usable only while a row is selected; SelectedRow is -1 when
			// none is.
			_chooseButton.Sensitive = _serviceList.SelectedRow != -1;
			if (_serviceList.SelectedRow != -1)
			{
				// Finds the section for the selected service: a marker, the display name, then a
				// closing marker, searched ordinally in the resource text.
				var nameStart =
					_descriptions.IndexOf(
						Decode("ÌÇ", "êË1þ\"¼~") + _services[_serviceList.SelectedRow].DisplayName +
						Decode("ÅÜ", "°@é\u0015"), StringComparison.Ordinal);
				// If no section matches, the log view keeps its previous text.
				if (nameStart != -1)
				{
					// The section runs from its start to the end of the resource, is shortened
					// when a later delimiter is present, and loses trailing newlines before it
					// replaces the log view's whole document.
					var text = _descriptions.Substring(nameStart);
					if (text.IndexOf(Decode("^G¼¥", ""), StringComparison.Ordinal) != -1)
						text = text.Substring(0, text.IndexOf(Decode("ÿäÝÊ", ""), StringComparison.Ordinal));
					text = text.TrimEnd('\n');
					_logView.View.Document.SetText(_logView.View.Document.Root, text);
				}

				// Folder sources get a different label on the choose button; every other source
				// gets the label set below.
				if (_services[_serviceList.SelectedRow] is FolderService)
				{
					_chooseButton.Label = Localization.Get(Decode("èÅßÙÏ°\u008F»¸\u008C\u0088\u0089Û¯agwzTaAYX&8", "vï\u009E^\u000F\u00ADê\u008C"), 0, false);
					return;
				}

				_chooseButton.Label = Localization.Get(Decode("2ïùÿåêáÅÒÖ®¯á\u0085¸\u0088\u008E\u0091\u008DGacs", "HîxË\u0017"), 0, false);
			}
		}

		private void OnImportClicked(object sender, EventArgs e)
		{
			// Importing into the current brain first asks for confirmation, naming the source file
			// and the current brain.
			if (_importIntoCurrentBrain)
			{
				var cancelLabel = Localization.Get(Decode("ÎæîÕÇÁ\u0098þ¥¥±¼\u008C", "ÏíÎ\u009ATÁãt"), 0, false);
				string result;
				// The two platforms use different button orders: on Mac the confirm label comes
				// first, elsewhere the cancel label comes first. Only a returned label equal to
				// cancelLabel counts as a refusal.
				if (Platform.IsMac)
				{
					result = App.Ui.Ask(
						Localization.Get(Decode("¢\u009F\u0089nz{RtEG]^n\u0013'!0\u0006", "eCgÛvGµ¥\u0096\u001F+/"), 0, false),
						Localization.Get(Decode("\u0013\u000C\u0018\0\u0004\tÀâóõÏÀ\u0080âÝ±¤¸¶¸¯\u0080\u0084\u0094q~xvxrBqC+:$>0\u0002.\u0001\u001Bèæ", "\u0094¨¹cçn")
						, new []
							{
								Path.GetFileName(_sourcePath),
								((BrainWindow)_controller).Brain.Name
							}), 
						new []
							{
								Localization.Get(Decode("4éûýëÔãÇÔÐ¬\u00ADÿ\u0091²\u0096\u0082\u0086\u008FA\u007FelpH", "¸Y´¶k=\u009DíÔ"), 0, false),
								cancelLabel
							});
				}
				else
				{
					result = App.Ui.Ask(Localization.Get(Decode("Û÷úøàòðÐâØĬ\u00A3Ù¤\u0089\u008FSbr[&k", "2\u0083¢X"), 0, false),
						Localization.Get(Decode("62½\u0092\u001F;Ô\u00ADËIå(S²@/r²!ó¹\u00180ûªÞÇ!\u0006ÂëÕ¸DÍ´BÑ¸Û´m¸É ³\0¡\u0099\u0014W\u008BæB¿©z{¦¹", "0\u007F\u00A0ìÍêsEßâ\u0090-"),
						new []
							{
								Path.GetFileName(_sourcePath),
								((BrainWindow)_controller).Brain.Name
							}),
						new[] { cancelLabel, Localization.Get(Decode("­Ø¥°·¹«¡Ü", "ªí\u0090>\\\u009Eó¯\u0087Í¯\u001Bé"), 0, false) });
				}

				// A null answer, meaning the question was dismissed, is treated like cancel.
				if (result == null || result == cancelLabel) return;
			}

            // The import button and both radios are disabled so the target and the analysis cannot
            // change while the import runs.
            _importButton.Sensitive = false;
            _newBrainRadio.Sensitive = false;
            _currentBrainRadio.Sensitive = false;
            ReportProgress(Localization.Get(Decode("z\u00ADû½÷", "¶@\u0090Ët\u000Cí!"), 0, false), 0);
            // A cloud brain imported into the current brain goes through a cloud connection
            // instead of ImportItems.
            if (_importIntoCurrentBrain && _selectedService is CloudBrainService)
            {
                ConnectCloudBrain();
                return;
            }

            RunImport();
        }

        /// <summary>
        /// Connects the current brain to a cloud source on a background task. On failure it reports
        /// the error and leaves the dialog open. Otherwise it finishes on the application thread
        /// and closes the dialog.
        /// </summary>
        private void ConnectCloudBrain()
		{
			TaskLogging.EnableExceptionLogging(Task.Run(() =>
			{
				var window = (BrainWindow)_controller;
				// The credentials combine the live progress id with a new random Guid.
				var brainCredentials = window.CreateCredentials(_progressId, Guid.NewGuid());
				var client = window.ConnectCloud(((IEntity)window.ActiveThought).Id,
					brainCredentials, true, false);

				// A failed connection stops here; the dialog stays open with the error shown as
				// progress.
				if (((IResultInfo<Result<CloudConnection>>)client).IsFailure())
				{
					ReportProgress(Localization.Get(Decode("º\u0097rfbc0uM@N$\u0007?3/\u0005\u001F\u001B\u0016îÁïüðÆÎ", "ýÊÁ¸ð´¥"), 0, false), 0);
					return;
				}

				Application.ExecuteOnApplicationThread(() =>
					{
						// When the connection needs authorization, a modal AuthorizationDialog
						// asks for a token. If that dialog returns no token, nothing is authorized
						// and no message is reported, but the dialog still closes below.
						if (client.Item.NeedsAuthorization)
						{
							var bwc = new AuthorizationDialog(client.Item);
							bwc.Run(Shell.MainWindow);
							if (bwc.Token != null)
							{
								if (((IResultInfo<Result<CloudAccount.Credentials>>)window.Authorize(
									    client.Item.ServiceId,
									    bwc.Token, true))
									    .IsFailure())
									ReportProgress(
										Localization.Get(Decode("éµÉÏÆµ\u0081©¦²\u009C\u00A1§\u008BºË", "x(\u0089±i\t>"), 0, false), 0);
								else
									ReportProgress(Localization.Get(Decode("®Á«¢¬å±~.9",
										"9\u0083\u00A0ÓrÊ*\u008F\u000E©({þ'ÎRÙ "), 0, false), 0);
							}
						}
						else
							ReportProgress(Localization.Get(Decode("Úáÿíéáçç½Úè³¼¦¨¼\u009AÃ\u00ADÂ\u00957¦\u0087",
								"¹É\u008BÂï\u0082ðü¡"), 0, false), 0);

						// Close runs on every path that gets past the connection check, whether or
						// not authorization succeeded.
						Close();
					} ,
					true);
			}, 
			_importCancellation.Token));
		}

		/// <summary>
		/// Runs the import on a background task. It passes the analysis items, the selected source
		/// type and the cancellation token to BrainSyncService.ImportItems, with ReportProgress as
		/// the progress callback. Then it writes a log and offers the result on the application
		/// thread.
		/// </summary>
		private void RunImport()
		{
			TaskLogging.EnableExceptionLogging(Task.Run(() =>
			{
				// Cloud metadata goes along only for an import into the current brain; for a new
				// brain it stays null.
				CloudMetadata? metadata = default;
				if (_importIntoCurrentBrain)
					metadata = ((BrainWindow)Shell.CurrentController).Brain.CloudMetadata;
				var importResult =
					_syncService.ImportItems(_progressId,
						_analysis.BrainId,
						_userId,
						_userFolder,
						metadata,
						_analysis.Items,
						_selectedService.SourceType,
						_analysis.Options,
						_importCancellation.Token,
						ReportProgress);

				// On failure, the first error message, or an empty string if there is none, is
				// shown as progress and the dialog stays open.
				if (((IResultInfo<Result<List<ImportItem>>>)importResult).IsFailure())
				{
					ReportProgress(((IResultInfo<Result<List<ImportItem>>>)importResult).Errors.FirstOrDefault() ?? "",
						0);
					return;
				}

				ReportProgress(Localization.Get(Decode("@}gqWX\u001Dy.%?:8\u0010\u000E", "´ÒÚÐ"), 0, false),
					0);
				// The log file is written only when at least one item changed.
				if (importResult.Item.Count > 0)
					WriteImportLog(importResult.Item, _sourcePath);

				Application.Invoke(() =>
				{
					// These values are copied before Close runs, because closing cancels the
					// tokens and finishes the progress task.
					var newId = _analysis.BrainId;
					var userId = _userId;
					var changedFiles = importResult.Item;
					Close();
					// The information message gets the changed-item count as its one format
					// argument.
					if (changedFiles.Count > 0)
						App.Ui.ShowInformation(
							Localization.Get(Decode("ÝöÒÆÂÃú¬\u00AD¿µ\u0086Æª\u0084\u008Fj~`^D\\JUI!/\u0016,\u0012\u000E\0\u00125îúþêë", "4\u008F1\u009FO"), 0, false),
							Localization.Get(Decode("«¨¢´\u0090´­\u0086¹ÈÂ²ÃÕ¢¤óçøþ½¼ ¾ÀññÞ\u0084,\"73t0$",
								"áÛ4a\u0080mèu"), 1,
								new[] { changedFiles.Count.ToString(Decode("Ï¸", "2N)èkFÑż")) }));
					// Only for a new brain does the dialog offer to open it. The answer must equal
					// openLabel, so dismissing the question does nothing.
					if (!_importIntoCurrentBrain)
					{
						var openLabel = Localization.Get(Decode("-\u0003\tðäü·ï×ËÛ", "É0I,ÒXPL"), 0, false);
						var laterLabel = Localization.Get(Decode("·\u0089p\u007F}w\u000EdO[_&&", "oo\u008E\u0088û/Dí\u009Dñ«\u009Fèc0xo¿"), 0, false);
						if (App.Ui.Ask(
							    Localization.Get(Decode("&\u001B\rëùæÝÉÆÂÚÛí\u0083¼¨°\u0094\u0099·\u0094nz}}kC", "Õví5¤©nÉ#\u0086"), 0, false),
							    Localization.Get(Decode("ËäàøìÑèÚÛ\u00AD§¨ø\u0099\u008B²\u009D\u008CViabIKdB\\.\u0005<45\r", "\u000C{\u0098b\u00999®Ý"), 0, false),
							    new[] { openLabel, laterLabel }) == openLabel)
						{
							// Looks the imported brain up by the analysed BrainId in the user's
							// brain list; if it is not found, nothing opens.
							var existingBrain = App.Brains.GetBrains(userId, true, true, false).Find(
								brain => brain.Id == newId);

							if (existingBrain != null)
							{
								// Where the brain opens: in the main window when a brain window is
								// active, in a new tab of the main window otherwise, or in its own
								// window when there is no main window.
								if (Shell.MainWindow != null)
								{
									if (Shell.ActiveBrainWindow != null)
									{
										Shell.MainWindow.OpenBrain(existingBrain);
										return;
									}

									Shell.MainWindow.OpenBrainInNewTab(existingBrain, null, userId, true);
									return;
								}

								Shell.OpenBrainWindow(existingBrain, null, null);
							}
						}
					}
				}, true);
			},  _importCancellation.Token));
		}

		/// <summary>
		/// Builds a plain-text log of the import and writes it to the logs folder. It writes a
		/// header of entry-assembly version, a build branch chosen by Platform.IsPreRelease, and
		/// BuildInfo.Revision. Then come a UTC timestamp, the source path, a fixed line, and one
		/// line per changed item.
		/// </summary>
		private void WriteImportLog(List<ImportItem> items, string sourcePath)
		{
			var sb = new StringBuilder();
			var branch = Platform.IsPreRelease
				? Decode("Æ³¿°£", "îÆÑ³\u0010®ú")
				: Decode("Q\")\u001E\u000B", "Ä\n\u0003jd\u0004Êr¾záà\r[\u0003");
			// If the entry assembly has no version, the null-conditional result adds nothing to
			// the string.
			sb.Append(Decode("æÑ¥\u0085¼´µ\u008DÊ", "ÈùèÒÛÑ×¿¾ÇÉû¢¸±»Ë\u001Eeá\u007F") + Assembly.GetEntryAssembly().GetName().Version?.ToString() +
			          Decode("t", "-v³ÆèbiÚC·") + branch + Decode("ÊÜØ", "!ãÆ\u001F]ßQÏ") +
			          BuildInfo.Revision + Environment.NewLine);
			sb.Append(DateTime.UtcNow.ToString(Decode("\u0090", "^&\u008CK¯\u008BH8§")) + Environment.NewLine);
			sb.Append(Decode("ü×º®úùýÜ,", "\u0095Ü> µÕX") + sourcePath + Environment.NewLine);
			sb.Append(Decode("\u0014/+u:\u000C\u0006\u001D\u0017\u0008ïãó»ÍËÚÒÝ±¿ó¹\u008E\u009D\u0083\u0092Ýkcg:CM\u000F_S7. -\u0005\u0003N\u0011\tñãÿÿ¿ÒÅÑ\u009B«¤\u00A0¸¬\u0091Ì\u0083\u0088mjudm\u000B\u000CgR(;o;<\u001DK\u0010\u001C\u00A0ãûð¼×Å\u0091Ù\u009F¶¿»¹\u008E\u008C\u009D×\u0097h-`sG\tCXK7/6z\u0005\t\u001B\u0017S", "Eù¼D'¾e") + Environment.NewLine);

			// Each item line starts with the entity id and the runtime type name; only ThoughtItem
			// and LinkItem can add a name, and only when it is non-empty.
			foreach (var item in items)
			{
				var itemName = "";
				if (item is ThoughtItem thoughtItem)
					itemName = thoughtItem.Name;
				else if (item is LinkItem linkItem)
					itemName = linkItem.Name;

				var typeName = item.GetType().Name;
				var id = ((IEntity)item).Id.ToString();
				string name;
				if (string.IsNullOrEmpty(itemName))
				{
					name = id + Decode("<7", "Q@U)^¼È\u0018") + typeName;
				}
				else
				{
					name = id + Decode("\u0095à", "ýo\u0005GÜã[½ý¸\u0084rÚ@") + typeName +
					       Decode("Ô", "Í3ÚTÉì%\u0089Ù\u0019") + itemName +
					       Decode("¢", "~x<MM°\u001D-\u0008Ó");
				}

				sb.Append(name + Environment.NewLine);
			}

			var logsPath = App.Paths.GetLogsFolder();
			// CreateDirectory does nothing when the folder already exists, so the write below
			// always has a target directory.
			Directory.CreateDirectory(logsPath);
			// The file name is formatted from the current UTC time, so each import writes its own
			// file unless two imports fall on the same formatted time.
			File.WriteAllText(Path.Combine(logsPath, string.Format(Decode("\n'!7-\u0012(\u0006\tíûãÈå\u0095\u0096ÊÃ¸±â\u009B\u0090É\u008F\u0096¦I@\"{p\tXADn+!2", "}³ÌEi"), DateTime.UtcNow)),
				sb.ToString());
		}

        /// <summary>
        /// Fixes the selected service from the list row and asks the user for a folder or a single
        /// file. Cancelling either dialog returns with _sourcePath empty and no analysis.
        /// </summary>
        private void OnChooseClicked(object sender, EventArgs e)
		{
			_selectedService = _services[_serviceList.SelectedRow];

            var extensions = new List<string>();
            foreach (var extension in _selectedService.Extensions)
            {
	            // Mac file dialogs take the bare extensions; other platforms get a prefix added to
	            // each.
	            var pattern =
		            Platform.IsMac
			            ? extension
			            : Decode("ÎÅ", "ÁÒëåÁ÷ÉÏºô½õ¾æ") + extension;
	            extensions.Add(pattern);
            }

			// The path is cleared before the dialog opens, so a cancelled pick leaves no stale
			// source for the radio handler to re-analyse.
			_sourcePath = "";
			if (_selectedService is FolderService)
            {
	            var dialog = new SelectFolderDialog(Localization.Get(Decode("·k}{iVmYVR*+}\t\u0004\u0004\n\u0015\tÂäþýÅÕêÜÝ¯¥¶\u008C¶\u0092\u0081\u0091", "Î\u0019d²tÓXø\u0089"), 0, false));
	            dialog.Multiselect = false;
	            if (!dialog.Run(Shell.MainWindow)) return;
	            _sourcePath = dialog.Folder;
            }
            else
            {
                var dialog = new OpenFileDialog(Localization.Get(Decode("\u001b\u008B³+ÏËÍ±ñÀ@Èü¡ª)Ô åèìÍãñÚýô°", "K\u0018pÖ°Þ~×Z+Æ"), 0, false));
                // The file dialog gets a single filter holding every extension of the service, and
                // that filter is made active.
                dialog.Filters.Add(new FileDialogFilter(Decode("ÆùóðÎÔ", "Sþ\u00020ý\u001B"), extensions.ToArray()));
                dialog.ActiveFilter = dialog.Filters[0];
                dialog.Multiselect = false;
                if (!dialog.Run(Shell.MainWindow)) return;
                _sourcePath = dialog.FileName;
            }

            _pathEntry.Text = Path.GetFileName(_sourcePath);
            Analyze();
        }

		/// <summary>
		/// Turns text into another string of the same length by XOR with a rolling key. The seed is
		/// the sum of the first four key characters, truncated to a char. Character i is XORed with
		/// (seed + 7i) % 255, because % binds tighter than ^. Example: seed 100 and i = 2 give (100
		/// + 14) % 255 = 114. XOR is its own inverse, so applying the same key twice gives back the
		/// input.
		/// </summary>
		private static string Decode(string text, string key)
		{
			var seed = (char)(key[0] + key[1] + key[2] + key[3]);
			var chars = text.ToCharArray();
			for (var i = 0; i < chars.Length; i++)
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			return new string(chars);
		}

        /// <summary>
        /// Starts an analysis of _sourcePath with _selectedService on a background task. The result
        /// goes to _analysis and the outcome sets _state to Ready or Failed. Each call ends any
        /// earlier progress task and starts a new one, so messages from earlier runs have no live
        /// task to land on.
        /// </summary>
        private void Analyze()
        {
			_state = State.Analyzing;
            UpdateControls();

            // UpdateControls shows the import button while analysing, so it is disabled here until
            // the analysis returns.
            _importButton.Sensitive = false;
            FinishProgress();

            TaskLogging.EnableExceptionLogging(Task.Run(() =>
            {
                try
                {
                    Guid thoughtId;
                    // The target brain and parent thought come from the current controller only
                    // when importing into the current brain; otherwise both are Guid.Empty.
                    if (_importIntoCurrentBrain)
                    {
	                    var window = (BrainWindow)Shell.CurrentController;
	                    _targetBrainId = window.Brain.Id;
	                    thoughtId = ((IEntity)window.ActiveThought).Id;
                    }
                    else
                    {
                        _targetBrainId = Guid.Empty;
                        thoughtId = Guid.Empty;
                    }

					_progressId = Guid.NewGuid();
                    _progress = ProgressTask.Create("", ProgressStatus.Running, ProgressKind.Default);
                    _progress.Id = _progressId;

                    _analysis = App.Services.Get<ImportAnalyzer>().Analyze(
	                    _selectedService,
	                    _sourcePath,
	                    _progressId,
	                    _userId,
	                    _importIntoCurrentBrain,
	                    _targetBrainId,
	                    thoughtId,
	                    _analyzeCancellation.Token,
	                    message => ReportProgress(message, -1));
                    // Percent -1 is used for every analysis message, both from the analyzer
                    // callback and for the summary.
                    ReportProgress(_analysis.Summary, -1);
                }
                catch (Exception ex)
                {
	                _log.Error(LogMessage.Create(Decode("áÕ§±\u00A0²½\u0091\u0089\u0097Údhy{kWI\u0013^4:&8:D\u0002\u001F\tïõúµÿÌÄÇÝÍµ¤»µØÉ", "$ñFXºÃq") + $"{ex}"), 375);
                    ReportProgress(Localization.Get(Decode("@}gqWX\u001Do/-7&8\u0007\u001F\u0017\u001DÆæçùéÑÏ", "Ud[ó\u001C\u0087"), 0, false) + Environment.NewLine + ex.Message, -1);
                }

                // Ready requires an analysis whose CanImport is true. A null _analysis counts as
                // false and gives Failed.
                _state =
	                (_analysis?.CanImport ?? false)
		                ? State.Ready
		                : State.Failed;
				// Widget changes go through Application.Invoke because this code runs on the
				// background task.
				Application.Invoke(() =>
                {
                    _importButton.Sensitive = true;
                    UpdateControls();
                } ,true);
            }, 
			_analyzeCancellation.Token));
        }

        /// <summary>
        /// Cancels both token sources, ends any live progress task and detaches the log view before
        /// the base close handling.
        /// </summary>
        protected override void OnClosed()
        {
            _analyzeCancellation.Cancel();
            _importCancellation.Cancel();
            FinishProgress();
            _logView.Detach();

            base.OnClosed();
        }

        private void OnCloseClicked(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Marks the live progress task finished, publishes it once more and drops it. When none
        /// exists, only the id is cleared.
        /// </summary>
        private void FinishProgress()
        {
            _progressId = Guid.Empty;
            if (_progress != null)
            {
                _progress.Status = ProgressStatus.Finished;

				App.Ui.UpdateProgress(
                    _progress);

                _progress = null;
            }
        }

        /// <summary>
        /// Publishes a message and percent on the live progress task. When there is none, as after
        /// FinishProgress or before the first analysis, the call does nothing.
        /// </summary>
        private void ReportProgress(string message, int percent)
        {
            if (_progress == null) return;
            _progress.Message = message;
            _progress.Percent = percent;

            App.Ui.UpdateProgress(
                _progress);
        }

        /// <summary>
        /// Creates every widget and wires its handlers. The constructor calls it once before
        /// UpdateControls.
        /// </summary>
        private void BuildLayout()
        {
			Title = Localization.Get(DecodeText("[i|X]~B;ÖÀê°©º¯ÞéÅ,,%&()ç¡¦Êµ´ÿû¯·ÁÑ½þäéçÛã", "è¢MuªKÕb\u00A0\u0013Èm"), 0, false);
            Width = 550;
            Padding = 0d;

			var vbox = new VBox();
			Content = vbox;

			var vboxChoose = new VBox();
			vboxChoose.Margin = 15;
            vboxChoose.MarginBottom = 0;
			vbox.PackStart(vboxChoose);

			_newBrainRadio = new ThemedRadioButton(Localization.Get(DecodeText("[i|X@*5\u001BI34))2Æâãýí¥îØ³\u0081', ¥ÍÏÔÖÓ¢«Õµ^·¹×ÿ·Ç", "câOÐ\u000841Ø"), 0, false));
			_newBrainRadio.Active = true;

			var radioButtonText = Localization.Get(DecodeText("ÑòÖÂÆÏ\u0086\u00A0±»±\u0082Â²\u009Ef]\u007FUlDE]t.\n=74\n", "¾±\u0099\u008E;û¡"), 0, false);
			// Importing into the current brain needs a controller with a brain and an active
			// thought, and a signed-in user. Otherwise that radio stays disabled.
			var canImportIntoCurrent = _controller != null &&
			                           ((BrainWindow)_controller).Brain != null &&
			                           ((BrainWindow)_controller).ActiveThought != null && App.IsSignedIn;
			if (canImportIntoCurrent)
				radioButtonText = Localization.Get(DecodeText("", ""),
					new[]
					{
						((BrainWindow)_controller).Brain.Name,
						((BrainWindow)_controller).ActiveThought.Name
					});

			// For a signed-out user a note is added to the radio label, explaining why it is
			// disabled.
			if (!App.IsSignedIn)
				radioButtonText +=
					DecodeText("\u000F", "\u009Cÿî¥\u008Bybr\u0006\u0012bH>.\"4ÃðôîÚÚÐãõô¯¡©éð") +
					Localization.Get(DecodeText("N}sxaO[M)( {\u0013\r\u0006\u00081\u0011ÒåñÙÐÈÙÙî·£", "Vo\n8\u0095\u000BÑ\r"), 0, false);

			_currentBrainRadio = new ThemedRadioButton(radioButtonText) { WidthRequest = 500 };
			_currentBrainRadio.Sensitive = canImportIntoCurrent;
			_currentBrainRadio.Active = false;
			_currentBrainRadio.Group = _newBrainRadio.Group;

			// Changing the target ends the live progress task and, if a source was already picked,
			// re-runs the analysis for the new target.
			_newBrainRadio.Group.ActiveRadioButtonChanged += (_, _) =>
			{
				FinishProgress();
				_importIntoCurrentBrain =
					_newBrainRadio.Group.ActiveRadioButton == _currentBrainRadio;
				if (_sourcePath != "") Analyze();
			};

			vboxChoose.PackStart(_newBrainRadio);
			vboxChoose.PackStart(_currentBrainRadio);

			var hbox = new HBox();
			vbox.PackStart(hbox);
			
			var left = new VBox();
			// With Width 550, each column asks for 275.
			left.WidthRequest = Width / 2;
			left.Margin = 15;
			hbox.PackStart(left);


			var right = new VBox();
			right.WidthRequest = Width / 2;
			right.Margin = 15;
			right.MarginLeft = 0;
			hbox.PackStart(right);

			_serviceList = new ThemedListBox();
            _serviceList.HeightRequest = 220;

            for (var i = 0; i < _services.Count; i++)
            {
	            // A row shows the service name, followed by its extensions joined into one list
	            // when it has any.
	            var version = _services[i].Extensions.Length != 0
		            ? DecodeText(")&", "(*EiÊ±ª\u0017\u001A") + string.Join(DecodeText("úý", "1ÉÐÑ"), _services[i].Extensions) +
				             DecodeText("Ê", "\u00A0µØ´Sæ") : "";
	            var text = _services[i].DisplayName + DecodeText("¢", "¤MKEçÚ") + version;
                _serviceList.Items.Add(text);
            }

			left.PackStart(_serviceList, true);
			_serviceList.SelectionChanged += OnServiceSelected;
            _serviceList.ButtonPressed += (sender, e) =>
            {
	            if (!_serviceList.Sensitive) return;
	            // A press counts as a double click when the toolkit reports it, or when it comes
	            // under 0.5 s after the previous press. Presses at 0.0 s and 0.3 s trigger choose;
	            // presses at 0.0 s and 0.6 s do not. The time is recorded after every press.
	            if (e.MultiplePress == 2 ||
	                _lastClick.HasValue &&
	                DateTime.Now - _lastClick.Value < TimeSpan.FromSeconds(0.5))
	            {
		            // The double click only triggers choose while the choose button is usable,
		            // which means a row is selected.
		            if (_chooseButton.Sensitive)
			            OnChooseClicked(null, null);
		            e.Handled = true;
	            }

	            _lastClick = DateTime.Now;
            };

			_pathBox = new HBox();
			right.PackStart(_pathBox);

			var filePathLabel = new ThemedLabel(Localization.Get(DecodeText("Ýèñòò½ÄÁÛý2ú]¢Ò½£ÖßÑ§¤ÜÙÙÞõðô", "\u0019ÛÌ§âÒÚ½â'S\u00ADÏ"), 0, false));
            _pathBox.PackStart(filePathLabel);

			_pathEntry = new ThemedTextEntry();
            _pathEntry.PlaceholderText = DecodeText("$\u001EX\u0019ïáñ»ÑÌÜÒÝ±©·", "$\"ÍVG");
            if (Platform.IsMac)
            {
                _pathEntry.MarginTop = 5;
                _pathEntry.MarginBottom = 7;
			}

			_pathEntry.ReadOnly = true;
            _pathBox.PackStart(_pathEntry, true);

			_tileView = new TileImageView(_userId, _controller, false, false, 8);
			_tileView.HeightRequest = 178;
			_tileView.WidthRequest = 225;
            right.PackStart(_tileView, true, false);

            var hboxButtons = new HBox
            {
                MarginRight = 15,
                MarginBottom = 15,
            };
			vbox.PackStart(hboxButtons);

			_closeButton = new ThemedButton(Localization.Get(DecodeText("=óùàôÌ\u0087óÖÐ¦©¿", "õhSÍÚ»õ"), 0, false));
			_importButton =
				new ThemedButton(Localization.Get(DecodeText("ûÔ°¨¼¡\u0098\u008A\u008B\u009D\u0097g)GxlLXEzJ29;5", "Çó×ÑáÙ¶÷Ò¸"), 0, false));
			_chooseButton =
				new ThemedButton(Localization.Get(DecodeText("\u009d\u009eþÎç÷123[bdbfh\u0082\u0083", "®Ô¢£¢¥ËÙýûùÃãåÿ"), 0, false));
			DialogWindow.MatchButtonSizes(new Widget[] { _closeButton, _importButton, _chooseButton });
			// PackEnd places the first widget packed at the far end. Mac gets the import button
			// rightmost; other platforms get the close button rightmost.
			if (Platform.IsMac)
			{
                hboxButtons.PackEnd(_importButton);
                hboxButtons.PackEnd(_chooseButton);
                hboxButtons.PackEnd(_closeButton);
			}
			else
			{
                hboxButtons.PackEnd(_closeButton);
                hboxButtons.PackEnd(_chooseButton);
                hboxButtons.PackEnd(_importButton);
			}
			_closeButton.Clicked += OnCloseClicked;
			_importButton.Clicked += OnImportClicked;
			_chooseButton.Clicked += OnChooseClicked;

            // Hidden until UpdateControls shows it for the Analyzing and Ready states.
            _importButton.Visible = false;

			
			var vboxLog = App.Views.CreateLogView(EditorMode.ReadOnly, true, out _logView);

			DesktopTheme.ApplyLogStyle(_logView.View);
			_logView.View.SetPadding(5, 5, 5, 5);
			_logView.View.DisableEditing();
			// The log view is read-only with editing disabled and is capped at 90 lines.
			_logView.View.MaxLines = 90;

            vboxLog.HeightRequest = 270;

			vboxLog.Margin = 1;
			_logBox = new HBox { BackgroundColor = AppColors.LogBackground };
			_logBox.PackStart(vboxLog, true);

			right.PackStart(_logBox);

            // The first row is selected last, after the log view and choose button exist, because
            // OnServiceSelected writes to both.
            _serviceList.SelectRow(0);
		}

        /// <summary>
        /// Maps _state to widget visibility. Before a source is chosen, the list, choose button and
        /// description log show. Once analysis starts, the path, tiles and import button show
        /// instead. The list is only usable in SelectSource. Importing and Failed hide both action
        /// buttons.
        /// </summary>
        private void UpdateControls()
        {
	        switch (_state)
	        {
		        case State.SelectSource:
			        _importButton.Visible = false;
			        _chooseButton.Visible = true;
			        _tileView.Visible = false;
			        _logBox.Visible = true;
			        _pathBox.Visible = false;
			        _serviceList.Sensitive = true;
			        break;
		        case State.Analyzing:
			        _importButton.Visible = true;
			        _chooseButton.Visible = false;
			        _tileView.Visible = true;
			        _logBox.Visible = false;
			        _pathBox.Visible = true;
			        _serviceList.Sensitive = false;
			        break;
		        case State.Ready:
			        _importButton.Visible = true;
			        _chooseButton.Visible = false;
			        _tileView.Visible = true;
			        _logBox.Visible = false;
			        _pathBox.Visible = true;
			        _serviceList.Sensitive = false;
			        break;
		        case State.Importing:
			        _importButton.Visible = false;
			        _chooseButton.Visible = false;
			        _tileView.Visible = true;
			        _logBox.Visible = false;
			        _pathBox.Visible = true;
			        _serviceList.Sensitive = false;
			        break;
		        case State.Failed:
			        _importButton.Visible = false;
			        _chooseButton.Visible = false;
			        _tileView.Visible = true;
			        _logBox.Visible = false;
			        _pathBox.Visible = true;
			        _serviceList.Sensitive = false;
			        break;
		        default: return;
	        }
        }

		/// <summary>
		/// Uses the same transform as Decode: a seed summed from the first four key characters, and
		/// character i XORed with (seed + 7i) % 255.
		/// </summary>
		private static string DecodeText(string text, string key)
		{
			var seed = (char)(key[0] + key[1] + key[2] + key[3]);
			var chars = text.ToCharArray();
			for (var i = 0; i < chars.Length; i++)
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			return new string(chars);
		}
    }
}
