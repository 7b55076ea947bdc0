/*
 * Creates a brain from a name delivered through a callback, offering the name of the cached brain
 * for the current context as the default. A background task then does the rest. It shows a
 * progress object and creates the brain. It seeds the brain through InitializeHelpBrain and hands
 * it, on the UI thread, to a delegate or a fallback method. Then it closes the progress object.
 * InitializeHelpBrain needs an existing directory. It applies bytes from an embedded resource,
 * sets one setting and processes each long-text key before a final call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using WelreLio.__xx__x___x_xxxx____x_x;
using WelreLio.__xx__x___x_xxxx____x_x._xxx__xx_x_x____xxxxx_x;
using WelreLio.__xxxx_x__xx_x_xx_x_x___;
using WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__;
using WelreLio.____x___xxxxx_x_xx_xxxx;
using WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx;
using WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xxxx___xxxxxxxx_xxxx_;
using WelreLio.____x___xxxxx_x_xx_xxxx._xxxx_x__xxx_xx_x___xx_;
using Xwt;

namespace WelreLio._xx__xxx_x__x__xxx_xx_xx._x_x_____x__________x_x_
{
    [_xx_xxxx_x__x_x______xx_("Brain.CreateBrainWithHelp")]
    public class _xx__x_x__xxx__xxx_x_xx_ : ________x__x_x_x_xx__x_
    {
        private static readonly ILogger Log = __xx_xxxx_xxxxxx_x_x_x_.GetLogger(
            DecodeText("\u008E\u0089\u008D\u00AD\u0084\u009Clb=^D[DBR4e\u00116\r\n\u000F\u001B\u0018ð¤ÒêúÇÙÑù°¨¹¹\u0089\u008C\u0098\u009B²ge`TqHART%", "\u001F+°ß\u008C¸åaÞ"));

        private ___xx___xxx__x___xxxxx_x FindCachedBrain(Guid brainId)
        {
            // An id equal to the static sentinel field returns null at once, with no search and no
            // warning.
            if (brainId == ___xx___xxx__x___xxxxx_x._____xxx_xx__xx__x_____x)
            {
                return null;
            }
            // SingleOrDefault gives null when no cached entry matches and throws
            // InvalidOperationException when two or more share the id.
            ___xx___xxx__x___xxxxx_x s = __x____x__x_xx_xxxx_xxx.________x__xx_x_xx__xx_._______x__x_xx__x_.SingleOrDefault(
                cached => cached._xx__x_x_x___x_xx_x___x_ == brainId);
            if (s == null)
            {
                // A miss is only logged; the caller gets null and must handle it, as OnExecute
                // does by leaving the default name null.
                Log.Warn(___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(DecodeText("±\u0098of`b=HDQX4\"n4?\0\u0005\u0004\u0016\u000B¦ëûé\u0082Ò\u0080Ê\u0090", "PV½\u008E±§»Õ"), new object[] { brainId }), 29);
            }
            return s;
        }

        protected override void OnExecute(CommandContext parameter)
        {
            __x__xxx_____x__x__xx_xx context = _x__x__x___x_x__xxxx_x.MainWindow._xx__xx___x_xx_xx_x_x___._x__xx__xxxx___x_x___xxx._____x___x_xxx___xx__ as __x__xxx_____x__x__xx_xx;
            ___xx___xxx__x___xxxxx_x currentBrain = FindCachedBrain(context._____xx_xxx___x___xxx);
            string defaultName = null;
            if (currentBrain != null)
            {
                defaultName = currentBrain.__xxxx_xx_xxx_xx__xx____;
            }
            // Assigned only by the callback passed below; if the callback never runs, the value
            // stays null and the command ends without creating anything.
            string brainName = null;
            new _xxx__x__xxxx_xxx_x_(
                _x_xxxx____xxx_x__x_x__x.GetText(DecodeText("[OLXT%g\u0013%;\u0004\u0018\u00168óéæø³ðÂÆÕ¥", "µ\u001DÁ\u008AÌ."), 0, false),
                _x_xxxx____xxx_x__x_x__x.GetText(DecodeText("AervNO\u0001uO!*&<\"\u0015\u000F\u001C\u0012\u00ADÈãùöÈãÕÖ§", "óç\u000B\u001E"), 0, false),
                defaultName,
                140,
                value => brainName = value,
                false)
            {
                __x__xx___xx_xxx__x__x = _x_xxxx____xxx_x__x_x__x.GetText(DecodeText("\u008E¸¹³\u0089\u008AÚ¸qoplzd_UR,\u001E9#6-\t\u001F\n¯ÁáðòÖÆÓÍ©¨\u00A0", "#c\u0015/"), 0, false)
            }.__x_x_x_xx_x_____xx__x_x(________x__x_x_x_xx__x_.__xxx___xx__x__x_xx_____);
            ___x_xx__x_xx_x__xx____ brain = null;
            // Null, empty and whitespace-only names all end the command here with nothing created.
            if (!string.IsNullOrWhiteSpace(brainName))
            {
                __xxx___xx__x_xxx_x___x progress = new __xxx___xx__x_xxx_x___x(
                    _x_xxxx____xxx_x__x_x__x.GetText(DecodeText("\u0098\u008A\u008B\u009D\u0097g)MgyB^TzM'$:\u000C\u000B\u001D\u0018?\u001Béü½ÙÓÍÎÂÔª¬\u0083¬\u0089\u0084\u0085¦\u0088eyf[RFG[", ""), 0, false));
                // Not awaited; the UI work inside goes through Xwt's Application.Invoke because
                // this lambda runs on a thread-pool thread.
                ____xxx_xx_____xx.EnableExceptionLogging(Task.Run(() =>
                {
                    Application.Invoke(() => progress.__x_x_x_xx_x_____xx__x_x(_x__x__x___x_x__xxxx_x.MainWindow), true);
                    // Creation and InitializeHelpBrain run on the background thread; a null result
                    // skips both the seeding and the hand-off.
                    brain = __x____x__x_xx_xxxx_xxx.________x__xx_x_xx__xx_.__xxx_xxx_x______xx_(__x____x__x_xx_xxxx_xxx._x___x_xxxx___xx__x__x_, brainName);
                    if (brain != null)
                    {
                        InitializeHelpBrain(brain);
                        Application.Invoke(() =>
                        {
                            // When the static object is present, its delegate alone receives the
                            // brain and the return skips the fallback. Otherwise the fallback call
                            // gets the brain with two null arguments.
                            if (_x__x__x___x_x__xxxx_x.__x__x_x_x__x__x__x_x != null)
                            {
                                _x__x__x___x_x__xxxx_x.__x__x_x_x__x__x__x_x._xx__x_x__x__x___xxxxxx_.Invoke(brain);
                                return;
                            }
                            _x__x__x___x_x__xxxx_x._x_xx__x_x_x_xx___x_x__x(brain, null, null);
                        }, true);
                    }
                    // Runs whether or not creation returned a brain.
                    Application.Invoke(() => progress.Close(), true);
                }));
            }
        }

        private static void InitializeHelpBrain(___x_xx__x_xx_x__xx____ brain)
        {
            string path = __x____x__x_xx_xxxx_xxx._x__x_xxxxx__xx_x__x___x.__xxx_xxx____xx_xx_x_x();
            // A missing directory leaves the new brain unseeded: a warning containing the path is
            // logged and nothing below runs.
            if (!Directory.Exists(path))
            {
                Log.Warn(___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(
                    DecodeText(
                    "XM\\\\S\u001E+#'z\u0002\u001A\n\u0017\tá«æìÔÈÜÜÝ¯ê¥°°\u0093\u008A\u009C\u008Fp*s}|GXG^b=82~\u0017\t\u0002\u000Fèúêò½ÂÂÞÜ³çªºü\u008D\u0085\u0085Øe\u007Fgfh\u0003KE\u0018",
                    "韑呾\ud38f悧\ud7efﵦ\uec50䜽"
                    )
                    + path
                    + DecodeText("\u0016", "㟩&"),
                    Array.Empty<object>()), 79);
                return;
            }
            _xxxx_x__x_xx___x_xx____ s = __x____x__x_xx_xxxx_xxx._xxxxx__xx_x___x_xxx__x_._x__x_xxxxx___x_x__xx_xx<_xxxx_x__x_xx___x_xx____>();
            s.__xxx__x___xxx_xxx___x_x(brain);
            s.__xx__xx_xx_xx_xx_(brain._x__x__x__x_x__x_xxx);
            byte[] fileBytes;
            // The whole resource is copied into memory, so the byte array outlives both streams
            // that the using blocks dispose.
            using (Stream resourceStream = typeof(_xx__x_x__xxx__xxx_x_xx_).Assembly.GetManifestResourceStream(DecodeText(
                "톭Ⲩ\u2c471318ɯ㌯祎箋牥", "㸐V㙮㸉無萇Ù㽧ᓳ䯝")))
            {
                using (MemoryStream t = new MemoryStream())
                {
                    resourceStream.CopyTo(t);
                    fileBytes = t.ToArray();
                }
            }
            _____x__x___x_x__xx__x_x backup = _____x__x___x_x__xx__x_x._xx__xx__x__x_x___xxx_xx(fileBytes);
            // The factory call uses the directory path checked above and happens before the backup
            // is applied to the brain below.
            __x____x__x_xx_xxxx_xxx._xxxxx__xx_x___x_xxx__x_._x__x_xxxxx___x_x__xx_xx<IBrainFilePathResolverFactory>().
                _x____xx__xxx_x_xxxxx_x_(backup._x_x__x_xxx_x_x____xx.__xx___xx_____x_____x__, path);
            s.__xxxx___xx__xxxxx___x(brain._x__x__x__x_x__x_xxx,
                backup, false, false);
            // Settings are read after the backup has been applied, and one key among them is then
            // set to a fixed encoded value.
            List<____xx__xxxxx_x_xxx___> settings = s._xxxx__x_xxxxx___x__x_x_().__xxxxx_x_x__x_xxx;
            s.____x____x_xxx_xxxx__xx_(settings,
                BrainSettingKey.CreateNewLocalBrainOnUse, DecodeText("nTTm#4", "R:ÉÓûx½\u0019Fòæ"));
            // The explicit cast throws InvalidCastException if the returned object does not
            // implement that generic type.
            IEnumerable<__x_____x_x__xx_x___> keys =
                ((_xx______xx__x_xx_xx_xx_<__x_____x_x__xx_x___>)s._x_xx_xx__x___x______())._x__xx_xxxx__x_xxx__();
            // Where is lazy, so the Kind filter runs as the loop enumerates; keys of any other
            // kind are skipped.
            keys = keys.Where(key => key.Kind == __x___x_xx__xxx_xx___x_x.LongText);
            foreach (__x_____x_x__xx_x___ key in keys)
            {
                _x_x______x__x_x_xx_x__x.____x_xx_xx_____x_xxxxx_(s, key);
            }
            // Called once, after every long-text key has been processed.
            s._x_x_______x_____xxx_xxx(false);
        }

        public override bool CanExecute(CommandContext parameter)
        {
            // Requires the flag and a non-null static property; OnExecute passes that same
            // property when calling the input object.
            return __x____x__x_xx_xxxx_xxx._xx_x__xxxxx___xxx_x_xxx && ________x__x_x_x_xx__x_.__xxx___xx__x__x_xx_____ != null;
        }

        /// <summary>
        /// Same transform as the other command's DecodeText: the four-character key sum seeds a
        /// mask of (seed + 7·i) % 255 that is XORed with each character.
        /// </summary>
        private static string DecodeText(string text,
            string key)
        {
            char x = (char)(key[0] + key[1] +
                key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (x + i * 7) % 255);
            return new string(chars);
        }
    }
}
