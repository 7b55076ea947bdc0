/*
 * Builds a panel for adding an attachment to a source. It shows a tab listing template files and
 * folders from the templates folder, followed by known file types, plus a cloud file browser tab
 * when the active brain has a cloud id that is not the local brain id. The template list lives in
 * static state (items, ListStore, ListView) shared by every instance: RefreshTemplates rebuilds
 * the items under a lock when the folder listing changes, and fills the store only on the UI
 * thread. ShowFor must run before the list is usable, because it builds the tab view, binds the
 * shared ListView to the store and wires the click handlers. Choosing a row copies the template,
 * or creates an empty file, into a fresh temp folder, adds it as an attachment and opens it after
 * a sync. Without the pro edition an upgrade panel takes the place of the tabs.
 */
using Xwt.Drawing;
using Newtonsoft.Json;
using Xwt;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using WelreLio.Views;
using WelreLio;
using WelreLio.Core.Attachments;
using WelreLio.Data;
using WelreLio.Core;
using WelreLio.Diagnostics.Logging;
namespace WelreLio.Views
{
    public class AttachmentView : Canvas
    {
        /// <summary>
        /// Set by the first ShowFor, which builds the tab view; until then _tabView is null.
        /// </summary>
        private bool _initialized = false;
        private Views.CloudViews.FileBrowser _fileBrowser = null;
        /// <summary>
        /// Looks only at the second tab and returns its content when that content is a FileBrowser;
        /// with fewer than two tabs, no tab view, or other content it returns null.
        /// </summary>
        public Views.CloudViews.FileBrowser BrowserView
        {
            get
            {
                if (this._tabView != null)
                {
                    if (this._tabView.GetTabs().Count >= 2)
                    {
                        var content = this._tabView.GetTabs()[1].Content;
                        if (content is Views.CloudViews.FileBrowser)
                            return content as Views.CloudViews.FileBrowser;
                    }
                }
                return null;
            }
        }
        /// <summary>
        /// Only stores the collaborators; no children exist until ShowFor runs.
        /// </summary>
        public AttachmentView(WelreLio.Data.DataManager dataManager, BrainSession brain, Action onItemChosen)
        {
            this._dataManager = dataManager;
            this._brain = brain;
            this._onItemChosen = onItemChosen;
            this.Margin = 20;
        }
        public const int DefaultWidth = 450;
        private const double MinimumTabWidth = 60;
        private TabView _tabView = null;
        private const int IconSize = 16;
        /// <summary>
        /// Static, so every AttachmentView shares one list widget, and each ShowFor that rebuilds
        /// replaces it for all instances.
        /// </summary>
        private static ListView _listView = null;
        private static Xwt.Drawing.Image _defaultIcon;
        /// <summary>
        /// Holds the non-pro message and upgrade button; ArrangeContent shows it instead of the tab
        /// view outside the pro edition.
        /// </summary>
        private HBox _upgradePanel = null;
        private WelreLio.Data.DataManager _dataManager;
        private BrainSession _brain;
        /// <summary>
        /// The source that new attachments are added to, replaced on each ShowFor call.
        /// </summary>
        private IAttachmentSource _attachmentSource;
        private Action _onItemChosen;
        /// <summary>
        /// Creates the templates folder if needed and records that this was done, so
        /// RefreshTemplates calls it only once per process.
        /// </summary>
        private static void EnsureTemplatesFolder()
        {
            AttachmentView._templatesFolderCreated = true;
            Directory.CreateDirectory(DesktopApp.Folders.GetTemplatesFolder());
        }
        /// <summary>
        /// Builds the row list in display order. First come the folder's entries, skipping those
        /// whose name starts with a fixed prefix. If the folder has any entries, a localized header
        /// is put in front and an all-null row is added after them. Then another localized header
        /// and every type from IFileTypeAccessor follow. An empty folder therefore yields just the
        /// second header and the file types.
        /// </summary>
        private static List<FileTypeItem> LoadItems()
        {
            IFileTypeAccessor fileTypes = DesktopApp.Services.Get<IFileTypeAccessor>();
            List<FileTypeItem> items = new List<FileTypeItem>();
            List<string> entries = new List<string>(Directory.GetFileSystemEntries(DesktopApp.Folders.GetTemplatesFolder()));
            items = new List<FileTypeItem>();
            foreach (string entry in entries)
            {
                // The prefix comes from Unscramble and is compared culture-invariantly.
                if (Path.GetFileName(entry).StartsWith(Unscramble("Ã", "ºÉ`\tó"), StringComparison.InvariantCulture) == false)
                {
                    string extension = Path.GetExtension(entry);
                    string name = Path.GetFileName(entry);
                    Xwt.Drawing.Image icon = null;
                    // With preloading on, icons are fetched here; otherwise FillStore fetches them
                    // the first time it fills the store.
                    if (PlatformInfo.PreloadFileIcons)
                    {
                        icon = DesktopApp.Icons.GetFileIcon(entry);
                    }
                    items.Add(new FileTypeItem(extension, name, icon, entry));
                }
            }
            if (entries.Any())
            {
                items.Insert(0, new FileTypeItem(null, Localizer.GetText(Unscramble("", "Íà\\1d\u0013a]\u0014"), 0, false), null, null));
                // A row with a null name counts as a header in IsHeader, so it is shown but can't
                // be chosen.
                items.Add(new FileTypeItem(null, null, null, null));
            }
            items.Add(new FileTypeItem(null, Localizer.GetText(Unscramble("+\0\u001B\u0010ååö·áÓÚÔß«§´¶«È¹\u0091\u0096sfplzuTGO'$", "Lk\u000B¥-¸"), 0, false), null, null));
            foreach (FileTypeItem fileType in fileTypes.GetFileTypes())
            {
                items.Add(fileType);
            }
            return items;
        }
        /// <summary>
        /// Rewrites the shared ListStore from _items, one row per item, with icon, name and
        /// extension. It must run on the UI thread; RefreshTemplates only calls it when no invoke
        /// is required.
        /// </summary>
        private static void FillStore()
        {
            // The fallback icon is loaded once and reused for every item without its own icon.
            if (AttachmentView._defaultIcon == null)
            {
                AttachmentView._defaultIcon = DesktopApp.Icons.Load(Unscramble("\u001A=9!\u0018\u0010\u0011\u0011¨ÉñèÉÝßÇ\u0090\u008C¡²½\u0084\u009BÁ·\u0099aMgn@KG[X*?|\u001F\t\u000B\u000B[\u000Cíí", "Ýxñ\u0006õâ-¶»ò{\u001Cm;"));
            }
            // The store is cleared first, so calling again never duplicates rows.
            AttachmentView._store.Clear();
            foreach (FileTypeItem item in AttachmentView._items)
            {
                int row = AttachmentView._store.AddRow();
                try
                {
                    // Per-item icons are only looked up during the first fill when preloading is
                    // off; later fills reuse the icons already stored on the items.
                    if (AttachmentView._listFilled == false && PlatformInfo.PreloadFileIcons == false)
                    {
                        item.Icon = DesktopApp.Icons.GetFileIcon(item.Path);
                    }
                    // Header rows get a fixed icon, one for the null-named row and another for
                    // named headers, instead of a file icon.
                    if (AttachmentView.IsHeader(item.Name))
                    {
                        AttachmentView._store.SetValue(row, AttachmentView.IconField, item.Name == null ? DesktopApp.Icons.Load(Unscramble("¡\u0094aI`xII\0qY0!%7/H$\u0019\u001Aåìã¹ÜÐØÇÕ¯»á¸²\u008D\u0086\u0093\u009Ed&\u007Fxz", "\u00118ð»$ÉDm\u0010")) : DesktopApp.Icons.Load(Unscramble("", "")));
                    }
                    else if (item.Icon != null)
                    {
                        // Icons are boxed to IconSize, 16, so every row has the same height.
                        AttachmentView._store.SetValue(row, AttachmentView.IconField, item.Icon.WithBoxSize(AttachmentView.IconSize));
                    }
                    else
                    {
                        AttachmentView._store.SetValue(row, AttachmentView.IconField, AttachmentView._defaultIcon.WithBoxSize(AttachmentView.IconSize));
                    }
                }
                catch (Exception ex)
                {
                    // An icon failure is logged and the loop goes on; the name and extension below
                    // are still written, so the row stays in the list without an icon.
                    AttachmentView.Log.LogError(LogText.Format(Unscramble("", "Ã\u0096\u00A0×Wï\u0011")
                        + item.Path + Unscramble("¼\u008E\u008A", "®'ñÔä")
                        + ex.Message), 149);
                }
                AttachmentView._store.SetValue<string>(row, AttachmentView.NameField, item.Name);
                AttachmentView._store.SetValue<string>(row, AttachmentView.ExtensionField, item.Extension);
            }
            AttachmentView._listFilled = true;
        }
        /// <summary>
        /// Joins every entry path of the templates folder, each followed by a separator, and
        /// compares the result with the last listing. It returns true and stores the new listing
        /// when they differ. The first call always returns true, because the stored listing starts
        /// as null and even an empty folder gives an empty string, not null.
        /// </summary>
        private static bool TemplatesFolderChanged()
        {
            StringBuilder listing = new StringBuilder();
            foreach (string entry in Directory.GetFileSystemEntries(DesktopApp.Folders.GetTemplatesFolder()))
            {
                listing.Append(entry + Unscramble("\u008F", "e5»/_"));
            }
            string currentListing = listing.ToString();
            if (currentListing != _lastFolderListing)
            {
                _lastFolderListing = currentListing;
                return true;
            }
            return false;
        }
        /// <summary>
        /// Safe entry point for keeping the template list current. It holds _lock while it makes
        /// the folder, reloads items on change, and fills the store.
        /// </summary>
        public static void RefreshTemplates()
        {
            lock (_lock)
            {
                if (AttachmentView._templatesFolderCreated == false)
                {
                    AttachmentView.EnsureTemplatesFolder();
                }
                // A fill is owed if the store has never been filled, even when the folder is
                // unchanged.
                bool update = AttachmentView._listFilled == false;
                if (TemplatesFolderChanged() || AttachmentView._items == null)
                {
                    AttachmentView._items = LoadItems().ToList<FileTypeItem>();
                    update = true;
                }
                // Off the UI thread the fill is skipped; _listFilled stays false, so the next call
                // on the UI thread fills the store.
                if (update && Application.InvokeRequired == false)
                {
                    AttachmentView.FillStore();
                }
            }
        }
        /// <summary>
        /// Layout follows every size change of the canvas.
        /// </summary>
        protected override void OnBoundsChanged()
        {
            this.ArrangeContent();
        }
        /// <summary>
        /// XORs each character with (seed + i * 7) % 255, where seed is the sum of the first four
        /// key characters truncated to a char. For example, if those four sum to 300, the character
        /// at index 2 is XORed with (300 + 14) % 255 = 59. The key needs at least four characters.
        /// Applying the same key again restores the text, since XOR undoes itself.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // % binds tighter than ^, so the mask is reduced modulo 255 before the XOR.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
        /// <summary>
        /// Points the view at a new source and builds the tabs when needed. selectBrowserTab only
        /// matters when the tabs are built and a browser tab exists.
        /// </summary>
        public void ShowFor(IAttachmentSource source, bool selectBrowserTab)
        {
            // The tabs are rebuilt on the first call and again whenever the current tab is 60
            // pixels wide or less; the || stops _tabView from being read before it exists.
            if (_initialized == false || _tabView.CurrentTab.Bounds.Width <= MinimumTabWidth)
            {
                _initialized = true;
                CanvasLayout.Clear(this);
                _upgradePanel = new HBox();
                this.AddChild(_upgradePanel);
                _tabView = new TabView();
                _tabView.Borderless = true;
                _tabView.WidthRequest = 450;
                _tabView.ExpandVertical = true;
                this.AddChild(_tabView);
                TabItem browserTab = null;
                // The browser tab is added only when there is an active brain whose cloud id is
                // not the local brain id, and it is added before the templates tab.
                if (ActiveBrain.Current != null)
                {
                    Guid? cloudId = ActiveBrain.Current.CloudId;
                    Guid localBrainId = WelreLio.Data.Constants.BrainIds.LocalBrainId;
                    if (cloudId.HasValue ? cloudId.GetValueOrDefault() != localBrainId : true)
                    {
                        cloudId = ActiveBrain.Current.CloudId;
                        Guid brainId = ((Guid)cloudId);
                        _fileBrowser = new Views.CloudViews.FileBrowser(-1, true, true, brainId);
                        browserTab = _tabView.AddTab(Localizer.GetText(Unscramble("{P(915\u0016?\u0019\u0012\t«Í÷þ\u008FáÁÔÒ¼", "\"xk2\u00A0ëú"), 0, false), _fileBrowser);
                    }
                }
                AttachmentView._listView = new ListView();
                TabItem templatesTab = _tabView.AddTab(Localizer.GetText(Unscramble("ÎûõÖÌÞÃè¬©¤ô\u00A0\u008C\u008BØ¾wirnDnFZX\u00029=44\u0002\u0003\u0005\u0010âþô", "F\u009DAhïÞçèLÛÂ"), 0, false), AttachmentView._listView);
                AttachmentView._listView.HeadersVisible = false;
                // The static store is bound here, so rows FillStore writes before or after this
                // call appear in the list.
                AttachmentView._listView.DataSource = AttachmentView._store;
                AttachmentView._listView.Columns.Add("", AttachmentView.IconField, AttachmentView.NameField);
                // A click raises both a press and a release, and each reaches OnListButton;
                // whether the second one is dropped is up to ClickFilter.IsRepeat.
                AttachmentView._listView.ButtonPressed += (object sender, ButtonEventArgs args) => { this.OnListButton(sender, args); };
                AttachmentView._listView.ButtonReleased += (object sender, ButtonEventArgs args) => { this.OnListButton(sender, args); };
                _tabView.CurrentTab = selectBrowserTab && browserTab != null ? browserTab : templatesTab;
            }
            _attachmentSource = source;
            // Outside the pro edition the upgrade panel is rebuilt on every call, with a message
            // chosen by whether the source already has attachments, and the tab view is hidden.
            if (DesktopApp.IsProEdition == false)
            {
                CanvasLayout.Clear(_upgradePanel);
                string message;
                if (((BrainDataManager)_dataManager).GetAttachments(source.Id, source.SourceType, false).Item.Count() > 0)
                    message = Localizer.GetText(Unscramble("\0?1>'\r\u0019\u0003\u0017êâ½ÏÏÄÆÛÔ°®¶\u0098\u0094\u0093\u008F\u0096\u0094in|mSn@eN,", ""), 0, false);
                else
                    message = Localizer.GetText(Unscramble("", "3<0Mö"), 0, false);
                Xwt.Label messageLabel = new InfoLabel(message) {MarginBottom = 2};
                _upgradePanel.PackStart(messageLabel);
                BigButton upgradeButton = new BigButton(DesktopApp.Icons.Load(Unscramble("³\u0086\u0090¾vj{w\u000EcKFW7%!v\u0016\u000B\u000C\u0013\u001Eñ§Àåñ\u008BÜÝÝ", "H`ýA]Û\u000E¡G]Ú\u0088")), ButtonStyle.Flat)
                {
                    ExpandVertical = false,
                };
                upgradeButton.Clicked += delegate
                {
                    DesktopApp.ShowUpgrade(null, false);
                };
                _upgradePanel.PackStart(upgradeButton);
                _tabView.Visible = false;
            }
            else
            {
                _tabView.Visible = true;
            }
            // Layout runs at the end so the newly shown content fills the current bounds right
            // away.
            ArrangeContent();
        }
        /// <summary>
        /// Gives the whole canvas to one child: the tab view in the pro edition, otherwise the
        /// upgrade panel.
        /// </summary>
        private void ArrangeContent()
        {
            if (DesktopApp.IsProEdition)
            {
                CanvasLayout.Fill(this, _tabView, this.Bounds);
            }
            else
            {
                CanvasLayout.Fill(this, _upgradePanel, this.Bounds);
            }
        }
        /// <summary>
        /// Creates the new attachment file, or folder, from a template and opens it. A null
        /// templatePath yields an empty file. The name is the source's name made safe for file
        /// names plus the extension.
        /// </summary>
        private void CreateAttachment(string templatePath, string extension)
        {
            string fileName = FileHelper.MakeSafeFileName(_attachmentSource.Name, Localizer.GetText(Unscramble("", ""), 0, false)) + extension;
            // A new GUID subfolder of the temp folder keeps the target name unique, even when
            // several attachments share a source name.
            string folder = Path.Combine(DesktopApp.TempFiles.GetTempFolder(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            string target = Path.Combine(folder, fileName);
            if (templatePath != null)
            {
                if (File.Exists(templatePath))
                {
                    File.Copy(templatePath, target, true);
                }
                else if (Directory.Exists(templatePath))
                {
                    this.CopyDirectory(templatePath, target);
                }
                else
                {
                    // A template path that is neither a file nor a folder is logged and nothing is
                    // added.
                    AttachmentView.Log.LogError(LogText.Format(Unscramble("bX);>8\u0014\u0002N\u001B\u0013÷ª÷÷êÈÉ\u0094Ú¶é", "A/rS\u0099»A")
                        + templatePath + Unscramble("H", "\u00112\"\u0004Ø_\rþu")), 305);
                    return;
                }
            }
            else
            {
                File.Create(target).Dispose();
            }
            // Checked before adding, because only files are opened after the sync.
            bool isFolder = WelreLio.Core.FileUtilities.IsFolder(target);
            // The target is handed to the data manager in Copy mode, and the returned id is then
            // resolved through the brain.
            WelreLio.Core.Ids.EntityId id = ((BrainDataManager)this._dataManager).AddAttachment(this._attachmentSource, BrainDataManager.CreateAttachmentInfo(AttachmentType.InternalFile, new string[] { target }), AttachmentAddMode.Copy, false, new string[] { target });
            Attachment attachment = this._brain.GetAttachment(id);
            if (attachment != null && isFolder == false)
            {
                ((BrainDataManager)this._brain.DataManager).Synchronizer.SyncThought(this._attachmentSource.Id, (WelreLio.Data.Sync.ThoughtSynchronizer.CompletedHandler)null, () =>
                {
                    FileHelper.Retry(5, () =>
                    {
                        FileHelper.OpenFile(((BrainDataManager)this._dataManager).Storage.Files.GetFilePath(attachment));
                        return false;
                    });
                });
            }
        }
        /// <summary>
        /// Copies a folder tree by mapping each path onto the target through string replacement of
        /// the source prefix. Subfolders are created first, then every file is copied with
        /// overwrite.
        /// </summary>
        private void CopyDirectory(string sourceFolder, string targetFolder)
        {
            // The search pattern comes from Unscramble; the search covers all levels below
            // sourceFolder.
            foreach (string directory in Directory.GetDirectories(sourceFolder, Unscramble("ü", "\u009AÇ8<nP1W\u00A0-Ìùè"), SearchOption.AllDirectories))
            {
                Directory.CreateDirectory(directory.Replace(sourceFolder, targetFolder));
            }
            if (Directory.Exists(sourceFolder))
            {
                // This creates the target even when the source has no subfolders, so an empty
                // template folder still yields a folder.
                Directory.CreateDirectory(targetFolder);
            }
            foreach (string file in Directory.GetFiles(sourceFolder, Unscramble("\\S®", "ß3\u0015N^"), SearchOption.AllDirectories))
            {
                File.Copy(file, file.Replace(sourceFolder, targetFolder), true);
            }
        }
        /// <summary>
        /// True for either localized header text and for a null name, which marks the blank row
        /// from LoadItems.
        /// </summary>
        private static bool IsHeader(string name)
        {
            return name == Localizer.GetText(Unscramble("sXS(-=>O)\u001B\u0002\u001CçãÿüÎÓ\u0080áÙ®º½¹«\u0083¾\u008D\u0088wo|", "wºü\u0001\u0098ëù"), 0, false) || name == Localizer.GetText(Unscramble("¾ja~{OL\u0001wI0*11\r\u0002\0\u0001R×ïüèóÇÙÑî±¬¢", ""), 0, false) || name == null;
        }
        /// <summary>
        /// Handles press and release on the template list. Every event is marked handled. Repeats,
        /// clicks outside any row and header rows are ignored; any other row creates an attachment
        /// from its item.
        /// </summary>
        private void OnListButton(object sender, ButtonEventArgs args)
        {
            args.Handled = true;
            if (ClickFilter.IsRepeat(args))
            {
                return;
            }
            // GetRowAtPosition returns -1 when the position is below the last row or outside the
            // list.
            int row = AttachmentView._listView.GetRowAtPosition(args.Position);
            if (row == -1)
            {
                return;
            }
            string name = AttachmentView._store.GetValue(row, AttachmentView.NameField);
            string extension = AttachmentView._store.GetValue(row, AttachmentView.ExtensionField);
            // The path is found by name in _items; with duplicate names the first match wins, and
            // First throws if no item has that name.
            string path = AttachmentView._items.First(item => item.Name == name).Path;
            if (AttachmentView.IsHeader(name))
            {
                return;
            }
            // The row is selected only while the attachment is created, then cleared, so the list
            // shows no lasting selection.
            AttachmentView._listView.SelectRow(row);
            if (this._onItemChosen != null)
            {
                // The callback runs before the file is created, so it sees the click before any
                // copying or syncing starts.
                this._onItemChosen();
            }
            this.CreateAttachment(path, extension);
            AttachmentView._listView.UnselectAll();
        }
        private static readonly ILogger Log = LogManager.GetLogger(Unscramble("", ""));
        private static bool _templatesFolderCreated = false;
        /// <summary>
        /// Set after the first FillStore; until then RefreshTemplates treats the store as stale,
        /// and FillStore loads icons that were not preloaded.
        /// </summary>
        private static bool _listFilled = false;
        /// <summary>
        /// Null until the first RefreshTemplates, which then loads it even if the folder listing is
        /// unchanged.
        /// </summary>
        private static List<FileTypeItem> _items = null;
        private static DataField<Xwt.Drawing.Image> IconField = new DataField<Xwt.Drawing.Image>();
        private static DataField<string> NameField = new DataField<string>();
        private static DataField<string> ExtensionField = new DataField<string>();
        /// <summary>
        /// The row store shared by all instances; its columns are icon, name and extension, in that
        /// order.
        /// </summary>
        private static ListStore _store = new ListStore(AttachmentView.IconField,
                                                        AttachmentView.NameField,
                                                        AttachmentView.ExtensionField);
        /// <summary>
        /// The joined folder listing from the last check, compared against by
        /// TemplatesFolderChanged.
        /// </summary>
        private static string _lastFolderListing = null;
        /// <summary>
        /// Serializes RefreshTemplates, which is static and may be called from any thread.
        /// </summary>
        private static object _lock = new object();
    }

}
