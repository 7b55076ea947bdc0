using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using WelreLio.___xx_x_x_x_x__xx____x__;
using WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_;
using WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xxx_xx__xx___x_x_x_x__x;
using WelreLio.___xx_x_x_x_x__xx____x__.__xxx__xxx_x__xx;
using WelreLio._x______xxxx_x_x__x_xx_;
using WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___;

namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x
{
    public class ShareBrainWindow : _x___x__xxxxxxxxx__x_
    {
        private bool _isLoaded;
        private bool _isClosed;
        private List<__x__xx__x__x__x_x__x_xx> _originalAccessors;
        private List<__x__xx__x__x__x_x__x_xx> _accessors;
        private bool _wasPublic;
        private bool _inviteSubmittedByEnter;
        private bool _isOwner;
        private readonly ___x_x____xxx___x__xxxxx _brain;
        private readonly Xwt.Canvas _canvas;
        private readonly Xwt.VBox _busyOverlay;
        private readonly Xwt.VBox _mainBox;
        private readonly Xwt.VBox _accessBox;
        private readonly Xwt.VBox _accessCaptionBox;
        private readonly Xwt.HBox _publicRow;
        private readonly Xwt.HBox _publicInfoRow;
        private readonly Xwt.HBox _accessRow;
        private readonly Xwt.HBox _groupUsersRow;
        private readonly Xwt.HBox _urlRow;
        private readonly Xwt.TextEntry _urlEntry;
        private readonly Xwt.Button _copyButton;
        private readonly Xwt.CheckBox _publicCheckBox;
        private readonly Xwt.Label _publicInfoLabel;
        private readonly Xwt.ComboBox _groupUsersComboBox;
        private readonly Xwt.ComboBox _domainsComboBox;
        private readonly Xwt.ListView _accessListView;
        private readonly Xwt.HBox _inviteRow;
        private readonly Xwt.TextEntry _inviteEntry;
        private readonly Xwt.Button _inviteButton;
        private readonly Xwt.ListStore _groupUsersStore;
        private readonly Xwt.ListStore _domainsStore;
        private readonly Xwt.ListStore _accessStore;
        private bool _confirmOnClose = true;
        private readonly Xwt.DataField<Guid> _accessIdField = new Xwt.DataField<Guid>();
        private readonly Xwt.DataField<string> _accessNameField = new Xwt.DataField<string>();
        private readonly Xwt.DataField<string> _accessEmailField = new Xwt.DataField<string>();
        private readonly Xwt.DataField<____xxxx_x__xx__x__x___> _accessTypeField = new Xwt.DataField<____xxxx_x__xx__x__x___>();
        private readonly Xwt.DataField<string> _accessTypeTextField = new Xwt.DataField<string>();
        private readonly Xwt.DataField<Guid> _groupUserIdField = new Xwt.DataField<Guid>();
        private readonly Xwt.DataField<string> _groupUserNameField = new Xwt.DataField<string>();
        private readonly Xwt.DataField<__x_x_x_x__xx___xx_x_x__> _groupUserTypeField = new Xwt.DataField<__x_x_x_x__xx___xx_x_x__>();
        private readonly Xwt.DataField<Guid> _domainIdField = new Xwt.DataField<Guid>();
        private readonly Xwt.DataField<string> _domainNameField = new Xwt.DataField<string>();

        public ShareBrainWindow(___x_x____xxx___x__xxxxx brain)
        {
            _brain = brain;

            _accessStore = new Xwt.ListStore(_accessIdField, _accessNameField, _accessEmailField,
                _accessTypeField, _accessTypeTextField);
            _groupUsersStore = new Xwt.ListStore(_groupUserNameField, _groupUserIdField, _groupUserTypeField);
            _domainsStore = new Xwt.ListStore(_domainIdField, _domainNameField);

            _x___xxx_xxxxxxxxx_x_xx_(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                UnscrambleCaption("ûµ³ºº²Í¹\u0090\u008Ee", ""), 0, false), OnSaveClicked);
            _xx_x__x_x_______xx_x_xx();
            #region setup main canvas
            _mainBox = new Xwt.VBox();
            _urlRow = new Xwt.HBox();
            _urlRow.PackStart(new _xxxx_x___xx_xxxxx___xxx(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                UnscrambleCaption("", "áç²é¯ÞÂ\t\u0096Å"), 0, false)));
            _copyButton = new ______x_xx____x__x__xx_(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                UnscrambleCaption("", "\u007FR\u00A0ïI6¬×ò=E"), 0, false))
            {
                VerticalPlacement = Xwt.WidgetPlacement.Center
            };
            _urlEntry = new ___xxxxx_x__x__x__xx__x_
            {
                ReadOnly = true,
                VerticalPlacement = Xwt.WidgetPlacement.Center
            };
            _urlEntry.MarginLeft = _xxx__xx_x_xxx_x__xxx_x_.____xx__x_xxxx_xx__x ? 16 : 14;
            _urlRow.PackStart(_urlEntry, true);
            _urlRow.PackStart(_copyButton);

            _mainBox.PackStart(_urlRow);


            _publicRow = new Xwt.HBox();
            _publicCheckBox = new __x___x___xx______xxxx_x(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                UnscrambleCaption("", "Á³\u008FP¡"), 0, false))
            {
                Sensitive = false
            };
            _publicCheckBox.MarginLeft = _xxx__xx_x_xxx_x__xxx_x_.____xx__x_xxxx_xx__x ? 80 : 70;
            _publicRow.PackStart(_publicCheckBox);
            _mainBox.PackStart(_publicRow);


            _publicInfoRow = new Xwt.HBox();
            _publicInfoLabel = new _xxxx_x___xx_xxxxx___xxx
            {
                Wrap = Xwt.WrapMode.Word,
                MarginLeft = 18,
                MarginBottom = 20,
            };
            _publicInfoLabel.MarginLeft = 90;
            _publicInfoLabel.WidthRequest = 345;
            _publicInfoRow.PackStart(_publicInfoLabel);
            _mainBox.PackStart(_publicInfoRow);


            _accessRow = new Xwt.HBox();
            _accessCaptionBox = new Xwt.VBox();

            _accessCaptionBox.WidthRequest = _xxx__xx_x_xxx_x__xxx_x_.____xx__x_xxxx_xx__x ? 64 : 44;
            _accessCaptionBox.PackStart(new _xxxx_x___xx_xxxxx___xxx(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                UnscrambleCaption("O{xLHI\u001By'#%\u001A-\u0007\u0004\u001A:áêõäí\u008BùÀß³\u0089¬µ¸\u0097\u0098", ""),
                0, false)));
            _accessRow.PackStart(_accessCaptionBox, true);


            _accessBox = new Xwt.VBox();
            _accessListView = new Xwt.ListView();
            _accessListView.DataSource = _accessStore;
            _accessListView.Columns.Add(new Xwt.ListViewColumn(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                UnscrambleCaption("_KH\\XYk\t73\u0015*\u001D\u0017\u0014êÊñúÅÔÝ\u009Bÿ¬¦¤µ±§\u008E\u0097\u009Epy]}iCA",
                    "Ä\u0001ænÊð¤1\u0008"), 0, false), new Xwt.TextCellView(
                _accessTypeTextField)));
            _accessListView.Columns.Add(new Xwt.ListViewColumn(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                UnscrambleCaption("ý©¦¢º»Í¯\u0095\u0091tE|tuMkR[Z5>z\u0018\r\u0005\u0005\u001A\u0010ÂþüïÑýÜÓÏ", ""),
                0, false), new Xwt.TextCellView(
                _accessNameField)));
            _accessListView.ButtonPressed += OnAccessListButton;
            _accessListView.ButtonReleased += OnAccessListButton;
            _accessBox.PackStart(_accessListView, true);
            var hintLabel = new _xxxx_x___xx_xxxxx___xxx(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                UnscrambleCaption("", ""), 0, false))
            {
                Wrap = Xwt.WrapMode.Word,
                MarginBottom = 5
            };
            hintLabel.WidthRequest = 345;
            _accessBox.PackStart(hintLabel);
            _groupUsersRow = new Xwt.HBox();
            _groupUsersComboBox = new _x__x__x__xxxx____x_____
            {
                Visible = false,
                ItemsSource = _groupUsersStore
            };
            _groupUsersComboBox.Views.Add(new Xwt.TextCellView(_groupUserNameField));
            _groupUsersComboBox.SelectionChanged += OnGroupUserSelected;
            _groupUsersComboBox.WidthRequest = 230;
            _groupUsersRow.PackStart(_groupUsersComboBox);
            _accessBox.PackStart(_groupUsersRow);
            _domainsComboBox = new _x__x__x__xxxx____x_____
            {
                Visible = false,
                ItemsSource = _domainsStore
            };
            _domainsComboBox.Views.Add(new Xwt.TextCellView(_domainNameField));
            _domainsComboBox.SelectionChanged += OnDomainSelected;
            _accessBox.PackStart(_domainsComboBox);
            _inviteRow = new Xwt.HBox();
            _inviteButton = new ______x_xx____x__x__xx_(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                UnscrambleCaption("", "[\u0082þÇs"), 0, false))
            {
                VerticalPlacement = Xwt.WidgetPlacement.Center,
                Sensitive = false
            };
            _inviteEntry = new ___xxxxx_x__x__x__xx__x_
            {
                VerticalPlacement = Xwt.WidgetPlacement.Center,
                PlaceholderText = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(UnscrambleCaption("", ""), 0, false)
            };
            _inviteEntry.Changed += delegate
            {
                _inviteButton.Sensitive = WelreLio._xxxxxx__xx__xx_xxxxxx.__x__xxx_xxxxxx_x__xx__x.__xxx_xxx_x_x___xxx__xxx(_inviteEntry.Text);
            };
            _inviteEntry.MarginLeft = _xxx__xx_x_xxx_x__xxx_x_.____xx__x_xxxx_xx__x ? 2 : 0;
            _inviteRow.PackStart(_inviteEntry, true);
            _inviteRow.PackStart(_inviteButton);
            _accessBox.PackStart(_inviteRow);
            _accessRow.PackStart(_accessBox, true);
            _mainBox.PackStart(_accessRow, true);
            #endregion
            #region setup canvas
            var clipBoxParent = new ____x____xx____xx____x__
            {
                HorizontalPlacement = Xwt.WidgetPlacement.Center,
                VerticalPlacement = Xwt.WidgetPlacement.Center
            };
            _busyOverlay = new Xwt.VBox();
            _busyOverlay.BackgroundColor = __x___xxxx__x_xxx_x__xxx._x__x__xx_xxxx_x_xxx__(_x_xx__xxxx_x_xxxxxxx__._____x__xxxxx__xx____, 0.5);
            _busyOverlay.PackStart(clipBoxParent, true);
            _canvas = new Xwt.Canvas();
            _canvas.AddChild(_mainBox);
            _canvas.BoundsChanged += OnCanvasBoundsChanged;
            #endregion
            Height = 460;
            Width = 460;
            Content = _canvas;
            Title = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(UnscrambleCaption("", ""),
                new[] { brain._x__x_____x_x_xxx_____xx });
            Shown += OnShown;
            Closed += delegate { _isClosed = true; };
            InitializeSharingControls();
        }

        protected override void Dispose(bool disposing)
        {
            _busyOverlay.Dispose();
            base.Dispose(disposing);
        }

        private async void OnShown(object sender, EventArgs e)
        {
            ShowBusyOverlay();

            var loadResult = await _brain._x_xxxx______x_xxx_x__xx
                ._xxxxx_xx_xxxx____xx_xxx(_brain._x__xxxxxx__xxxx_x__);
            if (loadResult.__xxx_x_xx_xx__x_xx_xxx_())
            {
#pragma warning disable 4014
                _x__x_x_xx____x____xx_xx._xx_x____x_xxxxxx___x_._xx__xxxxxxxxx_x_xxx_x__(_x__x_xxx_x_xxx_xx_x__
                    ._xxx____x_x_x_xxxx__(
                        Unscramble("áÅÒÖ®¯á\u0093¹\u008D\u009F°\u008B`aaW~GNAJn\n+&/\u0002\r\u0014,\u0016òáñ", ""),
                        0, false), loadResult.Errors[0]);
#pragma warning restore 4014
                CloseWithoutPrompt();
                return;
            }

            _urlEntry.Text = loadResult.PublicUrl;
            _originalAccessors = loadResult.BrainAccessors;
            _accessors = JsonConvert.DeserializeObject<List<__x__xx__x__x__x_x__x_xx>>(
                JsonConvert.SerializeObject(loadResult.BrainAccessors));

            var me =
                _accessors.Single(accessor =>
                    accessor.AccessorId == _brain.__xx__xx__x_x_xxx__x_x_);
            _isOwner = me.AccessType == ____xxxx_x__xx__x__x___.Owner;
            if (!_isOwner)
            {
                _groupUsersComboBox.Sensitive = false;
                _inviteRow.Sensitive = false;
                _inviteButton.Sensitive = false;
                _x__xx__xx___xx__xxxx_x_.Sensitive = false;
            }

            _publicCheckBox.Sensitive = _isOwner;
            _publicCheckBox.State =
                loadResult.IsPublic ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
            _wasPublic = loadResult.IsPublic;
            UpdatePublicInfo();
            _isLoaded = true;
            RefreshAccessList();
            HideBusyOverlay();
        }

        private void InitializeSharingControls()
        {
            UpdatePublicInfo();

            _publicCheckBox.State = _brain
                ._x__x___x___xxxx_x_xxxxx == _xx_xx_xx__xx___x_x_x_x_.WorldShared
                ? Xwt.CheckBoxState.On
                : Xwt.CheckBoxState.Off;
            _publicCheckBox.Toggled += delegate { UpdatePublicInfo(); };

            var domainEntry = _x__x_x_xx____x____xx_xx.__x__x_xxxxx_x__xxxxxx._x_x_x_xx___xx__x_xxxx__.SingleOrDefault(
                    entry =>
                        entry._x_x__xxxxx_x__x__x___xx ==
                        _brain._x_x____x__x__xx_x__xxx_.__xxxx___xx_x_xx__x_x__x);
            bool inviteDisabled = _x__x_x_xx____x____xx_xx.__x__x_xxxxx_x__xxxxxx._x_xxx____x___x_x__xxx_x()
                .Single(domain =>
                    domain.____xx_xx__xxx__xxx___x_ == domainEntry._xx_xxx___xx_x__xxxx___x)._xx_xx____xxxxxxxxxx_;

            _urlEntry.Text = ___xx__xxx____xxx__xx__._x_x_xxx_xxx_xx___xxxx__ + Unscramble(",'=\n\u0004\u0002W", "¤\u0096ò \u0011bp\u000B")
                                           + _brain._x__xxxxxx__xxxx_x__.ToString();
            _copyButton.Clicked += (sender, e) => { Xwt.Clipboard.SetText(_urlEntry.Text); };
            if (inviteDisabled)
            {
                _inviteRow.Visible = false;
                return;
            }

            _inviteButton.Clicked += (sender, e) => { InviteEnteredAddress(); };
            _inviteEntry.KeyPressed += (sender, e) =>
            {
                if (_inviteEntry.Text.Length <= 0)
                {
                    return;
                }

                if (e.Key == Xwt.Key.Return || e.Key == Xwt.Key.NumPadEnter)
                {
                    _inviteSubmittedByEnter = true;
                    InviteEnteredAddress();
                }
            };
        }

        private void InviteEnteredAddress()
        {
            if (!WelreLio._xxxxxx__xx__xx_xxxxxx.__x__xxx_xxxxxx_x__xx__x.__xxx_xxx_x_x___xxx__xxx(_inviteEntry.Text))
            {
                return;
            }

            AddAccessorByEmail(_inviteEntry.Text);

            _inviteEntry.Text = "";
            _inviteButton.Sensitive = false;
        }

        private void UpdatePublicInfo()
        {
            _publicInfoLabel.Text = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                Unscramble("4\u001E\u001Féãô´äÌÆÂÿ¶ª»·¡" + "\u0084\u008D\u0090\u008Fw%BlBKGV} )4+,/\u0003\u0012\u0014",
                    "V\u009F Z\u001Eä\u001B"),
                _publicCheckBox.State == Xwt.CheckBoxState.On ? 0 : 1, false);
        }

        #region HTTP

        private void CloseWithoutPrompt()
        {
            _confirmOnClose = false;
            Close();
        }

        #endregion

        #region OtherUI

        //task :: arrange access list
        private void RefreshAccessList()
        {
            if (_isClosed || !_isLoaded)
            {
                return;
            }

            _accessStore.Clear();
            int priorToPublicRows = _groupUsersStore.RowCount;
            int priorToDomainRows = _domainsStore.RowCount;

            _accessors.Sort((first, second) =>
                first.Name.CompareTo(second.Name));

            var loggedAccessor =
                _accessors.SingleOrDefault(
                    accessor =>
                        accessor.AccessorId == _brain.__xx__xx__x_x_xxx__x_x_);
            AddAccessRow(_brain.__xx__xx__x_x_xxx__x_x_, global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                Unscramble("\t=:\u000E\u0006\u0017Y;áåçØÓÉÆØü§¨·ª\u0093É£" + "\u0090", "7sKW\u0090"), 0, false), "",
                loggedAccessor?.AccessType ?? ____xxxx_x__xx__x__x___.Undefined);
            foreach (__x__xx__x__x__x_x__x_xx currentAccessor in
                _accessors.Where(entry =>
                    entry.AccessorId != _brain.__xx__xx__x_x_xxx__x_x_))
            {
                if (!currentAccessor.IsPending && currentAccessor.AccessType != ____xxxx_x__xx__x__x___.Undefined)
                {
                    AddAccessRow(
                        currentAccessor.AccessorId, currentAccessor.Name, currentAccessor.EmailAddress,
                        currentAccessor.AccessType);
                }
                else if (currentAccessor.IsPending &&
                         currentAccessor.AccessType != ____xxxx_x__xx__x__x___.Undefined)
                {
                    AddAccessRow(currentAccessor.AccessorId,
                        currentAccessor.EmailAddress + Unscramble("Y¨×ëûøÊÄÖ\u0091", ""),
                        currentAccessor.EmailAddress, currentAccessor.AccessType);
                }
            }

            if (_isOwner)
            {
                var groupUsers =
                    _accessors.Where(
                            accessor =>
                                accessor.IsOrganizationUser &&
                                accessor.AccessType == ____xxxx_x__xx__x__x___.Undefined &&
                                !accessor.IsGroup).ToList();
                groupUsers.Sort((first, second) =>
                    first.Name.CompareTo(second.Name));

                if (groupUsers.Count > 0)
                {
                    _groupUsersComboBox.Visible = true;
                    _groupUsersComboBox.Sensitive = true;
                    AddGroupUserRow(Guid.Empty, _x__x_xxx_x_xxx_xx_x__
                        ._xxx____x_x_x_xxxx__(
                            Unscramble("/\u001B\u0018ìèé»ÙÇÃÅúÍ§¤º\u009A\u0081\u008A\u0095\u0084\u008D(ZfrVLB",
                                "m\u0018æf¥¤'pV\u0082?Ñ/æLQ"), 0, false), __x_x_x_x__xx___xx_x_x__.Undefined);
                    foreach (__x__xx__x__x__x_x__x_xx groupUser in groupUsers)
                    {
                        AddGroupUserRow(groupUser.AccessorId, groupUser.Name,
                            groupUser.BrainAccessorUserType);
                    }
                }
                else
                {
                    _groupUsersComboBox.Visible = false;
                    _groupUsersComboBox.Sensitive = false;
                }

                var domainUsers = _accessors.Where(
                        accessor =>
                            accessor.IsOrganizationUser &&
                            accessor.AccessType == ____xxxx_x__xx__x__x___.Undefined &&
                            accessor.IsGroup).OrderBy(
                    accessor => accessor.Name).ToList();
                if (domainUsers.Count > 0)
                {
                    _domainsComboBox.Visible = true;
                    _domainsComboBox.Sensitive = true;
                    AddDomainRow(Guid.Empty, _x__x_xxx_x_xxx_xx_x__
                        ._xxx____x_x_x_xxxx__(
                            Unscramble("", ""), 0, false));
                    foreach (__x__xx__x__x__x_x__x_xx domainUser in domainUsers)
                    {
                        AddDomainRow(domainUser.AccessorId, domainUser.Name);
                    }
                }
                else
                {
                    _domainsComboBox.Visible = false;
                    _domainsComboBox.Sensitive = false;
                }
            }

            for (int row = 0; row < priorToPublicRows; row++)
            {
                _groupUsersStore.RemoveRow(0);
            }

            for (int row = 0; row < priorToDomainRows; row++)
            {
                _domainsStore.RemoveRow(0);
            }

            _groupUsersComboBox.SelectedIndex = 0;

            _domainsComboBox.SelectedIndex = 0;
        }

        private void AddAccessRow(Guid accessorId, string name, string emailAddress,
            ____xxxx_x__xx__x__x___ accessType)
        {
            var row = _accessStore.AddRow();
            string accessTypeText;
            switch (accessType)
            {
                case ____xxxx_x__xx__x__x___.Owner:
                    accessTypeText = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("", ""), 0, false);
                    break;
                case ____xxxx_x__xx__x__x___.ProjectShared:
                    accessTypeText = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                        Unscramble("/\u001B\u0018ìèé»ÙÇÃÅúÍ§¤º\u009A\u0081\u008A\u0095\u0084\u008D(ZfrVLB", ""), 0, false);
                    break;
                case ____xxxx_x__xx__x__x___.InviteJoin:
                    accessTypeText = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                        Unscramble("\u0003'40\u000C\r_=\u001BïùÖéÃÀÞöÝ¦©\u00A0©Ïº\u008A\u0097\u0099`~",
                            "\u0014JÜ\u000Cºïlå\u001DÜê"), 0, false);
                    break;
                case ____xxxx_x__xx__x__x___.Undefined:
                    accessTypeText = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("", "\u0019,5["), 0, false);
                    break;
                default:
                    accessTypeText = accessType.ToString();
                    break;
            }

            _accessStore.SetValue(row, _accessIdField, accessorId);
            _accessStore.SetValue(row, _accessNameField, name);
            _accessStore.SetValue(row, _accessEmailField, emailAddress);
            _accessStore.SetValue(row, _accessTypeField, accessType);
            _accessStore.SetValue(row, _accessTypeTextField, accessTypeText);
        }

        private static string Unscramble(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
            {
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }

            return new string(chars);
        }

        private void AddGroupUserRow(Guid accessorId, string name,
            __x_x_x_x__xx___xx_x_x__ userType)
        {
            var row = _groupUsersStore.AddRow();
            _groupUsersStore.SetValue(row, _groupUserIdField, accessorId);
            _groupUsersStore.SetValue(row, _groupUserNameField, name);
            _groupUsersStore.SetValue(row, _groupUserTypeField, userType);
        }

        private void AddDomainRow(Guid domainId, string name)
        {
            var row = _domainsStore.AddRow();
            _domainsStore.SetValue(row, _domainIdField, domainId);
            _domainsStore.SetValue(row, _domainNameField, name);
        }

        private void OnAccessListButton(object sender,
            Xwt.ButtonEventArgs e)
        {
            e.Handled = true;

            if (_x_x_xxx___xxx_________._x_xx_x_x_x__xx_xx___x_x(e))
            {
                ShowAccessMenu(e);
            }
        }

        //permissions :: show menu for user control
        private void ShowAccessMenu(
            Xwt.ButtonEventArgs e)
        {
            if (!_isLoaded || !_isOwner)
            {
                return;
            }

            int hoveredRow = _accessListView.GetRowAtPosition(e.Position);
            if (hoveredRow < 0)
            {
                return;
            }

            var clickatorMenu = _xx_x__xx__xxx_x_xxx_x._x__xxxxxxxx_xxxx_x_();
            Guid accessorId = _accessStore.GetValue(hoveredRow, _accessIdField);
            var accessor = _accessors.Single(
                entry => entry.AccessorId == accessorId);
            var labelItem = new Xwt.MenuItem(accessor.EmailAddress) {Sensitive = false};
            clickatorMenu.Items.Add(labelItem);
            var setAccessValue =
                _accessStore.GetValue(hoveredRow, _accessTypeField);
            var item = _xx___xxxx_xx__x____x__.____x___x__x____xx_x__xx(
                _x__x_xxx_x_xxx_xx_x__
                    ._xxx____x_x_x_xxxx__(
                        Unscramble(
                            "/\u001B\u0018ìèé»ÙÇÃÅúÍ§¤º\u009A\u0081\u008A\u0095\u0084\u008D(LpvKGYDJ7-'5\u0013",
                            "«:!d§ú§"), 0, false), false);
            item.Sensitive = accessor.BrainAccessorUserType == __x_x_x_x__xx___xx_x_x__.ProjectShared &&
                             _x__x_x_xx____x____xx_xx._x_x_x_____x_xx____x_x__ ||
                             accessorId == _brain.__xx__xx__x_x_xxx__x_x_;
            item.Clicked += (sender, args) => SetAccessType(accessorId, ____xxxx_x__xx__x__x___.Owner);
            item.Checked = setAccessValue == ____xxxx_x__xx__x__x___.Owner;
            clickatorMenu.Items.Add(item);

            item = _xx___xxxx_xx__x____x__.____x___x__x____xx_x__xx(
                _x__x_xxx_x_xxx_xx_x__
                    ._xxx____x_x_x_xxxx__(
                        Unscramble(
                            "ØÊËÝ×Øè\u0088°²\u0096«\u0082\u0096\u0097hLwxGZC\u0019i7%'?\u0013", "¿¯ñ;"), 0,
                        false), false);
            item.Sensitive = accessor.BrainAccessorUserType == __x_x_x_x__xx___xx_x_x__.ProjectShared &&
                             _x__x_x_xx____x____xx_xx._x_x_x_____x_xx____x_x__;
            item.Clicked += (sender, args) =>
                SetAccessType(accessorId, ____xxxx_x__xx__x__x___.ProjectShared);
            item.Checked = setAccessValue == ____xxxx_x__xx__x__x___.ProjectShared;
            clickatorMenu.Items.Add(item);

            item = _xx___xxxx_xx__x____x__.____x___x__x____xx_x__xx(
                _x__x_xxx_x_xxx_xx_x__
                    ._xxx____x_x_x_xxxx__(Unscramble("", ""), 0, false), false);
            item.Sensitive = _x__x_x_xx____x____xx_xx._x_x_x_____x_xx____x_x__ ||
                             accessorId != _brain.__xx__xx__x_x_xxx__x_x_;
            item.Clicked += (sender, args) =>
                SetAccessType(accessorId, ____xxxx_x__xx__x__x___.InviteJoin);
            item.Checked = setAccessValue == ____xxxx_x__xx__x__x___.InviteJoin;
            clickatorMenu.Items.Add(item);

            clickatorMenu.Items.Add(new Xwt.SeparatorMenuItem());

            Xwt.MenuItem denyItem = new Xwt.MenuItem(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("", ""), 0, false))
            {
                Sensitive = _x__x_x_xx____x____xx_xx._x_x_x_____x_xx____x_x__ ||
                            accessorId != _brain.__xx__xx__x_x_xxx__x_x_
            };
            denyItem.Clicked += delegate
            {
                SetAccessType(accessorId, ____xxxx_x__xx__x__x___.Undefined);
            };

            clickatorMenu.Items.Add(denyItem);

            clickatorMenu.Popup(Content);
        }

        private void SetAccessType(Guid accessorId,
            ____xxxx_x__xx__x__x___ accessType)
        {
            _accessors.Single(
                accessor => accessor.AccessorId == accessorId).AccessType =
                accessType;
            RefreshAccessList();
        }

        private void AddAccessorByEmail(string emailAddress)
        {
            var similarAccessor = _accessors.SingleOrDefault(
                accessor =>
                    accessor.EmailAddress.ToLower() == emailAddress.ToLower());
            if (similarAccessor != null)
            {
                if (similarAccessor.AccessType != ____xxxx_x__xx__x__x___.Undefined)
                {
                    for (int row = 0; row < _accessStore.RowCount; row++)
                    {
                        if (_accessStore.GetValue(row, _accessEmailField).ToLower() ==
                            emailAddress.ToLower())
                        {
                            _accessListView.SelectRow(row);
                            return;
                        }
                    }
                }
                else
                {
                    similarAccessor.AccessType = ____xxxx_x__xx__x__x___.InviteJoin;
                }
            }
            else
            {
                _accessors.Add(
                    __x__xx__x__x__x_x__x_xx._xxx__xx_x__x_x___x_x__x(_brain
                        ._x__xxxxxx__xxxx_x__, emailAddress));
            }

            RefreshAccessList();
        }

        private void OnGroupUserSelected(object sender, EventArgs e)
        {
            //assert
            if (_groupUsersComboBox.SelectedIndex <= 0)
            {
                return;
            }

            Guid accessorId =
                _groupUsersStore.GetValue(_groupUsersComboBox.SelectedIndex, _groupUserIdField);
            if (accessorId == Guid.Empty)
            {
                return;
            }

            __x_x_x_x__xx___xx_x_x__ accessType =
                _groupUsersStore.GetValue(_groupUsersComboBox.SelectedIndex, _groupUserTypeField);
            _groupUsersComboBox.SelectedIndex = 0;

            SetAccessType(accessorId,
                accessType == __x_x_x_x__xx___xx_x_x__.ProjectShared
                    ? ____xxxx_x__xx__x__x___.ProjectShared
                    : ____xxxx_x__xx__x__x___.InviteJoin);
        }

        private void OnDomainSelected(object sender, EventArgs e)
        {
            //assert
            if (_domainsComboBox.SelectedIndex <= 0)
            {
                return;
            }

            Guid accessorId =
                _domainsStore.GetValue(_domainsComboBox.SelectedIndex, _domainIdField);
            if (accessorId == Guid.Empty)
            {
                return;
            }

            _domainsComboBox.SelectedIndex = 0;

            SetAccessType(accessorId, ____xxxx_x__xx__x__x___.ProjectShared);
        }

        #endregion

        #region TrafficTasks

        private async void OnSaveClicked()
        {
            if (_inviteSubmittedByEnter || !_isLoaded)
            {
                _inviteSubmittedByEnter = false;
                return;
            }

            //find item in list
            if (_inviteEntry.Text.Length > 0)
            {
                if (WelreLio._xxxxxx__xx__xx_xxxxxx.__x__xxx_xxxxxx_x__xx__x.__xxx_xxx_x_x___xxx__xxx(_inviteEntry.Text))
                {
                    //shortcut to add
                    InviteEnteredAddress();
                }
                else if (_inviteEntry.Text.Trim().Length > 0)
                {
#pragma warning disable 4014
                    _x__x_x_xx____x____xx_xx._xx_x____x_xxxxxx___x_._xx__xxxxxxxxx_x_xxx_x__(_x__x_xxx_x_xxx_xx_x__
                            ._xxx____x_x_x_xxxx__(
                                Unscramble("\u008B¿¼\u0088\u0084\u0095×Dlfb_VJ[W\u0001$-0/\u0010D<\u001D\u000CõìóþöÀÄÛÛ",
                                    "Øq\t|l\u0086îê"), 0, false),
                        _x__x_xxx_x_xxx_xx_x__
                            ._xxx____x_x_x_xxxx__(Unscramble(
                                    "ÈúûÍÇÈ\u0098ø\u00A0¢¦\u009B\u0092\u0086\u0087\u009B½ghwjS\tg[J\"&8<\u001A\u000B\u000C\u001D" +
                                    "\u0017ÃíôåûÖß",
                                "3/y°Y"), 0, false),
                        new[] { global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("", "øÙ.]\u0095"), 0, false) });
#pragma warning restore 4014
                    return;
                }
            }

            var me =
                _accessors.SingleOrDefault(
                    accessor =>
                        accessor.AccessorId == _brain.__xx__xx__x_x_xxx__x_x_);
            if (me == null ||
                me.AccessType !=
                ____xxxx_x__xx__x__x___.Owner && _isOwner)
            {
                var oneHorribleSandwich = new ___xx_____xx_xx____x__();
                ((Xwt.WindowFrame) oneHorribleSandwich).Title = me == null
                    ? _x__x_xxx_x_xxx_xx_x__
                        ._xxx____x_x_x_xxxx__(
                            Unscramble(
                                "áÅÒÖ®¯á\u0093¹\u008D\u009F°\u008B`aaW~GNAJn\n+&/\u0002\r\u0014,\u0016òáñ", "Ø3Á×e.xÓ»["),
                            0, false)
                    : _x__x_xxx_x_xxx_xx_x__
                        ._xxx____x_x_x_xxxx__(
                            Unscramble("ãÇÔÐ¬\u00ADÿ\u009D»\u008F\u0099¶\u0089bc\u007FY|EHGHl\u00045$-\u0004\u000B" +
                                                    "\u0016.èüãó", "J\u00AD/\u0080ð\u0095$Ë#ò"), 0, false);
                oneHorribleSandwich.Content = me == null
                    ? new _xxxx_x___xx_xxxxx___xxx(
                        _x__x_xxx_x_xxx_xx_x__
                            ._xxx____x_x_x_xxxx__(
                                Unscramble("AervNO\u0001sY-?\u0010+\u0001\u000E\04\u001F" +
                                                        "àïâë±ñÌÆÕ«§·\u0085»\u0088\u0083\u0085\u0093lnIxkWmPY$;<", "ýKÐêä"),
                                0, false))
                    : new _xxxx_x___xx_xxxxx___xxx(
                        _x__x_xxx_x_xxx_xx_x__
                            ._xxx____x_x_x_xxxx__(
                                Unscramble("\u001A\u000C\r\u001F\u0015æ¦ÊòôÐéÀØ©©\u008F¶¿\u0086\u0099\u0082" +
                                                        "ÖWf|{uMMc]R);=5\u00050\u001F\u0002\u000CÄèþóÏéÌÕØ·¸", "Ò:\u0094¼,"),
                                0, false));
                var yes = _x__x_xxx_x_xxx_xx_x__
                    ._xxx____x_x_x_xxxx__(
                        Unscramble("¾q\u007FfvN\twPO", "µ\u008A\u00A0\u001C"), 0, false);
                var no = _x__x_xxx_x_xxx_xx_x__
                    ._xxx____x_x_x_xxxx__(Unscramble("", ""), 0, false);
                oneHorribleSandwich.___x____x___x_x_xxx_____(yes, new[] {no});
                if (oneHorribleSandwich._x_xxxxxx_xxxx_x_x_x_x(this) != yes)
                {
                    return;
                }
            }

            await SaveChangesAsync();
        }

        #endregion

        #region task logic

        private bool HasChanges()
        {
            //any changes
            if (_publicCheckBox.State == Xwt.CheckBoxState.On !=
                _wasPublic)
            {
                return true;
            }

            //changed users in original list
            foreach (__x__xx__x__x__x_x__x_xx originalEntry in _originalAccessors)
            {
                var blazedEntry =
                    _accessors.Single(entry =>
                        entry.AccessorId == originalEntry.AccessorId);
                if (blazedEntry.AccessType != originalEntry.AccessType)
                {
                    return true;
                }
            }

            //new users
            return HasNewAccessors();
        }

        private bool HasNewAccessors()
        {
            foreach (__x__xx__x__x__x_x__x_xx currentEntry in _accessors)
            {
                //all newly added will have been given valid AccessTypes otherwise theyre still invited
                if (currentEntry.AccessType != ____xxxx_x__xx__x__x___.Undefined &&
                    _originalAccessors.SingleOrDefault(
                        entry =>
                            entry.AccessorId == currentEntry.AccessorId) == null)
                {
                    return true;
                }
            }

            return false;
        }

        private async Task SaveChangesAsync()
        {
            if (HasChanges())
            {
                if (_accessors.Count(accessor =>
                        accessor.AccessType == ____xxxx_x__xx__x__x___.Owner) == 0)
                {
#pragma warning disable 4014
                    _x__x_x_xx____x____xx_xx._xx_x____x_xxxxxx___x_._xx__xxxxxxxxx_x_xxx_x__(_x__x_xxx_x_xxx_xx_x__
                            ._xxx____x_x_x_xxxx__(
                                Unscramble(
                                    "\u008C¦·±\u008B\u008CÜ¼ea{ToEB\\x#$+&/M'\u0014\u000B\u000CçêñÏËÝÜÒ",
                                    "!\u0099cª÷&æ:Õ"), 0, false),
                        _x__x_xxx_x_xxx_xx_x__
                            ._xxx____x_x_x_xxxx__(Unscramble(
                                    "¤\u008E\u008F\u0099\u0093c%W}ISlG]*$\u0010;<\u0003\u001E\u0007UÌæÑóóÌÂÀÿ¹¡¼¢",
                                "Û\u0011L§#D°ÄóÍ+\u000B\u0014"), 0, false),
                        new[] { global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble(
                            "ThP_]Wn\u0008\u0005", "Êä\u0082ãÅÂèZ<"), 0, false) });
#pragma warning restore 4014
                    return;
                }

                bool dirty = HasNewAccessors();
                ___xx_xx___x_x__xx____x loadResult;
                if (dirty)
                {
                    var cancel = new ___xx_____xx_xx____x__();
                    cancel.Title = _x__x_xxx_x_xxx_xx_x__
                        ._xxx____x_x_x_xxxx__(
                            Unscramble(
                                "$\u000E\u000F\u0019\u0013ä¤ÔüöÒïÆÚ«§\u0091´½\u0080\u009F\u0080ÔAf~qwWA`R :&8:4\u0019\u001B\u000Fáóë",
                                "\"È½·4És[²l"), 0, false);
                    cancel.Content = new _xxxx_x___xx_xxxxx___xxx(
                        _x__x_xxx_x_xxx_xx_x__
                            ._xxx____x_x_x_xxxx__(
                                Unscramble(
                                    "èÚÛ\u00AD§¨ø\u0098\u0080\u0082\u0086»sifx\\GHWJ3i\r:2\u0005\u0003\u0003\u0015,îìæòÌÎàÅ×³\u00AD§¿",
                                "ê/v\u001C¸ð"), 1, false));
                    var yes = _x__x_xxx_x_xxx_xx_x__
                        ._xxx____x_x_x_xxxx__(
                            Unscramble("L`hWE_\u0016p\r", ""), 0, false);
                    var no = _x__x_xxx_x_xxx_xx_x__
                        ._xxx____x_x_x_xxxx__(Unscramble("", "\tÉI\u0089?¡dõê"), 0, false);
                    cancel.___x____x___x_x_xxx_____(yes, new[] {no,});
                    if (cancel._x_xxxxxx_xxxx_x_x_x_x(this) == no)
                    {
                        return;
                    }
                }

                ShowBusyOverlay();
                loadResult = await _brain._x_xxxx______x_xxx_x__xx._x___x_xx___x_x_xxxx_(
                        _brain._x__xxxxxx__xxxx_x__,
                        _publicCheckBox.State == Xwt.CheckBoxState.On,
                        _accessors);
                if (loadResult._x_x__xx_____x__x__x_x__())
                {
                    if (_publicCheckBox.State ==
                        Xwt.CheckBoxState.On != _wasPublic)
                    {
                        var task = _x__x_x_xx____x____xx_xx.___xxx__x_xx_xxx_x_xx__x._____xxx_xx_x__x_xx__<_x___xx_x__xx__x_xx_xx>();
                        task.____xx__xxx____xx_x__x(_brain);
                        _xx_xx_xx__xx___x_x_x_x_ loc = _publicCheckBox.State == Xwt.CheckBoxState.On
                            ? _xx_xx_xx__xx___x_x_x_x_.WorldShared
                            : _xx_xx_xx__xx___x_x_x_x_.InviteJoin;
                        var accessList = task.__xxxxxx_x_xxx__xx_xx__x()._x_x___x____xx_xxxx__xxx;
                        task._____xx__xxxx_xxxx___xx(accessList, BrainSettingKey.SharingMode, loc.ToString());
                        task.___xx__x_xxx_xxx_x__x__(false);
                    }

                    _confirmOnClose = false;

                    if (dirty)
                    {
#pragma warning disable 4014
                        _x__x_x_xx____x____xx_xx._xx_x____x_xxxxxx___x_._xx__xxxxxxxxx_x_xxx_x__(_x__x_xxx_x_xxx_xx_x__
                                ._xxx____x_x_x_xxxx__(
                                    Unscramble("", "g)5Þ"), 0, false),
                            _x__x_xxx_x_xxx_xx_x__
                                ._xxx____x_x_x_xxxx__(Unscramble(
                                        "^HICYZj\u000E60\u0014%\u001C\u0014\u0015íËòûúÕÞ\u009Aþ¯¨¹»\u00AD¤\u009E\u0096¸g`~pM@BG",
                                    "\u0088ëè¼\nË"), 0, false),
                            new[] { global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble(
                                "ºuszzr\rez",
                                "\u0092óM%=¯\u001CÕñV"), 0, false) });
#pragma warning restore 4014
                    }

                    base.Close();
                }
                else
                {
                    HideBusyOverlay();
                    var oops = new ___xx_____xx_xx____x__();
                    oops.Title = _x__x_xxx_x_xxx_xx_x__
                        ._xxx____x_x_x_xxxx__(
                            Unscramble("", "Ïí¦8\u0088ówXÚý"), 0, false);
                    oops.Content = new _xxxx_x___xx_xxxxx___xxx(
                        (loadResult.Errors.FirstOrDefault() ?? ""));
                    oops.___x____x___x_x_xxx_____(_x__x_xxx_x_xxx_xx_x__
                            ._xxx____x_x_x_xxxx__(Unscramble("", "7·üw³\u009D\u0082"), 0, false),
                        Array.Empty<string>());
                    Xwt.Application.Invoke(() => { oops._x_xxxxxx_xxxx_x_x_x_x(______xxxxx__x____xxxxxx.MainWindow); },
                        true);
                }
            }
            else
            {
                //no permission changes to save
                _confirmOnClose = false;
                Close();
            }
        }

        #endregion

        #region UI

        //discard changes
        protected override bool OnCloseRequested()
        {
            if (!_confirmOnClose || !_isLoaded)
            {
                return true;
            }

            if (HasChanges())
            {
                var cancel = new ___xx_____xx_xx____x__();
                cancel.Title = _x__x_xxx_x_xxx_xx_x__
                    ._xxx____x_x_x_xxxx__(
                        Unscramble(
                            "cGTP,-\u007F\u001D;\u000F\u00196\tãàþÖýÆÉÀÉï\u0085ª¥®\u0085\u008C\u0097\u00ADh|cs",
                            "¸Sê0"), 0, false);
                cancel.Content = new _xxxx_x___xx_xxxxx___xxx(
                    _x__x_xxx_x_xxx_xx_x__
                        ._xxx____x_x_x_xxxx__(
                            Unscramble("", ";x.£ºi\u0089@Ü"), 0, false));
                string cancelText = _x__x_xxx_x_xxx_xx_x__
                    ._xxx____x_x_x_xxxx__(
                        Unscramble("Ìàè×Åß\u0096æ£¾", ""), 0, false);
                string okText = _x__x_xxx_x_xxx_xx_x__
                    ._xxx____x_x_x_xxxx__(
                        Unscramble("ÖîÖÝßÙ\u0090\u008B£", ""), 0, false);
                cancel.___x____x___x_x_xxx_____(cancelText, new[] {okText,});
                if (cancel._x_xxxxxx_xxxx_x_x_x_x(this) == cancelText)
                {
                    return true;
                }

                return false;
            }

            return true;
        }

        private void ShowBusyOverlay()
        {
            __x___xxxx__x_xxx_x__xxx.__x_x_x__x___xx__x_xxx(_canvas, _busyOverlay);
            _canvas.SetChildBounds(_busyOverlay, _canvas.Bounds);
        }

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

        private static string UnscrambleCaption(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
            {
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }

            return new string(chars);
        }

        private void OnCanvasBoundsChanged(object sender, EventArgs e)
        {
            _canvas.SetChildBounds(_mainBox, _canvas.Bounds);
        }

        #endregion
    }
    
}
