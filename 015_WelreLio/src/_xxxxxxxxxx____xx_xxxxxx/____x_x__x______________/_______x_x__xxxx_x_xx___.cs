/*
 * Command that relinks each attachment in the current selection to the shared target item on the
 * base class. It picks each attachment's name and kind from its link type, then passes the last
 * result on to a follow-up step when a global flag allows it. Label and tooltip text are looked up
 * by the selection count. Availability and enablement simply mirror two static flags on the base
 * class.
 */
using System;
using WelreLio.____xx__x__x__x__x;
using WelreLio._x_x___x_xx_xx_xx______x;

namespace WelreLio._xxxxxxxxxx____xx_xxxxxx.____x_x__x______________
{
    [__x__x___xxx__xxxx_xx___("Attachment.MoveFromInboxToActionItem")]
    public class _______x_x__xxxx_x_xx___ : ___xx_x_x__x__x_xx_____x
    {
        public override string _xxx_x__________xx_xx(___xx__x__xxx_xx_xx___xx context)
        {
            // The text key depends on the attachment count, and the target's property fills the
            // text's single placeholder.
            return _x__x__x_xx_x__x_x.GetText(__xxx__xx_xx___xxxx__xx_(_xx_x_xxxx___xxxx__xx__x.Count, null), new string[] { ___xx_x_x__x__x_xx_____x._xx__xx_xx_x___x______xx.____xxxx____xx___x_xxx_x });
        }

        public override string ___x_xx_xx_x__xx_xxx_(___xx__x__xxx_xx_xx___xx context)
        {
            return _x__x__x_xx_x__x_x.GetText(__xxx__xx_xx___xxxx__xx_(_xx_x_xxxx___xxxx__xx__x.Count, null), 1, false);
        }

        public override bool _x_xx_x__xx_x__xxx___x_(___xx__x__xxx_xx_xx___xx context)
        {
            return ___xx_x_x__x__x_xx_____x._xxx_x__x_xx_xx_xxx;
        }

        public override bool __x_xxxx__x__xxx_x_(___xx__x__xxx_xx_xx___xx context)
        {
            return ___xx_x_x__x__x_xx_____x._____x_x___xx____x__x_;
        }

        public override string _x___xx_xxxxxxxxx_xx____
        {
            get
            {
                return base._x___xx_xxxxxxxxx_xx____ + Unscramble("Ac\u007F|vHJ", "");
            }
        }

        protected override void __xx__x_xx_xx_x__x____x_(___xx__x__xxx_xx_xx___xx context)
        {
            // This is reassigned on every pass, so only the final call's return reaches the
            // follow-up step. With an empty selection it stays null and nothing follows.
            _x_xx__x______xx__xxx_.__x___x_xx_x_xxx_xx_xxx result = null;

            foreach (___xxxx____xx__x____x_x_ attachment in _xx_x_xxxx___xxxx__xx__x)
            {
                string name;
                __x_xxxxxx_xxxx___x___._x_xxx_x__x_x___xx__xx_x attachmentKind;
                // The helper's name and kind are only defaults; the link-type branches below
                // replace them for the three accepted types.
                __x_____xxxx___xx_xx_xxx(attachment, true, out name, out attachmentKind);

                if (attachment.___xx_x__xxxx__x_x_____x == __x_xxxxxx_xxxx___x___.__xxxx_x__x_xxx_x_____x_.____x____xxx___x__x_x_ ||
                    attachment.___xx_x__xxxx__x_x_____x == __x_xxxxxx_xxxx___x___.__xxxx_x__x_xxx_x_____x_.__x_x__x_x_x__________x)
                {
                    name = attachment.__x____xxx___xxxxx_xx__x;
                    attachmentKind = __x_xxxxxx_xxxx___x___._x_xxx_x__x_x___xx__xx_x.External;
                }
                else if (attachment.___xx_x__xxxx__x_x_____x == __x_xxxxxx_xxxx___x___.__xxxx_x__x_xxx_x_____x_.__x_x__x_x_x__xxx__xx)
                {
                    name = attachment._x_xx_xxxxx__xxxx_xx_xx_;
                    attachmentKind = __x_xxxxxx_xxxx___x___._x_xxx_x__x_x___xx__xx_x.____xxx_;
                }
                else
                {
                    // Any other link type aborts the whole loop. Attachments after it are not
                    // processed, while earlier ones have already been relinked.
                    throw new Exception(Unscramble("ï¯\u00AD·¦¸\u0087\u009F\u0097\u009D!i{b|GC_\\.3n!%\u0013\u000FKX", "yìcðÃÐ¢") + $"{attachment.___xx_x__xxxx__x_x_____x}");
                }

                result = ((__xxxxx_xxx__x_x_xxx_xxx)_xx__x_x__xxx__xxx_x_xxx._xx_x_xxx_x_xxxxx__x___).____xx__xxx_x__xx_x_x_x(attachment.__xx_xx___xxxx_xxx__x, ___xx_x_x__x__x_xx_____x._xx__xx_xx_x___x______xx, attachmentKind, _x_xxxx_x__xx_x__x_xxxx_.______x__x_x_xxxxxx____xx_, false, name);
            }

            if (result != null && __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x___x_xxx_x_xx__xxxx_x_)
            {
                // This runs at most once, with the final result only, and only when the global
                // flag is set.
                _xx__x_x__xxx__xxx_x_xxx._xxxx__x___x_____xx_xx._xxxx_xx___xxxx_xx___xx_(result);
            }
        }
        /// <summary>
        /// Each character is XORed with (key sum + 7·i) mod 255, so applying it twice with the same
        /// key restores the text. The key must have at least four characters. For example, with a
        /// key sum of 100 the character at index 2 is XORed with 114.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            char num = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ ((num + i * 7) % 255));
            }
            return new string(array);
        }
    }
}
