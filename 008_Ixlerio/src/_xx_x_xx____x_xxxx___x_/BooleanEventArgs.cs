using System;

namespace Ixlerio._xx_x_xx____x_xxxx___x_ 
{
    public class BooleanEventArgs : EventArgs
    {
        public readonly bool _xx_x_xx_xxxx_xx__x__xx_;
        public BooleanEventArgs(bool value)
        {
            _xx_x_xx_xxxx_xx__x__xx_ = value;
        }
    }
}
