/*
 * Keeps a client's settings as named entries held through the base class, with one typed property
 * for each entry. FillDefaultValues runs in three steps: it writes a default for each key, then
 * copies seven entries into member fields, then pushes a set of current values into
 * global::Ixlerio.SharedSettings. Most properties read and write the store through GetFieldValue
 * and SetFieldValue under a static key. Some setters also copy the new value into SharedSettings,
 * and the cached ones update their field before the store. DecryptText, a per-character XOR,
 * builds the key names and three default strings at run time, and TimerRunning measures elapsed
 * time in memory and stores it in whole seconds.
 */
using System;

using WelreLio.Client.DataConnection;

namespace WelreLio.Client
{
/// <summary>
/// Builds on CMIBrainDataNoFeatures, from which it calls FillFieldValue, FillClassFieldValue,
/// GetFieldValue and SetFieldValue unqualified. It adds its own keys, the properties over them, the
/// in-memory timer start and the pushes into SharedSettings.
/// </summary>
public class CMIBrainData : CMIBrainDataNoFeatures
{
	#region переменн. параметров.
	/// <summary>
	/// UTC instant at which TimerRunning was last set to true, or null when no start is pending. It
	/// is never passed to SetFieldValue, so if the stored TimerRunning is true while this is null,
	/// setting false records 0 rather than an elapsed time.
	/// </summary>
	DateTime? m_dtTimerStart;
	/// <summary>
	/// This field and the six below it are cached copies of stored entries. They are loaded in the
	/// second step of FillDefaultValues and rewritten by their own setters, and their getters
	/// return the field without reading the store.
	/// </summary>
	bool m_bOption67;
	StyleKind m_eStyle;
	ChoiceKind m_ePrimaryChoice;
	LayoutKind m_eLayout;
	/// <summary>
	/// Must be loaded before FillDefaultValues pushes Font into SharedSettings, because the Font
	/// getter returns this field and not the stored entry.
	/// </summary>
	global::Ixlerio.FontKind m_eFont;
	ChoiceKind m_eSecondaryChoice;
	bool m_bOption71;
	#endregion

	/// <summary>
	/// Read once for each FillDefaultValues call and passed by value. Assigning it before a fill
	/// changes the default that fill writes, and assigning it later leaves entries that are already
	/// filled unchanged.
	/// </summary>
	public static bool Option04Default = false;

	#region конструктор
	/// <summary>
	/// Does no work of its own: the connection manager goes straight to the base constructor.
	/// </summary>
	public CMIBrainData(IClientDataConnectionManager cClientDataConnectionManager) : base(cClientDataConnectionManager)
	{
	}
	#endregion

	/// <summary>
	/// The three steps must stay in this order. The cache step reads back what the fill step wrote,
	/// and the push step goes through property getters, some of which return the cached fields.
	/// </summary>
	protected override void FillDefaultValues()
	{
		FillFieldValue(KeyOption58, true);
		FillFieldValue(KeyOption59, false);
		// Each literal's type matches the type the property reads back: int 0 for Number11, float
		// 0.5f and 16.0f for Number06 and Number08, and double 0.78 for Number09. Keep the
		// suffixes in step with the property types when editing.
		FillFieldValue(KeyNumber11, 0);
		FillFieldValue(KeyNumber06, 0.5f);
		FillFieldValue(KeyNumber08, 16.0f);
		FillFieldValue(KeyNumber09, 0.78);
		FillFieldValue(KeyOption55, false);
		FillFieldValue(KeyOption56, true);
		FillFieldValue(KeyOption57, true);
		FillFieldValue(KeyOption60, true);
		FillFieldValue(KeyOption03, true);
		// The default comes from the mutable static Option04Default at the moment of this call,
		// not from a fixed literal.
		FillFieldValue(KeyOption04, Option04Default);
		FillFieldValue(KeyOption05, true);
		FillFieldValue(KeyOption06, false);
		FillFieldValue(KeyOption61, true);
		FillFieldValue(KeyOption62, true);
		FillFieldValue(KeyNumber07, 0.0f);
		FillFieldValue(KeyOption63, false);
		FillFieldValue(KeyOption64, false);
		FillFieldValue(KeyOption65, true);
		// No property in this class reads or writes KeyExtraOption; it is only seeded here.
		FillFieldValue(KeyExtraOption, true);
		FillFieldValue(KeyOption66, true);
		FillFieldValue(KeyOption67, true);
		FillFieldValue(KeyOption68, false);
		FillFieldValue(KeyLayout, LayoutKind.Standard);
		// default(FontKind) is the enum's zero value, whichever member carries it.
		FillFieldValue(KeyFont, default(global::Ixlerio.FontKind));
		FillFieldValue(KeyStyle, StyleKind.Standard);
		FillFieldValue(KeyPrimaryChoice, ChoiceKind.Primary);
		FillFieldValue(KeySecondaryChoice, ChoiceKind.Secondary);
		FillFieldValue(KeyOption69, true);
		FillFieldValue(KeyOption70, true);
		FillFieldValue(KeyOption71, false);
		// Text05 starts from the shared default text and is later pushed into SharedSettings;
		// Text06 starts from the first entry of KnownValues.Names.
		FillClassFieldValue<string>(KeyText05, WelreLio.Core.DefaultValues.DefaultText);
		FillClassFieldValue<string>(KeyText06, global::Ixlerio.KnownValues.Names[0]);
		// Mode is stored as the nested ModeKind enum, and the Mode property reads it back with the
		// same type.
		FillFieldValue(KeyMode, WelreLio.Core.ModeSettings.ModeKind.Extended);
		FillFieldValue(KeyOption54, true);
		FillFieldValue(KeyOption51, false);
		FillFieldValue(KeyOption52, true);
		FillFieldValue(KeyOption53, false);
		// This default string is produced by DecryptText each time FillDefaultValues runs, not
		// once during type initialization as the keys are.
		FillClassFieldValue<string>(KeyText04, DecryptText("Åº³¨÷\u0092«Â\u0090\u009F#BY\"rK", ""));
		FillFieldValue(KeyOption50, true);
		// Text03, and Text07 to Text12 further down, are seeded with null rather than with text.
		FillClassFieldValue<string>(KeyText03, null);
		FillFieldValue(KeyOption49, true);
		FillFieldValue(KeyView, ViewKind.Standard);
		FillFieldValue(KeyNumber01, 1.2f);
		FillFieldValue(KeyNumber02, 1.6f);
		// Number03 and Number05 are int entries, and Number04 is a double entry, hence 5.0 without
		// a suffix.
		FillFieldValue(KeyNumber03, 80);
		FillFieldValue(KeyNumber04, 5.0);
		FillFieldValue(KeyOption37, true);
		FillFieldValue(KeyOption38, true);
		FillFieldValue(KeyOption39, false);
		FillFieldValue(KeyOption40, false);
		FillFieldValue(KeyOption41, false);
		FillFieldValue(KeyAnchor, global::Ixlerio.AnchorKind.Center);
		FillFieldValue(KeyNumber05, 75);
		FillFieldValue(KeyOption42, false);
		FillFieldValue(KeyOption43, false);
		FillFieldValue(KeyOption44, true);
		FillFieldValue(KeyOption45, false);
		FillFieldValue(KeyOption46, false);
		// default(FillKind) is the enum's zero value, as with the font above.
		FillFieldValue(KeyFill, default(global::Ixlerio.FillKind));
		FillFieldValue(KeyOption47, true);
		FillFieldValue(KeyOption10, false);
		FillFieldValue(KeyOption11, true);
		FillFieldValue(KeyOption12, true);
		FillFieldValue(KeyOption48, true);
		FillFieldValue(KeyOption13, true);
		FillFieldValue(KeyOption19, true);
		FillFieldValue(KeyOption20, true);
		FillFieldValue(KeyOption21, true);
		FillFieldValue(KeyOption22, false);
		FillFieldValue(KeyOption23, true);
		FillFieldValue(KeyOption24, true);
		FillFieldValue(KeyOption25, true);
		FillFieldValue(KeyOption26, true);
		FillFieldValue(KeyOption27, true);
		FillFieldValue(KeyOption28, false);
		FillFieldValue(KeyOption29, false);
		FillFieldValue(KeyOption30, true);
		FillFieldValue(KeyOption31, true);
		FillFieldValue(KeyOption32, true);
		FillFieldValue(KeyOption33, false);
		FillFieldValue(KeyOption34, false);
		FillFieldValue(KeyOption35, true);
		FillFieldValue(KeyOption36, true);
		FillFieldValue(KeyOption14, true);
		FillFieldValue(KeyOption18, true);
		FillFieldValue(KeyOption09, true);
		FillFieldValue(KeyOption08, true);
		FillFieldValue(KeyOption07, false);
		FillFieldValue(KeyOption15, true);
		FillFieldValue(KeyOption16, false);
		FillFieldValue(KeyOption17, true);
		FillClassFieldValue<string>(KeyText01, DecryptText("SDAVO¨½", ""));
		FillFieldValue(KeyNumber10, 0);
		// Apart from this default, only the TimerRunning setter writes KeyTimerSeconds in this
		// class.
		FillFieldValue(KeyTimerSeconds, 0);
		FillClassFieldValue<string>(KeyText02, DecryptText("", "¥4G~If\u0012ÁÂ"));
		// Filled directly rather than through the TimerRunning setter, so no start instant is
		// recorded by the fill.
		FillFieldValue(KeyTimerRunning, false);
		FillFieldValue(KeyOption02, true);
		FillFieldValue(KeyOption01, true);
		FillClassFieldValue<string>(KeyText07, null);
		FillClassFieldValue<string>(KeyText08, null);
		FillFieldValue(KeyOption72, false);
		FillClassFieldValue<string>(KeyText09, null);
		FillClassFieldValue<string>(KeyText10, null);
		FillFieldValue(KeyOption73, false);
		FillClassFieldValue<string>(KeyText11, null);
		FillClassFieldValue<string>(KeyText12, null);

		// Values are read back through GetFieldValue rather than copied from the literals above,
		// so each cached field matches what the store holds after filling.
		m_bOption67 = GetFieldValue<bool>(KeyOption67);
		m_eStyle = GetFieldValue<StyleKind>(KeyStyle);
		m_ePrimaryChoice = GetFieldValue<ChoiceKind>(KeyPrimaryChoice);
		m_eSecondaryChoice = GetFieldValue<ChoiceKind>(KeySecondaryChoice);
		m_bOption71 = GetFieldValue<bool>(KeyOption71);
		m_eLayout = GetFieldValue<LayoutKind>(KeyLayout);
		m_eFont = GetFieldValue<global::Ixlerio.FontKind>(KeyFont);

		// At this point these getters return the defaults just filled. Most of these shared slots
		// are kept current afterwards by the matching property setters.
		global::Ixlerio.SharedSettings.Number02 = Number02;
		// One stored entry, Option47, feeds two shared slots with the same value.
		global::Ixlerio.SharedSettings.Option47A = Option47;
		global::Ixlerio.SharedSettings.Option47B = Option47;
		global::Ixlerio.SharedSettings.Option48 = Option48;
		global::Ixlerio.SharedSettings.Option13 = Option13;
		global::Ixlerio.SharedSettings.Option35 = Option35;
		global::Ixlerio.SharedSettings.Option36 = Option36;
		global::Ixlerio.SharedSettings.Option54 = Option54;
		// FixedOptionA and FixedOptionB get constants, not stored values, and no property in this
		// class changes them.
		global::Ixlerio.SharedSettings.FixedOptionA = true;
		global::Ixlerio.SharedSettings.Option15 = Option15;
		global::Ixlerio.SharedSettings.FixedOptionB = false;
		global::Ixlerio.SharedSettings.Option14 = Option14;
		global::Ixlerio.SharedSettings.Option29 = Option29;
		global::Ixlerio.SharedSettings.Option30 = Option30;
		global::Ixlerio.SharedSettings.Option10 = Option10;
		global::Ixlerio.SharedSettings.Text05 = Text05;
		// Relies on the cache step above, since Font returns m_eFont.
		global::Ixlerio.SharedSettings.Font = Font;
	}

	#region /////////////////////////////////////////
	/// <summary>
	/// Besides storing the flag, this property times a run: true records a start instant, and false
	/// turns the time since that start into TimerSeconds.
	/// </summary>
	public bool TimerRunning
	{
		get { return GetFieldValue<bool>(KeyTimerRunning); }
		set
		{
			// Setting true restarts the measurement even when a run is already in progress.
			// TimerSeconds keeps its previous value until the next stop.
			if (value)
			{
				// UtcNow keeps the measurement free of time zone and daylight-saving shifts.
				m_dtTimerStart = DateTime.UtcNow;
			}
			else if (m_dtTimerStart.HasValue)
			{
				// The int cast truncates toward zero, so a run of 90.7 seconds stores 90 and a run
				// of 0.4 seconds stores 0. Clearing the start afterwards sends a second false into
				// the zero branch below.
				TimeSpan tsElapsed = DateTime.UtcNow - m_dtTimerStart.Value;
				SetFieldValue(KeyTimerSeconds, (int)tsElapsed.TotalSeconds);
				m_dtTimerStart = null;
			}
			else
			{
				// Stopping with no start recorded on this instance, for example false set twice in
				// a row, stores 0.
				SetFieldValue(KeyTimerSeconds, 0);
			}
			// In every branch the flag is written last, after any change to TimerSeconds.
			SetFieldValue(KeyTimerRunning, value);
		}
	}

	/// <summary>
	/// Properties with a bare get/set pair like this one keep no state of their own. The getter
	/// reads the store under the key and the setter writes it, with no range, null or change
	/// checks.
	/// </summary>
	public bool Option01
	{
		get { return GetFieldValue<bool>(KeyOption01); }
		set { SetFieldValue(KeyOption01, value); }
	}

	public bool Option02
	{
		get { return GetFieldValue<bool>(KeyOption02); }
		set { SetFieldValue(KeyOption02, value); }
	}

	public bool Option03
	{
		get { return GetFieldValue<bool>(KeyOption03); }
		set { SetFieldValue(KeyOption03, value); }
	}

	public bool Option04
	{
		get { return GetFieldValue<bool>(KeyOption04); }
		set { SetFieldValue(KeyOption04, value); }
	}

	public bool Option05
	{
		get { return GetFieldValue<bool>(KeyOption05); }
		set { SetFieldValue(KeyOption05, value); }
	}

	public bool Option06
	{
		get { return GetFieldValue<bool>(KeyOption06); }
		set { SetFieldValue(KeyOption06, value); }
	}

	/// <summary>
	/// Read-only: the value changes only through the TimerRunning setter or the default fill.
	/// </summary>
	public int TimerSeconds
	{
		get { return GetFieldValue<int>(KeyTimerSeconds); }
	}

	/// <summary>
	/// Its default is produced by DecryptText during FillDefaultValues.
	/// </summary>
	public string Text01
	{
		get { return GetFieldValue<string>(KeyText01); }
		set { SetFieldValue(KeyText01, value); }
	}

	public string Text02
	{
		get { return GetFieldValue<string>(KeyText02); }
		set { SetFieldValue(KeyText02, value); }
	}

	public bool Option07
	{
		get { return GetFieldValue<bool>(KeyOption07); }
		set { SetFieldValue(KeyOption07, value); }
	}

	public bool Option08
	{
		get { return GetFieldValue<bool>(KeyOption08); }
		set { SetFieldValue(KeyOption08, value); }
	}

	public bool Option09
	{
		get { return GetFieldValue<bool>(KeyOption09); }
		set { SetFieldValue(KeyOption09, value); }
	}

	/// <summary>
	/// Float entry with default 1.2f; the getter reads it as float.
	/// </summary>
	public float Number01
	{
		get { return GetFieldValue<float>(KeyNumber01); }
		set { SetFieldValue(KeyNumber01, value); }
	}

	public global::Ixlerio.FillKind Fill
	{
		get { return GetFieldValue<global::Ixlerio.FillKind>(KeyFill); }
		set { SetFieldValue(KeyFill, value); }
	}

	/// <summary>
	/// Setters that also assign SharedSettings write the store first and the shared slot second, so
	/// both hold the new value once the setter returns. Writing the key through SetFieldValue
	/// directly leaves the shared slot as it was.
	/// </summary>
	public bool Option10
	{
		get { return GetFieldValue<bool>(KeyOption10); }
		set { SetFieldValue(KeyOption10, value); global::Ixlerio.SharedSettings.Option10 = value; }
	}

	/// <summary>
	/// This shared slot is assigned here but not in FillDefaultValues, so it only takes a value
	/// once this setter runs.
	/// </summary>
	public bool Option11
	{
		get { return GetFieldValue<bool>(KeyOption11); }
		set { SetFieldValue(KeyOption11, value); global::Ixlerio.SharedSettings.Option11 = value; }
	}

	public bool Option12
	{
		get { return GetFieldValue<bool>(KeyOption12); }
		set { SetFieldValue(KeyOption12, value); }
	}

	public bool Option13
	{
		get { return GetFieldValue<bool>(KeyOption13); }
		set { SetFieldValue(KeyOption13, value); global::Ixlerio.SharedSettings.Option13 = value; }
	}

	public bool Option14
	{
		get { return GetFieldValue<bool>(KeyOption14); }
		set { SetFieldValue(KeyOption14, value); global::Ixlerio.SharedSettings.Option14 = value; }
	}

	public bool Option15
	{
		get { return GetFieldValue<bool>(KeyOption15); }
		set { SetFieldValue(KeyOption15, value); global::Ixlerio.SharedSettings.Option15 = value; }
	}

	public bool Option16
	{
		get { return GetFieldValue<bool>(KeyOption16); }
		set { SetFieldValue(KeyOption16, value); }
	}

	public bool Option17
	{
		get { return GetFieldValue<bool>(KeyOption17); }
		set { SetFieldValue(KeyOption17, value); }
	}

	public bool Option18
	{
		get { return GetFieldValue<bool>(KeyOption18); }
		set { SetFieldValue(KeyOption18, value); }
	}

	/// <summary>
	/// Default ViewKind.Standard, set during the fill.
	/// </summary>
	public ViewKind View
	{
		get { return GetFieldValue<ViewKind>(KeyView); }
		set { SetFieldValue(KeyView, value); }
	}

	public bool Option19
	{
		get { return GetFieldValue<bool>(KeyOption19); }
		set { SetFieldValue(KeyOption19, value); }
	}

	public bool Option20
	{
		get { return GetFieldValue<bool>(KeyOption20); }
		set { SetFieldValue(KeyOption20, value); }
	}

	public bool Option21
	{
		get { return GetFieldValue<bool>(KeyOption21); }
		set { SetFieldValue(KeyOption21, value); }
	}

	public bool Option22
	{
		get { return GetFieldValue<bool>(KeyOption22); }
		set { SetFieldValue(KeyOption22, value); }
	}

	public bool Option23
	{
		get { return GetFieldValue<bool>(KeyOption23); }
		set { SetFieldValue(KeyOption23, value); }
	}

	public bool Option24
	{
		get { return GetFieldValue<bool>(KeyOption24); }
		set { SetFieldValue(KeyOption24, value); }
	}

	public bool Option25
	{
		get { return GetFieldValue<bool>(KeyOption25); }
		set { SetFieldValue(KeyOption25, value); }
	}

	public bool Option26
	{
		get { return GetFieldValue<bool>(KeyOption26); }
		set { SetFieldValue(KeyOption26, value); }
	}

	public bool Option27
	{
		get { return GetFieldValue<bool>(KeyOption27); }
		set { SetFieldValue(KeyOption27, value); }
	}

	public bool Option28
	{
		get { return GetFieldValue<bool>(KeyOption28); }
		set { SetFieldValue(KeyOption28, value); }
	}

	/// <summary>
	/// Mirrors into SharedSettings.Option29, which FillDefaultValues also pushes at startup.
	/// </summary>
	public bool Option29
	{
		get { return GetFieldValue<bool>(KeyOption29); }
		set { SetFieldValue(KeyOption29, value); global::Ixlerio.SharedSettings.Option29 = value; }
	}

	public bool Option30
	{
		get { return GetFieldValue<bool>(KeyOption30); }
		set { SetFieldValue(KeyOption30, value); global::Ixlerio.SharedSettings.Option30 = value; }
	}

	public bool Option31
	{
		get { return GetFieldValue<bool>(KeyOption31); }
		set { SetFieldValue(KeyOption31, value); }
	}

	public bool Option32
	{
		get { return GetFieldValue<bool>(KeyOption32); }
		set { SetFieldValue(KeyOption32, value); }
	}

	public bool Option33
	{
		get { return GetFieldValue<bool>(KeyOption33); }
		set { SetFieldValue(KeyOption33, value); }
	}

	public bool Option34
	{
		get { return GetFieldValue<bool>(KeyOption34); }
		set { SetFieldValue(KeyOption34, value); }
	}

	public bool Option35
	{
		get { return GetFieldValue<bool>(KeyOption35); }
		set { SetFieldValue(KeyOption35, value); global::Ixlerio.SharedSettings.Option35 = value; }
	}

	public bool Option36
	{
		get { return GetFieldValue<bool>(KeyOption36); }
		set { SetFieldValue(KeyOption36, value); global::Ixlerio.SharedSettings.Option36 = value; }
	}

	/// <summary>
	/// Float entry that is mirrored into SharedSettings.Number02. It is the first value
	/// FillDefaultValues pushes, with default 1.6f.
	/// </summary>
	public float Number02
	{
		get { return GetFieldValue<float>(KeyNumber02); }
		set { SetFieldValue(KeyNumber02, value); global::Ixlerio.SharedSettings.Number02 = value; }
	}

	/// <summary>
	/// Int entry with default 80, returned unchanged with no clamping.
	/// </summary>
	public int Number03
	{
		get { return GetFieldValue<int>(KeyNumber03); }
		set { SetFieldValue(KeyNumber03, value); }
	}

	/// <summary>
	/// Double entry with default 5.0, so the getter's type is double, not float.
	/// </summary>
	public double Number04
	{
		get { return GetFieldValue<double>(KeyNumber04); }
		set { SetFieldValue(KeyNumber04, value); }
	}

	public bool Option37
	{
		get { return GetFieldValue<bool>(KeyOption37); }
		set { SetFieldValue(KeyOption37, value); }
	}

	public bool Option38
	{
		get { return GetFieldValue<bool>(KeyOption38); }
		set { SetFieldValue(KeyOption38, value); }
	}

	public bool Option39
	{
		get { return GetFieldValue<bool>(KeyOption39); }
		set { SetFieldValue(KeyOption39, value); }
	}

	public bool Option40
	{
		get { return GetFieldValue<bool>(KeyOption40); }
		set { SetFieldValue(KeyOption40, value); }
	}

	public bool Option41
	{
		get { return GetFieldValue<bool>(KeyOption41); }
		set { SetFieldValue(KeyOption41, value); }
	}

	public global::Ixlerio.AnchorKind Anchor
	{
		get { return (global::Ixlerio.AnchorKind)GetFieldValue<int>(KeyAnchor); }
		set { SetFieldValue(KeyAnchor, value); }
	}

	/// <summary>
	/// Int entry with default 75.
	/// </summary>
	public int Number05
	{
		get { return GetFieldValue<int>(KeyNumber05); }
		set { SetFieldValue(KeyNumber05, value); }
	}

	public bool Option42
	{
		get { return GetFieldValue<bool>(KeyOption42); }
		set { SetFieldValue(KeyOption42, value); }
	}

	public bool Option43
	{
		get { return GetFieldValue<bool>(KeyOption43); }
		set { SetFieldValue(KeyOption43, value); }
	}

	public bool Option44
	{
		get { return GetFieldValue<bool>(KeyOption44); }
		set { SetFieldValue(KeyOption44, value); }
	}

	public bool Option45
	{
		get { return GetFieldValue<bool>(KeyOption45); }
		set { SetFieldValue(KeyOption45, value); }
	}

	public bool Option46
	{
		get { return GetFieldValue<bool>(KeyOption46); }
		set { SetFieldValue(KeyOption46, value); }
	}

	/// <summary>
	/// The store is written first, then both shared slots get the same value, matching what
	/// FillDefaultValues pushes into them.
	/// </summary>
	public bool Option47
	{
		get { return GetFieldValue<bool>(KeyOption47); }
		set
		{
			SetFieldValue(KeyOption47, value);
			global::Ixlerio.SharedSettings.Option47A = value;
			global::Ixlerio.SharedSettings.Option47B = value;
		}
	}

	/// <summary>
	/// Mirrored into SharedSettings.Option48 like the other shared options.
	/// </summary>
	public bool Option48
	{
		get { return GetFieldValue<bool>(KeyOption48); }
		set { SetFieldValue(KeyOption48, value); global::Ixlerio.SharedSettings.Option48 = value; }
	}

	public bool Option49
	{
		get { return GetFieldValue<bool>(KeyOption49); }
		set { SetFieldValue(KeyOption49, value); }
	}

	/// <summary>
	/// Default null; this getter can return null until a value is set.
	/// </summary>
	public string Text03
	{
		get { return GetFieldValue<string>(KeyText03); }
		set { SetFieldValue(KeyText03, value); }
	}

	public bool Option50
	{
		get { return GetFieldValue<bool>(KeyOption50); }
		set { SetFieldValue(KeyOption50, value); }
	}

	public bool Option51
	{
		get { return GetFieldValue<bool>(KeyOption51); }
		set { SetFieldValue(KeyOption51, value); }
	}

	public bool Option52
	{
		get { return GetFieldValue<bool>(KeyOption52); }
		set { SetFieldValue(KeyOption52, value); }
	}

	public bool Option53
	{
		get { return GetFieldValue<bool>(KeyOption53); }
		set { SetFieldValue(KeyOption53, value); }
	}

	/// <summary>
	/// Default built by DecryptText during the fill.
	/// </summary>
	public string Text04
	{
		get { return GetFieldValue<string>(KeyText04); }
		set { SetFieldValue(KeyText04, value); }
	}

	/// <summary>
	/// Mirrored into SharedSettings.Option54, which FillDefaultValues also pushes.
	/// </summary>
	public bool Option54
	{
		get { return GetFieldValue<bool>(KeyOption54); }
		set { SetFieldValue(KeyOption54, value); global::Ixlerio.SharedSettings.Option54 = value; }
	}

	public bool Option55
	{
		get { return GetFieldValue<bool>(KeyOption55); }
		set { SetFieldValue(KeyOption55, value); }
	}

	public bool Option56
	{
		get { return GetFieldValue<bool>(KeyOption56); }
		set { SetFieldValue(KeyOption56, value); }
	}

	public bool Option57
	{
		get { return GetFieldValue<bool>(KeyOption57); }
		set { SetFieldValue(KeyOption57, value); }
	}

	public bool Option58
	{
		get { return GetFieldValue<bool>(KeyOption58); }
		set { SetFieldValue(KeyOption58, value); }
	}

	public bool Option59
	{
		get { return GetFieldValue<bool>(KeyOption59); }
		set { SetFieldValue(KeyOption59, value); }
	}

	public bool Option60
	{
		get { return GetFieldValue<bool>(KeyOption60); }
		set { SetFieldValue(KeyOption60, value); }
	}

	public float Number06
	{
		get { return GetFieldValue<float>(KeyNumber06); }
		set { SetFieldValue(KeyNumber06, value); }
	}

	public float Number07
	{
		get { return GetFieldValue<float>(KeyNumber07); }
		set { SetFieldValue(KeyNumber07, value); }
	}

	public float Number08
	{
		get { return GetFieldValue<float>(KeyNumber08); }
		set { SetFieldValue(KeyNumber08, value); }
	}

	/// <summary>
	/// Double entry with default 0.78.
	/// </summary>
	public double Number09
	{
		get { return GetFieldValue<double>(KeyNumber09); }
		set { SetFieldValue(KeyNumber09, value); }
	}

	/// <summary>
	/// Int entry with default 0.
	/// </summary>
	public int Number10
	{
		get { return GetFieldValue<int>(KeyNumber10); }
		set { SetFieldValue(KeyNumber10, value); }
	}

	public bool Option61
	{
		get { return GetFieldValue<bool>(KeyOption61); }
		set { SetFieldValue(KeyOption61, value); }
	}

	public bool Option62
	{
		get { return GetFieldValue<bool>(KeyOption62); }
		set { SetFieldValue(KeyOption62, value); }
	}

	public bool Option63
	{
		get { return GetFieldValue<bool>(KeyOption63); }
		set { SetFieldValue(KeyOption63, value); }
	}

	public bool Option64
	{
		get { return GetFieldValue<bool>(KeyOption64); }
		set { SetFieldValue(KeyOption64, value); }
	}

	public bool Option65
	{
		get { return GetFieldValue<bool>(KeyOption65); }
		set { SetFieldValue(KeyOption65, value); }
	}

	public bool Option66
	{
		get { return GetFieldValue<bool>(KeyOption66); }
		set { SetFieldValue(KeyOption66, value); }
	}

	/// <summary>
	/// Cached pattern: the field is written first, then the store. The getter never consults the
	/// store, so it reports the last value set here or loaded in FillDefaultValues.
	/// </summary>
	public bool Option67
	{
		get { return m_bOption67; }
		set { m_bOption67 = value; SetFieldValue(KeyOption67, value); }
	}

	public bool Option68
	{
		get { return GetFieldValue<bool>(KeyOption68); }
		set { SetFieldValue(KeyOption68, value); }
	}

	/// <summary>
	/// Same cached pattern as Option67, over KeyStyle.
	/// </summary>
	public StyleKind Style
	{
		get { return m_eStyle; }
		set { m_eStyle = value; SetFieldValue(KeyStyle, value); }
	}

	/// <summary>
	/// Cached the same way; its default is ChoiceKind.Primary, while SecondaryChoice defaults to
	/// ChoiceKind.Secondary.
	/// </summary>
	public ChoiceKind PrimaryChoice
	{
		get { return m_ePrimaryChoice; }
		set { m_ePrimaryChoice = value; SetFieldValue(KeyPrimaryChoice, value); }
	}

	public LayoutKind Layout
	{
		get { return m_eLayout; }
		set { m_eLayout = value; SetFieldValue(KeyLayout, value); }
	}

	/// <summary>
	/// Combines both patterns. It updates the cached field, then the store, then
	/// SharedSettings.Font, so all three agree once the setter returns.
	/// </summary>
	public global::Ixlerio.FontKind Font
	{
		get { return m_eFont; }
		set
		{
			m_eFont = value;
			SetFieldValue(KeyFont, value);
			global::Ixlerio.SharedSettings.Font = value;
		}
	}

	public ChoiceKind SecondaryChoice
	{
		get { return m_eSecondaryChoice; }
		set { m_eSecondaryChoice = value; SetFieldValue(KeySecondaryChoice, value); }
	}

	public bool Option69
	{
		get { return GetFieldValue<bool>(KeyOption69); }
		set { SetFieldValue(KeyOption69, value); }
	}

	/// <summary>
	/// Int entry with default 0.
	/// </summary>
	public int Number11
	{
		get { return GetFieldValue<int>(KeyNumber11); }
		set { SetFieldValue(KeyNumber11, value); }
	}

	public bool Option70
	{
		get { return GetFieldValue<bool>(KeyOption70); }
		set { SetFieldValue(KeyOption70, value); }
	}

	/// <summary>
	/// Cached pattern again, with default false.
	/// </summary>
	public bool Option71
	{
		get { return m_bOption71; }
		set { m_bOption71 = value; SetFieldValue(KeyOption71, value); }
	}

	/// <summary>
	/// String mirrored into SharedSettings.Text05, which the fill also pushes. A null assigned here
	/// is passed on to both the store and the shared slot unchanged.
	/// </summary>
	public string Text05
	{
		get { return GetFieldValue<string>(KeyText05); }
		set { SetFieldValue(KeyText05, value); global::Ixlerio.SharedSettings.Text05 = value; }
	}

	/// <summary>
	/// Plain string entry seeded from KnownValues.Names.
	/// </summary>
	public string Text06
	{
		get { return GetFieldValue<string>(KeyText06); }
		set { SetFieldValue(KeyText06, value); }
	}

	/// <summary>
	/// Stored and read as ModeKind; default Extended.
	/// </summary>
	public WelreLio.Core.ModeSettings.ModeKind Mode
	{
		get { return GetFieldValue<WelreLio.Core.ModeSettings.ModeKind>(KeyMode); }
		set { SetFieldValue(KeyMode, value); }
	}

	/// <summary>
	/// Text07 to Text12 all start as null; Option72 and Option73 between them start as false.
	/// </summary>
	public string Text07
	{
		get { return GetFieldValue<string>(KeyText07); }
		set { SetFieldValue(KeyText07, value); }
	}

	public string Text08
	{
		get { return GetFieldValue<string>(KeyText08); }
		set { SetFieldValue(KeyText08, value); }
	}

	public bool Option72
	{
		get { return GetFieldValue<bool>(KeyOption72); }
		set { SetFieldValue(KeyOption72, value); }
	}

	public string Text09
	{
		get { return GetFieldValue<string>(KeyText09); }
		set { SetFieldValue(KeyText09, value); }
	}

	public string Text10
	{
		get { return GetFieldValue<string>(KeyText10); }
		set { SetFieldValue(KeyText10, value); }
	}

	public bool Option73
	{
		get { return GetFieldValue<bool>(KeyOption73); }
		set { SetFieldValue(KeyOption73, value); }
	}

	public string Text11
	{
		get { return GetFieldValue<string>(KeyText11); }
		set { SetFieldValue(KeyText11, value); }
	}

	/// <summary>
	/// Last of the plain string entries, default null.
	/// </summary>
	public string Text12
	{
		get { return GetFieldValue<string>(KeyText12); }
		set { SetFieldValue(KeyText12, value); }
	}
	#endregion

	/// <summary>
	/// Builds a seed from the first four characters of strKey, then XORs each character of strText
	/// with (seed + 7·i) mod 255. Because % binds tighter than ^, the mask is 0 to 254, so only the
	/// low eight bits of each character change. Example: a seed of 300 gives masks 45, 52 and 59 at
	/// positions 0, 1 and 2. Calling it again on its own output with the same key restores the
	/// input, and the result always has the length of strText.
	/// </summary>
	private static string DecryptText(string strText, string strKey)
	{
		// The four characters add up as int, and the char cast keeps the sum modulo 65536. For
		// example, a sum of 70000 becomes a seed of 4464.
		char cSeed = (char)(strKey[0] + strKey[1] + strKey[2] + strKey[3]);
		char[] acChars = strText.ToCharArray();
		for (int i = 0; i < acChars.Length; i++)
		{
			// cSeed is promoted to int before adding i * 7, so the mask grows by 7 per position
			// before the mod 255 wraps it.
			acChars[i] = (char)(acChars[i] ^ (cSeed + i * 7) % 255);
		}
		return new string(acChars);
	}

	#region ключи
	/// <summary>
	/// Each key is computed once, during type initialization in declaration order, by DecryptText.
	/// The results name the store entries that FillDefaultValues and the properties use, so
	/// changing either argument of a call changes which entry that key addresses.
	/// </summary>
	private static readonly string KeyNumber08 = DecryptText("ïÔÈÒÞ°¬¾´»\u0096Â\u0095\u0095l}c~d@", "¯³nÍE");
	private static readonly string KeyNumber09 = DecryptText("¹¢²¸\u0080\u009E\u0096\u0094alc9pJXVI2!53", "³¼\u000CMÏÓ^");
	private static readonly string KeyOption59 = DecryptText("", "¶\u0086{5t\u0007ØX");
	private static readonly string KeyTimerRunning = DecryptText("ÒÊ±¤¦µ¼\u0090\u0082\u009D\u0097/a|dhJE[W'", "w÷\u0090³»:");
	private static readonly string KeyOption02 = DecryptText("g}dwKJQCW*\"})\u0014\u001A\u0019\u001F\u000BáïÿðÎÎÃÔÐ·£¼½", "e?\u008BÕ÷dì%\u0002áuÈ2\u0003");
	private static readonly string KeyOption01 = DecryptText("", "");
	private static readonly string KeyOption03 = DecryptText("", "*¿\"I\u000F");
	private static readonly string KeyOption04 = DecryptText("qgnIEP[5! 8s\0\n\0\u0012íèêð", "µîÀª\u0094\u008D");
	private static readonly string KeyOption05 = DecryptText("", "e\u008E\u0098½Ùã¹{öÔTô¡Ì");
	private static readonly string KeyOption06 = DecryptText("LDK. 36*\u000C\u0003\u001DTâçâæüÇßÅÐ®£¡¢¨\u008A\u009E\u009D\u009D", "\u000EîMâØ(ñ8");
	private static readonly string KeyTimerSeconds = DecryptText("êâéÌÎÍÔÈª¥¿ö³\u0087\u009E\u0080\u0089vdeqrC^QX-'4$", "");
	private static readonly string KeyNumber10 = DecryptText("1'.\t\u0005\u0010\u001Bõáàø³×ÈÚÜ\u00AD¦¸°®\u0090\u0083\u009E\u0096", "");
	private static readonly string KeyText02 = DecryptText("¦¾¥°\u008A\u0089\u0090\u008Cih`;qJDPHO0(&(\u000B\u0006\u001E", "\u008A°Ô·À\u0001b\nýÅeê$R");
	private static readonly string KeyText01 = DecryptText("\u009C\u0081\u009FdlbrpFI@\u0014#=!21\u0001\u000F\u0010\u0010îæüüùÐÜÔÊÌ¯¢º", ">`µ\u0098µÖ£Ì6*_");
	private static readonly string KeyText07 = DecryptText("", "ÉÉjÝÛv<\u0094\u0005ÏØ");
	private static readonly string KeyText08 = DecryptText("", "rR.c*\u0005©¥QM");
	private static readonly string KeyOption72 = DecryptText("", "×X±i\t\u009E÷\u007F");
	private static readonly string KeyText09 = DecryptText("ÂË¥¡«§¹\u008D\u0089\u0094\u008B.w|zdZKU\\M#>'", "#\\5ý\u0086:8\u000Cò¯]j");
	private static readonly string KeyText10 = DecryptText("\u000Cñï÷ýíÃÃ×Þ±ç\u00A0¥±\u009D\u0095\u0083\u0095p}", "«:±äÀ÷þ");
	private static readonly string KeyOption73 = DecryptText("", "ª\u0098ëÃ\u0081rÓamâ");
	private static readonly string KeyText11 = DecryptText("\u000BðìöòìÀÂÐß²æ¿¤²\u009C\u0092\u0087\u008AdzawpA", "");
	private static readonly string KeyText12 = DecryptText("_DX\". <\u000E\u0004\u000B\u0006RóøþàæÖÌÇÈµ¦¢³", "å\u000BPíâ&)D");
	private static readonly string KeyOption60 = DecryptText("\u000BðìöòìÀÂÐß²æ¬·¾\u008C\u008E\u0086\u009Cy|ne\u007FM__X04", "C\u0018EÚ\u0092¨Ç");
	private static readonly string KeyText05 = DecryptText("", "Þ¦U|\u009CFD\u0018");
	private static readonly string KeyText06 = DecryptText("õþöüÄÚÊØÞ¡¸üª\u0090\u0082\u0082\u0099\u009FlnqrLF@RI\"-4", "Òj( v\u008DÜ &");
	/// <summary>
	/// The only protected key here, so derived classes can reach it. FillDefaultValues in this
	/// class does not seed it.
	/// </summary>
	protected static readonly string KeyShared = DecryptText("ùñÑÉÀß¥¡»¹¯Ê\u0088\u009A\u009Cbc|fxHG[W'", "Ë1\u0094\u0006¾>");
	private static readonly string KeyMode = DecryptText("EN&,4*:\u0008\u000E\u0011\u0008¬ýÿóñÖÃÁÎ®º«³¯", "");
	private static readonly string KeyOption70 = DecryptText("zc}yC_QU!,#y=\n\u0002\u0007\u001Fùüüóó×ÂÆÐ¶¢", "");
	private static readonly string KeyOption49 = DecryptText("", "âã:ç\"MU");
	private static readonly string KeyOption58 = DecryptText("ybrx@^VT\"-<x<\u0011\u001F\u001D\u001Aá÷çáýÏÃËÝ", "");
	private static readonly string KeyNumber06 = DecryptText("ñúêðøÖÎÜÚ¥´à´²\u008A\u0087\u0090\u008Cih`flFOU", "x'\u0083^\u0011Y³N,²");
	private static readonly string KeyOption55 = DecryptText("àåûÃÉÁß¯«ª¥ó\u0097\u0083\u009D\u008E`|{w~LFWW44/&0\n\u0019\u0005", "z_~8Ï#E\"\u001F\r%\u0083>À");
	private static readonly string KeyOption56 = DecryptText("", "");
	private static readonly string KeyOption57 = DecryptText("CH$.*$8\n\u0008\u0017\n®ôæúëÎÅÕÑÙ¯®µ¯\u008B\u0086\u009E\u0093\u009Frh`rOLYYR,?'", "ÎXµV\u00A0\n9\u0005U");
	private static readonly string KeyOption71 = DecryptText("\u0086\u008F`jvhDFLSNj8:6\u0017\u000B\u000F\u0017\u0019ïìþêþÅÙÝÍ§½¸¸«\u0082\u0084\u0087", "\u001F|zàÇ");
	private static readonly string KeyOption61 = DecryptText("ÑÚÊÐØ¶®¼º\u0085\u0094À\u0096\u0089v}w}LN@^O", "ÕB¯ÙÙ\u0015\u0011");
	private static readonly string KeyOption62 = DecryptText("\u008Cvnt|RB@VY0d04(\u0007\u0014\u0007\u0008êæçãöÊÙÔÒµ§½º´\u008A\u0080\u009C\u0098lm`xxRN\\M", "");
	private static readonly string KeyNumber07 = DecryptText("HM#+1)\u0007\u0007\u0013\u0012\r«øûõÔÏÇÂÎ´ª±°\u008E\u0080", "¬\u00826ÒI¾Î\u0014af");
	private static readonly string KeyOption63 = DecryptText("", "héW\u000EÍg");
	private static readonly string KeyOption64 = DecryptText("ÕÞÖÜ¤ºª¸¾\u0081\u0098Ü\u009CwmabnMEVP#&::.", "Z;KÄ\u0086¸ö2\u0003");
	private static readonly string KeyOption65 = DecryptText("u~v|DZJX^!8|,\u0013\u0002\r\u001A\u0011óëòìëÉÂØÙ£»£±±\u0097\u0082\u009C\u008Egz", "");
	private static readonly string KeyExtraOption = DecryptText("", "øÇBEúÆÙD\u0012");
	private static readonly string KeyOption66 = DecryptText("", "\u0012\u001D#rë¹Üy");
	private static readonly string KeyOption67 = DecryptText("ÕÞÖÜ¤ºª¸¾\u0081\u0098Ü\u008Aigxbx\\_AQ!#!\"/", "\u000B\u008C\u0014ù®");
	private static readonly string KeyOption68 = DecryptText("²»µ±»\u0097\u0089\u009D\u0099gz>`{@G@N :;%2\n\u0006\u001D\u0017äæ÷", "");
	private static readonly string KeyStyle = DecryptText("\u008Aplvrl@BP_2f+3;\u0005\u001E\u001E\rðëëíðÂÓÞÍË", "EävZÐ§B«\u0004");
	private static readonly string KeyPrimaryChoice = DecryptText("", "3\u0010ãÀã\u0080ÄÆ?\u00AD´");
	private static readonly string KeySecondaryChoice = DecryptText("Ë°¬¶²¬\u0080\u0082\u0090\u009Fq'dvyLO\\T1:*%8\n\u001F\u0013\réèà", "");
	private static readonly string KeyLayout = DecryptText("384>:\u0014\u0008\u001A\u0018çú¾ùñÑÉÀ×¤¦»¿²\u008A\u008E\u0096\u008DigzquPEST%4", "");
	private static readonly string KeyFont = DecryptText("", "");
	private static readonly string KeyOption69 = DecryptText("", "·Î:\u0082ô´ëä>æ");
	private static readonly string KeyNumber11 = DecryptText("384>:\u0014\u0008\u001A\u0018çú¾àÿËÈÖÈ¥\u00AD£·¤", "");
	private static readonly string KeyOption54 = DecryptText("¾§¹\u0085\u008F\u0083\u009Dndkf2QOAT^%(!)\u000E", "");
	private static readonly string KeyOption51 = DecryptText("\u000BðìöòìÀÂÐß²æ¿·®\u0090\u008E\u0085\u0090u``ciBD@T!3:<2\u0004", "êÏÍò]§¢Å\u0096%\u001AÅ");
	private static readonly string KeyOption52 = DecryptText("", "l7\u001C©Ç÷p");
	private static readonly string KeyOption53 = DecryptText("\u009E\u0087\u0099bn`|NDKF\u0012694;*\u0015\u0019\u001B\u0016æèäòøÊÞÞÛµ", "K-×\u009E\u00A0§³GÊg\u0092");
	private static readonly string KeyText04 = DecryptText("", "\u0088ü\u0003·sJ/Mñ\u0091=DX");
	private static readonly string KeyOption50 = DecryptText("[@\\&\"<02\0\u000F\u0002V\u000CîâãëÆÏÄßË¨®½»\u0088\u0084\u009C", "\u0011ábÕÆH¸]µ\u009CRY");
	private static readonly string KeyText03 = DecryptText("", "\u008451Ó>«Ò£HçR\u0011¹éi\u0013");
	private static readonly string KeyNumber02 = DecryptText("", "Ë\u0080V¯à:ç\u0013");
	private static readonly string KeyNumber03 = DecryptText("", "\u0012©÷°c?5\u008DÝÏÕ/yF6êÝ");
	private static readonly string KeyNumber04 = DecryptText("", "»jò»\u0008");
	private static readonly string KeyOption37 = DecryptText("497?\u0005\u0015\u000B\u001B\u001Fæù¿öðÒÈÇÞº¹¿¥ª\u0091\u0084\u009C\u008FeadcwQ@VI", "");
	private static readonly string KeyOption38 = DecryptText("u~v|DZJX^!8|7\u000F\u0013\u000B\u0006\u0019ûúþêëÒÅÛÎ¥¡¤»¿\u0087\u0089\u009F\u0089", "D>¡àaõ");
	private static readonly string KeyOption39 = DecryptText("ÁÊÚ\u00A0¨¦¾\u008C\u008A\u0095\u0084Ðhb`~QLHGQ78?3\u000F\u0003\u001C\u0017\u0013àæ÷÷ÔÎÁÛÏ", "þ>¥Î·ïy=¤1\u0008è¶1");
	private static readonly string KeyOption40 = DecryptText("ÚÃÝÙ£¿±µ\u0081\u008C\u0083Ù\u0090iyqhGQ@XL1;68\u0015\0\0\u0003\u001AìÿçëÌÔ", "\u000B\u0002MPº");
	private static readonly string KeyOption41 = DecryptText("ûàüÆÂÜÐÒ\u00A0¯¢ö±\u0089\u0099\u0091\u0088frawmRK[I!,'?7\u0011\t\u0003\u001Bæí", "îµ;«i");
	private static readonly string KeyAnchor = DecryptText("V_Q]';59=\0\u001F]\u0014îüêåøÜÛÝË´¡¡§±\u0082\u009E", "");
	private static readonly string KeyNumber05 = DecryptText("ëÐÌÖÒÌ\u00A0¢°¿\u0092Æ\u0081\u0099\u0089`\u007FvbQG]B[+%&*\t\u001D\u000B", "0£!¦XøX");
	private static readonly string KeyOption42 = DecryptText("; <\u0006\u0002\u001C\u0010\u0012àïâ¶ñÉÙÑÈ§±\u00A0¸¬\u0091\u009C\u0092\u009Dggez|@^UU.<*$", "\u0005zWtèõ[");
	private static readonly string KeyOption43 = DecryptText("àåûÃÉÁß¯«ª¥ó\u008A\u0084\u0086\u009CrmwfrV_QV.1+'(\u0017\u0005\u0012\u0017\u0012ëâúöÃÛÛ", "Û¢NÃRÆ¯\u0099è");
	private static readonly string KeyOption44 = DecryptText("ÛÀÜ¦¢¼°²\u0080\u008F\u0082ÖnhzpoFRAWM2%;)\u000B\u0013\u001F\u0019\näàáïÍÍÜ", "Ójî~ån\nz»\u009DÙ,»y");
	private static readonly string KeyOption45 = DecryptText("ÞÇÙ¥¯£½±\u0085\u0088\u0087Õmee}lCUDT0==\"2\u0011\u0005\u0007\u0012îýèþéÐÊÐÕ¥¨¨¶³\u008D\u009E\u0094\u0096tt", "");
	private static readonly string KeyOption46 = DecryptText("\\A_'-=33\u0007\u000E\u0001WîèúðïÆÒÁ×Í²£±¬\u0092\u0088\u0097\u0092\u0098i\u007FqzAAD_Q0+;.", "©Ý\u009E\u0006s'ëâêU");
	/// <summary>
	/// Key of the one entry whose setter feeds two shared slots.
	/// </summary>
	private static readonly string KeyOption47 = DecryptText("u~v|DZJX^!8|8\u000E\u000E\u0003\u0014\u0008æéäêìÉß", "\u008BÏãÅ");
	private static readonly string KeyOption48 = DecryptText("óøôþúÔÈÚØ§ºþµ²\u008C\u0082\u0098\u0099w{cxl", "*\u009C÷Ä¥Mã%\u008C·á;pþù");
	private static readonly string KeyOption31 = DecryptText("", "æd\u0094§");
	private static readonly string KeyOption32 = DecryptText("íÖÎÔÜ²¢\u00A0¶¹\u0090Ä\u009F\u0097tb}|r@FD\\Z*,6>\u000E\u0006\u001E\u0012\u0006õãáî", "T=o\u009Cn1\u00A0!»<");
	private static readonly string KeyOption33 = DecryptText("", "#è@\u0084\u00136;\r");
	private static readonly string KeyOption34 = DecryptText("bkEAKGY-)4+q\u0008\u0002\0\u001EñàþôòÐÈÖÖ¨¦¤¥¼\u008A\u008F\u009F\u009Co|fysWD\\\\87!'(", "");
	private static readonly string KeyOption21 = DecryptText("\röîôüÒÂÀÖÙ°ä¿·«\u0083\u009E\u009D\u0095`fd|zRD@W'", "");
	private static readonly string KeyOption22 = DecryptText("¹¢²¸\u0080\u009E\u0096\u0094alc9pJXVI(&,:(\0\u000E>\u0018âââ", "");
	private static readonly string KeyOption23 = DecryptText("}f~DLBRP&) t\u000F\u0007\u001B\u0013\u000EèâüòÓÂÂÐß·«µ²¾\u0085\u0088\u009A\u008Fwoil", "");
	private static readonly string KeyView = DecryptText("ßÄØ¢®\u00A0¼\u008E\u0084\u008B\u0086Òjdf|STFZK*)>6", "\u0083Ø\u0010C");
	private static readonly string KeyOption24 = DecryptText("", "±äÎ[d\u0084s·P");
	private static readonly string KeyOption25 = DecryptText("V_Q]';59=\0\u001F]\u0014îüêåôÊÈÞÌ¤¢£´¬\u0093\u008F\u0095\u0094iief", "É°-~úYð\u0090\u008CÅ}");
	private static readonly string KeyOption26 = DecryptText("ùâòøÀÞÖÔ¢\u00AD¼ø³\u008B\u009F\u0097\u008Ahflzh@NPX#,\"<2\u0008\u0019", "");
	private static readonly string KeyOption27 = DecryptText("", "o>!\rê-");
	private static readonly string KeyOption28 = DecryptText("ôù÷ÿÅÕËÛß¦¹ÿ¶°\u0092\u0088\u0087\u0094so\u007FykRLWS/,>#-\n\u0002\u0010\u0016èëä", "+¾ë®6ÙAÝí");
	private static readonly string KeyOption29 = DecryptText("\u000FôèòþÐÌÞÔÛ¶â½µ\u0095\u008D\u009C\u0099\u0088q`ztDJ]WT*';7\u000B\u0014", "");
	private static readonly string KeyOption30 = DecryptText("@E[#)!?\u000F\u000B\n\u0005SêäæüÓÒÀÑÙ±¦¸¶º\u0088\u0082\u009A\u0099qkxvsOC_H", "\u001AÏÎwCÛ/bhøÝ");
	private static readonly string KeyOption35 = DecryptText("", "KclL5í9");
	private static readonly string KeyOption36 = DecryptText("", "");
	/// <summary>
	/// Key for Option14, whose setter and the fill both write SharedSettings.Option14.
	/// </summary>
	private static readonly string KeyOption14 = DecryptText("\u008Cvnt|RB@VY0d\"5>\u0014\u0019\u0005\u000Eíýõä", "");
	private static readonly string KeyOption18 = DecryptText("bkEAKGY-)4+q\u0014\u0008\u001A\u001AïàþðòÌÂØÉ", "n°Y\u0099Ó¸\u0098¹ay");
	private static readonly string KeyOption19 = DecryptText("", "¹®oæûo");
	private static readonly string KeyOption20 = DecryptText("", "Óva¿pû¿Þ\u0001");
	private static readonly string KeyNumber01 = DecryptText("", "\u0005y5;D»9 ý»;ª\\\u0008¤}");
	private static readonly string KeyOption10 = DecryptText("ÅÎ¦¬´ªº\u0088\u008E\u0091\u0088-\u007Fb}jHIQI1*?%;\u0003\u0003\u0001\u0013õéãÿþ×ßÓÞ", "\u000BvðCG:");
	private static readonly string KeyOption11 = DecryptText("ÞÇÙ¥¯£½±\u0085\u0088\u0087Õpb~osOC_O#;72*\u0015\u0003\u0003\u000FñÿæøùËÜ", ".d¼_8¥\u0082\u008CïÂÐ");
	private static readonly string KeyOption12 = DecryptText("¦¯\u0081\u008D\u0097\u008Bdflsn\nYWJ4(<02\u000C\u001E\u0014\u000B\u001CóÿçôÐÈÞÓÍ¦¾¼¶\u008D", "");
	private static readonly string KeyOption13 = DecryptText("", "æ¿%\u0018I}\u0003");
	private static readonly string KeyFill = DecryptText("6?1=\u0007\u001B\u0015\u0019\u001Dàÿ½ôÎÜÊÅÑ¥²½¬\u0094", "è$¶\u0082>Ú");
	private static readonly string KeyOption09 = DecryptText("", "GkÏ=ñ\u009B\u00ADÇO\u0017q6\u0087Ì");
	private static readonly string KeyOption08 = DecryptText("", "À¢Z.F");
	private static readonly string KeyOption07 = DecryptText("", "+*ë0Uz\u0094\u0080;A");
	private static readonly string KeyOption15 = DecryptText("", "Õ\u0015í\u0002");
	private static readonly string KeyOption16 = DecryptText("Ë°¬¶²¬\u0080\u0082\u0090\u009Fq'yym@^GV(&$#-\u000B\u0005\u0017\u0001ôõïöèÀÂØÔÛ²¥»®\u0085\u0081\u0084", "");
	private static readonly string KeyOption17 = DecryptText("", "óÛLH\u00022\u0085NfE");
	#endregion
}
}
