/*
 * Carries one read-only boolean to event handlers as standard EventArgs data.
 */
using SkiaSharp;
using System;
using System.Collections.Concurrent;

namespace Ixlerio.Fonts
{
    public class BoolEventArgs : EventArgs
    {
        public readonly bool Value;

        public BoolEventArgs( bool value )
        {
            Value = value;
        }
    }
}
