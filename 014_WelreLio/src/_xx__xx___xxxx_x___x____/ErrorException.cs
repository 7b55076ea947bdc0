/*
 * Exception that carries an ErrorInfo in Error and passes no message to the base Exception.
 */
using System;
using WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x;

namespace WelreLio._xx__xx___xxxx_x___x____
{
    public class ErrorException : Exception
    {
        public WelreLio.Core.ErrorInfo Error { get; private set; }

        public ErrorException(WelreLio.Core.ErrorInfo error) => Error = error;
    }
}
