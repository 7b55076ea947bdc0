/*
 * Carries a drop location, a list of AttachmentFileInfo items and a flag to event handlers;
 * Handled starts false so a handler can set it to claim the event.
 */
using System;
using System.Collections.Generic;
using WelreLio._xxxxxx__x_xxxxx__xxx__;
using Xwt;

namespace WelreLio._xxxxx_xx____x___x_____
{
    public class PointItemsEventArgs : EventArgs
    {
        public Point Location;
        public List<AttachmentFileInfo > Items;
        public bool Flag;
        public bool Handled;
        public PointItemsEventArgs(Point location, List<AttachmentFileInfo> items, bool flag)
        {
            Location = location;
            Items = items;
            Flag = flag;
            Handled = false;
        }
    }
}
