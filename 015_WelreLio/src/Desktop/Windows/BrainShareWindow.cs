/*
 * Shows and edits who may access a brain and whether it is public, then sends the edited list to
 * the server. The constructor builds the widgets and calls InitializeEvents, which wires the
 * handlers and sets provisional values; OnShown then loads the share through the brain's ApiClient
 * and keeps the server list beside an independent editable copy. Context-menu picks, combo
 * selections and added emails only change AccessType entries or add invitations in that copy, then
 * call RefreshLists to rebuild the list and combo stores from it. Saving runs OnSaveRequested and
 * then CommitAsync, and closing runs OnCloseRequested; both compare the copy with the server list
 * through HasChanges. Nothing that reads the lists acts until _isLoaded is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using WelreLio.Client;
using WelreLio.Client.Accounts;
using WelreLio.Core;
using WelreLio.Core.Api;
using WelreLio.Core.Model;
using WelreLio.Core.Model.Sharing;
using WelreLio.Sys;
using Xwt;

namespace WelreLio.Desktop.Windows
{
    /// <summary>
    /// Manage share.
    /// </summary>
    public class BrainShareWindow : DialogWindow
    {
        /// <summary>
        /// Set only after OnShown has received the share. Until then the accessor lists are null,
        /// so RefreshLists, the context menu, saving and the close prompt all return early while it
        /// is false.
        /// </summary>
        private bool _isLoaded;
        /// <summary>
        /// Set by the Closed event. RefreshLists and HideLoading check it because OnShown and
        /// CommitAsync can still resume after the window has gone.
        /// </summary>
        private bool _isClosed;

        /// <summary>
        /// Definition of brainaccessors/groups, as retrieved from the server.
        /// </summary>
        private List<BrainAccessor> _originalAccessors;

        /// <summary>
        /// Current definition of brainaccessors/groups, as edited in the dialog.
        /// </summary>
        private List<BrainAccessor> _currentAccessors;

        /// <summary>
        /// Public state as the server reported it. HasChanges and CommitAsync compare the checkbox
        /// with it to detect a change of public state.
        /// </summary>
        private bool _originalIsPublic;

        /// <summary>
        /// Set when the email entry handled the Enter key, so the following save action is skipped.
        /// </summary>
        private bool _ignoreNextSaveAction;

        /// <summary>
        /// True only when the current accessor's own entry has Creator access. It turns on the
        /// editing controls, the context menu and the user and group combos.
        /// </summary>
        private bool _isCreator;
        /// <summary>
        /// Cleared just before programmatic closes, so that OnCloseRequested lets them through
        /// without asking about unsaved changes.
        /// </summary>
        private bool _confirmOnClose = true;
        private readonly Brain _brain;
        private readonly Canvas _canvas;
        private readonly VBox _loadingOverlay;
        private readonly VBox _mainBox;
        private readonly VBox _accessBox;
        private readonly VBox _accessLabelBox;
        private readonly HBox _shareCheckBoxRow;
        private readonly HBox _descriptionRow;
        private readonly HBox _accessRow;
        private readonly HBox _userComboRow;
        private readonly HBox _publicUrlRow;
        private readonly TextEntry _publicUrlEntry;
        private readonly Button _copyButton;
        private readonly CheckBox _shareCheckBox;
        private readonly Label _shareDescriptionLabel;
        private readonly ComboBox _userComboBox;
        private readonly ComboBox _groupComboBox;
        private readonly ListView _accessorListView;
        private readonly HBox _addEmailRow;
        private readonly TextEntry _emailEntry;
        private readonly Button _addButton;
        private readonly ListStore _userStore;
        private readonly ListStore _groupStore;
        private readonly ListStore _accessorStore;

        /// <summary>
        /// Columns of the three stores. The accessor store holds id, name, email, access type and
        /// its display text; the user store holds name, id and user type; the group store holds id
        /// and name.
        /// </summary>
        private readonly DataField<Guid> _accessorIdField = new DataField<Guid>();
        private readonly DataField<string> _accessorNameField = new DataField<string>();
        private readonly DataField<string> _accessorEmailField = new DataField<string>();
        private readonly DataField<BrainAccessType> _accessTypeField = new DataField<BrainAccessType>();
        private readonly DataField<string> _accessTypeTextField = new DataField<string>();
        private readonly DataField<Guid> _userIdField = new DataField<Guid>();
        private readonly DataField<string> _userNameField = new DataField<string>();
        private readonly DataField<BrainAccessorUserType> _userTypeField = new DataField<BrainAccessorUserType>();
        private readonly DataField<Guid> _groupIdField = new DataField<Guid>();
        private readonly DataField<string> _groupNameField = new DataField<string>();

        /// <summary>
        /// The brain's ApiClient, Id, CurrentAccessorId, Owner and SharingType are read later, so
        /// brain must be fully populated when the window is constructed.
        /// </summary>
        public BrainShareWindow(Brain brain)
        {
            _brain = brain;
            _accessorStore = new ListStore(_accessorIdField, _accessorNameField, _accessorEmailField, _accessTypeField, _accessTypeTextField);
            _userStore = new ListStore(_userNameField, _userIdField, _userTypeField);
            _groupStore = new ListStore(_groupIdField, _groupNameField);

            // The primary button routes to OnSaveRequested. When the caller is not a creator,
            // OnShown disables it through PrimaryButton.
            AddActionButton(Localization.GetText(DecodeLayout("", "v\u008B\u000Cª\u0017Å"), 0, false), OnSaveRequested);
            AddCancelButton();

            _mainBox = new VBox();

            // Read-only public link row. The Copy button puts whatever text the entry holds on the
            // clipboard.
            _publicUrlRow = new HBox();
            _publicUrlRow.PackStart(new TextLabel(Localization.GetText(DecodeLayout("4\u001E\u001Féãô´äÌÆÂÿ¶ª»·¡\u0084\u008D\u0090\u008Fw%E|BkG[W", ""), 0, false)));
            _copyButton = new FlatButton(Localization.GetText(DecodeLayout("ÍùöòÊË\u009Dÿ¥¡»\u0094¯\u0085\u0082\u009C¸bkjen\nh]I9", "Yl\u0082AÙ|àô"), 0, false))
            {
                VerticalPlacement = WidgetPlacement.Center
            };
            _publicUrlEntry = new StyledTextEntry
            {
                ReadOnly = true,
                VerticalPlacement = WidgetPlacement.Center
            };
            _publicUrlEntry.MarginLeft = Platform.IsMac ? 16 : 14;
            _publicUrlRow.PackStart(_publicUrlEntry, true);
            _publicUrlRow.PackStart(_copyButton);
            _mainBox.PackStart(_publicUrlRow);

            _shareCheckBoxRow = new HBox();
            // Starts insensitive. OnShown enables it only for creators once the share has loaded.
            _shareCheckBox = new StyledCheckBox(Localization.GetText(DecodeLayout("Ìæ÷ñËÌ\u009Cü¤®º\u0097®\u0082\u0083\u009F¹cdkfo\rk]TP1\u001D!9\u000E\0\u00136\u001Dæéàé", "\"u+Å"), 0, false))
            {
                Sensitive = false
            };
            _shareCheckBox.MarginLeft = Platform.IsMac ? 80 : 70;
            _shareCheckBoxRow.PackStart(_shareCheckBox);
            _mainBox.PackStart(_shareCheckBoxRow);

            _descriptionRow = new HBox();
            _shareDescriptionLabel = new TextLabel
            {
                Wrap = WrapMode.Word,
                MarginLeft = 18,
                MarginBottom = 20
            };
            // This value replaces the MarginLeft of 18 set in the initializer, so the label lines
            // up under the checkbox.
            _shareDescriptionLabel.MarginLeft = 90;
            _shareDescriptionLabel.WidthRequest = 345;
            _descriptionRow.PackStart(_shareDescriptionLabel);
            _mainBox.PackStart(_descriptionRow);

            // A fixed-width label column sits beside a box that stacks the accessor list, a hint,
            // the user combo, the group combo and the add-email row.
            _accessRow = new HBox();
            _accessLabelBox = new VBox();
            _accessLabelBox.WidthRequest = Platform.IsMac ? 64 : 44;
            _accessLabelBox.PackStart(new TextLabel(Localization.GetText(DecodeLayout("ÍùöòÊË\u009Dÿ¥¡»\u0094¯\u0085\u0082\u009C¸bkjen\n~A\\2\u0006-69\u0010\u0019", ""), 0, false)));
            _accessRow.PackStart(_accessLabelBox, true);

            _accessBox = new VBox();
            _accessorListView = new ListView();
            _accessorListView.DataSource = _accessorStore;
            _accessorListView.Columns.Add(new ListViewColumn(Localization.GetText(DecodeLayout("EanzrC\u0005w])3\u000C'=\n\u00040\u001B\u001CãþçµáÆÜÂÓ«\u008D°¹\u0084\u009B\u009Cº\u0098si\u007F", ""), 0, false), new TextCellView(_accessTypeTextField)));
            _accessorListView.Columns.Add(new ListViewColumn(Localization.GetText(DecodeLayout("\u0014>?\t\u0003\u0014TÄìæâßÖÊÛ×\u0081¤\u00AD°¯\u0090Ä²\u0097lrc{[QEDHj5(&", "\tLb\u0098¨\u00ADú½Íè\u0080"), 0, false), new TextCellView(_accessorNameField)));
            // Both press and release are routed to one handler, and MouseHelper.IsContextMenuClick
            // decides which of them opens the menu.
            _accessorListView.ButtonPressed += OnAccessorListButton;
            _accessorListView.ButtonReleased += OnAccessorListButton;
            _accessBox.PackStart(_accessorListView, true);

            Label hintLabel = new TextLabel(Localization.GetText(DecodeLayout("x*+=78H(\u0010\u0012öËâö÷ËíÐÙ¤»¼ø\u0088\u0097\u008E\u0080°on`", ":æ^¼Ã¤\u0010Îy1OR"), 0, false))
            {
                Wrap = WrapMode.Word,
                MarginBottom = 5
            };
            hintLabel.WidthRequest = 345;
            _accessBox.PackStart(hintLabel);

            // Both combos start hidden. RefreshLists shows them only for creators, and only when
            // at least one organization user or group still has no access.
            _userComboRow = new HBox();
            _userComboBox = new StyledComboBox
            {
                Visible = false,
                ItemsSource = _userStore
            };
            _userComboBox.Views.Add(new TextCellView(_userNameField));
            _userComboBox.SelectionChanged += OnUserSelected;
            _userComboBox.WidthRequest = 230;
            _userComboRow.PackStart(_userComboBox);
            _accessBox.PackStart(_userComboRow);

            _groupComboBox = new StyledComboBox
            {
                Visible = false,
                ItemsSource = _groupStore
            };
            _groupComboBox.Views.Add(new TextCellView(_groupNameField));
            _groupComboBox.SelectionChanged += OnGroupSelected;
            _accessBox.PackStart(_groupComboBox);

            _addEmailRow = new HBox();
            // Starts disabled. The entry's Changed handler enables it only while the text passes
            // EmailValidator.
            _addButton = new FlatButton(Localization.GetText(DecodeLayout("", "-\u000Fã\u000B2¥çVU\u0081"), 0, false))
            {
                VerticalPlacement = WidgetPlacement.Center,
                Sensitive = false
            };
            _emailEntry = new StyledTextEntry
            {
                VerticalPlacement = WidgetPlacement.Center,
                PlaceholderText = Localization.GetText(DecodeLayout("µ\u0091akar2fNXL}4,=5#\n\u0013\u0012\rö¢ÒþÅýÜÓÏ\u0092¢³\u009C\u008D\u0086\u0087\u0099", "î\n\u0089o"), 0, false)
            };
            _emailEntry.Changed += (sender, e) =>
                {
                    _addButton.Sensitive = EmailValidator.IsValid(_emailEntry.Text);
                };
            _emailEntry.MarginLeft = Platform.IsMac ? 2 : 0;
            _addEmailRow.PackStart(_emailEntry, true);
            _addEmailRow.PackStart(_addButton);
            _accessBox.PackStart(_addEmailRow);

            _accessRow.PackStart(_accessBox, true);
            _mainBox.PackStart(_accessRow, true);

            // The spinner sits in a half-transparent overlay that ShowLoading lays over the whole
            // canvas while server calls run.
            LoadingSpinner spinner = new LoadingSpinner();
            spinner.HorizontalPlacement = WidgetPlacement.Center;
            spinner.VerticalPlacement = WidgetPlacement.Center;

            _loadingOverlay = new VBox();
            _loadingOverlay.BackgroundColor = UiHelper.WithAlpha(Palette.Background, 0.5);
            _loadingOverlay.PackStart(spinner, true);

            // A Canvas hosts the main box so that the loading overlay can be placed on top of it.
            // OnCanvasBoundsChanged keeps the main box filling the canvas.
            _canvas = new Canvas();
            _canvas.AddChild(_mainBox);
            _canvas.BoundsChanged += OnCanvasBoundsChanged;

            Height = 460;
            Width = 460;
            Content = _canvas;
            // The brain name is passed as the format argument of the localized title.
            Title = Localization.GetText(DecodeLayout("", ".4\u0005^SÒ\u009D6ÅÒ"), new[] { brain.Name });
            // Loading starts only when the window is shown, so construction never waits on the
            // server.
            Shown += OnShown;
            Closed += (sender, e) =>
                {
                    _isClosed = true;
                };

            // Runs after every widget exists, because it reads and wires the checkbox, entries and
            // buttons created above.
            InitializeEvents();
        }

        /// <summary>
        /// The overlay is a child of the canvas only while loading is shown, so it is disposed here
        /// explicitly before the base disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            _loadingOverlay.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// This is an async void event handler. The await lets the dialog stay responsive, and the
        /// _isClosed checks downstream cover a window that closes before the response arrives.
        /// </summary>
        private async void OnShown(object sender, EventArgs e)
        {
            ShowLoading();

            BrainShare share = await _brain.ApiClient.GetShareAsync(_brain.Id);

            // On a failed load, the first error is shown and the window closes without the
            // unsaved-changes prompt, because _isLoaded is still false.
            if (share.HasErrors())
            {
                App.Notifications.ShowMessage(Localization.GetText(Decode("\u0015%,\n\u001E])äúùóïöÎÃÌ¥´º\u0093½\u008A\u0086\u0094\u009CTnzyy", ""), 0, false), share.Errors[0]);
                CloseWithoutConfirmation();
                return;
            }

            // Replaces the provisional URL from InitializeEvents with the one the server returned.
            _publicUrlEntry.Text = share.PublicUrl;
            _originalAccessors = share.BrainAccessors;

            // A JSON round-trip creates new BrainAccessor objects, so edits to the current list
            // never change _originalAccessors. HasChanges depends on the two lists being
            // independent.
            _currentAccessors = JsonConvert.DeserializeObject<List<BrainAccessor>>(JsonConvert.SerializeObject(share.BrainAccessors));

            //we must make sure the selected brain id is in there, otherwise something is wrong, so no need to make sure it's not null
            BrainAccessor currentSelectedBrain = _currentAccessors.Single(item => item.AccessorId == _brain.CurrentAccessorId);

            _isCreator = currentSelectedBrain.AccessType == BrainAccessType.Creator;

            // For a non-creator, every way of editing is disabled, and only viewing and copying
            // the link remain.
            if (!_isCreator)
            {
                _userComboBox.Sensitive = false;
                _addEmailRow.Sensitive = false;
                _addButton.Sensitive = false;
                PrimaryButton.Sensitive = false;
            }

            _shareCheckBox.Sensitive = _isCreator;
            // Overrides the provisional checkbox state from InitializeEvents with the server's
            // IsPublic. The Toggled handler refreshes the description text.
            _shareCheckBox.State = share.IsPublic ? CheckBoxState.On : CheckBoxState.Off;
            _originalIsPublic = share.IsPublic;
            UpdateShareDescription();

            // Must be set before RefreshLists, which returns immediately while the flag is false.
            _isLoaded = true;

            RefreshLists();
            HideLoading();
        }

        /// <summary>
        /// Runs from the constructor, before any data has loaded. The checkbox state and URL it
        /// sets are provisional until OnShown replaces them.
        /// </summary>
        private void InitializeEvents()
        {
            UpdateShareDescription();
            _shareCheckBox.State = _brain.SharingType == BrainSharingType.Reader ? CheckBoxState.On : CheckBoxState.Off;

            _shareCheckBox.Toggled += (sender, e) =>
                {
                    UpdateShareDescription();
                };

            // Finds the brain owner's account, then the single connection to that account's
            // server, to read IsSharingRestricted. Single requires exactly one matching
            // connection.
            Account account = App.AccountManager.Accounts.SingleOrDefault(item => item.Id == _brain.Owner.AccountId);
            bool isSharingRestricted = App.AccountManager.GetConnections()
                .Single(connection => ((ServerConnection)connection).ServerId == account.ServerId)
                .IsSharingRestricted;

            // Provisional link built from the web base URL, a fixed path segment and the brain id.
            _publicUrlEntry.Text = Connection.WebBaseUrl + Decode("\u0015\u000Cäåýé\u008E", "Qâ\u0086¼)`'Q") + _brain.Id.ToString();

            _copyButton.Clicked += (sender, e) =>
                {
                    Clipboard.SetText(_publicUrlEntry.Text);
                };

            // Under restricted sharing the add-email row is hidden, and the return skips wiring
            // the Add button and the Enter key, so no email invitations can be made.
            if (isSharingRestricted)
            {
                _addEmailRow.Visible = false;
                return;
            }

            _addButton.Clicked += (sender, e) =>
                {
                    AddEmailFromEntry();
                };

            // Enter with non-empty text adds the email and sets _ignoreNextSaveAction, so the save
            // action that the same key press can trigger is skipped once. The flag is set even
            // when AddEmailFromEntry rejects the text.
            _emailEntry.KeyPressed += (sender, e) =>
                {
                    if (_emailEntry.Text.Length > 0)
                    {
                        if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
                        {
                            _ignoreNextSaveAction = true;
                            AddEmailFromEntry();
                        }
                    }
                };
        }

        /// <summary>
        /// XORs each character with (seed + index * 7) % 255, where seed is the sum of the key's
        /// first four characters truncated to a char. Because % binds tighter than ^, a seed of 100
        /// at index 2 gives a mask of 114. Applying the transform twice with the same key restores
        /// the text.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] characters = text.ToCharArray();
            for (int index = 0; index < characters.Length; index++)
            {
                characters[index] = (char)(characters[index] ^ (seed + index * 7) % 255);
            }
            return new string(characters);
        }

        /// <summary>
        /// Applies the same character transform as Decode. It is used for the texts that build the
        /// constructor's layout.
        /// </summary>
        private static string DecodeLayout(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] characters = text.ToCharArray();
            for (int index = 0; index < characters.Length; index++)
            {
                characters[index] = (char)(characters[index] ^ (seed + index * 7) % 255);
            }
            return new string(characters);
        }

        /// <summary>
        /// The address is checked again here because both the Enter key and the save path call this
        /// method without the Add button's gate. Clearing the entry also disables the button again.
        /// </summary>
        private void AddEmailFromEntry()
        {
            if (!EmailValidator.IsValid(_emailEntry.Text))
            {
                return;
            }

            AddEmail(_emailEntry.Text);
            _emailEntry.Text = "";
            _addButton.Sensitive = false;
        }

        /// <summary>
        /// Passes 0 to GetText when the checkbox is on and 1 when it is off, so the description
        /// follows each toggle.
        /// </summary>
        private void UpdateShareDescription()
        {
            _shareDescriptionLabel.Text = Localization.GetText(Decode("ÝÉÆÂÚÛí\u008Fµ±«¤\u009F\u0095\u0092mKr{zU^\u001Ak7+<>=$\u000F\u0010\u001FòûÆøûË", "."), _shareCheckBox.State == CheckBoxState.On ? 0 : 1, false);
        }

        private void CloseWithoutConfirmation()
        {
            _confirmOnClose = false;
            Close();
        }

        /// <summary>
        /// Rebuilds the accessor list, and for creators the user and group combos, from
        /// _currentAccessors. Every edit ends here, so the display always reflects the copy and
        /// never the server list.
        /// </summary>
        private void RefreshLists()
        {
            if (_isClosed || !_isLoaded)
            {
                return;
            }

            // The accessor store is cleared first. The combo stores are cleared only at the end,
            // so their old row counts are recorded now.
            _accessorStore.Clear();

            // New rows are appended after the old ones, so removing row 0 as many times as the
            // recorded count later drops exactly the previous rows.
            int userRowCount = _userStore.RowCount;
            int groupRowCount = _groupStore.RowCount;

            /* add the brainAccessors*/
            _currentAccessors.Sort((first, second) => first.Name.CompareTo(second.Name));

            //retrieve currentSelectedBrain
            BrainAccessor currentSelectedBrain = _currentAccessors.SingleOrDefault(item => item.AccessorId == _brain.CurrentAccessorId);

            //add the definition in the list for the current brain
            AddAccessorRow(_brain.CurrentAccessorId,
                           Localization.GetText(Decode("jx}!\u00003\u001582", "m\u0081»»\u0010NC"), 0, false), string.Empty,
                           currentSelectedBrain == null ? BrainAccessType.None : currentSelectedBrain.AccessType);

            //add all the other brain, they go in the Users / request access list depending on their type.
            foreach (BrainAccessor accessor in
                _currentAccessors.Where(brainAccessors => brainAccessors.AccessorId != _brain.CurrentAccessorId))
            {
                // Entries with AccessType None are left out of the list. Removing an accessor
                // through the menu therefore only hides it, and the entry stays in
                // _currentAccessors.
                if (!accessor.IsPending && accessor.AccessType != BrainAccessType.None)
                {
                    AddAccessorRow(accessor.AccessorId, accessor.Name, accessor.EmailAddress, accessor.AccessType);
                }
                else if (accessor.IsPending && accessor.AccessType != BrainAccessType.None)
                {
                    // Pending invitations show the email address followed by a localized suffix,
                    // because an invited address has no account name yet.
                    AddAccessorRow(accessor.AccessorId, accessor.EmailAddress + Decode("ÃÂ¡\u009Dncg{{\n", "\u0013ê\u0097Nn\u000BVO4"), accessor.EmailAddress, accessor.AccessType);
                }
            }

            // Non-creators get no combo rows. The removal loops below still empty any rows left
            // from earlier.
            if (_isCreator)
            {
                //Retrieve all user accesses into a list.
                List<BrainAccessor> users = _currentAccessors
                    .Where(item => item.IsOrganizationUser && item.AccessType == BrainAccessType.None && !item.IsGroup)
                    .ToList();
                users.Sort((first, second) => first.Name.CompareTo(second.Name));

                // The first row is a placeholder with Guid.Empty, which the selection handlers
                // ignore. For example, two users without access give three rows, and index 0 stays
                // the prompt.
                if (users.Count > 0)
                {
                    _userComboBox.Visible = true;
                    _userComboBox.Sensitive = true;
                    AddUserRow(Guid.Empty, Localization.GetText(Decode("ÇãðôðÁ\u0083ñß«½\u0092¥¿\u008C\u0082²\u0099alcd0dHWo2-=", "\u000B\u0011[\u000C^ï®Áù\u000F44"), 0, false), BrainAccessorUserType.None);
                    foreach (BrainAccessor user in users)
                    {
                        AddUserRow(user.AccessorId, user.Name, user.BrainAccessorUserType);
                    }
                }
                else
                {
                    _userComboBox.Visible = false;
                    _userComboBox.Sensitive = false;
                }

                // Groups are chosen the same way as users, sorted by OrderBy instead of an
                // in-place Sort.
                List<BrainAccessor> groups = _currentAccessors
                    .Where(item => item.IsOrganizationUser && item.AccessType == BrainAccessType.None && item.IsGroup)
                    .OrderBy(item => item.Name)
                    .ToList();

                if (groups.Count > 0)
                {
                    _groupComboBox.Visible = true;
                    _groupComboBox.Sensitive = true;

                    AddGroupRow(Guid.Empty, Localization.GetText(Decode("SwD@\\]o\r+?)&\u0019\u0013\u0010îÆíöùÐÙ\u009FùÛ¢\u008A¦´\u0097\u0099", "ÇPô\n\u008A\u0010:±HJa.îj"), 0, false));
                    foreach (BrainAccessor group in groups)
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

            //clear the lists
            for (int index = 0; index < userRowCount; index++)
            {
                _userStore.RemoveRow(0);
            }

            for (int index = 0; index < groupRowCount; index++)
            {
                _groupStore.RemoveRow(0);
            }

            // Resets both combos to the placeholder row. The resulting SelectionChanged calls see
            // index 0 and return without changing anything.
            _userComboBox.SelectedIndex = 0;
            _groupComboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Add a brain accessor entry in the ListStore representing the accessor list.
        /// </summary>
        /// <param name="accessorId">Brain accessor ID.</param>
        /// <param name="name">Brain accessor name.</param>
        /// <param name="emailAddress">Brain accessor email address.</param>
        /// <param name="accessType">type of access</param>
        private void AddAccessorRow(Guid accessorId, string name, string emailAddress, BrainAccessType accessType)
        {
            // The row is added first and then filled field by field. An AccessType outside the
            // four handled cases is shown by its enum name.
            int row = _accessorStore.AddRow();

            string convertedAccessType;
            switch (accessType)
            {
                case BrainAccessType.Creator:
                    convertedAccessType = Localization.GetText(Decode("ӜФճߏӪ", "jB"), 0, false);
                    break;
                case BrainAccessType.Contributor:
                    convertedAccessType = Localization.GetText(Decode("3݆ױ׾ڈ", "8®\u008A¹\u0017"), 0, false);
                    break;
                case BrainAccessType.Reader:
                    convertedAccessType = Localization.GetText(Decode("7YUԣٯɽ", "\u0018UÅ\r\u009D·t"), 0, false);
                    break;
                case BrainAccessType.None:
                    convertedAccessType = Localization.GetText(Decode("³\u0097ga{|\u000ClT^J\u0007>23\u000F)\u000C\u0015\u0018÷ø¼×ÏæÍÖÙ°¹", "¥o\u0002ày\t\r¿g~\\ý@Ü"), 0, false);
                    break;
                default:
                    convertedAccessType = accessType.ToString();
                    break;
            }

            _accessorStore.SetValue(row, _accessorIdField, accessorId);
            _accessorStore.SetValue(row, _accessorNameField, name);
            _accessorStore.SetValue(row, _accessorEmailField, emailAddress);
            _accessorStore.SetValue(row, _accessTypeField, accessType);
            _accessorStore.SetValue(row, _accessTypeTextField, convertedAccessType);
        }

        /// <summary>
        /// Add a brain accessor entry in the ListStore representing the organization users.
        /// </summary>
        /// <param name="accessorId">Brain accessor ID.</param>
        /// <param name="name">Brain accessor name.</param>
        /// <param name="userType">type of user</param>
        private void AddUserRow(Guid accessorId, string name, BrainAccessorUserType userType)
        {
            int row = _userStore.AddRow();
            _userStore.SetValue(row, _userIdField, accessorId);
            _userStore.SetValue(row, _userNameField, name);
            _userStore.SetValue(row, _userTypeField, userType);
        }

        /// <summary>
        /// Add a brain accessor entry in the ListStore representing the organization groups.
        /// </summary>
        /// <param name="accessorId">Brain accessor ID.</param>
        /// <param name="name">Brain accessor name.</param>
        private void AddGroupRow(Guid accessorId, string name)
        {
            int row = _groupStore.AddRow();
            _groupStore.SetValue(row, _groupIdField, accessorId);
            _groupStore.SetValue(row, _groupNameField, name);
        }

        /// <summary>
        /// Marking the event handled stops the default list handling for both press and release.
        /// </summary>
        private void OnAccessorListButton(object sender, ButtonEventArgs args)
        {
            args.Handled = true;
            if (MouseHelper.IsContextMenuClick(args))
            {
                ShowAccessorMenu(args);
            }
        }

        private void ShowAccessorMenu(ButtonEventArgs args)
        {
            // The menu is only for creators and only after the share has loaded.
            if (!_isLoaded || !_isCreator)
            {
                return;
            }

            int row = _accessorListView.GetRowAtPosition(args.Position);

            //No row in the list at the position clicked, nothing else to do.
            if (row < 0)
            {
                return;
            }

            Menu menu = MenuFactory.CreateMenu();

            //elements necessary to display the menu item correctly
            Guid accessorId = _accessorStore.GetValue(row, _accessorIdField);
            // The accessor is found again in _currentAccessors by the row's id, so the menu
            // reflects the editable copy, including invitations not yet saved.
            BrainAccessor accessor = _currentAccessors.Single(item => item.AccessorId == accessorId);

            //Create the main item containing the account email.
            MenuItem emailItem = new MenuItem(accessor.EmailAddress)
                                     {
                                         Sensitive = false
                                     };
            menu.Items.Add(emailItem);

            //We first decide what is the type of access to display, according to what is currently defined.
            BrainAccessType currentAccessType = _accessorStore.GetValue(row, _accessTypeField);

            CheckBoxMenuItem accessItem = MenuItemFactory.CreateCheckBoxItem(Localization.GetText(Decode("ó×¤\u00A0¼½Ï\u00AD\u008B\u009F\u0089G~rsOiLUX78|\u0018\u0004\n\u0007\u001B\u0015ðþãùëÉß", "¡¨I$»\u0093ò"), 0, false), false);
            // Creator can be given only to a licensed user by an organization admin. The current
            // accessor's own Creator item stays enabled so it can be re-checked.
            accessItem.Sensitive = (accessor.BrainAccessorUserType == BrainAccessorUserType.Licensed && App.IsOrganizationAdmin) || accessorId == _brain.CurrentAccessorId;
            accessItem.Clicked += (sender, e) =>
                {
                    SetAccessType(accessorId, BrainAccessType.Creator);
                };
            accessItem.Checked = currentAccessType == BrainAccessType.Creator;
            menu.Items.Add(accessItem);

            accessItem = MenuItemFactory.CreateCheckBoxItem(Localization.GetText(Decode("RtEG]^n\u0002*<(!\u0018\u0010\u0011\u0011Çî÷þÑÚ\u009EàÌ¬¸¶¨", "«eË9"), 0, false), false);
            // Contributor is enabled only for licensed users when the app reports an organization
            // admin.
            accessItem.Sensitive = accessor.BrainAccessorUserType == BrainAccessorUserType.Licensed && App.IsOrganizationAdmin;
            accessItem.Clicked += (sender, e) =>
                {
                    SetAccessType(accessorId, BrainAccessType.Contributor);
                };
            accessItem.Checked = currentAccessType == BrainAccessType.Contributor;
            menu.Items.Add(accessItem);

            accessItem = MenuItemFactory.CreateCheckBoxItem(Localization.GetText(Decode("©\u009D\u009Aoev6ZBD@y0(99\u001F\u0006\u000F\u0016\tò¦ÝóüÀÎÀ", "Ò\u0003^¹#;\u00ADý@P"), 0, false), false);
            // Reader and Remove are always enabled on other rows. On the current accessor's own
            // row they are enabled only for organization admins, so a non-admin creator cannot
            // lower their own access here.
            accessItem.Sensitive = App.IsOrganizationAdmin || accessorId != _brain.CurrentAccessorId;
            accessItem.Clicked += (sender, e) =>
                {
                    SetAccessType(accessorId, BrainAccessType.Reader);
                };
            accessItem.Checked = currentAccessType == BrainAccessType.Reader;
            menu.Items.Add(accessItem);

            menu.Items.Add(new SeparatorMenuItem());

            // Remove sets AccessType to None rather than deleting the entry. That keeps every
            // original accessor in _currentAccessors, which HasChanges relies on.
            MenuItem removeItem = new MenuItem(Localization.GetText(Decode("ÙÍÊÞÖ§é\u008B±µ\u0097¨\u0083\u0099iiOv\u007FFYB\u0016m# ;-\u0007", ""), 0, false))
                                      {
                                          Sensitive = App.IsOrganizationAdmin || accessorId != _brain.CurrentAccessorId
                                      };
            removeItem.Clicked += (sender, e) =>
                {
                    SetAccessType(accessorId, BrainAccessType.None);
                };
            menu.Items.Add(removeItem);

            menu.Popup(Content);
        }

        /// <summary>
        /// Single requires exactly one entry with this id. It changes the copy only, and the server
        /// sees the change when the share is committed.
        /// </summary>
        private void SetAccessType(Guid accessorId, BrainAccessType accessType)
        {
            _currentAccessors.Single(item => item.AccessorId == accessorId).AccessType = accessType;
            RefreshLists();
        }

        private void AddEmail(string email)
        {
            // Matches email addresses without regard to case. The current accessor's own row has
            // an empty email in the store, so it never matches a typed address.
            BrainAccessor existingAccessor = _currentAccessors.SingleOrDefault(item => item.EmailAddress.ToLower() == email.ToLower());

            if (existingAccessor != null)
            {
                // An address that already has access is only selected in the list, and the method
                // returns without a refresh.
                if (existingAccessor.AccessType != BrainAccessType.None)
                {
                    for (int row = 0; row < _accessorStore.RowCount; row++)
                    {
                        if (_accessorStore.GetValue(row, _accessorEmailField).ToLower() == email.ToLower())
                        {
                            _accessorListView.SelectRow(row);
                            return;
                        }
                    }
                }
                else
                {
                    // A known organization entry without access is given Reader, instead of adding
                    // a second entry for the same address.
                    existingAccessor.AccessType = BrainAccessType.Reader;
                }
            }
            else
            {
                // An unknown address becomes a new invitation entry. HasNewAccessors then reports
                // it, which brings up the invitation prompt when saving.
                _currentAccessors.Add(BrainAccessor.CreateInvitation(_brain.Id, email));
            }

            RefreshLists();
        }

        /// <summary>
        /// An index of 0 or less is the placeholder or no selection. The Guid.Empty check also
        /// guards the placeholder row.
        /// </summary>
        private void OnUserSelected(object sender, EventArgs e)
        {
            if (_userComboBox.SelectedIndex <= 0)
            {
                return;
            }

            Guid accessorId = _userStore.GetValue(_userComboBox.SelectedIndex, _userIdField);
            if (accessorId == Guid.Empty)
            {
                return;
            }

            BrainAccessorUserType userType = _userStore.GetValue(_userComboBox.SelectedIndex, _userTypeField);
            // The selection is reset before SetAccessType rebuilds the stores. The
            // SelectionChanged this raises returns early at index 0.
            _userComboBox.SelectedIndex = 0;
            // Licensed users are given Contributor and all others Reader. Once given access, the
            // user no longer qualifies for the combo on the next refresh.
            SetAccessType(accessorId, userType == BrainAccessorUserType.Licensed ? BrainAccessType.Contributor : BrainAccessType.Reader);
        }

        private void OnGroupSelected(object sender, EventArgs e)
        {
            if (_groupComboBox.SelectedIndex <= 0)
            {
                return;
            }

            Guid accessorId = _groupStore.GetValue(_groupComboBox.SelectedIndex, _groupIdField);
            if (accessorId == Guid.Empty)
            {
                return;
            }

            _groupComboBox.SelectedIndex = 0;
            // Groups are always added as Contributor, whatever their members' license.
            SetAccessType(accessorId, BrainAccessType.Contributor);
        }

        /// <summary>
        /// Manage what happens if the save button is pressed depending on the content of the email Text Entry.
        /// </summary>
        private async void OnSaveRequested()
        {
            //prevent saving when the Enter key was already handled by the email entry.
            if (_ignoreNextSaveAction || !_isLoaded)
            {
                // The flag covers exactly one skipped save and is cleared here. The same early
                // return also ignores save before the share has loaded.
                _ignoreNextSaveAction = false;
                return;
            }

            // Text in the email entry is handled first. A valid address is added and the save
            // continues, a non-blank invalid one shows a message and stops, and whitespace alone
            // is ignored.
            if (_emailEntry.Text.Length > 0)
            {
                if (EmailValidator.IsValid(_emailEntry.Text))
                {
                    AddEmailFromEntry();
                }
                else if (_emailEntry.Text.Trim().Length > 0)
                {
                    App.Notifications.ShowMessage(
                        Localization.GetText(Decode("²\u0094d`|}\u000FmK_I\u0006930\u000E&\r\u0016\u0019ðù¿ÕúÕÞÕÜ§\u009D¹£²\u0080", "*K'Z\u001A²Í`"), 0, false),
                        Localization.GetText(Decode("ãÇÔÐ¬\u00ADÿ\u009D»\u008F\u0099¶\u0089bc\u007FY|EHGHl\0>!?\t\u0005\u0017?ìéæúÜÀÏÀÜ³´", "\u0001¥±OÔ\u0007"), 0, false),
                        new[] { Localization.GetText(Decode("³\u008Dtsa{2la", "XvhK]Djj"), 0, false) });
                    return;
                }
            }

            // Confirmation is asked when the current accessor's entry is gone, or when a creator
            // has moved their own entry away from Creator. Either way they lose control of the
            // share after saving.
            BrainAccessor brainAccess = _currentAccessors.SingleOrDefault(item => item.AccessorId == _brain.CurrentAccessorId);

            if (brainAccess == null || (brainAccess.AccessType != BrainAccessType.Creator && _isCreator))
            {
                ConfirmDialog confirmDialog = new ConfirmDialog();
                if (brainAccess == null)
                {
                    confirmDialog.Title = Localization.GetText(Decode("", "<\u001BAó_¹R¢ »"), 0, false);
                    confirmDialog.Content = new TextLabel(Localization.GetText(Decode("", "\u0091¨Ë¦-O"), 0, false));
                }
                else
                {
                    confirmDialog.Title = Localization.GetText(Decode("\u0001%26\u000E\u000FA3\u0019íÿÐëÁÎÀôß\u00A0¯¢«ñ«\u0088\u0087\u0088bmtLvRAQ", "ä\rN\u0005óüíã\u00A0"), 0, false);
                    confirmDialog.Content = new TextLabel(Localization.GetText(Decode("۩۝ܭؿչɹڔےӓ߱҃ҵָ֋Ӽڸৈ‧਱բڿԨ׽ٿ", "\u0091E\n£$él"), 0, false));
                }

                string okayButton = Localization.GetText(Decode("VnV]_Y\u0010\u001C) ", "i@e\u0005F^&"), 0, false);
                string cancelButton = Localization.GetText(Decode("۲܉ۊߔп׸Ә׷", "Ӱ࡙"), 0, false);

                confirmDialog.SetButtons(okayButton, new[] { cancelButton });

                // Commits only when the OK text is returned. Any other answer leaves the dialog
                // open with the edits kept.
                if (confirmDialog.Run(this) == okayButton)
                {
                    await CommitAsync();
                }

                return;
            }

            await CommitAsync();
        }

        /// <summary>
        /// Determines if some changes have been happening.
        /// </summary>
        /// <returns></returns>
        private bool HasChanges()
        {
            // The public flag is compared first, and a change there is enough to report changes.
            if (_shareCheckBox.State == CheckBoxState.On != _originalIsPublic)
            {
                return true;
            }

            // Single requires every original accessor to still exist in the copy. This holds
            // because edits only change AccessType or append entries.
            foreach (BrainAccessor originalEntry in _originalAccessors)
            {
                if (_currentAccessors.Single(item => item.AccessorId == originalEntry.AccessorId).AccessType != originalEntry.AccessType)
                {
                    return true;
                }
            }

            // An invitation that was added and then removed has AccessType None and does not count
            // as a change.
            return HasNewAccessors();
        }

        /// <summary>
        /// An entry is new when it has some access and no entry with its id exists in the server
        /// list. It is used both as a change test and to decide on the invitation prompt.
        /// </summary>
        private bool HasNewAccessors()
        {
            foreach (BrainAccessor currentEntry in _currentAccessors)
            {
                if (currentEntry.AccessType != BrainAccessType.None
                    && _originalAccessors.SingleOrDefault(item => item.AccessorId == currentEntry.AccessorId) == null)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Transaction committing routine.
        /// </summary>
        /// <returns></returns>
        private async Task CommitAsync()
        {
            // With no changes, the window just closes, bypassing the close prompt.
            if (HasChanges())
            {
                //Not much point in continuing if there are no owner of a brain.
                if (_currentAccessors.Count(item => item.AccessType == BrainAccessType.Creator) == 0)
                {
                    App.Notifications.ShowMessage(
                        Localization.GetText(Decode("ñÕ¢¦¾¿ñ£\u0089\u009D\u008FAxpqqgNW^1:~\u001A;\u0016\u001F\u0012\u001DäÜæâñÁ", "\u0007¤Ò7S\u009C¨"), 0, false),
                        Localization.GetText(Decode("¡\u0085\u0092\u0096mn>RzLXqH !!\u0017>\u0007\u000E\u0001\n®ÉáÔøÎÃßËú¾¤§¯", "çM¥\u000BnQc\u001Fî×"), 0, false),
                        new[] { Localization.GetText(Decode("\u00AD\u0083\u0089qc}4nc", "[Y(\u0013ä\u000C[¡&«"), 0, false) });
                    return;
                }

                // Computed once so that the same answer decides both the confirmation before
                // saving and the notice after it.
                bool hasNewAccessors = HasNewAccessors();

                if (hasNewAccessors)
                {
                    ConfirmDialog invitationDialog = new ConfirmDialog();
                    invitationDialog.Title = Localization.GetText(Decode("8êëý÷ø\u0088èÐÒ¶\u008B¢¶·\u008B\u00AD\u0090\u0099gzc9]JBUS3%\u001C><\u0016\u0002\u001C\u001EÐõçãý×Ï", "³´\u001Eõ\u0087"), 0, false);
                    invitationDialog.Content = new TextLabel(Localization.GetText(Decode("ÚÌÍßÕ¦æ\u008A²´\u0090©\u0080\u0098hfNu~AXA\u0017\u0003( 35\u0011\u0007\"\u0010\u001EôäúüòÛÙÁß±©", "Ë;BU5Mxàð#"), 1, false));
                    string okayButton = Localization.GetText(Decode("mCI0$<w/,", ""), 0, false);
                    string cancelButton = Localization.GetText(Decode("*\u001A\u0002\tëå¼ÚÁÉÍÐÐ", "77Ë.«µ1õ"), 0, false);

                    invitationDialog.SetButtons(okayButton, new[] { cancelButton });
                    // Only the cancel answer aborts. The copy keeps its edits, so the user can
                    // adjust and save again.
                    if (invitationDialog.Run(this) == cancelButton)
                    {
                        return;
                    }
                }

                //Put a saving icon to improve user experience,
                ShowLoading();
                // Sends the public flag and the whole current list, including entries set to None
                // and new invitations, rather than only the changed entries.
                ShareUpdateResult result = await _brain.ApiClient.UpdateShareAsync(_brain.Id, _shareCheckBox.State == CheckBoxState.On, _currentAccessors);

                // The local ShareStatus setting is written only when the public state changed,
                // storing Reader for public and None otherwise.
                if (result.IsSuccess())
                {
                    //we only update welrelio settings if we changed the share state
                    if (_shareCheckBox.State == CheckBoxState.On != _originalIsPublic)
                    {
                        BrainSettingsDAO brainSettingsDao = App.Services.Resolve<BrainSettingsDAO>();
                        brainSettingsDao.Initialize(_brain);
                        BrainSharingType TypeToSendToApi;

                        if (_shareCheckBox.State == CheckBoxState.On)
                        {
                            TypeToSendToApi = BrainSharingType.Reader;
                        }
                        else
                        {
                            TypeToSendToApi = BrainSharingType.None;
                        }

                        List<BrainSetting> settings = brainSettingsDao.Load().Settings;
                        brainSettingsDao.SetValue(settings, BrainSettingKey.ShareStatus, TypeToSendToApi.ToString());
                        brainSettingsDao.Save(false);
                    }

                    //This closes the window and by pass the close confirmation
                    _confirmOnClose = false;
                    // The invitation notice is shown before the window closes.
                    if (hasNewAccessors)
                    {
                        App.Notifications.ShowMessage(
                            Localization.GetText(Decode("¸mj~vG\tkQU7\u0008#96\u0008,\u0017\u0018çúã¹ÓÀßÀÛ¦\u00AD\u009B¿©\u0088\u008E", "Рߞֹ𖃋¿ḥῧ&"), 0, false),
                            Localization.GetText(Decode("ÈúûÍÇÈ\u0098ø\u00A0¢¦\u009B\u0092\u0086\u0087\u009B½ghwjS\tkX]*&\"\u0019-\u0003/\u0011\u0012ìîÃòðÑ", "Á$u11\u00809\u001Dn"), 0, false),
                            new[] { Localization.GetText(Decode("¶\u008Ew~~v1if", "n䢊AIO"), 0, false) });
                    }

                    Close();
                }
                else
                {
                    // On failure the overlay is removed and the window stays open with the edits
                    // intact. The first server error, or an empty text when there is none, is
                    // shown in a dialog.
                    HideLoading();

                    ConfirmDialog errorDialog = new ConfirmDialog();
                    errorDialog.Title = Localization.GetText(Decode("M}drV\u0005gW%?>0?\u0017\u000F\u0015=\rôâæ", "ӤɷνˣΐϸͤᩆŻǿ҈Ʋʴ˿"), 0, false);
                    errorDialog.Content = new TextLabel(result.Errors.FirstOrDefault() ?? "");
                    errorDialog.SetButtons(Localization.GetText(Decode("rBJ1#=t.#", "'÷\u0002\u000F×§"), 0, false), Array.Empty<string>());

                    // The error dialog is run through Application.Invoke on the main window rather
                    // than on this dialog.
                    Application.Invoke(() =>
                        {
                            errorDialog.Run(WindowManager.MainWindow);
                        }, true);
                }
            }
            else
            {
                _confirmOnClose = false;
                Close();
            }
        }

        /// <summary>
        /// Asks for confirmation before closing when the share has unsaved changes.
        /// </summary>
        /// <returns>True if the window may close, False if not.</returns>
        protected override bool OnCloseRequested()
        {
            // Programmatic closes and closes before loading skip the prompt. Before loading,
            // _originalAccessors is null and HasChanges could not run.
            if (!_confirmOnClose || !_isLoaded)
            {
                return true;
            }
            if (HasChanges())
            {
                ConfirmDialog bxErrorCloseBrainsharing = new ConfirmDialog();
                bxErrorCloseBrainsharing.Title = Localization.GetText(Decode("øª«½·¸È¨\u0090\u0092wHcyvHlWX':#y\u0013\0\u001F\0\u001BæíÛÿéÈÎ", "ßõ1µ\u0003õ/.Þý\u0002"), 0, false);
                bxErrorCloseBrainsharing.Content = new TextLabel(Localization.GetText(Decode("\u0001%26\u000E\u000FA3\u0019íÿÐëÁÎÀôß\u00A0¯¢«ñ³\u0083\u0087\u009Auou[wGCS^1", "cX\n\u007Fv\u0083P3Ã"), 0, false));

                string closeButton = Localization.GetText(Decode("0\u000Côóáû²úÏÂ", "XRäâ¸"), 0, false);
                string otherButton = Localization.GetText(Decode("Dx`oMG\u001EyQ", ""), 0, false);
                bxErrorCloseBrainsharing.SetButtons(closeButton, new string[]
                        {
                            otherButton
                        });

                // Returning true lets the close go ahead and discards the edits. Any other answer
                // returns false and keeps the window open.
                if (bxErrorCloseBrainsharing.Run(this) == closeButton)
                {
                    return true;
                }
                else
                {
                    //Cancel everything if it's a during closing operation.
                    return false;
                }
            }
            else
            {
                return true;
            }
        }

        #region Canvas Style

        /// <summary>
        /// The overlay is given the canvas's full bounds at the moment it is added.
        /// OnCanvasBoundsChanged resizes only the main box afterwards.
        /// </summary>
        private void ShowLoading()
        {
            UiHelper.AddOverlay(_canvas, _loadingOverlay);
            _canvas.SetChildBounds(_loadingOverlay, _canvas.Bounds);
        }

        private void HideLoading()
        {
            // Skipped once the window is closed. The Contains check allows calls when the overlay
            // was never added.
            if (_isClosed) return;
            if (_canvas.Children.Contains(_loadingOverlay))
            {
                _canvas.RemoveChild(_loadingOverlay);
            }
        }

        private void OnCanvasBoundsChanged(object sender, EventArgs e)
        {
            // Stretches the main box to the whole canvas, which does not lay out its children by
            // itself.
            _canvas.SetChildBounds(_mainBox, _canvas.Bounds);
        }

        #endregion
    }
}
