/*
 * Variant of EditLocationCommand under "Attachment.EditLocationToolbar": it keeps the base
 * execution, makes the first predicate always true, moves the one-Attachment-item condition into
 * the second predicate and fixes two boolean properties to false.
 */
using WelreLio._xxx_____xx_x_x_xx__x;

namespace WelreLio.__x_xxxx____xx_xxx_xx.___x__xxxxxx__xx_____
{
    [___xx__xxxxx_xxxx_x___xx("Attachment.EditLocationToolbar")]
    public class EditLocationToolbarCommand : EditLocationCommand
    {
        public override bool ___x__xxx__xxxxxx_____x(____x______x__xx__x__x context)
        {
            // Unlike the base class, this never depends on the selection.
            return true;
        }

        public override bool ____xx__x_x_xxxxx_xxxx(____x______x__xx__x__x context)
        {
            return _x__xx_xxxx_x___xx_x_x__ && _xx__x____x__x___x__xxx.Count == 1 && _xx__x____x__x___x__xxx[0].__x__xx______xxxxxx__x__ == __xxx_xx_x____x_xxxx__x_.____x_x_xx_xx_xxx___x__x.
                                                                                                                                                Attachment;
        }

        public override bool ___xx____xx_x___xxxx_x_ => false;

        public override bool ___xx_xx_xx_x_x__x____xx => false;
    }
}
