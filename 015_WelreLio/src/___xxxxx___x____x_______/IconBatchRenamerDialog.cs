/*
 * Runs a two-step import dialog: the user picks an importer from a list, chooses a file or folder,
 * a background processing pass analyses it, and the Import button then commits the result into a
 * new brain or the current one. `_state` drives `UpdateControls`, which decides which controls are
 * visible. `StartProcessing` fills `_processResult`, `_operationId` and `_operationStatus`, and
 * `CompleteImport` or `CompleteThoughtImport` later consume them on worker threads.
 * `ReportProgress` sends messages to the status object only while it exists. Closing the dialog
 * cancels both token sources and finalises the status.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xwt;
namespace WelreLio.___xxxxx___x____x_______; public class ImportDialog : ___x____x_____x_xxxxxx_ {
	/// <summary>
	/// Each state maps to one visibility layout in `UpdateControls`. The state is assigned only in
	/// the constructor, in `StartProcessing` and when a processing pass finishes, so it never
	/// returns to `SelectingFile` once processing has begun.
	/// </summary>
	private enum ImportState {
		SelectingFile,
		Processing,
		Processed,
		Stopped,
		Failed
	}
	/// <summary>
	/// Written to only when a processing pass throws.
	/// </summary>
	private static readonly __xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x.ILogger Logger = __xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._x_x_xxxx_x__xxxxx____x_.GetLogger(DecodeString("", "½¿/\u0084´ÍO®\u000B"));
	/// <summary>
	/// Set to null at the start of every pass, so it is null while a pass runs and after a pass
	/// that threw. `CompleteImport` reads its brain id and accessor list from it without a null
	/// check.
	/// </summary>
	private _x_xx__xx_____xxx___x__x.__xxxx_____xx____x__xxx._x_x_xx__xxx_x__xx_x_x_.__x___x__xx___x__x__xx__ _processResult;
	/// <summary>
	/// Built once in the constructor. `BuildLayout` adds list rows in the same order, so a row
	/// index is also an index into this list.
	/// </summary>
	private readonly List<_x_xx__xx_____xxx___x__x.__xxxx_____xx____x__xxx._x_x_xx__xxx_x__xx_x_x_.___xx__xxx__x___xxx_x> _importers;
	/// <summary>
	/// Taken from the selected list row when a file is chosen, or replaced by a fresh instance of
	/// the first importer type in `ImportFile`.
	/// </summary>
	private _x_xx__xx_____xxx___x__x.__xxxx_____xx____x__xxx._x_x_xx__xxx_x__xx_x_x_.___xx__xxx__x___xxx_x _selectedImporter;
	/// <summary>
	/// Follows the radio group. It decides the target brain for processing, whether a confirmation
	/// is shown, and which completion path runs.
	/// </summary>
	private bool _isImportingIntoCurrentBrain;
	/// <summary>
	/// Created per processing pass. While it is non-null, `ReportProgress` publishes every message
	/// through it; `ClearOperationStatus` finalises it and sets it back to null.
	/// </summary>
	private _x_xx__xx_____xxx___x__x._x_xxxxx___xxxx_x__x_x _operationStatus;
	private __xxx_x__xxx_x____x_x___.__x_x_xx_xxxxxx__x__x_ _importService;
	private string _helpText;
	private __xxx_x__xxx_x____x_x___.__x_xx_x______x__x_x__x_ _context;
	/// <summary>
	/// Neither token source is ever recreated, so each is cancelled only once, in `OnClosed`.
	/// </summary>
	private CancellationTokenSource _processCancellation;
	private CancellationTokenSource _importCancellation;
	private ImportState _state;
	/// <summary>
	/// A new value is assigned per pass and it is reset to `Guid.Empty` by `ClearOperationStatus`.
	/// `CompleteThoughtImport` passes it to the context when building its entry.
	/// </summary>
	private Guid _operationId;
	private readonly Guid _accountId;
	private readonly string _accountName;
	private Guid _targetBrainId;
	private TextEntry _fileNameEntry;
	private ListBox _importerList;
	private Button _chooseFileButton;
	private Button _importButton;
	private Button _cancelButton;
	private Ixlerio.IIxlerioWrapperView _helpView;
	private HBox _helpBox;
	private RadioButton _newBrainRadio;
	private RadioButton _currentBrainRadio;
	private WelreLio.___xxxxx___x____x_______.______xx___xxx__xx__xx.___x__xx_xx_xxxxxxxx_xxx _progressView;
	private HBox _fileBox;
	/// <summary>
	/// Time of the last press on the importer list, used as a fallback double-click test.
	/// </summary>
	private DateTime? _lastClickTime;
	/// <summary>
	/// An empty string means no file is chosen yet; a radio change reprocesses only when this is
	/// non-empty.
	/// </summary>
	private string _filePath = "";
	/// <summary>
	/// The second importer receives the context cast to a more specific type, so a context of
	/// another type throws `InvalidCastException` here. The help text is loaded before
	/// `BuildLayout`, because `BuildLayout` selects row 0 after attaching the selection handler,
	/// and that handler searches `_helpText`.
	/// </summary>
	public ImportDialog(__xxx_x__xxx_x____x_x___.__x_xx_x______x__x_x__x_ context)
	{
		_context = context;
		_importers = new List<_x_xx__xx_____xxx___x__x.__xxxx_____xx____x__xxx._x_x_xx__xxx_x__xx_x_x_.___xx__xxx__x___xxx_x>
		{
			new _x_xx__xx_____xxx___x__x.__xxxx_____xx____x__xxx._x_x_xx__xxx_x__xx_x_x_._xx_x___x_xxx_______xx_(),
			new _x_xx__xx_____xxx___x__x.__xxxx_____xx____x__xxx._x_x_xx__xxx_x__xx_x_x_.__x_x_x__xx_x__xxxx_x_x_((__xxx_x__xxx_x____x_x___._xx_x___xx_xx____xx_xxx_)_context, true),
			new _x_xx__xx_____xxx___x__x.__xxxx_____xx____x__xxx._x_x_xx__xxx_x__xx_x_x_.__xx_xxx___x_x_xx____xx(),
			new _x_xx__xx_____xxx___x__x.__xxxx_____xx____x__xxx._x_x_xx__xxx_x__xx_x_x_.__x_x__xx__xx_xx_xxx_xx_(),
			new _x_xx__xx_____xxx___x__x.__xxxx_____xx____x__xxx._x_x_xx__xxx_x__xx_x_x_.__xxxxxx____xxx_xx_x(),
			new _x_xx__xx_____xxx___x__x.__xxxx_____xx____x__xxx._x_x_xx__xxx_x__xx_x_x_.__x_x_x_xx__x__xxxx____x(),
			new _x_xx__xx_____xxx___x__x.__xxxx_____xx____x__xxx._x_x_xx__xxx_x__xx_x_x_._____xxxx_xx_xxx__xx()
		};
		_accountId = _xx__xx__x_x_xxx_xx_x_x_.___xxx_x_x_xx____xxxx_;
		_accountName = _xx__xx__x_x_xxx_xx_x_x_.__x_x____xxxxx______xx_._xxxx_x__xxx___x_xx_xx_(_accountId);
		_isImportingIntoCurrentBrain = false;
		_importService = _xx__xx__x_x_xxx_xx_x_x_._____xx__xxxx___x___xx_.__x_x__x__x______xx_x_x<__xxx_x__xxx_x____x_x___.__x_x_xx_xxxxxx__x__x_>();
		_processCancellation = new CancellationTokenSource();
		_importCancellation = new CancellationTokenSource();
		// The whole embedded help resource is kept as one string; `OnImporterSelectionChanged`
		// later cuts out the section for the selected importer.
		using (Stream stream = Assembly.GetAssembly(typeof(ImportDialog)).GetManifestResourceStream(DecodeString("", "6¤ì\n]!qx")))
		{
			using StreamReader streamReader = new StreamReader(stream);
			_helpText = streamReader.ReadToEnd();
		}
		_state = ImportState.SelectingFile;
		BuildLayout();
		UpdateControls();
	}
	/// <summary>
	/// Entry point that skips the importer list. It always uses a new instance of the first
	/// importer type, not the list's instance, and begins processing at once. `StartProcessing`
	/// switches the controls to the processing layout.
	/// </summary>
	public void ImportFile(string filePath)
	{
		_filePath = filePath;
		_fileNameEntry.Text = Path.GetFileName(_filePath);
		_selectedImporter = new _x_xx__xx_____xxx___x__x.__xxxx_____xx____x__xxx._x_x_xx__xxx_x__xx_x_x_._xx_x___x_xxx_______xx_();
		StartProcessing();
	}
	private void OnImporterSelectionChanged(object sender, EventArgs e)
	{
		// `SelectedRow` is -1 when nothing is selected, so the choose button is enabled only while
		// a row is selected.
		_chooseFileButton.Sensitive = _importerList.SelectedRow != -1;
		if (_importerList.SelectedRow == -1)
		{
			return;
		}
		// The help section is found by a heading built from the importer's display name between
		// two fixed delimiters. If no heading matches, the help view keeps whatever it showed
		// before.
		int num = _helpText.IndexOf(DecodeString("\u009A\u009D", "Øõ\u0015ÌùÆ") + _importers[_importerList.SelectedRow].__xx_x______xx_x_xxxx__ + DecodeString("\u009C\u0097", ""), StringComparison.Ordinal);
		if (num != -1)
		{
			string value = _helpText.Substring(num);
			// When the first separator is present, the text is cut where the second search finds
			// its match, so only this importer's section remains.
			if (value.IndexOf(DecodeString("\u00ADº³¸", "p»kècÉÙûé\u0090\u0099¯"), StringComparison.Ordinal) != -1)
			{
				value = value.Substring(0, value.IndexOf(DecodeString("OTMZ", ""), StringComparison.Ordinal));
			}
			value = value.TrimEnd('\n');
			_helpView.__xx_xx____x___xxx_xx._xx__xxx_____x_x__xxx__x._xxxxx_xx_x___x_x_xxx__x(_helpView.__xx_xx____x___xxx_xx._xx__xxx_____x_x__xxx__x._____x__xx__xxx_x_xxx, value);
		}
		// Only this importer type gets a different button label; `OnChooseFileClicked` shows a
		// folder picker instead of a file picker for the same type.
		if (_importers[_importerList.SelectedRow] is _x_xx__xx_____xxx___x__x.__xxxx_____xx____x__xxx._x_x_xx__xxx_x__xx_x_x_.__xx_xxx___x_x_xx____xx)
		{
			_chooseFileButton.Label = _x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(DecodeString("", "©«\u009Fv;Õ¬ËJ\u0019ìëà"), 0, false);
		}
		else
		{
			_chooseFileButton.Label = _x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(DecodeString("nCES1>\u00151>\n\u0002\u0013UÑìüòýÑêÚÖ¤", "Q¹³hP¸"), 0, false);
		}
	}
	private void OnImportClicked(object sender, EventArgs e)
	{
		// Importing into an existing brain asks for confirmation first, showing the file name and
		// the current brain's name.
		if (_isImportingIntoCurrentBrain)
		{
			// Computed once and used both as a button label and in the answer check, so the string
			// comparison below matches the button exactly.
			string cancelLabel = _x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(DecodeString("", ""), 0, false);
			string answer;
			// The buttons are passed in opposite order on GTK and on other platforms, but the
			// answer is still matched by label, so the order does not change the result.
			if (WelreLio.Common.PlatformInfo.IsGtk)
			{
				answer = _xx__xx__x_x_xxx_xx_x_x_._xx__x_x__x___x_xx__xx.___xx_x______x___x__x_x_(_x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(DecodeString("\u0016\u000B\u001D\u001B\töÍùöòÊË\u009Dî¨¼£³", ""), 0, false), _x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(DecodeString("ßðÔÄÀÍ\u0084®¯¹³\u0084Ä¦\u0099rig{{jGAWM2$:<6\u00065\u000F\u0017öøúôÆêÝ×Ôª", "ñµ\u0019Õ?\u009Cåé"), new string[] { Path.GetFileName(_filePath), ((__xxx_x__xxx_x____x_x___._xx_x___xx_xx____xx_xxx_)_context).____x_x___x__x_xx___x_xx.__x_xxxxxx_x__xx_x_xxxxx }), new string[]
				{
					_x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(DecodeString("\u000B$ 8,\u0011(\u001A\u001Bíçè¸ÔÉÛÝË´\u0085»¡¨\u008C\u0084", "©YÙeè(Õéï\u00ADçòÞ"), 0, false),
					cancelLabel
				});
			}
			else
			{
				answer = _xx__xx__x_x_xxx_xx_x_x_._xx__x_x__x___x_xx__xx.___xx_x______x___x__x_x_(_x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(DecodeString("\u0006;-\u000B\u0019\u0006=éæâúû\u008DþØÌÓ£", ""), 0, false), _x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(DecodeString("LacuS\\k_\\($5w7\u0006\u001C\u001B\u0015ííØõïÉßÀÒ¬®\u0084¸\u009B\u009D\u0085\u0080\u008EkgwUlDE]", "ÜßMú\u009C\u00ADÏr¬ø\u0002"), new string[] { Path.GetFileName(_filePath), ((__xxx_x__xxx_x____x_x___._xx_x___xx_xx____xx_xxx_)_context).____x_x___x__x_xx___x_xx.__x_xxxxxx_x__xx_x_xxxxx }), new string[]
				{
					cancelLabel,
					_x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(DecodeString("", "¾¾\u0097\u009A"), 0, false)
				});
			}
			// A null answer (the message box was dismissed) is treated as cancel.
			if (answer == null || answer == cancelLabel)
			{
				return;
			}
		}
		// The import button and both radios are locked so the target cannot change once the commit
		// has started.
		_importButton.Sensitive = false;
		_newBrainRadio.Sensitive = false;
		_currentBrainRadio.Sensitive = false;
		ReportProgress(_x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(DecodeString("èÅßÙÏ°\u008F»¸\u008C\u0088\u0089Û¯pj`mIII|Q3%#,", "ìm\u009B«9794*@\u0016"), 0, false), 0);
		// The thought path is taken only when importing into the current brain with the importer
		// type that was built with the context; every other case goes through the import service.
		if (_isImportingIntoCurrentBrain && _selectedImporter is _x_xx__xx_____xxx___x__x.__xxxx_____xx____x__xxx._x_x_xx__xxx_x__xx_x_x_.__x_x_x__xx_x__xxxx_x_x_)
		{
			CompleteThoughtImport();
			return;
		}
		CompleteImport();
	}
	/// <summary>
	/// On a worker thread, asks the context to build an entry for `_operationId` under the
	/// context's current item (the same item `StartProcessing` uses as parent id). On an error
	/// result it reports a message and leaves the dialog open. Otherwise, on the UI thread, it may
	/// show a follow-up dialog whose non-null value is applied through the context. In every
	/// non-error case the dialog closes at the end.
	/// </summary>
	private void CompleteThoughtImport()
	{
		__xxxxxx_x_x___x_xx___x._xxxx_xxx___x_x_xx_____x.EnableExceptionLogging(Task.Run(() =>
		{
			_x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._x__x_x____xx____xx_xx_._x___x_xxxx_x_x___xxx_x entry = ((__xxx_x__xxx_x____x_x___._xx_x___xx_xx____xx_xxx_)_context).____xxxxx_x_x_x_x_x____x(_operationId, Guid.NewGuid());
			_x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.__x_xxx___x_x_xxxxx__xx<_x_xx__xx_____xxx___x__x._xx_xxx__x_xx___xxxx___> result = ((__xxx_x__xxx_x____x_x___._xx_x___xx_xx____xx_xxx_)_context).__x_x__xx________xx_xx__(((_x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.______x__xx_x_x__xxx__x_)((__xxx_x__xxx_x____x_x___._xx_x___xx_xx____xx_xxx_)_context)._xxx__x__xxx_xx__xx_____).Id, entry, true, false);
			// The same error check `CompleteImport` uses before reading `Errors`; `true` means the
			// call failed.
			if (((_x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.__x_xx_x_xxx__xx_x_xx_xx<_x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.__x_xxx___x_x_xxxxx__xx<_x_xx__xx_____xxx___x__x._xx_xxx__x_xx___xxxx___>>)result).___x__xx______x_xxx___())
			{
				ReportProgress(_x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(DecodeString("aBFR6?|\t\u0001\u0014\u001A\u00103óïãùëÏÂÚý£\u00A0¼²º", "D¡gÚÛ\""), 0, false), 0);
				return;
			}
			Xwt.Application.ExecuteOnApplicationThread(delegate
			{
				// The follow-up dialog appears only when the result item's flag is set; otherwise
				// a single message is reported before closing.
				if (result.Item.___xxx_____x__x_x__xxx_)
				{
					___x____xxx_____xx__xx_x dialog = new ___x____xxx_____xx__xx_x(result.Item);
					dialog._x_____x___x_xx__x____x(__xxxx_xxxx___x__xxx_xx_._xx_x_xx_xx_xxx_xxxx___);
					if (dialog.__xx__xxx_xx__xxxx__xx_ != null)
					{
						if (((_x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.__x_xx_x_xxx__xx_x_xx_xx<_x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.__x_xxx___x_x_xxxxx__xx<_x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._x__x_x____xx____xx_xx_._x___x_xxxx_x_x___xxx_x>>)((__xxx_x__xxx_x____x_x___._xx_x___xx_xx____xx_xxx_)_context).__xxx__xx__x_x_x__xxx(result.Item._x_xxxxx_xx_x_________, dialog.__xx__xxx_xx__xxxx__xx_, true)).___x__xx______x_xxx___())
						{
							ReportProgress(_x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(DecodeString("»\u0094qg}b3qEWA0\"-!9\u0007,\u0010\u0011\u0013óÿñ", "\u0090\u0089§1üÍÚ³"), 0, false), 0);
						}
						else
						{
							ReportProgress(_x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(DecodeString("", ""), 0, false), 0);
						}
					}
				}
				else
				{
					ReportProgress(_x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(DecodeString("O`dtP]\u001EtQ(<??\u0015\r", ""), 0, false), 0);
				}
				base.Close();
			}, true);
		}, _importCancellation.Token));
	}
	/// <summary>
	/// On a worker thread, passes the processed data, the account, an optional target brain and
	/// `ReportProgress` (as the progress callback) to the import service. `_processResult` must
	/// hold a finished pass, which holds because Import is visible only in the processing states
	/// and enabled only after the pass ends. On error it reports the first error message, or an
	/// empty string, and keeps the dialog open.
	/// </summary>
	private void CompleteImport()
	{
		__xxxxxx_x_x___x_xx___x._xxxx_xxx___x_x_xx_____x.EnableExceptionLogging(Task.Run(() =>
		{
			// Stays null for a new-brain import; it is filled only when importing into the main
			// window's current brain.
			_x_xx__xx_____xxx___x__x.________x__xxx_x____x_? targetBrain = null;
			if (_isImportingIntoCurrentBrain)
			{
				targetBrain = ((__xxx_x__xxx_x____x_x___._xx_x___xx_xx____xx_xxx_)__xxxx_xxxx___x__xxx_xx_.__x__x__x__xx__xxx___xx).____x_x___x__x_xx___x_xx.___x__x___x_xxxxxx_x__x_;
			}
			_x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.__x_xxx___x_x_xxxxx__xx<List<_x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.___x__xxx_x_xxxx_x_x_>> result = _importService._xxx__xxxxxx_______x____(_operationId, _processResult.__x__xx_xx___xxxxxxx, _accountId, _accountName, targetBrain, (IEnumerable<_x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.TBAccessorAccessMTO>)_processResult.___x_x_x_xx_xxx_xx_x_x_x, _selectedImporter.______x_x_x__x__x_x__xxx, _processResult._xx__xxxxxxx___xxx_x_x__, _importCancellation.Token, ReportProgress);
			if (((_x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.__x_xx_x_xxx__xx_x_xx_xx<_x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.__x_xxx___x_x_xxxxx__xx<List<_x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.___x__xxx_x_xxxx_x_x_>>>)result).___x__xx______x_xxx___())
			{
				ReportProgress(((IEnumerable<string>)((_x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.__x_xx_x_xxx__xx_x_xx_xx<_x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.__x_xxx___x_x_xxxxx__xx<List<_x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.___x__xxx_x_xxxx_x_x_>>>)result).Errors).FirstOrDefault() ?? "", 0);
				return;
			}
			ReportProgress(_x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(DecodeString("?\u0010ôäàí\u008EäÁØÌ¯¯¥½", "@Wàý³Î\u0097Õ"), 0, false), 0);
			// The log file is written only when at least one item was imported, and it is written
			// on this worker thread before the UI work.
			if (result.Item.Count > 0)
			{
				WriteImportLog(result.Item, _filePath);
			}
			Xwt.Application.Invoke(delegate
			{
				// These values are copied into locals before `Close`, and the rest of this
				// delegate uses only the copies.
				Guid brainId = _processResult.__x__xx_xx___xxxxxxx;
				Guid accountId = _accountId;
				List<_x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.___x__xxx_x_xxxx_x_x_> importedItems = result.Item;
				base.Close();
				// The count message goes through the localisation call with one argument, the
				// number of imported items.
				if (importedItems.Count > 0)
				{
					_xx__xx__x_x_xxx_xx_x_x_._xx__x_x__x___x_xx__xx._x___xx_x__xxxx_xxxx____(_x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(DecodeString("5îúþêëâÄÕ×\u00AD®þ\u0092¬\u0097\u0083\u0081\u0089Fldr}QIW~4:&8:-\u0006\u0002\u0016òó", "Y\u00ADC2"), 0, false), _x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(DecodeString("ROY_EJ\u0001%26\u000E\u000FA3\u000FöäàêäÂÚÐß·¯µ\u009Cª\u0094\u0084\u009A\u009CJgawmR", "g\u001C²ä×Xª"), 1, new string[] { importedItems.Count.ToString(DecodeString("ªÛ", "")) }));
				}
				// Only a new-brain import offers to open the result. The brain is looked up by the
				// processed brain id in the account's brain list, and nothing happens if it is not
				// found.
				if (!_isImportingIntoCurrentBrain)
				{
					string openLabel = _x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(DecodeString("", "i³áÀ8zæ\u0005\u009D<"), 0, false);
					string laterLabel = _x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(DecodeString("Ŗ̽¶ľ¹µµ·â}Ą", ""), 0, false);
					if (_xx__xx__x_x_xxx_xx_x_x_._xx__x_x__x___x_xx__xx.___xx_x______x___x__x_x_(_x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(DecodeString("", "\\¦\u001F\u0099íÙ|"), 0, false), _x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(DecodeString("íÆÂÖ²³\u008A¼½\u008F\u0085\u0096ÖDhWzitK_Lk)\u0002$>\u000C+\u0002\u0016\u0017ë", ""), 0, false), new string[] { openLabel, laterLabel }) == openLabel)
					{
						__xxx_x__xxx_x____x_x___._xx__xxx__xx_____xxxxx brain = _xx__xx__x_x_xxx_xx_x_x_.__x_x____xxxxx______xx_._xxxx__xxx_xxx_x__xxxx_(accountId, true, true, false).Find((__xxx_x__xxx_x____x_x___._xx__xxx__xx_____xxxxx candidate) => candidate.___x__x_xxx__xx_x__xxxx_ == brainId);
						if (brain != null)
						{
							// With a main window, the brain opens through one of its two methods,
							// chosen by whether a second static member is set. Without a main
							// window, a static open call is used instead.
							if (__xxxx_xxxx___x__xxx_xx_._xx_x_xx_xx_xxx_xxxx___ != null)
							{
								if (__xxxx_xxxx___x__xxx_xx_._x____x__xxx_xxxxxx_xx__ != null)
								{
									__xxxx_xxxx___x__xxx_xx_._xx_x_xx_xx_xxx_xxxx___._xxxx_xxxxx__xx_xxxx___(brain);
									return;
								}
								__xxxx_xxxx___x__xxx_xx_._xx_x_xx_xx_xxx_xxxx___._x__x_____xx_x_xx_xxxx_(brain, (__xxx_x__xxx_x____x_x___.__x_xxxx__xx_xxxx_x____x.____x__xx_xxx_x______x__)null, accountId, true);
								return;
							}
							__xxxx_xxxx___x__xxx_xx_._x_____x__xxxxx____x_(brain, default(Guid?), default(Xwt.Rectangle?));
						}
					}
				}
			}, true);
		}, _importCancellation.Token));
	}
	/// <summary>
	/// Builds a plain-text log: a header with the entry assembly version (empty if null), a
	/// platform-dependent value and a static value, then a UTC timestamp, the source path, a fixed
	/// line, and one line per item. Each line holds the item's id and runtime type name, plus its
	/// `Name` for the two item types that carry one. Every item is cast to the id-bearing base
	/// type, so an item of another type throws `InvalidCastException`.
	/// </summary>
	private void WriteImportLog(List<_x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.___x__xxx_x_xxxx_x_x_> items, string filePath)
	{
		StringBuilder stringBuilder = new StringBuilder();
		string value = (WelreLio.Common.PlatformInfo.SupportsAccessibleText ? DecodeString("®hfkyjW", "DS\u0084ÝM") : DecodeString("ÿøÃèý", "\rû®ÚÛ\u000Bá"));
		stringBuilder.Append(DecodeString("", "") + Assembly.GetEntryAssembly().GetName().Version?.ToString() + DecodeString("Ù", "") + value + DecodeString("ÑÕ ", "Á±µÈû\u008C") + ___xxxxx_xxxxxx_x_xxx___._xxx___xx__x_xxx__x___x_ + Environment.NewLine);
		stringBuilder.Append(DateTime.UtcNow.ToString(DecodeString("`Y^W\u0018q\u000Eg5<\u007F.%N\u0016ï³ãä", "«ÂfD\u0086X")) + Environment.NewLine);
		stringBuilder.Append(DecodeString("fXCWM5m0.\u0010\0\u001E\u0010^ìáãõÓÜ\u008FÐÏ«¦ò", "") + filePath + Environment.NewLine);
		stringBuilder.Append(DecodeString("NIM\u000FPR('=.\t\t\tU\u0013áàôûëÕ\u008D×Ô·¥´÷°\u008A\u0098Ó\u0098g)yym@^G_%h+#/\r\u0005\u0015YôïëµõÎÚÞÊËæ½¦´\u0081\u008C\u0083\u0084Ð&Y|rQ\t]VGe.6z\u0005\u001D\nV\të«ó¹ÐÕÁ×Ð¦§ñ±±Æ\u0099\u009C\u009E#y~mmEH\u0014_#=1y", "") + Environment.NewLine);
		foreach (_x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.___x__xxx_x_xxxx_x_x_ item in items)
		{
			string arg = "";
			if (item is _x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xxx_xxx__xxx___xx_x___x)
			{
				arg = ((_x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xxx_xxx__xxx___xx_x___x)item).Name;
			}
			else if (item is _x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xx_xxx_xx_xxxxxxxxxx_xx)
			{
				arg = ((_x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xx_xxx_xx_xxxxxxxxxx_xx)item).Name;
			}
			string typeName = item.GetType().Name;
			string arg2 = ((_x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.______x__xx_x_x__xxx__x_)item).Id.ToString();
			string text = (string.IsNullOrEmpty(arg) ? (arg2 + DecodeString("\u0005\u0010", "ûaêà\u008BqÌ:") + typeName) : (arg2 + DecodeString("t\u007F", "\u0084a}ôê\u0095") + typeName + DecodeString("\u0093æï", "]ù\u0089ÞÉãÕÚh\u0004") + arg + DecodeString("o", "r\u001AàßËs\"(f")));
			stringBuilder.Append(text + Environment.NewLine);
		}
		// The target directory is created if missing, and the file name is formatted from the
		// current UTC time.
		string path = _xx__xx__x_x_xxx_xx_x_x_.__xxx___x__xx_x___x_x_x.________x_____xxxx__x_x();
		Directory.CreateDirectory(path);
		File.WriteAllText(Path.Combine(path, string.Format(DecodeString("ÙúîÊÞÇÿ³º\u00A0¤®»\u0090ÂÃxqvo0if\u001F]$\u0018\u0006\u001Dq\u000E\u0007\\\u000B\u000Cû£øôÅ", "\u0011?\r3,9"), DateTime.UtcNow)), stringBuilder.ToString());
	}
	/// <summary>
	/// Also called with null arguments from the list's double-click handler. That caller and the
	/// button are both gated on the choose button being enabled, so `SelectedRow` is a valid index
	/// here.
	/// </summary>
	private void OnChooseFileClicked(object sender, EventArgs e)
	{
		_selectedImporter = _importers[_importerList.SelectedRow];
		List<string> list = new List<string>();
		foreach (string extension in _selectedImporter._xx_x_x_x_xx_xx_x____x)
		{
			// On non-GTK platforms a fixed prefix is put in front of each extension before it is
			// used as a filter pattern.
			string item = (WelreLio.Common.PlatformInfo.IsGtk ? extension : (DecodeString("\u0007\u001A", "ÙGEÆ") + extension));
			list.Add(item);
		}
		// The path is cleared before the picker opens, so cancelling leaves no file chosen and
		// later radio changes will not reprocess.
		_filePath = "";
		if (_selectedImporter is _x_xx__xx_____xxx___x__x.__xxxx_____xx____x__xxx._x_x_xx__xxx_x__xx_x_x_.__xx_xxx___x_x_xx____xx)
		{
			SelectFolderDialog selectFolderDialog = new SelectFolderDialog(_x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(DecodeString("ØõïÉßÀÿ«¨¼¸¹Ë¿\u0096\u0096gjdQqIHVH\u0005!.:2\u0003?\u001B\rìâ", ""), 0, false));
			selectFolderDialog.Multiselect = false;
			if (!selectFolderDialog.Run((WindowFrame)__xxxx_xxxx___x__xxx_xx_._xx_x_xx_xx_xxx_xxxx___))
			{
				return;
			}
			_filePath = selectFolderDialog.Folder;
		}
		else
		{
			OpenFileDialog openFileDialog = new OpenFileDialog(_x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(DecodeString("ÌáãõÓÜëßÜ¨¤µ÷³\u0082\u0082\u0090\u009FpM{uEcGTP,-\u00051+\n\u0008", "ìJî_ZÞ\u00A0E=õwU"), 0, false));
			openFileDialog.Filters.Add(new FileDialogFilter(DecodeString("", "\u0082\u0086êPä0"), list.ToArray()));
			// The single filter is made active so only the importer's extensions are listed.
			openFileDialog.ActiveFilter = openFileDialog.Filters[0];
			openFileDialog.Multiselect = false;
			if (!openFileDialog.Run((WindowFrame)__xxxx_xxxx___x__xxx_xx_._xx_x_xx_xx_xxx_xxxx___))
			{
				return;
			}
			_filePath = openFileDialog.FileName;
		}
		_fileNameEntry.Text = Path.GetFileName(_filePath);
		StartProcessing();
	}
	/// <summary>
	/// Switches the controls to the processing layout, finalises any previous status, then runs the
	/// pass on a worker thread. Processing needs the target brain and the parent id, which depend
	/// on the radio choice; that is why a radio change calls this again. The import button stays
	/// disabled until the worker re-enables it on the UI thread.
	/// </summary>
	private void StartProcessing()
	{
		_state = ImportState.Processing;
		UpdateControls();
		_importButton.Sensitive = false;
		ClearOperationStatus();
		__xxxxxx_x_x___x_xx___x._xxxx_xxx___x_x_xx_____x.EnableExceptionLogging(Task.Run(() =>
		{
			_processResult = null;
			try
			{
				Guid parentThoughtId;
				// For the current brain, both ids come from the main window's context; otherwise
				// both are `Guid.Empty`.
				if (_isImportingIntoCurrentBrain)
				{
					_targetBrainId = ((__xxx_x__xxx_x____x_x___._xx_x___xx_xx____xx_xxx_)__xxxx_xxxx___x__xxx_xx_.__x__x__x__xx__xxx___xx).____x_x___x__x_xx___x_xx.___x__x_xxx__xx_x__xxxx_;
					parentThoughtId = ((_x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.______x__xx_x_x__xxx__x_)((__xxx_x__xxx_x____x_x___._xx_x___xx_xx____xx_xxx_)__xxxx_xxxx___x__xxx_xx_.__x__x__x__xx__xxx___xx)._xxx__x__xxx_xx__xx_____).Id;
				}
				else
				{
					_targetBrainId = Guid.Empty;
					parentThoughtId = Guid.Empty;
				}
				_operationId = Guid.NewGuid();
				// The status object is created before the service call so that the service's
				// progress callback, which passes -1 as the progress value, already has somewhere
				// to publish.
				_operationStatus = _x_xx__xx_____xxx___x__x._x_xxxxx___xxxx_x__x_x._xxxxxxxx_xxxx______x_x("", default(_x_xx__xx_____xxx___x__x._x_xxxxx___xxxx_x__x_x.__x_xxxxx___xxx__x__), default(_x_xx__xx_____xxx___x__x.___x___xx_xx__x____xx_xx));
				_operationStatus.___x_x___x___xxx__x__x_x = _operationId;
				_processResult = _xx__xx__x_x_xxx_xx_x_x_._____xx__xxxx___x___xx_.__x_x__x__x______xx_x_x<_x_xx__xx_____xxx___x__x.__xxxx_____xx____x__xxx._x_x_xx__xxx_x__xx_x_x_.__xx_x___xx_x___x__x_xx_>()._x_x__xxxxx__xxxx__x__x_(_selectedImporter, _filePath, _operationId, _accountId, _isImportingIntoCurrentBrain, _targetBrainId, parentThoughtId, _processCancellation.Token, delegate(string message)
				{
					ReportProgress(message, -1);
				});
				ReportProgress(_processResult._x__xx_xxxx_xxx_x__x___, -1);
			}
			catch (Exception ex)
			{
				Logger.__x__xx_xx_xx__x__xxx__(__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(DecodeString("", "") + $"{ex}"));
				ReportProgress(_x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(DecodeString("Ij~znW\u0004dVZ>=18\u0016\u000C\u00141\u001FìàæèÄ", "§\u0005læc)µ¿/"), 0, false) + Environment.NewLine + ex.Message, -1);
			}
			// `Processed` requires a non-null result with its success flag set; a thrown pass
			// leaves the result null and so yields `Failed`.
			_state = ((_processResult?.___x__x_xxxxx_xxx_x_x_x_ ?? false) ? ImportState.Processed : ImportState.Failed);
			Xwt.Application.Invoke(delegate
			{
				// The import button is re-enabled even after a failure, but the `Failed` layout
				// hides it.
				_importButton.Sensitive = true;
				UpdateControls();
			}, true);
		}, _processCancellation.Token));
	}
	/// <summary>
	/// Cancelling the tokens stops tasks that have not started and any work that observes the
	/// tokens. The status is then finalised so no stale progress entry remains.
	/// </summary>
	protected override void OnClosed()
	{
		_processCancellation.Cancel();
		_importCancellation.Cancel();
		ClearOperationStatus();
		_helpView._xx_x_x__xx_xx_xx__xxx_x();
		base.OnClosed();
	}
	private void OnCancelClicked(object sender, EventArgs e)
	{
		base.Close();
	}
	/// <summary>
	/// Always resets `_operationId`. If a status object exists, it is marked with a final state,
	/// published one last time, and dropped, so later `ReportProgress` calls do nothing.
	/// </summary>
	private void ClearOperationStatus()
	{
		_operationId = Guid.Empty;
		if (_operationStatus != null)
		{
			_operationStatus.___x_xxxxx_x_x___xx___x_ = _x_xx__xx_____xxx___x__x._x_xxxxx___xxxx_x__x_x.__x_xxxxx___xxx__x__._xxx__x_xx_x_xxxx___;
			_xx__xx__x_x_xxx_xx_x_x_._xx__x_x__x___x_xx__xx._xx_x_x_x_x_xx__xxxxxx_x(_operationStatus);
			_operationStatus = null;
		}
	}
	/// <summary>
	/// Called from worker threads and the UI thread alike; it publishes only while a status object
	/// exists.
	/// </summary>
	private void ReportProgress(string message, int progress)
	{
		if (_operationStatus != null)
		{
			_operationStatus.___x___x_x_x_x_x____xx__ = message;
			_operationStatus.___xx_xx_x_xx_xxxx_xx_x_ = progress;
			_xx__xx__x_x_xxx_xx_x_x_._xx__x_x__x___x_xx__xx._xx_x_x_x_x_xx__xxxxxx_x(_operationStatus);
		}
	}
	/// <summary>
	/// `key` must have at least four characters; their sum becomes the base value `c`. Each
	/// character is XORed with `(c + 7*i) % 255`, because `%` binds tighter than `^`. For example,
	/// a key whose first four characters sum to 300 gives masks 45, 52, 59 for indices 0, 1, 2.
	/// Since the mask is below 255, only the low eight bits change, and applying the method twice
	/// with the same key restores the input.
	/// </summary>
	private static string DecodeString(string text, string key)
	{
		char c = (char)(key[0] + key[1] + key[2] + key[3]);
		char[] array = text.ToCharArray();
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = (char)(array[i] ^ (c + i * 7) % 255);
		}
		return new string(array);
	}
	/// <summary>
	/// Lays out the target radios, a two-column area (importer list on the left; file box, progress
	/// and help on the right) and a button row. Attaches all handlers, then selects row 0 last so
	/// the selection handler sees a fully built dialog.
	/// </summary>
	private void BuildLayout()
	{
		base.Title = _x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(DecodeLayoutString("¦\u009B\u008Dj~g^HICYZj\u001F;-\u000C\u0002", "T8ônôÈ}e"), 0, false);
		base.Width = 550.0;
		base.Padding = 0.0;
		Content = new VBox();
		VBox vBox = new VBox();
		vBox.Margin = 15.0;
		vBox.MarginBottom = 0.0;
		((Box)Content).PackStart(vBox);
		_newBrainRadio = new __x____x___x_xxx_x____(_x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(DecodeLayoutString("qR6\"&/&\0\u0011\u001B\u0011â¢ÐèÄÉÛÓó¡¼\u0090«\u0081\u008E\u0080", "7Ø8ï1J"), 0, false));
		string text = _x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(DecodeLayoutString("", ""), 0, false);
		// The current-brain option is enabled only when the context, its brain and its current
		// item all exist and a static flag is set; only then does its label name the brain and the
		// item.
		bool flag = _context != null && ((__xxx_x__xxx_x____x_x___._xx_x___xx_xx____xx_xxx_)_context).____x_x___x__x_xx___x_xx != null && ((__xxx_x__xxx_x____x_x___._xx_x___xx_xx____xx_xxx_)_context)._xxx__x__xxx_xx__xx_____ != null && _xx__xx__x_x_xxx_xx_x_x_._x__x_xxx___xx_x___xxxx;
		if (flag)
		{
			text = _x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(DecodeLayoutString("DykM[DsW$ <=O)\u000B\u0012)ëÉàøÉÉ", ""), new string[] { ((__xxx_x__xxx_x____x_x___._xx_x___xx_xx____xx_xxx_)_context).____x_x___x__x_xx___x_xx.__x_xxxxxx_x__xx_x_xxxxx, ((__xxx_x__xxx_x____x_x___._xx_x___xx_xx____xx_xxx_)_context)._xxx__x__xxx_xx__xx_____.Name });
		}
		// When the static flag is off, an extra explanatory text is appended to the disabled
		// option's label.
		if (!_xx__xx__x_x_xxx_xx_x_x_._x__x_xxx___xx_x___xxxx)
		{
			text = text + DecodeLayoutString("µ", "Sú9\u000E²<@+î") + _x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(DecodeLayoutString("[VNW|$.:<3\rD>\u0016\u0013ÿÄúÏÊÌòÅß¬¢\u0083¨\u008E", "#\u000Fñø(y\u0081üô"), 0, false);
		}
		_newBrainRadio.Active = true;
		_currentBrainRadio = new __x____x___x_xxx_x____(text)
		{
			WidthRequest = 500.0
		};
		_currentBrainRadio.Sensitive = flag;
		_currentBrainRadio.Active = false;
		_currentBrainRadio.Group = _newBrainRadio.Group;
		vBox.PackStart(_newBrainRadio);
		vBox.PackStart(_currentBrainRadio);
		// The processed data depends on the target, so changing the target throws away the old
		// status and reprocesses an already chosen file.
		_newBrainRadio.Group.ActiveRadioButtonChanged += delegate
		{
			ClearOperationStatus();
			_isImportingIntoCurrentBrain = _newBrainRadio.Group.ActiveRadioButton == _currentBrainRadio;
			if (_filePath != "")
			{
				StartProcessing();
			}
		};
		HBox hBox = new HBox();
		((Box)Content).PackStart(hBox);
		VBox vBox2 = new VBox();
		vBox2.WidthRequest = base.Width / 2.0;
		vBox2.Margin = 15.0;
		hBox.PackStart(vBox2);
		VBox vBox3 = new VBox();
		vBox3.WidthRequest = base.Width / 2.0;
		vBox3.Margin = 15.0;
		vBox3.MarginLeft = 0.0;
		hBox.PackStart(vBox3);
		_importerList = new ____xx__xxxx____x____xx();
		_importerList.HeightRequest = 220.0;
		for (int i = 0; i < _importers.Count; i++)
		{
			// A row shows the importer's display name, followed by its extensions joined inside
			// delimiters when it has any.
			string data = ((_importers[i]._xx_x_x_x_xx_xx_x____x.Length != 0) ? (DecodeLayoutString("\u008C\u0085", "ÍÅ¬d\u0012\u0098½©") + string.Join(DecodeLayoutString("\u0017b", "ïk\u0012Í"), _importers[i]._xx_x_x_x_xx_xx_x____x) + DecodeLayoutString(")", "")) : "");
			string item = _importers[i].__xx_x______xx_x_xxxx__ + DecodeLayoutString("\u007F", "#\u0017\u001A\u000B¢A9ô`") + data;
			_importerList.Items.Add(item);
		}
		vBox2.PackStart(_importerList, true);
		_importerList.SelectionChanged += OnImporterSelectionChanged;
		_importerList.ButtonPressed += delegate(object sender, ButtonEventArgs args)
		{
			if (_importerList.Sensitive)
			{
				// A press counts as a double click if the toolkit reports two presses, or if it
				// comes within 0.5 s of the previous press. For example, presses at 0.0 s and 0.3
				// s trigger the chooser on the second press.
				if (args.MultiplePress == 2 || (_lastClickTime.HasValue && DateTime.Now - _lastClickTime.Value < TimeSpan.FromSeconds(0.5)))
				{
					if (_chooseFileButton.Sensitive)
					{
						OnChooseFileClicked(null, null);
					}
					args.Handled = true;
				}
				// Updated on every press while the list is enabled, including the press that
				// triggered, so a third quick press triggers again.
				_lastClickTime = DateTime.Now;
			}
		};
		_fileBox = new HBox();
		vBox3.PackStart(_fileBox);
		__xx___xxx__x___x__xx__x fileLabel = new __xx___xxx__x___x__xx__x(_x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(DecodeLayoutString("MfbvRSj\\]/%6v\u000C\t\u0018\u0006\u0018ç", "|ð\u008A\u000C7ø\u0089"), 0, false));
		_fileBox.PackStart(fileLabel);
		_fileNameEntry = new __x__x_x___x_xx_xxxx___x();
		_fileNameEntry.PlaceholderText = DecodeLayoutString("\u0008\"t=\u000B\u0005\u0015W\rààöùÕÍË", "-×\u009C¤Ì§c");
		if (WelreLio.Common.PlatformInfo.IsGtk)
		{
			_fileNameEntry.MarginTop = 5.0;
			_fileNameEntry.MarginBottom = 7.0;
		}
		_fileNameEntry.ReadOnly = true;
		_fileBox.PackStart(_fileNameEntry, true);
		_progressView = new ______xx___xxx__xx__xx.___x__xx_xx_xxxxxxxx_xxx(_accountId, _context, false, false, 8, default(_x_xx__xx_____xxx___x__x._x_x_x__x_x___xxxx_xxxx?));
		_progressView.HeightRequest = 178.0;
		_progressView.WidthRequest = 225.0;
		vBox3.PackStart(_progressView, true, false);
		HBox hBox2 = new HBox
		{
			MarginRight = 15.0,
			MarginBottom = 15.0
		};
		((Box)Content).PackStart(hBox2);
		_cancelButton = new __x__x__x___x______xxxx_(_x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(DecodeLayoutString("L`hWE_\u0016|'#7>\u000E", ""), 0, false));
		_importButton = new __x__x__x___x______xxxx_(_x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(DecodeLayoutString("", "h=v,o÷CÓÅ\u00174v"), 0, false));
		_chooseFileButton = new __x__x__x___x______xxxx_(_x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(DecodeLayoutString("\u000B$ 8,\u0011(\u001A\u001Bíçè¸ÎÁÇ×Ú´\u0081¡¹¸\u0086\u0098", ""), 0, false));
		___x____x_____x_xxxxxx_._xxxxxx__x_xxx___xx_xxxx(new Widget[] { _cancelButton, _importButton, _chooseFileButton });
		// `PackEnd` places the first packed widget at the far end, so GTK ends the row with Import
		// and other platforms end it with Cancel.
		if (WelreLio.Common.PlatformInfo.IsGtk)
		{
			hBox2.PackEnd(_importButton);
			hBox2.PackEnd(_chooseFileButton);
			hBox2.PackEnd(_cancelButton);
		}
		else
		{
			hBox2.PackEnd(_cancelButton);
			hBox2.PackEnd(_chooseFileButton);
			hBox2.PackEnd(_importButton);
		}
		_cancelButton.Clicked += OnCancelClicked;
		_importButton.Clicked += OnImportClicked;
		_chooseFileButton.Clicked += OnChooseFileClicked;
		// Hidden until processing starts; `UpdateControls` also applies this for the initial
		// state.
		_importButton.Visible = false;
		Widget helpWidget = _xx__xx__x_x_xxx_xx_x_x_.____x_____xx_x____xxxx__._x_xxx___xx_xx___x__x_x_(Ixlerio._______x_x_xx_xxx_x__x__.MultipleIds, true, out _helpView);
		_________xxxxx_xxxxx_x__.__xx_x___x__xxx_x___xxxx(_helpView.__xx_xx____x___xxx_xx);
		_helpView.__xx_xx____x___xxx_xx._xx_x___x__xx__xxx__x_xx(5, 5, 5, 5);
		_helpView.__xx_xx____x___xxx_xx._______xx___xxx_x_xxxx();
		_helpView.__xx_xx____x___xxx_xx._x_x_x_x__x_____x______ = 90;
		helpWidget.HeightRequest = 270.0;
		helpWidget.Margin = 1.0;
		_helpBox = new HBox
		{
			BackgroundColor = global::Styling.UiColors.ControlBackground
		};
		_helpBox.PackStart(helpWidget, true);
		vBox3.PackStart(_helpBox);
		_importerList.SelectRow(0);
	}
	/// <summary>
	/// `Processing` and `Processed` share a layout, as do `Stopped` and `Failed`. The latter leave
	/// only Cancel as an action. The importer list is locked in every state except `SelectingFile`.
	/// </summary>
	private void UpdateControls()
	{
		switch (_state)
		{
		case ImportState.SelectingFile:
			_importButton.Visible = false;
			_chooseFileButton.Visible = true;
			_progressView.Visible = false;
			_helpBox.Visible = true;
			_fileBox.Visible = false;
			_importerList.Sensitive = true;
			break;
		case ImportState.Processing:
			_importButton.Visible = true;
			_chooseFileButton.Visible = false;
			_progressView.Visible = true;
			_helpBox.Visible = false;
			_fileBox.Visible = true;
			_importerList.Sensitive = false;
			break;
		case ImportState.Processed:
			_importButton.Visible = true;
			_chooseFileButton.Visible = false;
			_progressView.Visible = true;
			_helpBox.Visible = false;
			_fileBox.Visible = true;
			_importerList.Sensitive = false;
			break;
		case ImportState.Stopped:
			_importButton.Visible = false;
			_chooseFileButton.Visible = false;
			_progressView.Visible = true;
			_helpBox.Visible = false;
			_fileBox.Visible = true;
			_importerList.Sensitive = false;
			break;
		case ImportState.Failed:
			_importButton.Visible = false;
			_chooseFileButton.Visible = false;
			_progressView.Visible = true;
			_helpBox.Visible = false;
			_fileBox.Visible = true;
			_importerList.Sensitive = false;
			break;
		}
	}
	/// <summary>
	/// Uses the same key-sum and XOR scheme as `DecodeString`, and is called only from
	/// `BuildLayout`.
	/// </summary>
	private static string DecodeLayoutString(string text, string key)
	{
		char c = (char)(key[0] + key[1] + key[2] + key[3]);
		char[] array = text.ToCharArray();
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = (char)(array[i] ^ (c + i * 7) % 255);
		}
		return new string(array);
	}
}
