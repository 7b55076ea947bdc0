/*
 * Carries one change notification's data for .NET event handlers: two Guids, a kind, two integers,
 * a mode and a state, all fixed at construction and exposed only through get-only properties.
 */
using System;

namespace WelreLio.____xx_x_xxxxx_xxxxx___._x_xx_x_x_x_xx____xx___x
{
    public class ItemChangedEventArgs : EventArgs
    {
        public Guid SourceId { get; }
        public Guid TargetId { get; }
        public ___x__x_xxxxxxxx_x_x_xx Kind { get; }
        public int FirstValue { get; }
        public WelreLio._xxxxxx___xxx____xx_x__x.___xxxx_xxx__x_xxx_x_xx Mode { get; }
        public int SecondValue { get; }
        public WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xxx_xxx____xx_x_xxx____ State { get; }

        /// <summary>
        /// Copies each argument unchecked into its matching property, so Guid.Empty, default enum
        /// values or negative integers pass through unchanged.
        /// </summary>
        public ItemChangedEventArgs(Guid sourceId, Guid targetId, ___x__x_xxxxxxxx_x_x_xx kind, int firstValue, WelreLio._xxxxxx___xxx____xx_x__x.___xxxx_xxx__x_xxx_x_xx mode, int secondValue, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xxx_xxx____xx_x_xxx____ state)
        {
            SourceId = sourceId;
            TargetId = targetId;
            Kind = kind;
            FirstValue = firstValue;
            Mode = mode;
            SecondValue = secondValue;
            State = state;
        }
    }
}
