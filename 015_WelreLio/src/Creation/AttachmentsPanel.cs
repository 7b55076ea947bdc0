/*
 * Shows a list of entries read from a local cache directory, plus open-with items, and turns a
 * click on an entry into a new attachment by copying that file or directory, or creating an empty
 * file, into a fresh attachment folder. The list's store, the cached entries and the last
 * directory listing are static, so every panel shares them; UpdateCache refreshes them under a
 * lock and fills the store only on the UI thread. ShowResults builds the tab view when first
 * called, then either shows the tabs or a message with an account button, depending on whether
 * attachment creation is enabled. List clicks go through OnCanvasMouseUp, which maps the row back
 * to a cached entry and calls CopyFile.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using WelreLio.Common;
using WelreLio.Common.Attachments;
using WelreLio.Creation.Search;
using WelreLio.Logging;
using WelreLio.Model;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Creation;

/// <summary>
/// Canvas whose single visible child is either the tab view or the fallback container;
/// OnBoundsChanged keeps that child sized to the panel.
/// </summary>
public class AttachmentsPanel : Canvas
{
    /// <summary>
    /// Set on the first ShowResults call; after that _tabView is non-null and can be dereferenced.
    /// </summary>
    bool _isInitialized = false;

    private HBox? _containerView = null;
    private SearchResultsView? _resultsView = null;

    public SearchResultsView? Results
    {
        // Gives the second tab's content only when it is a SearchResultsView. When the results tab
        // was never added, the list tab is the only tab, so this returns null, as it does before
        // ShowResults.
        get
        {
            if (_tabView is null)
            {
                return null;
            }

            if (_tabView.GetTabs().Count >= 2)
            {
                Widget content = _tabView.GetTabs()[1].Content;
                if (content is SearchResultsView resultsView)
                {
                    return resultsView;
                }
            }

            return null;
        }
    }

    private readonly IBrain brain;
    private readonly AttachmentHost attachmentHost;
    private IAttachmentSource? attachmentSource;
    /// <summary>
    /// The tab view requests 450 wide; a current tab at or below WIDTH_WITHOUT_RESULTS (60) wide
    /// makes ShowResults rebuild everything.
    /// </summary>
    public const int WIDTH_WITH_RESULTS = 450;
    const double WIDTH_WITHOUT_RESULTS = 60;

    private TabView? _tabView = null;
    const int IMAGE_SIZE = 16;
    /// <summary>
    /// Static, so the list view from the most recent rebuild is the one OnCanvasMouseUp reads rows
    /// from, whichever panel was clicked.
    /// </summary>
    private static ListView? s_listView;
    private static Image? defaultIcon;

    private readonly Action onNavigate;

    public AttachmentsPanel(IBrain brain, AttachmentHost attachmentHost, Action onNavigate)
    {
        this.brain = brain;
        this.attachmentHost = attachmentHost;
        this.onNavigate = onNavigate;
        
        Margin = 20;
    }

    /// <summary>
    /// XORs each character with (seed + i * 7) % 255, where seed is the sum of the key's first four
    /// characters; % binds tighter than ^, so the mask is always below 255 and the same call with
    /// the same key reverses itself.
    /// </summary>
    private static string Unscramble(string text, string key)
    {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        }
        return new string(chars);
    }

    #region Root dir cache handling

    private static readonly ILogger _logger = LogCreator.GetLogger(Unscramble(".éíÍäüÍÅ\u009Cý¥´¥¡³\u0093Ä°\u009CdFza}@B\\]Q2\u001A=?\u0005\u000C\u0004", "9\u00AD¤î"));
    /// <summary>
    /// prepared makes the cache directory get created once per process; cached turns true after the
    /// store is first filled.
    /// </summary>
    private static bool prepared = false;
    private static bool cached = false;
    private static List<RootDirInfo>? cachedRootDirInfos = null;
    private static DataField<Image> colImage = new DataField<Image>();
    private static DataField<string?> colName = new DataField<string?>();
    private static DataField<string?> colId = new DataField<string?>();
    /// <summary>
    /// One shared three-column store (icon, name, id), bound as DataSource to every list view this
    /// class creates.
    /// </summary>
    private static ListStore dataSource = new ListStore(colImage, colName, colId);
    /// <summary>
    /// The joined directory listing from the previous check, used to tell whether the cache
    /// directory changed.
    /// </summary>
    private static string? rootDirsCache = null;
    private static readonly object locker = new object();

    /// <summary>
    /// The directory check runs before the null test in the condition, so the snapshot is always
    /// updated. If the call happens off the UI thread, the store is not filled, but cached stays
    /// false, so the next call on the UI thread still refreshes it even with an unchanged
    /// directory.
    /// </summary>
    public static void UpdateCache()
    {
        lock (locker)
        {
            if (!prepared)
            {
                PrepareCacheDirectory();
            }

            bool invocarUiActualizar = !cached;

            if (RootDirsAccediendoalDisco() || cachedRootDirInfos == null)
            {
                cachedRootDirInfos = GetRootDirInfos().ToList();
                invocarUiActualizar = true;
            }

            if (invocarUiActualizar && !Application.InvokeRequired)
            {
                UpdateCacheToUiLocksafe();
            }
        }
    }

    private static void PrepareCacheDirectory()
    {
        prepared = true;
        Directory.CreateDirectory(Creator.notesLocalStorage.GetExperimentalRewrittenRootDirCachePath());
    }

    /// <summary>
    /// Every cache entry whose file name lacks one prefix becomes an item; icons come from the
    /// directory here only on Windows. A header item goes first and a blank item after them only
    /// when the raw listing is non-empty (skipped entries count too). One more localized item and
    /// the open-with items always follow.
    /// </summary>
    private static List<RootDirInfo> GetRootDirInfos()
    {
        IFileTypeAccessor fileTypeAccessor = Creator.services.Get<IFileTypeAccessor>();

        List<RootDirInfo> newList = new List<RootDirInfo>();
        List<string> cacheEntries = new List<string>(Directory.GetFileSystemEntries(Creator.notesLocalStorage.GetExperimentalRewrittenRootDirCachePath()));

        newList = new List<RootDirInfo>();

        foreach (string cacheEntry in cacheEntries)
        {
            if (!Path.GetFileName(cacheEntry).StartsWith(Unscramble("q", "1H5°\u0002y@C"), StringComparison.InvariantCulture))
            {
                string ret = Path.GetExtension(cacheEntry);
                string name = Path.GetFileName(cacheEntry);
                Image? cachedIcon = null;
                if (OsInfo.IsWindows)
                {
                    cachedIcon = Creator.native.GetIconForDir(cacheEntry, null);
                }

                newList.Add(new(ret, name, cachedIcon, cacheEntry));
            }
        }

        if (cacheEntries.Any())
        {
            newList.Insert(0, new(null, Localization.GetText(Unscramble("0\u0015ìåîøù\u008AêÆÍ¡¤¦¸¹\u008D\u009Eß¬ej~y}WOdKZ4", "`'À+ysR\u0085»Ú&"), 0, false), null, null));
            newList.Add(new(null, null, null, null));
        }

        newList.Add(new(null, Localization.GetText(Unscramble("", "ÐõL\u0007\\.î"), 0, false), null, null));

        foreach (var item in fileTypeAccessor.GetOpenWithMenuItems())
        {
            newList.Add(item);
        }

        return newList;
    }

    /// <summary>
    /// Expects cachedRootDirInfos to be set and to be called on the UI thread inside the lock. It
    /// rebuilds the store row by row, so rows line up with cachedRootDirInfos in order.
    /// </summary>
    private static void UpdateCacheToUiLocksafe()
    {
        if (defaultIcon is null)
        {
            defaultIcon = Creator.native.LoadImage(Unscramble("\u0018;?#\u001A\u000E\u001F\u0013ªÏ÷êËÓÁÅ\u0092\u008A§°¿º\u0095Ãµ\u009FgKel~EEY^,=~\u00117\t\t]\nïï", "<\u008CV-ê\u0015Ir"));
        }

        dataSource.Clear();

        foreach (RootDirInfo info in cachedRootDirInfos!)
        {
            int row = dataSource.AddRow();

            try
            {
                // On non-Windows systems, icons are loaded here only during the first fill; later
                // fills reuse what was stored on the entries.
                if (!cached && !OsInfo.IsWindows)
                {
                    info.Icon = Creator.native.GetIconForDir(info.FullPath, null);
                }

                // Special rows, including those with a null name, get one of two fixed images
                // chosen by whether the name is null; other rows use their own icon or the
                // default, boxed to 16.
                if (IsANewFile(info.Name))
                {
                    dataSource.SetValue(row, colImage, info.Name == null
                        ? Creator.native.LoadImage(Unscramble("j-)\u0011(\0\u0001\u0001X9áøùíÏ×\u0080üÑ¢\u00AD´«ñ¤\u0098\u0080\u008Fldb6qIDYZ%,~'0\u0002", ""))
                        : Creator.native.LoadImage(Unscramble("u@JtO%\"<w$\u0002\u001D\u001E\u0008ìú¿ÑòÇÊÑÈì\u009D¹º»\u0089\u0085\u009D\u009F,Mqn0UBT", "\u0086gáQ¹2[$")));
                }
                else if (info.Icon is not null)
                {
                    dataSource.SetValue(row, colImage, info.Icon.WithBoxSize(16));
                }
                else
                {
                    dataSource.SetValue(row, colImage, defaultIcon.WithBoxSize(16));
                }
            } catch (Exception ex) 
            {
                // A failure while choosing an icon is logged and the row keeps no image, but it
                // still gets its name and id below.
                _logger.Error(LogText.Format(Unscramble("", "") + info.FullPath + Unscramble("Ó×\"", "¥Æ\u000EyÃBÚÚY\u008F") + ex.Message), 150);
            }

            dataSource.SetValue(row, colName, info.Name);
            dataSource.SetValue(row, colId, info.Id);
        }

        cached = true;
    }

    /// <summary>
    /// The first call always returns true, because even an empty listing gives "" and that differs
    /// from the initial null.
    /// </summary>
    private static bool RootDirsAccediendoalDisco()
    {
        StringBuilder sb = new StringBuilder();

        foreach (string dir in Directory.GetFileSystemEntries(Creator.notesLocalStorage.GetExperimentalRewrittenRootDirCachePath()))
        {
            sb.Append(dir + Unscramble("\u009B", "kÄ10"));
        }

        var str = sb.ToString();

        if (str != rootDirsCache)
        {
            rootDirsCache = str;
            return true;
        }

        return false;
    }

    #endregion


    protected override void OnBoundsChanged()
    {
        UpdateContentViewLayout();
    }

    /// <summary>
    /// Rebuilding clears all children, then adds the container and the tab view as children. The
    /// results tab is added only when a root directory exists with an id other than EmptyId; the
    /// list tab is always added.
    /// </summary>
    public void ShowResults(IAttachmentSource source, bool show)
    {
        Rectangle bounds = new Rectangle();

        if (_isInitialized)
        {
            bounds = _tabView!.CurrentTab.Bounds;
        }

        if (!_isInitialized || bounds.Width <= WIDTH_WITHOUT_RESULTS)
        {
            _isInitialized = true;
            WidgetLayout.ClearChildren(this);

            _containerView = new HBox();
            AddChild(_containerView);

            _tabView = new TabView();
            _tabView.ShowTabs = true;
            _tabView.WidthRequest = WIDTH_WITH_RESULTS;
            _tabView.ExpandVertical = true;

            AddChild(_tabView);

            TabItem? resultsTab = null;
            TabItem listTab;

            if (RootDir.Instance != null)
            {
                Guid? rootId = RootDir.Instance.Id;
                Guid emptyId = KnownIds.Current.EmptyId;
                if (rootId != emptyId)
                {
                    _resultsView = new SearchResultsView(-1, true, true, RootDir.Instance.Id.Value);
                    resultsTab = _tabView.AddTab(Localization.GetText(Unscramble("ù®¦»³³\u0090½\u009B\u009Cv&Nry\nb\\[/?", "·~,XGN\u0003À"), 0, false), _resultsView);
                }
            }

            s_listView = new ListView();
            listTab = _tabView.AddTab(Localization.GetText(Unscramble("^KEF\\.3\u0018<9\u0014D0\u001C\u001B¨ÎæþÃÝÕñ×©©\u0095¨\u008E\u0085»\u0093\u0090u`rnD", ""), 0, false), s_listView);

            s_listView.HeadersVisible = false;
            s_listView.DataSource = dataSource;
            s_listView.Columns.Add("", colImage, colName);
            s_listView.ButtonPressed += OnCanvasMouseUp;
            s_listView.ButtonReleased += OnCanvasMouseUp;

            // The results tab is selected only when show is true and that tab exists; otherwise
            // the list tab is.
            _tabView.CurrentTab = show && resultsTab is not null ? resultsTab : listTab;
        }

        attachmentSource = source;

        if (!Creator.isAttachmentCreationEnabled)
        {
            // The container is cleared each time, so repeated calls while creation is disabled do
            // not stack messages and buttons.
            WidgetLayout.ClearChildren(_containerView!);

            string message;
            // The message depends on whether the source already has at least one attachment.
            if (((Brain)brain).GetAttachments(source.Id, source.OwnerType, false).Item.Count() > 0)
            {
                message = Localization.GetText(Unscramble("¿smjSyM_[V.i\u001B;0\n\u0007\u0018\u000C\u001AâÌàïÃÊØÚÛ«¸\u00A0\u0093\u008F¸\u009D\u0099", ""), 0, false);
            }
            else
            {
                message = Localization.GetText(Unscramble("", "ºø\u008F«hà"), 0, false);
            }

            Label label = new WrappingLabel(message) { MarginBottom = 2 };
            _containerView!.PackStart(label);

            ImageButton button = new ImageButton(Creator.native.LoadImage(Unscramble("×âôÚíÇÄÚ\u0095\u0086¬£¼ª\u008A\u009CÝ³ohwrm\u000B|AUo8!1", "AÚÓ\u0093\u0010p¼$")), ButtonStyle.Flat) { ExpandVertical = false };
            button.Clicked += (sender, e) =>
            {
                Creator.ShowAccountDialog(null, false);
            };
            _containerView.PackStart(button);

            _tabView!.Visible = false;
        }
        else
        {
            _tabView!.Visible = true;
        }

        UpdateContentViewLayout();
    }

    /// <summary>
    /// Only the child that matches the current mode is given the panel's bounds; the other keeps
    /// whatever bounds it had.
    /// </summary>
    private void UpdateContentViewLayout()
    {
        if (Creator.isAttachmentCreationEnabled)
        {
            WidgetLayout.SetChildBounds(this, _tabView, Bounds);
            return;
        }

        WidgetLayout.SetChildBounds(this, _containerView, Bounds);
    }

    /// <summary>
    /// The file name is the sanitized source name joined to a localized text, followed by the row
    /// id. Each call uses a new GUID folder, so repeated attachments of the same entry never
    /// overwrite each other.
    /// </summary>
    private void CopyFile(string? sourcePath, string? name)
    {
        string fileName = Util.MakeFileName(attachmentSource!.Name, Localization.GetText(Unscramble("", "B6À\u001Dp¬®ù~Ý"), 0, false)) + name;

        string uniqueAttachmentDirPath = Path.Combine(Creator.attachmentStorage.GetAttachmentDataPath(), Guid.NewGuid().ToString());

        Directory.CreateDirectory(uniqueAttachmentDirPath);

        string destinationFilePath = Path.Combine(uniqueAttachmentDirPath, fileName);

        if (sourcePath is not null)
        {
            if (File.Exists(sourcePath))
            {
                File.Copy(sourcePath, destinationFilePath, true);
            }
            else if (Directory.Exists(sourcePath))
            {
                CopyDir(sourcePath, destinationFilePath);
            }
            else
            {
                _logger.Error(LogText.Format(Unscramble(" \u001EïùüöêÀ\u008CÝÕµè©¹¨\u008A\u008FÒ\u0098u(", "EÕqç\u0096ÙQA*\u0005®\u000Ej") + sourcePath + Unscramble("Ê", "`\u0097Á2÷ê")), 296);
                return;
            }
        }
        else
        {
            // A null source path means an empty file; the stream is disposed at once so the
            // AddFiles command can open the file.
            File.Create(destinationFilePath).Dispose();
        }

        // Computed before the command runs; only non-text attachments are passed to the
        // synchronizer below.
        bool isText = Bytewise.IsAnEditableTextPathExtension(destinationFilePath);

        var file = ((Brain)brain).ExecuteCommand(attachmentSource, Brain.CreateCommand(AttachmentCommandKind.AddFiles, new[] { destinationFilePath }), CommandOrigin.User, false, new[] { destinationFilePath });

        Attachment? file_box = attachmentHost.GetAttachment(file);

        if (file_box is not null && !isText)
        {
            ((Brain)attachmentHost.Brain).synchronizer.Synchronize(attachmentSource.Id, null, () =>
            {
                Util.GuardedInvoke(5, () =>
                {
                    Util.Forget(((Brain)brain).engine.attachments.NotifyAttachment(file_box));
                    return false;
                });
            });
        }
    }

    /// <summary>
    /// Recreates the directory tree by swapping the source prefix for the destination in each path,
    /// then copies every file with overwrite. For example, with source /a and destination /b,
    /// /a/x/f.txt is copied to /b/x/f.txt.
    /// </summary>
    private void CopyDir(string sourceDirPath, string destinationTargetDirPath)
    {
        foreach (string dirPath in Directory.GetDirectories(sourceDirPath, "*", SearchOption.AllDirectories))
        {
            Directory.CreateDirectory(dirPath.Replace(sourceDirPath, destinationTargetDirPath));
        }
        if (Directory.Exists(sourceDirPath))
        {
            Directory.CreateDirectory(destinationTargetDirPath);
        }

        //Copy all the files & Replaces any files with the same name
        foreach (string newPath in Directory.GetFiles(sourceDirPath, "*.*", SearchOption.AllDirectories))
        {
            File.Copy(newPath, newPath.Replace(sourceDirPath, destinationTargetDirPath), true);
        }
    }

    /// <summary>
    /// True for a null name or either of two localized names. These rows get fixed icons and are
    /// ignored on click.
    /// </summary>
    private static bool IsANewFile(string? type)
    {
        return type == Localization.GetText(Unscramble("", "gQã}\u008Cà#\u0092"), 0, false) ||
            type == Localization.GetText(Unscramble("LypIJ\\]n\u0006:!=\0\u0002\u001C\u001D\u0011ò£ÀþÏÙÜÖÊ\u00A0\u0099\u00A0¿\u0093", "ÖC0Ä"), 0, false) ||
            type == null;
    }

    /// <summary>
    /// Wired to both press and release; the event is always marked handled, and nothing happens
    /// when MouseProximity.IsInProrimity returns true.
    /// </summary>
    private void OnCanvasMouseUp(object? sender, ButtonEventArgs args)
    {
        args.Handled = true;

        if (MouseProximity.IsInProrimity(args))
        {
            return;
        }

        int rowAtPosition = s_listView!.GetRowAtPosition(args.Position);

        // -1 means the pointer is not over a row.
        if (rowAtPosition == -1)
        {
            return;
        }

        string? idName = dataSource.GetValue(rowAtPosition, colName);
        string? id = dataSource.GetValue(rowAtPosition, colId);

        // The first cached entry with the row's name supplies the path to copy.
        var notefilename = cachedRootDirInfos!.First(notefn => notefn.Name == idName).FullPath;

        // There is no name nor directory to select with a separator.
        if (IsANewFile(idName))
        {
            return;
        }

        // The row is selected only for the duration of navigation and the copy, then cleared, so
        // the list does not keep a selection.
        s_listView.SelectRow(rowAtPosition);
        onNavigate?.Invoke();
        CopyFile(notefilename, id);
        s_listView.UnselectAll();
    }
}
