/*
 * Lets the user view and edit who may access a brain and whether it is public, then sends the
 * edited list to the server. When the dialog is shown, OnShown fetches the sharing info, keeps the
 * server list in _originalAccessors and a deep copy in _accessors. Every edit (context menu, user
 * and group combo boxes, email entry) changes only the copy and calls FillAccessors to rebuild the
 * list and combo stores from it. Saving compares the copy with the original, asks for confirmation
 * where needed and posts the whole copy. Closing with unsaved differences asks before discarding
 * them, and _isLoaded blocks most handlers until the fetch has finished.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WelreLio.Client;
using WelreLio.Client.Accounts;
using WelreLio.Core;
using WelreLio.Core.Api;
using WelreLio.Core.Model;
using WelreLio.Core.Model.Sharing;
using WelreLio.Utilities;
using Xwt;

namespace WelreLio.Dialogs
{
    public class ShareBrainDialog : BaseDialog
    {
        /// <summary>
        /// When true, OnCloseRequested checks for unsaved changes and may ask the user; it is
        /// cleared before the closes that follow a save, a failed load or having nothing to save.
        /// </summary>
        private bool _promptOnClose = true;
        private readonly DataField<Guid> _accessorIdField = new DataField<Guid>();
        private readonly DataField<string> _accessorNameField = new DataField<string>();
        private readonly DataField<string> _accessorEmailField = new DataField<string>();
        private readonly DataField<AccessType> _accessorAccessTypeField = new DataField<AccessType>();
        private readonly DataField<string> _accessorAccessTextField = new DataField<string>();
        private readonly DataField<Guid> _userIdField = new DataField<Guid>();
        private readonly DataField<string> _userNameField = new DataField<string>();
        private readonly DataField<BrainAccessorUserType> _userTypeField = new DataField<BrainAccessorUserType>();
        private readonly DataField<Guid> _groupIdField = new DataField<Guid>();
        private readonly DataField<string> _groupNameField = new DataField<string>();
        /// <summary>
        /// Set only at the end of a successful OnShown; until then the context menu, save and close
        /// prompt do nothing, and FillAccessors returns early.
        /// </summary>
        private bool _isLoaded;
        /// <summary>
        /// Set by the Closed event so that work finishing after an await does not update the closed
        /// dialog's widgets.
        /// </summary>
        private bool _isClosed;
        /// <summary>
        /// Server list as fetched; it is never edited and serves as the baseline for HasChanges and
        /// HasNewAccessors.
        /// </summary>
        private List<BrainAccessor> _originalAccessors;
        /// <summary>
        /// Working copy that every edit changes; entries are only added or have their AccessType
        /// changed, never removed, so each original AccessorId stays present.
        /// </summary>
        private List<BrainAccessor> _accessors;
        private bool _originalIsPublic;
        /// <summary>
        /// Set when Enter adds an email so that the one save call that follows is skipped;
        /// OnSaveClicked resets it.
        /// </summary>
        private bool _suppressNextSave;
        /// <summary>
        /// True when the current account's own entry has Admin access; it gates the editing
        /// controls, the context menu and the user and group combo boxes.
        /// </summary>
        private bool _isAdmin;

        private readonly BrainSession _brain;
        private readonly Canvas _canvas;
        private readonly VBox _loadingOverlay;
        private readonly VBox _mainBox;
        private readonly VBox _accessorsBox;
        private readonly VBox _accessorsLabelBox;
        private readonly HBox _publicRow;
        private readonly HBox _publicInfoRow;
        private readonly HBox _accessorsRow;
        private readonly HBox _usersRow;
        private readonly HBox _urlRow;
        private readonly TextEntry _urlEntry;
        private readonly Button _copyUrlButton;
        private readonly CheckBox _publicCheckBox;
        private readonly Label _publicInfoLabel;
        private readonly ComboBox _usersComboBox;
        private readonly ComboBox _groupsComboBox;
        private readonly ListView _accessorsListView;
        private readonly HBox _addEmailRow;
        private readonly TextEntry _emailEntry;
        private readonly Button _addButton;
        private readonly ListStore _usersStore;
        private readonly ListStore _groupsStore;
        private readonly ListStore _accessorsStore;

        public ShareBrainDialog(BrainSession brain)
        {
            _brain = brain;

            // Column layout of each store; rows are written and read through these same field
            // instances, which the views below bind to.
            _accessorsStore = new ListStore(_accessorIdField, _accessorNameField, _accessorEmailField, _accessorAccessTypeField, _accessorAccessTextField);
            _usersStore = new ListStore(_userNameField, _userIdField, _userTypeField);
            _groupsStore = new ListStore(_groupIdField, _groupNameField);

            // The action button runs OnSaveClicked; OnShown disables it for non-admins.
            AddActionButton(Localization.GetText(DecodeLayoutText("kECo381^¸ÔÌÎÕ×íÒß¨²¹¡±\u00A0", "\u00AD9Cwþ\u0098"), 0, false), OnSaveClicked);
            AddDefaultButtons();

            _mainBox = new VBox();

            _urlRow = new HBox();
            _urlRow.PackStart(new DialogLabel(Localization.GetText(DecodeLayoutText("", "µÊ»,"), 0, false)));
            _copyUrlButton = new DialogButton(Localization.GetText(DecodeLayoutText("0\u0012ãåÿð°àÈÚÎ\u0083º®¿³¥\u0088\u0091\u009Cr{!UrTR", "à\u0082.â÷"), 0, false)) {VerticalPlacement = WidgetPlacement.Center};
            _urlEntry = new DialogTextEntry {ReadOnly = true, VerticalPlacement = WidgetPlacement.Center};
            // Platform-specific margins here and below line the controls up with the label column.
            _urlEntry.MarginLeft = PlatformInfo.IsMac ? 16 : 14;
            _urlRow.PackStart(_urlEntry, true);
            _urlRow.PackStart(_copyUrlButton);
            _mainBox.PackStart(_urlRow);

            _publicRow = new HBox();
            _publicCheckBox = new DialogCheckBox(Localization.GetText(DecodeLayoutText("\u000F;8\u000C\u0008\t[9çãåÚíÇÄÚú¡ªµ¤\u00ADË\u00AD\u009F\u0096m~@b|IEP{\"+*%.", ""), 0, false)) {Sensitive = false};
            _publicCheckBox.MarginLeft = PlatformInfo.IsMac ? 80 : 70;
            _publicRow.PackStart(_publicCheckBox);
            _mainBox.PackStart(_publicRow);

            _publicInfoRow = new HBox();
            _publicInfoLabel = new DialogLabel {Wrap = WrapMode.Word, MarginLeft = 18, MarginBottom = 20};
            _publicInfoLabel.MarginLeft = 90;
            _publicInfoLabel.WidthRequest = 345;
            _publicInfoRow.PackStart(_publicInfoLabel);
            _mainBox.PackStart(_publicInfoRow);

            _accessorsRow = new HBox();
            _accessorsLabelBox = new VBox();
            _accessorsLabelBox.WidthRequest = PlatformInfo.IsMac ? 64 : 44;
            _accessorsLabelBox.PackStart(new DialogLabel(Localization.GetText(DecodeLayoutText("\u0008:;\r\u0007\u0008X8àâæÛÒÆÇÛý\u00A0©´«¬È¸\u0087\u009EqKr{zU^", ""), 0, false)));
            _accessorsRow.PackStart(_accessorsLabelBox, true);

            _accessorsBox = new VBox();
            _accessorsListView = new ListView();
            _accessorsListView.DataSource = _accessorsStore;
            _accessorsListView.Columns.Add(new ListViewColumn(Localization.GetText(DecodeLayoutText("cGTP,-\u007F\u001D;\u000F\u00196\tãàþÖýÆÉÀÉï\u008B\u00A0º¨\u0089\u0085³\u009Abm|eQA]WU", ""), 0, false), new TextCellView(_accessorAccessTextField)));
            _accessorsListView.Columns.Add(new ListViewColumn(Localization.GetText(DecodeLayoutText("ÚÌÍßÕ¦æ\u008A²´\u0090©\u0080\u0098hfNu~AXA\u0017\u0003(\" 1\r-\u0003\u0017\nöØçþÐ", ""), 0, false), new TextCellView(_accessorNameField)));
            _accessorsListView.ButtonPressed += OnAccessorsListButton;
            _accessorsListView.ButtonReleased += OnAccessorsListButton;
            _accessorsBox.PackStart(_accessorsListView, true);

            Label hintLabel = new DialogLabel(Localization.GetText(DecodeLayoutText("", "|`KfH\u0086;çGM"), 0, false)) {Wrap = WrapMode.Word, MarginBottom = 5};
            hintLabel.WidthRequest = 345;
            _accessorsBox.PackStart(hintLabel);

            _usersRow = new HBox();
            // Both combo boxes stay hidden until FillAccessors finds organization users or groups
            // that have no access yet.
            _usersComboBox = new DialogComboBox {Visible = false, ItemsSource = _usersStore};
            _usersComboBox.Views.Add(new TextCellView(_userNameField));
            _usersComboBox.SelectionChanged += OnUserSelectionChanged;
            _usersComboBox.WidthRequest = 230;
            _usersRow.PackStart(_usersComboBox);
            _accessorsBox.PackStart(_usersRow);

            _groupsComboBox = new DialogComboBox {Visible = false, ItemsSource = _groupsStore};
            _groupsComboBox.Views.Add(new TextCellView(_groupNameField));
            _groupsComboBox.SelectionChanged += OnGroupSelectionChanged;
            _accessorsBox.PackStart(_groupsComboBox);

            _addEmailRow = new HBox();
            _addButton = new DialogButton(Localization.GetText(DecodeLayoutText("ÙÍÊÞÖ§é\u008B±µ\u0097¨\u0083\u0099iiOv\u007FFYB\u0016v(;=/\u0007", "\u009CÉ\u000F(\u000Bq"), 0, false)) {VerticalPlacement = WidgetPlacement.Center, Sensitive = false};
            _emailEntry = new DialogTextEntry {VerticalPlacement = WidgetPlacement.Center, PlaceholderText = Localization.GetText(DecodeLayoutText("ëßÜ¬¤µ÷¥\u0083\u0087\u0081¾vj{waDMPO0d\u0010<;3\u001E\u0011\tÔàñÒóÄÅß", ""), 0, false)};
            // Add is enabled only while the text is a valid address; AddAccessorEmail checks again
            // before adding.
            _emailEntry.Changed += (sender, e) =>
            {
                _addButton.Sensitive = EmailValidator.IsValid(_emailEntry.Text);
            };
            _emailEntry.MarginLeft = PlatformInfo.IsMac ? 2 : 0;
            _addEmailRow.PackStart(_emailEntry, true);
            _addEmailRow.PackStart(_addButton);
            _accessorsBox.PackStart(_addEmailRow);

            _accessorsRow.PackStart(_accessorsBox, true);
            _mainBox.PackStart(_accessorsRow, true);

            LoadingSpinner spinner = new LoadingSpinner();
            spinner.HorizontalPlacement = WidgetPlacement.Center;
            spinner.VerticalPlacement = WidgetPlacement.Center;
            _loadingOverlay = new VBox();
            // Semi-transparent layer with a centred spinner, laid over the main box while loading
            // or saving.
            _loadingOverlay.BackgroundColor = ThemeColors.DialogBackground.WithAlpha(0.5);
            _loadingOverlay.PackStart(spinner, true);

            // The canvas hosts the main box and, while busy, the overlay above it;
            // OnCanvasBoundsChanged keeps the main box filling the canvas.
            _canvas = new Canvas();
            _canvas.AddChild(_mainBox);
            _canvas.BoundsChanged += OnCanvasBoundsChanged;

            Height = 460;
            Width = 460;
            Content = _canvas;
            // The brain name is passed as an argument to the localized title text.
            Title = Localization.GetText(DecodeLayoutText("", ""), new string[] {brain.Name});
            Shown += OnShown;
            // Marks the dialog closed so async continuations in OnShown and SaveAsync skip further
            // UI work.
            Closed += (sender, e) =>
            {
                _isClosed = true;
            };

            // Wires the controls that do not depend on server data; the server values arrive later
            // in OnShown.
            InitializeControls();
        }

        /// <summary>
        /// Runs when the dialog appears: shows the spinner, fetches the sharing info and, on
        /// success, fills the controls and enables editing. Being async void, any exception here is
        /// not returned to a caller.
        /// </summary>
        private async void OnShown(object sender, EventArgs e)
        {
            ShowLoadingOverlay();
            BrainViewModel model = await _brain.Api.GetSharingInfoAsync(_brain.BrainId);

            if (model.HasErrors())
            {
                // On a failed fetch only the first error is shown, and the dialog closes without
                // the unsaved-changes prompt because nothing was loaded.
                App.Dialogs.ShowMessage(Localization.GetText(DecodeText("g[BXLk\u001F6(\u0017\r\u001D$\u0018õþ÷êÔáÏÜÐ¦®\u0085±«\u008A\u0088", "]ò\u0092?,\u0017X=\u000B"), 0, false), model.Errors[0]);
                CloseWithoutPrompt();
                return;
            }

            // Replaces the URL built in InitializeControls with the one the server returned.
            _urlEntry.Text = model.PublicUrl;

            _originalAccessors = model.BrainAccessors;
            // Serializing and then deserializing creates new BrainAccessor objects, so edits to
            // _accessors leave _originalAccessors unchanged for the comparisons in HasChanges.
            _accessors = Newtonsoft.Json.JsonConvert.DeserializeObject<List<BrainAccessor>>(Newtonsoft.Json.JsonConvert.SerializeObject(model.BrainAccessors));

            // Single throws unless the list holds exactly one entry for the current account, so
            // the server list must include the signed-in account.
            BrainAccessor account = _accessors.Single(accessor => accessor.AccessorId == _brain.AccountId);
            _isAdmin = account.AccessType == AccessType.Admin;

            // Non-admins can view the list but cannot add users or emails, or save.
            if (!_isAdmin)
            {
                _usersComboBox.Sensitive = false;
                _addEmailRow.Sensitive = false;
                _addButton.Sensitive = false;
                ActionButton.Sensitive = false;
            }
            _publicCheckBox.Sensitive = _isAdmin;

            // Setting the state can raise Toggled, but HandlePublicAccessChange is also called
            // explicitly so the label matches either way. _originalIsPublic is the baseline that
            // HasChanges and SaveAsync compare against.
            _publicCheckBox.State = model.IsPublic ? CheckBoxState.On : CheckBoxState.Off;
            _originalIsPublic = model.IsPublic;
            HandlePublicAccessChange();

            // _isLoaded must be true before FillAccessors runs, or it returns without filling
            // anything.
            _isLoaded = true;
            FillAccessors();
            HideLoadingOverlay();
        }

        /// <summary>
        /// Called once from the constructor. It sets an initial public state from the local brain
        /// setting, wires the toggle, copy and email handlers, and builds a provisional public URL.
        /// When sharing is restricted for the login, the email row is hidden and the add and Enter
        /// handlers are never attached.
        /// </summary>
        private void InitializeControls()
        {
            // Runs before the state is taken from the brain, so the label first reflects the
            // checkbox's default; the Toggled handler wired below keeps it current afterwards.
            HandlePublicAccessChange();

            _publicCheckBox.State = _brain.PublicAccess == PublicAccessLevel.Public ? CheckBoxState.On : CheckBoxState.Off;

            _publicCheckBox.Toggled += (sender, e) =>
            {
                HandlePublicAccessChange();
            };

            // The login is found through the server connection for this brain, and Single throws
            // unless exactly one login has the connection's LoginId.
            ServerConnection connection = App.Accounts.Connections.SingleOrDefault(item => item.ServerId == _brain.Server.ServerId);
            bool isSharingRestricted = App.Accounts.GetLogins().Single(login => ((UserLogin) login).Id == connection.LoginId)
                                          .IsSharingRestricted;
            // Provisional URL made from the login's public base, a fixed path text and the brain
            // id; OnShown overwrites it with the server's value.
            _urlEntry.Text = Login.PublicBrainUrl + DecodeText("rëI±k±\u007F½UÁ9ÖÚÛæÞÉàÙ\u0091£¨\u0089¡¡É«", "·84ÉÒ\u008B¥\u0015ÂÚN") + _brain.BrainId.ToString();

            _copyUrlButton.Clicked += (sender, e) =>
            {
                Clipboard.SetText(_urlEntry.Text);
            };

            if (isSharingRestricted)
            {
                _addEmailRow.Visible = false;
                return;
            }

            _addButton.Clicked += (sender, e) =>
            {
                AddAccessorEmail();
            };

            // Enter adds the typed address directly and sets the flag before adding, so the flag
            // is set even when the text turns out not to be a valid address.
            _emailEntry.KeyPressed += (sender, e) =>
            {
                if (_emailEntry.Text.Length > 0)
                {
                    if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
                    {
                        _suppressNextSave = true;
                        AddAccessorEmail();
                    }
                }
            };
        }

        /// <summary>
        /// Adds the entry's text as an accessor only if it is a valid address; invalid text stays
        /// in the box so the user can correct it.
        /// </summary>
        private void AddAccessorEmail()
        {
            if (!EmailValidator.IsValid(_emailEntry.Text)) return;

            AddAccessorEmailToLocalList(_emailEntry.Text);
            _emailEntry.Text = ""; //set empty only if it is a valid email
            _addButton.Sensitive = false;
        }


        /// <summary>
        /// Passes 0 to GetText when the checkbox is on and 1 when it is off, so the info label
        /// follows the checkbox state.
        /// </summary>
        private void HandlePublicAccessChange()
        {
            _publicInfoLabel.Text = Localization.GetText(DecodeText("\u0014>?\t\u0003\u0014TÄìæâßÖÊÛ×\u0081¤\u00AD°¯\u0090Ä¡\u008Dbkgv]@ITKL\u000F#24", "à\u001Epà«©M\u0095"), _publicCheckBox.State == CheckBoxState.On ? 0 : 1, false);
        }

        /// <summary>
        /// XORs each character with (num + 7 * i) % 255, where num is the sum of the first four key
        /// characters truncated to a char. For example, num 300 gives 300 % 255 = 45 for the first
        /// character and (300 + 14) % 255 = 59 for the third. The mask is at most 254, so only the
        /// low eight bits change, and applying the same key twice restores the input.
        /// </summary>
        private static string DecodeText(string text, string key)
        {
            char num = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] data = text.ToCharArray();
            for (int i = 0; i < data.Length; i++) data[i] = (char)(data[i] ^ ((num + (i * 7)) % 255));
            return new string(data);
        }

        /// <summary>
        /// Clearing _promptOnClose first makes OnCloseRequested allow the close without checking
        /// for changes.
        /// </summary>
        private void CloseWithoutPrompt()
        {
            _promptOnClose = false;
            Close();
        }

        /// <summary>
        /// The overlay is a canvas child only while busy, so it is disposed here directly.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            _loadingOverlay.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Rebuilds the displayed list from _accessors. The current account comes first, then the
        /// other accessors that have some access, then, for admins, the combo boxes of organization
        /// users and groups that have none. It is called after every edit.
        /// </summary>
        private void FillAccessors()
        {
            if (_isClosed || !_isLoaded) return;

            _accessorsStore.Clear();

            // Row counts are taken before new rows are appended; that many rows are removed from
            // the front at the end.
            int userRowCount = _usersStore.RowCount;
            int groupRowCount = _groupsStore.RowCount;

            // Sorting _accessors in place by Name sets the list order; string.CompareTo compares
            // using the current culture.
            _accessors.Sort((first, second) => first.Name.CompareTo(second.Name));

            BrainAccessor currentAccount = _accessors.SingleOrDefault(accessor => accessor.AccessorId == _brain.AccountId);
            // The current account always gets the first row, with a localized label and no email;
            // if its entry is missing, the row shows None access.
            AddLocalAccessor(_brain.AccountId, Localization.GetText(DecodeText("ñN¨ö÷\u0095ò÷\u008AùÃ \u009A£°¿ÝÓÏÑê²£ýÑÑß", "Î(\u009EáÃËæ¨\u0010\u00AD"), 0, false), "", currentAccount == null ? AccessType.None : currentAccount.AccessType);


            // Entries with None access are skipped here; pending entries are shown by their email
            // with a fixed suffix, the others by name.
            foreach (BrainAccessor currentEntry in _accessors.Where(accessor => accessor.AccessorId != _brain.AccountId))
            {
                if (!currentEntry.IsPending && currentEntry.AccessType != AccessType.None)
                {
                    AddLocalAccessor(currentEntry.AccessorId, currentEntry.Name, currentEntry.EmailAddress, currentEntry.AccessType);
                }
                else if (currentEntry.IsPending && currentEntry.AccessType != AccessType.None)
                {
                    AddLocalAccessor(currentEntry.AccessorId, currentEntry.EmailAddress + DecodeText(" BËò÷¬±ãÉ?çæè", "ÕïÉ±¿\u0087Î "), currentEntry.EmailAddress, currentEntry.AccessType);
                }
            }

            if (_isAdmin)
            {
                // Organization users without access become candidates in the users combo box; a
                // placeholder row with Guid.Empty goes first, so index 0 means no choice.
                List<BrainAccessor> users = _accessors
                                            .Where(accessor => accessor.IsOrganizationUser && accessor.AccessType == AccessType.None && !accessor.IsGroup)
                                            .ToList();
                users.Sort((first, second) => first.Name.CompareTo(second.Name));
                if (users.Count > 0)
                {
                    _usersComboBox.Visible = true;
                    _usersComboBox.Sensitive = true;
                    AddLocalUser(Guid.Empty, Localization.GetText(DecodeText("\u00151>\n\u0002\u0013UÇíùãÜ×ÍÚÔ\u0080«¬³®\u0097Å³\u009De]|so", "}1'{n"), 0, false), BrainAccessorUserType.None);

                    foreach (BrainAccessor user in users)
                    {
                        AddLocalUser(user.AccessorId, user.Name, user.BrainAccessorUserType);
                    }
                }
                else
                {
                    _usersComboBox.Visible = false;
                    _usersComboBox.Sensitive = false;
                }

                // Groups follow the same pattern, with OrderBy doing the sort instead of
                // List.Sort.
                List<BrainAccessor> groups = _accessors
                                             .Where(accessor => accessor.IsOrganizationUser && accessor.AccessType == AccessType.None && accessor.IsGroup)
                                             .OrderBy(accessor => accessor.Name).ToList();
                if (groups.Count > 0)
                {
                    _groupsComboBox.Visible = true;
                    _groupsComboBox.Sensitive = true;
                    AddLocalGroup(Guid.Empty, Localization.GetText(DecodeText("ª\u009C\u009Dhdu7eCGA~1+86\u001E\u0005\u000E\u0011\u0008ñ§ÑóúâÞÜÏ±", "rØ8;Ú"), 0, false));

                    foreach (BrainAccessor group in groups)
                    {
                        AddLocalGroup(group.AccessorId, group.Name);
                    }
                }
                else
                {
                    _groupsComboBox.Visible = false;
                    _groupsComboBox.Sensitive = false;
                }
            }

            // Removing row 0 repeatedly deletes the rows that existed before this rebuild. For
            // example, 3 old user rows plus 4 new ones make 7 rows, and three removals leave the 4
            // new ones. For non-admins nothing was appended, so both stores end up empty.
            for (int i = 0; i < userRowCount; i++)
            {
                _usersStore.RemoveRow(0);
            }
            for (int i = 0; i < groupRowCount; i++)
            {
                _groupsStore.RemoveRow(0);
            }

            // Selects the placeholder row; the selection handlers ignore index 0, so this grants
            // no access.
            _usersComboBox.SelectedIndex = 0;
            _groupsComboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Appends a row to the accessors store with a localized label for the access type; an enum
        /// value not listed in the switch is shown by its enum name.
        /// </summary>
        private void AddLocalAccessor(Guid accessorId, string name, string emailAddress, AccessType accessType)
        {
            int newId = _accessorsStore.AddRow();
            _accessorsStore.SetValue(newId, _accessorIdField, accessorId);
            _accessorsStore.SetValue(newId, _accessorNameField, name);
            _accessorsStore.SetValue(newId, _accessorEmailField, emailAddress);
            _accessorsStore.SetValue(newId,  _accessorAccessTypeField, accessType);
            string accessText = "";
            switch (accessType)
            {
                case AccessType.Admin:
                    accessText = Localization.GetText(DecodeText("4 Ô", "ö¶Ì+B"), 0, false);
                    break;
                case AccessType.Write:
                    accessText = Localization.GetText(DecodeText("VpAKAR\u0012\u0006.8,\u001D\u0014\u000C\u001D\u0015ÃêóòíÖ\u0082äÈ¨¼ª¤", "5]J5ëÆ?R\u001A"), 0, false);
                    break;
                case AccessType.Read:
                    accessText = Localization.GetText(DecodeText("Hz{MGH\u0018x \"&\u001B\u0012\u0006\u0007\u001B=àéôëì\u0088ÿÑÚ¦¬¢", "·U\u00A0^éP¡\u0089÷´"), 0, false);
                    break;
                case AccessType.None:
                    accessText = Localization.GetText(DecodeText("ãèñçåûó¯þçÙÇÎ", "\u0099Æt¿\u0088¥{;M(¸"), 0, false);
                    break;
                default:
                    accessText = accessType.ToString();
                    break;
            }
            _accessorsStore.SetValue(newId, _accessorAccessTextField, accessText);
        }

        private void AddLocalUser(Guid userId, string name, BrainAccessorUserType userType)
        {
            int newId = _usersStore.AddRow();
            _usersStore.SetValue(newId, _userIdField, userId);
            _usersStore.SetValue(newId, _userNameField, name);
            _usersStore.SetValue(newId, _userTypeField, userType);
        }

        private void AddLocalGroup(Guid groupId, string name)
        {
            int newId = _groupsStore.AddRow();
            _groupsStore.SetValue(newId, _groupIdField, groupId);
            _groupsStore.SetValue(newId, _groupNameField, name);
        }

        /// <summary>
        /// Attached to both press and release. Every event is marked handled, and the menu opens
        /// only for what MouseHelper treats as a context-menu request.
        /// </summary>
        private void OnAccessorsListButton(object sender, ButtonEventArgs e)
        {
            e.Handled = true;
            if (MouseHelper.IsContextMenuRequest(e))
            {
                ShowAccessorsMenu(e);
            }
        }

        /// <summary>
        /// Builds a context menu for the clicked row, only for admins and only after loading. Each
        /// item calls SetAccess with one access level, which rebuilds the list, and the item that
        /// matches the row's current access is shown checked.
        /// </summary>
        private void ShowAccessorsMenu(ButtonEventArgs e)
        {
            if (!_isLoaded || !_isAdmin) return;

            int row = _accessorsListView.GetRowAtPosition(e.Position);
            // A negative row means the click was not on a row.
            if (row < 0) return;

            Menu contextMenu = MenuFactory.CreateContextMenu();

            Guid accessorId = _accessorsStore.GetValue(row, _accessorIdField);
            // Single requires exactly one working-copy entry with the row's id.
            BrainAccessor accessor = _accessors.Single(item => item.AccessorId == accessorId);

            // Disabled header item showing the accessor's email address.
            MenuItem menuItem_name = new MenuItem(accessor.EmailAddress) {Sensitive = false};
            contextMenu.Items.Add(menuItem_name);

            AccessType accessType = _accessorsStore.GetValue(row, _accessorAccessTypeField);

            CheckBoxMenuItem checkboxAdmin = CheckBoxMenuItemFactory.Create(Localization.GetText(DecodeText("·\u0093ce\u007Fp0`HZN\u0003:.?3%\u0008\u0011\u001Cóô\u00A0ÔøÎÃßÑÌ²¿µ¯\u008D\u009B", "\"¶s§\u008F"), 0, false), false);
            // && binds tighter than ||, so Admin is available for user-type accessors when the app
            // user is an organization admin, and always on the current account's own row.
            checkboxAdmin.Sensitive = accessor.BrainAccessorUserType == BrainAccessorUserType.User
                                      && App.IsOrganizationAdmin
                                      || accessorId == _brain.AccountId;

            checkboxAdmin.Clicked += (sender, args) =>
            {
                SetAccess(accessorId, AccessType.Admin);
            };
            checkboxAdmin.Checked = accessType == AccessType.Admin;
            contextMenu.Items.Add(checkboxAdmin);

            CheckBoxMenuItem checkboxWrite = CheckBoxMenuItemFactory.Create(Localization.GetText(DecodeText("ÏûøÌÈÉ\u009Bù§£¥\u009A\u00AD\u0087\u0084\u009Aº`itkl\u0008zFR6,\"", "®­©¨ù¬¹ÀÇ©ª­\u00AD§³µ¼"), 0, false), false);
            // Write needs both a user-type accessor and an organization admin.
            checkboxWrite.Sensitive = accessor.BrainAccessorUserType == BrainAccessorUserType.User && App.IsOrganizationAdmin;
            checkboxWrite.Clicked += (sender, args) =>
            {
                SetAccess(accessorId, AccessType.Write);
            };
            checkboxWrite.Checked = accessType == AccessType.Write;
            contextMenu.Items.Add(checkboxWrite);

            CheckBoxMenuItem checkboxRead = CheckBoxMenuItemFactory.Create(Localization.GetText(DecodeText("ÿ«¨¼¸¹Ë©\u0097\u0093vKbvwKmPY$;<x\u000F\u0001\n\u0016\u001Cò", "ËÈÑÖ§Ç"), 0, false), false);
            // Read, like the remove item below, is disabled only on the current account's own row
            // when the user is not an organization admin.
            checkboxRead.Sensitive = App.IsOrganizationAdmin || accessorId != _brain.AccountId;
            checkboxRead.Clicked += (sender, args) =>
            {
                SetAccess(accessorId, AccessType.Read);
            };
            checkboxRead.Checked = accessType == AccessType.Read;
            contextMenu.Items.Add(checkboxRead);

            contextMenu.Items.Add(new SeparatorMenuItem());

            MenuItem removeUserOption = new MenuItem(Localization.GetText(DecodeText("ÒôÅÇÝÞî\u0082ª¼¨¡\u0098\u0090\u0091nFmvyPY\u001FjZ+\"\">", "À\u0090å_@Róx\u000FËl"), 0, false)) {Sensitive = App.IsOrganizationAdmin || accessorId != _brain.AccountId};
            removeUserOption.Clicked +=
                (sender, args) =>
                {
                    // Removing sets access to None rather than deleting the entry, so HasChanges
                    // still compares it and the server still receives it in the list.
                    SetAccess(accessorId, AccessType.None);
                };

            contextMenu.Items.Add(removeUserOption);
            // Popped up relative to the dialog's content widget.
            contextMenu.Popup(Content);
        }

        /// <summary>
        /// Single throws unless exactly one entry has the id; the rebuild afterwards shows the new
        /// level.
        /// </summary>
        private void SetAccess(Guid accessorId, AccessType accessType)
        {
            _accessors.Single(accessor => accessor.AccessorId == accessorId).AccessType = accessType;
            FillAccessors();
        }

        private void AddAccessorEmailToLocalList(string emailAddress)
        {
            // SingleOrDefault throws if more than one entry has this address when case is ignored.
            BrainAccessor existing = _accessors.SingleOrDefault(accessor => accessor.EmailAddress.ToLower() == emailAddress.ToLower());
            if (existing != null)
            {
                if (existing.AccessType != AccessType.None)
                {
                    // The matching row is found by scanning the store's email column, with case
                    // ignored in the same way.
                    for (int row = 0; row < _accessorsStore.RowCount; row++)
                    {
                        if (_accessorsStore.GetValue(row, _accessorEmailField).ToLower() == emailAddress.ToLower())
                        {
                            _accessorsListView.SelectRow(row);
                            return;
                        }
                    }
                }
                else
                {
                    existing.AccessType = AccessType.Read;
                }
            }
            else
            {
                _accessors.Add(BrainAccessor.CreatePending(_brain.BrainId, emailAddress));
            }

            FillAccessors();
        }

        /// <summary>
        /// Picking a user grants access at once: user-type entries get Write, all others Read.
        /// </summary>
        private void OnUserSelectionChanged(object sender, EventArgs e)
        {
            if (_usersComboBox.SelectedIndex <= 0)
            {
                return;
            }

            Guid userId = _usersStore.GetValue(_usersComboBox.SelectedIndex, _userIdField);
            if (userId == Guid.Empty)
            {
                return;
            }

            BrainAccessorUserType userType = _usersStore.GetValue(_usersComboBox.SelectedIndex, _userTypeField);

            // Any selection event raised by resetting to the placeholder returns at the guard
            // above.
            _usersComboBox.SelectedIndex = 0;

            SetAccess(userId, userType == BrainAccessorUserType.User
                                  ? AccessType.Write
                                  : AccessType.Read);
        }

        /// <summary>
        /// Picking a group grants it Write access and resets the combo box to its placeholder.
        /// </summary>
        private void OnGroupSelectionChanged(object sender, EventArgs e)
        {
            if (_groupsComboBox.SelectedIndex <= 0)
            {
                return;
            }

            Guid groupId = _groupsStore.GetValue(_groupsComboBox.SelectedIndex, _groupIdField);
            if (groupId == Guid.Empty)
            {
                return;
            }

            _groupsComboBox.SelectedIndex = 0;
            SetAccess(groupId, AccessType.Write);
        }

        // Callbacks

        private async void OnSaveClicked()
        {
            // The save triggered by the ENTER key in the e-mail entry is skipped once
            if (_suppressNextSave || !_isLoaded)
            {
                // Clearing the flag here also covers a click made before the dialog has loaded.
                _suppressNextSave = false;
                return;
            }

            // If the user has a partial email typed in
            if (_emailEntry.Text.Length > 0)
            {
                // If it is a full email address
                if (EmailValidator.IsValid(_emailEntry.Text))
                {
                    // A complete address still in the entry is added before saving so it is not
                    // lost.
                    AddAccessorEmail();
                }
                else if (_emailEntry.Text.Trim().Length > 0)
                {
                    // Text that is not blank and not a valid address stops the save with a
                    // message; text made only of whitespace is ignored and the save continues.
                    App.Dialogs.ShowMessage(Localization.GetText(DecodeText("Ü¦¨½_SÍÞéôèìÃ¨â÷ä? ¾¶Ñ¿Ø·ßÈëª«GN7BÆ»º«\u00ADê¿«¼»b{¨¨¨\u00A0¨¡\u008F\u0099", "U·Tó]ÆFÆñÆ\u0086Mä"), 0, false), Localization.GetText(DecodeText("\\vGA[\\l\u000C4>*'\u001E\u0012\u0013ïÉìõø×Ø\u009Cð®±¯¹µ\u0087¯\u009C\u0099ikOqxQOBK", "ùÇ\u0090ÅÞÑ°P\u0010YÈ"), 0, false), new string[] {Localization.GetText(DecodeText("ù·½¤¸°Ë£¸", "\u008AåNü\u008B%ôs¬~\u009Eb/¬B"), 0, false)});
                    return;
                }
            }

            // A confirmation appears when there is no entry for the current account, or when an
            // admin is about to save without Admin access for themselves; the two cases use
            // different texts.
            BrainAccessor account = _accessors.SingleOrDefault(accessor => accessor.AccessorId == _brain.AccountId);
            if (account == null || (account.AccessType != AccessType.Admin && _isAdmin))
            {
                ConfirmDialog dialog = new ConfirmDialog();
                if (account == null)
                {
                    dialog.Title = Localization.GetText(DecodeText("H?\u001AÝ+Z¿t8{ü<²óþÛ¯ëÙö±¤ úÞö¾·öîìÿÉç", ".Â-¸J¥7\u0087×¢e"), 0, false);
                    dialog.Content = new DialogLabel(Localization.GetText(DecodeText("1ÚX:¶THÍw¨¹ÙÜm\u0089Ä¬¨¬\u007F¿::0lçïÏÌâ", "¢{c°89C\u0098â"), 0, false));
                }
                else
                {
                    dialog.Title = Localization.GetText(DecodeText("¤\u008E\u008F\u0099\u0093c%W}ISlG]*$\u0010;<\u0003\u001E\u0007UÏìãäÿÂÉçÓµ¤ª", "\u0001Iþô÷"), 0, false);
                    dialog.Content = new DialogLabel(Localization.GetText(DecodeText("\u009E\u0088\u0089\u0083\u0099\u009A+IwsUj]WT*\n1:\u0005\u0014\u001D[+âøÿññÁÿÑÖ\u00AD¿¹¹¹¼\u0083\u0086\u0088Cm}~pdOP_2;", "@C\u0019¯xG:¼@"), 0, false));
                }

                string saveButtonText = Localization.GetText(DecodeText("VnV]_Y\u0010\u001C) ",
                                                                          "\u00A0âóú\u0089ÿ£\u00ADBd\u00ADAaÆ§®\u00ADâ\u0091Ãë®"), 0, false);
                string cancelButtonText = Localization.GetText(DecodeText("º¨´¿®¦|Ë\u0080ÌîÏÒÍ×[àÞÍæ\u009A²ÑÕÜÁº¯³¯¯c¿òîÏ\u0090ÑÜï", "Þ±iV¼"), 0, false);
                dialog.AddButtons(saveButtonText, new string[] {cancelButtonText});
                // Only the save button continues; any other result returns without saving.
                if (dialog.Run(this) == saveButtonText)
                {
                    await SaveAsync();
                }
                return;
            }

            // When neither condition holds, the save runs without asking.
            await SaveAsync();
        }

        /// <summary>
        /// True when the public flag differs from what was loaded, when any original accessor's
        /// access type has changed, or when a new accessor has some access. Single finds each
        /// original id because _accessors keeps every original entry.
        /// </summary>
        private bool HasChanges()
        {
            if ((_publicCheckBox.State == CheckBoxState.On) != _originalIsPublic)
            {
                return true;
            }

            foreach (BrainAccessor originalEntry in _originalAccessors)
            {
                if (_accessors.Single(accessor => accessor.AccessorId == originalEntry.AccessorId).AccessType != originalEntry.AccessType)
                {
                    return true;
                }
            }

            return HasNewAccessors();
        }

        /// <summary>
        /// An accessor counts as new when it has access and no entry with its id exists in the
        /// original list; entries added and then set back to None do not count.
        /// </summary>
        private bool HasNewAccessors()
        {
            foreach (BrainAccessor currentEntry in _accessors)
            {
                if (currentEntry.AccessType != AccessType.None &&
                    _originalAccessors.SingleOrDefault(accessor => accessor.AccessorId == currentEntry.AccessorId) == null)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Saves only when something changed, and otherwise just closes. It requires at least one
        /// Admin in the working copy, asks for confirmation when there are new accessors, then
        /// sends the public flag and the whole working list.
        /// </summary>
        private async Task SaveAsync()
        {
            if (HasChanges())
            {
                // at least one admin is required
                if (_accessors.Count(accessor => accessor.AccessType == AccessType.Admin) == 0)
                {
                    App.Dialogs.ShowMessage(Localization.GetText(DecodeText("Æ[õ_ðJGV", "ý\u009Eô\u0082ö"), 0, false), Localization.GetText(DecodeText("!8H}=:OaÇ÷ßÛÛÀ¢âïâÛ¯%æË<íë§º0e", "=ç,³<L"), 0, false), new string[] {Localization.GetText(DecodeText("0\u000Côóáû²ìá", "ÒrãI\rA\u0014Ñ"), 0, false)});
                    return;
                }

                // Kept in a local so the message after a successful save uses the same result as
                // this check.
                bool hasNewAccessors = HasNewAccessors();
                if (hasNewAccessors)
                {
                    ConfirmDialog dialog = new ConfirmDialog();
                    dialog.Title = Localization.GetText(DecodeText("¤T_k¡urVHÙÝÝæ·Ø­²¶¤º¥¬â£Ð¢Ü¢¾", ""), 0, false);
                    dialog.Content = new DialogLabel(Localization.GetText(DecodeText("\0\"35\u000F\0@0\u0018êþÓêþÏÃõØ¡¬£¤ð¦\u0083\u009D\u009Ck{}DvD^ZT&\u0018=?+\u0005\u001F\u0017", ""), 1, false));
                    string continueButtonText = Localization.GetText(DecodeText("Í¥­¶«\u00A0î¢××\u0085", "Exy®&è±ýB]"), 0, false);
                    string cancelButtonText = Localization.GetText(DecodeText("Ù{\u0003X|çÜîäÁø¾\u0007¿Ç¦½ÂÚÎ\u0082¦£Ë¤Ä\u008A·¸\u0091¬£ÙëÂð×Ûé", "·@µ´rý\u0093Uk\u001F{\u0015xím¶ò"), 0, false);
                    dialog.AddButtons(continueButtonText, new string[] {cancelButtonText});
                    // Here only the cancel button aborts, so any other result continues with the
                    // save.
                    if (dialog.Run(this) == cancelButtonText)
                    {
                        return;
                    }
                }

                ShowLoadingOverlay();
                // The overlay covers the dialog while the request runs; the whole list goes to the
                // server, including entries with None access.
                ApiResponse apiResponse = await _brain.Api.SaveSharingAsync(_brain.BrainId, _publicCheckBox.State == CheckBoxState.On, _accessors);
                if (apiResponse.IsSuccessful())
                {
                    // After a successful save, the local brain's public access setting is written
                    // to match, as Public or Secret.
                    if ((_publicCheckBox.State == CheckBoxState.On) != _originalIsPublic)
                    {
                        //update public access if there's a change
                        BrainDataManager dataManager = App.Services.Get<BrainDataManager>();
                        dataManager.Open(_brain);
                        PublicAccessLevel newPublicAccess = _publicCheckBox.State == CheckBoxState.On ? PublicAccessLevel.Public : PublicAccessLevel.Secret;
                        List<BrainSetting> preferences = dataManager.GetBrainInfo().Settings;
                        dataManager.SetSetting(preferences, BrainSettingKey.PublicAccess, newPublicAccess.ToString());
                        dataManager.Save(false);
                    }

                    // Cleared so that, if OnCloseRequested runs for the close below, it allows it
                    // without prompting.
                    _promptOnClose = false;

                    if (hasNewAccessors)
                    {
                        App.Dialogs.ShowMessage(Localization.GetText(DecodeText("\u0003'40\u000C\r_=\u001BïùÖéÃÀÞöÝ¦©\u00A0©Ï¥\u008A\u0085\u008EdkvNH\\CS", "=¿Ã\u0086ü=\u0018Ðhl1"), 0, false), Localization.GetText(DecodeText(";ïìøôÅ\u0087õÓ×±\u008E¡»\u0088\u0086®\u0095\u009E`\u007F`4dEN_Q7\n <\"\u0002\u0007\u001B\u001BÐïÿì", "iÐbZ©0êØæá\u0091PàpÕ¡!"), 0, false), new string[] {Localization.GetText(DecodeText("kECJ*\"}\u0015*", "Â×\u0011}\u001FR#%¾ëûþ"), 0, false)});
                    }

                    base.Close();
                }
                else
                {
                    // the save failed: show the error and keep the dialog open
                    HideLoadingOverlay();
                    // The overlay is removed and the dialog stays open so the user can retry; the
                    // first server error, or empty text, is shown.
                    ConfirmDialog messageDialog = new ConfirmDialog();
                    messageDialog.Title = Localization.GetText(DecodeText("èÆÉ\u00AD»þ\u0082°\u0080\u0094\u0083\u009Fa}us[W^\\H", "Ü`Â\u00AD\nG\u0086¹\u0089"), 0, false);
                    messageDialog.Content = new DialogLabel(apiResponse.Errors.FirstOrDefault() ?? "");
                    messageDialog.AddButtons(Localization.GetText(DecodeText("-¾ÑýAáÇ{\u008E\u0082\u0082JòÊè", "I|\u000BõE"), 0, false), Array.Empty<string>());
                    Application.Invoke(() =>
                    {
                        // The error dialog runs with the main window as its parent, through
                        // Application.Invoke.
                        messageDialog.Run(AppWindows.Main);
                    }, true);
                }
            }
            else
            {
                // Nothing changed, so the close skips the unsaved-changes prompt.
                _promptOnClose = false;
                base.Close();
            }
        }

        /// <summary>
        /// Returning true lets the close continue. Before loading, or once _promptOnClose is
        /// cleared, closing is always allowed; otherwise unsaved changes bring up a confirm dialog,
        /// and only its discard button allows the close.
        /// </summary>
        protected override bool OnCloseRequested()
        {
            if (!_promptOnClose || !_isLoaded)
            {
                return true;
            }

            //if there are unsaved changes
            if (HasChanges())
            {
                ConfirmDialog dialog = new ConfirmDialog();
                dialog.Title = Localization.GetText(DecodeText("S³°³ÆÐØÃ©ÁÆÒñ¡àÏß·¯\u007FÃ©­ÐÊÛ\u0081¾\u009A≸ÊËÄ", ""), 0, false);
                dialog.Content = new DialogLabel(Localization.GetText(DecodeText("´\u009E\u009Fjbs5gMYC|7-:4 \u000B\u000C\u0013\u000E÷¥Ç÷ÓÆØÐØ\u0080¢°¶¸\u0083\u009E", "!\u000C-\u0096þ8$ë¸O\">G"), 0, false));
                string discardButtonText = Localization.GetText(DecodeText("äØÀÏ\u00AD§þ\u008E»\u0096", "'\u0088$Ò\u0017¹"), 0, false);
                string cancelButtonText = Localization.GetText(DecodeText("ÎæîÕÇÁ\u0098ó«", "Hý\u0092³WY"), 0, false);
                dialog.AddButtons(discardButtonText, new string[] {cancelButtonText});
                if (dialog.Run(this) == discardButtonText)
                {
                    return true;
                }

                return false;
            }

            return true;
        }

        private void ShowLoadingOverlay()
        {
            // Adds the overlay above the canvas content and sizes it to the canvas bounds at this
            // moment.
            OverlayHelper.Show(_canvas, _loadingOverlay);
            _canvas.SetChildBounds(_loadingOverlay, _canvas.Bounds);
        }

        private void HideLoadingOverlay()
        {
            // Does nothing once the dialog has closed, for awaits that finish afterwards.
            if (_isClosed)
            {
                return;
            }
            // The check lets this be called when the overlay is not shown.
            if (_canvas.Children.Contains(_loadingOverlay))
            {
                _canvas.RemoveChild(_loadingOverlay);
            }
        }

        /// <summary>
        /// Only the main box follows resizes; the overlay keeps the bounds it was given when shown.
        /// </summary>
        private void OnCanvasBoundsChanged(object sender, EventArgs e)
        {
            _canvas.SetChildBounds(_mainBox, _canvas.Bounds);
        }

        /// <summary>
        /// Same character transform as DecodeText, used for the texts built in the constructor.
        /// </summary>
        private static string DecodeLayoutText(string text, string key)
        {
            char num = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] data = text.ToCharArray();
            for (int i = 0; i < data.Length; i++) data[i] = (char)(data[i] ^ ((num + (i * 7)) % 255));
            return new string(data);
        }
    }
}
