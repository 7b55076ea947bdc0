using System;

namespace WelreLio.Core.Attributes
{
    // Declared nowhere in the first commit: marks the Attachment properties whose changes are tracked.
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class TrackChangesAttribute : Attribute
    {
    }
}
