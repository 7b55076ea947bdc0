/*
 * Carries an NSEvent to handlers of EventScrollView's mouse events.
 */
using System;
using AppKit;

namespace Ixlerio.Views
{
    public class NSEventArgs : EventArgs
    {
        public readonly NSEvent Event;

        public NSEventArgs (NSEvent theEvent)
        {
            Event = theEvent;
        }
    }
}
