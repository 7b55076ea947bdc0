/*
 * Lets a user view and change who can reach a brain and how visible it is, then sends the result
 * to the brain's access service. The constructor builds the controls and wires the two visibility
 * check boxes and the share URL. OnShown then loads the accessors, keeps the server's list as a
 * baseline and a deep copy as the working list, and marks the window loaded. Context menu items,
 * the user and group combo boxes and the email entry all change the working list through
 * SetAccessType or AddAccessorByEmail, and each change rebuilds the list stores through
 * RefreshAccessList. OnSave and OnCloseRequested compare the working list and check boxes against
 * the baseline with HasChanges, so a save sends only when something differs and closing asks
 * before edits are thrown away.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Newtonsoft.Json;

using Xwt;

using WelreLio.Client;
using WelreLio.Client.Servers;
using WelreLio.Core;
using WelreLio.Core.DataClasses;
using WelreLio.Core.Services;
using WelreLio.Sys;
using WelreLio.Sys.Logging;

using BrainAccessor = WelreLio.Core.DataClasses.BrainAccessModel.BrainAccessor;

namespace WelreLio.Desktop.Sharing
{
    public partial class VisibilityEditWindow : DialogWindow
    {
        #region Fields

        /// <summary>
        /// The brain being edited; its Id, AccessService, CurrentAccessorId, Visibility and
        /// Location drive every load, save and lookup below.
        /// </summary>
        private readonly Brain _brain;

        /// <summary>
        /// Set only after OnShown has loaded the accessor lists; until then RefreshAccessList,
        /// OnSave, ShowAccessContextMenu and the close prompt do nothing, because _accessors is
        /// still null.
        /// </summary>
        private bool _isLoaded;
        /// <summary>
        /// Set by the Closed handler so that late async work (HideOverlay, RefreshAccessList)
        /// leaves the disposed controls alone.
        /// </summary>
        private bool _isClosed;
        /// <summary>
        /// Cleared right before any programmatic Close, so OnCloseRequested lets the window go
        /// without asking about unsaved changes.
        /// </summary>
        private bool _confirmClose = true;
        /// <summary>
        /// Baseline check box states as loaded from the server; HasChanges and SaveAsync compare
        /// the current boxes against these.
        /// </summary>
        private bool _wasPrivate;
        private bool _wasAccessListOnly;

        /// <summary>
        /// Set when Return adds an email address; the next OnSave call only clears it and returns,
        /// so that key press adds the address without also saving.
        /// </summary>
        private bool _skipNextSave;
        /// <summary>
        /// True when the current user's own entry is Owner; it enables editing controls and the
        /// context menu.
        /// </summary>
        private bool _isOwner;

        /// <summary>
        /// The logger name comes from Descramble, which runs when the class is first used.
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetLogger(Descramble("rEQy0(99p!\t\0\u0011õçÿ¸ØÀÂÆû²¦§»\u009D\u0080\u0089\u0094\u008BsCgtpLM", "¹í'W\u001BJTâF"));
        /// <summary>
        /// The accessor list exactly as the server returned it; it is never edited and serves as
        /// the baseline for HasChanges and HasNewAccessors.
        /// </summary>
        private List<BrainAccessor> _originalAccessors;
        /// <summary>
        /// Working copy that every edit changes and that SetBrainAccess receives; entries are only
        /// added or changed in this class, not removed, so each baseline entry keeps a match here.
        /// </summary>
        private List<BrainAccessor> _accessors;

        #endregion

        #region Setup/Teardown

        /// <summary>
        /// All readonly controls are assigned here; SetupVisibilityControls runs last because it
        /// needs the check boxes, URL entry and email row to exist.
        /// </summary>
        public VisibilityEditWindow(Brain brain)
        {
            _brain = brain;

            // Column order of each store matters: the list view and combo boxes read their text
            // fields by these DataField instances.
            _accessStore = new ListStore(_accessorIdField, _accessorNameField, _accessorEmailField, _accessTypeField, _accessTypeTextField);
            _userStore = new ListStore(_userNameField, _userIdField, _userTypeField);
            _groupStore = new ListStore(_groupIdField, _groupNameField);

            // The dialog button calls OnSave, which checks the load and skip flags before doing
            // any work.
            AddDialogButton(Localization.GetText(DescrambleText("ÀüäãñË\u0082àÛ·\u00AD", "\u0003æ1g)"), 0, false), OnSave);

            InitializeComponent();

            _mainBox = new VBox();

            _urlRow = new HBox();
            _urlRow.PackStart(new ThemedLabel(Localization.GetText(DescrambleText("nXYS)*z\u001E\u0006\0\u00045\u000CäåýÛÂËÊÅÎê\u009C·»¬\u008E\u0080\u009E", "9ãµWZ²ðÙ\u000F"), 0, false)));

            _copyUrlButton = new ThemedButton(Localization.GetText(DescrambleText("ÿ«¨¼¸¹Ë©\u0097\u0093vKbvwKmPY$;<x\u001E\u000B\u001B\u000B", "£¿lëÂ¸"), 0, false))
            {
                VerticalPlacement = WidgetPlacement.Center
            };

            _urlEntry = new ThemedTextEntry
            {
                ReadOnly = true,
                VerticalPlacement = WidgetPlacement.Center
            };
            // Left margins differ between Windows and other platforms, here and in the rows below,
            // to line up the label column.
            _urlEntry.MarginLeft = PlatformInfo.IsWindows ? 16 : 14;

            _urlRow.PackStart(_urlEntry, true);
            _urlRow.PackStart(_copyUrlButton);

            _mainBox.PackStart(_urlRow);

            _visibilityRow = new HBox();

            // Both visibility boxes start insensitive; OnShown enables them only for the owner.
            _privateCheckBox = new ThemedCheckBox(Localization.GetText(DescrambleText("EanzrC\u0005w])3\u000C'=\n\u00040\u001B\u001CãþçµãÅÜØÉ\u0090¢¿³\u0092\u009C\u008A\u0092¼foviR", "êæ\u0015\u001AÃ"), 0, false))
            {
                Sensitive = false
            };
            _privateCheckBox.MarginLeft = PlatformInfo.IsWindows ? 80 : 70;

            _visibilityRow.PackStart(_privateCheckBox);

            _accessListOnlyCheckBox = new ThemedCheckBox(Localization.GetText(DescrambleText("ù\u00ADª¾¶\u0087É«\u0091\u0095pI`xIIoV_&9\"v\u001E\n\u0001\u001B\u000CÒüòû÷ÆíÐÙ¤»¼", "_\u001A\u0002Bw8"), 0, false))
            {
                Sensitive = false
            };
            _accessListOnlyCheckBox.MarginLeft = PlatformInfo.IsWindows ? 80 : 70;

            _visibilityRow.PackStart(_accessListOnlyCheckBox);

            _mainBox.PackStart(_visibilityRow);

            _descriptionRow = new HBox();

            _descriptionLabel = new ThemedLabel
            {
                Wrap = WrapMode.Word,
                MarginLeft = 18,
                MarginBottom = 20
            };
            // The initializer's left margin of 18 is replaced here by 90, with a fixed width so
            // word wrapping has a bound.
            _descriptionLabel.MarginLeft = 90;
            _descriptionLabel.WidthRequest = 345;

            _descriptionRow.PackStart(_descriptionLabel);
            _mainBox.PackStart(_descriptionRow);

            _accessRow = new HBox();

            _labelColumn = new VBox();
            // Fixed width for the label column beside the access list, wider on Windows.
            _labelColumn.WidthRequest = PlatformInfo.IsWindows ? 64 : 44;
            _labelColumn.PackStart(new ThemedLabel(Localization.GetText(DescrambleText("ú¬\u00AD¿µ\u0086Æª\u0092\u0094qNa{HFnU^!8!w5\u0014\u000B\u0007=àéôëì", "ø\u0014bOPt\u0003\u0003\u000BuUË*"), 0, false)));
            _accessRow.PackStart(_labelColumn, true);

            _accessListBox = new VBox();

            _accessListView = new ListView();
            _accessListView.DataSource = _accessStore;
            // First column shows the localized access type text, second the accessor's display
            // name.
            _accessListView.Columns.Add(new ListViewColumn(Localization.GetText("", 0, false), new TextCellView(_accessTypeTextField)));
            _accessListView.Columns.Add(new ListViewColumn(Localization.GetText("", 0, false), new TextCellView(_accessorNameField)));
            // Both press and release go to the same handler, which decides whether the event asks
            // for a context menu.
            _accessListView.ButtonPressed += OnAccessListButton;
            _accessListView.ButtonReleased += OnAccessListButton;

            _accessListBox.PackStart(_accessListView, true);

            Label hintLabel = new ThemedLabel(Localization.GetText("", 0, false))
            {
                Wrap = WrapMode.Word,
                MarginBottom = 5
            };
            hintLabel.WidthRequest = 345;

            _accessListBox.PackStart(hintLabel);

            _userComboRow = new HBox();

            // Hidden until RefreshAccessList finds organization users without access to offer.
            _userComboBox = new ThemedComboBox
            {
                Visible = false,
                ItemsSource = _userStore
            };
            _userComboBox.Views.Add(new TextCellView(_userNameField));
            _userComboBox.SelectionChanged += OnUserSelected;
            _userComboBox.WidthRequest = 230;

            _userComboRow.PackStart(_userComboBox);
            _accessListBox.PackStart(_userComboRow);

            _groupComboBox = new ThemedComboBox
            {
                Visible = false,
                ItemsSource = _groupStore
            };
            _groupComboBox.Views.Add(new TextCellView(_groupNameField));
            _groupComboBox.SelectionChanged += OnGroupSelected;

            _accessListBox.PackStart(_groupComboBox);

            _addEmailRow = new HBox();

            // Starts disabled; the Changed handler below enables it only while the entry holds a
            // valid address.
            _addEmailButton = new ThemedButton(Localization.GetText("", 0, false))
            {
                VerticalPlacement = WidgetPlacement.Center,
                Sensitive = false
            };

            _emailEntry = new ThemedTextEntry
            {
                VerticalPlacement = WidgetPlacement.Center,
                PlaceholderText = Localization.GetText(DescrambleText("\u0083§´°\u008C\u008Dß½dnzWnBC_y\\%('(L(\u0014\u0013+öéáÌÈÉêÛÜ\u00AD§", "µTDy\\\u0099|8ô¾"), 0, false)
            };

            // Re-checks the address on each edit, so an empty or malformed entry always leaves the
            // Add button disabled.
            _emailEntry.Changed += (sender, e) =>
            {
                _addEmailButton.Sensitive = EmailValidator.IsValid(_emailEntry.Text);
            };

            _emailEntry.MarginLeft = PlatformInfo.IsWindows ? 2 : 0;

            _addEmailRow.PackStart(_emailEntry, true);
            _addEmailRow.PackStart(_addEmailButton);

            _accessListBox.PackStart(_addEmailRow);
            _accessRow.PackStart(_accessListBox, true);
            _mainBox.PackStart(_accessRow, true);

            // The overlay is a half-transparent box holding a centered busy indicator; it is built
            // here but only placed on the canvas by ShowOverlay.
            var busyIndicator = new BusyIndicator();
            busyIndicator.HorizontalPlacement = WidgetPlacement.Center;
            busyIndicator.VerticalPlacement = WidgetPlacement.Center;

            _overlay = new VBox();
            _overlay.BackgroundColor = ThemeColors.OverlayBackground.WithAlpha(0.5);
            _overlay.PackStart(busyIndicator, true);

            // The canvas lets the overlay sit on top of _mainBox; OnCanvasBoundsChanged keeps
            // _mainBox sized to the canvas.
            _canvas = new Canvas();
            _canvas.AddChild(_mainBox);
            _canvas.BoundsChanged += OnCanvasBoundsChanged;

            Height = 460;
            Width = 460;
            Content = _canvas;
            // The brain's name is passed as the argument for the localized title.
            Title = Localization.GetText("ob`ko|}rqKWqRuw}wD42>9#!9(SXV\\Z~VYX^XHNU4&", new string[] { brain.Name });

            // Data loads only once the window is shown, so the overlay can appear over visible
            // content during the request.
            Shown += OnShown;
            // Marks the window closed so pending async callbacks stop touching its controls.
            Closed += (sender, e) =>
            {
                _isClosed = true;
            };

            SetupVisibilityControls();
        }

        #endregion

        #region Events

        /// <summary>
        /// Stretches _mainBox to the whole canvas each time the canvas resizes; the overlay gets
        /// its bounds separately in ShowOverlay.
        /// </summary>
        private void OnCanvasBoundsChanged(object sender, EventArgs e)
        {
            CanvasLayout.SetChildBounds(_canvas, _mainBox, _canvas.Bounds);
        }

        /// <summary>
        /// Loads current access from the server behind the busy overlay; on error it shows the
        /// first error and closes without the change prompt, since nothing was loaded to lose.
        /// </summary>
        private async void OnShown(object sender, EventArgs e)
        {
            ShowOverlay();

            BrainAccessResult result = await _brain.AccessService.GetBrainAccess(_brain.Id);
            if (result.HasErrors())
            {
                // Only Errors[0] is shown even if the result holds several.
                DesktopApp.Dialogs.ShowMessage(Localization.GetText("veiscoil/gJeb{o|b`%exh*paxewwk1I}W_KMBSMB?9*9#<31./3-# ", 0, false), result.Errors[0]);
                CloseWithoutConfirm();
            }
            else
            {
                // Replaces the URL that SetupVisibilityControls computed with the server's public
                // URL.
                _urlEntry.Text = result.PublicUrl;
                _originalAccessors = result.BrainAccessors;
                // A JSON round trip builds new accessor objects, so edits to _accessors cannot
                // change _originalAccessors and HasChanges has a real baseline.
                _accessors = JsonConvert.DeserializeObject<List<BrainAccessor>>(JsonConvert.SerializeObject(result.BrainAccessors));

                // Single throws if the current accessor is missing or listed twice; otherwise its
                // access type decides whether this user may edit.
                BrainAccessor ownAccessor = _accessors.Single(x => x.AccessorId == _brain.CurrentAccessorId);
                _isOwner = ownAccessor.AccessType == BrainAccessType.Owner;

                // Non-owners get a read-only view: combo, email row, Add button and the default
                // button are all disabled.
                if (!_isOwner)
                {
                    _userComboBox.Sensitive = false;
                    _addEmailRow.Sensitive = false;
                    _addEmailButton.Sensitive = false;
                    DefaultButton.Sensitive = false;
                }

                _privateCheckBox.Sensitive = _isOwner;

                bool isUnlisted = (result.BrainVisibility == BrainVisibility.Unlisted);
                bool isPrivate = (result.BrainVisibility == BrainVisibility.Private);
                // The private box is on for both Private and Unlisted, overriding the state set
                // from _brain.Visibility in SetupVisibilityControls.
                _privateCheckBox.State = (isPrivate || isUnlisted) ? CheckBoxState.On : CheckBoxState.Off;

                _wasPrivate = isPrivate;

                _accessListOnlyCheckBox.Sensitive = _isOwner;

                bool isAccessListOnly = (result.BrainVisibility == BrainVisibility.AccessListOnly);
                _accessListOnlyCheckBox.State = isAccessListOnly ? CheckBoxState.On : CheckBoxState.Off;
                _wasAccessListOnly = isAccessListOnly;

                UpdateDescription();

                // Must be set before RefreshAccessList, which returns early while _isLoaded is
                // false.
                _isLoaded = true;
                RefreshAccessList();
                HideOverlay();
            }
        }

        /// <summary>
        /// Sets initial check box states from the brain's cached visibility, makes the two boxes
        /// exclusive, fills the share URL and, unless the server is standalone, wires the email
        /// adding controls.
        /// </summary>
        private void SetupVisibilityControls()
        {
            UpdateDescription();

            _privateCheckBox.State = (_brain.Visibility == BrainVisibility.Unlisted || _brain.Visibility == BrainVisibility.Private) ? CheckBoxState.On : CheckBoxState.Off;
            // Turning one box on turns the other off, so at most one visibility option is chosen
            // through these handlers; turning a box off leaves the other as it is.
            _privateCheckBox.Toggled += (sender, e) =>
            {
                if (_privateCheckBox.State == CheckBoxState.On)
                {
                    _accessListOnlyCheckBox.State = CheckBoxState.Off;
                }

                UpdateDescription();
            };

            _accessListOnlyCheckBox.State = _brain.Visibility == BrainVisibility.AccessListOnly ? CheckBoxState.On : CheckBoxState.Off;
            _accessListOnlyCheckBox.Toggled += (sender, e) =>
            {
                if (_accessListOnlyCheckBox.State == CheckBoxState.On)
                {
                    _privateCheckBox.State = CheckBoxState.Off;
                }

                UpdateDescription();
            };

            // Finds the brain's server account and its definition; Single throws unless exactly
            // one definition matches.
            ServerAccount serverAccount = DesktopApp.Account.Servers.SingleOrDefault(x => x.Id == _brain.Location.ServerId);
            ServerDefinition serverDefinition = DesktopApp.Account.GetServerDefinitions().Single(x => x.Id == serverAccount.DefinitionId);

            bool isStandalone = serverDefinition.IsStandalone;
            // The default server builds its URL from a known base plus the brain id; other servers
            // ask the account for their web URL.
            if (serverDefinition.Id == ServerDefinition.DefaultId)
            {
                _urlEntry.Text = ServerDefinition.DefaultWebUrl + "" + _brain.Id.ToString();
            }
            else
            {
                // RunSync blocks the constructor until the web URL request finishes.
                ServiceResult<string> webUrlResult = DesktopApp.Account.GetWebUrl(serverAccount.Id).RunSync();
                if (webUrlResult.IsSuccess())
                {
                    _urlEntry.Text = webUrlResult.Item + "" + _brain.Id.ToString();
                }
                else
                {
                    // On failure the URL stays empty and the status plus first error are logged.
                    _urlEntry.Text = "";
                    Logger.Error(LogText.Format("" + webUrlResult.Status + Descramble("\u009Bïé", "uñø[\\Æ°c") + webUrlResult.Errors.FirstOrDefault()), 121);
                }
            }

            // The copy handler is attached before the standalone check, so copying works on every
            // server type.
            _copyUrlButton.Clicked += (sender, e) =>
            {
                Clipboard.SetText(_urlEntry.Text);
            };

            // Standalone servers hide the email row and return, leaving the Add button and Return
            // key handlers unattached.
            if (isStandalone)
            {
                _addEmailRow.Visible = false;
                return;
            }

            _addEmailButton.Clicked += (sender, e) =>
            {
                AddEmailFromEntry();
            };

            // Return or numpad Enter adds the typed address; an empty entry ignores the keys.
            _emailEntry.KeyPressed += (sender, e) =>
            {
                if (_emailEntry.Text.Length > 0)
                {
                    if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
                    {
                        _skipNextSave = true;
                        AddEmailFromEntry();
                    }
                }
            };
        }

        /// <summary>
        /// Reports whether anything differs from the loaded baseline: a visibility box, the access
        /// type of any original accessor, or a newly added accessor with access.
        /// </summary>
        private bool HasChanges()
        {
            // Equality and inequality bind left to right, so each half compares the box's on state
            // with its baseline bool.
            if (_privateCheckBox.State == CheckBoxState.On != _wasPrivate || _accessListOnlyCheckBox.State == CheckBoxState.On != _wasAccessListOnly)
            {
                return true;
            }

            // Single here relies on every baseline entry still being in _accessors.
            foreach (var originalEntry in _originalAccessors)
            {
                BrainAccessor currentEntry = _accessors.Single(x => x.AccessorId == originalEntry.AccessorId);
                if (currentEntry.AccessType != originalEntry.AccessType)
                {
                    return true;
                }
            }

            return HasNewAccessors();
        }

        /// <summary>
        /// True when some working entry has an access type other than None and no baseline entry
        /// shares its id; for example an email added then removed (set to None) does not count.
        /// </summary>
        private bool HasNewAccessors()
        {
            foreach (var currentEntry in _accessors)
            {
                if (currentEntry.AccessType != BrainAccessType.None)
                {
                    if (_originalAccessors.SingleOrDefault(x => x.AccessorId == currentEntry.AccessorId) == null)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Handles the dialog button: skips when flagged or not loaded, folds a pending email into
        /// the list, asks before the user loses their own ownership, then calls SaveAsync.
        /// </summary>
        private async void OnSave()
        {
            // Also clears _skipNextSave when it was the reason, so only one save is skipped.
            if (_skipNextSave || !_isLoaded)
            {
                _skipNextSave = false;
                return;
            }

            // A valid typed address is added as if Add were pressed; invalid non-blank text stops
            // the save with a message, while whitespace only is ignored.
            if (_emailEntry.Text.Length > 0)
            {
                if (EmailValidator.IsValid(_emailEntry.Text))
                {
                    AddEmailFromEntry();
                }
                else if (_emailEntry.Text.Trim().Length > 0)
                {
                    DesktopApp.Dialogs.ShowMessage(Localization.GetText("", 0, false), Localization.GetText(Descramble("})&\":;M/\u0015\u0011\u000BÄÿõòÌèÓÔÛ¶¿ý\u0093\u008F\u009E\u008E\u009A\u0094aI~{HDnRY6.!*", "\u001D5¹-â"), 0, false), new[] { Localization.GetText(Descramble("êÚÂÉ«¥ü\u0096«", "óÕ\u0083[\u0090 ."), 0, false) });
                    return;
                }
            }

            BrainAccessor ownAccessor = _accessors.SingleOrDefault(x => x.AccessorId == _brain.CurrentAccessorId);
            // Prompts when the user has no entry at all, or is an owner whose own entry is no
            // longer Owner; a proceed choice saves, anything else abandons the save.
            if (ownAccessor == null || (ownAccessor.AccessType != BrainAccessType.Owner && _isOwner))
            {
                var confirmWindow = new CancelOrProceedWindow();
                if (ownAccessor == null)
                {
                    confirmWindow.Title = Localization.GetText("", 0, false);
                    confirmWindow.Content = new ThemedLabel(Localization.GetText(Descramble("\u0008:;\r\u0007\u0008X8àâæÛÒÆÇÛý\u00A0©´«¬Èº\u0095\u0089mc\u007F\u007FMC@[M+'7\u000E1\u0010\u001E2\u0019âíüå", "õLø\u0011rEÚ!1L\u0098õ"), 0, false));
                }
                else
                {
                    confirmWindow.Title = Localization.GetText("", 0, false);
                    confirmWindow.Content = new ThemedLabel(Localization.GetText("", 0, false));
                }

                string proceedLabel = Localization.GetText(Descramble("©\u0087\u008Duga8DAX", "Ã\u00077é\u0017üÇö)ü÷R"), 0, false);
                string cancelLabel = Localization.GetText("", 0, false);

                confirmWindow.SetButtons(proceedLabel, cancelLabel);

                // The result is compared with the proceed label string to see which button was
                // chosen.
                if (confirmWindow.Run(this) == proceedLabel)
                {
                    await SaveAsync();
                }

                return;
            }

            await SaveAsync();
        }

        /// <summary>
        /// Does nothing but close when HasChanges is false; otherwise requires at least one owner,
        /// asks before inviting new accessors, sends visibility and the working list, and closes on
        /// success or shows the error and stays open.
        /// </summary>
        private async Task SaveAsync()
        {
            if (HasChanges())
            {
                // Saving with zero owners is refused with a message and the window stays open.
                if (_accessors.Count(x => x.AccessType == BrainAccessType.Owner) == 0)
                {
                    DesktopApp.Dialogs.ShowMessage(Localization.GetText(Descramble("\\vGA[\\l\u000C4>*'\u001E\u0012\u0013ïÉìõø×Ø\u009Cô¥´½´»\u0086¾\u0098\u008Clb", "Ziãp\u0018\u008Dg(F\u008ES&²Ò\nõ"), 0, false), Localization.GetText("veiscoil/SDZ[uye$}\"Snc", 0, false), new[] { Localization.GetText("veiscoil/t`ollm", 0, false) });
                    return;
                }

                bool hasNewAccessors = HasNewAccessors();

                ServiceResult<bool> result;
                if (hasNewAccessors)
                {
                    var confirmWindow = new CancelOrProceedWindow();
                    confirmWindow.Title = Localization.GetText(Descramble("éÝÚ®¦·ù\u009B\u0081\u0085\u0087¸phyy_FOVI2f\u000C93\u0002\u0002\0\u0014ÓïïçõÍÍáÊÖ°¬\u00A0¾", "\u0083W\u0011Á"), 0, false);
                    confirmWindow.Content = new ThemedLabel(Localization.GetText(Descramble("\u0006 1;1\u0002B6\u001EèüÍäüÍÅóÚ£¢½¦ò\u00A0\u0085\u009F\u009EiucFtBXXVX\u0016?=-\u0003\u001D\u0015", "j\u0087Í\u0082\n"), 1, false));

                    string proceedLabel = Localization.GetText(Descramble("ÔèÐßÝ×î\u0088\u0085", "í\u0018ÂÍÖ"), 0, false);
                    string cancelLabel = Localization.GetText("veiscoil/Ivk`xmfq", 0, false);

                    confirmWindow.SetButtons(proceedLabel, cancelLabel);
                    // Only an explicit cancel stops the save here; any other result proceeds.
                    if (confirmWindow.Run(this) == cancelLabel)
                    {
                        return;
                    }
                }

                ShowOverlay();

                bool isPrivate = (_privateCheckBox.State == CheckBoxState.On);
                bool isAccessListOnly = (_accessListOnlyCheckBox.State == CheckBoxState.On);
                // Access list only wins over private, and neither box on means Public; for example
                // private on and access list only off gives Private.
                BrainVisibility visibility = (isAccessListOnly ? BrainVisibility.AccessListOnly : (isPrivate ? BrainVisibility.Private : BrainVisibility.Public));

                result = await _brain.AccessService.SetBrainAccess(_brain.Id, visibility, _accessors);

                if (result.IsSuccess())
                {
                    // The brain's local visibility setting is updated only when a box differs from
                    // its baseline.
                    if (isPrivate != _wasPrivate || isAccessListOnly != _wasAccessListOnly)
                    {
                        var settingsUpdate = DesktopApp.Services.Get<BrainSettingsUpdate>();
                        settingsUpdate.Initialize(_brain, (string)null, false);
                        settingsUpdate.SetValue(BrainSettingKey.BrainVisibility, visibility.ToString());
                        settingsUpdate.Commit(false);
                    }

                    // Cleared before Close so OnCloseRequested does not ask about the changes just
                    // saved.
                    _confirmClose = false;

                    if (hasNewAccessors)
                    {
                        DesktopApp.Dialogs.ShowMessage(Localization.GetText(Descramble("\u0091µ\u0082\u0086\u009E\u009F.Bj|haXPQQ\u0007.7>\u0011\u001A^:\u001BöÿòýÄüÆÂÑ¡", "ê\u0001ª?8ßß)Eöõ\n"), 0, false), Localization.GetText("veiscoil/gnsd}", 0, false), new[] { Localization.GetText("veiscoil/sauc", 0, false) });
                    }

                    Close();
                }
                else
                {
                    // The overlay is removed so the dialog is usable again after a failed save.
                    HideOverlay();

                    var errorWindow = new CancelOrProceedWindow();
                    errorWindow.Title = Localization.GetText(Descramble("ü²µ¡§ò¶\u0084\u0094\u0080pbmayGoCJP4", "|_\u0010ÍÄQqâ¥"), 0, false);
                    errorWindow.Content = new ThemedLabel(result.Errors.FirstOrDefault() ?? "");

                    errorWindow.SetButtons(Localization.GetText(Descramble("y7=$80K#8", "ÜzrqÒmQÁSdºnå\r"), 0, false));
                    // The error window is run through Application.Invoke with the main window as
                    // parent.
                    Application.Invoke(() =>
                    {
                        errorWindow.Run(WindowManager.MainWindow);
                    }, true);
                }
            }
            else
            {
                // No changes means nothing to send; closing skips the prompt as well.
                _confirmClose = false;
                Close();
            }
        }

        /// <summary>
        /// Returns true to allow closing; before load, or after a save or error close, it never
        /// asks, otherwise it asks only if HasChanges finds edits and closes only on the discard
        /// choice.
        /// </summary>
        protected override bool OnCloseRequested()
        {
            if (!_confirmClose || !_isLoaded)
            {
                return true;
            }

            if (HasChanges())
            {
                var confirmWindow = new CancelOrProceedWindow();
                confirmWindow.Title = Localization.GetText("veiscoil/=sgb~Mt}Xh5529!(%\"N`PN_gi86r*!8(/,o&#/$9", 0, false);
                confirmWindow.Content = new ThemedLabel(Localization.GetText(Descramble("\u0001%26\u000E\u000FA3\u0019íÿÐëÁÎÀôß\u00A0¯¢«ñ³\u0083\u0087\u009Auou[wGCS^1", "d\u0089@\u0017e"), 0, false));

                string discardLabel = Localization.GetText(Descramble("zJ29;5L0\u0015\u0004", "\u001CQ\u0019±Ê"), 0, false);
                string cancelLabel = Localization.GetText(Descramble(";õóúúò\u008DäÞ", "øs1ÛW["), 0, false);

                confirmWindow.SetButtons(discardLabel, cancelLabel);

                if (confirmWindow.Run(this) == discardLabel)
                {
                    return true;
                }

                return false;
            }

            return true;
        }

        #endregion

        #region Control

        /// <summary>
        /// Clears the confirm flag first so OnCloseRequested lets the window close.
        /// </summary>
        private void CloseWithoutConfirm()
        {
            _confirmClose = false;
            Close();
        }

        /// <summary>
        /// Access list only takes priority over private when choosing the description key, matching
        /// the precedence SaveAsync uses for visibility.
        /// </summary>
        private void UpdateDescription()
        {
            string descriptionKey = _accessListOnlyCheckBox.State == CheckBoxState.On
                ? Descramble("ØúôñÍÈóÚ£¢½¦\u0098\u0086\u0099\u0092\u008Aiwz|sM", "¼ëZ\u0085¯pýå»ý")
                : _privateCheckBox.State == CheckBoxState.On
                    ? Descramble("£\u0093ie`nDLnU^!8!\u001D\u0005\u0014\r\u0007\u0015óþø÷ñ", "\u0082EÕY·\u0019ù£-(¯\u009Dz")
                    : "";

            _descriptionLabel.Text = Localization.GetText("" + descriptionKey, 0, false);
        }

        /// <summary>
        /// Rebuilds the access list from _accessors and, for owners, the user and group combos from
        /// entries without access; it returns early before load or after close.
        /// </summary>
        private void RefreshAccessList()
        {
            if (_isClosed || !_isLoaded)
            {
                return;
            }

            // Old combo row counts are taken before new rows are appended, so the loops at the end
            // remove exactly the old rows from the front; for example 3 old plus 2 new rows leaves
            // the 2 new ones after removing row 0 three times.
            _accessStore.Clear();
            var userRowCount = _userStore.RowCount;
            var groupRowCount = _groupStore.RowCount;

            // Sorting by name fixes the order of the rows added below.
            _accessors.Sort((x, y) => x.Name.CompareTo(y.Name));

            BrainAccessor ownAccessor = _accessors.SingleOrDefault(x => x.AccessorId == _brain.CurrentAccessorId);

            // The current user's row always comes first under a localized label, with None if
            // their entry is missing.
            AddAccessRow(_brain.CurrentAccessorId, Localization.GetText("", 0, false), "", (ownAccessor == null ? BrainAccessType.None : ownAccessor.AccessType));
            foreach (var accessor in _accessors.Where(x => x.AccessorId != _brain.CurrentAccessorId))
            {
                if (!accessor.IsPending && accessor.AccessType != BrainAccessType.None)
                {
                    // not pending and with access
                    AddAccessRow(accessor.AccessorId, accessor.Name, accessor.EmailAddress, accessor.AccessType);
                }
                else if (accessor.IsPending && accessor.AccessType != BrainAccessType.None)
                {
                    // pending and with access
                    AddAccessRow(accessor.AccessorId, accessor.EmailAddress + "veiscoil/*~{}\"w$&'pK.d,b-b1O7;]!", accessor.EmailAddress, accessor.AccessType);
                }
            }

            if (_isOwner)
            {
                // Organization users with no access and not groups become add-able choices, sorted
                // by name.
                var users = _accessors.Where(x => x.IsOrganizationUser && x.AccessType == BrainAccessType.None && !x.IsGroup).ToList();
                users.Sort((x, y) => x.Name.CompareTo(y.Name));

                if (users.Count > 0)
                {
                    _userComboBox.Visible = true;
                    _userComboBox.Sensitive = true;

                    // Row 0 is a placeholder with an empty id; the selection handlers ignore index
                    // 0.
                    AddUserRow(Guid.Empty, Localization.GetText("veiscoil/lgcj~}rvdyiq`", 0, false), OrganizationUserType.None);

                    foreach (var user in users)
                    {
                        AddUserRow(user.AccessorId, user.Name, user.BrainAccessorUserType);
                    }
                }
                else
                {
                    _userComboBox.Visible = false;
                    _userComboBox.Sensitive = false;
                }

                var groups = _accessors.Where(x => x.IsOrganizationUser && x.AccessType == BrainAccessType.None && x.IsGroup).OrderBy(x => x.Name).ToList();
                if (groups.Count > 0)
                {
                    _groupComboBox.Visible = true;
                    _groupComboBox.Sensitive = true;

                    AddGroupRow(Guid.Empty, Localization.GetText("veiscoil/JMC_@1l~vbq3ryev+urpixp2_`", 0, false));

                    foreach (var group in groups)
                    {
                        AddGroupRow(group.AccessorId, group.Name);
                    }
                }
                else
                {
                    _groupComboBox.Visible = false;
                    _groupComboBox.Sensitive = false;
                }
            }

            for (int i = 0; i < userRowCount; i += 1)
            {
                _userStore.RemoveRow(0);
            }

            for (int i = 0; i < groupRowCount; i += 1)
            {
                _groupStore.RemoveRow(0);
            }

            // Selecting index 0 shows the placeholder; the selection handlers return early for it.
            _userComboBox.SelectedIndex = 0;
            _groupComboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Appends one list row; known access types get localized text and any other value shows
        /// its enum name.
        /// </summary>
        private void AddAccessRow(Guid accessorId, string name, string email, BrainAccessType accessType)
        {
            var row = _accessStore.AddRow();

            string accessTypeText;
            switch (accessType)
            {
                case BrainAccessType.Owner:
                    accessTypeText = Localization.GetText("veiscoil/4\"2e0 ^ 15::9;)ypw$~/\"`lo}%QRIWINFD8", 0, false);
                    break;

                case BrainAccessType.Write:
                    accessTypeText = Localization.GetText(Descramble("Ws@D@Q\u0013\u0001/;-\"\u0015\u000F\u001C\u0012ÂéòýìÕ\u0083ãÉ«½µ¥", "-è\u0092jåÅy\u0005"), 0, false);
                    break;

                case BrainAccessType.Read:
                    accessTypeText = Localization.GetText("veiscoil/r, t(qwl`7!\\7<*\"(( Nn]RL`M^P'", 0, false);
                    break;

                case BrainAccessType.None:
                    accessTypeText = Localization.GetText("veiscoil/&vqrw$X_W9:9HHT@ksqjd{`G", 0, false);
                    break;

                default:
                    accessTypeText = accessType.ToString();
                    break;
            }

            _accessStore.SetValue(row, _accessorIdField, accessorId);
            _accessStore.SetValue(row, _accessorNameField, name);
            _accessStore.SetValue(row, _accessorEmailField, email);
            _accessStore.SetValue(row, _accessTypeField, accessType);
            _accessStore.SetValue(row, _accessTypeTextField, accessTypeText);
        }

        private void AddUserRow(Guid userId, string name, OrganizationUserType userType)
        {
            var row = _userStore.AddRow();

            _userStore.SetValue(row, _userIdField, userId);
            _userStore.SetValue(row, _userNameField, name);
            _userStore.SetValue(row, _userTypeField, userType);
        }

        private void AddGroupRow(Guid groupId, string name)
        {
            var row = _groupStore.AddRow();
            _groupStore.SetValue(row, _groupIdField, groupId);
            _groupStore.SetValue(row, _groupNameField, name);
        }

        /// <summary>
        /// Builds the string by XORing each char with (seed + i * 7) % 255, where seed is the sum
        /// of the first four key chars; % binds tighter than ^, and a key under four chars throws.
        /// For a seed of 10 the masks run 10, 17, 24 and so on; applying it twice with the same key
        /// returns the input.
        /// </summary>
        private static string Descramble(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Runs the same per-char XOR as Descramble.
        /// </summary>
        private static string DescrambleText(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        #endregion

        #region Events

        /// <summary>
        /// Marks every press and release handled, and opens the context menu only when the event is
        /// a context menu request.
        /// </summary>
        private void OnAccessListButton(object sender, ButtonEventArgs e)
        {
            e.Handled = true;
            if (MouseButtons.IsContextMenuRequest(e))
            {
                ShowAccessContextMenu(e);
            }
        }

        /// <summary>
        /// Shows a per-accessor menu for owners: the email as a disabled header, checked items for
        /// Owner, Write and Read, and Remove, each calling SetAccessType for that row's accessor.
        /// </summary>
        private void ShowAccessContextMenu(ButtonEventArgs e)
        {
            if (!_isLoaded || !_isOwner)
            {
                return;
            }

            // A click below the last row gives a negative index and no menu.
            int row = _accessListView.GetRowAtPosition(e.Position);
            if (row < 0)
            {
                return;
            }

            Menu menu = ContextMenus.Create();
            Guid accessorId = _accessStore.GetValue(row, _accessorIdField);

            BrainAccessor accessor = _accessors.Single(x => x.AccessorId == accessorId);
            menu.Items.Add(new MenuItem(accessor.EmailAddress) { Sensitive = false });

            BrainAccessType currentAccessType = _accessStore.GetValue(row, _accessTypeField);

            CheckBoxMenuItem accessItem = MenuItems.CreateCheckBoxItem(Localization.GetText("veiscoil/_QW^7dt<>`D_X\\=[Y9'Z^]=4<;=," + "\"Ud", 0, false), false);
            // Owner can be granted only to an admin accessor when the app user is an organization
            // admin, or to the current user's own row.
            accessItem.Sensitive = (accessor.BrainAccessorUserType == OrganizationUserType.Admin && DesktopApp.IsOrganizationAdmin) || accessorId == _brain.CurrentAccessorId;

            accessItem.Clicked += (s, args) =>
            {
                SetAccessType(accessorId, BrainAccessType.Owner);
            };

            accessItem.Checked = currentAccessType == BrainAccessType.Owner;
            menu.Items.Add(accessItem);

            accessItem = MenuItems.CreateCheckBoxItem(Localization.GetText("veiscoil/XYS)*z79nn~sqiLBNPUTZPNE;", 0, false), false);
            // Write needs an admin accessor and an organization admin app user.
            accessItem.Sensitive = accessor.BrainAccessorUserType == OrganizationUserType.Admin && DesktopApp.IsOrganizationAdmin;

            accessItem.Clicked += (s, args) =>
            {
                SetAccessType(accessorId, BrainAccessType.Write);
            };

            accessItem.Checked = currentAccessType == BrainAccessType.Write;
            menu.Items.Add(accessItem);

            accessItem = MenuItems.CreateCheckBoxItem(Localization.GetText(Descramble("1\u0015âæþÿ±ãÉÝÏ\u0080»±¾°¤\u008F\u0090\u009Fqz>E{DHVH", "³`ómf0"), 0, false), false);
            // Read and Remove are blocked only on the user's own row when the app user is not an
            // organization admin.
            accessItem.Sensitive = DesktopApp.IsOrganizationAdmin || accessorId != _brain.CurrentAccessorId;

            accessItem.Clicked += (s, args) =>
            {
                SetAccessType(accessorId, BrainAccessType.Read);
            };

            accessItem.Checked = currentAccessType == BrainAccessType.Read;
            menu.Items.Add(accessItem);

            menu.Items.Add(new SeparatorMenuItem());
            var removeItem = new MenuItem(Localization.GetText("veiscoil/0z~%rbls||2&ssZXht#P", 0, false))
            {
                Sensitive = DesktopApp.IsOrganizationAdmin || accessorId != _brain.CurrentAccessorId
            };

            removeItem.Clicked += (s, args) =>
            {
                // Removing sets the type to None rather than deleting the entry, so it leaves the
                // list and, for organization users, returns to the combos.
                SetAccessType(accessorId, BrainAccessType.None);
            };

            menu.Items.Add(removeItem);

            menu.Popup(Content);
        }

        /// <summary>
        /// Every access change goes through here so the working list and displayed rows stay in
        /// step.
        /// </summary>
        private void SetAccessType(Guid accessorId, BrainAccessType accessType)
        {
            _accessors.Single(x => x.AccessorId == accessorId).AccessType = accessType;
            RefreshAccessList();
        }

        /// <summary>
        /// Adds the typed address only if valid, then clears the entry and disables Add until a new
        /// valid address is typed.
        /// </summary>
        private void AddEmailFromEntry()
        {
            if (!EmailValidator.IsValid(_emailEntry.Text))
            {
                return;
            }

            AddAccessorByEmail(_emailEntry.Text);
            _emailEntry.Text = "";
            _addEmailButton.Sensitive = false;
        }

        /// <summary>
        /// Matches email case-insensitively: an entry that already has access just gets its row
        /// selected, one set to None is restored with Read, and an unknown address gets a new
        /// accessor.
        /// </summary>
        private void AddAccessorByEmail(string email)
        {
            BrainAccessor existing = _accessors.SingleOrDefault(x => x.EmailAddress.ToLower() == email.ToLower());
            if (existing != null)
            {
                if (existing.AccessType != BrainAccessType.None)
                {
                    for (int i = 0; i < _accessStore.RowCount; i++)
                    {
                        if (_accessStore.GetValue(i, _accessorEmailField).ToLower() == email.ToLower())
                        {
                            _accessListView.SelectRow(i);
                            // Returns without refreshing, since nothing changed.
                            return;
                        }
                    }
                }
                else
                {
                    existing.AccessType = BrainAccessType.Read;
                }
            }
            else
            {
                _accessors.Add(BrainAccessor.CreateForEmail(_brain.Id, email));
            }

            RefreshAccessList();
        }

        /// <summary>
        /// Grants the chosen organization user Write if they are an admin, else Read, then resets
        /// the combo to the placeholder.
        /// </summary>
        private void OnUserSelected(object sender, EventArgs e)
        {
            // Index 0 is the placeholder and -1 means no selection; both are ignored, as is an
            // empty id.
            if (_userComboBox.SelectedIndex <= 0)
            {
                return;
            }

            Guid userId = _userStore.GetValue(_userComboBox.SelectedIndex, _userIdField);
            if (userId == Guid.Empty)
            {
                return;
            }

            OrganizationUserType userType = _userStore.GetValue(_userComboBox.SelectedIndex, _userTypeField);

            // Reset before SetAccessType rebuilds the store; the resulting selection event hits
            // the index 0 check and returns.
            _userComboBox.SelectedIndex = 0;

            SetAccessType(userId, userType == OrganizationUserType.Admin ? BrainAccessType.Write : BrainAccessType.Read);
        }

        /// <summary>
        /// Grants the chosen group Write access, with the same placeholder and reset handling as
        /// OnUserSelected.
        /// </summary>
        private void OnGroupSelected(object sender, EventArgs e)
        {
            if (_groupComboBox.SelectedIndex <= 0)
            {
                return;
            }

            Guid groupId = _groupStore.GetValue(_groupComboBox.SelectedIndex, _groupIdField);
            if (groupId == Guid.Empty)
            {
                return;
            }

            _groupComboBox.SelectedIndex = 0;
            SetAccessType(groupId, BrainAccessType.Write);
        }

        #endregion
    }
}
