/*
 * Shows a panel that creates a new attachment for a source from a template file or folder, next to
 * an optional tab of existing attachments. Templates come from a templates directory plus those
 * from IFileTypeAccessor. They are cached in static fields and written into a static ListStore
 * that every panel instance shares. RefreshTemplates reloads them whenever the directory listing
 * changes. Populate builds the tab strip and records the source; a click on a template row leads
 * to CreateFromTemplate, which copies the template into a temporary folder, imports it and opens
 * it after saving. When attachments can't be created, a message and a button that calls
 * Desktop.ShowUpgrade replace the tabs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Xwt;
using Xwt.Drawing;
using System.IO;

namespace WelreLio.AttachmentPanels
{
	public class NewAttachmentPanel : Canvas
	{
		/// <summary>
		/// Set by the first Populate. Until then _tabs is null, and Populate's short-circuit relies
		/// on this flag so it never reads _tabs.SelectedTab before the strip exists.
		/// </summary>
		bool _created;
		AttachmentViews.AttachmentListView _attachmentsView;
        WelreLio.Client.BrainClient _client;
        AttachmentController _controller;
		WelreLio.Core.Attachments.IAttachmentSource _source;
		public const int PanelWidth = 450;
		/// <summary>
		/// Populate rebuilds all children when the selected tab is this wide or narrower: a tab 60
		/// wide triggers a rebuild, one 61 wide does not.
		/// </summary>
		const double MinTabWidth = 60;

		TabStrip _tabs;
        
        const int IconSize = 16;

        /// <summary>
        /// Static, so every panel's click handler reads rows from the list built by the most recent
        /// rebuild.
        /// </summary>
        static ListView _templateList;
        static Image _defaultIcon;

        Xwt.HBox _messageBox;
        Action _onTemplateChosen;
        EventHandler _changedHandler;

        /// <summary>
        /// Yields null when _tabs is null, since the null-conditional comparison is then false, and
        /// also when fewer than two tabs exist.
        /// </summary>
        public AttachmentViews.AttachmentListView CurrentAttachmentsView => _tabs?.GetTabs().Count >= 2 ? _tabs.GetTabs()[1].Content as AttachmentViews.AttachmentListView
            : null;

        public NewAttachmentPanel(WelreLio.Client.BrainClient client, AttachmentController controller, Action onTemplateChosen)
        {
            _client = client;
            _controller = controller;
            _onTemplateChosen = onTemplateChosen;
            Margin = 20;
        }
        /// <summary>
        /// Shared by all instances, so the directory is created at most once per process through
        /// RefreshTemplates.
        /// </summary>
        static bool _directoryEnsured = false;
        static void EnsureTemplatesDirectory()
        {
            _directoryEnsured = true;
            Directory.CreateDirectory(Desktop.Paths.TemplatesDirectory());
        }

		/// <summary>
		/// Builds the ordered list. Directory entries with a certain name prefix are skipped. When
		/// the directory has any entries (skipped ones count too), a translated heading goes first
		/// and a null-named item after them. Another translated item and the accessor's templates
		/// follow.
		/// </summary>
		static List<TemplateItem> LoadTemplates()
		{
			var accessor = Desktop.Services.Get<IFileTypeAccessor>();
			var entries = new List<string>(Directory.GetFileSystemEntries(Desktop.Paths.TemplatesDirectory()));
			var templates = new List<TemplateItem>();
			foreach (var entry in entries)
			{
				if (Path.GetFileName(entry).StartsWith(Unscramble("~", ""), StringComparison.InvariantCulture))
					continue;
				var extension = Path.GetExtension(entry);
				var name = Path.GetFileName(entry);
				Image icon = null;
				// With preloading off, icons stay null here and FillTemplateStore loads them on
				// its first fill.
				if (WelreLio.Core.Platform.PreloadIcons)
					icon = Desktop.Icons.ForFile(entry);
				templates.Add(new TemplateItem(extension, name, icon, entry));
			}
			if (entries.Any())
			{
				templates.Insert(0, new TemplateItem(null, WelreLio.Core.Language.Translate(Unscramble("", "ì³@½4Ve"), 0, false), null, null));
				templates.Add(new TemplateItem(null, null, null, null));
			}
			templates.Add(new TemplateItem(null, WelreLio.Core.Language.Translate(Unscramble("", "âÊ\u001C])×"), 0, false), null, null));
			foreach (var item in accessor.GetTemplates())
				templates.Add(item);
			return templates;
		}

		/// <summary>
		/// Joins every entry path with a fixed separator and compares the result with the stored
		/// listing, storing the new one before returning true. The first call is always true
		/// because _lastListing starts null; a repeat call with no change returns false.
		/// </summary>
		static bool TemplatesChanged()
		{
			var sb = new StringBuilder();
			foreach (var i in Directory.GetFileSystemEntries(Desktop.Paths.TemplatesDirectory()))
			{
				sb.Append(i + Unscramble("r", "½GN%ÜùiQ]\u0012\u0092"));
			}

			var val = sb.ToString();
			if (val != _lastListing)
			{
				_lastListing = val;
				return true;
			}
			return false;
        }

		public static void RefreshTemplates()
		{
            // The lock guards the static template state shared by every panel.
            lock (_lock)
            {
                if (!_directoryEnsured)
                {
                    EnsureTemplatesDirectory();
                }
                // A refill is also needed when the store was never filled, even if the templates
                // were not reloaded.
                bool refill = !_storeFilled;
                if (TemplatesChanged() || _templates == null)
                {
                    _templates = LoadTemplates().ToList();
                    refill = true;
                }

                // The store is only filled when no invoke is required. A call from another thread
                // leaves _storeFilled false, so the next call on the UI thread fills the store
                // even if the listing is unchanged.
                if (refill && !Xwt.Application.InvokeRequired)
                {
                    FillTemplateStore();
                }
            }
		}

		/// <summary>
		/// Rebuilds the shared store row by row from _templates, so _templates must already be
		/// loaded.
		/// </summary>
		static void FillTemplateStore()
		{
            if (_defaultIcon == null)
            {
                _defaultIcon = Desktop.Icons.Load(Unscramble("", "\u0085J*[R\tÍAr\u0015"));
            }
            TemplateStore.Clear();
            foreach (var i in _templates)
            {
                var row = TemplateStore.AddRow();
                try
                {
                    // Icons for non-preloaded templates are loaded only on the first fill; later
                    // fills reuse the icon stored on each item.
                    if ( !_storeFilled && !WelreLio.Core.Platform.PreloadIcons)
                {
                    i.Icon = Desktop.Icons.ForFile(i.Path);
                }

                // Heading rows, including the null-named one, get fixed icons: one for the null
                // name and another for named headings.
                if (IsHeader(i.Name))
                {
                    TemplateStore.SetValue(row, IconField, i.Name == null ? Desktop.Icons.Load(Unscramble("", "")) : Desktop.Icons.Load(Unscramble("ÜçóßÖÊÛ×î\u0083«¦·\u0097\u0085\u0081ÖIjoryP\u0004eQR#!=5\u0007G4\u0016\u0007«üýý", "")));
                }
                else if (i.Icon != null)
                {
                    TemplateStore.SetValue(row, IconField, i.Icon.WithBoxSize(IconSize));
                }
                else
                {
                    TemplateStore.SetValue(row, IconField, _defaultIcon.WithBoxSize(IconSize));
                }
                }
                catch (Exception ex)
                {
                    _log.Error(WelreLio.Sys.Logging.LogFormat.Format(Unscramble("| !#39D\u001F\u001DYìèïñ¼ÊÉÞÖ\u009F\u00A0¢¦û\u0096\u008C\u009D\u0087\u0092gyq;", ";8\u0016°á0ù@\u0017\u000C") + i.Path + Unscramble("ÒÔ!", "e\u000Eá\u009DF/ü]F") + ex.Message));
			    }
			    TemplateStore.SetValue(row, NameField, i.Name);
                TemplateStore.SetValue(row, ExtensionField, i.Extension);
            }
            _storeFilled = true;
        }

        protected override void OnBoundsChanged()
        {
            LayoutChildren();
        }

        /// <summary>
        /// Only one of the two children is given the bounds; the other keeps whatever bounds it
        /// had.
        /// </summary>
        void LayoutChildren()
        {
            if (Desktop.CanCreateAttachments)
            {
                SetChildBounds(_tabs, Bounds);
                return;
            }
            SetChildBounds(_messageBox, Bounds);
        }

        /// <summary>
        /// The seed is the sum of the first four key characters. Each character is XORed with (seed
        /// + 7i) mod 255, because % binds tighter than ^. With a seed of 100, characters 0, 1 and 2
        /// are XORed with 100, 107 and 114. Running it again with the same key restores the input.
        /// </summary>
        static string Unscramble(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }

		/// <summary>
		/// Each call uses a fresh GUID folder, so the derived name never collides with earlier
		/// creations. A null templatePath produces an empty file. A path that is neither a file nor
		/// a folder is logged and nothing is imported.
		/// </summary>
		void CreateFromTemplate(string templatePath, string extension)
		{
			var newName = UiHelpers.ToFileName(_source.Name, WelreLio.Core.Language.Translate(Unscramble("", ""), 0, false)) + extension;

			var dir = Path.Combine(Desktop.TempFolder.Get(), Guid.NewGuid().ToString());
			Directory.CreateDirectory(dir);
			var fileName2 = Path.Combine(dir, newName);


			if (templatePath != null)
			{
				if (File.Exists(templatePath))
					File.Copy(templatePath, fileName2, true);
				else if (Directory.Exists(templatePath))
					CopyDirectory(templatePath, fileName2);
				else
                {
					_log.Error(WelreLio.Sys.Logging.LogFormat.Format(Unscramble("", "") + templatePath + Unscramble("I", "")));
					return;
				}
			}
			else
				File.Create(fileName2).Dispose();
			var isFolder = WelreLio.Core.FileTypes.IsFolder(fileName2);
			var result = _client.AddAttachments(_source, _controller.Builder.FromFiles(WelreLio.Core.Attachments.AttachmentKind.InternalFile, new string[] { fileName2 }), WelreLio.Client.ImportMode.Copy, false, new string[] { fileName2 });
			var attachment = _controller.GetAddedAttachment(result);
			// Only files are opened; folder templates are imported but not opened. Opening waits
			// until the source is saved, then runs through RunLater with a delay of 5 and opens
			// the stored attachment's path rather than the temporary file.
			if (attachment != null && !isFolder)
			{
				_controller.Builder.Sync.WhenSaved(_source.Id, null, () =>
				{
					UiHelpers.RunLater(5, () =>
					{
						UiHelpers.OpenFile(_client.Storage.Attachments.GetFilePath(attachment));
						return false;
					});
				});
			}
		}

        /// <summary>
        /// Creates each subdirectory under the target by swapping the path prefix, then the target
        /// itself, then copies every file, overwriting existing ones.
        /// </summary>
        void CopyDirectory(string sourceDir, string targetDir)
        {
            foreach (var dirPath in Directory.GetDirectories(
                sourceDir,
                Unscramble("\u000B", ""),
                SearchOption.AllDirectories))
                Directory.CreateDirectory(dirPath.Replace(sourceDir, targetDir));
            if (Directory.Exists(sourceDir))
                Directory.CreateDirectory(targetDir);

            foreach (var newPath in Directory.GetFiles(
                sourceDir,
                Unscramble("¾µ\u0088", ""),
                SearchOption.AllDirectories))
                File.Copy(newPath, newPath.Replace(sourceDir, targetDir), true);
        }

        static bool IsHeader(string name) => name == WelreLio.Core.Language.Translate(Unscramble("", "3äÙÔv\u0083M,\u0002Û:\u0089Äu"), 0, false) || name == WelreLio.Core.Language.Translate(Unscramble("Fc~w@FK\u0018|0?3:\u0008\n\u000B\u001B\u0008\u00ADÞôõïÊÌÀÞ\u0097ºµ¥", "Í´\u0099è"), 0, false) || name == null;
        /// <summary>
        /// A full rebuild happens only on the first call or after the selected tab has collapsed.
        /// Other calls just update _source, the message box and tab visibility. selectCurrent
        /// chooses the attachments tab only when a thought is active, which is the only case in
        /// which that tab exists.
        /// </summary>
        public void Populate(WelreLio.Core.Attachments.IAttachmentSource source, bool selectCurrent)
        {
            if (!_created || _tabs.SelectedTab.Bounds.Width <= MinTabWidth)
            {
                _created = true;
                WidgetUtils.ClearChildren(this);
                _messageBox = new HBox();
                AddChild(_messageBox);
                _tabs = new TabStrip()
                {
                    Vertical = true,
                    WidthRequest = PanelWidth,
                    ExpandVertical = true
                };
                AddChild(_tabs);
                TabStripItem startItem = null;
                if (BrainSession.Current != null)
                    if (BrainSession.Current.ActiveThoughtId != WelreLio.Client.Ids.Constants.NoThought)
                    {
                        var d1 = BrainSession.Current.ActiveThoughtId;
                        var id = d1.Value;
                        _attachmentsView = new AttachmentViews.AttachmentListView(-1, true, true, id);
                        startItem = _tabs.AddTab(WelreLio.Core.Language.Translate(Unscramble("Fc}nDF[`T!<|\u0018\u0004\u0003@<\u0012áåé", ""), 0, false), _attachmentsView);
                    }

                _templateList = new ListView();
                var items = _tabs.AddTab(WelreLio.Core.Language.Translate(Unscramble("Da{hFDEnV#:z\u001A\u0006\r^4\u000CàíçÿçÁÃÓû¶¤¿\u008D\u0085\u008A\u009E\u0099\u009Dpn", "C9CGrDW"), 0, false), _templateList);
                _templateList.HeadersVisible = false;
                _templateList.DataSource = TemplateStore;
                _templateList.Columns.Add("", IconField, NameField);

                _templateList.ButtonPressed += OnTemplateListButton;
                _templateList.ButtonReleased += OnTemplateListButton;
                _tabs.SelectedTab = selectCurrent && startItem != null ? startItem : items;
            }
            _source = source;
            if (!Desktop.CanCreateAttachments)
            {
                WidgetUtils.ClearChildren(_messageBox);
                string newOrOpen;
                // The message wording depends on whether the source already has attachments.
                if (_client.GetAttachments(source.Id, source.BrainId, false, false).Item.Count() > 0)
                    newOrOpen = WelreLio.Core.Language.Translate(Unscramble("", ""), 0, false);
                else
                    newOrOpen = WelreLio.Core.Language.Translate(Unscramble("\u0083¾¶¿¤\u008C\u0086\u0082\u0094jb=\\HDJwI0*11\r\u0002\0\u0001\u000FÂäõÝéÃÃÀÈ\u008B§\u0080¥±", "ñ¨\u0092\u0098@!\\Â°£}Z°"), 0, false);
                var nestedNodeMessage = new WrappedLabel(newOrOpen) { MarginBottom = 2 };
                _messageBox.PackStart(nestedNodeMessage);
                var nestedChoose = new ImageButton(Desktop.Icons.Load(Unscramble("Epzd_UR,g\u00142-\u000E\u0018\u001C\n¯Áâ÷úÁØ\u009Cé²¨à¥²\u0084", "Â\u000EuÊóÙõ\u0088\";°!")), ButtonStyle.Flat)
                { ExpandVertical = false };
                nestedChoose.Activated += (sender, e) =>
                {
                    Desktop.ShowUpgrade(null, false);
                };
                _messageBox.PackStart(nestedChoose);
                _tabs.Visible = false;
            }
            else _tabs.Visible = true;
            LayoutChildren();
        }

        /// <summary>
        /// Wired to both press and release. The event is marked handled before ClickFilter decides
        /// whether to ignore it.
        /// </summary>
        void OnTemplateListButton(object sender, ButtonEventArgs e)
        {
            var args = e;
            args.Handled = true;
            if (ClickFilter.ShouldIgnore(args))
            {
                return;
            }

            var rowIndex = _templateList.GetRowAtPosition(args.Position);
            if (rowIndex == -1)
                return;

            var name = TemplateStore.GetValue(rowIndex, NameField);
            var extension = TemplateStore.GetValue(rowIndex, ExtensionField);
        
            // Matches by display name, so when names repeat, the first matching item's path is
            // used.
            var choiceInfo = _templates.First(t => t.Name == name);

            // Heading rows and the null-named row cannot be chosen.
            if (IsHeader(name))
            {
                return;
            }
            // The row stays selected while the callback and the creation run, then the selection
            // is cleared.
            _templateList.SelectRow(rowIndex);
            if (_onTemplateChosen != null)
                _onTemplateChosen();
            CreateFromTemplate(choiceInfo.Path, extension);
            _templateList.UnselectAll();
        }

		/// <summary>
		/// Columns of the static store that every panel's template list binds to.
		/// </summary>
		static Xwt.DataField<Image> IconField = new DataField<Image>();
		static Xwt.DataField<string> NameField = new DataField<string>();
		static Xwt.DataField<string> ExtensionField = new DataField<string>();
		static ListStore TemplateStore = new ListStore(new IDataField[] { IconField, NameField, ExtensionField });
		static string _lastListing = null;
        static readonly WelreLio.Sys.Logging.ILogger _log = WelreLio.Sys.Logging.LogManager.GetLogger(Unscramble("ªnhViC@^\u0019z ?8.\u000E\u0018A7\u0019àÊæíÁÄÆØÙ\u00AD¾\u0086±»\u0081\u0088\u0080", ")\\\u000Bn9Ê\u008Ez"));
        static bool _storeFilled = false;
        /// <summary>
        /// Replaced only inside RefreshTemplates under _lock.
        /// </summary>
        static List<TemplateItem> _templates = null;
        static object _lock = new object();
    }
}
