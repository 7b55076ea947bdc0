/*
 * Shows a panel that offers templates for new attachments and turns the chosen one into a new
 * attachment file. A static refresh method rebuilds a shared template list from a template
 * directory plus items from an IFileTypeAccessor, and fills one static ListStore that every
 * instance's list view binds to. The build method creates the tab view, an optional source panel
 * tab and the template list tab, or a sign-in row when the flag from _x_xx__xx__x_xxx___x_xx_ is
 * false. A click on a template row copies the template file or folder into a fresh folder,
 * registers it through the data model and may open it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio._____x__x__x__xxx_______;
using WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_;
using WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_;
using WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx;
using WelreLio._xx_x_____x___x;
using WelreLio._xxxx__x_xxx_x_x_x___x__.__xxx___xxx____xxx____xx;
using Xwt;
using Xwt.Drawing;
using ListView = Xwt.ListView;

namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
    public class __xx___xxxxx___xxx_x__x : Canvas
    {
        /// <summary>
        /// Logger for this class; its name comes from Unscramble at type initialisation.
        /// </summary>
        private static readonly ILogger Log =
            __x__xx_x_xxxx__x_x_x__x.GetLogger(Unscramble(
                "ªnhViC@^\u0019z ?8.\u000E\u0018A7\u0019àÊæíÁÄÆØÙ\u00AD¾\u0086±»\u0081\u0088\u0080", ""));

        /// <summary>
        /// Set once EnsureDirectory has run, so the refresh method creates the directory only on
        /// its first call.
        /// </summary>
        private static bool _directoryReady = false;
        /// <summary>
        /// Becomes true after the first FillStore; until then the refresh method refills the store,
        /// and non-Mac icon loading happens only during that first fill.
        /// </summary>
        private static bool _storeFilled = false;

        /// <summary>
        /// Shared template items in list order; null until the first refresh, which forces a load.
        /// </summary>
        private static List<___x__x___x_x_xxxx_x_x_x> _templates = null;


        private static DataField<Image> IconField = new DataField<Image>();
        private static DataField<string> NameField = new DataField<string>();
        private static DataField<string> ExtensionField = new DataField<string>();

        /// <summary>
        /// One static store shared by all instances, with icon, name and extension columns; rows
        /// line up index by index with _templates.
        /// </summary>
        private static ListStore Store = new ListStore(
            new IDataField[] { IconField, NameField, ExtensionField });

        /// <summary>
        /// Directory listing from the last ListingChanged call, used to detect added, removed or
        /// renamed templates.
        /// </summary>
        private static string _lastListing = null;

        /// <summary>
        /// Serialises the static refresh method, which reads and replaces _templates, _lastListing
        /// and Store.
        /// </summary>
        private static object SyncRoot = new object();

        private bool _isBuilt;
        private __xx_xxx__xxxx____x_ _sourcePanel;
        private _xx_xx_x_xxx_xxxxxxxxxx _dataModel;
        private ___xx__xx____x_xx_x___x _controller;
        private IAttachmentSource _attachmentSource;


        public const int ___xx_x__x____x_x_xxx__x = 450;
        private const double MinimumContentWidth = 60.0;

        private _x__x__x___xx_____xxx___ _tabView;
        private const int IconSize = 16;
        private static ListView _templateList;
        private static Image _defaultIcon;
        private HBox _signInBox;
        private Action _onTemplateChosen;
        private EventHandler _changedHandler;

        /// <summary>
        /// Returns the widget of the tab at index 1 when it is a __xx_xxx__xxxx____x_, and null
        /// when the tab view is not built yet, has fewer than two tabs, or that tab holds another
        /// widget type.
        /// </summary>
        public __xx_xxx__xxxx____x_ _xxx__xx_xx_xx_x__xxx_x_
        {
            get
            {
                if (_tabView is null)
                {
                    return null;
                }

                if (_tabView.____xx__x___x_x___x_xxx_().Count >= 2)
                {
                    var widget =
                        _tabView.____xx__x___x_x___x_xxx_()[1].___xxx_xx_xxxx_xxx_x____;
                    if (widget is __xx_xxx__xxxx____x_)
                    {
                        return widget as __xx_xxx__xxxx____x_;
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Only stores the collaborators; the widgets are built later by _x_xx_xx_x__x__xx_xxxxxx.
        /// </summary>
        public __xx___xxxxx___xxx_x__x(_xx_xx_x_xxx_xxxxxxxxxx dataModel,
            ___xx__xx____x_xx_x___x controller, Action onTemplateChosen)
        {
            _dataModel = dataModel;
            _controller = controller;
            _onTemplateChosen = onTemplateChosen;
            Margin = 20;
        }


        /// <summary>
        /// Creating a directory that already exists does nothing, so calling this again is
        /// harmless.
        /// </summary>
        private static void EnsureDirectory()
        {
            _directoryReady = true;
            Directory.CreateDirectory(_x_xx__xx__x_xxx___x_xx_._x____xxx_x__xxxxxx___._xx___xxx_x_xx_x_____x_x());
        }

        /// <summary>
        /// Each character is XORed with (num + i * 7) % 255, where num is the sum of the key's
        /// first four characters; because % binds tighter than ^, keys summing to 300 XOR position
        /// 0 with 45 and position 1 with 52. Applying it twice with the same key gives back the
        /// input.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            var num = (char)(key[0] + key[1] + key[2] + key[3]);
            var array = text.ToCharArray();
            for (var i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ (num + i * 7) % 255);
            }

            return new string(array);
        }

        /// <summary>
        /// Directory templates come first, framed by a leading header item and a trailing all-null
        /// item when the directory has any entries; then a second header and every item from the
        /// accessor follow.
        /// </summary>
        private static List<___x__x___x_x_xxxx_x_x_x> LoadTemplates()
        {
            var accessor = _x_xx__xx__x_xxx___x_xx_.Services._x_x_xxxx__xxx____x_xxxx
                <IFileTypeAccessor>();
            var list = new List<___x__x___x_x_xxxx_x_x_x>();
            var list2 =
                new List<string>(Directory.GetFileSystemEntries(
                    _x_xx__xx__x_xxx___x_xx_._x____xxx_x__xxxxxx___._xx___xxx_x_xx_x_____x_x()));
            list = new List<___x__x___x_x_xxxx_x_x_x>();
            foreach (var text in list2)
            {
                // Entries whose file name starts with the unscrambled prefix are left out of the
                // list.
                if (Path.GetFileName(text)
                    .StartsWith(Unscramble("Æ", "³<Í+¡®Äµ~\u00ADö\u00AD9>"), StringComparison.InvariantCulture))
                {
                    continue;
                }

                // Entries can be folders as well as files, since GetFileSystemEntries returns
                // both; Path.GetExtension keeps the dot, so "Report.docx" gives ".docx".
                var extension = Path.GetExtension(text);
                var name = Path.GetFileName(text);
                Image image = null;
                // On Mac the icon is loaded here; on other platforms FillStore loads it on the
                // first fill.
                if (_____x__x__x__xxx_______.____x__xxxxxxx__xxxx_.IsMac)
                {
                    image = _x_xx__xx__x_xxx___x_xx_.Images._x___xx___x__x__xxxxxxx(
                        text, null);
                }

                list.Add(new ___x__x___x_x_xxxx_x_x_x(extension, name, image,
                    text));
            }

            if (list2.Any())
            {
                list.Insert(0,
                    new ___x__x___x_x_xxxx_x_x_x(null,
                        _____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Unscramble("ÀåüõþÈÉ\u009Aú¶½±´¶\u0088\u0089\u009D\u008E,]uznIMG_\u0014;*$",
                            "*¶çº\u001BÂ"), 0, false), null, null));
                // The all-null item has a null name, so IsPlaceholder treats it as a placeholder
                // row.
                list.Add(new ___x__x___x_x_xxxx_x_x_x(null, null, null,
                    null));
            }

            list.Add(new ___x__x___x_x_xxxx_x_x_x(null,
                _____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(
                    Unscramble("8íäýöðÁ\u0082òÎµ©¬¾°\u0081\u0085\u0086×UmbfqE_Wj94:01", ""), 0, false), null, null));
            foreach (var item in accessor._______x_xxx_xxx__x_x__x())
            {
                list.Add(item);
            }

            return list;
        }

        /// <summary>
        /// Rebuilds the store from _templates; it must run on the UI thread, which the refresh
        /// method checks before calling it.
        /// </summary>
        private static void FillStore()
        {
            if (_defaultIcon is null)
            {
                _defaultIcon =
                    _x_xx__xx__x_xxx___x_xx_.Images._xx__xxx___x______x_xxxx(
                        Unscramble(
                            "º\u009D\u0099FyspN\tjPO(>>(q/\0\u0015\u001Cçú¾ÖúÁíÇÎ\u00A0«§»¸\u008A\u009FÜ¿hdj8mJL",
                            "»av[C"));
            }

            Store.Clear();
            foreach (var template in _templates)
            {
                var row = Store.AddRow();
                try
                {
                    // After the first fill, later fills reuse whatever image each item already
                    // holds and load no new ones.
                    if (!_storeFilled && !_____x__x__x__xxx_______.____x__xxxxxxx__xxxx_.IsMac)
                    {
                        template._xxx__xxx___xxxxx__x_xx =
                            _x_xx__xx__x_xxx___x_xx_.Images._x___xx___x__x__xxxxxxx(
                                template._x_x__xx_x__x__x_x____x, null);
                    }

                    // Placeholder rows get a fixed icon: one for the null-named row and another
                    // for the named ones.
                    if (IsPlaceholder(template.___xxxx_xxxxxxxxx__x_x))
                    {
                        Store.SetValue(row, IconField,
                            template.___xxxx_xxxxxxxxx__x_x == null
                                ? _x_xx__xx__x_xxx___x_xx_.Images._xx__xxx___x______x_xxxx(Unscramble("",
                                    "A@@\u0016T\tÂëy¦"))
                                : _x_xx__xx__x_xxx___x_xx_.Images._xx__xxx___x______x_xxxx(Unscramble("",
                                    "")));
                    }
                    else if (template._xxx__xxx___xxxxx__x_xx != null)
                    {
                        Store.SetValue(row, IconField,
                            template._xxx__xxx___xxxxx__x_xx.WithBoxSize(16.0));
                    }
                    else
                    {
                        Store.SetValue(row, IconField,
                            _defaultIcon.WithBoxSize(16.0));
                    }
                }
                catch (Exception ex)
                {
                    // A failure while loading or setting the icon is logged with the item's path;
                    // the row is kept and its name and extension are still set below.
                    Log.__x__x__xx__x_xx_x_xx_x_(
                        __x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(Unscramble("ÆæçùùÇ\u008AÅ×\u009Fª¢µ¿Â\u0080\u0093\u0098\u0090&k{i\u0002]UZN)-'?A",
                            "ø\u0086!ß\u001B") + template._x_x__xx_x__x__x_x____x +
                        Unscramble("ãçñ", "¡óèE]\u0088!\u009AÓ") + ex.Message));
                }

                Store.SetValue(row, NameField, template.___xxxx_xxxxxxxxx__x_x);
                Store.SetValue(row, ExtensionField, template.__xxx_x_____xxxx_x_x);
            }

            _storeFilled = true;
        }

        /// <summary>
        /// Joins every entry path with a separator and compares the result with the previous call;
        /// the first call always returns true because _lastListing starts as null.
        /// </summary>
        private static bool ListingChanged()
        {
            var stringBuilder = new System.Text.StringBuilder();
            foreach (var text in Directory.GetFileSystemEntries(_x_xx__xx__x_xxx___x_xx_._x____xxx_x__xxxxxx___._xx___xxx_x_xx_x_____x_x()))
            {
                stringBuilder.Append(text + Unscramble("\u0002", "^\u00851ò\u000C\u0012´Æõ"));
            }

            var text2 = stringBuilder.ToString();
            if (text2 != _lastListing)
            {
                _lastListing = text2;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Loads templates when the listing changed or none are loaded yet, and refills the store
        /// when it loaded or the store was never filled. When called from a non-UI thread it may
        /// reload _templates but skips FillStore.
        /// </summary>
        public static void __xx___xx_xxxxxxx__xx_x()
        {
            lock (SyncRoot)
            {
                if (!_directoryReady)
                {
                    EnsureDirectory();
                }

                var flag = !_storeFilled;
                if (ListingChanged() || _templates == null)
                {
                    _templates = LoadTemplates().ToList();
                    flag = true;
                }

                if (flag && !Application.InvokeRequired)
                {
                    FillStore();
                }
            }
        }

        protected override void OnBoundsChanged()
        {
            LayoutChildren();
        }

        /// <summary>
        /// Builds the widgets on the first call, and again whenever the selected tab's width is 60
        /// or less; on the first call _isBuilt is false, so the width check never reaches the
        /// still-null _tabView.
        /// </summary>
        public void _x_xx_xx_x__x__xx_xxxxxx(IAttachmentSource source, bool preferSourceTab)
        {
            if (!_isBuilt || _tabView.___xx__xxx_xxx_______x__.Bounds.Width <= MinimumContentWidth)
            {
                _isBuilt = true;
                TitleBarLayoutHelper._x_xxxx_xx_x___xx_____x(this);
                _signInBox = new HBox();
                AddChild(_signInBox);
                _tabView = new _x__x__x___xx_____xxx___();
                _tabView.____x_x_xxx_x_xx_x_x___ = true;
                _tabView.WidthRequest = ___xx_x__x____x_x_xxx__x;
                _tabView.ExpandVertical = true;
                AddChild(_tabView);
                __xx__xxx__x__xx_x_____x sourceTab = null;
                // The source tab is added only when a main window exists and its current user id
                // does not hold GuestUserId.
                if (DesktopMainWindow.Current != null)
                {
                    var nullable = DesktopMainWindow.Current.CurrentUserId;
                    var excludedId = WelreLio._xx_x_____x___x._xxx__x_x__xx_x_x_xxxx__.___x____xxxx_x_xxx____xx.GuestUserId;
                    if (nullable.GetValueOrDefault() != excludedId || !nullable.HasValue)
                    {
                        var value = DesktopMainWindow.Current.CurrentUserId.Value;
                        _sourcePanel = new __xx_xxx__xxxx____x_(-1, true, true, value);
                        sourceTab = _tabView.__x_x_xxx__x__xxx__x_xxx(
                            _____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(
                                Unscramble(
                                    "=êâçÿÏÜùßØ³å\u0093½\u0084É§\u009B\u009Eks", "ÖE6,X\u001BÏ\u0019\u008CÁ\u009AhY"),
                                0, false), _sourcePanel);
                    }
                }

                // One column shows icon and name together; both press and release events go to
                // OnListButton.
                _templateList = new ListView();
                var listTab = _tabView.__x_x_xxx__x__xxx__x_xxx(_____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Unscramble("", "Gô:i½ü\u007Fm¶\u0014"), 0, false), _templateList);
                _templateList.HeadersVisible = false;
                _templateList.DataSource = Store;
                _templateList.Columns.Add("", IconField, NameField);
                _templateList.ButtonPressed += OnListButton;
                _templateList.ButtonReleased += OnListButton;
                // Selects the source tab only when the caller prefers it and it was created;
                // otherwise the template list tab.
                _tabView.___xx__xxx_xxx_______x__ = ((preferSourceTab && sourceTab != null)
                    ? sourceTab
                    : listTab);
            }

            _attachmentSource = source;
            // When this flag is false the tab view is hidden and the sign-in row shows one of two
            // messages, chosen by whether the data model returns any items for this source.
            if (!_x_xx__xx__x_xxx___x_xx_._x_x____xxx_xxxx___x__)
            {
                TitleBarLayoutHelper._x_xxxx_xx_x___xx_____x(_signInBox);
                var message =
                    (_dataModel._x_xxxxx_xx_x_xx__xx_xx_(source.Id,
                        source.___x___xxx___xx_xx_x_x_, false, false).Item.Count() > 0)
                        ? _____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Unscramble("\\SMJsY-?;6\u000EI;\u001B\u0010êçøìúÂìÀÏ£ª¸º»\u008B\u0098\u0080³lYbx", ""), 0, false)
                        : _____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Unscramble("gZJSx \"&0\u000F\t@3\u0015ïïÐìëÇÎÜÖ§§¤¤\u009F\u008B\u0088¶\u008CggddWK|AU", ""), 0, false);
                var label = new ______x_x_xxx______x__x(message)
                {
                    MarginBottom = 2
                };
                _signInBox.PackStart(label);
                var signInButton =
                    new TabsDropDownButton(_x_xx__xx__x_xxx___x_xx_.Images._xx__xxx___x______x_xxxx(Unscramble("\u0096¡µ\u0095¬\u0084\u0085\u009DÔFlc|jJ\\\u001Ds,)(3.J;\0\u0016®÷àò", "")), ButtonStyle.Flat)
                        { ExpandVertical = false };
                signInButton.___xx___xx__xxx______x += delegate(object sender, EventArgs e)
                {
                    _x_xx__xx__x_xxx___x_xx_._x_xx__xx_x_xx__xxx___x_(null, false);
                };
                _signInBox.PackStart(signInButton);
                _tabView.Visible = false;
            }
            else
            {
                _tabView.Visible = true;
            }

            LayoutChildren();
        }

        /// <summary>
        /// Gives the whole canvas to one child, chosen by the same flag as in the build method.
        /// </summary>
        private void LayoutChildren()
        {
            if (_x_xx__xx__x_xxx___x_xx_._x_x____xxx_xxxx___x__)
            {
                SetChildBounds(_tabView, Bounds);
            }
            else
            {
                SetChildBounds(_signInBox, Bounds);
            }
        }

        /// <summary>
        /// The new file name is built from the attachment source and a localized text, plus the
        /// template's extension. A fresh GUID folder keeps the name from clashing with earlier
        /// attachments.
        /// </summary>
        private void CreateAttachment(string sourcePath, string extension)
        {
            var text = _xx_x_x______x____xx__._x_xx__x__xxx_xxx_x_x_xx(
                _attachmentSource._xx__xxxxxx__x______xx,
                _____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Unscramble(
                    "\n?9*\0\u0002\u0007,èíø¸ÜÀÏ\u009Cý¥¡¯\u00A0°\u0097¤\u0094\u008FAszt\u007FKGTVK\0$8>,\u0008\u001D\u0012",
                    "³ÀR\u00829ó×i\u0096/\\°Éó"), 0, false)) + extension;
            var path = Path.Combine(_x_xx__xx__x_xxx___x_xx_._x_x_x__x_x__x_____xx_xx.__x____xxxx_x__x__xx__(),
                Guid.NewGuid().ToString());
            Directory.CreateDirectory(path);
            var path2 = Path.Combine(path, text);
            // A null source path, as on placeholder rows, creates an empty file; Dispose releases
            // the handle so the file can be registered and opened.
            if (sourcePath != null)
            {
                if (File.Exists(sourcePath))
                {
                    File.Copy(sourcePath, path2, true);
                }
                else
                {
                    // A path that is neither file nor folder is logged, and the method returns
                    // before anything is registered.
                    if (!Directory.Exists(sourcePath))
                    {
                        Log.__x__x__xx__x_xx_x_xx_x_(
                            __x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(
                                Unscramble(
                                    "LzK]XZ6,p91\u0011L\u0015\u0015ôæë¶üÐ\u008B",
                                    "_m8\u00121øüœfãì") + sourcePath + Unscramble(
                                "\u001C",
                                "4(Î\u0012¦\u0089uº#Ê")));
                        return;
                    }

                    CopyDirectory(sourcePath, path2);
                }
            }
            else
            {
                File.Create(path2).Dispose();
            }

            // This result is computed before registering and decides whether the new attachment is
            // opened afterwards.
            var isHandled = _____x__x__x__xxx_______.__x___x_xxxx_____xxx_x_._x_x__xxxxx_x____x_xx(path2);
            WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.___xx__x_xx___x__x_xx___ attachmentId = _dataModel._xxx_xx____x__x_xxx__x__(
                _attachmentSource, _controller._xx_xx_x_xx____xx_xx_x_.__x__xx_xxxxxx_xx___x(
                    (_____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x__x__x__x____x__xx__)2, new[] { path2 }),
                (WelreLio._xx_x_____x___x.___xx_x___xxxx__x_x_x_xx)2, false, new[] { path2 });
            _____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______
                attachment = _controller._xxx____xxx_xxxx_x_xx_(attachmentId);
            // Opens the file only when the controller returned an attachment and the check above
            // was false; the open call runs from the selection callback through TimeoutInvoke with
            // 5.
            if (attachment != null && !isHandled)
            {
                _controller._xx_xx_x_xx____xx_xx_x_.Selection.__x_x___x_x_xx_______(
                    _attachmentSource.Id,
                    (WelreLio._xx_x_____x___x.__x_xxx___x____x__xx_xxx.___x_x_x_xx_x__xx_xx_x__.__xx___x__x_xxxx__x_x)null, delegate
                    {
                        _xx_x_x______x____xx__.TimeoutInvoke(5, delegate
                        {
                            _xx_x_x______x____xx__.OpenPath(
                                _dataModel._xx_x_xx___xx____xxxxx.____x_xxxxx_____xx_x_xx_._xx_x_xxxx_xx____x______(attachment));
                            return false;
                        });
                    }
                );
            }
        }

        /// <summary>
        /// Recreates the folder tree, then copies every file and overwrites existing ones. Paths
        /// are mapped by string replacement, so with source "/t/Plan" and target "/g/Plan" the
        /// entry "/t/Plan/sub" becomes "/g/Plan/sub".
        /// </summary>
        private void CopyDirectory(string sourceDirectory, string targetDirectory)
        {
            string[] directories =
                Directory.GetDirectories(sourceDirectory, Unscramble("\u0017", "o\u009DUÚ[Ð"), SearchOption.AllDirectories);
            foreach (var text in directories)
            {
                Directory.CreateDirectory(text.Replace(sourceDirectory, targetDirectory));
            }

            if (Directory.Exists(sourceDirectory))
            {
                Directory.CreateDirectory(targetDirectory);
            }

            string[] files = Directory.GetFiles(sourceDirectory, Unscramble("kfe",
                "ºPÇEë?\u0096ÜÕz\u008eÚÌꟹ) &(/ ù"), SearchOption.AllDirectories);
            foreach (var text2 in files)
            {
                File.Copy(text2, text2.Replace(sourceDirectory, targetDirectory), true);
            }
        }

        /// <summary>
        /// True for a null name, as on the all-null row, or for either of two localized texts.
        /// </summary>
        private static bool IsPlaceholder(string name)
        {
            return name == _____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(
                       Unscramble("H}tMF@Q\u0012\u0002>%9<\u000E\0\u0011\u0015ö§ÄòóÕÀÒÎ¤\u009B¶¥©\u0081\u0086",
                           "ÑÇ&wt{r`ssprvnbcc88666877788899"), 0, false)
                   || name == _____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(
                       Unscramble("\u009C\u0089\u0080\u0099\u009Amn?YkRLWS/,>#p1\t\u001E\níéûóÈ×ÎÀ", ""), 0, false)
                   || name == null;
        }

        /// <summary>
        /// Marks the event handled, then returns early when the check on args is true.
        /// </summary>
        private void OnListButton(object sender, ButtonEventArgs args)
        {
            args.Handled = true;
            if (_xxx_x_xx__x_x___xxx__._x__xxxxxx__xxxxxxx_x(args))
            {
                return;
            }

            var rowAtPosition = _templateList.GetRowAtPosition(args.Position);
            // -1 means no row lies under the pointer.
            if (rowAtPosition == -1)
            {
                return;
            }

            var text =
                Store.GetValue(rowAtPosition, NameField);
            var text2 =
                Store.GetValue(rowAtPosition, ExtensionField);
            // Finds the template by display name; with duplicate names the first match wins, and a
            // name missing from _templates makes First throw.
            var sourcePath = _templates.First(template => template.___xxxx_xxxxxxxxx__x_x == text)._x_x__xx_x__x__x_x____x;
            if (IsPlaceholder(text))
            {
                return;
            }

            // The row is selected while the callback and attachment creation run, then cleared so
            // the next click starts fresh.
            _templateList.SelectRow(rowAtPosition);
            _onTemplateChosen?.Invoke();
            CreateAttachment(sourcePath, text2);
            _templateList.UnselectAll();
        }
    }
}
