using System;

namespace WelreLio.Core.Attributes
{
    // Gap: marks the Link properties that are entity fields;
    // IsNullable is set where the field may hold no value (Link.Name).
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class EntityFieldAttribute : Attribute
    {
        public bool IsNullable { get; set; }
    }
}
