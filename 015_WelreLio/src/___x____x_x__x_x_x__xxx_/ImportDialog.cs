using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using WelreLio.____xxxx___x_x_x___x.Logging.Interfaces;
using WelreLio._x__x__xxx___________x.Client._xx__x______xxxxxx_x__;
using WelreLio._xx__x______xxxxxx_x__.Interfaces;
using WelreLio._x__xxxx____x____x_xxx.Core._x_x___xxxxx_x___x_.Logic;
using WelreLio._x__xxxx____x____x_xxx.Core.BrainHandler.Alg.Views.Extra;
using WelreLio._x__xxxx____x____x_xxx.Core.DataIO;
using WelreLio._x__xxxx____x____x_xxx.Core.DataIO.Converters;
using WelreLio._x__xxxx____x____x_xxx.Core.VCE;
using WelreLio._x__xxxx____x____x_xxx.Core.VCE._x_x__xx____xx_________x;
using WelreLio._x__xxxx____x____x_xxx.Core.VCE.Layout.Structs;
using WelreLio._x__xxxx____x____x_xxx.Core.VCE.Model.Items;
using WelreLio._x__xxxx____x____x_xxx.Core.VCE.Model.MenuCommands._x____x_xx___x_x_xx___x;
using WelreLio._x__xxxx____x____x_xxx.Core.VCE.Model.Select;
using WelreLio._x__xxxx____x____x_xxx.Core.VCE.Model.VMFrying;
using WelreLio._x__xxxx____x____x_xxx.Views;
using WelreLio._x__xxxx____x____x_xxx.Views.Control.Extended.ExtendedTextbox___xx_xxx____x__;
using WelreLio._x__xxxx____x____x_xxx.Views.Control.Simple;
using WelreLio._x__xxxx____x____x_xxx.Views.Control.Simple.Tabs;
using WelreLio._x__xxxx____x____x_xxx.Views.Control.WizardForms.Control.____x_x_x_x___xx___x____x;
using WelreLio.____x_xxx_x__x_x_____xxx._xx_xx_xxx_x___x_x.Log;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_._______xx_xxxxxx.TMTransaction._xx__xx_xxx___xxxx_____.Tasks.Azure.Entities;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_._xxx_xxxx_xxxxx__xxxxxxx._xx__xxxx____xx_xx__xx_x.Entities;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_._xxx_xxxx_xxxxx__xxxxxxx._xx__xxxx____xx_xx__xx_x.PackProcessor;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.___x_xxx_x_x_xxx__x___x.Helpers;

namespace WelreLio.___x____x_x__x_x_x__xxx_
{
#pragma warning disable 67
public class ImportDialog : __xxxxxx__xxxxx___x_x_xx
{
	
	private WelreLio._xxxx__x__xxx_xx_xx_x_x_._xxx_x_x_xxx_x__x___x.___xxx_x_x___x_xx__._x___xx__xxxx_x___x_x_ _analysis;

	private readonly List<WelreLio._xxxx__x__xxx_xx_xx_x_x_._xxx_x_x_xxx_x__x___x.___xxx_x_x___x_xx__._x_x____x_____x______x_> _importers;

	private WelreLio._xxxx__x__xxx_xx_xx_x_x_._xxx_x_x_xxx_x__x___x.___xxx_x_x___x_xx__._x_x____x_____x______x_ _selectedImporter;

	private bool _importIntoCurrentBrain;

	private WelreLio._xxxx__x__xxx_xx_xx_x_x_._x__x_xx___xx_xxx_xx__xx _progressNotification;

	private WelreLio._xx_xx_x__xx______x____x._____xxx_xx_xx__xx__x_x_ _importService;

	private string _formatDescriptions;

	private WelreLio._xx_xx_x__xx______x____x.__x_xx____x_xxx__xx_x_xx _brainContext;

	private CancellationTokenSource _analysisCancellation;

	private CancellationTokenSource _importCancellation;

	private ImportDialog.DialogState _state;

	private Guid _sessionId;

	private readonly Guid _accountId;

	private readonly string _accountPath;

	private Guid _targetBrainId;

	#region controls.

	private Xwt.TextEntry _fileNameEntry;

	private Xwt.ListBox _formatList;

	private Xwt.Button _browseButton;

	private Xwt.Button _importButton;

	private Xwt.Button _cancelButton;

	private Ixlerio.IIxlerioWrapperView _descriptionView;

	private Xwt.HBox _descriptionBox;

    private Xwt.RadioButton _newBrainRadio;

	private Xwt.RadioButton _currentBrainRadio;

	private WelreLio.___x____x_x__x_x_x__xxx_._xx___x_xx_x_x__x___x_xx._xx_____xxxx_x_____xxxxx _progressView;

	private Xwt.HBox _fileBox;

	private DateTime? _lastClickTime;

	#endregion

	private string _sourcePath = "";



	public ImportDialog(WelreLio._xx_xx_x__xx______x____x.__x_xx____x_xxx__xx_x_xx brainContext)
	{
		_brainContext = brainContext;

	    _importers = new List<WelreLio._xxxx__x__xxx_xx_xx_x_x_._xxx_x_x_xxx_x__x___x.___xxx_x_x___x_xx__._x_x____x_____x______x_>
	                             {
	                                new WelreLio._xxxx__x__xxx_xx_xx_x_x_._xxx_x_x_xxx_x__x___x.___xxx_x_x___x_xx__._xxx__x___x_x_x_x__xxx__(),
	                                new WelreLio._xxxx__x__xxx_xx_xx_x_x_._xxx_x_x_xxx_x__x___x.___xxx_x_x___x_xx__.___x___x_xxx_xx_x___xxx_(_brainContext),
	                                new WelreLio._xxxx__x__xxx_xx_xx_x_x_._xxx_x_x_xxx_x__x___x.___xxx_x_x___x_xx__._x__xxxx___x_xx_xxxxx_x_(),
	                                new WelreLio._xxxx__x__xxx_xx_xx_x_x_._xxx_x_x_xxx_x__x___x.___xxx_x_x___x_xx__.__x_x_xx_xxxx_____x_(),
	                                new WelreLio._xxxx__x__xxx_xx_xx_x_x_._xxx_x_x_xxx_x__x___x.___xxx_x_x___x_xx__.__xx____xx_xx_x_xxx__x(),
	                                new WelreLio._xxxx__x__xxx_xx_xx_x_x_._xxx_x_x_xxx_x__x___x.___xxx_x_x___x_xx__._x_xxx_xx____x_x_xx_xx(),
	                                new WelreLio._xxxx__x__xxx_xx_xx_x_x_._xxx_x_x_xxx_x__x___x.___xxx_x_x___x_xx__._x_xx____x__xxxxxxxxx(),
	                             };

		_accountId = _xxxxx_____x_xxxx___x._x____xx___x______x_____;
		_accountPath = _xxxxx_____x_xxxx___x._xx_xx___xx__xxx__xxx_x._xx___x__x__xx_xxx__xx_x(_accountId);

		_importIntoCurrentBrain = false;

		_importService = _xxxxx_____x_xxxx___x.Services.__xxxxx_x_xx_x_x_x___<WelreLio._xx_xx_x__xx______x____x._____xxx_xx_xx__xx__x_x_>();

		_analysisCancellation = new CancellationTokenSource();

		_importCancellation = new CancellationTokenSource();

		{
			using (var stream = Assembly.GetAssembly(typeof(ImportDialog)).GetManifestResourceStream(Decode("ùÜÞ\u0080»±¾°Ë¨\u0096\u0089i}\u007Fg0lACU3<\u000731\u0014?\u0017\u0001ôØëû±öù\u009FÌÇ²", "µÚó)\u0018Ã")))
			{
				using (var reader = new StreamReader(stream))
				{
					_formatDescriptions = reader.ReadToEnd();
				}
			}

			_state = ImportDialog.DialogState.Selecting;

			BuildLayout();

			UpdateControls();
		}
	}



	public void _xxxxx_xx_____x__x_x_(string path)
	{
		_sourcePath = path;

		_fileNameEntry.Text = Path.GetFileName(_sourcePath);

		_selectedImporter = new WelreLio._xxxx__x__xxx_xx_xx_x_x_._xxx_x_x_xxx_x__x___x.___xxx_x_x___x_xx__._xxx__x___x_x_x_x__xxx__();

		StartAnalysis();
	}



	private void OnFormatSelectionChanged(object sender, EventArgs e)
	{
		_browseButton.Sensitive = _formatList.SelectedRow != -1;


	    if (_formatList.SelectedRow == -1)
			return;

		var start = _formatDescriptions.IndexOf(Decode("ax", "") + _importers[_formatList.SelectedRow]._xx_xx__x_xx____xx_x__x + Decode("pK", "\u000B¥5t"), StringComparison.Ordinal);

		if (start != -1)
		{
			var description = _formatDescriptions.Substring(start);

			if (description.IndexOf(Decode("£¨¡\u008E", "\u009C(\r¼s_!\u0088"), StringComparison.Ordinal) != -1)
			{
				description = description.Substring(0, description.IndexOf(Decode("×?4=", ""), StringComparison.Ordinal));
			}

			description = description.TrimEnd('\n');

			_descriptionView._xxx_x__x____xxxx_xx_xx_.__x___garvabex_x._xx_x_xx_xx_xx_x_x_xxx_(_descriptionView._xxx_x__x____xxxx_xx_xx_.__x___garvabex_x._x___x___x____x_x__x_x, description);
		}

		if (_importers[_formatList.SelectedRow] is WelreLio._xxxx__x__xxx_xx_xx_x_x_._xxx_x_x_xxx_x__x___x.___xxx_x_x___x_xx__._x__xxxx___x_xx_xxxxx_x_)
		{
			_browseButton.Label = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decode("iJ^ZN7\u000E893\t\nZ(çåõôêãÃßÞ¤º", ""), 0, false);
		}
		else
		{
			_browseButton.Label = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decode("½\u0096secl[OLXT%g\u000322\0\u000F\u0007<èäê", "Ðüz¬Z\u007F"), 0, false);
		}
	}



	private void OnImportClicked(object sender, EventArgs e)
	{
		if (_importIntoCurrentBrain)
		{
			var cancelText = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decode("ÁÿåìðÈ\u0083÷Ú¬ªµ»", "æØ'\u009Cò÷\u00946Kü#"), 0, false);

			string answer;

			if (WelreLio._xxxx__x__xxx_xx_xx_x_x_._____x_xxxx__xxxxx__x__x.___xxxx__xxx_xx_xxxxx_x)
			{
				answer = _xxxxx_____x_xxxx___x.__x___xx___x_xx___x_x__.__xxxx__x_xx__xx__(
					WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decode("0í÷áçèçÃÐÔÐ¡ã\u0080²\u0096\u0085\u0095", "\u008CåÉ=ZBÍ~Üß=\u0086"), 0, false),
					WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decode("", "\u008C\\\u0091Að§ë¸"), Path.GetFileName(_sourcePath), _brainContext._x_x___xx__x__x__xxx__x.__xx_xxx_xx_x__x___xxx_x),
					WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decode("\u008B¤\u00A0¸¬\u0091¨\u009A\u009Bnfw9WH\\\\H5\n:\")\u000B\u0005", ""), 0, false),
					cancelText);
			}
			else
			{
				answer = _xxxxx_____x_xxxx___x.__x___xx___x_xx___x_x__.__xxxx__x_xx__xx__(
					WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decode("'\u0018\u000CìøåÜöÇÁÛÜì\u009D¹£²\u0080", "Ç^\u008F¸±"), 0, false),
					WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decode("", "rÅ\u000Cü\u001Elü\u001BË"), Path.GetFileName(_sourcePath), _brainContext._x_x___xx__x__x__xxx__x.__xx_xxx_xx_x__x___xxx_x),
					cancelText,
					WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decode("", "\u0088\u0088Ðçôgø"), 0, false));
			}

			if (answer == null || answer == cancelText)
			{
				return;
			}
		}

		_importButton.Sensitive = false;

		_newBrainRadio.Sensitive = false;

		_currentBrainRadio.Sensitive = false;

		ReportProgress(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decode("2ïùÿåêáÅÒÖ®¯á\u0085©\u0085\u0099\u0086\u0090ooF{mKYF", "ík+ö½)¼¶"), 0, false), 0);

		if (_importIntoCurrentBrain && _selectedImporter is WelreLio._xxxx__x__xxx_xx_xx_x_x_._xxx_x_x_xxx_x__x___x.___xxx_x_x___x_xx__.___x___x_xxx_xx_x___xxx_)
		{
			ImportIntoCurrentBrain();
		}
		else
		{
			RunImport();
		}
	}



	private void ImportIntoCurrentBrain()
	{
		___x_xxx_x__x_x_____xxx.__x__x_x___xxxx__x_xx__.EnableExceptionLogging(Task.Run(delegate
		{
			var snapshot = _brainContext.__x_xx_xx_xx_xx_x_xx_x(_sessionId, Guid.NewGuid());

			var mergeResult = _brainContext._x___x_xxxxxxxxx_x_xx_x_(((WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xxx__xx_xxxxxxxxx_____)_brainContext.__xxxx___xx_xxx____x__x).Id, snapshot, true, false);

			WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.LogicResponse<WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.LogicGenericResponse<WelreLio._xxxx__x__xxx_xx_xx_x_x_.__x__x_xx_x___xx_______x>> mergeStatus = mergeResult;

			if (mergeStatus.HasAnyErrors())
			{
				ReportProgress(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decode("º\u0097rfbc0uM@N$\u0007?3/\u0005\u001F\u001B\u0016îÁïüðÆÎ", ""), 0, false), 0);

				return;
			}

			Xwt.Application.ExecuteOnApplicationThread(delegate
			{
				if (mergeResult.Item._xxx_xx_xxxx__x_x___x_xx)
				{
					var dialog = new _xx_xxx__xxx_xx_x_x_xx__(mergeResult.Item);

					dialog.______x____x_xx___xxx_x(__x_xx_x_____xx_x_xxxx_x._____xxx__xx_xxxxxxx_xxx);

					if (dialog.____xxxxx__x_x____x____ != null)
					{
						WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.LogicResponse<WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.LogicBasicResponse> applyStatus = _brainContext.__xx_xxx__xxxxxxxxxxxx__(mergeResult.Item._xx__xx____xxx_xx_xx___, dialog.____xxxxx__x_x____x____, true);

						if (applyStatus.HasAnyErrors())
						{
							ReportProgress(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decode("", "¿F<\"óg"), 0, false), 0);
						}
						else
						{
							ReportProgress(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decode("", "uå§\u00ADW"), 0, false), 0);
						}
					}
				}
				else
				{
					ReportProgress(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decode("", "U\u000B#.\tÉ\u001B|\u0003û|\u0087Þ"), 0, false), 0);
				}

				Close();
			}, true);
		}, _importCancellation.Token));
	}



    private static string Decode(string value, string seed){char key = (char)(seed[0] + seed[1] + seed[2] + seed[3]);char[] chars = value.ToCharArray();for (int i = 0; i < chars.Length; i++)chars[i] = (char)(chars[i] ^ (key + i * 7) % 255);return new string(chars);}

	private void RunImport()
	{
		___x_xxx_x__x_x_____xxx.__x__x_x___xxxx__x_xx__.EnableExceptionLogging(Task.Run(delegate
		{
			WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_x______x_x__xx_xxx__? targetBrain = null;

			if (_importIntoCurrentBrain)
			{
				targetBrain = __x_xx_x_____xx_x_xxxx_x._xx__xx__x__xx__xx_xx__x._x_x___xx__x__x__xxx__x._xx_______xx_x____xx_xxx;
			}

			var importResult = _importService.__xx_xx_xx___x_xxx_xx_xx(_sessionId,
				_analysis._x__xx__x_xx______x__x_,
				_accountId,
				_accountPath,
				targetBrain,
				_analysis._xx__x__xxx_x__xx_xxx_xx,
				_selectedImporter.__xxx__xx____x_xxxx_xx__,
				_analysis._x_x_____xx_x_____x_xx_,
				_importCancellation.Token,
				ReportProgress);

			WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.LogicResponse<WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.LogicGenericResponse<List<WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__x_x_x_xx___x__xxx_xx>>> importStatus = importResult;

			if (importStatus.HasAnyErrors())
			{
				ReportProgress(importStatus.Errors.FirstOrDefault() ?? "", 0);

				return;
			}

			ReportProgress(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decode("5îúþêë\u0088îÛÖ²¥µ£»", "\u009CÓ¥f-"), 0, false), 0);

			if (importResult.Item.Count > 0)
			{
				WriteFailureReport(importResult.Item, _sourcePath);
			}

			Xwt.Application.Invoke(delegate
			{
				var brainId = _analysis._x__xx__x_xx______x__x_;

				var accountId = _accountId;

				var failedItems = importResult.Item;

				Close();

				if (failedItems.Count > 0)
				{
					_xxxxx_____x_xxxx___x.__x___xx___x_xx___x_x__.__xxx__x__x___xxxx_x_x_(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decode("", ""), 0, false),
						WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decode("qR6\"&/&\0\u0011\u001B\u0011â¢ÖèÓÇÝÅù¡¿·º\u0094\u0082\u008A±\u0089vb|~iJ^ZN7", "$Ï\"\"\u0096e¬"), 1, failedItems.Count.ToString(Decode("~\u0007", ""))));
				}

				if (!_importIntoCurrentBrain)
				{
					var openText = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decode("ÐìÔÓÁÛ\u0092\u008Cº´¶", "¿Ä\u001EïFmòÓ\u009B"), 0, false);
					var laterText = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decode("ÒâêÑÃÝ\u0094\u0082©¡µ¸\u0088", "s\u0088Ü·LgA½;\u008D"), 0, false);

					if (_xxxxx_____x_xxxx___x.__x___xx___x_xx___x_x__.__xxxx__x_xx__xx__(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decode("", "k¦ÃõÈï"), 0, false),
					    WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decode("\u008E£¥³\u0091\u009Eµ\u0091akar2gEhWJ\u0011,:/6\u0006?\u0007\u001BëÎáûÈÆ", "D:¦¢PWD\u0085\u009EÏ"), 0, false),
					    openText,
					    laterText) == openText)
					{
						var brain = _xxxxx_____x_xxxx___x._xx_xx___xx__xxx__xxx_x.___xxxx_xxxx______x_xxxx(accountId, true, true, false).Find(candidate => candidate.___xxx_xx_______xx___x__ == brainId);

						if (brain != null)
						{
							if (__x_xx_x_____xx_x_xxxx_x._____xxx__xx_xxxxxxx_xxx != null)
							{
								if (__x_xx_x_____xx_x_xxxx_x.__x_x_xx_xx_xxx_xx___xxx != null)
								{
									__x_xx_x_____xx_x_xxxx_x._____xxx__xx_xxxxxxx_xxx._x__x__xx___xx_xxxx__x_(brain);

									return;
								}

								__x_xx_x_____xx_x_xxxx_x._____xxx__xx_xxxxxxx_xxx._xxx____xx_x_xx_x_xx___x(brain, null, accountId, true);

								return;
							}

							__x_xx_x_____xx_x_xxxx_x._x_xxxx___xxxxx_xx_xx__x(brain);

							return;
						}
					}
				}
			}, true);
		}, _importCancellation.Token));
	}



	private void WriteFailureReport(List<WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__x_x_x_xx___x__xxx_xx> failedItems,string sourcePath)
	{
		var report = new StringBuilder();

		// Session Information //.
		var platform = WelreLio._xxxx__x__xxx_xx_xx_x_x_._____x_xxxx__xxxxx__x__x._xx_x_xx____x_______xx ? Decode("ÞùùúÊÛÀ", "") : Decode("\u00AD¦\u00AD\u009A\u008F", "D£úÝu");

		report.Append(Decode("FqEe\\TU-j", "") + Assembly.GetEntryAssembly().GetName().Version?.ToString() + Decode("5", "ö0(Å\u000B") + platform + Decode("@JN", "ìZcµî1EÂYµpñ") + _x_x_x__xxx__x___x_x_._xx__x_xx__x_____xx_x_x + System.Environment.NewLine);

		report.Append(DateTime.UtcNow.ToString(Decode("", ",¢Lä\u0080÷þÌ")) + System.Environment.NewLine);

		report.Append(Decode("4\n\réÿç»ÆÜÂÞÐ¢ìº·\u0091\u0087\u009D\u0082Ýc~|w\u0001", "m\u0084B=YZ\u0093") + sourcePath + System.Environment.NewLine);

		report.Append(Decode("\\gs=BD^U/0';;C\u0005\u0013\u0012\u001Aåùç»ÁÆÅÛÚå¢¼®Á\u008A\u008AÖ\u0094k\u007FvhUMK\u0016Y19;7\u0007G\u001A\u001D\u0019£ãüèðÔÙ\u0094Ë°¦³²\u00AD\u0096ÂÓ®j`c7sDU\u0013X$h+#8D\u001F\u001DYá§þçóÁÆÔÕ\u009F¯£ô¯\u008A\u008CÐ\u0084\u0091s\u007Fw~\u0002MQC_k", "´|àõ)") + System.Environment.NewLine);


		// Resources //.
		foreach (var item in failedItems)
		{
			string itemName = null;

			if (item is WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx)
			{
				itemName = ((WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx)item).Name;
			}
			else if (item is WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__x_xxxx__x_xx_x_xx___x)
			{
				itemName = ((WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__x_xxxx__x_xx_x_xx___x)item).Name;
			}

			var typeName = item.GetType().Name;

			var itemId = ((WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xxx__xx_xxxxxxxxx_____)item).Id.ToString();

			string line;

			if (string.IsNullOrEmpty(itemName))
			{
				line = itemId + Decode("ðÃ", "ë\u009FWùîÆ-Tø-") + typeName;
			}
			else
			{
				line = itemId + Decode("òÅ", "AîHfÖ¤éf") + typeName + Decode("qDI", "\u008Bj&AD¬»-é") + itemName + Decode("ê", "\u0006p\u00A0±\u0092");
			}

			report.Append(line + System.Environment.NewLine);
		}


		// Save report //.
		var reportFolder = _xxxxx_____x_xxxx___x._xx_xx__xxx___xxx_x_x__x.___xxx____x_x_x__xxx_x_();

		Directory.CreateDirectory(reportFolder);

		File.WriteAllText(Path.Combine(reportFolder, string.Format(Decode("|Q3%#,\u001A\u0014\u001F\u001B\tñÖë§¤ÜÕÊÃì\u0085\u0082û¹\u0080´º±,eb;nWV\u001CU/ ", "4N\u0002°ñÕ%L"), DateTime.UtcNow)),
			report.ToString());
	}



	private void OnBrowseClicked(object sender, EventArgs e)
	{
		_selectedImporter = _importers[_formatList.SelectedRow];

		var patterns = new List<string>();

		foreach (var extension in _selectedImporter._x___xxx_x_x______xxx_xx)
		{
			var pattern = WelreLio._xxxx__x__xxx_xx_xx_x_x_._____x_xxxx__xxxxx__x__x.___xxxx__xxx_xx_xxxxx_x ? extension : Decode("ÛÖ", "") + extension;

			patterns.Add(pattern);
		}


		_sourcePath = "";


		if (_selectedImporter is WelreLio._xxxx__x__xxx_xx_xx_x_x_._xxx_x_x_xxx_x__x___x.___xxx_x_x___x_xx__._x__xxxx___x_xx_xxxxx_x_)
		{
			var folderDialog = new Xwt.SelectFolderDialog(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decode("ÄùëÍÛÄó×¤\u00A0¼½Ï»\u008A\u009A\u0098fxUuMLJDy-*>6\u00073\u0007\u0001\u0010æ", "0;%ü<É£"), 0, false))
			{
				Multiselect = false
			};

			if (!folderDialog.Run(__x_xx_x_____xx_x_xxxx_x._____xxx__xx_xxxxxxx_xxx))
			{
				return;
			}

			_sourcePath = folderDialog.Folder;
		}
		else
		{
			var fileDialog = new Xwt.OpenFileDialog(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decode("`]GQ78\u00173\0\u0004\0\u0011S×îþüÃÓèÜÐ¦\u008E¸¹³\u0089\u008A\u00A0\u0092wft", "¿õ~ô\u0001\u0098\"§"), 0, false));

			fileDialog.Filters.Add(new Xwt.FileDialogFilter(Decode("6\tãàþä", ""), patterns.ToArray()));

			fileDialog.ActiveFilter = fileDialog.Filters[0]; 

			fileDialog.Multiselect = false;

			if (!fileDialog.Run(__x_xx_x_____xx_x_xxxx_x._____xxx__xx_xxxxxxx_xxx))
			{
				return;
			}

			_sourcePath = fileDialog.FileName;
		}


		_fileNameEntry.Text = Path.GetFileName(_sourcePath);

		StartAnalysis();
	}



	private void StartAnalysis()
	{
		_state = ImportDialog.DialogState.Analyzing;

		UpdateControls();

		_importButton.Sensitive = false;

		EndSession();

		___x_xxx_x__x_x_____xxx.__x__x_x___xxxx__x_xx__.EnableExceptionLogging(Task.Run(delegate
		{
			try
			{
				Guid currentBrainId;

				if (_importIntoCurrentBrain)
				{
					_targetBrainId = __x_xx_x_____xx_x_xxxx_x._xx__xx__x__xx__xx_xx__x._x_x___xx__x__x__xxx__x.___xxx_xx_______xx___x__;

					currentBrainId = ((WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xxx__xx_xxxxxxxxx_____)__x_xx_x_____xx_x_xxxx_x._xx__xx__x__xx__xx_xx__x.__xxxx___xx_xxx____x__x).Id;
				}
				else
				{
					_targetBrainId = Guid.Empty;

					currentBrainId = Guid.Empty;
				}

				_sessionId = Guid.NewGuid();

				// Session //.
				_progressNotification = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x__x_xx___xx_xxx_xx__xx._xx_xxxxx_____x__x_xx_xx("",
					WelreLio._xxxx__x__xxx_xx_xx_x_x_._x__x_xx___xx_xxx_xx__xx._x_xx_xxxxx_x_x__x_____x.ID,
					WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_x___xxxx__xx____xx_x_.Default);

				_progressNotification._x_xxxx_x___x_xx_xxxx___ = _sessionId;

				_analysis = _xxxxx_____x_xxxx___x.Services.
					__xxxxx_x_xx_x_x_x___<WelreLio._xxxx__x__xxx_xx_xx_x_x_._xxx_x_x_xxx_x__x___x.___xxx_x_x___x_xx__._xx______xxx_x_xxx__x_x_>().
					_x__x__x_x_x__x____x_xxx(_selectedImporter,
						 _sourcePath,
						 _sessionId,
						 _accountId,
						 _importIntoCurrentBrain,
						 _targetBrainId,
						 currentBrainId,
						 _analysisCancellation.Token,
						 delegate(string message) 
						 {
							 ReportProgress(message, -1);
						 }
					);

				ReportProgress(_analysis.___xx___x__xx__x_x______, -1);
			}
			catch (Exception exception)
			{
				Logger._____xx___xx_x_x_xx_x_x_(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x.
				                             _____x__xxx_xx_xxxx_xx__(Decode("Ey{]\\VY5-+v;\u0005\u0002\u001E\u000Còâ®ñéÑÃßß\u009F¯\u00A0¤´\u0090\u009DÐ\u0094\u0091h{qiQ@_Y\u0004e", "") +
				                              string.Format("{0}", exception)),
				    383);

				ReportProgress(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decode("ÃüèðÔÙ\u009Aî¬¬¨§»\u0086\u0098\u0096\u009EDhy{kWI", "\u0097(\u000B¿ò"), 0, false) + Environment.NewLine + exception.Message, -1);
			}


			_state = _analysis?._x__x_xxxxx__x_x__xxxx ?? false ? ImportDialog.DialogState.Analyzed : ImportDialog.DialogState.AnalysisFailed;


			Xwt.Application.Invoke(delegate
			{
				_importButton.Sensitive = true;

				UpdateControls();
			}, true);
		}, _analysisCancellation.Token));
	}



	protected override void OnClosed()
	{
		_analysisCancellation.Cancel();

		_importCancellation.Cancel();

		EndSession();

		_descriptionView._xxx_x_x__x___x__xxx__x();

		base.OnClosed();
	}



	private void OnCancelClicked(object sender, EventArgs e)
	{
		Close();
	}



	private void EndSession()
	{
		_sessionId = Guid.Empty;

		if (_progressNotification != null)
		{
			_progressNotification.____x_x__x_x_xx_x_xxx_x = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x__x_xx___xx_xxx_xx__xx._x_xx_xxxxx_x_x__x_____x.Resume;

			_xxxxx_____x_xxxx___x.__x___xx___x_xx___x_x__._xxx______xxx_____xxxxx_(_progressNotification);

			_progressNotification = null;
		}
	}



	private void ReportProgress(string message, int progress)
	{
		if (_progressNotification == null)
			return;

		_progressNotification._x_x_x_xxxxx_xxxx__xx__x = message;

		_progressNotification.___xx___x__xxx_x___xx_x = progress;

		_xxxxx_____x_xxxx___x.__x___xx___x_xx___x_x__._xxx______xxx_____xxxxx_(_progressNotification);
	}



	private void BuildLayout()
	{
		Title = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeText("»\u0094qg}bYMJ^V'i\u001A<(\u000F\u000F", "¡\u0090oQò\u0099Ð¡è@"), 0, false);

		Width = 550;

		Padding = 0;


		#region Local.

		var root = new Xwt.VBox();

		Content = root;

		var optionsBox = new Xwt.VBox()
		{
			Margin = 15, MarginBottom = 0
		};

		root.PackStart(optionsBox);

		_newBrainRadio = new ___x__x__x____xx_x___x_x(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeText("", ""), 0, false));

		var currentBrainLabel = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeText("r/9?%*!\u0005\u0012\u0016îï¡×ùÀÿÝû²¦§»\u0092\u008C¨\u0083\u0099ii", "Æ\u00986¥\u0013Î`Ï:<Â"), 0, false);

		var canImportIntoCurrentBrain = _brainContext != null &&
						 _brainContext._x_x___xx__x__x__xxx__x != null &&
						 _brainContext.__xxxx___xx_xxx____x__x != null &&
						 _xxxxx_____x_xxxx___x._x_x____xx_x_xx_xxxxx_x_;

		if (canImportIntoCurrentBrain)
		{
			currentBrainLabel = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeText("He\u007FyoPo[X,(){\u001D\u0007\u000E%\u0017=ôìýõ", "$Ã\u0017\u0002¨ó´÷1°û\u000B"),
				_brainContext._x_x___xx__x__x__xxx__x.__xx_xxx_xx_x__x___xxx_x,
				_brainContext.__xxxx___xx_xxx____x__x.Name);
		}

		if (!_xxxxx_____x_xxxx___x._x_x____xx_x_xx_xxxxx_x_)
		{
			currentBrainLabel = currentBrainLabel + DecodeText("\u0090", "") + WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeText("ü³\u00ADª\u0093¹\u008D\u009F\u009B\u0096o&@xq]b\\m(\"\u000C'=\n\u0004!\n\u0010", "¸gÅÔêßþ\u0098"), 0, false);
		}

		_newBrainRadio.Active = true;

		_currentBrainRadio = new ___x__x__x____xx_x___x_x(currentBrainLabel){ WidthRequest = 500 };

		_currentBrainRadio.Sensitive = canImportIntoCurrentBrain;

		_currentBrainRadio.Active = false;

		_currentBrainRadio.Group = _newBrainRadio.Group;

		optionsBox.PackStart(_newBrainRadio);

		optionsBox.PackStart(_currentBrainRadio);

		_newBrainRadio.Group.ActiveRadioButtonChanged += (sender, e) =>
		{
			EndSession();

			_importIntoCurrentBrain = _newBrainRadio.Group.ActiveRadioButton == _currentBrainRadio;

			if (_sourcePath != "")
			{
				StartAnalysis();
			}
		};


		var columns = new Xwt.HBox();

		root.PackStart(columns);

		var leftColumn = new Xwt.VBox();

		leftColumn.WidthRequest = Width / 2;

		leftColumn.Margin = 15;

		columns.PackStart(leftColumn);

		var rightColumn = new Xwt.VBox();

		rightColumn.WidthRequest = Width / 2;

		rightColumn.Margin = 15;

		rightColumn.MarginLeft = 0;

		columns.PackStart(rightColumn);

		_formatList = new _xx__x__x__x___x_xx__x_x()
		{
			HeightRequest = 220
		};

		for (int i = 0; i < _importers.Count; i++)
		{
			var extensions = _importers[i]._x___xxx_x_x______xxx_xx.Length != 0 ? "" + DecodeText("\u008E\u0083", "y\u000Bî3\u0085´3*\u000F") + string.Join(DecodeText("õÀ", ""), _importers[i]._x___xxx_x_x______xxx_xx) + DecodeText("p", "r\u0084¶«¿\u0094") : "";

			var itemText = _importers[i]._xx_xx__x_xx____xx_x__x + DecodeText("Ã", "õZ.e\u000C0¨9") + extensions;

			_formatList.Items.Add(itemText);
		}

		leftColumn.PackStart(_formatList, true);

		_formatList.SelectionChanged += OnFormatSelectionChanged;


		_formatList.ButtonPressed += (sender, e) =>
		{
			if (!_formatList.Sensitive) return;

			if (e.MultiplePress == 2 || _lastClickTime.HasValue && DateTime.Now - _lastClickTime.Value < TimeSpan.FromSeconds(0.5))
			{
				if (_browseButton.Sensitive)
				{
					OnBrowseClicked(null, null);
				}

				e.Handled = true;
			}

			_lastClickTime = DateTime.Now;
		};

		


		// Select.
		_fileBox = new Xwt.HBox();

		rightColumn.PackStart(_fileBox);


		var fileLabel = new _x_x__xxxx_x_xx_xx_x____(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeText("ÎãåóÑÞõÑÞª¢³õ±\u0086\u0085\u0085\u009Dc", "î$J*\u009D/áB"), 0, false));

		_fileBox.PackStart(fileLabel);


		_fileNameEntry = new _x_x_xxx_x_x_xx___x_x__();

		_fileNameEntry.PlaceholderText = DecodeText("", "È×m\u009D=");
		if (WelreLio._xxxx__x__xxx_xx_xx_x_x_._____x_xxxx__xxxxx__x__x.___xxxx__xxx_xx_xxxxx_x)
		{
			_fileNameEntry.MarginTop = 5;
			_fileNameEntry.MarginBottom = 7;
		}
		_fileNameEntry.ReadOnly = true;

		_fileBox.PackStart(_fileNameEntry, true);

		_progressView = new WelreLio.___x____x_x__x_x_x__xxx_._xx___x_xx_x_x__x___x_xx._xx_____xxxx_x_____xxxxx(
			_accountId, _brainContext,
			false,
			false,
			8,
			null)
		{
			HeightRequest = 178,
			WidthRequest = 225
		};

		rightColumn.PackStart(_progressView, true, false);


		var buttonBox = new Xwt.HBox()
		{
			MarginRight = 15,
			MarginBottom = 15
		};

		root.PackStart(buttonBox);

		// Buttons.
		_cancelButton = new _x_x__xx_xxx_xx__x___x_(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeText("ÏáïÖÆÞ\u0099ý¤¢°¿\u008D", "%\u00A0åáIßMÀ"), 0, false));


		_importButton = new _x_x__xx_xxx_xx__x___x_(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeText("]vRFBCz,-?5\u0006F&\u001B\rëùæÛÕÓÚÚÒ", "\u0013\r\u0097\\þvÞ"), 0, false));


		_browseButton = new _x_x__xx_xxx_xx__x___x_(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeText("", ""), 0, false));


		__xxxxxx__xxxxx___x_x_xx.___x___xxxxxx____xxx___(_cancelButton, _importButton,
																	_browseButton);


		if (WelreLio._xxxx__x__xxx_xx_xx_x_x_._____x_xxxx__xxxxx__x__x.___xxxx__xxx_xx_xxxxx_x)
		{
			buttonBox.PackEnd(_importButton);

			buttonBox.PackEnd(_browseButton);

			buttonBox.PackEnd(_cancelButton);
		}
		else
		{
			buttonBox.PackEnd(_cancelButton);

			buttonBox.PackEnd(_browseButton);

			buttonBox.PackEnd(_importButton);
		}

		_cancelButton.Clicked += OnCancelClicked;

		_importButton.Clicked += OnImportClicked;


		_browseButton.Clicked += OnBrowseClicked;

		_importButton.Visible = false;



		var header = _xxxxx_____x_xxxx___x.Platform._xx_x_xxxx______x_x___x(Ixlerio._x_xxxx_xxx_xx_______x.__return, true, out _descriptionView);

		_x_xx_x_____x_xx_x__xxx_._x_x_xx____x_x________xx(_descriptionView._xxx_x__x____xxxx_xx_xx_);

		_descriptionView._xxx_x__x____xxxx_xx_xx_.__x__x_xx_xxxxxxx______x(5, 5, 5, 5);
		_descriptionView._xxx_x__x____xxxx_xx_xx_._xx___xxxxxx__xx_xxx_xxx();
		_descriptionView._xxx_x__x____xxxx_xx_xx_._x_xxx__xx__xxxx____x_x = 90;

		header.HeightRequest = 270;

		header.Margin = 1;


		_descriptionBox = new Xwt.HBox()
		{
			BackgroundColor = _x__xx__xx__xxxx_xx__x_.____xxx_x__x_xxxxxx__xx_
		};

		_descriptionBox.PackStart(header, true);

		rightColumn.PackStart(_descriptionBox);

		#endregion Local.

		_formatList.SelectRow(0);
	}

	enum DialogState { Selecting, Analyzing, Analyzed, Importing, AnalysisFailed, }

	private void UpdateControls()
    { 
	    switch (_state)
	    {
		    case ImportDialog.DialogState.Selecting:
              {
					_importButton.Visible = false;

					_browseButton.Visible = true;

					_progressView.Visible = false;

					_descriptionBox.Visible = true;

					_fileBox.Visible = false;

					_formatList.Sensitive = true;

					return;
              }
		    case ImportDialog.DialogState.Analyzing:
              {
					_importButton.Visible = true;

					_browseButton.Visible = false;

					_progressView.Visible = true;

					_descriptionBox.Visible = false;

					_fileBox.Visible = true;

					_formatList.Sensitive = false;

					return;
              }
                case ImportDialog.DialogState.Analyzed:
                {
					_importButton.Visible = true;

					_browseButton.Visible = false;

					_progressView.Visible = true;

					_descriptionBox.Visible = false;

					_fileBox.Visible = true;

					_formatList.Sensitive = false;

					return;
                }
                case ImportDialog.DialogState.Importing:
				{
					_importButton.Visible = false;

					_browseButton.Visible = false;

					_progressView.Visible = true;

					_descriptionBox.Visible = false;

					_fileBox.Visible = true;

					_formatList.Sensitive = false;

					return;
                }
                case ImportDialog.DialogState.AnalysisFailed:
				{
					_importButton.Visible = false;

					_browseButton.Visible = false;

					_progressView.Visible = true;

					_descriptionBox.Visible = false;

					_fileBox.Visible = true;

					_formatList.Sensitive = false;

					return;
                }
            }
    }

	private static string DecodeText(string value, string seed){char key = (char)(seed[0] + seed[1] + seed[2] + seed[3]);char[] chars = value.ToCharArray();for (int i = 0; i < chars.Length; i++)chars[i] = (char)(chars[i] ^ (key + i * 7) % 255);return new string(chars);}



	private static readonly WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.ILogger
		Logger = WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x._xx_x_x__xxx____x_x__.GetLogger(Decode("]xr\\WMZTo\u000C*%6\u0010\u0004\u0002WÉêþúî×îØÙÓ©ª", ""));
}
#pragma warning restore 67
}
