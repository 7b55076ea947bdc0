/*
 * Carries a typing-indicator event's data: a position, button definitions and a request flag, plus
 * a separate flag that starts unset.
 */
using System;
using System.Collections.Generic;
using Xwt;
using WelreLio.AI.Models;

namespace WelreLio.UI.Dialogs.AI_Assistant
{
    public class TypingIndicatorEventArgs : EventArgs
    {
        public Point Position;
        public List<ButtonDefinition> Buttons;
        public bool TypingIndicatorShown;
        public bool ShowTypingIndicator;

        public TypingIndicatorEventArgs(Point position, List<ButtonDefinition> buttons, bool showTypingIndicator)
        {
            Position = position;
            Buttons = buttons;
            ShowTypingIndicator = showTypingIndicator;
            // Starts false whatever the arguments are; because it is a public field, any receiver
            // of the event can set it.
            TypingIndicatorShown = false;
        }
    }
}
