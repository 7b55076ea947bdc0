/*
 * Shows a brain's attachments as a scrollable list, optionally topped by a search bar and header
 * buttons, and keeps that list current. The constructor builds the layout once and then the list,
 * and BuildList replaces the scroll view's content on every rebuild. Search results, data-change
 * notifications and sync events all go through Reload, which rebuilds the list and carries the
 * previous selection over. Static helpers create the header and per-item buttons; item buttons
 * call back into the panel to select their attachment before running a command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ixlerio;
using Ixlerio.Views;
using WelreLio.Client;
using WelreLio.Client.Sync;
using WelreLio.Client.Views;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Desktop;
using WelreLio.Desktop.Commands;
using WelreLio.Sys.Logging;
using Xwt;

namespace WelreLio.Desktop.Attachments
{
    /// <summary>
    /// A Canvas that holds one child (_content) and stretches it to its own bounds; it passes
    /// itself to the list view as the selection-info provider.
    /// </summary>
    public class AttachmentsPanel : Canvas, AttachmentSelectionInfoProvider
    {
        public event EventHandler<Attachment>? AttachmentSelected;
        public event EventHandler? ContentChanged;
        private AttachmentSearchBar? _searchBar;
        private Widget? _content;
        private int _maxHeight;
        private bool _multiSelect;
        private AttachmentListView? _attachmentList;
        private ScrollView? _scrollView;
        private IIxlerioWrapperView? _emptyView;
        private Widget? _emptyWidget;
        private bool isDisposed;
        public Brain Brain { get; private set; }
        public bool ShowToolbar { get; private set; }
        /// <summary>
        /// Content height used for sizing when the list is empty, in place of the list's measured
        /// height.
        /// </summary>
        private int _emptyHeight = 35;
        /// <summary>
        /// A maxHeight of zero or less leaves HeightRequest unset. The data-change handler is
        /// attached before the first build, and the sync handler after it. Focusing the search bar
        /// is posted back to the UI thread from a background task so that it runs after
        /// construction has finished.
        /// </summary>
        public AttachmentsPanel(int maxHeight, bool showToolbar, bool multiSelect, Guid brainId)
        {
            _maxHeight = maxHeight;
            ShowToolbar = showToolbar;
            _multiSelect = multiSelect;
            Brain = App.Brains.GetBrain(brainId);
            DataChangeNotifier.DataChanged += OnDataChanged;
            BuildLayout();
            BuildList();
            Task.Run(() =>
            {
                Application.Invoke(() =>
                {
                    if (showToolbar &&
                        _searchBar is not null
                        )
                    {
                        _searchBar.SetFocus();
                    }
                }, true);
            });
            SyncService.OperationGroupApplied += OnOperationGroupApplied;
        }
        /// <summary>
        /// XORs each character with (seed + i * 7) % 255, where seed is the sum of the key's first
        /// four characters. For example, a key whose first four codes sum to 10 masks position 0
        /// with 10 and position 1 with 17. The key must have at least four characters.
        /// </summary>
        private static string Decode(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
        /// <summary>
        /// Null until a non-empty list has been built; after a rebuild that finds no attachments it
        /// still returns the previous list's items.
        /// </summary>
        public List<AttachmentListItem>? Items { get { return _attachmentList?.Items; } }
        /// <summary>
        /// Updates the list's selection first, so that AttachmentSelected subscribers that read the
        /// selection see this attachment.
        /// </summary>
        private void OnAttachmentClicked(object? sender, Attachment attachment)
        {
            _attachmentList.Select(attachment.Id, false);
            if (AttachmentSelected is not null)
            {
                AttachmentSelected.Invoke(this, attachment);
            }
        }
        public List<Attachment> GetSelectedAttachments() { if (_attachmentList is not null) { return _attachmentList.GetSelectedAttachments(); } return []; }
        public void SelectAttachment(Attachment attachment)
        {
            _attachmentList.Select(attachment.Id, true);
        }
        /// <summary>
        /// Lets the static item-button handlers make their attachment the current selection before
        /// a command runs against it.
        /// </summary>
        private void SelectAndNotify(Attachment attachment)
        {
            OnAttachmentClicked(null, attachment);
        }
        private void BuildLayout()
        {
            // The scroll view is created once and reused; later rebuilds only swap its Content.
            _scrollView = new CustomScrollView { HorizontalScrollPolicy = ScrollPolicy.Never, VerticalScrollPolicy = ScrollPolicy.Automatic, BorderVisible = false, CanGetFocus = false };
            _scrollView.ExpandVertical = true;
            if (ShowToolbar)
            {
                _scrollView.Margin = 1;
                var container = new VBox { BackgroundColor = Theme.PanelBackground, Spacing = 0 };
                // The fixed toolbar height of 39 is roughly the 40 that BuildList adds when it
                // computes the panel height.
                var toolbar = new HBox { Margin = 1, MarginBottom = 0, HeightRequest = 39, BackgroundColor = Theme.HeaderBackground, Spacing = 0 };
                _searchBar = new AttachmentSearchBar(Brain, ApplySearchFilter) { Margin = 9 };
                toolbar.PackStart(_searchBar, true);
                foreach (var button in CreateHeaderButtons())
                {
                    toolbar.PackStart(button, false, WidgetPlacement.Center, WidgetPlacement.End);
                }
                container.PackStart(toolbar);
                container.PackStart(_scrollView, true, true);
                container.ExpandVertical = true;
                _content = container;
            }
            else
            {
                _content = _scrollView;
            }
            AddChild(_content);
        }
        /// <summary>
        /// Duplicates are removed before the filter is applied, so the cleanup also happens during
        /// searches. Only a non-empty result creates a new list view and wires its events.
        /// </summary>
        private void BuildList(HashSet<Guid>? filterIds = null)
        {
            var listContext = new ListContext(Guid.Empty, Thought.ThoughtKind.Type, ListMode.None);
            List<Attachment> attachments = Brain.GetAttachments();
            attachments = RemoveDuplicateUrls(attachments);
            if (filterIds is not null)
            {
                attachments = [.. attachments.Where(x => filterIds.Contains(x.Model.Id))];
            }
            int contentHeight;
            if (attachments.Count > 0)
            {
                _attachmentList = new AttachmentListView(null, false, listContext, attachments, true, _multiSelect, true, this);
                _attachmentList.AttachmentClicked += OnAttachmentClicked;
                _attachmentList.ExpandVertical = true;
                contentHeight = _attachmentList.ContentHeight;
                _attachmentList.MenuRequested += (sender, attachment) => { UiActions.ShowAttachmentMenu(null); };
                _attachmentList.ContentChanged += (sender, attachment) => { ContentChanged?.Invoke(this, null); };
                _scrollView.Content = _attachmentList;
            }
            else
            {
                contentHeight = _emptyHeight;
                // With no filter, the empty state is a read-only text view that is created only
                // once and then reused; an empty search result shows a blank Label instead.
                if (filterIds is null)
                {
                    if (_emptyView is null)
                    {
                        _emptyWidget = App.ViewFactory.CreateIxlerioView(IxlerioViewType.Text, true, out _emptyView);
                        EditorStyles.ApplyDefault(_emptyView.Editor);
                        _emptyView.Editor.SetPadding(10, 10, 15, 5);
                        _emptyView.Editor.MakeReadOnly();
                        _emptyView.Editor.ZoomPercent = 90;
                        _emptyView.Editor.Document.InsertText(_emptyView.Editor.Document.Start, Localizer.GetText(Decode("MepvX\tkXL73\u001C9-\r\t\u001B\u000Cì", "\u0001\u0090'K\t÷"), 0, false));
                        _emptyWidget.Margin = 1;
                    }
                    _scrollView.Content = _emptyWidget;
                }
                else
                {
                    _scrollView.Content = new Label();
                }
            }
            if (_maxHeight > 0)
            {
                // 40 covers the header and 2 covers the margins. For example, an empty list gives
                // 40 + 35 + 2 = 77, and with _maxHeight 60 the request becomes 60.
                int height = 40 + contentHeight + 2;
                HeightRequest = Math.Min(height, _maxHeight);
            }
        }
        /// <summary>
        /// Among ExternalUrl attachments it keeps the first one per Location and treats later ones
        /// as duplicates; other types are always kept. For example, [url A, file, url A] returns
        /// [url A, file] and removes the second url A from the brain.
        /// </summary>
        private List<Attachment> RemoveDuplicateUrls(List<Attachment> attachments)
        {
            List<Attachment> result = [];
            List<Attachment> duplicates = [];
            HashSet<string> locations = [];
            foreach (Attachment attachment in attachments)
            {
                if (attachment.Type != AttachmentType.ExternalUrl)
                {
                    result.Add(attachment);
                }
                else if (locations.Contains(attachment.Location))
                {
                    duplicates.Add(attachment);
                }
                else
                {
                    locations.Add(attachment.Location);
                    result.Add(attachment);
                }
            }
            if (duplicates.Count > 0)
            {
                Logger.Warn(LogFormatter.Format(Decode("VlPKGV]7/q\r\r*\u001ET\u001Díüþó¾ÌÂ\u0093ø³©¦¸\u009F\u008B\u0093ÜÙSmbykMEU\u0019", "µ¬\u008D\"EóN\"Ó") + string.Format("{0}", duplicates.Count) + Decode("m\u0001\t.\u001A^", ""))
                , 230);
                foreach (Attachment duplicate in duplicates)
                {
                    Brain.RemoveAttachment(duplicate.Id, false);
                }
            }
            return result;
        }
        /// <summary>
        /// addButton is declared before it is assigned so that its click lambda can pass the button
        /// itself as the menu anchor.
        /// </summary>
        public static List<IconButton> CreateHeaderButtons()
        {
            List<IconButton> buttons =
            [
                CreateButton(Decode("¦\u0091dJ}wtJ\u0005v\\3,::,M#\u001C\u0019\u0018ãþºÏÍÆÜÕß·â\u0085³\u0084\u009FÁ¤\u0098c~viIj]WT*8\u001E0\u0013\u0013@\u0005\u0012ä", ""), Decode("aATR<e\u00066\u000F\u000B\u000C\u0014\u000E\u00ADØôþíÃÞÜ", "P'u;Zt\u000F©"), (sender, e) => { App.Brains.AddFileAttachment(App.ActiveBrain); })
            ];
            IconButton? addButton = null;
            addButton = CreateButton(Decode("\n\r\t1\u0008àáá¸ÙÁØÙÍ¯·à\u009C±\u0082\u008D\u0094\u008B.E{ahLDB\u0016~%9=4\u000CG\0\u0019\u0019", ""), Decode("¸\u0096bhv;HLE]Z^4c\u00073\r\u001E3\u0018\u0013èíýþÒ", ""), (sender, e) => { UiActions.ShowAddAttachmentMenu(addButton); });
            buttons.Add(addButton);
            return buttons;
        }
        /// <summary>
        /// Open and rename appear only for files; show-in-folder and the more-menu are added for
        /// every attachment. Each handler first selects its attachment through the panel, and the
        /// commands then act on that selection with the AttachmentsPanel origin.
        /// </summary>
        public static List<IconButton> CreateItemButtons(Attachment attachment, AttachmentsPanel panel, bool isFile)
        {
            List<IconButton> buttons = [];
            if (isFile)
            {
                buttons.Add(CreateButton(Decode("ÖáõÕìÄÅÝ\u0094\u0085\u00AD¼½©\u008B\u009BÜ°lihsn\niGM4( &r\"\u000E\u00159\u000CÅåý÷Æ\u0087ÀÙÙ", "w¥¬¸qW\u009B"), Decode("", "Ü¦'\u0008¹U"), (sender, e) => { panel?.SelectAndNotify(attachment); UiActions.Get<OpenAttachmentCommand>()!.Execute(new CommandContext(CommandOrigin.AttachmentsPanel)); }, ""));
                buttons.Add(CreateButton(Decode("", "Dö\u008EVV°!·Ê\u00901{:uÛx"), Decode("Fx\u007FKS\u001Cm/(\"7=\u0011D0\u001C\u001BÒâÕøÖÀßÙ÷±©¾", ""), (sender, e) =>
                {
                    panel?.SelectAndNotify(attachment); UiActions.Get<RenameAttachmentCommand>()!.Execute(new CommandContext(CommandOrigin.AttachmentsPanel));
                }, CommandShortcuts.RenameAttachment?.DisplayText));
            }
            buttons.Add(CreateButton(Decode("ôÏË÷Î¢£¿ö\u009B\u0083\u009E\u009F\u008Flz?QrGJQHl\u0007?#;\u0016B=\u0015õíü¸ÒÔÎÜð®\u0085¼º«\u0090\u008F\u0083Öpii", "²MËÔ\u0011q)ì4"), Decode("t*)=!N3\u0001\u001A\u0010áëã¶ÐÖÈÚ", "\u0091H\u000BX\u0087"), (sender, e) => { panel?.SelectAndNotify(attachment); UiActions.Get<ShowInFolderCommand>()!.Execute(new CommandContext(CommandOrigin.AttachmentsPanel)); }, ""));
            IconButton? moreButton = null;
            // Same self-reference pattern as the header add button, so the attachment menu is
            // placed at this button.
            moreButton = CreateButton(Decode("§\u0092gKbvwK\u0002w_2#;9-J\"\u001F\u0018çâý»ÞÖÞÅ×Ñµã\u0095¸\u0096\u0080\u009F\u0099Ðvcs", ""), Decode("ó¯ª\u00A0®ó°\u0084\u009D\u0095ci}8NLDEz/*#42\u0007\u0019", "eÆW7\\·¶\u0006agç'\u009D"), (sender, e) => { panel?.SelectAndNotify(attachment); UiActions.ShowAttachmentMenu(moreButton); }, "");
            buttons.Add(moreButton);
            return buttons;
        }
        /// <summary>
        /// The localized tooltip is used as a format string, so a {0} in it receives the shortcut
        /// text, or an empty string.
        /// </summary>
        private static IconButton CreateButton(string icon, string tooltipKey, EventHandler<EventArgs> onClick, string shortcut = "")
        {
            var button = new IconButton(icon, null) { WidthRequest = 24, HeightRequest = 24, TooltipText = string.Format(Localizer.GetText(tooltipKey, 0, false), shortcut) };
            button.Clicked += onClick;
            return button;
        }
        /// <summary>
        /// Passed to the search bar as its callback; the set holds the model ids of the attachments
        /// that matched.
        /// </summary>
        public void ApplySearchFilter(HashSet<Guid> filterIds) { Reload(filterIds); }
        /// <summary>
        /// Only the data-change subscription is removed here; the sync handler removes itself on
        /// the next event after isDisposed is set.
        /// </summary>
        protected override void Dispose(bool disposing)
        {

            DataChangeNotifier.DataChanged -= OnDataChanged;
            isDisposed = true;
            base.Dispose(disposing);
        }
        /// <summary>
        /// When a remote Create arrives for a location already shown as an ExternalUrl, the
        /// existing attachment is removed with the flag set to true. The attachments query is lazy
        /// and is re-run against the current Items for each operation.
        /// </summary>
        private void OnOperationGroupApplied(object? sender, OperationGroup group)
        {
            if (!AppState.IsShuttingDown &&
                !AppState.IsSwitchingBrain &&
                _attachmentList is not null)
            {
                var attachments = _attachmentList.Items.Select(item => item.Attachment);
                foreach (Operation operation in group.Operations)
                {
                    if (operation.Kind == OperationKind.Create && !operation.IsLocal)
                    {
                        var duplicate = attachments.Where(candidate => candidate.Model.Location == operation.Location && candidate.Model.Type == AttachmentType.ExternalUrl).FirstOrDefault();
                        if (duplicate is not null)
                        {
                            Brain.RemoveAttachment(duplicate.Id, true);
                        }
                    }
                }
            }
            // Checked after the work above, so one last event can still be processed after
            // disposal before the handler unsubscribes.
            if (isDisposed)
            {
                SyncService.OperationGroupApplied -= OnOperationGroupApplied;
            }
        }
        /// <summary>
        /// The first build has no selection to keep. After that, the previous selection is
        /// reapplied to the new list view, and AttachmentSelected fires only if the number of
        /// selected items changed: with null when nothing remains, otherwise with the first
        /// selected attachment.
        /// </summary>
        private void Reload(HashSet<Guid>? filterIds = null)
        {
            if (_attachmentList is null) {
                BuildList(filterIds); return;
            }
            var previousSelection = _attachmentList.GetSelectedIds();
            BuildList(filterIds);
            _attachmentList.Select(previousSelection, false);
            var currentSelection = _attachmentList.GetSelectedIds();
            if (currentSelection.Count != previousSelection.Count && AttachmentSelected is not null)
            {
                if (currentSelection.Count == 0)
                {
                    AttachmentSelected.Invoke(this, null);
                    return;
                }
                var attachment = _attachmentList.FindAttachment(currentSelection[0]);
                AttachmentSelected.Invoke(this, attachment);
            }
        }
        /// <summary>
        /// Ignores other brains. It reloads only when attachments were added or the root thought
        /// changed. The reload runs on the UI thread and repeats the current search, so an active
        /// filter stays applied.
        /// </summary>
        private void OnDataChanged(object? sender, DataChangedEventArgs e)
        {
            if (Brain is null ||
                e.Changes.BrainId != Brain.Id
                )
            {
                return;
            }
            var rootKey = new EntityKey(Brain.RootThoughtId, false);
            if (e.Changes.AddedAttachments != null && e.Changes.AddedAttachments.Count > 0 || e.Changes.ChangedEntities != null && e.Changes.ChangedEntities.Contains(rootKey))
            {
                Application.Invoke(async () =>
                {
                    HashSet<Guid>? filterIds = null;
                    if (!string.IsNullOrEmpty(_searchBar?.SearchText))
                    {
                        filterIds = await Brain.SearchAttachmentsAsync(_searchBar.SearchText);
                    }
                    Reload(filterIds);
                }, true);
            }
        }
        /// <summary>
        /// Redraws the existing list without re-reading attachments from the brain.
        /// </summary>
        public void RefreshList() { _attachmentList?.Refresh(); }
        protected override void OnBoundsChanged()
        {
            UpdateChildBounds();
        }
        /// <summary>
        /// Called on every bounds change so that the single child always fills the canvas.
        /// </summary>
        private void UpdateChildBounds()
        {
            SetChildBounds(_content, Bounds);
        }


        private static readonly ILogger Logger = LogManager.GetLogger(Decode("", ""))!;
    }
}
