using System;

namespace Ixlerio._xx_x_xx____x_xxxx___x_ 
{
    public class _xx_xxx_x__xxxx_x__xx__x : EventArgs
    {
        public readonly bool _xx_x_xx_xxxx_xx__x__xx_;
        public _xx_xxx_x__xxxx_x__xx__x(bool value)
        {
            _xx_x_xx_xxxx_xx__x__xx_ = value;
        }
    }
}
