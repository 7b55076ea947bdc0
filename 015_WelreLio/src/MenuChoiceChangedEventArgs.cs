/*
 * Event data carrying the menu option whose choice changed, set once at construction.
 */
using System;
using WelreLio.Common;

namespace WelreLio
{
    public class MenuChoiceChangedEventArgs : EventArgs
    {
        public MenuOption Option { get; private set; }

        public MenuChoiceChangedEventArgs(MenuOption option)
        {
            Option = option;
        }
    }
}
