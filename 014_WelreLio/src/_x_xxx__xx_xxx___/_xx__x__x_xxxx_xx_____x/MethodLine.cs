namespace WelreLio._x_xxx__xx_xxx___._xx__x__x_xxxx_xx_____x;

#pragma warning disable CS1591
internal sealed class MethodLine {

  public bool _xx_xx_xx__xx__xxx___xxx => _xx__xx_x_x_x_xxxx__xxx_.Contains(_x__x__xx_x__xxx_x__xxxx);
  public bool __x_x_xx_xxxx____xxxxx_x => _x_xx_x_____x__xx_xxx_xx.Contains(_x__x__xx_x__xxx_x__xxxx);
  public _x____xx__xxxx_xxx__x__x _x___x_xx_______xxxx_x { get; }
  public WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xx_____x__x_xx__x_xx__ _x__x__xx_x__xxx_x__xxxx { get; }
  public string _x___x_xx_xx_____xx_x_x_ { get; }
  public Type _xx__xx_xxx_xxx_xxxx__ { get; }
  public object? __x__xx__x__xxxx___xxx { get; }

  private static readonly WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xx_____x__x_xx__x_xx__[] _xx__xx_x_x_x_xxxx__xxx_ = {
    WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xx_____x__x_xx__x_xx__.Insert,
    WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xx_____x__x_xx__x_xx__.Update,
    WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xx_____x__x_xx__x_xx__.Delete
  };

  private static readonly WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xx_____x__x_xx__x_xx__[] _x_xx_x_____x__xx_xxx_xx = {
    WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xx_____x__x_xx__x_xx__.RestoreAttachmentFromTrash,
    WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xx_____x__x_xx__x_xx__.MoveAttachmentToTrash,
    WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xx_____x__x_xx__x_xx__.MoveAttachmentToPath,
    WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xx_____x__x_xx__x_xx__.RestoreAttachmentFromPath
  };

  private MethodLine(
    _x____xx__xxxx_xxx__x__x _xx__xx___xx___x__x__xx, 
    WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xx_____x__x_xx__x_xx__ __xx__x_x_x__xx_xxxx_x_, 
    string _x___x_x__x_xxxx__x_x__, 
    Type __xx___xxxxxxx__xxxxxx_x, 
    object? _xx__x____xxxxx_xx__xx
    ) {
    _x___x_xx_______xxxx_x = _xx__xx___xx___x__x__xx;
    _x__x__xx_x__xxx_x__xxxx = __xx__x_x_x__xx_xxxx_x_;
    _x___x_xx_xx_____xx_x_x_ = _x___x_x__x_xxxx__x_x__;
    _xx__xx_xxx_xxx_xxxx__ = __xx___xxxxxxx__xxxxxx_x;
    __x__xx__x__xxxx___xxx = _xx__x____xxxxx_xx__xx;
  }

  public static MethodLine __xx____x___xx_x__xx___x<T>(
    _x____xx__xxxx_xxx__x__x _x_xxxxx_x____x_x___x_x_, 
    T _xxxx_x___xxx___xxxxx_x, 
    WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xx_____x__x_xx__x_xx__ __xx_x__xxxx__x___xxx_)
    where T : WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xxx_xx________xx_x__xx {
    var _xx_xxxx_xx__x_xxxx_x = Newtonsoft.Json.JsonConvert.SerializeObject(_xxxx_x___xxx___xxxxx_x);
    return new MethodLine(_x_xxxxx_x____x_x___x_x_, __xx_x__xxxx__x___xxx_, _xx_xxxx_xx__x_xxxx_x, typeof(T), null);
  }

  public static MethodLine __xx____x___xx_x__xx___x<T>(
    _x____xx__xxxx_xxx__x__x _x_xxxxx_x____x_x___x_x_, 
    T _xxxx_x___xxx___xxxxx_x, 
    WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xx_____x__x_xx__x_xx__ __xx_x__xxxx__x___xxx_,
    object __xxxx__x_xx_x__x_xx__x)
    where T : WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xxx_xx________xx_x__xx {
    var json = Newtonsoft.Json.JsonConvert.SerializeObject(_xxxx_x___xxx___xxxxx_x);
    return new MethodLine(_x_xxxxx_x____x_x___x_x_, __xx_x__xxxx__x___xxx_, json, typeof(T), __xxxx__x_xx_x__x_xx__x);
  }

  public bool _xxxx_x__x___x_x_x___x<T>(T? value) {
    if(__x__xx__x__xxxx___xxx is T entity) return entity.Equals(value);
    return false;
  }

}
#pragma warning restore CS1591
