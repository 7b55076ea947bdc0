/*
 * Runs a command that either reports a message when a sequence taken from the brain is non-empty,
 * or goes on to deletion when a call's result equals a given text. Deletion runs as a background
 * task. It deletes the brain's file, then runs one call inside a using block with a resolved
 * instance. The task is framed by a Guid obtained at its start and passed to a closing call at its
 * end. Stored texts go through DecodeText and then GetText.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using WelreLio.__xx__x___x_xxxx____x_x;
using WelreLio.__xxxx_x__xx_x_xx_x_x___;
using WelreLio.____x___xxxxx_x_xx_xxxx;

namespace WelreLio._xx__xxx_x__x__xxx_xx_xx._x_x_____x__________x_x_
{
    [_xx_xxxx_x__x_x______xx_("Brain.DeleteLocalBrain")]
    public class _x_____x_xxxxx_xx___xxxx : _x_x___x__xx____xxxxx__x
    {
        protected override void _x______x_x________xx_(___xxxxx____x_____xxx__x parameter)
        {
            // The field is copied into a local once, so the background task captures this value
            // instead of re-reading the field later.
            ___x_xx__x_xx_x__xx____ brain = _xxx__xx__x___xx_xx_x_xx;
            // Enumerable.Count walks the whole sequence; a single element is enough to take the
            // message branch, and nothing is deleted.
            if (Enumerable.Count(__x____x__x_xx_xxxx_xxx.
                    _xxxxx__xx__xx_xx__x_x_x.
                    __xxxx___xx_xxx_x_x_x__x(
                        brain.
                        _x___x__x___xx__x____x_))
                 > 0)
            {
                __x____x__x_xx_xxxx_xxx.
                    __xxxx_x_xxx_xxxx____x_.
                    _xx_xx_x_xxx_x__x_xx__x(
                        _x_xxxx____xxx_x__x_x__x.GetText(
                            DecodeText("(\u001A\u001Bíçè¸ÙÁÇ×Í¥\u0085¼´µ\u008DÄ¥\u0091tkk", ""), 0, false),
                        _x_xxxx____xxx_x__x_x__x.GetText(
                            DecodeText("XJK]WXh\t17\u0007\u001D\u00155\u000Cäåý´ãÚÎßÓ\u008D¥\u0087ª\u0085", "\u0094dÒPþ³V\nß"), 0, false));
            }
            else
            {
                _xxxxx_x____xx_x______x_ s = new _xxxxx_x____xx_x______x_(brain.
                    _xxx____x_x__xxxx___xx, false);
                // Deletion starts only when the call returns exactly the text obtained below; any
                // other result ends the command with no change.
                if (s.__x_x_x_xx_x_____xx__x_x(
                    ________x__x_x_x_xx__x_.
                    __xxx___xx__x__x_xx_____) ==
                    _x_xxxx____xxx_x__x_x__x.GetText(
                        DecodeText("", ""), 0, false))
                {
                    // The work runs on the thread pool and is not awaited, so the command returns
                    // before the file is gone.
                    ____xxx_xx_____xx.EnableExceptionLogging(Task.Run(() =>
                    {
                        // The Guid obtained here is passed to the closing call at the end of the
                        // task; if any step in between throws, that call is not reached.
                        Guid nsUri = __x____x__x_xx_xxxx_xxx.
                            __xx____xx_x_x____xxx_x.
                            ________x__xxx_xxxxx__xx(
                                _x_xxxx____xxx_x__x_x__x.GetText(
                                    DecodeText("ÝÉÆÂÚÛí\u008E´´º\u0092\u0088¶\u0089bc\u007F6KOYX^", "Õä6¨pl~"), 0, false));
                        String path =
                            __x____x__x_xx_xxxx_xxx.
                            _x__x_xxxxx__xx_x__x___x.
                            __x_x_xxx___xxxxxx_x(
                            brain.
                                ___xxxxxxx_xx_x__x__x_xx
                            );

                        // File.Exists is false for a null path or a missing directory, so this
                        // guard also keeps File.Delete from throwing in those cases.
                        if (File.Exists(path))
                            File.Delete(path);
                        _xx_____xx____x___xx X =
                            __x____x__x_xx_xxxx_xxx.
                            _xxxxx__xx_x___x_xxx__x_.
                            _x__x_xxxxx___x_x__xx_xx<_xx_____xx____x___xx>();
                        using (X.
                            __xxxx_xxx__x_xxx__xx_xx((Tuple<Guid, Guid>)null))
                        {
                            __x____x__x_xx_xxxx_xxx.
                                ________x__xx_x_xx__xx_.
                                _x_xxxxx_xx_xx__xxxxx_x_(
                                    brain.
                                        _x___x__x___xx__x____x_,
                                    brain.
                                        _xxx____x_x__xxxx___xx,
                                    X,
                                    true);
                        }
                        __x____x__x_xx_xxxx_xxx.
                            __xx____xx_x_x____xxx_x.
                            _xx_x_x_x__xxx_____x_x(nsUri);
                    }));
                }
            }
        }
        /// <summary>
        /// True only when the flag holds and the field's state equals one of the two listed enum
        /// values; any other state disables the command.
        /// </summary>
        public override bool ______xxxxxx_xx__x_xx__(___xxxxx____x_____xxx__x parameter)
        {
            return _x__x__x___xxx___x_x__ && (
                _xxx__xx__x___xx_xx_x_xx.____xx_____xx______x_ == ___x_x___xx___x_xxx_x___.__xxxxx_____x__xx_x__xx__ ||
                _xxx__xx__x___xx_xx_x_xx.____xx_____xx______x_ == ___x_x___xx___x_xxx_x___.__xx_xx_xx_xx____xx__);
        }
        public override bool _x__x_xxxxx_x__x_xx_xx_x => false;
        public override bool __xxxx___x____x__xxxx_ => false;

        /// <summary>
        /// The seed is the first four key characters summed into one char, so the key needs at
        /// least four characters. Each character is XORed with (seed + 7·i) % 255, because % binds
        /// tighter than ^; with seed 250, index 1 gives 257 % 255 = 2. The mask stays below 255, so
        /// only the low byte changes, and running the output through again with the same key
        /// restores the input.
        /// </summary>
        private static string DecodeText(string text, string key)
        {
            char x = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (x + i * 7) % 255);
            return new string(chars);
        }
    }
}
