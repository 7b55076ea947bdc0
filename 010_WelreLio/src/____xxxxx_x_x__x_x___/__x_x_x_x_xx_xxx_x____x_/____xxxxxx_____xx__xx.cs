/*
 * Implements the base class's operations as remote calls made through a shared client object.
 * Every operation follows one path: decode an endpoint name, ask the client for a request object
 * (sometimes with an extra selector value), attach each argument under a decoded parameter name,
 * then send it and return the typed result unchanged. Sending uses a synchronous Get, an awaited
 * GetAsync or PostAsync, or PostMultipart. The client and the settings object are the only state,
 * both fixed at construction, and the class adds no caching, retries or argument validation of its
 * own. Endpoint and parameter names are stored encoded and go through the private Decode routine
 * on every call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x;
namespace WelreLio.____xxxxx_x_x__x_x___.__x_x_x_x_xx_xxx_x____x_
{
    /// <summary>
    /// Each member here overrides the base class and only forwards to the client, so changing a
    /// signature means changing the base declaration as well.
    /// </summary>
    public class ____xxxxxx_____xx__xx : _xxx_x_x___xxx___xxxxxx
    {
        /// <summary>
        /// Builds and sends every request; all operations depend on it.
        /// </summary>
        private readonly __x_x_x__x_x_x_xx_x__xxx _client;
        /// <summary>
        /// Read by only one method, which forwards one of its values as an extra request parameter.
        /// </summary>
        private readonly _x__xx_xxx___x_xxxxx__xx.__xxx_xxx___x_x_____xxx_ _settings;
        /// <summary>
        /// Stores both references as given without null checks, so a missing client only shows up
        /// as a NullReferenceException on the first call that uses it.
        /// </summary>
        public ____xxxxxx_____xx__xx(__x_x_x__x_x_x_xx_x__xxx client, _x__xx_xxx___x_xxxxx__xx.__xxx_xxx___x_x_____xxx_ settings)
        {
            _client = client;
            _settings = settings;
        }
        /// <summary>
        /// Synchronous lookup keyed by one Guid; the answer comes back wrapped in the client's
        /// generic result type rather than as a bare bool.
        /// </summary>
        public override _xxxx_xx_x_x__xx_xx__x<bool> __x_____x_x_xxx_x_xxx_(
            Guid id)
        {
            // Names are decoded at call time, so each invocation repeats the XOR pass before the
            // request object exists.
            _x_xxxx___xx___x____xx_x request = _client._xx_x_xx___xxx___x_xx_(Decode("", "ëa.Æ\u0014$\u0090È8"))
                .AddParam(Decode("MD\\-%;=", ",\u001B[\u008CÎ!"), id);
            // Blocks until the client returns; nothing here catches what it throws.
            return _client.Get<_xxxx_xx_x_x__xx_xx__x<bool>>(request);
        }
        /// <summary>
        /// Builds no request and sends nothing from here; the result is whatever the client's own
        /// check returns.
        /// </summary>
        public override bool ________xxxx______x_x___()
        {
            return _client._x_xxx__xx__x_x______x_x();
        }
        /// <summary>
        /// Sends the two caller strings together with a value taken from the settings object, so
        /// the outcome also depends on how that object was configured when this instance was built.
        /// </summary>
        public async override Task<_x_x_xxxxx__xxxxx_x_x__> __x_______x_xxx___x_xx_(
            string firstValue, string secondValue)
        {
            _x_xxxx___xx___x____xx_x request = _client._xx_x_xx___xxx___x_xx_(Decode("M@^E_3\u0004 14\u0007D3\u000Côï", "ÏUæ\u0012P\u0098MF7\u0086-C¹>á"))
                .AddParam(Decode("ëÖÉÁÔ\u00A0¥ª\u0099¯¡\u0086\u0093\u0090mIkroAXA", ""), firstValue)
                .AddParam(Decode("E]09&7-\u0002", ""), secondValue)
                .AddParam(Decode("", "R\u001EÅ\u001D¥ø½'J"), _settings.__xx__xx_x______xxx__xxx);
            // Awaits the POST directly, so any exception the client raises surfaces through the
            // returned task.
            return await _client.PostAsync<_x_x_xxxxx__xxxxx_x_x__>(request);
        }
        /// <summary>
        /// Same single-Guid pattern as the first lookup, but deserializes into a different response
        /// type and returns it unwrapped.
        /// </summary>
        public override __xxxxx_xxx_xxxx_xxxx_x_ __x_x______x____xx__x__(Guid id)
        {
            _x_xxxx___xx___x____xx_x request = _client._xx_x_xx___xxx___x_xx_(Decode("", "\u0005ãõtêÙ\u0004>"))
                .AddParam(Decode("ÀÛÑÞÐ\u008C¨", "BEæ47üg\u008D\u0089µ"), id);
            return _client.Get<__xxxxx_xxx_xxxx_xxxx_x_>(request);
        }
        /// <summary>
        /// Forwards eight arguments one-to-one, in signature order, as separate parameters of a
        /// single POST; the two bools are attached as bools, not converted to text here.
        /// </summary>
        public async override Task<__xx_x___x___xxx_xxxx__> __x___xx_xxxx____x_xx(
            string value1, string value2,
            string value3, string value4,
            string value5, bool option1,
            bool option2, string value6)
        {
            _x_xxxx___xx___x____xx_x request = _client._xx_x_xx___xxx___x_xx_(Decode("eX6=7+,\u0008\t\u001C\u001F¬ÉãýþÒÈõØ¡¦¥¹ª", "é\u0016Æo?"))
                .AddParam(Decode("Þ¯¨¹»", ""), value1)
                .AddParam(Decode("", "\u001A:¤Îýg79\u008B"), value2)
                .AddParam(Decode("", "\u001D\u009Câ\u00A0\"R§\tÎSQ"), value3)
                .AddParam(Decode("", "ù%]]¬ÇåÆ¦KJW"), value4)
                .AddParam(Decode("\u0087\u008AdzawpA", "\u0092±ÕØb»õEØ\\\u0099L"), value5)
                .AddParam(Decode("", "«\u0098ûî=ÞGNnXÓÝ/ê|é"), option1)
                .AddParam(Decode("ayBGxVK#?1(\u0016", "dd'%,À5(\u001Bì\u008BÖÇ"), option2)
                .AddParam(Decode("", ""), value6);
            return await _client.PostAsync<__xx_x___x___xxx_xxxx__>(request);
        }
        /// <summary>
        /// Takes no arguments, so the request carries only its decoded endpoint name.
        /// </summary>
        public override _xx_x_xx__xx____x_xx_xxx _____xxxx_x___xxx_x__xx_()
        {
            _x_xxxx___xx___x____xx_x request = _client._xx_x_xx___xxx___x_xx_(Decode("ÁüÒÑËÇð¬\u00AD¸»ð¡\u0088\u0080º`i~mqRdZ]-", "üº¥5ï8"));
            return _client.Get<_xx_x_xx__xx____x_xx_xxx>(request);
        }
        /// <summary>
        /// The result is a model type from another namespace, returned still wrapped in the
        /// client's generic result type.
        /// </summary>
        public override _xxxx_xx_x_x__xx_xx__x<_x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x_xx_x_xx___x_xx_x__x_.___xxxxxxx_xxxxxxx___x_x> _xxx_x__x_xx__x_x__xxxx(
            string text)
        {
            // The single text argument is the whole payload; nothing here trims or checks it.
            _x_xxxx___xx___x____xx_x request = _client._xx_x_xx___xxx___x_xx_(Decode("", "&.V/Wi\u0013\u001A¸"))
                .AddParam(Decode("=6=\r\u0005\u001D\u001FÒáèøüÐÞÀÜ", ""), text);
            return _client.Get<_xxxx_xx_x_x__xx_xx__x<_x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x_xx_x_xx___x_xx_x__x_.___xxxxxxx_xxxxxxx___x_x>>(request);
        }
        /// <summary>
        /// Reverses the string encoding used throughout the class: it derives a one-character key
        /// from the first four characters of keySource, then XORs each character of encoded with a
        /// mask that advances by 7 per position.
        /// </summary>
        private static string Decode(string encoded, string keySource)
        {
            // The four characters are added as ints and the sum is cast to char, which keeps its
            // low 16 bits; for example, four characters whose codes sum to 300 give key 300.
            char key = (char)(keySource[0] + keySource[1] + keySource[2] + keySource[3]);
            // Works on a copy of the characters, so the input string is left untouched and the
            // result can be built in place.
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // Because % binds tighter than ^, the mask is (key + i*7) % 255, which lies in
                // 0..254, so only the low byte of each character changes. With key 300, position 0
                // uses mask 45 and position 1 uses mask 52; applying the same operation again with
                // the same key restores the input.
                chars[i] = (char)(chars[i] ^ (key + i * 7) % 255);
            }
            return new string(chars);
        }
        /// <summary>
        /// Parameterless request whose result type is used by no other method here.
        /// </summary>
        public override _x__xxx___x_xxxx_xxxxx_ _x____x______x___x__x__x()
        {
            _x_xxxx___xx___x____xx_x request = _client._xx_x_xx___xxx___x_xx_(Decode("", "¥×\u00173ß\u008DÕ?^^}"));
            return _client.Get<_x__xxx___x_xxxx_xxxxx_>(request);
        }
        /// <summary>
        /// Returns a wrapped string from a request with no parameters.
        /// </summary>
        public override _xxxx_xx_x_x__xx_xx__x<string> __x______x____xx__x___xx()
        {
            _x_xxxx___xx___x____xx_x request = _client._xx_x_xx___xxx___x_xx_(Decode("", "\u009BÔØ\u000BÙT"));
            return _client.Get<_xxxx_xx_x_x__xx_xx__x<string>>(request);
        }
        /// <summary>
        /// Passes a second value to the request builder; this particular selector is used only
        /// here.
        /// </summary>
        public override _xxxx_xx_x_x__xx_xx__x<string> _xx_x__x___x_x_____x_xx()
        {
            _x_xxxx___xx___x____xx_x request = _client._xx_x_xx___xxx___x_xx_(Decode("®`~e\u007FSd@QT'd\u0015<\u0014!\u001C\u001A\u0012÷ÏÿüÝÇÞÑî°¥", ""), _xx_x__x_xxxx_xxx__xx_x.__x_x__x_xx_x__xx____x);
            return _client.Get<_xxxx_xx_x_x__xx_xx__x<string>>(request);
        }
        public override _x______xxx_xx_x_xx_xx ____xx_x_x_xxx_xx__(Guid id, DateTime time)
        {
            // Besides the caller's id and time, every request includes the fixed integer 12, so
            // callers cannot vary that parameter.
            _x_xxxx___xx___x____xx_x request = _client._xx_x_xx___xxx___x_xx_(Decode("ÓâüãùÑæÞßÖ¥â\u0093¾\u0096º\u0089\u0099\u009DCa}|KKY[W15", "^dwFÂ<\u0092¶"))
                .AddParam(Decode("czn\u007FsmO", "õó6àRêg"), id)
                .AddParam(Decode("", "C@çd\u001B_{\u001A"), time)
                .AddParam(Decode("", ""), 12);
            return _client.Get<_x______xxx_xx_x_xx_xx>(request);
        }
        /// <summary>
        /// count goes out as an int exactly as given; zero or negative values are not rejected
        /// here.
        /// </summary>
        public override _xxxx_xx_x_x__xx_xx__x<List<Guid>> _xxxx_xx___xx_xxxx_xxx__(
            Guid id, int count)
        {
            _x_xxxx___xx___x____xx_x request = _client._xx_x_xx___xxx___x_xx_(Decode("", "6Ç\u000FU"))
                .AddParam(Decode("Ý´¬½µ«\u008D", "æ\u0003kjb"), id)
                .AddParam(Decode(".\u0010\n\0\r", "Cùw¨¨C\u0083±\"Ý?\u001C"), count);
            return _client.Get<_xxxx_xx_x_x__xx_xx__x<List<Guid>>>(request);
        }
        /// <summary>
        /// otherId is nullable and is forwarded unchanged, so a null value reaches AddParam as
        /// null; kind is attached as the enum value itself.
        /// </summary>
        public async override Task<_xxxx_xx_x_x__xx_xx__x<string>> ____x__xxxxxx_x_____xx(
            Guid id, Guid? otherId,
            _x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__xxx_x__x__x__xx___x_x_ kind)
        {
            _x_xxxx___xx___x____xx_x request = _client._xx_x_xx___xxx___x_xx_(Decode("qLBA[7\0<=\u0008\u000B@1\u0018ðØúöÒÓûÇÐ", "B\u00ADKæN\\w±\u009BY"))
                .AddParam(Decode("Ü·\u00ADº´¨\u008C", "8$ðq\u008C"), id)
                .AddParam(Decode("", "tG0ì\u0013ãxü\u0086"), otherId)
                .AddParam(Decode("èÂØÖÝË\u0092´¤¾", "Á\u0013\"¥È·9q\u0084"), kind);
            return await _client.GetAsync<_xxxx_xx_x_x__xx_xx__x<string>>(request);
        }
        /// <summary>
        /// Asynchronous single-Guid read; unlike the synchronous lookups it awaits GetAsync.
        /// </summary>
        public async override Task<___x____x_xx_xxx_xx__> _x__xxxxx_x_xxx_x_xxxx(
            Guid id)
        {
            _x_xxxx___xx___x____xx_x request = _client._xx_x_xx___xxx___x_xx_(Decode("M@^E_3\u0004 14\u0007D5\u001CôÅüôõÍëÒÛÚµ¾", "^&;^W"))
                .AddParam(Decode("", ""), id);
            return await _client.GetAsync<___x____x_xx_xxx_xx__>(request);
        }
        /// <summary>
        /// Sends a list of items together with an id and an option in one GET, leaving the encoding
        /// of the list parameter to the client.
        /// </summary>
        public async override Task<_xxxx_xx_x_x__xx_xx__x<bool>> __x__xxxxxx_xxxx__xxxxx_(
            Guid id,
            _x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x__xxxx__x_xxx__x_x_xx_ option, List<_x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.____x_xxx_x_xxx___xxxxx_.____x__x_x_x__xxxx____x> items)
        {
            _x_xxxx___xx___x____xx_x request = _client._xx_x_xx___xxx___x_xx_(Decode("", "@\u000Cð\u0016ûvðÎì½\u0092"))
                .AddParam(Decode("íäüÍÅûÝ", "Û\u0080dÎÃ\u00A0\u0082·¡J"), id)
                .AddParam(Decode("", "á[/+:\u0010"), option)
                .AddParam(Decode("éàøÉÉïÖß¦¹¢·\u00AD\u0095", ""), items);
            return await _client.GetAsync<_xxxx_xx_x_x__xx_xx__x<bool>>(request);
        }
        /// <summary>
        /// Single-Guid call sent as a POST rather than a GET.
        /// </summary>
        public async override Task<__xxxxx_xxx_xxxx_xxxx_x_> _x_xxxxxx____x_x_x_x__x_(
            Guid id)
        {
            _x_xxxx___xx___x____xx_x request = _client._xx_x_xx___xxx___x_xx_(Decode("", ""))
                .AddParam(Decode("", "ÅÞ{@P]K\u001Dã#"), id);
            return await _client.PostAsync<__xxxxx_xxx_xxxx_xxxx_x_>(request);
        }
        /// <summary>
        /// Posts one text value and returns the shared response type used by many methods here.
        /// </summary>
        public async override Task<__xxxxx_xxx_xxxx_xxxx_x_> ______xxxxxxx_xx_x_x_xx_(
            string text)
        {
            _x_xxxx___xx___x____xx_x request = _client._xx_x_xx___xxx___x_xx_(Decode("|SO2. \u0015\u000F\0\u0007\u0016SÐïÿüÏÇÞÇÌ\u00AD»´\u0085»\u0096\u0089\u0087¿ohy{", "Jà#àýu\u0091ì£÷"))
                .AddParam(Decode("ÒÝÐÎ\u00AD«¼½", "ÆÛL¸d?\u009D¹"), text);
            return await _client.PostAsync<__xxxxx_xxx_xxxx_xxxx_x_>(request);
        }
        /// <summary>
        /// position (a long) and count (an int) are forwarded untouched with id, and the builder
        /// receives the selector this method shares with two other methods.
        /// </summary>
        public override _x_x_x__x__xx___x_xx___ _xxx____xxx___xxxx___xx_(
            Guid id, long position,
            int count)
        {
            _x_xxxx___xx___x____xx_x request = _client._xx_x_xx___xxx___x_xx_(Decode("", "ª\u0080[Ò¼) \u0091"), _xx_x__x_xxxx_xxx__xx_x.__x_xx_xx_x_xxxxx_xx_x_)
                .AddParam(Decode("É¸¦¬\u009F¹", "oÄ©Ü²V¨¾!"), id)
                .AddParam(Decode("ÓÓÏÇÈ\u008C¬·«º\u0092", ""), position)
                .AddParam(Decode("\\.8:01\0\n\u0012", "Ã&¤°\u0019ÞO"), count);
            return _client.Get<_x_x_x__x__xx___x_xx___>(request);
        }
        /// <summary>
        /// Async counterpart taking only the id; it uses the same selector and result type as the
        /// ranged read above.
        /// </summary>
        public async override Task<_x_x_x__x__xx___x_xx___> _x___x__x_xx____xx_xxx(
            Guid id)
        {
            _x_xxxx___xx___x____xx_x request = _client._xx_x_xx___xxx___x_xx_(Decode("ÂýíÐÈÆ÷\u00AD®¹´ñ¢\u0089\u0087¸phyyJMY^X/)&:", "2\u009A\t»RômþX"), _xx_x__x_xxxx_xxx__xx_x.__x_xx_xx_x_xxxxx_xx_x_)
                .AddParam(Decode("\u0099qkxvVB", ""), id);
            return await _client.GetAsync<_x_x_x__x__xx___x_xx___>(request);
        }
        /// <summary>
        /// The only place an enum argument is cast to int before being attached, so this parameter
        /// carries the underlying number; every other enum argument is attached as the enum value.
        /// </summary>
        public override __xx_x___x___xxx_xxxx__ _x_______xx_xxxx___x____(_x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xx_____x_x__x_xx___x option)
        {
            _x_xxxx___xx___x____xx_x request = _client._xx_x_xx___xxx___x_xx_(Decode("", ""), _xx_x__x_xxxx_xxx__xx_x.____xx_xxxx_x_x___xx_x__)
                .AddParam(Decode("èíÉÛÝß§»\u0084®®\u0080", "\u0015ã&y\\7»"), (int)option);
            return _client.Get<__xx_x___x___xxx_xxxx__>(request);
        }
        /// <summary>
        /// Single-Guid read using the selector that most methods in this class pass to the builder.
        /// </summary>
        public override _xx__xxx_____x___x______ ___x_____x_x__x_x___xxx(
            Guid id)
        {
            _x_xxxx___xx___x____xx_x request = _client._xx_x_xx___xxx___x_xx_(Decode("òÍÝÀØ¶\u0087½¾\u0089\u0084Á²\u0099pHsuEIJTN\u00103?;\u0016\u0008\u000B\u001B", "YÖÔ\u009C7©¦Ù"), _xx_x__x_xxxx_xxx__xx_x.____xx_xxxx_x_x___xx_x__)
                .AddParam(Decode("", ""), id);
            return _client.Get<_xx__xxx_____x___x______>(request);
        }
        /// <summary>
        /// Attaches a dictionary keyed by Guid as a single parameter, alongside id and mode.
        /// </summary>
        public override _xxxx_xx_x_x__xx_xx__x<_x__xx_xxx___x_xxxxx__xx._xx_x_x_x_x_x__xxx_x__x_.__xx_xx_xx_x__xx___x___x> __xxx___x__x__xx_x__x__x(
            Guid id, _x__xx_xxx___x_xxxxx__xx._xx_x_x_x_x_x__xxx_x__x_._____xxx_x__xxx_x_x_x_x_ mode,
            Dictionary<Guid, _x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._____xx_x____xx__x_> entries)
        {
            _x_xxxx___xx___x____xx_x request = _client._xx_x_xx___xxx___x_xx_(Decode("", "\"Jeï¨¥\u0093Ýi%"), _xx_x__x_xxxx_xxx__xx_x.____xx_xxxx_x_x___xx_x__)
                .AddParam(Decode("ÊÝ×Ôª\u0082¶", "·\u009DWû©\u00A0÷"), id)
                .AddParam(Decode("", ""), mode)
                .AddParam(Decode("\u0090\u0096kl~c_FOVI2'=%", "\u000BY§çÔ+ô\u0091"), entries);
            return _client.Get<_xxxx_xx_x_x__xx_xx__x<_x__xx_xxx___x_xxxxx__xx._xx_x_x_x_x_x__xxx_x__x_.__xx_xx_xx_x__xx___x___x>>(request);
        }
        /// <summary>
        /// Pairs an id with free text in one GET.
        /// </summary>
        public override __xxxxx_xxx_xxxx_xxxx_x_ _xxx_x_x_xx_x__xxxxx__x_(Guid id, string text)
        {
            _x_xxxx___xx___x____xx_x request = _client._xx_x_xx___xxx___x_xx_(Decode("", "|íI|bÙÍ`="), _xx_x__x_xxxx_xxx__xx_x.____xx_xxxx_x_x___xx_x__)
                .AddParam(Decode("vu}yhL", ""), id)
                .AddParam(Decode("ÏÉÛÚ¶¹½´\u008C", "ú\u008AUÏjvüÊó@"), text);
            return _client.Get<__xxxxx_xxx_xxxx_xxxx_x_>(request);
        }
        /// <summary>
        /// Takes no arguments and returns a wrapped list of model objects.
        /// </summary>
        public override _xxxx_xx_x_x__xx_xx__x<List<_x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xxx_xxxxxx____x__xx___x>> _____xxx__xxxxxxx_xxxxx()
        {
            _x_xxxx___xx___x____xx_x request = _client._xx_x_xx___xxx___x_xx_(Decode("", ""), _xx_x__x_xxxx_xxx__xx_x.____xx_xxxx_x_x___xx_x__);
            return _client.Get<_xxxx_xx_x_x__xx_xx__x<List<_x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xxx_xxxxxx____x__xx___x>>>(request);
        }
        /// <summary>
        /// Sends two ids plus text in one GET.
        /// </summary>
        public override __xxxxx_xxx_xxxx_xxxx_x_ __x_xx_xx_____xx__x____(Guid id, Guid otherId, string text)
        {
            _x_xxxx___xx___x____xx_x request = _client._xx_x_xx___xxx___x_xx_(Decode("í\u00A0¾¥¿\u0093¤\u0080\u0091\u0094f#RiRGL_\\0.\u00156\u000F\0\u0002\u0010?âæôöûÇß", "3\u008Ct\u008Aæ\u000C\u008E\rÇhY¶A"), _xx_x__x_xxxx_xxx__xx_x.____xx_xxxx_x_x___xx_x__)
                .AddParam(Decode("ýÔÌÝÕ\u008B\u00AD", "M\u0013#\u001Cjs\u00A0\u00AD%"), id)
                .AddParam(Decode("cRoU@\u001DwH0#=+\t\u001D\u000F\u0001\u0015ìäØü", "\u008Bñ\u0019uGxGçÂ"), otherId)
                .AddParam(Decode("", "¾j\u0080,{b1\u0006©p`,}\u000F÷"), text);
            return _client.Get<__xxxxx_xxx_xxxx_xxxx_x_>(request);
        }
        /// <summary>
        /// Single-Guid action returning the shared response type.
        /// </summary>
        public override __xxxxx_xxx_xxxx_xxxx_x_ _xxx_x___x_xxx__xx_xxx_(Guid id)
        {
            _x_xxxx___xx___x____xx_x request = _client._xx_x_xx___xxx___x_xx_(Decode("\u0093¢¼£¹\u0091¦\u009E\u009Fid!QuPKBKP%$5/\u0007.\u001F\u0018\u0019ééÐûÍÍÁÒÜ¶", "¨°\u0013Tª5l"), _xx_x__x_xxxx_xxx__xx_x.____xx_xxxx_x_x___xx_x__)
                .AddParam(Decode("X3)&8\u0014\0", "{N\u0015[¨Q¦"), id);
            return _client.Get<__xxxxx_xxx_xxxx_xxxx_x_>(request);
        }
        /// <summary>
        /// Asks for a DateTime wrapped in the result type, keyed by a pair of Guids.
        /// </summary>
        public async override Task<_xxxx_xx_x_x__xx_xx__x<DateTime>> __xx_x______x_x_xxx__x__(
            Guid id, Guid otherId)
        {
            _x_xxxx___xx___x____xx_x request = _client._xx_x_xx___xxx___x_xx_(Decode("", ""), _xx_x__x_xxxx_xxx__xx_x.____xx_xxxx_x_x___xx_x__)
                .AddParam(Decode("", ""), id)
                .AddParam(Decode("kel~EEY^,=\u00193", ""), otherId);
            return await _client.GetAsync<_xxxx_xx_x_x__xx_xx__x<DateTime>>(request);
        }
        /// <summary>
        /// Pair-of-Guids counterpart of the ranged reads, returning the same result type they do.
        /// </summary>
        public async override Task<_x_x_x__x__xx___x_xx___> _x_xx__xx_x_xxxx_xx____x(
            Guid id, Guid otherId)
        {
            _x_xxxx___xx___x____xx_x request = _client._xx_x_xx___xxx___x_xx_(Decode("", ""), _xx_x__x_xxxx_xxx__xx_x.__x_xx_xx_x_xxxxx_xx_x_)
                .AddParam(Decode("", "ºV'\u001C¶ÎËÏVWó"), id)
                .AddParam(Decode("", "\u008BrîÉt!2GM"), otherId);
            return await _client.GetAsync<_x_x_x__x__xx___x_xx___>(request);
        }
        /// <summary>
        /// Another single-Guid call under the common selector.
        /// </summary>
        public override __xxxxx_xxx_xxxx_xxxx_x_ _x_x_x_x__x____xxxxx_(Guid id)
        {
            _x_xxxx___xx___x____xx_x request = _client._xx_x_xx___xxx___x_xx_(Decode("óÂÜÃÙ±\u0086¾¿¶\u0085Â¦\u009Eneg}Z^YQI,(<\u0016=\u0006\u0003\u0006\u0014õ", "íK\u00AD¹ï"), _xx_x__x_xxxx_xxx__xx_x.____xx_xxxx_x_x___xx_x__)
                .AddParam(Decode("à×èÐÃ\u0080øµ³¦º®\u008A\u0090\u0090\u008Cih`\\x", "+\u0087ñê=FxXÊ"), id);
            return _client.Get<__xxxxx_xxx_xxxx_xxxx_x_>(request);
        }
        /// <summary>
        /// Uploads a stream as a file part via PostMultipart; this method neither rewinds nor
        /// disposes the stream, so its position and lifetime stay with the caller.
        /// </summary>
        public override __xxxxx_xxx_xxxx_xxxx_x_ __x__x_x_x__xx_x_x_xx_x_(Stream stream)
        {
            _x_xxxx___xx___x____xx_x request = _client._xx_x_xx___xxx___x_xx_(Decode("âÝÍ°¨¦\u0097\u008D\u008E\u0099\u0094ÑUxvvK]t^_\"\"<)\u0015\u0001\u000C4\u0008êïþü", ""), _xx_x__x_xxxx_xxx__xx_x.____xx_xxxx_x_x___xx_x__)
                .AddFile(Decode("àÂÓÞ®¨½¡µ\u0080¨\u0084\u0096dkk;fJZ", "¥/8\u0097~û¨ú\u0018\u007F(Xªg/"), stream);
            // PostMultipart hands back the result directly rather than a task, so the upload
            // blocks the calling thread.
            return _client.PostMultipart<__xxxxx_xxx_xxxx_xxxx_x_>(request);
        }
        /// <summary>
        /// Sends six arguments as GET parameters; flag is attached before ids, the reverse of their
        /// order in the signature.
        /// </summary>
        public override _xxxx_xx_x_x__xx_xx__x<_x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._____xx_x____xx__x_> ____xxxxxx_x_x___xxxxxx_(
            Guid id, Guid otherId, _x__xx_xxx___x_xxxxx__xx._xx_x_x_x_x_x__xxx_x__x_._____xxx_x__xxx_x_x_x_x_ mode,
            _x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.___xx_xxx_x___xx___x____ scope,
            List<Guid> ids, bool flag)
        {
            _x_xxxx___xx___x____xx_x request = _client._xx_x_xx___xxx___x_xx_(Decode("ê¥µ¸°®¯\u0085\u0096\u0091c(G{uWCPTV<(\u0007\"\u000C\n", ""))
                .AddParam(Decode("ED*(\u001B=", "XÁÙB78Nfò"), id)
                .AddParam(Decode("", "\u0087wùl+n"), otherId)
                .AddParam(Decode("", "/Ìö2Áën·ÍcïcI\u008D"), mode)
                .AddParam(Decode("üïóÇáÝÛ\u0094¾¾°", ""), scope)
                .AddParam(Decode("JY}QX.9\u0007\"\u000C\n", "}Á\nÙI°ÜÎÏ«"), flag)
                .AddParam(Decode("gy`zAA]RP1?\u000753\r\u0019\u0013\u000Fð", ""), ids);
            return _client.Get<_xxxx_xx_x_x__xx_xx__x<_x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._____xx_x____xx__x_>>(request);
        }
        /// <summary>
        /// Only data and length go to AddData; index and position are sent as ordinary parameters,
        /// so nothing in this method slices the array starting at index.
        /// </summary>
        public override __xxxxx_xxx_xxxx_xxxx_x_ __xxx__x___xxxxx___x__x(Guid id, byte[] data, int index, int length, long position)
        {
            _x_xxxx___xx___x____xx_x request = _client._xx_x_xx___xxx___x_xx_(Decode("ÝðîÕÏÃôÐ¡¤·ôµ\u009B\u0099\u0083\u009BEa}~L]cNP&\u000866\u0015\t,\u001E\u0008êà", "JãÏ\u0090\u0097"), _xx_x__x_xxxx_xxx__xx_x.____xx_xxxx_x_x___xx_x__)
                .AddData(_x__xx_xxx___x_xxxxx__xx.____x____x___xx_x_____x_._x_xxx___x____x_xxx_x_x_.__x_x_xx________xxxxx_xx, data, length)
                .AddParam(Decode("]LR \u00035", "\t)ß\u001C\u008E\u0081-§M}Ç¸í"), id)
                .AddParam(Decode("", "iü\u0091=v\u0084¿Ïí·"), index)
                .AddParam(Decode("", "\\ÞÈßJnÓX"), position);
            return _client.Get<__xxxxx_xxx_xxxx_xxxx_x_>(request);
        }
        /// <summary>
        /// Sends an id and a long value with no range check.
        /// </summary>
        public override __xxxxx_xxx_xxxx_xxxx_x_ ___x____xxx_x___xx___x__(Guid id, long value)
        {
            _x_xxxx___xx___x____xx_x request = _client._xx_x_xx___xxx___x_xx_(Decode("7\u000E\0\u000FåõÂúûÊÉ\u009EñÑ¯¹½º\u008E\u0080\u008A\u0092½jdquVzIY]\u0001)?.\0", ""), _xx_x__x_xxxx_xxx__xx_x.____xx_xxxx_x_x___xx_x__)
                .AddParam(Decode("", "Öpºd^¡vée\u0087Î®GJ\u0084¦"), id)
                .AddParam(Decode("\u0099``g{mMAQI,", "l*uñ"), value);
            return _client.Get<__xxxxx_xxx_xxxx_xxxx_x_>(request);
        }
        /// <summary>
        /// number and text accompany the id and are forwarded exactly as passed.
        /// </summary>
        public override __xxxxx_xxx_xxxx_xxxx_x_ __xxx_x__x__x__________(Guid id, int number, string text)
        {
            _x_xxxx___xx___x____xx_x request = _client._xx_x_xx___xxx___x_xx_(Decode("\u0097®\u00A0¯\u0085\u0095¢\u009A\u009Bmh=_IIOYU9/\u001246\u0003\u0003\0(ûçóÓûÉØÒ", ""), _xx_x__x_xxxx_xxx__xx_x.____xx_xxxx_x_x___xx_x__)
                .AddParam(Decode("ô÷ûÿêÎ", "c\u0019¶T"), id)
                .AddParam(Decode("b`zxvgDGW4", ""), number)
                .AddParam(Decode("\u0089\u008FÇ", ""), text);
            return _client.Get<__xxxxx_xxx_xxxx_xxxx_x_>(request);
        }
        /// <summary>
        /// Single-Guid read with its own result type, built without a selector.
        /// </summary>
        public override _x__xxxxxxx_x_x___x_ __xxx__xxxx____xx_x__x__(Guid id)
        {
            _x_xxxx___xx___x____xx_x request = _client._xx_x_xx___xxx___x_xx_(Decode("@\u007FS^JDq+,;:O \u000B\u0001?öøãýñÒþÍÕ¡\u009A¤¶ª\u0090\u009F", "¼\u0018?þýÂé"))
                .AddParam(Decode("", ""), id);
            return _client.Get<_x__xxxxxxx_x_x___x_>(request);
        }
        /// <summary>
        /// Single-Guid call returning the shared response type, built without a selector.
        /// </summary>
        public override __xxxxx_xxx_xxxx_xxxx_x_ _x_x_xx_x__xx__xxx_x(Guid id)
        {
            _x_xxxx___xx___x____xx_x request = _client._xx_x_xx___xxx___x_xx_(Decode("", "\u000B÷\u0018&_ª"))
                .AddParam(Decode("", ""), id);
            return _client.Get<__xxxxx_xxx_xxxx_xxxx_x_>(request);
        }
        /// <summary>
        /// Sends id and flag in one GET; the answer is wrapped in the client's result type.
        /// </summary>
        public override _xxxx_xx_x_x__xx_xx__x<_x__xx_xxx___x_xxxxx__xx._xx_x_x_x_x_x__xxx_x__x_._xxx_xxx_x___xx_x__xx_x_> _____x_x_x___xxxx___xx(Guid id, bool flag)
        {
            _x_xxxx___xx___x____xx_x request = _client._xx_x_xx___xxx___x_xx_(Decode("\u0092\u00AD½\u00A0¸\u0096§\u009D\u009Ehk PtJJ^P:\"\u001D,2\0", ""))
                .AddParam(Decode("72<:)\u0003", ""), id)
                .AddParam(Decode("\u0091\u0093axQuIB@Ar&/5\u0016:\u0011>\r\u0015áÙÿþðÑ", ""), flag);
            return _client.Get<_xxxx_xx_x_x__xx_xx__x<_x__xx_xxx___x_xxxxx__xx._xx_x_x_x_x_x__xxx_x__x_._xxx_xxx_x___xx_x__xx_x_>>(request);
        }
        /// <summary>
        /// Takes one enum option, attaches it as the enum value, and returns a wrapped model
        /// object.
        /// </summary>
        public override _xxxx_xx_x_x__xx_xx__x<_x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.____x_xxx_x_xxx___xxxxx_._x__xxx____x_xx__xx_x_> _x_xxxx_xx__x__x_____x_(_x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.___x__x____xxxx_xxx_xx__ option)
        {
            _x_xxxx___xx___x____xx_x request = _client._xx_x_xx___xxx___x_xx_(Decode("", "Íº\u0087R"))
                .AddParam(Decode("LFEI6\"0,\u0014\u000E\u0001\u001B?ëëÿöúÊ", "\u0006ùÀgl"), option);
            return _client.Get<_xxxx_xx_x_x__xx_xx__x<_x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.____x_xxx_x_xxx___xxxxx_._x__xxx____x_xx__xx_x_>>(request);
        }
        /// <summary>
        /// Shares the previous method's result type but adds two flags and sends through
        /// PostMultipart, although only plain parameters are attached here.
        /// </summary>
        public override _xxxx_xx_x_x__xx_xx__x<_x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.____x_xxx_x_xxx___xxxxx_._x__xxx____x_xx__xx_x_> __x__xx___x_x__xx_xx__x_(_x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.___x__x____xxxx_xxx_xx__ option, bool firstFlag, bool secondFlag)
        {
            _x_xxxx___xx___x____xx_x request = _client._xx_x_xx___xxx___x_xx_(Decode("ÆùÑÜÔÊó©ª½¸Í®\u0095\u0083«hlaoJL^CW&-'?\u0005=\u001F\u0012\u001CðîÛ÷ÆÈ", ""))
                .AddParam(Decode("", "&yÆuÛÜÒþÂÜVô\u0095á"), option)
                .AddParam(Decode("¦´¯³\u008F\u0083\u0088es{tpoCR]Q5(", ""), firstFlag)
                .AddParam(Decode("", "ä\u0003Z`ùð\u0090,"), secondFlag);
            return _client.PostMultipart<_xxxx_xx_x_x__xx_xx__x<_x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.____x_xxx_x_xxx___xxxxx_._x__xxx____x_xx__xx_x_>>(request);
        }
        /// <summary>
        /// A single flag is the only input; the result is a wrapped model type returned by a
        /// synchronous GET.
        /// </summary>
        public override _xxxx_xx_x_x__xx_xx__x<_x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.____x_xxx_x_xxx___xxxxx_.__x_x___xxx__xx_x__xxx_x> _xxx_xxxxx______x_xxxx_x(
            bool flag)
        {
            _x_xxxx___xx___x____xx_x request = _client._xx_x_xx___xxx___x_xx_(Decode("ÔëçêÆØý×Ø¯®û\u008E\u0092\u008D\u0091\u0083\u009BGnwtWGDdJ$8&)", "½DË¹"))
                .AddParam(Decode("ëúÑôêÌÚÖ", ""), flag);
            return _client.Get<_xxxx_xx_x_x__xx_xx__x<_x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.____x_xxx_x_xxx___xxxxx_.__x_x___xxx__xx_x__xxx_x>>(request);
        }
    }
}
