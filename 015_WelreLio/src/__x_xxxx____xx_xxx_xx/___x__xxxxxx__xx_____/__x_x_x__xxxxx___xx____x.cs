/*
 * Implements a command that deletes a brain's local copy, but only while the brain's state is
 * Synced or Local. Execution first checks a lookup keyed by the brain's id and, if it returns any
 * items, shows a message and stops. Otherwise it asks for confirmation and compares the dialog's
 * result with a localized text. The deletion then runs on a background task between the start and
 * end of an operation token: it removes a file on disk, then passes the brain's id and name to a
 * call made inside a scope opened on a resolved manager.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using WelreLio.______x__x________xxxx__x.___xx__x___xx__xxx____;
using WelreLio._xxx_____xx_x_x_xx__x;

namespace WelreLio.__x_xxxx____xx_xxx_xx.___x__xxxxxx__xx_____ {
    [___xx__xxxxx_xxxx_x___xx("Brain.DeleteLocalBrain")]
    public class __x_x_x__xxxxx___xx____x : _x__xxxx____xxxx_x_xx__x {
        public override bool ___xx____xx_x___xxxx_x_ => false;

        public override bool ___xx_xx_xx_x_x__x____xx => false;

        public override bool ____xx__x_x_xxxxx_xxxx(____x______x__xx__x__x context) {
            // Both conditions must hold: the inherited flag must be true and the brain must be in
            // one of the two listed states; every other state disables the command.
            return _x_x____xxxxxx_x__xxxxx_ &&
                   (_x___x_xx__xxx_x___xx__x.__xxx__xx__x_x_xx_x__xx_ == WelreLio.___x_xx_xx_xx_xx_x___x__._xx____xxxxx__x__xx____x.Synced ||
                    _x___x_xx__xxx_x___xx__x.__xxx__xx__x_x_xx_x__xx_ == WelreLio.___x_xx_xx_xx_xx_x___x__._xx____xxxxx__x__xx____x.Local);
        }

        protected override void _xx_____x__x__x_x_xx_x__(____x______x__xx__x__x context) {
            WelreLio.___x_xx_xx_xx_xx_x___x__.___xx_xxxxx__x____xx_xx brain = this._x___x_xx__xxx_x___xx__x;
            __xx_x___xx_xxx_x____x.__x_____x_xxxxx__xx__x.____xx___x_xx____x_x____();
            // A non-empty result for the brain's id blocks deletion entirely; the user only sees a
            // message and no dialog or background work follows.
            if (__xx_x___xx_xxx_x____x.__x_x_____x_x_xxx__x___x._xxx_x_______x_xx_x_(brain._x_xx___x_xx_x_xxx___xx)
                    .Count() >
                0) {
                __xx_x___xx_xxx_x____x.___x_x__x_x__xx____.___xx__x____xx_xx__x__(
                    _xxxxx__xxxxxxx_xx____xx
                        .GetText(Decode("", "\u0008¶:×Uy]"), 0, false),
                    _xxxxx__xxxxxxx_xx____xx
                        .GetText(Decode("GcptpA\u0003p^.,$2\u001c\u0017\r\u001a\u0014¯Êý÷ôÊâÜì³¢",
                            "à\u0001\u00ads\u000bí"), 0, false));
                return;
            }

            var confirmDeleteDialog = new __xx_xx_xxx_xxxx___xx_(brain._xxxx_x_x_xx_xxx_x_xx_xx, false);
            // Only an exact match between the dialog's returned value and this localized text
            // counts as confirmation; any other result, including closing the dialog, leaves the
            // brain untouched.
            if (confirmDeleteDialog._xxxx____xx___xxx_xx__xx(_xx__x_x_xx__xxx_x_xx_) ==
                _xxxxx__xxxxxxx_xx____xx
                    .GetText(Decode("E{ahLD\u001F|Z*( >", ""), 0, false)) {
                // The work runs off the calling thread, and EnableExceptionLogging wraps the task
                // so that a failure inside it is logged rather than silently dropped.
                __x___x___xx__x_x_xxxxx._xxxxxxxx_x__xx_xx__xxx_
                    .EnableExceptionLogging(Task.Run(() =>
                    {
                        // The Guid returned here is passed back at the end of the lambda to close
                        // the same operation, so the start and end calls must stay paired.
                        Guid operation = __xx_x___xx_xxx_x____x.___xx_____xx__x__xxx_xxx.__x_x__xx________x__xxx(
                            _xxxxx__xxxxxxx_xx____xx
                                .GetText(Decode("", "\u001Fùk{70*\\°~\u0008"), 0, false));
                        string path = __xx_x___xx_xxx_x____x
                            .__xxxx_x_xx_xx__xxx_____.__x__xx_____x_xx___xx__(brain._xxx_xx__xxxxxx_xx_xx_xx,
                                false);
                        // The existence check makes the deletion a no-op when the file is already
                        // gone, instead of relying on File.Delete's behaviour for a missing path.
                        if (System.IO.File.Exists(path)) {
                            System.IO.File.Delete(path);
                        }

                        var brainManager =
                            __xx_x___xx_xxx_x____x.____xx_x___xxxxx_x_x___
                                ._xx___xxxx_x___x__xx_x_<WelreLio.___x_xx_xx_xx_xx_x___x__._x_xxx_x_x_xxx__x_x_xx>();
                        // The scope is opened with a null tuple and disposed by using, so the
                        // following call always runs inside it and the scope closes even if that
                        // call throws.
                        using (brainManager.___xx_x_x__x_xx_xx_xxxx_((Tuple<Guid, Guid>)null)) {
                            __xx_x___xx_xxx_x____x._x_x_xx__xxx_x_x__xx_xx_._xx___xx___x_xx_xxx__xxx(
                                    brain._x_xx___x_xx_x_xxx___xx,
                                    brain._xxxx_x_x_xx_xxx_x_xx_xx,
                                    brainManager,
                                    true);
                        }

                        __xx_x___xx_xxx_x____x.___xx_____xx__x__xxx_xxx
                            .___xx_x_xx___xx_xx_xxxxx(operation);
                    }));
            }
        }

        /// <summary>
        /// Reverses a character-wise XOR: seed is the sum of the first four key characters cast to
        /// char, and character i is XORed with (seed + i * 7) % 255. For a seed of 250, i = 0 uses
        /// 250, i = 1 uses 257 % 255 = 2. Applying it twice with the same key restores the input.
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
