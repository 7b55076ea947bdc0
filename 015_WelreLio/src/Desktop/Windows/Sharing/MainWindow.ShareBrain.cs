/*
 * Runs a dialog that shows and edits who can open a brain and whether it is public. When the
 * window is shown, the share state is loaded from the server into two lists: an untouched snapshot
 * and a working copy. The context menu, the email entry and the two organisation combo boxes
 * change access types only in the copy, and each change rebuilds the table and combos through
 * HasChanged. Confirming compares the copy with the snapshot, asks for confirmation where needed,
 * sends the whole copy back, and then closes. Closing with unsaved edits prompts first, unless a
 * save or a load failure has cleared _ok.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using WelreLio.Controls;
using WelreLio.Controls.Controls;
using WelreLio.Core;
using WelreLio.Core.Models;
using WelreLio.Core.Models.Brain;
using WelreLio.Desktop;
using WelreLio.Desktop.Common;
using WelreLio.Desktop.Windows;
using WelreLio.Windows;
using WelreLio.Windows.Sharing;
using Xwt;
using Clipboard = Xwt.Clipboard;
using Label = Xwt.Label;

namespace WelreLio.Desktop.Windows.Sharing
{
	public class ShareBrainWindow : XwtControls._DialogWindowControl
	{
		/// <summary>
		/// Set only after the share state has loaded; until then HasChanged, the context menu, the
		/// share action and the close prompt do nothing.
		/// </summary>
		private bool _loaded;
		/// <summary>
		/// Set by the Closed event, so late async continuations and rebuilds skip work on a closed
		/// window.
		/// </summary>
		private bool _closed;
		/// <summary>
		/// Accessors exactly as returned by the server; never edited, and used as the baseline for
		/// the dirty checks.
		/// </summary>
		private List<BrainResponse.BrainResponseAccessor> m_brainAccessors;
		/// <summary>
		/// Working copy of the accessors that every edit changes and that UpdateBrainShare sends;
		/// it can also gain pending entries added by email.
		/// </summary>
		private List<BrainResponse.BrainResponseAccessor> _brainAccessors;
		/// <summary>
		/// Public state at load time, compared with the checkbox to detect a privacy change.
		/// </summary>
		private bool _wasPublic;
		/// <summary>
		/// Set when Enter adds an email, so that the next OnShareClicked call only clears the flag
		/// and does not submit.
		/// </summary>
		private bool _enterClicked;
		private bool _isOwner;
		private readonly APIManager _apiManager;
		private readonly Canvas _canvas;
		private readonly VBox _overlay;
		private readonly VBox _mainContainer;
		private readonly HBox _enterEmailHBox;
		private readonly TextEntry _urlEntry;
		private readonly Button _copyButton;
		private readonly CheckBox _publicCheckbox;
		private readonly Label _publicInfoLabel;
		private readonly ComboBox _organizationCombo;
		private readonly ComboBox _organizationalUnitCombo;
		private readonly ListView m_accessorTable;
		private readonly TextEntry _newEntry;
		private readonly Button _addButton;
		private readonly ListStore m_store;
		private readonly ListStore m_userManagedStore;
		private readonly ListStore m_organizationManagedStore;
		/// <summary>
		/// While true, OnCloseRequested may prompt about unsaved changes; cleared just before the
		/// window closes itself after a save or a failed load.
		/// </summary>
		private bool _ok = true;
		/// <summary>
		/// Columns of the accessor table store; _modeCol keeps the raw type that the context menu
		/// reads back, and _modeLabelCol keeps its display text.
		/// </summary>
		private readonly DataField<Guid> _accessorIdCol = new DataField<Guid>();
		private readonly DataField<string> _nameCol = new DataField<string>();
		private readonly DataField<string> _emailCol = new DataField<string>();
		private readonly DataField<BrainAccessorType> _modeCol = new DataField<BrainAccessorType>();
		private readonly DataField<string> _modeLabelCol = new DataField<string>();
		/// <summary>
		/// Columns of the organisation-user combo store; the user type decides whether a picked
		/// user gets Write or Read.
		/// </summary>
		private readonly DataField<Guid> _accessorIdCol2 = new DataField<Guid>();
		private readonly DataField<string> _nameCol2 = new DataField<string>();
		private readonly DataField<BrainAccessorUserType> _userTypeCol2 = new DataField<BrainAccessorUserType>();
		/// <summary>
		/// Columns of the organisation-group combo store.
		/// </summary>
		private readonly DataField<Guid> _accessorIdCol3 = new DataField<Guid>();
		private readonly DataField<string> _nameCol3 = new DataField<string>();

		public ShareBrainWindow(APIManager apiManager)
		{
			_apiManager = apiManager;
			m_store = new ListStore(_accessorIdCol, _nameCol, _emailCol, _modeCol, _modeLabelCol);
			m_userManagedStore = new ListStore(_nameCol2, _accessorIdCol2, _userTypeCol2);
			m_organizationManagedStore = new ListStore(_accessorIdCol3, _nameCol3);

			// Passes the share caption and OnShareClicked to the base dialog before the layout is
			// built.
			InitStringsHelper(Localization.GetText(BrainResource.ShareBrain, 0, false), OnShareClicked);
			InitializeViewSetup();

			_mainContainer = new VBox();

			HBox urlHBox = new HBox();
			urlHBox.PackStart(new _Label(Localization.GetText(BrainResource.Url, 0, false)));
			_copyButton = new _Button(Localization.GetText(BrainResource.CopyLink, 0, false)) { VerticalPlacement = WidgetPlacement.Center };
			_urlEntry = new _EntryBis
			{
				ReadOnly = true,
				VerticalPlacement = WidgetPlacement.Center
			};
			// Platform-specific margins keep the entries lined up with the labels beside them.
			_urlEntry.MarginLeft = (App.IsMacOS ? 16 : 14);
			urlHBox.PackStart(_urlEntry, true);
			urlHBox.PackStart(_copyButton);

			_mainContainer.PackStart(urlHBox);

			HBox publicHBox = new HBox();

			// Stays disabled until loading shows that the current user is an owner.
			_publicCheckbox = new _CheckBox(Localization.GetText(BrainResource.Public, 0, false))
			{
				Sensitive = false
			};
			_publicCheckbox.MarginLeft = (App.IsMacOS ? 80 : 70);
			publicHBox.PackStart(_publicCheckbox);
			_mainContainer.PackStart(publicHBox);

			HBox publicInfoHBox = new HBox();
			_publicInfoLabel = new _Label
			{
				Wrap = WrapMode.Word,
				MarginLeft = 18,
				MarginBottom = 20
			};
			_publicInfoLabel.MarginLeft = 90;
			_publicInfoLabel.WidthRequest = 345;
			publicInfoHBox.PackStart(_publicInfoLabel);
			_mainContainer.PackStart(publicInfoHBox);

			HBox shareHBox = new HBox();

			VBox shareLabelContainer = new VBox();
			shareLabelContainer.WidthRequest = (App.IsMacOS ? 64 : 44);
			shareLabelContainer.PackStart(new _Label(Localization.GetText(BrainResource.ShareWithPeople, 0, false)));
			shareHBox.PackStart(shareLabelContainer, true);

			VBox accessTableVBox = new VBox();
			// Context menu clicks are handled on both press and release; cntxtMenu decides which
			// one opens the menu.
			m_accessorTable = new ListView();
			m_accessorTable.DataSource = m_store;
			m_accessorTable.Columns.Add(new ListViewColumn(Localization.GetText(BrainResource.Access, 0, false), new TextCellView(_modeLabelCol)));
			m_accessorTable.Columns.Add(new ListViewColumn(Localization.GetText(BrainResource.Name, 0, false), new TextCellView(_nameCol)));
			m_accessorTable.ButtonPressed += cntxtMenu;
			m_accessorTable.ButtonReleased += cntxtMenu;
			accessTableVBox.PackStart(m_accessorTable, true);

			Label organisationLabel = new _Label(Localization.GetText(BrainResource.Organizations, 0, false))
			{
				Wrap = WrapMode.Word,
				MarginBottom = 5d
			};
			organisationLabel.WidthRequest = 345d;
			accessTableVBox.PackStart(organisationLabel);
			HBox organisationHBox = new HBox();
			// Both organisation combos start hidden; HasChanged shows them only for owners and
			// only when there are candidates to add.
			_organizationCombo = new _ComboBox
			{
				Visible = false,
				ItemsSource = m_userManagedStore
			};
			_organizationCombo.Views.Add(new TextCellView(_nameCol2));
			_organizationCombo.SelectionChanged += organizationComboBoxChanged;
			_organizationCombo.WidthRequest = 230;
			organisationHBox.PackStart(_organizationCombo);
			accessTableVBox.PackStart(organisationHBox);
			_organizationalUnitCombo = new _ComboBox
			{
				Visible = false,
				ItemsSource = m_organizationManagedStore
			};
			_organizationalUnitCombo.Views.Add(new TextCellView(_nameCol3));
			_organizationalUnitCombo.SelectionChanged += organizationalUnitComboBoxChanged;

			accessTableVBox.PackStart(_organizationalUnitCombo);
			_enterEmailHBox = new HBox();
			_addButton = new _Button(Localization.GetText(BrainResource.Add, 0, false)) { VerticalPlacement = WidgetPlacement.Center, Sensitive = false };
			_newEntry = new _EntryBis
			{
				VerticalPlacement = WidgetPlacement.Center,
				PlaceholderText = Localization.GetText(BrainResource.EnterEmailAddresses, 0, false)
			};
			// Add is enabled only while the typed text passes the mail check.
			_newEntry.Changed += (_, e) =>
			{
				_addButton.Sensitive = MailHelper.IsMail(_newEntry.Text);
			};
			_newEntry.MarginLeft = App.IsMacOS ? 2 : 0;
			_enterEmailHBox.PackStart(_newEntry, true);
			_enterEmailHBox.PackStart(_addButton);
			accessTableVBox.PackStart(_enterEmailHBox);

			shareHBox.PackStart(accessTableVBox, true);
			_mainContainer.PackStart(shareHBox, true);

			// The overlay is a translucent layer with a spinner, placed over the canvas while
			// server calls run.
			LoadingIndicator loadingIndicator = new LoadingIndicator();
			loadingIndicator.HorizontalPlacement = WidgetPlacement.Center;
			loadingIndicator.VerticalPlacement = WidgetPlacement.Center;
			_overlay = new VBox();
			_overlay.BackgroundColor = UiHelper.WithAlpha(Styles.TranslucentBackgroundColor, 0.5);
			_overlay.PackStart(loadingIndicator, true);
			// The main container sits in a canvas so the overlay can be stacked on top of it; its
			// size comes from OnCanvasBoundsChanged.
			_canvas = new Canvas();
			_canvas.AddChild(_mainContainer);
			_canvas.BoundsChanged += OnCanvasBoundsChanged;

			Height = Width = 460;
			Content = _canvas;
			Title = Localization.GetText(BrainResource.ShareBrainTitle, new string[] { apiManager.BrainName });

			Shown += ShareBrainWindow_Shown;
			Closed += delegate { _closed = true; };

			// Puts in provisional values and wires handlers before loading; ShareBrainWindow_Shown
			// later replaces the URL and the public state with server values.
			initDesign();
		}

		protected override void Dispose(bool disposing)
		{
			// The overlay is usually detached from the canvas, so it is disposed here directly.
			_overlay.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Loads the share state each time the window is shown. A server error shows the first
		/// error message and closes without the unsaved-changes prompt.
		/// </summary>
		private async void ShareBrainWindow_Shown(object sender, EventArgs e)
		{
			ShowOverlay();

			var resp = await _apiManager.Client.GetBrainShare(_apiManager.BrainId);
			if (resp.HasErrors())
			{
				AppServices.Alerts.ShowPopup(Localization.GetText(BrainResource.LoadShareInformationError, 0, false), resp.Errors[0]);
				CloseWithoutPrompt();
				return;
			}

			_urlEntry.Text = resp.PublicUrl;
			m_brainAccessors = resp.BrainAccessors;

			// A JSON round trip gives a deep copy, so edits to AccessType in the working list
			// leave the snapshot unchanged for isDirty to compare against.
			_brainAccessors = JsonConvert.DeserializeObject<List<BrainResponse.BrainResponseAccessor>>(JsonConvert.SerializeObject(resp.BrainAccessors));

			// Single requires exactly one entry for the current user and throws if there is none
			// or more than one.
			var selfentry = _brainAccessors.Single(x => x.AccessorId == _apiManager.UserId);

			_isOwner = selfentry.AccessType == BrainAccessorType.Owner;

			// Non-owners get a read-only view: adding, organisation picks and confirming are all
			// disabled.
			if (!_isOwner)
			{
				_organizationCombo.Sensitive = false;
				_enterEmailHBox.Sensitive = false;
				_addButton.Sensitive = false;
				_okButton.Sensitive = false;
			}
			_publicCheckbox.Sensitive = _isOwner;
			_publicCheckbox.State = resp.IsPublic ? CheckBoxState.On : CheckBoxState.Off;
			_wasPublic = resp.IsPublic;

			shareUpdateLabel();

			// Must be set before HasChanged, which returns early while the window is not loaded.
			_loaded = true;

			HasChanged();
			HideOverlay();
		}

		/// <summary>
		/// Runs from the constructor. It wires the checkbox label, the copy button and, unless the
		/// account's server is local, the add-by-email handlers.
		/// </summary>
		private void initDesign()
		{
			shareUpdateLabel();
			_publicCheckbox.State = _apiManager.Privacy == BrainPrivacy.Public ? CheckBoxState.On : CheckBoxState.Off;

			_publicCheckbox.Toggled += (o, args) =>
				{
					shareUpdateLabel();
				};
			var account = AppServices.Settings.Accounts.SingleOrDefault(x => x.Key == _apiManager.Account.Key);
			// Single requires exactly one configured server with the account's ServerId.
			bool isLocal = AppServices.Settings.GetServers().Single(y => y.Id == account.ServerId).IsLocal;

			_urlEntry.Text = ServerSetting.WebUrl + BrainResource.BrainUrlPath + _apiManager.BrainId.ToString();

			_copyButton.Clicked += (o, args) =>
				{
					Clipboard.SetText(_urlEntry.Text);
				};

			// Local servers cannot share by email, so the entry row is hidden and its handlers are
			// never attached.
			if (isLocal)
			{
				_enterEmailHBox.Visible = false;
				return;
			}

			_addButton.Clicked += (o, args) =>
				{
					handleAddButton();
				};
			// Enter adds the typed address at once and raises _enterClicked so the same key press
			// does not also submit the dialog.
			_newEntry.KeyPressed += (o, args) =>
				{
					if (_newEntry.Text.Length > 0)
					{
						if (args.Key == Key.Return || args.Key == Key.NumPadEnter)
						{
							_enterClicked = true;

							handleAddButton();
						}
					}
				};
		}

		#region Add User
		/// <summary>
		/// Ignores invalid addresses. Otherwise it adds or reselects the address, clears the entry
		/// and disables Add again.
		/// </summary>
		private void handleAddButton()
		{
			if (!MailHelper.IsMail(_newEntry.Text))
				return;
			SelectFindItem(_newEntry.Text);
			_newEntry.Text = "";

			_addButton.Sensitive = false;
		}
		private void shareUpdateLabel()
		{
			// Picks form 0 of the share message when public and form 1 when private.
			_publicInfoLabel.Text = Localization.GetText(BrainResource.ShareMessage, _publicCheckbox.State == CheckBoxState.On ? 0 : 1, false);
		}
		/// <summary>
		/// Clearing _ok first makes OnCloseRequested allow the close without checking for unsaved
		/// edits.
		/// </summary>
		private void CloseWithoutPrompt()
		{
			_ok = false;
			base.Close();
		}
		/// <summary>
		/// Entry point for the confirm action. Text still in the email entry is added first;
		/// invalid text that is not blank stops with a format popup, and whitespace alone is
		/// ignored.
		/// </summary>
		private async void OnShareClicked()
		{
			if (_enterClicked || !_loaded)
			{
				_enterClicked = false;
				return;
			}
			if (_newEntry.Text.Length > 0)
			{
				if (MailHelper.IsMail(_newEntry.Text))
				{
					handleAddButton();
				}
				else if (_newEntry.Text.Trim().Length > 0)
				{
					AppServices.Alerts.ShowPopup(Localization.GetText(BrainResource.InvalidFormatTitle, 0, false), Localization.GetText(BrainResource.InvalidFormat, 0, false), new[] { Localization.GetText(BrainResource.Ok, 0, false) });

					return;
				}
			}
			// A confirmation is needed when the current user has no entry, or when an owner has
			// given up their own ownership. The share runs only if the user picks the share
			// button.
			var entryExist = _brainAccessors.SingleOrDefault(x => x.AccessorId == _apiManager.UserId);
			if (entryExist == null || (entryExist.AccessType != BrainAccessorType.Owner &&
				 _isOwner))
			{
				CustomAlertWindow window = new CustomAlertWindow();

				if (entryExist == null)
				{
					window.Title = Localization.GetText(BrainResource.ShareWith, 0, false);
					window.Content = new _Label(Localization.GetText(BrainResource.ShareTrial, 0, false));
				}
				else
				{
					window.Title = Localization.GetText(BrainResource.ShareOwner, 0, false);
					window.Content = new _Label(Localization.GetText(BrainResource.ShareOwnerTrial, 0, false));
				}

				string share = Localization.GetText(BrainResource.ShareBtn, 0, false);
				string cancel = Localization.GetText(BrainResource.CancelBtn, 0, false);
				window.InitCustomButtons(share, new string[] { cancel });

				if (window.ShowPopup(this) == share)
					await DefineShare();
				return;
			}
			await DefineShare();
		}
		/// <summary>
		/// When nothing changed, it just closes. Otherwise it requires at least one owner, asks
		/// before converting when new people were added, sends the public flag with the full
		/// working list, and applies a privacy change locally before closing.
		/// </summary>
		private async Task DefineShare()
		{
			if (isDirty())
			{
				// Example: if the only owner set themselves to Read, no entry is Owner and the
				// save stops here.
				if (_brainAccessors.Count(x => x.AccessType == BrainAccessorType.Owner) == 0)
				{
					AppServices.Alerts.ShowPopup(Localization.GetText(BrainResource.Alert, 0, false), Localization.GetText(BrainResource.BrainConversionErrorMessage, 0, false), new[] { Localization.GetText(BrainResource.Ok, 0, false) });
					return;
				}
				bool hasNewEntries = checkNewEntryDirty();
				if (hasNewEntries)
				{
					CustomAlertWindow warningWindow = new CustomAlertWindow();
					warningWindow.Title = Localization.GetText(BrainResource.BrainConversion, 0, false);
					warningWindow.Content = new _Label(Localization.GetText(BrainResource.BrainConversionMessage, 1, false));
					string yes = Localization.GetText(BrainResource.Yes, 0, false);
					string no = Localization.GetText(BrainResource.No, 0, false);

					warningWindow.InitCustomButtons(yes, new string[] { no });

					if (warningWindow.ShowPopup(this) == no)
					{
						return;
					}
				}
				ShowOverlay();
				// Denied entries are sent too, which is how removals reach the server.
				var response = await _apiManager.Client.UpdateBrainShare(_apiManager.BrainId, _publicCheckbox.State == CheckBoxState.On, _brainAccessors);
				if (response.IsSuccess())
				{
					// The local brain setting is updated only when the public state really
					// changed, by opening the brain through the controller and saving its Privacy
					// setting.
					if (_publicCheckbox.State == CheckBoxState.On != _wasPublic)
					{
						var brainController = AppServices.Services.Get<BrainController>();
						brainController.OpenBrain(_apiManager);
						BrainPrivacy privacy;
						if (_publicCheckbox.State == CheckBoxState.On)
						{
							privacy = BrainPrivacy.Public;
						}
						else
						{
							privacy = BrainPrivacy.Private;
						}
						List<BrainSetting> settings = brainController.GetBrainInfo().Settings;
						brainController.SetSetting(settings, BrainSettingKey.Privacy, privacy.ToString());
						brainController.SaveSettings(false);
					}
					// Lets base.Close run without the unsaved-changes prompt.
					_ok = false;
					if (hasNewEntries)
					{
						AppServices.Alerts.ShowPopup(Localization.GetText(BrainResource.BrainConversionTitle, 0, false), Localization.GetText(BrainResource.BrainConversionSuccessfull, 0, false), new[] { Localization.GetText(BrainResource.Ok, 0, false) });
					}
					base.Close();
				}
				else
				{
					HideOverlay();
					CustomAlertWindow errorWindow = new CustomAlertWindow();
					errorWindow.Title = Localization.GetText(BrainResource.ShareBrainError, 0, false);
					errorWindow.Content = new _Label(response.Errors.FirstOrDefault() ?? "");
					errorWindow.InitCustomButtons(Localization.GetText(BrainResource.Ok, 0, false), Array.Empty<string>());
					// The error popup is queued on the UI thread and shown over the main window.
					Xwt.Application.Invoke(() => errorWindow.ShowPopup(MainWindow.Current), true);
				}
			}
			else
			{
				_ok = false;
				base.Close();
			}
		}
		/// <summary>
		/// True when the public state differs from load time, when any loaded accessor's type was
		/// changed, or when a new non-denied entry was added. Each loaded id must still be in the
		/// working list exactly once for Single to succeed.
		/// </summary>
		private bool isDirty()
		{
			if (_publicCheckbox.State == CheckBoxState.On != _wasPublic)
				return true;

			foreach (var originalEntry in m_brainAccessors)
			{
				if (_brainAccessors.Single(x => x.AccessorId == originalEntry.AccessorId).AccessType != originalEntry.AccessType)
					return true;
			}
			return checkNewEntryDirty();
		}
		/// <summary>
		/// Counts only additions that still grant access. Example: an address added and then
		/// deleted is Denied and not in the snapshot, so it is not treated as new.
		/// </summary>
		private bool checkNewEntryDirty()
		{
			foreach (var currentEntry in _brainAccessors)
			{
				if (currentEntry.AccessType != BrainAccessorType.Denied
					 && m_brainAccessors.SingleOrDefault(x => x.AccessorId == currentEntry.AccessorId) == null)
					return true;
			}
			return false;
		}
		#endregion

		#region Button and Context menu
		/// <summary>
		/// Marks every press and release as handled; only the event MouseHelper reports as a
		/// context-menu trigger opens the menu.
		/// </summary>
		private void cntxtMenu(object sender, ButtonEventArgs e)
		{
			e.Handled = true;
			if (MouseHelper.IsContextMenuTrigger(e))
			{
				ShowContextMenu(e);
			}
		}

		/// <summary>
		/// Owners only. It finds the accessor for the clicked row and builds one menu with the
		/// email as a disabled header, checkable Owner, Write and Read items, and Delete, which
		/// sets Denied.
		/// </summary>
		private void ShowContextMenu(ButtonEventArgs args)
		{
			if (!_loaded || !_isOwner)
				return;
			var row = m_accessorTable.GetRowAtPosition(args.Position);
			if (row < 0)
				return;
			Menu context = MenuHelper.CreateContextMenu();
			Guid accesorId = m_store.GetValue(row, _accessorIdCol);
			var brainAccessor = _brainAccessors.Single(x => x.AccessorId == accesorId);
			MenuItem emailLabel = new MenuItem(brainAccessor.EmailAddress);
			emailLabel.Sensitive = false;
			context.Items.Add(emailLabel);

			BrainAccessorType entrytype = m_store.GetValue(row, _modeCol);

			CheckBoxMenuItem checkItem = MenuItemHelper.CreateCheckBoxItem(Localization.GetText(BrainResource.Owner, 0, false), false);
			// && binds before ||, so Owner is enabled for organisation accessors of a pro user,
			// and always for the current user's own row.
			checkItem.Sensitive = brainAccessor.BrainAccessorUserType == BrainAccessorUserType.Organisation && AppServices.IsProUser || accesorId == _apiManager.UserId;

			checkItem.Clicked += (o, e) =>
				{
					DefineMode(accesorId, BrainAccessorType.Owner);
				};
			checkItem.Checked = entrytype == BrainAccessorType.Owner;
			context.Items.Add(checkItem);

			checkItem = MenuItemHelper.CreateCheckBoxItem(Localization.GetText(BrainResource.Write, 0, false), false);
			checkItem.Sensitive = brainAccessor.BrainAccessorUserType == BrainAccessorUserType.Organisation && AppServices.IsProUser;
			checkItem.Clicked += (o, e) =>
				{
					DefineMode(accesorId, BrainAccessorType.Write);
				};
			checkItem.Checked = entrytype == BrainAccessorType.Write;
			context.Items.Add(checkItem);

			checkItem = MenuItemHelper.CreateCheckBoxItem(Localization.GetText(BrainResource.Read, 0, false), false);
			// Read and Delete are enabled for every other accessor; on the user's own row they
			// need a pro user.
			checkItem.Sensitive = AppServices.IsProUser || accesorId != _apiManager.UserId;
			checkItem.Clicked += (o, e) =>
				{
					DefineMode(accesorId, BrainAccessorType.Read);
				};
			checkItem.Checked = entrytype == BrainAccessorType.Read;
			context.Items.Add(checkItem);

			context.Items.Add(new Xwt.SeparatorMenuItem());

			MenuItem item = new MenuItem(Localization.GetText(BrainResource.Delete, 0, false)) { Sensitive = AppServices.IsProUser || accesorId != _apiManager.UserId };
			item.Clicked += (o, e) =>
				{
					DefineMode(accesorId, BrainAccessorType.Denied);
				};
			context.Items.Add(item);

			context.Popup(this.Content);
		}

		#endregion

		#region Data rows
		/// <summary>
		/// Rebuilds the access table and both combo lists from the working copy; every edit ends
		/// here.
		/// </summary>
		private void HasChanged()
		{
			if (_closed || !_loaded)
				return;
			m_store.Clear();
			// Old combo row counts are recorded before new rows are appended, so the loops at the
			// end remove exactly the old rows from the front.
			int userManagedCount = m_userManagedStore.RowCount;
			int organizationManagedCount = m_organizationManagedStore.RowCount;
			// Sorting the working list by name orders the table and the combo candidates; the
			// current user is always placed first as "Me".
			_brainAccessors.Sort((first, second) => first.Name.CompareTo(second.Name));

			var selfEntry = _brainAccessors.SingleOrDefault(x => x.AccessorId == _apiManager.UserId);
			AddDataRow(_apiManager.UserId, Localization.GetText(BrainResource.Me, 0, false), "", selfEntry == null ? BrainAccessorType.Denied : selfEntry.AccessType);
			foreach (var accessor in _brainAccessors.Where(x => x.AccessorId != _apiManager.UserId))
			{
				// Denied accessors are left out of the table; pending invitations are shown by
				// email with the pending suffix.
				if (!accessor.IsPending && accessor.AccessType != BrainAccessorType.Denied)
				{
					AddDataRow(accessor.AccessorId, accessor.Name, accessor.EmailAddress, accessor.AccessType);
				}
				else if (accessor.IsPending && accessor.AccessType != BrainAccessorType.Denied)
				{
					AddDataRow(accessor.AccessorId, accessor.EmailAddress + BrainResource.PendingSuffix, accessor.EmailAddress, accessor.AccessType);
				}
			}

			// Organisation users and groups that are Denied become candidates in the combos, each
			// list led by a placeholder row with Guid.Empty.
			if (_isOwner)
			{
				var users = _brainAccessors.Where(x => x.IsOrganizationUser && x.AccessType == BrainAccessorType.Denied && !x.IsGroup).ToList();
				users.Sort((first, second) => first.Name.CompareTo(second.Name));
				if (users.Count > 0)
				{
					_organizationCombo.Visible = true;
					_organizationCombo.Sensitive = true;
					AddUserManagedRow(Guid.Empty, Localization.GetText(BrainResource.AddOrganizationUser, 0, false), BrainAccessorUserType.None);
					foreach (var user in users)
					{
						AddUserManagedRow(user.AccessorId, user.Name, user.BrainAccessorUserType);
					}
				}
				else
				{
					_organizationCombo.Visible = false;
					_organizationCombo.Sensitive = false;
				}

				var groups = _brainAccessors.Where(x => x.IsOrganizationUser && x.AccessType == BrainAccessorType.Denied && x.IsGroup).OrderBy(x => x.Name).ToList();
				if (groups.Count > 0)
				{
					_organizationalUnitCombo.Visible = true;
					_organizationalUnitCombo.Sensitive = true;
					AddOrganizationManagedRow(Guid.Empty, Localization.GetText(BrainResource.AddOrganizationGroup, 0, false));
					foreach (var group in groups)
					{
						AddOrganizationManagedRow(group.AccessorId, group.Name);
					}
				}
				else
				{
					_organizationalUnitCombo.Visible = false;
					_organizationalUnitCombo.Sensitive = false;
				}
			}

			// Example: 3 old rows plus 4 new rows make 7; removing row 0 three times leaves just
			// the 4 new rows.
			for (int i = 0; i < userManagedCount; i++)
			{
				m_userManagedStore.RemoveRow(0);
			}
			for (int i = 0; i < organizationManagedCount; i++)
			{
				m_organizationManagedStore.RemoveRow(0);
			}
			// Selecting the placeholder leaves both combos ready for the next pick; the change
			// handlers ignore index 0.
			_organizationCombo.SelectedIndex = 0;
			_organizationalUnitCombo.SelectedIndex = 0;
		}
		/// <summary>
		/// Appends one table row, turning the access type into its localized label; unknown values
		/// fall back to the enum name.
		/// </summary>
		private void AddDataRow(Guid accessorId, string name, string email, BrainAccessorType mode)
		{
			int row = m_store.AddRow();
			string modeLabel;
			switch (mode)
			{
				case BrainAccessorType.Owner:
					modeLabel = Localization.GetText(BrainResource.OwnerAccess, 0, false);
					break;
				case BrainAccessorType.Write:
					modeLabel = Localization.GetText(BrainResource.WriteAccess, 0, false);
					break;
				case BrainAccessorType.Read:
					modeLabel = Localization.GetText(BrainResource.ReadAccess, 0, false);
					break;
				case BrainAccessorType.Denied:
					modeLabel = Localization.GetText(BrainResource.NoAccess, 0, false);
					break;
				default:
					modeLabel = mode.ToString();
					break;
			}
			m_store.SetValue(row, _accessorIdCol, accessorId);
			m_store.SetValue(row, _nameCol, name);
			m_store.SetValue(row, _emailCol, email);
			m_store.SetValue(row, _modeCol, mode);
			m_store.SetValue(row, _modeLabelCol, modeLabel);
		}
		private void AddUserManagedRow(Guid accessorId, string name, BrainAccessorUserType userType)
		{
			int row = m_userManagedStore.AddRow();
			m_userManagedStore.SetValue(row, _accessorIdCol2, accessorId);
			m_userManagedStore.SetValue(row, _nameCol2, name);
			m_userManagedStore.SetValue(row, _userTypeCol2, userType);
		}
		private void AddOrganizationManagedRow(Guid accessorId, string name)
		{
			int row = m_organizationManagedStore.AddRow();
			m_organizationManagedStore.SetValue(row, _accessorIdCol3, accessorId);
			m_organizationManagedStore.SetValue(row, _nameCol3, name);
		}
		/// <summary>
		/// Single requires the id to be in the working list exactly once; the new type is applied
		/// in place, and the view is rebuilt.
		/// </summary>
		private void DefineMode(Guid accessorId, BrainAccessorType mode)
		{
			var accessor = _brainAccessors.Single(x => x.AccessorId == accessorId);
			accessor.AccessType = mode;
			HasChanged();
		}
		/// <summary>
		/// Matches emails without regard to case. A current accessor gets its table row selected
		/// with no rebuild, a Denied one is given Read again, and an unknown address becomes a new
		/// pending entry.
		/// </summary>
		private void SelectFindItem(string email)
		{
			var pr = _brainAccessors.SingleOrDefault(x => x.EmailAddress.ToLower() == email.ToLower());
			if (pr != null)
			{
				if (pr.AccessType != BrainAccessorType.Denied)
				{
					for (int i = 0; i < m_store.RowCount; i++)
					{
						if (m_store.GetValue(i, _emailCol).ToLower() == email.ToLower())
						{
							m_accessorTable.SelectRow(i);
							return;
						}
					}
				}
				else
				{
					pr.AccessType = BrainAccessorType.Read;
				}
			}
			else
			{
				_brainAccessors.Add(BrainResponse.BrainResponseAccessor.CreatePending(_apiManager.BrainId, email));
			}
			HasChanged();
		}

		#region Organization
		/// <summary>
		/// Index 0 is the placeholder, so only real picks go on. The combo is reset before
		/// DefineMode rebuilds its store; the reset fires this handler again, which returns early
		/// at index 0.
		/// </summary>
		private void organizationComboBoxChanged(object sender, EventArgs e)
		{
			if (_organizationCombo.SelectedIndex <= 0)
				return;

			var value = m_userManagedStore.GetValue(_organizationCombo.SelectedIndex, _accessorIdCol2);

			if (value == Guid.Empty)
				return;

			var response = m_userManagedStore.GetValue(_organizationCombo.SelectedIndex, _userTypeCol2);

			_organizationCombo.SelectedIndex = 0;

			// Organisation-type users get Write access and every other picked user gets Read.
			DefineMode(value, response == BrainAccessorUserType.Organisation ? BrainAccessorType.Write : BrainAccessorType.Read);
		}

		/// <summary>
		/// Works like the user combo, but a picked group always gets Write access.
		/// </summary>
		private void organizationalUnitComboBoxChanged(object sender, EventArgs e)
		{
			if (_organizationalUnitCombo.SelectedIndex <= 0)
				return;

			var value = m_organizationManagedStore.GetValue(_organizationalUnitCombo.SelectedIndex, _accessorIdCol3);

			if (value == Guid.Empty)
				return;

			_organizationalUnitCombo.SelectedIndex = 0;
			DefineMode(value, BrainAccessorType.Write);
		}

		/// <summary>
		/// Returning true lets the close go ahead. With unsaved edits the user chooses between
		/// closing without saving and cancelling, and cancelling keeps the window open.
		/// </summary>
		protected override bool OnCloseRequested()
		{
			if (!_ok || !_loaded)
				return true;

			if (isDirty())
			{
				CustomAlertWindow question = new CustomAlertWindow();
				question.Title = Localization.GetText(BrainResource.CloseTitle, 0, false);
				question.Content = new _Label(Localization.GetText(BrainResource.CloseContentButton, 0, false));
				string noSave = Localization.GetText(BrainResource.ClosingWindowA, 0, false);
				string cancel = Localization.GetText(BrainResource.ClosingWindowB, 0, false);

				question.InitCustomButtons(noSave, new string[] { cancel });

				if (question.ShowPopup(this) == noSave)
				{
					return true;
				}
				else
				{
					return false;
				}

			}

			return true;
		}
		#endregion
		#endregion

		/// <summary>
		/// Stretches the overlay over the whole canvas so it covers the controls while a request
		/// runs.
		/// </summary>
		private void ShowOverlay()
		{
			UiHelper.AddChild(_canvas, _overlay);
			_canvas.SetChildBounds(_overlay, _canvas.Bounds);
		}

		/// <summary>
		/// Skips a closed window and removes the overlay only while it is attached, so repeated
		/// calls are harmless.
		/// </summary>
		private void HideOverlay()
		{
			if (_closed)
				return;
			if (_canvas.Children.Contains(_overlay))
				_canvas.RemoveChild(_overlay);
		}

		/// <summary>
		/// Only the main container follows canvas resizes; the overlay gets its size when it is
		/// shown.
		/// </summary>
		private void OnCanvasBoundsChanged(object sender, EventArgs e)
		{
			_canvas.SetChildBounds(_mainContainer, _canvas.Bounds);
		}
	}
}
