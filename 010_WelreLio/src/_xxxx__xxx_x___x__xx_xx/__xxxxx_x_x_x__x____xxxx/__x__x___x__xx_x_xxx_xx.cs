/*
 * Turns calls on a service contract into named requests for one shared request service, so callers
 * use typed methods instead of building requests themselves. Apart from the single boolean query,
 * each override follows the same steps. It asks `_service` to start a request under a name, chains
 * one named parameter per argument, and hands the finished request to one of four `_service`
 * dispatch methods, whose result it returns unchanged. Every request name and parameter name is
 * kept as an encoded pair and restored at call time by the private `Decode` helper. The only state
 * is the two read-only fields set in the constructor; no method reads another method's results, so
 * calls need no particular order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using WelreLio._x_xxx__xx_xxx___;
using WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_;
using WelreLio._x_xxx__xx_xxx___.__xxx_x_xxx____x_xx__x_x;
using WelreLio._xxxx__xxxx_xx_x_x_xx._x______xx_x_xxxx_x_x_;

namespace WelreLio._xxxx__xxx_x___x__xx_xx.__xxxxx_x_x_x__x____xxxx
{
  /// <summary>
  /// Overrides every member it implements from the base contract with a thin wrapper. The names,
  /// the parameter order and the choice of dispatch method in each override are what the receiving
  /// side sees, so changing any of them changes the request on the wire, not just this class.
  /// </summary>
  public class __x__x___x__xx_x_xxx_xx : __xxx__x_xxxx_xx______
  {
    /// <summary>
    /// Builds and dispatches all requests for this instance and is shared by all of its methods.
    /// The constructor does not check it for null, so a null service only fails later, with a
    /// NullReferenceException on the first call.
    /// </summary>
    private readonly _xx_xx__________x_______ _service;
    /// <summary>
    /// Read only by the credential method, which adds one of its members as the last parameter of
    /// that request.
    /// </summary>
    private readonly WelreLio._x_xxx__xx_xxx___.___x___xx_xx___x______x _clientInfo;

    /// <summary>
    /// Stores both dependencies as given. Nothing is validated, copied or started here, so creating
    /// an instance has no side effects on the service.
    /// </summary>
    public __x__x___x__xx_x_xxx_xx(_xx_xx__________x_______ service, WelreLio._x_xxx__xx_xxx___.___x___xx_xx___x______x clientInfo)
    {
      _service = service;
      _clientInfo = clientInfo;
    }

    /// <summary>
    /// Sends a single identifier and returns the service's boolean-wrapped result synchronously.
    /// </summary>
    public override WelreLio._x_xxx__xx_xxx___.ServiceResults._x_xxx_x_x__xxx_x_xx____<bool> _xx____x_x_xx_xxx_x_xx_(Guid id)
    {
      // Decode is deterministic, so the two identical Decode calls give the same string, which
      // serves as both the request name and the name of its only parameter. The Guid is boxed
      // through the object cast so that the object-valued parameter overload is chosen.
      ________x___xx__x__xxxx_ request = _service._xxx_x_xx__xxx_xxx_(Decode("QH !!?9", "ì¶¦èx"))._xx____xxx___x_xx_xx_x_x(Decode("QH !!?9", "ì¶¦èx"), (object) id);
      return _service.___xx_xx_xx_x_xx_____xx<WelreLio._x_xxx__xx_xxx___.ServiceResults._x_xxx_x_x__xxx_x_xx____<bool>>(request);
    }

    /// <summary>
    /// The only member that builds no request; it passes the service's own boolean answer straight
    /// back.
    /// </summary>
    public override bool __x___x__xxxxx____x_____()
    {
      return _service.___x_____x_x_x_xxxx__xx_();
    }

    /// <summary>
    /// Builds a request from the caller's userName and password and awaits the service's
    /// asynchronous dispatch.
    /// </summary>
    public override async Task<WelreLio._x_xxx__xx_xxx___.ServiceResults.__x_x___xxxxxxxx___x_xxx> _xx_____xx___xx_xxx_x_x_(string userName, string password)
    {
      // Parameters are chained in a fixed order: userName, then password, then a value read from
      // `_clientInfo` at call time. Because `_clientInfo` is read here and not in the constructor,
      // a change to that object before the call is reflected in the request.
      ________x___xx__x__xxxx_ request = _service._xxx_x_xx__xxx_xxx_(Decode("i$:93/(\u0004\u0015\u0010ã¨ÏàèË", "ÂÑØ¬N±Ã³"))._xx____xxx___x_xx_xx_x_x(Decode("N1,\"9?\u0008\t<\u0008ÄåîÿñåÏÖË¥´½", ";\u00A0³«×\t\u0081ä®9O\u0089"), userName)._xx____xxx___x_xx_xx_x_x(Decode("=>wo~|ya{", "úË\u001FñôòÉó\u007F"), password)._xx____xxx___x_xx_xx_x_x(Decode("ÂÑØ¬¬\u00A0®\u0090\u008C", "\u0095°Á©È×¬Fö\u0013"), _clientInfo._xxx________x_x_x_x___x);
      // The awaited dispatch method is also used by three other overrides; its result type is
      // given explicitly as the generic argument, so the caller gets that type back.
      return await _service._x_x_xxxx_x_xx__xxx__x_<WelreLio._x_xxx__xx_xxx___.ServiceResults.__x_x___xxxxxxxx___x_xxx>(request);
    }

    /// <summary>
    /// Restores a stored name by XORing each character of `text` with a mask built from `key`. XOR
    /// applied twice with the same mask restores the input, so calling Decode on its own output
    /// with the same key returns the original text.
    /// </summary>
    private static string Decode(string text, string key)
    {
      // Only the first four characters of `key` count, and the key must have at least four
      // characters or the indexing throws IndexOutOfRangeException. The sum is cast to char, so it
      // wraps at 65536. For example, key codes 10, 20, 30 and 40 give a seed of 100.
      char seed = (char) ((int) key[0] + (int) key[1] + (int) key[2] + (int) key[3]);
      // Works on a copy of the characters, so the caller's string is left as it was.
      char[] chars = text.ToCharArray();
      for (int i = 0; i < chars.Length; ++i)
        chars[i] = (char) ((int) chars[i] ^ ((int) seed + i * 7) % (int) byte.MaxValue);
      // Empty text gives an empty result without touching the key loop.
      return new string(chars);
    }

    /// <summary>
    /// Sends an identifier and free text through the awaited dispatch path.
    /// </summary>
    public override async Task<WelreLio._x_xxx__xx_xxx___.ServiceResults.__xx____x__xxxx_xx_xxxx> __xxx__xxxx_xxx_x_xx__(Guid id, string text)
    {
      // This encoded name text also appears in the single-text override further down, but with a
      // different key. The decoded result depends only on the seed made from each key's first four
      // characters, so the two names match only if those seeds are equal.
      ________x___xx__x__xxxx_ request = _service._xxx_x_xx__xxx_xxx_(Decode(",ãÿâþÐåßÐ×¦ã\u0080¿\u008F\u008C¿\u0097\u008Ev{|hEzJEX0\u000E?8\t\u000B", "0ûg2Æ,"))._xx____xxx___x_xx_xx_x_x(Decode("ìÓÂÜüØ", "\u0099cù¢²t©Þ"), (object) id)._xx____xxx___x_xx_xx_x_x(Decode("^+/7", "øÓò}ÄìwØß¡"), text);
      return await _service._x_x_xxxx_x_xx__xxx__x_<WelreLio._x_xxx__xx_xxx___.ServiceResults.__xx____x__xxxx_xx_xxxx>(request);
    }

    /// <summary>
    /// Synchronous counterpart that takes only an identifier and returns the same result type as
    /// the identifier-and-text call.
    /// </summary>
    public override WelreLio._x_xxx__xx_xxx___.ServiceResults.__xx____x__xxxx_xx_xxxx _xxx_xxx_____x_x___x_x__(Guid id)
    {
      ________x___xx__x__xxxx_ request = _service._xxx_x_xx__xxx_xxx_(Decode("ÀÿÓÞÊÄñ«¬»ºÏ£\u008B\u0099\u0099pnPkAN@", "\u001BòæçûÕÇ"))._xx____xxx___x_xx_xx_x_x(Decode("\u001BòæçûÕÇ", "x\u00A0\u0017I?ª"), (object) id);
      return _service.___xx_xx_xx_x_xx_____xx<WelreLio._x_xxx__xx_xxx___.ServiceResults.__xx____x__xxxx_xx_xxxx>(request);
    }

    /// <summary>
    /// Takes six strings and two flags. Their meaning is fixed only by the parameter names chained
    /// in the body, so callers must keep the argument positions exactly as declared.
    /// </summary>
    public override async Task<WelreLio._x_xxx__xx_xxx___.ServiceResults._xx___xxxx____x_xxx__xx_> ___x____x__xx____xxx___x(
      string first,
      string second,
      string third,
      string fourth,
      string fifth,
      bool firstFlag,
      bool secondFlag,
      string sixth)
    {
      // Adds the eight values in declaration order, except that `sixth` comes after both flags.
      // The bools are boxed with object casts to select the object overload, while the strings go
      // through the string overload.
      ________x___xx__x__xxxx_ request = _service._xxx_x_xx__xxx_xxx_(Decode("µ\u0088\u0086\u008Dfx]wxON\u001Bx0,1#;$\u000F\u0010\u0015ôæû", "Ù§úÑ±"))._xx____xxx___x_xx_xx_x_x(Decode("", "<32:3969"), first)._xx____xxx___x_xx_xx_x_x(Decode("4/h\".?#, ;)", "xeb#ä\u00A0\u0001úQÉ+s\u0002¡"), second)._xx____xxx___x_xx_xx_x_x(Decode("`dfhVgQZ[", "Í¹±Ì\""), third)._xx____xxx___x_xx_xx_x_x(Decode("(((.0$", "9=<AU<E{U@<"), fourth)._xx____xxx___x_xx_xx_x_x(Decode("\u008Crm}x|IN", "\u000FÌEØ>6Ùî»v\u0099"), fifth)._xx____xxx___x_xx_xx_x_x(Decode("9). ,.(,+!", "X9WH]rHed"), (object) firstFlag)._xx____xxx___x_xx_xx_x_x(Decode("hFK\\qQ2(&>\u0011\u001D", "ûäjÐp"), (object) secondFlag)._xx____xxx___x_xx_xx_x_x(Decode("yeymRDZ\\\u0005;?\".", ">\u0011ëÎÀ}S\u0096"), sixth);
      return await _service._x_x_xxxx_x_xx__xxx__x_<WelreLio._x_xxx__xx_xxx___.ServiceResults._xx___xxxx____x_xxx__xx_>(request);
    }

    /// <summary>
    /// Builds a request with a name only and no parameters, then dispatches it synchronously.
    /// </summary>
    public override WelreLio._x_xxx__xx_xxx___.ServiceResults.__x_____x_____xx_x__x__ _x___xxxx___xx_x_xxxxxx_()
    {
      ________x___xx__x__xxxx_ request = _service._xxx_x_xx__xxx_xxx_(Decode("ÜóïÒÎÀõ¯\u00A0§¶ó¤\u008F\u0085¹cda`rWc_^P", "6\u0080\u0001×D"));
      return _service.___xx_xx_xx_x_xx_____xx<WelreLio._x_xxx__xx_xxx___.ServiceResults.__x_____x_____xx_x__x__>(request);
    }

    /// <summary>
    /// Sends one string and returns a result wrapping a single item of the type named in the return
    /// type.
    /// </summary>
    public override WelreLio._x_xxx__xx_xxx___.ServiceResults._x_xxx_x_x__xxx_x_xx____<WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x__x_xxxxx_x__x__x_xx._x_x_x_xxxxxx_______xxx_> _x_xx_xx__x_x_____xxx_x(
      string text)
    {
      // The text is passed as given; null or empty values are not checked here and reach the
      // service unchanged.
      ________x___xx__x__xxxx_ request = _service._xxx_x_xx__xxx_xxx_(Decode("JEUXPN\u000F%61<I*\u0011\u000FÄüüûßÆÏÜÏ¯¼\u0086¸»\u008B", "\u000CâÔU2Â\u0001"))._xx____xxx___x_xx_xx_x_x(Decode("hmprHFJeT#%3-\u0015\u0015\u000B", "é9ó¡´Ï\u007F"), text);
      return _service.___xx_xx_xx_x_xx_____xx<WelreLio._x_xxx__xx_xxx___.ServiceResults._x_xxx_x_x__xxx_x_xx____<WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x__x_xxxxx_x__x__x_xx._x_x_x_xxxxxx_______xxx_>>(request);
    }

    /// <summary>
    /// A parameterless synchronous request, like the one above, but returning a different result
    /// type.
    /// </summary>
    public override WelreLio._x_xxx__xx_xxx___.ServiceResults._xx__xxx_xxx______xxx_x_ _x_x_x_x__x_x__x_xxx__x_()
    {
      ________x___xx__x__xxxx_ request = _service._xxx_x_xx__xxx_xxx_(Decode("TIQVLHq3*(:0.8&h/'!!()f&$-!ØÁÑ¿¼Í¢", "ÞÏ\u0096\u008DjìÞYUØ"));
      return _service.___xx_xx_xx_x_xx_____xx<WelreLio._x_xxx__xx_xxx___.ServiceResults._xx__xxx_xxx______xxx_x_>(request);
    }

    /// <summary>
    /// Parameterless request that returns a string-wrapped result.
    /// </summary>
    public override WelreLio._x_xxx__xx_xxx___.ServiceResults._x_xxx_x_x__xxx_x_xx____<string> __xx__x_x__xx__x_x_x_xxx()
    {
      ________x___xx__x__xxxx_ request = _service._xxx_x_xx__xxx_xxx_(Decode("[ht\u007FG'(&<,&õ£ÃÙ«¤»½ê¡¤ç¯«¿ºÇ¨\u008B£ý¸ª°×ÚÑô¿ÏüÄÔÝÇøÿâúðøü¼ÂÚÔççÿ¤¤", "#\u0093\u0012z\u000Bh\\^1]û"));
      return _service.___xx_xx_xx_x_xx_____xx<WelreLio._x_xxx__xx_xxx___.ServiceResults._x_xxx_x_x__xxx_x_xx____<string>>(request);
    }

    /// <summary>
    /// Also parameterless and returns a string-wrapped result, but it starts the request with a
    /// second argument from `__xxx__x_xx__xxxx_xx____`.
    /// </summary>
    public override WelreLio._x_xxx__xx_xxx___.ServiceResults._x_xxx_x_x__xxx_x_xx____<string> _x_xx__x____x__x____x___()
    {
      // That second argument is one of three different members of the same type passed this way in
      // this class. The same member is shared by several overrides further down, so it sorts
      // requests into groups for the service.
      ________x___xx__x__xxxx_ request = _service._xxx_x_xx__xxx_xxx_(Decode("11dfh8ÃÂÃÑô²´¶ÀÇòª°ÿ§¹¼©ðÿÕÕÀÕ", "ó×Ó¡8$\u0019óÿ~"), __xxx__x_xx__xxxx_xx____.__x_xxxx_x_x__x_x____x_);
      return _service.___xx_xx_xx_x_xx_____xx<WelreLio._x_xxx__xx_xxx___.ServiceResults._x_xxx_x_x__xxx_x_xx____<string>>(request);
    }

    /// <summary>
    /// Sends an identifier and a DateTime, and adds a third parameter the caller cannot set.
    /// </summary>
    public override WelreLio._x_xxx__xx_xxx___.ServiceResults._x_xx__x_x_x_xxxx__x_x_ ___xx_____xxxx_x_x_x_xx(Guid id, DateTime date)
    {
      // The third parameter is always the constant 12, boxed like the other value-type arguments.
      // Changing it changes every request this method sends.
      ________x___xx__x__xxxx_ request = _service._xxx_x_xx__xxx_xxx_(Decode("4\u000B\u0007\næøÝ÷øÏÎ\u009Bü§½\u0083®°\u0086©\u009F\u0093e`r~rLXJ", "þíõÁïÂÖÓ"))._xx____xxx___x_xx_xx_x_x(Decode("óêþÏÃýß", "%ã\u008Fø"), (object) id)._xx____xxx___x_xx_xx_x_x(Decode("£\u009F¨£¢q³º¹¿s²¿¿·°", "ÑÏê¹è¢\bÛ×Ù"), (object) date)._xx____xxx___x_xx_xx_x_x(Decode("þíõÁïÂÖÓ\u00A0»¼¨\u008A¾\u008A\u0084\u008Elc}", "ÈÈÿ°½Ù¾\u008BÆ"), (object) 12);
      return _service.___xx_xx_xx_x_xx_____xx<WelreLio._x_xxx__xx_xxx___.ServiceResults._x_xx__x_x_x_xxxx__x_x_>(request);
    }

    /// <summary>
    /// Sends an identifier and a count and returns a list of Guids.
    /// </summary>
    public override WelreLio._x_xxx__xx_xxx___.ServiceResults._x_xxx_x_x__xxx_x_xx____<List<Guid>> __xx_______x_xxxx_x(
      Guid id,
      int count)
    {
      // The count is passed on as given; zero or negative values are not rejected here.
      ________x___xx__x__xxxx_ request = _service._xxx_x_xx__xxx_xxx_(Decode("ÃòìÓÉÁö®¯¦µò£\u008E\u0086ªxflFrMEFp$4", "ÂÓÛ¶â¬ý<À"))._xx____xxx___x_xx_xx_x_x(Decode("ýÔÌÝÕ\u008B\u00AD", "½$ûÁ6û·ó5%Ú"), (object) id)._xx____xxx___x_xx_xx_x_x(Decode("ÀÎ\u00A0º»", "t>á\u001FÒ\u0081"), (object) count);
      return _service.___xx_xx_xx_x_xx_____xx<WelreLio._x_xxx__xx_xxx___.ServiceResults._x_xxx_x_x__xxx_x_xx____<List<Guid>>>(request);
    }

    /// <summary>
    /// Sends an identifier, an optional second identifier and an enum value, and awaits the second
    /// asynchronous dispatch method.
    /// </summary>
    public override async Task<WelreLio._x_xxx__xx_xxx___.ServiceResults._x_xxx_x_x__xxx_x_xx____<string>> _x__x_xxx_xxx_xx_x_x_xx(
      Guid id,
      Guid? otherId,
      WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xx_x___x_xxxx_x___xxxx kind)
    {
      // Boxing a Guid? with no value gives a null reference, so when `otherId` is null the
      // parameter is added with a null value rather than being left out. The enum is boxed as its
      // own type, not as an int.
      ________x___xx__x__xxxx_ request = _service._xxx_x_xx__xxx_xxx_(Decode("~QI4,\"\u001B1\u0002\u0005\u0010UÆíûÅõËÙÆì²«", "U.Åã\""))._xx____xxx___x_xx_xx_x_x(Decode("\u0095\u008CgdzRF", "Ãç¸××âfÁ"), (object) id)._xx____xxx___x_xx_xx_x_x(Decode("Û×Ï£®¦\u0090\u0084", "°\u0088\u0091\u008D\u0097¤¶ð"), (object) otherId)._xx____xxx___x_xx_xx_x_x(Decode("c\u007FWKVN\u00151?3", "°Ùp\u001CÄï\u0017ñ°N"), (object) kind);
      return await _service.__xx_x___xxxxxxx_x_xx___<WelreLio._x_xxx__xx_xxx___.ServiceResults._x_xxx_x_x__xxx_x_xx____<string>>(request);
    }

    /// <summary>
    /// Takes one identifier and awaits the same asynchronous dispatch method as the previous
    /// override.
    /// </summary>
    public override async Task<WelreLio._x_xxx__xx_xxx___.ServiceResults._x_____x__xxx_x_x____x> _xxxxx_xxxxx__x__x__x(
      Guid id)
    {
      // The only parameter is the boxed identifier; its encoded name is restored with a key
      // separate from the request name's.
      ________x___xx__x__xxxx_ request = _service._xxx_x_xx__xxx_xxx_(Decode("ep|gh:9)>#/ \"5\"$$<,17éØéîç", "ñ\nê_pë"))._xx____xxx___x_xx_xx_x_x(Decode("\u008B\u0094\u009D\u009A\u0096oyd\u007F", "¸ON\u009A?\u0088¶"), (object) id);
      return await _service.__xx_x___xxxxxxx_x_xx___<WelreLio._x_xxx__xx_xxx___.ServiceResults._x_____x__xxx_x_x____x>(request);
    }

    /// <summary>
    /// Sends an identifier, an enum value and a list of items, and awaits a boolean-wrapped result.
    /// </summary>
    public override async Task<WelreLio._x_xxx__xx_xxx___.ServiceResults._x_xxx_x_x__xxx_x_xx____<bool>> __xxxx_x_____x_x_xxxxx(
      Guid id,
      WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xxx__x_x__xx_x_xxxx_xx kind,
      List<WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x_xx__xxxxx____x_xx__.____x_x__x__xx__x__xxx_x> items)
    {
      // The list is added through the generic parameter overload without an object cast, so it is
      // passed as its declared List type. A null list is handed on as null.
      ________x___xx__x__xxxx_ request = _service._xxx_x_xx__xxx_xxx_(Decode("ez`[kha\u007Fi=( 67<.\u0013\b\026õìüöÛ×£Û×¯¬¡¬", "°4ëßÔT©\u0002\u0094´"))._xx____xxx___x_xx_xx_x_x(Decode("\u001C÷íúôèÌ", "5h\u001AÆÕ"), (object) id)._xx____xxx___x_xx_xx_x_x(Decode("i`xIIx\\O*(846\u0012\u0014", "\u0012\u0093£Á&ì"), (object) kind)._xx____xxx___x_xx_xx_x_x(Decode("qzrlw!'!\"á¯½é¯õ®½¬²", "Ø3ÕY\u001E"), items);
      return await _service.__xx_x___xxxxxxx_x_xx___<WelreLio._x_xxx__xx_xxx___.ServiceResults._x_xxx_x_x__xxx_x_xx____<bool>>(request);
    }

    /// <summary>
    /// An identifier-only call through the first awaited dispatch method.
    /// </summary>
    public override async Task<WelreLio._x_xxx__xx_xxx___.ServiceResults.__xx____x__xxxx_xx_xxxx> _xx__xxxx____x_xx_x_xxxx(
      Guid id)
    {
      // Returns the same result type as the identifier-and-text call, and is dispatched the same
      // way.
      ________x___xx__x__xxxx_ request = _service._xxx_x_xx__xxx_xxx_(Decode("¤\u009Bt{qinFW^]j\u001F64\u0005>\n\u0004\u0014ââñøÔÎÁÛðª¤º", "V'1Ie"))._xx____xxx___x_xx_xx_x_x(Decode("ed{WeW", "®Å\u0093\u0008Â¹>ÍÓ"), (object) id);
      return await _service._x_x_xxxx_x_xx__xxx__x_<WelreLio._x_xxx__xx_xxx___.ServiceResults.__xx____x__xxxx_xx_xxxx>(request);
    }

    /// <summary>
    /// Sends one string through the first awaited dispatch path.
    /// </summary>
    public override async Task<WelreLio._x_xxx__xx_xxx___.ServiceResults.__xx____x__xxxx_xx_xxxx> _xxx______xx___xxxxxx_xx(
      string text)
    {
      // Shares its encoded name text with the identifier-and-text call, but uses a different key,
      // as noted there.
      ________x___xx__x__xxxx_ request = _service._xxx_x_xx__xxx_xxx_(Decode(",ãÿâþÐåßÐ×¦ã\u0080¿\u008F\u008C¿\u0097\u008Ev{|hEzJEX0\u000E?8\t\u000B", "`Ù\u0086¾[pN"))._xx____xxx___x_xx_xx_x_x(Decode(" &34${}z~", "É:T\u0089"), text);
      return await _service._x_x_xxxx_x_xx__xxx__x_<WelreLio._x_xxx__xx_xxx___.ServiceResults.__xx____x__xxxx_xx_xxxx>(request);
    }

    /// <summary>
    /// Sends an identifier, a long position and an int count, using the grouping argument in the
    /// request builder.
    /// </summary>
    public override WelreLio._x_xxx__xx_xxx___.ServiceResults.___x__xxx_x__xxx_xx__xx _xx_xxx_x_x_xxx_xxxxxx(
      Guid id,
      long position,
      int count)
    {
      // The method is marked async but contains no await. It therefore runs to completion on the
      // caller's thread and returns an already completed Task that wraps the synchronous dispatch
      // result, or carries its exception.
      ________x___xx__x__xxxx_ request = _service._xxx_x_xx__xxx_xxx_(Decode("\u0010/#.:\u0014!\u001B\u001Cëê¿ÐûÑÿÖÈ·\u00AD½\u0085¤\u008A\u0088¶\u009Cm|nUuQEY", "'r\u0018\u0091d5'(¹"), __xxx__x_xx__xxxx_xx____._xx___x__x_______x_x_x_x)._xx____xxx___x_xx_xx_x_x(Decode("[VX^\r/", "9yErÙ"), (object) id)._xx____xxx___x_xx_xx_x_x(Decode("ÿçûÓÜàÐÛ·®¦", "!÷8;å"), (object) position)._xx____xxx___x_xx_xx_x_x(Decode("\u009Emy}qrAUS", "v!¥À"), (object) count);
      return _service.___xx_xx_xx_x_xx_____xx<WelreLio._x_xxx__xx_xxx___.ServiceResults.___x__xxx_x__xxx_xx__xx>(request);
    }

    /// <summary>
    /// Identifier-only call in the same group and with the same result type as the
    /// position-and-count call, but truly awaited through the second asynchronous dispatch method.
    /// </summary>
    public override async Task<WelreLio._x_xxx__xx_xxx___.ServiceResults.___x__xxx_x__xxx_xx__xx> _x_xxx_x_x___x_x_______(
      Guid id)
    {
      // The request name's encoded text and key span two source lines; they are still a single
      // Decode call.
      ________x___xx__x__xxxx_ request = _service._xxx_x_xx__xxx_xxx_(Decode("!2\0\b\u0018öäŲð¯¸½®£\u0083\u0093ôÇ»¾ÏÈÉ·¯¥¤",
                                                            "&³{\u0006\u000CY\u0082\u0008¸SWçE½À"), __xxx__x_xx__xxxx_xx____._xx___x__x_______x_x_x_x)._xx____xxx___x_xx_xx_x_x(Decode("\u0099qkxvVB", "ãÚlÖQÃÃd"), (object) id);
      return await _service.__xx_x___xxxxxxx_x_xx___<WelreLio._x_xxx__xx_xxx___.ServiceResults.___x__xxx_x__xxx_xx__xx>(request);
    }

    /// <summary>
    /// Sends one enum value under a different grouping argument.
    /// </summary>
    public override WelreLio._x_xxx__xx_xxx___.ServiceResults._xx___xxxx____x_xxx__xx_ ____xxxxx__xx___xx____x_(
      WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x_x__x_x_xx___x_x kind)
    {
      // Unlike every other enum argument in this class, this one is cast to int before boxing, so
      // the service receives its underlying number instead of an enum value. Renumbering that enum
      // changes what is sent.
      ________x___xx__x__xxxx_ request = _service._xxx_x_xx__xxx_xxx_(Decode("ty}oICKGh<5fed4>a:8\\Ê×ÿËÝÍêôâúÉ»´Ê·°ð¬¯ÆùÇ°Î´ÆÊ¯Æ¡æööÆä²¶ïêéâìÆ¦²¦ìâ", "Þê¡\u0086\u0099ß\u00BA\u009E"), __xxx__x_xx__xxxx_xx____._xxx_xxxxx_x_x_xx_______)._xx____xxx___x_xx_xx_x_x(Decode("ty}oICKGh::4", "äO\u0016¹"), (object) (int) kind);
      return _service.___xx_xx_xx_x_xx_____xx<WelreLio._x_xxx__xx_xxx___.ServiceResults._xx___xxxx____x_xxx__xx_>(
        request);
    }

    /// <summary>
    /// Sends one identifier in the same group as the enum call above.
    /// </summary>
    public override WelreLio._x_xxx__xx_xxx___.ServiceResults._xx_x_xx_x__xxxx__x__xx_ __x_x_x_xx___x__x_x___(
      Guid id)
    {
      ________x___xx__x__xxxx_ request = _service._xxx_x_xx__xxx_xxx_(Decode("YtjiC_xT% 3x\u0019\0\u00180\u001BííáòüÖøË×£\u008E\u00A0³³", ""), __xxx__x_xx__xxxx_xx____._xxx_xxxxx_x_x_xx_______)._xx____xxx___x_xx_xx_x_x(Decode("HCYV(\u00040", ";9ñÃbâ.\u0084\u009COv"), (object) id);
      return _service.___xx_xx_xx_x_xx_____xx<WelreLio._x_xxx__xx_xxx___.ServiceResults._xx_x_xx_x__xxxx__x__xx_>(request);
    }

    /// <summary>
    /// Sends an identifier, a single item and a dictionary keyed by Guid, and returns a result
    /// wrapping one object.
    /// </summary>
    public override WelreLio._x_xxx__xx_xxx___.ServiceResults._x_xxx_x_x__xxx_x_xx____<
      WelreLio._x_xxx__xx_xxx___.__xxx_x_xxx____x_xx__x_x._x___x________xxx_xx_> __x____xx_xx_xxxxx_____(
      Guid id,
      WelreLio._x_xxx__xx_xxx___.__xxx_x_xxx____x_xx__x_x._xx_xx__xx__x_xxxxxxxxx_ item,
      Dictionary<Guid, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x_xxx__xxx_xxx__xxxxxx_> entries)
    {
      // The chained calls are split across lines but form one expression; parameters are added as
      // id, item, then entries. The item and dictionary go through the generic overload without
      // boxing casts.
      ________x___xx__x__xxxx_ request = _service._xxx_x_xx__xxx_xxx_(Decode("(çûæòìéÃÔÓ¢ç\u0088³©´\u0099\u0097ªxflEiE_GJ", "S_Êý\u0002"), __xxx__x_xx__xxxx_xx____._xxx_xxxxx_x_x_xx_______)
                                  ._xx____xxx___x_xx_xx_x_x(Decode("MD\\-%\u001B=", "ÇÄ¤¬¢æîÍìÿ"), (object) id)
                                  ._xx____xxx___x_xx_xx_x_x
                                    (Decode("Ýì»¸Åºëîò«¨\u00898' *.>!II8L7Bûìñ£_f\u007FUmldohrs",
                                            "³Sïô(äÌÁ.Ó"), item)
                                  ._xx____xxx___x_xx_xx_x_x(Decode("0/32î÷ìðí", "'î½\u0002@\u0011¢´¸Çé"),
                                                            entries);
      return _service.___xx_xx_xx_x_xx_____xx<
        WelreLio._x_xxx__xx_xxx___.ServiceResults._x_xxx_x_x__xxx_x_xx____<
          WelreLio._x_xxx__xx_xxx___.__xxx_x_xxx____x_xx__x_x._x___x________xxx_xx_>>(request);
    }

    /// <summary>
    /// Sends an identifier and text within the grouped requests and returns the common result type
    /// synchronously.
    /// </summary>
    public override WelreLio._x_xxx__xx_xxx___.ServiceResults.__xx____x__xxxx_xx_xxxx _x_x__xxx_x_xxx_xxx___x(
      Guid id,
      string text)
    {
      // Both values are added with no checks on them; an empty Guid or null text reaches the
      // service unchanged.
      ________x___xx__x__xxxx_ request = _service._xxx_x_xx__xxx_xxx_(Decode("\u0002=-\u0010\u0008\u00067íîùô±öÙÑ×¨¼\u009C¯³\u0087®\u0080\u008Bnz]smKYF", "*²uþQj¥ØÔ\u001FÊÞ"), __xxx__x_xx__xxxx_xx____._xxx_xxxxx_x_x_xx_______)._xx____xxx___x_xx_xx_x_x(Decode("ÃÎÐ¦\u0085·", "ÈÏð\u0088^:<"), (object) id)._xx____xxx___x_xx_xx_x_x(Decode("ÌîÑ¡³î¨ÂÒé¦¬\u008B¦\u0090", "Õ;ÜÓ¶P\u008Cg"), text);
      return _service.___xx_xx_xx_x_xx_____xx<
        WelreLio._x_xxx__xx_xxx___.ServiceResults.__xx____x__xxxx_xx_xxxx>(request);
    }

    /// <summary>
    /// A parameterless grouped request that returns a list of items.
    /// </summary>
    public override WelreLio._x_xxx__xx_xxx___.ServiceResults._x_xxx_x_x__xxx_x_xx____<
      List<WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x_xx___x__xx__x_xxx___>> ___x__xxxxxxxx_xx_x___()
    {
      // The grouping argument is the only extra input here; no parameters are chained.
      ________x___xx__x__xxxx_ request = _service._xxx_x_xx__xxx_xxx_(
                                   Decode("\u0001<\u0012\u0011\u000B\u00070ìíøû°áÈÀü\u00AD¦·»»¦\u008D\u009F\u009Flmqem",
                                          "¦\u001Eb+û«ó\u0011Ò"), __xxx__x_xx__xxxx_xx____._xxx_xxxxx_x_x_xx_______);
      return _service.___xx_xx_xx_x_xx_____xx<
        WelreLio._x_xxx__xx_xxx___.ServiceResults._x_xxx_x_x__xxx_x_xx____<
          List<WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x_xx___x__xx__x_xxx___>>>(request);
    }

    /// <summary>
    /// Sends two identifiers and a text, in the same group as the calls above.
    /// </summary>
    public override WelreLio._x_xxx__xx_xxx___.ServiceResults.__xx____x__xxxx_xx_xxxx _xxx____xxxxxxx__xx__xxx(
      Guid id, Guid otherId,
      string text)
    {
      // Parameters are added as id, otherId, then text. The long layout holds one fluent chain,
      // and each Decode pairs encoded text with its own key.
      ________x___xx__x__xxxx_ request = _service._xxx_x_xx__xxx_xxx_(
                                   Decode("G~P_UEr*+:9N)\u001C\u0005\u0012çâóíÅàÁÚÛ¯¯\u0092¹³\u0083\u0083\u0090\u009Aq",
                                          "$ËÆ]\u0014íF"), __xxx__x_xx__xxxx_xx____._xxx_xxxxx_x_x_xx_______)._xx____xxx___x_xx_xx_x_x(
                                   Decode("\u0013\n\u001EïãÝÿ", "=È*A¬\u00ADz¿l\u0005s"),
                                   (object) id)._xx____xxx___x_xx_xx_x_x(Decode(
                                                                           "}XUSF\u0007}6>97-\u000F\u0017\u0015\u000FëæþÞú",
                                                                           "Çn%¶9%<}p\u00103")
                                                                        , (object) otherId)
                                   ._xx____xxx___x_xx_xx_x_x(Decode("ÊÑÛÛ«¨²¨¨\u008C", "ùÒ}_XZt%\u001D"),
                                                             text);
      return _service.___xx_xx_xx_x_xx_____xx<
        WelreLio._x_xxx__xx_xxx___.ServiceResults.__xx____x__xxxx_xx_xxxx>(request);
    }

    /// <summary>
    /// Single-identifier grouped request, dispatched synchronously.
    /// </summary>
    public override WelreLio._x_xxx__xx_xxx___.ServiceResults.__xx____x__xxxx_xx_xxxx ____xx_x____xx_x_xxxx(
      Guid id)
    {
      // The request name's encoded text and key are split over several lines; the identifier is
      // boxed as usual.
      ________x___xx__x__xxxx_ request = _service._xxx_x_xx__xxx_xxx_(
                                   Decode(
                                     "=\u0010\u000EõïãÔðÁÄ×\u0094\u0086\u00A0£¶\u00AD\u0096\u0083\u0090\u0093c}uPqJK__\u0002)#33\0\n\0",
                                     "Êׯ\u0094º²×"), __xxx__x_xx__xxxx_xx____._xxx_xxxxx_x_x_xx_______)._xx____xxx___x_xx_xx_x_x(
                                   Decode("§¾²³\u008F¡\u008B", "HH^Ý¸\u0083Ý"),
                                   (object) id);
      return _service.___xx_xx_xx_x_xx_____xx<
        WelreLio._x_xxx__xx_xxx___.ServiceResults.__xx____x__xxxx_xx_xxxx>(request);
    }

    /// <summary>
    /// Sends two identifiers and awaits a DateTime-wrapped result.
    /// </summary>
    public override async Task<WelreLio._x_xxx__xx_xxx___.ServiceResults._x_xxx_x_x__xxx_x_xx____<DateTime>>
      ____xx_xx____xxxx_x__xx_(Guid id, Guid otherId)
    {
      // The first parameter name's encoded text matches that of the first override, but its key
      // differs, so its decoded name follows from this key's seed alone.
      ________x___xx__x__xxxx_ request = _service._xxx_x_xx__xxx_xxx_(Decode(
        "âÝÍ°¨¦\u0097\u008D\u008E\u0099\u0094ÑAh`ZV]QTV()=.,\u0007\u000B\u001F\u001BíîöÝÁÓËáÕ®¯",
        "P`·IàZS\u001B±Ö~"), __xxx__x_xx__xxxx_xx____._xxx_xxxxx_x_x_xx_______)
      ._xx____xxx___x_xx_xx_x_x(Decode("QH !!\u001F9", "pF9,v¯Ró"),
                                (object) id)
      ._xx____xxx___x_xx_xx_x_x(Decode("êæíÁÄÆØÙ\u00AD¾\u0098¼", "íåôÂô\t"),
                                (object) otherId);
      // Uses the second asynchronous dispatch method, like the other awaited overrides that take a
      // second identifier.
      return await _service.__xx_x___xxxxxxx_x_xx___<
        WelreLio._x_xxx__xx_xxx___.ServiceResults._x_xxx_x_x__xxx_x_xx____<DateTime>>(request);
    }

    /// <summary>
    /// Sends two identifiers in the group that the position-and-count call also uses, and awaits
    /// the result.
    /// </summary>
    public override async Task<WelreLio._x_xxx__xx_xxx___.ServiceResults.___x__xxx_x__xxx_xx__xx> ___x_x___x__xxxxxx_xx__x(
      Guid id, Guid otherId)
    {
      // The parameter order is id, then otherId. The first encoded parameter text again matches
      // the previous override's, but with another key.
      ________x___xx__x__xxxx_ request = _service._xxx_x_xx__xxx_xxx_(Decode("tKGJ&8\u001D78\u000F\u000E[<çýÑãêÄÏÛ×¤¦»\u0090´\u0088\u008E",
                                                            ",Ç-\u0006®5>q,"), __xxx__x_xx__xxxx_xx____._xx___x__x_______x_x_x_x)._xx____xxx___x_xx_xx_x_x(Decode("QH !!\u001F9", "\u0004ayT!G"), (object) id)._xx____xxx___x_xx_xx_x_x(Decode("/474&03+zlf", "¦â\u008C\u008AE¥à"), (object) otherId);
      return await _service.__xx_x___xxxxxxx_x_xx___<WelreLio._x_xxx__xx_xxx___.ServiceResults.___x__xxx_x__xxx_xx__xx>(
        request);
    }

    /// <summary>
    /// Single-identifier grouped request returning the common result type.
    /// </summary>
    public override WelreLio._x_xxx__xx_xxx___.ServiceResults.__xx____x__xxxx_xx_xxxx _x__xxx___x___xx___(
      Guid id)
    {
      ________x___xx__x__xxxx_ request = _service._xxx_x_xx__xxx_xxx_(
                                   Decode("o&8'=-*\u0002\u0013\u0012á¦ÂòóÊÚÖÿ¹¼ª¤³\u0085\u0087³\u009Abgzxi",
                                          "ä¹Î¸ù\u00BE"), __xxx__x_xx__xxxx_xx____._xxx_xxxxx_x_x_xx_______)._xx____xxx___x_xx_xx_x_x(Decode("\u001A\u001A\u001A\u0010+&", ";\u0014\u00A0¬"),
                                                                                                    (object) id);
      return _service.___xx_xx_xx_x_xx_____xx<
        WelreLio._x_xxx__xx_xxx___.ServiceResults.__xx____x__xxxx_xx_xxxx>(request);
    }

    /// <summary>
    /// Sends a Stream rather than plain values, so both the builder call and the dispatch method
    /// differ from the usual ones.
    /// </summary>
    public override WelreLio._x_xxx__xx_xxx___.ServiceResults.__xx____x__xxxx_xx_xxxx _x_xx__xx_x__xxxxxxx_xx(
      Stream stream)
    {
      ________x___xx__x__xxxx_ request = _service._xxx_x_xx__xxx_xxx_(Decode(
                                     "äÛ·º¶¨\u00AD\u0087\u0088\u009F\u009E*_fxLA[rT%,<6\u0013\u0013\u0007\u0016>öäõôú",
                                     "Ìî´\u009D¸¾³õ"), __xxx__x_xx__xxxx_xx____._xxx_xxxxx_x_x_xx_______)
      ._x__x_x_x___xx_xxxx___x(Decode("íÙÖÙ«£\u00A0®\u0088\u008B\u00AD\u0083\u0093a`v4[A_", "\u0085òÆj\u009Díiùm3]VÒ\u0081"),
                               stream);
      // Uses the fourth dispatch method, which only this override and the two-flag call below use.
      return _service._xxxxx_x____x_xxxxx_x_x_<
        WelreLio._x_xxx__xx_xxx___.ServiceResults.__xx____x__xxxx_xx_xxxx>(request);
    }

    /// <summary>
    /// Takes two identifiers, an item, an enum value, a list of Guids and a flag, and returns one
    /// wrapped object.
    /// </summary>
    public override WelreLio._x_xxx__xx_xxx___.ServiceResults._x_xxx_x_x__xxx_x_xx____<
      WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x_xxx__xxx_xxx__xxxxxx_> _x_xx_xx___xxxx_xx_x__(
        Guid id, Guid otherId,
        WelreLio._x_xxx__xx_xxx___.__xxx_x_xxx____x_xx__x_x._xx_xx__xx__x_xxxxxxxxx_ item,
        WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___xxx___xxx______xx_xx kind, List<Guid> ids,
        bool flag)
    {
      // Parameters are chained as id, otherId, item, kind, flag and then ids. This differs from
      // the declared order, in which ids comes before flag. The enum is boxed as an enum, and the
      // list goes through the generic overload.
      ________x___xx__x__xxxx_ request = _service._xxx_x_xx__xxx_xxx_(Decode(
        "Äû×ÚÖÈ\u008D§¨¿¾Ë¢\u009C\u0090uanzt^Na@.$",
        "YíÂ\u008D,¸\u0007îý"))
      ._xx____xxx___x_xx_xx_x_x(Decode("ÀÃ¯«\u0086²", "+Ï][ÙØ³~5kÁ"),
                                (object) id)
      ._xx____xxx___x_xx_xx_x_x(Decode("f", "àDüH\u008DÇ.¦"), (object) otherId)
      ._xx____xxx___x_xx_xx_x_x(Decode("\u001EìýùãçôÙÖÈ¸", "J87L B 71*x<$"), item)
      ._xx____xxx___x_xx_xx_x_x(Decode("\u000FýîøâåÕÙ", "\u009D%ÙÊ¬?&\u00049]¶"),
                                (object) kind)
      ._xx____xxx___x_xx_xx_x_x(Decode("Çî¦¢©", "Ù"),
                                (object) flag)
      ._xx____xxx___x_xx_xx_x_x(Decode("!3:4?\u000B\u0007\u0014\u0016\u000BõÙûÉÇßÕÅÊ", "c7RT]<isrq"),
                                ids);
      return _service.___xx_xx_xx_x_xx_____xx<
        WelreLio._x_xxx__xx_xxx___.ServiceResults._x_xxx_x_x__xxx_x_xx____<
          WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x_xxx__xxx_xxx__xxxxxx_>>(request);
    }

    /// <summary>
    /// Sends a block of bytes with its identifier, offset, count and position.
    /// </summary>
    public override WelreLio._x_xxx__xx_xxx___.ServiceResults.__xx____x__xxxx_xx_xxxx _x_xx_xxx__x_xxxx_x_____(
      Guid id, byte[] data, int offset, int count, long position)
    {
      ________x___xx__x__xxxx_ request = _service._xxx_x_xx__xxx_xxx_(
                                   Decode("ÅøÖÝ×Ë\u008C¨©¼¿Ì½\u0083\u0091tbMyuFDEkF(.\u0010>\u000E\u001D\u00114\u0016ðâø",
                                          "Þx\u0013,ïSÂ8\u00AD?\u0007"), __xxx__x_xx__xxxx_xx____._xxx_xxxxx_x_x_xx_______)._____xxxxx__x_x_x_______(
                                   WelreLio._x_xxx__xx_xxx___.__x_xxxxx_xx_xxx____xxx_.___x___xx_x_x__x_xx_x_x._xx_x____xxxx_xx_xx____,
                                   data, count)._xx____xxx___x_xx_xx_x_x(
                                   Decode("1*3%1?$\u0016\t\u0016âåÔÝıÛéÊèʼ¶¤²¨ÂÌ\bãæõüôá", "È\u009Bì\u000CcC\u009Bã%Ft"),
                                   (object) id)._xx____xxx___x_xx_xx_x_x(
                                   Decode("\u008BlA11\u0013?¼àñð áÆ÷ÒÈÖÆàèýèðïöþ¸ð", "Î\bnRDQu†Ýód"),
                                   (object) offset)._xx____xxx___x_xx_xx_x_x(Decode(
                                                                               "EA!ÿãáÕúþøîååÛÝæ",
                                                                               "A,£,Ãv\u0086O"),
                                                                             (object) position);
      return _service.___xx_xx_xx_x_xx_____xx<
        WelreLio._x_xxx__xx_xxx___.ServiceResults.__xx____x__xxxx_xx_xxxx>(request);
    }

    /// <summary>
    /// Sends an identifier and a long position and returns the common result type.
    /// </summary>
    public override WelreLio._x_xxx__xx_xxx___.ServiceResults.__xx____x__xxxx_xx_xxxx _x_xxxxx__x_xxxx_xxx____(
      Guid id, long position)
    {
      // The position is boxed as a long. Passing an int here would still widen to long before
      // boxing, because of the parameter's declared type.
      ________x___xx__x__xxxx_ request = _service._xxx_x_xx__xxx_xxx_(
        Decode("\u008Bº\u0094\u009B\u0091\u0089Oevq|\tdZR6 1;7\u001F\t0\u0016èíáâÎÝÅÑý¥«º´",
               "ϹÚ©¡¾¥ò½"), __xxx__x_xx__xxxx_xx____._xxx_xxxxx_x_x_xx_______)._xx____xxx___x_xx_xx_x_x(Decode("\u000EýåñÐÄ",
                                                            "§õ9¦ù"), (object) id)
      ._xx____xxx___x_xx_xx_x_x(Decode("\u009Aca`znL^PJ-",
                                       "\u000Cí\u0003\u0002¢]!0"), (object) position);
      return _service.___xx_xx_xx_x_xx_____xx<
        WelreLio._x_xxx__xx_xxx___.ServiceResults.__xx____x__xxxx_xx_xxxx>(request);
    }

    /// <summary>
    /// Sends an identifier, an int and a text, in the grouped set.
    /// </summary>
    public override WelreLio._x_xxx__xx_xxx___.ServiceResults.__xx____x__xxxx_xx_xxxx _xx_xx_x__x__xx__x_xx__x(
      Guid id, int number, string text)
    {
      // Parameters are added in declaration order: id, number, then text.
      ________x___xx__x__xxxx_ request = _service._xxx_x_xx__xxx_xxx_(
                                   Decode(";\n\u0004\u000BáùÞöÇÎÍ\u009Aúª¤°´¶\u009C\u0088·\u0097jo\u007FlL_CW\u007F'%$6", "«Î!Ì\u0004"), __xxx__x_xx__xxxx_xx____._xxx_xxxxx_x_x_xx_______)
      ._xx____xxx___x_xx_xx_x_x(Decode("? 91'<5\u0016\t\u001ABCFIC",
                                       "æF¾lí¥¼"), (object) id)
      ._xx____xxx___x_xx_xx_x_x(Decode("ãïûû÷àÅÄÖË", "ÝÅõÓâÌùçÔ\u00A0"), (object) number)
      ._xx____xxx___x_xx_xx_x_x(Decode("\u009B\u00990",
                                       "É\u00B0ìÄÔ¡ùÄ©\u0098"), text);
      return _service.___xx_xx_xx_x_xx_____xx<
        WelreLio._x_xxx__xx_xxx___.ServiceResults.__xx____x__xxxx_xx_xxxx>(request);
    }

    /// <summary>
    /// Identifier-only request with its own result type. It is built without a grouping argument,
    /// like the earliest overrides.
    /// </summary>
    public override WelreLio._x_xxx__xx_xxx___.ServiceResults._x__x__x_x__x_xxxxxxxx
      __xxx_x_xxx___x___xxx(
        Guid id)
    {
      // The single parameter's encoded name is much longer than the others, but it is restored the
      // same way: its key's first four characters make the seed.
      ________x___xx__x__xxxx_ request = _service._xxx_x_xx__xxx_xxx_(Decode("öÝ÷éå¢¥¨¦§~*3úÞ÷æ®²º¹·¤ô¶¤®|p^[grJH", "½\u0084¹·Ä"))
                                  ._xx____xxx___x_xx_xx_x_x
                                    (Decode(
                                       "\u001Fèçååüôâùñßìäá¦°©ש««¡£³¬¨­¦¯âÙÿÎÑíãåÎÆ¡\u009E\u009D\u009A\u008F\u009B\u0085~{øóÁÅç¸ÞÏÒ£«°«·¬¦«ê\u00ADêßé²ÉêÙÏÈ\u0085nl¸ÐÓ§··º·óÁÏüüîôë÷Ó²¦ó§¹£",
                                       "\u0088·/hËv*\u000BÆØ"), (object) id);
      return _service.___xx_xx_xx_x_xx_____xx<
        WelreLio._x_xxx__xx_xxx___.ServiceResults._x__x__x_x__x_xxxxxxxx>(request);
    }

    /// <summary>
    /// Identifier-only request without a grouping argument, dispatched synchronously.
    /// </summary>
    public override WelreLio._x_xxx__xx_xxx___.ServiceResults.__xx____x__xxxx_xx_xxxx ____x_xxxx__xx__xxxxxx__(Guid id)
    {
      ________x___xx__x__xxxx_ request = _service._xxx_x_xx__xxx_xxx_(
                                   Decode("ËÈÓ®(\u009E¶¬³u\u007FÕðàãõ×ËÔÈÚµ÷­ôÑ«Í±§\u0081¬¹á\u008FÞ\u0098ÌÙÜÖÎÏÓíëÐ¯«ÕÈ¿¿Ä¾æïîà",
                                          "ËÈ,'´\u0012ÅÀ\u0092H~Ù"))
                                  ._xx____xxx___x_xx_xx_x_x(Decode("&%\r\t8\u001C",
                                                                   "^ÄÈi¢Aá»ð"), (object) id);
      return _service.___xx_xx_xx_x_xx_____xx<
        WelreLio._x_xxx__xx_xxx___.ServiceResults.__xx____x__xxxx_xx_xxxx>(request);
    }

    /// <summary>
    /// Sends an identifier and a flag and returns one wrapped object.
    /// </summary>
    public override WelreLio._x_xxx__xx_xxx___.ServiceResults._x_xxx_x_x__xxx_x_xx____<
      WelreLio._x_xxx__xx_xxx___.__xxx_x_xxx____x_xx__x_x._xx____xx__xxxx_xxx__xx_> _x_xxxxxxxxx___x__xx_x(
      Guid id, bool flag)
    {
      // The flag is boxed after the identifier, so the service sees id first and then the flag.
      ________x___xx__x__xxxx_ request = _service._xxx_x_xx__xxx_xxx_(
                                   Decode("÷{¥\u0091¤ú¢¦Ã\u009C}\u009A¼·äç÷»®¦¦÷á\u0091£±º²õß¶Þµ´¶Ø×Ê÷ÞÉÐÇ«¨©¥",
                                          "¦4ý~<?¾\u000FÂ{"))
                                  ._xx____xxx___x_xx_xx_x_x(Decode("ziy}lH",
                                                                   "ûbÛÎsh\u0096\u0001"), (object) id)
                                  ._xx____xxx___x_xx_xx_x_x(Decode("ÛÆ°¾¼²COOéÔÔÎËéÍçèëø", "\u0096\u0088ÖÜØÒ½¡"),
                                                            (object) flag);
      return _service.___xx_xx_xx_x_xx_____xx<
        WelreLio._x_xxx__xx_xxx___.ServiceResults._x_xxx_x_x__xxx_x_xx____<
          WelreLio._x_xxx__xx_xxx___.__xxx_x_xxx____x_xx__x_x._xx____xx__xxxx_xxx__xx_>>(request);
    }

    /// <summary>
    /// Sends one enum value and returns a single wrapped item; the enum is boxed as its own type
    /// here, unlike the int cast used in the other single-enum call.
    /// </summary>
    public override WelreLio._x_xxx__xx_xxx___.ServiceResults._x_xxx_x_x__xxx_x_xx____<
      WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x_xx__xxxxx____x_xx__._x__xxx__x__x_xxx___xx_>
      ____xxxxxx____x__xxx___(WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xx_xxx_x__xxxxxx___x___ kind)
    {
      // The builder call has no grouping argument; only the enum parameter is chained.
      ________x___xx__x__xxxx_ request = _service._xxx_x_xx__xxx_xxx_(Decode(
        "OJGF\\YN½×ÙÎù¯¿´¶\u008Cø«£ª´¡¨õØÚÍô££¾\u007Fy\u001E\u000F\u001B\u0011\u0014\u0016\u001A\u0013\u0018\u001F",
        "\u008DÊØ°(\u0010wHnPR¥ÜýB"))
      ._xx____xxx___x_xx_xx_x_x(Decode("ÒíåìÖÈÙ",
                                       "UìJ7eÛ"),
                                (object) kind);
      return _service.___xx_xx_xx_x_xx_____xx<
        WelreLio._x_xxx__xx_xxx___.ServiceResults._x_xxx_x_x__xxx_x_xx____<
          WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x_xx__xxxxx____x_xx__._x__xxx__x__x_xxx___xx_>>(request);
    }

    /// <summary>
    /// Same return type as the single-enum call above, but with two extra flags. It uses the fourth
    /// dispatch method instead of the common synchronous one.
    /// </summary>
    public override WelreLio._x_xxx__xx_xxx___.ServiceResults._x_xxx_x_x__xxx_x_xx____<
      WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x_xx__xxxxx____x_xx__._x__xxx__x__x_xxx___xx_> _xxx_xx_xx___x_____xx_x_(
        WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xx_xxx_x__xxxxxx___x___ kind, bool firstFlag, bool secondFlag)
    {
      // Parameters go in declaration order: kind, firstFlag, then secondFlag, each boxed.
      ________x___xx__x__xxxx_ request = _service._xxx_x_xx__xxx_xxx_(Decode(
        "Êèêýïýðüï\u0095þ¨÷÷\u00AD\u00B3º¨¦þ¢¨{tryF=:<{xxsk.",
        "ä+\u0090/À°¦"))
      ._xx____xxx___x_xx_xx_x_x(Decode("ã÷âßÚÒ",
                                       ".Ç%·Û"),
                                (object) kind)
      ._xx____xxx___x_xx_xx_x_x(Decode("T\"9\u0001=-\u0016\u0008\0\u000EãåÜþýÀÂÀß",
                                       "\"Héçm;WjZ?"),
                                (object) firstFlag)
      ._xx____xxx___x_xx_xx_x_x(Decode("\u008B\u009A\u00A0\u0096\u0097bXd|PHTRq#*6(",
                                       "öÀ§\u0083®ã\u0089@mA\u0096ûùº"),
                                (object) secondFlag);
      // Only this override and the stream call use this dispatch method, so results from these two
      // may come back through a different path than those of the other synchronous overrides.
      return _service._xxxxx_x____x_xxxxx_x_x_<
        WelreLio._x_xxx__xx_xxx___.ServiceResults._x_xxx_x_x__xxx_x_xx____<
          WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x_xx__xxxxx____x_xx__._x__xxx__x__x_xxx___xx_>>(request);
    }

    /// <summary>
    /// Sends one flag and returns a single wrapped item of another type.
    /// </summary>
    public override WelreLio._x_xxx__xx_xxx___.ServiceResults._x_xxx_x_x__xxx_x_xx____<
      WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x_xx__xxxxx____x_xx__.___x__xx___xx_xxx______>
      _xxx_____xxxxxx__xx_x_x_(bool flag)
    {
      // The flag is boxed to choose the object overload; no other parameters or grouping argument
      // are added.
      ________x___xx__x__xxxx_ request = _service._xxx_x_xx__xxx_xxx_(Decode(
                                     "\u00A0\u009Fp\u007FueRJKZYn\u001D?2<\u0010\u000E3\u001AãèûûèðÞÐÌÊµ",
                                     "Îl\u00835T\u0094ËÁ"))._xx____xxx___x_xx_xx_x_x(Decode("<66;ÅÈöÒÕÉûÛ",
                                                                                            "\u00ADO·\u001D7"),
                                                                                     (object) flag);
      return _service.___xx_xx_xx_x_xx_____xx<WelreLio._x_xxx__xx_xxx___.ServiceResults._x_xxx_x_x__xxx_x_xx____<
        WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x_xx__xxxxx____x_xx__.___x__xx___xx_xxx______>>(request);
    }
  }
}
