/*
 * Defines a settings object whose values are all stored under string keys through its base class,
 * so it holds no setting state of its own apart from two caches. The initializer gives every key a
 * default and then migrates one legacy boolean into an enum-valued setting. Most properties are
 * plain typed get/set pairs over one key. A few add logic: a date that is returned only after
 * external validation, a GUID set kept as a JSON string, a flag forced off on Windows, a flag
 * gated by a runtime check, and a string list cached in a field and written back whole on each
 * change. Key names come from Decode, which runs once per key in the static initializers at the
 * bottom.
 */
using System;
using System.Collections.Generic;
using CoreFx.System.Drawing;
using Newtonsoft.Json;
using WelreLio.___xx_xxx_________xx_x__;
using WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_;
using WelreLio._xxxxx_____xx_xx__x_xxxx;
using WelreLio._xxxxx_____xx_xx__x_xxxx.___xxxxx_xx_xx__x_xxxx_;
using WelreLio._xxxxx_____xx_xx__x_xxxx.__x_xxxxx_x_xx__xx_;

namespace WelreLio._x_x__xxx_x____xxx_x_xx
{
	/// <summary>
	/// Every key this class reads or writes is one of its own static fields, except for one key
	/// constant taken from the base class.
	/// </summary>
	public class ___xx_x__xx_xx___xxx_ : _x_x__x_xx_xxx__xxxxxxxx
	{
		public ___xx_x__xx_xx___xxx_(IClientDataConnectionManager connectionManager) : base(connectionManager)
		{
		}

		/// <summary>
		/// Calls the base initializer first, then gives each key its default through one of two
		/// base registration methods. The defaults must exist before the migration at the end,
		/// because that migration assigns through a property that writes ChoiceKey.
		/// </summary>
		protected override void __xxxxxxxx_x_x___x_x__()
		{
			base.__xxxxxxxx_x_x___x_x__();
			base.___x_xxx___x___x_x__x<string>(Text1Key, "");
			base.___x_xxx___x___x_x__x<string>(Text2Key, "");
			base.___x_xxx___x___x_x__x<string>(Text3Key, "");
			base.___x_xxx___x___x_x__x<string>(Text4Key, "");
			base._x__x__xx_xxxx__xxxx_x_<__xxxx__xxx____x_xx_xx__>(ColorKey, __xxxx__xxx____x_xx_xx__.___x___xx_x_x_x_xxx_);
			base._x__x__xx_xxxx__xxxx_x_<DateTime>(Date1Key, DateTime.MinValue);
			base._x__x__xx_xxxx__xxxx_x_<int>(Number1Key, 0);
			base._x__x__xx_xxxx__xxxx_x_<DateTime>(Date2Key, DateTime.MinValue);
			base._x__x__xx_xxxx__xxxx_x_<DateTime>(Date3Key, DateTime.MinValue);
			base.___x_xxx___x___x_x__x<string>(Text9Key, "");
			base.___x_xxx___x___x_x__x<Version>(Version1Key, null);
			base.___x_xxx___x___x_x__x<Version>(Version2Key, null);
			base.___x_xxx___x___x_x__x<Version>(Version3Key, null);
			base.___x_xxx___x___x_x__x<Version>(Version4Key, null);
			// The default for ModeKey is not a raw number but the ToString text of enum value 1,
			// so the stored value is whatever text that enum produces.
			base.___x_xxx___x___x_x__x<string>(ModeKey, ((______xx__xxx___x_x_x__)1).ToString());
			base.___x_xxx___x___x_x__x<string>(GuidSetKey, "");
			base.___x_xxx___x___x_x__x<string>(Text5Key, null);
			base.___x_xxx___x___x_x__x<string>(Text6Key, null);
			base.___x_xxx___x___x_x__x<string>(Text7Key, null);
			// Items and the text keys defaulted to null can read back as null, so callers of those
			// getters must handle null.
			base.___x_xxx___x___x_x__x<List<__xx__x__x_____x_xxx___x>>(ItemsKey, null);
			base.___x_xxx___x___x_x__x<string>(Text8Key, null);
			base._x__x__xx_xxxx__xxxx_x_<int>(Number2Key, 0);
			base.___x_xxx___x___x_x__x<List<_xxxxx__xxxxxxx_x_xx_x>>(EntriesKey, _xxxxx__xxxxxxx_x_xx_x.____xxxx___x_xx_xx_x___);
			// -1.0 is the starting value of DoubleValueKey, set apart from any value the setter
			// stores later.
			base._x__x__xx_xxxx__xxxx_x_<double>(DoubleValueKey, -1.0);
			base._x__x__xx_xxxx__xxxx_x_<bool>(Flag08Key, false);
			base._x__x__xx_xxxx__xxxx_x_<Guid>(GuidKey, __xx___x_x__xxxx___x_x._xx__xxxx__x_xx_x_x_x_);
			base._x__x__xx_xxxx__xxxx_x_<_x____x______xxx_xxxx_x_>(KindKey, _x____x______xxx_xxxx_x_._xxxxxx_____xxxxxxxx__x_);
			base._x__x__xx_xxxx__xxxx_x_<float>(FloatValueKey, 1f);
			base._x__x__xx_xxxx__xxxx_x_<bool>(Flag13Key, true);
			base._x__x__xx_xxxx__xxxx_x_<bool>(Flag14Key, false);
			base._x__x__xx_xxxx__xxxx_x_<int>(Number3Key, 0);
			base._x__x__xx_xxxx__xxxx_x_<bool>(Flag01Key, false);
			base._x__x__xx_xxxx__xxxx_x_<bool>(Flag02Key, true);
			base._x__x__xx_xxxx__xxxx_x_<bool>(Flag03Key, false);
			base._x__x__xx_xxxx__xxxx_x_<bool>(Flag04Key, false);
			base._x__x__xx_xxxx__xxxx_x_<bool>(Flag15Key, false);
			base._x__x__xx_xxxx__xxxx_x_<bool>(Flag05Key, false);
			base._x__x__xx_xxxx__xxxx_x_<bool>(Flag06Key, false);
			base._x__x__xx_xxxx__xxxx_x_<bool>(Flag09Key, true);
			base._x__x__xx_xxxx__xxxx_x_<bool>(Flag11Key, false);
			base._x__x__xx_xxxx__xxxx_x_<bool>(Flag12Key, true);
			base._x__x__xx_xxxx__xxxx_x_<bool>(Flag07Key, false);
			// Registers the key defined on the base class. It backs the gated property further
			// down, whose getter also checks a runtime condition.
			base._x__x__xx_xxxx__xxxx_x_<bool>(WelreLio._xxxxx_____xx_xx__x_xxxx._x_x__x_xx_xxx__xxxxxxxx.__xxxxxx__xx_x__x_xxx__, true);
			base._x__x__xx_xxxx__xxxx_x_<WelreLio._xxxxx_____xx_xx__x_xxxx.____xxxx_____x_xx__xx_x>(StyleKey, (WelreLio._xxxxx_____xx_xx__x_xxxx.____xxxx_____x_xx__xx_x)0);
			base._x__x__xx_xxxx__xxxx_x_<___x__x_xx__xx_xx___x__>(CategoryKey, (___x__x_xx__xx_xx___x__)1);
			base.___x_xxx___x___x_x__x<string>(Text10Key, "");
			base._x__x__xx_xxxx__xxxx_x_<_x__x__x_x_x_x__x_xxx_>(ChoiceKey, (_x__x__x_x_x_x__x_xxx_)1);
			base._x__x__xx_xxxx__xxxx_x_<___x__x____xxxxxxxx_xx__>(OptionKey, (___x__x____xxxxxxxx_xx__)1);
			base._x__x__xx_xxxx__xxxx_x_<bool>(Flag16Key, false);
			// A new empty list is the default for EnabledItemsKey. The enabledItems cache loads
			// from this key on first use.
			base.___x_xxx___x___x_x__x<List<string>>(EnabledItemsKey, new List<string>());
			base._x__x__xx_xxxx__xxxx_x_<bool>(Flag17Key, true);
			base._x__x__xx_xxxx__xxxx_x_<bool>(Flag18Key, false);
			base._x__x__xx_xxxx__xxxx_x_<bool>(Flag19Key, false);
			base._x__x__xx_xxxx__xxxx_x_<bool>(Flag10Key, true);
			base._x__x__xx_xxxx__xxxx_x_<bool>(Flag20Key, true);
			base._x__x__xx_xxxx__xxxx_x_<bool>(Flag21Key, false);
			base._x__x__xx_xxxx__xxxx_x_<bool>(Flag22Key, false);
			base._x__x__xx_xxxx__xxxx_x_<bool>(Flag23Key, true);
			base._x__x__xx_xxxx__xxxx_x_<bool>(Flag24Key, false);
			// Migration: if a value exists under the old boolean key, it becomes a choice value
			// (true maps to 2, false to 0) and the old key is removed. The next run therefore
			// finds no old key and skips this block.
			bool flag;
			if (base._x__x_xxx__xxxxxx__xx__<bool>(LegacyFlagKey, out flag))
			{
				_x__x__x_x_x_x__x_xxx_ value = flag ? (_x__x__x_x_x_x__x_xxx_)2 : (_x__x__x_x_x_x__x_xxx_)0;
				base._x___xxx_xx___x_xxxxx(LegacyFlagKey);
				// Assigns through the property rather than the base directly; that property writes
				// ChoiceKey, overwriting the default of 1 registered above.
				___x___x_xx___x__x_xxxx = value;
			}
			// Copies the static value into the Text7Key setting only when it is non-null.
			// Otherwise the stored value, or its null default, is kept.
			if (__x__xxxx_xx__xxx__xx_x._xx_x_xx___xx_x__x_xxx_ != null)
			{
				_x__xxx_____xxxx_xx___xx = __x__xxxx_xx__xxx__xx_x._xx_x_xx___xx_x__x_xxx_;
			}
		}

		/// <summary>
		/// Like most properties below, this reads and writes exactly one key through the base
		/// get/set methods, with no caching or validation here.
		/// </summary>
		public string __xxx_x_x_x___xx__x___xx
		{
			get
			{
				return base._x_x_x__x_xx______xxx_xx<string>(Text1Key);
			}
			set
			{
				base.___x___x_xxx_x_x___xxx(Text1Key, value);
			}
		}

		public string __x__xxx_x______xxxx_xx
		{
			get
			{
				return base._x_x_x__x_xx______xxx_xx<string>(Text2Key);
			}
			set
			{
				base.___x___x_xxx_x_x___xxx(Text2Key, value);
			}
		}

		public string __xxx_xxxxxxx_xx_x_xx__
		{
			get
			{
				return base._x_x_x__x_xx______xxx_xx<string>(Text3Key);
			}
			set
			{
				base.___x___x_xxx_x_x___xxx(Text3Key, value);
			}
		}

		/// <summary>
		/// Symmetric XOR transform over a string. The seed c is the sum of the first four key
		/// characters cast to char. Character i is XORed with (c + 7*i) % 255. For example, with a
		/// seed of 100, index 0 uses mask 100, index 1 uses 107, index 22 uses 254, and index 23
		/// wraps to 261 % 255 = 6. XOR is its own inverse, so running the transform twice with the
		/// same key returns the input. Every mask is below 255, so only the low byte of each
		/// character can change.
		/// </summary>
		private static string Decode(string text, string key)
		{
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				// The modulo is taken after adding 7*i, so the mask cycles as i grows. The cast
				// back to char keeps the result in 16 bits.
				array[i] = (char)((int)array[i] ^ ((int)c + i * 7) % 255);
			}
			return new string(array);
		}

		public string _x_x___xx_____x__xx___xx
		{
			get
			{
				return base._x_x_x__x_xx______xxx_xx<string>(Text4Key);
			}
			set
			{
				base.___x___x_xxx_x_x___xxx(Text4Key, value);
			}
		}

		public __xxxx__xxx____x_xx_xx__ __xx_xx____x__xxx_xx
		{
			get
			{
				return base._x_x_x__x_xx______xxx_xx<__xxxx__xxx____x_xx_xx__>(ColorKey);
			}
			set
			{
				base.___x___x_xxx_x_x___xxx(ColorKey, value);
			}
		}

		public DateTime __xx_x___x___xxxxx__x
		{
			get
			{
				return base._x_x_x__x_xx______xxx_xx<DateTime>(Date1Key);
			}
			set
			{
				base.___x___x_xxx_x_x___xxx(Date1Key, value);
			}
		}

		public int _x_____x_xxx_x_xx_x_xx__
		{
			get
			{
				return base._x_x_x__x_xx______xxx_xx<int>(Number1Key);
			}
			set
			{
				base.___x___x_xxx_x_x___xxx(Number1Key, value);
			}
		}

		public string __x_xxxx_x_xx__x__x_x_x
		{
			get
			{
				return base._x_x_x__x_xx______xxx_xx<string>(Text9Key);
			}
			set
			{
				base.___x___x_xxx_x_x___xxx(Text9Key, value);
			}
		}

		/// <summary>
		/// Returns the stored date only if it has just been validated or passes validation now. The
		/// check uses the date together with Number1, Category and Text9; on failure the getter
		/// returns DateTime.MinValue while the stored value stays unchanged.
		/// </summary>
		public DateTime _xxxx__x__x_x__xxx__x_xx
		{
			get
			{
				DateTime dateTime = base._x_x_x__x_xx______xxx_xx<DateTime>(Date2Key);
				// A one-entry cache: once a date has passed, later reads of that same date skip
				// the validator. The cache starts at MinValue, so a stored MinValue is returned
				// without validation. Changing Number1, Category or Text9 does not clear the cache
				// while the date itself is unchanged.
				if (dateTime == this.lastValidatedDate)
				{
					return dateTime;
				}
				// The validator is a static member reached through another object and receives
				// this object's own properties. The getter therefore depends on those three
				// settings being set before it is read.
				if (_xxx_x__x__x__xxxx__xx__._xx_xxx_xxxxx_x__x__xxxx.___xx_xxxxx_x_xx__xxx_x_(dateTime, this._x_____x_xxx_x_xx_x_xx__, this._xxx_x__x_____xx_x_x__xx, this.__x_xxxx_x_xx__x__x_x_x))
				{
					this.lastValidatedDate = dateTime;
					return dateTime;
				}
				// MinValue matches the registered default, so callers see an unvalidated date the
				// same way as an unset one.
				return DateTime.MinValue;
			}
			set
			{
				base.___x___x_xxx_x_x___xxx(Date2Key, value);
			}
		}

		public DateTime __x___xxx_xx_xx_xxx____
		{
			get
			{
				return base._x_x_x__x_xx______xxx_xx<DateTime>(Date3Key);
			}
			set
			{
				base.___x___x_xxx_x_x___xxx(Date3Key, value);
			}
		}

		public ___x__x_xx__xx_xx___x__ _xxx_x__x_____xx_x_x__xx
		{
			get
			{
				return base._x_x_x__x_xx______xxx_xx<___x__x_xx__xx_xx___x__>(CategoryKey);
			}
			set
			{
				base.___x___x_xxx_x_x___xxx(CategoryKey, value);
			}
		}

		public string _______x_xx_x_xx__x_x___
		{
			get
			{
				return base._x_x_x__x_xx______xxx_xx<string>(Text10Key);
			}
			set
			{
				base.___x___x_xxx_x_x___xxx(Text10Key, value);
			}
		}

		public Version _xx_x__x_xx_x__x__x
		{
			get
			{
				return base._x_x_x__x_xx______xxx_xx<Version>(Version1Key);
			}
			set
			{
				base.___x___x_xxx_x_x___xxx(Version1Key, value);
			}
		}

		public Version _xx______xx_x_x_x_x_xx__
		{
			get
			{
				return base._x_x_x__x_xx______xxx_xx<Version>(Version2Key);
			}
			set
			{
				base.___x___x_xxx_x_x___xxx(Version2Key, value);
			}
		}

		public Version ______xxxx_xx__x__xx___
		{
			get
			{
				return base._x_x_x__x_xx______xxx_xx<Version>(Version3Key);
			}
			set
			{
				base.___x___x_xxx_x_x___xxx(Version3Key, value);
			}
		}

		public Version _____xxx______xxxx___x_x
		{
			get
			{
				return base._x_x_x__x_xx______xxx_xx<Version>(Version4Key);
			}
			set
			{
				base.___x___x_xxx_x_x___xxx(Version4Key, value);
			}
		}

		/// <summary>
		/// Stored as text, not as the enum. The default registered in the initializer is the enum's
		/// string form.
		/// </summary>
		public string _____x_x_xx_xxxxx_xxx_x
		{
			get
			{
				return base._x_x_x__x_xx______xxx_xx<string>(ModeKey);
			}
			set
			{
				base.___x___x_xxx_x_x___xxx(ModeKey, value);
			}
		}

		/// <summary>
		/// The GUID set is kept as a JSON array string under GuidSetKey. Each read deserializes a
		/// new HashSet, so changes to the returned set are not saved until the whole set is
		/// assigned back through the setter.
		/// </summary>
		public HashSet<Guid> __x_x_xx__x_x_x_xx_xxx__
		{
			get
			{
				HashSet<Guid> hashSet = JsonConvert.DeserializeObject<HashSet<Guid>>(base._x_x_x__x_xx______xxx_xx<string>(GuidSetKey));
				// A null deserialization result becomes an empty set, so callers never get null
				// from this getter.
				if (hashSet != null)
				{
					return hashSet;
				}
				return new HashSet<Guid>();
			}
			set
			{
				// A null set is stored as an empty string, the same as the registered default.
				// Formatting.None writes compact JSON with no whitespace.
				string value2 = ((value == null) ? "" : JsonConvert.SerializeObject(value, Formatting.None));
				base.___x___x_xxx_x_x___xxx(GuidSetKey, value2);
			}
		}

		public string ____xx_xx___x____x_x__x
		{
			get
			{
				return base._x_x_x__x_xx______xxx_xx<string>(Text5Key);
			}
			set
			{
				base.___x___x_xxx_x_x___xxx(Text5Key, value);
			}
		}

		public string __xx_xxxxx_xx___x_x_x__x
		{
			get
			{
				return base._x_x_x__x_xx______xxx_xx<string>(Text6Key);
			}
			set
			{
				base.___x___x_xxx_x_x___xxx(Text6Key, value);
			}
		}

		public string _x___x___xxx_xxx__x_xx_
		{
			get
			{
				return base._x_x_x__x_xx______xxx_xx<string>(Text8Key);
			}
			set
			{
				base.___x___x_xxx_x_x___xxx(Text8Key, value);
			}
		}

		public string _x__xxx_____xxxx_xx___xx
		{
			get
			{
				return base._x_x_x__x_xx______xxx_xx<string>(Text7Key);
			}
			set
			{
				base.___x___x_xxx_x_x___xxx(Text7Key, value);
			}
		}

		/// <summary>
		/// Returns whatever list the base holds under ItemsKey, which is null until something is
		/// assigned, since the default is null.
		/// </summary>
		public List<__xx__x__x_____x_xxx___x> __xx_xx_xx_xxxxxxxxxxx
		{
			get
			{
				return base._x_x_x__x_xx______xxx_xx<List<__xx__x__x_____x_xxx___x>>(ItemsKey);
			}
			set
			{
				base.___x___x_xxx_x_x___xxx(ItemsKey, value);
			}
		}

		public int _____xx_x__xxx_xxx___xx_
		{
			get
			{
				return base._x_x_x__x_xx______xxx_xx<int>(Number2Key);
			}
			set
			{
				base.___x___x_xxx_x_x___xxx(Number2Key, value);
			}
		}

		/// <summary>
		/// The default list for this key is a static instance from its element type.
		/// </summary>
		public List<_xxxxx__xxxxxxx_x_xx_x> _x___x_x_x__xxx_xxx_xxx
		{
			get
			{
				return base._x_x_x__x_xx______xxx_xx<List<_xxxxx__xxxxxxx_x_xx_x>>(EntriesKey);
			}
			set
			{
				base.___x___x_xxx_x_x___xxx(EntriesKey, value);
			}
		}

		public double _x_x__x__xx_x__xx_xxx
		{
			get
			{
				return base._x_x_x__x_xx______xxx_xx<double>(DoubleValueKey);
			}
			set
			{
				base.___x___x_xxx_x_x___xxx(DoubleValueKey, value);
			}
		}

		public Guid _xxxxxxx_x_xxx_xxx__x_
		{
			get
			{
				return base._x_x_x__x_xx______xxx_xx<Guid>(GuidKey);
			}
			set
			{
				base.___x___x_xxx_x_x___xxx(GuidKey, value);
			}
		}

		public _x____x______xxx_xxxx_x_ ___x__x_xxx__xxxx_x_xx_x
		{
			get
			{
				return base._x_x_x__x_xx______xxx_xx<_x____x______xxx_xxxx_x_>(KindKey);
			}
			set
			{
				base.___x___x_xxx_x_x___xxx(KindKey, value);
			}
		}

		public float _xx_x_x__xxxx_xx__x_x__
		{
			get
			{
				return base._x_x_x__x_xx______xxx_xx<float>(FloatValueKey);
			}
			set
			{
				base.___x___x_xxx_x_x___xxx(FloatValueKey, value);
			}
		}

		public bool __x__x_x_xx__x_xxxxx__
		{
			get
			{
				return base._x_x_x__x_xx______xxx_xx<bool>(Flag04Key);
			}
			set
			{
				base.___x___x_xxx_x_x___xxx(Flag04Key, value);
			}
		}

		public bool __x_xx_xxxxx___x_x____x_
		{
			get
			{
				return base._x_x_x__x_xx______xxx_xx<bool>(Flag15Key);
			}
			set
			{
				base.___x___x_xxx_x_x___xxx(Flag15Key, value);
			}
		}

		public bool _xx_xx__x_xxx_x_xx____
		{
			get
			{
				return base._x_x_x__x_xx______xxx_xx<bool>(Flag19Key);
			}
			set
			{
				base.___x___x_xxx_x_x___xxx(Flag19Key, value);
			}
		}

		public bool _xxx_xx_xx_____x_x___x_
		{
			get
			{
				return base._x_x_x__x_xx______xxx_xx<bool>(Flag05Key);
			}
			set
			{
				base.___x___x_xxx_x_x___xxx(Flag05Key, value);
			}
		}

		public bool _x_xxx__x___xx_xxx___xx
		{
			get
			{
				return base._x_x_x__x_xx______xxx_xx<bool>(Flag06Key);
			}
			set
			{
				base.___x___x_xxx_x_x___xxx(Flag06Key, value);
			}
		}

		public bool ___xxx____x_xx_x_xx__x
		{
			get
			{
				return base._x_x_x__x_xx______xxx_xx<bool>(Flag13Key);
			}
			set
			{
				base.___x___x_xxx_x_x___xxx(Flag13Key, value);
			}
		}

		public bool _x___x_x_xxx_x__x____xx
		{
			get
			{
				return base._x_x_x__x_xx______xxx_xx<bool>(Flag14Key);
			}
			set
			{
				base.___x___x_xxx_x_x___xxx(Flag14Key, value);
			}
		}

		public bool _x__x_xxx__xx_____xxx_x
		{
			get
			{
				return base._x_x_x__x_xx______xxx_xx<bool>(Flag08Key);
			}
			set
			{
				base.___x___x_xxx_x_x___xxx(Flag08Key, value);
			}
		}

		public int ____xxxx___xx_xxxx__xxx_
		{
			get
			{
				return base._x_x_x__x_xx______xxx_xx<int>(Number3Key);
			}
			set
			{
				base.___x___x_xxx_x_x___xxx(Number3Key, value);
			}
		}

		public bool __x_x_x____x__x_x__xxx
		{
			get
			{
				return base._x_x_x__x_xx______xxx_xx<bool>(Flag01Key);
			}
			set
			{
				base.___x___x_xxx_x_x___xxx(Flag01Key, value);
			}
		}

		public bool __xxxx__xxxxxx___x_x_xxx
		{
			get
			{
				return base._x_x_x__x_xx______xxx_xx<bool>(Flag02Key);
			}
			set
			{
				base.___x___x_xxx_x_x___xxx(Flag02Key, value);
			}
		}

		public bool _x_x_____x___x____x_xxxx
		{
			get
			{
				return base._x_x_x__x_xx______xxx_xx<bool>(Flag03Key);
			}
			set
			{
				base.___x___x_xxx_x_x___xxx(Flag03Key, value);
			}
		}

		public bool ____x_xx_xx__x_xxx___xxx
		{
			get
			{
				return base._x_x_x__x_xx______xxx_xx<bool>(Flag07Key);
			}
			set
			{
				base.___x___x_xxx_x_x___xxx(Flag07Key, value);
			}
		}

		public bool _xxx_xxx_xxx_x_________x
		{
			get
			{
				return base._x_x_x__x_xx______xxx_xx<bool>(Flag09Key);
			}
			set
			{
				base.___x___x_xxx_x_x___xxx(Flag09Key, value);
			}
		}

		/// <summary>
		/// On Windows this getter always returns false, whatever is stored. The setter still writes
		/// the key, so the stored value takes effect when the code runs elsewhere.
		/// </summary>
		public bool __xx_xxxxxxx__xx_x_xx_xx
		{
			get
			{
				if (_xxx_x__xxx________xxx_x.IsWindows)
				{
					return false;
				}
				return base._x_x_x__x_xx______xxx_xx<bool>(Flag12Key);
			}
			set
			{
				base.___x___x_xxx_x_x___xxx(Flag12Key, value);
			}
		}

		public bool _x_x_x___x_x________xx__
		{
			get
			{
				return base._x_x_x__x_xx______xxx_xx<bool>(Flag11Key);
			}
			set
			{
				base.___x___x_xxx_x_x___xxx(Flag11Key, value);
			}
		}

		/// <summary>
		/// The legacy migration in the initializer writes this value, mapping the old boolean to 2
		/// or 0. Its registered default is 1.
		/// </summary>
		public _x__x__x_x_x_x__x_xxx_ ___x___x_xx___x__x_xxxx
		{
			get
			{
				return base._x_x_x__x_xx______xxx_xx<_x__x__x_x_x_x__x_xxx_>(ChoiceKey);
			}
			set
			{
				base.___x___x_xxx_x_x___xxx(ChoiceKey, value);
			}
		}

		public ___x__x____xxxxxxxx_xx__ __xxx_xx_x_xxxxxxx_x__x
		{
			get
			{
				return base._x_x_x__x_xx______xxx_xx<___x__x____xxxxxxxx_xx__>(OptionKey);
			}
			set
			{
				base.___x___x_xxx_x_x___xxx(OptionKey, value);
			}
		}

		/// <summary>
		/// Effective value is the stored flag AND a runtime condition on another object, so it
		/// reads false whenever that condition is false, even if true was stored.
		/// </summary>
		public bool _x__x___x_x___xx_xx____x
		{
			get
			{
				return base._x_x_x__x_xx______xxx_xx<bool>(WelreLio._xxxxx_____xx_xx__x_xxxx._x_x__x_xx_xxx__xxxxxxxx.__xxxxxx__xx_x__x_xxx__) && this._xxx_x__x__x__xxxx__xx__.___x_xx_x__x_x___xx_____;
			}
			set
			{
				// Compares against the effective value from the getter, not the raw stored flag,
				// so setting false while the condition is false returns early and leaves the
				// stored value as it is.
				if (value == this._x__x___x_x___xx_xx____x)
				{
					return;
				}
				// Turning the flag on while the runtime condition is false does not store
				// anything. It instead passes two texts from GetText to a method on a related
				// object and returns.
				if (!this._xxx_x__x__x__xxxx__xx__.___x_xx_x__x_x___xx_____ && value)
				{
					this._xxx_x__x__x__xxxx__xx__._x_____xx__xxxxx__xx__._xx_x____xxxx_x_x____xx(_x_x_xx___xxx_x_x_x___.GetText(Decode("", ""), 0, false), _x_x_xx___xxx_x_x_x___.GetText(Decode("±\u008CchQ\u007FK]YXPk\u001F#?\r\u0004\u000C\u001E\u0018çàû÷ÇîÀåÎ¬", ""), 0, false));
					return;
				}
				// Writes only after both guards pass. Turning the flag off always reaches this
				// line unless it is already off.
				base.___x___x_xxx_x_x___xxx(WelreLio._xxxxx_____xx_xx__x_xxxx._x_x__x_xx_xxx__xxxxxxxx.__xxxxxx__xx_x__x_xxx__, value);
			}
		}

		public WelreLio._xxxxx_____xx_xx__x_xxxx.____xxxx_____x_xx__xx_x _x_x___x__xxxxx_xxxx_x_
		{
			get
			{
				return base._x_x_x__x_xx______xxx_xx<WelreLio._xxxxx_____xx_xx__x_xxxx.____xxxx_____x_xx__xx_x>(StyleKey);
			}
			set
			{
				base.___x___x_xxx_x_x___xxx(StyleKey, value);
			}
		}

		public bool __x__xxx_xxx_xx__xx_x_x
		{
			get
			{
				return base._x_x_x__x_xx______xxx_xx<bool>(Flag16Key);
			}
			set
			{
				base.___x___x_xxx_x_x___xxx(Flag16Key, value);
			}
		}

		public bool __xxxx_xxxxxx_xx___x
		{
			get
			{
				return base._x_x_x__x_xx______xxx_xx<bool>(Flag17Key);
			}
			set
			{
				base.___x___x_xxx_x_x___xxx(Flag17Key, value);
			}
		}

		public bool _xxxxx_x_xxxxxx_x___xxx_
		{
			get
			{
				return base._x_x_x__x_xx______xxx_xx<bool>(Flag18Key);
			}
			set
			{
				base.___x___x_xxx_x_x___xxx(Flag18Key, value);
			}
		}

		public bool ___x__x___xxx_xx_______
		{
			get
			{
				return base._x_x_x__x_xx______xxx_xx<bool>(Flag10Key);
			}
			set
			{
				base.___x___x_xxx_x_x___xxx(Flag10Key, value);
			}
		}

		public bool _x_xxx____x______xx___
		{
			get
			{
				return base._x_x_x__x_xx______xxx_xx<bool>(Flag20Key);
			}
			set
			{
				base.___x___x_xxx_x_x___xxx(Flag20Key, value);
				// Writes the setting and then copies the same value onto a member of another
				// object, so the two stay equal after every set through this property. A value
				// written straight to the key elsewhere would skip this copy.
				this._xxx_x__x__x__xxxx__xx__.__xxxx__x_x_x_xx___x_x_.__x_xx__xx_xx_xxxxx_x___ = value;
			}
		}

		public bool __xx_x_x_x___x____xxx_
		{
			get
			{
				return base._x_x_x__x_xx______xxx_xx<bool>(Flag21Key);
			}
			set
			{
				base.___x___x_xxx_x_x___xxx(Flag21Key, value);
			}
		}

		public bool _____x__xxxx__xx_xx_x_xx
		{
			get
			{
				return base._x_x_x__x_xx______xxx_xx<bool>(Flag22Key);
			}
			set
			{
				// Returns early when the value is unchanged, so the base setter runs only on a
				// real change. The same pattern is used for Flag23 and Flag24 below.
				if (this._____x__xxxx__xx_xx_x_xx == value)
				{
					return;
				}
				base.___x___x_xxx_x_x___xxx(Flag22Key, value);
			}
		}

		public bool __xxx__x___x__x_x_xx_xxx
		{
			get
			{
				return base._x_x_x__x_xx______xxx_xx<bool>(Flag23Key);
			}
			set
			{
				if (this.__xxx__x___x__x_x_xx_xxx == value)
				{
					return;
				}
				base.___x___x_xxx_x_x___xxx(Flag23Key, value);
			}
		}

		public bool _x_xx_xxx____xxxxx_x_xx
		{
			get
			{
				return base._x_x_x__x_xx______xxx_xx<bool>(Flag24Key);
			}
			set
			{
				if (this._x_xx_xxx____xxxxx_x_xx == value)
				{
					return;
				}
				base.___x___x_xxx_x_x___xxx(Flag24Key, value);
			}
		}

		/// <summary>
		/// Adds or removes one item in the enabled list and writes the whole list back under
		/// EnabledItemsKey. Each branch first calls the membership check, which loads enabledItems
		/// on first use, so the list is never null when Add or Remove runs.
		/// </summary>
		public void _x_x_x_xx__xxxxxx_xxxxx_(string item, bool enabled)
		{
			// Adding only when the item is absent keeps duplicates out of the list. Enabling an
			// item that is already present does nothing and writes nothing.
			if (enabled && !this.____xx_xxxx___x__xxx_x(item))
			{
				this.enabledItems.Add(item);
				base.___x___x_xxx_x_x___xxx(EnabledItemsKey, this.enabledItems);
				return;
			}
			// Disabling an item that is absent also does nothing. Remove drops the single copy
			// that the add guard allows.
			if (!enabled && this.____xx_xxxx___x__xxx_x(item))
			{
				this.enabledItems.Remove(item);
				// The same cached list instance is passed back to the base on every change, so the
				// stored value and the cache refer to one list.
				base.___x___x_xxx_x_x___xxx(EnabledItemsKey, this.enabledItems);
			}
		}

		/// <summary>
		/// Lazy load: on the first call the cache is filled from EnabledItemsKey and falls back to
		/// a new empty list if the stored value is null. Later calls use the cache and do not
		/// re-read the key.
		/// </summary>
		public bool ____xx_xxxx___x__xxx_x(string item)
		{
			if (this.enabledItems == null)
			{
				this.enabledItems = base._x_x_x__x_xx______xxx_xx<List<string>>(EnabledItemsKey);
				if (this.enabledItems == null)
				{
					this.enabledItems = new List<string>();
				}
			}
			// List.Contains uses ordinal string equality, so a lookup is case-sensitive.
			return this.enabledItems.Contains(item);
		}

		/// <summary>
		/// Last date that passed validation in the Date2 getter. It starts at MinValue, which lets
		/// a stored MinValue return without a validator call.
		/// </summary>
		private DateTime lastValidatedDate = DateTime.MinValue;

		/// <summary>
		/// Null until the first membership check; after that it is the working copy of the enabled
		/// list.
		/// </summary>
		private List<string> enabledItems;

		/// <summary>
		/// Each key name is produced by Decode when the type's static fields are initialized, in
		/// declaration order, before any instance is built. All keys are therefore fixed strings
		/// for the life of the process.
		/// </summary>
		private static readonly string ColorKey = Decode("IJ[W7. 13\u0014D\u0013\u0017\nèéç", "ò}V]x");

		private static readonly string Text1Key = Decode("ïîûõ\u008CÊÑÃÛ¢£¡£", "Î¼üý;\u008E\noà\u00A0\t\u008C");

		private static readonly string Text2Key = Decode("EPU/f)?3\0\u0006\u0017\rèèê", "");

		private static readonly string Text3Key = Decode("", "ëã+7\u0088&oß");

		private static readonly string Text4Key = Decode("", "\u000CÅ½[B\u0003*X");

		private static readonly string Date1Key = Decode("\u0084\u0088dfzp2OKBL\\.(70", "");

		private static readonly string Version1Key = Decode("", "_wÀP\u0002<\u0090ÍB");

		private static readonly string Version2Key = Decode("", "ÒÑ0Ô$~;N\u0084");

		private static readonly string Version3Key = Decode("jVIUO'g900\n\u001E\u0016\nàáëàøÖØÛÖ®", "Au/9G¬*\u0090¥Iâ");

		private static readonly string Version4Key = Decode("jVIUO'g<6-\u0011\u001A\u0016\u0008òáàøèÔÏÓÍ¥£ºº", "\u0080G]ùêrîÆí\u000BÂ");

		private static readonly string ModeKey = Decode("MO\", >L\n\u0018\u0016\u0010ëéÿ", "");

		/// <summary>
		/// The value under this key is JSON text, not a set. Only the GUID-set property should
		/// write it, so the format stays readable by its getter.
		/// </summary>
		private static readonly string GuidSetKey = Decode("¼\u00A0³¿\u0091\u0089Ý\u0093eg\u007Fe{WIPU,%*89\u0001\u000F\u0004\u001CòôçúòÅÅÃÚÍ§¤º¨", "/\u008EÄG<ü\u0011");

		private static readonly string ItemsKey = Decode("\n\u0002\tìîíôèÊÅß\u0096Ì²¬\u00A0¾", "\u0018Ñ\u001Dd+\"Ìèy8w÷");

		private static readonly string Text5Key = Decode("", "");

		private static readonly string Text6Key = Decode("kahsONUO+&>y*\r\t\u001E\u001FäðÿùïÐÛÓÍ¨", "ø¦\u0081èÒ\u0093");

		private static readonly string Text7Key = Decode("", "");

		private static readonly string Text8Key = Decode("QLXW2( 2,K\0\u0012\tõûêúøÇß×Ý¦¨¢±¹\u0091", "");

		private static readonly string EntriesKey = Decode("", "ÚÚÇW:Z<\u0019");

		private static readonly string Number2Key = Decode("", "É*Ð³±\u0096\u001Dõhh");

		private static readonly string DoubleValueKey = Decode("&0!0\u0013\u0019Z\u0018íçäòðÑßÃÖ¨¼»³¯", "");

		private static readonly string GuidKey = Decode("¤¼£¶\u0088\u008B\u008E\u0082\u0094jb=v@[[CN!9;=", "s\u0084gf·");

		private static readonly string KindKey = Decode("TOTO)\"90.M\u0019\u0012\u0019\u0013ãàûÿÇ", "[\n,\u0092§\u0080vA¡¬");

		private static readonly string FloatValueKey = Decode("\u0008\u001BàûýþÕÌÂ\u0099Äª£¾", "gª\u001CJç\u0003kf");

		private static readonly string Flag01Key = Decode("9\"28\0\u001E\u0016\u0014âíü¸èÔÏÓÍ¥¤¡»¨\u0086\u0084\u0085\u0097noacyQ", "");

		private static readonly string Flag02Key = Decode("ÞÇÙ¥¯£½±\u0085\u0088\u0087Õ`e\u007FlzHYDI'?92)\u0016\n\u001C\u0008òíîäþÌ", "\u008E\u0081ì±j«}¸`\u0010ÜæÉ!ÔI");

		private static readonly string Flag03Key = Decode("", "");

		private static readonly string Flag04Key = Decode("ÜÁß§\u00AD½³³\u0087\u008E\u0081×rcff|Q_Z\\.3'6=\u0017\u0003\u001E\u0016\u000CåÿñþÌ", "");

		private static readonly string Flag05Key = Decode("", "ñ\u0019£4öÒ");

		private static readonly string Flag06Key = Decode("", "\u0012á±?\nôÚ\u0015é§Ö\u0094ûò_");

		private static readonly string Flag07Key = Decode("", "");

		private static readonly string Flag08Key = Decode(" %;\u0003\t\u0001\u001Fïëêå³ÅßÆØ£¯£°²\u0097\u0083\u009F\u009Eobve}MNT\\", "");

		private static readonly string Flag09Key = Decode("", "Ô\u0014<\u0092L£eÄë¤¶");

		private static readonly string Flag10Key = Decode("", "fÐ\u001E¯U]g¹þ:=");

		private static readonly string Flag11Key = Decode("\u008Ethr~PL^T[6b;3\u0005\r-\u0004\u001CíåÜøÍÂçÛè¢¨", "");

		private static readonly string Flag12Key = Decode("\u008Ethr~PL^T[6b67\u0003\r\u000B\u0012\u0018àêæíÁÄÆØÙ\u00AD¾¡ªº\u0090\u0084\u0091\u008C", "=\u00A0¾b±\u0086");

		/// <summary>
		/// Written both by its property and by the legacy migration in the initializer.
		/// </summary>
		private static readonly string ChoiceKey = Decode("r{uq{WI]Y$;a2/\u0005\u000C\u0013\u0017äãüúìÂÞÅÙÜ®\u00A0±µ\u0096\u008D\u0099\u0084\u008Ei~}oKF^", "");

		private static readonly string Flag13Key = Decode("~gyEOC]Q%('u\u0011\u0001\u001F\0\nìüòîÒÜÎÄÉ±»", "\u0005B¥!±\u0091$â·");

		private static readonly string Flag14Key = Decode("", "1u\u001B\u009FýJÜ");

		private static readonly string Number3Key = Decode("øýóûÁÙ××£¢½û¨\u008A\u009A\u009F\u008Dmekg", "");

		private static readonly string Flag15Key = Decode("", "edo Âa»\u00A0");

		private static readonly string StyleKey = Decode("\u0006\u000Fáí÷ëÅÉÍÐÏí¨£¹¶\u0088\u009E\u0087\u0094q~rjvRHFR#", "");

		private static readonly string Flag16Key = Decode("", "");

		/// <summary>
		/// Holds the whole enabled-items list. The cached field is loaded from this key once and
		/// then written back after each add or remove.
		/// </summary>
		private static readonly string EnabledItemsKey = Decode("\u0086\u008F`jvhDFLSNj#;=\u0004\u0002\0\u0016\u0013îçðöûÕ", "_¼\u00A0:\u00819ý\u0018+");

		private static readonly string Flag17Key = Decode("ýæþÄÌÂÒÐ¦©\u00A0ô\u0080\u009D\u009B\u0099\u0088uhrnDKGS^/", "\nÅMp\u0091(");

		private static readonly string Flag18Key = Decode("", "");

		private static readonly string Flag19Key = Decode("", "\u001BX\u0003=\u0089");

		private static readonly string Flag20Key = Decode("÷üðúÆØÔÖÜ£¾ú¸\u008D\u0087\u0083\u0092\u008CphquG[WN", "");

		private static readonly string OptionKey = Decode("", "\u0011_kbÅì");

		private static readonly string Flag21Key = Decode("", "\u001E3ÎÑ?Ì%Ô#û3Sc¹");

		private static readonly string Flag22Key = Decode("\röîôüÒÂÀÖÙ°äµ±¬\u0087\u008F\u0098\u009EweuwsO^@", "");

		private static readonly string Flag23Key = Decode("®\u0097\u0089\u0095\u009Fpl~t{V\u0002@C/+ 8<\u0014\u001B\u001E\u0010ãæúüóÍÏÉÑË", "Ë©:/2\"");

		private static readonly string Flag24Key = Decode("", "");

		/// <summary>
		/// Only the initializer reads this key. It is removed there after its value has been moved
		/// to ChoiceKey.
		/// </summary>
		private static readonly string LegacyFlagKey = Decode("ýæþÄÌÂÒÐ¦©\u00A0ô\u008C\u0087\u0099\u0093\u009Bl`viNFKXY", "");

		private static readonly string Number1Key = Decode("\u0007\u000CàêöèÄÆÌÓÎêª¾\u00AD", "Ìzy¶C\u0019");

		/// <summary>
		/// Key for the date whose getter validates before returning. Writes to it are not
		/// validated; validation happens only on read.
		/// </summary>
		private static readonly string Date2Key = Decode("mVNT\\2\" 69\u0010D\u0014\0\u000Bôìç", "ØÅ®Ïy\u009EûI");

		private static readonly string Text9Key = Decode("", "");

		private static readonly string CategoryKey = Decode("", "²2Qþ++¤ó¾\u0006");

		private static readonly string Text10Key = Decode("", "I'\ry\u0014²¥Ä\nÛÕ)N");

		private static readonly string Date3Key = Decode("ïÔÈÒÞ°¬¾´»\u0096Â\u009A\u0094q}", "(Ïh?Òãññ");
	}
}
