/*
 * Edits a workspace's sharing: its link, the public and no-delete rules, and who holds manage,
 * modify or read access. The constructor builds the widgets and seeds them from the local
 * workspace, and OnShown then loads the server's properties, keeping them as _originalAccessors
 * and editing a deep copy in _accessors. Each edit changes that copy and rebuilds every store
 * through RefreshAccessorList. OnAccept checks pending input and loss of management,
 * SaveChangesAsync sends visibility and accessors back, and OnCloseRequested asks before unsaved
 * edits are dropped.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;

using Newtonsoft.Json;

using Xwt;

using WelreLio.Common;
using WelreLio.Common.Logging;
using WelreLio.Core;
using WelreLio.Core.Results;
using WelreLio.Core.Sharing;
using WelreLio.Core.Sharing.Accessors;
using WelreLio.Model;
using WelreLio.Model.Servers;

namespace WelreLio.Dialogs
{
	public partial class WorkspacePropertiesEditDialog : BaseDialog
	{
		/// <summary>
		/// When true, OnCloseRequested may ask before discarding edits; it is cleared just before
		/// every close the dialog starts itself, so those closes never prompt.
		/// </summary>
		private bool _confirmOnClose = true;

		/// <summary>
		/// Visibility as loaded from the server, compared with the check boxes to detect rule
		/// changes in HasChanges and SaveChangesAsync.
		/// </summary>
		private bool _wasPublic;
		private bool _wasNoDelete;

		/// <summary>
		/// Set only after OnShown has filled the accessor lists; until then refreshing, the context
		/// menu, accepting and close confirmation all do nothing.
		/// </summary>
		private bool _loaded;
		private bool _closed;
		/// <summary>
		/// Set when Enter submits the grant entry so that the next OnAccept call returns once
		/// instead of saving; OnAccept clears it.
		/// </summary>
		private bool _suppressNextAccept;
		/// <summary>
		/// Whether the current user holds Manage access on the server; decides if the rule boxes,
		/// grant row, combo boxes and context menu are usable.
		/// </summary>
		private bool _canManage;

		/// <summary>
		/// Server state as loaded; never edited, so HasChanges can compare against it.
		/// </summary>
		private List<BrainAccessor> _originalAccessors;
		/// <summary>
		/// Working copy of the accessors; it is only appended to or edited in place, never shrunk,
		/// so every original accessor always has a match here.
		/// </summary>
		private List<BrainAccessor> _accessors;

		private readonly Brain _brain;

		#region Events

		/// <summary>
		/// Runs when the dialog is shown: a busy overlay covers the content while the properties
		/// are fetched, and a failed fetch shows the first error and closes without asking.
		/// </summary>
		private async void OnShown(object sender, EventArgs e)
		{
			ShowBusy();

			var result = await _brain.SyncClient.GetPropertiesAsync(_brain.BrainId);

			if (result.IsError())
			{
				App.Messages.Show(
					Localization.GetText(DecodeText("\u008E\u00A0«\u008F\u0095À¦\u0099v}wkrB_@Y0>\u001796\n\u0008\u0010/ëýüò", "àIÞÂ`y\u001D"), 0, false),
					result.Errors[0]
				);
				CloseWithoutConfirmation();
				return;
			}

			// Replaces the link built in InitializeAccessControls with the one the server reports.
			_linkEntry.Text = result.PublicUrl;

			_originalAccessors = result.BrainAccessors;
			// A JSON round trip gives _accessors objects separate from _originalAccessors, so
			// SetAccess and GrantAccess can change AccessType in place while the originals keep
			// the loaded values.
			_accessors = JsonConvert.DeserializeObject<List<BrainAccessor>>(
				JsonConvert.SerializeObject(result.BrainAccessors)
			);

			// Single throws unless the current user appears exactly once in the server's list.
			BrainAccessor self = _accessors.Single(
				accessor => accessor.AccessorId == _brain.UserId
			);
			_canManage = self.AccessType == AccessType.Manage;

			// Without Manage access the user can only view; the accept button is disabled too.
			if (!_canManage)
			{
				_userComboBox.Sensitive = false;
				_grantRow.Sensitive = false;
				_grantButton.Sensitive = false;
				AcceptButton.Sensitive = false;
			}

			_publicCheckBox.Sensitive = _canManage;

			bool isPublished = result.BrainVisibility == BrainVisibility.Published;
			bool isPublic = result.BrainVisibility == BrainVisibility.Public;
			// The public box shows on for both Public and Published visibility.
			_publicCheckBox.State = isPublic | isPublished ? CheckBoxState.On : CheckBoxState.Off;
			_wasPublic = isPublic;

			_noDeleteCheckBox.Sensitive = _canManage;

			bool isNoDelete = result.BrainVisibility == BrainVisibility.NoDelete;
			_noDeleteCheckBox.State = isNoDelete ? CheckBoxState.On : CheckBoxState.Off;
			_wasNoDelete = isNoDelete;

			UpdateRuleDescription();

			// _loaded must be set before RefreshAccessorList, which returns early while it is
			// false.
			_loaded = true;
			RefreshAccessorList();
			HideBusy();
		}

		/// <summary>
		/// Called once from the constructor, after every widget exists: sets provisional rule
		/// states from the local workspace, wires the rule and link handlers, fills the link, and
		/// wires the grant row unless the connection disables granting.
		/// </summary>
		private void InitializeAccessControls()
		{
			UpdateRuleDescription();

			_publicCheckBox.State = _brain.Visibility == BrainVisibility.Published ||
				_brain.Visibility == BrainVisibility.Public ?
				CheckBoxState.On :
				CheckBoxState.Off;

			// The two rules exclude each other: turning one on turns the other off, and either
			// change refreshes the description.
			_publicCheckBox.Toggled += (sender, e) =>
			{
				if (_publicCheckBox.State == CheckBoxState.On)
				{
					_noDeleteCheckBox.State = CheckBoxState.Off;
				}

				UpdateRuleDescription();
			};

			_noDeleteCheckBox.State = _brain.Visibility == BrainVisibility.NoDelete ? CheckBoxState.On : CheckBoxState.Off;
			_noDeleteCheckBox.Toggled += (sender, e) =>
			{
				if (_noDeleteCheckBox.State == CheckBoxState.On)
				{
					_publicCheckBox.State = CheckBoxState.Off;
				}

				UpdateRuleDescription();
			};

			// The server is matched by the workspace's sync server id, and the connection by that
			// server's type; Single throws unless exactly one connection has that type.
			ServerInfo server = App.Accounts.Servers.SingleOrDefault(
				info => info.Id == _brain.SyncInfo.ServerId
			);

			ServerConnection connection = App.Accounts.GetConnections().Single(
				candidate => candidate.ServerType == server.ServerType
			);

			bool hideGrantAccess = connection.GrantAccessDisabled;
			if (connection.ServerType == ServerConnection.CloudServerType)
			{
				_linkEntry.Text = ServerConnection.CloudWebAddress + Strings.Workspace.LinkManagerAddress + _brain.BrainId.ToString();
			}
			else
			{
				// Blocks until the web address lookup finishes; on failure the link stays empty
				// and the status and first error are logged.
				ItemResult<string> webAddress = App.Accounts.GetWebAddress(server.Id).WaitForResult();
				if (webAddress.IsSuccess())
				{
					_linkEntry.Text = webAddress.Item + Strings.Workspace.LinkManagerAddress + _brain.BrainId.ToString();
				}
				else
				{
					_linkEntry.Text = "";
					Logger.Error(
						LogText.Format(
							string.Concat(
								DecodeText("iPV\u00182m'3\r\u001EP\0\u001Bç¬ÿóÏÃ\u008F\u009B\u009D\u0083®¦\u009F\u0092\u0088\u0080\u0081¹joPxSB{GPc,013\u0003\tN[", "ùæ\u007FÉs\n$"),
								$"{webAddress.Status}",
								DecodeText("\u0014\u0016b", "N.\u00834mºW\u007F"),
								webAddress.Errors.FirstOrDefault()
							),
							Array.Empty<object>()
						),
						122
					);
				}
			}

			_copyLinkButton.Clicked += (sender, e) =>
			{
				Clipboard.SetText(_linkEntry.Text);
			};


			// When granting is disabled the grant row is hidden and its handlers are never
			// attached.
			if (hideGrantAccess)
			{
				_grantRow.Visible = false;
				return;
			}

			_grantButton.Clicked += (sender, e) =>
			{
				GrantAccessFromEntry();
			};

			_grantEmailEntry.KeyPressed += (sender, e) =>
			{
				// Enter is acted on only when the entry holds text, and the accept flag is raised
				// before granting so the same key press does not also save.
				if (_grantEmailEntry.Text.Length > 0)
				{
					if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
					{
						_suppressNextAccept = true;
						GrantAccessFromEntry();
					}
				}
			};
		}

		/// <summary>
		/// Invalid addresses are ignored and the entry is kept; a valid one is granted, then the
		/// entry is cleared and the grant button disabled until new valid text is typed.
		/// </summary>
		private void GrantAccessFromEntry()
		{
			if (!EmailValidator.IsValid(_grantEmailEntry.Text))
			{
				return;
			}
			GrantAccess(_grantEmailEntry.Text);
			_grantEmailEntry.Text = "";
			_grantButton.Sensitive = false;
		}

		/// <summary>
		/// Chooses the description text with no-delete checked first, then public, then the
		/// fallback, and shows it after a localized prefix.
		/// </summary>
		private void UpdateRuleDescription()
		{
			string description = (_noDeleteCheckBox.State == CheckBoxState.On) ?
				DecodeText("|FX-!,\u0017>\u0007\u000E\u0001\nÄâýöîÊÚÅÑÐ¨", "ü¹_\u0016n\u0095") :
				(_publicCheckBox.State == CheckBoxState.On) ?
				Strings.Workspace.RuleSelfDescriptionPublic :
				DecodeText("ÁùÍÑÉÞÐ£\u0086\u00AD¶¹\u0090\u0099µ\u009Dsd||lWC^V", "ìÙ*\u009EâP");

			_ruleDescriptionLabel.Text = Localization.GetText(
				DecodeText("\u0014>?\t\u0003\u0014TÄìæâßÖÊÛ×\u0081¤\u00AD°¯\u0090Ä", "\u0016²W0°\u009Ae7îØ\u00AD") + description,
				0,
				false
			);
		}

		/// <summary>
		/// Rebuilds the accessor list and, for managers, the user and group pickers from
		/// _accessors; does nothing before loading finishes or after the dialog has closed.
		/// </summary>
		private void RefreshAccessorList()
		{
			if (_closed || !_loaded)
			{
				return;
			}

			_accessorStore.Clear();
			// The old picker row counts are saved so that the new rows can be appended first and
			// the same number of old rows then removed from the front.
			int oldUserRowCount = _userStore.RowCount;
			int oldGroupRowCount = _groupStore.RowCount;

			_accessors.Sort((first, second) => first.Name.CompareTo(second.Name));

			BrainAccessor self = _accessors.SingleOrDefault(
				accessor => accessor.AccessorId == _brain.UserId
			);
			// The current user always comes first, under a localized label with an empty email,
			// showing None when absent from the list.
			AddAccessorRow(
				_brain.UserId,
				Localization.GetText(DecodeText("", "q,ïÆ\u0007\u0001x"), 0, false),
				"",
				self == null ? AccessType.None : self.AccessType
			);

			// Other accessors appear only when they hold some access; pending invitations are
			// labelled by their email address with a suffix added.
			foreach (BrainAccessor accessor in _accessors.Where(candidate => candidate.AccessorId != _brain.UserId))
			{
				if (!accessor.IsPending && accessor.AccessType != AccessType.None)
				{
					AddAccessorRow(accessor.AccessorId, accessor.Name, accessor.EmailAddress, accessor.AccessType);
				}
				else if (accessor.IsPending && accessor.AccessType != AccessType.None)
				{
					AddAccessorRow(
						accessor.AccessorId,
						accessor.EmailAddress + DecodeText("ÅÄ£\u009Flmyyy\u000C", ""),
						accessor.EmailAddress,
						accessor.AccessType
					);
				}
			}

			// Only managers get pickers; they list organization users and groups that have no
			// access yet, sorted by name, after a placeholder row with an empty id.
			if (_canManage)
			{
				List<BrainAccessor> users = _accessors.Where(
					accessor => accessor.IsOrganizationUser && accessor.AccessType == AccessType.None && !accessor.IsGroup
				).ToList();
				users.Sort((first, second) => first.Name.CompareTo(second.Name));

				if (users.Count > 0)
				{
					_userComboBox.Visible = true;
					_userComboBox.Sensitive = true;
					AddUserRow(
						Guid.Empty,
						Localization.GetText(DecodeText("", "ÇÅçm\u0097"), 0, false),
						BrainAccessorUserType.None
					);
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

				List<BrainAccessor> groups = _accessors.Where(
					accessor => accessor.IsOrganizationUser && accessor.AccessType == AccessType.None && accessor.IsGroup
				).OrderBy(accessor => accessor.Name).ToList();

				if (groups.Count > 0)
				{
					_groupComboBox.Visible = true;
					_groupComboBox.Sensitive = true;
					AddGroupRow(
						Guid.Empty,
						Localization.GetText(DecodeText("\0\"35\u000F\0@0\u0018êþÓêþÏÃõØ¡¬£¤ð¤\u0088\u0097½pfeg", ""), 0, false)
					);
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

			// With two old and five new user rows, the store holds seven rows and removing index 0
			// twice leaves exactly the five new ones; without Manage access the pickers end up
			// empty.
			for (int index = 0; index < oldUserRowCount; index++)
			{
				_userStore.RemoveRow(0);
			}
			for (int index = 0; index < oldGroupRowCount; index++)
			{
				_groupStore.RemoveRow(0);
			}

			// Index 0 is the placeholder; the combo handlers ignore that index, so this reset
			// grants nothing.
			_userComboBox.SelectedIndex = 0;
			_groupComboBox.SelectedIndex = 0;
		}

		/// <summary>
		/// Appends one row to the accessor list store, mapping each known access type to localized
		/// text and any other value to its enum name.
		/// </summary>
		private void AddAccessorRow(Guid accessorId, string name, string emailAddress, AccessType accessType)
		{
			int row = _accessorStore.AddRow();
			string accessText;
			switch (accessType)
			{
				case AccessType.Manage:
					accessText = Localization.GetText(DecodeText("", "Q×\u0086Èµ-J¨$"), 0, false);
					break;
				case AccessType.Modify:
					accessText = Localization.GetText(DecodeText(")\u001D\u001Aîæ÷¹ÛÁÅÇø³©¦¸\u009C\u0087\u0088\u0097\u008Ar&XdtPN@", "Å ¾È\u0005ñx§\u0012ìð"), 0, false);
					break;
				case AccessType.Read:
					accessText = Localization.GetText(DecodeText("×óÀÄÀÑ\u0093\u0081¯»\u00AD¢\u0095\u008F\u009C\u0092Ehq|ST\0gY\".4*", "Ôn¿\u00905Ûu?S"), 0, false);
					break;
				case AccessType.None:
					accessText = Localization.GetText(DecodeText("", ""), 0, false);
					break;
				default:
					accessText = accessType.ToString();
					break;
			}

			_accessorStore.SetValue(row, _accessorIdField, accessorId);
			_accessorStore.SetValue(row, _nameField, name);
			_accessorStore.SetValue(row, _emailField, emailAddress);
			_accessorStore.SetValue(row, _accessTypeField, accessType);
			_accessorStore.SetValue(row, _accessTextField, accessText);
		}

		private void AddUserRow(Guid userId, string userName, BrainAccessorUserType userType)
		{
			int row = _userStore.AddRow();
			_userStore.SetValue(row, _userIdField, userId);
			_userStore.SetValue(row, _userNameField, userName);
			_userStore.SetValue(row, _userTypeField, userType);
		}

		private void AddGroupRow(Guid groupId, string groupName)
		{
			int row = _groupStore.AddRow();
			_groupStore.SetValue(row, _groupIdField, groupId);
			_groupStore.SetValue(row, _groupNameField, groupName);
		}

		/// <summary>
		/// Attached to both press and release; every event is marked handled and only a context
		/// click opens the menu.
		/// </summary>
		private void OnAccessorListButton(object sender, ButtonEventArgs e)
		{
			e.Handled = true;
			if (PointerHelper.IsContextClick(e))
			{
				ShowAccessorMenu(e);
			}
		}

		/// <summary>
		/// Builds a context menu for the clicked row: a disabled item showing the email, three
		/// check items for the access levels with the current one checked, and a remove item that
		/// sets None.
		/// </summary>
		private void ShowAccessorMenu(ButtonEventArgs e)
		{
			if (!_loaded || !_canManage)
			{
				return;
			}

			int row = _accessorListView.GetRowAtPosition(e.Position);
			if (row < 0)
			{
				return;
			}

			Menu menu = MenuFactory.CreateMenu();
			Guid accessorId = _accessorStore.GetValue(row, _accessorIdField);
			// The accessor is found through the id stored in the row, which must match exactly one
			// entry in _accessors.
			BrainAccessor accessor = _accessors.Single(candidate => candidate.AccessorId == accessorId);

			MenuItem emailItem = new MenuItem(accessor.EmailAddress) { Sensitive = false };
			menu.Items.Add(emailItem);

			AccessType currentAccess = _accessorStore.GetValue(row, _accessTypeField);

			CheckBoxMenuItem item = CheckMenuItemFactory.Create(
				Localization.GetText(DecodeText("3\u0017äàüý\u008FíËßÉ\u0086¹³°\u008E¦\u008D\u0096\u0099wx<XDJG[U0>#9+\t\u001F", "\u008FÌ4æÍX{½Þ"), 0, false),
				false
			);
			// && binds before ||: Manage is enabled for a Full-type accessor when the app user is
			// an administrator, and always for the user's own row.
			item.Sensitive = accessor.BrainAccessorUserType == BrainAccessorUserType.Full && App.IsAdministrator || accessorId == _brain.UserId;
			item.Clicked += (sender, args) =>
			{
				SetAccess(accessorId, AccessType.Manage);
			};
			item.Checked = currentAccess == AccessType.Manage;
			menu.Items.Add(item);

			item = CheckMenuItemFactory.Create(
				Localization.GetText(DecodeText("", "ÝG¡\u009D\u0014Ï$ý"), 0, false),
				false
			);
			item.Sensitive = accessor.BrainAccessorUserType == BrainAccessorUserType.Full && App.IsAdministrator;
			item.Clicked += (sender, args) =>
			{
				SetAccess(accessorId, AccessType.Modify);
			};
			item.Checked = currentAccess == AccessType.Modify;
			menu.Items.Add(item);

			item = CheckMenuItemFactory.Create(
				Localization.GetText(DecodeText("", "\u000EÉ\u008Fô+3·I"), 0, false),
				false
			);
			// Read and remove are disabled only on the user's own row when the app user is not an
			// administrator.
			item.Sensitive = App.IsAdministrator || accessorId != _brain.UserId;
			item.Clicked += (sender, args) =>
			{
				SetAccess(accessorId, AccessType.Read);
			};
			item.Checked = currentAccess == AccessType.Read;
			menu.Items.Add(item);

			menu.Items.Add(new SeparatorMenuItem());

			MenuItem removeItem = new MenuItem(
				Localization.GetText(DecodeText("¼ifbz{\roUQK\u0004?52\u000C(\u0013\u0014\u001Böÿ½ÈÄÅÀÀØ", "INbþx\u001C@#O<"), 0, false)
			)
			{
				Sensitive = App.IsAdministrator || accessorId != _brain.UserId
			};
			removeItem.Clicked += (sender, args) =>
			{
				SetAccess(accessorId, AccessType.None);
			};
			menu.Items.Add(removeItem);

			menu.Popup(Content);
		}

		/// <summary>
		/// Changes the working copy only; nothing reaches the server until the dialog is accepted.
		/// </summary>
		private void SetAccess(Guid accessorId, AccessType accessType)
		{
			_accessors.Single(accessor => accessor.AccessorId == accessorId).AccessType = accessType;
			RefreshAccessorList();
		}

		/// <summary>
		/// Email match ignores case: an accessor who already has access just has their row
		/// selected, one with None gets Read, and an unknown address gets a new invitation entry.
		/// </summary>
		private void GrantAccess(string emailAddress)
		{
			BrainAccessor existing = _accessors.SingleOrDefault(
				accessor => accessor.EmailAddress.ToLower() == emailAddress.ToLower()
			);

			if (existing != null)
			{
				if (existing.AccessType != AccessType.None)
				{
					for (int row = 0; row < _accessorStore.RowCount; row++)
					{
						if (_accessorStore.GetValue(row, _emailField).ToLower() == emailAddress.ToLower())
						{
							_accessorListView.SelectRow(row);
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
				_accessors.Add(BrainAccessor.CreateInvitation(_brain.BrainId, emailAddress));
			}

			RefreshAccessorList();
		}

		/// <summary>
		/// Index 0 and empty ids are the placeholder; resetting the selection to 0 fires this
		/// handler again, which then returns at once.
		/// </summary>
		private void OnUserComboChanged(object sender, EventArgs e)
		{
			if (_userComboBox.SelectedIndex <= 0)
			{
				return;
			}

			Guid userId = _userStore.GetValue(_userComboBox.SelectedIndex, _userIdField);
			if (userId == Guid.Empty)
			{
				return;
			}

			BrainAccessorUserType userType = _userStore.GetValue(_userComboBox.SelectedIndex, _userTypeField);
			_userComboBox.SelectedIndex = 0;
			// Full-type users are given Modify and every other user type Read; a chosen group
			// always gets Modify.
			SetAccess(userId, userType == BrainAccessorUserType.Full ? AccessType.Modify : AccessType.Read);
		}

		private void OnGroupComboChanged(object sender, EventArgs e)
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
			SetAccess(groupId, AccessType.Modify);
		}

		/// <summary>
		/// Accept handler: skips once after an Enter grant and does nothing before loading; pending
		/// entry text is granted if it is a valid address, and non-blank invalid text shows a
		/// message and stops.
		/// </summary>
		private async void OnAccept()
		{
			if (_suppressNextAccept || !_loaded)
			{
				_suppressNextAccept = false;
				return;
			}

			if (_grantEmailEntry.Text.Length > 0)
			{
				if (EmailValidator.IsValid(_grantEmailEntry.Text))
				{
					GrantAccessFromEntry();
				}
				else if (_grantEmailEntry.Text.Trim().Length > 0)
				{
					App.Messages.Show(
						Localization.GetText(DecodeText("\u008C¦·±\u008B\u008CÜ¼ea{ToEB\\x#$+&/M'\u0014\u000B\u000CçêñÏËÝÜÒ", "ü²HÐÍ·\u0095\u0004o"), 0, false),
						Localization.GetText(DecodeText("äÎÏÙÓ¤ä\u0094¼¶\u0092¯\u0086\u009AjdP{|C^G\u0015\u000B'&62\u000C\u00086\u0017àáã×ùÀÙ×Ê³", "\u0088×¡\u009EÌÕè&"), 0, false),
						new string[] { Localization.GetText(DecodeText("wI7>>6q)&", "y½>¿¯\u001D\u0015<æ"), 0, false) }
					);
					return;
				}
			}

			BrainAccessor self = _accessors.SingleOrDefault(
				accessor => accessor.AccessorId == _brain.UserId
			);

			// Confirmation is needed when the user is missing from the list, or was a manager and
			// no longer holds Manage, for example after switching their own row to Read.
			if (self == null || (self.AccessType != AccessType.Manage && _canManage))
			{
				var prompt = new PromptDialog();
				if (self == null)
				{
					prompt.Title = Localization.GetText(DecodeText("k_\\($5w%\u0003\u0007\u0001>ñëøöÞÅÎÑÈ±ç\u009D²\u00AD\u0096\u008D\u0094\u009FV`d{{", ""), 0, false);
					prompt.Content = new ThemedLabel(
						Localization.GetText(DecodeText("\u008E¸¹³\u0089\u008AÚ¾gceZmGDZz!*5$-K;\u0012\u0008ïááñÏÁÆÝÏ©©©\u008C³\u0096\u0098°\u009Bcb}f", "òùZ\u0083\u0088`"), 0, false)
					);
				}
				else
				{
					prompt.Title = Localization.GetText(DecodeText("ñÕ¢¦¾¿ñ£\u0089\u009D\u008FAxpqqgNW^1:~\u001A;\u0016\u001F\u0012\u001DäÜæâñÁ", "\u0002jÁ\u0087l+íå#fH"), 0, false);
					prompt.Content = new ThemedLabel(
						Localization.GetText(DecodeText("\u0084®¯¹³\u0084Ä´\u009CisLg}JDp[\\#>'u5\u0008\u0002\u0019\u0017ëëÁÿÌÇÙßÓ£\u0092½¬\u0092¦\u008A\u0098\u0095jJqzET]", "\u0010H±¶<1¥"), 0, false)
					);
				}

				string confirm = Localization.GetText(DecodeText("", "H\t\u009AÀû²F"), 0, false);
				string cancel = Localization.GetText(DecodeText("[USZZRm\u0004>", ""), 0, false);

				prompt.SetButtons(confirm, new string[] { cancel });
				// Saving happens only if the confirm button was chosen; any other answer leaves
				// the dialog open.
				if (prompt.Run(this) == confirm)
				{
					await SaveChangesAsync();
				}
				return;
			}

			await SaveChangesAsync();
		}

		/// <summary>
		/// True when either rule box differs from its loaded state, an original accessor's access
		/// type changed, or a new accessor has access.
		/// </summary>
		private bool HasChanges()
		{
			if ((_publicCheckBox.State == CheckBoxState.On) != _wasPublic ||
				(_noDeleteCheckBox.State == CheckBoxState.On) != _wasNoDelete)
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
		/// True when an accessor that has access is missing from the loaded list, meaning a new
		/// grant or invitation.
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
		/// Without changes the dialog simply closes; otherwise saving is refused when no accessor
		/// would keep Manage access.
		/// </summary>
		private async Task SaveChangesAsync()
		{
			if (HasChanges())
			{
				if (_accessors.Count(accessor => accessor.AccessType == AccessType.Manage) == 0)
				{
					App.Messages.Show(
						Localization.GetText(DecodeText("0\u0012ãåÿð°àÈÚÎ\u0083º®¿³¥\u0088\u0091\u009Cr{![xWXS^%\u0013'!0\u0006", "\u0098~+2\u0007"), 0, false),
						Localization.GetText(DecodeText("üÖ§¡»¼Ì¬\u0094\u009E\u008AD\u007FurLhST[6?}\u0014\u000E)\u000B\u001B\u0014êø×áÉÔÚ", "þíØò\u00AD5QO~MË"), 0, false),
						new string[] { Localization.GetText(DecodeText("UkQX\\To\u0007\u0004", ""), 0, false) }
					);
					return;
				}

				// New accessors need a second confirmation; only the cancel answer stops the save.
				bool hasInvitations = HasNewAccessors();
				ItemResult<bool> result;
				if (hasInvitations)
				{
					var prompt = new PromptDialog();
					prompt.Title = Localization.GetText(DecodeText("", "èºÝ¾5Á6l"), 0, false);
					prompt.Content = new ThemedLabel(
						Localization.GetText(DecodeText("ëßÜ¨¤µ÷¥\u0083\u0087\u0081¾vj{waDMPO0d\u001271\0\u0004\u0006\u0016Ñáñå÷ËËãÈ¨¾®¢¸", "Âý\u0087g·"), 1, false)
					);
					string send = Localization.GetText(DecodeText("éÇÍ´¨\u00A0û\u0093¨", "÷Rèx]\u000CçOé*\u0098"), 0, false);
					string cancel = Localization.GetText(DecodeText("~6>%71H.\u0015\u0015áìü", "©TgÖæ0¶®¡×\u009DEç"), 0, false);
					prompt.SetButtons(send, new string[] { cancel });
					if (prompt.Run(this) == cancel)
					{
						return;
					}
				}

				ShowBusy();

				bool isPublic = _publicCheckBox.State == CheckBoxState.On;
				bool isNoDelete = _noDeleteCheckBox.State == CheckBoxState.On;
				// No-delete takes priority over public; with neither checked the workspace is sent
				// as private.
				BrainVisibility visibility = isNoDelete ?
					BrainVisibility.NoDelete :
					isPublic ? BrainVisibility.Public : BrainVisibility.Private;

				result = await _brain.SyncClient.UpdatePropertiesAsync(_brain.BrainId, visibility, _accessors);
				if (result.IsSuccess())
				{
					// The local workspace setting is rewritten only when a rule actually changed.
					if (isPublic != _wasPublic || isNoDelete != _wasNoDelete)
					{
						BrainSettingsService settings = App.Services.Get<BrainSettingsService>();
						settings.Load(_brain, null, false);
						settings.SetValue(BrainSettingKey.Visibility, visibility.ToString());
						settings.Save(false);
					}

					// Cleared before Close so the close request does not ask about the changes
					// just saved.
					_confirmOnClose = false;
					if (hasInvitations)
					{
						App.Messages.Show(
							Localization.GetText(DecodeText("ÅáîúòÃ\u0085÷Ý©³\u008C§½\u008A\u0084°\u009Bcb}f2nOBK^!(\02\u0016\u0005\u0015", ""), 0, false),
							Localization.GetText(DecodeText("èÚÛ\u00AD§¨ø\u0098\u0080\u0082\u0086»sifx\\GHWJ3i\u000B8=\n\u0006\u00029\rãÏñòÌÎãÒÐ±", ""), 0, false),
							new string[] { Localization.GetText(DecodeText("", ""), 0, false) }
						);
					}
					Close();
				}
				else
				{
					// On failure the overlay is removed and the first server error, or an empty
					// text, is shown over the main window while this dialog stays open.
					HideBusy();
					var errorDialog = new PromptDialog();
					errorDialog.Title = Localization.GetText(DecodeText("M}drV\u0005gW%?>0?\u0017\u000F\u0015=\rôâæ", ""), 0, false);
					errorDialog.Content = new ThemedLabel(result.Errors.FirstOrDefault() ?? "");
					errorDialog.SetButtons(
						Localization.GetText(DecodeText("ZjRY[Ul\u0006\u001B", "\u0014}ý\u0088Dmüã<VB"), 0, false),
						Array.Empty<string>()
					);
					Application.Invoke(() =>
					{
						errorDialog.Run(DesktopWindows.Main);
					}, true);
				}
			}
			else
			{
				_confirmOnClose = false;
				Close();
			}
		}

		#endregion

		#region Close Dialog

		private void CloseWithoutConfirmation()
		{
			_confirmOnClose = false;
			Close();
		}

		#endregion

		#region Content Init

		/// <summary>
		/// The canvas holds the main layout and, while busy, the overlay laid over it.
		/// </summary>
		private readonly Canvas _canvas;
		private readonly VBox _busyOverlay;

		private readonly VBox _mainBox;

		private readonly VBox _accessBox;
		private readonly VBox _accessLabelBox;

		private readonly HBox _rulesRow;
		private readonly HBox _descriptionRow;
		private readonly HBox _accessRow;
		private readonly HBox _userComboRow;
		private readonly HBox _linkRow;

		private readonly TextEntry _linkEntry;

		private readonly Button _copyLinkButton;

		private readonly CheckBox _publicCheckBox;
		private readonly CheckBox _noDeleteCheckBox;

		private readonly Label _ruleDescriptionLabel;

		private readonly ComboBox _userComboBox;
		private readonly ComboBox _groupComboBox;

		private readonly ListView _accessorListView;

		private readonly HBox _grantRow;
		private readonly TextEntry _grantEmailEntry;
		private readonly Button _grantButton;

		/// <summary>
		/// Item sources for the user and group pickers and the accessor list; each is cleared or
		/// rebuilt in RefreshAccessorList.
		/// </summary>
		private readonly ListStore _userStore;
		private readonly ListStore _groupStore;
		private readonly ListStore _accessorStore;

		private readonly DataField<Guid> _accessorIdField = new DataField<Guid>();
		private readonly DataField<string> _nameField = new DataField<string>();
		private readonly DataField<string> _emailField = new DataField<string>();
		private readonly DataField<AccessType> _accessTypeField = new DataField<AccessType>();
		private readonly DataField<string> _accessTextField = new DataField<string>();

		private readonly DataField<Guid> _userIdField = new DataField<Guid>();
		private readonly DataField<string> _userNameField = new DataField<string>();
		private readonly DataField<BrainAccessorUserType> _userTypeField = new DataField<BrainAccessorUserType>();

		private readonly DataField<Guid> _groupIdField = new DataField<Guid>();
		private readonly DataField<string> _groupNameField = new DataField<string>();

		/// <summary>
		/// Builds the layout top to bottom: link row, rule boxes, description, accessor list with
		/// tip, user and group pickers, and grant row; then wires show and close events and calls
		/// InitializeAccessControls last, since its handlers use these widgets.
		/// </summary>
		public WorkspacePropertiesEditDialog(Brain brain)
		{
			_brain = brain;

			_accessorStore = new ListStore(
				_accessorIdField,
				_nameField,
				_emailField,
				_accessTypeField,
				_accessTextField
			);

			_userStore = new ListStore(
				_userNameField,
				_userIdField,
				_userTypeField
			);

			_groupStore = new ListStore(
				_groupIdField,
				_groupNameField
			);

			AddAcceptButton(
				Localization.GetText(DecodeCaption("ÂòúáóÍ\u0084âÙÉ£", "\u0099©Úb"), 0, false),
				OnAccept
			);

			AddCancelButton();

			_mainBox = new VBox();

			_linkRow = new HBox();
			_linkRow.PackStart(new ThemedLabel(
				Localization.GetText(DecodeCaption("ÆàñûñÂ\u0082öÞ¨¼\u008D¤¼\u008D\u0085³\u009Abm|e3sNPu))%", "£\u0002;¡ðûJ§zâ"), 0, false)
			));

			_copyLinkButton = new ThemedButton(Strings.Workspace.PropertiesLinkCopy)
			{
				VerticalPlacement = WidgetPlacement.Center
			};

			_linkEntry = new ThemedTextEntry()
			{
				ReadOnly = true,
				VerticalPlacement = WidgetPlacement.Center
			};

			// Several margins and widths differ on macOS, presumably to line up the controls
			// across platforms.
			_linkEntry.MarginLeft = WelreLio.Core.Platform.IsMac ? 16 : 14;
			_linkRow.PackStart(_linkEntry, true);
			_linkRow.PackStart(_copyLinkButton);

			_mainBox.PackStart(_linkRow);


			_rulesRow = new HBox();

			_publicCheckBox = new ThemedCheckBox(Strings.Workspace.RulePublic) { Sensitive = false };
			_publicCheckBox.MarginLeft = WelreLio.Core.Platform.IsMac ? 80 : 70;
			_rulesRow.PackStart(_publicCheckBox);

			_noDeleteCheckBox = new ThemedCheckBox(Strings.Workspace.RuleNoDelete) { Sensitive = false };
			_noDeleteCheckBox.MarginLeft = WelreLio.Core.Platform.IsMac ? 80 : 70;
			_rulesRow.PackStart(_noDeleteCheckBox);

			_mainBox.PackStart(_rulesRow);


			_descriptionRow = new HBox();

			_ruleDescriptionLabel = new ThemedLabel()
			{
				Wrap = WrapMode.Word,
				MarginLeft = 90,
				WidthRequest = 345,
				MarginBottom = 20
			};

			_descriptionRow.PackStart(_ruleDescriptionLabel);

			_mainBox.PackStart(_descriptionRow);

			_accessRow = new HBox();

			_accessLabelBox = new VBox();
			_accessLabelBox.PackStart(new ThemedLabel(
				Localization.GetText(DecodeCaption("¤\u008E\u008F\u0099\u0093c%W}ISlG]*$\u0010;<\u0003\u001E\u0007U×úõåßÆÏÖÉ²", "¶hÍó/7\u000EÐÄc"), 0, false)
			));
			_accessLabelBox.WidthRequest = WelreLio.Core.Platform.IsMac ? 64 : 44;

			_accessRow.PackStart(_accessLabelBox, true);

			_accessBox = new VBox();

			_accessorListView = new ListView();

			_accessorListView.DataSource = _accessorStore;

			_accessorListView.Columns.Add(
				new ListViewColumn(Strings.Workspace.UserNameColumn, new TextCellView(_accessTextField))
			);

			_accessorListView.Columns.Add(
				new ListViewColumn(
					Localization.GetText(DecodeCaption("°\u0092bf~\u007F1cI]O\0;1>0$\u000F\u0010\u001Fòû¡ÕòÈÞß×\u0087µ¡\u00A0¬¶\u0099\u0094\u008A", "â.Ü\u0007â,"), 0, false),
					new TextCellView(_nameField)
				)
			);

			_accessorListView.ButtonPressed += OnAccessorListButton;
			_accessorListView.ButtonReleased += OnAccessorListButton;

			_accessBox.PackStart(_accessorListView, true);

			Label tipLabel = new ThemedLabel(Strings.Workspace.PropertiesTableTip)
			{
				Wrap = WrapMode.Word,
				MarginBottom = 5
			};

			tipLabel.WidthRequest = 345;

			_accessBox.PackStart(tipLabel);


			_userComboRow = new HBox();

			_userComboBox = new ThemedComboBox()
			{
				Visible = false,
				ItemsSource = _userStore
			};
			_userComboBox.Views.Add(new TextCellView(_userNameField));

			_userComboBox.SelectionChanged += OnUserComboChanged;

			_userComboBox.WidthRequest = 230;

			_userComboRow.PackStart(_userComboBox);

			_accessBox.PackStart(_userComboRow);

			_groupComboBox = new ThemedComboBox()
			{
				Visible = false,
				ItemsSource = _groupStore
			};
			_groupComboBox.Views.Add(new TextCellView(_groupNameField));

			_groupComboBox.SelectionChanged += OnGroupComboChanged;

			_accessBox.PackStart(_groupComboBox);

			_grantRow = new HBox();

			_grantEmailEntry = new ThemedTextEntry()
			{
				VerticalPlacement = WidgetPlacement.Center,
				PlaceholderText = Strings.Workspace.GrantAccessFieldPlaceholder
			};
			_grantEmailEntry.MarginLeft = WelreLio.Core.Platform.IsMac ? 2 : 0;
			// The grant button is enabled only while the entry holds a valid address.
			_grantEmailEntry.Changed += (sender, e) =>
			{
				_grantButton.Sensitive = EmailValidator.IsValid(
					_grantEmailEntry.Text
				);
			};

			_grantRow.PackStart(_grantEmailEntry, true);

			_grantButton = new ThemedButton(
				Localization.GetText(DecodeCaption("¡\u0085\u0092\u0096mn>RzLXqH !!\u0017>\u0007\u000E\u0001\n®Îàãõ×Ï", "=t:ù\"\u0097¡Þ\u0083ì¨3\u001CS"), 0, false)
			)
			{
				VerticalPlacement = WidgetPlacement.Center,
				Sensitive = false
			};

			_grantRow.PackStart(_grantButton);

			_accessBox.PackStart(_grantRow);

			_accessRow.PackStart(_accessBox, true);

			_mainBox.PackStart(_accessRow, true);

			var spinner = new LoadingIndicator();
			spinner.HorizontalPlacement = WidgetPlacement.Center;
			spinner.VerticalPlacement = WidgetPlacement.Center;

			_busyOverlay = new VBox();
			_busyOverlay.BackgroundColor = AppColors.DimBackground.WithAlpha(0.5);

			_busyOverlay.PackStart(spinner, true);

			_canvas = new Canvas();
			_canvas.AddChild(_mainBox);
			_canvas.BoundsChanged += OnCanvasBoundsChanged;

			Height = 460;
			Width = 460;
			Content = _canvas;

			Title = Strings.Workspace.PropertiesEdit(brain.Name);

			Shown += OnShown;
			// Marks the dialog closed so RefreshAccessorList and HideBusy stop touching the
			// widgets, including after an awaited call finishes.
			Closed += (sender, e) =>
			{
				_closed = true;
			};

			InitializeAccessControls();
		}

		#endregion

		/// <summary>
		/// Keeps the main layout sized to the canvas whenever its bounds change.
		/// </summary>
		private void OnCanvasBoundsChanged(object sender, EventArgs e)
		{
			CanvasHelper.FitChild(
				_canvas,
				_mainBox,
				_canvas.Bounds
			);
		}

		/// <summary>
		/// The overlay is removed from the canvas whenever it is hidden, so it is disposed here
		/// directly.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			_busyOverlay.Dispose();

			base.Dispose(disposing);
		}

		/// <summary>
		/// Returning true lets the close go ahead; the prompt appears only when confirmation is
		/// still wanted, loading has finished and HasChanges reports edits.
		/// </summary>
		protected override bool OnCloseRequested()
		{
			if (!_confirmOnClose || !_loaded)
			{
				// Allow the dialog to be closed, if no confirmation was pending.
				return true;
			}

			if (HasChanges())
			{
				var prompt = new PromptDialog();
				prompt.Title = Localization.GetText(DecodeText("\u000C&71\u000B\u000C\\<äîú×îÂÃßùÜ¥¨§¨Ì¤\u0095\u0084\u008DgjqOK]\\R", "ËR.ûUÉOl"), 0, false);
				prompt.Content = new ThemedLabel(
					Localization.GetText(DecodeText("ôÞß©£´ô¤\u008C\u0086\u0082¿wmzt`KLSN7e\u00077\u0013\u0006\u0018\u0010\u0018ÀâðöøÃÞ", "Ç\u008A\u0091ÌÑ"), 0, false)
				);

				string yes = Strings.Misc.Yes;
				string no = Strings.Misc.No;

				prompt.SetButtons(yes, new string[] { no });
				if (prompt.Run(this) == yes)
				{
					// Discard the changes and close.
					return true;
				}

				return false;
			}

			return true;
		}

		/// <summary>
		/// Lays the overlay over the whole canvas; HideBusy removes it again.
		/// </summary>
		private void ShowBusy()
		{
			CanvasHelper.AddOverlay(_canvas, _busyOverlay);
			CanvasHelper.FitChild(_canvas, _busyOverlay, _canvas.Bounds);
		}

		private void HideBusy()
		{
			if (_closed)
			{
				return;
			}

			// Remove dialog GUI from the view.
			if (_canvas.Children.Contains(_busyOverlay))
			{
				_canvas.RemoveChild(_busyOverlay);
			}
		}

		private static readonly ILogger Logger
			= LogManager.GetLogger(DecodeText("î©\u00AD\u008D¤¼\u008D\u0085Ü½d{dbrT\u0005w])3\u000C'=\n\u00040\u001B\u001CãþçßËÈÜØÙ", "NTx\u009F\u0080"));
	}
}
