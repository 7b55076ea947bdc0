using System.Collections.Generic;
using WelreLio.____xx__x__x__x__x;
using WelreLio._x_x___x_xx_xx_xx______x;

namespace WelreLio._xxxxxxxxxx____xx_xxxxxx.____x_x__x______________
{
    [__x__x___xxx__xxxx_xx___("Attachment.MoveSelectionFromInboxToChild")]
    public class MoveSelectionFromInboxToChild : ___xx_x_x__x__x_xx_____x
    {
        public override bool _x_xx_x__xx_x__xxx___x_(___xx__x__xxx_xx_xx___xx context)
        {
            return __x_xxxx__x__xxx_x_(context) && ___xx_x_x__x__x_xx_____x._xxx_x__x_xx_xx_xxx;
        }

        public override bool __x_xxxx__x__xxx_x_(___xx__x__xxx_xx_xx___xx context)
        {
            return ___xx_x_x__x__x_xx_____x._____x_x___xx____x__x_ && _xx_x_xxxx___xxxx__xx__x.Count > 1;
        }

        protected override void __xx__x_xx_xx_x__x____x_(___xx__x__xxx_xx_xx___xx context)
        {
            List<___xxxx____xx__x____x_x_> attachments = _xx_x_xxxx___xxxx__xx__x;
            // Get the first selection as our target...
            _xxxxx_x____x__xx___._x_xx_______x___x_xx__xx(__x_xxxxxx_xxxx___x___._______x___x_xx____x_x_.___x_xx___xxx___xxxx__, __x_xxxxxx_xxxx___x___._xxx_x_xx__x__xxx____x_._______xxx___x_x_, true, selection =>
            {
                __x_xxxxxx_xxxx___x___.___x______x_xx__x__x__ target = selection.Count > 0 ? selection[0] : null;
                if (target != null)
                {
                    foreach (___xxxx____xx__x____x_x_ attachment in attachments)
                    {
                        string name;
                        __x_xxxxxx_xxxx___x___._x_xxx_x__x_x___xx__xx_x attachmentKind;
                        __x_____xxxx___xx_xx_xxx(attachment, true, out name, out attachmentKind);
                        ((__xxxxx_xxx__x_x_xxx_xxx)_xx__x_x__xxx__xxx_x_xxx._xx_x_xxx_x_xxxxx__x___).____xx__xxx_x__xx_x_x_x(attachment.__xx_xx___xxxx_xxx__x, target, attachmentKind, _x_xxxx_x__xx_x__x_xxxx_.______x__x_x_xxxxxx____xx_, false, name);
                    }
                }
            });
        }
    }
}
