/*
 * Command that makes each attachment in the selection a child of the shared target item, using the
 * helper's default name and kind for every attachment. Label and tooltip text are keyed by the
 * selection count. Availability and enablement mirror two static flags on the base class. After
 * the loop, the final result goes to a follow-up step when it is non-null and a global flag is
 * set.
 */
using System;
using WelreLio.____xx__x__x__x__x;
using WelreLio._x_x___x_xx_xx_xx______x;

namespace WelreLio._xxxxxxxxxx____xx_xxxxxx.____x_x__x______________
{
    [__x__x___xxx__xxxx_xx___("Attachment.MoveFromInboxToChild")]
    public class _x___xx___xxx_____x_x_xx : ___xx_x_x__x__x_xx_____x
    {
        public override string _xxx_x__________xx_xx(___xx__x__xxx_xx_xx___xx context)
        {
            return _x__x__x_xx_x__x_x.GetText(__xxx__xx_xx___xxxx__xx_(_xx_x_xxxx___xxxx__xx__x.Count, null), 0, false);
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

        protected override void __xx__x_xx_xx_x__x____x_(___xx__x__xxx_xx_xx___xx context)
        {
            _x_xx__x______xx__xxx_.__x___x_xx_x_xxx_xx_xxx result = null;
            // The parent id is read once before the loop, so every attachment is placed under the
            // same parent.
            Guid parentId = ___xx_x_x__x__x_xx_____x._xx__xx_xx_x___x______xx.Id;

            foreach (___xxxx____xx__x____x_x_ attachment in _xx_x_xxxx___xxxx__xx__x)
            {
                string name;
                __x_xxxxxx_xxxx___x___._x_xxx_x__x_x___xx__xx_x attachmentKind;
                __x_____xxxx___xx_xx_xxx(attachment, true, out name, out attachmentKind);

                // There is no branching on link type, so every attachment goes through with the
                // helper's name and kind. Only the final call's result is kept.
                result = ((__xxxxx_xxx__x_x_xxx_xxx)_xx__x_x__xxx__xxx_x_xxx._xx_x_xxx_x_xxxxx__x___).____xxx_xx___x_xxx_(attachmentKind, _x_xxxx_x__xx_x__x_xxxx_.______x__x_x_xxxxxx____xx_, attachment.__xx_xx___xxxx_xxx__x, name, false, parentId);
            }

            if (result != null && __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x___x_xxx_x_xx__xxxx_x_)
            {
                _xx__x_x__xxx__xxx_x_xxx._xxxx__x___x_____xx_xx._xxxx_xx___xxxx_xx___xx_(result);
            }
        }
    }
}
