/*
 * Holds a client's settings as typed properties over a keyed store that comes from the base class.
 * Each getter passes its key and type to an inherited generic read method, and each setter passes
 * the key and value to an inherited write method. The keys are static strings that Decode builds
 * once, when the type initializes. The overridden initialization method registers a default for
 * every key, fills seven in-memory caches from the store, and copies selected values onto static
 * members of Ixlerio.___x___xxxx__xx_x__xxxxx. IsTimerRunning also measures how long the timer ran
 * and records the result under LastRunSecondsKey.
 */
using System;
using CalsaVia;
using WelreLio.___x_xx_xx_xx_xx_x___x__.___xx_xx__x___x_xx__xx__;
using WelreLio._xxx_____xx_x_x_xx__x;
using WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_;

namespace WelreLio.___x_xx_xx_xx_xx_x___x__;

public class ClientSettings : _x_x_x_xxx_x_x_x_x_x
{
  /// <summary>
  /// UTC stamp taken when IsTimerRunning is set true and cleared when it is set false. It lives
  /// only in memory and is never written to the store. A new instance therefore starts with null
  /// even if the stored running flag is true, and stopping such a timer records 0 seconds.
  /// </summary>
  private DateTime? _timerStartedAt;
  /// <summary>
  /// Cache behind Flag69. Only its setter and the end of the defaults method write it, and the
  /// getter returns it without asking the store.
  /// </summary>
  private bool _flag69;
  /// <summary>
  /// _mode06 through _mode10 cache Mode06 to Mode10 in the same way as _flag69. _mode07 and _mode10
  /// share one enum type but have separate keys and separate defaults.
  /// </summary>
  private __xxxxx_x____x___xx_x_x_ _mode06;
  private _x_x___x__xx__x_x__x_xx _mode07;
  private _xx_xxxx__xxx_x_________ _mode08;
  private Ixlerio._xxx_x__xxx_xxxx_x__x__ _mode09;
  private _x_x___x__xx__x_x__x_xx _mode10;
  /// <summary>
  /// Cache behind Flag73. It is filled from the store by the defaults method and then updated only
  /// by the Flag73 setter.
  /// </summary>
  private bool _flag73;
  /// <summary>
  /// The getter reads the stored running flag. The setter also maintains the in-memory start stamp
  /// and writes the last run's duration before writing the flag itself.
  /// </summary>
  public bool IsTimerRunning
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<bool>(IsTimerRunningKey);
    }
    set
    {
      // Setting true while already running replaces the stamp, so the measured span always counts
      // from the most recent true assignment.
      if(value){
      _timerStartedAt = DateTime.UtcNow;
      }else if(_timerStartedAt.HasValue){
      // Both ends of the span use UtcNow, so local time-zone or daylight-saving changes during a
      // run do not shift the result.
      TimeSpan elapsed = DateTime.UtcNow - _timerStartedAt.Value;
      // The int cast truncates TotalSeconds toward zero. A run of 90.9 seconds stores 90, and a
      // run shorter than one second stores 0.
      _x_xxx_____xxxxx__(LastRunSecondsKey,(int)elapsed.TotalSeconds);
      // Clearing the stamp sends a second false assignment in a row to the else branch, which
      // overwrites the recorded duration with 0.
      _timerStartedAt = null;
      }else{
      // Reached when stopping without a stamp, that is, the timer was never started on this
      // instance or was already stopped. Zero is recorded.
      _x_xxx_____xxxxx__(LastRunSecondsKey,0);
      }
      // Written last. A true assignment therefore only sets the stamp and leaves LastRunSeconds at
      // the previous run's value until the next stop.
      _x_xxx_____xxxxx__(IsTimerRunningKey,value);
    }
  }
  /// <summary>
  /// Plain pass-through setting: the getter asks the inherited read method for a bool under
  /// Flag01Key, and the setter hands key and value to the inherited write method. There is no cache
  /// and no side effect. Most of the FlagNN properties below share this shape.
  /// </summary>
  public bool Flag01
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<bool>(Flag01Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Flag01Key,value);
    }
  }
  public bool Flag02
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<bool>(Flag02Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Flag02Key,value);
    }
  }
  public bool Flag03
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<bool>(Flag03Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Flag03Key,value);
    }
  }
  public bool Flag04
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<bool>(Flag04Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Flag04Key,value);
    }
  }
  /// <summary>
  /// Turns a stored text into a key or default string by XOR-ing each character with a mask derived
  /// from the key. The output has the same length as the input.
  /// </summary>
  private static string Decode(string text,string key)
  {
    // Adding four chars yields an int, and the cast back to char keeps its low 16 bits. A sum of
    // 70000, for example, becomes 70000 - 65536 = 4464.
    char seed = (char)(key[0]+key[1]+key[2]+key[3]);
    char[] chars = text.ToCharArray();
    // Each position i gets the mask (seed + 7*i) % 255, which lies in 0..254. With seed 100, index
    // 0 uses 100, index 1 uses 107, and index 23 uses 261 % 255 = 6.
    for(int i = 0;i < chars.Length;i++){
    // The mask is below 256, so only the low eight bits of each character change. XOR is its own
    // inverse, so running the output through Decode again with the same key gives back the input.
    chars[i] = (char)(chars[i]^((seed+i*7)%255));
    }
    return new string(chars);
  }
  public bool Flag05
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<bool>(Flag05Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Flag05Key,value);
    }
  }
  public bool Flag06
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<bool>(Flag06Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Flag06Key,value);
    }
  }
  /// <summary>
  /// Read-only view of the duration stored by the IsTimerRunning setter. Apart from that setter,
  /// only the defaults method writes this key, with 0.
  /// </summary>
  public int LastRunSeconds
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<int>(LastRunSecondsKey);
    }
  }
  /// <summary>
  /// String settings use the same read and write pair with string as the type argument. Several of
  /// them, this one excepted, are registered with null as their default.
  /// </summary>
  public string Text01
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<string>(Text01Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Text01Key,value);
    }
  }
  public string Text02
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<string>(Text02Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Text02Key,value);
    }
  }
  public bool Flag07
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<bool>(Flag07Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Flag07Key,value);
    }
  }
  public bool Flag08
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<bool>(Flag08Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Flag08Key,value);
    }
  }
  public bool Flag09
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<bool>(Flag09Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Flag09Key,value);
    }
  }
  /// <summary>
  /// Float settings pass float as the type argument. The setter does no range check, so negative
  /// values, infinities and NaN are handed to the store as given.
  /// </summary>
  public float Value01
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<float>(Value01Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Value01Key,value);
    }
  }
  /// <summary>
  /// Enum setting read and written with its own enum type. Its registered default is default(T),
  /// the enum value whose underlying integer is 0.
  /// </summary>
  public Ixlerio.___xxx____xx___xxxxx_x_x Mode01
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<Ixlerio.___xxx____xx___xxxxx_x_x>(Mode01Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Mode01Key,value);
    }
  }
  /// <summary>
  /// Besides storing the value, the setter copies it to a static member of
  /// Ixlerio.___x___xxxx__xx_x__xxxxx. The defaults method makes the same copy at start-up, so that
  /// member reflects this setting from initialization onward, not only after the first assignment.
  /// </summary>
  public bool Flag10
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<bool>(Flag10Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Flag10Key,value);
      // This runs after the store write. If the write throws, the static member keeps its previous
      // value.
      Ixlerio.___x___xxxx__xx_x__xxxxx.__x__xxx__x_x____xx____x = value;
    }
  }
  /// <summary>
  /// Mirrored the same way as Flag10, but to a different static member of the same type.
  /// </summary>
  public bool Flag11
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<bool>(Flag11Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Flag11Key,value);
      Ixlerio.___x___xxxx__xx_x__xxxxx._x_x__xxx_x__xxxx__x = value;
    }
  }
  public bool Flag12
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<bool>(Flag12Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Flag12Key,value);
    }
  }
  public bool Flag13
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<bool>(Flag13Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Flag13Key,value);
      // As in every mirrored setter here, the store is written first and the static member second.
      Ixlerio.___x___xxxx__xx_x__xxxxx._____xxxxx__x____x_x_x = value;
    }
  }
  public bool Flag14
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<bool>(Flag14Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Flag14Key,value);
      // The defaults method seeds this static member by reading Flag14 after the defaults are
      // registered.
      Ixlerio.___x___xxxx__xx_x__xxxxx._x_x_x_xx__xx__xxx_xx = value;
    }
  }
  public bool Flag15
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<bool>(Flag15Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Flag15Key,value);
      Ixlerio.___x___xxxx__xx_x__xxxxx._xxx__x_x___xxx_x__xx__x = value;
    }
  }
  public bool Flag16
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<bool>(Flag16Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Flag16Key,value);
    }
  }
  public bool Flag17
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<bool>(Flag17Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Flag17Key,value);
    }
  }
  public string Text03
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<string>(Text03Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Text03Key,value);
    }
  }
  /// <summary>
  /// The default is registered as this enum cast from the integer 1.
  /// </summary>
  public __x___xxx________x_x__x Mode02
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<__x___xxx________x_x__x>(Mode02Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Mode02Key,value);
    }
  }
  public bool Flag18
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<bool>(Flag18Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Flag18Key,value);
    }
  }
  /// <summary>
  /// Enum setting whose default is a named member of its own enum type.
  /// </summary>
  public __x_xx___x_x_x__xxx Mode03
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<__x_xx___x_x_x__xxx>(Mode03Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Mode03Key,value);
    }
  }
  public bool Flag19
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<bool>(Flag19Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Flag19Key,value);
    }
  }
  public bool Flag20
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<bool>(Flag20Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Flag20Key,value);
    }
  }
  public bool Flag21
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<bool>(Flag21Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Flag21Key,value);
    }
  }
  public bool Flag22
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<bool>(Flag22Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Flag22Key,value);
    }
  }
  public bool Flag23
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<bool>(Flag23Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Flag23Key,value);
    }
  }
  public bool Flag24
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<bool>(Flag24Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Flag24Key,value);
    }
  }
  public bool Flag25
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<bool>(Flag25Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Flag25Key,value);
    }
  }
  public bool Flag26
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<bool>(Flag26Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Flag26Key,value);
    }
  }
  public bool Flag27
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<bool>(Flag27Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Flag27Key,value);
    }
  }
  public bool Flag28
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<bool>(Flag28Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Flag28Key,value);
    }
  }
  public bool Flag29
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<bool>(Flag29Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Flag29Key,value);
      // Flag29 and Flag30 each mirror to their own static member, and both are also copied once by
      // the defaults method.
      Ixlerio.___x___xxxx__xx_x__xxxxx.___x_xx__x_xxx____x_x_x_ = value;
    }
  }
  public bool Flag30
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<bool>(Flag30Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Flag30Key,value);
      Ixlerio.___x___xxxx__xx_x__xxxxx._xx_x__xx_x__xxx_xxx_xx = value;
    }
  }
  public bool Flag31
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<bool>(Flag31Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Flag31Key,value);
    }
  }
  public bool Flag32
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<bool>(Flag32Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Flag32Key,value);
    }
  }
  public bool Flag33
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<bool>(Flag33Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Flag33Key,value);
    }
  }
  public bool Flag34
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<bool>(Flag34Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Flag34Key,value);
    }
  }
  public bool Flag35
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<bool>(Flag35Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Flag35Key,value);
      Ixlerio.___x___xxxx__xx_x__xxxxx.__xxxx_x_____xxxxx_x_x_ = value;
    }
  }
  public bool Flag36
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<bool>(Flag36Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Flag36Key,value);
      Ixlerio.___x___xxxx__xx_x__xxxxx._x_xx____x____xx_xxx_xx = value;
    }
  }
  /// <summary>
  /// Float that is both stored and mirrored. The defaults method seeds the static member by reading
  /// this property, so the member gets whatever the read method returns once the defaults are
  /// registered.
  /// </summary>
  public float Value02
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<float>(Value02Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Value02Key,value);
      Ixlerio.___x___xxxx__xx_x__xxxxx._x_x_x__x_xxxx_xxxx___ = value;
    }
  }
  /// <summary>
  /// Int setting with no bounds check in the setter.
  /// </summary>
  public int Value03
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<int>(Value03Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Value03Key,value);
    }
  }
  /// <summary>
  /// Stored as a double, unlike the float settings. Assigning a float here widens it exactly, with
  /// no loss.
  /// </summary>
  public double Value04
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<double>(Value04Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Value04Key,value);
    }
  }
  public bool Flag37
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<bool>(Flag37Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Flag37Key,value);
    }
  }
  public bool Flag38
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<bool>(Flag38Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Flag38Key,value);
    }
  }
  public bool Flag39
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<bool>(Flag39Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Flag39Key,value);
    }
  }
  public bool Flag40
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<bool>(Flag40Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Flag40Key,value);
    }
  }
  public bool Flag41
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<bool>(Flag41Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Flag41Key,value);
    }
  }
  /// <summary>
  /// The getter asks the store for an int and casts it to the enum, while the setter hands over the
  /// enum value itself. Casting an int to an enum never throws, so an integer with no named member
  /// comes back as an unnamed value of that enum.
  /// </summary>
  public Ixlerio._xx__x___x__xx__xx_x_x Mode04
  {
    get
    {
      return (Ixlerio._xx__x___x__xx__xx_x_x)this._x__xx___x_x_x____x_xxx_<int>(Mode04Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Mode04Key,value);
    }
  }
  public int Value05
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<int>(Value05Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Value05Key,value);
    }
  }
  public bool Flag42
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<bool>(Flag42Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Flag42Key,value);
    }
  }
  public bool Flag43
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<bool>(Flag43Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Flag43Key,value);
    }
  }
  public bool Flag44
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<bool>(Flag44Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Flag44Key,value);
    }
  }
  public bool Flag45
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<bool>(Flag45Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Flag45Key,value);
    }
  }
  public bool Flag46
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<bool>(Flag46Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Flag46Key,value);
    }
  }
  public string Text04
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<string>(Text04Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Text04Key,value);
    }
  }
  public bool Flag47
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<bool>(Flag47Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Flag47Key,value);
    }
  }
  public bool Flag48
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<bool>(Flag48Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Flag48Key,value);
      // Flag48 drives two static members at once, and the defaults method seeds both of them from
      // Flag48 as well.
      Ixlerio.___x___xxxx__xx_x__xxxxx.___xx_x_xxx___xxxx______ = value;
      Ixlerio.___x___xxxx__xx_x__xxxxx.____xxx_xxxx_xxx_xx_x_xx = value;
    }
  }
  public bool Flag49
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<bool>(Flag49Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Flag49Key,value);
      Ixlerio.___x___xxxx__xx_x__xxxxx.__xx_x___x_x__x_xxxx_x_ = value;
    }
  }
  public bool Flag50
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<bool>(Flag50Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Flag50Key,value);
    }
  }
  public string Text05
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<string>(Text05Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Text05Key,value);
    }
  }
  public bool Flag51
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<bool>(Flag51Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Flag51Key,value);
    }
  }
  /// <summary>
  /// Uses the same int-then-cast read as Mode04. Its default is registered as the plain int 2,
  /// which this getter casts to the enum value with underlying integer 2.
  /// </summary>
  public __xxx_xxxx_xxx_xxx__xxxx Mode05
  {
    get
    {
      return (__xxx_xxxx_xxx_xxx__xxxx)this._x__xx___x_x_x____x_xxx_<int>(Mode05Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Mode05Key,value);
    }
  }
  public bool Flag52
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<bool>(Flag52Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Flag52Key,value);
    }
  }
  public bool Flag53
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<bool>(Flag53Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Flag53Key,value);
    }
  }
  public bool Flag54
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<bool>(Flag54Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Flag54Key,value);
    }
  }
  public string Text06
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<string>(Text06Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Text06Key,value);
    }
  }
  public bool Flag55
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<bool>(Flag55Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Flag55Key,value);
      // Mirrored setting whose static member is also seeded from Flag55 in the defaults method.
      Ixlerio.___x___xxxx__xx_x__xxxxx.___x__xxxxxx___xxxx_xxx = value;
    }
  }
  public bool Flag56
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<bool>(Flag56Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Flag56Key,value);
    }
  }
  public bool Flag57
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<bool>(Flag57Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Flag57Key,value);
    }
  }
  public bool Flag58
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<bool>(Flag58Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Flag58Key,value);
    }
  }
  public bool Flag59
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<bool>(Flag59Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Flag59Key,value);
    }
  }
  public bool Flag60
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<bool>(Flag60Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Flag60Key,value);
    }
  }
  public bool Flag61
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<bool>(Flag61Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Flag61Key,value);
    }
  }
  public float Value06
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<float>(Value06Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Value06Key,value);
    }
  }
  public float Value07
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<float>(Value07Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Value07Key,value);
    }
  }
  public float Value08
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<float>(Value08Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Value08Key,value);
    }
  }
  public double Value09
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<double>(Value09Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Value09Key,value);
    }
  }
  public int Value10
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<int>(Value10Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Value10Key,value);
    }
  }
  public bool Flag62
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<bool>(Flag62Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Flag62Key,value);
    }
  }
  public bool Flag63
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<bool>(Flag63Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Flag63Key,value);
    }
  }
  public bool Flag64
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<bool>(Flag64Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Flag64Key,value);
    }
  }
  public bool Flag65
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<bool>(Flag65Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Flag65Key,value);
    }
  }
  public bool Flag66
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<bool>(Flag66Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Flag66Key,value);
    }
  }
  public bool Flag67
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<bool>(Flag67Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Flag67Key,value);
    }
  }
  public bool Flag68
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<bool>(Flag68Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Flag68Key,value);
    }
  }
  /// <summary>
  /// The getter returns the cached field and never reads the store. The setter updates the field
  /// before the store, so a read right after an assignment sees the new value even if the store
  /// write throws.
  /// </summary>
  public bool Flag69
  {
    get
    {
      return _flag69;
    }
    set
    {
      _flag69 = value;
      _x_xxx_____xxxxx__(Flag69Key,value);
    }
  }
  public bool Flag70
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<bool>(Flag70Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Flag70Key,value);
    }
  }
  /// <summary>
  /// Cached in the same way as Flag69. The field is loaded from the store only by the defaults
  /// method, so until that method runs the getter returns the enum's zero value.
  /// </summary>
  public __xxxxx_x____x___xx_x_x_ Mode06
  {
    get
    {
      return _mode06;
    }
    set
    {
      _mode06 = value;
      _x_xxx_____xxxxx__(Mode06Key,value);
    }
  }
  /// <summary>
  /// Shares its enum type with Mode10 but has its own key, cache and default.
  /// </summary>
  public _x_x___x__xx__x_x__x_xx Mode07
  {
    get
    {
      return _mode07;
    }
    set
    {
      _mode07 = value;
      _x_xxx_____xxxxx__(Mode07Key,value);
    }
  }
  public _xx_xxxx__xxx_x_________ Mode08
  {
    get
    {
      return _mode08;
    }
    set
    {
      _mode08 = value;
      _x_xxx_____xxxxx__(Mode08Key,value);
    }
  }
  /// <summary>
  /// Cached, stored and mirrored. The setter updates the field, the store and the static member, in
  /// that order.
  /// </summary>
  public Ixlerio._xxx_x__xxx_xxxx_x__x__ Mode09
  {
    get
    {
      return _mode09;
    }
    set
    {
      _mode09 = value;
      _x_xxx_____xxxxx__(Mode09Key,value);
      // The static member is seeded at start-up by reading Mode09, which returns the cache loaded
      // earlier in the defaults method.
      Ixlerio.___x___xxxx__xx_x__xxxxx.__xxx_x_____x____x______ = value;
    }
  }
  public _x_x___x__xx__x_x__x_xx Mode10
  {
    get
    {
      return _mode10;
    }
    set
    {
      _mode10 = value;
      _x_xxx_____xxxxx__(Mode10Key,value);
    }
  }
  public bool Flag71
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<bool>(Flag71Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Flag71Key,value);
    }
  }
  public int Value11
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<int>(Value11Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Value11Key,value);
    }
  }
  public bool Flag72
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<bool>(Flag72Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Flag72Key,value);
    }
  }
  /// <summary>
  /// Same caching pattern as Flag69, with false as its registered default.
  /// </summary>
  public bool Flag73
  {
    get
    {
      return _flag73;
    }
    set
    {
      _flag73 = value;
      _x_xxx_____xxxxx__(Flag73Key,value);
    }
  }
  /// <summary>
  /// Stored string that is also copied to a static member. Its default is taken from a static
  /// member of _xxxxx__xxxxxxx_xx____xx.
  /// </summary>
  public string Text07
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<string>(Text07Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Text07Key,value);
      Ixlerio.___x___xxxx__xx_x__xxxxx._xx__xxxxx_xxx___xxxx_x_ = value;
    }
  }
  public string Text08
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<string>(Text08Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Text08Key,value);
    }
  }
  /// <summary>
  /// Read and written with its own enum type. The registered default is that enum cast from 2.
  /// </summary>
  public _x__x_xxxx_____xxxxx_x_x Mode11
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<_x__x_xxxx_____xxxxx_x_x>(Mode11Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Mode11Key,value);
    }
  }
  public string Text09
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<string>(Text09Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Text09Key,value);
    }
  }
  public string Text10
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<string>(Text10Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Text10Key,value);
    }
  }
  public bool Flag74
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<bool>(Flag74Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Flag74Key,value);
    }
  }
  public string Text11
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<string>(Text11Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Text11Key,value);
    }
  }
  public string Text12
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<string>(Text12Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Text12Key,value);
    }
  }
  public bool Flag75
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<bool>(Flag75Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Flag75Key,value);
    }
  }
  public string Text13
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<string>(Text13Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Text13Key,value);
    }
  }
  public string Text14
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<string>(Text14Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Text14Key,value);
    }
  }
  public bool Flag76
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<bool>(Flag76Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Flag76Key,value);
    }
  }
  public string Text15
  {
    get
    {
      return this._x__xx___x_x_x____x_xxx_<string>(Text15Key);
    }
    set
    {
      _x_xxx_____xxxxx__(Text15Key,value);
    }
  }
  /// <summary>
  /// Only forwards the connection manager to the base class. All defaults, caches and mirrors are
  /// set up in the overridden method below, not here.
  /// </summary>
  public ClientSettings(IClientDataConnectionManager connectionManager) : base(connectionManager)
  {
  }
  /// <summary>
  /// Runs in three phases: register a default for every key, load the cached fields, then push
  /// values onto static members. Strings go through one inherited registration method and every
  /// other type through another, and both take a key and a default value. Each later phase reads
  /// values that the earlier phases set up.
  /// </summary>
  protected override void _x___x__xxx__xx__x_x_x__()
  {
    this._xxx_xx____x__x_x______x<bool>(Flag59Key,true);
    this._xxx_xx____x__x_x______x<bool>(Flag60Key,false);
    this._xxx_xx____x__x_x______x<int>(Value11Key,0);
    this._xxx_xx____x__x_x______x<float>(Value06Key,0.5f);
    this._xxx_xx____x__x_x______x<float>(Value08Key,16f);
    this._xxx_xx____x__x_x______x<double>(Value09Key,0.78);
    this._xxx_xx____x__x_x______x<bool>(Flag56Key,false);
    this._xxx_xx____x__x_x______x<bool>(Flag57Key,true);
    this._xxx_xx____x__x_x______x<bool>(Flag58Key,true);
    this._xxx_xx____x__x_x______x<bool>(Flag61Key,true);
    this._xxx_xx____x__x_x______x<bool>(Flag03Key,true);
    // Uses the public static Flag04Default, so whatever that field holds when this method runs
    // becomes the registered default. Changing the field afterwards does not alter what was
    // registered.
    this._xxx_xx____x__x_x______x<bool>(Flag04Key,Flag04Default);
    this._xxx_xx____x__x_x______x<bool>(Flag05Key,true);
    this._xxx_xx____x__x_x______x<bool>(Flag06Key,true);
    this._xxx_xx____x__x_x______x<bool>(Flag62Key,true);
    this._xxx_xx____x__x_x______x<bool>(Flag63Key,true);
    this._xxx_xx____x__x_x______x<float>(Value07Key,0f);
    this._xxx_xx____x__x_x______x<bool>(Flag64Key,false);
    this._xxx_xx____x__x_x______x<bool>(Flag65Key,true);
    this._xxx_xx____x__x_x______x<bool>(Flag66Key,false);
    this._xxx_xx____x__x_x______x<bool>(Flag67Key,true);
    this._xxx_xx____x__x_x______x<bool>(ExtraFlagKey,true);
    this._xxx_xx____x__x_x______x<bool>(Flag68Key,true);
    this._xxx_xx____x__x_x______x<bool>(Flag69Key,true);
    this._xxx_xx____x__x_x______x<bool>(Flag70Key,false);
    this._xxx_xx____x__x_x______x<_xx_xxxx__xxx_x_________>(Mode08Key,_xx_xxxx__xxx_x_________.__xx_xx______xxxx_xxxxxx);
    // default here is the enum value with underlying integer 0.
    this._xxx_xx____x__x_x______x<Ixlerio._xxx_x__xxx_xxxx_x__x__>(Mode09Key,default);
    this._xxx_xx____x__x_x______x<__xxxxx_x____x___xx_x_x_>(Mode06Key,__xxxxx_x____x___xx_x_x_._xx_x__xx_x_x__xx_xx_xx_);
    this._xxx_xx____x__x_x______x<_x_x___x__xx__x_x__x_xx>(Mode07Key,_x_x___x__xx__x_x__x_xx.__xx_x___xxxx_x__x___x_x);
    // Mode07 and Mode10 have the same enum type but get different named members as defaults.
    this._xxx_xx____x__x_x______x<_x_x___x__xx__x_x__x_xx>(Mode10Key,_x_x___x__xx__x_x__x_xx._xx_xxx__xx_xxxxxx);
    this._xxx_xx____x__x_x______x<bool>(Flag71Key,true);
    this._xxx_xx____x__x_x______x<bool>(Flag72Key,true);
    this._xxx_xx____x__x_x______x<bool>(Flag73Key,false);
    this._x_xx___xxxx__xxx____xx<string>(Text07Key,_xxxxx__xxxxxxx_xx____xx.__x___x___x__xxx_xxxx);
    // Indexing [0] requires that array to be non-null with at least one element. Otherwise this
    // line throws and none of the later defaults, caches or mirrors are set.
    this._x_xx___xxxx__xxx____xx<string>(Text08Key,Ixlerio._xxx___xxxx_xxxx_x_xxx__.__x_xxxx_xx_x__x___xx__x[0]);
    // An explicit cast from an integer yields that enum value whether or not a named member has
    // it.
    this._xxx_xx____x__x_x______x<_x__x_xxxx_____xxxxx_x_x>(Mode11Key,(_x__x_xxxx_____xxxxx_x_x)2);
    this._xxx_xx____x__x_x______x<bool>(Flag55Key,true);
    this._xxx_xx____x__x_x______x<bool>(Flag52Key,false);
    this._xxx_xx____x__x_x______x<bool>(Flag53Key,true);
    // Registered as int, which matches the int read that Mode05's getter performs before casting.
    this._xxx_xx____x__x_x______x<int>(Mode05Key,2);
    this._xxx_xx____x__x_x______x<bool>(Flag54Key,false);
    // The default text is produced by Decode when this line runs, rather than being written as a
    // literal.
    this._x_xx___xxxx__xxx____xx<string>(Text06Key,Decode("","ã\u0011W?ç¤wé\u0089l-)E"));
    this._xxx_xx____x__x_x______x<bool>(Flag51Key,true);
    this._x_xx___xxxx__xxx____xx<string>(Text05Key,null);
    this._xxx_xx____x__x_x______x<bool>(Flag50Key,true);
    this._xxx_xx____x__x_x______x<__x_xx___x_x_x__xxx>(Mode03Key,__x_xx___x_x_x__xxx._x__x_x_xx_xxxx___x___x);
    this._xxx_xx____x__x_x______x<float>(Value01Key,1.2f);
    this._xxx_xx____x__x_x______x<float>(Value02Key,1.6f);
    this._xxx_xx____x__x_x______x<int>(Value03Key,80);
    this._xxx_xx____x__x_x______x<double>(Value04Key,5d);
    this._xxx_xx____x__x_x______x<bool>(Flag37Key,true);
    this._xxx_xx____x__x_x______x<bool>(Flag38Key,true);
    this._xxx_xx____x__x_x______x<bool>(Flag39Key,false);
    this._xxx_xx____x__x_x______x<bool>(Flag40Key,false);
    this._xxx_xx____x__x_x______x<bool>(Flag41Key,false);
    // The explicit cast gives the enum value with underlying integer 1.
    this._xxx_xx____x__x_x______x<Ixlerio._xx__x___x__xx__xx_x_x>(Mode04Key,(Ixlerio._xx__x___x__xx__xx_x_x)1);
    this._xxx_xx____x__x_x______x<int>(Value05Key,75);
    this._xxx_xx____x__x_x______x<bool>(Flag42Key,false);
    this._xxx_xx____x__x_x______x<bool>(Flag43Key,false);
    this._xxx_xx____x__x_x______x<bool>(Flag44Key,true);
    this._xxx_xx____x__x_x______x<bool>(Flag45Key,false);
    this._xxx_xx____x__x_x______x<bool>(Flag46Key,false);
    // The first entry of a collection reached through a static member of another type supplies
    // this default, so that collection must be non-empty when this runs or the method throws here.
    this._x_xx___xxxx__xxx____xx<string>(Text04Key,Ixlerio._x_xxxx___x____x__xx_x__._x_xx_xx_x_xxx_x__xx__x.___xxx_x_x__xxxxx_xx_xxx[0]._x_xx_____xxxxxx_xxxxx_x);
    this._xxx_xx____x__x_x______x<bool>(Flag47Key,false);
    this._xxx_xx____x__x_x______x<Ixlerio.___xxx____xx___xxxxx_x_x>(Mode01Key,default);
    this._xxx_xx____x__x_x______x<bool>(Flag48Key,true);
    this._xxx_xx____x__x_x______x<bool>(Flag10Key,false);
    this._xxx_xx____x__x_x______x<bool>(Flag11Key,true);
    this._xxx_xx____x__x_x______x<bool>(Flag12Key,true);
    this._xxx_xx____x__x_x______x<bool>(Flag49Key,true);
    this._xxx_xx____x__x_x______x<bool>(Flag13Key,true);
    this._xxx_xx____x__x_x______x<bool>(Flag19Key,true);
    this._xxx_xx____x__x_x______x<bool>(Flag20Key,true);
    this._xxx_xx____x__x_x______x<bool>(Flag21Key,true);
    this._xxx_xx____x__x_x______x<bool>(Flag22Key,false);
    this._xxx_xx____x__x_x______x<bool>(Flag23Key,true);
    this._xxx_xx____x__x_x______x<bool>(Flag24Key,true);
    this._xxx_xx____x__x_x______x<bool>(Flag25Key,true);
    this._xxx_xx____x__x_x______x<bool>(Flag26Key,true);
    this._xxx_xx____x__x_x______x<bool>(Flag27Key,true);
    this._xxx_xx____x__x_x______x<bool>(Flag28Key,false);
    this._xxx_xx____x__x_x______x<bool>(Flag29Key,false);
    this._xxx_xx____x__x_x______x<bool>(Flag30Key,true);
    this._xxx_xx____x__x_x______x<bool>(Flag31Key,true);
    this._xxx_xx____x__x_x______x<bool>(Flag32Key,true);
    this._xxx_xx____x__x_x______x<bool>(Flag33Key,false);
    this._xxx_xx____x__x_x______x<bool>(Flag34Key,false);
    this._xxx_xx____x__x_x______x<bool>(Flag35Key,true);
    this._xxx_xx____x__x_x______x<bool>(Flag36Key,true);
    this._xxx_xx____x__x_x______x<bool>(Flag14Key,true);
    this._xxx_xx____x__x_x______x<bool>(Flag18Key,true);
    this._xxx_xx____x__x_x______x<bool>(Flag09Key,true);
    this._xxx_xx____x__x_x______x<bool>(Flag08Key,true);
    this._xxx_xx____x__x_x______x<bool>(Flag07Key,false);
    this._xxx_xx____x__x_x______x<bool>(Flag15Key,true);
    this._xxx_xx____x__x_x______x<bool>(Flag16Key,false);
    this._xxx_xx____x__x_x______x<bool>(Flag17Key,true);
    this._x_xx___xxxx__xxx____xx<string>(Text03Key,null);
    this._xxx_xx____x__x_x______x<__x___xxx________x_x__x>(Mode02Key,(__x___xxx________x_x__x)1);
    // Decode is applied at registration time, so the registered default is the decoded text.
    this._x_xx___xxxx__xxx____xx<string>(Text01Key,Decode("÷àåòÓÄÁ","\u0011Qç}eìPIM"));
    this._xxx_xx____x__x_x______x<int>(Value10Key,0);
    // Gives the timer pair its starting state: a recorded duration of 0 and a running flag of
    // false.
    this._xxx_xx____x__x_x______x<int>(LastRunSecondsKey,0);
    this._x_xx___xxxx__xxx____xx<string>(Text02Key,Decode("",""));
    this._xxx_xx____x__x_x______x<bool>(IsTimerRunningKey,false);
    this._xxx_xx____x__x_x______x<bool>(Flag02Key,true);
    this._xxx_xx____x__x_x______x<bool>(Flag01Key,true);
    this._x_xx___xxxx__xxx____xx<string>(Text09Key,null);
    this._x_xx___xxxx__xxx____xx<string>(Text10Key,null);
    this._xxx_xx____x__x_x______x<bool>(Flag74Key,false);
    this._x_xx___xxxx__xxx____xx<string>(Text11Key,null);
    this._x_xx___xxxx__xxx____xx<string>(Text12Key,null);
    this._xxx_xx____x__x_x______x<bool>(Flag75Key,false);
    this._x_xx___xxxx__xxx____xx<string>(Text13Key,null);
    this._x_xx___xxxx__xxx____xx<string>(Text14Key,null);
    this._xxx_xx____x__x_x______x<bool>(Flag76Key,false);
    this._x_xx___xxxx__xxx____xx<string>(Text15Key,null);
    // Loaded only after every default is registered, so each cached key has a default by the time
    // it is read.
    _flag69 = this._x__xx___x_x_x____x_xxx_<bool>(Flag69Key);
    _mode06 = this._x__xx___x_x_x____x_xxx_<__xxxxx_x____x___xx_x_x_>(Mode06Key);
    _mode07 = this._x__xx___x_x_x____x_xxx_<_x_x___x__xx__x_x__x_xx>(Mode07Key);
    _mode10 = this._x__xx___x_x_x____x_xxx_<_x_x___x__xx__x_x__x_xx>(Mode10Key);
    _flag73 = this._x__xx___x_x_x____x_xxx_<bool>(Flag73Key);
    // _mode08 and _mode09 are loaded last among the caches. Mode09 must be loaded before the final
    // mirror line, which reads it back through its property.
    _mode08 = this._x__xx___x_x_x____x_xxx_<_xx_xxxx__xxx_x_________>(Mode08Key);
    _mode09 = this._x__xx___x_x_x____x_xxx_<Ixlerio._xxx_x__xxx_xxxx_x__x__>(Mode09Key);
    // Copies settings onto static members of Ixlerio.___x___xxxx__xx_x__xxxxx, mostly by reading
    // the matching properties. Those members then agree with the store from start-up instead of
    // only after the next assignment.
    Ixlerio.___x___xxxx__xx_x__xxxxx._x_x_x__x_xxxx_xxxx___ = Value02;
    Ixlerio.___x___xxxx__xx_x__xxxxx.___xx_x_xxx___xxxx______ = Flag48;
    // Both static members take Flag48, matching its setter, which writes both.
    Ixlerio.___x___xxxx__xx_x__xxxxx.____xxx_xxxx_xxx_xx_x_xx = Flag48;
    Ixlerio.___x___xxxx__xx_x__xxxxx.__xx_x___x_x__x_xxxx_x_ = Flag49;
    Ixlerio.___x___xxxx__xx_x__xxxxx._____xxxxx__x____x_x_x = Flag13;
    Ixlerio.___x___xxxx__xx_x__xxxxx.__xxxx_x_____xxxxx_x_x_ = Flag35;
    Ixlerio.___x___xxxx__xx_x__xxxxx._x_xx____x____xx_xxx_xx = Flag36;
    Ixlerio.___x___xxxx__xx_x__xxxxx.___x__xxxxxx___xxxx_xxx = Flag55;
    // This member and the one two lines below receive fixed values (true and false) rather than
    // any setting from this class.
    Ixlerio.___x___xxxx__xx_x__xxxxx._xx_x_xxx_x_x_x_xxxxxx_ = true;
    Ixlerio.___x___xxxx__xx_x__xxxxx._xxx__x_x___xxx_x__xx__x = Flag15;
    Ixlerio.___x___xxxx__xx_x__xxxxx.___xx_xxxxxx_x_xx_xx_xx_ = false;
    Ixlerio.___x___xxxx__xx_x__xxxxx._x_x_x_xx__xx__xxx_xx = Flag14;
    Ixlerio.___x___xxxx__xx_x__xxxxx.___x_xx__x_xxx____x_x_x_ = Flag29;
    Ixlerio.___x___xxxx__xx_x__xxxxx._xx_x__xx_x__xxx_xxx_xx = Flag30;
    Ixlerio.___x___xxxx__xx_x__xxxxx.__x__xxx__x_x____xx____x = Flag10;
    // Text07 reads from the store, while Mode09 returns the cache filled a few lines above. Moving
    // this line above that load would copy the enum's zero value instead.
    Ixlerio.___x___xxxx__xx_x__xxxxx._xx__xxxxx_xxx___xxxx_x_ = Text07;
    Ixlerio.___x___xxxx__xx_x__xxxxx.__xxx_x_____x____x______ = Mode09;
  }
  /// <summary>
  /// Every key below is built once, while the type initializes, by passing its stored text and
  /// companion string to Decode. The properties and the defaults method use only these results.
  /// Static field initializers run in textual order before the first instance is created, so all
  /// keys exist before the constructor reaches the base class.
  /// </summary>
  private static readonly string Value08Key = Decode("9\"28\0\u001E\u0016\u0014âíü¸ûËÅÆÊ©½«","");
  private static readonly string Value09Key = Decode("","¦Ã*ÌQbuE\u001C¨´ð");
  private static readonly string Flag60Key = Decode("\u008Ethr~PL^T[6b29\u0015\u0001\u0019\u0017\táçóêÔÄÜÐÝ·¯µ¬·\u0089\u0098\u0093\u0093w","ÕN\u0010ÊOv¡#");
  private static readonly string IsTimerRunningKey = Decode("","iàRÌk\u009C>U");
  private static readonly string Flag02Key = Decode("g}dwKJQCW*\"})\u0014\u001A\u0019\u001F\u000BáïÿðÎÎÃÔÐ·£¼½","¢°%\u008D·\t¬\u0011¼2L");
  private static readonly string Flag01Key = Decode("ïåìÏÃÒÙË¯¢ºõ\u008E\u0088\u0083\u0083\u009B~d`lCZ^XL(-?","Õ3\u0014qZ¬½");
  private static readonly string Flag03Key = Decode("","m,ÛZ6\u009E");
  private static readonly string Flag04Key = Decode("","");
  private static readonly string Flag05Key = Decode("","íW\u001Aï\u0082");
  private static readonly string Flag06Key = Decode("","{Ág\u0016ýÙU");
  private static readonly string LastRunSecondsKey = Decode("","");
  private static readonly string Value10Key = Decode("Ú²¹¼¾½\u0084\u0098\u009A\u0095l'ctv@ARL$:<?2\n","\u0011!¸Ð\u000CyÑ6-ñ\u008E\u0013^V×®\u001F");
  private static readonly string Text02Key = Decode("ÒÊ±¤¦µ¼\u0090\u0082\u009D\u0097/efx|T[D\\24':2","R¹z-#\u0005»9");
  private static readonly string Text01Key = Decode("","(«]¸a!z*");
  private static readonly string Text09Key = Decode("","ÃÁBë\u0008\u0012ä");
  private static readonly string Text10Key = Decode(""," 9â-Vï\u0019\u0014");
  private static readonly string Flag74Key = Decode("{`|FB\\PR /\"v*\u0015\u0008\u0004\tíñé","îøMÕv´\u009D¹");
  private static readonly string Text11Key = Decode("ÁÊÚ\u00A0¨¦¾\u008C\u008A\u0095\u0084Ðv\u007F{c[HTSL ? ","èº7Ö");
  private static readonly string Text12Key = Decode("foAMWK%)-0/M\u001A\u0003\u0017\u0007ÿýûéÖ","");
  private static readonly string Flag75Key = Decode("","");
  private static readonly string Text13Key = Decode("CH$.*$8\n\u0008\u0017\n®÷üúäÚßÂÝÍ¨¬¹¾","");
  private static readonly string Text14Key = Decode("CH$.*$8\n\u0008\u0017\n®÷üúäÚÚÐËÌ±¢¦¿","P&îÍU\u0099ëÛ~È");
  private static readonly string Flag76Key = Decode("","WÃjH\u0015");
  private static readonly string Text15Key = Decode("âëÅÁËÇÙ\u00AD©´«ñ\u0085\u0098\u0087\u008Flg~hzHL]Z2 ;2'","\u0005&Æ\u00A0\u00A0Çù×úÓÄk¶");
  private static readonly string Flag61Key = Decode("\u0088rbhpnFDR]Lh.58\n\u000C\u0004\u0012\u0006ñíàøÈÜÂ×Í·","");
  private static readonly string Text07Key = Decode("","¹&³T¦ÞÅwÅ1XÔ;íL");
  private static readonly string Text08Key = Decode("»\u00A0¼\u0086\u0082\u009C\u0090\u0092gna7SWKYP \"4;4\n\u000C\u001A\u001C÷è÷ò","pÜê\u0093\u0098{NtúÎ");
  /// <summary>
  /// Protected rather than private, so types derived from this class can refer to this key.
  /// </summary>
  protected static readonly string ReservedKey = Decode("xrPNA\\$.::.M\t\u0019\u001D\u001CíþäþÎÅÙÙÙ","\u0093®:\u0099ë¦âöëÄ");
  private static readonly string Mode11Key = Decode("","");
  private static readonly string Flag72Key = Decode("","");
  private static readonly string Flag50Key = Decode("U-=5$;\u0001\u0005\u0007\u0015ó¦üþòÓÜÝË¤¤¡\u00A0²\u0097","");
  private static readonly string Flag59Key = Decode("zc}yC_QU!,#y?\u0010\u0018\u001C\u0019àøæâüÈÂÈÜ","\u0010Os7q\u009FEôõ`");
  private static readonly string Value06Key = Decode("Ì±¯·½\u00AD\u0083\u0083\u0097\u009Ep$pvvKL@R-'#';\0\u0008","\u0087þ\u008Bª");
  private static readonly string Flag56Key = Decode("","\u000BQÒ\niªf~\u000Eü\u001D");
  private static readonly string Flag57Key = Decode("ÚÃÝÙ£¿±µ\u0081\u008C\u0083Ù\u008EthbrG^_Y_1829\t","\u0095{$uª\\\u000E7iu");
  private static readonly string Flag58Key = Decode("@E[#)!?\u000F\u000B\n\u0005S÷ãýîÍÈÊÜÚª©°¬¶\u0089\u0083\u0090\u009AwoeqrCDZW+:$","");
  private static readonly string Flag73Key = Decode("åîÆÌÔÊÚ¨®±¨Ì\u009A\u0098\u0098\u0089jlv~NO_E_&8:,\u0004\u001C\u0007\u0019\u0008ããæ","");
  private static readonly string Flag62Key = Decode("W\\PZ&846<\u0003\u001EZ\u0018÷ûæòúÉÅÝÑ²",".5âà.>\u000E");
  private static readonly string Flag63Key = Decode("³¸´¾º\u0094\u0088\u009A\u0098fy?ysQLMH1!? *\r\u0003\u0006\u001DéüàäñÍÅÙ×¡ª«º²\u0086\u009C\u0094\u0096t","");
  private static readonly string Value07Key = Decode("öÿñýÇÛÕÙÝ\u00A0¿ý®\u0089\u0087\u009A\u0091\u0095q\u007Fc{BAAQ","j{(x§gÀòðS³ñ{sÐ");
  private static readonly string Flag64Key = Decode("","");
  private static readonly string Flag65Key = Decode("","\u0084àó\u009D\\Å");
  private static readonly string Flag66Key = Decode("","ª\u001AÉ°¥\u0015)");
  private static readonly string Flag67Key = Decode("³¸´¾º\u0094\u0088\u009A\u0098fy?mlCN[V2(3#*\n\u0003\u001F\u0018àúüðòÖÅÝÍ¥´","ï\u0005«#`<");
  private static readonly string ExtraFlagKey = Decode("ÇÌ\u00A0ª¶¨\u0084\u0086\u008C\u0093\u008E+m}sLI[SM+;')\u0013","+Î7\u0086y[");
  private static readonly string Flag68Key = Decode("","Üâ\u0081\u0011ö]");
  private static readonly string Flag69Key = Decode("","ü²\u0010\u0084³º");
  private static readonly string Flag70Key = Decode("|a\u007FGM]SS'.!w\u0017\u0002\u000B\u001E\u000F÷ëãììÉÃÙÔ¬\u00AD±®","£ÃÖÍ»j*µÛ5Ï*");
  private static readonly string Mode06Key = Decode("","");
  private static readonly string Mode07Key = Decode("","Ì\u0019d\u0096");
  private static readonly string Mode10Key = Decode("","®\u008C\u008Aí xI");
  private static readonly string Mode08Key = Decode("foAMWK%)-0/M\u0004\u001E\u000C\u001AõàñõÖÀßÙÛ¡¸»µ\u0094\u008F\u0087\u0082\u0093davi","\u0013ÙÆb");
  private static readonly string Mode09Key = Decode("","Eæ s&î");
  private static readonly string Flag71Key = Decode("sxt~zTHZX':~31\u0012\u0002\u001F\u0015àìèäüÒÂÆØ²´",";1¼Ùé");
  private static readonly string Value11Key = Decode("","Ü\u0001\u00ADÐÄú>Z");
  private static readonly string Flag55Key = Decode("TYW_%5+;?\u0006\u0019_\n\u001AöáõøÇÜÂÛ","?þ/¶\u0002ègö¢ê");
  private static readonly string Flag52Key = Decode("","");
  private static readonly string Flag53Key = Decode("","ñq§âÂ\u0084§");
  private static readonly string Mode05Key = Decode("","");
  private static readonly string Flag54Key = Decode("2;51;\u0017\t\u001D\u0019äû¡ãîÁÈÇÊ´¨£±½\u0097\u008F\u0097\u0097rjoa","");
  private static readonly string Text06Key = Decode("","");
  private static readonly string Flag51Key = Decode("iRBHPN&$2=,H\u001E\u001C\u0014õùôñêÍÙÞØ¯©¦º®","");
  private static readonly string Text05Key = Decode("Í¶®´¼\u0092\u0082\u0080\u0096\u0099w%v|FF[YH.%'=9\u000F\u0001\u0011\u001DíåôòìÑÍÁÝ¤¼","\u000C\u008DSÐ¨");
  private static readonly string Value02Key = Decode("","");
  private static readonly string Value03Key = Decode("","");
  private static readonly string Value04Key = Decode("éÒÂÈÐÎ¦¤²½¬È\u0099\u009C\u0094vmyl|IAAV,>93*\r","hª²ÓtÑ\u0087ve");
  private static readonly string Flag37Key = Decode("ÞÇÙ¥¯£½±\u0085\u0088\u0087Õmee}lCUDT0=$?1\u0010\u000B\u001B\u000Eõáûúø×","îfòfv\u008A1»\u0090õ");
  private static readonly string Flag38Key = Decode("\\A_'-=33\u0007\u000E\u0001WîèúðïÆÒÁ×Í²¹¼´\u0097\u008E\u0098\u0083\u0092goqwQ","%îp§\u008A8g\"\u0005æ\u00A0");
  private static readonly string Flag39Key = Decode("Ê³\u00AD©³¯\u0081\u0085\u0091\u009Cr&ayiAXWA0(<!0\n\u0004\u001A\u000B\u001EèéùþÌÝÙØÐ¶","\"½¶$¾\u0002\u0012");
  private static readonly string Flag40Key = Decode("\u001F\u0004\u0018âîàüÎÄËÆ\u0092\u00AD¥¥½¬\u0083\u0095\u0084\u0094q~f}}RE[N%!$\",\t\u001F","»&\u0018uÖ\u0091ÑY");
  private static readonly string Flag41Key = Decode("¿¤¸\u0082\u008E\u0080\u009Cokje3JDF\\3\"6%3\u0011\u001E\u0017\u0017\råèãóËÝÕÇß¢©","³É¸\u0099tt~\u001Dî°");
  private static readonly string Mode04Key = Decode("R[UQ[7)=9\u0004\u001BA\u0018\u0012ðîáüØ×ÁÇÈ¥¥£µ¾\u0092","\rõe¹\u001D?£~ÊU\u0081");
  private static readonly string Value05Key = Decode("×ÜÐÚ¦¸´¶¼\u0083\u009EÚ\u0095l~tkz^][I6/?9*\u0016\u0005\t\u001F","\u0003#¤Ü=");
  private static readonly string Flag42Key = Decode("","C,Ý\u009F\u00997û");
  private static readonly string Flag43Key = Decode("~gyEOC]Q%('u\u000C\u0006\u0004\u0012\ràôãõÓÜÌÙÓ²®\u00A0\u00AD\u0094\u0088\u008D\u009A\u0091id|tAUE","`\u0014ãµ¾4c}!ö\u008B,");
  private static readonly string Flag44Key = Decode("\u0083\u0088goue{KOVIo& \"8\u0017\u000E\n\tïõúýóÑÃË×Ñ²¬¸©\u0097\u0085\u0095\u0084","");
  private static readonly string Flag45Key = Decode("","t\u008ArÖ\u0094ä");
  private static readonly string Flag46Key = Decode("","W\u009Bño²Á");
  private static readonly string Text04Key = Decode("×ÜÐÚ¦¸´¶¼\u0083\u009EÚ\u0095l~tkz^][I6910;\u0016\u0005\t\u001F","£ëh¯,É\u008CTÜ\nÞ");
  private static readonly string Flag47Key = Decode("R[UQ[7)=9\u0004\u001BA\u0018\u0012ðîáüØ×ÁÇÈ³«¶½°\u0094\u0084\u0091\u0095wkeqpHAUU&:36.\0","");
  private static readonly string Flag48Key = Decode("EN&,4*:\u0008\u000E\u0011\u0008¬èþþóÄØÖÙ´º¼¹¯","mSO%óyÚÃÊ{#");
  private static readonly string Flag49Key = Decode("","ê;Zg1\u001E)\u009BØ");
  private static readonly string Flag31Key = Decode("&/\u0001\r\u0017\u000Båéíðï\u008DÄÞÌÚµ¤º¸\u008E\u009C\u0094\u0092\u008Aoyx~MGUON*>'","'ßÀ\u008E");
  private static readonly string Flag32Key = Decode("èíÃËÑÉ§§³²\u00ADË\u0082\u009C\u008Egzyy}IYW_-)-31\u000B\u0005\u0017\u0001ðèüá","!b»Yö\n?");
  private static readonly string Flag33Key = Decode("","<û\u0012\u0011æË+'");
  private static readonly string Flag34Key = Decode("\u000BðìöòìÀÂÐß²æ¡¹©\u0081\u0098\u009B\u0097bdzrxHB\\R3& 11\u0006\u0004\u0005\u0011\u0010èþûõÇÑÀØÌ±","Ç^Õ\u007F¦\u000F]þÄÑí");
  private static readonly string Flag21Key = Decode("\u00A0¥»\u0083\u0089\u0081\u009Fljud0KCG_2!!51\u0011\u000F\u0017\réóâð","\u00992H¼þ\\");
  private static readonly string Flag22Key = Decode("_DX\". <\u000E\u0004\u000B\u0006RíååýìÏÃ××·\u00ADµ\u009B¿\u0087\u0089\u009F","[W\ts\u000B\u000F<¿_1õ");
  private static readonly string Flag23Key = Decode("","");
  private static readonly string Mode03Key = Decode("¿¤¸\u0082\u008E\u0080\u009Cokje3JDF\\34&:+\n\t\u001E\u0016","");
  private static readonly string Flag24Key = Decode("ôù÷ÿÅÕËÛß¦¹ÿ¶°\u0092\u0088\u0087\u0092mi}m{CL@O#*8:;\u000B\u0018\0","");
  private static readonly string Flag25Key = Decode("","");
  private static readonly string Flag26Key = Decode("\u000E÷éõÿÓÍÁÕØ·å¼¶\u0094\u0082\u009D\u009C\u0092ggg}EEOVW/#?3,","ñ=$+y$!ÑÎ¹\u008FR");
  private static readonly string Flag27Key = Decode("","");
  private static readonly string Flag28Key = Decode("I2\"(0.\u0006\u0004\u0012\u001D\u000C¨ãûïÇÚßÇÛ«\u00AD§®\u0080\u008B\u0087\u009B\u0098kx`uOKC_^/","");
  private static readonly string Flag29Key = Decode("jSMISO!%1<\u0013I\0\u001A\u0008æùþíëÊÄÚÞ\u00A0»±¾°\u0089\u0085\u009D\u0091q","M6\u0090\u0006s\u001BëçÜ");
  private static readonly string Flag30Key = Decode("","ÂÛ®\u0097ìH.\u0096");
  private static readonly string Flag35Key = Decode("","ÛYî\u0096Ù\u001D");
  private static readonly string Flag36Key = Decode("\u0003\u0008äîêäøÊÈ×Êî·¼°ª\u0086\u0084\u0085\u0097rwftrKOP\\Z4","");
  private static readonly string Flag14Key = Decode("","Ð\u0090-Î\rÍÍ?åñÅ^");
  private static readonly string Flag18Key = Decode("{`|FB\\PR /\"v-\u0003\u0003\u0015\u0016ëç÷û÷ËÇÀ","[à6\u0098`m\u0010\u000EÆåðx³ÇÃ");
  private static readonly string Flag19Key = Decode("ûàüÆÂÜÐÒ\u00A0¯¢ö·\u008F\u0089\u0091\u0095l~tkl_^@^/=10-","");
  private static readonly string Flag20Key = Decode("ÄÉ§¯µ¥»\u008B\u008F\u0096\u0089,ays{KCG_2;6%)\u0001\u0006\u0006\u0018çôùýùÍÞÈÈÖ¨ª","E¦\u0003Åª");
  private static readonly string Value01Key = Decode("","¶\u0085ê\u0096");
  private static readonly string Flag10Key = Decode("çìÀÊÖÈ¤¦¬³®Ê\u009E\u0081\u009CtfksoWH]K%!!'5\u0017\u000B\u001D\u0011\u001Cõùõü","Ø¬-äÒAí");
  private static readonly string Flag11Key = Decode("ÓØÔÞÚ´¨º¸\u0087\u009AÞ\u0084\u0096izxrLBDVL\")'*\u000E\u0018\u001A\u0006\níåöö×","Ï\"¥\u000CèÙa");
  private static readonly string Flag12Key = Decode("","");
  private static readonly string Flag13Key = Decode("9\"28\0\u001E\u0016\u0014âíü¸õÍÌÚÕ©\u00A0¦¡°\u008A\u0084\u0094\u008BoifzjFX","");
  private static readonly string Mode01Key = Decode("!*:\0\u0008\u0006\u001Eìêõä°ËÃÇß²¤®¯²\u0091\u009F","");
  private static readonly string Flag09Key = Decode("","â.òÄ\u00162Sðã±Í#\u0019");
  private static readonly string Flag08Key = Decode("ÑÚÊÐØ¶®¼º\u0085\u0094À\u0094\u0089pdbuA^CPX*+","6\u0017\u0013A³°GGô");
  private static readonly string Flag07Key = Decode("","\u009E#Í©8\u0007õù");
  private static readonly string Flag15Key = Decode("ÁÊÚ\u00A0¨¦¾\u008C\u008A\u0095\u0084Ðc`urNH^SN-#=?\u000F\u001D\u0002\u0014\u0018öù÷úÏÀÀÜÈª¥¿","¾ª«\u009C°¿Vúª\u001Ds¾`");
  private static readonly string Flag16Key = Decode("","<Ï.! Y");
  private static readonly string Flag17Key = Decode("\u000E÷éõÿÓÍÁÕØ·åº°\u0084\u0082\u009E\u0087\u0095rjf|BFM^P*$:+","ñ\u0083ÆBNHn");
  private static readonly string Text03Key = Decode("","M\u0080ÂBc;1=");
  private static readonly string Mode02Key = Decode("","");
  /// <summary>
  /// Public and mutable. It is initialized to false with the other static fields, and its value is
  /// read only when the defaults method registers Flag04's default.
  /// </summary>
  public static bool Flag04Default = false;
}
