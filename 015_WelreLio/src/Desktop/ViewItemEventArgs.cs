/*
 * Carries one ViewItem to event handlers, and only the constructor sets it.
 */
using System;
using WelreLio.Common;

namespace WelreLio.Desktop
{
    public class ViewItemEventArgs : EventArgs
    {
        public ViewItem Item { get; private set; }

        public ViewItemEventArgs(ViewItem item)
        {
            Item = item;
        }
    }
}
