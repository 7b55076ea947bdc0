/*
 * Backs a canvas that lets the user attach a new file, built from a template, to the current
 * source item. Template data is static and shared by every instance: LoadTemplates locks, creates
 * the templates folder once, rereads the list when the folder's entry signature changes, and fills
 * the shared ListStore with icons, names and extensions. Attach builds the tab view once, with an
 * optional thought tab and a templates list bound to that store. If attachments cannot be created,
 * Attach shows a header and an upgrade button instead. A click on a list row closes the parent,
 * copies the template into a unique temp folder, adds it as an attachment and then opens it.
 */
using System;
using System.Linq;
using System.IO;
using System.Collections.Generic;
using System.Text;
using Xwt;
using Xwt.Drawing;

using WelreLio.ClientApi;
using WelreLio.CoreLib;
using WelreLio.CoreLib.Attachments;
using WelreLio.CoreLib.Model;
using WelreLio.SysLib.Logging;
using WelreLio.DesktopUi.Thoughts;


namespace WelreLio.DesktopUi
{
	public class NewAttachmentCanvas : Canvas
	{
		#region Fields

		private bool _isInitialized;

		private static readonly ILogger Log = LogManager.GetLogger(DecodeString("Cv@nA[(&a\u00128\u0017\0\u0006\u0016ð©ÏñøâÞÅÙÜ®\u00A0±µ\u0096¾\u0099\u0093\u0099cy", "|!(Qf^l\u0083Þ\u0093s"));

		/// <summary>
		/// These static fields are shared by all instances and are written only inside
		/// LoadTemplates under LoadLock, except _listView, which each Attach call that builds the
		/// UI replaces.
		/// </summary>
		private static bool _folderCreated = false;
		private static bool _listPopulated = false;
		private static List<TemplateItem> _templates = null;
		private static DataField<Image> IconField = new DataField<Image>();
		private static DataField<string> NameField = new DataField<string>();
		private static DataField<string> ExtensionField = new DataField<string>();
		/// <summary>
		/// The store has three columns (icon, name and extension), and OnListButton reads rows back
		/// through the same fields.
		/// </summary>
		private static ListStore _store = new ListStore(IconField, NameField, ExtensionField);
		/// <summary>
		/// Holds the concatenated entry paths seen by the last HasFolderChanged call; null until
		/// the first call, so that first call always reports a change.
		/// </summary>
		private static string _folderSignature = null;
		private static ListView _listView;
		private static Image _folderIcon;
		private static object LoadLock = new object();

		private ThoughtSelectorView _thoughtView;
		private BrainClient _client;
		private BrainSession _session;
		private IAttachmentSource _attachmentSource;
		private HBox _headerBox;
		private Action _closeAction;
		private EventHandler _changedHandler;

		#endregion

		#region Properties

		/// <summary>
		/// Returns the content of the tab at index 1 only when it is a ThoughtSelectorView. It
		/// returns null before Attach has built the tab view and when there are fewer than two
		/// tabs.
		/// </summary>
		public ThoughtSelectorView ThoughtSelector
		{
			get
			{
				if (_tabView == null)
					return null;

				if (_tabView.GetTabs().Count >= 2)
				{
					var content = _tabView.GetTabs()[1].Content;

					if (content is ThoughtSelectorView thoughtSelector)
						return thoughtSelector;
				}

				return null;
			}
		}

		#endregion

		#region Constructor
		public const int TabViewWidth = 450;
		private const double MinimumTabWidth = 60;
		private const int ListIconSize = 16;
		private FlatTabView _tabView;

		/// <summary>
		/// Only stores its arguments; Attach builds the child widgets later.
		/// </summary>
		public NewAttachmentCanvas(BrainClient client, BrainSession session, Action closeAction)
		{
			_client = client;
			_session = session;
			_closeAction = closeAction;
			Margin = 20;
		}

		#endregion

		/// <summary>
		/// Derives a seed by adding the first four key chars, then XORs each text char with (seed +
		/// index*7) % 255. Example: seed 100 gives mask 114 at index 2.
		/// </summary>
		private static string DecodeString(string text, string key)
		{
			var seed = (char)(key[0] + key[1] + key[2] + key[3]);
			var chars = text.ToCharArray();
			for (var index = 0; index < chars.Length; index++)
			{
				chars[index] = (char)(chars[index] ^ ((seed + (index * 7)) % 255));
			}

			return new string(chars);
		}

		#region Load Methods

		/// <summary>
		/// The flag is set before the directory is created, so a failing CreateDirectory is not
		/// retried on the next load.
		/// </summary>
		private static void EnsureTemplateFolder()
		{
			_folderCreated = true;
			Directory.CreateDirectory(DesktopApp.Folders.GetTemplatesFolder());
		}

		/// <summary>
		/// Builds the list in this order: a header, then one item per entry in the templates
		/// folder, then a null-name separator, another header and the accessor's default templates.
		/// The first header and the separator appear only if the folder had any entries, including
		/// skipped ones.
		/// </summary>
		private static List<TemplateItem> ReadTemplates()
		{
			var fileTypeAccessor = DesktopApp.Services.Resolve<IFileTypeAccessor>();
			var templates = new List<TemplateItem>();

			var entries = new List<string>(Directory.GetFileSystemEntries(DesktopApp.Folders.GetTemplatesFolder()));

			templates = new List<TemplateItem>();

			foreach (var path in entries)
			{
				// Entries whose file name starts with the given prefix are left out of the list.
				if (Path.GetFileName(path).StartsWith(DecodeString("ã", "Ó\u0085×\u009CÞÏÆ"), StringComparison.InvariantCulture))
					continue;

				var extension = Path.GetExtension(path);

				var fileName = Path.GetFileName(path);

				Image image = null;

				// When icons are not loaded eagerly, the icon stays null and PopulateStore fills
				// it on the first population.
				if (PlatformInfo.LoadsIconsEagerly)
					image = DesktopApp.Icons.GetFileIcon(path, null);

				templates.Add(new TemplateItem(extension, fileName, image, path));
			}

			if (entries.Any())
			{
				// add divider to parent pages
				templates.Insert(0, new TemplateItem(null, Localizer.GetText(DecodeString("ü©\u00A0¹º\u008C\u008DÞ¶\u008ArlwsOL^C\u0010\u0011)>*\r\t\u001B\u0013(÷îà", "T[m¢\u0008ò\u0087&qàJ"), 0, false), null, null));

				templates.Add(new TemplateItem(null, null, null, null));
			}

			templates.Add(new TemplateItem(null, Localizer.GetText(DecodeString("\u0080¥¼µ¾\u0088\u0089Úºw~p{wKHZOl\u001D5:.\t\r\u0007\u001FÒñüâøÉ", "ÑB<s\u001B)_p¸\u0099\u0003y"), 0, false), null, null));

			var defaultTemplates = fileTypeAccessor.GetDefaultTemplates();
			foreach (var template in defaultTemplates)
				templates.Add(template);

			return templates;
		}

		#endregion

		#region UI Methods

		/// <summary>
		/// Clears and refills the shared store from _templates. Header and separator rows get
		/// resource icons, other rows get their own icon or the folder icon scaled to ListIconSize.
		/// </summary>
		private static void PopulateStore()
		{
			if (_folderIcon == null)
			{
				_folderIcon = DesktopApp.Icons.FromResource(DecodeString("VauUlDE]\u0014\u0005-<=)\u000B\u001B\\0íæéðï\u008DëÕÜþ²¹µ¸\u008A\u0084\u0095\u0099\u008A(K}wG\u0007@YY", "°\u0095\n±\u000Bé\u0087"));
			}

			_store.Clear();

			foreach (var item in _templates)
			{
				var row = _store.AddRow();

				try
				{
					// Icons are fetched only on the first population; later repopulations reuse
					// the Icon already set on each item.
					if (!_listPopulated && !PlatformInfo.LoadsIconsEagerly)
					{
						item.Icon = DesktopApp.Icons.GetFileIcon(
								item.Path, null);
					}

					if (IsHeaderOrSeparator(item.Name))
					{
						_store.SetValue(row, IconField, item.Name == null ? DesktopApp.Icons.FromResource(DecodeString("", "")) : DesktopApp.Icons.FromResource(DecodeString("óÆÐþ±«¸¶ñ¢\u0088\u0087\u0090wea6VKLS^1g\u0004>3\0\0\u001A\u0014ä¦Ë÷ä\u008AÛÜÞ", "*®I\u0085\u009FËú[")));
					}
					else if (item.Icon != null)
					{
						_store.SetValue(row, IconField,
							item.Icon.WithBoxSize(ListIconSize));
					}
					else
					{
						_store.SetValue(row, IconField,
							_folderIcon.WithBoxSize(ListIconSize));
					}
				}
				catch (Exception ex)
				{
					Log.Error(LogText.Format(DecodeString("4\u0018éëëñ¼×Å\u0091ÔÐ§©ô²\u0081\u0086\u009E×\u0098i\u007F4oGD@[_1)s", "ý\u0098\"¹\tßªñ") + item.Path + DecodeString("ýÉË", "") + ex.Message));
				}

				_store.SetValue(row, NameField, item.Name);
				_store.SetValue(row, ExtensionField, item.Extension);
			}

			_listPopulated = true;
		}

		#endregion

		#region State Signature

		/// <summary>
		/// Joins every entry path, each followed by a separator string, and compares the result
		/// with the stored signature. It also updates that signature, so calling it twice in a row
		/// returns false the second time.
		/// </summary>
		private static bool HasFolderChanged()
		{
			var signatureBuilder = new StringBuilder();

			foreach (var file in Directory.GetFileSystemEntries(DesktopApp.Folders.GetTemplatesFolder()))
				signatureBuilder.Append(file + DecodeString("Ù", "å£\u001C.0Á\u008BÉî"));

			var signature = signatureBuilder.ToString();

			if (signature != _folderSignature)
			{
				_folderSignature = signature;
				return true;
			}

			return false;
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Loads the static template list
		/// </summary>
		public static void LoadTemplates()
		{
			// HasFolderChanged runs before the null check, so the signature is refreshed on every
			// call. The store is filled only when the call does not require invoking onto the UI
			// thread, so a load from another thread leaves the store unfilled until a later call.
			lock (LoadLock)
			{
				if (!_folderCreated) EnsureTemplateFolder();

				var needsPopulate = !_listPopulated;

				if (HasFolderChanged() || _templates == null)
				{
					_templates = ReadTemplates().ToList();
					needsPopulate = true;
				}

				if (needsPopulate && !Application.InvokeRequired)
					PopulateStore();
			}
		}

		#endregion

		#region Event Overrides

		protected override void OnBoundsChanged()
		{
			UpdateChildBounds();
		}

		#endregion

		#region Attach Method

		/// <summary>
		/// Builds the widgets when first called, and again whenever the selected tab is no wider
		/// than MinimumTabWidth. It then records the source and shows either the tab view or the
		/// header, depending on whether attachments can be created.
		/// </summary>
		public void Attach(IAttachmentSource source, bool selectThoughtTab)
		{
			if (!_isInitialized || _tabView.SelectedTab.Bounds.Width <= MinimumTabWidth)
			{
				_isInitialized = true;

				PanelStyle.Apply(this);

				_headerBox = new HBox();
				AddChild(_headerBox);

				_tabView = new FlatTabView();
				_tabView.StretchTabs = true;
				_tabView.WidthRequest = TabViewWidth;
				_tabView.ExpandVertical = true;
				AddChild(_tabView);

				// see first item
				FlatTab thoughtTab = null;

				if (BrainManager.ActiveBrain != null)
				{
					var brainId = BrainManager.ActiveBrain.BrainId;

					// The thought tab is added only for an active brain whose id is non-null and
					// not the placeholder; otherwise only the templates tab exists and is
					// selected.
					if (brainId != null && brainId != KnownIds.Brains.Placeholder)
					{
						_thoughtView = new ThoughtSelectorView(-1, true, true, brainId.Value);
						thoughtTab = _tabView.AddTab(
							Localizer.GetText(DecodeString("Ò÷ñÒÈÚÏ\u0094\u00A0µ\u00A0ð¤\u0088\u0097ÔKgrxf", "¦®\u008B°¡3"), 0, false),
							_thoughtView);
					}
				}
				// end

				_listView = new ListView();
				var templatesTab = _tabView.AddTab(
					Localizer.GetText(DecodeString("", "f[û#ïZÓ\u0017\u0018RåoC"), 0, false), _listView);

				_listView.HeadersVisible = false;
				_listView.DataSource = _store;
				_listView.Columns.Add("", IconField, NameField);
				// Both press and release go to the same handler, which marks each event as
				// handled.
				_listView.ButtonPressed += OnListButton;
				_listView.ButtonReleased += OnListButton;

				// select first child page
				_tabView.SelectedTab =
					selectThoughtTab && thoughtTab != null
					? thoughtTab
					: templatesTab;
			}

			_attachmentSource = source;

			if (!DesktopApp.CanCreateAttachments)
			{
				// Show header
				PanelStyle.Apply(_headerBox);

				// The number of links to the source decides which of the two localized header
				// texts is shown.
				var linkCount = _client.GetLinks(source.Id, source.EntityKind, false, false).Item.Count();

				var headerText = linkCount > 0
					? Localizer.GetText(DecodeString("\u0089¤¸\u0081®\u0096\u0090ua`x3qE^P-.:08\"\u001E\u0005\u0019\u001CîàñõÖÚùÙî·£", ":\u0089Ñ:ê_\u000C\u009FÚÎ"), 0, false)
					: Localizer.GetText(DecodeString("", ""), 0, false);

				var headerLabel = new HeaderLabel(headerText) { MarginBottom = 2 };

				_headerBox.PackStart(headerLabel);

				var upgradeButton = new ImageButton(DesktopApp.Icons.FromResource(DecodeString(":\u001D\u0019Áøðññ\u0088éÑÈ©½¿§ð¬\u0081\u0092\u009Dgz>GlJ\u0002CT&", "Ö2%@\u0012J\n\u0093")), ButtonStyle.Flat) { ExpandVertical = false };
				upgradeButton.Clicked += (sender, args) =>
					DesktopApp.ShowUpgradeDialog(null, false);

				_headerBox.PackStart(upgradeButton);

				_tabView.Visible = false;
			}
			else
			{
				_tabView.Visible = true;
			}

			UpdateChildBounds();
		}

		#endregion

		/// <summary>
		/// Sets the view bounds based on visibility
		/// </summary>
		private void UpdateChildBounds()
		{
			// Only the visible child gets the canvas bounds; this is called on every bounds change
			// and at the end of Attach.
			if (DesktopApp.CanCreateAttachments)
				SetChildBounds(_tabView, Bounds);
			else
				SetChildBounds(_headerBox, Bounds);
		}

		#region Utility Methods

		/// <summary>
		/// Each call uses a fresh GUID-named temp folder, so repeated templates never collide. A
		/// null template path creates an empty file. A path that is neither a file nor a folder is
		/// logged and no attachment is added.
		/// </summary>
		private void CreateAttachmentFromTemplate(string templatePath, string extension)
		{
			string fileName = DesktopUtil.GetAttachmentFileName(_attachmentSource.Name,
				Localizer.GetText(DecodeString("êßÙÊ\u00A0¢§\u008C\u0088\u008D\u0098Ø¼ah=^DNNCQ0\u00057.!\u0013\u001A\u0014\u001FëçôöëàÄØÞ\u008C¨½²", "áÖ\\\u0094I"), 0, false)) + extension;

			var tempFolder = Path.Combine(DesktopApp.TempFiles.GetTempFolder(), Guid.NewGuid().ToString());

			Directory.CreateDirectory(tempFolder);

			var targetPath = Path.Combine(tempFolder, fileName);

			if (templatePath != null)
			{
				if (File.Exists(templatePath))
				{
					File.Copy(templatePath, targetPath, true);
				}
				else if (Directory.Exists(templatePath))
				{
					CopyFolder(templatePath, targetPath);
				}
				else
				{
					Log.Error(LogText.Format(DecodeString("~TUO*, >B\u0007\u001F\u0003^ããæôÅ\u0088ÎÂ\u009D", "") + templatePath + DecodeString("\u001C", "")));
					return;
				}
			}
			else
			{
				File.Create(targetPath).Dispose();
			}

			// Checked on the temp copy before import; web links are added but not opened.
			var isWebLink = FileKinds.IsWebLink(targetPath);

			// Imports the temp path in Copy mode, then looks up the created attachment. The file
			// is opened only after the source thought has been activated and a timeout of 5 has
			// passed.
			var attachmentRef = _client.AddAttachment(_attachmentSource,
				_session.Controller.CreateImportSource(ImportSourceKind.Files, new[] { targetPath }),
				AttachmentImportMode.Copy, false, new[] { targetPath });

			var attachment = _session.GetAttachment(attachmentRef);

			if (attachment != null && !isWebLink)
			{
				_session.Controller.Navigation.ActivateThought(_attachmentSource.Id, null,
					() =>
					{
						DesktopUtil.AddTimeout(5, () =>
						{
							DesktopUtil.OpenFile(_client.Storage.Attachments.GetFilePath(attachment));

							return false;
						});
					});
			}
		}

		/// <summary>
		/// Copy file and folder to </summary>
		/// <param name="sourcePath">Absolute path to source file or folder</param>
		/// <param name="destinationPath">Absolute path to recipient folder</param>
		private void CopyFolder(string sourcePath, string destinationPath)
		{
			// Get the subfolders in the folder we want to copy
			foreach (var dirPath in Directory.GetDirectories(sourcePath,
						DecodeString("Ç", "tÁ\u00807\u00A0þ°"), SearchOption.AllDirectories))

				// Copy these over to the new directory we created
				Directory.CreateDirectory(dirPath.Replace(sourcePath, destinationPath));

			// If the folder does exist then still create the new folder. This covers new folders and subfolders
			if (Directory.Exists(sourcePath))
				Directory.CreateDirectory(destinationPath);

			// Target paths are made by replacing sourcePath with destinationPath in each found
			// path; all files found recursively are copied, overwriting existing ones.
			foreach (string filePath in Directory.GetFiles(sourcePath,
				DecodeString(" ?2", ""), SearchOption.AllDirectories))

				File.Copy(filePath, filePath.Replace(sourcePath, destinationPath), true);
		}

		#endregion

		#region UI Events

		/// <summary>
		/// Treats null (the separator) and two localized texts as non-selectable rows.
		/// </summary>
		private static bool IsHeaderOrSeparator(string name)
		{
			return name == Localizer.GetText(DecodeString("\n?:3\u0004\u0002\u0017TÀüû÷þÌÆ××´é\u009A°±\u0093\u0086\u0090\u008CeTwfhFG", ""), 0, false) || name == Localizer.GetText(DecodeString("", "í\u0007òêhzÉ"), 0, false) || name == null;
		}

		private void OnListButton(object sender, ButtonEventArgs args)
		{
			args.Handled = true;

			// Don't open item if we are just showing a context menu
			if (MouseUtil.IsContextMenuTrigger(args))
			{
				return;
			}

			// A position outside any row gives -1 and the click is ignored.
			var rowIndex = _listView.GetRowAtPosition(args.Position);

			if (rowIndex == -1)
				return;

			var name = _store.GetValue(rowIndex, NameField);
			var extension = _store.GetValue(rowIndex, ExtensionField);

			// The path is taken from the first template whose Name equals the row's name, so rows
			// with duplicate names resolve to the first match.
			var templatePath = _templates.First(template => template.Name == name).Path;

			if (IsHeaderOrSeparator(name))
				return;

			// Select row
			_listView.SelectRow(rowIndex);

			// Close our parent
			_closeAction?.Invoke();

			// Create attachment from template
			CreateAttachmentFromTemplate(templatePath, extension);

			// Clears the selection after the attachment has been created.
			_listView.UnselectAll();
		}

		#endregion
	}
}
