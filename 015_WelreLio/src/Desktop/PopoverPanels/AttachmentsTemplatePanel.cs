/*
 * Shows a popover that lets the user create a new attachment from a template file or folder in the
 * templates directory, or from a registered file type. A static list store is shared by every
 * panel instance. FillListStore rebuilds it under a lock, and only when the directory listing has
 * changed. Load builds the panel's sections and binds a list view to that store; it never fills
 * the store, so FillListStore supplies the rows. Clicking a template row copies the template into
 * a fresh temp folder under the attachment's name and registers a restore that imports that copy.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Ixlerio;
using WelreLio.Core.FileTypeAccess;
using WelreLio.Data.Tools;
using WelreLio.Desktop.PopoverPanels.Templates;
using WelreLio.Exceptions;
using WelreLio.Functions;
using WelreLio.IO;
using WelreLio.Logging;
using WelreLio.Logic;
using WelreLio.Logic.Cache;
using WelreLio.Logic.Notes;
using WelreLio.Optimizers;
using WelreLio.Services;
using WelreLio.Support;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Desktop.PopoverPanels
{
	public class AttachmentsTemplatePanel : Canvas
	{
		/// <summary>
		/// These three columns make up the shared store; the type column holds the value later
		/// passed to CreateFromTemplate as the file extension.
		/// </summary>
		private static DataField<Image> _imageField = new DataField<Image>();
		private static DataField<string> _nameField = new DataField<string>();
		private static DataField<string> _typeField = new DataField<string>();

		private static ListStore _itemsStore = new ListStore(_imageField, _nameField, _typeField);

		/// <summary>
		/// Static flags and items are shared across all panels, so the template directory is
		/// created and scanned once per change rather than once per panel.
		/// </summary>
		static bool _settingsLoaded = false;

		static bool _isLoaded = false;

		static List<TemplatePanelItem>? _panelItems = null;

		/// <summary>
		/// Concatenated directory listing from the last scan; any difference in it means the
		/// template list must be rebuilt.
		/// </summary>
		static string? templateFilesFlag = null;

		static object logicLock = new object();

		private static readonly ILogger Logger = LogManager.GetLogger(DecodeString("ë®¨\u0096©\u0083\u0080\u009EÙºc~\u007FoMY\u001EvZ!\r'.\0\u000B\u0007\u001B\u0018êÿÅðÄÀËÁ", "\u0087N\u001BÎ'Å2ß"));

		bool _areComponentsLoaded = false;
		readonly AttachmentsTemplate _model;
		readonly AttachmentsController _attachments;

		AttachmentsTemplatePanelContent? _content;

		IAttachmentSource? _attachmentSource;

		readonly Action? _onSelected;

		public const int PreferredWidth = 450;

		const double MinimumSelectedWidth = 60;

		PersistentTemplateInfo? _persistentTemplateInfo;

		const int DefaultImageSize = 16;

		/// <summary>
		/// Points at the list view of the panel that most recently ran its first Load, since the
		/// click handler and the store are static-bound.
		/// </summary>
		private static ListView? _currentListView;

		private static Image? _defaultIcon = null;

		private HBox _mainVBox;

		/// <summary>
		/// Returns the content of the second section button only when that content is a
		/// PersistentTemplateInfo; with fewer buttons or any other widget it yields null.
		/// </summary>
		public PersistentTemplateInfo? TemplateInfo
		{
			get
			{
				if (_content == null)
				{
					return null;
				}
				if (_content.GetButtons().Count >= 2)
				{
					Widget widget = _content.GetButtons()[1].Content;
					if (widget is PersistentTemplateInfo templateInfo)
					{
						return templateInfo;
					}
				}
				return null;
			}
		}

		static public void FillListStore()
		{
			lock(logicLock)
			{
				if (!_settingsLoaded)
				{
					LoadSettings();
				}

				// The first fill always needs icons loaded, even if the listing is unchanged.
				bool isDefaultIconRefreshNeeded = !_isLoaded;

				// CheckForTemplatesListRefresh runs first so its stored listing is updated even
				// when _panelItems is still null.
				if (CheckForTemplatesListRefresh() || _panelItems == null)
				{
                    _panelItems = GetPanelItems().ToList();
					isDefaultIconRefreshNeeded = true;
				}

				// Store rows and images are only touched when no UI-thread invoke is required;
				// otherwise only _panelItems is refreshed.
				if (isDefaultIconRefreshNeeded && !Application.InvokeRequired)
				{
					RefreshListStore();
				}
			}
		}

		public AttachmentsTemplatePanel(AttachmentsTemplate? template, AttachmentsController attachments, Action? onSelected)
		{
			_model = template;
			_attachments = attachments;
			_onSelected = onSelected;
			Margin = 20;
		}

        private static void LoadSettings()
        {
            // Marked before creating the directory, so settings load once per process even if
            // later calls fail.
            _settingsLoaded = true;
            Directory.CreateDirectory(AttachmentsLocation.GetAttachmentsTemplateDirectory());
        }

		/// <summary>
		/// Builds the row list in display order. Example: two template files give [header, file1,
		/// file2, blank separator, second header, file-type items…].
		/// </summary>
		static List<TemplatePanelItem> GetPanelItems()
		{
			var fileTypeAccessor = Resolver.Resolve<IFileTypeAccessor>();

			List<TemplatePanelItem> items = new List<TemplatePanelItem>();

			List<string> files = new List<string>(Directory.GetFileSystemEntries(AttachmentsLocation.GetAttachmentsTemplateDirectory()));
            items = new List<TemplatePanelItem>();

            foreach (string file in files)
			{
				// Entries whose name starts with this prefix are left out of the list.
				if (Path.GetFileName(file).StartsWith(DecodeString("\u0099", "Ü:·è²Ì\u0015\u0082µ^V~\u001A"), StringComparison.InvariantCulture))
				{
					continue;
				}

				string? ext = Path.GetExtension(file);
				string? name = Path.GetFileName(file);
				Image? fileTypeImage = null;

				// When icons are not loaded during scanning, RefreshListStore loads them on the
				// first fill.
				if (AttachmentIcons.LoadWhileScanning)
				{
					fileTypeImage = CustomImageLoader.LoadImageFromFile(file);
				}
				items.Add(new TemplatePanelItem(ext, name, fileTypeImage, file));
			}

			// files counts every directory entry, including skipped ones, so the header and
			// separator appear whenever the directory is not empty.
			if (files.Any())
			{
				items.Insert(0, new TemplatePanelItem(null, LocalizationServices.GetString(DecodeString("wT/$19:K-\u0007\u000EàëçûøÊß\u009Cí¥ª¾¹½\u0097\u008F¤\u008Beu", "ÌÆä»GzÃÀ\u009E\u0082/¢\u001E\u009EÅ^£"), 0, false), null, null));
				items.Add(new TemplatePanelItem(null, null, null, null));
			}

			items.Add(new TemplatePanelItem(null, LocalizationServices.GetString(LocalizationKeys.i1xP4k3WWgbxDqg6d6i, 0, false), null, null));

			foreach (var item in fileTypeAccessor.GetItemsFromFileTypes())
			{
				items.Add(item);
			}

			return items;
		}

		/// <summary>
		/// Rebuilds every row from _panelItems; rows with a null name or a header name get a
		/// special icon instead of a file icon.
		/// </summary>
		private static void RefreshListStore()
		{
			if (_defaultIcon == null)
			{
				_defaultIcon = CustomImageLoader.LoadResourceImage(DecodeString("åÐÚ\u0084¿µ²\u008CÇ´\u0092\u008Dmy{k\u000C`]VY ?}\u001B\u0005\u000C.\u0002\tåèúôÅÉÚ\u009Búª¦´ö¯\u0088\u008A", "\u001FÎe^Ç¸Ñg"));
			}
			_itemsStore.Clear();
            foreach (var item in _panelItems)
			{
				int row = _itemsStore.AddRow();
				// An icon failure is logged, and the row still gets its name and type below, so
				// the list keeps its length and order.
				try
				{
					// Icons are loaded from the template files only on the first fill, and only if
					// scanning did not already load them.
					if (!_isLoaded && !AttachmentIcons.LoadWhileScanning)
					{
						item.TypeImage = CustomImageLoader.LoadImageFromFile(item.Path, null);
					}
					if (IsANewItem(item.Name))
					{
                        _itemsStore.SetValue(row, _imageField, item.Name == null ? CustomImageLoader.LoadResourceImage(DecodeString("TokWnBC_\u0016{#>?/\r\u0019^>\u0013äëöé\u008FêÚÂÉ«¥¡÷\u008E\u0088\u0087\u0098\u009Dcn<iN@", "ÄHÒ Blæ8·2")) : CustomImageLoader.LoadResourceImage(DecodeString("", "Æ£ü`P\u009BêY\u0014÷7=")));
                    }
					else if (item.TypeImage != null)
					{
						_itemsStore.SetValue(row, _imageField, item.TypeImage.WithBoxSize(DefaultImageSize));
					}
					else
					{
						_itemsStore.SetValue(row, _imageField, _defaultIcon.WithBoxSize(DefaultImageSize));
					}
				}
				catch (Exception ex)
				{
					Logger.Error(LogMessage.Format(DecodeString("&\u0006\u0007\u0019\u0019çªå÷¿ÊÂÕßâ\u00A0³¸°Å\u008A\u009C\u0088\"}uznIMG_a", "[ñ£o\u0012td") + item.Path + ": " + ex.Message, Array.Empty<object>()), 149);
				}
				_itemsStore.SetValue(row, _nameField, item.Name);
				_itemsStore.SetValue(row, _typeField, item.Type);
			}

			_isLoaded = true;
		}

		/// <summary>
		/// Joins every entry path with a separator and compares the result to the stored value, so
		/// an added, removed or renamed entry triggers a rebuild.
		/// </summary>
		private static bool CheckForTemplatesListRefresh()
		{
			StringBuilder builder = new StringBuilder();
			foreach (string template in Directory.GetFileSystemEntries(AttachmentsLocation.GetAttachmentsTemplateDirectory()))
			{
				builder.Append(template + ValuesEncoder.DecodingKey(5));
			}
			string? newTemplateFilesFlag = builder.ToString();
			if (newTemplateFilesFlag != templateFilesFlag)
			{
				templateFilesFlag = newTemplateFilesFlag;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Reverses a character XOR. key must have at least four characters, since the first four
		/// are summed into the seed.
		/// </summary>
		private static string DecodeString(string data, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = data.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				// % binds tighter than ^, so each char is XORed with (seed + 7i) mod 255. Example:
				// seed 300 gives 45 for i=0 and 52 for i=1.
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}

		protected override void OnBoundsChanged()
		{
			SetBounds();
		}

		public void Load(IAttachmentSource attachmentSource, bool useImportBehavior)
		{
			// Components are rebuilt on the first Load, or when the selected section has collapsed
			// to 60 units wide or less.
			if (!_areComponentsLoaded || _content._selectedInfo.Bounds.Width <= MinimumSelectedWidth)
			{
				_areComponentsLoaded = true;
				this.SetAsPopupParent();
				_mainVBox = new HBox();
				AddChild(_mainVBox);
				_content = new AttachmentsTemplatePanelContent();
				_content._isPopUp = true;
				_content.WidthRequest = PreferredWidth;
				_content.ExpandVertical = true;

				AddChild(_content);
				PersistentInfo? persistentInfo = null;
				if (StorageContext.Current != null)
				{
					Guid? rootId = StorageContext.Current.RootId;

					System.Guid val = IdsService.UnfiledAttachmentsParentId;
					// The template-info section is added only when the storage root is not the
					// unfiled-attachments parent.
					if (rootId != val)
					{
						Guid id = StorageContext.Current.RootId.Value;
						_persistentTemplateInfo = new PersistentTemplateInfo(-1, true, true, id);
						persistentInfo = _content.AddButton(LocalizationServices.GetString(DecodeString("EbzoGGDaW ;}\u001B\u0005\u000CA?\u0013æäê", "ínáÇ\t²\u001Fñ\u0082¿"), 0, false), _persistentTemplateInfo);
					}
				}
				_currentListView = new ListView();
				var templatePanel = _content.AddButton(LocalizationServices.GetString(LocalizationKeys.IxwxapcCjzFdzZGkERi, 0, false), _currentListView);
				_currentListView.HeadersVisible = false;
				_currentListView.DataSource = _itemsStore;
				_currentListView.Columns.Add("", _imageField, _nameField);
				// Press and release share one handler, which marks the event handled and filters
				// clicks itself.
				_currentListView.ButtonPressed += CurrentListView_ButtonPressed;
				_currentListView.ButtonReleased += CurrentListView_ButtonPressed;

				// Import behaviour opens on the template-info section when that section exists;
				// otherwise the template list is selected.
				_content._selectedInfo = ((useImportBehavior && persistentInfo != null) ? persistentInfo : templatePanel);
			}

			_attachmentSource = attachmentSource;

			// Without folder access, a message and a link that requests access replace the
			// content, which is hidden; SetBounds then lays out that message box instead.
			if (!AttachmentsRelated.IsTemplatesFolderAccessible)
			{
				_mainVBox.SetAsPopupParent();
				var infoItems = _model.GetInfoAndOptionalRootInfo(attachmentSource.Id, attachmentSource.StorageInfo, false, false).Item;
				// The message text depends on whether the model returns any info items for this
				// source.
				string? text = infoItems.Count() > 0 ? LocalizationServices.GetString(DecodeString("oBR[\0(:.\u0008\u0007\u0001X(êçûôÉÓËÑý·¾°»·\u008B\u0088\u009A\u008FpC\u007FHmI", "}¤\"äeâº"), 0, false) : LocalizationServices.GetString(LocalizationKeys.m8xteSE8xO1koMZaAU7, 0, false);
				Label? label = new WrappedLabel(text)
				{
					MarginBottom = 2
				};
				_mainVBox.PackStart(label);
				LinkButton? resetButton = new LinkButton(CustomImageLoader.LoadResourceImage(DecodeString("»\u009E\u0098G~rsO\u0006kSN/?=)N.\u0003\u0014\u001Bæù¿ÈíÉ\u0083ÄÕ¥", "x\u0002wýÃkÌBüÛ¨z\r")), ButtonStyle.Flat)
				{
					ExpandVertical = false
				};
				resetButton.Clicked += delegate
				{
                    AttachmentsRelated.RequestTemplatesFolderAccess(null, false);
					return;
				};
				_mainVBox.PackStart(resetButton);
				_content.Visible = false;
			}
			else
			{
				_content.Visible = true;
			}
			SetBounds();
		}

		private void SetBounds()
		{
            if (AttachmentsRelated.IsTemplatesFolderAccessible)
            {
				SetChildBounds(_content, Bounds);
            }
            else
			{
				SetChildBounds(_mainVBox, Bounds);
			}
		}

		/// <summary>
		/// Output goes into a new GUID-named subfolder of the temp cache, so the conformed
		/// attachment name cannot collide with an earlier copy.
		/// </summary>
		void CreateFromTemplate(string? templatePath, string templateExtension)
		{
			string attachmentFileName = DesktopUtils.GetConformAttachmentFileName(_attachmentSource.Name, LocalizationServices.GetString(LocalizationKeys.UtKeHAS0Mo1bbNUSSpC, 0, false)) + templateExtension;
			string? attachmentTempCachePath = Path.Combine(AttachmentsCacheLocation.GetAttachmentTempCacheDirectory(), Guid.NewGuid().ToString());
			Directory.CreateDirectory(attachmentTempCachePath);
			string outputPath = Path.Combine(attachmentTempCachePath, attachmentFileName);
			// A null path, as for the separator row, creates an empty file; a file is copied, a
			// folder is copied recursively, and any other path is logged and abandoned.
			if (templatePath != null)
			{
				if (File.Exists(templatePath))
				{
					File.Copy(templatePath, outputPath, overwrite: true);
				}
				else if (Directory.Exists(templatePath))
				{
					BuildCopyFoler(templatePath, outputPath);
				}
				else
				{
					Logger.Error(LogMessage.Format(DecodeString("{SP4'3-\u0005G\0\u001A\u0008£ìþíñÂ\u008DÕÏâ", "g¶\u001BõGÝ") + templatePath + DecodeString("/", "eÈnqØ:\u001FJÝ"), Array.Empty<object>()), 305);
					return;
				}
			}
			else
			{
				File.Create(outputPath).Dispose();
			}
			bool fileIsEmpty = FileService.CheckFileIsEmpty(outputPath);
			RestoreAttachmentActions restoreAttachmentActions = _model.GetRestoreActions(_attachmentSource, _attachments.Restore.CreateRequest(AttachmentSourceType.LocalFile, new string[1] { outputPath }), RestoreAttachmentBehavior.Import, false, new string[1] { outputPath });
			AttachmentsRestoreState? registrationInfo = _attachments.GetRestoreRegistrationInfo(restoreAttachmentActions);
			// The restore is registered only when registration info exists and the output file is
			// not empty. It then starts in the background after a timer delay once the completion
			// task fires.
			if (registrationInfo != null && !fileIsEmpty)
			{
				_attachments.Restore.Completion.RegisterTask(_attachmentSource.Id, null, delegate
				{
					DesktopUtils.CallWithTimerDelay(5, delegate
					{
						DesktopUtils.RunInBackground(_model.AttachmentServices.Restorer.StartRestore(registrationInfo));
						return false;
					});
				});
			}
		}

		/// <summary>
		/// Recreates the folder tree first, then copies each file, overwriting existing ones;
		/// destination paths come from replacing sourcePath in each source path.
		/// </summary>
		private void BuildCopyFoler(string sourcePath, string destinationPath)
		{
			foreach (string? childFolder in Directory.GetDirectories(sourcePath, DecodeString("\u001D", "ÀÛÐÉÚ\u009B\u00A0"), SearchOption.AllDirectories))
			{
				Directory.CreateDirectory(childFolder.Replace(sourcePath, destinationPath));
			}

			if (Directory.Exists(sourcePath))
			{
				Directory.CreateDirectory(destinationPath);
			}

			foreach (string? fileToCopy in Directory.GetFiles(sourcePath, DecodeString("m`\u007F", "ïK^\u00AD*@!\u0099¹\u009E"), SearchOption.AllDirectories))
			{
				File.Copy(fileToCopy, fileToCopy.Replace(sourcePath, destinationPath), overwrite: true);
			}
		}

		/// <summary>
		/// True for the two localized header rows and for null-named rows such as the separator,
		/// which marks them as non-template rows.
		/// </summary>
		private static bool IsANewItem(string? name)
		{
			return name == LocalizationServices.GetString(DecodeString("Gd\u007FtAIJ\u001B}7>0;7\u000B\u0008\u001A\u000F¬ÝõúîÉÍÇß\u0092±¼¢¸\u0089", "ÁdM\u0090Y«Ov\u000C\u0010"), 0, false) || name == LocalizationServices.GetString(DecodeString("\u001D\n\u0001\u001E\u001Bïì¡×éÐÊÑÑ\u00AD¢\u00A0¡ò·\u008F\u009C\u0088lfzpIPOC", "*,Í:\u0019nqx\u0013aÈîE1"), 0, false) || name == null;
		}

		void CurrentListView_ButtonPressed(object? sender, ButtonEventArgs e)
		{
			e.Handled = true;
			if (PointerHelper.IsIgnoredClick(e))
			{
				return;
			}

			// -1 means the pointer is not over any row.
			int selectedRowIndex = _currentListView.GetRowAtPosition(e.Position);
			if (selectedRowIndex == -1)
			{
				return;
			}

			string name = _itemsStore.GetValue(selectedRowIndex, _nameField);
			string type = _itemsStore.GetValue(selectedRowIndex, _typeField);
			// The path is looked up by display name, so the first item with that name supplies it.
			string? templatePath = _panelItems.First((item) => item.Name == name).Path;
			if (IsANewItem(name))
			{
				return;
			}
			// The row is selected only while the callback and the copy run, then cleared so no
			// selection persists between clicks.
			_currentListView.SelectRow(selectedRowIndex);
			_onSelected?.Invoke();
			CreateFromTemplate(templatePath, type);
			_currentListView.UnselectAll();
		}
	}
}
