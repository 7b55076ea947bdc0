/*
 * Lets a user view and edit who can open a brain and whether it is public, organization-visible or
 * private, inside a modal dialog. The constructor builds the layout and wires the URL and invite
 * controls; showing the dialog fetches the current sharing from the server. That fetch fills an
 * untouched baseline list and a deep copy of it. Menu, combo and invite actions edit only the
 * copy, then rebuild the list view from it. OK compares the copy and the checkbox states against
 * the baseline and sends the copy to the server, and closing with unsaved differences asks whether
 * to discard them. Text keys pass through a XOR transform before they are localized.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WelreLio.Common;
using WelreLio.Common.Logging;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Core.Model.Sharing;
using WelreLio.Core.Results;
using WelreLio.Workspace;
using WelreLio.Workspace.Accounts;
using Xwt;

namespace WelreLio.Desktop
{
    /// <summary>
    /// Keeps two accessor lists: the baseline as the server returned it and an editable copy. Every
    /// edit goes to the copy, and every change check compares the two.
    /// </summary>
    public class SharingSettingsModal : ModalDialogBase
    {
        /// <summary>
        /// Set at the end of OnShown once the server data is in place. Until then
        /// RefreshAccessList, ShowAccessMenu and OnOk do nothing, and OnCloseRequested closes
        /// without asking.
        /// </summary>
        private bool _loaded;
        /// <summary>
        /// Set by the Closed handler. It stops RefreshAccessList and HideBusy from touching widgets
        /// if OnShown's awaited call finishes after the dialog is gone.
        /// </summary>
        private bool _closed;
        /// <summary>
        /// Baseline list from the server; never edited, used only to detect changes.
        /// </summary>
        private List<BrainAccessor> _originalAccessors;
        /// <summary>
        /// Working copy that the menus, combos and invites mutate and that SaveAsync sends.
        /// </summary>
        private List<BrainAccessor> _accessors;
        /// <summary>
        /// True only when the server reported Public. For PublicListed the checkbox shows On while
        /// this stays false, so HasChanges sees a difference right away.
        /// </summary>
        private bool _wasPublic;
        private bool _wasOrganizationVisible;
        /// <summary>
        /// Set when Enter in the invite entry runs an invite. The next OnOk call clears it and
        /// returns without saving.
        /// </summary>
        private bool _enterPressed;
        /// <summary>
        /// True only when the current user's own entry in the fetched list has Owner access.
        /// </summary>
        private bool _canManage;
        private readonly BrainContext _brain;
        private readonly Canvas _canvas;
        private readonly VBox _busyOverlay;
        private readonly VBox _mainBox;
        private readonly VBox _accessBox;
        private readonly VBox _accessLabelBox;
        private readonly HBox _visibilityRow;
        private readonly HBox _visibilityInfoRow;
        private readonly HBox _accessRow;
        private readonly HBox _userComboRow;
        private readonly HBox _urlRow;
        private readonly TextEntry _urlEntry;
        private readonly Button _copyButton;
        private readonly CheckBox _publicCheckBox;
        private readonly CheckBox _organizationCheckBox;
        private readonly Label _visibilityLabel;
        private readonly ComboBox _userCombo;
        private readonly ComboBox _groupCombo;
        private readonly ListView _accessList;
        private readonly HBox _inviteRow;
        private readonly TextEntry _inviteEntry;
        private readonly Button _inviteButton;
        private readonly ListStore _userStore;
        private readonly ListStore _groupStore;
        private readonly ListStore _accessStore;

        /// <summary>
        /// The busy overlay is removed from the canvas whenever it is hidden, so it is disposed
        /// here directly rather than through the canvas.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            _busyOverlay.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Returns text of the same length, XOR-ing each char with (seed + i * 7) % 255, where seed
        /// is the sum of the first four key chars. The key must have at least four chars or
        /// indexing throws. For example, key chars summing to 300 give masks 45 at index 0 and 52
        /// at index 1. Applying it again with the same key restores the input.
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

        /// <summary>
        /// Async void Shown handler that loads server state. It shows the overlay, awaits the
        /// sharing data, and on any error shows the first error and closes without the discard
        /// prompt.
        /// </summary>
        private async void OnShown(object sender, EventArgs e)
        {
            ShowBusy();
            ShareBrainResponse response = await _brain.SharingClient.GetSharingAsync(_brain.Id);
            if (response.HasErrors())
            {
                DesktopApp.Dialogs.ShowMessage(Localizer.GetText(Unscramble("", "O&O\u008Eç²Ö\u007Fw\u001C$£6"), 0, false), response.Errors[0]);
                CloseWithoutConfirm();
                return;
            }
            _urlEntry.Text = response.PublicUrl;
            _originalAccessors = response.BrainAccessors;
            // A JSON round trip gives a deep copy, so later AccessType edits on _accessors do not
            // alter the objects in _originalAccessors that HasChanges compares against.
            _accessors = JsonConvert.DeserializeObject<List<BrainAccessor>>(JsonConvert.SerializeObject(response.BrainAccessors));
            // Single requires the current user to appear exactly once in the returned accessors;
            // otherwise it throws.
            BrainAccessor self = _accessors.Single(x => x.AccessorId == _brain.UserId);
            _canManage = self.AccessType == BrainAccessType.Owner;
            // Non-owners get read-only controls, including a disabled action button, so they
            // cannot save.
            if (!_canManage)
            {
                _userCombo.Sensitive = false;
                _inviteRow.Sensitive = false;
                _inviteButton.Sensitive = false;
                ActionButton.Sensitive = false;
            }
            _publicCheckBox.Sensitive = _canManage;
            bool isPublicListed = response.BrainVisibility == BrainVisibility.PublicListed;
            bool isPublic = response.BrainVisibility == BrainVisibility.Public;
            // Both Public and PublicListed are shown as a checked public box.
            _publicCheckBox.State = isPublic | isPublicListed ? CheckBoxState.On : CheckBoxState.Off;
            _wasPublic = isPublic;
            _organizationCheckBox.Sensitive = _canManage;
            bool isOrganizationVisible = response.BrainVisibility == BrainVisibility.Organization;
            _organizationCheckBox.State = isOrganizationVisible ? CheckBoxState.On : CheckBoxState.Off;
            _wasOrganizationVisible = isOrganizationVisible;
            UpdateVisibilityLabel();
            // Must be set before RefreshAccessList, which returns early while _loaded is false.
            _loaded = true;
            RefreshAccessList();
            HideBusy();
        }

        /// <summary>
        /// Runs from the constructor, before server data exists. It sets the checkboxes from the
        /// brain's cached Visibility and keeps the two boxes mutually exclusive. It also fills the
        /// URL and wires the copy and invite controls.
        /// </summary>
        private void InitializeSharingControls()
        {
            UpdateVisibilityLabel();
            _publicCheckBox.State = _brain.Visibility == BrainVisibility.PublicListed || _brain.Visibility == BrainVisibility.Public ? CheckBoxState.On : CheckBoxState.Off;
            // Turning one box On forces the other Off. That may raise the other box's Toggled,
            // which then only refreshes the label because its state is Off.
            _publicCheckBox.Toggled += (sender, e) =>
            {
                if (_publicCheckBox.State == CheckBoxState.On)
                {
                    _organizationCheckBox.State = CheckBoxState.Off;
                }
                UpdateVisibilityLabel();
            };
            _organizationCheckBox.State = _brain.Visibility == BrainVisibility.Organization ? CheckBoxState.On : CheckBoxState.Off;
            _organizationCheckBox.Toggled += (sender, e) =>
            {
                if (_organizationCheckBox.State == CheckBoxState.On)
                {
                    _publicCheckBox.State = CheckBoxState.Off;
                }
                UpdateVisibilityLabel();
            };
            Account account = DesktopApp.AccountManager.Accounts.SingleOrDefault(x => x.Id == _brain.Location.AccountId);
            // Single needs exactly one server whose Id matches the account's ServerId.
            Server server = DesktopApp.AccountManager.GetServers().Single(x => x.Id == account.ServerId);
            bool isStandalone = server.IsStandalone;
            // The cloud server builds the URL from a fixed web address. Other servers ask the
            // account manager for theirs and wait for the result with RunSync.
            if (server.Id == Server.CloudId)
            {
                _urlEntry.Text = Server.CloudWebUrl + Unscramble("", "p[\u0005\u000EQ`Ä") + _brain.Id.ToString();
            }
            else
            {
                ItemResult<string> webUrl = DesktopApp.AccountManager.GetWebUrl(account.Id).RunSync();
                if (webUrl.IsSuccess())
                {
                    _urlEntry.Text = webUrl.Item + Unscramble("\u0099ß¶ª»·\u0093È", "¶\u009B'=Ñã") + _brain.Id.ToString();
                }
                else
                {
                    // On failure the URL box is left blank, and the status plus the first error
                    // (if any) are logged.
                    _urlEntry.Text = "";
                    Logger.Error(LogMessage.Create(string.Concat(Unscramble("", ""), $"{webUrl.Status}", Unscramble("×Ó&", "Þ ô\u0004"), webUrl.Errors.FirstOrDefault())), 131);
                }
            }
            // Copies whatever the entry holds at click time, including a URL later replaced by
            // OnShown.
            _copyButton.Clicked += (sender, e) => Clipboard.SetText(_urlEntry.Text);
            // On a standalone server the invite row is hidden and the method returns before the
            // invite button and entry get any handlers.
            if (isStandalone)
            {
                _inviteRow.Visible = false;
                return;
            }
            _inviteButton.Clicked += (sender, e) => InviteFromEntry();
            // Enter only acts when the entry is non-empty. _enterPressed is set even if
            // InviteFromEntry then rejects the text as not being a valid address.
            _inviteEntry.KeyPressed += (sender, e) =>
            {
                if (_inviteEntry.Text.Length > 0)
                {
                    if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
                    {
                        _enterPressed = true;
                        InviteFromEntry();
                    }
                }
            };
        }

        /// <summary>
        /// Invalid text is ignored without a message. After a successful invite the entry is
        /// cleared and the button is disabled again.
        /// </summary>
        private void InviteFromEntry()
        {
            if (!EmailValidator.IsValid(_inviteEntry.Text))
            {
                return;
            }
            InviteEmail(_inviteEntry.Text);
            _inviteEntry.Text = "";
            _inviteButton.Sensitive = false;
        }

        /// <summary>
        /// Picks the description key: organization wins, then public, otherwise the private text.
        /// The chosen key is appended to a common prefix before lookup.
        /// </summary>
        private void UpdateVisibilityLabel()
        {
            string key = _organizationCheckBox.State == CheckBoxState.On
                ? Unscramble("", "\u00879iUWq}y\\å¯\u009A%")
                : _publicCheckBox.State == CheckBoxState.On
                    ? Unscramble("{[P*9%=;'\u000E\u0017\u001EñúÔòíÆÞÚÊµ¡\u00A0¸", "")
                    : Unscramble("ÂüÊÔÊÃßÞ\u0085¨±¼\u0093\u0094ª\u0090\u008Fgy{iTNA[", "3\u001FÇrG\u0099¥L!o¢q");
            _visibilityLabel.Text = Localizer.GetText(Unscramble("", "\\\u0099V\u0098§àÖ") + key, 0, false);
        }

        /// <summary>
        /// Clearing _confirmClose makes OnCloseRequested allow the close without checking for
        /// changes.
        /// </summary>
        private void CloseWithoutConfirm()
        {
            _confirmClose = false;
            Close();
        }

        /// <summary>
        /// Rebuilds all three stores from _accessors. The current user's row comes first under a
        /// localized label, then the others by name. Accessors with None access are left out, and
        /// pending invites are shown by email with a suffix.
        /// </summary>
        private void RefreshAccessList()
        {
            if (_closed || !_loaded)
            {
                return;
            }
            _accessStore.Clear();
            // Old combo row counts are captured before new rows are appended, so the loops at the
            // end remove exactly the old rows. For example, 3 old rows plus 2 new make 5, and
            // removing row 0 three times leaves the 2 new ones.
            int oldUserRows = _userStore.RowCount;
            int oldGroupRows = _groupStore.RowCount;
            // Sorts _accessors itself in place, by Name using string.CompareTo.
            _accessors.Sort((x, y) => x.Name.CompareTo(y.Name));
            BrainAccessor self = _accessors.SingleOrDefault(x => x.AccessorId == _brain.UserId);
            // The user's own row has an empty email. It shows None if the user has no entry in
            // _accessors.
            AddAccessRow(_brain.UserId, Localizer.GetText(Unscramble("", "¯¨\u009F\u0017Ð"), 0, false), "", self is null ? BrainAccessType.None : self.AccessType);
            foreach (BrainAccessor accessor in _accessors.Where(x => x.AccessorId != _brain.UserId))
            {
                if (!accessor.IsPending && accessor.AccessType != BrainAccessType.None)
                {
                    AddAccessRow(accessor.AccessorId, accessor.Name, accessor.EmailAddress, accessor.AccessType);
                }
                else if (accessor.IsPending && accessor.AccessType != BrainAccessType.None)
                {
                    AddAccessRow(accessor.AccessorId, accessor.EmailAddress + Unscramble("®½ÌÆÄÕÑÑ¡ä", "J\u009A¹ï{\u0099"), accessor.EmailAddress, accessor.AccessType);
                }
            }
            // The add-user and add-group combos are filled only for owners. The candidates are
            // organization members or groups that currently have None access.
            if (_canManage)
            {
                List<BrainAccessor> users = _accessors.Where(x => x.IsOrganizationUser && x.AccessType == BrainAccessType.None && !x.IsGroup).ToList();
                users.Sort((x, y) => x.Name.CompareTo(y.Name));
                if (users.Count > 0)
                {
                    _userCombo.Visible = true;
                    _userCombo.Sensitive = true;
                    // Row 0 is a placeholder with Guid.Empty that the selection handlers ignore.
                    AddUserRow(Guid.Empty, Localizer.GetText(Unscramble("\u008F»¸\u008C\u0088\u0089Û¹`bf[RFG[} )4+,H,\u0010\u001F×úõå", "ô²\u0097\u008C5¸¯&"), 0, false), BrainAccessorUserType.None);
                    foreach (BrainAccessor user in users)
                    {
                        AddUserRow(user.AccessorId, user.Name, user.BrainAccessorUserType);
                    }
                }
                else
                {
                    _userCombo.Visible = false;
                    _userCombo.Sensitive = false;
                }
                // Groups are ordered with OrderBy, while users are sorted with List.Sort; both
                // order by Name.
                List<BrainAccessor> groups = _accessors.Where(x => x.IsOrganizationUser && x.AccessType == BrainAccessType.None && x.IsGroup).OrderBy(x => x.Name).ToList();
                if (groups.Count > 0)
                {
                    _groupCombo.Visible = true;
                    _groupCombo.Sensitive = true;
                    AddGroupRow(Guid.Empty, Localizer.GetText(Unscramble("ÇãðôðÁ\u0083ñß«½\u0092¥¿\u008C\u0082²\u0099alcd0dHW}3':&", "\u0010r÷\tâ\u0091p\t"), 0, false));
                    foreach (BrainAccessor group in groups)
                    {
                        AddGroupRow(group.AccessorId, group.Name);
                    }
                }
                else
                {
                    _groupCombo.Visible = false;
                    _groupCombo.Sensitive = false;
                }
            }
            // When _canManage is false no new rows were added, so these loops leave both combo
            // stores empty.
            for (int i = 0; i < oldUserRows; i++)
            {
                _userStore.RemoveRow(0);
            }
            for (int i = 0; i < oldGroupRows; i++)
            {
                _groupStore.RemoveRow(0);
            }
            // Resetting to the placeholder may raise SelectionChanged, which the handlers ignore
            // for index 0.
            _userCombo.SelectedIndex = 0;
            _groupCombo.SelectedIndex = 0;
        }

        /// <summary>
        /// Adds one access-list row, mapping the access type to localized text. Any enum value not
        /// listed falls back to its own name.
        /// </summary>
        private void AddAccessRow(Guid accessorId, string name, string email, BrainAccessType accessType)
        {
            int row = _accessStore.AddRow();
            string accessText;
            switch (accessType)
            {
                case BrainAccessType.Owner:
                    accessText = Localizer.GetText(Unscramble("\t=:\u000E\u0006\u0017Y;áåçØÓÉÆØü§¨·ª\u0093É¯\u0091\u0091me{jTUOAS1", "í²\u0085'é&\u001Cð¬6o"), 0, false);
                    break;
                case BrainAccessType.ReadWrite:
                    accessText = Localizer.GetText(Unscramble("\u00160\u0001\u000B\u0001\u0012RÆîøìÝÔÌÝÕ\u0083ª³²\u00AD\u0096Â¤\u0088k}ue", ""), 0, false);
                    break;
                case BrainAccessType.ReadOnly:
                    accessText = Localizer.GetText(Unscramble("ãÇÔÐ¬\u00ADÿ\u009D»\u008F\u0099¶\u0089bc\u007FY|EHGHl\u001B56:\0\u001E", ""), 0, false);
                    break;
                case BrainAccessType.None:
                    accessText = Localizer.GetText(Unscramble("GcptpA\u0003q_+=\u0012%?\u000C\u00022\u0019âíüå³êÄóÚ£¢½¦", ""), 0, false);
                    break;
                default:
                    accessText = accessType.ToString();
                    break;
            }
            _accessStore.SetValue(row, _accessIdField, accessorId);
            _accessStore.SetValue(row, _accessNameField, name);
            _accessStore.SetValue(row, _accessEmailField, email);
            _accessStore.SetValue(row, _accessTypeField, accessType);
            _accessStore.SetValue(row, _accessTypeTextField, accessText);
        }

        private void AddUserRow(Guid userId, string name, BrainAccessorUserType userType)
        {
            int row = _userStore.AddRow();
            _userStore.SetValue(row, _userIdField, userId);
            _userStore.SetValue(row, _userNameField, name);
            _userStore.SetValue(row, _userTypeField, userType);
        }

        private void AddGroupRow(Guid groupId, string name)
        {
            int row = _groupStore.AddRow();
            _groupStore.SetValue(row, _groupIdField, groupId);
            _groupStore.SetValue(row, _groupNameField, name);
        }

        /// <summary>
        /// Handles both press and release and marks the event handled. The menu opens only when
        /// MouseHelper classifies the click as a context-menu click.
        /// </summary>
        private void OnAccessListButton(object sender, ButtonEventArgs e)
        {
            e.Handled = true;
            if (MouseHelper.IsContextMenuClick(e))
            {
                ShowAccessMenu(e);
            }
        }

        /// <summary>
        /// Builds the per-row context menu for owners only. The row comes from the click position,
        /// and -1 means no row was hit. The accessor is found in _accessors with Single by the
        /// row's id. The menu has a disabled email header, three check items for Owner, ReadWrite
        /// and ReadOnly ticked by the row's current type, and a remove item.
        /// </summary>
        private void ShowAccessMenu(ButtonEventArgs args)
        {
            if (!_loaded || !_canManage)
            {
                return;
            }
            int row = _accessList.GetRowAtPosition(args.Position);
            if (row < 0)
            {
                return;
            }
            Menu menu = MenuFactory.CreateMenu();
            Guid accessorId = _accessStore.GetValue(row, _accessIdField);
            BrainAccessor accessor = _accessors.Single(x => x.AccessorId == accessorId);
            MenuItem emailItem = new MenuItem(accessor.EmailAddress) { Sensitive = false };
            menu.Items.Add(emailItem);
            BrainAccessType currentType = _accessStore.GetValue(row, _accessTypeField);
            CheckBoxMenuItem item = CheckMenuItemFactory.Create(Localizer.GetText(Unscramble("", ""), 0, false), false);
            // && binds tighter than ||. Owner is enabled for a Member when the user is an
            // organization admin, and always on the user's own row.
            item.Sensitive = accessor.BrainAccessorUserType == BrainAccessorUserType.Member && DesktopApp.IsOrganizationAdmin || accessorId == _brain.UserId;
            item.Clicked += (sender, e) => SetAccessType(accessorId, BrainAccessType.Owner);
            item.Checked = currentType == BrainAccessType.Owner;
            menu.Items.Add(item);
            item = CheckMenuItemFactory.Create(Localizer.GetText(Unscramble("\u000E893\t\nZ>æàäÕìÄÅÝû¢«ª¥®Ê¼\u0080\u0090um}", ""), 0, false), false);
            // ReadWrite is offered only for Member accessors and only to organization admins.
            item.Sensitive = accessor.BrainAccessorUserType == BrainAccessorUserType.Member && DesktopApp.IsOrganizationAdmin;
            item.Clicked += (sender, e) => SetAccessType(accessorId, BrainAccessType.ReadWrite);
            item.Checked = currentType == BrainAccessType.ReadWrite;
            menu.Items.Add(item);
            item = CheckMenuItemFactory.Create(Localizer.GetText(Unscramble("\u0084®¯¹³\u0084Ä´\u009CisLg}JDp[\\#>'u0\u000C\u0011\u0013\u001B÷", ""), 0, false), false);
            // ReadOnly and Remove are enabled for every row except the user's own, unless the user
            // is an organization admin.
            item.Sensitive = DesktopApp.IsOrganizationAdmin || accessorId != _brain.UserId;
            item.Clicked += (sender, e) => SetAccessType(accessorId, BrainAccessType.ReadOnly);
            item.Checked = currentType == BrainAccessType.ReadOnly;
            menu.Items.Add(item);
            menu.Items.Add(new SeparatorMenuItem());
            MenuItem removeItem = new MenuItem(Localizer.GetText(Unscramble("²\u0094d`|}\u000FmK_I\u0006930\u000E&\r\u0016\u0019ðù¿ÊúËÂÂÞ", "õB\u00877:U`Â"), 0, false))
            {
                Sensitive = DesktopApp.IsOrganizationAdmin || accessorId != _brain.UserId
            };
            // Remove sets None, which hides the row on refresh. The accessor stays in _accessors,
            // so a save sends it with None access.
            removeItem.Clicked += (sender, e) => SetAccessType(accessorId, BrainAccessType.None);
            menu.Items.Add(removeItem);
            menu.Popup(Content);
        }

        /// <summary>
        /// Single throws if the id is not in _accessors. The change lands only in the working copy
        /// until a save.
        /// </summary>
        private void SetAccessType(Guid accessorId, BrainAccessType accessType)
        {
            _accessors.Single(x => x.AccessorId == accessorId).AccessType = accessType;
            RefreshAccessList();
        }

        /// <summary>
        /// Matches the address case-insensitively via ToLower. An existing accessor with access
        /// gets its row selected, and the method returns without a refresh. An existing one with
        /// None is restored as ReadOnly. An unknown address becomes a new invite entry.
        /// </summary>
        private void InviteEmail(string email)
        {
            BrainAccessor existing = _accessors.SingleOrDefault(x => x.EmailAddress.ToLower() == email.ToLower());
            if (existing is not null)
            {
                if (existing.AccessType != BrainAccessType.None)
                {
                    // If no row with that email is found, control falls through to the refresh
                    // below.
                    for (int row = 0; row < _accessStore.RowCount; row++)
                    {
                        if (_accessStore.GetValue(row, _accessEmailField).ToLower() == email.ToLower())
                        {
                            _accessList.SelectRow(row);
                            return;
                        }
                    }
                }
                else
                {
                    existing.AccessType = BrainAccessType.ReadOnly;
                }
            }
            else
            {
                _accessors.Add(BrainAccessor.CreateInvite(_brain.Id, email));
            }
            RefreshAccessList();
        }

        /// <summary>
        /// Index -1 (no selection) and 0 (placeholder) are ignored. The combo is reset before
        /// SetAccessType rebuilds the store. The user type is read afterwards by the saved index,
        /// from the store that has not yet been rebuilt.
        /// </summary>
        private void OnUserSelected(object sender, EventArgs e)
        {
            int index = _userCombo.SelectedIndex;
            if (index <= 0)
            {
                return;
            }
            Guid userId = _userStore.GetValue(index, _userIdField);
            if (userId == Guid.Empty)
            {
                return;
            }
            _userCombo.SelectedIndex = 0;
            BrainAccessorUserType userType = _userStore.GetValue(index, _userTypeField);
            // Members get ReadWrite; any other user type gets ReadOnly.
            SetAccessType(userId, userType == BrainAccessorUserType.Member ? BrainAccessType.ReadWrite : BrainAccessType.ReadOnly);
        }

        /// <summary>
        /// Same pattern as OnUserSelected, but a group always gets ReadWrite.
        /// </summary>
        private void OnGroupSelected(object sender, EventArgs e)
        {
            if (_groupCombo.SelectedIndex <= 0)
            {
                return;
            }
            Guid groupId = _groupStore.GetValue(_groupCombo.SelectedIndex, _groupIdField);
            if (groupId == Guid.Empty)
            {
                return;
            }
            _groupCombo.SelectedIndex = 0;
            SetAccessType(groupId, BrainAccessType.ReadWrite);
        }

        /// <summary>
        /// Action-button handler. It first skips one call after an Enter-driven invite, then turns
        /// any pending entry text into an invite. Whitespace-only text is ignored and falls through
        /// to saving. Non-blank invalid text shows a message and stops.
        /// </summary>
        private async void OnOk()
        {
            if (_enterPressed || !_loaded)
            {
                _enterPressed = false;
                return;
            }
            if (_inviteEntry.Text.Length > 0)
            {
                if (EmailValidator.IsValid(_inviteEntry.Text))
                {
                    InviteFromEntry();
                }
                else if (_inviteEntry.Text.Trim().Length > 0)
                {
                    DesktopApp.Dialogs.ShowMessage(
                        Localizer.GetText(Unscramble("\u0083§´°\u008C\u008Dß½dnzWnBC_y\\%('(L$\u0015\u0004\räëöÎÈÜÃÓ", ""), 0, false),
                        Localizer.GetText(Unscramble("", "ìÌ*±¿\u0090Õ"), 0, false),
                        new string[] { Localizer.GetText(Unscramble("úÊ²¹»µÌ¦»", "\u0086G;¯µã\u000C[´Q/Ó<"), 0, false) });
                    return;
                }
            }
            BrainAccessor self = _accessors.SingleOrDefault(x => x.AccessorId == _brain.UserId);
            // Parsed as self is null || (self not Owner && _canManage). Because _canManage means
            // the user started as Owner, this asks for confirmation when the user has given up
            // their own ownership.
            if (self is null || self.AccessType != BrainAccessType.Owner && _canManage)
            {
                ConfirmDialog dialog = new ConfirmDialog();
                if (self is null)
                {
                    dialog.Title = Localizer.GetText(Unscramble("\u00151>\n\u0002\u0013UÇíùãÜ×ÍÚÔ\u0080«¬³®\u0097Å¿\u009Cr{nqxpBFU%", "»ÃÀ\u0011e"), 0, false);
                    dialog.Content = new TextLabel(Localizer.GetText(Unscramble("\u001D\t\u0006\u0002\u001A\u001B\u00ADÏõñëäßÕÒ¬\u0088³´»\u0096\u009FÝ\u00ADc{~~pB~VW.>&8:=\u0004\u0007\u000BÁäíðïÐ", "Ì:Ñ\u0080\u001Bm7E"), 0, false));
                }
                else
                {
                    dialog.Title = Localizer.GetText(Unscramble("", "´\"cU<"), 0, false);
                    dialog.Content = new TextLabel(Localizer.GetText(Unscramble("nXYS)*z\u001E\u0006\0\u00045\u000CäåýÛÂËÊÅÎê\u009C³«\u008E\u008E\u0080\u0092®af}oIIIlS68\u0010<2\u000F\u00035\u0018áìãä", "ÐVË7?\u009B«ô"), 0, false));
                }
                string confirm = Localizer.GetText(Unscramble("ÆþæíÏÉ\u0080ìÙ°", "\u0007¾¨\u0016"), 0, false);
                string cancel = Localizer.GetText(Unscramble("@|dcqK\u0002}U", ""), 0, false);
                dialog.SetButtons(confirm, new string[] { cancel });
                // Saves only when the confirm button's text is returned; any other result leaves
                // the dialog open.
                if (dialog.Run(this) == confirm)
                {
                    await SaveAsync();
                }
                return;
            }
            await SaveAsync();
        }

        /// <summary>
        /// Returns true if either checkbox differs from its loaded state or any baseline accessor's
        /// type differs in the copy. Otherwise it checks for newly added accessors. Single requires
        /// every baseline id to still exist in the copy exactly once.
        /// </summary>
        private bool HasChanges()
        {
            if ((_publicCheckBox.State == CheckBoxState.On) != _wasPublic || (_organizationCheckBox.State == CheckBoxState.On) != _wasOrganizationVisible)
            {
                return true;
            }
            foreach (BrainAccessor original in _originalAccessors)
            {
                if (_accessors.Single(x => x.AccessorId == original.AccessorId).AccessType != original.AccessType)
                {
                    return true;
                }
            }
            return HasNewAccessors();
        }

        /// <summary>
        /// Counts an accessor as new when it has non-None access and no baseline entry shares its
        /// id. For example, an address added by InviteEmail counts when its id is not among the
        /// originals.
        /// </summary>
        private bool HasNewAccessors()
        {
            foreach (BrainAccessor current in _accessors)
            {
                if (current.AccessType != BrainAccessType.None && _originalAccessors.SingleOrDefault(x => x.AccessorId == current.AccessorId) is null)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Closes without the prompt when nothing changed. It refuses to save when no accessor is
        /// Owner and asks for confirmation when invites were added. It then sends the visibility
        /// and the full working copy to the server.
        /// </summary>
        private async Task SaveAsync()
        {
            if (HasChanges())
            {
                if (_accessors.Count(x => x.AccessType == BrainAccessType.Owner) == 0)
                {
                    DesktopApp.Dialogs.ShowMessage(
                        Localizer.GetText(Unscramble("\u0001%26\u000E\u000FA3\u0019íÿÐëÁÎÀôß\u00A0¯¢«ñ«\u0088\u0087\u0088bmtLvRAQ", ""), 0, false),
                        Localizer.GetText(Unscramble("Hz{MGH\u0018x \"&\u001B\u0012\u0006\u0007\u001B=àéôëì\u0088ãÛú¦¤¹¹\u00AD\u00A0\u0094\u009A\u0089v", ""), 0, false),
                        new string[] { Localizer.GetText(Unscramble("ÉçíÔÈÀ\u009Bó\u0088", "9\tè`\u0019ú2¢Uøz\u0096M"), 0, false) });
                    return;
                }
                bool hasNewAccessors = HasNewAccessors();
                ItemResult<bool> result;
                if (hasNewAccessors)
                {
                    ConfirmDialog dialog = new ConfirmDialog();
                    dialog.Title = Localizer.GetText(Unscramble("ÈúûÍÇÈ\u0098ø\u00A0¢¦\u009B\u0092\u0086\u0087\u009B½ghwjS\tmZR%##5\u000C\u000E\u000C\u0006\u0012ìîÀå÷ÓÍÇß", ""), 0, false);
                    dialog.Content = new TextLabel(Localizer.GetText(Unscramble("&\0\u0011\u001B\u0011â¢ÖþÈÜíÄÜ\u00AD¥\u0093º\u0083\u0082\u009D\u0086ÒGd|\u007FIUCfT\"88686\u001F\u001D\rãýõ", "\u0017;\u000B\u0005ëB4"), 1, false));
                    string confirm = Localizer.GetText(Unscramble("ñÏµ¼\u00A0¸ó«\u00A0", "(ùIHøY\r\u000B[Í$Â"), 0, false);
                    string cancel = Localizer.GetText(Unscramble("", "Ú\u0012|ì \u0080"), 0, false);
                    dialog.SetButtons(confirm, new string[] { cancel });
                    if (dialog.Run(this) == cancel)
                    {
                        return;
                    }
                }
                ShowBusy();
                bool isPublic = _publicCheckBox.State == CheckBoxState.On;
                bool isOrganizationVisible = _organizationCheckBox.State == CheckBoxState.On;
                // Organization wins over public. For example, public On and organization Off gives
                // Public, and both Off gives Private; PublicListed is never sent from here.
                BrainVisibility visibility = isOrganizationVisible ? BrainVisibility.Organization : isPublic ? BrainVisibility.Public : BrainVisibility.Private;
                result = await _brain.SharingClient.UpdateSharingAsync(_brain.Id, visibility, _accessors);
                if (result.IsSuccess())
                {
                    // The local brain settings are rewritten only when visibility changed, so
                    // other readers of BrainSettings see the new value.
                    if (isPublic != _wasPublic || isOrganizationVisible != _wasOrganizationVisible)
                    {
                        BrainSettings settings = DesktopApp.Services.Get<BrainSettings>();
                        settings.Load(_brain, (string)null, false);
                        settings.Set(BrainSettingKey.Visibility, visibility.ToString());
                        settings.Save(false);
                    }
                    // Cleared before Close so OnCloseRequested does not ask about discarding the
                    // just-saved changes.
                    _confirmClose = false;
                    if (hasNewAccessors)
                    {
                        DesktopApp.Dialogs.ShowMessage(
                            Localizer.GetText(Unscramble("", "Â9Ý´Æo\u008Ej\u0003éWf\u008F\u00AD"), 0, false),
                            Localizer.GetText(Unscramble("RtEG]^n\u0002*<(!\u0018\u0010\u0011\u0011Çî÷þÑÚ\u009EòÓ¤¥¿©\u00A0\u009A\u008A´\u0098lbtIDF[", "±\u0090Ùùk\u0097"), 0, false),
                            new string[] { Localizer.GetText(Unscramble("ÔèÐßÝ×î\u0088\u0085", ""), 0, false) });
                    }
                    Close();
                }
                else
                {
                    // The overlay is hidden only on failure; on success the dialog closes with it
                    // shown. The error dialog is run via Application.Invoke with the main window
                    // as owner.
                    HideBusy();
                    ConfirmDialog errorDialog = new ConfirmDialog();
                    errorDialog.Title = Localizer.GetText(Unscramble("", "äcHÛbO\u0002\u0089f'`T"), 0, false);
                    errorDialog.Content = new TextLabel(result.Errors.FirstOrDefault() ?? "");
                    errorDialog.SetButtons(Localizer.GetText(Unscramble("", ""), 0, false), Array.Empty<string>());
                    Application.Invoke(() => errorDialog.Run(AppWindows.Main), true);
                }
            }
            else
            {
                _confirmClose = false;
                Close();
            }
        }

        /// <summary>
        /// Returning true lets the close proceed. It asks only when confirmation is still enabled,
        /// data has loaded and HasChanges finds a difference. Choosing discard closes, and any
        /// other answer keeps the dialog open.
        /// </summary>
        protected override bool OnCloseRequested()
        {
            if (!_confirmClose || !_loaded)
            {
                return true;
            }
            if (HasChanges())
            {
                ConfirmDialog dialog = new ConfirmDialog();
                dialog.Title = Localizer.GetText(Unscramble("ÎøùóÉÊ\u009Aþ¦\u00A0¤\u0095¬\u0084\u0085\u009D»ajudm\u000BaVI2)(3\t\r\u001F\u001E\u001C", "\u0083öÓ<äWIp"), 0, false);
                dialog.Content = new TextLabel(Localizer.GetText(Unscramble("\u0097³\u0080\u0084\u0080\u0091Ó@hzncZN_S\u0005(1<\u0013\u0014@ \u0012ðëçýûåÅÕÕ¥¬£", "Â¨\u0006br"), 0, false));
                string discard = Localizer.GetText(Unscramble("ÓíëÒÂÚ\u0095\u009B¬£", "PöðY_¼ì:Å7\u0093Ü"), 0, false);
                string keep = Localizer.GetText(Unscramble("", "{ÍÜ¦=\u001E("), 0, false);
                dialog.SetButtons(discard, new string[] { keep });
                if (dialog.Run(this) == discard)
                {
                    return true;
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Adds the overlay above the main box and sizes it once to the canvas bounds current at
        /// call time.
        /// </summary>
        private void ShowBusy()
        {
            CanvasLayout.AddOverlay(_canvas, _busyOverlay);
            CanvasLayout.FitChild(_canvas, _busyOverlay, _canvas.Bounds);
        }

        /// <summary>
        /// Does nothing after close, and nothing when the overlay is not currently a child of the
        /// canvas.
        /// </summary>
        private void HideBusy()
        {
            if (_closed)
            {
                return;
            }
            if (_canvas.Children.Contains(_busyOverlay))
            {
                _canvas.RemoveChild(_busyOverlay);
            }
        }

        /// <summary>
        /// Starts true and is cleared by CloseWithoutConfirm and by SaveAsync before it closes.
        /// </summary>
        private bool _confirmClose = true;
        /// <summary>
        /// Column fields of the three list stores; each store is created from its fields in the
        /// constructor, and rows are read and written through these fields.
        /// </summary>
        private readonly DataField<Guid> _accessIdField = new DataField<Guid>();
        private readonly DataField<string> _accessNameField = new DataField<string>();
        private readonly DataField<string> _accessEmailField = new DataField<string>();
        private readonly DataField<BrainAccessType> _accessTypeField = new DataField<BrainAccessType>();
        private readonly DataField<string> _accessTypeTextField = new DataField<string>();
        private readonly DataField<Guid> _userIdField = new DataField<Guid>();
        private readonly DataField<string> _userNameField = new DataField<string>();
        private readonly DataField<BrainAccessorUserType> _userTypeField = new DataField<BrainAccessorUserType>();
        private readonly DataField<Guid> _groupIdField = new DataField<Guid>();
        private readonly DataField<string> _groupNameField = new DataField<string>();

        /// <summary>
        /// Builds the layout top to bottom: URL row, visibility checkboxes and description, access
        /// list with its hint, the user and group combos, and the invite row. The stores exist
        /// before the list and combos bind to them. InitializeSharingControls runs last because it
        /// touches those widgets, and the Shown event starts the server load.
        /// </summary>
        public SharingSettingsModal(BrainContext brain)
        {
            _brain = brain;
            _accessStore = new ListStore(_accessIdField, _accessNameField, _accessEmailField, _accessTypeField, _accessTypeTextField);
            _userStore = new ListStore(_userNameField, _userIdField, _userTypeField);
            _groupStore = new ListStore(_groupIdField, _groupNameField);
            // OnOk becomes the action button's handler; OnShown disables that button for
            // non-owners.
            AddActionButton(Localizer.GetText(UnscrambleLabel("", "³³ïùÊ©\nBé"), 0, false), OnOk);
            AddCancelButton();
            _mainBox = new VBox();
            _urlRow = new HBox();
            _urlRow.PackStart(new TextLabel(Localizer.GetText(UnscrambleLabel("", "Å'o\u0085"), 0, false)));
            _copyButton = new StyledButton(Localizer.GetText(UnscrambleLabel("øª«½·¸È¨\u0090\u0092wHcyvHlWX':#y\u001D\n\u001C\n", "#\u0012Ó³Å?1"), 0, false))
            {
                VerticalPlacement = WidgetPlacement.Center
            };
            _urlEntry = new StyledTextEntry
            {
                ReadOnly = true,
                VerticalPlacement = WidgetPlacement.Center
            };
            _urlEntry.MarginLeft = PlatformInfo.IsMac ? 16 : 14;
            _urlRow.PackStart(_urlEntry, true);
            _urlRow.PackStart(_copyButton);
            _mainBox.PackStart(_urlRow);
            _visibilityRow = new HBox();
            // Both checkboxes stay insensitive until OnShown enables them for owners.
            _publicCheckBox = new StyledCheckBox(Localizer.GetText(UnscrambleLabel("", "Ô\u008B\u0007~|ß"), 0, false))
            {
                Sensitive = false
            };
            _publicCheckBox.MarginLeft = PlatformInfo.IsMac ? 80 : 70;
            _visibilityRow.PackStart(_publicCheckBox);
            _organizationCheckBox = new StyledCheckBox(Localizer.GetText(UnscrambleLabel("ïÛØ¬¨©û\u0099\u0087\u0083\u0085ºrfg{]@ITKLh\u000C87\r\u001E \u0002\u001CéåðÛÂËÊÅÎ", ""), 0, false))
            {
                Sensitive = false
            };
            _organizationCheckBox.MarginLeft = PlatformInfo.IsMac ? 80 : 70;
            _visibilityRow.PackStart(_organizationCheckBox);
            _mainBox.PackStart(_visibilityRow);
            _visibilityInfoRow = new HBox();
            _visibilityLabel = new TextLabel
            {
                Wrap = WrapMode.Word,
                MarginLeft = 18,
                MarginBottom = 20
            };
            _visibilityLabel.MarginLeft = 90;
            _visibilityLabel.WidthRequest = 345;
            _visibilityInfoRow.PackStart(_visibilityLabel);
            _mainBox.PackStart(_visibilityInfoRow);
            _accessRow = new HBox();
            _accessLabelBox = new VBox();
            _accessLabelBox.WidthRequest = PlatformInfo.IsMac ? 64 : 44;
            _accessLabelBox.PackStart(new TextLabel(Localizer.GetText(UnscrambleLabel("GcptpA\u0003q_+=\u0012%?\u000C\u00022\u0019âíüå³ñØ×Ë\u0081¤\u00AD°¯\u0090", "ù\u00A0kü\u0098èpðÐ0cr"), 0, false)));
            _accessRow.PackStart(_accessLabelBox, true);
            _accessBox = new VBox();
            _accessList = new ListView();
            _accessList.DataSource = _accessStore;
            _accessList.Columns.Add(new ListViewColumn(Localizer.GetText(UnscrambleLabel("F`q{qB\u0002v^(<\r$<\r\u00053\u001Aãâýæ²àÅÝÍÒ¨\u008C·¸\u0087\u009A\u0083»\u009Bphx", "@eÃ\u0098w9gåG"), 0, false), new TextCellView(_accessTypeTextField)));
            _accessList.Columns.Add(new ListViewColumn(Localizer.GetText(UnscrambleLabel("", "t@þÂ\u0085rú"), 0, false), new TextCellView(_accessNameField)));
            // The same handler receives press and release, and both are marked handled.
            _accessList.ButtonPressed += OnAccessListButton;
            _accessList.ButtonReleased += OnAccessListButton;
            _accessBox.PackStart(_accessList, true);
            Label accessHint = new TextLabel(Localizer.GetText(UnscrambleLabel("", "l\tEX]1"), 0, false))
            {
                Wrap = WrapMode.Word,
                MarginBottom = 5
            };
            accessHint.WidthRequest = 345;
            _accessBox.PackStart(accessHint);
            _userComboRow = new HBox();
            // The combos start hidden; RefreshAccessList shows them only when there are
            // candidates.
            _userCombo = new StyledComboBox
            {
                Visible = false,
                ItemsSource = _userStore
            };
            _userCombo.Views.Add(new TextCellView(_userNameField));
            _userCombo.SelectionChanged += OnUserSelected;
            _userCombo.WidthRequest = 230;
            _userComboRow.PackStart(_userCombo);
            _accessBox.PackStart(_userComboRow);
            _groupCombo = new StyledComboBox
            {
                Visible = false,
                ItemsSource = _groupStore
            };
            _groupCombo.Views.Add(new TextCellView(_groupNameField));
            _groupCombo.SelectionChanged += OnGroupSelected;
            _accessBox.PackStart(_groupCombo);
            _inviteRow = new HBox();
            _inviteButton = new StyledButton(Localizer.GetText(UnscrambleLabel("\u0005!.:2\u0003E7\u001DéóÌçýÊÄðÛÜ£¾§õ«\u0087\u0086\u009E\u008Ac", "oÊ,ÚBî3óÆ\u0006ï\n"), 0, false))
            {
                VerticalPlacement = WidgetPlacement.Center,
                Sensitive = false
            };
            _inviteEntry = new StyledTextEntry
            {
                VerticalPlacement = WidgetPlacement.Center,
                PlaceholderText = Localizer.GetText(UnscrambleLabel("", ""), 0, false)
            };
            // The invite button is enabled only while the entry holds text that EmailValidator
            // accepts.
            _inviteEntry.Changed += (sender, e) => _inviteButton.Sensitive = EmailValidator.IsValid(_inviteEntry.Text);
            _inviteEntry.MarginLeft = PlatformInfo.IsMac ? 2 : 0;
            _inviteRow.PackStart(_inviteEntry, true);
            _inviteRow.PackStart(_inviteButton);
            _accessBox.PackStart(_inviteRow);
            _accessRow.PackStart(_accessBox, true);
            _mainBox.PackStart(_accessRow, true);
            BusySpinner spinner = new BusySpinner();
            spinner.HorizontalPlacement = WidgetPlacement.Center;
            spinner.VerticalPlacement = WidgetPlacement.Center;
            // The overlay is built here but joins the canvas only while ShowBusy is in effect.
            _busyOverlay = new VBox();
            _busyOverlay.BackgroundColor = ThemeColors.Background.WithAlpha(0.5);
            _busyOverlay.PackStart(spinner, true);
            _canvas = new Canvas();
            _canvas.AddChild(_mainBox);
            // Canvas resizes refit only the main box; the overlay is fitted when it is shown.
            _canvas.BoundsChanged += OnCanvasBoundsChanged;
            Height = 460;
            Width = 460;
            Content = _canvas;
            // The title text takes the brain's name as its argument.
            Title = Localizer.GetText(UnscrambleLabel("«\u009F\u009Cict4dLFB\u007F6*;7!\u0004\r\u0010\u000Fð¤ÅñëÊÈ", "*\u0096\u008A¤:"), new string[] { brain.Name });
            Shown += OnShown;
            // Marks the dialog closed so late async work in OnShown leaves the widgets alone.
            Closed += (sender, e) => _closed = true;
            InitializeSharingControls();
        }

        private void OnCanvasBoundsChanged(object sender, EventArgs e)
        {
            CanvasLayout.FitChild(_canvas, _mainBox, _canvas.Bounds);
        }

        /// <summary>
        /// Same transform as Unscramble, with the same four-character minimum on the key; the
        /// constructor uses this one for its labels.
        /// </summary>
        private static string UnscrambleLabel(string text, string key)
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
        /// Created during type initialization from a name produced by Unscramble.
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetLogger(Unscramble("ÝøòÜ×ÍÚÔï\u008Cª¥¶\u0090\u0084\u0082×Dlfb_VJ[W\u0001$-0/\u0010.\u0018\u0019\u0013éê", "â»wsH\u0086®(Çm\u008A"));
    }
}
