/*
 * Exposes a set of typed desktop settings as properties, each bound to a string key that is
 * computed once, when the type is initialized, by running an XOR routine over literal text.
 * Getters pass their key to the inherited __x____xxx_xxx_x__xxxxxx<T> and setters pass key and
 * value to _x_xxxx_x_xx_____xx___xx. The override near the end registers a default for every key
 * and moves one legacy boolean into ChoiceSetting. A few properties add logic: ValidatedDate runs
 * the stored date through an external check and caches the last accepted date, GuidSet round-trips
 * through JSON text, and Flag16 refuses to turn on unless a static condition holds. Marked names
 * live in a lazily loaded list that is written back whole on each change.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using CoreFx.System.Drawing;

using ICSharpCode.SharpZipLib.Zip;

using WelreLio._______x____xxxxx_x_xxxx;
using WelreLio._______x____xxxxx_x_xxxx._x_xxx_xxx_x_xxx_xxx_;

using WelreLio.__xx__x__x_x__xxxxxx_x_x;

namespace WelreLio.____xxxxx_x_xxx___x__x_
{
    /// <summary>
    /// Derives from __x___________xx_x__x_x, which receives the connection manager and supplies the
    /// key-based accessors that every property here calls.
    /// </summary>
    public class DesktopSettings : __x___________xx_x__x_x
	{
		/// <summary>
		/// Cache of the list stored under MarkedNamesKey. It stays null until IsMarked first runs,
		/// and SetMarked only uses it after IsMarked has loaded it.
		/// </summary>
		private List<string> markedNames;

		/// <summary>
		/// Adds no state of its own; markedNames starts null and lastValidatedDate starts at
		/// MinValue until first use.
		/// </summary>
		public DesktopSettings(IClientDataConnectionManager connectionManager) : base(connectionManager)
		{
		}

		/// <summary>
		/// Like most properties below, the getter returns whatever the inherited reader yields for
		/// the key, and the setter hands the key and value to the inherited writer with no check or
		/// conversion.
		/// </summary>
		public string StringValue1
		{
			get { return __x____xxx_xxx_x__xxxxxx<string>(StringValue1Key); }
			set { _x_xxxx_x_xx_____xx___xx(StringValue1Key, value); }
		}

		/// <summary>
		/// Builds a seed by adding the char codes of the first four key characters; the sum wraps
		/// at 16 bits because it is cast to char. It then XORs each data character with (seed +
		/// index * 7) % 255. For a key whose first four codes sum to 266, index 0 uses mask 266 %
		/// 255 = 11 and index 1 uses 273 % 255 = 18. The mask never exceeds 254, so only the low
		/// eight bits of a character change. XOR undoes itself, so running the output through again
		/// with the same key gives back the input. Key characters after the fourth are ignored.
		/// </summary>
		private static string Decode(string data, string key)
        {
			char seed = ((char)(key[0] + key[1] + key[2] + key[3]));
			char[] chars = data.ToCharArray();
			for(int by = 0; by < chars.Length; by++)
				chars[by] = (char)(chars[by] ^ ((seed + (by * 7)) % 255));
			return new string(chars);
		}


		public string StringValue2 {
			get { return __x____xxx_xxx_x__xxxxxx<string>(StringValue2Key); }
			set { _x_xxxx_x_xx_____xx___xx(StringValue2Key, value); }
		}

		public string StringValue3 {
			get { return __x____xxx_xxx_x__xxxxxx<string>(StringValue3Key); }
			set { _x_xxxx_x_xx_____xx___xx(StringValue3Key, value); }
		}

		public string StringValue4
		{
			get { return __x____xxx_xxx_x__xxxxxx<string>(StringValue4Key); }
			set { _x_xxxx_x_xx_____xx___xx(StringValue4Key, value); }
		}

		/// <summary>
		/// The registered default is RectangleF.Empty.
		/// </summary>
		public RectangleF WindowBounds
		{
			get { return __x____xxx_xxx_x__xxxxxx<RectangleF>(WindowBoundsKey); }
			set { _x_xxxx_x_xx_____xx___xx(WindowBoundsKey, value); }
		}

		public DateTime DateValue1
		{
			get { return __x____xxx_xxx_x__xxxxxx<DateTime>(DateValue1Key); }
			set 
			{
				_x_xxxx_x_xx_____xx___xx(DateValue1Key, value);
			}
		}

		/// <summary>
		/// This value and ValidationCode are both passed to the check in ValidatedDate, so changing
		/// either can change what ValidatedDate returns.
		/// </summary>
		public int ValidationNumber
		{
			get { return __x____xxx_xxx_x__xxxxxx<int>(ValidationNumberKey); }
			set { _x_xxxx_x_xx_____xx___xx(ValidationNumberKey, value); }
		}

		public string ValidationCode
		{
			get { return __x____xxx_xxx_x__xxxxxx<string>(ValidationCodeKey); }
			set { _x_xxxx_x_xx_____xx___xx(ValidationCodeKey, value); }
		}

		/// <summary>
		/// Unlike the other properties, the getter may report a value different from the stored
		/// one.
		/// </summary>
		public DateTime ValidatedDate
		{
			get 
			{
				DateTime result = __x____xxx_xxx_x__xxxxxx<DateTime>(ValidatedDateKey); ;
				// A date equal to the last accepted one skips the check. Because lastValidatedDate
				// starts at MinValue, a stored MinValue (the registered default) is returned at
				// once without calling the check.
				if (result == lastValidatedDate)
					return result;
				// Passes the stored date together with the current ValidationNumber,
				// ValidationKind and ValidationCode, each read fresh from the store, to the static
				// check.
				if (___x__x___xxx__xxxx_____.__x_x__xx_____xx_xxx__x_.__x_x__xxx___x_____x__x_(result, ValidationNumber, ValidationKind, ValidationCode))
				{
					lastValidatedDate = result;
					return result;
				}
				// A rejected date reads as MinValue and is not cached, so the next read checks it
				// again; the stored value itself is left unchanged.
				return DateTime.MinValue;
			}
			// Setting stores the date without checking it; the check only runs on read.
			set { _x_xxxx_x_xx_____xx___xx(ValidatedDateKey, value); }
		}

		public DateTime DateValue2
		{
			get { return __x____xxx_xxx_x__xxxxxx<DateTime>(DateValue2Key); }
			set { _x_xxxx_x_xx_____xx___xx(DateValue2Key, value); }
		}

		/// <summary>
		/// The registered default is Standard, and the value takes part in the ValidatedDate check.
		/// </summary>
		public __xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._____x_xx_xx___x__x_xx_x ValidationKind
		{
			get { return __x____xxx_xxx_x__xxxxxx<__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._____x_xx_xx___x__x_xx_x>(ValidationKindKey); }
			set { _x_xxxx_x_xx_____xx___xx(ValidationKindKey, value); }
		}

		public string StringValue5
		{
			get { return __x____xxx_xxx_x__xxxxxx<string>(StringValue5Key); }
			set { _x_xxxx_x_xx_____xx___xx(StringValue5Key, value); }
		}

		public Version Version1
		{
			get { return __x____xxx_xxx_x__xxxxxx<Version>(Version1Key); }
			set { _x_xxxx_x_xx_____xx___xx(Version1Key, value); }
		}

		public Version Version2
		{
			get { return __x____xxx_xxx_x__xxxxxx<Version>(Version2Key); }
			set { _x_xxxx_x_xx_____xx___xx(Version2Key, value); }
		}

		public Version Version3
		{
			get { return __x____xxx_xxx_x__xxxxxx<Version>(Version3Key); }
			set { _x_xxxx_x_xx_____xx___xx(Version3Key, value); }
		}

		public Version Version4
		{
			get { return __x____xxx_xxx_x__xxxxxx<Version>(Version4Key); }
			set { _x_xxxx_x_xx_____xx___xx(Version4Key, value); }
		}

		public string ModeName
		{
			get { return __x____xxx_xxx_x__xxxxxx<string>(ModeNameKey); }
			set { _x_xxxx_x_xx_____xx___xx(ModeNameKey, value); }
		}

		/// <summary>
		/// Stored as JSON text rather than as a set. Each read deserializes a new set, so changes
		/// to the returned set are only kept if the set is assigned back.
		/// </summary>
		public HashSet<Guid> GuidSet
		{
			get
			{
				HashSet<Guid> result = JsonConvert.DeserializeObject<HashSet<Guid>>(__x____xxx_xxx_x__xxxxxx<string>(GuidSetKey));
				// A null deserialization result becomes an empty set, so callers never receive
				// null from this getter.
				if (result != null)
					return result;
				return new HashSet<Guid>();
			}
			set
			{
				// Null is stored as an empty string, which is the same text registered as the
				// default.
				string json = value == null ? "" : JsonConvert.SerializeObject(value);
				_x_xxxx_x_xx_____xx___xx(GuidSetKey, json);
			}
		}

		public string StringValue6
		{
			get { return __x____xxx_xxx_x__xxxxxx<string>(StringValue6Key); }
			set { _x_xxxx_x_xx_____xx___xx(StringValue6Key, value); }
		}

		public string StringValue7
		{
			get { return __x____xxx_xxx_x__xxxxxx<string>(StringValue7Key); }
			set { _x_xxxx_x_xx_____xx___xx(StringValue7Key, value); }
		}

		public string StringValue8
		{
			get { return __x____xxx_xxx_x__xxxxxx<string>(StringValue8Key); }
			set { _x_xxxx_x_xx_____xx___xx(StringValue8Key, value); }
		}

		public string StringValue9
		{
			get { return __x____xxx_xxx_x__xxxxxx<string>(StringValue9Key); }
			set { _x_xxxx_x_xx_____xx___xx(StringValue9Key, value); }
		}

		/// <summary>
		/// Registered with a null default, and unlike GuidSet there is no fallback to an empty list
		/// here.
		/// </summary>
		public List<__xx_x_xxx_____xxxx_xx_x> ItemList
		{
			get { return __x____xxx_xxx_x__xxxxxx<List<__xx_x_xxx_____xxxx_xx_x>>(ItemListKey); }
			set { _x_xxxx_x_xx_____xx___xx(ItemListKey, value); }
		}

		public int IntValue1
		{
			get { return __x____xxx_xxx_x__xxxxxx<int>(IntValue1Key); }
			set { _x_xxxx_x_xx_____xx___xx(IntValue1Key, value); }
		}

		/// <summary>
		/// The default list comes from a static member of the element type.
		/// </summary>
		public List<___xxxxxxxxx_xxxxx___xx_> EntryList
		{
			get { return __x____xxx_xxx_x__xxxxxx<List<___xxxxxxxxx_xxxxx___xx_>>(EntryListKey); }
			set { _x_xxxx_x_xx_____xx___xx(EntryListKey, value); }
		}

		/// <summary>
		/// The default is -1 rather than 0.
		/// </summary>
		public double NumberValue
		{
			get { return __x____xxx_xxx_x__xxxxxx<double>(NumberValueKey); }
			set { _x_xxxx_x_xx_____xx___xx(NumberValueKey, value); }
		}

		/// <summary>
		/// The default Guid comes from a static member, not Guid.Empty.
		/// </summary>
		public Guid SelectedId
		{
			get { return __x____xxx_xxx_x__xxxxxx<Guid>(SelectedIdKey); }
			set { _x_xxxx_x_xx_____xx___xx(SelectedIdKey, value); }
		}

		public _x_x_x__xxxx_xx_xx_____ Option
		{
			get { return __x____xxx_xxx_x__xxxxxx<_x_x_x__xxxx_xx_xx_____>(OptionKey); }
			set { _x_xxxx_x_xx_____xx___xx(OptionKey, value); }
		}

		/// <summary>
		/// The default is 1.
		/// </summary>
		public float ScaleValue
		{
			get { return __x____xxx_xxx_x__xxxxxx<float>(ScaleValueKey); }
			set { _x_xxxx_x_xx_____xx___xx(ScaleValueKey, value); }
		}

		public bool Flag1
		{
			get { return __x____xxx_xxx_x__xxxxxx<bool>(Flag1Key); }
			set { _x_xxxx_x_xx_____xx___xx(Flag1Key, value); }
		}

		public bool Flag2
		{
			get { return __x____xxx_xxx_x__xxxxxx<bool>(Flag2Key); }
			set { _x_xxxx_x_xx_____xx___xx(Flag2Key, value); }
		}

		public bool Flag3
		{
			get { return __x____xxx_xxx_x__xxxxxx<bool>(Flag3Key); }
			set { _x_xxxx_x_xx_____xx___xx(Flag3Key, value); }
		}

		public bool Flag4
		{
			get { return __x____xxx_xxx_x__xxxxxx<bool>(Flag4Key); }
			set { _x_xxxx_x_xx_____xx___xx(Flag4Key, value); }
		}

		public bool Flag5
		{
			get { return __x____xxx_xxx_x__xxxxxx<bool>(Flag5Key); }
			set { _x_xxxx_x_xx_____xx___xx(Flag5Key, value); }
		}

		public bool Flag6
		{
			get { return __x____xxx_xxx_x__xxxxxx<bool>(Flag6Key); }
			set { _x_xxxx_x_xx_____xx___xx(Flag6Key, value); }
		}

		public bool Flag7
		{
			get { return __x____xxx_xxx_x__xxxxxx<bool>(Flag7Key); }
			set { _x_xxxx_x_xx_____xx___xx(Flag7Key, value); }
		}

		public bool Flag8
		{
			get { return __x____xxx_xxx_x__xxxxxx<bool>(Flag8Key); }
			set { _x_xxxx_x_xx_____xx___xx(Flag8Key, value); }
		}

		public int IntValue2
		{
			get { return __x____xxx_xxx_x__xxxxxx<int>(IntValue2Key); }
			set { _x_xxxx_x_xx_____xx___xx(IntValue2Key, value); }
		}

		public bool Flag9
		{
			get { return __x____xxx_xxx_x__xxxxxx<bool>(Flag9Key); }
			set { _x_xxxx_x_xx_____xx___xx(Flag9Key, value); }
		}

		public bool Flag10
		{
			get { return __x____xxx_xxx_x__xxxxxx<bool>(Flag10Key); }
			set { _x_xxxx_x_xx_____xx___xx(Flag10Key, value); }
		}

		public bool Flag11
		{
			get { return __x____xxx_xxx_x__xxxxxx<bool>(Flag11Key); }
			set { _x_xxxx_x_xx_____xx___xx(Flag11Key, value); }
		}

		public bool Flag12
		{
			get { return __x____xxx_xxx_x__xxxxxx<bool>(Flag12Key); }
			set { _x_xxxx_x_xx_____xx___xx(Flag12Key, value); }
		}

		public bool Flag13
		{
			get { return __x____xxx_xxx_x__xxxxxx<bool>(Flag13Key); }
			set { _x_xxxx_x_xx_____xx___xx(Flag13Key, value); }
		}

		public bool Flag14
		{
			get
			{ 
				// While this static flag is true, the property reads false whatever is stored. The
				// setter still writes, so the stored value shows again once the flag turns false.
				if (__xx__x__x_x__xxxxxx_x_x.__x__xx____xx_xxxx__xx_x.______x__x_xx_x_x______)
					return false;
				return __x____xxx_xxx_x__xxxxxx<bool>(Flag14Key); 
			}
			set { _x_xxxx_x_xx_____xx___xx(Flag14Key, value); }
		}

		public bool Flag15
		{
			get { return __x____xxx_xxx_x__xxxxxx<bool>(Flag15Key); }
			set { _x_xxxx_x_xx_____xx___xx(Flag15Key, value); }
		}

		/// <summary>
		/// The default is Ask. The legacy migration in the default registration can replace it with
		/// Always or Never.
		/// </summary>
		public __xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xxxx_x___xxxxxxx_xxx_xx ChoiceSetting
		{
			get { return __x____xxx_xxx_x__xxxxxx<__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xxxx_x___xxxxxxx_xxx_xx>(ChoiceSettingKey); }
			set { _x_xxxx_x_xx_____xx___xx(ChoiceSettingKey, value); }
		}

		/// <summary>
		/// The default is Normal.
		/// </summary>
		public __xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__x______x____xx_x__x___ ModeSetting
		{
			get { return __x____xxx_xxx_x__xxxxxx<__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__x______x____xx_x__x___>(ModeSettingKey); }
			set { _x_xxxx_x_xx_____xx___xx(ModeSettingKey, value); }
		}

		/// <summary>
		/// The stored flag uses a key declared on the base class and is combined with a static
		/// condition, so a stored true reads as false while that condition is false.
		/// </summary>
		public bool Flag16
		{
			get 
			{
				return __x____xxx_xxx_x__xxxxxx<bool>(__x___________xx_x__x_x._x__x__x_xx__x_x__x__xx) && ___x__x___xxx__xxxx_____._x__x_xxxx__xxx_xx_x_x_;
			}
			set 
			{ 
                // Compares with the combined getter, not the stored value. While the condition is
                // false the getter reports false, so setting false returns here and the stored
                // value stays as it was (true by default).
                if (value == Flag16) return;

                // Turning the flag on while the condition is false shows two texts fetched through
                // GetText and returns without storing anything.
                if (!___x__x___xxx__xxxx_____._x__x_xxxx__xxx_xx_x_x_ && value)
                {
                    ___x__x___xxx__xxxx_____._x__x____x_xxx__x__x_xxx.___x_xx_x______xxx__xxx_(__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(Decode("", "\u0089{Í\u009Eðò}Ñ¤"), 0, false), __xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(Decode("UhDMjRT0\"=7N4\u001E\u0010\u0010ïéùýüÍÄÚÜ\u008B§\u0080¥±", "\u009B4üF\u0008\ntú\u008D¨Ú0_"), 0, false));
                    return;
                }
                _x_xxxx_x_xx_____xx___xx(__x___________xx_x__x_x._x__x__x_xx__x_x__x__xx, value); 
			}
		}

		/// <summary>
		/// The default is the enum's default value.
		/// </summary>
		public _xx_x__x__xx_x__x______ KindSetting
		{
			get { return __x____xxx_xxx_x__xxxxxx<_xx_x__x__xx_x__x______>(KindSettingKey); }
			set { _x_xxxx_x_xx_____xx___xx(KindSettingKey, value); }
		}

		public bool Flag17
		{
			get { return __x____xxx_xxx_x__xxxxxx<bool>(Flag17Key); }
			set { _x_xxxx_x_xx_____xx___xx(Flag17Key, value); }
		}

		public bool Flag18
		{
			get { return __x____xxx_xxx_x__xxxxxx<bool>(Flag18Key); }
			set { _x_xxxx_x_xx_____xx___xx(Flag18Key, value); }
		}

		public bool Flag19
		{
			get { return __x____xxx_xxx_x__xxxxxx<bool>(Flag19Key); }
			set { _x_xxxx_x_xx_____xx___xx(Flag19Key, value); }
		}

		public bool Flag20
		{
			get { return __x____xxx_xxx_x__xxxxxx<bool>(Flag20Key); }
			set { _x_xxxx_x_xx_____xx___xx(Flag20Key, value); }
		}

		public bool Flag21
		{
			get { return __x____xxx_xxx_x__xxxxxx<bool>(Flag21Key); }
			set 
			{
				_x_xxxx_x_xx_____xx___xx(Flag21Key, value);
				// Besides storing, the setter pushes the value straight to the WindowManager
				// field. Only the setter does this: a value registered as a default or written by
				// other code does not reach that field through this property.
				___x__x___xxx__xxxx_____.WindowManager._x___xxx__xxx_x___xx_xxx = value;
			}
		}

		public bool Flag22
		{
			get { return __x____xxx_xxx_x__xxxxxx<bool>(Flag22Key); }
			set { _x_xxxx_x_xx_____xx___xx(Flag22Key, value); }
		}

		public bool Flag23
		{
			get { return __x____xxx_xxx_x__xxxxxx<bool>(Flag23Key); }
			set 
			{
				// Reads the current value first so that an unchanged value causes no write; Flag24
				// and Flag25 follow the same rule.
				if (Flag23 == value) return;
				_x_xxxx_x_xx_____xx___xx(Flag23Key, value);
			}
		}

		public bool Flag24
		{
			get { return __x____xxx_xxx_x__xxxxxx<bool>(Flag24Key); }
			set { 
				if (Flag24 == value) return;
				_x_xxxx_x_xx_____xx___xx(Flag24Key, value); }
		}

		public bool Flag25
		{
			get { return __x____xxx_xxx_x__xxxxxx<bool>(Flag25Key); }
			set
			{
				if (Flag25 == value) return;
				_x_xxxx_x_xx_____xx___xx(Flag25Key, value);
			}
		}

		/// <summary>
		/// Adds or removes name and writes the whole list back under MarkedNamesKey only when
		/// membership actually changes. Marking a name that is already marked, or unmarking one
		/// that is absent, does nothing. The condition of each branch calls IsMarked before the
		/// list is touched, and that call is what loads markedNames.
		/// </summary>
		public void SetMarked(string name, bool marked)
		{
			if (marked && !IsMarked(name))
			{
				markedNames.Add(name);
				_x_xxxx_x_xx_____xx___xx(MarkedNamesKey, markedNames);
			}
			else if (!marked && IsMarked(name))
			{
				// Remove drops only the first equal entry.
				markedNames.Remove(name);
				_x_xxxx_x_xx_____xx___xx(MarkedNamesKey, markedNames);
			}
		}

		/// <summary>
		/// Loads the stored list on the first call and falls back to a new empty list when the
		/// stored value is null. Later calls use the cached list, so anything written to
		/// MarkedNamesKey by other means afterwards is not seen. Contains uses default string
		/// equality, which is ordinal and case-sensitive.
		/// </summary>
		public bool IsMarked(string name)
		{
			if (markedNames == null)
			{
				markedNames = __x____xxx_xxx_x__xxxxxx<List<string>>(MarkedNamesKey);
				if (markedNames == null)
				{
					markedNames = new List<string>();
				}
			}
			return markedNames.Contains(name);
		}


		/// <summary>
		/// The last date that passed the check in ValidatedDate; it stays MinValue until one
		/// passes.
		/// </summary>
		private DateTime lastValidatedDate = DateTime.MinValue;

		/// <summary>
		/// Registers a default for each key after the base registration. It uses two inherited
		/// methods: _x_x_xxx_xx__xx__xxxx for the strings, Versions and lists, and
		/// _xxxx_x_xxx_xx__xxx_x_x for the rectangle, dates, numbers, flags, enums and Guid.
		/// </summary>
		protected override void _xxx_x_xx___xx_xxx__x__x()
		{
			base._xxx_x_xx___xx_xxx__x__x();
			_x_x_xxx_xx__xx__xxxx<string>(StringValue1Key, "");
			_x_x_xxx_xx__xx__xxxx<string>(StringValue2Key, "");
			_x_x_xxx_xx__xx__xxxx<string>(StringValue3Key, "");
			_x_x_xxx_xx__xx__xxxx<string>(StringValue4Key, "");
			_xxxx_x_xxx_xx__xxx_x_x<RectangleF>(WindowBoundsKey, RectangleF.Empty);
			_xxxx_x_xxx_xx__xxx_x_x<DateTime>(DateValue1Key, DateTime.MinValue);
			_xxxx_x_xxx_xx__xxx_x_x<int>(ValidationNumberKey, 0);
			_xxxx_x_xxx_xx__xxx_x_x<DateTime>(ValidatedDateKey, DateTime.MinValue);
			_xxxx_x_xxx_xx__xxx_x_x<DateTime>(DateValue2Key, DateTime.MinValue);
			_x_x_xxx_xx__xx__xxxx<string>(ValidationCodeKey, "");
			_x_x_xxx_xx__xx__xxxx<Version>(Version1Key, null);
			_x_x_xxx_xx__xx__xxxx<Version>(Version2Key, null);
			_x_x_xxx_xx__xx__xxxx<Version>(Version3Key, null);
			_x_x_xxx_xx__xx__xxxx<Version>(Version4Key, null);
			// The ModeName default is the ToString text of Default, so ModeName holds text and not
			// the member itself.
			_x_x_xxx_xx__xx__xxxx<string>(ModeNameKey, __xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__x___x_x_x___xxx__xx.Default.ToString());
			// An empty string matches what the GuidSet setter stores for null, and GuidSet reads
			// it back as an empty set when deserialization yields null.
			_x_x_xxx_xx__xx__xxxx<string>(GuidSetKey, "");
			_x_x_xxx_xx__xx__xxxx<string>(StringValue6Key, null);
			_x_x_xxx_xx__xx__xxxx<string>(StringValue7Key, null);
			_x_x_xxx_xx__xx__xxxx<string>(StringValue9Key, null);
			_x_x_xxx_xx__xx__xxxx<List<__xx_x_xxx_____xxxx_xx_x>>(ItemListKey, null);
			_x_x_xxx_xx__xx__xxxx<string>(StringValue8Key, null);
			_xxxx_x_xxx_xx__xxx_x_x<int>(IntValue1Key, 0);
			_x_x_xxx_xx__xx__xxxx<List<___xxxxxxxxx_xxxxx___xx_>>(EntryListKey, ___xxxxxxxxx_xxxxx___xx_._x__x__x_xxxxxx__x_x____);
			_xxxx_x_xxx_xx__xxx_x_x<double>(NumberValueKey, -1d);
			_xxxx_x_xxx_xx__xxx_x_x<bool>(Flag8Key, false);
			_xxxx_x_xxx_xx__xxx_x_x<Guid>(SelectedIdKey, __xx___x___xxxx_x__x__.___x_xxx_xxxx_x_x__x_xxx._x__x_xxx_x_____x_xxxx);
			_xxxx_x_xxx_xx__xxx_x_x<_x_x_x__xxxx_xx_xx_____>(OptionKey, _x_x_x__xxxx_xx_xx_____.__x__xx__x___x____xxxx);
			_xxxx_x_xxx_xx__xxx_x_x<float>(ScaleValueKey, 1f);
			_xxxx_x_xxx_xx__xxx_x_x<bool>(Flag6Key, true);
			_xxxx_x_xxx_xx__xxx_x_x<bool>(Flag7Key, false);
			_xxxx_x_xxx_xx__xxx_x_x<int>(IntValue2Key, 0);
			_xxxx_x_xxx_xx__xxx_x_x<bool>(Flag9Key, false);
			_xxxx_x_xxx_xx__xxx_x_x<bool>(Flag10Key, true);
			_xxxx_x_xxx_xx__xxx_x_x<bool>(Flag11Key, false);
			_xxxx_x_xxx_xx__xxx_x_x<bool>(Flag1Key, false);
			_xxxx_x_xxx_xx__xxx_x_x<bool>(Flag2Key, false);
			_xxxx_x_xxx_xx__xxx_x_x<bool>(Flag4Key, false);
			_xxxx_x_xxx_xx__xxx_x_x<bool>(Flag5Key, false);
			_xxxx_x_xxx_xx__xxx_x_x<bool>(Flag13Key, true);
			_xxxx_x_xxx_xx__xxx_x_x<bool>(Flag15Key, false);
			_xxxx_x_xxx_xx__xxx_x_x<bool>(Flag14Key, true);
			_xxxx_x_xxx_xx__xxx_x_x<bool>(Flag12Key, false);
			// Flag16 defaults to true here, yet it still reads false while the static condition in
			// its getter is false.
			_xxxx_x_xxx_xx__xxx_x_x<bool>(__x___________xx_x__x_x._x__x__x_xx__x_x__x__xx, true);
			_xxxx_x_xxx_xx__xxx_x_x<_xx_x__x__xx_x__x______>(KindSettingKey, default(_xx_x__x__xx_x__x______));
			_xxxx_x_xxx_xx__xxx_x_x<__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._____x_xx_xx___x__x_xx_x>(ValidationKindKey, __xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._____x_xx_xx___x__x_xx_x.Standard);
			_x_x_xxx_xx__xx__xxxx<string>(StringValue5Key, "");
			_xxxx_x_xxx_xx__xxx_x_x<__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xxxx_x___xxxxxxx_xxx_xx>(ChoiceSettingKey, __xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xxxx_x___xxxxxxx_xxx_xx.Ask);
			_xxxx_x_xxx_xx__xxx_x_x<__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__x______x____xx_x__x___>(ModeSettingKey, __xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__x______x____xx_x__x___.Normal);
			_xxxx_x_xxx_xx__xxx_x_x<bool>(Flag17Key, false);
			// An empty list default means IsMarked's own null fallback is only needed when the
			// stored value itself is null.
			_x_x_xxx_xx__xx__xxxx<List<string>>(MarkedNamesKey, new List<string>());
			_xxxx_x_xxx_xx__xxx_x_x<bool>(Flag18Key, true);
			_xxxx_x_xxx_xx__xxx_x_x<bool>(Flag19Key, false);
			_xxxx_x_xxx_xx__xxx_x_x<bool>(Flag3Key, false);
			_xxxx_x_xxx_xx__xxx_x_x<bool>(Flag20Key, true);
			_xxxx_x_xxx_xx__xxx_x_x<bool>(Flag21Key, true);
			_xxxx_x_xxx_xx__xxx_x_x<bool>(Flag22Key, false);
			_xxxx_x_xxx_xx__xxx_x_x<bool>(Flag23Key, false);
			_xxxx_x_xxx_xx__xxx_x_x<bool>(Flag24Key, true);
			_xxxx_x_xxx_xx__xxx_x_x<bool>(Flag25Key, false);
			bool legacyChoice;
			// When a value exists under the legacy key, true becomes Always and false becomes
			// Never. The legacy key is passed to _x_xxxxx_xxx_xx_x____x__, and then ChoiceSetting
			// is assigned. This runs after ChoiceSetting's Ask default is registered, so the
			// migrated value is the one written last.
			if (_xx__xxxxx_xx_x__xxx_x__<bool>(LegacyChoiceKey, out legacyChoice))
			{
				__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xxxx_x___xxxxxxx_xxx_xx choice = legacyChoice
					? __xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xxxx_x___xxxxxxx_xxx_xx.Always
					: __xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xxxx_x___xxxxxxx_xxx_xx.Never;
				_x_xxxxx_xxx_xx_x____x__(LegacyChoiceKey);
				ChoiceSetting = choice;
			}
			// When the static value is non-null, it overwrites StringValue9 every time this method
			// runs, replacing both the null default and any value set earlier.
			if (__xx_x__xx_x_xx_xxxx__xx.__x_x___xxx__x_____xx != null)
			{
				StringValue9 = __xx_x__xx_x_xx_xxxx__xx.__x_x___xxx__x_____xx;
			}
		}

		/// <summary>
		/// Every key below is computed once, when the type is initialized, by passing two literals
		/// to Decode. The resulting text is what the properties and the default registration use,
		/// so editing either literal changes which stored entry a property reaches.
		/// </summary>
		private static readonly string WindowBoundsKey = Decode("\u001F\u0018ééùüòÇÅÆ\u0096Ý©¸º¿\u0091", "");

		private static readonly string StringValue1Key = Decode("", "^]\té\u008B");

		private static readonly string StringValue2Key = Decode("", "F\u0093BÈ1`");

		private static readonly string StringValue3Key = Decode("¶\u0085\u0082\u009AÕpopj|NYQC6", "ûtá\u008D2#VQI");

		private static readonly string StringValue4Key = Decode("", ">éÍäÓ©");

		private static readonly string DateValue1Key = Decode("\u0086\u008Afhdr0IM@N\" *56", "ùù\u009CcÑ\u008E");

		private static readonly string Version1Key = Decode("éÓÎÐÌÚè½±µ\u0086\u0080\u009E\u0090\u008BviuoG_UEM,#=", "¿G\u0015\u0080Ï¼WË");

		private static readonly string Version2Key = Decode("", "å\u0084\u001Bí\u0013,");

		private static readonly string Version3Key = Decode("XD_#=5y7\u0002\u0002\u001C\u0008äøîÿùÒÎÀÊ©¨\u00A0", "");

		private static readonly string Version4Key = Decode("dh{GYQ\u0015.(##(\0\u001E\0\u0013îæúæùÅß×Ý´¨", "¥0\t2\u0018\u008E!V");

		private static readonly string ModeNameKey = Decode("< 3?\u0011\t]\u0019ééáøøÈ", "");

		private static readonly string GuidSetKey = Decode("MO\", >L\0\u0017\u0019\u0011÷éáÿÂÇÂÛØª¯·½\u0096\u0082\u009C\u0086\u0095ketvRE\\TU-9", "ÃØì®Ý\u009B·Ù");

		/// <summary>
		/// Backs ItemList, whose default is null.
		/// </summary>
		private static readonly string ItemListKey = Decode("\u008A\u0082\u0089malwiMD\\\u001733/!9", "¿îª\u0092");

		private static readonly string StringValue6Key = Decode("", "ïbé5jyº¥\u0094&@");

		private static readonly string StringValue7Key = Decode("ôìÓÆØÛÞ²¤»µÌ\u009D\u0098\u0092\u0093chlkM[DG_1$", "Üý\u0015¥:D²");

		private static readonly string StringValue9Key = Decode("}SZ]Q\\'9=4\u000CG\u0003\u001C\u0017ë", "");

		private static readonly string StringValue8Key = Decode("ïþÊÁÄÚ²¬¢ù²\u0084\u009F\u0087\u0089geutj@HUU-,*$", "^ù]â§½2$");

		private static readonly string EntryListKey = Decode("\tàîàÿÀÚÌÞ\u0093·®³«\u0083\u008F\u008B\u009B\u009BmewkEDAGX0", "Í\\Ê\u0089\u0006û!");

		private static readonly string IntValue1Key = Decode("", "");

		private static readonly string NumberValueKey = Decode("", "");

		/// <summary>
		/// Backs SelectedId; the same key is used for its default in the registration method.
		/// </summary>
		private static readonly string SelectedIdKey = Decode("PHO*$7:\u0016\0\u001F\u0019PéíàîÔÛÊÄÔ\u00A0", "¹\u001FmêG\u0003");

		private static readonly string OptionKey = Decode("", "ùuuôøïéÊ\u001BO0½±");

		private static readonly string ScaleValueKey = Decode("", "öV\u0013\u008F(ø");

		private static readonly string Flag9Key = Decode("", "");

		private static readonly string Flag10Key = Decode("EN&,4*:\u0008\u000E\u0011\u0008¬êÿùêÀÂÇÊ³\u00AD¹¿¸\u0093\u0098\u0094\u0096s{jwoGC", "Ø³âÅ3");

		private static readonly string Flag11Key = Decode("", "");

		private static readonly string Flag1Key = Decode("", "");

		private static readonly string Flag4Key = Decode("mVNT\\2\" 69\u0010D\u0018\u000B\u001CôèõïÇÝØØË¢¤§¾\u0088\u0089\u0083\u0099\u009A`tc{OLJR", "Uð`vë\u0099ÕK");

		private static readonly string Flag5Key = Decode("\u008Dwiu\u007FSMAUX7e;*\u0014\u000F\u0001\0\u001BëþáêðÖÈÆÏ«¬£³·\u0084\u0080\u009C\u009Dgq`vpAIW", "Î\u0002>î¿y#·Ê\u0017cÊÐß");

		private static readonly string Flag12Key = Decode("ÀÅÛ£©¡¿\u008F\u008B\u008A\u0085Ódxg{B@BSS0/7-\u0001\u000E\u0002\u0006\u000Bëïÿ÷ïÃÃÝÕ¥", "iÉ%X\u001Cù`");

		private static readonly string Flag8Key = Decode("´¹·¿\u0085\u0095\u008B\u009B\u009Fax<xTSOVT./?,6\u0008\u000B\u001B\u001EúùñùúÀÈ", "£\u00A0\u0012n\u0086µ_");

		private static readonly string Flag13Key = Decode("\u0088rbhpnFDR]Lh(99\u0007\r\u0014\u0012\u001AçþüíÒÍÝ", "X\u0002¥øB");

		private static readonly string Flag20Key = Decode("ÞÇÙ¥¯£½±\u0085\u0088\u0087Õpb~o~EN[N,=#80\u0007\u001E\u0012\u0013ïûãÿîÐ", "!¬=£;");

		private static readonly string Flag15Key = Decode("ïÔÈÒÞ°¬¾´»\u0096Â\u009B\u0093flRe\u007FLB}[,-\u00068\t\u0005\t", "?s\u0008ä¡\u0017\u0013\n¾s8:\u000B");

		private static readonly string Flag14Key = Decode("ÑÚÊÐØ¶®¼º\u0085\u0094À\u0090\u0091fnv}ECOAH\")95:\u0008\u0019\u0004\tçÿùòé", "´*Os\u009Fù$gi\u0095Å");

		/// <summary>
		/// Backs ChoiceSetting, which is also the target of the legacy migration.
		/// </summary>
		private static readonly string ChoiceSettingKey = Decode("ÞÇÙ¥¯£½±\u0085\u0088\u0087Õgxp\u007F~HIPI-91#*\u0004\u000F\u001B\u0017äæûòô×ÛÝÊ©³§º²", "<Ð\u007F\"êH\u0005");

		private static readonly string Flag6Key = Decode("ÐÕËÓÙ±¯¿»º\u0095Ã\u0087\u0093l}eqoGYGO#;$\".", "");

		private static readonly string Flag7Key = Decode("", "");

		private static readonly string IntValue2Key = Decode("DI'/5%;\u000B\u000F\u0016\t¯üææóÑÆÐÜ²", "¢ó{\"P§");

		private static readonly string Flag2Key = Decode("»\u00A0¼\u0086\u0082\u009C\u0090\u0092gna7SOAB]7>0;7\u000B\u0008\u001A\u000FõáõùðÊØÖÉ¨»ª»\u00AD\u0090\u0092", "FË\u0094%ø¹PP");

		private static readonly string KindSettingKey = Decode("oTHR^0,>4;\u0016B\u0011\u0008àááåîËÙÆÚ²®º°®\u008A\u008B", "¿Çj-\u008Cç*Ä");

		private static readonly string Flag17Key = Decode("PUKSY1/?;:\u0015C\u0001\u0008çêåäêÊÁÞß¯½¼", "");

		/// <summary>
		/// Shared by the lazy load in IsMarked, the write-backs in SetMarked and the empty-list
		/// default.
		/// </summary>
		private static readonly string MarkedNamesKey = Decode("L1/7=-\u0003\u0003\u0017\u001Eñ§øþúÁÉÝÙ®¥¢·³\u0080\u0098", "·\u001Dª¼\\\u001BE\u009CDJ");

		private static readonly string Flag18Key = Decode("\u008Aplvrl@BP_2f.#)\u000B\u001E\u0002\u001DáóëöôÆÉÚ", "%\u009AÅu");

		private static readonly string Flag19Key = Decode("oTHR^0,>4;\u0016B\u0012\u000FõçúæùÅß×ß²¢«º²\u008F\u0093", "B\u0019H{[_¼æü\u008E/\u0097¬ÑW");

		private static readonly string Flag3Key = Decode("sxt~zTHZX':~#1\u0010\u000F\u001B\u001FòéüûòÑØ×Ü¶¢\u00A0¡¯", "");

		private static readonly string Flag21Key = Decode("", "");

		private static readonly string ModeSettingKey = Decode("ÔÙ×ß¥µ«»¿\u0086\u0099ß\u008AewaghPECLP4)1)", "");

		private static readonly string Flag22Key = Decode("", "");

		private static readonly string Flag23Key = Decode("", "öÛl\u007FX¶");

		private static readonly string Flag24Key = Decode("&/\u0001\r\u0017\u000Båéíðï\u008DÙÈÖÜ©£µ«\u0092\u0085\u0099\u0094\u009Frd{uGQYC", "§ç\u0087?ÝQu\u009F");

		private static readonly string Flag25Key = Decode("u~v|DZJX^!8|0\u0007\t\u0001\u0007\u0019äøðè÷ÏÎÇÏ§º¤", "");

		/// <summary>
		/// Read only during default registration, where any value found is moved into
		/// ChoiceSetting.
		/// </summary>
		private static readonly string LegacyChoiceKey = Decode("", "û\u001EüU£Ê¯\u009BjàU");

		/// <summary>
		/// This key, together with ValidatedDateKey, ValidationCodeKey and ValidationKindKey, backs
		/// the four values that ValidatedDate hands to the check.
		/// </summary>
		private static readonly string ValidationNumberKey = Decode("chDNJDX*(7*N\u0006\u0002\u0001", "");

		private static readonly string ValidatedDateKey = Decode("", "");

		private static readonly string ValidationCodeKey = Decode("\u0083\u0088goue{KOVIo=?2<\u0010\u000E", "(ää\u0002ê\u0095\u0019^©Â©\rw");

		private static readonly string ValidationKindKey = Decode("ybrx@^VT\"-<x)\u001D\u001B\u0017", "Ôª'b\u0006¯");

		private static readonly string StringValue5Key = Decode("!*:\0\u0008\u0006\u001Eìêõä°ÈÉÀÉ\u00A0¯ª", "ÞBÐ_m²2®W½\u00A0î¬ßj\u00016¬");

		/// <summary>
		/// Backs DateValue2, whose registered default is MinValue.
		/// </summary>
		private static readonly string DateValue2Key = Decode("õþöüÄÚÊØÞ¡¸ü°\u008E\u0094\u009A", "");

	}
}
