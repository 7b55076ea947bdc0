/*
 * Implements an AI note action driven by a user-written prompt. A multi-line input box opened at
 * the mouse collects prompt text and forwards any non-blank entry, and the processing override
 * turns the note's text into a streamed model request. Processing reads a flag and a prompt from
 * the options' settings object. When the flag is set, the system message and the request embed
 * that prompt and an awaited helper's result; otherwise fixed text wraps only the input. Chunks
 * streamed back are posted one at a time to the GUI context, and most literal text passes through
 * DecodeString, a per-character XOR.
 */
using _____xxx__xx__x__xx_x_x;
using __xx_xxx__xxx_x_xx_x_x;
using __x_x__xx__xxxxx__xxxx_;
using System;
using System.Threading;
using System.Threading.Tasks;
using WelreLio.__x__x__xx__xx____x___;
using WelreLio._x__xx_xxx___x_xxxxx__xx;
using Xwt;

namespace WelreLio.welnora.___xxx_x_xx_xx__xxxx_x_
{
    /// <summary>
    /// AI action that edits note text according to a custom prompt.
    /// Lets users enter custom prompts that are then used when the AI processes the note.
    /// </summary>
    [__x__x________x_x__x__x("Notes.CustomPrompt")]
    public class ________xxxx___x__x__x : _xx____xxxx_x_x_x_xx____
    {
        /// <summary>
        /// Adds no rule of its own: the answer for target is exactly what the base class returns.
        /// </summary>
        public override bool ___x_xxxx_xxx_xxxxxxx___(____x__x_xx_x____xxx___x target)
        {
            return base.___x_xxxx_xxx_xxxxxxx___(target);
        }

        /// <summary>
        /// Picks between two localized texts using the same flag that the processing method reads
        /// as useCustomPrompt, so the label follows the same switch that selects the request shape.
        /// </summary>
        public override string _x_x__x___xxxx_x_xxx_xx_(____x__x_xx_x____xxx___x target)
        {
            if (!__xx_xxx__xxx_x_xx_x_x._xx___x__x_____xxxx__xx._x_____xx____xxxx_xx_.___x______xx__xxx____xx_)
            {
                return _xxxx_x_x__xx_x___x____.GetText(DecodeString("", "_EÇØ\u0094ô¶é"), 0, false);
            }
            return _xxxx_x_x__xx_x___x____.GetText(DecodeString("rWR+,:?L'\u001F\u0003\u001Bö¢ÐïÒÜÀÛí¶¤¿©\u0094´\u008B\u0099\u0099g\u007F{vN", ""), 0, false);
        }

        /// <summary>
        /// Follows the same pattern as the method above, testing the same flag but passing 1
        /// instead of 0 to GetText.
        /// </summary>
        public override string __welnorax_xxx_x__x___(____x__x_xx_x____xxx___x target)
        {
            if (!__xx_xxx__xxx_x_xx_x_x._xx___x__x_____xxxx__xx._x_____xx____xxxx_xx_.___x______xx__xxx____xx_)
            {
                return _xxxx_x_x__xx_x___x____.GetText(DecodeString("", "PÙ®í"), 1, false);
            }
            return _xxxx_x_x__xx_x___x____.GetText(DecodeString("QvMJO[Xm\u0004>,:\u0015C7\u000EñýÿúÎ×ÃÞÊµ\u009Bªº¸\u0087\u009F\u009B\u0096o", "ÎÈÙ\u00A0#"), 1, false);
        }

        /// <summary>
        /// Always returns an empty string for this action.
        /// </summary>
        public override string __xx__xx___xxxx__xx_____ => "";

        /// <summary>
        /// Shows the input dialog to add a new custom prompt.
        /// Displays a text input area where users can enter their prompt text.
        /// </summary>
        /// <param name="options">The AI processing options</param>
        public override void _x__xx_x_x__xx__xxx_x__(_xx__x_x__xxx___x_xxxxxx options)
        {
            // Create input dialog for entering prompt text
            var inputBox = new _xx_xx______x__xx_xx__(
                _x_xxx_xxx___xx___xxxxx_._xx______x_x_x__xx_x___, // Parent widget for the dialog
                ____xxx_xx__xx___x_xx_x, // Callback action when user submits the prompt
                Ixlerio._x__xxxxxx___xxxx___xxxx.MultiLine,
                16,  // Font size for the text input
                "",
                _xxxx_x_x__xx_x___x____.GetText(DecodeString("", ""), 0, false),
                1024); // Character limit for the prompt text

            // Position the input dialog at the mouse cursor location
            var loc = Xwt.Desktop.MouseLocation;
            // Shifts the cursor point by half the dialog size so the box is centred on it; for
            // example, a cursor at (500, 300) and a 200 by 100 box give a location of (400, 250).
            loc.X -= inputBox.Width / 2; // Center horizontally on mouse
            loc.Y -= inputBox.Height / 2; // Center vertically on mouse
            // The location is assigned before Show, so the dialog opens already in place instead
            // of moving after it appears.
            inputBox.Location = loc;

            // Make the dialog visible
            inputBox.Show();
        }

        /// <summary>
        /// Turns text into a new string by XOR-ing each character with a mask taken from a seed and
        /// the character's position. Because XOR is its own inverse, running the output through
        /// again with the same key gives back the input.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            // A modulus of 255 keeps every mask between 0 and 254, so only the low eight bits of
            // each character can change.
            const int Modulus = 255;
            // The seed is the sum of the first four key characters cast to char. Characters after
            // the fourth never matter, so two keys that differ only there produce the same output.
            var seed = (char)(
                key[0] +
                key[1] +
                key[2] +
                key[3]);
            // Works on a copy of the characters, so the text argument is left unchanged.
            var xs = text.ToCharArray();
            // The mask for index i is (seed + 7 * i) % 255. With a seed of 300, index 0 uses mask
            // 45 and index 1 uses mask 52, so equal characters at different positions encode
            // differently.
            for (int i = 0; i < xs.Length; i++)
                xs[i] = (char)(xs[i] ^ ((seed + (i * 7)) % Modulus));
            // The output always has the same length as text, one character out for each character
            // in.
            return new string(xs);
        }

        /// <summary>
        /// Callback method invoked when the user submits a new custom prompt.
        /// Ignores empty input and stores the prompt otherwise.
        /// </summary>
        /// <param name="promptText">The text of the custom prompt entered by the user</param>
        public void ____xxx_xx__xx___x_xx_x(string promptText)
        {
            // Ignore null or empty input
            if (string.IsNullOrWhiteSpace(promptText))
                return;

            // Non-blank text is passed on exactly as typed, without trimming, together with two
            // other members; whitespace-only or null input never gets this far.
            ___xxx_xx____xx__xxx__x_(_xx_x_xx_____xxx___xx__x, promptText, _x___xx__x_xx___x___xxx);
        }

        /// <summary>
        /// Applies the custom prompt to modify the input text using AI and provides the output.
        /// Sends the text and prompt to the AI service for processing, then outputs the result.
        /// </summary>
        /// <param name="options">The AI processing options</param>
        /// <param name="input">The text to process</param>
        /// <param name="cancellationToken">Token to cancel the AI operation</param>
        /// <param name="guiContext">GUI synchronization context for thread-safe UI updates</param>
        protected override async Task _x_x__xxxx______x____(
            _xx__x_x__xxx___x_xxxxxx options,
            string input,
            CancellationToken cancellationToken,
            SynchronizationContext guiContext,
            __xx_x_x_xx____x____xx status = null)
        {
            // The settings object that supplies the prompt also carries the on/off flag read on
            // the next line.
            var customPrompt = options.__x____x_____x_xx__x_x._x_____xx____xxxx_xx_;
            var useCustomPrompt = options.__x____x_____x_xx__x_x._x_____xx____xxxx_xx_.___x______xx__xxx____xx_;

            // Built from two properties of that settings object, with false as the third argument.
            // Only the custom-prompt branch reads it, as input to the awaited helper and as a
            // fragment embedded in requestData.
            var promptContent = options.__x____x_____x_xx__x_x.__xx___x_xxx__x_____._xx___x_______x____x__(customPrompt.__xxx__x__xx_x___x___x_, customPrompt._x_xx__x__xxxxx_xx___x_x, false);
            // Runs once per request with a value taken from options, before any text is built or
            // sent.
            options.__x__xx__x__xxx____xx._x__x_x_x__xx_x____xxx__(options.____xx__x_x__xx____xx__);

            // Both strings are left unassigned here because each branch below sets both, so the
            // compiler's definite-assignment check covers them.
            string systemMessage;
            string requestData;
            if (useCustomPrompt)
            {
                // Awaited before the message is built because its result is spliced between fixed
                // fragments of the system message.
                var chatMessages = await _xxxxxxxx_x__x_______x(promptContent);
                // The system message is a chain of constant decoded fragments, so between requests
                // it changes only where chatMessages is inserted.
                systemMessage =
                    DecodeString("", "ÛÁñEÅ") +
                    DecodeString("CXQ\u0089", "ïì»Õ¿èá") +
                    DecodeString("åÙÌ\u00AD÷ô\u0082\u008D\u009CÐ\u0080\u0097ja4yG\t@EQ3%7?\u0005H\u0018\u001F\tì«ó¹ÃÒÝÁÓ®ê¡ª°\u008B\u009D\u0080Ûex~u?G\rAH';~w\u0007\n\u0019S\rèäã¶ðÅÅÛÉµ«¯¡¹Ã\u009E\u0099\u009Diu.x}QAUWH(m:4\u0016\u000CP\u0016\u001DæãáþÈÆÈ\u0096É«ë¦±\u0085\u008E\u009CÕ\u008Cvd\u007FiT\u000B\u000EWY*$6x,\u0013\u001F\u0011[öæ°çìÀßÖÈ·\u00ADï·³\u009DË¿\u0098sckyjJ\u000BTV2*/!(\n\u0004\u0016V_\u008C", "") +
                    DecodeString("ÀÙÖ\t", "# ÄåxIôÕö\u0093°") +
                    DecodeString("", "") +
                    DecodeString("", ")~C9Ü") +
                    DecodeString("", "") +
                    DecodeString("5?cCGN0,p#6\u0004\u0018S\u0003îý¯æïÁØ×Ë¶¢î¡´\u0086Ê\u009F\u0097tb)f<LXX_V(,8{\u000E\u0008\u001E\u0010\u000Bäëö¶\u0081\u008F", "«d>É¯¯Ç¢f\u0001HL\u0095D\u0094") +
                    chatMessages +
                    DecodeString("UW\u008A", "") +
                    DecodeString("", "") +
                    DecodeString("äÛÆÈ¬§ñµ¾\u0094\u0086\u0090\u0094td1jjJHG\u0001H", ")(eð\u007F°x-à;ÙF\u0012@.çh1Ý") +
                    DecodeString("ª®ÀïÆ\u008AÅÐÚæîô¸\u008A\u0088\u0082\u0096\u009Drhf;DF\\[Q2)7z\u0003\u0011O\u0017]÷ûóúÅ\u0087ÚÚ\u009C§¯¿·«\u0083Í\u0095ÛKop|vHJ\u0018\u001B5!5%;EOS\rîýãò½ÖÎÂË¥´«»¨Ã\u008B\u009FØ<o?+0\u0003\t\u0012\u0018H)88?B\u001B\u0015\u0007\u000CàÿöôÕ\u0088ÎØ\u009Dø£àçÀ\u0086\u0080\u0091Üwd2vN\t$", "") +
                    DecodeString("ÛÝP\u007Fv:U@J\u0016\u0017d(:8\u0012\u0006\r\u0001\u0019ñª÷÷óÊÂÃÞ¦é²®þ\u0084Ì\u0080\u008Acju7xJ^\u0013O/'=28\u0016\u000E\u0016Yìîýáï\u008D\u00A0", "\u00058\u00863M3)X") +
                    DecodeString("\u0094à\u0092½°ü\u0097\u0082\u0094Ø-'m}}QKRLZ4m24\u000E\u0005\u001F\0\u001Bá¬ñã\u0081É\u008FÅÍ¥¨·ù\u0086\u0088\u009CÕ\u009FlnqrBHV\u0015P*9%+ql", "Ôïc\u0091d") +
                    DecodeString("pD>\u0001\u001C\u00A0æ®ûéÎÈÔÊ\u009F\u00A0¢¸·\u008D\u009E\u0095\u0093Þdt4z\u0002Z@V] l55\u0013H\0\u0004\u0019áù÷ý\u0080ËÇÆÈ°äÛ", "\u0014´»Øc\u009D·ãwÚ") +
                    DecodeString("", "") +
                    DecodeString("", "<¨P\u007FÔúDiÆ\u0011c") +
                    DecodeString("", "") +
                    DecodeString("", "çSr£«.l") +
                    DecodeString("sE?\u0006\u0008óçúøù\u0084Ê\u0092Î¯µªõ«\u008A\u009E\u0099Øa'~tuQ\n^^\u001F2%&>\u0007IZW\u001DííáûÂÜÊÄÎä\u00AD½«À\u008E\u009A\u0094\u0090mh{cEC\u000EWS/.q,:\u001E\u0019X[ñüóÿ¾Äß\u0093\u0090ëâ¦¢¼\u0088\u0082\u0091Ù`fk6\u007FKGV\u0013jm`_", "Ñ\u0005d#³Dø\u0019e") +
                    DecodeString("_YÓòüçóÖÄÕ\u0098Þæº»©\u0086É\u0087\u009E\u008An-u;RHYE\u001E**s:A\n\u000E\u0015\u0016ðâñò\u0080ÄÆÔÎ¢©¥½\u00AD\u0095Í\u0092\u0094q*xvsOCQ\u001B!&42rE\u001F\u0006\u0019é¨îå½ÄßÚÐ³ç§¦ü\u008A\u0084\u009D\u0091nb.vsGOQ\u00165", "«\u00994ø«à\u0080") +
                    DecodeString("T\u00A0Ááç¼ÀÅÕÝ\u009F¤¡»¸\u0089\u009AÜ×\u008Esy4oJ[UR\u001E%l1;\u0002\u0003\u001B\u001F\u001Eï«ññÁÕÏÖÈ¦¸¢ø°\u0088Í\u0080\u0093fcc8pQC\u0014W+'5w?\u0007\u0003\u0005\u001F¡üçó½ÔÊÀØ§µ¯¥´ÏÊ\u0085\u0090e'mzrWO_L\u001F2\"t(\u0017\u001B\u0002\u0018\u000Bëè³óÏ\u0088Î\u0096Þ«¯·ù\u0082\u008B\u0081\u0096\u0097$d|9TOK\u0015P*$4x=\u0003\u0001\u001B\u000C®©äÿûË\u008CÇÒ³\u00ADªö°\u008B\u0099\u0097Ùa(mw~O_[Z+g-==\u0011\u000B\u0012\u000C\u001Aôþ´ôÌ\u0089ÄßÛ¬¾óµ\u0096\u0086Ï\u009A\u0094ki3xDD@A\u001D0#7y\u0003\u0008\0\u0001\u0019íþ±ìð\u0086ÞÁÉ°¦¥¹ºÅ\u0085\u009DÚc)sxz@\u000CQV.+$xW", "V\u0087¯ëyÂí×");
                // The request puts the note text first and the prompt content second, each wrapped
                // by fixed fragments.
                requestData =
                    DecodeString("\u0081¼££±\u0088Ì£\u0088md`c>C^\\Wa\u001D<3/^ax", "Ñ××AQ°yÛ") +
                    input +
                    DecodeString("Ôï", "·«\u001Aa¨À") +
                    DecodeString("\u0096ïäÚ", "Ñè\u001Cä6*4\u0086À÷Ê@") +
                    DecodeString("j 4'z\u0007\u0007\u001DV\u0010ååûéÕËÏÁÕ¬¤ëÒÕ", "") +
                    promptContent +
                    DecodeString("ßÖ", "");
            }
            else
            {
                // Without the flag, the system message is built entirely from constant fragments,
                // so promptContent and the helper play no part.
                systemMessage =
                    DecodeString("·\u009A\u0089$j`|\0F@\u0015]098++\u0007\u0003\0[õáÿ·öÀÀÃÉá½¼³¯\u0097Ë\u0093\u009De(lysPN\\M`3!u(\u000B\u000F\u0018\n_ëìæðÆÆÇÙ\u009E«£§¿\u0092ÆÏ¯\u0092p,dsMD\u000FTXd; 6\u0016\u000E\n\u0010\u0018£ýøì÷\u0086Ì\u0094Ø·º¤¸³Å\u009C\u0081\u0095oyd7xWC^\u001A h:%8\u0016ER=ï§àúè\u0083ØÔËÏ©£°û\u0095\u0080\u0084\u009FÞgcmoJ@^P\u001E 4'(\0DO\u0005\u0014éûþà\u0080ÁÁÙÐ¬½ñ¬·\u0083\u0084\u0086Ûgcc}|RD[U1f %1\u0008\u001C\u0007T¡ÌÀ¶Óëÿ\u0092Õ¥¦¥õ¨\u008B\u008FÑ\u0088rhceh\u0003EC\u0018X3$0>\u000E\0\u001E\u0012\r¥øûûÕ\u0088ÖÙÈã½·ù\u0082\u0082\u008B\u009BÜty}oICKQ\u001C4#%0\u007F\u0012\u0002T\u000Fêì°âíÀÞ\u009D°", "") +
                    DecodeString("\u0096ïäÚ", "}Ç¤Ñ\u008D~Q0+õ\u0002FF") +
                    DecodeString("áÜÃÃÑ¨ì¾»\u0093\u0083\u008B\u0099\u008Ak,aoMM\\\u000C7", "") +
                    DecodeString("óÅ¹\u0080\u009F\"}xr>\u0006\u000CPR :.5)\u0001\u0019R\u001FïëâúëÆÎ\u0091ÚÆæ¬ô¨\u0092\u0088\u0093\u0092Þrb4\u007FGG_C[e-s\u0012\u0004\t\u000B\u001F\u0013ã§²îÈÂÜÐ\u009Càê¦·ª\u008A\u0089Ô\u0089fzc}lCC@\u001B#'pk6TR_Z¢«¯áòÑÇÖ\u0099²¢¾§¹\u0090\u008F\u009F\u008C f`5 K\u0018\u000F\u0018^()t(\rI\u001F\u0019P\u008F", "ß:\u0008¼\u008BP") +
                    DecodeString("Ý×«uh4oJL\u0010\u001D\u001E&$2(\0\u000B\u001B\u0013\u000F¤íýõÌÈÙÐØã¨¨ø¾Æ\u009E\u0084\u009A`o1~pT\rAU-;42,\0\u0008S\u0016èûûå³®", "Áu\u00AD\u000C,ªa(c") +
                    DecodeString("%/CnA\u000BFQ%gcu?\u000B\u000B\u0003\u0019\u001Còèæ»ÄÆÜÛÑ²©·ú\u0083\u0091Ï\u0097Ýv|ryD\u0008IYOd(:<\u0003\u000C\u000C\u001A\u0004£æøëëÕ\u0083¾", "¡E¤|íQÈF") +
                    DecodeString("\u0080\u0094î±¬ð¶þ\u008B\u0099\u009E\u0098g{0qqI@\\M$,o4$D\nR\nðæíð¼ÅÅÃ\u0098Ð´©±©\u0087\u008DÐ\u009B\u0097uyg5(", "") +
                    DecodeString("'1MlC\r@S0,5w6\u001C\u001C\u001B\u001Fïû¯»°\u0089\u008BÔÖ²ç¯õ´\u008C\u0098\u0098\u0082oiztp\u0003XDTZhG", "Y\u0006&\u0084ó×\t") +
                    DecodeString("", "FMª\u0001zÀ\u0088Gº%@") +
                    DecodeString("\u0016b\u001A%%,\n\u0019\u001D\u001E¡é¯áòÖÏ\u0092Î©³¦õ½Ã\u009A\u0090\u0091r'as<\t\nRP^4,7/\u0007\u001B\u0003W\u0018êþ³óÕÉÃßÞä¿·¡\u0094ËÎ\u0086\u0089gc2xS\u0007\u0004\\H\"&8;uHg", "Î$ÙnÈ\u0005\u0093º#`7\u000Fê\t") +
                    DecodeString("", "áK0\\1") +
                    DecodeString(":>vYAH.=!2}\u0005K\u0005\u0016òã®âõ×Â\u0091Ù\u009F¶¬½©Â\u0086\u0096×\u008An\u007Fq~\u0002\u0003\u0010TV$>29\u0015\r\u001D\u0005]âäà¹ÉÓÏÙÕ\u00A0£«½»Æ\u008F\u009B\u0097g*e}gR\u0001\u0014H7*8w?\u0016LYP«áû÷ñÍÈ\u0092Ø®£î·³\u008F\u008EÛÒ*)\u0004", "HØ[\u009A¤") +
                    DecodeString("]W-ðþáõÔÆË\u0096Üä¼½«\u0084Ç\u0099\u009C\u0088l+s9PFGG\u001C,,q8\u007F\u0004\u000C\u0017\u0010öàóü¾ÆÄÒÈ\u00A0«»³¯\u0097Ë\u0094\u0096s(fxqMEW\u0019#(*0pC\u0019\u0004\u001B\u0017¦ìç»ÂÝØÞÍå¥\u00A0ú\u0088\u0086\u0083\u009F\u0093`,puEMO\u00187", "1¡1l\u0011T\u008BÌ") +
                    DecodeString("±\u0083ìÞÊ\u009F¥¢°¾Â\u008B\u009C\u0098\u009Dm~8;R\\D\u0017J->6?A\u0008O\u0014\u001CçàæðÃÌ\u008EÖÔ¢¸°»«\u0083\u009F\u0087Ûld1lwCDF\u001B->>w2\u000C\u0002\u0016Zàêààø\u0084ßÚÜà·¯§½\u0084\u0098\u0090\u0088h+.atF\nRWQ2(:/B\u001D\u001FW\rðþáõÔÆË\u0096Ôªë³ù\u0083\u0088\u008A\u0090Üfg}zK\u0007A[\u001C7\"4x3\u000F\u0003\u0011[àìüøé\u0089\u008CÇÒ¤¦ï¢µ\u0096\u008E\u0097Ùlg}s=D\u000BPX#,:<?\u0008J\u0012\u0010\u001Eôì÷ïÇÛÃ\u0097Ñ«ì§²\u0084\u0081\u009DÖ\u0092rb3vHFJ\u0016_!'=.@\u0013\u0006\u0010\\àåÿìúÈÙ\u0094Ï\u00ADé£¢¬\u0097\u0083\u0086\u0094f)yy>D\u000CPU%-o41\u000B\u0008\u0019W\u008A", "ÉcÜ\u0092bùU\n");
                // In this branch the request is only a fixed prefix followed by the note text.
                requestData = DecodeString("", "\u0091jVy\u001A") + input;
            }
            // The same sampling temperature of 0.7 applies to both branches.
            var temperature = 0.7f;
            // If the global setting equals one particular enum value, the GPT-4o model constant
            // from the OpenAI object-model library is used. Any other value is converted to a
            // model name by a helper.
            string model = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.___xxx_xxx_x_x_x_x___ == _xx__x___x__xxx_xx_xxx_.____xx____x__x_x____xx_x.____x__x_x__x_xxx__xx_xxx_ ? OpenAI.ObjectModels.Models.Gpt_4o : _x__x___x_x_x_x__xxxxx_x.__x__xxxxx_xx_x__(___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.___xxx_xxx_x_x_x_x___);
            // When this check on a member of the prompt settings passes, a global call is made
            // with a fixed enum value before streaming starts.
            if (__xx_xxx__xxx_x_xx_x_x._xx___x__x_____xxxx__xx.__xx___x_xxx__x_____._xx_x__xx___x_________xx(__xx_xxx__xxx_x_xx_x_x._xx___x__x_____xxxx__xx._x_____xx____xxxx_xx_.__xxx__x__xx_x___x___x_._x_____x_welnora____xx))
            {
                __xx_xxx__xxx_x_xx_x_x._xx___x__x_____xxxx__xx._xxx_xxx_xxxx__x____x_(Ixlerio._x__xx__xxx___x_xx__xx_x.____x__x_x__x_xxx__xx_xxx_);
            }

            // Task.Run moves the streaming loop off the calling thread. Awaiting it keeps this
            // method's task pending until the stream ends or an exception, including a
            // cancellation, comes back out.
            await Task.Run(async () =>
            {
                // Chunks are consumed as the service yields them, using the message, request,
                // temperature and model chosen above.
                await foreach (var chunk in _x__x___x_x_x_x__xxxxx_x.___xxxx___xx______x_x_x(systemMessage, requestData, temperature, model))
                {
                    // Cancellation is checked only after each chunk arrives, so a cancel takes
                    // effect on the next chunk. Chunks already posted stay applied, and the
                    // OperationCanceledException surfaces through the awaited Task.Run.
                    cancellationToken.ThrowIfCancellationRequested();
                    // Post queues the work without waiting, so the loop can fetch the next chunk
                    // while the GUI thread applies this one. Each iteration captures its own chunk
                    // variable, so every callback sees its own text.
                    guiContext.Post(_ =>
                    {
                        // Runs on the GUI context and hands the chunk to the editor object with
                        // true as the last argument; the out result is discarded.
                        options.__x____x_____x_xx__x_x.__x__x__x__xx_x__xxx___(chunk, out _, true);
                    }, null);
                }
            });
        }
    }
}
