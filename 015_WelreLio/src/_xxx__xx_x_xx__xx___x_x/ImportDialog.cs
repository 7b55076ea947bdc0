using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using WelreLio._x_____x_xxxxxx__xx___x;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_.__xx__xxxxxx_x_xx_xxx__x._____x_x___x_x_x_____x_x;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx;
using WelreLio._xxx__xx_x_xx__xx___x_x._x___xx___xx__xx__x_x;
using Xwt;

namespace WelreLio._xxx__xx_x_xx__xx___x_x
{
	public class ImportDialog : __xxxx_xx_x__x___x_x_xx
	{
		private _x___xx_xx____xx___xxxx_ _preparedImport;
		private readonly List<_x__x__xx____xx_____x_x> _importers;
		private _x__x__xx____xx_____x_x _selectedImporter;
		private bool _copyToDestination;
		private __x__xxx_____xxxx_x__xx _progress;
		private _x_xx____x___xxxxx______ _importService;
		private string _helpText;
		private _xx__x_xx__xx_x_____xx _brain;
		private CancellationTokenSource _prepareCancellation;
		private CancellationTokenSource _importCancellation;
		private DialogState _state;
		private Guid _operationId;
		private readonly Guid _brainId;
		private readonly string _brainLocation;
		private Guid _targetThoughtId;
		private TextEntry _fileNameEntry;
		private ListBox _formatList;
		private Button _chooseButton;
		private Button _importButton;
		private Button _cancelButton;
		private Ixlerio.IIxlerioWrapperView _helpView;
		private HBox _helpBox;
		private RadioButton _importAsNewRadio;
		private RadioButton _copyToRadio;
		private _x_xx__xxxxx____x_x_x__x _preview;
		private HBox _fileNameBox;
		private DateTime? _lastListPress;
		private string _sourcePath = "";

		public ImportDialog(_xx__x_xx__xx_x_____xx brain)
		{
			_brain = brain;
			_importers = new List<_x__x__xx____xx_____x_x>
			             {
				             new ___xx_x_xx_x_x_x_x___x(),
				             new _x____x_xxx_xx_x_x__x__x(_brain),
				             new ___x_____xx_x__x__xx__x(),
				             new __x__xxx_xxx_xxx_x__x(),
				             new _x__xx_xxx___x_x_x__xx_x(),
				             new __x_xx__xxx__x_x_xxxxx__(),
				             new ___x_xx__x_xxx_xxx_xxx_()
			             };
			_brainId = ___xx__xx__xx___xxx_x_x._xx_xxxxx__x_x__x_xxx_x;
			_brainLocation = ___xx__xx__xx___xxx_x_x.__xx_x___xx_x__x_xxxx___._xxx_xxx____x_xx_x_xxx_(_brainId);
			_copyToDestination = false;
			_importService =
				___xx__xx__xx___xxx_x_x.__xx_____xxxxx_x_x__x___._______x_____x__x__x__x_<_x_xx____x___xxxxx______>();
			_prepareCancellation = new CancellationTokenSource();
			_importCancellation = new CancellationTokenSource();
			using (var s = Assembly.GetAssembly(typeof(ImportDialog))
			                       .GetManifestResourceStream(Decode("", "ùÙ¯5")))
			using (var sr = new StreamReader(s)) _helpText = sr.ReadToEnd();

			_state = DialogState.ChooseSource;
			BuildLayout();
			UpdateControls();
		}

		private static string Decode(string text, string key)
		{
			var seed = (char) (key[0] +
			                   key[1] +
			                   key[2] +
			                   key[3]);
			var c = text.ToCharArray();
			for (var i = 0; i < c.Length; i++) c[i] = (char) (c[i] ^ ((seed + i * 7) % 255));
			return new string(c);
		}

		public void __x__x_x_xx__xxx__xx_x_x(string path)
		{
			_sourcePath = path;
			_fileNameEntry.Text = System.IO.Path.GetFileName(_sourcePath);
			_selectedImporter = new ___xx_x_xx_x_x_x_x___x();
			PrepareImport();
		}

		private void OnFormatSelectionChanged(object sender, EventArgs e)
		{
			_chooseButton.Sensitive = _formatList.SelectedRow != -1;
			if (_formatList.SelectedRow != -1)
			{
				var index = _helpText.IndexOf(Decode("7\u000E", "Nj«¸5Àª") + _importers[_formatList.SelectedRow]._x_x_xx_x_x___x__x___xx_ + Decode("z}", "£#\u001Ek¯áZ&\u0095×æq#c\u0087\\"), StringComparison.Ordinal);
				if (index != -1)
				{
					var t = _helpText.Substring(index);
					if (t.IndexOf(Decode("æïäÍ", ""), StringComparison.Ordinal) !=
					    -1)
						t = t.Substring(0,
						                t.IndexOf(Decode("", "ñ\u0087@í)ã\r©¬`PÑæì\u0089"),
						                          StringComparison.Ordinal));

					t = t.TrimEnd('\n');
					_helpView.___xxx_xx_xx_x___x_xxxx_._xx_xxx_x_____xx___xx__._x___xx____x_xxx_x_xx__x(_helpView.___xxx_xx_xx_x___x_xxxx_._xx_xxx_x_____xx___xx__._xx_xxx__xx____x___xx__, t);
				}

				if (_importers[_formatList.SelectedRow] is ___x_____xx_x__x__xx__x)
					_chooseButton.Label = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
					                                                                       Decode("O`dtP]t^_)#4t2\r\u0003\u0013\u001EðÍýõÄÂÜ",
					                                                                              "\u0005ó%çS\u0088r«Aë;"), 0, false);
				else
					_chooseButton.Label = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
					                                                                       Decode("@}gqWXwS $ 1s7\u000E\u001E\u001CãóÈüðÆ",
					                                                                              ""), 0, false);
			}
		}

		private void OnImportClicked(object sender, EventArgs e)
		{
			if (_copyToDestination)
			{
				var importedBy = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
				                                                                   Decode("\u00AD\u0083\u0089qc}4bIAUX(",
				                                                                          "òò\u0088\u0081û·u;SØ"), 0, false);
				string importedNotBy;

				if (WelreLio.Common.ClientInfo.IsMacOS)
					importedNotBy =
						___xx__xx__xx___xxx_x_x.____xxxx__x__x_x__x_x_._xxxxx____x_xxx_x(
						                                                                  global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
						                                                                                                               Decode("t);=+\u0014#\u0007\u0014\u0010ìí¿ÌöÒÁÑ",
						                                                                                                                      "Ì \u0090¿ò\u009C"), 0, false),
						                                                                  global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
						                                                                                                               Decode("",
						                                                                                                                      "g&øF\u0084úË"),
						                                                                                                               new[]
						                                                                                                               {
							                                                                                                               System.IO.Path.GetFileName(_sourcePath),
							                                                                                                               _brain._x_xxx___xxx_xx_xx_x___._x_x_xx_xx___xx_x_x_x_
						                                                                                                               }),
						                                                                  new[]
						                                                                  {
							                                                                  global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
							                                                                                                               Decode("íÆÂÖ²³\u008A¼½\u008F\u0085\u0096ÖIj~znWhDLK)#",
							                                                                                                                      "\u008E¡ç\u008C÷Mr¼GBù"), 0, false),
							                                                                  importedBy
						                                                                  });
				else
					importedNotBy =
						___xx__xx__xx___xxx_x_x.____xxxx__x__x_x__x_x_._xxxxx____x_xxx_x(
						                                                                  global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
						                                                                                                               Decode("",
						                                                                                                                      "VèªîrW\u001BR\u0012Ï"), 0, false),
						                                                                  global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
						                                                                                                               Decode("\\qSECL{/,84\u0005G'\u0016\u000CëåýýèÅßÙÏ°¢¼¾´\u0088«\u008D\u0095w\u007F{wGe\\TU-",
						                                                                                                                      "\u0093\u000B(N¦O"),
						                                                                                                               new[]
						                                                                                                               {
							                                                                                                               System.IO.Path.GetFileName(_sourcePath),
							                                                                                                               _brain._x_xxx___xxx_xx_xx_x___._x_x_xx_xx___xx_x_x_x_
						                                                                                                               }),
						                                                                  new[]
						                                                                  {
							                                                                  importedBy,
							                                                                  global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
							                                                                                                               Decode("ìÁÃÕ³¼\u008B¿¼\u0088\u0084\u0095×He\u007FyoPiGM4( ",
							                                                                                                                      ""), 0, false)
						                                                                  });
				if (importedNotBy == null || importedNotBy == importedBy) return;
			}

			_importButton.Sensitive = false;
			_importAsNewRadio.Sensitive = false;
			_copyToRadio.Sensitive = false;
			ReportProgress(
			               global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
			                                                            Decode("ÛôÐÈÜÁøª«½·¸È¾\u0080\u009Aq~xvxo@DT0=",
			                                                                   "Ù÷õÊ\u0085NQ"), 0, false), 0);
			if (_copyToDestination &&
			    _selectedImporter is _x____x_xxx_xx_x_x__x__x)
				CopyToDestination();
			else
				RunImport();
		}

		private void CopyToDestination()
		{
			WelreLio._xxx______xxxxx_xx__xxx_._x_x___x_xxxx__x_xx_xx_
			        .EnableExceptionLogging(Task.Run(() =>
			        {
				        var parentLink = _brain.___xx__xxx__x__xxxxx___x(_operationId, Guid.NewGuid());
				        var result = _brain._xxx_xx_xxxx_x_xx__x_x(_brain._x___x_xxx___xx__x_x_x_x.Id, parentLink, true, false);
				        if (result.__x__xx_x_xx_x_x_____xx_())
				        {
					        ReportProgress(
					                       global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
					                                                                    Decode("°lx`di\n{SJ4\"\u0001%9\u0011\u000B\u0005\u0011\u0010èËõòÎÌÔ",
					                                                                           "¢îÓ\u0094ØÐ"), 0, false), 0);
					        return;
				        }

				        Xwt.Application.ExecuteOnApplicationThread(() =>
				        {
					        if (result.Item.____xx___x_x_x_xxx_xxx__)
					        {
						        var c = new ___xxx__x_xxx_x___x_x__(result.Item);
						        c._x__xx_x__x___x_xxxxxxx(__x_xx__xx__xxxx_x_x__xx._xx_x___x_xxxxx__xx__xx);
						        if (c.__x_xx__xxx__xxxxxx_ != null)
						        {
							        if (_brain._xx___x_xxxx_x___xx____(result.Item._x_x_xxx_x___xxx____x_x_,
							                                          c.__x_xx__xxx__xxxxxx_, true)
							                  .__x__xx_x_xx_x_x_____xx_())
								        ReportProgress(
								                       global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
								                                                                    Decode("¤\u0099\u008Blxe6JHHLK'*$2:#\r\u001A\u0016ôúê",
								                                                                           "(J±É\u0095¯}ï\u0090¢Åå!\u0013"), 0, false), 0);
							        else
								        ReportProgress(
								                       global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
								                                                                    Decode("", ".C%»´¨\n}"), 0, false), 0);
						        }
					        }
					        else
					        {
						        ReportProgress(
						                       global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
						                                                                    Decode("0í÷áçè\u008DéÞÕÏª¨\u00A0¾",
						                                                                           "Â\u0008ÕØ+Ä\u008F£/"), 0, false), 0);
					        }

					        Close();
				        }, true);
			        }, _importCancellation.Token));
		}

		private void RunImport()
		{
			WelreLio._xxx______xxxxx_xx__xxx_._x_x___x_xxxx__x_xx_xx_
			        .EnableExceptionLogging(Task.Run(() =>
			        {
				        ___xx_xxxxx__xx_x__xx_x_? parentId = null;

				        if (_copyToDestination)
					        parentId = __x_xx__xx__xxxx_x_x__xx._x__xxxx_xxxx__xx_x__x._x_xxx___xxx_xx_xx_x___._xx_x_xxx__x_x__x__x__;

				        var importResult =
					        _importService
						        ._x___xx_xxxx___x__x__x_x(_operationId,
						                                  _preparedImport._xxxx_xx_xxx_xx_xxxx_x_x,
						                                  _brainId, _brainLocation,
						                                  parentId,
						                                  _preparedImport.___x_x__x_x_xx___xxxx___,
						                                  _selectedImporter._x_x_xxxxx__xxxxxx_x____,
						                                  _preparedImport._xxx___x____x___x_x__x_,
						                                  _importCancellation.Token,
						                                  ReportProgress);
				        if (importResult.__x__xx_x_xx_x_x_____xx_())
				        {
					        ReportProgress(importResult.Errors.FirstOrDefault() ?? "", 0);
					        return;
				        }

				        ReportProgress(
				                       global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
				                                                                    Decode("²nz~jk\u0008n[V2%5#;",
				                                                                           "é>§,i|éi'§^"), 0, false), 0);
				        if (importResult.Item.Count > 0)
					        WriteImportLog(importResult.Item, _sourcePath);

				        Xwt.Application.Invoke(() =>
				        {
					        var importedBrainId = _preparedImport._xxxx_xx_xxx_xx_xxxx_x_x;
					        var currentBrainId = _brainId;
					        var items = importResult.Item;

					        Close();

					        if (items.Count > 0)
						        ___xx__xx__xx___xxx_x_x.____xxxx__x__x_x__x_x_._x___xxxxxx_x_xx_x_x___x(
						                                                                               global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
						                                                                                                                            Decode("o@DT0=\u0014>?\t\u0003\u0014TÄúýùï×ï×Í¥¤º°¸§\u009F\u0083\u0091n`GxlLXE",
						                                                                                                                                   ""), 0, false),
						                                                                               global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
						                                                                                                                            Decode("°lx`di`BSU/ `\u0010.\u0011\u0005\u0003\u000B;ãùñøÖÌÔóË·¥½½¨\u0085\u009F\u0099\u008Fq",
						                                                                                                                                   "\u0082}<½ú#×\u0019"),
						                                                                                                                            1,
						                                                                                                                            new[]
						                                                                                                                            {
							                                                                                                                            items.Count.ToString(Decode("R\u0013", ""))
						                                                                                                                            }));

					        if (!_copyToDestination)
					        {
						        var open =
							        global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
							                                                     Decode("BrzasM\u0004~HZ(",
							                                                            "¿âO\u000Em×j"), 0, false);
						        var stay =
							        global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
							                                                     Decode("µ\u008Bry{u\u000CjQY]  ",
							                                                            "\u00ADT\u009FVcór$\n"), 0, false);
						        if (___xx__xx__xx___xxx_x_x.____xxxx__x__x_x__x_x_._xxxxx____x_xxx_x(
							                                                                        global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
							                                                                                                                     Decode(">\u0013õãáîåÁÎÚÒ£å\u009B´\u0090\u0088\u009C\u0081¿kfbuESK",
							                                                                                                                            "cdFiÃIyz\u00843J¦à"), 0, false),
							                                                                        global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
							                                                                                                                     Decode("[tPH\\Ax*+=78H)\u001B\"íüÇöðÑøÜõ±\u00AD¡\u0094¯\u0085\u0082\u009C",
							                                                                                                                            "Vøàá\r®Oã,"), 0, false),
							                                                                        new[] {open, stay}) == open)
						        {
							        var brainInfo = ___xx__xx__xx___xxx_x_x.__xx_x___xx_x__x_xxxx___
							                                               ._xx_xxx_x_xxxxxxx__(currentBrainId, true, true, false)
							                                               .Find(b => b._x__xxx__x_x_xxxxx_x__xx == importedBrainId);
							        if (brainInfo != null)
							        {
								        if (__x_xx__xx__xxxx_x_x__xx._xx_x___x_xxxxx__xx__xx != null)
								        {
									        if (__x_xx__xx__xxxx_x_x__xx._x__x__x__xxxx_x_x___xxx != null)
									        {
										        __x_xx__xx__xxxx_x_x__xx._xx_x___x_xxxxx__xx__xx.__xx_x___xxx___x__x__xxx(brainInfo);
										        return;
									        }

									        __x_xx__xx__xxxx_x_x__xx._xx_x___x_xxxxx__xx__xx._x_xx_xx____x_x__x_xx(brainInfo, null, currentBrainId, true);
									        return;
								        }

								        __x_xx__xx__xxxx_x_x__xx.__xx_x_xxx_x__xxx______x(brainInfo, null, null);
							        }
						        }
					        }
				        }, true);
			        }, _importCancellation.Token));
		}

		private void WriteImportLog(List<_xxx_x____xxxx_xxxxxxxx> items, string sourcePath)
		{
			var builder = new StringBuilder();
			var platform = WelreLio.Common.ClientInfo.IsWindows
				               ? Decode("¥\u0090ol`an", "]íeBÕ\u009C\u001F½\u00ADC")
				               : Decode("hmpUr", " ¨Vån1\u00973z$G`");

			builder.Append(Decode("HKOsJ^/#t", "3j7GÈ-ixýÑw»") +
			               Assembly.GetEntryAssembly().GetName().Version?.ToString() +
			               Decode("Ò", "fU±\u00857c") + platform + Decode("Û.*", "") +
			               ____xxxxx_xxx__xx___x_x_.__xxxx_______xxx_x_xx_x_ + Environment.NewLine);
			builder.Append(DateTime.UtcNow.ToString(Decode("LE:3|\u0015\u0012K\t\u0010[ÊÁªúó\u009FßÀ",
			                                               "ùtUq\u000BÅ`®oé")) + Environment.NewLine);
			builder.Append(Decode(
			                      "´\u008Arh|f<G_CQQ!m=6\u0012\u0006\u0002\u0003^ãþü÷\u0081",
			                      "") + sourcePath + Environment.NewLine);
			builder.Append(Decode("¯ko1~pJA[L+'7w1\u0007\u0006\u0016\u0019õû¯õòÑÇÖ\u0099®¨ºõ¾\u0086Ê\u0098\u0096sb|ayG\nUMM/#3{\u0016\u0001\u0015W\u0017èüüèÕ\u0088ßÄÒ§®¡ªÎÇº\u009D\u0095w+\u007FxY\u0007LP\u001C'?4x+\tM\u0015[òûÿõòÀÁ\u0093Ó¯è»¾¸Ä\u0098\u009D\u008Cskj6yE_S\u0017",
			                      "") + Environment.NewLine);

			foreach (var item in items)
			{
				var type = "";
				if (item is __x_x__xx_x__xxx_x_x____ item1) type = item1.Name;
				else if (item is _______x____xxxx___x___ item2) type = item2.Name;

				string fullType = item.GetType().Name, fullEntityId = item.Id.ToString(),
				       result = string.IsNullOrEmpty(type)
					                ? fullEntityId +
					                  Decode("ÄÏ", "Æ«8>¾¢^w\u008Eº") + fullType
					                : fullEntityId +
					                  Decode("hk", "k¶UÌ\u0088®\\\u001E¦") + fullType +
					                  Decode("Z]¦", "·S\u0084æ\rËFÙ") + type +
					                  Decode("h", "");
				builder.Append(result + Environment.NewLine);
			}

			var logFolder = ___xx__xx__xx___xxx_x_x._x___xxxxxx_x__x_x__x_xx.__x__x_xx__xxx__x_x_x__();
			Directory.CreateDirectory(logFolder);

			File.WriteAllText(
			                  Path.Combine(logFolder,
			                               string.Format(
			                                             Decode(
			                                                    "ÒÏÙßÅÊ\u0080¾¡µ\u0093\u009B°\u008DÍ?ujcX\u0005b{\u0010 /\r\u0011(J\u0003\u0018Qðùì¶óÉÊ",
			                                                    "¨5ËñF\\üô\u0006ò½\u000E,\u009B<"),
			                                             DateTime.UtcNow)), builder.ToString());
		}

		private void OnChooseClicked(object sender, EventArgs e)
		{
			_selectedImporter = _importers[_formatList.SelectedRow];
			var names = new List<string>();
			foreach (var ext in _selectedImporter._xxxx_xx__x_xxxxxxx_x_x_)
			{
				var nameMask =
					WelreLio.Common.ClientInfo.IsMacOS
						? ext
						: Decode("¤»", "tË\tE") + ext;
				names.Add(nameMask);
			}

			_sourcePath = "";

			if (_selectedImporter is ___x_____xx_x__x__xx__x)
			{
				var dialog =
					new SelectFolderDialog(
					                       global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
					                                                                    Decode("",
					                                                                           "G;Mç\tö\u009Eq4"), 0, false))
					{
						Multiselect = false
					};
				if (!dialog.Run(__x_xx__xx__xxxx_x_x__xx._xx_x___x_xxxxx__xx__xx))
					return;

				_sourcePath = dialog.Folder;
			}
			else
			{
				var dialog = new OpenFileDialog(
				                                global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
				                                                                             Decode("¿\u0090ucaneANZR#e\u0001<\u000C\u0002\r\u0001:êæôÜöÇÁÛÜ\u0096\u00A0¤»»",
				                                                                                    "ó«\u000BL5³"), 0, false));
				dialog.Filters.Add(new FileDialogFilter(Decode("\u0083º®¿³\u0097", "Z\u0096Ø÷äq"), names.ToArray()));
				dialog.ActiveFilter = dialog.Filters[0];
				dialog.Multiselect = false;
				if (!dialog.Run(__x_xx__xx__xxxx_x_x__xx._xx_x___x_xxxxx__xx__xx))
					return;

				_sourcePath = dialog.FileName;
			}

			_fileNameEntry.Text = System.IO.Path.GetFileName(_sourcePath);
			PrepareImport();
		}

		private void PrepareImport()
		{
			_state = DialogState.Preparing;
			UpdateControls();
			_importButton.Sensitive = false;
			ClearProgress();
			WelreLio._xxx______xxxxx_xx__xxx_._x_x___x_xxxx__x_xx_xx_
			        .EnableExceptionLogging(Task.Run(() =>
			        {
				        try
				        {
					        Guid folderId;
					        if (_copyToDestination)
					        {
						        _targetThoughtId =
							        __x_xx__xx__xxxx_x_x__xx._x__xxxx_xxxx__xx_x__x._x_xxx___xxx_xx_xx_x___._x__xxx__x_x_xxxxx_x__xx;
						        folderId = __x_xx__xx__xxxx_x_x__xx._x__xxxx_xxxx__xx_x__x._x___x_xxx___xx__x_x_x_x.Id;
					        }
					        else
					        {
						        _targetThoughtId =
							        Guid.Empty;
						        folderId =
							        Guid.Empty;
					        }

					        _operationId = Guid.NewGuid();
					        _progress = __x__xxx_____xxxx_x__xx.__x_xxxx______x____x_xx_(
						        "", __x__xxx_____xxxx_x__xx._xxxx__xxxx__x_xxxxx__xx.Copying, 0);
					        _progress.__x_x_x__xxxxx______xx = _operationId;
					        _preparedImport =
						        ___xx__xx__xx___xxx_x_x.__xx_____xxxxx_x_x__x___._______x_____x__x__x__x_<_x______xx_xxxxxx__xxx_x>()
						                               ._xxxxxx__x__x__xxx_xxx_x(_selectedImporter, _sourcePath,
						                                                         _operationId,
						                                                         _brainId,
						                                                         _copyToDestination,
						                                                         _targetThoughtId, folderId,
						                                                         _prepareCancellation.Token, error =>
						                                                         {
							                                                         ReportProgress(
								                                                         error, -1);
						                                                         });

					        ReportProgress(_preparedImport.__x_x___x__x__xxxxx__xxx, -1);
				        }
				        catch (Exception ex)
				        {
					        Logger._x_______x_xx__x_xxx____(
					                                        WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.
					                                                __x_xxxx_xxxx_xx___xx___.
					                                                ______x__x___x_x_x_x_x(Decode("ñÅ×Á°¢\u00AD¡¹\u0087Ê\u0097\u0099ik{gy\u0003NDJV(*t2\u000F\u0019\u001F\u0005\n¥ïüô×ÍÝÅÔ«¥èù",
					                                                                              "À\u008BÉ\u008Eû{ú·") +
					                                                                       $"{ex}"), 383);
					        ReportProgress(
					                       global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode(
						                                                                        "PMWAGHm\u001F?='\u0016\u0008\u0017\u000FçíÖö÷ÉÙÁß",
						                                                                        "\u0015\u009Fôoq>>ã^Äã`-ô\u0008o"), 0, false) + Environment.NewLine + ex.Message, -1);
				        }

				        _state = _preparedImport?.__x___x__x___xx_xx_xx__x ==
				                 true
					                 ? DialogState.ReadyToImport
					                 : DialogState.Failed;

				        Xwt.Application.Invoke(delegate
				        {
					        _importButton.Sensitive = true;
					        UpdateControls();
				        }, true);
			        }, _prepareCancellation.Token));
		}

		protected override void OnClosed()
		{
			_prepareCancellation.Cancel();
			_importCancellation.Cancel();
			ClearProgress();
			_helpView.___x___xx__x_xx__xx__x();
			base.OnClosed();
		}

		private void OnCancelClicked(object sender, EventArgs e)
		{
			Close();
		}

		private void ClearProgress()
		{
			_operationId = Guid.Empty;
			if (_progress != null)
			{
				_progress._xx___xx__x__x____x_xxx_ = __x__xxx_____xxxx_x__xx._xxxx__xxxx__x_xxxxx__xx.Canceled;
				___xx__xx__xx___xxx_x_x.____xxxx__x__x_x__x_x_._x___xx_xxx___xxxx__xx__(_progress);
				_progress = null;
			}
		}

		private void ReportProgress(string message, int percent)
		{
			if (_progress == null) return;
			_progress._xx_xxxx_xx_x____x___xx_ = message;
			_progress._x_x__xx_x___x___x_x_x = percent;
			___xx__xx__xx___xxx_x_x.____xxxx__x__x_x__x_x_._x___xx_xxx___xxxx__xx__(_progress);
		}

		private void BuildLayout()
		{
			Title = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeLayoutText("", "Ê\u00AD%\u008D\u0010³\u00AD"), 0, false);
			Width = 550;
			Padding = 0;
			var vbox = new VBox();
			Content = vbox;

			var headerVBox = new VBox {Margin = 15, MarginBottom = 0};
			vbox.PackStart(headerVBox);

			_importAsNewRadio = new _xx___xxx_x___x__x_x__x_(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
			                                                                                          DecodeLayoutText("NcesQ^uQ^*\"3u!\u001B\u0015\u0016\nàÂöíãÚÎßÓ",
			                                                                                                           "ü×\u0097\u009A¯qÉ"), 0, false));

			var destinationMessage = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
			                                                                        DecodeLayoutText("êÇÁ×Í²\u0089½º\u008E\u0086\u0097Ù¿bi@t`[Q^P\u000B#\u0011(\0\u0001\u0001",
			                                                                                         "òlÈ{³$\u008C"), 0, false);
			var ableToCopyTo = _brain != null &&
			                   _brain._x_xxx___xxx_xx_xx_x___ != null &&
			                   _brain._x___x_xxx___xx__x_x_x_x != null &&
			                   ___xx__xx__xx___xxx_x_x._xxxx_x______x__x__x_x_x;
			if (ableToCopyTo)
				destinationMessage =
					global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
					                                             DecodeLayoutText("áÂÆÒ¶¿\u0096°\u0081\u008B\u0081\u0092ÒEovMOe\\TU-",
					                                                              "ì}§\u0096VB\u0014"),
					                                             new[]
					                                             {
						                                             _brain._x_xxx___xxx_xx_xx_x___._x_x_xx_xx___xx_x_x_x_,
						                                             _brain._x___x_xxx___xx__x_x_x_x.Name
					                                             });

			if (!___xx__xx__xx___xxx_x_x._xxxx_x______x__x__x_x_x)
				destinationMessage = destinationMessage + DecodeLayoutText("\u0093", "È7rAÛ\u0016")
				                                        +
				                                        global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
				                                                                                     DecodeLayoutText(
				                                                                                                      "\u009E\u00AD\u0083\u0088±\u009Fj~xwq\u0008bZW;\0>\u00036\0.\u0001\u001Bèæßäò",
				                                                                                                      ""), 0, false);

			_importAsNewRadio.Active = true;
			_copyToRadio = new _xx___xxx_x___x__x_x__x_(destinationMessage)
				               {WidthRequest = 500};
			_copyToRadio.Sensitive = ableToCopyTo;
			_copyToRadio.Active = false;
			_copyToRadio.Group = _importAsNewRadio.Group;

			headerVBox.PackStart(_importAsNewRadio);
			headerVBox.PackStart(_copyToRadio);

			_importAsNewRadio.Group.ActiveRadioButtonChanged += (a, e) =>
			                                                    {
				                                                    ClearProgress();
				                                                    _copyToDestination =
					                                                    _importAsNewRadio.Group
					                                                                     .ActiveRadioButton
					                                                    == _copyToRadio;
				                                                    if (_sourcePath != "")
					                                                    PrepareImport();
			                                                    };

			var bodyHBox = new HBox();
			vbox.PackStart(bodyHBox);
			var leftVBox = new VBox {WidthRequest = Width / 2, Margin = 15};
			var rightVBox = new VBox {WidthRequest = Width / 2, Margin = 15, MarginLeft = 0};
			bodyHBox.PackStart(leftVBox);
			bodyHBox.PackStart(rightVBox);

			_formatList = new _xxxxxx_____x__x_____xxx();
			_formatList.HeightRequest = 220;
			foreach (var i in _importers)
			{
				var extText = i._xxxx_xx__x_xxxxxxx_x_x_.Length > 0
					              ? DecodeLayoutText("áþ", "") +
					                string.Join(DecodeLayoutText("\u0094\u009F", "û5ø\u008EÒÞ"), i._xxxx_xx__x_xxxxxxx_x_x_) +
					                DecodeLayoutText("ä", "\u0099/ÀD¥\u000Ed")
					              : "";
				var optionText = i._x_x_xx_x_x___x__x___xx_ + DecodeLayoutText("æ", "\u008FçÐ~[ø{") + extText;
				_formatList.Items.Add(optionText);
			}

			leftVBox.PackStart(_formatList, true);
			_formatList.SelectionChanged += OnFormatSelectionChanged;
			_formatList.ButtonPressed += (sender, args) =>
			                             {
				                             if (!_formatList.Sensitive) return;

				                             if (args.MultiplePress == 2 ||
				                                 _lastListPress.HasValue &&
				                                 DateTime.Now - _lastListPress.Value <
				                                 TimeSpan.FromSeconds(0.5))
				                             {
					                             if (_chooseButton.Sensitive)
						                             OnChooseClicked(null, null);
					                             args.Handled = true;
				                             }

				                             _lastListPress = DateTime.Now;
			                             };

			_fileNameBox = new HBox();
			rightVBox.PackStart(_fileNameBox);

			var folderNameLabelText = new _x_xx__xx_x__xxx_xx_x_x(
			                                                      global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
			                                                                                                   DecodeLayoutText(
				                                                                                                   "ÙúîÊÞÇþ¨©£¹ºÊ¸\u009D\u008Cskj",
				                                                                                                   ""), 0, false));
			_fileNameBox.PackStart(folderNameLabelText);

			_fileNameEntry = new _x__x_xx_x_xx_xxxx______();
			_fileNameEntry.PlaceholderText = DecodeLayoutText("", "");
			if (WelreLio.Common.ClientInfo.IsMacOS)
			{
				_fileNameEntry.MarginTop = 5;
				_fileNameEntry.MarginBottom = 7;
			}

			_fileNameEntry.ReadOnly = true;

			_fileNameBox.PackStart(_fileNameEntry, true);

			_preview =
				new _x_xx__xxxxx____x_x_x__x(_brainId,
				                             _brain,
				                             false, false,
				                             8, null)
				{
					HeightRequest = 178,
					WidthRequest = 225
				};
			rightVBox.PackStart(_preview, true, false);

			var buttonsHBox = new HBox {MarginRight = 15, MarginBottom = 15};

			vbox.PackStart(buttonsHBox);
			_cancelButton = new __x_xx___xx_x___x__x_xx_(
			                                             global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
			                                                                                          DecodeLayoutText(
				                                                                                          "Ìàè×Åß\u0096ü§£·¾\u008E",
				                                                                                          "Óà:\u009F2Y"), 0, false));
			_importButton = new __x_xx___xx_x___x__x_xx_(
			                                             global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
			                                                                                          DecodeLayoutText(
				                                                                                          "ÒÏÙßÅÊ\u0081¥²¶\u008E\u008FÁ¿\u0090ucanc][BR*",
				                                                                                          "îÏ_}\u000B¯;"), 0, false));
			_chooseButton = new __x_xx___xx_x___x__x_xx_(
			                                             global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
			                                                                                          DecodeLayoutText(
				                                                                                          "",
				                                                                                          ""), 0, false));

			__xxxx_xx_x__x___x_x_xx.__xx_x_xx__x____xxx____x(new Widget[] {_cancelButton, _importButton, _chooseButton});
			if (WelreLio.Common.ClientInfo.IsMacOS)
			{
				buttonsHBox.PackEnd(_importButton);
				buttonsHBox.PackEnd(_chooseButton);
				buttonsHBox.PackEnd(_cancelButton);
			}
			else
			{
				buttonsHBox.PackEnd(_cancelButton);
				buttonsHBox.PackEnd(_chooseButton);
				buttonsHBox.PackEnd(_importButton);
			}

			_cancelButton.Clicked += OnCancelClicked;
			_importButton.Clicked += OnImportClicked;
			_chooseButton.Clicked += OnChooseClicked;
			_importButton.Visible = false;
			var helpWidget = ___xx__xx__xx___xxx_x_x._x___xxxxx___xx_x_xx_xxx._xxx_x___x____x_xx__x(Ixlerio._____xx_____x_x___xxxx_x.Ixlerio, true, out _helpView);
			_xxx_x_x_xxx___xx_xxxx__.__xx_xxxx__xx_____xx_x__(_helpView.___xxx_xx_xx_x___x_xxxx_);
			_helpView.___xxx_xx_xx_x___x_xxxx_._xx_xx___x___xxx_____x_x(5, 5, 5, 5);
			_helpView.___xxx_xx_xx_x___x_xxxx_.__x_xxxx___xx_xxxx_xx_xx();
			_helpView.___xxx_xx_xx_x___x_xxxx_.__xxxxx_xxxx_xxx____x__ = 90;
			helpWidget.HeightRequest = 270;
			helpWidget.Margin = 1;
			_helpBox = new HBox {BackgroundColor = __x_____x_x_xxx__x_x_x_._xxx_xxx_xx_xx__xx___};
			_helpBox.PackStart(helpWidget, true);
			rightVBox.PackStart(_helpBox);

			_formatList.SelectRow(0);
		}

		private void UpdateControls()
		{
			switch (_state)
			{
				case DialogState.ChooseSource:
					_importButton.Visible = false;
					_chooseButton.Visible = true;
					_preview.Visible = false;
					_helpBox.Visible = true;
					_fileNameBox.Visible = false;
					_formatList.Sensitive = true;
					break;

				case DialogState.Preparing:
					_importButton.Visible = true;
					_chooseButton.Visible = false;
					_preview.Visible = true;
					_helpBox.Visible = false;
					_fileNameBox.Visible = true;
					_formatList.Sensitive = false;
					break;

				case DialogState.ReadyToImport:
					_importButton.Visible = true;
					_chooseButton.Visible = false;
					_preview.Visible = true;
					_helpBox.Visible = false;
					_fileNameBox.Visible = true;
					_formatList.Sensitive = false;
					break;

				case DialogState.Importing:
					_importButton.Visible = false;
					_chooseButton.Visible = false;
					_preview.Visible = true;
					_helpBox.Visible = false;
					_fileNameBox.Visible = true;
					_formatList.Sensitive = false;
					break;

				case DialogState.Failed:
					_importButton.Visible = false;
					_chooseButton.Visible = false;
					_preview.Visible = true;
					_helpBox.Visible = false;
					_fileNameBox.Visible = true;
					_formatList.Sensitive = false;
					break;
			}
		}

		private static string DecodeLayoutText(string text, string key)
		{
			var seed = (char) (key[0] +
			                   key[1] +
			                   key[2] +
			                   key[3]);
			var c = text.ToCharArray();
			for (var i = 0; i < c.Length; i++) c[i] = (char) (c[i] ^ ((seed + i * 7) % 255));
			return new string(c);
		}

		private static readonly WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.ILogger
			Logger =
				WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___
				        ._xx_x_xxx_xxxx__x_xx_
				        .___xx_xx_xx_x_x_xx_xxx__(Decode("", "Ý$\n>¨±Xîß2"));

		private enum DialogState
		{
			ChooseSource = 0, Preparing = 1, ReadyToImport = 2, Importing = 3,
			Failed = 4
		}
	}
}
