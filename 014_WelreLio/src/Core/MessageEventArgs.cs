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

        // UserInteractionService shows a titled message with its buttons and reads back the answer given.
        public string Title { get; }

        public string[] Buttons { get; }

        public string Answer { get; set; }

        public MessageEventArgs(string title, string message, string[] buttons) : this(message)
        {
            Title = title;
            Buttons = buttons;
        }
    }
}
