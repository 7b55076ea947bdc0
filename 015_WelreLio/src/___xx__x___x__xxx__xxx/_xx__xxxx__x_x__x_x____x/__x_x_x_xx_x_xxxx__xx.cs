/*
 * Command registered under the "Thought.DuplicateThought" key. One boolean override decides
 * availability from the note-generation state, two inherited flags and the current thought's kind,
 * and the other override just repeats that decision. Running it passes a one-element Guid list
 * with the current thought's Id to the concrete context, hands the returned item to two further
 * calls, and then posts a localized success notification. Failures are logged and shown to the
 * user as an error, not rethrown. Every text key goes through the private XOR routine before
 * localization or logger lookup.
 */
using System;
using System.Collections.Generic;
using WelreLio.___x__xx_xxx__x__xx_xx_;
using WelreLio._x_x___xxx_xx___xxx__x_;
using WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_;
using WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x;
using WelreLio;

namespace WelreLio.___xx__x___x__xxx__xxx._xx__xxxx__x_x__x_x____x
{
    [___x_________xxxx______x("Thought.DuplicateThought")]
    public class __x_x_x_xx_x_xxxx__xx : _x___xx_x_xx__xxx___xx_x
    {
        /// <summary>
        /// Returns false in any of these cases: note generation is running or awaiting
        /// confirmation, either inherited flag is false, or the current thought has one of two
        /// excluded kinds. Every other case returns true.
        /// </summary>
        public override bool _xx_x_xx_____xx_x__xxx_x(_x__x__x__xxxx__x_x__xx _xx___x____x__x____x_x_)
        {
            // The generation state is tested first, so nothing else is read while notes are being
            // generated or confirmed.
            if (__x_xxxxxxxx___x_x_xx_xx.IsNoteGenerationInProgress || __x_xxxxxxxx___x_x_xx_xx.IsNoteGenerationPendingConfirmation)
            {
                return false;
            }
            if (!_xx__xx___xxxx_x_______ || !____xxxx_____x_xx___xxx_)
            {
                return false;
            }
            // The current item is viewed as a thought only so that its Kind can be compared. The
            // two kinds tested next are the only ones rejected.
            var thought = __________x___xx_xx___x as ___xxx_x_____xxxxx_xxx_;
            if (thought.Kind == __xxxx_xx___xxxx_xxxxx__._xxx_xxxxxxx__)
            {
                return false;
            }
            if (thought.Kind == __xxxx_xx___xxxx_xxxxx__._xxx_xxxxx_)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Delegates to the check above with the same argument, so the two answers always agree for
        /// this command.
        /// </summary>
        public override bool ___x_x___xxxx__xxx_____(_x__x__x__xxxx__x_x__xx ___xx___x__x__xx___xx___)
        {
            if (!_xx_x_xx_____xx_x__xxx_x(___xx___x__x__xx___xx___))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The decoded key has the inherited suffix appended before lookup. The 0 and false
        /// arguments pass to GetText unchanged.
        /// </summary>
        public override string ___xxxx_xx____xx_xxxxx_x(_x__x__x__xxxx__x_x__xx ____xx_____x__xxx_x___xx)
        {
            return _x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(_xx_x___x____x__x_xxx__("ÕòÉÆÓ×¤é", "5±ùµ'ÔøM\u007F!\u00AD") + __x______x_x_xx__x_____, 0, false);
        }

        /// <summary>
        /// Builds the seed by adding the first four characters of the key and casting the sum to
        /// char, so a key shorter than four characters makes the indexing throw. Each character i
        /// of the input is then XORed with (seed + 7*i) % 255. For example, with seed 300 and i = 3
        /// the mask is 321 % 255 = 66. Running the routine again with the same key restores the
        /// input.
        /// </summary>
        private static string _xx_x___x____x__x_xxx__(string _x_x__x_________x__x____, string __xxxx_xxxx_xx___xx__x_x)
        {
            char seed = (char)(__xxxx_xxxx_xx___xx__x_x[0] +
                               __xxxx_xxxx_xx___xx__x_x[1] +
                               __xxxx_xxxx_xx___xx__x_x[2] +
                               __xxxx_xxxx_xx___xx__x_x[3]);
            char[] chars = _x_x__x_________x__x____.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // Because % binds tighter than ^, the modulo applies to the mask and never to the
                // XOR result.
                chars[i] = (char)(chars[i] ^ (seed + (i * 7)) % 255);
            }

            return new string(chars);
        }

        protected override void ___x_xxxxx_xxx__x_xx_xx_(_x__x__x__xxxx__x_x__xx _x___x_x__xx__xx_____xx_)
        {
            try
            {
                // A direct cast is used here, unlike the `as` cast in the availability check.
                var thought = (___xxx_x_____xxxxx_xxx_)__________x___xx_xx___x;
                // The context is cast to its concrete type and given a new list that holds only
                // the thought's Id, together with true. Only the Item of the result is kept.
                var netThought = ((__xx__xxx__xx__xxx)_xx_xx___xx_x_______x__x)._xxxx___xx_xx_xx_xx_x_xx(new List<Guid>()
                {((_xx_x_x_xxxx__x_______x)thought).Id}, true).Item;

                // The returned item is handed on first. The second call then receives the current
                // item and a value derived from the returned item. The notification is built only
                // after both calls return.
                __x____xx___x__x_xx__xx_._xx____x__xx__x__xx_xxx_(netThought);
                __x_xxx__x_xx_xxx__xx_x_.___________xx___xx_xx_xx(__________x___xx_xx___x, netThought._xx__xxxxxxx___xx_x_(), true);

                // The notification combines localized decoded text, two values read from the
                // concrete context, and the Success and None members.
                var notification = _xx_xx_x_x_x__x_x_xxxxx_._x__xxx_x__xx_x__xx__x__(
                    _x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(_xx_x___x____x__x_xxx__("÷¤»¼·º\u0081Å·\u009Dh|!RhTG[Z!3+\u00014\u000C\u001F\u0016\u0010\u000B", "°D}Hq\u0087Ë°¨\u0011\u0092N¼"), 0, false),
                    ((__xx__xxx__xx__xxx)_xx_xx___xx_x_______x__x).____x____x_xx_xx_x_xxx__,
                    ((__xx__xxx__xx__xxx)_xx_xx___xx_x_______x__x)._x_x_xxx_x__xxxx__x____._xx_xx_xxx__x___x__xx_xx,
                    _xx_xx_x_x_x__x_x_xxxxx_.____xxx_x__xx__xxx_xxx_.Success,
                    _xxxx_xx__xx_xx__xx__xx_.None);

                _xx_____xx_xxxx_xx__xxx_._xxxx_xx___x__x__x__x__._xx_____xx__xx_xx__xxxxx(notification);
            }
            catch (Exception ex)
            {
                // Any exception from the steps above lands here. It is formatted into a log
                // message, and the number 54 is passed alongside it.
                __x_x_x_xxx__x_xxxxx_xx_.________x_xxx___x__xxxxx(_____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(_xx_x___x____x__x_xxx__("", "\u0017õÕ÷U"), new object[] { ex }), 54);

                // The user sees localized error text together with ex.Message. The exception is
                // swallowed after that.
                _xx_____xx_xxxx_xx__xxx_._xxxx_xx___x__x__x__x__._x______xx_xxx_x__x(_x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(_xx_x___x____x__x_xxx__("lM\\E\\#.|\u001C\u0004\u000E\u001A[?ìúèÌ÷ÉØÓÓ¶\u008C¢¥±\u0097", "Dñ¶4gfw'x>"), 0, false), ex.Message);
            }
        }

        /// <summary>
        /// A single static logger for the type, named by a string produced with the same XOR
        /// routine.
        /// </summary>
        private static readonly ILogger __x_x_x_xxx__x_xxxxx_xx_ = _x_xxxx_xxxxxxxxx_x__x_x.GetLogger(_xx_x___x____x__x_xxx__("sFP~1+86q\"\u0008\u0007\u0010öæà¹ÝÊÁÞÛ¯¬¼ø\u0099\u0091\u009B\u009E\u0090bi{sILDG^(3\r:1\u000E\u000B\u001F\u001C", "KÁ0é¿®ç³\u0016"));
    }
}
