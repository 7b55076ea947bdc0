/*
 * Exposes client settings as typed properties over the key-value store inherited from
 * SettingsStore, most of them reading with GetValue and writing with SetValue under a key string.
 * Key strings are computed once, when the static fields initialize, by passing encoded literals
 * through Decode. InitializeDefaults registers a default for the keys, then loads the few settings
 * that keep an in-memory copy, and then pushes many current values into the static
 * Ixlerio.RenderSettings. Setters for render-related options write the store first and then copy
 * the same value into RenderSettings, so the two stay in step after startup. IsSessionActive also
 * times a session and stores its length in whole seconds.
 */
using System;
using Ixlerio;
using WelreLio;
using WelreLio.Client.Data;

namespace WelreLio.Client
{
	/// <summary>
	/// GetValue, SetValue, RegisterDefault and RegisterDefaultReference come from the base class
	/// and are the only way this class touches stored values; the only other state it changes is
	/// the static Ixlerio.RenderSettings.
	/// </summary>
	public class ClientSettings : SettingsStore
	{
		/// <summary>
		/// Start of the current session in UTC, held only in memory and never stored; it is null
		/// when no session was started through IsSessionActive on this instance, and in that case a
		/// later stop records zero seconds.
		/// </summary>
		private DateTime? _sessionStart;
		/// <summary>
		/// In-memory copies for the settings whose getters bypass the store. Each one is loaded in
		/// InitializeDefaults and updated by its setter, so a value written to the store by any
		/// other path is not seen by these getters.
		/// </summary>
		private bool _option92;
		private DisplayMode _option94;
		private PanelMode _option95;
		private SyncMode _option96;
		private Ixlerio.QualityLevel _option97;
		private PanelMode _option98;
		private bool _option102;

		public bool IsSessionActive
		{
			// The getter reads only the stored flag and never looks at _sessionStart, so it
			// reports the stored value even while no start time is held.
			get => GetValue<bool>(SessionActiveKey);
			set
			{
				if (value)
				{
					// Starting again while already active overwrites the start time, so only the
					// most recent start counts toward the stored duration.
					_sessionStart = DateTime.UtcNow;
				}
				else
				{
					if (_sessionStart.HasValue)
					{
						// Elapsed time is measured on the UTC clock, so a time-zone or
						// daylight-saving change during the session does not change the result.
						var elapsed = DateTime.UtcNow - _sessionStart.Value;
						
						// The cast truncates toward zero: a session of 90.7 seconds is stored as
						// 90. Clearing the start afterwards sends a second stop in a row to the
						// zero branch.
						SetValue(SessionSecondsKey, (int)elapsed.TotalSeconds);
						_sessionStart = null;
					}
					else
					{
						// Stopping with no recorded start overwrites any earlier stored duration
						// with 0.
						SetValue(SessionSecondsKey, 0);
					}
				}
				// The duration is written before the flag, so SessionSeconds already holds the new
				// value by the time the stored flag turns false.
				SetValue(SessionActiveKey, value);
			}
		}

		/// <summary>
		/// Plain stored flag: the getter returns what the store holds for the key and the setter
		/// writes straight through, with no validation or side effects.
		/// </summary>
		public bool Option2
		{
			get => GetValue<bool>(Option2Key);
			set => SetValue(Option2Key, value);
		}

		/// <summary>
		/// Returns a string of the same length with each character XOR-ed by a mask. The seed is
		/// the sum of the first four characters of key, so key needs at least four characters and
		/// only those four matter. Because % binds tighter than ^, the mask is (seed + 7 * i) %
		/// 255. For example, the key "abcd" gives a seed of 97+98+99+100 = 394, so the mask is 139
		/// at index 0 and 146 at index 1. XOR undoes itself, so applying Decode twice with the same
		/// key returns the original text.
		/// </summary>
		private static string Decode(string text, string key)
		{
			// The sum is computed as an int and then cast to char, so it wraps modulo 65536 if the
			// four characters are large.
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for(int i = 0;i < chars.Length;i++)
			{
				// The mask is always between 0 and 254, so the XOR changes only the low 8 bits and
				// the high byte of each character passes through unchanged.
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}

		/// <summary>
		/// One-line pass-through properties: each getter returns the stored value for its own key
		/// and each setter writes it back with no checks or side effects.
		/// </summary>
		public bool Option3 { get => GetValue<bool>(Option3Key); set => SetValue(Option3Key, value); }
		public bool Option4 { get => GetValue<bool>(Option4Key); set => SetValue(Option4Key, value); }
		public bool Option5 { get => GetValue<bool>(Option5Key); set => SetValue(Option5Key, value); }
		public bool Option6 { get => GetValue<bool>(Option6Key); set => SetValue(Option6Key, value); }
		public bool Option7 { get => GetValue<bool>(Option7Key); set => SetValue(Option7Key, value); }

		/// <summary>
		/// Read-only here. In the shown code only the IsSessionActive setter writes this key, apart
		/// from its registered default of 0.
		/// </summary>
		public int SessionSeconds => GetValue<int>(SessionSecondsKey);

		/// <summary>
		/// String settings pass any value through, including null, with no length or format check.
		/// </summary>
		public string Option9 { get => GetValue<string>(Option9Key); set => SetValue(Option9Key, value); }
		public string Option10 { get => GetValue<string>(Option10Key); set => SetValue(Option10Key, value); }
		public bool Option11 { get => GetValue<bool>(Option11Key); set => SetValue(Option11Key, value); }
		public bool Option12 { get => GetValue<bool>(Option12Key); set => SetValue(Option12Key, value); }
		public bool Option13 { get => GetValue<bool>(Option13Key); set => SetValue(Option13Key, value); }
		public float Option14 { get => GetValue<float>(Option14Key); set => SetValue(Option14Key, value); }
		/// <summary>
		/// Enum-typed settings are read and written as their enum type directly, unlike Option54
		/// and Option68, which go through int.
		/// </summary>
		public Ixlerio.ColorProfile Option15 { get => GetValue<Ixlerio.ColorProfile>(Option15Key); set => SetValue(Option15Key, value); }

		/// <summary>
		/// Setters of this shape write the store first and then copy the value into the static
		/// Ixlerio.RenderSettings, so the renderer sees the change as soon as the setter returns.
		/// InitializeDefaults makes the same copy for Option16 at startup.
		/// </summary>
		public bool Option16
		{
			get => GetValue<bool>(Option16Key);
			set
			{
				SetValue(Option16Key, value);
				Ixlerio.RenderSettings.Option16 = value;
			}
		}

		/// <summary>
		/// Same store-then-forward pattern, copying the value into RenderSettings.Option17.
		/// </summary>
		public bool Option17
		{
			get => GetValue<bool>(Option17Key);
			set
			{
				SetValue(Option17Key, value);
				Ixlerio.RenderSettings.Option17 = value;
			}
		}

		public bool Option18 { get => GetValue<bool>(Option18Key); set => SetValue(Option18Key, value); }

		/// <summary>
		/// Store-then-forward into RenderSettings.Option19. InitializeDefaults also pushes this
		/// value at startup.
		/// </summary>
		public bool Option19
		{
			get => GetValue<bool>(Option19Key);
			set
			{
				SetValue(Option19Key, value);
				Ixlerio.RenderSettings.Option19 = value;
			}
		}

		public bool Option20
		{
			get => GetValue<bool>(Option20Key);
			set
			{
				SetValue(Option20Key, value);
				Ixlerio.RenderSettings.Option20 = value;
			}
		}

		public bool Option21
		{
			get => GetValue<bool>(Option21Key);
			set
			{
				SetValue(Option21Key, value);
				Ixlerio.RenderSettings.Option21 = value;
			}
		}

		public bool Option22 { get => GetValue<bool>(Option22Key); set => SetValue(Option22Key, value); }
		public bool Option23 { get => GetValue<bool>(Option23Key); set => SetValue(Option23Key, value); }
		public string Option24 { get => GetValue<string>(Option24Key); set => SetValue(Option24Key, value); }
		/// <summary>
		/// The zoom mode uses the enum type nested in WelreLio.Common.ViewSettings. Its default,
		/// FitWidth, is registered in InitializeDefaults.
		/// </summary>
		public WelreLio.Common.ViewSettings.ZoomMode Option25 { get => GetValue<WelreLio.Common.ViewSettings.ZoomMode>(Option25Key); set => SetValue(Option25Key, value); }
		public bool Option26 { get => GetValue<bool>(Option26Key); set => SetValue(Option26Key, value); }
		public TextureFormat Option27 { get => GetValue<TextureFormat>(Option27Key); set => SetValue(Option27Key, value); }
		public bool Option28 { get => GetValue<bool>(Option28Key); set => SetValue(Option28Key, value); }
		public bool Option29 { get => GetValue<bool>(Option29Key); set => SetValue(Option29Key, value); }
		public bool Option30 { get => GetValue<bool>(Option30Key); set => SetValue(Option30Key, value); }
		public bool Option31 { get => GetValue<bool>(Option31Key); set => SetValue(Option31Key, value); }
		public bool Option32 { get => GetValue<bool>(Option32Key); set => SetValue(Option32Key, value); }
		public bool Option33 { get => GetValue<bool>(Option33Key); set => SetValue(Option33Key, value); }
		public bool Option34 { get => GetValue<bool>(Option34Key); set => SetValue(Option34Key, value); }
		public bool Option35 { get => GetValue<bool>(Option35Key); set => SetValue(Option35Key, value); }
		public bool Option36 { get => GetValue<bool>(Option36Key); set => SetValue(Option36Key, value); }
		public bool Option37 { get => GetValue<bool>(Option37Key); set => SetValue(Option37Key, value); }

		/// <summary>
		/// Store-then-forward into RenderSettings.Option38. Its registered default is false.
		/// </summary>
		public bool Option38
		{
			get => GetValue<bool>(Option38Key);
			set
			{
				SetValue(Option38Key, value);
				Ixlerio.RenderSettings.Option38 = value;
			}
		}

		public bool Option39
		{
			get => GetValue<bool>(Option39Key);
			set
			{
				SetValue(Option39Key, value);
				Ixlerio.RenderSettings.Option39 = value;
			}
		}

		public bool Option40 { get => GetValue<bool>(Option40Key); set => SetValue(Option40Key, value); }
		public bool Option41 { get => GetValue<bool>(Option41Key); set => SetValue(Option41Key, value); }
		public bool Option42 { get => GetValue<bool>(Option42Key); set => SetValue(Option42Key, value); }
		public bool Option43 { get => GetValue<bool>(Option43Key); set => SetValue(Option43Key, value); }

		/// <summary>
		/// Store-then-forward into RenderSettings.Option44. InitializeDefaults pushes the current
		/// value at startup, alongside Option45.
		/// </summary>
		public bool Option44
		{
			get => GetValue<bool>(Option44Key);
			set
			{
				SetValue(Option44Key, value);
				Ixlerio.RenderSettings.Option44 = value;
			}
		}

		public bool Option45
		{
			get => GetValue<bool>(Option45Key);
			set
			{
				SetValue(Option45Key, value);
				Ixlerio.RenderSettings.Option45 = value;
			}
		}

		/// <summary>
		/// The only float setting that is forwarded to RenderSettings. Its default is 1.6, and
		/// InitializeDefaults copies the current value across first among the render pushes.
		/// </summary>
		public float Option46
		{
			get => GetValue<float>(Option46Key);
			set
			{
				SetValue(Option46Key, value);
				Ixlerio.RenderSettings.Option46 = value;
			}
		}

		/// <summary>
		/// Numeric settings are passed straight through, and the setters apply no range check.
		/// </summary>
		public int Option47 { get => GetValue<int>(Option47Key); set => SetValue(Option47Key, value); }
		public double Option48 { get => GetValue<double>(Option48Key); set => SetValue(Option48Key, value); }
		public bool Option49 { get => GetValue<bool>(Option49Key); set => SetValue(Option49Key, value); }
		public bool Option50 { get => GetValue<bool>(Option50Key); set => SetValue(Option50Key, value); }
		public bool Option51 { get => GetValue<bool>(Option51Key); set => SetValue(Option51Key, value); }
		public bool Option52 { get => GetValue<bool>(Option52Key); set => SetValue(Option52Key, value); }
		public bool Option53 { get => GetValue<bool>(Option53Key); set => SetValue(Option53Key, value); }
		/// <summary>
		/// Read as an int and cast to FilterMode, while the setter passes the enum itself and the
		/// default is registered as FilterMode.Linear.
		/// </summary>
		public Ixlerio.FilterMode Option54 { get => (Ixlerio.FilterMode)GetValue<int>(Option54Key); set => SetValue(Option54Key, value); }
		public int Option55 { get => GetValue<int>(Option55Key); set => SetValue(Option55Key, value); }
		public bool Option56 { get => GetValue<bool>(Option56Key); set => SetValue(Option56Key, value); }
		public bool Option57 { get => GetValue<bool>(Option57Key); set => SetValue(Option57Key, value); }
		public bool Option58 { get => GetValue<bool>(Option58Key); set => SetValue(Option58Key, value); }
		public bool Option59 { get => GetValue<bool>(Option59Key); set => SetValue(Option59Key, value); }
		public bool Option60 { get => GetValue<bool>(Option60Key); set => SetValue(Option60Key, value); }
		public string Option61 { get => GetValue<string>(Option61Key); set => SetValue(Option61Key, value); }
		public bool Option62 { get => GetValue<bool>(Option62Key); set => SetValue(Option62Key, value); }

		public bool Option63
		{
			get => GetValue<bool>(Option63Key);
			set
			{
				SetValue(Option63Key, value);
				// The same value goes to two RenderSettings fields, Option63 and Option63Alt, and
				// InitializeDefaults sets both from the same getter at startup.
				Ixlerio.RenderSettings.Option63 = value;
				Ixlerio.RenderSettings.Option63Alt = value;
			}
		}

		public bool Option64
		{
			get => GetValue<bool>(Option64Key);
			set
			{
				SetValue(Option64Key, value);
				Ixlerio.RenderSettings.Option64 = value;
			}
		}

		public bool Option65 { get => GetValue<bool>(Option65Key); set => SetValue(Option65Key, value); }
		public string Option66 { get => GetValue<string>(Option66Key); set => SetValue(Option66Key, value); }
		public bool Option67 { get => GetValue<bool>(Option67Key); set => SetValue(Option67Key, value); }
		/// <summary>
		/// Read as an int and cast to AlignmentMode. Its default is registered as the int 2, so by
		/// default this returns whichever AlignmentMode value is numerically 2.
		/// </summary>
		public AlignmentMode Option68 { get => (AlignmentMode)GetValue<int>(Option68Key); set => SetValue(Option68Key, value); }
		public bool Option69 { get => GetValue<bool>(Option69Key); set => SetValue(Option69Key, value); }
		public bool Option70 { get => GetValue<bool>(Option70Key); set => SetValue(Option70Key, value); }
		public bool Option71 { get => GetValue<bool>(Option71Key); set => SetValue(Option71Key, value); }
		public string Option72 { get => GetValue<string>(Option72Key); set => SetValue(Option72Key, value); }

		/// <summary>
		/// Store-then-forward into RenderSettings.Option73. Its default is true.
		/// </summary>
		public bool Option73
		{
			get => GetValue<bool>(Option73Key);
			set
			{
				SetValue(Option73Key, value);
				Ixlerio.RenderSettings.Option73 = value;
			}
		}

		public bool Option74 { get => GetValue<bool>(Option74Key); set => SetValue(Option74Key, value); }
		public bool Option75 { get => GetValue<bool>(Option75Key); set => SetValue(Option75Key, value); }
		public bool Option76 { get => GetValue<bool>(Option76Key); set => SetValue(Option76Key, value); }
		public bool Option77 { get => GetValue<bool>(Option77Key); set => SetValue(Option77Key, value); }
		public bool Option78 { get => GetValue<bool>(Option78Key); set => SetValue(Option78Key, value); }
		public bool Option79 { get => GetValue<bool>(Option79Key); set => SetValue(Option79Key, value); }
		public float Option80 { get => GetValue<float>(Option80Key); set => SetValue(Option80Key, value); }
		public float Option81 { get => GetValue<float>(Option81Key); set => SetValue(Option81Key, value); }
		public float Option82 { get => GetValue<float>(Option82Key); set => SetValue(Option82Key, value); }
		public double Option83 { get => GetValue<double>(Option83Key); set => SetValue(Option83Key, value); }
		public int Option84 { get => GetValue<int>(Option84Key); set => SetValue(Option84Key, value); }
		public bool Option85 { get => GetValue<bool>(Option85Key); set => SetValue(Option85Key, value); }
		public bool Option86 { get => GetValue<bool>(Option86Key); set => SetValue(Option86Key, value); }
		public bool Option87 { get => GetValue<bool>(Option87Key); set => SetValue(Option87Key, value); }
		public bool Option88 { get => GetValue<bool>(Option88Key); set => SetValue(Option88Key, value); }
		public bool Option89 { get => GetValue<bool>(Option89Key); set => SetValue(Option89Key, value); }
		public bool Option90 { get => GetValue<bool>(Option90Key); set => SetValue(Option90Key, value); }
		public bool Option91 { get => GetValue<bool>(Option91Key); set => SetValue(Option91Key, value); }

		/// <summary>
		/// The getter returns the cached field rather than the store. The setter updates the cache
		/// and then the store, so both hold the new value once it returns.
		/// </summary>
		public bool Option92
		{
			get => _option92;
			set
			{
				_option92 = value;
				SetValue(Option92Key, value);
			}
		}

		public bool Option93 { get => GetValue<bool>(Option93Key); set => SetValue(Option93Key, value); }

		/// <summary>
		/// Cached like Option92. The default DisplayMode.Standard reaches the field only after
		/// InitializeDefaults loads it.
		/// </summary>
		public DisplayMode Option94
		{
			get => _option94;
			set
			{
				_option94 = value;
				SetValue(Option94Key, value);
			}
		}

		public PanelMode Option95
		{
			get => _option95;
			set
			{
				_option95 = value;
				SetValue(Option95Key, value);
			}
		}

		/// <summary>
		/// Cached like Option92. Its default is SyncMode.Automatic.
		/// </summary>
		public SyncMode Option96
		{
			get => _option96;
			set
			{
				_option96 = value;
				SetValue(Option96Key, value);
			}
		}

		/// <summary>
		/// The only cached setting whose setter also forwards to RenderSettings. The value ends up
		/// in the cache, the store and the renderer, in that order.
		/// </summary>
		public Ixlerio.QualityLevel Option97
		{
			get => _option97;
			set
			{
				_option97 = value;
				SetValue(Option97Key, value);
				Ixlerio.RenderSettings.Option97 = value;
			}
		}

		/// <summary>
		/// Cached, and shares the PanelMode type with Option95. The two keep separate keys and
		/// defaults: Floating here and Docked for Option95.
		/// </summary>
		public PanelMode Option98
		{
			get => _option98;
			set
			{
				_option98 = value;
				SetValue(Option98Key, value);
			}
		}

		public bool Option99 { get => GetValue<bool>(Option99Key); set => SetValue(Option99Key, value); }
		public int Option100 { get => GetValue<int>(Option100Key); set => SetValue(Option100Key, value); }
		public bool Option101 { get => GetValue<bool>(Option101Key); set => SetValue(Option101Key, value); }

		/// <summary>
		/// Cached like Option92. Its registered default is false.
		/// </summary>
		public bool Option102
		{
			get => _option102;
			set
			{
				_option102 = value;
				SetValue(Option102Key, value);
			}
		}

		/// <summary>
		/// Forwards the string as given, including null, to RenderSettings. Its default comes from
		/// WelreLio.Common.ServerDefaults.DefaultRegion.
		/// </summary>
		public string Option103
		{
			get => GetValue<string>(Option103Key);
			set
			{
				SetValue(Option103Key, value);
				Ixlerio.RenderSettings.Option103 = value;
			}
		}

		public string Option104 { get => GetValue<string>(Option104Key); set => SetValue(Option104Key, value); }
		/// <summary>
		/// The sort mode uses the enum type nested in WelreLio.Common.ViewSettings. Its default is
		/// ByName.
		/// </summary>
		public WelreLio.Common.ViewSettings.SortMode Option105 { get => GetValue<WelreLio.Common.ViewSettings.SortMode>(Option105Key); set => SetValue(Option105Key, value); }
		public string Option106 { get => GetValue<string>(Option106Key); set => SetValue(Option106Key, value); }
		public string Option107 { get => GetValue<string>(Option107Key); set => SetValue(Option107Key, value); }
		public bool Option108 { get => GetValue<bool>(Option108Key); set => SetValue(Option108Key, value); }
		public string Option109 { get => GetValue<string>(Option109Key); set => SetValue(Option109Key, value); }
		public string Option110 { get => GetValue<string>(Option110Key); set => SetValue(Option110Key, value); }
		public bool Option111 { get => GetValue<bool>(Option111Key); set => SetValue(Option111Key, value); }
		public string Option112 { get => GetValue<string>(Option112Key); set => SetValue(Option112Key, value); }
		public string Option113 { get => GetValue<string>(Option113Key); set => SetValue(Option113Key, value); }
		public bool Option114 { get => GetValue<bool>(Option114Key); set => SetValue(Option114Key, value); }
		public string Option115 { get => GetValue<string>(Option115Key); set => SetValue(Option115Key, value); }

		/// <summary>
		/// Only hands the connection manager to the base class. The cached fields keep their type
		/// defaults (false, or the enum's zero value) until InitializeDefaults runs.
		/// </summary>
		public ClientSettings(IClientDataConnectionManager connectionManager) : base(connectionManager)
		{
		}

		/// <summary>
		/// Runs in three phases: register defaults, load the cached fields, and push values into
		/// RenderSettings. The order matters because the loads must come after registration, so
		/// that each key they read already has a default, and the pushes read the freshly loaded
		/// caches.
		/// </summary>
		protected override void InitializeDefaults()
		{
			RegisterDefault<bool>(Option77Key, true);
			RegisterDefault<bool>(Option78Key, false);
			RegisterDefault<int>(Option100Key, 0);
			RegisterDefault<float>(Option80Key, 0.5f);
			RegisterDefault<float>(Option82Key, 16f);
			RegisterDefault<double>(Option83Key, 0.78);
			RegisterDefault<bool>(Option74Key, false);
			RegisterDefault<bool>(Option75Key, true);
			RegisterDefault<bool>(Option76Key, true);
			RegisterDefault<bool>(Option79Key, true);
			RegisterDefault<bool>(Option4Key, true);
			// Uses the static DefaultOption5 as it is when this runs. Because a bool is passed by
			// value, assigning that field later does not change the registered default.
			RegisterDefault<bool>(Option5Key, DefaultOption5);
			RegisterDefault<bool>(Option6Key, true);
			RegisterDefault<bool>(Option7Key, true);
			RegisterDefault<bool>(Option85Key, true);
			RegisterDefault<bool>(Option86Key, true);
			RegisterDefault<float>(Option81Key, 0f);
			RegisterDefault<bool>(Option87Key, false);
			RegisterDefault<bool>(Option88Key, true);
			RegisterDefault<bool>(Option89Key, false);
			RegisterDefault<bool>(Option90Key, true);
			RegisterDefault<bool>(ExtraOptionKey, true);
			RegisterDefault<bool>(Option91Key, true);
			RegisterDefault<bool>(Option92Key, true);
			RegisterDefault<bool>(Option93Key, false);
			// Defaults for the cached enum settings. They are read back into their fields further
			// down, so these values become the getters' results when nothing else is stored.
			RegisterDefault<SyncMode>(Option96Key, SyncMode.Automatic);
			RegisterDefault<Ixlerio.QualityLevel>(Option97Key, Ixlerio.QualityLevel.Default);
			RegisterDefault<DisplayMode>(Option94Key, DisplayMode.Standard);
			RegisterDefault<PanelMode>(Option95Key, PanelMode.Docked);
			RegisterDefault<PanelMode>(Option98Key, PanelMode.Floating);
			RegisterDefault<bool>(Option99Key, true);
			RegisterDefault<bool>(Option101Key, true);
			RegisterDefault<bool>(Option102Key, false);
			// String defaults go through RegisterDefaultReference, and these take their values
			// from other static members at the moment this runs.
			RegisterDefaultReference<string>(Option103Key, WelreLio.Common.ServerDefaults.DefaultRegion);
			// Takes the first entry of Ixlerio.LanguageCatalog.Languages, so that list must have
			// at least one entry when this runs.
			RegisterDefaultReference<string>(Option104Key, Ixlerio.LanguageCatalog.Languages[0]);
			RegisterDefault<WelreLio.Common.ViewSettings.SortMode>(Option105Key, WelreLio.Common.ViewSettings.SortMode.ByName);
			RegisterDefault<bool>(Option73Key, true);
			RegisterDefault<bool>(Option69Key, false);
			RegisterDefault<bool>(Option70Key, true);
			RegisterDefault<int>(Option68Key, 2);
			RegisterDefault<bool>(Option71Key, false);
			// The default value is produced by Decode at the time this runs, the same way the key
			// names are produced.
			RegisterDefaultReference<string>(Option72Key, Decode("ING<c\u001E\u0017N\u000C\u000BV5Ì±ÿô", "\u008FûéºÏ.Ç\u0083mÏ="));
			RegisterDefault<bool>(Option67Key, true);
			// Several string settings register null as their default, so their getters can return
			// null and callers must handle it.
			RegisterDefaultReference<string>(Option66Key, null);
			RegisterDefault<bool>(Option65Key, true);
			RegisterDefault<TextureFormat>(Option27Key, TextureFormat.Automatic);
			RegisterDefault<float>(Option14Key, 1.2f);
			RegisterDefault<float>(Option46Key, 1.6f);
			RegisterDefault<int>(Option47Key, 80);
			RegisterDefault<double>(Option48Key, 5d);
			RegisterDefault<bool>(Option49Key, true);
			RegisterDefault<bool>(Option50Key, true);
			RegisterDefault<bool>(Option51Key, false);
			RegisterDefault<bool>(Option52Key, false);
			RegisterDefault<bool>(Option53Key, false);
			RegisterDefault<Ixlerio.FilterMode>(Option54Key, Ixlerio.FilterMode.Linear);
			RegisterDefault<int>(Option55Key, 75);
			RegisterDefault<bool>(Option56Key, false);
			RegisterDefault<bool>(Option57Key, false);
			RegisterDefault<bool>(Option58Key, true);
			RegisterDefault<bool>(Option59Key, false);
			RegisterDefault<bool>(Option60Key, false);
			// Takes the name of the first font family in Ixlerio.Fonts.FontCatalog.Families, so at
			// least one family must exist when this runs.
			RegisterDefaultReference<string>(Option61Key, Ixlerio.Fonts.FontCatalog.Families[0].Name);
			RegisterDefault<bool>(Option62Key, false);
			RegisterDefault<Ixlerio.ColorProfile>(Option15Key, Ixlerio.ColorProfile.Default);
			RegisterDefault<bool>(Option63Key, true);
			RegisterDefault<bool>(Option16Key, false);
			RegisterDefault<bool>(Option17Key, true);
			RegisterDefault<bool>(Option18Key, true);
			RegisterDefault<bool>(Option64Key, true);
			RegisterDefault<bool>(Option19Key, true);
			RegisterDefault<bool>(Option28Key, true);
			RegisterDefault<bool>(Option29Key, true);
			RegisterDefault<bool>(Option30Key, true);
			RegisterDefault<bool>(Option31Key, false);
			RegisterDefault<bool>(Option32Key, true);
			RegisterDefault<bool>(Option33Key, true);
			RegisterDefault<bool>(Option34Key, true);
			RegisterDefault<bool>(Option35Key, true);
			RegisterDefault<bool>(Option36Key, true);
			RegisterDefault<bool>(Option37Key, false);
			RegisterDefault<bool>(Option38Key, false);
			RegisterDefault<bool>(Option39Key, true);
			RegisterDefault<bool>(Option40Key, true);
			RegisterDefault<bool>(Option41Key, true);
			RegisterDefault<bool>(Option42Key, false);
			RegisterDefault<bool>(Option43Key, false);
			RegisterDefault<bool>(Option44Key, true);
			RegisterDefault<bool>(Option45Key, true);
			RegisterDefault<bool>(Option20Key, true);
			RegisterDefault<bool>(Option26Key, true);
			RegisterDefault<bool>(Option13Key, true);
			RegisterDefault<bool>(Option12Key, true);
			RegisterDefault<bool>(Option11Key, false);
			RegisterDefault<bool>(Option21Key, true);
			RegisterDefault<bool>(Option22Key, false);
			RegisterDefault<bool>(Option23Key, true);
			RegisterDefaultReference<string>(Option24Key, null);
			RegisterDefault<WelreLio.Common.ViewSettings.ZoomMode>(Option25Key, WelreLio.Common.ViewSettings.ZoomMode.FitWidth);
			RegisterDefaultReference<string>(Option9Key, Decode("±¦¿¸\u00AD\u008A\u009B", ""));
			RegisterDefault<int>(Option84Key, 0);
			// The session duration and the session flag get defaults of 0 and false, which is what
			// SessionSeconds and IsSessionActive report before any session has been stored.
			RegisterDefault<int>(SessionSecondsKey, 0);
			RegisterDefaultReference<string>(Option10Key, Decode("]ZK¬¹¾§", "4»$YÕ"));
			RegisterDefault<bool>(SessionActiveKey, false);
			RegisterDefault<bool>(Option3Key, true);
			RegisterDefault<bool>(Option2Key, true);
			RegisterDefaultReference<string>(Option106Key, null);
			RegisterDefaultReference<string>(Option107Key, null);
			RegisterDefault<bool>(Option108Key, false);
			RegisterDefaultReference<string>(Option109Key, null);
			RegisterDefaultReference<string>(Option110Key, null);
			RegisterDefault<bool>(Option111Key, false);
			RegisterDefaultReference<string>(Option112Key, null);
			RegisterDefaultReference<string>(Option113Key, null);
			RegisterDefault<bool>(Option114Key, false);
			RegisterDefaultReference<string>(Option115Key, null);
			// The cached fields are loaded only after all the registrations above, so every key
			// read here already has a default registered.
			_option92 = GetValue<bool>(Option92Key);
			_option94 = GetValue<DisplayMode>(Option94Key);
			_option95 = GetValue<PanelMode>(Option95Key);
			_option98 = GetValue<PanelMode>(Option98Key);
			_option102 = GetValue<bool>(Option102Key);
			_option96 = GetValue<SyncMode>(Option96Key);
			_option97 = GetValue<Ixlerio.QualityLevel>(Option97Key);
			// Copies the current values into RenderSettings once, so the renderer matches the
			// stored settings before any setter runs. The getters are used here, so Option97 comes
			// from the cache loaded just above.
			Ixlerio.RenderSettings.Option46 = Option46;
			Ixlerio.RenderSettings.Option63 = Option63;
			Ixlerio.RenderSettings.Option63Alt = Option63;
			Ixlerio.RenderSettings.Option64 = Option64;
			Ixlerio.RenderSettings.Option19 = Option19;
			Ixlerio.RenderSettings.Option44 = Option44;
			Ixlerio.RenderSettings.Option45 = Option45;
			Ixlerio.RenderSettings.Option73 = Option73;
			// These two RenderSettings fields are given fixed values here, independent of any
			// stored setting.
			Ixlerio.RenderSettings.AlwaysEnabledOption = true;
			Ixlerio.RenderSettings.Option21 = Option21;
			Ixlerio.RenderSettings.AlwaysDisabledOption = false;
			Ixlerio.RenderSettings.Option20 = Option20;
			Ixlerio.RenderSettings.Option38 = Option38;
			Ixlerio.RenderSettings.Option39 = Option39;
			Ixlerio.RenderSettings.Option16 = Option16;
			Ixlerio.RenderSettings.Option103 = Option103;
			Ixlerio.RenderSettings.Option97 = Option97;
		}

		/// <summary>
		/// Key names are computed by Decode during static field initialization. The runtime
		/// completes that step before the first instance is created, so every key is ready before
		/// InitializeDefaults or any property uses it. Changing an encoded literal or its key
		/// argument changes which stored entry the matching property addresses.
		/// </summary>
		private static readonly string Option82Key = Decode("", "");
		private static readonly string Option83Key = Decode("þçùÅÏÃÝÑ¥¨§õ\u008C\u0086\u0084\u0092\u008Dudn~", "ý\u0099&ÐEc");
		private static readonly string Option78Key = Decode("òûõñû×ÉÝÙ¤»á·¾\u0090\u0082\u0084\u0098umcwnPH@\\!3+1(\u000B\u0005\u0004\u001F\u0017ò", "\u0092`á\u00AD.VÞ");
		private static readonly string SessionActiveKey = Decode("QGN)%0;\u0015\u0001\0\u0018SíøàìÎÉÇÛÛ", "");
		private static readonly string Option3Key = Decode("JBI,.-4(\n\u0005\u001FV\u000CóÿâòÔÌÔÚ×«¥¾»\u008D\u009C\u0086\u009B\u0098", "");
		private static readonly string Option2Key = Decode("", "/eof\u0013");
		private static readonly string Option4Key = Decode("tlSFX[^2$;5L\r\u001F\u0011\u0017ééàÿÀÚÌÞØ·", "êEË\u0019¤Uj.ó,");
		private static readonly string Option5Key = Decode("úÒÙÜÞÝ¤¸ºµ\u008FÆ\u008B\u0097\u008Fna|~D", "");
		private static readonly string Option6Key = Decode("VN5 :9\0\u001C\u0006\u0019\u0013ªêçíÏÃÏÇ×®¥µ½", "");
		private static readonly string Option7Key = Decode("", "\u0002§àã\u0084#0ãAÐÅ\u0083Ñ");
		private static readonly string SessionSecondsKey = Decode("¹¯\u0096\u0081\u009D\u0098b~xwq\u0008AUH6;%9*\u000C\u0001\u0016\täëàøù×", "\u009FÔ¶\u00AD¹");
		private static readonly string Option84Key = Decode("\u0099pwb|\u007FB^XWQh>73\u0007\u0004\u0011\u0001\u001B÷ÿúõÏ", "");
		private static readonly string Option10Key = Decode("F^EP*)0,6\t\u0003Z\u0016ëçñçîÓÉÁÉ¨§¡", "~4R\"\u008F°\u0099n;");
		private static readonly string Option9Key = Decode("M6.4<\u0012\u0002\0\u0016\u0019ð¤óíñÂÁÑß\u00A0\u00A0¾¶¬\u008C\u0089\u0080\u008Cg{c~qK", "ING<c\u001E\u0017N\u000C\u000BV5Ì±ÿô");
		private static readonly string Option106Key = Decode("ØÝÓÛ¡¹··\u0083\u0082\u009DÛ\u0089wn`{RFG[X\">0<6\u0014\u0008\u0017\u000Fíûé", "ò½y~w²");
		private static readonly string Option107Key = Decode("YBRX >64\u0002\r\u001CX\u0008÷îàîÏÕÅÜÒ¤®¸ªº\u0085\u0099\u009B\u0089z", "}\u0087m¶\u008FÙì");
		private static readonly string Option108Key = Decode("hmCKQI''32-K\u0019\0\u001Fñúàîä", "Ä>5ßá");
		private static readonly string Option109Key = Decode("foAMWK%)-0/M\u001A\u0003\u0017\u0007ÿìðÿÐÌÃÄ", "V\u000BBr\u0084 \u0015×}Ê");
		private static readonly string Option110Key = Decode("äéÇÏÕÅÛ«¯¶©Ï\u0098\u009D\u0099\u0085|||hU", "Lþ¢¦\\\u0002Í\u00A0s+");
		private static readonly string Option111Key = Decode("°µ«³¹\u0091\u008F\u009F\u009Bet enLRHYJ2%15\u0016\0\u0013\u0016\nìãýèÄÙÚßÏ¡¯", "Ôô$ÒbìÉ\u0013ãåµ·$");
		private static readonly string Option112Key = Decode("òûõñû×ÉÝÙ¤»á¦¯\u008B\u0093\u008B\u008Crm}x|IN", "\u008AÇ´{\r1jö\n\u0097Ë");
		private static readonly string Option113Key = Decode("ãèÄÎÊÄØª¨·ªÎ\u0097\u009C\u009A\u0084}{sjSPAGX", "î\rGP\u0095");
		private static readonly string Option114Key = Decode("ïÔÈÒÞ°¬¾´»\u0096Â\u0086\u0089gjedjJA\\J$&.?<\u0014\u0002\u0019\u001Cù", "");
		private static readonly string Option115Key = Decode("kPLVRL \"0?\u0012F\u000C\u0003\u000EðäÿöÐÂÀÔÕ¢º¸³º\u009F", "");
		private static readonly string Option79Key = Decode("\u0003\u0008äîêäøÊÈ×Êî¤¯¶´\u0086\u009E\u0094\u0080tf}wuWGPHL", "");
		private static readonly string Option103Key = Decode("", "\u0088Q)î\u0080wNµ");
		private static readonly string Option104Key = Decode("\u000FôèòþÐÌÞÔÛ¶â\u00A0ª\u0084\u0084\u0083\u0095\u0095`oxv@FHC\\#.", "");
		/// <summary>
		/// Protected rather than private, so classes that derive from ClientSettings can use this
		/// key.
		/// </summary>
		protected static readonly string ReservedKey = Decode("", "");
		private static readonly string Option105Key = Decode("²»µ±»\u0097\u0089\u009D\u0099gz>cqAC@U3< $9\u0001\u0019", "ûå5«Ï¾\\4mx\u0082F£\u0081");
		private static readonly string Option101Key = Decode("ÐÕËÓÙ±¯¿»º\u0095Ã\u0097\u0094m~t`kUHZH+=9!;", "8±`V4Õ\rª");
		private static readonly string Option65Key = Decode("", "W\u009EÑ/\u0005ìJN");
		private static readonly string Option77Key = Decode("DI'/5%;\u000B\u000F\u0016\t¯éúâòÇÊÂÐ´¦¢¼¦\u0086", "ÞYY¢²\u001AN");
		private static readonly string Option80Key = Decode("^GY%/#=1\u0005\u0008\u0007UãçùúÿÑÅÜÔ²¸ª³¹", "");
		private static readonly string Option74Key = Decode("ÁÊÚ\u00A0¨¦¾\u008C\u008A\u0095\u0084Ðue{lC]DV]-!64\u0015\u001B\u000E\u0005\u0011íøæ", "(?´\u0095\u000B\u009E3");
		private static readonly string Option75Key = Decode("", "");
		private static readonly string Option76Key = Decode("", "`ú*à&");
		private static readonly string Option102Key = Decode("óøôþúÔÈÚØ§ºþ¤¶\u008A\u009B\u009F\u009B`l|qqWMPN(>*\"5\u000B\u001E\u0015\u0011ô", "°\u009FWÛ³M\"Ï;;\rî\u0091");
		private static readonly string Option85Key = Decode("ÞÇÙ¥¯£½±\u0085\u0088\u0087Õ`\u007FcnzBA]U):", "/f\u001Cü´«î\nÆ*");
		private static readonly string Option86Key = Decode("qzjpxVN\\Z%4`40\u0014\u000B\u0008\u000B\u000CîâãïÊÆÅÐÖ±£¡¶\u0088\u0086\u0084\u0098\u009Chi|tD^JXI", "ïY©\u000E\u0090CtØMï¥>\u0087");
		private static readonly string Option81Key = Decode("ßÄØ¢®\u00A0¼\u008E\u0084\u008B\u0086Òpc}lGOZFL\")868", "Ò¢Fó¸¯Å");
		private static readonly string Option87Key = Decode("ùâòøÀÞÖÔ¢\u00AD¼ø³\u008B\u009F\u0097\u008Ahfk\u007F~E_]K", "F¬Ý¸\u0010¢ñ{Á°");
		private static readonly string Option88Key = Decode("FO!-7+\u0005\t\r\u0010\u000F\u00ADëåìþÅÅÙÞ¬½³¸«\u008B\u0098\u009A\u0094f`svjJ^", "");
		private static readonly string Option89Key = Decode("zc}yC_QU!,#y;\u0013\t\u001D\u000EòááòôÇÊÆÖ²", "");
		private static readonly string Option90Key = Decode("EN&,4*:\u0008\u000E\u0011\u0008¬üãòýÊÁÃÛ¢¼»¹²\u0088\u0089\u0093\u008Brn`dsK_WJ", "\u0085sêQ\u009E±");
		private static readonly string ExtraOptionKey = Decode("", "");
		private static readonly string Option91Key = Decode("ÄÉ§¯µ¥»\u008B\u008F\u0096\u0089,zxxiVEQV(&(%", "©\u0017{x\u0013\u0019lö¶º(d*");
		private static readonly string Option92Key = Decode("", "+Ó¾\u0002\u0089Ót");
		private static readonly string Option93Key = Decode("U^V\\$:*8>\u0001\u0018\\\u000EåâåæèÂØÅËÐ¨\u00A0»µ\u0086\u0088\u0089", "\u0096Çh^\u00979Aü}");
		private static readonly string Option94Key = Decode("", "T]´çU\u0094Ö¨÷¸i");
		private static readonly string Option95Key = Decode("", "");
		private static readonly string Option98Key = Decode("x}s{AYWW#\"={(\u0002\r\u0018\u001B\u0010èýæþÑÌÞÃß±¥¼´", "");
		private static readonly string Option96Key = Decode("gl@JVH$&,3.J\u0005\u001D\råôãðò×ÃÞÖÚ¢¹¼´\u0097\u008E\u0098\u0083\u0090g`qh", "%\t\u008FY\u000C¶\u001C1Ðí");
		private static readonly string Option97Key = Decode("ÞÇÙ¥¯£½±\u0085\u0088\u0087Õ`fx{tOCSW+';$7\u000B\u0002\u001C\u000Eäû", "");
		private static readonly string Option99Key = Decode("êÓÍÉÓÏ¡¥±¼\u0093É\u008A\u009A\u008Bjg}xD@\\TJ*>0*,", "Ð\u0080\u001D,ÆÓ\u000C:");
		private static readonly string Option100Key = Decode("", "\u001A&7yëºKµ");
		private static readonly string Option73Key = Decode("O4(2>\u0010\u000C\u001E\u0014\u001Bö¢áÿÑÄÎÕØ±¹¾", "");
		private static readonly string Option69Key = Decode("FO!-7+\u0005\t\r\u0010\u000F\u00ADúðëëÃÚÝÏª¦¥£¸\u008A\u009E\u009E\u009Bv}yyy", "\\\u0085vÝ");
		private static readonly string Option70Key = Decode("AJZ (&>\u000C\n\u0015\u0004PõíàîÄßÆÂÕ«¾¦º\u008F\u008B\u0081\u0087\u008F", "ý\u0084\\RöÊ");
		private static readonly string Option68Key = Decode("", "$ IR\näÇ\u007F\u001D\\\r");
		private static readonly string Option71Key = Decode("", "");
		private static readonly string Option72Key = Decode("lQOW]M##7>\u0011G\u0013\u0002\rñãþþÀÜÊÐÒ¶¦³\u00AD", "Sï\u008AN:³à[");
		private static readonly string Option67Key = Decode("ÂË¥¡«§¹\u008D\u0089\u0094\u008B.tfzkSNWLW3 65\u0003\0\u001C\u0004", "ý[ù_ì\u0017");
		private static readonly string Option66Key = Decode("(-\u0003\u000B\u0011\tççóòí\u008BÈÖÜ\u00A0½£¢°\u008B\u009D\u0097\u009FhdjprHOWK4&<29\u0017", "ÆÕiR¼qèÜ");
		private static readonly string Option46Key = Decode("", "ìC\u001B\u001Ci\u0091ä°!");
		private static readonly string Option47Key = Decode("", "");
		private static readonly string Option48Key = Decode("É²¢¨°®\u0086\u0084\u0092\u009Ds)z}sVMYL\\)!!6\u000C\u001E\u0019\u0013\ní", "~¨X:n");
		private static readonly string Option49Key = Decode("ÚÃÝÙ£¿±µ\u0081\u008C\u0083Ù\u0090iyqhGQ@XL18;5\u0014\u000F\u0007\u0002\tíÿþüÓ", "");
		private static readonly string Option50Key = Decode("r{uq{WI]Y$;a82\u0010\u000E\u0001\u001Cø÷áçè×ÂÞÍØ®¹¸º\u0080\u008C\u009C\u0084", "\u0090æR8Òdw\u0096ìd÷Ã\u008E¾ù¦å");
		private static readonly string Option51Key = Decode("", "ÜÕ7ñ®ß");
		private static readonly string Option52Key = Decode("8=3;\u0001\u0019\u0017\u0017ãâý»òÌÞÔËÚ¾½»©\u0096\u009E\u0095\u0095\u008Anba|J]EER6", "");
		private static readonly string Option53Key = Decode("',\0\n\u0016\u0008äæìóî\u008AÅÝÍ¥´«\u00AD¬\u008C\u0098\u0085\u009EoumpkKCE]O'*1", "");
		private static readonly string Option54Key = Decode("\u0005\u000EæìôêúÈÎÑÈì§¿£»\u0096\u0089\u008B\u008Am{dqqWARN", "ë·!°)âÍR¸\u008AÅ");
		private static readonly string Option55Key = Decode("", "\u009B\u00A0,GY");
		private static readonly string Option56Key = Decode("ÔÙ×ß¥µ«»¿\u0086\u0099ß\u0096oskfy[Z^JK6,3>\u000C\u001C\u001D\u0015\u001B÷êüõÕÍÝ", ")\u0005B4´\u001A$Û");
		private static readonly string Option57Key = Decode("SXT^Z4(:8\u0007\u001A^\u0019\u0011ñéàÿÙØÀÄÉ§¤¼¯\u0085\u0095\u009A\u0081\u0093gd\u007FtOICTN(", "M\u0097wÆö\tÝÕµ\u0089");
		private static readonly string Option58Key = Decode("üáÿÇÍÝÓÓ§®¡÷\u008E\u0088\u009A\u0090\u008FasbvRSFZN*0>6+\u0007\u0001\u0006\u000Eîìã", "îÍäê\u0088Ü\u0091");
		private static readonly string Option59Key = Decode("\nóíéóïÁÅÑÜ³é\u00A0º¨\u0086\u0099\u0094\u0080ph|aqVFEQK.\"!<\n\u001D\u0004\u0016\u001CééüüÂÇÁÂØª¿¡", "°J¶È¹#");
		private static readonly string Option60Key = Decode("L1/7=-\u0003\u0003\u0017\u001Eñ§þøêÀßÖÂ±§½¢³\u0081\u009C\u0082\u0098fmiyoAJQQ4/! ;\u000B\u001E", "®\u00A0L\u00A0wÉ*U");
		private static readonly string Option61Key = Decode("", "ØÚ\rkQ³bV\u0099KzI");
		private static readonly string Option62Key = Decode("ÚÃÝÙ£¿±µ\u0081\u008C\u0083Ù\u0090iyqhGQ@XL1<2=\u0004\u0007\u001D\u001F\u0018êÿóíÉÈÀÙÝ\u00AD®¢»¾\u0096\u0088", "Î.ÙÓÉÉñ");
		private static readonly string Option63Key = Decode("", "ñr\u007Fkñ>î°¯s");
		private static readonly string Option64Key = Decode("mVNT\\2\" 69\u0010D\u0013\u0014\u0016èæ÷îÐÚßÅ", "\u0003Ú«\u0093íÊì");
		private static readonly string Option40Key = Decode("v\u007Fq}G[UY] ?}4\u000E\u001C\n\u0005\u0014êèþìÄÂÚÜÈ¯¯¾¶º\u009E\u009D\u009B\u0089w", "");
		private static readonly string Option41Key = Decode("BK%!+'9\r\t\u0014\u000BQèâàþÑÀÞÔÒ°¨¶¶\u0080\u008A\u008A\u009A\u0092kikjNZ[", "");
		private static readonly string Option42Key = Decode("ïÔÈÒÞ°¬¾´»\u0096Â\u009D\u0095vlc~pF@F^$);\"<\u0007\u0003\u001F\u001CîóýúòÆÒÁ×Í²", "Þe\u0019B§G\u008BÛ");
		private static readonly string Option43Key = Decode("", "");
		private static readonly string Option30Key = Decode("", "\u0003[\u0015ßV¦");
		private static readonly string Option31Key = Decode("", "¿Û\u000B¸\u000B³\u0019");
		private static readonly string Option32Key = Decode("ØÝÓÛ¡¹··\u0083\u0082\u009DÛ\u0092k\u007FwjLN@^O&&4;+\u0007\t\u001E\u001AáìþãêÀÔÇ", "Ø\u008CTî_«¿Ó");
		private static readonly string Option27Key = Decode("lQOW]M##7>\u0011G\u001E\u0018\nàÿàòÎßÆÕÒª", "\u001CèÚ<ß\u000Boüzô56Nv\u0006");
		private static readonly string Option33Key = Decode("\tòâèðîÆÄÒÝÌè£»¯\u0087\u009A\u0099\u0099\u009Djxp~C]DV]-!64\u0015\u001B", "'ØÇ±å/");
		private static readonly string Option34Key = Decode("", "\u008BÐO6Õ\u0004f");
		private static readonly string Option35Key = Decode("", "øRK.\u008F\rF\u0091S");
		private static readonly string Option36Key = Decode("ØÝÓÛ¡¹··\u0083\u0082\u009DÛ\u0092k\u007FwjIIMYI'/$63\u000F\u0003\u001F\u001EæäõùêÌÃÝÉ", "Ý¾t\u0097\u009C£d");
		private static readonly string Option37Key = Decode("", "");
		private static readonly string Option38Key = Decode("", "");
		private static readonly string Option39Key = Decode("diGOUE[+/6)O\u0006\0\u0002\u0018÷þüýÅÕÂÜÒ¦¤¾¶½\u0094\u008C\u009D\u0095oc\u007Fsl", "ÛËsøZ}H\u008A");
		private static readonly string Option44Key = Decode("", "");
		private static readonly string Option45Key = Decode("", "z+!\u0015\"7Ê'¾0Ô");
		private static readonly string Option20Key = Decode("|a\u007FGM]SS'.!w\u0013\n\u000F\u0007\u0008òÿþìúÕ", "¦\u000Bù`õ±l");
		private static readonly string Option26Key = Decode("ùâòøÀÞÖÔ¢\u00AD¼ø¯\u0081\u0085\u0093\u0094hfhztJ@A", "X]'¬±´=ÄÔwö<gë");
		private static readonly string Option28Key = Decode("", "\u0014È¨Þ\u0019Ê");
		private static readonly string Option29Key = Decode("FO!-7+\u0005\t\r\u0010\u000F\u00ADâøüúÈÂÀÞ±º©¤ª\u0080\u0081\u0087\u009Bezg\u007F{KXJJ(&(", "ìr\u00AD)´©\u0085\u0016");
		private static readonly string Option14Key = Decode("\u008Bqow}mCCW^1g>8*\0\u001F\u001F\u0013ïíüæüÇÂÜÞ", "ª\u0089Îø@ç\u009E|");
		private static readonly string Option16Key = Decode("áêúÀÈÆÞ¬ªµ¤ð\u0090\u009F\u0096\u008FlmuemFCA_''=?)\u0005\u0007\u001B\u001Aóóïò", "´¬¸wÉZï\u0001è\u001B");
		private static readonly string Option17Key = Decode("[@\\&\"<02\0\u000F\u0002V\u000Cîâã÷ËÇÛÃß·«¶®\u0091\u0087\u009F\u0083\u008Dre}~N_", "");
		private static readonly string Option18Key = Decode(" %;\u0003\t\u0001\u001Fïëêå³ÖÎÁÍ¯µ«»³\u0097\u008F\u0082\u009Buu}znBDUK\\4\"87", "$Aj\u0080!ñáöaä");
		private static readonly string Option19Key = Decode("µ¾¶¼\u0084\u009A\u008A\u0098\u009E`\u007F=rHOGZT##&5\t\t\u000B\u0006\u0013íâþîúÔ", "");
		private static readonly string Option15Key = Decode("", "");
		private static readonly string Option13Key = Decode("ýæþÄÌÂÒÐ¦©\u00A0ô\u008E\u0098\u008A\u0098\u008Dwcc\u007FS\\FSN+%3:\u0014\u000E\u0018\u0010\u0008ëåäÿ÷ÒÎØÒ¡¢", "\u0011f\u0098}");
		private static readonly string Option12Key = Decode("U^V\\$:*8>\u0001\u0018\\\u0018õóáåðÂÓÜÝÛ¯¬", "");
		private static readonly string Option11Key = Decode("_DX\". <\u000E\u0004\u000B\u0006RçåäúóÃÎØÒ¡¢½¶¦\u008C\u0081\u009A\u0080gz`{{]", "8F\u0007©ÜÇ¯");
		private static readonly string Option21Key = Decode("\u008Ethr~PL^T[6b67\0\u0001\u0003\u0017\u0013àûúöÎÂÀÀÑ¡¯£ªº\u0085\u0082\u0093\u0095j~xwq", "RWíg 4\u0002");
		private static readonly string Option22Key = Decode("x}s{AYWW#\"={5\r\u0019\u0014\n\u000Bêäúð×ÙßÙÛ½¸¡»\u0082\u009C\u008C\u009E\u0094ihgrN]H^I", "");
		private static readonly string Option23Key = Decode("\tòâèðîÆÄÒÝÌè¥½¿\u0087\u0099\u0082\u009E\u0088gyqyCJ[[W+' ", "\u0013Z¤gî{²\u001CñK\u0092Ap");
		private static readonly string Option24Key = Decode("", "ys4)ÀU");
		private static readonly string Option25Key = Decode("", "Úä2m]¦#s\u008F");
		/// <summary>
		/// Public and mutable. InitializeDefaults reads it once, as the default for Option5, and it
		/// is initialized with the other static fields before any instance exists.
		/// </summary>
		public static bool DefaultOption5 = false;
	}
}
