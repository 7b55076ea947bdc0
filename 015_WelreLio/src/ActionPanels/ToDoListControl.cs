using System;
using System.Collections.Generic;
using WelreLio.Desktop;
using WelreLio.ToDos;
using Xwt;
namespace WelreLio.ActionPanels
{
    public class ToDoListControl : Canvas, ToDoList.IToDoListControl
    {
        /// <summary>
        /// Created in the constructor before XWT_Init, because XWT_Init reads its ListType and
        /// Model.
        /// </summary>
        private ToDoList.ToDosOrganizer toDosOrganizer;
        private ToDoPanel toDoPanel;
        private HBox topPanel;
        private Widget mainView;
        private ComboBox typeComboBox;
        private ImageButton refreshButton;
        private ImageButton archiveDoneButton;
        private ImageButton menuButton;
        private TagsFilterWindow tagsPopup;
        private ThoughtFilterWindow thoughtPopup;
        /// <summary>
        /// Shared by LayoutChildren for both the toolbar height and the main view's top offset.
        /// </summary>
        private const int TopPanelHeight = 30;
        /// <summary>
        /// Assigned only through the out parameter of CreateOrganizerView in XWT_Init; until then
        /// it is null, and so is every path through IxlerioOrganizer.
        /// </summary>
        private Ixlerio.Views.IIxlerioWrapperView wrapperView;
        private bool isEditable;
        public IToDoSource Source {
            get;
            private set;
        }
        /// <summary>
        /// Returns the application-wide preferences object, not settings held per control.
        /// </summary>
        public IToDoPreferences Preferences {
            get {
                return App.Preferences;
            }
        }
        /// <summary>
        /// Order matters: the organizer must exist before XWT_Init reads it, and XWT_Init must set
        /// wrapperView before any refresh handler calls IxlerioOrganizer.
        /// </summary>
        public ToDoListControl(IToDoSource source, ToDoPanel panel) {
            Source = source;
            toDoPanel = panel;
            toDosOrganizer = new ToDoList.ToDosOrganizer(this);
            XWT_Init();
            ((ToDoSource)Source).Events.DataSetRefreshed += Current_DataSetRefreshed;
            ScheduleInitialRefresh();
        }
        private void ScheduleInitialRefresh()
        {
            // Runs the refresh handler once after a delay of 500, then initializes the organizer,
            // so the view gets its options even if no DataSetRefreshed event arrives.
            UiHelper.RunAfter(500, () => {
                Current_DataSetRefreshed(this, EventArgs.Empty);
                toDosOrganizer.Initialize();
                return false;
            });
        }
        public void ActionFilterChanged()
        {
            // Each button is highlighted while its filter is active: archiveDoneButton while a
            // parent filter is set, refreshButton while at least one tag is in the tag filter.
            archiveDoneButton.IsHighlighted = toDosOrganizer.ParentFilter.HasValue;
            refreshButton.IsHighlighted = toDosOrganizer.TagFilter.Count > 0;
        }
        public void Current_DataSetRefreshed(object sender, EventArgs e)
        {
            // Builds fresh options from the panel settings and forces both load-time and
            // refresh-time expansion to the default expansion before applying them.
            var options = toDoPanel.Settings.CreateViewOptions();
            options.ExpandOnLoad = options.DefaultExpand;
            options.ExpandOnRefresh = options.DefaultExpand;
            IxlerioOrganizer.ApplyOptions(options, false);
        }
        internal void SetSelectedDone(bool select)
        {
            // Passes the inverse of select as the flag to SetDone, together with the organizer's
            // current selection.
            var selectedIds = toDosOrganizer.GetSelectedIds();
            ((ToDoSource)Source).ToDoActions.SetDone(selectedIds, !select, false);
        }
        public void ExpandAll()
        {
            toDosOrganizer.ExpandAll();
        }
        public void CollapseAll()
        {
            toDosOrganizer.CollapseAll();
        }
        public void Refresh_ReselectByViewKey(Guid viewKey)
        {
            toDosOrganizer.RefreshByViewKey(viewKey);
        }
        public void Refresh_ReselectByDataKey(Guid dataKey)
        {
            toDosOrganizer.RefreshByDataKey(dataKey);
        }
        public Ixlerio.Views.IIxlerioWrapperView WrapperView {
            get => wrapperView;
        }
        /// <summary>
        /// Dereferences wrapperView, so it is usable only after XWT_Init has run.
        /// </summary>
        private Ixlerio.Views.IIxlerioOrganizer IxlerioOrganizer {
            get => wrapperView.Organizer;
        }
        private void XWT_Init()
        {
            BackgroundColor = ThemeColors.PanelBackground;
    #region Top panel
            topPanel = new HBox { Spacing = 0 };

            archiveDoneButton = new ImageButton(Unscramble("ùÜÞ\u0080»±¾°Ë¨\u0096\u0089i}\u007Fg0lAR]$;a\u00022\u000B\u0007\u0010\u0018ò©ÀôêÊÍÐÌÚè\u008C·¯\u008B\u009F\u0091\u0083\u009BRtd~\u000CY^P", "ºÉÙOÂ«È¤ËÞ(w-"), null)
            {
                VerticalPlacement = WidgetPlacement.Center,
                MinWidth = 24,
                MinHeight = 24,
                MarginLeft = 2,
            };
            // The full-size toolbar adds 4 units of vertical margin to each button; the same
            // pattern repeats for the other buttons.
            if (ToolbarSettings.FullSizeToolbar)
            {
                archiveDoneButton.MarginTop = 4;
                archiveDoneButton.MarginBottom = 4;
            }
            // This button opens the parent filter popup, not a tag popup; ActionFilterChanged
            // highlights it accordingly.
            archiveDoneButton.Clicked += (sender, e) => ShowThoughtPopup();
            topPanel.PackStart(archiveDoneButton);

            refreshButton = new ImageButton(Unscramble("", "\u000B\\oñèG$"), null)
            {
                VerticalPlacement = WidgetPlacement.Center,
                MinWidth = 24,
                MinHeight = 24,
            };
            if (ToolbarSettings.FullSizeToolbar)
            {
                refreshButton.MarginTop = 4;
                refreshButton.MarginBottom = 4;
            }
            // This button opens the tags filter popup.
            refreshButton.Clicked += (sender, e) => ShowTagsPopup();
            topPanel.PackStart(refreshButton);

            typeComboBox = new ToDoTypeComboBox() { MarginRight = 5, MarginTop = 4, MarginBottom = 4 };
            if (ToolbarSettings.FullSizeToolbar) typeComboBox.WidthRequest = 130;
            typeComboBox.Items.Add(Localization.GetText(Unscramble("", ""), 0, false));
            typeComboBox.Items.Add(Localization.GetText(Unscramble("¾\u0096\u008Am{d9ZDXVw.,&04\u0001\u000F", ""), 0, false));
            // Combo indexes are zero-based while ListType values start one higher: ListType 2
            // selects index 1, and picking index 1 sets ListType back to 2 before reloading.
            typeComboBox.SelectedIndex = (int)toDosOrganizer.ListType - 1;
            typeComboBox.SelectionChanged += (sender, e) => {
                toDosOrganizer.ListType = (ToDoListSettings.ListType)(typeComboBox.SelectedIndex + 1);
                toDosOrganizer.Reload();
            };
            topPanel.PackStart(new PanelLabel(Localization.GetText(Unscramble("", "ÍjÊ`ZzV¦Ï[ÖÏ\u008A"), 0, false) + Unscramble("\u0005", "")) { MarginLeft = 5, MarginRight = 5 });
            topPanel.PackStart(typeComboBox);

            menuButton = new ImageButton(Unscramble("", ""), null)
            {
                IsHighlighted = false,
                VerticalPlacement = WidgetPlacement.Center,
                MinWidth = 24,
                MinHeight = 24,
                ShowsMenuArrow = true,
            };
            if (ToolbarSettings.FullSizeToolbar)
            {
                menuButton.MarginTop = 4;
                menuButton.MarginBottom = 4;
            }
            menuButton.Clicked += (sender, e) => {
                var menu = ToDoMenus.ShowHamburgerMenu(menuButton);
                // In popup mode the button stays highlighted while the menu is open and is cleared
                // by the menu's Closed event.
                if (ToolbarSettings.OpenHamburgerMenuAsPopup)
                {
                    menuButton.IsHighlighted = true;
                    menu.Closed += (menuSender, menuArgs) => {
                        menuButton.IsHighlighted = false;
                    };
                }
            };
            topPanel.PackStart(menuButton);
            AddChild(topPanel);
    #endregion Top panel

            mainView = App.ViewFactory.CreateOrganizerView(Ixlerio.OrganizerType.ToDo, true, out wrapperView);
            OrganizerStyles.Apply(IxlerioOrganizer);
            IxlerioOrganizer.Settings.RowLayout = Ixlerio.Model.RowLayout.Checklist;
            // Editing is allowed only when the source is not read-only.
            IxlerioOrganizer.Settings.AllowEditing = !((ToDoSource)Source).IsReadOnly();
            IxlerioOrganizer.ColumnWidth = 90;
            IxlerioOrganizer.ApplyOptions(toDoPanel.Settings.Defaults.Options, false);
            IxlerioOrganizer.SetMargins(15, 5, 10, 10);

            // Set before the handlers are attached, so checkbox visibility starts from the
            // editable state.
            IsEditable = true;
            // Keeps IsEditable in step with the organizer's AllowEditing and refreshes the toolbar
            // whenever settings change; an editing reset makes the list editable again.
            IxlerioOrganizer.SettingsChanged += (sender, e) => {
                IsEditable = IxlerioOrganizer.Settings.AllowEditing;
                ToDoMenus.UpdateToolbar(this);
            };
            IxlerioOrganizer.EditingReset += (sender, e) => {
                IsEditable = true;
            };
            wrapperView.ItemActivated += WrapperView_ItemActivated;
            wrapperView.ItemChecked += toDosOrganizer.OnItemChecked;
            toDosOrganizer.Model.Changed += toDosOrganizer.OnModelChanged;
            wrapperView.ContextMenuHandler = ToDoListAction;
            AddChild(mainView);
            LayoutChildren();
        }
        public bool IsEditable {
            get => isEditable;
            // Checkboxes show whenever AlwaysShowCheckboxes is on; otherwise they show only if
            // ShowCheckboxesWhenEditable is on and the list is editable. They are dimmed only when
            // the list is not editable and DimCheckboxesWhenReadOnly is on.
            set {
                isEditable = value;
                if (App.Preferences.AlwaysShowCheckboxes)
                {
                    IxlerioOrganizer.ShowCheckboxes = true;
                }
                else
                {
                    IxlerioOrganizer.ShowCheckboxes = App.Preferences.ShowCheckboxesWhenEditable ? isEditable : false;
                }
                IxlerioOrganizer.DimCheckboxes = !isEditable && App.Preferences.DimCheckboxesWhenReadOnly;
            }
        }
        public void SelectType(int index) {
            typeComboBox.SelectedIndex = index;
        }
        private void ToDoListAction(float x, float y, Ixlerio.Model.IxlerioItem item)
        {
            // Converts the click from main view coordinates to parent coordinates: with x=10,
            // y=50, the view at (0,30) and a header of 20, the menu opens at (10,60).
            var bounds = mainView.ParentBounds;
            x += (float)bounds.X;
            y += (float)bounds.Y;
            y -= wrapperView.HeaderHeight;

            List<Xwt.MenuItem> menuItems = ToDoMenus.CreateItemMenuItems(item,
                                                                         IxlerioOrganizer);
            ToDoMenus.ShowMenu(mainView.Parent, x, y, menuItems);
        }
        protected override void OnBoundsChanged()
        {
            base.OnBoundsChanged();
            // Relayout on every bounds change keeps the toolbar and the main view sized to the
            // canvas.
            LayoutChildren();
        }
        public void ExportList() {
            // Exports to a temporary file and prints it from the finish callback, so printing
            // waits until the export has completed.
            string text = App.Paths.GetTempFile(Unscramble("òôÐ\u0084ÀÅ×«¸ýª\u0085\u008E", "\u0015®Zv:Fì»"));
            string fileTitle = Localization.GetText(Unscramble("ÒÇÄÚì«§´¸©Ë¸\u009C¾mEydj", "\u000Csuª"), 0, false);
            var format = Ixlerio.Model.ExportFormats.Create(App.Preferences.ExportStyle, App.Preferences.ExportPageSize);
            Export(fileTitle, text, true, () => {
                wrapperView.Print(text, format);
            });
        }
        internal void Export(string title, string filePath, bool includeCompleted, Action finishAction) {
            var exporter = Ixlerio.Views.IxlerioExporter.Create(toDosOrganizer.Model);
            ((Ixlerio.Views.IIxlerioExporter)exporter).ItemFormatter = IxlerioOrganizer.ItemFormatter;
            ((Ixlerio.Views.IIxlerioExporter)exporter).ApplyOptions(IxlerioOrganizer.Options, includeCompleted);
            // One ProgressInfo object is reused: it is reported when the export starts, updated on
            // each progress callback and marked Finished at the end.
            ProgressInfo progress = ProgressInfo.Create(Localization.GetText(Unscramble("", ""), 0, false), ((ToDoSource)Source).Name, ProgressInfo.ProgressState.Running, ProgressKind.Export);
            App.Progress.Report(progress);
            var format = Ixlerio.Model.ExportFormats.Create(App.Preferences.ExportStyle, App.Preferences.ExportPageSize);
            exporter.Export(filePath, title, ExportFileTypes.Default, format, 75, false, (count, fraction) => {
                // The fraction arrives in the range 0 to 1; for example, 0.42 becomes 42 percent.
                progress.Percent = (int)(fraction * 100);
                App.Progress.Report(progress);
                Console.WriteLine(string.Concat(Unscramble("1,)V\u0018üûýëÔÂÊ\u0095", ""), $"{count}", Unscramble("_öìóþÑ\u0089\u0098", "ÜZóT\u001A\u001B§"), (fraction * 100).ToString(Unscramble("\u0008|", "\u0017e¤%ã^>ò\u0016ö")), Unscramble(";\u000C", "")));
            }, () => {
                progress.State = ProgressInfo.ProgressState.Finished;
                App.Progress.Report(progress);
                // The finish action runs after the final progress report; a null action is
                // skipped.
                finishAction?.Invoke();
            });
        }
        /// <summary>
        /// Reads the first four characters of key, so key must be at least four characters long.
        /// Their sum becomes a base code, and each character i is XORed with (code + 7*i) % 255, so
        /// position 0 uses code % 255 and position 2 uses (code + 14) % 255.
        /// </summary>
        private static string Unscramble(string text, string key) {
            var code = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((code + (i * 7)) % 255));
            }
            return new string(chars);
        }
        private void LayoutChildren()
        {
            // With a height of 400, the toolbar gets the top 30 units and the main view starts at
            // 30 with a height of 370.
            var bounds = Bounds;

            Rectangle topPanelRectangle = bounds;
            topPanelRectangle.Height = TopPanelHeight;
            Rectangle mainViewRectangle = bounds;
            mainViewRectangle.Top = TopPanelHeight;
            mainViewRectangle.Height -= TopPanelHeight;

            CanvasLayout.SetBounds(this, topPanel, topPanelRectangle);
            CanvasLayout.SetBounds(this, mainView, mainViewRectangle);
        }
        public void UpdatePanel()
        {
            toDoPanel.UpdateLayout();
        }
        private void WrapperView_ItemActivated(object sender, Ixlerio.Views.ItemActivatedEventArgs e) {
            UiHelper.ActivateItem(e.Item, true);
            e.Handled = true;
        }
        public void ClosePopups()
        {
            // The fields keep pointing at disposed windows after they close, so IsDisposed guards
            // against disposing them twice.
            if (tagsPopup != null && !tagsPopup.IsDisposed)
            {
                tagsPopup.Hide();
                tagsPopup.Dispose();
            }
            if (thoughtPopup != null && !thoughtPopup.IsDisposed)
            {
                thoughtPopup.Hide();
                thoughtPopup.Dispose();
            }
        }
        public void ShowTagsPopup()
        {
            // Only one filter popup is open at a time, because opening one closes both.
            ClosePopups();
            var preferredSize = PopupPlacement.BelowWidget(refreshButton);
            preferredSize.Width = 300;
            tagsPopup = new TagsFilterWindow(toDoPanel, preferredSize, refreshButton.ParentWindow, Source, toDosOrganizer.TagFilter, true, false, null);
            tagsPopup.ItemClicked += (sender, e) => {
                // Each click toggles one tag: a checked item adds its thought id to the filter, an
                // unchecked one removes it, and filters are reapplied while the popup stays open.
                if (e.ClickCount > 0)
                {
                    if (e.Item.IsChecked)
                    {
                        toDosOrganizer.TagFilter.Add(e.Item.Thought.Id);
                    }
                    else
                    {
                        toDosOrganizer.TagFilter.Remove(e.Item.Thought.Id);
                    }
                    toDosOrganizer.ApplyFilters();
                }
            };
            tagsPopup.CloseAction = () => tagsPopup.Dispose();
        }
        public void ShowThoughtPopup()
        {
            ClosePopups();
            var preferredSize = PopupPlacement.BelowWidget(archiveDoneButton);
            preferredSize.Width = 300;
            thoughtPopup = new ThoughtFilterWindow(toDoPanel, preferredSize, archiveDoneButton.ParentWindow, Source, toDosOrganizer.ParentFilter, true, false, null);
            thoughtPopup.ItemClicked += (sender, e) => {
                if (e.ClickCount > 0)
                {
                    // An empty Guid clears the parent filter, and any other id sets it. The popup
                    // closes after a single choice.
                    if (e.Item.Thought.Id != Guid.Empty)
                    {
                        toDosOrganizer.ParentFilter = e.Item.Thought.Id;
                    }
                    else
                    {
                        toDosOrganizer.ParentFilter = default(Guid?);
                    }
                    thoughtPopup.Dispose();
                    toDosOrganizer.ApplyFilters();
                }
            };
            thoughtPopup.CloseAction = () => thoughtPopup.Dispose();
        }
        protected override void Dispose(bool disposing) {
            // Unsubscribing stops the source from calling into a control that has already been
            // disposed.
            base.Dispose(disposing);
            ((ToDoSource)Source).Events.DataSetRefreshed -= Current_DataSetRefreshed;
        }
    }
}
