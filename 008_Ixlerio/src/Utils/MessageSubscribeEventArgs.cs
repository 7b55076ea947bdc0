/*
 * Event payload that carries a source object, two integers, two flags, a detail object and a data
 * object, each set once in the constructor and exposed as a readonly field.
 */
using System;

namespace Ixlerio.Utils
{
    public class MessageSubscribeEventArgs : EventArgs
    {
        public readonly int FirstValue;
        public readonly int SecondValue;

        public readonly bool FirstFlag;
        public readonly bool SecondFlag;

        public readonly __x_x_xxxx___x_xx____xxx Data;
        public readonly _xxx___xxx_xx__x Detail;
        public readonly _xxx_xxxxx_xx_____x__xx_ Source;
        /// <summary>
        /// Source comes first in the argument list; each argument is stored in the matching field
        /// with no checks or conversion.
        /// </summary>
        public MessageSubscribeEventArgs(_xxx_xxxxx_xx_____x__xx_ source,int firstValue, int secondValue, bool firstFlag, bool secondFlag, _xxx___xxx_xx__x  detail, __x_x_xxxx___x_xx____xxx data )
        {
            Source = source;
            FirstValue = firstValue;
            SecondValue = secondValue;
            FirstFlag = firstFlag;
            SecondFlag = secondFlag;
            Detail = detail;
            Data = data;

        }
    }
}
