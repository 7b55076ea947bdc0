/*
 * Defines an options panel that passes its owner to the base class and overrides a string property
 * with a static lookup.
 */
using Xwt;
using Xwt.Drawing;
using WelreLio.Core;
using WelreLio.Framework.TBTasks;
using AIDream;
using Base;
using Ixlerio;
using WelreLio;

namespace WelreLio.drasaren
{
    public class PromptOptionsPanel : ____xxxxxx_x__x___xx_x__
    {
        protected override string ____xxx_xx_x_xxx__xx => _____x____x_x_x___xx__._____x_xx__xx__x_(WelreLio._x________peltenex__xxxx_._________xx________x_x_x_);

        public PromptOptionsPanel(__xxx_x___xx___peltenex__ owner)
            : base(owner)
        {
            // The constructor makes the control provided by the base class sensitive and clears
            // its left and right margins to zero.
            _xxxx_____xxx____xx____.Sensitive = true;
            _xxxx_____xxx____xx____.MarginLeft = 0.0;
            _xxxx_____xxx____xx____.MarginRight = 0.0;
        }
    }
}
