/*
 * Offers a panel for creating a new attachment on an attachment source, either from an entry in
 * the templates folder or from a file type the file-type service lists, optionally next to a
 * server folder browser. The static RefreshTemplates builds a shared entry list and fills a shared
 * ListStore that every instance's list view shows. It must have run before a click reaches
 * OnListButton, because the click's lookup reads that list. Show builds the sections on first use,
 * or again when the selected section has shrunk to the minimum width, and swaps in a message with
 * an upgrade button when files can't be created. A click on a row that is not a header creates the
 * file in a new temporary folder, imports it as an attachment and opens it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using WelreLio.Common;
using WelreLio.Common.Attachments;
using WelreLio.Common.Ids;
using WelreLio.Desktop.Browsing;
using WelreLio.Model;
using WelreLio.Sys.Logging;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Desktop
{
    public class NewAttachmentPanel : Canvas
    {
        /// <summary>
        /// Shared by all instances; the logger name comes from Unscramble.
        /// </summary>
        private static readonly ILogger Log =
            LogManager.GetLogger(Unscramble(
                "\u008A\u008D\u0089±\u0088c`~9Z@_XN.8a\u00179\0*\u0006\ráäæøùÍÞæÑÛ¡¨\u00A0",
                "ºz\u001D\u008CÆ¥í"));

        /// <summary>
        /// Set on the first Show, so later calls reuse the built sections unless the selected
        /// section has collapsed.
        /// </summary>
        private bool _initialized;

        private FolderBrowser _serverFolderBrowser;

        private IBrain _brain;

        private BrainSession _session;

        private IAttachmentSource _attachmentSource;

        public const int FolderPanelWidth = 450;

        private SectionPanel _sectionPanel;

        private const double MinimumSectionWidth = 60;

        /// <summary>
        /// Lets RefreshTemplates create the templates folder only once per process.
        /// </summary>
        private static bool _templatesFolderCreated = false;

        /// <summary>
        /// Stays false until the first FillStore finishes, so icons that weren't preloaded are
        /// fetched only during that first fill and kept on the entries for later fills.
        /// </summary>
        private static bool _storeFilled = false;

        /// <summary>
        /// Static entries shared by all panels, in display order; OnListButton maps a clicked row
        /// back to its template path through this list.
        /// </summary>
        private static List<FileTypeEntry> _entries = null;

        private static DataField<Image> IconField = new();

        private static DataField<string> NameField = new();

        private static DataField<string> ExtensionField = new();

        /// <summary>
        /// One store shared by all panels, with one column each for icon, display name and
        /// extension.
        /// </summary>
        private static ListStore Store = new(IconField,
            NameField, ExtensionField);

        private const int IconSize = 16;

        private HBox _unavailableBox;

        /// <summary>
        /// Static, so each Show that rebuilds the sections replaces the list that OnListButton
        /// reads rows from.
        /// </summary>
        private static ListView _templateList;

        private static Image _defaultIcon;

        /// <summary>
        /// Holds the folder listing from the previous TemplatesChanged call; null means no call has
        /// been made yet.
        /// </summary>
        private static string _lastListing = null;

        /// <summary>
        /// Guards RefreshTemplates, which updates the static entries and store.
        /// </summary>
        private static object SyncRoot = new();

        private Action _onFileCreating;

        /// <summary>
        /// Returns the content of the second section only if it is a FolderBrowser, and null before
        /// Show has built the sections or when there are fewer than two.
        /// </summary>
        public FolderBrowser ServerFolderBrowser
        {
            get
            {
                if (_sectionPanel == null)
                {
                    return null;
                }

                if (_sectionPanel.GetSections().Count >= 2)
                {
                    Widget content = _sectionPanel.GetSections()[1]
                        .Content;
                    if (content is FolderBrowser)
                    {
                        return content as FolderBrowser;
                    }
                }

                return null;
            }
        }

        public NewAttachmentPanel(IBrain brain,
            BrainSession session, Action onFileCreating)
        {
            _brain = brain;
            _session = session;
            _onFileCreating = onFileCreating;
            Margin = 20;
        }

        /// <summary>
        /// Sets the flag before creating the folder; CreateDirectory does nothing if the folder
        /// already exists.
        /// </summary>
        private static void EnsureTemplatesFolder()
        {
            _templatesFolderCreated = true;
            Directory.CreateDirectory(DesktopApp.Templates.GetFolderPath());
        }

        /// <summary>
        /// The result has this order: if the templates folder has any entry, a localized header row
        /// first, then one row per template, then a row whose fields are all null; after that comes
        /// another localized header row, then every type from the file-type service.
        /// </summary>
        private static List<FileTypeEntry> LoadEntries()
        {
            IFileTypeAccessor fileTypes =
                DesktopApp.Services.Get<IFileTypeAccessor>();
            List<FileTypeEntry> entries = new();
            List<string> templatePaths =
                new(Directory.GetFileSystemEntries(DesktopApp.Templates.GetFolderPath()));
            foreach (string templatePath in templatePaths)
            {
                // Template names that begin with a fixed prefix are skipped.
                if (Path.GetFileName(templatePath).StartsWith(Unscramble("\u0092", "\u001E>$<ÏÀÎð"), StringComparison.InvariantCulture))
                {
                    continue;
                }

                string extension = Path.GetExtension(templatePath);
                string name = Path.GetFileName(templatePath);
                Image icon = null;
                // When icons are not preloaded here, FillStore loads them on its first pass.
                if (PlatformInfo.PreloadFileIcons)
                {
                    icon = DesktopApp.Icons.GetFileIcon(templatePath, null);
                }

                entries.Add(new FileTypeEntry(extension,
                    name, icon, templatePath));
            }

            // templatePaths includes the skipped names, so the header and the null row appear even
            // when every template was skipped.
            if (templatePaths.Any())
            {
                entries.Insert(0,
                    new FileTypeEntry(null,
                        Localizer.GetText(Unscramble("XMD]VP!b\u0012.\u0015\t\u000C\u001E\u0010áåæ·ôÂÃÅÐ¢¾´\u008D¬\u0083\u009F", "\u0014\"ª:é\u0007_l"), 0, false), null,
                        null));
                entries.Add(new FileTypeEntry(null, null, null, null));
            }

            entries.Add(new FileTypeEntry(null,
                Localizer.GetText(Unscramble("b+b\u0017^&F&bcdcc", "ç£¯\u009E©y]q-!"), 0, false), null, null));
            foreach (FileTypeEntry fileType in fileTypes.GetFileTypes())
            {
                entries.Add(fileType);
            }

            return entries;
        }

        /// <summary>
        /// Rebuilds the store from _entries row by row. A failure while setting an icon is only
        /// logged, and the row still gets its name and extension.
        /// </summary>
        private static void FillStore()
        {
            if (_defaultIcon == null)
            {
                _defaultIcon =
                    DesktopApp.Icons.LoadImage(Unscramble("WbtZmGDZ\u0015\u0006,#<*\n\u001C]3ìéèóî\u008AêÖÝ\u0081³º´¿\u008B\u0087\u0094\u0096t)H|pF\u0004AVX", "\t=IL+\u001E)j\u0005"));
            }

            Store.Clear();
            foreach (FileTypeEntry entry in _entries)
            {
                int row = Store.AddRow();
                try
                {
                    if (!_storeFilled && !PlatformInfo.PreloadFileIcons)
                    {
                        entry.Icon = DesktopApp.Icons.GetFileIcon(entry.FilePath, null);
                    }

                    // Header rows and the null row get fixed images, one for a null name and
                    // another for the rest, instead of a file icon.
                    if (IsHeaderRow(entry.Name))
                    {
                        Store.SetValue(row, IconField,
                            (entry.Name == null) ? DesktopApp.Icons.LoadImage(Unscramble("*íéÑèÀÁÁ\u0098ù¡¸¹\u00AD\u008F\u0097À¼\u0091elwj\u000Ee[AH,$\"v1\t\u0004\u0019\u001Aåì¾çðÂ", "µû\u009F-")) : DesktopApp.Icons.LoadImage(Unscramble("5\0\n4\u000Fåâü·äÂÝÞÈ¬ºÿ\u0091²\u0087\u008A\u0091\u0088-^xuzJDZ^l\r1.p\u0015\u0002\u0014", "A^~K|x")));
                    }
                    else if (entry.Icon != null)
                    {
                        Store.SetValue(row, IconField,
                            entry.Icon.WithBoxSize(16));
                    }
                    else
                    {
                        Store.SetValue(row, IconField,
                            _defaultIcon.WithBoxSize(16));
                    }
                }
                catch (Exception ex)
                {
                    Log.Error(LogText.Format(Unscramble("k+xButE", "Ø\u008C\u0011:Ô") + entry.FilePath + Unscramble("ýÉË", "ʎrQ(V\u0018%ʲ") + ex.Message, Array.Empty<object>()), 149);
                }

                Store.SetValue(row, NameField,
                    entry.Name);
                Store.SetValue(row, ExtensionField,
                    entry.Extension);
            }

            _storeFilled = true;
        }

        /// <summary>
        /// Joins every path in the templates folder with a separator and compares the result with
        /// the previous listing. The first call always reports a change, because even an empty
        /// listing differs from null.
        /// </summary>
        private static bool TemplatesChanged()
        {
            StringBuilder listing = new();
            foreach (string templatePath in Directory.GetFileSystemEntries(
                         DesktopApp.Templates.GetFolderPath()))
            {
                listing.Append(templatePath + Unscramble("7", "2¼\u0017æÊ\u000B8F"));
            }

            string current = listing.ToString();
            if (current != _lastListing)
            {
                _lastListing = current;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Reloads the entries when the folder listing changed or none are loaded yet. It fills the
        /// store only when called on the UI thread (InvokeRequired is false); a call from another
        /// thread updates _entries but leaves the store as it was.
        /// </summary>
        public static void RefreshTemplates()
        {
            lock (SyncRoot)
            {
                if (!_templatesFolderCreated)
                {
                    EnsureTemplatesFolder();
                }

                bool fillNeeded = !_storeFilled;
                if (TemplatesChanged() || _entries == null)
                {
                    _entries = LoadEntries().ToList();
                    fillNeeded = true;
                }

                if (fillNeeded && !Application.InvokeRequired)
                {
                    FillStore();
                }
            }
        }

        /// <summary>
        /// Reverses a character mask by XOR. The seed is the sum of the first four key characters,
        /// truncated to a char, so the key needs at least four characters. Character i is XORed
        /// with (seed + 7 * i) % 255, because % binds tighter than ^. For example, with a seed of
        /// 100, the character at index 2 is XORed with 114.
        /// </summary>
        private static string Unscramble(string text,
            string key)
        {
            char seed =
                (char)(key[0] + key[1] + key[2] +
                       key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }

        protected override void OnBoundsChanged()
        {
            LayoutContent();
        }

        /// <summary>
        /// The width of SelectedSection is read only after the first build, because &amp;&amp;
        /// skips it while _initialized is false.
        /// </summary>
        public void Show(IAttachmentSource source, bool preferServerFolders)
        {
            if (!_initialized || _sectionPanel.SelectedSection.Bounds.Width <= MinimumSectionWidth)
            {
                _initialized = true;
                // A rebuild drops the old children first, so the panel never holds two section
                // panels.
                CanvasLayout.Clear(this);
                _unavailableBox = new HBox();
                AddChild(_unavailableBox);
                _sectionPanel = new SectionPanel();
                _sectionPanel.Collapsible = true;
                _sectionPanel.WidthRequest = 450;
                _sectionPanel.ExpandVertical = true;
                AddChild(_sectionPanel);
                PanelSection serverSection = null;
                if (UserSession.Current != null)
                {
                    Guid? serverFolderId = UserSession.Current.ServerFolderId;
                    Guid unassignedFolderId = KnownFolders.Defaults.Unassigned;
                    // A server section is added only when the current user session has a server
                    // folder id other than the default unassigned folder.
                    if (serverFolderId.HasValue && serverFolderId.Value != unassignedFolderId)
                    {
                        Guid folderId = serverFolderId.Value;
                        _serverFolderBrowser = new FolderBrowser(-1, true, true, folderId);
                        serverSection =
                            _sectionPanel.AddSection(
                                Localizer.GetText(Unscramble("ÁæþãûËØåÓ¤¿á\u0097¹\u0080Å»\u0097cgw", "Ü·\u0087fº\u000F"), 0, false),
                                _serverFolderBrowser);
                    }
                }

                _templateList = new ListView();
                PanelSection templateSection = _sectionPanel.AddSection(Localizer.GetText(Unscramble("áÆÞÃÛ«¸\u0085³\u0084\u009FÁ·\u0099a\"PhDI[S{-'7\u001F\u0012\u0008\u0003!\u0019îúýùëÃ", "j`ÏEXX"), 0, false), _templateList);
                _templateList.HeadersVisible = false;
                _templateList.DataSource = Store;
                _templateList.Columns.Add(string.Empty, IconField, NameField);
                _templateList.ButtonPressed += OnListButton;
                _templateList.ButtonReleased += OnListButton;
                // Falls back to the template section when the server section was requested but not
                // created.
                _sectionPanel.SelectedSection = preferServerFolders && serverSection != null
                    ? serverSection
                    : templateSection;
            }

            _attachmentSource = source;
            // Refills the unavailable box on every call, choosing one of two messages by whether
            // the source already has attachments.
            if (!DesktopApp.CanCreateFiles)
            {
                CanvasLayout.Clear(_unavailableBox);
                string message;
                if (((Brain)_brain)
                    .GetAttachments(source.Id, source.SourceType,
                        false).Item.Count() > 0)
                {
                    message =
                        Localizer.GetText(Unscramble("ÔëÅÂëÑÕ·£¾¶ñ³\u0083\u0098\u0092nce}{gY@Z!!=20\u0011\u001F:\u0014Ñúà", "r\u0011\u0018öËx"), 0, false);
                }
                else
                {
                    message =
                        Localizer.GetText(Unscramble("", "/\u001F;Üí\u0005"), 0, false);
                }

                Label messageLabel = new WrappingLabel(message)
                    { MarginBottom = 2 };
                _unavailableBox.PackStart(messageLabel);
                ImageButton upgradeButton = new ImageButton(DesktopApp.Icons.LoadImage(Unscramble("UaZJbW!]+lAiN\u007fU\u0019Wn6lR.`CJz6nzx=@ȑ̂Ί̎2ކ\u0093B<ǑȽǻǉȓ(̆9ڋݕ&݇ČҐioՋ鞿", "Áú§cdÂÑ\u0097")), ButtonStyle.Flat)
                    { ExpandVertical = false };
                upgradeButton.Activated +=
                    delegate { DesktopApp.ShowUpgrade(null, false); };
                _unavailableBox.PackStart(upgradeButton);
                _sectionPanel.Visible = false;
            }
            else
            {
                _sectionPanel.Visible = true;
            }

            // LayoutContent shows only one child, chosen by the same CanCreateFiles flag as above.
            LayoutContent();
        }

        /// <summary>
        /// Fills the panel's bounds with the section panel or the unavailable box; it uses the
        /// children that Show created.
        /// </summary>
        private void LayoutContent()
        {
            if (DesktopApp.CanCreateFiles)
            {
                CanvasLayout.FillChild(this, _sectionPanel, Bounds);
            }
            else
            {
                CanvasLayout.FillChild(this, _unavailableBox, Bounds);
            }
        }

        /// <summary>
        /// A null templatePath means an empty file. A path to a file is copied, and a path to a
        /// folder is copied recursively under the new name. A path that exists as neither is logged
        /// and the method returns before anything is imported.
        /// </summary>
        private void CreateAttachment(string templatePath, string extension)
        {
            string fileName =
                DesktopUtil.MakeValidFileName(_attachmentSource.Name,
                    Localizer.GetText(Unscramble("RwqRHZO\u0014 5 p$\u0008\u0017TÅíé÷èÈßüÜ·\u0086º¡½\u0080\u0082\u009C\u009DnsH|pFdPUZ", "\u000B\u0098é\u0083^X"), 0, false)) + extension;
            // Each new attachment gets its own folder named by a new GUID, so files with the same
            // name don't overwrite each other.
            string folder = Path.Combine(DesktopApp.TempFiles.GetRootPath(),
                Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            string filePath = Path.Combine(folder, fileName);
            if (templatePath != null)
            {
                if (File.Exists(templatePath))
                {
                    File.Copy(templatePath, filePath, overwrite: true);
                }
                else if (Directory.Exists(templatePath))
                {
                    CopyDirectory(templatePath, filePath);
                }
                else
                {
                    Log.Error(LogText.Format(Unscramble("%$jYfBqb&q", "@Óµ\u0087ë£²Ñ¾\u00A0Únz") + templatePath + Unscramble("´", "ì]ecMĶ¦θ˚Ѭ͢Ǳ²¦¹½¼"), Array.Empty<object>()), 296);
                    return;
                }
            }
            else
            {
                File.Create(filePath).Dispose();
            }

            // Checked before import; executable files are imported but not opened.
            bool isExecutable =
                FileChecks.IsExecutable(filePath);
            AttachmentId attachmentId = ((Brain)_brain).AddAttachment(_attachmentSource,
                Brain.CreateAttachmentData(AttachmentType.InternalFile, new string[1] { filePath }),
                AddAttachmentMode.Import, false, new string[1] { filePath });
            Attachment attachment = _session.GetAttachment(attachmentId);
            // The file is opened only after the sync refresh of the source calls back, and then
            // through a delayed RunLater, with the path taken from attachment storage rather than
            // the temporary copy.
            if (attachment != null && !isExecutable)
            {
                ((Brain)_session.Brain).Sync.RefreshThought(_attachmentSource.Id, null,
                    delegate
                    {
                        DesktopUtil.RunLater(5, () =>
                        {
                            DesktopUtil.OpenFile(
                                ((Brain)_brain).Storage.Attachments.GetLocalPath(attachment));
                            return false;
                        });
                    });
            }
        }

        /// <summary>
        /// First recreates every subfolder under the target by replacing the source path text in
        /// each path, then creates the target root, then copies every file to the matching path,
        /// overwriting files that already exist.
        /// </summary>
        private void CopyDirectory(string sourceFolder, string targetFolder)
        {
            string[] directories = Directory.GetDirectories(sourceFolder,
                Unscramble("o", ""), SearchOption.AllDirectories);
            foreach (string directory in directories)
            {
                Directory.CreateDirectory(directory.Replace(sourceFolder, targetFolder));
            }

            if (Directory.Exists(sourceFolder))
            {
                Directory.CreateDirectory(targetFolder);
            }

            string[] files = Directory.GetFiles(sourceFolder,
                Unscramble("*)$", "dÓoX"), SearchOption.AllDirectories);
            for (int i = 0; i < files.Length; i++)
            {
                string file = files[i];
                File.Copy(file, file.Replace(sourceFolder, targetFolder), overwrite: true);
            }
        }

        /// <summary>
        /// A row counts as a header when its name equals either of two localized texts or is null,
        /// so the blank separator row counts too.
        /// </summary>
        private static bool IsHeaderRow(string name)
        {
            return name == Localizer.GetText(Unscramble("ýª¡¾»\u008F\u008CÁ·\u0089qmprLMAB\u0013\u0010.?)\u000C\u0006\u001A\u0010/úùåýò", "8`k$ZOe"), 0, false)
                   || name == Localizer.GetText(Unscramble("x-$=60\u0001B2\u000EõéìþðÁÅÆ\u0097\u0094¢£¥°\u0082\u009E\u0094\u00ADsb|", "´ª>\u009D~Iéò\u0005e"), 0, false)
                   || name == null;
        }

        /// <summary>
        /// Handles both press and release, and marks each event handled even when nothing is
        /// created. Context clicks and clicks outside any row are ignored.
        /// </summary>
        private void OnListButton(object sender, ButtonEventArgs args)
        {
            args.Handled = true;
            if (MouseHelper.IsContextClick(args))
            {
                return;
            }

            int row = _templateList.GetRowAtPosition(args.Position);
            if (row == -1)
            {
                return;
            }

            string name =
                Store.GetValue(row, NameField);
            string extension =
                Store.GetValue(row, ExtensionField);
            // Looks the path up by display name, so if two entries share a name the first one
            // wins. Header rows are looked up as well, but the result is not used.
            string templatePath =
                _entries.First(
                    (FileTypeEntry entry) =>
                        entry.Name == name).FilePath;
            if (IsHeaderRow(name))
            {
                return;
            }

            // The row stays selected only while the callback and creation run, and is cleared
            // afterwards.
            _templateList.SelectRow(row);
            _onFileCreating?.Invoke();
            CreateAttachment(templatePath, extension);
            _templateList.UnselectAll();
        }
    }
}
