/*
 * Shows a canvas with a tab bar that holds an optional recent-items view and a list of files, and
 * turns a click on a file row into a new attachment. The file list is backed by static state that
 * every instance shares: the public static refresh method creates the folder, rebuilds the item
 * list when the folder's entry listing changes, and refills the store on the UI thread. The
 * instance setup method builds the tab bar once and then shows either the tabs or a message row,
 * depending on a global flag. A clicked row's file or folder is copied into a fresh temp folder,
 * or an empty file is created there, and the result is passed to the client to create the
 * attachment.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.IO;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.___x____x_x__x_x_x__xxx_
{
    /// <summary>
    /// Quick bar listing the files a new attachment can be created from.
    /// </summary>
    public class __x__xx_x_xxxx__xx_x_xx_
        : Canvas
    {
        #region Parameters
        /// <summary>
        /// Set once the tab bar and message row exist; setup rebuilds them while this is false or
        /// while the selected tab's width is at most MinimumContentWidth.
        /// </summary>
        private bool _initialized;
        private _xx___x_xx_x_x__x___x_xx.__xx___x_xx__x___x____xx _brainView;
        private WelreLio._xx_xx_x__xx______x____x.__x_xx____x_xxx__xx_x_xx _brainClient;
        private ____x____x_x__xxx_xxxxx_ _controller;
        private WelreLio.Core.Model.IAttachmentSource _attachmentSource;
        /// <summary>
        /// Used as the requested width of the tab bar.
        /// </summary>
        public const int __x___xx_x__xx_x___x___x = 450;
        private const double MinimumContentWidth = 60d;
        private XTabBar _tabs;
        private const int IconSize = 16;
        /// <summary>
        /// Static, so every instance shares it, and each setup that builds the tabs replaces it
        /// with a new list view.
        /// </summary>
        private static Xwt.ListView _fileList;

        /// <summary>
        /// Stores the save as icon image for building the file listview.
        /// </summary>
        private static Image _defaultFileIcon;
        private HBox _messageRow;

        /// <summary>
        /// Called when the selected attachment change.
        /// </summary>
        private Action _onCurrentAttachmentChanged;

        private static readonly WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.ILogger Log = WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x._xx_x_x__xxx____x_x__.GetLogger(DecodeText("ÉÌÎðË¡®\u00A0û\u0098\u0086\u0099\u009A\u008Cow TxGkEL^%%9>\u000C\u001D'\u001E\u001Aâéç", ""));
        /// <summary>
        /// Set before the folder is created, so the refresh method asks for the folder only once
        /// per process.
        /// </summary>
        private static bool _folderCreated = false;
        /// <summary>
        /// Set after the first fill; on platforms other than macOS it decides whether item icons
        /// are still loaded.
        /// </summary>
        private static bool _storeFilled = false;
        private static List<__xx_xx_xxxxxx_x_xx__xx_> _fileItems = null;
        private static DataField<Image> IconField = new DataField<Image>();
        private static DataField<string> NameField = new DataField<string>();
        private static DataField<string> ExtensionField = new DataField<string>();
        /// <summary>
        /// One store shared by every instance; the list view shows the icon and name columns, and
        /// the extension column is read back on click.
        /// </summary>
        private static ListStore FileStore = new ListStore(IconField, NameField, ExtensionField);
        /// <summary>
        /// Joined entry paths from the last check; because it starts as null, the first comparison
        /// always reports a change.
        /// </summary>
        private static string _lastFolderListing = null;
        private static object SyncRoot = new object();

        /// <summary>
        /// Returns the child of the tab at index 1 only when it has this view type, and null before
        /// setup or when there are fewer than two tabs.
        /// </summary>
        public _xx___x_xx_x_x__x___x_xx.__xx___x_xx__x___x____xx ___x_x_xx_xxxx_____xxx_
        {
            get
            {
                if (_tabs == null)
                {
                    return null;
                }

                if (_tabs.__xx__x__xxx__xxx__x_xxx().Count >= 2)
                {
                    var child = _tabs.__xx__x__xxx__xxx__x_xxx()[1].__xx__xxx_x____xx__xx___;

                    if (child is _xx___x_xx_x_x__x___x_xx.__xx___x_xx__x___x____xx)
                    {
                        return child as _xx___x_xx_x_x__x___x_xx.__xx___x_xx__x___x____xx;
                    }
                }
                return null;
            }
        }
        #endregion
        #region Events
        /// <summary>
        /// Keeps tracks if the save view object has been binded on the selectionchanged for the file list
        /// </summary>
        private EventHandler _fileSelectionChanged;
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="__x__xx_x_xxxx__xx_x_xx_"/> class.
        /// </summary>
        /// <param name="brainClient">The client.</param>
        /// <param name="controller">The controller.</param>
        /// <param name="onCurrentAttachmentChanged">The on current attachment changed.</param>
        public __x__xx_x_xxxx__xx_x_xx_(WelreLio._xx_xx_x__xx______x____x.__x_xx____x_xxx__xx_x_xx brainClient, ____x____x_x__xxx_xxxxx_ controller, Action onCurrentAttachmentChanged)
        {
            // Kept for building the message row and for creating attachments.
            _brainClient = brainClient;
            _controller = controller;
            _onCurrentAttachmentChanged = onCurrentAttachmentChanged;

            this.Margin = 20;
        }
        #endregion
        #region Event Methods

        /// <summary>
        /// The seed is the sum of the first four key characters, truncated to a char; each
        /// character is XORed with (seed + index * 7) % 255, since % binds tighter than ^. For
        /// example, index 3 uses (seed + 21) % 255. XOR undoes itself, so the same key reverses the
        /// result.
        /// </summary>
        static string DecodeText(string text, string key) { char seed = (char)(key[0] + key[1] + key[2] + key[3]); char[] chars = text.ToCharArray(); for (int index = 0; index < chars.Length; index++) chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255); return new string(chars); }

        /// <summary>
        /// Directory.CreateDirectory does nothing when the folder already exists.
        /// </summary>
        private static void EnsureFolder()
        {
            _folderCreated = true;
            Directory.CreateDirectory(_xxxxx_____x_xxxx___x._xx_xx__xxx___xxx_x_x__x.__x___x_xx_x___xxxx_x__x());
        }

        /// <summary>
        /// Builds the rows as the folder entries, framed by a leading header and a trailing
        /// all-null separator when there are any, then a second header, then the accessor's
        /// file-type items.
        /// </summary>
        private static List<__xx_xx_xxxxxx_x_xx__xx_> LoadFileItems()
        {
            var fileTypeAccessor = _xxxxx_____x_xxxx___x.Services.__xxxxx_x_xx_x_x_x___<IFileTypeAccessor>();

            var items = new List<__xx_xx_xxxxxx_x_xx__xx_>();

            // Includes subdirectories as well as files, so a row can point at a folder that is
            // later copied by CopyDirectory.
            var entries = Directory.GetFileSystemEntries(_xxxxx_____x_xxxx___x._xx_xx__xxx___xxx_x_x__x.__x___x_xx_x___xxxx_x__x());

            items = new List<__xx_xx_xxxxxx_x_xx__xx_>();

            foreach (var entry in entries)
            {
                // Entries whose names start with the decoded prefix get no row.
                if (Path.GetFileName(entry).StartsWith(DecodeText("\u0091", ""), StringComparison.InvariantCulture))
                {
                    continue;
                }

                var extension = Path.GetExtension(entry);
                var fileName = Path.GetFileName(entry);
                Xwt.Drawing.Image icon = null;

                // On macOS the icon is loaded here; on other platforms FillFileStore loads it
                // during the first fill.
                if (WelreLio.Common.ClientInfo.IsMacOS)
                {
                    icon = _xxxxx_____x_xxxx___x.Images._xx_xx_xx___xxxxxx_xx(entry);
                }

                //build save as row
                items.Add(new __xx_xx_xxxxxx_x_xx__xx_(extension, fileName, icon, entry));
            }

            //add a header and a separator row when the folder has entries
            if (entries.Any())
            {
                // Inserted at index 0 so it sits above the entries; the separator added next has
                // every field null, which IsHeaderRow treats as a header.
                items.Insert(0, new __xx_xx_xxxxxx_x_xx__xx_(null, WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeText("", "õ@§À%"), 0, false), null, null));
                items.Add(new __xx_xx_xxxxxx_x_xx__xx_(null, null, null, null));
            }

            // This header is added even when the folder is empty.
            items.Add(new __xx_xx_xxxxxx_x_xx__xx_(null, WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeText("", "56õõ"), 0, false), null, null));

            foreach (var fileTypeItem in fileTypeAccessor.___x__xx_x_xx____x__xx_x())
            {
                items.Add(fileTypeItem);
            }
            return items;
        }

        /// <summary>
        /// Clears the shared store and adds one row per item, choosing a header image, the item's
        /// own icon or the default icon. A failure while setting the icon is logged and the row
        /// keeps its name and extension.
        /// </summary>
        private static void FillFileStore()
        {
            // Loaded once and reused across fills.
            if (_defaultFileIcon == null)
            {
                _defaultFileIcon = _xxxxx_____x_xxxx___x.Images._xxx_xxx_xx_x_x_xxxx_xx(DecodeText(" \u0013çËâö÷Ë\u0082÷ß²£»¹\u00ADÊ¢\u009F\u0098fm|8\\@OsM4&-=1\u0006\u0004\u0005V9ïáñµÒÇ×", "{\u0097Æ\u009A0"));
            }

            FileStore.Clear();

            foreach (__xx_xx_xxxxxx_x_xx__xx_ item in _fileItems)
            {
                var row = FileStore.AddRow();

                try
                {
                    // Only the first fill loads icons on other platforms; items reloaded later
                    // keep a null icon and fall through to the default icon.
                    if (!_storeFilled && !WelreLio.Common.ClientInfo.IsMacOS)
                    {
                        item._x_xxx_xx__x_x_x_xxxx_x_ = _xxxxx_____x_xxxx___x.Images._xx_xx_xx___xxxxxx_xx(item._x___xx__x_xxx__x_xx_xx);
                    }

                    // Header rows get a fixed image: one for the null-named separator and another
                    // for the two header texts.
                    if (IsHeaderRow(item._x__x_x_xx_xxx_____xx__x))
                    {
                        FileStore.SetValue(row, IconField, item._x__x_x_xx_xxx_____xx__x == null ? _xxxxx_____x_xxxx___x.Images._xxx_xxx_xx_x_x_xxxx_xx(DecodeText("Ôïë×îÂÃß\u0096û£¾¿¯\u008D\u0099Þ¾\u0093gjqh\u000CkECJ*\" t\u000F\u0007\u0006\u001B\u001Cãî¼éÎÀ", "")) :
                                                                                _xxxxx_____x_xxxx___x.Images._xxx_xxx_xx_x_x_xxxx_xx(DecodeText("", "")));
                    }
                    else if (item._x_xxx_xx__x_x_x_xxxx_x_ != null)
                    {
                        // Scaled into a 16-pixel box, the same value as IconSize.
                        FileStore.SetValue(row, IconField, item._x_xxx_xx__x_x_x_xxxx_x_.WithBoxSize(16));
                    }
                    else
                    {
                        FileStore.SetValue(row, IconField, _defaultFileIcon.WithBoxSize(16));
                    }
                }
                catch (Exception ex)
                {
                    Log._____xx___xx_x_x_xx_x_x_(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(DecodeText("+\u0015\u0012îìô·êÊ\u008CßÕ\u00A0¬ï¿¾\u008B\u0085Ò\u009Fnz/bxI[^X4\"n", "") + item._x___xx__x_xxx__x_xx_xx + DecodeText("VP¤", "") + ex.Message));
                }

                FileStore.SetValue(row, NameField, item._x__x_x_xx_xxx_____xx__x);
                FileStore.SetValue(row, ExtensionField, item.__xx_xx_x__x_x_x___x__);
            }
            // From here on, fills on platforms other than macOS stop loading icons.
            _storeFilled = true;
        }

        /// <summary>
        /// Joins every entry path, each followed by the decoded separator, and compares the result
        /// with the last listing. It records the new listing when they differ, so it catches added,
        /// removed or renamed entries but not changes to file contents.
        /// </summary>
        private static bool FolderChanged()
        {
            var listing = new System.Text.StringBuilder();

            foreach (var entry in Directory.GetFileSystemEntries(_xxxxx_____x_xxxx___x._xx_xx__xxx___xxx_x_x__x.__x___x_xx_x___xxxx_x__x()))
            {
                listing.Append(entry + DecodeText("X", "êxuyõ"));
            }

            var currentListing = listing.ToString();

            if (currentListing != _lastFolderListing)
            {
                _lastFolderListing = currentListing;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Holds SyncRoot so concurrent callers don't interleave. The items are reloaded when the
        /// listing changed or none are loaded yet. The store is refilled after a reload or when it
        /// was never filled, but only when no UI-thread invoke is required; off the UI thread the
        /// store is left as it is.
        /// </summary>
        public static void __x__x___x__xxxxxx__x_x_()
        {
            lock (SyncRoot)
            {
                if (!_folderCreated)
                {
                    EnsureFolder();
                }

                var refill = !_storeFilled;
                if (FolderChanged() || _fileItems == null)
                {
                    _fileItems = LoadFileItems().ToList();
                    refill = true;
                }

                if (refill && !Application.InvokeRequired)
                {
                    FillFileStore();
                }
            }
        }

        /// <summary>
        /// Lays out the visible child again whenever the canvas is resized.
        /// </summary>
        protected override void OnBoundsChanged()
        {
            UpdateChildBounds();
        }

        /// <summary>
        /// The first call, or any call while the selected tab is at most MinimumContentWidth wide,
        /// builds the message row and the tab bar. The recent tab is added only when the current
        /// object exists and its id differs from the compared value; the file-list tab is always
        /// added. It then stores the source and shows either the message row or the tabs, by the
        /// global flag.
        /// </summary>
        public void _x_x_xx_____xxxxxxx_xx_x(WelreLio.Core.Model.IAttachmentSource attachmentSource, bool showRecentFirst)
        {
            // When _initialized is false the check short-circuits, so the null _tabs is not
            // dereferenced on the first call.
            if (!_initialized || _tabs._xx_xxxxxxx______x__xx__.Bounds.Width <= MinimumContentWidth)
            {
                _initialized = true;
                _x_x_x_x_x_xxx_xx_____x._____x___x_xx_x__x_x__x_(this);
                _messageRow = new HBox();
                AddChild(_messageRow);
                _tabs = new XTabBar();
                _tabs.__x___x_xx__xx_x___x_x_x = true;
                _tabs.WidthRequest = __x___xx_x__xx_x___x___x;
                _tabs.ExpandVertical = true;
                AddChild(_tabs);

                ___xxx__xxx____xxxx__x_ recentTab = null;
                if (__x_xx_x_____xx_x_xxxx_x._____xxx__xx_xxxxxxx_xxx != null)
                {
                    var brainId = __x_xx_x_____xx_x_xxxx_x._____xxx__xx_xxxxxxx_xxx._x____x__xxx_x_xx__;
                    if (brainId != WelreLio._xx_xx_x__xx______x____x._x__x_x_xxxxx___x_xxxxxx._xx_xx__x_x__x_xx_x___._x_xx__xx_xx__xxxxxx_x__)
                    {
                        _brainView = new _xx___x_xx_x_x__x___x_xx.__xx___x_xx__x___x____xx(-1, true, true, __x_xx_x_____xx_x_xxxx_x._____xxx__xx_xxxxxxx_xxx._x____x__xxx_x_xx__.Value);
                        recentTab = _tabs._x__xx_x__xxx____x_x_(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeText("8íçäòðÑúÚß¶æ\u008E²¹Ê¢\u009C\u009Bnp", ""), 0, false), _brainView);
                    }
                }

                _fileList = new Xwt.ListView();
                var newFileTab = _tabs._x__xx_x__xxx____x_x_(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeText("", "@\u001Bx*x\u00810"), 0, false), _fileList);
                _fileList.HeadersVisible = false;
                _fileList.DataSource = FileStore;
                _fileList.Columns.Add("", IconField, NameField);
                _fileList.ButtonPressed += OnFileListButton;
                _fileList.ButtonReleased += OnFileListButton;
                // Starts on the recent tab only when it was asked for and exists; otherwise it
                // starts on the file list.
                _tabs._xx_xxxxxxx______x__xx__ = showRecentFirst && recentTab != null ? recentTab : newFileTab;
            }

            _attachmentSource = attachmentSource;
            if (!_xxxxx_____x_xxxx___x._x_x____xx_x_xx_xxxxx_x_)
            {
                _x_x_x_x_x_xxx_xx_____x._____x___x_xx_x__x_x__x_(_messageRow);
                string message;
                // Picks one of two messages, depending on whether the client returns any items for
                // this source.
                if (_brainClient._x__xx_xx_x_xx__xxxxx_(attachmentSource.Id, attachmentSource.______x___xxxxxx____x_x_, false, false).Item.Count() > 0)
                {
                    message = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeText("", "Þ\u0087®\u001E~±ÀËÕDåÄÍ"), 0, false);
                }
                else
                {
                    message = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeText("", ";4{ìU"), 0, false);
                }

                var messageLabel = new _x_x__xxxx_x_xx_xx_x____(message) { MarginBottom = 2 };
                _messageRow.PackStart(messageLabel);

                var actionButton = new _xx__xx_____xxxx_(_xxxxx_____x_xxxx___x.Images._xxx_xxx_xx_x_x_xxxx_xx(DecodeText("", "")), ButtonStyle.Flat) { ExpandVertical = false };
                actionButton._x_xxxx______x_xx___xxxx += (sender, args) => _xxxxx_____x_xxxx___x._xx_xxx_x__x__xx_x_xx_x_(null, false);
                _messageRow.PackStart(actionButton);
                // The tabs stay hidden while the message row is shown, matching the child that
                // UpdateChildBounds lays out.
                _tabs.Visible = false;
            }
            else
            {
                _tabs.Visible = true;
            }

            UpdateChildBounds();
        }

        /// <summary>
        /// Builds the name from the source field and a localized text plus the row's extension, and
        /// puts the file in a new GUID-named temp folder so same-named copies don't clash. It
        /// copies a file or a folder, or creates an empty file when the path is null. A path that
        /// doesn't exist is logged, and the method returns before any attachment is created.
        /// </summary>
        private void CreateAttachmentFromFile(string sourcePath, string extension)
        {
            var name = _x_x_x__xxx__x___x_x_.
                __xxxxxxxx_x__xx_x_____(_attachmentSource._xx___x_xx_xxx__xxx_xx__, WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeText("", "t\u0019Zë3aÂÔ1¯O\u0088z"), 0, false)) +
                    extension; // .jpg, .png, etc...

            var tempFolder = Path.Combine(_xxxxx_____x_xxxx___x._____x__xxx_xx____x__xxx._xxx_x__x_xx__x_x___xxxx(), Guid.NewGuid().ToString());

            // create temp folder
            Directory.CreateDirectory(tempFolder);

            // copy file to directory
            var targetPath = Path.Combine(tempFolder, name);
            if (sourcePath != null)
            {
                if (File.Exists(sourcePath))
                {
                    File.Copy(sourcePath, targetPath, true);
                }
                else if (Directory.Exists(sourcePath))
                {
                    CopyDirectory(sourcePath, targetPath);
                }
                else
                {
                    Log._____xx___xx_x_x_xx_x_x_(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(DecodeText("xVW1$.\"8D\u0005\u001D\r\u00A0ááàòÇ\u008AÐÌ\u009F", "ywÎl\r×\u0085\u007Fêñ7kà") + sourcePath + DecodeText("z", "=\u008DÌÃ_ªÉ}UT(")));
                    return;
                }
            }
            else
            {
                // The handle is disposed at once, so the empty file is closed before the client
                // reads it.
                var file = File.Create(targetPath);

                file.Dispose();
            }

            // Read before the attachment is created; when it is true, the delayed follow-up below
            // is skipped.
            var modified = WelreLio._xxxx__x__xxx_xx_xx_x_x_._xx_x_x_x__x_xx____x__x
                ._xx_x_xxx___x_xx_x____xx(targetPath);

            var createdAttachment = _brainClient._x__x_x___x_xxxxx_xx____(
                _attachmentSource, _controller.___x_xxx___x_xxxx_x_xx.___x__x_x__x__xxxx_xx_x(WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx__x__x_x___xx_x___.__x___xx_x__xx_x___x___x, new[] { targetPath }), WelreLio._xx_xx_x__xx______x____x.____x___xx__xxx_x__xxx.__x_x_____xx__x___xx___, false, new[] { targetPath });

            var attachment = _controller.____x_x___x_x__xxxx_xx__(createdAttachment);
            // Runs the follow-up only when the controller returned an attachment and the file was
            // not flagged as modified; the inner callback runs after a timeout of 5.
            if (attachment != null && !modified)
            {
                _controller.___x_xxx___x_xxxx_x_xx.__x_x__x_x_xxx_x_x_xx_x_._x_xx_xxx_xxx_____x__xx(_attachmentSource.Id, null, () =>
               {
                   _x_x_x__xxx__x___x_x_.TimeoutInvoke(5, () => {
                       _x_x_x__xxx__x___x_x_._x_xxxx__xx__x_x____x_xx(_brainClient._x_x___xx__x__x__xxx__x.__xx____xx__x_xx__x__x.__xx_xxxxx__xxxx________(attachment));
                       return false;
                   });
               });
            }
        }

        /// <summary>
        /// Creates every subdirectory, then the target root, then copies every file with overwrite.
        /// Each target path is the source path with the source folder text replaced by the target
        /// folder text, so "/src/sub/f.txt" copied from "/src" to "/tmp/x" becomes
        /// "/tmp/x/sub/f.txt".
        /// </summary>
        private void CopyDirectory(string sourceFolder, string targetFolder)
        {
            foreach (var folder in Directory.GetDirectories(sourceFolder, DecodeText("\u001C", "\u001CÆ\u009E´ü\u0095S#Ï·ýñ:\u00ADkÓhäa"), SearchOption.AllDirectories))
            {
                Directory.CreateDirectory(folder.Replace(sourceFolder, targetFolder));
            }


            if (Directory.Exists(sourceFolder))
            {
                Directory.CreateDirectory(targetFolder);
            }

            foreach (var file in Directory.GetFiles(sourceFolder, DecodeText("îåø", ""), SearchOption.AllDirectories))
            {
                File.Copy(file, file.Replace(sourceFolder, targetFolder), true);
            }
        }
        /// <summary>
        /// True for either localized header text, or for null, which marks the separator row.
        /// </summary>
        private static bool IsHeaderRow(string text)
        {
            return text == WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeText("\u009B°\u008B\u0080\u0095\u0095g$PlkGN\\V''$y\n\0\u0001\u0003\u0016àüêÅä×ß×Ô", ""), 0, false) ||
                text == WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeText("", "õ2(E/Yf"), 0, false) ||
                text == null;
        }
        #endregion

        /// <summary>
        /// Handles both press and release and marks the event handled first. A position outside the
        /// rows gives -1 and is ignored. The source path comes from the first item whose name
        /// matches, so duplicate names resolve to the first item. Header rows are skipped only
        /// after that lookup. The row stays selected while the attachment is created, and is
        /// unselected afterwards.
        /// </summary>
        private void OnFileListButton(object sender, ButtonEventArgs e)
        {
            e.Handled = true;
            if (_xx_xxxx_____x____xx_x__._____xx___x_x_xx_xxx_x_(e))
            {
                return;
            }

            var row = _fileList.GetRowAtPosition(e.Position);
            if (row == -1) { return; }

            var name = FileStore.GetValue<string>(row, NameField);
            var extension = FileStore.GetValue<string>(row, ExtensionField);
            var sourcePath = _fileItems.First(item => item._x__x_x_xx_xxx_____xx__x == name)._x___xx__x_xxx__x_xx_xx;

            if (IsHeaderRow(name)) { return; }
            _fileList.SelectRow(row);

            _onCurrentAttachmentChanged?.Invoke();

            CreateAttachmentFromFile(sourcePath, extension);

            _fileList.UnselectAll();
        }

        /// <summary>
        /// Gives the whole canvas bounds to the tabs or to the message row, using the same flag as
        /// setup; the other child keeps the bounds it had before.
        /// </summary>
        private void UpdateChildBounds()
        {
            if (_xxxxx_____x_xxxx___x._x_x____xx_x_xx_xxxxx_x_)
            {
                SetChildBounds(_tabs, Bounds);
            }
            else
            {
                SetChildBounds(_messageRow, Bounds);
            }
        }
    }
}
