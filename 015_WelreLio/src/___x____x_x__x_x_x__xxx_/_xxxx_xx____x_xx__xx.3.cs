/*
 * Feeds a thought's notes into the notes editor hosted in this VBox. The entry method takes one of
 * two paths. It passes the text from __xx___x______x___xxx_xx when no stored text is available or
 * useDefault is set. Otherwise it wraps the stored text in pieces from __x__x_xx_xxx___x__xx__ and
 * appends the thought's notes path. Both paths get the notes path from _xxx_x__xxxx_x__xxxx_x_,
 * which chooses its arguments by comparing the thought's BrainId. Static fields hold a logger, a
 * compiled regex and two dictionaries, all shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xwt;

namespace WelreLio.___x____x_x__x_x_x__xxx_
{
    /// <summary>
    /// Map the Thought to the notes editor
    /// </summary>
    public partial class _xxxx_xx____x_xx__xx : VBox, Ixlerio.Notes.IIxlerioNotesEditor
    {
        /// <summary>
        /// One logger for the class, looked up by the class name and shared by all instances.
        /// </summary>
        private static readonly WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.ILogger _x__xxx__x__xx_x = WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x._xx_x_x__xxx____x_x__.GetLogger(nameof(_xxxx_xx____x_xx__xx));

        /// <summary>
        /// A null thought is ignored. useDefault forces the first branch even when stored text
        /// exists.
        /// </summary>
        public void _xx_xx_____x__xxxxx_xxx_(WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx thought, bool useDefault)
        {
            if (thought == null)
                return;

            string storedText = "";
            // Stored text is read only when this flag is set; otherwise storedText stays empty and
            // the default branch runs.
            if (_xxxxx_x__x__xxx_xxx_x_x.__x__xx_xx_xx________xx._xxx__x_xx__x__x__x_)
            {
                storedText = _xxxxxx_x____x_x__xx._____xx_xxxx_x_x__xx__xx(_xxxxx_x__x__xxx_xxx_x_x.__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x, _xxxxx_x__x__xxx_xxx_x_x.__x__xx_xx_xx________xx._xx_x_x_x_xxx____xx_____, false);
            }

            // The non-short-circuit | evaluates both operands; neither has side effects here, so
            // the result is the same as with ||.
            if (string.IsNullOrEmpty(storedText) | useDefault)
            {
                #region Display Editor forDesktop Only

                bool handled;
                // The handled result is not read; the method returns right after this call either
                // way.
                _xxxxx_x__x__xxx_xxx_x_x.____xx_xx___xxx_x__xx_xx(__xx___x______x___xxx_xx(thought), out handled);
                #endregion

                return;
            }

            #region Display Editor forDesktop Only

            // The stored text sits between the first two pieces and the notes path between the
            // second and third, so the editor receives one concatenated string.
            _xxxxx_x__x__xxx_xxx_x_x.____xx_xx___xxx_x__xx_xx(__x__x_xx_xxx___x__xx__("a", "â\u0015Dý¼âúLP") + storedText + __x__x_xx_xxx___x__xx__("v\u001A", "\rüå;¾\u0084") + _xxx_x__xxxx_x__xxxx_x_(thought) + __x__x_xx_xxx___x__xx__("Ï", ""), out _);
            #endregion
        }

        public string __xx___x______x___xxx_xx(WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx thought)
        {
            // Same layout as the stored-text branch, except that the thought's property, passed
            // through __x___xx_____xxx_x with true, takes the place of the stored text.
            return __x__x_xx_xxx___x__xx__("H", "\u000BòNÆ\u008B6b\u00A0bË\u0012'Ô") + Ixlerio._x_x_xx__x__x_xxxxx___.____xxx_xx_____x_x_x_x__.__x___xx_____xxx_x(thought._xx___x_xx_xxx__xxx_xx__, true) + __x__x_xx_xxx___x__xx__("\u001Do", "^èÕ#\u0084«û¥òLoY9Èd") + _xxx_x__xxxx_x__xxxx_x_(thought) + __x__x_xx_xxx___x__xx__("\u001A", "ÚÇV:gz\tÝÇ1\u0096");
        }


        public string _xx______x_xxxxx___x_x_x(long size)
        {
            // Resolves INativeClientUtilities from the service container on every call and returns
            // its result for size unchanged.
            return _xxxxx_____x_xxxx___x.Services.__xxxxx_x_xx_x_x_x___<WelreLio._xx_xx_x__xx______x____x.INativeClientUtilities>().____x___x____xx_xxx_xx__(size);
        }

        private string _xxx_x__xxxx_x__xxxx_x_(WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx thought)
        {
            string notesPath;
            // The explicit cast throws InvalidCastException if thought is not of this derived
            // type.
            var brainThought = (WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__x_x_x_xx___x__xxx_xx)thought;
            // For the matching brain, null and false are passed; for any other brain, the value
            // derived from ___x__x_x_xxxxxxxx_x__xx and true are passed.
            if (brainThought.BrainId == ___x__x_x_xxxxxxxx_x__xx.____x_xxxx_____xxx_xxxx_)
            {
                notesPath = ___x__x_x_xxxxxxxx_x__xx._x__x__xxx_x__x_____xxx_(thought, null, false);
            }
            else
            {
                notesPath = ___x__x_x_xxxxxxxx_x__xx._x__x__xxx_x__x_____xxx_(thought, _x_x_x__xxx__x___x_x_.___x_x_____xx__xxx_xxx_x(___x__x_x_xxxxxxxx_x__xx), true);
            }

            return notesPath;
        }



        private static bool __x__xxx_xx_xxxx__xxxxx = false;
        private static readonly string _xx_________xxxxxxxxxxxx = __x__x_xx_xxx___x__xx__("8DZ,Û·£¬Á\u0088\u0083í\u0097\u0097\u0084\u0096äöÛ´ÛÞ¢)%O+\u000F\u0010q\u001Ax$a5\u0007\u001AP\u0012[&´¦«Ø\u008DáÏ\u0098Ú\u009E±å¥ò½ÝÙÂB'Wy2@pO\u000F?d\u000Bgs\\-^<à¥éËæ\u0090Ö\u009Fâðê÷\u0094ñ¥\u008BÜ\u009E]|?'a\nv\u001E\u0016['95\u0007M\u0004\u0014Z\u0017èíôÿÒô\u0080\u009Eæôæë\u0098Í¡\u008FØ\u009AYp*d\r|\u001E\u0018\u0005\u0002g\u00179r\00\u000FOÿ¤Ë§³\u009Cí\u009Eü\u00A0å©\u008B¦Ð\u0096ß¢1%6W0bJ\u001F_\u001D<z(q8Z\\A>«Ëõ¶ÄôË\u0086\u008C¸å\u008FôÉ\u0098\u0081\u0091\u0081riqj]B_QA7=5%\u0007\u000E\u0008\\", "y*÷È\u0080,$r\"2\u0007ð·");

        /// <summary>
        /// Built once when the type is initialized and shared by every instance;
        /// RegexOptions.Compiled spends startup time for faster matching.
        /// </summary>
        private static readonly Regex _xx_x_x________x_x__x_x_ = new Regex(_xx_________xxxxxxxxxxxx, RegexOptions.Compiled);
        /// <summary>
        /// Static map from a Guid and int pair to a DateTime and int pair, shared by all instances.
        /// </summary>
        private static Dictionary<Tuple<Guid, int>, Tuple<DateTime, int>> ___xxxx___x_x_xxx_x___x_ = new Dictionary<Tuple<Guid, int>, Tuple<DateTime, int>>();

        private static Dictionary<Guid, __xx_x__x_x____xx___x> __xxx_xx_xx__x__xxx__ = new Dictionary<Guid, __xx_x__x_x____xx___x>();
        #region Region for private members
        private static readonly string _xx_x__xx_xx_x_xxx__xxxx = __x__x_xx_xxx___x__xx__("", "<8_\u0096\u009A");


        private enum ____xx_x__xxxxx___x_x__
        {
            ___x_xxx_xx_x__x_x_,
            ____x_xx____xxx_xx_x_xxx,
            __xxx_x___x__xx__x_x__xx,
            _xxx_x__x__x__x____,
            _x___xx__x_x_x_xxxxx_xx_,
            __x_x_xx__x_xxx_xx__x__x,
        }

        /// <summary>
        /// Immutable record of an id and two floats, stamped with its UTC creation time in the
        /// constructor.
        /// </summary>
        private class _xx___x_x_____xxx_xxxx_x
        {

            public readonly Guid _xxx_x_x_xx__xxx___xxx_;

            public readonly float ____xx__xx__xx_xxxxxx__;

            public readonly float _xxxx_x_xx_xx_xx__x_;

            public readonly DateTime __xx_x___x_x____xxxxx_x;

            public _xx___x_x_____xxx_xxxx_x(Guid id, float first, float second)
            {
                __xx_x___x_x____xxxxx_x = DateTime.UtcNow;
                _xxx_x_x_xx__xxx___xxx_ = id;
                ____xx__xx__xx_xxxxxx__ = first;
                _xxxx_x_xx_xx_xx__x_ = second;
            }
        }


        internal enum _xx___xx___xxx______x__
        {
            __x___xxxx__xx___x____,
            _x_____xx___xx_xx_____x,
            ___x_xxxx_xx_____x_x__x_,
            _xxxxxx_xxxxxx_xx_x__x_
        #endregion
        }
    }
}
