/*
 * Pairs an old and a new value with an integer reason. Instances come only from the two static
 * factories, because the constructor is private.
 */
using System;

namespace Ixlerio.Utils
{
    /// <summary>
    /// 单行值发生变动后抛出的事件参数
    /// </summary>
    public class ValueChangedEventArgs : EventArgs
    {
        /// <summary>
        /// 正在变动的值
        /// </summary>
        public readonly __xx_x____xxxxxx_xx___x_ OldValue;
        /// <summary>
        /// 值变动的原因
        /// </summary>
        public readonly int Reason;
        /// <summary>
        /// 值发生变动后的值
        /// </summary>
        public readonly __xx_x____xxxxxx_xx___x_ NewValue;
        /// <summary>
        /// Relies on the value type's != operator, so what counts as a change depends on that type.
        /// FromReason passes the same value for both sides.
        /// </summary>
        public bool IsChanged
        {
            get
            {
                return NewValue != OldValue;
            }
        }

        private ValueChangedEventArgs(__xx_x____xxxxxx_xx___x_ oldValue, __xx_x____xxxxxx_xx___x_ newValue, int reason)
        {
            OldValue = oldValue;
            NewValue = newValue;
            Reason = reason;
        }

        /// <summary>
        /// For a notification that carries a reason while the value stays put, the one value fills
        /// both OldValue and NewValue.
        /// </summary>
        public static ValueChangedEventArgs FromReason(__xx_x____xxxxxx_xx___x_ value, int reason) => new ValueChangedEventArgs(value, value, reason);

        /// <summary>
        /// A real change always gets reason 0 from this factory, so callers can't attach a reason
        /// to it.
        /// </summary>
        public static ValueChangedEventArgs FromChange(__xx_x____xxxxxx_xx___x_ oldValue, __xx_x____xxxxxx_xx___x_ newValue) => new ValueChangedEventArgs(oldValue, newValue, 0);

    }
}
