/*
 * Hands each attachment in _x_x_____x_x_x_xx__x_xxx over to ____xx__x_x__x_xx__xxx__ together with
 * _x__x_xx___x____x__xxxx, and passes the last returned action on when _x_x______xx_xxxxxxx_x is
 * set. Path and location are chosen from the attachment's kind, so the kind decides whether the
 * file counts as external or internal. Both text overrides look up strings keyed by the attachment
 * count.
 */
using WelreLio;
using static WelreLio._xx__x_x__xx_x___x_xx_.__xxxxxxxx_x_x____x_xxx;
using System;
namespace WelreLio.___x__xx_xx____x___x_xx_.Attachments
{
    [___x_x_x__x_xxx__xxxxxx_("Attachment.MoveFromInboxToActionItem")]
    public class MoveFromInboxToActionItem : __xxx_x____xx_x_x_x___x_
    {
        public override string ___xx_x__xx_xxxx_xx_(______x____x___xxx_x_ context)
        {
            // The key depends on how many attachments are listed, so one attachment and several
            // can get different text; the single substitution comes from _x__x_xx___x____x__xxxx.
            return _x__x_x___________x____x(__x__xxxx_x____xxx_x__x_(_x_x_____x_x_x_xx__x_xxx.Count, null), new string[] { __xxx_x____xx_x_x_x___x_._x__x_xx___x____x__xxxx.__x_xx__x____xx_xxx__x_ });
        }
        public override string ___x__x_____xxx_x___x__x(______x____x___xxx_x_ context)
        {
            // Uses the same count-based key as the method above, but passes 1 and false instead of
            // a substitution array.
            return _x__x_x___________x____x(__x__xxxx_x____xxx_x__x_(_x_x_____x_x_x_xx__x_xxx.Count, null), 1, false);
        }
        public override bool ______x_xx____xx__x__xx_(______x____x___xxx_x_ context)
        {
            return __xxx_x____xx_x_x_x___x_._xxxx___xxxx___xxxx_x;
        }
        public override bool _xx___xxx___x__x_x_xx(______x____x___xxx_x_ context)
        {
            return __xxx_x____xx_x_x_x___x_._x_x_x_xx__xx_x_xx_x___;
        }
        /// <summary>
        /// Extends the base value with a fixed suffix produced by Decode.
        /// </summary>
        public override string _x__xx_x_x_x__xxxx___x { get { return base._x__xx_x_x_x__xxxx___x + Decode("", "j\u0015Q\u0014;Û"); } }
        protected override void _x__x_x___xx___x_x__x_x_(______x____x___xxx_x_ context)
        {
            // Holds only the action returned for the last attachment; it stays null when the list
            // is empty, which skips the final call.
            _xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__x__xxx_x_x_x_xx_xxxx_x action = null;
            foreach (_xx__x_x__xx_x___x_xx_.____x____x_xxxxxxxxx_xx attachment in _x_x_____x_x_x_xx__x_xxx)
            {
                string path; _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_xxx_xxx____xx_x__xxx location;
                // Fills path and location for every attachment, but each branch below that does
                // not throw replaces both values.
                __x__x_x_x_x__x_________(attachment, true, out path, out location);
                // Mail and AttachmentThought kinds use _xxxx__x__x_x_xx_x_x____ as an external
                // file.
                if (attachment.___x___x_x___x____xxxxx == _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__x__xx__x__x_x_x_x_x_.Mail || attachment.___x___x_x___x____xxxxx == _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__x__xx__x__x_x_x_x_x_.AttachmentThought)
                {
                    path = attachment._xxxx__x__x_x_xx_x_x____;
                    location = _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_xxx_xxx____xx_x__xxx.ExternalFile;
                }
                else if (attachment.___x___x_x___x____xxxxx == _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__x__xx__x__x_x_x_x_x_.NoteAttachment)
                {
                    // NoteAttachment uses __xxx_xxxx__x____ as an internal file.
                    path = attachment.__xxx_xxxx__x____;
                    location = _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_xxx_xxx____xx_x__xxx.InternalFile;
                }
                else
                {
                    // Any other kind throws with the kind appended and ends the loop; attachments
                    // earlier in the list have already been handed over by then.
                    throw new Exception(Decode("", "\u008B¾\tñ\u0081¦") + $"{attachment.___x___x_x___x____xxxxx}");
                }
                action = ((___x___________xx_x_xx._x____x_xx_____xx_xx_x_)__x_xx__xx_x_xx_x_x__xx._xxx__xx____x_______x_).____xx__x_x__x_xx__xxx__(attachment._x_x__x_____xx_x_____, __xxx_x____xx_x_x_x___x_._x__x_xx___x____x__xxxx, location, ___x___________xx_x_xx.________x_xx_x_x_x__x__x.Default, false, path);
            }
            if (action != null && _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._x_x______xx_xxxxxxx_x)
            {
                __x_xx__xx_x_xx_x_x__xx._x_xxxx_x___x_x_xxxx_x._x____xx_xx_xx__xxx_(action);
            }
        }
        /// <summary>
        /// The key's first four characters are summed into a char seed, so the sum wraps at 65536
        /// and later characters play no part. Each text character is XORed with (seed + 7 × index)
        /// mod 255, because % binds tighter than ^. For index 3 the mask is (seed + 21) % 255,
        /// always between 0 and 254.
        /// </summary>
        private static string Decode(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] buf = text.ToCharArray();
            for (int i = 0; i < buf.Length; i++)
                buf[i] = (char)(buf[i] ^ (seed + i * 7) % 255);
            return new string(buf);
        }
    }
}
