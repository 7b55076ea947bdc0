/*
 * Exposes many typed settings as properties, each tied to a string key held in a static field at
 * the end of the class; most getters call the base method _____x_x_xx___x_xxx_x_<T> with the key
 * and most setters call _x__x_xx__x____xx__xxxx. The keys are static readonly strings built once,
 * at type initialization, by the XOR helper __xxxx___x___________x_x. The override
 * __x___xxx_x_x___x_x_xx_x passes each key it lists, with a starting value, to one of two base
 * helpers, then loads seven private caches, then copies chosen property values into static fields
 * of Ixlerio._x_x_x__xxxxxxx_xx_xxx__. Several setters write those same static fields, so after
 * that method has run, assignments through those properties keep the static copy in step with the
 * stored value. One boolean property also times how long it stays true and stores the whole
 * seconds under a second key.
 */
using System;
using WelreLio.____xxxxx_x_x__x_x___.__x_x_xxxx__x_xxxxx_xxx_;

namespace WelreLio.____xxxxx_x_x__x_x___ {
  /// <summary>
  /// Properties come in three shapes: pass-through (getter and setter only call the base with a
  /// key), mirrored (the setter also writes a static on Ixlerio._x_x_x__xxxxxxx_xx_xxx__), and
  /// cached (the getter returns a private field that the setter and __x___xxx_x_x___x_x_xx_x fill).
  /// The T given to each getter has to match the kind of value written under that key, since the
  /// setter passes the property's own type through unchanged.
  /// </summary>
  public class _xx_xxxx_xxxxxxxx_x__xxx : _x__xx_xx_xx___x_____xxx {
    /// <summary>
    /// UTC moment at which ___xx___xxx____xx_xx__x was last set true, or null while nothing is
    /// being timed; it is never written under any key, so a fresh instance starts with no pending
    /// interval even if the stored flag is already true.
    /// </summary>
    private DateTime? _x___xxx_xxx____x_xx__x;
    /// <summary>
    /// Cached copy behind _x_x_x_x_x_x__x___xx____; loaded in __x___xxx_x_x___x_x_xx_x and updated
    /// by that property's setter.
    /// </summary>
    private bool _xxx_xxxxxx_x__xx_x_x_x;
    /// <summary>
    /// Cached copy behind ____xxxxxxx_xxxxx__xx_xx, filled the same way as the other caches.
    /// </summary>
    private ____x___x_xxx_____xx_ __x_x_xxxx_x__x_xxxxx__x;
    /// <summary>
    /// Cached copy behind _xx_x__xx_xx___x_____x_x; __x_xxxx___x_xxx__xx_xx has the same type but
    /// caches a different key.
    /// </summary>
    private _xxxxxxx__x__xx__x______ _x__xx_x__x______xx__;
    /// <summary>
    /// Cached copy behind _xxx___x__xxx_xxxx__xx.
    /// </summary>
    private _____xx_x__x__xx_x__x__x ____xxx_x_x_xxx_x___x;
    /// <summary>
    /// Cached copy behind _xxx_x_xx_xxxxx_xxxxxxxx; __x___xxx_x_x___x_x_xx_x also copies it into a
    /// static on Ixlerio._x_x_x__xxxxxxx_xx_xxx__.
    /// </summary>
    private Ixlerio.__xxx__xx_xx_x___x_x_xx _x_x_x_xx_x___x__x____;
    /// <summary>
    /// Cached copy behind __x___x_x__xx_____xxx_x.
    /// </summary>
    private _xxxxxxx__x__xx__x______ __x_xxxx___x_xxx__xx_xx;
    /// <summary>
    /// Cached copy behind _x_xx___x_xxxx__xxxxxxx.
    /// </summary>
    private bool _xx__xx_x__xx_____x;

    /// <summary>
    /// The getter reads only the stored flag; the setter records timing before storing it, so the
    /// elapsed-seconds key under _x____x_x_xxxx_____x_x_x always holds either the last
    /// true-to-false interval measured on this instance or 0.
    /// </summary>
    public bool ___xx___xxx____xx_xx__x {
      get {
        return this._____x_x_xx___x_xxx_x_<bool>(__x_______xxxxxxx_xxx);
      }
      set {
        // Setting true again while already true overwrites the start, so the interval is measured
        // from the latest true assignment.
        if (value) {
          // UTC is used so that the subtraction in the false branch is not shifted by local-time
          // changes such as daylight-saving transitions.
          _x___xxx_xxx____x_xx__x = DateTime.UtcNow;
        } else {
          if (_x___xxx_xxx____x_xx__x != null) {
            // Example: set true, then false 90.9 seconds later; TotalSeconds is 90.9 and the int
            // cast truncates it to 90.
            var timeSpan = DateTime.UtcNow - _x___xxx_xxx____x_xx__x.Value;
            // The duration is written before the flag itself, so by the time the setter returns
            // both keys reflect this transition.
            _x__x_xx__x____xx__xxxx(_x____x_x_xxxx_____x_x_x, (int) timeSpan.TotalSeconds);
            // Clearing the start makes a second false in a row take the else branch and write 0
            // instead of measuring from the old start again.
            _x___xxx_xxx____x_xx__x = null;
          } else {
            // A false with no recorded start (never set true on this instance, or already cleared)
            // writes 0, overwriting any earlier duration.
            _x__x_xx__x____xx__xxxx(_x____x_x_xxxx_____x_x_x, 0);
          }
        }

        _x__x_xx__x____xx__xxxx(__x_______xxxxxxx_xxx, value);
      }
    }
    /// <summary>
    /// Pure pass-through: nothing is cached here, so each read calls the base getter with
    /// _xx_xxxxxx_x__x__x_x_x__ again; its starting value is true.
    /// </summary>
    public bool __xx_x___xxx__x_xx_x___x {
      get {
        return this._____x_x_xx___x_xxx_x_<bool>(_xx_xxxxxx_x__x__x_x_x__);
      }
      set {
        _x__x_xx__x____xx__xxxx(_xx_xxxxxx_x__x__x_x_x__, value);
      }
    }
    public bool ____x__x________xx {
      get {
        return this._____x_x_xx___x_xxx_x_<bool>(___x_xx_x__x_x___xx_x_x);
      }
      set {
        _x__x_xx__x____xx__xxxx(___x_xx_x__x_x___xx_x_x, value);
      }
    }
    public bool _x__xxxxxx_____x_x_xxx_x {
      get {
        return this._____x_x_xx___x_xxx_x_<bool>(_x__xxxxxxx_x__xxxx_xxx_);
      }
      set {
        _x__x_xx__x____xx__xxxx(_x__xxxxxxx_x__xxxx_xxx_, value);
      }
    }
    /// <summary>
    /// Its starting value is whatever the public static __xx____xxxxx_xx_xx__x__ holds when
    /// __x___xxx_x_x___x_x_xx_x runs.
    /// </summary>
    public bool __xxx__x__x__xx___xx_ {
      get {
        return this._____x_x_xx___x_xxx_x_<bool>(_xx_xx____xx___xxxxxx_x_);
      }
      set {
        _x__x_xx__x____xx__xxxx(_xx_xx____xx___xxxxxx_x_, value);
      }
    }
    public bool _______x_x____x_xxx____x {
      get {
        return this._____x_x_xx___x_xxx_x_<bool>(_x_xxxxx_xx__xxx___x_xx);
      }
      set {
        _x__x_xx__x____xx__xxxx(_x_xxxxx_xx__xxx___x_xx, value);
      }
    }
    public bool _x___x___x_xx_xxx__xx___ {
      get {
        return this._____x_x_xx___x_xxx_x_<bool>(_____x_x_____xx__x_);
      }
      set {
        _x__x_xx__x____xx__xxxx(_____x_x_____xx__x_, value);
      }
    }
    /// <summary>
    /// Read-only view of the elapsed-seconds key; within this class only the setter of
    /// ___xx___xxx____xx_xx__x writes that key, and its starting value is 0.
    /// </summary>
    public int _x__xx_xxx_______x__xxxx {
      get {
        return this._____x_x_xx___x_xxx_x_<int>(_x____x_x_xxxx_____x_x_x);
      }
    }
    public string __x__x_x__x_x_____xxx__x {
      get {
        return this._____x_x_xx___x_xxx_x_<string>(___xxxx___x____xxxxxx_);
      }
      set {
        _x__x_xx__x____xx__xxxx(___xxxx___x____xxxxxx_, value);
      }
    }
    public string _x__xxx_xx_xxxxxxxx____x {
      get {
        return this._____x_x_xx___x_xxx_x_<string>(_x_____xx_xxxxxx____xxx_);
      }
      set {
        _x__x_xx__x____xx__xxxx(_x_____xx_xxxxxx____xxx_, value);
      }
    }
    public bool _xx__xx_xxx_xx_x__x_xx__ {
      get {
        return this._____x_x_xx___x_xxx_x_<bool>(__xxxx_x__xx_xxx_x__xx);
      }
      set {
        _x__x_xx__x____xx__xxxx(__xxxx_x__xx_xxx_x__xx, value);
      }
    }
    public bool _xx_____x__x___xx_xxx__ {
      get {
        return this._____x_x_xx___x_xxx_x_<bool>(__xxx____xxxx_xxxx_xxx);
      }
      set {
        _x__x_xx__x____xx__xxxx(__xxx____xxxx_xxxx_xxx, value);
      }
    }
    public bool ______x_xxx_x___x_x__x_ {
      get {
        return this._____x_x_xx___x_xxx_x_<bool>(_x__xxxx__xxxx__x_xxx__x);
      }
      set {
        _x__x_xx__x____xx__xxxx(_x__xxxx__xxxx__x_xxx__x, value);
      }
    }
    /// <summary>
    /// Float setting whose starting value is 1.2f.
    /// </summary>
    public float _xxxx_xxx________xx_xx_ {
      get {
        return this._____x_x_xx___x_xxx_x_<float>(__x__x_xx_____xxxxx_x_x);
      }
      set {
        _x__x_xx__x____xx__xxxx(__x__x_xx_____xxxxx_x_x, value);
      }
    }
    /// <summary>
    /// Read and written as Ixlerio.__x_x__xxx__x___x_xxxxx_ directly; its starting value is
    /// default(T), the zero or null value of that type.
    /// </summary>
    public Ixlerio.__x_x__xxx__x___x_xxxxx_ _x_xx____xxx___x_xxxxxx {
      get {
        return this._____x_x_xx___x_xxx_x_<Ixlerio.__x_x__xxx__x___x_xxxxx_>(_xx_x___xx___x___x__x);
      }
      set {
        _x__x_xx__x____xx__xxxx(_xx_x___xx___x___x__x, value);
      }
    }
    /// <summary>
    /// The setter stores the value and then copies it into the static _xx_x_x_x_x_x__x___xx, which
    /// __x___xxx_x_x___x_x_xx_x also fills from this getter; assigning the static directly skips
    /// storage, and the getter still reads storage, not the static.
    /// </summary>
    public bool _xxx_x___x_x___x__x_ {
      get {
        return this._____x_x_xx___x_xxx_x_<bool>(___x_x__xx_x_xxx_______);
      }
      set {
        _x__x_xx__x____xx__xxxx(___x_x__xx_x_xxx_______, value);
        Ixlerio._x_x_x__xxxxxxx_xx_xxx__._xx_x_x_x_x_x__x___xx = value;
      }
    }
    /// <summary>
    /// Returns a string as long as the first argument, with each char XORed with a mask derived
    /// from the second argument; applying it twice with the same second argument gives back the
    /// input, because the same mask cancels itself. The second argument must have at least four
    /// chars, since indexes 0 to 3 are read.
    /// </summary>
    private static string __xxxx___x___________x_x(string __x__xxx___x_xxx__xxxx__, string _xx_____xx___x_xx_x_x_x) {
      // The seed is the sum of the first four chars cast to char, so it wraps modulo 65536.
      // Example with "ABCD": 65+66+67+68 gives 266.
      var _x__xx_____x_xxx___xxxx_ = (char) (_xx_____xx___x_xx_x_x_x[0] + _xx_____xx___x_xx_x_x_x[1] + _xx_____xx___x_xx_x_x_x[2] + _xx_____xx___x_xx_x_x_x[3]);
      // ToCharArray returns a new array, so the chars can be changed in place without touching the
      // argument.
      var _xx_x__x_______xx_x_x_xx = __x__xxx___x_xxx__xxxx__.ToCharArray();
      for(var __x___xx_x__xx__x__x__ = 0; __x___xx_x__xx__x__x__ < _xx_x__x_______xx_x_x_xx.Length; __x___xx_x__xx__x__x__++) {
        // The % binds tighter than ^, so the mask is (seed + 7i) % 255, which lies in 0 to 254 and
        // only changes the low 8 bits. Continuing the "ABCD" seed of 266: position 0 masks with
        // 11, so 'A' (65) becomes 74 ('J'); position 1 masks with 273 % 255 = 18.
        _xx_x__x_______xx_x_x_xx[__x___xx_x__xx__x__x__] = (char) (_xx_x__x_______xx_x_x_xx[__x___xx_x__xx__x__x__] ^ (_x__xx_____x_xxx___xxxx_ + __x___xx_x__xx__x__x__ * 7) % 255);
      }

      return new string(_xx_x__x_______xx_x_x_xx);
    }
    /// <summary>
    /// The setter also copies the value into the static __xx__x_x_____xx_____x_; in this class that
    /// static is written only here.
    /// </summary>
    public bool _xxxx__xx__x_xx_____x_x_ {
      get {
        return this._____x_x_xx___x_xxx_x_<bool>(_xx_x_x___xx_xx_x___xx_x);
      }
      set {
        _x__x_xx__x____xx__xxxx(_xx_x_x___xx_xx_x___xx_x, value);
        Ixlerio._x_x_x__xxxxxxx_xx_xxx__.__xx__x_x_____xx_____x_ = value;
      }
    }
    public bool _x_xx_xxx__x__x_xxxxxx_x {
      get {
        return this._____x_x_xx___x_xxx_x_<bool>(_xx_x_xxx_xxx__x_xxxxx_x);
      }
      set {
        _x__x_xx__x____xx__xxxx(_xx_x_xxx_xxx__x_xxxxx_x, value);
      }
    }

    /// <summary>
    /// Mirrored: the setter writes the static _xx_xx__xx_xxxx___x__, and __x___xxx_x_x___x_x_xx_x
    /// copies this getter's value into the same static.
    /// </summary>
    public bool __xxxxx___x_xx_______ {
      get {
        return this._____x_x_xx___x_xxx_x_<bool>(_x___xx_____xx__xxxx__);
      }
      set {
        _x__x_xx__x____xx__xxxx(_x___xx_____xx__xxxx__, value);
        Ixlerio._x_x_x__xxxxxxx_xx_xxx__._xx_xx__xx_xxxx___x__ = value;
      }
    }

    /// <summary>
    /// Mirrored into the static __x_xx__xxxx_xx__x_xx___, which is also refreshed from this getter
    /// during __x___xxx_x_x___x_x_xx_x.
    /// </summary>
    public bool _x_x__x_xxxx__x_xx_xx_x_ {
      get {
        return this._____x_x_xx___x_xxx_x_<bool>(_xxx_x_xx__xxxx_x_xx_x_x);
      }
      set {
        _x__x_xx__x____xx__xxxx(_xxx_x_xx__xxxx_x_xx_x_x, value);
        Ixlerio._x_x_x__xxxxxxx_xx_xxx__.__x_xx__xxxx_xx__x_xx___ = value;
      }
    }
    /// <summary>
    /// Mirrored into the static ____xx__xxx_xx_x_______, which is also refreshed from this getter
    /// during __x___xxx_x_x___x_x_xx_x.
    /// </summary>
    public bool _xx_______xxx_xx__x_x {
      get {
        return this._____x_x_xx___x_xxx_x_<bool>(__x___xx_x_x___x__x___x_);
      }
      set {
        _x__x_xx__x____xx__xxxx(__x___xx_x_x___x__x___x_, value);
        Ixlerio._x_x_x__xxxxxxx_xx_xxx__.____xx__xxx_xx_x_______ = value;
      }
    }

    public bool __x___xxx_x____x____x_ {
      get {
        return this._____x_x_xx___x_xxx_x_<bool>(___x_xxxxxx_xx____x___x_);
      }
      set {
        _x__x_xx__x____xx__xxxx(___x_xxxxxx_xx____x___x_, value);
      }
    }
    public bool _x_____xxxx___xx__xx____ {
      get {
        return this._____x_x_xx___x_xxx_x_<bool>(_xx_____x_x_x___x_____x);
      }
      set {
        _x__x_xx__x____xx__xxxx(_xx_____x_x_x___x_____x, value);
      }
    }

    /// <summary>
    /// String setting whose starting value is null, so callers must handle a null return.
    /// </summary>
    public string _xx__x_xxxxxx_x__x__x {
      get {
        return this._____x_x_xx___x_xxx_x_<string>(_x___xxxxx___xx__xx____x);
      }
      set {
        _x__x_xx__x____xx__xxxx(_x___xxxxx___xx__xx____x, value);
      }
    }

    /// <summary>
    /// Read and written as the enum-like type itself rather than through int; its starting value is
    /// its Open member.
    /// </summary>
    public WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.____xx____x__x_x____xx_x ___xxx_xxx_x_x_x_x___ {
      get {
        return this._____x_x_xx___x_xxx_x_<WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.____xx____x__x_x____xx_x>(__xxxx__x__xx_xx_x_x___x);
      }
      set {
        _x__x_xx__x____xx__xxxx(__xxxx__x__xx_xx_x_x___x, value);
      }
    }
    public bool _____x_xx_x___xx___xxx_ {
      get {
        return this._____x_x_xx___x_xxx_x_<bool>(____xx_____x____x______x);
      }
      set {
        _x__x_xx__x____xx__xxxx(____xx_____x____x______x, value);
      }
    }
    /// <summary>
    /// Read and written as ___xx__x_x_xx_x___xxx___ directly; its starting value is the member
    /// __x_xx_x_x__x__xxx_x_x_x.
    /// </summary>
    public ___xx__x_x_xx_x___xxx___ _xxx_x__xxx_xx_xx__x_xx {
      get {
        return this._____x_x_xx___x_xxx_x_<___xx__x_x_xx_x___xxx___>(___x_xxx__x___x_xx_xx__x);
      }
      set {
        _x__x_xx__x____xx__xxxx(___x_xxx__x___x_xx_xx__x, value);
      }
    }
    public bool ___xxx_______x____x_x__ {
      get {
        return this._____x_x_xx___x_xxx_x_<bool>(_x__x_______x_x_xx___x__);
      }
      set {
        _x__x_xx__x____xx__xxxx(_x__x_______x_x_xx___x__, value);
      }
    }
    public bool __x__x_xx_x__xx____xxxxx {
      get {
        return this._____x_x_xx___x_xxx_x_<bool>(__xxxx_x_x_x__x_xx__);
      }
      set {
        _x__x_xx__x____xx__xxxx(__xxxx_x_x_x__x_xx__, value);
      }
    }
    public bool _x__xxxx__xxx_xxx__x___ {
      get {
        return this._____x_x_xx___x_xxx_x_<bool>(_x_x___x___x____xxxx__x_);
      }
      set {
        _x__x_xx__x____xx__xxxx(_x_x___x___x____xxxx__x_, value);
      }
    }

    public bool __xxx___x____x___x_xxxx_ {
      get {
        return this._____x_x_xx___x_xxx_x_<bool>(_x_x_x_x______xx___xxxxx);
      }
      set {
        _x__x_xx__x____xx__xxxx(_x_x_x_x______xx___xxxxx, value);
      }
    }
    public bool _xx_xx_xxx_x_x__xx_xx {
      get {
        return this._____x_x_xx___x_xxx_x_<bool>(___x_x___xx_xxx_xx__x_xx);
      }
      set {
        _x__x_xx__x____xx__xxxx(___x_x___xx_xxx_xx__x_xx, value);
      }
    }
    public bool _____x__xx_xxxx_xx_xx___ {
      get {
        return this._____x_x_xx___x_xxx_x_<bool>(_x_____xxx__x_______xx__);
      }
      set {
        _x__x_xx__x____xx__xxxx(_x_____xxx__x_______xx__, value);
      }
    }
    public bool ___xx_xx_x_xx_xxx__x_x__ {
      get {
        return this._____x_x_xx___x_xxx_x_<bool>(____x_x_xxxxxxxx_x__xx_x);
      }
      set {
        _x__x_xx__x____xx__xxxx(____x_x_xxxxxxxx_x__xx_x, value);
      }
    }
    public bool ___xx_xxxx__xxx_x_xxx__ {
      get {
        return this._____x_x_xx___x_xxx_x_<bool>(___xxx__xx_xx_x___xx_);
      }
      set {
        _x__x_xx__x____xx__xxxx(___xxx__xx_xx_x___xx_, value);
      }
    }
    public bool ____x_xx__x_xxxxx_xx__x_ {
      get {
        return this._____x_x_xx___x_xxx_x_<bool>(_xx_xx_______xxxxx_xx_xx);
      }
      set {
        _x__x_xx__x____xx__xxxx(_xx_xx_______xxxxx_xx_xx, value);
      }
    }
    public bool _x_x__xxxx___xx__x___xx {
      get {
        return this._____x_x_xx___x_xxx_x_<bool>(_x___xxx__xx_____xxxx_xx);
      }
      set {
        _x__x_xx__x____xx__xxxx(_x___xxx__xx_____xxxx_xx, value);
      }
    }
    /// <summary>
    /// Mirrored into the static ___x_xxx____x_xx_x__x_xx; the starting value false reaches that
    /// static when __x___xxx_x_x___x_x_xx_x runs.
    /// </summary>
    public bool __x__xx_x_xx__xx__xxxx_x {
      get {
        return this._____x_x_xx___x_xxx_x_<bool>(___x_x__xxxx__xx_xx___);
      }
      set {
        _x__x_xx__x____xx__xxxx(___x_x__xxxx__xx_xx___, value);
        Ixlerio._x_x_x__xxxxxxx_xx_xxx__.___x_xxx____x_xx_x__x_xx = value;
      }
    }
    /// <summary>
    /// Mirrored into the static ____xx___xxx__x_xxx_xx__, which is also refreshed from this getter
    /// during __x___xxx_x_x___x_x_xx_x.
    /// </summary>
    public bool _xx_x__xx_____xx__xxxxxx {
      get {
        return this._____x_x_xx___x_xxx_x_<bool>(_______xx_x___xxx____x_);
      }
      set {
        _x__x_xx__x____xx__xxxx(_______xx_x___xxx____x_, value);
        Ixlerio._x_x_x__xxxxxxx_xx_xxx__.____xx___xxx__x_xxx_xx__ = value;
      }
    }

    public bool __xxx__xx_xxx_x__x_xxx_x {
      get {
        return this._____x_x_xx___x_xxx_x_<bool>(_____x____x_xx_x___xx__x);
      }
      set {
        _x__x_xx__x____xx__xxxx(_____x____x_xx_x___xx__x, value);
      }
    }
    public bool __xxx_xx_x____xxx____ {
      get {
        return this._____x_x_xx___x_xxx_x_<bool>(_xx_x_x_x__x__xx___xxxx);
      }
      set {
        _x__x_xx__x____xx__xxxx(_xx_x_x_x__x__xx___xxxx, value);
      }
    }
    public bool _xx_xx_xx_x__xxxxxx_xx_x {
      get {
        return this._____x_x_xx___x_xxx_x_<bool>(_x__x_x__x_xx__x___x_x__);
      }
      set {
        _x__x_xx__x____xx__xxxx(_x__x_x__x_xx__x___x_x__, value);
      }
    }
    public bool ___x_x_xxx_xx__x____x_x {
      get {
        return this._____x_x_xx___x_xxx_x_<bool>(__xxxxx_xx_x_xx___x_____);
      }
      set {
        _x__x_xx__x____xx__xxxx(__xxxxx_xx_x_xx___x_____, value);
      }
    }
    /// <summary>
    /// Mirrored into the static _xx_xxx_xxxx____x______, which is also refreshed from this getter
    /// during __x___xxx_x_x___x_x_xx_x.
    /// </summary>
    public bool _xxxx_x_x_x_x_xxx__x {
      get {
        return this._____x_x_xx___x_xxx_x_<bool>(__xxx_x__xxxxx____x_xx);
      }
      set {
        _x__x_xx__x____xx__xxxx(__xxx_x__xxxxx____x_xx, value);
        Ixlerio._x_x_x__xxxxxxx_xx_xxx__._xx_xxx_xxxx____x______ = value;
      }
    }
    /// <summary>
    /// Mirrored into the static ____x__xx_xxx_____xxxx_x, which is also refreshed from this getter
    /// during __x___xxx_x_x___x_x_xx_x.
    /// </summary>
    public bool _x_x__xx_x_xx_xx__xx_x_x {
      get {
        return this._____x_x_xx___x_xxx_x_<bool>(__xx____xxxxxxx___xxx___);
      }
      set {
        _x__x_xx__x____xx__xxxx(__xx____xxxxxxx___xxx___, value);
        Ixlerio._x_x_x__xxxxxxx_xx_xxx__.____x__xx_xxx_____xxxx_x = value;
      }
    }

    /// <summary>
    /// Float mirrored into the static ______xx____xx____x___xx; its starting value is 1.6f, and it
    /// is the first value copied in the static block of __x___xxx_x_x___x_x_xx_x.
    /// </summary>
    public float ___x___xx__x_xxx___x__x_ {
      get {
        return this._____x_x_xx___x_xxx_x_<float>(_xxxxx__xxx_xx___x_x__xx);
      }
      set {
        _x__x_xx__x____xx__xxxx(_xxxxx__xxx_xx___x_x__xx, value);
        Ixlerio._x_x_x__xxxxxxx_xx_xxx__.______xx____xx____x___xx = value;
      }
    }
    /// <summary>
    /// Int setting whose starting value is 80.
    /// </summary>
    public int _xx___x___x_xx__x__x_x_ {
      get {
        return this._____x_x_xx___x_xxx_x_<int>(_xxx_xx__xx_xx______x_x);
      }
      set {
        _x__x_xx__x____xx__xxxx(_xxx_xx__xx_xx______x_x, value);
      }
    }
    /// <summary>
    /// Double setting whose starting value is 5, passed as a double.
    /// </summary>
    public double _xxxxx_xx_xxx_____x___ {
      get {
        return this._____x_x_xx___x_xxx_x_<double>(_xx_x___xx__xx__x____);
      }
      set {
        _x__x_xx__x____xx__xxxx(_xx_x___xx__xx__x____, value);
      }
    }
    public bool _xx_x__xx__xxx__x__x_xx_ {
      get {
        return this._____x_x_xx___x_xxx_x_<bool>(_x__x__xx_x__x_xxx_x_xxx);
      }
      set {
        _x__x_xx__x____xx__xxxx(_x__x__xx_x__x_xxx_x_xxx, value);
      }
    }
    public bool _xxxxxxxx_xxx___xx_xx {
      get {
        return this._____x_x_xx___x_xxx_x_<bool>(___xxxxx_xx___x__x_x_xxx);
      }
      set {
        _x__x_xx__x____xx__xxxx(___xxxxx_xx___x__x_x_xxx, value);
      }
    }
    public bool _xx_x_x___x_______xx__x {
      get {
        return this._____x_x_xx___x_xxx_x_<bool>(_xxxxxx__xxxxx___xxxx_x_);
      }
      set {
        _x__x_xx__x____xx__xxxx(_xxxxxx__xxxxx___xxxx_x_, value);
      }
    }
    public bool __xxx_x_xx_xxxxxxxx_x {
      get {
        return this._____x_x_xx___x_xxx_x_<bool>(_xxx__x_____xxxxx_x___x);
      }
      set {
        _x__x_xx__x____xx__xxxx(_xxx__x_____xxxxx_x___x, value);
      }
    }
    public bool __x_xx_xxx__xx__xx__x_xx {
      get {
        return this._____x_x_xx___x_xxx_x_<bool>(__x_______x_x_x_____x__x);
      }
      set {
        _x__x_xx__x____xx__xxxx(__x_______x_x_x_____x__x, value);
      }
    }
    /// <summary>
    /// The getter reads the stored value as int and casts it to Ixlerio.__xxx__xx_____x_x___x,
    /// while the setter passes the typed value; whatever is stored under this key must therefore
    /// convert to int. Its starting value is the member _x____x__xx.
    /// </summary>
    public Ixlerio.__xxx__xx_____x_x___x _xx_x__xxxx_xx_x___xx_xx {
      get {
        return (Ixlerio.__xxx__xx_____x_x___x)this._____x_x_xx___x_xxx_x_<int>(_x_x_x____xxx____x__x__x);
      }
      set {
        _x__x_xx__x____xx__xxxx(_x_x_x____xxx____x__x__x, value);
      }
    }
    /// <summary>
    /// Int setting whose starting value is 75.
    /// </summary>
    public int _xxx_x__x_x_xx_xx_xx___ {
      get {
        return this._____x_x_xx___x_xxx_x_<int>(__xx__x__xxxx_x_x_xxxx__);
      }
      set {
        _x__x_xx__x____xx__xxxx(__xx__x__xxxx_x_x_xxxx__, value);
      }
    }
    public bool __xx__xx_xxx_xxx_x_x_x_ {
      get {
        return this._____x_x_xx___x_xxx_x_<bool>(__xxx__xx_x_xxx_x_xxxxx);
      }
      set {
        _x__x_xx__x____xx__xxxx(__xxx__xx_x_xxx_x_xxxxx, value);
      }
    }
    public bool ___x_x__x__xxx_x_x___ {
      get {
        return this._____x_x_xx___x_xxx_x_<bool>(_x_x_xx_xx_xxxx_x_xx_x);
      }
      set {
        _x__x_xx__x____xx__xxxx(_x_x_xx_xx_xxxx_x_xx_x, value);
      }
    }
    public bool __x_x_x___xxx______xx__ {
      get {
        return this._____x_x_xx___x_xxx_x_<bool>(_x_xxxx___x__x___x__);
      }
      set {
        _x__x_xx__x____xx__xxxx(_x_xxxx___x__x___x__, value);
      }
    }
    public bool _x___xx_x_____x_x_____x {
      get {
        return this._____x_x_xx___x_xxx_x_<bool>(__xx_xx___xx_x__xxxx__x_);
      }
      set {
        _x__x_xx__x____xx__xxxx(__xx_xx___xx_x__xxxx__x_, value);
      }
    }
    public bool __x____xx__x_xx__xx {
      get {
        return this._____x_x_xx___x_xxx_x_<bool>(__xxx_x_xxxx_xx_x__xxxx);
      }
      set {
        _x__x_xx__x____xx__xxxx(__xxx_x_xxxx_xx_x__xxxx, value);
      }
    }

    /// <summary>
    /// String setting whose starting value comes from the first entry of a collection on another
    /// type, taken when __x___xxx_x_x___x_x_xx_x runs.
    /// </summary>
    public string ___xxx__x____x_xxxx_x_ {
      get {
        return this._____x_x_xx___x_xxx_x_<string>(_xx___xxxxxxx_xxx_xxxx_);
      }
      set {
        _x__x_xx__x____xx__xxxx(_xx___xxxxxxx_xxx_xxxx_, value);
      }
    }
    public bool ___xx___xx__xx_xx__xxxx_ {
      get {
        return this._____x_x_xx___x_xxx_x_<bool>(___x_x_x_x__xxx_x_x_xx_x);
      }
      set {
        _x__x_xx__x____xx__xxxx(___x_x_x_x__xxx_x_x_xx_x, value);
      }
    }

    /// <summary>
    /// The setter keeps two statics, _x_xxxxx_x___x____x_x_ and __xx_x__x_x__xxxx__x__xx, equal to
    /// the same value; __x___xxx_x_x___x_x_xx_x sets both from this getter.
    /// </summary>
    public bool _x_x____x_xx___x___xxxx {
      get {
        return this._____x_x_xx___x_xxx_x_<bool>(_x_x_xx_xx__x__x___x_xx_);
      }
      set {
        _x__x_xx__x____xx__xxxx(_x_x_xx_xx__x__x___x_xx_, value);
        Ixlerio._x_x_x__xxxxxxx_xx_xxx__._x_xxxxx_x___x____x_x_ = value;
        Ixlerio._x_x_x__xxxxxxx_xx_xxx__.__xx_x__x_x__xxxx__x__xx = value;
      }
    }
    /// <summary>
    /// Mirrored into the static _x_x__x_xx__x__x__x_xx_, which is also refreshed from this getter
    /// during __x___xxx_x_x___x_x_xx_x.
    /// </summary>
    public bool ___x_x__xxx___x___x__x_ {
      get {
        return this._____x_x_xx___x_xxx_x_<bool>(_______x_x____xxxx__x_x_);
      }
      set {
        _x__x_xx__x____xx__xxxx(_______x_x____xxxx__x_x_, value);
        Ixlerio._x_x_x__xxxxxxx_xx_xxx__._x_x__x_xx__x__x__x_xx_ = value;
      }
    }

    public bool ____x__x_x_x__x_xx {
      get {
        return this._____x_x_xx___x_xxx_x_<bool>(___xxxxx_x_xx_x__x);
      }
      set {
        _x__x_xx__x____xx__xxxx(___xxxxx_x_xx_x__x, value);
      }
    }
    public string _xx__x_xx___xx_xxxx__xx {
      get {
        return this._____x_x_xx___x_xxx_x_<string>(___x________x____xx_x__);
      }
      set {
        _x__x_xx__x____xx__xxxx(___x________x____xx_x__, value);
      }
    }
    public bool ___x_x_x_xxxx_xxx____x_ {
      get {
        return this._____x_x_xx___x_xxx_x_<bool>(_x__xxxx_xx___x_xxxxx___);
      }
      set {
        _x__x_xx__x____xx__xxxx(_x__xxxx_xx___x_xxxxx___, value);
      }
    }
    /// <summary>
    /// Like _xx_x__xxxx_xx_x___xx_xx, it reads the value as int and casts it; its starting value is
    /// the plain int 2 rather than a named member, which matches that int read.
    /// </summary>
    public _xxxxxxxxxxxx__xx_x_x_ _x_xx__xx_xx__x__x_xxx__ {
      get {
        return (_xxxxxxxxxxxx__xx_x_x_)this._____x_x_xx___x_xxx_x_<int>(_x_x_xxx___xx__x_x_____x);
      }
      set {
        _x__x_xx__x____xx__xxxx(_x_x_xxx___xx__x_x_____x, value);
      }
    }
    public bool _xxx_xx_xx___xxx__xxxxx {
      get {
        return this._____x_x_xx___x_xxx_x_<bool>(_xx_x__x___xx_xxx__xxxx);
      }
      set {
        _x__x_xx__x____xx__xxxx(_xx_x__x___xx_xxx__xxxx, value);
      }
    }
    public bool __xx_x___x_xxxxx__xx_xx_ {
      get {
        return this._____x_x_xx___x_xxx_x_<bool>(_____xxx_x____x_x_____x_);
      }
      set {
        _x__x_xx__x____xx__xxxx(_____xxx_x____x_x_____x_, value);
      }
    }
    public bool _x_xxxxxx_xxxxxxxx__xxx {
      get {
        return this._____x_x_xx___x_xxx_x_<bool>(_x_x_x_x_xx___xx_x____);
      }
      set {
        _x__x_xx__x____xx__xxxx(_x_x_x_x_xx___xx_x____, value);
      }
    }
    /// <summary>
    /// String setting whose starting value is produced by the XOR helper each time
    /// __x___xxx_x_x___x_x_xx_x runs.
    /// </summary>
    public string _x_xxx____x__xxx_x____x_ {
      get {
        return this._____x_x_xx___x_xxx_x_<string>(_xxxxxxxx__xx_x__xx___x);
      }
      set {
        _x__x_xx__x____xx__xxxx(_xxxxxxxx__xx_x__xx___x, value);
      }
    }

    /// <summary>
    /// Mirrored into the static __xxx__xx_x___xx_xxx, which is also refreshed from this getter
    /// during __x___xxx_x_x___x_x_xx_x.
    /// </summary>
    public bool _x_x____x__x_x___xx__x_x {
      get {
        return this._____x_x_xx___x_xxx_x_<bool>(_xxx_xxx__x_xxx__x__x_x_);
      }
      set {
        _x__x_xx__x____xx__xxxx(_xxx_xxx__x_xxx__x__x_x_, value);
        Ixlerio._x_x_x__xxxxxxx_xx_xxx__.__xxx__xx_x___xx_xxx = value;
      }
    }

    public bool _x_____x_xxx_x___xxx_xxx {
      get {
        return this._____x_x_xx___x_xxx_x_<bool>(___xxxxxx__xxx_x__x_x_xx);
      }
      set {
        _x__x_xx__x____xx__xxxx(___xxxxxx__xxx_x__x_x_xx, value);
      }
    }
    public bool __x_xxx_xx_x___xx___x_xx {
      get {
        return this._____x_x_xx___x_xxx_x_<bool>(_x__xxx_x___xx__x_xx_x_x);
      }
      set {
        _x__x_xx__x____xx__xxxx(_x__xxx_x___xx__x_xx_x_x, value);
      }
    }
    public bool __x_xxx_x_x_xx_______x {
      get {
        return this._____x_x_xx___x_xxx_x_<bool>(_x__xx__xxxxxxxxx_x_xxx);
      }
      set {
        _x__x_xx__x____xx__xxxx(_x__xx__xxxxxxxxx_x_xxx, value);
      }
    }
    public bool ___x_xxx_xx___x_x__xx__ {
      get {
        return this._____x_x_xx___x_xxx_x_<bool>(_x_xx__xx_x_____x_x___xx);
      }
      set {
        _x__x_xx__x____xx__xxxx(_x_xx__xx_x_____x_x___xx, value);
      }
    }
    public bool _____x___x_x__xx_xxxx___ {
      get {
        return this._____x_x_xx___x_xxx_x_<bool>(_xxxxx__xx__x_x__x_xxx_x);
      }
      set {
        _x__x_xx__x____xx__xxxx(_xxxxx__xx__x_x__x_xxx_x, value);
      }
    }
    public bool __xxx____xxx_x_x__x_ {
      get {
        return this._____x_x_xx___x_xxx_x_<bool>(_xx_____xx___x____x_____);
      }
      set {
        _x__x_xx__x____xx__xxxx(_xx_____xx___x____x_____, value);
      }
    }
    /// <summary>
    /// Float setting whose starting value is 0.5f.
    /// </summary>
    public float _____xxxx_xx__xxx {
      get {
        return this._____x_x_xx___x_xxx_x_<float>(______xx________xxxx__);
      }
      set {
        _x__x_xx__x____xx__xxxx(______xx________xxxx__, value);
      }
    }
    public float _____xxx_xx____x___xxxx_ {
      get {
        return this._____x_x_xx___x_xxx_x_<float>(__x__x__x_xx___xx__xxx);
      }
      set {
        _x__x_xx__x____xx__xxxx(__x__x__x_xx___xx__xxx, value);
      }
    }
    /// <summary>
    /// Float setting whose starting value is 16, widened from an int literal to float.
    /// </summary>
    public float _xxxx_x_x__x_x_xxx____xx {
      get {
        return this._____x_x_xx___x_xxx_x_<float>(___x_______xx_xx_xx_x_x);
      }
      set {
        _x__x_xx__x____xx__xxxx(___x_______xx_xx_xx_x_x, value);
      }
    }
    /// <summary>
    /// Double setting whose starting value is 0.78.
    /// </summary>
    public double __xx__x______x_x_xx__x__ {
      get {
        return this._____x_x_xx___x_xxx_x_<double>(_x_x_xx_xxxx__xx__xx__x_);
      }
      set {
        _x__x_xx__x____xx__xxxx(_x_x_xx_xxxx__xx__xx__x_, value);
      }
    }
    /// <summary>
    /// Int setting whose starting value is 0.
    /// </summary>
    public int ______x___x__xx_x___ {
      get {
        return this._____x_x_xx___x_xxx_x_<int>(_x_x__x__x__x____xx_xxx_);
      }
      set {
        _x__x_xx__x____xx__xxxx(_x_x__x__x__x____xx_xxx_, value);
      }
    }
    public bool _xxx__xxxx_xxx__x___xx {
      get {
        return this._____x_x_xx___x_xxx_x_<bool>(_xxxxxx___xx_xx_x_x__x);
      }
      set {
        _x__x_xx__x____xx__xxxx(_xxxxxx___xx_xx_x_x__x, value);
      }
    }
    public bool _xx__xx_xxxxx_xxxxx__x__ {
      get {
        return this._____x_x_xx___x_xxx_x_<bool>(___xxxx_x_x_xx_x__xx_x_);
      }
      set {
        _x__x_xx__x____xx__xxxx(___xxxx_x_x_xx_x__xx_x_, value);
      }
    }
    public bool ___xx_xx_x__xx_x__xx_xx {
      get {
        return this._____x_x_xx___x_xxx_x_<bool>(___x_x__x____xxx_xxxxxx_);
      }
      set {
        _x__x_xx__x____xx__xxxx(___x_x__x____xxx_xxxxxx_, value);
      }
    }
    public bool __xxxx____xxxx_xxxx____ {
      get {
        return this._____x_x_xx___x_xxx_x_<bool>(__xxx______x_x__xx_xx);
      }
      set {
        _x__x_xx__x____xx__xxxx(__xxx______x_x__xx_xx, value);
      }
    }
    public bool _xx_x_xx_x__x_x_x____xx {
      get {
        return this._____x_x_xx___x_xxx_x_<bool>(____x__________xxx____xx);
      }
      set {
        _x__x_xx__x____xx__xxxx(____x__________xxx____xx, value);
      }
    }
    public bool ____x__x___x___x_x__x_ {
      get {
        return this._____x_x_xx___x_xxx_x_<bool>(___x___x__x__xxxxxx_x_x);
      }
      set {
        _x__x_xx__x____xx__xxxx(___x___x__x__xxxxxx_x_x, value);
      }
    }
    public bool _x_x__xx__x_x___x_____xx {
      get {
        return this._____x_x_xx___x_xxx_x_<bool>(_x__xx___xxxxx____x_x___);
      }
      set {
        _x__x_xx__x____xx__xxxx(_x__xx___xxxxx____x_x___, value);
      }
    }

    /// <summary>
    /// Cached: the getter returns the private field and never touches storage, so it reads false
    /// until __x___xxx_x_x___x_x_xx_x loads it, and it does not see writes to
    /// ___x____xxxxxx_x__x_____ made outside this setter.
    /// </summary>
    public bool _x_x_x_x_x_x__x___xx____ {
      get {
        return _xxx_xxxxxx_x__xx_x_x_x;
      }
      set {
        // The cache is updated before storage, so a getter call made while storage is being
        // written already sees the new value.
        _xxx_xxxxxx_x__xx_x_x_x = value;
        _x__x_xx__x____xx__xxxx(___x____xxxxxx_x__x_____, value);
      }
    }
    public bool _x___xxxx____x_x_xxx___ {
      get {
        return this._____x_x_xx___x_xxx_x_<bool>(_____x_x______x___xxx_x);
      }
      set {
        _x__x_xx__x____xx__xxxx(_____x_x______x___xxx_x, value);
      }
    }

    /// <summary>
    /// Cached like _x_x_x_x_x_x__x___xx____: the getter returns the field, which holds default(T)
    /// until __x___xxx_x_x___x_x_xx_x loads it from ___x_xxx_____xxx_xx_____.
    /// </summary>
    public ____x___x_xxx_____xx_ ____xxxxxxx_xxxxx__xx_xx {
      get {
        return __x_x_xxxx_x__x_xxxxx__x;
      }
      set {
        __x_x_xxxx_x__x_xxxxx__x = value;
        _x__x_xx__x____xx__xxxx(___x_xxx_____xxx_xx_____, value);
      }
    }

    /// <summary>
    /// Cached; loaded from ____xxxxx__x_______xxx in __x___xxx_x_x___x_x_xx_x, whose starting value
    /// is the member _x__xxx_xx_______x_x__x_.
    /// </summary>
    public _xxxxxxx__x__xx__x______ _xx_x__xx_xx___x_____x_x {
      get {
        return _x__xx_x__x______xx__;
      }
      set {
        _x__xx_x__x______xx__ = value;
        _x__x_xx__x____xx__xxxx(____xxxxx__x_______xxx, value);
      }
    }

    /// <summary>
    /// Cached; loaded from _x__xx____xxx__xx__x__x_ in __x___xxx_x_x___x_x_xx_x, whose starting
    /// value is the member _x_____xx___xxxxxx__xxxx.
    /// </summary>
    public _____xx_x__x__xx_x__x__x _xxx___x__xxx_xxxx__xx {
      get {
        return ____xxx_x_x_xxx_x___x;
      }
      set {
        ____xxx_x_x_xxx_x___x = value;
        _x__x_xx__x____xx__xxxx(_x__xx____xxx__xx__x__x_, value);
      }
    }

    /// <summary>
    /// Cached and mirrored: the setter updates the field, storage and the static
    /// _xx____x__x__x_x_xxx__x_ in that order, and __x___xxx_x_x___x_x_xx_x copies the cached field
    /// into the same static.
    /// </summary>
    public Ixlerio.__xxx__xx_xx_x___x_x_xx _xxx_x_xx_xxxxx_xxxxxxxx {
      get {
        return _x_x_x_xx_x___x__x____;
      }
      set {
        _x_x_x_xx_x___x__x____ = value;
        _x__x_xx__x____xx__xxxx(______x_xx_xx_x__xx__x_x, value);
        Ixlerio._x_x_x__xxxxxxx_xx_xxx__._xx____x__x__x_x_xxx__x_ = value;
      }
    }

    /// <summary>
    /// Cached; same type as _xx_x__xx_xx___x_____x_x but backed by its own key
    /// __x_____xx_xx_x____xxx, with the starting value ___x____x_xxxxx_xx_xx_x.
    /// </summary>
    public _xxxxxxx__x__xx__x______ __x___x_x__xx_____xxx_x {
      get {
        return __x_xxxx___x_xxx__xx_xx;
      }
      set {
        __x_xxxx___x_xxx__xx_xx = value;
        _x__x_xx__x____xx__xxxx(__x_____xx_xx_x____xxx, value);
      }
    }
    public bool ___x_x__xxx_____x___x__x {
      get {
        return this._____x_x_xx___x_xxx_x_<bool>(_xx____xx__xxxxxxxx__x__);
      }
      set {
        _x__x_xx__x____xx__xxxx(_xx____xx__xxxxxxxx__x__, value);
      }
    }
    /// <summary>
    /// Int setting whose starting value is 0.
    /// </summary>
    public int ___xx__xx_x_x_xx_x_x___ {
      get {
        return this._____x_x_xx___x_xxx_x_<int>(___xx___xxxxxx_x_x___x_x);
      }
      set {
        _x__x_xx__x____xx__xxxx(___xx___xxxxxx_x_x___x_x, value);
      }
    }
    public bool _x_xx_____x_x_xxx_xx_x_x {
      get {
        return this._____x_x_xx___x_xxx_x_<bool>(__x_________x_xxxx_x_xx);
      }
      set {
        _x__x_xx__x____xx__xxxx(__x_________x_xxxx_x_xx, value);
      }
    }
    /// <summary>
    /// Cached; loaded from _x___xxxxxxx_x__xxx_xx_, whose starting value is false.
    /// </summary>
    public bool _x_xx___x_xxxx__xxxxxxx {
      get {
        return _xx__xx_x__xx_____x;
      }
      set {
        _xx__xx_x__xx_____x = value;
        _x__x_xx__x____xx__xxxx(_x___xxxxxxx_x__xxx_xx_, value);
      }
    }
    /// <summary>
    /// Mirrored into the static _xx___x__x_x______x_xx; its starting value is read from a static
    /// member of another type when __x___xxx_x_x___x_x_xx_x runs.
    /// </summary>
    public string ___x___________x__x_xxx {
      get {
        return this._____x_x_xx___x_xxx_x_<string>(__xxxxx__x__xxx_xx_xx__);
      }
      set {
        _x__x_xx__x____xx__xxxx(__xxxxx__x__xxx_xx_xx__, value);
        Ixlerio._x_x_x__xxxxxxx_xx_xxx__._xx___x__x_x______x_xx = value;
      }
    }

    /// <summary>
    /// String setting whose starting value is the first entry of
    /// Ixlerio._x_x_xxxxxx_xxx_xxxxxx__._xx__x_x_xx__x_______xxx.
    /// </summary>
    public string __x__xxx___x_x_x__xxx_ {
      get {
        return this._____x_x_xx___x_xxx_x_<string>(__x__xx__xxx____xx_x__x);
      }
      set {
        _x__x_xx__x____xx__xxxx(__x__xx__xxx____xx_x__x, value);
      }
    }
    /// <summary>
    /// Read and written as _xxx___xxxxxxxx__x_x__ directly; its starting value is the member
    /// ____x___xx_x__xxxx__x.
    /// </summary>
    public WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xxx___xxxxxxxx__x_x__ ___x__x___x__x_______x_ {
      get {
        return this._____x_x_xx___x_xxx_x_<WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xxx___xxxxxxxx__x_x__>(__x________x___x__xx_x);
      }
      set {
        _x__x_xx__x____xx__xxxx(__x________x___x__xx_x, value);
      }
    }
    /// <summary>
    /// String setting whose starting value is null.
    /// </summary>
    public string ____xx_x__x_x_xx______x_ {
      get {
        return this._____x_x_xx___x_xxx_x_<string>(_x______x_xx_xxx__x_xx__);
      }
      set {
        _x__x_xx__x____xx__xxxx(_x______x_xx_xxx__x_xx__, value);
      }
    }
    public string _x___xx_xxxx_xx_____xx__ {
      get {
        return this._____x_x_xx___x_xxx_x_<string>(__x_xx__xxx__x_xxx__xxx);
      }
      set {
        _x__x_xx__x____xx__xxxx(__x_xx__xxx__x_xxx__xxx, value);
      }
    }
    public bool __xx_x__x__xxx_x_xxxx__ {
      get {
        return this._____x_x_xx___x_xxx_x_<bool>(__x_x___xx___x_____xxx);
      }
      set {
        _x__x_xx__x____xx__xxxx(__x_x___xx___x_____xxx, value);
      }
    }
    public string _xxx_x__xxx_xx_xxxx__ {
      get {
        return this._____x_x_xx___x_xxx_x_<string>(_xxx__x_xx_x_xx_xx);
      }
      set {
        _x__x_xx__x____xx__xxxx(_xxx__x_xx_x_xx_xx, value);
      }
    }
    public string _xx__xxx__xxx_xx__xx_ {
      get {
        return this._____x_x_xx___x_xxx_x_<string>(___xxx___xxxxxx_x___xx);
      }
      set {
        _x__x_xx__x____xx__xxxx(___xxx___xxxxxx_x___xx, value);
      }
    }
    public bool __xx_xx_xxx_xx___xxxx__x {
      get {
        return this._____x_x_xx___x_xxx_x_<bool>(_xx__x_x_x__xxxx____xxxx);
      }
      set {
        _x__x_xx__x____xx__xxxx(_xx__x_x_x__xxxx____xxxx, value);
      }
    }
    public string _x__xxxxx__x_x__xxxxxx__ {
      get {
        return this._____x_x_xx___x_xxx_x_<string>(_xx_xxx___x__xxxx_x__x);
      }
      set {
        _x__x_xx__x____xx__xxxx(_xx_xxx___x__xxxx_x__x, value);
      }
    }

    public string __xx_____xx_xxx_xx_____x {
      get {
        return this._____x_x_xx___x_xxx_x_<string>(_xx__x_x_x____x___x_x___);
      }
      set {
        _x__x_xx__x____xx__xxxx(_xx__x_x_x____x___x_x___, value);
      }
    }
    public bool _x______x_x________x__x_ {
      get {
        return this._____x_x_xx___x_xxx_x_<bool>(_xxx__x__x___x_x__x_xxx);
      }
      set {
        _x__x_xx__x____xx__xxxx(_xxx__x__x___x_x__x_xxx, value);
      }
    }
    /// <summary>
    /// String setting whose starting value is null.
    /// </summary>
    public string __xx_x__x__x_x___x___xx {
      get {
        return this._____x_x_xx___x_xxx_x_<string>(_xx_x_x___xx_x__xxxx_xxx);
      }
      set {
        _x__x_xx__x____xx__xxxx(_xx_x_x___xx_x__xxxx_xxx, value);
      }
    }

    /// <summary>
    /// Passes the connection manager straight to the base and sets nothing else, so the caches and
    /// the timing start stay at their defaults until __x___xxx_x_x___x_x_xx_x runs.
    /// </summary>
    public _xx_xxxx_xxxxxxxx_x__xxx(IClientDataConnectionManager _x_x________xx_xx_x__x) : base(_x_x________xx_xx_x__x) {
    }

    /// <summary>
    /// Works in three phases, in order: pass every listed key with a starting value to the base,
    /// load the seven caches from storage, then copy values into the Ixlerio statics. The cache
    /// reads come after every starting value has been passed in, and the static copies go through
    /// the properties, so they match what the getters return at that point.
    /// </summary>
    protected override void __x___xxx_x_x___x_x_xx_x() {
      // Every non-string key here goes through ___x_xxxxx__x___xxxxx<T>, and every string key
      // through _x_xxxxxx__x__x_xx__xxx<string>; the T chosen here matches the type each property
      // uses for the same key.
      ___x_xxxxx__x___xxxxx<bool>(_x_xx__xx_x_____x_x___xx, true);
      ___x_xxxxx__x___xxxxx<bool>(_xxxxx__xx__x_x__x_xxx_x, false);
      ___x_xxxxx__x___xxxxx<int>(___xx___xxxxxx_x_x___x_x, 0);
      ___x_xxxxx__x___xxxxx<float>(______xx________xxxx__, 0.5f);
      ___x_xxxxx__x___xxxxx<float>(___x_______xx_xx_xx_x_x, 16);
      ___x_xxxxx__x___xxxxx<double>(_x_x_xx_xxxx__xx__xx__x_, 0.78d);
      ___x_xxxxx__x___xxxxx<bool>(___xxxxxx__xxx_x__x_x_xx, false);
      ___x_xxxxx__x___xxxxx<bool>(_x__xxx_x___xx__x_xx_x_x, true);
      ___x_xxxxx__x___xxxxx<bool>(_x__xx__xxxxxxxxx_x_xxx, true);
      ___x_xxxxx__x___xxxxx<bool>(_xx_____xx___x____x_____, true);
      ___x_xxxxx__x___xxxxx<bool>(_x__xxxxxxx_x__xxxx_xxx_, true);
      // The starting value is taken from the public static __xx____xxxxx_xx_xx__x__; since bool is
      // a value type, changing that static after this call does not alter the value passed here.
      ___x_xxxxx__x___xxxxx<bool>(_xx_xx____xx___xxxxxx_x_, __xx____xxxxx_xx_xx__x__);
      ___x_xxxxx__x___xxxxx<bool>(_x_xxxxx_xx__xxx___x_xx, true);
      ___x_xxxxx__x___xxxxx<bool>(_____x_x_____xx__x_, true);
      ___x_xxxxx__x___xxxxx<bool>(_xxxxxx___xx_xx_x_x__x, true);
      ___x_xxxxx__x___xxxxx<bool>(___xxxx_x_x_xx_x__xx_x_, true);
      ___x_xxxxx__x___xxxxx<float>(__x__x__x_xx___xx__xxx, 0f);
      ___x_xxxxx__x___xxxxx<bool>(___x_x__x____xxx_xxxxxx_, false);
      ___x_xxxxx__x___xxxxx<bool>(__xxx______x_x__xx_xx, true);
      ___x_xxxxx__x___xxxxx<bool>(____x__________xxx____xx, false);
      ___x_xxxxx__x___xxxxx<bool>(___x___x__x__xxxxxx_x_x, true);
      ___x_xxxxx__x___xxxxx<bool>(_xxxx______x____x_x_xx_, true);
      ___x_xxxxx__x___xxxxx<bool>(_x__xx___xxxxx____x_x___, true);
      ___x_xxxxx__x___xxxxx<bool>(___x____xxxxxx_x__x_____, true);
      ___x_xxxxx__x___xxxxx<bool>(_____x_x______x___xxx_x, false);
      // Starting values for the enum-like types of the cached properties are named members, so
      // they are not tied to any numeric order.
      ___x_xxxxx__x___xxxxx<_____xx_x__x__xx_x__x__x>(_x__xx____xxx__xx__x__x_, _____xx_x__x__xx_x__x__x._x_____xx___xxxxxx__xxxx);
      // default(T) gives the zero or null value of Ixlerio.__xxx__xx_xx_x___x_x_xx; the same value
      // later reaches the static _xx____x__x__x_x_xxx__x_ through the cache.
      ___x_xxxxx__x___xxxxx<Ixlerio.__xxx__xx_xx_x___x_x_xx>(______x_xx_xx_x__xx__x_x, default(Ixlerio.__xxx__xx_xx_x___x_x_xx));
      ___x_xxxxx__x___xxxxx<____x___x_xxx_____xx_>(___x_xxx_____xxx_xx_____, ____x___x_xxx_____xx_.___x_xx_xxxxxxxxx__xx);
      ___x_xxxxx__x___xxxxx<_xxxxxxx__x__xx__x______>(____xxxxx__x_______xxx, _xxxxxxx__x__xx__x______._x__xxx_xx_______x_x__x_);
      ___x_xxxxx__x___xxxxx<_xxxxxxx__x__xx__x______>(__x_____xx_xx_x____xxx, _xxxxxxx__x__xx__x______.___x____x_xxxxx_xx_xx_x);
      ___x_xxxxx__x___xxxxx<bool>(_xx____xx__xxxxxxxx__x__, true);
      ___x_xxxxx__x___xxxxx<bool>(__x_________x_xxxx_x_xx, true);
      ___x_xxxxx__x___xxxxx<bool>(_x___xxxxxxx_x__xxx_xx_, false);
      // The starting value is read from a static member of another type at this moment, so that
      // member must be set before this method runs.
      _x_xxxxxx__x__x_xx__xxx<string>(__xxxxx__x__xxx_xx_xx__, WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____._xx_xxx_x___xx_xxxx__xx);
      // Indexes [0], so the collection must have at least one element when this runs, or the call
      // throws.
      _x_xxxxxx__x__x_xx__xxx<string>(__x__xx__xxx____xx_x__x, Ixlerio._x_x_xxxxxx_xxx_xxxxxx__._xx__x_x_xx__x_______xxx[0]);
      ___x_xxxxx__x___xxxxx<WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xxx___xxxxxxxx__x_x__>(__x________x___x__xx_x, WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xxx___xxxxxxxx__x_x__.____x___xx_x__xxxx__x);
      ___x_xxxxx__x___xxxxx<bool>(_xxx_xxx__x_xxx__x__x_x_, true);
      ___x_xxxxx__x___xxxxx<bool>(_xx_x__x___xx_xxx__xxxx, false);
      ___x_xxxxx__x___xxxxx<bool>(_____xxx_x____x_x_____x_, true);
      // Given as int 2, which suits the int read in _x_xx__xx_xx__x__x_xxx__.
      ___x_xxxxx__x___xxxxx<int>(_x_x_xxx___xx__x_x_____x, 2);
      ___x_xxxxx__x___xxxxx<bool>(_x_x_x_x_xx___xx_x____, false);
      // The starting value is computed by the XOR helper on every run of this method.
      _x_xxxxxx__x__x_xx__xxx<string>(_xxxxxxxx__xx_x__xx___x, __xxxx___x___________x_x("", "\u000BbºÙ²"));
      ___x_xxxxx__x___xxxxx<bool>(_x__xxxx_xx___x_xxxxx___, true);
      _x_xxxxxx__x__x_xx__xxx<string>(___x________x____xx_x__, null);
      ___x_xxxxx__x___xxxxx<bool>(___xxxxx_x_xx_x__x, true);
      ___x_xxxxx__x___xxxxx<___xx__x_x_xx_x___xxx___>(___x_xxx__x___x_xx_xx__x, ___xx__x_x_xx_x___xxx___.__x_xx_x_x__x__xxx_x_x_x);
      ___x_xxxxx__x___xxxxx<float>(__x__x_xx_____xxxxx_x_x, 1.2f);
      ___x_xxxxx__x___xxxxx<float>(_xxxxx__xxx_xx___x_x__xx, 1.6f);
      ___x_xxxxx__x___xxxxx<int>(_xxx_xx__xx_xx______x_x, 80);
      ___x_xxxxx__x___xxxxx<double>(_xx_x___xx__xx__x____, 5);
      ___x_xxxxx__x___xxxxx<bool>(_x__x__xx_x__x_xxx_x_xxx, true);
      ___x_xxxxx__x___xxxxx<bool>(___xxxxx_xx___x__x_x_xxx, true);
      ___x_xxxxx__x___xxxxx<bool>(_xxxxxx__xxxxx___xxxx_x_, false);
      ___x_xxxxx__x___xxxxx<bool>(_xxx__x_____xxxxx_x___x, false);
      ___x_xxxxx__x___xxxxx<bool>(__x_______x_x_x_____x__x, false);
      // Passed as the typed member, while the property reads this key as int and casts.
      ___x_xxxxx__x___xxxxx<Ixlerio.__xxx__xx_____x_x___x>(_x_x_x____xxx____x__x__x, Ixlerio.__xxx__xx_____x_x___x._x____x__xx);
      ___x_xxxxx__x___xxxxx<int>(__xx__x__xxxx_x_x_xxxx__, 75);
      ___x_xxxxx__x___xxxxx<bool>(__xxx__xx_x_xxx_x_xxxxx, false);
      ___x_xxxxx__x___xxxxx<bool>(_x_x_xx_xx_xxxx_x_xx_x, false);
      ___x_xxxxx__x___xxxxx<bool>(_x_xxxx___x__x___x__, true);
      ___x_xxxxx__x___xxxxx<bool>(__xx_xx___xx_x__xxxx__x_, false);
      ___x_xxxxx__x___xxxxx<bool>(__xxx_x_xxxx_xx_x__xxxx, false);
      // Takes the ___xx___xx___xx__x___x_ member of the first entry, so that collection must be
      // non-empty and its first entry non-null.
      _x_xxxxxx__x__x_xx__xxx<string>(_xx___xxxxxxx_xxx_xxxx_, Ixlerio.__x__x_xx__xx___x_x__xx._xx__x__xxxx___xxxxxxx_.__x__x_xxx____________[0].___xx___xx___xx__x___x_);
      ___x_xxxxx__x___xxxxx<bool>(___x_x_x_x__xxx_x_x_xx_x, false);
      ___x_xxxxx__x___xxxxx<Ixlerio.__x_x__xxx__x___x_xxxxx_>(_xx_x___xx___x___x__x, default(Ixlerio.__x_x__xxx__x___x_xxxxx_));
      ___x_xxxxx__x___xxxxx<bool>(_x_x_xx_xx__x__x___x_xx_, true);
      ___x_xxxxx__x___xxxxx<bool>(___x_x__xx_x_xxx_______, false);
      ___x_xxxxx__x___xxxxx<bool>(_xx_x_x___xx_xx_x___xx_x, true);
      ___x_xxxxx__x___xxxxx<bool>(_xx_x_xxx_xxx__x_xxxxx_x, true);
      ___x_xxxxx__x___xxxxx<bool>(_______x_x____xxxx__x_x_, true);
      ___x_xxxxx__x___xxxxx<bool>(_x___xx_____xx__xxxx__, true);
      ___x_xxxxx__x___xxxxx<bool>(_x__x_______x_x_xx___x__, true);
      ___x_xxxxx__x___xxxxx<bool>(__xxxx_x_x_x__x_xx__, true);
      ___x_xxxxx__x___xxxxx<bool>(_x_x___x___x____xxxx__x_, true);
      ___x_xxxxx__x___xxxxx<bool>(_x_x_x_x______xx___xxxxx, false);
      ___x_xxxxx__x___xxxxx<bool>(___x_x___xx_xxx_xx__x_xx, true);
      ___x_xxxxx__x___xxxxx<bool>(_x_____xxx__x_______xx__, true);
      ___x_xxxxx__x___xxxxx<bool>(____x_x_xxxxxxxx_x__xx_x, true);
      ___x_xxxxx__x___xxxxx<bool>(___xxx__xx_xx_x___xx_, true);
      ___x_xxxxx__x___xxxxx<bool>(_xx_xx_______xxxxx_xx_xx, true);
      ___x_xxxxx__x___xxxxx<bool>(_x___xxx__xx_____xxxx_xx, false);
      ___x_xxxxx__x___xxxxx<bool>(___x_x__xxxx__xx_xx___, false);
      ___x_xxxxx__x___xxxxx<bool>(_______xx_x___xxx____x_, true);
      ___x_xxxxx__x___xxxxx<bool>(_____x____x_xx_x___xx__x, true);
      ___x_xxxxx__x___xxxxx<bool>(_xx_x_x_x__x__xx___xxxx, true);
      ___x_xxxxx__x___xxxxx<bool>(_x__x_x__x_xx__x___x_x__, false);
      ___x_xxxxx__x___xxxxx<bool>(__xxxxx_xx_x_xx___x_____, false);
      ___x_xxxxx__x___xxxxx<bool>(__xxx_x__xxxxx____x_xx, true);
      ___x_xxxxx__x___xxxxx<bool>(__xx____xxxxxxx___xxx___, true);
      ___x_xxxxx__x___xxxxx<bool>(_xxx_x_xx__xxxx_x_xx_x_x, true);
      ___x_xxxxx__x___xxxxx<bool>(____xx_____x____x______x, true);
      ___x_xxxxx__x___xxxxx<bool>(_x__xxxx__xxxx__x_xxx__x, true);
      ___x_xxxxx__x___xxxxx<bool>(__xxx____xxxx_xxxx_xxx, true);
      ___x_xxxxx__x___xxxxx<bool>(__xxxx_x__xx_xxx_x__xx, false);
      ___x_xxxxx__x___xxxxx<bool>(__x___xx_x_x___x__x___x_, true);
      ___x_xxxxx__x___xxxxx<bool>(___x_xxxxxx_xx____x___x_, false);
      ___x_xxxxx__x___xxxxx<bool>(_xx_____x_x_x___x_____x, true);
      _x_xxxxxx__x__x_xx__xxx<string>(_x___xxxxx___xx__xx____x, null);
      ___x_xxxxx__x___xxxxx<WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.____xx____x__x_x____xx_x>(__xxxx__x__xx_xx_x_x___x, WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.____xx____x__x_x____xx_x.Open);
      // The starting value for the string behind __x__x_x__x_x_____xxx__x is computed by the XOR
      // helper.
      _x_xxxxxx__x__x_xx__xxx<string>(___xxxx___x____xxxxxx_, __xxxx___x___________x_x("\noxafsT", "¿:Ðo\u001C"));
      ___x_xxxxx__x___xxxxx<int>(_x_x__x__x__x____xx_xxx_, 0);
      // The elapsed-seconds key starts at 0, so _x__xx_xxx_______x__xxxx reads 0 until a
      // true-to-false transition is recorded.
      ___x_xxxxx__x___xxxxx<int>(_x____x_x_xxxx_____x_x_x, 0);
      _x_xxxxxx__x__x_xx__xxx<string>(_x_____xx_xxxxxx____xxx_, __xxxx___x___________x_x("", "?\tãÚV0\u0089¼H\u0002dr#Ì"));
      // The timed flag starts false; because the start time is held only in memory, a stored true
      // from an earlier run does not resume timing.
      ___x_xxxxx__x___xxxxx<bool>(__x_______xxxxxxx_xxx, false);
      ___x_xxxxx__x___xxxxx<bool>(___x_xx_x__x_x___xx_x_x, true);
      ___x_xxxxx__x___xxxxx<bool>(_xx_xxxxxx_x__x__x_x_x__, true);
      _x_xxxxxx__x__x_xx__xxx<string>(_x______x_xx_xxx__x_xx__, null);
      _x_xxxxxx__x__x_xx__xxx<string>(__x_xx__xxx__x_xxx__xxx, null);
      ___x_xxxxx__x___xxxxx<bool>(__x_x___xx___x_____xxx, false);
      _x_xxxxxx__x__x_xx__xxx<string>(_xxx__x_xx_x_xx_xx, null);
      _x_xxxxxx__x__x_xx__xxx<string>(___xxx___xxxxxx_x___xx, null);
      ___x_xxxxx__x___xxxxx<bool>(_xx__x_x_x__xxxx____xxxx, false);
      _x_xxxxxx__x__x_xx__xxx<string>(_xx_xxx___x__xxxx_x__x, null);
      _x_xxxxxx__x__x_xx__xxx<string>(_xx__x_x_x____x___x_x___, null);
      ___x_xxxxx__x___xxxxx<bool>(_xxx__x__x___x_x__x_xxx, false);
      _x_xxxxxx__x__x_xx__xxx<string>(_xx_x_x___xx_x__xxxx_xxx, null);
      // The caches are filled from storage only after all starting values above, so each is read
      // after its key has been given one.
      _xxx_xxxxxx_x__xx_x_x_x
        = this._____x_x_xx___x_xxx_x_<bool>(___x____xxxxxx_x__x_____);
      // Reads with the same type the cached property's setter writes, ____x___x_xxx_____xx_.
      __x_x_xxxx_x__x_xxxxx__x
        = this._____x_x_xx___x_xxx_x_<____x___x_xxx_____xx_>(___x_xxx_____xxx_xx_____);
      _x__xx_x__x______xx__
        = this._____x_x_xx___x_xxx_x_<_xxxxxxx__x__xx__x______>(____xxxxx__x_______xxx);
      __x_xxxx___x_xxx__xx_xx
        = this._____x_x_xx___x_xxx_x_<_xxxxxxx__x__xx__x______>(__x_____xx_xx_x____xxx);
      _xx__xx_x__xx_____x
        = this._____x_x_xx___x_xxx_x_<bool>(_x___xxxxxxx_x__xxx_xx_);
      ____xxx_x_x_xxx_x___x
        = this._____x_x_xx___x_xxx_x_<_____xx_x__x__xx_x__x__x>(_x__xx____xxx__xx__x__x_);
      // This cache is loaded before the static block below because _xxx_x_xx_xxxxx_xxxxxxxx,
      // copied last, returns this field.
      _x_x_x_xx_x___x__x____
        = this._____x_x_xx___x_xxx_x_<Ixlerio.__xxx__xx_xx_x___x_x_xx>(______x_xx_xx_x__xx__x_x);
      // From here on, each static on Ixlerio._x_x_x__xxxxxxx_xx_xxx__ is set from a property
      // getter, so it takes the stored value or the starting value passed in above.
      Ixlerio._x_x_x__xxxxxxx_xx_xxx__.______xx____xx____x___xx
        = ___x___xx__x_xxx___x__x_;
      // The two statics set here and in the next step both come from _x_x____x_xx___x___xxxx,
      // matching that property's setter, which writes both.
      Ixlerio._x_x_x__xxxxxxx_xx_xxx__._x_xxxxx_x___x____x_x_
        = _x_x____x_xx___x___xxxx;
      Ixlerio._x_x_x__xxxxxxx_xx_xxx__.__xx_x__x_x__xxxx__x__xx
        = _x_x____x_xx___x___xxxx;
      Ixlerio._x_x_x__xxxxxxx_xx_xxx__._x_x__x_xx__x__x__x_xx_
        = ___x_x__xxx___x___x__x_;
      Ixlerio._x_x_x__xxxxxxx_xx_xxx__._xx_xx__xx_xxxx___x__
        = __xxxxx___x_xx_______;
      Ixlerio._x_x_x__xxxxxxx_xx_xxx__._xx_xxx_xxxx____x______
        = _xxxx_x_x_x_x_xxx__x;
      Ixlerio._x_x_x__xxxxxxx_xx_xxx__.____x__xx_xxx_____xxxx_x
        = _x_x__xx_x_xx_xx__xx_x_x;
      Ixlerio._x_x_x__xxxxxxx_xx_xxx__.__xxx__xx_x___xx_xxx
        = _x_x____x__x_x___xx__x_x;
      // Set to a fixed true rather than from a property; no property of this class writes this
      // static.
      Ixlerio._x_x_x__xxxxxxx_xx_xxx__._xx_xx_x__x__xxxx_xx
        = true;
      Ixlerio._x_x_x__xxxxxxx_xx_xxx__.____xx__xxx_xx_x_______
        = _xx_______xxx_xx__x_x;
      // Set to a fixed false; like the true above, no setter here changes it afterward.
      Ixlerio._x_x_x__xxxxxxx_xx_xxx__._____x___xxx_______xxx__
        = false;
      Ixlerio._x_x_x__xxxxxxx_xx_xxx__.__x_xx__xxxx_xx__x_xx___
        = _x_x__x_xxxx__x_xx_xx_x_;
      Ixlerio._x_x_x__xxxxxxx_xx_xxx__.___x_xxx____x_xx_x__x_xx
        = __x__xx_x_xx__xx__xxxx_x;
      Ixlerio._x_x_x__xxxxxxx_xx_xxx__.____xx___xxx__x_xxx_xx__
        = _xx_x__xx_____xx__xxxxxx;
      Ixlerio._x_x_x__xxxxxxx_xx_xxx__._xx_x_x_x_x_x__x___xx
        = _xxx_x___x_x___x__x_;
      Ixlerio._x_x_x__xxxxxxx_xx_xxx__._xx___x__x_x______x_xx
        = ___x___________x__x_xxx;
      // Reads the cached field through its property, which was loaded a few steps earlier.
      Ixlerio._x_x_x__xxxxxxx_xx_xxx__._xx____x__x__x_x_xxx__x_
        = _xxx_x_xx_xxxxx_xxxxxxxx;
    }

    /// <summary>
    /// Static key strings: initializers run in text order when the type is initialized, each
    /// calling the XOR helper once. This key backs _xxxx_x_x__x_x_xxx____xx, starting value 16.
    /// </summary>
    private static readonly string ___x_______xx_xx_xx_x_x = __xxxx___x___________x_x("", "C$ÉFù\\>");
    /// <summary>
    /// Key for the double __xx__x______x_x_xx__x__, starting value 0.78.
    /// </summary>
    private static readonly string _x_x_xx_xxxx__xx__xx__x_ = __xxxx___x___________x_x("#(\u0004\u000E\n\u0004\u0018êè÷ê\u008EÉÁÁÙ°¹¸¢º", "\u0098`ãvá\u0013í(u");
    /// <summary>
    /// Key for _____x___x_x__xx_xxxx___, starting value false.
    /// </summary>
    private static readonly string _xxxxx__xx__x_x__x_xxx_x = __xxxx___x___________x_x("ûàüÆÂÜÐÒ\u00A0¯¢ö¾\u0085\u0099\u009D\u008Db~tt~UYWI'($2:\u0011\u0004\u001C\u000Fæàû", "·\u0080oã\n[£\u0098×/ïcF4");
    /// <summary>
    /// Key for the timed flag ___xx___xxx____xx_xx__x, starting value false.
    /// </summary>
    private static readonly string __x_______xxxxxxx_xxx = __xxxx___x___________x_x(" 8?:4\u0007\n\u0006\u0010ïé\u00A0üïÑßßÖÖ¨ª", "Ø\u0004A#nåý");
    /// <summary>
    /// Key for ____x__x________xx, starting value true.
    /// </summary>
    private static readonly string ___x_xx_x__x_x___xx_x_x = __xxxx___x___________x_x("kahsONUO+&>y-\u0010\u001E\u0005\u0013÷íëûôÊÂßØ¬³§¸¹", "ÍAÊÏn\u0018\u0002÷");
    /// <summary>
    /// Key for __xx_x___xxx__x_xx_x___x, starting value true.
    /// </summary>
    private static readonly string _xx_xxxxxx_x__x__x_x_x__ = __xxxx___x___________x_x("", "\u00ADOÀ£Þ£Ñ{Áë");
    /// <summary>
    /// Key for _x__xxxxxx_____x_x_xxx_x, starting value true.
    /// </summary>
    private static readonly string _x__xxxxxxx_x__xxxx_xxx_ = __xxxx___x___________x_x("ÍÃÊ\u00AD¡¬·©\u008D\u0084\u009C×egi\u007FqAXWX2$&0/", "\nY\u0082ÆIÂÚ\u0019\u0008»£Uáø");
    /// <summary>
    /// Key for __xxx__x__x__xx___xx_, whose starting value comes from the static
    /// __xx____xxxxx_xx_xx__x__.
    /// </summary>
    private static readonly string _xx_xx____xx___xxxxxx_x_ = __xxxx___x___________x_x("åûâõÉÄÏÁÕ¬¤ÿ¼¾\u0094\u0086\u0099\u0094go", "÷M6\t\u0015\u0086\u00AD9¿ö");
    private static readonly string _x_xxxxx_xx__xxx___x_xx = __xxxx___x___________x_x("`x\u007FztGJFP/)`4)\u0017\u0005\u0015\u0019\ríàûÿÇ", ")ëM\u009E2û\u009EÉÉ½i¬");
    private static readonly string _____x_x_____xx__x_ = __xxxx___x___________x_x("", "\u0089©S41H.÷");
    /// <summary>
    /// Key holding whole elapsed seconds, written only by the setter of ___xx___xxx____xx_xx__x.
    /// </summary>
    private static readonly string _x____x_x_xxxx_____x_x_x = __xxxx___x___________x_x("\u001EöýøòÁÈÄÞÑ«â¿»\u0092\u009C\u009D\u0083\u0093qe~\u007FRMLYS 8", "ÓGL\u0018È4×ÛÑ[");
    /// <summary>
    /// Key for the int ______x___x__xx_x___, starting value 0.
    /// </summary>
    private static readonly string _x_x__x__x__x____xx_xxx_ = __xxxx___x___________x_x("ßµ¼¿³\u0082\u0089\u009B\u009F\u0092k\"`yIMBWK!9!0\u000F\t", "");
    /// <summary>
    /// Key for the string _x__xxx_xx_xxxxxxxx____x, whose starting value also comes from the XOR
    /// helper.
    /// </summary>
    private static readonly string _x_____xx_xxxxxx____xxx_ = __xxxx___x___________x_x("xPWB\\_\">871H\0\u001D\u0015ãùàáû×ßÚÕ¯", "");
    /// <summary>
    /// Key for the string __x__x_x__x_x_____xxx__x.
    /// </summary>
    private static readonly string ___xxxx___x____xxxxxx_ = __xxxx___x___________x_x("", "");
    /// <summary>
    /// Key for ____xx_x__x_x_xx______x_, starting value null.
    /// </summary>
    private static readonly string _x______x_xx_xxx__x_xx__ = __xxxx___x___________x_x("\röîôüÒÂÀÖÙ°ä¤«º\u0094\u008F\u0086\u009AjduykGI]I'*$8,\u001C", "");
    private static readonly string __x_xx__xxx__x_xxx__xxx = __xxxx___x___________x_x("", "");
    private static readonly string __x_x___xx___x_____xxx = __xxxx___x___________x_x("diGOUE[+/6)O\u001D\u001C\u0013\röäêà", "U$±èH'LÖy\u0091=³²");
    private static readonly string _xxx__x_xx_x_xx_xx = __xxxx___x___________x_x("", "");
    private static readonly string ___xxx___xxxxxx_x___xx = __xxxx___x___________x_x("ôù÷ÿÅÕËÛß¦¹ÿ¨\u00AD\u0089\u0095\u008D\u008Blxe", "µSJ1x©\u0085\u0086");
    private static readonly string _xx__x_x_x__xxxx____xxxx = __xxxx___x___________x_x("ÛÀÜ¦¢¼°²\u0080\u008F\u0082ÖpuameB_EPZ(9=8\u0003\u001D\u0019\u0018\u0010÷éâïÈÚÊÒ", "\u0095÷Á\\Fß");
    private static readonly string _xx_xxx___x__xxxx_x__x = __xxxx___x___________x_x("õþöüÄÚÊØÞ¡¸ü©\u0092\u0088\u0096\u008C\u0089wn`wAJK", "ñ¡»6f\u0087hL");
    private static readonly string _xx__x_x_x____x___x_x___ = __xxxx___x___________x_x("R[UQ[7)=9\u0004\u001BA\u0006\u000FëóëéÁÔÝÂÓ±®", "0W£ö÷NÝî\u0008.¯\u00A0é#");
    private static readonly string _xxx__x__x___x_x__x_xxx = __xxxx___x___________x_x("384>:\u0014\u0008\u001A\u0018çú¾âíÀÏÆÉµ§¢¹\u00AD\u0081\u0085\u0093\u0090`xf}x]", "");
    private static readonly string _xx_x_x___xx_x__xxxx_xxx = __xxxx___x___________x_x("", "CÛÄÍoÈ<a");
    private static readonly string _xx_____xx___x____x_____ = __xxxx___x___________x_x("", "");
    /// <summary>
    /// Key for the mirrored string ___x___________x__x_xxx.
    /// </summary>
    private static readonly string __xxxxx__x__xxx_xx_xx__ = __xxxx___x___________x_x("", "\u0018óÕ\u00821¨\"~");
    /// <summary>
    /// Key for __x__xxx___x_x_x__xxx_, whose starting value is the first entry of a collection on
    /// another type.
    /// </summary>
    private static readonly string __x__xx__xxx____xx_x__x = __xxxx___x___________x_x("", "");
    /// <summary>
    /// Protected, so derived types can reach this key.
    /// </summary>
    protected static readonly string _________x____xxxx__xxx_ = __xxxx___x___________x_x("", "");
    /// <summary>
    /// Key for ___x__x___x__x_______x_.
    /// </summary>
    private static readonly string __x________x___x__xx_x = __xxxx___x___________x_x("", "");
    /// <summary>
    /// Key for _x_xx_____x_x_xxx_xx_x_x, starting value true.
    /// </summary>
    private static readonly string __x_________x_xxxx_x_xx = __xxxx___x___________x_x("", "&fhYàôI3ha\u0018#\u0083");
    private static readonly string ___xxxxx_x_xx_x__x = __xxxx___x___________x_x("ñÉÙÑÈ§\u00AD¹£±\u0097Â\u0080\u0092m~gxlAO\\O/<", "ï«`££Ú½\u009ATþ÷");
    private static readonly string _x_xx__xx_x_____x_x___xx = __xxxx___x___________x_x("u~v|DZJX^!8|8\u0015\u0013\u0001\u0016\u001DóãåùóÏ×Ñ", "f±Á+lªþb\u0001");
    /// <summary>
    /// Key for the float _____xxxx_xx__xxx, starting value 0.5f.
    /// </summary>
    private static readonly string ______xx________xxxx__ = __xxxx___x___________x_x("", "øõ¨;\\þ\u0008¬ÆÓm.");
    private static readonly string ___xxxxxx__xxx_x__x_x_xx = __xxxx___x___________x_x("\u001C\u0001\u001FçíýóóÇÎÁ\u0097³¯¡¢½\u0097\u009E\u0090\u009Bhjk{hPKBTV59", "");
    private static readonly string _x__xxx_x___xx__x_xx_x_x = __xxxx___x___________x_x("", "½mT8À");
    private static readonly string _x__xx__xxxxxxxxx_x_xxx = __xxxx___x___________x_x("ÝÆÞ¤¬¢²°\u0086\u0089\u0080Ôqa\u007F`sJHZ\\(+.\"4\u000B\u0005\u0016\u0018ôâúüñÆÃßÔÖµ¹", "");
    /// <summary>
    /// Key behind the cached _x_xx___x_xxxx__xxxxxxx, starting value false.
    /// </summary>
    private static readonly string _x___xxxxxxx_x__xxx_xx_ = __xxxx___x___________x_x("FO!-7+\u0005\t\r\u0010\u000F\u00ADùù÷èÊÌÖÞ®¯¿¥¿\u0086\u0098\u009A\u008Cg}xxkBDG", "{?¶Ä");
    private static readonly string _xxxxxx___xx_xx_x_x__x = __xxxx___x___________x_x("", "\u0096\u0006Õ{ê¾¬F");
    private static readonly string ___xxxx_x_x_xx_x__xx_x_ = __xxxx___x___________x_x("ØÝÓÛ¡¹··\u0083\u0082\u009DÛ\u009Dh|s`STFZK7\">-8\u000E\u0019\u001B\tîàþüðÄÁÖÕ¯\u00AD¹³³\u0090", "");
    /// <summary>
    /// Key for the float _____xxx_xx____x___xxxx_, starting value 0f.
    /// </summary>
    private static readonly string __x__x__x_xx___xx__xxx = __xxxx___x___________x_x("ÂË¥¡«§¹\u008D\u0089\u0094\u008B.sfziDBEKO'.=5\u0005", "ÎÝ\u008BzW\u0095È.");
    /// <summary>
    /// Key for ___xx_xx_x__xx_x__xx_xx, starting value false.
    /// </summary>
    private static readonly string ___x_x__x____xxx_xxxxxx_ = __xxxx___x___________x_x("\u0083\u0088goue{KOVIo& \"8\u0017\u0002\u001C\u001DéäïáóÑ", "");
    private static readonly string __xxx______x_x__xx_xx = __xxxx___x___________x_x("", "");
    /// <summary>
    /// Key for _xx_x_xx_x__x_x_x____xx, starting value false.
    /// </summary>
    private static readonly string ____x__________xxx____xx = __xxxx___x___________x_x("ÑÚÊÐØ¶®¼º\u0085\u0094À\u0090\u008AaefjIIJ\\_\">>*", "|Í\u001D:èÙY5\u001Böp");
    /// <summary>
    /// Key for ____x__x___x___x_x__x_, starting value true.
    /// </summary>
    private static readonly string ___x___x__x__xxxxxx_x_x = __xxxx___x___________x_x("¸½³»\u0081\u0099\u0097\u0097bm|8hWNQV-7/6(\u0017\u0005\u001E\u0014\u001DçÿçýÍÛÞØÊ\u00A0¿", "");
    private static readonly string _xxxx______x____x_x_xx_ = __xxxx___x___________x_x("", "r\u008CøÆ@J³\u0091");
    private static readonly string _x__xx___xxxxx____x_x___ = __xxxx___x___________x_x("]F^$,\"20\u0006\t\0TòààáîÍÉÞÐ®\u00A0½", "\\Ï\"ÞÈ·)\u0008U");
    /// <summary>
    /// Key behind the cached _x_x_x_x_x_x__x___xx____, starting value true.
    /// </summary>
    private static readonly string ___x____xxxxxx_x__x_____ = __xxxx___x___________x_x("", "");
    private static readonly string _____x_x______x___xxx_x = __xxxx___x___________x_x("DI'/5%;\u000B\u000F\u0016\t¯ÿêóö×ßÓË´´¡»±\u008C\u0084\u0095\u0099y", "\u0089Å¼(\u0083");
    /// <summary>
    /// Key behind the cached ____xxxxxxx_xxxxx__xx_xx.
    /// </summary>
    private static readonly string ___x_xxx_____xxx_xx_____ = __xxxx___x___________x_x("", "ýZ´\\\u0002%.Å\u0087ø");
    /// <summary>
    /// Key behind the cached _xx_x__xx_xx___x_____x_x.
    /// </summary>
    private static readonly string ____xxxxx__x_______xxx = __xxxx___x___________x_x("\u0006\u000Fáí÷ëÅÉÍÐÏí¾°¿¯\u0094\u0088\u0087\u009Em~plvIC", "Ù¹=¥ç\u0094");
    /// <summary>
    /// Key behind the cached __x___x_x__xx_____xxx_x.
    /// </summary>
    private static readonly string __x_____xx_xx_x____xxx = __xxxx___x___________x_x("\u008Bqow}mCCW^1g$69\u000C\u000F\u001C\u0014ñúêåøÊßÓÍ©¨\u00A0", "HV\u0093É!»i·");
    /// <summary>
    /// Key behind the cached _xxx___x__xxx_xxxx__xx.
    /// </summary>
    private static readonly string _x__xx____xxx__xx__x__x_ = __xxxx___x___________x_x("¸½³»\u0081\u0099\u0097\u0097bm|8sK_WJ-\" !5\u000C\u0004\u0014\u001C\u000BîâáüÊÝÞÖÓ\u00A0¿", "0\u001FÎª67");
    /// <summary>
    /// Key behind the cached and mirrored _xxx_x_xx_xxxxx_xxxxxxxx.
    /// </summary>
    private static readonly string ______x_xx_xx_x__xx__x_x = __xxxx___x___________x_x("", "Dm\u0098üÃ");
    private static readonly string _xx____xx__xxxxxxxx__x__ = __xxxx___x___________x_x("¿¤¸\u0082\u008E\u0080\u009Cokje3@DEW,(/1;\u0011\u000B\u0007\u0011\u000Bçÿç", "°nëÄ\u0016");
    /// <summary>
    /// Key for the int ___xx__xx_x_x_xx_x_x___, starting value 0.
    /// </summary>
    private static readonly string ___xx___xxxxxx_x_x___x_x = __xxxx___x___________x_x("05+39\u0011\u000F\u001F\u001B\u001Aõ£ãúÌÍÕÅÚ\u00A0\u00A0²£", "\u0091ryÂØ1");
    private static readonly string _xxx_xxx__x_xxx__x__x_x_ = __xxxx___x___________x_x("öÿñýÇÛÕÙÝ\u00A0¿ý¨\u0084\u0098\u0083\u0097\u009E`yav", "");
    private static readonly string _xx_x__x___xx_xxx__xxxx = __xxxx___x___________x_x("âëÅÁËÇÙ\u00AD©´«ñ\u0096\u008C\u0087\u008Ff}xlwIX@]-;=6*\u0011\u0005\u001D\u001D", "¥¼¥¥®©");
    private static readonly string _____xxx_x____x_x_____x_ = __xxxx___x___________x_x("iRBHPN&$2=,H\u001D\u0015\u0008öìçþêÍÃÆÎ¢§£¹¯\u0097", "\u000Eôµ³ã-GÍ");
    /// <summary>
    /// Key read as int by _x_xx__xx_xx__x__x_xxx__, starting value 2.
    /// </summary>
    private static readonly string _x_x_xxx___xx__x_x_____x = __xxxx___x___________x_x("", "");
    private static readonly string _x_x_x_x_xx___xx_x____ = __xxxx___x___________x_x("enFLTJZ(.1(L\u001C\u0003\u0012\u001DðÿçõÌÌÎÂØ¢¤\u00A0´\u0081\u0093", "\u0084WÕc\u0081");
    /// <summary>
    /// Key for the string _x_xxx____x__xxx_x____x_.
    /// </summary>
    private static readonly string _xxxxxxxx__xx_x__xx___x = __xxxx___x___________x_x("\u000Cñï÷ýíÃÃ×Þ±ç³¢\u00AD\u0091\u0083\u009E\u009Ec}uqqWARN", "");
    private static readonly string _x__xxxx_xx___x_xxxxx___ = __xxxx___x___________x_x("", "Ów²Þc¬·v¼ ");
    private static readonly string ___x________x____xx_x__ = __xxxx___x___________x_x("Ì±¯·½\u00AD\u0083\u0083\u0097\u009Ep$u}yGXXO/&&28\u000C\0\u0016\u001CîäëóïÐÊÀÞ¥³", "=ª\u0005Ï²ç\u0093ëæ");
    /// <summary>
    /// Key for the mirrored float ___x___xx__x_xxx___x__x_, starting value 1.6f.
    /// </summary>
    private static readonly string _xxxxx__xxx_xx___x_x__xx = __xxxx___x___________x_x("ýæþÄÌÂÒÐ¦©\u00A0ô\u008F\u0087\u009B\u0093\u008E`a|pH[FLX", "");
    /// <summary>
    /// Key for the int _xx___x___x_xx__x__x_x_, starting value 80.
    /// </summary>
    private static readonly string _xxx_xx__xx_xx______x_x = __xxxx___x___________x_x("\röîôüÒÂÀÖÙ°ä¿·«\u0083\u009E\u0095\u008FwkrprCC@]-'$$7\u001F\t", "\u009C\t*\u00ADÅ");
    /// <summary>
    /// Key for the double _xxxxx_xx_xxx_____x___, starting value 5.
    /// </summary>
    private static readonly string _xx_x___xx__xx__x____ = __xxxx___x___________x_x("", "");
    private static readonly string _x__x__xx_x__x_xxx_x_xxx = __xxxx___x___________x_x("", "¡|È`¬\u0002]");
    private static readonly string ___xxxxx_xx___x__x_x_xxx = __xxxx___x___________x_x("M6.4<\u0012\u0002\0\u0016\u0019ð¤ÿ÷ëÃÞÑÃ²¦¢£ª\u008D\u0083\u0086\u009Dj}|v|@@@", "ùY*ÊXÛ");
    private static readonly string _xxxxxx__xxxxx___xxxx_x_ = __xxxx___x___________x_x("", "");
    private static readonly string _xxx__x_____xxxxx_x___x = __xxxx___x___________x_x("PUKSY1/?;:\u0015C\u001A\u0014öìãòæÕÃÁÎ¶\u00AD\u00AD¢µ\u008B\u009E\u0095\u0091u}}zn", "");
    private static readonly string __x_______x_x_x_____x__x = __xxxx___x___________x_x("Í¶®´¼\u0092\u0082\u0080\u0096\u0099w%|vTB]PD3%#,9\t\u001F\u0017\u001EõáùãûÕÍÔß", "");
    /// <summary>
    /// Key read as int by _xx_x__xxxx_xx_x___xx_xx.
    /// </summary>
    private static readonly string _x_x_x____xxx____x__x__x = __xxxx___x___________x_x("", ":sCZ»©[GrpÇ");
    /// <summary>
    /// Key for the int _xxx_x__x_x_xx_xx_xx___, starting value 75.
    /// </summary>
    private static readonly string __xx__x__xxxx_x_x_xxxx__ = __xxxx___x___________x_x("", "W\u00A09\u001EUÇB\"\u009F");
    private static readonly string __xxx__xx_x_xxx_x_xxxxx = __xxxx___x___________x_x("*\u0013\r\t\u0013\u000FáåñüÓ\u0089ÀÚÈ¦¹´\u00A0¯\u0089\u009F\u0080\u008BbmtvjKOQI$&?#;\u0017", "");
    private static readonly string _x_x_xx_xx_xxxx_x_xx_x = __xxxx___x___________x_x("R[UQ[7)=9\u0004\u001BA\u0018\u0012ðîáüØ×ÁÇÈ\u00A0¥¿®º\u0094\u0099\u0080\u0094`e|upH@UI)", "\u0085\u0099[§!«áÃÜ¡@");
    private static readonly string _x_xxxx___x__x___x__ = __xxxx___x___________x_x("", "\u0002î²>ÅË¬ÇÓ^");
    private static readonly string __xx_xx___xx_x__xxxx__x_ = __xxxx___x___________x_x("ÕÞÖÜ¤ºª¸¾\u0081\u0098Ü\u0097n|jex\\[]K4*;9(\n\u001E\u0019\u0017\náåàïÃËÜÒÑ£¯¼´\u0095\u008D\u0081\u0082\u008E", "æ?í\u0091¨¸");
    private static readonly string __xxx_x_xxxx_xx_x__xxxx = __xxxx___x___________x_x("iRBHPN&$2=,H\u0003\u001B\u000FçúõïîÊÞÇÔ¤¿¿·º\u0081\u008D\u009D\u008Bdil~iLDG^(3", "\u0083\u0011Ð³¢·'³");
    /// <summary>
    /// Key for the string ___xxx__x____x_xxxx_x_.
    /// </summary>
    private static readonly string _xx___xxxxxxx_xxx_xxxx_ = __xxxx___x___________x_x("úãýùÃßÑÕ¡¬£ù°\u008A\u0098\u0096\u0089gq`xlQ\\R]$;&,8", "`yCm");
    private static readonly string ___x_x_x_x__xxx_x_x_xx_x = __xxxx___x___________x_x("O4(2>\u0010\u000C\u001E\u0014\u001Bö¢ýõÕÍÜÓÅ´¤\u00A0\u00AD\u0090\u0086\u0089\u0090\u0093vbwwTFZ\\S-&06;\u0015\u000E\u0015\u000Bç", "WúÐ\u001CÄH7\r\nV");
    private static readonly string _x_x_xx_xx__x__x___x_xx_ = __xxxx___x___________x_x("ñúêðøÖÎÜÚ¥´à´²\u008A\u0087\u0090\u008Ced{goLX", "\u0093©0\u0014_5");
    private static readonly string _______x_x____xxxx__x_x_ = __xxxx___x___________x_x("J3-)3/\u0001\u0005\u0011\u001Có©ìùõÍÁÒÍÍµ¢¦", "Xh´Äs%");
    private static readonly string _____x____x_xx_x___xx__x = __xxxx___x___________x_x("I2\"(0.\u0006\u0004\u0012\u001D\u000C¨ãûïÇÚÙÙÝ©¹·¿\u0095\u0081\u009B\u009A\u0098jbvbQG]B", "º\u0013¹±_¶\u001BØ6\u0004ùIr\u007Fè>\u000C");
    private static readonly string _xx_x_x_x__x__xx___xxxx = __xxxx___x___________x_x(".\u0017\t\u0015\u001Fóíáõø×\u0085ÜÖ´¢½¼²\u0080\u0086\u0084\u009CekowyOE_]G6\"&/", "");
    private static readonly string _x__x_x__x_xx__x___x_x__ = __xxxx___x___________x_x("ÕÞÖÜ¤ºª¸¾\u0081\u0098Ü\u0097n|jetJH^L$\"/!(\u0002\t\u0019\u0015\u001AèùçôÌÌÈÇÑ·¸", "");
    private static readonly string __xxxxx_xx_x_xx___x_____ = __xxxx___x___________x_x("³¸´¾º\u0094\u0088\u009A\u0098fy?vpRHGR,*<\":\0\0\u001A\u0014êûîøùÉÎÜÍ©¨\u00A0¦³\u008D\u008F\u0089\u0088ouz", "");
    private static readonly string _x_x___x___x____xxxx__x_ = __xxxx___x___________x_x("", "·\u0004%Þ");
    private static readonly string _x_x_x_x______xx___xxxxx = __xxxx___x___________x_x("õþöüÄÚÊØÞ¡¸ü·\u008F\u0093\u008B\u0086\u0095jh~lDBbT^&&", "Uâª¢M\u00067E");
    private static readonly string ___x_x___xx_xxx_xx__x_xx = __xxxx___x___________x_x("ûàüÆÂÜÐÒ\u00A0¯¢ö±\u0089\u0099\u0091\u0088oc\u007FslCAQX6(4=?\u0006\t\u001D\u000Eõí÷â", "FÔ¬ÃØ");
    /// <summary>
    /// Key for _xxx_x__xxx_xx_xx__x_xx.
    /// </summary>
    private static readonly string ___x_xxx__x___x_xx_xx__x = __xxxx___x___________x_x("", "");
    private static readonly string _x_____xxx__x_______xx__ = __xxxx___x___________x_x("\u0086\u008F`jvhDFLSNj%=-\u0005\u0014\u0007\u001B\u001FïÿõýþÒÙÕØª¤µ¹ª\u0096", "6Ão\u008D");
    private static readonly string ____x_x_xxxxxxxx_x__xx_x = __xxxx___x___________x_x("¾§¹\u0085\u008F\u0083\u009Dndkf2MEE]L/#77\u0017\r\u0015\u001A\u001FõüöþÍÁÁÝÎ", "åã#á\u001A\rAÔÝá");
    private static readonly string ___xxx__xx_xx_x___xx_ = __xxxx___x___________x_x("", "\u001Er\u0010AçN");
    private static readonly string _xx_xx_______xxxxx_xx_xx = __xxxx___x___________x_x("YBRX >64\u0002\r\u001CX\u0013ëÿ÷êÉÉÍÙÉ§¯¤¶³\u008F\u0083\u009F\u009EggtvkOBZH", "Yf\u0014UoÀZÐ[");
    private static readonly string _x___xxx__xx_____xxxx_xx = __xxxx___x___________x_x("FO!-7+\u0005\t\r\u0010\u000F\u00ADäþìúÕÂÄÞ¬¨¤£¿\u0086\u0084\u009E\u009Fl}cxpF@ZY*", "ÂÅ¥\u0008tC©C,\u00ADvabö");
    private static readonly string ___x_x__xxxx__xx_xx___ = __xxxx___x___________x_x("U^V\\$:*8>\u0001\u0018\\\u0017ïóëæóÖÞÝÑÑ£¯¦º\u008B\u0087\u009C\u009E\u0090m~", "");
    private static readonly string _______xx_x___xxx____x_ = __xxxx___x___________x_x("òûõñû×ÉÝÙ¤»á¸²\u0090\u008E\u0081\u008ColjdqMEWW/),'=\n\u0004\u001D\u0011\u0011íþ", "");
    private static readonly string __xxx_x__xxxxx____x_xx = __xxxx___x___________x_x("9\"28\0\u001E\u0016\u0014âíü¸íÖÎÄÜ®³¹¼¸\u008C\u009D\u0090\u0096dh|etBD", "");
    private static readonly string __xx____xxxxxxx___xxx___ = __xxxx___x___________x_x("¹¢²¸\u0080\u009E\u0096\u0094alc9nWIE_/< $-\u000C\n\u001C\u0011åæêðî", "R93\u000B\u000Bµ");
    private static readonly string _xxx_x_xx__xxxx_x_xx_x_x = __xxxx___x___________x_x("SXT^Z4(:8\u0007\u001A^\u0004\u0013äþçëÔÇÛÓÎ", "Vf³²r\u008C");
    private static readonly string ____xx_____x____x______x = __xxxx___x___________x_x("Ë°¬¶²¬\u0080\u0082\u0090\u009Fq'brpDAZT&$&86\u0017", "¹X_JÆ\u009CDò6");
    private static readonly string _x__x_______x_x_xx___x__ = __xxxx___x___________x_x("~gyEOC]Q%('u\n\0\u0014\u0012\u0010êøöéÒÑÜÂØ©¿³¾\u0093", "ÊL\u0008îÖÞc\u008EÝS");
    private static readonly string __xxxx_x_x_x__x_xx__ = __xxxx___x___________x_x("øýóûÁÙ××£¢½û´\u008A\u008E\u0094\u0096oskfoZYE]R2,3(\u0015\u0001\u0015\u0019\nüüúôÆ", "¥Ön\u009Dë(ð\u001F\"\\");
    /// <summary>
    /// Key for the float _xxxx_xxx________xx_xx_, starting value 1.2f.
    /// </summary>
    private static readonly string __x__x_xx_____xxxxx_x_x = __xxxx___x___________x_x("", "¬£'y\tê");
    private static readonly string ___x_x__xx_x_xxx_______ = __xxxx___x___________x_x("\u009D\u0086\u009Eeoc}qEHG\u00157:5\"0\u0001\t\u0001\tâçýóûËÙÛÍ¡«§¶¯\u0097\u008B\u0096", "\u0007\u00AD\u000C-S©KÛÉ");
    private static readonly string _xx_x_x___xx_xx_x___xx_x = __xxxx___x___________x_x("\\A_'-=33\u0007\u000E\u0001WóïáâðÊÄÚÌÞ´ª±¯\u0092\u0086\u0080\u0082\u008Eqdz\u007FM^", "\u00AD\u0085»=M>ë\u000EÙMJ$e®\u0007ó\u0013");
    private static readonly string _xx_x_xxx_xxx__x_xxxxx_x = __xxxx___x___________x_x("ÕÞÖÜ¤ºª¸¾\u0081\u0098Ü\u008Bd{{yoAE]M%4- .\u0010\u0005\u0003\u0019\u0011âþ÷éÍÅÜ", "");
    private static readonly string _x___xx_____xx__xxxx__ = __xxxx___x___________x_x("ûàüÆÂÜÐÒ\u00A0¯¢ö·\u008F\u008A\u009C\u0097jmylsOCQH-'88(\0\u001E", "´~\u000FI+b");
    /// <summary>
    /// Key for _x_xx____xxx___x_xxxxxx, starting value default(T).
    /// </summary>
    private static readonly string _xx_x___xx___x___x__x = __xxxx___x___________x_x("qzjpxVN\\Z%4`;3\u0017\u000F\u0002\u0014\u001Eÿâáï", "^bøGÆÂ\u007F!Ê");
    private static readonly string _x__xxxx__xxxx__x_xxx__x = __xxxx___x___________x_x("", "");
    private static readonly string __xxx____xxxx_xxxx_xxx = __xxxx___x___________x_x("Ë°¬¶²¬\u0080\u0082\u0090\u009Fq'qbjJ\\_[8%*24\u0005", "");
    private static readonly string __xxxx_x__xx_xxx_x__xx = __xxxx___x___________x_x("ÙÂÒØ\u00A0¾¶´\u0082\u008D\u009CØ\u0099jyqvDKC_^/&3!\t\n\u0007\u000F\u0019ðúýýç", "");
    private static readonly string __x___xx_x_x___x__x___x_ = __xxxx___x___________x_x("´¹·¿\u0085\u0095\u008B\u009B\u009Fax<|MFGY]-.!00\u0008\u0008\u001A\u000EïëõåìÀÏÜÝ¯¡»¿²\u008A", "");
    private static readonly string ___x_xxxxxx_xx____x___x_ = __xxxx___x___________x_x("@E[#)!?\u000F\u000B\n\u0005SíåáüÒÓÂÜÒ¨¿¡·±\u0083\u0095\u0080\u0089bie{wOAPO*&%06\u0011", "\u001FæHáÄL");
    private static readonly string _xx_____x_x_x___x_____x = __xxxx___x___________x_x("nWIU_3-!58\u0017E\u001A\u0010äâþçõÕËÅÝÝ§®¿·\u008B\u0087\u009B\u0084", "");
    /// <summary>
    /// Key for the string _xx__x_xxxxxx_x__x__x, starting value null.
    /// </summary>
    private static readonly string _x___xxxxx___xx__xx____x = __xxxx___x___________x_x("|a\u007FGM]SS'.!w\u0001\u000E\t\u0010\u0012æøðìöÉÃØÚ¬®¥¶¹\u0080", "\rà\u000C\u0012áþïÏ\r¥");
    /// <summary>
    /// Key for ___xxx_xxx_x_x_x_x___, starting value Open.
    /// </summary>
    private static readonly string __xxxx__x__xx_xx_x_x___x = __xxxx___x___________x_x("", "ÏÀªºË\u0001\u008D");
    /// <summary>
    /// Public and mutable; it is read only as the starting value of _xx_xx____xx___xxxxxx_x_, so
    /// setting it matters only before __x___xxx_x_x___x_x_xx_x runs.
    /// </summary>
    public static bool __xx____xxxxx_xx_xx__x__ = false;
  }
}
