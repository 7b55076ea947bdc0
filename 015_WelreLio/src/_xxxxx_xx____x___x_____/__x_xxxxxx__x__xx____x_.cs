/*
 * Holds typed settings that live in the base class's key-value store. Each property reads and
 * writes its value through Get and Set under a string key, and each key declared in this class is
 * computed once, at type initialization, by DecodeKey. Load calls base.Load, registers a default
 * for each key, moves a legacy stored flag into the import-source setting, and copies an external
 * value into one text setting. A few properties add logic on top of storage: a date returned only
 * after an external check passes, a flag forced false on Windows, a flag whose enabling can be
 * refused with a message, and a flag mirrored into WindowManager. The name list is read lazily
 * into _names and written back whole after each change.
 */
using System;
using WelreLio._xxxxxx__x_xxxxx__xxx__;
using WelreLio.___xxxx____x___x___xx_x_;
using Newtonsoft.Json;

namespace WelreLio._xxxxx_xx____x___x_____;

public partial class __x_xxxxxx__x__xx____x_ : WelreLio.___xxxx____x___x___xx_x_._x_xxx___x_x_xxx_xx_xx__
{
    /// <summary>
    /// In-memory copy of the list stored under NameListKey. It stays null until the first
    /// membership check loads it. After that, this instance works only on the cached list and never
    /// rereads storage.
    /// </summary>
    private System.Collections.Generic.List<string> _names;

    /// <summary>
    /// Last stored date that passed the external check. Because it starts at DateTime.MinValue, a
    /// stored MinValue is returned without running the check.
    /// </summary>
    private System.DateTime _validatedDate = System.DateTime.MinValue;

    /// <summary>
    /// Passes the connection manager to the base store and does no setup of its own, so _names and
    /// _validatedDate keep their field initial values until first use.
    /// </summary>
    public __x_xxxxxx__x__xx____x_(WelreLio.Client.Data.IClientDataConnectionManager connectionManager) : base(connectionManager)
    {
    }

    /// <summary>
    /// This property and the similar ones below keep no state of their own. Each get and set goes
    /// straight to the base store under the named key, and a value that was never set reads as the
    /// default registered for that key in Load.
    /// </summary>
    public string __x_x_xxxxx_x_x_xxx___x_ { get => this.Get<string>(Text1Key); set => this.Set(Text1Key, value); }

    public string __x_____xxx_xx__x____x_x { get => this.Get<string>(Text2Key); set => this.Set(Text2Key, value); }

    public string ____x_xxxx__x_xxx_xxx_x_ { get => this.Get<string>(Text3Key); set => this.Set(Text3Key, value); }

    public string _x_xx___xx___xx____xxx { get => this.Get<string>(Text4Key); set => this.Set(Text4Key, value); }

    public CoreFx.System.Drawing.RectangleF __xxx_xx___xx___xx____xx { get => this.Get<CoreFx.System.Drawing.RectangleF>(ColorKey); set => this.Set(ColorKey, value); }

    /// <summary>
    /// Date1Key is given DateTime.MinValue as its default in Load.
    /// </summary>
    public System.DateTime _xx__x___xx_x___xxxx____ { get => this.Get<System.DateTime>(Date1Key); set => this.Set(Date1Key, value); }

    /// <summary>
    /// This number is one of the inputs to the external check that gates the Date2Key getter.
    /// </summary>
    public int __xxx_x____x_x__x__ { get => this.Get<int>(Number1Key); set => this.Set(Number1Key, value); }

    /// <summary>
    /// Maps a string character by character with XOR against a rolling mask derived from the salt,
    /// so running it again with the same salt restores the input. A salt shorter than four
    /// characters returns the input unchanged. An empty input yields an empty output.
    /// </summary>
    private static string DecodeKey(string encoded, string salt)
    {
        if (salt.Length < 4) return encoded;
        // The seed is the sum of the first four salt characters, cast to char, which keeps only
        // the low 16 bits of that sum. Salt characters after the fourth have no effect.
        char seed = (char)((int)salt[0] + (int)salt[1] + (int)salt[2] + (int)salt[3]);
        char[] chars = encoded.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            // Because % binds tighter than ^, the mask is (seed + 7 * i) % 255 and always lies
            // between 0 and 254. For a seed of 400, position 0 uses mask 145 and position 1 uses
            // mask 407 % 255 = 152.
            chars[i] = (char)(chars[i] ^ ((int)seed + i * 7) % 255);
        }
        return new string(chars);
    }

    /// <summary>
    /// This text is another input to the external check in the Date2Key getter.
    /// </summary>
    public string _xx_xx_xxxxxx_x_x__xx_x_ { get => this.Get<string>(Text5Key); set => this.Set(Text5Key, value); }

    /// <summary>
    /// The setter stores any date without checking it. Validation happens lazily on each read.
    /// </summary>
    public System.DateTime __x_xxxxxxxxx_x__x_x
    {
        get
        {
            System.DateTime date = this.Get<System.DateTime>(Date2Key);
            // A date equal to the cached one skips the check. The check therefore runs again only
            // after the stored date changes.
            if (date == _validatedDate)
            {
                return date;
            }
            // The check receives the stored date, the Number1Key value, the LevelKey value and the
            // Text5Key value. Changing any of the last three does not clear the cache, so a date
            // that already passed keeps being returned.
            if (_x_xxx____x___x__x_____x._xxxxxxxxx_x_____xx__xxx.___xxxx_xxx_xx______x_xx(date, __xxx_x____x_x__x__, ___x_x_________xx_x_xx__, _xx_xx_xxxxxx_x_x__xx_x_))
            {
                _validatedDate = date;
                return date;
            }
            // A failed check returns DateTime.MinValue and leaves both the stored date and the
            // cache unchanged, so the next read checks the same date again.
            return System.DateTime.MinValue;
        }

        set
        {
            this.Set(Date2Key, value);
        }
    }

    public System.DateTime _____xxxxxx_x___x__x { get => this.Get<System.DateTime>(Date3Key); set => this.Set(Date3Key, value); }

    /// <summary>
    /// Defaults to _x__xxxxxx_x_xxxx_x___xx in Load. Its value is also passed to the Date2Key
    /// check.
    /// </summary>
    public WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.___x___xxxx__x___xx__x_x ___x_x_________xx_x_xx__ { get => this.Get<WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.___x___xxxx__x___xx__x_x>(LevelKey); set => this.Set(LevelKey, value); }

    public string ____xxxx__x___xxxx__x_x_ { get => this.Get<string>(Text6Key); set => this.Set(Text6Key, value); }

    public System.Version __xx_x__x____xxxxxx___x { get => this.Get<System.Version>(Version1Key); set => this.Set(Version1Key, value); }

    public System.Version ___x_x_x_x_x_xxx__xx_x { get => this.Get<System.Version>(Version2Key); set => this.Set(Version2Key, value); }

    public System.Version __x__xx_x_x__xx_xx______ { get => this.Get<System.Version>(Version3Key); set => this.Set(Version3Key, value); }

    public System.Version __x__xxxx_xxxxx_x_____ { get => this.Get<System.Version>(Version4Key); set => this.Set(Version4Key, value); }

    public string _xx_xx__xx_xx__xx___x__ { get => this.Get<string>(ModeTextKey); set => this.Set(ModeTextKey, value); }

    /// <summary>
    /// The set is kept in storage as a compact JSON string, and every get deserializes a fresh
    /// HashSet. Changes made to the returned set are not stored until the set is assigned back.
    /// Assigning null stores an empty string, and a null deserialization result comes back as an
    /// empty set.
    /// </summary>
    public System.Collections.Generic.HashSet<System.Guid> ______xx______xxxxx_x_xx { get => JsonConvert.DeserializeObject<System.Collections.Generic.HashSet<System.Guid>>(this.Get<string>(GuidSetKey)) ?? new(); set => this.Set(GuidSetKey, value == null ? "" : JsonConvert.SerializeObject(value, Newtonsoft.Json.Formatting.None)); }

    public string _xx__x_x__x_x_xxxxxxx_x_ { get => this.Get<string>(Text7Key); set => this.Set(Text7Key, value); }

    public string ___xx_x_x_xx___xx_xxxxxx { get => this.Get<string>(Text8Key); set => this.Set(Text8Key, value); }

    public string _xx_xxxxxx____xxx__x__ { get => this.Get<string>(Text9Key); set => this.Set(Text9Key, value); }

    public string _xxx_xx_x_x_xx_xxx_x { get => this.Get<string>(Text10Key); set => this.Set(Text10Key, value); }

    /// <summary>
    /// Defaults to null in Load, so callers must handle a missing list.
    /// </summary>
    public System.Collections.Generic.List<_x_x_____xx_xxxx_x_x_x> __xxx_____xxxxx___xxx_x { get => this.Get<System.Collections.Generic.List<_x_x_____xx_xxxx_x_x_x>>(ItemListKey); set => this.Set(ItemListKey, value); }

    public int _x__x_x_x_x______x__xx_ { get => this.Get<int>(Number2Key); set => this.Set(Number2Key, value); }

    /// <summary>
    /// Defaults to SearchEngine._x____x__xxx___x____x_x in Load.
    /// </summary>
    public System.Collections.Generic.List<WelreLio.___xxxx____x___x___xx_x_.SearchEngine> _x_x_xx_____x_xxxx_x_xxx { get => this.Get<System.Collections.Generic.List<WelreLio.___xxxx____x___x___xx_x_.SearchEngine>>(EntryListKey); set => this.Set(EntryListKey, value); }

    /// <summary>
    /// The default registered in Load is -1.
    /// </summary>
    public double _____xxx_x_xx { get => this.Get<double>(DecimalKey); set => this.Set(DecimalKey, value); }

    /// <summary>
    /// Defaults to Account.DefaultUserId in Load.
    /// </summary>
    public System.Guid ____xx____x_x_xx__xx_x_ { get => this.Get<System.Guid>(IdKey); set => this.Set(IdKey, value); }

    public _xx__x_xx______x__xxxx _xx_x_xx____xx__x_x__x_x { get => this.Get<_xx__x_xx______x__xxxx>(OptionKey); set => this.Set(OptionKey, value); }

    /// <summary>
    /// The default registered in Load is 1.0f.
    /// </summary>
    public float _xx_x___x__xxxx_x__xx_ { get => this.Get<float>(FactorKey); set => this.Set(FactorKey, value); }

    public bool __xx_x_xx_x_x_x__xx_x___ { get => this.Get<bool>(Flag01Key); set => this.Set(Flag01Key, value); }

    public bool ___x____x___xxxx_xx___ { get => this.Get<bool>(Flag02Key); set => this.Set(Flag02Key, value); }

    public bool _x____x_xxx_x__x_x_x_x__ { get => this.Get<bool>(Flag03Key); set => this.Set(Flag03Key, value); }

    public bool _xx__x_x_xx____xx__xxx__ { get => this.Get<bool>(Flag04Key); set => this.Set(Flag04Key, value); }

    public bool ___x_x______x_x_x____x_x { get => this.Get<bool>(Flag05Key); set => this.Set(Flag05Key, value); }

    public bool _xx_x_x_xx__x__x_x____x_ { get => this.Get<bool>(Flag06Key); set => this.Set(Flag06Key, value); }

    public bool _xx___xxxx__x_x__xxx____ { get => this.Get<bool>(Flag07Key); set => this.Set(Flag07Key, value); }

    public bool ______xxx_x______xx_ { get => this.Get<bool>(Flag08Key); set => this.Set(Flag08Key, value); }

    public int __xx__xxx_xx____xxxxxx_x { get => this.Get<int>(Number3Key); set => this.Set(Number3Key, value); }

    public bool _xxxx__xxxxx__xxx_ { get => this.Get<bool>(Flag09Key); set => this.Set(Flag09Key, value); }

    public bool _xxx_xxx_xxxxx_xx__ { get => this.Get<bool>(Flag10Key); set => this.Set(Flag10Key, value); }

    public bool __xxx_x_xxxx___xx_x_xxxx { get => this.Get<bool>(Flag11Key); set => this.Set(Flag11Key, value); }

    public bool _x____xxxx_x_x_x_x_xxx { get => this.Get<bool>(Flag12Key); set => this.Set(Flag12Key, value); }

    public bool ______xxx___x_x___x_xx { get => this.Get<bool>(Flag13Key); set => this.Set(Flag13Key, value); }

    public bool _x_xx_x_x_x_xxx___x__x_x
    {
        get
        {
            // On Windows the getter always returns false, whatever is stored. The setter still
            // writes the value, so it takes effect when the same store is read on another
            // platform.
            if (WelreLio._xxxxxx__x_xxxxx__xxx__.AppDescription.IsWindows)
            {
                return false;
            }
            return this.Get<bool>(Flag14Key);
        }

        set
        {
            this.Set(Flag14Key, value);
        }
    }

    public bool _x_xx_x______x__x_xxx_ { get => this.Get<bool>(Flag15Key); set => this.Set(Flag15Key, value); }

    public WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.ImportSource _x_xx_x_xxxx___xx_x___x_ { get => this.Get<WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.ImportSource>(ModeKey); set => this.Set(ModeKey, value); }

    public WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.ThoughtOrder _x_xxx__xxxxx__x_xx__ { get => this.Get<WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.ThoughtOrder>(StyleKey); set => this.Set(StyleKey, value); }

    /// <summary>
    /// Reads true only when the stored flag, whose key is declared in the base class, is true and
    /// the external condition _xxx___xxxxxx_x_____xxxx also holds. The stored default registered in
    /// Load is true.
    /// </summary>
    public bool __xxx_x__xx____x__xxx_x
    {
        get
        {
            return this.Get<bool>(WelreLio.___xxxx____x___x___xx_x_._x_xxx___x_x_xxx_xx_xx__._xxxx_xxxx_x_____xx_xx) && _x_xxx____x___x__x_____x._xxx___xxxxxx_x_____xxxx;
        }

        set
        {
            // The early exit compares against the combined getter value, not the stored flag.
            // While the condition is false, the getter reads false, so assigning false returns
            // here and the stored flag is left as is.
            if (value == this.__xxx_x__xx____x__xxx_x) return;

            // Enabling while the condition is false shows a message and returns without storing.
            // Both message texts come from GetText with keys built by DecodeKey.
            if (_x_xxx____x___x__x_____x._xxx___xxxxxx_x_____xxxx == false && value == true)
            {
                _x_xxx____x___x__x_____x.Dialogs.ShowMessage
                ( 
                    WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(DecodeKey("", ""), 
                    0, 
                    false
                ), 
                WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(
                    DecodeKey("", ")M?(³d³\u0017ñÝ§;"), 
                    0, 
                    false
                ));
                return ;
            }
            this.Set(WelreLio.___xxxx____x___x___xx_x_._x_xxx___x_x_xxx_xx_xx__._xxxx_xxxx_x_____xx_xx, value);
        }
    }

    public WelreLio.___xxxx____x___x___xx_x_._xx__x_xx____xx_x_x_x__x _xx_x_xxxxxxx___x_ { get => this.Get<WelreLio.___xxxx____x___x___xx_x_._xx__x_xx____xx_x_x_x__x>(KindKey); set => this.Set(KindKey, value); }

    public bool _x_xx_xxxxxxx___xxx__x_ { get => this.Get<bool>(Flag16Key); set => this.Set(Flag16Key, value); }

    public bool __x_x_xxx_xx_xx_x_x__xx_ { get => this.Get<bool>(Flag17Key); set => this.Set(Flag17Key, value); }

    public bool __xx__x__x________x__x_x { get => this.Get<bool>(Flag18Key); set => this.Set(Flag18Key, value); }

    public bool ___xxx_x_x_xxxx_x_xxxxx_ { get => this.Get<bool>(Flag19Key); set => this.Set(Flag19Key, value); }

    /// <summary>
    /// The getter reads storage only.
    /// </summary>
    public bool _x_x____xxx__xxx_x_x_x__ 
    { 
        get => this.Get<bool>(Flag20Key);
        set
        {
            this.Set(Flag20Key, value);
            // The WindowManager mirror is updated only when this setter runs, and only after the
            // store has the new value.
            _x_xxx____x___x__x_____x.WindowManager.__x____xx__xx_x_xxx = value;
        }
    }

    public bool __x__xx__xxxx_xx__x__x__ { get => this.Get<bool>(Flag21Key); set => this.Set(Flag21Key, value); }

    public bool __xx__x_x_xxx__xxxxx___x 
    { 
        get => this.Get<bool>(Flag22Key); 
        set {

            // Here and in the two setters below, an unchanged value returns before it reaches Set.
            if (this.__xx__x_x_xxx__xxxxx___x == value) return;

            this.Set(Flag22Key, value); 
        }
    }

    public bool __x__x___x_x_x__xx_xxx 
    { 
        get => this.Get<bool>(Flag23Key); 
        set 
        {
            if (this.__x__x___x_x_x__xx_xxx == value) return;

            this.Set(Flag23Key, value); 
        }
    }

    public bool _xx_x_x_x____xx__xxxx_x_ 
    { 
        get => this.Get<bool>(Flag24Key); 
        set
        {
            if (this._xx_x_x_x____xx__xxxx_x_ == value) return;

            this.Set(Flag24Key, value); 
        }
    }

    /// <summary>
    /// Adds the name when enabled is true and the name is absent. Removes it when enabled is false
    /// and it is present. In both cases the whole list is stored again under NameListKey. A call
    /// that changes nothing leaves storage untouched, and the list never holds the same name twice.
    /// The membership check runs first because it is what loads _names.
    /// </summary>
    public void __x_x_xx__x_x_xxx_x__xx_(string name, bool enabled)
    {
        if (enabled && !(this.__xx__xx_x_xxx___x____x(name)))
        {
            this._names.Add(name);
            this.Set(NameListKey, this._names);
            return;
        }

        if (enabled == false && this.__xx__xx_x_xxx___x____x(name))
        {
            this._names.Remove(name);
            this.Set(NameListKey, this._names);
        }
    }

    /// <summary>
    /// On the first call, reads the stored list and replaces a null result with an empty list.
    /// Later calls use the cached list. Matching uses the default string equality, which is ordinal
    /// and case-sensitive.
    /// </summary>
    public bool __xx__xx_x_xxx___x____x(string name)
    {
        if (this._names == null)
        {
            this._names = this.Get<System.Collections.Generic.List<string>>(NameListKey);
            if (this._names == null)
            {
                this._names = new();
            }
        }
        return this._names.Contains(name);
    }

    /// <summary>
    /// Calls base.Load before registering defaults. Each key gets LoadValue for value types or
    /// LoadObject for reference types, with the value a read returns when nothing is stored.
    /// </summary>
    protected override void Load() {
        base.Load();

        base.LoadObject<string>(Text1Key, "");
        base.LoadObject<string>(Text2Key, "");
        base.LoadObject<string>(Text3Key, "");
        base.LoadObject<string>(Text4Key, "");
        base.LoadValue<CoreFx.System.Drawing.RectangleF>(ColorKey, CoreFx.System.Drawing.RectangleF.Empty);
        base.LoadValue<System.DateTime>(Date1Key, System.DateTime.MinValue);
        base.LoadValue<int>(Number1Key, 0);
        base.LoadValue<System.DateTime>(Date2Key, DateTime.MinValue);
        base.LoadValue<System.DateTime>(Date3Key, DateTime.MinValue);
        base.LoadObject<string>(Text5Key, "");
        base.LoadObject<System.Version>(Version1Key, null);
        base.LoadObject<System.Version>(Version2Key, null);
        base.LoadObject<System.Version>(Version3Key, null);
        base.LoadObject<System.Version>(Version4Key, null);
        // The default mode text is the name of the Web member of _xxxxxxx__x___x_xxx__xxx,
        // produced by ToString.
        base.LoadObject<string>(ModeTextKey, WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_._xxxxxxx__x___x_xxx__xxx.Web.ToString());
        base.LoadObject<string>(GuidSetKey, "");
        base.LoadObject<string>(Text7Key, null);
        base.LoadObject<string>(Text8Key, null);
        base.LoadObject<string>(Text10Key, null);
        base.LoadObject<System.Collections.Generic.List<_x_x_____xx_xxxx_x_x_x>>(ItemListKey, null);
        base.LoadObject<string>(Text9Key, null);
        base.LoadValue<int>(Number2Key, 0);
        base.LoadObject<System.Collections.Generic.List<WelreLio.___xxxx____x___x___xx_x_.SearchEngine>>(EntryListKey, WelreLio.___xxxx____x___x___xx_x_.SearchEngine._x____x__xxx___x____x_x);
        base.LoadValue<double>(DecimalKey, -1);
        base.LoadValue<bool>(Flag08Key, false);
        base.LoadValue<Guid>(IdKey, WelreLio.Client.Persistence.Entities.Account.DefaultUserId);
        base.LoadValue<_xx__x_xx______x__xxxx>(OptionKey, _xx__x_xx______x__xxxx._xx______xxx__x_x_xxx__);
        base.LoadValue<float>(FactorKey, 1.0f);
        base.LoadValue<bool>(Flag06Key, true);
        base.LoadValue<bool>(Flag07Key, false);
        base.LoadValue<int>(Number3Key, 0);
        base.LoadValue<bool>(Flag09Key, false);
        base.LoadValue<bool>(Flag10Key, true);
        base.LoadValue<bool>(Flag11Key, false);
        base.LoadValue<bool>(Flag01Key, false);
        base.LoadValue<bool>(Flag02Key, false);
        base.LoadValue<bool>(Flag04Key, false);
        base.LoadValue<bool>(Flag05Key, false);
        base.LoadValue<bool>(Flag13Key, true);
        base.LoadValue<bool>(Flag15Key, false);

        base.LoadValue<bool>(Flag14Key, true);

        base.LoadValue<bool>(Flag12Key, false);
        // The key passed here belongs to the base class. It is the stored part of the conditional
        // flag above and defaults to true.
        base.LoadValue<bool>(WelreLio.___xxxx____x___x___xx_x_._x_xxx___x_x_xxx_xx_xx__._xxxx_xxxx_x_____xx_xx, true);
        base.LoadValue<WelreLio.___xxxx____x___x___xx_x_._xx__x_xx____xx_x_x_x__x>(KindKey, default);

        base.LoadValue<WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.___x___xxxx__x___xx__x_x>(LevelKey, WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.___x___xxxx__x___xx__x_x._x__xxxxxx_x_xxxx_x___xx);
        
        base.LoadObject<string>(Text6Key, "");
        base.LoadValue<WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.ImportSource> (ModeKey, WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.ImportSource._x__xxxxxx_x_xxxx_x___xx);
        base.LoadValue<WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.ThoughtOrder> (StyleKey, WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.ThoughtOrder._xx__x__xx_xx___x_x);

        base.LoadValue<bool>(Flag16Key, false);
        // Defaults to a new empty list, which _names picks up on the first membership check.
        base.LoadObject<System.Collections.Generic.List<string>>(NameListKey, new());

        base.LoadValue<bool>(Flag17Key, true);
        base.LoadValue<bool>(Flag18Key, false);
        base.LoadValue<bool>(Flag03Key, false);
        base.LoadValue<bool>(Flag19Key, true);
        base.LoadValue<bool>(Flag20Key, true);
        base.LoadValue<bool>(Flag21Key, false);
        base.LoadValue<bool>(Flag22Key, false);
        base.LoadValue<bool>(Flag23Key, true);
        base.LoadValue<bool>(Flag24Key, false);

        // Migrates an older stored boolean into the import-source setting: true becomes
        // ImportSource.Web and false becomes ImportSource.None. The migration runs after ModeKey's
        // default is registered, so the migrated value takes precedence.
        if (base.TryReadStored<bool>(LegacyModeFlagKey, out bool legacyEnabled) == true)
        {
            var mode = legacyEnabled == true ? WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.ImportSource.Web : WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.ImportSource.None;
            // The legacy key is cleared before the new mode is written, so later calls to Load
            // find nothing to migrate and skip this branch.
            this.Clear(LegacyModeFlagKey);
            this._x_xx_x_xxxx___xx_x___x_ = mode;
        }

        // When the external value is non-null, it overwrites the Text10Key setting on every Load.
        // When it is null, the stored text is kept.
        if (WelreLio.__x_x__xxx_x_______xxx_._xxxxx_x_xx_xxx_xxxxxx.__x_x__xxx_x_____x_x_x__ != null)
        {
            this._xxx_xx_x_x_xx_xxx_x = WelreLio.__x_x__xxx_x_______xxx_._xxxxx_x_xx_xxx_xxxxxx.__x_x__xxx_x_____x_x_x__;
        }
    }

    /// <summary>
    /// These keys are computed once, when the type is initialized, before any instance runs Load or
    /// a property. Each one only calls DecodeKey on its own pair of strings, so their order does
    /// not matter.
    /// </summary>
    private static readonly string ColorKey = DecodeKey("¯¨¹¹©\u008C\u0082\u0097\u0095u'rxkKH@", "6àî¼\u008B_\u0080");
    private static readonly string Text1Key = DecodeKey("¹´±\u008BÂ\u0090\u009Bvlwxl\\", "\u000CæÂ\u001B´Nþ");
    private static readonly string Text2Key = DecodeKey("\u001C\u001Fìä¿þöÈÉÙÞ¶¡¿³", "ó1ª¥ñ\u0090L\u001F");
    private static readonly string Text3Key = DecodeKey("\u00A0³¸°Ë\u009F\u0096\u009Bpjxc{]X", "");
    private static readonly string Text4Key = DecodeKey("", "");
    private static readonly string Date1Key = DecodeKey("", "");
    private static readonly string Version1Key = DecodeKey("", "Ut\u0018\u0010H×\u000BØ.ý");
    private static readonly string Version2Key = DecodeKey("%':\u0004\u0018\u0016TèïáùïÁÝ×Ë³®¡»", "l+2\u0086Ó$\u009EL");
    private static readonly string Version3Key = DecodeKey("vzuykC\u0003]\\,&\"2.\u0004\u0005\u0017\u000CäúüÿòÊ", "");
    private static readonly string Version4Key = DecodeKey("", "\u00198ß£y\u0093");
    private static readonly string ModeTextKey = DecodeKey("txkwiA\u0005QQ!) 00", "");
    private static readonly string GuidSetKey = DecodeKey("ÔØË×É¡å»¾\u008E\u0088\u009C\u0090\u008Eah}tMB@QY'<4*,\u000F\u0002\u001A\u001DíûòåÿÌÂÀ", "");
    private static readonly string ItemListKey = DecodeKey("e{buIDOAU,$\u007F++\u0007\u0019\u0011", "1²:å\u0008!¸Æ");
    private static readonly string Text7Key = DecodeKey("LDK. 36*\u000C\u0003\u001DTäðÿùïÐÛÓÍ¨", "");
    private static readonly string Text8Key = DecodeKey("\u009Fv}xrAHD^Q+b'2\u0004\u0005\n\u0013\u0005ôäàíÐÆÚÝ", "Æ\u000BÇee\u0099<");
    private static readonly string Text10Key = DecodeKey("", "");
    private static readonly string Text9Key = DecodeKey("D[-$?7-\u0001\u0019\\\u0015áôúæùÏÏÒÌÚ¢«»·\u0086\u008C\u0082", "à\u0011]ã·\u000CÞ");
    private static readonly string EntryListKey = DecodeKey("\u009B\u0096\u0098qlqe}M\u0002@_ :,>8\n\u000C\u001B\u0017åõëöóÑÎÂ", "f5º\u0096ð^Ù\u008BÔk");
    private static readonly string Number2Key = DecodeKey("SNPJ%&<64M\u0019\u0014\u0019\rååñõÅÀÞÒ×«¨¶¢", "ÁØ¼Ì\u001E\u000Cäm\u0011");
    private static readonly string DecimalKey = DecodeKey("", "AðGê&\u0014JM¬\r");
    private static readonly string IdKey = DecodeKey("WM4';:\u0001\u0013\u0007\u001A\u0012\u00ADæðëëÓÞÑÉ«\u00AD", ">×PÏ}\u008C4¸öh\u0003");
    private static readonly string OptionKey = DecodeKey("/\u0002\u000B\u0002\u0012çþõå°ÖÏÒÖ¤¥\u00A0²¸", "¢U\u0015RPó¢?");
    private static readonly string FactorKey = DecodeKey("É¤¡¸¼¹\u0094\u008F\u0083Özhax", "\u008F\u008FÀÙ«<=õ");
    private static readonly string Flag09Key = DecodeKey("", "");
    private static readonly string Flag10Key = DecodeKey("sxt~zTHZX':~41\u000B\u0018\u0016\u0014õøýóëÍÎÅÊ¦¨¼¦¹\u0082\u0098\u0092\u0090", "");
    private static readonly string Flag11Key = DecodeKey("CH$.*$8\n\u0008\u0017\n®÷êóìÑÏÇÑÚ±¾²´\u0090\u009A\u0095\u0096\u008Cee", "¥·2££");
    private static readonly string Flag01Key = DecodeKey("ãèÄÎÊÄØª¨·ªÎ\u0094\u0085\u009C\u008Ce~fqEIZ\\_\">871\u0015\u000E\u0006\u001Eçç", "");
    private static readonly string Flag04Key = DecodeKey("¼¡¿\u0087\u008D\u009D\u0093\u0093fi`4H[LDX%?7-\u0008\u0008\u001B\u0012\u0014÷îøùóÉÊÑÃ²¨¾³»\u0081", "");
    private static readonly string Flag05Key = DecodeKey("", "\u0018ùíäÆÚÜ¶Ín+£ñ");
    private static readonly string Flag12Key = DecodeKey("N7)5?\u0013\r\u0001\u0015\u0018÷¥óíÔÆÍÝÑ¦¤¥¼º\u0092\u008C\u009D\u0097p}y}qI]QU+'7", "");
    private static readonly string Flag08Key = DecodeKey("", "4C\u008AØ$U\u0018¾");
    private static readonly string Flag13Key = DecodeKey("", "");
    private static readonly string Flag19Key = DecodeKey("\u0090\u0095\u008B\u0093\u0099vn|zET\0FT,=0;<\t\u0018\u001A\u000FñæþõìÄÅÝÉ\u00AD¡¼¢", "");
    private static readonly string Flag15Key = DecodeKey("ybrx@^VT\"-<x5\r\u000F\u0017;òæçûÒÂÇÔñÑ\u0092¬¶", "");
    private static readonly string Flag14Key = DecodeKey("øýóûÁÙ××£¢½û¹\u008E\u0088\u0094\u009CdbjthWKRPR## +\u0010\u000C\u0006\u001E\u001Bò", "¢û\u0013ÖA¼å6VÚkct÷");
    private static readonly string ModeKey = DecodeKey("", "R\u0001à ¶");
    private static readonly string Flag06Key = DecodeKey("", "®-\u00ADàÌ#W\u0090");
    private static readonly string Flag07Key = DecodeKey("", "");
    private static readonly string Number3Key = DecodeKey("enFLTJZ(.1(L\u001D\u0019\u0007\u0010ðáñÿÓ", "×'x\u009DOø");
    private static readonly string Flag02Key = DecodeKey("", "¡\u009D5rý");
    private static readonly string KindKey = DecodeKey("", "");
    private static readonly string Flag16Key = DecodeKey("lQOW]M##7>\u0011G\u0005\u0004\u001BæùàîÎÅÂÓÓ±¸", "V\u00972û");
    /// <summary>
    /// Holds the name list used by the membership and toggle methods. It is only read on the first
    /// membership check, and after that it is only written.
    /// </summary>
    private static readonly string NameListKey = DecodeKey("ZC]Y#?15\u0001\u000C\u0003Y\u0016ìè÷ÿÏËÀÛÐ¥¥¶ª", "Ne\u000BkÁ\u0086\u0093");
    private static readonly string Flag17Key = DecodeKey("", "Ö?\u0087\u009C.²K`oa®");
    private static readonly string Flag18Key = DecodeKey("", "");
    private static readonly string Flag03Key = DecodeKey("©\u0092\u0082\u0088\u0090\u008Eaeq|S\tZZI \"4+>\u0015\0\u001B\u000EñìõáûËØÀ", "Õ!jxíÅ");
    private static readonly string Flag20Key = DecodeKey("", "");
    private static readonly string StyleKey = DecodeKey("", "NË\u0098\u0091ßFÂ{");
    private static readonly string Flag21Key = DecodeKey("\u0088rbhpnFDR]Lh)=(\u0003\u000B\u001C\u0012\u0016äþ÷íÀÚÊÄØª¯·«\u0089\u0089\u0089", "Ûb\u0091)\u00AD\u007F");
    private static readonly string Flag22Key = DecodeKey("", "»°Ûzê\u0097ûµ\u00ADpÇ§\u0098·");
    private static readonly string Flag23Key = DecodeKey("þçùÅÏÃÝÑ¥¨§õ\u0091\u0090\u009E\u0094\u0091hldkN@SVJ,#=?\u0019\u0001\u001B", "");
    private static readonly string Flag24Key = DecodeKey("þçùÅÏÃÝÑ¥¨§õ\u008B\u008E\u009E\u0098\u008CcjfzRAYTM1) .", "eC\u0085`§T");
    /// <summary>
    /// Read and cleared only in Load during the import-source migration. No property exposes it.
    /// </summary>
    private static readonly string LegacyModeFlagKey = DecodeKey("L1/7=-\u0003\u0003\u0017\u001Eñ§ýøèÀÊÚÖ¤»\u00A0¸¹\u008A\u008F", "\u0005¹Þ\u009E\u00AD0Ss");
    private static readonly string Number1Key = DecodeKey("!*:\0\u0008\u0006\u001Eìêõä°ÄÀÇ", "ù\u0013l×³¦\u000E");
    /// <summary>
    /// Holds the date returned by the checked getter, with DateTime.MinValue as the default.
    /// </summary>
    private static readonly string Date2Key = DecodeKey("ÒÛÕÑÛ·©½¹\u0084\u009BÁ\u0093\u0085q~ri", "é\u0011¡\u0006·");
    /// <summary>
    /// Holds the text passed as the last argument of the date check.
    /// </summary>
    private static readonly string Text5Key = DecodeKey("ØÝÓÛ¡¹··\u0083\u0082\u009DÛ\u0089tosmE", "nVc\u0080\u000C\u0099");
    private static readonly string LevelKey = DecodeKey("", "¹tî\u008CXû\t¿SüR");
    private static readonly string Text6Key = DecodeKey("", "v\u0082ñz\u0016ØÞNÓøë");
    private static readonly string Date3Key = DecodeKey("qzjpxVN\\Z%4`<2\u0010\u001E", "");
}
