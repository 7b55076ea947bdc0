/*
 * Immutable record of an id, a creation time and an optional close time, all fixed by the
 * constructor; ClosedDateTime may be null.
 */
using System;

namespace WelreLio._____x__x__x__xxx_______._x_xx__x_x_x_xx_______x_
{
    internal sealed class ___xxxx__xx_xx_xxx_xx__
    {
        public Guid Id { get; }

        public DateTime CreatedDateTime { get; }

        public DateTime? ClosedDateTime { get; }

        public ___xxxx__xx_xx_xxx_xx__(Guid id, DateTime date, DateTime? optionalDate)
        {
            Id = id;
            CreatedDateTime = date;
            ClosedDateTime = optionalDate;
        }
    }
}
