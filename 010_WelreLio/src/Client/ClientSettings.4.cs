using System;
using Ixlerio;
using WelreLio.Core;
using WelreLio.Core.Options;
using WelreLio.Client.Data;

namespace WelreLio.Client;

public class ClientSettings : SettingsBase
{
	private DateTime? _activeSince;

	private bool _option69;

	private DisplayMode _viewSetting;

	private DisplaySize _primarySizeSetting;

	private DisplayOrder _orderSetting;

	private global::Ixlerio.RenderMode _renderSetting;

	private DisplaySize _secondarySizeSetting;

	private bool _option73;

	public bool IsActive
	{
		get
		{
			return GetValue<bool>(IsActiveKey);
		}
		set
		{
			if (value)
			{
				_activeSince = DateTime.UtcNow;
			}
			else if (_activeSince.HasValue)
			{
				TimeSpan timeSpan = DateTime.UtcNow - _activeSince.Value;
				SetValue(LastActiveSecondsKey, (int)timeSpan.TotalSeconds);
				_activeSince = null;
			}
			else
			{
				SetValue(LastActiveSecondsKey, 0);
			}
			SetValue(IsActiveKey, value);
		}
	}

	public bool Option01
	{
		get
		{
			return GetValue<bool>(Option01Key);
		}
		set
		{
			SetValue(Option01Key, value);
		}
	}

	public bool Option02
	{
		get
		{
			return GetValue<bool>(Option02Key);
		}
		set
		{
			SetValue(Option02Key, value);
		}
	}

	public bool Option03
	{
		get
		{
			return GetValue<bool>(Option03Key);
		}
		set
		{
			SetValue(Option03Key, value);
		}
	}

	public bool Option04
	{
		get
		{
			return GetValue<bool>(Option04Key);
		}
		set
		{
			SetValue(Option04Key, value);
		}
	}

	private static string Decode(string text, string key)
	{
		if (key.Length < 4) return text;
		char c = (char)(key[0] + key[1] + key[2] + key[3]);
		char[] array = text.ToCharArray();
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = (char)(array[i] ^ ((c + i * 7) % 255));
		}
		return new string(array);
	}

	public bool Option05
	{
		get
		{
			return GetValue<bool>(Option05Key);
		}
		set
		{
			SetValue(Option05Key, value);
		}
	}

	public bool Option06
	{
		get
		{
			return GetValue<bool>(Option06Key);
		}
		set
		{
			SetValue(Option06Key, value);
		}
	}

	public int LastActiveSeconds
	{
		get
		{
			return GetValue<int>(LastActiveSecondsKey);
		}
	}

	public string Text01
	{
		get
		{
			return GetValue<string>(Text01Key);
		}
		set
		{
			SetValue(Text01Key, value);
		}
	}

	public string Text02
	{
		get
		{
			return GetValue<string>(Text02Key);
		}
		set
		{
			SetValue(Text02Key, value);
		}
	}

	public bool Option07
	{
		get
		{
			return GetValue<bool>(Option07Key);
		}
		set
		{
			SetValue(Option07Key, value);
		}
	}

	public bool Option08
	{
		get
		{
			return GetValue<bool>(Option08Key);
		}
		set
		{
			SetValue(Option08Key, value);
		}
	}

	public bool Option09
	{
		get
		{
			return GetValue<bool>(Option09Key);
		}
		set
		{
			SetValue(Option09Key, value);
		}
	}

	public float Factor01
	{
		get
		{
			return GetValue<float>(Factor01Key);
		}
		set
		{
			SetValue(Factor01Key, value);
		}
	}

	public global::Ixlerio.FilterMode FilterSetting
	{
		get
		{
			return GetValue<global::Ixlerio.FilterMode>(FilterSettingKey);
		}
		set
		{
			SetValue(FilterSettingKey, value);
		}
	}

	public bool Option10
	{
		get
		{
			return GetValue<bool>(Option10Key);
		}
		set
		{
			SetValue(Option10Key, value);
			global::Ixlerio.GlobalOptions.Option10 = value;
		}
	}

	public bool Option11
	{
		get
		{
			return GetValue<bool>(Option11Key);
		}
		set
		{
			SetValue(Option11Key, value);
			global::Ixlerio.GlobalOptions.Option11 = value;
		}
	}

	public bool Option12
	{
		get
		{
			return GetValue<bool>(Option12Key);
		}
		set
		{
			SetValue(Option12Key, value);
		}
	}

	public bool Option13
	{
		get
		{
			return GetValue<bool>(Option13Key);
		}
		set
		{
			SetValue(Option13Key, value);
			global::Ixlerio.GlobalOptions.Option13 = value;
		}
	}

	public bool Option14
	{
		get
		{
			return GetValue<bool>(Option14Key);
		}
		set
		{
			SetValue(Option14Key, value);
			global::Ixlerio.GlobalOptions.Option14 = value;
		}
	}

	public bool Option15
	{
		get
		{
			return GetValue<bool>(Option15Key);
		}
		set
		{
			SetValue(Option15Key, value);
			global::Ixlerio.GlobalOptions.Option15 = value;
		}
	}

	public bool Option16
	{
		get
		{
			return GetValue<bool>(Option16Key);
		}
		set
		{
			SetValue(Option16Key, value);
		}
	}

	public bool Option17
	{
		get
		{
			return GetValue<bool>(Option17Key);
		}
		set
		{
			SetValue(Option17Key, value);
		}
	}

	public string Text03
	{
		get
		{
			return GetValue<string>(Text03Key);
		}
		set
		{
			SetValue(Text03Key, value);
		}
	}

	public WelreLio.Core.Enums.Priority PrioritySetting
	{
		get
		{
			return GetValue<WelreLio.Core.Enums.Priority>(PrioritySettingKey);
		}
		set
		{
			SetValue(PrioritySettingKey, value);
		}
	}

	public bool Option18
	{
		get
		{
			return GetValue<bool>(Option18Key);
		}
		set
		{
			SetValue(Option18Key, value);
		}
	}

	public LinkMode LinkSetting
	{
		get
		{
			return GetValue<LinkMode>(LinkSettingKey);
		}
		set
		{
			SetValue(LinkSettingKey, value);
		}
	}

	public bool Option19
	{
		get
		{
			return GetValue<bool>(Option19Key);
		}
		set
		{
			SetValue(Option19Key, value);
		}
	}

	public bool Option20
	{
		get
		{
			return GetValue<bool>(Option20Key);
		}
		set
		{
			SetValue(Option20Key, value);
		}
	}

	public bool Option21
	{
		get
		{
			return GetValue<bool>(Option21Key);
		}
		set
		{
			SetValue(Option21Key, value);
		}
	}

	public bool Option22
	{
		get
		{
			return GetValue<bool>(Option22Key);
		}
		set
		{
			SetValue(Option22Key, value);
		}
	}

	public bool Option23
	{
		get
		{
			return GetValue<bool>(Option23Key);
		}
		set
		{
			SetValue(Option23Key, value);
		}
	}

	public bool Option24
	{
		get
		{
			return GetValue<bool>(Option24Key);
		}
		set
		{
			SetValue(Option24Key, value);
		}
	}

	public bool Option25
	{
		get
		{
			return GetValue<bool>(Option25Key);
		}
		set
		{
			SetValue(Option25Key, value);
		}
	}

	public bool Option26
	{
		get
		{
			return GetValue<bool>(Option26Key);
		}
		set
		{
			SetValue(Option26Key, value);
		}
	}

	public bool Option27
	{
		get
		{
			return GetValue<bool>(Option27Key);
		}
		set
		{
			SetValue(Option27Key, value);
		}
	}

	public bool Option28
	{
		get
		{
			return GetValue<bool>(Option28Key);
		}
		set
		{
			SetValue(Option28Key, value);
		}
	}

	public bool Option29
	{
		get
		{
			return GetValue<bool>(Option29Key);
		}
		set
		{
			SetValue(Option29Key, value);
			global::Ixlerio.GlobalOptions.Option29 = value;
		}
	}

	public bool Option30
	{
		get
		{
			return GetValue<bool>(Option30Key);
		}
		set
		{
			SetValue(Option30Key, value);
			global::Ixlerio.GlobalOptions.Option30 = value;
		}
	}

	public bool Option31
	{
		get
		{
			return GetValue<bool>(Option31Key);
		}
		set
		{
			SetValue(Option31Key, value);
		}
	}

	public bool Option32
	{
		get
		{
			return GetValue<bool>(Option32Key);
		}
		set
		{
			SetValue(Option32Key, value);
		}
	}

	public bool Option33
	{
		get
		{
			return GetValue<bool>(Option33Key);
		}
		set
		{
			SetValue(Option33Key, value);
		}
	}

	public bool Option34
	{
		get
		{
			return GetValue<bool>(Option34Key);
		}
		set
		{
			SetValue(Option34Key, value);
		}
	}

	public bool Option35
	{
		get
		{
			return GetValue<bool>(Option35Key);
		}
		set
		{
			SetValue(Option35Key, value);
			global::Ixlerio.GlobalOptions.Option35 = value;
		}
	}

	public bool Option36
	{
		get
		{
			return GetValue<bool>(Option36Key);
		}
		set
		{
			SetValue(Option36Key, value);
			global::Ixlerio.GlobalOptions.Option36 = value;
		}
	}

	public float Factor02
	{
		get
		{
			return GetValue<float>(Factor02Key);
		}
		set
		{
			SetValue(Factor02Key, value);
			global::Ixlerio.GlobalOptions.Factor02 = value;
		}
	}

	public int Number01
	{
		get
		{
			return GetValue<int>(Number01Key);
		}
		set
		{
			SetValue(Number01Key, value);
		}
	}

	public double Value01
	{
		get
		{
			return GetValue<double>(Value01Key);
		}
		set
		{
			SetValue(Value01Key, value);
		}
	}

	public bool Option37
	{
		get
		{
			return GetValue<bool>(Option37Key);
		}
		set
		{
			SetValue(Option37Key, value);
		}
	}

	public bool Option38
	{
		get
		{
			return GetValue<bool>(Option38Key);
		}
		set
		{
			SetValue(Option38Key, value);
		}
	}

	public bool Option39
	{
		get
		{
			return GetValue<bool>(Option39Key);
		}
		set
		{
			SetValue(Option39Key, value);
		}
	}

	public bool Option40
	{
		get
		{
			return GetValue<bool>(Option40Key);
		}
		set
		{
			SetValue(Option40Key, value);
		}
	}

	public bool Option41
	{
		get
		{
			return GetValue<bool>(Option41Key);
		}
		set
		{
			SetValue(Option41Key, value);
		}
	}

	public global::Ixlerio.SortMode SortSetting
	{
		get
		{
			return (global::Ixlerio.SortMode)GetValue<int>(SortSettingKey);
		}
		set
		{
			SetValue(SortSettingKey, value);
		}
	}

	public int Number02
	{
		get
		{
			return GetValue<int>(Number02Key);
		}
		set
		{
			SetValue(Number02Key, value);
		}
	}

	public bool Option42
	{
		get
		{
			return GetValue<bool>(Option42Key);
		}
		set
		{
			SetValue(Option42Key, value);
		}
	}

	public bool Option43
	{
		get
		{
			return GetValue<bool>(Option43Key);
		}
		set
		{
			SetValue(Option43Key, value);
		}
	}

	public bool Option44
	{
		get
		{
			return GetValue<bool>(Option44Key);
		}
		set
		{
			SetValue(Option44Key, value);
		}
	}

	public bool Option45
	{
		get
		{
			return GetValue<bool>(Option45Key);
		}
		set
		{
			SetValue(Option45Key, value);
		}
	}

	public bool Option46
	{
		get
		{
			return GetValue<bool>(Option46Key);
		}
		set
		{
			SetValue(Option46Key, value);
		}
	}

	public string Text04
	{
		get
		{
			return GetValue<string>(Text04Key);
		}
		set
		{
			SetValue(Text04Key, value);
		}
	}

	public bool Option47
	{
		get
		{
			return GetValue<bool>(Option47Key);
		}
		set
		{
			SetValue(Option47Key, value);
		}
	}

	public bool Option48
	{
		get
		{
			return GetValue<bool>(Option48Key);
		}
		set
		{
			SetValue(Option48Key, value);
			global::Ixlerio.GlobalOptions.Option48A = value;
			global::Ixlerio.GlobalOptions.Option48B = value;
		}
	}

	public bool Option49
	{
		get
		{
			return GetValue<bool>(Option49Key);
		}
		set
		{
			SetValue(Option49Key, value);
			global::Ixlerio.GlobalOptions.Option49 = value;
		}
	}

	public bool Option50
	{
		get
		{
			return GetValue<bool>(Option50Key);
		}
		set
		{
			SetValue(Option50Key, value);
		}
	}

	public string Text05
	{
		get
		{
			return GetValue<string>(Text05Key);
		}
		set
		{
			SetValue(Text05Key, value);
		}
	}

	public bool Option51
	{
		get
		{
			return GetValue<bool>(Option51Key);
		}
		set
		{
			SetValue(Option51Key, value);
		}
	}

	public ListMode ListSetting
	{
		get
		{
			return (ListMode)GetValue<int>(ListSettingKey);
		}
		set
		{
			SetValue(ListSettingKey, value);
		}
	}

	public bool Option52
	{
		get
		{
			return GetValue<bool>(Option52Key);
		}
		set
		{
			SetValue(Option52Key, value);
		}
	}

	public bool Option53
	{
		get
		{
			return GetValue<bool>(Option53Key);
		}
		set
		{
			SetValue(Option53Key, value);
		}
	}

	public bool Option54
	{
		get
		{
			return GetValue<bool>(Option54Key);
		}
		set
		{
			SetValue(Option54Key, value);
		}
	}

	public string Text06
	{
		get
		{
			return GetValue<string>(Text06Key);
		}
		set
		{
			SetValue(Text06Key, value);
		}
	}

	public bool Option55
	{
		get
		{
			return GetValue<bool>(Option55Key);
		}
		set
		{
			SetValue(Option55Key, value);
			global::Ixlerio.GlobalOptions.Option55 = value;
		}
	}

	public bool Option56
	{
		get
		{
			return GetValue<bool>(Option56Key);
		}
		set
		{
			SetValue(Option56Key, value);
		}
	}

	public bool Option57
	{
		get
		{
			return GetValue<bool>(Option57Key);
		}
		set
		{
			SetValue(Option57Key, value);
		}
	}

	public bool Option58
	{
		get
		{
			return GetValue<bool>(Option58Key);
		}
		set
		{
			SetValue(Option58Key, value);
		}
	}

	public bool Option59
	{
		get
		{
			return GetValue<bool>(Option59Key);
		}
		set
		{
			SetValue(Option59Key, value);
		}
	}

	public bool Option60
	{
		get
		{
			return GetValue<bool>(Option60Key);
		}
		set
		{
			SetValue(Option60Key, value);
		}
	}

	public bool Option61
	{
		get
		{
			return GetValue<bool>(Option61Key);
		}
		set
		{
			SetValue(Option61Key, value);
		}
	}

	public float Factor03
	{
		get
		{
			return GetValue<float>(Factor03Key);
		}
		set
		{
			SetValue(Factor03Key, value);
		}
	}

	public float Factor04
	{
		get
		{
			return GetValue<float>(Factor04Key);
		}
		set
		{
			SetValue(Factor04Key, value);
		}
	}

	public float Factor05
	{
		get
		{
			return GetValue<float>(Factor05Key);
		}
		set
		{
			SetValue(Factor05Key, value);
		}
	}

	public double Value02
	{
		get
		{
			return GetValue<double>(Value02Key);
		}
		set
		{
			SetValue(Value02Key, value);
		}
	}

	public int Number03
	{
		get
		{
			return GetValue<int>(Number03Key);
		}
		set
		{
			SetValue(Number03Key, value);
		}
	}

	public bool Option62
	{
		get
		{
			return GetValue<bool>(Option62Key);
		}
		set
		{
			SetValue(Option62Key, value);
		}
	}

	public bool Option63
	{
		get
		{
			return GetValue<bool>(Option63Key);
		}
		set
		{
			SetValue(Option63Key, value);
		}
	}

	public bool Option64
	{
		get
		{
			return GetValue<bool>(Option64Key);
		}
		set
		{
			SetValue(Option64Key, value);
		}
	}

	public bool Option65
	{
		get
		{
			return GetValue<bool>(Option65Key);
		}
		set
		{
			SetValue(Option65Key, value);
		}
	}

	public bool Option66
	{
		get
		{
			return GetValue<bool>(Option66Key);
		}
		set
		{
			SetValue(Option66Key, value);
		}
	}

	public bool Option67
	{
		get
		{
			return GetValue<bool>(Option67Key);
		}
		set
		{
			SetValue(Option67Key, value);
		}
	}

	public bool Option68
	{
		get
		{
			return GetValue<bool>(Option68Key);
		}
		set
		{
			SetValue(Option68Key, value);
		}
	}

	public bool Option69
	{
		get
		{
			return _option69;
		}
		set
		{
			_option69 = value;
			SetValue(Option69Key, value);
		}
	}

	public bool Option70
	{
		get
		{
			return GetValue<bool>(Option70Key);
		}
		set
		{
			SetValue(Option70Key, value);
		}
	}

	public DisplayMode ViewSetting
	{
		get
		{
			return _viewSetting;
		}
		set
		{
			_viewSetting = value;
			SetValue(ViewSettingKey, value);
		}
	}

	public DisplaySize PrimarySizeSetting
	{
		get
		{
			return _primarySizeSetting;
		}
		set
		{
			_primarySizeSetting = value;
			SetValue(PrimarySizeSettingKey, value);
		}
	}

	public DisplayOrder OrderSetting
	{
		get
		{
			return _orderSetting;
		}
		set
		{
			_orderSetting = value;
			SetValue(OrderSettingKey, value);
		}
	}

	public global::Ixlerio.RenderMode RenderSetting
	{
		get
		{
			return _renderSetting;
		}
		set
		{
			_renderSetting = value;
			SetValue(RenderSettingKey, value);
			global::Ixlerio.GlobalOptions.RenderSetting = value;
		}
	}

	public DisplaySize SecondarySizeSetting
	{
		get
		{
			return _secondarySizeSetting;
		}
		set
		{
			_secondarySizeSetting = value;
			SetValue(SecondarySizeSettingKey, value);
		}
	}

	public bool Option71
	{
		get
		{
			return GetValue<bool>(Option71Key);
		}
		set
		{
			SetValue(Option71Key, value);
		}
	}

	public int Number04
	{
		get
		{
			return GetValue<int>(Number04Key);
		}
		set
		{
			SetValue(Number04Key, value);
		}
	}

	public bool Option72
	{
		get
		{
			return GetValue<bool>(Option72Key);
		}
		set
		{
			SetValue(Option72Key, value);
		}
	}

	public bool Option73
	{
		get
		{
			return _option73;
		}
		set
		{
			_option73 = value;
			SetValue(Option73Key, value);
		}
	}

	public string Text07
	{
		get
		{
			return GetValue<string>(Text07Key);
		}
		set
		{
			SetValue(Text07Key, value);
			global::Ixlerio.GlobalOptions.Text07 = value;
		}
	}

	public string Text08
	{
		get
		{
			return GetValue<string>(Text08Key);
		}
		set
		{
			SetValue(Text08Key, value);
		}
	}

	public WelreLio.Core.Options.ThemeKind ThemeSetting
	{
		get
		{
			return GetValue<WelreLio.Core.Options.ThemeKind>(ThemeSettingKey);
		}
		set
		{
			SetValue(ThemeSettingKey, value);
		}
	}

	public string Text09
	{
		get
		{
			return GetValue<string>(Text09Key);
		}
		set
		{
			SetValue(Text09Key, value);
		}
	}

	public string Text10
	{
		get
		{
			return GetValue<string>(Text10Key);
		}
		set
		{
			SetValue(Text10Key, value);
		}
	}

	public bool Option74
	{
		get
		{
			return GetValue<bool>(Option74Key);
		}
		set
		{
			SetValue(Option74Key, value);
		}
	}

	public string Text11
	{
		get
		{
			return GetValue<string>(Text11Key);
		}
		set
		{
			SetValue(Text11Key, value);
		}
	}

	public string Text12
	{
		get
		{
			return GetValue<string>(Text12Key);
		}
		set
		{
			SetValue(Text12Key, value);
		}
	}

	public bool Option75
	{
		get
		{
			return GetValue<bool>(Option75Key);
		}
		set
		{
			SetValue(Option75Key, value);
		}
	}

	public string Text13
	{
		get
		{
			return GetValue<string>(Text13Key);
		}
		set
		{
			SetValue(Text13Key, value);
		}
	}

	public string Text14
	{
		get
		{
			return GetValue<string>(Text14Key);
		}
		set
		{
			SetValue(Text14Key, value);
		}
	}

	public bool Option76
	{
		get
		{
			return GetValue<bool>(Option76Key);
		}
		set
		{
			SetValue(Option76Key, value);
		}
	}

	public string Text15
	{
		get
		{
			return GetValue<string>(Text15Key);
		}
		set
		{
			SetValue(Text15Key, value);
		}
	}

	/// <summary>
	/// Address of the update feed that ClientStartup checks in standalone mode; unset, no check is made.
	/// </summary>
	public string UpdateFeedUrl
	{
		get
		{
			return GetValue<string>(UpdateFeedUrlKey);
		}
		set
		{
			SetValue(UpdateFeedUrlKey, value);
		}
	}

	/// <summary>
	/// Address of the remote access server that ClientStartup connects to.
	/// </summary>
	public string ServerAddress
	{
		get
		{
			return GetValue<string>(ServerAddressKey);
		}
		set
		{
			SetValue(ServerAddressKey, value);
		}
	}

	private static readonly string UpdateFeedUrlKey = "UpdateFeedUrl";

	private static readonly string ServerAddressKey = "ServerAddress";

	public ClientSettings(WelreLio.Client.Data.IClientDataConnectionManager connectionManager)
		: base(connectionManager)
	{
	}

	protected override void InitializeDefaults()
	{
		SetDefaultObject<string>(UpdateFeedUrlKey, null);
		SetDefaultObject<string>(ServerAddressKey, null);
		SetDefault(Option59Key, true);
		SetDefault(Option60Key, false);
		SetDefault(Number04Key, 0);
		SetDefault(Factor03Key, 0.5f);
		SetDefault(Factor05Key, 16f);
		SetDefault(Value02Key, 0.78);
		SetDefault(Option56Key, false);
		SetDefault(Option57Key, true);
		SetDefault(Option58Key, true);
		SetDefault(Option61Key, true);
		SetDefault(Option03Key, true);
		SetDefault(Option04Key, DefaultOption04);
		SetDefault(Option05Key, true);
		SetDefault(Option06Key, true);
		SetDefault(Option62Key, true);
		SetDefault(Option63Key, true);
		SetDefault(Factor04Key, 0f);
		SetDefault(Option64Key, false);
		SetDefault(Option65Key, true);
		SetDefault(Option66Key, false);
		SetDefault(Option67Key, true);
		SetDefault(ExtraOptionKey, true);
		SetDefault(Option68Key, true);
		SetDefault(Option69Key, true);
		SetDefault(Option70Key, false);
		SetDefault(OrderSettingKey, DisplayOrder.Default);
		SetDefault(RenderSettingKey, default(global::Ixlerio.RenderMode));
		SetDefault(ViewSettingKey, DisplayMode.Default);
		SetDefault(PrimarySizeSettingKey, DisplaySize.Normal);
		SetDefault(SecondarySizeSettingKey, DisplaySize.Compact);
		SetDefault(Option71Key, true);
		SetDefault(Option72Key, true);
		SetDefault(Option73Key, false);
		SetDefaultObject(Text07Key, CoreDefaults.DefaultText);
		SetDefaultObject(Text08Key, global::Ixlerio.TextOptions.Values[0]);
		SetDefault(ThemeSettingKey, WelreLio.Core.Options.ThemeKind.Dark);
		SetDefault(Option55Key, true);
		SetDefault(Option52Key, false);
		SetDefault(Option53Key, true);
		SetDefault(ListSettingKey, 2);
		SetDefault(Option54Key, false);
		SetDefaultObject(Text06Key, Decode("7,%\u001AE<5Pâé´Óê\u0093ÝÚ", "fÙ-àÖö\u0002©\u0014"));
		SetDefault(Option51Key, true);
		SetDefaultObject<string>(Text05Key, null);
		SetDefault(Option50Key, true);
		SetDefault(LinkSettingKey, LinkMode.Default);
		SetDefault(Factor01Key, 1.2f);
		SetDefault(Factor02Key, 1.6f);
		SetDefault(Number01Key, 80);
		SetDefault(Value01Key, 5d);
		SetDefault(Option37Key, true);
		SetDefault(Option38Key, true);
		SetDefault(Option39Key, false);
		SetDefault(Option40Key, false);
		SetDefault(Option41Key, false);
		SetDefault(SortSettingKey, global::Ixlerio.SortMode.Standard);
		SetDefault(Number02Key, 75);
		SetDefault(Option42Key, false);
		SetDefault(Option43Key, false);
		SetDefault(Option44Key, true);
		SetDefault(Option45Key, false);
		SetDefault(Option46Key, false);
		SetDefaultObject(Text04Key, global::Ixlerio.Registry.Instance.Entries[0].Name);
		SetDefault(Option47Key, false);
		SetDefault(FilterSettingKey, default(global::Ixlerio.FilterMode));
		SetDefault(Option48Key, true);
		SetDefault(Option10Key, false);
		SetDefault(Option11Key, true);
		SetDefault(Option12Key, true);
		SetDefault(Option49Key, true);
		SetDefault(Option13Key, true);
		SetDefault(Option19Key, true);
		SetDefault(Option20Key, true);
		SetDefault(Option21Key, true);
		SetDefault(Option22Key, false);
		SetDefault(Option23Key, true);
		SetDefault(Option24Key, true);
		SetDefault(Option25Key, true);
		SetDefault(Option26Key, true);
		SetDefault(Option27Key, true);
		SetDefault(Option28Key, false);
		SetDefault(Option29Key, false);
		SetDefault(Option30Key, true);
		SetDefault(Option31Key, true);
		SetDefault(Option32Key, true);
		SetDefault(Option33Key, false);
		SetDefault(Option34Key, false);
		SetDefault(Option35Key, true);
		SetDefault(Option36Key, true);
		SetDefault(Option14Key, true);
		SetDefault(Option18Key, true);
		SetDefault(Option09Key, true);
		SetDefault(Option08Key, true);
		SetDefault(Option07Key, false);
		SetDefault(Option15Key, true);
		SetDefault(Option16Key, false);
		SetDefault(Option17Key, true);
		SetDefaultObject<string>(Text03Key, null);
		SetDefault(PrioritySettingKey, WelreLio.Core.Enums.Priority.Normal);
		SetDefaultObject(Text01Key, Decode("ctQF_XM", ".\u0095DK\u000BP¼ã"));
		SetDefault(Number03Key, 0);
		SetDefault(LastActiveSecondsKey, 0);
		SetDefaultObject(Text02Key, Decode("ÀÙÎ(=:+", "ü§iâà¦YéÌÈGR"));
		SetDefault(IsActiveKey, false);
		SetDefault(Option02Key, true);
		SetDefault(Option01Key, true);
		SetDefaultObject<string>(Text09Key, null);
		SetDefaultObject<string>(Text10Key, null);
		SetDefault(Option74Key, false);
		SetDefaultObject<string>(Text11Key, null);
		SetDefaultObject<string>(Text12Key, null);
		SetDefault(Option75Key, false);
		SetDefaultObject<string>(Text13Key, null);
		SetDefaultObject<string>(Text14Key, null);
		SetDefault(Option76Key, false);
		SetDefaultObject<string>(Text15Key, null);
		_option69 = GetValue<bool>(Option69Key);
		_viewSetting = GetValue<DisplayMode>(ViewSettingKey);
		_primarySizeSetting = GetValue<DisplaySize>(PrimarySizeSettingKey);
		_secondarySizeSetting = GetValue<DisplaySize>(SecondarySizeSettingKey);
		_option73 = GetValue<bool>(Option73Key);
		_orderSetting = GetValue<DisplayOrder>(OrderSettingKey);
		_renderSetting = GetValue<global::Ixlerio.RenderMode>(RenderSettingKey);
		global::Ixlerio.GlobalOptions.Factor02 = Factor02;
		global::Ixlerio.GlobalOptions.Option48A = Option48;
		global::Ixlerio.GlobalOptions.Option48B = Option48;
		global::Ixlerio.GlobalOptions.Option49 = Option49;
		global::Ixlerio.GlobalOptions.Option13 = Option13;
		global::Ixlerio.GlobalOptions.Option35 = Option35;
		global::Ixlerio.GlobalOptions.Option36 = Option36;
		global::Ixlerio.GlobalOptions.Option55 = Option55;
		global::Ixlerio.GlobalOptions.FixedOptionA = true;
		global::Ixlerio.GlobalOptions.Option15 = Option15;
		global::Ixlerio.GlobalOptions.FixedOptionB = false;
		global::Ixlerio.GlobalOptions.Option14 = Option14;
		global::Ixlerio.GlobalOptions.Option29 = Option29;
		global::Ixlerio.GlobalOptions.Option30 = Option30;
		global::Ixlerio.GlobalOptions.Option10 = Option10;
		global::Ixlerio.GlobalOptions.Text07 = Text07;
		global::Ixlerio.GlobalOptions.RenderSetting = RenderSetting;
	}

	private static readonly string Factor05Key = Decode("", "·\u0011_\u0097ÚÍ");

	private static readonly string Value02Key = Decode("ÒÛÕÑÛ·©½¹\u0084\u009BÁ\u0098\u0092qi`iHRJ", "");

	private static readonly string Option60Key = Decode("384>:\u0014\u0008\u001A\u0018çú¾öýÑÅÅÛµ\u00AD£·®\u0090\u0088\u0080\u009C`|jriLDG^(3", "");

	private static readonly string IsActiveKey = Decode("\u0092\u008Areyt\u007FQE\\To!<$(\n\u0005\u001B\u0017ç", "I\u009D@ÌiÆ\u001F");

	private static readonly string Option02Key = Decode("\u0092\u008Areyt\u007FQE\\To;:$+\r\u001D\u0017\u001DíîàüñÂÆÅÑÒ£", "Ai\u0094´l\u0090M");

	private static readonly string Option01Key = Decode("", "$úøC\u001C²s,");

	private static readonly string Option03Key = Decode("tlSFX[^2$;5L\r\u001F\u0011\u0017ééàÿÀÚÌÞØ·", "ð1\"Ðê");

	private static readonly string Option04Key = Decode("", "nXÇo´");

	private static readonly string Option05Key = Decode("òêÑÄÆÕÜ°¢½·Î\u0086\u009B\u0081\u0093`j`rMHJP", "\u009BV÷©?Q^xÃì1Í{2\u0011\u0011À");

	private static readonly string Option06Key = Decode("", "°\u0001IºÙ¹k2]u\u0004-");

	private static readonly string LastActiveSecondsKey = Decode("", "KÓ\u0097§7§ôfH");

	private static readonly string Number03Key = Decode("þÖÝØÒ¡¨¤¾±\u008BÂ\u0080\u0099jl}vh@^@S.&", "");

	private static readonly string Text02Key = Decode("", "1\u0089t²ø$");

	private static readonly string Text01Key = Decode("&/\u0001\r\u0017\u000Båéíðï\u008DÈÄÖÛª¨°¹\u008B\u0087\u0091\u0085\u0097c~b~PZYXP", "TKnHãî]:é\u0084J³A¼\\Ê");

	private static readonly string Text09Key = Decode("\u000FôèòþÐÌÞÔÛ¶â¦©\u0084\u009A\u008D\u0084\u009Clbw{UIK_O!(&6\u0012\u001E", "çõ{&,¶Ãí");

	private static readonly string Text10Key = Decode("ybrx@^VT\"-<x(\u0017\u000E\0\u000EïõåüòÄÎØÊÚ¥¹»©\u009B", "");

	private static readonly string Option74Key = Decode("GL *6(\u0004\u0006\u000C\u0013\u000EªþáüÐÕÁÍÅ", "\u0005$Õ8VÊî\u0093!");

	private static readonly string Text11Key = Decode("þçùÅÏÃÝÑ¥¨§õ\u0092\u009B\u009F\u008F\u0087gipiGZC", "");

	private static readonly string Text12Key = Decode("L1/7=-\u0003\u0003\u0017\u001Eñ§àåñÝÕÃÕ³¼", "");

	private static readonly string Option75Key = Decode("Î·©µ¿\u0093\u008D\u0081\u0095\u0098v\"chNPVWH0#77\u0014\u000E\r\u0014\u0008êåÿêú×ØÝÉ§\u00AD", "k\t\u0094µÐ7B\t");

	private static readonly string Text13Key = Decode("|a\u007FGM]SS'.!w\u0010\u0015\u0001\r\u0005öùôêñÇÀÑ", "Xu®\u008F¯Ëø\u0088³c×");

	private static readonly string Text14Key = Decode("\tòâèðîÆÄÒÝÌè½¦´\u009A\u0090\u0080\u0096\u008Duz{iF", "éq\u0099\u0084@GÕélÒm)");

	private static readonly string Option76Key = Decode("',\0\n\u0016\u0008äæìóî\u008AÞÁÜ£²½¡³\u008E\u0085\u0081\u009DnfgtlJATA", "f\u000BG\u009Eí");

	private static readonly string Text15Key = Decode("", "AW~Jº\u001C");

	private static readonly string Option61Key = Decode("", "¯04I\t");

	private static readonly string Text07Key = Decode("YBRX >64\u0002\r\u001CX\u0014êÿ÷ÿÁÄËÙÝ\u00AD\u00AD¤¹¸\u0083", "¼\u0001ûo");

	private static readonly string Text08Key = Decode("\röîôüÒÂÀÖÙ°ä¢¨º\u008A\u0081\u0097\u0093fizt~HJAZ%,", "");

	protected static readonly string CommonKey = Decode("ôÎÜÊÅØ\u00A0¢¦¶\u0092É\u008D\u009D\u0099g`aiEKB\\R$", "¾x\u001CG©t\u0088.Äû{");

	private static readonly string ThemeSettingKey = Decode("", "");

	private static readonly string Option72Key = Decode("|a\u007FGM]SS'.!w\u0003\u0008\0\u0001\u0019ûþâýñÕÄÀÒ´¬", "\u0012g3_+\u0098þøÏ");

	private static readonly string Option50Key = Decode("", "ú\u000BÁ\u000Eò\"i");

	private static readonly string Option59Key = Decode("", "Á\u0092»B\u0089?±üd");

	private static readonly string Factor03Key = Decode("ZC]Y#?15\u0001\u000C\u0003Y\u001FëåþûÕÁÀØÎ´®·½", "~LÐ\u008E}ð×ÅZ;");

	private static readonly string Option56Key = Decode("\u00A0¥»\u0083\u0089\u0081\u009Fljud0VD\\M <;7>\u000C\u0006\u0017\u0017ôôïæðÊÙÅ", "");

	private static readonly string Option57Key = Decode("ÁÊÚ\u00A0¨¦¾\u008C\u008A\u0095\u0084Ðv\u007FqmKLGXP$8';\u0002\0", "\u008E|ûª5©\u0010ED");

	private static readonly string Option58Key = Decode("\u00A0¥»\u0083\u0089\u0081\u009Fljud0VD\\M,'+?;\r\u0008\u0013\réèàñý×ÏÅÑÒ£¤º·\u008B\u009A\u0084", "4\u009E&×7");

	private static readonly string Option73Key = Decode("r{uq{WI]Y$;a%5\u000B\u001C\u001E\u0018âââóóÑËÒÌÖ°¨\u00A0³\u008D\u009C\u0097\u009F\u008A", "øµ¡±\u001A\u009B¬1õ");

	private static readonly string Option62Key = Decode("", "'Ð?Î*bK\u009F");

	private static readonly string Option63Key = Decode("ybrx@^VT\"-<x<\u0008\u001C\u0013\0óôæúë×ÂÞÍØ®¹»©\u008E\u0080\u009E\u009C\u0090g`qtLLFRP1", "\u0085W×Tßl");

	private static readonly string Factor04Key = Decode("", "\u0096c\u009FXMßÖ3£öNjVÉ");

	private static readonly string Option64Key = Decode("", "");

	private static readonly string Option65Key = Decode("", "êT?\u0016é\u0001Î+");

	private static readonly string Option66Key = Decode("jSMISO!%1<\u0013I\u000B\u0003\u0019íþâññÂÄ×Ú¶¦¢", "");

	private static readonly string Option67Key = Decode("qzjpxVN\\Z%4` /\u0006\t\u001E\u0015\u000FçîàïÍÆÜÕß·¿µµ\u0093\u0086\u0080\u0082\u0098v", "");

	private static readonly string ExtraOptionKey = Decode("GL *6(\u0004\u0006\u000C\u0013\u000EªêüðÍÆÚÐÌ¬º¤¨¬", "");

	private static readonly string Option68Key = Decode("", "\u0004\náe\u00015");

	private static readonly string Option69Key = Decode("", "\u0005<\u0095rA7ìÚÎI\u000C");

	private static readonly string Option70Key = Decode("W\\PZ&846<\u0003\u001EZ\u000CçìûäêÄÞÇÉ®¦¢¹³\u0080\u008A\u008B", "");

	private static readonly string ViewSettingKey = Decode("(-\u0003\u000B\u0011\tççóòí\u008BÈÖÜ\u00A0½£¢\u00AD\u0088\u008E\u008A\u0095`q`ci", "R?\n¼\u00A0\u0080$Û5p(\u0087\u009B");

	private static readonly string PrimarySizeSettingKey = Decode("~gyEOC]Q%('u\u0016\u0008\u0017\u0007\u000CàÿöôÕÉÛßÒª", "");

	private static readonly string SecondarySizeSettingKey = Decode("", "");

	private static readonly string OrderSettingKey = Decode("ßÄØ¢®\u00A0¼\u008E\u0084\u008B\u0086Òjdf|SJK[H*%?=;\u0012\u0005\u001B\u000EåáäùÿÈÉÀ", "");

	private static readonly string RenderSettingKey = Decode("\u0007\u000CàêöèÄÆÌÓÎê¨¾°\u0083\u008C\u0087\u009B\u009Bhb|rSN@[S7/\"", "");

	private static readonly string Option71Key = Decode("\u000Cñï÷ýíÃÃ×Þ±ç´¸©\u008B\u0080\u009C\u009BfnbvhLXRH2", "\u0011\u001C©¥R\u0002Èwñv½W2;");

	private static readonly string Number04Key = Decode("º£½¹\u0083\u009F\u0091\u0095`ob6hGCP^0-5;?\u001C", "|&{¬K×\u0093\u0097");

	private static readonly string Option55Key = Decode("ýæþÄÌÂÒÐ¦©\u00A0ô\u0093\u008D\u009F\u009A\u009CfifhM", "EÕä\u008DÇ\u0098");

	private static readonly string Option52Key = Decode("ybrx@^VT\"-<x-\u0005\u0018\u0006\u001C÷îúýóÖÞ××Í«¬\u00A0¯\u008B\u0087\u0097", "");

	private static readonly string Option53Key = Decode("ÄÉ§¯µ¥»\u008B\u008F\u0096\u0089,yqdj@[ZN)':\">\u000B\u0007\u001D\u000Bó", "");

	private static readonly string ListSettingKey = Decode("²»µ±»\u0097\u0089\u009D\u0099gz>yqQI@Y.867.\u0002\u0004\0\u0014áó", "°À\u0089ÇÚ\u001C)");

	private static readonly string Option54Key = Decode("", "\u009Au\u0007¼8");

	private static readonly string Text06Key = Decode("@E[#)!?\u000F\u000B\n\u0005SçþáíÏÊÊÔÈ¦¬¾ª²\u0087\u0099", "+\u0083ªÖù÷kEç\u0018ô3P(");

	private static readonly string Option51Key = Decode("", "^£Ð\u0096å\u0017Å.[¤");

	private static readonly string Text05Key = Decode("¦¯\u0081\u008D\u0097\u008Bdflsn\nOW_!2\"!1\u000C\u001C\u0014\u001E\u0016êèòôÎÍÕÅÊ¤¾´¿\u0095", "1Áot\u001B&\u001F÷ç");

	private static readonly string Factor02Key = Decode("", "Å®ªA¥");

	private static readonly string Number01Key = Decode("ajz@HF^,*5$p\u000B\u0003\u0007\u001FòéûâüÇÃßÜ®³¨º²\u0097\u0099\u0098\u0082e", "\u0081hÉ]\u009B\u00AD¢");

	private static readonly string Value01Key = Decode("", "£õ\u001B\u0092`{§");

	private static readonly string Option37Key = Decode("", "");

	private static readonly string Option38Key = Decode("¥®\u0086\u008C\u0094\u008Aeimpo\rD^LZ5(,+\r\u001B\u0004\u0003\u0016êùôòÕÄÎÔØ¨¸", "");

	private static readonly string Option39Key = Decode("åîÆÌÔÊÚ¨®±¨Ì\u0087\u009F\u0083\u009BuhlkM[D[W+' ;\u000F\u000C\u0002\u0013\u0013ðâý÷Ó", "");

	private static readonly string Option40Key = Decode("ÛÀÜ¦¢¼°²\u0080\u008F\u0082ÖnhzpoFRAWM2:19\u0016\u0001\u001F\u0002\u0019íøæèÍÛ", "");

	private static readonly string Option41Key = Decode("äéÇÏÕÅÛ«¯¶©Ï\u0086\u0080\u0082\u0098vikjNZ[PR6(7.\u0008\u000E\u001A\u0010\u000Câíô", "Z©à¯?nC");

	private static readonly string SortSettingKey = Decode("", "Zs=@4Âç");

	private static readonly string Number02Key = Decode("tyw\u007FEUK[_&9\u007F60\u0012\u0008\u0007\u001EúùÿåêÃÃÝÎ²¡µ³", "IÀ¸A~b\u0089");

	private static readonly string Option42Key = Decode("", "ðGPdx");

	private static readonly string Option43Key = Decode("\u0018\u001D\u0013\u001Báù÷÷ÃÂÝ\u009BÒ¬¾´«º\u009E\u009D\u009B\u0089wi~viC_@O-*?:3\n\u0002\u001E\u001Bóã", "");

	private static readonly string Option44Key = Decode("", "~@\u0088pð\u008E");

	private static readonly string Option45Key = Decode("", "B¢ïdm\rÁÔ|´\u0099J\u0092");

	private static readonly string Option46Key = Decode("", "q\u0096^òì3ÆÚ]\u009E\r»·À\u0098");

	private static readonly string Text04Key = Decode("", "ãx\"¸vÛ\u0080ù");

	private static readonly string Option47Key = Decode("qzjpxVN\\Z%4`;3\u0017\u000F\u0002\u001D\u0007öâæïÒÈ×ÒÑ·¥¶´\u0095\u0089\u009B\u009F\u0092k`rtE[LWM!", "ýlSC¼.¶");

	private static readonly string Option48Key = Decode("ÓØÔÞÚ´¨º¸\u0087\u009AÞ\u0096\u0090o`uoGJEEM*>", "H\u008Ebj<");

	private static readonly string Option49Key = Decode("", "~¸ÊXÉ\u009Ee_");

	private static readonly string Option31Key = Decode("[@\\&\"<02\0\u000F\u0002V\u0011éùñèËÇÓÛË¡©§³\u0095\u0084\u008A\u0099\u0093`tcuS\\", "r\\}Þö\u000F");

	private static readonly string Option32Key = Decode("¬\u0091\u008F\u0097\u009Drb`vyP\u0004_WK#>=5\u0001\u0005\u0005\u0013\u001BéíñÿÍÇÁÓÅ´¤\u00A0\u00AD", "");

	private static readonly string Option33Key = Decode("iRBHPN&$2=,H\u0003\u001B\u000FçúùùýÉÙ×ß\u00A0¼»·¾\u008C\u0086\u0097\u0097u{`xx\\[]K4", "_\u009B=àô1ÆÔ\u0081");

	private static readonly string Option34Key = Decode("", " c*%¤KÂg\u0098´¨");

	private static readonly string Option21Key = Decode("", "\u0010ÌÀ\u0019}ÔÃ");

	private static readonly string Option22Key = Decode("K0,62,\0\u0002\u0010\u001Fò¦áùéÁØÛ×£«»±¹¯\u008B\u0093\u009Dl", "");

	private static readonly string Option23Key = Decode("ÑÚÊÐØ¶®¼º\u0085\u0094À\u009B\u0093pnauIIEFY//2,>\u0002\u0007\u0015\u0018ççäãûÝØ", "\r(mþn³ÅÎ\u0013Li");

	private static readonly string LinkSettingKey = Decode("\u0004\tçïõåûËÏÖÉï¦\u00A0¢¸\u0097\u0098\u009A\u0096valys", "P.ê\u000BS\rÛHcÝ");

	private static readonly string Option24Key = Decode("\u0082\u008BdnjdxJHWJn)!!9\u0010\u0003\u001F\u001B\u0013óéñúÖÝÑÔÖ¨©½®\u0092", "â5àù_v=U\u0013ª");

	private static readonly string Option25Key = Decode("2;51;\u0017\t\u001D\u0019äû¡øòÐÎÁÐ®¤¢\u00A0¸\u0086\u0087\u0090\u0088pbjyuMAB", "ëiY\u0093°hô·\u0013õøø\u0083·\u0085Ê}ÃË½W¾");

	private static readonly string Option26Key = Decode("É²¢¨°®\u0086\u0084\u0092\u009Ds)`zhFYXV\\*80>\0\u0008\u0013\u001C\u0012ìâøé", "_õ¹ªý");

	private static readonly string Option27Key = Decode("", "\u0097UG¥Y=ûJ\u00947");

	private static readonly string Option28Key = Decode("", "\u009EdúéÀÊ¬\u0017");

	private static readonly string Option29Key = Decode("", "m6\u0014\u008FGW´Ô");

	private static readonly string Option30Key = Decode("³¸´¾º\u0094\u0088\u009A\u0098fy?vpRHGN,-5%2\u000C\u0002\u0016\u0014îæíäüÍÅÞÐ®¬½", " \u001Eè\u009Ch");

	private static readonly string Option35Key = Decode("\u001E\u0007\u0019åïãýñÅÈÇ\u0095²»µ¡»\u008B\u0098\u0084\u0093ffgvpACAJ))!", "\u0005D¥\u007Fg¡b");

	private static readonly string Option36Key = Decode("ÔÙ×ß¥µ«»¿\u0086\u0099ß\u0088rbxprWECHW'#<>\u0003\r\u0015\u0005", "gd·!\u008Eþf\u0094è×");

	private static readonly string Option14Key = Decode("ÕÞÖÜ¤ºª¸¾\u0081\u0098Ü\u008Ali}blQDF\\3", "²6\u0007µ¿Â¾yÒ");

	private static readonly string Option18Key = Decode("|a\u007FGM]SS'.!w\u0012\u0002\0\u0014\u0011êäöôöÈÆÇ", "\u001A\u0002(Ç");

	private static readonly string Option19Key = Decode("", "");

	private static readonly string Option20Key = Decode("HM#+1)\u0007\u0007\u0013\u0012\r«äúþÄÆÀÂØ·¸«ª\u0094\u0082\u0083\u0081\u009DcxeqEIZLL*$6", "^ÚÔ*\u0099\\·5Q\u0001");

	private static readonly string Factor01Key = Decode("ïÔÈÒÞ°¬¾´»\u0096Â\u009D\u0095vlc{wKI@J +&8:", "¼\u0018¡)e÷Ï\\");

	private static readonly string Option10Key = Decode("bkEAKGY-)4+q\u0013\u001E\u0011\u000EìíõåíÆÃÁß§§½¿©\u0085\u0087\u009B\u009Ar|nq", "");

	private static readonly string Option11Key = Decode("ëÐÌÖÒÌ\u00A0¢°¿\u0092Æ\u009C\u009E\u0092r`ztJ\\NDZ!?\"6\u0010\u0012\u001E\u0002\u0015íîþï", "");

	private static readonly string Option12Key = Decode("", "");

	private static readonly string Option13Key = Decode("", "");

	private static readonly string FilterSettingKey = Decode("çìÀÊÖÈ¤¦¬³®Ê\u0085\u009D\u008Dd{cwdK^F", "¥es\u0019w¥ôAQ");

	private static readonly string Option09Key = Decode("\u000FôèòþÐÌÞÔÛ¶â¼ª\u0084\u0086\u009F\u0084\u0092uianHM\\YS%(&0\u0016\u0002\u001A\u001D\u0013öíùìüÊÄ×Ð", "¨EºÖ5\u008BP¦Ä\u0003");

	private static readonly string Option08Key = Decode("oTHR^0,>4;\u0016B\u0012\u000FõçÿúüÝÆ×Ý©¦", "");

	private static readonly string Option07Key = Decode("", "");

	private static readonly string Option15Key = Decode("ÖßÑÝ§»µ¹½\u0080\u009FÝ\u009Fohy{\u007FKHCR.&*8(\t\t\u0017\u000BòâíúûÍÃÅÑÐ¨", "");

	private static readonly string Option16Key = Decode("", "\u007F\u0099ãoDM*Ô");

	private static readonly string Option17Key = Decode("\u0086\u008F`jvhDFLSNj#;=\u0005\u0017\u001C\u001C\nâþôúþÅÆØÒ¬¢£", "\u000Bnt\tI:\u0081òÊÐ");

	private static readonly string Text03Key = Decode("\tòâèðîÆÄÒÝÌè¬½¼\u0087\u0087\u0095\u0085\u009Frd{uNH^PK$+6", "kñp«0\u0094\u0017@×Òu\u0090¡");

	private static readonly string PrioritySettingKey = Decode("ÄÉ§¯µ¥»\u008B\u008F\u0096\u0089,hyzqAI_", "X³i?W¯\u0005~=\u001D");

	public static bool DefaultOption04 = false;
}
