/*
 * Acts as a remote-call client. Each override wraps one call: it creates a named request through
 * `_client`, attaches its arguments as name/value pairs in a fixed order, and returns what one of
 * the client's send methods produces. Request and parameter names are stored as scrambled literals
 * and are unscrambled at call time by the private `Decode` helper. The instance holds only the two
 * readonly references set in the constructor. Nothing here keeps call-to-call state or requires
 * calls to come in a set order.
 */
using System;
using System.Threading.Tasks;
using WelreLio._x__x__xx_______xxxxx__x;

namespace WelreLio._x_x_x_xxxx_xxxxx__xx_xx._x__x_xxxxx_x_x_xxx_xx_
{
    /// <summary>
    /// All public methods except the constructor are overrides, so their names, parameter lists and
    /// return types are fixed by the base type. A change to a signature must be matched there.
    /// </summary>
    public class ___xxx_____x__xxxx_x_xx_ : _x_x_xxxxx___xxx_x__xxxx
    {
        /// <summary>
        /// Both creates and sends every request in this class, so any behaviour such as transport,
        /// serialization or error handling comes from this object.
        /// </summary>
        readonly ___x____xxxxx_xxxx_x___ _client;
        /// <summary>
        /// Read only by `_____x__xx_____xx__xx_xx`, which attaches one of its values to the
        /// outgoing request. No other method touches it.
        /// </summary>
        readonly WelreLio._x__x__xx_______xxxxx__x._____x_xxxxxxxx_x__xx__ _settings;

        /// <summary>
        /// Stores both references exactly as passed, with no null check. A null client would only
        /// fail at the first method call that uses it.
        /// </summary>
        public ___xxx_____x__xxxx_x_xx_(___x____xxxxx_xxxx_x___ client, WelreLio._x__x__xx_______xxxxx__x._____x_xxxxxxxx_x__xx__ settings)
        { 
            _client = client;
            _settings = settings;
        }

        /// <summary>
        /// Synchronous call carrying a single `Guid`. The boolean answer comes back inside the same
        /// generic wrapper type that several other methods also return.
        /// </summary>
        public override WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxx_x__x_x__x_xx_______<bool> _xx__x_x__x_xx_xx___xx__(Guid id)
        {
            // Common pattern: `__xxx__xxxx___x___xxxxxx` creates a request from the name `Decode`
            // yields. Each chained `__xx______xxxx__xxx_____` call adds one named value and
            // returns something the next pair can be added to. The final result of the chain is
            // what gets sent.
            var request = _client.__xxx__xxxx___x___xxxxxx(Decode("×îàïÅÕâÚÛª©þ\u009C°\u0083\u009E¶\u0089bc\u007F]gO^@", ""))
                .__xx______xxxx__xxx_____(Decode("", "Ô,©±Eg0c"), id);
            // `__x_x___xxx_______x_x_` is the send used by the non-async overrides. Its generic
            // argument decides the type the reply is read as, so it must stay identical to the
            // method's return type.
            return _client.__x_x___xxx_______x_x_<WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxx_x__x_x__x_xx_______<bool>>(request);
        }

        /// <summary>
        /// The only override that builds no request. It forwards straight to a client member and
        /// returns its answer unchanged.
        /// </summary>
        public override bool ___xx_xxxx___x_x_xxxx_x_()
        {
            return _client._x_x___xxxxxx__xxxx__();
        }

        /// <summary>
        /// Reverses the scrambling of a literal by XOR-ing each character with a mask that depends
        /// on the key and the character's position. XOR is its own inverse, so the same routine
        /// would also produce a scrambled literal from plain text.
        /// </summary>
        static string Decode(
            string text, string key)
        {
            // Only the first four key characters count; any further characters are ignored. The
            // key must hold at least four characters, or the indexing throws
            // `IndexOutOfRangeException`. The four codes are summed as `int` and then cast to
            // `char`, which wraps modulo 65536. Example: codes 100, 50, 70 and 80 give a seed of
            // 300.
            char seed = (char)(key[0] +
                    key[1] +
                    key[2] +
                    key[3]);

            // Works on a copied character array, so the input string is left as it was and a new
            // string is built at the end.
            char[] chars = text.ToCharArray();
            // The mask for position i is (seed + 7·i) mod 255, so it is always between 0 and 254
            // and only the low eight bits of a character can change. With seed 300, position 0
            // uses 45, position 1 uses 52 and position 2 uses 59. Input with no characters skips
            // the loop.
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^
                        (seed + i * 7) % 255);
            return new string(chars);
        }

        /// <summary>
        /// Async counterpart of the single-call wrappers. The send is awaited, so any failure from
        /// the client surfaces when the caller awaits the returned task rather than at the call
        /// itself.
        /// </summary>
        public override async Task<WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._x_x_xxxxx_xxxxx_xxx__xx> _____x__xx_____xx__xx_xx(
            string firstText, string secondText)
        {
            // Adds the two texts and then a value read from `_settings`. The value is read at call
            // time, so the request carries whatever the settings object holds at that moment.
            var request = _client.__xxx__xxxx___x___xxxxxx(Decode("^qiTLB{Q\"%0u \u001D\u001B\u001E", "ü@[tÜ\u008FO\u009Bì$¤"))
                .__xx______xxxx__xxx_____(Decode("", "\u008Cå\u001BÒ\"N0ëì©"), firstText)
                .__xx______xxxx__xxx_____(Decode("ÆÜ·¸¥¶\u0092\u0083", "ì\u000B@~$\u000E\u001AëË\u0012åâá"), secondText)
                .__xx______xxxx__xxx_____(Decode("", "®B Æ°AÜ\u008Dy¸ù"), _settings.__x__x_xxxx__x_x_x_xxxxx);
            // `__xx_xx_xxx__xx_x__x_x_x` is one of the two awaited send methods in this class.
            // `___x_xx___xx__xx_xx__xxx` is the other.
            return await _client.__xx_xx_xxx__xx_x__x_x_x<WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._x_x_xxxxx_xxxxx_xxx__xx>(request);
        }

        /// <summary>
        /// A single `Guid` goes out synchronously, and the reply is read as the result type shared
        /// by many of the later wrappers.
        /// </summary>
        public override WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxxx_xxxx_x_x__x_xxx_x __xx___xxxx_x_x___xx____(Guid id)
        {
            var request = _client.__xxx__xxxx___x___xxxxxx(Decode("", "²5Õ\u009B:O"))
                .__xx______xxxx__xxx_____(Decode("ÒÅß¬¢\u009A¾", "xxxx_x_x___xx_x__x_x_"), id);

            return _client.__x_x___xxx_______x_x_<WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxxx_xxxx_x_x__x_xxx_x>(request);
        }

        /// <summary>
        /// Forwards all eight arguments unchanged, including both flags as plain booleans. Nothing
        /// is checked or defaulted before sending.
        /// </summary>
        public override async Task<WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx.___x___xx__xx_x__xxx_x_> _____xxx____x_x_xxx_xx_(
            string firstText, string secondText, string thirdText, string fourthText, string fifthText, bool firstFlag, bool secondFlag, string sixthText)
        {
            // Pairs are added in the declared parameter order, with the six texts and two flags
            // interleaved as in the signature. Reordering these lines changes only the order in
            // which pairs are added, not which value goes with which name.
            var request = _client.__xxx__xxxx___x___xxxxxx(Decode("°\u008F\u0083\u008EeuBz{JI\u001E{M#, >#\n\u0013\u0018\u000Bëø", ""))
                .__xx______xxxx__xxx_____(Decode("µº¿\u008C\u0080", "xx___xx__xxxxxxx/xxxx/xx_xx"), firstText)
                .__xx______xxxx__xxx_____(Decode("", ",,l\u007FìÈ\u0019="), secondText)
                .__xx______xxxx__xxx_____(Decode("", "5wj0Ú\u0086\u0096"), thirdText)
                .__xx______xxxx__xxx_____(Decode("", "xx/xxxxxx__/xx____"), fourthText)
                .__xx______xxxx__xxx_____(Decode("BM >=;\u000C\r", "è#QÙ\u0083ú$4k;\u0099\u0001YJ6gæè"), fifthText)
                .__xx______xxxx__xxx_____(Decode("", "xx___xx___xx/xx___xx_____"), firstFlag)
                .__xx______xxxx__xxx_____(Decode("", "xx___xx___xxxx/_xx_x___x___"), secondFlag)
                .__xx______xxxx__xxx_____(Decode("\u001D\u0001\u001DñþøöøáßÛÎ²", "xx___xx/x__x__x____x_________"), sixthText);

            return await _client.__xx_xx_xxx__xx_x__x_x_x<WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx.___x___xx__xx_x__xxx_x_>(request);
        }

        /// <summary>
        /// Takes no arguments, so the request carries nothing but its name.
        /// </summary>
        public override WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxx____xxxx_xx_xx__ _x___xxxx_____xx_xx_____()
        {
            var request = _client.__xxx__xxxx___x___xxxxxx(Decode("", "!\u0097\u0015ýÀù"));

            return _client.__x_x___xxx_______x_x_<WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxx____xxxx_xx_xx__>(request);
        }

        /// <summary>
        /// A single text goes out, and the reply is a wrapped item type from a nested namespace.
        /// </summary>
        public override WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxx_x__x_x__x_xx_______<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.______x_xxx__xx_x_x___._x_xx___x_xxxxx__x___xx> _x_______xx__xx_x_xxx__x(string text)
        {
            var request = _client.__xxx__xxxx___x___xxxxxx(Decode("qLBA[7\0<=\u0008\u000B@1\u0018ðÍçõÌæÍÖÓ¶¤¥\u0091±\u0080\u0082", "ðÔ·¤Çß\u0005¤áo"))
                .__xx______xxxx__xxx_____(Decode("mfm}uMObQX(, .\u0010\u000C", "______x_xxx_x_____xx_xx__xx_____x__"), text);

            return _client.__x_x___xxx_______x_x_<WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxx_x__x_x__x_xx_______<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.______x_xxx__xx_x_x___._x_xx___x_xxxxx__x___xx>>(request);
        }

        /// <summary>
        /// Like `_x___xxxx_____xx_xx_____`: no arguments, only the request name, and a blocking
        /// send.
        /// </summary>
        public override WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx.____x______xxx_x_xx___x_ _x_xx__x_xxx__x___xxxxx()
        {
            var request = _client.__xxx__xxxx___x___xxxxxx(Decode("6\t\u0001\u000CäúÃùúÍÈ\u009Dþ¥³\u008C§½\u008A\u0084\u0082´itz", "öh(ÝR$þM{"));

            return _client.__x_x___xxx_______x_x_<WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx.____x______xxx_x_xx___x_>(request);
        }

        /// <summary>
        /// Besides the caller's `id` and `date`, the request gets a third value that is the fixed
        /// number 12. Callers cannot change it through this method.
        /// </summary>
        public override WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._x_x___x___xxxxx_x__x_xx __xxxx_xxxxx_xx_xxx__x_(Guid id, DateTime date)
        {
            var request = _client.__xxx__xxxx___x___xxxxxx(Decode("tKGJ&8\u001D78\u000F\u000E[<çýÃîðÆéßÓ¦¡\u00AD¿±\u008D\u009F\u008B", "se×v9Y³"))
                .__xx______xxxx__xxx_____(Decode("\u001DôìýõëÍ", "¤\u00076\u009Dî'efº\u001B"), id)
                .__xx______xxxx__xxx_____(Decode("", "¹Ã_N»4ä¡Ýø´¼¡\u009D"), date)
                .__xx______xxxx__xxx_____(Decode("BAQ%\u000B&:\u000F\u000C\u0007\u0018\u000CîÚöèÒÁÀØ", "xx___x_xx___xx/_xxx_x_____xx"), 12);

            return _client.__x_x___xxx_______x_x_<WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._x_x___x___xxxxx_x__x_xx>(request);
        }

        /// <summary>
        /// Forwards an id and a count without range checks. A zero or negative count is passed
        /// through as is.
        /// </summary>
        public override WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxx_x__x_x__x_xx_______<System.Collections.Generic.List<Guid>> _xxx____xxx_xxx___x___x(Guid id, int count)
        {
            var request = _client.__xxx__xxxx___x___xxxxxx(Decode("", "W¾ú1}vP\u008F¸¶Î"))
                .__xx______xxxx__xxx_____(Decode("'>23\u000F!\u000B", "29¿\u001A\u008B¡"), id)
                .__xx______xxxx__xxx_____(Decode("ssogh", "xxx_x_x_x_xx_xxxxxxxx_x"), count);

            return _client.__x_x___xxx_______x_x_<WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxx_x__x_x__x_xx_______<System.Collections.Generic.List<Guid>>>(request);
        }

        /// <summary>
        /// `otherId` is nullable and is attached directly, so a null goes to the client unchanged.
        /// `kind` is attached as the enum value itself, unlike `________xx_xxx_x________`, which
        /// converts its enum to `int` first.
        /// </summary>
        public override async Task<WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxx_x__x_x__x_xx_______<string>> __xx__xxx______xx_x_x_x_(Guid id, Guid? otherId, WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xx___x__xx__xxxxx__xx kind)
        {
            var request = _client.__xxx__xxxx___x___xxxxxx(Decode("", "ê7\u0083¥Sò¡p"))
                .__xx______xxxx__xxx_____(Decode("[2&';\u0015\u0007", "xxx___xx_xxxxxxxx_x__x__"), id)
                .__xx______xxxx__xxx_____(Decode("l~TJQO\u000B-", "xxx___xx_x_xxxxx_x_xx_"), otherId)
                .__xx______xxxx__xxx_____(Decode("", "¾^QN\u0006"), kind);

            // Uses `___x_xx___xx__xx_xx__xxx`, the second awaited send. Several async methods here
            // use it, while the others await `__xx_xx_xxx__xx_x__x_x_x`.
            return await _client.___x_xx___xx__xx_xx__xxx<WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxx_x__x_x__x_xx_______<string>>(request);
        }

        /// <summary>
        /// Async single-id call whose reply is read through the second awaited send.
        /// </summary>
        public override async Task<WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._x____xx_____x_x______> __x_x_xx_x_xx____xx_x_(Guid id)
        {
            // The request name comes from `Decode` like the others, and the id is the only value
            // attached.
            var request = _client.__xxx__xxxx___x___xxxxxx(Decode("", ""))
                .__xx______xxxx__xxx_____(Decode("ÀÛÑÞÐ\u008C¨", "Ë\r_j¼6\u0082"), id);

            return await _client.___x_xx___xx__xx_xx__xxx<WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._x____xx_____x_x______>(request);
        }

        /// <summary>
        /// The whole list goes in as one named value. The method does not copy it, check it, or
        /// look at its elements.
        /// </summary>
        public override async Task<WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxxx_xxxx_x_x__x_xxx_x> _xxx__x__xxxxxx___x__x__(Guid id, bool flag, System.Collections.Generic.List<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._xxxxx_xxxxxxx_x_x___xx._x_xxxx_xx___x___xxx____> items)
        {
            // The order is id, then flag, then list, matching the parameter order.
            var request = _client.__xxx__xxxx___x___xxxxxx(Decode("!\u001CòñëçÐÌÍØÛ\u0090\u0093½°º\u0096\u008C²\u0085\u009FocUxALCD", "\u000C1Ø\\ð\u0093\u009B\u00963nßø£"))
                .__xx______xxxx__xxx_____(Decode("CZN_S\r/", "x_x_x_xx_____xxxx___"), id)
                .__xx______xxxx__xxx_____(Decode("ZI\u0011=-:4\u0007", "æ6a´O\u00ADÁ\u0093"), flag)
                .__xx______xxxx__xxx_____(Decode("", "Ö\u0006\u0008>Æ\u000BÜä^Ë@\u0006ª"), items);
            return await _client.___x_xx___xx__xx_xx__xxx<WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxxx_xxxx_x_x__x_xxx_x>(request);
        }

        /// <summary>
        /// Async single-id call using the first awaited send and the common result type.
        /// </summary>
        public override async Task<WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxxx_xxxx_x_x__x_xxx_x> __xx____x_xxxxxxxx___xxx(System.Guid id)
        {
            var request = _client.__xxx__xxxx___x___xxxxxx(Decode("ÚõåèÀÞÿÕ¦¡¬ù\u008E\u0081\u0085\u0096¯dzfptGJFP/)\u0002<2\u0008", "û½\u0095:s½\u001F"))
                .__xx______xxxx__xxx_____(Decode("È·®\u00A0\u0090\u0084", "\"Eª«\u0010\u0007"), id);

            return await _client.__xx_xx_xxx__xx_x__x_x_x<WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxxx_xxxx_x_x__x_xxx_x>(request);
        }

        /// <summary>
        /// Async single-text call with the same send and result type as `__xx____x_xxxxxxxx___xxx`.
        /// </summary>
        public override async Task<WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxxx_xxxx_x_x__x_xxx_x> __x__x__x_xxx_x_x___x_x(string text)
        {
            var request = _client.__xxx__xxxx___x___xxxxxx(Decode("", "²\u0096ã5Å&:"))
                .__xx______xxxx__xxx_____(Decode("|crlKM^_", "x___xx__x_x__/x_xx____x_"), text);

            return await _client.__xx_xx_xxx__xx_x__x_x_x<WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxxx_xxxx_x_x__x_xxx_x>(request);
        }

        /// <summary>
        /// From here on, some requests pass a second builder argument taken from
        /// `_______x_xx_xxx__xx__xx`. This method, `____x_x_x_x_x_x__xx__x_` and
        /// `_xxxxx__xx__________x__x` use `__x__xxx_xxxx_x_xxx____`, while many later ones use
        /// `_xx__xx___xx_xx_x__x`. Methods without it call the builder with only the name.
        /// </summary>
        public override WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._x___x__x__xxx_x_xx_xx__ _x___x_____x_x_xx_x___(Guid id, long number, int count)
        {
            // Adds an id, a 64-bit number and a count as three separate values, in that order.
            var request = _client.__xxx__xxxx___x___xxxxxx(Decode(")äúùóïèÄÕÐ£è\u0089°¨°\u008F\u0083\u008Eeu]lr@nTTK'\u000E<.\u000C\u0002", "*(í:\u0081t÷\u001F"), _______x_xx_xxx__xx__xx.__x__xxx_xxxx_x_xxx____)
                .__xx______xxxx__xxx_____(Decode("£®°\u0086¥\u0097", "xx___xx_xx_xxx_x___xx_xx_x___x_____"), id)
                .__xx______xxxx__xxx_____(Decode("", "nç|\\\"Éo"), number)
                .__xx______xxxx__xxx_____(Decode("", "P3)7NÇ\u000Bl\t"), count);

            return _client.__x_x___xxx_______x_x_<WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._x___x__x__xxx_x_xx_xx__>(request);
        }

        /// <summary>
        /// Async form that carries only the id, with the same second builder argument and result
        /// type as `_x___x_____x_x_xx_x___`.
        /// </summary>
        public override async Task<WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._x___x__x__xxx_x_xx_xx__> ____x_x_x_x_x_x__xx__x_(System.Guid id)
        {
            var request = _client.__xxx__xxxx___x___xxxxxx(Decode("", "\u0094i\u000EAÕ9¹È×VÂ$\u009DD"), _______x_xx_xxx__xx__xx.__x__xxx_xxxx_x_xxx____)
                .__xx______xxxx__xxx_____(Decode("UL$%=\u0013\u0005", "x___xx/_______x_xx_xxxxxxxx_x__x__"), id);

            return await _client.___x_xx___xx__xx_xx__xxx<WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._x___x__x__xxx_x_xx_xx__>(request);
        }

        /// <summary>
        /// The enum is attached as its underlying `int` through the explicit cast. The client
        /// therefore receives a number, and renumbering the enum members would change what is sent.
        /// </summary>
        public override WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx.___x___xx__xx_x__xxx_x_ ________xx_xxx_x________(WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._x_x__xxx_xxxxx____x_x_ kind)
        {
            var request = _client.__xxx__xxxx___x___xxxxxx(Decode("ÊÅÕØÐÎ\u008F¥¶±¼Éª\u0091\u008FLKdlw\u0014xFW", "K8\u001Búö²]K¼¸"), _______x_xx_xxx__xx__xx._xx__xx___xx_xx_x__x)
                .__xx______xxxx__xxx_____(Decode("AJP0$0>\u0010=\t\u0007\u001B", "µãÃÓ\u000C¼n®Z'"), (int)kind);

            return _client.__x_x___xxx_______x_x_<WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx.___x___xx__xx_x__xxx_x_>(request);
        }

        /// <summary>
        /// Single-id synchronous call using the `_xx__xx___xx_xx_x__x` builder argument.
        /// </summary>
        public override WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxxx_x_xxxxx__x___x_x__ _xx_x__x__xxxxxxx___xx(Guid id)
        {
            var request = _client.__xxx__xxxx___x___xxxxxx(Decode("", "Ãè²\u0001ÏH\u0007ø©j"), _______x_xx_xxx__xx__xx._xx__xx___xx_xx_x__x)
                .__xx______xxxx__xxx_____(Decode("PK!. \u001C8", "TùÕ\u000E¥`Yk´õ«ß\tÂ"), id);

            return _client.__x_x___xxx_______x_x_<WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxxx_x_xxxxx__x___x_x__>(request);
        }

        /// <summary>
        /// Passes an id, a content object and a dictionary keyed by `Guid`. The dictionary is
        /// forwarded as one value and is neither read nor copied here.
        /// </summary>
        public override WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxx_x__x_x__x_xx_______<WelreLio._x__x__xx_______xxxxx__x._x____x_x_xxxx_x_x_x__x_._xxx__x__xx_x_xxx___xx_> _x______xx_xx__xx__xx__x(Guid id, WelreLio._x__x__xx_______xxxxx__x._x____x_x_xxxx_x_x_x__x_._xxx_x_xx_x_x_____x__ content, System.Collections.Generic.Dictionary<Guid, WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x_xxxx_xxxxxxx_x__xx> items)
        {
            var request = _client.__xxx__xxxx___x___xxxxxx(Decode("", "\\g¦\u0085\u000Bðl\u0094G}+"), _______x_xx_xxx__xx__xx._xx__xx___xx_xx_x__x)
                .__xx______xxxx__xxx_____(Decode("lg}JDx\\", "¨ö N"), id)
                .__xx______xxxx__xxx_____(Decode("{KXZN8\u0019:3/\u001D", "N%åÄu4t"), content)
                .__xx______xxxx__xxx_____(Decode("", "v\u000E¬¯eFUtÙÐ"), items);

            return _client.__x_x___xxx_______x_x_<WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxx_x__x_x__x_xx_______<WelreLio._x__x__xx_______xxxxx__x._x____x_x_xxxx_x_x_x__x_._xxx__x__xx_x_xxx___xx_>>(request);
        }

        /// <summary>
        /// Sends an id and a text, and reads the reply as the common result type.
        /// </summary>
        public override WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxxx_xxxx_x_x__x_xxx_x __x__xx_xx_x__xx_____x_x(System.Guid id, string text)
        {
            var request = _client.__xxx__xxxx___x___xxxxxx(Decode("}PN5/#\u00140\u0001\u0004\u0017TÑüòú÷ÑÿÊÔ¢\u008D½¤²\u0096¹\u0097\u0089nz{", ""), _______x_xx_xxx__xx__xx._xx__xx___xx_xx_x__x)
                .__xx______xxxx__xxx_____(Decode("}lr@cU", "\u009BÌ{*û\u0081"), id)
                .__xx______xxxx__xxx_____(Decode("", "ðÑÊ·+Q\u0099´&ß\u001D"), text);

            return _client.__x_x___xxx_______x_x_<WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxxx_xxxx_x_x__x_xxx_x>(request);
        }

        /// <summary>
        /// No arguments. Only the name and the builder argument distinguish this request, and the
        /// reply is a wrapped list.
        /// </summary>
        public override WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxx_x__x_x__x_xx_______<System.Collections.Generic.List<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._x__x_x___xxx___x__xxxxx>> __xxx__xxx__xx___x_xx_xx()
        {
            var request = _client.__xxx__xxxx___x___xxxxxx(Decode("", ""), _______x_xx_xxx__xx__xx._xx__xx___xx_xx_x__x);

            return _client.__x_x___xxx_______x_x_<WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxx_x__x_x__x_xx_______<System.Collections.Generic.List<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._x__x_x___xxx___x__xxxxx>>>(request);
        }

        /// <summary>
        /// Two ids and a text are attached in parameter order.
        /// </summary>
        public override WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxxx_xxxx_x_x__x_xxx_x __xx____x_xxxxxx_____x__(System.Guid id, System.Guid otherId, string text)
        {
            var request = _client.__xxx__xxxx___x___xxxxxx(Decode("«euxpnoEVQ\\i\u000C'(\r\n\u0019\u0016\nàËüõÆÄÊõÜ¨®¼½\u0081\u0095", ""), _______x_xx_xxx__xx__xx._xx__xx___xx_xx_x__x)
                .__xx______xxxx__xxx_____(Decode("pkAN@|X", "\u00ADH_¼2u¨Ë\u0003"), id)
                .__xx______xxxx__xxx_____(Decode("(\u000F (\u000BX0\r\u000BîâæòØÈÄÞÑ«\u0085·", "°\u009AÝ\u001E"), otherId)
                .__xx______xxxx__xxx_____(Decode("", "\u0008n¤®ð^îß\u0080Ì"), text);

            return _client.__x_x___xxx_______x_x_<WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxxx_xxxx_x_x__x_xxx_x>(request);
        }

        /// <summary>
        /// Single-id synchronous call with the same builder argument and result type as the
        /// neighbouring methods.
        /// </summary>
        public override WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxxx_xxxx_x_x__x_xxx_x _x_xx_x___x__x__x____x_x(System.Guid id)
        {
            var request = _client.__xxx__xxxx___x___xxxxxx(Decode(".áùäüÒëÁÒÕ\u00A0å\u0095±¬\u0087\u009E\u0087\u0094`cplzaB[\\.,\u001362\0\u0002\u0017\u001Bó", ""), _______x_xx_xxx__xx__xx._xx__xx___xx_xx_x__x)
                .__xx______xxxx__xxx_____(Decode("\u0011\u0008àááßù", "xx___xx__xxxxxxxx_x__x__"), id);

            return _client.__x_x___xxx_______x_x_<WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxxx_xxxx_x_x__x_xxx_x>(request);
        }

        /// <summary>
        /// Awaited call with two ids whose reply is read as a wrapped `DateTime`.
        /// </summary>
        public override async Task<WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxx_x__x_x__x_xx_______<DateTime>> _x_xxx_x_x_xx__x__(System.Guid id, System.Guid otherId)
        {
            var request = _client.__xxx__xxxx___x___xxxxxx(Decode("ÛêäëÁÙþÖ§®\u00ADú\u009B\u0086\u009E°\u008Ctfm}qFDEuP\"$22\u0007\r4\u0016\nàØú÷Ä", ""), _______x_xx_xxx__xx__xx._xx__xx___xx_xx_x__x)
                .__xx______xxxx__xxx_____(Decode("ofzKGyS", "IW\u00A0ËPÕ+/\u0017\u0017"), id)
                .__xx______xxxx__xxx_____(Decode("b~ey|N@QU6\04", "~EZäL6/d~o"), otherId);

            return await _client.___x_xx___xx__xx_xx__xxx<WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxx_x__x_x__x_xx_______<DateTime>>(request);
        }

        /// <summary>
        /// Awaited call with two ids that uses the `__x__xxx_xxxx_x_xxx____` builder argument.
        /// </summary>
        public override async Task<WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._x___x__x__xxx_x_xx_xx__> _xxxxx__xx__________x__x(System.Guid id, System.Guid otherId)
        {
            var request = _client.__xxx__xxxx___x___xxxxxx(Decode("OFXG]M\n\"32\u0001F7\u0012\nÄøçûÂÀÂÓÓ°\u008D»µ\u0085", "Ð<î \u0010"), _______x_xx_xxx__xx__xx.__x__xxx_xxxx_x_xxx____)
                .__xx______xxxx__xxx_____(Decode("lg}JDx\\", ""), id)
                .__xx______xxxx__xxx_____(Decode("\u001EòùõøÊÄÕÙÊ\u008C¨", ""), otherId);

            return await _client.___x_xx___xx__xx_xx__xxx<WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._x___x__x__xxx_x_xx_xx__>(request);
        }

        /// <summary>
        /// Single-id call whose parameter name comes from `Decode`.
        /// </summary>
        public override WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxxx_xxxx_x_x__x_xxx_x _xx_x____xx_xxx_x____xx(System.Guid id)
        {
            var request = _client.__xxx__xxxx___x___xxxxxx(Decode("", ""), _______x_xx_xxx__xx__xx._xx__xx___xx_xx_x__x)
                .__xx______xxxx__xxx_____(Decode("îÉúâõ\u0096êÇÍ¨¨¼¼¦\u0082\u009E\u0098\u0097nNj", "d\u0088^6xÐ\u0005MÚF\u0095ªB"), id);

            return _client.__x_x___xxx_______x_x_<WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxxx_xxxx_x_x__x_xxx_x>(request);
        }

        /// <summary>
        /// The stream goes in through `__xx_x_xxxx_x_x__x______` instead of the name/value method
        /// and is sent with `_x_xx_xx_x_xx__xxx___xx`. This method neither reads nor disposes the
        /// stream, so the caller keeps ownership of it.
        /// </summary>
        public override WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxxx_xxxx_x_x__x_xxx_x _xxxx_xxxxxxx___xxx_xx__(System.IO.Stream stream)
        {
            var request = _client.__xxx__xxxx___x___xxxxxx(Decode("ãÒÌ³©¡\u0096\u008E\u008F\u0086\u0095ÒVyqwH\\k_\\#%=*\u0014\u000E\r7\tíîýý", "~üqÃHF\\I"), _______x_xx_xxx__xx__xx._xx__xx___xx_xx_x__x)
                .__xx_x_xxxx_x_x__x______(Decode("", "¹\t³ï²\u000BÙX\u008FÕ"), stream);

            return _client._x_xx_xx_x_xx__xxx___xx<WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxxx_xxxx_x_x__x_xxx_x>(request);
        }

        /// <summary>
        /// Six arguments are forwarded. The flag is attached before the id list, so the order of
        /// pairs differs from the parameter order.
        /// </summary>
        public override WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxx_x__x_x__x_xx_______<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x_xxxx_xxxxxxx_x__xx> _xxxxx_x_______x_____xx_(System.Guid id, System.Guid otherId, WelreLio._x__x__xx_______xxxxx__x._x____x_x_xxxx_x_x_x__x_._xxx_x_xx_x_x_____x__ content, WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.___x___x__x__xx____xxx__ kind, System.Collections.Generic.List<Guid> ids, bool flag)
        {
            var request = _client.__xxx__xxxx___x___xxxxxx(Decode("ÒíýàøÖçÝÞ©¤á\u009C²\u008A\u009E\u0098\u0099lntpOZDR", ""))
                .__xx______xxxx__xxx_____(Decode("½¬²\u0080£\u0095", "\u001B{\u008A\u00ADi\u0019Îß"), id)
                .__xx______xxxx__xxx_____(Decode("", "\u000BE:K\u00A0\u0082»b¶6"), otherId)
                .__xx______xxxx__xxx_____(Decode("n|mISWdI&8(", "¥Ô¨ç2·\u00AD"), content)
                .__xx______xxxx__xxx_____(Decode("îÝÅÑó¯¥\u009A¬¬\u0086", "\u0011WÐd\u008FH\n°\u000C£úì"), kind)
                .__xx______xxxx__xxx_____(Decode("", ""), flag)
                .__xx______xxxx__xxx_____(Decode("vjQMPR,-!\".0\u0004 \u001Cöâüá", "úõ4ñð\u0007K"), ids);

            return _client.__x_x___xxx_______x_x_<WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxx_x__x_x__x_xx_______<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x_xxxx_xxxxxxx_x__xx>>(request);
        }

        /// <summary>
        /// The byte buffer and `length` go into one builder call. `offset` is attached separately
        /// as a named integer, alongside the id and the total size.
        /// </summary>
        public override WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxxx_xxxx_x_x__x_xxx_x __x__xxx_x__xxx_xxx__xx(System.Guid id, byte[] data, int offset, int length, long totalSize)
        {
            // The first argument is a fixed member of a nested type from the shared namespace,
            // chosen here rather than by the caller.
            var request = _client.__xxx__xxxx___x___xxxxxx(Decode("\u009F¶¨\u0097\u008D\u009Dº\u0092bep5vZFBX\u0007';<\u000E\u0013=\u000C\u0012àÎôôëÇîÜÎ¬¢", ""), _______x_xx_xxx__xx__xx._xx__xx___xx_xx_x__x)
                ._xx__x__x___xxx___x_x_(WelreLio._x__x__xx_______xxxxx__x.___xxx_x__xx_xx___x_x_.___xxx_x_xxxxx_xx_x___xx._____x_x_____x__xxxx___, data, length)
                .__xx______xxxx__xxx_____(Decode("m\\BPs%", "\u00A0\u009E\u001DÁò"), id)
                .__xx______xxxx__xxx_____(Decode("äæàòÈãßÜÚ¾", "F1\u0013üi"), offset)
                .__xx______xxxx__xxx_____(Decode("RB@Z.\u000B)#;\u0016?\u0016\u0014õ", ""), totalSize);

            return _client.__x_x___xxx_______x_x_<WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxxx_xxxx_x_x__x_xxx_x>(request);
        }

        /// <summary>
        /// Sends an id and a 64-bit number with the `_xx__xx___xx_xx_x__x` builder argument.
        /// </summary>
        public override WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxxx_xxxx_x_x__x_xxx_x _x_xx_x_____xxx__x____x(System.Guid id, long number)
        {
            var request = _client.__xxx__xxxx___x___xxxxxx(Decode("Äû×ÚÖÈ\u008D§¨¿¾Ë¢\u009C\u0090uanzt^NqU)\" !\u000F\u001A\u0004\u0012<\u001Aêùõ", "·\u008EG\n¸\u000E"), _______x_xx_xxx__xx__xx._xx__xx___xx_xx_x__x)
                .__xx______xxxx__xxx_____(Decode("\u007FjtBaK", "¤wZ\u0095ëDnd\u0096"), id)
                .__xx______xxxx__xxx_____(Decode("", "Ìë\u0089\u0097>"), number);

            return _client.__x_x___xxx_______x_x_<WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxxx_xxxx_x_x__x_xxx_x>(request);
        }

        /// <summary>
        /// Attaches an id, an integer and a text in parameter order.
        /// </summary>
        public override WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxxx_xxxx_x_x__x_xxx_x _xx___xx____xx_xx___x__x(System.Guid id, int number, string text)
        {
            var request = _client.__xxx__xxxx___x___xxxxxx(Decode("", "\u009Cm¥¦\u0082«"), _______x_xx_xxx__xx__xx._xx__xx___xx_xx_x__x)
                .__xx______xxxx__xxx_____(Decode("", "E1´3Å;"), id)
                .__xx______xxxx__xxx_____(Decode("", "ÙÛ\u0080§ª"), number)
                .__xx______xxxx__xxx_____(Decode("ªªà", "$X¹\u0091·òãºò\u0089â\u0013\t\u000B{Ó"), text);

            return _client.__x_x___xxx_______x_x_<WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxxx_xxxx_x_x__x_xxx_x>(request);
        }

        /// <summary>
        /// Single-id call whose reply has its own result type, unlike the neighbouring methods.
        /// </summary>
        public override WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx.______x___xx_x__x__x_x__ _x_xx__xxxxxxx_____x__x_(System.Guid id)
        {
            var request = _client.__xxx__xxxx___x___xxxxxx(Decode("UhfmG[|XY,/|\u001D\u0004\u001C,\u0003\u000FöîüíóÞÀÖï·«¥\u00AD¬", "ñHQzPÛ!"))
                .__xx______xxxx__xxx_____(Decode("%$\n\u0008;\u001D", "K+óëC&Úï ~"), id);

            return _client.__x_x___xxx_______x_x_<WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx.______x___xx_x__x__x_x__>(request);
        }

        /// <summary>
        /// Single-id call that uses only the name for the builder and reads the reply as the common
        /// result type.
        /// </summary>
        public override WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxxx_xxxx_x_x__x_xxx_x __x______xx____xxx______(Guid id)
        {
            var request = _client.__xxx__xxxx___x___xxxxxx(Decode("ÇþÐßÕÅòª«º¹Î«\u0080\u009B\u0090lx@cOK\u007FYT*?!", "ÊJ\u009CâH\u0007x\u001B@_"))
                .__xx______xxxx__xxx_____(Decode("\u001F\n\u0014âÁë", "ªJªÌ\u008B±<%\rõø"), id);

            return _client.__x_x___xxx_______x_x_<WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxxx_xxxx_x_x__x_xxx_x>(request);
        }

        /// <summary>
        /// Attaches an id and a flag. The reply is a wrapped type from the same nested namespace
        /// that `_x______xx_xx__xx__xx__x` returns.
        /// </summary>
        public override WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxx_x__x_x__x_xx_______<WelreLio._x__x__xx_______xxxxx__x._x____x_x_xxxx_x_x_x__x_._xxx__x_xx_x__x_x__xx___> ______x_xx_xxxx______(Guid id, bool flag)
        {
            var request = _client.__xxx__xxxx___x___xxxxxx(Decode("¥\u0098wzvhmGH_^k\r;7\u0001\u000B\u0007\u000F\u0019Ðóÿû", "\u0093õu÷æd£`\u007F°c"))
                .__xx______xxxx__xxx_____(Decode("\nùéíÜø", "\rbî\u001B%\u007FÙ\u000FâF"), id)
                .__xx______xxxx__xxx_____(Decode("sq@_pV(-!\"\u0013\u0001\u000E\u00167åðÝìòÀúÞÑÑ²", "\u0007àeÉÜØQ)"), flag);

            return _client.__x_x___xxx_______x_x_<WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxx_x__x_x__x_xx_______<WelreLio._x__x__xx_______xxxxx__x._x____x_x_xxxx_x_x_x__x_._xxx__x_xx_x__x_x__xx___>>(request);
        }

        /// <summary>
        /// Sends an id and a text, and reads the reply as a wrapped list of items.
        /// </summary>
        public override WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxx_x__x_x__x_xx_______<System.Collections.Generic.List<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.______x_xxx__xx_x_x___._x_xx__xx_xxx__xxxx_x___>> _xx__x_xxxxxx__x___x___(Guid id, string text)
        {
            var request = _client.__xxx__xxxx___x___xxxxxx(Decode("ÀÿÓÞÊÄñ«¬»ºÏ\u00A0\u008B\u0081½p\u007FszHJK[H\u0010/0*<\u000E?\u0011\u0008÷åää", "=\u008Eº\rû]"), _______x_xx_xxx__xx__xx._xx__xx___xx_xx_x__x)
                .__xx______xxxx__xxx_____(Decode("BUO\\R\n.", "õU9\u009B"), id)
                .__xx______xxxx__xxx_____(Decode("Î³¨¦¢", "xxx___xx___xx_xx"), text);

            return _client.__x_x___xxx_______x_x_<WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxx_x__x_x__x_xx_______<System.Collections.Generic.List<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.______x_xxx__xx_x_x___._x_xx__xx_xxx__xxxx_x___>>>(request);
        }

        /// <summary>
        /// The `settings` parameter is the caller's object, not the `_settings` field. It is
        /// attached whole as one value.
        /// </summary>
        public override WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxx_x__x_x__x_xx_______<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._xxxxx_xxxxxxx_x_x___xx.___x_x___x_xxx__xx_xxxxx> _x_____x_xxx__xxx____x__(WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.____xxx_x___x_xxx_x__ settings)
        {
            var request = _client.__xxx__xxxx___x___xxxxxx(Decode("o&8'=-*\u0002\u0013\u0012á¦×òêäÙÇÒ¤¦»¿¾\u0085\u009F\u0097\u009DTxkwiAb\\_/", "@>LqQ\u0008\u0018S¾í"))
                .__xx______xxxx__xxx_____(Decode(">\u0008\u001B\u001B\u0004\u0014æþæðÏÉíÝÝ\u00AD¤´´", ".R\u00AD,i\u001F¢ÐF|DN5§æ]àÐ"), settings);

            return _client.__x_x___xxx_______x_x_<WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxx_x__x_x__x_xx_______<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._xxxxx_xxxxxxx_x_x___xx.___x_x___x_xxx__xx_xxxxx>>(request);
        }

        /// <summary>
        /// Same result type as `_x_____x_xxx__xxx____x__`, but it adds two flags and is sent with
        /// `_x_xx_xx_x_xx__xxx___xx`, the send also used for the stream upload, rather than the
        /// usual blocking send.
        /// </summary>
        public override WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxx_x__x_x__x_xx_______<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._xxxxx_xxxxxxx_x_x___xx.___x_x___x_xxx__xx_xxxxx> ____x_x_x_xx_x_x_x_x_xxx(WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.____xxx_x___x_xxx_x__ settings, bool firstFlag, bool secondFlag)
        {
            var request = _client.__xxx__xxxx___x___xxxxxx(Decode("", "P\u008E\u0085l"))
                .__xx______xxxx__xxx_____(Decode("$.=!.\n\u0008\u0004\u000C\u0016éã×óÃÇÞÒÒ", "VUÑÂ¤\u0093:\u0086ËCi%"), settings)
                .__xx______xxxx__xxx_____(Decode("", "\u000B\"Þ³f\u0017\u008D\u0089äæêµk^"), firstFlag)
                .__xx______xxxx__xxx_____(Decode("", "}¾t\u0004sûÊÔ"), secondFlag);

            return _client._x_xx_xx_x_xx__xxx___xx<WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxx_x__x_x__x_xx_______<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._xxxxx_xxxxxxx_x_x___xx.___x_x___x_xxx__xx_xxxxx>>(request);
        }

        /// <summary>
        /// Single-flag call whose reply is another wrapped type from the same nested namespace as
        /// the two calls above.
        /// </summary>
        public override WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxx_x__x_x__x_xx_______<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._xxxxx_xxxxxxx_x_x___xx.___x_x_x_x_x_x_xx_x_x_> _x___xx_____x_____xx___x(bool flag)
        {
            var request = _client.__xxx__xxxx___x___xxxxxx(Decode("Äû×ÚÖÈ\u008D§¨¿¾Ë¾\u0082\u009D`|jW~GDGW4\u0014:4(\u0016\u0019", ""))
                .__xx______xxxx__xxx_____(Decode("\u0083\u0082¹csgcy", "D_|Ê!Ü¨pÓ("), flag);

            return _client.__x_x___xxx_______x_x_<WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxx_x__x_x__x_xx_______<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._xxxxx_xxxxxxx_x_x___xx.___x_x_x_x_x_x_xx_x_x_>>(request);
        }
    }
}
