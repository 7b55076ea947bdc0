/*
 * Implements the abstract operations of __xx_x_x_xxx___x___xxxx by turning each call into a
 * request on the shared _client and returning the client's typed response. Apart from
 * ____xxxxxxxx____x_____x_, which returns a client call directly, each override follows the same
 * steps. It builds a request from a string produced by Unscramble, chains its arguments onto that
 * request, and then hands it to one of the client's generic execute methods, typed with the
 * declared return type. Overrides that return a plain response use _x__xxxx_xx_xxxx___xxx_x or
 * ____xx_x___x___x_xx_xxx_, and async ones await _x__xx__x______x_xxxx_ or __xx_x____xx__x___x_x_.
 * The only state is the two readonly fields set in the constructor. No method caches a result or
 * catches an exception, so every call is independent and failures reach the caller.
 */
namespace WelreLio.____xx_x_xxxxx_xxxxx___._x_xxx_xxx_x_xx____xx_xx
{
    /// <summary>
    /// Each override maps one base operation to one client request. The response type comes only
    /// from the generic argument given to the client's execute method, so changing an override's
    /// return type means changing that argument to match.
    /// </summary>
    public class _x__xx_x_x__x_____xxxx_x : __xx_x_x_xxx___x___xxxx
    {
        /// <summary>
        /// _client both creates and executes every request in this class, so every override depends
        /// on it.
        /// </summary>
        private readonly _xxx_xx___x__x___x__xx_ _client;
        /// <summary>
        /// Read in only one place, __xxx___x___x_xxx_x_x__x, which chains its ____x_xx_x_x__xxxx_xx
        /// member as the last value.
        /// </summary>
        private readonly WelreLio._xxxxxx___xxx____xx_x__x.ClientInfo _settings;

        /// <summary>
        /// Stores both arguments without checking them. A null client fails with
        /// NullReferenceException only when an override first uses it, and a null settings object
        /// fails only inside __xxx___x___x_xxx_x_x__x.
        /// </summary>
        public _x__xx_x_x__x_____xxxx_x(_xxx_xx___x__x___x__xx_ client, WelreLio._xxxxxx___xxx____xx_x__x.ClientInfo settings)
        {
            _client = client;
            _settings = settings;
        }

        /// <summary>
        /// Blocks until the client's execute call returns and hands back its bool-wrapping response
        /// as is.
        /// </summary>
        public override WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses._____xx_xxx__x__x_xx_x<bool> _x_xx_xxxx_x_xxxxxxxx__(System.Guid id)
        {
            // The cast to object boxes the Guid so it is passed as an object. Every value-type
            // argument below (Guid, bool, int, long, DateTime, enum-like kinds) is cast the same
            // way, while strings, lists and dictionaries are passed uncast.
            __xxxx_xx__x_xx_x___xx__ request = _client._x___xxxx____x_x___x___(Unscramble("", "\u009D´ä\u009F¢Ämí")).__x_x___x__x___x_xxxxxx(Unscramble("\u0093\u008Aan`|x", ""), (object)id);
            return _client._x__xxxx_xx_xxxx___xxx_x<WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses._____xx_xxx__x__x_xx_x<bool>>(request);
        }

        /// <summary>
        /// Produces each string by XOR-ing every character of text with a mask built from key.
        /// Because XOR is its own inverse, running the output through again with the same key gives
        /// back the input. Only the first four key characters matter, and a key shorter than four
        /// characters throws IndexOutOfRangeException at key[0]..key[3].
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            // The seed is the sum of four characters, truncated to 16 bits by the char cast. For a
            // key beginning "ABCD" it is 65+66+67+68 = 266, and a sum above 65535 wraps around.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            // The work is done on a copy of the characters, so the output always has the same
            // length as text. An empty text skips the loop and yields an empty string.
            char[] chars = text.ToCharArray();
            for (int i = 0; (i) < chars.Length; i++)
            {
                // % binds tighter than ^, so the mask is (seed + 7i) mod 255, a value in 0..254.
                // With seed 266 it is 11 at i=0, 18 at i=1 and 25 at i=2. Since 7 and 255 share no
                // factor, the mask sequence repeats only every 255 characters. A mask below 256
                // changes only the low eight bits of each character, so higher bits pass through
                // untouched.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Returns the client's boolean result directly. This is the one override that builds no
        /// request.
        /// </summary>
        public override bool ____xxxxxxxx____x_____x_()
        {
            return _client._x_x__x__x___xx___xx___x();
        }

        /// <summary>
        /// Async: any exception, including one raised while building the request, is stored in the
        /// returned task and appears when the caller awaits it, not at the call itself.
        /// </summary>
        public override async System.Threading.Tasks.Task<WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses._x_x__x_x____x__xx_xxx> __xxx___x___x_xxx_x_x__x(string value1, string value2)
        {
            // Three values are chained in order: value1, value2, then the settings member. That
            // member is read each time this method runs, not captured in the constructor.
            __xxxx_xx__x_xx_x___xx__ request = _client._x___xxxx____x_x___x___(Unscramble("", "")).__x_x___x__x___x_xxxxxx(Unscramble("ÔÛÊÄÓ¥¦·\u0096\u0092¢\u0083\u0094\u0095hJv}RB]F", "(×ÕËg\u0013ë#¦X¨"), value1).__x_x___x__x___x_xxxxxx(Unscramble("Çß¶¿¤µ\u0093\u008C", "'³íî\u00A0\u008Cµî¡ãK"), value2).__x_x___x__x___x_xxxxxx(Unscramble("", ""), _settings.____x_xx_x_x__xxxx_xx);
            return await _client._x__xx__x______x_xxxx_<WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses._x_x__x_x____x__xx_xxx>(request);
        }

        /// <summary>
        /// Same shape as the id-only calls plus a text value. The text is passed on unchecked, so a
        /// null string reaches the client unchanged.
        /// </summary>
        public override async System.Threading.Tasks.Task<WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.__xxxxx___xxx_xxx_xxx_x_> ___x_x_xx___x_x__xx_x___(System.Guid id, string text)
        {
            __xxxx_xx__x_xx_x___xx__ request = _client._x___xxxx____x_x___x___(Unscramble("Çî{^Ydv~b¨x{v°\u008Aw\u008C\u0094fI", "ÇÛ5\u0002¶\u000EÔ\në!çB")).__x_x___x__x___x_xxxxxx(Unscramble("\u0081\u0088fxX|", "Aj~ZºÓã\u009D\u0080"), (object)id).__x_x___x__x___x_xxxxxx(Unscramble("n{\u007FG", "y]_Öi,Í,"), text);
            return await _client._x__xx__x______x_xxxx_<WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.__xxxxx___xxx_xxx_xxx_x_>(request);
        }

        /// <summary>
        /// Synchronous: it returns only after _x__xxxx_xx_xxxx___xxx_x returns, so the caller waits
        /// for the whole request.
        /// </summary>
        public override WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.__xxxxx___xxx_xxx_xxx_x_ _xxx_xxxxxxxx_xx_____(System.Guid id)
        {
            __xxxx_xx__x_xx_x___xx__ request = _client._x___xxxx____x_x___x___(Unscramble("ÉÄÚÙÓÏ\u0088¤µ°\u0083Èª\u0090\u0090a\u007Fw[RFG[", "h9å\u0013¶c\u009E")).__x_x___x__x___x_xxxxxx(Unscramble("ÔÏ¥¢¼\u0090\u0084", ""), (object)id);
            return _client._x__xxxx_xx_xxxx___xxx_x<WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.__xxxxx___xxx_xxx_xxx_x_>(request);
        }

        /// <summary>
        /// Eight arguments, all forwarded and none checked.
        /// </summary>
        public override async System.Threading.Tasks.Task<WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.__xx__x_xx_____xxxxxx__> _xx_xx_x__x__x_xx____xxx(string text1, string text2, string text3, string text4, string text5, bool flag1, bool flag2, string text6)
        {
            // The values are chained in parameter order: text1 to text5, the two boxed flags, then
            // text6. Reordering these calls changes which string each value is paired with.
            __xxxx_xx__x_xx_x___xx__ request = _client._x___xxxx____x_x___x___(Unscramble("ÁüÒÑËÇð¬\u00AD¸»ð¥\u009F\u0091\u009AwoP{|IXZO", "OÐ\u0001qý|óOçqCFñà")).__x_x___x__x___x_xxxxxx(Unscramble("n\u007FxIK", "^\u00845òI\rÃ\u0087"), text1).__x_x___x__x___x_xxxxxx(Unscramble("F\\78%6\u0012\u0003", "ÐS\u0019ø\u0083H\u000C"), text2).__x_x___x__x___x_xxxxxx(Unscramble("", "\u0018à6\u0098mïñ¶R¹\u0012aú$Äú"), text3).__x_x___x__x___x_xxxxxx(Unscramble("", "P\u0004v\u0017,É"), text4).__x_x___x__x___x_xxxxxx(Unscramble("\u0087\u008AdzawpA", ""), text5).__x_x___x__x___x_xxxxxx(Unscramble("ÄÔÏÌª¨\u00A0¯\u0087\u009B", "¡Ù\u009E\u0090y´"), (object)flag1).__x_x___x__x___x_xxxxxx(Unscramble("ðîóôéÉÚÐÎ¦¹¥", ""), (object)flag2).__x_x___x__x___x_xxxxxx(Unscramble("\u0098\u0086\u0098s|fxzcY]L0", ""), text6);
            return await _client._x__xx__x______x_xxxx_<WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.__xx__x_xx_____xxxxxx__>(request);
        }

        /// <summary>
        /// Takes no arguments, so the request carries only the Unscramble result it was created
        /// from.
        /// </summary>
        public override WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.___xxxxxx_x_x_x__x__xx_ _x___x_xx___xx_xx_xx_x_x()
        {
            __xxxx_xx__x_xx_x___xx__ request = _client._x___xxxx____x_x___x___(Unscramble("", "oVÉH\u0094\u0098"));
            return _client._x__xxxx_xx_xxxx___xxx_x<WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.___xxxxxx_x_x_x__x__xx_>(request);
        }

        /// <summary>
        /// The single text argument is the only value chained. The result type is the generic
        /// wrapper around a nested ___x_xx_x___xxx_x__xxxx_ type.
        /// </summary>
        public override WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses._____xx_xxx__x__x_xx_x<WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx_____xx_x____xxx_x_x._______x__x__xx_x__x_x_> _xxx______x__x_x_xx(string text)
        {
            __xxxx_xx__x_xx_x___xx__ request = _client._x___xxxx____x_x___x___(Unscramble("", "\u009C¶}u>`ÅÇã")).__x_x___x__x___x_xxxxxx(Unscramble("", "=QÈÍ\u0080\u0001Ì"), text);
            return _client._x__xxxx_xx_xxxx___xxx_x<WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses._____xx_xxx__x__x_xx_x<WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx_____xx_x____xxx_x_x._______x__x__xx_x__x_x_>>(request);
        }

        /// <summary>
        /// Like _x___x_xx___xx_xx_xx_x_x, it builds a request with no values, but it returns a
        /// different response type.
        /// </summary>
        public override WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses._x_x_xx__xxx___xx_x___x_ _x_xx_____x__xx_____xxx()
        {
            __xxxx_xx__x_xx_x___xx__ request = _client._x___xxxx____x_x___x___(Unscramble("pOCNZ4\u0001;<\u000B\n_0\u001BñÎáûÈÆÜúÔ·¿", "tÇ\u00A0F\u0019´6>º\u001AVÕ"));
            return _client._x__xxxx_xx_xxxx___xxx_x<WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses._x_x_xx__xxx___xx_x___x_>(request);
        }

        /// <summary>
        /// Another request with no values, returning the string-wrapping response.
        /// </summary>
        public override WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses._____xx_xxx__x__x_xx_x<string> _x____x______xxxx_xx()
        {
            __xxxx_xx__x_xx_x___xx__ request = _client._x___xxxx____x_x___x___(Unscramble("", ""));
            return _client._x__xxxx_xx_xxxx___xxx_x<WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses._____xx_xxx__x__x_xx_x<string>>(request);
        }

        /// <summary>
        /// The second argument to the request factory is a member of ____x_x____x__x____xx___. Only
        /// some overrides pass one, and three members appear: __x_x__xx_x_____xx_xx_x_ here only,
        /// _xxx__x_x__x_xx_xxxx____ in three overrides, and _xx____xx_xxxxxx__xx___x in the rest.
        /// </summary>
        public override WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses._____xx_xxx__x__x_xx_x<string> ____x_x___xxxxxxx___x__()
        {
            __xxxx_xx__x_xx_x___xx__ request = _client._x___xxxx____x_x___x___(Unscramble("", "\t¬IÐ@"), ____x_x____x__x____xx___.__x_x__xx_x_____xx_xx_x_);
            return _client._x__xxxx_xx_xxxx___xxx_x<WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses._____xx_xxx__x__x_xx_x<string>>(request);
        }

        /// <summary>
        /// Chains id, date and a fixed third value of 12 that callers cannot change.
        /// </summary>
        public override WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses._x__x___xx_______x___ _x_____x__xx_xxx_xx__x(System.Guid id, System.DateTime date)
        {
            // The DateTime is boxed as given, Kind included. This method does no time-zone
            // conversion.
            __xxxx_xx__x_xx_x___xx__ request = _client._x___xxxx____x_x___x___(Unscramble("ûÊÄË¡¹\u009E¶\u0087\u008E\u008DÚ»a\u007FA`NDkYU$#313\u000F\u0019\r", "W%kÀñÝD+")).__x_x___x__x___x_xxxxxx(Unscramble("", "ø¾Aû)9ë)ZÙ"), (object)id).__x_x___x__x___x_xxxxxx(Unscramble("ëãÿøÊßæÐ\u00AD¢", "Ø¦[\u00ADPy\u0004"), (object)date).__x_x___x__x___x_xxxxxx(Unscramble("", "¨òî´äÙ"), (object)12);
            return _client._x__xxxx_xx_xxxx___xxx_x<WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses._x__x___xx_______x___>(request);
        }

        /// <summary>
        /// Forwards id and number as boxed values and returns a list of Guids inside the generic
        /// wrapper.
        /// </summary>
        public override WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses._____xx_xxx__x__x_xx_x<System.Collections.Generic.List<System.Guid>> _xx_xx_xxxx___xx__xx__x_(System.Guid id, int number)
        {
            // number is not range-checked here, so zero or negative values reach the client as
            // given.
            __xxxx_xx__x_xx_x___xx__ request = _client._x___xxxx____x_x___x___(Unscramble("", "ò\\k$¯®\u0011")).__x_x___x__x___x_xxxxxx(Unscramble("$?52\u000C \u0014", ""), (object)id).__x_x___x__x___x_xxxxxx(Unscramble("H6(\"#", "¯7\u001B9\u0080\u0007k"), (object)number);
            return _client._x__xxxx_xx_xxxx___xxx_x<WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses._____xx_xxx__x__x_xx_x<System.Collections.Generic.List<System.Guid>>>(request);
        }

        /// <summary>
        /// Async, with an optional second id and a kind value.
        /// </summary>
        public override async System.Threading.Tasks.Task<WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses._____xx_xxx__x__x_xx_x<string>> _x___xx_x________x__xx(System.Guid id, System.Nullable<System.Guid> otherId, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx___xx__x_xxx_x___x kind)
        {
            // Boxing a Nullable<Guid> with no value yields a null reference, otherwise a boxed
            // Guid. The client therefore sees either null or a Guid, never the Nullable wrapper.
            __xxxx_xx__x_xx_x___xx__ request = _client._x___xxxx____x_x___x___(Unscramble("uHFM';\u001C89\u000C\u000F\\=äüÜþòÖßçË¬", "Òaì\u0005@\u000C\u0011o")).__x_x___x__x___x_xxxxxx(Unscramble("áøðññïÉ", "\u009Dº\u0007$ç£\\`ôÆ"), (object)id).__x_x___x__x___x_xxxxxx(Unscramble("ìþÔÊÑÏ\u008B\u00AD", "w\u008D^5\u001C¦"), (object)otherId).__x_x___x__x___x_xxxxxx(Unscramble("", ""), (object)kind);
            // Awaits __xx_x____xx__x___x_x_, the second awaitable execute method. Which of the two
            // an override uses is fixed in its code and is not chosen from its arguments.
            return await _client.__xx_x____xx__x___x_x_<WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses._____xx_xxx__x__x_xx_x<string>>(request);
        }

        /// <summary>
        /// Async id-only request, awaited through __xx_x____xx__x___x_x_ and typed to
        /// _xxx____xxxxxxx____xxxx.
        /// </summary>
        public override async System.Threading.Tasks.Task<WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses._xxx____xxxxxxx____xxxx> _xxx_xx__xxxxxxxx___x__x(System.Guid id)
        {
            __xxxx_xx__x_xx_x___xx__ request = _client._x___xxxx____x_x___x___(Unscramble("Ñìâáû×àÜÝ¨«à\u0091¸\u0090©\u0080\u0098hfNu~AXA", "]\u0092³Þ,")).__x_x___x__x___x_xxxxxx(Unscramble("àûñþðìÈ", "ì8\u009AÂá\u001E"), (object)id);
            return await _client.__xx_x____xx__x___x_x_<WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses._xxx____xxxxxxx____xxxx>(request);
        }

        /// <summary>
        /// Forwards an id, a kind value and a list of items in that order.
        /// </summary>
        public override async System.Threading.Tasks.Task<WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses._____xx_xxx__x__x_xx_x<bool>> _x___xxx____xx_xx___x_xx(System.Guid id, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._____xxx__x_xxxx_x_x_x kind, System.Collections.Generic.List<WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._x_x_xxx_x_xx_x_xx__xxx_._x__x_____x_xx_x_x_x__x> items)
        {
            // The items list is passed as a reference and is neither copied nor checked for null
            // or emptiness here.
            __xxxx_xx__x_xx_x___xx__ request = _client._x___xxxx____x_x___x___(Unscramble("ÞñéÔÌÂûÑ¢¥°õ´\u0098\u008B\u0097\u0089`Na{HFnU^!8!", "")).__x_x___x__x___x_xxxxxx(Unscramble("]4,=5+\r", "O¡\u0091¼0í\u0095)(54BÙ"), (object)id).__x_x___x__x___x_xxxxxx(Unscramble("na{HFy_N-);5\t\u0013\u0017", "\u0012{!]"), (object)kind).__x_x___x__x___x_xxxxxx(Unscramble("\u0097\u008Eeb|XCDKFO,8\"", "§5BÖø6òR"), items);
            return await _client.__xx_x____xx__x___x_x_<WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses._____xx_xxx__x__x_xx_x<bool>>(request);
        }

        /// <summary>
        /// Async id-only request awaited through _x__xx__x______x_xxxx_, returning the same
        /// response type as the text-only override below.
        /// </summary>
        public override async System.Threading.Tasks.Task<WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.__xxxxx___xxx_xxx_xxx_x_> _x__xx__x_xxx__x__xxxx__(System.Guid id)
        {
            __xxxx_xx__x_xx_x___xx__ request = _client._x___xxxx____x_x___x___(Unscramble("çÞ°¿µ¥\u0092\u008A\u008B\u009A\u0099-ZuyzsIAS'!,7)\r\u0004\u001C5ééå", "")).__x_x___x__x___x_xxxxxx(Unscramble("", "ØCÚëÓ\nJ\u001D0U"), (object)id);
            return await _client._x__xx__x______x_xxxx_<WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.__xxxxx___xxx_xxx_xxx_x_>(request);
        }

        /// <summary>
        /// Async counterpart taking a single text value. Like the other string arguments, it is
        /// forwarded without validation.
        /// </summary>
        public override async System.Threading.Tasks.Task<WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.__xxxxx___xxx_xxx_xxx_x_> _x__x__xx___x_xxxx__(string text)
        {
            __xxxx_xx__x_xx_x___xx__ request = _client._x___xxxx____x_x___x___(Unscramble(";\n\u0004\u000BáùÞöÇÎÍ\u009Aï¦¤µ\u0088¾\u0095\u009E\u0083\u0094qnC}lCYqV# <", "ßÑ¸ý\u0006\u009B")).__x_x___x__x___x_xxxxxx(Unscramble("", "p¼ÀÏ§\u0088"), text);
            return await _client._x__xx__x______x_xxxx_<WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.__xxxxx___xxx_xxx_xxx_x_>(request);
        }

        /// <summary>
        /// Shares the factory member and the response type with _____xx__xx___________xx, but also
        /// chains position as a long and count as an int. Neither value is range-checked here.
        /// </summary>
        public override WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses._xx___x____x_x__xx___xx ____x_x__x__xx______x__(System.Guid id, long position, int count)
        {
            // position stays a long when boxed, so values beyond int range are passed intact.
            __xxxx_xx__x_xx_x___xx__ request = _client._x___xxxx____x_x___x___(Unscramble("G~P_UEr*+:9N/\n\u0002.áùäüÒô×Ûß\u0087¯½¬¾¥\u0085\u0081\u0095h", ""), ____x_x____x__x____xx___._xxx__x_x__x_xx_xxxx____).__x_x___x__x___x_xxxxxx(Unscramble("·²¼º©\u0083", "S[l©úo\u000E\u0087Ò^"), (object)id).__x_x___x__x___x_xxxxxx(Unscramble("\u0004\näþçÕÇÎÜÓÉ", ""), (object)position).__x_x___x__x___x_xxxxxx(Unscramble("", "²\u0018w¡k"), (object)count);
            return _client._x__xxxx_xx_xxxx___xxx_x<WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses._xx___x____x_x__xx___xx>(request);
        }

        /// <summary>
        /// Async and id-only, using the same factory member as the synchronous override above.
        /// </summary>
        public override async System.Threading.Tasks.Task<WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses._xx___x____x_x__xx___xx> _____xx__xx___________xx(System.Guid id)
        {
            __xxxx_xx__x_xx_x___xx__ request = _client._x___xxxx____x_x___x___(Unscramble("", ""), ____x_x____x__x____xx___._xxx__x_x__x_xx_xxxx____).__x_x___x__x___x_xxxxxx(Unscramble("@[Q^P\u000C(", "ºm\u0099`]¹"), (object)id);
            return await _client.__xx_x____xx__x___x_x_<WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses._xx___x____x_x__xx___xx>(request);
        }

        /// <summary>
        /// Synchronous request whose only value is the kind argument.
        /// </summary>
        public override WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.__xx__x_xx_____xxxxxx__ ___xxx_x__x______x_xx__(WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._x_x__x_x_xxxxx_x___xxx kind)
        {
            // kind is converted to int before boxing, so the client receives its numeric value
            // rather than the kind itself.
            __xxxx_xx__x_xx_x___xx__ request = _client._x___xxxx____x_x___x___(Unscramble("Ñìâáû×àÜÝ¨«à\u0091¸\u0090¤³\u008Cu`=CoH", ""), ____x_x____x__x____xx___._xx____xx_xxxxxx__xx___x).__x_x___x__x___x_xxxxxx(Unscramble("\u0087\u008Aezdrn{fX^,Ú´cueqsuñïþñþüøú", "W&>)¡2Õ\u0015e"), (object)(int)kind);
            return _client._x__xxxx_xx_xxxx___xxx_x<WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.__xx__x_xx_____xxxxxx__>(request);
        }

        /// <summary>
        /// id-only request on the _xx____xx_xxxxxx__xx___x factory member.
        /// </summary>
        public override WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.___x__x___x__x______x_x_ ___xxxxxxx_x__xx____xxx_(System.Guid id)
        {
            __xxxx_xx__x_xx_x___xx__ request = _client._x___xxxx____x_x___x___(Unscramble("_vhWM]zR#\"1v'\u0002\u001A6\u001DïïÿüþÔþÍÕ¡\u0080¾±±", "\u0019CÜÒz\u009Dð"), ____x_x____x__x____xx___._xx____xx_xxxxxx__xx___x).__x_x___x__x___x_xxxxxx(Unscramble("\u009FwmzthL", "êXGsÉHÛ"), (object)id);
            return _client._x__xxxx_xx_xxxx___xxx_x<WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.___x__x___x__x______x_x_>(request);
        }

        /// <summary>
        /// Chains id, a kind value and a dictionary keyed by Guid.
        /// </summary>
        public override WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses._____xx_xxx__x__x_xx_x<WelreLio._xxxxxx___xxx____xx_x__x.__xxx_x_x__xx_xx__x__x._xx_xx__________x_____x> __x_xxx_xx_x______x____(System.Guid id, WelreLio._xxxxxx___xxx____xx_x__x.__xxx_x_x__xx_xx__x__x.____xx____x_x___xxxx___x kind, System.Collections.Generic.Dictionary<System.Guid, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._x_x_x___xxxxxxx_x__x_x_> items)
        {
            // Unlike ___xxx_x__x______x_xx__, the kind here is passed without any cast. The
            // dictionary reference is also forwarded as is.
            __xxxx_xx__x_xx_x___xx__ request = _client._x___xxxx____x_x___x___(Unscramble("VialDZcYZ-(}\u001E\u0005\u0013>\u0007\u0019ÐóÿûÌÒÌÀÎ±", ""), ____x_x____x__x____xx___._xx____xx_xxxxxx__xx___x).__x_x___x__x___x_xxxxxx(Unscramble("", "Âôü¬\u00A0ß;W¥"), (object)id).__x_x___x__x___x_xxxxxx(Unscramble("zHY]O;\u0018%2,\u001C", "\r;\u0096@(+\u0007ÏÈé"), kind).__x_x___x__x___x_xxxxxx(Unscramble("9\r\u0001\n\u0018\tÅèñüÓÔÁÇÏ", ":\u000F)ç3ÑÆ\u001FâèÒ"), items);
            return _client._x__xxxx_xx_xxxx___xxx_x<WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses._____xx_xxx__x__x_xx_x<WelreLio._xxxxxx___xxx____xx_x__x.__xxx_x_x__xx_xx__x__x._xx_xx__________x_____x>>(request);
        }

        /// <summary>
        /// Forwards id and text, both passed on unchecked.
        /// </summary>
        public override WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.__xxxxx___xxx_xxx_xxx_x_ __x______x_xx_x__xx_xx__(System.Guid id, string text)
        {
            __xxxx_xx__x_xx_x___xx__ request = _client._x___xxxx____x_x___x___(Unscramble("\"\u001D\rðèæ×ÍÎÙÔ\u0091\u0096¹±·\u0088\u009C¼\u008F\u0093fIahNZ}SM+9&", ""), ____x_x____x__x____xx___._xx____xx_xxxxxx__xx___x).__x_x___x__x___x_xxxxxx(Unscramble("\nùéíÜø", "}Ñ^Ëä\u0095P¦êÒ\u000CN^WòÞ\u008A"), (object)id).__x_x___x__x___x_xxxxxx(Unscramble("", "øúîh\u009E\u0093Ã%ÅÐ]K\u0094"), text);
            return _client._x__xxxx_xx_xxxx___xxx_x<WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.__xxxxx___xxx_xxx_xxx_x_>(request);
        }

        /// <summary>
        /// Takes no arguments. It returns a list of ___x_xx_x___xxx_x__xxxx_ items inside the
        /// generic wrapper.
        /// </summary>
        public override WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses._____xx_xxx__x__x_xx_x<System.Collections.Generic.List<WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.____x_xxxx___x__x___x>> _xxxxx___x_x_x__x__xxxx_()
        {
            __xxxx_xx__x_xx_x___xx__ request = _client._x___xxxx____x_x___x___(Unscramble("", "©w\u009D\u0086ý9%"), ____x_x____x__x____xx___._xx____xx_xxxxxx__xx___x);
            return _client._x__xxxx_xx_xxxx___xxx_x<WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses._____xx_xxx__x__x_xx_x<System.Collections.Generic.List<WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.____x_xxxx___x__x___x>>>(request);
        }

        /// <summary>
        /// Chains id, otherId and text in parameter order. Swapping the two Guids at the call site
        /// silently swaps their roles.
        /// </summary>
        public override WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.__xxxxx___xxx_xxx_xxx_x_ _xxxxxx___x_x_xxx___x__(System.Guid id, System.Guid otherId, string text)
        {
            __xxxx_xx__x_xx_x___xx__ request = _client._x___xxxx____x_x___x___(Unscramble("2\r\u001D\0\u0018öÇýþÉÄ\u0081ôÏ°¥²±¾\u0092\u0088³\u0094lm}}\\GAQU&(\"", "«Éè\u0003úU\u000F48?ùÑ"), ____x_x____x__x____xx___._xx____xx_xxxxxx__xx___x).__x_x___x__x___x_xxxxxx(Unscramble(") 8\t\t'\u0011", "ÔéBJ´oÉSÊL"), (object)id).__x_x___x__x___x_xxxxxx(Unscramble("/\u0006;!4Q+\u0004\u000C\u0017éÿýáÃÝÙØÐ\u008C¨", "hY\"\\\u0095<y\u0093:[Ò\u0084k@\u0006<|"), (object)otherId).__x_x___x__x___x_xxxxxx(Unscramble("NUW''46,,\u0008", "û\u000C÷-|\u0010¹Ö0n*½ç"), text);
            return _client._x__xxxx_xx_xxxx___xxx_x<WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.__xxxxx___xxx_xxx_xxx_x_>(request);
        }

        /// <summary>
        /// id-only request returning the common response type __xxxxx___xxx_xxx_xxx_x_.
        /// </summary>
        public override WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.__xxxxx___xxx_xxx_xxx_x_ _xxxx_x_xxx__x____x_x___(System.Guid id)
        {
            __xxxx_xx__x_xx_x___xx__ request = _client._x___xxxx____x_x___x___(Unscramble("æÙ±¼´ª\u0093\u0089\u008A\u009D\u0098,Nxk~U^[X+($2\u0019\n\u0003\u0014\u0016äËîúøÊÏÓË", "@ìÞ©óï"), ____x_x____x__x____xx___._xx____xx_xxxxxx__xx___x).__x_x___x__x___x_xxxxxx(Unscramble("", "¸T«19\u007F\u008Dz"), (object)id);
            return _client._x__xxxx_xx_xxxx___xxx_x<WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.__xxxxx___xxx_xxx_xxx_x_>(request);
        }

        /// <summary>
        /// Async pair-of-ids request. Its result wraps a DateTime inside the generic response.
        /// </summary>
        public override async System.Threading.Tasks.Task<WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses._____xx_xxx__x__x_xx_x<System.DateTime>> _xx_x__xxxx_____xx__x(System.Guid id, System.Guid otherId)
        {
            __xxxx_xx__x_xx_x___xx__ request = _client._x___xxxx____x_x___x___(Unscramble("çÞ°¿µ¥\u0092\u008A\u008B\u009A\u0099-Nuc_QXRY)%*8))\u0004\u0016\u0010æîëñØÂÞÔìÖ«¨", ""), ____x_x____x__x____xx___._xx____xx_xxxxxx__xx___x).__x_x___x__x___x_xxxxxx(Unscramble("\u0098phyyWA", ""), (object)id).__x_x___x__x___x_xxxxxx(Unscramble("", "8\u0008ÀfÅüç¼_m\u001Baõ\u00AD"), (object)otherId);
            return await _client.__xx_x____xx__x___x_x_<WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses._____xx_xxx__x__x_xx_x<System.DateTime>>(request);
        }

        /// <summary>
        /// Async pair-of-ids request on the _xxx__x_x__x_xx_xxxx____ factory member, returning the
        /// same type as ____x_x__x__xx______x__.
        /// </summary>
        public override async System.Threading.Tasks.Task<WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses._xx___x____x_x__xx___xx> _x_x__x__xx_x_x__x__x__x(System.Guid id, System.Guid otherId)
        {
            __xxxx_xx__x_xx_x___xx__ request = _client._x___xxxx____x_x___x___(Unscramble("Qlba{W`\\](+`\u00118\u0010*\u0006\ráäæøùÍÞ÷ÑÓ£", "µd/¸¾"), ____x_x____x__x____xx___._xxx__x_x__x_xx_xxxx____).__x_x___x__x___x_xxxxxx(Unscramble("êý÷ôÊâÖ", "ß±Ú\u001C¾¯"), (object)id).__x_x___x__x___x_xxxxxx(Unscramble("", "6Ç:rØâk\u0013÷ýß"), (object)otherId);
            return await _client.__xx_x____xx__x___x_x_<WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses._xx___x____x_x__xx___xx>(request);
        }

        /// <summary>
        /// id-only request returning the common response type.
        /// </summary>
        public override WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.__xxxxx___xxx_xxx_xxx_x_ _xxxxxx__x__x______x_x__(System.Guid id)
        {
            __xxxx_xx__x_xx_x___xx__ request = _client._x___xxxx____x_x___x___(Unscramble("", "T³z\u0004Qaè\u007Fo\u000C»N"), ____x_x____x__x____xx___._xx____xx_xxxxxx__xx___x).__x_x___x__x___x_xxxxxx(Unscramble("¦\u0091¢ª\u008DÞ²\u008Fva\u007Few_MGS.&\u00062", "qp\u008FXì¸£"), (object)id);
            return _client._x__xxxx_xx_xxxx___xxx_x<WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.__xxxxx___xxx_xxx_xxx_x_>(request);
        }

        /// <summary>
        /// Attaches the stream through _x___x__x_xx_xx__x_x_xx instead of the value-chaining call.
        /// The stream is not disposed, rewound or checked here, so the caller keeps ownership of
        /// it.
        /// </summary>
        public override WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.__xxxxx___xxx_xxx_xxx_x_ ____xxxxxx__x__x_xx_xx_x(System.IO.Stream stream)
        {
            __xxxx_xx__x_xx_x___xx__ request = _client._x___xxxx____x_x___x___(Unscramble("öÉÁÌ¤º\u0083¹º\u008D\u0088Ýªtjb\u007Fi`BS^.(=!5\0(\u0004\u0016\u001Bêè", "º+Óë£¬×ë"), ____x_x____x__x____xx___._xx____xx_xxxxxx__xx___x)._x___x__x_xx_xx__x_x_xx(Unscramble("Aer}OG\\BT'\t'7\u0004\u000B\u000B[\u0006êú", "\n¢jí\u0081\nßqW³"), stream);
            // ____xx_x___x___x_xx_xxx_ is used only here and in __xxx__xxxxxxx_xx_xx_x__.
            return _client.____xx_x___x___x_xx_xxx_<WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.__xxxxx___xxx_xxx_xxx_x_>(request);
        }

        /// <summary>
        /// Takes six arguments of mixed kinds.
        /// </summary>
        public override WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses._____xx_xxx__x__x_xx_x<WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._x_x_x___xxxxxxx_x__x_x_> _xxx_xxxxxx_x_x_x_____x(System.Guid id, System.Guid otherId, WelreLio._xxxxxx___xxx____xx_x__x.__xxx_x_x__xx_xx__x__x.____xx____x_x___xxxx___x kind, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xxx_xxx____xx_x_xxx____ mode, System.Collections.Generic.List<System.Guid> ids, bool flag)
        {
            // No factory member is passed. The chaining order differs from the parameter list:
            // flag is chained before ids.
            __xxxx_xx__x_xx_x___xx__ request = _client._x___xxxx____x_x___x___(Unscramble("YtjiC_xT% 3x\u0017\u000B\u0005\u0007\u0013àäæìø÷ÒÜÚ", "w½\u001C¸ÒcÞ")).__x_x___x__x___x_xxxxxx(Unscramble("I8&,\u001F9", "A@pH8wy"), (object)id).__x_x___x__x___x_xxxxxx(Unscramble("\u001DôìýõëÍ", ""), (object)otherId).__x_x___x__x___x_xxxxxx(Unscramble("", ""), kind).__x_x___x__x___x_xxxxxx(Unscramble("\"!1\u0005'\u001B\u0019Öðàò", "L1·\u001C\u0098J ?"), (object)mode).__x_x___x__x___x_xxxxxx(Unscramble("4\u0017'\u001B\u001EèóÝìòÀ", ""), (object)flag).__x_x___x__x___x_xxxxxx(Unscramble("", ""), ids);
            return _client._x__xxxx_xx_xxxx___xxx_x<WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses._____xx_xxx__x__x_xx_x<WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._x_x_x___xxxxxxx_x__x_x_>>(request);
        }

        /// <summary>
        /// Forwards a block of bytes together with id, number and position.
        /// </summary>
        public override WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.__xxxxx___xxx_xxx_xxx_x_ __x_x__x_x_______xx_x_xx(System.Guid id, byte[] data, int number, int length, long position)
        {
            // data and length go to __xxx__xx_xx__x_x__xx__ along with a member of
            // ___x_____x__x__xxxxx__xx, before the other values are chained. length is passed
            // separately and is never compared with data.Length here.
            __xxxx_xx__x_xx_x___xx__ request = _client._x___xxxx____x_x___x___(Unscramble("o&8'=-*\u0002\u0013\u0012á¦Çå÷ÑÉðÖ¨\u00AD¡¢\u008E\u009D\u0085\u0091½dd{w^L^\\R", ""), ____x_x____x__x____xx___._xx____xx_xxxxxx__xx___x).__xxx__xx_xx__x_x__xx__(WelreLio._xxxxxx___xxx____xx_x__x._x___x_x_xxx__xxx__x_x__.___x_____x__x__xxxxx__xx.__xx_____xx__x__xx___x__, data, length).__x_x___x__x___x_xxxxxx(Unscramble("`cOKfR", "=]¿¸z\"ªÜ\\ÒÄ"), (object)id).__x_x___x__x___x_xxxxxx(Unscramble("", "f\u0088\u0089Â§["), (object)number).__x_x___x__x___x_xxxxxx(Unscramble("öæäöòçÕÇß²\u009Bª¸©", ""), (object)position);
            return _client._x__xxxx_xx_xxxx___xxx_x<WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.__xxxxx___xxx_xxx_xxx_x_>(request);
        }

        /// <summary>
        /// Chains id and a long position.
        /// </summary>
        public override WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.__xxxxx___xxx_xxx_xxx_x_ __xxx_x_x___x_xxx_x_x__x(System.Guid id, long position)
        {
            __xxxx_xx__x_xx_x___xx__ request = _client._x___xxxx____x_x___x___(Unscramble("\u00A0\u009Fp\u007FueRJKZYn\u0001!?)\r\n\u001E\u0010úâÍùõÆÄÅëÆ¨®\u0090¾\u008E\u009D\u0091", ""), ____x_x____x__x____xx___._xx____xx_xxxxxx__xx___x).__x_x___x__x___x_xxxxxx(Unscramble("²±¡µ\u0094\u0080", "¬\u001C9¿+öõ"), (object)id).__x_x___x__x___x_xxxxxx(Unscramble("", ""), (object)position);
            return _client._x__xxxx_xx_xxxx___xxx_x<WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.__xxxxx___xxx_xxx_xxx_x_>(request);
        }

        /// <summary>
        /// Chains id, number and text in that order.
        /// </summary>
        public override WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.__xxxxx___xxx_xxx_xxx_x_ _xxxxxx_x_x__x_xx_x_x___(System.Guid id, int number, string text)
        {
            __xxxx_xx__x_xx_x___xx__ request = _client._x___xxxx____x_x___x___(Unscramble("@\u007FS^JDq+,;:O!\u0007\u001B\u001DïãëýÜÊÄÑÕ¶\u009A©¹½¡\u0089\u009F\u008Ec", "Ný\u0088>{L"), ____x_x____x__x____xx___._xx____xx_xxxxxx__xx___x).__x_x___x__x___x_xxxxxx(Unscramble("£®°\u0086¥\u0097", ""), (object)id).__x_x___x__x___x_xxxxxx(Unscramble("", ""), (object)number).__x_x___x__x___x_xxxxxx(Unscramble("^^t", "ñ¨f2úP,\u0080\u00A0Õ"), text);
            return _client._x__xxxx_xx_xxxx___xxx_x<WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.__xxxxx___xxx_xxx_xxx_x_>(request);
        }

        /// <summary>
        /// id-only request without a factory member, returning _x__x__xxx_x_x__x_xxx_x.
        /// </summary>
        public override WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses._x__x__xxx_x_x__x_xxx_x ___x_x__xx_x__xx__xxxx_(System.Guid id)
        {
            __xxxx_xx__x_xx_x___xx__ request = _client._x___xxxx____x_x___x___(Unscramble("4\u000B\u0007\næøÝ÷øÏÎ\u009Bü§½\u0093¢¬\u0097\u0089\u009D\u008EQp~tMQMGO2", "")).__x_x___x__x___x_xxxxxx(Unscramble("¢¡±\u0085¤\u0090", "y\u0003\u0083Ñ"), (object)id);
            return _client._x__xxxx_xx_xxxx___xxx_x<WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses._x__x__xxx_x_x__x_xxx_x>(request);
        }

        /// <summary>
        /// id-only request without a factory member, returning the common response type.
        /// </summary>
        public override WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.__xxxxx___xxx_xxx_xxx_x_ ___xxxx_xx_xx_______xx(System.Guid id)
        {
            __xxxx_xx__x_xx_x___xx__ request = _client._x___xxxx____x_x___x___(Unscramble("", "\u0005f'ÊGh¹|'!")).__x_x___x__x___x_xxxxxx(Unscramble("", "\u0098`¹\"C¦&\u0019 8"), (object)id);
            return _client._x__xxxx_xx_xxxx___xxx_x<WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.__xxxxx___xxx_xxx_xxx_x_>(request);
        }

        /// <summary>
        /// Forwards id and a boxed flag.
        /// </summary>
        public override WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses._____xx_xxx__x__x_xx_x<WelreLio._xxxxxx___xxx____xx_x__x.__xxx_x_x__xx_xx__x__x._xx__xx_xx__xxxxxx__xxx> ___xx______x__xxxxxxx_(System.Guid id, bool flag)
        {
            __xxxx_xx__x_xx_x___xx__ request = _client._x___xxxx____x_x___x___(Unscramble("]pnUOCtP!$7t$\0\u001E\u0016\u0012ìööÉØÆÌ", "<H´Ô×\u0008·Ü\u007Fm")).__x_x___x__x___x_xxxxxx(Unscramble("03?;\u0016\u0002", ""), (object)id).__x_x___x__x___x_xxxxxx(Unscramble("", "áöA\u009A\u001BmÄAØ"), (object)flag);
            return _client._x__xxxx_xx_xxxx___xxx_x<WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses._____xx_xxx__x__x_xx_x<WelreLio._xxxxxx___xxx____xx_x__x.__xxx_x_x__xx_xx__x__x._xx__xx_xx__xxxxxx__xxx>>(request);
        }

        /// <summary>
        /// The single item argument is boxed when chained.
        /// </summary>
        public override WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses._____xx_xxx__x__x_xx_x<WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._x_x_xxx_x_xx_x_xx__xxx_.__xxxx__xxxxxx_____x_xx_> __x__xx__xxx_x_xxxxx(WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._____x____x__x_x_xx_x_xx item)
        {
            __xxxx_xx__x_xx_x___xx__ request = _client._x___xxxx____x_x___x___(Unscramble("", "µÊ\u0096Í%MNs")).__x_x___x__x___x_xxxxxx(Unscramble("QU0>#1=\u0013\u0019\u001D\u0014ìÊøöðËÉß", ""), (object)item);
            return _client._x__xxxx_xx_xxxx___xxx_x<WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses._____xx_xxx__x__x_xx_x<WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._x_x_xxx_x_xx_x_xx__xxx_.__xxxx__xxxxxx_____x_xx_>>(request);
        }

        /// <summary>
        /// Chains item and both flags in parameter order, then runs through
        /// ____xx_x___x___x_xx_xxx_ rather than the usual synchronous execute method.
        /// </summary>
        public override WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses._____xx_xxx__x__x_xx_x<WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._x_x_xxx_x_xx_x_xx__xxx_.__xxxx__xxxxxx_____x_xx_> __xxx__xxxxxxx_xx_xx_x__(WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._____x____x__x_x_xx_x_xx item, bool flag1, bool flag2)
        {
            __xxxx_xx__x_xx_x___xx__ request = _client._x___xxxx____x_x___x___(Unscramble("ÊÅÕØÐÎ\u008F¥¶±¼Éª\u0091\u008FVdpmkNHZO+*1#;\u00019\u0003\u001EàüêßóÂÄ", "Ù\u0095½l\"Ò«µJóØöék")).__x_x___x__x___x_xxxxxx(Unscramble("$.=!.\n\u0008\u0004\u000C\u0016éã×óÃÇÞÒÒ", "\u008DøßÙ\u0007ö"), (object)item).__x_x___x__x___x_xxxxxx(Unscramble("\u000C\n\u0001)åõþðèÖËÝôÖ¥¨º¨\u0087", "·,{\u0005»ë3©Þ"), (object)flag1).__x_x___x__x___x_xxxxxx(Unscramble("", "µ\"D\u0093/frÀ7"), (object)flag2);
            return _client.____xx_x___x___x_xx_xxx_<WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses._____xx_xxx__x__x_xx_x<WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._x_x_xxx_x_xx_x_xx__xxx_.__xxxx__xxxxxx_____x_xx_>>(request);
        }

        /// <summary>
        /// Forwards one boxed flag and returns a nested response type inside the generic wrapper.
        /// </summary>
        public override WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses._____xx_xxx__x__x_xx_x<WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._x_x_xxx_x_xx_x_xx__xxx_.___xx_x_xxx__xxx__x____> _xx____xxxx__x__x__x_(bool flag)
        {
            __xxxx_xx__x_xx_x___xx__ request = _client._x___xxxx____x_x___x___(Unscramble("", "}\u009CV]û")).__x_x___x__x___x_xxxxxx(Unscramble("", "ßUk\u0019Á÷*ª"), (object)flag);
            return _client._x__xxxx_xx_xxxx___xxx_x<WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses._____xx_xxx__x__x_xx_x<WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._x_x_xxx_x_xx_x_xx__xxx_.___xx_x_xxx__xxx__x____>>(request);
        }
    }
}
