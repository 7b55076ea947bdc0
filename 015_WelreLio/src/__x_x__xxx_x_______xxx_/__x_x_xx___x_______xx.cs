/*
 * Holds a set of persisted settings. Each property reads and writes a typed value under its own
 * string key through two base-class helpers: `_xxx_x_x_x_xx_x___x_xxxx<T>` to read and
 * `_x___x_______xxxxxxx_x__` to write. The key strings are built once, during type initialization,
 * by passing encoded literals through `Decode`. The overridden `__xxxxxxxx___xx_xx___` first
 * registers a default for each key, then moves a legacy stored flag into the connection-mode
 * property. A few properties add logic on top of plain storage: a date that an external validator
 * checks and caches, a GUID set stored as JSON text, a platform-gated flag, a flag that refuses to
 * turn on unless an external condition holds, and a lazily loaded list of flagged names.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using CoreFx.System.Drawing;

namespace WelreLio.__x_x__xxx_x_______xxx_
{
	/// <summary>
	/// Settings type whose storage, change handling and key registration all come from the base
	/// class; the constructor only forwards the connection manager.
	/// </summary>
	public class __x_x_xx___x_______xx : WelreLio._x_x_x_xxxx_xxxxx__xx_xx.___x_xx___x_x_x_x_x_xx__
	{
		/// <summary>
		/// Cache of the list stored under FlaggedNamesKey. It stays null until
		/// `_xxxx_x__x_xxx_xx_x__x__` first runs, and `___xxx_x_x_x______x__xx` always calls that
		/// method in its conditions before touching the list, so the list is loaded before any Add
		/// or Remove.
		/// </summary>
		private List<string> _flaggedNames;

		/// <summary>
		/// Like most properties here, the getter returns whatever the base class holds under the
		/// key, and the setter hands the new value straight to the base class with no checks.
		/// </summary>
		public string _______x_x____xx________
		{
			get {
				return _xxx_x_x_x_xx_x___x_xxxx<string>(Text1Key);
			}
			set {
				_x___x_______xxxxxxx_x__(Text1Key, value);
			}
		}
		public string _xx__xx__xx_xxxxx___xxxx
		{
			get {
				return _xxx_x_x_x_xx_x___x_xxxx<string>(Text2Key);
			}
			set {
				_x___x_______xxxxxxx_x__(Text2Key, value);
			}
		}
		public string ___x_xx_xx____xx___xx__
		{
			get {
				return _xxx_x_x_x_xx_x___x_xxxx<string>(Text3Key);
			}
			set {
				_x___x_______xxxxxxx_x__(Text3Key, value);
			}
		}
		public string _xx__x_x_xxxxxx_xx__xx_x
		{
			get {
				return _xxx_x_x_x_xx_x___x_xxxx<string>(Text4Key);
			}
			set {
				_x___x_______xxxxxxx_x__(Text4Key, value);
			}
		}
		/// <summary>
		/// The default registered for this key is RectangleF.Empty.
		/// </summary>
		public RectangleF __xxxx_x_xxx__x___xx__x_
		{
			get {
				return _xxx_x_x_x_xx_x___x_xxxx<RectangleF>(BoundsKey);
			}
			set {
				_x___x_______xxxxxxx_x__(BoundsKey, value);
			}
		}
		public DateTime ________xxxx__x_x_x__x_x
		{
			get {
				return _xxx_x_x_x_xx_x___x_xxxx<DateTime>(Date1Key);
			}
			set {
				_x___x_______xxxxxxx_x__(Date1Key, value);
			}
		}
		/// <summary>
		/// One of the inputs the validator uses when the `__xx____xx_xxx____x_xxxx` getter runs;
		/// changing it can make an already stored validated date fail its next check.
		/// </summary>
		public int _xxxxx_xx__x___x_xx___
		{
			get {
				return _xxx_x_x_x_xx_x___x_xxxx<int>(ValidationNumberKey);
			}
			set {
				_x___x_______xxxxxxx_x__(ValidationNumberKey, value);
			}
		}
		/// <summary>
		/// Text passed as the last argument to the validator in the `__xx____xx_xxx____x_xxxx`
		/// getter; its default is the empty string.
		/// </summary>
		public string _x_x_x_xx_x_x_x_x___xxx
		{
			get {
				return _xxx_x_x_x_xx_x___x_xxxx<string>(ValidationTextKey);
			}
			set {
				_x___x_______xxxxxxx_x__(ValidationTextKey, value);
			}
		}
		/// <summary>
		/// Derives one number from the sum of the key's first four characters, truncated to 16 bits
		/// by the char cast; characters after the fourth are ignored. Each character of the encoded
		/// text is then XORed with (num + i * 7) % 255. For example, if the four characters sum to
		/// 300, the mask is 45 at index 0, 52 at index 1 and 59 at index 2. Because the mask is
		/// below 255, only the low 8 bits of each character change. XOR is its own inverse, so
		/// running the output through Decode with the same key gives back the input.
		/// </summary>
		static string Decode(string encoded, string key)
		{
			var num = (char)(key[0] + key[1] + key[2] + key[3]);
			var array = encoded.ToCharArray ();
			for (var i = 0; i < array.Length; i++) {
				array [i] = (char)(array [i] ^ ((num + i * 7) % 255));
			}
			return new string (array);
		}

		/// <summary>
		/// The last stored date that passed validation. It starts at DateTime.MinValue and lets
		/// repeated reads of an unchanged value skip the validator call.
		/// </summary>
		DateTime _lastValidatedDate = DateTime.MinValue;
		public DateTime __xx____xx_xxx____x_xxxx
		{
			// When the stored date equals the cached one, it is returned without a new check. A
			// stored MinValue therefore returns at once, which matches the failure result anyway.
			get {
				var dateTime = _xxx_x_x_x_xx_x___x_xxxx<DateTime> (ValidatedDateKey);
				if (dateTime == _lastValidatedDate) {
					return dateTime;
				}
				// The date is checked against the stored number, the validation kind and the
				// validation text. On success the date is cached. On failure MinValue is returned
				// while the stored value stays as it is.
				if (_x_x__x_xx_xx_xx__xx.__x_x_x_xx_x___xxxx__xx_.__x_xx_xx___________xx (dateTime, _xxxxx_xx__x___x_xx___, __x_x__x_x___x___xx_x___, _x_x_x_xx_x_x_x_x___xxx)) {
					_lastValidatedDate = dateTime;
					return dateTime;
				}
				return DateTime.MinValue;
			}
			// The raw value is stored without any check; validation happens only on the next read.
			set {
				_x___x_______xxxxxxx_x__(ValidatedDateKey, value);
			}
		}
		public DateTime __xx__x___x_xx___xxxx___
		{
			get {
				return _xxx_x_x_x_xx_x___x_xxxx<DateTime>(Date2Key);
			}
			set {
				_x___x_______xxxxxxx_x__(Date2Key, value);
			}
		}
		/// <summary>
		/// Validation kind passed to the validator; its default is registered with the same enum
		/// member that also serves as the default for the connection and layout modes.
		/// </summary>
		public WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._x____x_____xxxx_xxx_xx_ __x_x__x_x___x___xx_x___
		{
			get {
				return _xxx_x_x_x_xx_x___x_xxxx<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._x____x_____xxxx_xxx_xx_>(ValidationKindKey);
			}
			set {
				_x___x_______xxxxxxx_x__(ValidationKindKey, value);
			}
		}
		public string ___x_x__x_xx_x_x_xxx_x_
		{
			get {
				return _xxx_x_x_x_xx_x___x_xxxx<string>(Text5Key);
			}
			set {
				_x___x_______xxxxxxx_x__(Text5Key, value);
			}
		}
		/// <summary>
		/// These Version properties default to null, so callers must expect a null result until a
		/// value is set.
		/// </summary>
		public Version __xx_x__xx__xx_xxxx_x___
		{
			get {
				return _xxx_x_x_x_xx_x___x_xxxx<Version>(Version1Key);
			}
			set {
				_x___x_______xxxxxxx_x__(Version1Key, value);
			}
		}
		public Version _xx__x__x_x_x____xxx_xx_
		{
			get {
				return _xxx_x_x_x_xx_x___x_xxxx<Version>(Version2Key);
			}
			set {
				_x___x_______xxxxxxx_x__(Version2Key, value);
			}
		}
		public Version _xxx__x__xx__x_____xxx_
		{
			get {
				return _xxx_x_x_x_xx_x___x_xxxx<Version>(Version3Key);
			}
			set {
				_x___x_______xxxxxxx_x__(Version3Key, value);
			}
		}
		public Version __x__xxx_x_xx__x_x__x___
		{
			get {
				return _xxx_x_x_x_xx_x___x_xxxx<Version>(Version4Key);
			}
			set {
				_x___x_______xxxxxxx_x__(Version4Key, value);
			}
		}
		/// <summary>
		/// Stored as plain text; the default is the string form of an enum member (see the defaults
		/// method), so readers compare or parse strings, not enum values.
		/// </summary>
		public string ______x____xxx__x______
		{
			get {
				return _xxx_x_x_x_xx_x___x_xxxx<string>(ModeNameKey);
			}
			set {
				_x___x_______xxxxxxx_x__(ModeNameKey, value);
			}
		}
		/// <summary>
		/// The set is kept as JSON text. Each read deserializes a new HashSet, so changes made to
		/// the returned set are not stored until the whole set is assigned back.
		/// </summary>
		public HashSet<Guid> _x____xx_xx_____xx__x
		{
			get {
				var hashSet = JsonConvert.DeserializeObject<HashSet<Guid>>(_xxx_x_x_x_xx_x___x_xxxx<string>(IdSetKey));
				// If the stored text deserializes to null, an empty set is returned instead, so
				// callers never receive null.
				if (hashSet != null) {
					return hashSet;
				}
				return new HashSet<Guid> ();
			}
			set {
				// A null set is stored as the empty string; any other set is stored as a compact
				// JSON array of GUIDs.
				var attachmentsJson = value == null ? "" : JsonConvert.SerializeObject(value, Formatting.None);
				_x___x_______xxxxxxx_x__(IdSetKey, attachmentsJson);
			}
		}
		public string _x__x__xxxxx__x_xxxx_xx_
		{
			get {
				return _xxx_x_x_x_xx_x___x_xxxx<string>(Text6Key);
			}
			set {
				_x___x_______xxxxxxx_x__(Text6Key, value);
			}
		}
		public string _xxx_x__xx__xx_x___x__x
		{
			get {
				return _xxx_x_x_x_xx_x___x_xxxx<string>(Text7Key);
			}
			set {
				_x___x_______xxxxxxx_x__(Text7Key, value);
			}
		}
		public string _xxx_x_xxxx__x_xx_x_xx_x
		{
			get {
				return _xxx_x_x_x_xx_x___x_xxxx<string>(Text8Key);
			}
			set {
				_x___x_______xxxxxxx_x__(Text8Key, value);
			}
		}
		public string _x_x_x_xxxx____x_x
		{
			get {
				return _xxx_x_x_x_xx_x___x_xxxx<string>(Text9Key);
			}
			set {
				_x___x_______xxxxxxx_x__(Text9Key, value);
			}
		}
		/// <summary>
		/// Typed list read straight from the base store; its default is null, so callers must
		/// handle a null list.
		/// </summary>
		public List<_x___x__xx___xx__x_x_xx_> __x_x_x_xxxx___xxx____
		{
			get {
				return _xxx_x_x_x_xx_x___x_xxxx<List<_x___x__xx___xx__x_x_xx_>>(EntryListKey);
			}
			set {
				_x___x_______xxxxxxx_x__(EntryListKey, value);
			}
		}
		public int _x_xx__x_x_x____________
		{
			get {
				return _xxx_x_x_x_xx_x___x_xxxx<int>(CountKey);
			}
			set {
				_x___x_______xxxxxxx_x__(CountKey, value);
			}
		}
		public List<WelreLio._x_x_x_xxxx_xxxxx__xx_xx.__x___xxxxxx____x_x__xxx> _x___xx_____xx__xx___xx
		{
			get {
				return _xxx_x_x_x_xx_x___x_xxxx<List<WelreLio._x_x_x_xxxx_xxxxx__xx_xx.__x___xxxxxx____x_x__xxx>>(ItemListKey);
			}
			set {
				_x___x_______xxxxxxx_x__(ItemListKey, value);
			}
		}
		/// <summary>
		/// Its default is -1.0, not 0.0, so a zero read back here was set explicitly.
		/// </summary>
		public double _xxx____x___xxxx___xx__
		{
			get {
				return _xxx_x_x_x_xx_x___x_xxxx<double>(RatioKey);
			}
			set {
				_x___x_______xxxxxxx_x__(RatioKey, value);
			}
		}
		/// <summary>
		/// Its default is a GUID taken from an external static member when defaults are registered.
		/// </summary>
		public Guid __x__x__x____xxx_xxxx
		{
			get {
				return _xxx_x_x_x_xx_x___x_xxxx<Guid>(IdKey);
			}
			set {
				_x___x_______xxxxxxx_x__(IdKey, value);
			}
		}
		public __x____xx__x_xxxx____x_ ___________x__xx____xxxx
		{
			get {
				return _xxx_x_x_x_xx_x___x_xxxx<__x____xx__x_xxxx____x_>(StyleKey);
			}
			set {
				_x___x_______xxxxxxx_x__(StyleKey, value);
			}
		}
		/// <summary>
		/// Its default is 1.0f.
		/// </summary>
		public float _x____x__x__x___xxx_____
		{
			get {
				return _xxx_x_x_x_xx_x___x_xxxx<float>(ScaleKey);
			}
			set {
				_x___x_______xxxxxxx_x__(ScaleKey, value);
			}
		}
		public bool ___x_x_xx___xx_x__xxxx_
		{
			get {
				return _xxx_x_x_x_xx_x___x_xxxx<bool>(Flag1Key);
			}
			set {
				_x___x_______xxxxxxx_x__(Flag1Key, value);
			}
		}
		public bool ___x____x_x_xx___x_x_
		{
			get {
				return _xxx_x_x_x_xx_x___x_xxxx<bool>(Flag2Key);
			}
			set {
				_x___x_______xxxxxxx_x__(Flag2Key, value);
			}
		}
		public bool _x_x__x_x_xxxxx_x_xx_
		{
			get {
				return _xxx_x_x_x_xx_x___x_xxxx<bool>(Flag3Key);
			}
			set {
				_x___x_______xxxxxxx_x__(Flag3Key, value);
			}
		}
		public bool _x_x_x_x__x__xxx__xxxx
		{
			get {
				return _xxx_x_x_x_xx_x___x_xxxx<bool>(Flag4Key);
			}
			set {
				_x___x_______xxxxxxx_x__(Flag4Key, value);
			}
		}
		public bool _x_xxx_x_x__x_xx_x_xxx
		{
			get {
				return _xxx_x_x_x_xx_x___x_xxxx<bool>(Flag5Key);
			}
			set {
				_x___x_______xxxxxxx_x__(Flag5Key, value);
			}
		}
		public bool _x__x__x_xxx____xx_xxx_x
		{
			get {
				return _xxx_x_x_x_xx_x___x_xxxx<bool>(Flag6Key);
			}
			set {
				_x___x_______xxxxxxx_x__(Flag6Key, value);
			}
		}
		public bool _x___xxx__xx_____xx_xx_x
		{
			get {
				return _xxx_x_x_x_xx_x___x_xxxx<bool>(Flag7Key);
			}
			set {
				_x___x_______xxxxxxx_x__(Flag7Key, value);
			}
		}
		public bool _x_____xx_xx_x__xxxxx_
		{
			get {
				return _xxx_x_x_x_xx_x___x_xxxx<bool>(Flag8Key);
			}
			set {
				_x___x_______xxxxxxx_x__(Flag8Key, value);
			}
		}
		public int _x______xx_x_x_x__xx__
		{
			get {
				return _xxx_x_x_x_xx_x___x_xxxx<int>(LevelKey);
			}
			set {
				_x___x_______xxxxxxx_x__(LevelKey, value);
			}
		}
		public bool _x_x__xxx_x___xxxx_x_xx
		{
			get {
				return _xxx_x_x_x_xx_x___x_xxxx<bool>(Flag9Key);
			}
			set {
				_x___x_______xxxxxxx_x__(Flag9Key, value);
			}
		}
		public bool _xxxx_x__x_xx___xx___
		{
			get {
				return _xxx_x_x_x_xx_x___x_xxxx<bool>(Flag10Key);
			}
			set {
				_x___x_______xxxxxxx_x__(Flag10Key, value);
			}
		}
		public bool _x_____xx_x_xx_xx_xxxxx_
		{
			get {
				return _xxx_x_x_x_xx_x___x_xxxx<bool>(Flag11Key);
			}
			set {
				_x___x_______xxxxxxx_x__(Flag11Key, value);
			}
		}
		public bool __xxxxx_x____x___xxxxx__
		{
			get {
				return _xxx_x_x_x_xx_x___x_xxxx<bool>(Flag12Key);
			}
			set {
				_x___x_______xxxxxxx_x__(Flag12Key, value);
			}
		}
		public bool _x_xxxxx_x____x_xxxxx__x
		{
			get {
				return _xxx_x_x_x_xx_x___x_xxxx<bool>(Flag13Key);
			}
			set {
				_x___x_______xxxxxxx_x__(Flag13Key, value);
			}
		}
		/// <summary>
		/// On Windows the getter always returns false, whatever is stored. The setter still stores
		/// the value, so it shows again when the same settings are read on another platform.
		/// </summary>
		public bool _x___xx__x____x_xx_x_xx
		{
			get {
				if (global::WelreLio.Common.PlatformInfo.IsWindows) {
					return false;
				}
				return _xxx_x_x_x_xx_x___x_xxxx<bool>(Flag14Key);
			}
			set {
				_x___x_______xxxxxxx_x__(Flag14Key, value);
			}
		}
		public bool _xxx__xxxxx_x_xxxx_xx__
		{
			get {
				return _xxx_x_x_x_xx_x___x_xxxx<bool>(Flag15Key);
			}
			set {
				_x___x_______xxxxxxx_x__(Flag15Key, value);
			}
		}
		/// <summary>
		/// Besides normal assignment, this property is also written once by the legacy-flag
		/// migration in the defaults method.
		/// </summary>
		public WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x___x_x_xxxx___x_xx__ _xx_xx_xxxx____x_x__x_
		{
			get {
				return _xxx_x_x_x_xx_x___x_xxxx<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x___x_x_xxxx___x_xx__>(ConnectionModeKey);
			}
			set {
				_x___x_______xxxxxxx_x__(ConnectionModeKey, value);
			}
		}
		public WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.___x_x_xx_xxx_xx__x___x_ _x_x_xxxxx_xx_x_xxx_
		{
			get {
				return _xxx_x_x_x_xx_x___x_xxxx<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.___x_x_xx_xxx_xx__x___x_>(LayoutModeKey);
			}
			set {
				_x___x_______xxxxxxx_x__(LayoutModeKey, value);
			}
		}
		/// <summary>
		/// True only when the flag stored under the base-class key is true and the external
		/// condition `___x__xx____x_x_xx____` also holds. While the condition is false, this getter
		/// reads false even if the stored flag is true.
		/// </summary>
		public bool _______xx_xxx_xxxxx_x__x
		{
			get {
				return _xxx_x_x_x_xx_x___x_xxxx<bool>(WelreLio._x_x_x_xxxx_xxxxx__xx_xx.___x_xx___x_x_x_x_x_xx__._xxxx__x___xx_x__x_xx_x_) && _x_x__x_xx_xx_xx__xx.___x__xx____x_x_xx____;
			}
			set {
				// The comparison uses the combined getter. For example, with the condition false,
				// assigning false matches the getter's false and returns here, so nothing is
				// stored.
				if (value == _______xx_xxx_xxxxx_x__x) {
					return;
				}
				// Turning the flag on while the condition is false does not store anything.
				// Instead, two translated texts are passed to `_xxx_x_xxxxx_x_xxxx_xx__`.
				if (!_x_x__x_xx_xx_xx__xx.___x__xx____x_x_xx____ && value) {
					_x_x__x_xx_xx_xx__xx._x___xxxxx____xx__x_x_._xxx_x_xxxxx_x_xxxx_xx__(WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(Decode("\0\u0005\u0007\u0011\u0012ëáôá\u009Eé»¾¸Ä©»µ·¶¿cggiccm", "ó¨±\u0006¬FYlÊ»Ô"), 0, false), WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(Decode("\n!?\u0004-\u000B\u001F\tíäü·ó×ËÙÐ\u00A0¢´»´\u008F\u0083\u0093²mZcw", "°¬¸6\u007FÛåkæ"), 0, false));
				} else {
					// Reached when the condition holds, or when the flag is being turned off while
					// the getter still reads true; the value is then stored under the base-class
					// key.
					_x___x_______xxxxxxx_x__(WelreLio._x_x_x_xxxx_xxxxx__xx_xx.___x_xx___x_x_x_x_x_xx__._xxxx__x___xx_x__x_xx_x_, value);
				}
			}
		}
		/// <summary>
		/// Its default is default(T) of the enum, that is, the member with value zero.
		/// </summary>
		public WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xx_xx__xxx__xxx_x_x_x_x _xx__x_____x__x_x_xx_x
		{
			get {
				return _xxx_x_x_x_xx_x___x_xxxx<WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xx_xx__xxx__xxx_x_x_x_x>(DisplayModeKey);
			}
			set {
				_x___x_______xxxxxxx_x__(DisplayModeKey, value);
			}
		}
		public bool ___x_x__x_xxxx__x_xx_xx_
		{
			get {
				return _xxx_x_x_x_xx_x___x_xxxx<bool>(Flag16Key);
			}
			set {
				_x___x_______xxxxxxx_x__(Flag16Key, value);
			}
		}
		public bool _xx__xxxx____xx_____x_x_
		{
			get {
				return _xxx_x_x_x_xx_x___x_xxxx<bool>(Flag17Key);
			}
			set {
				_x___x_______xxxxxxx_x__(Flag17Key, value);
			}
		}
		public bool __x_x__xxxxx___x_xx_x__x
		{
			get {
				return _xxx_x_x_x_xx_x___x_xxxx<bool>(Flag18Key);
			}
			set {
				_x___x_______xxxxxxx_x__(Flag18Key, value);
			}
		}
		public bool _xxxxxx__xxx__x_xxxxxxx
		{
			get {
				return _xxx_x_x_x_xx_x___x_xxxx<bool>(Flag19Key);
			}
			set {
				_x___x_______xxxxxxx_x__(Flag19Key, value);
			}
		}
		/// <summary>
		/// The setter also copies the value into an external static property. The getter reads only
		/// the stored value, so that copy is updated only through this setter and not on load.
		/// </summary>
		public bool ___xx_xxx__x___xx_x_x_xx
		{
			get {
				return _xxx_x_x_x_xx_x___x_xxxx<bool>(Flag20Key);
			}
			set {
				_x___x_______xxxxxxx_x__(Flag20Key, value);
				_x_x__x_xx_xx_xx__xx._x_xxx_x___xx_____xx_xx.___xx___xxx_____xx_xx___ = value;
			}
		}
		public bool _xxx__xx__x__x_______xx_
		{
			get {
				return _xxx_x_x_x_xx_x___x_xxxx<bool>(Flag21Key);
			}
			set {
				_x___x_______xxxxxxx_x__(Flag21Key, value);
			}
		}
		public bool _xxxx_x_____xxx__xx_x_xx
		{
			get {
				return _xxx_x_x_x_xx_x___x_xxxx<bool>(Flag22Key);
			}
			set {
				// The write is skipped when the value is unchanged, so assigning the current value
				// never reaches the base-class setter. The next two properties follow the same
				// rule.
				if (_xxxx_x_____xxx__xx_x_xx != value) {
					_x___x_______xxxxxxx_x__(Flag22Key, value);
				}
			}
		}
		public bool _x___xxxxxx_xxx____x___x
		{
			get {
				return _xxx_x_x_x_xx_x___x_xxxx<bool>(Flag23Key);
			}
			set {
				if (_x___xxxxxx_xxx____x___x != value) {
					_x___x_______xxxxxxx_x__(Flag23Key, value);
				}
			}
		}
		public bool __x_xx___xxx__xx_xx_xxxx
		{
			get {
				return _xxx_x_x_x_xx_x___x_xxxx<bool>(Flag24Key);
			}
			set {
				if (__x_xx___xxx__xx_xx_xxxx != value) {
					_x___x_______xxxxxxx_x__(Flag24Key, value);
				}
			}
		}
		/// <summary>
		/// Adds the name when flagged is true and it is missing, or removes it when flagged is
		/// false and it is present. Adding a name twice or removing one that is absent changes
		/// nothing and writes nothing. After a change, the whole list is written back under
		/// FlaggedNamesKey.
		/// </summary>
		public void ___xxx_x_x_x______x__xx(string name, bool flagged)
		{
			if (flagged && !_xxxx_x__x_xxx_xx_x__x__(name)) {
				_flaggedNames.Add(name);
				_x___x_______xxxxxxx_x__(FlaggedNamesKey, _flaggedNames);
			} else if (!flagged && _xxxx_x__x_xxx_xx_x__x__(name)) {
				_flaggedNames.Remove(name);
				_x___x_______xxxxxxx_x__(FlaggedNamesKey, _flaggedNames);
			}
		}
		/// <summary>
		/// On first use, the cached list is loaded from the store, or an empty list is used if
		/// nothing is stored. Later calls reuse the cache, so values written to that key by other
		/// code are not picked up. Matching uses the default string comparison, which is ordinal
		/// and case-sensitive.
		/// </summary>
		public bool _xxxx_x__x_xxx_xx_x__x__(string name)
		{
			if (_flaggedNames == null) {
				_flaggedNames = _xxx_x_x_x_xx_x___x_xxxx<List<string>>(FlaggedNamesKey);
				if (_flaggedNames == null) {
					_flaggedNames = new List<string> ();
				}
			}
			return _flaggedNames.Contains(name);
		}
		public __x_x_xx___x_______xx(WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxx_xx_x__x_xxxxx_x_xxx.IClientDataConnectionManager connectionManager) : base(connectionManager)
		{
		}

		/// <summary>
		/// The base defaults are registered first. In this list, `__xxx_xxxx__x______xxx` is used
		/// for strings, Versions and lists, and `___xxxxx_____x_x_xx__` for value types, enums and
		/// booleans.
		/// </summary>
		protected override void __xxxxxxxx___xx_xx___()
		{
			base.__xxxxxxxx___xx_xx___();
			__xxx_xxxx__x______xxx<string>(Text1Key, "");
			__xxx_xxxx__x______xxx<string>(Text2Key, "");
			__xxx_xxxx__x______xxx<string>(Text3Key, "");
			__xxx_xxxx__x______xxx<string>(Text4Key, "");
			___xxxxx_____x_x_xx__<RectangleF>(BoundsKey, RectangleF.Empty);
			___xxxxx_____x_x_xx__<DateTime>(Date1Key, DateTime.MinValue);
			___xxxxx_____x_x_xx__<int>(ValidationNumberKey, 0);
			___xxxxx_____x_x_xx__<DateTime>(ValidatedDateKey, DateTime.MinValue);
			___xxxxx_____x_x_xx__<DateTime>(Date2Key, DateTime.MinValue);
			__xxx_xxxx__x______xxx<string>(ValidationTextKey, "");
			__xxx_xxxx__x______xxx<Version>(Version1Key, null);
			__xxx_xxxx__x______xxx<Version>(Version2Key, null);
			__xxx_xxxx__x______xxx<Version>(Version3Key, null);
			__xxx_xxxx__x______xxx<Version>(Version4Key, null);
			__xxx_xxxx__x______xxx<string>(ModeNameKey, WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.____xxx_x___x_xxx_x__.__xx_x__x_x_xx_x_xx.ToString());
			__xxx_xxxx__x______xxx<string>(IdSetKey, "");
			__xxx_xxxx__x______xxx<string>(Text6Key, null);
			__xxx_xxxx__x______xxx<string>(Text7Key, null);
			__xxx_xxxx__x______xxx<string>(Text9Key, null);
			__xxx_xxxx__x______xxx<List<_x___x__xx___xx__x_x_xx_>>(EntryListKey, null);
			__xxx_xxxx__x______xxx<string>(Text8Key, null);
			___xxxxx_____x_x_xx__<int>(CountKey, 0);
			__xxx_xxxx__x______xxx<List<WelreLio._x_x_x_xxxx_xxxxx__xx_xx.__x___xxxxxx____x_x__xxx>>(ItemListKey, WelreLio._x_x_x_xxxx_xxxxx__xx_xx.__x___xxxxxx____x_x__xxx.__xx_xxx__xx_xx_xx__);
			___xxxxx_____x_x_xx__<double>(RatioKey, -1.0);
			___xxxxx_____x_x_xx__<bool>(Flag8Key, false);
			___xxxxx_____x_x_xx__<Guid>(IdKey, WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxxxx__xxxx___x__x___x_.___xx________xx_xxxx__x._x______xx_x_______xxxx);
			___xxxxx_____x_x_xx__<__x____xx__x_xxxx____x_>(StyleKey, __x____xx__x_xxxx____x_._xxx_x_xxx_xxxxx___xx_x);
			___xxxxx_____x_x_xx__<float>(ScaleKey, 1.0f);
			___xxxxx_____x_x_xx__<bool>(Flag6Key, true);
			___xxxxx_____x_x_xx__<bool>(Flag7Key, false);
			___xxxxx_____x_x_xx__<int>(LevelKey, 0);
			___xxxxx_____x_x_xx__<bool>(Flag9Key, false);
			___xxxxx_____x_x_xx__<bool>(Flag10Key, true);
			___xxxxx_____x_x_xx__<bool>(Flag11Key, false);
			___xxxxx_____x_x_xx__<bool>(Flag1Key, false);
			___xxxxx_____x_x_xx__<bool>(Flag2Key, false);
			___xxxxx_____x_x_xx__<bool>(Flag4Key, false);
			___xxxxx_____x_x_xx__<bool>(Flag5Key, false);
			___xxxxx_____x_x_xx__<bool>(Flag13Key, true);
			___xxxxx_____x_x_xx__<bool>(Flag15Key, false);
			// Defaults to true, but the property getter still returns false on Windows.
			___xxxxx_____x_x_xx__<bool>(Flag14Key, true);
			___xxxxx_____x_x_xx__<bool>(Flag12Key, false);
			// Defaults to true under the base-class key; the effective value also depends on the
			// external condition checked in the `_______xx_xxx_xxxxx_x__x` getter.
			___xxxxx_____x_x_xx__<bool>(WelreLio._x_x_x_xxxx_xxxxx__xx_xx.___x_xx___x_x_x_x_x_xx__._xxxx__x___xx_x__x_xx_x_, true);
			___xxxxx_____x_x_xx__<WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xx_xx__xxx__xxx_x_x_x_x>(DisplayModeKey, default(WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xx_xx__xxx__xxx_x_x_x_x));
			___xxxxx_____x_x_xx__<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._x____x_____xxxx_xxx_xx_>(ValidationKindKey, WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._x____x_____xxxx_xxx_xx_.______xx___xxxx___x);
			__xxx_xxxx__x______xxx<string>(Text5Key, "");
			___xxxxx_____x_x_xx__<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x___x_x_xxxx___x_xx__>(ConnectionModeKey, WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x___x_x_xxxx___x_xx__.______xx___xxxx___x);
			___xxxxx_____x_x_xx__<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.___x_x_xx_xxx_xx__x___x_>(LayoutModeKey, WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.___x_x_xx_xxx_xx__x___x_.______xx___xxxx___x);
			___xxxxx_____x_x_xx__<bool>(Flag16Key, false);
			__xxx_xxxx__x______xxx<List<string>>(FlaggedNamesKey, new List<string>());
			___xxxxx_____x_x_xx__<bool>(Flag17Key, true);
			___xxxxx_____x_x_xx__<bool>(Flag18Key, false);
			___xxxxx_____x_x_xx__<bool>(Flag3Key, false);
			___xxxxx_____x_x_xx__<bool>(Flag19Key, true);
			___xxxxx_____x_x_xx__<bool>(Flag20Key, true);
			___xxxxx_____x_x_xx__<bool>(Flag21Key, false);
			___xxxxx_____x_x_xx__<bool>(Flag22Key, false);
			___xxxxx_____x_x_xx__<bool>(Flag23Key, true);
			___xxxxx_____x_x_xx__<bool>(Flag24Key, false);
			bool isSelected;
			// Migration of a legacy boolean. If the legacy key holds a value, true maps to
			// `_xxx____xx_x____xx___x` and false to `_x___xx___xx_x______x`.
			if (_xxxx___xxxx__xxxx<bool>(LegacyConnectionFlagKey, out isSelected)) {
				var newTreeConnectionTypeMode = isSelected ? WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x___x_x_xxxx___x_xx__._xxx____xx_x____xx___x : WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x___x_x_xxxx___x_xx__._x___xx___xx_x______x;
				// The legacy key is removed before the new mode is assigned. Later runs of this
				// method then fail the lookup above, so the migration happens at most once.
				____x_xx__x__xxxx__x(LegacyConnectionFlagKey);
				_xx_xx_xxxx____x_x__x_ = newTreeConnectionTypeMode;
			}
			// When the external static value is not null, it replaces the null default for the
			// `_x_x_x_xxxx____x_x` setting on every run of this method.
			if (_xxxxx_x_xx_xxx_xxxxxx.__x_x__xxx_x_____x_x_x__ != null) {
				_x_x_x_xxxx____x_x = _xxxxx_x_xx_xxx_xxxxxx.__x_x__xxx_x_____x_x_x__;
			}
		}
		/// <summary>
		/// Each key is built during type initialization by passing an encoded literal and a key
		/// string to Decode. Changing either argument changes the resulting key, which makes values
		/// already stored under the old key unreachable through these properties.
		/// </summary>
		private static readonly string BoundsKey = Decode("Ô¡®\u00A0¢µ\u008D\u008E\u009E\u008F.ea`rGY", "c[\u00A0ZòÃ'\u001E\u000Eqªcx");
		private static readonly string Text1Key = Decode("øûðÈ\u0083×Ú¶¬·¸¬\u009C", "");
		private static readonly string Text2Key = Decode("\u001F\u001Eëå¼ÿÉÉÊØÙ·¢¾¼", "\u0018tR\u0097,hx");
		private static readonly string Text3Key = Decode("\r\u0008\u001D\u0017®ôëôîÀÂÅÝÇ²", "");
		private static readonly string Text4Key = Decode("?>\u000b\u0005\\\u000båäëûèÓËÅÐÌ", "Ho¬ñ\u0015\u0004×\r;mi");
		private static readonly string Date1Key = Decode("EGZ$86t\r\t\u001C\u0002\u001Eìîñò", "t½Ò+Ó5\u001Bø\u0083");
		private static readonly string Version1Key = Decode("", "\u0093\n/\u0017U-BýÅ\nèHk°");
		private static readonly string Version2Key = Decode("ÁË¦¨¤²ð\u008C\u008B\u009D\u0095plfrlVE\\T", "");
		private static readonly string Version3Key = Decode("", "&\u001E»i%ê¡1");
		private static readonly string Version4Key = Decode("\u000bõèòîÄ\u0086Ã×Î°½·«\u0093\u008E\u0081\u009B\u0089tosmECZZ", ">Êk\n\u009D");
		private static readonly string ModeNameKey = Decode("", "\u0095'=¹D\u0012¶wÏ®³");
		private static readonly string IdSetKey = Decode("bnAMG_o!(82\u0016\u000E\0\u001CãèãøùÍÎÔÜÉ£¿§²\u008D\u0087\u0096\u0098\u008Cd\u007FurLZ", "ëåpqhI/³\u0087áÏÆéûÊ÷ÖÆ");
		private static readonly string EntryListKey = Decode("g}dwKJQCW*\"})\u0015\t\u001B\u0013", "\u00101\u0099+");
		private static readonly string Text6Key = Decode("!7>95\0\u000b\u0005\u0011\u0010è£ñãÒÆÂÃÎ¤¸»", "dñà\tü°\n\u0096;");
		private static readonly string Text7Key = Decode("\u009fv}xrAHD^Q+b'2\u0004\u0005\n\u0013\u0005ôäàíÐÆÚÝ", "á~ü¡)\u0002\u0086D");
		private static readonly string Text9Key = Decode("", "[E0Á.ü\u009A±");
		private static readonly string Text8Key = Decode("FYS*=5+\u0007\u001B^\u001B\u001FöøàÿÍÍÌÂØ\u00A0\u00AD½µ\u0084\u0082\u009C", "Öë°½\u0010²");
		private static readonly string ItemListKey = Decode("", "ð¤\u0084Á\u0086©");
		private static readonly string CountKey = Decode("ÝÔÚÌ£¬¦¸\u008AÇ\u0083\u0092\u009Ftn|~LNYY[,\"7?\u0019", "");
		private static readonly string RatioKey = Decode("Õ¡¾¡\u00A0¨Í\u0089\u009E\u0096tb`aoSFXLK#?", "\u0019nCî¦\u0086`");
		private static readonly string IdKey = Decode("öîÕÀÚÙ\u00a0¼¦¹³Ê\u0087\u0093\u008Au}|soMO", "Ñ¦²l%Â");
		private static readonly string StyleKey = Decode("", "!\u0094ÙVâ");
		private static readonly string ScaleKey = Decode("", "\u0012q\\_Òb#8ªiA");
		private static readonly string Flag9Key = Decode("åîÆÌÔÊÚ¨®±¨Ì\u009C\u0080\u0093\u009FrhwtL]UYJ*\";5\u0017\r\u001D", "Cò[\u0004ÇK¡");
		private static readonly string Flag10Key = Decode("BK%!+'9\r\t\u0014\u000bQåâúïÇÇÄÇÌ\u00A0ºº¿\u0096\u009B\u0089\u0099\u008FvirhB@", "\\RÏ³Ý`\u0088");
		private static readonly string Flag11Key = Decode("àåûÃÉÁß¯«ª¥ó\u0094\u008F\u0094\u0089smy\u007fxSXTV24+4.\0\u0002", "");
		private static readonly string Flag1Key = Decode(" %;\u0003\t\u0001\u001Fïëêå³×ÀÛÉ¡²º½¹\u008D\u009E\u0098\u009BasgzrPIC]Z(", ",\u0011Þ4Ü\rÐ");
		private static readonly string Flag4Key = Decode("ùâòøÀÞÖÔ¢\u00AD¼ø´\u0097\u0088\u0080\u009C`|jbuK^UQ4#'40\u000C\r\u0014\0\u000FçãðþÆ", "vzLLr\r\u008D");
		private static readonly string Flag5Key = Decode("", "\u0093ÝV\td\u0094ô]?ª*<µ");
		private static readonly string Flag12Key = Decode("", "");
		private static readonly string Flag8Key = Decode("\u0083\u0088goue{KOVIo);\"<\u0007\u0003\u001F\u001CîóçûúÌÏÉÈÞ¨©±¿", "");
		private static readonly string Flag13Key = Decode("", "\u0083`5»\u009A[");
		private static readonly string Flag19Key = Decode("º£½¹\u0083\u009F\u0091\u0095`ob6lNBCZ!*?\"0\u0011\u001F\u001C\u0014ãúîÿó×ÇÛÊ´", "");
		private static readonly string Flag15Key = Decode("", "");
		private static readonly string Flag14Key = Decode("ïÔÈÒÞ°¬¾´»\u0096Â\u0096\u0097`lts{AMGN +';8\n\u001F\u0002\u000Båñçðë", "\u0081ü\u00ADsùîAm");
		private static readonly string ConnectionModeKey = Decode("ÝÆÞ¤¬¢²°\u0086\u0089\u0080Ôf{qp\u007FKHWH.8.\")\u0005\u0008\u001A\u0014åéúñõÐÚÞËÖ²¤»µ", "");
		private static readonly string Flag6Key = Decode("puksyQO_[Z5c'3\r\u001E\u0004\u001E\u000EäøàîÀÚÛÃÍ", "¼¼k\u001B¦\u000FüÖj\u007FÌMñ");
		private static readonly string Flag7Key = Decode("", "(¬O®M\u000F¦×ìN");
		private static readonly string LevelKey = Decode("ÕÞÖÜ¤ºª¸¾\u0081\u0098Ü\u008DhxacpFN@", "\u001DF\u0015-×HnJËa´6ß");
		private static readonly string Flag2Key = Decode("", "+o<\u008AO");
		private static readonly string DisplayModeKey = Decode("", "ÆpGÛæÉ¾´Ô\rá\u0097\u0005");
		private static readonly string Flag16Key = Decode("", " \u0019ý#\u000Cë'ÅIj?");
		private static readonly string FlaggedNamesKey = Decode("", "?æÓtÉ\u0017\u0018q");
		private static readonly string Flag17Key = Decode("", "zþ£\u0099\u000CÆ+WT\u008D¯");
		private static readonly string Flag18Key = Decode("\u0080\u0085\u009B`hf~LJUD\u0010$9'5\u0014\u0018\u000B\u0017\táíàüÅÈÀÙÅ", "");
		private static readonly string Flag3Key = Decode("", "");
		private static readonly string Flag20Key = Decode("", "î¸\u0013´üÞÙ\u008E");
		private static readonly string LayoutModeKey = Decode("", "");
		private static readonly string Flag21Key = Decode("`e{CIA_/+*%s\0\u0002\u0001\u0018âëëýýÑÎÆÙÍ£¿±µ\u0086\u008C\u0082\u009E\u0090a", "");
		private static readonly string Flag22Key = Decode("", "ßPú¯ïò");
		private static readonly string Flag23Key = Decode("*\u0013\r\t\u0013\u000fáåñüÓ\u0089ÝÌÒ\u00A0¥¿¹¯\u0096\u0081\u009D\u0098b~xwqCU]O", "");
		private static readonly string Flag24Key = Decode("\u007fdxBN@\\.$+&r\n\r\u001F\u0017\rãêæúÒÁÙÔÍ±©\u00A0®", "");
		/// <summary>
		/// Read only by the migration in the defaults method, which removes its value after moving
		/// it into the connection-mode property.
		/// </summary>
		private static readonly string LegacyConnectionFlagKey = Decode("W\\PZ&846<\u0003\u001EZ\u0016íÿõñ÷ÉÉÀÕ¯¬¡²", "R\u0005`oÆpâ'");
		/// <summary>
		/// The keys below hold the inputs and the result of the date validation used by the
		/// `__xx____xx_xxx____x_xxxx` getter.
		/// </summary>
		private static readonly string ValidationNumberKey = Decode("ïÔÈÒÞ°¬¾´»\u0096Â\u0092\u0096v", "ôÅA£\u00116O\u0017FúÌ\u0005À¯");
		private static readonly string ValidatedDateKey = Decode("\u0004\tçïõåûËÏÖÉï\u00AD·¢¯\u0085\u0098", "ópu\u009A\u001Ay^ãÚ\u00A0ÁÉsÃØ");
		private static readonly string ValidationTextKey = Decode("chDNJDX*(7*N\u0012\u001E\u0011\u001D÷ï", "Òääv\tr|vú\u001A\u0006¾k");
		private static readonly string ValidationKindKey = Decode("", "");
		private static readonly string Text5Key = Decode("oTHR^0,>4;\u0016B\u001E\u001Fòûîñø", "\u0088M~ÊÜÄßá");
		/// <summary>
		/// The last key; like the others, it is fixed for the lifetime of the process once type
		/// initialization completes.
		/// </summary>
		private static readonly string Date2Key = Decode("xpx~xW`F^hÆÂ¦ÄÍ¿â¹±³·º¿¾¯ñ", ";ÜäÑÏ5");
	}
}
