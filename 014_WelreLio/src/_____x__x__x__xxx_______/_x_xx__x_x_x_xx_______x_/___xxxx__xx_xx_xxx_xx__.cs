using System;

namespace WelreLio._____x__x__x__xxx_______._x_xx__x_x_x_xx_______x_
{
    internal sealed class ___xxxx__xx_xx_xxx_xx__
    {
        public Guid _xx_xxxxxx_xx_x_x_xx_ { get; }

        public DateTime _xxx_xx_xxx_x__xx_x_x_x_ { get; }

        public DateTime? _x_x_xx__x__xxx_x__x { get; }

        public ___xxxx__xx_xx_xxx_xx__(Guid id, DateTime date, DateTime? optionalDate)
        {
            _xx_xxxxxx_xx_x_x_xx_ = id;
            _xxx_xx_xxx_x__xx_x_x_x_ = date;
            _x_x_xx__x__xxx_x__x = optionalDate;
        }
    }
}
