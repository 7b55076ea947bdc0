/*
 * Shows a dialog for viewing and editing who can access a brain and whether the brain is public.
 * When the dialog is shown it loads the accessor list through brain.Client, keeps the server copy
 * in originalAccessors and edits a JSON deep copy in accessors. Every context-menu, combo-box and
 * invite action changes that copy and then calls RefreshAccessorList, which rebuilds the list view
 * and the two picker stores from it. Saving compares the copy with the originals, asks for
 * confirmation on self-demotion and new invitations, and sends the whole list with the public flag
 * through UpdateBrainAccessorsAsync. When the public flag changed, it also writes the sharing mode
 * into the brain settings, and closing with unsaved edits asks first unless promptOnClose has been
 * cleared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Xwt;
using WelreLio.Common;
using WelreLio.Common.Api;
using WelreLio.Common.Model;
using WelreLio.Common.Model.Sharing;
using WelreLio.Core;
using WelreLio.Core.Accounts;
using WelreLio.Utilities;

namespace WelreLio.ManageSettingsViews
{
    /// <summary>
    /// Builds its whole widget tree in the constructor, but stays inert until OnShown has loaded
    /// data and set isLoaded.
    /// </summary>
    public class ShareBrainDialog : BaseDialog
    {
        /// <summary>
        /// Set only after OnShown has filled accessors and originalAccessors; RefreshAccessorList,
        /// ShowAccessorMenu, OnSaveRequested and OnCloseRequested all check it so they never touch
        /// those lists while they are still null.
        /// </summary>
        private bool isLoaded;
        /// <summary>
        /// Set by the Closed handler so that async work finishing after the window closes does not
        /// rebuild the list or remove the overlay.
        /// </summary>
        private bool isClosed;
        /// <summary>
        /// Cleared before every programmatic close, so OnCloseRequested skips the discard prompt.
        /// </summary>
        private bool promptOnClose = true;

        /// <summary>
        /// Server state as loaded; it is never edited and serves as the baseline for HasChanges and
        /// HasNewAccessors.
        /// </summary>
        private List<BrainAccessor> originalAccessors;
        /// <summary>
        /// Working copy edited by the UI and sent to the server on save; entries are only added
        /// here, never removed, so every original accessor id can still be found.
        /// </summary>
        private List<BrainAccessor> accessors;

        /// <summary>
        /// Public flag as loaded, compared with the checkbox to detect a change and to decide
        /// whether the sharing-mode setting must be rewritten.
        /// </summary>
        private bool originalIsPublic;
        /// <summary>
        /// Whether the current user had Admin access when loading; it gates the context menu, the
        /// pickers and the save button.
        /// </summary>
        private bool isAdmin;

        private readonly Brain brain;

        private readonly Canvas rootCanvas;
        private readonly VBox loaderOverlay;
        private readonly VBox mainBox;
        private readonly VBox accessColumn;
        private readonly VBox accessLabelColumn;
        private readonly HBox publicRow;
        private readonly HBox descriptionRow;
        private readonly HBox accessRow;
        private readonly HBox userPickerRow;
        private readonly HBox urlRow;

        private readonly TextEntry urlEntry;
        private readonly Button copyButton;
        private readonly CheckBox publicCheckBox;
        private readonly Label publicDescriptionLabel;
        private readonly ComboBox userComboBox;
        private readonly ComboBox groupComboBox;
        private readonly ListView accessorListView;
        private readonly HBox inviteRow;

        private readonly TextEntry inviteEmailEntry;
        private readonly Button inviteButton;

        private readonly ListStore userStore;
        private readonly ListStore groupStore;
        private readonly ListStore accessorStore;
        /// <summary>
        /// Column keys for the three stores; each AddXRow method writes to the fields of exactly
        /// one store.
        /// </summary>
        private readonly DataField<Guid> accessorIdField = new DataField<Guid>();
        private readonly DataField<string> accessorNameField = new DataField<string>();
        private readonly DataField<string> accessorEmailField = new DataField<string>();
        private readonly DataField<AccessType> accessTypeField = new DataField<AccessType>();
        private readonly DataField<string> accessTypeTextField = new DataField<string>();
        private readonly DataField<Guid> userIdField = new DataField<Guid>();
        private readonly DataField<string> userNameField = new DataField<string>();
        private readonly DataField<AccessorUserType> userTypeField = new DataField<AccessorUserType>();
        private readonly DataField<Guid> groupIdField = new DataField<Guid>();
        private readonly DataField<string> groupNameField = new DataField<string>();

        /// <summary>
        /// Only lays out widgets and wires events; the data arrives later in OnShown, so every
        /// control starts empty or disabled.
        /// </summary>
        public ShareBrainDialog(Brain brain)
        {
            this.brain = brain;

            // The user store puts the name first because the combo box shows userNameField; column
            // order does not matter for lookups, which go through the field keys.
            accessorStore = new ListStore(accessorIdField, accessorNameField, accessorEmailField, accessTypeField, accessTypeTextField);
            userStore = new ListStore(userNameField, userIdField, userTypeField);
            groupStore = new ListStore(groupIdField, groupNameField);

            // Registers the save action; OnSaveRequested decides whether it really saves.
            AddActionButton(Localizer.GetText(DecodeLayoutString("", "·n\u0085;*"), 0, false), OnSaveRequested);

            BuildButtonRow();

            mainBox = new VBox();

            urlRow = new HBox();
            urlRow.PackStart(new AppLabel(Localizer.GetText(DecodeLayoutString("f\u00929·Òk@ö0\u0001±", "ë?\u0002´¡ðä¡«p"), 0, false)));

            copyButton = new AppButton(Localizer.GetText(DecodeLayoutString("ÔÁÑÑ´ïßזШ©½ÅС", "Þ\u001AL\u00A0ªöBÒ\u0090\u00A0"), 0, false))
            {
                VerticalPlacement = WidgetPlacement.Center
            };

            urlEntry = new AppTextEntry()
            {
                ReadOnly = true,
                VerticalPlacement = WidgetPlacement.Center
            };
            // Left margins and column widths differ per platform so the URL entry, the checkbox
            // and the access list line up with the labels.
            urlEntry.MarginLeft = Platform.IsMac ? 16 : 14;
            urlRow.PackStart(urlEntry, true);

            urlRow.PackStart(copyButton);

            mainBox.PackStart(urlRow);


            publicRow = new HBox();

            publicCheckBox = new AppCheckBox(Localizer.GetText(DecodeLayoutString("ÁÀ\u008F¥\u0010·¦m,\u00A5£\u001CB~{xt", "¸J\\\u000CÛé`\u0080 \u0083\u0088ú<Û"), 0, false))
            {
                // Stays disabled until OnShown confirms that the current user is an admin.
                Sensitive = false
            };
            publicCheckBox.MarginLeft = Platform.IsMac ? 80 : 70;

            publicRow.PackStart(publicCheckBox);

            mainBox.PackStart(publicRow);

            descriptionRow = new HBox();


            publicDescriptionLabel = new AppLabel()
            {
                Wrap = WrapMode.Word,
                MarginLeft = 18,
                MarginBottom = 20
            };
            // This overrides the MarginLeft set in the initializer just above, so the label ends
            // up at 90.
            publicDescriptionLabel.MarginLeft = 90;
            publicDescriptionLabel.WidthRequest = 345;
            descriptionRow.PackStart(publicDescriptionLabel);

            mainBox.PackStart(descriptionRow);


            accessRow = new HBox();

            accessLabelColumn = new VBox();
            accessLabelColumn.WidthRequest = Platform.IsMac ? 64 : 44;
            accessLabelColumn.PackStart(new AppLabel(Localizer.GetText(DecodeLayoutString("Àß¾ûóÎùÜ£îãÒàÀô", ":\u0006Ýg¥¢×]«MeBþ\u0002"), 0, false)));

            accessRow.PackStart(accessLabelColumn, true);


            accessColumn = new VBox();

            // Bound to accessorStore; RefreshAccessorList clears and refills that store instead of
            // replacing it.
            accessorListView = new ListView();
            accessorListView.DataSource = accessorStore;

            // The first column shows the localized access text and the second the display name;
            // the Guid and the AccessType stay hidden and are read back by row in
            // ShowAccessorMenu.
            accessorListView.Columns.Add(new ListViewColumn(Localizer.GetText(DecodeLayoutString("]IFBZ[m\u000F51+$\u001F\u0015\u0012ìÈóôûÖß\u009Dù®¤º»³¥\u0088\u0091\u009Cr{CskAG", "\u0092ík-;¶÷P\u000Bð;"), 0, false), new TextCellView(accessTypeTextField)));
            accessorListView.Columns.Add(new ListViewColumn(Localizer.GetText(DecodeLayoutString("5\u0011\u001EêâóµçÍÙÃü·\u00ADº´\u00A0\u008B\u008C\u0093\u008Ev\"PuM]BXz6$')5\u0014\u000B\u0007", "æñ\"v·¥î¾\u0083"), 0, false), new TextCellView(accessorNameField)));
            // Both press and release go to the same handler so the menu can open on whichever
            // event counts as a context-menu trigger on the platform.
            accessorListView.ButtonPressed += OnAccessorListButton;
            accessorListView.ButtonReleased += OnAccessorListButton;
            accessColumn.PackStart(accessorListView, true);

            var hintLabel = new AppLabel(Localizer.GetText(DecodeLayoutString("Jùÿïø²Ðýï­þä»´ªàÜÿ", "Sï\u008DS\u001E"), 0, false))
            {
                Wrap = WrapMode.Word,
                MarginBottom = 5,
                WidthRequest = 345
            };
            accessColumn.PackStart(hintLabel);


            userPickerRow = new HBox();

            // Hidden until RefreshAccessorList finds organization users without access.
            userComboBox = new AppComboBox()
            {
                Visible = false,
                ItemsSource = userStore,
            };
            userComboBox.Views.Add(new TextCellView(userNameField));
            userComboBox.SelectionChanged += OnUserSelected;
            userComboBox.WidthRequest = 230;

            userPickerRow.PackStart(userComboBox);

            accessColumn.PackStart(userPickerRow);

            groupComboBox = new AppComboBox()
            {
                Visible = false,
                ItemsSource = groupStore,
            };
            groupComboBox.Views.Add(new TextCellView(groupNameField));
            groupComboBox.SelectionChanged += OnGroupSelected;

            accessColumn.PackStart(groupComboBox);

            inviteRow = new HBox();

            inviteButton = new AppButton(Localizer.GetText(DecodeLayoutString("Ë*?9¾ÿÈÔ¼ë", "\u009DOöð\u009E"), 0, false))
            {
                VerticalPlacement = WidgetPlacement.Center,
                Sensitive = false,
            };

            inviteEmailEntry = new AppTextEntry()
            {
                VerticalPlacement = WidgetPlacement.Center,
                PlaceholderText = Localizer.GetText(DecodeLayoutString("âÄÕ×\u00AD®þ\u0092º\u008C\u0098±\u0088c`~V}FI@Io\t+2\u0008\u0017\u000E\0/éæËøýÊÆ", "§ù¥Ä¾Ñ\u0080ÍÐÕþ"), 0, false),
            };
            // The invite button is enabled only while the text is a valid email address, and this
            // is re-checked on every edit.
            inviteEmailEntry.Changed += delegate {
                inviteButton.Sensitive = EmailValidator.IsValidEmail(inviteEmailEntry.Text);
            };
            inviteEmailEntry.MarginLeft = Platform.IsMac ? 2 : 0;

            inviteRow.PackStart(inviteEmailEntry, true);

            inviteRow.PackStart(inviteButton);

            accessColumn.PackStart(inviteRow);

            accessRow.PackStart(accessColumn, true);

            mainBox.PackStart(accessRow, true);


            // The overlay is built once and only attached to rootCanvas by ShowLoader, which keeps
            // it above mainBox.
            var spinner = new LoadingSpinner()
            {
                HorizontalPlacement = WidgetPlacement.Center,
                VerticalPlacement = WidgetPlacement.Center
            };

            loaderOverlay = new VBox();
            loaderOverlay.BackgroundColor = ThemeColors.Shadow.WithAlpha(0.5d);
            loaderOverlay.PackStart(spinner, true);


            rootCanvas = new Canvas();
            rootCanvas.AddChild(mainBox);
            // Only mainBox follows the canvas size here; the overlay gets its bounds when
            // ShowLoader attaches it.
            rootCanvas.BoundsChanged += (sender, args) => { rootCanvas.SetChildBounds(mainBox, rootCanvas.Bounds); };

            Height = 460;
            Width = 460;
            Content = rootCanvas;

            // The brain name is passed as the argument for the localized title.
            Title = Localizer.GetText(DecodeLayoutString("SwD@\\]o\r+?)&\u0019\u0013\u0010îÆíöùÐÙ\u009FìÖ²¡±", "¿¼õÓ¿×\u00B5á°"), new string[] { brain.Name });

            Shown += OnShown;
            // Marks the dialog closed for the async callbacks that check isClosed.
            Closed += (sender, args) => { isClosed = true; };

            // Runs after all widgets exist, because SetupEvents sets the checkbox state and the
            // URL and attaches handlers to them.
            SetupEvents(); //Set up events
        }

        /// <summary>
        /// The overlay is disposed separately, since it may not be attached to the canvas when the
        /// dialog is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            loaderOverlay.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Loads the sharing state once the window is visible, with the loader overlay covering the
        /// form until the data is in place.
        /// </summary>
        private async void OnShown(object sender, EventArgs e)
        {
            ShowLoader();

            // On error the first message is shown and the dialog closes without the
            // unsaved-changes prompt; isLoaded stays false, so nothing else uses the empty lists.
            var result = await brain.Client.GetBrainAccessorsAsync(brain.Id);
            if(result.HasErrors())
            {
                App.Dialogs.ShowMessage(Localizer.GetText(DecodeString("½î£¯ìð÷ Ó¨ãÞÙÀÔãÉ«®ÑµºµÏÙ´±°ÍÖùáü³çíè÷@", "Ö­ÁÌÈí"), 0, false), result.Errors[0]);
                CloseWithoutPrompt();

                return;
            }

            // The server URL and public flag replace the provisional values SetupEvents filled in
            // from local data.
            urlEntry.Text = result.PublicUrl;

            originalAccessors = result.BrainAccessors;
            // A serialize-then-deserialize round trip gives accessors their own BrainAccessor
            // objects, so edits never reach originalAccessors and HasChanges can compare the two.
            accessors = JsonConvert.DeserializeObject<List<BrainAccessor>>(JsonConvert.SerializeObject(result.BrainAccessors));

            // Single needs exactly one entry for the current accessor and throws
            // InvalidOperationException otherwise.
            var self = accessors.Single(accessor => accessor.AccessorId == brain.AccessorId);
            isAdmin = self.AccessType == AccessType.Admin;
            if(isAdmin == false)
            {
                // if not an admin, disable the options as well.
                userComboBox.Sensitive = false;
                inviteRow.Sensitive = false;
                inviteButton.Sensitive = false;
                ActionButton.Sensitive = false;
            }

            // Non-admins see the current sharing state read-only: the checkbox, the user picker,
            // the invite row and the save button are all disabled.
            publicCheckBox.Sensitive = isAdmin;
            publicCheckBox.State = result.IsPublic ? CheckBoxState.On : CheckBoxState.Off;

            originalIsPublic = result.IsPublic ;

            UpdatePublicDescription(); //Must be after the state is set from the result
            // isLoaded must be set before RefreshAccessorList, which returns immediately while it
            // is false.
            isLoaded = true;
            RefreshAccessorList();

            HideLoader();
        }

        /// <summary>
        /// Fills provisional values from local brain data and attaches handlers; on non-local
        /// servers it also wires the invite actions.
        /// </summary>
        private void SetupEvents()
        {
            UpdatePublicDescription();

            // This provisional state comes from the local SharingMode and is overwritten by the
            // server value in OnShown.
            publicCheckBox.State = brain.SharingMode == SharingMode.Public ? CheckBoxState.On : CheckBoxState.Off;
            publicCheckBox.Toggled += (sender, args) => { UpdatePublicDescription(); };

            // Finds the account that owns the brain and checks whether its server is local.
            var account = App.AccountManager.Accounts.SingleOrDefault(item => item.UserId == brain.Owner.UserId);
            var isLocalServer = App.AccountManager.GetServers().Single(server => server.Id == account.ServerId).IsLocal;

            // The share URL is the web base URL, a fixed path and the brain id.
            urlEntry.Text = ServerInfo.WebBaseUrl + DecodeString("\u0097ò¯ª¯ê§\u00A2ßì½àßßä¶á®ª³³Ô×æñí÷î×ÓÏ©´³¡¹­ºÙäá¤¼Á¨°ª¹", "Ä±Ò¬«Â¦") + brain.Id.ToString();
            copyButton.Clicked += (sender, args) => { Clipboard.SetText(urlEntry.Text); };

            // Local servers do not offer email invitations, so the row is hidden and its handlers
            // are never attached.
            if(isLocalServer)
            {
                inviteRow.Visible = false;
                return;
            }

            inviteButton.Clicked += (sender, args) => { AddInviteEmail(); };

            // Pressing Return or keypad Enter with text in the entry invites the address and sets
            // skipNextSave, so the save request that follows this key press is ignored once.
            inviteEmailEntry.KeyPressed += (sender, args) =>
            {
                if(inviteEmailEntry.Text.Length > 0 && (args.Key == Key.Return || args.Key == Key.NumPadEnter))
                {
                    skipNextSave = true;
                    AddInviteEmail();
                }
            };
        }

        /// <summary>
        /// Consumed and reset by the next OnSaveRequested call.
        /// </summary>
        private bool skipNextSave;

        /// <summary>
        /// Invalid addresses are ignored silently; otherwise the address is invited and the entry
        /// and button are reset.
        /// </summary>
        private void AddInviteEmail()
        {
            if(EmailValidator.IsValidEmail(inviteEmailEntry.Text) == false)
            {
                return;
            }

            InviteEmail(inviteEmailEntry.Text);

            inviteEmailEntry.Text = "";
            inviteButton.Sensitive = false;
        }

        /// <summary>
        /// Each character is XORed with (seed + index * 7) % 255, where seed is the sum of the
        /// first four key characters truncated to a char. With seed 100, index 2 uses mask (100 +
        /// 14) % 255 = 114. Applying the same key twice gives back the input.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            // The sum wraps at 65536 because of the char cast, and the % 255 keeps every mask
            // between 0 and 254, so only the low byte of a character changes.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);

            char[] chars = text.ToCharArray();
            for(int index = 0; index < chars.Length; index++)
                chars[index] = (char)(chars[index] ^ ((seed + (index * 7)) % 255));

            return new string(chars);
        }

        /// <summary>
        /// Applies the same transformation as DecodeString and is used for the layout labels built
        /// in the constructor.
        /// </summary>
        private static string DecodeLayoutString(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);

            char[] chars = text.ToCharArray();
            for(int index = 0; index < chars.Length; index++)
                chars[index] = (char)(chars[index] ^ ((seed + (index * 7)) % 255));

            return new string(chars);
        }

        /// <summary>
        /// Passes 0 to the localizer when the checkbox is on and 1 when it is off, so the
        /// description follows the public state.
        /// </summary>
        private void UpdatePublicDescription()
        {
            publicDescriptionLabel.Text = Localizer.GetText(DecodeString("¬fÿdÿÚþVêÜÇ´= Rðí½¥6¬WÍÍÕÔÎÒ×ÀàÌ\u008C­\u0089\u0099£xl[:", "½zBè=¾\u001D¼s\u000B\u0097\n\u0094ë"), publicCheckBox.State == CheckBoxState.On ? 0 : 1, false);
        }

        /// <summary>
        /// Closes through the base class with the prompt disabled, used when loading fails.
        /// </summary>
        private void CloseWithoutPrompt()
        {
            promptOnClose = false;
            base.Close();
        }

        /// <summary>
        /// Rebuilds the accessor list and both picker stores from accessors; every edit path ends
        /// here.
        /// </summary>
        private void RefreshAccessorList()
        {
            // Called from SetAccessType and InviteEmail, which can fire after the window closed or
            // before loading finished.
            if (isClosed || !isLoaded)
            {
                return;
            }

            accessorStore.Clear();

            // The old row counts are captured before any new rows are appended, so the old rows
            // can later be removed from the front of each store.
            int oldUserRowCount = userStore.RowCount;
            int oldGroupRowCount = groupStore.RowCount;

            // Sorts the working list in place by Name, which also fixes the order of the listed
            // rows and the user picker.
            accessors.Sort((first, second) => first.Name.CompareTo(second.Name));

            // The current accessor is always the first row, shown under a localized label with an
            // empty email and None access when it is missing from the list.
            var self = accessors.SingleOrDefault(accessor => accessor.AccessorId == brain.AccessorId);
            AddAccessorRow(brain.AccessorId, Localizer.GetText(DecodeString("", ""), 0, false), "", self == null ? AccessType.None : self.AccessType);

            // Entries with None access are left out. Accepted accessors show their name, and
            // pending invitations show their email plus a suffix.
            foreach (var accessor in accessors.Where(item => item.AccessorId != brain.AccessorId))
            {
                if (!accessor.IsPending && accessor.AccessType != AccessType.None)
                {
                    AddAccessorRow(accessor.AccessorId, accessor.Name, accessor.EmailAddress, accessor.AccessType);
                }
                else if (accessor.IsPending && accessor.AccessType != AccessType.None)
                {
                    AddAccessorRow(accessor.AccessorId, accessor.EmailAddress + DecodeString("¢¡ÀòðÁÅÝÝè", "\u008FÃíA^\"ej±Ìt¸ñÌ\u00138âÜP"), accessor.EmailAddress, accessor.AccessType);
                }
            }

            // Only admins get the pickers for adding organization members who have no access yet.
            if (isAdmin)
            {
                // Users and groups are told apart by IsGroup, and both must be organization
                // members with None access.
                var availableUsers = accessors.Where(item => item.IsOrganizationUser && item.AccessType == AccessType.None && !item.IsGroup).ToList();
                availableUsers.Sort((first, second) => first.Name.CompareTo(second.Name));

                if (availableUsers.Count > 0)
                {
                    userComboBox.Visible = true;
                    userComboBox.Sensitive = true;
                    // Row 0 of each picker is a placeholder with Guid.Empty, which the selection
                    // handlers ignore.
                    AddUserRow(Guid.Empty, Localizer.GetText(DecodeString("3\u0017äàüý\u008FíËßÉ\u0086¹³°\u008E¦\u008D\u0096\u0099wx<XDC{FY1", ""), 0, false), AccessorUserType.None);
                    foreach (var user in availableUsers)
                    {
                        AddUserRow(user.AccessorId, user.Name, user.BrainAccessorUserType);
                    }
                }
                else
                {
                    userComboBox.Visible = false;
                    userComboBox.Sensitive = false;
                }

                var availableGroups = accessors
                    .Where(item => item.IsOrganizationUser && item.AccessType == AccessType.None && item.IsGroup)
                    .OrderBy(item => item.Name)
                    .ToList();

                if (availableGroups.Count > 0)
                {
                    groupComboBox.Visible = true;
                    groupComboBox.Sensitive = true;
                    AddGroupRow(Guid.Empty, Localizer.GetText(DecodeString("", ""), 0, false));
                    foreach (var group in availableGroups)
                    {
                        AddGroupRow(group.AccessorId, group.Name);
                    }
                }
                else
                {
                    groupComboBox.Visible = false;
                    groupComboBox.Sensitive = false;
                }
            }

            // Removes the old rows from the front, so only the rows appended above remain. With 3
            // old rows and 4 new ones the store holds 7, and three removals at index 0 leave the 4
            // new rows.
            for (int index = 0; index < oldUserRowCount; index++)
            {
                userStore.RemoveRow(0);
            }

            for (int index = 0; index < oldGroupRowCount; index++)
            {
                groupStore.RemoveRow(0);
            }

            // Resetting to the placeholder raises SelectionChanged, and the handlers return early
            // for index 0.
            userComboBox.SelectedIndex = 0;
            groupComboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Appends one list row and fills all five accessor fields.
        /// </summary>
        private void AddAccessorRow(Guid accessorId, string name, string emailAddress, AccessType accessType)
        {
            int row = accessorStore.AddRow();

            string accessText;
            // Maps each known access type to localized text; any other value falls back to the
            // enum name.
            switch (accessType)
            {
                case AccessType.Admin:
                    accessText = Localizer.GetText(DecodeString("", "f\u0089F¤vs¸\u0010Üé"), 0, false);
                    break;
                case AccessType.Edit:
                    accessText = Localizer.GetText(DecodeString("dNOYS$d\u0014<6\u0012/\u0006\u001AëçÑôýÀßÀ\u0094\u0096º¦¢¸\u0096", ""), 0, false);
                    break;
                case AccessType.Read:
                    accessText = Localizer.GetText(DecodeString("j\\]/%6v\u001A\u0002\u0004\09ðèùùßÆÏÖÉ²æ\u009D³¼\u0080\u008E\u0080", "v$\u0002\u0091ÆD0&"), 0, false);
                    break;
                case AccessType.None:
                    accessText = Localizer.GetText(DecodeString("", "çÊ0¾³Ò`ÃÅ\u00979¸"), 0, false);
                    break;
                default:
                    accessText = accessType.ToString();
                    break;
            }

            accessorStore.SetValue(row, accessorIdField, accessorId);
            accessorStore.SetValue(row, accessorNameField, name);
            accessorStore.SetValue(row, accessorEmailField, emailAddress);
            accessorStore.SetValue(row, accessTypeField, accessType);
            accessorStore.SetValue(row, accessTypeTextField, accessText);
        }

        /// <summary>
        /// Appends a user-picker row; the user type is kept so OnUserSelected can choose the
        /// initial access level.
        /// </summary>
        private void AddUserRow(Guid userId, string name, AccessorUserType userType)
        {
            int row = userStore.AddRow();
            userStore.SetValue(row, userIdField, userId);
            userStore.SetValue(row, userNameField, name);
            userStore.SetValue(row, userTypeField, userType);
        }

        private void AddGroupRow(Guid groupId, string name)
        {
            int row = groupStore.AddRow();
            groupStore.SetValue(row, groupIdField, groupId);
            groupStore.SetValue(row, groupNameField, name);
        }

        /// <summary>
        /// Marks both press and release as handled and opens the menu only for the event that
        /// MouseHelper treats as a context-menu trigger.
        /// </summary>
        private void OnAccessorListButton(object sender, ButtonEventArgs e)
        {
            e.Handled = true;

            if (MouseHelper.IsContextMenuTrigger(e))
            {
                ShowAccessorMenu(e);
            }
        }

        /// <summary>
        /// Builds the per-accessor menu for admins: the email address (disabled), three access
        /// checks, a separator and Remove. Each item writes through SetAccessType.
        /// </summary>
        private void ShowAccessorMenu(ButtonEventArgs e)
        {
            if (!isLoaded || !isAdmin)
            {
                return;
            }

            // Returns early for clicks below the last row.
            int row = accessorListView.GetRowAtPosition(e.Position);
            if (row < 0)
            {
                return;
            }

            Menu menu = MenuHelper.CreateMenu();

            Guid accessorId = accessorStore.GetValue(row, accessorIdField);
            // The row stores only the accessor id, so the full accessor is looked up in the
            // working list.
            var accessor = accessors.Single(item => item.AccessorId == accessorId);

            var emailItem = new MenuItem(accessor.EmailAddress) { Sensitive = false };
            menu.Items.Add(emailItem);

            AccessType currentAccess = accessorStore.GetValue(row, accessTypeField);

            CheckBoxMenuItem accessItem = MenuItemHelper.CreateCheckItem(Localizer.GetText(DecodeString("", "\u0019\u0006ªÈ"), 0, false), false);
            // Admin is offered to licensed accessors when App.CanManageAccess is true; it is
            // always enabled on the current accessor's own row.
            accessItem.Sensitive = (accessor.BrainAccessorUserType == AccessorUserType.Licensed && App.CanManageAccess) || accessorId == brain.AccessorId;
            accessItem.Clicked += (sender, args) => { SetAccessType(accessorId, AccessType.Admin); };
            accessItem.Checked = currentAccess == AccessType.Admin;
            menu.Items.Add(accessItem);

            accessItem = MenuItemHelper.CreateCheckItem(Localizer.GetText(DecodeString("", "\u0002öÖÔ\u0015D£ëþAÓ"), 0, false), false);
            // Edit is offered only to licensed accessors and only when App.CanManageAccess is
            // true.
            accessItem.Sensitive = accessor.BrainAccessorUserType == AccessorUserType.Licensed && App.CanManageAccess;
            accessItem.Clicked += (sender, args) => { SetAccessType(accessorId, AccessType.Edit); };
            accessItem.Checked = currentAccess == AccessType.Edit;
            menu.Items.Add(accessItem);

            accessItem = MenuItemHelper.CreateCheckItem(Localizer.GetText(DecodeString("ÑõÂÆÞß\u0091\u0083©½¯\u00A0\u009B\u0091\u009E\u0090Gnw~QZ\u001Ee[$(6(", ""), 0, false), false);
            // Read and Remove are enabled for every other accessor, and on the user's own row only
            // when App.CanManageAccess is true.
            accessItem.Sensitive = App.CanManageAccess || accessorId != brain.AccessorId;
            accessItem.Clicked += (sender, args) => { SetAccessType(accessorId, AccessType.Read); };
            accessItem.Checked = currentAccess == AccessType.Read;
            menu.Items.Add(accessItem);

            menu.Items.Add(new SeparatorMenuItem());

            var removeItem = new MenuItem(Localizer.GetText(DecodeString("ù\u00ADª¾¶\u0087É«\u0091\u0095pI`xIIoV_&9\"v\r\u0003\0\u001B\rç", ""), 0, false))
            {
                Sensitive = App.CanManageAccess || accessorId != brain.AccessorId
            };
            // Remove sets the access to None instead of deleting the entry, so the accessor drops
            // out of the list and comes back in the pickers if it is an organization member.
            removeItem.Clicked += (sender, args) => { SetAccessType(accessorId, AccessType.None); };
            menu.Items.Add(removeItem);

            // The menu pops up over the dialog content.
            menu.Popup(Content);
        }

        /// <summary>
        /// Changes the working copy only; nothing is sent until the user saves.
        /// </summary>
        private void SetAccessType(Guid accessorId, AccessType accessType)
        {
            accessors.Single(item => item.AccessorId == accessorId).AccessType = accessType;
            RefreshAccessorList();
        }

        /// <summary>
        /// Matches the address case-insensitively against known accessors and does one of three
        /// things: it selects the existing row, restores access to Read, or adds a pending
        /// accessor.
        /// </summary>
        private void InviteEmail(string emailAddress)
        {
            // SingleOrDefault throws if two accessors share the address after lowercasing.
            var existing = accessors.SingleOrDefault(item => item.EmailAddress.ToLower() == emailAddress.ToLower());
            if (existing != null)
            {
                if (existing.AccessType != AccessType.None)
                {
                    // When the address already has access, its row is selected and the method
                    // returns without rebuilding the list.
                    for (int row = 0; row < accessorStore.RowCount; row++)
                    {
                        if (accessorStore.GetValue(row, accessorEmailField).ToLower() == emailAddress.ToLower())
                        {
                            accessorListView.SelectRow(row);
                            return;
                        }
                    }
                }
                else
                {
                    // A known accessor whose access was removed comes back with Read.
                    existing.AccessType = AccessType.Read;
                }
            }
            else
            {
                // Unknown addresses become pending accessors and count as new for HasNewAccessors
                // once their access is not None.
                accessors.Add(BrainAccessor.CreatePending(brain.Id, emailAddress));
            }

            RefreshAccessorList();
        }

        /// <summary>
        /// Grants access to the user picked in the combo and resets the combo to its placeholder.
        /// </summary>
        private void OnUserSelected(object sender, EventArgs e)
        {
            int selectedRow = userComboBox.SelectedIndex;
            // Index 0 is the placeholder and -1 means no selection; both are ignored.
            if (selectedRow <= 0)
            {
                return;
            }

            Guid userId = userStore.GetValue(selectedRow, userIdField);
            if (userId == Guid.Empty)
            {
                return;
            }

            // The combo is reset before SetAccessType because the refresh that follows removes the
            // user's row from the store.
            userComboBox.SelectedIndex = 0;

            AccessorUserType userType = userStore.GetValue(selectedRow, userTypeField);
            // Licensed users start with Edit access and all others with Read.
            SetAccessType(userId, userType == AccessorUserType.Licensed ? AccessType.Edit : AccessType.Read);
        }

        /// <summary>
        /// Picked groups always start with Edit access.
        /// </summary>
        private void OnGroupSelected(object sender, EventArgs e)
        {
            if (groupComboBox.SelectedIndex <= 0)
            {
                return;
            }

            Guid groupId = groupStore.GetValue(groupComboBox.SelectedIndex, groupIdField);
            if (groupId == Guid.Empty)
            {
                return;
            }

            groupComboBox.SelectedIndex = 0;
            SetAccessType(groupId, AccessType.Edit);
        }

        /// <summary>
        /// Handles the save action. It first turns any pending text in the invite entry into an
        /// invitation, then confirms self-demotion or self-removal before saving.
        /// </summary>
        private async void OnSaveRequested()
        {
            // Returns once, clearing the flag, after an Enter press in the invite entry; also
            // returns when nothing was loaded.
            if (skipNextSave || !isLoaded)
            {
                skipNextSave = false;
                return;
            }

            // A valid address still in the entry is invited before saving. Invalid non-blank text
            // stops the save with a message, and whitespace-only text is ignored.
            if (inviteEmailEntry.Text.Length > 0)
            {
                if (EmailValidator.IsValidEmail(inviteEmailEntry.Text))
                {
                    AddInviteEmail();
                }
                else if (inviteEmailEntry.Text.Trim().Length > 0)
                {
                    App.Dialogs.ShowMessage(
                        Localizer.GetText(DecodeString("\u0014>?\t\u0003\u0014TÄìæâßÖÊÛ×\u0081¤\u00AD°¯\u0090Ä¼\u009DstorywCETZ", "?\u009A÷~>º<"), 0, false),
                        Localizer.GetText(DecodeString("ëßÜ¨¤µ÷¥\u0083\u0087\u0081¾vj{waDMPO0d\u00186)\u0007\u0001\u001D\u001FÇäñþòäÈ×È¤»¼", "t¡IP®\u0003©£8\u008B\u0094gÃ"), 0, false),
                        new string[] { Localizer.GetText(DecodeString("", "©¬®è\u00A09Ä×"), 0, false) });
                    return;
                }
            }

            // Confirmation is needed when the current user is missing from the list or is an admin
            // who has taken away their own Admin access.
            var self = accessors.SingleOrDefault(item => item.AccessorId == brain.AccessorId);
            if (self == null || (self.AccessType != AccessType.Admin && isAdmin))
            {
                var dialog = new MessageDialog();
                if (self == null)
                {
                    dialog.Title = Localizer.GetText(DecodeString("", ""), 0, false);
                    dialog.Content = new AppLabel(Localizer.GetText(DecodeString("", "k\u009D ±\u009EÈv"), 0, false));
                }
                else
                {
                    dialog.Title = Localizer.GetText(DecodeString("F`q{qB\u0002v^(<\r$<\r\u00053\u001Aãâýæ²îÏÂËÞ¡¨\u0080²\u0096\u0085\u0095", "xT#\u0012"), 0, false);
                    dialog.Content = new AppLabel(Localizer.GetText(DecodeString("©\u009D\u009Aoev6ZBD@y0(99\u001F\u0006\u000F\u0016\tò¦Ø÷ïÊÂÜÞ\u0092¢£ºª\u008A\u0084\u0096¡or|TxNC_y\\%('(", "\u0010|³\u00ADÐo"), 0, false));
                }

                string continueButton = Localizer.GetText(DecodeString("ÖîÖÝßÙ\u0090\u009C©\u00A0", ""), 0, false);
                string cancelButton = Localizer.GetText(DecodeString("ÂòúáóÍ\u0084ÿ×", "ù¨ýßT6¹¼,"), 0, false);

                dialog.SetButtons(continueButton, new string[] { cancelButton });
                // Saving goes ahead only if the user picks the continue button.
                if (dialog.Run(this) == continueButton)
                {
                    await SaveChangesAsync();
                }

                return;
            }

            await SaveChangesAsync();
        }

        /// <summary>
        /// Reports a change when the public flag differs, when any original accessor has a
        /// different access type, or when a new accessor has access.
        /// </summary>
        private bool HasChanges()
        {
            if ((publicCheckBox.State == CheckBoxState.On) != originalIsPublic)
            {
                return true;
            }

            // Single works here because accessors began as a copy of originalAccessors and entries
            // are never removed.
            foreach (var original in originalAccessors)
            {
                if (accessors.Single(item => item.AccessorId == original.AccessorId).AccessType != original.AccessType)
                {
                    return true;
                }
            }

            // Added accessors are not in originalAccessors, so they are checked separately.
            return HasNewAccessors();
        }

        /// <summary>
        /// Finds accessors without a matching id in originalAccessors whose access is not None;
        /// pending invitations show up here.
        /// </summary>
        private bool HasNewAccessors()
        {
            foreach (var current in accessors)
            {
                if (current.AccessType != AccessType.None && originalAccessors.SingleOrDefault(item => item.AccessorId == current.AccessorId) == null)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Checks the edits, confirms new invitations, sends the full list and then closes on
        /// success or shows the server error on failure.
        /// </summary>
        private async Task SaveChangesAsync()
        {
            // With nothing changed, the dialog simply closes without calling the server.
            if (!HasChanges())
            {
                promptOnClose = false;
                base.Close();
                return;
            }

            // Refuses to save a list with no Admin at all, because nobody could manage the brain
            // afterwards.
            if (accessors.Count(item => item.AccessType == AccessType.Admin) == 0)
            {
                App.Dialogs.ShowMessage(
                    Localizer.GetText(DecodeString("|V'!;<L,\u0014\u001E\nÇþòóÏéÌÕØ·¸ü\u0094\u0085\u0094\u009D\u0094\u009Ba_{mLB", ""), 0, false),
                    Localizer.GetText(DecodeString("", "Á@2Õá\u00834!"), 0, false),
                    new string[] { Localizer.GetText(DecodeString("rBJ1#=t.#", "\u0093U¢¤\u008D"), 0, false) });
                return;
            }

            // The result is kept so the confirmation message can still be shown after the save.
            bool hasInvitations = HasNewAccessors();
            if (hasInvitations)
            {
                var dialog = new MessageDialog();
                dialog.Title = Localizer.GetText(DecodeString("ÚÌÍßÕ¦æ\u008A²´\u0090©\u0080\u0098hfNu~AXA\u0017\u0003( 35\u0011\u0007\"\u0010\u001EôäúüòÛÙÁß±©", "\u0082Ã¡¶võ´©§ßY"), 0, false);
                dialog.Content = new AppLabel(Localizer.GetText(DecodeString("", "\u0012`%ÌÒ¦ÄäF²\u001Dd"), 1, false));

                string sendButton = Localizer.GetText(DecodeString("", "ãÄÓqcR\u0085"), 0, false);
                string cancelButton = Localizer.GetText(DecodeString("", "[SK'q7Y8="), 0, false);

                dialog.SetButtons(sendButton, new string[] { cancelButton });
                // Cancel here returns with all edits still in the dialog.
                if (dialog.Run(this) == cancelButton)
                {
                    return;
                }
            }

            // The overlay blocks input while the request runs.
            ShowLoader();

            bool isPublic = publicCheckBox.State == CheckBoxState.On;
            // The complete working list goes to the server together with the public flag.
            var result = await brain.Client.UpdateBrainAccessorsAsync(brain.Id, isPublic, accessors);
            if (result.Succeeded())
            {
                // The local SharingMode setting changes only when the flag changed, which keeps
                // SetupEvents' provisional checkbox state in step with the server next time.
                if ((publicCheckBox.State == CheckBoxState.On) != originalIsPublic)
                {
                    var settingsManager = App.Services.Resolve<BrainSettingsManager>();
                    settingsManager.Load(brain);

                    SharingMode sharingMode = publicCheckBox.State == CheckBoxState.On ? SharingMode.Public : SharingMode.Private;

                    List<BrainSetting> settings = settingsManager.GetSettingsDocument().Settings;
                    settingsManager.SetSetting(settings, BrainSettingKey.SharingMode, sharingMode.ToString());
                    settingsManager.Save(false);
                }

                // Cleared before Close so the success path does not trigger the discard prompt.
                promptOnClose = false;

                // After a successful save with invitations, a confirmation message is shown before
                // the dialog closes.
                if (hasInvitations)
                {
                    App.Dialogs.ShowMessage(
                        Localizer.GetText(DecodeString("", ""), 0, false),
                        Localizer.GetText(DecodeString("`BSU/ `\u00108\n\u001E3\n\u001EïãÕøÁÌÃÄ\u0090\u0080¡²³\u008D\u009B®\u0084\u0098GiztF{JXI", "p\u0092r®bB\u0017"), 0, false),
                        new string[] { Localizer.GetText(DecodeString("éÇÍ´¨\u00A0û\u0093¨", "Ç\u009DîW:"), 0, false) });
                }

                // Closes through the base class.
                base.Close();
            }
            else
            {
                // On failure the dialog stays open with the edits, and the overlay is removed so
                // the user can retry.
                HideLoader();

                var errorDialog = new MessageDialog();
                errorDialog.Title = Localizer.GetText(DecodeString("\u000E +\u000F\u0015@ \u0012æòáýüÒÈÐþ°»¿¥", ""), 0, false);
                errorDialog.Content = new AppLabel(result.Errors.FirstOrDefault() ?? "");
                errorDialog.SetButtons(Localizer.GetText(DecodeString("VnV]_Y\u0010\n\u0007", "âà¼\u0093\u0007Ø"), 0, false), Array.Empty<string>());

                // The error dialog is queued on the UI thread and parented to the main window
                // instead of this dialog.
                Application.Invoke(() => { errorDialog.Run(MainWindow.Current); }, true);
            }
        }

        /// <summary>
        /// Returning true lets the window close and returning false keeps it open.
        /// </summary>
        protected override bool OnCloseRequested()
        {
            // Programmatic closes and dialogs that never loaded close without asking.
            if (promptOnClose == false || isLoaded == false)
            {
                return true;
            }

            // Unsaved edits close only if the user picks the discard button.
            if (HasChanges())
            {
                var dialog = new MessageDialog();
                dialog.Title = Localizer.GetText(DecodeString("û³¡£±½¸±ã­Õ´¿¹¾ÌÌÜÉ£­¨ª¯¬¡è¤Æè¬´ÖÖÞÑ§¤à½®¥¦ÃÒ¦¤ÇÕ¨±°©²¸´²¥¦§é¤Ü÷ýö±Û¯ÏàÁññ", "ûÇ¼Ó6Oæ¤\u0090ñ\u0099.\u001A\"¥"), 0, false);
                dialog.Content = new AppLabel(Localizer.GetText(DecodeString("³\u0097ga{|\u000ClT^J\u0007>23\u000F)\u000C\u0015\u0018÷ø¼ÌÎÔÏÃÙ§\u0089¹¹±\u0081\u0088\u0087", "½j(§\u001BÑ.\u0083/Þ^!ë"), 0, false));

                string discardButton = Localizer.GetText(DecodeString("çÙÇÎ®¦á\u008F¸\u0097", "\u0089Ädò¯ñ\r+"), 0, false);
                string cancelButton = Localizer.GetText(DecodeString("3\r\u000BòâúµìÆ", "¨<\u0015w\u0081e"), 0, false);

                dialog.SetButtons(discardButton, new string[] { cancelButton });
                if (dialog.Run(this) == discardButton)
                    return true;
                else
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Attaches the overlay on top of mainBox and sizes it to the canvas.
        /// </summary>
        private void ShowLoader()
        {
            CanvasHelper.AddOverlay(rootCanvas, loaderOverlay);
            // The overlay needs its bounds set here because the BoundsChanged handler only resizes
            // mainBox.
            rootCanvas.SetChildBounds(loaderOverlay, rootCanvas.Bounds);
        }

        /// <summary>
        /// Removes the overlay if it is attached; it does nothing after the dialog has closed.
        /// </summary>
        private void HideLoader()
        {
            if(isClosed)
            {
                return;
            }

            // The check makes a second HideLoader call harmless.
            if (rootCanvas.Children.Contains(loaderOverlay))
                rootCanvas.RemoveChild(loaderOverlay);
        }
    }
}
