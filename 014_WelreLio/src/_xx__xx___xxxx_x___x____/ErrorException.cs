using System;
using WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x;

namespace WelreLio._xx__xx___xxxx_x___x____
{
    public class ErrorException : Exception
    {
        public _x_xx___x_xxxx___x__x__x Error { get; private set; }

        public ErrorException(_x_xx___x_xxxx___x__x__x error) => Error = error;
    }
}
