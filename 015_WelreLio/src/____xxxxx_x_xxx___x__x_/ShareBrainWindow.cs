using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xwt;
using Newtonsoft.Json;
using WelreLio.__xx__x__x_x__xxxxxx_x_x;
using WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_;
using WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.___xxxxx____x__xxx__xx__;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_;
using WelreLio.__xxx_xxxxx_xxxx__xxx_;
using WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx;
using WelreLio._______x____xxxxx_x_xxxx;
using WelreLio._______x____xxxxx_x_xxxx.__xx___x___xxxx_x__x__;

namespace WelreLio.____xxxxx_x_xxx___x__x_
{
    /// <summary>
    /// Brain sharing window.
    /// </summary>
    public class ShareBrainWindow : _xx__x_x_x__xx__xx_xx__x
    {
		/// <summary>
        /// Logger used by this class.
        /// </summary>
        static readonly ILogger Log = _xx_x_xxxxxxxx__x__x.GetLogger(Decode("\u00061\u0005%\u001C\u0014\u0015í¤ÕýìÍÙÛËì\u008C´¾ª§\u009E\u0092\u0093lHst{V_wS $ 1", "íó:6\u0003B"));

		/// <summary>
		/// Data field for the accessor Id.
		/// </summary>
		readonly DataField<Guid> _accessorIdField = new DataField<Guid>();

		/// <summary>
		/// Data field for the accessor name.
		/// </summary>
		readonly DataField<string> _accessorNameField = new DataField<string>();

		/// <summary>
		/// Data field for the accessor email.
		/// </summary>
		readonly DataField<string> _accessorEmailField = new DataField<string>();

		/// <summary>
		/// Data field for the accessor type.
		/// </summary>
		readonly DataField<__x_x_xx____x_______xx__> _accessorTypeField = new DataField<__x_x_xx____x_______xx__>();

		/// <summary>
		/// Data field for the UI display of the user access type displayed next to the email address
		/// </summary>
		readonly DataField<string> _accessorTypeTextField = new DataField<string>();

		/// <summary>
		/// Data field for the organization user ID.
		/// </summary>
		readonly DataField<Guid> _organizationUserIdField = new DataField<Guid>();

		/// <summary>
		/// Data field for the organization user name.
		/// </summary>
		readonly DataField<string> _organizationUserNameField = new DataField<string>();

		/// <summary>
		/// Data field for welrelio accessor type of the organization user.
		/// </summary>
		readonly DataField<____xx__xx____x___x___xx> _organizationUserTypeField = new DataField<____xx__xx____x___x___xx>();

		/// <summary>
		/// Data field for the user group ID.
		/// </summary>
		readonly DataField<Guid> _groupIdField = new DataField<Guid>();

		/// <summary>
		/// Data field for the user group name.
		/// </summary>
		readonly DataField<string> _groupNameField = new DataField<string>();

		/// <summary>
		/// Whether the accessors have been loaded.
		/// </summary>
		bool _accessorsLoaded;

		/// <summary>
		/// Whether the window has been closed.
		/// </summary>
		bool _isClosed;

		/// <summary>
		/// Accessors as loaded from the server.
		/// </summary>
		List<__x_xx__x___x__x_x__xxx_> _originalAccessors;

		/// <summary>
		/// Accessors as edited in this window.
		/// </summary>
		List<__x_xx__x___x__x_x__xxx_> _accessors;

		/// <summary>
		/// Whether welrelio was public when loaded.
		/// </summary>
		bool _originalPublic;

		/// <summary>
		/// Whether welrelio was shared with logged in users when loaded.
		/// </summary>
		bool _originalLoggedIn;

		/// <summary>
		/// Whether the share action was triggered by the Enter key in the email entry.
		/// </summary>
		bool _enterPressed;

		/// <summary>
		/// Whether the current user may change the sharing.
		/// </summary>
		bool _canManage;

		/// <summary>
		/// Whether closing the window asks about unsaved changes.
		/// </summary>
		bool _confirmClose = true;

		readonly _xx___x_xxx_x_x_x_x_xxx _brain;
		readonly Canvas _canvas;
		readonly VBox _loadingOverlay;
		readonly VBox _mainBox;
		readonly VBox _membersListBox;
		readonly VBox _membersLabelBox;
		readonly HBox _visibilityBox;
		readonly HBox _visibilityInfoBox;
		readonly HBox _membersBox;
		readonly HBox _organizationBox;
		readonly HBox _urlBox;
		readonly TextEntry _urlEntry;
		readonly Button _copyUrlButton;
		readonly CheckBox _publicCheckBox;
		readonly CheckBox _loggedInCheckBox;
		readonly Label _visibilityInfoLabel;
		readonly ComboBox _organizationUserComboBox;
		readonly ComboBox _groupComboBox;
		readonly ListView _accessorListView;
		readonly HBox _addUserBox;
		readonly TextEntry _emailEntry;
		readonly Button _addButton;
		readonly ListStore _organizationUserStore;
		readonly ListStore _groupStore;
		readonly ListStore _accessorStore;

		/// <summary>
		/// Initializes a new instance of the <see cref="T:ShareBrainWindow" /> class.
		/// </summary>
		public ShareBrainWindow(_xx___x_xxx_x_x_x_x_xxx brain)
        {
            _brain = brain;

            _accessorStore = new ListStore(_accessorIdField, _accessorNameField, _accessorEmailField, _accessorTypeField, _accessorTypeTextField);
            _organizationUserStore = new ListStore(_organizationUserNameField, _organizationUserIdField, _organizationUserTypeField);
            _groupStore = new ListStore(_groupIdField, _groupNameField);

            ______xxx_x__xxxx__x_xx(WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(DecodeText("", ""), 0, false), OnShareClicked);
            _x__x_x__xx__xxx___x___x();

            _mainBox = new VBox();
            _urlBox = new HBox();
			_urlBox.PackStart(new __xx____x_x_xxx____x_xxx(WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(DecodeText("\u0004./93\u0004D4\u001C\u0016òÏæúËÇñÔÝ\u00A0¿\u00A0ô¶\u008D\u008Dº\u0094kg", ""), 0, false)));
			_copyUrlButton = new ___xxx___x___xx__xxxxx__(WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(DecodeText("«\u009F\u009Cict4dLFB\u007F6*;7!\u0004\r\u0010\u000Fð¤Ò÷ïß", "ÊFc{"), 0, false)){
				VerticalPlacement = WidgetPlacement.Center
			};
			_urlEntry = new _______x____x__xx_xx_xx()
            {
                ReadOnly = true,
                VerticalPlacement = WidgetPlacement.Center
            };
            _urlEntry.MarginLeft = WelreLio.__xx__x__x_x__xxxxxx_x_x.__x__xx____xx_xxxx__xx_x._xxxx__xx______x_xx_xxx_ ? 16 : 14;
			_urlBox.PackStart(_urlEntry, true);
            _urlBox.PackStart(_copyUrlButton);
            _mainBox.PackStart(_urlBox);

            _visibilityBox = new HBox();
            _publicCheckBox = new _xx__x_x__xxxxx_x_xx_x_(WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(DecodeText("", "U{\u0007÷»FäÂ\u0088ÒÖÅ!ï"), 0, false))
            {
                Sensitive = false
            };
            _publicCheckBox.MarginLeft = WelreLio.__xx__x__x_x__xxxxxx_x_x.__x__xx____xx_xxxx__xx_x._xxxx__xx______x_xx_xxx_ ? 80 : 70;
            _visibilityBox.PackStart(_publicCheckBox);
            _loggedInCheckBox = new _xx__x_x__xxxxx_x_xx_x_(WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(DecodeText("Hz{MGH\u0018x \"&\u001B\u0012\u0006\u0007\u001B=àéôëì\u0088ìØ×\u00AD¾\u0080¢¼\u0089\u0085\u0090»ajudm", "\u008Fù#_'Õ\u001E©è"), 0, false))
            {
                Sensitive = false
            };
            _loggedInCheckBox.MarginLeft = WelreLio.__xx__x__x_x__xxxxxx_x_x.__x__xx____xx_xxxx__xx_x._xxxx__xx______x_xx_xxx_ ? 80 : 70;
            _visibilityBox.PackStart(_loggedInCheckBox);
            _mainBox.PackStart(_visibilityBox);

            _visibilityInfoBox = new HBox();
			_visibilityInfoLabel = new __xx____x_x_xxx____x_xxx()
			{
                Wrap = WrapMode.Word,
				MarginLeft = 18,
				MarginBottom = 20
			};
			_visibilityInfoLabel.MarginLeft = 90;
			_visibilityInfoLabel.WidthRequest = 345;

			_visibilityInfoBox.PackStart(_visibilityInfoLabel);
			_mainBox.PackStart(_visibilityInfoBox);

            _membersBox = new HBox();
            _membersLabelBox = new VBox();
            _membersLabelBox.WidthRequest = WelreLio.__xx__x__x_x__xxxxxx_x_x.__x__xx____xx_xxxx__xx_x._xxxx__xx______x_xx_xxx_ ? 64 : 44;
			_membersLabelBox.PackStart(new __xx____x_x_xxx____x_xxx(WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(DecodeText("", ""), 0, false)));
			_membersBox.PackStart(_membersLabelBox, true);

            _membersListBox = new VBox();
            _accessorListView = new ListView();
			_accessorListView.DataSource = _accessorStore;
			_accessorListView.Columns.Add(new ListViewColumn(WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(DecodeText("ïÛØ¬¨©û\u0099\u0087\u0083\u0085ºrfg{]@ITKLh\u000E;7\u0017\u0004\u001E6\u001DæéàéíÍÙÓÑ", ""), 0, false), new TextCellView(_accessorTypeTextField)));
			_accessorListView.Columns.Add(new ListViewColumn(WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(DecodeText("", "\u00917Yó.xÂoï9gþ"), 0, false), new TextCellView(_accessorNameField)));
			_accessorListView.ButtonPressed += OnAccessorListButton;
            _accessorListView.ButtonReleased += OnAccessorListButton;
            _membersListBox.PackStart(_accessorListView, true);

            Label groupsLabel = new __xx____x_x_xxx____x_xxx(WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(DecodeText("", "É.\u009A&q9ð¨4`ï\u001E"), 0, false)) { Wrap = WrapMode.Word, MarginBottom = 5 };
            groupsLabel.WidthRequest = 345;
            _membersListBox.PackStart(groupsLabel);
            _organizationBox = new HBox();
			_organizationUserComboBox = new _xx__x_x_xxxxx_xxx__()
            {
                Visible = false,
                ItemsSource = _organizationUserStore
            };
			_organizationUserComboBox.Views.Add(new TextCellView(_organizationUserNameField));
			_organizationUserComboBox.SelectionChanged += OnOrganizationUserSelected;
			_organizationUserComboBox.WidthRequest = 230;
			_organizationBox.PackStart(_organizationUserComboBox);
            
			_membersListBox.PackStart(_organizationBox);
            _groupComboBox = new _xx__x_x_xxxxx_xxx__()
            {
                Visible = false,
                ItemsSource = _groupStore
            };
			_groupComboBox.Views.Add(new TextCellView(_groupNameField));
			_groupComboBox.SelectionChanged += OnGroupSelected;
			_membersListBox.PackStart(_groupComboBox);

            _addUserBox = new HBox();
            _addButton = new ___xxx___x___xx__xxxxx__(WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(DecodeText("", "6Jôæ\u0012q0<\u000Coý"), 0, false))
			{
                VerticalPlacement = WidgetPlacement.Center,
                Sensitive = false
            };
			_emailEntry = new _______x____x__xx_xx_xx()
            {
				VerticalPlacement = WidgetPlacement.Center,
				PlaceholderText = WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(DecodeText("¾kh|xy\u000BiWS5\n=74\n*\u0011\u001Aåôý»ÝÇÎäËÚ´\u009B½º§\u0084\u0091\u009E\u0092", "EG'G\n¬tÇ"), 0, false)
			};
            _emailEntry.Changed += delegate
            {
                _addButton.Sensitive = WelreLio.__xxx_xxxxx_xxxx__xxx_._xxx__x_x_____xx____xx__._xxx___xx_x__x_x__xxx_(_emailEntry.Text);
            };
            _emailEntry.MarginLeft = WelreLio.__xx__x__x_x__xxxxxx_x_x.__x__xx____xx_xxxx__xx_x._xxxx__xx______x_xx_xxx_ ? 2 : 0;
            _addUserBox.PackStart(_emailEntry, true);
			_addUserBox.PackStart(_addButton);
			_membersListBox.PackStart(_addUserBox);

			_membersBox.PackStart(_membersListBox, true);

			_mainBox.PackStart(_membersBox, true);

            var spinner = new ____xx_xx_xx_xxxxxxx_x_{HorizontalPlacement = WidgetPlacement.Center, VerticalPlacement = WidgetPlacement.Center};
            _loadingOverlay = new VBox();
			_loadingOverlay.BackgroundColor = ___xxxxxx____x_x__xx_xxx.__xx_______xx________x__.WithAlpha(0.5);
            _loadingOverlay.PackStart(spinner, true);
			
			_canvas = new Canvas();
			_canvas.AddChild(_mainBox);

			_canvas.BoundsChanged += OnCanvasBoundsChanged;

			Height = 460;
			Width = 460;
            Content = _canvas;
            Title = WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(DecodeText("2\u0014åçýþ\u008EâÊÜÈ\u0081¸°±±§\u008E\u0097\u009Epy?LvRAQ", "\u0098\u000Celà¥n3"), new string[] { brain._x_x_x_xx___xx_x___xxxxx });

			Shown += OnShown;
			Closed += (sender, e) => _isClosed = true;

			InitializeSharingOptions();
		}

		/// <summary>
		/// Releases the loading overlay.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
            _loadingOverlay.Dispose();
            base.Dispose(disposing);
		}

		/// <summary>
		/// Loads the sharing information when the window is shown.
		/// </summary>
		async void OnShown(object sender, EventArgs e)
		{
			ShowLoadingOverlay();

			var sharing = await _brain.___xx___xxxx_xxx____xx_x._xxx_x___x__xx___x_xx_x(_brain._x_x_xx______xxxx_xxx_x);

			if (sharing.__x_xx_x___xxx_xxx_xxxx())
			{
				___x__x___xxx__xxxx_____._x__x____x_xxx__x__x_xxx.___x_xx_x______xxx__xxx_(
					WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(Decode("", ""), 0, false),
					sharing.Errors[0]);
				CloseWithoutConfirmation();
				return;
			}

			_urlEntry.Text = sharing.PublicUrl;
			_originalAccessors = sharing.BrainAccessors;
			_accessors = JsonConvert.DeserializeObject<List<__x_xx__x___x__x_x__xxx_>>(JsonConvert.SerializeObject(sharing.BrainAccessors));

			var currentAccessor = _accessors.Single(accessor => accessor.AccessorId == _brain._xx_______x____x_xxx__xx);
			_canManage = currentAccessor.AccessType == __x_x_xx____x_______xx__.Member;

			if (!_canManage)
			{
				_organizationUserComboBox.Sensitive = false;
				_addUserBox.Sensitive = false;
				_addButton.Sensitive = false;
				__xxxxx__x_x__x_x_____x.Sensitive = false;
			}

			_publicCheckBox.Sensitive = _canManage;

			bool isPublicReadOnly = sharing.BrainVisibility == _xx_xx___xxx___x_xxxx_x.PublicReadOnly;
			bool isPublic = sharing.BrainVisibility == _xx_xx___xxx___x_xxxx_x.Public;

			_publicCheckBox.State = isPublic | isPublicReadOnly ? CheckBoxState.On : CheckBoxState.Off;
			_originalPublic = isPublic;

			_loggedInCheckBox.Sensitive = _canManage;

			bool isLoggedIn = sharing.BrainVisibility == _xx_xx___xxx___x_xxxx_x.LoggedInUsers;

			_loggedInCheckBox.State = isLoggedIn ? CheckBoxState.On : CheckBoxState.Off;
			_originalLoggedIn = isLoggedIn;

			UpdateVisibilityInfo();

			_accessorsLoaded = true;

			RefreshAccessors();
			HideLoadingOverlay();
		}

		/// <summary>
		/// Handles the <see cref="E:CanvasBoundsChanged" /> event.
		/// </summary>
		void OnCanvasBoundsChanged(object sender, EventArgs e)
		{
            ____xx____xx_x__xx_xxx_x._xx_x_x__x____xxx__xx__x(_canvas, _mainBox, _canvas.Bounds);
        }

		/// <summary>
		/// Shows the loading overlay.
		/// </summary>
		void ShowLoadingOverlay()
		{
            ____xx____xx_x__xx_xxx_x._xx__x_xx______xxx_x___(_canvas, _loadingOverlay);
            ____xx____xx_x__xx_xxx_x._xx_x_x__x____xxx__xx__x(_canvas, _loadingOverlay, _canvas.Bounds);
		}

        /// <summary>
        /// Hides the loading overlay.
        /// </summary>
        void HideLoadingOverlay()
        {
            if (_isClosed)
                return;

            if (_canvas.Children.Contains(_loadingOverlay))
                _canvas.RemoveChild(_loadingOverlay);
		}

		/// <summary>
		/// Initializes the sharing options.
		/// </summary>
		void InitializeSharingOptions()
        {
            UpdateVisibilityInfo();

			// Set initial values
            _publicCheckBox.State =
	            	_brain._xx___x__xxx__xx == _xx_xx___xxx___x_xxxx_x.PublicReadOnly ||
	            	_brain._xx___x__xxx__xx == _xx_xx___xxx___x_xxxx_x.Public ?
	            		CheckBoxState.On : CheckBoxState.Off;

			// Handling events
            _publicCheckBox.Toggled += (sender, e) => {
                if (_publicCheckBox.State == CheckBoxState.On)
                {
                    _loggedInCheckBox.State = CheckBoxState.Off;
                }

                UpdateVisibilityInfo();
            };
            _loggedInCheckBox.State = _brain._xx___x__xxx__xx == _xx_xx___xxx___x_xxxx_x.LoggedInUsers ?
                CheckBoxState.On : CheckBoxState.Off;
            _loggedInCheckBox.Toggled += (sender, e) => {
                if (_loggedInCheckBox.State == CheckBoxState.On)
                {
                    _publicCheckBox.State = CheckBoxState.Off;
                }

                UpdateVisibilityInfo();
            };

			___x_xxx_xxxx_x_x__x_xxx server = ___x__x___xxx__xxxx_____._xxx_xxxx_x_xx_xxxxxxxx._x__x_xx____xxxx_xx_x_xx.SingleOrDefault(
				candidate => candidate._xx___xxx_x__x_x___xxxxx == _brain.____xx__xxx_x_xx___x___.___xxxx_x_xx___xx_xxx_x);
			__xxx__x__xxx__x_x__x__x account = ___x__x___xxx__xxxx_____._xxx_xxxx_x_xx_xxxxxxxx._x___xxxxx___x___xxxx_().Single(
				candidate => candidate.__________xx_x_x_ == server.__x_x__x_x_xx___x_______);

			bool isReadOnly = account._x_xx_x_____xx_x_xx;

			if (account.__________xx_x_x_ == __xxx__x__xxx__x_x__x__x._xxxx_x___x_x___x_x_x__x)
			{
				_urlEntry.Text = __xxx__x__xxx__x_x__x__x.__x_x_xxxxxx_xx_____xx + Decode("\u0004PK!. &s", "\u000F^sJ]") + _brain._x_x_xx______xxxx_xxx_x.ToString();
			}
			else
			{
				var baseUrl = ___x__x___xxx__xxxx_____._xxx_xxxx_x_xx_xxxxxxxx.__x__x___x___x_x_x(server._xx___xxx_x__x_x___xxxxx)._____x_xx__x____x_xx();

				if (baseUrl._xxx__xx__x____x_x_())
				{
					_urlEntry.Text = baseUrl.Item + Decode("£ñèÀÁÁÅ\u0092", "") + _brain._x_x_xx______xxxx_xxx_x.ToString();
				}
				else
				{
					_urlEntry.Text = "";
					Log.__xx_xx_xxxxxx_x_____xxx(
						_xx_xxxx__x_xxx__x______.FormatMessage(
							string.Concat(
								Decode("®\u0095\u0095$~1kwIZ\u0014L'+p;7\u000B\u0007SW¡ÏêâÛÖÄÜÍ\u0085©ª\u0097½\u0090\u008F¤\u008Al'htuOOU\u0002\u001F", ""),
								$"{baseUrl.Status}",
								Decode("[¯©", "é\u0015\u008Añ\n8"),
								baseUrl.Errors.FirstOrDefault()),
							new object[] { }),
						121);
				}
			}

			_copyUrlButton.Clicked += (sender, e) => Clipboard.SetText(_urlEntry.Text);

			if (isReadOnly)
			{
				_addUserBox.Visible = false;
				return;
			}

			_addButton.Clicked += (sender, e) => AddEnteredEmail();
			_emailEntry.KeyPressed += (sender, e) => {
				if (_emailEntry.Text.Length > 0)
				{
					if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
					{
						_enterPressed = true;
						AddEnteredEmail();
					}
				}
			};
        }

		/// <summary>
		/// Decodes an encoded string.
		/// </summary>
		static string Decode(string text, string key)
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
		/// Decodes an encoded label text.
		/// </summary>
		static string DecodeText(string text, string key)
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
		/// Adds the entered email address to the accessors.
		/// </summary>
		void AddEnteredEmail()
		{
			if (!WelreLio.__xxx_xxxxx_xxxx__xxx_._xxx__x_x_____xx____xx__._xxx___xx_x__x_x__xxx_(_emailEntry.Text))
				return;

			AddAccessorByEmail(_emailEntry.Text);
			_emailEntry.Text = "";
			_addButton.Sensitive = false;
		}

		/// <summary>
		/// Updates the text describing the chosen visibility.
		/// </summary>
		void UpdateVisibilityInfo()
		{
			string key = _loggedInCheckBox.State == CheckBoxState.On ?
				Decode("pRLYU \u000B2;:\u0015\u001E0\u001EñêâþîÑÅÜÔ", "Kô5ª\u007Fë") :
				_publicCheckBox.State == CheckBoxState.On ?
					Decode("", "") :
					Decode("\u00A0\u009A¬qi~pCfMVY09\u0015=,\u0005\u001F\u001D\u000Böàÿù", "¯£ÎÌ\u000B");

			_visibilityInfoLabel.Text = WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(Decode("t^_)#4t$\u000C\u0006\u0002?öêû÷áÄÍÐÏ°ä", "á\t,\u0019\u0018\u0098ñÚ÷¨¼ôuUôn") + key, 0, false);
		}

		/// <summary>
		/// Closes the window without asking about unsaved changes.
		/// </summary>
		void CloseWithoutConfirmation()
		{
			_confirmClose = false;
			Close();
		}

		/// <summary>
		/// Refreshes the accessor lists.
		/// </summary>
		void RefreshAccessors()
        {
            if (_isClosed || !_accessorsLoaded)
                return;

            _accessorStore.Clear();

            int organizationUserRowCount = _organizationUserStore.RowCount;
            int groupRowCount = _groupStore.RowCount;
			_accessors.Sort((first, second) => first.Name.CompareTo(second.Name));

			var currentAccessor = _accessors.SingleOrDefault(accessor => accessor.AccessorId == _brain._xx_______x____x_xxx__xx);
            AddAccessorRow(_brain._xx_______x____x_xxx__xx, WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(Decode("", "õ^¾Z\u0011\u009F\u00AD&ÕU$z"), 0, false), "", currentAccessor == null ? __x_x_xx____x_______xx__.NoAccess : currentAccessor.AccessType);

            foreach (var accessor in _accessors.Where(other => other.AccessorId != _brain._xx_______x____x_xxx__xx))
            {
                if (!accessor.IsPending && accessor.AccessType != __x_x_xx____x_______xx__.NoAccess)
                {
                    AddAccessorRow(accessor.AccessorId, accessor.Name, accessor.EmailAddress, accessor.AccessType);
                }
                else if (accessor.IsPending && accessor.AccessType != __x_x_xx____x_______xx__.NoAccess)
                {
                    AddAccessorRow(accessor.AccessorId, accessor.EmailAddress + Decode("", ""), accessor.EmailAddress, accessor.AccessType);
                }
            }

            if (_canManage)
            {
                /* Add organization users */
                var candidates = _accessors.Where(
					accessor => accessor.IsOrganizationUser && accessor.AccessType == __x_x_xx____x_______xx__.NoAccess && !accessor.IsGroup).ToList();

				candidates.Sort((first, second) => first.Name.CompareTo(second.Name));

				if (candidates.Count > 0)
                {
                    _organizationUserComboBox.Visible = true;
                    _organizationUserComboBox.Sensitive = true;
                    AddOrganizationUserRow(Guid.Empty, WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(Decode("ÄîïùóÄ\u0084ôÜÖ²\u008F¦º\u008B\u0087±\u0094\u009Dc~g5cMTbM >", "FýÄwwQhT£Ë"), 0, false), ____xx__xx____x___x___xx.None);

					foreach (var candidate in candidates)
                    {
                        AddOrganizationUserRow(candidate.AccessorId, candidate.Name, candidate.BrainAccessorUserType);
                    }
                }
                else
                {
                    _organizationUserComboBox.Visible = false;
                    _organizationUserComboBox.Sensitive = false;
                }

                /* Add user groups */
                candidates = _accessors.Where(
                    accessor => accessor.IsOrganizationUser && accessor.AccessType == __x_x_xx____x_______xx__.NoAccess && accessor.IsGroup).OrderBy(accessor => accessor.Name).ToList();

                if (candidates.Count > 0)
                {
                    _groupComboBox.Visible = true;
                    _groupComboBox.Sensitive = true;
                    AddGroupRow(Guid.Empty, WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(Decode("\u009B\u008F\u008C\u0098\u0094d$T|vRoFZ+'\u00114=\0\u001F\0TÀìëÑïËÞÂ", ""), 0, false));

                    foreach (var group in candidates)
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

			for (int i = 0; i < organizationUserRowCount; i++)
                _organizationUserStore.RemoveRow(0);

            for (int i = 0; i < groupRowCount; i++)
                _groupStore.RemoveRow(0);

			_organizationUserComboBox.SelectedIndex = 0;
			_groupComboBox.SelectedIndex = 0;
		}

		/// <summary>
		/// Inserts a row in the accessor list.
		/// </summary>
		void AddAccessorRow(Guid accessorId, string name, string emailAddress, __x_x_xx____x_______xx__ accessType)
        {
			int row = _accessorStore.AddRow();

			string typeText = null;

			switch (accessType)
			{
				case __x_x_xx____x_______xx__.Member:
					typeText = WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(Decode("", "Ã\u009E.\u000Cây\t\u0015¡\u0096+ÃX"), 0, false);
					break;

				case __x_x_xx____x_______xx__.LoggedIn:
					typeText = WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(Decode("öÐ¡«¡²ò¦\u008E\u0098\u008CBuo|rbIR]L5c\u0003)\u000B\u001D\u0015\u0005", "±vr\u0018LT\u0096y"), 0, false);
					break;

				case __x_x_xx____x_______xx__.ReadOnly:
					typeText = WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(Decode("j\\]/%6v\u001A\u0002\u0004\09ðèùùßÆÏÖÉ²æ\u009D³¼\u0080\u008E\u0080", "ê\u0091\u0004\u00ADÝ)°"), 0, false);
					break;

				case __x_x_xx____x_______xx__.NoAccess:
					typeText = WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(Decode("", ""), 0, false);
					break;

				default:
					typeText = accessType.ToString();
					break;
			}

			_accessorStore.SetValue(row, _accessorIdField, accessorId);
			_accessorStore.SetValue(row, _accessorNameField, name);
			_accessorStore.SetValue(row, _accessorEmailField, emailAddress);
			_accessorStore.SetValue(row, _accessorTypeField, accessType);
			_accessorStore.SetValue(row, _accessorTypeTextField, typeText);
        }
        /// <summary>
        /// Inserts a row in the organization user list.
        /// </summary>
		void AddOrganizationUserRow(Guid accessorId, string name, ____xx__xx____x___x___xx userType)
        {
            int row = _organizationUserStore.AddRow();
            _organizationUserStore.SetValue(row, _organizationUserIdField, accessorId);
            _organizationUserStore.SetValue(row, _organizationUserNameField, name);
            _organizationUserStore.SetValue(row, _organizationUserTypeField, userType);
        }
        /// <summary>
        /// Inserts a row in the user group list.
        /// </summary>
		void AddGroupRow(Guid groupId, string name)
        {
            int row = _groupStore.AddRow();
            _groupStore.SetValue(row, _groupIdField, groupId);
            _groupStore.SetValue(row, _groupNameField, name);
        }
        /// <summary>
        /// Handles the selection of an organization user.
        /// </summary>
		void OnOrganizationUserSelected(object sender, EventArgs e)
        {
            if (_organizationUserComboBox.SelectedIndex <= 0)
                return;

            Guid accessorId = _organizationUserStore.GetValue(_organizationUserComboBox.SelectedIndex, _organizationUserIdField);

            if (accessorId == Guid.Empty)
                return;

            var userType = _organizationUserStore.GetValue(_organizationUserComboBox.SelectedIndex, _organizationUserTypeField);

            _organizationUserComboBox.SelectedIndex = 0;

            SetAccessType(accessorId, userType == ____xx__xx____x___x___xx.Full ? __x_x_xx____x_______xx__.LoggedIn : __x_x_xx____x_______xx__.ReadOnly);
        }
        /// <summary>
        /// Handles the selection of a user group.
        /// </summary>
		void OnGroupSelected(object sender, EventArgs e)
        {
            if (_groupComboBox.SelectedIndex <= 0)
                return;

            Guid groupId = _groupStore.GetValue(_groupComboBox.SelectedIndex, _groupIdField);

            if (groupId == Guid.Empty)
                return;

            _groupComboBox.SelectedIndex = 0;

            SetAccessType(groupId, __x_x_xx____x_______xx__.LoggedIn);
        }

		/// <summary>
		/// Sets the access type of an accessor.
		/// </summary>
		void SetAccessType(Guid accessorId, __x_x_xx____x_______xx__ accessType)
        {
            _accessors.Single(accessor => accessor.AccessorId == accessorId).AccessType = accessType;

            RefreshAccessors();
		}

		/// <summary>
		/// Adds an accessor by email address.
		/// </summary>
		void AddAccessorByEmail(string emailAddress)
        {
            var existing = _accessors.SingleOrDefault(accessor => accessor.EmailAddress.ToLower() == emailAddress.ToLower());
            
            if (existing != null)
            {
                if (existing.AccessType == __x_x_xx____x_______xx__.NoAccess)
                    existing.AccessType = __x_x_xx____x_______xx__.ReadOnly;
                else
                {
                    for (int row = 0; row < _accessorStore.RowCount; row++)
                    {
                        if (_accessorStore.GetValue(row, _accessorEmailField).ToLower() == emailAddress.ToLower())
                        {
                            _accessorListView.SelectRow(row);
                            return;
                        }
                    }
                }
			}
            else
            {
                _accessors.Add(__x_xx__x___x__x_x__xxx_._xx__xx_x__xx_xx__xx_(_brain._x_x_xx______xxxx_xxx_x, emailAddress));
			}

            RefreshAccessors();
        }

		/// <summary>
		/// Handles mouse button events on the accessor list.
		/// </summary>
		void OnAccessorListButton(object sender, ButtonEventArgs e)
        {
            e.Handled = true;

            if (_x_x___x_x__xxx_xx_x._____xxxx_x_xxx____xx(e))
                ShowAccessorMenu(e);
        }
        /// <summary>
        /// Shows an accessor drop-down menu.
        /// </summary>
		void ShowAccessorMenu(ButtonEventArgs e)
        {
            if (!_accessorsLoaded || !_canManage)
                return;

            var row = _accessorListView.GetRowAtPosition(e.Position);

			if (row < 0)
                return;

            var menu = __x_x____xx_x_x_____x._x__x_xx__xx_x_xxxxxx__();

            Guid accessorId = _accessorStore.GetValue(row, _accessorIdField);
            var accessor = _accessors.Single(candidate => candidate.AccessorId == accessorId);

            menu.Items.Add(new MenuItem(accessor.EmailAddress) { Sensitive = false });

            var accessType = _accessorStore.GetValue(row, _accessorTypeField);

            var memberItem = ___x____xx_x_xxxx____xxx.___xx_x_x_x_xxx_x___x__(WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(Decode("", "è\\M\u0095º=2JN@"), 0, false), false);
            memberItem.Sensitive = accessor.BrainAccessorUserType == ____xx__xx____x___x___xx.Full
                    && ___x__x___xxx__xxxx_____.__xxx___x___x_x__x___xxx ||
                     accessorId == _brain._xx_______x____x_xxx__xx;
            memberItem.Clicked += (sender, args) => SetAccessType(accessorId, __x_x_xx____x_______xx__.Member);
            memberItem.Checked = accessType == __x_x_xx____x_______xx__.Member;
            menu.Items.Add(memberItem);

            var loggedInItem = ___x____xx_x_xxxx____xxx.___xx_x_x_x_xxx_x___x__(WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(Decode("", ""), 0, false), false);
            loggedInItem.Sensitive = accessor.BrainAccessorUserType == ____xx__xx____x___x___xx.Full
                    && ___x__x___xxx__xxxx_____.__xxx___x___x_x__x___xxx;
            loggedInItem.Clicked += (sender, args) => SetAccessType(accessorId, __x_x_xx____x_______xx__.LoggedIn);
            loggedInItem.Checked = accessType == __x_x_xx____x_______xx__.LoggedIn;
            menu.Items.Add(loggedInItem);

            var readOnlyItem = ___x____xx_x_xxxx____xxx.___xx_x_x_x_xxx_x___x__(WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(Decode("ÚÌÍßÕ¦æ\u008A²´\u0090©\u0080\u0098hfNu~AXA\u0017\u0012\"/19\u0011", "§hW7'JôÓ$Ô\u009Dp"), 0, false), false);
            readOnlyItem.Sensitive = ___x__x___xxx__xxxx_____.__xxx___x___x_x__x___xxx ||
                             accessorId != _brain._xx_______x____x_xxx__xx;
            readOnlyItem.Clicked += (sender, args) => SetAccessType(accessorId, __x_x_xx____x_______xx__.ReadOnly);
            readOnlyItem.Checked = accessType == __x_x_xx____x_______xx__.ReadOnly;
            menu.Items.Add(readOnlyItem);

            menu.Items.Add(new SeparatorMenuItem());

            var removeItem = new MenuItem(
                 WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(Decode("ÁåòöÎÏ\u0081óÙ\u00AD¿\u0090«\u0081\u008E\u0080´\u009Fgnaj\u000EuKXS5/", "a3Q\u009F\u008F&Æ»çÓc"), 0, false))
            { 
                Sensitive = ___x__x___xxx__xxxx_____.__xxx___x___x_x__x___xxx ||
                            accessorId != _brain._xx_______x____x_xxx__xx };
            removeItem.Clicked += (sender, args) => SetAccessType(accessorId, __x_x_xx____x_______xx__.NoAccess);
            menu.Items.Add(removeItem);

            menu.Popup(Content);
		}

		/// <summary>
		/// Adds the email address to user list and finishes the sharing
		/// </summary>
		async void OnShareClicked()
        {
            if (_enterPressed || !_accessorsLoaded)
            {
                _enterPressed = false;
                return;
            }

            if (_emailEntry.Text.Length > 0)
            {
                // Check if valid email address
                if (WelreLio.__xxx_xxxxx_xxxx__xxx_._xxx__x_x_____xx____xx__._xxx___xx_x__x_x__xxx_(_emailEntry.Text))
                {
                    AddEnteredEmail();
                }
                else if (_emailEntry.Text.Trim().Length > 0)
                {
                    ___x__x___xxx__xxxx_____._x__x____x_xxx__x__x_xxx.___x_xx_x______xxx__xxx_(
						WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(Decode("\n<=\u000F\u0005\u0016V:âäàÙÐÈÙÙÿ¦¯¶©\u0092Æ¢\u0093\u008Evmt\u007FuA[ZX", "Vö\u009AfÙ³\u008E"), 0, false),
						WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(Decode("", "\u00AD9ÈY¢ê\u001A"), 0, false),
						new string[] { WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(Decode("", "Å½\u0092ù]¾"), 0, false) });
                    return;
                }
            }

			var currentAccessor = _accessors.SingleOrDefault(accessor => accessor.AccessorId == _brain._xx_______x____x_xxx__xx);

            if (currentAccessor == null || currentAccessor.AccessType != __x_x_xx____x_______xx__.Member && _canManage)
            {
                var dialog = new _x_x_x___xxxxx_x_xxx__x_();

                if (currentAccessor == null)
                {
					dialog.Title = WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(Decode("", ""), 0, false);
                    dialog.Content = new __xx____x_x_xxx____x_xxx(WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(Decode("9íêþöÇ\u0089ëÑÕ·\u0088£¹¶\u0088¬\u0097\u0098fyb6HG_ZR,.\u000223\n\u001A\u001A\u0014æÑàãïåÈÑÜ³´", "5¤E^á\"*\u000C\u0091*\u008EÃÕ"), 0, false));
				}
                else
                {
                    dialog.Title = WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(Decode("", "{øè¾\u0083è¤µ\u0085"), 0, false);
                    dialog.Content = new __xx____x_x_xxx____x_xxx(WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(Decode("þ¨©£¹ºÊ®\u0096\u0090uJ}wtJjQZ%4={\u000B\u0002\u0018\u001F\u0011\u0011áßñöÍßÙÙÙ\u009C£¦¨\u00A0\u008C\u0082\u009F\u0093Dop\u007FR[", "\u008D\u0086m9,Ã½"), 0, false));
				}

                var confirmButton = WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(Decode("", "ð\u0092U|@Õ5Z\u00A0\u001D3Ú®Ô¥4"), 0, false);
				var otherButton = WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(Decode("JzbiKE\u001Cw/", ""), 0, false);
				dialog._x_x_x___xxxxx___(confirmButton, new string[] { otherButton });

				if (dialog.___xx_x_x__x_x__xxxx___x(this) == confirmButton)
                    await SaveSharingAsync();
                
                return;
            }

			await SaveSharingAsync();
        }
        /// <summary>
		/// Determines whether the changes have been made.
        /// </summary>
		bool HasChanges()
        {
            // Global brain sharing properties has changed
            if (_publicCheckBox.State == CheckBoxState.On != _originalPublic ||
                _loggedInCheckBox.State == CheckBoxState.On != _originalLoggedIn)
                return true;

            // Check user accesses
            foreach (var originalEntry in _originalAccessors)
            {
                var accessType = _accessors.Single(accessor => accessor.AccessorId == originalEntry.AccessorId).AccessType;

                if (accessType != originalEntry.AccessType)
                    return true;
            }

            return HasNewAccessors();
        }
        /// <summary>
        /// Check if new user was added
        /// </summary>
		bool HasNewAccessors()
        {
            foreach (var currentEntry in _accessors)
            {
                if (currentEntry.AccessType != __x_x_xx____x_______xx__.NoAccess && _originalAccessors.SingleOrDefault(accessor => accessor.AccessorId == currentEntry.AccessorId) == null)
                    return true;
            }

			return false;
		}
		/// <summary>
		/// Saves the sharing settings.
		/// </summary>
		async Task SaveSharingAsync()
		{
			if (HasChanges())
			{
                // Editor or admin
				if (_accessors.Count(accessor => accessor.AccessType == __x_x_xx____x_______xx__.Member) == 0)
                {
                    ___x__x___xxx__xxxx_____._x__x____x_xxx__x__x_xxx.___x_xx_x______xxx__xxx_(
						WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(Decode("", ""), 0, false),
						WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(Decode("¿jk}wx\u0008hPR6\u000B\"67\u000B-\u0010\u0019äûü¸ÓËêÖÔ©©½\u0090¤\u008A\u0099\u0085", "ETË\u0096\u00AD1üªÀí\u0017P\u0018"), 0, false),
						new string[] { WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(Decode("ÔèÐßÝ×î\u0088\u0085", "ÞJ´¸rÆï¼\u0087x"), 0, false) });
					
					return;
                }

				bool hasNewAccessors = HasNewAccessors();

				if (hasNewAccessors)
				{
					var dialog = new _x_x_x___xxxxx_x_xxx__x_();

					dialog.Title = WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(Decode("ÙÍÊÞÖ§é\u008B±µ\u0097¨\u0083\u0099iiOv\u007FFYB\u0016|)#22\u0010\u0004#\u001F\u001F÷åýýñÚÆÀÜ°®", "\u0014öNDn]¯KäÖp\u009DA\u0083P"), 0, false);
					dialog.Content = new __xx____x_x_xxx____x_xxx(WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(Decode("\u00AD\u0099\u0096\u0092ij:^F@DuL$%=\u001B\u0002\u000B\n\u0005\u000EªÈý÷ÆÎÜØï««£±±\u0081½\u0086\u0092uke}", "ì\u0010\u001EÎ\u00A0C"), 1, false));

					var confirmButton = WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(Decode("", "á.4Lö¤"), 0, false);
					var cancelButton = WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(Decode("9÷ýäøð\u008BïÒÔ¢\u00AD£", "¤Áë)\"="), 0, false);
					dialog._x_x_x___xxxxx___(confirmButton, new string[] { cancelButton });

					if (dialog.___xx_x_x__x_x__xxxx___x(this) == cancelButton)
						return;
				}

				ShowLoadingOverlay();

				bool isPublic = _publicCheckBox.State == CheckBoxState.On;
				bool isLoggedIn = _loggedInCheckBox.State == CheckBoxState.On;

				_xx_xx___xxx___x_xxxx_x visibility = isLoggedIn ?
					_xx_xx___xxx___x_xxxx_x.LoggedInUsers :
					isPublic ? _xx_xx___xxx___x_xxxx_x.Public : _xx_xx___xxx___x_xxxx_x.Private;

				var result = await _brain.___xx___xxxx_xxx____xx_x._xx_xxxx_xx_xx_xx_x_xxx_(
                    _brain._x_x_xx______xxxx_xxx_x,
                    visibility,
                    _accessors);

				if (result._xxx__xx__x____x_x_())
				{
                    if (isPublic != _originalPublic ||
                        isLoggedIn != _originalLoggedIn)
                    {
                        var settingsService = ___x__x___xxx__xxxx_____.Services._xx_xx_xxx__x_xx_x_x<_xxx_xxxxxxxx____xx___x>();
                        settingsService._xxxx__xxx_xx_x__xxx__x_(_brain, null, false);
                        settingsService._x_x_x____x____x_x___xxx(BrainSettingKey.BrainAccess, visibility.ToString());
                        settingsService._xx_x___x__xx___xx_x__x(false);
                    }
					_confirmClose = false;

					if (hasNewAccessors)
					{
						___x__x___xxx__xxxx_____._x__x____x_xxx__x__x_xxx.___x_xx_x______xxx__xxx_(
							WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(Decode("z,-?5\u0006F*\u0012\u0014ðÉàøÉÉïÖß¦¹¢ö\u0092\u0083\u009E\u0087\u009AdoEqkJH", "O~«ÄHþ½H"), 0, false),
							WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(Decode("\u0014>?\t\u0003\u0014TÄìæâßÖÊÛ×\u0081¤\u00AD°¯\u0090Ä´\u0095anbf]QOs]V(*\u0007>\u000C\u001D", "°\u009Cm\u0095\tWwÅ"), 0, false),
							new string[] { WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(Decode("l@H7%?v\u0010-", "Ö«~-áÝ¡"), 0, false) });
					}

					Close();
				}
				else
				{
					HideLoadingOverlay();
					var failDialog = new _x_x_x___xxxxx_x_xxx__x_();
					
					failDialog.Title = WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(Decode("5\u0005\u000Cêþ½ÏÏÍ×ÆØ§¿·½¥\u0095\u009C\u009A\u008E", "»ÎU\u0090"), 0, false);
					failDialog.Content = new __xx____x_x_xxx____x_xxx(result.Errors.FirstOrDefault() ?? "");
					failDialog._x_x_x___xxxxx___(WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(Decode("¿pxguO\u0006`}", ""), 0, false), new string[] { });                    
					Xwt.Application.Invoke(() => failDialog.___xx_x_x__x_x__xxxx___x(_xx__x_xx_x_____x_x_xxx._xxx_x_____x_x_xxx_xxx__), true);
				}
			}
			else
			{
				_confirmClose = false;
				Close();
			}
		}
		/// <summary>
		/// true to close, false to remain open.
		/// </summary>
		protected override bool OnCloseRequested()
		{
            if (!_confirmClose || !_accessorsLoaded)
				return true;

			if (HasChanges())
			{
				var dialog = new _x_x_x___xxxxx_x_xxx__x_();
				
				dialog.Title = WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(Decode("\u000C&71\u000B\u000C\\<äîú×îÂÃßùÜ¥¨§¨Ì¤\u0095\u0084\u008DgjqOK]\\R", "Væd¦"), 0, false);
				dialog.Content = new __xx____x_x_xxx____x_xxx(WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(Decode("ñÕ¢¦¾¿ñ£\u0089\u009D\u008FAxpqqgNW^1:~\u00020\u0016\r\u0005\u001FåËç÷óÃÎÁ", "¬¯ü\\N`ôÆ"), 0, false));
				
				var firstButton = WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(Decode("2\u0002\nñãý´øÍÜ", ""), 0, false);
				var secondButton = WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(Decode("", "5íEòQ\u009A¢"), 0, false);
				dialog._x_x_x___xxxxx___(firstButton, new string[] { secondButton });

				if (dialog.___xx_x_x__x_x__xxxx___x(this) == firstButton)
					return true;
				else
					return false;
			}

			return true;
        }
    }
}
