/*
 * Declares the user and session ids that a log source must supply.
 */
using System;

namespace WelreLio._x_xxx__xx_xxx___.__xxx_x_xxx____x_xx__x_x
{
    public interface IDataExchangeLoggable
    {
        Guid UserId { get; }
        Guid SessionId { get; }
    }
}
