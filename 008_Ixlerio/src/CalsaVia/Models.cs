/*
 * Defines event payloads for watch notifications: WatchEventArgs carries a target, an index range,
 * initial/final flags, a kind and a mode, all fixed at construction. ValueChangedEventArgs pairs
 * an old and a new WatchValue and can only be created through its Unchanged and Changed factories.
 */
using System;

namespace CalsaVia
{
    public class WatchEventArgs : EventArgs
    {
        public readonly WatchTarget Target;
        public readonly int StartIndex;
        public readonly int EndIndex;
        public readonly bool IsInitial;
        public readonly bool IsFinal;
        public readonly WatchMode Mode;
        public readonly WatchKind Kind;

        /// <summary>
        /// The parameter order puts kind before mode, which differs from the field order, so
        /// callers must pass them in this order.
        /// </summary>
        public WatchEventArgs(WatchTarget target, int startIndex, int endIndex, bool isInitial, bool isFinal, WatchKind kind, WatchMode mode)
        {
            Target = target;
            StartIndex = startIndex;
            EndIndex = endIndex;
            IsInitial = isInitial;
            IsFinal = isFinal;
            Kind = kind;
            Mode = mode;
        }
    }

    public class ValueChangedEventArgs : EventArgs
    {
        public readonly WatchValue OldValue;
        public readonly int Offset;
        public readonly WatchValue NewValue;

        public bool HasChanged
        {
            get
            {
                // Relies on WatchValue's != operator, so whether this compares references or
                // values depends on that type.
                return NewValue != OldValue;
            }
        }

        /// <summary>
        /// Private so instances come only from the factories, which fix the offset rules.
        /// </summary>
        private ValueChangedEventArgs(WatchValue oldValue, WatchValue newValue, int offset)
        {
            OldValue = oldValue;
            NewValue = newValue;
            Offset = offset;
        }

        public static ValueChangedEventArgs Unchanged(WatchValue value, int offset)
        {
            // Both values are the same instance, so HasChanged is false unless WatchValue's !=
            // reports a difference between an instance and itself.
            return new ValueChangedEventArgs(value, value, offset);
        }

        public static ValueChangedEventArgs Changed(WatchValue oldValue, WatchValue newValue)
        {
            // The offset is always 0 for a change. Only unchanged notifications carry a
            // caller-supplied offset.
            return new ValueChangedEventArgs(oldValue, newValue, 0);
        }
    }
}
