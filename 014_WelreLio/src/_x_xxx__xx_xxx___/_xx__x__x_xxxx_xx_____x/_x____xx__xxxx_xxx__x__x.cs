/*
 * Records two ordered lists of MethodLine entries under a fresh Guid, along with a text id built
 * from a template and arguments that can be rebuilt later. Generic methods add entries to one list
 * or the other, with their type argument limited by the same where clause. Another recording can
 * be merged in by appending both of its lists and combining its extra object with this one's. The
 * lists are exposed only as lazily yielded sequences, so outside code can read entries but not add
 * or remove them.
 */
namespace WelreLio._x_xxx__xx_xxx___._xx__x__x_xxxx_xx_____x;

#pragma warning disable CS1591
public sealed class _x____xx__xxxx_xxx__x__x {

  /// <summary>
  /// Entries added by the first pair of overloads.
  /// </summary>
  private readonly List<MethodLine> __xx__x__xxxx__x__x___x_ = new ();
  /// <summary>
  /// Entries added by the second pair of overloads.
  /// </summary>
  private readonly List<MethodLine> _x_xxx__xx_xx__xxxx_x_x_ = new ();

  public Guid __x_xx_x__x_xxxx___x { get; } // An id that identifies this 'recording', ie a trail a bunch of commands

  public string _____xxxxx__x__xx_xx_x { get; set; } // An id used to determine if replaying a recording is possible
  /// <summary>
  /// The template passed to the constructor; unlike the id text, it is not changed when the id is
  /// rebuilt.
  /// </summary>
  public string _x_x_x______x_x___x_xxx { get; }
  /// <summary>
  /// Yields the first list one entry at a time; because enumeration is lazy, adding to this
  /// recording while a caller iterates makes the List enumerator throw InvalidOperationException.
  /// </summary>
  internal IEnumerable<MethodLine> _xxx___xxxxx_x_xxx__xx_ {
    get {
      foreach(var _xx_x__x_xx___xx__x_x in __xx__x__xxxx__x__x___x_) {
        yield return _xx_x__x_xx___xx__x_x;
      }
    }
  }
  /// <summary>
  /// Same lazy view, over the second list.
  /// </summary>
  internal IEnumerable<MethodLine> _xx__x_x_x____xxxx__xx_ {
    get {
      foreach(var _xx_x__x_xx___xx__x_x in _x_xxx__xx_xx__xxxx_x_x_) {
        yield return _xx_x__x_xx___xx__x_x;
      }
    }
  }

  /// <summary>
  /// Created empty in the constructor and combined with the other recording's value during a merge.
  /// </summary>
  public _xx_____xxxxxxx__xxxx_x _x_xxxx___xx_xx_xx_xxx_x { get; }

  /// <summary>
  /// Each new recording gets a fresh Guid, so two recordings built from the same template still
  /// have different identities.
  /// </summary>
  public _x____xx__xxxx_xxx__x__x(string ___x____xxx_xxxxx_xx_xx_, params string[] args) {
    __x_xx_x__x_xxxx___x = Guid.NewGuid();
    _x_xxxx___xx_xx_xx_xxx_x = new ();
    // The id text is built from the template and arguments through GetText.
    _____xxxxx__x__xx_xx_x = _xx___x_xx__x__xx_xxxxx_.GetText(___x____xxx_xxxxx_xx_xx_, args);
    _x_x_x______x_x___x_xxx = ___x____xxx_xxxxx_xx_xx_;
  }

  /// <summary>
  /// Replaces only the id text; the Guid, the template and both lists stay as they are.
  /// </summary>
  public void _x_xx_x___xx_xxx___x_x_(string _xxx_xxxxx_xxxx___xxx, params string[] args) {
    _____xxxxx__x__xx_xx_x = _xx___x_xx__x__xx_xxxxx_.GetText(_xxx_xxxxx_xxxx___xxx, args);
  }

  /// <summary>
  /// Appends to the first list an entry built from this recording, the item and the second
  /// argument; the overload below passes one more object.
  /// </summary>
  public void __xxx_xx__xxxx______xxxx<T>(T _xxxxxx__xxxxxxx_x_xx_x_, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xx_____x__x_xx__x_xx__ _x_xxxxxxx___x__x_x____)
    where T : WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xxx_xx________xx_x__xx
  {
    __xx__x__xxxx__x__x___x_.Add(MethodLine.__xx____x___xx_x__xx___x(this, _xxxxxx__xxxxxxx_x_xx_x_, _x_xxxxxxx___x__x_x____));
  }

  public void __xxx_xx__xxxx______xxxx<T>(T _xxxxxx__xxxxxxx_x_xx_x_, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xx_____x__x_xx__x_xx__ _x_xxxxxxx___x__x_x____, object ___x_xx____xx_x_____xxx_)
    where T : WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xxx_xx________xx_x__xx {
    __xx__x__xxxx__x__x___x_.Add(MethodLine.__xx____x___xx_x__xx___x(this, _xxxxxx__xxxxxxx_x_xx_x_, _x_xxxxxxx___x__x_x____, ___x_xx____xx_x_____xxx_));
  }

  /// <summary>
  /// Counterpart of the methods above for the second list.
  /// </summary>
  public void _xxxx_xxxxx__xxx_xx_____<T>(T ____x_xxxxxx_xxxx__x__x, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xx_____x__x_xx__x_xx__ __xx_xxx_xx_xx_xx___xxxx)
    where T : WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xxx_xx________xx_x__xx
  {
    _x_xxx__xx_xx__xxxx_x_x_.Add(MethodLine.__xx____x___xx_x__xx___x(this, ____x_xxxxxx_xxxx__x__x, __xx_xxx_xx_xx_xx___xxxx));
  }

  public void _xxxx_xxxxx__xxx_xx_____<T>(T ____x_xxxxxx_xxxx__x__x, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xx_____x__x_xx__x_xx__ __xx_xxx_xx_xx_xx___xxxx, object _xxxxx__x__xxxx_x__x__x)
    where T : WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xxx_xx________xx_x__xx
  {
    _x_xxx__xx_xx__xxxx_x_x_.Add(MethodLine.__xx____x___xx_x__xx___x(this, ____x_xxxxxx_xxxx__x__x, __xx_xxx_xx_xx_xx___xxxx, _xxxxx__x__xxxx_x__x__x));
  }

  /// <summary>
  /// Appends the other recording's entries after this one's, keeping their order, then combines the
  /// extra objects; the list steps only read from the other recording.
  /// </summary>
  public void _xx__xx__xxxx__x_xxxx__x(_x____xx__xxxx_xxx__x__x _x__xxx__x___x___x__x_x) {
    __xx__x__xxxx__x__x___x_.AddRange(_x__xxx__x___x___x__x_x._xxx___xxxxx_x_xxx__xx_);
    _x_xxx__xx_xx__xxxx_x_x_.AddRange(_x__xxx__x___x___x__x_x._xx__x_x_x____xxxx__xx_);
    _x_xxxx___xx_xx_xx_xxx_x._xx___x____x_x__x___x_x(_x__xxx__x___x___x__x_x._x_xxxx___xx_xx_xx_xxx_x);
  }

}
#pragma warning restore CS1591
