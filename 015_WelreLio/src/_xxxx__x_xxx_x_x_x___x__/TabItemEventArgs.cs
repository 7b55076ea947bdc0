/*
 * Carries the TabItem that an event refers to, such as the tab passed with TabClosed.
 */
using System;

namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
    public class TabItemEventArgs : EventArgs
    {
        public TabItem Tab { get; private set; }

        public TabItemEventArgs(TabItem tab)
        {
            Tab = tab;
        }
    }
}
