using System;

namespace WelreLio.Core
{
    public class MessageEventArgs: EventArgs
    {
        public string Message { get; }

        public MessageEventArgs(string message)
        {
            Message = message;
        }
    }
}
