/*
 * Turns each overridden operation into a request sent through a shared requester. Every method
 * except the parameterless boolean check follows the same steps. It creates a request from a first
 * argument decoded by the private Unscramble helper, chains named parameters whose names are
 * decoded the same way, and passes the request back to one of the requester's generic send
 * methods. Synchronous methods return the sender's result directly. Most async ones await one of
 * two task-returning senders. The class keeps no mutable state of its own beyond the requester and
 * settings given to the constructor, so each call builds its request from scratch.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using WelreLio._xxxxx_xx____x__xx_x_x_._x_____x___xx___x_____xx;

namespace WelreLio._xx__x_x_x_x__x___x__xxx._x_xxx__x___xxxxxxxx_x__
{
    /// <summary>
    /// Each public member overrides the base class with the same build, add parameters and send
    /// pattern. The generic argument passed to the sender must match the method's declared return
    /// type, because the sender's result is returned without any conversion.
    /// </summary>
    public class _x_x_x_xx_xxx_xx_xxxx_x_ : _____x__xx____xx__xxx__x
    {
        /// <summary>
        /// Used by every request-building method both to create the request and to send it, so
        /// transport and reply handling sit entirely behind this reference.
        /// </summary>
        readonly __xxxx_xxx__xxxx__xxx_xx _requester;
        /// <summary>
        /// Read by only one method, which appends one of its values as a request parameter each
        /// time it runs.
        /// </summary>
        readonly _xxxxx_xx____x__xx_x_x_.______x_xx___x__xxxxx_xx _settings;

        /// <summary>
        /// Stores both references without checks. A null requester only surfaces as a
        /// NullReferenceException on the first call that builds a request or asks it a question.
        /// </summary>
        public _x_x_x_xx_xxx_xx_xxxx_x_(__xxxx_xxx__xxxx__xxx_xx requester, _xxxxx_xx____x__xx_x_x_.______x_xx___x__xxxxx_xx settings)
        {
            _requester = requester;
            _settings = settings;
        }

        /// <summary>
        /// Synchronous call carrying a single Guid parameter. The requester's reply is returned in
        /// the same wrapper type the method declares.
        /// </summary>
        public override _x_x_______xx_x___xxx__<bool> _xxx_xxxx___xxx____xxx__(Guid id)
        {
            var request = _requester.__xxx_x____x__x______x__(Unscramble("(çûæòìéÃÔÓ¢ç\u008B¹¸\u0097©\u0080\u0098hfJntW_", "\u0089\nõñ\u000E"))
                ._x_______x_xxx_xx__x__x_(Unscramble("\u001Föêû÷ÉÃ", "uúO½È%*L\u0018"), id);

            return _requester._xx_xxx_x___x_xx___xx__<_x_x_______xx_x___xxx__<bool>>(request);
        }

        /// <summary>
        /// Makes no request of its own. The answer comes straight from the requester, so it
        /// reflects whatever state the requester keeps.
        /// </summary>
        public override bool __x___x_______x_xxx_() => _requester._xx____x_xx_xx__x__x__();

        /// <summary>
        /// Awaited variant with two text parameters and one value from the settings object.
        /// </summary>
        public override async Task<___x_xxxx_xxx_xx__xxxxxx> ___x__xxx_x_xx_xx_xx_xx(string firstText, string secondText)
        {
            var request = _requester.__xxx_x____x__x______x__(Unscramble("©g{frliCTS\"g\u000E#)\u000C", ""))
                ._x_______x_xxx_xx__x__x_(Unscramble("vytjqG@Qt0\u000C=67\t-\u0017\u001Eóíüå", "\u0088$/'RÞfLã"), firstText)
                ._x_______x_xxx_xx__x__x_(Unscramble("ÜÕÍ¶¬¹·ÐÂ°Ü½Øé", "Ût\u0086oP\u001ClÖ$ÆúN&\u0081"), secondText)
                ._x_______x_xxx_xx__x__x_(Unscramble("ET#%3-\u0015\u0015\u000B", "\u008E\u0083ÖMÞ$EÓæU¼SY"), _settings._xxx_xx_x_xx___xxx_x);
            // Awaited so the method yields while the requester sends, then completes with the
            // typed result.
            return await _requester._x_xx_x______x___xxx_x__<___x_xxxx_xxx_xx__xxxxxx>(request);
        }

        /// <summary>
        /// Takes a Guid and a text, appended in signature order, and sends them through the awaited
        /// path.
        /// </summary>
        public override async Task<____x_xx_x_x_x_x_xxxx_x_> _x______x_______x___x___(Guid id, string text)
        {
            var request = _requester.__xxx_x____x__x______x__(Unscramble("", ">È\u008A0Ø:\u0002)DI\\'u"))
                ._x_______x_xxx_xx__x__x_(Unscramble("ÂÍ\u00A0¾\u009A¾", ""), id)
                ._x_______x_xxx_xx__x__x_(Unscramble("}JHV", "ËÅ\u009Eí\u00A05ñ¿¨"), text);
            // Uses the same awaited sender as the text-pair method above, typed to this method's
            // result.
            return await _requester._x_xx_x______x___xxx_x__<____x_xx_x_x_x_x_xxxx_x_>(request);
        }

        /// <summary>
        /// Reverses a character-wise XOR. Each character is XORed with a mask derived from the key
        /// and its position. XOR is its own inverse, so applying the function twice with the same
        /// key returns the original text.
        /// </summary>
        static string Unscramble(string text, string key)
        {
            // Only the first four key characters matter, and any after the fourth are ignored. A
            // key shorter than four characters makes this indexing throw IndexOutOfRangeException.
            // The int sum is cast to char, so it wraps modulo 65536. For example, key codes 10,
            // 20, 30 and 40 give a seed of 100.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            // The string is copied into a fresh array so characters can be replaced in place
            // before a new string is built.
            var chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }

        /// <summary>
        /// Synchronous Guid lookup whose result type is returned bare rather than inside the
        /// wrapper used by most other methods.
        /// </summary>
        public override ____x_xx_x_x_x_x_xxxx_x_ _xxxx_xx_x_xx_xx_xx__x_x(Guid id)
        {
            var request = _requester.__xxx_x____x__x______x__(Unscramble("pOCNZ4\u0001;<\u000B\n_3\u001BééçÿãÚÎßÓ", "»Æ¾áU¼¢§"))
                ._x_______x_xxx_xx__x__x_(Unscramble("", "r\u0017\u009A½0±"), id);
            return _requester._xx_xxx_x___x_xx___xx__<____x_xx_x_x_x_x_xxxx_x_>(request);
        }

        public override async Task<_xx_xxxxx__x_x_x___xx__x> _______x_xx_xx__xx_____(
            string firstText,
            string secondText, 
            string thirdText, 
            string fourthText, 
            string fifthText,
            bool firstFlag,
            bool secondFlag,
            string sixthText)
        {
            // Eight values are appended in signature order: five texts, then both flags, then the
            // last text. Each chained call adds one parameter, so reordering the chain changes the
            // order they are added.
            var request = _requester.__xxx_x____x__x______x__(Unscramble("l#?\">\u0010%\u001F\u0010\u0017æ£ÐèÄÉÛÓü§¨½¬\u008E\u0093", "\u008BZP\tÎd\u0086!GW"))
                ._x_______x_xxx_xx__x__x_(Unscramble("WT!.\"", "ê\u0091U`\u0016"), firstText)
                ._x_______x_xxx_xx__x__x_(Unscramble("íÿíÝ·ç¹", "\u0094ø\u00A0$¢<2\u0099"), secondText)
                ._x_______x_xxx_xx__x__x_(Unscramble("¹¢¾¤£§¹", "ë=XÍBx\u0007î"), thirdText)
                ._x_______x_xxx_xx__x__x_(Unscramble("Q%8&\u0017\u0001\n\u000B", "ªð\\E4yYÚþÌ"), fourthText)
                ._x_______x_xxx_xx__x__x_(Unscramble("xDTHyU{m@oaZ", ""), fifthText)
                ._x_______x_xxx_xx__x__x_(Unscramble("\u0018\u0018óøþüÔÓËÇ", "Ð?È\u009D\"Í}F8;V"), firstFlag)
                ._x_______x_xxx_xx__x__x_(Unscramble("àþÃÄùÙÊ\u00A0¾¶©\u0095", "Q¬r$V6¬¿òèy"), secondFlag)
                ._x_______x_xxx_xx__x__x_(Unscramble("äêÄÞÇÓ¯¯\u0088¤²\u0091\u009B", "7\u0015Ýmk¦Sã>çÞ\u0001"), sixthText);
            // Awaited send typed to the same result as the parameterless synchronous method
            // further down.
            return await _requester._x_xx_x______x___xxx_x__<_xx_xxxxx__x_x_x___xx__x>(request);
        }

        /// <summary>
        /// No parameters are appended, so the request is sent exactly as the builder produced it.
        /// </summary>
        public override __x___xxxxxx_xx_x___x__x _x__xxxxxxx___xxxxx___x()
        {
            var request = _requester.__xxx_x____x__x______x__(Unscramble("", ""));
            return _requester._xx_xxx_x___x_xx___xx__<__x___xxxxxx_xx_x___x__x>(request);
        }

        public override _x_x_______xx_x___xxx__<_xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___.___x_x__xx_xxxx_xx_xx_x_.UserProfile> _x_xx_x_xx_xx__xx__x_x_x(string text)
        {
            // A single text is the only parameter.
            var request = _requester.__xxx_x____x__x______x__(Unscramble("B}mPHFw-.94q\"\t\u0007<ôäã×þÇÄÇ×´\u008E\u00A0³³", ""))
                ._x_______x_xxx_xx__x__x_(Unscramble("enuuMEWj)  4(\u0016\u0018\u0014", "5z¾\u0099\u0017¹üàÈ\u00852 ]kk3"), text);
            // The generic argument names the fully qualified profile type inside the wrapper,
            // matching the declared return type.
            return _requester._xx_xxx_x___x_xx___xx__<_x_x_______xx_x___xxx__<_xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___.___x_x__xx_xxxx_xx_xx_x_.UserProfile>>(request);
        }

        public override ___xxx__xx_x_x___x_x_xx_ _x___x____xxxx_xx_x____x()
        {
            // Parameterless synchronous request returning its own result type unwrapped.
            var request = _requester.__xxx_x____x__x______x__(Unscramble("\u001C3/\u0012\u000E\05ïàçö³äÏÅúÍ§¤º¨®\u0080\u0083\u0083", "\u009E½÷ú\u0005}h¹?TBÑ¼#ûö"));
            return _requester._xx_xxx_x___x_xx___xx__<___xxx__xx_x_x___x_x_xx_>(request);
        }
        
        /// <summary>
        /// Parameterless request whose result is a wrapped string.
        /// </summary>
        public override _x_x_______xx_x___xxx__<string> __x_x_xxx___xxxx___x___x()
        {
            var request = _requester.__xxx_x____x__x______x__(Unscramble("", "ùòY\u000C\u0093O?õÀ\u0012"));
            return _requester._xx_xxx_x___x_xx___xx__<_x_x_______xx_x___xxx__<string>>(request);
        }
        
        public override _x_x_______xx_x___xxx__<string> ____x_x_x_x_x_xxx_____x()
        {
            // Uses the two-argument builder form, passing a member of _x______xx_x___xx____xx
            // alongside the decoded first argument. The same form is used by most methods from
            // here on.
            var request = _requester.__xxx_x____x__x______x__(Unscramble("", "eÄv ñë¤]"), _x______xx_x___xx____xx.__xxxx_xx__xxxx__xxx___);
            return _requester._xx_xxx_x___x_xx___xx__<_x_x_______xx_x___xxx__<string>>(request);
        }

        /// <summary>
        /// Sends a Guid, a DateTime and one constant.
        /// </summary>
        public override _xxx__x__x_xxxx___xxxx __xx__x_xx_xx___xxxxxx_(Guid id, DateTime date)
        {
            var request = _requester.__xxx_x____x__x______x__(Unscramble("LC_B^0\u0005?07\u0006C4\u001FõÛöøþáÇÛÞ©¥§¹µ\u0097\u0093", "\u0085ß\u00836·µ"))
                ._x_______x_xxx_xx__x__x_(Unscramble("na{HFfR", "ôÞ¦\u0091§Éêf"), id)
                ._x_______x_xxx_xx__x__x_(Unscramble("\u001A:m¤÷o\u001Eóô", "³\u001B±ÌÚÛ¹°õ"), date)
                ._x_______x_xxx_xx__x__x_(Unscramble("¹¨¶¼\u00A0\u009F\u0095\u0096f}~jtpHFH+&>", "qJÀNsï\u000F¨á"), 12);
            return _requester._xx_xxx_x___x_xx___xx__<_xxx__x__x_xxxx___xxxx>(request);
        }

        /// <summary>
        /// Both values are forwarded as given. No range check is made on count here, so zero or
        /// negative numbers reach the requester unchanged.
        /// </summary>
        public override _x_x_______xx_x___xxx__<List<Guid>> _xxx________x_xxx_x_____(Guid id, int count)
        {
            var request = _requester.__xxx_x____x__x______x__(Unscramble("ÉÄÚÙÓÏ\u0088¤µ°\u0083È©\u0090\u0088Wr|zpHG[H\n.\"", "Ùâðì\u0093"))
                ._x_______x_xxx_xx__x__x_(Unscramble("zïòîÇ¨ó\u0015Õ\u001A«0µ", "¡Ê66\u0085è*\u009F\u001F1\rV¬I"), id)
                ._x_______x_xxx_xx__x__x_(Unscramble("^@Z0=", "7k6T5"), count);
            return _requester._xx_xxx_x___x_xx___xx__<_x_x_______xx_x___xxx__<List<Guid>>>(request);
        }

        /// <summary>
        /// Builds a three-parameter request and awaits the second task-returning sender for a
        /// wrapped string.
        /// </summary>
        public override async Task<_x_x_______xx_x___xxx__<string>> _____xx_xx__x___x_xxxx__(Guid id, Guid? optionalId, _xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___.__xxx_x_xxxxx__x_xxxxxx_ kind)
        {
            var request = _requester.__xxx_x____x__x______x__(Unscramble("ÏÆØÇÝÍ\u008A¢³²\u0081Æ·\u0092\u008AUe{iV|B[", ">a÷\u00053V¿æÁð"))
                ._x_______x_xxx_xx__x__x_(Unscramble("~QKXVv\"", "¤´&\u009CêK±¦CQ(Þ"), id)
                ._x_______x_xxx_xx__x__x_(Unscramble("4&<29\u0017#\u0015", "Ì3\u0090¯§kð"), optionalId)
                ._x_______x_xxx_xx__x__x_(Unscramble("\u001FCÁ<_RÌó\u00119?oß%Ö", "b\u009Fµ¦vZi)\u001D¡&!\u00805ÏMþq"), kind);
            // Awaited through the second task-returning sender rather than the one used by the
            // earlier async methods.
            return await _requester._xx_xx_xxxx_xxx_xx__xx_<_x_x_______xx_x___xxx__<string>>(request);
        }

        /// <summary>
        /// Single-Guid request awaited through the second task-returning sender.
        /// </summary>
        public override async Task<_x__x___xx___xx__xxxxx__> _x__x_xx_x__xx__x__x_xx_(Guid id)
        {
            var request = _requester.__xxx_x____x__x______x__(Unscramble("UhfmG[|XY,/|\u001D\u0004\u001C-\u0004\u001CíåÓúÃÂÝÆ", "êA&³Ï1¥\u001C¹R"))
                ._x_______x_xxx_xx__x__x_(Unscramble(" ;1>0,\u0008", ""), id);
            return await _requester._xx_xx_xxxx_xxx_xx__xx_<_x__x___xx___xx__xxxxx__>(request);
        }

        /// <summary>
        /// Sends a Guid, an enum value and a list in one request.
        /// </summary>
        public override async Task<_x_x_______xx_x___xxx__<bool>> ___x__x___x__x_x____x___(
            Guid id,
            _xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___.____xxxxxxx__x__xxxx_x_x kind,
            List<_xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___.__xxx_x___x__xxxx__x_x_.______xx______x__xx_x> items)
        {
            var request = _requester.__xxx_x____x__x______x__(Unscramble("ÌÃßÂÞ°\u0085¿°·\u0086Ã¦\u008Afhdr\\WMZT\0+,3.\u0017", "Æ°z\u00AD{þH"))
                ._x_______x_xxx_xx__x__x_(Unscramble("¢µ¯¼²ª\u008E", "\u0006Áf\u0092£\u0008P|]}D*aÙ\u000BU"), id)
                ._x_______x_xxx_xx__x__x_(Unscramble("EÄgÃÄK–", "\u0003×8Ð"), kind)
                ._x_______x_xxx_xx__x__x_(Unscramble("²Æ¹¨©°*0", "pè\r|\u009C\u0007åÂ"), items);
            return await _requester._xx_xx_xxxx_xxx_xx__xx_<_x_x_______xx_x___xxx__<bool>>(request);
        }

        /// <summary>
        /// Single-Guid awaited request sharing its result type with several synchronous methods
        /// below.
        /// </summary>
        public override async Task<____x_xx_x_x_x_x_xxxx_x_> ___x_xxxxxxx_x_xx____xxx(Guid id)
        {
            var request = _requester.__xxx_x____x__x______x__(Unscramble("}PN5/#\u00140\u0001\u0004\u0017TÑìþóÈÀÞÚÜ¨«®¢´\u008B\u0085¾\u0090oc", ""))
                ._x_______x_xxx_xx__x__x_(Unscramble("", "\u0001@(ýªb\"D"), id);
            return await _requester._x_xx_x______x___xxx_x__<____x_xx_x_x_x_x_xxxx_x_>(request);
        }

        /// <summary>
        /// Single text parameter sent through the first awaited sender.
        /// </summary>
        public override async Task<____x_xx_x_x_x_x_xxxx_x_> _xxx__x__x_xxxx__xxx_xx(string text)
        {
            var request = _requester.__xxx_x____x__x______x__(Unscramble("ÁüÒÑËÇð¬\u00AD¸»ðµ\u0088\u009A\u009FSkbkhI_Pi':5#\u001B\u0008\r\u001A\u0016", "QþüE\u0084\u008B{"))
                ._x_______x_xxx_xx__x__x_(Unscramble("", ""), text);
            return await _requester._x_xx_x______x___xxx_x__<____x_xx_x_x_x_x_xxxx_x_>(request);
        }

        /// <summary>
        /// Sends a Guid, a long position and an int count. The count is forwarded without bounds
        /// checks.
        /// </summary>
        public override ___x_xx_xxx__xxxxx___xxx _x_xxx_x_xx___x__x_x__(Guid id, long position, int count)
        {
            // The two-argument builder form here passes a different member of
            // _x______xx_x___xx____xx than most methods below.
            var request = _requester.__xxx_x____x__x______x__(Unscramble("", "\tþ¿>ë>ö>cÕÜ\u009A´"), _x______xx_x___xx____xx._____xxxxx_x_____xx_xxx_)
                ._x_______x_xxx_xx__x__x_(Unscramble("VU]Y\u0008,", "Z¯³g"), id)
                ._x_______x_xxx_xx__x__x_(Unscramble("£Ë¤Ï9¬­X¯¯­b>\0", "Ê´\u008DË+\u0095|_V®aAç"), position)
                ._x_______x_xxx_xx__x__x_(Unscramble("¯ùøùáïì÷îáëàðí", ""), count);
            return _requester._xx_xxx_x___x_xx___xx__<___x_xx_xxx__xxxxx___xxx>(request);
        }

        public override async Task<___x_xx_xxx__xxxxx___xxx> __xxx_xx__xx__x_xxx__x_(Guid id)
        {
            // Same builder member as the method above, but sent through the second awaited sender.
            var request = _requester.__xxx_x____x__x______x__(Unscramble("ÝðîÕÏÃôÐ¡¤·ô¥\u008C\u0084µ\u008CgdzOJ\\]UP$%?", ""), _x______xx_x___xx____xx._____xxxxx_x_____xx_xxx_)
                ._x_______x_xxx_xx__x__x_(Unscramble("i`xIIgQ", "®,ü3Ðr\u0095·d"), id);
            return await _requester._xx_xx_xxxx_xxx_xx__xx_<___x_xx_xxx__xxxxx___xxx>(request);
        }

        /// <summary>
        /// Parameter-free apart from kind, which is sent as a number.
        /// </summary>
        public override _xx_xxxxx__x_x_x___xx__x _xx__xxx___x_xxxx_x__(_xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___.__x_x__xxxx_x____x_x___ kind)
        {
            var request = _requester.__xxx_x____x__x______x__(Unscramble("CrlSIAv./&5r#\u000E\u00066Áòúý®öØÝ", "ªfó\u000B\u0095þ\u001C"), _x______xx_x___xx____xx.__x_xx__x__x_xx____xxx_x)
                ._x_______x_xxx_xx__x__x_(Unscramble("ïÑËÄè×", ""), (int)kind);
            return _requester._xx_xxx_x___x_xx___xx__<_xx_xxxxx__x_x_x___xx__x>(request);
        }
        
        /// <summary>
        /// Single-Guid synchronous request using the two-argument builder form.
        /// </summary>
        public override ____xx_x__xx__x___xxx _xx__xx___x_x__xx_x____x(Guid id)
        {
            var request = _requester.__xxx_x____x__x______x__(
                    Unscramble("uHFM';\u001C89\u000C\u000F\\=äüÌ÷ñÁÅÖØ²\u0094·»¿ª\u0084\u0097\u0097", ""), _x______xx_x___xx____xx.__x_xx__x__x_xx____xxx_x)
                ._x_______x_xxx_xx__x__x_(Unscramble("HCYV(\u00040", ""), id);
            
            return _requester._xx_xxx_x___x_xx___xx__<____xx_x__xx__x___xxx>(request);
        }

        /// <summary>
        /// Sends a Guid, a mode enum and a dictionary, and returns a wrapped result typed from the
        /// other namespace.
        /// </summary>
        public override _x_x_______xx_x___xxx__<_xxxxx_xx____x__xx_x_x_.____xx_x__x_xx_x__xxx___.___xx_x_x_x___xx__xxx_> ____x_xx___xxxx__xx__x__(
            Guid id, 
            _xxxxx_xx____x__xx_x_x_.____xx_x__x_xx_x__xxx___.__xx_xxx_x_____xxxxxxx__ mode, 
            Dictionary<Guid, _xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_x__x_x___x_x___x_xxx> entries)
        {
            var request = _requester.__xxx_x____x__x______x__(Unscramble("", "÷¡1fpsÕYø\u009B£å\u001F"), _x______xx_x___xx____xx.__x_xx__x__x_xx____xxx_x)
                ._x_______x_xxx_xx__x__x_(Unscramble("viC@^~Z", "r7\u008FÚwÁ"), id)
                ._x_______x_xxx_xx__x__x_(Unscramble("\u0014\u0016\u000BïùíÊ×ÌÂÎ", "Q[UogC\u0097"), mode)
                ._x_______x_xxx_xx__x__x_(Unscramble("²´¶\u0083\u0083\u0080º`itklI_G", "eF\u000C\u001A×l>"), entries);
            return _requester._xx_xxx_x___x_xx___xx__<_x_x_______xx_x___xxx__<_xxxxx_xx____x__xx_x_x_.____xx_x__x_xx_x__xxx___.___xx_x_x_x___xx__xxx_>>(request);
        }

        public override ____x_xx_x_x_x_x_xxxx_x_ _x_x____x___x__x_x_x__(Guid id, string text)
        {
            // A Guid and a text in signature order, sent synchronously.
            var request = _requester.__xxx_x____x__x______x__(Unscramble("ÉÄÚÙÓÏ\u0088¤µ°\u0083È½\u0080\u009EibfJYIMpN1%#\n:\u0016\u0002\u0006\u000F", "$\u007F\u001BÛ "), _x______xx_x___xx____xx.__x_xx__x__x_xx____xxx_x)
                ._x_______x_xxx_xx__x__x_(Unscramble("ÁÀ®¤\u0087±", "=Rc¿y\u0013ò+"), id)
                ._x_______x_xxx_xx__x__x_(Unscramble("Ì×+&Ú\u0007C\u0011", "©¶1*Ã\u0001D\u0013"), text);
            return _requester._xx_xxx_x___x_xx___xx__<____x_xx_x_x_x_x_xxxx_x_>(request);
        }

        public override _x_x_______xx_x___xxx__<List<_xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xx_x_x_____xx__x___xx>> _x_x_x_x_x_x___xxxx___x_()
        {
            // Parameterless request whose reply is a wrapped list.
            var request = _requester.__xxx_x____x__x______x__(Unscramble(".áùäüÒëÁÒÕ\u00A0å\u0096½«¡\u0082\u009B\u009CooRysCCPZ0:", "\u0007B6ý=ì"), _x______xx_x___xx____xx.__x_xx__x__x_xx____xxx_x);
            return _requester._xx_xxx_x___x_xx___xx__<_x_x_______xx_x___xxx__<List<_xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xx_x_x_____xx__x___xx>>>(request);
        }

        /// <summary>
        /// Two Guids and a text, appended in signature order.
        /// </summary>
        public override ____x_xx_x_x_x_x_xxxx_x_ __x____xxxxxx__xxxxx_x_(Guid firstId, Guid secondId, string text)
        {
            var request = _requester.__xxx_x____x__x______x__(Unscramble("", ""), _x______xx_x___xx____xx.__x_xx__x__x_xx____xxx_x)
                ._x_______x_xxx_xx__x__x_(Unscramble("Û²¦§»\u0095\u0087", "º?1\u008E\u0015ùð"), firstId)
                ._x_______x_xxx_xx__x__x_(Unscramble("Ûú·½¸å\u009F\u0090\u0098\u009B\u0095p`jvjLC]s%", ""), secondId)
                ._x_______x_xxx_xx__x__x_(Unscramble("ÛúÙÆÎãéàåç÷ïçìëêÀÆ", "'\u00AD¦P\u000FO]S4"), text);
            return _requester._xx_xxx_x___x_xx___xx__<____x_xx_x_x_x_x_xxxx_x_>(request);
        }

        /// <summary>
        /// Single-Guid synchronous request.
        /// </summary>
        public override ____x_xx_x_x_x_x_xxxx_x_ _x_xx_x_xxx_____xx_xxx(Guid id)
        {
            var request = _requester.__xxx_x____x__x______x__(Unscramble("\u0096©¡¬\u0084\u009A£\u0099\u009Alo<^H[NEN+(;8\u0014\u0002)\u001A\u0013äæôÛþÊÈÚß£»", "\u008CñíY\"lM"), _x______xx_x___xx____xx.__x_xx__x__x_xx____xxx_x)
                ._x_______x_xxx_xx__x__x_(Unscramble("ÞÌßìñÄ¤ìé§zÓ&", "áÊ\u001B\u008B×%{\u0094/à\n\\\"%õu"), id);
            return _requester._xx_xxx_x___x_xx___xx__<____x_xx_x_x_x_x_xxxx_x_>(request);
        }
        
        /// <summary>
        /// Two Guids are sent, and the awaited reply is a wrapped DateTime.
        /// </summary>
        public override async Task<_x_x_______xx_x___xxx__<DateTime>> _xx____x__x_____x__x_(Guid firstId, Guid secondId)
        {
            var request = _requester.__xxx_x____x__x______x__(Unscramble("ýÐÎµ¯£\u0094°\u0081\u0084\u0097ÔDoeYkRLWS/,>#\u0013\n\u0008\u001A\u001CèíëÒüÐÎæÐ\u00AD¢", "\\µã¸÷ºÃ´\u0082"), _x______xx_x___xx____xx.__x_xx__x__x_xx____xxx_x)
                ._x_______x_xxx_xx__x__x_(Unscramble("PK!. \u001C8", "´uÚ-Ä"), firstId)
                ._x_______x_xxx_xx__x__x_(Unscramble("KEL^%%9>\u000C\u001D9\u0013", "Ä±\u000E¥Â)ÏM\"Ø\u0085\u001F\u000B#\u0008õ¹\tV"), secondId);
            return await _requester._xx_xx_xxxx_xxx_xx__xx_<_x_x_______xx_x___xxx__<DateTime>>(request);
        }

        /// <summary>
        /// Two Guids sent through the second awaited sender, with the same result type as the
        /// position-and-count method.
        /// </summary>
        public override async Task<___x_xx_xxx__xxxxx___xxx> ______x_xxx_xxxx_xxxx__x(Guid firstId, Guid secondId)
        {
            var request = _requester.__xxx_x____x__x______x__(Unscramble("\u001A5%(\0\u001E?\u0015æáì¹ÚÁßóÍ´¦\u00AD½±\u0086\u0084\u0085¾ikk", "Ø\u000C½¦ÐJ½ß»v"), _x______xx_x___xx____xx._____xxxxx_x_____xx_xxx_)
                ._x_______x_xxx_xx__x__x_(Unscramble("\u009BsifxT@", ""), firstId)
                ._x_______x_xxx_xx__x__x_(Unscramble("i{b|GC_\\.3\u00071", "ûÍîOKd\u000CîQo"), secondId);
            return await _requester._xx_xx_xxxx_xxx_xx__xx_<___x_xx_xxx__xxxxx___xxx>(request);
        }
        
        /// <summary>
        /// Single-Guid synchronous request.
        /// </summary>
        public override ____x_xx_x_x_x_x_xxxx_x_ ___x__x__x___x_xxx__xx__(Guid id)
        {
            var request = _requester.__xxx_x____x__x______x__(Unscramble("µ\u0088\u0086\u008Dfx]wxON\u001Bi'$?!; \u0014\u0007\u001FóæîúÜÇÈÝÌ®³", ""), _x______xx_x___xx____xx.__x_xx__x__x_xx____xxx_x)
                ._x_______x_xxx_xx__x__x_(Unscramble("P\u00078 3P(\u0005\u0003\u0016êþúàÀÜÆÙÓ\u008D¯", "Æôg\u001Cªy"), id);
            return _requester._xx_xxx_x___x_xx___xx__<____x_xx_x_x_x_x_xxxx_x_>(request);
        }

        /// <summary>
        /// Uploads a stream rather than named values.
        /// </summary>
        public override ____x_xx_x_x_x_x_xxxx_x_ ___xxx___xxx_x__xx__xxx(Stream content)
        {
            var request = _requester.__xxx_x____x__x______x__(Unscramble("Ø÷ëÖÂÜùÓ¤£²÷\u008C\u0093\u008F\u0099\u0092wNxyxHBGO+*\u0012\"0\u0001\0\u0016", "Kâ\u0005XÛÒ"), _x______xx_x___xx____xx.__x_xx__x__x_xx____xxx_x)
                .____x_xx__x______x_x_x_(Unscramble("F`qppJ_GS\"\n:89\u0008\u000E\\\u0003é÷", "\u0005F\u0096 :\n"), content);
            // Sent with the sender that one of the query methods below also uses, not the usual
            // synchronous one.
            return _requester._xx__xxxx____x_x_xx___<____x_xx_x_x_x_x_xxxx_x_>(request);
        }

        /// <summary>
        /// Six inputs of mixed types are added to one request.
        /// </summary>
        public override _x_x_______xx_x___xxx__<_xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_x__x_x___x_x___x_xxx> ___x__xxxx____x_xx____x_(
            Guid firstId,
            Guid secondId,
            _xxxxx_xx____x__xx_x_x_.____xx_x__x_xx_x__xxx___.__xx_xxx_x_____xxxxxxx__ mode,
            _xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_x______xx_xxxxxx_x_x_ kind,
            List<Guid> ids,
            bool flag)
        {
            var request = _requester.__xxx_x____x__x______x__(Unscramble("", ""))
                ._x_______x_xxx_xx__x__x_(Unscramble("#.0\u0006%\u0017", ""), firstId)
                ._x_______x_xxx_xx__x__x_(Unscramble("Ú²÷í×©è", "Ë\nU!$\u008F´å\u0095½õÕ\u000F"), secondId)
                ._x_______x_xxx_xx__x__x_(Unscramble("-!\"4\u0010\u0012#\u000Cåõ÷", ""), mode)
                ._x_______x_xxx_xx__x__x_(Unscramble("jcP]YcO", "ç\u008E¿mÞ\u009E"), kind)
                ._x_______x_xxx_xx__x__x_(Unscramble("O¹5¹!YS", ""), flag)
                ._x_______x_xxx_xx__x__x_(Unscramble("±Á¼¶­¬¢", "_O\u001Fí^¤\u001DÞ÷"), ids);
            return _requester._xx_xxx_x___x_xx___xx__<_x_x_______xx_x___xxx__<_xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_x__x_x___x_x___x_xxx>>(request);
        }

        /// <summary>
        /// Sends part of a byte array together with its target identifiers.
        /// </summary>
        public override ____x_xx_x_x_x_x_xxxx_x_ _x__x_xx__x_xxxx___x_x_x(
            Guid id, 
            byte[] data, 
            int index, 
            int length, 
            long position)
        {
            var request = _requester.__xxx_x____x__x______x__(Unscramble("\u009Aµ¥¨\u0080\u009E¿\u0095e`s8IWEG_\u0002$&33\u00108\u000B\u0017ãÃëùèÂéÙÍÑ\u00AD", ""), _x______xx_x___xx____xx.__x_xx__x__x_xx____xxx_x)
                .__xx__x_x_x__xx__x_xxx(_xxxxx_xx____x__xx_x_x_._xxxx_xxxxxx__x_x___x__x._xxxx__x_x___xx_xx_x_x__._xx_xxx__x___x__x__xx_x_, data, length)
                ._x_______x_xxx_xx__x__x_(Unscramble("l_CWr&", ""), id)
                ._x_______x_xxx_xx__x__x_(Unscramble("\u0013\u001F\u000BëçÚôÅÍ×", "O\u0013®_ï99"), index)
                ._x_______x_xxx_xx__x__x_(Unscramble("mOSOY~:>4+\u000C\u0003\u0003\0", ""), position);
            return _requester._xx_xxx_x___x_xx___xx__<____x_xx_x_x_x_x_xxxx_x_>(request);
        }

        /// <summary>
        /// A Guid and a long position, appended in signature order.
        /// </summary>
        public override ____x_xx_x_x_x_x_xxxx_x_ __xxx_x_xx_xxx______xx__(Guid id, long position)
        {
            var request = _requester.__xxx_x____x__x______x__(Unscramble("Ø÷ëÖÂÜùÓ¤£²÷\u0096\u0088\u0084\u0080\u0092bfxbzeA]^,=\u0003.0\u0006(\u0016\u0016õé", "[Ùíh®\nÆ\u001C/\u009B,òç\u0089"), _x______xx_x___xx____xx.__x_xx__x__x_xx____xxx_x)
                ._x_______x_xxx_xx__x__x_(Unscramble("\u008D\u007FcwRF", "Î·*NwýýÓ\u0014"), id)
                ._x_______x_xxx_xx__x__x_(Unscramble("¨¼°Ö°·±±ëù¾ï¾½¢Ä¤¾«·¹¿", "PC?nõÕõø\u0004Ê"), position);
            return _requester._xx_xxx_x___x_xx___xx__<____x_xx_x_x_x_x_xxxx_x_>(request);
        }

        /// <summary>
        /// A Guid, an int and a text, appended in signature order.
        /// </summary>
        public override ____x_xx_x_x_x_x_xxxx_x_ __x____xx_xx_xxx_x_xx__x(Guid id, int number, string text)
        {
            var request = _requester.__xxx_x____x__x______x__(Unscramble("ÝðîÕÏÃôÐ¡¤·ô¤\u0080\u009E\u0096\u0092owqXN@UYJ\u00165=9%\r\u0003\u0002\u001C", ""), _x______xx_x___xx____xx.__x_xx__x__x_xx____xxx_x)
                ._x_______x_xxx_xx__x__x_(Unscramble("vu}yhL", "\u001E6ëÄ½"), id)
                ._x_______x_xxx_xx__x__x_(Unscramble("ÆÄÆÔª\u008B\u00A0£³\u0090", "\u0097ÉoÔè\u0083\u0014\u00AD^+[ã\u008Fþ±:A"), number)
                ._x_______x_xxx_xx__x__x_(Unscramble("GU\r", "'¿Oó¨8\u0003ªÄ\u0002Ç\u0013v"), text);
            return _requester._xx_xxx_x___x_xx___xx__<____x_xx_x_x_x_x_xxxx_x_>(request);
        }

        /// <summary>
        /// Single-Guid request returning its own result type unwrapped.
        /// </summary>
        public override _x__xxxxxxx_x__x_xx_x___ ___x_x_xxx__xx__xx_xx_(Guid id)
        {
            var request = _requester.__xxx_x____x__x______x__(Unscramble("", ""))
                ._x_______x_xxx_xx__x__x_(Unscramble("iXFL\u007FY", "à\u0019EÚ1ÄÄÑ\u00051"), id);
            return _requester._xx_xxx_x___x_xx___xx__<_x__xxxxxxx_x__x_xx_x___>(request);
        }

        /// <summary>
        /// Single-Guid request sharing its result type with many methods above.
        /// </summary>
        public override ____x_xx_x_x_x_x_xxxx_x_ _x_xx__x_x_______x_xx(Guid id)
        {
            var request = _requester.__xxx_x____x__x______x__(Unscramble("", ""))
                ._x_______x_xxx_xx__x__x_(Unscramble("°³¿»\u0096\u0082", "\u0007Éñ\u0001U"), id);
            return _requester._xx_xxx_x___x_xx___xx__<____x_xx_x_x_x_x_xxxx_x_>(request);
        }
        
        /// <summary>
        /// A Guid and a flag are sent, and the reply is a wrapped type from the second namespace.
        /// </summary>
        public override _x_x_______xx_x___xxx__<_xxxxx_xx____x__xx_x_x_.____xx_x__x_xx_x__xxx___.___xxxxx__xx_xxx__x___x_> _xx_xx__x_xx____x__xx_xx(
            Guid id, 
            bool flag)
        {
            var request = _requester.__xxx_x____x__x______x__(Unscramble("", "ÙiAú9\u0013."))
                ._x_______x_xxx_xx__x__x_(Unscramble("Ïº¤²\u0091»", "²\u001Dðû\u0006K1ÑO{"), id)
                ._x_______x_xxx_xx__x__x_(Unscramble("ßÒ÷ð°É", "Õ×Ò1LÓ\u001Bñ\u0008ç"), flag);
            return _requester._xx_xxx_x___x_xx___xx__<_x_x_______xx_x___xxx__<_xxxxx_xx____x__xx_x_x_.____xx_x__x_xx_x__xxx___.___xxxxx__xx_xxx__x___x_>>(request);
        }
        
        /// <summary>
        /// The query object is appended as one parameter value and sent synchronously.
        /// </summary>
        public override _x_x_______xx_x___xxx__<_xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___.__xxx_x___x__xxxx__x_x_.__x__xx_xxx_x___x_x_xx> __x_x__xxx__xx__xxxxxx__(_xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._____xx___xxxxxx_xxxxx_ query)
        {
            var request = _requester.__xxx_x____x__x______x__(Unscramble("", "â«Ó\\{\u0080K_"))
                ._x_______x_xxx_xx__x__x_(Unscramble("9\r\u0018\u0006\u000BéåûáõÌÄòÐÞ¨£±·", ""), query);
            return _requester._xx_xxx_x___x_xx___xx__<_x_x_______xx_x___xxx__<_xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___.__xxx_x___x__xxxx__x_x_.__x__xx_xxx_x___x_x_xx>>(request);
        }

        /// <summary>
        /// Same query type and result as the method above, plus two flags.
        /// </summary>
        public override _x_x_______xx_x___xxx__<_xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___.__xxx_x___x__xxxx__x_x_.__x__xx_xxx_x___x_x_xx> _x____x_x____x_x______x__(
            _xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._____xx___xxxxxx_xxxxx_ query, 
            bool firstFlag, 
            bool secondFlag)
        {
            var request = _requester.__xxx_x____x__x______x__(Unscramble("ÊÅÕØÐÎ\u008F¥¶±¼Éª\u0091\u008FVdpmkNHZO+*1#;\u00019\u0003\u001EàüêßóÂÄ", "ãz@úc&¯lÞ"))
                ._x_______x_xxx_xx__x__x_(Unscramble("|vUYFR <$>1\u000B/\u001B\u001Bïæêú", "ÚQqzÀE\u0003Î\u001F"), query)
                ._x_______x_xxx_xx__x__x_(Unscramble("ìÉÇÉÐ\u009B®­", "È\u001E§°äj\u0082ê§Ç"), firstFlag)
                ._x_______x_xxx_xx__x__x_(Unscramble("e`J@AKcM#93=\u0005(\u0008\u0013\u0019ñ", "Ô¬S7¸°\u000E0\u0005"), secondFlag);
            // Sent with the same sender as the stream upload, unlike the matching query method
            // above, which uses the usual synchronous one.
            return _requester._xx__xxxx____x_x_xx___<_x_x_______xx_x___xxx__<_xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___.__xxx_x___x__xxxx__x_x_.__x__xx_xxx_x___x_x_xx>>(request);
        }
        
        /// <summary>
        /// A single flag is the only parameter. The reply is a wrapped type from the same nested
        /// namespace as the query results.
        /// </summary>
        public override _x_x_______xx_x___xxx__<_xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___.__xxx_x___x__xxxx__x_x_.____xxx__xx_____xx_xx___> ____x_xxx_xxx_xx_x_x_x__(bool flag)
        {
            var request = _requester.__xxx_x____x__x______x__(Unscramble("\"\u001D\rðèæ×ÍÎÙÔ\u0091\u0090¼·»\u0095\u008D®\u0095\u009Ejy}nr\\NBH7", ""))
                ._x_______x_xxx_xx__x__x_(Unscramble("twMQHX=`oeeHKVVëéÛÄö²", "««á\u000BÐÉ"), flag);
            return _requester._xx_xxx_x___x_xx___xx__<_x_x_______xx_x___xxx__<_xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___.__xxx_x___x__xxxx__x_x_.____xxx__xx_____xx_xx___>>(request);
        }
    }
}
