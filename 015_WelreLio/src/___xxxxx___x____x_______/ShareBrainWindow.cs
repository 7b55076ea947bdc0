using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using WelreLio._x_xx__xx_____xxx___x__x;
using WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx;
using WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x;
using WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.__x_x_x___xx_x_xx_xxx___;
using WelreLio.__xxx_x__xxx_x____x_x___;
using WelreLio.__xxx_x__xxx_x____x_x___.____xx_____x_xxxx_xxxxx;
using WelreLio.__xxxxxx_x_x___x_xx___x;
using Xwt;

namespace WelreLio.___xxxxx___x____x_______
{
	public class ShareBrainWindow : __x_x____xx_xx_xxxxxxxx
	{
		private bool _loaded;

		private bool _closed;

		private List<_x___x__x___x__xx__x_x_x> _originalAccessors;

		private List<_x___x__x___x__xx__x_x_x> _accessors;

		private bool _originalPublic;

		private bool _originalOrganization;

		private bool _enterPressed;

		private bool _isOwner;

		private bool _confirmOnClose = true;

		private readonly _xx__xxx__xx_____xxxxx _brain;

		private readonly DataField<Guid> _accessorIdField = new DataField<Guid>();

		private readonly DataField<string> _accessorNameField = new DataField<string>();

		private readonly DataField<string> _accessorEmailField = new DataField<string>();

		private readonly DataField<_xxx_x__xxxxx____x_x> _accessTypeField = new DataField<_xxx_x__xxxxx____x_x>();

		private readonly DataField<string> _accessTypeTextField = new DataField<string>();

		private readonly DataField<Guid> _userIdField = new DataField<Guid>();

		private readonly DataField<string> _userNameField = new DataField<string>();

		private readonly DataField<_x__xx_x_x_xx_x_x_x_x> _userTypeField = new DataField<_x__xx_x_x_xx_x_x_x_x>();

		private readonly DataField<Guid> _groupIdField = new DataField<Guid>();

		private readonly DataField<string> _groupNameField = new DataField<string>();

		private readonly Canvas _canvas;

		private readonly VBox _busyOverlay;

		private readonly VBox _mainBox;

		private readonly VBox _accessBox;

		private readonly VBox _accessLabelBox;

		private readonly HBox _visibilityRow;

		private readonly HBox _descriptionRow;

		private readonly HBox _accessRow;

		private readonly HBox _userComboRow;

		private readonly HBox _linkRow;

		private readonly TextEntry _linkEntry;

		private readonly Button _copyLinkButton;

		private readonly CheckBox _publicCheckBox;

		private readonly CheckBox _organizationCheckBox;

		private readonly Label _visibilityDescription;

		private readonly ComboBox _userComboBox;

		private readonly ComboBox _groupComboBox;

		private readonly ListView _accessorList;

		private readonly HBox _inviteRow;

		private readonly TextEntry _inviteEntry;

		private readonly Button _inviteButton;

		private readonly ListStore _userStore;

		private readonly ListStore _groupStore;

		private readonly ListStore _accessorStore;

		protected override void Dispose(bool disposing)
		{
			_busyOverlay.Dispose();
			base.Dispose(disposing);
		}

		private async void OnShown(object sender, EventArgs e)
		{
			ShowBusyOverlay();
			__x___xxxxx_x__xxxxxx__ shareInfo = await _brain._xxxx_____x_xx___xx_xx__.___xxxxxxx_x_xxx___xx__x(_brain.___x__x_xxx__xx_x__xxxx_);
			if (shareInfo.___x__xx______x_xxx___())
			{
				_xx__xx__x_x_xxx_xx_x_x_._xx__x_x__x___x_xx__xx._x___xx_x__xxxx_xxxx____(______x_x__xxxx_x_xx__.GetText(Unscramble("&\u0018\u0003\u0017\r¨ÞñéÔÌÂåÛ´¹¶©\u0095®\u008E\u009F\u0091`hGsUDJ", "YI\u0002¾\u0094×|@j")), shareInfo.Errors[0]);
				CloseWithoutConfirmation();
			}
			else
			{
				_linkEntry.Text = shareInfo.PublicUrl;
				_originalAccessors = shareInfo.BrainAccessors;
				_accessors = JsonConvert.DeserializeObject<List<_x___x__x___x__xx__x_x_x>>(JsonConvert.SerializeObject(shareInfo.BrainAccessors));
				_x___x__x___x__xx__x_x_x currentUser = _accessors.Single((_x___x__x___x__xx__x_x_x accessor) => accessor.AccessorId == _brain.__x___xx_xx_xxxx_x__xxx_);
				_isOwner = currentUser.AccessType == _xxx_x__xxxxx____x_x.Owner;
				if (!_isOwner)
				{
					_userComboBox.Sensitive = false;
					_inviteRow.Sensitive = false;
					_inviteButton.Sensitive = false;
					__xxxx___x__xxx_x___xx.Sensitive = false;
				}
				_publicCheckBox.Sensitive = _isOwner;
				bool isPublicListed = shareInfo.BrainVisibility == __xxxxxxxxx__xxx_xxxxxx.PublicSearchable;
				bool isPublic = shareInfo.BrainVisibility == __xxxxxxxxx__xxx_xxxxxx.Public;
				_publicCheckBox.State = ((isPublic || isPublicListed) ? CheckBoxState.On : CheckBoxState.Off);
				_originalPublic = isPublic;
				_organizationCheckBox.Sensitive = _isOwner;
				bool isOrganization = shareInfo.BrainVisibility == __xxxxxxxxx__xxx_xxxxxx.Organization;
				_organizationCheckBox.State = ((!isOrganization) ? CheckBoxState.Off : CheckBoxState.On);
				_originalOrganization = isOrganization;
				UpdateVisibilityDescription();
				_loaded = true;
				RefreshAccessorList();
				HideBusyOverlay();
			}
		}

		private void InitializeControls()
		{
			UpdateVisibilityDescription();
			_publicCheckBox.State = ((_brain.__xxx__x_xx__x_xx_x_xxx == __xxxxxxxxx__xxx_xxxxxx.PublicSearchable || _brain.__xxx__x_xx__x_xx_x_xxx == __xxxxxxxxx__xxx_xxxxxx.Public) ? CheckBoxState.On : CheckBoxState.Off);
			_publicCheckBox.Toggled += delegate(object sender, EventArgs e)
			{
				if (_publicCheckBox.State == CheckBoxState.On)
				{
					_organizationCheckBox.State = CheckBoxState.Off;
				}
				UpdateVisibilityDescription();
			};
			_organizationCheckBox.State = ((_brain.__xxx__x_xx__x_xx_x_xxx == __xxxxxxxxx__xxx_xxxxxx.Organization) ? CheckBoxState.On : CheckBoxState.Off);
			_organizationCheckBox.Toggled += delegate(object sender, EventArgs e)
			{
				if (_organizationCheckBox.State == CheckBoxState.On)
				{
					_publicCheckBox.State = CheckBoxState.Off;
				}
				UpdateVisibilityDescription();
			};
			___x_x___xxxx_x_xx_ currentServer = _xx__xx__x_x_xxx_xx_x_x_.__x_x____xxxxx______xx_._x___xx__xxx_xxx__xxx___.SingleOrDefault((___x_x___xxxx_x_xx_ server) => server.__xx_x_x___x_xx_x___xx_ == _brain.___x__x___x_xxxxxx_x__x_._x___xx_x_x___xx_x__x_x_);
			__x_x_____x____x_x__x_x serverConfig = _xx__xx__x_x_xxx_xx_x_x_.__x_x____xxxxx______xx_.___xx_x_______xxxxxxx().Single((__x_x_____x____x_x__x_x config) => config.__x__x____x___x__xxx___x == currentServer._______xxx_xx_xxx__x__x_);
			bool invitesDisabled = serverConfig.__xx___xxx_x_xxxx___xx_;
			if (serverConfig.__x__x____x___x__xxx___x == __x_x_____x____x_x__x_x.___x__xx__xxx_x____)
			{
				_linkEntry.Text = __x_x_____x____x_x__x_x._x___xxx___x__xx__x_xxxx + Unscramble("ÓfyspNT\u0001", "") + _brain.___x__x_xxx__xx_x__xxxx_.ToString();
			}
			else
			{
				__x_xxx___x_x_xxxxx__xx<string> webUrlResult = _xx__xx__x_x_xxx_xx_x_x_.__x_x____xxxxx______xx_._xx_xxxxx_xx__xx_x_xx__x(currentServer.__xx_x_x___x_xx_x___xx_)._xxx___x___x_xx___x___();
				if (webUrlResult.___xxx_xxxxx___x_xxx_xxx())
				{
					_linkEntry.Text = webUrlResult.Item + Unscramble("¶ÂÕÏÜÒ°å", "") + _brain.___x__x_xxx__xx_x__xxxx_.ToString();
				}
				else
				{
					_linkEntry.Text = "";
					_logger.__x__xx_xx_xx__x__xxx__(__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(Unscramble("\u0019\0\u0006H\u0002]÷ãýî\u0080ÐË×\u009C¯£¿³ÿËÍ³\u009EwLcwqRhZ_\0(#2\u000B\u0017\0S\u001Càáãóù\u009E\u008B", "") + $"{webUrlResult.Status}" + Unscramble("\"$0", "ñïà?>Ý") + webUrlResult.Errors.FirstOrDefault()), 121);
				}
			}
			_copyLinkButton.Clicked += delegate(object sender, EventArgs e)
			{
				Clipboard.SetText(_linkEntry.Text);
			};
			if (invitesDisabled)
			{
				_inviteRow.Visible = false;
				return;
			}
			_inviteButton.Clicked += delegate(object sender, EventArgs e)
			{
				InviteEnteredEmail();
			};
			_inviteEntry.KeyPressed += delegate(object sender, KeyEventArgs e)
			{
				if (_inviteEntry.Text.Length > 0 && (e.Key == Key.Return || e.Key == Key.NumPadEnter))
				{
					_enterPressed = true;
					InviteEnteredEmail();
				}
			};
		}

		private void InviteEnteredEmail()
		{
			if (!_x_x_xx__xxxx___xx__xx__.______x__xxxxx__x___x_x(_inviteEntry.Text))
			{
				return;
			}
			InviteEmail(_inviteEntry.Text);
			_inviteEntry.Text = "";
			_inviteButton.Sensitive = false;
		}

		private void UpdateVisibilityDescription()
		{
			string description = ((_organizationCheckBox.State != CheckBoxState.On) ? ((_publicCheckBox.State == CheckBoxState.On) ? Unscramble("\u0016$=1,\u0012\u0008\u0010:áêõäíáÉÀÙ³¡¿¢´\u008B\u0085", "Ýiâ\u0019") : Unscramble("", "Ï²Ý\u0001\u009FÕÍû)Þ'")) : Unscramble("ªwk|~}dOP_2;\u000B3.\u0007\u0019\u001B\tôîáû", "\u000FL\"}¡)\u009Dæ',<ø\u0081p"));
			_visibilityDescription.Text = ______x_x__xxxx_x_xx__.GetText(Unscramble("ÚÌÍßÕ¦æ\u008A²´\u0090©\u0080\u0098hfNu~AXA\u0017", "4\u0094àôy+GÍ") + description);
		}

		private static string Unscramble(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
			}
			return new string(chars);
		}

		private void CloseWithoutConfirmation()
		{
			_confirmOnClose = false;
			Close();
		}

		private void RefreshAccessorList()
		{
			if (_closed || !_loaded)
			{
				return;
			}
			_accessorStore.Clear();
			int oldUserRows = _userStore.RowCount;
			int oldGroupRows = _groupStore.RowCount;
			_accessors.Sort((_x___x__x___x__xx__x_x_x first, _x___x__x___x__xx__x_x_x second) => first.Name.CompareTo(second.Name));
			_x___x__x___x__xx__x_x_x currentUser = _accessors.SingleOrDefault((_x___x__x___x__xx__x_x_x accessor) => accessor.AccessorId == _brain.__x___xx_xx_xxxx_x__xxx_);
			AddAccessorRow(_brain.__x___xx_xx_xxxx_x__xxx_, ______x_x__xxxx_x_xx__.GetText(Unscramble("ãÇÔÐ¬\u00ADÿ\u009D»\u008F\u0099¶\u0089bc\u007FY|EHGHl\u00045", "ø°\u001Cáè\u009D«{Qh\u0011\u00ADxgÙ")), "", currentUser == null ? _xxx_x__xxxxx____x_x.None : currentUser.AccessType);
			foreach (_x___x__x___x__xx__x_x_x entry in from accessor in _accessors
				where accessor.AccessorId != _brain.__x___xx_xx_xxxx_x__xxx_
				select accessor)
			{
				if (!entry.IsPending && entry.AccessType != _xxx_x__xxxxx____x_x.None)
				{
					AddAccessorRow(entry.AccessorId, entry.Name, entry.EmailAddress, entry.AccessType);
				}
				else if (entry.IsPending && entry.AccessType != _xxx_x__xxxxx____x_x.None)
				{
					AddAccessorRow(entry.AccessorId, entry.EmailAddress + Unscramble("¼\u008BúÔÖÛ¯£³ò", ".\u0098F\u008FLwKÙÚ#ZÂÌ"), entry.EmailAddress, entry.AccessType);
				}
			}
			if (_isOwner)
			{
				List<_x___x__x___x__xx__x_x_x> users = _accessors.Where((_x___x__x___x__xx__x_x_x accessor) => accessor.IsOrganizationUser && accessor.AccessType == _xxx_x__xxxxx____x_x.None && !accessor.IsGroup).ToList();
				users.Sort((_x___x__x___x__xx__x_x_x first, _x___x__x___x__xx__x_x_x second) => first.Name.CompareTo(second.Name));
				List<_x___x__x___x__xx__x_x_x> groups;
				if (users.Count > 0)
				{
					_userComboBox.Visible = true;
					_userComboBox.Sensitive = true;
					AddUserRow(Guid.Empty, ______x_x__xxxx_x_xx__.GetText(Unscramble("û¯¬¸´\u0085Çµ\u0093\u0097rOfzKGqT] ? t \u000C\u000B#\u000Eáù", "")), _x__xx_x_x_xx_x_x_x_x.Empty);
					foreach (_x___x__x___x__xx__x_x_x user in users)
					{
						AddUserRow(user.AccessorId, user.Name, user.BrainAccessorUserType);
					}
				}
				else
				{
					_userComboBox.Visible = false;
					_userComboBox.Sensitive = false;
				}
				groups = (from accessor in _accessors
					where accessor.IsOrganizationUser && accessor.AccessType == _xxx_x__xxxxx____x_x.None && accessor.IsGroup
					orderby accessor.Name
					select accessor).ToList();
				if (groups.Count > 0)
				{
					_groupComboBox.Visible = true;
					_groupComboBox.Sensitive = true;
					AddGroupRow(Guid.Empty, ______x_x__xxxx_x_xx__.GetText(Unscramble("", "\u009C\u0082Â\u0088H$\nÀìe¥¼ä±")));
					foreach (_x___x__x___x__xx__x_x_x group in groups)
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
			for (int i = 0; i < oldUserRows; i++)
			{
				_userStore.RemoveRow(0);
			}
			for (int i = 0; i < oldGroupRows; i++)
			{
				_groupStore.RemoveRow(0);
			}
			_userComboBox.SelectedIndex = 0;
			_groupComboBox.SelectedIndex = 0;
		}

		private void AddAccessorRow(Guid accessorId, string name, string emailAddress, _xxx_x__xxxxx____x_x accessType)
		{
			int row = _accessorStore.AddRow();
			string value;
			switch (accessType)
			{
			default:
				value = accessType.ToString();
				break;
			case _xxx_x__xxxxx____x_x.None:
				value = ______x_x__xxxx_x_xx__.GetText(Unscramble("", "HSÌ'Èýª\u001C½týö7."));
				break;
			case _xxx_x__xxxxx____x_x.Reader:
				value = ______x_x__xxxx_x_xx__.GetText(Unscramble("¢\u0084\u0095\u0097lm?]{OYvI# >\u0016=\u0006\t\0\t¯Úê÷ùÁÙ", "Óè]Ì1Y\u001A\u0095ãjI"));
				break;
			case _xxx_x__xxxxx____x_x.Writer:
				value = ______x_x__xxxx_x_xx__.GetText(Unscramble("\r962\n\u000B]?åáûÔïÅÂÜø£¤«¦¯Í½\u0083\u0091tb|", ""));
				break;
			case _xxx_x__xxxxx____x_x.Owner:
				value = ______x_x__xxxx_x_xx__.GetText(Unscramble("\u001C6\u0007\u0001\u001B\u001C¬ÌôþêçÞÒÓ¯\u0089¬µ¸\u0097\u0098Ü¸eefxtW_@X4(<", "\u0083Û7Á³"));
				break;
			}
			_accessorStore.SetValue(row, _accessorIdField, accessorId);
			_accessorStore.SetValue(row, _accessorNameField, name);
			_accessorStore.SetValue(row, _accessorEmailField, emailAddress);
			_accessorStore.SetValue(row, _accessTypeField, accessType);
			_accessorStore.SetValue(row, _accessTypeTextField, value);
		}

		private void AddUserRow(Guid userId, string name, _x__xx_x_x_xx_x_x_x_x userType)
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

		private void OnAccessorListButton(object sender, ButtonEventArgs e)
		{
			e.Handled = true;
			if (_xxxx___xxx___xxxx_____._xxxx_x_x___x_x__x_xxxx(e))
			{
				ShowAccessorMenu(e);
			}
		}

		private void ShowAccessorMenu(ButtonEventArgs e)
		{
			if (!_loaded || !_isOwner)
			{
				return;
			}
			int rowAtPosition = _accessorList.GetRowAtPosition(e.Position);
			if (rowAtPosition < 0)
			{
				return;
			}
			Menu menu = ___x_xx_xxx_x_x____x_x_x._x__xx__x_xxx_x_xx__xxx_();
			Guid accessorId = _accessorStore.GetValue(rowAtPosition, _accessorIdField);
			_x___x__x___x__xx__x_x_x accessor = _accessors.Single((_x___x__x___x__xx__x_x_x entry) => entry.AccessorId == accessorId);
			menu.Items.Add(new MenuItem(accessor.EmailAddress)
			{
				Sensitive = false
			});
			_xxx_x__xxxxx____x_x accessType = _accessorStore.GetValue(rowAtPosition, _accessTypeField);
			CheckBoxMenuItem item = _xx_x____x_xxx_xxx_xx._x__xx__xxx___x_x_xxx_x(______x_x__xxxx_x_xx__.GetText(Unscramble("ÍùöòÊË\u009Dÿ¥¡»\u0094¯\u0085\u0082\u009C¸bkjen\njVT))'&(\u0011\u000B\u0005\u0017\r", "\u0013CäN\u001Eó,")), false);
			item.Sensitive = (accessor.BrainAccessorUserType == _x__xx_x_x_xx_x_x_x_x.Full && _xx__xx__x_x_xxx_xx_x_x_.___x_xx__x_x_x___x____xx) || accessorId == _brain.__x___xx_xx_xxxx_x__xxx_;
			item.Clicked += delegate
			{
				SetAccessType(accessorId, _xxx_x__xxxxx____x_x.Owner);
			};
			item.Checked = ((accessType == _xxx_x__xxxxx____x_x.Owner) ? true : false);
			menu.Items.Add(item);
			item = _xx_x____x_xxx_xxx_xx._x__xx__xxx___x_x_xxx_x(______x_x__xxxx_x_xx__.GetText(Unscramble("", "5\u008Bìú\u008F")), false);
			item.Sensitive = accessor.BrainAccessorUserType == _x__xx_x_x_xx_x_x_x_x.Full && _xx__xx__x_x_xxx_xx_x_x_.___x_xx__x_x_x___x____xx;
			item.Clicked += delegate
			{
				SetAccessType(accessorId, _xxx_x__xxxxx____x_x.Writer);
			};
			item.Checked = ((accessType == _xxx_x__xxxxx____x_x.Writer) ? true : false);
			menu.Items.Add(item);
			item = _xx_x____x_xxx_xxx_xx._x__xx__xxx___x_x_xxx_x(______x_x__xxxx_x_xx__.GetText(Unscramble("rT%'=>N\"\n\u001C\u0008ÁøðññçÎ×Þ±ºþ\u0085»\u0084\u0088\u0096\u0088", "¡\u0003¡ïNFàÜU\u0087\tL")), false);
			item.Sensitive = _xx__xx__x_x_xxx_xx_x_x_.___x_xx__x_x_x___x____xx || accessorId != _brain.__x___xx_xx_xxxx_x__xxx_;
			item.Clicked += delegate
			{
				SetAccessType(accessorId, _xxx_x__xxxxx____x_x.Reader);
			};
			item.Checked = ((accessType == _xxx_x__xxxxx____x_x.Reader) ? true : false);
			menu.Items.Add(item);
			menu.Items.Add(new SeparatorMenuItem());
			MenuItem menuItem = new MenuItem(______x_x__xxxx_x_xx__.GetText(Unscramble("ÑõÂÆÞß\u0091\u0083©½¯\u00A0\u009B\u0091\u009E\u0090Gnw~QZ\u001Ee[(#%?", "¦Ie@¡Üá\u0016\u0083áj")))
			{
				Sensitive = (_xx__xx__x_x_xxx_xx_x_x_.___x_xx__x_x_x___x____xx || accessorId != _brain.__x___xx_xx_xxxx_x__xxx_)
			};
			menuItem.Clicked += delegate
			{
				SetAccessType(accessorId, _xxx_x__xxxxx____x_x.None);
			};
			menu.Items.Add(menuItem);
			menu.Popup(this.Content);
		}

		private void SetAccessType(Guid accessorId, _xxx_x__xxxxx____x_x accessType)
		{
			_x___x__x___x__xx__x_x_x accessor = _accessors.Single((_x___x__x___x__xx__x_x_x entry) => entry.AccessorId == accessorId);
			accessor.AccessType = accessType;
			RefreshAccessorList();
		}

		private void InviteEmail(string emailAddress)
		{
			_x___x__x___x__xx__x_x_x existing = _accessors.SingleOrDefault((_x___x__x___x__xx__x_x_x accessor) => accessor.EmailAddress.ToLower() == emailAddress.ToLower());
			if (existing != null)
			{
				if (existing.AccessType != _xxx_x__xxxxx____x_x.None)
				{
					for (int row = 0; row < _accessorStore.RowCount; row++)
					{
						if (_accessorStore.GetValue(row, _accessorEmailField).ToLower() == emailAddress.ToLower())
						{
							_accessorList.SelectRow(row);
							return;
						}
					}
				}
				else
				{
					existing.AccessType = _xxx_x__xxxxx____x_x.Reader;
				}
			}
			else
			{
				_accessors.Add(_x___x__x___x__xx__x_x_x.__xx___xx____x_x__xxx_x(_brain.___x__x_xxx__xx_x__xxxx_, emailAddress));
			}
			RefreshAccessorList();
		}

		private void OnUserSelected(object sender, EventArgs e)
		{
			if (_userComboBox.SelectedIndex <= 0)
			{
				return;
			}
			Guid guid = _userStore.GetValue(_userComboBox.SelectedIndex, _userIdField);
			if (guid == Guid.Empty)
			{
				return;
			}
			_x__xx_x_x_xx_x_x_x_x userType = _userStore.GetValue(_userComboBox.SelectedIndex, _userTypeField);
			_userComboBox.SelectedIndex = 0;
			SetAccessType(guid, (userType == _x__xx_x_x_xx_x_x_x_x.Full) ? _xxx_x__xxxxx____x_x.Writer : _xxx_x__xxxxx____x_x.Reader);
		}

		private void OnGroupSelected(object sender, EventArgs e)
		{
			if (_groupComboBox.SelectedIndex <= 0)
			{
				return;
			}
			Guid guid = _groupStore.GetValue(_groupComboBox.SelectedIndex, _groupIdField);
			if (guid == Guid.Empty)
			{
				return;
			}
			_groupComboBox.SelectedIndex = 0;
			SetAccessType(guid, _xxx_x__xxxxx____x_x.Writer);
		}

		private async void OnSaveClicked()
		{
			if (_enterPressed || !_loaded)
			{
				_enterPressed = false;
			}
			else
			{
				if (_inviteEntry.Text.Length > 0)
				{
					if (_x_x_xx__xxxx___xx__xx__.______x__xxxxx__x___x_x(_inviteEntry.Text))
					{
						InviteEnteredEmail();
					}
					else if (_inviteEntry.Text.Trim().Length > 0)
					{
						_xx__xx__x_x_xxx_xx_x_x_._xx__x_x__x___x_xx__xx._x___xx_x__xxxx_xxxx____(______x_x__xxxx_x_xx__.GetText(Unscramble("*\u001C\u001Dïåö¶ÚÂÄÀù°¨¹¹\u009F\u0086\u008F\u0096\u0089q']rmVMT_\u0015!;:8", "\u008Bû6°\u0083à¢2òh|")), ______x_x__xxxx_x_xx__.GetText(Unscramble("ßËÈÜØÙë\u0089·³\u0095ª\u009D\u0097\u0094kMpyD[\\\u0018t*=35\t\u0003+\u0018\u001DêæÐüûÔÈÇÈ", "")), ______x_x__xxxx_x_xx__.GetText(Unscramble("HdlkIC\u001At\t", "G¾¼G=,â\u009EÏ²")));
						return;
					}
				}
				_x___x__x___x__xx__x_x_x currentUser = _accessors.SingleOrDefault((_x___x__x___x__xx__x_x_x accessor) => accessor.AccessorId == _brain.__x___xx_xx_xxxx_x__xxx_);
				if (currentUser == null || (currentUser.AccessType != _xxx_x__xxxxx____x_x.Owner && _isOwner))
				{
					_xxx__x___xxx____xxx__x_ dialog = new _xxx__x___xxx____xxx__x_();
					if (currentUser == null)
					{
						dialog.Title = ______x_x__xxxx_x_xx__.GetText(Unscramble("", "mÉ4\u0015\u001Aæ:"));
						dialog.Content = new __xx___xxx__x___x__xx__x(______x_x__xxxx_x_xx__.GetText(Unscramble("®\u0098\u0099lhi;YGCEzM'$:\u001A\u0001\n\u0015\u0004\r«ÛòèÏÁÁÑï¡¦½¯\u0089\u0089\u0089¬\u0093qySzCB]F", "\rYÕ®R³")));
					}
					else
					{
						dialog.Title = ______x_x__xxxx_x_xx__.GetText(Unscramble("¯\u009B\u0098mgh8X@BF{2&';\u001D\0\t\u0014\u000B\u000C¨ÀñèÑÈ×Òê¬¸¿¿", "täND]\u0014\u0013¸Ü\u000BË"));
						dialog.Content = new __xx___xxx__x___x__xx__x(______x_x__xxxx_x_xx__.GetText(Unscramble("", "[V\u0085^\u0087")));
					}
					string confirmButton = ______x_x__xxxx_x_xx__.GetText(Unscramble("^V^EWQh\u00141(", "ý¸Â¢\u009FÑ®"));
					string cancelButton = ______x_x__xxxx_x_xx__.GetText(Unscramble("3\r\u000BòâúµìÆ", "\u009B\u00A0òBq\u000Bv¦jfÈ×\u0016ûº\u0016"));
					dialog.____x_x_x__x_xx(confirmButton, cancelButton);
					if (dialog._x_____x___x_xx__x____x(this) == confirmButton)
					{
						await SaveChangesAsync();
					}
				}
				else
				{
					await SaveChangesAsync();
				}
			}
		}

		private bool HasChanges()
		{
			if (((_publicCheckBox.State == CheckBoxState.On) != _originalPublic) || ((_organizationCheckBox.State == CheckBoxState.On) != _originalOrganization))
			{
				return true;
			}
			foreach (_x___x__x___x__xx__x_x_x originalEntry in _originalAccessors)
			{
				if (_accessors.Single((_x___x__x___x__xx__x_x_x accessor) => accessor.AccessorId == originalEntry.AccessorId).AccessType != originalEntry.AccessType)
				{
					return true;
				}
			}
			return HasNewAccessors();
		}

		private bool HasNewAccessors()
		{
			foreach (_x___x__x___x__xx__x_x_x currentEntry in _accessors)
			{
				if (currentEntry.AccessType != _xxx_x__xxxxx____x_x.None && _originalAccessors.SingleOrDefault((_x___x__x___x__xx__x_x_x accessor) => accessor.AccessorId == currentEntry.AccessorId) == null)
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
				if (_accessors.Count((_x___x__x___x__xx__x_x_x accessor) => accessor.AccessType == _xxx_x__xxxxx____x_x.Owner) == 0)
				{
					_xx__xx__x_x_xxx_xx_x_x_._xx__x_x__x___x_xx__xx._x___xx_x__xxxx_xxxx____(______x_x__xxxx_x_xx__.GetText(Unscramble("µ\u0091akar2fNXL}4,=5#\n\u0013\u0012\rö¢ÞÿÒÛÎÑØ\u0090¢¦µ\u0085", "µÇ;9ØË1f\u009E\u0010¬")), ______x_x__xxxx_x_xx__.GetText(Unscramble("4\u001E\u001Féãô´äÌÆÂÿ¶ª»·¡\u0084\u008D\u0090\u008Fw%\\vaCC\\R0\u000F)1,\u0012", "i³®¤©\u0001´·®º")), ______x_x__xxxx_x_xx__.GetText(Unscramble("dX@O-'~\u0018\u0015", "")));
					return;
				}
				bool hasNewAccessors = HasNewAccessors();
				__x_xxx___x_x_xxxxx__xx<bool> result;
				if (hasNewAccessors)
				{
					_xxx__x___xxx____xxx__x_ dialog = new _xxx__x___xxx____xxx__x_();
					dialog.Title = ______x_x__xxxx_x_xx__.GetText(Unscramble("\\vGA[\\l\u000C4>*'\u001E\u0012\u0013ïÉìõø×Ø\u009Cú¯©¨¼®\u008E¹\u0099\u0099rn`rLQCGYK#", ""));
					dialog.Content = new __xx___xxx__x___x__xx__x(______x_x__xxxx_x_xx__.GetText(Unscramble("\u00160\u0001\u000B\u0001\u0012RÆîøìÝÔÌÝÕ\u0083ª³²\u00AD\u0096Â°\u0095loyesvDRH(&(\u0006/\r\u001D\u0013\rå", ""), 1, false));
					string confirmButton = ______x_x__xxxx_x_xx__.GetText(Unscramble("", "f\u0005+8+@nH\u0003c"));
					string cancelButton = ______x_x__xxxx_x_xx__.GetText(Unscramble("\\PXGU/f\u000C73\u0007\u000E\u001E", "äV\u0087[bÄO±"));
					dialog.____x_x_x__x_xx(confirmButton, cancelButton);
					if (dialog._x_____x___x_xx__x____x(this) == cancelButton)
					{
						return;
					}
				}
				ShowBusyOverlay();
				bool isPublic = _publicCheckBox.State == CheckBoxState.On;
				bool isOrganization = _organizationCheckBox.State == CheckBoxState.On;
				__xxxxxxxxx__xxx_xxxxxx visibility = (isOrganization ? __xxxxxxxxx__xxx_xxxxxx.Organization : (isPublic ? __xxxxxxxxx__xxx_xxxxxx.Public : __xxxxxxxxx__xxx_xxxxxx.Private));
				result = await _brain._xxxx_____x_xx___xx_xx__.__xx_xx_____xx_x_xxx_(_brain.___x__x_xxx__xx_x__xxxx_, visibility, _accessors);
				if (result.___xxx_xxxxx___x_xxx_xxx())
				{
					if (isPublic != _originalPublic || isOrganization != _originalOrganization)
					{
						_xx_x___xx_xx____xx_xxx_ settings = _xx__xx__x_x_xxx_xx_x_x_._____xx__xxxx___x___xx_.__x_x__x__x______xx_x_x<_xx_x___xx_xx____xx_xxx_>();
						settings.__x__xx_xx_x_x_x_xx_x_(_brain, null, false);
						settings._x___xx___x_x__x__xx(BrainSettingKey.BrainVisibility, visibility.ToString());
						settings._x_xxxxxxx_xx_x____xx___(false);
					}
					_confirmOnClose = false;
					if (hasNewAccessors)
					{
						_xx__xx__x_x_xxx_xx_x_x_._xx__x_x__x___x_xx__xx._x___xx_x__xxxx_xxxx____(______x_x__xxxx_x_xx__.GetText(Unscramble("\u0005!.:2\u0003E7\u001DéóÌçýÊÄðÛÜ£¾§õ¯\u008C\u0083\u0084\u009Fah@rVEU", "êï\u008FÖ\u0090ðXôø")), ______x_x__xxxx_x_xx__.GetText(Unscramble("", "")), ______x_x__xxxx_x_xx__.GetText(Unscramble("", "î\u009Fb¢G\u001C")));
					}
					Close();
				}
				else
				{
					HideBusyOverlay();
					_xxx__x___xxx____xxx__x_ errorDialog = new _xxx__x___xxx____xxx__x_();
					errorDialog.Title = ______x_x__xxxx_x_xx__.GetText(Unscramble("", ":\u009C×äo¯þT\""));
					errorDialog.Content = new __xx___xxx__x___x__xx__x(result.Errors.FirstOrDefault() ?? "");
					errorDialog.____x_x_x__x_xx(______x_x__xxxx_x_xx__.GetText(Unscramble("¸w}dxp\u000Bcx", "")));
					Application.Invoke(delegate
					{
						errorDialog._x_____x___x_xx__x____x(__xxxx_xxxx___x__xxx_xx_._xx_x_xx_xx_xxx_xxxx___);
					}, true);
				}
			}
			else
			{
				_confirmOnClose = false;
				Close();
			}
		}

		protected override bool OnCloseRequested()
		{
			if (_confirmOnClose && _loaded)
			{
				if (HasChanges())
				{
					_xxx__x___xxx____xxx__x_ dialog = new _xxx__x___xxx____xxx__x_();
					dialog.Title = ______x_x__xxxx_x_xx__.GetText(Unscramble("\u000B?<\u0008\u0004\u0015WÅãçáÞÑËØÖþ¥®±¨\u0091Ç½\u0092\u008Duls~v@D[[", "0,u}9=\u001EJ"));
					dialog.Content = new __xx___xxx__x___x__xx__x(______x_x__xxxx_x_xx__.GetText(Unscramble("¶\u0090`d`q3aO[M\u00025/<2\"\t\u0012\u001D\u000Cõ£ÁõÑÈÆÒÚ\u0086¤²´\u0086\u008D\u009C", "\u0093*YÛ]_gÜ")));
					string discardButton = ______x_x__xxxx_x_xx__.GetText(Unscramble("L`hWE_\u0016f#>", "S\u008C{²Y\nþø÷\u009Dó"));
					string cancelButton = ______x_x__xxxx_x_xx__.GetText(Unscramble("öÎ¶½¿¹ð«\u0083", "ù·Y©X'ðò"));
					dialog.____x_x_x__x_xx(discardButton, cancelButton);
					if (dialog._x_____x___x_xx__x____x(this) == discardButton)
					{
						return true;
					}
					return false;
				}
				return true;
			}
			return true;
		}

		private void ShowBusyOverlay()
		{
			__xx____x___xxx____x_xx.__x_xxxx__xx__x_x_xx_xxx(_canvas, _busyOverlay);
			__xx____x___xxx____x_xx._xx_xx___xxxxx_xx_x____(_canvas, _busyOverlay, _canvas.Bounds);
		}

		private void HideBusyOverlay()
		{
			if (!_closed && _canvas.Children.Contains(_busyOverlay))
			{
				_canvas.RemoveChild(_busyOverlay);
			}
		}

		public ShareBrainWindow(_xx__xxx__xx_____xxxxx brain)
		{
			_brain = brain;
			_accessorStore = new ListStore(_accessorIdField, _accessorNameField, _accessorEmailField, _accessTypeField, _accessTypeTextField);
			_userStore = new ListStore(_userNameField, _userIdField, _userTypeField);
			_groupStore = new ListStore(_groupIdField, _groupNameField);
			__xxx__xxx__xxxxx_xx_x_(______x_x__xxxx_x_xx__.GetText(UnscrambleText("", "â-æ*\u009CäuÝü")), OnSaveClicked);
			_xx____xx__xx___x_x___();
			_mainBox = new VBox();
			_linkRow = new HBox();
			_linkRow.PackStart(new __xx___xxx__x___x__xx__x(______x_x__xxxx_x_xx__.GetText(UnscrambleText("û¯¬¸´\u0085Çµ\u0093\u0097rOfzKGqT] ? t6\r\r:\u0014êà", ""))));
			_copyLinkButton = new __x__x__x___x______xxxx_(______x_x__xxxx_x_xx__.GetText(UnscrambleText("ÍùöòÊË\u009Dÿ¥¡»\u0094¯\u0085\u0082\u009C¸bkjen\nh]I9", "ó'c\u000Bh&<¿Ð\u0091\u009A")))
			{
				VerticalPlacement = WidgetPlacement.Center
			};
			_linkEntry = new __x__x_x___x_xx_xxxx___x
			{
				ReadOnly = true,
				VerticalPlacement = WidgetPlacement.Center
			};
			_linkEntry.MarginLeft = (__xxxxxxx_x__xx____xx_x_._xx___x_x_xx__xxx_xx___ ? 16 : 14);
			_linkRow.PackStart(_linkEntry, expand: true);
			_linkRow.PackStart(_copyLinkButton);
			_mainBox.PackStart(_linkRow);
			_visibilityRow = new HBox();
			_publicCheckBox = new ______xx___x__x_x__x_xxx(______x_x__xxxx_x_xx__.GetText(UnscrambleText("sW$ <=O-\u000B\u001F\tÆùóðÎæÍÖÙ°¹ÿ\u0099³\u008A\u0082\u0083®mfxkkCIuX!,#$", "")))
			{
				Sensitive = false
			};
			_publicCheckBox.MarginLeft = (__xxxxxxx_x__xx____xx_x_._xx___x_x_xx__xxx_xx___ ? 80 : 70);
			_visibilityRow.PackStart(_publicCheckBox);
			_organizationCheckBox = new ______xx___x__x_x__x_xxx(______x_x__xxxx_x_xx__.GetText(UnscrambleText("", "")))
			{
				Sensitive = false
			};
			_organizationCheckBox.MarginLeft = (__xxxxxxx_x__xx____xx_x_._xx___x_x_xx__xxx_xx___ ? 80 : 70);
			_visibilityRow.PackStart(_organizationCheckBox);
			_mainBox.PackStart(_visibilityRow);
			_descriptionRow = new HBox();
			_visibilityDescription = new __xx___xxx__x___x__xx__x
			{
				Wrap = WrapMode.Word,
				MarginLeft = 18.0,
				MarginBottom = 20.0
			};
			_visibilityDescription.MarginLeft = 90.0;
			_visibilityDescription.WidthRequest = 345.0;
			_descriptionRow.PackStart(_visibilityDescription);
			_mainBox.PackStart(_descriptionRow);
			_accessRow = new HBox();
			_accessLabelBox = new VBox();
			_accessLabelBox.WidthRequest = (__xxxxxxx_x__xx____xx_x_._xx___x_x_xx__xxx_xx___ ? 64 : 44);
			_accessLabelBox.PackStart(new __xx___xxx__x___x__xx__x(______x_x__xxxx_x_xx__.GetText(UnscrambleText("\u008F»¸\u008C\u0088\u0089Û¹`bf[RFG[} )4+,H8\u0007\u001EðÈóôûÖß", "\u008BÔ\u0087ãÃñ"))));
			_accessRow.PackStart(_accessLabelBox, expand: true);
			_accessBox = new VBox();
			_accessorList = new ListView();
			_accessorList.DataSource = _accessorStore;
			_accessorList.Columns.Add(new ListViewColumn(______x_x__xxxx_x_xx__.GetText(UnscrambleText("ÝÉÆÂÚÛí\u008Fµ±«¤\u009F\u0095\u0092mKr{zU^\u001Ax-%%:0$\u000F\u0010\u001FòûÃóëÁÇ", "")), new TextCellView(_accessTypeTextField)));
			_accessorList.Columns.Add(new ListViewColumn(______x_x__xxxx_x_xx__.GetText(UnscrambleText("", "ÁV{Úv")), new TextCellView(_accessorNameField)));
			_accessorList.ButtonPressed += OnAccessorListButton;
			_accessorList.ButtonReleased += OnAccessorListButton;
			_accessBox.PackStart(_accessorList, expand: true);
			Label label = new __xx___xxx__x___x__xx__x(______x_x__xxxx_x_xx__.GetText(UnscrambleText("«\u009F\u009Cict4dLFB\u007F6*;7!\u0004\r\u0010\u000Fð¤ÄëúÔäÚÝ\u00AD", "")))
			{
				Wrap = WrapMode.Word,
				MarginBottom = 5.0
			};
			label.WidthRequest = 345.0;
			_accessBox.PackStart(label);
			_userComboRow = new HBox();
			_userComboBox = new _x____xxx_x_xx_xxxx__x
			{
				Visible = false,
				ItemsSource = _userStore
			};
			_userComboBox.Views.Add(new TextCellView(_userNameField));
			_userComboBox.SelectionChanged += OnUserSelected;
			_userComboBox.WidthRequest = 230.0;
			_userComboRow.PackStart(_userComboBox);
			_accessBox.PackStart(_userComboRow);
			_groupComboBox = new _x____xxx_x_xx_xxxx__x
			{
				Visible = false,
				ItemsSource = _groupStore
			};
			_groupComboBox.Views.Add(new TextCellView(_groupNameField));
			_groupComboBox.SelectionChanged += OnGroupSelected;
			_accessBox.PackStart(_groupComboBox);
			_inviteRow = new HBox();
			_inviteButton = new __x__x__x___x______xxxx_(______x_x__xxxx_x_xx__.GetText(UnscrambleText("^HICYZj\u000E60\u0014%\u001C\u0014\u0015íËòûúÕÞ\u009Aò¬¿¹£»", "")))
			{
				VerticalPlacement = WidgetPlacement.Center,
				Sensitive = false
			};
			_inviteEntry = new __x__x_x___x_xx_xxxx___x
			{
				VerticalPlacement = WidgetPlacement.Center,
				PlaceholderText = ______x_x__xxxx_x_xx__.GetText(UnscrambleText("", ""))
			};
			_inviteEntry.Changed += delegate(object sender, EventArgs e)
			{
				_inviteButton.Sensitive = _x_x_xx__xxxx___xx__xx__.______x__xxxxx__x___x_x(_inviteEntry.Text);
			};
			_inviteEntry.MarginLeft = (__xxxxxxx_x__xx____xx_x_._xx___x_x_xx__xxx_xx___ ? 2 : 0);
			_inviteRow.PackStart(_inviteEntry, expand: true);
			_inviteRow.PackStart(_inviteButton);
			_accessBox.PackStart(_inviteRow);
			_accessRow.PackStart(_accessBox, expand: true);
			_mainBox.PackStart(_accessRow, expand: true);
			_xxxx__xx_x___x_x_x_x_xx spinner = new _xxxx__xx_x___x_x_x_x_xx();
			spinner.HorizontalPlacement = WidgetPlacement.Center;
			spinner.VerticalPlacement = WidgetPlacement.Center;
			_busyOverlay = new VBox();
			_busyOverlay.BackgroundColor = __xx___xx__xx_xxxxx_x_.____x___x_xx_____x_x_x_x.WithAlpha(0.5);
			_busyOverlay.PackStart(spinner, expand: true);
			_canvas = new Canvas();
			_canvas.AddChild(_mainBox);
			_canvas.BoundsChanged += OnCanvasBoundsChanged;
			base.Height = 460.0;
			base.Width = 460.0;
			Content = _canvas;
			base.Title = ______x_x__xxxx_x_xx__.GetText(UnscrambleText("", ""), brain.__x_xxxxxx_x__xx_x_xxxxx);
			base.Shown += OnShown;
			base.Closed += delegate
			{
				_closed = true;
			};
			InitializeControls();
		}

		private static string UnscrambleText(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
			}
			return new string(chars);
		}

		private void OnCanvasBoundsChanged(object sender, EventArgs e)
		{
			__xx____x___xxx____x_xx._xx_xx___xxxxx_xx_x____(_canvas, _mainBox, _canvas.Bounds);
		}

		private static readonly __xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x.ILogger _logger = __xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._x_x_xxxx_x__xxxxx____x_.GetLogger(Unscramble("#\u0016àÎáûÈÆ\u0081òØ·\u00A0¦¶\u0090É«\u0091\u0095pI`xIIoV_&9\"\u001C6\u0007\u0001\u001B\u001C", ""));
	}
}
