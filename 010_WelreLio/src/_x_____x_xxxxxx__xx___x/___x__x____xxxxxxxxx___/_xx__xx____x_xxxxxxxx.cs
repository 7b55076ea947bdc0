/*
 * Implements the abstract members of __x_x_x___xx_xxxxx_x_x by turning each call into a request on
 * one shared __x___xxxx_x_xxxx___x_x client. All but one override follow the same path. The
 * override asks the client for a new request with __x___x__xx___xxx_xxxxxx, passing text from
 * Decode and sometimes a member of _xxx___x_____xxxxxx_x, then chains calls that attach its
 * arguments. It then passes the finished request to one of four client methods, typed with the
 * result it declares. The synchronous overrides return from ____xxx_x_x_xx____xx____ or
 * ___xxxx_xx_____xx__x_xxx, and the async ones await ________xxxxx_____x_x_x_ or
 * _xxx_x___xxxxxx_xxx_xxx_. Decode keeps no cache, so every string is rebuilt from its two
 * literals on every call, and the stored ClientInfo is read by exactly one method.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace WelreLio._x_____x_xxxxxx__xx___x.___x__x____xxxxxxxxx___
{
    /// <summary>
    /// Overrides members of __x_x_x___xx_xxxxx_x_x. Its only state is two readonly fields set once
    /// in the constructor, so every call works from the same client and context.
    /// </summary>
    public class _xx__xx____x_xxxxxxxx : __x_x_x___xx_xxxxx_x_x
    {
        /// <summary>
        /// Creates and sends every request in this class. Each method reads it, and nothing after
        /// the constructor reassigns it.
        /// </summary>
        private readonly __x___xxxx_x_xxxx___x_x           requestClient;
        /// <summary>
        /// Read by a single method, which adds one of its members as the last parameter of its
        /// request. No other method sends anything from it.
        /// </summary>
        private readonly WelreLio.Common.ClientInfo clientContext;

        /// <summary>
        /// Stores both arguments without checking them. A null client is not noticed here and only
        /// fails, with a NullReferenceException, when a method first dereferences requestClient.
        /// </summary>
        public _xx__xx____x_xxxxxxxx(
            __x___xxxx_x_xxxx___x_x           client,
            WelreLio.Common.ClientInfo   context)
        {
            requestClient = client;
            clientContext = context;
        }

        /// <summary>
        /// Synchronous: the typed _xx_xx____x_xx_x_xxx___x&lt;bool&gt; comes straight back from
        /// ____xxx_x_x_xx____xx____, and no Task is involved.
        /// </summary>
        public override _xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._xx_xx____x_xx_x_xxx___x<bool>
            _x____x_x_x___x_x__x_x_(Guid id)
        {
            // Each attaching call returns the object on which the next call is made. The value
            // left at the end of the chain is the request that gets sent, so a parameter attached
            // on a discarded return value would be lost.
            ___xxxx___xxxxxxx__xx  request = 
                requestClient
                .__x___x__xx___xxx_xxxxxx
                    (Decode("\u0083²¬\u0093\u0089\u0081¶mnyt1aCVI\u0003:.?3!\u0013\u001B\nô", ""))
                .
                _xx__xx__xxx_xx__x_xx_x_
                    (Decode("PK!. <8", "á[\u0002òG"), 
                     id);

            // The type argument is the same type this override declares, and the client's result
            // is returned with no conversion or inspection here.
            return requestClient
                .____xxx_x_x_xx____xx____<_xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._xx_xx____x_xx_x_xxx___x<bool>>(request);
        }

        /// <summary>
        /// The only override that builds no request. It forwards directly to _xx___x_x_xx_x__xx_x_x
        /// and returns that bool, so no decoded text or parameters are involved.
        /// </summary>
        public override bool _x____x_x__xxxx_xxx_xx_x()
        {
            return requestClient
                ._xx___x_x_xx_x__xx_x_x();
        }

        /// <summary>
        /// The one method that reads clientContext. Its two strings and a member of the stored
        /// ClientInfo are sent, and the result of ________xxxxx_____x_x_x_ is awaited.
        /// </summary>
        public override async Task<_xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_.__x__xx_xx_xxxx_xxxxx__x>
            ___x__x_xxx_xxxx___xxx_x
                (string                  firstText,
                 string                  secondText)
        {
            // Three parameters are attached in this order: firstText, secondText, then the
            // ClientInfo member. Null strings are passed to the client as they are, because
            // nothing here checks them.
            ___xxxx___xxxxxxx__xx  request = 
                requestClient
                .__x___x__xx___xxx_xxxxxx
                    (Decode("ÞñéÔÌÂûÑ¢¥°õ\u00A0\u009D\u009B\u009E", "\u0013NOÜ"))
                .
                _xx__xx__xxx_xx__x_xx_x_
                    (Decode("\u000BöéáôÀÅÊùÏ\u0081¦³°\u008C¦\u008A\u0091\u008Eaxa", ")\u007F*«A,6µ\u0094È"), 
                     firstText)
                .
                _xx__xx__xxx_xx__x_xx_x_
                    (Decode("\u0014\n\u0001\n÷èüñ", "\u0007F}\u00995Q;¼ÍÞ"), 
                     secondText)
                .
                _xx__xx__xxx_xx__x_xx_x_
                    (Decode("", ""), 
                     clientContext._x__x__xxxxxxx__x_xxxxxx);

            // Awaiting lets this method return the client's result as its own Task result. Any
            // exception from the client is rethrown here and ends up in this method's task.
            return await 
                requestClient
                .________xxxxx_____x_x_x_
                    <_xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_.__x__xx_xx_xxxx_xxxxx__x>
                    (request);
        }

        /// <summary>
        /// Synchronous request that carries only the Guid and yields _x__x_____x__x_xx__xxxxx.
        /// </summary>
        public override _xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._x__x_____x__x_xx__xxxxx
            __xxxx_x_x______xxx____x
                (Guid                    id)
        {
            // Only one parameter is attached. Guid.Empty is sent like any other id, since nothing
            // here tests it.
            ___xxxx___xxxxxxx__xx  request = requestClient
                .__x___x__xx___xxx_xxxxxx
                    (Decode("", ""))
                .
                _xx__xx__xxx_xx__x_xx_x_
                    (Decode("QH !!\u001F9", ""), 
                     id);

            return requestClient
                .____xxx_x_x_xx____xx____<_xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._x__x_____x__x_xx__xxxxx>(request);
        }

        /// <summary>
        /// Takes the most arguments of any method here: six strings and two bools, all sent in one
        /// request, with the result awaited.
        /// </summary>
        public override async Task<_xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._xxxx__xx_xxxx___x___x__>
            __x____xxx___x_x__xx___
                (string                  firstText,
                 string                  secondText,
                 string                  thirdText,
                 string                  fourthText,
                 string                  fifthText,
                 bool                    firstFlag,
                 bool                    secondFlag,
                 string                  sixthText)
        {
            // The arguments are attached in declaration order, and the two flags sit between
            // fifthText and sixthText just as in the signature. Reordering these calls changes
            // only the attachment order, not which decoded text goes with which value.
            ___xxxx___xxxxxxx__xx  request = requestClient
                .__x___x__xx___xxx_xxxxxx
                    (Decode("", ""))
                .
                _xx__xx__xxx_xx__x_xx_x_
                    (Decode("+8=\n\u0006", ""), 
                     firstText)
                .
                _xx__xx__xxx_xx__x_xx_x_
                    (Decode("\u0083\u009BqzgxlA", ""), 
                     secondText)
                .
                _xx__xx__xxx_xx__x_xx_x_
                    (Decode("", "@AM\u001DJ#ñ"), 
                     thirdText)
                .
                _xx__xx__xxx_xx__x_xx_x_
                    (Decode("ÂÔÏ·\u0084°µº", "Xk¬>«\u000C"), 
                     fourthText)
                .
                _xx__xx__xxx_xx__x_xx_x_
                    (Decode("ýüóïÊÊßÜ", "9!#\u000B\u00966¬<)"), 
                     fifthText)
                .
                _xx__xx__xxx_xx__x_xx_x_
                    (Decode("", "&\u0015\u001Cv\t"), 
                     firstFlag)
                .
                _xx__xx__xxx_xx__x_xx_x_
                    (Decode("%=>\u000B$\u001A\u000Fçûõäê", "FÂA\u0007è5"), 
                     secondFlag)
                .
                _xx__xx__xxx_xx__x_xx_x_
                    (Decode("\u0087\u008FbxeqqAjFT79", ""), 
                     sixthText);

            // Awaits ________xxxxx_____x_x_x_, the same send used by the two-string method above,
            // typed with _xxxx__xx_xxxx___x___x__.
            return await requestClient
                .________xxxxx_____x_x_x_
                    <_xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._xxxx__xx_xxxx___x___x__>
                    (request);
        }

        /// <summary>
        /// Takes no arguments, so the request consists only of its decoded text.
        /// </summary>
        public override _xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_.__x_xx__x__x_x_x__x__x_x
            _x_xxx_____xx___x_x_x_x()
        {
            // No parameters are attached after creation. The request is exactly what
            // __x___x__xx___xxx_xxxxxx returns for the decoded text.
            ___xxxx___xxxxxxx__xx  request = requestClient
                .__x___x__xx___xxx_xxxxxx
                    (Decode("tKGJ&8\u001D78\u000F\u000E[<çýÑôýÊÙÝÎ\u0088¦©¹", ""));

            // Returns synchronously with the result typed as __x_xx__x__x_x_x__x__x_x.
            return requestClient
                .____xxx_x_x_xx____xx____<_xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_.__x_xx__x__x_x_x__x__x_x>(request);
        }

        /// <summary>
        /// Sends one string and returns a _xx_xx____x_xx_x_xxx___x wrapping
        /// _xx_x_xxxx_xxx__xx___xx.
        /// </summary>
        public override _xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._xx_xx____x_xx_x_xxx___x<_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x_x___xxx______xx_xx._xx_x_xxxx_xxx__xx___xx>
            _xx_x___x__x_x______x__x
                (string                  text)
        {
            // The string is attached without any null or empty check of its own.
            ___xxxx___xxxxxxx__xx  request = requestClient
                .__x___x__xx___xxx_xxxxxx
                    (Decode("", ""))
                .
                _xx__xx__xxx_xx__x_xx_x_
                    (Decode("ARY)!!3\u000E\r\u000C\u001C\u0018ôòüð", ""), 
                     text);

            return requestClient
                .____xxx_x_x_xx____xx____<_xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._xx_xx____x_xx_x_xxx___x<_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x_x___xxx______xx_xx._xx_x_xxxx_xxx__xx___xx>>(request);
        }

        /// <summary>
        /// Another parameterless request, returning _x_xx__xx_xx__x_xx_ synchronously.
        /// </summary>
        public override _xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._x_xx__xx_xx__x_xx_
            _x_x_xxx___xx__x_xxx____()
        {
            // As with the other parameterless methods, all that varies between calls is what the
            // client does. The decoded text is identical on every call.
            ___xxxx___xxxxxxx__xx  request = requestClient
                .__x___x__xx___xxx_xxxxxx
                    (Decode("", "Çqü@Ê\u0012Òb"));

            return requestClient
                .____xxx_x_x_xx____xx____<_xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._x_xx__xx_xx__x_xx_>(request);
        }

        /// <summary>
        /// Sends a Guid, a DateTime and a constant.
        /// </summary>
        public override _xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_.____x__x__x_x_xxx__x_x_x
            __x_x___xx_x___xxxx_x_x(Guid                    id,
                                    DateTime                time)
        {
            // Besides the two arguments, the fixed integer 12 is attached as a third parameter on
            // every call. Callers cannot change it, and a change here affects every use of this
            // method.
            ___xxxx___xxxxxxx__xx  request = requestClient
                .__x___x__xx___xxx_xxxxxx
                    (Decode("", "í\r\u0091À5{ã\u0008q"))
                .
                _xx__xx__xxx_xx__x_xx_x_
                    (Decode("", "5L^v»\u00ADÔNã@"), 
                     id)
                .
                _xx__xx__xxx_xx__x_xx_x_
                    (Decode("zLNK[H\u0017#<=", "º\u000E1\u001F¦Ñà´"), 
                     time)
                .
                _xx__xx__xxx_xx__x_xx_x_
                    (Decode("", ""), 
                     12);

            // Returns ____x__x__x_x_xxx__x_x_x directly from the synchronous send.
            return requestClient
                .____xxx_x_x_xx____xx____<_xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_.____x__x__x_x_xxx__x_x_x>(request);
        }

        /// <summary>
        /// Sends a Guid and an int count and returns a wrapped List&lt;Guid&gt;.
        /// </summary>
        public override _xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._xx_xx____x_xx_x_xxx___x<List<Guid>>
            ____xxxx__x_xxx____x_xxx
                (Guid                    id,
                 int                     count)
        {
            // The count is attached as given, so zero or negative values reach the client
            // unchanged. No bounds are enforced here.
            ___xxxx___xxxxxxx__xx  request = requestClient.__x___x__xx___xxx_xxxxxx
                                      (Decode(
                                              "ûÊÄË¡¹\u009E¶\u0087\u008E\u008DÚ»a\u007FA`ND~ZU->\u0018<,",
                                              "ËüÊ\u0015ÕN"))
                                    .
                                      _xx__xx__xxx_xx__x_xx_x_(
                                              Decode("§¾²³\u008F¡\u008B", "åÏAÎ*\u0007ª÷ý"),
                                              id)
                                    .
                                      _xx__xx__xxx_xx__x_xx_x_(
                                              Decode("", ""),
                                              count)
                                    ;

            return requestClient
                .____xxx_x_x_xx____xx____<_xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._xx_xx____x_xx_x_xxx___x<List<Guid>>>(request);
        }

        /// <summary>
        /// Sends a Guid, a nullable Guid and a _x___xx_x_x_xxx___x___ value, awaiting a wrapped
        /// string.
        /// </summary>
        public override async Task<_xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._xx_xx____x_xx_x_xxx___x<string>>
            __xxx__xx_x__x_xx
                (Guid                                                                            id,
                 Guid?                                                                           optionalId,
                 _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x___xx_x_x_xxx___x___       value)
        {
            // The attach call for optionalId runs whether or not it has a value, because this
            // method never branches on HasValue. The request always goes through three attach
            // calls, and it is the client that sees a null.
            ___xxxx___xxxxxxx__xx  request = requestClient.__x___x__xx___xxx_xxxxxx
                                     (Decode("", ""))
                                   .
                                     _xx__xx__xxx_xx__x_xx_x_(
                                             Decode(
                                                     "WN\"#?\u0011;", " Z«\u000F\u000BFQÔ¨¸"),
                                             id)
                                   .
                                     _xx__xx__xxx_xx__x_xx_x_(
                                             Decode("ÀÚ°®µ£\u0097\u0081", ""),
                                             optionalId)
                                   .
                                     _xx__xx__xxx_xx__x_xx_x_(
                                             Decode("", "¦½t\u0084EF"),
                                             value)
                                   ;

            // Uses _xxx_x___xxxxxx_xxx_xxx_, the second awaited send method, whereas the methods
            // above await ________xxxxx_____x_x_x_.
            return await requestClient._xxx_x___xxxxxx_xxx_xxx_<_xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._xx_xx____x_xx_x_xxx___x<string>>(request);
        }

        /// <summary>
        /// Async single-id request awaiting ___x_______xx_xxxx__x_.
        /// </summary>
        public override async
            Task<_xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_.___x_______xx_xxxx__x_>
            _xx__x_x_xxxx___xxx__x__(Guid                    id)
        {
            // Only the id is attached, and there is no selector argument on creation.
            ___xxxx___xxxxxxx__xx  request = 
                requestClient
                .__x___x__xx___xxx_xxxxxx
                    (Decode("", "ÉDýNr¡Öôi9\u008B"))
                .
                _xx__xx__xxx_xx__x_xx_x_
                    (Decode("", "»\u000B\u0014x§0"), 
                     id);

            return await requestClient._xxx_x___xxxxxx_xxx_xxx_<_xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_.___x_______xx_xxxx__x_>(request);
        }

        /// <summary>
        /// Sends an id, a flag and a list of ___xx__xx_x__x__x__x items, awaiting
        /// _x__x_____x__x_xx__xxxxx.
        /// </summary>
        public override async Task<_xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._x__x_____x__x_xx__xxxxx>
            _xx_xxx__xx___x__xx_x__x
                (Guid                                                                 id,
                 bool                                                                 flag,
                 List<_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.____x___x_xxxx___x______.___xx__xx_x__x__x__x>       items)
        {
            // The list reference is passed as it stands. This method neither copies, counts nor
            // null-checks it.
            ___xxxx___xxxxxxx__xx  request = requestClient.__x___x__xx___xxx_xxxxxx
                                     (Decode(
                                             "YtjiC_xT% 3x\u000B\u0015\u0008\u0012\u000EäÊý÷ôÊêÑÚ¥´½",
                                             "fuu¸\u008EÞ\u0014<índ"))
                                   .
                                     _xx__xx__xxx_xx__x_xx_x_(
                                             Decode("", ""),
                                             id)
                                   .
                                     _xx__xx__xxx_xx__x_xx_x_(
                                             Decode("", "3.ür\u0008"),
                                             flag)
                                   .
                                     _xx__xx__xxx_xx__x_xx_x_(
                                             Decode(
                                                     "'>23\u000F)\u000C\u0015\u0018÷øýëÓ", "-\u0086s\u001E>©"),
                                             items)
                                   ;

            // The awaited send is _xxx_x___xxxxxx_xxx_xxx_, typed with the same result type as the
            // synchronous id-only methods.
            return await
                requestClient
                ._xxx_x___xxxxxx_xxx_xxx_<_xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._x__x_____x__x_xx__xxxxx>(
                        request);
        }

        /// <summary>
        /// Rebuilds a string by XOR-ing each character of text with a mask derived from key. XOR
        /// undoes itself, so applying Decode twice with the same key returns the original text, and
        /// the output always has the same length as the input.
        /// </summary>
        private static string Decode(string text, string key)
        {
            // Only the first four key characters are read, so the key must be at least four
            // characters long, and keys that differ only after the fourth give the same output.
            // The sum is computed as an int and cast to char, which in the default unchecked
            // context keeps its low 16 bits. For example, character codes 10, 20, 30 and 40 give a
            // seed of 100.
            char     seed           = (char)(key[0] + key[1] + key[2] + key[3]);
            // ToCharArray gives a separate array to change in place. The input string itself is
            // never altered, since .NET strings are immutable.
            char[]   chars         = text.ToCharArray();

            // The index i feeds the mask, so each position in the text gets its own mask even when
            // characters repeat.
            for (int i          = 0; i < chars.Length; i++)
            {
                // % binds tighter than ^, so the mask is (seed + 7i) % 255 and always lies in
                // 0..254. Only the low eight bits of each character can change. With seed 100 the
                // masks run 100, 107, 114 and so on up to 254 at i = 22, then wrap to 261 % 255 =
                // 6 at i = 23.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            // The new string comes from the changed array.
            return new string(chars);
        }

        /// <summary>
        /// Async single-id request using a longer decoded text, awaiting _x__x_____x__x_xx__xxxxx.
        /// </summary>
        public override async
            Task<_xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._x__x_____x__x_xx__xxxxx>
            __x_x_xx_x__xx__xx_x_x(Guid                  id)
        {
            // The id is the only parameter.
            ___xxxx___xxxxxxx__xx  request = requestClient.__x___x__xx___xxx_xxxxxx
                                     (Decode(
                                             ",ãÿâþÐåßÐ×¦ã\u0080¿\u008F\u008C¹\u0093\u008Fljzy@\\FYS\u0008\"<2",
                                             "yñ÷\u001C=RQ"))
                                   .
                                     _xx__xx__xxx_xx__x_xx_x_(
                                             Decode("\\CRL\u000C(", ""),
                                             id);

            return await requestClient._xxx_x___xxxxxx_xxx_xxx_<_xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._x__x_____x__x_xx__xxxxx>(request);
        }

        /// <summary>
        /// Async single-string request awaiting _x__x_____x__x_xx__xxxxx through
        /// ________xxxxx_____x_x_x_.
        /// </summary>
        public override async
            Task<_xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._x__x_____x__x_xx__xxxxx>
            _xx_xx____xx__x_x_x(string                  text)
        {
            // The string is attached unchecked, so null or empty text is left for the client to
            // handle.
            ___xxxx___xxxxxxx__xx  request = requestClient.__x___x__xx___xxx_xxxxxx
                                     (Decode(
                                             "ÁüÒÑËÇð¬\u00AD¸»ðµ\u0088\u009A\u009FSkbkhI_Pi':5#\u001B\u0008\r\u001A\u0016",
                                             "\u001A\u001CøcùÍÕ"))
                                   .
                                     _xx__xx__xxx_xx__x_xx_x_(
                                             Decode(
                                                     "\nõèæõÃÄÕ", "\ty8Ä*¥"),
                                             text)
                                   ;

            return await requestClient
                .________xxxxx_____x_x_x_
                    <_xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._x__x_____x__x_xx__xxxxx>
                    (request);
        }

        /// <summary>
        /// Declared async but contains no await. The synchronous send below runs on the caller's
        /// thread before the Task is returned, and its result or exception is wrapped in that
        /// completed task.
        /// </summary>
        public override _xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._x___x_____xxx_xx__xx_x_
            _xx_x_xx_x_x_x__x__x__xx
                (Guid                     id,
                 long                     position,
                 int                      count)
        {
            // The first request in this class created with a second argument,
            // _xxx___x_____xxxxxx_x.___x_x___x__x_xx_x_xxxx. The id, position and count are then
            // attached in signature order, with no check that position or count is non-negative.
            ___xxxx___xxxxxxx__xx  request = 
                                        requestClient.__x___x__xx___xxx_xxxxxx
                                            (Decode(
                                                    "óÂÜÃÙ±\u0086¾¿¶\u0085Â³\u009EwYtjiC_gB,*\u001422\u0011\r0\u0012ôæä",
                                                    "ÐÝÛ\u0016*8uK\u00053þtc,ÏÉ"),
                                            _xxx___x_____xxxxxx_x.___x_x___x__x_xx_x_xxxx)
                                        .
                                            _xx__xx__xxx_xx__x_xx_x_(
                                                    Decode("êÙÉÍüØ", "CH\u009Cq"),
                                                    id)
                                        .
                                            _xx__xx__xxx_xx__x_xx_x_(
                                                    Decode(
                                                            "", "\u00129¥éM\u0091Ô\\è\u0093ûõ³+"),
                                                    position)
                                        .
                                            _xx__xx__xxx_xx__x_xx_x_(
                                                    Decode(
                                                            "\u009Ai}a}NMQW", "\u001B/³ûº"),
                                                    count);

            // Uses the synchronous send even though the method is async, so callers awaiting it do
            // not yield while the request is being sent.
            return requestClient
                .____xxx_x_x_xx____xx____<_xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._x___x_____xxx_xx__xx_x_>(request);
        }

        /// <summary>
        /// Async id-only request created with the same selector member as the method above,
        /// awaiting _x___x_____xxx_xx__xx_x_.
        /// </summary>
        public override async
            Task<_xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._x___x_____xxx_xx__xx_x_> _x_xx__xxx_xxxxx___xxx_x
                (Guid                     id)
        {
            // Passes _xxx___x_____xxxxxx_x.___x_x___x__x_xx_x_xxxx on creation. Switching to
            // _xxxxxxx_xx_x_x___xx_x__, used by other methods, would change how the client builds
            // the request.
            ___xxxx___xxxxxxx__xx request = requestClient
                                    .__x___x__xx___xxx_xxxxxx
                                        (Decode("", "~OÍ\u00ADàh\u000E\u0085Q"),
                                         _xxx___x_____xxxxxx_x.___x_x___x__x_xx_x_xxxx)
                                    .
                                        _xx__xx__xxx_xx__x_xx_x_
                                            (Decode("\u0013\n\u001EïãÝÿ", ""),
                                             id);

            return await
                requestClient
                    ._xxx_x___xxxxxx_xxx_xxx_<_xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._x___x_____xxx_xx__xx_x_
                    >(request);
        }

        /// <summary>
        /// Sends one enum value and returns _xxxx__xx_xxxx___x___x__ synchronously.
        /// </summary>
        public override _xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._xxxx__xx_xxxx___x___x__
            ____xx_x__xxxxxx__xx_x_x(_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x___xx__x_xxxxx_xxxxx__ kind)
        {
            // The enum is cast to int, so the client receives its underlying number. Renumbering
            // the enum's members would change what is sent even though this code stays the same.
            ___xxxx___xxxxxxx__xx request = requestClient
                                    .__x___x__xx___xxx_xxxxxx
                                        (Decode("", "\u009E\u009Fòµ'ð"),
                                         _xxx___x_____xxxxxx_x._xxxxxxx_xx_x_x___xx_x__)
                                    .
                                        _xx__xx__xxx_xx__x_xx_x_
                                            (Decode("", "\u001B¶S«Y"),
                                             (int)kind);

            // Sent through ____xxx_x_x_xx____xx____ with no await.
            return requestClient
                .____xxx_x_x_xx____xx____<_xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._xxxx__xx_xxxx___x___x__>(request);
        }

        /// <summary>
        /// Id-only request created with the _xxxxxxx_xx_x_x___xx_x__ selector, returning
        /// ___x_x___xxx_xxx__x_xxxx.
        /// </summary>
        public override _xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_.___x_x___xxx_xxx__x_xxxx
            _x__x_x_x_xxxxx__x_x__x(Guid id)
        {
            // Only the Guid follows creation.
            ___xxxx___xxxxxxx__xx request = requestClient
                                    .__x___x__xx___xxx_xxxxxx
                                        (Decode("", "\tx\u0087!"),
                                         _xxx___x_____xxxxxx_x._xxxxxxx_xx_x_x___xx_x__)
                                    .
                                        _xx__xx__xxx_xx__x_xx_x_
                                            (Decode("", ""),
                                             id);

            return requestClient
                .____xxx_x_x_xx____xx____<_xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_.___x_x___xxx_xxx__x_xxxx>(request);
        }

        /// <summary>
        /// Sends an id, an options object and a dictionary keyed by Guid, returning a wrapped
        /// _xx_____xx__x__xxx_xxx.
        /// </summary>
        public override _xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._xx_xx____x_xx_x_xxx___x<_xxx_x__xx_x_x_xx_xxxxx_.__xx__xxxxxx_x_xx_xxx__x._xx_____xx__x__xxx_xxx>
            ____xxx__x____xx_xx__
                (Guid                     id,
                 _xxx_x__xx_x_x_xx_xxxxx_.__xx__xxxxxx_x_xx_xxx__x._x________x_x_x_xxxxx options,
                 Dictionary<Guid, _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xxxxxxxx_x__x_xxx_xx_x> items)
        {
            // The options object and dictionary are attached as references, without copying or
            // inspection here. A null dictionary or an empty one is passed on just as given.
            ___xxxx___xxxxxxx__xx request = requestClient
                                    .__x___x__xx___xxx_xxxxxx
                                        (Decode("", ""),
                                         _xxx___x_____xxxxxx_x._xxxxxxx_xx_x_x___xx_x__)
                                    .
                                        _xx__xx__xxx_xx__x_xx_x_
                                            (Decode("LG]*$\u0018<", ""),
                                             id)
                                    .
                                        _xx__xx__xxx_xx__x_xx_x_
                                            (Decode("", "~ëyê\u0002ýiqIw@"),
                                             options)
                                    .
                                        _xx__xx__xxx_xx__x_xx_x_
                                            (Decode("", "À¾Ö\u008E,µSåÜ\u009Fc´\\"),
                                             items);

            // Synchronous send typed with the generic wrapper over _xx_____xx__x__xxx_xxx.
            return requestClient
                .____xxx_x_x_xx____xx____<_xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._xx_xx____x_xx_x_xxx___x<_xxx_x__xx_x_x_xx_xxxxx_.__xx__xxxxxx_x_xx_xxx__x._xx_____xx__x__xxx_xxx>>(request);
        }

        /// <summary>
        /// Sends a Guid and a string synchronously under the _xxxxxxx_xx_x_x___xx_x__ selector.
        /// </summary>
        public override _xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._x__x_____x__x_xx__xxxxx
            _xxx__xx__xxx____xxx_xxx
                (Guid                     id,
                 string                   text)
        {
            // The id is attached first and the text second. Neither is validated here.
            ___xxxx___xxxxxxx__xx request = requestClient
                                    .__x___x__xx___xxx_xxxxxx
                                        (Decode("\u0083²¬\u0093\u0089\u0081¶mnyt1vYQW(<\u001C/3\u0007.\0\u000BïõÜðìÌØÅ", ""),
                                         _xxx___x_____xxxxxx_x._xxxxxxx_xx_x_x___xx_x__)
                                    .
                                        _xx__xx__xxx_xx__x_xx_x_
                                            (Decode(
                                                    "=,2\0#\u0015", ""),
                                             id)
                                    .
                                        _xx__xx__xxx_xx__x_xx_x_
                                            (Decode("hlxGYD^Q+", ""),
                                             text);

            return requestClient
                .____xxx_x_x_xx____xx____<_xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._x__x_____x__x_xx__xxxxx>(request);
        }

        /// <summary>
        /// Parameterless request that still passes a selector on creation, returning a wrapped list
        /// of __xxxx__x_xx___x___x___x.
        /// </summary>
        public override _xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._xx_xx____x_xx_x_xxx___x<List<_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__xxxx__x_xx___x___x___x>>
            _______x__xxxx__x__x___x()
        {
            // The selector is the only thing given besides the decoded text. No parameters are
            // chained.
            ___xxxx___xxxxxxx__xx request = requestClient
                                    .__x___x__xx___xxx_xxxxxx
                                        (Decode("OFXG]M\n\"32\u0001F7\u0012\nÂãüýÍÍì×Ñ¡¥¶¸\u0092\u0094", "¤\u000B>.½6\t"),
                                         _xxx___x_____xxxxxx_x._xxxxxxx_xx_x_x___xx_x__);

            // The result type is a wrapped List, so the client produces the whole list in one
            // synchronous call.
            return requestClient
                .____xxx_x_x_xx____xx____<_xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._xx_xx____x_xx_x_xxx___x<List<_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__xxxx__x_xx___x___x___x>>>(request);
        }

        /// <summary>
        /// Sends two Guids and a string, returning _x__x_____x__x_xx__xxxxx.
        /// </summary>
        public override _xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._x__x_____x__x_xx__xxxxx _xxx__x_xxx_xx_x_x___xxx
            (Guid                   id,
             Guid                   otherId,
             string                 text)
        {
            // The attach order id, otherId, text follows the signature. Swapping the two Guid
            // calls would send each value with the other's decoded text.
            ___xxxx___xxxxxxx__xx request = requestClient
                                    .__x___x__xx___xxx_xxxxxx
                                        (Decode(
                                                "º\u0095\u0085\u0088c\u007FXtE@S\u0018\u007F6?<9\u0008\t\u001B\u0013:ëäõõÅäÏÙÙ\u00AD®°ª",
                                                "+\u0016ê½5+\u008C×ÌSõ§"),
                                         _xxx___x_____xxxxxx_x._xxxxxxx_xx_x_x___xx_x__)
                                    .
                                        _xx__xx__xxx_xx__x_xx_x_
                                            (Decode(
                                                    "", "Ù(\u0012U½D=\u0002"),
                                             id)
                                    .
                                        _xx__xx__xxx_xx__x_xx_x_
                                            (Decode(
                                                    "", ""),
                                             otherId)
                                    .
                                        _xx__xx__xxx_xx__x_xx_x_
                                            (Decode(
                                                    "ôÿÉÉÝÞ\u00A0º\u0086²", ""),
                                             text);

            return requestClient
                .____xxx_x_x_xx____xx____<_xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._x__x_____x__x_xx__xxxxx>(request);
        }

        /// <summary>
        /// Id-only synchronous request using the _xxxxxxx_xx_x_x___xx_x__ selector.
        /// </summary>
        public override _xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._x__x_____x__x_xx__xxxxx
            __x_xx___xx_x_x_x___xx(Guid                    id)
        {
            // A single parameter follows creation.
            ___xxxx___xxxxxxx__xx request = requestClient
                                    .__x___x__xx___xxx_xxxxxx
                                        (Decode(
                                                "", "NþÀÝAí#d\u0094Ûøó"),
                                         _xxx___x_____xxxxxx_x._xxxxxxx_xx_x_x___xx_x__)
                                    .
                                        _xx__xx__xxx_xx__x_xx_x_
                                            (Decode(
                                                    "ÍÄÜ\u00AD¥\u009B½", ""),
                                             id);

            return requestClient
                .____xxx_x_x_xx____xx____<_xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._x__x_____x__x_xx__xxxxx>(request);
        }

        /// <summary>
        /// Sends two Guids and awaits a wrapped DateTime.
        /// </summary>
        public override async Task<_xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._xx_xx____x_xx_x_xxx___x<DateTime>>
            _x__________x___xx_xx_x(Guid                        id,
                                    Guid                        otherId)
        {
            // Both ids are attached after a creation call that passes the _xxxxxxx_xx_x_x___xx_x__
            // selector.
            ___xxxx___xxxxxxx__xx request = requestClient
                                    .__x___x__xx___xxx_xxxxxx
                                        (Decode("", "'\u009CÞImNË¥\u0019M5"),
                                         _xxx___x_____xxxxxx_x._xxxxxxx_xx_x_x___xx_x__)
                                    .
                                        _xx__xx__xxx_xx__x_xx_x_
                                            (Decode("\u0013\n\u001EïãÝÿ", "_ÑèWý"),
                                             id)
                                    .
                                        _xx__xx__xxx_xx__x_xx_x_
                                            (Decode("vjQMPR,-!\"\u0014\0", "ð?C£úãWZ!p«\u00A0\u00875\u0085¦"),
                                             otherId);

            // Awaits _xxx_x___xxxxxx_xxx_xxx_ and returns its DateTime wrapper unchanged.
            return await requestClient
                ._xxx_x___xxxxxx_xxx_xxx_<
                    _xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._xx_xx____x_xx_x_xxx___x<DateTime>>
                    (request);
        }

        /// <summary>
        /// Sends two Guids under the ___x_x___x__x_xx_x_xxxx selector and awaits
        /// _x___x_____xxx_xx__xx_x_, the same result type as the position-based method.
        /// </summary>
        public override async Task<_xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._x___x_____xxx_xx__xx_x_>
            _x_x_x_x_xx___x__xx_x(Guid                    id,
                                  Guid                    otherId)
        {
            // Same parameter shape as the previous method, but created with the other selector
            // member and a different decoded text.
            ___xxxx___xxxxxxx__xx request = requestClient
                                    .__x___x__xx___xxx_xxxxxx
                                        (Decode("eX6=7+,\u0008\t\u001C\u001F¬ÍôìÞÒÙÕØª¤µ¹ª£\u0085\u009F\u009F", "Þü¤µCÛ"),
                                         _xxx___x_____xxxxxx_x.___x_x___x__x_xx_x_xxxx)
                                    .
                                        _xx__xx__xxx_xx__x_xx_x_
                                            (Decode("d\u007FurL`T", "-GÃÍj\u000E\n/I¯kNç\u001F\u007F"),
                                             id)
                                    .
                                        _xx__xx__xxx_xx__x_xx_x_
                                            (Decode("ïáèÂÉÙÕÚ¨¹\u009D¿", ""),
                                             otherId);

            return await requestClient
                .
                _xxx_x___xxxxxx_xxx_xxx_
                    <_xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._x___x_____xxx_xx__xx_x_>
                    (request);
        }

        /// <summary>
        /// Id-only synchronous request with a longer decoded text for the parameter.
        /// </summary>
        public override _xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._x__x_____x__x_xx__xxxxx _____x___x_x_xx___xxx__x
            (Guid                            id)
        {
            // Creation passes the _xxxxxxx_xx_x_x___xx_x__ selector, and the id is the sole
            // parameter.
            ___xxxx___xxxxxxx__xx request = requestClient
                                    .__x___x__xx___xxx_xxxxxx
                                        (Decode(
                                                "a\\21+'\u0010\u000C\r\u0018\u001BPÔèùôÔÌõÏÊ\u00A0¾½»\u008D©\u008C\u0095\u0092pbg",
                                                "<£rßu2ô->"),
                                         _xxx___x_____xxxxxx_x._xxxxxxx_xx_x_x___xx_x__)
                                    .
                                        _xx__xx__xxx_xx__x_xx_x_
                                            (Decode(
                                                    "\u009Bºv~y*^SY\\T0 *6*\u000C\u0003\u001D3å",
                                                    "wû\u001AgÊ0\u001BöYè@Ì_"),
                                             id);

            return requestClient
                .____xxx_x_x_xx____xx____<_xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._x__x_____x__x_xx__xxxxx>(request);
        }

        /// <summary>
        /// Sends the contents of a Stream rather than simple values.
        /// </summary>
        public override
            _xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._x__x_____x__x_xx__xxxxx
            _x_xx__x__x_xxx_x_x_xx__(System.IO.Stream stream)
        {
            // The stream is attached with __xxxx_xx___x_____x__x instead of the usual parameter
            // call. This method neither reads, rewinds nor disposes it, so the stream's position
            // when passed in is left as the caller set it.
            ___xxxx___xxxxxxx__xx  request = requestClient
                                    .__x___x__xx___xxx_xxxxxx
                                        (Decode(
                                                "", ";\\XåQü¸"),
                                         _xxx___x_____xxxxxx_x._xxxxxxx_xx_x_x___xx_x__)
                                    .
                                        __xxxx_xx___x_____x__x
                                            (Decode(
                                                "`BS^.(=!5\0(\u0004\u0016\u001BêèºáËÙ", "Þ³Z7Þ\u0004z"),
                                             stream);

            // Sent with ___xxxx_xx_____xx__x_xxx, which this class uses only here and in one later
            // method that sends an item with two flags.
            return requestClient
                .___xxxx_xx_____xx__x_xxx   <_xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._x__x_____x__x_xx__xxxxx>(request);
        }

        /// <summary>
        /// Sends two Guids, options, an enum mode, a list of ids and a flag, returning a wrapped
        /// _xxxxxxxx_x__x_xxx_xx_x.
        /// </summary>
        public override _xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._xx_xx____x_xx_x_xxx___x<_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xxxxxxxx_x__x_xxx_xx_x>
            _x_xx_x_xx_x_____xx(Guid                    id,
                                Guid                    otherId,
                                _xxx_x__xx_x_x_xx_xxxxx_.__xx__xxxxxx_x_xx_xxx__x._x________x_x_x_xxxxx options,
                                _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xx__xxxxx_xxx_xxxx_xx__ mode,
                                List<Guid>              ids,
                                bool                    flag)
        {
            // Attachment order differs from the parameter list: flag is attached before ids.
            // Unlike kind in the earlier enum method, mode is passed as its enum type, not cast to
            // int.
            ___xxxx___xxxxxxx__xx  request = requestClient
                                    .__x___x__xx___xxx_xxxxxx
                                        (Decode(
                                                "ýÐÎµ¯£\u0094°\u0081\u0084\u0097ÔJdxlvGA]A'\u001A)9=",
                                                "©ð~\u0095«Ò&"))
                                    .
                                        _xx__xx__xxx_xx__x_xx_x_(
                                                Decode(
                                                        "</3\u0007\"\u0016", ""),
                                                id)
                                    .
                                        _xx__xx__xxx_xx__x_xx_x_(
                                                Decode(
                                                        "àûñþðìÈ", "[cOtÒ\u000Fá\u007F<«"),
                                                otherId)
                                    .
                                        _xx__xx__xxx_xx__x_xx_x_(
                                                Decode(
                                                        "", "c\u0011\u001C¡ÛßºþÌ\u00A0ïÒ"),
                                                options)
                                    .
                                        _xx__xx__xxx_xx__x_xx_x_(
                                                Decode(
                                                        "", "àrÖ\u0013\u000E"),
                                                mode)
                                    .
                                        _xx__xx__xxx_xx__x_xx_x_(
                                                Decode(
                                                        "", "Ú\u0002rbo"),
                                                flag)
                                    .
                                        _xx__xx__xxx_xx__x_xx_x_(
                                                Decode(
                                                        "", ""),
                                                ids);

            // Synchronous send typed with the wrapper over _xxxxxxxx_x__x_xxx_xx_x.
            return requestClient
                .____xxx_x_x_xx____xx____<_xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._xx_xx____x_xx_x_xxx___x<_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xxxxxxxx_x__x_xxx_xx_x>>(request);
        }

        /// <summary>
        /// Sends a block of bytes together with its id, index, length and total size.
        /// </summary>
        public override _xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._x__x_____x__x_xx__xxxxx _x_xx___xx___x___x_x__xx(
            Guid id,
            byte[] data,
            int index,
            int length,
            long totalSize)
        {
            // data and length go to _xxxx____xx____x_____xx_ along with a fixed
            // _x__x_x_x_x__x___x___xx_ member, before any named parameter. index is not part of
            // that call and is attached afterwards as its own parameter, followed by totalSize.
            // This method does not compare length with data.Length or index with totalSize.
            ___xxxx___xxxxxxx__xx request = requestClient
                                    .__x___x__xx___xxx_xxxxxx
                                        (Decode(
                                                "[jdkAY~V'.-z\u000B\u0011\u0003\u0005\u001D<êäñõÖúÉÙÝ\u0081©¿®\u0080«\u0087\u0083\u0093n",
                                                ""),
                                         _xxx___x_____xxxxxx_x._xxxxxxx_xx_x_x___xx_x__)
                                    ._xxxx____xx____x_____xx_
                                        (_xxx_x__xx_x_x_xx_xxxxx_._xxx_x__x_xxx__xx_._x_xx__xxx____xxx_xx_x._x__x_x_x_x__x___x___xx_,
                                         data,
                                         length)
                                    .
                                        _xx__xx__xxx_xx__x_xx_x_
                                            (Decode(
                                                    "É¸¦¬\u009F¹", "(\u00A0 Ñ¹\u0095b"), id)
                                    .
                                        _xx__xx__xxx_xx__x_xx_x_
                                            (Decode
                                                (
                                                 "", "à\tW¢$Fú"),
                                                index)
                                    .
                                        _xx__xx__xxx_xx__x_xx_x_
                                            (Decode
                                                (
                                                 "侍MMWWy__lll",
                                                 "4\ryÛ\u0088"),
                                                totalSize);

            // Returns the synchronous send's result for this block.
            return requestClient
                .____xxx_x_x_xx____xx____<_xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._x__x_____x__x_xx__xxxxx>(request);
        }

        /// <summary>
        /// Sends an id and a long size synchronously.
        /// </summary>
        public override _xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._x__x_____x__x_xx__xxxxx _xx___xx_x_x__x__xxx__(Guid                     id,
                                                                                                                   long                     size)
        {
            // size is attached as a long, so values beyond the int range are passed through
            // without narrowing here.
            ___xxxx___xxxxxxx__xx request = requestClient.__x___x__xx___xxx_xxxxxx
                                    (Decode(
                                            ">\u0011\tôìâÛñÂÅÐ\u0095\u0088¦¦¢´\u0085\u0087\u009B\u0083dKc\u007FxJ_a@.$\n00\u0017\u000B",
                                            ""),
                                     _xxx___x_____xxxxxx_x._xxxxxxx_xx_x_x___xx_x__)
                                    .
                                        _xx__xx__xxx_xx__x_xx_x_
                                            (Decode(
                                                    "9(6</\t", "\u008AÀÂ<"),
                                             id)
                                    .
                                        _xx__xx__xxx_xx__x_xx_x_
                                            (Decode
                                                (
                                                 "",
                                                 "½\u001F\u0008@ç_Äó"),
                                                size);
            return requestClient.____xxx_x_x_xx____xx____
                <
                _xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._x__x_____x__x_xx__xxxxx>(request);
        }

        /// <summary>
        /// Sends an id, an int and a string synchronously.
        /// </summary>
        public override _xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._x__x_____x__x_xx__xxxxx
            _x_xx______xxx___xx___xx(Guid id, int number, string text)
        {
            // The three values are attached in signature order after a creation call that passes a
            // selector.
            ___xxxx___xxxxxxx__xx request = requestClient
                                    .__x___x__xx___xxx_xxxxxx
                                        (Decode(
                                                "\u0092\u00AD½\u00A0¸\u0096§\u009D\u009Ehk PtJJ^P:\"\r95\u0006\u0004\u0005+\u0006èîÐþÎÝÑ",
                                                "ªTôÍò"),
                                         _xxx___x_____xxxxxx_x._xxxxxxx_xx_x_x___xx_x__)
                                    .
                                        _xx__xx__xxx_xx__x_xx_x_
                                            (Decode(
                                                    "\u000FúäòÑû", ""),
                                             id)
                                    .
                                        _xx__xx__xxx_xx__x_xx_x_
                                            (Decode("", "oÙ|2"),
                                             number)
                                    .
                                        _xx__xx__xxx_xx__x_xx_x_
                                            (Decode("Ð\u00A0þ", ""),
                                             text);

            return requestClient
                .____xxx_x_x_xx____xx____<_xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._x__x_____x__x_xx__xxxxx>(request);
        }

        /// <summary>
        /// Id-only synchronous request without a selector, returning _____x_xx__xx__xxxxx__.
        /// </summary>
        public override _xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._____x_xx__xx__xxxxx__ _x_x__xxx__x_xx_xx_x_x__
            (Guid                       id)
        {
            // Creation takes the decoded text alone. The id is then attached with a separately
            // decoded parameter text.
            ___xxxx___xxxxxxx__xx  request = requestClient
                                     .__x___x__xx___xxx_xxxxxx
                                         (Decode("-àþåÿÓäÀÑÔ§ä\u0095¼\u0094¤\u009B\u0087\u008EaefJYIMfH\">$+", ""))
                                     .
                                         _xx__xx__xxx_xx__x_xx_x_
                                             (Decode("72<:)\u0003", "ó8ÆQ@½îfL\u0008|'"), id);

            return requestClient
                .____xxx_x_x_xx____xx____<_xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._____x_xx__xx__xxxxx__>(request);
        }

        /// <summary>
        /// Id-only synchronous request without a selector, returning _x__x_____x__x_xx__xxxxx.
        /// </summary>
        public override _xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._x__x_____x__x_xx__xxxxx ____x___x__x_____x__x_xx
            (Guid                               id)
        {
            // The parameter text passed to Decode here is the same literal used for the id in the
            // byte-block method, paired with a different key.
            ___xxxx___xxxxxxx__xx  request = requestClient.__x___x__xx___xxx_xxxxxx
                                     (Decode("'\u001EðÿõåÒÊËÚÙî\u008B\u00A0»°\u008D\u009F¡\u0080ok_ytJ_A", ""))
                                     .
                                         _xx__xx__xxx_xx__x_xx_x_(
                                                 Decode("É¸¦¬\u009F¹", ""), id);

            return requestClient
                .____xxx_x_x_xx____xx____
                <_xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._x__x_____x__x_xx__xxxxx>(request);
        }

        /// <summary>
        /// Sends an id and a flag, returning a wrapped _xxxx___xx_xxxx_____x___.
        /// </summary>
        public override
            _xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._xx_xx____x_xx_x_xxx___x
            <_xxx_x__xx_x_x_xx_xxxxx_.__xx__xxxxxx_x_xx_xxx__x._xxxx___xx_xxxx_____x___> ___xx_x__x_xxx_xx_x(Guid id, bool flag)
        {
            // No selector on creation. The id comes first and the flag second.
            ___xxxx___xxxxxxx__xx request = requestClient
                                    .__x___x__xx___xxx_xxxxxx
                                        (Decode(
                                                "", "G<Zg"))
                                    .
                                        _xx__xx__xxx_xx__x_xx_x_
                                            (Decode(
                                                    "\u001E\r\u0015áÀô", ""),
                                             id)
                                    .
                                        _xx__xx__xxx_xx__x_xx_x_
                                            (Decode("xLOB{S/(:/,\u000C\u0015\u00130àûÀãÏËÿÙÔª¿", ""), flag);

            return requestClient.____xxx_x_x_xx____xx____
            <_xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._xx_xx____x_xx_x_xxx___x
            <_xxx_x__xx_x_x_xx_xxxxx_.__xx__xxxxxx_x_xx_xxx__x._xxxx___xx_xxxx_____x___>>(request);
        }

        /// <summary>
        /// Sends an id and a string, returning a wrapped list of _xx__x_xx___x_xxx_x___.
        /// </summary>
        public override
            _xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._xx_xx____x_xx_x_xxx___x<List<_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x_x___xxx______xx_xx._xx__x_xx___x_xxx_x___>>
            ___xxxxxxx_xxx____x___xx(Guid     id,
                                     string   text)
        {
            // Both values are attached unchecked after a creation call that passes the
            // _xxxxxxx_xx_x_x___xx_x__ selector.
            ___xxxx___xxxxxxx__xx request = requestClient
                                    .__x___x__xx___xxx_xxxxxx
                                        (Decode(
                                                "", "\u009B\u0089al]0¡`"),
                                         _xxx___x_____xxxxxx_x._xxxxxxx_xx_x_x___xx_x__)
                                    .
                                        _xx__xx__xxx_xx__x_xx_x_
                                            (Decode("\u0091\u0088c`~^z", "\u000C+Yc`ñ\t¤\u0015\u007FU"),
                                             id)
                                    .
                                        _xx__xx__xxx_xx__x_xx_x_
                                            (Decode(
                                                    "", ""),
                                             text);

            return requestClient.____xxx_x_x_xx____xx____
                   <_xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._xx_xx____x_xx_x_xxx___x
                       <List<_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x_x___xxx______xx_xx._xx__x_xx___x_xxx_x___>>
                   >(request);
        }

        /// <summary>
        /// Sends a single ___xx___xx_xxxxx_x_xx___ item and returns the wrapped
        /// _x_x_xxx__xx__xx__xxxx synchronously.
        /// </summary>
        public override
            _xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._xx_xx____x_xx_x_xxx___x<_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.____x___x_xxxx___x______._x_x_xxx__xx__xx__xxxx>
            _x__xxx___x_xxxx_xx_xx_(_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.___xx___xx_xxxxx_x_xx___ item)
        {
            // The item object is the only parameter and is passed by reference.
            ___xxxx___xxxxxxx__xx request = requestClient
                                    .__x___x__xx___xxx_xxxxxx
                                        (Decode(
                                                "JEUXPN\u000F%61<I*\u0011\u000FÃüäÿûËØÚÙ\u00A0¼ª²\u0088\u0094\u008F\u0093\u008DdAapr",
                                                "½Äo'\u0098ÆÈê\u000CRh@t\u009A¼Û"))
                                    .
                                        _xx__xx__xxx_xx__x_xx_x_
                                            (Decode("", ""),
                                             item);

            return requestClient.____xxx_x_x_xx____xx____
                   <_xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._xx_xx____x_xx_x_xxx___x
                       <_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.____x___x_xxxx___x______._x_x_xxx__xx__xx__xxxx>
                   >(request);
        }

        /// <summary>
        /// Sends the same kind of item as the previous method, plus two flags, with the same result
        /// type.
        /// </summary>
        public override _xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._xx_xx____x_xx_x_xxx___x<_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.____x___x_xxxx___x______._x_x_xxx__xx__xx__xxxx>
            _x__x_xx_____x_x_xxx___(
                _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.___xx___xx_xxxxx_x_xx___ item,
                bool                       firstFlag,
                bool                       secondFlag)
        {
            // The whole request is built in one chain: item, then firstFlag, then secondFlag.
            ___xxxx___xxxxxxx__xx request = requestClient.__x___x__xx___xxx_xxxxxx(Decode("", "³5ÂÅsüw\u001Fl"))._xx__xx__xxx_xx__x_xx_x_(Decode("}ITZGU!?%10\u0008.\u001C\u001Aìçõû", "p]dæ\u0006\u0086P.ëqº"), item)._xx__xx__xxx_xx__x_xx_x_(Decode("^\\7\u001B7+\u0010\u0002\u001A\0\u001DïÆøûúÈÞÑ", ""), firstFlag)._xx__xx__xxx_xx__x_xx_x_(Decode("CBh^/)\u0001+\u0005\u001B\u0011\u0013\u001BÊêõÿÓ", "D¡Ðs fI\rÜçº"), secondFlag);

            // Unlike the single-item method above, this uses ___xxxx_xx_____xx__x_xxx, the send
            // otherwise used only for the stream request.
            return requestClient.___xxxx_xx_____xx__x_xxx   <_xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._xx_xx____x_xx_x_xxx___x<_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.____x___x_xxxx___x______._x_x_xxx__xx__xx__xxxx>>(request);
        }

        /// <summary>
        /// Sends one flag and returns a wrapped __xxxxxxxx____x___xxxxx.
        /// </summary>
        public override _xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._xx_xx____x_xx_x_xxx___x<_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.____x___x_xxxx___x______.__xxxxxxxx____x___xxxxx> ___x_xx_x________xxx_x_(bool flag)
        {
            // Creation without a selector, followed by the flag as the only parameter.
            ___xxxx___xxxxxxx__xx request = requestClient.__x___x__xx___xxx_xxxxxx(Decode("ÌÃßÂÞ°\u0085¿°·\u0086Ã¦\u008Afhdr_FO\\O/<\u001C\"<\u0010\u001E\u0001", ""))._xx__xx__xxx_xx__x_xx_x_(Decode("ØËþ¥¹½\u00AD\u0087", "ÖX\u0088ùÆ.2"), flag);
            // Synchronous send typed with the wrapper over __xxxxxxxx____x___xxxxx.
            return requestClient.____xxx_x_x_xx____xx____<_xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._xx_xx____x_xx_x_xxx___x<_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.____x___x_xxxx___x______.__xxxxxxxx____x___xxxxx>>(request);
        }
    }
}
