/*
 * Marks a property's sync role: ignored, or part of the key.
 */
namespace WelreLio.Core.FileHandling;

[AttributeUsage(AttributeTargets.Property)]
public sealed class SyncPropertyAttribute : Attribute
{
    public bool IsIgnored { get; set; }

    public bool IsKey { get; set; }
}
