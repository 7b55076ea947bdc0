/*
 * Lists the entries of an attachment helper directory, plus items registered through the key-value
 * store, in one static list store, and attaches the row the user clicks to the current attachment
 * source. The static members (items, the list store, the directory signature and the flags) are
 * shared by every popup; InitImagesWithTitles refreshes them under a lock and should run before
 * InitPickImage binds a list view to the store. InitPickImage builds the child widgets, then shows
 * either a header box with a label and button or the list view, and UpdateLayout places whichever
 * one is current. A click copies the chosen file or directory into a fresh temporary folder and
 * passes that copy to the host as a file attachment.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using WelreLio.Data;
using WelreLio.Data.Objects;
using WelreLio.Functions.Attachment.Pickers;
using WelreLio.Functions.KeyValue;
using WelreLio.Logging;
using WelreLio.Utils.NugetExtensions;
using WelreLio2.Utils;
using Xwt;
using Xwt.Drawing;
using Widget = Xwt.Widget;
using static DesktopApp;

namespace WelreLio.Functions.Attachment
{
    public class ImagePickerPopup : Canvas
    {
        /// <summary>
        /// Set once InitPickImage has built the child widgets; together with the width check it
        /// decides whether they are built again.
        /// </summary>
        private bool isAdded = false;
        private CurrentlyAttachmentPicker currentlyAttachmentPicker;
        private BrainColorTextCanvas brainColorTextCanvas;
        private MultiSelectionList MultiSelectionList;
        private IAttachmentSource IAttachmentSource;
        private static readonly ILogger logger = LoggingHelper.GetLogger2(Decode("", "pÃ5F¶\u0014\u0080(mx"));
        public const int PopupWidth = 450;
        /// <summary>
        /// Width threshold: when the list view's multi-selection container is this narrow or
        /// narrower, InitPickImage builds its widgets again.
        /// </summary>
        private const double MaxImageHorizontalCenter = 60;
        private RelationsAttachmentsListView RelationsAttachmentsListView;
        private const int IconSize = 16;
        /// <summary>
        /// Static and recreated on every build, so it always refers to the list view that was built
        /// most recently; the click handler reads rows through it.
        /// </summary>
        private static ListView _cachedListView;
        private static Image _cachedImageList;
        private HBox box;
        private Action onAddImage;
        private EventHandler imageSelected;

        /// <summary>
        /// Returns the content of the section at index 1 when at least two sections exist and that
        /// content is a CurrentlyAttachmentPicker; otherwise returns null.
        /// </summary>
        public CurrentlyAttachmentPicker? RelationColorValuePickerPopup => RelationsAttachmentsListView?.GetSections().Count >= 2 ? (RelationsAttachmentsListView.GetSections()[1].Content is CurrentlyAttachmentPicker t ? t : null) : null;

        public ImagePickerPopup(BrainColorTextCanvas brainColorTextCanvas, MultiSelectionList multiSelectionList, Action action)
        {
            this.brainColorTextCanvas = brainColorTextCanvas;
            MultiSelectionList = multiSelectionList;
            onAddImage = action;
            Margin = 20d;
        }

        private static bool isInit = false;

        /// <summary>
        /// Runs once per process, guarded by isInit in InitImagesWithTitles, so the helper
        /// directory exists before it is enumerated.
        /// </summary>
        private static void Init()
        {
            isInit = true;
            Directory.CreateDirectory(AttachmentsWorker.GetAttachmentHelperDirectory());
        }

        /// <summary>
        /// Builds the menu model: one item per directory entry whose name lacks the decoded prefix,
        /// followed by entries from IFileTypeAccessor. When the directory has any entries, a header
        /// item goes at index 0 and an all-null item is appended after the file items. A second
        /// localized item is always added before the accessor values.
        /// </summary>
        private static List<CustomMenuItem>? _GetItems()
        {
            var imageProperty = NormalKeyValue.Get<IFileTypeAccessor>();
            var result = new List<CustomMenuItem>();
            var files = new List<string>(Directory.GetFileSystemEntries(AttachmentsWorker.GetAttachmentHelperDirectory()));
            result = new List<CustomMenuItem>();

            foreach (var item in files)
            {
                if (!Path.GetFileName(item).StartsWith(Decode("à", "Çâ¢¨èç¦"), StringComparison.InvariantCulture))
                {
                    var extension = Path.GetExtension(item);
                    var name = Path.GetFileName(item);
                    Image? image = null;
                    // Icons are loaded here only when CanHandleImage is true; _InitImages handles
                    // the other case on the first fill.
                    if (BrainHttpClient.CanHandleImage)
                    {
                        image = ImageLoader.LoadFromFile(item, null);
                    }
                    result.Add(new CustomMenuItem(extension, name, image, item));
                }
            }

            if (files.Any())
            {
                result.Insert(0, new CustomMenuItem(null, Localizer.GetText(Decode("ÿàßéãù¶^\\Ý»\u0017Ø¦ð\\»Ó·ßáÚÇ»Ö\u0001\u0097\u0096\u009a\u0091\u0099Çß®®¶¥¼½¦±\u000eþË÷¶Ö\u0080ùÚð»\u0083ëÙ´½¡¼ò³\u0096÷Ò\u0094É¤¾¿®¿»Ìð¬Ñ¿ÎèØÆÄ®ß²Ñçû¿Óóð³", "¡È\u0082DÇ@µäÏ\u0005"), 0, false), null, null));
                // This item has a null Name, so IsIgnored treats it as a non-clickable row and it
                // gets the null-name icon.
                result.Add(new CustomMenuItem(null, null, null, null));
            }
            result.Add(new CustomMenuItem(null, Localizer.GetText(Decode("³\u0098\u0093klz\u007F\u000ChDC_&$>?\u000F\u001CA\"\u0018éûþøÔÂýÌÏ·¯¼", "0U\u0010[\u0001HJ"), 0, false), null, null));

            foreach (var item in imageProperty.GetValues())
            {
                result.Add(item);
            }

            return result;
        }

        protected override void OnBoundsChanged()
        {
            UpdateLayout();
        }



        public void InitPickImage(IAttachmentSource iAttachmentSource, bool isOpenSelectedItem)
        {
            // On the first call isAdded is false, so the check short-circuits and the list view,
            // which is still null, is never dereferenced.
            if (!isAdded || RelationsAttachmentsListView.MultiSelectionContainer.Bounds.Width <= MaxImageHorizontalCenter)
            {
                isAdded = true;

                StandardChildLayout.ApplyStyle(this);

                box = new HBox();
                AddChild(box);
                RelationsAttachmentsListView = new RelationsAttachmentsListView();
                RelationsAttachmentsListView.CanExpandHeight = true;
                RelationsAttachmentsListView.WidthRequest = PopupWidth;
                RelationsAttachmentsListView.ExpandVertical = true;
                AddChild(RelationsAttachmentsListView);
                ListSection? currentlyAttachmentBox = null;
                ListSection listView;
                // A currently-attached section is added first, and only when settings exist and
                // hold a selected id other than None.
                if (RetrieveCustomTextSingleton.Settings != null)
                {
                    var selectedItemId = RetrieveCustomTextSingleton.Settings.SelectedChildImageId;
                    if (selectedItemId != null && selectedItemId != BuiltinIds.ChildImages.None)
                    {
                        var selectedItemId2 = selectedItemId.Value;
                        currentlyAttachmentPicker = new CurrentlyAttachmentPicker(-1, true, true, selectedItemId2);
                        currentlyAttachmentBox = RelationsAttachmentsListView.AddSection(Localizer.GetText(Decode("¨V¶\u0094\n", "H\u001BÓ\u001F"), 0, false), currentlyAttachmentPicker);
                    }
                }
                _cachedListView = new ListView();

                listView = RelationsAttachmentsListView.AddSection(Localizer.GetText(Decode("\r:2\u0017\u000F\u001F\u000C)ïèãµãÍÔ\u0099ý·©²®\u0084®\u0086\u009A\u0098C~|wuMBFQ%?7", "z\u000CF\u0081z.8fÔg"), 0, false), _cachedListView);
                _cachedListView.HeadersVisible = false;
                // The rows come from the shared static store that _InitImages fills, so this view
                // shows whatever the last refresh produced.
                _cachedListView.DataSource = _cachedListStore;
                // Only the image and name fields get columns; the display-name field stays hidden
                // but is read when a row is clicked.
                _cachedListView.Columns.Add("", imageFieldType, stringFieldType);
                _cachedListView.ButtonPressed += OnMouseHandler;
                _cachedListView.ButtonReleased += OnMouseHandler;
                // Opens on the currently-attached section only when the caller asks for it and
                // that section was created; otherwise the list section is used.
                RelationsAttachmentsListView.MultiSelectionContainer = isOpenSelectedItem && currentlyAttachmentBox is not null ? currentlyAttachmentBox : listView;
            }
            this.IAttachmentSource = iAttachmentSource;
            if (!IsAddAlreadyExecuted)
            {
                StandardChildLayout.ApplyStyle(box);

                string childAttachmentsSize;
                // The label text depends on whether the host reports any filtered values for this
                // source's id and key specification.
                if (((BrainFuncHost)brainColorTextCanvas).GetFilteredValues(iAttachmentSource.Id, iAttachmentSource.KeyTextSpecification, false).Item.Count() > 0)
                {
                    childAttachmentsSize = Localizer.GetText(Decode("ï¼éöô", "¸\u008DCJe"), 0, false);
                }
                else
                {
                    childAttachmentsSize = Localizer.GetText(Decode("", ""), 0, false);
                }
                var keyText = new EditKeyLabel(childAttachmentsSize){MarginBottom =2d};
                box.PackStart(keyText);
                var openFileInExplorer = new ImageButton(ImageLoader.LoadFromResource(Decode("óÆÐþ±«¸¶ñ¢\u0088\u0087\u0090wea6VKLS^1g\0%1K\u001C\u001D\u001D", "Ä¯®¾ÕÎöí")), ButtonStyle.Flat)
                {
                    ExpandVertical = false
                };
                openFileInExplorer.Clicked += (_, _) =>
                {
                    OpenUsualAddAttachmentDialogPassively(null, false);
                };
                box.PackStart(openFileInExplorer);
                // While the header box is in use, the list view is hidden; the else branch shows
                // it again.
                RelationsAttachmentsListView.Visible = false;
            }
            else
            {
                RelationsAttachmentsListView.Visible = true;
            }
            UpdateLayout();
        }

        /// <summary>
        /// Lays out whichever child the same flag in InitPickImage made visible, so the list view
        /// and the header box never compete for Bounds.
        /// </summary>
        private void UpdateLayout()
        {
            if (IsAddAlreadyExecuted)
            {
                StandardChildLayout.DefaultPositionTake(this, RelationsAttachmentsListView, Bounds);
            }
            else
            {
                StandardChildLayout.DefaultPositionTake(this, box, Bounds);
            }
        }

        /// <summary>
        /// item is the source path of the chosen menu entry (it may be null) and filePath is its
        /// display name, which is appended to the attachment path to form the name of the copy.
        /// </summary>
        private void PickImageFromCarousel(string item, string filePath)
        {
            var attachmentPath =
                DesktopHelper.CombinePath(IAttachmentSource.AttachmentPath,
                Localizer.GetText(Decode("UrJ_WW4\u0011'0+M+\u0015\u001CQÂèòú×ÅÄùÛ²\u008D§®\u0080\u008B\u0087\u009B\u0098kxUsMMaWP!", "H\u001Bî\u001F\u0091ãé"), 0, false)) +
                filePath;
            // Each pick gets its own GUID-named folder, so picking the same entry twice does not
            // overwrite the earlier copy.
            var directoryForGuid = Path.Combine(TemporaryFiles.GetTemporaryClientAttachDataDirectory(),  Guid.NewGuid().ToString());
            Directory.CreateDirectory(directoryForGuid);
            var result = Path.Combine(directoryForGuid, attachmentPath);
            if (item is not null)
            {
                if (File.Exists(item))
                {
                    File.Copy(item, result, true);
                }
                else if (Directory.Exists(item))
                {
                    // Directories are copied recursively, so a folder entry produces a folder
                    // attachment.
                    CopyDirWithFilesDirectories(item, result);
                }
                else
                {
                    // When the source path no longer exists, the method logs and returns before
                    // anything is attached; the GUID folder has already been created and is left
                    // in place.
                    logger.Error(LogFormat.Format(Decode("\u0014\u0085FR¨È÷\u0085\u0098±ÄÄVÀì®ë¾ø¾³§Å½íáãíäîìÃÈÓìo", "\u00AD\u000FÚ\u000Cï´") + item + Decode("m", ""), Array.Empty<object>()), 295);
                    return;
                }
            }
            else
            {
                // With no source path, an empty file is created instead; Dispose closes the
                // returned stream so the file is not held open during the later steps.
                File.Create(result).Dispose();
            }
            // This is evaluated on the copy before the host builds the attachment, and it decides
            // whether the text-line push below runs.
            var alreadyHandled = DragWorker.GetDeserializedRelativePaths(result);
            var attachment = ((BrainFuncHost)brainColorTextCanvas).GetAttachment(IAttachmentSource, BrainFuncHost.GetResult(ParamData.Files, new string[] { result }), ParamTypeEnum.Files, false, new string[] { result });
            TextAttachment? welreLioTextAttachment = MultiSelectionList.TryGetTextWithTabsAttachment(attachment);
            // Only text attachments that were not already handled are pushed to the project; after
            // the push completes, the attachment is opened on a 5-unit timeout.
            if (welreLioTextAttachment is not null && !alreadyHandled)
            {
                ((BrainFuncHost)MultiSelectionList.Host).HttpClient.PushProjectAttachmentTextLines(IAttachmentSource.Id, null, delegate
                {
                    DesktopHelper.TimeoutInvoke(5, delegate
                    {
                        DesktopHelper.OpenAttachment(((BrainFuncHost)brainColorTextCanvas).Context.HttpClient.GetDataAttachmentLines(welreLioTextAttachment));
                        return false;
                    });
                });
            }
            return;
        }

        /// <summary>
        /// Creates every subdirectory before copying any file, so each copy has an existing target
        /// folder; destination paths are formed by replacing source with destination in each path
        /// string. Existing files are overwritten.
        /// </summary>
        private void CopyDirWithFilesDirectories(string source, string destination)
        {
            foreach (string subdir in Directory.GetDirectories(source, Decode("°", "Þ«æ)\u000BÐ\u009E{á\u001A"), SearchOption.AllDirectories))
                Directory.CreateDirectory(subdir.Replace(source, destination));
            if (Directory.Exists(source))
            {
                Directory.CreateDirectory(destination);
            }
            foreach (var newpath in Directory.GetFiles(source, Decode("!<3", ""), SearchOption.AllDirectories))
                System.IO.File.Copy(newpath, newpath.Replace(source, destination), true);
            return;
        }

        /// <summary>
        /// Null names and the two localized names are placeholder rows: they get fixed icons and
        /// ignore clicks.
        /// </summary>
        private static bool IsIgnored(string name)
        {
            return name == Localizer.GetText(Decode("}þèä¹ÎÑ=", "{úµâM\u008A[\r"), 0, false) || name == Localizer.GetText(Decode("8âÅ£nÂO\u008b\\\a", "!â\u0085'ÏÔ-¬p\u0013"), 0, false) || name is null;
        }

        /// <summary>
        /// Handles both the press and the release event, and marks each one as handled so the list
        /// view does not process it further.
        /// </summary>
        private void OnMouseHandler(object sender, ButtonEventArgs buttonEventArgs)
        {
            buttonEventArgs.Handled = true;
            if (MouseHelper.IsNotPrimaryClick(buttonEventArgs))
            {
                return;
            }
            var selectedItem = _cachedListView.GetRowAtPosition(buttonEventArgs.Position);
            // GetRowAtPosition returns -1 when the pointer is over no row.
            if (selectedItem == -1)
            {
                return;
            }
            var name = _cachedListStore.GetValue<string>(selectedItem, stringFieldType);
            var valueRenderedText = _cachedListStore.GetValue<string>(selectedItem, stringFieldType2);
            // The lookup runs before the ignore check, so items must hold an entry with this name;
            // First throws if none matches.
            var filePath = items.First((menuItem => menuItem.Name == name)).FilePath;
            if (IsIgnored(name))
            {
                return;
            }
            // The row is highlighted only while onAddImage and the copy run, then cleared.
            _cachedListView.SelectRow(selectedItem);
            onAddImage?.Invoke();
            PickImageFromCarousel(filePath, valueRenderedText);
            _cachedListView.UnselectAll();
        }

        /// <summary>
        /// Symmetric XOR transform. The seed is the sum of the first four characters of v2
        /// truncated to a char, so v2 must have at least four characters. Character i is XORed with
        /// (seed + 7i) % 255; for example, with a seed of 100, characters 0 and 1 use masks 100 and
        /// 107. Applying the transform twice with the same key returns the input.
        /// </summary>
        private static string Decode(string v1, string v2)
        {
            char[] result = v1.ToCharArray();
            var colorSeed = (char)(v2[0] + v2[1] + v2[2] + v2[3]);
            for (var i = 0; i < result.Length; i++)
            {
                result[i] = (char)(result[i] ^ (((colorSeed + (i * 7))%255))) ;
            }
            return new string(result);
        }

        /// <summary>
        /// Builds a signature by joining every entry path in the helper directory with a separator.
        /// It returns true and stores the signature when it differs from the cached one; on the
        /// first call the cache is null, so it always returns true.
        /// </summary>
        private static bool TryUpdateListString()
        {
            var stringBuilder = new StringBuilder();
            foreach (var item in Directory.GetFileSystemEntries(AttachmentsWorker.GetAttachmentHelperDirectory()))
            {
                stringBuilder.Append(item + Decode("f", ""));
            }

            var stringItem = stringBuilder.ToString();
            if (stringItem != _cachedListString)
            {
                _cachedListString = stringItem;
                return true;
            }

            return false;
        }

        /// <summary>
        /// The lock serializes refreshes of the shared static state across popups and threads.
        /// </summary>
        public static void InitImagesWithTitles()
        {
            lock (locker)
            {
                if (!isInit)
                {
                    Init();
                }
                // Starts as true when the store has never been filled, so the first call on the UI
                // thread fills it even if nothing changed.
                bool isOldItemReloaded = !isAddImageEntryButton;
                if (TryUpdateListString() || items is null)
                {
                    items = _GetItems().ToList();
                    isOldItemReloaded = true;
                }

                // The store is rebuilt only on the UI thread. Off that thread,
                // isAddImageEntryButton stays false, so a later UI-thread call still rebuilds.
                if (isOldItemReloaded && Xwt.Application.InvokeRequired == false)
                {
                    _InitImages();
                }
            }
        }

        /// <summary>
        /// Clears and refills the shared store from items, one row per item, and loads the fallback
        /// icon only once.
        /// </summary>
        private static void _InitImages()
        {
            _cachedImageList ??= ImageLoader.LoadFromResource(Decode("\"\u0015áÉàøÉÉ\u0080ñÙ°¡¥·¯È¤\u0099\u009Adob6^BIuO6(3?3\0\u0002\u0007TÇáãó³ÔÅÕ", "\u0084Fô¶ !\u001EÈD&E_"));
            _cachedListStore.Clear();
            foreach (var item in items)
            {
                var rowIndex = _cachedListStore.AddRow();
                try
                {
                    // Icons are loaded from the item's file only on the first fill and only when
                    // CanHandleImage is false, which complements the loading in _GetItems.
                    if (isAddImageEntryButton is false && !BrainHttpClient.CanHandleImage)
                    {
                        item.ImageHandle = ImageLoader.LoadFromFile(item.FilePath, null);
                    }
                    if (IsIgnored(item.Name))
                    {
                        _cachedListStore.SetValue(rowIndex, imageFieldType, item.Name is null ? ImageLoader.LoadFromResource(Decode("Y|~`[Q^Pk\u00086)\n\u001C\0\u0006SÍæóþÅÔ\u0080÷É·¾¾¶¬È\u0083\u009B\u0092nkv}1VCS", "«OV»\u0084*Ä\u008ESÉ ")) : ImageLoader.LoadFromResource(Decode("f¤¼ë¯¹½¤·ÅëÑóóáÈÏÍ\u008a×ä×åÜÞèÔ1\u0002%1\u0001å../", "å&}å¢\u0017§J\u0016")));
                    }
                    else if (item.ImageHandle is not null)
                    {
                        _cachedListStore.SetValue(rowIndex, imageFieldType, item.ImageHandle.WithBoxSize(IconSize));
                    }
                    else
                    {
                        _cachedListStore.SetValue(rowIndex, imageFieldType, _cachedImageList.WithBoxSize(IconSize));
                    }
                }
                catch (Exception e)
                {
                    logger.Error(LogFormat.Format(Decode("ðÜ\u00AD§·½À\u0093\u0081Õ\u0090kjv9IDA[\u001C%%#x+\u0003\0\u0004\u0017ãýõ·", "") + item.FilePath + Decode("rt@", "K3K\u0088\r\u0080íª1çü") + e.Message, Array.Empty<object>()), 149);
                }
                _cachedListStore.SetValue(rowIndex, stringFieldType, item.Name);
                _cachedListStore.SetValue(rowIndex, stringFieldType2, item.DisplayName);
            }
            // Marks the store as filled, which turns off first-fill icon loading and the forced
            // rebuild in InitImagesWithTitles.
            isAddImageEntryButton = true;
        }

        private static bool isAddImageEntryButton = false;
        private static List<CustomMenuItem> items = null;
        private static DataField<Image> imageFieldType = new DataField<Image>();
        private static DataField<string> stringFieldType = new DataField<string>();
        private static DataField<string> stringFieldType2 = new DataField<string>();
        /// <summary>
        /// The field order is image, name, display name; the list view columns and the click
        /// handler depend on these same field objects.
        /// </summary>
        private static ListStore _cachedListStore = new ListStore(imageFieldType, stringFieldType, stringFieldType2);
        private static string _cachedListString = null;
        /// <summary>
        /// Guards InitImagesWithTitles; _InitImages and the item list are only changed while it is
        /// held.
        /// </summary>
        private static object locker = new object();
    }
}
