/*
 * Carries one read-only boolean value as event arguments for an event.
 */
using System;

namespace Ixlerio._xx_x_xx____x_xxxx___x_ 
{
    public class BooleanEventArgs : EventArgs
    {
        public readonly bool Value;
        public BooleanEventArgs(bool value)
        {
            Value = value;
        }
    }
}
