/*
 * Event argument carrying one read-only message string set at construction.
 */
using System;

namespace WelreLio.Services
{
    public class MessageEventArgs : EventArgs
    {
        public string Message { get; }

        public MessageEventArgs(string message)
        {
            Message = message;
        }
    }
}
