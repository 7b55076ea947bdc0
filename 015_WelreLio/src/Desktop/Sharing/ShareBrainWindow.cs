/*
 * Shows and edits who can open a brain and how visible it is. The constructor builds the layout
 * and calls InitializeSharing, which sets up the URL, the visibility checkboxes and the invite
 * controls. When the window is shown, OnShown loads the sharing info from the service and keeps
 * the received accessor list as a baseline next to a deep copy used for edits. The context menu,
 * the user and group combos and the invite entry all change the copy and then call
 * RefreshAccessorList to rebuild the list stores. OnOkClicked and SaveAsync check the edits
 * against the baseline and send the full list back; OnCloseRequested asks before dropping edits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Core.Model.Sharing;
using WelreLio.Core.Services;
using WelreLio.Desktop.Brains;
using WelreLio.Desktop.Brains.Servers;
using WelreLio.Desktop.Controls;
using WelreLio.Sys;
using WelreLio.Sys.Logging;
using Xwt;

namespace WelreLio.Desktop.Sharing;

public class ShareBrainWindow : DialogWindowBase
{
    /// <summary>
    /// Set to true only after OnShown has loaded the data. Until then _accessors and
    /// _originalAccessors are null, so refresh, the menu, OK and the close prompt all check this
    /// flag first.
    /// </summary>
    private bool _isLoaded;
    /// <summary>
    /// Set by the Closed handler. OnShown's await can finish after the window has closed, so
    /// RefreshAccessorList and HideBusyOverlay check this flag and return.
    /// </summary>
    private bool _isClosed;
    /// <summary>
    /// The accessors as received from the service. Edits never touch these objects because
    /// _accessors holds JSON-cloned copies, so HasChanges and HasNewAccessors can compare against
    /// them.
    /// </summary>
    private List<BrainAccessor> _originalAccessors;
    /// <summary>
    /// The working copy that every edit changes. Entries are only added or have their AccessType
    /// changed, never removed, so each id in _originalAccessors is still found here.
    /// </summary>
    private List<BrainAccessor> _accessors;
    /// <summary>
    /// True only when the loaded visibility was exactly Public. HasChanges and SaveAsync compare
    /// the public checkbox against it.
    /// </summary>
    private bool _originalIsPublic;
    private bool _originalIsOrganization;
    /// <summary>
    /// Set when Enter in the invite entry has added an invite. OnOkClicked clears it and returns
    /// without saving, so the next OK activation after such an Enter is used up.
    /// </summary>
    private bool _enterPressed;
    private bool _isOwner;
    private readonly BrainSession _brain;
    private readonly Canvas _canvas;
    private readonly VBox _busyOverlay;
    private readonly VBox _mainBox;
    private readonly VBox _accessorsBox;
    private readonly VBox _accessorsLabelBox;
    private readonly HBox _visibilityRow;
    private readonly HBox _descriptionRow;
    private readonly HBox _accessorsRow;
    private readonly HBox _userComboRow;
    private readonly HBox _urlRow;
    private readonly TextEntry _urlEntry;
    private readonly Button _copyButton;
    private readonly CheckBox _publicCheckBox;
    private readonly CheckBox _organizationCheckBox;
    private readonly Label _visibilityDescriptionLabel;
    private readonly ComboBox _userCombo;
    private readonly ComboBox _groupCombo;
    private readonly ListView _accessorListView;
    private readonly HBox _inviteRow;
    private readonly TextEntry _inviteEntry;
    private readonly Button _inviteButton;
    private readonly ListStore _userStore;
    private readonly ListStore _groupStore;
    private readonly ListStore _accessorStore;

    /// <summary>
    /// The overlay is a child of the canvas only while it is showing, so it is disposed here
    /// directly as well as through the base class.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        _busyOverlay.Dispose();
        base.Dispose(disposing);
    }

    /// <summary>
    /// Loads the sharing state once the window is shown. The busy overlay stays up until the load
    /// succeeds; on failure the window closes instead.
    /// </summary>
    private async void OnShown(object sender, EventArgs e)
    {
        ShowBusyOverlay();
        SharingInfoResult result = await _brain.SharingService.GetSharingInfoAsync(_brain.Id);
        // A failed load shows the first error and closes without the unsaved-changes prompt,
        // because nothing was loaded that could have changed.
        if (result.HasErrors())
        {
            App.Messages.Show(Localizer.GetText(Decode("åÕÜÚÎí\u0099´ª©\u0083\u009F¦\u009Er\u007Ftkk`L]W'-\u0004>*\t\t", "x©²Ë\u000E"), 0, false), result.Errors[0]);
            CloseWithoutPrompt();
            return;
        }
        _urlEntry.Text = result.PublicUrl;
        _originalAccessors = result.BrainAccessors;
        // A serialize and deserialize round trip gives separate BrainAccessor objects. Without it,
        // SetAccessType would also change the originals and HasChanges would always see no change.
        _accessors = JsonConvert.DeserializeObject<List<BrainAccessor>>(JsonConvert.SerializeObject(result.BrainAccessors));
        // Single throws if the current accessor is missing from the list or appears more than
        // once.
        BrainAccessor currentUser = _accessors.Single(accessor => accessor.AccessorId == _brain.CurrentAccessorId);
        _isOwner = currentUser.AccessType == AccessType.Owner;
        // Non-owners get a read-only view. The invite controls, the user combo and OK are disabled
        // here, and ShowAccessorMenu also returns for them.
        if (!_isOwner)
        {
            _userCombo.Sensitive = false;
            _inviteRow.Sensitive = false;
            _inviteButton.Sensitive = false;
            DefaultButton.Sensitive = false;
        }
        _publicCheckBox.Sensitive = _isOwner;
        bool isPublicListed = result.BrainVisibility == BrainVisibility.PublicListed;
        bool isPublic = result.BrainVisibility == BrainVisibility.Public;
        // The checkbox is on for both Public and PublicListed, while _originalIsPublic below
        // records only Public.
        _publicCheckBox.State = isPublic | isPublicListed ? CheckBoxState.On : CheckBoxState.Off;
        _originalIsPublic = isPublic;
        _organizationCheckBox.Sensitive = _isOwner;
        bool isOrganization = result.BrainVisibility == BrainVisibility.Organization;
        _organizationCheckBox.State = isOrganization ? CheckBoxState.On : CheckBoxState.Off;
        _originalIsOrganization = isOrganization;
        UpdateVisibilityDescription();
        // This must be set before RefreshAccessorList, which does nothing while _isLoaded is
        // false.
        _isLoaded = true;
        RefreshAccessorList();
        HideBusyOverlay();
    }

    /// <summary>
    /// Turns a stored string into readable text by XORing each char with a mask. The mask comes
    /// from the first four chars of the key, and applying the method again with the same key gives
    /// back the input.
    /// </summary>
    private static string Decode(string text, string key)
    {
        // The sum of the first four key chars is cast to char, so it is cut to 16 bits. The key
        // must have at least four chars.
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            // XOR binds looser than %, so the mask is (seed + 7i) % 255 and stays between 0 and
            // 254. For example, seed 400 gives mask 145 at index 0, 152 at index 1 and 159 at
            // index 2.
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        }
        return new string(chars);
    }

    /// <summary>
    /// Runs from the constructor, before any server data exists. The checkbox states set here come
    /// from the local brain and are replaced by OnShown with the server result.
    /// </summary>
    private void InitializeSharing()
    {
        UpdateVisibilityDescription();
        _publicCheckBox.State = _brain.Visibility == BrainVisibility.PublicListed || _brain.Visibility == BrainVisibility.Public ? CheckBoxState.On : CheckBoxState.Off;
        // The two Toggled handlers keep the checkboxes mutually exclusive. Turning one on turns
        // the other off, turning one off leaves the other alone, and both update the description.
        _publicCheckBox.Toggled += (sender, e) =>
        {
            if (_publicCheckBox.State == CheckBoxState.On)
            {
                _organizationCheckBox.State = CheckBoxState.Off;
            }
            UpdateVisibilityDescription();
        };
        _organizationCheckBox.State = _brain.Visibility == BrainVisibility.Organization ? CheckBoxState.On : CheckBoxState.Off;
        _organizationCheckBox.Toggled += (sender, e) =>
        {
            if (_organizationCheckBox.State == CheckBoxState.On)
            {
                _publicCheckBox.State = CheckBoxState.Off;
            }
            UpdateVisibilityDescription();
        };
        ServerEntry server = App.Servers.Entries.SingleOrDefault(entry => entry.Id == _brain.Origin.ServerId);
        ServerType serverType = App.Servers.GetServerTypes().Single(type => type.Id == server.ServerTypeId);
        bool isLocalServer = serverType.IsLocal;
        // Cloud servers build the URL from a fixed web address. Other servers ask their client for
        // one; if that fails, the URL stays blank and the status and first error are logged.
        if (serverType.Id == ServerType.CloudTypeId)
        {
            _urlEntry.Text = ServerType.CloudWebAddress + Decode("G\r\u0004\u001Cíåá¶", "") + _brain.Id.ToString();
        }
        else
        {
            ItemResult<string> webAddress = App.Servers.GetClient(server.Id).GetWebAddress();
            if (webAddress.IsSuccess())
            {
                _urlEntry.Text = webAddress.Item + Decode("\u0098Ü·\u00ADº´\u0092Ç", "") + _brain.Id.ToString();
            }
            else
            {
                _urlEntry.Text = "";
                _log.Error(LogMessage.Format(string.Concat(Decode("", "`\u0003õi"), $"{webAddress.Status}", Decode("©½·", "¤gü\u0080\\"), webAddress.Errors.FirstOrDefault()), Array.Empty<object>()), 122);
            }
        }
        _copyButton.Clicked += (sender, e) =>
        {
            Clipboard.SetText(_urlEntry.Text);
        };
        // For local servers the invite row is hidden and the return skips attaching the invite
        // handlers.
        if (isLocalServer)
        {
            _inviteRow.Visible = false;
            return;
        }
        _inviteButton.Clicked += (sender, e) =>
        {
            InviteEnteredEmail();
        };
        // Enter only invites when the entry has text. It sets _enterPressed so the OK activation
        // that follows does not save the dialog straight away.
        _inviteEntry.KeyPressed += (sender, e) =>
        {
            if (_inviteEntry.Text.Length > 0)
            {
                if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
                {
                    _enterPressed = true;
                    InviteEnteredEmail();
                }
            }
        };
    }

    /// <summary>
    /// Adds the typed email when it is valid and does nothing otherwise. After a successful add,
    /// the entry is cleared and the invite button is disabled.
    /// </summary>
    private void InviteEnteredEmail()
    {
        if (!EmailValidator.IsValid(_inviteEntry.Text))
        {
            return;
        }
        AddAccessorByEmail(_inviteEntry.Text);
        _inviteEntry.Text = "";
        _inviteButton.Sensitive = false;
    }

    /// <summary>
    /// Picks the description suffix with organization first, then public, then private, appends it
    /// to a fixed key prefix and localizes the result.
    /// </summary>
    private void UpdateVisibilityDescription()
    {
        string description = _organizationCheckBox.State == CheckBoxState.On ? Decode("", "") : _publicCheckBox.State == CheckBoxState.On ? Decode("", "îm\u009CàPÃ\u0094;") : Decode("øÒ\u0094¾°µ\u0089\u0084¯\u0096\u009Faxa]ETMGU3>871", "");
        _visibilityDescriptionLabel.Text = Localizer.GetText(Decode("\u0081¥²¶\u008E\u008FÁ³\u0099lxQh@AAw^'.!*N", ";}GÅ\u0085nÝ\u0007") + description, 0, false);
    }

    /// <summary>
    /// Clears _confirmOnClose first, so OnCloseRequested returns true without showing the discard
    /// dialog.
    /// </summary>
    private void CloseWithoutPrompt()
    {
        _confirmOnClose = false;
        base.Close();
    }

    /// <summary>
    /// Rebuilds the accessor list from _accessors and, for owners, refills the user and group
    /// combos. It returns early before loading or after the window has closed.
    /// </summary>
    private void RefreshAccessorList()
    {
        if (_isClosed || !_isLoaded)
        {
            return;
        }
        _accessorStore.Clear();
        // The combo stores are not cleared. New rows are appended after the old ones, then the old
        // ones are removed from the front. For example, 3 old rows plus 2 new gives 5 rows;
        // removing row 0 three times leaves the 2 new rows.
        int oldUserRowCount = _userStore.RowCount;
        int oldGroupRowCount = _groupStore.RowCount;
        _accessors.Sort((first, second) => first.Name.CompareTo(second.Name));
        BrainAccessor currentUser = _accessors.SingleOrDefault(accessor => accessor.AccessorId == _brain.CurrentAccessorId);
        // The current user is always the first row and has a localized label instead of a name. If
        // the user is not in _accessors the row shows AccessType.None.
        AddAccessorRow(_brain.CurrentAccessorId, Localizer.GetText(Decode("îØÙÓ©ªú\u009E\u0086\u0080\u0084µ\u008CgdzZAJUDMk\u00016", "sâA\u0013ûÌ[¹ñ\u0005"), 0, false), "", currentUser == null ? AccessType.None : currentUser.AccessType);
        foreach (BrainAccessor accessor in _accessors.Where(item => item.AccessorId != _brain.CurrentAccessorId))
        {
            // Accessors with AccessType.None are left out of the list. Pending invitations are
            // listed by email address with a suffix added.
            if (!accessor.IsPending && accessor.AccessType != AccessType.None)
            {
                AddAccessorRow(accessor.AccessorId, accessor.Name, accessor.EmailAddress, accessor.AccessType);
            }
            else if (accessor.IsPending && accessor.AccessType != AccessType.None)
            {
                AddAccessorRow(accessor.AccessorId, accessor.EmailAddress + Decode("10OCCPR,.y", ""), accessor.EmailAddress, accessor.AccessType);
            }
        }
        // Only owners get combo rows. For non-owners the old rows are still removed below, so
        // those stores end up empty.
        if (_isOwner)
        {
            // Candidates for the user combo are organization users who have no access yet and are
            // not groups, sorted by name.
            List<BrainAccessor> users = _accessors.Where(accessor => accessor.IsOrganizationUser && accessor.AccessType == AccessType.None && !accessor.IsGroup).ToList();
            users.Sort((first, second) => first.Name.CompareTo(second.Name));
            if (users.Count > 0)
            {
                _userCombo.Visible = true;
                _userCombo.Sensitive = true;
                // Row 0 is a placeholder with Guid.Empty. Both selection handlers ignore index 0
                // and Guid.Empty, so selecting it changes nothing.
                AddUserRow(Guid.Empty, Localizer.GetText(Decode("F`q{qB\u0002v^(<\r$<\r\u00053\u001Aãâýæ²âÎÕíÌ£¿", "ó\u0004ÄEÙZ>ÉfË!"), 0, false), BrainAccessorUserType.None);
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
            // Groups are picked the same way as users and ordered by name with LINQ instead of an
            // in-place sort.
            List<BrainAccessor> groups = _accessors.Where(accessor => accessor.IsOrganizationUser && accessor.AccessType == AccessType.None && accessor.IsGroup).OrderBy(accessor => accessor.Name).ToList();
            if (groups.Count > 0)
            {
                _groupCombo.Visible = true;
                _groupCombo.Sensitive = true;
                AddGroupRow(Guid.Empty, Localizer.GetText(Decode("", ""), 0, false));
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
        for (int i = 0; i < oldUserRowCount; i++)
        {
            _userStore.RemoveRow(0);
        }
        for (int i = 0; i < oldGroupRowCount; i++)
        {
            _groupStore.RemoveRow(0);
        }
        // Resets both combos to the placeholder row so that the next real choice raises a
        // selection change that the handlers act on.
        _userCombo.SelectedIndex = 0;
        _groupCombo.SelectedIndex = 0;
    }

    /// <summary>
    /// Adds one list row. The access type is stored both as the enum, which the menu reads back,
    /// and as localized text for the column; unknown enum values fall back to ToString.
    /// </summary>
    private void AddAccessorRow(Guid accessorId, string name, string emailAddress, AccessType accessType)
    {
        int row = _accessorStore.AddRow();
        string accessTypeText;
        switch (accessType)
        {
            case AccessType.Owner:
                accessTypeText = Localizer.GetText(Decode("", "ØÄ~ù£çãøk"), 0, false);
                break;
            case AccessType.Editor:
                accessTypeText = Localizer.GetText(Decode("+\u001F\u001Cèäõ·åÃÇÁþ±«¸¶\u009E\u0085\u008E\u0091\u0088p$FjvRHF", "ù\u0085\u001FÐÓc"), 0, false);
                break;
            case AccessType.Viewer:
                accessTypeText = Localizer.GetText(Decode("\u008A¼½\u008F\u0085\u0096ÖEcga^QKXV~%.1(\u0011G\"\u0012\u001Fáéá", ""), 0, false);
                break;
            case AccessType.None:
                accessTypeText = Localizer.GetText(Decode("§\u0083\u0090\u0094o` PxJ^sJ^/#\u00158\u0001\u000C\u0003\u0004PËãÒùÂÍÜÅ", ""), 0, false);
                break;
            default:
                accessTypeText = accessType.ToString();
                break;
        }
        _accessorStore.SetValue(row, _accessorIdField, accessorId);
        _accessorStore.SetValue(row, _accessorNameField, name);
        _accessorStore.SetValue(row, _accessorEmailField, emailAddress);
        _accessorStore.SetValue(row, _accessTypeField, accessType);
        _accessorStore.SetValue(row, _accessTypeTextField, accessTypeText);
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
    /// Attached to both press and release. Each event is marked handled, and only a context click
    /// opens the access menu.
    /// </summary>
    private void OnAccessorListButtonEvent(object sender, ButtonEventArgs e)
    {
        e.Handled = true;
        if (MouseHelper.IsContextClick(e))
        {
            ShowAccessorMenu(e);
        }
    }

    /// <summary>
    /// Builds the context menu for the clicked row. It does nothing for non-owners, before loading,
    /// or when the click is not on a row (a negative row index).
    /// </summary>
    private void ShowAccessorMenu(ButtonEventArgs args)
    {
        if (!_isLoaded || !_isOwner)
        {
            return;
        }
        int row = _accessorListView.GetRowAtPosition(args.Position);
        if (row < 0)
        {
            return;
        }
        Menu menu = MenuFactory.CreateMenu();
        Guid accessorId = _accessorStore.GetValue(row, _accessorIdField);
        BrainAccessor accessor = _accessors.Single(item => item.AccessorId == accessorId);
        // The accessor's email is shown as a disabled item at the top of the menu.
        MenuItem emailItem = new MenuItem(accessor.EmailAddress) { Sensitive = false };
        menu.Items.Add(emailItem);
        AccessType accessType = _accessorStore.GetValue(row, _accessTypeField);
        CheckBoxMenuItem item = MenuItemFactory.CreateCheckBoxItem(Localizer.GetText(Decode("", "!7\u0088£b"), 0, false), false);
        // && binds tighter than ||. Owner can be chosen for licensed users when the app user is an
        // organization admin, and for the current user in any case.
        item.Sensitive = accessor.BrainAccessorUserType == BrainAccessorUserType.Licensed && App.IsOrganizationAdmin || accessorId == _brain.CurrentAccessorId;
        item.Clicked += (sender, e) =>
        {
            SetAccessType(accessorId, AccessType.Owner);
        };
        // Each check mark shows the access type stored in the clicked row.
        item.Checked = accessType == AccessType.Owner;
        menu.Items.Add(item);
        item = MenuItemFactory.CreateCheckBoxItem(Localizer.GetText(Decode("âÄÕ×\u00AD®þ\u0092º\u008C\u0098±\u0088c`~V}FI@Io\u001F=?)\u0001\u0019", ""), 0, false), false);
        // Editor can be chosen only for licensed users, and only by an organization admin.
        item.Sensitive = accessor.BrainAccessorUserType == BrainAccessorUserType.Licensed && App.IsOrganizationAdmin;
        item.Clicked += (sender, e) =>
        {
            SetAccessType(accessorId, AccessType.Editor);
        };
        item.Checked = accessType == AccessType.Editor;
        menu.Items.Add(item);
        item = MenuItemFactory.CreateCheckBoxItem(Localizer.GetText(Decode("\u001B\u000F\u000C\u0018\u0014å§Õó÷ÑîÁÛ¨¦\u008Eµ¾\u0081\u0098\u0081×SmnrxV", "\u0010´\u009Dü!`ô@6fâÕ"), 0, false), false);
        // Viewer, and Remove below, are enabled for admins or for any row other than the current
        // user, so a non-admin owner cannot demote or remove themselves.
        item.Sensitive = App.IsOrganizationAdmin || accessorId != _brain.CurrentAccessorId;
        item.Clicked += (sender, e) =>
        {
            SetAccessType(accessorId, AccessType.Viewer);
        };
        item.Checked = accessType == AccessType.Viewer;
        menu.Items.Add(item);
        menu.Items.Add(new SeparatorMenuItem());
        MenuItem removeItem = new MenuItem(Localizer.GetText(Decode("ëßÜ¨¤µ÷¥\u0083\u0087\u0081¾vj{waDMPO0d\u0003=2\t\u001B\u0011", ""), 0, false)) { Sensitive = App.IsOrganizationAdmin || accessorId != _brain.CurrentAccessorId };
        removeItem.Clicked += (sender, e) =>
        {
            SetAccessType(accessorId, AccessType.None);
        };
        menu.Items.Add(removeItem);
        menu.Popup(Content);
    }

    /// <summary>
    /// Changes the working copy only, and then refreshes the list. The id must match exactly one
    /// accessor or Single throws.
    /// </summary>
    private void SetAccessType(Guid accessorId, AccessType accessType)
    {
        _accessors.Single(accessor => accessor.AccessorId == accessorId).AccessType = accessType;
        RefreshAccessorList();
    }

    /// <summary>
    /// Matches the email against known accessors without regard to case and handles three cases. An
    /// accessor who already has access just gets their row selected; a known accessor without
    /// access becomes a Viewer; an unknown address gets a new invitation entry.
    /// </summary>
    private void AddAccessorByEmail(string emailAddress)
    {
        BrainAccessor existing = _accessors.SingleOrDefault(accessor => accessor.EmailAddress.ToLower() == emailAddress.ToLower());
        if (existing != null)
        {
            if (existing.AccessType != AccessType.None)
            {
                // Looks for the row by comparing lowercased emails. If no row matches, the method
                // returns without refreshing the list.
                for (int row = 0; row < _accessorStore.RowCount; row++)
                {
                    if (_accessorStore.GetValue(row, _accessorEmailField).ToLower() == emailAddress.ToLower())
                    {
                        _accessorListView.SelectRow(row);
                        return;
                    }
                }
            }
            else
            {
                existing.AccessType = AccessType.Viewer;
            }
        }
        else
        {
            _accessors.Add(BrainAccessor.CreateInvitation(_brain.Id, emailAddress));
        }
        RefreshAccessorList();
    }

    /// <summary>
    /// Gives the chosen organization user access. Licensed users become Editors and all others
    /// Viewers. The selected index is saved before the combo is reset to the placeholder, so the
    /// user type is read from the chosen row.
    /// </summary>
    private void OnUserComboSelectionChanged(object sender, EventArgs e)
    {
        int selectedIndex = _userCombo.SelectedIndex;
        if (selectedIndex <= 0)
        {
            return;
        }
        Guid userId = _userStore.GetValue(selectedIndex, _userIdField);
        if (userId == Guid.Empty)
        {
            return;
        }
        _userCombo.SelectedIndex = 0;
        BrainAccessorUserType userType = _userStore.GetValue(selectedIndex, _userTypeField);
        SetAccessType(userId, userType == BrainAccessorUserType.Licensed ? AccessType.Editor : AccessType.Viewer);
    }

    /// <summary>
    /// A chosen group is always given Editor access. The combo is reset to the placeholder first,
    /// as with the user combo.
    /// </summary>
    private void OnGroupComboSelectionChanged(object sender, EventArgs e)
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
        SetAccessType(groupId, AccessType.Editor);
    }

    private async void OnOkClicked()
    {
        // An OK activation right after an Enter invite, or one before loading, is used up here
        // without saving.
        if (_enterPressed || !_isLoaded)
        {
            _enterPressed = false;
            return;
        }
        // Text left in the invite entry is handled first. A valid email is invited before saving;
        // non-blank invalid text shows a message and stops the save; whitespace alone is ignored.
        if (_inviteEntry.Text.Length > 0)
        {
            if (EmailValidator.IsValid(_inviteEntry.Text))
            {
                InviteEnteredEmail();
            }
            else if (_inviteEntry.Text.Trim().Length > 0)
            {
                App.Messages.Show(Localizer.GetText(Decode("\u0083§´°\u008C\u008Dß½dnzWnBC_y\\%('(L$\u0015\u0004\räëöÎÈÜÃÓ", "=\u0001T5\u001E½´"), 0, false), Localizer.GetText(Decode("\u0094¾¿\u0089\u0083\u0094ÔGmyc\\WMZT\0+,3.\u0017E;\u0017öæâüøæÇÐÑÓ\u0087©°©\u0087\u009A\u0083", "½\u0095 ]\u009B´½"), 0, false), new string[] { Localizer.GetText(Decode("÷É·¾¾¶ñ©¦", "nêåv\u001C¡\u001E"), 0, false) });
                return;
            }
        }
        BrainAccessor currentUser = _accessors.SingleOrDefault(accessor => accessor.AccessorId == _brain.CurrentAccessorId);
        // && binds tighter than ||. A confirmation is needed when the current user is no longer
        // listed, or when an owner has given up the Owner role.
        if (currentUser == null || currentUser.AccessType != AccessType.Owner && _isOwner)
        {
            ConfirmDialog dialog = new ConfirmDialog();
            if (currentUser == null)
            {
                dialog.Title = Localizer.GetText(Decode("", "\u0098Ã¸n¸\u0017q"), 0, false);
                dialog.Content = new TextLabel(Localizer.GetText(Decode("", ""), 0, false));
            }
            else
            {
                dialog.Title = Localizer.GetText(Decode("ÜöÇÁÛÜì\u008C´¾ª§\u009E\u0092\u0093lHst{V_\u001Dw$;<7:\u0001?\u001B\rìâ", "ï'K6jc°_\u0015\u0019"), 0, false);
                dialog.Content = new TextLabel(Localizer.GetText(Decode("DnoysD\u0004t\\V2\u000F&:\u000B\u00071\u0014\u001Dàÿà´öÉÝØÔª¬\u0080¼\u008D\u0088\u0098\u009C\u0092cR}lRfJXU-\u000B2;:\u0015\u001E", "¦\r\u000C@øn"), 0, false));
            }
            string confirmButton = Localizer.GetText(Decode("", ""), 0, false);
            string cancelButton = Localizer.GetText(Decode("", "NºÕpK×U\u0007"), 0, false);
            dialog.SetButtons(confirmButton, new string[] { cancelButton });
            // Only the confirm button leads to a save. Any other result returns and leaves the
            // window open.
            if (dialog.Run(this) == confirmButton)
            {
                await SaveAsync();
            }
            return;
        }
        await SaveAsync();
    }

    /// <summary>
    /// Reports a change when either checkbox differs from its loaded state, when any original
    /// accessor's access type differs in the working copy, or when an accessor has been added with
    /// some access.
    /// </summary>
    private bool HasChanges()
    {
        if ((_publicCheckBox.State == CheckBoxState.On) != _originalIsPublic || (_organizationCheckBox.State == CheckBoxState.On) != _originalIsOrganization)
        {
            return true;
        }
        foreach (BrainAccessor originalEntry in _originalAccessors)
        {
            // Single cannot miss here, because each original id has a matching clone in _accessors
            // and entries are never removed.
            if (_accessors.Single(accessor => accessor.AccessorId == originalEntry.AccessorId).AccessType != originalEntry.AccessType)
            {
                return true;
            }
        }
        return HasNewAccessors();
    }

    /// <summary>
    /// True when some entry in the working copy has access and no original entry has the same id,
    /// which means someone is newly invited or added.
    /// </summary>
    private bool HasNewAccessors()
    {
        foreach (BrainAccessor currentEntry in _accessors)
        {
            if (currentEntry.AccessType != AccessType.None && _originalAccessors.SingleOrDefault(accessor => accessor.AccessorId == currentEntry.AccessorId) == null)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Saves only when something changed; with no changes it just closes. A save is refused if no
    /// accessor would remain Owner.
    /// </summary>
    private async Task SaveAsync()
    {
        if (HasChanges())
        {
            if (_accessors.Count(accessor => accessor.AccessType == AccessType.Owner) == 0)
            {
                App.Messages.Show(Localizer.GetText(Decode("\u0019\r\n\u001E\u0016ç©Ëñõ×èÃÙÖ¨\u008C·¸\u0087\u009A\u0083Ù³c~gzELd^J))", ""), 0, false), Localizer.GetText(Decode("\u00151>\n\u0002\u0013UÇíùãÜ×ÍÚÔ\u0080«¬³®\u0097Å¼\u0096@lb\u007FsWnJP33", "z\u0098f×í\u0015«¸"), 0, false), new string[] { Localizer.GetText(Decode("vN6=?9p*'", "qDÃºW)Ô\u0092"), 0, false) });
                return;
            }
            bool hasNewAccessors = HasNewAccessors();
            ItemResult<bool> result;
            // New accessors need a send confirmation. Only the cancel button stops the save; any
            // other result of the dialog goes on to save.
            if (hasNewAccessors)
            {
                ConfirmDialog dialog = new ConfirmDialog();
                dialog.Title = Localizer.GetText(Decode("", "Z¿zF23âzS"), 0, false);
                dialog.Content = new TextLabel(Localizer.GetText(Decode("", "\n¥ï(\u0084+¤"), 1, false));
                string sendButton = Localizer.GetText(Decode("öÎ¶½¿¹ðª§", ""), 0, false);
                string cancelButton = Localizer.GetText(Decode("ÇùçîÎÆ\u0081õÜª¨·µ", " \u0095[tG^IÉ\u001Aûf\u0003¸C"), 0, false);
                dialog.SetButtons(sendButton, new string[] { cancelButton });
                if (dialog.Run(this) == cancelButton)
                {
                    return;
                }
            }
            ShowBusyOverlay();
            bool isPublic = _publicCheckBox.State == CheckBoxState.On;
            bool isOrganization = _organizationCheckBox.State == CheckBoxState.On;
            // Organization takes priority over public, and with neither checked the visibility is
            // Private. PublicListed is never sent from here.
            BrainVisibility visibility = isOrganization ? BrainVisibility.Organization : isPublic ? BrainVisibility.Public : BrainVisibility.Private;
            // The whole working list is sent, including entries set to None, which is how removed
            // accessors reach the service.
            result = await _brain.SharingService.UpdateSharingAsync(_brain.Id, visibility, _accessors);
            if (result.IsSuccess())
            {
                // After a successful save, the local brain settings are rewritten only when
                // visibility changed from its loaded state.
                if (isPublic != _originalIsPublic || isOrganization != _originalIsOrganization)
                {
                    BrainSettingsEditor settings = App.Services.Get<BrainSettingsEditor>();
                    settings.Open(_brain, null, false);
                    settings.SetValue(BrainSettingKey.Visibility, visibility.ToString());
                    settings.Save(false);
                }
                // Cleared before base.Close so that OnCloseRequested does not ask about discarding
                // what was just saved.
                _confirmOnClose = false;
                if (hasNewAccessors)
                {
                    App.Messages.Show(Localizer.GetText(Decode("SwD@\\]o\r+?)&\u0019\u0013\u0010îÆíöùÐÙ\u009FõÚµ¾µ¼\u0087½\u0099\u0083\u0092c", "\u0001\u001E'Ð?èàa¬*ðÇ"), 0, false), Localizer.GetText(Decode("lFWQ+,|\u001C\u0004\u000E\u001A7\u000EâãÿÙüÅÈÇÈì\u008C½¶·\u0089\u009F²\u0088gKu~pB\u007FVT5", "\u0008\t\u001Eø]¹>"), 0, false), new string[] { Localizer.GetText(Decode("ØÔÜÛÙÓê\u0084\u0099", "\u000E|Ó<ðû\u0003"), 0, false) });
                }
                base.Close();
            }
            else
            {
                // On failure the window stays open with its edits for another try. The first error
                // is shown in a dialog run through Application.Invoke and owned by the main
                // window.
                HideBusyOverlay();
                ConfirmDialog errorDialog = new ConfirmDialog();
                errorDialog.Title = Localizer.GetText(Decode("Æøã÷í\u0088øÚÞº¹µ´ª\u0080\u0088¶\u0088pfb", "u\u009CÈ¨<{??+\u008C"), 0, false);
                errorDialog.Content = new TextLabel(result.Errors.FirstOrDefault() ?? "");
                errorDialog.SetButtons(Localizer.GetText(Decode("hDLK)#z\u0014)", "o\u0091þ*ò\u0005"), 0, false), Array.Empty<string>());
                Application.Invoke(() =>
                {
                    errorDialog.Run(MainWindow.Instance);
                }, true);
            }
        }
        else
        {
            _confirmOnClose = false;
            base.Close();
        }
    }

    /// <summary>
    /// Returning true lets the window close. The prompt appears only when confirmation is still
    /// wanted, the data has loaded and HasChanges reports edits; only the discard button then
    /// allows closing.
    /// </summary>
    protected override bool OnCloseRequested()
    {
        if (!_confirmOnClose || !_isLoaded)
        {
            return true;
        }
        if (HasChanges())
        {
            ConfirmDialog dialog = new ConfirmDialog();
            dialog.Title = Localizer.GetText(Decode("\u001B\u000F\u000C\u0018\u0014å§Õó÷ÑîÁÛ¨¦\u008Eµ¾\u0081\u0098\u0081×Lm|e|CNfP4++", "Ñ)Ä\u009F\u0098²]º´"), 0, false);
            dialog.Content = new TextLabel(Localizer.GetText(Decode("9íêþöÇ\u0089ëÑÕ·\u0088£¹¶\u0088¬\u0097\u0098fyb6JH^UM'-\u0013??\u000B\u000B\u0016\t", "¿\u009D/ðÆVþxÜ~"), 0, false));
            string discardButton = Localizer.GetText(Decode("", ""), 0, false);
            string cancelButton = Localizer.GetText(Decode("", "\u00012c¶oº"), 0, false);
            dialog.SetButtons(discardButton, new string[] { cancelButton });
            if (dialog.Run(this) == discardButton)
            {
                return true;
            }
            return false;
        }
        return true;
    }

    /// <summary>
    /// Lays the half-transparent overlay over the canvas at the canvas's current bounds, covering
    /// the controls while an async call runs.
    /// </summary>
    private void ShowBusyOverlay()
    {
        CanvasLayout.AddChild(_canvas, _busyOverlay);
        CanvasLayout.SetChildBounds(_canvas, _busyOverlay, _canvas.Bounds);
    }

    /// <summary>
    /// Removes the overlay only if it is a child of the canvas, and does nothing after the window
    /// has closed.
    /// </summary>
    private void HideBusyOverlay()
    {
        if (_isClosed)
        {
            return;
        }
        if (_canvas.Children.Contains(_busyOverlay))
        {
            _canvas.RemoveChild(_busyOverlay);
        }
    }

    /// <summary>
    /// Cleared just before closes done by code, so OnCloseRequested lets them through without the
    /// discard prompt.
    /// </summary>
    private bool _confirmOnClose = true;
    /// <summary>
    /// Column keys for the three list stores. Stores and views read and write values by field, not
    /// by position, so each store can list its fields in any order.
    /// </summary>
    private readonly DataField<Guid> _accessorIdField = new DataField<Guid>();
    private readonly DataField<string> _accessorNameField = new DataField<string>();
    private readonly DataField<string> _accessorEmailField = new DataField<string>();
    private readonly DataField<AccessType> _accessTypeField = new DataField<AccessType>();
    private readonly DataField<string> _accessTypeTextField = new DataField<string>();
    private readonly DataField<Guid> _userIdField = new DataField<Guid>();
    private readonly DataField<string> _userNameField = new DataField<string>();
    private readonly DataField<BrainAccessorUserType> _userTypeField = new DataField<BrainAccessorUserType>();
    private readonly DataField<Guid> _groupIdField = new DataField<Guid>();
    private readonly DataField<string> _groupNameField = new DataField<string>();

    /// <summary>
    /// Builds the layout on a canvas that holds the main box and, while busy, the overlay above it.
    /// Some margins and widths differ on macOS.
    /// </summary>
    public ShareBrainWindow(BrainSession brain)
    {
        _brain = brain;
        _accessorStore = new ListStore(new IDataField[] { _accessorIdField, _accessorNameField, _accessorEmailField, _accessTypeField, _accessTypeTextField });
        _userStore = new ListStore(new IDataField[] { _userNameField, _userIdField, _userTypeField });
        _groupStore = new ListStore(new IDataField[] { _groupIdField, _groupNameField });
        // The default button runs OnOkClicked. It is disabled for non-owners in OnShown.
        AddDefaultButton(Localizer.GetText(DecodeText("", "¤þz'\u0086xê"), 0, false), OnOkClicked);
        AddCancelButton();
        _mainBox = new VBox();
        _urlRow = new HBox();
        _urlRow.PackStart(new TextLabel(Localizer.GetText(DecodeText("\u0084®¯¹³\u0084Ä´\u009CisLg}JDp[\\#>'u5\u000C\u0012;\u0017ëç", "\u009F!Uª(¤_2é"), 0, false)));
        _copyButton = new StyledButton(Localizer.GetText(DecodeText("", "ÆI¬\u001EPyû~\u007FÔ2"), 0, false)) { VerticalPlacement = WidgetPlacement.Center };
        _urlEntry = new StyledTextEntry { ReadOnly = true, VerticalPlacement = WidgetPlacement.Center };
        _urlEntry.MarginLeft = PlatformInfo.IsMac ? 16 : 14;
        _urlRow.PackStart(_urlEntry, true);
        _urlRow.PackStart(_copyButton);
        _mainBox.PackStart(_urlRow);
        _visibilityRow = new HBox();
        // Both visibility checkboxes start disabled, and OnShown enables them for owners once the
        // data has loaded.
        _publicCheckBox = new StyledCheckBox(Localizer.GetText(DecodeText("aERV./a\u00139\r\u001F0\u000BáîàÔÿÀÏÂË\u0091\u0087¡¸´\u0095¼\u009E\u009B\u0097uyq\u007FcJSRM6", ""), 0, false)) { Sensitive = false };
        _publicCheckBox.MarginLeft = PlatformInfo.IsMac ? 80 : 70;
        _visibilityRow.PackStart(_publicCheckBox);
        _organizationCheckBox = new StyledCheckBox(Localizer.GetText(DecodeText("ÜöÇÁÛÜì\u008C´¾ª§\u009E\u0092\u0093lHst{V_\u001D{-$ !\r\u0011\t\u001E\u0010ãÆíöùÐÙ", "ö\u00921Ý\u0012T¸"), 0, false)) { Sensitive = false };
        _organizationCheckBox.MarginLeft = PlatformInfo.IsMac ? 80 : 70;
        _visibilityRow.PackStart(_organizationCheckBox);
        _mainBox.PackStart(_visibilityRow);
        _descriptionRow = new HBox();
        _visibilityDescriptionLabel = new TextLabel { Wrap = WrapMode.Word, MarginLeft = 18, MarginBottom = 20 };
        _visibilityDescriptionLabel.MarginLeft = 90;
        _visibilityDescriptionLabel.WidthRequest = 345;
        _descriptionRow.PackStart(_visibilityDescriptionLabel);
        _mainBox.PackStart(_descriptionRow);
        _accessorsRow = new HBox();
        _accessorsLabelBox = new VBox();
        _accessorsLabelBox.WidthRequest = PlatformInfo.IsMac ? 64 : 44;
        _accessorsLabelBox.PackStart(new TextLabel(Localizer.GetText(DecodeText("", " .Éø\u0098tÁ;ò"), 0, false)));
        _accessorsRow.PackStart(_accessorsLabelBox, true);
        _accessorsBox = new VBox();
        _accessorListView = new ListView();
        _accessorListView.DataSource = _accessorStore;
        _accessorListView.Columns.Add(new ListViewColumn(Localizer.GetText(DecodeText("", "Ó(p§"), 0, false), new TextCellView(_accessTypeTextField)));
        _accessorListView.Columns.Add(new ListViewColumn(Localizer.GetText(DecodeText("4\u001E\u001Féãô´äÌÆÂÿ¶ª»·¡\u0084\u008D\u0090\u008Fw%QvLRC[{1%$(\n\u0015\u0008\u0006", ""), 0, false), new TextCellView(_accessorNameField)));
        // Press and release go to the same handler, so each one is marked handled and either one
        // can open the menu.
        _accessorListView.ButtonPressed += OnAccessorListButtonEvent;
        _accessorListView.ButtonReleased += OnAccessorListButtonEvent;
        _accessorsBox.PackStart(_accessorListView, true);
        Label hintLabel = new TextLabel(Localizer.GetText(DecodeText("\u00160\u0001\u000B\u0001\u0012RÆîøìÝÔÌÝÕ\u0083ª³²\u00AD\u0096Â¦\u0089g{YyxJ", "ò¹ø¬`í\u0011ÈQj\u0019"), 0, false)) { Wrap = WrapMode.Word, MarginBottom = 5 };
        hintLabel.WidthRequest = 345;
        _accessorsBox.PackStart(hintLabel);
        _userComboRow = new HBox();
        // The combos start hidden, and RefreshAccessorList shows them only when it has candidates
        // for them.
        _userCombo = new StyledComboBox { Visible = false, ItemsSource = _userStore };
        _userCombo.Views.Add(new TextCellView(_userNameField));
        _userCombo.SelectionChanged += OnUserComboSelectionChanged;
        _userCombo.WidthRequest = 230;
        _userComboRow.PackStart(_userCombo);
        _accessorsBox.PackStart(_userComboRow);
        _groupCombo = new StyledComboBox { Visible = false, ItemsSource = _groupStore };
        _groupCombo.Views.Add(new TextCellView(_groupNameField));
        _groupCombo.SelectionChanged += OnGroupComboSelectionChanged;
        _accessorsBox.PackStart(_groupCombo);
        _inviteRow = new HBox();
        _inviteButton = new StyledButton(Localizer.GetText(DecodeText("]IFBZ[m\u000F51+$\u001F\u0015\u0012ìÈóôûÖß\u009Dó¯¾¦¢¸", "\u0081}OÊcP\u0007ô"), 0, false)) { VerticalPlacement = WidgetPlacement.Center, Sensitive = false };
        _inviteEntry = new StyledTextEntry { VerticalPlacement = WidgetPlacement.Center, PlaceholderText = Localizer.GetText(DecodeText("", "OÄY0üÒ\u009E"), 0, false) };
        // Keeps the invite button enabled only while the entry holds a valid email address.
        _inviteEntry.Changed += (sender, e) =>
        {
            _inviteButton.Sensitive = EmailValidator.IsValid(_inviteEntry.Text);
        };
        _inviteEntry.MarginLeft = PlatformInfo.IsMac ? 2 : 0;
        _inviteRow.PackStart(_inviteEntry, true);
        _inviteRow.PackStart(_inviteButton);
        _accessorsBox.PackStart(_inviteRow);
        _accessorsRow.PackStart(_accessorsBox, true);
        _mainBox.PackStart(_accessorsRow, true);
        BusySpinner spinner = new BusySpinner();
        spinner.HorizontalPlacement = WidgetPlacement.Center;
        spinner.VerticalPlacement = WidgetPlacement.Center;
        _busyOverlay = new VBox();
        _busyOverlay.BackgroundColor = ThemeColors.Background.WithAlpha(0.5);
        _busyOverlay.PackStart(spinner, true);
        _canvas = new Canvas();
        _canvas.AddChild(_mainBox);
        // Only the main box follows canvas resizes; the overlay is sized when it is shown.
        _canvas.BoundsChanged += OnCanvasBoundsChanged;
        base.Height = 460;
        base.Width = 460;
        Content = _canvas;
        // The localized title is formatted with the brain's name.
        base.Title = Localizer.GetText(DecodeText("øª«½·¸È¨\u0090\u0092wHcyvHlWX':#y\n\u000C\u0018\u001F\u001F", ""), new string[] { brain.Name });
        // Showing the window starts the async load. The Closed handler sets _isClosed so that late
        // callbacks stop.
        base.Shown += OnShown;
        base.Closed += (sender, e) =>
        {
            _isClosed = true;
        };
        // Called last because it uses the controls built above.
        InitializeSharing();
    }

    /// <summary>
    /// Keeps the main box filling the whole canvas after each resize.
    /// </summary>
    private void OnCanvasBoundsChanged(object sender, EventArgs e)
    {
        CanvasLayout.SetChildBounds(_canvas, _mainBox, _canvas.Bounds);
    }

    /// <summary>
    /// Same mask scheme as Decode: the seed is the sum of the first four key chars cut to 16 bits,
    /// and char i is XORed with (seed + 7i) % 255.
    /// </summary>
    private static string DecodeText(string text, string key)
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
    /// One logger for the class; InitializeSharing uses it when the server's web address cannot be
    /// read.
    /// </summary>
    private static readonly ILogger _log = LogManager.GetLogger(Decode("âÕ¡\u0089\u00A0¸\u0089\u0089À±\u0099w`fvP\tkQU7\u0008#96\u0008,\u0017\u0018çúãÓ÷ÄÀÜÝ", "(^Çhg\u0012\u0092d%ùsÞå"));
}
