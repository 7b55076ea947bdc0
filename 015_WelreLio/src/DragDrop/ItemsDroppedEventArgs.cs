/*
 * Event data for a drop, holding its position, the dropped items and the IsInternal flag given at
 * construction.
 */
using System;
using System.Collections.Generic;
using Xwt;
using WelreLio.Model;

namespace WelreLio.DragDrop
{
    public class ItemsDroppedEventArgs : EventArgs
    {
        public bool Handled;
        public bool IsInternal;
        public List<Item> Items;
        public Point Position;

        public ItemsDroppedEventArgs(Point position, List<Item> items, bool isInternal)
        {
            Position = position;
            Items = items;
            IsInternal = isInternal;
            // Every drop starts unhandled; Handled is a public field, so any handler can set it.
            Handled = false;
        }
    }
}
