/*
 * Event payload carrying one string that is fixed at construction.
 */
using System;

namespace WelreLio._x__xx_xxx___x_xxxxx__xx;

public class MessageEventArgs : EventArgs
{
    public string Message { get; }

    public MessageEventArgs(string message)
    {
        Message = message;
    }
}
