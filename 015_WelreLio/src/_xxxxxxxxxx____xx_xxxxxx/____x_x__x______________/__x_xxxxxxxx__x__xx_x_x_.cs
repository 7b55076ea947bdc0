/*
 * Copy variant of the shared attachment-transfer command: its constructor sets transferMode to
 * Copy, which drives the wording and transfer behaviour.
 */
using WelreLio.____xx__x__x__x__x;

namespace WelreLio._xxxxxxxxxx____xx_xxxxxx.____x_x__x______________
{
    [__x__x___xxx__xxxx_xx___("Attachment.CopySelectionAttachmentsIntoBrain")]
    public class __x_xxxxxxxx__x__xx_x_x_ : ____xxxx_x_x_x_x___xx_
    {
        public __x_xxxxxxxx__x__xx_x_x_()
        {
            transferMode = __x_xxxxxx_xxxx___x___._x____xx___x_x__x___.Copy;
        }
    }
}
