/*
 * A canvas that offers new attachments, built from files and folders in a template directory or
 * from common file types. A tab view holds an optional home tab and a list tab. The list tab shows
 * template rows, a header and a blank separator, then a second header and the file types. The row
 * list, its ListStore and the ListView are static, so every instance shares them. The static
 * refresh method rebuilds them under a lock and fills the store only on the UI thread. The init
 * method must run before rows are clicked. A click copies the template, or creates an empty file,
 * in a fresh temporary folder and registers it as an attachment.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xwt;
using Xwt.Drawing;
using WelreLio;
using WelreLio.___x___________xx_x_xx;

namespace WelreLio.___x__xx_xx____x___x_xx_
{
    /// <summary>
    /// Control that lets the user create a new attachment from a template file or a common file type
    /// </summary>
    public class _x____x_______x___xx_ : Canvas
    {
        #region Fields

        /// <summary>
        /// A single logger shared by all instances, used to record icon-loading failures and
        /// missing templates.
        /// </summary>
        private readonly static WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___.ILogger Log = WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._xx___x_xx__x___x_x_x_x.GetLogger(Unscramble("", "Õ²\u00AD\u0004\u0080{"));

        /// <summary>
        /// Set when the tab view is first built; together with the tab-width check it decides
        /// whether the init method rebuilds the UI.
        /// </summary>
        private bool _initialized;
        /// <summary>
        /// Only created when the static home id differs from its sentinel value; otherwise no home
        /// tab exists.
        /// </summary>
        private WelreLio.___x__xx_xx____x___x_xx_._x___xxxx___xx__x_xx_xxx._xx__xx_xxx_x_x__xx___xx _homeThoughtView;
        private WelreLio.___x___________xx_x_xx._x_____xxx_x___xx_x_xxxx _brain;
        private ___x_xx_xx_x_x___x_xxx_ _host;
        /// <summary>
        /// Replaced on every init call and read by CreateAttachment for the new file's name and for
        /// registration, so a row click before init has no source to use.
        /// </summary>
        private WelreLio.Core.Model.IAttachmentSource _attachmentSource;
        private __x___x___x_xxx_x_xx_xxx _tabView;

        #endregion

        #region Constants

        /// <summary>
        /// Width requested for the tab view, in Xwt units.
        /// </summary>
        public const int __xxxxx_xx_x_x_xxx___x_x = 450;
        /// <summary>
        /// If the selected tab's width is 60 or less, for example before it has been laid out, the
        /// init method builds the whole UI again.
        /// </summary>
        private const double MinimumTabWidth = 60.0;
        private const int IconSize = 16;

        #endregion

        #region Static Fields


        /// <summary>
        /// Static, so each newly built instance replaces it; the click handler always reads the one
        /// built last.
        /// </summary>
        private static Xwt.ListView _templateList;
        private static Xwt.Drawing.Image _defaultIcon;

        #endregion

        #region Instance Fields

        private Xwt.HBox _messageBox;
        /// <summary>
        /// Invoked after the clicked row is selected and before the attachment file is created; may
        /// be null.
        /// </summary>
        private System.Action _onTemplateSelected;

        #endregion

        #region Properties

        /// <summary>
        /// Returns the content of the tab at index 1 cast to the view type. It is null when there
        /// is no tab view, fewer than two tabs exist, or that content is another widget type.
        /// </summary>
        public WelreLio.___x__xx_xx____x___x_xx_._x___xxxx___xx__x_xx_xxx._xx__xx_xxx_x_x__xx___xx _x_xxxx_____xx_xxx_xxxx_
        {
            get
            {
                if (_tabView == null)
                {
                    return null;
                }

                if (_tabView._xx_x_xxx___x_x___x__x_().Count >= 2)
                {
                    Widget tabContent = _tabView._xx_x_xxx___x_x___x__x_()[1]._xxxx_xx_xx___xxxx__x__x;
                    return tabContent as WelreLio.___x__xx_xx____x___x_xx_._x___xxxx___xx__x_xx_xxx._xx__xx_xxx_x_x__xx___xx;
                }

                return null;
            }
        }

        #endregion


        #region Constructors

        /// <summary>
        /// Only stores its arguments; no child widgets exist until the init method runs.
        /// </summary>
        public _x____x_______x___xx_(WelreLio.___x___________xx_x_xx._x_____xxx_x___xx_x_xxxx brain, ___x_xx_xx_x_x___x_xxx_ host, System.Action onTemplateSelected)
        {
            this._brain = brain;
            this._host = host;
            this._onTemplateSelected = onTemplateSelected;

            this.Margin = 20;
        }
        #endregion


        #region Methods

        /// <summary>
        /// Directory.CreateDirectory succeeds when the folder already exists, so calling this again
        /// does no harm.
        /// </summary>
        private static void InitializeTemplateDirectory()
        {
            _directoryInitialized = true;
            System.IO.Directory.CreateDirectory(_xxxxxxxx_xx__x___xx_x__.__xxx_x_xxx_x___________._____x__x____x___xxx___());
        }


        /// <summary>
        /// Helper which builds the full list of rows for the control: the template files, followed by the
        /// common file types
        /// </summary>
        private static List<_xxx_xxx___x_x_____xx___> BuildTemplateItems()
        {
            // The file-type accessor is resolved through a generic lookup each time the list is
            // rebuilt.
            IFileTypeAccessor fileTypeAccessor = _xxxxxxxx_xx__x___xx_x__.___xxx_____x_x___x_xxxxx.__xxx_xx_xx_x_xxxxx__xxx<IFileTypeAccessor>();

            List<_xxx_xxx___x_x_____xx___> items = new List<_xxx_xxx___x_x_____xx___>();

            // Entries include subfolders as well as files; CreateAttachment later copies a folder
            // template as a whole tree.
            List<string> entries = new List<string>(Directory.GetFileSystemEntries(
                _xxxxxxxx_xx__x___xx_x__.__xxx_x_xxx_x___________._____x__x____x___xxx___()));

            items = new List<_xxx_xxx___x_x_____xx___>();
            foreach (string entry in entries)
            {
                var entryName = Path.GetFileName(entry);
                // Entries whose name starts with the prefix returned by Unscramble are left out of
                // the list.
                if (!entryName.StartsWith(Unscramble("t", ""), StringComparison.InvariantCulture))
                {
                    var extension = Path.GetExtension(entry);
                    var name = Path.GetFileName(entry);

                    Image icon = null;
                    // On macOS the icon is fetched here; on other platforms it is fetched in
                    // FillListStore during the first fill only.
                    if (WelreLio.Core.ClientInfo.IsMacOs)
                    {
                        icon = _xxxxxxxx_xx__x___xx_x__.__xx_xxx_xx_____x_x__xx._x__xx_xx__x_xx__x__xxxx(entry, null);
                    }

                    items.Add(new _xxx_xxx___x_x_____xx___(extension, name, icon, entry));
                }
            }

            // The first header and the trailing separator row, whose fields are all null, appear
            // only when the directory has at least one entry.
            if (entries.Any())
            {
                items.Insert(0, new _xxx_xxx___x_x_____xx___(null, WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble(">ëæÿøÎÃ\u0080ôÈ·«²°²\u0083\u0083\u0080ÕWo|hsGYQn1,\"", "`\u00ADê\u0084>æn"), 0, false), null, null));
                items.Add(new _xxx_xxx___x_x_____xx___(null, null, null, null));
            }

            // The second header is always present, so the list never holds only file types.
            items.Add(new _xxx_xxx___x_x_____xx___(null, WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("äÁØÑ¢¤µö\u009E\u0092\u0099\u0095\u0098kgtvk\u0008yQV2%1#;6\u0015\0\u000Eäå", ""), 0, false), null, null));

            foreach (var fileType in fileTypeAccessor.__xx__x__x___xx____xx__())
            {
                items.Add(fileType);
            }

            return items;
        }


        /// <summary>
        /// Rebuilds every row of the shared store from _templateItems and touches UI objects, so
        /// callers run it only on the UI thread. The default icon is loaded once and reused.
        /// </summary>
        private static void FillListStore()
        {
            if (_defaultIcon == null)
            {
                _defaultIcon = _xxxxxxxx_xx__x___xx_x__.__xx_xxx_xx_____x_x__xx.___xx_xx_xx_x_x___xxx__x(Unscramble("", "¯\u0084à\u0082à"));
            }

            _listStore.Clear();
            foreach (var item in _templateItems)
            {
                int row = _listStore.AddRow();
                try
                {
                    // Non-macOS icons are loaded only on the first fill; later fills use any icon
                    // already on the item, or the default icon.
                    if (!_listFilled && !WelreLio.Core.ClientInfo.IsMacOs)
                    {
                        item._xxx____xx__xxx__xx_____ = _xxxxxxxx_xx__x___xx_x__.__xx_xxx_xx_____x_x__xx._x__xx_xx__x_xx__x__xxxx(item.___x_xxxx__x_xxxx_xx___x, null);
                    }

                    // Header and separator rows get a fixed image: the null-named separator gets
                    // the first image and a header label gets the second.
                    if (IsHeaderRow(item._xx____xx_xx__xxxxx_xxxx))
                    {
                        _listStore.SetValue<Image>(row, IconField, item._xx____xx_xx__xxxxx_xxxx == null
                            ? _xxxxxxxx_xx__x___xx_x__.__xx_xxx_xx_____x_x__xx.___xx_xx_xx_x_x___xxx__x(Unscramble("aT&\u0008#96\u0008C0\u001Eñâäøî\u008BåÞÛ¦\u00AD¼ø\u009F\u0091\u009F\u0086\u0096o{!xrMFS^%i>;;", "ìxC\u008CÏ\u0012"))
                            : _xxxxxxxx_xx__x___xx_x__.__xx_xxx_xx_____x_x__xx.___xx_xx_xx_x_x___xxx__x(Unscramble("", "éö\u000FöÒ²")));
                    }
                    else if (item._xxx____xx__xxx__xx_____ != null)
                    {
                        _listStore.SetValue<Image>(row, IconField, item._xxx____xx__xxx__xx_____.WithBoxSize(IconSize));
                    }
                    else
                    {
                        _listStore.SetValue<Image>(row, IconField, _defaultIcon.WithBoxSize(IconSize));
                    }
                }
                catch (Exception ex)
                {
                    Log._____x___x___xx_xx_xx_x_(WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(Unscramble("", "\u0018Z£\r\u00A0¾¯Õ._ú") + item.___x_xxxx__x_xxxx_xx___x + Unscramble("±µ¿", "9C\u00ADgoÊY;¬ã") + ex.Message, System.Array.Empty<object>()));
                }
                _listStore.SetValue<string>(row, NameField, item._xx____xx_xx__xxxxx_xxxx);
                _listStore.SetValue<string>(row, ExtensionField, item._xxx__x_xx_xxx__x_x);
            }
            // After this, later fills skip icon loading on non-macOS platforms.
            _listFilled = true;
        }

        /// <summary>
        /// Check whether the directory contents changed, returning true if so.
        /// </summary>
        private static bool TemplateDirectoryChanged()
        {
            // Every entry path is joined with a separator into one string and compared with the
            // previous string. The first call always reports a change because the stored listing
            // starts as null. A change in enumeration order also counts as a change.
            System.Text.StringBuilder listing = new System.Text.StringBuilder();
            foreach (string entry in Directory.GetFileSystemEntries(
                _xxxxxxxx_xx__x___xx_x__.__xxx_x_xxx_x___________._____x__x____x___xxx___()))
            {
                listing.Append(entry + Unscramble("\u008D", "QJ7´\u009B"));
            }
            string currentListing = listing.ToString();
            if (currentListing != _lastDirectoryListing)
            {
                _lastDirectoryListing = currentListing;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Call before showing the list: it creates the template directory once, rebuilds the rows
        /// if the listing changed or no rows exist, and refills the store if the rows were rebuilt
        /// or never shown. Off the UI thread the store is left as it is.
        /// </summary>
        public static void ____xxxx_xxx__x____xxx_x()
        {
            // All state touched here is static, so the lock keeps concurrent callers from
            // rebuilding the rows at the same time.
            lock (_lock)
            {
                if (!_directoryInitialized)
                {
                    InitializeTemplateDirectory();
                }

                bool refresh = !_listFilled;
                if (TemplateDirectoryChanged() || _templateItems == null)
                {
                    _templateItems = BuildTemplateItems().ToList();
                    refresh = true;
                }

                if (refresh && !Xwt.Application.InvokeRequired)
                {
                    FillListStore();
                }
            }
        }
        /// <summary>
        /// Every size change moves the visible child, either the tab view or the message box, to
        /// the new bounds.
        /// </summary>
        protected override void OnBoundsChanged()
        {
            UpdateLayout();
        }

        /// <summary>
        /// Initialise the control
        /// </summary>
        public void __xxxxx_xxx_xx____x_x_(WelreLio.Core.Model.IAttachmentSource attachmentSource, bool selectHomeTab)
    {
        // The UI is built on the first call, or again when the selected tab is 60 units wide or
        // less. Later calls only update the attachment source and choose between the message box
        // and the tab view.
        if (!_initialized || _tabView._xxxx____xx_xx_xxx__x.Bounds.Width <= MinimumTabWidth)
        {
            _x___x__xx_xx_xxx_x_xx__.___xx___x__x_____xx_x(this);

            _messageBox = new HBox();
            this.AddChild(_messageBox);

            _initialized = true;
            _tabView = new __x___x___x_xxx_x_xx_xxx();
            _tabView._xxx_x_xxxxx_xxxxx__xx_ = true;

            _tabView.WidthRequest = __xxxxx_xx_x_x_xxx___x_x;
            _tabView.ExpandVertical = true;
            this.AddChild(_tabView);

            __x_x_xx___x__xx__x_xx_ homeTab = null;
            // A home tab is added only when the static object exists and its id is not the
            // sentinel value.
            if (__x__xxx______x_x_x_____._xxxxx__xxx_xx___x___x_ != null)
            {
                if (__x__xxx______x_x_x_____._xxxxx__xxx_xx___x___x_.______x_x____x_xxxx_xx__ != WelreLio.___x___________xx_x_xx._x_x__xx__xxx_____x____x.___x_x____x_x_xxxx_xx_x._xxxxx___x_x__x___xxxx__)
                {
                    Guid homeThoughtId = __x__xxx______x_x_x_____._xxxxx__xxx_xx___x___x_.______x_x____x_xxxx_xx__.Value;
                    _homeThoughtView = new WelreLio.___x__xx_xx____x___x_xx_._x___xxxx___xx__x_xx_xxx._xx__xx_xxx_x_x__xx___xx(-1, true, true, homeThoughtId);
                    homeTab = _tabView._x_x___xx__x_xxxx____xx(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("`E_LZ(9\u00022\u0007\u001E^6\u001Aá¢ÚôÃÇ×", "µÒz \u008B7\u009B¡\u00A0\u001D¿úo"), 0, false), _homeThoughtView);
                }
            }

            _templateList = new ListView();
            // The templates tab is always added after any home tab, so it sits at index 0 or 1.
            var templatesTab = _tabView._x_x___xx__x_xxxx____xx(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("", ""), 0, false), _templateList);
            _templateList.HeadersVisible = false;
            _templateList.DataSource = _listStore;
            // One column shows the icon and name. The extension is stored but not shown, and the
            // click handler reads it back.
            _templateList.Columns.Add("", IconField, NameField);

            // Press and release go to the same handler, which filters the events itself.
            _templateList.ButtonPressed += this.OnListButtonEvent;
            _templateList.ButtonReleased += this.OnListButtonEvent;

            // The home tab is selected only when the caller asks for it and the tab was created;
            // otherwise the templates tab is selected.
            _tabView._xxxx____xx_xx_xxx__x = selectHomeTab && homeTab != null
                ? homeTab
                : templatesTab;
        }
            this._attachmentSource = attachmentSource;
            // When the static flag is false, the tabs are hidden and the message box shows one of
            // two texts, chosen by whether the query for this source returns any items, plus a
            // button.
            if (!_xxxxxxxx_xx__x___xx_x__._xxxxx_xxxxxxxxxx_xxxx__)
            {
                _x___x__xx_xx_xxx_x_xx__.___xx___x__x_____xx_x((Box)_messageBox);

                string message;
                if (((WelreLio.___x___________xx_x_xx._x____x_xx_____xx_xx_x_)_brain)._____xx_____xx_x__xx___x(attachmentSource.Id, attachmentSource.____x______xxxxxxx_xxx_, false).Item.Count() > 0)
                {
                    message = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("Lc}zcI]O+&>y\u000B\u000B\0\u001A\u0017èüêòÜÐßÓÚ¨ª«»¨\u0090£\u009F¨rh", ""), 0, false);
                }
                else
                {
                    message = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("N}sxaO[M)( {\u001A\n\u0006\u00149\u000Bòì÷óÏÌÞÃÍ\u0084¢·\u009F\u0097\u008D\u0081\u0082\u008ELbChN", "GêH\u008D\u0010¢xøËQ"), 0, false);
                }
                var messageLabel = new ___xx__x_xx__xxxx__x(message){MarginBottom = 2};
                _messageBox.PackStart(messageLabel);

                var actionButton = new _x_x_xx__xx_xxx_xxxxx___(_xxxxxxxx_xx__x___xx_x__.__xx_xxx_xx_____x_x__xx.___xx_xx_xx_x_x___xxx__x(Unscramble("", "åQ\u001E\u0096âü\u009C\u00AD¥îªâx°¸")), ButtonStyle.Flat){ExpandVertical = false};
                // The button calls a static action with null and false; it does not depend on this
                // control's state.
                actionButton._xxxxx__xx_x__x_x___x__ += (sender, e) =>
                {
                    _xxxxxxxx_xx__x___xx_x__.__x_x_x_x__x_x__xxx__xxx(null, false);
                };
                _messageBox.PackStart(actionButton);


                _tabView.Visible = false;
            }
            else
            {
                _tabView.Visible = true;
            }

            // Layout runs at the end of every init call because visibility may have switched
            // between the two children.
            UpdateLayout();
        }


        /// <summary>
        /// Uses the same static flag as the init method to decide which child fills the canvas
        /// bounds.
        /// </summary>
        private void UpdateLayout()
        {
            if (_xxxxxxxx_xx__x___xx_x__._xxxxx_xxxxxxxxxx_xxxx__)
            {
                _x___x__xx_xx_xxx_x_xx__._xx_xxx__x_x_xxxxxxx____(this, _tabView, this.Bounds);
            }
            else
            {
                _x___x__xx_xx_xxx_x_xx__._xx_xxx__x_x_xxxxxxx____(this, _messageBox, this.Bounds);
            }
        }


        /// <summary>
        /// The file name comes from the source and a localized text plus the extension. Each call
        /// uses a new GUID-named folder under the temporary root, so equal names never collide.
        /// </summary>
        private void CreateAttachment(string templatePath, string extension)
        {
            var fileName = _x__x___xxxxxx__x_xxxxxx._x_x___x_xx_xxx___xxxx__(_attachmentSource.__x_xx__x____xx_xxx__x_, WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("", ""), 0, false)) + extension;
            var tempRoot = _xxxxxxxx_xx__x___xx_x__.___xxxx_xx_xxx_xxx___xxx._xx_x___x__x_____xxxxxxx();
            var tempDirectory = System.IO.Path.Combine(tempRoot, Guid.NewGuid().ToString());
            System.IO.Directory.CreateDirectory(tempDirectory);
            var filePath = Path.Combine(tempDirectory, fileName);

            // A null templatePath means a bare file type, giving an empty file. A path that is
            // neither a file nor a folder is logged and nothing is registered.
            if (templatePath != null)
            {
                if (File.Exists(templatePath))
                {
                    File.Copy(templatePath, filePath, true);
                }
                else if (Directory.Exists(templatePath))
                {
                    CopyDirectory(templatePath, filePath);
                }
                else
                {
                    Log._____x___x___xx_xx_xx_x_(WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(Unscramble("", "íka\"¹×k\u0008\u0095È") + templatePath + Unscramble("u", "$\u009Bj*¶Âú\n\u0008"), System.Array.Empty<object>()));
                    return;
                }
            }
            else
            {
                // File.Create returns an open stream; disposing it releases the handle so the new
                // file can be opened later.
                File.Create(filePath).Dispose();
            }

            // When this check is true, the attachment is still registered but not opened.
            bool suppressOpen = WelreLio._xx__x_x__xx_x___x_xx_._xxx_xxx__x_x_xx__xxxxx_.___x_xx_x_xx______xxx___(filePath);
            var attachmentId = ((WelreLio.___x___________xx_x_xx._x____x_xx_____xx_xx_x_)_brain)._x_xx___x_xx_x__x_xxxx_(_attachmentSource, WelreLio.___x___________xx_x_xx._x____x_xx_____xx_xx_x_.___x___xxxx___x_x_x_x___((WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_xxx_xxx____xx_x__xxx)2, new[] { filePath }), (WelreLio.___x___________xx_x_xx.________x_xx_x_x_x__x__x)2, false, new[] { filePath });
            var attachment = _host._x____xx_xx_xx__xxx_(attachmentId);
            // The file is opened only when the host finds the new attachment and opening isn't
            // suppressed; the open action is scheduled from the callback.
            if (attachment != null && !suppressOpen)
            {
                ((WelreLio.___x___________xx_x_xx._x____x_xx_____xx_xx_x_)_host.__xx_____xx_x_x__x__x_x).______xxxxxx_x_xx_x_x_x_.__x__xx_xx_xx__x_xxx_x__(
                    _attachmentSource.Id, null, () =>
                {
                    _x__x___xxxxxx__x_xxxxxx._xxxx_x_xxx_x_x_x____x__(5, () =>
                    {
                        _x__x___xxxxxx__x_xxxxxx._x_x___xxxxx___xxxx_x_(((WelreLio.___x___________xx_x_xx._x____x_xx_____xx_xx_x_)_brain)._x__x_x__x___x_______x_x._xx_x_xx_xxx_xxx______x_.____x_x__xx__xx_xx___x_x(attachment));
                        return false;
                    });
                });
            }
        }

        /// <summary>
        /// The tree is copied by replacing the source prefix in each path. For example, with source
        /// /t/A and target /tmp/g/x.ext, the folder /t/A/sub becomes /tmp/g/x.ext/sub. Subfolders
        /// come first, then the target root, then the files, which overwrite existing ones.
        /// </summary>
        private void CopyDirectory(string sourceDirectory, string targetDirectory)
        {
            foreach (var directory in Directory.GetDirectories(sourceDirectory, Unscramble("þ", ""), SearchOption.AllDirectories))
            {
                Directory.CreateDirectory(directory.Replace(sourceDirectory, targetDirectory));
            }

            if (Directory.Exists(sourceDirectory))
            {
                Directory.CreateDirectory(targetDirectory);
            }

            foreach (var file in Directory.GetFiles(sourceDirectory, Unscramble("ZYT", "ú\u0089yrÎÜ¦ç\u000BþX"), SearchOption.AllDirectories))
            {
                System.IO.File.Copy(file, file.Replace(sourceDirectory, targetDirectory), true);
            }
        }

        /// <summary>
        /// True for either localized header label and for a null name, which marks the separator
        /// row. A template whose name equals a header label is treated as a header too.
        /// </summary>
        private static bool IsHeaderRow(string name)
        {
            return name == WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("EbyvCGT\u0019\u007F1829\t\u0005\n\u0018\tªß÷ôÐËÏÁÙ\u0090³¢¬º\u008B", ""), 0, false)
                || name == WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("ÓøóÈÍÝÞï\u0089»¢¼\u0087\u0083\u009F\u009Co|!BxI[^X4\"\u001B&9\u0011", ""), 0, false)
                || name == null;
        }
        private void OnListButtonEvent(object sender, ButtonEventArgs e)
        {
            // The event is marked handled first, so the ListView itself does not react to any
            // press or release.
            e.Handled = true;
            if (__x_x_x_______xx____xxx_.__x__x_xxx_x__x_xx_xx_(e))
            {
                return;
            }

            // -1 means the position is not over a row, for example below the last one.
            var row = _templateList.GetRowAtPosition(e.Position);
            if (row == -1)
            {
                return;
            }

            var name = _listStore.GetValue<string>(row, NameField);
            var extension = _listStore.GetValue<string>(row, ExtensionField);

            // Rows are matched to items by display name, so duplicate names resolve to the first
            // matching item. The lookup runs before the header check and also matches header and
            // separator items.
            var templatePath = _templateItems.First(item => item._xx____xx_xx__xxxxx_xxxx == name).___x_xxxx__x_xxxx_xx___x;

            if (IsHeaderRow(name))
            {
                return;
            }

            // The row stays selected while the file is created and is cleared afterwards, so no
            // selection remains after the click.
            _templateList.SelectRow(row);
            _onTemplateSelected?.Invoke();

            CreateAttachment(templatePath, extension);

            _templateList.UnselectAll();
        }


        /// <summary>
        /// Each character is XORed with (seed + i * 7) % 255, where seed is the sum of the key's
        /// first four characters, wrapped to a char. For example, a seed of 300 gives masks 45 and
        /// 52 for the first two characters. Applying the same key twice returns the input.
        /// </summary>
        private static string Unscramble(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }

            return new string(chars);
        }




        #region Static Fields

        /// <summary>
        /// Null until the first refresh; shared by every instance and read by the click handler.
        /// </summary>
        private static System.Collections.Generic.List<WelreLio.___x__xx_xx____x___x_xx_._xxx_xxx___x_x_____xx___> _templateItems = null;

        private static Xwt.DataField<Xwt.Drawing.Image> IconField = new Xwt.DataField<Xwt.Drawing.Image>();
        private static Xwt.DataField<string> NameField = new Xwt.DataField<string>();
        private static Xwt.DataField<string> ExtensionField = new Xwt.DataField<string>();

        private static bool _directoryInitialized = false;
        private static bool _listFilled = false;
        /// <summary>
        /// The single data source bound to every ListView this class creates, written only by
        /// FillListStore.
        /// </summary>
        private static ListStore _listStore = new ListStore(IconField, NameField, ExtensionField);
        private static string _lastDirectoryListing = null;
        /// <summary>
        /// Guards the static refresh so the row list and flags change under one lock.
        /// </summary>
        private static object _lock = new object();

        #endregion
        #endregion
    }
}
