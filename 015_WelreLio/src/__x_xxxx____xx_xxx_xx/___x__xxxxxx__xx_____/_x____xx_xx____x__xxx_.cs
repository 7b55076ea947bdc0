/*
 * Implements a command that creates a new brain and fills it with bundled help content. It asks
 * for a name, suggesting the name of the entry that matches the current selection's id. If the
 * user enters a non-blank name, a background task shows a progress dialog, creates the brain and
 * imports the help archive into it. It then hands the brain to a registered handler or opens it,
 * all on the UI thread. The help import reads an embedded resource into an archive and resolves
 * note paths against a help directory. After importing, it applies a background colour setting,
 * processes each Note entity and finally runs a call that keeps the log history.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using WelreLio.______x__x________xxxx__x.___xx__x___xx__xxx____;
using WelreLio.___x_xx_xx_xx_xx_x___x__._xx_xx____xx___x_x__x;
using WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_;
using WelreLio._xxx_____xx_x_x_xx__x;
using WelreLio._xxx_____xx_x_x_xx__x.__xx__x_x_xx_x____x__x__;
using WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_;
using Xwt;

namespace WelreLio.__x_xxxx____xx_xxx_xx.___x__xxxxxx__xx_____ {
    [___xx__xxxxx_xxxx_x___xx("Brain.CreateBrainWithHelp")]
    public class _x____xx_xx____x__xxx_ : _xxx_xx___xxxx___x_x__x {
        private static readonly __x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.ILogger Log = __x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.__xxxx__xxx__xx____xxx_.GetLogger(Decode("¯koSj~OC\u001a\u007f':;#1\u0015B0\u0015ìåîøù×\u0085ñË¥¦º°\u009e\u0091\u008b\u0098\u0096Wnz}TFFA{P+ 55\u0006", "\\\u001bb\"Ê;\u0012J¶7ô"));

        /// <summary>
        /// Returns null without searching when id equals the sentinel value, so callers get the
        /// same null for "no id" as for "not found".
        /// </summary>
        private WelreLio.___x_xx_xx_xx_xx_x___x__._xx_xx____xx___x_x__x.___x_xxxx___x______xx__x FindEntry(System.
            Guid id) {
            if (id ==
                WelreLio.___x_xx_xx_xx_xx_x___x__._xx_xx____xx___x_x__x.___x_xxxx___x______xx__x._xx_x_x_x__xx_xx_x) {
                return null;
            }
            // SingleOrDefault throws if two entries share the id; a missing match yields null,
            // which is only logged here and then returned.
            var entry = __xx_x___xx_xxx_x____x
                ._x_x_xx__xxx_x_x__xx_xx_._xx_x__x__xxx_xx___xx_x.SingleOrDefault(candidate =>
                    candidate._xx_xxxx__xxxx__x___x == id);
            if (entry == null) {
                Log.__xxxx__x__xxxxx__xxx(__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(Decode(
                    "ù\u00a0¦¡¹©Ä\u0087\u009d\u009a`|j6|GH]L.3n33\u0011J\nH\u0002¨",
                    ""), id));
            }

            return entry;
        }

        protected override void _xx_____x__x__x_x_xx_x__(____x______x__xx__x__x context) {
            // The "as" cast yields null when the current selection is not of this type.
            var selection = _x___x__x_xxx_xxx__x__xx.Current._____xx_____xx_x_x_x__x_._xxxx_x_x___x___x__xx_xx.___xx___xxx___x____xx_ as __xx__x_xx_x___xxxxx_x__;
            var entry = FindEntry(selection._x_______xx_xxx__xxx___);
            string defaultName = null;
            if (entry != null) {
                defaultName = entry.____x_x_x__xxx_x_xxxx_;
            }

            string brainName = null;
            // The dialog only reports the name through the callback, so brainName stays null when
            // nothing is entered; the suggested default is null when no entry matched.
            new _xx__xx_____xx__xxxxx_xx(
                _xxxxx__xxxxxxx_xx____xx.GetText(Decode("", ""), 0, false),
                _xxxxx__xxxxxxx_xx____xx.GetText(Decode(",\u0006\u0017\u0011ëì¼ÚÒÂÏÁÙ\u0081¸°±±È¯\u0086\u009Ajd_yrC", ""), 0, false),
                defaultName, 140, name => brainName = name, false) {
                // The property is set in an object initializer, so it is in place before the
                // dialog is shown.
                _xx____xx_x_xxxxx_x_x_ = _xxxxx__xxxxxxx_xx____xx.GetText(Decode("k_\\($5w#\u0015\u000B\u0014\u0008æÈãùöÈúÝÏª\u0081µ»®Ë¥\u009D\u009Cm{}vjLC]", "\u007FÊ|h"), 0, false)
            }._xxxx____xx___xxx_xx__xx(_xx__x_x_xx__xxx_x_xx_);

            WelreLio.___x_xx_xx_xx_xx_x___x__.___xx_xxxxx__x____xx_xx brain = null;
            if (!string.IsNullOrWhiteSpace(brainName)) {
                var progressDialog = new ______x__xx_xxxx_xx__xx_(_xxxxx__xxxxxxx_xx____xx.GetText(Decode("ó×¤\u00A0¼½Ï«\u009D\u0093\u009CqiQh@AAaT0#\u001A<\u000C\u0017@6\u000EæëåññÁüÁÒ¡¢\u0083£¿\u0097\u0098±\u0088c`~", "ypalß\u0007^Eé/i±"), 0, false));
                // Creation and help import run on a worker thread. Every UI touch inside it, such
                // as showing progress, opening the brain and closing the dialog, is marshalled
                // through Application.Invoke.
                __x___x___xx__x_x_xxxxx._xxxxxxxx_x__xx_xx__xxx_.EnableExceptionLogging(Task.Run(() => {
                    Xwt.Application.Invoke(() => { progressDialog._xxxx____xx___xxx_xx__xx(_x___x__x_xxx_xxx__x__xx.Current); }, true);
                    // A null result skips both the help import and opening, but the progress
                    // dialog is still closed afterwards.
                    brain = __xx_x___xx_xxx_x____x._x_x_xx__xxx_x_x__xx_xx_._xx___x____xx_xx__xxxxx_(__xx_x___xx_xxx_x____x.___xxx__x__xxxxxx__xxx_, brainName);
                    if (brain != null) {
                        InstallHelpContent(brain);
                        // A registered handler takes priority and receives the new brain. Only
                        // when none is set is the brain opened directly with null extra arguments.
                        Xwt.Application.Invoke(() => {
                            if (_x___x__x_xxx_xxx__x__xx.___xxx__x__x____x_xx_ != null) {
                                _x___x__x_xxx_xxx__x__xx.___xxx__x__x____x_xx_._____x__x_x_xx.Invoke(brain);
                                return;
                            }
                            _x___x__x_xxx_xxx__x__xx._xxxxxx__x_xxxxxx_xx_(brain, null, null);
                        }, true);
                    }
                    // This runs whether or not creation succeeded, so the progress dialog is
                    // always dismissed when no exception occurs.
                    Xwt.Application.Invoke(() => { progressDialog.Close(); }, true);
                }));
            }
        }

        /// <summary>
        /// The order matters: the resolved service is first bound to the target brain. Note paths
        /// in the archive are then mapped to the help directory before the import, so the imported
        /// notes can resolve their files.
        /// </summary>
        private static void InstallHelpContent(WelreLio.___x_xx_xx_xx_xx_x___x__.___xx_xxxxx__x____xx_xx targetBrain) {
            var helpDir = __xx_x___xx_xxx_x____x.__xxxx_x_xx_xx__xxx_____._x__x__x_xx_x_____xxx_x_();
            // A missing help directory is logged and the brain is left empty rather than failing
            // the creation.
            if (!Directory.Exists(helpDir)) {
                Log.__xxxx__x__xxxxx__xxx(__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(
                    Decode("\\IXX_b'?#~\u0006\u001e\u0016\u001bõí¯âèÐÄÀÐ¡«î¡´\u008c\u009f\u0096\u0090tt.wy@KDKZf9<>B\u001B\u0015\u0006\u000Bìþöþ\u0081ÎÆÚØ·ë¶¶À\u0089\u0081\u0081Üas{jT\u0007OA\u001C", "")
                    + helpDir + Decode("f", "[@=o#Ê®må¤"), Array.Empty<object>()));
                return;
            }

            WelreLio.___x_xx_xx_xx_xx_x___x__._x_x_xx__x_____xxx_xx_ brain =
                __xx_x___xx_xxx_x____x.____xx_x___xxxxx_x_x___._xx___xxxx_x___x__xx_x_<WelreLio.___x_xx_xx_xx_xx_x___x__
                    ._x_x_xx__x_____xxx_xx_>();
            brain.__xxx_____x__x___x_x__(targetBrain, (string)null, false);
            brain._x__xx_x__x_xxxx_x_xx_(targetBrain.__x___x__xxx__x_xx__x_x);
            byte[] buffer;
            // The whole resource stream is copied into memory because the archive is built from a
            // byte array rather than a stream.
            using (var input =
                   typeof(_x____xx_xx____x__xxx_).Assembly.GetManifestResourceStream(Decode("", ""))) {
                using (var ms = new System.IO.MemoryStream()) {
                    input.CopyTo(ms);
                    buffer = ms.ToArray();
                }
            }

            var archive =
                WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._x_x_xxx_xxx___xx__x_x._______x_x_xx_xxxx___x_x
                    ._xxx__x_x_______xxxx_x__(buffer);
            string archiveNotePath = archive._x___xxxxxx_xxxxx___xx_x._______xxx__xx_______x_;
            // The archive's note path is registered against the local help directory before the
            // archive is imported.
            __xx_x___xx_xxx_x____x.____xx_x___xxxxx_x_x___._xx___xxxx_x___x__xx_x_<WelreLio._xxx_____xx_x_x_xx__x.__xx__x_x_xx_x____x__x__.IBrainFilePathResolverFactory>()
                ._x_xxxx_x____x__x__x_(archiveNotePath, helpDir);
            brain._xx___xx_x___x_xxxx__x__(targetBrain.__x___x__xxx__x_xx__x_x, archive, false, false);
            brain.__x__x__xx__x__x_x___x__(WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.BrainSettingKey.
                NoteBackgroundColor,
                Decode("", "/x¹j\u001AÖ×ö"));
            // Only entities whose Kind is Note are passed on; all other kinds are left as
            // imported.
            foreach (WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._x__x_xx____xx_xxxxx_ entity in
                     brain.__x_xx____x__xxx___x_xx().___x________xx_x_xxxx_x_()
                         .Where(candidate => candidate.Kind ==
                                             WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xx_x_xx_x_xxx__x______x
                                                 .Note)) {
                __xx__x__xx_x___xxxxxxxx._xx_x__xxxxx_x__xx_xx_x_(brain, entity);
            }

            // Passing clearLogsHistory: false keeps any log history produced by the import.
            brain._x__xxx___x__xx__x_xx___(clearLogsHistory: false);
        }

        /// <summary>
        /// Disabled while note generation is running or awaiting confirmation. Otherwise it needs
        /// the inherited flag plus a non-null window, which is also where the dialogs are shown.
        /// </summary>
        public override bool ____xx__x_x_xxxxx_xxxx(____x______x__xx__x__x context)
        {
            if (__xx__xx_xxxxxxx__xxxx__.IsNoteGenerationInProgress ||
                __xx__xx_xxxxxxx__xxxx__.IsNoteGenerationPendingConfirmation)
            {
                return false;
            }
            return __xx_x___xx_xxx_x____x.____xx__xxxx__x__xx____ && 
                   _xx__x_x_xx__xxx_x_xx_ != null;
        }

        /// <summary>
        /// Same XOR transform as the other commands: each character is XORed with (seed + i * 7) %
        /// 255, where seed is the char sum of the key's first four characters.
        /// </summary>
        private static string Decode(string text, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
