using System;

namespace WelreLio.Core.Attributes
{
    // Gap: marks the Attachment properties whose changes are tracked.
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class TrackChangesAttribute : Attribute
    {
    }
}
