/*
 * Turns calls on the abstract members of _x_xx__xxxxxx__x_x_x_xx into requests that a shared
 * __xx_x___xxxxxx_xx_xx_x carries out. Every override except ___x___x____xx___x_x___x asks
 * _service.__x_xx__xxxxx__x__xx__x for a request keyed by a string that Decode produces, sometimes
 * with a member of __xx_xx_x_xxx_____x_x_x_ as a second argument. It then attaches any arguments
 * as chained pairs of a decoded string and a value, and passes the request to one _service
 * dispatch method whose typed result it returns. Synchronous overrides dispatch through
 * _xxx__xx__x__xx__xxx____, or through _x__xxx__xx___x___x__x_ in two cases. Async ones await
 * _xx__xxxxxxx___x___xx__x or _x____x_xx_x_xxxx_x___x. The only state is the two readonly fields
 * set by the constructor, and no member needs another to have been called first.
 */
using WelreLio;
using WelreLio._xx_x_x__x_______x_______x_x;
using WelreLio.___x_x_x___xx_x_x_____;
using WelreLio.Support.Events;
using WelreLio.Support.Location;

namespace WelreLio.__x__x_xx____x______x_x_._x_xx_x____x__xxx_xxxx;

/// <summary>
/// Each override only maps typed arguments onto a request object and leaves all transport and
/// result handling to _service. The class holds no mutable state of its own, so adding a member
/// means repeating the pattern: build, chain values, dispatch.
/// </summary>
public class _x_xxxxx________xx______ : _x_xx__xxxxxx__x_x_x_xx
{
    /// <summary>
    /// Builds every request and performs every dispatch in this class. It is assigned once in the
    /// constructor and never replaced.
    /// </summary>
    private readonly __xx_x___xxxxxx_xx_xx_x _service;
    /// <summary>
    /// Read in one place only, ___xxx_xx_______xxxxxx__, which attaches its
    /// _xxxx_xx_x__xxx_x_x__xxx member as the last value of that request.
    /// </summary>
    private readonly WelreLio._xx__xx__x_x_x___x__xxx_._x_x___x_x_xx_xx_x_xx__x _clientInfo;

    /// <summary>
    /// Both references are stored without checks. A null service shows up as a
    /// NullReferenceException on the first call to any member. A null clientInfo shows up only when
    /// ___xxx_xx_______xxxxxx__ runs.
    /// </summary>
    public _x_xxxxx________xx______(__xx_x___xxxxxx_xx_xx_x service, WelreLio._xx__xx__x_x_x___x__xxx_._x_x___x_x_xx_xx_x_xx__x clientInfo)
    {
        _service = service;
        _clientInfo = clientInfo;
    }

    /// <summary>
    /// Builds a request with one attached value, the id, and returns the synchronous dispatch
    /// result unchanged, typed as _xxx_xx__x___x_xx__xxx&lt;bool&gt;.
    /// </summary>
    public override WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_._xxx_xx__x___x_xx__xxx<bool> __x_x__x_xx___x_xxxxxx(System.Guid id)
    {
        // The explicit (object) cast gives the value the static type object, which boxes value
        // types such as Guid, bool, int and long. Strings are passed uncast throughout this class.
        _xx___xx__x____x__xxx request = _service.__x_xx__xxxxx__x__xx__x(Decode("UhfmG[|XY,/|\u001E\u000E\r\u001C4\u000FåâüÜØÎÝÁ", "_¥\u0016ê%}æ\u0099ª"))._xxx____xxx_xx_x__x__x__(Decode("X3)&84\0", ""), (object)id);
        return _service._xxx__xx__x__xx__xxx____<WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_._xxx_xx__x___x_xx__xxx<bool>>(request);
    }

    /// <summary>
    /// Reverses a character-wise XOR mask. XOR is its own inverse, so running Decode twice with the
    /// same key returns the input. Only the first four characters of key affect the output, and
    /// text of any length is accepted.
    /// </summary>
    private static string Decode(string text, string key)
    {
        // Reads key[0] through key[3], so key must hold at least four characters or indexing
        // throws IndexOutOfRangeException. The sum is computed as int and the cast to char keeps
        // only its low 16 bits. For example, keys whose first four codes are 1, 2, 3 and 4 give
        // seed 10.
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = text.ToCharArray();
        for (int index = 0; index < chars.Length; index++)
        {
            // The mask is (seed + index * 7) % 255, which is always between 0 and 254, so only the
            // low eight bits of each character can change. With seed 10 the masks for indexes 0, 1
            // and 2 are 10, 17 and 24. At index 36 the mask is 262 % 255 = 7.
            chars[index] = (char)(chars[index] ^ ((seed + index * 7) % 255));
        }
        // Builds a new string from the modified array, so the input string is left untouched.
        return new string(chars);
    }

    /// <summary>
    /// The only override that builds no request: it forwards straight to
    /// _service._x___x_xxx___x_x_x_xxx_x and returns its bool.
    /// </summary>
    public override bool ___x___x____xx___x_x___x()
    {
        return _service._x___x_xxx___x_x_x_xxx_x();
    }

    /// <summary>
    /// Attaches userName, password and then the client value taken from _clientInfo, in that order.
    /// It awaits _xx__xxxxxxx___x___xx__x, so exceptions from the dispatch surface when the
    /// returned Task is awaited.
    /// </summary>
    public override async System.Threading.Tasks.Task<WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_.__xxx_xxxx__xxxx__x_x> ___xxx_xx_______xxxxxx__(string userName, string password)
    {
        _xx___xx__x____x__xxx request = _service.__x_xx__xxxxx__x__xx__x(Decode("ÒíýàøÖçÝÞ©¤á\u0094©\u0097\u0082", "Æá\u0015Ã\u00165\\"))._xxx____xxx_xx_x__x__x__(Decode("", "¦±S¢\u0018"), userName)._xxx____xxx_xx_x__x__x__(Decode("", ""), password)._xxx____xxx_xx_x__x__x__(Decode("\rìëýûÕÝÝÓ", "8_íøÖwîJd)"), _clientInfo._xxxx_xx_x__xxx_x_x__xxx);
        return await _service._xx__xxxxxxx___x___xx__x<WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_.__xxx_xxxx__xxxx__x_x>(request);
    }

    /// <summary>
    /// Attaches the boxed id and then text, and awaits _xx__xxxxxxx___x___xx__x.
    /// </summary>
    public override async System.Threading.Tasks.Task<WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_._x_xx_x__x___x___x_xx_> _x_x_xxxxxx_xxx_xxxx_x_x(System.Guid id, string text)
    {
        _xx___xx__x____x__xxx request = _service.__x_xx__xxxxx__x__xx__x(Decode("", ""))._xxx____xxx_xx_x__x__x__(Decode("(\u0017\u000E\00ä", ""), (object)id)._xxx____xxx_xx_x__x__x__(Decode("ÿÌÎÔ", "w£¶ÊmÊ\r÷)¹D"), text);
        return await _service._xx__xxxxxxx___x___xx__x<WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_._x_xx_x__x___x___x_xx_>(request);
    }

    /// <summary>
    /// Synchronous counterpart in shape to ____x___x__xx__x_xx____: one boxed id, result returned
    /// directly.
    /// </summary>
    public override WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_._x_xx_x__x___x___x_xx_ _xxx___x____xxx_xxx__xx_(System.Guid id)
    {
        _xx___xx__x____x__xxx request = _service.__x_xx__xxxxx__x__xx__x(Decode("õÈÆÍ§»\u009C¸¹\u008C\u008FÜ¾geuc{g^RS/", ""))._xxx____xxx_xx_x__x__x__(Decode("¦¹³°\u008E®\u008A", "Â\\#\u0082\u0010"), (object)id);
        return _service._xxx__xx__x__xx__xxx____<WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_._x_xx_x__x___x___x_xx_>(request);
    }

    /// <summary>
    /// Attaches all eight arguments in parameter order. The two bools are boxed and text6 is added
    /// last, after flag2.
    /// </summary>
    public override async System.Threading.Tasks.Task<WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_._x_xxxx__x___xxx> _xxxxx_xxxxx_xx_xxxxx_xx(string text1, string text2, string text3, string text4, string text5, bool flag1, bool flag2, string text6)
    {
        // A long single chain: every _xxx____xxx_xx_x__x__x__ call returns a request-typed object
        // that the next call extends. Inserting a value means adding one more link at the desired
        // position.
        _xx___xx__x____x__xxx request = _service.__x_xx__xxxxx__x__xx__x(Decode("qLBA[7\0<=\u0008\u000B@5\u000FáêæüáÄÍÚÉ\u00AD¾", "\u001BÌ\u001A 3"))._xxx____xxx_xx_x__x__x__(Decode("ñöÃÀÜ", "÷P\u00AD\u009Ee»\u000Féü\u008ExJï"), text1)._xxx____xxx_xx_x__x__x__(Decode("\u0007\u001FöÿäõÓÌ", "\u0014\u001FyÊ"), text2)._xxx____xxx_xx_x__x__x__(Decode("ûÍÙÁÍ\u008E¦£°", "\u0011o@ÜJ."), text3)._xxx____xxx_xx_x__x__x__(Decode("æðëëèÌÙÞ", "®\u0098Nô£ð»\u000BT34Üt"), text4)._xxx____xxx_xx_x__x__x__(Decode("GJ%5 41\u0006", ""), text5)._xxx____xxx_xx_x__x__x__(Decode("\u0016\u001AñþøþÖÝÕÅ", ""), (object)flag1)._xxx____xxx_xx_x__x__x__(Decode("", "R/bùÀ@ö#b"), (object)flag2)._xxx____xxx_xx_x__x__x__(Decode("\u0080\u008Ec{d~pBkAU48", ""), text6);
        return await _service._xx__xxxxxxx___x___xx__x<WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_._x_xxxx__x___xxx>(request);
    }

    /// <summary>
    /// Builds the request from the decoded key alone and attaches no values.
    /// </summary>
    public override WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_._xxx_x__xxxxx__x___x__ _xx___x_x_x_x_x_x_xx_x()
    {
        _xx___xx__x____x__xxx request = _service.__x_xx__xxxxx__x__xx__x(Decode("çÞ°¿µ¥\u0092\u008A\u008B\u009A\u0099-Nuc_FO\\O/<\u00068;\u000B", "o§\u001F~¥\u0093Á8|l4à¢\u008AÔ·"));
        return _service._xxx__xx__x__xx__xxx____<WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_._xxx_x__xxxxx__x___x__>(request);
    }

    /// <summary>
    /// Attaches the single text argument uncast, then returns a wrapper around
    /// _xx__xx_xx__xxx____xx_xx.
    /// </summary>
    public override WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_._xxx_xx__x___x_xx__xxx<WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__x_xx_x___xx_______x_._xx__xx_xx__xxx____xx_xx> ___xx_x____x_xx___x__x(string text)
    {
        _xx___xx__x____x__xxx request = _service.__x_xx__xxxxx__x__xx__x(Decode(" \u001FóþêäÑËÌÛÚï\u0080«¡\u009A\u0096\u0086\u009D¹cda`rWc_^P", "µÉ\u00ADF6\u009AæÌ¤\u0084¦ª"))._xxx____xxx_xx_x__x__x__(Decode("", "S\u0012\u0084ÜjfÌ"), text);
        return _service._xxx__xx__x__xx__xxx____<WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_._xxx_xx__x___x_xx__xxx<WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__x_xx_x___xx_______x_._xx__xx_xx__xxx____xx_xx>>(request);
    }

    /// <summary>
    /// Like _xx___x_x_x_x_x_x_xx_x, this takes no arguments and the request carries only its
    /// decoded key.
    /// </summary>
    public override WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_.__xxxx_x__x__x__xx___x_ _xx_x_x__x__x___xxxxx_x_()
    {
        _xx___xx__x____x__xxx request = _service.__x_xx__xxxxx__x__xx__x(Decode("OFXG]M\n\"32\u0001F7\u0012\nÇþòóÏÛãßÎ°", ""));
        return _service._xxx__xx__x__xx__xxx____<WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_.__xxxx_x__x__x__xx___x_>(request);
    }

    /// <summary>
    /// Takes no arguments. The dispatch is typed to return _xxx_xx__x___x_xx__xxx&lt;string&gt;.
    /// </summary>
    public override WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_._xxx_xx__x___x_xx__xxx<string> __xxx__x_xx_x_x_xx___xx_()
    {
        _xx___xx__x____x__xxx request = _service.__x_xx__xxxxx__x__xx__x(Decode("µ\u0088\u0086\u008Dfx]wxON\u001B|'=\u001F';\u000B-\u001A;ñáÄóä", "\u009E¸e*Û\u0094òH.EX"));
        return _service._xxx__xx__x__xx__xxx____<WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_._xxx_xx__x___x_xx__xxx<string>>(request);
    }

    /// <summary>
    /// The only member that passes __xx_xx_x_xxx_____x_x_x_._x_xxx_x__xxx_x_x_xx_xx_ as the
    /// factory's second argument. The request carries no attached values.
    /// </summary>
    public override WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_._xxx_xx__x___x_xx__xxx<string> _xx__x_xxxx_x__x__xxx__x()
    {
        _xx___xx__x____x__xxx request = _service.__x_xx__xxxxx__x__xx__x(Decode("ÛêäëÁÙþÖ§®\u00ADú\u009B\u0086\u009E·\u008AoizPrGhPKZ\u0013?8", ""), __xx_xx_x_xxx_____x_x_x_._x_xxx_x__xxx_x_x_xx_xx_);
        return _service._xxx__xx__x__xx__xxx____<WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_._xxx_xx__x___x_xx__xxx<string>>(request);
    }

    /// <summary>
    /// Besides id and since, a constant 12 is boxed and attached on every call, whatever the
    /// arguments are.
    /// </summary>
    public override WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_.___x_xxxx_x____xx_x__x __xx____xxx_x____x_x___x(System.Guid id, System.DateTime since)
    {
        _xx___xx__x____x__xxx request = _service.__x_xx__xxxxx__x__xx__x(Decode("", "\u001CïE|^ÂtÕù\u0092@"))._xxx____xxx_xx_x__x__x__(Decode("]4,=5+\r", ""), (object)id)._xxx____xxx_xx_x__x__x__(Decode("", "föï\u0085\u0099Z"), (object)since)._xxx____xxx_xx_x__x__x__(Decode("", "b°nh÷"), (object)12);
        return _service._xxx__xx__x__xx__xxx____<WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_.___x_xxxx_x____xx_x__x>(request);
    }

    /// <summary>
    /// Attaches id and the caller's count without range checks, so zero or negative counts are
    /// passed on as given.
    /// </summary>
    public override WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_._xxx_xx__x___x_xx__xxx<System.Collections.Generic.List<System.Guid>> _xx_______xxx_xx_xx_xx_x(System.Guid id, int count)
    {
        _xx___xx__x____x__xxx request = _service.__x_xx__xxxxx__x__xx__x(Decode("óÂÜÃÙ±\u0086¾¿¶\u0085Â³\u009EwYhv|vB]U6\04$", "\u0099|ßª¬"))._xxx____xxx_xx_x__x__x__(Decode("", "eë;_NwN\u0005Dlö6"), (object)id)._xxx____xxx_xx_x__x__x__(Decode("KK'? ", ""), (object)count);
        return _service._xxx__xx__x__xx__xxx____<WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_._xxx_xx__x___x_xx__xxx<System.Collections.Generic.List<System.Guid>>>(request);
    }

    /// <summary>
    /// Boxing otherId follows Nullable rules: without a value it becomes a null reference, and with
    /// a value it becomes a boxed Guid. Awaits _x____x_xx_x_xxxx_x___x.
    /// </summary>
    public override async System.Threading.Tasks.Task<WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_._xxx_xx__x___x_xx__xxx<string>> _x__xx__x___xxx_xx_x___(System.Guid id, System.Nullable<System.Guid> otherId, WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__xxxx_xx___x__xx____xx_ kind)
    {
        _xx___xx__x____x__xxx request = _service.__x_xx__xxxxx__x__xx__x(Decode("\u0011,\"!;\u0017 \u001C\u001Dèë\u00A0ÑøÐøÚÖ²³\u009B§°", ""))._xxx____xxx_xx_x__x__x__(Decode("ûÒÆÇÛõ§", "\u0092Z\u0006¦î"), (object)id)._xxx____xxx_xx_x__x__x__(Decode("pj`~ESgQ", "fg\r)Vê(Ë"), (object)otherId)._xxx____xxx_xx_x__x__x__(Decode("", ""), (object)kind);
        return await _service._x____x_xx_x_xxxx_x___x<WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_._xxx_xx__x___x_xx__xxx<string>>(request);
    }

    /// <summary>
    /// Attaches only the boxed id and awaits _x____x_xx_x_xxxx_x___x.
    /// </summary>
    public override async System.Threading.Tasks.Task<WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_.____x____x____xxx_x_x_x_> __xx___xxx_x___x_xxx_x(System.Guid id)
    {
        _xx___xx__x____x__xxx request = _service.__x_xx__xxxxx__x__xx__x(Decode("", "SÕ\u00113\u001B¢sÂ\u000FøO-"))._xxx____xxx_xx_x__x__x__(Decode("", ""), (object)id);
        return await _service._x____x_xx_x_xxxx_x___x<WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_.____x____x____xxx_x_x_x_>(request);
    }

    /// <summary>
    /// id and kind are boxed, while items is attached uncast as the list reference itself. The
    /// dispatch is awaited through _x____x_xx_x_xxxx_x___x.
    /// </summary>
    public override async System.Threading.Tasks.Task<WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_._xxx_xx__x___x_xx__xxx<bool>> _x___x_x_x_x____xxx_x_x(System.Guid id, WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.___xxxxxx_x__x___xxxx_x kind, System.Collections.Generic.List<WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__xx_x_x_x_x_x_xxxx._xxxxxx__xx__x__x_xxx_x_> items)
    {
        _xx___xx__x____x__xxx request = _service.__x_xx__xxxxx__x__xx__x(Decode("ÃòìÓÉÁö®¯¦µò±\u009B\u0096\u0098umMd|MEsZ#\"=&", ""))._xxx____xxx_xx_x__x__x__(Decode("\u0018óéæøÔÀ", "\u0019aØ'lM]º_¦aØW\"s$I° _"), (object)id)._xxx____xxx_xx_x__x__x__(Decode("", "à\u009D~Ð/VeïNgñé"), (object)kind)._xxx____xxx_xx_x__x__x__(Decode("\u001Föêû÷áÄÍÐÏ°¥£«", "'\u009BQiLùÓL\u0017"), items);
        return await _service._x____x_xx_x_xxxx_x___x<WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_._xxx_xx__x___x_xx__xxx<bool>>(request);
    }

    /// <summary>
    /// Same single-id shape as _xxx___x____xxx_xxx__xx_, but awaited through
    /// _xx__xxxxxxx___x___xx__x.
    /// </summary>
    public override async System.Threading.Tasks.Task<WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_._x_xx_x__x___x___x_xx_> ____x___x__xxx__x_xx____(System.Guid id)
    {
        _xx___xx__x____x__xxx request = _service.__x_xx__xxxxx__x__xx__x(Decode("", "\u0013\t]Æf\u009FMÐ@"))._xxx____xxx_xx_x__x__x__(Decode("\r\u000CãÿÝÿ", ""), (object)id);
        return await _service._xx__xxxxxxx___x___xx__x<WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_._x_xx_x__x___x___x_xx_>(request);
    }

    /// <summary>
    /// Attaches the text argument and awaits _xx__xxxxxxx___x___xx__x.
    /// </summary>
    public override async System.Threading.Tasks.Task<WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_._x_xx_x__x___x___x_xx_> _x_xx__xx_xxxxx__xxxxxxx(string text)
    {
        _xx___xx__x____x__xxx request = _service.__x_xx__xxxxx__x__xx__x(Decode(";\n\u0004\u000BáùÞöÇÎÍ\u009Aï¦¤µ\u0088¾\u0095\u009E\u0083\u0094qnC}lCYqV# <", "MþÍNÏû>+í\u000F:"))._xxx____xxx_xx_x__x__x__(Decode("R]PN-+<=", ""), text);
        return await _service._xx__xxxxxxx___x___xx__x<WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_._x_xx_x__x___x___x_xx_>(request);
    }

    /// <summary>
    /// Synchronous despite taking paging-like numbers. The long and int are boxed separately and
    /// attached after id.
    /// </summary>
    public override WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_.__x_xx__xxxx__xx_x_x__xx _xx_x_xxxxxx_x_x_xxx__xx(System.Guid id, long position, int count)
    {
        // Passes __xx_xx_x_xxx_____x_x_x_.___xxx_xx_____xx_x__x__ as the second factory argument,
        // as _xx_______x__x_xxx__ and _x_x_xxx___x_x__x_xxx_x also do.
        _xx___xx__x____x__xxx request = _service.__x_xx__xxxxx__x__xx__x(Decode("o&8'=-*\u0002\u0013\u0012á¦×òêöÉÁÌ¤º\u009C¯³\u0087¯\u0097\u0095uiL~hJ@", "\u00138A¯úµkF5\u0006à\u0087¸<9Sm-"), __xx_xx_x_xxx_____x_x_x_.___xxx_xx_____xx_x__x__)._xxx____xxx_xx_x__x__x__(Decode("\u0085\u0084koZ~", "zrFÃ×\u000B$½R"), (object)id)._xxx____xxx_xx_x__x__x__(Decode("\rñíáîîÎÉÅØ°", "\u0008/Pö\u0092\u00ADvá"), (object)position)._xxx____xxx_xx_x__x__x__(Decode("", "´¦¿½©Ø\u000C\u001EÔ>\u0086~"), (object)count);
        return _service._xxx__xx__x__xx__xxx____<WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_.__x_xx__xxxx__xx_x_x__xx>(request);
    }

    /// <summary>
    /// Returns the same result type as _xx_x_xxxxxx_x_x_xxx__xx but attaches only id, and awaits
    /// _x____x_xx_x_xxxx_x___x instead of dispatching synchronously.
    /// </summary>
    public override async System.Threading.Tasks.Task<WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_.__x_xx__xxxx__xx_x_x__xx> _xx_______x__x_xxx__(System.Guid id)
    {
        _xx___xx__x____x__xxx request = _service.__x_xx__xxxxx__x__xx__x(Decode("", "Z¥tdþ ½\u001DÞ¶^"), __xx_xx_x_xxx_____x_x_x_.___xxx_xx_____xx_x__x__)._xxx____xxx_xx_x__x__x__(Decode("&930\u000E.\n", ""), (object)id);
        return await _service._x____x_xx_x_xxxx_x___x<WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_.__x_xx__xxxx__xx_x_x__xx>(request);
    }

    /// <summary>
    /// kind is converted to int before boxing, so the attached value is an int rather than a value
    /// of kind's own type. It is the only argument handled this way here.
    /// </summary>
    public override WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_._x_xxxx__x___xxx ____x_x_x__x___xx____x(WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__x__xx_xxxxxx_xxxx____ kind)
    {
        _xx___xx__x____x__xxx request = _service.__x_xx__xxxxx__x__xx__x(Decode("h';&2,)\u0003\u0014\u0013â§ÈóéëêÇÍ¨õ\u009B§°", "dX*T\u0006~\u009F\t"), __xx_xx_x_xxx_____x_x_x_._xxx_x_xx__xx_x_x__x__)._xxx____xxx_xx_x__x__x__(Decode("zcwiOIQI\u00160 2", "âïmÉ\u008Fp-rê"), (object)(int)kind);
        return _service._xxx__xx__x__xx__xxx____<WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_._x_xxxx__x___xxx>(request);
    }

    /// <summary>
    /// One of the members that pass __xx_xx_x_xxx_____x_x_x_._xxx_x_xx__xx_x_x__x__ to the factory.
    /// It attaches only id.
    /// </summary>
    public override WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_.__x_xx__xxxx__x_xx__x_x ___x__x_xx__xx_xx_xx_x_(System.Guid id)
    {
        _xx___xx__x____x__xxx request = _service.__x_xx__xxxxx__x__xx__x(Decode("", "¾û!kW"), __xx_xx_x_xxx_____x_x_x_._xxx_x_xx__xx_x_x__x__)._xxx____xxx_xx_x__x__x__(Decode("", "\u0090áF1óðú\u0089(íÆej\u0003"), (object)id);
        return _service._xxx__xx__x__xx__xxx____<WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_.__x_xx__xxxx__x_xx__x_x>(request);
    }

    /// <summary>
    /// Attaches id, then options and entries uncast. The dictionary reference is handed over as is.
    /// </summary>
    public override WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_._xxx_xx__x___x_xx__xxx<WelreLio._xx__xx__x_x_x___x__xxx_._x__xx________xx___xxxx._x___x______x_xx___x> __x_xxx_____xx_x_x_xxx(System.Guid id, WelreLio._xx__xx__x_x_x___x__xxx_._x__xx________xx___xxxx.__xxx________xx___xx___x options, System.Collections.Generic.Dictionary<System.Guid, WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx____xx_xxx_xx_x__x_xx> entries)
    {
        _xx___xx__x____x__xxx request = _service.__x_xx__xxxxx__x__xx__x(Decode("", "\\JÌê»¶?\u0005¢@o\u0080É"), __xx_xx_x_xxx_____x_x_x_._xxx_x_xx__xx_x_x__x__)._xxx____xxx_xx_x__x__x__(Decode("", "\u0092·\u00A0ì\u000FR~íäv"), (object)id)._xxx____xxx_xx_x__x__x__(Decode("\u0018êÿûíÙöÛÐÎº", ""), options)._xxx____xxx_xx_x__x__x__(Decode("¤¢¼¹\u008D\u009E°\u009Bcb}fsQY", "i-4ü-%\u000F¹²ÊÊ"), entries);
        return _service._xxx__xx__x__xx__xxx____<WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_._xxx_xx__x___x_xx__xxx<WelreLio._xx__xx__x_x_x___x__xxx_._x__xx________xx___xxxx._x___x______x_xx___x>>(request);
    }

    /// <summary>
    /// Attaches the boxed id and then text.
    /// </summary>
    public override WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_._x_xx_x__x___x___x_xx_ _x__xx_xxxx____xxx__x__(System.Guid id, string text)
    {
        _xx___xx__x____x__xxx request = _service.__x_xx__xxxxx__x__xx__x(Decode("\u00A0\u009Fp\u007FueRJKZYn\u001B:40\r\u001F!\0îäËçîÌØãÝÏ©¿\u00A0", "=zuÆô"), __xx_xx_x_xxx_____x_x_x_._xxx_x_xx__xx_x_x__x__)._xxx____xxx_xx_x__x__x__(Decode("\u001E\r\u0015áÀô", ""), (object)id)._xxx____xxx_xx_x__x__x__(Decode("\u0013\u0005çîâíÉÈÀ", "n\u000F ØÇ0¸BSa³ÚÍ"), text);
        return _service._xxx__xx__x__xx__xxx____<WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_._x_xx_x__x___x___x_xx_>(request);
    }

    /// <summary>
    /// Takes no arguments and attaches nothing. It differs from the other argument-less members
    /// only by its factory second argument and its list-typed result.
    /// </summary>
    public override WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_._xxx_xx__x___x_xx__xxx<System.Collections.Generic.List<WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__x_x_x____xxxx_xxx__xx_>> _x__x__xx__xxx____x____x()
    {
        _xx___xx__x____x__xxx request = _service.__x_xx__xxxxx__x__xx__x(Decode("¨fxg}mjBSR!f\u00172*\"\u0003\u001C\u001DííÌ÷ñÁÅÖØ²´", "\u00A0×¯ÓD}"), __xx_xx_x_xxx_____x_x_x_._xxx_x_xx__xx_x_x__x__);
        return _service._xxx__xx__x__xx__xxx____<WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_._xxx_xx__x___x_xx__xxx<System.Collections.Generic.List<WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__x_x_x____xxxx_xxx__xx_>>>(request);
    }

    /// <summary>
    /// Here otherId is a plain Guid, so it always boxes to a Guid value and never to null, unlike
    /// in _x__xx__x___xxx_xx_x___.
    /// </summary>
    public override WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_._x_xx_x__x___x___x_xx_ __xx_x_x___xxx____xx___x(System.Guid id, System.Guid otherId, string text)
    {
        _xx___xx__x____x__xxx request = _service.__x_xx__xxxxx__x__xx__x(Decode("\u0094«§ª\u0086\u0098½\u0097gnm:]PY^[V'91\u001C\r\u0006\u0017\u001B\u001BÆíÿÿÏÌÎÄ", "bÍ¦ðÎVAñJ"), __xx_xx_x_xxx_____x_x_x_._xxx_x_xx__xx_x_x__x__)._xxx____xxx_xx_x__x__x__(Decode("ÆÙÓÐ®\u008Eª", "Ci¦QmD]xn¨\u0015"), (object)id)._xxx____xxx_xx_x__x__x__(Decode("\u0008/\0\u0008ë¸ÐíëÎÂÆÒ¸¨¤¾±\u008B¥\u0097", "ËtÎXÀd·"), (object)otherId)._xxx____xxx_xx_x__x__x__(Decode("", "\u0010ü\t5<G\u0084"), text);
        return _service._xxx__xx__x__xx__xxx____<WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_._x_xx_x__x___x___x_xx_>(request);
    }

    /// <summary>
    /// Attaches only the boxed id and dispatches synchronously.
    /// </summary>
    public override WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_._x_xx_x__x___x___x_xx_ __x_x___x_x_x_x_x___x___(System.Guid id)
    {
        _xx___xx__x____x__xxx request = _service.__x_xx__xxxxx__x__xx__x(Decode("\u0014+'*\u0006\u0018=\u0017\u0018ïî»ßËÚÑÄÍª¯º»\u0095\u008D¨\u0099\u0092b`vY@DJXY%9", "ÆOhÈ\u0089\u00ADS.w"), __xx_xx_x_xxx_____x_x_x_._xxx_x_xx__xx_x_x__x__)._xxx____xxx_xx_x__x__x__(Decode("\u0014\u000FåâüÐÄ", "dãUØ"), (object)id);
        return _service._xxx__xx__x__xx__xxx____<WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_._x_xx_x__x___x___x_xx_>(request);
    }

    /// <summary>
    /// Attaches id, then otherId, and awaits _x____x_xx_x_xxxx_x___x for a
    /// _xxx_xx__x___x_xx__xxx&lt;System.DateTime&gt;.
    /// </summary>
    public override async System.Threading.Tasks.Task<WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_._xxx_xx__x___x_xx__xxx<System.DateTime>> _xxxx___x_xx___xxx__x_x_(System.Guid id, System.Guid otherId)
    {
        _xx___xx__x____x__xxx request = _service.__x_xx__xxxxx__x__xx__x(Decode("÷ÎÀÏ¥µ\u0082º»\u008A\u0089Þ¿esOahBIYUZ(9\u00194\u0006\0\u0016\u001E\u001BáÈòîÄüÆÛØ", "\u00AD;\u00865\u0090dÈ["), __xx_xx_x_xxx_____x_x_x_._xxx_x_xx__xx_x_x__x__)._xxx____xxx_xx_x__x__x__(Decode("Ø³©¦¸\u0094\u0080", ""), (object)id)._xxx____xxx_xx_x__x__x__(Decode("", "\u0097/+[Õ\u0011ò0q5³i(Æ"), (object)otherId);
        return await _service._x____x_xx_x_xxxx_x___x<WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_._xxx_xx__x___x_xx__xxx<System.DateTime>>(request);
    }

    /// <summary>
    /// Same two Guids as _xxxx___x_xx___xxx__x_x_, but with the ___xxx_xx_____xx_x__x__ factory
    /// argument and a different result type.
    /// </summary>
    public override async System.Threading.Tasks.Task<WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_.__x_xx__xxxx__xx_x_x__xx> _x_x_xxx___x_x__x_xxx_x(System.Guid id, System.Guid otherId)
    {
        _xx___xx__x____x__xxx request = _service.__x_xx__xxxxx__x__xx__x(Decode("", "HCñk"), __xx_xx_x_xxx_____x_x_x_.___xxx_xx_____xx_x__x__)._xxx____xxx_xx_x__x__x__(Decode("ûÒÆÇÛõ§", "áû\u000E\u00AD®õ$²"), (object)id)._xxx____xxx_xx_x__x__x__(Decode("gy`zAA]RP1\u00057", "4©ßHFÐ\\;ô\u009C"), (object)otherId);
        return await _service._x____x_xx_x_xxxx_x___x<WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_.__x_xx__xxxx__xx_x_x__xx>(request);
    }

    /// <summary>
    /// Attaches only the boxed id and dispatches synchronously.
    /// </summary>
    public override WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_._x_xx_x__x___x___x_xx_ ____x_x__x_x_x_xxxx(System.Guid id)
    {
        _xx___xx__x____x__xxx request = _service.__x_xx__xxxxx__x__xx__x(Decode("", "¼²:+V"), __xx_xx_x_xxx_____x_x_x_._xxx_x_xx__xx_x_x__x__)._xxx____xxx_xx_x__x__x__(Decode(",\u000B$,7T,\u0001\u000FêæâþäÄØÚÕ¯\u0081«", "\u001EïØ\\\u0084\\DT"), (object)id);
        return _service._xxx__xx__x__xx__xxx____<WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_._x_xx_x__x___x___x_xx_>(request);
    }

    /// <summary>
    /// The stream is attached through ___x_x____xxxx__x_xx__x instead of _xxx____xxx_xx_x__x__x__
    /// and dispatched through _x__xxx__xx___x___x__x_. This method neither disposes nor repositions
    /// the stream, so the caller keeps ownership.
    /// </summary>
    public override WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_._x_xx_x__x___x___x_xx_ ___xxx___x_x_xxxx___x_x(System.IO.Stream stream)
    {
        _xx___xx__x____x__xxx request = _service.__x_xx__xxxxx__x__xx__x(Decode("", ""), __xx_xx_x_xxx_____x_x_x_._xxx_x_xx__xx_x_x__x__).___x_x____xxxx__x_xx__x(Decode("", "\u0099j\u0013£"), stream);
        return _service._x__xxx__xx___x___x__x_<WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_._x_xx_x__x___x___x_xx_>(request);
    }

    /// <summary>
    /// Values are attached in the order id, otherId, options, kind, flag, ids. The bool therefore
    /// goes before the list, although ids comes before flag in the parameter list.
    /// </summary>
    public override WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_._xxx_xx__x___x_xx__xxx<WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx____xx_xxx_xx_x__x_xx> ______xx_x___xx__x___xx_(System.Guid id, System.Guid otherId, WelreLio._xx__xx__x_x_x___x__xxx_._x__xx________xx___xxxx.__xxx________xx___xx___x options, WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__x__x_x_x__xxxx__xx__x kind, System.Collections.Generic.List<System.Guid> ids, bool flag)
    {
        _xx___xx__x____x__xxx request = _service.__x_xx__xxxxx__x__xx__x(Decode("", "¾ñ\u008C¹,ô\\Pbâ"))._xxx____xxx_xx_x__x__x__(Decode("°³¿»\u0096\u0082", ""), (object)id)._xxx____xxx_xx_x__x__x__(Decode("", ""), (object)otherId)._xxx____xxx_xx_x__x__x__(Decode("eiz|hZ{D]M?", ""), options)._xxx____xxx_xx_x__x__x__(Decode("", "oÁc\u0095ú\u0098"), (object)kind)._xxx____xxx_xx_x__x__x__(Decode("", "\u0096â!\n\u0084Ðµ"), (object)flag)._xxx____xxx_xx_x__x__x__(Decode("", "ãN\u0008«G³%Ì7°µç"), ids);
        return _service._xxx__xx__x__xx__xxx____<WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_._xxx_xx__x___x_xx__xxx<WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx____xx_xxx_xx_x__x_xx>>(request);
    }

    /// <summary>
    /// The byte array goes in through __xx___x_xxxxxxx____x__ together with length and a fixed
    /// member of ______xxx_____x______x_.__xxxxxxx__xxxxx_xxx___x. index is not passed to that
    /// call. It is attached separately after id and is followed by total.
    /// </summary>
    public override WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_._x_xx_x__x___x___x_xx_ __x___x__x__x_x_xx_x__xx(System.Guid id, byte[] data, int index, int length, long total)
    {
        _xx___xx__x____x__xxx request = _service.__x_xx__xxxxx__x__xx__x(Decode("", "¾pu1A"), __xx_xx_x_xxx_____x_x_x_._xxx_x_xx__xx_x_x__x__).__xx___x_xxxxxxx____x__(WelreLio._xx__xx__x_x_x___x__xxx_.______xxx_____x______x_.__xxxxxxx__xxxxx_xxx___x._xx____xxxxx___x_x_xxxx_, data, length)._xxx____xxx_xx_x__x__x__(Decode("TW[_\n.", "\u0004ø7òX2nZ."), (object)id)._xxx____xxx_xx_x__x__x__(Decode("ëçãóÏâÜÝ¥¿", ""), (object)index)._xxx____xxx_xx_x__x__x__(Decode("", ""), (object)total);
        return _service._xxx__xx__x__xx__xxx____<WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_._x_xx_x__x___x___x_xx_>(request);
    }

    /// <summary>
    /// Attaches the boxed id, then the long size.
    /// </summary>
    public override WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_._x_xx_x__x___x___x_xx_ __x__x_x__xxxx_x____(System.Guid id, long size)
    {
        _xx___xx__x____x__xxx request = _service.__x_xx__xxxxx__x__xx__x(Decode("\u0096©¡¬\u0084\u009A£\u0099\u009Alo<SOA[_\\(\"(<#\u000B\u0007\u0010\u0012÷ÙèöüâÈØÏ£", ""), __xx_xx_x_xxx_____x_x_x_._xxx_x_xx__xx_x_x__x__)._xxx____xxx_xx_x__x__x__(Decode("KF(.\u001D?", ".·\\õ¬]pðä\u0011ß&"), (object)id)._xxx____xxx_xx_x__x__x__(Decode("", ""), (object)size);
        return _service._xxx__xx__x__xx__xxx____<WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_._x_xx_x__x___x___x_xx_>(request);
    }

    /// <summary>
    /// Attaches id, number and text in parameter order.
    /// </summary>
    public override WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_._x_xx_x__x___x___x_xx_ _xx__xx_____xx_xxx_xx_(System.Guid id, int number, string text)
    {
        _xx___xx__x____x__xxx request = _service.__x_xx__xxxxx__x__xx__x(Decode("ExV]WK\u000C()<?L,\u0018\u0016\u001EêäîþáÅÙÒÐ±\u009Fª´\u0082¬\u008A\u009A\u0089d", "&m¤Ý<\nDÝnð\u0002K}"), __xx_xx_x_xxx_____x_x_x_._xxx_x_xx__xx_x_x__x__)._xxx____xxx_xx_x__x__x__(Decode("É¸¦¬\u009F¹", ""), (object)id)._xxx____xxx_xx_x__x__x__(Decode(".<.\u000C\u00023\u0018\u000Bëø", ""), (object)number)._xxx____xxx_xx_x__x__x__(Decode("\u0002\u0012H", "S*\u008BfÜ¤X"), text);
        return _service._xxx__xx__x__xx__xxx____<WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_._x_xx_x__x___x___x_xx_>(request);
    }

    /// <summary>
    /// Uses the factory without a second argument and attaches only id, returning
    /// __x_xxx__x_xx_xxxxx_.
    /// </summary>
    public override WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_.__x_xxx__x_xx_xxxxx_ __xxxx___xx___x_xx___x_x(System.Guid id)
    {
        _xx___xx__x____x__xxx request = _service.__x_xx__xxxxx__x__xx__x(Decode("\u0084»\u0097\u009A\u0096\u0088Nfw~}\nkVN\u0002==$8\n\u001F!\0îäÝáý×ßÂ", "£V¨5¤7\u0095\\"))._xxx____xxx_xx_x__x__x__(Decode("ËÆ¨®\u009D¿", ""), (object)id);
        return _service._xxx__xx__x__xx__xxx____<WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_.__x_xxx__x_xx_xxxxx_>(request);
    }

    /// <summary>
    /// Attaches only the boxed id and dispatches synchronously.
    /// </summary>
    public override WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_._x_xx_x__x___x___x_xx_ __xx__xxxx__x__x__x_xxxx(System.Guid id)
    {
        _xx___xx__x____x__xxx request = _service.__x_xx__xxxxx__x__xx__x(Decode("", "Íµ®¬°%ÎFºï"))._xxx____xxx_xx_x__x__x__(Decode("\u001F\n\u0014âÁë", "\u000EÍ¹Ö®3d"), (object)id);
        return _service._xxx__xx__x__xx__xxx____<WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_._x_xx_x__x___x___x_xx_>(request);
    }

    /// <summary>
    /// Attaches id, then the boxed flag, and returns a wrapped _x_x___x___x_xxx_x_xx_.
    /// </summary>
    public override WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_._xxx_xx__x___x_xx__xxx<WelreLio._xx__xx__x_x_x___x__xxx_._x__xx________xx___xxxx._x_x___x___x_xxx_x_xx_> _xxxx_x___xxx_x___x___x(System.Guid id, bool flag)
    {
        _xx___xx__x____x__xxx request = _service.__x_xx__xxxxx__x__xx__x(Decode("ÜóïÒÎÀõ¯\u00A0§¶ó¥\u0083\u009F\u0099lntpOZDR", "$+YæÌh+ý\u0099Þ¸"))._xxx____xxx_xx_x__x__x__(Decode("Ô×Ûß\u008A®", "k¡£ö"), (object)id)._xxx____xxx_xx_x__x__x__(Decode("", ""), (object)flag);
        return _service._xxx__xx__x__xx__xxx____<WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_._xxx_xx__x___x_xx__xxx<WelreLio._xx__xx__x_x_x___x__xxx_._x__xx________xx___xxxx._x_x___x___x_xxx_x_xx_>>(request);
    }

    /// <summary>
    /// The query is boxed via (object) and attached as the only value. The result type is the same
    /// as that of _x_xx___xx_x_xxx_xxx_xxx.
    /// </summary>
    public override WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_._xxx_xx__x___x_xx__xxx<WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__xx_x_x_x_x_x_xxxx.__xx___xxxxxx___x_xxxxxx> _xx_xxxx__xx_x__xxxx_xxx(WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__xxx_x_x__xxxxxxxxxx__ query)
    {
        _xx___xx__x____x__xxx request = _service.__x_xx__xxxxx__x__xx__x(Decode("¦\u0099v}wklHI\\_l\r4,\u001E\u0013\u0019\u001C\u001EìýùôÿÑÉ×ï±¬®¢¸\u00AD\u0085\u0094\u0096", "E#O>\u0013Æ\\\n©347"))._xxx____xxx_xx_x__x__x__(Decode("", "î\u0094\u000BÅX"), (object)query);
        return _service._xxx__xx__x__xx__xxx____<WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_._xxx_xx__x___x_xx__xxx<WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__xx_x_x_x_x_x_xxxx.__xx___xxxxxx___x_xxxxxx>>(request);
    }

    /// <summary>
    /// Shares its result type with _xx_xxxx__xx_x__xxxx_xxx but dispatches through
    /// _x__xxx__xx___x___x__x_, the same method the stream upload uses. It attaches query,
    /// firstFlag and secondFlag in that order.
    /// </summary>
    public override WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_._xxx_xx__x___x_xx__xxx<WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__xx_x_x_x_x_x_xxxx.__xx___xxxxxx___x_xxxxxx> _x_xx___xx_x_xxx_xxx_xxx(WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__xxx_x_x__xxxxxxxxxx__ query, bool firstFlag, bool secondFlag)
    {
        _xx___xx__x____x__xxx request = _service.__x_xx__xxxxx__x__xx__x(Decode("LC_B^0\u0005?07\u0006C4\u001FõÝá÷èÐÃ××´®\u00AD´¨\u0086\u008E¤\u0088dfzpUML^", ""))._xxx____xxx_xx_x__x__x__(Decode(",&%)\u0016\u0002\u0010\u000CôîáûßËËßÖÚª", "ýâ^\t4\u001CÊb\u0081A"), (object)query)._xxx____xxx_xx_x__x__x__(Decode("", "'\rª\u001C\u0096\u000Buù4"), (object)firstFlag)._xxx____xxx_xx_x__x__x__(Decode("", "Ã\u000C\u0080Q£\u0018ø`¡p"), (object)secondFlag);
        return _service._x__xxx__xx___x___x__x_<WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_._xxx_xx__x___x_xx__xxx<WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__xx_x_x_x_x_x_xxxx.__xx___xxxxxx___x_xxxxxx>>(request);
    }

    /// <summary>
    /// Attaches only the boxed flag and dispatches synchronously.
    /// </summary>
    public override WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_._xxx_xx__x___x_xx__xxx<WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__xx_x_x_x_x_x_xxxx.___x_xx__xxx___xxxxxx_> __x__x_x_xxx___xxxxx__xx(bool flag)
    {
        _xx___xx__x____x__xxx request = _service.__x_xx__xxxxx__x__xx__x(Decode("", "ROU\\\u008Fï|£#"))._xxx____xxx_xx_x__x__x__(Decode("", ""), (object)flag);
        return _service._xxx__xx__x__xx__xxx____<WelreLio._xx__xx__x_x_x___x__xxx_.__xx__xxx_x__xx___x_._xxx_xx__x___x_xx__xxx<WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__xx_x_x_x_x_x_xxxx.___x_xx__xxx___xxxxxx_>>(request);
    }
}
