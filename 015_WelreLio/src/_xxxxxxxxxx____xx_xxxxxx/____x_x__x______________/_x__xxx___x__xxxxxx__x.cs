/*
 * Move variant of the shared attachment-transfer command: its constructor sets transferMode to
 * Move, which drives the wording and transfer behaviour.
 */
using WelreLio.____xx__x__x__x__x;

namespace WelreLio._xxxxxxxxxx____xx_xxxxxx.____x_x__x______________
{
    [__x__x___xxx__xxxx_xx___("Attachment.MoveSelectionAttachmentsIntoBrain")]
    public class _x__xxx___x__xxxxxx__x : ____xxxx_x_x_x_x___xx_
    {
        public _x__xxx___x__xxxxxx__x()
        {
            transferMode = __x_xxxxxx_xxxx___x___._x____xx___x_x__x___.Move;
        }
    }
}
